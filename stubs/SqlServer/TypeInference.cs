// Stand-in for Microsoft SQL Server, for this project's tests and example.
// Works out the SQL Server type of a T-SQL expression from the declared column types, variable types,
// literals and SQL Server's rules for functions and operators, so results and '+' behave as in SQL Server.
using System.Globalization;
using Microsoft.SqlServer.TransactSql.ScriptDom;

namespace SqlServerStandIn;

/// <summary>The tables visible in one query level, by alias, with the enclosing level as parent.</summary>
sealed class Scope
{
    public Scope Parent;
    public List<(string Alias, TableInfo Table)> Tables = new();
}

sealed class TypeInference
{
    readonly Session _s;
    readonly IDictionary<string, Variable> _vars;

    public TypeInference(Session s, IDictionary<string, Variable> vars) { _s = s; _vars = vars; }

    public Scope ScopeOf(FromClause from, Scope parent, TableReference extra = null)
    {
        var sc = new Scope { Parent = parent };
        if (extra != null) AddTable(sc, extra);
        if (from != null) foreach (var t in from.TableReferences) AddTable(sc, t);
        return sc;
    }

    void AddTable(Scope sc, TableReference t)
    {
        switch (t)
        {
            case NamedTableReference n:
                string name = n.SchemaObject.BaseIdentifier.Value;
                sc.Tables.Add((n.Alias?.Value ?? name, _s.FindTable(name)));
                break;
            case QueryDerivedTable q:
                var cols = Columns(q.QueryExpression, sc.Parent);
                sc.Tables.Add((q.Alias?.Value ?? "", new TableInfo { Name = q.Alias?.Value ?? "", Columns = cols ?? new() }));
                break;
            case JoinTableReference j: AddTable(sc, j.FirstTableReference); AddTable(sc, j.SecondTableReference); break;
            case JoinParenthesisTableReference p: AddTable(sc, p.Join); break;
        }
    }

    /// <summary>The result columns of a query (names and types); null where '*' cannot be expanded.</summary>
    public List<ColumnInfo> Columns(QueryExpression q, Scope parent)
    {
        switch (q)
        {
            case QueryParenthesisExpression p: return Columns(p.QueryExpression, parent);
            case BinaryQueryExpression b:
            {
                var first = Columns(b.FirstQueryExpression, parent);
                var second = Columns(b.SecondQueryExpression, parent);
                if (first == null || second == null || first.Count != second.Count) return first;
                return first.Select((c, i) => new ColumnInfo { Name = c.Name, Type = Union(c.Type, second[i].Type) }).ToList();
            }
            case QuerySpecification qs:
                var sc = ScopeOf(qs.FromClause, parent);
                var list = new List<ColumnInfo>();
                foreach (var el in qs.SelectElements)
                {
                    if (el is SelectScalarExpression se)
                        list.Add(new ColumnInfo { Name = ColumnName(se), Type = Infer(se.Expression, sc) });
                    else if (el is SelectStarExpression star)
                    {
                        string qual = star.Qualifier?.Identifiers.Last().Value;
                        foreach (var (alias, table) in sc.Tables)
                        {
                            if (qual != null && !Matches(alias, table, qual)) continue;
                            if (table == null) return null;
                            list.AddRange(table.Columns);
                        }
                    }
                    else return null;
                }
                return list;
        }
        return null;
    }

    /// <summary>The type of a UNION column: the higher type; text as long as the longer side.</summary>
    static SqlType Union(SqlType a, SqlType b)
    {
        var high = Highest(new[] { a, b });
        if (high == null || !high.IsString || a == null || b == null || !a.IsString || !b.IsString) return high;
        int len = a.Length < 0 || b.Length < 0 ? -1 : Math.Max(a.Length, b.Length);
        return new SqlType(a.IsUnicode || b.IsUnicode ? SqlKind.NVarChar : high.Kind, len);
    }

