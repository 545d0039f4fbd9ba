using System.Windows.Forms;

namespace LibreriaCadenaProduccion.TXT
{
    public static class clsFormato
    {
        /// <summary>
        /// Añade el texto al final, centrado. Los saltos "\r" se escriben como "\n": el RichTextBox de
        /// Mono no puede alinear un parrafo cerrado con "\r".
        /// </summary>
        public static void centrado(ref RichTextBox cuadro, string texto)
        {
            int inicio = cuadro.TextLength;
            cuadro.AppendText(texto.Replace("\r", "\n"));
            cuadro.Select(inicio, cuadro.TextLength - inicio);
            cuadro.SelectionAlignment = HorizontalAlignment.Center;
            cuadro.Select(cuadro.TextLength, 0);
        }
    }
}
