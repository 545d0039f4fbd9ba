/*
 * Drives the indexing form frmIndizacionGeneral against a six-page lot whose cover sheets sit on
 * pages 1, 3 and 5, with each cover starting a document. Entorno opens the form on the current
 * lot, sends it keystrokes and clicks, and reads the documentos rows back through Lote. Dialogos
 * records every message box in order and can script the next modal dialog. The tests cover how
 * pages are grouped into documents on opening, saving an expediente with '+' and moving back with
 * '-', adding a new interested party, the checks made before closing the lot, and the magnifier,
 * viewer and session log.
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
    /// <summary>frmIndizacionGeneral y su panel de expediente sobre un lote de tres documentos (caratulas en las paginas 1, 3 y 5).</summary>
    public class IndizacionTests
    {
        /// <summary>
        /// Flagging BarCodeDet on pages 1, 3 and 5 of six pages yields three documents: pages 1–2,
        /// 3–4 and 5–6.
        /// </summary>
        private static Lote LoteConCaratulas()
        {
            var lote = Entorno.NuevoLote(6);
            foreach (int caratula in new[] { 1, 3, 5 })
                lote.Asignar("BarCodeDet = 1", caratula);
            return lote;
        }

        private static int[] Listadas(frmIndizacionGeneral f)
        {
            // Reads the page number shown in each list row, which is the first page of each listed
            // document.
            return f.ListView1.Items.Cast<ListViewItem>().Select(i => int.Parse(i.SubItems["pagina"].Text)).ToArray();
        }

        private static int PaginaActual(frmIndizacionGeneral f)
        {
            // Image names look like IMG00005.tif. Dropping the extension and the first three
            // characters leaves the page number, here 5.
            return int.Parse(Path.GetFileNameWithoutExtension(f.IMGeditPrincipal.Image).Substring(3));
        }

        /// <summary>Un paciente nuevo en FIP con un DNI valido propio de este lote.</summary>
        private static string Paciente(Lote lote)
        {
            // Adding the lot id to a fixed base gives each lot its own eight-digit number, so FIP
            // rows from different tests don't collide. The letter comes from CalculaLetraNIF, so
            // validation accepts the resulting DNI.
            string numero = (20000000 + lote.Id).ToString();
            string dni = numero + modGeneral.CalculaLetraNIF(numero);
            Entorno.Ejecutar("INSERT INTO FIP (Hospital, NumHistoria, Nombre, Apellido1, Apellido2, SIP) VALUES ('H01', @historia, 'Luis', 'Mora', 'Sanz', @sip)", new SqlParameter("@historia", lote.Id), new SqlParameter("@sip", dni));
            return dni;
        }

        [Fact]
        public void al_abrir_enlaza_las_paginas_en_documentos_con_y_sin_caratula_separadora()
        {
            var lote = LoteConCaratulas();
            lote.Asignar("eliminada = 1", 3);
            // separadorCaratula is a global setting. It is saved here and restored in the finally
            // block so that other tests see the original value.
            bool separador = Digitalización.My.MySettings.Default.separadorCaratula;
            try
            {
                Digitalización.My.MySettings.Default.separadorCaratula = true;
                using (var dialogos = new Dialogos())
                {
                    var f = Entorno.AbrirDesdeMenu<frmIndizacionGeneral>("Indización", lote, dialogos);
                    Assert.Equal(new[] { 1, 4, 5 }, Listadas(f));
                    // Resolves each page's idDocumentoRelacionado to the page number of that
                    // document. Deleting the cover on page 3 merges it into page 1's document,
                    // page 4 starts its own document, and pages 5–6 stay together, which gives
                    // 1,1,1,4,5,5.
                    Assert.Equal(new[] { 1, 1, 1, 4, 5, 5 }, lote.Paginas().Rows.Cast<DataRow>().Select(r => lote.Paginas().Select("iddocumento = " + r["idDocumentoRelacionado"])[0]["pagina"]).Select(System.Convert.ToInt32).ToArray());
                    Assert.Equal(1, PaginaActual(f));
                    // Once the form opens, the magnifier shows the same file as the main viewer.
                    Assert.Equal(f.IMGeditPrincipal.Image, f.ImgEditLupa.Image);
                    Assert.NotNull(f.ImgEditLupa.ImagenMostrada);
                    Assert.Contains("INICIO DEL PROCESO DE INDIZACION", f.RichTextBox1.Text);
                    Assert.Contains("Usuario: " + frmContenedorMDI.oUsuario._login, f.RichTextBox1.Text);
                    Assert.Empty(dialogos.Mensajes);
                    f.Close();
                }

                // Without the separator, and with pages 1 and 2 already indexed, the reopened form
                // lists only 1 and 5. It leaves no page flagged vinculada and opens on page 5.
                Digitalización.My.MySettings.Default.separadorCaratula = false;
                lote.Asignar("indizado = 1", 1);
                lote.Asignar("indizado = 1", 2);
                using (var f = Entorno.Abrir<frmIndizacionGeneral>())
                {
                    Assert.Equal(new[] { 1, 5 }, Listadas(f));
                    Assert.Equal(0, Entorno.Valor("SELECT count(*) FROM documentos WHERE vinculada = 1 AND idlote = " + lote.Id));
                    Assert.Equal(5, PaginaActual(f));
                }
            }
            finally
            {
                Digitalización.My.MySettings.Default.separadorCaratula = separador;
            }
        }

        [Fact]
        public void mas_guarda_el_expediente_en_el_documento_y_pasa_al_siguiente_sin_los_eliminados()
        {
            var lote = LoteConCaratulas();
            string dni = Paciente(lote);
            using (var f = Entorno.Abrir<frmIndizacionGeneral>())
            using (var dialogos = new Dialogos())
            {
                var panel = f.CtrlIndizacionEpidemiologia;
                // Pressing '+' with no expediente only shows a warning naming the missing field.
                Entorno.Escribir(panel.txtTexto, '+');
                Assert.Equal("Falta por cumplimentar los siguientes campos: \r Num. Expediente ", dialogos.Mensajes.Single());

                // The first six digits are enough for the list to show the single match, formatted
                // as the name, four dashes and the DNI.
                panel.txtExpediente.Text = dni.Substring(0, 6);
                Assert.Equal("Luis Mora Sanz  ----  " + dni, panel.ListBox1.Items.Cast<string>().Single());
                // Page 3 is deleted before saving, so the next move skips that document and lands
                // on page 5 instead of page 3.
                lote.Asignar("eliminada = 1", 3);
                Entorno.Escribir(panel.txtExpediente, '+');
                DataRow[] paginas = lote.Paginas().Select();
                // The DNI is written on both pages of the first document. Pages 1–4 end up
                // indexed, and pages 5 and 6 stay null.
                Assert.All(paginas.Take(2), p => Assert.Equal(dni, p["NExpediente"]));
                Assert.All(paginas.Take(4), p => Assert.Equal(1, System.Convert.ToInt32(p["indizado"])));
                Assert.True(paginas.Skip(4).All(p => p["indizado"] is System.DBNull));
                Assert.Equal(5, PaginaActual(f));

                // '-' goes back one document, here to page 3 even though that page is deleted.
                Entorno.Escribir(panel.txtExpediente, '-');
                Assert.Equal(3, PaginaActual(f));

                // Con varias coincidencias se queda lo escrito, y el texto del documento se guarda.
                Entorno.Ejecutar("INSERT INTO FIP (Hospital, NumHistoria, Nombre, Apellido1, Apellido2, SIP) VALUES ('H01', @historia, 'Otro', 'Mora', 'Sanz', @sip)", new SqlParameter("@historia", lote.Id), new SqlParameter("@sip", dni + "1"));
                // Clearing the box first forces a text change, so the search runs again. It then
                // lists both the patient and the second person, whose SIP begins with the same
                // DNI.
                panel.txtExpediente.Text = "";
                panel.txtExpediente.Text = dni;
                Assert.Equal(2, panel.ListBox1.Items.Count);
                panel.txtTexto.Text = "Informe de alta";
                Entorno.Escribir(panel.txtExpediente, '+');
                Assert.Equal(dni, lote.Pagina(3)["NExpediente"]);
                Assert.Equal("Informe de alta", lote.Pagina(3)["Texto"]);
                // Only the first warning exists, so saving with several matches raises no new
                // message.
                Assert.Single(dialogos.Mensajes);
            }
        }

        [Fact]
        public void mas_sin_coincidencias_da_de_alta_al_interesado_o_avisa_si_se_cancela()
        {
            var lote = LoteConCaratulas();
            // A base different from the one in Paciente keeps this DNI out of FIP. The variable
            // malo keeps the digits but has a wrong letter: A, or B when the correct letter is A.
            string numero = (30000000 + lote.Id).ToString();
            string dni = numero + modGeneral.CalculaLetraNIF(numero);
            string malo = numero + (dni.EndsWith("A") ? "B" : "A");
            using (var f = Entorno.Abrir<frmIndizacionGeneral>())
            using (var dialogos = new Dialogos())
            {
                var panel = f.CtrlIndizacionEpidemiologia;
                panel.txtExpediente.Text = malo;
                Assert.Equal("No se encontraron datos.", panel.txtTexto.Text);
                // Luego scripts the next modal dialog. Accepting with the bad DNI adds the
                // validaDni message and leaves frmInteresado open, then Cancel closes it, the form
                // reports the cancellation and stays on page 1.
                dialogos.Luego(d =>
                {
                    var interesado = (frmInteresado)d;
                    interesado.btnAceptar.PerformClick();
                    ((Button)interesado.CancelButton).PerformClick();
                });
                Entorno.Escribir(panel.txtExpediente, '+');
                Assert.Equal(new[] { modGeneral.validaDni(malo), "Ha cancelado el proceso para añadir el expediente. No se encontraron datos para el expediente " + malo + "." }, dialogos.Mensajes);
                Assert.Equal(1, PaginaActual(f));

                panel.txtExpediente.Text = dni;
                // With a valid DNI and the names filled in, accepting inserts the person into FIP.
                // The expediente is saved on page 1, the form moves to page 3, and no message is
                // added.
                dialogos.Luego(d =>
                {
                    var interesado = (frmInteresado)d;
                    interesado.txtNombre.Text = "Rosa";
                    interesado.txtApellido1.Text = "Vidal";
                    interesado.txtApellido2.Text = "Mir";
                    interesado.btnAceptar.PerformClick();
                });
                Entorno.Escribir(panel.txtExpediente, '+');
                Assert.Equal("Rosa", Entorno.Consultar("SELECT Nombre FROM FIP WHERE SIP = @sip", new SqlParameter("@sip", dni)).Rows[0][0]);
                Assert.Equal(dni, lote.Pagina(1)["NExpediente"]);
                Assert.Equal(3, PaginaActual(f));
                Assert.Equal(2, dialogos.Mensajes.Count);
            }
        }

        [Fact]
        public void cerrar_lote_exige_documentos_indizados_con_expediente_sin_repetir()
        {
            var lote = LoteConCaratulas();
            using (var dialogos = new Dialogos())
            {
                // The form is not in a using block, because a successful close disposes it, and
                // the test checks IsDisposed at the end.
                var f = Entorno.Abrir<frmIndizacionGeneral>();
                // Each click stops at the first rule not yet met. The first click fails because
                // not every document is indexed. After the update, the second fails because there
                // is no expediente. After setting EXP1 on every page, the third fails because the
                // expedientes share the same instance.
                Entorno.Clic(f.CtrlBotonGrande1);
                Entorno.Ejecutar("UPDATE documentos SET indizado = 1 WHERE idlote = " + lote.Id);
                Entorno.Clic(f.CtrlBotonGrande1);
                Entorno.Ejecutar("UPDATE documentos SET NExpediente = 'EXP1' WHERE idlote = " + lote.Id);
                Entorno.Clic(f.CtrlBotonGrande1);
                Assert.Equal(new[] { "Para cerrar el lote debe de indizar todos los documentos.", "El número de expediente es obligatorio.", "Existen varios expedientes con la misma instancia, no es posible cerrar el lote." }, dialogos.Mensajes);
                Assert.False(f.IsDisposed);

                // Giving each page its page number as Instancia makes the instances distinct. The
                // lot is then marked Indizado, the current lot is cleared and the form is
                // disposed, with no new message.
                Entorno.Ejecutar("UPDATE documentos SET Instancia = CAST(pagina AS TEXT) WHERE idlote = " + lote.Id);
                Entorno.Clic(f.CtrlBotonGrande1);
                Assert.Equal("Indizado", Entorno.Consultar("SELECT estado FROM lotes WHERE idlote = " + lote.Id).Rows[0][0]);
                Assert.Null(frmContenedorMDI.oLote);
                Assert.True(f.IsDisposed);
                Assert.Equal(3, dialogos.Mensajes.Count);
            }
        }

        [Fact]
        public void el_rectangulo_se_ve_en_la_lupa_el_boton_abre_el_visor_y_al_cerrar_se_guarda_la_sesion()
        {
            var lote = LoteConCaratulas();
            var f = Entorno.Abrir<frmIndizacionGeneral>();
            // Dragging from (60,90) to (360,240) on the main image zooms the magnifier above 10
            // and sets its origin to (200,300).
            Entorno.Arrastrar(f.IMGeditPrincipal, 60, 90, 360, 240);
            Assert.True(f.ImgEditLupa.Zoom > 10);
            Assert.Equal(new System.Drawing.PointF(200, 300), f.ImgEditLupa.Origen);

            // CerrarAlAbrirse closes the process that opens with page 1's file name. Its Result
            // must include that image's path.
            var visor = Entorno.CerrarAlAbrirse("IMG00001.tif");
            f.Button2.PerformClick();
            Assert.Contains(lote.Imagen(1), visor.Result);

            f.Close();
            // Closing the form leaves exactly one indizacion*.rtf session log in the lot folder,
            // and that log contains the end-of-process mark.
            string sesion = Directory.GetFiles(lote.Carpeta, "indizacion*.rtf").Single();
            Assert.Contains("fin del procesoindizacion", File.ReadAllText(sesion));
        }
    }
}
