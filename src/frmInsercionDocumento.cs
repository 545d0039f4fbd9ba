/*
 * Adds one page to the current lot shown in a frmCorreccion form. The user picks an image, which
 * is copied into the lot folder under its own file name, and a single batch then moves every later
 * page up by one and inserts the new row right after the page selected in the grid. The lot id
 * comes from frmContenedorMDI.oLote and the connection from frmContenedorMDI.oProyecto.
 */
using System;
using System.Data.SqlClient;
using System.IO;
using System.Windows.Forms;

namespace Digitalización
{
    /// <summary>
    /// Inserta una pagina nueva detras de la actual de frmCorreccion: copia la imagen elegida a la
    /// carpeta del lote, añade su fila en documentos y corre una pagina las siguientes.
    /// </summary>
    public class frmInsercionDocumento : Form
    {
        public enum tipoInsercion
        {
            Documento
        }

        private readonly frmCorreccion formulario;
        private readonly tipoInsercion tipo;
        internal TextBox txtImagen;
        internal Button btnAceptar;

        public frmInsercionDocumento(ref frmCorreccion formulario, tipoInsercion tipo)
        {
            this.formulario = formulario;
            this.tipo = tipo;
            txtImagen = new TextBox { Location = new System.Drawing.Point(12, 12), Width = 330 };
            var btnExaminar = new Button { Text = "Examinar...", Location = new System.Drawing.Point(348, 10) };
            btnAceptar = new Button { Text = "Aceptar" };
            btnExaminar.Click += btnExaminar_Click;
            btnAceptar.Click += btnAceptar_Click;
            Controls.AddRange(new Control[] { txtImagen, btnExaminar });
            // The caption reads the page of the grid's current row, so the form can only be built
            // while a row is selected.
            Disposicion.Dialogo(this, btnAceptar, 435, 79, "Insertar " + tipo + " detrás de la página " + formulario.grdDocumentos.CurrentRow.Cells["pagina"].Value);
            AcceptButton = btnAceptar;
        }

        private void btnExaminar_Click(object sender, EventArgs e)
        {
            using (var dialogo = new OpenFileDialog { Filter = "Imágenes TIFF|*.tif;*.tiff|Todos los ficheros|*.*" })
            {
                if (dialogo.ShowDialog(this) == DialogResult.OK)
                    txtImagen.Text = dialogo.FileName;
            }
        }

        private void btnAceptar_Click(object sender, EventArgs e)
        {
            string nombre = Path.GetFileName(txtImagen.Text);
            string destino = formulario.imagenes_ruta + @"\" + nombre;
            // Both checks run before anything is copied, so a missing source file or a name
            // already used in the lot leaves the folder and the database untouched.
            if (!File.Exists(txtImagen.Text))
            {
                MessageBox.Show("No existe la imagen " + txtImagen.Text);
                return;
            }
            if (File.Exists(destino))
            {
                MessageBox.Show("Ya hay en el lote una imagen llamada " + nombre);
                return;
            }
            // The copy comes before the database update; if the update fails, the file stays in
            // the folder and choosing the same image again is refused as a duplicate.
            File.Copy(txtImagen.Text, destino);
            int pagina = Convert.ToInt32(formulario.grdDocumentos.CurrentRow.Cells["pagina"].Value);
            // Worked example: with the current page at 5, pages 6, 7 and later become 7, 8 and so
            // on, and the new row takes page 6. The shift runs first so that page 6 is free before
            // the insert.
            frmCorreccion.ejecutarSentencia("UPDATE documentos SET pagina = pagina + 1 WHERE idlote = @idlote AND pagina > @pagina; INSERT INTO documentos (idlote, pagina, NomArchivoTIF) VALUES (@idlote, @pagina + 1, @nombre)", frmContenedorMDI.oProyecto._obtenerCadenaConexionProyecto, new SqlParameter("@idlote", frmContenedorMDI.oLote._idlote), new SqlParameter("@pagina", pagina), new SqlParameter("@nombre", nombre));
            DialogResult = DialogResult.OK;
        }
    }
}
