/*
 * Lets an operator review the scanned pages of the current lot: a grid lists each document, and an
 * ActiveX image-edit control shows the page that is selected. On load, inicializarDatos reads the
 * image folder, the incidence shortcut table and the lot type, then fnc_actualizaGrid fills
 * dt_documentos, binds it to grdDocumentos and selects a row. Each selection goes through
 * moverRegistro or fnc_seleccionRegistro, which loads the image and marks the document as
 * verified. Keys pressed on the grid move between rows, mark or clear incidences, delete pages,
 * zoom or rotate; a rotation is written to the database by GuardarImagenRotada before the next key
 * is handled. The code reads rows as dt_documentos.Rows[grdDocumentos.CurrentRow.Index], which
 * works because the grid is bound to that table and none of its columns can be sorted. Closing the
 * lot writes the lot type, closes the lot and clears the shared state held on frmContenedorMDI.
 */
namespace Digitalización
{
    using global::LibreriaCadenaProduccion.Controles.Botones;
    using global::LibreriaCadenaProduccion.Datos.GeneralSQL;
    using global::LibreriaCadenaProduccion.Datos.Produccion;
    using global::LibreriaCadenaProduccion.Datos.Produccion.cadenaproduccion;
    using global::LibreriaCadenaProduccion.Entidades;
    using global::LibreriaCadenaProduccion.Entidades.Operaciones;
    using global::Digitalización.My;
    using Microsoft.VisualBasic;
    using Microsoft.VisualBasic.CompilerServices;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;
    using System.Diagnostics;
    using System.Drawing;
    using System.IO;
    using System.Linq;
    using System.Runtime.CompilerServices;
    using System.Threading;
    using System.Windows.Forms;

    [DesignerGenerated]
    public class frmVerificacion : Form
    {
        private IContainer components;
        /// <summary>
        /// ActiveX image-edit control that shows the current page. Its Image property takes a file
        /// path string rather than an Image object, as inicializarDatos and imagen_muestra show.
        /// </summary>
        private AxImgeditLibCtl.AxImgEdit _PictureBox1;

        /// <summary>
        /// Each control is held in a private field behind a property with a synchronized setter.
        /// Where the setter wires events, it detaches the handler from the old control and attaches
        /// it to the new one, so each control has exactly one subscription after
        /// InitializeComponent assigns it.
        /// </summary>
        internal virtual AxImgeditLibCtl.AxImgEdit PictureBox1
        {
            get
            {
                return _PictureBox1;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _PictureBox1 = value;
            }
        }

        private GroupBox _GroupBox4;

        internal virtual GroupBox GroupBox4
        {
            get
            {
                return _GroupBox4;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _GroupBox4 = value;
            }
        }

        private Button _btnAnt;

        internal virtual Button btnAnt
        {
            get
            {
                return _btnAnt;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                // Detaching from the previous button before attaching to the new one keeps
                // btnAnt_Click from firing twice per click if the property is ever set again.
                EventHandler val = btnAnt_Click;
                var withEvents = _btnAnt;
                if (withEvents != null)
                    withEvents.Click -= val;

                _btnAnt = value;
                withEvents = _btnAnt;
                if (withEvents != null)
                    withEvents.Click += val;
            }
        }

        private GroupBox _GroupBox2;

        internal virtual GroupBox GroupBox2
        {
            get
            {
                return _GroupBox2;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _GroupBox2 = value;
            }
        }

        private DataGridView _grdDocumentos;

        internal virtual DataGridView grdDocumentos
        {
            get
            {
                return _grdDocumentos;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                // All four grid handlers are detached and attached together. Only RowPrePaint,
                // KeyDown and MouseClick do any work; row colouring and every keyboard action of
                // the form depend on these subscriptions.
                DataGridViewRowPrePaintEventHandler rowPrePaint = DataGridView1_RowPrePaint;
                KeyEventHandler keyDown = grdDocumentos_KeyDown;
                MouseEventHandler mouseClick = grdDocumentos_MouseClick;
                DataGridViewCellEventHandler cellContentClick = grdDocumentos_CellContentClick;
                var withEvents = _grdDocumentos;

                if (withEvents != null)
                {
                    withEvents.RowPrePaint -= rowPrePaint;
                    withEvents.KeyDown -= keyDown;
                    withEvents.MouseClick -= mouseClick;
                    withEvents.CellContentClick -= cellContentClick;
                }

                _grdDocumentos = value;
                withEvents = _grdDocumentos;
                if (withEvents != null)
                {
                    withEvents.RowPrePaint += rowPrePaint;
                    withEvents.KeyDown += keyDown;
                    withEvents.MouseClick += mouseClick;
                    withEvents.CellContentClick += cellContentClick;
                }
            }
        }

        private Button _btnSig;

        internal virtual Button btnSig
        {
            get
            {
                return _btnSig;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler val = btnSig_Click;
                var withEvents = _btnSig;
                if (withEvents != null)
                    withEvents.Click -= val;

                _btnSig = value;
                withEvents = _btnSig;
                if (withEvents != null)
                    withEvents.Click += val;
            }
        }

        private ListBox _ListBox1;

        internal virtual ListBox ListBox1
        {
            get
            {
                return _ListBox1;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _ListBox1 = value;
            }
        }

        private CtrlBotonGrande _CtrlBotonGrande1;

        internal virtual CtrlBotonGrande CtrlBotonGrande1
        {
            get
            {
                return _CtrlBotonGrande1;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                // The large button wired to cmdCerrarlote_click closes the lot.
                EventHandler val = cmdCerrarlote_click;
                var withEvents = _CtrlBotonGrande1;
                if (withEvents != null)
                    withEvents.eClick -= val;

                _CtrlBotonGrande1 = value;
                withEvents = _CtrlBotonGrande1;
                if (withEvents != null)
                    withEvents.eClick += val;
            }
        }

        private System.Windows.Forms.PictureBox _PictureBox2;

        internal virtual System.Windows.Forms.PictureBox PictureBox2
        {
            get
            {
                return _PictureBox2;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _PictureBox2 = value;
            }
        }

        [AccessedThroughProperty("pnl_registro")]
        private GroupBox _pnl_registro;

        internal virtual GroupBox pnl_registro
        {
            get
            {
                return _pnl_registro;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _pnl_registro = value;
            }
        }

        private ctrlBotonPequenyo _CtrlRecorte;

        internal virtual ctrlBotonPequenyo CtrlRecorte
        {
            get
            {
                return _CtrlRecorte;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                // Crops the current page's file in place.
                EventHandler val = CtrlRecorte_click;
                var withEvents = _CtrlRecorte;
                if (withEvents != null)
                    withEvents.eClick -= val;

                _CtrlRecorte = value;
                withEvents = _CtrlRecorte;
                if (withEvents != null)
                    withEvents.eClick += val;
            }
        }

        private ctrlBotonPequenyo _CtrlModificar;

        internal virtual ctrlBotonPequenyo CtrlModificar
        {
            get
            {
                return _CtrlModificar;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                // Writes the text of txtNHC into the selected document's record.
                EventHandler val = CtrlModificar_click;
                var withEvents = _CtrlModificar;
                if (withEvents != null)
                    withEvents.eClick -= val;

                _CtrlModificar = value;
                withEvents = _CtrlModificar;
                if (withEvents != null)
                    withEvents.eClick += val;
            }
        }

        private ctrlBotonPequenyo _CtrlBotonPequenyo2;

        internal virtual ctrlBotonPequenyo CtrlBotonPequenyo2
        {
            get
            {
                return _CtrlBotonPequenyo2;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                // Opens frmModificarRango for the current page and lot.
                EventHandler val = CtrlModificarRango_click;
                var withEvents = _CtrlBotonPequenyo2;
                if (withEvents != null)
                    withEvents.eClick -= val;

                _CtrlBotonPequenyo2 = value;
                withEvents = _CtrlBotonPequenyo2;
                if (withEvents != null)
                    withEvents.eClick += val;
            }
        }

