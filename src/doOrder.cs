/*
 * Reads and writes purchase order documents: order headers, order entries and serial numbers, plus
 * HQ message rows, unit costs, invoiced quantities, sync GUIDs and per-order extended properties.
 * Most methods borrow a prebuilt SqlCommand field, attach the caller's connection and transaction,
 * set parameter values, execute, and then set Connection back to null. Load fills the "Order",
 * "OrderEntry" and "SerialEntry" tables of a caller's DataSet, and Update writes that DataSet back
 * inside the caller's transaction. Because the commands are shared instance fields, concurrent
 * calls on one instance would overwrite each other's parameter values and connections.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using MELDADEX.APP.Core.Shared.Contracts;
using System.Xml.Linq;
using System.Linq;
			
namespace MELDADEX.POP.DB {  
  /// <summary>
  /// A Component so the designer can host it; the attribute keeps it out of the toolbox. Each
  /// method attaches its own connection at call time.
  /// </summary>
  [ToolboxItem(false)]
  public class doOrder : System.ComponentModel.Component {
		/// <summary>
		/// Design-time connection. Runtime methods replace the Connection of each command they use,
		/// so the connection strings set in InitializeComponent are not the ones the methods run
		/// against.
		/// </summary>
		private SqlConnection sqlConnection1;
		/// <summary>
		/// Insert command for "Order" rows. The field names pair Ui with insert, Um with update and
		/// Delete with delete, and the same pattern repeats for Entry and Serial.
		/// </summary>
		private SqlCommand sqlUiCmdOrder;
		/// <summary>
		/// Update command for "Order" rows. It matches on the original ID and LastUpdated, so a row
		/// changed by someone else since it was loaded is not overwritten.
		/// </summary>
		private SqlCommand sqlUmCmdOrder;
		private SqlCommand sqlDeleteCmdOrder;
		private SqlCommand sqlSelCmdOrder;
		private SqlCommand sqlDelCmdOrder;
		private SqlCommand sqlUiCmdEntry;
		private SqlCommand sqlUmCmdEntry;
		private SqlCommand sqlDeleteCmdEntry;
		/// <summary>
		/// Four entry selects (1 to 4) all feed the same "OrderEntry" table in Load. Only the
		/// fourth is optional.
		/// </summary>
		private SqlCommand sqlSelCmdEntry1;
		private SqlCommand sqlSelCmdEntry2;
		private SqlCommand sqlSelCmdEntry3;
		private SqlCommand sqlUiCmdSerial;
		private SqlCommand sqlUmCmdSerial;
		private SqlCommand sqlDeleteCmdSerial;
		private SqlCommand sqlSelCmdSerial;
		private SqlCommand sqlCheckOrderNo;
		private SqlCommand sqlSelCmdEntry4;
		private SqlCommand sqlSetInvoicedQty;
		private SqlCommand sqlUpdateCost;
		private SqlCommand sqlSelectFromHQMessage;
		private SqlCommand sqlInsertIntoHQMessage;
		private SqlCommand sqlSelectFromHQMessage2;
		private SqlCommand sqlUpdateOrder;
		private SqlConnection sqlConnection2;
		private SqlCommand sqlUpdateOrderEntry;
		private SqlCommand sqlDeleteOrder;
		private SqlCommand sqlDeleteOrderEntry;
		private SqlConnection sqlConnection3;
		private SqlConnection sqlConnection4;
		private SqlCommand sqlGetOtherPOID;
		private SqlConnection sqlConnection5;
		private SqlCommand sqlUpdateItem;
		private SqlConnection sqlConnection6;
		private SqlConnection sqlConnection7;
		private SqlCommand sqlCheckPurchaseID;
		private SqlCommand sqlDelCmdInvOff;
		private SqlCommand sqlSelAllCmdSerialByOrderID;
		private SqlCommand sqlSelAllCmdSerialByID;
		/// <summary>
		/// Stays null unless something assigns it. Dispose checks it before disposing.
		/// </summary>
		private System.ComponentModel.Container components = null;
		
		/// <summary>
		/// ClearLastUpdatedSourceColumns must run after InitializeComponent, because it edits parameters that
		/// InitializeComponent creates.
		/// </summary>
		public doOrder(System.ComponentModel.IContainer container) {
			///  <summary>
			///  Required for Windows.Forms Class Composition Designer support
			///  </summary>
			container.Add(this);
			// Creates every command and its parameters. ClearLastUpdatedSourceColumns then depends
			// on those parameters existing.
			this.InitializeComponent();
			this.ClearLastUpdatedSourceColumns();
		}

		/// <summary>
		/// Constructor for use without a designer container. It performs the same two setup steps
		/// in the same order.
		/// </summary>
		public doOrder() {
			///  <summary>
			///  Required for Windows.Forms Class Composition Designer support
			///  </summary>
			this.InitializeComponent();
			this.ClearLastUpdatedSourceColumns();
		}
		
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing ) {
			if(disposing)	{
				if (components != null) 	{
					components.Dispose();
				}
			}
			// Lets Component finish its own disposal and raise Disposed.
			base.Dispose(disposing);
		}
		

		
		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(doOrder));
			this.sqlConnection1 = new System.Data.SqlClient.SqlConnection();
			this.sqlUiCmdOrder = new System.Data.SqlClient.SqlCommand();
			this.sqlUmCmdOrder = new System.Data.SqlClient.SqlCommand();
			this.sqlDeleteCmdOrder = new System.Data.SqlClient.SqlCommand();
			this.sqlSelCmdOrder = new System.Data.SqlClient.SqlCommand();
			this.sqlDelCmdOrder = new System.Data.SqlClient.SqlCommand();
			this.sqlUiCmdEntry = new System.Data.SqlClient.SqlCommand();
			this.sqlUmCmdEntry = new System.Data.SqlClient.SqlCommand();
			this.sqlConnection6 = new System.Data.SqlClient.SqlConnection();
			this.sqlDeleteCmdEntry = new System.Data.SqlClient.SqlCommand();
			this.sqlSelCmdEntry1 = new System.Data.SqlClient.SqlCommand();
			this.sqlConnection7 = new System.Data.SqlClient.SqlConnection();
			this.sqlConnection5 = new System.Data.SqlClient.SqlConnection();
			this.sqlConnection4 = new System.Data.SqlClient.SqlConnection();
			this.sqlConnection3 = new System.Data.SqlClient.SqlConnection();
			this.sqlSelCmdEntry2 = new System.Data.SqlClient.SqlCommand();
			this.sqlSelCmdEntry3 = new System.Data.SqlClient.SqlCommand();
			this.sqlUiCmdSerial = new System.Data.SqlClient.SqlCommand();
			this.sqlUmCmdSerial = new System.Data.SqlClient.SqlCommand();
			this.sqlDeleteCmdSerial = new System.Data.SqlClient.SqlCommand();
			this.sqlSelCmdSerial = new System.Data.SqlClient.SqlCommand();
			this.sqlCheckOrderNo = new System.Data.SqlClient.SqlCommand();
			this.sqlSelCmdEntry4 = new System.Data.SqlClient.SqlCommand();
			this.sqlSetInvoicedQty = new System.Data.SqlClient.SqlCommand();
			this.sqlUpdateCost = new System.Data.SqlClient.SqlCommand();
			this.sqlSelectFromHQMessage = new System.Data.SqlClient.SqlCommand();
			this.sqlInsertIntoHQMessage = new System.Data.SqlClient.SqlCommand();
			this.sqlSelectFromHQMessage2 = new System.Data.SqlClient.SqlCommand();
			this.sqlUpdateOrder = new System.Data.SqlClient.SqlCommand();
			this.sqlConnection2 = new System.Data.SqlClient.SqlConnection();
			this.sqlUpdateOrderEntry = new System.Data.SqlClient.SqlCommand();
			this.sqlDeleteOrder = new System.Data.SqlClient.SqlCommand();
			this.sqlDeleteOrderEntry = new System.Data.SqlClient.SqlCommand();
			this.sqlGetOtherPOID = new System.Data.SqlClient.SqlCommand();
			this.sqlUpdateItem = new System.Data.SqlClient.SqlCommand();
			this.sqlCheckPurchaseID = new System.Data.SqlClient.SqlCommand();
			this.sqlDelCmdInvOff = new System.Data.SqlClient.SqlCommand();
			this.sqlSelAllCmdSerialByOrderID = new System.Data.SqlClient.SqlCommand();
			this.sqlSelAllCmdSerialByID = new System.Data.SqlClient.SqlCommand();
			// 
			// sqlConnection1
			// 
			this.sqlConnection1.ConnectionString = "Data Source=.;Initial Catalog=store1;Integrated Security=True";
			this.sqlConnection1.FireInfoMessageEventOnUserErrors = false;
			// 
			// sqlUiCmdOrder
			// 
			this.sqlUiCmdOrder.CommandText = resources.GetString("sqlUiCmdOrder.CommandText");
			this.sqlUiCmdOrder.Connection = this.sqlConnection1;
			this.sqlUiCmdOrder.Parameters.AddRange(new System.Data.SqlClient.SqlParameter[] {
												   new System.Data.SqlClient.SqlParameter("@StoreID", System.Data.SqlDbType.Int, 4, "StoreID"),
												   new System.Data.SqlClient.SqlParameter("@RmsID", System.Data.SqlDbType.Int, 4, "RmsID"),
												   new System.Data.SqlClient.SqlParameter("@LastUpdated", System.Data.SqlDbType.DateTime, 8, "LastUpdated"),
												   new System.Data.SqlClient.SqlParameter("@DocType", System.Data.SqlDbType.Int, 4, "DocType"),
												   new System.Data.SqlClient.SqlParameter("@DocSource", System.Data.SqlDbType.Int, 4, "DocSource"),
												   new System.Data.SqlClient.SqlParameter("@DocOption", System.Data.SqlDbType.Int, 4, "DocOption"),
												   new System.Data.SqlClient.SqlParameter("@Number", System.Data.SqlDbType.NVarChar, 200, "Number"),
												   new System.Data.SqlClient.SqlParameter("@Status", System.Data.SqlDbType.Int, 4, "Status"),
												   new System.Data.SqlClient.SqlParameter("@DelStatus", System.Data.SqlDbType.Int, 4, "DelStatus"),
												   new System.Data.SqlClient.SqlParameter("@InvStatus", System.Data.SqlDbType.Int, 4, "InvStatus"),
												   new System.Data.SqlClient.SqlParameter("@AllocationID", System.Data.SqlDbType.Int, 4, "AllocationID"),
												   new System.Data.SqlClient.SqlParameter("@SupplierID", System.Data.SqlDbType.Int, 4, "SupplierID"),
												   new System.Data.SqlClient.SqlParameter("@SupplierTaxID", System.Data.SqlDbType.Int, 4, "SupplierTaxID"),
												   new System.Data.SqlClient.SqlParameter("@DateCreated", System.Data.SqlDbType.DateTime, 8, "DateCreated"),
												   new System.Data.SqlClient.SqlParameter("@OrderDate", System.Data.SqlDbType.DateTime, 8, "OrderDate"),
												   new System.Data.SqlClient.SqlParameter("@RequiredDate", System.Data.SqlDbType.DateTime, 8, "RequiredDate"),
												   new System.Data.SqlClient.SqlParameter("@LocationType", System.Data.SqlDbType.Int, 4, "LocationType"),
												   new System.Data.SqlClient.SqlParameter("@LocationID", System.Data.SqlDbType.Int, 4, "LocationID"),
												   new System.Data.SqlClient.SqlParameter("@Reference", System.Data.SqlDbType.NVarChar, 30, "Reference"),
												   new System.Data.SqlClient.SqlParameter("@AddrTo", System.Data.SqlDbType.NVarChar, 255, "AddrTo"),
												   new System.Data.SqlClient.SqlParameter("@ShipTo", System.Data.SqlDbType.NVarChar, 255, "ShipTo"),
												   new System.Data.SqlClient.SqlParameter("@PurchaserID", System.Data.SqlDbType.Int, 4, "PurchaserID"),
												   new System.Data.SqlClient.SqlParameter("@Requisitioner", System.Data.SqlDbType.NVarChar, 20, "Requisitioner"),
												   new System.Data.SqlClient.SqlParameter("@ShipViaID", System.Data.SqlDbType.Int, 4, "ShipViaID"),
												   new System.Data.SqlClient.SqlParameter("@FOBPoint", System.Data.SqlDbType.NVarChar, 20, "FOBPoint"),
												   new System.Data.SqlClient.SqlParameter("@Freight", System.Data.SqlDbType.NVarChar, 20, "Freight"),
												   new System.Data.SqlClient.SqlParameter("@PayTermID", System.Data.SqlDbType.Int, 4, "PayTermID"),
												   new System.Data.SqlClient.SqlParameter("@CurrencyID", System.Data.SqlDbType.Int, 4, "CurrencyID"),
												   new System.Data.SqlClient.SqlParameter("@ExchangeRate", System.Data.SqlDbType.Float, 8, "ExchangeRate"),
												   new System.Data.SqlClient.SqlParameter("@InvDiscMode", System.Data.SqlDbType.Int, 4, "InvDiscMode"),
												   new System.Data.SqlClient.SqlParameter("@InvDiscValue", System.Data.SqlDbType.Float, 8, "InvDiscValue"),
												   new System.Data.SqlClient.SqlParameter("@Comment", System.Data.SqlDbType.NVarChar, 255, "Comment"),
												   new System.Data.SqlClient.SqlParameter("@ExternalDocNo", System.Data.SqlDbType.NVarChar, 20, "ExternalDocNo"),
												   new System.Data.SqlClient.SqlParameter("@SupplierDocNo", System.Data.SqlDbType.NVarChar, 20, "SupplierDocNo"),
												   new System.Data.SqlClient.SqlParameter("@SupplierDelNo", System.Data.SqlDbType.NVarChar, 20, "SupplierDelNo"),
												   new System.Data.SqlClient.SqlParameter("@SupplierDelDate", System.Data.SqlDbType.DateTime, 8, "SupplierDelDate"),
												   new System.Data.SqlClient.SqlParameter("@SupplierInvNo", System.Data.SqlDbType.NVarChar, 20, "SupplierInvNo"),
												   new System.Data.SqlClient.SqlParameter("@SupplierInvDate", System.Data.SqlDbType.DateTime, 8, "SupplierInvDate"),
												   new System.Data.SqlClient.SqlParameter("@SupplierInvAmt", System.Data.SqlDbType.Money, 8, "SupplierInvAmt"),
												   new System.Data.SqlClient.SqlParameter("@PostingComment", System.Data.SqlDbType.NVarChar, 255, "PostingComment"),
												   new System.Data.SqlClient.SqlParameter("@DatePlaced", System.Data.SqlDbType.DateTime, 8, "DatePlaced"),
												   new System.Data.SqlClient.SqlParameter("@TotalAmount", System.Data.SqlDbType.Money, 8, "TotalAmount"),
												   new System.Data.SqlClient.SqlParameter("@TotalTax", System.Data.SqlDbType.Money, 8, "TotalTax")});
			// 
			// sqlUmCmdOrder
			// 
			this.sqlUmCmdOrder.CommandText = resources.GetString("sqlUmCmdOrder.CommandText");
			this.sqlUmCmdOrder.Connection = this.sqlConnection1;
			this.sqlUmCmdOrder.Parameters.AddRange(new System.Data.SqlClient.SqlParameter[] {
												   new System.Data.SqlClient.SqlParameter("@StoreID", System.Data.SqlDbType.Int, 4, "StoreID"),
												   new System.Data.SqlClient.SqlParameter("@RmsID", System.Data.SqlDbType.Int, 4, "RmsID"),
												   new System.Data.SqlClient.SqlParameter("@LastUpdated", System.Data.SqlDbType.DateTime, 8, "LastUpdated"),
												   new System.Data.SqlClient.SqlParameter("@DocType", System.Data.SqlDbType.Int, 4, "DocType"),
												   new System.Data.SqlClient.SqlParameter("@DocOption", System.Data.SqlDbType.Int, 4, "DocOption"),
												   new System.Data.SqlClient.SqlParameter("@Status", System.Data.SqlDbType.Int, 4, "Status"),
												   new System.Data.SqlClient.SqlParameter("@DelStatus", System.Data.SqlDbType.Int, 4, "DelStatus"),
												   new System.Data.SqlClient.SqlParameter("@InvStatus", System.Data.SqlDbType.Int, 4, "InvStatus"),
												   new System.Data.SqlClient.SqlParameter("@AllocationID", System.Data.SqlDbType.Int, 4, "AllocationID"),
												   new System.Data.SqlClient.SqlParameter("@SupplierID", System.Data.SqlDbType.Int, 4, "SupplierID"),
												   new System.Data.SqlClient.SqlParameter("@SupplierTaxID", System.Data.SqlDbType.Int, 4, "SupplierTaxID"),
												   new System.Data.SqlClient.SqlParameter("@DateCreated", System.Data.SqlDbType.DateTime, 8, "DateCreated"),
												   new System.Data.SqlClient.SqlParameter("@OrderDate", System.Data.SqlDbType.DateTime, 8, "OrderDate"),
												   new System.Data.SqlClient.SqlParameter("@RequiredDate", System.Data.SqlDbType.DateTime, 8, "RequiredDate"),
												   new System.Data.SqlClient.SqlParameter("@LocationType", System.Data.SqlDbType.Int, 4, "LocationType"),
												   new System.Data.SqlClient.SqlParameter("@LocationID", System.Data.SqlDbType.Int, 4, "LocationID"),
												   new System.Data.SqlClient.SqlParameter("@Reference", System.Data.SqlDbType.NVarChar, 30, "Reference"),
												   new System.Data.SqlClient.SqlParameter("@AddrTo", System.Data.SqlDbType.NVarChar, 255, "AddrTo"),
												   new System.Data.SqlClient.SqlParameter("@ShipTo", System.Data.SqlDbType.NVarChar, 255, "ShipTo"),
												   new System.Data.SqlClient.SqlParameter("@PurchaserID", System.Data.SqlDbType.Int, 4, "PurchaserID"),
												   new System.Data.SqlClient.SqlParameter("@Requisitioner", System.Data.SqlDbType.NVarChar, 20, "Requisitioner"),
												   new System.Data.SqlClient.SqlParameter("@ShipViaID", System.Data.SqlDbType.Int, 4, "ShipViaID"),
												   new System.Data.SqlClient.SqlParameter("@FOBPoint", System.Data.SqlDbType.NVarChar, 20, "FOBPoint"),
												   new System.Data.SqlClient.SqlParameter("@Freight", System.Data.SqlDbType.NVarChar, 20, "Freight"),
												   new System.Data.SqlClient.SqlParameter("@PayTermID", System.Data.SqlDbType.Int, 4, "PayTermID"),
												   new System.Data.SqlClient.SqlParameter("@CurrencyID", System.Data.SqlDbType.Int, 4, "CurrencyID"),
												   new System.Data.SqlClient.SqlParameter("@ExchangeRate", System.Data.SqlDbType.Float, 8, "ExchangeRate"),
												   new System.Data.SqlClient.SqlParameter("@InvDiscMode", System.Data.SqlDbType.Int, 4, "InvDiscMode"),
												   new System.Data.SqlClient.SqlParameter("@InvDiscValue", System.Data.SqlDbType.Float, 8, "InvDiscValue"),
												   new System.Data.SqlClient.SqlParameter("@Comment", System.Data.SqlDbType.NVarChar, 255, "Comment"),
												   new System.Data.SqlClient.SqlParameter("@ExternalDocNo", System.Data.SqlDbType.NVarChar, 20, "ExternalDocNo"),
												   new System.Data.SqlClient.SqlParameter("@SupplierDocNo", System.Data.SqlDbType.NVarChar, 20, "SupplierDocNo"),
												   new System.Data.SqlClient.SqlParameter("@SupplierDelNo", System.Data.SqlDbType.NVarChar, 20, "SupplierDelNo"),
												   new System.Data.SqlClient.SqlParameter("@SupplierDelDate", System.Data.SqlDbType.DateTime, 8, "SupplierDelDate"),
												   new System.Data.SqlClient.SqlParameter("@SupplierInvNo", System.Data.SqlDbType.NVarChar, 20, "SupplierInvNo"),
												   new System.Data.SqlClient.SqlParameter("@SupplierInvDate", System.Data.SqlDbType.DateTime, 8, "SupplierInvDate"),
												   new System.Data.SqlClient.SqlParameter("@SupplierInvAmt", System.Data.SqlDbType.Money, 8, "SupplierInvAmt"),
												   new System.Data.SqlClient.SqlParameter("@PostingComment", System.Data.SqlDbType.NVarChar, 255, "PostingComment"),
												   new System.Data.SqlClient.SqlParameter("@DatePlaced", System.Data.SqlDbType.DateTime, 8, "DatePlaced"),
												   new System.Data.SqlClient.SqlParameter("@TotalAmount", System.Data.SqlDbType.Money, 8, "TotalAmount"),
												   new System.Data.SqlClient.SqlParameter("@TotalTax", System.Data.SqlDbType.Money, 8, "TotalTax"),
												   new System.Data.SqlClient.SqlParameter("@Number", System.Data.SqlDbType.NVarChar, 200, "Number"),
												   new System.Data.SqlClient.SqlParameter("@Original_ID", System.Data.SqlDbType.Int, 4, System.Data.ParameterDirection.Input, false, ((System.Byte)(0)), ((System.Byte)(0)), "ID", System.Data.DataRowVersion.Original, null),
												   new System.Data.SqlClient.SqlParameter("@Original_LastUpdated", System.Data.SqlDbType.DateTime, 8, System.Data.ParameterDirection.Input, false, ((System.Byte)(0)), ((System.Byte)(0)), "LastUpdated", System.Data.DataRowVersion.Original, null),
												   new System.Data.SqlClient.SqlParameter("@ID", System.Data.SqlDbType.Int, 4, System.Data.ParameterDirection.Input, false, ((System.Byte)(0)), ((System.Byte)(0)), "ID", System.Data.DataRowVersion.Original, null)});
			// 
			// sqlDeleteCmdOrder
			// 
			this.sqlDeleteCmdOrder.CommandText = "DELETE FROM POD_Order\r\nWHERE     (ID = @Original_ID) AND (LastUpdated = @Original_" +
				"LastUpdated)";
			this.sqlDeleteCmdOrder.Connection = this.sqlConnection1;
			this.sqlDeleteCmdOrder.Parameters.AddRange(new System.Data.SqlClient.SqlParameter[] {
												   new System.Data.SqlClient.SqlParameter("@Original_ID", System.Data.SqlDbType.Int, 4, System.Data.ParameterDirection.Input, false, ((System.Byte)(0)), ((System.Byte)(0)), "ID", System.Data.DataRowVersion.Original, null),
												   new System.Data.SqlClient.SqlParameter("@Original_LastUpdated", System.Data.SqlDbType.DateTime, 8, System.Data.ParameterDirection.Input, false, ((System.Byte)(0)), ((System.Byte)(0)), "LastUpdated", System.Data.DataRowVersion.Original, null)});
			// 
			// sqlSelCmdOrder
			// 
			this.sqlSelCmdOrder.CommandText = resources.GetString("sqlSelCmdOrder.CommandText");
			this.sqlSelCmdOrder.Connection = this.sqlConnection1;
			this.sqlSelCmdOrder.Parameters.AddRange(new System.Data.SqlClient.SqlParameter[] {
												   new System.Data.SqlClient.SqlParameter("@ID", System.Data.SqlDbType.Int, 4, "ID")});
			// 
			// sqlDelCmdOrder
			// 
			this.sqlDelCmdOrder.CommandText = resources.GetString("sqlDelCmdOrder.CommandText");
			this.sqlDelCmdOrder.Connection = this.sqlConnection1;
			this.sqlDelCmdOrder.Parameters.AddRange(new System.Data.SqlClient.SqlParameter[] {
												   new System.Data.SqlClient.SqlParameter("@ID", System.Data.SqlDbType.Int, 4, System.Data.ParameterDirection.Input, false, ((System.Byte)(0)), ((System.Byte)(0)), "OrderID", System.Data.DataRowVersion.Original, null)});
			// 
			// sqlUiCmdEntry
			// 
			this.sqlUiCmdEntry.CommandText = resources.GetString("sqlUiCmdEntry.CommandText");
			this.sqlUiCmdEntry.Connection = this.sqlConnection1;
			this.sqlUiCmdEntry.Parameters.AddRange(new System.Data.SqlClient.SqlParameter[] {
												   new System.Data.SqlClient.SqlParameter("@StoreID", System.Data.SqlDbType.Int, 4, "StoreID"),
												   new System.Data.SqlClient.SqlParameter("@RmsID", System.Data.SqlDbType.Int, 4, "RmsID"),
												   new System.Data.SqlClient.SqlParameter("@LastUpdated", System.Data.SqlDbType.DateTime, 8, "LastUpdated"),
												   new System.Data.SqlClient.SqlParameter("@OrderID", System.Data.SqlDbType.Int, 4, "OrderID"),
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
												   new System.Data.SqlClient.SqlParameter("@QtyToReceive", System.Data.SqlDbType.Float, 8, "QtyToReceive"),
												   new System.Data.SqlClient.SqlParameter("@QtyInvoiced", System.Data.SqlDbType.Float, 8, "QtyInvoiced"),
												   new System.Data.SqlClient.SqlParameter("@QtyToInvoice", System.Data.SqlDbType.Float, 8, "QtyToInvoice"),
												   new System.Data.SqlClient.SqlParameter("@QtyPerUOM", System.Data.SqlDbType.Float, 8, "QtyPerUOM"),
												   new System.Data.SqlClient.SqlParameter("@UnitCost", System.Data.SqlDbType.Money, 8, "UnitCost"),
												   new System.Data.SqlClient.SqlParameter("@LineDiscRate", System.Data.SqlDbType.Float, 8, "LineDiscRate"),
												   new System.Data.SqlClient.SqlParameter("@TaxRate", System.Data.SqlDbType.Float, 8, "TaxRate"),
												   new System.Data.SqlClient.SqlParameter("@LinkedEntryID", System.Data.SqlDbType.Int, 4, "LinkedEntryID"),
												   new System.Data.SqlClient.SqlParameter("@ParentEntryID", System.Data.SqlDbType.Int, 4, "ParentEntryID"),
												   new System.Data.SqlClient.SqlParameter("@InventoryOfflineID", System.Data.SqlDbType.Int, 4, "InventoryOfflineID"),
												   new System.Data.SqlClient.SqlParameter("@Comment", System.Data.SqlDbType.NVarChar, 255, "Comment"),
												   new System.Data.SqlClient.SqlParameter("@BIDPrice", System.Data.SqlDbType.Bit, 1, "BIDPrice")});
			// 
			// sqlUmCmdEntry
			// 
			this.sqlUmCmdEntry.CommandText = resources.GetString("sqlUmCmdEntry.CommandText");
			this.sqlUmCmdEntry.Connection = this.sqlConnection6;
			this.sqlUmCmdEntry.Parameters.AddRange(new System.Data.SqlClient.SqlParameter[] {
												   new System.Data.SqlClient.SqlParameter("@StoreID", System.Data.SqlDbType.Int, 4, "StoreID"),
												   new System.Data.SqlClient.SqlParameter("@RmsID", System.Data.SqlDbType.Int, 4, "RmsID"),
												   new System.Data.SqlClient.SqlParameter("@LastUpdated", System.Data.SqlDbType.DateTime, 8, "LastUpdated"),
												   new System.Data.SqlClient.SqlParameter("@OrderID", System.Data.SqlDbType.Int, 4, "OrderID"),
												   new System.Data.SqlClient.SqlParameter("@LineType", System.Data.SqlDbType.Int, 4, "LineType"),
												   new System.Data.SqlClient.SqlParameter("@LineNumber", System.Data.SqlDbType.Int, 4, "LineNumber"),
												   new System.Data.SqlClient.SqlParameter("@EntryType", System.Data.SqlDbType.Int, 4, "EntryType"),
												   new System.Data.SqlClient.SqlParameter("@EntryID", System.Data.SqlDbType.Int, 0, "EntryID"),
												   new System.Data.SqlClient.SqlParameter("@ItemTaxID", System.Data.SqlDbType.Int, 4, "ItemTaxID"),
												   new System.Data.SqlClient.SqlParameter("@OrderNumber", System.Data.SqlDbType.NVarChar, 25, "OrderNumber"),
												   new System.Data.SqlClient.SqlParameter("@Description", System.Data.SqlDbType.NVarChar, 50, "Description"),
												   new System.Data.SqlClient.SqlParameter("@UOMID", System.Data.SqlDbType.Int, 4, "UOMID"),
												   new System.Data.SqlClient.SqlParameter("@Quantity", System.Data.SqlDbType.Float, 8, "Quantity"),
												   new System.Data.SqlClient.SqlParameter("@QtyReceived", System.Data.SqlDbType.Float, 8, "QtyReceived"),
												   new System.Data.SqlClient.SqlParameter("@QtyToReceive", System.Data.SqlDbType.Float, 8, "QtyToReceive"),
												   new System.Data.SqlClient.SqlParameter("@QtyInvoiced", System.Data.SqlDbType.Float, 8, "QtyInvoiced"),
												   new System.Data.SqlClient.SqlParameter("@QtyToInvoice", System.Data.SqlDbType.Float, 8, "QtyToInvoice"),
												   new System.Data.SqlClient.SqlParameter("@QtyPerUOM", System.Data.SqlDbType.Float, 8, "QtyPerUOM"),
												   new System.Data.SqlClient.SqlParameter("@UnitCost", System.Data.SqlDbType.Money, 8, "UnitCost"),
												   new System.Data.SqlClient.SqlParameter("@LineDiscRate", System.Data.SqlDbType.Float, 8, "LineDiscRate"),
												   new System.Data.SqlClient.SqlParameter("@TaxRate", System.Data.SqlDbType.Float, 8, "TaxRate"),
												   new System.Data.SqlClient.SqlParameter("@LinkedEntryID", System.Data.SqlDbType.Int, 4, "LinkedEntryID"),
												   new System.Data.SqlClient.SqlParameter("@ParentEntryID", System.Data.SqlDbType.Int, 4, "ParentEntryID"),
												   new System.Data.SqlClient.SqlParameter("@InventoryOfflineID", System.Data.SqlDbType.Int, 4, "InventoryOfflineID"),
												   new System.Data.SqlClient.SqlParameter("@Comment", System.Data.SqlDbType.NVarChar, 255, "Comment"),
												   new System.Data.SqlClient.SqlParameter("@BIDPrice", System.Data.SqlDbType.Bit, 1, "BIDPrice"),
												   new System.Data.SqlClient.SqlParameter("@Original_ID", System.Data.SqlDbType.Int, 4, System.Data.ParameterDirection.Input, false, ((System.Byte)(0)), ((System.Byte)(0)), "ID", System.Data.DataRowVersion.Original, null),
												   new System.Data.SqlClient.SqlParameter("@Original_LastUpdated", System.Data.SqlDbType.DateTime, 8, System.Data.ParameterDirection.Input, false, ((System.Byte)(0)), ((System.Byte)(0)), "LastUpdated", System.Data.DataRowVersion.Original, null),
												   new System.Data.SqlClient.SqlParameter("@ID", System.Data.SqlDbType.Int, 4, System.Data.ParameterDirection.Input, false, ((System.Byte)(0)), ((System.Byte)(0)), "ID", System.Data.DataRowVersion.Original, null)});
			// 
			// sqlConnection6
			// 
			this.sqlConnection6.ConnectionString = "Data Source=sqlhost.example\\SQL2014;Initial Catalog=RMHDEMO1;Integrated Security=True";
			this.sqlConnection6.FireInfoMessageEventOnUserErrors = false;
			// 
			// sqlDeleteCmdEntry
			// 
			this.sqlDeleteCmdEntry.CommandText = "DELETE FROM POD_OrderEntry\r\nWHERE     (ID = @Original_ID) AND (LastUpdated = @O" +
				"riginal_LastUpdated)";
			this.sqlDeleteCmdEntry.Connection = this.sqlConnection1;
			this.sqlDeleteCmdEntry.Parameters.AddRange(new System.Data.SqlClient.SqlParameter[] {
												   new System.Data.SqlClient.SqlParameter("@Original_ID", System.Data.SqlDbType.Int, 4, System.Data.ParameterDirection.Input, false, ((System.Byte)(0)), ((System.Byte)(0)), "ID", System.Data.DataRowVersion.Original, null),
												   new System.Data.SqlClient.SqlParameter("@Original_LastUpdated", System.Data.SqlDbType.DateTime, 8, System.Data.ParameterDirection.Input, false, ((System.Byte)(0)), ((System.Byte)(0)), "LastUpdated", System.Data.DataRowVersion.Original, null)});
			// 
			// sqlSelCmdEntry1
			// 
			this.sqlSelCmdEntry1.CommandText = resources.GetString("sqlSelCmdEntry1.CommandText");
			this.sqlSelCmdEntry1.Connection = this.sqlConnection7;
			this.sqlSelCmdEntry1.Parameters.AddRange(new System.Data.SqlClient.SqlParameter[] {
												   new System.Data.SqlClient.SqlParameter("@ID", System.Data.SqlDbType.Int, 4, "OrderID")});
			// 
			// sqlConnection7
			// 
			this.sqlConnection7.ConnectionString = "Data Source=sqlhost.example\\SQL2014;Initial Catalog=MELDADEXDemo1;Integrated Security=True";
			this.sqlConnection7.FireInfoMessageEventOnUserErrors = false;
			// 
			// sqlConnection5
			// 
			this.sqlConnection5.ConnectionString = "Data Source=devhost1.example;Initial Catalog=ds2;Integrated Security=True";
			this.sqlConnection5.FireInfoMessageEventOnUserErrors = false;
			// 
			// sqlConnection4
			// 
			this.sqlConnection4.ConnectionString = "Data Source=devhost2.example;Initial Catalog=Stp;Integrated Security=True";
			this.sqlConnection4.FireInfoMessageEventOnUserErrors = false;
			// 
			// sqlConnection3
			// 
			this.sqlConnection3.ConnectionString = "Data Source=devhost2.example;Initial Catalog=Stp;Integrated Security=True";
			this.sqlConnection3.FireInfoMessageEventOnUserErrors = false;
			// 
			// sqlSelCmdEntry2
			// 
			this.sqlSelCmdEntry2.CommandText = resources.GetString("sqlSelCmdEntry2.CommandText");
			this.sqlSelCmdEntry2.Connection = this.sqlConnection6;
			this.sqlSelCmdEntry2.Parameters.AddRange(new System.Data.SqlClient.SqlParameter[] {
												   new System.Data.SqlClient.SqlParameter("@ID", System.Data.SqlDbType.Int, 4, "OrderID")});
			// 
			// sqlSelCmdEntry3
			// 
			this.sqlSelCmdEntry3.CommandText = resources.GetString("sqlSelCmdEntry3.CommandText");
			this.sqlSelCmdEntry3.Connection = this.sqlConnection6;
			this.sqlSelCmdEntry3.Parameters.AddRange(new System.Data.SqlClient.SqlParameter[] {
												   new System.Data.SqlClient.SqlParameter("@ID", System.Data.SqlDbType.Int, 4, "OrderID")});
			// 
			// sqlUiCmdSerial
			// 
			this.sqlUiCmdSerial.CommandText = resources.GetString("sqlUiCmdSerial.CommandText");
			this.sqlUiCmdSerial.Connection = this.sqlConnection1;
			this.sqlUiCmdSerial.Parameters.AddRange(new System.Data.SqlClient.SqlParameter[] {
												   new System.Data.SqlClient.SqlParameter("@DateCreated", System.Data.SqlDbType.DateTime, 8, "DateCreated"),
												   new System.Data.SqlClient.SqlParameter("@EntryID", System.Data.SqlDbType.Int, 4, "EntryID"),
												   new System.Data.SqlClient.SqlParameter("@StoreID", System.Data.SqlDbType.Int, 4, "StoreID"),
												   new System.Data.SqlClient.SqlParameter("@SerialID", System.Data.SqlDbType.Int, 4, "SerialID"),
												   new System.Data.SqlClient.SqlParameter("@SerialNumber1", System.Data.SqlDbType.NVarChar, 50, "SerialNumber1"),
												   new System.Data.SqlClient.SqlParameter("@SerialNumber2", System.Data.SqlDbType.NVarChar, 50, "SerialNumber2"),
												   new System.Data.SqlClient.SqlParameter("@SerialNumber3", System.Data.SqlDbType.NVarChar, 50, "SerialNumber3"),
												   new System.Data.SqlClient.SqlParameter("@InventoryOfflineID", System.Data.SqlDbType.Int, 4, "InventoryOfflineID")});
			// 
			// sqlUmCmdSerial
			// 
			this.sqlUmCmdSerial.CommandText = resources.GetString("sqlUmCmdSerial.CommandText");
			this.sqlUmCmdSerial.Connection = this.sqlConnection6;
			this.sqlUmCmdSerial.Parameters.AddRange(new System.Data.SqlClient.SqlParameter[] {
												   new System.Data.SqlClient.SqlParameter("@DateCreated", System.Data.SqlDbType.DateTime, 8, "DateCreated"),
												   new System.Data.SqlClient.SqlParameter("@EntryID", System.Data.SqlDbType.Int, 4, "EntryID"),
												   new System.Data.SqlClient.SqlParameter("@StoreID", System.Data.SqlDbType.Int, 4, "StoreID"),
												   new System.Data.SqlClient.SqlParameter("@SerialID", System.Data.SqlDbType.Int, 4, "SerialID"),
												   new System.Data.SqlClient.SqlParameter("@SerialNumber1", System.Data.SqlDbType.NVarChar, 200, "SerialNumber1"),
												   new System.Data.SqlClient.SqlParameter("@SerialNumber2", System.Data.SqlDbType.NVarChar, 200, "SerialNumber2"),
												   new System.Data.SqlClient.SqlParameter("@SerialNumber3", System.Data.SqlDbType.NVarChar, 200, "SerialNumber3"),
												   new System.Data.SqlClient.SqlParameter("@InventoryOfflineID", System.Data.SqlDbType.Int, 4, "InventoryOfflineID"),
												   new System.Data.SqlClient.SqlParameter("@Original_ID", System.Data.SqlDbType.Int, 4, System.Data.ParameterDirection.Input, false, ((System.Byte)(0)), ((System.Byte)(0)), "ID", System.Data.DataRowVersion.Original, null)});
			// 
			// sqlDeleteCmdSerial
			// 
			this.sqlDeleteCmdSerial.CommandText = "DELETE FROM POD_SerialNumber\r\nWHERE     (ID = @Original_ID)";
			this.sqlDeleteCmdSerial.Connection = this.sqlConnection1;
			this.sqlDeleteCmdSerial.Parameters.AddRange(new System.Data.SqlClient.SqlParameter[] {
												   new System.Data.SqlClient.SqlParameter("@Original_ID", System.Data.SqlDbType.Int, 4, System.Data.ParameterDirection.Input, false, ((System.Byte)(0)), ((System.Byte)(0)), "ID", System.Data.DataRowVersion.Original, null)});
			// 
			// sqlSelCmdSerial
			// 
			this.sqlSelCmdSerial.CommandText = resources.GetString("sqlSelCmdSerial.CommandText");
			this.sqlSelCmdSerial.Connection = this.sqlConnection6;
			this.sqlSelCmdSerial.Parameters.AddRange(new System.Data.SqlClient.SqlParameter[] {
												   new System.Data.SqlClient.SqlParameter("@ID", System.Data.SqlDbType.Int, 4, "OrderID")});
			// 
			// sqlCheckOrderNo
			// 
			this.sqlCheckOrderNo.CommandText = "SELECT ID FROM POD_Order WHERE (Number = @Number)";
			this.sqlCheckOrderNo.Connection = this.sqlConnection1;
			this.sqlCheckOrderNo.Parameters.AddRange(new System.Data.SqlClient.SqlParameter[] {
												   new System.Data.SqlClient.SqlParameter("@Number", System.Data.SqlDbType.NVarChar, 20, "Number")});
			// 
			// sqlSelCmdEntry4
			// 
			this.sqlSelCmdEntry4.CommandText = resources.GetString("sqlSelCmdEntry4.CommandText");
			this.sqlSelCmdEntry4.Connection = this.sqlConnection6;
			this.sqlSelCmdEntry4.Parameters.AddRange(new System.Data.SqlClient.SqlParameter[] {
												   new System.Data.SqlClient.SqlParameter("@ID", System.Data.SqlDbType.Int, 4, "OrderID")});
			// 
			// sqlSetInvoicedQty
			// 
			this.sqlSetInvoicedQty.CommandText = @"UPDATE    POD_OrderEntry
SET              QtyInvoiced = QtyInvoiced + @QtyToInvoice, LastUpdated = @LastUpdated
WHERE     (ID = @ID)";
			this.sqlSetInvoicedQty.Connection = this.sqlConnection1;
			this.sqlSetInvoicedQty.Parameters.AddRange(new System.Data.SqlClient.SqlParameter[] {
												   new System.Data.SqlClient.SqlParameter("@QtyToInvoice", System.Data.SqlDbType.Float, 8, "QtyInvoiced"),
												   new System.Data.SqlClient.SqlParameter("@LastUpdated", System.Data.SqlDbType.DateTime, 8, "LastUpdated"),
												   new System.Data.SqlClient.SqlParameter("@ID", System.Data.SqlDbType.Int, 4, System.Data.ParameterDirection.Input, false, ((System.Byte)(0)), ((System.Byte)(0)), "ID", System.Data.DataRowVersion.Original, null)});
			// 
			// sqlUpdateCost
			// 
			this.sqlUpdateCost.CommandText = resources.GetString("sqlUpdateCost.CommandText");
			this.sqlUpdateCost.Connection = this.sqlConnection1;
			this.sqlUpdateCost.Parameters.AddRange(new System.Data.SqlClient.SqlParameter[] {
												   new System.Data.SqlClient.SqlParameter("@UnitCost", System.Data.SqlDbType.Money, 8, "UnitCost"),
												   new System.Data.SqlClient.SqlParameter("@LastUpdated", System.Data.SqlDbType.DateTime, 8, "LastUpdated"),
												   new System.Data.SqlClient.SqlParameter("@ID", System.Data.SqlDbType.Int, 4, System.Data.ParameterDirection.Input, false, ((System.Byte)(0)), ((System.Byte)(0)), "ID", System.Data.DataRowVersion.Original, null)});
			// 
			// sqlSelectFromHQMessage
			// 
			this.sqlSelectFromHQMessage.CommandText = resources.GetString("sqlSelectFromHQMessage.CommandText");
			this.sqlSelectFromHQMessage.Connection = this.sqlConnection1;
			this.sqlSelectFromHQMessage.Parameters.AddRange(new System.Data.SqlClient.SqlParameter[] {
												   new System.Data.SqlClient.SqlParameter("@FromStoreID", System.Data.SqlDbType.Int, 4, "FromStoreID"),
												   new System.Data.SqlClient.SqlParameter("@AttachmentID", System.Data.SqlDbType.Int, 4, "AttachmentID"),
												   new System.Data.SqlClient.SqlParameter("@Style", System.Data.SqlDbType.SmallInt, 2, "Style")});
			// 
			// sqlInsertIntoHQMessage
			// 
			this.sqlInsertIntoHQMessage.CommandText = @"INSERT INTO HQMessage
                      (Status, Style, FromStoreID, ToStoreID, AttachmentID)
VALUES     (@Status,@Style,@FromStoreID,@ToStoreID,@AttachmentID)";
			this.sqlInsertIntoHQMessage.Connection = this.sqlConnection1;
			this.sqlInsertIntoHQMessage.Parameters.AddRange(new System.Data.SqlClient.SqlParameter[] {
												   new System.Data.SqlClient.SqlParameter("@Status", System.Data.SqlDbType.SmallInt, 2, "Status"),
												   new System.Data.SqlClient.SqlParameter("@Style", System.Data.SqlDbType.SmallInt, 2, "Style"),
												   new System.Data.SqlClient.SqlParameter("@FromStoreID", System.Data.SqlDbType.Int, 4, "FromStoreID"),
												   new System.Data.SqlClient.SqlParameter("@ToStoreID", System.Data.SqlDbType.Int, 4, "ToStoreID"),
												   new System.Data.SqlClient.SqlParameter("@AttachmentID", System.Data.SqlDbType.Int, 4, "AttachmentID")});
			// 
			// sqlSelectFromHQMessage2
			// 
			this.sqlSelectFromHQMessage2.CommandText = "Select * From HQMessage Where FromStoreID = @FromStoreID AND Style = @Style AND S" +
				"tatus=@Status AND AttachmentID = @AttachmentID";
			this.sqlSelectFromHQMessage2.Connection = this.sqlConnection1;
			this.sqlSelectFromHQMessage2.Parameters.AddRange(new System.Data.SqlClient.SqlParameter[] {
												   new System.Data.SqlClient.SqlParameter("@FromStoreID", System.Data.SqlDbType.Int, 4, "FromStoreID"),
												   new System.Data.SqlClient.SqlParameter("@Style", System.Data.SqlDbType.Int, 4, "Style"),
												   new System.Data.SqlClient.SqlParameter("@Status", System.Data.SqlDbType.Int, 4, "Status"),
												   new System.Data.SqlClient.SqlParameter("@AttachmentID", System.Data.SqlDbType.Int, 4, "AttachmentID")});
			// 
			// sqlUpdateOrder
			// 
			this.sqlUpdateOrder.CommandText = "UPDATE    POD_Order SET  LastUpdated = GETDATE(), Status = @Status,DelStatus " +
				"= @DelStatus WHERE (ID = @ID)";
			this.sqlUpdateOrder.Connection = this.sqlConnection2;
			this.sqlUpdateOrder.Parameters.AddRange(new System.Data.SqlClient.SqlParameter[] {
												   new System.Data.SqlClient.SqlParameter("@Status", System.Data.SqlDbType.Int, 4, "Status"),
												   new System.Data.SqlClient.SqlParameter("@DelStatus", System.Data.SqlDbType.Int, 4, "DelStatus"),
												   new System.Data.SqlClient.SqlParameter("@ID", System.Data.SqlDbType.Int, 4, System.Data.ParameterDirection.Input, false, ((System.Byte)(0)), ((System.Byte)(0)), "ID", System.Data.DataRowVersion.Original, null)});
			// 
			// sqlConnection2
			// 
			this.sqlConnection2.ConnectionString = "Data Source=devhost2.example;Initial Catalog=Stp;Integrated Security=True";
			this.sqlConnection2.FireInfoMessageEventOnUserErrors = false;
			// 
			// sqlUpdateOrderEntry
			// 
			this.sqlUpdateOrderEntry.CommandText = @"UPDATE    POD_OrderEntry
SET              LastUpdated = GETDATE(), QtyReceived = @QtyReceived
WHERE     (ID = @ID)";
			this.sqlUpdateOrderEntry.Connection = this.sqlConnection2;
			this.sqlUpdateOrderEntry.Parameters.AddRange(new System.Data.SqlClient.SqlParameter[] {
												   new System.Data.SqlClient.SqlParameter("@QtyReceived", System.Data.SqlDbType.Float, 8, "QtyReceived"),
												   new System.Data.SqlClient.SqlParameter("@ID", System.Data.SqlDbType.Int, 4, System.Data.ParameterDirection.Input, false, ((System.Byte)(0)), ((System.Byte)(0)), "ID", System.Data.DataRowVersion.Original, null)});
			// 
			// sqlDeleteOrder
			// 
			this.sqlDeleteOrder.CommandText = "DELETE FROM POD_Order\r\nWHERE     (ID = @ID)";
			this.sqlDeleteOrder.Connection = this.sqlConnection2;
			this.sqlDeleteOrder.Parameters.AddRange(new System.Data.SqlClient.SqlParameter[] {
												   new System.Data.SqlClient.SqlParameter("@ID", System.Data.SqlDbType.Int, 4, System.Data.ParameterDirection.Input, false, ((System.Byte)(0)), ((System.Byte)(0)), "ID", System.Data.DataRowVersion.Original, null)});
			// 
			// sqlDeleteOrderEntry
			// 
			this.sqlDeleteOrderEntry.CommandText = "DELETE FROM POD_OrderEntry\r\nWHERE     (OrderID = @OrderID)";
			this.sqlDeleteOrderEntry.Connection = this.sqlConnection2;
			this.sqlDeleteOrderEntry.Parameters.AddRange(new System.Data.SqlClient.SqlParameter[] {
												   new System.Data.SqlClient.SqlParameter("@OrderID", System.Data.SqlDbType.Int, 4, System.Data.ParameterDirection.Input, false, ((System.Byte)(0)), ((System.Byte)(0)), "OrderID", System.Data.DataRowVersion.Original, null)});
			// 
			// sqlGetOtherPOID
			// 
			this.sqlGetOtherPOID.CommandText = @"SELECT     OtherPOID 
FROM         PurchaseOrder
WHERE     (ID = @ID);   SELECT ID, DBTimeStamp, LinkID, LastUpdated FROM POD_Order WHERE (ID = SCOPE_IDENTITY())";
			this.sqlGetOtherPOID.Connection = this.sqlConnection1;
			this.sqlGetOtherPOID.Parameters.AddRange(new System.Data.SqlClient.SqlParameter[] {
												   new System.Data.SqlClient.SqlParameter("@ID", System.Data.SqlDbType.Int, 4, "ID")});
			// 
			// sqlUpdateItem
			// 
			this.sqlUpdateItem.CommandText = @"UPDATE    Item
SET              ReorderPoint = @ReorderPoint, RestockLevel = @RestockLevel
WHERE     (ID = @ItemID)";
			this.sqlUpdateItem.Connection = this.sqlConnection1;
			this.sqlUpdateItem.Parameters.AddRange(new System.Data.SqlClient.SqlParameter[] {
												   new System.Data.SqlClient.SqlParameter("@ReorderPoint", System.Data.SqlDbType.Float, 8, "ReorderPoint"),
												   new System.Data.SqlClient.SqlParameter("@RestockLevel", System.Data.SqlDbType.Float, 8, "RestockLevel"),
												   new System.Data.SqlClient.SqlParameter("@ItemID", System.Data.SqlDbType.Int, 4, System.Data.ParameterDirection.Input, false, ((System.Byte)(0)), ((System.Byte)(0)), "ID", System.Data.DataRowVersion.Original, null)});
			// 
			// sqlCheckPurchaseID
			// 
			this.sqlCheckPurchaseID.CommandText = @"SELECT        PurchaseOrderID
FROM            InventoryOffline
WHERE        (PurchaseOrderID = @PurchaseID)";
			this.sqlCheckPurchaseID.Connection = this.sqlConnection1;
			this.sqlCheckPurchaseID.Parameters.AddRange(new System.Data.SqlClient.SqlParameter[] {
												   new System.Data.SqlClient.SqlParameter("@PurchaseID", System.Data.SqlDbType.Int, 4, "PurchaseOrderID")});
			// 
			// sqlDelCmdInvOff
			// 
			this.sqlDelCmdInvOff.CommandText = resources.GetString("sqlDelCmdInvOff.CommandText");
			this.sqlDelCmdInvOff.Connection = this.sqlConnection1;
			this.sqlDelCmdInvOff.Parameters.AddRange(new System.Data.SqlClient.SqlParameter[] {
												   new System.Data.SqlClient.SqlParameter("@PurchaseOrderID", System.Data.SqlDbType.Int, 4, System.Data.ParameterDirection.Input, false, ((System.Byte)(0)), ((System.Byte)(0)), "PurchaseOrderID", System.Data.DataRowVersion.Original, null)});
			// 
			// sqlSelAllCmdSerialByOrderID
			// 
			this.sqlSelAllCmdSerialByOrderID.CommandText = resources.GetString("sqlSelAllCmdSerialByOrderID.CommandText");
			this.sqlSelAllCmdSerialByOrderID.Connection = this.sqlConnection6;
			this.sqlSelAllCmdSerialByOrderID.Parameters.AddRange(new System.Data.SqlClient.SqlParameter[] {
												   new System.Data.SqlClient.SqlParameter("@OrderID", System.Data.SqlDbType.Int, 4, "OrderID")});
			// 
			// sqlSelAllCmdSerialByID
			// 
			this.sqlSelAllCmdSerialByID.CommandText = resources.GetString("sqlSelAllCmdSerialByID.CommandText");
			this.sqlSelAllCmdSerialByID.Connection = this.sqlConnection6;
			this.sqlSelAllCmdSerialByID.Parameters.AddRange(new System.Data.SqlClient.SqlParameter[] {
												   new System.Data.SqlClient.SqlParameter("@ID", System.Data.SqlDbType.Int, 4, "ID")});

		}
		#endregion
		
		private void ClearLastUpdatedSourceColumns() {
			this.sqlUiCmdOrder.Parameters["@LastUpdated"].SourceColumn = null;
			this.sqlUmCmdOrder.Parameters["@LastUpdated"].SourceColumn = null;
			this.sqlUiCmdEntry.Parameters["@LastUpdated"].SourceColumn = null;
			this.sqlUmCmdEntry.Parameters["@LastUpdated"].SourceColumn = null;
		}

		/// <summary>
		/// Returns a DataSet with one table of InventoryOffline rows whose PurchaseOrderID equals
		/// PurchaseID. An empty table means no such rows. The caller's connection is attached
		/// before filling.
		/// </summary>
		public DataSet CheckPurchaseID(SqlConnection con, int PurchaseID) { 
			this.sqlCheckPurchaseID.Connection = con;
			this.sqlCheckPurchaseID.Parameters["@PurchaseID"].Value = PurchaseID;
			SqlDataAdapter da = new SqlDataAdapter(this.sqlCheckPurchaseID);
			DataSet ds = new DataSet();
			da.Fill(ds);
			return ds;
		}

		/// <summary>
		/// Fills ds with one order, selected by ID, plus its entries and serials. The same ID goes
		/// into every select, and all of them run on cn.
		/// </summary>
		public void Load(DataSet ds, int ID, SqlConnection cn, bool HideMatrix) {
			this.sqlSelCmdOrder.Parameters["@ID"].Value = ID;
			this.sqlSelCmdOrder.Connection = cn;
			this.sqlSelCmdEntry1.Parameters["@ID"].Value = ID;
			this.sqlSelCmdEntry1.Connection = cn;
			this.sqlSelCmdEntry2.Parameters["@ID"].Value = ID;
			this.sqlSelCmdEntry2.Connection = cn;
			this.sqlSelCmdEntry3.Parameters["@ID"].Value = ID;
			this.sqlSelCmdEntry3.Connection = cn;
			this.sqlSelCmdEntry4.Parameters["@ID"].Value = ID;
			this.sqlSelCmdEntry4.Connection = cn;
			this.sqlSelCmdSerial.Parameters["@ID"].Value = ID;
			this.sqlSelCmdSerial.Connection = cn;
			using(SqlDataAdapter da = new SqlDataAdapter()) {
				// With Ignore, columns the queries return that ds's tables lack are dropped. The
				// tables' existing schema in ds therefore decides what is kept.
				da.MissingSchemaAction = System.Data.MissingSchemaAction.Ignore;
				da.SelectCommand = this.sqlSelCmdOrder;
				da.Fill(ds, "Order");
				
				da.SelectCommand = this.sqlSelCmdEntry1;
				// Entry queries 1, 2 and 3 all append into "OrderEntry". Fill adds their rows to
				// what is already there, and merges rows by key if the table has a primary key.
				da.Fill(ds, "OrderEntry");
				
				da.SelectCommand = this.sqlSelCmdEntry2;
				da.Fill(ds, "OrderEntry");

				da.SelectCommand = this.sqlSelCmdEntry3;
				da.Fill(ds, "OrderEntry");

				// When HideMatrix is true, the fourth entry query is skipped and its rows never
				// reach "OrderEntry".
				if (!HideMatrix)
				{
					da.SelectCommand = this.sqlSelCmdEntry4;
					da.Fill(ds, "OrderEntry");
				}

				da.SelectCommand = this.sqlSelCmdSerial;
				da.Fill(ds, "SerialEntry");
			}
			// Detaches cn from every select so the shared commands keep no reference to the
			// caller's connection.
			this.sqlSelCmdOrder.Connection = null;
			this.sqlSelCmdEntry1.Connection = null;
			this.sqlSelCmdEntry2.Connection = null;
			this.sqlSelCmdEntry3.Connection = null;
			this.sqlSelCmdEntry4.Connection = null;
			this.sqlSelCmdSerial.Connection = null;
		}
		
		///  <summary>
		///	Update all changes made to the DataSet by calling the appropriate InsertCommand, UpdateCommand or DeleteCommand for each inserted, updated, or deleted row, respectively.
		///  </summary>
		public void Update(DataSet ds, SqlConnection cn, SqlTransaction tr) {
			// One client-side timestamp for this whole save. Every order and entry row inserted or
			// updated here gets the same LastUpdated; serial commands do not use it.
			System.DateTime tempLastUpdated = System.DateTime.Now;
			this.sqlUiCmdOrder.Parameters["@LastUpdated"].Value = tempLastUpdated;
			this.sqlUmCmdOrder.Parameters["@LastUpdated"].Value = tempLastUpdated;
			this.sqlUiCmdEntry.Parameters["@LastUpdated"].Value = tempLastUpdated;
			this.sqlUmCmdEntry.Parameters["@LastUpdated"].Value = tempLastUpdated;
			// Every write command is bound to the caller's connection and transaction. A failure
			// in any step can then be rolled back by the caller as one unit.
			this.sqlUiCmdOrder.Connection = cn;
			this.sqlUiCmdOrder.Transaction = tr;
			this.sqlUmCmdOrder.Connection = cn;
			this.sqlUmCmdOrder.Transaction = tr;
			this.sqlDeleteCmdOrder.Connection = cn;
			this.sqlDeleteCmdOrder.Transaction = tr;
			this.sqlUiCmdEntry.Connection = cn;
			this.sqlUiCmdEntry.Transaction = tr;
			this.sqlUmCmdEntry.Connection = cn;
			this.sqlUmCmdEntry.Transaction = tr;
			this.sqlDeleteCmdEntry.Connection = cn;
			this.sqlDeleteCmdEntry.Transaction = tr;
			this.sqlUiCmdSerial.Connection = cn;
			this.sqlUiCmdSerial.Transaction = tr;
			this.sqlUmCmdSerial.Connection = cn;
			this.sqlUmCmdSerial.Transaction = tr;
			this.sqlDeleteCmdSerial.Connection = cn;
			this.sqlDeleteCmdSerial.Transaction = tr;
			this.sqlDelCmdInvOff.Connection = cn;
			this.sqlDelCmdInvOff.Transaction = tr;
			using(SqlDataAdapter da = new SqlDataAdapter()) {
				da.MissingSchemaAction = System.Data.MissingSchemaAction.Ignore;
				// Deleted serials go first, then deleted entries. Select with
				// DataViewRowState.Deleted passes only deleted rows, so children are removed
				// before an order row that may be deleted next.
				da.DeleteCommand = this.sqlDeleteCmdSerial;
				da.Update(ds.Tables["SerialEntry"].Select("", "", System.Data.DataViewRowState.Deleted));
				da.DeleteCommand = this.sqlDeleteCmdEntry;
				da.Update(ds.Tables["OrderEntry"].Select("", "", System.Data.DataViewRowState.Deleted));
				da.InsertCommand = this.sqlUiCmdOrder;
				da.UpdateCommand = this.sqlUmCmdOrder;
				da.DeleteCommand = this.sqlDeleteCmdOrder;
				// Then inserts, updates and deletes the header, before entries and serials are
				// inserted, so children follow their parent. After each successful Update the
				// adapter accepts changes, so entry rows deleted earlier are gone and are not
				// deleted twice.
				da.Update(ds.Tables["Order"]);
				da.InsertCommand = this.sqlUiCmdEntry;
				da.UpdateCommand = this.sqlUmCmdEntry;
				da.DeleteCommand = this.sqlDeleteCmdEntry;
				da.Update(ds.Tables["OrderEntry"]);
				da.InsertCommand = this.sqlUiCmdSerial;
				da.UpdateCommand = this.sqlUmCmdSerial;
				da.DeleteCommand = this.sqlDeleteCmdSerial;
				da.Update(ds.Tables["SerialEntry"]);
			}

			// Needs at least one row in "Order" after the save; with an empty table the Rows[0]
			// indexer throws. That row's ID is passed as @PurchaseOrderID to the resource-defined
			// command.
			this.sqlDelCmdInvOff.Parameters["@PurchaseOrderID"].Value = ds.Tables["Order"].Rows[0]["ID"];
			this.sqlDelCmdInvOff.ExecuteNonQuery();

			// Detaches connection and transaction from every command used, matching the binding
			// done at the start.
			this.sqlUiCmdOrder.Connection = null;
			this.sqlUiCmdOrder.Transaction = null;
			this.sqlUmCmdOrder.Connection = null;
			this.sqlUmCmdOrder.Transaction = null;
			this.sqlDeleteCmdOrder.Connection = null;
			this.sqlDeleteCmdOrder.Transaction = null;
			this.sqlUiCmdEntry.Connection = null;
			this.sqlUiCmdEntry.Transaction = null;
			this.sqlUmCmdEntry.Connection = null;
			this.sqlUmCmdEntry.Transaction = null;
			this.sqlDeleteCmdEntry.Connection = null;
			this.sqlDeleteCmdEntry.Transaction = null;
			this.sqlUiCmdSerial.Connection = null;
			this.sqlUiCmdSerial.Transaction = null;
			this.sqlUmCmdSerial.Connection = null;
			this.sqlUmCmdSerial.Transaction = null;
			this.sqlDeleteCmdSerial.Connection = null;
			this.sqlDeleteCmdSerial.Transaction = null;
			this.sqlDelCmdInvOff.Connection = null;
			this.sqlDelCmdInvOff.Transaction = null;
		}

        /// <summary>
        /// Opens its own connection and returns, in order: the order's SyncGuid, the linked
        /// PurchaseOrder's SyncGuid (joined through RmsID), the order entries' GUIDs and the
        /// purchase order entries' GUIDs.
        /// </summary>
        public Tuple<Guid, Guid, IEnumerable<Guid>, IEnumerable<Guid>> GetOrderSyncGuid(string connectionString,int orderID)
        {
            Guid orderSyncGUID = Guid.Empty;
            Guid POSyncGUID = Guid.Empty;
            List<Guid> poEntrySyncGUIDs = new List<Guid>();
            List<Guid> orderEntrySyncGUIDs = new List<Guid>();
            using (SqlConnection sqlCon = new SqlConnection(connectionString))
            {
                sqlCon.Open();
                SqlCommand cmd = new SqlCommand("SELECT [POD].[SyncGuid] as [OrderSyncGuid],[po].[SyncGuid] as [purchaseOrderSyncGuid]\r\n                FROM [POD_Order] [POD] WITH (NOLOCK) LEFT OUTER JOIN [PurchaseOrder] [po] WITH (NOLOCK) ON [POD].[RmsID]=[po].[ID]\r\n                WHERE [POD].ID=@orderId", sqlCon);
                cmd.Parameters.AddWithValue("@orderId", orderID);
                using (SqlDataReader reader = cmd.ExecuteReader(CommandBehavior.SequentialAccess))
                {
                    // TryParse sets its out value to Guid.Empty on failure. If there is no row, or
                    // the left join finds no purchase order (NULL becomes ""), the affected GUIDs
                    // stay Empty. The && chain stops at the first failure, so a bad order GUID
                    // leaves the purchase order GUID unparsed.
                    if (reader.Read()
                        && Guid.TryParse(Convert.ToString(reader["OrderSyncGuid"]), out orderSyncGUID)
                        && Guid.TryParse(Convert.ToString(reader["purchaseOrderSyncGuid"]), out POSyncGUID))
                    {
                        reader.Close();
                    }
                }

                // Collects the SyncGuid of every entry of the order. NULL or non-GUID values are
                // skipped rather than added as Empty.
                cmd = new SqlCommand("SELECT SYNCGUID FROM [POD_OrderEntry] WHERE [OrderID]=@OrderID", sqlCon);
                cmd.Parameters.AddWithValue("@OrderID", orderID);
                using (SqlDataReader reader = cmd.ExecuteReader(CommandBehavior.SequentialAccess))
                {
                    while (reader.Read())
                    {
                        Guid orderEntryGuid = Guid.Empty;
                        if (Guid.TryParse(Convert.ToString(reader["SYNCGUID"]), out orderEntryGuid))
                        {
                            orderEntrySyncGUIDs.Add(orderEntryGuid);
                        }
                    }
                    reader.Close();
                }
				// Finds the purchase order through the order's RMSID. If the order does not exist,
				// the subquery is NULL, no rows match, and the list stays empty.
				cmd = new SqlCommand("SELECT SYNCGUID FROM [PurchaseOrderEntry] WHERE [PurchaseOrderID]=(SELECT TOP 1 RMSID FROM \r\n" +
					"                [POD_Order] WHERE ID= @ID)", sqlCon);
                cmd.Parameters.AddWithValue("@ID", orderID);
                using (SqlDataReader reader = cmd.ExecuteReader(CommandBehavior.SequentialAccess))
                {
                    while (reader.Read())
                    {
                        Guid poEntryGuid = Guid.Empty;
                        if (Guid.TryParse(Convert.ToString(reader["SYNCGUID"]), out poEntryGuid))
                            poEntrySyncGUIDs.Add(poEntryGuid);
                    }
                    reader.Close();
                }
            }
            return new Tuple<Guid, Guid, IEnumerable<Guid>, IEnumerable<Guid>>(orderSyncGUID, POSyncGUID, orderEntrySyncGUIDs, poEntrySyncGUIDs);
        }

		/// <summary>
		/// Runs the resource-defined delete for one order ID inside the caller's transaction, then
		/// detaches.
		/// </summary>
		public void Delete(int ID, SqlConnection cn, SqlTransaction tr) {
			this.sqlDelCmdOrder.Parameters["@ID"].Value = ID;
			this.sqlDelCmdOrder.Connection = cn;
			this.sqlDelCmdOrder.Transaction = tr;
			this.sqlDelCmdOrder.ExecuteNonQuery();
			this.sqlDelCmdOrder.Transaction = null;
			this.sqlDelCmdOrder.Connection = null;
		}

		/// <summary>
		/// Looks up an order by Number. With no match, ExecuteScalar returns null and
		/// Convert.ToInt32 turns that into 0, so 0 means the number is unused. With duplicates, the
		/// first ID returned wins.
		/// </summary>
		public int CheckOrderNo(string Number, SqlConnection cn, SqlTransaction tr) {
			this.sqlCheckOrderNo.Connection = cn;
			this.sqlCheckOrderNo.Transaction = tr;
			this.sqlCheckOrderNo.Parameters["@Number"].Value = Number;
			int result = Convert.ToInt32(this.sqlCheckOrderNo.ExecuteScalar());
			this.sqlCheckOrderNo.Transaction = null;
			this.sqlCheckOrderNo.Connection = null;
			return result;
		}

		/// <summary>
		/// Returns OtherPOID of the PurchaseOrder whose ID is rmsID, taken from the first result
		/// set. With no row the result is 0; a NULL OtherPOID makes Convert.ToInt32 throw.
		/// </summary>
		public int GetOtherPOID(int rmsID, SqlConnection cn, SqlTransaction tr) {
			this.sqlGetOtherPOID.Connection = cn;
			this.sqlGetOtherPOID.Transaction = tr;
			sqlGetOtherPOID.Parameters["@ID"].Value = rmsID;
			int result = Convert.ToInt32(this.sqlGetOtherPOID.ExecuteScalar());
			sqlGetOtherPOID.Transaction = null;
			sqlGetOtherPOID.Connection = null;
			return result;
		}

		/// <summary>
		/// Returns true when at least one HQMessage row matches the store, attachment and style.
		/// The reader is closed before returning because the connection cannot run another command
		/// while it is open.
		/// </summary>
		public bool SelectFromHQMessage(int FromStoreID, int AttachmentID, int Style, SqlConnection cn, SqlTransaction tr) {
			bool result = false;
			this.sqlSelectFromHQMessage.Connection = cn;
			this.sqlSelectFromHQMessage.Transaction = tr;
			this.sqlSelectFromHQMessage.Parameters["@FromStoreID"].Value = FromStoreID;
			this.sqlSelectFromHQMessage.Parameters["@AttachmentID"].Value = AttachmentID;
			this.sqlSelectFromHQMessage.Parameters["@Style"].Value = Style;
			SqlDataReader dr = this.sqlSelectFromHQMessage.ExecuteReader();
			while (dr.Read()) {
				result = true;
			}
			dr.Close();
			dr.Dispose();
			this.sqlSelectFromHQMessage.Connection = null;
			this.sqlSelectFromHQMessage.Transaction = null;
			return result;
		}

		/// <summary>
		/// Inserts one HQMessage row with the given status, style, stores and attachment, in the
		/// caller's transaction.
		/// </summary>
		public void InsertIntoHQMessage(int Status, int Style, int FromStoreID, int tostoreid, int AttachmentID, SqlConnection cn, SqlTransaction tr) {  
			this.sqlInsertIntoHQMessage.Connection = cn;
			this.sqlInsertIntoHQMessage.Transaction = tr;
			this.sqlInsertIntoHQMessage.Parameters["@Status"].Value = Status;
			this.sqlInsertIntoHQMessage.Parameters["@Style"].Value = Style;
			this.sqlInsertIntoHQMessage.Parameters["@FromStoreID"].Value = FromStoreID;
			this.sqlInsertIntoHQMessage.Parameters["@tostoreid"].Value = tostoreid;
			this.sqlInsertIntoHQMessage.Parameters["@AttachmentID"].Value = AttachmentID;
			this.sqlInsertIntoHQMessage.ExecuteNonQuery();
			this.sqlInsertIntoHQMessage.Connection = null;
			this.sqlInsertIntoHQMessage.Transaction = null;
		}

		/// <summary>
		/// Like SelectFromHQMessage but also filters on Status. It returns true for one or more
		/// matching rows.
		/// </summary>
		public bool SelectFromHQMessage2(int FromStoreID, int Style, int Status, int AttachmentID, SqlConnection cn, SqlTransaction tr) {
			bool result = false;
			this.sqlSelectFromHQMessage2.Connection = cn;
			this.sqlSelectFromHQMessage2.Transaction = tr;
			this.sqlSelectFromHQMessage2.Parameters["@FromStoreID"].Value = FromStoreID;
			this.sqlSelectFromHQMessage2.Parameters["@Style"].Value = Style;
			this.sqlSelectFromHQMessage2.Parameters["@Status"].Value = Status;
			this.sqlSelectFromHQMessage2.Parameters["@AttachmentID"].Value = AttachmentID;
			SqlDataReader dr = this.sqlSelectFromHQMessage2.ExecuteReader();
			while (dr.Read()) {
				result = true;
			}
			dr.Close();
			dr.Dispose();
			this.sqlSelectFromHQMessage2.Connection = null;
			this.sqlSelectFromHQMessage2.Transaction = null;
			return result;
		}

		/// <summary>
		/// Takes its connection from tr, so tr must be non-null and its connection open. The
		/// resource-defined update receives the ID, unit cost and LastUpdated.
		/// </summary>
		public void UpdateUnitCost(int ID, decimal UnitCost, System.DateTime LastUpdated, SqlTransaction tr) {
			this.sqlUpdateCost.Connection = tr.Connection;
			this.sqlUpdateCost.Transaction = tr;
			this.sqlUpdateCost.Parameters["@ID"].Value = ID;
			this.sqlUpdateCost.Parameters["@UnitCost"].Value = UnitCost;
			this.sqlUpdateCost.Parameters["@LastUpdated"].Value = LastUpdated;
			this.sqlUpdateCost.ExecuteNonQuery();
			this.sqlUpdateCost.Connection = null;
			this.sqlUpdateCost.Transaction = null;
		}
		
		/// <summary>
		/// Sets Status and LastUpdated on Serial rows of the item whose three serial numbers all
		/// match. A table row with NULL in any compared column never matches, because = with NULL
		/// is not true in SQL.
		/// </summary>
		public void UpdatePODSerial(int intItemID, string sn1, string sn2, string sn3, int intstatus, System.DateTime LastUpdated, SqlTransaction tr) {
			RMSPOP.DB.SqlHelper.ExecuteNonQuery(tr,
												CommandType.Text,
												"UPDATE Serial SET Status = @Status, LastUpdated = @LastUpdated WHERE (ItemID = @ItemID) AND (SerialNumber = @SerialNumber) AND (SerialNumber2 = @SerialNumber2) AND (SerialNumber3 = @SerialNumber3)",
												new SqlParameter("@ItemID", intItemID),
												new SqlParameter("@SerialNumber", sn1),
												new SqlParameter("@SerialNumber2", sn2),
												new SqlParameter("@SerialNumber3", sn3),
												new SqlParameter("@Status", intstatus),
												new SqlParameter("@LastUpdated", LastUpdated));
		}

		/// <summary>
		/// Adds to the stored quantity rather than replacing it. For example, QtyInvoiced 3 with
		/// QtyToInvoice 2 becomes 5, and a negative value lowers it.
		/// </summary>
		public void SetInvoicedQty(int ID, double QtyToInvoice, System.DateTime LastUpdated, SqlTransaction tr) {
			this.sqlSetInvoicedQty.Connection = tr.Connection;
			this.sqlSetInvoicedQty.Transaction = tr;
			this.sqlSetInvoicedQty.Parameters["@ID"].Value = ID;
			this.sqlSetInvoicedQty.Parameters["@QtyToInvoice"].Value = QtyToInvoice;
			this.sqlSetInvoicedQty.Parameters["@LastUpdated"].Value = LastUpdated;
			this.sqlSetInvoicedQty.ExecuteNonQuery();
			this.sqlSetInvoicedQty.Connection = null;
			this.sqlSetInvoicedQty.Transaction = null;
		}

		/// <summary>
		/// Recomputes the order's InvStatus. QtyOpen counts entries whose QtyReceived differs from
		/// QtyInvoiced. Only Status 5 with QtyOpen 0 yields Closed; every other case yields None.
		/// For example, Status 5 with entries received 10/invoiced 10 gives Closed, while Status 5
		/// with one entry at 10/8 gives None.
		/// </summary>
		public void TestInvoiceStatus(int ID, System.DateTime LastUpdated, SqlTransaction tr) {
			InvoiceStatus newInvStatus = InvoiceStatus.None;
			InvoiceStatus storedInvStatus = InvoiceStatus.None;
			SqlDataReader dr = RMSPOP.DB.SqlHelper.ExecuteReader(tr,
																 CommandType.Text,
																 "SELECT ID, Status, InvStatus, (SELECT COUNT(*) FROM POD_OrderEntry WHERE (OrderID = POD_Order.ID) AND (QtyReceived <> QtyInvoiced)) AS QtyOpen FROM POD_Order WHERE (ID = @ID)",
																 new SqlParameter("@ID", ID));
			
			if (dr.Read()) {
				// GetInt32 throws if InvStatus is NULL. If no row is read, both statuses stay None
				// and nothing is written.
				storedInvStatus = (InvoiceStatus)dr.GetInt32(2);
				if (dr.GetInt32(1) == 5)
				{
					if (Convert.ToInt32(dr[3]) == 0) {
						newInvStatus = InvoiceStatus.Closed;
					}
				}
            }
			
			// The reader must be closed before the update below runs on the same transaction's
			// connection.
			dr.Close();
			
			// Writes only when the status changes, so an order already at the computed status
			// keeps its LastUpdated.
			if (storedInvStatus != newInvStatus)
				RMSPOP.DB.SqlHelper.ExecuteNonQuery(tr,
													CommandType.Text,
													"UPDATE POD_Order SET InvStatus = @InvStatus, LastUpdated = @LastUpdated WHERE (ID = @ID)",
													new SqlParameter("@ID", ID),
													new SqlParameter("@InvStatus", (int)newInvStatus),
													new SqlParameter("@LastUpdated", LastUpdated));
		}

        /// <summary>
        /// Sets both Status and DelStatus to intStatus; LastUpdated comes from the server clock
        /// through GETDATE(). No transaction is attached, and the connection stays assigned after
        /// the call.
        /// </summary>
        public void UpdateOrder(SqlConnection cn, int intID, int intStatus)
        {
            this.sqlUpdateOrder.Connection = cn;
            this.sqlUpdateOrder.Parameters["@ID"].Value = intID;
            this.sqlUpdateOrder.Parameters["@Status"].Value = intStatus;
            this.sqlUpdateOrder.Parameters["@DelStatus"].Value = intStatus;
            this.sqlUpdateOrder.ExecuteNonQuery();
        }

        /// <summary>
        /// Replaces QtyReceived on one entry; it does not add to it as SetInvoicedQty does.
        /// </summary>
        public void UpdateOrderEntry(SqlConnection cn, int intID, double dblQtyReceived)
        {
            this.sqlUpdateOrderEntry.Connection = cn;
            this.sqlUpdateOrderEntry.Parameters["@ID"].Value = intID;
            this.sqlUpdateOrderEntry.Parameters["@QtyReceived"].Value = dblQtyReceived;
            this.sqlUpdateOrderEntry.ExecuteNonQuery();
        }

        /// <summary>
        /// Deletes only the header row. Entries are removed separately through DeleteOrderEntry.
        /// </summary>
        public void DeleteOrder(SqlConnection cn, int intID)
        {
            this.sqlDeleteOrder.Connection = cn;
            this.sqlDeleteOrder.Parameters["@ID"].Value = intID;
            this.sqlDeleteOrder.ExecuteNonQuery();
        }

        /// <summary>
        /// Deletes every entry of the given order in one statement.
        /// </summary>
        public void DeleteOrderEntry(SqlConnection cn, int intOrderID)
        {
            this.sqlDeleteOrderEntry.Connection = cn;
            this.sqlDeleteOrderEntry.Parameters["@OrderID"].Value = intOrderID;
            this.sqlDeleteOrderEntry.ExecuteNonQuery();
        }

        /// <summary>
        /// The arguments come in the order restock level, then reorder point, while the SQL sets
        /// ReorderPoint first. Each value is assigned by parameter name, so the order does not
        /// matter.
        /// </summary>
        public void UpdateItemTable(SqlConnection cn, int intItemID, double dblRestockLevel, double dblReorderPoint)
        {
            this.sqlUpdateItem.Connection = cn;
            this.sqlUpdateItem.Parameters["@ItemID"].Value = intItemID;
            this.sqlUpdateItem.Parameters["@ReorderPoint"].Value = dblReorderPoint;
            this.sqlUpdateItem.Parameters["@RestockLevel"].Value = dblRestockLevel;
            this.sqlUpdateItem.ExecuteNonQuery();
        }

		/// <summary>
		/// Stores the flag as XML, an ExtendedProperties element holding one Property named
		/// ViewLocalCurrency of type System.Int16 with value 1 for true or 0 for false. It updates
		/// the order's POD_orderExt row and inserts one if none exists.
		/// </summary>
		public void MemorizeViewLocalCurrency(SqlConnection con, int orderID,bool viewLocalCurrency) {
			SqlCommand cmd = null;
			var xml = new XElement("ExtendedProperties",
								   new XElement("Property", new XAttribute("Name", "ViewLocalCurrency"), new XAttribute("Type", "System.Int16"), Convert.ToInt16(viewLocalCurrency))).ToString();
			cmd = new SqlCommand("UPDATE [POD_orderExt] SET xmlData = @xmlData WHERE [POD_OrderID]=@orderID", con);
			cmd.Parameters.AddWithValue("@xmlData", xml);
			cmd.Parameters.AddWithValue("@OrderID", orderID);
			cmd.ExecuteNonQuery();
			var updatedRecordCnt = cmd.ExecuteNonQuery();
			// A zero count means the order has no POD_orderExt row. The same command, with the
			// same parameters, is then reused as an INSERT.
			if (updatedRecordCnt != 0) return;
			cmd.CommandText = @"INSERT INTO [POD_orderExt]([POD_OrderID],[XmlData])Values(
                @OrderID,@xmlData)";
			cmd.ExecuteNonQuery();
		}

		/// <summary>
		/// Reads the ViewLocalCurrency property as smallint, with ISNULL giving 0 when the property
		/// is missing. The result is null only when the order has no POD_OrderExt row at all;
		/// otherwise nonzero means true. For example, a row without the property gives false.
		/// </summary>
		public bool? GetOption_ViewLocalCurrency(SqlConnection con,int orderID) {
			var cmd = new SqlCommand(@"SELECT Isnull(xmldata.value('(ExtendedProperties/Property[@Name=''ViewLocalCurrency''][1])[1]','smallint'),0) 
                    FROM POD_OrderExt where POD_OrderId=@OrderId", con);
			cmd.Parameters.AddWithValue("@OrderId", orderID);
			var scalar = cmd.ExecuteScalar();
			return scalar == null ? null : (bool?)(Convert.ToInt16(scalar) != 0);
		}

        /// <summary>
        /// Inserts one transfer log row and, in the same batch, reads it back through
        /// SCOPE_IDENTITY. DateTransferred comes from the server clock. If con has a pending local
        /// transaction, tran must be that transaction, or SqlCommand refuses to execute.
        /// </summary>
        public void CreateInventoryTransferLogEntry(SqlConnection con, InventoryTransferLog logEntry, SqlTransaction tran = null)
        {
			using (var cmd = new SqlCommand(@"Insert InventoryTransferLog(ReferenceID, ReferenceEntryID, ItemID, DetailID, Quantity, DateTransferred, StoreID, CashierID, [Type], ReasonCodeID, Cost) VALUES (@ReferenceID, @ReferenceEntryID, @ItemID, @DetailID, @Quantity, GetDate(), @StoreID, @CashierID, @Type, @ReasonCodeID, @Cost);Select * from InventoryTransferLog where ID = SCOPE_IDENTITY()", con))
            {
				cmd.Transaction = tran;
				cmd.Parameters.AddRange(new[]{    
                                    new SqlParameter("@ReferenceID", logEntry.ReferenceID),
                                    new SqlParameter("@ReferenceEntryID", logEntry.ReferenceEntryID),
                                    new SqlParameter("@ItemID", logEntry.ItemID),
                                    new SqlParameter("@DetailID", logEntry.DetailID),
                                    new SqlParameter("@Quantity", logEntry.Quantity),
                                    new SqlParameter("@StoreID", logEntry.StoreID),
                                    new SqlParameter("@CashierID", logEntry.CashierID),
                                    new SqlParameter("@Type", logEntry.Type),
                                    new SqlParameter("@ReasonCodeID", logEntry.ReasonCodeID),
                                    new SqlParameter("@Cost", logEntry.Cost)
                                    
                        });
				using (var dr = cmd.ExecuteReader())

					if (dr.Read())
					{
						// Copies the generated ID and the stored ComputedQuantity back onto the
						// caller's logEntry object.
						logEntry.ID = Convert.ToInt32(dr["ID"]);
						logEntry.ComputedQuantity = Convert.ToDouble(dr["ComputedQuantity"]);
						dr.Close();
					}
			}
		}

        /// <summary>
        /// Returns the SyncGuids of PurchaseOrderEntry rows whose IDs are in deletedItems. The
        /// array must be non-empty, because an empty one produces "IN ()", which SQL Server
        /// rejects. Values that do not parse as GUIDs are skipped.
        /// </summary>
        public IEnumerable<Guid> GetSyncGuidsOfDeletedPurchaseOrderEntries(SqlConnection con, int[] deletedItems)
        {
            var cmd = new SqlCommand("SELECT [SyncGuid] FROM [PurchaseOrderEntry] WHERE [ID] IN (" + String.Join(",", deletedItems) + ")", con);
            var guidList = new List<Guid>();
            using (var dr = cmd.ExecuteReader())
                while (dr.Read())
                {
                    Guid guid;
                    if (Guid.TryParse(Convert.ToString(dr["SyncGuid"]), out guid))
                        guidList.Add(guid);
                }
            return guidList;
        }

        /// <summary>
        /// Same lookup as the previous method against POD_OrderEntry, with the same non-empty
        /// requirement and the same skipping of unparsable values.
        /// </summary>
        public IEnumerable<Guid> GetSyncGuidsOfDeletedPOD_OrderEntries(SqlConnection con, int[] deletedItems)
        {
            var cmd = new SqlCommand("SELECT [SyncGuid] FROM [POD_OrderEntry] WHERE [ID] IN (" + String.Join(",", deletedItems) + ")", con);
            var guidList = new List<Guid>();
            using (var dr = cmd.ExecuteReader())
                while (dr.Read())
                {
                    Guid guid;
                    if (Guid.TryParse(Convert.ToString(dr["SyncGuid"]), out guid))
                        guidList.Add(guid);
                }
            return guidList;
        }

		/// <summary>
		/// Returns the order's DocType as a PurchaseOrderType. A missing order gives null from
		/// ExecuteScalar, which converts to 0. A DocType outside the short range makes
		/// Convert.ToInt16 throw.
		/// </summary>
		public PurchaseOrderType GetOrderTypeFromOrderId(string connectionString,int orderId)
		{
			short orderType = 0;
			using(var con=new SqlConnection(connectionString))
			{
				con.Open();
				var cmd = new SqlCommand(@"SELECT [DocType] FROM [POD_ORDER] WHERE 
                            ID=@OrderID", con);
				cmd.Parameters.AddWithValue("@OrderID", orderId);
				orderType = Convert.ToInt16(cmd.ExecuteScalar());
			}
			return (PurchaseOrderType)orderType;
		}

		/// <summary>
		/// Returns one tuple per serial of the order: the three serial numbers, the serial's ID and
		/// its EntryID. It uses its own connection, which is disposed when the method returns.
		/// </summary>
		public List<Tuple<string, string, string, int, int>> LoadSerialByOrderID(string connectionString,int orderID)
		{
			var sn1 = string.Empty;
			var sn2 = string.Empty;
			var sn3 = string.Empty;
			var id = 0;
			var entryId = 0;
			var result = new List<Tuple<string, string, string, int, int>>();
			using(var con=new SqlConnection(connectionString))
			{
				con.Open();
				sqlSelAllCmdSerialByOrderID.Parameters["@OrderID"].Value = orderID;
				sqlSelAllCmdSerialByOrderID.Connection = con;
				result = new List<Tuple<string, string, string, int, int>>();
					using (var serialReader = sqlSelAllCmdSerialByOrderID.ExecuteReader())
					{
						while (serialReader.Read())
						{
							int parsedId;
							int parsedEntryId;
							sn1 = Convert.ToString(serialReader["SerialNumber1"]);
							sn2 = Convert.ToString(serialReader["SerialNumber2"]);
							sn3 = Convert.ToString(serialReader["SerialNumber3"]);
							// id and entryId are declared outside the loop. A value that fails to
							// parse therefore keeps the previous row's number, or 0 on the first
							// row.
							if (int.TryParse(Convert.ToString(serialReader["ID"]), out parsedId)) id = parsedId;
							if (int.TryParse(Convert.ToString(serialReader["EntryID"]), out parsedEntryId)) entryId = parsedEntryId;
							result.Add(Tuple.Create<string, string, string, int, int>(sn1, sn2, sn3, id, entryId));
						}
					}
			}
			return result;
		}

		public List<Tuple<string, string, string, int, int>> LoadSerialByID(string connectionString,int id)
		{
			var sn1 = string.Empty;
			var sn2 = string.Empty;
			var sn3 = string.Empty;
			var serialID = 0;
			var entryId = 0;
			var result = new List<Tuple<string, string, string, int, int>>();
			using(var con=new SqlConnection(connectionString))
			{
				con.Open();
				sqlSelAllCmdSerialByID.Parameters["@ID"].Value = id;
				sqlSelAllCmdSerialByID.Connection = con;
				result = new List<Tuple<string, string, string, int, int>>();
					using (var serialReader = sqlSelAllCmdSerialByID.ExecuteReader())
					{
						while (serialReader.Read())
						{
							int parsedId;
							int parsedEntryId;
							sn1 = Convert.ToString(serialReader["SerialNumber1"]);
							sn2 = Convert.ToString(serialReader["SerialNumber2"]);
							sn3 = Convert.ToString(serialReader["SerialNumber3"]);
							// As in LoadSerialByOrderID, an unparsable ID or EntryID keeps the
							// previous row's value, or 0 on the first row.
							if (int.TryParse(Convert.ToString(serialReader["ID"]), out parsedId)) serialID = parsedId;
							if (int.TryParse(Convert.ToString(serialReader["EntryID"]), out parsedEntryId)) entryId = parsedEntryId;
							result.Add(Tuple.Create<string, string, string, int, int>(sn1, sn2, sn3, serialID, entryId));
						}
					}
			}
			return result;
		}
	}
}
