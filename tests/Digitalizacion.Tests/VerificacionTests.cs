/*
 * Drives frmVerificacion the way a user would, against a fresh batch built by Entorno.NuevoLote,
 * and checks both what the form shows and what it writes to the database. Each test opens the form
 * directly or through the MDI menu, then sends keys, clicks and mouse events. Dialogos collects
 * message texts and can script the next child form (frmZoom, frmModificarRango) through Luego, so
 * the script must be registered before the key or click that opens that form. The form works on
 * the static user, batch and project held by frmContenedorMDI, which the last test expects the
 * batch close to clear.
 */
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Digitalización;
using Xunit;

namespace Digitalizacion.Tests
{
    /// <summary>frmVerificacion sobre un lote del sustituto de SQL Server, como lo abre el programa.</summary>
    public class VerificacionTests
    {

        /// <summary>
        /// Reads the "pagina" cell of the grid's current row, so it fails if no row is current; the
        /// navigation tests use it to see where the selection ended up.
        /// </summary>
        private static int PaginaActual(frmVerificacion f)
        {
            return System.Convert.ToInt32(f.grdDocumentos.CurrentRow.Cells["pagina"].Value);
        }

        [Fact]
        public void al_abrir_desde_el_menu_lista_las_paginas_con_sus_colores_y_muestra_la_primera()
        {
            var lote = Entorno.NuevoLote(6);
            // Flags three different pages so that each row colour can be told apart: page 2 has an
            // incidence, page 3 a detected barcode and page 4 is deleted.
            lote.Asignar("Incidencia = 1", 2);
            lote.Asignar("BarCodeDet = 1", 3);
            lote.Asignar("eliminada = 1", 4);
            using (var dialogos = new Dialogos())
            {
                // Passing dialogos while opening lets the next assertion prove that opening from
                // the menu raised no message.
                var f = Entorno.AbrirDesdeMenu<frmVerificacion>("Verificación", lote, dialogos);
                Assert.Empty(dialogos.Mensajes);
                Assert.Equal(new[] { 1, 2, 3, 4, 5, 6 }, f.grdDocumentos.Rows.Cast<DataGridViewRow>().Select(r => System.Convert.ToInt32(r.Cells["pagina"].Value)).ToArray());
                Assert.EndsWith("IMG00001.tif", f.PictureBox1.Image);
                Assert.NotNull(f.PictureBox1.ImagenMostrada);
                // Moves to the last row and repaints before the colours are read, so the check
                // sees styled rows. Row indices 1 to 3 are pages 2 to 4, expected to be red, light
                // green and dark blue.
                f.grdDocumentos.CurrentCell = f.grdDocumentos[0, 5];
                f.grdDocumentos.Refresh();
                Assert.Equal(new[] { Color.Red, Color.LightGreen, Color.DarkBlue }, new[] { 1, 2, 3 }.Select(i => f.grdDocumentos.Rows[i].DefaultCellStyle.BackColor).ToArray());
                // Only page 1, the page shown on open, is marked as verified, with the MDI user's
                // login and a timestamp; page 2 has not been shown and stays at 0.
                DataRow primera = lote.Pagina(1);
                Assert.Equal(1, System.Convert.ToInt32(primera["VerificadoDigi"]));
                Assert.Equal(frmContenedorMDI.oUsuario._login, primera["usuarioVerificadoDigi"]);
                Assert.NotEqual(System.DBNull.Value, primera["fechaVerificadoDigi"]);
                Assert.Equal(0, System.Convert.ToInt32(lote.Pagina(2)["VerificadoDigi"]));
                f.Close();
            }
        }

