/*
 * Queues text as a browser alert on the page, escaped for a JavaScript string literal.
 */
using System.Web;
using System.Web.UI;

public class Mensaje
{
    public static void MessageBox(string texto, Page pagina)
    {
        Anthem.Manager.RegisterClientScriptBlock(pagina.GetType(), "_mensaje_", "alert('" + HttpUtility.JavaScriptStringEncode(texto) + "');", false);
    }
}
