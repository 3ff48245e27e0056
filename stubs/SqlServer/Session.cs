// Stand-in for Microsoft SQL Server, for this project's tests and example.
// One client connection: the TDS conversation (pre-login, login, batches, RPCs, transaction-manager
// requests, bulk loads) and the session state that SQL Server keeps per connection (#temp tables,
// SET options, the open transaction, identity values), on one SQLite connection.
using System.Net.Sockets;
using Microsoft.Data.Sqlite;

namespace SqlServerStandIn;

sealed class Session : IDisposable
{
    readonly TdsServer _server;
    readonly TcpClient _client;
    TdsConnection _tds;
    string _loginDatabase;
    long _transactionId;

    public int Spid { get; }
    public TdsServer Server => _server;
    public Database Db { get; private set; }
    public SqliteConnection Conn { get; private set; }

    // session state
    public readonly Dictionary<string, TableInfo> TempTables = new(StringComparer.OrdinalIgnoreCase);
    public bool NoCount, FmtOnly;
    public string IdentityInsertTable;
    public long? Identity, ScopeIdentity;
    public long RowCount;
    public string StatementTime;     // GETDATE() of the running statement
    public int TranCount;
    public (TableInfo Table, List<ColumnInfo> Columns)? PendingBulk;

    public Session(TdsServer server, TcpClient client, int spid) { _server = server; _client = client; Spid = spid; }

    public void Run()
    {
        try
        {
            _tds = new TdsConnection(_client.GetStream());
            while (true)
            {
                var msg = _tds.ReadMessage();
                if (msg == null) return;
                var (type, status, data) = msg.Value;
                var w = new TdsWriter();
                switch (type)
                {
                    case Tds.PreLogin: PreLogin(w); break;
                    case Tds.Login7: Login(data, w); break;
                    case Tds.Attention: w.Done(Tds.Done, Tds.DoneAttention, 0, 0); break;
                    case Tds.SqlBatch: case Tds.Rpc: case Tds.TransactionManager: case Tds.BulkLoad:
                        if ((status & 0x08) != 0 || (status & 0x10) != 0)
                        {
                            Reset((status & 0x08) != 0);
                            w.EnvChangeBytes(18, null, null);
                        }
                        Request(type, data, w);
                        break;
                    default: return;
                }
                _tds.WriteMessage(Tds.Reply, w.ToArray());
                if (type == Tds.Login7) _tds.PacketSize = _negotiatedPacketSize;
            }
        }
        catch (Exception) { }   // the client went away, or the server is stopping
    }

    int _negotiatedPacketSize = 4096;

    void PreLogin(TdsWriter w)
    {
        // options: VERSION, ENCRYPTION (2 = not supported), INSTOPT, THREADID, MARS; then the data
        var options = new (byte Token, byte[] Data)[]
        {
            (0, new byte[] { 16, 0, 0x07, 0xD0, 0, 0 }), (1, new byte[] { 2 }), (2, new byte[] { 0 }),
            (3, Array.Empty<byte>()), (4, new byte[] { 0 }),
        };
        int offset = options.Length * 5 + 1;
        foreach (var (token, bytes) in options)
        {
            w.Byte(token); w.Byte((byte)(offset >> 8)); w.Byte((byte)offset); w.Byte(0); w.Byte((byte)bytes.Length);
            offset += bytes.Length;
        }
        w.Byte(0xFF);
        foreach (var (_, bytes) in options) w.Bytes(bytes);
    }

    void Login(byte[] data, TdsWriter w)
    {
        // Login reads only the packet size and the database name; the user name and password are
        // not checked, while SQL Server authenticates the login.
        var r = new TdsReader(data, 8);
        int packetSize = r.Int();
        r.Pos = 68;
        int ib = r.UShort(), cch = r.UShort();
        r.Pos = ib;
        // With no database named, master is used, while SQL Server would use the login's default
        // database.
        string database = cch > 0 ? r.Unicode(cch) : "master";
        _negotiatedPacketSize = packetSize is >= 512 and <= 32767 ? packetSize : 4096;
        try
        {
            OpenDatabase(database);
        }
        catch (TdsError e)
        {
            w.Message(true, e.Number, 1, e.Class, e.Message, "");
            w.Done(Tds.Done, Tds.DoneError, 0, 0);
            return;
        }
        _loginDatabase = Db.Name;
        w.EnvChange(1, Db.Name, "master");
        w.EnvChangeBytes(7, Tds.Collation, null);
        w.EnvChange(4, _negotiatedPacketSize.ToString(), "4096");
        w.LoginAck();
        w.Done(Tds.Done, 0, 0, 0);
    }

