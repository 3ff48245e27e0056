/*
 * Loads the inventory worksheet's item lists with doInvtWksh, either through a filter query on the
 * department or by a single item ID, against a fresh database seeded with one department and four
 * items.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using MELDADEX.POP.DB;
using MELDADEX.RMSPOP.DB;
using Xunit;

namespace POP.Tests
{
    /// <summary>
    /// The inventory worksheet's item lists.
    /// </summary>
    public class InventoryWorksheetTests
    {
        [Fact]
        public void FilterOnDepartmentGivesItsActiveItems()
        {
            string cs = TestDatabase.Create();
            int dairy = Convert.ToInt32(TestDatabase.Scalar(cs, "INSERT INTO Department (Code, Name) VALUES ('D1', 'Dairy'); SELECT SCOPE_IDENTITY()"));
            // BREAD gets a department ID other than Dairy's and OLD is inactive, so only MILK and
            // CREAM should match.
            TestDatabase.Execute(cs, "INSERT INTO Item (ItemLookupCode, DepartmentID, Inactive) VALUES "
                + $"('MILK', {dairy}, 0), ('OLD', {dairy}, 1), ('BREAD', {dairy + 1}, 0), ('CREAM', {dairy}, 0)");
            int cream = Convert.ToInt32(TestDatabase.Scalar(cs, "SELECT ID FROM Item WHERE ItemLookupCode = 'CREAM'"));
            TestDatabase.Execute(cs, $"INSERT INTO POA_Item (ID, PurchaseUOM) VALUES ({cream}, 3)");
            var filter = new rrFilterQuery();
            filter.Filters.Add(new rrFilterCondition(new rrTableColumn("DepartmentID", "Department", rrTableColumnType.Integer, "A", "DepartmentID"), "=", dairy));
            var worksheet = new doInvtWksh();
            using (var cn = new SqlConnection(cs))
            {
                // The connection is passed unopened; the filtered load returns the active Dairy
                // items with their DepartmentName, and the test sorts the codes itself.
                DataTable items = worksheet.LoadItem(filter, cn).Tables[0];
                Assert.Equal(new[] { "CREAM", "MILK" }, items.Rows.Cast<DataRow>().Select(r => (string)r["ItemLookupCode"]).OrderBy(c => c));
                Assert.All(items.Rows.Cast<DataRow>(), r => Assert.Equal("Dairy", r["DepartmentName"]));

                // Loading by ID carries the POA_Item PurchaseUOM, 3 for CREAM, and returns no row
                // for the inactive OLD.
                DataRow row = worksheet.LoadItem(cream, cn).Tables[0].Rows.Cast<DataRow>().Single();
                Assert.Equal(3, row["PurchaseUOM"]);
                int old = Convert.ToInt32(TestDatabase.Scalar(cs, "SELECT ID FROM Item WHERE ItemLookupCode = 'OLD'"));
                Assert.Empty(worksheet.LoadItem(old, cn).Tables[0].Rows);
            }
        }
    }
}
