/*
 * Calls the LibreriaCadenaProduccion data-access methods directly against the project and general
 * databases set up by Entorno. Each test creates a fresh lot with Entorno.NuevoLote and flags
 * pages with Lote.Asignar or plain SQL. It then calls the library and reads the affected rows back
 * through Entorno and Lote. The tests cover filtered page listings, statement execution with row
 * counts or error codes, the first page of linked documents, deletion, incidences by key, cover
 * and rotation marks, closing each lot step and the image folder path.
 */
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using LibreriaCadenaProduccion.Datos.GeneralSQL;
using LibreriaCadenaProduccion.Datos.Produccion;
using LibreriaCadenaProduccion.Datos.Produccion.cadenaproduccion;
using Xunit;

namespace Digitalizacion.Tests
{
    /// <summary>Las llamadas de LibreriaCadenaProduccion en que se apoyan los pasos, contra el sustituto de SQL Server.</summary>
    public class LibreriaTests
    {
        /// <summary>
        /// Extracts the pagina column so that listings compare as page arrays in the order the
        /// query returned them.
        /// </summary>
        private static int[] Paginas(DataTable tabla)
        {
            return tabla.Rows.Cast<DataRow>().Select(r => System.Convert.ToInt32(r["pagina"])).ToArray();
        }


        [Fact]
        public void listado_con_un_filtro_y_con_el_segundo_filtro_que_cierra_el_parentesis()
        {
            var lote = Entorno.NuevoLote(4);
            lote.Asignar("BarCodeDet = 1", 2);
            lote.Asignar("eliminada = 1", 3);
            string id = lote.Id.ToString();
            Assert.Equal(new[] { 1, 2, 3, 4 }, Paginas(clsAccesoDatosSQL.ObtenerListadoParaValorParametro("documentos", "pagina", "idlote", id, Entorno.CadenaProyecto, null, null, "pagina")));
            // The first filter leaves a parenthesis open and the second closes it, and together
            // they keep pages that are neither deleted nor covers. Page 2 (the cover) and page 3
            // (deleted) drop out, leaving 1 and 4.
            Assert.Equal(new[] { 1, 4 }, Paginas(clsAccesoDatosSQL.ObtenerListadoParaValorParametro("documentos", "pagina", "idlote", id, Entorno.CadenaProyecto, "eliminada <> 1 and (barcodedet is null or barcodedet", "0)", "pagina")));
            // The parameter argument carries its own condition, so "BarCodeDet = 1 and idlote"
            // equal to the id selects only the cover on page 2.
            Assert.Equal(new[] { 2 }, Paginas(clsAccesoDatosSQL.ObtenerListadoIndizacion("documentos", "pagina", "BarCodeDet = 1 and idlote", id, Entorno.CadenaProyecto, "pagina")));
        }

        [Fact]
        public void ejecucion_devuelve_filas_afectadas_o_el_codigo_de_error()
        {
            var lote = Entorno.NuevoLote(3);
            int filas = 0;
            // On success the call returns true and fills filas with the affected row count, which
            // is 3 for the three pages.
            Assert.True(clsAccesoDatosSQL.ejecutaSQLEjecucion("UPDATE documentos SET indizado = 1 WHERE idlote = " + lote.Id, Entorno.CadenaProyecto, ref filas, true));
            Assert.Equal(3, filas);
            // On failure the call returns false, and filas receives this fixed error value instead
            // of a count. The earlier update stays in place, as the next line checks.
            Assert.False(clsAccesoDatosSQL.ejecutaSQLEjecucion("UPDATE documentos SET columnaQueNoExiste = 1", Entorno.CadenaProyecto, ref filas, true));
            Assert.Equal(-2146232060, filas);
            Assert.Equal(3, System.Convert.ToInt32(clsAccesoDatosSQL.ObtenerValor(Entorno.CadenaProyecto, "SELECT count(*) FROM documentos WHERE indizado = 1 AND idlote = " + lote.Id)));
        }

