/*
 * Drives frmCorreccion through key presses on grdDocumentos, button clicks and mouse events. It
 * checks the effects on the documentos, documentosincidencias, FIP and lotes tables, on the image
 * files in the batch folder and on the messages shown. Every test starts from LoteConIncidencias,
 * so the form opens on page 3, the first page with a pending incident. Dialogos gathers message
 * texts, and its Luego fills in or reads the next dialog the form opens. PaginaActual and Valor
 * read the current grid row and a documentos field back.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Digitalización;
using Xunit;

namespace Digitalizacion.Tests
{
    /// <summary>frmCorreccion sobre un lote con incidencias marcadas en la verificacion.</summary>
    public class CorreccionTests
    {
        /// <summary>Un lote de seis paginas con incidencia pendiente en las paginas 3 y 5.</summary>
        private static Lote LoteConIncidencias()
        {
            var lote = Entorno.NuevoLote(6);
            // The second argument is the incident id, the same value a NumPad key later writes
            // into documentosincidencias (NumPad7 gives 7).
            lote.Incidencia(3, 1);
            lote.Incidencia(5, 7);
            return lote;
        }

        private static int PaginaActual(frmCorreccion f)
        {
            // Reads the pagina cell of the grid's current row, so it throws if no row is current.
            return Convert.ToInt32(f.grdDocumentos.CurrentRow.Cells["pagina"].Value);
        }

        private static int Valor(Lote lote, int pagina, string campo)
        {
            object valor = lote.Pagina(pagina)[campo];
            // A null field reads as -1 so it cannot be mistaken for 0.
            return valor is DBNull ? -1 : Convert.ToInt32(valor);
        }

        [Fact]
        public void al_abrir_desde_el_menu_muestra_la_primera_pagina_con_incidencia_pendiente()
        {
            var lote = LoteConIncidencias();
            using (var dialogos = new Dialogos())
            {
                var f = Entorno.AbrirDesdeMenu<frmCorreccion>("Corrección", lote, dialogos);
                Assert.Empty(dialogos.Mensajes);
                // Opening from the menu must leave C:\temp\tmp.tif on disk and show no message.
                Assert.True(File.Exists(@"C:\temp\tmp.tif"));
                Assert.Equal(6, f.grdDocumentos.RowCount);
                // The grid holds all six pages, but the current row is page 3, whose IMG00003.tif
                // is shown, with Tipo1 checked.
                Assert.Equal(3, PaginaActual(f));
                Assert.EndsWith("IMG00003.tif", f.PictureBox1.Image);
                Assert.NotNull(f.PictureBox1.ImagenMostrada);
                Assert.True(f.Tipo1.Checked);
                f.Close();
            }
        }

        [Fact]
        public void las_teclas_los_botones_y_el_clic_se_mueven_solo_por_las_paginas_con_incidencia()
        {
            var lote = LoteConIncidencias();
            // A third incident on page 6 gives three pages to move over: 3, 5 and 6.
            lote.Incidencia(6, 9);
            using (var f = Entorno.Abrir<frmCorreccion>())
            {
                // Each pair is a key and the page expected after it. Down on page 6 stays there,
                // Home and PageUp go to page 3, and End and PageDown go to page 6. Pages 1, 2 and
                // 4 are always skipped.
                var pasos = new (Keys tecla, int pagina)[] { (Keys.Down, 5), (Keys.Down, 6), (Keys.Down, 6), (Keys.Up, 5), (Keys.Home, 3), (Keys.End, 6), (Keys.PageUp, 3), (Keys.PageDown, 6) };
                foreach (var paso in pasos)
                {
                    Entorno.Pulsar(f.grdDocumentos, paso.tecla);
                    Assert.Equal(paso.pagina, PaginaActual(f));
                    Assert.EndsWith("IMG" + paso.pagina.ToString("D5") + ".tif", f.PictureBox1.Image);
                }
                f.btnAnt.PerformClick();
                Assert.Equal(5, PaginaActual(f));
                f.btnSig.PerformClick();
                Assert.Equal(6, PaginaActual(f));
                // Row index 2 is page 3; after a mouse click there, Down still jumps to page 5, so
                // clicks keep the skipping too.
                f.grdDocumentos.CurrentCell = f.grdDocumentos[0, 2];
                Entorno.Raton(f.grdDocumentos, "OnMouseClick", MouseButtons.Left, 5, 5);
                Entorno.Pulsar(f.grdDocumentos, Keys.Down);
                Assert.Equal(5, PaginaActual(f));
            }
        }

        [Fact]
        public void intro_alterna_corregida_num0_corrige_la_incidencia_y_otra_tecla_la_marca()
        {
            var lote = LoteConIncidencias();
            using (var f = Entorno.Abrir<frmCorreccion>())
            {
                // Return toggles CorregidoDigi on page 3 from 1 to 0, and NumPad0 sets it to 1
                // without moving. NumPad7 replaces the page's incident with id 7, whose
                // description the grid shows at once.
                Entorno.Pulsar(f.grdDocumentos, Keys.Return);
                Assert.Equal(1, Valor(lote, 3, "CorregidoDigi"));
                Entorno.Pulsar(f.grdDocumentos, Keys.Return);
                Assert.Equal(0, Valor(lote, 3, "CorregidoDigi"));
                Entorno.Pulsar(f.grdDocumentos, Keys.NumPad0);
                Assert.Equal(1, Valor(lote, 3, "CorregidoDigi"));
                Assert.Equal(3, PaginaActual(f));
                Entorno.Pulsar(f.grdDocumentos, Keys.NumPad7);
                Assert.Equal(7, Entorno.Valor("SELECT idincidencia FROM documentosincidencias WHERE iddocumento = " + lote.IdDocumento(3)));
                Assert.Equal("Mal digitalizado", f.grdDocumentos.CurrentRow.Cells["descripcion"].Value);
            }
        }

        [Fact]
        public void suprimir_num4_y_eliminar_marcan_la_pagina_eliminada()
        {
            var lote = LoteConIncidencias();
            using (var f = Entorno.Abrir<frmCorreccion>())
            {
                // Delete and NumPad4 both set eliminada on the current page. btnEliminar with row
                // 0 current marks page 1, so pages 1, 3 and 5 end up deleted.
                Entorno.Pulsar(f.grdDocumentos, Keys.Delete);
                Assert.Equal(1, Valor(lote, 3, "eliminada"));
                Entorno.Pulsar(f.grdDocumentos, Keys.Down);
                Entorno.Pulsar(f.grdDocumentos, Keys.NumPad4);
                Assert.Equal(1, Valor(lote, 5, "eliminada"));
                f.grdDocumentos.CurrentCell = f.grdDocumentos[0, 0];
                f.btnEliminar.PerformClick();
                Assert.Equal(new[] { 1, 0, 1, 0, 1, 0 }, lote.Paginas().Rows.Cast<DataRow>().Select(r => Convert.ToInt32(r["eliminada"])).ToArray());
            }
            // The form opened after NuevoLote(0) has an empty grid, and the same keys must not
            // fail there.
            Entorno.NuevoLote(0);
            using (var f = Entorno.Abrir<frmCorreccion>())
            {
                Entorno.Pulsar(f.grdDocumentos, Keys.Delete);
                Entorno.Pulsar(f.grdDocumentos, Keys.NumPad4);
                Assert.Equal(0, f.grdDocumentos.RowCount);
            }
        }

        [Fact]
        public void insertar_y_añadir_ponen_una_pagina_detras_de_la_actual()
        {
            var lote = LoteConIncidencias();
            // The batch id in the name keeps the new image apart from those of other batches in
            // the shared folder.
            string nueva = Path.Combine(Entorno.Carpeta, "NUEVA" + lote.Id + ".tif");
            Entorno.GuardarImagen(nueva, "Nueva", null);
            using (var f = Entorno.Abrir<frmCorreccion>())
            using (var dialogos = new Dialogos())
            {
                // The action is set before Insert so the insertion dialog is filled in and
                // accepted as soon as the key opens it.
                dialogos.Luego(d =>
                {
                    var insercion = (frmInsercionDocumento)d;
                    insercion.txtImagen.Text = nueva;
                    insercion.btnAceptar.PerformClick();
                });
                Entorno.Pulsar(f.grdDocumentos, Keys.Insert);
                // The new file goes after page 3, the current page, and is copied into the batch
                // folder; the later pages keep their file names.
                Assert.Equal(new[] { "IMG00001.tif", "IMG00002.tif", "IMG00003.tif", Path.GetFileName(nueva), "IMG00004.tif", "IMG00005.tif", "IMG00006.tif" }, lote.Paginas().Rows.Cast<DataRow>().Select(r => r["NomArchivoTIF"].ToString()).ToArray());
                Assert.True(File.Exists(Path.Combine(lote.Carpeta, Path.GetFileName(nueva))));
                Assert.Equal(7, f.grdDocumentos.RowCount);

                // With page 6's file gone, Add stops with a message that ends in 6, and the batch
                // stays at seven pages.
                File.Delete(lote.Imagen(6));
                f.grdDocumentos.CurrentCell = f.grdDocumentos[0, 0];
                f.bntAnyadir.PerformClick();
                Assert.Equal("Hay documentos sin imagenes asociadas.6", dialogos.Mensajes.Last());
                Assert.Equal(7, lote.Paginas().Rows.Count);
            }
        }

        [Fact]
        public void escanear_guarda_el_original_y_lo_repone_si_el_escaner_no_escribe_nada()
        {
            var lote = LoteConIncidencias();
            // Sizes are read before the form opens, because the scans replace these files.
            long tamañoOriginal = new FileInfo(lote.Imagen(3)).Length;
            long tamañoQuinta = new FileInfo(lote.Imagen(5)).Length;
            using (var f = Entorno.Abrir<frmCorreccion>())
            using (var dialogos = new Dialogos())
            {
                // S starts a scan during which the grid is disabled; Esperar waits until it is
                // enabled again.
                Entorno.Pulsar(f.grdDocumentos, Keys.S);
                Entorno.Esperar(() => f.grdDocumentos.Enabled);
                Assert.Empty(dialogos.Mensajes);
                // The page's previous image is kept as a .ori copy beside the new scan.
                Assert.Equal(tamañoOriginal, new FileInfo(lote.Imagen(3) + ".ori").Length);
                Assert.NotEqual(tamañoOriginal, new FileInfo(lote.Imagen(3)).Length);

                string vacio = Path.Combine(Entorno.Carpeta, "escaner-vacio");
                // The replacement scanner is a bash script that sources
                // stubs/herramientas/comun.sh. It writes an empty file at the path that ruta_local
                // gives for its third argument, minus the /convert= prefix.
                File.WriteAllText(vacio, "#!/bin/bash\n. " + Entorno.RutaRaiz("stubs", "herramientas", "comun.sh") + "\n: > \"$(ruta_local \"${3#/convert=}\")\"\n");
                Process.Start("chmod", "+x " + vacio).WaitForExit();
                // The scanner path is a shared setting, so finally sets it back to
                // ./herramientas/escaner.
                Digitalización.My.MySettings.Default.rutaAplicacionEscaner = vacio;
                try
                {
                    Entorno.Pulsar(f.grdDocumentos, Keys.Down);
                    Entorno.Pulsar(f.grdDocumentos, Keys.S);
                    Entorno.Esperar(() => f.grdDocumentos.Enabled);
                }
                finally
                {
                    Digitalización.My.MySettings.Default.rutaAplicacionEscaner = "./herramientas/escaner";
                }
                // After an empty scan the form restores page 5's original file and leaves no .ori
                // copy behind.
                Assert.Contains("No se ha modificado el fichero. Volvemos al original.", dialogos.Mensajes);
                Assert.Equal(tamañoQuinta, new FileInfo(lote.Imagen(5)).Length);
                Assert.False(File.Exists(lote.Imagen(5) + ".ori"));
            }
        }

        private static bool Negro(string ruta, int x, int y)
        {
            // The file is read through a stream that is disposed with the bitmap; a brightness
            // below 0.5 counts as black.
            using (var flujo = new FileStream(ruta, FileMode.Open, FileAccess.Read))
            using (var imagen = new Bitmap(flujo))
                return imagen.GetPixel(x, y).GetBrightness() < 0.5;
        }

        private static void GuardarConMarco(string ruta)
        {
            // An 827 x 1169 white page with a 30-pixel black border and a black 100-pixel square
            // at the top left. A half turn moves the square to the bottom right, and removing the
            // border leaves 767 x 1109.
            using (var imagen = new Bitmap(827, 1169))
            {
                using (var g = Graphics.FromImage(imagen))
                {
                    g.Clear(Color.Black);
                    g.FillRectangle(Brushes.White, 30, 30, 767, 1109);
                    g.FillRectangle(Brushes.Black, 30, 30, 100, 100);
                }
                using (var flujo = new FileStream(ruta, FileMode.Create))
                    imagen.Save(flujo, System.Drawing.Imaging.ImageFormat.Tiff);
            }
        }

        [Fact]
        public void e_abre_el_retoque_r_da_la_vuelta_con_rotar_y_recortar_usa_nconvert()
        {
            var lote = LoteConIncidencias();
            GuardarConMarco(lote.Imagen(3));
            foreach (string programa in new[] { "rotar.exe", "nconvert.exe" })
                Process.Start("ln", "-sf " + Entorno.RutaRaiz("stubs", "herramientas", programa) + " " + Path.Combine(Application.StartupPath, programa)).WaitForExit();
            using (var f = Entorno.Abrir<frmCorreccion>())
            {
                // CerrarAlAbrirse is started before E so it can catch the editor opened for
                // IMG00003.tif; its result must contain the page's full path.
                var retoque = Entorno.CerrarAlAbrirse("IMG00003.tif");
                Entorno.Pulsar(f.grdDocumentos, Keys.E);
                Assert.Contains(Path.Combine(lote.Carpeta, "IMG00003.tif"), retoque.Result);
                Entorno.Esperar(() => f.grdDocumentos.Enabled);

                // After R the corner at (80, 80) is white and the opposite corner is black, so the
                // page was turned half around.
                Entorno.Pulsar(f.grdDocumentos, Keys.R);
                Assert.False(Negro(lote.Imagen(3), 80, 80));
                Assert.True(Negro(lote.Imagen(3), 827 - 80, 1169 - 80));

                // Cropping must leave the progress bar at 1 and both the file and the shown image
                // at 767 x 1109, without the border.
                Entorno.Clic(f.CtrlRecorte);
                Assert.Equal(1, f.ProgressBar1.Value);
                Assert.Equal(new Size(767, 1109), Entorno.TamañoImagen(lote.Imagen(3)));
                Assert.Equal(new Size(767, 1109), f.PictureBox1.ImagenMostrada.Size);
            }
        }

        [Fact]
        public void mas_y_menos_giran_y_registran_el_giro_asterisco_amplia_y_el_raton_hace_zoom()
        {
            var lote = LoteConIncidencias();
            using (var f = Entorno.Abrir<frmCorreccion>())
            using (var dialogos = new Dialogos())
            {
                // Add and Subtract each turn the page a quarter, swapping width and height. After
                // both, the page is back to 827 x 1169, girado is 2 and CorregidoDigi is 1.
                Entorno.Pulsar(f.grdDocumentos, Keys.Add);
                Assert.Equal(new Size(1169, 827), Entorno.TamañoImagen(lote.Imagen(3)));
                Entorno.Pulsar(f.grdDocumentos, Keys.Subtract);
                Assert.Equal(new Size(827, 1169), Entorno.TamañoImagen(lote.Imagen(3)));
                Assert.Equal(2, Valor(lote, 3, "girado"));
                Assert.Equal(1, Valor(lote, 3, "CorregidoDigi"));

                Size? ampliada = null;
                // The zoom dialog is read and closed from Luego; its scroll area matches the
                // image's own size, 827 x 1169.
                dialogos.Luego(zoom => { ampliada = ((frmZoom)zoom).pnlImagen.AutoScrollMinSize; zoom.Close(); });
                Entorno.Pulsar(f.grdDocumentos, Keys.Multiply);
                Assert.Equal(new Size(827, 1169), ampliada);

                // Dragging a box over the picture zooms to more than three times the fitted zoom,
                // and a right-button release returns exactly to it.
                float ajustado = f.PictureBox1.Zoom;
                Entorno.Arrastrar(f.PictureBox1, 20, 20, 120, 100);
                Assert.True(f.PictureBox1.Zoom > 3 * ajustado);
                Entorno.Raton(f.PictureBox1, "OnMouseUp", MouseButtons.Right, 50, 50);
                Assert.Equal(ajustado, f.PictureBox1.Zoom);
            }
        }

        [Fact]
        public void c_copia_la_imagen_preguntando_antes_de_sobrescribir_f5_recarga_y_m_pide_la_pagina()
        {
            var lote = LoteConIncidencias();
            string copia = Path.Combine(Entorno.Carpeta, "descargas", "IMG00003.tif");
            // The earlier copy is deleted so the first C has nothing to overwrite and asks
            // nothing.
            File.Delete(copia);
            using (var f = Entorno.Abrir<frmCorreccion>())
            using (var dialogos = new Dialogos { RespuestaMensajes = DialogResult.Yes })
            {
                Entorno.Pulsar(f.grdDocumentos, Keys.C);
                Assert.Equal(File.ReadAllBytes(lote.Imagen(3)), File.ReadAllBytes(copia));
                Assert.Empty(dialogos.Mensajes);
                File.WriteAllText(copia, "otra");
                Entorno.Pulsar(f.grdDocumentos, Keys.C);
                Assert.Equal(new[] { "El fichero ya existe en la ruta destino, desea sobreescribirlo?" }, dialogos.Mensajes);
                Assert.Equal(File.ReadAllBytes(lote.Imagen(3)), File.ReadAllBytes(copia));

                // The history is changed in the table behind the form; F5 reloads it, keeping page
                // 3 current and showing 5005.
                lote.Asignar("NumHistoria = 5005", 3);
                Entorno.Pulsar(f.grdDocumentos, Keys.F5);
                Assert.Equal(3, PaginaActual(f));
                Assert.Equal("5005", f.grdDocumentos.CurrentRow.Cells["NHC"].Value.ToString());

                // M opens a dialog with a text box; the test types 4 and accepts, and the form
                // then shows 4 as a message.
                dialogos.Luego(pregunta =>
                {
                    Entorno.Controles(pregunta).OfType<TextBox>().First().Text = "4";
                    pregunta.AcceptButton.PerformClick();
                });
                Entorno.Pulsar(f.grdDocumentos, Keys.M);
                Assert.Equal("4", dialogos.Mensajes.Last());
            }
        }

        [Fact]
        public void num5_cambia_a_la_otra_imagen_del_lote_dual_y_sustituir_repone_el_escaneo_original()
        {
            var lote = LoteConIncidencias();
            // Pages 3 and 5 are pointed at the images of pages 5 and 6; with grises not set,
            // NumPad5 only warns.
            lote.Asignar("NomArchivoTIF = 'IMG00005.tif'", 3);
            lote.Asignar("NomArchivoTIF = 'IMG00006.tif'", 5);
            using (var f = Entorno.Abrir<frmCorreccion>())
            using (var dialogos = new Dialogos())
            {
                Entorno.Pulsar(f.grdDocumentos, Keys.NumPad5);
                Assert.Equal("No es lote en gris", dialogos.Mensajes.Last());

                Entorno.Ejecutar("UPDATE lotes SET grises = 1 WHERE idlote = " + lote.Id);
                // With grises = 1, NumPad5 on page 3 moves it to IMG00006.tif, while on page 1 it
                // asks to check for dual mode.
                Entorno.Pulsar(f.grdDocumentos, Keys.NumPad5);
                Assert.Equal("IMG00006.tif", lote.Pagina(3)["NomArchivoTIF"]);
                f.grdDocumentos.CurrentCell = f.grdDocumentos[0, 0];
                Entorno.Pulsar(f.grdDocumentos, Keys.NumPad5);
                Assert.Equal("Verifique que se trata de un lote en modo dual", dialogos.Mensajes.Last());

                // With grises = 2, page 5 pointing at IMG00006.tif is refused. Once it points at
                // IMG00005.tif and is reloaded, NumPad5 switches it to IMG00004.tif.
                Entorno.Ejecutar("UPDATE lotes SET grises = 2 WHERE idlote = " + lote.Id);
                f.grdDocumentos.CurrentCell = f.grdDocumentos[0, 4];
                Entorno.Pulsar(f.grdDocumentos, Keys.NumPad5);
                Assert.Equal("No puedes convertir la cara posterior", dialogos.Mensajes.Last());
                lote.Asignar("NomArchivoTIF = 'IMG00005.tif'", 5);
                Entorno.Pulsar(f.grdDocumentos, Keys.F5);
                Entorno.Pulsar(f.grdDocumentos, Keys.NumPad5);
                Assert.Equal("IMG00004.tif", lote.Pagina(5)["NomArchivoTIF"]);
                // The three messages are the three refusals above; the successful conversions add
                // none.
                Assert.Equal(3, dialogos.Mensajes.Count);

                Entorno.Ejecutar("UPDATE lotes SET grises = 0 WHERE idlote = " + lote.Id);
                File.WriteAllText(lote.Imagen(2), "estropeada");
                f.grdDocumentos.CurrentCell = f.grdDocumentos[0, 1];
                // cmdSustituir replaces page 2's damaged file with IMG00002.tif from the batch's
                // import folder.
                f.cmdSustituir.PerformClick();
                Assert.Equal(File.ReadAllBytes(Path.Combine(lote.CarpetaImportacion, "IMG00002.tif")), File.ReadAllBytes(lote.Imagen(2)));

                // Sin servidor, Num5 avisa del error y el formulario sigue.
                int avisos = dialogos.Mensajes.Count;
                frmContenedorMDI.oProyecto = new LibreriaCadenaProduccion.Entidades.ClsProyecto(Entorno.Proyecto, "Proyecto de pruebas", Entorno.BaseDatos, new SqlConnectionStringBuilder(Entorno.CadenaGeneral) { DataSource = "127.0.0.1,1", ConnectTimeout = 2 }.ConnectionString);
                Entorno.Pulsar(f.grdDocumentos, Keys.NumPad5);
                Assert.Equal(avisos + 1, dialogos.Mensajes.Count);
            }
        }

        [Fact]
        public void f_edita_y_guarda_el_paciente_del_hospital_y_la_historia_de_la_pagina()
        {
            var lote = LoteConIncidencias();
            int historia = 90000 + lote.Id;
            // A FIP row for hospital H09 with a history number unique to the batch, given to page
            // 3, is what F opens for editing.
            Entorno.Ejecutar("INSERT INTO FIP (Hospital, NumHistoria, Nombre, Apellido1, Apellido2, SIP) VALUES ('H09', @historia, 'Ana', 'Gil', 'Ruiz', '00000023T')", new SqlParameter("@historia", historia));
            lote.Asignar("NumHistoria = " + historia, 3);
            using (var f = Entorno.Abrir<frmCorreccion>())
            using (var dialogos = new Dialogos())
            {
                string leido = null;
                // The editor's fields are read before the name is changed and saved. The grid's
                // nombre cell then shows the new name without F5.
                dialogos.Luego(d =>
                {
                    var fip = (frmEdicionFip)d;
                    leido = fip.txtNombre.Text + " " + fip.txtApellido1.Text + " " + fip.txtSIP.Text;
                    fip.txtNombre.Text = "Ana María";
                    fip.btnGuardar.PerformClick();
                });
                Entorno.Pulsar(f.grdDocumentos, Keys.F);
                Assert.Equal("Ana Gil 00000023T", leido);
                Assert.Equal("Ana María", Entorno.Consultar("SELECT Nombre FROM FIP WHERE Hospital = 'H09' AND NumHistoria = " + historia).Rows[0][0]);
                Assert.Equal("Ana María", f.grdDocumentos.CurrentRow.Cells["nombre"].Value);
            }
        }

        [Fact]
        public void modificar_escribe_el_numero_de_historia_en_la_pagina_actual_y_m_rango_en_un_rango()
        {
            var lote = LoteConIncidencias();
            using (var f = Entorno.Abrir<frmCorreccion>())
            using (var dialogos = new Dialogos())
            {
                // CtrlModificar writes txtNHC to the current page, 3, and shows its document id; a
                // non-numeric value gives the missing-fields error instead.
                f.txtNHC.Text = "4004";
                Entorno.Clic(f.CtrlModificar);
                Assert.Equal(lote.IdDocumento(3).ToString(), dialogos.Mensajes.Single());
                Assert.Equal(4004, Valor(lote, 3, "NumHistoria"));
                f.txtNHC.Text = "cuatro";
                Entorno.Clic(f.CtrlModificar);
                Assert.Equal("Error faltan campos por cumplimentar : ", dialogos.Mensajes.Last());

                // Only the number and final page are set, and pages 3 to 5 get 6006, so the range
                // starts at the current page.
                dialogos.Luego(d =>
                {
                    var rango = (frmModificarRango)d;
                    rango.txtNumHistoria.Text = "6006";
                    rango.txtPaginaFinal.Text = "5";
                    rango.btnAceptar.PerformClick();
                });
                Entorno.Clic(f.CtrlBotonPequenyo2);
                Assert.Equal(new[] { 1001, 1001, 6006, 6006, 6006, 1001 }, lote.Paginas().Rows.Cast<DataRow>().Select(r => Convert.ToInt32(r["NumHistoria"])).ToArray());
            }
        }

        [Fact]
        public void cerrar_lote_pide_el_tipo_lo_guarda_y_cierra_la_correccion()
        {
            var lote = LoteConIncidencias();
            using (var dialogos = new Dialogos())
            {
                // No using block here: a successful close disposes the form.
                var f = Entorno.Abrir<frmCorreccion>();
                // With no lot type chosen, closing is refused with a message and the form stays
                // open.
                f.Tipo1.Checked = false;
                Entorno.Clic(f.CtrlBotonGrande1);
                Assert.Equal("Has de establecer el tipo de lote", dialogos.Mensajes.Last());
                Assert.False(f.IsDisposed);

                // Tipo2 stores Diario in DAT, sets the state to Corregido with the user's login,
                // and then clears oLote and disposes the form.
                f.Tipo2.Checked = true;
                Entorno.Clic(f.CtrlBotonGrande1);
                DataRow fila = Entorno.Consultar("SELECT * FROM lotes WHERE idlote = " + lote.Id).Rows[0];
                Assert.Equal("Diario", fila["DAT"]);
                Assert.Equal("Corregido", fila["estado"]);
                Assert.Equal(frmContenedorMDI.oUsuario._login, fila["usuarioCierreCorreccionDigi"]);
                Assert.Equal("El lote se ha cerrado correctamente", dialogos.Mensajes.Last());
                Assert.Null(frmContenedorMDI.oLote);
                Assert.True(f.IsDisposed);
            }
        }
    }
}
