// Stand-in for Microsoft SQL Server: the TDS types of columns and parameters, and their values on the wire.
using System.Buffers.Binary;
using System.Globalization;
using System.Numerics;
using System.Text;

namespace SqlServer;

/// <summary>
/// Maps T-SQL type names and SQLite values to TDS column types, writes TYPE_INFO and values for
/// result rows, and reads the types and values of RPC parameters. Parse, FromValues and Fit pick a
/// type, and WriteInfo and WriteValue then emit it. ReadInfo must run before ReadValue, which needs
/// the Wire it returns, and each read also gives the type to answer with. Unlike SQL Server, this
/// stub answers with a narrower set of types.
/// </summary>
sealed class SqlType
{
    public const byte INTN = 0x26, BITN = 0x68, FLTN = 0x6D, MONEYN = 0x6E, DECIMALN = 0x6A, DATETIMN = 0x6F,
        DATEN = 0x28, TIMEN = 0x29, DATETIME2N = 0x2A, GUID = 0x24, NVARCHAR = 0xE7, VARBINARY = 0xA5, XML = 0xF1;

    /// <summary>The xml type, which FOR XML answers with.</summary>
    public static SqlType Xml => new(XML, -1);

    public static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 }; // SQL_Latin1_General_CP1_CI_AS

    /// <summary>The code page of that collation, in which clients send varchar values.</summary>
    static readonly Encoding Ansi = CodePagesEncodingProvider.Instance.GetEncoding(1252);
    static readonly DateTime Epoch1900 = new(1900, 1, 1);
    static readonly CultureInfo Inv = CultureInfo.InvariantCulture;
    public const string DateFormat = "yyyy-MM-dd HH:mm:ss.fff";

    public byte Tds;
    public int Size;      // bytes of INTN, FLTN, MONEYN, DATETIMN; bytes of NVARCHAR / VARBINARY, -1 for (max)
    public byte Prec, Scale;
    /// <summary>A timestamp (rowversion) column: sent as binary(8) of user type 80, which SqlClient names "timestamp".</summary>
    public bool RowVersion;

    SqlType(byte tds, int size, byte prec = 0, byte scale = 0) { Tds = tds; Size = size; Prec = prec; Scale = scale; }

    /// <summary>The type that a T-SQL type name such as "nvarchar(50)" or "decimal(18, 2)" gives; null when unknown.</summary>
    public static SqlType Parse(string decl)
    {
        if (string.IsNullOrWhiteSpace(decl)) return null;
        decl = decl.Trim().ToLowerInvariant();
        int p = decl.IndexOf('(');
        var name = (p < 0 ? decl : decl.Substring(0, p)).Trim().Trim('"');
        var args = p < 0 ? Array.Empty<string>() : decl.Substring(p + 1).TrimEnd(')', ' ').Split(',').Select(a => a.Trim()).ToArray();
        int Arg(int i, int def) => i < args.Length && int.TryParse(args[i], out var v) ? v : args.Length > i && args[i] == "max" ? -1 : def;
        switch (name)
        {
            case "int": case "integer": return new(INTN, 4);
            case "bigint": return new(INTN, 8);
            case "smallint": return new(INTN, 2);
            case "tinyint": return new(INTN, 1);
            case "bit": return new(BITN, 1);
            // Decimal here always takes 17 bytes whatever its precision, and precision and scale
            // are not checked against 38. SQL Server sends 5, 9, 13 or 17 bytes depending on the
            // precision.
            case "decimal": case "numeric": case "dec": return new(DECIMALN, 17, (byte)Arg(0, 18), (byte)Arg(1, 0));
            // smallmoney becomes 8-byte money here, unlike SQL Server, which sends smallmoney in 4
            // bytes.
            case "money": case "smallmoney": return new(MONEYN, 8, 19, 4);
            case "float": return new(FLTN, Arg(0, 53) <= 24 ? 4 : 8);
            case "real": return new(FLTN, 4);
            // smalldatetime becomes 8-byte datetime here, unlike SQL Server, which sends
            // smalldatetime in 4 bytes.
            case "datetime": case "smalldatetime": return new(DATETIMN, 8);
            // The scale declared in datetime2(n) or time(n) is ignored here and 7 is always used,
            // unlike SQL Server, which keeps the declared scale.
            case "datetime2": return new(DATETIME2N, 8, 0, 7);
            case "date": return new(DATEN, 3);
            case "time": return new(TIMEN, 5, 0, 7);
            case "uniqueidentifier": return new(GUID, 16);
            // char and varchar columns go out as nvarchar here, and datetimeoffset as nvarchar(34)
            // text. SQL Server sends varchar with its own collation and datetimeoffset as its own
            // type.
            case "char": case "varchar": case "nchar": case "nvarchar": case "sysname": case "datetimeoffset":
                int n = name == "sysname" ? 128 : name == "datetimeoffset" ? 34 : Arg(0, 1);
                return new(NVARCHAR, n < 0 || n > 4000 ? -1 : n * 2);
            // text, ntext and xml columns go out as nvarchar(max) here, whereas SQL Server
            // describes each with its own type.
            case "text": case "ntext": case "xml": return new(NVARCHAR, -1);
            case "binary": case "varbinary":
                int b = Arg(0, 1);
                return new(VARBINARY, b < 0 || b > 8000 ? -1 : b);
            case "image": return new(VARBINARY, -1);
            case "timestamp": case "rowversion": return new(VARBINARY, 8) { RowVersion = true };
            default: return null;
        }
    }

    /// <summary>The type of a column that has no declared type, from the values SQLite gave for it.</summary>
    public static SqlType FromValues(IEnumerable<object> values)
    {
        bool text = false, blob = false, real = false, big = false;
        foreach (var v in values)
        {
            switch (v)
            {
                case string: text = true; break;
                case byte[]: blob = true; break;
                case double: real = true; break;
                case long l when l > int.MaxValue || l < int.MinValue: big = true; break;
            }
        }
        return blob ? new(VARBINARY, -1) : text ? new(NVARCHAR, 8000) : real ? new(FLTN, 8) : new(INTN, big ? 8 : 4);
    }

    /// <summary>Widens a character or binary type so that every value fits.</summary>
    public SqlType Fit(IEnumerable<object> values)
    {
        if (Size < 0 || (Tds != NVARCHAR && Tds != VARBINARY)) return this;
        int longest = Size;
        foreach (var v in values)
            longest = Math.Max(longest, v switch { string s => s.Length * 2, byte[] b => b.Length, _ => 0 });
        return longest == Size ? this : new(Tds, longest > 8000 ? -1 : longest);
    }

    public void WriteInfo(BinaryWriter w)
    {
        w.Write(RowVersion ? (byte)0xAD : Tds);
        switch (Tds)
        {
            case DATEN: break;
            case TIMEN: case DATETIME2N: w.Write(Scale); break;
            case DECIMALN: w.Write(DecimalLength); w.Write(Prec); w.Write(Scale); break;
            case NVARCHAR: w.Write((ushort)(Size < 0 ? 0xFFFF : Size)); w.Write(Collation); break;
            case VARBINARY: w.Write((ushort)(Size < 0 ? 0xFFFF : Size)); break;
            case XML: w.Write((byte)0); break; // no schema
            default: w.Write((byte)Size); break;
        }
    }

    const byte DecimalLength = 17; // sign and 16 bytes, as SqlClient writes them

    public void WriteValue(BinaryWriter w, object v)
    {
        if (v == null || v is DBNull)
        {
            if (Tds == NVARCHAR || Tds == VARBINARY || Tds == XML)
            {
                if (Size < 0) w.Write(ulong.MaxValue); else w.Write((ushort)0xFFFF);
            }
            else w.Write((byte)0);
            return;
        }
        switch (Tds)
        {
            case INTN:
                long l = ToLong(v);
                w.Write((byte)Size);
                if (Size == 1) w.Write((byte)l); else if (Size == 2) w.Write((short)l); else if (Size == 4) w.Write((int)l); else w.Write(l);
                break;
            case BITN: w.Write((byte)1); w.Write((byte)(ToLong(v) != 0 ? 1 : 0)); break;
            case FLTN:
                w.Write((byte)Size);
                if (Size == 4) w.Write((float)ToDouble(v)); else w.Write(ToDouble(v));
                break;
            case MONEYN:
                long m = (long)Math.Round(ToDecimal(v) * 10000m);
                w.Write((byte)8); w.Write((int)(m >> 32)); w.Write((uint)m);
                break;
            case DECIMALN:
            {
                var d = Math.Round(ToDecimal(v), Scale, MidpointRounding.AwayFromZero);
                var bits = decimal.GetBits(d);
                var mant = new BigInteger((uint)bits[0]) | new BigInteger((uint)bits[1]) << 32 | new BigInteger((uint)bits[2]) << 64;
                mant *= BigInteger.Pow(10, Scale - ((bits[3] >> 16) & 0xFF));
                var bytes = mant.ToByteArray();
                var len = DecimalLength;
                w.Write(len);
                w.Write((byte)(d < 0 ? 0 : 1));
                for (int i = 0; i < len - 1; i++) w.Write(i < bytes.Length ? bytes[i] : (byte)0);
                break;
            }
            case DATETIMN:
            {
                var dt = ToDateTime(v);
                int days = (dt.Date - Epoch1900).Days;
                uint ticks = (uint)Math.Min(Math.Round(dt.TimeOfDay.Ticks / (TimeSpan.TicksPerSecond / 300.0)), 25919999);
                w.Write((byte)8); w.Write(days); w.Write(ticks);
                break;
            }
            case DATEN: w.Write((byte)3); WriteDate(w, ToDateTime(v)); break;
            case DATETIME2N:
            {
                var dt = ToDateTime(v);
                w.Write((byte)8); Write5(w, dt.TimeOfDay.Ticks); WriteDate(w, dt);
                break;
            }
            case TIMEN:
                w.Write((byte)5);
                Write5(w, v is TimeSpan ts ? ts.Ticks : TimeSpan.TryParse(Convert.ToString(v, Inv), Inv, out var t) ? t.Ticks : ToDateTime(v).TimeOfDay.Ticks);
                break;
            case GUID: w.Write((byte)16); w.Write(ToGuid(v).ToByteArray()); break;
            case NVARCHAR: case XML: WriteBytes(w, Encoding.Unicode.GetBytes(ToText(v))); break;
            case VARBINARY:
                WriteBytes(w, v switch
                {
                    byte[] b => b,
                    Guid g => g.ToByteArray(),
                    long version => BitConverter.GetBytes(BinaryPrimitives.ReverseEndianness(version)), // a rowversion
                    _ => Encoding.UTF8.GetBytes(ToText(v)),
                });
                break;
        }
    }

    void WriteBytes(BinaryWriter w, byte[] b)
    {
        if (Size >= 0) { w.Write((ushort)b.Length); w.Write(b); return; }
        w.Write((ulong)b.Length);
        if (b.Length > 0) { w.Write(b.Length); w.Write(b); }
        w.Write(0);
    }

    static void Write5(BinaryWriter w, long ticks) { w.Write((uint)ticks); w.Write((byte)(ticks >> 32)); }

    static void WriteDate(BinaryWriter w, DateTime dt)
    {
        int days = (int)(dt.Date.Ticks / TimeSpan.TicksPerDay);
        w.Write((byte)days); w.Write((byte)(days >> 8)); w.Write((byte)(days >> 16));
    }

    // ---- conversions between SQLite values, client values and the types ----

    public static long ToLong(object v) => v switch
    {
        long l => l,
        bool b => b ? 1 : 0,
        double d => (long)d,
        string s when long.TryParse(s, NumberStyles.Any, Inv, out var l) => l,
        string s when double.TryParse(s, NumberStyles.Any, Inv, out var d) => (long)d,
        string s when bool.TryParse(s, out var b) => b ? 1 : 0,
        _ => Convert.ToInt64(v, Inv),
    };

    public static double ToDouble(object v) => v is string s ? double.Parse(s, Inv) : Convert.ToDouble(v, Inv);

    public static decimal ToDecimal(object v) => v switch
    {
        double d => (decimal)d,
        string s => decimal.Parse(s, NumberStyles.Any, Inv),
        _ => Convert.ToDecimal(v, Inv),
    };

    public static DateTime ToDateTime(object v) => v switch
    {
        DateTime d => d,
        string s => DateTime.Parse(s, Inv, DateTimeStyles.AllowWhiteSpaces),
        double or long => Epoch1900.AddDays(Convert.ToDouble(v, Inv)),
        _ => Convert.ToDateTime(v, Inv),
    };

    public static Guid ToGuid(object v) => v switch
    {
        Guid g => g,
        byte[] b when b.Length == 16 => new Guid(b),
        _ => Guid.Parse(Convert.ToString(v, Inv)),
    };

    public static string ToText(object v) => v switch
    {
        string s => s,
        double d => d.ToString("R", Inv),
        DateTime d => d.ToString(DateFormat, Inv),
        byte[] b => Convert.ToHexString(b),
        _ => Convert.ToString(v, Inv),
    };

    /// <summary>The value as SQLite keeps it: integers, doubles, text and blobs.</summary>
    public static object ToSqlite(object v) => v switch
    {
        null or DBNull => DBNull.Value,
        bool b => b ? 1L : 0L,
        byte or sbyte or short or ushort or int or uint or long => Convert.ToInt64(v, Inv),
        decimal or float => Convert.ToDouble(v, Inv),
        DateTime d => d.ToString(DateFormat, Inv),
        DateTimeOffset d => d.ToString("yyyy-MM-dd HH:mm:ss.fffffff zzz", Inv),
        TimeSpan t => t.ToString("c", Inv),
        Guid g => g.ToString("D").ToUpperInvariant(),
        _ => v,
    };

    // ---- parameters of RPC requests ----

    /// <summary>A TYPE_INFO as the client sends it, and the type the stand-in answers with.</summary>
    public sealed class Wire
    {
        public byte Tds, Prec, Scale;
        public int Max;
        public SqlType Answer;
    }

    /// <summary>Reads a TYPE_INFO and the value after it; the type is the one the stand-in answers with.</summary>
    public static SqlType Read(BinaryReader r, out object value)
    {
        var w = ReadInfo(r);
        value = ReadValue(r, w);
        if (w.Tds == 0xAD && value is byte[] { Length: 8 } b) value = BinaryPrimitives.ReadInt64BigEndian(b); // a rowversion
        return w.Answer;
    }

    public static Wire ReadInfo(BinaryReader r)
    {
        var w = new Wire { Tds = r.ReadByte() };
        switch (w.Tds)
        {
            case 0x30: w.Answer = new(INTN, 1); break;
            case 0x34: w.Answer = new(INTN, 2); break;
            case 0x38: case 0x1F: w.Answer = new(INTN, 4); break;
            case 0x7F: w.Answer = new(INTN, 8); break;
            case 0x32: w.Answer = new(BITN, 1); break;
            case 0x3B: w.Answer = new(FLTN, 4); break;
            case 0x3E: w.Answer = new(FLTN, 8); break;
            case 0x3C: case 0x7A: w.Answer = new(MONEYN, 8, 19, 4); break;
            case 0x3D: case 0x3A: w.Answer = new(DATETIMN, 8); break;
            case INTN: case BITN: case FLTN: case MONEYN: case DATETIMN: case GUID:
                w.Max = r.ReadByte();
                w.Answer = w.Tds switch { MONEYN => new(MONEYN, 8, 19, 4), DATETIMN => new(DATETIMN, 8), FLTN => new(FLTN, 8), _ => new(w.Tds, w.Max) };
                break;
            case DECIMALN: case 0x6C:
                w.Max = r.ReadByte();
                w.Prec = r.ReadByte();
                w.Scale = r.ReadByte();
                w.Answer = new(DECIMALN, 17, w.Prec, w.Scale);
                break;
            case DATEN: w.Answer = new(DATEN, 3); break;
            case TIMEN: case DATETIME2N: case 0x2B:
                w.Scale = r.ReadByte();
                // A datetimeoffset parameter is answered as nvarchar text in this stub, not as
                // datetimeoffset as in SQL Server.
                w.Answer = w.Tds == 0x2B ? Parse("datetimeoffset") : new(w.Tds, w.Tds == TIMEN ? 5 : 8, 0, 7);
                break;
            case 0xA7: case 0xAF: case NVARCHAR: case 0xEF: case 0xA5: case 0xAD:
            {
                w.Max = r.ReadUInt16();
                bool chars = w.Tds is not (0xA5 or 0xAD), wide = w.Tds is NVARCHAR or 0xEF;
                if (chars) r.ReadBytes(5);
                w.Answer = new(chars ? NVARCHAR : VARBINARY, w.Max == 0xFFFF ? -1 : chars && !wide ? Math.Min(w.Max * 2, 8000) : w.Max);
                break;
            }
            case 0x23: case 0x63: case 0x22:
                w.Max = r.ReadInt32();
                if (w.Tds != 0x22) r.ReadBytes(5);
                w.Answer = new(w.Tds == 0x22 ? VARBINARY : NVARCHAR, -1);
                break;
            case 0xF1:
                // SQL Server accepts xml typed by a schema collection, but this stub rejects it
                // with an error.
                if (r.ReadByte() != 0) throw new SqlError(8016, "XML schema collections are not supported by the stand-in.");
                w.Answer = new(NVARCHAR, -1);
                break;
            default:
                throw new SqlError(8016, $"The stand-in does not take values of TDS type 0x{w.Tds:X2}.");
        }
        return w;
    }

    public static object ReadValue(BinaryReader r, Wire w)
    {
        switch (w.Tds)
        {
            case 0x30: return (long)r.ReadByte();
            case 0x34: return (long)r.ReadInt16();
            case 0x38: return (long)r.ReadInt32();
            case 0x7F: return r.ReadInt64();
            case 0x32: return r.ReadByte() != 0;
            case 0x3B: return (double)r.ReadSingle();
            case 0x3E: return r.ReadDouble();
            case 0x3C: case 0x7A: return ReadMoney(r, w.Tds == 0x3C ? 8 : 4);
            case 0x3D: case 0x3A: return ReadDateTime(r, w.Tds == 0x3D ? 8 : 4);
            case 0x1F: return null;
        }
        if (w.Tds is 0xA7 or 0xAF or NVARCHAR or 0xEF or 0xA5 or 0xAD or 0x23 or 0x63 or 0x22 or 0xF1)
        {
            byte[] data;
            if (w.Tds == 0xF1 || w.Max == 0xFFFF) data = ReadPlp(r);
            else if (w.Tds is 0x23 or 0x63 or 0x22) { int n = r.ReadInt32(); data = n < 0 ? null : r.ReadBytes(n); }
            else { int n = r.ReadUInt16(); data = n == 0xFFFF ? null : r.ReadBytes(n); }
            if (data == null) return null;
            return w.Tds switch
            {
                0xA5 or 0xAD or 0x22 => data,
                NVARCHAR or 0xEF or 0x63 or 0xF1 => Encoding.Unicode.GetString(data),
                _ => Ansi.GetString(data),
            };
        }
        int len = r.ReadByte();
        if (len == 0) return null;
        switch (w.Tds)
        {
            case INTN: return len == 1 ? r.ReadByte() : len == 2 ? r.ReadInt16() : len == 4 ? r.ReadInt32() : (object)r.ReadInt64();
            case BITN: return r.ReadByte() != 0;
            case FLTN: return len == 4 ? (double)r.ReadSingle() : r.ReadDouble();
            case MONEYN: return ReadMoney(r, len);
            case DATETIMN: return ReadDateTime(r, len);
            case GUID: return new Guid(r.ReadBytes(16));
            case DECIMALN: case 0x6C:
            {
                bool positive = r.ReadByte() == 1;
                var d = (decimal)new BigInteger(r.ReadBytes(len - 1), isUnsigned: true) / (decimal)BigInteger.Pow(10, w.Scale);
                return positive ? d : -d;
            }
            case DATEN: return ReadDate(r);
            default:
            {
                int tlen = w.Tds == TIMEN ? len : len - (w.Tds == 0x2B ? 5 : 3);
                var tb = r.ReadBytes(tlen);
                long t = 0;
                for (int i = tlen - 1; i >= 0; i--) t = t << 8 | tb[i];
                for (int i = w.Scale; i < 7; i++) t *= 10;
                if (w.Tds == TIMEN) return new TimeSpan(t);
                var dt = ReadDate(r).AddTicks(t);
                if (w.Tds == DATETIME2N) return dt;
                var off = TimeSpan.FromMinutes(r.ReadInt16());
                return new DateTimeOffset(dt.Add(off), off);
            }
        }
    }

    static byte[] ReadPlp(BinaryReader r)
    {
        ulong total = r.ReadUInt64();
        if (total == ulong.MaxValue) return null;
        var ms = new MemoryStream();
        for (int chunk; (chunk = r.ReadInt32()) > 0;) ms.Write(r.ReadBytes(chunk));
        return ms.ToArray();
    }

    static decimal ReadMoney(BinaryReader r, int len)
    {
        if (len == 4) return r.ReadInt32() / 10000m;
        long hi = r.ReadInt32();
        uint lo = r.ReadUInt32();
        return (hi << 32 | lo) / 10000m;
    }

    static DateTime ReadDateTime(BinaryReader r, int len)
    {
        if (len == 4) return Epoch1900.AddDays(r.ReadUInt16()).AddMinutes(r.ReadUInt16());
        int days = r.ReadInt32();
        uint ticks = r.ReadUInt32();
        return Epoch1900.AddDays(days).AddTicks((long)Math.Round(ticks * (TimeSpan.TicksPerSecond / 300.0)));
    }

    static DateTime ReadDate(BinaryReader r)
    {
        var b = r.ReadBytes(3);
        return new DateTime((long)(b[0] | b[1] << 8 | b[2] << 16) * TimeSpan.TicksPerDay);
    }
}
