/*
 * Reads and updates purchasing data in SQL Server through the SqlHelper wrappers, using
 * session-scoped temp tables to carry a working set of item IDs between calls. The Mark* methods
 * create #Buffer and #Map on the caller's connection and insert the item IDs that pass a filter.
 * They then widen that set with kit components and child items, recording each link in #Map. The
 * worksheet, order-cache, order, transfer and sale-history loaders join against #Buffer, so they
 * must run afterwards on that same open connection. Invoice export uses #Buffer the same way,
 * while the remaining methods run standalone queries for order synchronisation, matrix classes,
 * units of measure and GL accounts.
 */
namespace MELDADEX.POP.DB
{
    using System;
    using System.Collections;
    using System.Data;
    using System.Data.SqlClient;
    using System.Linq;
    using System.Text;
    using MELDADEX.POP.Common;
    using MELDADEX.RMSPOP.DB;
    using MELDADEX.RMSPOP.Common;

    /// <summary>
    /// Provides a set of APIs to operate POP data source. 
    /// </summary>
    public class DbGateway
    {
        // Fields
        private SessionApp m_session = null;

        /// <summary>
        /// Keeps the session whose Config flags steer kit and child expansion and whose
        /// ConnectionString is the fallback when callers pass no connection.
        /// </summary>
        internal DbGateway(SessionApp session)
        {
            this.m_session = session;
        }

        /// <summary>
        /// Mark items according to the provided condition.
        /// </summary>
        /// <param name="Query">query item conditions</param>
        /// <param name="cn">sql connection</param>
        /// <param name="ForUD">is for UD</param>
        /// <param name="allowDoNotOrder">allow DoNotOrder</param>
        /// <returns>marked items count</returns>
        /// <remarks>
        /// Marks item in a temporary table #Buffer in the database (ID column).
        /// Note*  this table must not already exists in the database.
        /// </remarks>
        public int MarkItem(rrFilterQuery Query, SqlConnection cn, Boolean ForUD, Boolean allowDoNotOrder)
        {
            // Temp tables live only as long as the session of cn, so every later call that reads
            // #Buffer or #Map must use this same open connection. CREATE TABLE fails if either
            // table already exists on cn, for example after an earlier Mark* or InvExportLoad call
            // on it.
            SqlHelper.ExecuteNonQuery(cn, CommandType.Text, SQL_QRY_BUFFER + "; " + SQL_QRY_MAP);

            // The select text is prefixed with INSERT INTO #Buffer, which is why the built command
            // is run with ExecuteNonQuery below rather than read. With ForUD the candidates come
            // from an inner join on RRUD_Items, so only items listed there can be marked.
            // Otherwise every Item row is a candidate, with Supplier left-joined so it adds no
            // filtering of its own.
            rrTableQuery q = new rrTableQuery(Query);

            //HANDLE RRUD
            if (!ForUD)
                q.Query = new rrQuery(SQL_QRY_INS_BUFFER + POP.DB.DbGateway.SQL_QRY_ItemID);
            else
                q.Query = new rrQuery(SQL_QRY_INS_BUFFER + SQL_QRY_ItemID_ForUD);

            // Only direct rrFilterCondition entries are inspected, because OfType skips other
            // filter objects in the list. The Alias join is added only when one of them names the
            // Alias table, compared case-insensitively.
            if (Query.Filters != null && Query.Filters.OfType<rrFilterCondition>().Any(a => a.Column.Table != null && a.Column.Table.Equals("Alias", StringComparison.OrdinalIgnoreCase)))
                q.Query.Select += " LEFT OUTER JOIN [Alias] ON [Alias].[ItemID]=[A].[ID]";
            // The base filter always drops inactive items and ItemType 7. DoNotOrder items are
            // dropped too, unless allowDoNotOrder is true.
            if (allowDoNotOrder)
                q.Query.Filters = SQL_FLT_ALLOW_DONOTORDER;
            else
                q.Query.Filters = SQL_FLT_DEFAULT;

            q.SortColumn = "1";
            SqlCommand cmd = rrFilterSql.BuildSelect(q, false);
            cmd.Connection = cn;
            // The count of inserted rows is ignored; the final count is read from #Buffer after
            // the expansion step.
            cmd.ExecuteNonQuery();

            // Expansion runs before counting, so the returned number includes the kit components
            // and child items it adds.
            AppendParentAndKitMembers(cn, allowDoNotOrder);

            // Returns COUNT(*) of #Buffer. For example, 40 filtered items plus 5 components and 3
            // children that were not yet present gives 48.
            return Convert.ToInt32(SqlHelper.ExecuteScalar(cn, CommandType.Text, SQL_QRY_COUNT_BUFFER));
        }

        /// <summary>
        /// Follows the same flow as MarkItem, without the RRUD option. Only items with a SupplierID
        /// greater than zero are marked.
        /// </summary>
        public int MarkItemByPrimarySupplier(rrFilterQuery Query, SqlConnection cn, Boolean allowDoNotOrder)
        {
            SqlHelper.ExecuteNonQuery(cn, CommandType.Text, SQL_QRY_BUFFER + "; " + SQL_QRY_MAP);

            rrTableQuery q = new rrTableQuery(Query);

            q.Query = new rrQuery(SQL_QRY_INS_BUFFER + SQL_QRY_ItemBySupplierID);
            if (Query.Filters != null && Query.Filters.OfType<rrFilterCondition>().Any(a => a.Column.Table != null && a.Column.Table.Equals("Alias", StringComparison.OrdinalIgnoreCase)))
                q.Query.Select += " LEFT OUTER JOIN [Alias] ON [Alias].ItemID=[A].ID";
            if (allowDoNotOrder)
                q.Query.Filters = SQL_FLT_ALLOW_DONOTORDER1;
            else
                q.Query.Filters = SQL_FLT_DEFAULT1;

            SqlCommand cmd = rrFilterSql.BuildSelect(q, false);
            cmd.Connection = cn;
            cmd.ExecuteNonQuery();

            AppendParentAndKitMembers(cn, allowDoNotOrder);

            return Convert.ToInt32(SqlHelper.ExecuteScalar(cn, CommandType.Text, SQL_QRY_COUNT_BUFFER));
        }

