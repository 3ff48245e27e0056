// Stand-in for Microsoft SQL Server, for this project's tests and example.
// SqlType: a SQL Server data type as declared in T-SQL, how its values are stored in SQLite, and the
// conversions between stored values, client values and the values the TDS writer sends.
using System.Globalization;
using System.Text;
using Microsoft.SqlServer.TransactSql.ScriptDom;

namespace SqlServerStandIn;

/// <summary>
/// Parse and FromReference both resolve a type through FromName. ToStorage turns any incoming value
/// into a long, double, string, byte[] or null. FromStorage runs ToStorage again before casting to
/// the CLR type that TdsWriter.Value expects, so every stored value passes the same range and
/// rounding steps.
/// </summary>
public enum SqlKind
{
    TinyInt, SmallInt, Int, BigInt, Bit, Real, Float, SmallMoney, Money, Decimal,
    SmallDateTime, DateTime, DateTime2, Date,
    Char, VarChar, NChar, NVarChar, Text, NText, Xml, UniqueIdentifier,
    Binary, VarBinary, Image, Timestamp,
}

public sealed class SqlType
{
    public SqlKind Kind { get; }
    public int Length { get; }       // characters or bytes; -1 = max
    public byte Precision { get; }
    public byte Scale { get; }

    public SqlType(SqlKind kind, int length = 0, int precision = 0, int scale = 0)
    {
        Kind = kind; Length = length; Precision = (byte)precision; Scale = (byte)scale;
    }

    public static readonly SqlType Int = new(SqlKind.Int), BigInt = new(SqlKind.BigInt), Bit = new(SqlKind.Bit),
        Float = new(SqlKind.Float), Money = new(SqlKind.Money), DateTime = new(SqlKind.DateTime),
        Date = new(SqlKind.Date), Guid = new(SqlKind.UniqueIdentifier), NVarCharMax = new(SqlKind.NVarChar, -1),
        VarBinaryMax = new(SqlKind.VarBinary, -1), Identity = new(SqlKind.Decimal, 0, 38, 0),
        SysName = new(SqlKind.NVarChar, 128);

    public static SqlType NVarChar(int n) => new(SqlKind.NVarChar, n);

    public bool IsString => Kind is SqlKind.Char or SqlKind.VarChar or SqlKind.NChar or SqlKind.NVarChar
        or SqlKind.Text or SqlKind.NText or SqlKind.Xml;
    public bool IsUnicode => Kind is SqlKind.NChar or SqlKind.NVarChar or SqlKind.NText or SqlKind.Xml;
    public bool IsInteger => Kind is SqlKind.TinyInt or SqlKind.SmallInt or SqlKind.Int or SqlKind.BigInt or SqlKind.Bit;
    public bool IsNumeric => IsInteger || Kind is SqlKind.Real or SqlKind.Float or SqlKind.SmallMoney or SqlKind.Money or SqlKind.Decimal;
    public bool IsDate => Kind is SqlKind.SmallDateTime or SqlKind.DateTime or SqlKind.DateTime2 or SqlKind.Date;
    public bool IsBinary => Kind is SqlKind.Binary or SqlKind.VarBinary or SqlKind.Image or SqlKind.Timestamp;

    /// <summary>Column type used in the SQLite table (text columns compare case-insensitively, as SQL Server's CI collation).</summary>
    public string SqliteDeclaration =>
        IsInteger ? "INT" : IsNumeric ? "REAL" : IsDate ? "TEXT" : IsBinary ? "BLOB" : "TEXT COLLATE NOCASE";

    /// <summary>SQL Server's data type precedence: the higher one wins in an expression.</summary>
    public int Precedence => Kind switch
    {
        SqlKind.Xml => 30, SqlKind.DateTime2 => 28, SqlKind.DateTime => 27, SqlKind.SmallDateTime => 26, SqlKind.Date => 25,
        SqlKind.Float => 24, SqlKind.Real => 23, SqlKind.Decimal => 22, SqlKind.Money => 21, SqlKind.SmallMoney => 20,
        SqlKind.BigInt => 19, SqlKind.Int => 18, SqlKind.SmallInt => 17, SqlKind.TinyInt => 16, SqlKind.Bit => 15,
        SqlKind.NText => 14, SqlKind.Text => 13, SqlKind.Image => 12, SqlKind.Timestamp => 11, SqlKind.UniqueIdentifier => 10,
        SqlKind.NVarChar => 9, SqlKind.NChar => 8, SqlKind.VarChar => 7, SqlKind.Char => 6, SqlKind.VarBinary => 5, _ => 4,
    };

