// Stand-in for Microsoft SQL Server, for this project's tests and example.
// Runs one batch (or the statement of an sp_executesql call): parses it with ScriptDom, runs control
// flow, variables and SET options itself, and sends each other statement, translated, to SQLite. Results
// go back with SQL Server's column types; errors as ERROR tokens.
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;
using Microsoft.SqlServer.TransactSql.ScriptDom;

namespace SqlServerStandIn;

sealed class Executor
{
    enum Flow { Next, Return, Break, Continue }

    sealed class ResultSet
    {
        public List<ResultColumn> Columns = new();
        public List<object[]> Rows = new();   // values as sent (FromStorage form)
    }

    readonly Session _s;
    readonly TdsWriter _w;
    readonly bool _rpc;
    Dictionary<string, Variable> _vars = new(StringComparer.OrdinalIgnoreCase);
    IList<TSqlParserToken> _tokens;
    bool _error;

    public Executor(Session s, TdsWriter w, bool rpc) { _s = s; _w = w; _rpc = rpc; }

    public void RunBatch(string sql, Dictionary<string, Variable> vars)
    {
        _vars = vars;
        try
        {
            foreach (var st in Parse(sql))
                if (Exec(st) == Flow.Return) break;
        }
        catch (TdsError e) { Fail(e); }
        catch (SqliteException e) { Fail(Map(e, "")); }
        catch (Exception e) when (e is not IOException)
        {
            Fail(new TdsError(50000, "Internal error of the SQL Server stand-in: " + e));
        }
        Finish();
    }

    IEnumerable<TSqlStatement> Parse(string sql)
    {
        var fragment = new TSql160Parser(true).Parse(new StringReader(sql), out var errors);
        if (errors.Count > 0)
            throw new TdsError(102, $"Incorrect syntax near line {errors[0].Line}: {errors[0].Message}");
        _tokens = fragment.ScriptTokenStream;
        return ((TSqlScript)fragment).Batches.SelectMany(b => b.Statements).ToList();
    }

    public void Fail(TdsError e)
    {
        _w.Message(true, e.Number, 1, e.Class, e.Message, "");
        _error = true;
    }

    public void Finish()
    {
        if (_rpc)
        {
            _w.ReturnStatus(_error ? -6 : 0);
            _w.Done(Tds.DoneProc, _error ? Tds.DoneError : (ushort)0, 0, 0);
        }
        else _w.Done(Tds.Done, _error ? Tds.DoneError : (ushort)0, 0, 0);
    }

    void Done(ushort command, long count, bool counted = true)
    {
        ushort status = (ushort)(Tds.DoneMore | (counted && !_s.NoCount ? Tds.DoneCount : 0));
        _w.Done(_rpc ? Tds.DoneInProc : Tds.Done, status, command, counted ? count : 0);
    }

    Translator NewTranslator() => new(_s, _tokens, _vars);

    static TdsError Unsupported(string what) => new(40000, $"The SQL Server stand-in does not support {what}.");

    // ------------------------------------------------------------------ statements

    Flow Exec(TSqlStatement st)
    {
        switch (st)
        {
            case null: return Flow.Next;
            case SelectStatement s: ExecSelect(s); break;
            case InsertStatement s: ExecInsert(s); break;
            case UpdateStatement s: ExecUpdate(s); break;
            case DeleteStatement s: ExecDelete(s); break;
            case IfStatement s:
                return Exec(Test(s.Predicate, s.FirstTokenIndex + 1, s.ThenStatement.FirstTokenIndex - 1) ? s.ThenStatement : s.ElseStatement);
            case WhileStatement s:
                for (int guard = 0; Test(s.Predicate, s.FirstTokenIndex + 1, s.Statement.FirstTokenIndex - 1); guard++)
                {
                    // A WHILE loop running past a million iterations fails here with error 50000;
                    // SQL Server sets no such limit.
                    if (guard > 1_000_000) throw new TdsError(50000, "WHILE loop ran more than a million times in the SQL Server stand-in.");
                    var flow = Exec(s.Statement);
                    if (flow == Flow.Break) break;
                    if (flow == Flow.Return) return flow;
                }
                break;
            case BeginEndBlockStatement s:
                foreach (var inner in s.StatementList.Statements)
                {
                    var flow = Exec(inner);
                    if (flow != Flow.Next) return flow;
                }
                break;
            case TryCatchStatement s:
                try
                {
                    foreach (var inner in s.TryStatements.Statements) { var flow = Exec(inner); if (flow != Flow.Next) return flow; }
                }
                catch (TdsError)
                {
                    foreach (var inner in s.CatchStatements.Statements) { var flow = Exec(inner); if (flow != Flow.Next) return flow; }
                }
                break;
            case ReturnStatement: return Flow.Return;
            case BreakStatement: return Flow.Break;
            case ContinueStatement: return Flow.Continue;
            case DeclareVariableStatement s:
                foreach (var d in s.Declarations)
                {
                    var type = SqlType.FromReference(d.DataType);
                    _vars[d.VariableName.Value] = new Variable(type, d.Value == null ? null : type.ToStorage(Eval(d.Value)));
                }
                break;
            case SetVariableStatement s: SetVariable(s); break;
            case PredicateSetStatement s:
                if (s.Options.HasFlag(SetOptions.NoCount)) _s.NoCount = s.IsOn;
                if (s.Options.HasFlag(SetOptions.FmtOnly)) _s.FmtOnly = s.IsOn;
                break;
            case SetIdentityInsertStatement s:
                // Any named table is recorded here, even one with no identity column, which SQL
                // Server refuses with an error.
                _s.IdentityInsertTable = s.IsOn ? s.Table.BaseIdentifier.Value : null;
                break;
            // These SET options are accepted and have no effect here. In SQL Server, SET ROWCOUNT,
            // for example, stops a statement after that many rows, and SET TRANSACTION ISOLATION
            // LEVEL changes locking.
            case SetTransactionIsolationLevelStatement: case SetCommandStatement: case SetRowCountStatement:
            case SetStatisticsStatement: case SetErrorLevelStatement: case SetTextSizeStatement: case SetOffsetsStatement:
                break;
            case BeginTransactionStatement: _s.Begin(_w); break;
            case CommitTransactionStatement: _s.Commit(_w); break;
            case RollbackTransactionStatement s: _s.Rollback(_w, s.Name?.Value); break;
            case SaveTransactionStatement s: _s.Save(s.Name?.Value ?? ""); break;
            case CreateTableStatement s: ExecCreateTable(s); break;
            case CreateViewStatement s: ExecCreateView(s.SchemaObjectName, s.Columns, s.SelectStatement, false); break;
            case AlterViewStatement s: ExecCreateView(s.SchemaObjectName, s.Columns, s.SelectStatement, true); break;
            case CreateIndexStatement s: ExecCreateIndex(s); break;
            case DropTableStatement s: ExecDrop(s.Objects, s.IsIfExists, false); break;
            case DropViewStatement s: ExecDrop(s.Objects, s.IsIfExists, true); break;
            case AlterTableAddTableElementStatement s: ExecAlterAdd(s); break;
            case AlterTableConstraintModificationStatement: break;     // CHECK/NOCHECK CONSTRAINT: constraints are not kept
            case TruncateTableStatement s:
                // TRUNCATE here only deletes the rows and leaves the identity counter where it
                // was, while SQL Server resets it to the seed.
                Sqlite(() => Database.Exec(_s.Conn, $"DELETE FROM {Sql.Quote(s.TableName.BaseIdentifier.Value)}"), "TRUNCATE");
                break;
            case CreateDatabaseStatement s: ExecCreateDatabase(s.DatabaseName.Value); break;
            case UseStatement s:
                if (!_s.Server.DatabaseExists(s.DatabaseName.Value))
                    throw new TdsError(911, $"Database '{s.DatabaseName.Value}' does not exist. Make sure that the name is entered correctly.");
                string old = _s.Db.Name;
                _s.OpenDatabase(s.DatabaseName.Value);
                _w.EnvChange(1, _s.Db.Name, old);
                break;
            case BackupDatabaseStatement s: ExecBackup(s); break;
            case DbccStatement s: ExecDbcc(s); break;
            case ExecuteStatement s: ExecExecute(s); break;
            case InsertBulkStatement s: ExecInsertBulk(s); break;
            case PrintStatement s: _w.Message(false, 0, 1, 0, SqlType.ToText(Eval(s.Expression) ?? ""), ""); break;
            case RaiseErrorStatement s: RaiseError(s); break;
            case ThrowStatement s:
                throw new TdsError(s.ErrorNumber == null ? 50000 : Convert.ToInt32(Eval(s.ErrorNumber)), SqlType.ToText(Eval(s.Message) ?? ""));
            default:
                throw Unsupported($"the statement {st.GetType().Name.Replace("Statement", "")} ({Excerpt(st)})");
        }
        return Flow.Next;
    }

