// Stand-in for Microsoft SQL Server used to run the project here; it is not a real server.
// This file speaks the part of TDS 7.4 that Mono's System.Data.SqlClient uses: PRELOGIN without
// encryption, LOGIN7, SQL batches, sp_executesql RPCs, transaction requests and attentions.
using System.Net.Sockets;
using System.Numerics;
using System.Text;
using Microsoft.Data.Sqlite;

namespace SqlServer;

sealed class Sesion(TcpClient cliente, string rutaBd, int id)
{
    static long ultimaTransaccion;

    readonly NetworkStream red = cliente.GetStream();
    SqliteConnection bd;
    int tamPaquete = 4096;
    byte[] transaccion = new byte[8];

    public void Atender()
    {
        try
        {
            while (LeerMensaje() is (byte tipo, byte estado, byte[] datos))
            {
                // On a reset of the connection only an open transaction is rolled back, unlike SQL
                // Server, which also resets the rest of the session state.
                if ((estado & 0x08) != 0 && (estado & 0x10) == 0) Deshacer();   // reused pooled connection
                switch (tipo)
                {
                    case 0x12: Prelogin(); break;
                    case 0x10: Login(datos); break;
                    case 0x01: Lote(datos); break;
                    case 0x03: Rpc(datos); break;
                    case 0x0E: Transaccion(datos); break;
                    // The attention is acknowledged without stopping anything, since each request
                    // is fully answered before the next message is read; SQL Server cancels the
                    // batch that is running.
                    case 0x06: Log("ATTENTION"); Enviar(new Salida().Done(0x20, 0, 0)); break;
                    default: Enviar(new Salida().Error(50000, $"tipo de mensaje TDS 0x{tipo:X2} no soportado").Done(0x02, 0, 0)); break;
                }
            }
        }
        catch (Exception e) when (e is IOException or SocketException or ObjectDisposedException) { }
        catch (Exception e) { Console.Error.WriteLine($"[{id}] conexión cerrada por error: {e}"); }
        finally
        {
            try { Deshacer(); } catch (SqliteException) { }
            bd?.Dispose();
            cliente.Close();
        }
    }

    void Deshacer()
    {
        if (bd != null && Ejecutor.EnTransaccion(bd)) Ejecutor.Ordenar(bd, "ROLLBACK");
    }

    /// <summary>Reads one whole client message (it may span several packets); null at end of stream.</summary>
    (byte Tipo, byte Estado, byte[] Datos)? LeerMensaje()
    {
        var datos = new MemoryStream();
        var cab = new byte[8];
        byte tipo = 0, estado = 0;
        for (bool primero = true; ; primero = false)
        {
            if (!Leer(cab, primero)) return null;
            if (primero) { tipo = cab[0]; estado = cab[1]; }
            var cuerpo = new byte[((cab[2] << 8) | cab[3]) - 8];
            Leer(cuerpo, false);
            datos.Write(cuerpo);
            if ((cab[1] & 0x01) != 0) return (tipo, estado, datos.ToArray());
        }
    }

    bool Leer(byte[] b, bool finPermitido)
    {
        for (int n = 0, r; n < b.Length; n += r)
            if ((r = red.Read(b, n, b.Length - n)) == 0)
                return finPermitido && n == 0 ? false : throw new IOException("conexión cortada a mitad de paquete");
        return true;
    }

    void Enviar(Salida s) => s.Enviar(red, tamPaquete);

    void Log(string que) =>
        Console.Error.WriteLine($"[{id}] {(que.Length > 500 ? que[..500] + "…" : que).ReplaceLineEndings(" ")}");

    void Prelogin()
    {
        byte[][] opciones = [[15, 0, 0x07, 0xD0, 0, 0], [0x02], [0], [], [0]];   // VERSION, ENCRYPTION=not supported, INSTOPT, THREADID, MARS
        var s = new Salida();
        int desp = opciones.Length * 5 + 1;
        for (int i = 0; i < opciones.Length; i++)
        {
            s.B((byte)i).B((byte)(desp >> 8)).B((byte)desp).B(0).B((byte)opciones[i].Length);
            desp += opciones[i].Length;
        }
        s.B(0xFF);
        foreach (var o in opciones) s.Bytes(o);
        Enviar(s);
    }

