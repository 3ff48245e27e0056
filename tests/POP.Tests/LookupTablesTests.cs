/*
 * Runs each look-up table's data object through the same cycle on a fresh database. Rows are read
 * with a plain adapter, added and edited in a DataSet, then saved and deleted in a TestDatabase
 * transaction and checked with direct SQL. DataObjects pairs each table with its name column and
 * its Update and Delete, held as delegates so one loop covers all five. The unit-of-measure object
 * is checked separately because its methods take Hashtables and a bare transaction. The last two
 * tests cover refusing a stale charge and writing only through the caller's transaction.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using MELDADEX.POP.Common;
using MELDADEX.POP.DB;
using Xunit;

namespace POP.Tests
{
    /// <summary>
    /// Look-up tables upkeep through DataAccess.DO and doBaseUom.
    /// </summary>
    public class LookupTablesTests
    {
        /// <summary>
        /// These delegates match the Update and Delete signatures, so method groups from different
        /// data objects can fill one array.
        /// </summary>
        private delegate void Save(DataSet ds, SqlConnection cn, SqlTransaction tr);
        private delegate void Remove(int id, SqlConnection cn, SqlTransaction tr);

        // Each look-up table's data object, with the column that holds its name.
        private static (string Table, string Name, Save Update, Remove Delete)[] DataObjects(string cs)
        {
            ObjectBroker o = new DataAccess(new SessionApp(cs), 1).DO;
            return new (string, string, Save, Remove)[]
            {
                ("POA_ShipVia", "Name", o.ShipVia.Update, o.ShipVia.Delete),
                ("POA_Purchaser", "Name", o.Purchaser.Update, o.Purchaser.Delete),
                ("POA_PayTerm", "Name", o.PayTerm.Update, o.PayTerm.Delete),
                ("POA_Charge", "Description", o.Charge.Update, o.Charge.Delete),
                ("POH_ReqBatch", "Name", o.Batch.Update, o.Batch.Delete),
            };
        }

        private static DataSet Load(string cs, string table)
        {
            var ds = new DataSet();
            // The adapter opens and closes its own connection from the string. SELECT * gives the
            // DataSet the table's full column set even when it has no rows.
            new SqlDataAdapter("SELECT * FROM " + table, cs).Fill(ds, table);
            return ds;
        }

        private static DataRow AddRow(DataSet ds, string nameColumn, string code, string name)
        {
            DataTable t = ds.Tables[0];
            DataRow row = t.NewRow();
            row["Code"] = code;
            row[nameColumn] = name;
            row["Inactive"] = false;
            t.Rows.Add(row);
            return row;
        }

        [Fact]
        public void LookupTablesAreSavedAndDeleted()
        {
            string cs = TestDatabase.Create();
            foreach (var d in DataObjects(cs))
            {
                DataSet ds = Load(cs, d.Table);
                DataRow first = AddRow(ds, d.Name, "A1", "First"), second = AddRow(ds, d.Name, "B2", "Second");
                TestDatabase.InTransaction(cs, (cn, tr) => d.Update(ds, cn, tr));
                // IDs are read from the rows after Update, so Update writes the new keys back. The
                // second key being larger shows the rows were inserted in the order added.
                int id = (int)first["ID"];
                Assert.True(id > 0 && (int)second["ID"] > id, d.Table);
                Assert.Equal("Second", TestDatabase.Scalar(cs, $"SELECT {d.Name} FROM {d.Table} WHERE ID = @ID", new SqlParameter("@ID", second["ID"])));

                first[d.Name] = "Changed";
                second.Delete();
                TestDatabase.InTransaction(cs, (cn, tr) => d.Update(ds, cn, tr));
                // Single shows the deleted row is gone, and the remaining row keeps its ID with
                // the changed name.
                DataRow left = TestDatabase.Table(cs, $"SELECT ID, {d.Name} FROM {d.Table}").Rows.Cast<DataRow>().Single();
                Assert.Equal((id, "Changed"), ((int)left["ID"], (string)left[d.Name]));

                TestDatabase.InTransaction(cs, (cn, tr) => d.Delete(id, cn, tr));
                Assert.Equal(0, TestDatabase.Scalar(cs, $"SELECT COUNT(*) FROM {d.Table}"));
            }

            var uom = new doBaseUom();
            // The inactive tender is there so SelectTenderData can be seen to leave it out.
            TestDatabase.Execute(cs, "INSERT INTO Tender (Description, Inactive) VALUES (N'Cash', 0); INSERT INTO Tender (Description, Inactive) VALUES (N'Cheque', 1)");
            using var cn = new SqlConnection(cs);
            int each = 0;
            TestDatabase.InTransaction(cs, (c, tr) =>
            {
                // InsertUOM returns the new ID and UpdateUOM the number of rows changed; both take
                // only the transaction, which carries its connection.
                each = uom.InsertUOM(tr, new Hashtable { ["Code"] = "EA", ["ExtCode"] = "", ["Name"] = "Each", ["Inactive"] = false });
                Assert.Equal(1, uom.UpdateUOM(tr, new Hashtable { ["ID"] = each, ["Code"] = "EA", ["ExtCode"] = "x", ["Name"] = "Each one", ["Inactive"] = false }));
            });
            DataSet list = uom.SelectUOMData(cn);
            Assert.Equal("Each one", list.Tables["UOM"].Rows.Cast<DataRow>().Single(r => (int)r["ID"] == each)["Name"]);

            // The table held only the unit just inserted, so Rows[0] is that unit.
            list.Tables["UOM"].Rows[0]["Name"] = "Piece";
            AddRow(list, "Name", "BX", "Box");
            TestDatabase.InTransaction(cs, (c, tr) => uom.Update(list, c, tr));
            Assert.Equal("Piece", TestDatabase.Scalar(cs, "SELECT Name FROM POA_UOM WHERE ID = @ID", new SqlParameter("@ID", each)));
            // Update wrote the box's new ID back into its row, and that ID is kept for the check
            // after the delete.
            int box = (int)list.Tables["UOM"].Rows[1]["ID"];
            TestDatabase.InTransaction(cs, (c, tr) => uom.Delete(each, tr));
            DataRow only = uom.SelectUOMData(cn).Tables["UOM"].Rows.Cast<DataRow>().Single();
            Assert.Equal((box, "Box"), ((int)only["ID"], (string)only["Name"]));

            var tenders = uom.SelectTenderData(cn).Tables[0].Rows.Cast<DataRow>().Select(r => ((int)r["ID"], (string)r["Description"]));
            Assert.Equal(new[] { (0, "<none>"), (1, "Cash") }, tenders);
        }

        [Fact]
        public void StaleChargeIsRefused()
        {
            string cs = TestDatabase.Create();
            var d = DataObjects(cs).Single(x => x.Table == "POA_Charge");
            DataSet ds = Load(cs, d.Table);
            DataRow row = AddRow(ds, d.Name, "FRT", "Freight");
            TestDatabase.InTransaction(cs, (cn, tr) => d.Update(ds, cn, tr));
            row[d.Name] = "Read again";
            // Saving twice in a row succeeds, so each save refreshes the row's stamp.
            TestDatabase.InTransaction(cs, (cn, tr) => d.Update(ds, cn, tr));

            // Someone else saves the charge after it was read.
            TestDatabase.Execute(cs, "UPDATE POA_Charge SET LastUpdated = @T", new SqlParameter("@T", new DateTime(2020, 1, 2)));
            row[d.Name] = "Mine";
            Assert.Throws<DBConcurrencyException>(() => TestDatabase.InTransaction(cs, (cn, tr) => d.Update(ds, cn, tr)));
            // RejectChanges restores the row as read, so the delete carries the same stale stamp
            // and is refused too.
            ds.RejectChanges();
            row.Delete();
            Assert.Throws<DBConcurrencyException>(() => TestDatabase.InTransaction(cs, (cn, tr) => d.Update(ds, cn, tr)));
            // Neither the refused edit nor the refused delete reached the table.
            Assert.Equal("Read again", TestDatabase.Scalar(cs, "SELECT Description FROM POA_Charge"));
        }

        [Fact]
        public void RowsAreWrittenInTheCallersTransaction()
        {
            string cs = TestDatabase.Create();
            foreach (var d in DataObjects(cs))
            {
                TestDatabase.Execute(cs, $"INSERT INTO {d.Table} (Code, {d.Name}) VALUES (N'OLD', N'Kept')");
                int kept = Convert.ToInt32(TestDatabase.Scalar(cs, $"SELECT ID FROM {d.Table}"));
                DataSet ds = Load(cs, d.Table);
                ds.Tables[0].Rows[0][d.Name] = "Changed";
                AddRow(ds, d.Name, "NEW", "New");
                TestDatabase.InTransaction(cs, (cn, tr) =>
                {
                    d.Update(ds, cn, tr);
                    d.Delete(kept, cn, tr);
                    // Inside the transaction only the new row is visible, so the edit, the insert
                    // and the delete all ran on the caller's transaction.
                    Assert.Equal("NEW", new SqlCommand($"SELECT Code FROM {d.Table}", cn, tr).ExecuteScalar());
                }, commit: false);
                // After the rollback only the original row remains with its old name, so nothing
                // was written outside the transaction.
                DataRow left = TestDatabase.Table(cs, $"SELECT ID, {d.Name} FROM {d.Table}").Rows.Cast<DataRow>().Single();
                Assert.Equal((kept, "Kept"), ((int)left["ID"], (string)left[d.Name]));
            }
        }
    }
}
