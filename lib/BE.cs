/*
 * Plain data classes that carry rows between the PostgreSQL tables and the pages. Conexion.Listar
 * fills them by matching each column name to a property name in any letter case. The SQL in the BL
 * classes reads their properties as @-parameters. InventarioCabecera is a unit header,
 * InventarioDetalle is an item filed under a unit through IdUnidad, and InventarioCarga is a
 * staged workbook row that the import turns into both. The remaining classes are lookup rows
 * holding an id and a description.
 */
using System;

namespace Caltavan.Inv.BE
{
    /// <summary>
    /// A unit header. IdUnidad is assigned by the database and returned by
    /// InsertarInventarioCabecera, while FechaCrea and IdUsuarioCrea are written only on insert.
    /// </summary>
    public class InventarioCabecera
    {
        public int IdUnidad { get; set; }
        public string NumeroUC { get; set; }
        public int IdArchivo { get; set; }
        public string Ubicacion { get; set; }
        public string PrecintoActual { get; set; }
        public int IdFondoDoc { get; set; }
        public int IdSeccion { get; set; }
        public int IdSubSeccion { get; set; }
        public int NumeroPaquetes { get; set; }
        public DateTime FechaCrea { get; set; }
        public int IdUsuarioCrea { get; set; }
        public DateTime FechaModifica { get; set; }
        public int IdUsuarioModifica { get; set; }
        public bool Estado { get; set; }
    }

    /// <summary>
    /// An item of a unit, tied to its header through IdUnidad. IdContenido is the key that the
    /// update and delete statements select by.
    /// </summary>
    public class InventarioDetalle
    {
        public int IdContenido { get; set; }
        public int IdUnidad { get; set; }
        public int IdSerie { get; set; }
        public int IdSubSerie { get; set; }
        public string Descripcion { get; set; }
        public string Valor { get; set; }
        public int NroRegistro { get; set; }
        public int NroFolios { get; set; }
        public int FechaExtrema_Inicio { get; set; }
        public int FechaExtrema_Fin { get; set; }
        public int PeriodoRetencion { get; set; }
        public int NivelArchivo { get; set; }
        public string Observaciones { get; set; }
        public string PiezaDoc { get; set; }
        /// <summary>
        /// This is an int, unlike the bool Estado of InventarioCabecera. Each property type must
        /// match its column type, because Conexion.Listar sets values without converting them.
        /// </summary>
        public int Estado { get; set; }
    }

    /// <summary>
    /// A row of the Excel workbook, staged before it is imported.
    /// </summary>
    public class InventarioCarga
    {
        public int IdArchivo { get; set; }
        public string NumeroUC { get; set; }
        public string Ubicacion { get; set; }
        public string PrecintoActual { get; set; }
        public int IdFondoDoc { get; set; }
        public int IdSeccion { get; set; }
        public int IdSubSeccion { get; set; }
        public int NumeroPaquetes { get; set; }
        public int IdSerie { get; set; }
        public int IdSubSerie { get; set; }
        public string PiezaDoc { get; set; }
        public string Descripcion { get; set; }
        public int NroRegistro { get; set; }
        public string Valor { get; set; }
        public int NroFolios { get; set; }
        public int FechaExtrema_Inicio { get; set; }
        public int FechaExtrema_Fin { get; set; }
        public int PeriodoRetencion { get; set; }
        public int NivelArchivo { get; set; }
        public string Observaciones { get; set; }
        public int Estado { get; set; }
        /// <summary>
        /// During ImportarInventarioCarga these two values become both the creation and the
        /// modification user and date of each new unit.
        /// </summary>
        public int IdUsuario { get; set; }
        public DateTime FechaCarga { get; set; }
    }

    public class Usuario
    {
        public int IdUsuario { get; set; }
        public string Nombre { get; set; }
    }

    public class MaeArchivo
    {
        public int IdArchivo { get; set; }
        public string Descripcion { get; set; }
    }

    public class FondoDocumental
    {
        public int IdFondoDoc { get; set; }
        public string Descripcion { get; set; }
    }

    public class Seccion
    {
        public int IdSeccion { get; set; }
        public string Descripcion { get; set; }
    }

    public class SubSeccion
    {
        public int IdSubSeccion { get; set; }
        /// <summary>
        /// Links a subsection to its section, just as IdSerie links a SubSerie to its Serie.
        /// </summary>
        public int IdSeccion { get; set; }
        public string Descripcion { get; set; }
    }

    public class Serie
    {
        public int IdSerie { get; set; }
        public string Descripcion { get; set; }
    }

    public class SubSerie
    {
        public int IdSubSerie { get; set; }
        public int IdSerie { get; set; }
        public string Descripcion { get; set; }
    }
}
