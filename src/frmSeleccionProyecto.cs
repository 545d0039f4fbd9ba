/*
 * Lists the projects of the general database in a combo and, for the chosen project, the lots of
 * that project's own database in a grid; choosing another project reloads the grid. Accepting, or
 * double-clicking a lot, builds the project and lot objects that the other forms then read from
 * frmContenedorMDI.
 */
using System;
using System.Data;
using System.Windows.Forms;
using LibreriaCadenaProduccion.Datos.GeneralSQL;
using LibreriaCadenaProduccion.Entidades;

namespace Digitalización
{
    /// <summary>
    /// Eleccion del proyecto (base general) y de uno de sus lotes (base del proyecto). Aceptar deja
    /// ambos en frmContenedorMDI; Cancelar no toca nada.
    /// </summary>
    public class frmSeleccionProyecto : Form
    {
        internal ComboBox cmbProyectos;
        internal DataGridView grdLotes;
        internal Button btnAceptar;

        public frmSeleccionProyecto()
        {
            InitializeComponent();
            cmbProyectos.DisplayMember = "NombreProyecto";
            // The change handler is already attached, so binding a non-empty list selects the
            // first project and loads its lots straight away.
            cmbProyectos.DataSource = clsAccesoDatosSQL.ejecutarSQLDirectaTable("SELECT CodigoProyecto, NombreProyecto, NombreBaseDatos FROM proyectos ORDER BY NombreProyecto", My.MySettingsProperty.Settings.cadenaConexion);
        }

        private void InitializeComponent()
        {
            cmbProyectos = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Location = new System.Drawing.Point(12, 12), Width = 460 };
            grdLotes = new DataGridView { Location = new System.Drawing.Point(12, 44), Size = new System.Drawing.Size(460, 260), ReadOnly = true, AllowUserToAddRows = false, AllowUserToDeleteRows = false, MultiSelect = false, SelectionMode = DataGridViewSelectionMode.FullRowSelect, RowHeadersVisible = false, AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill };
            btnAceptar = new Button { Text = "Aceptar" };
            cmbProyectos.SelectedIndexChanged += cmbProyectos_SelectedIndexChanged;
            grdLotes.CellDoubleClick += (s, e) => btnAceptar.PerformClick();
            btnAceptar.Click += btnAceptar_Click;
            Controls.AddRange(new Control[] { cmbProyectos, grdLotes });
            Disposicion.Dialogo(this, btnAceptar, 484, 349, "Seleccione proyecto y lote");
            AcceptButton = btnAceptar;
            MaximizeBox = false;
            MinimizeBox = false;
        }

        private DataRowView proyecto
        {
            get { return (DataRowView)cmbProyectos.SelectedItem; }
        }

        private string cadenaProyecto
        {
            // A ClsProyecto is built here, with null code and name, only to get the connection
            // string of the selected project's database; the real one is created on accept.
            get { return new ClsProyecto(null, null, proyecto["NombreBaseDatos"].ToString(), My.MySettingsProperty.Settings.cadenaConexion)._obtenerCadenaConexionProyecto; }
        }

        private void cmbProyectos_SelectedIndexChanged(object sender, EventArgs e)
        {
            // proyecto is null when the combo has no selection, as happens when the project list
            // is empty.
            if (proyecto != null)
                grdLotes.DataSource = clsAccesoDatosSQL.ejecutarSQLDirectaTable("SELECT idlote, nombreCompleto, estado FROM lotes ORDER BY idlote", cadenaProyecto);
        }

        private void btnAceptar_Click(object sender, EventArgs e)
        {
            if (proyecto == null || grdLotes.CurrentRow == null)
            {
                MessageBox.Show("Seleccione un proyecto y un lote");
                return;
            }
            frmContenedorMDI.oProyecto = new ClsProyecto(proyecto["CodigoProyecto"].ToString(), proyecto["NombreProyecto"].ToString(), proyecto["NombreBaseDatos"].ToString(), My.MySettingsProperty.Settings.cadenaConexion);
            // The cells are read by column name, so these names must match the columns of the lots
            // query.
            frmContenedorMDI.oLote = new ClsLote(grdLotes.CurrentRow.Cells["idlote"].Value.ToString(), grdLotes.CurrentRow.Cells["nombreCompleto"].Value.ToString());
            DialogResult = DialogResult.OK;
        }
    }
}
