using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Windows.Forms;
using LibreriaCadenaProduccion.Datos.GeneralSQL;
using LibreriaCadenaProduccion.Datos.Produccion;

namespace LibreriaCadenaProduccion.Entidades
{
    /// <summary>Operaciones sobre las paginas de un lote y sus ficheros de imagen.</summary>
    public static class ClsOperacionesDigitalizacion
    {
        /// <summary>Borra la pagina y adelanta una pagina cada una de las siguientes (filas con ID y pagina).</summary>
        public static void documento_eliminacion(string cadena, string nombreBD, ref ProgressBar barra, string codigoProyecto, string idlote, string pagina, string rutaImagenes, ref List<DataRow> siguientes)
        {
            string documentos = nombreBD + ".dbo.documentos";
            barra.Minimum = 0;
            barra.Maximum = siguientes.Count + 1;
            barra.Value = 0;
            clsAccesoDatosSQL.Ejecutar("DELETE FROM " + nombreBD + ".dbo.documentosincidencias WHERE iddocumento IN (SELECT iddocumento FROM " + documentos + " WHERE idlote = @idlote AND pagina = @pagina); DELETE FROM " + documentos + " WHERE idlote = @idlote AND pagina = @pagina", cadena, new SqlParameter("@idlote", idlote), new SqlParameter("@pagina", pagina));
            barra.Value = 1;
            foreach (DataRow siguiente in siguientes)
            {
                clsAccesoDatosSQL.Ejecutar("UPDATE " + documentos + " SET pagina = @pagina WHERE iddocumento = @id", cadena, new SqlParameter("@pagina", System.Convert.ToInt32(siguiente["pagina"]) - 1), new SqlParameter("@id", siguiente["ID"]));
                barra.Value += 1;
            }
        }

        /// <summary>Vuelve a poner sobre la pagina el escaneo original de la carpeta de importacion del lote.</summary>
        public static void documento_sustitucion(string cadenaGeneral, string codigoProyecto, string nombreCompletoLote, string nomArchivo, string rutaImagenes)
        {
            string origen = clsAccesoDatosProduccion.ObtenerRutaImportacion(codigoProyecto, nombreCompletoLote, cadenaGeneral) + @"\" + nomArchivo;
            File.Copy(origen, rutaImagenes + @"\" + nomArchivo, true);
        }

        /// <summary>Lote dual (grises = 1): cada hoja tiene dos ficheros seguidos, el impar y el par.</summary>
        public static void documento_sustitucionBinarioGrisPanasonic(string cadena, string codigoProyecto, string idlote, string pagina, string rutaImagenes, string nomArchivo)
        {
            int numero = NumeroFichero(nomArchivo);
            ApuntarFichero(cadena, idlote, pagina, nomArchivo, numero % 2 == 1 ? numero + 1 : numero - 1);
        }

        /// <summary>Lote con grises = 2: ficheros de tres en tres; modo "1" toma el anterior, "2" el siguiente.</summary>
        public static void documento_sustitucionBinarioGris(string cadena, string codigoProyecto, string idlote, string pagina, string rutaImagenes, string nomArchivo, string modo)
        {
            int numero = NumeroFichero(nomArchivo);
            ApuntarFichero(cadena, idlote, pagina, nomArchivo, modo == "1" ? numero - 1 : numero + 1);
        }

        /// <summary>El numero de fichero son los 5 digitos de los caracteres 4 a 8 del nombre.</summary>
        private static int NumeroFichero(string nomArchivo)
        {
            return int.Parse(nomArchivo.Substring(3, 5));
        }

        private static void ApuntarFichero(string cadena, string idlote, string pagina, string nomArchivo, int numero)
        {
            string nuevo = nomArchivo.Substring(0, 3) + numero.ToString("D5") + nomArchivo.Substring(8);
            clsAccesoDatosSQL.Ejecutar("UPDATE documentos SET NomArchivoTIF = @nombre WHERE idlote = @idlote AND pagina = @pagina", cadena, new SqlParameter("@nombre", nuevo), new SqlParameter("@idlote", idlote), new SqlParameter("@pagina", pagina));
        }
    }
}
