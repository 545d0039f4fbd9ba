/*
 * Reads patient and episode data from an Oracle schema and checks histories before export. Every
 * method builds a SQL string, runs it through clsAccesoDatosOracle.EjecutarSqlDirecta with the
 * connection string the caller passes, and reads the returned DataTable. Text arguments are quoted
 * by doubling apostrophes, while the status check concatenates the history number as an int. No
 * method throws to its caller: the status check appends failures to a message, the two lookups
 * only print the error to the debug output, and the episode queries return null.
 */
using System;
using System.Data;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using LibreriaCadenaProduccion.Datos.GeneralOracle;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using Microsoft.Win32;

namespace Digitalización
{
    /// <summary>
    /// Holds no fields, so each call depends only on its arguments.
    /// </summary>
    public class clsDatosSipOracle : IdatosSIPOracle
    {
        public clsDatosSipOracle()
        {
        }

        /// <summary>
        /// Reports problems through mensajeEror rather than by throwing; the caller must pass a
        /// string already set (empty or prior text) because each fault found appends to it.
        /// </summary>
        public void comprobarEstadoIncialHistorias(Collection historias, ref string mensajeEror, string cadenaconexionOracle)
        {
            // An exception anywhere in the loop jumps to the catch, so histories after the failing
            // one are not checked. Examples are a column value that cannot convert, or an element
            // of historias that is not a ClshistoriaImp.
            try
            {
                foreach (ClshistoriaImp ActHistoria in historias)
                {
                    DataTable estadosHistoriaOracle;
                    // The history number is an int converted to text, so it is concatenated
                    // without quotes; a stored history text of "0012" is queried as nhc =12.
                    string sql = " Select codigo_archivo_pk,cod_estadoss,codigo_tipo_hc from hc where nhc =" + Conversions.ToString(ActHistoria._numhistoria);
                    // obtenemos los datos de los estados de la herramientas historias
                    estadosHistoriaOracle = clsAccesoDatosOracle.EjecutarSqlDirecta(sql, cadenaconexionOracle);
                    // Comprobamos que la historia y colecccion se encuentran en los estados correctos
                    if (estadosHistoriaOracle.Rows.Count > 0)
                    {
                        // Only the first returned row is used. The three values are also written
                        // back onto the history, so the caller can read them after the call.
                        DataRow row = estadosHistoriaOracle.Rows[0];
                        ActHistoria._coleccion_historia = Conversions.ToInteger(row["codigo_archivo_pk"]);
                        ActHistoria._estado_historia = Conversions.ToInteger(row["cod_estadoss"]);
                        ActHistoria._tipo_historia = Conversions.ToInteger(row["codigo_tipo_hc"]);

                        // comprobamos que la historia es disponible 
                        if (ActHistoria._estado_historia != 1)
                            mensajeEror = mensajeEror + "\r\nError estado historia" + Conversions.ToString(ActHistoria._numhistoria) + " no es disponible\r\n";

                        // comprobamos que la historia es con carpeta
                        if (ActHistoria._tipo_historia != 2)
                            mensajeEror = mensajeEror + "\r\nError estado historia" + Conversions.ToString(ActHistoria._numhistoria) + " no es con carpeta\r\n";

                        // comprobamos que la coleccion es valida para exportación 
                        switch (ActHistoria._coleccion_historia)
                        {
                            // Collections 46 to 50 pass. Any other value, for example 51, appends
                            // a message naming the history and that collection. The three checks
                            // are independent, so one history can add up to three messages.
                            case 49:
                            case 48:
                            case 47:
                            case 46:
                            case 50:
                                {
                                    break;
                                }

                            default:
                                {
                                    mensajeEror = mensajeEror + "\r\nla historia" + Conversions.ToString(ActHistoria._numhistoria) + " con coleccion " + Conversions.ToString(ActHistoria._coleccion_historia) + " no es coleccion exportable\r\n";
                                    break;
                                }
                        }
                    }
                    else
                    {
                        // Like the checks above, a missing record appends to mensajeEror, so the
                        // messages of every folder accumulate.
                        mensajeEror = mensajeEror + "Error no se encuentra estado historia" + Conversions.ToString(ActHistoria._numhistoria);
                    }
                }
            }

            catch (Exception ex)
            {
                // The failure text goes after whatever messages earlier histories added, and the
                // loop does not resume.
                mensajeEror = mensajeEror + "Error no se encuentra estado historia" + ex.Message;
            }
        }

