using System;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace Digitalización
{
    /// <summary>Pone un mismo numero de historia en las paginas del lote desde una pagina hasta la que se indique.</summary>
    public class frmModificarRango : Form
    {
        private readonly int pagina;
        private readonly int idlote;
        internal TextBox txtNumHistoria;
        internal TextBox txtPaginaFinal;
        internal Button btnAceptar;

        public frmModificarRango(int pagina, int idlote)
        {
            this.pagina = pagina;
            this.idlote = idlote;
            txtNumHistoria = new TextBox { Location = new System.Drawing.Point(130, 12) };
            txtPaginaFinal = new TextBox { Location = new System.Drawing.Point(130, 40) };
            btnAceptar = new Button { Text = "Aceptar", Location = new System.Drawing.Point(55, 74) };
            var btnCancelar = new Button { Text = "Cancelar", DialogResult = DialogResult.Cancel, Location = new System.Drawing.Point(136, 74) };
            btnAceptar.Click += btnAceptar_Click;
            Controls.AddRange(new Control[] { new Label { Text = "NHC", Location = new System.Drawing.Point(12, 15) }, txtNumHistoria, new Label { Text = "Hasta la página", Location = new System.Drawing.Point(12, 43) }, txtPaginaFinal, btnAceptar, btnCancelar });
            AcceptButton = btnAceptar;
            CancelButton = btnCancelar;
            ClientSize = new System.Drawing.Size(250, 110);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Modificar rango desde la página " + pagina;
        }

        private void btnAceptar_Click(object sender, EventArgs e)
        {
            long numHistoria;
            int paginaFinal;
            if (!long.TryParse(txtNumHistoria.Text, out numHistoria) || !int.TryParse(txtPaginaFinal.Text, out paginaFinal) || paginaFinal < pagina)
            {
                MessageBox.Show("Indique un número de historia y una página final igual o posterior a la " + pagina);
                return;
            }
            frmCorreccion.ejecutarSentencia("UPDATE documentos SET numhistoria = @numhistoria WHERE idlote = @idlote AND pagina BETWEEN @desde AND @hasta", frmContenedorMDI.oProyecto._obtenerCadenaConexionProyecto, new SqlParameter("@numhistoria", numHistoria), new SqlParameter("@idlote", idlote), new SqlParameter("@desde", pagina), new SqlParameter("@hasta", paginaFinal));
            DialogResult = DialogResult.OK;
        }
    }
}
