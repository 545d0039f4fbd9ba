/*
 * Drives page-by-page indexing of one scanned lot: it groups the lot's pages into documents, lists
 * them, shows the current page image and saves the expediente number and text typed into the
 * embedded indexing control. The constructor rebuilds the page relations, loads the list and shows
 * the first unindexed page. Afterwards bajarAbajo and subirArriba move the shared indice, and each
 * move reloads the list, then calls mostrarImagen and then cargarDatosImagenActual. Saving goes
 * through guardarRegistro, which validates the input and updates every page of the current
 * document before bajarAbajo is allowed to advance. Closing the lot checks the whole lot, clears
 * the shared MDI state and closes the form, and the closing handler writes the session log to an
 * RTF file.
 */
using System;
using System.Data;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System.Drawing;
using System.Windows.Forms;
using System.Diagnostics;

namespace Digitalización
{
	public partial class frmIndizacionGeneral : System.Windows.Forms.Form
	{
		
		/// <summary>
		/// List position that subirArriba moves from; despite the name it holds a ListView index,
		/// not a database id.
		/// </summary>
		int idDocumentoActual = 0;
		/// <summary>
		/// Image folder for the current lot, read once in the constructor; every page path is this
		/// folder, a backslash and the row's nomArchivoTIF.
		/// </summary>
		string rutaImagenes = "";
		/// <summary>
		/// Zero-based position of the current row in ListView1, shared by navigation, saving and
		/// image loading; every ListView1.Items[indice] access depends on it staying within the
		/// item count.
		/// </summary>
		int indice = 0;
		/// <summary>
		/// Full path of the last page image built by inicializarListView or the viewer button.
		/// </summary>
		public string rutaImagen;
		/// <summary>
		/// Order matters: handlers are attached before InitializeComponent, page relations are
		/// rebuilt before the list query runs, and the control only receives this form after the
		/// list and first page are loaded.
		/// </summary>
		public frmIndizacionGeneral()
		{
			Load += frmIndizacionGeneral_Load;
			FormClosing += frmIndizacionGeneral_FormClosing;
			Resize += frmIndizacionGeneral_Resize;
			InitializeComponent();
			// Reads the folder for this project and lot, so frmContenedorMDI.oProyecto and oLote
			// must already be set when the form is created.
			rutaImagenes = LibreriaCadenaProduccion.Datos.Produccion.clsAccesoDatosProduccion.ObtenerRutaImagenes(Digitalización.frmContenedorMDI.oProyecto._CodigoProyecto, Digitalización.frmContenedorMDI.oLote._idlote, Digitalización.My.MySettingsProperty.Settings.cadenaConexion);
			// Rebuilds idDocumentoRelacionado for every page of the lot before anything is listed;
			// the result is ignored, so a failure partway leaves the remaining pages with the NULL
			// written by its first statement.
			actualizaDocRelacionado(System.Convert.ToInt32(Digitalización.frmContenedorMDI.oLote._idlote));
			inicializarListView();
            CtrlIndizacionEpidemiologia.agregarInstancia(this);
		}
		
		/// <summary>
		/// Runs after the constructor has filled the list, so the count shown is the number of
		/// listed rows; the session start banner is written to the log box here.
		/// </summary>
		private void frmIndizacionGeneral_Load(object sender, System.EventArgs e)
		{
			CtrlIndizacionEpidemiologia.cantExp.Text = "Cant. Expedientes : " + ListView1.Items.Count;
			this.Text = this.Text + "- " + Digitalización.frmContenedorMDI.oLote._nombreCompleto;
			CtrlIndizacionEpidemiologia.txtExpediente.Focus();
            escribirInicioSesion();
            CtrlIndizacionEpidemiologia.txtExpediente.Focus();
		}
		
