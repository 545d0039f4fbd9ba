using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Digitalización;
using Xunit;

namespace Digitalizacion.Tests
{
    /// <summary>frmVerificacion sobre un lote del sustituto de SQL Server, como lo abre el programa.</summary>
    public class VerificacionTests
    {
        private static void Asignar(Lote lote, string asignacion, int pagina)
        {
            Entorno.Ejecutar("UPDATE documentos SET " + asignacion + " WHERE idlote = @idlote AND pagina = @pagina", new SqlParameter("@idlote", lote.Id), new SqlParameter("@pagina", pagina));
        }

        private static frmVerificacion Abrir(Lote lote)
        {
            var formulario = new frmVerificacion();
            formulario.Show();
            Application.DoEvents();
            return formulario;
        }

        private static int PaginaActual(frmVerificacion f)
        {
            return System.Convert.ToInt32(f.grdDocumentos.CurrentRow.Cells["pagina"].Value);
        }

        [Fact]
        public void al_abrir_desde_el_menu_lista_las_paginas_con_sus_colores_y_muestra_la_primera()
        {
            var lote = Entorno.NuevoLote(6);
            Asignar(lote, "Incidencia = 1", 2);
            Asignar(lote, "BarCodeDet = 1", 3);
            Asignar(lote, "eliminada = 1", 4);
            using (var dialogos = new Dialogos())
            {
                var f = Entorno.AbrirDesdeMenu<frmVerificacion>("Verificación", lote, dialogos);
                Assert.Empty(dialogos.Mensajes);
                Assert.Equal(new[] { 1, 2, 3, 4, 5, 6 }, f.grdDocumentos.Rows.Cast<DataGridViewRow>().Select(r => System.Convert.ToInt32(r.Cells["pagina"].Value)).ToArray());
                Assert.EndsWith("IMG00001.tif", f.PictureBox1.Image);
                Assert.NotNull(f.PictureBox1.ImagenMostrada);
                f.grdDocumentos.CurrentCell = f.grdDocumentos[0, 5];
                f.grdDocumentos.Refresh();
                Assert.Equal(new[] { Color.Red, Color.LightGreen, Color.DarkBlue }, new[] { 1, 2, 3 }.Select(i => f.grdDocumentos.Rows[i].DefaultCellStyle.BackColor).ToArray());
                DataRow primera = lote.Pagina(1);
                Assert.Equal(1, System.Convert.ToInt32(primera["VerificadoDigi"]));
                Assert.Equal(frmContenedorMDI.oUsuario._login, primera["usuarioVerificadoDigi"]);
                Assert.NotEqual(System.DBNull.Value, primera["fechaVerificadoDigi"]);
                Assert.Equal(0, System.Convert.ToInt32(lote.Pagina(2)["VerificadoDigi"]));
                f.Close();
            }
        }
    }
}