        /// <summary>
        /// Marks only items that have at least one SupplierList row. The join yields one row per
        /// supplier entry, so the select uses DISTINCT to insert each item once. No cost comparison
        /// between suppliers happens here.
        /// </summary>
        public int MarkItemByLowCostSupplier(rrFilterQuery Query, SqlConnection cn, Boolean allowDoNotOrder)
        {
            SqlHelper.ExecuteNonQuery(cn, CommandType.Text, SQL_QRY_BUFFER + "; " + SQL_QRY_MAP);

            rrTableQuery q = new rrTableQuery(Query);

            q.Query = new rrQuery(SQL_QRY_INS_BUFFER + SQL_QRY_ItemByLowCostSupplier);
            if (Query.Filters != null && Query.Filters.OfType<rrFilterCondition>().Any(a => a.Column.Table != null && a.Column.Table.Equals("Alias", StringComparison.OrdinalIgnoreCase)))
                q.Query.Select += " LEFT OUTER JOIN [Alias] ON [Alias].ItemID=[A].ID";
            if (allowDoNotOrder)
                q.Query.Filters = SQL_FLT_ALLOW_DONOTORDER2;
            else
                q.Query.Filters = SQL_FLT_DEFAULT2;

            SqlCommand cmd = rrFilterSql.BuildSelect(q, false);
            cmd.Connection = cn;
            cmd.ExecuteNonQuery();

            AppendParentAndKitMembers(cn, allowDoNotOrder);

            return Convert.ToInt32(SqlHelper.ExecuteScalar(cn, CommandType.Text, SQL_QRY_COUNT_BUFFER));
        }

        /// <summary>
        /// Marks items that have a SupplierList row for supplierID, whatever their own SupplierID
        /// is. DISTINCT keeps one row per item.
        /// </summary>
        public int MarkItemBySupplierSpecfied(rrFilterQuery Query, SqlConnection cn, Boolean allowDoNotOrder, int supplierID)
        {
            SqlHelper.ExecuteNonQuery(cn, CommandType.Text, SQL_QRY_BUFFER + "; " + SQL_QRY_MAP);

            rrTableQuery q = new rrTableQuery(Query);

            q.Query = new rrQuery(SQL_QRY_INS_BUFFER + SQL_QRY_ItemBySupplierSpecified);
            if (Query.Filters != null && Query.Filters.OfType<rrFilterCondition>().Any(a => a.Column.Table != null && a.Column.Table.Equals("Alias", StringComparison.OrdinalIgnoreCase)))
                q.Query.Select += " LEFT OUTER JOIN [Alias] ON [Alias].ItemID=[A].ID";
            // supplierID is formatted into the filter text, so 12 gives "[SupplierList].SupplierID
            // = 12". An int always formats as digits with an optional minus sign.
            if (allowDoNotOrder)
                q.Query.Filters = string.Format(SQL_FLT_ALLOW_DONOTORDER3, supplierID);
            else
                q.Query.Filters = string.Format(SQL_FLT_DEFAULT3, supplierID);

            SqlCommand cmd = rrFilterSql.BuildSelect(q, false);
            cmd.Connection = cn;
            cmd.ExecuteNonQuery();

            AppendParentAndKitMembers(cn, allowDoNotOrder);

            return Convert.ToInt32(SqlHelper.ExecuteScalar(cn, CommandType.Text, SQL_QRY_COUNT_BUFFER));
        }

        /// <summary>
        /// Request a list of items, assuming the main criteria has been inserted into a temporary table #Buffer in the database (ID column).
        /// This procedure expands the list as requested for automatic purchase order (include inactive and non replenished items).
        /// </summary>
        /// <param name="ds">dataset in which to insert data</param>
        /// <param name="cn">an active data connection</param>
        /// <param name="tns">table names</param>
        /// <remarks>returns the matched items, inclusive of recipe items and components</remarks>
        public void ReqWkshLoadListDataset(DataSet ds, SqlConnection cn, string[] tns)
        {
            // Five statements run as one batch, and their result sets fill tns in statement order:
            // items, item-class links, #Map links, all suppliers and all supplier-list rows. The
            // first three read #Buffer or #Map, so they need a prior Mark* call on cn. The two
            // supplier sets are not limited to the marked items.
            string SQL =
                SQL_QRY_WORKSHEET_LIST + "; " +
                SQL_QRY_ItemClassID + "; " +
                SQL_QRY_SELECT_MAP + "; " +
                SQL_QRY_SUPPLIERS + "; " +
                SQL_QRY_SUPPLIER_LIST;

            SqlHelper.FillDataset(cn, CommandType.Text, SQL, ds, tns);
        }

        // Methods

        private void AppendParentAndKitMembers(SqlConnection cn, Boolean allowDoNotOrder)
        {
            // Kit pass: for each marked kit, a #Map row with SRC 0 links the component (ID1) to
            // the kit (ID2) with its quantity. A component is kept only if it is active, not
            // ItemType 7, has a non-zero quantity and, unless allowDoNotOrder, is not DoNotOrder.
            // The kit's POA_Item.ChildReorder, read as 0 when the row is missing, must be 2 or the
            // value chosen by Config.ItemKitReorder.
            SqlHelper.ExecuteNonQuery(cn, CommandType.Text, SQL_QRY_INS_MAP + string.Format(SQL_QRY_MAP_KIT, this.m_session.Config.ItemKitReorder ? (int)ItemChildReorder.Child : (int)ItemChildReorder.Default, allowDoNotOrder ? "" : "AND (A.DoNotOrder = 0)"));
            // Components are marked only after the kit map is complete, so the kit pass sees just
            // the items that were marked before it.
            SqlHelper.ExecuteNonQuery(cn, CommandType.Text, SQL_QRY_BUFFER_COMP);
            // Parent pass: for each marked item, including the components just added, child items
            // are mapped with SRC 1, where ID1 is the parent and ID2 the child, weighted by
            // ParentQuantity. Here ChildReorder is read from the child's own POA_Item row and
            // compared with the value chosen by Config.ItemChildReorder.
            SqlHelper.ExecuteNonQuery(cn, CommandType.Text, SQL_QRY_INS_MAP + string.Format(SQL_QRY_MAP_PARENT, this.m_session.Config.ItemChildReorder ? (int)ItemChildReorder.Child : (int)ItemChildReorder.Default, allowDoNotOrder ? "" : "AND (A.DoNotOrder = 0)"));
            // Runs last, so the children added here are not expanded further. Their own kit
            // components and their children are never looked up.
            SqlHelper.ExecuteNonQuery(cn, CommandType.Text, SQL_QRY_BUFFER_PARENT);
        }

