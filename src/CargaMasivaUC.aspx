<%@ Page Title="Importar Datos de Excel" Language="C#" MasterPageFile="~/MasterPage.master" AutoEventWireup="true" CodeFile="CargaMasivaUC.aspx.cs" Inherits="Inventario_CargaMasivaUC" %>
<%@ MasterType VirtualPath="~/MasterPage.master" %>
<asp:Content ID="Content1" ContentPlaceHolderID="Contenido" runat="server">
    Archivo Excel (.xls o .xlsx, hoja Hoja1) <asp:FileUpload ID="FileCabecera" runat="server" />
    <asp:Label ID="lblcabecera" runat="server" />
    <asp:Button ID="btnValidar" runat="server" Text="Validar" OnClick="btnValidar_Click" />
    <asp:Button ID="btnCargar" runat="server" Text="Importar" OnClick="btnCargar_Click" />
    <p><asp:Label ID="lblmensaje" runat="server" /></p>
</asp:Content>
