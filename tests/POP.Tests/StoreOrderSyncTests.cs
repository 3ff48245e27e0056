/*
 * Checks against a fresh test database that a store purchase order is offered for import until an
 * add-on order links to it. It is then offered for update only once its LastUpdated moves past the
 * recorded update history. The second test saves a new order with an entry, then records update
 * history twice. The first time a history row is inserted; after the order's LastUpdated changes,
 * that row is updated rather than a second one added.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using MELDADEX.POP.Common;
using MELDADEX.POP.DB;
using Xunit;

namespace POP.Tests
{
    /// <summary>
    /// The store's own purchase orders kept in step with the add-on's orders.
    /// </summary>
    public class StoreOrderSyncTests
    {
        /// <summary>
        /// Builds the DataSet the store order routines read and write. Entries are related to
        /// orders by PurchaseOrderID so the order's saved ID reaches its entries.
        /// </summary>
        private static DataSet StoreOrderSet(string cs)
        {
            DataSet ds = Data.Set(cs, "PurchaseOrder Order", "PurchaseOrderEntry OrderEntry");
            // In the DataSet the address is held as AddrTo, while the database column stays [To],
            // which is how the second test reads it back.
            ds.Tables["Order"].Columns["To"].ColumnName = "AddrTo";
            Data.Relate(ds, "Order", "OrderEntry", "PurchaseOrderID");
            return ds;
        }

        /// <summary>
        /// Reads one column of the first table as ints; RmsOrderUpdateList returns the store order
        /// as RMSID rather than ID.
        /// </summary>
        private static int[] Ids(DataSet list, string column = "ID") =>
            list.Tables[0].Rows.Cast<DataRow>().Select(r => Convert.ToInt32(r[column])).ToArray();

        [Fact]
        public void StoreOrderIsListedForImportThenForUpdateAfterItChanges()
        {
            string cs = TestDatabase.Create();
            var data = new DataAccess(new SessionApp(cs), 1);
            // No add-on order links to this store order yet, so it must be the only one listed for
            // import.
            int po = Convert.ToInt32(TestDatabase.Scalar(cs, "INSERT INTO PurchaseOrder (PONumber, Status, LastUpdated) VALUES ('S-1', 0, '2020-01-01'); SELECT SCOPE_IDENTITY()"));
            using (var cn = new SqlConnection(cs))
            {
                cn.Open();
                Assert.Equal(new[] { po }, Ids(data.GW.RmsOrderImportList(cn, 2)));

                // Linking an add-on order by RmsID takes the store order off the import list.
                TestDatabase.Execute(cs, "INSERT INTO POD_Order (RmsID, Number, Status) VALUES (@ID, 'S-1', 0)", new SqlParameter("@ID", po));
                Assert.Empty(Ids(data.GW.RmsOrderImportList(cn, 2)));
                // Records history for the one linked order at its current LastUpdated, so an
                // unchanged order is listed for update by neither routine.
                Assert.Equal(1, data.GW.PrepareUpdateOrderHistory(cn));
                Assert.Empty(Ids(data.GW.GetOrdersForUpdate(cn)));
                Assert.Empty(Ids(data.GW.RmsOrderUpdateList(cn)));

                DataSet ds = StoreOrderSet(cs);
                data.DO.RmsOrder.Load(ds, po, cn, null);
                // Changing Status and saving through Update moves LastUpdated past the history, so
                // both update lists now return the order.
                ds.Tables["Order"].Rows[0]["Status"] = (short)2;
                data.DO.RmsOrder.Update(ds, cn, null);

                Assert.Equal(new[] { po }, Ids(data.GW.GetOrdersForUpdate(cn)));
                Assert.Equal(new[] { po }, Ids(data.GW.RmsOrderUpdateList(cn), "RMSID"));
            }
        }

        [Fact]
        public void UpdateHistoryIsInsertedWhenNoRowIsUpdated()
        {
            string cs = TestDatabase.Create();
            var data = new DataAccess(new SessionApp(cs), 1);
            DataSet ds = StoreOrderSet(cs);
            // The entry takes order["ID"] before saving; after Update the stored PurchaseOrderID
            // equals the order's saved ID, carried over by the relation from StoreOrderSet.
            DataRow order = Data.Add(ds.Tables["Order"], "PONumber", "S-2", "AddrTo", "Main Street");
            Data.Add(ds.Tables["OrderEntry"], "PurchaseOrderID", order["ID"], "ItemID", 40, "QuantityOrdered", 3.0);
            TestDatabase.InTransaction(cs, (cn, tr) => data.DO.RmsOrder.Update(ds, cn, tr));
            int po = (int)order["ID"];
            Assert.Equal("Main Street", TestDatabase.Scalar(cs, "SELECT [To] FROM PurchaseOrder"));
            Assert.Equal(po, TestDatabase.Scalar(cs, "SELECT PurchaseOrderID FROM PurchaseOrderEntry"));

            // Counts history rows whose LastUpdated still equals their store order's, that is,
            // history that is current.
            const string history = "SELECT COUNT(*) FROM POD_OrderUpdateHistory H INNER JOIN PurchaseOrder P ON H.RMSID = P.ID AND H.LastUpdated = P.LastUpdated";
            // No history row exists for the order yet, so this call inserts one.
            TestDatabase.InTransaction(cs, (cn, tr) => data.DO.RmsOrder.UpdatePOD_OrderUpdateHistory(cn, po, tr));
            Assert.Equal(1, TestDatabase.Scalar(cs, history));

            // Moving LastUpdated makes the history row stale; the next call brings that row up to
            // date instead of adding another, so the total stays one.
            TestDatabase.InTransaction(cs, (cn, tr) => data.DO.RmsOrder.UpdateLastUpdated(cn, po, new DateTime(2030, 1, 2), tr));
            Assert.Equal(new DateTime(2030, 1, 2), TestDatabase.Scalar(cs, "SELECT LastUpdated FROM PurchaseOrder"));
            TestDatabase.InTransaction(cs, (cn, tr) => data.DO.RmsOrder.UpdatePOD_OrderUpdateHistory(cn, po, tr));
            Assert.Equal(1, TestDatabase.Scalar(cs, history));
            Assert.Equal(1, TestDatabase.Scalar(cs, "SELECT COUNT(*) FROM POD_OrderUpdateHistory"));
        }
    }
}
