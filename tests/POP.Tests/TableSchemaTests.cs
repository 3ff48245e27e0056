/*
 * Checks the screen schemas and look-up list queries that TableSchemaApp and TableListMgtApp hand
 * to the screens: table sources, column types, option data and relations. Names match in any
 * letter case; unknown names give null or no columns. Most tests only build schemas and SQL text.
 * One test runs named lists against a fresh test database to check the columns and row order they
 * return.
 */
using System.Data;
using System.Linq;
using MELDADEX.POP.Common;
using MELDADEX.POP.DB;
using MELDADEX.RMSPOP.DB;
using Xunit;

namespace POP.Tests
{
    /// <summary>
    /// Filter-screen schemas and look-up lists, as the screens ask for them.
    /// </summary>
    public class TableSchemaTests
    {
        /// <summary>
        /// Points at no usable database; the tests using this session only build schemas and query
        /// text and never open a connection.
        /// </summary>
        private readonly SessionApp session = new SessionApp("Server=127.0.0.1,1;Database=none");

        [Fact]
        public void ScreensGetTheirTablesAndLookupLists()
        {
            var schema = new TableSchemaApp(session);

            rrTable order = schema["Order"];
            Assert.Equal("POD_Order", order.Source);
            rrTableColumn status = order.Columns.First(c => c.Name == "Status");
            Assert.Equal(rrTableColumnType.Option, status.Type);
            // Option labels are separated by semicolons by position; an empty place is a value
            // with no label.
            Assert.Equal("Open;Released;;;;Closed;Standing", status.OptionData);
            rrTableRelation customer = order.Relations.Single(r => r.Table == "Customer");
            Assert.Equal("LocationID", customer.LocalColumn);
            // The Customer relation joins on LocationID and only where LocationType is 1.
            Assert.Equal("[LocationType] = 1", customer.Condition);

            var charge = new rrTable("POA_Charge", "Charge", "ID");
            // AddColumns fills a table the caller built with the named screen's columns but adds
            // no relations.
            schema.AddColumns(charge, "Charge");
            Assert.Contains(charge.Columns, c => c.Name == "Code" && c.Type == rrTableColumnType.Code);
            Assert.Empty(charge.Relations);

            var lists = new TableListMgtApp(session);
            // Lists are SQL text keyed by name; the pay term list leaves out inactive rows and
            // sorts by Name, ending in a space.
            Assert.Equal("SELECT ID, Code, Name FROM POA_PayTerm WHERE (Inactive = 0) ORDER BY Name ", lists["PayTerm"]);
        }

        [Fact]
        public void StoreListsNamedByTheScreensRunAgainstTheDatabase()
        {
            string cs = TestDatabase.Create();
            // Zeta is inserted first and gets ID 1; Acme gets ID 2 but sorts first by name.
            TestDatabase.Execute(cs, "INSERT INTO Supplier (Code, SupplierName) VALUES ('S2', 'Zeta'); INSERT INTO Supplier (Code, SupplierName) VALUES ('S1', 'Acme')");
            var lists = new TableListMgtApp(new SessionApp(cs));
            // The Order screen's Supplier column names its list in OptionData, which the list
            // manager turns into SQL.
            string supplierList = new TableSchemaApp(session)["Order"].Columns.Single(c => c.Name == "Supplier").OptionData;

            DataTable suppliers = TestDatabase.Table(cs, lists[supplierList]);
            Assert.Equal(new object[] { 2, "S1", "Acme" }, suppliers.Rows[0].ItemArray);
            Assert.Equal(new[] { "ID", "Code", "Name" }, suppliers.Columns.Cast<DataColumn>().Select(c => c.ColumnName));
            // The CASHIER list runs and finds no rows in the empty database.
            Assert.Empty(TestDatabase.Table(cs, lists["CASHIER"]).Rows);
        }

        [Theory]
        [InlineData("Order"), InlineData("OrderEntry"), InlineData("Receipt"), InlineData("ReceiptEntry"), InlineData("Invoice"), InlineData("InvoiceEntry")]
        public void EveryListChoiceOnTheDocumentScreensNamesAListThatIsAnswered(string screen)
        {
            var lists = new TableListMgtApp(session);
            // Only option columns of kind 1 name a list in OptionData; every such name must have
            // SQL.
            foreach (rrTableColumn column in new TableSchemaApp(session)[screen].Columns.Where(c => c.Type == rrTableColumnType.Option && c.OptionKind == 1))
                Assert.True(lists[column.OptionData] != null, screen + "." + column.Name + " names the unanswered list " + column.OptionData);
        }

        [Theory]
        [InlineData("BBSALE"), InlineData("BBITEM"), InlineData("BBSTOCK")]
        public void SerialScreensNameEachColumnOnce(string screen)
        {
            var table = new rrTable("Serial", screen, "ID");
            new TableSchemaApp(session).AddColumns(table, screen);
            // No two columns of a serial screen share a name, so a column cannot be reached twice
            // under one name.
            Assert.Equal(table.Columns.Count, table.Columns.Select(c => c.Name).Distinct().Count());
            Assert.Equal("ReSalePrice", table.Columns.Single(c => c.Column == "ReSalePrice").Name);
        }

        [Fact]
        public void KeysMatchInAnyLetterCaseAndUnknownKeysGoToTheBase()
        {
            var schema = new TableSchemaApp(session);
            Assert.Equal(schema["item"].Columns.Select(c => c.Name), schema["ITEM"].Columns.Select(c => c.Name));
            // Each lookup builds a new table, so a caller changing it does not affect another.
            Assert.NotSame(schema["item"], schema["item"]);
            Assert.Null(schema["NoSuchScreen"]);

            var table = new rrTable("X", "X", "ID");
            // Lower-case names find screens for AddColumns too; an unknown name adds nothing
            // instead of failing.
            schema.AddColumns(table, "shipvia");
            Assert.NotEmpty(table.Columns);
            var other = new rrTable("X", "X", "ID");
            schema.AddColumns(other, "NoSuchScreen");
            Assert.Empty(other.Columns);

            var lists = new TableListMgtApp(session);
            Assert.Equal(lists["itemuom"], lists["ItemUOM"]);
            Assert.Null(lists["NoSuchList"]);
        }

        [Fact]
        public void ItemUpdateScreenOffersItemTypesByValueWithoutThreeOfThem()
        {
            rrTableColumn itemType = new TableSchemaApp(session)["AdvItemUpdWzd"].Columns.Single(c => c.Name == "ItemType");
            // Values are given explicitly, so item types 2, 4 and 8 are the ones the screen leaves
            // out.
            Assert.Equal("0:Standard;1:SerializedItem;3:Kit;5:Gasoline;6:Weighed;7:NonInventory;9:Voucher", itemType.OptionData);
        }
    }
}
