// Stand-in for Microsoft SQL Server, for this project's tests and example.
// SQL Server's built-in functions that SQLite lacks or defines differently, registered on each session's
// SQLite connection, and the catalog views (INFORMATION_SCHEMA, sys.tables, sysobjects) as temporary views.
using System.Globalization;
using System.Xml.Linq;
using System.Xml.XPath;
using Microsoft.Data.Sqlite;

namespace SqlServerStandIn;

static class Sql
{
    public static string Quote(string name) => "\"" + name.Replace("\"", "\"\"") + "\"";
    public static string Literal(string s) => s == null ? "NULL" : "'" + s.Replace("'", "''") + "'";
    /// <summary>A T-SQL name without brackets, quotes, "tempdb.." or a schema: "[dbo].[Item]" gives "Item".</summary>
    public static string BaseName(string name)
    {
        name = name.Trim();
        int dot = LastDotOutsideBrackets(name);
        if (dot >= 0) name = name[(dot + 1)..];
        return name.Trim().TrimStart('[').TrimEnd(']').Trim('"');
    }

    static int LastDotOutsideBrackets(string s)
    {
        int depth = 0;
        for (int i = s.Length - 1; i >= 0; i--)
        {
            if (s[i] == ']') depth++;
            else if (s[i] == '[') depth--;
            else if (s[i] == '.' && depth == 0) return i;
        }
        return -1;
    }
}

static class Functions
{
    static bool IsNull(object o) => o == null || o is DBNull;
    static string Text(object o) => IsNull(o) ? null : SqlType.ToText(o);
    static DateTime Date(object o) => o is string s ? SqlType.ParseDateTime(s) : new DateTime(1900, 1, 1).AddDays(Convert.ToDouble(o, CultureInfo.InvariantCulture));

    static readonly System.Collections.Concurrent.ConcurrentDictionary<string, SqlType> Types = new();
    static SqlType TypeOf(string text) => Types.GetOrAdd(text, SqlType.Parse);

