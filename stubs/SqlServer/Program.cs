// Stand-in for Microsoft SQL Server used to run the project here; it is not a real server.
// It answers Mono's System.Data.SqlClient over TDS and runs the T-SQL it gets on one SQLite file.
// Usage: dotnet SqlServer.dll <port> <file.db> [script.sql ...]
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;

namespace SqlServer;

static class Program
{
    static int Main(string[] args)
    {
        if (args.Length < 2 || !int.TryParse(args[0], out int puerto))
        {
            Console.Error.WriteLine("uso: SqlServer <puerto> <fichero.db> [script.sql ...]");
            return 2;
        }
        Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
        string ruta = Path.GetFullPath(args[1]);
        using (var c = Ejecutor.Abrir(ruta))
        {
            Ejecutor.Ordenar(c, "PRAGMA journal_mode = WAL");   // readers do not block writers of other connections
            foreach (var script in args.Skip(2))
            {
                var lotes = Regex.Split(File.ReadAllText(script), @"^[ \t]*GO[ \t]*\r?$", RegexOptions.Multiline | RegexOptions.IgnoreCase);
                for (int i = 0; i < lotes.Length; i++)
                {
                    foreach (var sql in Traductor.Traducir(lotes[i]))
                    {
                        try { Ejecutor.Ejecutar(c, sql, []); }
                        catch (Exception e)
                        {
                            Console.Error.WriteLine($"error en {script}, lote {i + 1}: {e.Message}\n  sentencia: {sql}");
                            return 1;
                        }
                    }
                }
                Console.Error.WriteLine($"script {script}: {lotes.Length} lotes ejecutados");
            }
        }
        var oyente = new TcpListener(IPAddress.Loopback, puerto);
        oyente.Start();
        Console.WriteLine($"listo: SQL Server de imitación en 127.0.0.1:{puerto} sobre {ruta}");
        for (int n = 1; ; n++)
        {
            var sesion = new Sesion(oyente.AcceptTcpClient(), ruta, n);
            new Thread(sesion.Atender) { IsBackground = true }.Start();
        }
    }
}