    /// <summary>
    /// Any user name and password are accepted and every requested database maps to the same SQLite
    /// file, unlike SQL Server, which checks the login and fails for a database that does not
    /// exist.
    /// </summary>
    void Login(byte[] d)
    {
        int pedido = BitConverter.ToInt32(d, 8);
        int ib = BitConverter.ToUInt16(d, 68), cch = BitConverter.ToUInt16(d, 70);
        string baseDatos = cch > 0 ? Encoding.Unicode.GetString(d, ib, cch * 2) : "master";
        bd ??= Ejecutor.Abrir(rutaBd);
        Log($"LOGIN base de datos {baseDatos}, paquete {pedido}");
        const string programa = "Microsoft SQL Server";
        var s = new Salida()
            .EnvCambio(1, baseDatos, "master")
            .EnvBinario(7, Salida.Colacion, [])
            .EnvCambio(4, (pedido is >= 512 and <= 32767 ? pedido : 4096).ToString(), tamPaquete.ToString());
        s.B(0xAD).U16(1 + 4 + 1 + programa.Length * 2 + 4).B(1).Bytes([0x74, 0, 0, 0x04]).BVarchar(programa).Bytes([15, 0, 0x07, 0xD0]);
        s.Done(0, 0, 0);
        Enviar(s);
        if (pedido is >= 512 and <= 32767) tamPaquete = pedido;
    }

    static int SaltarCabeceras(byte[] d) => BitConverter.ToInt32(d, 0);   // ALL_HEADERS: its total length comes first

    void Lote(byte[] d)
    {
        int p = SaltarCabeceras(d);
        string sql = Encoding.Unicode.GetString(d, p, d.Length - p);
        Log("SQL " + sql);
        Ejecutar(sql, []);
    }

    void Rpc(byte[] d)
    {
        string sql;
        var parametros = new List<(string, object)>();
        try
        {
            var l = new Lector(d, SaltarCabeceras(d));
            int largo = l.U16();
            string proc = largo == 0xFFFF ? (l.U16() == 10 ? "sp_executesql" : "?") : l.Unicode(largo);
            l.U16();   // option flags
            var valores = new List<(string Nombre, object Valor)>();
            while (!l.Fin && l.Mira() is not (0x80 or 0xFE or 0xFF))
            {
                string nombre = l.BVarchar().ToLowerInvariant();
                l.B();   // status flags
                valores.Add((nombre, l.Valor()));
            }
            // Only sp_executesql is run and any other procedure gets an error, unlike SQL Server.
            // The second value, the list of parameter declarations, is skipped, so declared types
            // are never checked.
            if (!proc.EndsWith("sp_executesql", StringComparison.OrdinalIgnoreCase) || valores.Count == 0 || valores[0].Valor is not string texto)
                throw new NotSupportedException($"solo se admite sp_executesql con una sentencia (llegó {proc})");
            sql = texto;
            parametros.AddRange(valores.Skip(2));
        }
        catch (Exception e)
        {
            Log("RPC no admitido: " + e.Message);
            Enviar(new Salida().Error(50000, e.Message).Done(0x02, 0, 0));
            return;
        }
        Log("RPC " + sql + (parametros.Count > 0 ? "  | " + string.Join(", ", parametros.Select(p => $"{p.Item1}={Mostrar(p.Item2)}")) : ""));
        Ejecutar(sql, parametros);
    }

    static string Mostrar(object v) => v switch { DBNull => "NULL", string s => $"'{s}'", _ => Convert.ToString(v, System.Globalization.CultureInfo.InvariantCulture) };