    /// <summary>The name SQL Server gives a select-list column: its alias, a column's name, or "".</summary>
    public static string ColumnName(SelectScalarExpression se)
    {
        if (se.ColumnName != null) return se.ColumnName.Value;
        if (se.Expression is ColumnReferenceExpression c && c.MultiPartIdentifier != null) return c.MultiPartIdentifier.Identifiers.Last().Value;
        return "";
    }

    static bool Matches(string alias, TableInfo t, string qualifier) =>
        alias.Equals(qualifier, StringComparison.OrdinalIgnoreCase) || (t != null && t.Name.Equals(qualifier, StringComparison.OrdinalIgnoreCase));

    public ColumnInfo Resolve(ColumnReferenceExpression c, Scope sc)
    {
        var ids = c.MultiPartIdentifier?.Identifiers;
        if (ids == null || ids.Count == 0) return null;
        string col = ids[^1].Value, qual = ids.Count >= 2 ? ids[^2].Value : null;
        for (var s = sc; s != null; s = s.Parent)
            foreach (var (alias, table) in s.Tables)
            {
                if (table == null || (qual != null && !Matches(alias, table, qual))) continue;
                var found = table.Find(col);
                if (found != null) return found;
            }
        return null;
    }

    public SqlType Infer(ScalarExpression e, Scope sc)
    {
        switch (e)
        {
            case ColumnReferenceExpression c: return Resolve(c, sc)?.Type;
            case IntegerLiteral i: return long.TryParse(i.Value, out var l) && l is >= int.MinValue and <= int.MaxValue ? SqlType.Int : new(SqlKind.Decimal, 0, 19, 0);
            case NumericLiteral n:
                string digits = n.Value.TrimStart('-', '+');
                int dot = digits.IndexOf('.');
                int scale = dot < 0 ? 0 : digits.Length - dot - 1;
                return new(SqlKind.Decimal, 0, Math.Max(digits.Replace(".", "").Length, 1), scale);
            case RealLiteral: return SqlType.Float;
            case MoneyLiteral: return SqlType.Money;
            case StringLiteral s: return new(s.IsNational ? SqlKind.NVarChar : SqlKind.VarChar, Math.Max(1, s.Value.Length));
            case BinaryLiteral: return new(SqlKind.VarBinary, 8000);
            case NullLiteral: return null;
            case VariableReference v: return _vars.TryGetValue(v.Name, out var var) ? var.Type : null;
            case GlobalVariableExpression g:
                return g.Name.ToUpperInvariant() switch
                {
                    "@@IDENTITY" => SqlType.Identity, "@@VERSION" or "@@SERVERNAME" => SqlType.SysName, _ => SqlType.Int,
                };
            case ParenthesisExpression p: return Infer(p.Expression, sc);
            case UnaryExpression u: return Infer(u.Expression, sc);
            case BinaryExpression b: return Binary(b, sc);
            case CastCall cc: return CastType(cc.DataType);
            case ConvertCall cv: return CastType(cv.DataType);
            case TryCastCall tc: return CastType(tc.DataType);
            case TryConvertCall tv: return CastType(tv.DataType);
            case CoalesceExpression co: return Highest(co.Expressions.Select(x => Infer(x, sc)));
            case NullIfExpression ni: return Infer(ni.FirstExpression, sc);
            case IIfCall iif: return Highest(new[] { Infer(iif.ThenExpression, sc), Infer(iif.ElseExpression, sc) });
            case SearchedCaseExpression sce:
                return Highest(sce.WhenClauses.Select(w => Infer(w.ThenExpression, sc)).Append(sce.ElseExpression == null ? null : Infer(sce.ElseExpression, sc)));
            case SimpleCaseExpression sim:
                return Highest(sim.WhenClauses.Select(w => Infer(w.ThenExpression, sc)).Append(sim.ElseExpression == null ? null : Infer(sim.ElseExpression, sc)));
            case ScalarSubquery sq: return Columns(sq.QueryExpression, sc)?.FirstOrDefault()?.Type;
            case LeftFunctionCall lf: return StringResult(lf.Parameters.Count > 0 ? Infer(lf.Parameters[0], sc) : null);
            case RightFunctionCall rf: return StringResult(rf.Parameters.Count > 0 ? Infer(rf.Parameters[0], sc) : null);
            case ParameterlessCall pc: return pc.ParameterlessCallType == ParameterlessCallType.CurrentTimestamp ? SqlType.DateTime : SqlType.SysName;
            case FunctionCall f: return Function(f, sc);
        }
        return null;
    }