        /// <summary>
        /// Finds the active history (activa_sn = 1) of the client whose codigo2 equals sip, and
        /// copies its number and name onto DatosSip. With no match, DatosSip keeps its previous
        /// values.
        /// </summary>
        public void obtenerdatosFip(ref ClsSIP DatosSip, string sip, string cadenaConexionOracle)
        {
            try
            {
                string sql;
                // Apostrophes are doubled, so a value such as 12'3 is sent as '12''3'. A null sip
                // becomes an empty literal.
                sql = "select  hc.nhc,clientes.nombre,clientes.apellido1,  clientes.apellido2 from hc, clientes  where clientes.codigo2 = '" + (sip ?? "").Replace("'", "''") + "'  and hc.codigo_Cliente = clientes.codigo_cliente  and hc.activa_sn= 1";
                Debug.Print(sql);
                DataTable tabla = clsAccesoDatosOracle.EjecutarSqlDirecta(sql, cadenaConexionOracle);
                // The query has no ORDER BY, so if several rows match, which one comes first is
                // left to the database.
                if (tabla.Rows.Count > 0)
                {
                    DataRow row = tabla.Rows[0];
                    // A null history number becomes 0, which is also the value ClsSIP starts with.
                    DatosSip._numhistoria = Conversions.ToInteger(Interaction.IIf(Information.IsDBNull(row["nhc"]), 0, row["nhc"]));
                    // A null name or surname becomes an empty string.
                    DatosSip._nombre = Conversions.ToString(Interaction.IIf(Information.IsDBNull(row["nombre"]), "", row["nombre"]));
                    DatosSip._apellido1 = Conversions.ToString(Interaction.IIf(Information.IsDBNull(row["apellido1"]), "", row["apellido1"]));
                    DatosSip._apellido2 = Conversions.ToString(Interaction.IIf(Information.IsDBNull(row["apellido2"]), "", row["apellido2"]));
                }
            }
            catch (Exception ex)
            {
                // Failures reach only Debug.Print, which has effect only in builds with the DEBUG
                // symbol, so the caller cannot tell a failure from no match.
                Debug.Print(ex.Message);
            }
        }
        /// <summary>
        /// Works like obtenerdatosFip, but joins the client's episodes of type 2 that are linked
        /// through cex to a service. It also fills the episode key, the opening and closing dates,
        /// and the service code and name. Rows are sorted by opening date descending, so the first
        /// row is the most recently opened episode.
        /// </summary>
        public void obtenerdatosSip(ref ClsSIP DatosSip, string sip, string cadenaConexionOracle)
        {
            try
            {
                string sql;
                sql = "select  hc.nhc,episodios.codigo_cliente,clientes.nombre,clientes.apellido1, clientes.apellido2,episodios.epis_pk, episodios.referencia_id,  episodios.epis_apertura_fech,episodios.epis_apertura_hora, episodios.epis_cierre_fecha,episodios.epis_cierre_hora, episodios.tipo_episodio_pk, tipo_episodio.tipo_episodio_desc, servicios.codigo_servicio, servicios.servicio, servicios.codigo_area  from hc, clientes, episodios, tipo_episodio, cex, servicios  where  clientes.codigo2 = '" + (sip ?? "").Replace("'", "''") + "'  and episodios.referencia_id= cex.cex_pk  and cex.codigo_servicio1 = servicios.codigo_servicio  and hc.codigo_Cliente = clientes.codigo_cliente  and episodios.codigo_cliente = clientes.codigo_cliente  and tipo_episodio.tipo_episodio_pk = episodios.tipo_episodio_pk  and tipo_episodio.tipo_episodio_pk = 2  and hc.activa_sn= 1  order by epis_apertura_fech desc ";
                Debug.Print(sql);
                DataTable tabla = clsAccesoDatosOracle.EjecutarSqlDirecta(sql, cadenaConexionOracle);
                if (tabla.Rows.Count > 0)
                {
                    DataRow row = tabla.Rows[0];
                    // Nulls in numeric columns become 0. epis_pk goes through the _Episodio text
                    // setter, so a non-numeric key throws and is caught below.
                    DatosSip._numhistoria = Conversions.ToInteger(Interaction.IIf(Information.IsDBNull(row["nhc"]), 0, row["nhc"]));
                    DatosSip._nombre = Conversions.ToString(Interaction.IIf(Information.IsDBNull(row["nombre"]), 0, row["nombre"]));
                    DatosSip._apellido1 = Conversions.ToString(Interaction.IIf(Information.IsDBNull(row["apellido1"]), 0, row["apellido1"]));
                    DatosSip._apellido2 = Conversions.ToString(Interaction.IIf(Information.IsDBNull(row["apellido2"]), 0, row["apellido2"]));
                    DatosSip._Episodio = Conversions.ToString(Interaction.IIf(Information.IsDBNull(row["epis_pk"]), 0, row["epis_pk"]));
                    // A null opening or closing date is replaced by a fixed date text. Non-null
                    // dates are stored in whatever text form Conversions.ToString gives the column
                    // value.
                    DatosSip._fecdocu = Conversions.ToString(Interaction.IIf(Information.IsDBNull(row["epis_apertura_fech"]), "01/01/1900", row["epis_apertura_fech"]));
                    DatosSip._fechatermino = Conversions.ToString(Interaction.IIf(Information.IsDBNull(row["epis_cierre_fecha"]), "01/01/1900", row["epis_cierre_fecha"]));
									DatosSip._desc_servicio = Conversions.ToString(Interaction.IIf(Information.IsDBNull(row["servicio"]), 0, row["servicio"]));
                    DatosSip._codigo_servicio = Conversions.ToInteger(Interaction.IIf(Information.IsDBNull(row["codigo_servicio"]), 0, row["codigo_servicio"]));
                }
            }
            catch (Exception ex)
            {
                Debug.Print(ex.Message);
            }
        }