    /// <summary>Runs a T-SQL batch and answers: each statement's rows (if any) and a DONE; ERROR + DONE on failure.</summary>
    void Ejecutar(string tsql, List<(string, object)> parametros)
    {
        var s = new Salida();
        string actual = "";
        try
        {
            var sentencias = Traductor.Traducir(tsql);
            if (sentencias.Count == 0) s.Done(0, 0, 0);
            for (int i = 0; i < sentencias.Count; i++)
            {
                var r = Ejecutor.Ejecutar(bd, actual = sentencias[i], parametros);
                if (r.Columnas != null) s.Tabla(r);
                int estado = (i < sentencias.Count - 1 ? 0x01 : 0) | (r.Cuenta >= 0 ? 0x10 : 0);
                s.Done(estado, r.Comando, Math.Max(r.Cuenta, 0));
            }
        }
        catch (Exception e)
        {
            string mensaje = e is SqliteException q ? q.Message : e.Message;
            Log($"ERROR {mensaje}  | en SQLite: {actual}");
            s.Error(NumeroError(mensaje), mensaje).Done(0x02, 0, 0);
        }
        Enviar(s);
    }

    /// <summary>
    /// The error number is guessed from the SQLite message text for five cases and is 50000
    /// otherwise, so it often differs from what SQL Server would send for the same fault.
    /// </summary>
    static int NumeroError(string m) =>
        m.Contains("no such table") ? 208 : m.Contains("no such column") ? 207 : m.Contains("syntax error") ? 102
        : m.Contains("UNIQUE constraint") ? 2627 : m.Contains("NOT NULL constraint") ? 515 : 50000;

    void Transaccion(byte[] d)
    {
        int peticion = BitConverter.ToUInt16(d, SaltarCabeceras(d));
        Log(peticion switch { 5 => "BEGIN TRANSACTION", 7 => "COMMIT", 8 => "ROLLBACK", _ => $"petición de transacción {peticion}" });
        var s = new Salida();
        try
        {
            // Only begin, commit and rollback requests are handled here; any other transaction
            // request, such as a save point, gets an error, unlike SQL Server.
            switch (peticion)
            {
                case 5:
                    if (!Ejecutor.EnTransaccion(bd)) Ejecutor.Ordenar(bd, "BEGIN");
                    transaccion = BitConverter.GetBytes(Interlocked.Increment(ref ultimaTransaccion));
                    s.EnvBinario(8, transaccion, []);
                    break;
                case 7:
                case 8:
                    if (Ejecutor.EnTransaccion(bd)) Ejecutor.Ordenar(bd, peticion == 7 ? "COMMIT" : "ROLLBACK");
                    s.EnvBinario((byte)(peticion == 7 ? 9 : 10), [], transaccion);
                    break;
                default:
                    throw new NotSupportedException($"petición de transacción {peticion} no soportada");
            }
            s.Done(0, 0, 0);
        }
        catch (Exception e)
        {
            Log("ERROR " + e.Message);
            s.Error(50000, e.Message).Done(0x02, 0, 0);
        }
        Enviar(s);
    }
}

/// <summary>Reads the values of an RPC request.</summary>
sealed class Lector(byte[] d, int p)
{
    public bool Fin => p >= d.Length;
    public byte Mira() => d[p];
    public byte B() => d[p++];
    public int U16() { p += 2; return BitConverter.ToUInt16(d, p - 2); }
    uint U32() { p += 4; return BitConverter.ToUInt32(d, p - 4); }
    ulong U64() { p += 8; return BitConverter.ToUInt64(d, p - 8); }
    byte[] Bytes(int n) { p += n; return d[(p - n)..p]; }
    public string Unicode(int caracteres) => Encoding.Unicode.GetString(Bytes(caracteres * 2));
    public string BVarchar() => Unicode(B());

    static string Fecha(DateTime f, bool soloFecha = false) =>
        f.ToString(soloFecha ? "yyyy-MM-dd" : f.Millisecond != 0 ? "yyyy-MM-dd HH:mm:ss.fff" : "yyyy-MM-dd HH:mm:ss");

    static DateTime Dias(byte[] b, int i) => DateTime.MinValue.AddDays(b[i] | b[i + 1] << 8 | b[i + 2] << 16);