    /// <summary>Opens (and creates when missing) the SQLite file of a database as this session's connection.</summary>
    public void OpenDatabase(string name)
    {
        // A database that does not exist is created here, while SQL Server refuses the login with
        // error 4060.
        var db = _server.GetDatabase(name, true);
        var conn = new SqliteConnection(db.ConnectionString);
        conn.Open();
        Database.Exec(conn, "PRAGMA synchronous=OFF");
        Conn?.Dispose();
        Conn = conn;
        Db = db;
        TempTables.Clear();
        Functions.Register(this);
        db.Load(conn);
        Functions.CreateSystemViews(conn, db.Name);
    }

    /// <summary>While a request runs, an Attention packet from the client (a cancel or a command timeout)
    /// interrupts SQLite; the Attention itself is answered after the reply.</summary>
    void WatchForAttention(object state)
    {
        try
        {
            if (_client.Available < 8) return;
            var head = new byte[1];
            if (_client.Client.Receive(head, SocketFlags.Peek) == 1 && head[0] == Tds.Attention)
                SQLitePCL.raw.sqlite3_interrupt(Conn.Handle);
        }
        catch (Exception) { }
    }

    void Request(byte type, byte[] data, TdsWriter w)
    {
        var r = new TdsReader(data);
        using var watch = new Timer(WatchForAttention, null, 250, 250);
        try
        {
            switch (type)
            {
                case Tds.SqlBatch:
                    r.SkipAllHeaders();
                    ScopeIdentity = null;
                    new Executor(this, w, false).RunBatch(r.Unicode((data.Length - r.Pos) / 2), new());
                    return;
                case Tds.Rpc: Rpc(r, w); return;
                case Tds.TransactionManager: TransactionRequest(r, w); return;
                case Tds.BulkLoad: BulkLoad(r, w); return;
            }
        }
        catch (Exception e) when (e is not IOException)
        {
            var err = e as TdsError ?? new TdsError(50000, "Internal error of the SQL Server stand-in: " + e);
            w.Message(true, err.Number, 1, err.Class, err.Message, "");
            w.Done(Tds.Done, Tds.DoneError, 0, 0);
        }
    }

    void Rpc(TdsReader r, TdsWriter w)
    {
        r.SkipAllHeaders();
        while (!r.AtEnd)
        {
            int nameLength = r.UShort();
            string proc = nameLength == 0xFFFF ? (r.UShort() == 10 ? "sp_executesql" : "procedure id") : r.Unicode(nameLength);
            r.UShort();
            var args = new List<(string Name, SqlType Type, object Value, bool Default)>();
            while (!r.AtEnd && r.Peek() is not (0xFF or 0x80))
            {
                string name = r.BVarChar();
                bool isDefault = (r.Byte() & 0x02) != 0; // fDefaultValue: sent without a value
                var ti = r.ReadTypeInfo();
                args.Add((name, ti.SqlType, r.ReadValue(ti), isDefault));
            }
            if (!r.AtEnd) r.Byte();
            ScopeIdentity = null;
            var exec = new Executor(this, w, true);
            if (!proc.Equals("sp_executesql", StringComparison.OrdinalIgnoreCase) && !proc.EndsWith(".sp_executesql", StringComparison.OrdinalIgnoreCase))
            {
                exec.Fail(new TdsError(2812, $"Could not find stored procedure '{proc}'. The SQL Server stand-in runs only sp_executesql."));
                exec.Finish();
                continue;
            }
            // sp_executesql's parameters have no defaults, so one sent without a value is refused.
            var missing = args.Skip(2).FirstOrDefault(a => a.Default);
            if (missing.Name != null)
            {
                exec.Fail(new TdsError(8178, $"The parameterized query '({args[1].Value}){args[0].Value}' expects the parameter '{missing.Name}', which was not supplied."));
                exec.Finish();
                continue;
            }
            var vars = new Dictionary<string, Variable>(StringComparer.OrdinalIgnoreCase);
            foreach (var (name, t, value, _) in args.Skip(2))
                vars[name] = new Variable(t, t.ToStorage(value is string s && t.Kind == SqlKind.Xml ? s.TrimStart('\uFEFF') : value));
            // SET options changed inside sp_executesql end with it, as for a stored procedure.
            var (noCount, fmtOnly, identityInsert) = (NoCount, FmtOnly, IdentityInsertTable);
            exec.RunBatch(args.Count > 0 ? args[0].Value as string ?? "" : "", vars);
            (NoCount, FmtOnly, IdentityInsertTable) = (noCount, fmtOnly, identityInsert);
        }
    }

