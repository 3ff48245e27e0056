/*
 * Looks up items and suppliers by code or name, loads the items for a list of imported lookup
 * codes, and writes supplier and barcode changes back. Loading imported items uses one open
 * connection in a fixed order: a session temp table is created, bulk-filled with the codes and
 * committed, the designer's select command runs on that connection, and a finally block drops the
 * table. The lookup methods return 0, an empty list or an empty table when nothing matches. The
 * two update methods read the DataSet's second table and run one reused command per row inside the
 * caller's transaction.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using MELDADEX.POP.Common;
using MELDADEX.RMSPOP.Common;

namespace MELDADEX.POP.DB
{
	public partial class doItemUpdatewzd : Component
	{
		#region Queries
		/// <summary>
		/// If several items share the code, ExecuteScalar yields the first row's ID.
		/// </summary>
		private const string itemIDByLookupCodeQuery = "SELECT ID FROM Item WHERE ItemLookupCode = @ILC";
		/// <summary>
		/// Returns one row per supplier linked to the item.
		/// </summary>
		private const string itemSupplierListQuery = "SELECT SupplierID FROM SupplierList WHERE ItemID = @ID";
		private const string supplierIDByCodeQuery = "SELECT ID FROM Supplier WHERE Code = @SupplierCode";
		/// <summary>
		/// Names are matched exactly, so the result may hold zero, one or several suppliers.
		/// </summary>
		private const string supplierByNameQuery = "SELECT ID, Code, SupplierName FROM Supplier WHERE SupplierName = @SupplierName";
		// Adds the supplier to the item's supplier list when it is new to the item, and makes it
		// the primary supplier when the row asks for it.
		private const string updateItemSupplierQuery = "IF @IsNewSupplier = 1 AND NOT EXISTS (SELECT * FROM SupplierList WHERE ItemID = @ID AND SupplierID = @NewSupplierID) INSERT INTO SupplierList (ItemID, SupplierID) VALUES (@ID, @NewSupplierID); IF @NewIsSupplierPrimary = 1 UPDATE Item SET SupplierID = @NewSupplierID, LastUpdated = GETDATE() WHERE ID = @ID";
		/// <summary>
		/// Also stamps LastUpdated with the server's current time.
		/// </summary>
		private const string updateBarcodeFormatQuery = "UPDATE Item SET BarcodeFormat = @NewBarcodeFormat, LastUpdated = GETDATE() WHERE ID = @ID";
		#endregion

		#region "Member Functions"

		/// <summary>
		/// This method used to drop the temp table created for storing item lookup codes.
		/// </summary>
		/// <param name="sqlConnectionObject"></param>
		private void DropTempTable(SqlConnection sqlConnectionObject)
		{
			using (SqlCommand sqlCommandObject = new SqlCommand())
			{
				sqlCommandObject.Connection = sqlConnectionObject;
				// A '#' table belongs to the session that created it, so this drop has to run on
				// the same connection used to create and fill it.
				sqlCommandObject.CommandText = "DROP TABLE #tempImportedItemLookupCode;";
				sqlCommandObject.ExecuteNonQuery();
			}
		}

		/// <summary>
		/// This method fills the temp table with all the itemlookupcodes whose details needs to be fetched.
		/// The table is created by CreateTempImportedItemTable and dropped at the end.
		/// </summary>
		/// <param name="sqlConnectionObject"></param>
		/// <param name="itemLookupCodes"></param>
		private void FillTempItemLookupCodeTable(SqlConnection sqlConnectionObject, List<string> itemLookupCodes)
		{
			SqlBulkCopy objSqlBulkCopy;
			DataRow objDataRow;
			// BeginTransaction needs the connection to be open with no other transaction pending
			// on it.
			using (SqlTransaction objSQLTrans = sqlConnectionObject.BeginTransaction())
			{
				// create the datatable which will be populated with the supplied file information
				DataTable itemLookupCodeDT = new DataTable();
				//Creating Datatable Columns
				itemLookupCodeDT.Columns.AddRange(new DataColumn[] {
				   new DataColumn("ItemLookupCode",typeof(string)),
				});
				//To Fill the Datatable with the List
				foreach (string itemLookupCode in itemLookupCodes)
				{
					// Each code becomes one row. An empty list gives an empty table: nothing is
					// written, but the commit still runs.
					objDataRow = itemLookupCodeDT.NewRow();
					objDataRow["ItemLookupCode"] = itemLookupCode;
					itemLookupCodeDT.Rows.Add(objDataRow);
				}

				// setup the sql bulk copy object on the caller's open connection
				objSqlBulkCopy = new SqlBulkCopy(sqlConnectionObject, SqlBulkCopyOptions.Default, objSQLTrans);
				// The bulk copy is enlisted in objSQLTrans because a command on a connection with
				// a pending local transaction must use that transaction. The '#' name resolves
				// only within this connection's session.
				objSqlBulkCopy.DestinationTableName = "#tempImportedItemLookupCode";
				// finally, write the data to the sql server
				objSqlBulkCopy.WriteToServer(itemLookupCodeDT);
				// Commit keeps the rows for the rest of the session. If WriteToServer throws, the
				// using block disposes the uncommitted transaction and the rows are rolled back.
				objSQLTrans.Commit();
			}
		}

		/// <summary>
		/// This method fetch the details of the items whose itemlookupCodes are supplied.
		/// </summary>
		/// <param name="connection"></param>
		/// <param name="itemLookupCodes"></param>
		/// <returns></returns>
		public DataSet LoadItemsByLookupCodes(SqlConnection connection, List<string> itemLookupCodes)
		{
			DataSet objPOPDataSet;
			try
			{
				//Create Tempory Table to hold all the itemLookupCodes
				CreateTempImportedItemTable(connection);
				// Must follow the table creation, because the bulk copy needs the temp table to
				// exist.
				FillTempItemLookupCodeTable(connection, itemLookupCodes);
				// The designer binds this command to sqlConn. It is rebound here to the caller's
				// connection, the session in which the temp table was created and filled.
				sqlcmdItemsSelByImportedFile.Connection = connection;

				//Fetch the Items
				objPOPDataSet = new DataSet();
				using (SqlDataAdapter objSQlAdap = new SqlDataAdapter(sqlcmdItemsSelByImportedFile))
				{
					// Because the connection is already open, Fill leaves it open. Each result set
					// the command returns becomes its own table in the DataSet.
					objSQlAdap.Fill(objPOPDataSet);
				}

				// The finally block runs before the caller receives the DataSet, so the temp table
				// is already gone. A later call on the same connection can therefore create it
				// again.
				return objPOPDataSet;
			}
			finally
			{
				// Runs whether the steps above succeed or throw.
				DropTempTable(connection);
			}
		}

		/// <summary>
		/// Gets the ItemID based on itemlookup code
		/// </summary>
		/// <param name="itemLookupCode"></param>
		/// <returns></returns>
		public int GetItemIDBaseOnItemLookupCode(SqlConnection connection, string itemLookupCode)
		{
			object objItemID;
			int itemID = 0;
			using (var cmd = new SqlCommand())
			{
				cmd.Connection = connection;
				cmd.CommandText = itemIDByLookupCodeQuery;
				cmd.Parameters.AddRange(new[] {
						new SqlParameter("@ILC", SqlDbType.NVarChar, 25, "ILC")
					});

				// Codes longer than the parameter's 25 characters are truncated by SqlClient
				// before they are sent.
				cmd.Parameters["@ILC"].Value = itemLookupCode;
				// ExecuteScalar returns null when no row matches, and DBNull when the matched ID
				// is NULL.
				objItemID = cmd.ExecuteScalar();
				// Both cases give 0. DBNull is caught here, and Convert.ToInt32(null) returns 0,
				// so a code with no Item row also ends as itemID 0.
				if (Convert.IsDBNull(objItemID))
				{
					itemID = 0;
				}
				else
				{
					itemID = Convert.ToInt32(objItemID);
				}
			}
			return itemID;
		}

		/// <summary>
		/// Get all the Supplier list by Item Details
		/// </summary>
		/// <param name="connection"></param>
		///<param name="itemID"></param>
		/// <returns></returns>
		public List<int> GetItemSupplierList(SqlConnection connection, int itemID)
		{
			List<int> availableSupplierList = new List<int>();
			using (var cmd = new SqlCommand())
			{
				cmd.Connection = connection;
				cmd.CommandText = itemSupplierListQuery;
				cmd.Parameters.AddRange(new[] {
						new SqlParameter("@ID", SqlDbType.Int, 4, "ID")
					});

				cmd.Parameters["@ID"].Value = itemID;
				//execute the command and pass the data to the datatable to hold
				DataTable supplierIDDT = new DataTable();
				SqlDataAdapter da = new SqlDataAdapter(cmd);
				// Fill opens a closed connection and closes it again afterwards, and leaves an
				// open one open.
				da.Fill(supplierIDDT);

				foreach (DataRow dr in supplierIDDT.Rows)
				{
					// NULL supplier IDs are skipped. Duplicate IDs are kept as separate entries,
					// and an item with no suppliers gives an empty list.
					if (dr[0] != DBNull.Value)
					{
						int supplierID = Convert.ToInt32(dr[0]);
						availableSupplierList.Add(supplierID);
					}
				}
			}
			return availableSupplierList;
		}

		/// <summary>
		/// Gets the Supplier ID based on the supplier code
		/// </summary>
		/// <param name="connection"></param>
		/// <param name="supplierCode"></param>
		/// <returns></returns>
		public int GetSupplierID(SqlConnection connection, string supplierCode)
		{
			object objSupplierID;
			int supplierID = 0;
			using (var cmd = new SqlCommand())
			{
				cmd.Connection = connection;
				cmd.CommandText = supplierIDByCodeQuery;
				cmd.Parameters.AddRange(new[] {
						new SqlParameter("@SupplierCode", SqlDbType.NVarChar, 17, "SupplierCode")
					});

				cmd.Parameters["@SupplierCode"].Value = supplierCode;
				// Handles nulls the same way as the item lookup: both an unknown code and a NULL
				// ID give 0, so 0 means not found.
				objSupplierID = cmd.ExecuteScalar();
				if (Convert.IsDBNull(objSupplierID))
				{
					supplierID = 0;
				}
				else
				{
					supplierID = Convert.ToInt32(objSupplierID);
				}
			}
			return supplierID;
		}

		/// <summary>
		/// Gets the Supplier details based on the supplier name
		/// </summary>
		/// <param name="connection"></param>
		/// <param name="supplierName"></param>
		///<remarks>
		///Returns a datatable with all supplier reference with the supplier name
		///</remarks>
		///<returns></returns>
		public DataTable GetSupplierBasedOnName(SqlConnection connection, string supplierName)
		{
			DataTable dtSupplierData;
			using (var cmd = new SqlCommand())
			{
				cmd.Connection = connection;
				cmd.CommandText = supplierByNameQuery;
				cmd.Parameters.AddRange(new[] {
						new SqlParameter("@SupplierName", SqlDbType.NVarChar, 30, "SupplierName")
					});

				cmd.Parameters["@SupplierName"].Value = supplierName;
				//execute the command and pass the data to the datatable to hold
				dtSupplierData = new DataTable();
				SqlDataAdapter da = new SqlDataAdapter(cmd);
				// No match yields an empty table that still has the query's ID, Code and
				// SupplierName columns.
				da.Fill(dtSupplierData);
			}
			return dtSupplierData;
		}

		#endregion
		
		#region Task 1260
		public void UpdateDetailsForTask1260(DataSet ds, SqlConnection cn, SqlTransaction tr)
		{
			// The DataSet must hold at least two tables; only the one at index 1 is read.
			DataTable dtUpdateDetails = ds.Tables[1];
			using (var cmd = new SqlCommand())
			{
				cmd.Transaction = tr;
				cmd.Connection = cn;
				cmd.CommandText = updateItemSupplierQuery;
				// The parameters are created once and their values are overwritten for each row,
				// so one command serves the whole loop. The Original row version on @ID has no
				// effect, because values are assigned directly.
				cmd.Parameters.AddRange(new[] {
						new SqlParameter("@NewSupplierID", SqlDbType.Int, 4, "NewSupplierID"),
						new SqlParameter("@IsNewSupplier", SqlDbType.Bit, 1, "IsNewSupplier"),
						new SqlParameter("@NewIsSupplierPrimary", SqlDbType.Bit, 1, "NewIsSupplierPrimary"),
						new SqlParameter("@ID", SqlDbType.Int, 4, ParameterDirection.Input, false, 0, 0, "ID", DataRowVersion.Original, null)
					});

				foreach (DataRow dr in dtUpdateDetails.Rows)
				{
					// Rows with an empty, whitespace-only or DBNull NewSupplierName are skipped;
					// DBNull converts to an empty string.
					if (!string.IsNullOrWhiteSpace(dr["NewSupplierName"].ToString()))
					{
						// Codes are compared ignoring case, so "ab12" against "AB12" counts as
						// unchanged and sends no update.
						if (!dr["SupplierCode"].ToString().ToUpper().Equals(dr["NewSupplierCode"].ToString().ToUpper()))
						{
							cmd.Parameters["@ID"].Value = dr["ID"];
							cmd.Parameters["@NewSupplierID"].Value = dr["NewSupplierID"];
							cmd.Parameters["@IsNewSupplier"].Value = dr["IsNewSupplier"];
							cmd.Parameters["@NewIsSupplierPrimary"].Value = dr["NewIsSupplierPrimary"];
							// Nothing is committed here. A failure on any row leaves the rows
							// already sent to the caller's commit or rollback of tr. A DBNull flag
							// makes its "= 1" test false in SQL, so that branch is skipped.
							cmd.ExecuteNonQuery();
						}
					}
				}
			}
		}
		#endregion
		#region Task 5090

		public void UpdateDetailsForTask5090(DataSet ds, SqlConnection cn, SqlTransaction tr)
		{
			// Reads the same second table of the DataSet as the supplier update.
			DataTable dtUpdateDetails = ds.Tables[1];
			using (var cmd = new SqlCommand())
			{
				cmd.Transaction = tr;
				cmd.Connection = cn;
				cmd.CommandText = updateBarcodeFormatQuery;
				cmd.Parameters.AddRange(new[] {
						new SqlParameter("@NewBarcodeFormat", SqlDbType.Int, 4, "NewBarcodeFormat"),
						new SqlParameter("@ID", SqlDbType.Int, 4, ParameterDirection.Input, false, 0, 0, "ID", DataRowVersion.Original, null)
					});

				// Unlike the supplier update, every row is written with no filter. The format
				// value comes from the NewBarcodeFormatID column.
				foreach (DataRow dr in dtUpdateDetails.Rows)
				{
					cmd.Parameters["@ID"].Value = dr["ID"];
					cmd.Parameters["@NewBarcodeFormat"].Value = dr["NewBarcodeFormatID"];
					cmd.ExecuteNonQuery();
				}
			}
		}	

		#endregion

		#region Inherited Functions

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			// components is disposed only on an explicit Dispose call and only when it exists. The
			// base Component cleanup runs in both cases.
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		#endregion

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(doItemUpdatewzd));
			this.sqlSelCmdItem = new System.Data.SqlClient.SqlCommand();
			this.sqlConn = new System.Data.SqlClient.SqlConnection();
			this.pop_SqlConnection = new System.Data.SqlClient.SqlConnection();
            this.sqlcmdItemSelByQuickScan = new System.Data.SqlClient.SqlCommand();
			this.sqlcmdItemsSelByImportedFile = new System.Data.SqlClient.SqlCommand();
			this.sqlcmdSelectAdvAttribLayout = new System.Data.SqlClient.SqlCommand();
			this.sqlcmdUpdateAdvAttribLayout = new System.Data.SqlClient.SqlCommand();
			this.sqlcmdSelDistinctSubDescription1 = new System.Data.SqlClient.SqlCommand();
			this.sqlcmdSelDistinctSubDescription2 = new System.Data.SqlClient.SqlCommand();
			this.sqlcmdSelDistinctSubDescription3 = new System.Data.SqlClient.SqlCommand();
			this.sqlcmdUpdateItem = new System.Data.SqlClient.SqlCommand();
			this.sqlcmdUpdateSupplierList = new System.Data.SqlClient.SqlCommand();
			this.sqlcmdInsertFilter = new System.Data.SqlClient.SqlCommand();
			this.sqlcmdFilterSelByID = new System.Data.SqlClient.SqlCommand();
			this.sqlcmdSelAllFilter = new System.Data.SqlClient.SqlCommand();
			this.sqlcmdDelFilterByID = new System.Data.SqlClient.SqlCommand();
			this.sqlcmdInsertAdvAttribLayout = new System.Data.SqlClient.SqlCommand();
			this.sqlcmdInsertInventoryTransferLog = new System.Data.SqlClient.SqlCommand();
			this.sqlcmdUpdateItemTask110 = new System.Data.SqlClient.SqlCommand();
			// 
			// sqlSelCmdItem
			// 
			this.sqlSelCmdItem.CommandText = resources.GetString("sqlSelCmdItem.CommandText");
			this.sqlSelCmdItem.Connection = this.sqlConn;
			// 
			// sqlConn
			// 
			this.sqlConn.ConnectionString = "Data Source=dbhost.example\\SQL2008;Initial Catalog=SA2;Integrated Security=True";
			this.sqlConn.FireInfoMessageEventOnUserErrors = false;
			// 
			// pop_SqlConnection
			// 
			this.pop_SqlConnection.ConnectionString = "Data Source=.;Initial Catalog=st;Integrated Security=True";
			this.pop_SqlConnection.FireInfoMessageEventOnUserErrors = false;
			// 
			// sqlcmdItemSelByQuickScan
			// 
			this.sqlcmdItemSelByQuickScan.CommandText = resources.GetString("sqlcmdItemSelByQuickScan.CommandText");
			this.sqlcmdItemSelByQuickScan.Connection = this.sqlConn;
			this.sqlcmdItemSelByQuickScan.Parameters.AddRange(new System.Data.SqlClient.SqlParameter[] {
            new System.Data.SqlClient.SqlParameter("@ID", System.Data.SqlDbType.Int, 4, "ID")});
			// 
			// sqlcmdItemsSelByImportedFile
			// 
			this.sqlcmdItemsSelByImportedFile.CommandText = resources.GetString("sqlcmdItemsSelByImportedFile.CommandText");
			this.sqlcmdItemsSelByImportedFile.Connection = this.sqlConn;
			// 
			// sqlcmdSelectAdvAttribLayout
			// 
            this.sqlcmdSelectAdvAttribLayout.CommandText = "SELECT     ID, LayoutField\r\nFROM         POP_AdvItemUpdateLayout\r\nWHERE     (U" +
                "serID = @UserID)";
			this.sqlcmdSelectAdvAttribLayout.Connection = this.pop_SqlConnection;
			this.sqlcmdSelectAdvAttribLayout.Parameters.AddRange(new System.Data.SqlClient.SqlParameter[] {
            new System.Data.SqlClient.SqlParameter("@UserID", System.Data.SqlDbType.Int, 1024)});
			// 
			// sqlcmdUpdateAdvAttribLayout
			// 
			this.sqlcmdUpdateAdvAttribLayout.CommandText = "UPDATE    POP_AdvItemUpdateLayout\r\nSET              LayoutField = @LayoutField\r" +
                "\nWHERE     (UserID = @UserID)";
			this.sqlcmdUpdateAdvAttribLayout.Connection = this.pop_SqlConnection;
			this.sqlcmdUpdateAdvAttribLayout.Parameters.AddRange(new System.Data.SqlClient.SqlParameter[] {
            new System.Data.SqlClient.SqlParameter("@LayoutField", System.Data.SqlDbType.NText, 1073741823, "LayoutField"),
            new System.Data.SqlClient.SqlParameter("@UserID", System.Data.SqlDbType.Int, 1024, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "", System.Data.DataRowVersion.Original, null)});
			// 
			// sqlcmdSelDistinctSubDescription1
			// 
            this.sqlcmdSelDistinctSubDescription1.CommandText = "SELECT DISTINCT 0 AS ID, SubDescription1\r\nFROM         Item\r\nWHERE     (LEN(Su" +
                "bDescription1) > 0)";
			this.sqlcmdSelDistinctSubDescription1.Connection = this.pop_SqlConnection;
			// 
			// sqlcmdSelDistinctSubDescription2
			// 
            this.sqlcmdSelDistinctSubDescription2.CommandText = "SELECT DISTINCT 0 AS ID, SubDescription2\r\nFROM         Item\r\nWHERE     (LEN(S" +
                "ubDescription2) > 0)";
			this.sqlcmdSelDistinctSubDescription2.Connection = this.pop_SqlConnection;
			// 
			// sqlcmdSelDistinctSubDescription3
			// 
            this.sqlcmdSelDistinctSubDescription3.CommandText = "SELECT DISTINCT 0 AS ID, SubDescription3\r\nFROM         Item\r\nWHERE     (LEN(S" +
                "ubDescription3) > 0)";
			this.sqlcmdSelDistinctSubDescription3.Connection = this.pop_SqlConnection;
			// 
			// sqlcmdUpdateItem
			// 
			this.sqlcmdUpdateItem.CommandText = resources.GetString("sqlcmdUpdateItem.CommandText");
			this.sqlcmdUpdateItem.Connection = this.sqlConn;
			this.sqlcmdUpdateItem.Parameters.AddRange(new System.Data.SqlClient.SqlParameter[] {
            new System.Data.SqlClient.SqlParameter("@NewDescription", System.Data.SqlDbType.NVarChar, 30, "Description"),
            new System.Data.SqlClient.SqlParameter("@NewExtendedDescription", System.Data.SqlDbType.NVarChar, 255, "ExtendedDescription"),
            new System.Data.SqlClient.SqlParameter("@NewSubDescription1", System.Data.SqlDbType.NVarChar, 30, "SubDescription1"),
            new System.Data.SqlClient.SqlParameter("@NewSubDescription2", System.Data.SqlDbType.NVarChar, 30, "SubDescription2"),
            new System.Data.SqlClient.SqlParameter("@NewSubDescription3", System.Data.SqlDbType.NVarChar, 30, "SubDescription3"),
            new System.Data.SqlClient.SqlParameter("@NewPrice", System.Data.SqlDbType.Money, 8, "Price"),
            new System.Data.SqlClient.SqlParameter("@NewPriceA", System.Data.SqlDbType.Money, 8, "PriceA"),
            new System.Data.SqlClient.SqlParameter("@NewPriceB", System.Data.SqlDbType.Money, 8, "PriceB"),
            new System.Data.SqlClient.SqlParameter("@NewPriceC", System.Data.SqlDbType.Money, 8, "PriceC"),
            new System.Data.SqlClient.SqlParameter("@NewCost", System.Data.SqlDbType.Money, 8, "Cost"),
            new System.Data.SqlClient.SqlParameter("@NewReplacementCost", System.Data.SqlDbType.Money, 8, "ReplacementCost"),
            new System.Data.SqlClient.SqlParameter("@NewRestockLevel", System.Data.SqlDbType.Float, 8, "RestockLevel"),
            new System.Data.SqlClient.SqlParameter("@NewReorderPoint", System.Data.SqlDbType.Float, 8, "ReorderPoint"),
            new System.Data.SqlClient.SqlParameter("@NewMSRP", System.Data.SqlDbType.Money, 8, "MSRP"),
            new System.Data.SqlClient.SqlParameter("@NewPriceLowerBound", System.Data.SqlDbType.Money, 8, "PriceLowerBound"),
            new System.Data.SqlClient.SqlParameter("@NewPriceUpperBound", System.Data.SqlDbType.Money, 8, "PriceUpperBound"),
            new System.Data.SqlClient.SqlParameter("@NewBinLocation", System.Data.SqlDbType.NVarChar, 20, "BinLocation"),
            new System.Data.SqlClient.SqlParameter("@NewWeight", System.Data.SqlDbType.Float, 0, "Weight"),
            new System.Data.SqlClient.SqlParameter("@NewSalesType", System.Data.SqlDbType.Int, 4, "SaleType"),
            new System.Data.SqlClient.SqlParameter("@NewSalePrice", System.Data.SqlDbType.Money, 8, "SalePrice"),
            new System.Data.SqlClient.SqlParameter("@NewSaleStartDate", System.Data.SqlDbType.DateTime, 8, "SaleStartDate"),
            new System.Data.SqlClient.SqlParameter("@NewSaleEndDate", System.Data.SqlDbType.DateTime, 8, "SaleEndDate"),
            new System.Data.SqlClient.SqlParameter("@NewSaleScheduleID", System.Data.SqlDbType.Int, 4, "SaleScheduleID"),
            new System.Data.SqlClient.SqlParameter("@NewQuantity", System.Data.SqlDbType.Float, 8, "Quantity"),
            new System.Data.SqlClient.SqlParameter("@NewTaxID", System.Data.SqlDbType.Float, 8, "TaxID"),
            new System.Data.SqlClient.SqlParameter("@NewDepartmentID", System.Data.SqlDbType.Int, 4, "DepartmentID"),
            new System.Data.SqlClient.SqlParameter("@NewCategoryID", System.Data.SqlDbType.Int, 4, "CategoryID"),
            new System.Data.SqlClient.SqlParameter("@NewBuydownPrice", System.Data.SqlDbType.Money, 8, "BuydownPrice"),
            new System.Data.SqlClient.SqlParameter("@NewBuydownQuantity", System.Data.SqlDbType.Float, 8, "BuydownQuantity"),
            new System.Data.SqlClient.SqlParameter("@NewInactive", System.Data.SqlDbType.Bit, 1, "Inactive"),
            new System.Data.SqlClient.SqlParameter("@NewMayNotBePlacedOnPurchaseOrder", System.Data.SqlDbType.Bit, 1, "DoNotOrder"),
            new System.Data.SqlClient.SqlParameter("@NewAcceptFoodStampsForItems", System.Data.SqlDbType.Bit, 1, "FoodStampable"),
            new System.Data.SqlClient.SqlParameter("@NewItemIsNotDiscountableAtPOS", System.Data.SqlDbType.Bit, 1, "ItemNotDiscountable"),
            new System.Data.SqlClient.SqlParameter("@NewQuantityEntryAtPOSNotAllowed", System.Data.SqlDbType.Bit, 1, "QuantityEntryNotAllowed"),
            new System.Data.SqlClient.SqlParameter("@NewPriceMustBeEnteredAtPOS", System.Data.SqlDbType.Bit, 1, "PriceMustBeEntered"),
            new System.Data.SqlClient.SqlParameter("@NewItemIsTaxable", System.Data.SqlDbType.Bit, 1, "Taxable"),
            new System.Data.SqlClient.SqlParameter("@NewItemIsAvailableOnWebsite", System.Data.SqlDbType.Bit, 1, "WebItem"),
            new System.Data.SqlClient.SqlParameter("@NewQuantityDiscountID", System.Data.SqlDbType.Int, 4, "QuantityDiscountID"),
            new System.Data.SqlClient.SqlParameter("@NewBlockSalesType", System.Data.SqlDbType.Int, 4, "BlockSalesType"),
            new System.Data.SqlClient.SqlParameter("@NewBlockSalesReason", System.Data.SqlDbType.NVarChar, 30, "BlockSalesReason"),
            new System.Data.SqlClient.SqlParameter("@NewBlockSalesScheduleID", System.Data.SqlDbType.Int, 4, "BlockSalesScheduleID"),
            new System.Data.SqlClient.SqlParameter("@NewBlockSalesBeforeDate", System.Data.SqlDbType.DateTime, 8, "BlockSalesBeforeDate"),
            new System.Data.SqlClient.SqlParameter("@NewBlockSalesAfterDate", System.Data.SqlDbType.DateTime, 8, "BlockSalesAfterDate"),
            new System.Data.SqlClient.SqlParameter("@ID", System.Data.SqlDbType.Int, 4, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "ID", System.Data.DataRowVersion.Original, null)});
			// 
			// sqlcmdUpdateSupplierList
			// 
			this.sqlcmdUpdateSupplierList.CommandText = resources.GetString("sqlcmdUpdateSupplierList.CommandText");
			this.sqlcmdUpdateSupplierList.Connection = this.pop_SqlConnection;
			this.sqlcmdUpdateSupplierList.Parameters.AddRange(new System.Data.SqlClient.SqlParameter[] {
            new System.Data.SqlClient.SqlParameter("@NewMinimumOrder", System.Data.SqlDbType.Float, 8, "MinimumOrder"),
            new System.Data.SqlClient.SqlParameter("@NewReorderNumber", System.Data.SqlDbType.NVarChar, 25, "ReorderNumber"),
            new System.Data.SqlClient.SqlParameter("@NewMasterPackQuantity", System.Data.SqlDbType.Int, 4, "MasterPackQuantity"),
            new System.Data.SqlClient.SqlParameter("@NewSupplierCost", System.Data.SqlDbType.Money, 8, "Cost"),
            new System.Data.SqlClient.SqlParameter("@ItemID", System.Data.SqlDbType.Int, 4, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "", System.Data.DataRowVersion.Original, null),
            new System.Data.SqlClient.SqlParameter("@SupplierID", System.Data.SqlDbType.Int, 4, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "", System.Data.DataRowVersion.Original, null)});
			// 
			// sqlcmdInsertFilter
			// 
            this.sqlcmdInsertFilter.CommandText = "INSERT INTO POP_FilterDetails\r\n                      (FilterType, SelectedFilte" +
                "r, FilterName, SelectedAdvFilter)\r\nVALUES     (@FilterType,@SelectedFilter,@Fil" +
                "terName,@SelectedAdvFilter)";
			this.sqlcmdInsertFilter.Connection = this.pop_SqlConnection;
			this.sqlcmdInsertFilter.Parameters.AddRange(new System.Data.SqlClient.SqlParameter[] {
            new System.Data.SqlClient.SqlParameter("@FilterType", System.Data.SqlDbType.Int, 4, "FilterType"),
            new System.Data.SqlClient.SqlParameter("@SelectedFilter", System.Data.SqlDbType.NText, 1073741823, "SelectedFilter"),
            new System.Data.SqlClient.SqlParameter("@FilterName", System.Data.SqlDbType.NVarChar, 50, "FilterName"),
            new System.Data.SqlClient.SqlParameter("@SelectedAdvFilter", System.Data.SqlDbType.NText, 1073741823, "SelectedAdvFilter")});
			// 
			// sqlcmdFilterSelByID
			// 
            this.sqlcmdFilterSelByID.CommandText = "SELECT     ID, FilterType, SelectedFilter, FilterName, SelectedAdvFilter\r\nFROM " +
                "        POP_FilterDetails\r\nWHERE     (ID = @ID)";
			this.sqlcmdFilterSelByID.Connection = this.sqlConn;
			this.sqlcmdFilterSelByID.Parameters.AddRange(new System.Data.SqlClient.SqlParameter[] {
            new System.Data.SqlClient.SqlParameter("@ID", System.Data.SqlDbType.Int, 4, "ID")});
			// 
			// sqlcmdSelAllFilter
			// 
            this.sqlcmdSelAllFilter.CommandText = "SELECT     ID, FilterType, SelectedFilter, FilterName, SelectedAdvFilter, 0 AS \'S" +
                "elected\'\r\nFROM         POP_FilterDetails";
			this.sqlcmdSelAllFilter.Connection = this.sqlConn;
			// 
			// sqlcmdDelFilterByID
			// 
            this.sqlcmdDelFilterByID.CommandText = "DELETE FROM POP_FilterDetails\r\nWHERE     (ID = @ID)";
			this.sqlcmdDelFilterByID.Connection = this.pop_SqlConnection;
			this.sqlcmdDelFilterByID.Parameters.AddRange(new System.Data.SqlClient.SqlParameter[] {
            new System.Data.SqlClient.SqlParameter("@ID", System.Data.SqlDbType.Int, 4, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "ID", System.Data.DataRowVersion.Original, null)});
			// 
			// sqlcmdInsertAdvAttribLayout
			// 
            this.sqlcmdInsertAdvAttribLayout.CommandText = "INSERT INTO POP_AdvItemUpdateLayout\r\n                      (UserID, LayoutField" +
                ")\r\nVALUES     (@UserID,@LayoutField)";
			this.sqlcmdInsertAdvAttribLayout.Connection = this.pop_SqlConnection;
			this.sqlcmdInsertAdvAttribLayout.Parameters.AddRange(new System.Data.SqlClient.SqlParameter[] {
            new System.Data.SqlClient.SqlParameter("@UserID", System.Data.SqlDbType.Int, 1024, "UserID"),
            new System.Data.SqlClient.SqlParameter("@LayoutField", System.Data.SqlDbType.NText, 1073741823, "LayoutField")});
			// 
			// sqlcmdInsertInventoryTransferLog
			// 
			this.sqlcmdInsertInventoryTransferLog.CommandText = resources.GetString("sqlcmdInsertInventoryTransferLog.CommandText");
			this.sqlcmdInsertInventoryTransferLog.Parameters.AddRange(new System.Data.SqlClient.SqlParameter[] {
            new System.Data.SqlClient.SqlParameter("@ItemID", System.Data.SqlDbType.Int, 4, "ItemID"),
            new System.Data.SqlClient.SqlParameter("@DetailID", System.Data.SqlDbType.Int, 4, "DetailID"),
            new System.Data.SqlClient.SqlParameter("@Quantity", System.Data.SqlDbType.Float, 8, "Quantity"),
            new System.Data.SqlClient.SqlParameter("@StoreID", System.Data.SqlDbType.Int, 4, "StoreID"),
            new System.Data.SqlClient.SqlParameter("@CashierID", System.Data.SqlDbType.Int, 4, "CashierID"),
            new System.Data.SqlClient.SqlParameter("@Type", System.Data.SqlDbType.Int, 4, "Type"),
            new System.Data.SqlClient.SqlParameter("@Cost", System.Data.SqlDbType.Money, 8, "Cost"),
            new System.Data.SqlClient.SqlParameter("@ReasonCodeID", System.Data.SqlDbType.Int, 4, "ReasonCodeID"),
            new System.Data.SqlClient.SqlParameter("@ComputedQuantity", System.Data.SqlDbType.Float, 8, "ComputedQuantity")});
			// 
			// sqlcmdUpdateItemTask110
			// 
			this.sqlcmdUpdateItemTask110.CommandText = resources.GetString("sqlcmdUpdateItemTask110.CommandText");
			this.sqlcmdUpdateItemTask110.Connection = this.sqlConn;
			this.sqlcmdUpdateItemTask110.Parameters.AddRange(new System.Data.SqlClient.SqlParameter[] {
            new System.Data.SqlClient.SqlParameter("@NewPrice", System.Data.SqlDbType.Money, 8, "Price"),
            new System.Data.SqlClient.SqlParameter("@NewPriceA", System.Data.SqlDbType.Money, 8, "PriceA"),
            new System.Data.SqlClient.SqlParameter("@NewPriceB", System.Data.SqlDbType.Money, 8, "PriceB"),
            new System.Data.SqlClient.SqlParameter("@NewPriceC", System.Data.SqlDbType.Money, 8, "PriceC"),
            new System.Data.SqlClient.SqlParameter("@NewMSRP", System.Data.SqlDbType.Money, 8, "MSRP"),
            new System.Data.SqlClient.SqlParameter("@ID", System.Data.SqlDbType.Int, 4, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "ID", System.Data.DataRowVersion.Original, null)});

		}
	}
}