    /// <summary>TYPE_INFO and value of one parameter, as long, double, string or DBNull.</summary>
    public object Valor()
    {
        byte tipo = B();
        switch (tipo)
        {
            case 0x26: case 0x68: case 0x6D: case 0x6F:   // INTN, BITN, FLTN, DATETIMN
                {
                    B();
                    int n = B();
                    if (n == 0) return DBNull.Value;
                    var b = Bytes(n);
                    var base1900 = new DateTime(1900, 1, 1);
                    return tipo switch
                    {
                        0x26 => n switch { 1 => b[0], 2 => BitConverter.ToInt16(b), 4 => BitConverter.ToInt32(b), _ => BitConverter.ToInt64(b) },
                        0x68 => b[0] != 0 ? 1L : 0L,
                        0x6D => (object)(n == 4 ? BitConverter.ToSingle(b) : BitConverter.ToDouble(b)),
                        _ => Fecha(n == 4
                            ? base1900.AddDays(BitConverter.ToUInt16(b, 0)).AddMinutes(BitConverter.ToUInt16(b, 2))
                            : base1900.AddDays(BitConverter.ToInt32(b, 0)).AddMilliseconds(Math.Round(BitConverter.ToUInt32(b, 4) * 10 / 3.0)))
                    };
                }
            case 0x6A: case 0x6C:   // DECIMALN, NUMERICN
                {
                    B(); B();
                    int escala = B(), n = B();
                    if (n == 0) return DBNull.Value;
                    bool positivo = B() == 1;
                    double v = (double)new BigInteger(Bytes(n - 1), isUnsigned: true) / Math.Pow(10, escala);
                    return positivo ? v : -v;
                }
            case 0x28:   // DATEN
                return B() == 0 ? DBNull.Value : Fecha(Dias(Bytes(3), 0), true);
            case 0x2A:   // DATETIME2N
                {
                    int escala = B(), n = B();
                    if (n == 0) return DBNull.Value;
                    var b = Bytes(n);
                    long t = 0;
                    for (int i = n - 4; i >= 0; i--) t = t << 8 | b[i];
                    return Fecha(Dias(b, n - 3).AddTicks(t * (long)Math.Pow(10, 7 - escala)));
                }
            case 0xE7: case 0xA7: case 0xEF: case 0xAF:   // NVARCHAR, VARCHAR, NCHAR, CHAR
                {
                    int max = U16();
                    Bytes(5);   // collation
                    byte[] b;
                    if (max == 0xFFFF)   // PLP (max)
                    {
                        if (U64() == ulong.MaxValue) return DBNull.Value;
                        var m = new MemoryStream();
                        for (uint trozo; (trozo = U32()) != 0;) m.Write(Bytes((int)trozo));
                        b = m.ToArray();
                    }
                    else
                    {
                        int n = U16();
                        if (n == 0xFFFF) return DBNull.Value;
                        b = Bytes(n);
                    }
                    return tipo is 0xE7 or 0xEF ? Encoding.Unicode.GetString(b) : Encoding.GetEncoding(1252).GetString(b);
                }
            case 0x23: case 0x63:   // TEXT, NTEXT
                {
                    U32();
                    Bytes(5);
                    uint n = U32();
                    if (n == uint.MaxValue) return DBNull.Value;
                    var b = Bytes((int)n);
                    return tipo == 0x63 ? Encoding.Unicode.GetString(b) : Encoding.GetEncoding(1252).GetString(b);
                }
            default:
                throw new NotSupportedException($"tipo de parámetro TDS 0x{tipo:X2} no soportado");
        }
    }
}

/// <summary>Builds a server message out of tokens and sends it split into packets.</summary>
sealed class Salida
{
    public static readonly byte[] Colacion = [0x09, 0x04, 0xD0, 0x00, 0x34];   // SQL_Latin1_General_CP1_CI_AS, code page 1252
    readonly MemoryStream m = new();

    public Salida B(byte b) { m.WriteByte(b); return this; }
    public Salida Bytes(byte[] b) { m.Write(b); return this; }
    public Salida U16(int v) => Bytes(BitConverter.GetBytes((ushort)v));
    public Salida U32(uint v) => Bytes(BitConverter.GetBytes(v));
    public Salida U64(ulong v) => Bytes(BitConverter.GetBytes(v));
    public Salida Unicode(string s) => Bytes(Encoding.Unicode.GetBytes(s));
    public Salida BVarchar(string s) => B((byte)s.Length).Unicode(s);

