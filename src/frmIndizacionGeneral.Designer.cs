using System.Runtime.CompilerServices;
using Microsoft.VisualBasic.CompilerServices;
namespace Digitalización
{
    [global::Microsoft.VisualBasic.CompilerServices.DesignerGenerated()]
    public partial class frmIndizacionGeneral : System.Windows.Forms.Form
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        [global::System.Diagnostics.DebuggerNonUserCode()]
        protected override void Dispose(bool disposing)
        {
            try
            {
                if (disposing && components is object)
                    components.Dispose();
            }
            finally
            {
                base.Dispose(disposing);
            }
        }

        // Required by the Windows Form Designer

        // NOTE: The following procedure is required by the Windows Form Designer
        // It can be modified using the Windows Form Designer.  
        // Do not modify it using the code editor.
        [global::System.Diagnostics.DebuggerStepThrough()]
        private void InitializeComponent()
        {
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(frmIndizacionGeneral));
            PictureBox2 = new System.Windows.Forms.PictureBox();
            IMGeditPrincipal = new AxImgeditLibCtl.AxImgEdit();
            GroupBox2 = new System.Windows.Forms.GroupBox();
            CtrlBotonGrande1 = new LibreriaCadenaProduccion.Controles.Botones.CtrlBotonGrande();
            ImgEditLupa = new AxImgeditLibCtl.AxImgEdit();
            ListView1 = new System.Windows.Forms.ListView();
            idDocumento = new System.Windows.Forms.ColumnHeader();
            idLote = new System.Windows.Forms.ColumnHeader();
            Pagina = new System.Windows.Forms.ColumnHeader();
            nomArchivoTIF = new System.Windows.Forms.ColumnHeader();
            Numhistoria = new System.Windows.Forms.ColumnHeader();
            NExpediente = new System.Windows.Forms.ColumnHeader();
            incidencia = new System.Windows.Forms.ColumnHeader();
            PagVinculada = new System.Windows.Forms.ColumnHeader();
            Eliminada = new System.Windows.Forms.ColumnHeader();
            Instancia = new System.Windows.Forms.ColumnHeader();
            Texto = new System.Windows.Forms.ColumnHeader();
            Indizado = new System.Windows.Forms.ColumnHeader();
            RichTextBox1 = new System.Windows.Forms.RichTextBox();
            Button2 = new System.Windows.Forms.Button();
            CtrlIndizacionEpidemiologia = new ctrlIndizacionEpidemiologia();
            ((System.ComponentModel.ISupportInitialize)PictureBox2).BeginInit();
            PictureBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)IMGeditPrincipal).BeginInit();
            GroupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)ImgEditLupa).BeginInit();
            SuspendLayout();
            // 
            // PictureBox2
            // 
            PictureBox2.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            PictureBox2.Controls.Add(IMGeditPrincipal);
            PictureBox2.Location = new System.Drawing.Point(-1, 5);
            PictureBox2.Margin = new System.Windows.Forms.Padding(4);
            PictureBox2.Name = "PictureBox2";
            PictureBox2.Size = new System.Drawing.Size(628, 903);
            PictureBox2.TabIndex = 102;
            PictureBox2.TabStop = false;
            // 
            // IMGeditPrincipal
            // 
            IMGeditPrincipal.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            IMGeditPrincipal.Location = new System.Drawing.Point(2, 1);
            IMGeditPrincipal.Margin = new System.Windows.Forms.Padding(4);
            IMGeditPrincipal.Name = "IMGeditPrincipal";
            IMGeditPrincipal.OcxState = (System.Windows.Forms.AxHost.State)resources.GetObject("IMGeditPrincipal.OcxState");
            IMGeditPrincipal.Size = new System.Drawing.Size(586, 916);
            IMGeditPrincipal.TabIndex = 0;
            IMGeditPrincipal.TabStop = false;
            IMGeditPrincipal.Tag = "100";
            // 
            // GroupBox2
            // 
            GroupBox2.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            GroupBox2.Controls.Add(CtrlBotonGrande1);
            GroupBox2.Location = new System.Drawing.Point(1252, 821);
            GroupBox2.Margin = new System.Windows.Forms.Padding(4);
            GroupBox2.Name = "GroupBox2";
            GroupBox2.Padding = new System.Windows.Forms.Padding(4);
            GroupBox2.Size = new System.Drawing.Size(93, 86);
            GroupBox2.TabIndex = 116;
            GroupBox2.TabStop = false;
            GroupBox2.Text = "Lote";
            // 
            // CtrlBotonGrande1
            // 
            CtrlBotonGrande1.BackColor = System.Drawing.Color.Transparent;
            CtrlBotonGrande1.EnabledBoton = true;
            CtrlBotonGrande1.Location = new System.Drawing.Point(7, 23);
            CtrlBotonGrande1.Margin = new System.Windows.Forms.Padding(5);
            CtrlBotonGrande1.Name = "CtrlBotonGrande1";
            CtrlBotonGrande1.pImagenMouseEnter = (System.Drawing.Image)resources.GetObject("CtrlBotonGrande1.pImagenMouseEnter");
            CtrlBotonGrande1.pImagenMouseLeave = (System.Drawing.Image)resources.GetObject("CtrlBotonGrande1.pImagenMouseLeave");
            CtrlBotonGrande1.pImagenMouseOver = (System.Drawing.Image)resources.GetObject("CtrlBotonGrande1.pImagenMouseOver");
            CtrlBotonGrande1.Size = new System.Drawing.Size(79, 50);
            CtrlBotonGrande1.TabIndex = 50;
            CtrlBotonGrande1.TabStop = false;
            CtrlBotonGrande1.Tag = "50";
            CtrlBotonGrande1.TextoBoton = "Cerrar Lote";
            // 
            // ImgEditLupa
            // 
            ImgEditLupa.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            ImgEditLupa.Location = new System.Drawing.Point(479, 417);
            ImgEditLupa.Margin = new System.Windows.Forms.Padding(4);
            ImgEditLupa.Name = "ImgEditLupa";
            ImgEditLupa.OcxState = (System.Windows.Forms.AxHost.State)resources.GetObject("ImgEditLupa.OcxState");
            ImgEditLupa.Size = new System.Drawing.Size(665, 233);
            ImgEditLupa.TabIndex = 1;
            ImgEditLupa.TabStop = false;
            ImgEditLupa.Tag = "100";
            // 
            // ListView1
            // 
            ListView1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            ListView1.AutoArrange = false;
            ListView1.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] { idDocumento, idLote, Pagina, nomArchivoTIF, Numhistoria, NExpediente, incidencia, PagVinculada, Eliminada });
            ListView1.FullRowSelect = true;
            ListView1.HideSelection = false;
            ListView1.Location = new System.Drawing.Point(639, 238);
            ListView1.Margin = new System.Windows.Forms.Padding(4);
            ListView1.MultiSelect = false;
            ListView1.Name = "ListView1";
            ListView1.Size = new System.Drawing.Size(705, 279);
            ListView1.TabIndex = 6;
            ListView1.UseCompatibleStateImageBehavior = false;
            Numhistoria.Text = "NHC";
            PagVinculada.Width = 0;
            Eliminada.Text = "Eliminada";
            Indizado.Text = "Indizada";
            // 
            // RichTextBox1
            // 
            RichTextBox1.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            RichTextBox1.Location = new System.Drawing.Point(644, 844);
            RichTextBox1.Margin = new System.Windows.Forms.Padding(4);
            RichTextBox1.Name = "RichTextBox1";
            RichTextBox1.Size = new System.Drawing.Size(580, 51);
            RichTextBox1.TabIndex = 117;
            RichTextBox1.Text = "";
            // 
            // Button2
            // 
            Button2.Image = My.Resources.Resources.zoom;
            Button2.Location = new System.Drawing.Point(1, 5);
            Button2.Margin = new System.Windows.Forms.Padding(4);
            Button2.Name = "Button2";
            Button2.Size = new System.Drawing.Size(41, 28);
            Button2.TabIndex = 120;
            Button2.UseVisualStyleBackColor = true;
            // 
            // CtrlIndizacionEpidemiologia
            // 
            CtrlIndizacionEpidemiologia.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            CtrlIndizacionEpidemiologia.Location = new System.Drawing.Point(636, 6);
            CtrlIndizacionEpidemiologia.Margin = new System.Windows.Forms.Padding(5);
            CtrlIndizacionEpidemiologia.Name = "CtrlIndizacionEpidemiologia";
            CtrlIndizacionEpidemiologia.Size = new System.Drawing.Size(707, 215);
            CtrlIndizacionEpidemiologia.TabIndex = 0;
            // 
            // frmIndizacionGeneral
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(1355, 913);
            Controls.Add(Button2);
            Controls.Add(RichTextBox1);
            Controls.Add(ListView1);
            Controls.Add(CtrlIndizacionEpidemiologia);
            Controls.Add(ImgEditLupa);
            Controls.Add(GroupBox2);
            Controls.Add(PictureBox2);
            Margin = new System.Windows.Forms.Padding(4);
            Name = "frmIndizacionGeneral";
            Text = "Expedientes Clínicos - Indización";
            ((System.ComponentModel.ISupportInitialize)PictureBox2).EndInit();
            PictureBox2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)IMGeditPrincipal).EndInit();
            GroupBox2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)ImgEditLupa).EndInit();
            ResumeLayout(false);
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

        private AxImgeditLibCtl.AxImgEdit _IMGeditPrincipal;

        internal virtual AxImgeditLibCtl.AxImgEdit IMGeditPrincipal
        {
            get
            {
                return _IMGeditPrincipal;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                AxImgeditLibCtl._DImgEditEvents_SelectionRectDrawnEventHandler handler = IMGeditPrincipal_SelectionRectDrawn;
                if (_IMGeditPrincipal != null)
                {
                    _IMGeditPrincipal.SelectionRectDrawn -= handler;
                }

                _IMGeditPrincipal = value;
                if (_IMGeditPrincipal != null)
                {
                    _IMGeditPrincipal.SelectionRectDrawn += handler;
                }
            }
        }

        private System.Windows.Forms.GroupBox _GroupBox2;

        internal virtual System.Windows.Forms.GroupBox GroupBox2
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

        private LibreriaCadenaProduccion.Controles.Botones.CtrlBotonGrande _CtrlBotonGrande1;

        internal virtual LibreriaCadenaProduccion.Controles.Botones.CtrlBotonGrande CtrlBotonGrande1
        {
            get
            {
                return _CtrlBotonGrande1;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                System.EventHandler handler = CtrlBotonGrande1_eClick;
                if (_CtrlBotonGrande1 != null)
                {
                    _CtrlBotonGrande1.eClick -= handler;
                }

                _CtrlBotonGrande1 = value;
                if (_CtrlBotonGrande1 != null)
                {
                    _CtrlBotonGrande1.eClick += handler;
                }
            }
        }

        private AxImgeditLibCtl.AxImgEdit _ImgEditLupa;

        internal virtual AxImgeditLibCtl.AxImgEdit ImgEditLupa
        {
            get
            {
                return _ImgEditLupa;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _ImgEditLupa = value;
            }
        }

        private System.Windows.Forms.ListView _ListView1;

        internal virtual System.Windows.Forms.ListView ListView1
        {
            get
            {
                return _ListView1;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                System.EventHandler handler = ListView1_Click;
                if (_ListView1 != null)
                {
                    _ListView1.Click -= handler;
                }

                _ListView1 = value;
                if (_ListView1 != null)
                {
                    _ListView1.Click += handler;
                }
            }
        }

        private System.Windows.Forms.ColumnHeader _idDocumento;

        internal virtual System.Windows.Forms.ColumnHeader idDocumento
        {
            get
            {
                return _idDocumento;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _idDocumento = value;
            }
        }

        private System.Windows.Forms.ColumnHeader _idLote;

        internal virtual System.Windows.Forms.ColumnHeader idLote
        {
            get
            {
                return _idLote;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _idLote = value;
            }
        }

        private System.Windows.Forms.ColumnHeader _Pagina;

        internal virtual System.Windows.Forms.ColumnHeader Pagina
        {
            get
            {
                return _Pagina;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _Pagina = value;
            }
        }

        private System.Windows.Forms.ColumnHeader _nomArchivoTIF;

        internal virtual System.Windows.Forms.ColumnHeader nomArchivoTIF
        {
            get
            {
                return _nomArchivoTIF;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _nomArchivoTIF = value;
            }
        }

        private System.Windows.Forms.ColumnHeader _NExpediente;

        internal virtual System.Windows.Forms.ColumnHeader NExpediente
        {
            get
            {
                return _NExpediente;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _NExpediente = value;
            }
        }

        private System.Windows.Forms.ColumnHeader _Instancia;

        internal virtual System.Windows.Forms.ColumnHeader Instancia
        {
            get
            {
                return _Instancia;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _Instancia = value;
            }
        }

        private System.Windows.Forms.ColumnHeader _Texto;

        internal virtual System.Windows.Forms.ColumnHeader Texto
        {
            get
            {
                return _Texto;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _Texto = value;
            }
        }

        private System.Windows.Forms.ColumnHeader _incidencia;

        internal virtual System.Windows.Forms.ColumnHeader incidencia
        {
            get
            {
                return _incidencia;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _incidencia = value;
            }
        }

        private System.Windows.Forms.ColumnHeader _PagVinculada;

        internal virtual System.Windows.Forms.ColumnHeader PagVinculada
        {
            get
            {
                return _PagVinculada;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _PagVinculada = value;
            }
        }

        private System.Windows.Forms.ColumnHeader _Indizado;

        internal virtual System.Windows.Forms.ColumnHeader Indizado
        {
            get
            {
                return _Indizado;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _Indizado = value;
            }
        }

        private System.Windows.Forms.ColumnHeader _Numicu;

        internal virtual System.Windows.Forms.ColumnHeader Numicu
        {
            get
            {
                return _Numicu;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _Numicu = value;
            }
        }

        private System.Windows.Forms.ColumnHeader _Servicio;

        internal virtual System.Windows.Forms.ColumnHeader Servicio
        {
            get
            {
                return _Servicio;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _Servicio = value;
            }
        }

        private System.Windows.Forms.ColumnHeader _area;

        internal virtual System.Windows.Forms.ColumnHeader area
        {
            get
            {
                return _area;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _area = value;
            }
        }

        private System.Windows.Forms.ColumnHeader _nombre;

        internal virtual System.Windows.Forms.ColumnHeader nombre
        {
            get
            {
                return _nombre;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _nombre = value;
            }
        }

        private System.Windows.Forms.ColumnHeader _apellido1;

        internal virtual System.Windows.Forms.ColumnHeader apellido1
        {
            get
            {
                return _apellido1;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _apellido1 = value;
            }
        }

        private System.Windows.Forms.ColumnHeader _apellido2;

        internal virtual System.Windows.Forms.ColumnHeader apellido2
        {
            get
            {
                return _apellido2;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _apellido2 = value;
            }
        }

        private System.Windows.Forms.RichTextBox _RichTextBox1;

        internal virtual System.Windows.Forms.RichTextBox RichTextBox1
        {
            get
            {
                return _RichTextBox1;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _RichTextBox1 = value;
            }
        }

        private System.Windows.Forms.ColumnHeader _Numhistoria;

        internal virtual System.Windows.Forms.ColumnHeader Numhistoria
        {
            get
            {
                return _Numhistoria;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _Numhistoria = value;
            }
        }

        private System.Windows.Forms.ColumnHeader _Eliminada;

        internal virtual System.Windows.Forms.ColumnHeader Eliminada
        {
            get
            {
                return _Eliminada;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _Eliminada = value;
            }
        }

        private System.Windows.Forms.Button _Button2;

        internal virtual System.Windows.Forms.Button Button2
        {
            get
            {
                return _Button2;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                System.EventHandler handler = Button2_Click;
                if (_Button2 != null)
                {
                    _Button2.Click -= handler;
                }

                _Button2 = value;
                if (_Button2 != null)
                {
                    _Button2.Click += handler;
                }
            }
        }

        private ctrlIndizacionEpidemiologia _CtrlIndizacionEpidemiologia;

        internal virtual ctrlIndizacionEpidemiologia CtrlIndizacionEpidemiologia
        {
            get
            {
                return _CtrlIndizacionEpidemiologia;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                System.EventHandler handler = CtrlIndizacionEpidemiologia_Load;
                if (_CtrlIndizacionEpidemiologia != null)
                {
                    _CtrlIndizacionEpidemiologia.Load -= handler;
                }

                _CtrlIndizacionEpidemiologia = value;
                if (_CtrlIndizacionEpidemiologia != null)
                {
                    _CtrlIndizacionEpidemiologia.Load += handler;
                }
            }
        }
    }
}
