// Stand-in for the OLE DB Excel provider (Microsoft.ACE.OLEDB.12.0, Windows only), with only what
// CargaMasivaUC.aspx calls. Its types are in the global namespace, where they are found before
// those of System.Data.OleDb. The workbook is read with ExcelDataReader: a binary .xls under the
// Extended Properties "Excel 8.0", an .xlsx under any other.
using System;
using System.Data;
using System.Data.Common;
using System.IO;
using System.Text.RegularExpressions;
using ExcelDataReader;

public class OleDbConnection
{
    public string ConnectionString { get; set; }
    internal IExcelDataReader Lector;

    /// <summary>
    /// Opens the workbook named by the Data Source of the connection string; throws when it is not one.
    /// </summary>
    public void Open()
    {
        DbConnectionStringBuilder cadena = new DbConnectionStringBuilder();
        cadena.ConnectionString = ConnectionString;
        Stream archivo = File.OpenRead((string)cadena["Data Source"]);
        try
        {
            if (((string)cadena["Extended Properties"]).StartsWith("Excel 8.0"))
                Lector = ExcelReaderFactory.CreateBinaryReader(archivo);
            else
                Lector = ExcelReaderFactory.CreateOpenXmlReader(archivo);
        }
        catch
        {
            archivo.Dispose();
            throw;
        }
    }

    public void Close()
    {
        if (Lector != null)
            Lector.Dispose();
        Lector = null;
    }
}

public class OleDbCommand
{
    internal string Sql;
    internal OleDbConnection Conexion;

    public OleDbCommand(string sql, OleDbConnection conexion)
    {
        Sql = sql;
        Conexion = conexion;
    }
}

public class OleDbDataAdapter
{
    OleDbCommand comando;

    public OleDbDataAdapter(OleDbCommand comando)
    {
        this.comando = comando;
    }

    /// <summary>
    /// Reads the sheet named in "Select * from [Sheet$]" into a new table: its first row gives the
    /// column names, and an empty cell is DBNull.
    /// </summary>
    public void Fill(DataSet dataSet)
    {
        IExcelDataReader lector = comando.Conexion.Lector;
        if (lector == null)
            throw new InvalidOperationException("La conexion no esta abierta.");
        string hoja = Regex.Match(comando.Sql, @"\[(.*)\$\]").Groups[1].Value;
        while (lector.Name != hoja)
            if (!lector.NextResult())
                throw new ArgumentException("No existe la hoja " + hoja);
        DataTable tabla = dataSet.Tables.Add(hoja);
        if (lector.Read())
            for (int i = 0; i < lector.FieldCount; i++)
                tabla.Columns.Add(Convert.ToString(lector.GetValue(i)), typeof(object));
        while (lector.Read())
        {
            object[] fila = new object[tabla.Columns.Count];
            for (int i = 0; i < fila.Length; i++)
                fila[i] = lector.GetValue(i) ?? DBNull.Value;
            tabla.Rows.Add(fila);
        }
    }
}
