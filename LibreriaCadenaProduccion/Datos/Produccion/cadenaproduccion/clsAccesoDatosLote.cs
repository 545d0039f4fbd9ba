/*
 * Marks a lot as closed for one production step by writing its new state, the closing user and the
 * server time. The time and user go into columns whose names end in that step's suffix. Each
 * public method only picks the state text and the suffix and passes them to Cerrar. Three of them
 * return true when at least one row changed, and the DIGI variant returns the raw row count.
 */
using System.Data.SqlClient;
using LibreriaCadenaProduccion.Datos.GeneralSQL;

namespace LibreriaCadenaProduccion.Datos.Produccion.cadenaproduccion
{
    /// <summary>Cierre de cada paso de la cadena: estado del lote, quien lo cierra y cuando.</summary>
    public static class clsAccesoDatosLote
    {
        public static bool CerrarLoteVerificacion(string login, string idlote, string cadena)
        {
            return Cerrar("Verificado", "Verificacion", login, idlote, cadena) > 0;
        }

        public static int CerrarLoteCorreccionDIGI(string login, string idlote, string cadena)
        {
            return Cerrar("Corregido", "CorreccionDigi", login, idlote, cadena);
        }

        public static bool CerrarLoteIndizacion(string login, string idlote, string cadena)
        {
            return Cerrar("Indizado", "Indizacion", login, idlote, cadena) > 0;
        }

        public static bool CerrarLoteCorreccionDRASARIX(string login, string idlote, string cadena)
        {
            return Cerrar("Correccion general", "CorreccionDRASARIX", login, idlote, cadena) > 0;
        }

        private static int Cerrar(string estado, string paso, string login, string idlote, string cadena)
        {
            // Only the suffix is concatenated into the SQL: paso "Indizacion" gives
            // fechaCierreIndizacion and usuarioCierreIndizacion. The state, login and lot id are
            // passed as parameters.
            string sql = "UPDATE lotes SET estado = @estado, fechaCierre" + paso + " = getdate(), usuarioCierre" + paso + " = @login WHERE idlote = @idlote";
            return clsAccesoDatosSQL.Ejecutar(sql, cadena, new SqlParameter("@estado", estado), new SqlParameter("@login", login), new SqlParameter("@idlote", idlote));
        }
    }
}