    public static void Register(Session s)
    {
        var c = s.Conn;
        // SQL_Latin1_General_CP1_CI_AS: case-insensitive (not only for ASCII) and blind to trailing spaces.
        Comparison<string> ci = (a, b) => string.Compare(a.TrimEnd(' '), b.TrimEnd(' '), StringComparison.OrdinalIgnoreCase);
        c.CreateCollation("NOCASE", ci);
        c.CreateCollation("DATABASE_DEFAULT", ci);   // COLLATE DATABASE_DEFAULT: the database's own collation
        // GETDATE() is read once per statement, as in SQL Server
        c.CreateFunction("getdate", () => s.StatementTime ??= SqlType.FormatDateTime(DateTime.Now), false);
        // GETUTCDATE and SYSDATETIME are read again on every call in this stub, while SQL Server,
        // like GETDATE above, evaluates them once per query.
        c.CreateFunction("getutcdate", () => SqlType.FormatDateTime(DateTime.UtcNow), false);
        c.CreateFunction("sysdatetime", () => SqlType.FormatDateTime(DateTime.Now), false);
        c.CreateFunction("newid", () => Guid.NewGuid().ToString("D").ToUpperInvariant(), false);
        c.CreateFunction("tds_nextid", (string table) => s.NextIdentity(table), false);
        c.CreateFunction("tds_nextts", () =>
        {
            var b = BitConverter.GetBytes(s.Db.NextTimestamp());
            Array.Reverse(b);
            return b;
        }, false);
        c.CreateFunction("like", (string pattern, string value) => Like(pattern, value, null), true);
        c.CreateFunction("like", (string pattern, string value, string escape) => Like(pattern, value, escape), true);
        c.CreateFunction("tds_store", (object v, string type) => IsNull(v) ? null : TypeOf(type).ToStorage(v), true);
        c.CreateFunction("ident_current", (string table) => s.FindTable(Sql.BaseName(table))?.IdentCurrent, false);
        c.CreateFunction("len", (object v) => IsNull(v) ? (long?)null : Text(v).TrimEnd(' ').Length, true);
        // This stub counts 2 bytes per character for every string and 8 bytes for every other
        // non-binary value, while SQL Server counts 1 byte per character for varchar and uses the
        // type's own size for numbers, such as 4 for int.
        c.CreateFunction("datalength", (object v) => IsNull(v) ? (long?)null : v is byte[] b ? b.Length : v is string str ? str.Length * 2 : 8, true);
        c.CreateFunction("charindex", (object find, object str) => CharIndex(find, str, 1), true);
        c.CreateFunction("charindex", (object find, object str, object start) => CharIndex(find, str, IsNull(start) ? 1 : Convert.ToInt64(start)), true);
        c.CreateFunction("tsql_left", (object v, object n) => IsNull(v) || IsNull(n) ? null : Left(Text(v), Convert.ToInt32(n)), true);
        c.CreateFunction("tsql_right", (object v, object n) =>
        {
            if (IsNull(v) || IsNull(n)) return null;
            string t = Text(v); int k = Math.Clamp(Convert.ToInt32(n), 0, t.Length);
            return t[(t.Length - k)..];
        }, true);
        c.CreateFunction("tsql_replace", (object v, object find, object repl) =>
            IsNull(v) || IsNull(find) || IsNull(repl) ? null
            : Text(find).Length == 0 ? Text(v) : Text(v).Replace(Text(find), Text(repl), StringComparison.OrdinalIgnoreCase), true);
        // A negative count gives an empty string here for REPLICATE and for SPACE below, while SQL
        // Server returns NULL for both.
        c.CreateFunction("replicate", (object v, object n) => IsNull(v) || IsNull(n) ? null : string.Concat(Enumerable.Repeat(Text(v), Math.Max(0, Convert.ToInt32(n)))), true);
        c.CreateFunction("space", (object n) => IsNull(n) ? null : new string(' ', Math.Max(0, Convert.ToInt32(n))), true);
        c.CreateFunction("isnumeric", (object v) => IsNull(v) ? 0L : v is long or double ? 1L
            : double.TryParse(Text(v), NumberStyles.Any, CultureInfo.InvariantCulture, out _) ? 1L : 0L, true);
        c.CreateFunction("tsql_cast", (object v, string type, string from) => Cast(v, type, from, 0), true);
        c.CreateFunction("tsql_convert", (object v, string type, string from, object style) => Cast(v, type, from, IsNull(style) ? 0 : Convert.ToInt32(style)), true);
        c.CreateFunction("tsql_try_cast", (object v, string type, string from) =>
        {
            try { return Cast(v, type, from, 0); } catch (TdsError) { return null; }
        }, true);
        c.CreateFunction("dateadd", (string part, object n, object d) =>
            IsNull(n) || IsNull(d) ? null : SqlType.FormatDateTime(DateAdd(part, Convert.ToDouble(n, CultureInfo.InvariantCulture), Date(d))), true);
        c.CreateFunction("datediff", (string part, object a, object b) => IsNull(a) || IsNull(b) ? (long?)null : DateDiff(part, Date(a), Date(b)), true);
        c.CreateFunction("datepart", (string part, object d) => IsNull(d) ? (long?)null : DatePart(part, Date(d)), true);
        c.CreateFunction("year", (object d) => IsNull(d) ? (long?)null : Date(d).Year, true);
        c.CreateFunction("month", (object d) => IsNull(d) ? (long?)null : Date(d).Month, true);
        c.CreateFunction("day", (object d) => IsNull(d) ? (long?)null : Date(d).Day, true);
        c.CreateFunction("xml_value", (object xml, string path, string type) => XmlValue(xml, path, type), true);
        c.CreateFunction("serverproperty", (string name) => ServerProperty(name), true);
        c.CreateFunction("db_name", () => s.Db.Name, false);
        // Database ids here come from the name's hash, which .NET randomizes per process, so they
        // change between runs; SQL Server keeps a fixed id for each database, with master as 1.
        c.CreateFunction("db_id", (string name) => s.Server.DatabaseExists(name) ? (long?)Math.Abs(name.ToLowerInvariant().GetHashCode() % 30000) + 5 : null, false);
        c.CreateFunction("object_id", (string name) => ObjectId(s, name), false);
        // The type argument is ignored in this stub, while SQL Server returns NULL when the object
        // is not of that type.
        c.CreateFunction("object_id", (string name, string type) => ObjectId(s, name), false);
        // This always gives sa here, while SQL Server returns the current login's name.
        c.CreateFunction("suser_sname", () => "sa", true);
    }

    static readonly System.Collections.Concurrent.ConcurrentDictionary<(string, string), System.Text.RegularExpressions.Regex> LikePatterns = new();

