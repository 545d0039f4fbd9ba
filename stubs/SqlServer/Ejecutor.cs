// Stand-in for Microsoft SQL Server used to run the project here; it is not a real server.
// This file runs translated statements on SQLite and decides the TDS type of each result column
// from the data itself.
using System.Globalization;
using Microsoft.Data.Sqlite;

namespace SqlServer;

enum TipoCol { Int4, Int8, Real, Texto, TextoMax }

/// <summary>What one statement gave: a result set (Columnas != null) and/or a row count.</summary>
sealed class Resultado
{
    public string[] Columnas;
    public TipoCol[] Tipos;
    public List<object[]> Filas;
    public long Cuenta = -1;   // -1: no count to report
    public byte Comando;       // TDS CurCmd: 0xC1 SELECT, 0xC3 INSERT, 0xC4 DELETE, 0xC5 UPDATE
}

static class Ejecutor
{
    public static SqliteConnection Abrir(string ruta)
    {
        var cadena = new SqliteConnectionStringBuilder { DataSource = ruta, Pooling = false, DefaultTimeout = 30 };
        var c = new SqliteConnection(cadena.ToString());
        c.Open();
        using (var cmd = c.CreateCommand())
        {
            cmd.CommandText = "PRAGMA busy_timeout = 30000";
            cmd.ExecuteNonQuery();
        }
        c.CreateFunction("fecha103", (object v) => v is null or DBNull ? null : (object)Fecha103(Convert.ToString(v, CultureInfo.InvariantCulture)), true);
        // es_fecha: the CHECK of datetime columns (SQL Server refuses text that is not a date).
        c.CreateFunction("es_fecha", (object v) => v is null or DBNull || LeerFecha(Convert.ToString(v, CultureInfo.InvariantCulture)) != null, true);
        return c;
    }

    static readonly string[] FormatosIso =
        ["yyyy-MM-dd", "yyyy-MM-dd HH:mm", "yyyy-MM-dd HH:mm:ss", "yyyy-MM-dd HH:mm:ss.FFFFFFF", "yyyy-MM-ddTHH:mm:ss", "yyyy-MM-ddTHH:mm:ss.FFFFFFF"];

    /// <summary>convert(varchar, x, 103): dd/MM/yyyy from ISO text or from text already in that form.</summary>
    static string Fecha103(string s)
    {
        DateTime? f = LeerFecha(s);
        return f == null ? s : f.Value.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture);
    }

    /// <summary>A date written as ISO text or as dd/MM/yyyy (the server's Spanish date format), or null.</summary>
    static DateTime? LeerFecha(string s)
    {
        var inv = CultureInfo.InvariantCulture;
        if (DateTime.TryParseExact(s.Trim(), FormatosIso, inv, DateTimeStyles.None, out var f)
            || DateTime.TryParseExact(s.Trim().Split(' ')[0], "dd/MM/yyyy", inv, DateTimeStyles.None, out f))
            return f;
        return null;
    }

    public static bool EnTransaccion(SqliteConnection c) => SQLitePCL.raw.sqlite3_get_autocommit(c.Handle) == 0;

    public static void Ordenar(SqliteConnection c, string sql)
    {
        using var cmd = c.CreateCommand();
        cmd.CommandText = sql;
        cmd.ExecuteNonQuery();
    }

    /// <summary>Runs one already translated statement with the request's parameters.</summary>
    public static Resultado Ejecutar(SqliteConnection c, string sql, IReadOnlyList<(string Nombre, object Valor)> parametros)
    {
        var primera = Traductor.Tokenizar(sql).FirstOrDefault(t => t.Tipo == TipoTok.Palabra)?.Texto.ToLowerInvariant() ?? "";
        var r = new Resultado
        {
            Comando = primera switch { "select" => 0xC1, "insert" => 0xC3, "delete" => 0xC4, "update" => 0xC5, _ => 0 }
        };
        if (primera is "set" or "use") return r;    // session options and USE: one file serves every database

        using var cmd = c.CreateCommand();
        cmd.CommandText = sql;
        foreach (var (nombre, valor) in parametros)
            cmd.Parameters.AddWithValue(nombre, valor ?? DBNull.Value);
        using var lector = cmd.ExecuteReader();
        if (lector.FieldCount > 0)
        {
            int n = lector.FieldCount;
            r.Columnas = new string[n];
            var declarados = new string[n];
            for (int i = 0; i < n; i++)
            {
                r.Columnas[i] = NombreColumna(lector.GetName(i));
                try { declarados[i] = lector.GetDataTypeName(i).ToUpperInvariant(); } catch { declarados[i] = ""; }
            }
            r.Filas = new List<object[]>();
            while (lector.Read())
            {
                var fila = new object[n];
                lector.GetValues(fila);
                r.Filas.Add(fila);
            }
            r.Tipos = Enumerable.Range(0, n).Select(i => Tipar(r.Filas, i, declarados[i])).ToArray();
            r.Cuenta = r.Filas.Count;
        }
        else if (r.Comando is 0xC3 or 0xC4 or 0xC5)
            r.Cuenta = lector.RecordsAffected;
        return r;
    }

    /// <summary>SQLite names distinct(x) "(x)"; SQL Server calls it x.</summary>
    static string NombreColumna(string nombre)
    {
        string s = nombre;
        while (s.Length > 2 && s[0] == '(' && s[^1] == ')') s = s[1..^1].Trim();
        return s.All(ch => char.IsLetterOrDigit(ch) || ch == '_') && s != "" ? s : nombre;
    }

    /// <summary>Picks the column type from its non-null values and converts them to it in place.</summary>
    static TipoCol Tipar(List<object[]> filas, int col, string declarado)
    {
        bool texto = false, real = false, entero = false, grande = false;
        foreach (var f in filas)
        {
            switch (f[col])
            {
                case long l: entero = true; grande |= l < int.MinValue || l > int.MaxValue; break;
                case double: real = true; break;
                case DBNull: break;
                default: texto = true; break;
            }
        }
        TipoCol tipo = texto ? TipoCol.Texto : real ? TipoCol.Real : entero ? (grande ? TipoCol.Int8 : TipoCol.Int4)
            : declarado.StartsWith("INT") ? TipoCol.Int4
            : declarado.Contains("REAL") || declarado.Contains("FLOA") || declarado.Contains("DOUB") ? TipoCol.Real
            : TipoCol.Texto;
        foreach (var f in filas)
        {
            object v = f[col];
            if (v is DBNull) continue;
            if (tipo == TipoCol.Real) f[col] = Convert.ToDouble(v, CultureInfo.InvariantCulture);
            else if (tipo >= TipoCol.Texto)
            {
                string s = v switch
                {
                    double d => d.ToString("R", CultureInfo.InvariantCulture),
                    byte[] b => System.Text.Encoding.UTF8.GetString(b),
                    _ => Convert.ToString(v, CultureInfo.InvariantCulture)
                };
                f[col] = s;
                if (s.Length > 4000) tipo = TipoCol.TextoMax;
            }
        }
        return tipo;
    }
}