    // ------------------------------------------------------------------ transactions

    bool SqliteInTransaction => SQLitePCL.raw.sqlite3_get_autocommit(Conn.Handle) == 0;

    byte[] Descriptor => BitConverter.GetBytes(_transactionId);

    /// <summary>BEGIN TRANSACTION; returns true when a new transaction started (so an ENVCHANGE is due).</summary>
    public bool Begin(TdsWriter w)
    {
        if (TranCount++ > 0) return false;
        if (!SqliteInTransaction) Database.Exec(Conn, "BEGIN IMMEDIATE");
        _transactionId++;
        w.EnvChangeBytes(8, Descriptor, null);
        return true;
    }

    public void Commit(TdsWriter w, bool all = false)
    {
        if (TranCount == 0) throw new TdsError(3902, "The COMMIT TRANSACTION request has no corresponding BEGIN TRANSACTION.");
        TranCount = all ? 0 : TranCount - 1;
        if (TranCount > 0) return;
        _savepoints.Clear();
        if (SqliteInTransaction) Database.Exec(Conn, "COMMIT");
        w.EnvChangeBytes(9, null, Descriptor);
    }

    readonly HashSet<string> _savepoints = new(StringComparer.OrdinalIgnoreCase);

    public void Rollback(TdsWriter w, string savepoint = null)
    {
        // A name that is not a savepoint rolls back the whole transaction here; SQL Server does
        // that only for the outermost transaction's name and raises error 6401 for any other name.
        if (!string.IsNullOrEmpty(savepoint) && TranCount > 0 && _savepoints.Contains(savepoint))
        {
            Database.Exec(Conn, $"ROLLBACK TO {Sql.Quote(savepoint)}");
            return;
        }
        if (TranCount == 0) throw new TdsError(3903, "The ROLLBACK TRANSACTION request has no corresponding BEGIN TRANSACTION.");
        TranCount = 0;
        _savepoints.Clear();
        if (SqliteInTransaction) Database.Exec(Conn, "ROLLBACK");
        w?.EnvChangeBytes(10, null, Descriptor);
    }

    public void Save(string name)
    {
        if (TranCount == 0) throw new TdsError(628, "Cannot issue SAVE TRANSACTION when there is no active transaction.");
        Database.Exec(Conn, $"SAVEPOINT {Sql.Quote(name)}");
        _savepoints.Add(name);
    }

    void TransactionRequest(TdsReader r, TdsWriter w)
    {
        r.SkipAllHeaders();
        int request = r.UShort();
        switch (request)
        {
            case 5: r.Byte(); r.BVarChar(); Begin(w); break;
            case 7: case 8:
            {
                string name = r.BVarChar();
                int flags = r.Byte();
                if (request == 7) Commit(w, all: true); else Rollback(w, name);
                if ((flags & 1) != 0) { r.Byte(); r.BVarChar(); Begin(w); }
                break;
            }
            case 9: Save(r.BVarChar()); break;
            // Only begin, commit, rollback and save are served; requests for distributed
            // transactions, which SQL Server supports, end in this error.
            default: throw new TdsError(8509, $"The SQL Server stand-in does not support transaction manager request {request}.");
        }
        w.Done(Tds.Done, 0, 0, 0);
    }

    // ------------------------------------------------------------------ reset and bulk load

