<%@ Page Title="Listado de Unidades de Conservacion" Language="C#" MasterPageFile="~/MasterPage.master" AutoEventWireup="true" CodeFile="ListadoInventario.aspx.cs" Inherits="Inventario_ListadoInventario" %>
<%@ MasterType VirtualPath="~/MasterPage.master" %>
<asp:Content ID="Content1" ContentPlaceHolderID="Contenido" runat="server">
    <a href="RegistroInventario.aspx">Nueva Unidad de Conservacion</a>
    <asp:GridView ID="gvw_Unidades" runat="server" AutoGenerateColumns="false">
        <Columns>
            <asp:HyperLinkField DataTextField="NumeroUC" HeaderText="Numero UC" DataNavigateUrlFields="IdUnidad" DataNavigateUrlFormatString="RegistroInventario.aspx?IdUnidad={0}" />
            <asp:BoundField DataField="Ubicacion" HeaderText="Ubicacion" />
            <asp:BoundField DataField="PrecintoActual" HeaderText="Precinto" />
            <asp:BoundField DataField="NumeroPaquetes" HeaderText="Paquetes" />
        </Columns>
    </asp:GridView>
</asp:Content>
