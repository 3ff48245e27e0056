/*
 * Tests DbRecord's purchasing look-ups against a fresh database. The charge, pay term, ship via
 * and purchaser look-ups take a key, a mode and an include-inactive flag, plus an optional
 * connection. A key that finds nothing returns a record with ID 0 rather than null. FillItemPurch
 * and FillSupplierPurch copy the extra purchasing rows of an item or supplier into a record that
 * already exists. A missing row leaves the record's values as they were. GetSupplierItem and
 * GetSecSuppForSelectedSupplier read the supplier list of an item.
 */
using System;
using System.Data.SqlClient;
using MELDADEX.POP.Common;
using MELDADEX.POP.DB;
using MELDADEX.RMSPOP.Common;
using Xunit;

namespace POP.Tests
{
    /// <summary>
    /// Purchasing look-ups through DataAccess.Record.
    /// </summary>
    public class PurchasingLookupTests
    {
        [Fact]
        public void LookupsAndPurchasingDataAreRead()
        {
            string cs = TestDatabase.Create();
            // Insert returns the new row's ID, which the look-ups below must find again.
            int charge = TestDatabase.Insert(cs, "INSERT INTO POA_Charge (Code, Description, TaxGroupID) VALUES (N'FRT', N'Freight', 4)");
            int payTerm = TestDatabase.Insert(cs, "INSERT INTO POA_PayTerm (Code, Name) VALUES (N'N30', N'Net 30')");
            int shipVia = TestDatabase.Insert(cs, "INSERT INTO POA_ShipVia (Code, Name) VALUES (N'UPS', N'Parcel')");
            int purchaser = TestDatabase.Insert(cs, "INSERT INTO POA_Purchaser (Code, Name) VALUES (N'ANN', N'Ann')");
            int main = TestDatabase.Insert(cs, "INSERT INTO Supplier (Code, CurrencyID) VALUES (N'S1', 3)");
            int other = TestDatabase.Insert(cs, "INSERT INTO Supplier (Code) VALUES (N'S2')");
            int item = TestDatabase.Insert(cs, $"INSERT INTO Item (ItemLookupCode, SupplierID) VALUES (N'I1', {main})");
            // Item I1's supplier list row for S1, which GetSupplierItem reads back at 266.
            int listed = TestDatabase.Insert(cs, $"INSERT INTO SupplierList (ItemID, SupplierID, Cost, TaxRate, ReorderNumber, MasterPackQuantity, MinimumOrder) VALUES ({item}, {main}, 2.5, 0.1, N'R-1', 6, 2)");
            TestDatabase.Insert(cs, $"INSERT INTO SupplierList (ItemID, SupplierID) VALUES ({item}, {other})");
            // The POA_Item and POA_Supplier rows share the ID of the Item and Supplier rows they
            // extend.
            TestDatabase.Execute(cs, $"INSERT INTO POA_Item (ID, ChildReorder, UnitOfMeasure, PurchaseUOM, PurchUOMID1, PurchUOMID2, PurchUOMID3, PurchQtyUOM1, PurchQtyUOM2, PurchQtyUOM3, TaxGroupID) VALUES ({item}, 2, 1, 2, 3, 4, 5, 6, 12, 24, 7)");
            TestDatabase.Execute(cs, $"INSERT INTO POA_Supplier (ID, GroupID, TaxGroupID, PurchaserID, ShipViaID, PayTermID, MinOrderValue, Inactive) VALUES ({main}, 3, 1, {purchaser}, {shipVia}, {payTerm}, 100.5, 1)");
            DbRecord record = new DataAccess(new SessionApp(cs), 1).Record;

            // Mode 0 looks up by ID; the charge's Description comes back as Name and its
            // TaxGroupID as TaxID.
            recCharge c = record.GetCharge(charge, 0, false, null);
            Assert.Equal((charge, "FRT", "Freight", 4, false), (c.ID, c.Code, c.Name, c.TaxID, c.Inactive));
            recPayTerm p = record.GetPayTerm("N30", 1, false, null);
            Assert.Equal((payTerm, "Net 30"), (p.ID, p.Name));
            // Mode 3 finds UPS from only its first letters "UP".
            recShipVia s = record.GetShipVia("UP", 3, false, null);
            Assert.Equal((shipVia, "UPS", "Parcel"), (s.ID, s.Code, s.Name));

            var rItem = new recItemPO { ID = item };
            var rSupplier = new recSupplierPO { ID = main };
            using (var cn = new SqlConnection(cs))
            {
                cn.Open();
                // The same look-ups also run on a connection the caller has opened.
                recPurchaser b = record.GetPurchaser("ANN", 2, false, cn);
                Assert.Equal((purchaser, "Ann"), (b.ID, b.Name));
                record.FillItemPurch(rItem, cn);
                record.FillSupplierPurch(rSupplier, cn);
                // Both suppliers listed for the item come back, the selected one first.
                Assert.Equal(new[] { main, other }, record.GetSecSuppForSelectedSupplier(item, main, cn));
            }
            // The stored ChildReorder of 2 reads as ItemChildReorder.Child.
            Assert.Equal((ItemChildReorder.Child, 1, 2, 7), (rItem.ChildReorder, rItem.UnitOfMeasure, rItem.PurchaseUOM, rItem.TaxID));
            Assert.Equal(new[] { 3, 4, 5 }, rItem.PurchUOMID);
            // The three quantity columns (6, 12, 24) become one array of doubles, in column order,
            // as the three unit IDs do at 261.
            Assert.Equal(new[] { 6.0, 12, 24 }, rItem.PurchUOMQty);
            // All of these come from the POA_Supplier row; its Inactive of 1 reads as true.
            Assert.Equal((3, true, purchaser, shipVia, payTerm, 100.5m, true),
                (rSupplier.GroupID, rSupplier.TaxExempt, rSupplier.PurchaserID, rSupplier.ShipViaID, rSupplier.PayTermID, rSupplier.MinOrderValue, rSupplier.Inactive));

            recSupplierItemPO si = record.GetSupplierItem(item, main, null);
            // CurrencyID 3 is the supplier's own, since the list row has none. Cost, tax rate,
            // reorder number, pack and minimum come from the list row.
            Assert.Equal((listed, item, main, 2.5m, 0.1, "R-1", 6, 2.0, 3),
                (si.ID, si.ItemID, si.SupplierID, si.Cost, si.TaxRate, si.ReorderNumber, si.MasterPackQuantity, si.MinimumOrder, si.CurrencyID));
        }

