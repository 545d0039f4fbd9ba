/*
 * Builds a throwaway SQLite database with the crear.sh script once for the test class, then runs
 * the clsDatosSipOracle queries against it through the connection string the fixture exposes.
 * BaseHis makes a unique temp folder and runs the script there, and construction fails if the
 * script exits non-zero. xUnit shares that one instance with every HisTests test and disposes it
 * at the end, which deletes the folder. Each test checks what the queries return for histories
 * seeded by the script, including inactive, unavailable, non-exportable and unknown ones.
 */
using System;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Digitalización;
using Microsoft.VisualBasic;
using Xunit;

namespace Digitalizacion.Tests
{
    /// <summary>El sustituto del HIS (stubs/his/crear.sh) en una carpeta temporal, para todas las pruebas de HisTests.</summary>
    public sealed class BaseHis : IDisposable
    {
        /// <summary>
        /// A new GUID per fixture keeps parallel runs, and files left by a failed run, from sharing
        /// one database file.
        /// </summary>
        private readonly string carpeta = Path.Combine(Path.GetTempPath(), "digitalizacion-his-" + Guid.NewGuid().ToString("N"));
        public readonly string Cadena;

        public BaseHis()
        {
            Directory.CreateDirectory(carpeta);
            string fichero = Path.Combine(carpeta, "his.db");
            // Both paths are wrapped in double quotes so that a temp path with spaces still
            // reaches bash as single arguments. Bash must be on the PATH.
            using (var crear = Process.Start("bash", "\"" + Repositorio.Ruta("stubs", "his", "crear.sh") + "\" \"" + fichero + "\""))
            {
                // The wait must come before ExitCode is read, because ExitCode throws while the
                // process is still running.
                crear.WaitForExit();
                Assert.Equal(0, crear.ExitCode);
            }
            // The connection string is set only after the script succeeded, so a test never
            // receives a half-built database.
            Cadena = "Driver=SQLite3;Database=" + fichero;
        }

        public void Dispose()
        {
            // The recursive delete removes his.db together with anything else the driver left in
            // the folder.
            Directory.Delete(carpeta, true);
        }
    }

    /// <summary>Las consultas de clsDatosSipOracle contra el sustituto del HIS por ODBC.</summary>
    public class HisTests : IClassFixture<BaseHis>
    {
        private readonly clsDatosSipOracle his = new clsDatosSipOracle();
        private readonly string cadena;

        public HisTests(BaseHis baseHis)
        {
            cadena = baseHis.Cadena;
        }

        /// <summary>
        /// Checks order as well as content. The episode keys must come back in exactly the given
        /// sequence, and every row must carry the expected episode type.
        /// </summary>
        private static void ComprobarEpisodios(DataTable tabla, int tipo, params int[] episodios)
        {
            Assert.Equal(episodios, tabla.Rows.Cast<DataRow>().Select(r => Convert.ToInt32(r["epis_pk"])).ToArray());
            Assert.All(tabla.Rows.Cast<DataRow>(), r => Assert.Equal(tipo, Convert.ToInt32(r["tipo_episodio_pk"])));
        }

        /// <summary>
        /// Wraps one history in a VB Collection, which is the form the checking method takes, and
        /// returns the message it accumulated through ref. An empty result means the history passed
        /// every check.
        /// </summary>
        private string Comprobar(string numhistoria)
        {
            var historias = new Collection();
            historias.Add(new ClshistoriaImp(1, numhistoria));
            string mensaje = "";
            his.comprobarEstadoIncialHistorias(historias, ref mensaje, cadena);
            return mensaje;
        }

        [Fact]
        public void sip_toma_la_ultima_consulta_externa_con_sus_fechas()
        {
            var datos = new ClsSIP(1000001);
            his.obtenerdatosSip(ref datos, "1000001", cadena);
            Assert.Equal(1001, datos._numhistoria);
            Assert.Equal("MARIA GARCIA LOPEZ", datos._nombre + " " + datos._apellido1 + " " + datos._apellido2);
            Assert.Equal("103", datos._Episodio);
            Assert.Equal("2020-03-15", datos._fecdocu);
            Assert.Equal("2020-03-15", datos._fechatermino);
            Assert.Equal(10, datos._codigo_servicio);
            Assert.Equal("CARDIOLOGIA", datos._desc_servicio);
        }

        [Fact]
        public void fip_solo_de_historia_activa_y_un_sip_desconocido_no_cambia_nada()
        {
            var datos = new ClsSIP(1000002);
            his.obtenerdatosFip(ref datos, "1000002", cadena);
            Assert.Equal(1002, datos._numhistoria);
            Assert.Equal("JOSE MARTINEZ RUIZ", datos._nombre + " " + datos._apellido1 + " " + datos._apellido2);

            // The first SIP yields no active history and the second does not exist. In both cases
            // the object must come back with _numhistoria 0, the name set beforehand intact and no
            // surname filled in.
            foreach (string sip in new[] { "1000004", "7777777" })
            {
                datos = new ClsSIP(1) { _nombre = "sin tocar" };
                his.obtenerdatosFip(ref datos, sip, cadena);
                Assert.Equal(0, datos._numhistoria);
                Assert.Equal("sin tocar", datos._nombre);
                Assert.Null(datos._apellido1);
            }
        }

        [Fact]
        public void urgencias_de_la_historia_activa_de_la_mas_reciente_a_la_mas_antigua()
        {
            // Results are newest first, so 104 precedes 105, and every row has type 1. History
            // 1004 returns no rows for any episode kind.
            ComprobarEpisodios(his.obtenerdatosEpisodiosUrgencias("1001", cadena), 1, 104, 105);
            Assert.Empty(his.obtenerdatosEpisodiosUrgencias("1004", cadena).Rows);
        }

        [Fact]
        public void consultas_externas_de_la_historia_activa_de_la_mas_reciente_a_la_mas_antigua()
        {
            ComprobarEpisodios(his.obtenerdatosEpisodiosConsultas("1001", cadena), 2, 103, 102, 101);
            Assert.Empty(his.obtenerdatosEpisodiosConsultas("1004", cadena).Rows);
        }

        [Fact]
        public void hospitalizaciones_de_la_historia_activa_de_la_mas_reciente_a_la_mas_antigua()
        {
            ComprobarEpisodios(his.obtenerdatosEpisodiosHospitalizacion("1001", cadena), 3, 107, 106);
            Assert.Empty(his.obtenerdatosEpisodiosHospitalizacion("1004", cadena).Rows);
        }

        [Fact]
        public void estado_inicial_de_historia_correcta_no_disponible_no_exportable_e_inexistente()
        {
            Assert.Equal("", Comprobar("1001"));
            // The comparisons are exact. The messages for unavailable and non-exportable histories
            // are framed by CRLF pairs, while the not-found message has no line breaks.
            Assert.Equal("\r\nError estado historia1002 no es disponible\r\n", Comprobar("1002"));
            Assert.Equal("\r\nla historia1003 con coleccion 12 no es coleccion exportable\r\n", Comprobar("1003"));
            Assert.Equal("Error no se encuentra estado historia9999", Comprobar("9999"));
        }
    }
}
