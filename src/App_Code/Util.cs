using System.Web;
using System.Web.UI.WebControls;
using Caltavan.Inv.BE;

public class Util
{
    /// <summary>
    /// Sends a visitor with no user in the session to Login.aspx, which brings him back to pagina.
    /// </summary>
    public static void ValidarUsuarioAcceso(string pagina)
    {
        if (HttpContext.Current.Session["Usuario"] == null)
            HttpContext.Current.Response.Redirect("Login.aspx?ReturnUrl=" + HttpUtility.UrlEncode(pagina));
    }

    public static Usuario TraerUsuario()
    {
        return (Usuario)HttpContext.Current.Session["Usuario"];
    }

    public static void AgregarSeleccione(DropDownList ddl)
    {
        AgregarSeleccione(ddl, "-- Seleccione --", "0");
    }

    public static void AgregarSeleccione(DropDownList ddl, string texto, string valor)
    {
        ddl.Items.Insert(0, new ListItem(texto, valor));
    }
}
