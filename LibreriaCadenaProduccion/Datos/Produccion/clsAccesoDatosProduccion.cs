using System.Data.SqlClient;
using LibreriaCadenaProduccion.Datos.GeneralSQL;

namespace LibreriaCadenaProduccion.Datos.Produccion
{
    public static class clsAccesoDatosProduccion
    {
        /// <summary>Carpeta de imagenes del lote: la del proyecto en la base general mas el numero de lote.</summary>
        public static string ObtenerRutaImagenes(string codigoProyecto, string idlote, string cadenaGeneral)
        {
            var tabla = clsAccesoDatosSQL.Consultar("SELECT RutaImagenes FROM proyectos WHERE CodigoProyecto = @codigo", cadenaGeneral, new SqlParameter("@codigo", codigoProyecto));
            return tabla.Rows[0]["RutaImagenes"] + @"\" + idlote;
        }

        /// <summary>Carpeta de importacion del lote: la del proyecto en la base general mas el nombre del lote.</summary>
        internal static string ObtenerRutaImportacion(string codigoProyecto, string nombreCompletoLote, string cadenaGeneral)
        {
            var tabla = clsAccesoDatosSQL.Consultar("SELECT RutaImportacion FROM proyectos WHERE CodigoProyecto = @codigo", cadenaGeneral, new SqlParameter("@codigo", codigoProyecto));
            return tabla.Rows[0]["RutaImportacion"] + @"\" + nombreCompletoLote;
        }
    }
}