        private TextBox _txtNHC;

        internal virtual TextBox txtNHC
        {
            get
            {
                return _txtNHC;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _txtNHC = value;
            }
        }

        private Label _Label1;

        internal virtual Label Label1
        {
            get
            {
                return _Label1;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _Label1 = value;
            }
        }

        [AccessedThroughProperty("Label2")]
        private Label _Label2;

        internal virtual Label Label2
        {
            get
            {
                return _Label2;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _Label2 = value;
            }
        }

        private ctrlBotonPequenyo _CtrlForzarLectura;

        internal virtual ctrlBotonPequenyo CtrlForzarLectura
        {
            get
            {
                return _CtrlForzarLectura;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                // Fills txtNHC with the barcode read from the current page's image.
                EventHandler val = CtrlForzarLectura_eClick;
                var withEvents = _CtrlForzarLectura;
                if (withEvents != null)
                    withEvents.eClick -= val;

                _CtrlForzarLectura = value;
                withEvents = _CtrlForzarLectura;
                if (withEvents != null)
                    withEvents.eClick += val;
            }
        }

        private GroupBox _GroupBox1;

        internal virtual GroupBox GroupBox1
        {
            get
            {
                return _GroupBox1;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _GroupBox1 = value;
            }
        }

        private RadioButton _Tipo2;

        /// <summary>
        /// Tipo1 ("Historias") and Tipo2 ("Diario") hold the lot type. inicializarDatos loads it
        /// from LOTES.DAT and cmdCerrarlote_click writes it back.
        /// </summary>
        internal virtual RadioButton Tipo2
        {
            get
            {
                return _Tipo2;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _Tipo2 = value;
            }
        }

        private RadioButton _Tipo1;

        internal virtual RadioButton Tipo1
        {
            get
            {
                return _Tipo1;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _Tipo1 = value;
            }
        }

        /// <summary>
        /// The image is passed by ref, so a handler can replace it or keep it. fnc_hiloFuncion
        /// never disposes the image it passes.
        /// </summary>
        public delegate void cargadoImagenEventHandler(ref Image imagen);

        private cargadoImagenEventHandler cargadoImagenEvent;

        /// <summary>
        /// Raised once in inicializarDatos with the keyboard help text, so whoever hosts the form
        /// can show it.
        /// </summary>
        public delegate void e_cambia_textoEventHandler(string texto);

        private e_cambia_textoEventHandler e_cambia_textoEvent;

        /// <summary>
        /// Folder that holds the lot's images. File paths are built as this folder, a backslash and
        /// the NomArchivo cell of the row.
        /// </summary>
        private string imagenes_ruta;
        /// <summary>
        /// Path that fnc_hiloFuncion loads.
        /// </summary>
        private string imagen_visualizada_ruta;
        private string imagenes_ruta_servidor;
        private int documento_id;
        private bool documento_cambio;
        /// <summary>
        /// Rows of Codigo and codigoAscii for incidence types that have a shortcut key. The table
        /// is handed to MarcarIndidenciaDocumento so a key code can be turned into an incidence.
        /// </summary>
        private DataTable teclas_marcarIncidencias;
        /// <summary>
        /// Set true when a rotation is tried and reset by fnc_cargaImagen on every image load.
        /// GuardarImagenRotada reads it to decide whether to record a rotation in the database.
        /// </summary>
        private bool imagen_rotada;
        /// <summary>
        /// Result of the last grid query. It is also the grid's DataSource, so its row indices are
        /// the grid's row indices.
        /// </summary>
        private DataTable dt_documentos;
        /// <summary>
        /// One static bold font shared by every row that has an incidence, instead of a new Font
        /// per painted row.
        /// </summary>
        private static readonly Font fuenteIncidencia = new Font("Microsoft Sans Serif", 8, FontStyle.Bold);
        private Thread _imagen_hilo;
        private string imagen_ruta_actual;
        /// <summary>
        /// Path of a blank placeholder TIFF that the control shows before any document is loaded.
        /// </summary>
        private string tmpTemporal;
        private string incidencias_tipo;

        /// <summary>
        /// Disposing base in finally means the form is torn down even if disposing the designer
        /// components throws.
        /// </summary>
        [DebuggerNonUserCode]
        protected override void Dispose(bool disposing)
        {
            try
            {
                if (disposing && components != null)
                    components.Dispose();
            }
            finally
            {
                base.Dispose(disposing);
            }
        }

