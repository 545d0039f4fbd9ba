using System.Drawing;
using System.Windows.Forms;

namespace Digitalización
{
    /// <summary>La imagen de la pagina a tamaño real, con barras de desplazamiento.</summary>
    public class frmZoom : Form
    {
        internal Panel pnlImagen;

        public frmZoom(ref Image imagen)
        {
            // El panel dibuja la imagen el mismo (Mono no pinta al abrirse un PictureBox mayor que su panel).
            Image pagina = imagen;
            pnlImagen = new Panel { Dock = DockStyle.Fill, AutoScroll = true, AutoScrollMinSize = pagina.Size };
            pnlImagen.Paint += (s, e) => e.Graphics.DrawImage(pagina, new Rectangle(pnlImagen.AutoScrollPosition, pagina.Size));
            Controls.Add(pnlImagen);
            KeyPreview = true;
            KeyDown += (s, e) => { if (e.KeyCode == Keys.Escape) Close(); };
            ClientSize = new Size(900, 700);
            StartPosition = FormStartPosition.CenterParent;
            Text = "Zoom";
        }
    }
}
