/*
 * Holds a lot's id and full name as strings, both set by the constructor and left writable.
 */
namespace LibreriaCadenaProduccion.Entidades
{
    public class ClsLote
    {
        public ClsLote(string idlote, string nombreCompleto)
        {
            _idlote = idlote;
            _nombreCompleto = nombreCompleto;
        }

        public string _idlote { get; set; }
        public string _nombreCompleto { get; set; }
    }
}
