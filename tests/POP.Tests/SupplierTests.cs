/*
 * Exercises the supplier routines against a fresh test database. A new supplier with purchasing
 * data and a discount is saved and read back. Edits and a deleted discount are saved, and a save
 * is refused once the stored LastUpdated no longer matches the loaded row. Update and Load take 0
 * or 1 as a second argument: discounts load only with 1, and saving runs 0 then 1 in one
 * transaction. It also checks which discounts apply to an item on a date and in what order, and
 * that the supplier worksheet caps a filtered list at 2000 rows.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using MELDADEX.POP.Common;
using MELDADEX.POP.DB;
using MELDADEX.RMSPOP.DB;
using DataAccess = MELDADEX.POP.DB.DataAccess;
using Xunit;

namespace POP.Tests
{
    /// <summary>
    /// Suppliers with their purchasing data and discounts through DataAccess.DO.Supplier, and
    /// the supplier worksheet.
    /// </summary>
    public class SupplierTests
    {
        /// <summary>
        /// The first word is the table name and the rest are its columns, in the form
        /// ItemTests.Tables takes; PSupplier and SupplierDiscount rows are later added by position
        /// in this order.
        /// </summary>
        private const string SupplierColumns = "Supplier ID LastUpdated Terms Country State SupplierName ContactName Address1 Address2 City Zip "
            + "EmailAddress WebPageAddress Code AccountNumber TaxNumber CurrencyID PhoneNumber FaxNumber Notes CustomText1 CustomText2 "
            + "CustomText3 CustomText4 CustomText5 CustomNumber1 CustomNumber2 CustomNumber3 CustomNumber4 CustomNumber5 CustomDate1 "
            + "CustomDate2 CustomDate3 CustomDate4 CustomDate5";

        /// <summary>
        /// The caller's DataSet: purchasing data and discounts follow their supplier's new ID.
        /// </summary>
        private static DataSet SupplierSet()
        {
            // Three tables, each given as its name followed by its columns.
            DataSet ds = ItemTests.Tables(SupplierColumns,
                "PSupplier ID ExtCode GroupID TaxGroupID PurchaserID ShipViaID PayTermID MinOrderValue Inactive",
                "SupplierDiscount ID SupplierID EntryType EntryID EntryCode EntryName StartingDate EndingDate UOMID MinQuantity Discount");
            DataColumn id = ds.Tables["Supplier"].Columns["ID"];
            // ADO.NET relations add foreign key constraints that cascade updates by default, so
            // when saving changes a supplier's ID, its PSupplier and SupplierDiscount rows follow.
            ds.Relations.Add(id, ds.Tables["PSupplier"].Columns["ID"]);
            ds.Relations.Add(id, ds.Tables["SupplierDiscount"].Columns["SupplierID"]);
            return ds;
        }

        [Fact]
        public void NewSupplierWithADiscountIsSavedAndLoadedBack()
        {
            string cs = TestDatabase.Create();
            int department = TestDatabase.Insert(cs, "INSERT INTO Department (Code, Name) VALUES ('D1', 'Dairy')");
            doSupplier doSupplier = new DataAccess(new SessionApp(cs), 1).DO.Supplier;
            DataSet ds = SupplierSet();
            DataRow supplier = ds.Tables["Supplier"].NewRow();
            // -1 ties the child rows below to this supplier; after saving the ID is positive, and
            // the relations carry it to them.
            supplier["ID"] = -1;
            supplier["Code"] = "NEW";
            supplier["SupplierName"] = "New supplier";
            ds.Tables["Supplier"].Rows.Add(supplier);
            // Values by position: ID -1, ExtCode, five zero IDs, MinOrderValue 250 and Inactive
            // false.
            ds.Tables["PSupplier"].Rows.Add(-1, "EXT", 0, 0, 0, 0, 0, 250m, false);
            // A discount of 5 over 2024 on the department inserted above; EntryCode and EntryName
            // are left null and come back as the department's code on load.
            ds.Tables["SupplierDiscount"].Rows.Add(null, -1, 1, department, null, null, new DateTime(2024, 1, 1), new DateTime(2024, 12, 31), 0, 0d, 5d);
            // Lower bound for the LastUpdated that saving sets, checked after loading.
            DateTime before = DateTime.Now.AddSeconds(-1);
            using (var cn = new SqlConnection(cs))
            {
                cn.Open();
                using (SqlTransaction tr = cn.BeginTransaction())
                {
                    // Both passes run on one transaction, 0 before 1, and are committed together.
                    doSupplier.Update(ds, 0, cn, tr);
                    doSupplier.Update(ds, 1, cn, tr);
                    tr.Commit();
                }
                int id = (int)supplier["ID"];
                Assert.True(id > 0);

                DataSet loaded = SupplierSet();
                // Loaded into a fresh DataSet so every value checked comes from the database.
                doSupplier.Load(loaded, id, 1, cn);
                DataRow row = loaded.Tables["Supplier"].Rows[0];
                Assert.Equal("New supplier", row["SupplierName"]);
                Assert.InRange((DateTime)row["LastUpdated"], before, DateTime.Now);
                Assert.Equal(250m, loaded.Tables["PSupplier"].Rows[0]["MinOrderValue"]);
                DataRow discount = loaded.Tables["SupplierDiscount"].Rows.Cast<DataRow>().Single();
                Assert.Equal("D1", discount["EntryCode"]);
                Assert.Equal(5d, discount["Discount"]);
            }
        }

        [Fact]
        public void ChangesAreSavedAndAStaleSupplierIsRefused()
        {
            string cs = TestDatabase.Create();
            // The supplier starts at a known LastUpdated, which saving must replace.
            int id = TestDatabase.Insert(cs, "INSERT INTO Supplier (Code, LastUpdated) VALUES ('S1', '2024-01-01')");
            TestDatabase.Execute(cs, $"INSERT INTO POA_Supplier (ID, MinOrderValue) VALUES ({id}, 10)");
            int item = TestDatabase.Insert(cs, "INSERT INTO Item (ItemLookupCode, Description) VALUES ('A1', 'Apple')");
            // Two discounts: one on the item with EntryType 5, and one with EntryType 0 and entry
            // 0, whose EntryCode loads as an empty string.
            TestDatabase.Execute(cs, $"INSERT INTO POC_SupplierDiscount (SupplierID, EntryType, EntryID, Discount) VALUES ({id}, 5, {item}, 1), ({id}, 0, 0, 2)");
            doSupplier doSupplier = new DataAccess(new SessionApp(cs), 1).DO.Supplier;
            DataSet ds = SupplierSet();
            using (var cn = new SqlConnection(cs))
            {
                cn.Open();
                // Pass 0 loads no discounts; Clear empties the tables before pass 1 loads
                // everything again.
                doSupplier.Load(ds, id, 0, cn);
                Assert.Empty(ds.Tables["SupplierDiscount"].Rows);
                ds.Clear();
                doSupplier.Load(ds, id, 1, cn);
                DataRowCollection discounts = ds.Tables["SupplierDiscount"].Rows;
                // OrderBy puts the empty code ahead of A1.
                Assert.Equal(new object[] { "", "A1" }, discounts.Cast<DataRow>().Select(r => r["EntryCode"]).OrderBy(c => c));

                ds.Tables["Supplier"].Rows[0]["City"] = "Town";
                ds.Tables["PSupplier"].Rows[0]["MinOrderValue"] = 20m;
                discounts.Cast<DataRow>().Single(r => (int)r["EntryType"] == 5)["Discount"] = 3d;
                // The deleted row is removed on save, leaving only the item discount, which the
                // single-value Scalar checks read.
                discounts.Cast<DataRow>().Single(r => (int)r["EntryType"] == 0).Delete();
                using (SqlTransaction tr = cn.BeginTransaction())
                {
                    doSupplier.Update(ds, 0, cn, tr);
                    doSupplier.Update(ds, 1, cn, tr);
                    tr.Commit();
                }
                Assert.Equal("Town", TestDatabase.Scalar(cs, "SELECT City FROM Supplier"));
                Assert.Equal(20m, TestDatabase.Scalar(cs, "SELECT MinOrderValue FROM POA_Supplier"));
                Assert.Equal(3d, TestDatabase.Scalar(cs, "SELECT Discount FROM POC_SupplierDiscount"));
                Assert.NotEqual(new DateTime(2024, 1, 1), TestDatabase.Scalar(cs, "SELECT LastUpdated FROM Supplier"));

                // Changing the stored LastUpdated under the loaded row makes it stale, so the next
                // save throws DBConcurrencyException and the rollback leaves City as Town.
                TestDatabase.Execute(cs, "UPDATE Supplier SET LastUpdated = '2000-01-01'");
                ds.Tables["Supplier"].Rows[0]["City"] = "City";
                using (SqlTransaction tr = cn.BeginTransaction())
                {
                    Assert.Throws<DBConcurrencyException>(() => doSupplier.Update(ds, 0, cn, tr));
                    tr.Rollback();
                }
                Assert.Equal("Town", TestDatabase.Scalar(cs, "SELECT City FROM Supplier"));
            }
        }

        [Fact]
        public void DiscountsApplyAtTheirDatesToAllItemsOrTheItemsDepartmentCategoryOrItself()
        {
            string cs = TestDatabase.Create();
            // A1 is in department 11 and category 21; B1 is in 12 and 22, which the extra
            // discounts below point at.
            int item = TestDatabase.Insert(cs, "INSERT INTO Item (ItemLookupCode, DepartmentID, CategoryID) VALUES ('A1', 11, 21)");
            int other = TestDatabase.Insert(cs, "INSERT INTO Item (ItemLookupCode, DepartmentID, CategoryID) VALUES ('B1', 12, 22)");
            int supplier = TestDatabase.Insert(cs, "INSERT INTO Supplier (Code) VALUES ('S1')");
            doSupplier doSupplier = new DataAccess(new SessionApp(cs), 1).DO.Supplier;
            DateTime from = new DateTime(2024, 3, 1), to = new DateTime(2024, 3, 31);
            // Writes each discount straight to the database through the connection string.
            void Discount(int s, int type, int entry, double value, DateTime start, DateTime end) =>
                doSupplier.InsertSupplierDiscount(cs, s, type, entry, start, end, 0, 0, value);
            // EntryType 0 covers all items, 1 a department, 2 a category and 5 a single item, as
            // the asserted result shows.
            Discount(supplier, 0, 0, 1, from, to);
            Discount(supplier, 1, 11, 2, from, to);
            Discount(supplier, 2, 21, 3, from, to);
            Discount(supplier, 5, item, 4, from, to);
            Discount(supplier, 1, 12, 50, from, to);             // another department
            Discount(supplier, 2, 22, 51, from, to);             // another category
            Discount(supplier, 5, other, 52, from, to);          // another item
            Discount(supplier, 0, 0, 53, from, to.AddDays(-1));  // over before the work date
            // Starts the day after the work date, so it does not apply yet.
            Discount(supplier, 0, 0, 54, to.AddDays(1), to.AddDays(9));
            Discount(supplier + 1, 0, 0, 55, from, to);          // another supplier

            using (var cn = new SqlConnection(cs))
            {
                cn.Open();
                // The work date is noon on 31 March; a discount ending that day still applies,
                // while the one ending on 30 March does not.
                DataTable found = doSupplier.GetDiscounts(supplier, item, to.AddHours(12), cn).Tables[0];
                // Only the four matching discounts return, ordered from the narrowest scope to the
                // widest: item 4, category 3, department 2, all items 1.
                Assert.Equal(new object[] { 4d, 3d, 2d, 1d }, found.Rows.Cast<DataRow>().Select(r => r["Discount"]));
            }
        }

        [Fact]
        public void SupplierWorksheetListsAtMost2000SuppliersAndOneByID()
        {
            string cs = TestDatabase.Create();
            // Thirteen departments cross-joined three times give 13 × 13 × 13 = 2197 suppliers in
            // Town, more than the 2000 the worksheet returns.
            TestDatabase.Execute(cs, "INSERT INTO Department (Code) VALUES ('1'), ('2'), ('3'), ('4'), ('5'), ('6'), ('7'), ('8'), ('9'), ('10'), ('11'), ('12'), ('13')");
            TestDatabase.Execute(cs, "INSERT INTO Supplier (Code, City) SELECT A.Code + '-' + B.Code + '-' + C.Code, 'Town' FROM Department A CROSS JOIN Department B CROSS JOIN Department C");
            int id = TestDatabase.Insert(cs, "INSERT INTO Supplier (Code, City) VALUES ('ONE', 'Village')");
            TestDatabase.Execute(cs, $"INSERT INTO POA_Supplier (ID, MinOrderValue) VALUES ({id}, 75)");
            var worksheet = new doSupplierWksh();
            // A string column City on table alias A, used for both filter conditions.
            var city = new rrTableColumn("City", "City", rrTableColumnType.String, "A", "City");
            using (var cn = new SqlConnection(cs))
            {
                var filter = new rrFilterQuery();
                filter.Filters.Add(new rrFilterCondition(city, "=", "Town"));
                // The Town filter matches 2197 suppliers but the list stops at 2000.
                Assert.Equal(2000, worksheet.LoadSupplier(filter, cn).Tables[0].Rows.Count);
                filter.Filters[0] = new rrFilterCondition(city, "=", "Village");
                Assert.Equal("ONE", worksheet.LoadSupplier(filter, cn).Tables[0].Rows[0]["Code"]);

                // The by-ID overload returns exactly one row, carrying the supplier's
                // MinOrderValue from POA_Supplier.
                DataRow row = worksheet.LoadSupplier(id, cn).Tables[0].Rows.Cast<DataRow>().Single();
                Assert.Equal(75m, row["MinOrderValue"]);
            }
        }
    }
}