        #region Const SQL Script

        // common
        private const String SQL_QRY_BUFFER = "CREATE TABLE #Buffer (ID int NOT NULL) ";

        /// <summary>
        /// Prefix joined to a SELECT to form INSERT INTO #Buffer SELECT ..., used by the Mark*
        /// methods and by InvExportLoad.
        /// </summary>
        private const String SQL_QRY_INS_BUFFER = "INSERT INTO #Buffer ";
        private const String SQL_QRY_COUNT_BUFFER = "SELECT COUNT(*) FROM #Buffer ";

        /// <summary>
        /// Holds one row per link. ID1 and ID2 are the two item IDs, QTY is the link quantity and
        /// SRC is the link kind: 0 for kit component rows, 1 for parent-child rows.
        /// </summary>
        private const String SQL_QRY_MAP = "CREATE TABLE #Map (ID1 int NOT NULL, ID2 int NOT NULL, QTY float NOT NULL, SRC int NOT NULL) ";

        private const String SQL_QRY_INS_MAP = "INSERT INTO #Map ";
        private const String SQL_QRY_SELECT_MAP = "SELECT * FROM #Map ";

        #region Const MarkItem

        // const and for UD 
        private const String SQL_QRY_ItemID = "SELECT A.ID FROM Item AS A LEFT OUTER JOIN [Supplier] ON [A].[SupplierID]=[Supplier].[ID]";
        /// <summary>
        /// Base filters for MarkItem. They use the A alias that both SQL_QRY_ItemID and
        /// SQL_QRY_ItemID_ForUD give to Item.
        /// </summary>
        private const String SQL_FLT_ALLOW_DONOTORDER = "A.Inactive = 0 AND A.ItemType <> 7";
        private const String SQL_FLT_DEFAULT = "A.Inactive = 0 AND A.DoNotOrder = 0 AND A.ItemType <> 7";

        /// <summary>
        /// The inner join limits marking to items that appear in RRUD_Items. Supplier is not joined
        /// in this variant.
        /// </summary>
        private const String SQL_QRY_ItemID_ForUD = "SELECT A.ID FROM Item AS A INNER join RRUD_Items UD on A.ID=UD.ItemID";

        // primary supplier
        private const String SQL_QRY_ItemBySupplierID = "SELECT [A].ID FROM Item AS A LEFT OUTER JOIN [Supplier] ON [A].[SupplierID]=[Supplier].[ID]";
        /// <summary>
        /// The MarkItem filters plus SupplierID &gt; 0, which excludes items without a positive
        /// supplier ID.
        /// </summary>
        private const String SQL_FLT_ALLOW_DONOTORDER1 = "[A].Inactive = 0 AND [A].ItemType <> 7 AND [A].SupplierID > 0";
        private const String SQL_FLT_DEFAULT1 = "[A].Inactive = 0 AND [A].DoNotOrder = 0 AND [A].ItemType <> 7 AND [A].SupplierID > 0";

        // low cost supplier
        private const String SQL_QRY_ItemByLowCostSupplier = "SELECT DISTINCT [A].ID FROM Item AS A JOIN [SupplierList] ON [A].ID=[SupplierList].ItemID \r\n" +
            "                                                        LEFT OUTER JOIN [Supplier] ON [A].[SupplierID]=[Supplier].[ID]";
        /// <summary>
        /// The same conditions as MarkItem's filters. The supplier requirement comes from the inner
        /// join in SQL_QRY_ItemByLowCostSupplier instead.
        /// </summary>
        private const String SQL_FLT_ALLOW_DONOTORDER2 = "[A].Inactive = 0 AND [A].ItemType <> 7";
        private const String SQL_FLT_DEFAULT2 = "[A].Inactive = 0 AND [A].DoNotOrder = 0 AND [A].ItemType <> 7";

        // specified supplier
        private const String SQL_QRY_ItemBySupplierSpecified = "SELECT DISTINCT [A].ID FROM Item AS A \r\n" +
            "                                                        JOIN [SupplierList] ON [A].ID=[SupplierList].ItemID \r\n" +
            "                                                        LEFT OUTER JOIN [Supplier] ON [A].[SupplierID]=[Supplier].[ID]";
        /// <summary>
        /// {0} receives the supplier ID through string.Format in MarkItemBySupplierSpecfied.
        /// </summary>
        private const String SQL_FLT_ALLOW_DONOTORDER3 = "[A].Inactive = 0 AND [A].ItemType <> 7 AND [SupplierList].SupplierID = {0}";
        private const String SQL_FLT_DEFAULT3 = "[A].Inactive = 0 AND [A].DoNotOrder = 0 AND [A].ItemType <> 7 AND [SupplierList].SupplierID = {0}";

        // kit
        private const String SQL_QRY_MAP_KIT = "SELECT Kit.ComponentItemID AS ID1, Kit.KitItemID AS ID2, Kit.Quantity AS QTY, 0 AS SRC " +
            "FROM Kit INNER JOIN #Buffer B ON Kit.KitItemID = B.ID INNER JOIN Item A ON Kit.ComponentItemID = A.ID " +
            "LEFT OUTER JOIN POA_Item ON Kit.KitItemID = POA_Item.ID " +
            "WHERE (A.Inactive = 0) {1} AND (A.ItemType <> 7) AND (ISNULL(POA_Item.ChildReorder, 0) IN ({0}, 2)) AND (Kit.Quantity <> 0) ";

        /// <summary>
        /// NOT EXISTS only sees rows already in #Buffer before this statement, so DISTINCT adds a
        /// component shared by two marked kits once, and the caller's COUNT counts it once. The
        /// worksheet item queries read #Buffer with SELECT DISTINCT.
        /// </summary>
        private const String SQL_QRY_BUFFER_COMP = "INSERT INTO #Buffer SELECT DISTINCT ID1 FROM #Map M WHERE SRC = 0 AND NOT EXISTS (SELECT * FROM #Buffer WHERE M.ID1 = ID) ";

        // child
        private const String SQL_QRY_MAP_PARENT = "SELECT A.ParentItem AS ID1, A.ID AS ID2, A.ParentQuantity AS QTY, 1 AS SRC " +
            "FROM Item A INNER JOIN #Buffer B ON A.ParentItem = B.ID " +
            "LEFT OUTER JOIN POA_Item ON A.ID = POA_Item.ID " +
            "WHERE (A.Inactive = 0) {1} AND (A.ItemType <> 7) AND (ISNULL(POA_Item.ChildReorder, 0) IN ({0}, 2)) AND (A.ParentQuantity <> 0) ";
        
