// Stand-in for Microsoft SQL Server, for this project's tests and example.
// A database is one SQLite file. The declared SQL Server types of its tables' and views' columns are kept
// in the table __tds_columns inside that file, so results can be sent back with SQL Server's types.
using Microsoft.Data.Sqlite;

namespace SqlServerStandIn;

sealed class ColumnInfo
{
    public string Name;
    public SqlType Type;          // null: not known (a computed view column whose type could not be inferred)
    public bool Nullable = true;
    public bool IsIdentity;
}

sealed class TableInfo
{
    public string Name;
    public bool IsView, IsTemp;
    public List<ColumnInfo> Columns = new();
    public long IdentitySeed = 1, IdentityIncrement = 1;
    public long? IdentityCurrent;      // last identity value handed out; null: none yet

    public ColumnInfo Find(string column) => Columns.Find(c => c.Name.Equals(column, StringComparison.OrdinalIgnoreCase));
    public ColumnInfo Identity => Columns.Find(c => c.IsIdentity);
    public ColumnInfo Timestamp => Columns.Find(c => c.Type?.Kind == SqlKind.Timestamp);

    /// <summary>IDENT_CURRENT: the last value handed out, or the seed when none was.</summary>
    public long IdentCurrent => IdentityCurrent ?? IdentitySeed;

    public long NextIdentity()
    {
        lock (this)
        {
            IdentityCurrent = IdentityCurrent.HasValue ? IdentityCurrent.Value + IdentityIncrement : IdentitySeed;
            return IdentityCurrent.Value;
        }
    }
}

sealed class Database
{
    public string Name { get; }
    public string FilePath { get; }
    public readonly Dictionary<string, TableInfo> Tables = new(StringComparer.OrdinalIgnoreCase);
    long _timestamp;
    bool _loaded;

    public Database(string name, string path) { Name = name; FilePath = path; }

    public string ConnectionString => new SqliteConnectionStringBuilder
    {
        DataSource = FilePath, Pooling = false, DefaultTimeout = 20,   // below SqlClient's 30 s command timeout
    }.ToString();

    public long NextTimestamp() => Interlocked.Increment(ref _timestamp);

    /// <summary>Reads the metadata once, on the first connection to the file.</summary>
    public void Load(SqliteConnection c)
    {
        lock (this)
        {
            if (_loaded) return;
            Exec(c, "PRAGMA journal_mode=WAL");
            Exec(c, "CREATE TABLE IF NOT EXISTS __tds_columns (tbl TEXT COLLATE NOCASE, col TEXT, ord INT, type TEXT, nullable INT, identity INT, seed INT, incr INT)");
            var views = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            using (var r = Query(c, "SELECT name FROM sqlite_master WHERE type = 'view'"))
                while (r.Read()) views.Add(r.GetString(0));
            using (var r = Query(c, "SELECT tbl, col, type, nullable, identity, seed, incr FROM __tds_columns ORDER BY tbl, ord"))
                while (r.Read())
                {
                    string tbl = r.GetString(0);
                    if (!Tables.TryGetValue(tbl, out var t)) Tables[tbl] = t = new TableInfo { Name = tbl, IsView = views.Contains(tbl) };
                    var col = new ColumnInfo
                    {
                        Name = r.GetString(1), Type = r.IsDBNull(2) ? null : SqlType.Parse(r.GetString(2)),
                        Nullable = r.GetInt64(3) != 0, IsIdentity = r.GetInt64(4) != 0,
                    };
                    if (col.IsIdentity) { t.IdentitySeed = r.GetInt64(5); t.IdentityIncrement = r.GetInt64(6); }
                    t.Columns.Add(col);
                }
            foreach (var t in Tables.Values.Where(t => !t.IsView))
            {
                if (t.Identity is { } id)
                {
                    // On first load, the last identity value is taken from the largest value still
                    // in the table. After the highest rows were deleted, the next value here
                    // repeats a deleted one, whereas SQL Server keeps its counter and never hands
                    // such values out again.
                    var max = Scalar(c, $"SELECT max({Sql.Quote(id.Name)}) FROM {Sql.Quote(t.Name)}");
                    if (max is long m) t.IdentityCurrent = m;
                }
                if (t.Timestamp is { } ts && Scalar(c, $"SELECT max({Sql.Quote(ts.Name)}) FROM {Sql.Quote(t.Name)}") is byte[] b)
                    _timestamp = Math.Max(_timestamp, b.Aggregate(0L, (acc, x) => (acc << 8) | x));
            }
            _loaded = true;
        }
    }

    /// <summary>Records a table's or view's columns, in memory and in __tds_columns.</summary>
    public void Register(SqliteConnection c, TableInfo t)
    {
        Exec(c, "DELETE FROM __tds_columns WHERE tbl = $t", ("$t", t.Name));
        var args = new List<(string, object)> { ("$t", t.Name), ("$s", t.IdentitySeed), ("$inc", t.IdentityIncrement) };
        var rows = new List<string>();
        for (int i = 0; i < t.Columns.Count; i++)
        {
            var col = t.Columns[i];
            rows.Add($"($t, $c{i}, {i}, $ty{i}, {(col.Nullable ? 1 : 0)}, {(col.IsIdentity ? 1 : 0)}, $s, $inc)");
            args.Add(("$c" + i, col.Name));
            args.Add(("$ty" + i, col.Type?.ToString()));
        }
        if (rows.Count > 0) Exec(c, "INSERT INTO __tds_columns VALUES " + string.Join(", ", rows), args.ToArray());
        lock (this) Tables[t.Name] = t;
    }

    public void Unregister(SqliteConnection c, string name)
    {
        Exec(c, "DELETE FROM __tds_columns WHERE tbl = $t", ("$t", name));
        lock (this) Tables.Remove(name);
    }

    public TableInfo Find(string name) { lock (this) return Tables.GetValueOrDefault(name); }

    public static void Exec(SqliteConnection c, string sql, params (string, object)[] args)
    {
        using var cmd = Command(c, sql, args);
        cmd.ExecuteNonQuery();
    }

    public static object Scalar(SqliteConnection c, string sql, params (string, object)[] args)
    {
        using var cmd = Command(c, sql, args);
        var v = cmd.ExecuteScalar();
        return v is DBNull ? null : v;
    }

    static SqliteDataReader Query(SqliteConnection c, string sql) => Command(c, sql).ExecuteReader();

    static SqliteCommand Command(SqliteConnection c, string sql, params (string, object)[] args)
    {
        var cmd = c.CreateCommand();
        cmd.CommandText = sql;
        foreach (var (n, v) in args) cmd.Parameters.AddWithValue(n, v ?? DBNull.Value);
        return cmd;
    }
}
