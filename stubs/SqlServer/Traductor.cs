// Stand-in for Microsoft SQL Server used to run the project here; it is not a real server.
// This file turns the T-SQL that the project sends into SQLite's dialect, working on tokens
// so that string literals are never touched.
using System.Text;

namespace SqlServer;

/// <summary>
/// Rewrites T-SQL text into SQLite statements in stages. Tokenizar splits the text into tokens:
/// comments become a blank, [names] become double-quoted names, and N'...' loses its N. Nombres and
/// Funciones then rewrite the whole token list in place, and Partir cuts it into statements. Each
/// statement has TOP turned into LIMIT, and a CREATE TABLE has its column types and IDENTITY
/// rewritten. Only the forms named below are recognized; any other T-SQL passes through unchanged.
/// </summary>
enum TipoTok { Palabra, Numero, Cadena, Ident, Signo, Espacio }

sealed record Tok(TipoTok Tipo, string Texto)
{
    public bool Es(string palabra) =>
        Tipo == TipoTok.Palabra && string.Equals(Texto, palabra, StringComparison.OrdinalIgnoreCase);
    public bool EsSigno(char c) => Tipo == TipoTok.Signo && Texto[0] == c;
    public bool EsNombre => Tipo == TipoTok.Palabra || Tipo == TipoTok.Ident;
    public bool EsNombreDbo => Es("dbo") || (Tipo == TipoTok.Ident && Texto.Equals("\"dbo\"", StringComparison.OrdinalIgnoreCase));
}

static class Traductor
{
    /// <summary>Translates a T-SQL batch and splits it into SQLite statements (empty ones left out).</summary>
    public static List<string> Traducir(string tsql)
    {
        var t = Tokenizar(tsql);
        Nombres(t);
        Funciones(t);
        var sentencias = new List<string>();
        foreach (var sentencia in Partir(t))
        {
            Top(sentencia);
            var sig = sentencia.Where(x => x.Tipo != TipoTok.Espacio).ToList();
            if (sig.Count >= 2 && sig[0].Es("create") && sig[1].Es("table")) sentencias.Add(CrearTabla(sig));
            else if (sig.Count > 0) sentencias.Add(string.Concat(sentencia.Select(x => x.Texto)).Trim());
        }
        return sentencias;
    }

    static readonly string[] Comienzos = ["create", "insert", "update", "delete", "drop", "alter"];
    static readonly string[] SinSelect = ["update", "delete", "drop", "alter", "set", "use"];

    /// <summary>Splits at ';' and, as T-SQL needs no ';', before a word that starts a new statement
    /// (SELECT too, after a statement that cannot go on with one, such as INSERT ... VALUES (...)).</summary>
    static List<List<Tok>> Partir(List<Tok> t)
    {
        var partes = new List<List<Tok>> { new() };
        int prof = 0;
        Tok primera = null, ultima = null;      // first and last non-blank token of the statement so far
        bool cabeSelect = true;                 // whether a SELECT here may still belong to the statement
        foreach (var tok in t)
        {
            if (tok.EsSigno('(')) prof++;
            else if (tok.EsSigno(')')) prof--;
            bool union = ultima != null && (ultima.Es("union") || ultima.Es("all") || ultima.Es("except") || ultima.Es("intersect"));
            bool empieza = prof == 0 && primera != null && !(ultima.Es("on") && (tok.Es("delete") || tok.Es("update")))
                && (Comienzos.Any(tok.Es) || (tok.Es("select") && !cabeSelect && !union));
            if ((tok.EsSigno(';') && prof == 0) || empieza)
            {
                partes.Add(new());
                primera = ultima = null;
                cabeSelect = true;
                if (!empieza) continue;
            }
            partes[^1].Add(tok);
            if (tok.Tipo == TipoTok.Espacio) continue;
            if (primera == null && SinSelect.Any(tok.Es)) cabeSelect = false;
            if ((prof == 0 && tok.Es("select")) || tok.Es("values") || (tok.Es("table") && ultima == primera && primera.Es("create")))
                cabeSelect = false;
            primera ??= tok;
            ultima = tok;
        }
        return partes;
    }

