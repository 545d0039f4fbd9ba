/*
 * Represents one patient history inside a batch (idlote), together with the status fields that
 * clsDatosSipOracle.comprobarEstadoIncialHistorias reads from the hc table and then checks. The
 * history number is kept as the text passed to the constructor but is exposed as an int. The
 * history's documents go in a Visual Basic Collection that is created empty at construction.
 */
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using LibreriaCadenaProduccion.Datos.GeneralOracle;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using Microsoft.Win32;

namespace Digitalización
{
    public class ClshistoriaImp
    {
        private int idlote;
        private string numhistoria;
        private int codigo_cliente;
        private Collection documentosHistoria;
        private int tipo_historia;
        private int estado_historia;
        private int coleccion_historia;
        public int _tipo_historia
        {
            get { return tipo_historia; }
            set { tipo_historia = value; }
        }
        public int _estado_historia
        {
            get { return estado_historia; }
            set { estado_historia = value; }
        }
        public int _coleccion_historia
        {
            get { return coleccion_historia; }
            set { coleccion_historia = value; }
        }
        public ClshistoriaImp(int idlote, string numhistoria)
        {
            documentosHistoria = new Collection();
            this.idlote = idlote;
            this.numhistoria = numhistoria;
        }
        public Collection _ColeccionDocumentosHistoria
        {
            get { return documentosHistoria; }
            set { documentosHistoria = value; }
        }
        /// <summary>
        /// Reading converts the stored text on each access, so "0012" reads as 12 and non-numeric
        /// text throws on every read. Writing stores the int's text form.
        /// </summary>
        public int _numhistoria
        {
            get { return Conversions.ToInteger(numhistoria); }
            set { numhistoria = Conversions.ToString(value); }
        }
        public int _idlote
        {
            get { return idlote; }
            set { idlote = value; }
        }
        public int _codigo_cliente
        {
            get { return codigo_cliente; }
            set { codigo_cliente = value; }
        }
    }
}
