/*
 * Looks up records in the FIP table as the operator types a record number, lists the matches, and
 * uses the "+" and "-" keys to move the host indexing form to the next or previous document. Every
 * key handler and document action calls into the frmIndizacionGeneral passed to agregarInstancia,
 * so that must be set before the control takes input. Two fields link the lookup to the key
 * handler: bandera says whether a usable number is ready, and Expediente holds the number written
 * back before advancing. When no number is ready, "+" opens a frmInteresado dialog whose outcome
 * comes back through static fields on modGeneral.
 */
namespace Digitalización
{
    using LibreriaCadenaProduccion.Datos.GeneralSQL;
    using LibreriaCadenaProduccion.Datos.Produccion.cadenaproduccion;
    using LibreriaCadenaProduccion.Entidades;
    using Microsoft.VisualBasic;
    using Microsoft.VisualBasic.CompilerServices;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Data;
    using System.Windows.Forms;

    public partial class ctrlIndizacionEpidemiologia : UserControl
    {
        private void actualizarDatos(string fechaDigitalizacion)
        {
        }

        /// <summary>
        /// Stores the host form that the key handlers, the delete and restore actions and the image
        /// rotation all dereference.
        /// </summary>
        public void agregarInstancia(frmIndizacionGeneral indizacion)
        {
            this._frmIndizacionGeneral = indizacion;
        }

        private void buttonincidencia_Click(object sender, EventArgs e)
        {
        }

        private void cargaListaDocumentoConsultasExt()
        {
        }

        /// <summary>
        /// Rebuilds the service-to-area map from the servicios table, ordered by area and then
        /// idServicio. A null Area or idServicio becomes 0. When one idServicio appears with
        /// several areas, the first row in that order wins, so a service listed under areas 2 and 5
        /// maps to 2.
        /// </summary>
        private void cargaListaServicioArea(int lote)
        {
            // Clearing first keeps entries from an earlier load out of the rebuilt map.
            this.dicServicioArea.Clear();
            IEnumerator enumerator = clsAccesoDatosSQL.ObtenerListadoParaValorParametro("servicios", "distinct(idServicio), Area", "1", "1", frmContenedorMDI.oProyecto._obtenerCadenaConexionProyecto, null, null, "area, idServicio").Rows.GetEnumerator();
            while (enumerator.MoveNext())
            {
                int area;
                int idServicio;
                DataRow fila = (DataRow) enumerator.Current;
                if (Information.IsDBNull(fila["Area"]))
                {
                    area = 0;
                }
                else
                {
                    area = Conversions.ToInteger(fila["Area"]);
                }
                if (Information.IsDBNull(fila["idServicio"]))
                {
                    idServicio = 0;
                }
                else
                {
                    idServicio = Conversions.ToInteger(fila["idServicio"]);
                }
                // Dictionary.Add throws on a duplicate key, so later rows for an already seen
                // service are skipped.
                if (!this.dicServicioArea.ContainsKey(idServicio))
                {
                    this.dicServicioArea.Add(idServicio, area);
                }
            }
        }

        private void cmb_Instancia_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        private void ctrlIndizacionEpidemiologia_Load(object sender, EventArgs e)
        {
            // The record-number box gets focus on load so typing starts there.
            this.CalcularEpi = "0";
            this.txtExpediente.Focus();
        }

        /// <summary>
        /// Restores the current document, identified by the idlote and pagina subitems of the item
        /// given to SetDocumentoActual, then refreshes the host list so the change shows.
        /// </summary>
        private void DesEliminarDocumento()
        {
            clsAccesoDatosDocumento.DesEliminarDocumento(frmContenedorMDI.oProyecto._obtenerCadenaConexionProyecto, this.GetDocumentoActual.SubItems["idlote"].Text, this.GetDocumentoActual.SubItems["pagina"].Text);
            this._frmIndizacionGeneral.actualizarDatosListView();
        }

        /// <summary>
        /// Deletes the current document by the same idlote and pagina keys as the restore action,
        /// then refreshes the host list view.
        /// </summary>
        private void EliminarDocumento()
        {
            clsAccesoDatosDocumento.EliminarDocumento(frmContenedorMDI.oProyecto._obtenerCadenaConexionProyecto, this.GetDocumentoActual.SubItems["idlote"].Text, this.GetDocumentoActual.SubItems["pagina"].Text);
            this._frmIndizacionGeneral.actualizarDatosListView();
        }

