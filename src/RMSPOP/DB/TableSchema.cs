using System.Collections.Generic;

namespace MELDADEX.RMSPOP.DB
{
    /// <summary>
    /// How a filter screen shows and edits a column.
    /// </summary>
    public enum rrTableColumnType
    {
        String,
        Code,
        Integer,
        Currency,
        Date,
        DateTime,
        Boolean,
        Option
    }

    /// <summary>
    /// A column of a filter-screen table. Table and Column name where the value comes from when it
    /// is not the column of the same name in the table itself. OptionKind and OptionData describe
    /// its choices: 0 a ';' list of labels whose place is the value, 1 the name of a look-up list,
    /// 9 "value:label" pairs joined by ';'.
    /// </summary>
    public class rrTableColumn
    {
        public rrTableColumn(string name, string caption, rrTableColumnType type)
            : this(name, caption, type, null, null, 0, null)
        {
        }

        public rrTableColumn(string name, string caption, rrTableColumnType type, int optionKind, string optionData)
            : this(name, caption, type, null, null, optionKind, optionData)
        {
        }

        public rrTableColumn(string name, string caption, rrTableColumnType type, string table, string column)
            : this(name, caption, type, table, column, 0, null)
        {
        }

        public rrTableColumn(string name, string caption, rrTableColumnType type, string table, string column, int optionKind, string optionData)
        {
            Name = name;
            Caption = caption;
            Type = type;
            Table = table;
            Column = column;
            OptionKind = optionKind;
            OptionData = optionData;
        }

        public string Name { get; }
        public string Caption { get; }
        public rrTableColumnType Type { get; }
        public string Table { get; }
        public string Column { get; }
        public int OptionKind { get; }
        public string OptionData { get; }
    }

    /// <summary>
    /// A table that the screen's table joins: Table.Column = LocalColumn, with an optional extra
    /// condition.
    /// </summary>
    public class rrTableRelation
    {
        public rrTableRelation(string table, string column, string localColumn)
            : this(table, column, localColumn, false, null)
        {
        }

        public rrTableRelation(string table, string column, string localColumn, bool inner, string condition)
        {
            Table = table;
            Column = column;
            LocalColumn = localColumn;
            Inner = inner;
            Condition = condition;
        }

        public string Table { get; }
        public string Column { get; }
        public string LocalColumn { get; }
        public bool Inner { get; }
        public string Condition { get; }
    }

    /// <summary>
    /// The schema of a filter screen: the source table, its name on screen, its key column, its
    /// columns and the tables it joins.
    /// </summary>
    public class rrTable
    {
        public rrTable(string source, string name, string key)
        {
            Source = source;
            Name = name;
            Key = key;
        }

        public string Source { get; }
        public string Name { get; }
        public string Key { get; }
        public List<rrTableColumn> Columns { get; } = new List<rrTableColumn>();
        public List<rrTableRelation> Relations { get; } = new List<rrTableRelation>();

        public void AddColumn(rrTableColumn column)
        {
            Columns.Add(column);
        }

        public void AddRelation(rrTableRelation relation)
        {
            Relations.Add(relation);
        }
    }

    /// <summary>
    /// The filter-screen tables of an application. This base knows none: an application's subclass
    /// answers its keys and hands the others here.
    /// </summary>
    public class TableSchema
    {
        protected SessionRMS _session;

        public TableSchema(SessionRMS session)
        {
            _session = session;
        }

        public virtual rrTable this[string index]
        {
            get { return null; }
        }

        public virtual void AddColumns(rrTable table, string index)
        {
        }
    }

    /// <summary>
    /// The SQL of the look-up lists of an application. This base answers the store's own lists,
    /// each as ID, Code and Name ordered by Name, in any letter case; other names give null.
    /// </summary>
    public class TableListMgt
    {
        protected SessionRMS _session;

        public TableListMgt(SessionRMS session)
        {
            _session = session;
        }

        public virtual string this[string index]
        {
            get
            {
                switch (index.ToLower())
                {
                    case "department":
                        return "SELECT ID, Code, Name FROM Department ORDER BY Name ";
                    case "category":
                        return "SELECT ID, Code, Name FROM Category ORDER BY Name ";
                    case "supplier":
                        return "SELECT ID, Code, SupplierName AS Name FROM Supplier ORDER BY Name ";
                    case "currency":
                        return "SELECT ID, Code, Code AS Name FROM Currency ORDER BY Name ";
                    case "itemtax":
                        return "SELECT ID, Code, Description AS Name FROM ItemTax ORDER BY Name ";
                    case "cashier":
                        return "SELECT ID, Number AS Code, Name FROM Cashier ORDER BY Name ";
                    default:
                        return null;
                }
            }
        }
    }
}