    /// <summary>T-SQL LIKE: % _ [abc] [a-z] [^a], case-insensitive as the CI collation.</summary>
    static long? Like(string pattern, string value, string escape)
    {
        if (pattern == null || value == null) return null;
        var regex = LikePatterns.GetOrAdd((pattern, escape), key =>
        {
            var sb = new System.Text.StringBuilder("^");
            string p = key.Item1;
            for (int i = 0; i < p.Length; i++)
            {
                char ch = p[i];
                if (key.Item2 != null && key.Item2.Length > 0 && ch == key.Item2[0] && i + 1 < p.Length) sb.Append(System.Text.RegularExpressions.Regex.Escape(p[++i].ToString()));
                else if (ch == '%') sb.Append(".*");
                else if (ch == '_') sb.Append('.');
                else if (ch == '[' && p.IndexOf(']', i + 1) is int close and > 0)
                {
                    string set = p[(i + 1)..close];
                    sb.Append('[').Append(set.StartsWith('^') ? "^" + set[1..].Replace("\\", "\\\\") : set.Replace("\\", "\\\\")).Append(']');
                    i = close;
                }
                else sb.Append(System.Text.RegularExpressions.Regex.Escape(ch.ToString()));
            }
            return new System.Text.RegularExpressions.Regex(sb.Append('$').ToString(),
                System.Text.RegularExpressions.RegexOptions.IgnoreCase | System.Text.RegularExpressions.RegexOptions.Singleline | System.Text.RegularExpressions.RegexOptions.CultureInvariant);
        });
        return regex.IsMatch(value) ? 1 : 0;
    }

    static long? CharIndex(object find, object str, long start)
    {
        if (IsNull(find) || IsNull(str)) return null;
        string f = Text(find), t = Text(str);
        int from = (int)Math.Max(0, start - 1);
        if (from > t.Length) return 0;
        return t.IndexOf(f, from, StringComparison.OrdinalIgnoreCase) + 1;
    }

    static string Left(string t, int n) => t[..Math.Clamp(n, 0, t.Length)];

    static long? ObjectId(Session s, string name)
    {
        if (name == null) return null;
        string n = Sql.BaseName(name);
        string schema = n.StartsWith('#') ? "temp" : "main";
        var id = Database.Scalar(s.Conn, $"SELECT rowid FROM {schema}.sqlite_master WHERE type IN ('table', 'view') AND name = $n COLLATE NOCASE", ("$n", n));
        return id is long l ? (schema == "temp" ? -l : l) : null;
    }

    /// <summary>
    /// These are fixed values in this stub, not read from a running instance; an unknown property
    /// name gives NULL, as in SQL Server.
    /// </summary>
    static object ServerProperty(string name) => name?.ToLowerInvariant() switch
    {
        "collation" => "SQL_Latin1_General_CP1_CI_AS",
        "productversion" => "16.0.1000.6",
        "productlevel" => "RTM",
        "edition" => "Developer Edition (64-bit)",
        "engineedition" => 3L,
        "servername" or "machinename" => Environment.MachineName,
        "isfulltextinstalled" or "isclustered" or "isintegratedsecurityonly" => 0L,
        _ => null,
    };