    string Excerpt(TSqlFragment f)
    {
        string text = f.ToText(_tokens);
        return text.Length > 60 ? text[..60] + "..." : text;
    }

    // ------------------------------------------------------------------ running SQLite text

    object ParameterValue(string name) => name.ToLowerInvariant() switch
    {
        "@__rowcount" => _s.RowCount,
        "@__identity" => _s.Identity,
        "@__scope_identity" => _s.ScopeIdentity,
        "@__trancount" => (long)_s.TranCount,
        _ => _vars.TryGetValue(name, out var v) ? v.Value : throw new TdsError(137, $"Must declare the scalar variable \"{name}\"."),
    };

    SqliteCommand Command(string sql, Translator tr)
    {
        var cmd = _s.Conn.CreateCommand();
        cmd.CommandText = sql;
        _s.StatementTime = null;
        if (tr != null)
            foreach (var name in tr.Parameters)
                cmd.Parameters.AddWithValue(name, ParameterValue(name) ?? DBNull.Value);
        return cmd;
    }

    int NonQuery(string sql, Translator tr)
    {
        using var cmd = Command(sql, tr);
        return Sqlite(() => cmd.ExecuteNonQuery(), sql);
    }

    object Scalar(string sql, Translator tr)
    {
        using var cmd = Command(sql, tr);
        var v = Sqlite(() => cmd.ExecuteScalar(), sql);
        return v is DBNull ? null : v;
    }

    /// <summary>Evaluates an expression; returns its stored form.</summary>
    object Eval(ScalarExpression e)
    {
        var tr = NewTranslator().Prepare(e);
        return Scalar("SELECT " + tr.Emit(e), tr);
    }

    /// <summary>Evaluates the predicate of IF/WHILE, given as the tokens between the keyword and the statement
    /// (ScriptDom's EXISTS predicate does not cover its EXISTS keyword).</summary>
    bool Test(BooleanExpression predicate, int from, int to)
    {
        var tr = NewTranslator().Prepare(predicate);
        return Scalar($"SELECT CASE WHEN {tr.Emit(from, to)} THEN 1 ELSE 0 END", tr) is long l && l == 1;
    }

    public static T Sqlite<T>(Func<T> action, string sql)
    {
        try { return action(); }
        catch (SqliteException e) { throw Map(e, sql); }
    }

    static void Sqlite(Action action, string sql) => Sqlite(() => { action(); return 0; }, sql);

