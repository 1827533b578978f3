/*
 * Shared site values: the upload folder, and the fixed alert texts shown after an insert, update
 * or delete, or after an error.
 */
using System.IO;
using System.Web;

public class Constantes
{
    /// <summary>
    /// The folder that uploaded files are saved into, ending in a separator.
    /// </summary>
    public static string Ruta()
    {
        // CreateDirectory returns the folder whether or not it already existed. The trailing
        // separator lets callers append a file name directly. The method needs a current HTTP
        // request.
        return Directory.CreateDirectory(HttpContext.Current.Server.MapPath("~/Archivos")).FullName + Path.DirectorySeparatorChar;
    }

    public static string TraerMensajeInsercion()
    {
        return "Registro grabado correctamente.";
    }

    public static string TraerMensajeActualizacion()
    {
        return "Registro actualizado correctamente.";
    }

    public static string TraerMensajeEliminacion()
    {
        return "Registro eliminado correctamente.";
    }

    public static string TraerMensajeError()
    {
        return "Ocurrió un error al procesar la operación.";
    }
}
