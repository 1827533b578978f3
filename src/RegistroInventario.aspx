<%@ Page Title="Registro de Unidades de Conservacion" Language="C#" MasterPageFile="~/MasterPage.master" AutoEventWireup="true" CodeFile="Inventario_RegistroInventario.aspx.cs" Inherits="Inventario_RegistroInventario" %>
<%@ MasterType VirtualPath="~/MasterPage.master" %>
<%@ Register TagPrefix="anthem" Namespace="Anthem" Assembly="Stubs" %>
<asp:Content ID="Content1" ContentPlaceHolderID="Contenido" runat="server">
    <script type="text/javascript">
        function confirmDelete(id) {
            if (confirm('¿Desea eliminar el item?')) {
                document.getElementById('<%= hdnId.ClientID %>').value = id;
                document.getElementById('<%= btnEliminar.ClientID %>').click();
            }
        }
    </script>
    <asp:Label ID="lbl_idunidad" runat="server" />
    <asp:HiddenField ID="hdnId" runat="server" />
    <asp:Button ID="btnEliminar" runat="server" Text="Eliminar" OnClick="btnEliminar_Click" />
    <table>
        <tr><td>Numero UC</td><td><asp:TextBox ID="txt_numerouc" runat="server" /></td>
            <td>Archivo</td><td><asp:DropDownList ID="ddl_archivo" runat="server" /></td></tr>
        <tr><td>Ubicacion</td><td><asp:TextBox ID="txt_ubicacion" runat="server" /></td>
            <td>Nro. Precinto</td><td><asp:TextBox ID="txt_nroprecinto" runat="server" /></td></tr>
        <tr><td>Fondo Documental</td><td><asp:DropDownList ID="ddl_fondodoc" runat="server" /></td>
            <td>Nro. Paquetes</td><td><asp:TextBox ID="txt_nropaquetes" runat="server" /></td></tr>
        <tr><td>Seccion</td><td><asp:DropDownList ID="ddl_seccion" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddl_seccion_SelectedIndexChanged" /></td>
            <td>Subseccion</td><td><asp:DropDownList ID="ddl_subseccion" runat="server" /></td></tr>
    </table>
    <asp:Button ID="btn_nuevo" runat="server" Text="Nuevo" OnClick="Button2_Click" />
    <asp:Button ID="btn_recargar" runat="server" Text="Recargar" OnClick="Button1_Click" />
    <asp:Button ID="btn_grabar" runat="server" Text="Grabar" OnClick="Button2_Click1" />
    <asp:Button ID="btn_additems" runat="server" Text="Agregar Items" Enabled="false" OnClick="btn_additems_Click" />
    <asp:Button ID="btn_regresar" runat="server" Text="Regresar" OnClick="Button4_Click" />
    <anthem:Panel ID="pItems" runat="server">
        <asp:Label ID="lbl_idcontenido" runat="server" />
        <table>
            <tr><td>Serie</td><td><asp:DropDownList ID="ddl_serie" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddl_serie_SelectedIndexChanged" /></td>
                <td>Subserie</td><td><asp:DropDownList ID="ddl_subserie" runat="server" /></td></tr>
            <tr><td>Nro. Registro</td><td><asp:TextBox ID="txt_nroregistro" runat="server" /></td>
                <td>Pieza Documental</td><td><asp:TextBox ID="txt_piezadoc" runat="server" /></td></tr>
            <tr><td>Descripcion</td><td colspan="3"><asp:TextBox ID="txt_descripcion" runat="server" /></td></tr>
            <tr><td>Valor</td><td><asp:RadioButtonList ID="rb_valor" runat="server" RepeatDirection="Horizontal">
                    <asp:ListItem>Temporal</asp:ListItem><asp:ListItem>Permanente</asp:ListItem></asp:RadioButtonList></td>
                <td>Nivel de Archivo</td><td><asp:RadioButtonList ID="rb_nivel_archivo" runat="server" RepeatDirection="Horizontal">
                    <asp:ListItem Value="1">Gestion</asp:ListItem><asp:ListItem Value="2">Central</asp:ListItem><asp:ListItem Value="3">Historico</asp:ListItem></asp:RadioButtonList></td></tr>
            <tr><td>Nro. Folios</td><td><asp:TextBox ID="txt_nrofolios" runat="server" /></td>
                <td>Periodo de Retencion</td><td><asp:TextBox ID="txt_periodo_retencion" runat="server" /></td></tr>
            <tr><td>Fechas Extremas</td><td colspan="3"><asp:TextBox ID="txt_fextrema_ini" runat="server" /> - <asp:TextBox ID="txt_fextrema_fin" runat="server" /></td></tr>
            <tr><td>Observaciones</td><td colspan="3"><asp:TextBox ID="txt_observaciones" runat="server" /></td></tr>
        </table>
        <asp:Button ID="btn_grabaritem" runat="server" Text="Grabar" OnClick="Button3_Click" />
        <asp:Button ID="btn_cancelar" runat="server" Text="Cancelar" OnClick="Button1_Click1" />
    </anthem:Panel>
    <anthem:GridView ID="gvw_Datos" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="5"
        OnRowCreated="gvw_Datos_RowCreated" OnPageIndexChanging="gvw_Datos_PageIndexChanging" OnRowEditing="gvw_Datos_RowEditing"
        OnRowDeleting="gvw_Datos_RowDeleting" OnSelectedIndexChanged="gvw_Datos_SelectedIndexChanged">
        <Columns>
            <asp:BoundField DataField="IdContenido" />
            <asp:BoundField DataField="NroRegistro" HeaderText="Nro. Registro" />
            <asp:BoundField DataField="Descripcion" HeaderText="Descripcion" />
            <asp:BoundField DataField="Valor" HeaderText="Valor" />
            <asp:BoundField DataField="NroFolios" HeaderText="Folios" />
            <asp:BoundField DataField="FechaExtrema_Inicio" HeaderText="Desde" />
            <asp:BoundField DataField="FechaExtrema_Fin" HeaderText="Hasta" />
            <asp:CommandField ShowEditButton="true" ShowDeleteButton="true" ShowSelectButton="true" SelectText="Copiar" />
        </Columns>
    </anthem:GridView>
</asp:Content>