        /// <summary>
        /// Designer layout. Assigning each control to its property also runs the event wiring in
        /// that property's setter. BeginInit and SuspendLayout calls at the start are paired with
        /// EndInit and ResumeLayout at the end so the layout is computed once.
        /// </summary>
        [DebuggerStepThrough]
        private void InitializeComponent()
        {
            var resources = new ComponentResourceManager(typeof(frmVerificacion));
            PictureBox1 = new AxImgeditLibCtl.AxImgEdit();
            grdDocumentos = new RejillaDocumentos();
            ListBox1 = new ListBox();
            GroupBox4 = new GroupBox();
            btnSig = new Button();
            btnAnt = new Button();
            GroupBox2 = new GroupBox();
            CtrlBotonGrande1 = new CtrlBotonGrande();
            PictureBox2 = new System.Windows.Forms.PictureBox();
            pnl_registro = new GroupBox();
            CtrlForzarLectura = new ctrlBotonPequenyo();
            CtrlRecorte = new ctrlBotonPequenyo();
            CtrlModificar = new ctrlBotonPequenyo();
            CtrlBotonPequenyo2 = new ctrlBotonPequenyo();
            txtNHC = new TextBox();
            Label1 = new Label();
            Label2 = new Label();
            GroupBox1 = new GroupBox();
            Tipo2 = new RadioButton();
            Tipo1 = new RadioButton();
            ((ISupportInitialize)PictureBox1).BeginInit();
            ((ISupportInitialize)grdDocumentos).BeginInit();
            GroupBox4.SuspendLayout();
            GroupBox2.SuspendLayout();
            ((ISupportInitialize)PictureBox2).BeginInit();
            PictureBox2.SuspendLayout();
            pnl_registro.SuspendLayout();
            GroupBox1.SuspendLayout();
            SuspendLayout();
            // 
            // PictureBox1
            // 
            PictureBox1.Dock = DockStyle.Fill;
            PictureBox1.Location = new Point(0, 0);
            PictureBox1.Name = "PictureBox1";
            PictureBox1.OcxState = (AxHost.State)resources.GetObject("PictureBox1.OcxState");
            PictureBox1.Size = new Size(471, 550);
            PictureBox1.TabIndex = 100;
            PictureBox1.TabStop = false;
            PictureBox1.Tag = "100";
            // 
            // grdDocumentos
            // 
            grdDocumentos.AllowUserToAddRows = false;
            grdDocumentos.AllowUserToDeleteRows = false;
            grdDocumentos.AllowUserToResizeRows = false;
            grdDocumentos.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Right;
            grdDocumentos.Location = new Point(480, 53);
            grdDocumentos.Name = "grdDocumentos";
            grdDocumentos.ReadOnly = true;
            grdDocumentos.RowHeadersWidth = 25;
            grdDocumentos.RowTemplate.ReadOnly = true;
            grdDocumentos.RowTemplate.Resizable = DataGridViewTriState.False;
            grdDocumentos.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            grdDocumentos.Size = new Size(535, 425);
            grdDocumentos.TabIndex = 1;
            grdDocumentos.Tag = "1";
            // 
            // ListBox1
            // 
            ListBox1.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            ListBox1.FormattingEnabled = true;
            ListBox1.Items.AddRange(new object[]
            {
                "Sin incidencia     Num0    Mal digi.            Num7    Girar             +",
                "FIP incorrecto    Num1   Solapados      \tNum9   Sin caratula    x            ",
                "Fuera de sitio    Num3    Carat. Camb.    N         Zoom              *",
                "Para Borrar        Num4    BC. Erroneo      U        ",
                "Docs Desor.       Num6    Fmt. no valido   V",
                "   "
            });
            ListBox1.Location = new Point(685, 486);
            ListBox1.Name = "ListBox1";
            ListBox1.Size = new Size(330, 69);
            ListBox1.TabIndex = 9;
            ListBox1.Tag = "9";
            // 
            // GroupBox4
            // 
            GroupBox4.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            GroupBox4.Controls.Add(btnSig);
            GroupBox4.Controls.Add(btnAnt);
            GroupBox4.Location = new Point(480, 484);
            GroupBox4.Name = "GroupBox4";
            GroupBox4.Size = new Size(49, 69);
            GroupBox4.TabIndex = 8;
            GroupBox4.TabStop = false;
            GroupBox4.Text = "Imagen";
            // 
            // btnSig
            // 
            btnSig.Location = new Point(22, 15);
            btnSig.Name = "btnSig";
            btnSig.Size = new Size(20, 45);
            btnSig.TabIndex = 14;
            btnSig.Tag = "14";
            btnSig.Text = ">";
            btnSig.UseVisualStyleBackColor = true;
            // 
            // btnAnt
            // 
            btnAnt.Location = new Point(5, 15);
            btnAnt.Name = "btnAnt";
            btnAnt.Size = new Size(18, 45);
            btnAnt.TabIndex = 13;
            btnAnt.Tag = "13";
            btnAnt.Text = "<";
            btnAnt.UseVisualStyleBackColor = true;
            // 
            // GroupBox2
            // 
            GroupBox2.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            GroupBox2.Controls.Add(CtrlBotonGrande1);
            GroupBox2.Location = new Point(532, 484);
            GroupBox2.Name = "GroupBox2";
            GroupBox2.Size = new Size(66, 69);
            GroupBox2.TabIndex = 7;
            GroupBox2.TabStop = false;
            GroupBox2.Text = "Lote";
            // 
            // CtrlBotonGrande1
            // 
            CtrlBotonGrande1.BackColor = Color.Transparent;
            CtrlBotonGrande1.EnabledBoton = true;
            CtrlBotonGrande1.Location = new Point(3, 19);
            CtrlBotonGrande1.Name = "CtrlBotonGrande1";
            CtrlBotonGrande1.pImagenMouseEnter = (Image)resources.GetObject("CtrlBotonGrande1.pImagenMouseEnter");
            CtrlBotonGrande1.pImagenMouseLeave = (Image)resources.GetObject("CtrlBotonGrande1.pImagenMouseLeave");
            CtrlBotonGrande1.pImagenMouseOver = (Image)resources.GetObject("CtrlBotonGrande1.pImagenMouseOver");
            CtrlBotonGrande1.Size = new Size(59, 41);
            CtrlBotonGrande1.TabIndex = 50;
            CtrlBotonGrande1.Tag = "50";
            CtrlBotonGrande1.TextoBoton = "Cerrar Lote";
            // 
            // PictureBox2
            // 
            PictureBox2.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            PictureBox2.Controls.Add(PictureBox1);
            PictureBox2.Location = new Point(3, 3);
            PictureBox2.Name = "PictureBox2";
            PictureBox2.Size = new Size(471, 550);
            PictureBox2.TabIndex = 101;
            PictureBox2.TabStop = false;
            // 
            // pnl_registro
            // 
            pnl_registro.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            pnl_registro.Controls.Add(CtrlForzarLectura);
            pnl_registro.Controls.Add(CtrlRecorte);
            pnl_registro.Controls.Add(CtrlModificar);
            pnl_registro.Controls.Add(CtrlBotonPequenyo2);
            pnl_registro.Controls.Add(txtNHC);
            pnl_registro.Controls.Add(Label1);
            pnl_registro.Controls.Add(Label2);
            pnl_registro.Location = new Point(480, 4);
            pnl_registro.Name = "pnl_registro";
            pnl_registro.Size = new Size(535, 43);
            pnl_registro.TabIndex = 103;
            pnl_registro.TabStop = false;
            // 
            // CtrlForzarLectura
            // 
            CtrlForzarLectura.BackColor = Color.Transparent;
            CtrlForzarLectura.EnabledBoton = true;
            CtrlForzarLectura.Location = new Point(254, 17);
            CtrlForzarLectura.Name = "CtrlForzarLectura";
            CtrlForzarLectura.pImagenMouseEnter = (Image)resources.GetObject("CtrlForzarLectura.pImagenMouseEnter");
            CtrlForzarLectura.pImagenMouseLeave = (Image)resources.GetObject("CtrlForzarLectura.pImagenMouseLeave");
            CtrlForzarLectura.pImagenMouseOver = (Image)resources.GetObject("CtrlForzarLectura.pImagenMouseOver");
            CtrlForzarLectura.Size = new Size(63, 20);
            CtrlForzarLectura.TabIndex = 117;
            CtrlForzarLectura.TextoBoton = "Forzar CB";
            // 
            // CtrlRecorte
            // 
            CtrlRecorte.BackColor = Color.Transparent;
            CtrlRecorte.EnabledBoton = true;
            CtrlRecorte.Location = new Point(323, 16);
            CtrlRecorte.Name = "CtrlRecorte";
            CtrlRecorte.pImagenMouseEnter = (Image)resources.GetObject("CtrlRecorte.pImagenMouseEnter");
            CtrlRecorte.pImagenMouseLeave = (Image)resources.GetObject("CtrlRecorte.pImagenMouseLeave");
            CtrlRecorte.pImagenMouseOver = (Image)resources.GetObject("CtrlRecorte.pImagenMouseOver");
            CtrlRecorte.Size = new Size(63, 20);
            CtrlRecorte.TabIndex = 116;
            CtrlRecorte.TextoBoton = "Recortar";
            // 
            // CtrlModificar
            // 
            CtrlModificar.BackColor = Color.Transparent;
            CtrlModificar.EnabledBoton = true;
            CtrlModificar.Location = new Point(392, 16);
            CtrlModificar.Name = "CtrlModificar";
            CtrlModificar.pImagenMouseEnter = (Image)resources.GetObject("CtrlModificar.pImagenMouseEnter");
            CtrlModificar.pImagenMouseLeave = (Image)resources.GetObject("CtrlModificar.pImagenMouseLeave");
            CtrlModificar.pImagenMouseOver = (Image)resources.GetObject("CtrlModificar.pImagenMouseOver");
            CtrlModificar.Size = new Size(63, 20);
            CtrlModificar.TabIndex = 115;
            CtrlModificar.TextoBoton = "Modificar";
            // 
            // CtrlBotonPequenyo2
            // 
            CtrlBotonPequenyo2.BackColor = Color.Transparent;
            CtrlBotonPequenyo2.EnabledBoton = true;
            CtrlBotonPequenyo2.Location = new Point(461, 16);
            CtrlBotonPequenyo2.Name = "CtrlBotonPequenyo2";
            CtrlBotonPequenyo2.pImagenMouseEnter = (Image)resources.GetObject("CtrlBotonPequenyo2.pImagenMouseEnter");
            CtrlBotonPequenyo2.pImagenMouseLeave = (Image)resources.GetObject("CtrlBotonPequenyo2.pImagenMouseLeave");
            CtrlBotonPequenyo2.pImagenMouseOver = (Image)resources.GetObject("CtrlBotonPequenyo2.pImagenMouseOver");
            CtrlBotonPequenyo2.Size = new Size(63, 20);
            CtrlBotonPequenyo2.TabIndex = 109;
            CtrlBotonPequenyo2.TextoBoton = "M Rango";
            // 
            // txtNHC
            // 
            txtNHC.Location = new Point(31, 13);
            txtNHC.Name = "txtNHC";
            txtNHC.Size = new Size(56, 20);
            txtNHC.TabIndex = 3;
            // 
            // Label1
            // 
            Label1.AutoSize = true;
            Label1.Location = new Point(1, 16);
            Label1.Name = "Label1";
            Label1.Size = new Size(30, 13);
            Label1.TabIndex = 50;
            Label1.Text = "NHC";
            // 
            // Label2
            // 
            Label2.AutoSize = true;
            Label2.Location = new Point(42, 17);
            Label2.Name = "Label2";
            Label2.Size = new Size(25, 13);
            Label2.TabIndex = 2;
            Label2.Text = "ICU";
            Label2.Visible = false;
            // 
            // GroupBox1
            // 
            GroupBox1.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            GroupBox1.Controls.Add(Tipo2);
            GroupBox1.Controls.Add(Tipo1);
            GroupBox1.Location = new Point(604, 485);
            GroupBox1.Name = "GroupBox1";
            GroupBox1.Size = new Size(75, 69);
            GroupBox1.TabIndex = 106;
            GroupBox1.TabStop = false;
            GroupBox1.Text = "Tipo";
            // 
            // Tipo2
            // 
            Tipo2.AutoSize = true;
            Tipo2.Location = new Point(7, 37);
            Tipo2.Name = "Tipo2";
            Tipo2.Size = new Size(52, 17);
            Tipo2.TabIndex = 1;
            Tipo2.Text = "Diario";
            Tipo2.UseVisualStyleBackColor = true;
            // 
            // Tipo1
            // 
            Tipo1.AutoSize = true;
            Tipo1.Location = new Point(7, 14);
            Tipo1.Name = "Tipo1";
            Tipo1.Size = new Size(65, 17);
            Tipo1.TabIndex = 0;
            Tipo1.Text = "Historias";
            Tipo1.UseVisualStyleBackColor = true;
            // 
            // frmVerificacion
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(1016, 559);
            Controls.Add(GroupBox1);
            Controls.Add(pnl_registro);
            Controls.Add(PictureBox2);
            Controls.Add(ListBox1);
            Controls.Add(grdDocumentos);
            Controls.Add(GroupBox4);
            Controls.Add(GroupBox2);
            Name = "frmVerificacion";
            Text = "Verificacion Digi";
            ((ISupportInitialize)PictureBox1).EndInit();
            ((ISupportInitialize)grdDocumentos).EndInit();
            GroupBox4.ResumeLayout(false);
            GroupBox2.ResumeLayout(false);
            ((ISupportInitialize)PictureBox2).EndInit();
            PictureBox2.ResumeLayout(false);
            pnl_registro.ResumeLayout(false);
            pnl_registro.PerformLayout();
            GroupBox1.ResumeLayout(false);
            GroupBox1.PerformLayout();
            ResumeLayout(false);
        }

