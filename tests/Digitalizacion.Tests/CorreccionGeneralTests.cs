/*
 * Exercises the general correction form for an indexed batch through its controls. Each test
 * builds a batch with Entorno.NuevoLote plus direct SQL updates and opens frmcorreccionGeneral. It
 * drives the form with button clicks, text box edits or a mouse drag, while a Dialogos instance
 * gathers the messages shown. The tests then check the documentos, LOGCORRECCIONPAED and lotes
 * tables, the page in IMGeditPrincipal and the list of sample pages. The sample is the set of rows
 * with aleatorio = 1.
 */
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Digitalización;
using Xunit;

namespace Digitalizacion.Tests
{
    /// <summary>frmcorreccionGeneral y ctrlCorreccionIndizacion sobre un lote indizado.</summary>
    public class CorreccionGeneralTests
    {
        /// <summary>
        /// Page numbers of the sample rows, in the row order of lote.Paginas(); the tests compare
        /// whole arrays, so that order matters.
        /// </summary>
        private static int[] Muestra(Lote lote)
        {
            return lote.Paginas().Select("aleatorio = 1").Select(r => System.Convert.ToInt32(r["pagina"])).ToArray();
        }

        private static int PaginaActual(frmcorreccionGeneral f)
        {
            // Drops the extension and the first three characters of the shown image's name, so
            // IMG00003.tif gives 00003 and then 3; names without that three-letter prefix would
            // not parse.
            return int.Parse(Path.GetFileNameWithoutExtension(f.IMGeditPrincipal.Image).Substring(3));
        }

        /// <summary>Un lote indizado de seis paginas, todas en la muestra (revision completa).</summary>
        private static Lote LoteEnRevision()
        {
            var lote = Entorno.NuevoLote(6);
            // aleatorio = 1 on every page puts the whole batch in the sample. The indexing fields
            // are set so the panel opens with 11, S1, 12/03/2024, 20/03/2024 and 3. The history
            // number 1001 that the tests expect is not set by this update.
            Entorno.Ejecutar("UPDATE documentos SET aleatorio = 1, indizado = 1, numicu = 11, codserviciopaed = 'S1', fechainicio = '2024-03-12', fechaTermino = '2024-03-20', tipodocumento = 3 WHERE idlote = " + lote.Id);
            return lote;
        }

        [Fact]
        public void la_primera_vez_saca_la_muestra_y_la_tolerancia_y_despues_las_conserva()
        {
            var lote = Entorno.NuevoLote(30);
            // Pages 1 and 2 are marked as barcode-detected and deleted, so the test can check that
            // the sample leaves both out.
            lote.Asignar("BarCodeDet = 1", 1);
            lote.Asignar("eliminada = 1", 2);
            // The tolerance percentage is a shared application setting, so its value is saved here
            // and put back in finally, whatever the asserts do.
            int nivel = Digitalización.My.MySettings.Default.PorcentajeTolerancia;
            Digitalización.My.MySettings.Default.PorcentajeTolerancia = 400;
            try
            {
                int[] muestra;
                using (var dialogos = new Dialogos())
                {
                    var f = Entorno.AbrirDesdeMenu<frmcorreccionGeneral>("Corrección general", lote, dialogos);
                    muestra = Muestra(lote);
                    Assert.InRange(muestra.Length, 1, 8);
                    Assert.DoesNotContain(1, muestra);
                    Assert.DoesNotContain(2, muestra);
                    Assert.Equal(1, Entorno.Campo<int>(f, "tolerancia"));
                    Assert.Equal(muestra, f.ListView1.Items.Cast<ListViewItem>().Select(i => int.Parse(i.SubItems["pagina"].Text)).ToArray());
                    Assert.Equal(muestra[0], PaginaActual(f));
                    Assert.Equal(f.IMGeditPrincipal.Image, f.ImgEditLupa.Image);
                    Assert.Equal("1001", f.CtrlCorreccionIndizacion1.txtNumHistoria.Text);
                    Assert.Empty(dialogos.Mensajes);
                    f.Close();
                }
                // The setting is changed before the second opening, yet the same rows must still
                // form the sample, so the sample is drawn only the first time.
                Digitalización.My.MySettings.Default.PorcentajeTolerancia = 250;
                using (var f = Entorno.Abrir<frmcorreccionGeneral>())
                {
                    Assert.Equal(muestra, Muestra(lote));
                    Assert.Equal(0, Entorno.Campo<int>(f, "tolerancia"));
                }
            }
            finally
            {
                Digitalización.My.MySettings.Default.PorcentajeTolerancia = nivel;
            }
        }

