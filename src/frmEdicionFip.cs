/*
 * Loads the name, surnames and SIP of one patient from the FIP table, keyed by hospital and
 * history number, and writes the edited values back when Guardar is pressed. Both queries go to
 * the project database named by frmContenedorMDI.oProyecto, so a project must have been chosen
 * before this form opens. The dialog returns OK only when the update changed at least one row.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace Digitalización
{
    /// <summary>Edicion del paciente (FIP) de un hospital y numero de historia: nombre, apellidos y SIP.</summary>
    public class frmEdicionFip : Form
    {
        private readonly string hospital;
        private readonly string nhc;
        internal TextBox txtNombre;
        internal TextBox txtApellido1;
        internal TextBox txtApellido2;
        internal TextBox txtSIP;
        internal Button btnGuardar;

        public frmEdicionFip(string hospital, string nhc)
        {
            this.hospital = hospital;
            this.nhc = nhc;
            // InitializeComponent must run before the query because it creates the boxes filled
            // below, and it uses hospital and nhc in the caption, which is why those fields are
            // set first.
            InitializeComponent();
            DataTable fip = frmCorreccion.consultarTabla("SELECT Nombre, Apellido1, Apellido2, SIP FROM FIP WHERE Hospital = @hospital AND NumHistoria = @nhc", frmContenedorMDI.oProyecto._obtenerCadenaConexionProyecto, new SqlParameter("@hospital", hospital), new SqlParameter("@nhc", nhc));
            // When no row matches, the boxes stay empty; saving then updates nothing and shows the
            // not-found message.
            if (fip.Rows.Count > 0)
            {
                txtNombre.Text = fip.Rows[0]["Nombre"].ToString();
                txtApellido1.Text = fip.Rows[0]["Apellido1"].ToString();
                txtApellido2.Text = fip.Rows[0]["Apellido2"].ToString();
                txtSIP.Text = fip.Rows[0]["SIP"].ToString();
            }
        }

        private void InitializeComponent()
        {
            txtNombre = new TextBox();
            txtApellido1 = new TextBox();
            txtApellido2 = new TextBox();
            txtSIP = new TextBox();
            string[] etiquetas = { "Nombre", "Apellido 1", "Apellido 2", "SIP" };
            TextBox[] cuadros = { txtNombre, txtApellido1, txtApellido2, txtSIP };
            Disposicion.Columna(this, etiquetas, cuadros, 12, 90, 220, 28);
            btnGuardar = new Button { Text = "Guardar" };
            btnGuardar.Click += btnGuardar_Click;
            Disposicion.Dialogo(this, btnGuardar, 322, 163, "FIP - Hospital " + hospital + " NHC " + nhc);
        }

        private void btnGuardar_Click(object sender, EventArgs e)
        {
            int filas = frmCorreccion.ejecutarSentencia("UPDATE FIP SET Nombre = @nombre, Apellido1 = @apellido1, Apellido2 = @apellido2, SIP = @sip WHERE Hospital = @hospital AND NumHistoria = @nhc", frmContenedorMDI.oProyecto._obtenerCadenaConexionProyecto, new SqlParameter("@nombre", txtNombre.Text), new SqlParameter("@apellido1", txtApellido1.Text), new SqlParameter("@apellido2", txtApellido2.Text), new SqlParameter("@sip", txtSIP.Text), new SqlParameter("@hospital", hospital), new SqlParameter("@nhc", nhc));
            // Zero rows means no FIP row has this hospital and history number, so the form stays
            // open and DialogResult is left unset.
            if (filas == 0)
            {
                MessageBox.Show("No existe en FIP el paciente del hospital " + hospital + " con historia " + nhc);
                return;
            }
            DialogResult = DialogResult.OK;
        }
    }
}