    public override string ToString()
    {
        string name = Kind == SqlKind.Timestamp ? "timestamp" : Kind.ToString().ToLowerInvariant();
        if (Kind == SqlKind.Decimal) return $"decimal({Precision},{Scale})";
        if (Kind is SqlKind.Char or SqlKind.VarChar or SqlKind.NChar or SqlKind.NVarChar or SqlKind.Binary or SqlKind.VarBinary)
            return $"{name}({(Length < 0 ? "max" : Length.ToString(CultureInfo.InvariantCulture))})";
        return name;
    }

    /// <summary>Parses a type as written in T-SQL, e.g. "int", "decimal(18,2)", "nvarchar(max)".</summary>
    public static SqlType Parse(string text)
    {
        text = text.Trim().Trim('[', ']');
        string name = text, args = null;
        int p = text.IndexOf('(');
        if (p >= 0) { name = text[..p].Trim().Trim('[', ']'); args = text[(p + 1)..].TrimEnd(')', ' '); }
        var list = args?.Split(',').Select(a => a.Trim()).ToArray() ?? Array.Empty<string>();
        int Arg(int i, int dflt) => i < list.Length
            ? (list[i].Equals("max", StringComparison.OrdinalIgnoreCase) ? -1 : int.Parse(list[i], CultureInfo.InvariantCulture))
            : dflt;
        return FromName(name, Arg(0, -2), Arg(1, -2)) ?? throw new TdsError(2715, $"Column, parameter, or variable: cannot find data type {name}.");
    }

    /// <summary>A type from its name and up to two arguments (-2 = not given).</summary>
    public static SqlType FromName(string name, int a0, int a1)
    {
        int Len(int dflt) => a0 == -2 ? dflt : a0;
        switch (name.ToLowerInvariant())
        {
            case "tinyint": return new(SqlKind.TinyInt);
            case "smallint": return new(SqlKind.SmallInt);
            case "int": case "integer": return Int;
            case "bigint": return BigInt;
            case "bit": return Bit;
            case "real": return new(SqlKind.Real);
            case "float": return a0 is > 0 and <= 24 ? new(SqlKind.Real) : Float;
            case "smallmoney": return new(SqlKind.SmallMoney);
            case "money": return Money;
            case "decimal": case "numeric": case "dec":
                return new(SqlKind.Decimal, 0, a0 == -2 ? 18 : a0, a1 == -2 ? 0 : a1);
            case "smalldatetime": return new(SqlKind.SmallDateTime);
            case "datetime": return DateTime;
            // datetimeoffset becomes DateTime2 here and its offset is dropped (ToStorage keeps
            // only DateTimeOffset.DateTime), whereas SQL Server keeps the offset as part of the
            // value.
            case "datetime2": case "datetimeoffset": return new(SqlKind.DateTime2);
            case "date": return Date;
            case "char": return new(SqlKind.Char, Len(1));
            case "varchar": return new(SqlKind.VarChar, Len(1));
            case "nchar": return new(SqlKind.NChar, Len(1));
            case "nvarchar": case "sysname": return new(SqlKind.NVarChar, name.Equals("sysname", StringComparison.OrdinalIgnoreCase) ? 128 : Len(1));
            case "text": return new(SqlKind.Text, -1);
            case "ntext": return new(SqlKind.NText, -1);
            case "xml": return new(SqlKind.Xml, -1);
            case "uniqueidentifier": return Guid;
            case "binary": return new(SqlKind.Binary, Len(1));
            case "varbinary": return new(SqlKind.VarBinary, Len(1));
            case "image": return new(SqlKind.Image, -1);
            case "timestamp": case "rowversion": return new(SqlKind.Timestamp, 8);
            default: return null;
        }
    }

    public static SqlType FromReference(DataTypeReference r)
    {
        if (r is XmlDataTypeReference) return new(SqlKind.Xml, -1);
        if (r is SqlDataTypeReference s)
        {
            int Arg(int i) => i < s.Parameters.Count
                ? (s.Parameters[i] is MaxLiteral ? -1 : int.Parse(s.Parameters[i].Value, CultureInfo.InvariantCulture)) : -2;
            string name = s.SqlDataTypeOption switch
            {
                SqlDataTypeOption.Rowversion => "rowversion", SqlDataTypeOption.Timestamp => "timestamp",
                _ => s.Name.BaseIdentifier.Value,
            };
            return FromName(name, Arg(0), Arg(1)) ?? throw new TdsError(2715, $"Type {name} is not supported by the SQL Server stand-in.");
        }
        string n = r.Name.BaseIdentifier.Value;
        return FromName(n, -2, -2) ?? throw new TdsError(2715, $"Column, parameter, or variable: cannot find data type {n}.");
    }