    public static List<Tok> Tokenizar(string s)
    {
        var t = new List<Tok>();
        int i = 0, n = s.Length;
        char Sig(int k) => k < n ? s[k] : '\0';
        while (i < n)
        {
            char c = s[i];
            int ini = i;
            if (char.IsWhiteSpace(c))
            {
                while (i < n && char.IsWhiteSpace(s[i])) i++;
                t.Add(new Tok(TipoTok.Espacio, s[ini..i]));
            }
            else if (c == '-' && Sig(i + 1) == '-')
            {
                while (i < n && s[i] != '\n') i++;
                t.Add(new Tok(TipoTok.Espacio, " "));
            }
            else if (c == '/' && Sig(i + 1) == '*')
            {
                int fin = s.IndexOf("*/", i + 2, StringComparison.Ordinal);
                i = fin < 0 ? n : fin + 2;
                t.Add(new Tok(TipoTok.Espacio, " "));
            }
            else if (c == '\'' || ((c == 'N' || c == 'n') && Sig(i + 1) == '\''))
            {
                if (c != '\'') ini = ++i;          // N'...' is just '...' for SQLite
                i++;
                while (i < n && !(s[i] == '\'' && Sig(i + 1) != '\'')) i += s[i] == '\'' ? 2 : 1;
                i = Math.Min(i + 1, n);
                t.Add(new Tok(TipoTok.Cadena, s[ini..i]));
            }
            else if (c == '[')
            {
                var sb = new StringBuilder();
                for (i++; i < n && !(s[i] == ']' && Sig(i + 1) != ']'); i++)
                {
                    sb.Append(s[i] == '"' ? "\"\"" : s[i].ToString());
                    if (s[i] == ']') i++;
                }
                i = Math.Min(i + 1, n);
                t.Add(new Tok(TipoTok.Ident, "\"" + sb + "\""));
            }
            else if (c == '"')
            {
                int fin = s.IndexOf('"', i + 1);
                i = fin < 0 ? n : fin + 1;
                t.Add(new Tok(TipoTok.Ident, s[ini..i]));
            }
            else if (char.IsDigit(c))
            {
                while (i < n && (char.IsLetterOrDigit(s[i]) || s[i] == '.')) i++;
                t.Add(new Tok(TipoTok.Numero, s[ini..i]));
            }
            else if (char.IsLetter(c) || c == '_' || c == '@' || c == '#')
            {
                while (i < n && (char.IsLetterOrDigit(s[i]) || "_@#$".Contains(s[i]))) i++;
                t.Add(new Tok(TipoTok.Palabra, s[ini..i]));
            }
            else
            {
                i++;
                t.Add(new Tok(TipoTok.Signo, c.ToString()));
            }
        }
        return t;
    }

    /// <summary>Index of the next token that is not blank, or -1.</summary>
    static int Sig(List<Tok> t, int i)
    {
        for (i++; i < t.Count; i++) if (t[i].Tipo != TipoTok.Espacio) return i;
        return -1;
    }

    static bool EsSigno(List<Tok> t, int i, char c) => i >= 0 && i < t.Count && t[i].EsSigno(c);

    /// <summary>base.dbo.tabla, base..tabla and dbo.tabla become tabla; @Parametros go lower case.</summary>
    static void Nombres(List<Tok> t)
    {
        for (int i = 0; i < t.Count; i++)
        {
            bool tras = i > 0 && t[i - 1].EsSigno('.');
            if (t[i].EsNombre && !tras && EsSigno(t, i + 1, '.') && i + 3 < t.Count && t[i + 2].EsNombreDbo && t[i + 3].EsSigno('.'))
                t.RemoveRange(i, 4);
            else if (t[i].EsNombre && !tras && EsSigno(t, i + 1, '.') && EsSigno(t, i + 2, '.'))
                t.RemoveRange(i, 3);
            else if (t[i].EsNombreDbo && !tras && EsSigno(t, i + 1, '.'))
                t.RemoveRange(i, 2);
            if (i < t.Count && t[i].Tipo == TipoTok.Palabra && t[i].Texto.StartsWith('@') && !t[i].Texto.StartsWith("@@"))
                t[i] = t[i] with { Texto = t[i].Texto.ToLowerInvariant() };
        }
    }

    static void Funciones(List<Tok> t)
    {
        for (int i = 0; i < t.Count; i++)
        {
            int a = Sig(t, i), b = Sig(t, a);
            bool llamada = EsSigno(t, a, '(');
            bool sinArgs = llamada && EsSigno(t, b, ')');
            if (t[i].Es("isnull") && llamada)
                t[i] = new Tok(TipoTok.Palabra, "ifnull");
            else if (t[i].Es("getdate") && sinArgs)
                Sustituir(t, i, b, "datetime('now','localtime')");
            else if (t[i].Es("scope_identity") && sinArgs)
                Sustituir(t, i, b, "last_insert_rowid()");
            else if (t[i].Es("@@identity"))
                t[i] = new Tok(TipoTok.Palabra, "last_insert_rowid()");
            else if (t[i].Es("convert") && llamada)
                Convertir103(t, i, a, b);
        }
    }