    /// <summary>SQLite's error as the SQL Server error a client would see.</summary>
    static TdsError Map(SqliteException e, string sql)
    {
        string m = e.Message;
        var inner = Regex.Match(m, @"^SQLite Error \d+: '(.*)'\.?$", RegexOptions.Singleline);
        if (inner.Success) m = inner.Groups[1].Value;
        Match x;
        if ((x = Regex.Match(m, @"no such table: (?:\w+\.)?(.+)")).Success) return new(208, $"Invalid object name '{x.Groups[1].Value}'.");
        if ((x = Regex.Match(m, @"no such column: ""?([^"" ]+)""?")).Success) return new(207, $"Invalid column name '{x.Groups[1].Value.Split('.').Last()}'.");
        if ((x = Regex.Match(m, @"UNIQUE constraint failed: (\w+|""[^""]+"")\.")).Success)
            return new(2627, $"Violation of PRIMARY KEY or UNIQUE KEY constraint. Cannot insert duplicate key in object 'dbo.{x.Groups[1].Value}'. ({m})");
        if ((x = Regex.Match(m, @"NOT NULL constraint failed: (.+)\.(.+)")).Success)
            return new(515, $"Cannot insert the value NULL into column '{x.Groups[2].Value}', table '{x.Groups[1].Value}'; column does not allow nulls. INSERT fails.");
        if ((x = Regex.Match(m, @"no such function: (\w+)")).Success) return new(195, $"'{x.Groups[1].Value}' is not a recognized built-in function name.");
        if ((x = Regex.Match(m, @"(?:table|view|index) (.+) already exists")).Success) return new(2714, $"There is already an object named {x.Groups[1].Value} in the database.");
        if (e.SqliteErrorCode == 9) return new(3621, "The statement has been terminated: the client cancelled it (Attention).");
        if (e.SqliteErrorCode == 5 || e.SqliteErrorCode == 6) return new(1222, "Lock request time out period exceeded. (" + m + ")");
        return new(50000, $"{m} (SQLite text of the SQL Server stand-in: {sql})");
    }

    // ------------------------------------------------------------------ SELECT

    ResultSet Query(string sql, Translator tr, QueryExpression q, bool convert = true)
    {
        using var cmd = Command(sql, tr);
        using var reader = Sqlite(() => cmd.ExecuteReader(), sql);
        var rs = new ResultSet();
        int n = reader.FieldCount;
        var schema = n > 0 ? reader.GetSchemaTable() : null;
        Sqlite(() => { while (reader.Read()) { var row = new object[n]; reader.GetValues(row); rs.Rows.Add(row); } }, sql);
        foreach (var row in rs.Rows) for (int i = 0; i < n; i++) if (row[i] is DBNull) row[i] = null;
        var inferred = q == null ? null : tr.Types.Columns(q, null);
        if (inferred != null && inferred.Count != n) inferred = null;
        for (int i = 0; i < n; i++)
        {
            SqlType type = null;
            bool identity = false;
            if (schema.Rows[i]["BaseTableName"] is string table && schema.Rows[i]["BaseColumnName"] is string column
                && _s.FindTable(table)?.Find(column) is { Type: not null } c)
            {
                type = c.Type; identity = c.IsIdentity;
            }
            // A column whose type comes from neither a table column nor the query is typed from
            // its returned values (FromValues). For example, strings of at most 12 characters make
            // it nvarchar(12). SQL Server types such a column from its expression, whatever the
            // rows hold.
            type ??= inferred?[i].Type ?? FromValues(rs.Rows, i);
            rs.Columns.Add(new ResultColumn(inferred?[i].Name ?? reader.GetName(i), type, identity));
        }
        if (convert)
            foreach (var row in rs.Rows)
                for (int i = 0; i < n; i++) row[i] = rs.Columns[i].Type.FromStorage(row[i]);
        return rs;
    }

    /// <summary>The type of a computed column whose type the query does not tell: from its values.</summary>
    static SqlType FromValues(List<object[]> rows, int i)
    {
        var values = rows.Select(r => r[i]).Where(v => v != null).ToList();
        if (values.Any(v => v is string))
        {
            int max = values.Max(v => v is string s ? s.Length : 20);
            return max > 4000 ? SqlType.NVarCharMax : SqlType.NVarChar(Math.Max(max, 1));
        }
        if (values.Any(v => v is byte[])) return SqlType.VarBinaryMax;
        if (values.Any(v => v is double)) return SqlType.Float;
        if (values.Any(v => v is long l && (l > int.MaxValue || l < int.MinValue))) return SqlType.BigInt;
        return SqlType.Int;
    }

    void Send(ResultSet rs)
    {
        _w.ColMetadata(rs.Columns);
        if (!_s.FmtOnly) foreach (var row in rs.Rows) _w.Row(rs.Columns, row);
        Done(Tds.CmdSelect, _s.FmtOnly ? 0 : rs.Rows.Count);
    }

    void ExecSelect(SelectStatement ss)
    {
        var tr = NewTranslator();
        if (ss.QueryExpression is QuerySpecification qs && qs.SelectElements.Any(e => e is SelectSetVariable))
        {
            var sets = qs.SelectElements.OfType<SelectSetVariable>().ToList();
            if (sets.Count != qs.SelectElements.Count) throw new TdsError(141, "A SELECT statement that assigns a value to a variable must not be combined with data-retrieval operations.");
            foreach (var sv in sets)
            {
                if (sv.AssignmentKind != AssignmentKind.Equals) throw Unsupported("compound assignment in SELECT");
                tr.Replace(sv, () => tr.Emit(sv.Expression));
            }
            tr.Prepare(ss);
            string sql = tr.Emit(ss);
            var rs = Query(sql, tr, null, convert: false);
            if (rs.Rows.Count > 0)
                for (int i = 0; i < sets.Count; i++)
                {
                    var v = Var(sets[i].Variable.Name);
                    v.Value = v.Type.ToStorage(rs.Rows[^1][i]);
                }
            _s.RowCount = rs.Rows.Count;
            return;
        }
        if (ss.Into != null)
        {
            int into = tr.FindTokenBackward(ss.Into.FirstTokenIndex - 1, TSqlTokenType.Into);
            tr.Remove(into, ss.Into.LastTokenIndex);
        }
        if (ss.OptimizerHints.Count > 0)
        {
            int option = tr.FindTokenBackward(ss.OptimizerHints[0].FirstTokenIndex, TSqlTokenType.Option);
            int close = tr.FindToken(ss.OptimizerHints[^1].LastTokenIndex, ss.LastTokenIndex, TSqlTokenType.RightParenthesis);
            tr.Remove(option, close);
        }
        tr.Prepare(ss);
        string text = tr.Emit(ss);
        var result = Query(text, tr, ss.QueryExpression);
        if (ss.Into != null)
        {
            string name = ss.Into.BaseIdentifier.Value;
            var t = new TableInfo { Name = name, IsTemp = name.StartsWith('#') };
            foreach (var c in result.Columns)
            {
                if (c.Name == "") throw new TdsError(1038, "An object or column name is missing or empty. (SELECT INTO needs a name for every column.)");
                // Every column of the new table is nullable here, by ColumnInfo's default, while
                // SQL Server's SELECT INTO copies the nullability of a source column.
                t.Columns.Add(new ColumnInfo { Name = c.Name, Type = c.Type, IsIdentity = c.IsIdentity });
            }
            CreateTable(t, new(), new(), new());
            foreach (var row in result.Rows) InsertRow(t, row);
            if (t.Identity is { } idc && Scalar($"SELECT max({Sql.Quote(idc.Name)}) FROM {Sql.Quote(t.Name)}", null) is long maxId)
                t.IdentityCurrent = maxId;
            _s.RowCount = result.Rows.Count;
            Done(0, result.Rows.Count);
            return;
        }
        _s.RowCount = result.Rows.Count;
        Send(result);
    }