        /// <summary>
        /// Adds each child found by the parent pass, unless it is already marked. Children already
        /// in #Buffer from the filter keep their single row.
        /// </summary>
        private const String SQL_QRY_BUFFER_PARENT = "INSERT INTO #Buffer SELECT ID2 FROM #Map M WHERE SRC = 1 AND NOT EXISTS (SELECT * FROM #Buffer WHERE M.ID2 = ID) ";
        
        #endregion

        #region Const ReqWkshLoadListDataset

        // Items
        private const String SQL_QRY_WORKSHEET_LIST = "\r\nSELECT DISTINCT [Item].ID AS ItemID, [Item].ItemLookupCode, [Item].Description, [Item].ItemType, [Item].Quantity, [Item].QuantityCommitted, [Item].ReorderPoint, [Item].RestockLevel, [Item].SupplierID, [Item].ParentItem, [Item].LastSold, [Item].LastUpdated\r\n" +
            ", ISNULL([POA_Item].ChildReorder, 0) AS ChildReorder \r\n" +
            ", ISNULL([POA_Item].UnitOfMeasure, 0) as UnitOfMeasure\r\n" +
            ", ISNULL([POA_Item].PurchaseUOM, 0) as PurchaseUOM\r\n" +
            ", ISNULL([POA_Item].PurchUOMID1, 0) as PurchUOMID1\r\n" +
            ", ISNULL([POA_Item].PurchUOMID2, 0) as PurchUOMID2\r\n" +
            ", ISNULL([POA_Item].PurchUOMID3, 0) as PurchUOMID3\r\n" +
            ", ISNULL([POA_Item].PurchQtyUOM1, 0) as PurchQtyUOM1\r\n" +
            ", ISNULL([POA_Item].PurchQtyUOM2, 0) as PurchQtyUOM2\r\n" +
            ", ISNULL([POA_Item].PurchQtyUOM3, 0) as PurchQtyUOM3\r\n" +
            ", ISNULL([POA_Item].TaxGroupID, 0) as TaxGroupID\r\n" +
            ", [Item].Price, [Item].Cost, [Item].DepartmentID, [Item].CategoryID, [Item].TaxID, [Item].Weight, [Item].Inactive, [Item].DoNotOrder, [Item].SerialNumberCount\r\n" +
            ", Isnull(XmlData.value('(ExtendedProperties/Property[@Name=\"WholeNumber\"][1])[1]','nvarchar(100)'),'false') as WholeNumber\r\n" +
            ", [Category].Code As CategoryCode, [Category].Name As CategoryName\r\n" +
            ", [Department].Code As DepartmentCode, [Department].Name As DepartmentName\r\n" +
            "FROM Item INNER JOIN #Buffer B ON Item.ID = B.ID \r\n" +
            "LEFT OUTER JOIN POA_Item ON Item.ID = POA_Item.ID\r\n" +
            "LEFT OUTER JOIN ItemExt ON Item.ID = ItemExt.ItemId\r\n" +
            "LEFT OUTER JOIN Category ON Category.ID = Item.CategoryID\r\n" +
            "LEFT OUTER JOIN Department ON Department.ID = Item.DepartmentID";

        // Main Supplier
        private const String SQL_QRY_SUPPLIERS = "SELECT [Supplier].ID, [Supplier].Code, [Supplier].SupplierName, [Supplier].ContactName, [Supplier].Address1, [Supplier].Address2, [Supplier].City, [Supplier].State, [Supplier].Zip, [Supplier].Country, [Supplier].PhoneNumber, [Supplier].FaxNumber, [Supplier].AccountNumber, [Supplier].TaxNumber, [Supplier].CurrencyID, [Supplier].Terms, [Supplier].EmailAddress, [Supplier].WebPageAddress\r\n, ISNULL([POA_Supplier].GroupID, 0) as GroupID\r\n, ISNULL([POA_Supplier].TaxGroupID, 0) as TaxGroupID\r\n, ISNULL([POA_Supplier].PurchaserID, 0) as PurchaserID\r\n, ISNULL([POA_Supplier].ShipViaID, 0) as ShipViaID\r\n, ISNULL([POA_Supplier].PayTermID, 0) as PayTermID\r\n, ISNULL([POA_Supplier].MinOrderValue, 0) as MinOrderValue\r\n, ISNULL([POA_Supplier].Inactive , 0) as Inactive\r\n" +
            "FROM Supplier LEFT OUTER JOIN POA_Supplier ON [POA_Supplier].ID = [Supplier].ID";

        // Low Cost Supplier / Supplier List
        private const String SQL_QRY_SUPPLIER_LIST = "SELECT [SupplierList].ID, [SupplierList].ItemID, [SupplierList].SupplierID, [SupplierList].Cost, [SupplierList].TaxRate, [SupplierList].ReorderNumber, [SupplierList].MasterPackQuantity, [SupplierList].MinimumOrder, [Supplier].CurrencyID \r\n" +
            "FROM SupplierList INNER JOIN Supplier ON [SupplierList].SupplierID = [Supplier].ID ";

        #endregion

        #region Const ReqWkshLoadItem

        /// <summary>
        /// A narrower worksheet item query than SQL_QRY_WORKSHEET_LIST. ORDER BY 2 sorts by the
        /// second column, ItemLookupCode.
        /// </summary>
        private const String SQL_QRY_WORKSHEET = "SELECT DISTINCT Item.ID AS ItemID, Item.ItemLookupCode, Item.Description, Item.ItemType, Item.Quantity, Item.QuantityCommitted, Item.ReorderPoint, Item.RestockLevel, Item.SupplierID, Item.ParentItem, Item.LastSold, Item.LastUpdated, ISNULL(POA_Item.ChildReorder, 0) AS ChildReorder FROM Item INNER JOIN #Buffer B ON Item.ID = B.ID LEFT OUTER JOIN POA_Item ON Item.ID = POA_Item.ID ORDER BY 2 ";
        
        /// <summary>
        /// Links each marked item to the item classes whose ClassType is 0 or 2. An item in several
        /// such classes yields several rows.
        /// </summary>
        private const String SQL_QRY_ItemClassID = "SELECT ICC.ItemID, IC.ID FROM ItemClassComponent ICC INNER JOIN ItemClass IC ON ICC.ItemClassID = IC.ID JOIN #Buffer B ON ICC.ItemID = B.ID WHERE (IC.ClassType IN (0, 2)) ";