		/// <summary>
		/// Rebuilds the columns and rows for the lot and positions on the first unindexed page.
		/// Zero-width columns stay hidden but keep their values, and each subitem is named so later
		/// code reads cells by name rather than by position.
		/// </summary>
		public void inicializarListView()
		{
			try
			{
				// New headers replace the ones set up in InitializeComponent; Numhistoria is
				// created but not added, so the list has nine columns matching the item text plus
				// eight named subitems.
				idDocumento = new ColumnHeader();
				idLote = new ColumnHeader();
				Pagina = new ColumnHeader();
				nomArchivoTIF = new ColumnHeader();
				Numhistoria = new ColumnHeader();
				NExpediente = new ColumnHeader();
				Texto = new ColumnHeader();
                incidencia = new ColumnHeader();
				Indizado = new ColumnHeader();
                Eliminada = new ColumnHeader();
                ListView1.Columns.Clear();
                ListView1.Columns.AddRange(new ColumnHeader[] {

                idDocumento,
                idLote,
                Pagina,
                NExpediente,
                Texto,
                nomArchivoTIF,
                incidencia,
                Indizado,
                Eliminada});
                ListView1.FullRowSelect = true;
                ListView1.UseCompatibleStateImageBehavior = false;
                ListView1.View = View.Details;
                idDocumento.Text = "idDocumento";
                idDocumento.Width = 0;
				idLote.Text = "Lote";
				idLote.Width = 0;
				Pagina.Text = "Pagina";
				Pagina.Width = 50;
				nomArchivoTIF.Text = "Nombre Archivo";
				nomArchivoTIF.Width = 0;
				NExpediente.Text = "Num Expediente";
				NExpediente.Width = 100;
				Texto.Text = "Texto";
				Texto.Width = 200;
				incidencia.Text = "Incidencia";
				incidencia.Width = 0;
				Indizado.Text = "Indizado";
                Indizado.Width = 0;
                Eliminada.Text = "Eliminada";
                Eliminada.Width = 0;
                int indiceLV = 0;
                // The query returns this lot's rows ordered by Pagina, with NULL eliminada,
                // indizado and incidencia turned into 0 so the comparisons below always see a
                // number; separadorCaratula is passed through to the library.
                foreach (DataRow fila in LibreriaCadenaProduccion.Datos.GeneralSQL.clsAccesoDatosSQL.ObtenerListadoIndizacionPrimerDoc(Digitalización.My.MySettingsProperty.Settings.separadorCaratula, "documentos", "iddocumento,idlote,pagina,nomarchivotif,NExpediente,Instancia,Texto,numhistoria,isnull(eliminada,0) as eliminada, isnull(indizado,0) as indizado,isnull(incidencia,0) as incidencia", "idlote", Digitalización.frmContenedorMDI.oLote._idlote, Digitalización.frmContenedorMDI.oProyecto._obtenerCadenaConexionProyecto, "Pagina").Rows)
				{
					// The item's own text is idDocumento and so is SubItems[0]; saving and the
					// eliminated-page loop match iddocumentoRelacionado against it.
					ListViewItem listViewItem = new ListViewItem(fila["idDocumento"].ToString());
                    listViewItem.SubItems.Add(fila["idLote"].ToString()).Name = "idLote";
                    listViewItem.SubItems.Add(fila["pagina"].ToString()).Name = "pagina";
					listViewItem.SubItems.Add(fila["NExpediente"].ToString()).Name = "NExpediente";
					listViewItem.SubItems.Add(fila["Texto"].ToString()).Name = "Texto";
                    listViewItem.SubItems.Add(fila["nomArchivoTIF"].ToString()).Name = "nomArchivoTIF";
					listViewItem.SubItems.Add(fila["Incidencia"].ToString()).Name = "Incidencia";
					listViewItem.SubItems.Add(fila["indizado"].ToString()).Name = "Indizado";
					listViewItem.SubItems.Add(fila["eliminada"].ToString()).Name = "Eliminada";
					// Colour precedence: LightBlue when indexed, GreenYellow otherwise, Red for an
					// incidence over either, and DarkBlue for an eliminated page over all.
					// indiceLV counts indexed rows only.
					if (Operators.ConditionalCompareObjectEqual(fila["Indizado"], 1, false)) {
						ListView1.Items.Add(listViewItem).BackColor = System.Drawing.Color.LightBlue;
                        indiceLV += 1;
					} else {
						ListView1.Items.Add(listViewItem).BackColor = System.Drawing.Color.GreenYellow;
					}
					if (Operators.ConditionalCompareObjectEqual(fila["Incidencia"], 1, false)) {
                        listViewItem.BackColor = System.Drawing.Color.Red;
					}
					if (Operators.ConditionalCompareObjectEqual(fila["Eliminada"], 1, false)) {
                        listViewItem.BackColor = System.Drawing.Color.DarkBlue;
					}
				}
                // indice becomes the number of indexed rows, which is the first unindexed row only
                // when indexed rows come first in page order. Example: 5 rows with the first 3
                // indexed give indice 3 and the label shows 4. The label is written before the end
                // check, so with all 5 indexed it shows 6 while indice is set back to 4.
                indice = indiceLV;
                CtrlIndizacionEpidemiologia.lblpagina.Text = "Te encuentras en el Expediente Nro : " + (indice + 1);
                if (indice == ListView1.Items.Count)
                {
                    // With an empty list indice becomes -1, the Items access below throws and the
                    // catch shows the generic error.
                    indice -= 1;
                }
                rutaImagen = rutaImagenes + "\\" + ListView1.Items[indice].SubItems["nomArchivoTIF"].Text;
                AxImgeditLibCtl.AxImgEdit principal = IMGeditPrincipal;
                AxImgeditLibCtl.AxImgEdit lupa = ImgEditLupa;
                // The viewers are passed by ref and assigned back through their properties;
                // assigning IMGeditPrincipal runs its setter, which detaches and reattaches
                // SelectionRectDrawn, so the handler stays attached exactly once.
                mostrarImagen(ref principal, ref lupa, rutaImagen);
                ImgEditLupa = lupa;
                IMGeditPrincipal = principal;
                // Must run after the image is loaded so the indexing control and text boxes
                // describe the same row at indice.
                cargarDatosImagenActual();
                //'seleccionamos el item
                ListView1.Items[indice].Selected = true;
                ListView1.Items[indice].EnsureVisible();
			} catch (Exception ex) {
				MessageBox.Show("Error al inicializar el listview");
			}
		}
		
		/// <summary>
		/// Reloads the rows with the same query and colouring as inicializarListView, but keeps the
		/// columns and indice, so stored changes become visible. Selection is restored at indice,
		/// or at indice - 1 when indice is one past the end; for example, 5 rows and indice 5
		/// select row 4. An empty list makes the else branch index -1, which ends in the error
		/// message.
		/// </summary>
		public void actualizarDatosListView()
		{
			try {
				ListView1.Items.Clear();
                foreach (DataRow fila in LibreriaCadenaProduccion.Datos.GeneralSQL.clsAccesoDatosSQL.ObtenerListadoIndizacionPrimerDoc(Digitalización.My.MySettingsProperty.Settings.separadorCaratula, "documentos", "iddocumento,idlote,pagina,nomarchivotif,NExpediente,Instancia,Texto,numhistoria,isnull(eliminada,0) as eliminada, isnull(indizado,0) as indizado,isnull(incidencia,0) as incidencia", "idlote", Digitalización.frmContenedorMDI.oLote._idlote, Digitalización.frmContenedorMDI.oProyecto._obtenerCadenaConexionProyecto, "Pagina").Rows)
				{
					ListViewItem listViewItem = new ListViewItem(fila["idDocumento"].ToString());
                    listViewItem.SubItems.Add(fila["idLote"].ToString()).Name = "idLote";
					listViewItem.SubItems.Add(fila["pagina"].ToString()).Name = "pagina";
					listViewItem.SubItems.Add(fila["NExpediente"].ToString()).Name = "NExpediente";
					listViewItem.SubItems.Add(fila["Texto"].ToString()).Name = "Texto";
					listViewItem.SubItems.Add(fila["nomArchivoTIF"].ToString()).Name = "nomArchivoTIF";
					listViewItem.SubItems.Add(fila["Incidencia"].ToString()).Name = "Incidencia";
					listViewItem.SubItems.Add(fila["indizado"].ToString()).Name = "Indizado";
					listViewItem.SubItems.Add(fila["eliminada"].ToString()).Name = "Eliminada";
					if (Operators.ConditionalCompareObjectEqual(fila["Indizado"], 1, false)) {
						ListView1.Items.Add(listViewItem).BackColor = System.Drawing.Color.LightBlue;
					} else {
						ListView1.Items.Add(listViewItem).BackColor = System.Drawing.Color.GreenYellow;
					}
					if (Operators.ConditionalCompareObjectEqual(fila["Incidencia"], 1, false)) {
						listViewItem.BackColor = System.Drawing.Color.Red;
					}
					if (Operators.ConditionalCompareObjectEqual(fila["Eliminada"], 1, false)) {
						listViewItem.BackColor = System.Drawing.Color.DarkBlue;
					}
				}
				ListView1.SelectedItems.Clear();
                if (indice < ListView1.Items.Count)
                {
                    ListView1.Items[indice].Selected = true;
                    ListView1.Items[indice].EnsureVisible();
                }
                else
                {
                    ListView1.Items[indice - 1].Selected = true;
                    ListView1.Items[indice - 1].EnsureVisible();
                }
			} catch (Exception ex) {
				MessageBox.Show("Error al actualizar el listado");
			}
		}

