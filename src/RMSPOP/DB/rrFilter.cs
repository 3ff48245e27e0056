using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Text.RegularExpressions;

namespace MELDADEX.RMSPOP.DB
{
    /// <summary>
    /// One condition of a filter screen: a column, an SQL comparison operator ("=", "&lt;&gt;",
    /// "&lt;", "&gt;=", "LIKE", ...) and the value it is compared with.
    /// </summary>
    public class rrFilterCondition
    {
        public rrFilterCondition(rrTableColumn column, string op, object value)
        {
            Column = column;
            Operator = op;
            Value = value;
        }

        public rrTableColumn Column { get; }
        public string Operator { get; }
        public object Value { get; }
    }

    /// <summary>
    /// What the user asked for on a filter screen: its conditions, all of which must hold.
    /// </summary>
    public class rrFilterQuery
    {
        public ArrayList Filters { get; set; } = new ArrayList();
    }

    /// <summary>
    /// The query that a filter runs on: the select with its FROM, the joins, the fixed filters
    /// that always apply, and the tables the joins bring in.
    /// </summary>
    public class rrQuery
    {
        public rrQuery(string select) : this(select, null, null, null)
        {
        }

        public rrQuery(string select, string joins, string filters, string sets)
        {
            Select = select;
            Joins = joins;
            Filters = filters;
            Sets = sets;
        }

        public string Select { get; set; }
        public string Joins { get; set; }
        public string Filters { get; set; }
        public string Sets { get; set; }
    }

    /// <summary>
    /// A filter applied to a query, with its sort order and row limit.
    /// </summary>
    public class rrTableQuery
    {
        public rrTableQuery(rrFilterQuery filter)
        {
            Filter = filter;
        }

        public rrFilterQuery Filter { get; }
        public rrQuery Query { get; set; }
        public string SortColumn { get; set; }
        public bool WithLimit { get; set; }
        public int MaxRecords { get; set; }
    }

    public static class rrFilterSql
    {
        /// <summary>
        /// The same command as BuildSelect(query): the flag some callers pass does not change it.
        /// </summary>
        public static SqlCommand BuildSelect(rrTableQuery query, bool flag)
        {
            return BuildSelect(query);
        }

        /// <summary>
        /// The command (text, no connection) that runs query: "SELECT " unless the select text
        /// already starts with SELECT or INSERT, "TOP n" when WithLimit and MaxRecords &gt; 0,
        /// the select and the joins, WHERE the fixed filters word for word and each condition of
        /// the filter as [table].[column] op @parameter (table A, the query's own source, when the
        /// column names none), and ORDER BY SortColumn when it is set.
        /// </summary>
        public static SqlCommand BuildSelect(rrTableQuery query)
        {
            SqlCommand cmd = new SqlCommand();
            string select = query.Query.Select.TrimStart();
            string top = query.WithLimit && query.MaxRecords > 0 ? "TOP " + query.MaxRecords + " " : "";
            Match head = Regex.Match(select, @"^SELECT\s+(DISTINCT\s+)?", RegexOptions.IgnoreCase);
            if (head.Success)
                select = select.Insert(head.Length, top);
            else if (!select.StartsWith("INSERT", StringComparison.OrdinalIgnoreCase))
                select = "SELECT " + top + select;

            List<string> where = new List<string>();
            if (!string.IsNullOrEmpty(query.Query.Filters))
                where.Add("(" + query.Query.Filters + ")");
            if (query.Filter != null && query.Filter.Filters != null)
            {
                foreach (rrFilterCondition condition in query.Filter.Filters)
                {
                    string name = "@rrF" + cmd.Parameters.Count;
                    string column = "[" + (condition.Column.Table ?? "A") + "].[" + (condition.Column.Column ?? condition.Column.Name) + "]";
                    where.Add("(" + column + " " + condition.Operator + " " + name + ")");
                    cmd.Parameters.AddWithValue(name, condition.Value ?? DBNull.Value);
                }
            }

            string text = select;
            if (!string.IsNullOrEmpty(query.Query.Joins))
                text += " " + query.Query.Joins;
            if (where.Count > 0)
                text += " WHERE " + string.Join(" AND ", where);
            if (!string.IsNullOrEmpty(query.SortColumn))
                text += " ORDER BY " + query.SortColumn;
            cmd.CommandText = text;
            cmd.CommandType = CommandType.Text;
            return cmd;
        }
    }
}