        #endregion

        #region Worksheet

        #region Const ReqWkshLoadItem

        /// <summary>
        /// Three-statement batch for ReqWkshLoadItem, returning items, item-class links and the
        /// #Map rows, in that order.
        /// </summary>
        private const string SQL_QRY_WSH_ITEM = 
            SQL_QRY_WORKSHEET
            + "; " 
            + SQL_QRY_ItemClassID 
            + "; " 
            + SQL_QRY_SELECT_MAP;
        
        #region UOM

        /// <summary>
        /// Has no filter, so inactive units are returned together with their Inactive flag.
        /// </summary>
        private const String SQL_QRY_POA_UOM = "SELECT ID, Code, Name, Inactive FROM POA_UOM";
        
        #endregion

        #endregion

        #region Const ReqWkshLoadCache

        private const String SQL_QRY_ORDER_CACHE = "SELECT ID, Number, AllocationID, SupplierID, LocationType, LocationID, CurrencyID, ExchangeRate, OrderDate, RequiredDate FROM POD_Order WHERE (DocType = 0) AND (Status = 0) AND (RequiredDate <= @ED) ORDER BY SupplierID, LocationType, RequiredDate ";
        /// <summary>
        /// The EntryType 2 lines of those same open orders, limited to marked items. Each row
        /// repeats its order header fields, so it can be read on its own.
        /// </summary>
        private const String SQL_QRY_ORDER_ENTRY_CACHE = "SELECT E.EntryID AS ItemID, E.OrderNumber, E.Description, E.UOMID, E.Quantity, E.QtyPerUOM, E.UnitCost, E.LineDiscRate, E.ItemTaxID, E.TaxRate, E.ID AS ReferenceEntryID, E.OrderID AS ReferenceID, O.Number AS ReferenceNumber, O.AllocationID, O.SupplierID, O.LocationType, O.LocationID, O.CurrencyID, O.ExchangeRate, O.OrderDate, O.RequiredDate FROM POD_OrderEntry E INNER JOIN POD_Order O ON E.OrderID = O.ID INNER JOIN #Buffer B ON E.EntryID = B.ID WHERE (O.Status = 0) AND (O.DocType = 0) AND (O.RequiredDate <= @ED) AND (E.EntryType = 2) ORDER BY E.EntryID, O.SupplierID, O.LocationType ";
        #endregion

        #endregion

        #region ReqWkshLoadOrder

        /// <summary>
        /// Returns one row per order entry, without grouping. Quantity is the absolute outstanding
        /// amount of the linked PurchaseOrderEntry: ordered 10 with 4 received gives 6, and ordered
        /// -3 with 0 received gives 3. When no row is linked, isnull makes it 0.
        /// </summary>
        private const String SQL_QRY_ORDER = " SELECT E.EntryID AS ItemID, O.DocType, O.Status," +
                                                "    (  SELECT isnull(SUM(ABS(PurchaseOrderEntry.QuantityOrdered - PurchaseOrderEntry.QuantityReceivedToDate)),0) AS OnOrderQty " +
                                                    " FROM PurchaseOrderEntry " +
                                                    " where id = (E.Rmsid) " +
                                                " ) AS Quantity " +
                                                " FROM POD_OrderEntry E " +
                                                " INNER JOIN POD_Order O ON E.OrderID = O.ID " +
                                                " INNER JOIN #Buffer B ON E.EntryID = B.ID " +
                                                "WHERE (E.EntryType = 2) AND " +
                                                " (O.DocType < 2) AND (O.Status < 2 OR O.Status = 6) AND (O.DelStatus < 2) AND (O.RequiredDate <= @ED) ";

        #endregion

        #region ReqWkshLoadTransfer

        /// <summary>
        /// Sums outstanding and received quantities per item and POType, for POType above 1, Status
        /// below 2 and InventoryOfflineID 0. For example, entries ordered 10 with 3 received and
        /// ordered 5 with 2 received give a Quantity of 10.
        /// </summary>
        private const String SQL_QRY_TRANSFER = "SELECT E.ItemID, O.POType AS DocType, SUM(E.QuantityOrdered - E.QuantityReceivedToDate) AS Quantity, SUM(E.QuantityReceived) AS QtyToHandle FROM PurchaseOrderEntry E INNER JOIN PurchaseOrder O ON E.PurchaseOrderID = O.ID INNER JOIN #Buffer B ON E.ItemID = B.ID WHERE (O.Status < 2) AND (O.POType > 1) AND(E.InventoryOfflineID=0)  GROUP BY E.ItemID, O.POType ";

        #endregion

        #region ReqWkshLoadSaleHistory

        private const String SQL_QRY_SALE_HISTORY = "SELECT E.ItemID, SUM(E.Quantity) AS Quantity FROM TransactionEntry E INNER JOIN [Transaction] T ON E.TransactionNumber = T.TransactionNumber INNER JOIN #Buffer B ON E.ItemID = B.ID WHERE (CAST(T.[Time] AS DATE) BETWEEN @T1 AND @T2) GROUP BY E.ItemID ";

        #endregion

        #region MarkOrderLastUpdated

        /// <summary>
        /// Each call adds a new row rather than updating an existing one. Readers use the latest
        /// LastUpdated per RMSID.
        /// </summary>
        private const String SQL_QRY_INS_ORDER_UPDATE_HISTORY = "insert into POD_OrderUpdateHistory (RMSID,LastUpdated)Values(@RMSID,@LastUpdated)";

        #endregion

        #region DeleteUnLinkedEntries

        /// <summary>
        /// Deletes the order's entries whose RmsID matches no PurchaseOrderEntry row. This includes
        /// entries with a null RmsID, because the left join then finds nothing.
        /// </summary>
        private const String SQL_QRY_DELETEENTRIES = "delete  from POD_OrderEntry  " +
                                                       "From POD_OrderEntry Left Join PurchaseOrderEntry E2 ON RmsID=E2.ID " +
                                                        "Where E2.ID is null AND POD_OrderEntry.OrderID=@OrderID";

        #endregion

        #region PrepareUpdateOrderHistory