        public void actualizarDatosListView_OLD20190327()
        {
            try
            {
                ListView1.Items.Clear();
                foreach (DataRow fila in LibreriaCadenaProduccion.Datos.GeneralSQL.clsAccesoDatosSQL.ObtenerListadoIndizacion("documentos", "iddocumento,idlote,pagina,nomarchivotif,isnull(tipodocumento,0) as tipodocumento,numicu,codserviciopaed,nombre as tipoepisodiopaed,numhistoria,fechainicio,fechaTermino,isnull(eliminada,0) as eliminada, isnull(indizado,0) as indizado,isnull(incidencia,0) as incidencia,servicio, fechadocumento", "idlote", Digitalización.frmContenedorMDI.oLote._idlote, Digitalización.frmContenedorMDI.oProyecto._obtenerCadenaConexionProyecto, "Pagina").Rows)
                {
                    ListViewItem listViewItem = new ListViewItem(fila["idDocumento"].ToString());
                    listViewItem.SubItems.Add(fila["idLote"].ToString()).Name = "idLote";
                    listViewItem.SubItems.Add(fila["pagina"].ToString()).Name = "pagina";
                    listViewItem.SubItems.Add(fila["nomArchivoTIF"].ToString()).Name = "nomArchivoTIF";
                    listViewItem.SubItems.Add(fila["numHistoria"].ToString()).Name = "numHistoria";
                    listViewItem.SubItems.Add(fila["fechainicio"].ToString()).Name = "fechainicio";
                    listViewItem.SubItems.Add(fila["fechaTermino"].ToString()).Name = "fechaTermino";
                    listViewItem.SubItems.Add(fila["codservicioDRASARIX"].ToString()).Name = "codservicioDRASARIX";
                    listViewItem.SubItems.Add(fila["TipoEpisodioDRASARIX"].ToString()).Name = "TipoEpisodioDRASARIX";
                    listViewItem.SubItems.Add(fila["Numicu"].ToString()).Name = "Numicu";
                    listViewItem.SubItems.Add(fila["tipodocumento"].ToString()).Name = "tipodocumento";
                    listViewItem.SubItems.Add(fila["Incidencia"].ToString()).Name = "Incidencia";
                    listViewItem.SubItems.Add(fila["indizado"].ToString()).Name = "Indizado";
                    listViewItem.SubItems.Add(fila["eliminada"].ToString()).Name = "Eliminada";
                    listViewItem.SubItems.Add(fila["servicio"].ToString()).Name = "servicio";
                    listViewItem.SubItems.Add(fila["fechadocumento"].ToString()).Name = "fechadocumento";
                    if (Operators.ConditionalCompareObjectEqual(fila["Indizado"], 1, false))
                    {
                        ListView1.Items.Add(listViewItem).BackColor = System.Drawing.Color.LightBlue;
                    }
                    else
                    {
                        ListView1.Items.Add(listViewItem).BackColor = System.Drawing.Color.GreenYellow;
                    }
                    if (Operators.ConditionalCompareObjectEqual(fila["Incidencia"], 1, false))
                    {
                        listViewItem.BackColor = System.Drawing.Color.Red;
                    }
                    if (Operators.ConditionalCompareObjectEqual(fila["Eliminada"], 1, false))
                    {
                        listViewItem.BackColor = System.Drawing.Color.DarkBlue;
                    }
                }
                ListView1.SelectedItems.Clear();
                if (indice < ListView1.Items.Count)
                {
                    ListView1.Items[indice].Selected = true;
                    ListView1.Items[indice].EnsureVisible();
                }
                else
                {
                    ListView1.Items[indice - 1].Selected = true;
                    ListView1.Items[indice - 1].EnsureVisible();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error al actualizar el listado");
            }
        }

        /// <summary>
        /// Saves the current page and only then advances; if guardarRegistro fails, nothing moves
        /// and false is returned. Reaching the end shows Fin del lote and still returns true,
        /// leaving indice on the last row. Example: 5 rows and indice 4 become indice 5 after the
        /// save, which equals the count, so indice is set back to 4.
        /// </summary>
        public bool bajarAbajo()
		{
			bool functionReturnValue = default(bool);
			try {
				if (guardarRegistro()) {
					indice += 1;
                    CtrlIndizacionEpidemiologia.lblpagina.Text = "Te encuentras en el Expediente Nro : " + (indice + 1);
					// The reload picks up the indizado = 1 just written, so the saved row changes
					// colour before the new position is used.
					actualizarDatosListView();
					if (ListView1.Items.Count == indice) {
						indice -= 1;
                        CtrlIndizacionEpidemiologia.lblpagina.Text = "Te encuentras en el Expediente Nro : " + (indice + 1);
						MessageBox.Show("Fin del lote");
						return true;
					}
					//activamos el rgistro si el documento es borrado
                    if ((System.Convert.ToDouble(ListView1.Items[indice].SubItems["Eliminada"].Text) == 1))
                    {
                        while ((System.Convert.ToDouble(ListView1.Items[indice].SubItems["Eliminada"].Text) == 1))
                        {
                            // The statement is built before indice is incremented, so it updates
                            // the pages related to the eliminated row being skipped, not to the
                            // next one.
                            string sql = "UPDATE documentos SET  indizado = 1 where iddocumentoRelacionado='" + ListView1.Items[indice].SubItems[0].Text + "'";
                            Debug.Print(sql);
                            indice += 1;
							CtrlIndizacionEpidemiologia.lblpagina.Text = (indice + 1).ToString();
							int filasMod = 0;
							Debug.Print(sql);
							LibreriaCadenaProduccion.Datos.GeneralSQL.clsAccesoDatosSQL.ejecutaSQLEjecucion(sql, Digitalización.frmContenedorMDI.oProyecto._obtenerCadenaConexionProyecto, ref filasMod, true);
                            // Running past the last row while skipping ends the lot the same way
                            // as the check above.
                            if (ListView1.Items.Count == indice)
                            {
                                indice -= 1;
                                CtrlIndizacionEpidemiologia.lblpagina.Text = "Te encuentras en el Expediente Nro : " + (indice + 1);
                                MessageBox.Show("Fin del lote");
                                return true;
                            }
                        }
                        // A second reload shows the pages marked by the loop before the image of
                        // the landing row is loaded.
                        actualizarDatosListView();
                        string rutaImagen = rutaImagenes + "\\" + ListView1.Items[indice].SubItems["nomArchivoTIF"].Text;
                        AxImgeditLibCtl.AxImgEdit principal = IMGeditPrincipal;
                        AxImgeditLibCtl.AxImgEdit lupa = ImgEditLupa;
                        mostrarImagen(ref principal, ref lupa, rutaImagen);
                        ImgEditLupa = lupa;
                        IMGeditPrincipal = principal;
                        cargarDatosImagenActual();
                        CtrlIndizacionEpidemiologia.txtExpediente.SelectAll();
					} else {
						string rutaImagen = rutaImagenes + "\\" + ListView1.Items[indice].SubItems["nomArchivoTIF"].Text;
						AxImgeditLibCtl.AxImgEdit principal = IMGeditPrincipal;
						AxImgeditLibCtl.AxImgEdit lupa = ImgEditLupa;
						mostrarImagen(ref principal, ref lupa, rutaImagen);
						ImgEditLupa = lupa;
						IMGeditPrincipal = principal;
						cargarDatosImagenActual();
					}
					// For a row not yet indexed, the boxes are refilled from its stored values,
					// trimmed. cargarDatosImagenActual has already done the same, so indexed rows
					// keep what it loaded.
					if (!(System.Convert.ToDouble(ListView1.Items[indice].SubItems["indizado"].Text) == 1)) {
						if (string.Compare(ListView1.Items[indice].SubItems["NExpediente"].Text.ToString().Trim(), "") == 0) {
							CtrlIndizacionEpidemiologia.txtExpediente.Text = "";
						} else {
							CtrlIndizacionEpidemiologia.txtExpediente.Text = ListView1.Items[indice].SubItems["NExpediente"].Text.ToString().Trim();
						}
						if (string.Compare(ListView1.Items[indice].SubItems["Texto"].Text.ToString().Trim(), "") == 0) {
							CtrlIndizacionEpidemiologia.txtTexto.Text = "";
						} else {
							CtrlIndizacionEpidemiologia.txtTexto.Text = ListView1.Items[indice].SubItems["Texto"].Text.ToString().Trim();
						}
					}
					return true;
				}
				functionReturnValue = false;
			} catch (Exception ex) {
				MessageBox.Show("Ocurrio un error al pasar a la siguiente página");
				functionReturnValue = false;
			}
			return functionReturnValue;
		}

		/// <summary>
		/// Moves one row up without saving the current page. The start point is the selected row if
		/// there is one, otherwise indice, so clicking another row changes where the move starts;
		/// at row 0 only a message is shown.
		/// </summary>
		public void subirArriba()
		{
			if (ListView1.SelectedItems.Count > 0) {
				idDocumentoActual = ListView1.SelectedItems[0].Index;
			} else {
				idDocumentoActual = indice;
			}
			//tratamiento
			if (idDocumentoActual == 0) {
				MessageBox.Show("Estas en el primer documento del lote no puedes consult");
			} else {
				// The reload runs before indice changes, so it first reselects the old position;
				// the lines below then select the row above and show its image.
				actualizarDatosListView();
				idDocumentoActual -= 1;
				indice = idDocumentoActual;
                CtrlIndizacionEpidemiologia.lblpagina.Text = "Te encuentras en el Expediente Nro : " + (indice + 1);
				ListView1.Items[idDocumentoActual].Selected = true;
				ListView1.Items[idDocumentoActual].EnsureVisible();
				string rutaImagen = rutaImagenes + "\\" + ListView1.SelectedItems[0].SubItems["nomArchivoTIF"].Text;
				AxImgeditLibCtl.AxImgEdit principal = IMGeditPrincipal;
				AxImgeditLibCtl.AxImgEdit lupa = ImgEditLupa;
				mostrarImagen(ref principal, ref lupa, rutaImagen);
				ImgEditLupa = lupa;
				IMGeditPrincipal = principal;
				cargarDatosImagenActual();
			}
		}
		
		/// <summary>
		/// Validates the input, then writes NExpediente, the trimmed Texto when it differs from the
		/// listed value, and indizado = 1 to every page whose iddocumentoRelacionado equals the
		/// current row's idDocumento, so all pages of one document are indexed together. Single
		/// quotes in typed values are doubled. Returns false after a message on failed validation
		/// or any exception, and returns false on a failed update.
		/// </summary>
		public bool guardarRegistro()
		{
			bool functionReturnValue = default(bool);
			string actualizar = "";
			string mensaje = "";
			int filasModificadas = 0;

			try {
				if (!comprobarDatosCumplimentados(ref mensaje)) {
					MessageBox.Show(mensaje);
					return false;
				}
				if (System.DateTime.Now.Month < 10) {
					actualizar += " NExpediente='" + CtrlIndizacionEpidemiologia.txtExpediente.Text.Replace("'", "''") + "'";
				} else if (System.DateTime.Now.Month > 9) {
					actualizar += " NExpediente='" + CtrlIndizacionEpidemiologia.txtExpediente.Text.Replace("'", "''") + "'";
				}
				// Texto is only added when it differs from the row's current value, so unchanged
				// text is not rewritten.
				if (!(string.Compare(CtrlIndizacionEpidemiologia.txtTexto.Text, ListView1.Items[indice].SubItems["Texto"].Text) == 0)) {
					if (!(string.Compare(actualizar, "") == 0))
						actualizar += ", ";
					actualizar += " Texto ='" + CtrlIndizacionEpidemiologia.txtTexto.Text.ToString().Trim().Replace("'", "''") + "'";
				}
				
				// The separator is needed because indizado = 1 is always appended last; with only
				// the expediente set, the clause reads SET  NExpediente='X',  indizado = 1.
				if (!(string.Compare(actualizar, "") == 0))
					actualizar += ", ";

                string sql = "UPDATE documentos SET " + actualizar + " indizado = 1 where iddocumentoRelacionado='" + ListView1.Items[indice].SubItems[0].Text + "'";
                Debug.Print(sql);
                //tomamos los datos del hospital
                string sqlh = "SELECT * from FIP where SIP = '" + CtrlIndizacionEpidemiologia.txtExpediente.Text.Trim().Replace("'", "''") + "'";
				System.Data.DataTable hh = LibreriaCadenaProduccion.Datos.GeneralSQL.clsAccesoDatosSQL.ejecutarSQLDirectaTable(sqlh, Digitalización.frmContenedorMDI.oProyecto._obtenerCadenaConexionProyecto);
				if (hh.Rows.Count > 0)
					CtrlIndizacionEpidemiologia.txtTexto.Text = hh.Rows[0][2] + " " + hh.Rows[0][3] + " " + hh.Rows[0][4];
				if (!LibreriaCadenaProduccion.Datos.GeneralSQL.clsAccesoDatosSQL.ejecutaSQLEjecucion(sql, Digitalización.frmContenedorMDI.oProyecto._obtenerCadenaConexionProyecto, ref filasModificadas, true)) {
					// Only this one result code gets the message about incorrect fields; any other
					// failed update returns false without a message.
					if (filasModificadas == -2146232060) {
						MessageBox.Show("Algunos de los campos introducidos no son correctos.");
					}
					return false;
				}
				functionReturnValue = true;
			} catch (Exception ex) {
				MessageBox.Show("Error al guardar los datos de indizacion del documento");
				functionReturnValue = false;
			}
			return functionReturnValue;
		}
		
		/// <summary>
		/// Only the expediente box is mandatory. The header is always prepended, so on success
		/// mensaje still holds the header with nothing after it, and guardarRegistro never shows it
		/// in that case.
		/// </summary>
		public bool comprobarDatosCumplimentados(ref string mensaje)
		{
			var functionReturnValue = true;
			mensaje = "";
			if (string.Compare(CtrlIndizacionEpidemiologia.txtExpediente.Text, "") == 0) {
				mensaje = " Num. Expediente ";
				functionReturnValue = false;
			}
			mensaje = "Falta por cumplimentar los siguientes campos: \r" + mensaje;
			
			return functionReturnValue;
		}
		
		/// <summary>
		/// Sends the current row to the control through SetDocumentoActual and copies its trimmed
		/// NExpediente and Texto into the boxes; an indice out of range ends in the error message.
		/// </summary>
		public void cargarDatosImagenActual()
		{
			try {
				CtrlIndizacionEpidemiologia.SetDocumentoActual = ListView1.Items[indice];
				if (string.Compare(Strings.Trim(ListView1.Items[indice].SubItems["indizado"].Text), "1") == 0) {
					//indizado lo mostramos
					CtrlIndizacionEpidemiologia.txtExpediente.Text = ListView1.Items[indice].SubItems["NExpediente"].Text.ToString().Trim();
					CtrlIndizacionEpidemiologia.txtTexto.Text = ListView1.Items[indice].SubItems["Texto"].Text.ToString().Trim();
				} else {
					CtrlIndizacionEpidemiologia.txtExpediente.Text = ListView1.Items[indice].SubItems["NExpediente"].Text.ToString().Trim();
					CtrlIndizacionEpidemiologia.txtTexto.Text = ListView1.Items[indice].SubItems["Texto"].Text.ToString().Trim();
				}
			} catch (Exception ex) {
				MessageBox.Show("Ocurrio un error al cargar los datos del documento");
			}
		}
		
		/// <summary>
		/// Closes the lot only when three checks pass in order: no related page is left unindexed,
		/// no related page lacks NExpediente, and no expediente and instancia pair is shared by
		/// different documents. Pages with idDocumentoRelacionado 0 or NULL, such as those before
		/// the first heading page, are left out of the first two counts.
		/// </summary>
		private void CtrlBotonGrande1_eClick(object sender, System.EventArgs e)
		{
			try {
                // The condition string ends in idlote and the lot id is passed as the separate
                // value argument; the count is read from the first cell of the result.
                if (Convert.ToInt32(LibreriaCadenaProduccion.Datos.GeneralSQL.clsAccesoDatosSQL.ObtenerListadoParaValorParametro("documentos", "count(*)", "(indizado is null or indizado <> 1) and idDocumentoRelacionado <> 0 and idDocumentoRelacionado is not null and idlote", frmContenedorMDI.oLote._idlote, frmContenedorMDI.oProyecto._obtenerCadenaConexionProyecto).Rows[0][0]) > 0)
                {
					MessageBox.Show("Para cerrar el lote debe de indizar todos los documentos.", "Cerrar Lote", MessageBoxButtons.OK, MessageBoxIcon.Information);
				} else {
					if (Convert.ToInt32(LibreriaCadenaProduccion.Datos.GeneralSQL.clsAccesoDatosSQL.ObtenerListadoParaValorParametro("documentos", "count(*)", "(NExpediente is null or NExpediente = '' ) and idDocumentoRelacionado <> 0 and idDocumentoRelacionado is not null and idlote", Digitalización.frmContenedorMDI.oLote._idlote, Digitalización.frmContenedorMDI.oProyecto._obtenerCadenaConexionProyecto).Rows[0][0]) > 0) {
						MessageBox.Show("El número de expediente es obligatorio.", "Cerrar Lote", MessageBoxButtons.OK, MessageBoxIcon.Information);
					} else {
						//aqui comprobamos que un mismo expediente no tenga instancias repetidas
						if (expedienteInstanciaRepetidos(Convert.ToInt32(Digitalización.frmContenedorMDI.oLote._idlote))) {
							MessageBox.Show("Existen varios expedientes con la misma instancia, no es posible cerrar el lote.", "Cerrar Lote", MessageBoxButtons.OK, MessageBoxIcon.Information);
						} else {
							// After the lot is closed, the shared MDI objects are cleared before
							// Close. The FormClosing handler that Close triggers only uses
							// rutaImagenes and oUsuario, and both are still set.
							LibreriaCadenaProduccion.Datos.Produccion.cadenaproduccion.clsAccesoDatosLote.CerrarLoteIndizacion(Digitalización.frmContenedorMDI.oUsuario._login, Digitalización.frmContenedorMDI.oLote._idlote, Digitalización.frmContenedorMDI.oProyecto._obtenerCadenaConexionProyecto);
							//aqui ponemos las variables relacionadas con el usuario a vacio
							if (!ReferenceEquals(Digitalización.frmContenedorMDI.oDocumento, null))
								Digitalización.frmContenedorMDI.oDocumento = null;
							if (!ReferenceEquals(Digitalización.frmContenedorMDI.oFuncionAplicacion, null))
								Digitalización.frmContenedorMDI.oFuncionAplicacion = Digitalización.frmContenedorMDI.Accion.INICIAL;
							if (!ReferenceEquals(Digitalización.frmContenedorMDI.oLote, null))
								Digitalización.frmContenedorMDI.oLote = null;
							if (!ReferenceEquals(Digitalización.frmContenedorMDI.oProyecto, null))
								Digitalización.frmContenedorMDI.oProyecto = null;
							Close();
						}
					}
				}
			} catch (Exception ex) {
				MessageBox.Show("Ocurrio un error al cerrar el lote");
			}
		}
		
		/// <summary>
		/// Loads the same file into both viewers and fits each with FitTo(0). The ref parameters
		/// are never read; the method works on the IMGeditPrincipal and ImgEditLupa fields
		/// directly. A missing file only shows a message and leaves the previous image on screen.
		/// </summary>
		public void mostrarImagen(ref AxImgeditLibCtl.AxImgEdit var_ImgEditPrincipal, ref AxImgeditLibCtl.AxImgEdit var_imgEditlupa, string ruta)
		{
			try {
				if (System.IO.File.Exists(ruta)) {
					AxImgeditLibCtl.AxImgEdit imgEdit = IMGeditPrincipal;
					imgEdit.ClearDisplay();
					imgEdit.Image = "";
					imgEdit.Image = ruta;
					imgEdit.FitTo(0);
					imgEdit.Display();
					imgEdit.Refresh();
					imgEdit = null;
					
					AxImgeditLibCtl.AxImgEdit imgLupa = ImgEditLupa;
					imgLupa.ClearDisplay();
					imgLupa.Image = "";
					imgLupa.Image = ruta;
					imgLupa.FitTo(0);
					imgLupa.Display();
					imgLupa.Refresh();
					imgLupa = null;
					
				} else {
					MessageBox.Show( "No se ha encontrado la imagen en la ruta solicitada ");
				}
			} catch (Exception ex) {
				Interaction.MsgBox(ex.Message, MsgBoxStyle.Critical, "Incidencia de aplicacion");
			}
		}
		
		/// <summary>
		/// Mirrors a rectangle drawn on the main viewer into the magnifier. Each coordinate is
		/// divided by 3 and rounded: left 300, top 150, width 90 and height 30 become 100, 50, 30
		/// and 10. The magnifier is set to zoom 10, the rectangle is drawn and zoomed to, and it is
		/// then replaced by an empty rectangle.
		/// </summary>
		private void IMGeditPrincipal_SelectionRectDrawn(object sender, AxImgeditLibCtl._DImgEditEvents_SelectionRectDrawnEvent e)
		{
			try {
				int x = Convert.ToInt32(System.Math.Round(e.left / 3.0));
				int y = Convert.ToInt32(System.Math.Round(e.top / 3.0));
				int w = Convert.ToInt32(System.Math.Round(e.width / 3.0));
				int h = Convert.ToInt32(System.Math.Round(e.height / 3.0));
				//Aumentar el zoom de la imagen
				ImgEditLupa.Zoom = 10;
				ImgEditLupa.Display();
				ImgEditLupa.DrawSelectionRect(x, y, w, h);
				ImgEditLupa.ZoomToSelection();
				ImgEditLupa.Refresh();
				ImgEditLupa.DrawSelectionRect(0, 0, 0, 0);
			} catch (Exception ex) {
				MessageBox.Show("Ocurrio un error al mostrar la imagen de la seleccion");
			}
		}
		
		/// <summary>
		/// Appends a centred start banner with the login and the current date and time to the log
		/// box. C# cannot pass a property by ref, so the box goes through a local and is assigned
		/// back.
		/// </summary>
		private void escribirInicioSesion()
		{
            string cadena = "=======INICIO DEL PROCESO DE INDIZACION=========\r";
			cadena +=  "Usuario: " +  Digitalización.frmContenedorMDI.oUsuario._login.ToString() + "\r";
			cadena +=  "Fecha: " + System.DateTime.Now.ToLongDateString() + "\r";
			cadena += "Hora: " +  System.DateTime.Now.ToLongTimeString() + "\r";
			cadena += "======================================================\r";
			RichTextBox x = RichTextBox1;
			LibreriaCadenaProduccion.TXT.clsFormato.centrado(ref x, cadena);
			RichTextBox1 = x;
			
		}
		/// <summary>
		/// Same banner format for the session end; FormClosing calls it just before saving the log,
		/// so the banner ends up in the file.
		/// </summary>
		private void escribirFinSesion()
		{
            string cadena = "=======fin del procesoindizacion=========\r";
			cadena +=  "Usuario: " +  Digitalización.frmContenedorMDI.oUsuario._login.ToString() + "\r";
			cadena +=  "Fecha: " + System.DateTime.Now.ToLongDateString() + "\r";
			cadena += "Hora: " +  System.DateTime.Now.ToLongTimeString() + "\r";
			cadena += "======================================================\r";
			RichTextBox x = RichTextBox1;
			LibreriaCadenaProduccion.TXT.clsFormato.centrado(ref x, cadena);
			RichTextBox1 = x;
			
		}
		/// <summary>
		/// Each of these log writers appends one centred line through the same local round trip.
		/// </summary>
		public void escribirPierdeFoco()
		{
			string cadena = "Pierde foco el tipo documento";
			RichTextBox x = RichTextBox1;
			LibreriaCadenaProduccion.TXT.clsFormato.centrado(ref x, cadena);
			RichTextBox1 = x;
		}
		
		public void escribirPierdeFocoFecha()
		{
			string cadena = "Pierde foco el tipo documento";
			RichTextBox x = RichTextBox1;
			LibreriaCadenaProduccion.TXT.clsFormato.centrado(ref x, cadena);
			RichTextBox1 = x;
		}
		/// <summary>
		/// Both historia writers place the two values passed in, in the given order, inside the
		/// logged line.
		/// </summary>
		public void escribirCambioHistoria(string historia1, string historia2)
		{
			string cadena = "Cambio de historia (" + historia1 + "," + historia2 + ")=> pasamos foco a la fecha  \r";
			RichTextBox x = RichTextBox1;
			LibreriaCadenaProduccion.TXT.clsFormato.centrado(ref x, cadena);
			RichTextBox1 = x;
		}
		
		public void escribirHistoria(string historia1, string historia2)
		{
			string cadena = "Nos mantenemos en la historia (" + historia1 + "," + historia2 + ")=> pasamos foco al tipo documento\r";
			RichTextBox x = RichTextBox1;
			LibreriaCadenaProduccion.TXT.clsFormato.centrado(ref x, cadena);
			RichTextBox1 = x;
		}
		
        /// <summary>
        /// Saves the whole log as an RTF file in the lot's image folder. The name joins indizacion,
        /// the login, the short date with slashes removed and the long time with colons removed, so
        /// the name differs for closes made in different seconds.
        /// </summary>
        private void frmIndizacionGeneral_FormClosing(object sender, FormClosingEventArgs e)
        {
            escribirFinSesion();
			//Determine the full name of the file to be save.
            string nombre = rutaImagenes + "\\indizacion" + Digitalización.frmContenedorMDI.oUsuario._login + Strings.Replace(DateTime.Now.ToShortDateString(), "/", "", 1, -1, CompareMethod.Binary) + Strings.Replace(DateTime.Now.ToLongTimeString(), ":", "", 1, -1, CompareMethod.Binary) + ".rtf";
            RichTextBox1.SaveFile(nombre, RichTextBoxStreamType.RichText);
		}
		
		/// <summary>
		/// Gives focus to the expediente box when the embedded control loads.
		/// </summary>
		private void CtrlIndizacionEpidemiologia_Load(object sender, EventArgs e)
		{
			CtrlIndizacionEpidemiologia.txtExpediente.Focus();
		}
		/// <summary>
		/// Keeps the main viewer 50 pixels narrower than the form and refits the image when one is
		/// loaded; any exception raised here is ignored.
		/// </summary>
		private void frmIndizacionGeneral_Resize(object sender, System.EventArgs e)
		{
			try {
                IMGeditPrincipal.Width = this.Width - 50;
				if (!(string.Compare(IMGeditPrincipal.Image, "") == 0))
					IMGeditPrincipal.FitTo(0);
			} catch (Exception ex) {
			}
		}
		//***************************************
		//rellenar campo Vinculada y CodReferPag
		//***************************************
		private object actualizaDocRelacionado_OLD20200218(int idLote)
		{
			int actualizarBarCode = 0;
            string actualizar = "";
            int valorVinculado = 0;
			string sql = "";
			int filasModificadas = 0;
			bool botonPulsado = false;
			try { 
				LibreriaCadenaProduccion.Datos.GeneralSQL.clsAccesoDatosSQL.ejecutarSQLDirecta("UPDATE DOCUMENTOS SET idDocumentoRelacionado=NULL, vinculada=NULL where idLote=" + idLote, frmContenedorMDI.oProyecto._obtenerCadenaConexionProyecto);
				System.Data.DataTable temp = LibreriaCadenaProduccion.Datos.GeneralSQL.clsAccesoDatosSQL.ObtenerListadoParaValorParametro("documentos", "iddocumento,idlote,BarCodeDet,idDocumentoRelacionado,pagina,eliminada", "idlote", idLote.ToString(), Digitalización.frmContenedorMDI.oProyecto._obtenerCadenaConexionProyecto, null, null, "pagina");
				foreach (DataRow fila in temp.Rows) {
					if (Operators.ConditionalCompareObjectEqual(fila["pagina"], 1, false) & Information.IsDBNull(fila["BarCodeDet"])) {
						Interaction.MsgBox("ERROR, la primera página del lote debe tener código de barras.", MsgBoxStyle.Critical);
						botonPulsado = true;
						break;
					}
					if (!Information.IsDBNull(fila["BarCodeDet"])) {
						if (Operators.ConditionalCompareObjectEqual(fila["BarCodeDet"], 1, false)) {
							if (Digitalización.My.MySettingsProperty.Settings.separadorCaratula) {
								actualizarBarCode = 1;
							} else {
								valorVinculado = Convert.ToInt32(fila["idDocumento"]);
							}
							valorVinculado = 0;
						}
					}
					if (Information.IsDBNull(fila["idDocumentoRelacionado"])) {
                        actualizar = "";
						if (Digitalización.My.MySettingsProperty.Settings.separadorCaratula & actualizarBarCode == 2) {
							actualizarBarCode = 0;
                            actualizar = ", vinculada=1 ";
							valorVinculado = Convert.ToInt32(fila["idDocumento"]);
						}
						//CONTROLAR QUE LA PÁGINAS BORRADAS NO POSEAN LA MARCA DE BARCODE
						if (!Information.IsDBNull(fila["eliminada"]) & !Information.IsDBNull(fila["BarCodeDet"])){
							if (Operators.ConditionalCompareObjectEqual(fila["eliminada"], 1, false) & Operators.ConditionalCompareObjectEqual(fila["BarCodeDet"], 1, false)) {
                                //CADENA DE EJECUCION SQL PARA ACTUALIZAR LOS CAMPOS
                                // idDocumentoRelacionado Y VINCULADA DE DONDE HAY PÁGINAS BORRADAS
                                // en la tabla DOCUMENTOS
                                actualizar = ", vinculada=NULL ";
                                valorVinculado = 0;
                                actualizarBarCode = 1;
							}
						}	
                        sql = "UPDATE DOCUMENTOS SET idDocumentoRelacionado=" + valorVinculado + actualizar + " WHERE idlote = " + idLote + " AND idDocumento=" + fila["idDocumento"];
                        if (!LibreriaCadenaProduccion.Datos.GeneralSQL.clsAccesoDatosSQL.ejecutaSQLEjecucion(sql, Digitalización.frmContenedorMDI.oProyecto._obtenerCadenaConexionProyecto, ref filasModificadas, true))
                        {
                            return false;
                        }
						if (Digitalización.My.MySettingsProperty.Settings.separadorCaratula & actualizarBarCode == 1) {
							actualizarBarCode = 2;
						}
					}
					
				}
                
				if (botonPulsado)
					return false;
				return true;
			} catch (Exception ex) {
				return false;
			}
            
		}
        /// <summary>
        /// Groups the lot's pages into documents. All links are first reset to NULL, then pages are
        /// walked in pagina order, and each page's idDocumentoRelacionado is set to the idDocumento
        /// of the page heading its document, or to 0 before the first head. Returns a boxed bool,
        /// which is false on the first failed update or any exception.
        /// </summary>
        private object actualizaDocRelacionado(int idLote)
        {
            int valorVinculado = 0;
            string actualizar = "";
            bool botonPulsado = false;
            string sql = "";
            int filasModificadas = 0;
            bool ActuacionRelacionada = false;

            try
            {
                LibreriaCadenaProduccion.Datos.GeneralSQL.clsAccesoDatosSQL.ejecutarSQLDirecta("UPDATE DOCUMENTOS SET idDocumentoRelacionado=NULL, vinculada=NULL where idLote=" + idLote, frmContenedorMDI.oProyecto._obtenerCadenaConexionProyecto);
                System.Data.DataTable temp = LibreriaCadenaProduccion.Datos.GeneralSQL.clsAccesoDatosSQL.ObtenerListadoParaValorParametro("documentos", "iddocumento,idlote,BarCodeDet,idDocumentoRelacionado,pagina,eliminada", "idlote", idLote.ToString(), Digitalización.frmContenedorMDI.oProyecto._obtenerCadenaConexionProyecto, null, null, "pagina");
                foreach (DataRow fila in temp.Rows)
                {
                    // With separadorCaratula, a page with BarCodeDet = 1 raises a flag, and the
                    // first page from there on that is not eliminated becomes the head with
                    // vinculada = 1; every other page gets vinculada = NULL. Example: ids 101
                    // (barcode), 102, 103 (barcode, eliminated) and 104 get heads 101, 101, 101
                    // and 104, with vinculada = 1 on 101 and 104.
                    if (Digitalización.My.MySettingsProperty.Settings.separadorCaratula)
                    {
                        if (!Information.IsDBNull(fila["BarCodeDet"]))
                        {
                            if (Operators.ConditionalCompareObjectEqual(fila["BarCodeDet"], 1, false))
                            {
                                ActuacionRelacionada = true;
                            }
                        }

                        actualizar = ", vinculada=NULL ";
                        if (ActuacionRelacionada)
                        {
                            if (Information.IsDBNull(fila["eliminada"]))
                            {
                                actualizar = ", vinculada=1 ";
                                valorVinculado = Convert.ToInt32(fila["idDocumento"]);
                                ActuacionRelacionada = false;
                            }
                            else if (Operators.ConditionalCompareObjectEqual(fila["eliminada"], 0, false))
                            {
                                actualizar = ", vinculada=1 ";
                                valorVinculado = Convert.ToInt32(fila["idDocumento"]);
                                ActuacionRelacionada = false;
                            }
                        }
                        sql = "UPDATE DOCUMENTOS SET idDocumentoRelacionado=" + valorVinculado + actualizar + " WHERE idlote = " + idLote + " AND idDocumento=" + fila["idDocumento"];
                    }
                    else
                    {
                        // Without separadorCaratula, only a barcode page that is not eliminated
                        // starts a new document, heading itself, and vinculada keeps the NULL from
                        // the reset. With the same ids, 103 is eliminated, so all four pages get
                        // 101.
                        if (!Information.IsDBNull(fila["BarCodeDet"]))
                        {
                            if (Operators.ConditionalCompareObjectEqual(fila["BarCodeDet"], 1, false))
                            {
                                if (!Information.IsDBNull(fila["eliminada"]))
                                {
                                    if (Operators.ConditionalCompareObjectEqual(fila["eliminada"], 0, false))
                                        valorVinculado = Convert.ToInt32(fila["idDocumento"]);
                                }
                                else
                                {
                                    valorVinculado = Convert.ToInt32(fila["idDocumento"]);
                                }
                            }
                        }
                        sql = "UPDATE DOCUMENTOS SET idDocumentoRelacionado=" + valorVinculado + " WHERE idlote = " + idLote + " AND idDocumento=" + fila["idDocumento"];
                    }
                    // A failed update stops the walk, and pages not yet reached keep the NULL from
                    // the reset.
                    if (!LibreriaCadenaProduccion.Datos.GeneralSQL.clsAccesoDatosSQL.ejecutaSQLEjecucion(sql, Digitalización.frmContenedorMDI.oProyecto._obtenerCadenaConexionProyecto, ref filasModificadas, true))
                    {
                        botonPulsado = true;
                        return false;
                    }
        
                }
                if (botonPulsado)
                    return false;
                else
                {
                    return true;
                }
                
            }
            catch (Exception ex)
            {
                return false;
            }
           
        }
        private void ListView1_Click(object sender, System.EventArgs e)
        {

        }
        /// <summary>
        /// Returns true when the count of distinct iddocumentorelacionado, nexpediente and
        /// instancia rows differs from the count of distinct nexpediente and instancia pairs among
        /// linked pages. Example: documents 101 and 104 both saved with expediente A and instancia
        /// 1 give counts of 2 and 1, so the lot is refused.
        /// </summary>
        private bool expedienteInstanciaRepetidos(int idLote)
        {
				
				
            string sql = "select distinct(iddocumentorelacionado), nexpediente, instancia from documentos where idlote=" + idLote + " and IdDocumentoRelacionado > 0";
            int Contador1 = LibreriaCadenaProduccion.Datos.GeneralSQL.clsAccesoDatosSQL.ejecutarSQLDirectaTable(sql, frmContenedorMDI.oProyecto._obtenerCadenaConexionProyecto).Rows.Count;
            sql = "select nexpediente, instancia from documentos  where idlote=" + idLote + " and IdDocumentoRelacionado > 0 group by nexpediente, instancia";
            int Contador2 = LibreriaCadenaProduccion.Datos.GeneralSQL.clsAccesoDatosSQL.ejecutarSQLDirectaTable(sql, frmContenedorMDI.oProyecto._obtenerCadenaConexionProyecto).Rows.Count;
            if (Contador1 == Contador2)
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        private void Button1_Click_1(object sender, System.EventArgs e)
        {
            this.rutaImagen = this.rutaImagenes + "\\" + ListView1.Items[this.indice].SubItems["nomArchivoTIF"].Text;
            string pathVisor = "rundll32.exe C:\\WINDOWS\\system32\\shimgvw.dll,ImageView_Fullscreen " + this.rutaImagen;
            Interaction.Shell(pathVisor, AppWinStyle.MinimizedFocus, false, -1);
        }

    
        /// <summary>
        /// Opens the row at indice, not the selected row, in the Windows image viewer through
        /// rundll32 without waiting for it to exit.
        /// </summary>
        private void Button2_Click(object sender, System.EventArgs e)
		{
            this.rutaImagen = this.rutaImagenes + "\\" + ListView1.Items[this.indice].SubItems["nomArchivoTIF"].Text;
            string pathVisor = "rundll32.exe C:\\WINDOWS\\system32\\shimgvw.dll,ImageView_Fullscreen " + this.rutaImagen;
            Interaction.Shell(pathVisor, AppWinStyle.MinimizedFocus, false, -1);
        }
    }
}
