using System.Drawing;
using System.IO;
using ZXing;

namespace LibreriaCadenaProduccion.Entidades.Operaciones
{
    public static class clsOperacionesLote
    {
        /// <summary>El primer codigo de barras que se lee en la imagen, o "" si no hay ninguno.</summary>
        public static string DetectarBarcode(string ruta)
        {
            using (var flujo = new FileStream(ruta, FileMode.Open, FileAccess.Read))
            using (var imagen = new Bitmap(flujo))
            {
                var lector = new BarcodeReader();
                lector.Options.TryHarder = true;
                Result resultado = lector.Decode(imagen);
                return resultado == null ? "" : resultado.Text;
            }
        }
    }
}
