/*
 * Runs the library end to end against one database. It first makes sure the store's tables and the
 * add-on's exist, then saves settings through DataAccess.Config and reads them back, then saves
 * one ship-via row through the data objects and looks it up by a prefix of its code. Every write
 * gets its own connection and transaction, committed right after the call. The reads go through
 * the session built from the same connection string.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Text.RegularExpressions;
using MELDADEX.POP.Common;
using MELDADEX.POP.DB;

// Uses the library against a running SQL Server (or the stand-in, see README.md):
//   dotnet run --project example -- "Server=127.0.0.1,14330;Database=Store;User Id=sa;Password=x;Encrypt=false"
string connectionString = args.Length > 0 ? args[0]
    : "Server=127.0.0.1,14330;Database=Store;User Id=sa;Password=x;Encrypt=false";

using (var cn = new SqlConnection(connectionString))
{
    cn.Open();
    // As an installer would: the store's tables, then the add-on's, where the database lacks them.
    InstallIfMissing(cn, "Item", "StoreDatabase.sql");
    // The add-on script runs second, after the store's tables exist. Each table name is only a
    // marker, so a script whose marker table exists is skipped entirely, even if other tables it
    // creates are missing.
    InstallIfMissing(cn, "POA_ShipVia", "POP.sql");
}

var session = new SessionApp(connectionString);
var dataAccess = new DataAccess(session, 1);

// Settings: save some, then read them back.
ConfigApp config = dataAccess.Config.ReadConfig();
config.ItemKitReorder = true;
// Wraps through 0 to 4, so each run writes a value different from the stored one: 4 becomes 0, and
// 2 becomes 3.
config.SortEntries = (config.SortEntries + 1) % 5;
config.MatixLayoutCol = 4;
config.PathPurchaseOrder = "orders";
using (var cn = new SqlConnection(connectionString))
{
    cn.Open();
    using (SqlTransaction tr = cn.BeginTransaction())
    {
        dataAccess.Config.WriteConfig(config, tr);
        tr.Commit();
    }
}
ConfigApp read = dataAccess.Config.ReadConfig();
Console.WriteLine("Settings saved with SortEntries={0}, read back: ItemKitReorder={1} SortEntries={2} MatixLayoutCol={3} PathPurchaseOrder={4}",
    config.SortEntries, read.ItemKitReorder, read.SortEntries, read.MatixLayoutCol, read.PathPurchaseOrder);

// A ship-via saved through the data objects, then found by the prefix of its code.
string code = "EX" + Guid.NewGuid().ToString("N").Substring(0, 10).ToUpperInvariant();
var ds = new DataSet();
DataTable shipVia = ds.Tables.Add("ShipVia");
shipVia.Columns.Add("ID", typeof(int));
shipVia.Columns.Add("Code", typeof(string));
shipVia.Columns.Add("ExtCode", typeof(string));
shipVia.Columns.Add("Name", typeof(string));
shipVia.Columns.Add("Inactive", typeof(bool));
// ID 0 only fills the column for the new row. Rows.Add leaves the row in the Added state, so the
// row is sent as an insert.
shipVia.Rows.Add(0, code, "", "Example courier", false);
using (var cn = new SqlConnection(connectionString))
{
    cn.Open();
    using (SqlTransaction tr = cn.BeginTransaction())
    {
        dataAccess.DO.ShipVia.Update(ds, cn, tr);
        tr.Commit();
    }
}
// Drops the last two characters, so the lookup goes by a prefix rather than the whole code. For
// example, the 12-character code EXAB12CD34EF gives EXAB12CD34.
string prefix = code.Substring(0, code.Length - 2);
recShipVia found = dataAccess.Record.GetShipVia(prefix, 3, false, null);
Console.WriteLine("Ship-via saved with ID {0}; found by prefix {1}: ID {2}, {3} {4}",
    shipVia.Rows[0]["ID"], prefix, found.ID, found.Code, found.Name);

static void InstallIfMissing(SqlConnection cn, string table, string script)
{
    var check = new SqlCommand("SELECT COUNT(*) FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_NAME = @Table", cn);
    check.Parameters.AddWithValue("@Table", table);
    if (Convert.ToInt32(check.ExecuteScalar()) > 0)
        return;
    string text = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Database", script));
    // GO is a batch separator of client tools, not T-SQL, so the script is split on lines holding
    // only GO in any case. For example, "CREATE TABLE A ...\nGO\nCREATE VIEW V ..." gives two
    // batches, and blank pieces are skipped.
    foreach (string batch in Regex.Split(text, @"^\s*GO\s*$", RegexOptions.Multiline | RegexOptions.IgnoreCase))
        if (batch.Trim().Length > 0)
            new SqlCommand(batch, cn).ExecuteNonQuery();
    Console.WriteLine("Installed {0}", script);
}
