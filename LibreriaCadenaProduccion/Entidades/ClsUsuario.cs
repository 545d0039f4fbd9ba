/*
 * Holds a user's id, login and name as plain writable strings, all three supplied together by the
 * only constructor.
 */
namespace LibreriaCadenaProduccion.Entidades
{
    public class ClsUsuario
    {
        public ClsUsuario(string id, string login, string nombre)
        {
            _id = id;
            _login = login;
            _nombre = nombre;
        }

        public string _id { get; set; }
        public string _login { get; set; }
        public string _nombre { get; set; }
    }
}