        /// <summary>
        /// Lock-free add and remove. The handler list is read, combined (or removed) into a new
        /// delegate, and swapped in with CompareExchange only if the field still holds what was
        /// read; otherwise the loop retries with the newer value. For example, if another thread
        /// adds a handler between the read and the swap, CompareExchange returns that newer list
        /// and the combine is done again on top of it.
        /// </summary>
        public event cargadoImagenEventHandler cargadoImagen
        {
            add
            {
                cargadoImagenEventHandler handler = cargadoImagenEvent;
                cargadoImagenEventHandler handler2;
                do
                {
                    handler2 = handler;
                    cargadoImagenEventHandler value2 = (cargadoImagenEventHandler)Delegate.Combine(handler2, value);
                    handler = Interlocked.CompareExchange(ref cargadoImagenEvent, value2, handler2);
                }
                while ((object)handler != handler2);
            }

            remove
            {
                cargadoImagenEventHandler handler = cargadoImagenEvent;
                cargadoImagenEventHandler handler2;
                do
                {
                    handler2 = handler;
                    cargadoImagenEventHandler value2 = (cargadoImagenEventHandler)Delegate.Remove(handler2, value);
                    handler = Interlocked.CompareExchange(ref cargadoImagenEvent, value2, handler2);
                }
                while ((object)handler != handler2);
            }
        }

        private Thread imagen_hilo
        {
            get
            {
                return _imagen_hilo;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _imagen_hilo = value;
            }
        }

        /// <summary>
        /// Loads the image synchronously on the calling thread and hands it to cargadoImagen
        /// subscribers. The local reference is then dropped, so a subscriber that keeps the image
        /// is responsible for it.
        /// </summary>
        public void fnc_hiloFuncion()
        {
            Image imagen = null;
            // Image.FromFile keeps the source file open for as long as the Image lives, so the
            // file stays locked while any subscriber holds it.
            imagen = Image.FromFile(imagen_visualizada_ruta);
            if (cargadoImagenEvent != null)
                cargadoImagenEvent(ref imagen);
            imagen = null;
        }

        /// <summary>
        /// Draws the image onto a new Bitmap of the same width and height, disposes the original
        /// and nulls the caller's reference, then returns the copy. Because the copy is not tied to
        /// the file, the source file is no longer held. For example, a 2480×3508 page becomes a new
        /// 2480×3508 bitmap drawn into the rectangle (0,0,2480,3508).
        /// </summary>
        public Image fnc_imagenLibera(ref Image imagen)
        {
            Image imaTemp = new Bitmap(imagen.Width, imagen.Height);
            var gfx = Graphics.FromImage(imaTemp);
            gfx.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;
            Rectangle rect = new Rectangle(0, 0, imagen.Width, imagen.Height);
            gfx.DrawImage(imagen, rect);
            gfx.Dispose();
            imagen.Dispose();
            imagen = null;
            return imaTemp;
        }

        public void fnc_releaseTeclado()
        {
            documento_cambio = true;
        }

        /// <summary>
        /// The modo argument is not read. The method only gives the grid focus, so the next keys go
        /// to grdDocumentos_KeyDown.
        /// </summary>
        public void cambioModo(int modo)
        {
            grdDocumentos.Focus();
        }

        public event e_cambia_textoEventHandler e_cambia_texto
        {
            add
            {
                e_cambia_textoEventHandler handler = e_cambia_textoEvent;
                e_cambia_textoEventHandler handler2;
                do
                {
                    handler2 = handler;
                    e_cambia_textoEventHandler value2 = (e_cambia_textoEventHandler)Delegate.Combine(handler2, value);
                    handler = Interlocked.CompareExchange(ref e_cambia_textoEvent, value2, handler2);
                }
                while ((object)handler != handler2);
            }

            remove
            {
                e_cambia_textoEventHandler handler = e_cambia_textoEvent;
                e_cambia_textoEventHandler handler2;
                do
                {
                    handler2 = handler;
                    e_cambia_textoEventHandler value2 = (e_cambia_textoEventHandler)Delegate.Remove(handler2, value);
                    handler = Interlocked.CompareExchange(ref e_cambia_textoEvent, value2, handler2);
                }
                while ((object)handler != handler2);
            }
        }

        /// <summary>
        /// The placeholder TIFF is created only when it is missing: a white 200×300 bitmap saved to
        /// a fixed path. Bitmap.Save throws if the folder does not exist, and that exception
        /// escapes the constructor.
        /// </summary>
        public frmVerificacion() : base()
        {
            Load += this.Form_Load;
            tmpTemporal = "C:\\temp\\tmp.tif";
            incidencias_tipo = "DIGI";
            if (!System.IO.File.Exists(tmpTemporal))
            {
                Bitmap bmp = new Bitmap(200, 300);
                var g = Graphics.FromImage(bmp);
                g.Clear(Color.White);
                bmp.Save(tmpTemporal, System.Drawing.Imaging.ImageFormat.Tiff);
            }
            // Runs after the placeholder exists, so Form_Load can hand its path to PictureBox1.
            InitializeComponent();
        }

        private void Form_Load(object sender, EventArgs e)
        {
            inicializarDatos();
        }