        /// <summary>
        /// For each purchase order that has no history row yet, seeds one row carrying the order's
        /// current LastUpdated.
        /// </summary>
        private const String SQL_QRY_PrepareOUH = "Insert Into POD_OrderUpdateHistory(RMSID,LastUpdated) " +
                                                    "Select P.ID, P.lastUpdated From PurchaseOrder P " +
                                                        "Left join POD_OrderUpdateHistory OUH on P.ID=OUH.RMSID " +
                                                        "where OUH.RMSID is Null";

        #endregion

        #region GetOrdersForUpdate

        /// <summary>
        /// Returns linked orders whose PurchaseOrder.LastUpdated is later than the newest history
        /// entry for them. Orders with no history row are skipped by the inner join, so they are
        /// tracked only once PrepareUpdateOrderHistory has seeded them.
        /// </summary>
        private const String SQL_QRY_OrdersForUpdate = "Select P.ID,P.PONumber,PO.ID AS OrderID " +
                                                            " from PurchaseOrder P inner Join POD_Order PO ON P.ID=PO.RmsID " +
                                                            "Inner Join " +
                                                            "(Select Max(LastUpdated) LastUpdated,RMSID " +
                                                                "from POD_OrderUpdateHistory group by RMSID) OUH ON P.ID=OUH.RMSID " +
                                                            "Where P.LastUpdated>OUH.LastUpdated";

        #endregion

        #region RmsOrderImportList / RmsOrderUpdateList / RmsOrderDeleteList

        /// <summary>
        /// Returns purchase orders below the given status that have no POD_Order linked through
        /// RmsID yet, sorted by ID.
        /// </summary>
        private const String SQL_QRY_ORDER_IMPORT = "SELECT ID, PONumber ,POType FROM PurchaseOrder PO " +
                                                   "WHERE (Status < @Status) AND (NOT EXISTS (SELECT * FROM POD_Order WHERE  RmsID = PO.ID))  ORDER BY ID ";

        /// <summary>
        /// Pairs each POD_Order in status 0 or 1 with its purchase order, but only when that
        /// purchase order's status is 2.
        /// </summary>
        private const String SQL_QRY_ORDER_UPDATE_LIST = "SELECT POD.ID, PO.PONumber ,PO.POType ,POD.RMSID FROM POD_Order POD " +
                                                         " Inner Join PurchaseOrder PO on POD.RMSID=PO.ID " +
                                                         " WHERE (PO.Status = 2) and (POD.Status = 0 or POD.Status = 1) ";

        /// <summary>
        /// Returns the POD orders whose RmsID matches no PurchaseOrder row.
        /// </summary>
        private const String SQL_QRY_ORDER_DELETE_LIST = "select POD.ID,POD.Number from POD_Order POD " +
                                                            "Where (not exists (select * from purchaseorder where id = rmsID)) order by ID ";

        #endregion

        #region Matrix

        /// <summary>
        /// {0} is the detail column number, so index 2 reads Detail2. DISTINCT returns each value
        /// once.
        /// </summary>
        private const string SQL_QRY_MATRIX_DETAIL = "SELECT DISTINCT Detail{0} AS Detail From ItemClassComponent Where (ItemClassID = @ID) ";

        private const string SQL_QRY_MATRIX_DETAIL1 = "SELECT DISTINCT ICC.Detail{0} AS Detail, ICW.Sequence FROM ItemClassComponent ICC LEFT OUTER JOIN ICW_DimDetail ICW ON ICC.Detail{0} = ICW.Detail AND ICW.DimID = @TID WHERE (ICC.ItemClassID = @ID) ORDER BY ICW.Sequence ";

        /// <summary>
        /// QtyStock is on-hand minus committed quantity, so 12 on hand with 5 committed gives 7.
        /// </summary>
        private const String SQL_QRY_MATRIX_COMP = "SELECT ICC.ItemID, ICC.Detail1, ICC.Detail2, ICC.Detail3, ICC.Quantity, Item.ItemLookupCode, Item.Description, Item.Cost, Item.Price, (Item.Quantity - Item.QuantityCommitted) AS QtyStock FROM ItemClassComponent ICC INNER JOIN Item ON ICC.ItemID = Item.ID WHERE (ICC.ItemClassID = @ID) ORDER BY Item.ItemLookupCode ";

        /// <summary>
        /// Only classes of type 0 or 2 are returned. An item in several such classes returns
        /// several rows, in no defined order.
        /// </summary>
        private const String SQL_QRY_MATRIX_CLASS = "SELECT ICC.ItemClassID FROM ItemClassComponent ICC INNER JOIN ItemClass IC ON ICC.ItemClassID = IC.ID WHERE (IC.ClassType IN (0, 2)) AND (ICC.ItemID = @ID) ";

        private const String SQL_QRY_ORDER_CLASS = "SELECT DISTINCT ItemClass.ID FROM ItemClass INNER JOIN ItemClassComponent ON ItemClass.ID = ItemClassComponent.ItemClassID INNER JOIN POD_OrderEntry ON ItemClassComponent.ItemID = POD_OrderEntry.EntryID WHERE (POD_OrderEntry.EntryType = 2) AND (ItemClass.ClassType IN (0, 2)) AND (POD_OrderEntry.OrderID = @ID) ";

        private const String SQL_DIM_TITLE = "SELECT ID FROM ICW_Dimension WHERE (Title = @Title) ";

        #endregion

        #region GLAccountList

        private const string SQL_QRY_GL_ACC = "SELECT ID, AccountType, DepartmentID, AccountNo, Description FROM POE_Accounting";

        #endregion

        #region InvExportLoad

        /// <summary>
        /// Selects the Status 0 invoices, which InvExportMark later sets to Status 1.
        /// </summary>
        private const string SQL_QRY_INV_LOAD =
            "SELECT ID " +
            "FROM POE_Invoice " +
            "WHERE (Status = 0)";

        /// <summary>
        /// Header columns for every invoice whose ID is in #Buffer.
        /// </summary>
        private const string SQL_QRY_INV =
            "SELECT I.ID" +
            ", I.DocType" +
            ", I.DocDate" +
            ", I.Number" +
            ", I.Reference" +
            ", I.Description" +
            ", I.SupplierNo" +
            ", I.SupplierInvNo" +
            ", I.SupplierInvDate" +
            ", I.PurchaseAmount" +
            ", I.DiscountAmount" +
            ", I.FreightAmount" +
            ", I.TaxAmount" +
            ", I.PayTermCode" +
            ", I.CurrencyCode" +
            ", I.ExchangeRate" +
            ", I.SupplierAmount " +
            "FROM POE_Invoice I INNER JOIN #Buffer B ON I.ID = B.ID";