        /// <summary>
        /// Rotates the host's main image to the right, saves it and refits it in the viewer. An
        /// exception in any step is shown in a message box instead of being thrown, and the steps
        /// after it do not run.
        /// </summary>
        public bool imagen_rota()
        {
            bool flag = false;
            try
            {
                this._frmIndizacionGeneral.IMGeditPrincipal.RotateRight();
                this._frmIndizacionGeneral.IMGeditPrincipal.Save();
                this._frmIndizacionGeneral.IMGeditPrincipal.FitTo(0);
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                Interaction.MsgBox(ex.Message, MsgBoxStyle.Critical, "Incidencia de aplicacion");
                ProjectData.ClearProjectError();
            }
            return flag;
        }

        private void mTxtFechaDia_Leave(object sender, EventArgs e)
        {
        }

        private void MaskedTextBox1_Leave(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Builds one string describing a list item: its name, index, position and text, then for
        /// each subitem its name and value followed by a carriage return. For example, a subitem
        /// named "pagina" with text "3" adds " Nombre col pagina valor  3\r".
        /// </summary>
        public string MostrarInformacionElementoLista(ListViewItem ElementoLista)
        {
            string Mensaje;
            ListViewItem item = ElementoLista;
            Mensaje = "Nombre: " + item.Name;
            if (item.Index == ElementoLista.Index)
            {
                Mensaje = Mensaje + "Es Indice Lista: " + item.Index.ToString();
            }
            else
            {
                Mensaje = Mensaje + "Indice: " + item.Index.ToString();
            }
            Mensaje = Mensaje + "Posicion " + item.Position.ToString();
            Mensaje = Mensaje + " Texto" + item.Text.ToString();
            IEnumerator enumerator = ElementoLista.SubItems.GetEnumerator();
            while (enumerator.MoveNext())
            {
                ListViewItem.ListViewSubItem current = (ListViewItem.ListViewSubItem) enumerator.Current;
                Mensaje = Mensaje + " Nombre col " + current.Name.ToString();
                Mensaje = Mensaje + " valor  " + current.Text + "\r";
            }
            return Mensaje;
        }

        private void mtxtfechaTerminio_Leave(object sender, EventArgs e)
        {
        }

        private void ObtenerEpisodios()
        {
        }

        /// <summary>
        /// "+" advances the host to the next document and, when bajarAbajo reports success, returns
        /// focus to the record-number box with its text selected. "-" moves back. Setting Handled
        /// keeps either key out of the box, and any exception becomes a message box.
        /// </summary>
        private void txtTexto_KeyPress(object sender, KeyPressEventArgs e)
        {
            try
            {
                // The pressed character is turned into a one-character string and compared with
                // "+" using binary comparison.
                if (Operators.CompareString(new string(e.KeyChar, 1), "+", false) == 0)
                {
                    e.Handled = true;
                    if (this._frmIndizacionGeneral.bajarAbajo())
                    {
                        this.txtExpediente.Focus();
                        this.txtExpediente.SelectAll();
                    }
                }
                else if (Operators.CompareString(new string(e.KeyChar, 1), "-", false) == 0)
                {
                    e.Handled = true;
                    this._frmIndizacionGeneral.subirArriba();
                }
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                MessageBox.Show("Error al guardar el dato");
                ProjectData.ClearProjectError();
            }
        }

        /// <summary>
        /// Handles three cases. "+" with a ready number writes it back and advances. "+" without
        /// one opens the add dialog. "-" moves back.
        /// </summary>
        private void txtExpediente_KeyPress(object sender, KeyPressEventArgs e)
        {
            try
            {
                // bandera is set by the lookup when rows are found, or below after the dialog adds
                // a record.
                if ((Operators.CompareString(new string(e.KeyChar, 1), "+", false) == 0) & this.bandera)
                {
                    // This puts back the record number taken by the lookup before moving on: the
                    // only match, or else what was typed.
                    this.txtExpediente.Text = this.Expediente;
                    e.Handled = true;
                    // If bajarAbajo returns false, the text and bandera stay as they are, so the
                    // next "+" retries with the same number.
                    if (this._frmIndizacionGeneral.bajarAbajo())
                    {
                        // Clearing the text fires TextChanged, which empties txtTexto and ListBox1
                        // and skips the lookup for empty text. bandera is then reset so the next
                        // document starts with no ready number.
                        this.txtExpediente.Text = "";
                        this.txtTexto.Text = "";
                        this.txtExpediente.Focus();
                        this.txtExpediente.SelectAll();
                        this.bandera = false;
                    }
                }
                else if ((Operators.CompareString(new string(e.KeyChar, 1), "+", false) == 0) & !this.bandera)
                {
                    e.Handled = true;
                    modGeneral.añadidoInteresado = false;
                    frmInteresado interesado = new frmInteresado();
                    // Each assignment to txtExpediente.Text here and after the dialog reruns the
                    // lookup in txtExpediente_TextChanged, which can change bandera and
                    // Expediente.
                    this.txtExpediente.Text = this.txtExpediente.Text.ToString().Trim().ToUpper();
                    interesado.txtExpediente.Text = this.txtExpediente.Text.ToString().Trim().ToUpper();
                    modGeneral.dniAñadido = this.txtExpediente.Text;
                    interesado.ShowDialog(this);
                    // The dialog reports its result through modGeneral. Both dniAñadido and
                    // añadidoInteresado are set before ShowDialog, so a cancelled dialog leaves
                    // the typed number in the box and the flag false.
                    this.txtExpediente.Text = modGeneral.dniAñadido;
                    interesado = null;
                    if (modGeneral.añadidoInteresado)
                    {
                        // After a record is added, bandera is set and the handler calls itself
                        // with the same "+" event. That call takes the first branch and advances,
                        // and recursion stops there because bandera is now true.
                        this.bandera = true;
                        this.Expediente = this.txtExpediente.Text;
                        this.txtExpediente_KeyPress(this.txtExpediente, e);
                    }
                    else
                    {
                        MessageBox.Show("Ha cancelado el proceso para añadir el expediente. No se encontraron datos para el expediente " + this.txtExpediente.Text + ".");
                    }
                }
                else if (Operators.CompareString(new string(e.KeyChar, 1), "-", false) == 0)
                {
                    e.Handled = true;
                    this._frmIndizacionGeneral.subirArriba();
                }
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                MessageBox.Show("Error al guardar el dato");
                ProjectData.ClearProjectError();
            }
        }

        /// <summary>
        /// Runs on every change to the record-number box and matches SIP by prefix, so typing "AB"
        /// lists every SIP starting with "AB". Blank or whitespace-only text only clears txtTexto
        /// and ListBox1. With several matches, Expediente keeps the trimmed typed text.
        /// </summary>
        private void txtExpediente_TextChanged(object sender, EventArgs e)
        {
            // Single quotes are doubled before the text is placed inside the quoted LIKE pattern.
            // The query is built here but only runs for non-blank text.
            string sql = "SELECT * from FIP where SIP like '" + this.txtExpediente.Text.ToString().Trim().Replace("'", "''") + "%'";
            this.txtTexto.Clear();
            this.ListBox1.Items.Clear();
            if (Operators.CompareString(this.txtExpediente.Text.ToString().Trim(), "", false) != 0)
            {
                DataTable table = clsAccesoDatosSQL.ejecutarSQLDirectaTable(sql, frmContenedorMDI.oProyecto._obtenerCadenaConexionProyecto);
                if (table.Rows.Count > 0)
                {
                    // The loop uses an inclusive upper bound, so ultimaFila is Count - 1. For example, 3
                    // rows give i = 0, 1, 2. Columns 2 to 5 are read by position, so the table
                    // must have at least six columns. Only a single match completes the number.
                    int ultimaFila = table.Rows.Count - 1;
                    this.Expediente = this.txtExpediente.Text.ToString().Trim();
                    for (int i = 0; i <= ultimaFila; i++)
                    {
                        this.ListBox1.Items.Add(table.Rows[i][2].ToString() + " " + table.Rows[i][3].ToString() + " " + table.Rows[i][4].ToString() + "  ----  " + table.Rows[i][5].ToString());
                        if (ultimaFila == 0)
                            this.Expediente = table.Rows[i][5].ToString();
                    }
                    this.bandera = true;
                }
                // With no rows, bandera is cleared, so the next "+" opens the add dialog instead
                // of advancing.
                if (table.Rows.Count == 0)
                {
                    this.txtTexto.Text = "No se encontraron datos.";
                    this.bandera = false;
                    this.ListBox1.Items.Clear();
                }
            }
        }

        private void txtFechaDiakeypress_(object sender, KeyPressEventArgs e)
        {
        }

        /// <summary>
        /// Works like the txtTexto handler, but a successful advance also clears both text boxes.
        /// bandera and Expediente are left unchanged.
        /// </summary>
        private void txtInstancia_KeyPress(object sender, KeyPressEventArgs e)
        {
            try
            {
                if (Operators.CompareString(new string(e.KeyChar, 1), "+", false) == 0)
                {
                    e.Handled = true;
                    if (this._frmIndizacionGeneral.bajarAbajo())
                    {
                        this.txtExpediente.Text = "";
                        this.txtTexto.Text = "";
                        this.txtExpediente.Focus();
                        this.txtExpediente.SelectAll();
                    }
                }
                else if (Operators.CompareString(new string(e.KeyChar, 1), "-", false) == 0)
                {
                    e.Handled = true;
                    this._frmIndizacionGeneral.subirArriba();
                }
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                MessageBox.Show("Error al guardar el dato");
                ProjectData.ClearProjectError();
            }
        }

        private void txtInstancia_Leave(object sender, EventArgs e)
        {
        }
    }
}