    static void Sustituir(List<Tok> t, int desde, int hasta, string texto)
    {
        t.RemoveRange(desde, hasta - desde + 1);
        t.Insert(desde, new Tok(TipoTok.Palabra, texto));
    }

    /// <summary>convert(varchar[(n)], x, 103) becomes fecha103(x); other convert calls stay as they are.</summary>
    static void Convertir103(List<Tok> t, int i, int abre, int tipo)
    {
        if (tipo < 0 || !(t[tipo].Es("varchar") || t[tipo].Es("nvarchar") || t[tipo].Es("char") || t[tipo].Es("nchar"))) return;
        int coma = Sig(t, tipo);
        if (EsSigno(t, coma, '('))
        {
            int cierra = Sig(t, Sig(t, coma));
            if (!EsSigno(t, cierra, ')')) return;
            coma = Sig(t, cierra);
        }
        if (!EsSigno(t, coma, ',')) return;
        int prof = 0, k = coma + 1;
        for (; k < t.Count; k++)
        {
            if (t[k].EsSigno('(')) prof++;
            else if (t[k].EsSigno(')')) { if (prof-- == 0) return; }
            else if (t[k].EsSigno(',') && prof == 0) break;
        }
        int estilo = Sig(t, k), fin = Sig(t, estilo);
        if (estilo < 0 || t[estilo].Texto != "103" || !EsSigno(t, fin, ')')) return;
        t.RemoveRange(k, fin - k);                  // ", 103" goes; the closing parenthesis stays
        t.RemoveRange(i, coma - i + 1);
        t.InsertRange(i, [new Tok(TipoTok.Palabra, "fecha103"), new Tok(TipoTok.Signo, "(")]);
    }

    /// <summary>SELECT [DISTINCT] TOP n ... becomes SELECT [DISTINCT] ... LIMIT n, also inside subqueries.</summary>
    static void Top(List<Tok> t)
    {
        for (int i = 0; i < t.Count; i++)
        {
            if (!t[i].Es("select")) continue;
            int j = Sig(t, i);
            if (j >= 0 && (t[j].Es("distinct") || t[j].Es("all"))) j = Sig(t, j);
            // Only TOP n and TOP (n) with a literal number are rewritten; TOP (@n) or TOP with an
            // expression, which SQL Server accepts, stay as they are.
            if (j < 0 || !t[j].Es("top")) continue;
            int k = Sig(t, j), fin;
            if (k >= 0 && t[k].Tipo == TipoTok.Numero) fin = k;
            else if (EsSigno(t, k, '(') && Sig(t, k) is int m && m >= 0 && t[m].Tipo == TipoTok.Numero && EsSigno(t, Sig(t, m), ')'))
            { fin = Sig(t, m); k = m; }
            else continue;
            string n = t[k].Texto;
            t.RemoveRange(j, fin - j + 1);
            int prof = 0, e = j;
            for (; e < t.Count; e++)
            {
                if (t[e].EsSigno('(')) prof++;
                else if (t[e].EsSigno(')')) { if (prof-- == 0) break; }
                else if (t[e].EsSigno(';') && prof == 0) break;
            }
            while (e > j && t[e - 1].Tipo == TipoTok.Espacio) e--;
            t.Insert(e, new Tok(TipoTok.Palabra, " LIMIT " + n));
        }
    }

    static readonly string[] Enteros = ["int", "integer", "smallint", "tinyint", "bigint", "bit"];
    static readonly string[] Reales = ["float", "real", "decimal", "numeric", "money", "smallmoney"];
    static readonly string[] Textos = ["nvarchar", "varchar", "nchar", "char", "text", "ntext"];
    static readonly string[] Fechas = ["datetime", "smalldatetime", "date", "datetime2"];
    static readonly string[] Restricciones = ["constraint", "primary", "unique", "foreign", "check"];