        [Fact]
        public void primera_pagina_de_cada_documento_con_y_sin_caratula_separadora()
        {
            var lote = Entorno.NuevoLote(5);
            int primero = lote.IdDocumento(1), segundo = lote.IdDocumento(3);
            // Links pages 1–2 to page 1's document and pages 3–5 to page 3's document, which makes
            // two documents.
            Entorno.Ejecutar("UPDATE documentos SET idDocumentoRelacionado = CASE WHEN pagina < 3 THEN @primero ELSE @segundo END WHERE idlote = @idlote", new SqlParameter("@primero", primero), new SqlParameter("@segundo", segundo), new SqlParameter("@idlote", lote.Id));
            string id = lote.Id.ToString();
            // With false, the call lists the first page of each document. With true, it lists only
            // pages flagged vinculada: none at first, then page 4 once that page is flagged.
            Assert.Equal(new[] { 1, 3 }, Paginas(clsAccesoDatosSQL.ObtenerListadoIndizacionPrimerDoc(false, "documentos", "pagina", "idlote", id, Entorno.CadenaProyecto, "pagina")));
            Assert.Empty(Paginas(clsAccesoDatosSQL.ObtenerListadoIndizacionPrimerDoc(true, "documentos", "pagina", "idlote", id, Entorno.CadenaProyecto, "pagina")));
            lote.Asignar("vinculada = 1", 4);
            Assert.Equal(new[] { 4 }, Paginas(clsAccesoDatosSQL.ObtenerListadoIndizacionPrimerDoc(true, "documentos", "pagina", "idlote", id, Entorno.CadenaProyecto, "pagina")));
        }

        [Fact]
        public void eliminar_y_restaurar_una_pagina()
        {
            var lote = Entorno.NuevoLote(3);
            // Deletion and restore both take the lot id and the page number. Only that page's
            // eliminada flag changes.
            clsAccesoDatosDocumento.EliminarDocumento(Entorno.CadenaProyecto, lote.Id.ToString(), "2");
            Assert.Equal(new[] { 0, 1, 0 }, lote.Paginas().Rows.Cast<DataRow>().Select(r => System.Convert.ToInt32(r["eliminada"])).ToArray());
            clsAccesoDatosDocumento.DesEliminarDocumento(Entorno.CadenaProyecto, lote.Id.ToString(), "2");
            Assert.Equal(0, System.Convert.ToInt32(lote.Pagina(2)["eliminada"]));
        }

        [Fact]
        public void incidencia_por_tecla_la_tecla_sin_incidencia_y_quitarla()
        {
            var lote = Entorno.NuevoLote(2);
            string id = lote.IdDocumento(1).ToString();
            // Reads the DIGI keys from tiposincidencias and aliases the columns as Codigo and
            // codigoAscii.
            DataTable teclas = Entorno.Consultar("SELECT idincidencia AS Codigo, codigoAscii FROM tiposincidencias WHERE tipo = 'DIGI'");
            string incidencias = "SELECT idincidencia FROM documentosincidencias WHERE iddocumento = " + id;

            // Key 97 sets the page's Incidencia flag to 1 and records one incidence row, whose
            // idincidencia the scalar read shows as 1.
            Assert.True(clsAccesoDatosDocumento.MarcarIndidenciaDocumento(97, id, teclas, Entorno.CadenaGeneral, "DIGI", Entorno.BaseDatos));
            Assert.Equal(1, System.Convert.ToInt32(lote.Pagina(1)["Incidencia"]));
            Assert.Equal(1, Entorno.Valor(incidencias));

            // Key 96 still returns true, but it clears the Incidencia flag and the document's
            // idincidencia now reads 0.
            Assert.True(clsAccesoDatosDocumento.MarcarIndidenciaDocumento(96, id, teclas, Entorno.CadenaGeneral, "DIGI", Entorno.BaseDatos));
            Assert.Equal(0, System.Convert.ToInt32(lote.Pagina(1)["Incidencia"]));
            Assert.Equal(0, Entorno.Valor(incidencias));

            // A key that is not in the table returns false. DesmarcarInicidencia then removes
            // every incidence row of the document.
            Assert.False(clsAccesoDatosDocumento.MarcarIndidenciaDocumento(200, id, teclas, Entorno.CadenaGeneral, "DIGI", Entorno.BaseDatos));
            clsAccesoDatosDocumento.DesmarcarInicidencia(id, Entorno.CadenaGeneral, Entorno.BaseDatos);
            Assert.Empty(Entorno.Consultar(incidencias).Rows);
        }

