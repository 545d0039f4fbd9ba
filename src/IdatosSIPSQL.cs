/*
 * Declares the SQL contract for a lot identified by idlote: writing ClsSIP data and episode
 * DataTables to production, loading a lot's historias into a caller-owned Collection, and querying
 * episodes by history number and date strings.
 */
namespace Digitalización {
    
    
    public interface IdatosSIPSQL {
        void actualizarDatosSipProduccion(int idlote, ClsSIP sip, string cadenaconexion);
		void actualizarDatosFIPProduccion(int idlote, ClsSIP sip, string cadenaconexion);
		void obtenerHistoriasLote(ref Microsoft.VisualBasic.Collection historiaslote, int idlote, string cadenaconexionproyecto, System.Windows.Forms.RichTextBox pizarra);
		/// <summary>
		/// Implementations receive WinForms controls, so calls belong on the thread that owns those
		/// controls.
		/// </summary>
		void actualizarEpisodiosProduccion(int idlote, System.Data.DataTable episodios, string tipoEpisodio, string cadenaconexionproyecto, ref System.Windows.Forms.RichTextBox pizarra, ref System.Windows.Forms.ProgressBar progreso);
		System.Data.DataTable obtenerEpisodiosHosp(int idlote, int numhistoria, string fecha, string cadenaconexion);
		System.Data.DataTable obtenerEpisodiosArea(int idlote, int numhistoria, string fecha, string area, string cadenaconexion);
		/// <summary>
		/// Unlike the int history numbers above, these three queries take numhistoria and the dates
		/// as strings.
		/// </summary>
		System.Data.DataTable obtenerEpisodiosConsultasRangoFEchas(int idlote, string numhistoria, string fechaInicio, string fechafin, string cadenaconexionproyecto);
		System.Data.DataTable obtenerEpisodiosConsultasFechaTermino(int idlote, string numhistoria, string fechafin, string cadenaconexionproyecto);
		System.Data.DataTable ObtenerEpisodiosRangoFechaTermino(int idlote, string numhistoria, string fechafin, string cadenaconexionproyecto);
    }
}
