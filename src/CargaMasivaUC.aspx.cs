/*
 * Web page that imports inventory records from an Excel workbook in two steps: validate, then
 * import. Validation saves the upload under Constantes.Ruta(), reads sheet Hoja1 over OLE DB and
 * inserts each row through InventarioCargaBL, counting the rows as it goes. Import then calls
 * ImportarInventarioCarga on what validation inserted. The two buttons are toggled so that only
 * one step is enabled at a time. The saved file path is passed through the hidden lblcabecera
 * label.
 */
using System;
using System.Data;
using Caltavan.Inv.BL;
using Caltavan.Inv.BE;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.IO;
using System.Data.OleDb;

public partial class Inventario_CargaMasivaUC : System.Web.UI.Page
{
    /// <summary>
    /// Business-layer object, created anew in Page_Load on every request, so both button handlers
    /// can use it.
    /// </summary>
    InventarioCargaBL objInventarioCargaBL;

    protected void Page_Load(object sender, EventArgs e)
    {
        objInventarioCargaBL = new InventarioCargaBL();
        // lblcabecera holds the saved file's path for the connection string and is never shown to
        // the user.
        lblcabecera.Style.Add(HtmlTextWriterStyle.Display, "none");
        Util.ValidarUsuarioAcceso("CargaMasivaUC.aspx");

        this.Master.SetMapPath("Inventario > Importar Datos de Excel");
        if (!IsPostBack)
        {
            // Import stays disabled on first load until a validation succeeds.
            btnCargar.Enabled = false;
        }

    }

