/*
 * Reads and writes the numbered settings of one application as rows of POP_Configuration, keyed by
 * application and entry number. Read fills a dsConfig whose rows start unchanged. Callers then
 * change entries through SetText or SetData, which find rows by entry number and add missing ones.
 * Update then sends only the added rows as INSERTs and the changed rows as UPDATEs, inside the
 * caller's transaction.
 */
using System;
using System.Data;
using System.Data.SqlClient;

namespace MELDADEX.RMSPOP.DB
{
    /// <summary>
    /// The numbered configuration entries of one application, each with a short text and a long
    /// data value, in the table POP_Configuration.
    /// </summary>
    public class DbConfig
    {
        private const string SelectSql = "SELECT AppID, EntryID, [Text], [Data] FROM POP_Configuration WHERE AppID = @AppID";
        private const string InsertSql = "INSERT INTO POP_Configuration (AppID, EntryID, [Text], [Data]) VALUES (@AppID, @EntryID, @Text, @Data)";
        private const string UpdateSql = "UPDATE POP_Configuration SET [Text] = @Text, [Data] = @Data WHERE AppID = @AppID AND EntryID = @EntryID";

        private readonly SessionRMS session;
        private readonly int appID;

        public DbConfig(SessionRMS session, int appid)
        {
            this.session = session;
            this.appID = appid;
        }

        public dsConfig Read()
        {
            dsConfig ds = new dsConfig(appID);
            using (SqlConnection connection = new SqlConnection(session.ConnectionString))
            using (SqlDataAdapter adapter = new SqlDataAdapter(SelectSql, connection))
            {
                // The adapter opens the closed connection for Fill and closes it again afterwards,
                // so no Open call is needed.
                adapter.SelectCommand.Parameters.Add(new SqlParameter("@AppID", appID));
                adapter.Fill(ds.Config);
            }
            // All rows end Unchanged, so a later Update sends only what SetText or SetData
            // altered.
            ds.AcceptChanges();
            return ds;
        }

        /// <summary>
        /// Writes the new and changed entries of ds in the transaction tran.
        /// </summary>
        public void Update(dsConfig ds, SqlTransaction tran)
        {
            // No DeleteCommand is set, so entries can only be added or changed; a row marked
            // deleted makes the adapter throw.
            using (SqlDataAdapter adapter = new SqlDataAdapter())
            {
                adapter.InsertCommand = CreateCommand(InsertSql, tran);
                adapter.UpdateCommand = CreateCommand(UpdateSql, tran);
                adapter.Update(ds.Config);
            }
        }

        private static SqlCommand CreateCommand(string sql, SqlTransaction tran)
        {
            // The command runs on the transaction's own connection. Each parameter takes its value
            // from the row column named last in its Add call.
            SqlCommand cmd = new SqlCommand(sql, tran.Connection, tran);
            cmd.Parameters.Add("@AppID", SqlDbType.Int, 4, "AppID");
            cmd.Parameters.Add("@EntryID", SqlDbType.Int, 4, "EntryID");
            cmd.Parameters.Add("@Text", SqlDbType.NVarChar, 255, "Text");
            cmd.Parameters.Add("@Data", SqlDbType.NText, 0, "Data");
            return cmd;
        }
    }

    /// <summary>
    /// The configuration entries of one application, by number.
    /// </summary>
    public class dsConfig : DataSet
    {
        private readonly int appID;

        public dsConfig(int appid)
        {
            appID = appid;
            Config = Tables.Add("Config");
            Config.Columns.Add("AppID", typeof(int));
            Config.Columns.Add("EntryID", typeof(int));
            Config.Columns.Add("Text", typeof(string));
            Config.Columns.Add("Data", typeof(string));
            // The key is EntryID alone, with AppID left out, because one set belongs to one
            // application. Rows.Find relies on this key, and a second row with the same entry
            // number is refused.
            Config.PrimaryKey = new[] { Config.Columns["EntryID"] };
        }

        public DataTable Config { get; }

        public string GetText(int entry, string defaultValue)
        {
            return GetValue(entry, "Text", defaultValue);
        }

        public string GetData(int entry, string defaultValue)
        {
            return GetValue(entry, "Data", defaultValue);
        }

        public void SetText(int entry, string value)
        {
            SetValue(entry, "Text", value);
        }

        public void SetData(int entry, string value)
        {
            SetValue(entry, "Data", value);
        }

        private string GetValue(int entry, string column, string defaultValue)
        {
            DataRow row = Config.Rows.Find(entry);
            // A missing row and a NULL value both give the default: with no row 7, GetText(7, "x")
            // returns "x".
            return row == null || row.IsNull(column) ? defaultValue : (string)row[column];
        }

        private void SetValue(int entry, string column, string value)
        {
            DataRow row = Config.Rows.Find(entry);
            if (row == null)
                row = Config.Rows.Add(appID, entry, null, null);
            row[column] = value;
        }
    }
}
