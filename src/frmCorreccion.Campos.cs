/*
 * Shared form state: the batch's image folder, the document table the grid binds to, the incidence
 * key table and type, and the flagged-document list that navigation walks.
 */
using System.Data;
using System.Windows.Forms;

using LibreriaCadenaProduccion.Datos.Produccion.cadenaproduccion;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
namespace Digitalización
{
	public partial class frmCorreccion
	{
		public string imagenes_ruta;
		private string imagen_visualizada_ruta;

		private int documento_id;

		private bool documento_cambio;
		private DataTable teclas_marcarIncidencias;
		private string incidencias_tipo;

		public DataTable dt_documentos;

		private clsRegistrosRojos documentos_incidencia;
	}
}