    public Salida EnvCambio(byte tipo, string nuevo, string viejo) =>
        B(0xE3).U16(3 + 2 * (nuevo.Length + viejo.Length)).B(tipo).BVarchar(nuevo).BVarchar(viejo);

    public Salida EnvBinario(byte tipo, byte[] nuevo, byte[] viejo) =>
        B(0xE3).U16(3 + nuevo.Length + viejo.Length).B(tipo).B((byte)nuevo.Length).Bytes(nuevo).B((byte)viejo.Length).Bytes(viejo);

    public Salida Done(int estado, int comando, long cuenta) => B(0xFD).U16(estado).U16(comando).U64((ulong)cuenta);

    public Salida Error(int numero, string mensaje)
    {
        const string servidor = "stub";
        return B(0xAA).U16(4 + 1 + 1 + 2 + mensaje.Length * 2 + 1 + servidor.Length * 2 + 1 + 4)
            .U32((uint)numero).B(1).B(16).U16(mensaje.Length).Unicode(mensaje).BVarchar(servidor).BVarchar("").U32(1);
    }

    /// <summary>COLMETADATA and one ROW per row, all columns nullable.</summary>
    public Salida Tabla(Resultado r)
    {
        // Columns are described only as int, bigint, float or nvarchar and always as nullable,
        // unlike SQL Server, which sends each column's own type and nullability.
        B(0x81).U16(r.Columnas.Length);
        for (int i = 0; i < r.Columnas.Length; i++)
        {
            U32(0).U16(0x0001);
            _ = r.Tipos[i] switch
            {
                TipoCol.Int4 => B(0x26).B(4),
                TipoCol.Int8 => B(0x26).B(8),
                TipoCol.Real => B(0x6D).B(8),
                TipoCol.Texto => B(0xE7).U16(8000).Bytes(Colacion),
                _ => B(0xE7).U16(0xFFFF).Bytes(Colacion),
            };
            string nombre = r.Columnas[i].Length > 128 ? r.Columnas[i][..128] : r.Columnas[i];
            BVarchar(nombre);
        }
        foreach (var fila in r.Filas)
        {
            B(0xD1);
            for (int i = 0; i < fila.Length; i++)
            {
                object v = fila[i];
                bool nulo = v is DBNull;
                _ = r.Tipos[i] switch
                {
                    _ when nulo && r.Tipos[i] == TipoCol.Texto => U16(0xFFFF),
                    _ when nulo && r.Tipos[i] == TipoCol.TextoMax => U64(ulong.MaxValue),
                    _ when nulo => B(0),
                    TipoCol.Int4 => B(4).Bytes(BitConverter.GetBytes((int)(long)v)),
                    TipoCol.Int8 => B(8).Bytes(BitConverter.GetBytes((long)v)),
                    TipoCol.Real => B(8).Bytes(BitConverter.GetBytes((double)v)),
                    TipoCol.Texto => U16(((string)v).Length * 2).Unicode((string)v),
                    _ => ((string)v).Length == 0 ? U64(0).U32(0)
                         : U64((ulong)((string)v).Length * 2).U32((uint)((string)v).Length * 2).Unicode((string)v).U32(0),
                };
            }
        }
        return this;
    }

    public void Enviar(Stream red, int tamPaquete, byte tipo = 0x04)
    {
        var datos = m.ToArray();
        var paquetes = new MemoryStream();
        int off = 0, max = tamPaquete - 8;
        byte id = 1;
        do
        {
            int n = Math.Min(max, datos.Length - off);
            bool ultimo = off + n >= datos.Length;
            // Every packet carries the same fixed session id for every connection, unlike SQL
            // Server, which gives each session its own.
            paquetes.Write([tipo, (byte)(ultimo ? 1 : 0), (byte)((n + 8) >> 8), (byte)(n + 8), 0, 0x34, id++, 0]);
            paquetes.Write(datos, off, n);
            off += n;
        } while (off < datos.Length);
        red.Write(paquetes.ToArray());
    }
}