        [Fact]
        public void avanzar_guarda_los_cambios_con_su_registro_retroceder_vuelve_y_avisa_de_lo_que_falta()
        {
            var lote = LoteEnRevision();
            // 80000 plus the batch id gives a history number that differs for every batch; page 2
            // gets it together with a FIP row for hospital H01.
            int historia = 80000 + lote.Id;
            Entorno.Ejecutar("INSERT INTO FIP (Hospital, NumHistoria, Nombre, Apellido1, Apellido2, SIP) VALUES ('H01', @historia, 'Eva', 'Sol', 'Paz', '')", new SqlParameter("@historia", historia));
            lote.Asignar("NumHistoria = " + historia, 2);
            using (var f = Entorno.Abrir<frmcorreccionGeneral>())
            using (var dialogos = new Dialogos())
            {
                var panel = f.CtrlCorreccionIndizacion1;
                Assert.Equal(new[] { "1001", "11", "S1", "12/03/2024", "20/03/2024", "3" }, new Control[] { panel.txtNumHistoria, panel.txtNumicu, panel.txtServicio, panel.mtxtFEchainicio, panel.mtxtfechaTerminio, panel.txtCodigoDoc }.Select(c => c.Text).ToArray());
                // With the episode box empty, the first advance fails validation: one message
                // names Episodio and the form stays on page 1.
                panel.txtNumicu.Text = "";
                f.cmbAvance.PerformClick();
                Assert.Equal("Falta por cumplimentar los siguientes campos: \r Episodio ", dialogos.Mensajes.Single());
                Assert.Equal(1, PaginaActual(f));

                panel.txtNumicu.Text = "11";
                panel.txtNumHistoria.Text = "1002";
                panel.txtServicio.Text = "S2";
                panel.mtxtFEchainicio.Text = "13/03/2024";
                f.cmbAvance.PerformClick();
                DataRow pagina = lote.Pagina(1);
                // Reading fechainicio back through convert(..., 103) gives dd/mm/yyyy, so it
                // compares with the text typed; corregidoDRASARIX becomes 1.
                Assert.Equal(new object[] { 1002, "S2", "13/03/2024", 1 }, new[] { pagina["NumHistoria"], pagina["codserviciopaed"], Entorno.Consultar("SELECT convert(varchar, fechainicio, 103) FROM documentos WHERE iddocumento = " + pagina["iddocumento"]).Rows[0][0], pagina["corregidoDRASARIX"] });
                DataTable registro = Entorno.Consultar("SELECT campomodificado, valorinicial, valorfinal FROM LOGCORRECCIONPAED WHERE iddocumento = " + pagina["iddocumento"] + " ORDER BY id");
                // Only the three changed fields are logged, in id order, each with its old and new
                // value; numicu, typed back as 11, gives no row.
                Assert.Equal(new[] { "numhistoria 1001 1002", "servicio S1 S2", "fechainicio 12/03/2024 13/03/2024" }, registro.Rows.Cast<DataRow>().Select(r => r[0] + " " + r[1] + " " + r[2]).ToArray());
                Assert.Equal(2, PaginaActual(f));
                Assert.Equal("LightBlue", f.ListView1.Items[0].BackColor.Name);

                // Going back shows page 1 again with the saved history 1002, not the original
                // 1001.
                f.cmbRetroceso.PerformClick();
                Assert.Equal(1, PaginaActual(f));
                Assert.Equal("1002", panel.txtNumHistoria.Text);

                // Two advances reach page 3 without new messages; the only message is still the
                // one from the failed validation.
                f.cmbAvance.PerformClick();
                f.cmbAvance.PerformClick();
                Assert.Equal(3, PaginaActual(f));
                Assert.Equal("Eva Sol Paz", panel.txtPaciente.Text);
                Assert.Single(dialogos.Mensajes);
            }
        }

