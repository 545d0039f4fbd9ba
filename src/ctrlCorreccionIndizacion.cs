/*
 * Builds one column of labelled boxes for the indexing data of a page, with a page label to the
 * right. It keeps a reference to the listing row being corrected and to the frmcorreccionGeneral
 * form that uses it, both handed in from outside after construction.
 */
using System.Windows.Forms;

namespace Digitalización
{
    /// <summary>Datos de indizacion de la pagina que se corrige en frmcorreccionGeneral.</summary>
    public class ctrlCorreccionIndizacion : UserControl
    {
        public Label lblpagina;
        public TextBox txtPaciente;
        public TextBox txtNumHistoria;
        public TextBox txtNumicu;
        public TextBox txtServicio;
        public TextBox txtCodigoDoc;
        public MaskedTextBox mtxtFEchainicio;
        public MaskedTextBox mtxtfechaTerminio;
        private ListViewItem documento;
        private frmcorreccionGeneral _frmcorreccionGeneral;

        public ctrlCorreccionIndizacion()
        {
            lblpagina = new Label { Location = new System.Drawing.Point(500, 10), AutoSize = true };
            // The patient box is read-only, so only the other fields can be typed into.
            txtPaciente = new TextBox { ReadOnly = true };
            txtNumHistoria = new TextBox();
            txtNumicu = new TextBox();
            txtServicio = new TextBox();
            txtCodigoDoc = new TextBox();
            // The mask only limits input to digits in fixed positions around the slashes; it does
            // not check that the result is a real date.
            mtxtFEchainicio = new MaskedTextBox { Mask = "00/00/0000" };
            mtxtfechaTerminio = new MaskedTextBox { Mask = "00/00/0000" };
            // Labels and boxes are paired by index, so a new field needs an entry at the same
            // position in both arrays.
            string[] etiquetas = { "Paciente", "Num. historia", "Episodio", "Servicio", "Fecha inicio", "Fecha término", "Tipo documento" };
            Control[] cuadros = { txtPaciente, txtNumHistoria, txtNumicu, txtServicio, mtxtFEchainicio, mtxtfechaTerminio, txtCodigoDoc };
            Disposicion.Columna(this, etiquetas, cuadros, 40, 150, 300, 36);
            Controls.Add(lblpagina);
        }

        /// <summary>La fila del listado que se esta corrigiendo.</summary>
        public ListViewItem SetDocumentoActual
        {
            set { documento = value; }
        }

        public void agregarInstancia(frmcorreccionGeneral correccion)
        {
            _frmcorreccionGeneral = correccion;
        }
    }
}
