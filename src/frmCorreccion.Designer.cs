using Microsoft.VisualBasic.CompilerServices;
namespace Digitalización
{
	[global::Microsoft.VisualBasic.CompilerServices.DesignerGenerated()]
	public partial class frmCorreccion : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components;
		[System.Diagnostics.DebuggerNonUserCode()]
		protected override void Dispose(bool disposing)
		{
			try {
				if (disposing && components != null) {
					components.Dispose();
				}
			}
			finally {
				base.Dispose(disposing);
			}
		}
		[System.Diagnostics.DebuggerStepThrough()]
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmCorreccion));
			this.grdDocumentos = new RejillaDocumentos();
			this.pnl_registro = new System.Windows.Forms.GroupBox();
			this.GroupBox3 = new System.Windows.Forms.GroupBox();
			this.Tipo2 = new System.Windows.Forms.RadioButton();
			this.Tipo1 = new System.Windows.Forms.RadioButton();
			this.ProgressBar1 = new System.Windows.Forms.ProgressBar();
			this.CtrlRecorte = new LibreriaCadenaProduccion.Controles.Botones.ctrlBotonPequenyo();
			this.CtrlModificar = new LibreriaCadenaProduccion.Controles.Botones.ctrlBotonPequenyo();
			this.chkSeleccionar_escaner = new System.Windows.Forms.CheckBox();
			this.CtrlBotonPequenyo2 = new LibreriaCadenaProduccion.Controles.Botones.ctrlBotonPequenyo();
			this.txtNHC = new System.Windows.Forms.TextBox();
			this.Label1 = new System.Windows.Forms.Label();
			this.Label2 = new System.Windows.Forms.Label();
			this.GroupBox1 = new System.Windows.Forms.GroupBox();
			this.Button1 = new System.Windows.Forms.Button();
			this.pgOperaciones = new System.Windows.Forms.ProgressBar();
			this.cmdSustituir = new System.Windows.Forms.Button();
			this.btnEliminar = new System.Windows.Forms.Button();
			this.bntAnyadir = new System.Windows.Forms.Button();
			this.GroupBox2 = new System.Windows.Forms.GroupBox();
			this.CtrlBotonGrande1 = new LibreriaCadenaProduccion.Controles.Botones.CtrlBotonGrande();
			this.ListBox1 = new System.Windows.Forms.ListBox();
			this.PictureBox2 = new System.Windows.Forms.PictureBox();
			this.PictureBox1 = new AxImgeditLibCtl.AxImgEdit();
			this.btnAnt = new System.Windows.Forms.Button();
			this.btnSig = new System.Windows.Forms.Button();
			this.GroupBox4 = new System.Windows.Forms.GroupBox();
			((System.ComponentModel.ISupportInitialize)this.grdDocumentos).BeginInit();
			this.pnl_registro.SuspendLayout();
			this.GroupBox3.SuspendLayout();
			this.GroupBox1.SuspendLayout();
			this.GroupBox2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)this.PictureBox2).BeginInit();
			this.PictureBox2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)this.PictureBox1).BeginInit();
			this.GroupBox4.SuspendLayout();
			this.SuspendLayout();
			//
			//grdDocumentos
			//
			this.grdDocumentos.AllowUserToAddRows = false;
			this.grdDocumentos.AllowUserToDeleteRows = false;
			this.grdDocumentos.AllowUserToResizeColumns = false;
			this.grdDocumentos.AllowUserToResizeRows = false;
			this.grdDocumentos.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Right)));
			this.grdDocumentos.Location = new System.Drawing.Point(480, 67);
			this.grdDocumentos.MultiSelect = false;
			this.grdDocumentos.Name = "grdDocumentos";
			this.grdDocumentos.ReadOnly = true;
			this.grdDocumentos.RowHeadersWidth = 25;
			this.grdDocumentos.RowTemplate.ReadOnly = true;
			this.grdDocumentos.RowTemplate.Resizable = System.Windows.Forms.DataGridViewTriState.False;
			this.grdDocumentos.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			this.grdDocumentos.Size = new System.Drawing.Size(535, 408);
			this.grdDocumentos.TabIndex = 1;
			this.grdDocumentos.Tag = "1";
			//
			//pnl_registro
			//
			this.pnl_registro.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right));
			this.pnl_registro.Controls.Add(this.GroupBox3);
			this.pnl_registro.Controls.Add(this.ProgressBar1);
			this.pnl_registro.Controls.Add(this.CtrlRecorte);
			this.pnl_registro.Controls.Add(this.CtrlModificar);
			this.pnl_registro.Controls.Add(this.chkSeleccionar_escaner);
			this.pnl_registro.Controls.Add(this.CtrlBotonPequenyo2);
			this.pnl_registro.Controls.Add(this.txtNHC);
			this.pnl_registro.Controls.Add(this.Label1);
			this.pnl_registro.Controls.Add(this.Label2);
			this.pnl_registro.Location = new System.Drawing.Point(480, -2);
			this.pnl_registro.Name = "pnl_registro";
			this.pnl_registro.Size = new System.Drawing.Size(535, 63);
			this.pnl_registro.TabIndex = 102;
			this.pnl_registro.TabStop = false;
			//
			//GroupBox3
			//
			this.GroupBox3.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));
			this.GroupBox3.Controls.Add(this.Tipo2);
			this.GroupBox3.Controls.Add(this.Tipo1);
			this.GroupBox3.Location = new System.Drawing.Point(242, 2);
			this.GroupBox3.Name = "GroupBox3";
			this.GroupBox3.Size = new System.Drawing.Size(75, 61);
			this.GroupBox3.TabIndex = 109;
			this.GroupBox3.TabStop = false;
			this.GroupBox3.Text = "Tipo";
			//
			//Tipo2
			//
			this.Tipo2.AutoSize = true;
			this.Tipo2.Location = new System.Drawing.Point(7, 37);
			this.Tipo2.Name = "Tipo2";
			this.Tipo2.Size = new System.Drawing.Size(52, 17);
			this.Tipo2.TabIndex = 1;
			this.Tipo2.Text = "Diario";
			this.Tipo2.UseVisualStyleBackColor = true;
			//
			//Tipo1
			//
			this.Tipo1.AutoSize = true;
			this.Tipo1.Location = new System.Drawing.Point(7, 14);
			this.Tipo1.Name = "Tipo1";
			this.Tipo1.Size = new System.Drawing.Size(65, 17);
			this.Tipo1.TabIndex = 0;
			this.Tipo1.Text = "Historias";
			this.Tipo1.UseVisualStyleBackColor = true;
			//
			//ProgressBar1
			//
			this.ProgressBar1.Location = new System.Drawing.Point(341, 40);
			this.ProgressBar1.Name = "ProgressBar1";
			this.ProgressBar1.Size = new System.Drawing.Size(34, 20);
			this.ProgressBar1.TabIndex = 118;
			//
			//CtrlRecorte
			//
			this.CtrlRecorte.BackColor = System.Drawing.Color.Transparent;
			this.CtrlRecorte.EnabledBoton = true;
			this.CtrlRecorte.Location = new System.Drawing.Point(323, 16);
			this.CtrlRecorte.Name = "CtrlRecorte";
			this.CtrlRecorte.pImagenMouseEnter = ((System.Drawing.Image)(resources.GetObject("CtrlRecorte.pImagenMouseEnter")));
			this.CtrlRecorte.pImagenMouseLeave = ((System.Drawing.Image)(resources.GetObject("CtrlRecorte.pImagenMouseLeave")));
			this.CtrlRecorte.pImagenMouseOver = ((System.Drawing.Image)(resources.GetObject("CtrlRecorte.pImagenMouseOver")));
			this.CtrlRecorte.Size = new System.Drawing.Size(63, 20);
			this.CtrlRecorte.TabIndex = 116;
			this.CtrlRecorte.TextoBoton = "Recortar";
			//
			//CtrlModificar
			//
			this.CtrlModificar.BackColor = System.Drawing.Color.Transparent;
			this.CtrlModificar.EnabledBoton = true;
			this.CtrlModificar.Location = new System.Drawing.Point(392, 16);
			this.CtrlModificar.Name = "CtrlModificar";
			this.CtrlModificar.pImagenMouseEnter = ((System.Drawing.Image)(resources.GetObject("CtrlModificar.pImagenMouseEnter")));
			this.CtrlModificar.pImagenMouseLeave = ((System.Drawing.Image)(resources.GetObject("CtrlModificar.pImagenMouseLeave")));
			this.CtrlModificar.pImagenMouseOver = ((System.Drawing.Image)(resources.GetObject("CtrlModificar.pImagenMouseOver")));
			this.CtrlModificar.Size = new System.Drawing.Size(63, 20);
			this.CtrlModificar.TabIndex = 115;
			this.CtrlModificar.TextoBoton = "Modificar";
			//
			//chkSeleccionar_escaner
			//
			this.chkSeleccionar_escaner.AutoSize = true;
			this.chkSeleccionar_escaner.Location = new System.Drawing.Point(31, 40);
			this.chkSeleccionar_escaner.Name = "chkSeleccionar_escaner";
			this.chkSeleccionar_escaner.Size = new System.Drawing.Size(124, 17);
			this.chkSeleccionar_escaner.TabIndex = 114;
			this.chkSeleccionar_escaner.Text = "Seleccionar Escaner";
			this.chkSeleccionar_escaner.UseVisualStyleBackColor = true;
			//
			//CtrlBotonPequenyo2
			//
			this.CtrlBotonPequenyo2.BackColor = System.Drawing.Color.Transparent;
			this.CtrlBotonPequenyo2.EnabledBoton = true;
			this.CtrlBotonPequenyo2.Location = new System.Drawing.Point(461, 16);
			this.CtrlBotonPequenyo2.Name = "CtrlBotonPequenyo2";
			this.CtrlBotonPequenyo2.pImagenMouseEnter = ((System.Drawing.Image)(resources.GetObject("CtrlBotonPequenyo2.pImagenMouseEnter")));
			this.CtrlBotonPequenyo2.pImagenMouseLeave = ((System.Drawing.Image)(resources.GetObject("CtrlBotonPequenyo2.pImagenMouseLeave")));
			this.CtrlBotonPequenyo2.pImagenMouseOver = ((System.Drawing.Image)(resources.GetObject("CtrlBotonPequenyo2.pImagenMouseOver")));
			this.CtrlBotonPequenyo2.Size = new System.Drawing.Size(63, 20);
			this.CtrlBotonPequenyo2.TabIndex = 109;
			this.CtrlBotonPequenyo2.TextoBoton = "M Rango";
			//
			//txtNHC
			//
			this.txtNHC.Location = new System.Drawing.Point(31, 13);
			this.txtNHC.Name = "txtNHC";
			this.txtNHC.Size = new System.Drawing.Size(56, 20);
			this.txtNHC.TabIndex = 3;
			//
			//Label1
			//
			this.Label1.AutoSize = true;
			this.Label1.Location = new System.Drawing.Point(1, 16);
			this.Label1.Name = "Label1";
			this.Label1.Size = new System.Drawing.Size(30, 13);
			this.Label1.TabIndex = 50;
			this.Label1.Text = "NHC";
			//
			//Label2
			//
			this.Label2.AutoSize = true;
			this.Label2.Location = new System.Drawing.Point(42, 17);
			this.Label2.Name = "Label2";
			this.Label2.Size = new System.Drawing.Size(25, 13);
			this.Label2.TabIndex = 2;
			this.Label2.Text = "ICU";
			this.Label2.Visible = false;
			//
			//GroupBox1
			//
			this.GroupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));
			this.GroupBox1.Controls.Add(this.Button1);
			this.GroupBox1.Controls.Add(this.pgOperaciones);
			this.GroupBox1.Controls.Add(this.cmdSustituir);
			this.GroupBox1.Controls.Add(this.btnEliminar);
			this.GroupBox1.Controls.Add(this.bntAnyadir);
			this.GroupBox1.Location = new System.Drawing.Point(547, 483);
			this.GroupBox1.Name = "GroupBox1";
			this.GroupBox1.Size = new System.Drawing.Size(250, 69);
			this.GroupBox1.TabIndex = 106;
			this.GroupBox1.TabStop = false;
			this.GroupBox1.Text = "Documentos";
			//
			//Button1
			//
			this.Button1.Location = new System.Drawing.Point(120, 15);
			this.Button1.Name = "Button1";
			this.Button1.Size = new System.Drawing.Size(46, 23);
			this.Button1.TabIndex = 14;
			this.Button1.Text = "Mover";
			this.Button1.UseVisualStyleBackColor = true;
			this.Button1.Visible = false;
			//
			//pgOperaciones
			//
			this.pgOperaciones.Location = new System.Drawing.Point(7, 43);
			this.pgOperaciones.Name = "pgOperaciones";
			this.pgOperaciones.Size = new System.Drawing.Size(237, 19);
			this.pgOperaciones.TabIndex = 13;
			//
			//cmdSustituir
			//
			this.cmdSustituir.Location = new System.Drawing.Point(181, 15);
			this.cmdSustituir.Name = "cmdSustituir";
			this.cmdSustituir.Size = new System.Drawing.Size(63, 23);
			this.cmdSustituir.TabIndex = 12;
			this.cmdSustituir.Text = "Sustituir";
			this.cmdSustituir.UseVisualStyleBackColor = true;
			//
			//btnEliminar
			//
			this.btnEliminar.Location = new System.Drawing.Point(61, 15);
			this.btnEliminar.Name = "btnEliminar";
			this.btnEliminar.Size = new System.Drawing.Size(60, 23);
			this.btnEliminar.TabIndex = 11;
			this.btnEliminar.Text = "Eliminar";
			this.btnEliminar.UseVisualStyleBackColor = true;
			//
			//bntAnyadir
			//
			this.bntAnyadir.Location = new System.Drawing.Point(7, 15);
			this.bntAnyadir.Name = "bntAnyadir";
			this.bntAnyadir.Size = new System.Drawing.Size(55, 23);
			this.bntAnyadir.TabIndex = 10;
			this.bntAnyadir.Text = "Añadir";
			this.bntAnyadir.UseVisualStyleBackColor = true;
			//
			//GroupBox2
			//
			this.GroupBox2.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));
			this.GroupBox2.Controls.Add(this.CtrlBotonGrande1);
			this.GroupBox2.Location = new System.Drawing.Point(803, 482);
			this.GroupBox2.Name = "GroupBox2";
			this.GroupBox2.Size = new System.Drawing.Size(70, 70);
			this.GroupBox2.TabIndex = 103;
			this.GroupBox2.TabStop = false;
			this.GroupBox2.Text = "Lote";
			//
			//CtrlBotonGrande1
			//
			this.CtrlBotonGrande1.BackColor = System.Drawing.Color.Transparent;
			this.CtrlBotonGrande1.EnabledBoton = true;
			this.CtrlBotonGrande1.Location = new System.Drawing.Point(5, 19);
			this.CtrlBotonGrande1.Name = "CtrlBotonGrande1";
			this.CtrlBotonGrande1.pImagenMouseEnter = ((System.Drawing.Image)(resources.GetObject("CtrlBotonGrande1.pImagenMouseEnter")));
			this.CtrlBotonGrande1.pImagenMouseLeave = ((System.Drawing.Image)(resources.GetObject("CtrlBotonGrande1.pImagenMouseLeave")));
			this.CtrlBotonGrande1.pImagenMouseOver = ((System.Drawing.Image)(resources.GetObject("CtrlBotonGrande1.pImagenMouseOver")));
			this.CtrlBotonGrande1.Size = new System.Drawing.Size(59, 41);
			this.CtrlBotonGrande1.TabIndex = 50;
			this.CtrlBotonGrande1.Tag = "50";
			this.CtrlBotonGrande1.TextoBoton = "Cerrar Lote";
			//
			//ListBox1
			//
			this.ListBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));
			this.ListBox1.FormattingEnabled = true;
			this.ListBox1.Items.AddRange(new object[] {
			"Sin incidencia     Num0    ",
			"FIP incorrecto    Num1      ",
			"Fuera de sitio    Num3    ",
			"Para Borrar        Num4   ",
			"Docs Desor.       Num6   ",
			"Mal digi.             Num7",
			"Solapados          Num9  ",
			"Girar                   +",
			"Zoom                 *",
			"Carat. Camb.    N        ",
			"Elim. Docum.     Sup.      ",
			"Añadir Doc.       Ins.",
			"in caratula         x",
			"BC. Erroneo      U",
			"Fmt. no valido   V",
			"Editar FIP           F",
			"Programa Scan   S",
			"Programa Edita   E ",
			"Copiar Imagen   C",
			"Fichero Correg. Enter"
		});
			this.ListBox1.Location = new System.Drawing.Point(878, 484);
			this.ListBox1.Name = "ListBox1";
			this.ListBox1.Size = new System.Drawing.Size(137, 69);
			this.ListBox1.TabIndex = 108;
			this.ListBox1.Tag = "9";
			//
			//PictureBox2
			//
			this.PictureBox2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.PictureBox2.Controls.Add(this.PictureBox1);
			this.PictureBox2.Location = new System.Drawing.Point(3, 3);
			this.PictureBox2.Name = "PictureBox2";
			this.PictureBox2.Size = new System.Drawing.Size(471, 550);
			this.PictureBox2.TabIndex = 101;
			this.PictureBox2.TabStop = false;
			//
			//PictureBox1
			//
			this.PictureBox1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.PictureBox1.Location = new System.Drawing.Point(0, 0);
			this.PictureBox1.Name = "PictureBox1";
			this.PictureBox1.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("PictureBox1.OcxState")));
			this.PictureBox1.Size = new System.Drawing.Size(471, 550);
			this.PictureBox1.TabIndex = 100;
			this.PictureBox1.TabStop = false;
			this.PictureBox1.Tag = "100";
			//
			//btnAnt
			//
			this.btnAnt.Location = new System.Drawing.Point(5, 16);
			this.btnAnt.Name = "btnAnt";
			this.btnAnt.Size = new System.Drawing.Size(25, 45);
			this.btnAnt.TabIndex = 13;
			this.btnAnt.Text = "<";
			this.btnAnt.UseVisualStyleBackColor = true;
			//
			//btnSig
			//
			this.btnSig.Location = new System.Drawing.Point(29, 16);
			this.btnSig.Name = "btnSig";
			this.btnSig.Size = new System.Drawing.Size(25, 45);
			this.btnSig.TabIndex = 14;
			this.btnSig.Text = ">";
			this.btnSig.UseVisualStyleBackColor = true;
			//
			//GroupBox4
			//
			this.GroupBox4.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));
			this.GroupBox4.Controls.Add(this.btnSig);
			this.GroupBox4.Controls.Add(this.btnAnt);
			this.GroupBox4.Location = new System.Drawing.Point(480, 482);
			this.GroupBox4.Name = "GroupBox4";
			this.GroupBox4.Size = new System.Drawing.Size(61, 69);
			this.GroupBox4.TabIndex = 104;
			this.GroupBox4.TabStop = false;
			this.GroupBox4.Text = "Imagen";
			//
			//frmCorreccion
			//
			this.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(1016, 559);
			this.Controls.Add(this.grdDocumentos);
			this.Controls.Add(this.ListBox1);
			this.Controls.Add(this.GroupBox1);
			this.Controls.Add(this.GroupBox4);
			this.Controls.Add(this.GroupBox2);
			this.Controls.Add(this.pnl_registro);
			this.Controls.Add(this.PictureBox2);
			this.Name = "frmCorreccion";
			this.Text = "Correccion Digi";
			((System.ComponentModel.ISupportInitialize)this.grdDocumentos).EndInit();
			this.pnl_registro.ResumeLayout(false);
			this.pnl_registro.PerformLayout();
			this.GroupBox3.ResumeLayout(false);
			this.GroupBox3.PerformLayout();
			this.GroupBox1.ResumeLayout(false);
			this.GroupBox2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)this.PictureBox2).EndInit();
			this.PictureBox2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)this.PictureBox1).EndInit();
			this.GroupBox4.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		private System.Windows.Forms.DataGridView _grdDocumentos;

		internal virtual System.Windows.Forms.DataGridView grdDocumentos {
			[System.Diagnostics.DebuggerNonUserCode()]
			get { return _grdDocumentos; }
			[System.Diagnostics.DebuggerNonUserCode(), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set {
				System.Windows.Forms.DataGridViewRowPrePaintEventHandler EventHandler = this.DataGridView1_RowPrePaint;
				System.Windows.Forms.KeyEventHandler EventHandler1 = this.grdDocumentos_KeyDown;
				System.Windows.Forms.MouseEventHandler EventHandler2 = this.grdDocumentos_MouseClick;
				if (_grdDocumentos != null) {
					_grdDocumentos.RowPrePaint -= EventHandler;
					_grdDocumentos.KeyDown -= EventHandler1;
					_grdDocumentos.MouseClick -= EventHandler2;
				}
				_grdDocumentos = value;
				if (_grdDocumentos != null) {
					_grdDocumentos.RowPrePaint += EventHandler;
					_grdDocumentos.KeyDown += EventHandler1;
					_grdDocumentos.MouseClick += EventHandler2;
				}
			}
		}
		private AxImgeditLibCtl.AxImgEdit _PictureBox1;

		internal virtual AxImgeditLibCtl.AxImgEdit PictureBox1 {
			[System.Diagnostics.DebuggerNonUserCode()]
			get { return _PictureBox1; }
			[System.Diagnostics.DebuggerNonUserCode(), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set {
				AxImgeditLibCtl._DImgEditEvents_MouseUpEventHandler EventHandler = this.PictureBox1_MouseUpEvent;
				if (_PictureBox1 != null) {
					_PictureBox1.MouseUpEvent -= EventHandler;
				}
				_PictureBox1 = value;
				if (_PictureBox1 != null) {
					_PictureBox1.MouseUpEvent += EventHandler;
				}
			}
		}
		private System.Windows.Forms.PictureBox _PictureBox2;

		internal virtual System.Windows.Forms.PictureBox PictureBox2 {
			[System.Diagnostics.DebuggerNonUserCode()]
			get { return _PictureBox2; }
			[System.Diagnostics.DebuggerNonUserCode(), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set { _PictureBox2 = value; }
		}
		private System.Windows.Forms.GroupBox _pnl_registro;

		internal virtual System.Windows.Forms.GroupBox pnl_registro {
			[System.Diagnostics.DebuggerNonUserCode()]
			get { return _pnl_registro; }
			[System.Diagnostics.DebuggerNonUserCode(), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set {
				System.EventHandler EventHandler = this.pnl_registro_Enter;
				if (_pnl_registro != null) {
					_pnl_registro.Enter -= EventHandler;
				}
				_pnl_registro = value;
				if (_pnl_registro != null) {
					_pnl_registro.Enter += EventHandler;
				}
			}
		}
		private System.Windows.Forms.Label _Label2;

		internal virtual System.Windows.Forms.Label Label2 {
			[System.Diagnostics.DebuggerNonUserCode()]
			get { return _Label2; }
			[System.Diagnostics.DebuggerNonUserCode(), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set { _Label2 = value; }
		}
		private System.Windows.Forms.TextBox _txtNHC;

		internal virtual System.Windows.Forms.TextBox txtNHC {
			[System.Diagnostics.DebuggerNonUserCode()]
			get { return _txtNHC; }
			[System.Diagnostics.DebuggerNonUserCode(), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set { _txtNHC = value; }
		}
		private System.Windows.Forms.Label _Label1;

		internal virtual System.Windows.Forms.Label Label1 {
			[System.Diagnostics.DebuggerNonUserCode()]
			get { return _Label1; }
			[System.Diagnostics.DebuggerNonUserCode(), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set { _Label1 = value; }
		}
		private System.Windows.Forms.GroupBox _GroupBox1;

		internal virtual System.Windows.Forms.GroupBox GroupBox1 {
			[System.Diagnostics.DebuggerNonUserCode()]
			get { return _GroupBox1; }
			[System.Diagnostics.DebuggerNonUserCode(), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set { _GroupBox1 = value; }
		}
		private System.Windows.Forms.Button _btnEliminar;

		internal virtual System.Windows.Forms.Button btnEliminar {
			[System.Diagnostics.DebuggerNonUserCode()]
			get { return _btnEliminar; }
			[System.Diagnostics.DebuggerNonUserCode(), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set {
				System.EventHandler EventHandler = this.cmbEliminar_Click;
				if (_btnEliminar != null) {
					_btnEliminar.Click -= EventHandler;
				}
				_btnEliminar = value;
				if (_btnEliminar != null) {
					_btnEliminar.Click += EventHandler;
				}
			}
		}
		private System.Windows.Forms.Button _bntAnyadir;

		internal virtual System.Windows.Forms.Button bntAnyadir {
			[System.Diagnostics.DebuggerNonUserCode()]
			get { return _bntAnyadir; }
			[System.Diagnostics.DebuggerNonUserCode(), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set {
				System.EventHandler EventHandler = this.cmdAnyadir_Click;
				if (_bntAnyadir != null) {
					_bntAnyadir.Click -= EventHandler;
				}
				_bntAnyadir = value;
				if (_bntAnyadir != null) {
					_bntAnyadir.Click += EventHandler;
				}
			}
		}
		private System.Windows.Forms.GroupBox _GroupBox2;

		internal virtual System.Windows.Forms.GroupBox GroupBox2 {
			[System.Diagnostics.DebuggerNonUserCode()]
			get { return _GroupBox2; }
			[System.Diagnostics.DebuggerNonUserCode(), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set { _GroupBox2 = value; }
		}
		private LibreriaCadenaProduccion.Controles.Botones.CtrlBotonGrande _CtrlBotonGrande1;

		internal virtual LibreriaCadenaProduccion.Controles.Botones.CtrlBotonGrande CtrlBotonGrande1 {
			[System.Diagnostics.DebuggerNonUserCode()]
			get { return _CtrlBotonGrande1; }
			[System.Diagnostics.DebuggerNonUserCode(), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set {
				System.EventHandler EventHandler = this.CtrlCerrarlote_eClick;
				if (_CtrlBotonGrande1 != null) {
					_CtrlBotonGrande1.eClick -= EventHandler;
				}
				_CtrlBotonGrande1 = value;
				if (_CtrlBotonGrande1 != null) {
					_CtrlBotonGrande1.eClick += EventHandler;
				}
			}
		}
		private System.Windows.Forms.ListBox _ListBox1;

		internal virtual System.Windows.Forms.ListBox ListBox1 {
			[System.Diagnostics.DebuggerNonUserCode()]
			get { return _ListBox1; }
			[System.Diagnostics.DebuggerNonUserCode(), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set { _ListBox1 = value; }
		}
		private System.Windows.Forms.Button _cmdSustituir;

		internal virtual System.Windows.Forms.Button cmdSustituir {
			[System.Diagnostics.DebuggerNonUserCode()]
			get { return _cmdSustituir; }
			[System.Diagnostics.DebuggerNonUserCode(), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set {
				System.EventHandler EventHandler = this.cmdSustituir_Click;
				if (_cmdSustituir != null) {
					_cmdSustituir.Click -= EventHandler;
				}
				_cmdSustituir = value;
				if (_cmdSustituir != null) {
					_cmdSustituir.Click += EventHandler;
				}
			}
		}
		private System.Windows.Forms.ProgressBar _pgOperaciones;

		internal virtual System.Windows.Forms.ProgressBar pgOperaciones {
			[System.Diagnostics.DebuggerNonUserCode()]
			get { return _pgOperaciones; }
			[System.Diagnostics.DebuggerNonUserCode(), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set { _pgOperaciones = value; }
		}
		private System.Windows.Forms.Button _Button1;

		internal virtual System.Windows.Forms.Button Button1 {
			[System.Diagnostics.DebuggerNonUserCode()]
			get { return _Button1; }
			[System.Diagnostics.DebuggerNonUserCode(), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set {
				System.EventHandler EventHandler = this.Button1_Click;
				if (_Button1 != null) {
					_Button1.Click -= EventHandler;
				}
				_Button1 = value;
				if (_Button1 != null) {
					_Button1.Click += EventHandler;
				}
			}
		}
		private LibreriaCadenaProduccion.Controles.Botones.ctrlBotonPequenyo _CtrlBotonPequenyo2;

		internal virtual LibreriaCadenaProduccion.Controles.Botones.ctrlBotonPequenyo CtrlBotonPequenyo2 {
			[System.Diagnostics.DebuggerNonUserCode()]
			get { return _CtrlBotonPequenyo2; }
			[System.Diagnostics.DebuggerNonUserCode(), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set {
				System.EventHandler EventHandler = this.CtrlModificarRango_click;
				System.EventHandler EventHandler1 = this.CtrlBotonPequenyo2_Load;
				if (_CtrlBotonPequenyo2 != null) {
					_CtrlBotonPequenyo2.eClick -= EventHandler;
					_CtrlBotonPequenyo2.Load -= EventHandler1;
				}
				_CtrlBotonPequenyo2 = value;
				if (_CtrlBotonPequenyo2 != null) {
					_CtrlBotonPequenyo2.eClick += EventHandler;
					_CtrlBotonPequenyo2.Load += EventHandler1;
				}
			}
		}
		private System.Windows.Forms.CheckBox _chkSeleccionar_escaner;

		internal virtual System.Windows.Forms.CheckBox chkSeleccionar_escaner {
			[System.Diagnostics.DebuggerNonUserCode()]
			get { return _chkSeleccionar_escaner; }
			[System.Diagnostics.DebuggerNonUserCode(), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set { _chkSeleccionar_escaner = value; }
		}
		private LibreriaCadenaProduccion.Controles.Botones.ctrlBotonPequenyo _CtrlModificar;

		internal virtual LibreriaCadenaProduccion.Controles.Botones.ctrlBotonPequenyo CtrlModificar {
			[System.Diagnostics.DebuggerNonUserCode()]
			get { return _CtrlModificar; }
			[System.Diagnostics.DebuggerNonUserCode(), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set {
				System.EventHandler EventHandler = this.CtrlModificar_click;
				if (_CtrlModificar != null) {
					_CtrlModificar.eClick -= EventHandler;
				}
				_CtrlModificar = value;
				if (_CtrlModificar != null) {
					_CtrlModificar.eClick += EventHandler;
				}
			}
		}
		private LibreriaCadenaProduccion.Controles.Botones.ctrlBotonPequenyo _CtrlRecorte;

		internal virtual LibreriaCadenaProduccion.Controles.Botones.ctrlBotonPequenyo CtrlRecorte {
			[System.Diagnostics.DebuggerNonUserCode()]
			get { return _CtrlRecorte; }
			[System.Diagnostics.DebuggerNonUserCode(), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set {
				System.EventHandler EventHandler = this.CtrlRecorte_click;
				if (_CtrlRecorte != null) {
					_CtrlRecorte.eClick -= EventHandler;
				}
				_CtrlRecorte = value;
				if (_CtrlRecorte != null) {
					_CtrlRecorte.eClick += EventHandler;
				}
			}
		}
		private System.Windows.Forms.ProgressBar _ProgressBar1;

		internal virtual System.Windows.Forms.ProgressBar ProgressBar1 {
			[System.Diagnostics.DebuggerNonUserCode()]
			get { return _ProgressBar1; }
			[System.Diagnostics.DebuggerNonUserCode(), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set { _ProgressBar1 = value; }
		}
		private System.Windows.Forms.GroupBox _GroupBox3;

		internal virtual System.Windows.Forms.GroupBox GroupBox3 {
			[System.Diagnostics.DebuggerNonUserCode()]
			get { return _GroupBox3; }
			[System.Diagnostics.DebuggerNonUserCode(), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set { _GroupBox3 = value; }
		}
		private System.Windows.Forms.RadioButton _Tipo2;

		internal virtual System.Windows.Forms.RadioButton Tipo2 {
			[System.Diagnostics.DebuggerNonUserCode()]
			get { return _Tipo2; }
			[System.Diagnostics.DebuggerNonUserCode(), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set { _Tipo2 = value; }
		}
		private System.Windows.Forms.RadioButton _Tipo1;

		internal virtual System.Windows.Forms.RadioButton Tipo1 {
			[System.Diagnostics.DebuggerNonUserCode()]
			get { return _Tipo1; }
			[System.Diagnostics.DebuggerNonUserCode(), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set { _Tipo1 = value; }
		}
		public event e_cambia_textoEventHandler e_cambia_texto;
		public void cerrado()
		{
			bloquearTodo(true);
			imagen_muestra(imagenes_ruta + "\\" + grdDocumentos.CurrentRow.Cells["NomArchivo"].Value.ToString());
		}
		private System.Windows.Forms.Button _btnAnt;

		internal virtual System.Windows.Forms.Button btnAnt {
			[System.Diagnostics.DebuggerNonUserCode()]
			get { return _btnAnt; }
			[System.Diagnostics.DebuggerNonUserCode(), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set {
				System.EventHandler EventHandler = this.btnAnt_Click;
				if (_btnAnt != null) {
					_btnAnt.Click -= EventHandler;
				}
				_btnAnt = value;
				if (_btnAnt != null) {
					_btnAnt.Click += EventHandler;
				}
			}
		}
		private System.Windows.Forms.Button _btnSig;

		internal virtual System.Windows.Forms.Button btnSig {
			[System.Diagnostics.DebuggerNonUserCode()]
			get { return _btnSig; }
			[System.Diagnostics.DebuggerNonUserCode(), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set {
				System.EventHandler EventHandler = this.btnSig_Click;
				if (_btnSig != null) {
					_btnSig.Click -= EventHandler;
				}
				_btnSig = value;
				if (_btnSig != null) {
					_btnSig.Click += EventHandler;
				}
			}
		}
		private System.Windows.Forms.GroupBox _GroupBox4;

		internal virtual System.Windows.Forms.GroupBox GroupBox4 {
			[System.Diagnostics.DebuggerNonUserCode()]
			get { return _GroupBox4; }
			[System.Diagnostics.DebuggerNonUserCode(), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set { _GroupBox4 = value; }
		}
		private System.Diagnostics.Process _aplicacion_diseno;

		private System.Diagnostics.Process aplicacion_diseno {
			get { return _aplicacion_diseno; }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set {
				System.EventHandler EventHandler = delegate(object sender, System.EventArgs e) { cerrado(); };
				if (_aplicacion_diseno != null) {
					_aplicacion_diseno.Exited -= EventHandler;
				}
				_aplicacion_diseno = value;
				if (_aplicacion_diseno != null) {
					_aplicacion_diseno.Exited += EventHandler;
				}
			}
		}
		private System.Diagnostics.Process _aplicacion_scan;

		private System.Diagnostics.Process aplicacion_scan {
			get { return _aplicacion_scan; }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set {
				System.EventHandler EventHandler = delegate(object sender, System.EventArgs e) { cerrado(); };
				if (_aplicacion_scan != null) {
					_aplicacion_scan.Exited -= EventHandler;
				}
				_aplicacion_scan = value;
				if (_aplicacion_scan != null) {
					_aplicacion_scan.Exited += EventHandler;
				}
			}
		}
	}
}