        /// <summary>
        /// Returns the episodes of type 3 for the active history with number nhc, each joined
        /// through ingresos to its service, latest opening first. Returns null when the query
        /// throws, so callers must check for null before reading Rows.
        /// </summary>
        public DataTable obtenerdatosEpisodiosHospitalizacion(string nhc, string cadenaConexionOracle)
        {
            try
            {
                string sql;
                DataTable tabla;
                // nhc is compared as a quoted text literal, with apostrophes doubled as in
                // obtenerdatosFip.
                sql = " select  hc.nhc,episodios.codigo_cliente,ingresos.codigo_cliente,clientes.nombre,clientes.apellido1,  clientes.apellido2,episodios.epis_pk,episodios.referencia_id,  episodios.epis_apertura_fech,episodios.epis_apertura_hora, episodios.epis_cierre_fecha,episodios.epis_cierre_hora,  episodios.tipo_episodio_pk, tipo_episodio.tipo_episodio_desc, servicios.codigo_servicio, servicios.servicio, servicios.codigo_area  from hc, clientes, episodios, tipo_episodio, ingresos, servicios  where hc.nhc = '" + (nhc ?? "").Replace("'", "''") + "'  and episodios.referencia_id= ingresos.cod_ingreso_pk  and ingresos.codigo_servicio = servicios.codigo_servicio   and hc.codigo_Cliente = clientes.codigo_cliente  and episodios.codigo_cliente = clientes.codigo_cliente  and tipo_episodio.tipo_episodio_pk = episodios.tipo_episodio_pk  and hc.activa_sn= 1 and tipo_episodio.tipo_episodio_pk = 3  order by epis_apertura_fech desc ";
                Debug.Print(sql);
                tabla = clsAccesoDatosOracle.EjecutarSqlDirecta(sql, cadenaConexionOracle);
                return tabla;
            }

            catch (Exception ex)
            {
                Debug.Print(ex.Message);
            }

            return null;
        }

