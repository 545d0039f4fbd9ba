using System;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace Digitalización
{
    /// <summary>
    /// Alta en FIP de una persona que no estaba, con su DNI como SIP. Al aceptar deja el DNI en
    /// modGeneral.dniAñadido y añadidoInteresado a true.
    /// </summary>
    public class frmInteresado : Form
    {
        public TextBox txtExpediente;
        internal TextBox txtNombre;
        internal TextBox txtApellido1;
        internal TextBox txtApellido2;
        internal Button btnAceptar;

        public frmInteresado()
        {
            txtExpediente = new TextBox();
            txtNombre = new TextBox();
            txtApellido1 = new TextBox();
            txtApellido2 = new TextBox();
            string[] etiquetas = { "DNI", "Nombre", "Apellido 1", "Apellido 2" };
            TextBox[] cuadros = { txtExpediente, txtNombre, txtApellido1, txtApellido2 };
            Disposicion.Columna(this, etiquetas, cuadros, 12, 90, 220, 28);
            btnAceptar = new Button { Text = "Aceptar" };
            btnAceptar.Click += btnAceptar_Click;
            Disposicion.Dialogo(this, btnAceptar, 322, 163, "Nuevo interesado");
            AcceptButton = btnAceptar;
        }

        private void btnAceptar_Click(object sender, EventArgs e)
        {
            string dni = txtExpediente.Text.Trim().ToUpper();
            // validaDni devuelve "" si el DNI es correcto, la letra si falta, o el motivo del error.
            string validacion = modGeneral.validaDni(dni);
            if (validacion.Length > 1)
            {
                MessageBox.Show(validacion);
                return;
            }
            frmCorreccion.ejecutarSentencia("INSERT INTO FIP (Nombre, Apellido1, Apellido2, SIP) VALUES (@nombre, @apellido1, @apellido2, @sip)", frmContenedorMDI.oProyecto._obtenerCadenaConexionProyecto, new SqlParameter("@nombre", txtNombre.Text.Trim()), new SqlParameter("@apellido1", txtApellido1.Text.Trim()), new SqlParameter("@apellido2", txtApellido2.Text.Trim()), new SqlParameter("@sip", dni));
            modGeneral.dniAñadido = dni;
            modGeneral.añadidoInteresado = true;
            DialogResult = DialogResult.OK;
        }
    }
}