        [Fact]
        public void marca_de_caratula_y_registro_del_giro()
        {
            var lote = Entorno.NuevoLote(1);
            int id = lote.IdDocumento(1);
            // Marking and unmarking a cover take the document id and set BarCodeDet to 1 or 0.
            clsAccesoDatosDocumento.marcaCaratula(id.ToString(), Entorno.CadenaProyecto, true);
            Assert.Equal(1, System.Convert.ToInt32(lote.Pagina(1)["BarCodeDet"]));
            clsAccesoDatosDocumento.desmarcaCaratula(id.ToString(), Entorno.CadenaProyecto, true);
            Assert.Equal(0, System.Convert.ToInt32(lote.Pagina(1)["BarCodeDet"]));

            // Each call adds one to girado, so two calls give 2. Each call also sets CorregidoDigi
            // and the user. An unknown document id returns false.
            Assert.True(clsAccesoDatosDocumento.AtualizarEstadoDocumentoGirado(id, "ana", Entorno.CadenaGeneral, Entorno.BaseDatos));
            Assert.True(clsAccesoDatosDocumento.AtualizarEstadoDocumentoGirado(id, "ana", Entorno.CadenaGeneral, Entorno.BaseDatos));
            DataRow pagina = lote.Pagina(1);
            Assert.Equal(2, System.Convert.ToInt32(pagina["girado"]));
            Assert.Equal(1, System.Convert.ToInt32(pagina["CorregidoDigi"]));
            Assert.Equal("ana", pagina["usuarioCorregidoDigi"]);
            Assert.False(clsAccesoDatosDocumento.AtualizarEstadoDocumentoGirado(-1, "ana", Entorno.CadenaGeneral, Entorno.BaseDatos));
        }

        [Fact]
        public void cierre_de_cada_paso_del_lote()
        {
            var lote = Entorno.NuevoLote(1);
            string id = lote.Id.ToString();
            // Every step writes its user into usuarioCierre<step> and fills fechaCierre<step>. The
            // correction step returns a number, which is non-zero here. After all four steps the
            // lot state is "Correccion general", and an unknown lot id returns false.
            Assert.True(clsAccesoDatosLote.CerrarLoteVerificacion("ana", id, Entorno.CadenaProyecto));
            Assert.NotEqual(0, clsAccesoDatosLote.CerrarLoteCorreccionDIGI("luis", id, Entorno.CadenaProyecto));
            Assert.True(clsAccesoDatosLote.CerrarLoteIndizacion("eva", id, Entorno.CadenaProyecto));
            Assert.True(clsAccesoDatosLote.CerrarLoteCorreccionDRASARIX("juan", id, Entorno.CadenaProyecto));
            DataRow fila = Entorno.Consultar("SELECT * FROM lotes WHERE idlote = " + id).Rows[0];
            Assert.Equal("Correccion general", fila["estado"]);
            Assert.Equal(new[] { "ana", "luis", "eva", "juan" }, new[] { "Verificacion", "CorreccionDigi", "Indizacion", "CorreccionDRASARIX" }.Select(p => fila["usuarioCierre" + p]).ToArray());
            Assert.DoesNotContain(new[] { "Verificacion", "CorreccionDigi", "Indizacion", "CorreccionDRASARIX" }, p => fila["fechaCierre" + p] is System.DBNull);
            Assert.False(clsAccesoDatosLote.CerrarLoteVerificacion("ana", "-1", Entorno.CadenaProyecto));
        }

        [Fact]
        public void carpeta_de_imagenes_del_lote()
        {
            var lote = Entorno.NuevoLote(1);
            string ruta = clsAccesoDatosProduccion.ObtenerRutaImagenes(Entorno.Proyecto, lote.Id.ToString(), Entorno.CadenaGeneral);
            // The path is the images folder and the lot id joined with a backslash, and page 1's
            // image exists there.
            Assert.Equal(System.IO.Path.Combine(Entorno.Carpeta, "imagenes") + @"\" + lote.Id, ruta);
            Assert.True(System.IO.File.Exists(ruta + @"\IMG00001.tif"));
        }
    }
}
