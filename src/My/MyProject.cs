/*
 * Keeps one shared frmContenedorMDI form, created on first read and again whenever the previous
 * one has been disposed, and builds the zoom button image in code as a plain white 24 by 24
 * bitmap.
 */
using System.Drawing;

namespace Digitalización.My
{
    internal static class MyProject
    {
        /// <summary>Instancias por defecto de los formularios.</summary>
        internal static class Forms
        {
            private static Digitalización.frmContenedorMDI contenedor;

            public static Digitalización.frmContenedorMDI frmContenedorMDI
            {
                get
                {
                    // A disposed form cannot be shown again, so a closed one is replaced on the
                    // next read; assigning null through the setter has the same effect.
                    if (contenedor == null || contenedor.IsDisposed)
                        contenedor = new Digitalización.frmContenedorMDI();
                    return contenedor;
                }
                set { contenedor = value; }
            }
        }
    }
}

namespace Digitalización.My.Resources
{
    internal static class Resources
    {
        /// <summary>Imagen del boton de zoom: un recuadro en blanco.</summary>
        internal static Bitmap zoom
        {
            get
            {
                // Each read creates a new bitmap, so every caller owns its own copy.
                var imagen = new Bitmap(24, 24);
                using (var g = Graphics.FromImage(imagen))
                    g.Clear(Color.White);
                return imagen;
            }
        }
    }
}
