/*
 * Sets one history number on a run of pages of a lot, from the page given at construction up to a
 * page the user types, in a single update against the project database. The dialog returns OK only
 * after that update has run.
 */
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
            txtNumHistoria = new TextBox();
            txtPaginaFinal = new TextBox();
            Disposicion.Columna(this, new[] { "NHC", "Hasta la página" }, new Control[] { txtNumHistoria, txtPaginaFinal }, 12, 130, 100, 28);
            btnAceptar = new Button { Text = "Aceptar" };
            btnAceptar.Click += btnAceptar_Click;
            Disposicion.Dialogo(this, btnAceptar, 250, 110, "Modificar rango desde la página " + pagina);
            AcceptButton = btnAceptar;
        }

        private void btnAceptar_Click(object sender, EventArgs e)
        {
            long numHistoria;
            int paginaFinal;
            // Both values must parse and the end page may not come before the start. For example,
            // with the start at 3, an end of 3 changes page 3 alone, while an end of 2 is refused
            // and the form stays open.
            if (!long.TryParse(txtNumHistoria.Text, out numHistoria) || !int.TryParse(txtPaginaFinal.Text, out paginaFinal) || paginaFinal < pagina)
            {
                MessageBox.Show("Indique un número de historia y una página final igual o posterior a la " + pagina);
                return;
            }
            // BETWEEN includes both ends; page numbers in the range that the lot does not have are
            // simply not matched.
            frmCorreccion.ejecutarSentencia("UPDATE documentos SET numhistoria = @numhistoria WHERE idlote = @idlote AND pagina BETWEEN @desde AND @hasta", frmContenedorMDI.oProyecto._obtenerCadenaConexionProyecto, new SqlParameter("@numhistoria", numHistoria), new SqlParameter("@idlote", idlote), new SqlParameter("@desde", pagina), new SqlParameter("@hasta", paginaFinal));
            DialogResult = DialogResult.OK;
        }
    }
}
