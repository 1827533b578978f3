<%-- Stand-in for the sign-in of the larger program: a user name found in the table usuario signs in. --%>
<%@ Page Language="C#" %>
<%@ Import Namespace="System.Collections.Generic" %>
<%@ Import Namespace="Caltavan.Inv.BE" %>
<%@ Import Namespace="Caltavan.Inv.BL" %>
<script runat="server">
    protected void btn_ingresar_Click(object sender, EventArgs e)
    {
        List<Usuario> usuarios = Conexion.Listar<Usuario>("select * from usuario where nombre = @Nombre", new { Nombre = txt_usuario.Text });
        if (usuarios.Count == 0)
        {
            lbl_mensaje.Text = "Usuario no registrado.";
            return;
        }
        Session["Usuario"] = usuarios[0];
        Response.Redirect(Request.QueryString["ReturnUrl"] ?? "ListadoInventario.aspx");
    }
</script>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>Ingreso</title></head>
<body>
    <form id="form1" runat="server">
        Usuario <asp:TextBox ID="txt_usuario" runat="server" />
        <asp:Button ID="btn_ingresar" runat="server" Text="Ingresar" OnClick="btn_ingresar_Click" />
        <asp:Label ID="lbl_mensaje" runat="server" />
    </form>
</body>
</html>
