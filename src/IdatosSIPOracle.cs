/*
 * Declares the Oracle read contract: every member takes the Oracle connection string last, and
 * results come back either through a ClsSIP passed by reference, a by-reference message string, or
 * a DataTable looked up by nhc.
 */
namespace Digitalización {
    
    
    public interface IdatosSIPOracle {
        void obtenerdatosSip(ref ClsSIP DatosSip, string sip, string cadenaConexionOracle);
		void obtenerdatosFip(ref ClsSIP DatosSip, string sip, string cadenaConexionOracle);
		void comprobarEstadoIncialHistorias(Microsoft.VisualBasic.Collection historias, ref string mensajesERror, string cadenaConexionOracle);
		System.Data.DataTable obtenerdatosEpisodiosHospitalizacion(string nhc, string cadenaConexionOracle);
		System.Data.DataTable obtenerdatosEpisodiosConsultas(string nhc, string cadenaConexionOracle);
		System.Data.DataTable obtenerdatosEpisodiosUrgencias(string nhc, string cadenaConexionOracle);
    }
}