    void InsertRow(TableInfo t, object[] row)
    {
        using var cmd = _s.Conn.CreateCommand();
        cmd.CommandText = $"INSERT INTO {Sql.Quote(t.Name)} ({string.Join(", ", t.Columns.Select(c => Sql.Quote(c.Name)))}) " +
            $"VALUES ({string.Join(", ", t.Columns.Select((_, i) => "@p" + i))})";
        for (int i = 0; i < t.Columns.Count; i++) cmd.Parameters.AddWithValue("@p" + i, t.Columns[i].Type.ToStorage(row[i]) ?? DBNull.Value);
        Sqlite(() => cmd.ExecuteNonQuery(), cmd.CommandText);
    }

    Variable Var(string name) =>
        _vars.TryGetValue(name, out var v) ? v : throw new TdsError(137, $"Must declare the scalar variable \"{name}\".");

    void SetVariable(SetVariableStatement s)
    {
        if (s.Expression == null) throw Unsupported("this form of SET @variable");
        var v = Var(s.Variable.Name);
        object value = Eval(s.Expression);
        if (s.AssignmentKind != AssignmentKind.Equals)
        {
            if (v.Value == null || value == null) value = null;
            else if (v.Type.IsString && s.AssignmentKind == AssignmentKind.AddEquals) value = SqlType.ToText(v.Value) + SqlType.ToText(value);
            else
            {
                // Compound assignment computes in double here, so bigint values beyond 2^53, or
                // decimals with more than about 15 significant digits, can come back rounded. SQL
                // Server computes in the operands' own types.
                double a = Convert.ToDouble(v.Value), b = Convert.ToDouble(value);
                value = s.AssignmentKind switch
                {
                    AssignmentKind.AddEquals => a + b, AssignmentKind.SubtractEquals => a - b,
                    AssignmentKind.MultiplyEquals => a * b, AssignmentKind.DivideEquals => v.Type.IsInteger ? Math.Truncate(a / b) : a / b,
                    _ => throw Unsupported("this compound assignment"),
                };
            }
        }
        v.Value = v.Type.ToStorage(value);
    }

    // ------------------------------------------------------------------ INSERT, UPDATE, DELETE

    void ExecInsert(InsertStatement ins)
    {
        var spec = ins.InsertSpecification;
        if (ins.WithCtesAndXmlNamespaces != null) throw Unsupported("WITH (common table expressions) before INSERT");
        if (spec.OutputClause != null || spec.OutputIntoClause != null) throw Unsupported("OUTPUT clauses");
        if (spec.TopRowFilter != null) throw Unsupported("INSERT TOP");
        if (spec.Target is not NamedTableReference target) throw Unsupported("INSERT into this kind of target");
        string name = target.SchemaObject.BaseIdentifier.Value;
        var table = _s.FindTable(name);
        var tr = NewTranslator().Prepare(ins);
        bool identityInsert = table?.Identity != null && name.Equals(_s.IdentityInsertTable, StringComparison.OrdinalIgnoreCase);
        bool defaultValues = spec.InsertSource is ValuesInsertSource { IsDefaultValues: true };
        string columns = "";
        if (spec.Columns.Count > 0)
            columns = "(" + string.Join(", ", spec.Columns.Select(c => Sql.Quote(c.MultiPartIdentifier.Identifiers[^1].Value))) + ")";
        else if (table != null && !defaultValues && (table.Identity != null || table.Timestamp != null))
            columns = "(" + string.Join(", ", table.Columns.Where(c => (!c.IsIdentity || identityInsert) && c.Type?.Kind != SqlKind.Timestamp)
                .Select(c => Sql.Quote(c.Name))) + ")";
        string source = spec.InsertSource switch
        {
            ValuesInsertSource v when v.IsDefaultValues => "DEFAULT VALUES",
            ValuesInsertSource v => "VALUES " + string.Join(", ", v.RowValues.Select(r => "(" + string.Join(", ", r.ColumnValues.Select(tr.Emit)) + ")")),
            SelectInsertSource s => tr.Emit(s.Select),
            _ => throw Unsupported("INSERT ... EXEC"),
        };
        string sql = $"INSERT INTO {tr.Emit(target)} {columns} {source}";
        int n = NonQuery(sql, tr);
        if (identityInsert && n > 0)
        {
            string id = Sql.Quote(table.Identity.Name), t = Sql.Quote(table.Name);
            if (Scalar($"SELECT {id} FROM {t} WHERE rowid = last_insert_rowid()", null) is long last) { _s.ScopeIdentity = last; _s.Identity = last; }
            if (Scalar($"SELECT max({id}) FROM {t}", null) is long max)
                lock (table) table.IdentityCurrent = Math.Max(table.IdentityCurrent ?? long.MinValue, max);
        }
        _s.RowCount = n;
        Done(Tds.CmdInsert, n);
    }

    /// <summary>The table reference in a FROM clause that an UPDATE/DELETE target names (by alias or name).</summary>
    static NamedTableReference FindInFrom(FromClause from, string target)
    {
        IEnumerable<NamedTableReference> All(TableReference t) => t switch
        {
            NamedTableReference n => new[] { n },
            JoinTableReference j => All(j.FirstTableReference).Concat(All(j.SecondTableReference)),
            JoinParenthesisTableReference p => All(p.Join),
            _ => Array.Empty<NamedTableReference>(),
        };
        var all = from.TableReferences.SelectMany(All).ToList();
        var byName = all.Where(n => n.SchemaObject.BaseIdentifier.Value.Equals(target, StringComparison.OrdinalIgnoreCase)).ToList();
        return all.Find(n => n.Alias?.Value.Equals(target, StringComparison.OrdinalIgnoreCase) == true)
            ?? byName.Find(n => n.Alias == null) ?? (byName.Count == 1 ? byName[0] : null);
    }

