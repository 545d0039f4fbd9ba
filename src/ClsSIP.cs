/*
 * Holds one patient's identifying and document data as a plain mutable record: history number,
 * name and surnames, service code and description, episode and ICU numbers, document and end
 * dates, document type and file name. Nothing here touches a database. obtenerdatosFip and
 * obtenerdatosSip in clsDatosSipOracle fill its properties from a lookup by the sip value. Two of
 * its values are kept as int but read and written as text through Visual Basic conversions.
 */
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using LibreriaCadenaProduccion.Datos.GeneralOracle;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using Microsoft.Win32;

namespace Digitalización
{
    public class ClsSIP
    {
        private string nombre;
        private string apellido1;
        private string apellido2;
        private int numhistoria;
        private int codigo_servicio;
        private string servicio;
        private string fechadocumento;
        private string fechatermino;
        private int numicu;
        private int episodio;
        private int tipoDocumento;
        private string nombreFichero;
        private int sip;
        /// <summary>
        /// The history number starts at 0, so a caller that reads _numhistoria before any lookup
        /// fills it sees 0.
        /// </summary>
        public ClsSIP(int idlote, int codigo_servicio, string numhistoria, string fechadocumento, string fechatermino, int episodio)
        {
            this.numhistoria = 0;
            this.codigo_servicio = codigo_servicio;
            this.fechadocumento = fechadocumento;
            numicu = episodio;
        }
        /// <summary>
        /// Stores only the sip number, and every other field keeps its default (0 or null) until a
        /// lookup or a property setter changes it.
        /// </summary>
        public ClsSIP(int sip)
        {
            numhistoria = 0;
            this.sip = sip;
        }
        public int _sip
        {
            get { return sip; }
            set { sip = value; }
        }
        public int _numhistoria
        {
            get { return numhistoria; }
            set { numhistoria = value; }
        }
        public string _nombre
        {
            get { return nombre; }
            set { nombre = value; }
        }
        public string _apellido1
        {
            get { return apellido1; }
            set { apellido1 = value; }
        }
        public string _apellido2
        {
            get { return apellido2; }
            set { apellido2 = value; }
        }
        public string _desc_servicio
        {
            get { return servicio; }
            set { servicio = value; }
        }
        public int _tipoDocumento
        {
            get { return tipoDocumento; }
            set { tipoDocumento = value; }
        }      
        /// <summary>
        /// Exposes the int field as text, so an unset value reads as "0". Writing text that is not
        /// numeric, such as an empty string, throws from Conversions.ToInteger.
        /// </summary>
        public string _ICU
        {
            get { return Conversions.ToString(numicu); }
            set { numicu = Conversions.ToInteger(value); }
        }
        /// <summary>
        /// Uses the same text conversion as _ICU. obtenerdatosSip writes the episode key through
        /// this setter, so that key must be numeric.
        /// </summary>
        public string _Episodio
        {
            get { return Conversions.ToString(episodio); }
            set { episodio = Conversions.ToInteger(value); }
        }
        public string _fecdocu
        {
            get { return fechadocumento; }
            set { fechadocumento = value; }
        }
        public string _fechatermino
        {
            get { return fechatermino; }
            set { fechatermino = value; }
        }
        public int _codigo_servicio
        {
            get { return codigo_servicio; }
            set { codigo_servicio = value; }
        }
        public string _nombreFichero
        {
            get { return nombreFichero; }
            set { nombreFichero = value; }
        }
    }
}