        [Fact]
        public void moverse_con_teclas_botones_y_clic_lleva_la_imagen_a_la_pagina()
        {
            var lote = Entorno.NuevoLote(25);
            using (var f = Entorno.Abrir<frmVerificacion>())
            {
                // Traced from page 1: PageDown moves 20 rows to 21, a second PageDown stops at the
                // last page, 25, and PageUp from 25 goes to 5 and then stops at 1. Each step also
                // checks the image name, which is the page number padded to five digits, e.g. 21
                // gives IMG00021.tif.
                var pasos = new (Keys tecla, int pagina)[] { (Keys.Down, 2), (Keys.Up, 1), (Keys.PageDown, 21), (Keys.PageDown, 25), (Keys.PageUp, 5), (Keys.PageUp, 1), (Keys.End, 25), (Keys.Home, 1) };
                foreach (var paso in pasos)
                {
                    Entorno.Pulsar(f.grdDocumentos, paso.tecla);
                    Assert.Equal(paso.pagina, PaginaActual(f));
                    Assert.EndsWith("IMG" + paso.pagina.ToString("D5") + ".tif", f.PictureBox1.Image);
                }
                f.btnSig.PerformClick();
                Assert.Equal(2, PaginaActual(f));
                f.btnAnt.PerformClick();
                Assert.Equal(1, PaginaActual(f));
                // Setting the current cell to row index 9 (page 10) is followed by a raised left
                // click. The expected image and verified flag for page 10 are checked after that
                // click.
                f.grdDocumentos.CurrentCell = f.grdDocumentos[0, 9];
                Entorno.Raton(f.grdDocumentos, "OnMouseClick", MouseButtons.Left, 5, 5);
                Assert.EndsWith("IMG00010.tif", f.PictureBox1.Image);
                Assert.Equal(1, System.Convert.ToInt32(lote.Pagina(10)["VerificadoDigi"]));
            }
        }

        [Fact]
        public void las_teclas_de_incidencia_marcan_la_pagina_y_num0_la_quita()
        {
            var lote = Entorno.NuevoLote(2);
            using (var f = Entorno.Abrir<frmVerificacion>())
            {
                // NumPad1 records an incidence on the current page and shows its description in
                // the grid, and the selection stays on page 1.
                Entorno.Pulsar(f.grdDocumentos, Keys.NumPad1);
                Assert.Equal(1, System.Convert.ToInt32(lote.Pagina(1)["Incidencia"]));
                Assert.Equal("FIP incorrecto", f.grdDocumentos.Rows[0].Cells["descripcion"].Value);
                Assert.Equal(1, PaginaActual(f));
                // NumPad0 clears both the flag and the grid description, which becomes DBNull.
                Entorno.Pulsar(f.grdDocumentos, Keys.NumPad0);
                Assert.Equal(0, System.Convert.ToInt32(lote.Pagina(1)["Incidencia"]));
                Assert.Equal(System.DBNull.Value, f.grdDocumentos.Rows[0].Cells["descripcion"].Value);
                // F8 on a page with no incidence leaves the flag at 0 and adds no
                // documentosincidencias row for the page's document.
                Entorno.Pulsar(f.grdDocumentos, Keys.F8);
                Assert.Equal(0, System.Convert.ToInt32(lote.Pagina(1)["Incidencia"]));
                Assert.Equal(0, Entorno.Valor("SELECT count(*) FROM documentosincidencias WHERE iddocumento = " + lote.IdDocumento(1)));
            }
        }

        [Fact]
        public void num4_elimina_la_pagina_y_b_pone_y_quita_la_caratula()
        {
            var lote = Entorno.NuevoLote(2);
            using (var f = Entorno.Abrir<frmVerificacion>())
            {
                // Moving down first makes NumPad4 act on page 2, and page 1 is checked to be left
                // as it was.
                Entorno.Pulsar(f.grdDocumentos, Keys.Down);
                Entorno.Pulsar(f.grdDocumentos, Keys.NumPad4);
                Assert.Equal(1, System.Convert.ToInt32(lote.Pagina(2)["eliminada"]));
                Assert.Equal(0, System.Convert.ToInt32(lote.Pagina(1)["eliminada"]));
                // B toggles BarCodeDet: the first press sets it to 1, the second sets it back to
                // 0.
                Entorno.Pulsar(f.grdDocumentos, Keys.B);
                Assert.Equal(1, System.Convert.ToInt32(lote.Pagina(2)["BarCodeDet"]));
                Entorno.Pulsar(f.grdDocumentos, Keys.B);
                Assert.Equal(0, System.Convert.ToInt32(lote.Pagina(2)["BarCodeDet"]));
            }
        }