    void ExecUpdate(UpdateStatement up)
    {
        var spec = up.UpdateSpecification;
        if (up.WithCtesAndXmlNamespaces != null) throw Unsupported("WITH (common table expressions) before UPDATE");
        if (spec.OutputClause != null || spec.OutputIntoClause != null) throw Unsupported("OUTPUT clauses");
        if (spec.TopRowFilter != null) throw Unsupported("UPDATE TOP");
        if (spec.Target is not NamedTableReference target) throw Unsupported("UPDATE of this kind of target");
        var tr = NewTranslator().Prepare(up);
        var sets = new List<(string Column, string Value)>();
        foreach (var clause in spec.SetClauses)
        {
            if (clause is not AssignmentSetClause a || a.Column == null) throw Unsupported("SET @variable in UPDATE");
            string col = Sql.Quote(a.Column.MultiPartIdentifier.Identifiers[^1].Value);
            string value = tr.Emit(a.NewValue);
            string op = a.AssignmentKind switch
            {
                AssignmentKind.Equals => null, AssignmentKind.AddEquals => "+", AssignmentKind.SubtractEquals => "-",
                AssignmentKind.MultiplyEquals => "*", AssignmentKind.DivideEquals => "/", _ => throw Unsupported("this compound assignment"),
            };
            sets.Add((col, op == null ? value : $"{col} {op} ({value})"));
        }
        string name = target.SchemaObject.BaseIdentifier.Value, where = tr.Emit(spec.WhereClause), sql;
        var match = spec.FromClause == null ? null : FindInFrom(spec.FromClause, name);
        if (spec.FromClause == null || match == null)
            sql = $"UPDATE {tr.Emit(target)} SET {string.Join(", ", sets.Select(s => $"{s.Column} = {s.Value}"))} {tr.Emit(spec.FromClause)} {where}";
        else
        {
            string real = Sql.Quote(match.SchemaObject.BaseIdentifier.Value), alias = Sql.Quote(match.Alias?.Value ?? match.SchemaObject.BaseIdentifier.Value);
            sql = $"UPDATE {real} SET {string.Join(", ", sets.Select((s, i) => $"{s.Column} = __u.v{i}"))} FROM (SELECT {alias}.rowid AS __rid, " +
                string.Join(", ", sets.Select((s, i) => $"{s.Value} AS v{i}")) + $" {tr.Emit(spec.FromClause)} {where}) AS __u WHERE {real}.rowid = __u.__rid";
        }
        int n = NonQuery(sql, tr);
        _s.RowCount = n;
        Done(Tds.CmdUpdate, n);
    }

    void ExecDelete(DeleteStatement del)
    {
        var spec = del.DeleteSpecification;
        if (del.WithCtesAndXmlNamespaces != null) throw Unsupported("WITH (common table expressions) before DELETE");
        if (spec.OutputClause != null || spec.OutputIntoClause != null) throw Unsupported("OUTPUT clauses");
        if (spec.TopRowFilter != null) throw Unsupported("DELETE TOP");
        if (spec.Target is not NamedTableReference target) throw Unsupported("DELETE of this kind of target");
        var tr = NewTranslator().Prepare(del);
        string name = target.SchemaObject.BaseIdentifier.Value, where = tr.Emit(spec.WhereClause), sql;
        if (spec.FromClause == null) sql = $"DELETE FROM {tr.Emit(target)} {where}";
        else
        {
            var match = FindInFrom(spec.FromClause, name);
            string real = Sql.Quote(match?.SchemaObject.BaseIdentifier.Value ?? name);
            string from = match != null ? tr.Emit(spec.FromClause)
                : $"FROM {real}, " + string.Join(", ", spec.FromClause.TableReferences.Select(tr.Emit));
            string alias = match != null ? Sql.Quote(match.Alias?.Value ?? match.SchemaObject.BaseIdentifier.Value) : real;
            sql = $"DELETE FROM {real} WHERE rowid IN (SELECT {alias}.rowid {from} {where})";
        }
        int n = NonQuery(sql, tr);
        _s.RowCount = n;
        Done(Tds.CmdDelete, n);
    }

    // ------------------------------------------------------------------ DDL

    void ExecCreateTable(CreateTableStatement ct)
    {
        string name = ct.SchemaObjectName.BaseIdentifier.Value;
        if (_s.FindTable(name) != null) throw new TdsError(2714, $"There is already an object named '{name}' in the database.");
        var t = new TableInfo { Name = name, IsTemp = name.StartsWith('#') };
        var defaults = new Dictionary<ColumnInfo, string>();
        var primary = new List<string>();
        var uniques = new List<List<string>>();
        foreach (var cd in ct.Definition.ColumnDefinitions)
        {
            if (cd.ComputedColumnExpression != null) throw Unsupported($"computed column {cd.ColumnIdentifier.Value}");
            var col = new ColumnInfo { Name = cd.ColumnIdentifier.Value, Type = SqlType.FromReference(cd.DataType), IsIdentity = cd.IdentityOptions != null };
            if (cd.IdentityOptions is { } io)
            {
                if (io.IdentitySeed != null) t.IdentitySeed = Convert.ToInt64(Eval(io.IdentitySeed));
                if (io.IdentityIncrement != null) t.IdentityIncrement = Convert.ToInt64(Eval(io.IdentityIncrement));
            }
            foreach (var c in cd.Constraints)
            {
                if (c is NullableConstraintDefinition n) col.Nullable = n.Nullable;
                else if (c is UniqueConstraintDefinition u)
                {
                    if (u.IsPrimaryKey) primary.Add(col.Name); else uniques.Add(new() { col.Name });
                }
                else if (c is DefaultConstraintDefinition dc) defaults[col] = DefaultText(dc.Expression);
            }
            if (cd.DefaultConstraint != null) defaults[col] = DefaultText(cd.DefaultConstraint.Expression);
            t.Columns.Add(col);
        }
        // Only PRIMARY KEY, UNIQUE, DEFAULT and NULL/NOT NULL are kept. CHECK and FOREIGN KEY
        // constraints, on columns or on the table, are dropped without notice, so rows that SQL
        // Server would reject are stored.
        foreach (var tc in ct.Definition.TableConstraints)
        {
            if (tc is UniqueConstraintDefinition u)
            {
                var cols = u.Columns.Select(c => c.Column.MultiPartIdentifier.Identifiers[^1].Value).ToList();
                if (u.IsPrimaryKey) primary.AddRange(cols); else uniques.Add(cols);
            }
            else if (tc is DefaultConstraintDefinition dc && t.Find(dc.Column.Value) is { } col) defaults[col] = DefaultText(dc.Expression);
        }
        foreach (var p in primary) if (t.Find(p) is { } pc) pc.Nullable = false;
        CreateTable(t, defaults, primary, uniques);
    }

