namespace Digitalización
{
    using LibreriaCadenaProduccion.Entidades;
    using Microsoft.VisualBasic;
    using Microsoft.VisualBasic.CompilerServices;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Drawing;
    using System.Runtime.CompilerServices;
    using System.Windows.Forms;

    [DesignerGenerated]
    public partial class ctrlIndizacionEpidemiologia : UserControl
    {
        private IContainer components;
        [AccessedThroughProperty("GroupBox1")]
        private GroupBox _GroupBox1;
        [AccessedThroughProperty("txtExpediente")]
        private TextBox _txtExpediente;
        [AccessedThroughProperty("lblExpediente")]
        private Label _lblExpediente;
        [AccessedThroughProperty("Label1")]
        private Label _Label1;
        [AccessedThroughProperty("pnlCambio")]
        private Panel _pnlCambio;
        [AccessedThroughProperty("lblpagina")]
        private Label _lblpagina;
        [AccessedThroughProperty("txtTexto")]
        private TextBox _txtTexto;
        [AccessedThroughProperty("Label4")]
        private Label _Label4;
        [AccessedThroughProperty("ListBox1")]
        private ListBox _ListBox1;
        [AccessedThroughProperty("cantExp")]
        private Label _cantExp;
        private bool bandera;
        private string Expediente;
        private frmIndizacionGeneral _frmIndizacionGeneral;
        private ListViewItem documento;
        private ClsIncidencia incidencia;
        private Dictionary<int, int> dicServicioArea;
        private ArrayList arrayTipoDoc;
        public string CalcularEpi;

        public ctrlIndizacionEpidemiologia()
        {
            base.Load += new EventHandler(this.ctrlIndizacionEpidemiologia_Load);
            this.dicServicioArea = new Dictionary<int, int>();
            this.arrayTipoDoc = new ArrayList();
            this.InitializeComponent();
        }

        [DebuggerNonUserCode]
        protected override void Dispose(bool disposing)
        {
            try
            {
                if (disposing && (this.components != null))
                {
                    this.components.Dispose();
                }
            }
            finally
            {
                base.Dispose(disposing);
            }
        }

