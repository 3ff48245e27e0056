/*
 * Loads, saves and changes purchase receipt headers (POD_Receipt), their entry lines
 * (POD_ReceiptEntry) and serial numbers through SqlCommands built once in InitializeComponent and
 * kept in fields. Most command texts come from the resource file; the short ones are written
 * inline. Each public method attaches the caller's connection, and usually its transaction, to the
 * commands it needs, sets their parameters and runs them; most methods then detach them again. The
 * commands and their parameter values live on the instance, so calls that overlap on one instance
 * would overwrite each other's values. Row-level checks use DBTimeStamp or the old cost value, so
 * a row changed by someone else is left untouched.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Runtime.CompilerServices;
using MELDADEX.APP.Core.Shared.Contracts;
using MELDADEX.RMSPOP.DB;

namespace MELDADEX.POP.DB
{
	/// <summary>
	/// Summary description for doReceipt.
	/// </summary>
	[ToolboxItem(false)]
    public class doReceipt : Component
	{
		/// <summary>
		/// Default connection given to every command in InitializeComponent; each public method
		/// replaces it with the caller's connection before running a command.
		/// </summary>
		private SqlConnection sqlConnection;
		private SqlCommand sqlUiCmdReceipt;
		private SqlCommand sqlDelCmdReceipt;
		private SqlCommand sqlSelCmdReceipt;
		private SqlCommand sqlDelCmdReceipt1;
		private SqlCommand sqlUmCmdReceipt;
		private SqlCommand sqlUiCmdEntry;
		private SqlCommand sqlDelCmdEntry;
		private SqlCommand sqlUmCmdEntry;
		private SqlCommand sqlSelCmdEntry3;
		private SqlCommand sqlSelCmdEntry1;
		private SqlCommand sqlSelCmdMaxOrderNo;
		/// <summary>
		/// CopyOrderSerial replaces this field with a newly built command on each call, so the
		/// setup made in InitializeComponent is used only until the first copy.
		/// </summary>
		private SqlCommand sqlCopyOrderSerial;
		private SqlCommand sqlSelCmdSerial;
		private SqlCommand sqlGetToInvEntry;
		private SqlCommand sqlUpdateInvQty;
		private SqlCommand sqlUpdateInvCost;
		private SqlCommand sqlInsertReceipt;

        #region Construction, Destruction, Initialization

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

		/// <summary>
		/// Registers the component with the designer container before the commands are built.
		/// </summary>
		public doReceipt(System.ComponentModel.IContainer container)
		{
			///
			/// Required for Windows.Forms Class Composition Designer support
			///
			container.Add(this);
			InitializeComponent();
		}

		public doReceipt()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Only an explicit Dispose frees the container; the base class handles the rest in
			// both cases.
			if (disposing) {
				if (components != null) {
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
		    var resources = new System.ComponentModel.ComponentResourceManager(typeof(doReceipt));
			this.sqlUiCmdReceipt = new SqlCommand();
			this.sqlConnection = new SqlConnection();
			this.sqlSelCmdReceipt = new SqlCommand();
			this.sqlDelCmdReceipt = new SqlCommand();
			this.sqlDelCmdReceipt1 = new SqlCommand();
			this.sqlUmCmdReceipt = new SqlCommand();
			this.sqlUiCmdEntry = new SqlCommand();
			this.sqlDelCmdEntry = new SqlCommand();
			this.sqlUmCmdEntry = new SqlCommand();
			this.sqlSelCmdEntry3 = new SqlCommand();
			this.sqlSelCmdEntry1 = new SqlCommand();
			this.sqlSelCmdMaxOrderNo = new SqlCommand();
			this.sqlCopyOrderSerial = new SqlCommand();
			this.sqlSelCmdSerial = new SqlCommand();
			this.sqlGetToInvEntry = new SqlCommand();
			this.sqlUpdateInvQty = new SqlCommand();
			this.sqlUpdateInvCost = new SqlCommand();
			this.sqlInsertReceipt = new SqlCommand();
            // 
			// sqlUiCmdReceipt
			// 
			this.sqlUiCmdReceipt.CommandText = resources.GetString("sqlUiCmdReceipt.CommandText");
			this.sqlUiCmdReceipt.Connection = this.sqlConnection;
            this.sqlUiCmdReceipt.Parameters.AddRange(new SqlParameter[] {
            new SqlParameter("@StoreID", SqlDbType.Int, 4, "StoreID"),
            new SqlParameter("@DocType", SqlDbType.Int, 4, "DocType"),
            new SqlParameter("@DocOption", SqlDbType.Int, 4, "DocOption"),
            new SqlParameter("@Number", SqlDbType.NVarChar, 25, "Number"),
            new SqlParameter("@OrderID", SqlDbType.Int, 4, "OrderID"),
            new SqlParameter("@OrderNo", SqlDbType.Int, 4, "OrderNo"),
            new SqlParameter("@SupplierID", SqlDbType.Int, 4, "SupplierID"),
            new SqlParameter("@UserID", SqlDbType.Int, 4, "UserID"),
            new SqlParameter("@DatePosted", SqlDbType.DateTime, 8, "DatePosted"),
            new SqlParameter("@OrderDate", SqlDbType.DateTime, 8, "OrderDate"),
            new SqlParameter("@RequiredDate", SqlDbType.DateTime, 8, "RequiredDate"),
            new SqlParameter("@LocationType", SqlDbType.Int, 4, "LocationType"),
            new SqlParameter("@LocationID", SqlDbType.Int, 4, "LocationID"),
            new SqlParameter("@Reference", SqlDbType.NVarChar, 30, "Reference"),
            new SqlParameter("@AddrTo", SqlDbType.NVarChar, 255, "AddrTo"),
            new SqlParameter("@ShipTo", SqlDbType.NVarChar, 255, "ShipTo"),
            new SqlParameter("@PurchaserID", SqlDbType.Int, 4, "PurchaserID"),
            new SqlParameter("@Requisitioner", SqlDbType.NVarChar, 20, "Requisitioner"),
            new SqlParameter("@ShipViaID", SqlDbType.Int, 4, "ShipViaID"),
            new SqlParameter("@FOBPoint", SqlDbType.NVarChar, 20, "FOBPoint"),
            new SqlParameter("@Freight", SqlDbType.NVarChar, 20, "Freight"),
            new SqlParameter("@CurrencyID", SqlDbType.Int, 4, "CurrencyID"),
            new SqlParameter("@ExchangeRate", SqlDbType.Float, 8, "ExchangeRate"),
            new SqlParameter("@ExternalDocNo", SqlDbType.NVarChar, 20, "ExternalDocNo"),
            new SqlParameter("@SupplierDocNo", SqlDbType.NVarChar, 20, "SupplierDocNo"),
            new SqlParameter("@SupplierDelNo", SqlDbType.NVarChar, 20, "SupplierDelNo"),
            new SqlParameter("@SupplierDelDate", SqlDbType.DateTime, 8, "SupplierDelDate"),
            new SqlParameter("@PostingComment", SqlDbType.NVarChar, 255, "PostingComment"),
            new SqlParameter("@InvDiscValue", SqlDbType.Float, 8, "InvDiscValue"),
            new SqlParameter("@Status", SqlDbType.Int, 4, "Status"),
            new SqlParameter("@TotalAmount", SqlDbType.Money, 8, "TotalAmount"),
            new SqlParameter("@LinkID", SqlDbType.Int, 4, "LinkID")});
            // 
            // sqlConnection
			// 
			this.sqlConnection.ConnectionString = "Data Source=dbserver.example\\SQL2014;Initial Catalog=MELDADEX_TEST2;Integrated Security=True";
			this.sqlConnection.FireInfoMessageEventOnUserErrors = false;
			// 
			// sqlSelCmdReceipt
			// 
			this.sqlSelCmdReceipt.CommandText = resources.GetString("sqlSelCmdReceipt.CommandText");
			this.sqlSelCmdReceipt.Connection = this.sqlConnection;
			this.sqlSelCmdReceipt.Parameters.AddRange(new SqlParameter[] {
                                                                             new SqlParameter("@ID", SqlDbType.Int, 4, "ID")});
			// 
			// sqlDelCmdReceipt
			// 
			this.sqlDelCmdReceipt.CommandText = "DELETE FROM POD_Receipt WHERE (ID = @Original_ID) AND (DBTimeStamp = @Original_DBTimeStamp" +
				")";
			this.sqlDelCmdReceipt.Connection = this.sqlConnection;
            this.sqlDelCmdReceipt.Parameters.AddRange(new SqlParameter[] {
            new SqlParameter("@Original_ID", SqlDbType.Int, 4, ParameterDirection.Input,
                false, 0, 0, "ID", DataRowVersion.Original, null),
            new SqlParameter("@Original_DBTimeStamp", SqlDbType.VarBinary, 8,
                ParameterDirection.Input, false, 0, 0, "DBTimeStamp", DataRowVersion.Original, null)});
            // 
            // sqlDelCmdReceipt1
			// 
			this.sqlDelCmdReceipt1.CommandText = resources.GetString("sqlDelCmdReceipt.CommandText");
			this.sqlDelCmdReceipt1.Connection = this.sqlConnection;
			this.sqlDelCmdReceipt1.Parameters.AddRange(new SqlParameter[] {
                                                                              new SqlParameter("@ID", SqlDbType.Int, 4, ParameterDirection.Input, false, 0, 0, "ReceiptID", System.Data.DataRowVersion.Original, null)});
			// 
			// sqlUmCmdReceipt
			// 
			this.sqlUmCmdReceipt.CommandText = resources.GetString("sqlUmCmdReceipt.CommandText");
			this.sqlUmCmdReceipt.Connection = this.sqlConnection;
            this.sqlUmCmdReceipt.Parameters.AddRange(new SqlParameter[] {
            new SqlParameter("@StoreID", SqlDbType.Int, 4, "StoreID"),
            new SqlParameter("@DocType", SqlDbType.Int, 4, "DocType"),
            new SqlParameter("@DocOption", SqlDbType.Int, 4, "DocOption"),
            new SqlParameter("@Number", SqlDbType.NVarChar, 25, "Number"),
            new SqlParameter("@SupplierID", SqlDbType.Int, 4, "SupplierID"),
            new SqlParameter("@UserID", SqlDbType.Int, 4, "UserID"),
            new SqlParameter("@DatePosted", SqlDbType.DateTime, 8, "DatePosted"),
            new SqlParameter("@OrderDate", SqlDbType.DateTime, 8, "OrderDate"),
            new SqlParameter("@RequiredDate", SqlDbType.DateTime, 8, "RequiredDate"),
            new SqlParameter("@LocationType", SqlDbType.Int, 4, "LocationType"),
            new SqlParameter("@LocationID", SqlDbType.Int, 4, "LocationID"),
            new SqlParameter("@Reference", SqlDbType.NVarChar, 30, "Reference"),
            new SqlParameter("@AddrTo", SqlDbType.NVarChar, 255, "AddrTo"),
            new SqlParameter("@ShipTo", SqlDbType.NVarChar, 255, "ShipTo"),
            new SqlParameter("@PurchaserID", SqlDbType.Int, 4, "PurchaserID"),
            new SqlParameter("@Requisitioner", SqlDbType.NVarChar, 20, "Requisitioner"),
            new SqlParameter("@ShipViaID", SqlDbType.Int, 4, "ShipViaID"),
            new SqlParameter("@FOBPoint", SqlDbType.NVarChar, 20, "FOBPoint"),
            new SqlParameter("@Freight", SqlDbType.NVarChar, 20, "Freight"),
            new SqlParameter("@CurrencyID", SqlDbType.Int, 4, "CurrencyID"),
            new SqlParameter("@ExchangeRate", SqlDbType.Float, 8, "ExchangeRate"),
            new SqlParameter("@ExternalDocNo", SqlDbType.NVarChar, 20, "ExternalDocNo"),
            new SqlParameter("@SupplierDocNo", SqlDbType.NVarChar, 20, "SupplierDocNo"),
            new SqlParameter("@SupplierDelNo", SqlDbType.NVarChar, 20, "SupplierDelNo"),
            new SqlParameter("@SupplierDelDate", SqlDbType.DateTime, 8, "SupplierDelDate"),
            new SqlParameter("@PostingComment", SqlDbType.NVarChar, 255, "PostingComment"),
            new SqlParameter("@InvDiscValue", SqlDbType.Float, 8, "InvDiscValue"),
            new SqlParameter("@Status", SqlDbType.Int, 4, "Status"),
            new SqlParameter("@TotalAmount", SqlDbType.Money, 8, "TotalAmount"),
            new SqlParameter("@Original_ID", SqlDbType.Int, 4, ParameterDirection.Input,
                false, 0, 0, "ID", DataRowVersion.Original, null),
            new SqlParameter("@Original_DBTimeStamp", SqlDbType.VarBinary, 8,
                ParameterDirection.Input, false, 0, 0, "DBTimeStamp", DataRowVersion.Original, null),
            new SqlParameter("@ID", SqlDbType.Int, 4, "ID")});
            // 
            // sqlUiCmdEntry
			// 
			this.sqlUiCmdEntry.CommandText = resources.GetString("sqlUiCmdEntry.CommandText");
			this.sqlUiCmdEntry.Connection = this.sqlConnection;
            this.sqlUiCmdEntry.Parameters.AddRange(new SqlParameter[] {
            new SqlParameter("@StoreID", SqlDbType.Int, 4, "StoreID"),
            new SqlParameter("@ReceiptID", SqlDbType.Int, 4, "ReceiptID"),
            new SqlParameter("@LineNumber", SqlDbType.Int, 4, "LineNumber"),
            new SqlParameter("@EntryType", SqlDbType.Int, 4, "EntryType"),
            new SqlParameter("@EntryID", SqlDbType.Int, 4, "EntryID"),
            new SqlParameter("@OrderNumber", SqlDbType.NVarChar, 25, "OrderNumber"),
            new SqlParameter("@Description", SqlDbType.NVarChar, 50, "Description"),
            new SqlParameter("@UOMID", SqlDbType.Int, 4, "UOMID"),
            new SqlParameter("@Quantity", SqlDbType.Float, 8, "Quantity"),
            new SqlParameter("@QtyInvoiced", SqlDbType.Float, 8, "QtyInvoiced"),
            new SqlParameter("@QtyPerUOM", SqlDbType.Float, 8, "QtyPerUOM"),
            new SqlParameter("@UnitCost", SqlDbType.Money, 8, "UnitCost"),
            new SqlParameter("@LineDiscRate", SqlDbType.Float, 8, "LineDiscRate"),
            new SqlParameter("@OrderEntryID", SqlDbType.Int, 4, "OrderEntryID"),
            new SqlParameter("@InventoryOfflineID", SqlDbType.Int, 4, "InventoryOfflineID"),
            new SqlParameter("@Comment", SqlDbType.NVarChar, 255, "Comment"),
            new SqlParameter("@Correction", SqlDbType.Bit, 1, "Correction"),
            new SqlParameter("@UnitCostRMS", SqlDbType.Money, 8, "UnitCostRMS"),
            new SqlParameter("@ItemTaxID", SqlDbType.Int, 4, "ItemTaxID"),
            new SqlParameter("@UnitCostInv", SqlDbType.Money, 8, "UnitCostInv"),
            new SqlParameter("@BIDPrice", SqlDbType.Bit, 1, "BIDPrice"),
            new SqlParameter("@LinkID", SqlDbType.Int, 4, "LinkID")});
            // 
            // sqlDelCmdEntry
			// 
			this.sqlDelCmdEntry.CommandText = "DELETE FROM POD_ReceiptEntry WHERE (ID = @Original_ID)";
			this.sqlDelCmdEntry.Connection = this.sqlConnection;
            this.sqlDelCmdEntry.Parameters.AddRange(new SqlParameter[] {
            new SqlParameter("@Original_ID", SqlDbType.Int, 4, ParameterDirection.Input,
                false, 0, 0, "ID", DataRowVersion.Original, null)});
            // 
            // sqlUmCmdEntry
			// 
			this.sqlUmCmdEntry.CommandText = resources.GetString("sqlUmCmdEntry.CommandText");
			this.sqlUmCmdEntry.Connection = this.sqlConnection;
            this.sqlUmCmdEntry.Parameters.AddRange(new SqlParameter[] {
            new SqlParameter("@StoreID", SqlDbType.Int, 4, "StoreID"),
            new SqlParameter("@ReceiptID", SqlDbType.Int, 4, "ReceiptID"),
            new SqlParameter("@LineNumber", SqlDbType.Int, 4, "LineNumber"),
            new SqlParameter("@EntryType", SqlDbType.Int, 4, "EntryType"),
            new SqlParameter("@EntryID", SqlDbType.Int, 4, "EntryID"),
            new SqlParameter("@OrderNumber", SqlDbType.NVarChar, 25, "OrderNumber"),
            new SqlParameter("@Description", SqlDbType.NVarChar, 50, "Description"),
            new SqlParameter("@UOMID", SqlDbType.Int, 4, "UOMID"),
            new SqlParameter("@Quantity", SqlDbType.Float, 8, "Quantity"),
            new SqlParameter("@QtyInvoiced", SqlDbType.Float, 8, "QtyInvoiced"),
            new SqlParameter("@QtyPerUOM", SqlDbType.Float, 8, "QtyPerUOM"),
            new SqlParameter("@UnitCost", SqlDbType.Money, 8, "UnitCost"),
            new SqlParameter("@LineDiscRate", SqlDbType.Float, 8, "LineDiscRate"),
            new SqlParameter("@BIDPrice", SqlDbType.Bit, 1, "BIDPrice"),
            new SqlParameter("@OrderEntryID", SqlDbType.Int, 4, "OrderEntryID"),
            new SqlParameter("@InventoryOfflineID", SqlDbType.Int, 4, "InventoryOfflineID"),
            new SqlParameter("@Comment", SqlDbType.NVarChar, 255, "Comment"),
            new SqlParameter("@Correction", SqlDbType.Bit, 1, "Correction"),
            new SqlParameter("@UnitCostRMS", SqlDbType.Money, 8, "UnitCostRMS"),
            new SqlParameter("@ItemTaxID", SqlDbType.Int, 4, "ItemTaxID"),
            new SqlParameter("@UnitCostInv", SqlDbType.Money, 8, "UnitCostInv"),
            new SqlParameter("@Original_ID", SqlDbType.Int, 4, ParameterDirection.Input,
                false, 0, 0, "ID", DataRowVersion.Original, null)});
            // 
            // sqlSelCmdEntry3
			// 
			this.sqlSelCmdEntry3.CommandText = resources.GetString("sqlSelCmdEntry3.CommandText");
			this.sqlSelCmdEntry3.Connection = this.sqlConnection;
			this.sqlSelCmdEntry3.Parameters.AddRange(new SqlParameter[] {
                                                                            new SqlParameter("@ID", SqlDbType.Int, 4, "ReceiptID")});
			// 
			// sqlSelCmdEntry1
			// 
			this.sqlSelCmdEntry1.CommandText = resources.GetString("sqlSelCmdEntry1.CommandText");
			this.sqlSelCmdEntry1.Connection = this.sqlConnection;
			this.sqlSelCmdEntry1.Parameters.AddRange(new SqlParameter[] {
                                                                            new SqlParameter("@ID", SqlDbType.Int, 4, "ReceiptID")});
			// 
			// sqlSelCmdMaxOrderNo
			// 
			this.sqlSelCmdMaxOrderNo.CommandText = "SELECT MAX(OrderNo) AS OrderNo FROM POD_Receipt WHERE (OrderID = @ID)";
			this.sqlSelCmdMaxOrderNo.Connection = this.sqlConnection;
            this.sqlSelCmdMaxOrderNo.Parameters.AddRange(new SqlParameter[] {
            new SqlParameter("@ID", SqlDbType.Int, 4, "OrderID")});
            // 
            // sqlCopyOrderSerial
			// 
			this.sqlCopyOrderSerial.CommandText = resources.GetString("sqlCopyOrderSerial.CommandText");
			this.sqlCopyOrderSerial.Connection = this.sqlConnection;
            this.sqlCopyOrderSerial.Parameters.AddRange(new SqlParameter[] {
            new SqlParameter("@ReceiptID", SqlDbType.Int, 4, "ReceiptID"),
            new SqlParameter("@SerialID", SqlDbType.Int, 4, "SerialID"),
            new SqlParameter("@ID", SqlDbType.Int, 4, ParameterDirection.Input, false,
                0, 0, "ID", DataRowVersion.Original, null)});
            // 
            // sqlSelCmdSerial
			// 
			this.sqlSelCmdSerial.CommandText = resources.GetString("sqlSelCmdSerial.CommandText");
			this.sqlSelCmdSerial.Connection = this.sqlConnection;
			this.sqlSelCmdSerial.Parameters.AddRange(new SqlParameter[] {
                                                                            new SqlParameter("@ID", SqlDbType.Int, 4, "ReceiptID")});
			// 
			// sqlGetToInvEntry
			// 
			this.sqlGetToInvEntry.CommandText = resources.GetString("sqlGetToInvEntry.CommandText");
			this.sqlGetToInvEntry.Connection = this.sqlConnection;
			this.sqlGetToInvEntry.Parameters.AddRange(new SqlParameter[] {
																			 new SqlParameter("@ID", SqlDbType.Int, 4, "ID"),
																			 new SqlParameter("@InvoiceID", SqlDbType.Int, 4)});
			// 
			// sqlUpdateInvQty
			// 
			this.sqlUpdateInvQty.CommandText = "UPDATE POD_ReceiptEntry SET QtyInvoiced = QtyInvoiced + @QtyToInvoice WHERE (ID =" +
				" @ID) AND (DBTimeStamp = @TimeStamp); SELECT @@ROWCOUNT";
			this.sqlUpdateInvQty.Connection = this.sqlConnection;
            this.sqlUpdateInvQty.Parameters.AddRange(new SqlParameter[] {
            new SqlParameter("@QtyToInvoice", SqlDbType.Float, 8, "QtyInvoiced"),
            new SqlParameter("@ID", SqlDbType.Int, 4, ParameterDirection.Input, false,
                0, 0, "ID", DataRowVersion.Original, null),
            new SqlParameter("@TimeStamp", SqlDbType.VarBinary, 8,
                ParameterDirection.Input, false, 0, 0, "DBTimeStamp", DataRowVersion.Original, null)});
            // 
            // sqlUpdateInvCost
			// 
			this.sqlUpdateInvCost.CommandText = "UPDATE POD_ReceiptEntry SET UnitCostInv = @UnitCost WHERE (ID = @ID) AND (UnitCo" +
				"stInv = @UnitCostOld); SELECT @@ROWCOUNT";
			this.sqlUpdateInvCost.Connection = this.sqlConnection;
            this.sqlUpdateInvCost.Parameters.AddRange(new SqlParameter[] {
            new SqlParameter("@UnitCost", SqlDbType.Money, 8, "UnitCostInv"),
            new SqlParameter("@ID", SqlDbType.Int, 4, ParameterDirection.Input, false,
                0, 0, "ID", DataRowVersion.Original, null),
            new SqlParameter("@UnitCostOld", SqlDbType.Money, 8, ParameterDirection.Input,
                false, 0, 0, "UnitCostInv", DataRowVersion.Original, null)});
            // 
            // sqlInsertReceipt
			// 
			this.sqlInsertReceipt.CommandText = resources.GetString("cmdInserReceipt.CommandText");
			this.sqlInsertReceipt.Connection = this.sqlConnection;
			this.sqlInsertReceipt.Parameters.AddRange(new SqlParameter[] {
																			new SqlParameter("@StoreID", SqlDbType.Int, 4, "StoreID"),
																			new SqlParameter("@DocType", SqlDbType.Int, 4, "DocType"),
																			new SqlParameter("@DocOption", SqlDbType.Int, 4, "DocOption"),
																			new SqlParameter("@Number", SqlDbType.NVarChar, 25, "Number"),
																			new SqlParameter("@OrderID", SqlDbType.Int, 4, "OrderID"),
																			new SqlParameter("@OrderNo", SqlDbType.Int, 4, "OrderNo"),
																			new SqlParameter("@SupplierID", SqlDbType.Int, 4, "SupplierID"),
																			new SqlParameter("@UserID", SqlDbType.Int, 4, "UserID"),
																			new SqlParameter("@DatePosted", SqlDbType.DateTime, 8, "DatePosted"),
																			new SqlParameter("@OrderDate", SqlDbType.DateTime, 8, "OrderDate"),
																			new SqlParameter("@RequiredDate", SqlDbType.DateTime, 8, "RequiredDate"),
																			new SqlParameter("@LocationType", SqlDbType.Int, 4, "LocationType"),
																			new SqlParameter("@LocationID", SqlDbType.Int, 4, "LocationID"),
																			new SqlParameter("@Reference", SqlDbType.NVarChar, 30, "Reference"),
																			new SqlParameter("@AddrTo", SqlDbType.NVarChar, 255, "AddrTo"),
																			new SqlParameter("@ShipTo", SqlDbType.NVarChar, 255, "ShipTo"),
																			new SqlParameter("@PurchaserID", SqlDbType.Int, 4, "PurchaserID"),
																			new SqlParameter("@Requisitioner", SqlDbType.NVarChar, 20, "Requisitioner"),
																			new SqlParameter("@ShipViaID", SqlDbType.Int, 4, "ShipViaID"),
																			new SqlParameter("@FOBPoint", SqlDbType.NVarChar, 20, "FOBPoint"),
																			new SqlParameter("@Freight", SqlDbType.NVarChar, 20, "Freight"),
																			new SqlParameter("@CurrencyID", SqlDbType.Int, 4, "CurrencyID"),
																			new SqlParameter("@ExchangeRate", SqlDbType.Float, 8, "ExchangeRate"),
																			new SqlParameter("@ExternalDocNo", SqlDbType.NVarChar, 20, "ExternalDocNo"),
																			new SqlParameter("@SupplierDocNo", SqlDbType.NVarChar, 20, "SupplierDocNo"),
																			new SqlParameter("@SupplierDelNo", SqlDbType.NVarChar, 20, "SupplierDelNo"),
																			new SqlParameter("@SupplierDelDate", SqlDbType.DateTime, 8, "SupplierDelDate"),
																			new SqlParameter("@PostingComment", SqlDbType.NVarChar, 255, "PostingComment"),
																			new SqlParameter("@InvDiscValue", SqlDbType.Float, 8, "InvDiscValue"),
																			new SqlParameter("@Status", SqlDbType.Int, 4, "Status"),
																			new SqlParameter("@TotalAmount", SqlDbType.Money, 8, "TotalAmount")});
		}
        #endregion

        #endregion

        #region Public Methods
        /// <summary>
        /// Fills Receipt, ReceiptEntry and SerialEntry in the caller's DataSet for one receipt ID.
        /// Because MissingSchemaAction is Ignore, the DataSet must already define these tables, and
        /// result columns it does not define are dropped.
        /// </summary>
        public void Load(DataSet ds, int ID, SqlConnection cn)
		{
			this.sqlSelCmdReceipt.Parameters["@ID"].Value = ID; 
			this.sqlSelCmdReceipt.Connection = cn;
			this.sqlSelCmdEntry3.Parameters["@ID"].Value = ID; 
			this.sqlSelCmdEntry3.Connection = cn;
			this.sqlSelCmdEntry1.Parameters["@ID"].Value = ID; 
			this.sqlSelCmdEntry1.Connection = cn;
			this.sqlSelCmdSerial.Parameters["@ID"].Value = ID; 
			this.sqlSelCmdSerial.Connection = cn;
			using (var da = new SqlDataAdapter()) {
				da.MissingSchemaAction = MissingSchemaAction.Ignore;
				da.SelectCommand = this.sqlSelCmdReceipt;
				// Fill opens cn if it is closed and closes it again afterwards, so the caller may
				// pass either state.
				da.Fill(ds, "Receipt");
				da.SelectCommand = sqlSelCmdEntry1;
				da.Fill(ds, "ReceiptEntry");
				da.SelectCommand = sqlSelCmdEntry3;
				// Two selects feed ReceiptEntry, and this second fill adds to the rows of the
				// first. Where the table has a primary key, a row whose key is already present is
				// refreshed instead of added twice.
				da.Fill(ds, "ReceiptEntry");
				da.SelectCommand = sqlSelCmdSerial;
				// Constraint checking is switched off before the serial rows load and remains off
				// on the DataSet after Load returns.
				ds.EnforceConstraints = false;
				da.Fill(ds, "SerialEntry");
			}
			this.sqlSelCmdReceipt.Connection = null;
			this.sqlSelCmdEntry3.Connection = null;
			this.sqlSelCmdEntry1.Connection = null;
			this.sqlSelCmdSerial.Connection = null;
		}

		/// <summary>
		/// Saves all pending changes in the DataSet within tr, in three passes: deleted entries,
		/// then headers, then the remaining entries.
		/// </summary>
		public void Update(DataSet ds, SqlConnection cn, SqlTransaction tr)
		{
			this.sqlUiCmdReceipt.Connection = cn;
			this.sqlUiCmdReceipt.Transaction = tr;
			this.sqlUmCmdReceipt.Connection = cn;
			this.sqlUmCmdReceipt.Transaction = tr;
			this.sqlDelCmdReceipt.Connection = cn;
			this.sqlDelCmdReceipt.Transaction = tr;
			this.sqlUiCmdEntry.Connection = cn;
			this.sqlUiCmdEntry.Transaction = tr;
			this.sqlUmCmdEntry.Connection = cn;
			this.sqlUmCmdEntry.Transaction = tr;
			this.sqlDelCmdEntry.Connection = cn;
			this.sqlDelCmdEntry.Transaction = tr;
			using (var da = new SqlDataAdapter()) {
				da.MissingSchemaAction = MissingSchemaAction.Ignore;
				da.DeleteCommand = sqlDelCmdEntry;
				// The Deleted row-state filter passes only entry rows marked for deletion, so
				// these rows leave the database before their receipt header can be deleted in the
				// next pass.
				da.Update(ds.Tables["ReceiptEntry"].Select("", "", DataViewRowState.Deleted));
				da.InsertCommand = this.sqlUiCmdReceipt;
				
				da.UpdateCommand = this.sqlUmCmdReceipt;
				da.DeleteCommand = this.sqlDelCmdReceipt;
				
				// A header row that is deleted must still carry the ID and DBTimeStamp it was
				// loaded with. If another user changed it meanwhile, no row matches, and the
				// adapter raises DBConcurrencyException.
				da.Update(ds.Tables["Receipt"]);
				da.InsertCommand = this.sqlUiCmdEntry;
				da.UpdateCommand = this.sqlUmCmdEntry;
				da.DeleteCommand = sqlDelCmdEntry;
				
				// Entries are written after the headers, so a new receipt's row exists before its
				// entry rows are inserted. Deletions already succeeded in the first pass and were
				// accepted, so they are not sent again.
				da.Update(ds.Tables["ReceiptEntry"]);
			}

			this.sqlUiCmdReceipt.Connection = null;
			this.sqlUiCmdReceipt.Transaction = null;
			this.sqlUmCmdReceipt.Connection = null;
			this.sqlUmCmdReceipt.Transaction = null;
			this.sqlDelCmdReceipt.Connection = null;
			this.sqlDelCmdReceipt.Transaction = null;
			this.sqlUiCmdEntry.Connection = null;
			this.sqlUiCmdEntry.Transaction = null;
			this.sqlUmCmdEntry.Connection = null;
			this.sqlUmCmdEntry.Transaction = null;
			this.sqlDelCmdEntry.Connection = null;
			this.sqlDelCmdEntry.Transaction = null;
		}

		/// <summary>
		/// Runs the resource delete text for one receipt ID inside tr; cn must be the connection
		/// that tr belongs to.
		/// </summary>
		public void Delete(int ID, SqlConnection cn, SqlTransaction tr)
		{
			this.sqlDelCmdReceipt1.Parameters["@ID"].Value = ID; 
			this.sqlDelCmdReceipt1.Connection = cn;
			this.sqlDelCmdReceipt1.Transaction = tr;
			this.sqlDelCmdReceipt1.ExecuteNonQuery();
			this.sqlDelCmdReceipt1.Connection = null;
			this.sqlDelCmdReceipt1.Transaction = null;
		}

		public void CopyOrderSerial(int ID, int ReceiptID, int SerialID,
			SqlTransaction tr)
		{
            // Points one serial-number row at the receipt and serial given, and sets Source to 1.
            sqlCopyOrderSerial = new SqlCommand("UPDATE POD_SerialNumber SET Source = 1, ReceiptID = @ReceiptID,\r\n" +
"             SerialID = @SerialID FROM POD_SerialNumber\r\n" +
"             WHERE(POD_SerialNumber.ID = @ID) "); 
            sqlCopyOrderSerial.Parameters.Add(new SqlParameter( "@ID", ID)); 
            sqlCopyOrderSerial.Parameters.Add(new SqlParameter( "@ReceiptID", ReceiptID)); 
            sqlCopyOrderSerial.Parameters.Add(new SqlParameter( "@SerialID", SerialID)); 
            // Taking the connection from tr makes the command run on the same connection as its
            // transaction.
            sqlCopyOrderSerial.Connection = tr.Connection;
            sqlCopyOrderSerial.Transaction = tr;
            sqlCopyOrderSerial.ExecuteNonQuery();
            sqlCopyOrderSerial.Connection = null;
            sqlCopyOrderSerial.Transaction = null;
		}

		/// <summary>
		/// Returns MAX(OrderNo) over the receipts of order ID; with OrderNo values 1 and 2 it gives
		/// 2. When the order has no receipts it returns DBNull.Value, which callers must test
		/// before converting.
		/// </summary>
		public Object GetMaxOrderNo(int ID, SqlConnection cn, SqlTransaction tr)
		{
		    Object retval;
			sqlSelCmdMaxOrderNo.Parameters["@ID"].Value = ID;
			sqlSelCmdMaxOrderNo.Connection = cn;
			sqlSelCmdMaxOrderNo.Transaction = tr;

			retval = sqlSelCmdMaxOrderNo.ExecuteScalar();

			sqlSelCmdMaxOrderNo.Connection = null;
			sqlSelCmdMaxOrderNo.Transaction = null;
			return retval;
		}

		/// <summary>
		/// Same query as the overload above, run without a transaction.
		/// </summary>
		public Object GetMaxOrderNo(int ID, SqlConnection cn)
		{
            Object retval;
            sqlSelCmdMaxOrderNo.Parameters["@ID"].Value = ID;
			sqlSelCmdMaxOrderNo.Connection = cn;

			retval = sqlSelCmdMaxOrderNo.ExecuteScalar();

			sqlSelCmdMaxOrderNo.Connection = null;
			sqlSelCmdMaxOrderNo.Transaction = null;
			return retval;
		}

		/// <summary>
		/// Runs sqlGetToInvEntry once per receipt entry ID in list, using the same InvoiceID each
		/// time, and collects all results in a new DataSet.
		/// </summary>
		public DataSet GetToInvEntries(ArrayList list, int InvoiceID,
			SqlConnection cn)
		{
			var ds = new DataSet();
			sqlGetToInvEntry.Connection = cn;
			sqlGetToInvEntry.Parameters["@InvoiceID"].Value = InvoiceID;
			using (var da = new SqlDataAdapter()) {
				da.SelectCommand = sqlGetToInvEntry;
				// Each element of list must be a boxed int, or the loop cast throws. Fill without
				// a table name adds to the same default table on every pass, so IDs 10 and 11 give
				// one table holding the rows of both. An empty list gives a DataSet with no
				// tables.
				foreach (int receiptEntryID in list) {
                    sqlGetToInvEntry.Parameters["@ID"].Value = receiptEntryID;
					da.Fill(ds);
				}
			}

			sqlGetToInvEntry.Connection = null;
			return ds;
		}

		/// <summary>
		/// Adds QtyToInvoice to the entry's QtyInvoiced only while its DBTimeStamp still equals
		/// TimeStamp; for example, 3 plus 2 becomes 5. It returns false when the row was changed
		/// since it was read, or when no row has that ID.
		/// </summary>
		public bool SetInvoicedQty(int ID, double QtyToInvoice, Object TimeStamp, SqlTransaction tr)
		{
			bool retval;
			sqlUpdateInvQty.Connection = tr.Connection;
			sqlUpdateInvQty.Transaction = tr;
			sqlUpdateInvQty.Parameters["@ID"].Value = ID;
			sqlUpdateInvQty.Parameters["@QtyToInvoice"].Value = QtyToInvoice;
			sqlUpdateInvQty.Parameters["@TimeStamp"].Value = TimeStamp;
			// SELECT @@ROWCOUNT returns the number of rows the UPDATE changed, 0 or 1 here, which
			// is read back as the scalar.
			retval = Convert.ToInt32(sqlUpdateInvQty.ExecuteScalar()) != 0;
			sqlUpdateInvQty.Connection = null;
			sqlUpdateInvQty.Transaction = null;
			return retval;
		}

		/// <summary>
		/// Sets UnitCostInv to UnitCost only where the stored value still equals UnitCostOld, and
		/// returns false if no row matched.
		/// </summary>
		public bool SetInvoicedCost(int ID, decimal UnitCost, decimal UnitCostOld,
			SqlTransaction tr)
		{
			bool retval;
			sqlUpdateInvCost.Connection = tr.Connection;
			sqlUpdateInvCost.Transaction = tr;
			sqlUpdateInvCost.Parameters["@ID"].Value = ID;
			sqlUpdateInvCost.Parameters["@UnitCost"].Value = UnitCost;
			sqlUpdateInvCost.Parameters["@UnitCostOld"].Value = UnitCostOld;
			
			retval = Convert.ToInt32(sqlUpdateInvCost.ExecuteScalar()) != 0;
			sqlUpdateInvCost.Connection = null;
			sqlUpdateInvCost.Transaction = null;
			return retval;
		}

		/// <summary>
		/// Closes receipt ID once every one of its entries is fully invoiced. For example, entries
		/// with Quantity/QtyInvoiced of 5/5 and 4/2 give a count of 1, so the receipt stays open.
		/// </summary>
		public void TestReceiptStatus(int ID, SqlTransaction tr)
		{
			int QtyOpen;
			QtyOpen = Convert.ToInt32(SqlHelper.ExecuteScalar(tr,
				CommandType.Text,
				"SELECT COUNT(*) AS QtyOpen FROM POD_ReceiptEntry WHERE (ReceiptID = @ID) AND (Quantity <> QtyInvoiced)",
				new SqlParameter("@ID", ID)
				));
			// A receipt with no entries also counts 0 and is closed.
			if (QtyOpen == 0) {
				SetReceiptStatus(ID, ReceiptStatus.Closed, tr);
			}
		}

		/// <summary>
		/// Writes the enum's integer value to the Status column of receipt ID inside tr.
		/// </summary>
		public void SetReceiptStatus(int ID, ReceiptStatus Status, SqlTransaction tr)
		{
			SqlHelper.ExecuteNonQuery(tr,
				CommandType.Text,
				"UPDATE POD_Receipt SET Status = @Status WHERE (ID = @ID)",
				new SqlParameter("@ID", ID),
				new SqlParameter("@Status", (int)Status)
				);
		}

		/// <summary>
		/// Inserts one header from hValues, whose keys are the parameter names. Number and OrderNo
		/// come from the arguments instead, and an absent key returns null from the Hashtable. The
		/// scalar the command returns is converted to int and returned.
		/// </summary>
		public int InsertReceipt(SqlConnection cn, Hashtable hValues, int iOrderNo, string strNumber)
		{
			this.sqlInsertReceipt.Connection = cn;
			this.sqlInsertReceipt.Parameters["@StoreID"].Value = hValues["@StoreID"];
			this.sqlInsertReceipt.Parameters["@DocType"].Value = hValues["@DocType"];
			this.sqlInsertReceipt.Parameters["@DocOption"].Value = hValues["@DocOption"];
			this.sqlInsertReceipt.Parameters["@Number"].Value = strNumber;
			this.sqlInsertReceipt.Parameters["@Status"].Value = hValues["@Status"];
			this.sqlInsertReceipt.Parameters["@OrderID"].Value = hValues["@OrderID"];
			this.sqlInsertReceipt.Parameters["@OrderNo"].Value = iOrderNo;
			this.sqlInsertReceipt.Parameters["@SupplierID"].Value = hValues["@SupplierID"];
			// UserID is not read from hValues and is always stored as 0.
			this.sqlInsertReceipt.Parameters["@UserID"].Value = 0;
			this.sqlInsertReceipt.Parameters["@DatePosted"].Value = hValues["@DatePosted"];
			this.sqlInsertReceipt.Parameters["@OrderDate"].Value = hValues["@OrderDate"];
			this.sqlInsertReceipt.Parameters["@RequiredDate"].Value = hValues["@RequiredDate"];
			this.sqlInsertReceipt.Parameters["@LocationType"].Value = hValues["@LocationType"];
			this.sqlInsertReceipt.Parameters["@LocationID"].Value = hValues["@LocationID"];
			this.sqlInsertReceipt.Parameters["@Reference"].Value = hValues["@Reference"];
			this.sqlInsertReceipt.Parameters["@AddrTo"].Value = hValues["@AddrTo"];
			this.sqlInsertReceipt.Parameters["@ShipTo"].Value = hValues["@ShipTo"];
			this.sqlInsertReceipt.Parameters["@PurchaserID"].Value = hValues["@PurchaserID"];
			this.sqlInsertReceipt.Parameters["@Requisitioner"].Value = hValues["@Requisitioner"];
			this.sqlInsertReceipt.Parameters["@ShipViaID"].Value = hValues["@ShipViaID"];
			this.sqlInsertReceipt.Parameters["@FOBPoint"].Value = hValues["@FOBPoint"];
			this.sqlInsertReceipt.Parameters["@Freight"].Value = hValues["@Freight"];
			this.sqlInsertReceipt.Parameters["@CurrencyID"].Value = hValues["@CurrencyID"];
			this.sqlInsertReceipt.Parameters["@ExchangeRate"].Value = hValues["@ExchangeRate"];
			this.sqlInsertReceipt.Parameters["@InvDiscValue"].Value = hValues["@InvDiscValue"];
			this.sqlInsertReceipt.Parameters["@ExternalDocNo"].Value = hValues["@ExternalDocNo"];
			this.sqlInsertReceipt.Parameters["@SupplierDocNo"].Value = hValues["@SupplierDocNo"];
			this.sqlInsertReceipt.Parameters["@SupplierDelNo"].Value = hValues["@SupplierDelNo"];
			this.sqlInsertReceipt.Parameters["@SupplierDelDate"].Value = hValues["@SupplierDelDate"];
			this.sqlInsertReceipt.Parameters["@PostingComment"].Value = hValues["@PostingComment"];
			this.sqlInsertReceipt.Parameters["@TotalAmount"].Value = hValues["@TotalAmount"];

			return Convert.ToInt32(this.sqlInsertReceipt.ExecuteScalar());
		}

		/// <summary>
		/// Inserts one entry line for receipt intReceiptID, taking the quantity from dblQuantity
		/// and every other value from hValues under its parameter name.
		/// </summary>
		public void InsertReceiptEntry(SqlConnection cn, Hashtable hValues,
			int intReceiptID, double dblQuantity)
		{
			sqlUiCmdEntry.Connection = cn;
			sqlUiCmdEntry.Parameters["@StoreID"].Value = hValues["@StoreID"];
			sqlUiCmdEntry.Parameters["@ReceiptID"].Value = intReceiptID;
			sqlUiCmdEntry.Parameters["@LineNumber"].Value = hValues["@LineNumber"];
			sqlUiCmdEntry.Parameters["@EntryType"].Value = hValues["@EntryType"];
			sqlUiCmdEntry.Parameters["@EntryID"].Value = hValues["@EntryID"];
			sqlUiCmdEntry.Parameters["@OrderNumber"].Value = hValues["@OrderNumber"];
			sqlUiCmdEntry.Parameters["@Description"].Value = hValues["@Description"];
			sqlUiCmdEntry.Parameters["@UOMID"].Value = hValues["@UOMID"];
			sqlUiCmdEntry.Parameters["@Quantity"].Value = dblQuantity;
			sqlUiCmdEntry.Parameters["@QtyInvoiced"].Value = hValues["@QtyInvoiced"];
			sqlUiCmdEntry.Parameters["@QtyPerUOM"].Value = hValues["@QtyPerUOM"];
			sqlUiCmdEntry.Parameters["@UnitCost"].Value = hValues["@UnitCost"];
			sqlUiCmdEntry.Parameters["@LineDiscRate"].Value = hValues["@LineDiscRate"];
			sqlUiCmdEntry.Parameters["@OrderEntryID"].Value = hValues["@OrderEntryID"];
			sqlUiCmdEntry.Parameters["@InventoryOfflineID"].Value = hValues["@InventoryOfflineID"];
			sqlUiCmdEntry.Parameters["@Comment"].Value = hValues["@Comment"];
			// Correction is always 0 for entries written here, whatever hValues holds.
			sqlUiCmdEntry.Parameters["@Correction"].Value = 0;
			sqlUiCmdEntry.Parameters["@UnitCostRMS"].Value = hValues["@UnitCostRMS"];
			sqlUiCmdEntry.Parameters["@ItemTaxID"].Value = hValues["@ItemTaxID"];
			sqlUiCmdEntry.Parameters["@UnitCostInv"].Value = hValues["@UnitCostInv"];
			sqlUiCmdEntry.Parameters["@BIDPrice"].Value = hValues["@BIDPrice"];
			sqlUiCmdEntry.Parameters["@LinkID"].Value = hValues["@LinkID"];

			sqlUiCmdEntry.ExecuteNonQuery();
		}
        #endregion
    }
}