    /// <summary>The type of CAST(x AS t): a character type without a length has 30 characters.</summary>
    public static SqlType CastType(DataTypeReference r)
    {
        var t = SqlType.FromReference(r);
        if (t.IsString && r is SqlDataTypeReference s && s.Parameters.Count == 0 && t.Length > 0) return new(t.Kind, 30);
        return t;
    }

    static SqlType StringResult(SqlType arg) =>
        arg != null && arg.IsString ? (arg.Kind is SqlKind.NText or SqlKind.Xml ? SqlType.NVarCharMax : arg.Kind == SqlKind.Text ? new(SqlKind.VarChar, -1) : arg)
        : arg?.Kind == SqlKind.UniqueIdentifier ? SqlType.NVarChar(36) : new(SqlKind.VarChar, 8000);

    public static SqlType Highest(IEnumerable<SqlType> types) =>
        types.Where(t => t != null).OrderByDescending(t => t.Precedence).ThenByDescending(t => t.Length < 0 ? int.MaxValue : t.Length).FirstOrDefault();

    /// <summary>True when '+' between these types concatenates text.</summary>
    public static bool IsConcatenation(SqlType a, SqlType b) =>
        (a?.IsString == true || b?.IsString == true) && a?.IsNumeric != true && b?.IsNumeric != true && a?.IsDate != true && b?.IsDate != true;

    SqlType Binary(BinaryExpression b, Scope sc)
    {
        var x = Infer(b.FirstExpression, sc);
        var y = Infer(b.SecondExpression, sc);
        if (b.BinaryExpressionType == BinaryExpressionType.Add && IsConcatenation(x, y))
        {
            bool unicode = x?.IsUnicode == true || y?.IsUnicode == true;
            int len = x == null || y == null || x.Length < 0 || y.Length < 0 ? -1 : x.Length + y.Length;
            int max = unicode ? 4000 : 8000;
            return new(unicode ? SqlKind.NVarChar : SqlKind.VarChar, len > max ? -1 : len);
        }
        if (x == null) return y;
        if (y == null) return x;
        if (x.IsDate && y.IsNumeric) return x;
        var high = x.Precedence >= y.Precedence ? x : y;
        if (high.IsString) high = x.IsNumeric ? x : y.IsNumeric ? y : high;
        if (high.Kind != SqlKind.Decimal) return high.Kind == SqlKind.Bit ? SqlType.Int : high;
        int sx = x.Kind == SqlKind.Decimal ? x.Scale : 0, sy = y.Kind == SqlKind.Decimal ? y.Scale : 0;
        if (x.Kind is SqlKind.Money or SqlKind.SmallMoney) sx = 4;
        if (y.Kind is SqlKind.Money or SqlKind.SmallMoney) sy = 4;
        // Precision is always 38 here, multiplication scale is capped at 18 and division scale is
        // max(6, min(s1 + 10, 18)). SQL Server instead derives both from the operands' precision
        // and scale, for example a division scale of max(6, s1 + p2 + 1).
        int scale = b.BinaryExpressionType switch
        {
            BinaryExpressionType.Multiply => Math.Min(sx + sy, 18),
            BinaryExpressionType.Divide => Math.Max(6, Math.Min(sx + 10, 18)),
            _ => Math.Max(sx, sy),
        };
        return new(SqlKind.Decimal, 0, 38, scale);
    }