        /// <summary>
        /// Detail rows, and the tax rows below, are matched to the buffered invoice IDs through
        /// their own ID column.
        /// </summary>
        private const string SQL_QRY_INV_DETAIL =
            "SELECT D.ID" +
            ", D.DetailID" +
            ", D.AccountType" +
            ", D.AccountNo" +
            ", D.DebitAmount" +
            ", D.CreditAmount " +
            "FROM POE_InvoiceDetail D INNER JOIN #Buffer B ON D.ID = B.ID";

        private const string SQL_QRY_INV_TAX =
            "SELECT T.ID" +
            ", T.TaxID" +
            ", T.Code" +
            ", T.TaxAmount" +
            ", T.TaxBaseAmt " +
            "FROM POE_InvoiceTax T INNER JOIN #Buffer B ON T.ID = B.ID";

        /// <summary>
        /// Updates exactly the invoices captured in #Buffer by InvExportLoad. Invoices that reach
        /// Status 0 after the load are left for a later run.
        /// </summary>
        private const string SQL_QRY_INV_MARK =
            "UPDATE POE_Invoice SET Status = 1 " +
            "FROM POE_Invoice I INNER JOIN #Buffer B ON I.ID = B.ID";

        #endregion

        #endregion

        #region Methods

        #region Misc & Utilities

        /// <summary>
        /// Needs #Buffer and #Map from a prior Mark* call on cn. tns names the three result sets in
        /// order.
        /// </summary>
        public void ReqWkshLoadItem(DataSet ds, SqlConnection cn, string[] tns)
        {
            SqlHelper.FillDataset(cn, CommandType.Text, SQL_QRY_WSH_ITEM, ds, tns);
        }

        /// <summary>
        /// Fills only the table named tn. Entries on orders required after ed are excluded, and
        /// #Buffer must exist on cn.
        /// </summary>
        public void ReqWkshLoadOrder(DataSet ds, SqlConnection cn, string tn, DateTime ed)
        {
            SqlHelper.FillDataset(cn, CommandType.Text, SQL_QRY_ORDER, ds, new string[] { tn }, new SqlParameter("@ED", ed));
        }

        /// <summary>
        /// Reads #Buffer on cn, and no date limit applies.
        /// </summary>
        public void ReqWkshLoadTransfer(DataSet ds, SqlConnection cn, string tn)
        {
            SqlHelper.FillDataset(cn, CommandType.Text, SQL_QRY_TRANSFER, ds, new string[] { tn });
        }

        /// <summary>
        /// t1 and t2 bound the sale day inclusively, with the time-of-day rule noted on
        /// SQL_QRY_SALE_HISTORY.
        /// </summary>
        public void ReqWkshLoadSaleHistory(DataSet ds, SqlConnection cn, string tn, DateTime t1, DateTime t2)
        {
            SqlHelper.FillDataset(cn, CommandType.Text, SQL_QRY_SALE_HISTORY, ds, new string[] { tn }, new SqlParameter("@T1", t1), new SqlParameter("@T2", t2));
        }

        /// <summary>
        /// ds must already hold at least two tables. The first receives the order headers and the
        /// second the order entries. The entry query reads #Buffer, so cn must carry a prior Mark*
        /// call.
        /// </summary>
        public void ReqWkshLoadCache(DataSet ds, SqlConnection cn, DateTime ed)
        {
            SqlHelper.FillDataset(cn, CommandType.Text, SQL_QRY_ORDER_CACHE + "; " + SQL_QRY_ORDER_ENTRY_CACHE, ds, new string[] { ds.Tables[0].TableName, ds.Tables[1].TableName }, new SqlParameter("@ED", ed));
        }
        
        /// <summary>
        /// LastUpdated comes from this process's local clock, not from the database server. Returns
        /// the rows affected, which is 1 when the insert succeeds.
        /// </summary>
        public int MarkOrderLastUpdated(SqlConnection cn, int RMSID)
        {
            return SqlHelper.ExecuteNonQuery(cn, CommandType.Text, SQL_QRY_INS_ORDER_UPDATE_HISTORY, new SqlParameter[]
                                                                            {
                                                                            new SqlParameter("@RMSID",RMSID),
                                                                            new SqlParameter("@LastUpdated",DateTime.Now)
                                                                        });
        }

        /// <summary>
        /// Returns the number of entries deleted, which is 0 when every entry is linked.
        /// </summary>
        public int DeleteUnLinkedEntries(SqlConnection cn, int orderID)
        {
            return SqlHelper.ExecuteNonQuery(cn, CommandType.Text, SQL_QRY_DELETEENTRIES,new SqlParameter[]
                                                                                                          {
                                                                                                              new SqlParameter("@OrderID",orderID)
                                                                                                          });
        }

        /// <summary>
        /// The returned DataSet holds one table of purchase order ID, PONumber and the linked
        /// OrderID.
        /// </summary>
        public DataSet GetOrdersForUpdate(SqlConnection cn)
        {
            return SqlHelper.ExecuteDataset(cn, CommandType.Text, SQL_QRY_OrdersForUpdate);
        }

        /// <summary>
        /// Returns the number of seed rows inserted, so a second call straight after the first
        /// inserts none.
        /// </summary>
        public int PrepareUpdateOrderHistory(SqlConnection cn)
        {
            return SqlHelper.ExecuteNonQuery(cn, CommandType.Text, SQL_QRY_PrepareOUH);
        }

        /// <summary>
        /// status is an exclusive upper bound, so passing 2 picks up orders with Status 0 or 1.
        /// </summary>
        public DataSet RmsOrderImportList(SqlConnection cn, int status)
        {
            return SqlHelper.ExecuteDataset(cn, CommandType.Text, SQL_QRY_ORDER_IMPORT, new SqlParameter("@Status", status));
        }

