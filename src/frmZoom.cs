using System.Drawing;
using System.Windows.Forms;

namespace Digitalización
{
    /// <summary>La imagen de la pagina a tamaño real, con barras de desplazamiento.</summary>
    public class frmZoom : Form
    {
        internal PictureBox picImagen;

        public frmZoom(ref Image imagen)
        {
            var panel = new Panel { Dock = DockStyle.Fill, AutoScroll = true };
            picImagen = new PictureBox { SizeMode = PictureBoxSizeMode.AutoSize, Image = imagen };
            panel.Controls.Add(picImagen);
            Controls.Add(panel);
            KeyPreview = true;
            KeyDown += (s, e) => { if (e.KeyCode == Keys.Escape) Close(); };
            ClientSize = new Size(900, 700);
            StartPosition = FormStartPosition.CenterParent;
            Text = "Zoom";
        }
    }
}
