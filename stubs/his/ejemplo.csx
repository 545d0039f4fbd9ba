// Ejemplo: crea el sustituto del HIS en /tmp/his.db y llama a cada consulta de clsDatosSipOracle
// por ODBC. Se ejecuta desde la raiz del repositorio (ver README).
using System.Data;
using Digitalización;

System.Diagnostics.Process.Start("bash", "stubs/his/crear.sh /tmp/his.db").WaitForExit();
string cadena = "Driver=SQLite3;Database=/tmp/his.db";
var his = new clsDatosSipOracle();

Action<string, DataTable> Mostrar = (titulo, tabla) => {
    Console.WriteLine(titulo);
    foreach (DataRow fila in tabla.Rows)
        Console.WriteLine("  episodio {0} tipo {1} ({2}) {3} {4} - {5}", fila["epis_pk"], fila["tipo_episodio_pk"], fila["tipo_episodio_desc"], fila["epis_apertura_fech"], fila["epis_apertura_hora"], fila["epis_cierre_fecha"]);
};

foreach (string sip in new[] { "1000001", "1000002", "1000003", "1000004", "1234567" })
{
    var datos = new ClsSIP(int.Parse(sip));
    his.obtenerdatosFip(ref datos, sip, cadena);
    Console.WriteLine("FIP {0}: historia {1} {2} {3} {4}", sip, datos._numhistoria, datos._nombre, datos._apellido1, datos._apellido2);
    datos = new ClsSIP(int.Parse(sip));
    his.obtenerdatosSip(ref datos, sip, cadena);
    Console.WriteLine("SIP {0}: historia {1} episodio {2} {3} - {4} servicio {5} {6}", sip, datos._numhistoria, datos._Episodio, datos._fecdocu, datos._fechatermino, datos._codigo_servicio, datos._desc_servicio);
}

Mostrar("Urgencias de 1001:", his.obtenerdatosEpisodiosUrgencias("1001", cadena));
Mostrar("Consultas externas de 1001:", his.obtenerdatosEpisodiosConsultas("1001", cadena));
Mostrar("Hospitalizacion de 1001:", his.obtenerdatosEpisodiosHospitalizacion("1001", cadena));

var historias = new Microsoft.VisualBasic.Collection();
foreach (string nhc in new[] { "1001", "1002", "1003", "9999" })
    historias.Add(new ClshistoriaImp(1, nhc));
string mensaje = "";
his.comprobarEstadoIncialHistorias(historias, ref mensaje, cadena);
foreach (ClshistoriaImp h in historias)
    Console.WriteLine("Historia {0}: estado {1} tipo {2} coleccion {3}", h._numhistoria, h._estado_historia, h._tipo_historia, h._coleccion_historia);
Console.WriteLine("Mensaje: " + mensaje.Replace("\r\n", " | "));
