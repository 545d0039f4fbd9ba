/*
 * Draws a clickable image button whose picture changes as the mouse enters, moves over and leaves
 * it, with the caption painted on top and greyed when the button is disabled. Each image or state
 * setter stores the new value and calls Invalidate, so OnPaint always redraws from the fields.
 * eClick is raised from OnClick only while EnabledBoton is true, so hosts listening to eClick see
 * no clicks on a disabled button. The two subclasses add no behaviour.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace LibreriaCadenaProduccion.Controles.Botones
{
    /// <summary>
    /// Boton dibujado con una imagen y un texto; la imagen cambia al entrar, moverse y salir el
    /// raton, y eClick se lanza al pulsarlo si esta habilitado.
    /// </summary>
    public class ctrlBotonBase : UserControl
    {
        private bool habilitado = true;
        private string texto = "";
        /// <summary>
        /// Image currently painted. While it is null, OnPaint falls back to a system-drawn button
        /// face, Normal when enabled and Inactive when disabled.
        /// </summary>
        private Image imagenActual;

        public event EventHandler eClick;

        public ctrlBotonBase()
        {
            DoubleBuffered = true;
        }

        [DefaultValue(true)]
        public bool EnabledBoton
        {
            get { return habilitado; }
            set
            {
                habilitado = value;
                Invalidate();
            }
        }

        [DefaultValue("")]
        public string TextoBoton
        {
            get { return texto; }
            set
            {
                // A null caption is stored as an empty string, so TextRenderer.DrawText in OnPaint
                // always receives a string.
                texto = value ?? "";
                Invalidate();
            }
        }

        public Image pImagenMouseEnter { get; set; }
        public Image pImagenMouseOver { get; set; }

        private Image imagenMouseLeave;

        public Image pImagenMouseLeave
        {
            get { return imagenMouseLeave; }
            set
            {
                imagenMouseLeave = value;
                // Only the leave image is shown as soon as it is assigned, which gives the button
                // its resting look straight from the designer. The enter and over setters do not
                // repaint.
                MostrarImagen(value);
            }
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);
            MostrarImagen(pImagenMouseEnter);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            // OnMouseMove fires again and again. Comparing references avoids an Invalidate on
            // every move once the over image is already showing.
            if (imagenActual != pImagenMouseOver)
                MostrarImagen(pImagenMouseOver);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            MostrarImagen(pImagenMouseLeave);
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            if (habilitado)
                eClick?.Invoke(this, e);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (imagenActual != null)
                e.Graphics.DrawImage(imagenActual, ClientRectangle);
            else
                ControlPaint.DrawButton(e.Graphics, ClientRectangle, habilitado ? ButtonState.Normal : ButtonState.Inactive);
            // The caption is drawn centred and word-wrapped over the whole client area, after the
            // image or button face.
            TextRenderer.DrawText(e.Graphics, texto, Font, ClientRectangle, habilitado ? ForeColor : SystemColors.GrayText, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.WordBreak);
        }

        private void MostrarImagen(Image imagen)
        {
            imagenActual = imagen;
            Invalidate();
        }
    }

    public class CtrlBotonGrande : ctrlBotonBase
    {
    }

    public class ctrlBotonPequenyo : ctrlBotonBase
    {
    }
}
