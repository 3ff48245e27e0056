/*
 * Checks the requisition worksheet gateway. The MarkItem family writes the items that match a
 * filter to #Buffer and returns how many. The ReqWksh load routines then read those items with
 * their classes, kit and child map, suppliers, orders, transfers and sales. #Buffer is a local
 * temporary table, so marking and loading must use the same open connection. Flags and the
 * session's kit and child reorder settings decide which do-not-order, inactive, component and
 * child items count. The last test covers the matrix look-ups of classes, dimension titles,
 * details and items.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using MELDADEX.POP.Common;
using MELDADEX.POP.DB;
using MELDADEX.RMSPOP.DB;
using Xunit;

namespace POP.Tests
{
    /// <summary>
    /// The requisition worksheet marks items by a filter in #Buffer on the caller's connection
    /// and loads their data; also the matrix look-ups.
    /// </summary>
    public class WorksheetTests
    {
        /// <summary>
        /// Builds a one-condition filter on a string column of the given table alias, compared with
        /// the given operator.
        /// </summary>
        private static rrFilterQuery Filter(string table, string column, string op, object value)
        {
            var q = new rrFilterQuery();
            q.Filters.Add(new rrFilterCondition(new rrTableColumn(column, column, rrTableColumnType.String, table, column), op, value));
            return q;
        }

        /// <summary>
        /// Marks on a new connection of the pool and returns the count and the codes that the
        /// worksheet then loads, e.g. "2:A1,B1"; with map, also the #Map rows.
        /// </summary>
        private static string Mark(SessionApp session, Func<DbGateway, SqlConnection, int> mark, bool map = false)
        {
            var gw = new MELDADEX.POP.DB.DataAccess(session, 1).GW;
            // Each call opens its own connection, so #Buffer holds only this call's marked items.
            using (var cn = new SqlConnection(session.ConnectionString))
            {
                cn.Open();
                int n = mark(gw, cn);
                var ds = new DataSet();
                gw.ReqWkshLoadItem(ds, cn, new[] { "Item", "Class", "Map" });
                // The count, a colon, then the loaded codes in the order the load returns them,
                // for example 2:K,P.
                string text = n + ":" + string.Join(",", ds.Tables["Item"].Rows.Cast<DataRow>().Select(r => r["ItemLookupCode"]));
                if (map)
                    text += " " + string.Join(" ", ds.Tables["Map"].Rows.Cast<DataRow>().Select(r => $"{r["ID1"]}-{r["ID2"]}x{r["QTY"]}/{r["SRC"]}"));
                return text;
            }
        }

        [Fact]
        public void ItemsMarkedByAFilterLoadTheWorksheet()
        {
            string cs = TestDatabase.Create();
            TestDatabase.Execute(cs, @"INSERT INTO Department (Code, Name) VALUES ('D1', 'Grocery');
INSERT INTO Supplier (Code, SupplierName) VALUES ('S1', 'Acme');
INSERT INTO Item (ItemLookupCode, Description, DepartmentID, SupplierID, Quantity) VALUES ('B1', 'Beans', 1, 1, 7);
INSERT INTO Item (ItemLookupCode, Description, DepartmentID, SupplierID) VALUES ('A1', 'Apples', 1, 1);
INSERT INTO Item (ItemLookupCode, Description, DepartmentID) VALUES ('C1', 'Cloth', 2);
INSERT INTO POA_Item (ID, UnitOfMeasure) VALUES (1, 3);
INSERT INTO ItemExt (ItemID, XmlData) VALUES (1, '<ExtendedProperties><Property Name=""WholeNumber"">true</Property></ExtendedProperties>');
INSERT INTO SupplierList (ItemID, SupplierID, Cost) VALUES (1, 1, 2.5);
INSERT INTO ItemClass (ClassType) VALUES (0);
INSERT INTO ItemClassComponent (ItemClassID, ItemID) VALUES (1, 2);
INSERT INTO POA_UOM (Code, Name) VALUES ('EA', 'Each');");
            var session = new SessionApp(cs);
            var gw = new MELDADEX.POP.DB.DataAccess(session, 1).GW;
            using (var cn = new SqlConnection(cs))
            {
                cn.Open();
                // Department 1 matches B1 and A1; C1 in department 2 is left out.
                Assert.Equal(2, gw.MarkItem(Filter("A", "DepartmentID", "=", 1), cn, false, false));

                var ds = new DataSet();
                // Loads the named tables for the items now in #Buffer.
                gw.ReqWkshLoadListDataset(ds, cn, new[] { "Item", "Class", "Map", "Supplier", "SupplierList" });
                DataRow beans = ds.Tables["Item"].Select("ItemID = 1").Single();
                Assert.Equal(2, ds.Tables["Item"].Rows.Count);
                // B1 carries Quantity 7, UnitOfMeasure 3 from POA_Item, WholeNumber read from its
                // ItemExt XML, and its department's name.
                Assert.Equal(("B1", 7.0, 3, "true", "Grocery"), ((string)beans["ItemLookupCode"], (double)beans["Quantity"], (int)beans["UnitOfMeasure"], (string)beans["WholeNumber"], (string)beans["DepartmentName"]));
                // A1 has no ItemExt row, so WholeNumber reads as false.
                Assert.Equal("false", ds.Tables["Item"].Select("ItemID = 2").Single()["WholeNumber"]);
                // A1 (ItemID 2) is the only class component, so it alone appears in Class.
                Assert.Equal(2, (int)ds.Tables["Class"].Rows.Cast<DataRow>().Single()["ItemID"]);
                Assert.Empty(ds.Tables["Map"].Rows);
                Assert.Equal("Acme", ds.Tables["Supplier"].Rows[0]["SupplierName"]);
                Assert.Equal(2.5m, ds.Tables["SupplierList"].Rows[0]["Cost"]);
            }
            // BaseUOMList is given no connection and still returns the unit list.
            Assert.Equal("EA", gw.BaseUOMList(null).Tables[0].Rows[0]["Code"]);
        }

        [Fact]
        public void KitComponentsAndChildrenAreAddedAsTheReorderFlagsSay()
        {
            string cs = TestDatabase.Create();
            TestDatabase.Execute(cs, @"INSERT INTO Item (ItemLookupCode, Description, ItemType) VALUES ('K', 'top', 3);
INSERT INTO Item (ItemLookupCode, Description) VALUES ('KC', 'part');
INSERT INTO Item (ItemLookupCode, Description) VALUES ('KC0', 'part');
INSERT INTO Item (ItemLookupCode, Description) VALUES ('P', 'top');
INSERT INTO Item (ItemLookupCode, Description, ParentItem, ParentQuantity) VALUES ('PC', 'part', 4, 12);
INSERT INTO Item (ItemLookupCode, Description, ParentItem, ParentQuantity) VALUES ('PC0', 'part', 4, 0);
INSERT INTO Kit (KitItemID, ComponentItemID, Quantity) VALUES (1, 2, 2);
INSERT INTO Kit (KitItemID, ComponentItemID, Quantity) VALUES (1, 3, 0);");
            var session = new SessionApp(cs);
            // Marks the two top items, kit K and parent P, by description.
            Func<DbGateway, SqlConnection, int> top = (g, cn) => g.MarkItem(Filter("A", "Description", "=", "top"), cn, false, false);

            // With both settings off, components with a nonzero quantity join: map rows pair KC
            // (2) with K (1) at 2 from source 0, and P (4) with PC (5) at 12 from source 1; KC0
            // and PC0, at quantity 0, stay out.
            Assert.Equal("4:K,KC,P,PC 2-1x2/0 4-5x12/1", Mark(session, top, true));
            // With both settings on, only K and P are marked unless an item's ChildReorder flag
            // says otherwise.
            session.Config.ItemKitReorder = true;
            session.Config.ItemChildReorder = true;
            Assert.Equal("2:K,P", Mark(session, top));
            // ChildReorder 2 on kit K and on child PC brings KC and PC back in.
            TestDatabase.Execute(cs, "INSERT INTO POA_Item (ID, ChildReorder) VALUES (1, 2); INSERT INTO POA_Item (ID, ChildReorder) VALUES (5, 2)");
            Assert.Equal("4:K,KC,P,PC", Mark(session, top));
            session.Config.ItemKitReorder = false;
            TestDatabase.Execute(cs, "UPDATE POA_Item SET ChildReorder = 1 WHERE ID = 1");
            // With the kit setting off again and K's flag at 1, KC stays out while PC is still
            // marked.
            Assert.Equal("3:K,P,PC", Mark(session, top));
        }

        [Fact]
        public void DoNotOrderInactiveAndNonInventoryItemsAreLeftOut()
        {
            string cs = TestDatabase.Create();
            TestDatabase.Execute(cs, @"INSERT INTO Item (ItemLookupCode, Description) VALUES ('N', 'x');
INSERT INTO Item (ItemLookupCode, Description, DoNotOrder) VALUES ('D', 'x', 1);
INSERT INTO Item (ItemLookupCode, Description, Inactive) VALUES ('I', 'x', 1);
INSERT INTO Item (ItemLookupCode, Description, ItemType) VALUES ('T', 'x', 7);
INSERT INTO Item (ItemLookupCode, Description, ItemType) VALUES ('K', 'x', 3);
INSERT INTO Item (ItemLookupCode, Description, DoNotOrder) VALUES ('KD', 'part', 1);
INSERT INTO Item (ItemLookupCode, Description, Inactive) VALUES ('KI', 'part', 1);
INSERT INTO Kit (KitItemID, ComponentItemID, Quantity) VALUES (5, 6, 1);
INSERT INTO Kit (KitItemID, ComponentItemID, Quantity) VALUES (5, 7, 1);");
            var session = new SessionApp(cs);
            rrFilterQuery x = Filter("A", "Description", "=", "x");
            Assert.Equal("2:K,N", Mark(session, (g, cn) => g.MarkItem(x, cn, false, false)));
            Assert.Equal("4:D,K,KD,N", Mark(session, (g, cn) => g.MarkItem(x, cn, false, true)));
        }

        [Fact]
        public void SupplierVariantsMarkByPrimaryListedOrChosenSupplier()
        {
            string cs = TestDatabase.Create();
            TestDatabase.Execute(cs, @"INSERT INTO Supplier (Code) VALUES ('S1');
INSERT INTO Supplier (Code) VALUES ('S2');
INSERT INTO Item (ItemLookupCode, SupplierID) VALUES ('P1', 1);
INSERT INTO Item (ItemLookupCode, SupplierID) VALUES ('P2', 0);
INSERT INTO Item (ItemLookupCode, SupplierID) VALUES ('P3', 2);
INSERT INTO Item (ItemLookupCode, SupplierID, DoNotOrder) VALUES ('P4', 0, 1);
INSERT INTO Item (ItemLookupCode, SupplierID) VALUES ('Q5', 1);
INSERT INTO SupplierList (ItemID, SupplierID, Cost) VALUES (1, 1, 5);
INSERT INTO SupplierList (ItemID, SupplierID, Cost) VALUES (1, 2, 4);
INSERT INTO SupplierList (ItemID, SupplierID, Cost) VALUES (2, 2, 3);
INSERT INTO SupplierList (ItemID, SupplierID, Cost) VALUES (4, 2, 3);
INSERT INTO RRUD_Items (ItemID) VALUES (4);
INSERT INTO RRUD_Items (ItemID) VALUES (5);
INSERT INTO Alias (ItemID, Alias) VALUES (3, 'THREE');");
            var session = new SessionApp(cs);
            rrFilterQuery p = Filter("A", "ItemLookupCode", "LIKE", "P%");
            // Plain marking takes the P items that may be ordered; P4 is do-not-order.
            Assert.Equal("3:P1,P2,P3", Mark(session, (g, cn) => g.MarkItem(p, cn, false, false)));
            // With both flags true the result is P4 alone, the only P item in RRUD_Items.
            Assert.Equal("1:P4", Mark(session, (g, cn) => g.MarkItem(p, cn, true, true)));
            // By primary supplier: P1 (S1) and P3 (S2); P2 and P4 have SupplierID 0.
            Assert.Equal("2:P1,P3", Mark(session, (g, cn) => g.MarkItemByPrimarySupplier(p, cn, false)));
            // By low-cost supplier: P1 and P2, which have SupplierList entries; P3 has none and P4
            // is do-not-order.
            Assert.Equal("2:P1,P2", Mark(session, (g, cn) => g.MarkItemByLowCostSupplier(p, cn, false)));
            // Supplier 2 chosen: P1, P2 and P4, all listed with it in SupplierList; P3's primary
            // supplier is 2 but it has no list entry.
            Assert.Equal("3:P1,P2,P4", Mark(session, (g, cn) => g.MarkItemBySupplierSpecfied(p, cn, true, 2)));
            // Supplier 1 chosen: only P1 is listed with it.
            Assert.Equal("1:P1", Mark(session, (g, cn) => g.MarkItemBySupplierSpecfied(p, cn, false, 1)));
            // A condition on the Alias table finds P3 through its alias.
            Assert.Equal("1:P3", Mark(session, (g, cn) => g.MarkItem(Filter("Alias", "Alias", "=", "THREE"), cn, false, false)));
            // A condition on the supplier's code marks items whose primary supplier is S1: P1 and
            // Q5.
            Assert.Equal("2:P1,Q5", Mark(session, (g, cn) => g.MarkItemByPrimarySupplier(Filter("Supplier", "Code", "=", "S1"), cn, false)));
        }

        [Fact]
        public void ConditionsOnTheItemScreensOwnColumnsReadTheItem()
        {
            string cs = TestDatabase.Create();
            TestDatabase.Execute(cs, @"INSERT INTO Supplier (Code) VALUES ('S1');
INSERT INTO Item (ItemLookupCode, SupplierID, Cost, LastUpdated) VALUES ('OLD', 1, 0, '2020-01-01');
INSERT INTO Item (ItemLookupCode, SupplierID, Cost) VALUES ('NEW', 1, 2);
INSERT INTO SupplierList (ItemID, SupplierID, Cost) VALUES (1, 1, 5);
INSERT INTO SupplierList (ItemID, SupplierID, Cost) VALUES (2, 1, 1);");
            var session = new SessionApp(cs);
            // Conditions take their columns from the Item screen, so LastUpdated and Cost are read
            // from the item itself.
            rrTable screen = new TableSchemaApp(session)["Item"];
            rrFilterQuery On(string column, string op, object value)
            {
                var q = new rrFilterQuery();
                q.Filters.Add(new rrFilterCondition(screen.Columns.Single(c => c.Name == column), op, value));
                return q;
            }
            // Only OLD has a LastUpdated before 2021.
            Assert.Equal("1:OLD", Mark(session, (g, cn) => g.MarkItem(On("LastUpdated", "<", new DateTime(2021, 1, 1)), cn, false, false)));
            // Cost > 1 tests the item cost (OLD 0, NEW 2), not the supplier list cost (OLD 5, NEW
            // 1), so NEW is marked.
            Assert.Equal("1:NEW", Mark(session, (g, cn) => g.MarkItemByLowCostSupplier(On("Cost", ">", 1m), cn, false)));
        }

        [Fact]
        public void QuantitiesOfTheMarkedItems()
        {
            string cs = TestDatabase.Create();
            TestDatabase.Execute(cs, @"INSERT INTO Item (ItemLookupCode) VALUES ('A');
INSERT INTO Item (ItemLookupCode) VALUES ('B');
INSERT INTO PurchaseOrder (POType, Status) VALUES (0, 0);
INSERT INTO PurchaseOrderEntry (PurchaseOrderID, ItemID, QuantityOrdered, QuantityReceivedToDate) VALUES (1, 1, 10, 4);
INSERT INTO PurchaseOrder (POType, Status) VALUES (2, 1);
INSERT INTO PurchaseOrderEntry (PurchaseOrderID, ItemID, QuantityOrdered, QuantityReceivedToDate, QuantityReceived) VALUES (2, 1, 5, 1, 2);
INSERT INTO PurchaseOrderEntry (PurchaseOrderID, ItemID, QuantityOrdered) VALUES (2, 2, 9);
INSERT INTO POD_Order (Number, DocType, Status, SupplierID, RequiredDate) VALUES ('PO1', 0, 0, 3, '2024-03-01');
INSERT INTO POD_Order (Number, DocType, Status, SupplierID, RequiredDate) VALUES ('PO2', 0, 0, 3, '2024-04-01');
INSERT INTO POD_OrderEntry (OrderID, EntryType, EntryID, RmsID, Quantity) VALUES (1, 2, 1, 1, 10);
INSERT INTO POD_OrderEntry (OrderID, EntryType, EntryID, Quantity) VALUES (1, 2, 2, 5);
INSERT INTO POD_OrderEntry (OrderID, EntryType, EntryID, Quantity) VALUES (2, 2, 1, 8);
INSERT INTO [Transaction] ([Time]) VALUES ('2024-03-01 23:59:00');
INSERT INTO [Transaction] ([Time]) VALUES ('2024-03-02 00:00:00');
INSERT INTO [Transaction] ([Time]) VALUES ('2024-03-05 23:30:00');
INSERT INTO [Transaction] ([Time]) VALUES ('2024-03-06 00:00:00');
INSERT INTO TransactionEntry (TransactionNumber, ItemID, Quantity) VALUES (1, 1, 1);
INSERT INTO TransactionEntry (TransactionNumber, ItemID, Quantity) VALUES (2, 1, 2);
INSERT INTO TransactionEntry (TransactionNumber, ItemID, Quantity) VALUES (3, 1, 4);
INSERT INTO TransactionEntry (TransactionNumber, ItemID, Quantity) VALUES (4, 1, 8);
INSERT INTO TransactionEntry (TransactionNumber, ItemID, Quantity) VALUES (2, 2, 16);");
            var gw = new MELDADEX.POP.DB.DataAccess(new SessionApp(cs), 1).GW;
            var ed = new DateTime(2024, 3, 15);
            using (var cn = new SqlConnection(cs))
            {
                cn.Open();
                // Only item A is marked, so item B's order entry and sale of 16 do not count.
                Assert.Equal(1, gw.MarkItem(Filter("A", "ItemLookupCode", "=", "A"), cn, false, false));
                var ds = new DataSet();
                gw.ReqWkshLoadOrder(ds, cn, "Order", ed);
                gw.ReqWkshLoadTransfer(ds, cn, "Transfer");
                gw.ReqWkshLoadSaleHistory(ds, cn, "Sales", new DateTime(2024, 3, 2), new DateTime(2024, 3, 5));
                var cache = new DataSet();
                cache.Tables.Add("Orders");
                cache.Tables.Add("Entries");
                gw.ReqWkshLoadCache(cache, cn, ed);

                DataRow order = ds.Tables["Order"].Rows.Cast<DataRow>().Single();
                // Order 1 (POType 0) leaves 10 - 4 = 6 of A outstanding.
                Assert.Equal((1, 6.0), ((int)order["ItemID"], (double)order["Quantity"]));
                DataRow transfer = ds.Tables["Transfer"].Rows.Cast<DataRow>().Single();
                // Order 2 (POType 2) comes back as a transfer with DocType 2, Quantity 5 - 1 = 4
                // and QtyToHandle 2 from QuantityReceived.
                Assert.Equal((1, 2, 4.0, 2.0), ((int)transfer["ItemID"], (int)transfer["DocType"], (double)transfer["Quantity"], (double)transfer["QtyToHandle"]));
                DataRow sales = ds.Tables["Sales"].Rows.Cast<DataRow>().Single();
                // Sales from 2 to 5 March take transactions at 00:00 on the 2nd (2) and 23:30 on
                // the 5th (4), giving 6; 23:59 on the 1st and 00:00 on the 6th fall outside.
                Assert.Equal((1, 6.0), ((int)sales["ItemID"], (double)sales["Quantity"]));
                // PO1 is required on 1 March, before the 15 March date; PO2, required on 1 April,
                // is left out.
                Assert.Equal("PO1", cache.Tables["Orders"].Rows.Cast<DataRow>().Single()["Number"]);
                DataRow entry = cache.Tables["Entries"].Rows.Cast<DataRow>().Single();
                // The one entry is PO1's line for item A with supplier 3; PO1's line for item B is
                // left out because B is not marked.
                Assert.Equal((1, "PO1", 3), ((int)entry["ItemID"], (string)entry["ReferenceNumber"], (int)entry["SupplierID"]));
            }
        }

        [Fact]
        public void MatrixLookUps()
        {
            string cs = TestDatabase.Create();
            TestDatabase.Execute(cs, @"INSERT INTO ItemClass (ClassType) VALUES (0);
INSERT INTO ItemClass (ClassType) VALUES (1);
INSERT INTO Item (ItemLookupCode, Description, Quantity, QuantityCommitted, Price) VALUES ('M-RED-S', 'Shirt', 5, 1, 9.5);
INSERT INTO Item (ItemLookupCode) VALUES ('M-BLUE-S');
INSERT INTO Item (ItemLookupCode) VALUES ('M-RED-M');
INSERT INTO Item (ItemLookupCode) VALUES ('X');
INSERT INTO ItemClassComponent (ItemClassID, ItemID, Detail1, Detail2) VALUES (1, 1, 'Red', 'S');
INSERT INTO ItemClassComponent (ItemClassID, ItemID, Detail1, Detail2) VALUES (1, 2, 'Blue', 'S');
INSERT INTO ItemClassComponent (ItemClassID, ItemID, Detail1, Detail2) VALUES (1, 3, 'Red', 'M');
INSERT INTO ItemClassComponent (ItemClassID, ItemID, Detail1, Detail2) VALUES (2, 4, 'Green', 'S');
INSERT INTO ICW_Dimension (Title) VALUES ('Color');
INSERT INTO ICW_DimDetail (DimID, Detail, [Sequence]) VALUES (1, 'Red', 2);
INSERT INTO ICW_DimDetail (DimID, Detail, [Sequence]) VALUES (1, 'Blue', 1);
INSERT INTO POD_Order (Number) VALUES ('PO1');
INSERT INTO POD_OrderEntry (OrderID, EntryType, EntryID) VALUES (1, 2, 1);
INSERT INTO POD_OrderEntry (OrderID, EntryType, EntryID) VALUES (1, 2, 3);
INSERT INTO POD_OrderEntry (OrderID, EntryType, EntryID) VALUES (1, 2, 4);");
            var gw = new MELDADEX.POP.DB.DataAccess(new SessionApp(cs), 1).GW;
            using (var cn = new SqlConnection(cs))
            {
                cn.Open();
                // Items 3 and 1 belong to class 1, item 1 found even with no connection; item 4,
                // whose class 2 has ClassType 1, gives 0.
                Assert.Equal((1, 1, 0), (gw.MatrixFindClassID(cn, 3), gw.MatrixFindClassID(null, 1), gw.MatrixFindClassID(cn, 4)));
                // Titles match in any letter case; an unknown title gives 0.
                Assert.Equal((1, 0), (gw.MatrixFindTitleID(cn, "color"), gw.MatrixFindTitleID(cn, "Size")));
                string Details(DataSet ds) => string.Join(",", ds.Tables[0].Rows.Cast<DataRow>().Select(r => r["Detail"]).OrderBy(d => d));
                // The second details of class 1 are S, S and M, each listed once.
                Assert.Equal("M,S", Details(gw.MatrixListDetail(cn, 1, 2)));
                // With dimension 1 given, details follow its Sequence: Blue (1) before Red (2).
                Assert.Equal("Blue,Red", string.Join(",", gw.MatrixListDetail(cn, 1, 1, 1).Tables[0].Rows.Cast<DataRow>().Select(r => r["Detail"])));
                TestDatabase.Execute(cs, "INSERT INTO ItemClassComponent (ItemClassID, ItemID, Detail1) VALUES (1, 4, 'Pink')");
                // Pink is used in class 1 but has no row in the dimension, and it comes ahead of
                // the sequenced details.
                Assert.Equal("Pink,Blue,Red", string.Join(",", gw.MatrixListDetail(cn, 1, 1, 1).Tables[0].Rows.Cast<DataRow>().Select(r => r["Detail"])));

                DataTable items = gw.MatrixListItem(cn, 1).Tables[0];
                // Item X joined class 1 as Pink above, so four items are listed by lookup code.
                Assert.Equal("M-BLUE-S,M-RED-M,M-RED-S,X", string.Join(",", items.Rows.Cast<DataRow>().Select(r => r["ItemLookupCode"])));
                DataRow shirt = items.Rows[2];
                // M-RED-S: details Red and S, price 9.5, and QtyStock 4 = Quantity 5 -
                // QuantityCommitted 1.
                Assert.Equal(("Red", "S", 9.5m, 4.0), ((string)shirt["Detail1"], (string)shirt["Detail2"], (decimal)shirt["Price"], (double)shirt["QtyStock"]));
            }
            // Order 1's entries point at items 1, 3 and 4, which now all belong to class 1, so
            // that class appears once.
            Assert.Equal(new[] { 1 }, gw.MatrixListOrderClass(1));
        }
    }
}
