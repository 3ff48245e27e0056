/*
 * Writes wizard edits back to the store's Item table, one method per task number, each updating
 * one column or one group of columns that belong together. A method reads the rows from the data
 * set and prepares a single parameterized UPDATE bound to the caller's open connection and
 * transaction. It then fills that command's parameter values by hand from each row and executes
 * it. The only state the methods share is the class's SQL text constants, so they can run in any
 * order within one transaction. Each statement sets LastUpdated with the server clock, GETDATE(),
 * not with a value from the row.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Runtime.Remoting;

namespace MELDADEX.POP.DB { 
	public partial class doItemUpdatewzd : System.ComponentModel.Component {
		#region SQL of the update tasks
		private const string _sqlUpdatePriceMustBeEntered = "UPDATE Item SET PriceMustBeEntered = @NewPriceMustBeEnteredAtPOS, LastUpdated = GETDATE() WHERE ID = @ID";
		private const string _sqlUpdateTaxableCheck = "UPDATE Item SET Taxable = @NewItemIsTaxable, LastUpdated = GETDATE() WHERE ID = @ID";
		private const string _sqlUpdateWebItemCheck = "UPDATE Item SET WebItem = @NewItemIsAvailableOnWebsite, LastUpdated = GETDATE() WHERE ID = @ID";
		/// <summary>
		/// Department and category are written in one statement, so a row that changes only one of
		/// them must still carry the current value of the other, or that value is overwritten.
		/// </summary>
		private const string _sqlUpdateDepartmentCategory = "UPDATE Item SET DepartmentID = @NewDepartmentID, CategoryID = @NewCategoryID, LastUpdated = GETDATE() WHERE ID = @ID";
		private const string _sqlUpdateBinLocation = "UPDATE Item SET BinLocation = @NewBinLocation, LastUpdated = GETDATE() WHERE ID = @ID";
		/// <summary>
		/// Price and quantity of the buydown always change together from the same row.
		/// </summary>
		private const string _sqlUpdateBuydown = "UPDATE Item SET BuydownPrice = @NewBuydownPrice, BuydownQuantity = @NewBuydownQuantity, LastUpdated = GETDATE() WHERE ID = @ID";
		private const string _sqlUpdateDescription = "UPDATE Item SET Description = @NewDescription, LastUpdated = GETDATE() WHERE ID = @ID";
		private const string _sqlUpdateItemMessage = "UPDATE Item SET MessageID = @NewItemMessageID, LastUpdated = GETDATE() WHERE ID = @ID";
		/// <summary>
		/// All three sub-description lines are replaced at once, including lines the user left
		/// unchanged.
		/// </summary>
		private const string _sqlUpdateSubDescription = "UPDATE Item SET SubDescription1 = @NewSubDescription1, SubDescription2 = @NewSubDescription2, SubDescription3 = @NewSubDescription3, LastUpdated = GETDATE() WHERE ID = @ID";
		private const string _sqlUpdateUnitOfMeasure = "UPDATE Item SET UnitOfMeasure = @NewUnitOfMeasure, LastUpdated = GETDATE() WHERE ID = @ID";
		private const string _sqlUpdateExtendedDescription = "UPDATE Item SET ExtendedDescription = @NewExtendedDescription, LastUpdated = GETDATE() WHERE ID = @ID";
		// Makes the new supplier the item's primary supplier when the row asks for it.
		private const string _sqlUpdatePrimarySupplier = "IF @NewIsSupplierPrimary = 1 UPDATE Item SET SupplierID = @NewSupplierID, LastUpdated = GETDATE() WHERE ID = @ID";
		private const string _sqlUpdateQuantityDiscountID = "UPDATE Item SET QuantityDiscountID = @NewQuantityDiscountID, LastUpdated = GETDATE() WHERE ID = @ID";
		/// <summary>
		/// All five commission columns are overwritten together whatever the mode, so the row must
		/// carry values for every one of them.
		/// </summary>
		private const string _sqlUpdateCommission = "UPDATE Item SET CommissionMode = @NewCommissionMode, CommissionAmount = @NewCommissionAmount, CommissionPercentSale = @NewCommissionPercentSale, CommissionPercentProfit = @NewCommissionPercentProfit, CommissionMaximum = @NewCommissionMaximum, LastUpdated = GETDATE() WHERE ID = @ID";
		/// <summary>
		/// The block-sales type, reason, schedule and both dates are always replaced as one set.
		/// </summary>
		private const string _sqlUpdateBlockSales = "UPDATE Item SET BlockSalesType = @NewBlockSalesType, BlockSalesReason = @NewBlockSalesReason, BlockSalesScheduleID = @NewBlockSalesScheduleID, BlockSalesBeforeDate = @NewBlockSalesBeforeDate, BlockSalesAfterDate = @NewBlockSalesAfterDate, LastUpdated = GETDATE() WHERE ID = @ID";
		#endregion


		/// <summary>
		/// Every update method here writes each row of the second table in the set, whatever its
		/// row state, so the caller must put only the rows to change there. The command joins the
		/// caller's transaction on the same connection and nothing is committed or rolled back
		/// here. An exception on any row leaves the earlier rows pending in that transaction for
		/// the caller to settle. An empty table sends no statements.
		/// </summary>
		public void UpdateDetailsForTask1200(DataSet ds, SqlConnection cn, SqlTransaction tr) {
			// The data set's first table is not read. A set with fewer than two tables makes this
			// indexer throw IndexOutOfRangeException before any statement is sent.
			DataTable changedTable = ds.Tables[1];
			// Disposing the command at the end of the block does not close the connection or end
			// the transaction, which stay with the caller.
			using (SqlCommand cmd = new SqlCommand()) {
				// A command on a connection that has a pending local transaction must name that
				// transaction. Without this line ExecuteNonQuery throws InvalidOperationException.
				cmd.Transaction = tr;
				cmd.Connection = cn;
				cmd.CommandText = _sqlUpdatePriceMustBeEntered;
				// The source columns and sizes set here only guide a data adapter. The loop below
				// sets each Value directly, and that value is what is sent.
				cmd.Parameters.AddRange(new SqlParameter[] {
															   new SqlParameter("@NewPriceMustBeEnteredAtPOS", SqlDbType.Bit, 1, "PriceMustBeEntered"),
															   new SqlParameter("@ID", SqlDbType.Int, 4, ParameterDirection.Input, false, 0, 0, "ID", DataRowVersion.Original, null),
														   });

				// One command serves all rows; only the parameter values change between
				// executions.
				foreach (DataRow dr in changedTable.Rows) {
					// The ID is read from the row's current value. The Original source version on
					// the parameter only applies when a data adapter fills it.
					cmd.Parameters["@ID"].Value = dr["ID"];
					// A DBNull here reaches the column as NULL, as in every method that does not
					// map nulls to a default.
					cmd.Parameters["@NewPriceMustBeEnteredAtPOS"].Value = dr["PriceMustBeEntered"];
					// The affected-row count is discarded, so a missing ID passes without notice.
					cmd.ExecuteNonQuery();
				}
			}
		}


		/// <summary>
		/// Same single-column pattern as UpdateDetailsForTask1200, here for the Taxable flag, with
		/// the value read from the Taxable column.
		/// </summary>
		public void UpdateDetailsForTask1220(DataSet ds, SqlConnection cn, SqlTransaction tr) {
			DataTable changedTable = ds.Tables[1];
			using (SqlCommand cmd = new SqlCommand()) {
				cmd.Transaction = tr;
				cmd.Connection = cn;
				cmd.CommandText = _sqlUpdateTaxableCheck;
				cmd.Parameters.AddRange(new SqlParameter[] {
															   new SqlParameter("@NewItemIsTaxable", SqlDbType.Bit, 1, "Taxable"),
															   new SqlParameter("@ID", SqlDbType.Int, 4, ParameterDirection.Input, false, 0, 0, "ID", DataRowVersion.Original, null),
														   });

				foreach (DataRow dr in changedTable.Rows) {
					cmd.Parameters["@ID"].Value = dr["ID"];
					// The Bit parameter sends true as 1 and false as 0. A DBNull stores NULL in
					// Taxable.
					cmd.Parameters["@NewItemIsTaxable"].Value = dr["Taxable"];
					cmd.ExecuteNonQuery();
				}
			}
		}

		/// <summary>
		/// Sets the WebItem flag from the row's WebItem column, one execution per row.
		/// </summary>
		public void UpdateDetailsForTask1230(DataSet ds, SqlConnection cn, SqlTransaction tr) {
			DataTable changedTable = ds.Tables[1];
			using (SqlCommand cmd = new SqlCommand()) {
				cmd.Transaction = tr;
				cmd.Connection = cn;
				cmd.CommandText = _sqlUpdateWebItemCheck;
				cmd.Parameters.AddRange(new SqlParameter[] {
															   new SqlParameter("@NewItemIsAvailableOnWebsite", SqlDbType.Bit, 1, "WebItem"),
															   new SqlParameter("@ID", SqlDbType.Int, 4, ParameterDirection.Input, false, 0, 0, "ID", DataRowVersion.Original, null),
														   });

				// A row with WebItem DBNull clears the flag to NULL rather than to 0.
				foreach (DataRow dr in changedTable.Rows) {
					cmd.Parameters["@ID"].Value = dr["ID"];
					cmd.Parameters["@NewItemIsAvailableOnWebsite"].Value = dr["WebItem"];
					cmd.ExecuteNonQuery();
				}
			}
		}


		/// <summary>
		/// Replaces both department and category from the row's DepartmentID and CategoryID
		/// columns.
		/// </summary>
		public void UpdateDetailsForTask1120(DataSet ds, SqlConnection cn, SqlTransaction tr) {
			DataTable changedTable = ds.Tables[1];
			using (SqlCommand cmd = new SqlCommand()) {
				cmd.Transaction = tr;
				cmd.Connection = cn;
				cmd.CommandText = _sqlUpdateDepartmentCategory;
				cmd.Parameters.AddRange(new SqlParameter[] {
															   new SqlParameter("@NewDepartmentID", SqlDbType.Int, 4, "DepartmentID"),
															   new SqlParameter("@NewCategoryID", SqlDbType.Int, 4, "CategoryID"),
															   new SqlParameter("@ID", SqlDbType.Int, 4, ParameterDirection.Input, false, 0, 0, "ID", DataRowVersion.Original, null),
														   });

				foreach (DataRow dr in changedTable.Rows) {
					cmd.Parameters["@ID"].Value = dr["ID"];
					cmd.Parameters["@NewDepartmentID"].Value = dr["DepartmentID"];
					// Both IDs are copied even when only one changed. For example, a row with
					// DepartmentID 4 and CategoryID DBNull moves the item to department 4 and sets
					// its category to NULL.
					cmd.Parameters["@NewCategoryID"].Value = dr["CategoryID"];
					cmd.ExecuteNonQuery();
				}
			}
		}


		/// <summary>
		/// Sets BinLocation, storing an empty string where the row holds DBNull.
		/// </summary>
		public void UpdateDetailsForTask1030(DataSet ds, SqlConnection cn, SqlTransaction tr) {
			DataTable changedTable = ds.Tables[1];
			using (SqlCommand cmd = new SqlCommand()) {
				cmd.Transaction = tr;
				cmd.Connection = cn;
				cmd.CommandText = _sqlUpdateBinLocation;
				cmd.Parameters.AddRange(new SqlParameter[] {
															   new SqlParameter("@NewBinLocation", SqlDbType.NVarChar, 20, "BinLocation"),
															   new SqlParameter("@ID", SqlDbType.Int, 4, ParameterDirection.Input, false, 0, 0, "ID", DataRowVersion.Original, null),
														   });

				foreach (DataRow dr in changedTable.Rows) {
					cmd.Parameters["@ID"].Value = dr["ID"];
					// A null bin location is stored as an empty string, not NULL. Text longer than
					// the parameter size of 20 is cut to 20 characters when sent.
					cmd.Parameters["@NewBinLocation"].Value = dr["BinLocation"] == System.DBNull.Value ? "" : dr["BinLocation"];
					cmd.ExecuteNonQuery();
				}
			}
		}


		/// <summary>
		/// Sets buydown price and quantity from the row's BuydownPrice and BuydownQuantity columns.
		/// </summary>
		public void UpdateDetailsForTask1040(DataSet ds, SqlConnection cn, SqlTransaction tr) {
			DataTable changedTable = ds.Tables[1];
			using (SqlCommand cmd = new SqlCommand()) {
				cmd.Transaction = tr;
				cmd.Connection = cn;
				cmd.CommandText = _sqlUpdateBuydown;
				cmd.Parameters.AddRange(new SqlParameter[] {
															   new SqlParameter("@NewBuydownPrice", SqlDbType.Money, 8, "BuydownPrice"),
															   new SqlParameter("@NewBuydownQuantity", SqlDbType.Float, 8, "BuydownQuantity"),
															   new SqlParameter("@ID", SqlDbType.Int, 4, ParameterDirection.Input, false, 0, 0, "ID", DataRowVersion.Original, null),
														   });

				foreach (DataRow dr in changedTable.Rows) {
					cmd.Parameters["@ID"].Value = dr["ID"];
					// Price and quantity are passed as they are, so a null in either is stored as
					// NULL.
					cmd.Parameters["@NewBuydownPrice"].Value = dr["BuydownPrice"];
					// The quantity goes through a Float parameter, so it is sent as a double and
					// not rounded to money precision like the price.
					cmd.Parameters["@NewBuydownQuantity"].Value = dr["BuydownQuantity"];
					cmd.ExecuteNonQuery();
				}
			}
		}


		/// <summary>
		/// Sets the item's Description, the only text column here that Task1060 writes.
		/// </summary>
		public void UpdateDetailsForTask1060(DataSet ds, SqlConnection cn, SqlTransaction tr) {
			DataTable changedTable = ds.Tables[1];
			using (SqlCommand cmd = new SqlCommand()) {
				cmd.Transaction = tr;
				cmd.Connection = cn;
				cmd.CommandText = _sqlUpdateDescription;
				cmd.Parameters.AddRange(new SqlParameter[] {
															   new SqlParameter("@NewDescription", SqlDbType.NVarChar, 30, "Description"),
															   new SqlParameter("@ID", SqlDbType.Int, 4, ParameterDirection.Input, false, 0, 0, "ID", DataRowVersion.Original, null),
														   });

				foreach (DataRow dr in changedTable.Rows) {
					cmd.Parameters["@ID"].Value = dr["ID"];
					// A null description is stored as an empty string, and the parameter size
					// limits it to 30 characters.
					cmd.Parameters["@NewDescription"].Value = dr["Description"] == System.DBNull.Value ? "" : dr["Description"];
					cmd.ExecuteNonQuery();
				}
			}
		}


		/// <summary>
		/// Sets MessageID from the row's NewItemMessageID column.
		/// </summary>
		public void UpdateDetailsForTask1130(DataSet ds, SqlConnection cn, SqlTransaction tr) {
			DataTable changedTable = ds.Tables[1];
			using (SqlCommand cmd = new SqlCommand()) {
				cmd.Transaction = tr;
				cmd.Connection = cn;
				cmd.CommandText = _sqlUpdateItemMessage;
				cmd.Parameters.AddRange(new SqlParameter[] {
															   new SqlParameter("@NewItemMessageID", SqlDbType.Int, 4, "NewItemMessageID"),
															   new SqlParameter("@ID", SqlDbType.Int, 4, ParameterDirection.Input, false, 0, 0, "ID", DataRowVersion.Original, null),
														   });

				// Here the parameter's source column and the column read below are both
				// NewItemMessageID.
				foreach (DataRow dr in changedTable.Rows) {
					cmd.Parameters["@ID"].Value = dr["ID"];
					// A null message ID is sent as 0 rather than NULL.
					cmd.Parameters["@NewItemMessageID"].Value = dr["NewItemMessageID"] == System.DBNull.Value ? 0 : dr["NewItemMessageID"];
					cmd.ExecuteNonQuery();
				}
			}
		}


		/// <summary>
		/// Replaces all three sub-description lines in one statement per row.
		/// </summary>
		public void UpdateDetailsForTask1150(DataSet ds, SqlConnection cn, SqlTransaction tr) {
			DataTable changedTable = ds.Tables[1];
			using (SqlCommand cmd = new SqlCommand()) {
				cmd.Transaction = tr;
				cmd.Connection = cn;
				cmd.CommandText = _sqlUpdateSubDescription;
				cmd.Parameters.AddRange(new SqlParameter[] {
															   new SqlParameter("@NewSubDescription1", SqlDbType.NVarChar, 30, "SubDescription1"),
															   new SqlParameter("@NewSubDescription2", SqlDbType.NVarChar, 30, "SubDescription2"),
															   new SqlParameter("@NewSubDescription3", SqlDbType.NVarChar, 30, "SubDescription3"),
															   new SqlParameter("@ID", SqlDbType.Int, 4, ParameterDirection.Input, false, 0, 0, "ID", DataRowVersion.Original, null),
														   });

				foreach (DataRow dr in changedTable.Rows) {
					cmd.Parameters["@ID"].Value = dr["ID"];
					// Each of the three lines maps a null to an empty string on its own, so a
					// blank line does not affect the other two. Each is limited to 30 characters
					// by its parameter size.
					cmd.Parameters["@NewSubDescription1"].Value = dr["SubDescription1"] == System.DBNull.Value ? "" : dr["SubDescription1"];
					cmd.Parameters["@NewSubDescription2"].Value = dr["SubDescription2"] == System.DBNull.Value ? "" : dr["SubDescription2"];
					cmd.Parameters["@NewSubDescription3"].Value = dr["SubDescription3"] == System.DBNull.Value ? "" : dr["SubDescription3"];
					cmd.ExecuteNonQuery();
				}
			}
		}


		/// <summary>
		/// Sets UnitOfMeasure from the row's NewUnitOfMeasure column.
		/// </summary>
		public void UpdateDetailsForTask1180(DataSet ds, SqlConnection cn, SqlTransaction tr) {
			DataTable changedTable = ds.Tables[1];
			using (SqlCommand cmd = new SqlCommand()) {
				cmd.Transaction = tr;
				cmd.Connection = cn;
				cmd.CommandText = _sqlUpdateUnitOfMeasure;
				cmd.Parameters.AddRange(new SqlParameter[] {
															   new SqlParameter("@NewUnitOfMeasure", SqlDbType.NVarChar, 10, "UnitOfMeasure"),
															   new SqlParameter("@ID", SqlDbType.Int, 4, ParameterDirection.Input, false, 0, 0, "ID", DataRowVersion.Original, null),
														   });

				foreach (DataRow dr in changedTable.Rows) {
					cmd.Parameters["@ID"].Value = dr["ID"];
					// The value is read from NewUnitOfMeasure, not from UnitOfMeasure named as the
					// parameter's source column. A null becomes an empty string, and text beyond
					// 10 characters is cut when sent.
					cmd.Parameters["@NewUnitOfMeasure"].Value = dr["NewUnitOfMeasure"] == System.DBNull.Value ? "" : dr["NewUnitOfMeasure"];
					cmd.ExecuteNonQuery();
				}
			}
		}


		/// <summary>
		/// Sets ExtendedDescription, the only parameter here typed as NText.
		/// </summary>
		public void UpdateDetailsForTask1240(DataSet ds, SqlConnection cn, SqlTransaction tr) {
			DataTable changedTable = ds.Tables[1];
			using (SqlCommand cmd = new SqlCommand()) {
				cmd.Transaction = tr;
				cmd.Connection = cn;
				cmd.CommandText = _sqlUpdateExtendedDescription;
				cmd.Parameters.AddRange(new SqlParameter[] {
															   new SqlParameter("@NewExtendedDescription", SqlDbType.NText){ SourceColumn = "ExtendedDescription"},
															   new SqlParameter("@ID", SqlDbType.Int, 4, ParameterDirection.Input, false, 0, 0, "ID", DataRowVersion.Original, null),
														   });

				foreach (DataRow dr in changedTable.Rows) {
					cmd.Parameters["@ID"].Value = dr["ID"];
					// NText is given no size, so the full text is sent. A null is stored as an
					// empty string.
					cmd.Parameters["@NewExtendedDescription"].Value = dr["ExtendedDescription"] == System.DBNull.Value ? "" : dr["ExtendedDescription"];
					cmd.ExecuteNonQuery();
				}
			}
		}



    /// <summary>
    /// Changes an item's primary supplier. Unlike the other methods, it skips rows that fail a
    /// test, and the SQL itself skips rows not marked primary.
    /// </summary>
    public void UpdateDetailsForTask5000(DataSet ds, SqlConnection cn, SqlTransaction tr)
    {
        DataTable changedTable = ds.Tables[1];
        using (SqlCommand cmd = new SqlCommand())
        {
            cmd.Transaction = tr;
            cmd.Connection = cn;
            cmd.CommandText = _sqlUpdatePrimarySupplier;
            cmd.Parameters.AddRange(new SqlParameter[] {
                                                                            new SqlParameter("@NewSupplierID", SqlDbType.Int, 4, "NewSupplierID"),
                                                                             new SqlParameter("@NewIsSupplierPrimary", SqlDbType.Bit, 1, "NewIsSupplierPrimary"),
                                                                   new SqlParameter("@ID", SqlDbType.Int, 4, ParameterDirection.Input, false, 0, 0, "ID", DataRowVersion.Original, null),
                                                           });

            // Rows that fail the test below send no statement, so their items keep their current
            // SupplierID. The code comparison uses ToUpper with the current culture.
            foreach (DataRow dr in changedTable.Rows)
            {
                // Checking "NewSupplierName" alone is not enough; the new supplier code must also differ
                // from the current code.
                if (!string.IsNullOrWhiteSpace(dr["NewSupplierName"].ToString()) && !dr["SupplierCode"].ToString().ToUpper().Equals(dr["NewSupplierCode"].ToString().ToUpper())) {
                    // For example, a row with a supplier name, SupplierCode "abc" and
                    // NewSupplierCode "ABC" is skipped, while "ABC" to "XYZ" reaches this line. A
                    // DBNull name or code turns into an empty string through ToString.
                    cmd.Parameters["@ID"].Value = dr["ID"];
                    // If the row is marked primary but NewSupplierID is DBNull, SupplierID is set
                    // to NULL.
                    cmd.Parameters["@NewSupplierID"].Value = dr["NewSupplierID"];
                    // Because the SQL tests "@NewIsSupplierPrimary = 1", a value of 0 or DBNull
                    // leaves the item untouched even though the statement runs. Only true changes
                    // the supplier.
                    cmd.Parameters["@NewIsSupplierPrimary"].Value = dr["NewIsSupplierPrimary"];
                    cmd.ExecuteNonQuery();
                }
            }
        }
    }
		

		/// <summary>
		/// Sets QuantityDiscountID from the row's QuantityDiscountID column.
		/// </summary>
		public void UpdateDetailsForTask5020(DataSet ds, SqlConnection cn, SqlTransaction tr) {
			DataTable changedTable = ds.Tables[1];
			using (SqlCommand cmd = new SqlCommand()) {
				cmd.Transaction = tr;
				cmd.Connection = cn;
				cmd.CommandText = _sqlUpdateQuantityDiscountID;
				cmd.Parameters.AddRange(new SqlParameter[] {
															   new SqlParameter("@NewQuantityDiscountID", SqlDbType.Int, 4, "QuantityDiscountID"),
															   new SqlParameter("@ID", SqlDbType.Int, 4, ParameterDirection.Input, false, 0, 0, "ID", DataRowVersion.Original, null),
														   });

				foreach (DataRow dr in changedTable.Rows) {
					cmd.Parameters["@ID"].Value = dr["ID"];
					// A DBNull is stored as NULL, while 0 is sent as 0. The two are not mapped to
					// each other here.
					cmd.Parameters["@NewQuantityDiscountID"].Value = dr["QuantityDiscountID"];
					cmd.ExecuteNonQuery();
				}
			}
		}

		/// <summary>
		/// Overwrites the five commission columns of each row's item with the row's New-prefixed
		/// values.
		/// </summary>
		public void UpdateDetailsForTask5030(DataSet ds, SqlConnection cn, SqlTransaction tr) {
			DataTable changedTable = ds.Tables[1];
			using (SqlCommand cmd = new SqlCommand()) {
				cmd.Transaction = tr;
				cmd.Connection = cn;
				cmd.CommandText = _sqlUpdateCommission;
				cmd.Parameters.AddRange(new SqlParameter[] {
																new SqlParameter("@NewCommissionMode", SqlDbType.Int, 4, "CommissionMode"),
																new SqlParameter("@NewCommissionAmount", SqlDbType.Money, 0, "CommissionAmount"),
																new SqlParameter("@NewCommissionPercentSale", SqlDbType.Real, 0, "CommissionPercentSale"),
																new SqlParameter("@NewCommissionPercentProfit", SqlDbType.Real, 0, "CommissionPercentProfit"),
																new SqlParameter("@NewCommissionMaximum", SqlDbType.Money, 0, "CommissionMaximum"),
																new SqlParameter("@ID", SqlDbType.Int, 4, ParameterDirection.Input, false, 0, 0, "ID", DataRowVersion.Original, null),
														   });

				foreach (DataRow dr in changedTable.Rows) {
					cmd.Parameters["@ID"].Value = dr["ID"];
					// Values come from the New-prefixed columns rather than the source columns
					// named on the parameters. Size 0 on the Money and Real parameters has no
					// effect because those types have a fixed size.
					cmd.Parameters["@NewCommissionMode"].Value = dr["NewCommissionMode"];
					cmd.Parameters["@NewCommissionAmount"].Value = dr["NewCommissionAmount"];
					cmd.Parameters["@NewCommissionPercentSale"].Value = dr["NewCommissionPercentSale"];
					cmd.Parameters["@NewCommissionPercentProfit"].Value = dr["NewCommissionPercentProfit"];
					cmd.Parameters["@NewCommissionMaximum"].Value = dr["NewCommissionMaximum"];
					// A DBNull in any of the five columns stores NULL in that commission column.
					cmd.ExecuteNonQuery();
				}
			}
		}

		/// <summary>
		/// Replaces the block-sales settings of each row's item, reading from columns that share
		/// the parameters' source names.
		/// </summary>
		public void UpdateDetailsForTask5040(DataSet ds, SqlConnection cn, SqlTransaction tr) {
			DataTable changedTable = ds.Tables[1];
			using (SqlCommand cmd = new SqlCommand()) {
				cmd.Transaction = tr;
				cmd.Connection = cn;
				cmd.CommandText = _sqlUpdateBlockSales;
				cmd.Parameters.AddRange(new SqlParameter[] {
																new SqlParameter("@NewBlockSalesType", SqlDbType.Int, 4, "BlockSalesType"),
																new SqlParameter("@NewBlockSalesReason", SqlDbType.NVarChar, 30, "BlockSalesReason"),
																new SqlParameter("@NewBlockSalesScheduleID", SqlDbType.Int, 4, "BlockSalesScheduleID"),
																new SqlParameter("@NewBlockSalesBeforeDate", SqlDbType.DateTime, 8, "BlockSalesBeforeDate"),
																new SqlParameter("@NewBlockSalesAfterDate", SqlDbType.DateTime, 8, "BlockSalesAfterDate"),
														   new SqlParameter("@ID", SqlDbType.Int, 4, ParameterDirection.Input, false, 0, 0, "ID", DataRowVersion.Original, null),
														   });

				foreach (DataRow dr in changedTable.Rows) {
					cmd.Parameters["@ID"].Value = dr["ID"];
					// Unlike the commission method, the type and the fields after it are read from
					// columns named as on the parameters, with no New prefix.
					cmd.Parameters["@NewBlockSalesType"].Value = dr["BlockSalesType"];
					// Nulls pass through as NULL for every block-sales field, including both
					// dates. The reason text is cut to 30 characters when sent.
					cmd.Parameters["@NewBlockSalesReason"].Value = dr["BlockSalesReason"];
					cmd.Parameters["@NewBlockSalesScheduleID"].Value = dr["BlockSalesScheduleID"];
					// A DateTime parameter accepts only values in the SQL datetime range. An
					// out-of-range value such as DateTime.MinValue makes ExecuteNonQuery throw,
					// leaving earlier rows pending in the transaction.
					cmd.Parameters["@NewBlockSalesBeforeDate"].Value = dr["BlockSalesBeforeDate"];
					cmd.Parameters["@NewBlockSalesAfterDate"].Value = dr["BlockSalesAfterDate"];
					cmd.ExecuteNonQuery();
				}
			}
		}
	}
}