        [Fact]
        public void un_dato_que_la_base_no_admite_no_se_guarda_y_se_avisa()
        {
            var lote = LoteEnRevision();
            // With no end date the masked box shows only its separators. Advancing then gives one
            // error, leaves corregidoDRASARIX null and stays on page 1.
            lote.Asignar("fechaTermino = NULL", 1);
            using (var f = Entorno.Abrir<frmcorreccionGeneral>())
            using (var dialogos = new Dialogos())
            {
                Assert.Equal("  /  /", f.CtrlCorreccionIndizacion1.mtxtfechaTerminio.Text);
                f.cmbAvance.PerformClick();
                Assert.Equal("Algunos de los campos introducidos no son correctos.", dialogos.Mensajes.Single());
                Assert.Equal(System.DBNull.Value, lote.Pagina(1)["corregidoDRASARIX"]);
                Assert.Equal(1, PaginaActual(f));
            }
        }

        [Fact]
        public void pasada_la_tolerancia_todo_el_lote_vuelve_a_revision()
        {
            var lote = Entorno.NuevoLote(6);
            // Unlike LoteEnRevision, aleatorio is not set, so the form draws its own sample, which
            // must be smaller than the six pages.
            Entorno.Ejecutar("UPDATE documentos SET indizado = 1, numicu = 11, codserviciopaed = 'S1', fechainicio = '2024-03-12', fechaTermino = '2024-03-20', tipodocumento = 3 WHERE idlote = " + lote.Id);
            using (var f = Entorno.Abrir<frmcorreccionGeneral>())
            using (var dialogos = new Dialogos())
            {
                int[] muestra = Muestra(lote);
                Assert.True(muestra.Length < 6);
                // Changing the document type on the first sample page exceeds the tolerance here.
                // The form then samples all six pages, clears every corregidoDRASARIX and restarts
                // at page 1. The new type 4 is still kept on that page.
                f.CtrlCorreccionIndizacion1.txtCodigoDoc.Text = "4";
                f.cmbAvance.PerformClick();
                Assert.Equal("Se ha superado en numero máximo de correcciones en el lote, se tienen que revisar todo el lote", dialogos.Mensajes.Single());
                Assert.Equal(new[] { 1, 2, 3, 4, 5, 6 }, Muestra(lote));
                Assert.True(lote.Paginas().Rows.Cast<DataRow>().All(r => r["corregidoDRASARIX"] is System.DBNull));
                Assert.Equal(6, f.ListView1.Items.Count);
                Assert.Equal(1, PaginaActual(f));
                Assert.Equal(4, System.Convert.ToInt32(lote.Pagina(muestra[0])["tipodocumento"]));
            }
        }

        [Fact]
        public void cerrar_lote_exige_la_muestra_corregida()
        {
            var lote = LoteEnRevision();
            using (var dialogos = new Dialogos())
            {
                // No using block here: a successful close disposes the form, which the last assert
                // checks.
                var f = Entorno.Abrir<frmcorreccionGeneral>();
                Entorno.Clic(f.CtrlBotonGrande1);
                Assert.Equal("Para cerrar el lote debe de indizar todos los documentos", dialogos.Mensajes.Single());
                // Marking every page corrected directly in the table lets the second click close
                // the batch: its state becomes Correccion general and the shared oLote is cleared.
                Entorno.Ejecutar("UPDATE documentos SET corregidoDRASARIX = 1 WHERE idlote = " + lote.Id);
                Entorno.Clic(f.CtrlBotonGrande1);
                Assert.Equal("Correccion general", Entorno.Consultar("SELECT estado FROM lotes WHERE idlote = " + lote.Id).Rows[0][0]);
                Assert.Null(frmContenedorMDI.oLote);
                Assert.True(f.IsDisposed);
            }
        }

        [Fact]
        public void el_rectangulo_se_ve_en_la_lupa_y_al_cerrar_se_guarda_la_sesion()
        {
            var lote = LoteEnRevision();
            var f = Entorno.Abrir<frmcorreccionGeneral>();
            // Dragging from (60, 90) to (360, 240) on the main image must zoom the magnifier
            // beyond 10 and set its origin to (200, 300).
            Entorno.Arrastrar(f.IMGeditPrincipal, 60, 90, 360, 240);
            Assert.True(f.ImgEditLupa.Zoom > 10);
            Assert.Equal(new System.Drawing.PointF(200, 300), f.ImgEditLupa.Origen);
            f.Close();
            // Closing writes the session log: exactly one indizacion*.rtf in the batch folder,
            // holding the end-of-process text.
            Assert.Contains("fin del procesoindizacion", File.ReadAllText(Directory.GetFiles(lote.Carpeta, "indizacion*.rtf").Single()));
        }
    }
}
