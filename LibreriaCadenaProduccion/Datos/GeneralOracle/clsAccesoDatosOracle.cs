using System.Data;
using System.Data.Odbc;

namespace LibreriaCadenaProduccion.Datos.GeneralOracle
{
    /// <summary>
    /// Consultas al sistema de informacion del hospital a traves de su driver ODBC; la cadena de
    /// conexion es una cadena ODBC.
    /// </summary>
    public static class clsAccesoDatosOracle
    {
        public static DataTable EjecutarSqlDirecta(string sql, string cadena)
        {
            var tabla = new DataTable();
            using (var conexion = new OdbcConnection(cadena))
            using (var adaptador = new OdbcDataAdapter(sql, conexion))
                adaptador.Fill(tabla);
            return tabla;
        }
    }
}