        /// <summary>
        /// Uses the same columns and joins as the obtenerdatosSip query, but is keyed by history
        /// number instead of codigo2. It returns every matching row instead of copying the first.
        /// </summary>
        public DataTable obtenerdatosEpisodiosConsultas(string nhc, string cadenaConexionOracle)
        {
            DataTable tabla = new DataTable();
            try
            {
                string sql;
                sql = "select  hc.nhc,episodios.codigo_cliente,clientes.nombre,clientes.apellido1, clientes.apellido2,episodios.epis_pk,episodios.referencia_id,  episodios.epis_apertura_fech,episodios.epis_apertura_hora, episodios.epis_cierre_fecha,episodios.epis_cierre_hora, episodios.tipo_episodio_pk, tipo_episodio.tipo_episodio_desc, servicios.codigo_servicio, servicios.servicio, servicios.codigo_area  from hc, clientes, episodios, tipo_episodio, cex, servicios  where hc.nhc = '" + (nhc ?? "").Replace("'", "''") + "'  and episodios.referencia_id= cex.cex_pk  and cex.codigo_servicio1 = servicios.codigo_servicio  and hc.codigo_Cliente = clientes.codigo_cliente  and episodios.codigo_cliente = clientes.codigo_cliente  and tipo_episodio.tipo_episodio_pk = episodios.tipo_episodio_pk  and tipo_episodio.tipo_episodio_pk = 2  and hc.activa_sn= 1  order by epis_apertura_fech desc ";
                Debug.Print(sql);
                tabla = clsAccesoDatosOracle.EjecutarSqlDirecta(sql, cadenaConexionOracle);
                return tabla;
            }

            catch (Exception ex)
            {
                Debug.Print(ex.Message);
            }

            // On an exception the caller gets null, not an empty table.
            return null;
        }

        /// <summary>
        /// Returns the type 1 episodes of the active history nhc, latest opening first, without
        /// service columns.
        /// </summary>
        public DataTable obtenerdatosEpisodiosUrgencias(string nhc, string cadenaConexionOracle)
        {
            DataTable tabla = default;
            try
            {
                string sql;
                // servicios appears in FROM with no join condition, so each episode row repeats
                // once per services row. DISTINCT collapses those repeats to one row per episode.
                sql = " select distinct hc.nhc,episodios.codigo_cliente,clientes.nombre,clientes.apellido1,  clientes.apellido2,episodios.epis_pk,episodios.referencia_id, episodios.epis_apertura_fech,episodios.epis_apertura_hora,  episodios.epis_cierre_fecha,episodios.epis_cierre_hora,  episodios.tipo_episodio_pk, tipo_episodio.tipo_episodio_desc  from hc, clientes, episodios, tipo_episodio,servicios  where hc.nhc = '" + (nhc ?? "").Replace("'", "''") + "'  And hc.codigo_Cliente = clientes.codigo_cliente  and episodios.codigo_cliente = clientes.codigo_cliente  and tipo_episodio.tipo_episodio_pk = episodios.tipo_episodio_pk  and hc.activa_sn = 1 and tipo_episodio.tipo_episodio_pk = 1 order by epis_apertura_fech desc ";
                Debug.Print(sql);
                tabla = clsAccesoDatosOracle.EjecutarSqlDirecta(sql, cadenaConexionOracle);
                return tabla;
            }
            catch (Exception ex)
            {
                Debug.Print(ex.Message);
            }

            // Returns null on exception, as the other episode queries do.
            return null;
        }
    }
}
