// Stand-in for Microsoft SQL Server, for this project's tests and example.
// Turns one T-SQL statement (or expression) into SQLite text by edits of its ScriptDom token stream:
// names are quoted, functions mapped, TOP becomes LIMIT, table hints and schemas dropped, '+' on text
// becomes '||', variables become SQLite parameters. The executor adds statement-level rewrites.
using System.Text;
using Microsoft.SqlServer.TransactSql.ScriptDom;

namespace SqlServerStandIn;

sealed class Translator : TSqlFragmentVisitor
{
    sealed class Edit { public int Start, End; public Func<string> Text; }

    readonly Session _s;
    readonly IList<TSqlParserToken> _tokens;
    readonly Dictionary<int, List<Edit>> _edits = new();
    readonly Dictionary<int, List<Func<string>>> _after = new();
    readonly HashSet<int> _names = new();
    readonly HashSet<Edit> _active = new();
    readonly HashSet<int> _appended = new();
    Scope _scope;

    public TypeInference Types { get; }
    /// <summary>Parameters of the SQLite text (lower-case names, e.g. "@id", "@__rowcount").</summary>
    public readonly HashSet<string> Parameters = new(StringComparer.OrdinalIgnoreCase);

    public Translator(Session s, IList<TSqlParserToken> tokens, IDictionary<string, Variable> vars)
    {
        _s = s; _tokens = tokens; Types = new TypeInference(s, vars);
    }

    /// <summary>Collects the edits of a fragment; call once per fragment, then Emit its parts.</summary>
    public Translator Prepare(TSqlFragment f) { f?.Accept(this); return this; }

    public string Emit(TSqlFragment f) => f == null ? "" : Emit(f.FirstTokenIndex, f.LastTokenIndex);

    public string Emit(int from, int to)
    {
        var sb = new StringBuilder();
        int i = from;
        while (i <= to)
        {
            Edit pick = null;
            if (_edits.TryGetValue(i, out var list))
                foreach (var e in list)
                    if (e.End <= to && !_active.Contains(e) && (pick == null || e.End > pick.End)) pick = e;
            int end = i;
            if (pick != null)
            {
                _active.Add(pick);
                sb.Append(pick.Text());
                _active.Remove(pick);
                end = pick.End;
            }
            else sb.Append(TokenText(i));
            for (int k = i; k <= end; k++)
                if (_after.TryGetValue(k, out var suffixes) && _appended.Add(k))
                    foreach (var f in suffixes) sb.Append(f());
            i = end + 1;
        }
        return sb.ToString();
    }

    public void Replace(int start, int end, Func<string> text)
    {
        if (!_edits.TryGetValue(start, out var list)) _edits[start] = list = new();
        list.Add(new Edit { Start = start, End = end, Text = text });
    }

    public void Replace(TSqlFragment f, Func<string> text) => Replace(f.FirstTokenIndex, f.LastTokenIndex, text);
    public void Remove(int start, int end) => Replace(start, end, () => "");

    void After(int index, Func<string> text)
    {
        if (!_after.TryGetValue(index, out var list)) _after[index] = list = new();
        list.Add(text);
    }

    public int FindToken(int from, int to, TSqlTokenType type)
    {
        for (int i = from; i <= to && i < _tokens.Count; i++) if (_tokens[i].TokenType == type) return i;
        return -1;
    }

    public int FindTokenBackward(int from, TSqlTokenType type)
    {
        for (int i = from; i >= 0; i--) if (_tokens[i].TokenType == type) return i;
        return -1;
    }

    string TokenText(int i)
    {
        var t = _tokens[i];
        switch (t.TokenType)
        {
            case TSqlTokenType.SingleLineComment: case TSqlTokenType.MultilineComment: return " ";
            case TSqlTokenType.Semicolon: return "";
            case TSqlTokenType.QuotedIdentifier: return Sql.Quote(Unquote(t.Text));
            case TSqlTokenType.Identifier: return _names.Contains(i) ? Sql.Quote(t.Text) : t.Text;
            default: return t.Text;
        }
    }

    static string Unquote(string text) =>
        text.StartsWith('[') ? text[1..^1].Replace("]]", "]") : text.StartsWith('"') ? text[1..^1].Replace("\"\"", "\"") : text;

    public string Parameter(string name)
    {
        name = name.ToLowerInvariant();
        Parameters.Add(name);
        return name;
    }

    public SqlType Infer(ScalarExpression e) => Types.Infer(e, _scope);

    static TdsError Unsupported(string what) => new(40000, $"The SQL Server stand-in does not support {what}.");

    // ------------------------------------------------------------------ scopes

    public override void ExplicitVisit(QuerySpecification node)
    {
        var outer = _scope;
        _scope = Types.ScopeOf(node.FromClause, outer);
        if (node.TopRowFilter is { } top)
        {
            Remove(top.FirstTokenIndex, top.LastTokenIndex);
            // TOP ... PERCENT is removed and no LIMIT is added, so every row comes back in this
            // stub, unlike SQL Server, which returns only that percentage of the rows.
            if (!top.Percent) After(node.LastTokenIndex, () => " LIMIT " + Emit(top.Expression));
        }
        base.ExplicitVisit(node);
        _scope = outer;
    }

