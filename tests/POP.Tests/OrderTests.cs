/*
 * Tests purchase orders end to end. Each test creates its own database, builds DataSets shaped
 * like the order tables, and saves them in a transaction through DO.Order.Update. It then reads
 * the rows back through Load or plain SQL. The Data helpers at the end of the file are shared with
 * the receipt tests. Set builds empty tables from the database schema. Relate lets a parent's
 * saved ID reach its child rows. Add fills a row from name/value pairs, and Run opens a
 * connection.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using MELDADEX.APP.Core.Shared.Contracts;
using MELDADEX.POP.Common;
using MELDADEX.POP.DB;
using Xunit;

namespace POP.Tests
{
    /// <summary>
    /// Purchase orders through DataAccess.DO.Order.
    /// </summary>
    public class OrderTests
    {
        /// <summary>
        /// Relates Order.ID to OrderEntry.OrderID and OrderEntry.ID to SerialEntry.EntryID, so the
        /// IDs a save gives an order and its lines reach their lines and serials.
        /// </summary>
        internal static DataSet OrderSet(string cs)
        {
            DataSet ds = Data.Set(cs, "POD_Order Order", "POD_OrderEntry OrderEntry", "POD_SerialNumber SerialEntry");
            Data.Relate(ds, "Order", "OrderEntry", "OrderID");
            Data.Relate(ds, "OrderEntry", "SerialEntry", "EntryID");
            return ds;
        }

        internal static int SaveNewOrder(string cs, DataAccess data, int status, params double[] quantities)
        {
            DataSet ds = OrderSet(cs);
            // Until the save, the row holds the local ID -1 from the negative auto-increment.
            DataRow order = Data.Add(ds.Tables["Order"], "Number", "PO-1", "SupplierID", 7, "Status", status);
            for (int i = 0; i < quantities.Length; i++)
                Data.Add(ds.Tables["OrderEntry"], "OrderID", order["ID"], "LineNumber", i + 1, "EntryType", 2, "EntryID", 40 + i,
                    "Quantity", quantities[i], "QtyReceived", quantities[i], "UnitCost", 2.5m);
            TestDatabase.InTransaction(cs, (cn, tr) => data.DO.Order.Update(ds, cn, tr));
            // Read after Update, so this is the ID the save wrote back, not -1.
            return (int)order["ID"];
        }

        [Fact]
        public void SavedOrderLoadsBackWithItsLinesAndSerial()
        {
            string cs = TestDatabase.Create();
            var data = new DataAccess(new SessionApp(cs), 1);
            DataSet ds = OrderSet(cs);
            DataRow order = Data.Add(ds.Tables["Order"], "Number", "PO-100", "SupplierID", 7, "AddrTo", "Main Street");
            DataRow line = Data.Add(ds.Tables["OrderEntry"], "OrderID", order["ID"], "LineNumber", 1, "EntryType", 2, "EntryID", 40, "Quantity", 5.0, "UnitCost", 2.5m);
            // The serial points at the line's local ID; the relation carries the line's saved ID
            // over to it.
            Data.Add(ds.Tables["SerialEntry"], "EntryID", line["ID"], "SerialNumber1", "SN-1");

            TestDatabase.InTransaction(cs, (cn, tr) => data.DO.Order.Update(ds, cn, tr));

            int id = (int)order["ID"];
            Assert.True(id > 0);
            Assert.Equal(id, line["OrderID"]);
            DataSet loaded = OrderSet(cs);
            // With the last argument false, no lines are held back; MatrixLinesLoadUnlessHidden
            // shows what true leaves out.
            Data.Run(cs, cn => data.DO.Order.Load(loaded, id, cn, false));
            Assert.Equal("Main Street", loaded.Tables["Order"].Rows[0]["AddrTo"]);
            DataRow entry = Assert.Single(loaded.Tables["OrderEntry"].Rows.Cast<DataRow>());
            Assert.Equal(5.0, entry["Quantity"]);
            Assert.Equal(2.5m, entry["UnitCost"]);
            DataRow serial = Assert.Single(loaded.Tables["SerialEntry"].Rows.Cast<DataRow>());
            Assert.Equal(entry["ID"], serial["EntryID"]);
            Assert.Equal("SN-1", serial["SerialNumber1"]);
            var serials = data.DO.Order.LoadSerialByOrderID(cs, id);
            // Each tuple holds three serial texts, then the serial row's ID, then the line's ID;
            // the two texts never set come back as empty strings.
            Assert.Equal(Tuple.Create("SN-1", "", "", (int)serial["ID"], (int)entry["ID"]), Assert.Single(serials));
        }

        [Fact]
        public void ChangesAndDeletionsAreSavedButAStaleOrderIsRefused()
        {
            string cs = TestDatabase.Create();
            var data = new DataAccess(new SessionApp(cs), 1);
            int id = SaveNewOrder(cs, data, 0, 5, 6);
            DataSet ds = OrderSet(cs);
            // No matrix class is set up here, so both lines load even with true.
            Data.Run(cs, cn => data.DO.Order.Load(ds, id, cn, true));
            ds.Tables["Order"].Rows[0]["Reference"] = "changed";
            ds.Tables["OrderEntry"].Rows[0]["Quantity"] = 8.0;
            ds.Tables["OrderEntry"].Rows[1].Delete();

            TestDatabase.InTransaction(cs, (cn, tr) => data.DO.Order.Update(ds, cn, tr));

            Assert.Equal("changed", TestDatabase.Scalar(cs, "SELECT Reference FROM POD_Order"));
            Assert.Equal(8.0, TestDatabase.Scalar(cs, "SELECT SUM(Quantity) FROM POD_OrderEntry"));

            // Changing LastUpdated behind the loaded DataSet makes its order row stale, so the
            // next save must be refused.
            TestDatabase.Execute(cs, "UPDATE POD_Order SET LastUpdated = '2001-01-01'");
            ds.Tables["Order"].Rows[0]["Reference"] = "again";
            Assert.Throws<DBConcurrencyException>(() => TestDatabase.InTransaction(cs, (cn, tr) => data.DO.Order.Update(ds, cn, tr)));
            // Nothing of the refused save remains: Reference keeps the value of the first save.
            Assert.Equal("changed", TestDatabase.Scalar(cs, "SELECT Reference FROM POD_Order"));
        }

        [Fact]
        public void SerialStatusIsUpdatedForTheItemsSerialOnly()
        {
            string cs = TestDatabase.Create();
            // Two Serial rows share the number SN-1 but belong to items 40 and 41, both with
            // status 2.
            TestDatabase.Execute(cs, "INSERT INTO Serial (ItemID, SerialNumber, SerialNumber2, SerialNumber3, Status) VALUES (40, 'SN-1', '', '', 2), (41, 'SN-1', '', '', 2)");
            var when = new DateTime(2026, 3, 1, 10, 30, 0);
            TestDatabase.InTransaction(cs, (cn, tr) => new DataAccess(new SessionApp(cs), 1).DO.Order.UpdatePODSerial(40, "SN-1", "", "", 0, when, tr));
            DataTable serials = TestDatabase.Table(cs, "SELECT Status, LastUpdated FROM Serial ORDER BY ItemID");
            Assert.Equal((0, when), ((int)serials.Rows[0]["Status"], (DateTime)serials.Rows[0]["LastUpdated"]));
            // Only item 40's row took status 0 and the given time; item 41's row kept 2, so the
            // match needs the item as well as the number.
            Assert.Equal(2, serials.Rows[1]["Status"]);
        }

        [Fact]
        public void MatrixLinesLoadUnlessHidden()
        {
            string cs = TestDatabase.Create();
            var data = new DataAccess(new SessionApp(cs), 1);
            // The fresh database gives this class ID 1, which makes item 41 a component of a class
            // with ClassType 0.
            TestDatabase.Execute(cs, "INSERT INTO ItemClass (ClassType) VALUES (0); INSERT INTO ItemClassComponent (ItemClassID, ItemID) VALUES (1, 41)");
            int id = SaveNewOrder(cs, data, 0, 5, 6);

            foreach (bool hide in new[] { false, true })
            {
                DataSet ds = OrderSet(cs);
                Data.Run(cs, cn => data.DO.Order.Load(ds, id, cn, hide));
                // Without hiding, both lines load (EntryIDs 40 and 41); with hiding, the line for
                // item 41 is left out.
                Assert.Equal(hide ? new[] { 40 } : new[] { 40, 41 }, ds.Tables["OrderEntry"].Rows.Cast<DataRow>().Select(r => (int)r["EntryID"]).OrderBy(e => e));
            }
        }

        [Fact]
        public void ViewCurrencyOptionIsUnsetUntilMemorizedThenFollowsTheLastChoice()
        {
            string cs = TestDatabase.Create();
            var data = new DataAccess(new SessionApp(cs), 1);
            Data.Run(cs, cn =>
            {
                // The option is a nullable bool: null while nothing was memorized for key 3.
                Assert.Null(data.DO.Order.GetOption_ViewLocalCurrency(cn, 3));
                data.DO.Order.MemorizeViewLocalCurrency(cn, 3, true);
                Assert.True(data.DO.Order.GetOption_ViewLocalCurrency(cn, 3));
                data.DO.Order.MemorizeViewLocalCurrency(cn, 3, false);
                Assert.False(data.DO.Order.GetOption_ViewLocalCurrency(cn, 3));
            });
            // One row after two memorize calls, so the second call changed the stored choice
            // instead of adding a row.
            Assert.Equal(1, TestDatabase.Scalar(cs, "SELECT COUNT(*) FROM POD_OrderExt"));
        }

        [Fact]
        public void InvoiceStatusClosesOnlyWhenNoLineIsOpen()
        {
            string cs = TestDatabase.Create();
            var data = new DataAccess(new SessionApp(cs), 1);
            // Status 5, with lines of quantity 4 and 2.
            int id = SaveNewOrder(cs, data, 5, 4, 2);
            DataTable lines = TestDatabase.Table(cs, "SELECT ID, Quantity FROM POD_OrderEntry ORDER BY ID");

            TestDatabase.InTransaction(cs, (cn, tr) => data.DO.Order.SetInvoicedQty((int)lines.Rows[0]["ID"], 4, DateTime.Now, tr));
            TestDatabase.InTransaction(cs, (cn, tr) => data.DO.Order.TestInvoiceStatus(id, DateTime.Now, tr));
            Assert.Equal((int)InvoiceStatus.None, TestDatabase.Scalar(cs, "SELECT InvStatus FROM POD_Order"));

            TestDatabase.InTransaction(cs, (cn, tr) =>
            {
                data.DO.Order.SetInvoicedQty((int)lines.Rows[1]["ID"], 1, DateTime.Now, tr);
                // Two calls of 1 on the line of 2 together close the order, so the invoiced
                // quantities add up rather than replace each other.
                data.DO.Order.SetInvoicedQty((int)lines.Rows[1]["ID"], 1, DateTime.Now, tr);
                data.DO.Order.TestInvoiceStatus(id, DateTime.Now, tr);
            });
            Assert.Equal((int)InvoiceStatus.Closed, TestDatabase.Scalar(cs, "SELECT InvStatus FROM POD_Order"));
        }
    }

    /// <summary>
    /// What the tests of orders, receipts and invoices share: the caller's DataSets and saving in a
    /// transaction.
    /// </summary>
    internal static class Data
    {
        /// <summary>
        /// A DataSet of "table name" pairs, each table with its database columns (numbers 0 by
        /// default, new IDs counting down from -1).
        /// </summary>
        public static DataSet Set(string cs, params string[] tables)
        {
            // Each argument is "database-table dataset-name", split on the single space, so
            // neither name may hold a space.
            var ds = new DataSet();
            foreach (string pair in tables)
            {
                string[] p = pair.Split(' ');
                // The condition 1 = 0 fetches the columns with no rows.
                DataTable t = TestDatabase.Table(cs, "SELECT * FROM " + p[0] + " WHERE 1 = 0");
                t.TableName = p[1];
                foreach (DataColumn c in t.Columns)
                    if (c.ColumnName != "ID" && (c.DataType.IsPrimitive || c.DataType == typeof(decimal)))
                        c.DefaultValue = Convert.ChangeType(0, c.DataType);
                t.Columns["ID"].AutoIncrement = true;
                t.Columns["ID"].AutoIncrementSeed = -1;
                // New rows get IDs -1, -2 and so on, which cannot clash with saved IDs (the tests
                // expect those to be positive).
                t.Columns["ID"].AutoIncrementStep = -1;
                ds.Tables.Add(t);
            }
            return ds;
        }

        /// <summary>
        /// Relates child.column to parent.ID, so a saved parent's new ID reaches its children.
        /// </summary>
        public static void Relate(DataSet ds, string parent, string child, string column)
        {
            // Adding the relation also adds a foreign-key constraint whose default update rule
            // cascades: a parent ID change flows to the children. A child whose column names no
            // parent row in the DataSet is refused when added.
            ds.Relations.Add(ds.Tables[parent].Columns["ID"], ds.Tables[child].Columns[column]);
        }

        /// <summary>
        /// Fills a new row from alternating column names and values, after the defaults and the
        /// local ID are set. An odd count of values throws at the missing last value.
        /// </summary>
        public static DataRow Add(DataTable t, params object[] values)
        {
            DataRow row = t.NewRow();
            for (int i = 0; i < values.Length; i += 2)
                row[(string)values[i]] = values[i + 1];
            // The row's constraints, including the relations, are checked here.
            t.Rows.Add(row);
            return row;
        }

        public static void Run(string cs, Action<SqlConnection> run)
        {
            // The connection is closed when the action ends, even if it throws.
            using (var cn = new SqlConnection(cs))
            {
                cn.Open();
                run(cn);
            }
        }
    }
}
