using System.Drawing;
using System.Windows.Forms;

namespace Digitalización
{
    internal static class Disposicion
    {
        /// <summary>
        /// Aspecto comun de los dialogos: el boton de aceptar y uno de Cancelar abajo a la derecha,
        /// tamaño fijo, centrado sobre el formulario que lo abre.
        /// </summary>
        internal static void Dialogo(Form dialogo, Button aceptar, int ancho, int alto, string titulo)
        {
            aceptar.Location = new Point(ancho - 168, alto - 35);
            var cancelar = new Button { Text = "Cancelar", DialogResult = DialogResult.Cancel, Location = new Point(ancho - 87, alto - 35) };
            dialogo.Controls.Add(aceptar);
            dialogo.Controls.Add(cancelar);
            dialogo.CancelButton = cancelar;
            dialogo.ClientSize = new Size(ancho, alto);
            dialogo.FormBorderStyle = FormBorderStyle.FixedDialog;
            dialogo.StartPosition = FormStartPosition.CenterParent;
            dialogo.Text = titulo;
        }

        /// <summary>Pone en columna, desde arriba, cada etiqueta con su cuadro de datos.</summary>
        internal static void Columna(Control contenedor, string[] etiquetas, Control[] cuadros, int arriba, int izquierdaCuadros, int ancho, int paso)
        {
            for (int i = 0; i < cuadros.Length; i++)
            {
                contenedor.Controls.Add(new Label { Text = etiquetas[i], Location = new Point(12, arriba + 3 + paso * i), AutoSize = true });
                cuadros[i].SetBounds(izquierdaCuadros, arriba + paso * i, ancho, 22);
                contenedor.Controls.Add(cuadros[i]);
            }
        }
    }
}