    public override void ExplicitVisit(UpdateSpecification node)
    {
        var outer = _scope;
        _scope = Types.ScopeOf(node.FromClause, outer, node.Target);
        base.ExplicitVisit(node);
        _scope = outer;
    }

    public override void ExplicitVisit(DeleteSpecification node)
    {
        var outer = _scope;
        _scope = Types.ScopeOf(node.FromClause, outer, node.Target);
        base.ExplicitVisit(node);
        _scope = outer;
    }

    // ------------------------------------------------------------------ names, literals, variables

    public override void Visit(Identifier node) => _names.Add(node.FirstTokenIndex);

    public override void Visit(NamedTableReference node)
    {
        var so = node.SchemaObject;
        string name = so.BaseIdentifier.Value, schema = so.SchemaIdentifier?.Value;
        // Any schema other than INFORMATION_SCHEMA and sys is dropped, so the same table name
        // under two schemas reaches one table here, unlike SQL Server, where schemas keep such
        // tables apart.
        if (schema != null && schema.Equals("INFORMATION_SCHEMA", StringComparison.OrdinalIgnoreCase)) name = "INFORMATION_SCHEMA." + name.ToUpperInvariant();
        else if (schema != null && schema.Equals("sys", StringComparison.OrdinalIgnoreCase)) name = "sys." + name.ToLowerInvariant();
        // TABLESAMPLE throws in this stub, while SQL Server samples the table.
        if (node.TableSampleClause != null) throw Unsupported("TABLESAMPLE");
        string alias = node.Alias?.Value;
        Replace(node, () => Sql.Quote(name) + (alias != null ? " AS " + Sql.Quote(alias) : ""));
    }

    public override void Visit(ColumnReferenceExpression node)
    {
        var ids = node.MultiPartIdentifier?.Identifiers;
        // Names with three or more parts keep only their last two (table.column) here, so a schema
        // or database part has no effect, unlike in SQL Server.
        if (ids != null && ids.Count > 2)
            Replace(node, () => Sql.Quote(ids[^2].Value) + "." + Sql.Quote(ids[^1].Value));
    }

    public override void Visit(SelectScalarExpression node)
    {
        if (node.ColumnName == null) return;
        string alias = node.ColumnName.Value;
        Replace(node, () => Emit(node.Expression) + " AS " + Sql.Quote(alias));
    }

    public override void Visit(StringLiteral node) => Replace(node, () => Sql.Literal(node.Value));
    public override void Visit(MoneyLiteral node) => Replace(node, () => node.Value.TrimStart('$'));
    public override void Visit(BinaryLiteral node) => Replace(node, () => "X'" + node.Value[2..] + (node.Value.Length % 2 == 1 ? "0" : "") + "'");
    public override void Visit(VariableReference node) => Replace(node, () => Parameter(node.Name));

    public override void Visit(GlobalVariableExpression node)
    {
        // @@ERROR is always 0 here, unlike SQL Server, where it holds the error number of the last
        // statement. @@LANGUAGE is always 'us_english' whatever SET LANGUAGE chose, and global
        // variables not listed throw, though SQL Server defines many more.
        string text = node.Name.ToUpperInvariant() switch
        {
            "@@ROWCOUNT" => "@__rowcount", "@@IDENTITY" => "@__identity", "@@TRANCOUNT" => "@__trancount",
            "@@ERROR" => "0", "@@SPID" => _s.Spid.ToString(), "@@VERSION" => "'Microsoft SQL Server (stand-in on SQLite)'",
            "@@SERVERNAME" => Sql.Literal(Environment.MachineName), "@@LANGID" => "0", "@@LANGUAGE" => "'us_english'",
            _ => throw Unsupported(node.Name),
        };
        Replace(node, () => text.StartsWith("@") ? Parameter(text) : text);
    }

    // ------------------------------------------------------------------ expressions

    public override void Visit(BinaryExpression node)
    {
        var kind = node.BinaryExpressionType;
        var (a, b) = (Infer(node.FirstExpression), Infer(node.SecondExpression));
        if ((kind == BinaryExpressionType.Add || kind == BinaryExpressionType.Subtract) && a?.IsDate == true && b?.IsNumeric == true)
        {
            // datetime + n and datetime - n count days
            string sign = kind == BinaryExpressionType.Subtract ? "-" : "";
            Replace(node, () => $"dateadd('day', {sign}({Emit(node.SecondExpression)}), {Emit(node.FirstExpression)})");
            return;
        }
        if (kind != BinaryExpressionType.Add) return;
        if (!TypeInference.IsConcatenation(a, b)) return;
        int plus = FindToken(node.FirstExpression.LastTokenIndex + 1, node.SecondExpression.FirstTokenIndex - 1, TSqlTokenType.Plus);
        if (plus >= 0) Replace(plus, plus, () => "||");
    }

    public override void Visit(BooleanComparisonExpression node) => NormalizeDateLiteral(node.FirstExpression, node.SecondExpression);

