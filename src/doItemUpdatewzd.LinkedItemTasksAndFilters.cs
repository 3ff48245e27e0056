/*
 * Pushes bulk item edits into the Item and SupplierList tables, and stores, lists and deletes
 * saved filters. UpdateDataset reshapes one flat grid of edited rows into a DataSet whose table 0
 * is SupplierList and table 1 is Item. The UpdateDetailsForTask methods read exactly those indexes
 * and run one parameterized statement per row on the caller's connection and transaction. The
 * filter methods reuse command objects kept on the class and only swap in the connection and
 * parameter values. SaveFilter, SaveAdvanceFilter, SelectFilter and LoadFilter open the passed
 * connection themselves, while DeleteFilter expects it to be open already. None of these methods
 * closes the connection or commits, so both are left to the caller.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using MELDADEX.RMSPOP.DB;

namespace MELDADEX.POP.DB
{
    public partial class doItemUpdatewzd : Component
    {
        #region SQL of the update tasks
        // A lookup code that names no item sets the link to 0.
        private const string tagAlongItemCommandText = "UPDATE Item SET TagAlongItem = ISNULL((SELECT TOP 1 T.ID FROM Item T WHERE T.ItemLookupCode = @NewTagAlongItemILC), 0), TagAlongQuantity = @NewTagAlongQuantity, LastUpdated = GETDATE() WHERE ID = @ID";
        /// <summary>
        /// Same lookup as the tag-along statement. Because there is no ORDER BY, TOP 1 takes
        /// whichever matching row the server returns first when two items share a lookup code.
        /// </summary>
        private const string parentItemCommandText = "UPDATE Item SET ParentItem = ISNULL((SELECT TOP 1 P.ID FROM Item P WHERE P.ItemLookupCode = @NewParentItemILC), 0), ParentQuantity = @NewParentQuantity, LastUpdated = GETDATE() WHERE ID = @ID";
        /// <summary>
        /// Overwrites all eight price fields of one item together. A DBNull cell is sent as NULL
        /// rather than leaving the stored price unchanged, and GETDATE() stamps LastUpdated with
        /// the server's clock.
        /// </summary>
        private const string itemPricingUpdateCommandText = "UPDATE Item SET Cost = @NewCost, Price = @NewPrice, PriceA = @NewPriceA, PriceB = @NewPriceB, PriceC = @NewPriceC, MSRP = @NewMSRP, PriceLowerBound = @NewPriceLowerBound, PriceUpperBound = @NewPriceUpperBound, LastUpdated = GETDATE() WHERE ID = @ID";
        /// <summary>
        /// Only changes an existing supplier link. If no SupplierList row has this ItemID and
        /// SupplierID pair, zero rows are touched and nothing is inserted.
        /// </summary>
        private const string supplierListUpdateCommandText = "UPDATE SupplierList SET Cost = @NewSupplierCost WHERE ItemID = @ItemID AND SupplierID = @SupplierID";
        #endregion

        /// <summary>
        /// Holds the adapter built by the latest LoadFilter call; LoadFilter replaces it on every
        /// call instead of disposing it.
        /// </summary>
        private SqlDataAdapter loadFilterAdapter;

        /// <summary>
        /// Sets each item's tag-along link from table 1 of ds (the Item table that UpdateDataset
        /// builds), running one UPDATE per row inside tr. For a row with ID 10, TagAlongItemILC
        /// "A1" and TagAlongQuantity 2, item 10 gets the ID of the item whose lookup code is "A1"
        /// (or 0 if there is none) and quantity 2. An exception on any row stops the loop, and the
        /// rows already written are left to the caller's commit or rollback.
        /// </summary>
        public void UpdateDetailsForTask5050(DataSet ds, SqlConnection cn, SqlTransaction tr)
        {
            DataTable dt = ds.Tables[1];

            using (SqlCommand cmd = new SqlCommand())
            {
                // The command must carry tr, because SqlClient refuses to run a command on a
                // connection with a pending local transaction unless that transaction is attached
                // to the command.
                cmd.Transaction = tr;
                cmd.Connection = cn;

                cmd.CommandText = tagAlongItemCommandText;
               
                // The source-column names and DataRowVersion here only matter to a data adapter.
                // The loop assigns each Value directly, so the row columns it reads are what is
                // actually sent.
                cmd.Parameters.AddRange(new SqlParameter[]{
                    new SqlParameter("@NewTagAlongItemILC", SqlDbType.NVarChar, 25, "NewTagAlongItemILC"),
                    new SqlParameter("@NewTagAlongQuantity", SqlDbType.Float,8, "TagAlongQuantity"),
                    new SqlParameter("@ID", SqlDbType.Int, 4, ParameterDirection.Input, false, 0, 0, "ID", DataRowVersion.Original, null)});
             
                // The parameters are built once and only their values change per row, so an empty
                // table runs no statement at all.
                foreach (DataRow d in dt.Rows)
                {
                    cmd.Parameters["@ID"].Value = d["ID"];
                    // A DBNull lookup code matches no item in the SQL subquery, so the ISNULL
                    // fallback sets the link to 0.
                    cmd.Parameters["@NewTagAlongItemILC"].Value = (d["TagAlongItemILC"]);
                    cmd.Parameters["@NewTagAlongQuantity"].Value = (d["TagAlongQuantity"]);
                    cmd.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Works like UpdateDetailsForTask5050 but sets ParentItem and ParentQuantity from the
        /// ParentItemILC and ParentQuantity columns of table 1. An unmatched or DBNull lookup code
        /// leaves ParentItem at 0.
        /// </summary>
        public void UpdateDetailsForTask5070(DataSet ds, SqlConnection cn, SqlTransaction tr)
        {
            DataTable dt = ds.Tables[1];

            using (SqlCommand cmd = new SqlCommand())
            {
                cmd.Transaction = tr;
                cmd.Connection = cn;

                cmd.CommandText = parentItemCommandText;
                
                cmd.Parameters.AddRange(new SqlParameter[]{
                    new SqlParameter("@NewParentItemILC", SqlDbType.NVarChar, 25, "ParentItemILC"),
                    new SqlParameter("@NewParentQuantity", SqlDbType.Float,8, "ParentQuantity"),
                    new SqlParameter("@ID", SqlDbType.Int, 4, ParameterDirection.Input, false, 0, 0, "ID", DataRowVersion.Original, null)});
                
                foreach (DataRow d in dt.Rows)
                {
                    cmd.Parameters["@ID"].Value = d["ID"];
                    cmd.Parameters["@NewParentItemILC"].Value = (d["ParentItemILC"]);
                    cmd.Parameters["@NewParentQuantity"].Value = (d["ParentQuantity"]);
                    cmd.ExecuteNonQuery();
                }

            }
        }

        /// <summary>
        /// Writes prices for every Item row (table 1), then supplier costs for every SupplierList
        /// row (table 0), using one command inside tr. UpdateDataset builds one row of each table
        /// from every input row, so the two loops run the same number of times. Item.Cost comes
        /// from the Item table's Cost column, while SupplierList.Cost comes from the separate
        /// supplier-cost column, so the two can differ.
        /// </summary>
        public void UpdateDetailsForTask5080(DataSet ds, SqlConnection cn, SqlTransaction tr)
        {
            DataTable tb = ds.Tables[0];
            DataTable ti = ds.Tables[1];

            using (SqlCommand cmd = new SqlCommand())
            {
                cmd.Transaction = tr;
                cmd.Connection = cn;

                cmd.CommandText = itemPricingUpdateCommandText;

                cmd.Parameters.AddRange(new SqlParameter[]{
                new SqlParameter("@NewCost", SqlDbType.Money, 8, "Cost"),
                new SqlParameter("@NewPrice", SqlDbType.Money, 8, "Price"),
                new SqlParameter("@NewPriceA", SqlDbType.Money, 8, "PriceA"),
                new SqlParameter("@NewPriceB", SqlDbType.Money, 8, "PriceB"),
                new SqlParameter("@NewPriceC", SqlDbType.Money, 8, "PriceC"),
                new SqlParameter("@NewMSRP", SqlDbType.Money, 8, "MSRP"),
                new SqlParameter("@NewPriceLowerBound", SqlDbType.Money, 8, "PriceLowerBound"),
                new SqlParameter("@NewPriceUpperBound", SqlDbType.Money, 8, "PriceUpperBound"),
                new SqlParameter("@ID", SqlDbType.Int, 4, ParameterDirection.Input, false, 0, 0, "", DataRowVersion.Original, null)});
              
                foreach (DataRow d in ti.Rows)
                {
                    cmd.Parameters["@NewCost"].Value = (d["Cost"]);
                    cmd.Parameters["@NewPrice"].Value = (d["Price"]);
                    cmd.Parameters["@NewPriceA"].Value = (d["PriceA"]);
                    cmd.Parameters["@NewPriceB"].Value = (d["PriceB"]);
                    cmd.Parameters["@NewPriceC"].Value = (d["PriceC"]);
                    cmd.Parameters["@NewMSRP"].Value = (d["MSRP"]);
                    cmd.Parameters["@NewPriceLowerBound"].Value = (d["PriceLowerBound"]);
                    cmd.Parameters["@NewPriceUpperBound"].Value = (d["PriceUpperBound"]);
                    // The ID column is Int64 in UpdateDataset's table but the parameter is Int, so
                    // each ID must fit a 32-bit integer for the statement to be sent.
                    cmd.Parameters["@ID"].Value = d["ID"];
                    cmd.ExecuteNonQuery();
                }

                // Drops the eight price parameters and @ID so the supplier statement is sent with
                // only its own three parameters.
                cmd.Parameters.Clear();

                cmd.CommandText = supplierListUpdateCommandText;

                cmd.Parameters.AddRange(new SqlParameter[]{
                    new SqlParameter("@NewSupplierCost", SqlDbType.Money, 8, "Cost"),
                    new SqlParameter("@ItemID", SqlDbType.Int, 4, ParameterDirection.Input, false, 0, 0, "", DataRowVersion.Original, null),
                    new SqlParameter("@SupplierID", SqlDbType.Int, 4, ParameterDirection.Input, false, 0, 0, "", DataRowVersion.Original, null)});

                // Each SupplierList row names its item by ItemID (filled from the
                // SupplierListItemID input column) and its supplier by SupplierID.
                foreach (DataRow d in tb.Rows)
                {
                    cmd.Parameters["@NewSupplierCost"].Value = (d["Cost"]);
                    cmd.Parameters["@SupplierID"].Value = (d["SupplierID"]);
                    cmd.Parameters["@ItemID"].Value = (d["ItemID"]);
                    cmd.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Splits every row of dt into one SupplierList row and one Item row, renaming the grid's
        /// spaced or New-prefixed columns to the names the update tasks read. Every source column
        /// used must exist in dt, and each value must convert to the target column type, or the
        /// assignment throws ArgumentException. An empty dt yields both tables with their columns
        /// and no rows.
        /// </summary>
        public DataSet UpdateDataset(DataTable dt)
        {
            DataSet dtSetMain = new DataSet();

            // SupplierID is Int16 here, so a supplier ID above 32767 cannot be stored and throws;
            // ItemID is Int64.
            DataTable dtSupplierList = new DataTable("SupplierList");
            dtSupplierList.Columns.AddRange(new DataColumn[] {
                        new DataColumn("MinimumOrder", Type.GetType("System.Double")),
                        new DataColumn("ReorderNumber", typeof(System.String)),
                        new DataColumn("MasterPackQuantity", Type.GetType("System.Int32")),
                        new DataColumn("Cost", Type.GetType("System.Double")),
                        new DataColumn("SupplierID",Type.GetType("System.Int16")),
                        new DataColumn("ItemID", Type.GetType("System.Int64"))});

            // Reads the same Supplier ID column that the Item row later stores in its SupplierID,
            // so both rows built from one input row name the same supplier.
            foreach (DataRow dr in dt.Rows)
            {
                DataRow drSupplierList = dtSupplierList.NewRow();
                drSupplierList["MinimumOrder"] = (dr["NewMinimumOrder"]);
                drSupplierList["ReorderNumber"] = (dr["NewReorderNumber"]);
                drSupplierList["MasterPackQuantity"] = (dr["NewMPQ"]);
                drSupplierList["Cost"] = (dr["NewSupplierCost"]);
                drSupplierList["SupplierID"] = (dr["Supplier ID"]);
                drSupplierList["ItemID"] = (dr["SupplierListItemID"]);
                dtSupplierList.Rows.Add(drSupplierList);
            }
          
            // Carries more columns than the task methods in this class read. Tasks 5050, 5070 and
            // 5080 use only ID, the prices, and the tag-along and parent columns.
            DataTable dtItem = new DataTable("Item");
            dtItem.Columns.AddRange(new DataColumn[] {
                        new DataColumn("Description", typeof(System.String)),
                        new DataColumn("ExtendedDescription", typeof(System.String)),
                        new DataColumn("SubDescription1", typeof(System.String)),
                        new DataColumn("SubDescription2", typeof(System.String)),
                        new DataColumn("SubDescription3", typeof(System.String)),
                        new DataColumn("Price", Type.GetType("System.Double")),
                        new DataColumn("PriceA", Type.GetType("System.Double")),
                        new DataColumn("PriceB", Type.GetType("System.Double")),
                        new DataColumn("PriceC", Type.GetType("System.Double")),
                        new DataColumn("Cost", Type.GetType("System.Double")),
                        new DataColumn("ReplacementCost", Type.GetType("System.Double")),
                        new DataColumn("ReorderPoint", Type.GetType("System.Double")),
                        new DataColumn("RestockLevel", Type.GetType("System.Double")),
                        new DataColumn("MSRP", Type.GetType("System.Double")),
                        new DataColumn("PriceLowerBound", Type.GetType("System.Double")),
                        new DataColumn("PriceUpperBound", Type.GetType("System.Double")),
                        new DataColumn("BinLocation", typeof(System.String)),
                        new DataColumn("Weight", Type.GetType("System.Double")),
                        new DataColumn("SupplierID",Type.GetType("System.Int16")),
                        new DataColumn("ID", Type.GetType("System.Int64"))
                        ,new DataColumn("SalePrice", Type.GetType("System.Double"))
                        ,new DataColumn("SaleType", Type.GetType("System.Int16"))
                        ,new DataColumn("SaleStartDate", Type.GetType("System.DateTime"))
                        ,new DataColumn("SaleEndDate", Type.GetType("System.DateTime"))
                        ,new DataColumn("SaleScheduleID", Type.GetType("System.Int16"))
                        ,new DataColumn("OldQuantity", Type.GetType("System.Double"))
                        ,new DataColumn("Quantity", Type.GetType("System.Double"))
                        ,new DataColumn("ReasonCodeID", Type.GetType("System.Int16"))
                        ,new DataColumn("CashierID", Type.GetType("System.Int16"))
                        ,new DataColumn("TaxID", Type.GetType("System.Int16"))
                        ,new DataColumn("DepartmentID", Type.GetType("System.Int16"))
                        ,new DataColumn("CategoryID", Type.GetType("System.Int16"))
                        ,new DataColumn("BuydownPrice", Type.GetType("System.Double"))
                        ,new DataColumn("BuydownQuantity", Type.GetType("System.Double"))
                        ,new DataColumn("Inactive", Type.GetType("System.Boolean"))
                        ,new DataColumn("DoNotOrder", Type.GetType("System.Boolean"))
                        ,new DataColumn("FoodStampable", Type.GetType("System.Boolean"))
                        ,new DataColumn("ItemNotDiscountable", Type.GetType("System.Boolean"))
                        ,new DataColumn("QuantityEntryNotAllowed", Type.GetType("System.Boolean"))
                        ,new DataColumn("PriceMustBeEntered", Type.GetType("System.Boolean"))
                        ,new DataColumn("Taxable", Type.GetType("System.Boolean"))
                        ,new DataColumn("WebItem", Type.GetType("System.Boolean"))
                        ,new DataColumn("QuantityDiscountID", Type.GetType("System.Int32"))
                        ,new DataColumn("BlockSalesType", Type.GetType("System.Int16"))
                        ,new DataColumn("BlockSalesReason", typeof(System.String))
                        ,new DataColumn("BlockSalesScheduleID", Type.GetType("System.Int16"))
                        ,new DataColumn("BlockSalesBeforeDate", Type.GetType("System.DateTime"))
                        ,new DataColumn("BlockSalesAfterDate", Type.GetType("System.DateTime"))
                        ,new DataColumn("TagAlongItemILC", typeof(System.String))
                        ,new DataColumn("TagAlongQuantity", Type.GetType("System.Double"))
                        ,new DataColumn("ParentItemILC", typeof(System.String))
                        ,new DataColumn("ParentQuantity", Type.GetType("System.Double"))
                        ,new DataColumn("SupplierCode", typeof(System.String))
                        ,new DataColumn("NewSupplierID",Type.GetType("System.Int32"))
                        ,new DataColumn("NewSupplierCode", typeof(System.String))
                        ,new DataColumn("NewSupplierName", typeof(System.String))
                        ,new DataColumn("NewIsSupplierPrimary", Type.GetType("System.Boolean"))
                        ,new DataColumn("IsNewSupplier", Type.GetType("System.Boolean"))
                        ,new DataColumn("NewBarcodeFormatID",Type.GetType("System.Int16"))
                        ,new DataColumn("NewUnitOfMeasure", typeof(System.String))
                        ,new DataColumn("NewItemMessageID",Type.GetType("System.Int16"))
                        ,new DataColumn("NewCommissionMode",Type.GetType("System.Int16"))
                        ,new DataColumn("NewCommissionAmount",Type.GetType("System.Double"))
                        ,new DataColumn("NewCommissionPercentSale",Type.GetType("System.Double"))
                        ,new DataColumn("NewCommissionPercentProfit",Type.GetType("System.Double"))
                        ,new DataColumn("NewCommissionMaximum",Type.GetType("System.Double"))
                        });

            // A second pass over the same rows in the same order, so row i of Item and row i of
            // SupplierList come from the same input row.
            foreach (DataRow dr in dt.Rows)
            {
                DataRow drItem = dtItem.NewRow();
                drItem["Description"] = (dr["New Description"]);
                drItem["ExtendedDescription"] = (dr["New Extended Description"]);
                drItem["SubDescription1"] = (dr["New SubDescription1"]);
                drItem["SubDescription2"] = (dr["New SubDescription2"]);
                drItem["SubDescription3"] = (dr["New SubDescription3"]);
                drItem["Price"] = (dr["New Price"]);
                drItem["PriceA"] = (dr["New PriceA"]);
                drItem["PriceB"] = (dr["New PriceB"]);
                drItem["PriceC"] = (dr["New PriceC"]);
                drItem["Cost"] = (dr["New Cost"]);
                drItem["ReplacementCost"] = (dr["New Replacement Cost"]);
                drItem["ReorderPoint"] = (dr["New Reorder Point"]);
                drItem["RestockLevel"] = (dr["New Restock Level"]);
                drItem["MSRP"] = (dr["New MSRP"]);
                drItem["PriceLowerBound"] = (dr["New Price Lower Bound"]);
                drItem["PriceUpperBound"] = (dr["New Price Upper Bound"]);
                drItem["BinLocation"] = (dr["NewBinLocation"]);
                drItem["Weight"] = (dr["New Weight"]);
                drItem["SupplierID"] = (dr["Supplier ID"]);
                drItem["ID"] = (dr["ID"]);
                drItem["SalePrice"] = (dr["New Sales Price"]);
                drItem["SaleType"] = (dr["SaleType"]);
                drItem["SaleStartDate"] = (dr["New Sale Start Date"]);
                drItem["SaleEndDate"] = (dr["New Sale End Date"]);
                drItem["SaleScheduleID"] = (dr["SaleScheduleID"]);
                // Keeps both quantities: the current Quantity goes to OldQuantity and NewQuantity
                // becomes Quantity, so the before and after values travel together.
                drItem["OldQuantity"] = (dr["Quantity"]);
                drItem["Quantity"] = (dr["NewQuantity"]);
                drItem["ReasonCodeID"] = (dr["ReasonCodeID"]);
                drItem["CashierID"] = (dr["CashierID"]);
                drItem["TaxID"] = (dr["NewTaxID"]);
                drItem["DepartmentID"] = (dr["NewDepartmentID"]);
                drItem["CategoryID"] = (dr["NewCategoryID"]);
                drItem["BuydownPrice"] = (dr["NewBuydownPrice"]);
                drItem["BuydownQuantity"] = (dr["NewBuydownQuantity"]);
                // Inactive, unlike the flags below, is copied as is, so its cell must already hold
                // DBNull or a value the Boolean column accepts.
                drItem["Inactive"] = (dr["NewInactive"]);
                // These seven flags are true only when the cell's text is exactly "Yes". The
                // comparison is ordinal and case-sensitive, so "yes", "True", or a DBNull cell
                // (whose ToString is empty) all give false.
                drItem["DoNotOrder"] = (dr["NewMayNotBePlacedOnPurchaseOrder"].ToString().Equals("Yes"));
                drItem["FoodStampable"] = (dr["NewAcceptFoodStampsForItems"].ToString().Equals("Yes"));
                drItem["ItemNotDiscountable"] = (dr["NewItemIsNotDiscountableAtPOS"].ToString().Equals("Yes"));
                drItem["QuantityEntryNotAllowed"] = (dr["NewQuantityEntryAtPOSNotAllowed"].ToString().Equals("Yes"));
                drItem["PriceMustBeEntered"] = (dr["NewPriceMustBeEnteredAtPOS"].ToString().Equals("Yes"));
                drItem["Taxable"] = (dr["NewItemIsTaxable"].ToString().Equals("Yes"));
                drItem["WebItem"] = (dr["NewItemIsAvailableOnWebsite"].ToString().Equals("Yes"));
                drItem["QuantityDiscountID"] = (dr["NewQuantityDiscountID"]);
                drItem["BlockSalesType"] = (dr["NewBlockSalesType"]);
                // ToString turns a DBNull reason into an empty string, so this column never holds
                // DBNull.
                drItem["BlockSalesReason"] = (dr["NewBlockSalesReason"].ToString());
                drItem["BlockSalesScheduleID"] = (dr["NewBlockSalesScheduleID"]);
                drItem["BlockSalesBeforeDate"] = (dr["NewBlockSalesBeforeDate"]);
                drItem["BlockSalesAfterDate"] = (dr["NewBlockSalesAfterDate"]);
                // The input's NewTagAlongItemILC lands in TagAlongItemILC, the column
                // UpdateDetailsForTask5050 reads. The parent pair below likewise feeds task 5070.
                drItem["TagAlongItemILC"] = (dr["NewTagAlongItemILC"]);
                drItem["TagAlongQuantity"] = (dr["NewTagAlongQuantity"]);
                drItem["ParentItemILC"] = (dr["NewParentItemILC"]);
                drItem["ParentQuantity"] = (dr["NewParentQuantity"]);
                drItem["SupplierCode"] = (dr["SupplierCode"]);
                drItem["NewSupplierID"] = (dr["NewSupplierID"]);
                drItem["NewSupplierCode"] = (dr["NewSupplierCode"]);
                drItem["NewSupplierName"] = (dr["NewSupplierName"]);
                drItem["NewIsSupplierPrimary"] = (dr["NewIsSupplierPrimary"]);
                drItem["IsNewSupplier"] = (dr["IsNewSupplier"]);
                drItem["NewBarcodeFormatID"] = (dr["NewBarcodeFormatID"]);
                drItem["NewUnitOfMeasure"] = (dr["NewUnitOfMeasure"]);
                drItem["NewItemMessageID"] = (dr["NewItemMessageID"]);
                drItem["NewCommissionMode"] = (dr["NewCommissionMode"]);
                drItem["NewCommissionAmount"] = (dr["NewCommissionAmount"]);
                drItem["NewCommissionPercentSale"] = (dr["NewCommissionPercentSale"]);
                drItem["NewCommissionPercentProfit"] = (dr["NewCommissionPercentProfit"]); 
                drItem["NewCommissionMaximum"] = (dr["NewCommissionMaximum"]);
                
                dtItem.Rows.Add(drItem);
            }

            // Adding SupplierList first makes it table 0 and Item table 1, the positions the task
            // methods read by index. Swapping these two lines would feed each task the wrong
            // table.
            dtSetMain.Tables.Add(dtSupplierList);
            dtSetMain.Tables.Add(dtItem);
            return dtSetMain;
        }

        /// <summary>
        /// Stores a simple filter through the shared insert command, with an empty advanced-filter
        /// value, and returns the rows affected. cn must be closed on entry because Open throws on
        /// a connection that is already open, and it is left open afterwards.
        /// </summary>
        public int SaveFilter(int FilterType, string SelectedFilter, string FilterName, SqlConnection cn )
        {
            cn.Open();
            sqlcmdInsertFilter.Connection = cn;
            
            sqlcmdInsertFilter.Parameters["@FilterType"].Value = FilterType;
            sqlcmdInsertFilter.Parameters["@SelectedFilter"].Value = SelectedFilter;
            sqlcmdInsertFilter.Parameters["@FilterName"].Value = FilterName;
            sqlcmdInsertFilter.Parameters["@SelectedAdvFilter"].Value ="";

            return sqlcmdInsertFilter.ExecuteNonQuery();
        }

        /// <summary>
        /// Inserts one filter per row of dt, putting the row's selectedFilter text in the advanced
        /// slot and an empty simple filter, and returns the summed row counts. For three rows that
        /// each insert one record, the result is 3. The connection is opened even when dt is empty,
        /// and the method then returns 0.
        /// </summary>
        public int SaveAdvanceFilter(DataTable dt, SqlConnection cn)
        {
            int rowsAffected=0;
            cn.Open();
            foreach (DataRow dr in dt.Rows)
            {
                sqlcmdInsertFilter.Connection = cn;
                sqlcmdInsertFilter.Parameters["@FilterType"].Value = dr["FilterType"];
                sqlcmdInsertFilter.Parameters["@SelectedFilter"].Value = "";
                sqlcmdInsertFilter.Parameters["@FilterName"].Value = dr["FilterName"];
                sqlcmdInsertFilter.Parameters["@SelectedAdvFilter"].Value = dr["selectedFilter"];
                rowsAffected += sqlcmdInsertFilter.ExecuteNonQuery();
            }
            return rowsAffected;
        }

        /// <summary>
        /// Fetches the filter with the given ID into a new DataSet. The connection is opened first,
        /// so Fill leaves it open afterwards.
        /// </summary>
        public DataSet SelectFilter( int FilterID, SqlConnection cn )
        {
            DataSet ds ;
            cn.Open();
            sqlcmdFilterSelByID.Connection = cn;
            sqlcmdFilterSelByID.Parameters["@ID"].Value = FilterID;
            ds = new DataSet();
            // The adapter is disposed after the fill; the DataSet keeps the rows it loaded.
            using (SqlDataAdapter sda = new SqlDataAdapter(sqlcmdFilterSelByID))
            {
                sda.Fill(ds);
            }
            return ds;
        }

        /// <summary>
        /// Loads all saved filters into a new DataSet through the shared select-all command. The
        /// adapter is kept in loadFilterAdapter rather than disposed.
        /// </summary>
        public DataSet LoadFilter(SqlConnection cn)
        {
            DataSet ds;
            cn.Open();
            sqlcmdSelAllFilter.Connection = cn;
            ds = new DataSet();
            loadFilterAdapter = new SqlDataAdapter(sqlcmdSelAllFilter);
            loadFilterAdapter.Fill(ds);
            return ds;
        }

        /// <summary>
        /// Unlike the other filter methods, this one does not open cn, so the connection must
        /// arrive open. The result is true whenever the delete runs without throwing, including
        /// when no filter has that ID; failures surface as exceptions rather than as false.
        /// </summary>
        public bool DeleteFilter(int FilterID, SqlConnection cn)
        {
            sqlcmdDelFilterByID.Connection = cn;
            sqlcmdDelFilterByID.Parameters["@ID"].Value = FilterID;
            sqlcmdDelFilterByID.ExecuteNonQuery();
            return true;
        }

        /// <summary>
        /// Creates a # temporary table that exists only for this connection's session. The
        /// connection must be open, and any later statement that fills or reads the table must use
        /// the same connection. A second call on the same session fails because the table already
        /// exists.
        /// </summary>
        private void CreateTempImportedItemTable(SqlConnection connection)
        {
            using (SqlCommand command = new SqlCommand())
            {
                command.Connection = connection;
                command.CommandText = @"CREATE TABLE #tempImportedItemLookupCode (ItemLookupCode nvarchar(25));";
                command.ExecuteNonQuery();
            }
        }
    }
}
