/*
 * Sets up a shared test environment for the Windows Forms digitization program. A static
 * constructor clears the temporary working folders, runs a shell script that places files there,
 * registers the test project row and seeds incident types once. It also sets a test user. Each
 * test then creates a fresh batch with NuevoLote, which writes TIFF pages, document rows and the
 * program's current project and batch. Tests drive forms by invoking protected keyboard, mouse and
 * click handlers through reflection, while Dialogos answers modal windows from a timer. Test
 * parallelization is off because everything shares the working folder, the database and the
 * program's static state.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Diagnostics;
using System.Threading;
using System.Windows.Forms;
using Digitalización;
using LibreriaCadenaProduccion.Entidades;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Digitalizacion.Tests
{
    /// <summary>
    /// Datos de prueba en el sustituto de SQL Server (arrancado con db/general.sql y db/proyecto.sql):
    /// un proyecto de pruebas y, por prueba, un lote nuevo con sus paginas e imagenes.
    /// </summary>
    internal static class Entorno
    {
        /// <summary>
        /// Project code used for the row inserted into proyectos and to pick the project in the
        /// selection dialog.
        /// </summary>
        public const string Proyecto = "PRUEBAS";
        /// <summary>
        /// Catalog stored in the project row; CadenaProyecto switches to it, so every helper query
        /// runs there.
        /// </summary>
        public const string BaseDatos = "Pruebas";
        /// <summary>
        /// Working root under the system temp path; images, import files and downloads all live
        /// below it.
        /// </summary>
        public static readonly string Carpeta = Path.Combine(Path.GetTempPath(), "digitalizacion-pruebas");

        static Entorno()
        {
            // Only these three subfolders are removed, so leftovers from an earlier run can't
            // collide with new batch folders, while anything else under Carpeta stays.
            foreach (string anterior in new[] { "imagenes", "importacion", "descargas" })
                if (Directory.Exists(Path.Combine(Carpeta, anterior)))
                    Directory.Delete(Path.Combine(Carpeta, anterior), true);
            // Only descargas is recreated here; NuevoLote creates the imagenes and importacion
            // subfolders through CreateDirectory, which also creates missing parents.
            Directory.CreateDirectory(Path.Combine(Carpeta, "descargas"));
            // Relative paths used by the program resolve under the temp folder from here on.
            Directory.SetCurrentDirectory(Carpeta);
            // Both paths are double-quoted so spaces survive bash word splitting, and WaitForExit
            // makes the script finish before the database setup.
            using (var colocar = System.Diagnostics.Process.Start("bash", "\"" + RutaRaiz("stubs", "herramientas", "colocar.sh") + "\" \"" + Carpeta + "\""))
                colocar.WaitForExit();
            // Delete-then-insert keeps exactly one row for the test project across runs; its image
            // and import paths point at the folders cleared above.
            Ejecutar("DELETE FROM proyectos WHERE CodigoProyecto = @codigo; INSERT INTO proyectos (CodigoProyecto, NombreProyecto, NombreBaseDatos, RutaImagenes, RutaImportacion) VALUES (@codigo, 'Proyecto de pruebas', @bd, @imagenes, @importacion)",
                new SqlParameter("@codigo", Proyecto), new SqlParameter("@bd", BaseDatos), new SqlParameter("@imagenes", Path.Combine(Carpeta, "imagenes")), new SqlParameter("@importacion", Path.Combine(Carpeta, "importacion")));
            // Incident types are seeded only when the table is empty, so repeated runs don't
            // duplicate them.
            if (Valor("SELECT count(*) FROM tiposincidencias") == 0)
                Ejecutar(File.ReadAllText(RutaRaiz("stubs", "muestra", "muestra.sql")).Split(new[] { "\nGO" }, StringSplitOptions.None).First(s => s.Contains("tiposincidencias")).Trim());
            // The main form's static user is filled so that forms reading the current user find
            // one.
            frmContenedorMDI.oUsuario = new ClsUsuario("prueba", "prueba", "Usuario de prueba");
        }

        public static string CadenaGeneral
        {
            // Read from the program's own settings, so the tests reach the same server as the
            // program.
            get { return Digitalización.My.MySettings.Default.cadenaConexion; }
        }

        public static string CadenaProyecto
        {
            // Same server and credentials, with only the initial catalog replaced by BaseDatos.
            get { return new SqlConnectionStringBuilder(CadenaGeneral) { InitialCatalog = BaseDatos }.ConnectionString; }
        }

        public static string RutaRaiz(params string[] partes)
        {
            return Repositorio.Ruta(partes);
        }

        public static int Ejecutar(string sql, params SqlParameter[] parametros)
        {
            // Each call opens and disposes its own connection, so no transaction or session state
            // carries over between calls.
            using (var conexion = new SqlConnection(CadenaProyecto))
            using (var comando = new SqlCommand(sql, conexion))
            {
                comando.Parameters.AddRange(parametros);
                conexion.Open();
                return comando.ExecuteNonQuery();
            }
        }

        public static DataTable Consultar(string sql, params SqlParameter[] parametros)
        {
            var tabla = new DataTable();
            using (var conexion = new SqlConnection(CadenaProyecto))
            using (var adaptador = new SqlDataAdapter(sql, conexion))
            {
                adaptador.SelectCommand.Parameters.AddRange(parametros);
                // Fill opens and closes the connection itself, which is why no explicit Open is
                // needed.
                adaptador.Fill(tabla);
            }
            return tabla;
        }

        public static int Valor(string sql, params SqlParameter[] parametros)
        {
            // First column of the first row as an int; an empty result throws on Rows[0], and a
            // DBNull fails the conversion.
            return Convert.ToInt32(Consultar(sql, parametros).Rows[0][0]);
        }

        /// <summary>
        /// Un lote nuevo, aun sin tipo (DAT), de <paramref name="paginas"/> paginas IMG0000n.tif con historia 1001,
        /// copiadas tambien a su carpeta de importacion, y lo deja como lote actual.
        /// </summary>
        public static Lote NuevoLote(int paginas)
        {
            // Ids are chosen here as max plus one, or 1 on an empty table: with batches 1 to 7 the
            // new one is 8, named LOTE0008.
            var lote = new Lote(Valor("SELECT isnull(max(idlote), 0) + 1 FROM lotes"));
            Directory.CreateDirectory(lote.Carpeta);
            Directory.CreateDirectory(lote.CarpetaImportacion);
            // Every new batch starts in state 'Escaneado' with grises 0.
            Ejecutar("INSERT INTO lotes (idlote, nombreCompleto, estado, grises) VALUES (@idlote, @nombre, 'Escaneado', 0)", new SqlParameter("@idlote", lote.Id), new SqlParameter("@nombre", lote.Nombre));
            for (int pagina = 1; pagina <= paginas; pagina++)
            {
                // D5 pads the page number to five digits, so page 3 gives IMG00003.tif, the same
                // name Lote.Imagen builds.
                string nombre = "IMG" + pagina.ToString("D5") + ".tif";
                // A distinct caption per page lets tests tell pages apart; null draws no barcode.
                GuardarImagen(Path.Combine(lote.Carpeta, nombre), "Página " + pagina, null);
                // File.Copy throws if the target exists; the fresh id and the cleanup at start-up
                // keep the import folder empty.
                File.Copy(Path.Combine(lote.Carpeta, nombre), Path.Combine(lote.CarpetaImportacion, nombre));
                // All pages share history number 1001.
                Ejecutar("INSERT INTO documentos (idlote, pagina, NomArchivoTIF, NumHistoria) VALUES (@idlote, @pagina, @nombre, 1001)", new SqlParameter("@idlote", lote.Id), new SqlParameter("@pagina", pagina), new SqlParameter("@nombre", nombre));
            }
            // The program's static current project and batch are set directly, so forms opened
            // with Abrir work on this batch without the selection dialog.
            frmContenedorMDI.oProyecto = new ClsProyecto(Proyecto, "Proyecto de pruebas", BaseDatos, CadenaGeneral);
            frmContenedorMDI.oLote = new ClsLote(lote.Id.ToString(), lote.Nombre);
            return lote;
        }

        /// <summary>Una pagina blanca de 827x1169 con un texto y, si se da, un codigo de barras CODE_128.</summary>
        public static void GuardarImagen(string ruta, string texto, string codigoBarras)
        {
            using (var imagen = new Bitmap(827, 1169))
            {
                using (var g = Graphics.FromImage(imagen))
                {
                    // A new Bitmap starts transparent, so it is filled white first.
                    g.Clear(Color.White);
                    g.DrawString(texto, new Font(FontFamily.GenericSansSerif, 40), Brushes.Black, 80, 120);
                    if (codigoBarras != null)
                    {
                        // The barcode is rendered as its own 500x150 bitmap and drawn below the
                        // caption at (160, 600).
                        var escritor = new ZXing.BarcodeWriter { Format = ZXing.BarcodeFormat.CODE_128, Options = new ZXing.Common.EncodingOptions { Width = 500, Height = 150 } };
                        using (var codigo = escritor.Write(codigoBarras))
                            g.DrawImage(codigo, 160, 600);
                    }
                }
                // FileMode.Create overwrites an existing file at the path.
                using (var flujo = new FileStream(ruta, FileMode.Create))
                    imagen.Save(flujo, ImageFormat.Tiff);
            }
        }

        public static Size TamañoImagen(string ruta)
        {
            // Size is read before both are disposed, which also releases the file for later moves
            // or deletes.
            using (var flujo = new FileStream(ruta, FileMode.Open, FileAccess.Read))
            using (var imagen = Image.FromStream(flujo))
                return imagen.Size;
        }

        /// <summary>Pulsa una tecla sobre el control como lo hace Windows Forms (OnKeyDown lanza KeyDown).</summary>
        public static void Pulsar(Control control, Keys tecla)
        {
            // OnKeyDown is protected, so it is reached by reflection on Control; Invoke dispatches
            // virtually, so an override in the control still runs. DoEvents then handles any
            // messages the handlers posted.
            typeof(Control).GetMethod("OnKeyDown", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(control, new object[] { new KeyEventArgs(tecla) });
            Application.DoEvents();
        }

        public static void Escribir(Control control, char caracter)
        {
            typeof(Control).GetMethod("OnKeyPress", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(control, new object[] { new KeyPressEventArgs(caracter) });
            Application.DoEvents();
        }

        /// <summary>Lanza un evento de raton del control como si lo produjera el usuario.</summary>
        public static void Raton(Control control, string metodo, MouseButtons boton, int x, int y)
        {
            // Looked up on the runtime type with a single MouseEventArgs parameter, using one
            // click and zero wheel delta; unlike the other helpers it does not pump messages
            // afterwards.
            control.GetType().GetMethod(metodo, BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { typeof(MouseEventArgs) }, null).Invoke(control, new object[] { new MouseEventArgs(boton, 1, x, y, 0) });
        }

        /// <summary>Llama a un manejador privado de un formulario, como el clic de un boton.</summary>
        public static void Invocar(object formulario, string manejador)
        {
            // The form itself is the sender and the arguments are empty, so the handler must take
            // (object, EventArgs); public methods are found too.
            formulario.GetType().GetMethod(manejador, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(formulario, new object[] { formulario, EventArgs.Empty });
            Application.DoEvents();
        }

        /// <summary>Abre un paso desde el menu de la ventana principal eligiendo el lote en frmSeleccionProyecto.</summary>
        public static T AbrirDesdeMenu<T>(string paso, Lote lote, Dialogos dialogos) where T : Form
        {
            var mdi = Digitalización.My.MyProject.Forms.frmContenedorMDI;
            mdi.Show();
            // Queued before the menu click because the selection dialog opens modally and blocks;
            // the Dialogos timer runs this action once the dialog is visible.
            dialogos.Luego(f =>
            {
                var seleccion = (frmSeleccionProyecto)f;
                // Chooses the test project by its CodigoProyecto column; FindIndex gives -1 if it
                // is absent.
                seleccion.cmbProyectos.SelectedIndex = seleccion.cmbProyectos.Items.Cast<DataRowView>().ToList().FindIndex(p => p["CodigoProyecto"].ToString() == Proyecto);
                // Setting CurrentCell selects the batch's row; First throws if the grid does not
                // list the batch.
                seleccion.grdLotes.CurrentCell = seleccion.grdLotes.Rows.Cast<DataGridViewRow>().First(r => r.Cells["idlote"].Value.ToString() == lote.Id.ToString()).Cells[0];
                seleccion.btnAceptar.PerformClick();
            });
            // The menu entry is found by its visible text.
            mdi.MainMenuStrip.Items.Cast<ToolStripItem>().First(i => i.Text == paso).PerformClick();
            Application.DoEvents();
            // Last takes the most recently added child when several forms of type T are open.
            return mdi.MdiChildren.OfType<T>().Last();
        }

        /// <summary>Abre un formulario de un paso sobre el lote actual, como lo abre el programa.</summary>
        public static T Abrir<T>() where T : Form, new()
        {
            var formulario = new T();
            formulario.Show();
            Application.DoEvents();
            return formulario;
        }

        /// <summary>Arrastra con el boton izquierdo sobre el control, de un punto a otro.</summary>
        public static void Arrastrar(Control control, int x1, int y1, int x2, int y2)
        {
            // One move straight to the end point, with no intermediate points, so handlers see a
            // single jump.
            Raton(control, "OnMouseDown", MouseButtons.Left, x1, y1);
            Raton(control, "OnMouseMove", MouseButtons.Left, x2, y2);
            Raton(control, "OnMouseUp", MouseButtons.Left, x2, y2);
        }

        /// <summary>El clic de uno de los botones de la libreria (lanza eClick).</summary>
        public static void Clic(Control boton)
        {
            // Uses the protected OnClick, so it works on any Control, not only those that offer
            // PerformClick.
            typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(boton, new object[] { EventArgs.Empty });
            Application.DoEvents();
        }

        /// <summary>Espera (atendiendo mensajes) a que se cumpla la condicion, como mucho diez segundos.</summary>
        public static void Esperar(Func<bool> condicion)
        {
            // Polls every 20 ms while pumping messages, for up to 10 s. The condition is checked
            // once more and asserted, so a timeout fails the test.
            var reloj = Stopwatch.StartNew();
            while (!condicion() && reloj.ElapsedMilliseconds < 10000)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
            Assert.True(condicion());
        }

        /// <summary>Espera a que arranque un programa con el fichero en su linea de ordenes y lo cierra.</summary>
        public static System.Threading.Tasks.Task<string> CerrarAlAbrirse(string fichero)
        {
            // Runs off the UI thread so the test can trigger the launch meanwhile. It returns the
            // killed process's command line, or null after 15 s.
            return System.Threading.Tasks.Task.Run(() =>
            {
                var reloj = Stopwatch.StartNew();
                while (reloj.ElapsedMilliseconds < 15000)
                {
                    // Numeric entries under /proc are process ids.
                    foreach (string proceso in Directory.GetDirectories("/proc").Where(d => Path.GetFileName(d).All(char.IsDigit)))
                    {
                        string orden;
                        // cmdline separates arguments with NUL bytes, which become spaces; a
                        // process that vanishes mid-scan raises IOException and is skipped.
                        try { orden = File.ReadAllText(Path.Combine(proceso, "cmdline")).Replace('\0', ' '); }
                        catch (IOException) { continue; }
                        // The first command starting with "display" that mentions the file is
                        // killed.
                        if (orden.StartsWith("display") && orden.Contains(fichero))
                        {
                            Process.GetProcessById(int.Parse(Path.GetFileName(proceso))).Kill();
                            return orden;
                        }
                    }
                    Thread.Sleep(50);
                }
                return null;
            });
        }

        /// <summary>Todos los controles del formulario, tambien los anidados.</summary>
        public static IEnumerable<Control> Controles(Control padre)
        {
            // Depth-first: each child is yielded before its own descendants.
            foreach (Control hijo in padre.Controls)
            {
                yield return hijo;
                foreach (Control nieto in Controles(hijo))
                    yield return nieto;
            }
        }

        public static T Campo<T>(object objeto, string nombre)
        {
            // A name not found gives null from GetField, so GetValue throws; the stored value must
            // also be castable to T.
            return (T)objeto.GetType().GetField(nombre, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(objeto);
        }
    }

    /// <summary>Rutas dentro del repositorio (la carpeta que tiene Digitalizacion.slnx).</summary>
    internal static class Repositorio
    {
        public static string Ruta(params string[] partes)
        {
            // Climbs from the test binaries' folder one level per step until a folder holds
            // Digitalizacion.slnx.
            string raiz = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(raiz, "Digitalizacion.slnx")))
                raiz = Path.GetDirectoryName(raiz.TrimEnd('/'));
            return Path.Combine(new[] { raiz }.Concat(partes).ToArray());
        }
    }

    /// <summary>
    /// Names and folders of a test batch, all derived from its id; database work goes through
    /// Entorno.
    /// </summary>
    internal sealed class Lote
    {
        public Lote(int id)
        {
            Id = id;
            Nombre = "LOTE" + id.ToString("D4");
            // The image folder uses the bare id but the import folder uses Nombre: id 8 gives
            // imagenes/8 and importacion/LOTE0008.
            Carpeta = Path.Combine(Entorno.Carpeta, "imagenes", id.ToString());
            CarpetaImportacion = Path.Combine(Entorno.Carpeta, "importacion", Nombre);
        }

        public int Id { get; }
        public string Nombre { get; }
        public string Carpeta { get; }
        public string CarpetaImportacion { get; }

        public string Imagen(int pagina)
        {
            return Path.Combine(Carpeta, "IMG" + pagina.ToString("D5") + ".tif");
        }

        /// <summary>UPDATE de una pagina del lote con la asignacion dada.</summary>
        public void Asignar(string asignacion, int pagina)
        {
            // asignacion is spliced in as SQL text, such as "NumHistoria = 2002"; only batch and
            // page are parameters.
            Entorno.Ejecutar("UPDATE documentos SET " + asignacion + " WHERE idlote = @idlote AND pagina = @pagina", new SqlParameter("@idlote", Id), new SqlParameter("@pagina", pagina));
        }

        /// <summary>La incidencia que deja marcada la verificacion.</summary>
        public void Incidencia(int pagina, int idincidencia)
        {
            // Both statements run in one batch: the 'DIGI' link row is added, then the page's
            // Incidencia flag is set to 1, using the document id looked up beforehand.
            Entorno.Ejecutar("INSERT INTO documentosincidencias (iddocumento, idincidencia, tipo) VALUES (@id, @incidencia, 'DIGI'); UPDATE documentos SET Incidencia = 1 WHERE iddocumento = @id", new SqlParameter("@id", IdDocumento(pagina)), new SqlParameter("@incidencia", idincidencia));
        }

        public DataTable Paginas()
        {
            return Entorno.Consultar("SELECT * FROM documentos WHERE idlote = @idlote ORDER BY pagina", new SqlParameter("@idlote", Id));
        }

        public DataRow Pagina(int pagina)
        {
            // Each call reloads the whole batch; [0] throws if the page does not exist.
            return Paginas().Select("pagina = " + pagina)[0];
        }

        public int IdDocumento(int pagina)
        {
            // iddocumento comes from the database, so it is read back from the page row.
            return Convert.ToInt32(Pagina(pagina)["iddocumento"]);
        }
    }

    /// <summary>
    /// Responde a los cuadros modales mientras dura una prueba: guarda el texto de cada MessageBox y
    /// lo contesta con la respuesta indicada (Aceptar por omision); los demas formularios modales los
    /// atiende la siguiente accion de la cola (fuera del tick, para que el reloj siga atendiendo los
    /// cuadros que abra la accion), o se cierran.
    /// </summary>
    internal sealed class Dialogos : IDisposable
    {
        /// <summary>
        /// Runtime type of the form MessageBox shows, found by name. If it is null, no form matches
        /// and message boxes are handled like any other modal form.
        /// </summary>
        private static readonly Type cuadroMensaje = typeof(Form).Assembly.GetType("System.Windows.Forms.MessageBox+MessageBoxForm");
        /// <summary>
        /// A Windows Forms timer ticks on the UI thread, also inside the nested loop of ShowDialog,
        /// so checks run while the test is blocked.
        /// </summary>
        private readonly System.Windows.Forms.Timer reloj = new System.Windows.Forms.Timer { Interval = 50 };
        private readonly Queue<Action<Form>> acciones = new Queue<Action<Form>>();
        /// <summary>
        /// Each form is handled once; the set keeps references to every form it has seen for the
        /// life of the object.
        /// </summary>
        private readonly HashSet<Form> atendidos = new HashSet<Form>();
        public readonly List<string> Mensajes = new List<string>();
        /// <summary>
        /// Applies to every later message box; change it before the action that opens one.
        /// </summary>
        public DialogResult RespuestaMensajes = DialogResult.OK;

        public Dialogos()
        {
            // Starting in the constructor catches dialogs opened right after creation.
            reloj.Tick += Revisar;
            reloj.Start();
        }

        public Dialogos Luego(Action<Form> accion)
        {
            // Returns this so calls can be chained; actions are consumed one per dialog, in order.
            acciones.Enqueue(accion);
            return this;
        }

        private void Revisar(object sender, EventArgs e)
        {
            // Copied first because closing forms during the loop would change OpenForms.
            foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
            {
                if (!f.Modal || !f.Visible || atendidos.Contains(f))
                    continue;
                atendidos.Add(f);
                if (f.GetType() == cuadroMensaje)
                {
                    Mensajes.Add((string)cuadroMensaje.GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(f));
                    // Setting DialogResult on a modal form closes it, and ShowDialog returns this
                    // value.
                    f.DialogResult = RespuestaMensajes;
                }
                else if (acciones.Count > 0)
                    f.BeginInvoke(acciones.Dequeue(), f);
                else
                    f.Close();
            }
        }

        public void Dispose()
        {
            // Disposing stops the ticks; any actions still queued are never run.
            reloj.Dispose();
        }
    }
}