    string DefaultText(ScalarExpression e)
    {
        var tr = NewTranslator().Prepare(e);
        string text = tr.Emit(e);
        if (tr.Parameters.Count > 0) throw Unsupported("variables in a DEFAULT");
        return text;
    }

    void CreateTable(TableInfo t, Dictionary<ColumnInfo, string> defaults, List<string> primary, List<List<string>> uniques)
    {
        var parts = new List<string>();
        foreach (var c in t.Columns)
        {
            string def = Sql.Quote(c.Name) + " " + c.Type.SqliteDeclaration;
            if (c.IsIdentity) def += $" DEFAULT (tds_nextid({Sql.Literal(t.Name)}))";
            else if (c.Type.Kind == SqlKind.Timestamp) def += " DEFAULT (tds_nextts())";
            else if (defaults.TryGetValue(c, out var d)) def += $" DEFAULT ({d})";
            if (!c.Nullable) def += " NOT NULL";
            parts.Add(def);
        }
        if (primary.Count > 0) parts.Add($"PRIMARY KEY ({string.Join(", ", primary.Select(Sql.Quote))})");
        foreach (var u in uniques) parts.Add($"UNIQUE ({string.Join(", ", u.Select(Sql.Quote))})");
        string temp = t.IsTemp ? "TEMP " : "";
        string sql = $"CREATE {temp}TABLE {Sql.Quote(t.Name)} ({string.Join(", ", parts)})";
        Sqlite(() => Database.Exec(_s.Conn, sql), sql);
        CreateTriggers(t);
        if (t.IsTemp) _s.TempTables[t.Name] = t;
        else _s.Db.Register(_s.Conn, t);
    }

    /// <summary>SQLite keeps what it is given; these triggers store values as SQL Server would (decimals rounded to
    /// their scale, datetimes in 1/300 s steps, integers truncated) and give a timestamp column a new value on update.</summary>
    void CreateTriggers(TableInfo t)
    {
        string temp = t.IsTemp ? "TEMP " : "", name = Sql.Quote(t.Name);
        var coerced = t.Columns.Where(c => c.Type != null && (c.Type.IsNumeric || c.Type.IsDate)).ToList();
        string Store(ColumnInfo c, string prefix) => $"tds_store({prefix}{Sql.Quote(c.Name)}, {Sql.Literal(c.Type.ToString())})";
        var sets = coerced.Select(c => $"{Sql.Quote(c.Name)} = {Store(c, "")}").ToList();
        foreach (var kind in new[] { "ins", "upd" })
            Database.Exec(_s.Conn, $"DROP TRIGGER IF EXISTS {(t.IsTemp ? "temp." : "")}{Sql.Quote($"tds_{kind}_{t.Name}")}");
        if (coerced.Count > 0)
            Database.Exec(_s.Conn, $"CREATE {temp}TRIGGER {Sql.Quote("tds_ins_" + t.Name)} AFTER INSERT ON {name} " +
                $"WHEN {string.Join(" OR ", coerced.Select(c => $"NEW.{Sql.Quote(c.Name)} IS NOT {Store(c, "NEW.")}"))} " +
                $"BEGIN UPDATE {name} SET {string.Join(", ", sets)} WHERE rowid = NEW.rowid; END");
        if (t.Timestamp is { } ts) sets.Insert(0, $"{Sql.Quote(ts.Name)} = tds_nextts()");
        if (sets.Count > 0)
            Database.Exec(_s.Conn, $"CREATE {temp}TRIGGER {Sql.Quote("tds_upd_" + t.Name)} AFTER UPDATE ON {name} " +
                $"BEGIN UPDATE {name} SET {string.Join(", ", sets)} WHERE rowid = NEW.rowid; END");
    }

    void ExecCreateView(SchemaObjectName so, IList<Identifier> columns, SelectStatement select, bool alter)
    {
        string name = so.BaseIdentifier.Value;
        if (alter) { Database.Exec(_s.Conn, $"DROP VIEW IF EXISTS {Sql.Quote(name)}"); _s.Db.Unregister(_s.Conn, name); }
        var tr = NewTranslator().Prepare(select);
        string cols = columns.Count > 0 ? " (" + string.Join(", ", columns.Select(c => Sql.Quote(c.Value))) + ")" : "";
        string sql = $"CREATE VIEW {Sql.Quote(name)}{cols} AS {tr.Emit(select)}";
        if (tr.Parameters.Count > 0) throw Unsupported("variables in a view");
        NonQuery(sql, null);
        var inferred = tr.Types.Columns(select.QueryExpression, null);
        var view = new TableInfo { Name = name, IsView = true };
        using (var cmd = Command($"SELECT * FROM {Sql.Quote(name)} LIMIT 0", null))
        using (var reader = cmd.ExecuteReader())
        {
            var schema = reader.GetSchemaTable();
            if (inferred != null && inferred.Count != reader.FieldCount) inferred = null;
            for (int i = 0; i < reader.FieldCount; i++)
            {
                var origin = schema.Rows[i]["BaseTableName"] is string t && schema.Rows[i]["BaseColumnName"] is string c ? _s.FindTable(t)?.Find(c) : null;
                view.Columns.Add(new ColumnInfo
                {
                    Name = i < columns.Count ? columns[i].Value : reader.GetName(i),
                    Type = origin?.Type ?? inferred?[i].Type, IsIdentity = origin?.IsIdentity ?? false,
                });
            }
        }
        _s.Db.Register(_s.Conn, view);
    }

