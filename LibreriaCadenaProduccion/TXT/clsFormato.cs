using System.Windows.Forms;

namespace LibreriaCadenaProduccion.TXT
{
    public static class clsFormato
    {
        /// <summary>Añade el texto al final, centrado.</summary>
        public static void centrado(ref RichTextBox cuadro, string texto)
        {
            cuadro.SelectionStart = cuadro.TextLength;
            cuadro.SelectionLength = 0;
            cuadro.SelectionAlignment = HorizontalAlignment.Center;
            cuadro.AppendText(texto);
        }
    }
}