        [Fact]
        public void LookupModesAndTheInactiveFilter()
        {
            string cs = TestDatabase.Create();
            DbRecord record = new DataAccess(new SessionApp(cs), 1).Record;
            // The same checks run against all four tables; each tuple holds the table, the column
            // read as Name, and the look-up to call.
            var lookups = new (string Table, string Name, Func<object, int, bool, recLookup> Get)[]
            {
                ("POA_Charge", "Description", (k, m, i) => record.GetCharge(k, m, i, null)),
                ("POA_PayTerm", "Name", (k, m, i) => record.GetPayTerm(k, m, i, null)),
                ("POA_ShipVia", "Name", (k, m, i) => record.GetShipVia(k, m, i, null)),
                ("POA_Purchaser", "Name", (k, m, i) => record.GetPurchaser(k, m, i, null)),
            };
            foreach (var l in lookups)
            {
                string insert = $"INSERT INTO {l.Table} (Code, {l.Name}, Inactive) VALUES ";
                int boxes = TestDatabase.Insert(cs, insert + "(N'BOXES', N'Boxes', 0)");
                int box = TestDatabase.Insert(cs, insert + "(N'BOX', N'Box', 0)");
                int crate = TestDatabase.Insert(cs, insert + "(N'CRATE', N'Crate', 1)");

                // Mode 0 takes the row ID.
                Assert.Equal((box, "BOX", "Box"), (l.Get(box, 0, false).ID, l.Get(box, 0, false).Code, l.Get(box, 0, false).Name));
                Assert.Equal(box, l.Get("BOX", 1, false).ID);
                // Mode 1 needs the whole code: "BOX" finds BOX, while "BOXE" finds nothing.
                Assert.Equal(0, l.Get("BOXE", 1, false).ID);
                Assert.Equal(box, l.Get("BOX", 2, false).ID);
                // Mode 2 returns BOX for "BOX", though BOXES starts with the same letters; for
                // "BOXE" it returns BOXES.
                Assert.Equal(boxes, l.Get("BOXE", 2, false).ID);
                Assert.Equal(boxes, l.Get("BOXE", 3, false).ID);
                // A key matching no code gives ID 0.
                Assert.Equal(0, l.Get("X", 2, false).ID);

                // Inactive rows are found only when asked for.
                Assert.Equal((0, crate, 0, crate, 0, crate), (l.Get(crate, 0, false).ID, l.Get(crate, 0, true).ID,
                    l.Get("CRATE", 2, false).ID, l.Get("CRATE", 1, true).ID, l.Get("CR", 3, false).ID, l.Get("CR", 3, true).ID));
            }
        }

        [Fact]
        public void AMissingRowLeavesTheRecordAsItWas()
        {
            string cs = TestDatabase.Create();
            DbRecord record = new DataAccess(new SessionApp(cs), 1).Record;
            int item = TestDatabase.Insert(cs, "INSERT INTO Item (ItemLookupCode, SupplierID) VALUES (N'I1', 0)");
            TestDatabase.Insert(cs, $"INSERT INTO SupplierList (ItemID, SupplierID, ReorderNumber) VALUES ({item}, 99, N'R')");

            var rItem = new recItemPO { ID = item, UnitOfMeasure = 5, TaxID = 8 };
            // No POA_Item row exists yet, so unit and tax keep 5 and 8.
            record.FillItemPurch(rItem, null);
            Assert.Equal((5, 8), (rItem.UnitOfMeasure, rItem.TaxID));
            // A TaxGroupID of -1 keeps the item's tax.
            TestDatabase.Execute(cs, $"INSERT INTO POA_Item (ID, UnitOfMeasure, TaxGroupID) VALUES ({item}, 2, -1)");
            record.FillItemPurch(rItem, null);
            Assert.Equal((2, 8), (rItem.UnitOfMeasure, rItem.TaxID));

            var rSupplier = new recSupplierPO { ID = 99, GroupID = 4, MinOrderValue = 10m };
            record.FillSupplierPurch(rSupplier, null);
            // Supplier 99 has no POA_Supplier row, so both preset values stay.
            Assert.Equal((4, 10m), (rSupplier.GroupID, rSupplier.MinOrderValue));

            // The supplier of the list row is missing, and the item's own supplier is another.
            Assert.Equal(0, record.GetSupplierItem(item, 99, null).ID);
            using (var cn = new SqlConnection(cs))
                Assert.Empty(record.GetSecSuppForSelectedSupplier(item, 99, cn));
        }
    }
}