    void ExecCreateIndex(CreateIndexStatement ci)
    {
        string table = ci.OnName.BaseIdentifier.Value;
        string cols = string.Join(", ", ci.Columns.Select(c => Sql.Quote(c.Column.MultiPartIdentifier.Identifiers[^1].Value) +
            (c.SortOrder == SortOrder.Descending ? " DESC" : "")));
        string name = (table.StartsWith('#') ? "temp." : "") + Sql.Quote(table + "_" + ci.Name.Value);
        // Any WHERE filter or INCLUDE list of the index is left out. A filtered UNIQUE index here
        // therefore demands uniqueness over all rows, not only over the rows SQL Server's filter
        // selects.
        NonQuery($"CREATE {(ci.Unique ? "UNIQUE " : "")}INDEX {name} ON {Sql.Quote(table)} ({cols})", null);
    }

    void ExecDrop(IList<SchemaObjectName> objects, bool ifExists, bool view)
    {
        foreach (var o in objects)
        {
            string name = o.BaseIdentifier.Value;
            var t = _s.FindTable(name);
            if (t == null || t.IsView != view)
            {
                if (ifExists) continue;
                throw new TdsError(3701, $"Cannot drop the {(view ? "view" : "table")} '{name}', because it does not exist or you do not have permission.");
            }
            NonQuery($"DROP {(view ? "VIEW" : "TABLE")} {(t.IsTemp ? "temp." : "")}{Sql.Quote(name)}", null);
            if (t.IsTemp) _s.TempTables.Remove(name); else _s.Db.Unregister(_s.Conn, name);
        }
    }

    void ExecAlterAdd(AlterTableAddTableElementStatement s)
    {
        string name = s.SchemaObjectName.BaseIdentifier.Value;
        var t = _s.FindTable(name) ?? throw new TdsError(4902, $"Cannot find the object \"{name}\" because it does not exist or you do not have permissions.");
        foreach (var cd in s.Definition.ColumnDefinitions)
        {
            var col = new ColumnInfo { Name = cd.ColumnIdentifier.Value, Type = SqlType.FromReference(cd.DataType) };
            if (cd.IdentityOptions != null || col.Type.Kind == SqlKind.Timestamp || cd.ComputedColumnExpression != null)
                throw Unsupported("ALTER TABLE ADD of an identity, timestamp or computed column");
            foreach (var c in cd.Constraints) if (c is NullableConstraintDefinition n) col.Nullable = n.Nullable;
            string def = Sql.Quote(col.Name) + " " + col.Type.SqliteDeclaration;
            if (cd.DefaultConstraint != null) def += " DEFAULT " + DefaultText(cd.DefaultConstraint.Expression).Trim().TrimStart('(').TrimEnd(')');
            // NOT NULL is kept in SQLite only together with a DEFAULT. Without one, the column
            // stays nullable here, while SQL Server makes it NOT NULL on an empty table and
            // refuses the ALTER on a table with rows.
            if (!col.Nullable && cd.DefaultConstraint != null) def += " NOT NULL";
            NonQuery($"ALTER TABLE {Sql.Quote(name)} ADD COLUMN {def}", null);
            t.Columns.Add(col);
        }
        // A PRIMARY KEY added here becomes only a unique index, and CHECK and FOREIGN KEY
        // constraints are skipped. SQL Server enforces all of them.
        foreach (var tc in s.Definition.TableConstraints)
        {
            if (tc is DefaultConstraintDefinition)
                throw Unsupported("ALTER TABLE ADD CONSTRAINT ... DEFAULT ... FOR: write the DEFAULT in the CREATE TABLE column instead");
            if (tc is UniqueConstraintDefinition u)
            {
                var cols = u.Columns.Select(c => Sql.Quote(c.Column.MultiPartIdentifier.Identifiers[^1].Value));
                string index = (t.IsTemp ? "temp." : "") + Sql.Quote(t.Name + "_" + (u.ConstraintIdentifier?.Value ?? "key"));
                NonQuery($"CREATE UNIQUE INDEX {index} ON {Sql.Quote(t.Name)} ({string.Join(", ", cols)})", null);
            }
        }
        CreateTriggers(t);
        if (t.IsTemp) _s.TempTables[name] = t; else _s.Db.Register(_s.Conn, t);
    }

    void ExecCreateDatabase(string name)
    {
        if (_s.Server.DatabaseExists(name)) throw new TdsError(1801, $"Database '{name}' already exists. Choose a different database name.");
        var db = _s.Server.GetDatabase(name, true);
        using var c = new SqliteConnection(db.ConnectionString);
        c.Open();
        db.Load(c);
    }

    // ------------------------------------------------------------------ other statements

    void ExecBackup(BackupDatabaseStatement s)
    {
        string dbName = s.DatabaseName.Identifier?.Value ?? Eval(s.DatabaseName.ValueExpression) as string;
        if (string.IsNullOrEmpty(dbName)) throw new TdsError(15010, "The database name for BACKUP DATABASE is null or empty.");
        if (s.Devices.Count != 1 || s.Devices[0].DeviceType != DeviceType.Disk || s.Devices[0].PhysicalDevice == null)
            throw Unsupported("BACKUP to anything but one DISK");
        string path = Eval(s.Devices[0].PhysicalDevice) as string;
        if (string.IsNullOrEmpty(path)) throw new TdsError(3201, "Cannot open backup device ''. The backup path is null or empty.");
        if (_s.TranCount > 0) throw new TdsError(3021, "Cannot perform a backup or restore operation within a transaction.");
        var db = _s.Server.DatabaseExists(dbName) ? _s.Server.GetDatabase(dbName, false) : null;
        if (db == null) throw new TdsError(911, $"Database '{dbName}' does not exist. Make sure that the name is entered correctly.");
        string full = Path.GetFullPath(path);
        if (!Directory.Exists(Path.GetDirectoryName(full)))
            throw new TdsError(3201, $"Cannot open backup device '{path}'. Operating system error 3(The system cannot find the path specified.).", 16);
        // An existing file is replaced here; SQL Server, by default (NOINIT), appends the new
        // backup set to it.
        if (File.Exists(full)) File.Delete(full);
        string sql = $"VACUUM INTO {Sql.Literal(full)}";
        if (db == _s.Db) NonQuery(sql, null);
        else
        {
            using var c = new SqliteConnection(db.ConnectionString);
            c.Open();
            Sqlite(() => Database.Exec(c, sql), sql);
        }
        _w.Message(false, 3014, 1, 0, $"BACKUP DATABASE successfully processed the database '{dbName}'.", "");
    }