        [Fact]
        public void mas_y_menos_giran_la_imagen_en_disco_y_la_siguiente_tecla_cuenta_el_giro()
        {
            var lote = Entorno.NuevoLote(2);
            using (var f = Entorno.Abrir<frmVerificacion>())
            {
                // Add rotates the file on disk at once, turning the 827x1169 portrait page into
                // 1169x827, but "girado" stays 0 until a later key leaves the page.
                Entorno.Pulsar(f.grdDocumentos, Keys.Add);
                Assert.Equal(new Size(1169, 827), Entorno.TamañoImagen(lote.Imagen(1)));
                Assert.Equal(0, System.Convert.ToInt32(lote.Pagina(1)["girado"]));
                Entorno.Pulsar(f.grdDocumentos, Keys.Down);
                Assert.Equal(1, System.Convert.ToInt32(lote.Pagina(1)["girado"]));
                // Back on page 1, Subtract turns the file back to 827x1169, and after leaving the
                // page "girado" is 2, one count per rotation, while page 2 stays at 0.
                Entorno.Pulsar(f.grdDocumentos, Keys.Up);
                Entorno.Pulsar(f.grdDocumentos, Keys.Subtract);
                Assert.Equal(new Size(827, 1169), Entorno.TamañoImagen(lote.Imagen(1)));
                Entorno.Pulsar(f.grdDocumentos, Keys.Down);
                Assert.Equal(2, System.Convert.ToInt32(lote.Pagina(1)["girado"]));
                Assert.Equal(0, System.Convert.ToInt32(lote.Pagina(2)["girado"]));
            }
        }

        [Fact]
        public void dividir_muestra_la_pagina_en_frmZoom()
        {
            var lote = Entorno.NuevoLote(1);
            using (var f = Entorno.Abrir<frmVerificacion>())
            using (var dialogos = new Dialogos())
            {
                // Both values are set by the Luego callback, which inspects the frmZoom opened by
                // Divide and closes it.
                Size? mostrada = null;
                bool pintada = false;
                dialogos.Luego(zoom =>
                {
                    var panel = ((frmZoom)zoom).pnlImagen;
                    mostrada = panel.AutoScrollMinSize;
                    using (var lienzo = new Bitmap(panel.ClientSize.Width, panel.ClientSize.Height))
                    {
                        panel.DrawToBitmap(lienzo, new Rectangle(Point.Empty, lienzo.Size));
                        // Looks in the region x 80 to 299, y 120 to 199 for any pixel darker than
                        // 0.5 brightness, and stops at the first one, as a sign that the page was
                        // drawn on the panel.
                        for (int x = 80; x < 300 && !pintada; x++)
                            for (int y = 120; y < 200 && !pintada; y++)
                                pintada = lienzo.GetPixel(x, y).GetBrightness() < 0.5f;
                    }
                    zoom.Close();
                });
                Entorno.Pulsar(f.grdDocumentos, Keys.Divide);
                // The zoom panel's scroll size must match the page's 827x1169 pixels.
                Assert.Equal(new Size(827, 1169), mostrada);
                Assert.True(pintada);
            }
        }

        [Fact]
        public void modificar_y_modificar_rango_escriben_el_numero_de_historia()
        {
            var lote = Entorno.NuevoLote(5);
            using (var f = Entorno.Abrir<frmVerificacion>())
            using (var dialogos = new Dialogos())
            {
                // Modificar writes txtNHC only to the current page, page 2, and the other pages
                // keep 1001.
                Entorno.Pulsar(f.grdDocumentos, Keys.Down);
                f.txtNHC.Text = "2002";
                Entorno.Clic(f.CtrlModificar);
                Assert.Equal(new[] { 1001, 2002, 1001, 1001, 1001 }, lote.Paginas().Rows.Cast<DataRow>().Select(r => System.Convert.ToInt32(r["NumHistoria"])).ToArray());

                // The scripted range dialog sets 3003 up to page 4. Starting from the current page
                // 2 it rewrites pages 2 to 4, leaves pages 1 and 5 alone, and grid row 2 (page 3)
                // shows the new value.
                dialogos.Luego(rango =>
                {
                    var r = (frmModificarRango)rango;
                    r.txtNumHistoria.Text = "3003";
                    r.txtPaginaFinal.Text = "4";
                    r.btnAceptar.PerformClick();
                });
                Entorno.Clic(f.CtrlBotonPequenyo2);
                Assert.Equal(new[] { 1001, 3003, 3003, 3003, 1001 }, lote.Paginas().Rows.Cast<DataRow>().Select(r => System.Convert.ToInt32(r["NumHistoria"])).ToArray());
                Assert.Equal("3003", f.grdDocumentos.Rows[2].Cells["NHC"].Value.ToString());
            }
        }