    // ---------------------------------------------------------------- conversions

    /// <summary>Converts a client value or a stored value to the form this type is stored in SQLite
    /// (long, double, string, byte[] or null), as SQL Server converts on assignment.</summary>
    public object ToStorage(object v)
    {
        if (v == null || v is DBNull) return null;
        try
        {
            if (IsInteger)
            {
                // A string such as 'true' goes through ParseInteger and fails, although SQL Server
                // converts the strings TRUE and FALSE to bit 1 and 0.
                long l = v switch
                {
                    bool b => b ? 1 : 0, string s => ParseInteger(s), double d => (long)Math.Truncate(d),
                    decimal m => (long)Math.Truncate(m), byte[] bytes => BytesToLong(bytes), _ => Convert.ToInt64(v, CultureInfo.InvariantCulture),
                };
                if (Kind == SqlKind.Bit) return l != 0 ? 1L : 0L;
                long min = Kind switch { SqlKind.TinyInt => 0, SqlKind.SmallInt => short.MinValue, SqlKind.Int => int.MinValue, _ => long.MinValue };
                long max = Kind switch { SqlKind.TinyInt => 255, SqlKind.SmallInt => short.MaxValue, SqlKind.Int => int.MaxValue, _ => long.MaxValue };
                if (l < min || l > max) throw new TdsError(8115, $"Arithmetic overflow error converting expression to data type {this}.");
                return l;
            }
            // Decimal, money and smallmoney are held as a double here, so values beyond about 15
            // significant digits lose precision, unlike SQL Server's exact decimal of up to 38
            // digits.
            if (IsNumeric)
            {
                double d = v switch
                {
                    bool b => b ? 1 : 0, string s => double.Parse(s.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture),
                    _ => Convert.ToDouble(v, CultureInfo.InvariantCulture),
                };
                return Kind switch
                {
                    SqlKind.Money or SqlKind.SmallMoney => Math.Round(d, 4, MidpointRounding.AwayFromZero),
                    SqlKind.Decimal => Math.Round(d, Scale, MidpointRounding.AwayFromZero),
                    SqlKind.Real => (double)(float)d,
                    _ => d,
                };
            }
            if (IsDate)
            {
                DateTime dt = v switch
                {
                    DateTime x => x, DateTimeOffset o => o.DateTime, string s => ParseDateTime(s),
                    _ => new DateTime(1900, 1, 1).AddDays(Convert.ToDouble(v, CultureInfo.InvariantCulture)),
                };
                // DateTime2 also goes through FormatDateTime, so it is kept only to 1/300 second,
                // unlike SQL Server's 100-nanosecond datetime2. No range is checked either,
                // whereas SQL Server rejects a datetime before 1753 and a smalldatetime outside
                // 1900 to 2079.
                return Kind == SqlKind.Date ? FormatDateTime(dt.Date) : Kind == SqlKind.SmallDateTime
                    ? FormatDateTime(dt.Date.AddMinutes(Math.Round(dt.TimeOfDay.TotalMinutes, MidpointRounding.AwayFromZero)))
                    : FormatDateTime(dt);
            }
            if (Kind == SqlKind.UniqueIdentifier)
                return (v is Guid g ? g : v is byte[] gb ? new Guid(gb) : System.Guid.Parse(v.ToString()!.Trim('{', '}', ' '))).ToString("D").ToUpperInvariant();
            if (IsBinary)
            {
                byte[] b = v switch { byte[] x => x, string s => Encoding.Unicode.GetBytes(s), long l => LongToBytes(l), _ => Encoding.UTF8.GetBytes(v.ToString()!) };
                if (Kind is SqlKind.Binary or SqlKind.Timestamp && Length > 0 && b.Length != Length) Array.Resize(ref b, Length);
                else if (Length > 0 && b.Length > Length) Array.Resize(ref b, Length);
                return b;
            }
            // Xml values are kept as plain strings and are not checked for being well-formed,
            // which SQL Server does on conversion to xml.
            string str = ToText(v);
            if (Length > 0 && str.Length > Length) str = str[..Length];
            return str;
        }
        catch (TdsError) { throw; }
        catch (Exception)
        {
            throw new TdsError(245, $"Conversion failed when converting the value '{v}' to data type {this}.");
        }
    }