    void ExecDbcc(DbccStatement s)
    {
        string Arg(int i) => i < s.Literals.Count ? SqlType.ToText(Eval(s.Literals[i].Value)) : null;
        switch (s.Command)
        {
            case DbccCommand.DBReindex:
            {
                string table = Sql.BaseName(Arg(0) ?? "");
                var t = _s.FindTable(table);
                if (t == null || t.IsView) throw new TdsError(2501, $"Cannot find a table or object with the name \"{table}\". Check the system catalog.");
                NonQuery($"REINDEX {Sql.Quote(t.Name)}", null);
                break;
            }
            case DbccCommand.CheckIdent:
            {
                string table = Sql.BaseName(Arg(0) ?? "");
                var t = _s.FindTable(table) ?? throw new TdsError(2501, $"Cannot find a table or object with the name \"{table}\".");
                // Only the form with a reseed value changes anything here; DBCC CHECKIDENT with
                // just a table, or with NORESEED, does nothing. SQL Server reports the current
                // value instead, and with just a table it raises the value to the column's maximum
                // when it is lower.
                if (s.Literals.Count >= 3) lock (t) t.IdentityCurrent = Convert.ToInt64(Eval(s.Literals[2].Value));
                break;
            }
            default: throw Unsupported($"DBCC {s.Command}");
        }
    }

    void ExecExecute(ExecuteStatement s)
    {
        var entity = s.ExecuteSpecification.ExecutableEntity;
        if (entity is ExecutableStringList strings)
        {
            string sql = string.Concat(strings.Strings.Select(x => SqlType.ToText(Eval(x))));
            var nested = new Executor(_s, _w, _rpc) { _vars = new(StringComparer.OrdinalIgnoreCase) };
            foreach (var st in nested.Parse(sql)) if (nested.Exec(st) == Flow.Return) break;
            return;
        }
        if (entity is not ExecutableProcedureReference proc || proc.ProcedureReference.ProcedureReference == null)
            throw Unsupported("this EXECUTE");
        string name = proc.ProcedureReference.ProcedureReference.Name.BaseIdentifier.Value.ToLowerInvariant();
        switch (name)
        {
            // Does nothing here; SQL Server uses it to reset a pooled session, dropping its temp
            // tables and restoring its SET options.
            case "sp_reset_connection": return;
            case "sp_tablecollations_100": case "sp_tablecollations_90": case "sp_tablecollations":
            {
                string table = Sql.BaseName(SqlType.ToText(Eval(proc.Parameters[0].ParameterValue)));
                var t = _s.FindTable(table) ?? throw new TdsError(208, $"Invalid object name '{table}'.");
                var rs = new ResultSet();
                rs.Columns.Add(new ResultColumn("colid", new SqlType(SqlKind.SmallInt)));
                rs.Columns.Add(new ResultColumn("name", SqlType.SysName));
                rs.Columns.Add(new ResultColumn("tds_collation", new SqlType(SqlKind.Binary, 5)));
                rs.Columns.Add(new ResultColumn("collation_name", SqlType.SysName));
                for (int i = 0; i < t.Columns.Count; i++)
                {
                    bool text = t.Columns[i].Type?.IsString == true;
                    // Every text column reports the same fixed collation, whatever it was declared
                    // with; SQL Server reports each column's own collation.
                    rs.Rows.Add(new object[] { (short)(i + 1), t.Columns[i].Name, text ? Tds.Collation : null, text ? "SQL_Latin1_General_CP1_CI_AS" : null });
                }
                Send(rs);
                return;
            }
            // Any other procedure, system or user, fails here with error 2812, while SQL Server
            // runs it.
            default: throw new TdsError(2812, $"Could not find stored procedure '{name}'. The SQL Server stand-in has no stored procedures.");
        }
    }

    void ExecInsertBulk(InsertBulkStatement s)
    {
        string name = s.To.BaseIdentifier.Value;
        var t = _s.FindTable(name) ?? throw new TdsError(208, $"Invalid object name '{name}'.");
        var cols = s.ColumnDefinitions.Count == 0 ? t.Columns
            : s.ColumnDefinitions.Select(c => t.Find(c.Column.ColumnIdentifier.Value)
                ?? throw new TdsError(207, $"Invalid column name '{c.Column.ColumnIdentifier.Value}'.")).ToList();
        _s.PendingBulk = (t, cols);
    }

    void RaiseError(RaiseErrorStatement s)
    {
        object first = Eval(s.FirstParameter);
        // A numeric message id becomes the text "Error n" here. SQL Server looks the id up in
        // sys.messages and fails when it is not there.
        string message = first is long number ? $"Error {number}" : SqlType.ToText(first);
        var args = s.OptionalParameters.Select(p => SqlType.ToText(Eval(p) ?? "(null)")).ToList();
        int k = 0;
        // Each placeholder takes the next argument's text as it is, ignoring width and type: '%5d'
        // with 7 gives "7" here and "    7" in SQL Server.
        message = Regex.Replace(message, "%[-+ #0]*\\d*[sdiuxX]", m => k < args.Count ? args[k++] : m.Value);
        int severity = Convert.ToInt32(Eval(s.SecondParameter));
        // Severity 10 or less goes out as an informational message. Above that, the error is
        // thrown with its severity capped at 16 here, where SQL Server sends the severity raised.
        if (severity <= 10) _w.Message(false, 50000, 1, (byte)severity, message, "");
        else throw new TdsError(first is long n ? (int)n : 50000, message, (byte)Math.Min(severity, 16));
    }
}