    public override void Visit(BooleanTernaryExpression node)
    {
        NormalizeDateLiteral(node.FirstExpression, node.SecondExpression);
        NormalizeDateLiteral(node.FirstExpression, node.ThirdExpression);
    }

    /// <summary>A text literal compared with a datetime is converted to the stored datetime form.</summary>
    void NormalizeDateLiteral(ScalarExpression a, ScalarExpression b)
    {
        foreach (var (x, y) in new[] { (a, b), (b, a) })
            if (y is StringLiteral lit && Infer(x) is { IsDate: true } t)
            {
                string stored = (string)t.ToStorage(lit.Value);
                Replace(lit, () => Sql.Literal(stored));
            }
    }

    public override void Visit(CastCall node) => CastEdit(node, "tsql_cast", node.Parameter, node.DataType, null);
    public override void Visit(TryCastCall node) => CastEdit(node, "tsql_try_cast", node.Parameter, node.DataType, null);
    public override void Visit(ConvertCall node) => CastEdit(node, "tsql_convert", node.Parameter, node.DataType, node.Style ?? new NullLiteral());
    public override void Visit(TryConvertCall node) => CastEdit(node, "tsql_try_cast", node.Parameter, node.DataType, null);

    void CastEdit(TSqlFragment node, string function, ScalarExpression value, DataTypeReference type, ScalarExpression style)
    {
        string target = Sql.Literal(TypeInference.CastType(type).ToString());
        string from = Sql.Literal(TypeInference.TypeText(Infer(value)));
        Replace(node, () => $"{function}({Emit(value)}, {target}, {from}" + (style != null ? ", " + (style is NullLiteral ? "NULL" : Emit(style)) : "") + ")");
    }

    public override void Visit(LeftFunctionCall node) => Replace(node, () => $"tsql_left({Args(node.Parameters)})");
    public override void Visit(RightFunctionCall node) => Replace(node, () => $"tsql_right({Args(node.Parameters)})");

    public override void Visit(IIfCall node) =>
        Replace(node, () => $"CASE WHEN {Emit(node.Predicate)} THEN {Emit(node.ThenExpression)} ELSE {Emit(node.ElseExpression)} END");

    public override void Visit(ParameterlessCall node)
    {
        // Every parameterless call except CURRENT_TIMESTAMP gives the fixed text 'dbo' here, where
        // SQL Server returns the current user or login name.
        string text = node.ParameterlessCallType == ParameterlessCallType.CurrentTimestamp ? "getdate()" : "'dbo'";
        Replace(node, () => text);
    }

    string Args(IEnumerable<ScalarExpression> args) => string.Join(", ", args.Select(Emit));

    public override void Visit(FunctionCall node)
    {
        var ps = node.Parameters;
        string name = node.FunctionName.Value, upper = name.ToUpperInvariant();
        if (node.CallTarget != null)
        {
            if (upper == "VALUE" && ps.Count == 2 && node.CallTarget is MultiPartIdentifierCallTarget mt)
            {
                string column = string.Join(".", mt.MultiPartIdentifier.Identifiers.Select(i => Sql.Quote(i.Value)));
                Replace(node, () => $"xml_value({column}, {Emit(ps[0])}, {Emit(ps[1])})");
                return;
            }
            throw Unsupported($"the method call {name}");
        }
        string distinct = node.UniqueRowFilter == UniqueRowFilter.Distinct ? "DISTINCT " : "";
        // DATENAME throws in this stub, though SQL Server supports it. ROUND with a third argument
        // drops that argument, so a nonzero third argument still rounds here instead of truncating
        // as in SQL Server.
        Func<string> text = upper switch
        {
            "ISNULL" => () => $"ifnull({Args(ps)})",
            "SUBSTRING" => () => $"substr({Args(ps)})",
            "REPLACE" => () => $"tsql_replace({Args(ps)})",
            "CEILING" => () => $"ceil({Args(ps)})",
            "SCOPE_IDENTITY" => () => Parameter("@__scope_identity"),
            "DATEADD" or "DATEDIFF" or "DATEPART" => () =>
                $"{upper.ToLowerInvariant()}({Sql.Literal(ps[0].ToText(_tokens))}, {Args(ps.Skip(1))})",
            "DATENAME" => throw Unsupported("DATENAME"),
            "CONCAT" => () => "(" + string.Join(" || ", ps.Select(p => $"ifnull({Emit(p)}, '')")) + ")",
            "ROUND" when ps.Count == 3 => () => $"round({Emit(ps[0])}, {Emit(ps[1])})",
            _ => () => $"{name}({distinct}{Args(ps)})",
        };
        if (node.OverClause != null) Replace(node, () => text() + " " + Emit(node.OverClause));
        else Replace(node, text);
    }
}

static class FragmentText
{
    /// <summary>The T-SQL text of a fragment as written.</summary>
    public static string ToText(this TSqlFragment f, IList<TSqlParserToken> tokens)
    {
        var sb = new StringBuilder();
        for (int i = f.FirstTokenIndex; i <= f.LastTokenIndex; i++) sb.Append(tokens[i].Text);
        return sb.ToString().Trim();
    }
}
