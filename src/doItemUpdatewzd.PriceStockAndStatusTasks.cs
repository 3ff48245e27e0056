/*
 * Writes bulk item edits from a DataSet back to SQL Server, one public method per numbered task,
 * each pushing one group of columns to the Item table or, for task 140, the SupplierList table.
 * Every method follows the same path: pick a table from the DataSet, build one parameterized
 * UPDATE bound to the caller's connection and transaction, then loop over the rows, copying each
 * row's values into the parameters and running the statement once per row. Nothing is committed or
 * rolled back here, so the caller owns the transaction and decides what happens after a failure.
 * Task 150 also writes an inventory log entry through the shared sqlcmdInsertInventoryTransferLog
 * command.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.ComponentModel;
using MELDADEX.APP.Core.Shared;
using MELDADEX.APP.Core.Shared.Contracts;

namespace MELDADEX.POP.DB
{
	public partial class doItemUpdatewzd : System.ComponentModel.Component
	{
		/// <summary>
        /// Update the price fields for selected items.
        /// </summary>
        /// <param name="ds"></param>
        /// <param name="cn"></param>
        /// <param name="tr"></param>
        public void UpdateDetailsForTask110(DataSet ds, SqlConnection cn, SqlTransaction tr)
        {
            // The edited rows come from the second table of the DataSet; each row must hold an ID
            // column and the price columns read below, or the indexer throws.
            DataTable results = ds.Tables[1];
            // The using block disposes only the command; the connection and transaction passed in
            // stay open and belong to the caller.
            using (var cmd = new SqlCommand())
            {
                // SqlClient requires a command on a connection with a pending transaction to carry
                // that same transaction, otherwise ExecuteNonQuery throws
                // InvalidOperationException.
                cmd.Transaction = tr;
                cmd.Connection = cn;
                // Sets the base price, the three tier prices and MSRP together, and stamps
                // LastUpdated with the database server's clock rather than the client's.
                cmd.CommandText = "UPDATE Item\r\n" +
                                                "SET Price = @NewPrice, PriceA = @NewPriceA, PriceB = @NewPriceB, PriceC = @NewPriceC, MSRP = @NewMSRP, LastUpdated = GETDATE()\r\n" +
                                                "WHERE ID = @ID";
                // The parameters are created once and their values are overwritten for each row;
                // the source column and Original row version settings are only read by a data
                // adapter, so here they have no effect because every value is assigned by hand.
                cmd.Parameters.AddRange(new SqlParameter[] {   new SqlParameter("@NewPrice", SqlDbType.Money, 8, "Price"),
                                                               new SqlParameter("@NewPriceA", SqlDbType.Money, 8, "PriceA"),
                                                               new SqlParameter("@NewPriceB", SqlDbType.Money, 8, "PriceB"),
                                                               new SqlParameter("@NewPriceC", SqlDbType.Money, 8, "PriceC"),
                                                               new SqlParameter("@NewMSRP", SqlDbType.Money, 8, "MSRP"),
                                                               new SqlParameter("@ID", SqlDbType.Int, 4, ParameterDirection.Input, false, 0, 0, "ID", DataRowVersion.Original, null)
                                                               });
                // An empty table runs no statements. A row in the Deleted state would throw when
                // its columns are read.
                foreach (DataRow r in results.Rows)
                {
                    // Values are read from the row's default version, and a DBNull value is sent
                    // to SQL Server as NULL.
                    cmd.Parameters["@NewPrice"].Value = r["Price"];
                    cmd.Parameters["@NewPriceA"].Value = r["PriceA"];
                    cmd.Parameters["@NewPriceB"].Value = r["PriceB"];
                    cmd.Parameters["@NewPriceC"].Value = r["PriceC"];
                    cmd.Parameters["@NewMSRP"].Value = r["MSRP"];
                    cmd.Parameters["@ID"].Value = r["ID"];
                    // The affected row count is ignored, so an ID with no matching Item row
                    // updates nothing and raises no error; an exception stops the loop with
                    // earlier rows already written inside the caller's transaction.
                    cmd.ExecuteNonQuery();
                }
            }
        }
        /// <summary>
        /// Update the price constraint for selected items.
        /// </summary>
        /// <param name="ds"></param>
        /// <param name="cn"></param>
        /// <param name="tr"></param>
        public void UpdateDetailsForTask120(DataSet ds, SqlConnection cn, SqlTransaction tr)
        {
            // Same second-table row set as the price task, here holding the price bound columns.
            DataTable results = ds.Tables[1];
            using (var cmd = new SqlCommand())
            {
                cmd.Transaction = tr;
                cmd.Connection = cn;
                // Both bounds are written as given from the row, and LastUpdated is stamped with
                // the server time.
                cmd.CommandText = "UPDATE Item\r\n" +
                                                "SET PriceLowerBound = @NewPriceLowerBound, PriceUpperBound = @NewPriceUpperBound, LastUpdated = GETDATE()\r\n" +
                                                "WHERE ID = @ID";
                // Money parameters of size 8; the ID parameter again only supplies the key for the
                // WHERE clause.
                cmd.Parameters.AddRange(new SqlParameter[] {   new SqlParameter("@NewPriceLowerBound", SqlDbType.Money, 8, "PriceLowerBound"),
                                                               new SqlParameter("@NewPriceUpperBound", SqlDbType.Money, 8, "PriceUpperBound"),
                                                               new SqlParameter("@ID", SqlDbType.Int, 4, ParameterDirection.Input, false, 0, 0, "ID", DataRowVersion.Original, null)
                                                               });
                foreach (DataRow r in results.Rows)
                {
                    // Nothing here compares the lower and upper bounds; whatever the row holds is
                    // written.
                    cmd.Parameters["@NewPriceLowerBound"].Value = r["PriceLowerBound"];
                    cmd.Parameters["@NewPriceUpperBound"].Value = r["PriceUpperBound"];
                    cmd.Parameters["@ID"].Value = r["ID"];
                    // One UPDATE per row; a missing ID affects zero rows silently.
                    cmd.ExecuteNonQuery();
                }
            }
        }
        /// <summary>
        /// Update the cost fields for selected items.
        /// </summary>
        /// <param name="ds"></param>
        /// <param name="cn"></param>
        /// <param name="tr"></param>
        public void UpdateDetailsForTask130(DataSet ds, SqlConnection cn, SqlTransaction tr)
        {
            // Rows come from the second table and must carry Cost, ReplacementCost and ID.
            DataTable results = ds.Tables[1];
            using (var cmd = new SqlCommand())
            {
                cmd.Transaction = tr;
                cmd.Connection = cn;
                // Writes both cost columns and refreshes LastUpdated for each item.
                cmd.CommandText = "UPDATE Item\r\n" +
                                                "SET Cost = @NewCost, ReplacementCost = @NewReplacementCost, LastUpdated = GETDATE()\r\n" +
                                                "WHERE ID = @ID";
                cmd.Parameters.AddRange(new SqlParameter[] {   new SqlParameter("@NewCost", SqlDbType.Money, 8, "Cost"),
                                                               new SqlParameter("@NewReplacementCost", SqlDbType.Money, 8, "ReplacementCost"),
                                                               new SqlParameter("@ID", SqlDbType.Int, 4, ParameterDirection.Input, false, 0, 0, "ID", DataRowVersion.Original, null)
                                                               });
                // Each row is sent as its own statement inside the caller's transaction.
                foreach (DataRow r in results.Rows)
                {
                    cmd.Parameters["@NewCost"].Value = r["Cost"];
                    cmd.Parameters["@NewReplacementCost"].Value = r["ReplacementCost"];
                    cmd.Parameters["@ID"].Value = r["ID"];
                    // A failure here leaves earlier rows updated but uncommitted, for the caller
                    // to roll back or commit.
                    cmd.ExecuteNonQuery();
                }
            }
        }
        /// <summary>
        /// Update the Supplier List Items Table for selected items.
        /// </summary>
        /// <param name="ds"></param>
        /// <param name="cn"></param>
        /// <param name="tr"></param>
        public void UpdateDetailsForTask140(DataSet ds, SqlConnection cn, SqlTransaction tr)
        {
            // Unlike the other tasks, this one reads the first table of the DataSet, whose rows
            // describe supplier links keyed by ItemID and SupplierID.
            DataTable results = ds.Tables[0];
            using (var cmd = new SqlCommand())
            {
                cmd.Transaction = tr;
                cmd.Connection = cn;
                // Targets SupplierList rather than Item, matching on the item and supplier pair,
                // and does not touch any LastUpdated column.
                cmd.CommandText = "UPDATE SupplierList \r\n" +
                                                "SET MinimumOrder = @NewMinimumOrder, ReorderNumber = @NewReorderNumber, Cost = @NewSupplierCost, MasterPackQuantity = @NewMasterPackQuantity \r\n" +
                                                "WHERE ItemID = @ITemID AND SupplierID = @SupplierID";
                // Parameters are matched by name, so their order here need not follow the order in
                // the SQL text; the reorder number parameter has a size of 25 characters, and
                // SqlClient truncates a longer input value to that size.
                cmd.Parameters.AddRange(new SqlParameter[] {   new SqlParameter("@NewMinimumOrder", SqlDbType.Float, 8, "MinimumOrder"),
                                                               new SqlParameter("@NewReorderNumber", SqlDbType.NVarChar, 25, "ReorderNumber"),
                                                               new SqlParameter("@NewMasterPackQuantity", SqlDbType.Int, 4, "MasterPackQuantity"),
                                                               new SqlParameter("@NewSupplierCost", SqlDbType.Money, 8, "Cost"),             
                                                               new SqlParameter("@ItemID", SqlDbType.Int, 4, ParameterDirection.Input, false, 0, 0, "", DataRowVersion.Original, null),
                                                               new SqlParameter("@SupplierID", SqlDbType.Int, 4, ParameterDirection.Input, false, 0, 0, "", DataRowVersion.Original, null)
                                                               });
                foreach (DataRow r in results.Rows)
                {
                    // Minimum order is sent as a float and master pack quantity as an int, so the
                    // row values must convert to those types when the command runs.
                    cmd.Parameters["@NewMinimumOrder"].Value = r["MinimumOrder"];
                    // Convert.ToString turns a DBNull reorder number into an empty string, so this
                    // column is written as an empty string rather than NULL when the row has no
                    // value.
                    cmd.Parameters["@NewReorderNumber"].Value = Convert.ToString(r["ReorderNumber"]);
                    cmd.Parameters["@NewMasterPackQuantity"].Value = r["MasterPackQuantity"];
                    // The supplier cost comes from the row's Cost column, which in this table is
                    // the supplier's cost, not the Item cost used by task 130.
                    cmd.Parameters["@NewSupplierCost"].Value = r["Cost"];
                    // Both key values are set for every row; a pair with no SupplierList row
                    // updates nothing.
                    cmd.Parameters["@SupplierID"].Value = r["SupplierID"];
                    cmd.Parameters["@ITemID"].Value = r["ItemID"];  
                    // Runs the update for this supplier link; the row count is not checked.
                    cmd.ExecuteNonQuery();
                }
            }
        }
        /// <summary>
        /// Update Items Stock Levels
        /// </summary>
        /// <param name="ds"></param>
        /// <param name="cn"></param>
        /// <param name="tr"></param>
        public void UpdateDetailsForTask150(DataSet ds, SqlConnection cn, SqlTransaction tr)
        { 
            // Rows come from the second table and must carry ID, Quantity, OldQuantity,
            // ReasonCodeID and CashierID.
            DataTable results = ds.Tables[1];
            using (var cmd = new SqlCommand())
            {
                cmd.Transaction = tr;
                cmd.Connection = cn;
                // Only the stock quantity is written; LastUpdated is not changed by this task.
                cmd.CommandText = "UPDATE Item\r\n" +
                                                "SET Quantity = @NewQuantity\r\n" +
                                                "WHERE ID = @ID";
                // Quantity is sent as a float, so fractional stock levels pass through unchanged.
                cmd.Parameters.AddRange(new SqlParameter[] {new SqlParameter("@NewQuantity", SqlDbType.Float, 8, "Quantity"),
															new SqlParameter("@ID", SqlDbType.Int, 4, ParameterDirection.Input, false, 0, 0, "ID", DataRowVersion.Original, null)
                                                               });
                foreach (DataRow r in results.Rows)
                {
                    cmd.Parameters["@ID"].Value = r["ID"];
                    cmd.Parameters["@NewQuantity"].Value = r["Quantity"];
                    // The item quantity is updated first, and the log entry below joins the same
                    // transaction, so both stand or fall together when the caller commits or rolls
                    // back.
                    cmd.ExecuteNonQuery();
                    // add to audit trail
                    if (Convert.ToInt32(r["ReasonCodeID"]) >= 0)
                    {
                        // Reached only when ReasonCodeID converts to zero or more; a negative
                        // reason code skips the log, and a DBNull reason code makes
                        // Convert.ToInt32 throw before this point. The log command is a shared
                        // field, so its connection and transaction are reassigned for every row to
                        // match the ones passed in.
                        sqlcmdInsertInventoryTransferLog.Connection = cn;
                        sqlcmdInsertInventoryTransferLog.Transaction = tr;
                        // The log entry refers to the item by its ID, the same key used in the
                        // update above.
                        sqlcmdInsertInventoryTransferLog.Parameters["@ItemID"].Value = r["ID"];
                        // Detail ID is always written as zero for these adjustments.
                        sqlcmdInsertInventoryTransferLog.Parameters["@DetailID"].Value = 0;
                        // Logs the change, not the new level: with Quantity 12 and OldQuantity 20
                        // the entry records 12 - 20 = -8, and with Quantity 30 and OldQuantity 25
                        // it records +5. A DBNull in either column throws here.
                        sqlcmdInsertInventoryTransferLog.Parameters["@Quantity"].Value = Convert.ToDouble(r["Quantity"]) - Convert.ToDouble(r["OldQuantity"]);
                        // The store comes from the running session's configuration, not from the
                        // row, so every entry in one call carries the same store.
                        sqlcmdInsertInventoryTransferLog.Parameters["@StoreID"].Value = ApplicationSession.Configuration.StoreID;
                        sqlcmdInsertInventoryTransferLog.Parameters["@ReasonCodeID"].Value = r["ReasonCodeID"];
                        // The cashier recorded is taken from each row, so rows in one batch may
                        // name different cashiers.
                        sqlcmdInsertInventoryTransferLog.Parameters["@CashierID"].Value = r["CashierID"];
                        // The entry type is the QuantityAdjustment value of InventoryTransferType,
                        // cast to its integer form.
                        sqlcmdInsertInventoryTransferLog.Parameters["@Type"].Value = (int)InventoryTransferType.QuantityAdjustment;
                        // No cost is attached to the adjustment; zero is written.
                        sqlcmdInsertInventoryTransferLog.Parameters["@Cost"].Value = 0;
                        // Computed quantity holds the new absolute level, alongside the signed
                        // change written to Quantity.
                        sqlcmdInsertInventoryTransferLog.Parameters["@ComputedQuantity"].Value = r["Quantity"];		
					    // A failure here throws after the Item update for this row has run; both
					    // stay pending in the caller's transaction.
					    sqlcmdInsertInventoryTransferLog.ExecuteNonQuery();
                    }
                }
            }
        }
        /// <summary>
        /// Update the Stock Level Constraints for selected items.
        /// </summary>
        /// <param name="ds"></param>
        /// <param name="cn"></param>
        /// <param name="tr"></param>
        public void UpdateDetailsForTask160(DataSet ds, SqlConnection cn, SqlTransaction tr)
        {
            // Rows come from the second table and must carry ID, RestockLevel and ReorderPoint.
            DataTable results = ds.Tables[1];
            using (var cmd = new SqlCommand())
            {
                cmd.Transaction = tr;
                cmd.Connection = cn;
                // Writes both stock level limits in one statement; LastUpdated is not changed.
                cmd.CommandText = "UPDATE Item\r\n" +
                                                "SET RestockLevel = @NewRestockLevel, ReorderPoint = @NewReorderPoint\r\n" +
                                                "WHERE ID = @ID";
                // Both limits are sent as floats.
                cmd.Parameters.AddRange(new SqlParameter[] {   new SqlParameter("@NewRestockLevel", SqlDbType.Float, 8, "RestockLevel"),
                                                               new SqlParameter("@NewReorderPoint", SqlDbType.Float, 8, "ReorderPoint"),
                                                               new SqlParameter("@ID", SqlDbType.Int, 4, ParameterDirection.Input, false, 0, 0, "ID", DataRowVersion.Original, null)
                                                               });
                foreach (DataRow r in results.Rows)
                {
                    // Parameter assignment order does not matter because each value is bound by
                    // name before the statement runs.
                    cmd.Parameters["@ID"].Value = r["ID"];
                    cmd.Parameters["@NewReorderPoint"].Value = r["ReorderPoint"];
                    cmd.Parameters["@NewRestockLevel"].Value = r["RestockLevel"];
                    // An ID with no Item row affects nothing and raises no error.
                    cmd.ExecuteNonQuery();
                }
            }
        }
        /// <summary>
        /// Update the tax used for selected items.
        /// </summary>
        /// <param name="ds"></param>
        /// <param name="cn"></param>
        /// <param name="tr"></param>
        public void UpdateDetailsForTask170(DataSet ds, SqlConnection cn, SqlTransaction tr)
        {
            // Rows come from the second table and must carry ID and TaxID.
            DataTable results = ds.Tables[1];
            using (var cmd = new SqlCommand())
            {
                cmd.Transaction = tr;
                cmd.Connection = cn;
                // Replaces the tax assignment only; LastUpdated is not changed.
                cmd.CommandText = "UPDATE Item\r\n" +
                                                "SET TaxID = @NewTaxID\r\n" +
                                                "WHERE ID = @ID";
                // The tax ID is sent as a float parameter, and SQL Server converts it to the
                // column's type when it writes the value.
                cmd.Parameters.AddRange(new SqlParameter[] {   new SqlParameter("@NewTaxID", SqlDbType.Float, 8, "TaxID"),
                                                               new SqlParameter("@ID", SqlDbType.Int, 4, ParameterDirection.Input, false, 0, 0, "ID", DataRowVersion.Original, null)
                                                               });
                foreach (DataRow r in results.Rows)
                {
                    cmd.Parameters["@ID"].Value = r["ID"];
                    cmd.Parameters["@NewTaxID"].Value = r["TaxID"];
                    // One statement per row inside the caller's transaction.
                    cmd.ExecuteNonQuery();
                }
            }
        }
        /// <summary>
        /// Update the sales discounting fields for selected items.
        /// </summary>
        /// <param name="ds"></param>
        /// <param name="cn"></param>
        /// <param name="tr"></param>
        public void UpdateDetailsForTask180(DataSet ds, SqlConnection cn, SqlTransaction tr)
        {
            // Rows come from the second table and must carry the five sale columns and ID.
            DataTable results = ds.Tables[1];
            using (var cmd = new SqlCommand())
            {
                cmd.Transaction = tr;
                cmd.Connection = cn;
                // All five sale settings are replaced together, so a row that leaves one of them
                // empty clears that column rather than keeping its old value.
                cmd.CommandText = "UPDATE Item\r\n" +
                                                "SET SaleType = @NewSalesType, SalePrice = @NewSalePrice, SaleStartDate = @NewSaleStartDate, SaleEndDate = @NewSaleEndDate, SaleScheduleID = @NewSaleScheduleID\r\n" +
                                                "WHERE ID = @ID";
                // The parameter named for SalesType reads the SaleType column; both dates are
                // DateTime parameters.
                cmd.Parameters.AddRange(new SqlParameter[] {   new SqlParameter("@NewSalesType", SqlDbType.Int, 4, "SaleType"),
                                                               new SqlParameter("@NewSalePrice", SqlDbType.Money, 8, "SalePrice"),
                                                               new SqlParameter("@NewSaleStartDate", SqlDbType.DateTime, 8, "SaleStartDate"),
                                                               new SqlParameter("@NewSaleEndDate", SqlDbType.DateTime, 8, "SaleEndDate"),
                                                               new SqlParameter("@NewSaleScheduleID", SqlDbType.Int, 4, "SaleScheduleID"),
                                                               new SqlParameter("@ID", SqlDbType.Int, 4, ParameterDirection.Input, false, 0, 0, "ID", DataRowVersion.Original, null)
                                                               });
                foreach (DataRow r in results.Rows)
                {
                    cmd.Parameters["@NewSalePrice"].Value = r["SalePrice"];
                    cmd.Parameters["@NewSalesType"].Value = r["SaleType"];
                    // A DBNull start or end date is sent as NULL, which clears the date on the
                    // item.
                    cmd.Parameters["@NewSaleStartDate"].Value = r["SaleStartDate"];
                    cmd.Parameters["@NewSaleEndDate"].Value = r["SaleEndDate"];
                    cmd.Parameters["@NewSaleScheduleID"].Value = r["SaleScheduleID"];
                    cmd.Parameters["@ID"].Value = r["ID"];
                    // No check is made that the start date falls before the end date; the values
                    // are written as given.
                    cmd.ExecuteNonQuery();
                }
            }
        }
        /// <summary>
        /// Set selected items as Inactive.
        /// </summary>
        /// <param name="ds"></param>
        /// <param name="cn"></param>
        /// <param name="tr"></param>
        public void UpdateDetailsForTask200(DataSet ds, SqlConnection cn, SqlTransaction tr)
        {
            // Rows come from the second table and must carry ID and Inactive.
            DataTable results = ds.Tables[1];
            using (var cmd = new SqlCommand())
            {
                cmd.Transaction = tr;
                cmd.Connection = cn;
                // Writes the row's Inactive flag and refreshes LastUpdated; a false value
                // reactivates the item, so this method both sets and clears the flag.
                cmd.CommandText = "UPDATE Item\r\n" +
                                                "SET Inactive = @NewInactive, LastUpdated = GETDATE()\r\n" +
                                                "WHERE ID = @ID";
                // Bit parameter: the row value must be a boolean, a 0 or 1 value, or DBNull.
                cmd.Parameters.AddRange(new SqlParameter[] {   new SqlParameter("@NewInactive", SqlDbType.Bit, 1, "Inactive"),
                                                               new SqlParameter("@ID", SqlDbType.Int, 4, ParameterDirection.Input, false, 0, 0, "ID", DataRowVersion.Original, null)
                                                               });
                foreach (DataRow r in results.Rows)
                {
                    cmd.Parameters["@ID"].Value = r["ID"];
                    cmd.Parameters["@NewInactive"].Value = r["Inactive"];                                                              
                    // One UPDATE per row; unmatched IDs are skipped silently.
                    cmd.ExecuteNonQuery();
                }
            }
        }
        /// <summary>
        /// Set selected items as Special Order Only.
        /// </summary>
        /// <param name="ds"></param>
        /// <param name="cn"></param>
        /// <param name="tr"></param>
        public void UpdateDetailsForTask210(DataSet ds, SqlConnection cn, SqlTransaction tr)
        {
            // Rows come from the second table and must carry ID and Inactive.
            DataTable results = ds.Tables[1];
            using (var cmd = new SqlCommand())
            {
                cmd.Transaction = tr;
                cmd.Connection = cn;
                // Runs the same statement as task 200, writing the row's Inactive value and
                // stamping LastUpdated.
                cmd.CommandText = "UPDATE Item\r\n" +
                                                "SET Inactive = @NewInactive, LastUpdated = GETDATE()\r\n" +
                                                "WHERE ID = @ID";
                cmd.Parameters.AddRange(new SqlParameter[] {   new SqlParameter("@NewInactive", SqlDbType.Bit, 1, "Inactive"),
                                                               new SqlParameter("@ID", SqlDbType.Int, 4, ParameterDirection.Input, false, 0, 0, "ID", DataRowVersion.Original, null)
                                                               });
                foreach (DataRow r in results.Rows)
                {
                    cmd.Parameters["@ID"].Value = r["ID"];
                    cmd.Parameters["@NewInactive"].Value = r["Inactive"];
                    // The affected count is ignored here as in every other task.
                    cmd.ExecuteNonQuery();
                }
            }
        }
        /// <summary>
        /// Set Purchase Order Modifier for selected items.
        /// </summary>
        /// <param name="ds"></param>
        /// <param name="cn"></param>
        /// <param name="tr"></param>
        public void UpdateDetailsForTask1010(DataSet ds, SqlConnection cn, SqlTransaction tr)
        {
            // Rows come from the second table and must carry ID and DoNotOrder.
            DataTable results = ds.Tables[1];
            using (var cmd = new SqlCommand())
            {
                cmd.Transaction = tr;
                cmd.Connection = cn;
                // The parameter named for purchase orders feeds the DoNotOrder column; LastUpdated
                // is not changed.
                cmd.CommandText = "UPDATE Item\r\n" +
                                                "SET DoNotOrder = @NewMayNotBePlacedOnPurchaseOrder \r\n" +
                                                "WHERE ID = @ID";
                cmd.Parameters.AddRange(new SqlParameter[] {   new SqlParameter("@NewMayNotBePlacedOnPurchaseOrder", SqlDbType.Bit, 1, "DoNotOrder"),
                                                               new SqlParameter("@ID", SqlDbType.Int, 4, ParameterDirection.Input, false, 0, 0, "ID", DataRowVersion.Original, null)
                                                               });
                foreach (DataRow r in results.Rows)
                {
                    cmd.Parameters["@ID"].Value = r["ID"];
                    cmd.Parameters["@NewMayNotBePlacedOnPurchaseOrder"].Value = r["DoNotOrder"];
                    // One statement per row in the caller's transaction.
                    cmd.ExecuteNonQuery();
                }
            }
        }
        /// <summary>
        /// Update the SNAP (FoodStampable) field for selected items.
        /// </summary>
        /// <param name="ds"></param>
        /// <param name="cn"></param>
        /// <param name="tr"></param>
        public void UpdateDetailsForTask1070(DataSet ds, SqlConnection cn, SqlTransaction tr)
        {
            // Rows come from the second table and must carry ID and FoodStampable.
            DataTable results = ds.Tables[1];
            using (var cmd = new SqlCommand())
            {
                cmd.Transaction = tr;
                cmd.Connection = cn;
                // Writes only the FoodStampable flag from the row; LastUpdated is not changed.
                cmd.CommandText = "UPDATE Item\r\n" +
                                                "SET FoodStampable = @NewAcceptFoodStampsForItems \r\n" +
                                                "WHERE ID = @ID";
                cmd.Parameters.AddRange(new SqlParameter[] {   new SqlParameter("@NewAcceptFoodStampsForItems", SqlDbType.Bit, 1, "FoodStampable"),
                                                               new SqlParameter("@ID", SqlDbType.Int, 4, ParameterDirection.Input, false, 0, 0, "ID", DataRowVersion.Original, null)
                                                               });
                foreach (DataRow r in results.Rows)
                {
                    cmd.Parameters["@ID"].Value = r["ID"];
                    cmd.Parameters["@NewAcceptFoodStampsForItems"].Value = r["FoodStampable"];
                    // An ID with no Item row updates nothing.
                    cmd.ExecuteNonQuery();
                }
            }
        }
        /// <summary>
        /// Set POS Discounting availability for selected items.
        /// </summary>
        /// <param name="ds"></param>
        /// <param name="cn"></param>
        /// <param name="tr"></param>
        public void UpdateDetailsForTask1080(DataSet ds, SqlConnection cn, SqlTransaction tr)
        {
            // Rows come from the second table and must carry ID and ItemNotDiscountable.
            DataTable results = ds.Tables[1];
            using (var cmd = new SqlCommand())
            {
                cmd.Transaction = tr;
                cmd.Connection = cn;
                // A true value marks the item as not discountable; a false value allows discounts
                // again.
                cmd.CommandText = "UPDATE Item\r\n" +
                                                "SET ItemNotDiscountable = @NewItemIsNotDiscountableAtPOS \r\n" +
                                                "WHERE ID = @ID";
                cmd.Parameters.AddRange(new SqlParameter[] {   new SqlParameter("@NewItemIsNotDiscountableAtPOS", SqlDbType.Bit, 1, "ItemNotDiscountable"),
                                                               new SqlParameter("@ID", SqlDbType.Int, 4, ParameterDirection.Input, false, 0, 0, "ID", DataRowVersion.Original, null)
                                                               });
                foreach (DataRow r in results.Rows)
                {
                    cmd.Parameters["@ID"].Value = r["ID"];
                    cmd.Parameters["@NewItemIsNotDiscountableAtPOS"].Value = r["ItemNotDiscountable"];
                    // One UPDATE per row; failures propagate to the caller with earlier rows
                    // already written.
                    cmd.ExecuteNonQuery();
                }
            }
        }
		/// <summary>
        /// Set System Prompts for selected items.
        /// </summary>
        /// <param name="ds"></param>
        /// <param name="cn"></param>
        /// <param name="tr"></param>
		public void UpdateDetailsForTask1190(DataSet ds, SqlConnection cn, SqlTransaction tr)
        {
            // Rows come from the second table and must carry ID and QuantityEntryNotAllowed.
            DataTable results = ds.Tables[1];
            using (var cmd = new SqlCommand())
            {
                cmd.Transaction = tr;
                cmd.Connection = cn;
                // Writes only the QuantityEntryNotAllowed flag; LastUpdated is not changed.
                cmd.CommandText = "UPDATE Item\r\n" +
                                                "SET QuantityEntryNotAllowed = @NewQuantityEntryAtPOSNotAllowed \r\n" +
                                                "WHERE ID = @ID";
                cmd.Parameters.AddRange(new SqlParameter[] {   new SqlParameter("@NewQuantityEntryAtPOSNotAllowed", SqlDbType.Bit, 1, "QuantityEntryNotAllowed"),
                                                               new SqlParameter("@ID", SqlDbType.Int, 4, ParameterDirection.Input, false, 0, 0, "ID", DataRowVersion.Original, null)
                                                               });
                foreach (DataRow r in results.Rows)
                {
                    cmd.Parameters["@ID"].Value = r["ID"];
                    cmd.Parameters["@NewQuantityEntryAtPOSNotAllowed"].Value = r["QuantityEntryNotAllowed"];
                    // As in every task, the command is disposed after the loop while the
                    // connection and transaction stay open for the caller.
                    cmd.ExecuteNonQuery();
                }
            }
        }
	}
}
