/*
 * Runs correction of a lot's random sample of pages. On load it flags sampled pages (aleatorio =
 * 1) or recomputes the tolerance, lists them in ListView1 and opens the first uncorrected one in
 * both image controls. The field indice is the cursor every method shares: bajarAbajo saves
 * through guardarRegistro and then advances, subirArriba goes back without saving, and both skip
 * eliminated pages. guardarRegistro writes only changed fields, logs each change to
 * LOGCORRECCIONPAED and resets the whole lot when too many documents needed changes. The Cerrar
 * Lote button closes the lot once no sampled page is uncorrected, and closing saves the session
 * log as RTF.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using LibreriaCadenaProduccion.Datos.GeneralSQL;
using LibreriaCadenaProduccion.TXT;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

namespace Digitalización
{
    [global::Microsoft.VisualBasic.CompilerServices.DesignerGenerated()]
    public class frmcorreccionGeneral : Form
    {
        // Form overrides dispose to clean up the component list.
        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void Dispose(bool disposing)
        {
            try
            {
                // Designer-tracked components are disposed first. The finally block still runs
                // base.Dispose if that throws.
                if (disposing && components != null)
                {
                    components.Dispose();
                }
            }
            finally
            {
                base.Dispose(disposing);
            }
        }

        // Required by the Windows Form Designer

        private IContainer components;

        /// <summary>
        /// Each control field is reached through a property of the same name. The properties for
        /// IMGeditPrincipal, CtrlBotonGrande1, CtrlCorreccionIndizacion1, cmbRetroceso and
        /// cmbAvance move their event handler from the old instance to the new one whenever they
        /// are assigned.
        /// </summary>
        [AccessedThroughProperty("PictureBox2")]
        private PictureBox _PictureBox2;
        [AccessedThroughProperty("IMGeditPrincipal")]
        private AxImgeditLibCtl.AxImgEdit _IMGeditPrincipal;
        [AccessedThroughProperty("GroupBox2")]
        private GroupBox _GroupBox2;
        [AccessedThroughProperty("CtrlBotonGrande1")]
        private LibreriaCadenaProduccion.Controles.Botones.CtrlBotonGrande _CtrlBotonGrande1;
        [AccessedThroughProperty("ImgEditLupa")]
        private AxImgeditLibCtl.AxImgEdit _ImgEditLupa;
        [AccessedThroughProperty("CtrlCorreccionIndizacion1")]
        private ctrlCorreccionIndizacion _CtrlCorreccionIndizacion1;
        [AccessedThroughProperty("ListView1")]
        private ListView _ListView1;
        [AccessedThroughProperty("idDocumento")]
        private ColumnHeader _idDocumento;
        [AccessedThroughProperty("idLote")]
        private ColumnHeader _idLote;
        [AccessedThroughProperty("Pagina")]
        private ColumnHeader _Pagina;
        [AccessedThroughProperty("nomArchivoTIF")]
        private ColumnHeader _nomArchivoTIF;
        [AccessedThroughProperty("tipoDocumento")]
        private ColumnHeader _tipoDocumento;
        [AccessedThroughProperty("incidencia")]
        private ColumnHeader _incidencia;
        [AccessedThroughProperty("PagVinculada")]
        private ColumnHeader _PagVinculada;
        [AccessedThroughProperty("Indizado")]
        private ColumnHeader _Indizado;
        [AccessedThroughProperty("Numicu")]
        private ColumnHeader _Numicu;
        [AccessedThroughProperty("Servicio")]
        private ColumnHeader _Servicio;
        [AccessedThroughProperty("area")]
        private ColumnHeader _area;
        [AccessedThroughProperty("nombre")]
        private ColumnHeader _nombre;
        [AccessedThroughProperty("apellido1")]
        private ColumnHeader _apellido1;
        [AccessedThroughProperty("apellido2")]
        private ColumnHeader _apellido2;
        [AccessedThroughProperty("RichTextBox1")]
        private RichTextBox _RichTextBox1;
        [AccessedThroughProperty("Numhistoria")]
        private ColumnHeader _Numhistoria;
        [AccessedThroughProperty("FechaInicio")]
        private ColumnHeader _FechaInicio;
        [AccessedThroughProperty("fechafin")]
        private ColumnHeader _fechafin;
        [AccessedThroughProperty("Serv")]
        private ColumnHeader _Serv;
        [AccessedThroughProperty("Eliminada")]
        private ColumnHeader _Eliminada;
        [AccessedThroughProperty("TipICU")]
        private ColumnHeader _TipICU;
        [AccessedThroughProperty("Button2")]
        private Button _Button2;
        [AccessedThroughProperty("cmbRetroceso")]
        private Button _cmbRetroceso;
        [AccessedThroughProperty("cmbAvance")]
        private Button _cmbAvance;

        // NOTE: The following procedure is required by the Windows Form Designer
        // It can be modified using the Windows Form Designer.  
        // Do not modify it using the code editor.
        [System.Diagnostics.DebuggerStepThrough()]
        private void InitializeComponent()
        {
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(frmcorreccionGeneral));
            PictureBox2 = new PictureBox();
            idDocumento = new ColumnHeader();
            idLote = new ColumnHeader();
            Pagina = new ColumnHeader();
            nomArchivoTIF = new ColumnHeader();
            Numhistoria = new ColumnHeader();
            tipoDocumento = new ColumnHeader();
            FechaInicio = new ColumnHeader();
            fechafin = new ColumnHeader();
            Serv = new ColumnHeader();
            TipICU = new ColumnHeader();
            incidencia = new ColumnHeader();
            PagVinculada = new ColumnHeader();
            Eliminada = new ColumnHeader();
            RichTextBox1 = new RichTextBox();
            Button2 = new Button();
            cmbRetroceso = new Button();
            cmbAvance = new Button();
            CtrlCorreccionIndizacion1 = new ctrlCorreccionIndizacion();
            IMGeditPrincipal = new AxImgeditLibCtl.AxImgEdit();
            GroupBox2 = new GroupBox();
            CtrlBotonGrande1 = new LibreriaCadenaProduccion.Controles.Botones.CtrlBotonGrande();
            ImgEditLupa = new AxImgeditLibCtl.AxImgEdit();
            ListView1 = new ListView();
            ((ISupportInitialize)PictureBox2).BeginInit();
            PictureBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)IMGeditPrincipal).BeginInit();
            GroupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)ImgEditLupa).BeginInit();
            SuspendLayout();
            // 
            // PictureBox2
            // 
            PictureBox2.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right));
            PictureBox2.Controls.Add(IMGeditPrincipal);
            PictureBox2.Location = new Point(-1, 5);
            PictureBox2.Margin = new Padding(4);
            PictureBox2.Name = "PictureBox2";
            PictureBox2.Size = new Size(628, 903);
            PictureBox2.TabIndex = 102;
            PictureBox2.TabStop = false;
            // 
            // IMGeditPrincipal
            // 
            IMGeditPrincipal.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right));
            IMGeditPrincipal.Location = new Point(2, 1);
            IMGeditPrincipal.Margin = new Padding(4);
            IMGeditPrincipal.Name = "IMGeditPrincipal";
            IMGeditPrincipal.OcxState = (AxHost.State)(resources.GetObject("IMGeditPrincipal.OcxState"));
            IMGeditPrincipal.Size = new Size(580, 905);
            IMGeditPrincipal.TabIndex = 0;
            IMGeditPrincipal.TabStop = false;
            IMGeditPrincipal.Tag = "100";
            // 
            // GroupBox2
            // 
            GroupBox2.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            GroupBox2.Controls.Add(CtrlBotonGrande1);
            GroupBox2.Location = new Point(1252, 821);
            GroupBox2.Margin = new Padding(4);
            GroupBox2.Name = "GroupBox2";
            GroupBox2.Padding = new Padding(4);
            GroupBox2.Size = new Size(93, 86);
            GroupBox2.TabIndex = 116;
            GroupBox2.TabStop = false;
            GroupBox2.Text = "Lote";
            // 
            // CtrlBotonGrande1
            // 
            CtrlBotonGrande1.BackColor = Color.Transparent;
            CtrlBotonGrande1.EnabledBoton = true;
            CtrlBotonGrande1.Location = new Point(7, 23);
            CtrlBotonGrande1.Margin = new Padding(5);
            CtrlBotonGrande1.Name = "CtrlBotonGrande1";
            CtrlBotonGrande1.pImagenMouseEnter = (Image)(resources.GetObject("CtrlBotonGrande1.pImagenMouseEnter"));
            CtrlBotonGrande1.pImagenMouseLeave = (Image)(resources.GetObject("CtrlBotonGrande1.pImagenMouseLeave"));
            CtrlBotonGrande1.pImagenMouseOver = (Image)(resources.GetObject("CtrlBotonGrande1.pImagenMouseOver"));
            CtrlBotonGrande1.Size = new Size(79, 50);
            CtrlBotonGrande1.TabIndex = 50;
            CtrlBotonGrande1.TabStop = false;
            CtrlBotonGrande1.Tag = "50";
            CtrlBotonGrande1.TextoBoton = "Cerrar Lote";
            // 
            // ImgEditLupa
            // 
            ImgEditLupa.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Right)));
            ImgEditLupa.Location = new Point(501, 502);
            ImgEditLupa.Margin = new Padding(4);
            ImgEditLupa.Name = "ImgEditLupa";
            ImgEditLupa.OcxState = (AxHost.State)(resources.GetObject("ImgEditLupa.OcxState"));
            ImgEditLupa.Size = new Size(669, 221);
            ImgEditLupa.TabIndex = 1;
            ImgEditLupa.TabStop = false;
            ImgEditLupa.Tag = "100";
            // 
            // ListView1
            // 
            ListView1.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            ListView1.AutoArrange = false;
            ListView1.Columns.AddRange(new ColumnHeader[] { idDocumento, idLote, Pagina, nomArchivoTIF, Numhistoria, tipoDocumento, FechaInicio, fechafin, Serv, TipICU, incidencia, PagVinculada, Eliminada });
            ListView1.FullRowSelect = true;
            ListView1.HideSelection = false;
            ListView1.Location = new Point(639, 502);
            ListView1.Margin = new Padding(4);
            ListView1.MultiSelect = false;
            ListView1.Name = "ListView1";
            ListView1.Size = new Size(705, 93);
            ListView1.TabIndex = 6;
            ListView1.UseCompatibleStateImageBehavior = false;
            Numhistoria.Text = "NHC";
            FechaInicio.Text = "FechaInicio";
            FechaInicio.Width = 80;
            fechafin.Text = "fechafin";
            fechafin.Width = 80;
            Serv.Text = "Servicio";
            TipICU.Text = "Tipo Epi";
            Eliminada.Text = "Supr";
            // 
            // RichTextBox1
            // 
            RichTextBox1.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            RichTextBox1.Location = new Point(644, 844);
            RichTextBox1.Margin = new Padding(4);
            RichTextBox1.Name = "RichTextBox1";
            RichTextBox1.Size = new Size(580, 51);
            RichTextBox1.TabIndex = 117;
            RichTextBox1.Text = "";
            // 
            // Button2
            // 
            Button2.Image = My.Resources.Resources.zoom;
            Button2.Location = new Point(1, 5);
            Button2.Margin = new Padding(4);
            Button2.Name = "Button2";
            Button2.Size = new Size(41, 28);
            Button2.TabIndex = 120;
            Button2.UseVisualStyleBackColor = true;
            // 
            // cmbRetroceso
            // 
            cmbRetroceso.Location = new Point(1221, 422);
            cmbRetroceso.Margin = new Padding(4);
            cmbRetroceso.Name = "cmbRetroceso";
            cmbRetroceso.Size = new Size(33, 54);
            cmbRetroceso.TabIndex = 121;
            cmbRetroceso.Text = "<";
            cmbRetroceso.UseVisualStyleBackColor = true;
            // 
            // cmbAvance
            // 
            cmbAvance.Location = new Point(1263, 422);
            cmbAvance.Margin = new Padding(4);
            cmbAvance.Name = "cmbAvance";
            cmbAvance.Size = new Size(33, 54);
            cmbAvance.TabIndex = 122;
            cmbAvance.Text = ">";
            cmbAvance.UseVisualStyleBackColor = true;
            // 
            // CtrlCorreccionIndizacion1
            // 
            CtrlCorreccionIndizacion1.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            CtrlCorreccionIndizacion1.Location = new Point(635, 15);
            CtrlCorreccionIndizacion1.Margin = new Padding(5);
            CtrlCorreccionIndizacion1.Name = "CtrlCorreccionIndizacion1";
            CtrlCorreccionIndizacion1.Size = new Size(711, 480);
            CtrlCorreccionIndizacion1.TabIndex = 0;


            // 
            // frmcorreccionGeneral
            // 
            AutoScaleDimensions = new SizeF(8f, 16f);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(1355, 913);
            Controls.Add(cmbAvance);
            Controls.Add(cmbRetroceso);
            Controls.Add(Button2);
            Controls.Add(RichTextBox1);
            Controls.Add(ListView1);
            Controls.Add(CtrlCorreccionIndizacion1);
            Controls.Add(ImgEditLupa);
            Controls.Add(GroupBox2);
            Controls.Add(PictureBox2);
            Margin = new Padding(4);
            Name = "frmcorreccionGeneral";
            Text = "Datos de Indizacion de Epidemiologia";
            ((System.ComponentModel.ISupportInitialize)PictureBox2).EndInit();
            PictureBox2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)IMGeditPrincipal).EndInit();
            GroupBox2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)ImgEditLupa).EndInit();
            this.ResumeLayout(false);

        }

        internal virtual PictureBox PictureBox2
        {
            get => _PictureBox2;
            // The Synchronized setters lock the form instance while they assign; the getters do
            // not lock.
            [MethodImpl(MethodImplOptions.Synchronized)]
            set => _PictureBox2 = value;
        }

        /// <summary>
        /// Every reassignment unsubscribes and resubscribes SelectionRectDrawn. The mostrarImagen
        /// callers assign this property back after passing it by ref, so the same control is
        /// unhooked and hooked again each time a page is shown.
        /// </summary>
        internal virtual AxImgeditLibCtl.AxImgEdit IMGeditPrincipal
        {
            get => _IMGeditPrincipal;
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                if (_IMGeditPrincipal != null)
                {
                    // Unhooking the old control first means a replaced control no longer drives
                    // the magnifier.
                    _IMGeditPrincipal.SelectionRectDrawn -= IMGeditPrincipal_SelectionRectDrawn;
                }

                _IMGeditPrincipal = value;
                if (_IMGeditPrincipal != null)
                {
                    _IMGeditPrincipal.SelectionRectDrawn += IMGeditPrincipal_SelectionRectDrawn;
                }
            }
        }

        internal virtual GroupBox GroupBox2
        {
            get => _GroupBox2;
            [MethodImpl(MethodImplOptions.Synchronized)]
            set => _GroupBox2 = value;
        }

        /// <summary>
        /// The handler is wired to eClick, not Click, so it runs only while the button's
        /// EnabledBoton is true.
        /// </summary>
        internal virtual LibreriaCadenaProduccion.Controles.Botones.CtrlBotonGrande CtrlBotonGrande1
        {
            get => _CtrlBotonGrande1;
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                if (_CtrlBotonGrande1 != null)
                {
                    _CtrlBotonGrande1.eClick -= CtrlBotonGrande1_eClick;
                }

                _CtrlBotonGrande1 = value;
                if (_CtrlBotonGrande1 != null)
                {
                    _CtrlBotonGrande1.eClick += CtrlBotonGrande1_eClick;
                }
            }
        }

        internal virtual AxImgeditLibCtl.AxImgEdit ImgEditLupa
        {
            get => _ImgEditLupa;
            [MethodImpl(MethodImplOptions.Synchronized)]
            set => _ImgEditLupa = value;
        }

        internal virtual ctrlCorreccionIndizacion CtrlCorreccionIndizacion1
        {
            get => _CtrlCorreccionIndizacion1;
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                if (_CtrlCorreccionIndizacion1 != null)
                {
                    _CtrlCorreccionIndizacion1.Load -= CtrlCorreccionIndizacion1_Load;
                }

                _CtrlCorreccionIndizacion1 = value;
                if (_CtrlCorreccionIndizacion1 != null)
                {
                    // Load is wired to CtrlCorreccionIndizacion1_Load, which has an empty body.
                    _CtrlCorreccionIndizacion1.Load += CtrlCorreccionIndizacion1_Load;
                }
            }
        }

        internal virtual ListView ListView1
        {
            get => _ListView1;
            [MethodImpl(MethodImplOptions.Synchronized)]
            set => _ListView1 = value;
        }

        /// <summary>
        /// The column header properties simply hold instances; inicializarListView replaces most of
        /// them with new headers each time it runs.
        /// </summary>
        internal virtual ColumnHeader idDocumento
        {
            get => _idDocumento;
            [MethodImpl(MethodImplOptions.Synchronized)]
            set => _idDocumento = value;
        }

        internal virtual ColumnHeader idLote
        {
            get => _idLote;
            [MethodImpl(MethodImplOptions.Synchronized)]
            set => _idLote = value;
        }

        internal virtual ColumnHeader Pagina
        {
            get => _Pagina;
            [MethodImpl(MethodImplOptions.Synchronized)]
            set => _Pagina = value;
        }

        internal virtual ColumnHeader nomArchivoTIF
        {
            get => _nomArchivoTIF;
            [MethodImpl(MethodImplOptions.Synchronized)]
            set => _nomArchivoTIF = value;
        }

        internal virtual ColumnHeader tipoDocumento
        {
            get => _tipoDocumento;
            [MethodImpl(MethodImplOptions.Synchronized)]
            set => _tipoDocumento = value;
        }

        internal virtual ColumnHeader incidencia
        {
            get => _incidencia;
            [MethodImpl(MethodImplOptions.Synchronized)]
            set => _incidencia = value;
        }

        internal virtual ColumnHeader PagVinculada
        {
            get => _PagVinculada;
            [MethodImpl(MethodImplOptions.Synchronized)]
            set => _PagVinculada = value;
        }

        /// <summary>
        /// Indizado, Numicu, Servicio, nombre, apellido1 and apellido2 are first created in
        /// inicializarListView, not in InitializeComponent.
        /// </summary>
        internal virtual ColumnHeader Indizado
        {
            get => _Indizado;
            [MethodImpl(MethodImplOptions.Synchronized)]
            set => _Indizado = value;
        }

        internal virtual ColumnHeader Numicu
        {
            get => _Numicu;
            [MethodImpl(MethodImplOptions.Synchronized)]
            set => _Numicu = value;
        }

        internal virtual ColumnHeader Servicio
        {
            get => _Servicio;
            [MethodImpl(MethodImplOptions.Synchronized)]
            set => _Servicio = value;
        }

        internal virtual ColumnHeader area
        {
            get => _area;
            [MethodImpl(MethodImplOptions.Synchronized)]
            set => _area = value;
        }

        internal virtual ColumnHeader nombre
        {
            get => _nombre;
            [MethodImpl(MethodImplOptions.Synchronized)]
            set => _nombre = value;
        }

        internal virtual ColumnHeader apellido1
        {
            get => _apellido1;
            [MethodImpl(MethodImplOptions.Synchronized)]
            set => _apellido1 = value;
        }

        internal virtual ColumnHeader apellido2
        {
            get => _apellido2;
            [MethodImpl(MethodImplOptions.Synchronized)]
            set => _apellido2 = value;
        }

        /// <summary>
        /// Session log: the start and end banners are appended here, and the FormClosing handler
        /// saves its contents.
        /// </summary>
        internal virtual RichTextBox RichTextBox1
        {
            get => _RichTextBox1;
            [MethodImpl(MethodImplOptions.Synchronized)]
            set => _RichTextBox1 = value;
        }

        internal virtual ColumnHeader Numhistoria
        {
            get => _Numhistoria;
            [MethodImpl(MethodImplOptions.Synchronized)]
            set => _Numhistoria = value;
        }

        internal virtual ColumnHeader FechaInicio
        {
            get => _FechaInicio;
            [MethodImpl(MethodImplOptions.Synchronized)]
            set => _FechaInicio = value;
        }

        internal virtual ColumnHeader fechafin
        {
            get => _fechafin;
            [MethodImpl(MethodImplOptions.Synchronized)]
            set => _fechafin = value;
        }

        internal virtual ColumnHeader Serv
        {
            get => _Serv;
            [MethodImpl(MethodImplOptions.Synchronized)]
            set => _Serv = value;
        }

        internal virtual ColumnHeader Eliminada
        {
            get => _Eliminada;
            [MethodImpl(MethodImplOptions.Synchronized)]
            set => _Eliminada = value;
        }

        internal virtual ColumnHeader TipICU
        {
            get => _TipICU;
            [MethodImpl(MethodImplOptions.Synchronized)]
            set => _TipICU = value;
        }

        internal virtual Button Button2
        {
            get => _Button2;
            [MethodImpl(MethodImplOptions.Synchronized)]
            set => _Button2 = value;
        }

        /// <summary>
        /// Clicks run cmbRetroceso_Click, which moves the cursor back without saving.
        /// </summary>
        internal virtual Button cmbRetroceso
        {
            get => _cmbRetroceso;
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                if (_cmbRetroceso != null)
                {
                    _cmbRetroceso.Click -= cmbRetroceso_Click;
                }

                _cmbRetroceso = value;
                if (_cmbRetroceso != null)
                {
                    _cmbRetroceso.Click += cmbRetroceso_Click;
                }
            }
        }

        /// <summary>
        /// Clicks run cmbAvance_Click, which saves the current page and moves forward.
        /// </summary>
        internal virtual Button cmbAvance
        {
            get => _cmbAvance;
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                if (_cmbAvance != null)
                {
                    _cmbAvance.Click -= cmbAvance_Click;
                }

                _cmbAvance = value;
                if (_cmbAvance != null)
                {
                    _cmbAvance.Click += cmbAvance_Click;
                }
            }
        }

        /// <summary>
        /// Folder of the lot's images, resolved once in the constructor. Every image path is this
        /// value plus a backslash plus the nomArchivoTIF subitem of the current item.
        /// </summary>
        private string rutaImagenes = "";
        /// <summary>
        /// Index into ListView1.Items shared by all navigation, loading and save methods. lblpagina
        /// always shows indice + 1.
        /// </summary>
        private int indice = 0;
        /// <summary>
        /// Highest count of distinct documents with logged changes allowed before guardarRegistro
        /// resets the lot. It is set by inicializarAleatorios and raised to 10000 after a reset.
        /// </summary>
        private int tolerancia = 0;

        public frmcorreccionGeneral()
        {
            Load += frmcorreccionGeneral_Load;
            FormClosing += frmcorreccionGeneral_FormClosing;
            InitializeComponent();
            // Reads the current project and lot from frmContenedorMDI, so oProyecto and oLote must
            // already be set when this form is constructed.
            rutaImagenes = LibreriaCadenaProduccion.Datos.Produccion.clsAccesoDatosProduccion.ObtenerRutaImagenes(frmContenedorMDI.oProyecto._CodigoProyecto, frmContenedorMDI.oLote._idlote, global::Digitalización.My.MySettings.Default.cadenaConexion);
            // Gives the embedded correction control a reference back to this form.
            CtrlCorreccionIndizacion1.agregarInstancia(this);
        }

        private void frmcorreccionGeneral_Load(object sender, EventArgs e)
        {
            // The order matters: the sample must be flagged before inicializarListView queries
            // aleatorio = 1 rows, and the list must exist before the first image and fields are
            // loaded.
            this.inicializarAleatorios();
            this.inicializarListView();
            this.escribirInicioSesion();
        }

        /// <summary>
        /// Marca las paginas aleatorias del lote si aun no existen y guarda la tolerancia de correcciones en el campo tolerancia
        /// </summary>
        private void inicializarAleatorios()
        {
            try
            {
                Random aleatorio = new Random();
                // This local indice hides the form's cursor field; the cursor is not touched while
                // drawing the sample.
                int indice;
                int numDoc = 0;
                DataTable tablaDoc;
                // Pages of this lot already flagged aleatorio = 1, used to decide whether a sample
                // must be drawn.
                DataTable tablaDocAleatorios = LibreriaCadenaProduccion.Datos.GeneralSQL.clsAccesoDatosSQL.
                    ObtenerListadoParaValorParametro("documentos", "pagina", "idlote"
                        , frmContenedorMDI.oLote._idlote, frmContenedorMDI.oProyecto._obtenerCadenaConexionProyecto
                        , "aleatorio", "1", "pagina");
                if (tablaDocAleatorios.Rows.Count == 0)
                {
                    // No sample yet, so the candidates are the lot's pages that are not
                    // eliminated, filtered on barcodedet. The condition is passed split across the
                    // column and value arguments.
                    tablaDoc = LibreriaCadenaProduccion.Datos.GeneralSQL.clsAccesoDatosSQL.
                        ObtenerListadoParaValorParametro("documentos", "pagina", "idlote"
                            , frmContenedorMDI.oLote._idlote, frmContenedorMDI.oProyecto._obtenerCadenaConexionProyecto
                            , "eliminada <> 1 and (barcodedet is null or barcodedet", "0)", "pagina");
                    indice = tablaDoc.Rows.Count;
                    // Both the sample size and the tolerance are derived from the number of
                    // candidate pages through clsOperacionesCorreccionIndizacion.
                    numDoc = Conversions.ToInteger(operacionesCorreccionDRASARIX.clsOperacionesCorreccionIndizacion.obtenerDocumentos(indice));
                    tolerancia = Conversions.ToInteger(operacionesCorreccionDRASARIX.clsOperacionesCorreccionIndizacion.obtenerTolerancia(indice));
                    // A partial shuffle: step i picks a random row among positions i to Count-1,
                    // flags that page, then copies row i's page into the picked slot so the
                    // flagged page cannot come up again. With pages 1,2,3,4 and numDoc 2: i=0
                    // picks index 2 (page 3) and the table becomes 1,2,1,4; i=1 picks from indices
                    // 1 to 3, which hold pages 2, 1 and 4. The Math.Min bound caps the loop at the
                    // number of candidates.
                    for (int i = 0; i <= Math.Min(numDoc, tablaDoc.Rows.Count) - 1; i++)
                    {
                        // Random.Next excludes its upper bound, so the pick ranges from i to
                        // Count-1.
                        indice = aleatorio.Next(i, tablaDoc.Rows.Count);
                        Debug.Print(indice.ToString());
                        // Each pick is written to the database at once, one UPDATE per sampled
                        // page.
                        LibreriaCadenaProduccion.Datos.GeneralSQL.clsAccesoDatosSQL.ejecutarSQLDirecta("update documentos set aleatorio = 1 where idlote =" + frmContenedorMDI.oLote._idlote + " and pagina = " + tablaDoc.Rows[indice]["pagina"], frmContenedorMDI.oProyecto._obtenerCadenaConexionProyecto);
                        // la pagina elegida deja su sitio a la i-esima, que aun puede salir
                        tablaDoc.Rows[indice]["pagina"] = tablaDoc.Rows[i]["pagina"];
                    }
                }
                else
                {
                    // data table con todas las paginas

                    int auxiliar;
                    // A sample already exists, so auxiliar is the lot's total page count with no
                    // extra filter.
                    auxiliar = LibreriaCadenaProduccion.Datos.GeneralSQL.clsAccesoDatosSQL.
                    ObtenerListadoParaValorParametro("documentos", "pagina", "idlote"
                        , frmContenedorMDI.oLote._idlote, frmContenedorMDI.oProyecto._obtenerCadenaConexionProyecto
                        , null, null, "pagina").Rows.Count;
                    tablaDocAleatorios = LibreriaCadenaProduccion.Datos.GeneralSQL.clsAccesoDatosSQL.
                    ObtenerListadoParaValorParametro("documentos", "pagina", "idlote"
                        , frmContenedorMDI.oLote._idlote, frmContenedorMDI.oProyecto._obtenerCadenaConexionProyecto
                        , "aleatorio", "1", "pagina");
                    // When every page is in the sample, as after a full-review reset that sets
                    // aleatorio = 1 on the whole lot, the tolerance becomes the page count plus
                    // one.
                    if (auxiliar == tablaDocAleatorios.Rows.Count)
                        tolerancia = auxiliar + 1;
                    else
                    {
                        // Otherwise the tolerance is computed from the lot's total page count, not
                        // from the candidate count used when the sample was drawn.
                        tolerancia = Conversions.ToInteger(operacionesCorreccionDRASARIX.clsOperacionesCorreccionIndizacion.obtenerTolerancia(auxiliar));
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure here only shows a message and leaves tolerancia at its current
                // value, which is 0 on first load.
                MessageBox.Show("Ooops problem con el aleatorio");
            }
        }
        /// <summary>
           /// Procedimiento tipo sub que se encarga de cargar los datos en el listview dela indizacion
           /// muestra un listado donde se pueden ver de las paginas aleatorias cuales están corregidas y no
           /// </summary>
        public void inicializarListView()
        {
            int contador;
            ListViewItem ListViewItem;
            try
            {
                // The headers are recreated on every call. Eliminada is not among them and keeps
                // the instance built by InitializeComponent.
                idDocumento = new ColumnHeader();
                idLote = new ColumnHeader();
                Pagina = new ColumnHeader();
                nomArchivoTIF = new ColumnHeader();
                Numhistoria = new ColumnHeader();
                tipoDocumento = new ColumnHeader();
                FechaInicio = new ColumnHeader();
                fechafin = new ColumnHeader();
                Serv = new ColumnHeader();
                TipICU = new ColumnHeader();
                Numicu = new ColumnHeader();
                incidencia = new ColumnHeader();
                PagVinculada = new ColumnHeader();
                Indizado = new ColumnHeader();
                nombre = new ColumnHeader();
                apellido1 = new ColumnHeader();
                apellido2 = new ColumnHeader();
                Servicio = new ColumnHeader();

                ListView1.Columns.Clear();
                // This list fixes the visible columns. Subitems are later read by Name rather than
                // by column position, so the column order and the subitem order need not match.
                ListView1.Columns.AddRange(new ColumnHeader[] { idDocumento, idLote, Pagina, nomArchivoTIF, Numhistoria, tipoDocumento, FechaInicio, fechafin, Serv, TipICU, Numicu, incidencia, PagVinculada, Eliminada, Servicio });
                ListView1.FullRowSelect = true;
                ListView1.UseCompatibleStateImageBehavior = false;
                ListView1.View = View.Details;
                idDocumento.Text = "idDocumento";
                // A width of 0 hides a column while its subitem data stays available to the code.
                idDocumento.Width = 0;
                idLote.Text = "Lote";
                idLote.Width = 0;
                Pagina.Text = "Pagina";
                Pagina.Width = 20;
                nomArchivoTIF.Text = "Nombre Archivo";
                nomArchivoTIF.Width = 0;
                Numhistoria.Text = "Num Historia";
                Numhistoria.Width = 100;
                tipoDocumento.Text = "Tipo Documento";
                tipoDocumento.Width = 50;
                FechaInicio.Text = "Fecha Ini";
                FechaInicio.Width = 80;
                fechafin.Text = "Fecha Fin";
                fechafin.Width = 80;
                Serv.Text = "servicio";
                Serv.Width = 50;
                TipICU.Text = "area";
                TipICU.Width = 50;
                Numicu.Text = "numicu";
                Numicu.Width = 50;
                incidencia.Text = "Incidencia";
                incidencia.Width = 0;
                Indizado.Text = "Indizado";
                Indizado.Width = 0;
                Eliminada.Text = "Eliminada";
                Eliminada.Width = 0;

                nombre.Text = "nombre";
                nombre.Width = 100;
                apellido1.Text = "apellido1";
                apellido1.Width = 100;
                apellido2.Text = "apellido2";
                apellido2.Width = 100;
                Servicio.Text = "apellido2";
                Servicio.Width = 100;
                // Counts rows already corrected so the cursor can start after them. With 3 of 8
                // rows corrected, indice becomes 3 and lblpagina shows 4.
                contador = 0;
                // Only sampled rows (aleatorio = 1) of the current lot, ordered by pagina. The
                // extra condition is placed in front of the idlote argument, and nombre and the
                // apellidos come back as the literal '0'.
                foreach (DataRow row in LibreriaCadenaProduccion.Datos.GeneralSQL.clsAccesoDatosSQL.ObtenerListadoParaValorParametro("documentos", "iddocumento,idlote,pagina,nomarchivotif,tipodocumento,numhistoria,numicu,codserviciopaed,nombre as tipoepisodiopaed,convert(varchar, fechainicio , 103) as fechainicio,convert(varchar, fechatermino , 103) as fechaTermino,isnull(eliminada,0) as eliminada, isnull(indizado,0) as indizado,isnull(incidencia,0) as incidencia,'0' as nombre,'0' as apellido1,'0' as apellido2,servicio,isnull(corregidoDRASARIX,0) as corregidoDRASARIX,isnull(aleatorio,0) as aleatorio", " aleatorio = 1 and idlote", frmContenedorMDI.oLote._idlote, frmContenedorMDI.oProyecto._obtenerCadenaConexionProyecto, null, null, "pagina").Rows)
                {

                    // The item text is iddocumento, so SubItems[0] holds the document id that
                    // later UPDATEs and lookups use.
                    ListViewItem = new ListViewItem(row["idDocumento"].ToString());
                    {
                        var withBlock = ListViewItem;
                        // Each subitem is given a Name so later code reads it with
                        // SubItems["..."]. That lookup ignores case, so keys such as "numhistoria"
                        // or "fechatermino" find "numHistoria" and "fechaTermino".
                        withBlock.SubItems.Add(row["idLote"].ToString()).Name = "idLote";
                        withBlock.SubItems.Add(row["pagina"].ToString()).Name = "pagina";
                        withBlock.SubItems.Add(row["nomArchivoTIF"].ToString()).Name = "nomArchivoTIF";
                        withBlock.SubItems.Add(row["numHistoria"].ToString()).Name = "numHistoria";
                        withBlock.SubItems.Add(row["tipoDocumento"].ToString()).Name = "tipoDocumento";
                        withBlock.SubItems.Add(row["fechainicio"].ToString()).Name = "fechainicio";
                        withBlock.SubItems.Add(row["fechaTermino"].ToString()).Name = "fechaTermino";
                        withBlock.SubItems.Add(row["codserviciopaed"].ToString()).Name = "codserviciopaed";
                        withBlock.SubItems.Add(row["tipoepisodiopaed"].ToString()).Name = "tipoepisodiopaed";
                        withBlock.SubItems.Add(row["Numicu"].ToString()).Name = "Numicu";
                        withBlock.SubItems.Add(row["Incidencia"].ToString()).Name = "Incidencia";
                        withBlock.SubItems.Add(row["indizado"].ToString()).Name = "Indizado";
                        withBlock.SubItems.Add(row["corregidoDRASARIX"].ToString()).Name = "corregidoDRASARIX";
                        withBlock.SubItems.Add(row["aleatorio"].ToString()).Name = "aleatorio";
                        withBlock.SubItems.Add(row["eliminada"].ToString()).Name = "Eliminada";
                        withBlock.SubItems.Add(row["nombre"].ToString()).Name = "nombre";
                        withBlock.SubItems.Add(row["apellido1"].ToString()).Name = "apellido1";
                        withBlock.SubItems.Add(row["apellido2"].ToString()).Name = "apellido2";
                        withBlock.SubItems.Add(row["servicio"].ToString()).Name = "servicio";
                        // Colour precedence: light blue when corrected and green-yellow when not,
                        // then red for an incidence and dark blue for an eliminated page override
                        // it, so the last rule that matches wins.
                        if (Operators.ConditionalCompareObjectEqual(row["corregidoDRASARIX"], 1, false))
                        {
                            ListView1.Items.Add(ListViewItem).BackColor = Color.LightBlue;
                            contador += 1;
                        }
                        else
                        {
                            ListView1.Items.Add(ListViewItem).BackColor = Color.GreenYellow;
                        }
                        if (Operators.ConditionalCompareObjectEqual(row["Incidencia"], 1, false))
                            ListViewItem.BackColor = Color.Red;
                        if (Operators.ConditionalCompareObjectEqual(row["Eliminada"], 1, false))
                            ListViewItem.BackColor = Color.DarkBlue;
                    }

                }

                // The cursor starts on the first item after the corrected count, and that item's
                // image and data are loaded.
                this.indice = contador;
                this.CtrlCorreccionIndizacion1.lblpagina.Text = (indice + 1).ToString();
                string ruta = this.rutaImagenes + "\\" + ListView1.Items[indice].SubItems["nomArchivoTIF"].Text;
                // mostrarImagen takes the controls by ref, so they are copied into locals and
                // assigned back. The assignment re-runs the property setters, which move the
                // SelectionRectDrawn handler.
                AxImgeditLibCtl.AxImgEdit IMGeditPrincipal = this.IMGeditPrincipal;
                AxImgeditLibCtl.AxImgEdit ImgEditLupa = this.ImgEditLupa;
                this.mostrarImagen(ref IMGeditPrincipal, ref ImgEditLupa, ruta);
                this.ImgEditLupa = ImgEditLupa;
                this.IMGeditPrincipal = IMGeditPrincipal;
                // The correction control is filled only after the cursor is set, because
                // cargarDatosImagenActual reads ListView1.Items[indice].
                this.cargarDatosImagenActual();
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error al inicializar el listview");
            }
        }
        /// <summary>
        /// Actualiza los datos del listview 
        /// </summary>
        public void actualizarDatosListView()
        {
            try
            {
                ListViewItem ListViewItem;
                ListView1.Items.Clear();
                // Rebuilds the items with the same sampled-rows filter through
                // ObtenerListadoIndizacion. Unlike the first load, nombre and the apellidos are
                // read from the table.
                foreach (DataRow row in LibreriaCadenaProduccion.Datos.GeneralSQL.clsAccesoDatosSQL.ObtenerListadoIndizacion("documentos", "iddocumento,idlote,pagina,nomarchivotif,tipodocumento,numicu,codserviciopaed,nombre as tipoepisodiopaed,numhistoria,convert(varchar, fechainicio , 103) as fechainicio,convert(varchar, fechatermino , 103) as fechaTermino,isnull(eliminada,0) as eliminada, isnull(indizado,0) as indizado,isnull(incidencia,0) as incidencia,nombre,apellido1,apellido2,servicio,isnull(corregidoDRASARIX,0) as corregidoDRASARIX,isnull(aleatorio,0) as aleatorio", " aleatorio = 1 and idlote", frmContenedorMDI.oLote._idlote, frmContenedorMDI.oProyecto._obtenerCadenaConexionProyecto, "Pagina").Rows)
                {
                    ListViewItem = new ListViewItem(row["idDocumento"].ToString());
                    {
                        var withBlock = ListViewItem;
                        withBlock.SubItems.Add(row["idLote"].ToString()).Name = "idLote";
                        withBlock.SubItems.Add(row["pagina"].ToString()).Name = "pagina";
                        withBlock.SubItems.Add(row["nomArchivoTIF"].ToString()).Name = "nomArchivoTIF";
                        withBlock.SubItems.Add(row["numHistoria"].ToString()).Name = "numHistoria";
                        withBlock.SubItems.Add(row["tipoDocumento"].ToString()).Name = "tipoDocumento";
                        withBlock.SubItems.Add(row["fechainicio"].ToString()).Name = "fechainicio";
                        withBlock.SubItems.Add(row["fechaTermino"].ToString()).Name = "fechaTermino";
                        withBlock.SubItems.Add(row["codserviciopaed"].ToString()).Name = "codserviciopaed";
                        withBlock.SubItems.Add(row["tipoepisodiopaed"].ToString()).Name = "tipoepisodiopaed";
                        withBlock.SubItems.Add(row["Numicu"].ToString()).Name = "Numicu";
                        withBlock.SubItems.Add(row["Incidencia"].ToString()).Name = "Incidencia";
                        withBlock.SubItems.Add(row["indizado"].ToString()).Name = "Indizado";
                        withBlock.SubItems.Add(row["corregidoDRASARIX"].ToString()).Name = "corregidoDRASARIX";
                        withBlock.SubItems.Add(row["aleatorio"].ToString()).Name = "aleatorio";
                        withBlock.SubItems.Add(row["eliminada"].ToString()).Name = "Eliminada";
                        withBlock.SubItems.Add(row["nombre"].ToString()).Name = "nombre";
                        withBlock.SubItems.Add(row["apellido1"].ToString()).Name = "apellido1";
                        withBlock.SubItems.Add(row["apellido2"].ToString()).Name = "apellido2";
                        withBlock.SubItems.Add(row["servicio"].ToString()).Name = "servicio";

                        if (Operators.ConditionalCompareObjectEqual(row["corregidoDRASARIX"], 1, false))
                            ListView1.Items.Add(ListViewItem).BackColor = Color.LightBlue;
                        else
                        {
                            ListView1.Items.Add(ListViewItem).BackColor = Color.GreenYellow;
                        }

                        if (Operators.ConditionalCompareObjectEqual(row["Incidencia"], 1, false))
                            ListViewItem.BackColor = Color.Red;
                        if (Operators.ConditionalCompareObjectEqual(row["Eliminada"], 1, false))
                            ListViewItem.BackColor = Color.DarkBlue;
                    }

                }

                // indice itself is left unchanged here; callers adjust it. With 5 items and indice
                // 5, item 4 is the one selected.
                ListView1.SelectedItems.Clear();
                // si el indice que se recoge es mayor que el número de items en el listview se tiene que reducir para posicionar en el ultimo item
                if (this.indice < ListView1.Items.Count)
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

        public void bajarAbajo()
        {
            try
            {
                DataTable tabla;
                // Loads every page of the lot, with patient names taken from fip (the first match
                // per history number) and incidence joins. Only the row of the current document is
                // used, to fill txtPaciente before saving.
                string sql = "SELECT dc.idlote as id_lote,dc.pagina,dc.NumHistoria as NHC,(select TOP 1 NOMBRE from fip where numhistoria=dc.numhistoria) as nombre,(select TOP 1 APELLIDO1 from fip where numhistoria=dc.numhistoria) as APELLIDO1,(select TOP 1 APELLIDO2 from fip where numhistoria=dc.numhistoria) as APELLIDO2,dc.NomArchivoTIF as NomArchivo, isnull(dc.girado,'0') girado,dc.VerificadoDigi,isnull(dc.Incidencia ,'0') Incidencia,isnull(dc.CorregidoDigi ,'0') Corregida,dc.iddocumento as ID,isnull(dc.BarcodeDet,0) BarcodeDet, isnull(dc.CorregidoDigi ,'0') CorregidoDigi, ti.idincidencia as codigo,Isnull(ti.idincidencia,'0') as ID_incidencia from DOCUMENTOS dc LEFT OUTER JOIN DOCUMENTOSINCIDENCIAS di ON dc.IdDocumento = di.IdDocumento LEFT OUTER JOIN TIPOSINCIDENCIAS ti ON di.IdIncidencia = ti.IdIncidencia AND ti.tipo = 'DIGI' WHERE     (dc.idlote = " + frmContenedorMDI.oLote._idlote + ") ORDER BY dc.pagina asc ";
                tabla = LibreriaCadenaProduccion.Datos.GeneralSQL.clsAccesoDatosSQL.ejecutarSQLDirecta(sql, frmContenedorMDI.oProyecto._obtenerCadenaConexionProyecto).Tables[0];
                // Select can return several rows for one document because of the LEFT JOINs, and
                // [0] takes the first. Columns 3 to 5 are nombre, APELLIDO1 and APELLIDO2 by their
                // position in the SELECT.
                DataRow actual = tabla.Select("ID = " + ListView1.Items[indice].SubItems[0].Text)[0];
                this.CtrlCorreccionIndizacion1.txtPaciente.Text = actual[3] + " " + actual[4] + " " + actual[5];
                // The cursor advances only when the save succeeds. A failed save, or a tolerance
                // reset that has already moved to item 0, stops the navigation here.
                if (guardarRegistro())
                {
                    this.indice += 1;
                    this.CtrlCorreccionIndizacion1.lblpagina.Text = (indice + 1).ToString();
                    // The list is reloaded after saving so the saved row shows its new colour and
                    // values.
                    this.actualizarDatosListView();
                    // primero mirar que el numero de items es el mismo que el indice sino 
                    if (ListView1.Items.Count == indice)
                    {
                        // Stepping back keeps indice a valid index, and lblpagina then shows the
                        // last page.
                        this.indice -= 1;
                        this.CtrlCorreccionIndizacion1.lblpagina.Text = (indice + 1).ToString();
                        MessageBox.Show("Fin del lote");
                    }
                    else
                    {
                        // Eliminated pages are passed over by recursing. The recursive call saves
                        // them too, which for such rows only sets corregidoDRASARIX.
                        if (Conversions.ToDouble(ListView1.Items[indice].SubItems["Eliminada"].Text) == 1d)
                            this.bajarAbajo();
                        else
                        {
                            string ruta = this.rutaImagenes + @"\" + ListView1.Items[indice].SubItems["nomArchivoTIF"].Text;
                            AxImgeditLibCtl.AxImgEdit IMGeditPrincipal = this.IMGeditPrincipal;
                            AxImgeditLibCtl.AxImgEdit ImgEditLupa = this.ImgEditLupa;
                            this.mostrarImagen(ref IMGeditPrincipal, ref ImgEditLupa, ruta);
                            this.ImgEditLupa = ImgEditLupa;
                            this.IMGeditPrincipal = IMGeditPrincipal;
                            this.cargarDatosImagenActual();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Ocurrio un error al pasar a la siguiente página");
            }
        }

        public void subirArriba()
        {
            // There is no earlier item than index 0, so the method only shows a message.
            if (indice == 0)
                MessageBox.Show("Estas en el primer documento del lote no puedes consult");
            else
            {
                // The current page is not saved when going back. The reload selects the old cursor
                // item, and because MultiSelect is off, selecting the new item below replaces that
                // selection, so SelectedItems[0] is the cursor item.
                this.actualizarDatosListView();
                this.indice -= 1;
                this.CtrlCorreccionIndizacion1.lblpagina.Text = (indice + 1).ToString();
                // Eliminated pages are passed over by recursing; the recursion ends at the index 0
                // guard.
                if (Conversions.ToDouble(ListView1.Items[indice].SubItems["Eliminada"].Text) == 1d)
                    this.subirArriba();
                else
                {
                    ListView1.Items[indice].Selected = true;
                    ListView1.Items[indice].EnsureVisible();
                    string ruta = this.rutaImagenes + @"\" + ListView1.SelectedItems[0].SubItems["nomArchivoTIF"].Text;
                    AxImgeditLibCtl.AxImgEdit IMGeditPrincipal = this.IMGeditPrincipal;
                    AxImgeditLibCtl.AxImgEdit ImgEditLupa = this.ImgEditLupa;
                    this.mostrarImagen(ref IMGeditPrincipal, ref ImgEditLupa, ruta);
                    this.ImgEditLupa = ImgEditLupa;
                    this.IMGeditPrincipal = IMGeditPrincipal;
                    this.cargarDatosImagenActual();
                }
            }
        }




        public bool guardarRegistro()
        {
            string campos = "";
            bool insertarFlag = true;
            string mensaje = "";
            int filasAfectadas = 0;
            string valorInicial = "";
            string valorFinal = "";

            try
            {
                string SQL;
                // Eliminated pages skip validation and change detection; they are only flagged
                // corregidoDRASARIX = 1.
                if (ListView1.Items[indice].SubItems["Eliminada"].Text == "1")
                {
                    SQL = "UPDATE documentos SET  corregidoDRASARIX = 1 where iddocumento='" + ListView1.Items[indice].SubItems[0].Text + "'";
                    Debug.Print(SQL);
                    // ejecutaSQLEjecucion reports failure through its return value and fills
                    // filasAfectadas. One specific value there shows the invalid-fields message,
                    // and any failure returns false.
                    if (!LibreriaCadenaProduccion.Datos.GeneralSQL.clsAccesoDatosSQL.ejecutaSQLEjecucion(SQL, frmContenedorMDI.oProyecto._obtenerCadenaConexionProyecto, ref filasAfectadas, true))
                    {
                        if (filasAfectadas == -2146232060)
                            MessageBox.Show("Algunos de los campos introducidos no son correctos.");
                        return false;
                    }

                    return true;
                }

                // Mandatory fields are checked before any change is logged, so an incomplete form
                // writes nothing to the database.
                if (!comprobarDatosCumplimentados(ref mensaje))
                {
                    MessageBox.Show(mensaje);
                    return false;
                }

                // generando sql con cambios y recogiendo cambios para enviarlos a la tabla de auditoria
                if (CtrlCorreccionIndizacion1.txtNumHistoria.Text != ListView1.Items[indice].SubItems["Numhistoria"].Text)
                {
                    // Each field that differs adds a "column='value'" fragment with single quotes
                    // doubled. It also writes one audit row at once, before the final UPDATE runs.
                    campos = campos + " NumHistoria='" + CtrlCorreccionIndizacion1.txtNumHistoria.Text.Replace("'", "''") + "'";
                    valorInicial = ListView1.Items[indice].SubItems["Numhistoria"].Text;
                    valorFinal = CtrlCorreccionIndizacion1.txtNumHistoria.Text;
                    Debug.Print("valor inicial -->" + valorInicial);
                    Debug.Print("valor final --> " + valorFinal);
                    // The audit name can differ from the column name: numicu is logged as
                    // "episodio" and codserviciopaed as "servicio".
                    persistirLogModificacionesDRASARIX(Conversions.ToInteger(frmContenedorMDI.oLote._idlote), ListView1.Items[indice].SubItems[0].Text, "numhistoria", valorInicial, valorFinal);
                }

                if (CtrlCorreccionIndizacion1.txtNumicu.Text != ListView1.Items[indice].SubItems["numicu"].Text)
                {
                    // A separator goes only between fragments. Changes to NumHistoria and numicu
                    // give " NumHistoria='123',  numicu='7'".
                    if (campos != "")
                        campos += ", ";
                    campos = campos + " numicu='" + CtrlCorreccionIndizacion1.txtNumicu.Text.Replace("'", "''") + "'";
                    valorInicial = ListView1.Items[indice].SubItems["numicu"].Text;
                    valorFinal = CtrlCorreccionIndizacion1.txtNumicu.Text;
                    Debug.Print("valor inicial -->" + valorInicial);
                    Debug.Print("valor final --> " + valorFinal);
                    persistirLogModificacionesDRASARIX(Conversions.ToInteger(frmContenedorMDI.oLote._idlote), ListView1.Items[indice].SubItems[0].Text, "episodio", valorInicial, valorFinal);
                }

                if (CtrlCorreccionIndizacion1.txtServicio.Text != ListView1.Items[indice].SubItems["codserviciopaed"].Text)
                {
                    if (campos != "")
                        campos += ", ";
                    campos = campos + " codserviciopaed ='" + CtrlCorreccionIndizacion1.txtServicio.Text.Replace("'", "''") + "'";
                    valorInicial = ListView1.Items[indice].SubItems["codserviciopaed"].Text;
                    valorFinal = CtrlCorreccionIndizacion1.txtServicio.Text;
                    Debug.Print("valor inicial -->" + valorInicial);
                    Debug.Print("valor final --> " + valorFinal);
                    persistirLogModificacionesDRASARIX(Conversions.ToInteger(frmContenedorMDI.oLote._idlote), ListView1.Items[indice].SubItems[0].Text, "servicio", valorInicial, valorFinal);
                }

                // Dates are compared as text against the dd/mm/yyyy strings that convert(..., 103)
                // produces in the list query.
                if (CtrlCorreccionIndizacion1.mtxtFEchainicio.Text != ListView1.Items[indice].SubItems["fechainicio"].Text)
                {
                    if (campos != "")
                        campos += ", ";
                    campos = campos + " fechainicio='" + CtrlCorreccionIndizacion1.mtxtFEchainicio.Text.Replace("'", "''") + "'";
                    valorInicial = ListView1.Items[indice].SubItems["fechainicio"].Text;
                    valorFinal = CtrlCorreccionIndizacion1.mtxtFEchainicio.Text;
                    Debug.Print("valor inicial -->" + valorInicial);
                    Debug.Print("valor final --> " + valorFinal);
                    persistirLogModificacionesDRASARIX(Conversions.ToInteger(frmContenedorMDI.oLote._idlote), ListView1.Items[indice].SubItems[0].Text, "fechainicio", valorInicial, valorFinal);
                }

                if (CtrlCorreccionIndizacion1.mtxtfechaTerminio.Text != ListView1.Items[indice].SubItems["fechaTermino"].Text)
                {
                    if (campos != "")
                        campos += ", ";
                    campos = campos + " fechaTermino='" + CtrlCorreccionIndizacion1.mtxtfechaTerminio.Text.Replace("'", "''") + "'";
                    valorInicial = ListView1.Items[indice].SubItems["fechatermino"].Text;
                    valorFinal = CtrlCorreccionIndizacion1.mtxtfechaTerminio.Text;
                    Debug.Print("valor inicial -->" + valorInicial);
                    Debug.Print("valor final --> " + valorFinal);
                    persistirLogModificacionesDRASARIX(Conversions.ToInteger(frmContenedorMDI.oLote._idlote), ListView1.Items[indice].SubItems[0].Text, "fechatermino", valorInicial, valorFinal);
                }

                // The document type is compared by numeric value through Conversion.Val, so "07"
                // and "7" count as equal, and a changed value is stored as the normalised number.
                if (Conversion.Val(CtrlCorreccionIndizacion1.txtCodigoDoc.Text) != Conversion.Val(ListView1.Items[indice].SubItems["tipodocumento"].Text))
                {
                    if (campos != "")
                        campos += ", ";
                    campos = campos + " tipodocumento ='" + Conversions.ToString(Conversion.Val(CtrlCorreccionIndizacion1.txtCodigoDoc.Text)) + "'";
                    valorInicial = ListView1.Items[indice].SubItems["tipodocumento"].Text;
                    valorFinal = CtrlCorreccionIndizacion1.txtCodigoDoc.Text;
                    Debug.Print("valor inicial -->" + valorInicial);
                    Debug.Print("valor final --> " + valorFinal);
                    persistirLogModificacionesDRASARIX(Conversions.ToInteger(frmContenedorMDI.oLote._idlote), ListView1.Items[indice].SubItems[0].Text, "tipodocumento", valorInicial, valorFinal);
                }


                // hemos terminado de identificar los campos modificados ahora le añadimos la coma en caso de que se requiera
                if (campos != "")
                    campos += ", ";
                // corregidoDRASARIX is always set to 1, even when nothing changed. In that case
                // the statement is just "UPDATE documentos SET  corregidoDRASARIX = 1 where ...".
                SQL = "UPDATE documentos SET " + campos + " corregidoDRASARIX = 1 where iddocumento='" + ListView1.Items[indice].SubItems[0].Text + "'";
                Debug.Print(SQL);
                if (!LibreriaCadenaProduccion.Datos.GeneralSQL.clsAccesoDatosSQL.ejecutaSQLEjecucion(SQL, frmContenedorMDI.oProyecto._obtenerCadenaConexionProyecto, ref filasAfectadas, true))
                {
                    if (filasAfectadas == -2146232060)
                        MessageBox.Show("Algunos de los campos introducidos no son correctos.");
                    return false;
                }

                // se comprueba cuantas paginas del lote se han corregido y se compara con la tolerancia
                string SQLtolerancia = "SELECT idlote,iddocumento FROM [LOGCORRECCIONPAED] where idlote = " + frmContenedorMDI.oLote._idlote + " group by idlote,iddocumento";
                DataTable resultadosSQLTolerancia = LibreriaCadenaProduccion.Datos.GeneralSQL.clsAccesoDatosSQL.ejecutarSQLDirectaTable(SQLtolerancia, frmContenedorMDI.oProyecto._obtenerCadenaConexionProyecto);
                // With tolerancia 3, a fourth document with logged changes gives 4 > 3 and starts
                // a full review.
                if (resultadosSQLTolerancia.Rows.Count > tolerancia)
                {
                    MessageBox.Show("Se ha superado en numero máximo de correcciones en el lote, se tienen que revisar todo el lote");
                    // se han detectado demasiados errores en el lote, se revisara de nuevo todo el lote
                    string SQLresetearProceso = "Update documentos set corregidoDRASARIX = null,aleatorio = 1 where idlote = " + frmContenedorMDI.oLote._idlote;
                    int filasReseteo = -1;
                    LibreriaCadenaProduccion.Datos.GeneralSQL.clsAccesoDatosSQL.ejecutaSQLEjecucion(SQLresetearProceso, frmContenedorMDI.oProyecto._obtenerCadenaConexionProyecto, ref filasReseteo, true);
                    // The cursor goes back to the first item of the reloaded list, which now holds
                    // every page.
                    this.indice = 0;
                    this.actualizarDatosListView();
                    this.CtrlCorreccionIndizacion1.lblpagina.Text = (indice + 1).ToString();
                    string ruta = this.rutaImagenes + @"\" + ListView1.Items[indice].SubItems["nomArchivoTIF"].Text;
                    AxImgeditLibCtl.AxImgEdit IMGeditPrincipal = this.IMGeditPrincipal;
                    AxImgeditLibCtl.AxImgEdit ImgEditLupa = this.ImgEditLupa;
                    this.mostrarImagen(ref IMGeditPrincipal, ref ImgEditLupa, ruta);
                    this.ImgEditLupa = ImgEditLupa;
                    this.IMGeditPrincipal = IMGeditPrincipal;
                    this.cargarDatosImagenActual();
                    // establecemos tolerancia para que los resultados no sean infinitos
                    tolerancia = 10000;
                    // Returning false keeps bajarAbajo from advancing past the first page that was
                    // just loaded.
                    return false;
                }

                return true;
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error al guardar los datos de indizacion del documento");
                return false;
            }
        }


        public bool comprobarDatosCumplimentados(ref string mensaje)
        {
            bool resultado = true;
            // Every missing field is collected, not just the first. An empty type and episode give
            // "Tipo documento Episodio ".
            mensaje = "";
            if (CtrlCorreccionIndizacion1.txtCodigoDoc.Text == "")
            {
                mensaje = "Tipo documento";
                resultado = false;
            }

            if (CtrlCorreccionIndizacion1.txtNumicu.Text == "")
            {
                mensaje += " Episodio ";
                resultado = false;
            }

            // The masked date counts as empty when nothing but its slashes and spaces remains
            // after trimming.
            if (Strings.Trim(Strings.Replace(CtrlCorreccionIndizacion1.mtxtFEchainicio.Text, "/", "", 1, -1, Microsoft.VisualBasic.CompareMethod.Binary)) == "")
            {
                mensaje += " Fecha documento";
                resultado = false;
            }

            if (CtrlCorreccionIndizacion1.txtNumHistoria.Text == "")
            {
                mensaje += " Numhistoria ";
                resultado = false;
            }

            // The prefix is added even when nothing is missing, so callers must rely on the return
            // value.
            mensaje = "Falta por cumplimentar los siguientes campos: \r" + mensaje;
            return resultado;
        }

        public void cargarDatosImagenActual()
        {
            try
            {
                // The whole list item is handed to the correction control before its text boxes
                // are filled.
                this.CtrlCorreccionIndizacion1.SetDocumentoActual = ListView1.Items[indice];
                // For pages already indexed, every field is loaded from the list item; otherwise
                // only the history number is set here.
                if (Strings.Trim(ListView1.Items[indice].SubItems["indizado"].Text) == "1")
                {
                    this.CtrlCorreccionIndizacion1.txtNumHistoria.Text = ListView1.Items[indice].SubItems["numhistoria"].Text;
                    this.CtrlCorreccionIndizacion1.mtxtFEchainicio.Text = ListView1.Items[indice].SubItems["fechainicio"].Text;
                    this.CtrlCorreccionIndizacion1.mtxtfechaTerminio.Text = ListView1.Items[indice].SubItems["fechatermino"].Text;
                    this.CtrlCorreccionIndizacion1.txtServicio.Text = ListView1.Items[indice].SubItems["codserviciopaed"].Text;
                    this.CtrlCorreccionIndizacion1.txtNumicu.Text = ListView1.Items[indice].SubItems["numicu"].Text;

                    this.CtrlCorreccionIndizacion1.txtCodigoDoc.Text = ListView1.Items[indice].SubItems["tipodocumento"].Text;
                }
                else
                {
                    this.CtrlCorreccionIndizacion1.txtNumHistoria.Text = ListView1.Items[indice].SubItems["numhistoria"].Text;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Ocurrio un error al cargar los datos del documento");
            }
        }

        private void CtrlBotonGrande1_eClick(object sender, EventArgs e)
        {
            try
            {
                // Counts sampled pages of the lot whose corregidoDRASARIX is null or not 1; any
                // such page blocks closing.
                if (Operators.ConditionalCompareObjectGreater(LibreriaCadenaProduccion.Datos.GeneralSQL.clsAccesoDatosSQL.ObtenerListadoParaValorParametro("documentos", "count(*)", "((corregidoDRASARIX is null or corregidoDRASARIX <> 1) and aleatorio=1) and idlote", frmContenedorMDI.oLote._idlote, frmContenedorMDI.oProyecto._obtenerCadenaConexionProyecto, null, null, null).Rows[0][0], 0, false))
                    MessageBox.Show("Para cerrar el lote debe de indizar todos los documentos");
                else
                {
                    // Closes the lot with the state "Correccion general" and stamps the
                    // CorreccionDRASARIX closing date and user columns.
                    LibreriaCadenaProduccion.Datos.Produccion.cadenaproduccion.clsAccesoDatosLote.CerrarLoteCorreccionDRASARIX(frmContenedorMDI.oUsuario._login, frmContenedorMDI.oLote._idlote, frmContenedorMDI.oProyecto._obtenerCadenaConexionProyecto);
                    // The container's document, lot and project are cleared, and its action is set
                    // to insertarLote. This happens only after the close call, which still reads
                    // oLote and oProyecto.
                    if (!Information.IsNothing(frmContenedorMDI.oDocumento))
                        frmContenedorMDI.oDocumento = null;
                    if (!Information.IsNothing(frmContenedorMDI.oFuncionAplicacion))
                        frmContenedorMDI.oFuncionAplicacion = frmContenedorMDI.Accion.insertarLote;
                    if (!Information.IsNothing(frmContenedorMDI.oLote))
                        frmContenedorMDI.oLote = null;
                    if (!Information.IsNothing(frmContenedorMDI.oProyecto))
                        frmContenedorMDI.oProyecto = null;
                    // Close runs the FormClosing handler, which uses oUsuario and the cached
                    // rutaImagenes rather than the project that was just cleared.
                    Close();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Ocurrio un error al cerrar el lote");
            }
        }
        /// <summary>
        /// Procedimiento para mostrar la imagen en el AXImagen de edicion de las imagenes 
        /// </summary>
        /// <param name="var_ImgEditPrincipal"></param>
        /// <param name="var_imgEditlupa"></param>
        /// <param name="ruta"></param>
        /// <remarks></remarks>
        public void mostrarImagen(ref AxImgeditLibCtl.AxImgEdit var_ImgEditPrincipal, ref AxImgeditLibCtl.AxImgEdit var_imgEditlupa, string ruta)
        {
            try
            {
                // When the file is missing, a message is shown and both controls keep the previous
                // image.
                if (File.Exists(ruta))
                {
                    // limpiamos las imagenes
                    {
                        // The form's IMGeditPrincipal and ImgEditLupa properties are used here
                        // rather than the ref parameters; callers pass those same controls.
                        var withBlock = IMGeditPrincipal;
                        withBlock.ClearDisplay();
                        withBlock.Image = "";
                        withBlock.Image = ruta;
                        withBlock.FitTo(0);
                        withBlock.Display();
                        withBlock.Refresh();
                        withBlock = null;
                    }
                    {
                        var withBlock = ImgEditLupa;
                        withBlock.ClearDisplay();
                        withBlock.Image = "";
                        withBlock.Image = ruta;
                        withBlock.FitTo(0);
                        withBlock.Display();
                        withBlock.Refresh();
                        withBlock = null;
                    }
                }
                else
                {
                    MessageBox.Show("No se ha encontrado la imagen en la ruta solicitada ");
                }
            }
            catch (Exception exp)
            {
                // Errors from the image controls are shown with their own message in a critical
                // box.
                Interaction.MsgBox(exp.Message, MsgBoxStyle.Critical, "Incidencia de aplicacion");
            }
        }

        private void IMGeditPrincipal_SelectionRectDrawn(object sender, AxImgeditLibCtl._DImgEditEvents_SelectionRectDrawnEvent e)
        {
            try
            {
                // The rectangle drawn on the main image is divided by 3 before being applied to
                // the magnifier. A 300×90 selection at (600,150) becomes 100×30 at (200,50).
                int marginLeft = (int)Math.Round(e.left / 3.0);
                int marginTop = (int)Math.Round(e.top / 3.0);
                int marginWidth = (int)Math.Round(e.width / 3.0);
                int marginHeight = (int)Math.Round(e.height / 3.0);
                // The magnifier is set to zoom 10 and displayed, then zoomed to the scaled
                // rectangle, and finally given an empty selection.
                ImgEditLupa.Zoom = 10f;
                ImgEditLupa.Display();
                ImgEditLupa.DrawSelectionRect(marginLeft, marginTop, marginWidth, marginHeight);
                ImgEditLupa.ZoomToSelection();
                ImgEditLupa.Refresh();
                ImgEditLupa.DrawSelectionRect(0, 0, 0, 0);
            }
            catch (Exception exp)
            {
                MessageBox.Show("Ocurrio un error al mostrar la imagen de la seleccion");
            }
        }

        private void escribirInicioSesion()
        {
            // Lines are separated with "\r" and framed by banner lines.
            string cadena = "=======INICIO DEL PROCESO DE INDIZACION=========" + "\r";
            cadena += "Usuario: " + frmContenedorMDI.oUsuario._login + "\r";
            cadena += "Fecha: " + DateTime.Now.ToLongDateString() + "\r";
            cadena += "Hora: " + DateTime.Now.ToLongTimeString() + "\r";
            cadena += "======================================================" + "\r";
            // clsFormato.centrado takes the box by ref, so it is copied to a local and assigned
            // back to the property.
            RichTextBox richtextboxtemporal = RichTextBox1;
            clsFormato.centrado(ref richtextboxtemporal, cadena);
            RichTextBox1 = richtextboxtemporal;
        }

        private void escribirFinSesion()
        {
            string cadena = "=======fin del procesoindizacion=========" + "\r";
            cadena += "Usuario: " + frmContenedorMDI.oUsuario._login + "\r";
            cadena += "Fecha: " + DateTime.Now.ToLongDateString() + "\r";
            cadena += "Hora: " + DateTime.Now.ToLongTimeString() + "\r";
            cadena += "======================================================" + "\r";
            // The same by-ref round trip as in escribirInicioSesion appends the end banner to the
            // log.
            RichTextBox richtextboxtemporal = RichTextBox1;
            clsFormato.centrado(ref richtextboxtemporal, cadena);
            RichTextBox1 = richtextboxtemporal;
        }

        private void frmcorreccionGeneral_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The end banner is appended before saving, so the file holds both the start and the
            // end of the session.
            escribirFinSesion();
            // The file is placed in the image folder and named "indizacion" plus the login, the
            // short date and the long time with "/" and ":" removed, plus ".rtf".
            string nombre = this.rutaImagenes + @"\indizacion" + frmContenedorMDI.oUsuario._login + Strings.Replace(DateTime.Now.ToShortDateString(), "/", "", 1, -1, Microsoft.VisualBasic.CompareMethod.Binary) + Strings.Replace(DateTime.Now.ToLongTimeString(), ":", "", 1, -1, Microsoft.VisualBasic.CompareMethod.Binary) + ".rtf";
            RichTextBox1.SaveFile(nombre, RichTextBoxStreamType.RichText);
        }

        private object persistirLogModificacionesDRASARIX(int idlote, string iddocumento, string campoModificacio, string valorini, string valorfin)
        {
            string ConsultaSQL;
            // Builds one audit row per changed field, with the user id taken from the container.
            // idlote and iddocumento go in unquoted as numbers, and the values have their single
            // quotes doubled.
            ConsultaSQL = "INSERT INTO LOGCORRECCIONPAED (idlote,iddocumento,campomodificado,valorinicial,valorfinal,usuario) VALUES  (" + idlote + "," + iddocumento + ",'" + campoModificacio + "','" + (valorini ?? "").Replace("'", "''") + "','" + (valorfin ?? "").Replace("'", "''") + "'," + "'" + frmContenedorMDI.oUsuario._id + "' )";
            int filasAfectadas = -1;
            // Returns a boxed bool: true when the insert succeeded.
            if (LibreriaCadenaProduccion.Datos.GeneralSQL.clsAccesoDatosSQL.ejecutaSQLEjecucion(ConsultaSQL, frmContenedorMDI.oProyecto._obtenerCadenaConexionProyecto, ref filasAfectadas, true))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        private void cmbAvance_Click(object sender, EventArgs e)
        {
            // The button is disabled while the page is saved and the cursor moves, so a click that
            // arrives while a message box is open cannot start a second save. bajarAbajo catches
            // its own exceptions, so the button is re-enabled afterwards.
            cmbAvance.Enabled = false;
            this.bajarAbajo();
            cmbAvance.Enabled = true;
        }

        private void cmbRetroceso_Click(object sender, EventArgs e)
        {
            // The button is disabled while subirArriba runs and re-enabled when it returns.
            cmbRetroceso.Enabled = false;
            this.subirArriba();
            cmbRetroceso.Enabled = true;
        }

        private void CtrlCorreccionIndizacion1_Load(object sender, EventArgs e)
        {
        }
    }
}
