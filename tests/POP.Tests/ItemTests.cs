/*
 * Checks the item data object against a fresh test database in each test. Rows are seeded with raw
 * SQL and loaded into a DataSet whose table shapes the test supplies; they are then edited, saved
 * in a transaction and loaded again. Tables builds those untyped shapes from space-separated
 * definitions, and ItemSet names the five tables that Load fills and Update writes. The later
 * tests cover the statistics summed over order, transfer and offline rows. They also cover the
 * price lookup bounded by dates, supplier and currency.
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
    /// An item's purchasing data, suppliers, prices and statistics through DataAccess.DO.Item.
    /// </summary>
    public class ItemTests
    {
        /// <summary>
        /// The caller's DataSet: each definition is a table name followed by its column names.
        /// </summary>
        internal static DataSet Tables(params string[] definitions)
        {
            var ds = new DataSet();
            foreach (string definition in definitions)
            {
                // The first word is the table name and every later word is a column.
                string[] names = definition.Split(' ');
                DataTable table = ds.Tables.Add(names[0]);
                // Every column is typed object, so each cell keeps the type the database returns.
                // That is why the asserts compare against decimals such as 5m and raw int IDs.
                foreach (string name in names.Skip(1))
                    table.Columns.Add(name, typeof(object));
            }
            return ds;
        }

        /// <summary>
        /// Column order matters: the Rows.Add calls below pass values by position. The 13 PItem
        /// values, 8 SupplierList values and 9 ItemCost values must line up with these lists.
        /// </summary>
        private static DataSet ItemSet() => Tables(
            "Item ID ItemLookupCode UnitOfMeasure DoNotOrder SupplierID LastUpdated",
            "PItem ID LastUpdated ExtCode TaxGroupID ChildReorder UnitOfMeasure PurchaseUOM PurchUOMID1 PurchQtyUOM1 PurchUOMID2 PurchQtyUOM2 PurchUOMID3 PurchQtyUOM3",
            "MemberOf ID KitItemID ItemID",
            "SupplierList ID ItemID SupplierID Cost ReorderNumber MasterPackQuantity TaxRate MinimumOrder",
            "ItemCost ID ItemID SupplierID CurrencyID StartingDate EndingDate UOMID MinQuantity UnitCost");

        [Fact]
        public void ItemIsLoadedChangedSavedAndLoadedAgainWithSuppliersAndPrices()
        {
            string cs = TestDatabase.Create();
            int item = TestDatabase.Insert(cs, "INSERT INTO Item (ItemLookupCode, UnitOfMeasure) VALUES ('A1', 'ea')");
            int kit = TestDatabase.Insert(cs, "INSERT INTO Item (ItemLookupCode) VALUES ('KIT')");
            int s1 = TestDatabase.Insert(cs, "INSERT INTO Supplier (Code) VALUES ('S1')");
            int s2 = TestDatabase.Insert(cs, "INSERT INTO Supplier (Code) VALUES ('S2')");
            // The item is a component of the kit, so the first load lists the kit in MemberOf.
            TestDatabase.Execute(cs, $"INSERT INTO Kit (KitItemID, ComponentItemID, Quantity) VALUES ({kit}, {item}, 2)");
            TestDatabase.Execute(cs, $"INSERT INTO SupplierList (ItemID, SupplierID, Cost) VALUES ({item}, {s1}, 5)");
            TestDatabase.Execute(cs, $"INSERT INTO POC_ItemPrice (ItemID, SupplierID, StartingDate, EndingDate, UnitCost) VALUES ({item}, {s1}, '2024-01-01', '2024-12-31', 4.5)");
            // POA_Item holds the purchasing row that surfaces as PItem and shares the item's own
            // ID.
            TestDatabase.Execute(cs, $"INSERT INTO POA_Item (ID, ExtCode) VALUES ({item}, 'X1')");
            doItem doItem = new DataAccess(new SessionApp(cs), 1).DO.Item;

            DataSet ds = ItemSet();
            using (var cn = new SqlConnection(cs))
            {
                cn.Open();
                // Loaded with -1, MemberOf holds the kit. The same data loaded with 1 further down
                // leaves MemberOf empty, so this argument decides whether kit memberships are
                // read.
                doItem.Load(ds, item, -1, cn);
                Assert.Equal("A1", ds.Tables["Item"].Rows[0]["ItemLookupCode"]);
                Assert.Equal("X1", ds.Tables["PItem"].Rows[0]["ExtCode"]);
                Assert.Equal(kit, ds.Tables["MemberOf"].Rows.Cast<DataRow>().Single()["KitItemID"]);
                Assert.Equal(5m, ds.Tables["SupplierList"].Rows.Cast<DataRow>().Single()["Cost"]);
                Assert.Equal(4.5m, ds.Tables["ItemCost"].Rows.Cast<DataRow>().Single()["UnitCost"]);

                // The edits cover each kind of change Update must write: changed Item and PItem
                // columns, a changed and a new SupplierList row, and a deleted and a new ItemCost
                // row.
                ds.Tables["Item"].Rows[0]["SupplierID"] = s1;
                ds.Tables["PItem"].Rows[0]["ExtCode"] = "X2";
                ds.Tables["SupplierList"].Rows[0]["Cost"] = 6m;
                // A null ID leaves the key for the database to assign; the IsType check after the
                // save shows Update wrote the new int ID back into the row.
                ds.Tables["SupplierList"].Rows.Add(null, item, s2, 7m, "R2", 12, 0d, 1d);
                ds.Tables["ItemCost"].Rows[0].Delete();
                ds.Tables["ItemCost"].Rows.Add(null, item, s2, 0, new DateTime(2024, 1, 1), new DateTime(2024, 6, 30), 0, 10d, 6.5m);
                using (SqlTransaction tr = cn.BeginTransaction())
                {
                    // Update gets the caller's open connection and transaction, and nothing is
                    // stored until Commit.
                    doItem.Update(ds, -1, cn, tr);
                    tr.Commit();
                }
                Assert.IsType<int>(ds.Tables["SupplierList"].Rows[1]["ID"]);

                DataSet again = ItemSet();
                doItem.Load(again, item, 1, cn);
                Assert.Equal(s1, again.Tables["Item"].Rows[0]["SupplierID"]);
                Assert.Equal("X2", again.Tables["PItem"].Rows[0]["ExtCode"]);
                Assert.Empty(again.Tables["MemberOf"].Rows);
                // Costs are sorted before comparing because the order of SupplierList rows is not
                // part of the contract.
                Assert.Equal(new object[] { 6m, 7m }, again.Tables["SupplierList"].Rows.Cast<DataRow>().Select(r => r["Cost"]).OrderBy(c => c));
                Assert.Equal(6.5m, again.Tables["ItemCost"].Rows.Cast<DataRow>().Single()["UnitCost"]);

                // With the price table gone, Load throws SqlException instead of returning the
                // other tables, so prices are read from POC_ItemPrice.
                TestDatabase.Execute(cs, "DROP TABLE POC_ItemPrice");
                Assert.Throws<SqlException>(() => doItem.Load(ItemSet(), item, 1, cn));
            }
        }

        [Fact]
        public void PurchasingDataIsInsertedAndAStaleRowIsRefused()
        {
            string cs = TestDatabase.Create();
            int item = TestDatabase.Insert(cs, "INSERT INTO Item (ItemLookupCode) VALUES ('A1')");
            doItem doItem = new DataAccess(new SessionApp(cs), 1).DO.Item;
            DataSet ds = ItemSet();
            using (var cn = new SqlConnection(cs))
            {
                cn.Open();
                doItem.Load(ds, item, 0, cn);
                // The item has no POA_Item row yet, so PItem comes back empty and the row added
                // next must be inserted.
                Assert.Empty(ds.Tables["PItem"].Rows);
                // LastUpdated starts null; after Update it holds a DateTime, so the save reads the
                // stamp back for the next concurrency check.
                ds.Tables["PItem"].Rows.Add(item, null, "P1", 0, 1, 0, 0, 0, 0d, 0, 0d, 0, 0d);
                using (SqlTransaction tr = cn.BeginTransaction())
                {
                    doItem.Update(ds, 0, cn, tr);
                    tr.Commit();
                }
                Assert.IsType<DateTime>(ds.Tables["PItem"].Rows[0]["LastUpdated"]);

                // Moving the stored stamp back makes the row held in ds stale, so the edit below
                // must be refused.
                TestDatabase.Execute(cs, "UPDATE POA_Item SET LastUpdated = '2000-01-01'");
                ds.Tables["PItem"].Rows[0]["ExtCode"] = "P2";
                using (SqlTransaction tr = cn.BeginTransaction())
                {
                    Assert.Throws<DBConcurrencyException>(() => doItem.Update(ds, 0, cn, tr));
                    tr.Rollback();
                }
                // After the rollback the database still holds P1, so the refused edit never
                // reached it.
                Assert.Equal("P1", TestDatabase.Scalar(cs, "SELECT ExtCode FROM POA_Item"));
            }
        }

        [Fact]
        public void StatisticsCountOpenOrderedAndTransferredOutQuantities()
        {
            string cs = TestDatabase.Create();
            int item = TestDatabase.Insert(cs, "INSERT INTO Item (ItemLookupCode) VALUES ('A1')");
            // Each call makes its own order with one entry, so every case below is judged only on
            // its own order's DocType, Status and DelStatus.
            void Line(int docType, int status, int delStatus, int entryType, int entryId, double qty, double received, double perUom)
            {
                int order = TestDatabase.Insert(cs, $"INSERT INTO POD_Order (DocType, Status, DelStatus) VALUES ({docType}, {status}, {delStatus})");
                TestDatabase.Execute(cs, $"INSERT INTO POD_OrderEntry (OrderID, EntryType, EntryID, Quantity, QtyReceived, QtyPerUOM) VALUES ({order}, {entryType}, {entryId}, {qty}, {received}, {perUom})");
            }
            Line(0, 0, 1, 2, item, 10, 4, 1);       // open purchase: 6
            Line(0, 6, 0, 2, item, 2, 0, 12);       // standing purchase in cases of 12: 24
            Line(0, 5, 1, 2, item, 100, 0, 1);      // closed
            Line(0, 1, 2, 2, item, 100, 0, 1);      // fully received
            Line(0, 0, 0, 3, item, 100, 0, 1);      // a charge line
            Line(0, 0, 0, 2, item + 1, 100, 0, 1);  // another item
            Line(1, 0, 0, 2, item, 100, 0, 1);      // transfer in
            Line(2, 1, 0, 2, item, 5, 2, 1);        // open transfer out: 3
            // Offline stock for the item is counted separately into QtyOffline.
            TestDatabase.Execute(cs, $"INSERT INTO InventoryOffline (ItemID, Quantity) VALUES ({item}, 2)");
            int po = TestDatabase.Insert(cs, "INSERT INTO PurchaseOrder (DateCreated) VALUES ('2024-03-05')");
            TestDatabase.Execute(cs, $"INSERT INTO PurchaseOrderEntry (PurchaseOrderID, ItemID) VALUES ({po}, {item})");

            using (var cn = new SqlConnection(cs))
            {
                cn.Open();
                // The open purchase gives 10 - 4 = 6 and the standing one gives 2 x 12 = 24, for
                // QtyOrder 30. Remaining quantity is multiplied by QtyPerUOM, and the other
                // purchase lines add nothing.
                recItemStat stat = new DataAccess(new SessionApp(cs), 1).DO.Item.CalcStat(item, cn);
                Assert.Equal(30, stat.QtyOrder);
                Assert.Equal(3, stat.QtyTransfer);
                Assert.Equal(2, stat.QtyOffline);
                // LastOrdered is a string in the current culture's short date form, so the
                // expected value is formatted the same way.
                Assert.Equal(new DateTime(2024, 3, 5).ToString("d"), stat.LastOrdered);

                // An item with no rows at all gets 0 and a null LastOrdered instead of an error.
                stat = new DataAccess(new SessionApp(cs), 1).DO.Item.CalcStat(item + 5, cn);
                Assert.Equal(0, stat.QtyOrder);
                Assert.Null(stat.LastOrdered);
            }
        }

        [Fact]
        public void PricesOutsideTheirDatesAreLeftOut()
        {
            string cs = TestDatabase.Create();
            int item = TestDatabase.Insert(cs, "INSERT INTO Item (ItemLookupCode) VALUES ('A1')");
            int s1 = TestDatabase.Insert(cs, "INSERT INTO Supplier (Code) VALUES ('S1')");
            void Price(int supplier, int currency, string from, string to, decimal cost) => TestDatabase.Execute(cs,
                $"INSERT INTO POC_ItemPrice (ItemID, SupplierID, CurrencyID, StartingDate, EndingDate, UnitCost) VALUES ({item}, {supplier}, {currency}, '{from}', '{to}', {cost})");
            Price(s1, 1, "2024-03-01", "2024-03-10", 1);   // ends on the work date
            Price(s1, 1, "2024-03-10", "2024-04-30", 2);   // starts on the work date
            Price(s1, 1, "2024-01-01", "2024-03-09", 3);   // over
            Price(s1, 1, "2024-03-11", "2024-12-31", 4);   // not yet
            Price(s1, 2, "2024-01-01", "2024-12-31", 5);   // other currency
            Price(s1 + 1, 1, "2024-01-01", "2024-12-31", 6);

            using (var cn = new SqlConnection(cs))
            {
                cn.Open();
                // The work date carries a time of day, yet the price ending that day and the one
                // starting that day are both kept. The dates therefore compare by day, with both
                // bounds inclusive.
                DataSet prices = new DataAccess(new SessionApp(cs), 1).DO.Item.GetPrices(item, s1, 1, new DateTime(2024, 3, 10, 15, 30, 0), cn);
                // The expired, future, other-currency and other-supplier prices are all dropped,
                // leaving costs 1 and 2.
                Assert.Equal(new[] { 1m, 2m }, prices.Tables[0].Rows.Cast<DataRow>().Select(r => (decimal)r["UnitCost"]).OrderBy(c => c));
            }
        }
    }
}