    /// <summary>Converts a stored value to the CLR value that is sent to the client for this type.</summary>
    public object FromStorage(object v)
    {
        if (v == null || v is DBNull) return null;
        object s = ToStorage(v);
        switch (Kind)
        {
            case SqlKind.TinyInt: return (byte)(long)s;
            case SqlKind.SmallInt: return (short)(long)s;
            case SqlKind.Int: return (int)(long)s;
            case SqlKind.BigInt: return (long)s;
            case SqlKind.Bit: return (long)s != 0;
            case SqlKind.Real: return (float)(double)s;
            case SqlKind.Float: return (double)s;
            case SqlKind.Money: case SqlKind.SmallMoney: return Math.Round((decimal)(double)s, 4);
            case SqlKind.Decimal:
                decimal m = v is long l ? l : v is string txt && decimal.TryParse(txt, NumberStyles.Float, CultureInfo.InvariantCulture, out var pm) ? pm : (decimal)(double)s;
                return Math.Round(m, Scale, MidpointRounding.AwayFromZero);
            case SqlKind.UniqueIdentifier: return System.Guid.Parse((string)s);
        }
        if (IsDate) return ParseDateTime((string)s);
        return s;
    }

    // ---------------------------------------------------------------- helpers

    static long ParseInteger(string s)
    {
        s = s.Trim();
        if (long.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out long l)) return l;
        throw new TdsError(245, $"Conversion failed when converting the varchar value '{s}' to data type int.");
    }

    static long BytesToLong(byte[] b) { long l = 0; foreach (byte x in b) l = (l << 8) | x; return l; }
    static byte[] LongToBytes(long l) { var b = BitConverter.GetBytes(l); Array.Reverse(b); return b; }

    /// <summary>Text of a stored value as SQL Server's CAST to a character type would give it.</summary>
    public static string ToText(object v, SqlType from = null) => v switch
    {
        string s => s,
        long l when from?.Kind == SqlKind.Decimal => ((decimal)l).ToString("F" + from.Scale, CultureInfo.InvariantCulture),
        long l => l.ToString(CultureInfo.InvariantCulture),
        double d when from?.Kind is SqlKind.Money or SqlKind.SmallMoney => ((decimal)d).ToString("F2", CultureInfo.InvariantCulture),
        double d when from?.Kind == SqlKind.Decimal => Math.Round((decimal)d, from.Scale).ToString("F" + from.Scale, CultureInfo.InvariantCulture),
        double d => d.ToString("R", CultureInfo.InvariantCulture),
        bool b => b ? "1" : "0",
        decimal m => m.ToString(CultureInfo.InvariantCulture),
        DateTime dt => dt.ToString("MMM d yyyy h:mmtt", CultureInfo.InvariantCulture),
        Guid g => g.ToString("D").ToUpperInvariant(),
        byte[] b => Encoding.Unicode.GetString(b),
        _ => Convert.ToString(v, CultureInfo.InvariantCulture),
    };

    /// <summary>Rounds to SQL Server's datetime steps of 1/300 second and gives the sortable stored text.</summary>
    public static string FormatDateTime(DateTime d)
    {
        long ticks300 = (long)Math.Round(d.TimeOfDay.Ticks * 300.0 / TimeSpan.TicksPerSecond, MidpointRounding.AwayFromZero);
        DateTime day = d.Date;
        if (ticks300 >= 300L * 86400) { day = day.AddDays(1); ticks300 = 0; }
        long ms = (long)Math.Round(ticks300 / 0.3, MidpointRounding.AwayFromZero);
        return day.AddMilliseconds(ms).ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture);
    }

    static readonly string[] DateFormats =
    {
        "yyyy-MM-dd HH:mm:ss.fff", "yyyy-MM-dd HH:mm:ss", "yyyy-MM-dd HH:mm", "yyyy-MM-dd", "yyyy-MM-ddTHH:mm:ss.FFFFFFF",
        "yyyy-MM-ddTHH:mm:ss", "yyyyMMdd", "yyyyMMdd HH:mm:ss", "MM/dd/yyyy", "MM/dd/yyyy HH:mm:ss", "M/d/yyyy", "M/d/yyyy H:mm:ss",
    };

    public static DateTime ParseDateTime(string s)
    {
        s = s.Trim();
        if (System.DateTime.TryParseExact(s, DateFormats, CultureInfo.InvariantCulture, DateTimeStyles.AllowWhiteSpaces, out var d)) return d;
        if (System.DateTime.TryParse(s, CultureInfo.InvariantCulture, DateTimeStyles.AllowWhiteSpaces, out d)) return d;
        throw new TdsError(241, $"Conversion failed when converting date and/or time from character string '{s}'.");
    }
}

/// <summary>An error that goes back to the client as an ERROR token (and so as a SqlException).</summary>
public sealed class TdsError : Exception
{
    public int Number { get; }
    public byte Class { get; }
    public TdsError(int number, string message, byte severity = 16) : base(message) { Number = number; Class = severity; }
}
