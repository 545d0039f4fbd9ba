using System.Data.SqlClient;

namespace LibreriaCadenaProduccion.Entidades
{
    /// <summary>Proyecto de la base general; cada proyecto tiene su propia base de datos.</summary>
    public class ClsProyecto
    {
        private readonly string cadenaGeneral;

        public ClsProyecto(string codigoProyecto, string nombreProyecto, string nombreBaseDatos, string cadenaGeneral)
        {
            _CodigoProyecto = codigoProyecto;
            _nombreProyecto = nombreProyecto;
            _NombreBaseDatos = nombreBaseDatos;
            this.cadenaGeneral = cadenaGeneral;
        }

        public string _CodigoProyecto { get; set; }
        public string _nombreProyecto { get; set; }
        public string _NombreBaseDatos { get; set; }

        /// <summary>La cadena general con el catalogo de la base de datos del proyecto.</summary>
        public string _obtenerCadenaConexionProyecto
        {
            get { return new SqlConnectionStringBuilder(cadenaGeneral) { InitialCatalog = _NombreBaseDatos }.ConnectionString; }
        }
    }
}
