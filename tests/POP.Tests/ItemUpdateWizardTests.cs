/*
 * Exercises the item bulk-update wizard against a small seeded database of three items, one
 * department, one supplier and one supplier-list row. Each update test loads the grid with a
 * FilterType and filter and edits its New columns. UpdateDataset then turns the grid into update
 * sets. One UpdateDetailsForTask method applies those sets inside a TestDatabase transaction, and
 * the test checks the rows written. Lookups run on an opened connection. The saved-filter methods
 * get an unopened one, and the test closes it after each call.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using MELDADEX.APP.Core.Shared;
using MELDADEX.POP.Common;
using MELDADEX.POP.DB;
using MELDADEX.RMSPOP.DB;
using Xunit;

namespace POP.Tests
{
    /// <summary>
    /// The item bulk-update wizard loads the item grid by filter, turns its edits into update
    /// sets, runs the update tasks in the caller's transaction, keeps saved filters and imports items
    /// by lookup code.
    /// </summary>
    public class ItemUpdateWizardTests
    {
        private static doItemUpdatewzd Wizard(string cs) => new MELDADEX.POP.DB.DataAccess(new SessionApp(cs), 1).DO.ItemUpdatewzd;

        private static string Database()
        {
            string cs = TestDatabase.Create();
            // A1 has a department, a supplier, price 10, cost 8 and a 1200-character extended
            // description. A2 has no supplier and zero cost. A3 is inactive with no department.
            // The supplier list gives A1 cost 7.5 and reorder number H-1.
            TestDatabase.Execute(cs, @"INSERT INTO Department (Code, Name) VALUES ('HW', 'Hardware');
                INSERT INTO Supplier (Code, SupplierName) VALUES ('ACME', 'Acme Tools');
                INSERT INTO Item (ItemLookupCode, Description, Price, Cost, Quantity, DepartmentID, SupplierID, Inactive, ExtendedDescription)
                    VALUES ('A1', 'Hammer', 10, 8, 15, 1, 1, 0, REPLICATE('x', 1200)), ('A2', 'Saw', 20, 0, 4, 1, 0, 0, NULL),
                           ('A3', 'Old drill', 30, 15, 0, 0, 0, 1, NULL);
                INSERT INTO SupplierList (ItemID, SupplierID, Cost, ReorderNumber) VALUES (1, 1, 7.5, 'H-1')");
            return cs;
        }

        private static rrFilterQuery Filter(string table, string column, object value)
        {
            var q = new rrFilterQuery();
            // The column is built directly under the given table alias, so any column name can be
            // filtered on without the session schema.
            q.Filters.Add(new rrFilterCondition(new rrTableColumn(column, column, rrTableColumnType.String, table, column), "=", value));
            return q;
        }

        private static DataTable Load(doItemUpdatewzd wizard, string cs, int filterType, rrFilterQuery filter)
        {
            // FilterType is state kept on the wizard, so it must be set before LoadItem, which is
            // handed a connection that was never opened.
            wizard.FilterType = filterType;
            using (var cn = new SqlConnection(cs))
                return wizard.LoadItem(filter, cn).Tables["ItemList"];
        }

        [Fact]
        public void PricesEditedInTheGridAreWrittenByThePriceTask()
        {
            string cs = Database();
            var wizard = Wizard(cs);

            DataTable grid = Load(wizard, cs, 0, Filter("A", "ItemLookupCode", "A1"));
            DataRow row = Assert.Single(grid.Rows.Cast<DataRow>());
            Assert.Equal("Hammer", row["Description"]);
            Assert.Equal("HW", row["Department Code"]);
            Assert.Equal("ACME", row["SupplierCode"]);
            Assert.Equal(1, Convert.ToInt32(row["Primary"]));
            Assert.Equal(7.5m, Convert.ToDecimal(row["Supplier Cost"]));
            // Both percentages use the item's own cost, not the supplier cost. % Cost is (10 - 8)
            // / 8 = 25 and % Price is (10 - 8) / 10 = 20.
            Assert.Equal(25m, Convert.ToDecimal(row["% Cost"]));
            Assert.Equal(20m, Convert.ToDecimal(row["% Price"]));
            Assert.Equal("No", row["ItemIsTaxable"]);
            // After loading, the wizard keeps the FROM part of its query, without the SELECT list.
            Assert.Contains("FROM Item A", wizard.strdoUpdateItemWzdQuery);
            Assert.DoesNotContain("SELECT", wizard.strdoUpdateItemWzdQuery);

            row["New Price"] = 12.5m;
            row["New PriceA"] = 11m;
            row["New MSRP"] = 14m;
            // UpdateDataset yields a SupplierList set and an Item set. ItemID comes back as a
            // long, and the old quantity as a double.
            DataSet sets = wizard.UpdateDataset(grid);
            Assert.Equal(new[] { "SupplierList", "Item" }, sets.Tables.Cast<DataTable>().Select(t => t.TableName));
            Assert.Equal(1L, sets.Tables[0].Rows[0]["ItemID"]);
            Assert.Equal("H-1", sets.Tables[0].Rows[0]["ReorderNumber"]);
            Assert.Equal(15.0, sets.Tables[1].Rows[0]["OldQuantity"]);

            // Only A1 was in the grid, so Task 110 writes its three prices and A2 keeps its price
            // of 20.
            TestDatabase.InTransaction(cs, (cn, tr) => wizard.UpdateDetailsForTask110(sets, cn, tr));

            DataRow item = TestDatabase.Table(cs, "SELECT Price, PriceA, MSRP FROM Item WHERE ID = 1").Rows[0];
            Assert.Equal(new object[] { 12.5m, 11m, 14m }, item.ItemArray);
            Assert.Equal(20m, TestDatabase.Scalar(cs, "SELECT Price FROM Item WHERE ID = 2"));
        }

        [Fact]
        public void FilterTypeChoosesInactiveActiveOrBothItems()
        {
            string cs = Database();
            var wizard = Wizard(cs);
            string[] Codes(int filterType, rrFilterQuery filter = null) =>
                Load(wizard, cs, filterType, filter ?? new rrFilterQuery()).Rows.Cast<DataRow>().Select(r => (string)r["Item Lookup Code"]).OrderBy(c => c).ToArray();

            // FilterType 200 keeps only the inactive A3 and 210 only the active items, while 0 and
            // 4 keep all three.
            Assert.Equal(new[] { "A3" }, Codes(200));
            Assert.Equal(new[] { "A1", "A2" }, Codes(210));
            Assert.Equal(new[] { "A1", "A2", "A3" }, Codes(0));
            Assert.Equal(new[] { "A1", "A2", "A3" }, Codes(4));

            // FilterType 4 filters the derived table by its aliased names and cuts the extended
            // description at 999 characters (SUBSTRING from 0); the other shapes keep it whole.
            DataTable derived = Load(wizard, cs, 4, Filter("A", "Department Code", "HW"));
            Assert.Equal(new[] { "A1", "A2" }, derived.Rows.Cast<DataRow>().Select(r => (string)r["Item Lookup Code"]).OrderBy(c => c));
            Assert.False(derived.Columns.Contains("ItemTypeID"));
            Assert.Equal(999, derived.Select("ID = 1")[0]["Extended Description"].ToString().Length);
            Assert.Equal(1200, Load(wizard, cs, 0, Filter("A", "ID", 1)).Rows[0]["Extended Description"].ToString().Length);
        }

        [Fact]
        public void FlagTaskTakesOnlyAnExactYesAndJoinsTheCallersTransaction()
        {
            string cs = Database();
            var wizard = Wizard(cs);
            DataTable grid = Load(wizard, cs, 210, new rrFilterQuery());
            // Only the exact text Yes sets the flag. A2's lowercase yes counts as not taxable, so
            // the Taxable value set just below is cleared.
            grid.Select("ID = 1")[0]["NewItemIsTaxable"] = "Yes";
            grid.Select("ID = 2")[0]["NewItemIsTaxable"] = "yes";
            TestDatabase.Execute(cs, "UPDATE Item SET Taxable = 1 WHERE ID = 2");
            DataSet sets = wizard.UpdateDataset(grid);

            string Taxable() => string.Join(",", TestDatabase.Table(cs, "SELECT Taxable FROM Item ORDER BY ID").Rows.Cast<DataRow>().Select(r => r[0]));
            // With commit false the transaction rolls back, and the unchanged values show Task
            // 1220 wrote through the caller's transaction.
            TestDatabase.InTransaction(cs, (cn, tr) => wizard.UpdateDetailsForTask1220(sets, cn, tr), commit: false);
            Assert.Equal("False,True,False", Taxable());
            TestDatabase.InTransaction(cs, (cn, tr) => wizard.UpdateDetailsForTask1220(sets, cn, tr));
            Assert.Equal("True,False,False", Taxable());
        }

        [Fact]
        public void StockTaskLogsTheChangeUnlessTheReasonIsNegative()
        {
            string cs = Database();
            var wizard = Wizard(cs);
            DataTable grid = Load(wizard, cs, 210, new rrFilterQuery());
            // A1 goes from 15 to 12 with cashier 3; A2 goes from 4 to 9 with reason -1.
            grid.Select("ID = 1")[0]["NewQuantity"] = 12.0;
            grid.Select("ID = 1")[0]["CashierID"] = 3;
            grid.Select("ID = 2")[0]["NewQuantity"] = 9.0;
            grid.Select("ID = 2")[0]["ReasonCodeID"] = -1;
            DataSet sets = wizard.UpdateDataset(grid);

            // The log's StoreID is read from the static configuration, so it must be set before
            // the task runs; the value stays set for the rest of the process.
            ApplicationSession.Configuration.StoreID = 7;
            TestDatabase.InTransaction(cs, (cn, tr) => wizard.UpdateDetailsForTask150(sets, cn, tr));

            // Both new quantities are written, but only A1 is logged because A2's reason is
            // negative.
            Assert.Equal("12,9", string.Join(",", TestDatabase.Table(cs, "SELECT Quantity FROM Item WHERE ID < 3 ORDER BY ID").Rows.Cast<DataRow>().Select(r => r[0])));
            DataRow log = Assert.Single(TestDatabase.Table(cs,
                "SELECT ItemID, Quantity, ComputedQuantity, StoreID, CashierID, [Type], Cost FROM InventoryTransferLog").Rows.Cast<DataRow>());
            // The logged Quantity is the change, 12 - 15 = -3, ComputedQuantity is the new stock
            // of 12, and Cost is 0.
            Assert.Equal(new object[] { 1, -3.0, 12.0, 7, 3, 5, 0m }, log.ItemArray);
        }

        [Fact]
        public void SupplierTaskAddsANewSupplierToTheListAndMakesItPrimaryWhenAsked()
        {
            string cs = Database();
            TestDatabase.Execute(cs, "INSERT INTO Supplier (Code, SupplierName) VALUES ('BOB', 'Bob')");
            var wizard = Wizard(cs);
            DataTable grid = Load(wizard, cs, 210, new rrFilterQuery());
            // The tuple assignment sets all five new-supplier columns of one grid row at once.
            void Pick(int id, int supplier, string code, string name, int primary)
            {
                DataRow r = grid.Select("ID = " + id)[0];
                (r["NewSupplierID"], r["NewSupplierCode"], r["NewSupplierName"], r["IsNewSupplier"], r["NewIsSupplierPrimary"]) = (supplier, code, name, 1, primary);
            }
            // A1 gets the second supplier as primary, and A2 gets the first supplier, not primary.
            Pick(1, 2, "BOB", "Bob", 1);
            Pick(2, 1, "ACME", "Acme Tools", 0);
            DataSet sets = wizard.UpdateDataset(grid);

            TestDatabase.InTransaction(cs, (cn, tr) => wizard.UpdateDetailsForTask1260(sets, cn, tr));

            // A1 now lists suppliers 1 and 2 and A2 gains supplier 1. A1's primary moves to 2,
            // while A2's stays 0 because it was not asked.
            Assert.Equal("1:1,1:2,2:1", string.Join(",", TestDatabase.Table(cs, "SELECT ItemID, SupplierID FROM SupplierList ORDER BY ItemID, SupplierID")
                .Rows.Cast<DataRow>().Select(r => r[0] + ":" + r[1])));
            Assert.Equal("2,0", string.Join(",", TestDatabase.Table(cs, "SELECT SupplierID FROM Item WHERE ID < 3 ORDER BY ID").Rows.Cast<DataRow>().Select(r => r[0])));
        }

        [Fact]
        public void ItemsComeFromImportedLookupCodesAndLookupsFindItemsAndSuppliers()
        {
            string cs = Database();
            var wizard = Wizard(cs);
            using (var cn = new SqlConnection(cs))
            {
                cn.Open();
                // The lowercase a3 still finds A3, and an unknown code is skipped without error.
                DataTable items = wizard.LoadItemsByLookupCodes(cn, new List<string> { "a3", "A1", "NOPE" }).Tables[0];
                Assert.Equal(new[] { 1, 3 }, items.Rows.Cast<DataRow>().Select(r => (int)r["ID"]).OrderBy(i => i));
                Assert.True(items.Columns.Contains("New Supplier Cost") && items.Columns.Contains("ItemTypeID"));
                // The temporary table is dropped, so the next import on the same connection works.
                Assert.Single(wizard.LoadItemsByLookupCodes(cn, new List<string> { "A2" }).Tables[0].Rows);

                // Each lookup returns 0 or an empty result when nothing matches, never null or an
                // exception.
                Assert.Equal(2, wizard.GetItemIDBaseOnItemLookupCode(cn, "A2"));
                Assert.Equal(0, wizard.GetItemIDBaseOnItemLookupCode(cn, "NOPE"));
                // The supplier IDs come from the supplier list, so A2 gets an empty list even
                // though the supplier table has rows.
                Assert.Equal(new List<int> { 1 }, wizard.GetItemSupplierList(cn, 1));
                Assert.Empty(wizard.GetItemSupplierList(cn, 2));
                Assert.Equal(1, wizard.GetSupplierID(cn, "ACME"));
                Assert.Equal(0, wizard.GetSupplierID(cn, "NONE"));
                // A supplier found by its name comes back with its code.
                DataRow supplier = Assert.Single(wizard.GetSupplierBasedOnName(cn, "Acme Tools").Rows.Cast<DataRow>());
                Assert.Equal("ACME", supplier["Code"]);
            }
        }

        [Fact]
        public void SavedFiltersAreListedSelectedAndDeleted()
        {
            string cs = TestDatabase.Create();
            var wizard = Wizard(cs);
            using (var cn = new SqlConnection(cs))
            {
                // SaveFilter returns 1 on an unopened connection, so it opens cn itself. The test
                // closes cn after each call so the next method can open it again.
                Assert.Equal(1, wizard.SaveFilter(2, "[Price] > 5", "Dear items", cn));
                cn.Close();
                var advanced = new DataTable();
                advanced.Columns.Add("FilterType", typeof(int));
                advanced.Columns.Add("FilterName");
                advanced.Columns.Add("selectedFilter");
                advanced.Rows.Add(3, "Advanced", "<filter/>");
                Assert.Equal(1, wizard.SaveAdvanceFilter(advanced, cn));
                cn.Close();

                // LoadFilter lists both filters in the order saved, each with Selected 0. The
                // plainly saved one has an empty SelectedAdvFilter.
                DataTable all = wizard.LoadFilter(cn).Tables[0];
                cn.Close();
                Assert.Equal(new[] { "Dear items", "Advanced" }, all.Rows.Cast<DataRow>().Select(r => (string)r["FilterName"]));
                Assert.All(all.Rows.Cast<DataRow>(), r => Assert.Equal(0, r["Selected"]));
                Assert.Equal("", all.Rows[0]["SelectedAdvFilter"]);

                int id = (int)all.Rows[1]["ID"];
                // SelectFilter returns the ID, type, an empty third column, the name and the
                // advanced filter text for the one filter.
                DataRow one = wizard.SelectFilter(id, cn).Tables[0].Rows[0];
                Assert.Equal(new object[] { id, 3, "", "Advanced", "<filter/>" }, one.ItemArray);

                // DeleteFilter returns true, and one of the two saved rows remains.
                Assert.True(wizard.DeleteFilter(id, cn));
                cn.Close();
                Assert.Equal(1, TestDatabase.Scalar(cs, "SELECT COUNT(*) FROM POP_FilterDetails"));
            }
        }
    }
}