    /// <summary>
    /// Case-insensitive check that accepts only .xlsx or .xls. For example, ".XLSX" returns true
    /// and ".csv" returns false. A name with no extension gives an empty string, which returns
    /// false.
    /// </summary>
    public Boolean ChecarExtension(String extension)
    {
        if (extension.ToLower() == ".xlsx")
        {
            return true;
        }
        if (extension.ToLower() == ".xls")
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    protected void btnValidar_Click(object sender, EventArgs e)
    {
        if (FileCabecera.FileName == "")
        {
            lblmensaje.Text = "* Seleccione un archivo Cabecera";
            return;
        }
        else
        {
            string nombreArchivo = Path.GetFileName(FileCabecera.FileName);
            // The FileInfo is built from the bare name and is used only to read its extension.
            FileInfo fi = new FileInfo(nombreArchivo);
            if (nombreArchivo != "" && ChecarExtension(fi.Extension))
            {
                // The file is saved before it is opened, because the OLE DB provider reads the
                // workbook from disk.
                FileCabecera.SaveAs(Constantes.Ruta() + nombreArchivo);
                lblcabecera.Text = Constantes.Ruta() + nombreArchivo;
            }
            else
            {
                lblmensaje.Text = "* Archivo de carga es incorrecto.";
                return;
            }
        }

        // The Extended Properties value depends on the extension. "book.xlsx" gives "Excel 12.0
        // Xml;", and "book.xls" gives "Excel 8.0;".
        string Conexion = "Provider=Microsoft.ACE.OLEDB.12.0;Data Source=\"" + lblcabecera.Text + "\";Extended Properties=\"" + (Path.GetExtension(lblcabecera.Text).ToLower() == ".xlsx" ? "Excel 12.0 Xml" : "Excel 8.0") + ";\"";
        OleDbConnection oledbconn = new OleDbConnection();
        try
        {
            oledbconn.ConnectionString = Conexion;
            oledbconn.Open();
        }
        catch (Exception ex)
        {
            oledbconn.Close();
            lblmensaje.Text = "* Archivo de carga es incorrecto.";
            return;
        }
        string linea = "0";
        try
        {
            // Runs before any row is read or inserted.
            objInventarioCargaBL.EliminarInventarioCarga();
            // The sheet must be named Hoja1, and its first row supplies the column names used
            // below.
            string sqlExcel = "Select * from [Hoja1$]";
            OleDbCommand DSCommand = new OleDbCommand(sqlExcel, oledbconn);
            System.Data.DataSet dts = new System.Data.DataSet();
            OleDbDataAdapter DSL_Adapter = new OleDbDataAdapter(DSCommand);
            DSL_Adapter.Fill(dts);

            foreach (DataRow dr in dts.Tables[0].Rows)
            {
                // Rows with a blank IdArchivo are skipped and not counted.
                if (dr["IdArchivo"].ToString() != "")
                {
                    // The counter is incremented before the fields are parsed. If the third
                    // counted row has "abc" in IdFondoDoc, the error message reports Fila [3],
                    // meaning the third non-blank data row, not the spreadsheet row.
                    linea = (Convert.ToInt32(linea) + 1).ToString();


                    InventarioCarga objInventarioCargaBE = new InventarioCarga();
                    // Blank or non-numeric values in IdArchivo, IdFondoDoc, IdSeccion, NumeroPaq
                    // or IdSerie throw an exception and end validation.
                    objInventarioCargaBE.IdArchivo = Convert.ToInt32(dr["IdArchivo"].ToString());
                    objInventarioCargaBE.NumeroUC = dr["NumeroUC"].ToString();
                    objInventarioCargaBE.Ubicacion = dr["Ubicacion"].ToString();
                    objInventarioCargaBE.PrecintoActual = dr["PrecintoActual"].ToString();
                    objInventarioCargaBE.IdFondoDoc = Convert.ToInt32(dr["IdFondoDoc"].ToString());
                    objInventarioCargaBE.IdSeccion = Convert.ToInt32(dr["IdSeccion"].ToString());
                    // Optional numeric columns map a blank cell to "0" before conversion, so a
                    // blank cell stores 0 instead of throwing.
                    objInventarioCargaBE.IdSubSeccion = Convert.ToInt32(dr["IdSubSeccion"].ToString().Equals(String.Empty) ? "0" : dr["IdSubSeccion"].ToString());
                    objInventarioCargaBE.NumeroPaquetes = Convert.ToInt32(dr["NumeroPaq"].ToString());
                    objInventarioCargaBE.IdSerie = Convert.ToInt32(dr["IdSerie"].ToString());
                    objInventarioCargaBE.IdSubSerie = Convert.ToInt32(dr["IdSubSerie"].ToString().Equals(String.Empty) ? "0" : dr["IdSubSerie"].ToString());
                    objInventarioCargaBE.PiezaDoc = dr["PiezaDoc"].ToString();
                    objInventarioCargaBE.Descripcion = dr["Descripcion"].ToString();
                    objInventarioCargaBE.NroRegistro = Convert.ToInt32(dr["NroRegistro"].ToString().Equals(String.Empty) ? "0" : dr["NroRegistro"].ToString());
                    objInventarioCargaBE.Valor = dr["Valor"].ToString();
                    objInventarioCargaBE.NroFolios = Convert.ToInt32(dr["NroFolios"].ToString().Equals(String.Empty) ? "0" : dr["NroFolios"].ToString());
                    objInventarioCargaBE.FechaExtrema_Inicio = Convert.ToInt32(dr["FechaExtrema_Inicio"].ToString().Equals(String.Empty) ? "0" : dr["FechaExtrema_Inicio"].ToString());
                    objInventarioCargaBE.FechaExtrema_Fin = Convert.ToInt32(dr["FechaExtrema_Fin"].ToString().Equals(String.Empty) ? "0" : dr["FechaExtrema_Fin"].ToString());
                    objInventarioCargaBE.PeriodoRetencion = Convert.ToInt32(dr["PeriodoRetencion"].ToString().Equals(String.Empty) ? "0" : dr["PeriodoRetencion"].ToString());
                    objInventarioCargaBE.NivelArchivo = Convert.ToInt32(dr["NivelArchivo"].ToString().Equals(String.Empty) ? "0" : dr["NivelArchivo"].ToString());
                    objInventarioCargaBE.Observaciones = dr["Observaciones"].ToString();
                    objInventarioCargaBE.Estado = Convert.ToInt32(dr["Estado"].ToString().Equals(String.Empty) ? "0" : dr["Estado"].ToString());
                    // Every row is stamped with the current user and the time of validation.
                    objInventarioCargaBE.IdUsuario = Util.TraerUsuario().IdUsuario;
                    objInventarioCargaBE.FechaCarga = DateTime.Now;
                    objInventarioCargaBL.InsertarInventarioCarga(objInventarioCargaBE);
                }
            }
            oledbconn.Close();
        }
        catch (Exception ex)
        {
            // Any failure, whether a missing column, a bad number or an insert error, is reported
            // with the current row count.
            lblmensaje.Text = "Error en la validación. Corrija los datos del Excel seleccionado. <br>Fila [" + linea + "]";
            oledbconn.Close();
            return;
            
        }

        lblmensaje.Text = "Archivo Valido. " + linea + " Filas Correctas";
        // After a successful validation, import is enabled and validate is disabled, so the import
        // runs on this validated set.
        btnCargar.Enabled = true;
        btnValidar.Enabled = false;
    }

    protected void btnCargar_Click(object sender, EventArgs e)
    {
        try
        {
            // On failure, the buttons keep their state, so the import can be retried.
            objInventarioCargaBL.ImportarInventarioCarga();
        }
        catch (Exception ex)
        {
            lblmensaje.Text = "Error en la importacion de datos.";
            return;
        } 
        
        lblmensaje.Text = "Importación finalizo con Exito!.";
        btnCargar.Enabled = false;
        // On success, the buttons return to their initial state, so a new file can be validated.
        btnValidar.Enabled = true;  
    
    }

}
