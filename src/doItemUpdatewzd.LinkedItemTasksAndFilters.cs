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
        private const string tagAlongParentCommandText = "UPDATE Item SET ParentItem = ISNULL((SELECT TOP 1 P.ID FROM Item P WHERE P.ItemLookupCode = @NewParentItemILC), 0), ParentQuantity = @NewParentQuantity, LastUpdated = GETDATE() WHERE ID = @ID";
        private const string itemPricingUpdateCommandText = "UPDATE Item SET Cost = @NewCost, Price = @NewPrice, PriceA = @NewPriceA, PriceB = @NewPriceB, PriceC = @NewPriceC, MSRP = @NewMSRP, PriceLowerBound = @NewPriceLowerBound, PriceUpperBound = @NewPriceUpperBound, LastUpdated = GETDATE() WHERE ID = @ID";
        private const string supplierListUpdateCommandText = "UPDATE SupplierList SET Cost = @NewSupplierCost WHERE ItemID = @ItemID AND SupplierID = @SupplierID";
        #endregion

        private SqlDataAdapter loadFilterAdapter;

        /// <summary>
        /// Runs inside the caller's transaction and never commits. An exception stops the loop, and
        /// the rows already written are left to the caller's commit or rollback. An empty Tables[1]
        /// runs nothing.
        /// </summary>
        public void UpdateDetailsForTask5050(DataSet ds, SqlConnection cn, SqlTransaction tr)
        {
            DataTable dt = ds.Tables[1];

            using (SqlCommand cmd = new SqlCommand())
            {
                cmd.Transaction = tr;
                cmd.Connection = cn;

                cmd.CommandText = tagAlongItemCommandText;
               
                cmd.Parameters.AddRange(new SqlParameter[]{
                    new SqlParameter("@NewTagAlongItemILC", SqlDbType.NVarChar, 25, "NewTagAlongItemILC"),
                    new SqlParameter("@NewTagAlongQuantity", SqlDbType.Float,8, "TagAlongQuantity"),
                    new SqlParameter("@ID", SqlDbType.Int, 4, ParameterDirection.Input, false, 0, 0, "ID", DataRowVersion.Original, null)});
             
                // One command is reused, and each row overwrites the parameter values before
                // executing. The source column and row version given above are not consulted,
                // since the values are assigned directly.
                foreach (DataRow d in dt.Rows)
                {
                    cmd.Parameters["@ID"].Value = d["ID"];
                    cmd.Parameters["@NewTagAlongItemILC"].Value = (d["TagAlongItemILC"]);
                    cmd.Parameters["@NewTagAlongQuantity"].Value = (d["TagAlongQuantity"]);
                    cmd.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Same pattern as the tag-along update, applied to parent item and parent quantity. It
        /// runs in the caller's transaction without committing.
        /// </summary>
        public void UpdateDetailsForTask5070(DataSet ds, SqlConnection cn, SqlTransaction tr)
        {
            DataTable dt = ds.Tables[1];

            using (SqlCommand cmd = new SqlCommand())
            {
                cmd.Transaction = tr;
                cmd.Connection = cn;

                cmd.CommandText = tagAlongParentCommandText;
                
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
        /// tb holds supplier rows keyed by ItemID and SupplierID, and ti holds item rows keyed by
        /// ID.
        /// </summary>
        public void UpdateDetailsForTask5080(DataSet ds, SqlConnection cn, SqlTransaction tr)
        {
            DataTable tb = ds.Tables[0];
            DataTable ti = ds.Tables[1];

            using (SqlCommand cmd = new SqlCommand())
            {
                cmd.Transaction = tr;
                cmd.Connection = cn;

                // Item prices are written from Tables[1] before supplier costs from Tables[0]. The
                // item Cost and the supplier Cost come from different tables and can differ.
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
                    // The Double values are sent as SQL money, and DBNull is sent as NULL.
                    cmd.Parameters["@NewCost"].Value = (d["Cost"]);
                    cmd.Parameters["@NewPrice"].Value = (d["Price"]);
                    cmd.Parameters["@NewPriceA"].Value = (d["PriceA"]);
                    cmd.Parameters["@NewPriceB"].Value = (d["PriceB"]);
                    cmd.Parameters["@NewPriceC"].Value = (d["PriceC"]);
                    cmd.Parameters["@NewMSRP"].Value = (d["MSRP"]);
                    cmd.Parameters["@NewPriceLowerBound"].Value = (d["PriceLowerBound"]);
                    cmd.Parameters["@NewPriceUpperBound"].Value = (d["PriceUpperBound"]);
                    cmd.Parameters["@ID"].Value = d["ID"];
                    cmd.ExecuteNonQuery();
                }

                // The supplier statement takes a different parameter set, so the pricing
                // parameters are removed before the text changes. The same command then runs in
                // the same transaction.
                cmd.Parameters.Clear();

                cmd.CommandText = supplierListUpdateCommandText;

                cmd.Parameters.AddRange(new SqlParameter[]{
                    new SqlParameter("@NewSupplierCost", SqlDbType.Money, 8, "Cost"),
                    new SqlParameter("@ItemID", SqlDbType.Int, 4, ParameterDirection.Input, false, 0, 0, "", DataRowVersion.Original, null),
                    new SqlParameter("@SupplierID", SqlDbType.Int, 4, ParameterDirection.Input, false, 0, 0, "", DataRowVersion.Original, null)});

                // Each supplier row updates the cost of one item and supplier pair.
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
        /// Builds one SupplierList row and one Item row for each input row, in input order.
        /// SupplierList is added first, so the update methods find supplier rows at Tables[0] and
        /// item rows at Tables[1]. Every named source column must exist in dt, or the indexer
        /// throws.
        /// </summary>
        public DataSet UpdateDataset(DataTable dt)
        {
            DataSet dtSetMain = new DataSet();

            DataTable dt1 = new DataTable("SupplierList");
            dt1.Columns.AddRange(new DataColumn[] {
                        new DataColumn("MinimumOrder", Type.GetType("System.Double")),
                        new DataColumn("ReorderNumber", typeof(System.String)),
                        new DataColumn("MasterPackQuantity", Type.GetType("System.Int32")),
                        new DataColumn("Cost", Type.GetType("System.Double")),
                        new DataColumn("SupplierID",Type.GetType("System.Int16")),
                        new DataColumn("ItemID", Type.GetType("System.Int64"))});

            foreach (DataRow dr in dt.Rows)
            {
                DataRow drnew = dt1.NewRow();
                // Assignment converts each value to the column type. A value that does not fit
                // throws, for example a SupplierID above 32767 in this Int16 column.
                drnew["MinimumOrder"] = (dr["NewMinimumOrder"]);
                drnew["ReorderNumber"] = (dr["NewReorderNumber"]);
                drnew["MasterPackQuantity"] = (dr["NewMPQ"]);
                drnew["Cost"] = (dr["NewSupplierCost"]);
                // The source column name contains a space here.
                drnew["SupplierID"] = (dr["Supplier ID"]);
                drnew["ItemID"] = (dr["SupplierListItemID"]);
                dt1.Rows.Add(drnew);
            }
          
            DataTable dt2 = new DataTable("Item");
            dt2.Columns.AddRange(new DataColumn[] {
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

            foreach (DataRow dr in dt.Rows)
            {
                DataRow dSet = dt2.NewRow();
                dSet["Description"] = (dr["New Description"]);
                dSet["ExtendedDescription"] = (dr["New Extended Description"]);
                dSet["SubDescription1"] = (dr["New SubDescription1"]);
                dSet["SubDescription2"] = (dr["New SubDescription2"]);
                dSet["SubDescription3"] = (dr["New SubDescription3"]);
                dSet["Price"] = (dr["New Price"]);
                dSet["PriceA"] = (dr["New PriceA"]);
                dSet["PriceB"] = (dr["New PriceB"]);
                dSet["PriceC"] = (dr["New PriceC"]);
                dSet["Cost"] = (dr["New Cost"]);
                dSet["ReplacementCost"] = (dr["New Replacement Cost"]);
                dSet["ReorderPoint"] = (dr["New Reorder Point"]);
                dSet["RestockLevel"] = (dr["New Restock Level"]);
                dSet["MSRP"] = (dr["New MSRP"]);
                dSet["PriceLowerBound"] = (dr["New Price Lower Bound"]);
                dSet["PriceUpperBound"] = (dr["New Price Upper Bound"]);
                dSet["BinLocation"] = (dr["NewBinLocation"]);
                dSet["Weight"] = (dr["New Weight"]);
                dSet["SupplierID"] = (dr["Supplier ID"]);
                dSet["ID"] = (dr["ID"]);
                dSet["SalePrice"] = (dr["New Sales Price"]);
                dSet["SaleType"] = (dr["SaleType"]);
                dSet["SaleStartDate"] = (dr["New Sale Start Date"]);
                dSet["SaleEndDate"] = (dr["New Sale End Date"]);
                dSet["SaleScheduleID"] = (dr["SaleScheduleID"]);
                // The current quantity is kept as OldQuantity beside the new one, so each row
                // carries both the before and the after value.
                dSet["OldQuantity"] = (dr["Quantity"]);
                dSet["Quantity"] = (dr["NewQuantity"]);
                dSet["ReasonCodeID"] = (dr["ReasonCodeID"]);
                dSet["CashierID"] = (dr["CashierID"]);
                dSet["TaxID"] = (dr["NewTaxID"]);
                dSet["DepartmentID"] = (dr["NewDepartmentID"]);
                dSet["CategoryID"] = (dr["NewCategoryID"]);
                dSet["BuydownPrice"] = (dr["NewBuydownPrice"]);
                dSet["BuydownQuantity"] = (dr["NewBuydownQuantity"]);
                // Inactive is copied as is, not compared with "Yes", so the source value must
                // convert to Boolean or be null.
                dSet["Inactive"] = (dr["NewInactive"]);
                // Only the exact, case-sensitive text "Yes" sets these flags. "yes", "Y" or a null
                // cell (whose ToString is empty) all give false, so these flags are never null.
                dSet["DoNotOrder"] = (dr["NewMayNotBePlacedOnPurchaseOrder"].ToString().Equals("Yes"));
                dSet["FoodStampable"] = (dr["NewAcceptFoodStampsForItems"].ToString().Equals("Yes"));
                dSet["ItemNotDiscountable"] = (dr["NewItemIsNotDiscountableAtPOS"].ToString().Equals("Yes"));
                dSet["QuantityEntryNotAllowed"] = (dr["NewQuantityEntryAtPOSNotAllowed"].ToString().Equals("Yes"));
                dSet["PriceMustBeEntered"] = (dr["NewPriceMustBeEnteredAtPOS"].ToString().Equals("Yes"));
                dSet["Taxable"] = (dr["NewItemIsTaxable"].ToString().Equals("Yes"));
                dSet["WebItem"] = (dr["NewItemIsAvailableOnWebsite"].ToString().Equals("Yes"));
                dSet["QuantityDiscountID"] = (dr["NewQuantityDiscountID"]);
                dSet["BlockSalesType"] = (dr["NewBlockSalesType"]);
                // ToString turns a null reason into an empty string rather than DBNull.
                dSet["BlockSalesReason"] = (dr["NewBlockSalesReason"].ToString());
                dSet["BlockSalesScheduleID"] = (dr["NewBlockSalesScheduleID"]);
                dSet["BlockSalesBeforeDate"] = (dr["NewBlockSalesBeforeDate"]);
                dSet["BlockSalesAfterDate"] = (dr["NewBlockSalesAfterDate"]);
                dSet["TagAlongItemILC"] = (dr["NewTagAlongItemILC"]);
                dSet["TagAlongQuantity"] = (dr["NewTagAlongQuantity"]);
                dSet["ParentItemILC"] = (dr["NewParentItemILC"]);
                dSet["ParentQuantity"] = (dr["NewParentQuantity"]);
                dSet["SupplierCode"] = (dr["SupplierCode"]);
                dSet["NewSupplierID"] = (dr["NewSupplierID"]);
                dSet["NewSupplierCode"] = (dr["NewSupplierCode"]);
                dSet["NewSupplierName"] = (dr["NewSupplierName"]);
                dSet["NewIsSupplierPrimary"] = (dr["NewIsSupplierPrimary"]);
                dSet["IsNewSupplier"] = (dr["IsNewSupplier"]);
                dSet["NewBarcodeFormatID"] = (dr["NewBarcodeFormatID"]);
                dSet["NewUnitOfMeasure"] = (dr["NewUnitOfMeasure"]);
                dSet["NewItemMessageID"] = (dr["NewItemMessageID"]);
                dSet["NewCommissionMode"] = (dr["NewCommissionMode"]);
                dSet["NewCommissionAmount"] = (dr["NewCommissionAmount"]);
                dSet["NewCommissionPercentSale"] = (dr["NewCommissionPercentSale"]);
                dSet["NewCommissionPercentProfit"] = (dr["NewCommissionPercentProfit"]); 
                dSet["NewCommissionMaximum"] = (dr["NewCommissionMaximum"]);
                
                dt2.Rows.Add(dSet);
            }

            dtSetMain.Tables.Add(dt1);
            dtSetMain.Tables.Add(dt2);
            return dtSetMain;
        }

        public int SaveFilter(int FilterType, string SelectedFilter, string FilterName, SqlConnection cn )
        {
            int switchFilter;
            int aboveStatement;
            // Open throws if the connection is already open, so callers pass a closed one. It is
            // left open on return, and closing it is the caller's job.
            cn.Open();
            sqlcmdInsertFilter.Connection = cn;
            
            sqlcmdInsertFilter.Parameters["@FilterType"].Value = FilterType;
            sqlcmdInsertFilter.Parameters["@SelectedFilter"].Value = SelectedFilter;
            sqlcmdInsertFilter.Parameters["@FilterName"].Value = FilterName;
            // Simple and advanced filters share one insert command. Each kind leaves the other
            // filter column as an empty string.
            sqlcmdInsertFilter.Parameters["@SelectedAdvFilter"].Value ="";

            // Returns the number of rows affected, not an ID for the new filter.
            switchFilter = sqlcmdInsertFilter.ExecuteNonQuery();

            aboveStatement = switchFilter;
            return aboveStatement;
        }

        public int SaveAdvanceFilter(DataTable dt, SqlConnection cn)
        {
            int count;
            int switchFilter=0;
            // No transaction is set, so if one row fails, the filters saved for earlier rows stay.
            // An empty table still opens the connection and returns 0.
            cn.Open();
            foreach (DataRow dr in dt.Rows)
            {
                sqlcmdInsertFilter.Connection = cn;
                sqlcmdInsertFilter.Parameters["@FilterType"].Value = dr["FilterType"];
                sqlcmdInsertFilter.Parameters["@SelectedFilter"].Value = "";
                sqlcmdInsertFilter.Parameters["@FilterName"].Value = dr["FilterName"];
                sqlcmdInsertFilter.Parameters["@SelectedAdvFilter"].Value = dr["selectedFilter"];
                // The result is the total rows affected across all input rows.
                switchFilter += sqlcmdInsertFilter.ExecuteNonQuery();
            }
            count = switchFilter;
            return count;
        }

        public DataSet SelectFilter( int FilterID, SqlConnection cn )
        {
            DataSet ds ;
            DataSet switchFilter;
            cn.Open();
            sqlcmdFilterSelByID.Connection = cn;
            sqlcmdFilterSelByID.Parameters["@ID"].Value = FilterID;
            ds = new DataSet();
            using (SqlDataAdapter sda = new SqlDataAdapter(sqlcmdFilterSelByID))
            {
                // Fill leaves an already open connection open.
                sda.Fill(ds);
            }
            switchFilter = ds;
            return switchFilter;
        }

        public DataSet LoadFilter(SqlConnection cn)
        {
            DataSet ds;
            DataSet switchFilter;
            cn.Open();
            sqlcmdSelAllFilter.Connection = cn;
            ds = new DataSet();
            // The adapter is kept in a field and replaced on each call.
            loadFilterAdapter = new SqlDataAdapter(sqlcmdSelAllFilter);
            loadFilterAdapter.Fill(ds);
            switchFilter = ds;
            return switchFilter;
        }

        /// <summary>
        /// Unlike the other filter methods, this does not open the connection, so cn must already
        /// be open.
        /// </summary>
        public bool DeleteFilter(int FilterID, SqlConnection cn)
        {
            bool switchFilter;
            sqlcmdDelFilterByID.Connection = cn;
            sqlcmdDelFilterByID.Parameters["@ID"].Value = FilterID;
            var aboveStatement = sqlcmdDelFilterByID.ExecuteNonQuery();
            // True whenever the delete does not throw, even if no row had that ID.
            switchFilter = true;
            return switchFilter;
        }

        private void CreateTempImportedItemTable(SqlConnection connection)
        {
            using (SqlCommand command = new SqlCommand())
            {
                command.Connection = connection;
                // A # table exists only for this connection's session, so later statements that
                // read it must use the same connection. Running this twice in one session fails
                // because the table already exists.
                command.CommandText = string.Format(@"CREATE TABLE #tempImportedItemLookupCode (ItemLookupCode nvarchar(25));", new object[0]);
                command.ExecuteNonQuery();
            }
        }
    }
}
