/*
 * Correction form for one batch: loads the batch's documents from SQL into a grid, shows the
 * current row's TIFF in the image control, and lets the operator fix each document, mostly through
 * keys pressed on the grid. Form_Load runs inicializarDatos, which fills the grid through
 * fnc_actualizaGrid and jumps to the first flagged document. fnc_actualizaGrid is the shared
 * refresh. Most data-changing actions call it with the current row index, and it reloads
 * dt_documentos, rebuilds the flagged list, reselects a row and redisplays its image. Handlers
 * read dt_documentos by the grid's row index, so the grid and the table must keep the same row
 * order.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using LibreriaCadenaProduccion.Datos.GeneralSQL;
using LibreriaCadenaProduccion.Datos.Produccion.cadenaproduccion;
using LibreriaCadenaProduccion.Entidades;
using AxImgeditLibCtl;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
namespace Digitalización
{
	public partial class frmCorreccion : System.Windows.Forms.Form
	{
		/// <summary>
		/// Load is hooked before InitializeComponent. The placeholder image must exist before
		/// Form_Load, because inicializarDatos puts it into the viewer before any document image is
		/// loaded.
		/// </summary>
		public frmCorreccion()
		{
			Load += Form_Load;

			// The "DIGI" type filters the incidence key table loaded in inicializarDatos and is
			// passed along when a key marks an incidence; the grid query hardcodes the same
			// literal for its join.
			incidencias_tipo = "DIGI";
			tmpTemporal = @"C:\temp\tmp.tif";
			if (!File.Exists(tmpTemporal)) {
				// Creates a 200x300 white TIFF, and its folder, only when the file is missing.
				Directory.CreateDirectory(Path.GetDirectoryName(tmpTemporal));
				Bitmap oBMP = new Bitmap(200, 300);
				Graphics oGFX = Graphics.FromImage(oBMP);
				oGFX.Clear(Color.White);
				oBMP.Save(tmpTemporal, System.Drawing.Imaging.ImageFormat.Tiff);
			}
			InitializeComponent();
		}

		private void Form_Load(object sender, EventArgs e)
		{
			SqlConnection connLocal = null;
			connLocal = new SqlConnection(Digitalización.My.MySettingsProperty.Settings.cadenaConexion);
			SqlCommand cmdLocal = new SqlCommand();

			// cerrado runs from the Process Exited event, which fires on a thread-pool thread
			// because no SynchronizingObject is set; with this check off, its control updates
			// don't raise the cross-thread exception.
			Control.CheckForIllegalCrossThreadCalls = false;

			ProgressBar1.Value = 0;
			// Maximum 3 bounds the crop counter. Each Recortar click adds one before the value is
			// used as the nconvert profile, so successive clicks give profiles 1, 2, 3 and then 3
			// again, until moverRegistro resets the counter to 0.
			ProgressBar1.Maximum = 3;
			inicializarDatos();
			// The database name is concatenated into the text and the query runs on the settings
			// connection, while the batch id goes in as a parameter.
			cmdLocal.CommandText = "select dat from " + frmContenedorMDI.oProyecto._NombreBaseDatos + ".dbo.lotes WHERE idlote=@idlote";
			cmdLocal.Parameters.AddWithValue("@idlote", frmContenedorMDI.oLote._idlote);
			cmdLocal.CommandType = CommandType.Text;
			cmdLocal.Connection = connLocal;

			connLocal.Open();
			object oLote = cmdLocal.ExecuteScalar();
			connLocal.Close();
			// Mono's ObjTst throws on DBNull; as Nothing, NULL compares as on .NET Framework.
			if (oLote is DBNull) oLote = null;

			// Comparison is binary. "Diario" selects Tipo2; "Historias", any other value and NULL
			// all select Tipo1, so one type is always preselected.
			if (ObjectType.ObjTst(oLote, "Diario", false) == 0) {
				Tipo2.Checked = true;
				Tipo1.Checked = false;
			}
			else if (ObjectType.ObjTst(oLote, "Historias", false) == 0) {
				Tipo1.Checked = true;
				Tipo2.Checked = false;
			}
			else {
				Tipo1.Checked = true;
				Tipo2.Checked = false;
			}
		}

		private void inicializarDatos()
		{
			PictureBox1.Image = tmpTemporal;
			// Must exist before fnc_actualizaGrid below, which calls reincio on it to rebuild the
			// flagged list.
			documentos_incidencia = new clsRegistrosRojos();
			try {
				this.Text += "- Lote " + frmContenedorMDI.oLote._nombreCompleto;
				// Only incidence types with a codigoAscii are loaded. The default branch of
				// grdDocumentos_KeyDown hands this table to MarcarIndidenciaDocumento together
				// with the pressed key code.
				teclas_marcarIncidencias = consultarTabla("select idincidencia Codigo, codigoAscii,descripcion from tiposincidencias where codigoAscii is not null and tipo = @tipo", frmContenedorMDI.oProyecto._obtenerCadenaConexionProyecto, new SqlParameter("@tipo", incidencias_tipo));

				string _mensaje = "F1  Rotar Imágen; F2 y \"+/-\" Zoom; F5 y \"+/-\" Brillo;F6 y \"+/-\" Contraste; Esc para salir todos los modos";
				// Copying the delegate to a local before the null check keeps a handler removed in
				// between from causing a call on null.
				e_cambia_textoEventHandler e_cambia_textoEvent = this.e_cambia_texto;
				if (e_cambia_textoEvent != null)
					e_cambia_textoEvent(_mensaje);
				// Every image path in this form is built from this folder, a backslash and the
				// row's NomArchivo value.
				imagenes_ruta = LibreriaCadenaProduccion.Datos.Produccion.clsAccesoDatosProduccion.ObtenerRutaImagenes(frmContenedorMDI.oProyecto._CodigoProyecto, frmContenedorMDI.oLote._idlote, Digitalización.My.MySettingsProperty.Settings.cadenaConexion);
				grdDocumentos.AlternatingRowsDefaultCellStyle.BackColor = Color.Beige;
				fnc_actualizaGrid();

				// Assigning through the properties attaches the Exited handler that calls cerrado.
				// EnableRaisingEvents is required for Exited to be raised at all.
				aplicacion_diseno = new Process();
				aplicacion_scan = new Process();
				aplicacion_diseno.EnableRaisingEvents = true;
				aplicacion_scan.EnableRaisingEvents = true;
				// When flagged documents exist, the list index is set to the first one and the
				// grid row with the same ID is selected. moverRegistro(-1) then shows that image
				// and fills the NHC box.
				if (documentos_incidencia.RowCount() > 0) {
					documentos_incidencia.indice_situa(0);
					var r = from grid in grdDocumentos.Rows.Cast<DataGridViewRow>() where !(Operators.CompareString(grid.Cells["ID"].Value.ToString(), documentos_incidencia.indice_campo("ID"), false) != 0) select grid;
					if (r.ToList().Count > 0) {
						grdDocumentos.CurrentCell = r.ToList()[0].Cells[0];
					}
					moverRegistro(-1);
				}
			}
			catch (Exception ex) {
				ProjectData.SetProjectError(ex);
				MessageBox.Show(ex.Message);
				ProjectData.ClearProjectError();
			}
		}

		/// <summary>
		/// registroId is the grid row to reselect after the reload, and an index past the end falls
		/// back to row 0. Example: deleting the last of 10 rows calls this with 9; the reload has
		/// rows 0 to 8, so row 0 is selected.
		/// </summary>
		public void fnc_actualizaGrid(int registroId = 0)
		{
			try {
				// The LEFT JOINs keep documents that have no incidence, with null ti columns, and
				// a document with several DOCUMENTOSINCIDENCIAS rows appears once per row. isnull
				// supplies defaults of -1 for Incidencia and 0 for girado, Corregida and
				// BarcodeDet; the coloring and the flagged filter compare these as text.
				string strSQL = "SELECT dc.idlote as id_lote,dc.pagina,dc.NomArchivoTIF as NomArchivo,dc.NumHistoria as NHC,dc.eliminada,ti.descripcion, (select TOP 1 NOMBRE from fip where numhistoria=dc.numhistoria) as nombre,(select TOP 1 APELLIDO1 from fip where numhistoria=dc.numhistoria) as APELLIDO1,(select TOP 1 APELLIDO2 from fip where numhistoria=dc.numhistoria) as APELLIDO2, isnull(dc.girado,'0') girado,dc.VerificadoDigi,isnull(dc.Incidencia ,'-1') Incidencia,isnull(dc.CorregidoDigi ,'0') Corregida,dc.iddocumento as ID,isnull(dc.BarcodeDet,0) BarcodeDet, isnull(dc.CorregidoDigi ,'0') CorregidoDigi, ti.idincidencia as codigo,Isnull(ti.idincidencia,'0') as ID_incidencia,isnull((select TOP 1 Hospital from fip where numhistoria=dc.numhistoria),'') as Hospital from DOCUMENTOS dc LEFT OUTER JOIN DOCUMENTOSINCIDENCIAS di ON dc.IdDocumento = di.IdDocumento LEFT OUTER JOIN TIPOSINCIDENCIAS ti ON di.IdIncidencia = ti.IdIncidencia AND ti.tipo = " + "'DIGI'" + " WHERE     (dc.idlote = @idlote) ORDER BY dc.pagina asc ";
				dt_documentos = consultarTabla(strSQL, frmContenedorMDI.oProyecto._obtenerCadenaConexionProyecto, new SqlParameter("@idlote", frmContenedorMDI.oLote._idlote));
				grdDocumentos.DataSource = dt_documentos;
				this.Text = Digitalización.My.MyProject.Forms.frmContenedorMDI.Text + frmContenedorMDI.oLote._nombreCompleto + " Número Documentos " + dt_documentos.Rows.Count.ToString();
				// These names are the query's aliases, and the handlers read cells by the same
				// names, so renaming an alias in the SELECT needs the same change here and in
				// every handler.
				grdDocumentos.Columns["id_lote"].Visible = true;
				grdDocumentos.Columns["id_lote"].Width = 40;
				grdDocumentos.Columns["pagina"].Visible = true;
				grdDocumentos.Columns["pagina"].Width = 40;
				grdDocumentos.Columns["eliminada"].Visible = true;
				grdDocumentos.Columns["eliminada"].Width = 30;
				grdDocumentos.Columns["NomArchivo"].Visible = true;
				grdDocumentos.Columns["NomArchivo"].Width = 83;
				grdDocumentos.Columns["NHC"].Visible = true;
				grdDocumentos.Columns["NHC"].Width = 60;
				grdDocumentos.Columns["nombre"].Visible = true;
				grdDocumentos.Columns["nombre"].Width = 100;
				grdDocumentos.Columns["APELLIDO1"].Visible = true;
				grdDocumentos.Columns["APELLIDO1"].Width = 100;
				grdDocumentos.Columns["APELLIDO2"].Visible = true;
				grdDocumentos.Columns["APELLIDO2"].Width = 100;
				grdDocumentos.Columns["girado"].Visible = true;
				grdDocumentos.Columns["girado"].Width = 20;
				grdDocumentos.Columns["ID"].Visible = true;
				grdDocumentos.Columns["ID"].Width = 20;
				grdDocumentos.Columns["Incidencia"].Visible = false;
				grdDocumentos.Columns["descripcion"].Visible = true;
				grdDocumentos.Columns["descripcion"].Width = 60;
				grdDocumentos.Columns["BarcodeDet"].Visible = false;
				grdDocumentos.Columns["Corregida"].Visible = false;
				grdDocumentos.Columns["codigo"].Visible = false;

				// Sorting is turned off so the grid keeps the table's page order. Handlers read
				// dt_documentos.Rows by grid CurrentRow.Index, which is correct only while both
				// orders match.
				if (grdDocumentos.Columns.Count - 1 > 0) {
					int index;
					int loopTo = grdDocumentos.Columns.Count - 1;
					for (index = 0; index <= loopTo; index++)
						grdDocumentos.Columns[index].SortMode = DataGridViewColumnSortMode.NotSortable;
				}
				if (grdDocumentos.RowCount > 0) {
					// The flagged list holds rows with Incidencia "1" whose corregidoDigi is not
					// "1". The lowercase name still finds the CorregidoDigi column, because a
					// DataRow lookup by name falls back to a case-insensitive match.
					var documentos = from elemento in dt_documentos.Rows.Cast<DataRow>() where !(Operators.CompareString(elemento["Incidencia"].ToString(), "1", false) != 0) & !(Operators.CompareString(elemento["corregidoDigi"].ToString(), "1", false) == 0) select elemento;
					List<DataRow> documentosLista = documentos.ToList();
					documentos_incidencia.reincio(ref documentosLista);
					if (registroId <= grdDocumentos.RowCount-1) {
						this.grdDocumentos.CurrentCell = this.grdDocumentos[0, registroId];
					}
					else {
						this.grdDocumentos.CurrentCell = this.grdDocumentos[0, 0];
					}
					imagen_muestra(imagenes_ruta + @"\" + grdDocumentos.CurrentRow.Cells["NomArchivo"].Value.ToString());
					btnEliminar.Enabled = true;
				}
				else {
					// With an empty batch, delete is disabled and the viewer is cleared; the keys
					// that read CurrentRow do nothing on an empty grid.
					btnEliminar.Enabled = false;
					PictureBox1.ClearDisplay();
					grdDocumentos.Focus();
				}
			}
			catch (Exception ex) {
				ProjectData.SetProjectError(ex);
				MessageBox.Show(ex.Message);
				ProjectData.ClearProjectError();
			}
		}

		/// <summary>
		/// Colors each row by the first rule that matches: Incidencia "1" red, BarcodeDet "1" light
		/// green, BarcodeDet "3" lime green, eliminada "1" dark blue, Incidencia "0" light blue. A
		/// row with both Incidencia "1" and eliminada "1" is therefore red. Rows that match no rule
		/// keep the default or beige alternating color.
		/// </summary>
		private void DataGridView1_RowPrePaint(object sender, DataGridViewRowPrePaintEventArgs e)
		{
			try {
				// Skips indexes at or past the row count, which is read from sender through late
				// binding.
				if (ObjectType.ObjTst(e.RowIndex, NewLateBinding.LateGet(NewLateBinding.LateGet(sender, null, "rows", new object[] {}, null, null, null), null, "count", new object[] {}, null, null, null), false) < 0) {
					var fila = this.grdDocumentos.Rows[e.RowIndex];
					if (fila != null) {
						if (Operators.CompareString(fila.Cells["Incidencia"].Value.ToString(), "1", false) == 0) {
							fila.DefaultCellStyle.BackColor = Color.Red;
						}
						else if (Operators.CompareString(fila.Cells["barcodedet"].Value.ToString(), "1", false) == 0) {
							fila.DefaultCellStyle.BackColor = Color.LightGreen;
						}
						else if (Operators.CompareString(fila.Cells["BarcodeDet"].Value.ToString(), "3", false) == 0) {
							fila.DefaultCellStyle.BackColor = Color.LimeGreen;
						}
						else if (Operators.CompareString(fila.Cells["eliminada"].Value.ToString(), "1", false) == 0) {
							fila.DefaultCellStyle.BackColor = Color.DarkBlue;
						}
						else if (ObjectType.ObjTst(fila.Cells["Incidencia"].Value, "0", false) == 0) {
							fila.DefaultCellStyle.BackColor = Color.LightBlue;
						}
					}
				}
			}
			catch (Exception ex) {
				ProjectData.SetProjectError(ex);
				MessageBox.Show(ex.Message);
				ProjectData.ClearProjectError();
			}
		}

		/// <summary>
		/// Starts the external program and waits for it to exit. The return value is a boxed bool:
		/// true when the program was launched, or, with arrancado false, when CloseMainWindow did
		/// not throw. Callers pass a local copy of the Process property, since a property cannot be
		/// passed by ref, and assign it back afterwards.
		/// </summary>
		public object proceso_arrancar(ref Process proceso, bool arrancado, string rutaEjecutable, string argumentos = "")
		{
			object TestProcessApp;
			if (arrancado) {
				var _file = new FileInfo(rutaEjecutable);
				bool errorLanzandoAplicacion = false;
				if (_file.Exists) {
					try {
						// On a Process that was never started, HasExited throws
						// InvalidOperationException, so the first launch goes through the catch
						// below, which sets the launch flag. A process that has already exited is
						// also launched again.
						if (!proceso.HasExited) {
							// If the program is still running, Yes asks it to close and starts a
							// new run on the same Process object. No leaves it running, launches
							// nothing and returns false.
							if (Interaction.MsgBox("Se ha detectado la aplicacion abierta, desea cerrarla?", MsgBoxStyle.YesNo | MsgBoxStyle.Critical | MsgBoxStyle.Question, "Atención") == MsgBoxResult.Yes) {
								try {
									proceso.CloseMainWindow();
								}
								catch (Exception ex) {
									ProjectData.SetProjectError(ex);
									ProjectData.ClearProjectError();
								}
								errorLanzandoAplicacion = true;
							}
							else {
								proceso.StartInfo.WindowStyle = ProcessWindowStyle.Maximized;
							}
						}
						else {
							errorLanzandoAplicacion = true;
						}
					}
					catch (Exception ex) {
						ProjectData.SetProjectError(ex);
						errorLanzandoAplicacion = true;
						ProjectData.ClearProjectError();
					}

					if (errorLanzandoAplicacion) {
						if (Operators.CompareString(argumentos, "", false) != 0)
							proceso.StartInfo.Arguments = argumentos;
						proceso.StartInfo.WorkingDirectory = _file.Directory.FullName;
						proceso.StartInfo.FileName = rutaEjecutable;
						proceso.Start();
						// WaitForExit blocks the UI thread until the external program ends, so the
						// form does not respond in the meantime.
						proceso.WaitForExit();
					}
				}
				else {
					// A missing executable unlocks the form again, because the S and E keys lock
					// it before calling this.
					Interaction.MsgBox("Se ha eliminado de la ruta el programa, seleccione otro en el menu de configuracion de aplicacion", MsgBoxStyle.Critical, "Incidencia de aplicación");
					bloquearTodo(true);
				}
				TestProcessApp = errorLanzandoAplicacion;
			}
			else {
				try {
					proceso.CloseMainWindow();
					TestProcessApp = true;
				}
				catch (Exception ex) {
					ProjectData.SetProjectError(ex);
					TestProcessApp = false;
					ProjectData.ClearProjectError();
				}
			}
			return TestProcessApp;
		}

		private void grdDocumentos_KeyDown(object sender, KeyEventArgs e)
		{
			// Every key is marked handled, so the grid never navigates on its own; arrow and page
			// keys move only through moverRegistro.
			e.Handled = true;
			string ruta;
			string rutaimagen;
			string strFileName;
			string strFileNameOri;
			FileInfo fi;
			long size;
			Process proceso;

			switch (e.KeyCode) {
				// The direction codes 0 to 5 go to documentos_incidencia.indice_mover.
				// moverRegistro treats only -1, which mouse clicks use, differently.
				case Keys.Up:
					//Anterior
					moverRegistro(0);
					break;
				// Registro anterior
				case Keys.Down:
					//Siguiente
					moverRegistro(1);
					break;
				// Registro siguiente
				case Keys.Home:
					//Primero
					moverRegistro(4);
					break;
				// Primer registro
				case Keys.End:
					//Ultimo
					moverRegistro(5);
					break;
				// Ultimo registro
				case Keys.PageUp:
					//Anterior
					moverRegistro(2);
					break;
				// Registro anterior
				case Keys.PageDown:
					//Siguiente
					moverRegistro(3);
					break;
				// Registro siguiente
				case Keys.M:
					//Mover
					fnc_registro_mover();
					break;
				case Keys.C:
					if (grdDocumentos.CurrentRow == null) break;
					// Copies the current image to the configured download folder, asking before it
					// overwrites a file with the same name there. Copy errors are shown in a
					// message, not thrown.
					if (!Directory.Exists(Digitalización.My.MySettingsProperty.Settings.RutaDescargaImagenes)) {
						Interaction.MsgBox("No existe la ruta seleccionada, por favor reconfigurela en la  configuración", MsgBoxStyle.Critical, "Incidencia de aplicación");
					}
					else {
						ruta = imagenes_ruta + @"\" + grdDocumentos.CurrentRow.Cells["NomArchivo"].Value.ToString();
						rutaimagen = Digitalización.My.MySettingsProperty.Settings.RutaDescargaImagenes + @"\" + grdDocumentos.CurrentRow.Cells["NomArchivo"].Value.ToString();
						if (!File.Exists(ruta)) {
							Interaction.MsgBox("No existe la imagen en la ruta seleccionada", MsgBoxStyle.Critical, "Incidencia de aplicación");
						}
						else {
							try {
								if (File.Exists(rutaimagen)) {
									if (Interaction.MsgBox("El fichero ya existe en la ruta destino, desea sobreescribirlo?", MsgBoxStyle.YesNo | MsgBoxStyle.Critical | MsgBoxStyle.Question, "Atención") == MsgBoxResult.Yes) {
										File.Delete(rutaimagen);
										File.Copy(ruta, rutaimagen);
									}
								}
								else {
									File.Copy(ruta, rutaimagen);
								}
							}
							catch (Exception ex) {
								ProjectData.SetProjectError(ex);
								Interaction.MsgBox("Incidencia copiando imagen localmente: " + ex.Message, MsgBoxStyle.Critical, "Incidencia de aplicacion");
								ProjectData.ClearProjectError();
							}
						}
					}
					break;
				// Reloads from the database and keeps the current row index.
				case Keys.F5:
					//Obtener Lote
					if (grdDocumentos.CurrentRow != null)
						fnc_actualizaGrid(grdDocumentos.CurrentRow.Index);
					else {
						fnc_actualizaGrid();
					}
					break;
				case Keys.Insert:
					// insertar documento
					fnc_registro_anadir(frmInsercionDocumento.tipoInsercion.Documento);
					break;
				case Keys.Delete:
					// Eliminar registro
					if (grdDocumentos.CurrentRow == null) break;
					// Deletes by the batch id and page read from dt_documentos at the grid index,
					// without asking for confirmation. It then reloads at the same index, which
					// falls back to row 0 if the deleted row was the last.
					clsAccesoDatosDocumento.EliminarDocumento(frmContenedorMDI.oProyecto._obtenerCadenaConexionProyecto, dt_documentos.Rows[grdDocumentos.CurrentRow.Index]["id_lote"].ToString(), dt_documentos.Rows[grdDocumentos.CurrentRow.Index]["pagina"].ToString());
					fnc_actualizaGrid(grdDocumentos.CurrentRow.Index);
					break;
				case Keys.S:
					// Escanear documento
					if (grdDocumentos.CurrentRow == null) break;
					// The form is locked before the scanner runs. cerrado unlocks it from the
					// Exited event, and proceso_arrancar unlocks it if the scanner executable is
					// missing.
					bloquearTodo(false);

					strFileName = imagenes_ruta + @"\" + grdDocumentos.CurrentRow.Cells["NomArchivo"].Value.ToString();
					strFileNameOri = imagenes_ruta + @"\" + grdDocumentos.CurrentRow.Cells["NomArchivo"].Value.ToString() + ".ori";
					if (!File.Exists(strFileName)) {
						Interaction.MsgBox("No existe la imagen en la ruta seleccionada", MsgBoxStyle.Critical, "Incidencia de aplicación");
					}
					else {
						try {
							// Backs up the image before rescanning: first to name.ori, or, if that
							// exists, to name.ori2, asking before it replaces an existing .ori2.
							if (File.Exists(strFileNameOri)) {
								strFileNameOri = imagenes_ruta + @"\" + grdDocumentos.CurrentRow.Cells["NomArchivo"].Value.ToString() + ".ori2";
								if (File.Exists(strFileNameOri)) {
									if (Interaction.MsgBox("El fichero ya existe en la ruta destino, desea sobreescribirlo?", MsgBoxStyle.YesNo | MsgBoxStyle.Critical | MsgBoxStyle.Question, "Atención") == MsgBoxResult.Yes) {
										File.Delete(strFileNameOri);
										File.Copy(strFileName, strFileNameOri);
									}
								}
								else {
									File.Copy(strFileName, strFileNameOri);
								}
							}
							else {
								File.Copy(strFileName, strFileNameOri);
							}
						}
						catch (Exception ex) {
							ProjectData.SetProjectError(ex);
							Interaction.MsgBox("Incidencia copiando imagen localmente: " + ex.Message, MsgBoxStyle.Critical, "Incidencia de aplicacion");
							ProjectData.ClearProjectError();
						}
					}

					proceso = aplicacion_scan;
					// The image path is quoted inside the /convert= argument, so a path with
					// spaces stays one argument.
					proceso_arrancar(ref proceso, true, Digitalización.My.MySettingsProperty.Settings.rutaAplicacionEscaner, "/one /scan \"/convert=" + imagenes_ruta + @"\" + grdDocumentos.CurrentRow.Cells["NomArchivo"].Value.ToString() + "\"");
					aplicacion_scan = proceso;

					fi = new FileInfo(strFileName);
					size = fi.Length;
					// A zero-length image after the scanner exits is deleted, and the backup is
					// copied back under its name minus the last four characters. Example:
					// X.tif.ori becomes X.tif. The backup is then removed and the grid reloaded.
					if (size == 0L) {
						Interaction.MsgBox("No se ha modificado el fichero. Volvemos al original.", MsgBoxStyle.OkOnly, null);
						File.Delete(strFileName);
						strFileName = Strings.Mid(strFileNameOri, 1, Strings.Len(strFileNameOri) - 4);
						File.Copy(strFileNameOri, strFileName);
						File.Delete(strFileNameOri);
						fnc_actualizaGrid(grdDocumentos.CurrentRow.Index);
					}
					grdDocumentos.Focus();
					break;
				case Keys.Return:
					// Return actualiza estado Corregido en tabla documentos
					if (!(grdDocumentos.CurrentRow == null)) {
						// Toggles corregidoDigi: 1 becomes 0, and 0 or NULL becomes 1.
						string strSQL = "UPDATE documentos SET corregidoDigi=case isnull(corregidoDigi,0) WHEN 1 THEN 0 ELSE 1 END where IDdocumento=@iddocumento";
						int filas = -1;
						filas = ejecutarSentencia(strSQL, frmContenedorMDI.oProyecto._obtenerCadenaConexionProyecto, new SqlParameter("@iddocumento", grdDocumentos.CurrentRow.Cells["ID"].Value));
						fnc_actualizaGrid(grdDocumentos.CurrentRow.Index);
					}
					break;
				case Keys.E:
					// modificar
					if (grdDocumentos.CurrentRow == null) break;
					bloquearTodo(false);
					proceso = aplicacion_diseno;
					proceso_arrancar(ref proceso, true, Digitalización.My.MySettingsProperty.Settings.RutaEjecutableRetoque, "\"" + imagenes_ruta + @"\" + grdDocumentos.CurrentRow.Cells["NomArchivo"].Value.ToString() + "\"");
					aplicacion_diseno = proceso;
					break;
				case Keys.R:
					//recortar imagen
					if (grdDocumentos.CurrentRow == null) break;
					// Runs rotar.exe from the program folder on the current image, with no window,
					// and waits for it to finish; the viewer is not redrawn here.
					Process process = new Process();
					System.Diagnostics.ProcessStartInfo startInfo = process.StartInfo;
					startInfo.CreateNoWindow = true;
					startInfo.UseShellExecute = false;
					startInfo.RedirectStandardOutput = true;
					startInfo.WorkingDirectory = Application.StartupPath;
					startInfo.FileName = Application.StartupPath + @"\rotar.exe";
					// The image path is quoted, so a path with spaces stays one argument.
					startInfo.Arguments = " \"" + imagenes_ruta + @"\" + grdDocumentos.CurrentRow.Cells["NomArchivo"].Value.ToString() + "\"";
					process.Start();
					process.WaitForExit();
					process.Dispose();
					break;
				case Keys.NumPad0:
					// Correccion
					if (grdDocumentos.CurrentRow == null) break;
					// Clears the current document's incidence through the settings connection and
					// the project's database name, then reloads.
					clsAccesoDatosDocumento.CorregirIncidencia(dt_documentos.Rows[grdDocumentos.CurrentRow.Index]["ID"].ToString(), Digitalización.My.MySettingsProperty.Settings.cadenaConexion, frmContenedorMDI.oProyecto._NombreBaseDatos);

					fnc_actualizaGrid(grdDocumentos.CurrentRow.Index);
					break;
				case Keys.Multiply:
					// Ampliar imagen
					if (grdDocumentos.CurrentRow != null) {
						string rutaimg = imagenes_ruta + @"\" + grdDocumentos.CurrentRow.Cells["NomArchivo"].Value.ToString();
						if (File.Exists(rutaimg)) {
							// Separators are swapped to the platform's own, so the path also opens
							// outside Windows. Image.FromFile keeps the file open until Dispose,
							// which runs only after the zoom dialog closes.
							Image im = Image.FromFile(rutaimg.Replace('\\', Path.DirectorySeparatorChar));
							frmZoom _frm = new frmZoom(ref im);
							_frm.ShowDialog();
							im.Dispose();
						}
					}
					break;
				case Keys.NumPad4:
					// Eliminar registro
					if (grdDocumentos.CurrentRow == null) break;
					clsAccesoDatosDocumento.EliminarDocumento(frmContenedorMDI.oProyecto._obtenerCadenaConexionProyecto, dt_documentos.Rows[grdDocumentos.CurrentRow.Index]["id_lote"].ToString(), dt_documentos.Rows[grdDocumentos.CurrentRow.Index]["pagina"].ToString());
					fnc_actualizaGrid(grdDocumentos.CurrentRow.Index);
					break;
				case Keys.NumPad5:
					// Cambio dual en gris
					SqlConnection conn = null;
					SqlTransaction transaccion = null;
					try {
						conn = new SqlConnection(frmContenedorMDI.oProyecto._obtenerCadenaConexionProyecto);
						conn.Open();
						transaccion = conn.BeginTransaction();

						// The batch's grises value picks the mode. 1 checks the page against the
						// file number before the dual substitution, 2 alternates between modes "1"
						// and "2" by file number, and any other value is refused.
						string strSql = "SELECT isnull(grises,'0') grises from lotes WHERE idlote=@idlote";
						DataTable _datosImportacion = consultarTabla(strSql, frmContenedorMDI.oProyecto._obtenerCadenaConexionProyecto, new SqlParameter("@idlote", dt_documentos.Rows[grdDocumentos.CurrentRow.Index]["id_lote"]));

						System.Diagnostics.Debug.Print(_datosImportacion.Rows[0][0].ToString());
						if (Conversions.ToDouble(_datosImportacion.Rows[0]["grises"].ToString()) == 1.0) {
							// The file number is five characters from position 4 of the name,
							// since Mid is 1-based. Example: IMG00012.tif gives 00012, that is 12,
							// and the substitution runs only when 12 differs from the row's
							// pagina.
							string numeroArchivo = Conversions.ToString(Conversions.ToInteger(Strings.Mid(grdDocumentos.CurrentRow.Cells["nomarchivo"].Value.ToString(), 4, 5)));
							if (ObjectType.ObjTst(numeroArchivo, grdDocumentos.CurrentRow.Cells["pagina"].Value, false) != 0) {
								fnc_registro_sustituirBNGris(grdDocumentos.CurrentRow);
								fnc_actualizaGrid(grdDocumentos.CurrentRow.Index);
							}
							else {
								Interaction.MsgBox("Verifique que se trata de un lote en modo dual", MsgBoxStyle.OkOnly, null);
							}
						}
						else if (Conversions.ToDouble(_datosImportacion.Rows[0]["grises"].ToString()) == 2.0) {
							// With n as the file number, any n divisible by 3 is refused.
							// Otherwise n mod 3 minus (n+1) mod 3 is positive only when n mod 3 is
							// 2: n=5 gives 2-0 and mode "1", and n=4 gives 1-2 and mode "2".
							if (Conversions.ToInteger(Strings.Mid(grdDocumentos.CurrentRow.Cells["nomarchivo"].Value.ToString(), 4, 5)) % 3 == 0)
								Interaction.MsgBox("No puedes convertir la cara posterior", MsgBoxStyle.OkOnly, null);
							else {
								if (Conversions.ToInteger(Strings.Mid(grdDocumentos.CurrentRow.Cells["nomarchivo"].Value.ToString(), 4, 5)) % 3 - (Conversions.ToInteger(Strings.Mid(grdDocumentos.CurrentRow.Cells["nomarchivo"].Value.ToString(), 4, 5)) + 1) % 3 > 0) {
									ClsOperacionesDigitalizacion.documento_sustitucionBinarioGris(frmContenedorMDI.oProyecto._obtenerCadenaConexionProyecto, frmContenedorMDI.oProyecto._CodigoProyecto, frmContenedorMDI.oLote._idlote, grdDocumentos.CurrentRow.Cells["pagina"].Value.ToString(), imagenes_ruta, grdDocumentos.CurrentRow.Cells["NomArchivo"].Value.ToString(), "1");
									fnc_actualizaGrid(grdDocumentos.CurrentRow.Index);
								}
								else {
									ClsOperacionesDigitalizacion.documento_sustitucionBinarioGris(frmContenedorMDI.oProyecto._obtenerCadenaConexionProyecto, frmContenedorMDI.oProyecto._CodigoProyecto, frmContenedorMDI.oLote._idlote, grdDocumentos.CurrentRow.Cells["pagina"].Value.ToString(), imagenes_ruta, grdDocumentos.CurrentRow.Cells["NomArchivo"].Value.ToString(), "2");
									fnc_actualizaGrid(grdDocumentos.CurrentRow.Index);
								}
							}
						}
						else {
							Interaction.MsgBox("No es lote en gris", MsgBoxStyle.OkOnly, null);
						}
					}
					catch (SqlException sqlError) {
						ProjectData.SetProjectError(sqlError);
						System.Windows.Forms.MessageBox.Show(sqlError.Message);
						// If the connection failed before BeginTransaction, there is nothing to
						// roll back.
						if (transaccion != null) transaccion.Rollback();
						ProjectData.ClearProjectError();
					}
					catch (Exception ex) {
						ProjectData.SetProjectError(ex);
						System.Windows.Forms.MessageBox.Show(ex.Message);
						if (transaccion != null) transaccion.Rollback();
						System.Windows.Forms.MessageBox.Show("Error al cerrar el lote. " + ex.Message);
						ProjectData.ClearProjectError();
					}
					finally {
						if (conn.State == ConnectionState.Open)
							conn.Close();
					}
					break;
				// Add and Subtract rotate the displayed image right and left and save it over the
				// file.
				case Keys.Add:
					//rotar imagen derecha 180
					if ((grdDocumentos.CurrentRow != null))
						imagen_rota();

					break;
				case Keys.Subtract:
					//rotar imagen izquierda 180
					if ((grdDocumentos.CurrentRow != null))
						imagen_contrarota();

					break;
				case Keys.F:
					if (grdDocumentos.CurrentRow != null) {
						// Opens the FIP editor for the row's hospital and NHC, then reloads so the
						// name columns show any edits.
						frmEdicionFip _frm = new frmEdicionFip(Conversions.ToString(grdDocumentos.CurrentRow.Cells["Hospital"].Value), Conversions.ToString(grdDocumentos.CurrentRow.Cells["NHC"].Value));
						_frm.ShowDialog();
						fnc_actualizaGrid(grdDocumentos.CurrentRow.Index);
					}
					break;
				default:
					if (grdDocumentos.CurrentRow != null) {
						// Any other key is passed as its key code, together with the incidence key
						// table. The grid reloads whatever ok is returned.
						bool ok = clsAccesoDatosDocumento.MarcarIndidenciaDocumento(((int)e.KeyCode), dt_documentos.Rows[grdDocumentos.CurrentRow.Index]["ID"].ToString(), teclas_marcarIncidencias, Digitalización.My.MySettingsProperty.Settings.cadenaConexion, incidencias_tipo, frmContenedorMDI.oProyecto._NombreBaseDatos);
						fnc_actualizaGrid(grdDocumentos.CurrentRow.Index);
					}
					break;
			}
		}

		/// <summary>
		/// Moves through the flagged-document list and selects the matching grid row. It then
		/// always shows the current row's image and fills the NHC box, even when indice_mover
		/// returns false. Resetting ProgressBar1 restarts the crop profile sequence for each
		/// document.
		/// </summary>
		public void moverRegistro(int direccion)
		{
			ProgressBar1.Value = 0;
			if (grdDocumentos.CurrentRow != null) {
				if (documentos_incidencia.indice_mover(direccion)) {
					if (direccion == -1) {
						// For -1 the grid row was chosen directly, by a mouse click or at startup.
						// If that row is flagged, the list index moves to its record, so later
						// moves continue from there.
						if (Operators.CompareString(grdDocumentos.CurrentRow.Cells["Incidencia"].Value.ToString(), "1", false) == 0) {
							List<DataRow> r = documentos_incidencia.registro_buscaID(grdDocumentos.CurrentRow.Cells["ID"].Value.ToString());
							if (r.Count > 0) {
								DataRow registro = r[0];
								int indice = documentos_incidencia.indice_busca(ref registro);
								// indice_busca takes the row by ref, so the row it may replace is
								// written back into the list.
								r[0] = registro;
								if (indice >= 0) {
									documentos_incidencia.indice_situa(indice);
								}
							}
						}
					}
					else {
						// Other directions select the first grid row whose ID equals the list's
						// current ID, skipping rows whose ID_incidencia is "2". Where the join
						// produced duplicate rows, the first one wins.
						var r = from grid in grdDocumentos.Rows.Cast<DataGridViewRow>() where !(Operators.CompareString(grid.Cells["ID_incidencia"].Value.ToString(), "2", false) == 0) & !(Operators.CompareString(grid.Cells["ID"].Value.ToString(), documentos_incidencia.indice_campo("ID"), false) != 0) select grid;
						if (r.ToList().Count > 0) {
							this.grdDocumentos.CurrentCell = r.ToList()[0].Cells[0];
						}
					}
				}
				imagen_muestra(imagenes_ruta + @"\" + grdDocumentos.CurrentRow.Cells["NomArchivo"].Value.ToString());
				fnc_rellenaPanelDatosCodigoBarras();
			}
		}

		private void grdDocumentos_MouseClick(object sender, MouseEventArgs e)
		{
			moverRegistro(-1);
		}

		/// <summary>
		/// Loads ruta into the viewer, then fits and redraws it. A missing file shows a message and
		/// clears the viewer instead of throwing.
		/// </summary>
		public void imagen_muestra(string ruta)
		{
			try {
				if (System.IO.File.Exists(ruta)) {
					PictureBox1.ClearDisplay();
					PictureBox1.Image = "";
					PictureBox1.Image = ruta;
					PictureBox1.FitTo(0);
					PictureBox1.Display();
					PictureBox1.Refresh();
				}
				else {
					MessageBox.Show("No se ha encontrado la imagen en la ruta solicitada ");
					PictureBox1.ClearDisplay();
				}
			}
			catch (Exception ex) {
				ProjectData.SetProjectError(ex);
				Interaction.MsgBox(ex.Message, MsgBoxStyle.Critical, "Incidencia de aplicacion");
				ProjectData.ClearProjectError();
			}
		}

		/// <summary>
		/// Rotates the displayed image left and saves it over the file. If the database accepts the
		/// girado update, it marks girado and Corregida "1" in dt_documentos without reloading the
		/// grid. The returned flag is false on every path.
		/// </summary>
		public bool imagen_contrarota()
		{
			bool imagen_rota = false;
			try {
				PictureBox1.RotateLeft();
				PictureBox1.Save();
				PictureBox1.FitTo(0);

				if (clsAccesoDatosDocumento.AtualizarEstadoDocumentoGirado(Conversions.ToInteger(dt_documentos.Rows[grdDocumentos.CurrentRow.Index]["ID"].ToString()), frmContenedorMDI.oUsuario._login, Digitalización.My.MySettingsProperty.Settings.cadenaConexion, frmContenedorMDI.oProyecto._NombreBaseDatos)) {
					dt_documentos.Rows[grdDocumentos.CurrentRow.Index]["girado"] = "1";
					dt_documentos.Rows[grdDocumentos.CurrentRow.Index]["Corregida"] = "1";
				}
			}
			catch (Exception ex) {
				ProjectData.SetProjectError(ex);
				Interaction.MsgBox(ex.Message, MsgBoxStyle.Critical, "Incidencia de aplicacion");
				ProjectData.ClearProjectError();
			}

			return imagen_rota;
		}

		/// <summary>
		/// Same steps as imagen_contrarota, but rotates right.
		/// </summary>
		public bool imagen_rota()
		{
			bool imagen_rota = false;
			try {
				PictureBox1.RotateRight();
				PictureBox1.Save();
				PictureBox1.FitTo(0);

				if (clsAccesoDatosDocumento.AtualizarEstadoDocumentoGirado(Conversions.ToInteger(dt_documentos.Rows[grdDocumentos.CurrentRow.Index]["ID"].ToString()), frmContenedorMDI.oUsuario._login, Digitalización.My.MySettingsProperty.Settings.cadenaConexion, frmContenedorMDI.oProyecto._NombreBaseDatos)) {
					dt_documentos.Rows[grdDocumentos.CurrentRow.Index]["girado"] = "1";
					dt_documentos.Rows[grdDocumentos.CurrentRow.Index]["Corregida"] = "1";
				}
			}
			catch (Exception ex) {
				ProjectData.SetProjectError(ex);
				Interaction.MsgBox(ex.Message, MsgBoxStyle.Critical, "Incidencia de aplicacion");
				ProjectData.ClearProjectError();
			}
			return imagen_rota;
		}

		/// <summary>
		/// Enables the NHC panel when there is a current row and copies that row's NHC into txtNHC.
		/// A null NHC gives an empty box, since DBNull converts to an empty string.
		/// </summary>
		public void fnc_rellenaPanelDatosCodigoBarras()
		{
			if (grdDocumentos.RowCount > 0) {
				if (grdDocumentos.CurrentRow != null) {
					pnl_registro.Enabled = true;
				}
				else {
					pnl_registro.Enabled = false;
				}

				try {
					txtNHC.Text = grdDocumentos.CurrentRow.Cells["NHC"].Value.ToString();
				}
				catch (Exception ex) {
					ProjectData.SetProjectError(ex);
					MessageBox.Show("Falta alguno de los campos de indización.");
					ProjectData.ClearProjectError();
				}
			}
			else {
				pnl_registro.Enabled = false;
			}
		}

		private void CtrlModificarPanelClick(object sender, EventArgs e)
		{
		}
		/// <summary>
		/// Clears the global batch and asks for a new project and batch. If either is not chosen,
		/// it exits the UI thread; otherwise it opens a new maximized correction form in the MDI
		/// parent before closing this one.
		/// </summary>
		private void cmdCerrarlote_click(object sender, EventArgs e)
		{
			try {
				frmContenedorMDI.oLote = null;
				frmSeleccionProyecto frmSeleccion = new frmSeleccionProyecto();
				frmSeleccion.ShowDialog();
				if (frmContenedorMDI.oLote == null | frmContenedorMDI.oProyecto == null) {
					Application.ExitThread();
				}
				else {
					frmCorreccion frm = new frmCorreccion();
					frm.Text = frmContenedorMDI.oProyecto._CodigoProyecto + " :: " + frmContenedorMDI.oProyecto._nombreProyecto + " Usuario: " + frmContenedorMDI.oUsuario._nombre;
					frm.MdiParent = Digitalización.My.MyProject.Forms.frmContenedorMDI;
					frm.WindowState = FormWindowState.Maximized;
					frm.Show();
					this.Close();
				}
			}
			catch (Exception ex) {
				ProjectData.SetProjectError(ex);
				MessageBox.Show(ex.Message);
				ProjectData.ClearProjectError();
			}
		}

		/// <summary>
		/// this is copied to a local because this cannot be passed by ref. After the insertion
		/// dialog, the grid reloads at the current row if there is one.
		/// </summary>
		public void fnc_registro_anadir(frmInsercionDocumento.tipoInsercion tipo)
		{
			frmCorreccion formulario = this;
			frmInsercionDocumento _frmInsert = new frmInsercionDocumento(ref formulario, tipo);
			_frmInsert.ShowDialog();
			if ((grdDocumentos.CurrentRow != null))
				fnc_actualizaGrid(grdDocumentos.CurrentRow.Index);
			else {
				fnc_actualizaGrid();
			}
		}

		/// <summary>
		/// Checks images from row pagina onward. The first row whose file is missing is selected
		/// and shown, and its index is returned; -1 means every image is present, and -2 means the
		/// start index is out of range. Example: with 5 rows, start 2 and row 3's file missing, it
		/// returns 3. The parameters shadow the fields with the same names.
		/// </summary>
		public int fnc_imagenes_comprueba(ref DataTable dt_documentos, string imagenes_ruta, int pagina = 0)
		{
			if (pagina <= dt_documentos.Rows.Count - 1 & pagina >= 0) {
				int x;
				int loopTo = dt_documentos.Rows.Count - 1;
				for (x = pagina; x <= loopTo; x++) {
					if (!File.Exists(imagenes_ruta + @"\" + dt_documentos.AsEnumerable().ElementAtOrDefault(x)["NomArchivo"].ToString())) {
						grdDocumentos.CurrentCell = grdDocumentos[0, x];
						imagen_muestra(imagenes_ruta + @"\" + grdDocumentos.CurrentRow.Cells["NomArchivo"].Value.ToString());
						return x;
					}
				}
			}
			else {
				return -2;
			}
			return -1;
		}
		private void cmdAnyadir_Click(object sender, EventArgs e)
		{
			if ((grdDocumentos.CurrentRow != null)) {
				// Only rows from the current one to the end are checked before the insertion
				// dialog opens; if an image is missing, its row index is shown instead.
				int respuesta = fnc_imagenes_comprueba(ref dt_documentos, imagenes_ruta, grdDocumentos.CurrentRow.Index);
				if (respuesta == -1) {
					fnc_registro_anadir(frmInsercionDocumento.tipoInsercion.Documento);
				}
				else {
					MessageBox.Show("Hay documentos sin imagenes asociadas." + Conversions.ToString(respuesta), "Alerta");
				}
			}
		}
		public void fnc_registro_mover()
		{
			string respuesta = Interaction.InputBox("Seleccione la página donde desea mover el documento seleccionado", "Mover documento", "", -1, -1);
			if (Operators.CompareString(respuesta, "", false) == 0) {
				Interaction.MsgBox("Selecciono cancelar", MsgBoxStyle.OkOnly, null);
			}
			else {
				Interaction.MsgBox(respuesta, MsgBoxStyle.OkOnly, null);
			}
		}
		public void fnc_registro_eliminar()
		{
			// After confirmation, the rows with a higher page than the current one, sorted by
			// page, go to documento_eliminacion with the progress bar. The reload keeps the index
			// unless the deleted row was the last, in which case it goes to row 0.
			MsgBoxResult respuesta = Interaction.MsgBox("Desea realmente eliminar el documento?", MsgBoxStyle.YesNo | MsgBoxStyle.Critical | MsgBoxStyle.Question, "Atención");
			if (respuesta == MsgBoxResult.Yes) {
				if ((grdDocumentos.CurrentRow != null)) {
					EnumerableRowCollection<DataRow> documentos = from documento in dt_documentos.AsEnumerable() where Conversions.ToInteger(documento["pagina"]) > Conversions.ToDouble(grdDocumentos.CurrentRow.Cells["pagina"].Value.ToString()) select documento;
					List<DataRow> _documentos = (from documento in documentos orderby Conversions.ToInteger(documento["pagina"]) select documento).ToList();
					System.Windows.Forms.ProgressBar barraProgreso = pgOperaciones;
					LibreriaCadenaProduccion.Entidades.ClsOperacionesDigitalizacion.documento_eliminacion(frmContenedorMDI.oProyecto._obtenerCadenaConexionProyecto, frmContenedorMDI.oProyecto._NombreBaseDatos, ref barraProgreso, frmContenedorMDI.oProyecto._CodigoProyecto, frmContenedorMDI.oLote._idlote, grdDocumentos.CurrentRow.Cells["pagina"].Value.ToString(), imagenes_ruta, ref _documentos);
					// The bar is passed by ref through a local, because a property cannot be
					// passed by ref; assigning it back runs the property setter.
					pgOperaciones = barraProgreso;
					if (grdDocumentos.CurrentRow.Index < grdDocumentos.RowCount - 1)
						fnc_actualizaGrid(grdDocumentos.CurrentRow.Index);
					else {
						fnc_actualizaGrid();
					}
				}
			}
		}

		public void fnc_registro_sustituir()
		{
			LibreriaCadenaProduccion.Entidades.ClsOperacionesDigitalizacion.documento_sustitucion(Digitalización.My.MySettingsProperty.Settings.cadenaConexion, frmContenedorMDI.oProyecto._CodigoProyecto, frmContenedorMDI.oLote._nombreCompleto, this.grdDocumentos.CurrentRow.Cells["NomArchivo"].Value.ToString(), imagenes_ruta);
		}
		public void fnc_registro_sustituirEnLoteGris()
		{
			LibreriaCadenaProduccion.Entidades.ClsOperacionesDigitalizacion.documento_sustitucion(Digitalización.My.MySettingsProperty.Settings.cadenaConexion, frmContenedorMDI.oProyecto._CodigoProyecto, frmContenedorMDI.oLote._nombreCompleto, this.grdDocumentos.CurrentRow.Cells["NomArchivo"].Value.ToString(), imagenes_ruta);
		}
		public void fnc_registro_sustituirBNGris(DataGridViewRow row)
		{
			LibreriaCadenaProduccion.Entidades.ClsOperacionesDigitalizacion.documento_sustitucionBinarioGrisPanasonic(frmContenedorMDI.oProyecto._obtenerCadenaConexionProyecto, frmContenedorMDI.oProyecto._CodigoProyecto, frmContenedorMDI.oLote._idlote, this.grdDocumentos.CurrentRow.Cells["pagina"].Value.ToString(), imagenes_ruta, this.grdDocumentos.CurrentRow.Cells["NomArchivo"].Value.ToString());
		}
		/// <summary>
		/// false disables the grid, the NHC panel, the document, batch and image groups, and the
		/// viewer while an external program runs; cerrado passes true.
		/// </summary>
		public void bloquearTodo(bool aceptar)
		{
			grdDocumentos.Enabled = aceptar;
			pnl_registro.Enabled = aceptar;
			GroupBox1.Enabled = aceptar;
			GroupBox2.Enabled = aceptar;
			GroupBox4.Enabled = aceptar;
			PictureBox2.Enabled = aceptar;
		}
		/// <summary>
		/// Performs the same deletion as the Delete key, triggered from the button.
		/// </summary>
		private void cmbEliminar_Click(object sender, EventArgs e)
		{
			//Eliminar registro
			LibreriaCadenaProduccion.Datos.Produccion.cadenaproduccion.clsAccesoDatosDocumento.EliminarDocumento(frmContenedorMDI.oProyecto._obtenerCadenaConexionProyecto, dt_documentos.Rows[grdDocumentos.CurrentRow.Index]["id_lote"].ToString(), dt_documentos.Rows[grdDocumentos.CurrentRow.Index]["pagina"].ToString());
			fnc_actualizaGrid(grdDocumentos.CurrentRow.Index);
		}

		private void cmdSustituir_Click(object sender, EventArgs e)
		{
			string strSql = "SELECT isnull(grises,'0') grises from lotes WHERE idlote=@idlote";
			DataTable _datosImportacion = consultarTabla(strSql, frmContenedorMDI.oProyecto._obtenerCadenaConexionProyecto, new SqlParameter("@idlote", frmContenedorMDI.oLote._idlote));
			System.Diagnostics.Debug.Print(_datosImportacion.Rows[0][0].ToString());
			// grises 1 chooses the gray-batch variant, and the image is redisplayed afterwards.
			if (Conversions.ToDouble(_datosImportacion.Rows[0]["grises"].ToString()) == 1.0) {
				fnc_registro_sustituirEnLoteGris();
			}
			else {
				fnc_registro_sustituir();
			}
			imagen_muestra(imagenes_ruta + @"\" + grdDocumentos.CurrentRow.Cells["NomArchivo"].Value.ToString());
		}

		private void btnSig_Click(object sender, EventArgs e)
		{
			moverRegistro(1);
		}

		private void btnAnt_Click(object sender, EventArgs e)
		{
			moverRegistro(0);
		}

		/// <summary>
		/// A type must be chosen first. Its value is written to the batch's dat column as a
		/// separate statement, before CerrarLoteCorreccionDIGI runs. A zero result leaves the form
		/// open with dat already written; a nonzero result clears the global project, batch and
		/// document and closes the form.
		/// </summary>
		private void CtrlCerrarlote_eClick(object sender, EventArgs e)
		{
			DataTable tblDocumentosIncidencias = null;
			DataTable tblDocumentos = null;
			DataTable tblIncidenciasDigi = null;
			DataTable tblDocumentos_incidencias = null;

			try {
				if (!Tipo1.Checked && !Tipo2.Checked) {
					MessageBox.Show("Has de establecer el tipo de lote");
					return;
				}

				string strSQL;
				if (Tipo1.Checked)
				{
					// The database name is concatenated, and the statement runs on the settings
					// connection, while the close call uses the project connection.
					strSQL = "UPDATE " + frmContenedorMDI.oProyecto._NombreBaseDatos + ".dbo.lotes SET DAT='Historias' where idlote=@idlote";
					int filas = -1;
					filas = ejecutarSentencia(strSQL, Digitalización.My.MySettingsProperty.Settings.cadenaConexion, new SqlParameter("@idlote", frmContenedorMDI.oLote._idlote));
				}
				else if (Tipo2.Checked)
				{
					strSQL = "UPDATE " + frmContenedorMDI.oProyecto._NombreBaseDatos + ".dbo.lotes SET DAT='Diario' where idlote=@idlote";
					int filas = -1;
					filas = ejecutarSentencia(strSQL, Digitalización.My.MySettingsProperty.Settings.cadenaConexion, new SqlParameter("@idlote", frmContenedorMDI.oLote._idlote));
				}
				else
				{
					Interaction.MsgBox("Has de indicar que tipo de lote es antes de poder cerrarlo.", MsgBoxStyle.OkOnly, null);
					return;
				}

				if (clsAccesoDatosLote.CerrarLoteCorreccionDIGI(frmContenedorMDI.oUsuario._login, frmContenedorMDI.oLote._idlote, frmContenedorMDI.oProyecto._obtenerCadenaConexionProyecto) != 0)
				{
					MessageBox.Show("El lote se ha cerrado correctamente");
					frmContenedorMDI.oDocumento = null;
					frmContenedorMDI.oFuncionAplicacion = frmContenedorMDI.Accion.INICIAL;
					frmContenedorMDI.oLote = null;
					frmContenedorMDI.oProyecto = null;
					frmContenedorMDI.numeroHojaMaxima = 0;
					Close();
				}
			}
			catch (Exception ex) {
				ProjectData.SetProjectError(ex);
				MessageBox.Show(ex.Message);
				ProjectData.ClearProjectError();
			}
		}

		public delegate void e_cambia_textoEventHandler(string texto);

		private void PictureBox1_MouseUpEvent(object sender, AxImgeditLibCtl._DImgEditEvents_MouseUpEvent e)
		{
			// Button 1 (left) zooms to the drawn rectangle and then clears it; button 2 (right)
			// fits the whole image again.
			if (e.button == 1) {
				PictureBox1.ZoomToSelection();
				PictureBox1.DrawSelectionRect(0, 0, 0, 0);
			}
			else if (e.button == 2) {
				PictureBox1.FitTo(0);
				PictureBox1.Display();
			}
		}

		private void Button1_Click(object sender, EventArgs e)
		{
			// Mover un documento
			string respuesta = Interaction.InputBox("Reasigne el nuevo numero de pagina al documento seleccionado", "Mover documento seleccionado", "", -1, -1);
			if (Operators.CompareString(respuesta, "", false) != 0) {
				if (Versioned.IsNumeric(respuesta)) {
				}
				else {
					Interaction.MsgBox("El valor introducido no es un valor numerico correcto", MsgBoxStyle.Critical, "Incidencia de aplicación");
				}
			}
			else {
				Interaction.MsgBox("Debe de escribir un nuevo numero de página para el documento", MsgBoxStyle.Critical, "Incidencia de aplicación");
			}
		}

		private void CtrlModificarRango_click(object sender, EventArgs e)
		{
			// Opens the range dialog with the current page and batch id, then reloads.
			frmModificarRango oModificarRango = new frmModificarRango(Conversions.ToInteger(dt_documentos.Rows[grdDocumentos.CurrentRow.Index]["pagina"]), Conversions.ToInteger(dt_documentos.Rows[grdDocumentos.CurrentRow.Index]["id_lote"]));
			oModificarRango.ShowDialog();
			if (grdDocumentos.CurrentRow != null) {
				fnc_actualizaGrid(grdDocumentos.CurrentRow.Index);
			}
			else {
				fnc_actualizaGrid();
			}
		}

		private void pnl_registro_Enter(object sender, EventArgs e)
		{
		}

		private void CtrlBotonPequenyo2_Load(object sender, EventArgs e)
		{
		}

		private void CtrlModificar_click(object sender, EventArgs e)
		{
			// Column 13 (ID) is taken as the document id by position, in the query's column order.
			// Reordering the SELECT changes which value is updated.
			Interaction.MsgBox(grdDocumentos.SelectedRows[0].Cells[13].Value, MsgBoxStyle.OkOnly, null);
			string borradoAlFinal = "";
			bool correcto = true;
			long numeroHistoria;
			// The NHC must be non-empty and parse as a long; otherwise an error is shown and
			// nothing is updated.
			if (Operators.CompareString(txtNHC.Text, "", false) == 0) {
				correcto = false;
			}
			else if (!long.TryParse(txtNHC.Text, out numeroHistoria)) {
				correcto = false;
			}

			if (!correcto) {
				System.Windows.Forms.MessageBox.Show("Error faltan campos por cumplimentar : " + borradoAlFinal);
			}
			else {
				string strSQL = "update documentos set numhistoria = @numhistoria where iddocumento = @iddocumento";
				int filas = 0;
				// With MultiSelect off and full-row selection, SelectedRows[0] is the current row.
				filas = ejecutarSentencia(strSQL, frmContenedorMDI.oProyecto._obtenerCadenaConexionProyecto, new SqlParameter("@numhistoria", long.Parse(txtNHC.Text)), new SqlParameter("@iddocumento", grdDocumentos.SelectedRows[0].Cells[13].Value));
				fnc_actualizaGrid(grdDocumentos.CurrentRow.Index);
			}
		}

		/// <summary>
		/// The params value picks the nconvert crop profile "0" to "3". Any other value leaves
		/// FileName empty, so Start throws and the error is shown. The returned string is
		/// always null.
		/// </summary>
		public static string SentenciaRecortarImagen(string nomarchivo, string @params)
		{
			string SentenciaRecortarImagen = default;
			Process process = new Process();
			if (Operators.CompareString(@params, "0", false) == 0) {
				// Eliminar vuelta blanco arriba y blanco abajo
				System.Diagnostics.ProcessStartInfo startInfo = process.StartInfo;
				startInfo.CreateNoWindow = true;
				startInfo.UseShellExecute = false;
				startInfo.RedirectStandardOutput = true;
				startInfo.WorkingDirectory = Application.StartupPath;
				startInfo.FileName = Application.StartupPath + @"\nconvert.exe";
				startInfo.Arguments = " -overwrite -out tiff -autocrop 40 0 0 0 \"" + nomarchivo + "\"";
			}
			else if (Operators.CompareString(@params, "1", false) == 0) {
				// Eliminar vuelta blanco arriba 
				System.Diagnostics.ProcessStartInfo startInfo = process.StartInfo;
				startInfo.CreateNoWindow = true;
				startInfo.UseShellExecute = false;
				startInfo.RedirectStandardOutput = true;
				startInfo.WorkingDirectory = Application.StartupPath;
				startInfo.FileName = Application.StartupPath + @"\nconvert.exe";
				startInfo.Arguments = " -overwrite -out tiff -autocrop 100 0 0 0 \"" + nomarchivo + "\"";
			}
			else if (Operators.CompareString(@params, "2", false) == 0) {
				// hacer margenes
				System.Diagnostics.ProcessStartInfo startInfo = process.StartInfo;
				startInfo.CreateNoWindow = true;
				startInfo.UseShellExecute = false;
				startInfo.RedirectStandardOutput = true;
				startInfo.WorkingDirectory = Application.StartupPath;
				startInfo.FileName = Application.StartupPath + @"\nconvert.exe";
				startInfo.Arguments = " -overwrite -out tiff -canvas 99%% 99%% center -autocrop 100 0 0 0 -canvas 101%% 101%% center \"" + nomarchivo + "\"";
			}
			else if (Operators.CompareString(@params, "3", false) == 0) {
				System.Diagnostics.ProcessStartInfo startInfo = process.StartInfo;
				startInfo.CreateNoWindow = true;
				startInfo.UseShellExecute = false;
				startInfo.RedirectStandardOutput = true;
				startInfo.WorkingDirectory = Application.StartupPath;
				startInfo.FileName = Application.StartupPath + @"\nconvert.exe";
				startInfo.Arguments = " -overwrite -out tiff -canvas 99%% 99%% center -autocrop 100 255 255 255 -autocrop 100 0 0 0 \"" + nomarchivo + "\"";
			}
			try {
				process.Start();
				// Waits at most 50 seconds, then continues and disposes its handle without ending
				// nconvert.
				process.WaitForExit(50000);
			}
			catch (ExecutionEngineException ex) {
				ProjectData.SetProjectError(ex);
				// ExecutionEngineException is only written to debug output; every other error is
				// shown in a message.
				System.Diagnostics.Debug.Print("Error, no se ha podido reconocer el fichero en el destino.\r" + ex.Message);
				ProjectData.ClearProjectError();
			}
			catch (Exception ex) {
				ProjectData.SetProjectError(ex);
				System.Windows.Forms.MessageBox.Show("Error, no se ha podido reconocer el fichero en el destino.\r" + ex.Message);
				ProjectData.ClearProjectError();
			}
			process.Dispose();
			return SentenciaRecortarImagen;
		}

		private void CtrlRecorte_click(object sender, EventArgs e)
		{
			// The counter is increased before it is read, so this click never chooses profile 0.
			if (ProgressBar1.Value < ProgressBar1.Maximum)
				ProgressBar1.Increment(1);
			frmCorreccion.SentenciaRecortarImagen(imagenes_ruta + @"\" + grdDocumentos.CurrentRow.Cells["NomArchivo"].Value.ToString(), Conversions.ToString(ProgressBar1.Value));
			// Redraws the viewer after nconvert has overwritten the file.
			PictureBox1.ClearDisplay();
			PictureBox1.FitTo(0);
			PictureBox1.Display();
			PictureBox1.Refresh();
		}
		/// <summary>
		/// Fill opens and closes the connection itself. A SqlParameter can belong to only one
		/// command, so callers create new instances for each call.
		/// </summary>
		internal static DataTable consultarTabla(string sentencia, string cadenaConexion, params SqlParameter[] parametros)
		{
			DataTable tabla = new DataTable();
			using (SqlConnection conexion = new SqlConnection(cadenaConexion))
			using (SqlCommand comando = new SqlCommand(sentencia, conexion))
			using (SqlDataAdapter adaptador = new SqlDataAdapter(comando)) {
				comando.Parameters.AddRange(parametros);
				adaptador.Fill(tabla);
			}
			return tabla;
		}

		/// <summary>
		/// Opens the connection, runs the statement and returns the number of affected rows; the
		/// using blocks close the connection even when the statement throws.
		/// </summary>
		internal static int ejecutarSentencia(string sentencia, string cadenaConexion, params SqlParameter[] parametros)
		{
			using (SqlConnection conexion = new SqlConnection(cadenaConexion))
			using (SqlCommand comando = new SqlCommand(sentencia, conexion)) {
				comando.Parameters.AddRange(parametros);
				conexion.Open();
				return comando.ExecuteNonQuery();
			}
		}
		private string imagen_ruta_actual;
		/// <summary>
		/// Path of the placeholder TIFF, set in the constructor and loaded into the viewer by
		/// inicializarDatos.
		/// </summary>
		private string tmpTemporal;
	}
}
