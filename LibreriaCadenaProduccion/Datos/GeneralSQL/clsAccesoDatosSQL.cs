using System;
using System.Data;
using System.Data.SqlClient;

namespace LibreriaCadenaProduccion.Datos.GeneralSQL
{
    /// <summary>
    /// Acceso a SQL Server. Las tablas, listas de campos, filtros y ordenes que pasan los llamadores
    /// se insertan tal cual en la sentencia; los valores viajan como parametros.
    /// </summary>
    public static class clsAccesoDatosSQL
    {
        public static DataSet ejecutarSQLDirecta(string sql, string cadena)
        {
            var datos = new DataSet();
            using (var conexion = new SqlConnection(cadena))
            using (var adaptador = new SqlDataAdapter(sql, conexion))
                adaptador.Fill(datos);
            return datos;
        }

        public static DataTable ejecutarSQLDirectaTable(string sql, string cadena)
        {
            return Consultar(sql, cadena);
        }

        /// <summary>Primera columna de la primera fila, o null si no hay filas.</summary>
        public static object ObtenerValor(string cadena, string sql)
        {
            using (var conexion = new SqlConnection(cadena))
            using (var comando = new SqlCommand(sql, conexion))
            {
                conexion.Open();
                return comando.ExecuteScalar();
            }
        }

        /// <summary>
        /// Ejecuta la sentencia; con transaccion la ejecuta dentro de una transaccion que se confirma
        /// si tiene exito. Devuelve true con filas = filas afectadas, o false con filas = el codigo de
        /// error de la excepcion.
        /// </summary>
        public static bool ejecutaSQLEjecucion(string sql, string cadena, ref int filas, bool transaccion = false)
        {
            try
            {
                using (var conexion = new SqlConnection(cadena))
                {
                    conexion.Open();
                    using (SqlTransaction tr = transaccion ? conexion.BeginTransaction() : null)
                    using (var comando = new SqlCommand(sql, conexion, tr))
                    {
                        filas = comando.ExecuteNonQuery();
                        tr?.Commit();
                    }
                }
                return true;
            }
            catch (SqlException ex)
            {
                filas = ex.ErrorCode;
                return false;
            }
            catch (Exception ex)
            {
                filas = ex.HResult;
                return false;
            }
        }

        /// <summary>SELECT campos FROM tabla WHERE campo = valor [AND campo2 = valor2] [ORDER BY orden].</summary>
        public static DataTable ObtenerListadoParaValorParametro(string tabla, string campos, string campo, string valor, string cadena, string campo2 = null, string valor2 = null, string orden = null)
        {
            string filtro = campo2 == null ? "" : " AND " + campo2 + " = " + valor2;
            return Listado(tabla, campos, campo, valor, cadena, filtro, orden);
        }

        public static DataTable ObtenerListadoIndizacion(string tabla, string campos, string campo, string valor, string cadena, string orden)
        {
            return Listado(tabla, campos, campo, valor, cadena, "", orden);
        }

        /// <summary>
        /// Solo la primera pagina de cada documento tal como los enlaza la indizacion: con caratula
        /// separadora la pagina vinculada, sin ella la pagina relacionada consigo misma.
        /// </summary>
        public static DataTable ObtenerListadoIndizacionPrimerDoc(bool separadorCaratula, string tabla, string campos, string campo, string valor, string cadena, string orden)
        {
            string filtro = separadorCaratula ? " AND vinculada = 1" : " AND idDocumento = idDocumentoRelacionado";
            return Listado(tabla, campos, campo, valor, cadena, filtro, orden);
        }

        private static DataTable Listado(string tabla, string campos, string campo, string valor, string cadena, string filtro, string orden)
        {
            string sql = "SELECT " + campos + " FROM " + tabla + " WHERE " + campo + " = @valor" + filtro + (string.IsNullOrEmpty(orden) ? "" : " ORDER BY " + orden);
            return Consultar(sql, cadena, new SqlParameter("@valor", valor));
        }

        internal static DataTable Consultar(string sql, string cadena, params SqlParameter[] parametros)
        {
            var tabla = new DataTable();
            using (var conexion = new SqlConnection(cadena))
            using (var comando = new SqlCommand(sql, conexion))
            using (var adaptador = new SqlDataAdapter(comando))
            {
                comando.Parameters.AddRange(parametros);
                adaptador.Fill(tabla);
            }
            return tabla;
        }

        internal static int Ejecutar(string sql, string cadena, params SqlParameter[] parametros)
        {
            using (var conexion = new SqlConnection(cadena))
            using (var comando = new SqlCommand(sql, conexion))
            {
                comando.Parameters.AddRange(parametros);
                conexion.Open();
                return comando.ExecuteNonQuery();
            }
        }
    }
}
