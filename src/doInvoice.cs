/*
 * Loads, saves and deletes one invoice together with its entry and tax rows, using prebuilt
 * SqlCommand objects whose SQL partly comes from embedded resources. Each public method first
 * attaches the caller's connection, and a transaction where one is passed, to the commands it
 * needs. It then runs them directly or through a SqlDataAdapter and detaches them again. Every
 * call on an instance shares these command fields. Load fills the "Invoice", "InvoiceEntry" and
 * "TaxEntry" tables of a DataSet, and Update writes the same tables back in a fixed order. The
 * constructors clear the LastUpdated source columns so that Update can stamp every row with its
 * own time.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;

namespace MELDADEX.POP.DB
{
	/// <summary>
	/// Summary description for doInvoice.
	/// </summary>
	[ToolboxItem(false)]
	public class doInvoice : System.ComponentModel.Component
	{
		private System.Data.SqlClient.SqlConnection sqlConnection1;
		private System.Data.SqlClient.SqlCommand sqlUmCmdInvoice;
		private System.Data.SqlClient.SqlCommand sqlUiCmdInvoice;
		private System.Data.SqlClient.SqlCommand sqlDelCmdInvoice;
		private System.Data.SqlClient.SqlCommand sqlUmCmdEntry;
		private System.Data.SqlClient.SqlCommand sqlUiCmdEntry;
		private System.Data.SqlClient.SqlCommand sqlDelCmdEntry;
		private System.Data.SqlClient.SqlCommand sqlDelCmdAllInvoice;
		private System.Data.SqlClient.SqlCommand sqlSelCmdInvoice;
		private System.Data.SqlClient.SqlCommand sqlSelCmdEntry1;
		private System.Data.SqlClient.SqlCommand sqlSelCmdEntry2;
		private System.Data.SqlClient.SqlCommand sqlSelCmdEntry3;
		private System.Data.SqlClient.SqlCommand sqlGetInvoiceID;
		private System.Data.SqlClient.SqlCommand sqlUiCmdTax;
		private System.Data.SqlClient.SqlCommand sqlUmCmdTax;
		private System.Data.SqlClient.SqlCommand sqlDelCmdTax;
		private System.Data.SqlClient.SqlCommand sqlSelCmdTax1;
		private System.Data.SqlClient.SqlCommand sqlGetToInvEntry;
		private System.Data.SqlClient.SqlConnection sqlConnection2;
		private System.ComponentModel.Container components = null;
		
		public doInvoice(System.ComponentModel.IContainer container)
		{
			///
			/// Required for Windows.Forms Class Composition Designer support
			///
			container.Add(this);
			InitializeComponent();
			// This must follow InitializeComponent, because it reads parameters that are created
			// there.
			ClearLastUpdatedSourceColumns();
		}

	
		public doInvoice()
		{
			InitializeComponent();
			ClearLastUpdatedSourceColumns();
		}

        protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent() 
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(doInvoice));
			this.sqlConnection1 = new System.Data.SqlClient.SqlConnection();
			this.sqlUmCmdInvoice = new System.Data.SqlClient.SqlCommand();
			this.sqlConnection2 = new System.Data.SqlClient.SqlConnection();
			this.sqlUiCmdInvoice = new System.Data.SqlClient.SqlCommand();
			this.sqlDelCmdInvoice = new System.Data.SqlClient.SqlCommand();
			this.sqlUmCmdEntry = new System.Data.SqlClient.SqlCommand();
			this.sqlUiCmdEntry = new System.Data.SqlClient.SqlCommand();
			this.sqlDelCmdEntry = new System.Data.SqlClient.SqlCommand();
			this.sqlDelCmdAllInvoice = new System.Data.SqlClient.SqlCommand();
			this.sqlSelCmdInvoice = new System.Data.SqlClient.SqlCommand();
			this.sqlSelCmdEntry1 = new System.Data.SqlClient.SqlCommand();
			this.sqlSelCmdEntry2 = new System.Data.SqlClient.SqlCommand();
			this.sqlSelCmdEntry3 = new System.Data.SqlClient.SqlCommand();
			this.sqlGetInvoiceID = new System.Data.SqlClient.SqlCommand();
			this.sqlUiCmdTax = new System.Data.SqlClient.SqlCommand();
			this.sqlUmCmdTax = new System.Data.SqlClient.SqlCommand();
			this.sqlDelCmdTax = new System.Data.SqlClient.SqlCommand();
			this.sqlSelCmdTax1 = new System.Data.SqlClient.SqlCommand();
			this.sqlGetToInvEntry = new System.Data.SqlClient.SqlCommand();
			// 
			// sqlConnection1
			// 
			this.sqlConnection1.ConnectionString = "workstation id=DEV01;packet size=4096;data source=DEV01;initial catalog=aaaaa;integrated security=True";
			this.sqlConnection1.FireInfoMessageEventOnUserErrors = false;
			// 
			// sqlUmCmdInvoice
			// 
			this.sqlUmCmdInvoice.CommandText = resources.GetString("sqlUmCmdInvoice.CommandText");
			this.sqlUmCmdInvoice.Connection = this.sqlConnection2;
			this.sqlUmCmdInvoice.Parameters.AddRange(new System.Data.SqlClient.SqlParameter[] {
																					 new System.Data.SqlClient.SqlParameter("@LastUpdated", System.Data.SqlDbType.DateTime, 8, "LastUpdated"),
																					 new System.Data.SqlClient.SqlParameter("@DocType", System.Data.SqlDbType.Int, 4, "DocType"),
																					 new System.Data.SqlClient.SqlParameter("@DocOption", System.Data.SqlDbType.Int, 4, "DocOption"),
																					 new System.Data.SqlClient.SqlParameter("@Number", System.Data.SqlDbType.NVarChar, 200, "Number"),
																					 new System.Data.SqlClient.SqlParameter("@Status", System.Data.SqlDbType.Int, 4, "Status"),
																					 new System.Data.SqlClient.SqlParameter("@OrderID", System.Data.SqlDbType.Int, 4, "OrderID"),
																					 new System.Data.SqlClient.SqlParameter("@OrderNo", System.Data.SqlDbType.Int, 4, "OrderNo"),
																					 new System.Data.SqlClient.SqlParameter("@SupplierID", System.Data.SqlDbType.Int, 4, "SupplierID"),
																					 new System.Data.SqlClient.SqlParameter("@SupplierTaxID", System.Data.SqlDbType.Int, 4, "SupplierTaxID"),
																					 new System.Data.SqlClient.SqlParameter("@UserID", System.Data.SqlDbType.Int, 4, "UserID"),
																					 new System.Data.SqlClient.SqlParameter("@DateCreated", System.Data.SqlDbType.DateTime, 8, "DateCreated"),
																					 new System.Data.SqlClient.SqlParameter("@DatePosted", System.Data.SqlDbType.DateTime, 8, "DatePosted"),
																					 new System.Data.SqlClient.SqlParameter("@Reference", System.Data.SqlDbType.NVarChar, 30, "Reference"),
																					 new System.Data.SqlClient.SqlParameter("@AddrTo", System.Data.SqlDbType.NVarChar, 255, "AddrTo"),
																					 new System.Data.SqlClient.SqlParameter("@ShipTo", System.Data.SqlDbType.NVarChar, 255, "ShipTo"),
																					 new System.Data.SqlClient.SqlParameter("@PurchaserID", System.Data.SqlDbType.Int, 4, "PurchaserID"),
																					 new System.Data.SqlClient.SqlParameter("@PayTermID", System.Data.SqlDbType.Int, 4, "PayTermID"),
																					 new System.Data.SqlClient.SqlParameter("@CurrencyID", System.Data.SqlDbType.Int, 4, "CurrencyID"),
																					 new System.Data.SqlClient.SqlParameter("@ExchangeRate", System.Data.SqlDbType.Float, 8, "ExchangeRate"),
																					 new System.Data.SqlClient.SqlParameter("@InvDiscMode", System.Data.SqlDbType.Int, 4, "InvDiscMode"),
																					 new System.Data.SqlClient.SqlParameter("@InvDiscValue", System.Data.SqlDbType.Float, 8, "InvDiscValue"),
																					 new System.Data.SqlClient.SqlParameter("@ExternalDocNo", System.Data.SqlDbType.NVarChar, 20, "ExternalDocNo"),
																					 new System.Data.SqlClient.SqlParameter("@SupplierInvNo", System.Data.SqlDbType.NVarChar, 20, "SupplierInvNo"),
																					 new System.Data.SqlClient.SqlParameter("@SupplierInvDate", System.Data.SqlDbType.DateTime, 8, "SupplierInvDate"),
																					 new System.Data.SqlClient.SqlParameter("@SupplierInvAmt", System.Data.SqlDbType.Money, 8, "SupplierInvAmt"),
																					 new System.Data.SqlClient.SqlParameter("@Comment", System.Data.SqlDbType.NVarChar, 255, "Comment"),
																					 new System.Data.SqlClient.SqlParameter("@TotalAmount", System.Data.SqlDbType.Money, 8, "TotalAmount"),
																					 new System.Data.SqlClient.SqlParameter("@TotalTax", System.Data.SqlDbType.Money, 8, "TotalTax"),
																					 new System.Data.SqlClient.SqlParameter("@Original_ID", System.Data.SqlDbType.Int, 4, System.Data.ParameterDirection.Input, false, ((System.Byte)(0)), ((System.Byte)(0)), "ID", System.Data.DataRowVersion.Original, null),
																					 new System.Data.SqlClient.SqlParameter("@Original_LastUpdated", System.Data.SqlDbType.DateTime, 8, System.Data.ParameterDirection.Input, false, ((System.Byte)(0)), ((System.Byte)(0)), "LastUpdated", System.Data.DataRowVersion.Original, null),
																					 new System.Data.SqlClient.SqlParameter("@ID", System.Data.SqlDbType.Int, 4, System.Data.ParameterDirection.Input, false, ((System.Byte)(0)), ((System.Byte)(0)), "ID", System.Data.DataRowVersion.Original, null)																					 
																				 });
			// 
			// sqlConnection2
			// 
			this.sqlConnection2.ConnectionString = "Data Source=dbhost.example;Initial Catalog=ss;Integrated Security=True";
			this.sqlConnection2.FireInfoMessageEventOnUserErrors = false;
			// 
			// sqlUiCmdInvoice
			// 
			this.sqlUiCmdInvoice.CommandText = resources.GetString("sqlUiCmdInvoice.CommandText");
			this.sqlUiCmdInvoice.Connection = this.sqlConnection2;
			this.sqlUiCmdInvoice.Parameters.AddRange(new System.Data.SqlClient.SqlParameter[] {
																					 new System.Data.SqlClient.SqlParameter("@LastUpdated", System.Data.SqlDbType.DateTime, 8, "LastUpdated"),
																					 new System.Data.SqlClient.SqlParameter("@DocType", System.Data.SqlDbType.Int, 4, "DocType"),
																					 new System.Data.SqlClient.SqlParameter("@DocOption", System.Data.SqlDbType.Int, 4, "DocOption"),
																					 new System.Data.SqlClient.SqlParameter("@Number", System.Data.SqlDbType.NVarChar, 200, "Number"),
																					 new System.Data.SqlClient.SqlParameter("@Status", System.Data.SqlDbType.Int, 4, "Status"),
																					 new System.Data.SqlClient.SqlParameter("@OrderID", System.Data.SqlDbType.Int, 4, "OrderID"),
																					 new System.Data.SqlClient.SqlParameter("@OrderNo", System.Data.SqlDbType.Int, 4, "OrderNo"),
																					 new System.Data.SqlClient.SqlParameter("@SupplierID", System.Data.SqlDbType.Int, 4, "SupplierID"),
																					 new System.Data.SqlClient.SqlParameter("@SupplierTaxID", System.Data.SqlDbType.Int, 4, "SupplierTaxID"),
																					 new System.Data.SqlClient.SqlParameter("@UserID", System.Data.SqlDbType.Int, 4, "UserID"),
																					 new System.Data.SqlClient.SqlParameter("@DateCreated", System.Data.SqlDbType.DateTime, 8, "DateCreated"),
																					 new System.Data.SqlClient.SqlParameter("@DatePosted", System.Data.SqlDbType.DateTime, 8, "DatePosted"),
																					 new System.Data.SqlClient.SqlParameter("@Reference", System.Data.SqlDbType.NVarChar, 30, "Reference"),
																					 new System.Data.SqlClient.SqlParameter("@AddrTo", System.Data.SqlDbType.NVarChar, 255, "AddrTo"),
																					 new System.Data.SqlClient.SqlParameter("@ShipTo", System.Data.SqlDbType.NVarChar, 255, "ShipTo"),
																					 new System.Data.SqlClient.SqlParameter("@PurchaserID", System.Data.SqlDbType.Int, 4, "PurchaserID"),
																					 new System.Data.SqlClient.SqlParameter("@PayTermID", System.Data.SqlDbType.Int, 4, "PayTermID"),
																					 new System.Data.SqlClient.SqlParameter("@CurrencyID", System.Data.SqlDbType.Int, 4, "CurrencyID"),
																					 new System.Data.SqlClient.SqlParameter("@ExchangeRate", System.Data.SqlDbType.Float, 8, "ExchangeRate"),
																					 new System.Data.SqlClient.SqlParameter("@InvDiscMode", System.Data.SqlDbType.Int, 4, "InvDiscMode"),
																					 new System.Data.SqlClient.SqlParameter("@InvDiscValue", System.Data.SqlDbType.Float, 8, "InvDiscValue"),
																					 new System.Data.SqlClient.SqlParameter("@ExternalDocNo", System.Data.SqlDbType.NVarChar, 20, "ExternalDocNo"),
																					 new System.Data.SqlClient.SqlParameter("@SupplierInvNo", System.Data.SqlDbType.NVarChar, 20, "SupplierInvNo"),
																					 new System.Data.SqlClient.SqlParameter("@SupplierInvDate", System.Data.SqlDbType.DateTime, 8, "SupplierInvDate"),
																					 new System.Data.SqlClient.SqlParameter("@SupplierInvAmt", System.Data.SqlDbType.Money, 8, "SupplierInvAmt"),
																					 new System.Data.SqlClient.SqlParameter("@Comment", System.Data.SqlDbType.NVarChar, 255, "Comment"),
																					 new System.Data.SqlClient.SqlParameter("@TotalAmount", System.Data.SqlDbType.Money, 8, "TotalAmount"),
																					new System.Data.SqlClient.SqlParameter("@TotalTax", System.Data.SqlDbType.Money, 8, "TotalTax"),
																					new System.Data.SqlClient.SqlParameter("@StoreID", System.Data.SqlDbType.Int, 0, "StoreID")
																				 });
			// 
			// sqlDelCmdInvoice
			// 
			this.sqlDelCmdInvoice.CommandText = "DELETE FROM POD_Invoice WHERE (ID = @Original_ID) AND (LastUpdated = @Original_La" +
				"stUpdated)";
			this.sqlDelCmdInvoice.Connection = this.sqlConnection2;
			this.sqlDelCmdInvoice.Parameters.AddRange(new System.Data.SqlClient.SqlParameter[] {
																					new System.Data.SqlClient.SqlParameter("@Original_ID", System.Data.SqlDbType.Int, 4, System.Data.ParameterDirection.Input, false, ((System.Byte)(0)), ((System.Byte)(0)), "ID", System.Data.DataRowVersion.Original, null),
																					new System.Data.SqlClient.SqlParameter("@Original_LastUpdated", System.Data.SqlDbType.DateTime, 8, System.Data.ParameterDirection.Input, false, ((System.Byte)(0)), ((System.Byte)(0)), "LastUpdated", System.Data.DataRowVersion.Original, null)
																				});
			// 
			// sqlUmCmdEntry
			// 
			this.sqlUmCmdEntry.CommandText = resources.GetString("sqlUmCmdEntry.CommandText");
			this.sqlUmCmdEntry.Connection = this.sqlConnection2;
			this.sqlUmCmdEntry.Parameters.AddRange(new System.Data.SqlClient.SqlParameter[] {
																					new System.Data.SqlClient.SqlParameter("@LastUpdated", System.Data.SqlDbType.DateTime, 8, "LastUpdated"),
																					new System.Data.SqlClient.SqlParameter("@InvoiceID", System.Data.SqlDbType.Int, 4, "InvoiceID"),
																					new System.Data.SqlClient.SqlParameter("@LineType", System.Data.SqlDbType.Int, 4, "LineType"),
																					new System.Data.SqlClient.SqlParameter("@LineNumber", System.Data.SqlDbType.Int, 4, "LineNumber"),
																					new System.Data.SqlClient.SqlParameter("@EntryType", System.Data.SqlDbType.Int, 4, "EntryType"),
																					new System.Data.SqlClient.SqlParameter("@EntryID", System.Data.SqlDbType.Int, 4, "EntryID"),
																					new System.Data.SqlClient.SqlParameter("@ItemTaxID", System.Data.SqlDbType.Int, 4, "ItemTaxID"),
																					new System.Data.SqlClient.SqlParameter("@OrderNumber", System.Data.SqlDbType.NVarChar, 25, "OrderNumber"),
																					new System.Data.SqlClient.SqlParameter("@Description", System.Data.SqlDbType.NVarChar, 50, "Description"),
																					new System.Data.SqlClient.SqlParameter("@UOMID", System.Data.SqlDbType.Int, 4, "UOMID"),
																					new System.Data.SqlClient.SqlParameter("@Quantity", System.Data.SqlDbType.Float, 8, "Quantity"),
																					new System.Data.SqlClient.SqlParameter("@QtyReceived", System.Data.SqlDbType.Float, 8, "QtyReceived"),
																					new System.Data.SqlClient.SqlParameter("@QtyPerUOM", System.Data.SqlDbType.Float, 8, "QtyPerUOM"),
																					new System.Data.SqlClient.SqlParameter("@UnitCost", System.Data.SqlDbType.Money, 8, "UnitCost"),
																					new System.Data.SqlClient.SqlParameter("@LineDiscRate", System.Data.SqlDbType.Float, 8, "LineDiscRate"),
																					new System.Data.SqlClient.SqlParameter("@UnitCharge", System.Data.SqlDbType.Money, 8, "UnitCharge"),
																					new System.Data.SqlClient.SqlParameter("@OrderType", System.Data.SqlDbType.Int, 4, "OrderType"),
																					new System.Data.SqlClient.SqlParameter("@OrderEntryID", System.Data.SqlDbType.Int, 4, "OrderEntryID"),
																					new System.Data.SqlClient.SqlParameter("@ReceiptEntryID", System.Data.SqlDbType.Int, 4, "ReceiptEntryID"),
																					new System.Data.SqlClient.SqlParameter("@InvoiceEntryID", System.Data.SqlDbType.Int, 4, "InvoiceEntryID"),
																					new System.Data.SqlClient.SqlParameter("@Comment", System.Data.SqlDbType.NVarChar, 255, "Comment"),
																					new System.Data.SqlClient.SqlParameter("@UnitCostRMS", System.Data.SqlDbType.Money, 8, "UnitCostRMS"),
																					new System.Data.SqlClient.SqlParameter("@UnitCostInv", System.Data.SqlDbType.Money, 8, "UnitCostInv"),
																					new System.Data.SqlClient.SqlParameter("@BIDPrice", System.Data.SqlDbType.Int, 4, "BIDPrice"),
																					new System.Data.SqlClient.SqlParameter("@Original_ID", System.Data.SqlDbType.Int, 4, System.Data.ParameterDirection.Input, false, ((System.Byte)(0)), ((System.Byte)(0)), "ID", System.Data.DataRowVersion.Original, null),
																					new System.Data.SqlClient.SqlParameter("@Original_LastUpdated", System.Data.SqlDbType.DateTime, 8, System.Data.ParameterDirection.Input, false, ((System.Byte)(0)), ((System.Byte)(0)), "LastUpdated", System.Data.DataRowVersion.Original, null),
																					new System.Data.SqlClient.SqlParameter("@ID", System.Data.SqlDbType.Int, 4, System.Data.ParameterDirection.Input, false, ((System.Byte)(0)), ((System.Byte)(0)), "ID", System.Data.DataRowVersion.Original, null)																					
																				});
			// 
			// sqlUiCmdEntry
			// 
			this.sqlUiCmdEntry.CommandText = resources.GetString("sqlUiCmdEntry.CommandText");
			this.sqlUiCmdEntry.Connection = this.sqlConnection2;
			this.sqlUiCmdEntry.Parameters.AddRange(new System.Data.SqlClient.SqlParameter[] {
																					new System.Data.SqlClient.SqlParameter("@LastUpdated", System.Data.SqlDbType.DateTime, 8, "LastUpdated"),
																					new System.Data.SqlClient.SqlParameter("@InvoiceID", System.Data.SqlDbType.Int, 4, "InvoiceID"),
																					new System.Data.SqlClient.SqlParameter("@LineType", System.Data.SqlDbType.Int, 4, "LineType"),
																					new System.Data.SqlClient.SqlParameter("@LineNumber", System.Data.SqlDbType.Int, 4, "LineNumber"),
																					new System.Data.SqlClient.SqlParameter("@EntryType", System.Data.SqlDbType.Int, 4, "EntryType"),
																					new System.Data.SqlClient.SqlParameter("@EntryID", System.Data.SqlDbType.Int, 4, "EntryID"),
																					new System.Data.SqlClient.SqlParameter("@ItemTaxID", System.Data.SqlDbType.Int, 4, "ItemTaxID"),
																					new System.Data.SqlClient.SqlParameter("@OrderNumber", System.Data.SqlDbType.NVarChar, 25, "OrderNumber"),
																					new System.Data.SqlClient.SqlParameter("@Description", System.Data.SqlDbType.NVarChar, 50, "Description"),
																					new System.Data.SqlClient.SqlParameter("@UOMID", System.Data.SqlDbType.Int, 4, "UOMID"),
																					new System.Data.SqlClient.SqlParameter("@Quantity", System.Data.SqlDbType.Float, 8, "Quantity"),
																					new System.Data.SqlClient.SqlParameter("@QtyReceived", System.Data.SqlDbType.Float, 8, "QtyReceived"),
																					new System.Data.SqlClient.SqlParameter("@QtyPerUOM", System.Data.SqlDbType.Float, 8, "QtyPerUOM"),
																					new System.Data.SqlClient.SqlParameter("@UnitCost", System.Data.SqlDbType.Money, 8, "UnitCost"),
																					new System.Data.SqlClient.SqlParameter("@LineDiscRate", System.Data.SqlDbType.Float, 8, "LineDiscRate"),
																					new System.Data.SqlClient.SqlParameter("@UnitCharge", System.Data.SqlDbType.Money, 8, "UnitCharge"),
																					new System.Data.SqlClient.SqlParameter("@OrderType", System.Data.SqlDbType.Int, 4, "OrderType"),
																					new System.Data.SqlClient.SqlParameter("@OrderEntryID", System.Data.SqlDbType.Int, 4, "OrderEntryID"),
																					new System.Data.SqlClient.SqlParameter("@ReceiptEntryID", System.Data.SqlDbType.Int, 4, "ReceiptEntryID"),
																					new System.Data.SqlClient.SqlParameter("@InvoiceEntryID", System.Data.SqlDbType.Int, 4, "InvoiceEntryID"),
																					new System.Data.SqlClient.SqlParameter("@Comment", System.Data.SqlDbType.NVarChar, 255, "Comment"),
																					new System.Data.SqlClient.SqlParameter("@UnitCostRMS", System.Data.SqlDbType.Money, 8, "UnitCostRMS"),
																					new System.Data.SqlClient.SqlParameter("@UnitCostInv", System.Data.SqlDbType.Money, 8, "UnitCostInv"),
																					new System.Data.SqlClient.SqlParameter("@BIDPrice", System.Data.SqlDbType.Int, 4, "BIDPrice"),
																					new System.Data.SqlClient.SqlParameter("@StoreID", System.Data.SqlDbType.Int, 0, "StoreID")
																				});
			// 
			// sqlDelCmdEntry
			// 
			this.sqlDelCmdEntry.CommandText = @"DELETE FROM POD_InvoiceEntry
WHERE     (ID = @Original_ID) AND (LastUpdated = @Original_LastUpdated)";
			this.sqlDelCmdEntry.Connection = this.sqlConnection2;
			this.sqlDelCmdEntry.Parameters.AddRange(new System.Data.SqlClient.SqlParameter[] {
																					new System.Data.SqlClient.SqlParameter("@Original_ID", System.Data.SqlDbType.Int, 4, System.Data.ParameterDirection.Input, false, ((System.Byte)(0)), ((System.Byte)(0)), "ID", System.Data.DataRowVersion.Original, null),
																					new System.Data.SqlClient.SqlParameter("@Original_LastUpdated", System.Data.SqlDbType.DateTime, 8, System.Data.ParameterDirection.Input, false, ((System.Byte)(0)), ((System.Byte)(0)), "LastUpdated", System.Data.DataRowVersion.Original, null)																					
																				});
			// 
			// sqlDelCmdAllInvoice
			// 
			this.sqlDelCmdAllInvoice.CommandText = @"DELETE FROM POD_InvoiceTax
WHERE     (InvoiceID = @ID);  DELETE FROM POD_InvoiceEntry WHERE (InvoiceID = @ID);  DELETE FROM POD_Invoice WHERE (ID = @ID)";
			this.sqlDelCmdAllInvoice.Connection = this.sqlConnection2;
			this.sqlDelCmdAllInvoice.Parameters.AddRange(new System.Data.SqlClient.SqlParameter[] {
																					new System.Data.SqlClient.SqlParameter("@ID", System.Data.SqlDbType.Int, 4, System.Data.ParameterDirection.Input, false, ((System.Byte)(0)), ((System.Byte)(0)), "InvoiceID", System.Data.DataRowVersion.Original, null)
																				});
			// 
			// sqlSelCmdInvoice
			// 
			this.sqlSelCmdInvoice.CommandText = resources.GetString("sqlSelCmdInvoice.CommandText");
			this.sqlSelCmdInvoice.Connection = this.sqlConnection2;
			this.sqlSelCmdInvoice.Parameters.AddRange(new System.Data.SqlClient.SqlParameter[] {
																					new System.Data.SqlClient.SqlParameter("@ID", System.Data.SqlDbType.Int, 4, "ID")
																				});
			// 
			// sqlSelCmdEntry1
			// 
			this.sqlSelCmdEntry1.CommandText = resources.GetString("sqlSelCmdEntry1.CommandText");
			this.sqlSelCmdEntry1.Connection = this.sqlConnection2;
			this.sqlSelCmdEntry1.Parameters.AddRange(new System.Data.SqlClient.SqlParameter[] {
																					new System.Data.SqlClient.SqlParameter("@ID", System.Data.SqlDbType.Int, 4, "InvoiceID")
																				});
			// 
			// sqlSelCmdEntry2
			// 
			this.sqlSelCmdEntry2.CommandText = resources.GetString("sqlSelCmdEntry2.CommandText");
			this.sqlSelCmdEntry2.Connection = this.sqlConnection2;
			this.sqlSelCmdEntry2.Parameters.AddRange(new System.Data.SqlClient.SqlParameter[] {
																					new System.Data.SqlClient.SqlParameter("@ID", System.Data.SqlDbType.Int, 4, "InvoiceID")
																				});
			// 
			// sqlSelCmdEntry3
			// 
			this.sqlSelCmdEntry3.CommandText = resources.GetString("sqlSelCmdEntry3.CommandText");
			this.sqlSelCmdEntry3.Connection = this.sqlConnection2;
			this.sqlSelCmdEntry3.Parameters.AddRange(new System.Data.SqlClient.SqlParameter[] {
																					new System.Data.SqlClient.SqlParameter("@ID", System.Data.SqlDbType.Int, 4, "InvoiceID")																					
																				});
			// 
			// sqlGetInvoiceID
			// 
			this.sqlGetInvoiceID.CommandText = "SELECT     ID\r\nFROM         POD_Invoice\r\nWHERE     (Number = @Number)";
			this.sqlGetInvoiceID.Connection = this.sqlConnection2;
			this.sqlGetInvoiceID.Parameters.AddRange(new System.Data.SqlClient.SqlParameter[] {
																					new System.Data.SqlClient.SqlParameter("@Number", System.Data.SqlDbType.NVarChar, 200, "Number")
																				});
			// 
			// sqlUiCmdTax
			// 
			this.sqlUiCmdTax.CommandText = resources.GetString("sqlUiCmdTax.CommandText");
			this.sqlUiCmdTax.Connection = this.sqlConnection2;
			this.sqlUiCmdTax.Parameters.AddRange(new System.Data.SqlClient.SqlParameter[] {
																					new System.Data.SqlClient.SqlParameter("@InvoiceID", System.Data.SqlDbType.Int, 4, "InvoiceID"),
																					new System.Data.SqlClient.SqlParameter("@TaxID", System.Data.SqlDbType.Int, 4, "TaxID"),
																					new System.Data.SqlClient.SqlParameter("@TaxAmount", System.Data.SqlDbType.Money, 8, "TaxAmount"),
																					new System.Data.SqlClient.SqlParameter("@TaxBaseAmt", System.Data.SqlDbType.Money, 8, "TaxBaseAmt"),
																					new System.Data.SqlClient.SqlParameter("@Modified", System.Data.SqlDbType.Bit, 1, "Modified")
																				});
			// 
			// sqlUmCmdTax
			// 
			this.sqlUmCmdTax.CommandText = "UPDATE POD_InvoiceTax SET InvoiceID = @InvoiceID, TaxID = @TaxID, TaxAmount = @Tax" +
				"Amount, TaxBaseAmt = @TaxBaseAmt, Modified = @Modified WHERE (ID = @Original_ID)";
			this.sqlUmCmdTax.Connection = this.sqlConnection2;
			this.sqlUmCmdTax.Parameters.AddRange(new System.Data.SqlClient.SqlParameter[] {
																					new System.Data.SqlClient.SqlParameter("@InvoiceID", System.Data.SqlDbType.Int, 4, "InvoiceID"),
																					new System.Data.SqlClient.SqlParameter("@TaxID", System.Data.SqlDbType.Int, 4, "TaxID"),
																					new System.Data.SqlClient.SqlParameter("@TaxAmount", System.Data.SqlDbType.Money, 8, "TaxAmount"),
																					new System.Data.SqlClient.SqlParameter("@TaxBaseAmt", System.Data.SqlDbType.Money, 8, "TaxBaseAmt"),
																					new System.Data.SqlClient.SqlParameter("@Modified", System.Data.SqlDbType.Bit, 1, "Modified"),
																					new System.Data.SqlClient.SqlParameter("@Original_ID", System.Data.SqlDbType.Int, 4, System.Data.ParameterDirection.Input, false, ((System.Byte)(0)), ((System.Byte)(0)), "ID", System.Data.DataRowVersion.Original, null)
																				});
			// 
			// sqlDelCmdTax
			// 
			this.sqlDelCmdTax.CommandText = "DELETE FROM POD_InvoiceTax WHERE (ID = @Original_ID)";
			this.sqlDelCmdTax.Connection = this.sqlConnection2;
			this.sqlDelCmdTax.Parameters.AddRange(new System.Data.SqlClient.SqlParameter[] {
																					new System.Data.SqlClient.SqlParameter("@Original_ID", System.Data.SqlDbType.Int, 4, System.Data.ParameterDirection.Input, false, ((System.Byte)(0)), ((System.Byte)(0)), "ID", System.Data.DataRowVersion.Original, null)																					
																				});
			// 
			// sqlSelCmdTax1
			// 
			this.sqlSelCmdTax1.CommandText = "SELECT     ID, DBTimeStamp, InvoiceID, TaxID, TaxAmount, TaxBaseAmt, Modified" +
				"\r\nFROM         POD_InvoiceTax\r\nWHERE     (InvoiceID = @ID)";
			this.sqlSelCmdTax1.Connection = this.sqlConnection2;
			this.sqlSelCmdTax1.Parameters.AddRange(new System.Data.SqlClient.SqlParameter[] {
																					new System.Data.SqlClient.SqlParameter("@ID", System.Data.SqlDbType.Int, 4, "InvoiceID")
																				});
			// 
			// sqlGetToInvEntry
			// 
			this.sqlGetToInvEntry.CommandText = resources.GetString("sqlGetToInvEntry.CommandText");
			this.sqlGetToInvEntry.Connection = this.sqlConnection2;
			this.sqlGetToInvEntry.Parameters.AddRange(new System.Data.SqlClient.SqlParameter[] {
																					new System.Data.SqlClient.SqlParameter("@ID", System.Data.SqlDbType.Int, 4)
																				});
		}

		public System.Guid GetInvoiceSyncGuid(string connectionString, int invoiceId)
		{
			using (var conn = new SqlConnection(connectionString))
			{
				conn.Open();
				var cmd = new SqlCommand("SELECT SyncGuid FROM [POD_Invoice] WHERE [ID]=@id", conn);
				cmd.Parameters.AddWithValue("@id", invoiceId);

				// When no row matches, or SyncGuid is null, the scalar converts to an empty
				// string, TryParse fails, and Guid.Empty is returned.
				Guid.TryParse(Convert.ToString(cmd.ExecuteScalar()), out var syncGuid);
				return syncGuid;
			}
		}

		/// <summary>
		/// With no source column, the adapter leaves these parameter values alone for each row, so
		/// the value set in Update is sent instead of the row's own LastUpdated.
		/// </summary>
		private void ClearLastUpdatedSourceColumns()
		{
			sqlUiCmdInvoice.Parameters["@LastUpdated"].SourceColumn = null;
			sqlUmCmdInvoice.Parameters["@LastUpdated"].SourceColumn = null;
			sqlUiCmdEntry.Parameters["@LastUpdated"].SourceColumn = null;
			sqlUmCmdEntry.Parameters["@LastUpdated"].SourceColumn = null;
		}

		public void Load(System.Data.DataSet ds, int ID, System.Data.SqlClient.SqlConnection cn) 
		{
			sqlSelCmdInvoice.Parameters["@ID"].Value = ID;
			sqlSelCmdInvoice.Connection = cn;
			sqlSelCmdEntry1.Parameters["@ID"].Value = ID;
			sqlSelCmdEntry1.Connection = cn;
			sqlSelCmdEntry2.Parameters["@ID"].Value = ID;
			sqlSelCmdEntry2.Connection = cn;
			sqlSelCmdEntry3.Parameters["@ID"].Value = ID;
			sqlSelCmdEntry3.Connection = cn;
			sqlSelCmdTax1.Parameters["@ID"].Value = ID;			
			sqlSelCmdTax1.Connection = cn;
			using (SqlDataAdapter adapter = new SqlDataAdapter()) 
			{
				// The DataSet is expected to define these tables and columns already; anything it
				// lacks is skipped rather than created.
				adapter.MissingSchemaAction = MissingSchemaAction.Ignore;
				adapter.SelectCommand = sqlSelCmdInvoice;
				adapter.Fill(ds, "Invoice");
				// The three entry queries all add their rows to the same "InvoiceEntry" table, one
				// after another.
				adapter.SelectCommand = sqlSelCmdEntry1;
				adapter.Fill(ds,"InvoiceEntry");
				adapter.SelectCommand = sqlSelCmdEntry2;
				adapter.Fill(ds, "InvoiceEntry");
				adapter.SelectCommand = sqlSelCmdEntry3;
				adapter.Fill(ds,"InvoiceEntry");
				adapter.SelectCommand = sqlSelCmdTax1;
				adapter.Fill(ds,"TaxEntry");
			}
			// Detaching stops the shared commands from keeping a reference to the caller's
			// connection after the load.
			sqlSelCmdInvoice.Connection = null;
			sqlSelCmdEntry1.Connection = null;
			sqlSelCmdEntry2.Connection = null;
			sqlSelCmdEntry3.Connection = null;
			sqlSelCmdTax1.Connection = null;
		}

		public void Update(System.Data.DataSet ds,System.Data.SqlClient.SqlConnection cn,System.Data.SqlClient.SqlTransaction tr) 
		{
			// One timestamp is taken per save, so the invoice and all inserted or modified entries
			// written here get the same LastUpdated value.
			DateTime lastUpdate = DateTime.Now;
			
			sqlUiCmdInvoice.Parameters["@LastUpdated"].Value = lastUpdate;
			sqlUmCmdInvoice.Parameters["@LastUpdated"].Value = lastUpdate;
			sqlUiCmdEntry.Parameters["@LastUpdated"].Value = lastUpdate;
			sqlUmCmdEntry.Parameters["@LastUpdated"].Value = lastUpdate;
			sqlUiCmdInvoice.Connection = cn;
			sqlUiCmdInvoice.Transaction = tr;
			sqlUmCmdInvoice.Connection = cn;
			sqlUmCmdInvoice.Transaction = tr;
			sqlDelCmdInvoice.Connection = cn;
			sqlDelCmdInvoice.Transaction = tr;
			sqlUiCmdEntry.Connection = cn;
			sqlUiCmdEntry.Transaction = tr;
			sqlUmCmdEntry.Connection = cn;
			sqlUmCmdEntry.Transaction = tr;
			sqlDelCmdEntry.Connection = cn;
			sqlDelCmdEntry.Transaction = tr;
			sqlUiCmdTax.Connection = cn;
			sqlUiCmdTax.Transaction = tr;
			sqlUmCmdTax.Connection = cn;
			sqlUmCmdTax.Transaction = tr;
			sqlDelCmdTax.Connection = cn;
			sqlDelCmdTax.Transaction = tr;
			using (SqlDataAdapter adapter = new SqlDataAdapter()) 
			{
				adapter.MissingSchemaAction = MissingSchemaAction.Ignore;
				adapter.DeleteCommand = sqlDelCmdEntry;
				// Deleted entries are written first, before any invoice row is deleted at the next
				// step. After a successful update the adapter accepts these rows, so they are no
				// longer present as deletions when the whole table is written again below. Their
				// delete matches both ID and the original LastUpdated, so a row changed elsewhere
				// since loading affects zero rows and makes the adapter throw.
				adapter.Update(ds.Tables["InvoiceEntry"].Select("","",DataViewRowState.Deleted));
				adapter.InsertCommand = sqlUiCmdInvoice;
				adapter.UpdateCommand = sqlUmCmdInvoice;
				adapter.DeleteCommand = sqlDelCmdInvoice;
				// Invoice rows are written before the remaining entry and tax rows.
				adapter.Update(ds.Tables["Invoice"]);
				adapter.InsertCommand = sqlUiCmdEntry;
				adapter.UpdateCommand = sqlUmCmdEntry;
				adapter.DeleteCommand = sqlDelCmdEntry;
				adapter.Update(ds.Tables["InvoiceEntry"]);
				adapter.InsertCommand = sqlUiCmdTax;
				adapter.UpdateCommand = sqlUmCmdTax;
				adapter.DeleteCommand = sqlDelCmdTax;
				adapter.Update(ds.Tables["TaxEntry"]);
			}
			// All commands are detached again so that the next call can attach its own connection
			// and transaction.
			sqlUiCmdInvoice.Connection = null;
			sqlUiCmdInvoice.Transaction = null;
			sqlUmCmdInvoice.Connection = null;
			sqlUmCmdInvoice.Transaction = null;
			sqlDelCmdInvoice.Connection = null;
			sqlDelCmdInvoice.Transaction = null;
			sqlUiCmdEntry.Connection = null;
			sqlUiCmdEntry.Transaction = null;
			sqlUmCmdEntry.Connection = null;
			sqlUmCmdEntry.Transaction = null;
			sqlDelCmdEntry.Connection = null;
			sqlDelCmdEntry.Transaction = null;
			sqlUiCmdTax.Connection = null;
			sqlUiCmdTax.Transaction = null;
			sqlUmCmdTax.Connection = null;
			sqlUmCmdTax.Transaction = null;
			sqlDelCmdTax.Connection = null;
			sqlDelCmdTax.Transaction = null;
		}

		public void Delete(int ID, System.Data.SqlClient.SqlConnection cn, System.Data.SqlClient.SqlTransaction tr) 
		{
			sqlDelCmdAllInvoice.Parameters["@ID"].Value = ID;
			sqlDelCmdAllInvoice.Connection = cn;
			sqlDelCmdAllInvoice.Transaction = tr;
			// The batch removes the tax rows, then the entry rows, then the invoice itself,
			// matching on ID only, with no LastUpdated check.
			sqlDelCmdAllInvoice.ExecuteNonQuery();
			sqlDelCmdAllInvoice.Transaction = null;
			sqlDelCmdAllInvoice.Connection = null;
		}

		public int CheckInvoiceNo(string Number, System.Data.SqlClient.SqlConnection cn, System.Data.SqlClient.SqlTransaction tr) 
		{
			sqlGetInvoiceID.Connection = cn;
			sqlGetInvoiceID.Transaction = tr;
			sqlGetInvoiceID.Parameters["@Number"].Value = Number;
			// ExecuteScalar returns null when no invoice has this number, and Convert.ToInt32
			// turns that into 0. When several invoices share the number, the ID of the first
			// returned row is used.
			int invoiceID = Convert.ToInt32(sqlGetInvoiceID.ExecuteScalar());
			sqlGetInvoiceID.Transaction = null;
			sqlGetInvoiceID.Connection = null;
			return invoiceID;
		}

		public System.Data.DataSet GetToInvEntries(int ID, System.Data.SqlClient.SqlConnection cn) 
		{
			DataSet invData = new DataSet();
			sqlGetToInvEntry.Connection = cn;
			sqlGetToInvEntry.Parameters["@ID"].Value = ID;
			using (SqlDataAdapter tempAdapter = new SqlDataAdapter()) 
			{
				tempAdapter.SelectCommand = sqlGetToInvEntry;
				// Filling without a table name makes the adapter create a table with its default
				// name in the new, empty DataSet, building the schema from the query.
				tempAdapter.Fill(invData);
			}
			sqlGetToInvEntry.Connection = null;
			return invData;
		}
	}
}
