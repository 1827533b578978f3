/*
 * Runs all data access through one static helper, Conexion, on the "Inventario" connection. Reads
 * go through Listar, which maps each row onto a new object. Writes go through Ejecutar, which runs
 * the SQL in its own transaction and returns the first value of the first row. Every call opens
 * and closes its own connection, so nothing is shared between calls. The inventory classes build
 * SQL with @-parameters taken from an entity's properties, and ImportarInventarioCarga moves the
 * staged workbook rows into headers and items in a single statement batch. The lookup classes in
 * the second namespace use the same helper.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Reflection;
using Npgsql;
using Caltavan.Inv.BE;

namespace Caltavan.Inv.BL
{
    /// <summary>
    /// Runs the SQL of the BL classes on the database of the connection string "Inventario".
    /// Each @Name in the SQL takes the value of the property Name of the object given.
    /// </summary>
    public static class Conexion
    {
        /// <summary>
        /// Reads each row into a new T, setting the properties named as the columns (in any letter case).
        /// </summary>
        public static List<T> Listar<T>(string sql, object parametros = null) where T : new()
        {
            // Stays empty when the query returns no rows.
            List<T> lista = new List<T>();
            using (NpgsqlConnection cn = Abrir())
            using (NpgsqlDataReader dr = Comando(sql, parametros, cn, null).ExecuteReader())
            {
                // Each property is resolved once per query, not once per row. A column with no
                // matching property leaves a null slot and is skipped.
                PropertyInfo[] propiedades = new PropertyInfo[dr.FieldCount];
                for (int i = 0; i < propiedades.Length; i++)
                    propiedades[i] = typeof(T).GetProperty(dr.GetName(i), BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
                while (dr.Read())
                {
                    T obj = new T();
                    for (int i = 0; i < propiedades.Length; i++)
                        if (propiedades[i] != null && !dr.IsDBNull(i))
                            propiedades[i].SetValue(obj, dr.GetValue(i), null);
                    lista.Add(obj);
                }
            }
            return lista;
        }

        /// <summary>
        /// Runs the SQL in one transaction and returns the first column of its first row, if any.
        /// </summary>
        public static object Ejecutar(string sql, object parametros)
        {
            // Disposing the transaction without a commit rolls it back, so an exception in any
            // statement undoes every statement in the SQL.
            using (NpgsqlConnection cn = Abrir())
            using (NpgsqlTransaction tr = cn.BeginTransaction())
            {
                // Returns null when the SQL yields no rows, as with update and delete statements.
                object resultado = Comando(sql, parametros, cn, tr).ExecuteScalar();
                tr.Commit();
                return resultado;
            }
        }

        private static NpgsqlConnection Abrir()
        {
            // Npgsql raises an exception here if the database cannot be reached. The caller owns
            // the open connection and disposes it.
            NpgsqlConnection cn = new NpgsqlConnection(ConfigurationManager.ConnectionStrings["Inventario"].ConnectionString);
            cn.Open();
            return cn;
        }

        private static NpgsqlCommand Comando(string sql, object parametros, NpgsqlConnection cn, NpgsqlTransaction tr)
        {
            NpgsqlCommand cmd = new NpgsqlCommand(sql, cn, tr);
            // Binds only the properties whose @Name appears in the SQL, found by substring search.
            // For example, new { IdContenido = 5 } with "where idcontenido = @IdContenido" adds
            // one parameter with the value 5.
            if (parametros != null)
                foreach (PropertyInfo p in parametros.GetType().GetProperties())
                    if (sql.Contains("@" + p.Name))
                        cmd.Parameters.AddWithValue(p.Name, p.GetValue(parametros, null) ?? DBNull.Value);
            return cmd;
        }
    }

    public class InventarioCabeceraBL
    {
        public List<InventarioCabecera> ListarInventarioCabecera()
        {
            return Conexion.Listar<InventarioCabecera>("select * from inventariocabecera order by idunidad");
        }

        public int InsertarInventarioCabecera(InventarioCabecera obj)
        {
            // The "returning idunidad" clause makes ExecuteScalar yield the new key, which is then
            // converted to an int.
            return Convert.ToInt32(Conexion.Ejecutar("insert into inventariocabecera (numerouc, idarchivo, ubicacion, precintoactual, idfondodoc, idseccion, idsubseccion, numeropaquetes, fechacrea, idusuariocrea, fechamodifica, idusuariomodifica, estado) "
                + "values (@NumeroUC, @IdArchivo, @Ubicacion, @PrecintoActual, @IdFondoDoc, @IdSeccion, @IdSubSeccion, @NumeroPaquetes, @FechaCrea, @IdUsuarioCrea, @FechaModifica, @IdUsuarioModifica, @Estado) returning idunidad", obj));
        }

        /// <summary>
        /// Keeps the creation date and user of the unit.
        /// </summary>
        public void ActualizarInventarioCabecera(InventarioCabecera obj)
        {
            // An IdUnidad that matches no row updates nothing and raises no error.
            Conexion.Ejecutar("update inventariocabecera set numerouc = @NumeroUC, idarchivo = @IdArchivo, ubicacion = @Ubicacion, precintoactual = @PrecintoActual, idfondodoc = @IdFondoDoc, idseccion = @IdSeccion, "
                + "idsubseccion = @IdSubSeccion, numeropaquetes = @NumeroPaquetes, fechamodifica = @FechaModifica, idusuariomodifica = @IdUsuarioModifica, estado = @Estado where idunidad = @IdUnidad", obj);
        }
    }

    public class InventarioDetalleBL
    {
        public List<InventarioDetalle> ListarInventarioDetalle()
        {
            return Conexion.Listar<InventarioDetalle>("select * from inventariodetalle order by idcontenido");
        }

        public void InsertarInventarioDetalle(InventarioDetalle obj)
        {
            Conexion.Ejecutar("insert into inventariodetalle (idunidad, idserie, idsubserie, descripcion, valor, nroregistro, nrofolios, fechaextrema_inicio, fechaextrema_fin, periodoretencion, nivelarchivo, observaciones, piezadoc, estado) "
                + "values (@IdUnidad, @IdSerie, @IdSubSerie, @Descripcion, @Valor, @NroRegistro, @NroFolios, @FechaExtrema_Inicio, @FechaExtrema_Fin, @PeriodoRetencion, @NivelArchivo, @Observaciones, @PiezaDoc, @Estado)", obj);
        }

        public void ActualizarInventarioDetalle(InventarioDetalle obj)
        {
            // The idunidad column is not updated, so an item stays under the unit it was inserted
            // with.
            Conexion.Ejecutar("update inventariodetalle set idserie = @IdSerie, idsubserie = @IdSubSerie, descripcion = @Descripcion, valor = @Valor, nroregistro = @NroRegistro, nrofolios = @NroFolios, fechaextrema_inicio = @FechaExtrema_Inicio, "
                + "fechaextrema_fin = @FechaExtrema_Fin, periodoretencion = @PeriodoRetencion, nivelarchivo = @NivelArchivo, observaciones = @Observaciones, piezadoc = @PiezaDoc, estado = @Estado where idcontenido = @IdContenido", obj);
        }

        public void EliminarInventarioDetalle(int IdContenido)
        {
            Conexion.Ejecutar("delete from inventariodetalle where idcontenido = @IdContenido", new { IdContenido });
        }
    }

    public class InventarioCargaBL
    {
        public void EliminarInventarioCarga()
        {
            // Empties the whole staging table, including rows staged by any other user.
            Conexion.Ejecutar("delete from inventariocarga", null);
        }

        public void InsertarInventarioCarga(InventarioCarga obj)
        {
            Conexion.Ejecutar("insert into inventariocarga (idarchivo, numerouc, ubicacion, precintoactual, idfondodoc, idseccion, idsubseccion, numeropaquetes, idserie, idsubserie, piezadoc, descripcion, nroregistro, valor, nrofolios, fechaextrema_inicio, fechaextrema_fin, periodoretencion, nivelarchivo, observaciones, estado, idusuario, fechacarga) "
                + "values (@IdArchivo, @NumeroUC, @Ubicacion, @PrecintoActual, @IdFondoDoc, @IdSeccion, @IdSubSeccion, @NumeroPaquetes, @IdSerie, @IdSubSerie, @PiezaDoc, @Descripcion, @NroRegistro, @Valor, @NroFolios, @FechaExtrema_Inicio, @FechaExtrema_Fin, @PeriodoRetencion, @NivelArchivo, @Observaciones, @Estado, @IdUsuario, @FechaCarga)", obj);
        }

        /// <summary>
        /// In one transaction: a unit for each NumeroUC staged and not registered yet, an item for each
        /// staged row under the unit of its NumeroUC; then staging is emptied.
        /// </summary>
        public void ImportarInventarioCarga()
        {
            // DISTINCT ON with ORDER BY numerouc, idcarga keeps the lowest-idcarga staged row of
            // each NumeroUC as the source of the header values. NOT EXISTS skips numbers that are
            // already registered, so those units keep their values and only receive items. This
            // statement runs first so that the item insert, in the same transaction, can find the
            // new units. Example: staged rows XLS-001, XLS-001 and XLS-002 with none of them
            // registered give two units and three items, two of them under XLS-001.
            Conexion.Ejecutar("insert into inventariocabecera (numerouc, idarchivo, ubicacion, precintoactual, idfondodoc, idseccion, idsubseccion, numeropaquetes, fechacrea, idusuariocrea, fechamodifica, idusuariomodifica, estado) "
                + "select distinct on (numerouc) numerouc, idarchivo, ubicacion, precintoactual, idfondodoc, idseccion, idsubseccion, numeropaquetes, fechacarga, idusuario, fechacarga, idusuario, true "
                + "from inventariocarga c where not exists (select 1 from inventariocabecera h where h.numerouc = c.numerouc) order by numerouc, idcarga; "
                + "insert into inventariodetalle (idunidad, idserie, idsubserie, descripcion, valor, nroregistro, nrofolios, fechaextrema_inicio, fechaextrema_fin, periodoretencion, nivelarchivo, observaciones, piezadoc, estado) "
                + "select (select min(idunidad) from inventariocabecera h where h.numerouc = c.numerouc), idserie, idsubserie, descripcion, valor, nroregistro, nrofolios, fechaextrema_inicio, fechaextrema_fin, periodoretencion, nivelarchivo, observaciones, piezadoc, estado "
                + "from inventariocarga c order by idcarga; "
                + "delete from inventariocarga", null);
        }
    }
}

namespace Caltavan.SGCPD.BL
{
    public class MaeArchivoBL
    {
        public List<MaeArchivo> ListarMaeArchivo2()
        {
            // Reads the whole table ordered by id through the inventory Conexion, as do the other
            // lookup classes below.
            return Caltavan.Inv.BL.Conexion.Listar<MaeArchivo>("select * from archivo order by idarchivo");
        }
    }

    public class FondoDocumentalBL
    {
        public List<FondoDocumental> ListarFondoDocumental()
        {
            return Caltavan.Inv.BL.Conexion.Listar<FondoDocumental>("select * from fondodocumental order by idfondodoc");
        }
    }

    public class SeccionBL
    {
        public List<Seccion> ListarSeccion()
        {
            return Caltavan.Inv.BL.Conexion.Listar<Seccion>("select * from seccion order by idseccion");
        }
    }

    public class SubSeccionBL
    {
        public List<SubSeccion> ListarSubSeccion()
        {
            return Caltavan.Inv.BL.Conexion.Listar<SubSeccion>("select * from subseccion order by idsubseccion");
        }
    }

    public class SerieBL
    {
        public List<Serie> ListarSerie()
        {
            return Caltavan.Inv.BL.Conexion.Listar<Serie>("select * from serie order by idserie");
        }
    }

    public class SubSerieBL
    {
        public List<SubSerie> ListarSubSerie()
        {
            return Caltavan.Inv.BL.Conexion.Listar<SubSerie>("select * from subserie order by idsubserie");
        }
    }
}