    /// <summary>CAST/CONVERT to a SQL Server type; returns the stored form of the result.</summary>
    public static object Cast(object v, string type, string from, int style)
    {
        if (IsNull(v)) return null;
        var target = SqlType.Parse(type);
        var source = string.IsNullOrEmpty(from) ? null : SqlType.Parse(from);
        if (target.IsString)
        {
            string text;
            if (source?.IsDate == true && v is string ds)
            {
                var dt = SqlType.ParseDateTime(ds);
                text = style switch
                {
                    1 => dt.ToString("MM/dd/yy", CultureInfo.InvariantCulture), 101 => dt.ToString("MM/dd/yyyy", CultureInfo.InvariantCulture),
                    3 => dt.ToString("dd/MM/yy", CultureInfo.InvariantCulture), 103 => dt.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture),
                    104 => dt.ToString("dd.MM.yyyy", CultureInfo.InvariantCulture), 111 => dt.ToString("yyyy/MM/dd", CultureInfo.InvariantCulture),
                    112 => dt.ToString("yyyyMMdd", CultureInfo.InvariantCulture), 108 => dt.ToString("HH:mm:ss", CultureInfo.InvariantCulture),
                    23 => dt.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture), 120 => dt.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture),
                    121 => dt.ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture),
                    126 => dt.ToString("yyyy-MM-ddTHH:mm:ss.fff", CultureInfo.InvariantCulture),
                    _ => source.Kind == SqlKind.Date ? dt.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture)
                        : dt.ToString("MMM ", CultureInfo.InvariantCulture) + dt.Day.ToString(CultureInfo.InvariantCulture).PadLeft(2)
                          + dt.ToString(" yyyy ", CultureInfo.InvariantCulture) + dt.ToString("h:mmtt", CultureInfo.InvariantCulture).PadLeft(7),
                };
            }
            else if (source?.Kind == SqlKind.Bit && v is long bl) text = bl != 0 ? "1" : "0";
            else text = SqlType.ToText(v, source);
            return target.ToStorage(text);
        }
        if (target.IsInteger && v is string str && str.Contains('.') && double.TryParse(str, NumberStyles.Float, CultureInfo.InvariantCulture, out _))
            throw new TdsError(245, $"Conversion failed when converting the varchar value '{str}' to data type {target}.");
        if (target.IsDate && v is string s && style is 103 or 3 && DateTime.TryParseExact(s, new[] { "dd/MM/yyyy", "dd/MM/yy" }, CultureInfo.InvariantCulture, DateTimeStyles.None, out var d))
            return target.ToStorage(d);
        if (target.IsDate && v is string s112 && style == 112 && DateTime.TryParseExact(s112, "yyyyMMdd", CultureInfo.InvariantCulture, DateTimeStyles.None, out var d2))
            return target.ToStorage(d2);
        return target.ToStorage(v);
    }

    static string Part(string part) => part.ToLowerInvariant() switch
    {
        "yy" or "yyyy" or "year" => "year", "qq" or "q" or "quarter" => "quarter", "mm" or "m" or "month" => "month",
        "dy" or "y" or "dayofyear" => "dayofyear", "dd" or "d" or "day" => "day", "wk" or "ww" or "week" => "week",
        "dw" or "w" or "weekday" => "weekday", "hh" or "hour" => "hour", "mi" or "n" or "minute" => "minute",
        "ss" or "s" or "second" => "second", "ms" or "millisecond" => "millisecond",
        _ => throw new TdsError(155, $"'{part}' is not a recognized datepart option."),
    };

    static DateTime DateAdd(string part, double n, DateTime d) => Part(part) switch
    {
        "year" => d.AddYears((int)n), "quarter" => d.AddMonths(3 * (int)n), "month" => d.AddMonths((int)n),
        "dayofyear" or "day" or "weekday" => d.AddDays((int)n), "week" => d.AddDays(7 * (int)n),
        "hour" => d.AddHours((int)n), "minute" => d.AddMinutes((int)n), "second" => d.AddSeconds((int)n),
        _ => d.AddMilliseconds((int)n),
    };

    static long DateDiff(string part, DateTime a, DateTime b)
    {
        static long Floor(DateTime d, long unit) => (long)Math.Floor(d.Ticks / (double)unit);
        return Part(part) switch
        {
            "year" => b.Year - a.Year,
            "quarter" => (b.Year - a.Year) * 4 + (b.Month - 1) / 3 - (a.Month - 1) / 3,
            "month" => (b.Year - a.Year) * 12 + b.Month - a.Month,
            "dayofyear" or "day" or "weekday" => (b.Date - a.Date).Days,
            "week" => ((b.Date - a.Date).Days + (int)a.DayOfWeek - (int)b.DayOfWeek) / 7,
            "hour" => Floor(b, TimeSpan.TicksPerHour) - Floor(a, TimeSpan.TicksPerHour),
            "minute" => Floor(b, TimeSpan.TicksPerMinute) - Floor(a, TimeSpan.TicksPerMinute),
            "second" => Floor(b, TimeSpan.TicksPerSecond) - Floor(a, TimeSpan.TicksPerSecond),
            _ => Floor(b, TimeSpan.TicksPerMillisecond) - Floor(a, TimeSpan.TicksPerMillisecond),
        };
    }

    /// <summary>
    /// Weekday is always counted with Sunday as 1, and weeks always start on Sunday, as under SQL
    /// Server's default SET DATEFIRST 7; SQL Server follows SET DATEFIRST, which this stub does not
    /// read.
    /// </summary>
    static long DatePart(string part, DateTime d) => Part(part) switch
    {
        "year" => d.Year, "quarter" => (d.Month - 1) / 3 + 1, "month" => d.Month, "dayofyear" => d.DayOfYear, "day" => d.Day,
        "week" => (d.DayOfYear + (int)new DateTime(d.Year, 1, 1).DayOfWeek - 1) / 7 + 1, "weekday" => (int)d.DayOfWeek + 1,
        "hour" => d.Hour, "minute" => d.Minute, "second" => d.Second, _ => d.Millisecond,
    };

    /// <summary>xml.value('xpath', 'type') on XML stored as text: the first node the path selects.</summary>
    static object XmlValue(object xml, string path, string type)
    {
        // This takes the first node the path selects, while SQL Server refuses a path that is not
        // known to select a single node, such as '/a' without '[1]'.
        if (IsNull(xml)) return null;
        XDocument doc;
        try { doc = XDocument.Parse(Text(xml)); }
        catch (System.Xml.XmlException e) { throw new TdsError(9400, "XML parsing: " + e.Message); }
        object result = doc.XPathEvaluate(path);
        string value = result switch
        {
            IEnumerable<object> nodes => nodes.FirstOrDefault() switch
            {
                XElement e => e.Value, XAttribute a => a.Value, XText t => t.Value, null => null, var o => o.ToString(),
            },
            bool b => b ? "true" : "false",
            double dd => dd.ToString(CultureInfo.InvariantCulture),
            var o => o?.ToString(),
        };
        if (value == null) return null;
        var target = SqlType.Parse(type);
        if (target.Kind == SqlKind.Bit) return value.Trim().ToLowerInvariant() is "true" or "1" ? 1L : 0L;
        return Cast(value, type, null, 0);
    }

    /// <summary>INFORMATION_SCHEMA.TABLES/COLUMNS, sys.tables/objects/columns and sysobjects over SQLite's catalog.</summary>
    public static void CreateSystemViews(SqliteConnection c, string dbName)
    {
        string own = "name NOT LIKE 'sqlite%' AND name NOT LIKE '\\_\\_tds%' ESCAPE '\\'";
        string db = Sql.Literal(dbName);
        var views = new Dictionary<string, string>
        {
            ["INFORMATION_SCHEMA.TABLES"] = $"SELECT {db} AS TABLE_CATALOG, 'dbo' AS TABLE_SCHEMA, name COLLATE NOCASE AS TABLE_NAME, " +
                $"CASE type WHEN 'table' THEN 'BASE TABLE' ELSE 'VIEW' END AS TABLE_TYPE FROM main.sqlite_master WHERE type IN ('table', 'view') AND {own}",
            ["INFORMATION_SCHEMA.COLUMNS"] = $"SELECT {db} AS TABLE_CATALOG, 'dbo' AS TABLE_SCHEMA, tbl COLLATE NOCASE AS TABLE_NAME, col COLLATE NOCASE AS COLUMN_NAME, " +
                "ord + 1 AS ORDINAL_POSITION, CASE nullable WHEN 1 THEN 'YES' ELSE 'NO' END AS IS_NULLABLE, " +
                "CASE WHEN instr(type, '(') > 0 THEN substr(type, 1, instr(type, '(') - 1) ELSE type END COLLATE NOCASE AS DATA_TYPE FROM main.__tds_columns",
            ["sys.tables"] = $"SELECT name COLLATE NOCASE AS name, rowid AS object_id, 'U' AS type, 1 AS schema_id FROM main.sqlite_master WHERE type = 'table' AND {own}",
            ["sys.views"] = $"SELECT name COLLATE NOCASE AS name, rowid AS object_id, 'V' AS type, 1 AS schema_id FROM main.sqlite_master WHERE type = 'view' AND {own}",
            ["sys.objects"] = $"SELECT name COLLATE NOCASE AS name, rowid AS object_id, CASE type WHEN 'table' THEN 'U' ELSE 'V' END AS type, 1 AS schema_id " +
                $"FROM main.sqlite_master WHERE type IN ('table', 'view') AND {own}",
            ["sysobjects"] = $"SELECT name COLLATE NOCASE AS name, rowid AS id, CASE type WHEN 'table' THEN 'U' ELSE 'V' END AS xtype, " +
                $"CASE type WHEN 'table' THEN 'U' ELSE 'V' END AS type FROM main.sqlite_master WHERE type IN ('table', 'view') AND {own}",
            ["sys.columns"] = "SELECT m.rowid AS object_id, c.col COLLATE NOCASE AS name, c.ord + 1 AS column_id FROM main.__tds_columns c JOIN main.sqlite_master m ON m.name = c.tbl",
        };
        foreach (var (name, body) in views)
            Database.Exec(c, $"CREATE TEMP VIEW IF NOT EXISTS {Sql.Quote(name)} AS {body}");
    }
}
