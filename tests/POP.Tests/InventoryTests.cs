/*
 * Drives doRmsInventory from the broker's DO object against a fresh database: a stock change
 * followed by a logged transfer of a serialized item, a price change guarded by the old price, and
 * cost passed from a parent item to its children. Each change runs inside a TestDatabase
 * transaction, and the tables are read back afterwards.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using MELDADEX.APP.Core.Shared.Contracts;
using MELDADEX.POP.Common;
using MELDADEX.POP.DB;
using Xunit;

namespace POP.Tests
{
    /// <summary>
    /// The store's inventory changes through DataAccess.DO.RmsInventory.
    /// </summary>
    public class InventoryTests
    {
        /// <summary>
        /// Resolves the inventory object for the database and runs the work inside
        /// TestDatabase.InTransaction, handing it only the transaction.
        /// </summary>
        private static void InTransaction(string cs, Action<doRmsInventory, SqlTransaction> work)
        {
            doRmsInventory inventory = new DataAccess(new SessionApp(cs), 1).DO.RmsInventory;
            TestDatabase.InTransaction(cs, (cn, tr) => work(inventory, tr));
        }

        [Fact]
        public void TransferOfASerializedItemIsLoggedWithItsComputedQuantityAndSerial()
        {
            string cs = TestDatabase.Create();
            int item = TestDatabase.Insert(cs, "INSERT INTO Item (ItemLookupCode, ItemType, Quantity) VALUES ('SER', 1, 10)");
            var date = new DateTime(2024, 5, 6, 7, 8, 9);
            var entry = new recInventoryTransfer
            {
                ItemID = item, ItemType = ItemType.SerializedItem, Type = InventoryTransferType.QuantityAdjustment,
                ReferenceID = 7, Quantity = 1, Cost = 2.5m, DateTransferred = date, StoreID = 3, CashierID = 4,
                SerialNumber = "SN1", SerialNumber2 = "", SerialNumber3 = "", SerialStatus = SerialNumberStatus.Available
            };
            int id = 0;
            InTransaction(cs, (inventory, tr) =>
            {
                inventory.SetItemQty(item, 1, date, tr);
                id = inventory.AddAddInvTransfer(entry, tr);
            });

            // AddAddInvTransfer writes ComputedQuantity and SerialID back onto the entry; from a
            // stock of 10 and a change of 1 the quantity comes out as 11.
            Assert.Equal(11, entry.ComputedQuantity);
            // The log row links to the new Serial row through DetailID; ComputedQuantity reads
            // back as a double and Cost as a decimal.
            DataRow log = TestDatabase.Table(cs, "SELECT * FROM InventoryTransferLog").Rows[0];
            Assert.Equal(id, log["ID"]);
            Assert.Equal(entry.SerialID, log["DetailID"]);
            Assert.Equal((int)InventoryTransferType.QuantityAdjustment, log["Type"]);
            Assert.Equal(11d, log["ComputedQuantity"]);
            Assert.Equal(2.5m, log["Cost"]);
            // The Serial row takes its store from the entry and its LastUpdated from
            // DateTransferred.
            DataRow serial = TestDatabase.Table(cs, "SELECT * FROM Serial").Rows[0];
            Assert.Equal(entry.SerialID, serial["ID"]);
            Assert.Equal("SN1", serial["SerialNumber"]);
            Assert.Equal(3, serial["StoreID"]);
            Assert.Equal(date, serial["LastUpdated"]);
        }

        [Fact]
        public void PriceChangesOnlyWhileTheStoredPriceIsStillTheOldOne()
        {
            string cs = TestDatabase.Create();
            int item = TestDatabase.Insert(cs, "INSERT INTO Item (ItemLookupCode, Price) VALUES ('A1', 10)");
            InTransaction(cs, (inventory, tr) =>
            {
                // SetItemPrice takes the new price and the price expected in the row: the first
                // call finds 10 and sets 12, the second still expects 10, finds 12 and changes
                // nothing.
                inventory.SetItemPrice(item, 12, 10, DateTime.Now, null, tr);
                inventory.SetItemPrice(item, 15, 10, DateTime.Now, null, tr);
            });
            Assert.Equal(12m, TestDatabase.Scalar(cs, "SELECT Price FROM Item"));
            // A null new price stores NULL once the expected 12 matches.
            InTransaction(cs, (inventory, tr) => inventory.SetItemPrice(item, null, 12, DateTime.Now, null, tr));
            Assert.Equal(DBNull.Value, TestDatabase.Scalar(cs, "SELECT Price FROM Item"));
        }

        [Fact]
        public void ChildCostsAreTheParentCostDividedByTheirParentQuantity()
        {
            string cs = TestDatabase.Create();
            int parent = TestDatabase.Insert(cs, "INSERT INTO Item (ItemLookupCode, Cost) VALUES ('CASE', 9)");
            TestDatabase.Insert(cs, $"INSERT INTO Item (ItemLookupCode, ParentItem, ParentQuantity) VALUES ('EACH', {parent}, 12)");
            TestDatabase.Insert(cs, $"INSERT INTO Item (ItemLookupCode, ParentItem, ParentQuantity) VALUES ('PACK', {parent}, 4)");
            InTransaction(cs, (inventory, tr) =>
            {
                // Each child's Cost and LastCost become the given cost over its ParentQuantity, 12
                // / 12 = 1 for EACH and 12 / 4 = 3 for PACK, while the parent keeps Cost 9 and
                // LastCost 0.
                inventory.SetChildItemCost(parent, 12m, DateTime.Now, tr);
                // No parent: nothing changes, not even the items without one (ParentQuantity 0).
                inventory.SetChildItemCost(0, 100m, DateTime.Now, tr);
            });
            DataTable items = TestDatabase.Table(cs, "SELECT Cost, LastCost FROM Item ORDER BY ID");
            Assert.Equal(new object[] { 9m, 0m, 1m, 1m, 3m, 3m },
                new[] { items.Rows[0][0], items.Rows[0][1], items.Rows[1][0], items.Rows[1][1], items.Rows[2][0], items.Rows[2][1] });
        }
    }
}