        /// <summary>
        /// Steps run in order inside one try block, so a failure at any step shows its message and
        /// skips the rest. For example, if the DAT query fails, the grid is never filled.
        /// </summary>
        private void inicializarDatos()
        {
            // Shows the blank placeholder until a document is selected.
            PictureBox1.Image = tmpTemporal;
            try
            {
                // Appends the lot id to the designer title. fnc_actualizaGrid later replaces the
                // title entirely.
                this.Text = Text + "- Lote " + frmContenedorMDI.oLote._idlote;
                string texto = "F1  Rotar Imágen; F2 y \"+/-\" Zoom; F5 y \"+/-\" Brillo;F6 y \"+/-\" Contraste; Esc para salir todos los modos";
                if (e_cambia_textoEvent != null)
                    e_cambia_textoEvent(texto);
                imagenes_ruta = clsAccesoDatosProduccion.ObtenerRutaImagenes(frmContenedorMDI.oProyecto._CodigoProyecto, frmContenedorMDI.oLote._idlote, MySettingsProperty.Settings.cadenaConexion);
                grdDocumentos.AlternatingRowsDefaultCellStyle.BackColor = Color.Beige;
                // Only incidence types that have a shortcut letter and are either of type 'digi'
                // or have id 0 become key mappings.
                teclas_marcarIncidencias = clsAccesoDatosSQL.ejecutarSQLDirecta("select idincidencia as Codigo, codigoAscii from tiposincidencias where letraaccesorapido is not null and (tipo = 'digi' or idincidencia=0)", frmContenedorMDI.oProyecto._obtenerCadenaConexionProyecto).Tables[0];
                object dat = clsAccesoDatosSQL.ObtenerValor(frmContenedorMDI.oProyecto._obtenerCadenaConexionProyecto, "SELECT DAT FROM LOTES WHERE IdLote=" + frmContenedorMDI.oLote._idlote);
                // A NULL DAT leaves both radio buttons as the designer set them. Otherwise the
                // value is trimmed and upper-cased, so " historias " selects Tipo1, and any other
                // text selects Tipo2.
                if (!Information.IsDBNull(dat))
                {
                    if (string.Equals(dat.ToString().Trim().ToUpper(), "HISTORIAS", StringComparison.Ordinal))
                    {
                        Tipo1.Checked = true;
                        Tipo2.Checked = false;
                    }
                    else
                    {
                        Tipo1.Checked = false;
                        Tipo2.Checked = true;
                    }
                }
                fnc_actualizaGrid();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Re-queries the whole lot on every call. registroId is a row index, not a document id; an
        /// index past the last row falls back to row 0. For example, registroId 12 with 10 rows
        /// selects row 0.
        /// </summary>
        public void fnc_actualizaGrid(int registroId = 0)
        {
            try
            {
                string sSQL;
                // Documents are joined to their incidences with LEFT JOINs, so a document with no
                // incidence still appears with a null descripcion. A document with several
                // DOCUMENTOSINCIDENCIAS rows appears once per match. ISNULL turns missing girado,
                // Incidencia and CorregidoDigi values into '0', and missing BarcodeDet into 0.
                sSQL = "SELECT dc.idlote as id_lote,dc.pagina,dc.NumHistoria as NHC,dc.eliminada,ti.descripcion, (select TOP 1 NOMBRE from fip where numhistoria=dc.numhistoria) as nombre,(select TOP 1 APELLIDO1 from fip where numhistoria=dc.numhistoria) as APELLIDO1,(select TOP 1 APELLIDO2 from fip where numhistoria=dc.numhistoria) as APELLIDO2,dc.NomArchivoTIF as NomArchivo, isnull(dc.girado,'0') girado,dc.VerificadoDigi,isnull(dc.Incidencia ,'0') Incidencia,isnull(dc.CorregidoDigi ,'0') Corregida,dc.iddocumento as ID,isnull(dc.BarcodeDet,0) BarcodeDet, isnull(dc.CorregidoDigi ,'0') CorregidoDigi, ti.idincidencia as codigo,Isnull(ti.idincidencia,'0') as ID_incidencia from DOCUMENTOS dc LEFT OUTER JOIN DOCUMENTOSINCIDENCIAS di ON dc.IdDocumento = di.IdDocumento LEFT OUTER JOIN TIPOSINCIDENCIAS ti ON di.IdIncidencia = ti.IdIncidencia AND ti.tipo = 'DIGI' WHERE     (dc.idlote = " + frmContenedorMDI.oLote._idlote + ") ORDER BY dc.pagina asc ";
                dt_documentos = clsAccesoDatosSQL.ejecutarSQLDirecta(sSQL, frmContenedorMDI.oProyecto._obtenerCadenaConexionProyecto).Tables[0];
                // Binding creates one grid column per query alias. The column names used below
                // must match those aliases; a missing one makes Columns[name] null and the
                // resulting exception ends in the catch.
                grdDocumentos.DataSource = dt_documentos;
                Text = My.MyProject.Forms.frmContenedorMDI.Text + frmContenedorMDI.oLote._nombreCompleto + " Número Documentos " + dt_documentos.Rows.Count.ToString();
                grdDocumentos.Columns["id_lote"].Visible = true;
                grdDocumentos.Columns["id_lote"].Width = 40;
                grdDocumentos.Columns["pagina"].Visible = true;
                grdDocumentos.Columns["pagina"].Width = 40;
                grdDocumentos.Columns["eliminada"].Visible = true;
                grdDocumentos.Columns["eliminada"].Width = 40;
                grdDocumentos.Columns["NomArchivo"].Visible = true;
                grdDocumentos.Columns["NomArchivo"].Width = 83;
                grdDocumentos.Columns["NHC"].Visible = true;
                grdDocumentos.Columns["NHC"].Width = 80;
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
                grdDocumentos.Columns["descripcion"].Width = 90;
                grdDocumentos.Columns["BarcodeDet"].Visible = false;
                grdDocumentos.Columns["Corregida"].Visible = false;
                grdDocumentos.Columns["codigo"].Visible = false;
                // Turning off sorting on every column keeps grid row N equal to dt_documentos row
                // N. Every handler that reads dt_documentos.Rows[CurrentRow.Index] relies on this.
                if ((grdDocumentos.Columns.Count - 1) > 0)
                {
                    int K = grdDocumentos.Columns.Count - 1;
                    for (int x = 0; x <= K; x++)
                        grdDocumentos.Columns[x].SortMode = DataGridViewColumnSortMode.NotSortable;
                }
                if (grdDocumentos.RowCount > 0)
                {
                    // Setting CurrentCell moves the grid to the chosen row before
                    // fnc_seleccionRegistro reads CurrentRow.
                    if (registroId <= (grdDocumentos.RowCount - 1))
                        grdDocumentos.CurrentCell = grdDocumentos[0, registroId];
                    else
                    {
                        grdDocumentos.CurrentCell = grdDocumentos[0, 0];
                    }
                    fnc_seleccionRegistro();
                    grdDocumentos.Focus();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Loads the selected page's image, then marks the document as verified the first time it
        /// is viewed. The in-memory row changes to "1" only when the UPDATE reports success, so a
        /// failed update is tried again on the next selection. A NULL verificadoDigi becomes an
        /// empty string and is left unmarked.
        /// </summary>
        public void fnc_seleccionRegistro()
        {
            if (grdDocumentos.RowCount > 0)
            {
                fnc_cargaImagen();
                if (string.Equals(dt_documentos.Rows[grdDocumentos.CurrentRow.Index]["verificadoDigi"].ToString(), "0", StringComparison.Ordinal))
                {
                    // The table name carries the project's database name, so the update goes to
                    // the project database through the general cadenaConexion connection string.
                    string consulta = "UPDATE " + frmContenedorMDI.oProyecto._NombreBaseDatos + ".dbo.documentos  SET verificadoDigi='1',fechaVerificadoDigi=getdate(),usuarioVerificadoDigi='" + frmContenedorMDI.oUsuario._login + "' WHERE iddocumento='" + dt_documentos.Rows[grdDocumentos.CurrentRow.Index]["ID"].ToString() + "'";
                    int filasAfectadas = -1;
                    if (clsAccesoDatosSQL.ejecutaSQLEjecucion(consulta, MySettingsProperty.Settings.cadenaConexion, ref filasAfectadas))
                        dt_documentos.Rows[grdDocumentos.CurrentRow.Index]["verificadoDigi"] = "1";
                }
            }
        }

        public void imagen_libera()
        {
            PictureBox1.Image = null;
        }

        /// <summary>
        /// Resets imagen_rotada so a rotation of the previous page is not recorded against this
        /// one. When the file is missing, the display is cleared so the previous page does not stay
        /// on screen. Errors, such as there being no current row, are shown as a critical message
        /// box.
        /// </summary>
        public void fnc_cargaImagen()
        {
            try
            {
                if (grdDocumentos.CurrentRow.Cells != null)
                {
                    imagen_rotada = false;
                    if (File.Exists(imagenes_ruta + "\\" + grdDocumentos.CurrentRow.Cells["NomArchivo"].Value.ToString()))
                        imagen_muestra(imagenes_ruta + "\\" + grdDocumentos.CurrentRow.Cells["NomArchivo"].Value.ToString());
                    else
                    {
                        PictureBox1.ClearDisplay();
                    }
                }
            }
            catch (Exception ex)
            {
                Interaction.MsgBox(ex.Message, Constants.vbCritical, "Incidencia de aplicacion");
            }
        }

        /// <summary>
        /// Colours a row by the first rule that applies: Incidencia "1" gives red with a bold
        /// description; otherwise BarcodeDet "1" gives light green, BarcodeDet "3" gives lime
        /// green, and eliminada "1" gives dark blue. Rows that match none of these get no colour
        /// here.
        /// </summary>
        private void DataGridView1_RowPrePaint(object sender, DataGridViewRowPrePaintEventArgs e)
        {
            try
            {
                // Reads sender.Rows.Count through late binding and paints only when RowIndex is
                // below that count.
                if (Operators.ConditionalCompareObjectLess(e.RowIndex, NewLateBinding.LateGet(NewLateBinding.LateGet(sender, null, "rows", new object[0], null, null, null), null, "count", new object[0], null, null, null), false))
                {
                    var row = grdDocumentos.Rows[e.RowIndex];
                    if (row != null)
                    {
                        if (string.Equals(row.Cells["Incidencia"].Value.ToString(), "1", StringComparison.Ordinal))
                        {
                            row.DefaultCellStyle.BackColor = Color.Red;
                            row.Cells["Descripcion"].Style.Font = fuenteIncidencia;
                        }
                        else if (string.Equals(row.Cells["BarcodeDet"].Value.ToString(), "1", StringComparison.Ordinal))
                            row.DefaultCellStyle.BackColor = Color.LightGreen;
                        else if (string.Equals(row.Cells["BarcodeDet"].Value.ToString(), "3", StringComparison.Ordinal))
                            row.DefaultCellStyle.BackColor = Color.LimeGreen;
                        else if (string.Equals(row.Cells["eliminada"].Value.ToString(), "1", StringComparison.Ordinal))
                            row.DefaultCellStyle.BackColor = Color.DarkBlue;
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Clears the control, points it at the file, fits it to the view with FitTo(0), then draws
        /// and refreshes.
        /// </summary>
        public void imagen_muestra(string ruta)
        {
            PictureBox1.ClearDisplay();
            PictureBox1.Image = "";
            PictureBox1.Image = ruta;
            PictureBox1.FitTo(0);
            PictureBox1.Display();
            PictureBox1.Refresh();
        }

        /// <summary>
        /// Sets the flag before trying, so GuardarImagenRotada will record the rotation. Save is
        /// called straight after RotateRight so the rotation is stored through the control before
        /// refitting. If any step throws, the flag is cleared again. The returned value is the
        /// default, false.
        /// </summary>
        public bool imagen_rota()
        {
            imagen_rotada = true;
            bool imagen_rota_returnValue = default;
            try
            {
                PictureBox1.RotateRight();
                PictureBox1.Save();
                PictureBox1.FitTo(0);
            }
            catch (Exception ex)
            {
                Interaction.MsgBox(ex.Message, Constants.vbCritical, "Incidencia de aplicacion");
                imagen_rotada = false;
            }
            return imagen_rota_returnValue;
        }

        /// <summary>
        /// Mirror of imagen_rota using RotateLeft, with the same flag handling.
        /// </summary>
        public bool imagen_contrarota()
        {
            imagen_rotada = true;
            bool imagen_contrarota_returnValue = default;
            try
            {
                PictureBox1.RotateLeft();
                PictureBox1.Save();
                PictureBox1.FitTo(0);
            }
            catch (Exception ex)
            {
                Interaction.MsgBox(ex.Message, Constants.vbCritical, "Incidencia de aplicacion");
                imagen_rotada = false;
            }
            return imagen_contrarota_returnValue;
        }

        /// <summary>
        /// Handled is set first so the grid's own arrow and page navigation does not run;
        /// moverRegistro does the moving. Every key except Add first records a pending rotation.
        /// For example, pressing + twice and then Down runs GuardarImagenRotada once, moves the
        /// row, and fnc_cargaImagen then resets the flag.
        /// </summary>
        private void grdDocumentos_KeyDown(object sender, KeyEventArgs e)
        {
            e.Handled = true;
            if (e.KeyCode != Keys.Add)
                GuardarImagenRotada();
            switch (e.KeyCode)
            {
                case Keys.Up:
                    {
                        moverRegistro(0);
                        break;
                    }

                case Keys.Down:
                    {
                        moverRegistro(1);
                        break;
                    }

                case Keys.Home:
                    {
                        moverRegistro(4);
                        break;
                    }

                case Keys.End:
                    {
                        moverRegistro(5);
                        break;
                    }

                case Keys.PageUp:
                    {
                        moverRegistro(2);
                        break;
                    }

                case Keys.PageDown:
                    {
                        moverRegistro(3);
                        break;
                    }

                // NumPad0 clears the document's incidence and reloads the grid on the same row
                // index.
                case Keys.NumPad0:
                    {
                        clsAccesoDatosDocumento.DesmarcarInicidencia(dt_documentos.Rows[grdDocumentos.CurrentRow.Index]["ID"].ToString(), Digitalización.My.MySettingsProperty.Settings.cadenaConexion, frmContenedorMDI.oProyecto._NombreBaseDatos);
                        fnc_actualizaGrid(grdDocumentos.CurrentRow.Index);
                        break;
                    }

                // NumPad4 deletes the document by lot and page, then reloads. If the row count
                // drops below the old index, the reload falls back to row 0.
                case Keys.NumPad4:
                    {
                        clsAccesoDatosDocumento.EliminarDocumento(frmContenedorMDI.oProyecto._obtenerCadenaConexionProyecto, dt_documentos.Rows[grdDocumentos.CurrentRow.Index]["id_lote"].ToString(), dt_documentos.Rows[grdDocumentos.CurrentRow.Index]["pagina"].ToString());
                        fnc_actualizaGrid(grdDocumentos.CurrentRow.Index);
                        break;
                    }

                // Divide opens the page in a modal zoom window. The image is disposed after the
                // dialog closes, which releases the file that Image.FromFile kept open.
                case Keys.Divide:
                    {
                        string imgPath;
                        if (grdDocumentos.CurrentRow != null)
                        {
                            imgPath = imagenes_ruta + "\\" + grdDocumentos.CurrentRow.Cells["NomArchivo"].Value.ToString();
                            if (File.Exists(imgPath))
                            {
                                Image imagen = Image.FromFile(imgPath.Replace('\\', Path.DirectorySeparatorChar));
                                var frmZoom = new frmZoom(ref imagen);
                                frmZoom.ShowDialog();
                                imagen.Dispose();
                            }
                        }

                        break;
                    }

                case Keys.Add:
                    {
                        if (grdDocumentos.CurrentRow != null)
                            imagen_rota();
                        break;
                    }

                case Keys.Subtract:
                    {
                        if (grdDocumentos.CurrentRow != null)
                            imagen_contrarota();
                        break;
                    }

                // B toggles the cover marking: a BarCodeDet of 1 is unmarked, and any other number
                // is marked using the configured separator. The cell text is converted to an
                // integer, so text that is not a number throws here.
                case Keys.B:
                    {
                        if (Conversions.ToInteger(grdDocumentos.CurrentRow.Cells["BarCodeDet"].Value.ToString().Trim()) == 1)
                        {
                            clsAccesoDatosDocumento.desmarcaCaratula(dt_documentos.Rows[grdDocumentos.CurrentRow.Index]["ID"].ToString(), frmContenedorMDI.oProyecto._obtenerCadenaConexionProyecto, MySettingsProperty.Settings.separadorCaratula);
                        }
                        else
                        {
                            clsAccesoDatosDocumento.marcaCaratula(dt_documentos.Rows[grdDocumentos.CurrentRow.Index]["ID"].ToString(), frmContenedorMDI.oProyecto._obtenerCadenaConexionProyecto, MySettingsProperty.Settings.separadorCaratula);
                        }

                        fnc_actualizaGrid(grdDocumentos.CurrentRow.Index);
                        break;
                    }

                // Any other key, including letters and numpad keys not listed above, sends its raw
                // key code with the shortcut table to MarcarIndidenciaDocumento. The grid is
                // reloaded afterwards whatever the outcome.
                default:
                    {
                        clsAccesoDatosDocumento.MarcarIndidenciaDocumento((int)e.KeyCode, dt_documentos.Rows[grdDocumentos.CurrentRow.Index]["ID"].ToString(), teclas_marcarIncidencias, MySettingsProperty.Settings.cadenaConexion, "DRASARIX", frmContenedorMDI.oProyecto._NombreBaseDatos);
                        fnc_actualizaGrid(grdDocumentos.CurrentRow.Index);
                        break;
                    }
            }
        }

        /// <summary>
        /// Replaces the page using the current row's page and file name.
        /// </summary>
        public void fnc_registro_sustituir(DataGridViewRow row)
        {
            ClsOperacionesDigitalizacion.documento_sustitucionBinarioGrisPanasonic(frmContenedorMDI.oProyecto._obtenerCadenaConexionProyecto, frmContenedorMDI.oProyecto._CodigoProyecto, frmContenedorMDI.oLote._idlote, grdDocumentos.CurrentRow.Cells["pagina"].Value.ToString(), imagenes_ruta, grdDocumentos.CurrentRow.Cells["NomArchivo"].Value.ToString());
        }

        /// <summary>
        /// Runs only after a rotation. A girado value of "0" sets the database column to '1'; any
        /// other value adds one to it. For example, girado "2" becomes 3 in the database.
        /// </summary>
        private void GuardarImagenRotada()
        {
            if (imagen_rotada)
            {
                string consulta;
                if (Operators.ConditionalCompareObjectEqual(grdDocumentos.SelectedRows[0].Cells["girado"].Value, "0", false))
                    consulta = "UPDATE " + frmContenedorMDI.oProyecto._NombreBaseDatos + ".dbo.documentos SET girado='1' where iddocumento='" + dt_documentos.Rows[grdDocumentos.CurrentRow.Index]["ID"].ToString() + "'";
                else
                {
                    consulta = "UPDATE " + frmContenedorMDI.oProyecto._NombreBaseDatos + ".dbo.documentos SET girado=girado + 1 where iddocumento='" + dt_documentos.Rows[grdDocumentos.CurrentRow.Index]["ID"].ToString() + "'";
                }

                int filasAfectadas = -1;
                if (clsAccesoDatosSQL.ejecutaSQLEjecucion(consulta, Digitalización.My.MySettingsProperty.Settings.cadenaConexion, ref filasAfectadas))
                    dt_documentos.Rows[grdDocumentos.CurrentRow.Index]["girado"] = "1";
            }
        }

        /// <summary>
        /// Does nothing without a current row. Every direction, including an unknown one, ends by
        /// reloading the image, running the verification marking and copying the row's NHC into
        /// txtNHC. Direction -1 re-selects the first cell of the current row.
        /// </summary>
        public void moverRegistro(int direccion)
        {
            if (grdDocumentos.CurrentRow != null)
            {
                if (grdDocumentos.RowCount > 0)
                {
                    switch (direccion)
                    {
                        // 0 (menos 1 registro) 1 (mas 1 registro) 2 (menos 20 registros) 3 (mas 20 registros) 4 (primer registro) 5 (ultimo registro)
                        case -1:
                            {
                                grdDocumentos.CurrentCell = grdDocumentos[0, grdDocumentos.CurrentRow.Index];
                                break;
                            }

                        case 0:
                            {
                                if (grdDocumentos.CurrentRow.Index > 0)
                                    grdDocumentos.CurrentCell = grdDocumentos[0, grdDocumentos.CurrentRow.Index - 1];
                                break;
                            }

                        case 1:
                            {
                                if (grdDocumentos.CurrentRow.Index < (grdDocumentos.RowCount - 1))
                                    grdDocumentos.CurrentCell = grdDocumentos[0, grdDocumentos.CurrentRow.Index + 1];
                                break;
                            }

                        case 2:
                            {
                                // A page-up from index 25 lands on 5. Index 20 or less goes to row
                                // 0, since 20 is not greater than 20.
                                if (grdDocumentos.CurrentRow.Index > 20)
                                    grdDocumentos.CurrentCell = grdDocumentos[0, grdDocumentos.CurrentRow.Index - 20];
                                else
                                {
                                    grdDocumentos.CurrentCell = grdDocumentos[0, 0];
                                }

                                break;
                            }

                        case 3:
                            {
                                // With 100 rows, index 70 (below 79) moves to 90, and index 85
                                // goes to the last row, 99.
                                if (grdDocumentos.CurrentRow.Index < (grdDocumentos.RowCount - 1 - 20))
                                    grdDocumentos.CurrentCell = grdDocumentos[0, grdDocumentos.CurrentRow.Index + 20];
                                else
                                {
                                    grdDocumentos.CurrentCell = grdDocumentos[0, grdDocumentos.RowCount - 1];
                                }

                                break;
                            }

                        case 4:
                            {
                                grdDocumentos.CurrentCell = grdDocumentos[0, 0];
                                break;
                            }

                        case 5:
                            {
                                grdDocumentos.CurrentCell = grdDocumentos[0, grdDocumentos.RowCount - 1];
                                break;
                            }
                    }

                    fnc_seleccionRegistro();
                    txtNHC.Text = grdDocumentos.CurrentRow.Cells["NHC"].Value.ToString();
                }
            }
        }

        /// <summary>
        /// Finds the first row whose ID cell text exactly equals nombre and returns that row's
        /// first cell, or null when no row matches.
        /// </summary>
        public DataGridViewCell seleccionaRegistro(string nombre)
        {
            var filas = grdDocumentos.Rows.Cast<DataGridViewRow>().Where(grid => string.Equals(grid.Cells["ID"].Value.ToString(), nombre, StringComparison.Ordinal)).ToList();
            if (filas.Count > 0)
                return filas[0].Cells[0];
            else
            {
                return null;
            }
        }

        /// <summary>
        /// A click has already moved the grid's current cell, so direction -1 only runs the image
        /// load and the verification step for the clicked row.
        /// </summary>
        private void grdDocumentos_MouseClick(object sender, MouseEventArgs e)
        {
            moverRegistro(-1);
        }

        /// <summary>
        /// moverRegistro already calls fnc_seleccionRegistro, so it runs twice. Once the first call
        /// has set verificadoDigi to "1", the second call only reloads the image.
        /// </summary>
        private void btnSig_Click(object sender, EventArgs e)
        {
            moverRegistro(1);
            fnc_seleccionRegistro();
        }

        private void btnAnt_Click(object sender, EventArgs e)
        {
            moverRegistro(0);
            fnc_seleccionRegistro();
        }

        /// <summary>
        /// When neither type is checked, Historias is chosen, so the lot type is written before the
        /// lot is closed. If CerrarLoteVerificacion returns false, the method stops: the type has
        /// been written but the form stays open. On success, the document, lot and project on
        /// frmContenedorMDI are set to null and the function mode goes back to INICIAL, so later
        /// code sees no open lot.
        /// </summary>
        private void cmdCerrarlote_click(object sender, EventArgs e)
        {
            try
            {
                string consulta;
                if (!Tipo1.Checked & !Tipo2.Checked)
                    Tipo1.Checked = true;
                if (!Tipo1.Checked & !Tipo2.Checked)
                {
                    MessageBox.Show("Has de establecer el tipo de lote");
                    return;
                }
                else if (Tipo1.Checked)
                {
                    consulta = "UPDATE " + frmContenedorMDI.oProyecto._NombreBaseDatos + ".dbo.lotes SET DAT='Historias' where idlote='" + frmContenedorMDI.oLote._idlote + "'";
                    int filasAfectadas = -1;
                    clsAccesoDatosSQL.ejecutaSQLEjecucion(consulta, MySettingsProperty.Settings.cadenaConexion, ref filasAfectadas);
                }
                else if (Tipo2.Checked)
                {
                    consulta = "UPDATE " + frmContenedorMDI.oProyecto._NombreBaseDatos + ".dbo.lotes SET DAT='Diario' where idlote='" + frmContenedorMDI.oLote._idlote + "'";
                    int filasAfectadas = -1;
                    clsAccesoDatosSQL.ejecutaSQLEjecucion(consulta, MySettingsProperty.Settings.cadenaConexion, ref filasAfectadas);
                }
                else
                {
                    Interaction.MsgBox("Has de indicar que tipo de lote es antes de poder cerrarlo.");
                    return;
                }
                if (!clsAccesoDatosLote.CerrarLoteVerificacion(frmContenedorMDI.oUsuario._login, frmContenedorMDI.oLote._idlote, frmContenedorMDI.oProyecto._obtenerCadenaConexionProyecto))
                    return;
                MessageBox.Show("El lote se ha cerrado correctamente");
                if (!Information.IsNothing(frmContenedorMDI.oDocumento))
                    frmContenedorMDI.oDocumento = null;
                if (!Information.IsNothing(frmContenedorMDI.oFuncionAplicacion))
                    frmContenedorMDI.oFuncionAplicacion = frmContenedorMDI.Accion.INICIAL;
                if (!Information.IsNothing(frmContenedorMDI.oLote))
                    frmContenedorMDI.oLote = null;
                if (!Information.IsNothing(frmContenedorMDI.oProyecto))
                    frmContenedorMDI.oProyecto = null;
                frmContenedorMDI.numeroHojaMaxima = 0;
                Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Crops the file on disk, then redraws the control so the cropped page is shown.
        /// </summary>
        private void CtrlRecorte_click(object sender, EventArgs e)
        {
            SentenciaRecortarImagen(imagenes_ruta + "\\" + grdDocumentos.CurrentRow.Cells["NomArchivo"].Value.ToString());
            PictureBox1.ClearDisplay();
            PictureBox1.FitTo(0);
            PictureBox1.Display();
            PictureBox1.Refresh();
        }

        /// <summary>
        /// Runs mogrify on the file, which rewrites the image in place. It first adds a 40-pixel
        /// black border on every side, then trims borders that match it within the fuzz tolerance.
        /// For example, a 2000×3000 page is padded to 2080×3080 before the trim. If the process
        /// cannot start, a message box is shown; the Process object is disposed in either case.
        /// </summary>
        public static string SentenciaRecortarImagen(string nomarchivo, string @params = "")
        {
            string SentenciaRecortarImagen = default;
            var procceso = new Process();
            var startInfo = procceso.StartInfo;
            startInfo.CreateNoWindow = true;
            startInfo.UseShellExecute = false;
            startInfo.RedirectStandardOutput = true;
            startInfo.WorkingDirectory = @"C:\Archivos de programa\ImageMagick-6.8.7-Q8\";
            startInfo.FileName = @"C:\Archivos de programa\ImageMagick-6.8.7-Q8\mogrify";
            startInfo.Arguments = " mogrify -background black -bordercolor black -border 40x40 -fuzz 25%% -trim \"" + nomarchivo + "\"";
            try
            {
                procceso.Start();
                // Waits at most 50 seconds and returns even if the process is still running.
                procceso.WaitForExit(50000);
            }
            catch (ExecutionEngineException ex)
            {
                Debug.Print("Error,no se ha podido reconocer el fichero en el destino." + Constants.vbCr + ex.Message);
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error, no se ha podido reconocer el fichero en el destino." + Constants.vbCr + ex.Message);
            }
            procceso.Dispose();

            return SentenciaRecortarImagen;
        }

        /// <summary>
        /// An empty NHC shows the missing-fields message and writes nothing. Otherwise single
        /// quotes are doubled, so O'Neil is written as O''Neil. Cells[13] is the ID column, the
        /// fourteenth alias in the grid query, so changing the order of the SELECT changes which
        /// value is used.
        /// </summary>
        private void CtrlModificar_click(object sender, EventArgs e)
        {
            string random = "";
            bool error = true;
            if (Operators.CompareString(txtNHC.Text, "", false) == 0)
                error = false;
            if (!error)
                MessageBox.Show("Error faltan campos por cumplimentar : " + random);
            else
            {
                string sql = Conversions.ToString(Operators.ConcatenateObject("update documentos set numhistoria = '" + txtNHC.Text.Replace("'", "''") + "' where iddocumento = ", grdDocumentos.SelectedRows[0].Cells[13].Value));
                int filasAfectadas = -1;
                clsAccesoDatosSQL.ejecutaSQLEjecucion(sql, frmContenedorMDI.oProyecto._obtenerCadenaConexionProyecto, ref filasAfectadas);
                fnc_actualizaGrid(grdDocumentos.CurrentRow.Index);
            }
        }

        /// <summary>
        /// The modal form gets the current row's page and lot. Afterwards the grid is reloaded on
        /// the same row index when there is a current row, and on row 0 when there is not.
        /// </summary>
        private void CtrlModificarRango_click(object sender, EventArgs e)
        {
            var frm = new frmModificarRango(Conversions.ToInteger(dt_documentos.Rows[grdDocumentos.CurrentRow.Index]["pagina"]), Conversions.ToInteger(dt_documentos.Rows[grdDocumentos.CurrentRow.Index]["id_lote"]));
            frm.ShowDialog();
            if (grdDocumentos.CurrentRow != null)
                fnc_actualizaGrid(grdDocumentos.CurrentRow.Index);
            else
            {
                fnc_actualizaGrid();
            }
        }

        /// <summary>
        /// Only fills the text box. The record changes only when Modificar is pressed, and an empty
        /// result shows a message.
        /// </summary>
        private void CtrlForzarLectura_eClick(object sender, EventArgs e)
        {
            txtNHC.Text = clsOperacionesLote.DetectarBarcode(imagenes_ruta + "\\" + grdDocumentos.CurrentRow.Cells["NomArchivo"].Value.ToString());
            if (Operators.CompareString(txtNHC.Text, "", false) == 0)
            {
                MessageBox.Show("No se han encontrado codigo de barras");
            }
        }

        private void grdDocumentos_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
        }
    }
}