        [DebuggerStepThrough]
        private void InitializeComponent()
        {
            this.GroupBox1 = new GroupBox();
            this.cantExp = new Label();
            this.ListBox1 = new ListBox();
            this.Label4 = new Label();
            this.txtTexto = new TextBox();
            this.lblpagina = new Label();
            this.pnlCambio = new Panel();
            this.Label1 = new Label();
            this.txtExpediente = new TextBox();
            this.lblExpediente = new Label();
            this.GroupBox1.SuspendLayout();
            base.SuspendLayout();
            this.GroupBox1.Controls.Add(this.cantExp);
            this.GroupBox1.Controls.Add(this.ListBox1);
            this.GroupBox1.Controls.Add(this.Label4);
            this.GroupBox1.Controls.Add(this.txtTexto);
            this.GroupBox1.Controls.Add(this.lblpagina);
            this.GroupBox1.Controls.Add(this.pnlCambio);
            this.GroupBox1.Controls.Add(this.Label1);
            this.GroupBox1.Controls.Add(this.txtExpediente);
            this.GroupBox1.Controls.Add(this.lblExpediente);
            this.GroupBox1.Dock = DockStyle.Fill;
            this.GroupBox1.Location = new Point(0, 0);
            this.GroupBox1.Margin = new Padding(4);
            this.GroupBox1.Name = "GroupBox1";
            this.GroupBox1.Padding = new Padding(4);
            this.GroupBox1.Size = new Size(699, 401);
            this.GroupBox1.TabIndex = 148;
            this.GroupBox1.TabStop = false;
            this.GroupBox1.Text = "Indizacion";
            this.cantExp.AutoSize = true;
            this.cantExp.Location = new Point(434, 37);
            this.cantExp.Name = "cantExp";
            this.cantExp.Size = new Size(138, 17);
            this.cantExp.TabIndex = 204;
            this.cantExp.Text = "Cant. Expedientes :  ";
            this.ListBox1.FormattingEnabled = true;
            this.ListBox1.ItemHeight = 16;
            this.ListBox1.Location = new Point(157, 82);
            this.ListBox1.Name = "ListBox1";
            this.ListBox1.Size = new Size(369, 68);
            this.ListBox1.TabIndex = 203;
            this.Label4.AutoSize = true;
            this.Label4.BackColor = Color.Transparent;
            this.Label4.Cursor = Cursors.Default;
            this.Label4.ForeColor = SystemColors.ControlText;
            this.Label4.Location = new Point(72, 85);
            this.Label4.Margin = new Padding(4, 0, 4, 0);
            this.Label4.Name = "Label4";
            this.Label4.RightToLeft = RightToLeft.No;
            this.Label4.Size = new Size(47, 17);
            this.Label4.TabIndex = 202;
            this.Label4.Text = "Texto:";
            this.txtTexto.AcceptsReturn = true;
            this.txtTexto.BackColor = Color.White;
            this.txtTexto.Cursor = Cursors.IBeam;
            this.txtTexto.ForeColor = SystemColors.WindowText;
            this.txtTexto.Location = new Point(157, 160);
            this.txtTexto.Margin = new Padding(4);
            this.txtTexto.MaxLength = 0;
            this.txtTexto.Multiline = true;
            this.txtTexto.Name = "txtTexto";
            this.txtTexto.RightToLeft = RightToLeft.No;
            this.txtTexto.ScrollBars = ScrollBars.Vertical;
            this.txtTexto.Size = new Size(369, 32);
            this.txtTexto.TabIndex = 3;
            this.lblpagina.AutoSize = true;
            this.lblpagina.Location = new Point(443, 19);
            this.lblpagina.Margin = new Padding(4, 0, 4, 0);
            this.lblpagina.Name = "lblpagina";
            this.lblpagina.Size = new Size(51, 17);
            this.lblpagina.TabIndex = 199;
            this.lblpagina.Text = "Label3";
            this.pnlCambio.BackColor = Color.Lime;
            this.pnlCambio.Location = new Point(19, 82);
            this.pnlCambio.Margin = new Padding(4);
            this.pnlCambio.Name = "pnlCambio";
            this.pnlCambio.Size = new Size(21, 25);
            this.pnlCambio.TabIndex = 190;
            this.pnlCambio.Visible = false;
            this.Label1.AutoSize = true;
            this.Label1.Location = new Point(620, 81);
            this.Label1.Margin = new Padding(4, 0, 4, 0);
            this.Label1.Name = "Label1";
            this.Label1.Size = new Size(12, 17);
            this.Label1.TabIndex = 181;
            this.Label1.Text = " ";
            this.txtExpediente.AcceptsReturn = true;
            this.txtExpediente.BackColor = Color.White;
            this.txtExpediente.Cursor = Cursors.IBeam;
            this.txtExpediente.ForeColor = SystemColors.WindowText;
            this.txtExpediente.Location = new Point(157, 32);
            this.txtExpediente.Margin = new Padding(4);
            this.txtExpediente.MaxLength = 0;
            this.txtExpediente.Name = "txtExpediente";
            this.txtExpediente.RightToLeft = RightToLeft.No;
            this.txtExpediente.Size = new Size(224, 22);
            this.txtExpediente.TabIndex = 1;
            this.lblExpediente.AutoSize = true;
            this.lblExpediente.BackColor = Color.Transparent;
            this.lblExpediente.Cursor = Cursors.Default;
            this.lblExpediente.ForeColor = SystemColors.ControlText;
            this.lblExpediente.Location = new Point(72, 36);
            this.lblExpediente.Margin = new Padding(4, 0, 4, 0);
            this.lblExpediente.Name = "lblExpediente";
            this.lblExpediente.RightToLeft = RightToLeft.No;
            this.lblExpediente.Size = new Size(82, 17);
            this.lblExpediente.TabIndex = 167;
            this.lblExpediente.Text = "Expediente:";
            base.AutoScaleDimensions = new SizeF(8f, 16f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.Controls.Add(this.GroupBox1);
            base.Margin = new Padding(4);
            base.Name = "ctrlIndizacionEpidemiologia";
            base.Size = new Size(699, 401);
            this.GroupBox1.ResumeLayout(false);
            this.GroupBox1.PerformLayout();
            base.ResumeLayout(false);
        }

        internal virtual GroupBox GroupBox1
        {
            get
            {
                return this._GroupBox1;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                this._GroupBox1 = value;
            }
        }

        public virtual TextBox txtExpediente
        {
            get
            {
                return this._txtExpediente;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                KeyPressEventHandler keyPress = new KeyPressEventHandler(this.txtExpediente_KeyPress);
                EventHandler textChanged = new EventHandler(this.txtExpediente_TextChanged);
                TextBox textBox = this._txtExpediente;
                if (textBox != null)
                {
                    textBox.KeyPress -= keyPress;
                    textBox.TextChanged -= textChanged;
                }
                this._txtExpediente = value;
                textBox = this._txtExpediente;
                if (textBox != null)
                {
                    textBox.KeyPress += keyPress;
                    textBox.TextChanged += textChanged;
                }
            }
        }

        public virtual Label lblExpediente
        {
            get
            {
                return this._lblExpediente;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                this._lblExpediente = value;
            }
        }

        internal virtual Label Label1
        {
            get
            {
                return this._Label1;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                this._Label1 = value;
            }
        }

        internal virtual Panel pnlCambio
        {
            get
            {
                return this._pnlCambio;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                this._pnlCambio = value;
            }
        }

        internal virtual Label lblpagina
        {
            get
            {
                return this._lblpagina;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                this._lblpagina = value;
            }
        }

        public virtual TextBox txtTexto
        {
            get
            {
                return this._txtTexto;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                KeyPressEventHandler handler = new KeyPressEventHandler(this.txtTexto_KeyPress);
                TextBox textBox = this._txtTexto;
                if (textBox != null)
                {
                    textBox.KeyPress -= handler;
                }
                this._txtTexto = value;
                textBox = this._txtTexto;
                if (textBox != null)
                {
                    textBox.KeyPress += handler;
                }
            }
        }

        public virtual Label Label4
        {
            get
            {
                return this._Label4;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                this._Label4 = value;
            }
        }

        internal virtual ListBox ListBox1
        {
            get
            {
                return this._ListBox1;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                this._ListBox1 = value;
            }
        }

        internal virtual Label cantExp
        {
            get
            {
                return this._cantExp;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                this._cantExp = value;
            }
        }

        public ListViewItem GetDocumentoActual
        {
            get
            {
                return this.documento;
            }
        }

        public ListViewItem SetDocumentoActual
        {
            set
            {
                this.documento = value;
            }
        }
    }
}
