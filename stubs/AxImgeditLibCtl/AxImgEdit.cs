// Stand-in for the imaging ActiveX control (AxImgeditLibCtl.AxImgEdit) that every form of the
// program embeds. It is not the vendor's control: a plain Windows Forms control drawn with
// System.Drawing that loads the page image named by Image, fits or zooms it, rotates it and
// writes it back to its file, and reports dragged rectangles and mouse releases the way the
// forms expect. OcxState is accepted and ignored.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;

namespace AxImgeditLibCtl
{
    public class _DImgEditEvents_SelectionRectDrawnEvent
    {
        public int left;
        public int top;
        public int width;
        public int height;

        public _DImgEditEvents_SelectionRectDrawnEvent(int left, int top, int width, int height)
        {
            this.left = left;
            this.top = top;
            this.width = width;
            this.height = height;
        }
    }

    public class _DImgEditEvents_MouseUpEvent
    {
        public short button;
        public short shift;
        public int x;
        public int y;

        public _DImgEditEvents_MouseUpEvent(short button, short shift, int x, int y)
        {
            this.button = button;
            this.shift = shift;
            this.x = x;
            this.y = y;
        }
    }

    public delegate void _DImgEditEvents_SelectionRectDrawnEventHandler(object sender, _DImgEditEvents_SelectionRectDrawnEvent e);

    public delegate void _DImgEditEvents_MouseUpEventHandler(object sender, _DImgEditEvents_MouseUpEvent e);

    /// <summary>
    /// Shows one image file. Coordinates of selections are control pixels at the current zoom;
    /// Zoom is a percentage of the image's own size.
    /// </summary>
    public class AxImgEdit : Control, ISupportInitialize
    {
        private string imagen = "";
        private Bitmap mapa;
        private float zoom = 100f;
        private PointF origen;
        private Rectangle seleccion;
        private Point inicioArrastre;
        private bool arrastrando;

        public event _DImgEditEvents_SelectionRectDrawnEventHandler SelectionRectDrawn;
        public event _DImgEditEvents_MouseUpEventHandler MouseUpEvent;