    /// <summary>sp_reset_connection: a pooled connection is handed to a new user.</summary>
    void Reset(bool transaction)
    {
        // This reset restores only the options below and drops temp tables; SQL Server's
        // sp_reset_connection also resets the other SET options, such as ANSI_NULLS and
        // LOCK_TIMEOUT, to their login values.
        if (transaction && TranCount > 0) Rollback(null);
        if (Db != null && !Db.Name.Equals(_loginDatabase, StringComparison.OrdinalIgnoreCase)) OpenDatabase(_loginDatabase);
        DropTempTables();
        NoCount = false; FmtOnly = false; IdentityInsertTable = null; Identity = null; PendingBulk = null;
    }

    void DropTempTables()
    {
        var names = new List<string>();
        using (var cmd = Conn.CreateCommand())
        {
            cmd.CommandText = "SELECT name FROM temp.sqlite_master WHERE type = 'table' AND name LIKE '#%'";
            using var rd = cmd.ExecuteReader();
            while (rd.Read()) names.Add(rd.GetString(0));
        }
        foreach (var n in names) Database.Exec(Conn, $"DROP TABLE temp.{Sql.Quote(n)}");
        TempTables.Clear();
    }

    void BulkLoad(TdsReader r, TdsWriter w)
    {
        if (PendingBulk is not { } target) throw new TdsError(4861, "Bulk load data arrived without an INSERT BULK statement.");
        PendingBulk = null;
        StatementTime = null;
        var infos = new List<TypeInfo>();
        long rows = 0;
        SqliteCommand insert = null;
        while (!r.AtEnd)
        {
            byte token = r.Byte();
            if (token == Tds.ColMetadata)
            {
                int count = r.UShort();
                if (count == 0xFFFF) count = 0;
                for (int i = 0; i < count; i++)
                {
                    r.Int(); r.UShort();
                    var ti = r.ReadTypeInfo();
                    if (ti.LongLen) { int parts = r.Byte(); for (int p = 0; p < parts; p++) r.UsVarChar(); }
                    r.BVarChar();
                    infos.Add(ti);
                }
                var cols = target.Columns;
                insert = Conn.CreateCommand();
                insert.CommandText = $"INSERT INTO {Sql.Quote(target.Table.Name)} ({string.Join(", ", cols.Select(c => Sql.Quote(c.Name)))}) " +
                    $"VALUES ({string.Join(", ", cols.Select((_, i) => "@p" + i))})";
            }
            else if (token == Tds.Row)
            {
                insert.Parameters.Clear();
                for (int i = 0; i < infos.Count; i++)
                {
                    object v = r.ReadValue(infos[i], inRow: true);
                    var col = i < target.Columns.Count ? target.Columns[i] : null;
                    if (col == null) continue;
                    insert.Parameters.AddWithValue("@p" + i, col.Type.ToStorage(v) ?? DBNull.Value);
                }
                Executor.Sqlite(() => insert.ExecuteNonQuery(), insert.CommandText);
                rows++;
            }
            else if (token is Tds.Done or Tds.DoneProc or Tds.DoneInProc) break;
            else throw new TdsError(4861, $"Unexpected token 0x{token:X2} in bulk load data.");
        }
        insert?.Dispose();
        w.Done(Tds.Done, Tds.DoneCount, 0, rows);
    }

    // ------------------------------------------------------------------ tables and identities

    /// <summary>A table or view by name: #temp tables of this session, else the database's.</summary>
    public TableInfo FindTable(string name)
    {
        if (name == null) return null;
        if (name.StartsWith('#')) return TempTables.GetValueOrDefault(name);
        return Db.Find(name);
    }

    public long NextIdentity(string table)
    {
        var t = FindTable(table) ?? throw new TdsError(208, $"Invalid object name '{table}'.");
        long id = t.NextIdentity();
        ScopeIdentity = id;
        Identity = id;
        return id;
    }

    public void Dispose()
    {
        try { _client.Close(); } catch (Exception) { }
        try { Conn?.Dispose(); } catch (Exception) { }
    }
}

/// <summary>A T-SQL variable or sp_executesql parameter: its declared type and its value in stored form.</summary>
sealed class Variable
{
    public SqlType Type;
    public object Value;
    public Variable(SqlType type, object value) { Type = type; Value = value; }
}
