using System.Data;
using System.Data.SqlClient;
using System.Linq;
using LibreriaCadenaProduccion.Datos.GeneralSQL;

namespace LibreriaCadenaProduccion.Datos.Produccion.cadenaproduccion
{
    /// <summary>
    /// Estado de las paginas (filas de documentos). Las llamadas que reciben la cadena general y el
    /// nombre de la base de datos del proyecto usan nombres db.dbo.tabla.
    /// </summary>
    public static class clsAccesoDatosDocumento
    {
        public static void EliminarDocumento(string cadena, string idlote, string pagina)
        {
            MarcarEliminada(cadena, idlote, pagina, 1);
        }

        public static void DesEliminarDocumento(string cadena, string idlote, string pagina)
        {
            MarcarEliminada(cadena, idlote, pagina, 0);
        }

        /// <summary>
        /// Registra como incidencia de la pagina la que tiene asignada la tecla; la incidencia 0
        /// significa sin incidencia. Devuelve false si la tecla no tiene incidencia.
        /// </summary>
        public static bool MarcarIndidenciaDocumento(int tecla, string idDocumento, DataTable teclas, string cadenaGeneral, string tipo, string nombreBD)
        {
            DataRow fila = teclas.Rows.Cast<DataRow>().FirstOrDefault(t => !(t["codigoAscii"] is System.DBNull) && System.Convert.ToInt32(t["codigoAscii"]) == tecla);
            if (fila == null)
                return false;
            int codigo = System.Convert.ToInt32(fila["Codigo"]);
            string sql = "DELETE FROM " + nombreBD + ".dbo.documentosincidencias WHERE iddocumento = @id;" +
                " INSERT INTO " + nombreBD + ".dbo.documentosincidencias (iddocumento, idincidencia, tipo, fecha) VALUES (@id, @codigo, @tipo, getdate());" +
                " UPDATE " + nombreBD + ".dbo.documentos SET incidencia = @incidencia WHERE iddocumento = @id";
            clsAccesoDatosSQL.Ejecutar(sql, cadenaGeneral, new SqlParameter("@id", idDocumento), new SqlParameter("@codigo", codigo), new SqlParameter("@tipo", tipo), new SqlParameter("@incidencia", codigo == 0 ? 0 : 1));
            return true;
        }

        public static void DesmarcarInicidencia(string idDocumento, string cadenaGeneral, string nombreBD)
        {
            string sql = "DELETE FROM " + nombreBD + ".dbo.documentosincidencias WHERE iddocumento = @id;" +
                " UPDATE " + nombreBD + ".dbo.documentos SET incidencia = 0 WHERE iddocumento = @id";
            clsAccesoDatosSQL.Ejecutar(sql, cadenaGeneral, new SqlParameter("@id", idDocumento));
        }

        public static void CorregirIncidencia(string idDocumento, string cadenaGeneral, string nombreBD)
        {
            clsAccesoDatosSQL.Ejecutar("UPDATE " + nombreBD + ".dbo.documentos SET CorregidoDigi = 1 WHERE iddocumento = @id", cadenaGeneral, new SqlParameter("@id", idDocumento));
        }

        /// <summary>Cuenta el giro de la pagina y la da por corregida por el usuario.</summary>
        public static bool AtualizarEstadoDocumentoGirado(int idDocumento, string login, string cadenaGeneral, string nombreBD)
        {
            string sql = "UPDATE " + nombreBD + ".dbo.documentos SET girado = isnull(girado, 0) + 1, CorregidoDigi = 1, usuarioCorregidoDigi = @login, fechaCorregidoDigi = getdate() WHERE iddocumento = @id";
            return clsAccesoDatosSQL.Ejecutar(sql, cadenaGeneral, new SqlParameter("@login", login), new SqlParameter("@id", idDocumento)) > 0;
        }

        /// <summary>
        /// Marca la pagina como caratula (BarCodeDet = 1). La marca es la misma con o sin caratula
        /// separadora: el modo se aplica al enlazar las paginas en documentos.
        /// </summary>
        public static void marcaCaratula(string idDocumento, string cadena, bool separadorCaratula)
        {
            clsAccesoDatosSQL.Ejecutar("UPDATE documentos SET BarCodeDet = 1 WHERE iddocumento = @id", cadena, new SqlParameter("@id", idDocumento));
        }

        public static void desmarcaCaratula(string idDocumento, string cadena, bool separadorCaratula)
        {
            clsAccesoDatosSQL.Ejecutar("UPDATE documentos SET BarCodeDet = 0 WHERE iddocumento = @id", cadena, new SqlParameter("@id", idDocumento));
        }

        private static void MarcarEliminada(string cadena, string idlote, string pagina, int eliminada)
        {
            clsAccesoDatosSQL.Ejecutar("UPDATE documentos SET eliminada = @eliminada WHERE idlote = @idlote AND pagina = @pagina", cadena, new SqlParameter("@eliminada", eliminada), new SqlParameter("@idlote", idlote), new SqlParameter("@pagina", pagina));
        }
    }
}