        public AxImgEdit()
        {
            DoubleBuffered = true;
            BackColor = Color.Gray;
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public AxHost.State OcxState { get; set; }

        /// <summary>Path of the image file; it is read when Display is called.</summary>
        [DefaultValue("")]
        public string Image
        {
            get { return imagen; }
            set { imagen = value ?? ""; }
        }

        /// <summary>The loaded image, or null when nothing is shown.</summary>
        [Browsable(false)]
        public Bitmap ImagenMostrada
        {
            get { return mapa; }
        }

        public float Zoom
        {
            get { return zoom; }
            set
            {
                zoom = value;
                Invalidate();
            }
        }

        /// <summary>The image point drawn at the control's top left corner.</summary>
        [Browsable(false)]
        public PointF Origen
        {
            get { return origen; }
        }

        void ISupportInitialize.BeginInit()
        {
        }

        void ISupportInitialize.EndInit()
        {
        }

        public void ClearDisplay()
        {
            LiberarMapa();
            Invalidate();
        }

        /// <summary>Reads the file named by Image again, so changes made on disk are shown.</summary>
        public void Display()
        {
            LiberarMapa();
            if (imagen != "")
            {
                using (var flujo = new FileStream(imagen, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                using (var leida = System.Drawing.Image.FromStream(flujo))
                    mapa = new Bitmap(leida);
            }
            Invalidate();
        }

        /// <summary>Option 0 fits the whole page in the control.</summary>
        public void FitTo(short opcion)
        {
            origen = PointF.Empty;
            if (mapa == null && imagen != "" && File.Exists(imagen))
                Display();
            if (mapa != null && mapa.Width > 0 && mapa.Height > 0 && Width > 0 && Height > 0)
                zoom = 100f * Math.Min((float)Width / mapa.Width, (float)Height / mapa.Height);
            Invalidate();
        }

        public void RotateRight()
        {
            Rotar(RotateFlipType.Rotate90FlipNone);
        }

        public void RotateLeft()
        {
            Rotar(RotateFlipType.Rotate270FlipNone);
        }

        /// <summary>Writes the image as shown (rotations included) back to its file.</summary>
        public void Save()
        {
            if (mapa == null)
                throw new InvalidOperationException("No hay imagen cargada");
            using (var flujo = new FileStream(imagen, FileMode.Create, FileAccess.Write))
                mapa.Save(flujo, FormatoDe(imagen));
        }

        public void DrawSelectionRect(int left, int top, int width, int height)
        {
            seleccion = new Rectangle(left, top, width, height);
            Invalidate();
        }

        /// <summary>Zooms so that the selected rectangle fills the control.</summary>
        public void ZoomToSelection()
        {
            if (seleccion.Width <= 0 || seleccion.Height <= 0)
                return;
            float escala = zoom / 100f;
            var inicio = new PointF(origen.X + seleccion.X / escala, origen.Y + seleccion.Y / escala);
            float ancho = seleccion.Width / escala;
            float alto = seleccion.Height / escala;
            zoom = 100f * Math.Min(Width / ancho, Height / alto);
            origen = inicio;
            seleccion = Rectangle.Empty;
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (mapa != null)
            {
                float escala = zoom / 100f;
                e.Graphics.DrawImage(mapa, -origen.X * escala, -origen.Y * escala, mapa.Width * escala, mapa.Height * escala);
            }
            if (seleccion.Width > 0 && seleccion.Height > 0)
            {
                using (var lapiz = new Pen(Color.Red))
                    e.Graphics.DrawRectangle(lapiz, seleccion);
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (e.Button == MouseButtons.Left)
            {
                arrastrando = true;
                inicioArrastre = e.Location;
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (arrastrando)
                DrawSelectionRect(Math.Min(inicioArrastre.X, e.X), Math.Min(inicioArrastre.Y, e.Y), Math.Abs(e.X - inicioArrastre.X), Math.Abs(e.Y - inicioArrastre.Y));
        }

        /// <summary>
        /// Ends a left drag: the rectangle is reported by SelectionRectDrawn, then the release by
        /// MouseUpEvent (button 1 left, 2 right).
        /// </summary>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (arrastrando)
            {
                arrastrando = false;
                OnMouseMove(e);
                if (seleccion.Width > 0 && seleccion.Height > 0)
                    SelectionRectDrawn?.Invoke(this, new _DImgEditEvents_SelectionRectDrawnEvent(seleccion.X, seleccion.Y, seleccion.Width, seleccion.Height));
            }
            short boton = (short)(e.Button == MouseButtons.Left ? 1 : e.Button == MouseButtons.Right ? 2 : e.Button == MouseButtons.Middle ? 4 : 0);
            short mayusculas = (short)(((ModifierKeys & Keys.Shift) != 0 ? 1 : 0) | ((ModifierKeys & Keys.Control) != 0 ? 2 : 0) | ((ModifierKeys & Keys.Alt) != 0 ? 4 : 0));
            MouseUpEvent?.Invoke(this, new _DImgEditEvents_MouseUpEvent(boton, mayusculas, e.X, e.Y));
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                LiberarMapa();
            base.Dispose(disposing);
        }

        private void Rotar(RotateFlipType giro)
        {
            if (mapa == null)
                Display();
            mapa.RotateFlip(giro);
            Invalidate();
        }

        private void LiberarMapa()
        {
            if (mapa != null)
            {
                mapa.Dispose();
                mapa = null;
            }
        }

        private static ImageFormat FormatoDe(string ruta)
        {
            switch (Path.GetExtension(ruta.Replace('\\', '/')).ToLowerInvariant())
            {
                case ".jpg":
                case ".jpeg":
                    return ImageFormat.Jpeg;
                case ".png":
                    return ImageFormat.Png;
                case ".bmp":
                    return ImageFormat.Bmp;
                case ".gif":
                    return ImageFormat.Gif;
                default:
                    return ImageFormat.Tiff;
            }
        }
    }
}
