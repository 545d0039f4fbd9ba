using System.Drawing;
using System.Windows.Forms;

namespace Digitalización
{
    internal static class Disposicion
    {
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