        [Fact]
        public void forzar_lectura_lee_el_codigo_de_barras_o_avisa_si_no_hay()
        {
            var lote = Entorno.NuevoLote(2);
            // Only page 1 gets an image with a readable code; page 2 keeps an image without one.
            Entorno.GuardarImagen(lote.Imagen(1), "Carátula", "7007");
            using (var f = Entorno.Abrir<frmVerificacion>())
            using (var dialogos = new Dialogos())
            {
                Entorno.Clic(f.CtrlForzarLectura);
                Assert.Equal("7007", f.txtNHC.Text);
                Assert.Empty(dialogos.Mensajes);
                // On page 2 the read finds nothing, so txtNHC is cleared and exactly one message
                // is shown.
                Entorno.Pulsar(f.grdDocumentos, Keys.Down);
                Entorno.Clic(f.CtrlForzarLectura);
                Assert.Equal("", f.txtNHC.Text);
                Assert.Equal(new[] { "No se han encontrado codigo de barras" }, dialogos.Mensajes);
            }
        }

        [Fact]
        public void recortar_quita_los_bordes_negros_con_mogrify_y_muestra_el_fichero_recortado()
        {
            var lote = Entorno.NuevoLote(1);
            // A black 827x1169 page with a white 700x1000 rectangle at (50,60) means that trimming
            // the black border must leave exactly 700x1000.
            using (var imagen = new Bitmap(827, 1169))
            {
                using (var g = Graphics.FromImage(imagen))
                {
                    g.Clear(Color.Black);
                    g.FillRectangle(Brushes.White, 50, 60, 700, 1000);
                }
                // Writes the test image over the batch's own page file, which is the file the form
                // loads and trims.
                using (var flujo = new FileStream(lote.Imagen(1), FileMode.Create))
                    imagen.Save(flujo, System.Drawing.Imaging.ImageFormat.Tiff);
            }
            using (var f = Entorno.Abrir<frmVerificacion>())
            {
                Entorno.Clic(f.CtrlRecorte);
                Assert.Equal(new Size(700, 1000), Entorno.TamañoImagen(lote.Imagen(1)));
                Assert.Equal(new Size(700, 1000), f.PictureBox1.ImagenMostrada.Size);
            }
        }

        [Fact]
        public void cerrar_lote_guarda_el_tipo_cierra_la_verificacion_y_limpia_el_estado()
        {
            var lote = Entorno.NuevoLote(1);
            using (var dialogos = new Dialogos())
            {
                // Not in a using block, because closing the batch is expected to dispose the form,
                // which is checked at the end.
                var f = Entorno.Abrir<frmVerificacion>();
                // Choosing Tipo2 is expected to be stored as "Diario" in the batch's DAT column.
                f.Tipo2.Checked = true;
                Entorno.Clic(f.CtrlBotonGrande1);
                DataRow fila = Entorno.Consultar("SELECT * FROM lotes WHERE idlote = " + lote.Id).Rows[0];
                Assert.Equal("Diario", fila["DAT"]);
                Assert.Equal("Verificado", fila["estado"]);
                Assert.Equal(frmContenedorMDI.oUsuario._login, fila["usuarioCierreVerificacion"]);
                Assert.Equal(new[] { "El lote se ha cerrado correctamente" }, dialogos.Mensajes);
                // Closing the batch clears the static batch and project on frmContenedorMDI.
                Assert.Null(frmContenedorMDI.oLote);
                Assert.Null(frmContenedorMDI.oProyecto);
                Assert.True(f.IsDisposed);
            }
        }
    }
}