    /// <summary>CREATE TABLE with T-SQL types and IDENTITY, rewritten for SQLite (text columns COLLATE NOCASE).</summary>
    static string CrearTabla(List<Tok> sig)
    {
        sig.RemoveAll(x => x.Es("clustered") || x.Es("nonclustered"));
        int abre = sig.FindIndex(x => x.EsSigno('('));
        if (abre < 0) return Unir(sig);
        var elementos = new List<List<Tok>> { new() };
        int prof = 0;
        for (int i = abre + 1; i < sig.Count; i++)
        {
            if (sig[i].EsSigno('(')) prof++;
            else if (sig[i].EsSigno(')') && prof-- == 0) break;   // whatever follows the list (ON [PRIMARY]) is dropped
            if (sig[i].EsSigno(',') && prof == 0) elementos.Add(new());
            else elementos[^1].Add(sig[i]);
        }
        bool identidad = elementos.Any(e => e.Any(x => x.Es("identity")));
        var partes = new List<string>();
        foreach (var e in elementos.Where(e => e.Count > 0))
        {
            if (Restricciones.Any(r => e[0].Es(r)))
            {
                if (!(identidad && e.Any(x => x.Es("primary")))) partes.Add(Unir(e));
                continue;
            }
            int k = 1;
            string tipo = "";
            if (k < e.Count && e[k].EsNombre && !Restricciones.Concat(["not", "null", "default", "identity", "collate"]).Any(r => e[k].Es(r)))
            {
                int ini = k++;
                if (k < e.Count && e[k].EsSigno('(')) { while (k < e.Count && !e[k].EsSigno(')')) k++; k++; }
                string nombre = e[ini].Texto.Trim('"').ToLowerInvariant();
                // Lengths such as varchar(50) and the precision of decimal are dropped here.
                // SQLite stores longer text, and REAL is binary floating point. SQL Server, with
                // its default settings, refuses over-long strings and keeps decimal and money
                // exact.
                tipo = Enteros.Contains(nombre) ? "INTEGER" : Reales.Contains(nombre) ? "REAL"
                     : Textos.Contains(nombre) ? "TEXT COLLATE NOCASE" : Fechas.Contains(nombre) ? "DATETIME"
                     : Unir(e.GetRange(ini, Math.Min(k, e.Count) - ini));
            }
            var resto = new List<Tok>();
            for (int i = k; i < e.Count; i++)
            {
                if (e[i].Es("identity"))
                {
                    tipo = "INTEGER PRIMARY KEY AUTOINCREMENT";
                    // The seed and increment of IDENTITY(seed, increment) are skipped, so
                    // numbering follows SQLite's AUTOINCREMENT, unlike SQL Server, which starts at
                    // the seed and steps by the increment.
                    if (i + 1 < e.Count && e[i + 1].EsSigno('(')) while (!e[i].EsSigno(')')) i++;
                }
                else if (e[i].Es("collate")) i++;
                else if (e[i].Es("primary") && i + 1 < e.Count && e[i + 1].Es("key") && e.Any(x => x.Es("identity"))) i++;
                else if (e[i].Es("default") && i + 1 < e.Count && e[i + 1].Tipo == TipoTok.Palabra && !e[i + 1].Es("null"))
                {
                    // SQLite wants a function call in a DEFAULT inside parentheses: DEFAULT (datetime(...))
                    int fin = i + 1;
                    if (fin + 1 < e.Count && e[fin + 1].EsSigno('('))
                        for (int p = 0; ++fin < e.Count;) { if (e[fin].EsSigno('(')) p++; else if (e[fin].EsSigno(')') && --p == 0) break; }
                    resto.Add(e[i]);
                    resto.Add(new Tok(TipoTok.Palabra, "(" + Unir(e.GetRange(i + 1, Math.Min(fin, e.Count - 1) - i)) + ")"));
                    i = fin;
                }
                else resto.Add(e[i]);
            }
            // Values that SQL Server could not convert to the column's type are refused, as it does.
            string comprobar = tipo == "INTEGER" ? "typeof(" + e[0].Texto + ") = 'integer'"
                : tipo == "REAL" ? "typeof(" + e[0].Texto + ") IN ('integer', 'real')"
                : tipo == "DATETIME" ? "es_fecha(" + e[0].Texto + ")" : null;
            if (comprobar != null) resto.Add(new Tok(TipoTok.Palabra, "CHECK (" + e[0].Texto + " IS NULL OR " + comprobar + ")"));
            partes.Add(string.Join(" ", new[] { e[0].Texto, tipo, Unir(resto) }.Where(x => x != "")));
        }
        return Unir(sig.GetRange(0, abre)) + " (" + string.Join(", ", partes) + ")";
    }

    static string Unir(IEnumerable<Tok> t) => string.Join(" ", t.Select(x => x.Texto));
}