    SqlType Function(FunctionCall f, Scope sc)
    {
        SqlType Arg(int i) => i < f.Parameters.Count ? Infer(f.Parameters[i], sc) : null;
        string name = f.FunctionName.Value.ToUpperInvariant();
        if (f.CallTarget != null && name == "VALUE" && f.Parameters.Count == 2 && f.Parameters[1] is StringLiteral type)
            return SqlType.Parse(type.Value);
        switch (name)
        {
            // ROW_NUMBER, RANK and DENSE_RANK are typed int here, while SQL Server returns bigint
            // for them.
            case "COUNT": case "LEN": case "CHARINDEX": case "DATEDIFF": case "DATEPART": case "YEAR": case "MONTH": case "DAY":
            case "PATINDEX": case "DATALENGTH": case "OBJECT_ID": case "DB_ID": case "ISNUMERIC": case "ROW_NUMBER": case "RANK":
            case "DENSE_RANK": case "@@ROWCOUNT":
                return SqlType.Int;
            case "COUNT_BIG": return SqlType.BigInt;
            // SYSDATETIME is typed datetime here, while SQL Server returns datetime2(7).
            case "GETDATE": case "GETUTCDATE": case "SYSDATETIME": return SqlType.DateTime;
            case "DATEADD": return Arg(2)?.IsDate == true ? Arg(2) : SqlType.DateTime;
            case "NEWID": return SqlType.Guid;
            case "SCOPE_IDENTITY": case "IDENT_CURRENT": return SqlType.Identity;
            case "SERVERPROPERTY": case "DB_NAME": case "SUSER_SNAME": case "OBJECT_NAME": return SqlType.SysName;
            case "ISNULL": return Arg(0) ?? Arg(1);
            case "SUM":
            {
                var a = Arg(0);
                if (a == null) return null;
                return a.Kind switch
                {
                    SqlKind.TinyInt or SqlKind.SmallInt or SqlKind.Int or SqlKind.Bit => SqlType.Int,
                    SqlKind.SmallMoney => SqlType.Money, SqlKind.Real => SqlType.Float,
                    SqlKind.Decimal => new(SqlKind.Decimal, 0, 38, a.Scale), _ => a,
                };
            }
            case "AVG":
            {
                var a = Arg(0);
                if (a == null) return null;
                return a.Kind switch
                {
                    SqlKind.TinyInt or SqlKind.SmallInt or SqlKind.Int or SqlKind.Bit => SqlType.Int,
                    SqlKind.SmallMoney => SqlType.Money, SqlKind.Real => SqlType.Float,
                    SqlKind.Decimal => new(SqlKind.Decimal, 0, 38, Math.Max((int)a.Scale, 6)), _ => a,
                };
            }
            case "MIN": case "MAX": case "ABS": case "CEILING": case "FLOOR": case "ROUND": case "SIGN":
                return Arg(0);
            case "POWER": case "SQRT": case "EXP": case "LOG": case "LOG10": case "RAND": case "PI": return SqlType.Float;
            case "SUBSTRING": case "LTRIM": case "RTRIM": case "TRIM": case "UPPER": case "LOWER": case "REPLACE": case "REPLICATE":
            case "STUFF": case "REVERSE":
                return StringResult(Arg(0));
            case "STR": case "SPACE": case "CHAR": return new(SqlKind.VarChar, 8000);
            case "NCHAR": return SqlType.NVarChar(1);
            // CONCAT is always nvarchar(max) here, while SQL Server picks varchar or nvarchar and
            // the length from its arguments.
            case "CONCAT": return SqlType.NVarCharMax;
        }
        // Any function not listed, including user-defined ones, gets no type (null) here, whereas
        // SQL Server always knows a result type.
        return null;
    }

    public static string TypeText(SqlType t) => t?.ToString() ?? "";

    public static string Invariant(long v) => v.ToString(CultureInfo.InvariantCulture);
}