        /// <summary>
        /// Return points to a list of purchase orders by the given Po types.
        /// </summary>
        /// <param name="cn">db connection</param>
        /// <param name="poTypes">poTypes, 0 - Normal, 1 - Recommended, 2 - Transfer Supplier, 3 - Transfer Location, 4 - CSO, 5 - CSO (Inter), 6 - RTC Supplier, 7 - RTC Location, 8 - Service </param>
        /// <returns></returns>
        public DataSet RmsOrderImportListForPOTypes(SqlConnection cn, params int[] poTypes)
        {
            // poTypes is joined with commas into the IN list, so 2 and 3 give IN (2,3), and an
            // empty array gives IN (), which SQL Server rejects. Unlike RmsOrderImportList, only
            // Status 0 orders are taken.
            string sql = "SELECT ID, PONumber, POType FROM PurchaseOrder PO \r\n            " +
            "WHERE ([Status]=0) AND ([POType] IN (" + string.Join(",", poTypes) + ")) AND (NOT EXISTS (SELECT * FROM POD_Order WHERE  RmsID = PO.ID))  ORDER BY ID ";

            return SqlHelper.ExecuteDataset(cn, CommandType.Text, sql);
        }

        public DataSet RmsOrderUpdateList(SqlConnection cn)
        {
            return SqlHelper.ExecuteDataset(cn, CommandType.Text, SQL_QRY_ORDER_UPDATE_LIST);
        }

        public DataSet RmsOrderDeleteList(SqlConnection cn)
        {
            return SqlHelper.ExecuteDataset(cn, CommandType.Text, SQL_QRY_ORDER_DELETE_LIST);
        }

        /// <summary>
        /// A null cn makes the query run through the session connection string instead.
        /// ExecuteScalar yields null when the item is in no matching class, and Convert.ToInt32
        /// turns that into 0.
        /// </summary>
        public int MatrixFindClassID(SqlConnection cn, int ID)
        {
            if (cn != null)
                return Convert.ToInt32(SqlHelper.ExecuteScalar(cn, CommandType.Text, SQL_QRY_MATRIX_CLASS, new SqlParameter("@ID", ID)));
            return Convert.ToInt32(SqlHelper.ExecuteScalar(this.m_session.ConnectionString, CommandType.Text, SQL_QRY_MATRIX_CLASS, new SqlParameter("@ID", ID)));
        }

        /// <summary>
        /// Returns 0 when no dimension has the given title.
        /// </summary>
        public int MatrixFindTitleID(SqlConnection cn, string Title)
        {
            return Convert.ToInt32(SqlHelper.ExecuteScalar(cn, CommandType.Text, SQL_DIM_TITLE, new SqlParameter("@Title", Title)));
        }

        /// <summary>
        /// index is formatted into the column name, so it must name an existing Detail column, such
        /// as 1 to 3 as read by SQL_QRY_MATRIX_COMP.
        /// </summary>
        public DataSet MatrixListDetail(SqlConnection cn, int ID, int index)
        {
            return SqlHelper.ExecuteDataset(cn, CommandType.Text, string.Format(SQL_QRY_MATRIX_DETAIL, index), new SqlParameter("@ID", ID));
        }

        /// <summary>
        /// TID selects the dimension whose sequence orders the details.
        /// </summary>
        public DataSet MatrixListDetail(SqlConnection cn, int ID, int TID, int index)
        {
            return SqlHelper.ExecuteDataset(cn, CommandType.Text, string.Format(SQL_QRY_MATRIX_DETAIL1, index), new SqlParameter("@ID", ID), new SqlParameter("@TID", TID));
        }

        public DataSet MatrixListItem(SqlConnection cn, int ID)
        {
            return SqlHelper.ExecuteDataset(cn, CommandType.Text, SQL_QRY_MATRIX_COMP, new SqlParameter("@ID", ID));
        }

        /// <summary>
        /// Always runs on the session connection string, never on a caller's connection. Class IDs
        /// are collected into an ArrayList and converted to int[], which is empty when the order
        /// holds no matrix items.
        /// </summary>
        public int[] MatrixListOrderClass(int ID)
        {
            SqlDataReader reader = SqlHelper.ExecuteReader(this.m_session.ConnectionString, CommandType.Text, SQL_QRY_ORDER_CLASS, new SqlParameter("@ID", ID));
            ArrayList classIDs = new ArrayList();
            while (reader.Read())
                classIDs.Add(reader.GetInt32(0));
            reader.Close();
            return (int[])classIDs.ToArray(typeof(int));
        }

        /// <summary>
        /// A null cn falls back to the session connection string.
        /// </summary>
        public DataSet BaseUOMList(SqlConnection cn)
        {
            if (cn != null)
                return SqlHelper.ExecuteDataset(cn, CommandType.Text, SQL_QRY_POA_UOM);
            return SqlHelper.ExecuteDataset(this.m_session.ConnectionString, CommandType.Text, SQL_QRY_POA_UOM);
        }

        /// <summary>
        /// A null conn falls back to the session connection string, as in BaseUOMList.
        /// </summary>
        public DataSet GLAccountList(SqlConnection conn)
        {
            if (conn != null)
                return SqlHelper.ExecuteDataset(conn, CommandType.Text, SQL_QRY_GL_ACC);

            return SqlHelper.ExecuteDataset(this.m_session.ConnectionString, CommandType.Text, SQL_QRY_GL_ACC);
        }

        /// <summary>
        /// Creates #Buffer on cn, so it fails if #Buffer already exists there, and fills it with
        /// the Status 0 invoice IDs. Header, detail and tax rows then go into the ds tables
        /// Invoice, Detail and Tax.
        /// </summary>
        public void InvExportLoad(DataSet ds, SqlConnection cn)
        {
            StringBuilder sb = new StringBuilder(SQL_QRY_BUFFER);
            sb.Append(";");
            sb.Append(SQL_QRY_INS_BUFFER);
            sb.Append(SQL_QRY_INV_LOAD);
            SqlHelper.ExecuteNonQuery(cn, CommandType.Text, sb.ToString());
            SqlHelper.FillDataset(cn, CommandType.Text, SQL_QRY_INV, ds, new string[] { "Invoice" });
            SqlHelper.FillDataset(cn, CommandType.Text, SQL_QRY_INV_DETAIL, ds, new string[] { "Detail" });
            SqlHelper.FillDataset(cn, CommandType.Text, SQL_QRY_INV_TAX, ds, new string[] { "Tax" });
        }

        /// <summary>
        /// Must run on the same cn after InvExportLoad, because it reads the #Buffer that call
        /// created.
        /// </summary>
        public void InvExportMark(SqlConnection cn)
        {
            SqlHelper.ExecuteNonQuery(cn, CommandType.Text, SQL_QRY_INV_MARK);
        }

        #endregion

        #endregion
    }
}
