using System.Windows.Forms;

namespace Digitalización
{
    /// <summary>
    /// Rejilla de paginas de frmVerificacion y frmCorreccion. Sus manejadores de KeyDown marcan cada
    /// tecla como tratada y mueven ellos la seleccion; .NET Framework respeta e.Handled, pero Mono
    /// procesa despues la tecla en la rejilla (una flecha movia dos filas). Aqui se respeta en ambos.
    /// </summary>
    public class RejillaDocumentos : DataGridView
    {
        protected override bool ProcessDataGridViewKey(KeyEventArgs e)
        {
            return e.Handled || base.ProcessDataGridViewKey(e);
        }
    }
}
