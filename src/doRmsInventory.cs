/*
 * Data access for inventory bookkeeping on SQL Server: transfer entries, serial-number rows, and
 * item quantity, cost, price and supplier-cost updates. InitializeComponent builds each SqlCommand
 * once with its SQL text and typed parameters, and the public methods reuse those shared command
 * objects. Each method points its command at the caller's transaction and connection, fills the
 * parameter values, executes, then detaches both again, so every call runs inside the caller's
 * transaction. Because the commands are instance fields, calls on one instance must not overlap.
 * AddAddInvTransfer runs DeleteSerial, then a serial insert, then the transfer insert, in that
 * order.
 */
using System;
using System.Text;
using System.Linq;
using System.Data;
using System.Data.SqlClient;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;


namespace MELDADEX.POP.DB
{
	/// <summary>
	/// Kept out of the designer toolbox; the component is only created from code or from a
	/// containing designer surface.
	/// </summary>
	[ToolboxItem(false)]
	public class doRmsInventory : System.ComponentModel.Component
	{
		/// <summary>
		/// Adding itself to the container means disposing that container also disposes this
		/// component.
		/// </summary>
		public doRmsInventory(IContainer container)
		{
			///
			/// Required for Windows.Forms Class Composition Designer support
			///
			container.Add(this);
			InitializeComponent();
		}

		public doRmsInventory()
		{
			//
			// This call is required by the Component Designer.
			//
			InitializeComponent();
		}

		#region Component Designer generated code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Child components are released only on an explicit Dispose call, not from a
			// finalizer.
			if (disposing)
			{
				if (components != null)
					components.Dispose();
			}
			base.Dispose(disposing);
		}

		#endregion

		/// <summary>
		/// Every command starts bound to this design-time connection, but each method replaces it
		/// with the transaction's connection before executing.
		/// </summary>
		private System.Data.SqlClient.SqlConnection sqlConnection1;
		private System.Data.SqlClient.SqlCommand sqlAddSerial;
		private System.Data.SqlClient.SqlCommand sqlInvTransferInsert;
		private System.Data.SqlClient.SqlCommand sqlItemSelect;
		private System.Data.SqlClient.SqlCommand sqlUpdateItemCost;
		private System.Data.SqlClient.SqlCommand sqlItemUpdateQty;
		/// <summary>
		/// Same quantity delta as sqlItemUpdateQty, but this one leaves LastReceived untouched.
		/// </summary>
		private System.Data.SqlClient.SqlCommand sqlItemUpdateQty_TO;
		private System.Data.SqlClient.SqlCommand sqlSupplierListUpdateCost;
		/// <summary>
		/// Its SQL and parameters match sqlUpdateItemCost; SetItemCost uses this one and
		/// SetItemAvgCost uses the other.
		/// </summary>
		private System.Data.SqlClient.SqlCommand sqlItemUpdateCostLastWC;
		private System.Data.SqlClient.SqlCommand sqlItemUpdateLastCost;
		private System.Data.SqlClient.SqlCommand sqlSerialUpdate;
		private System.Data.SqlClient.SqlCommand sqlDeleteSerial;
		private System.Data.SqlClient.SqlCommand sqlSelectIDSerial;
		private System.Data.SqlClient.SqlCommand sqlSelectBreakGroup;
		private System.Data.SqlClient.SqlCommand sqlItemUpdatePrice;
		/// <summary>
		/// Updates child rows by ParentItem rather than by ID, dividing the parent cost by each
		/// child's own ParentQuantity.
		/// </summary>
		private System.Data.SqlClient.SqlCommand sqlItemUpdateAvgCost;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(doRmsInventory));
			this.sqlConnection1 = new System.Data.SqlClient.SqlConnection();
			this.sqlAddSerial = new System.Data.SqlClient.SqlCommand();
			this.sqlInvTransferInsert = new System.Data.SqlClient.SqlCommand();
			this.sqlItemSelect = new System.Data.SqlClient.SqlCommand();
			this.sqlItemUpdateCostLastWC = new System.Data.SqlClient.SqlCommand();
			this.sqlItemUpdateQty = new System.Data.SqlClient.SqlCommand();
			this.sqlItemUpdateQty_TO = new System.Data.SqlClient.SqlCommand();
			this.sqlSupplierListUpdateCost = new System.Data.SqlClient.SqlCommand();
			this.sqlUpdateItemCost = new System.Data.SqlClient.SqlCommand();
			this.sqlItemUpdateAvgCost = new System.Data.SqlClient.SqlCommand();
			this.sqlItemUpdateLastCost = new System.Data.SqlClient.SqlCommand();
			this.sqlSerialUpdate = new System.Data.SqlClient.SqlCommand();
			this.sqlDeleteSerial = new System.Data.SqlClient.SqlCommand();
			this.sqlSelectIDSerial = new System.Data.SqlClient.SqlCommand();
			this.sqlSelectBreakGroup = new System.Data.SqlClient.SqlCommand();
			this.sqlItemUpdatePrice = new System.Data.SqlClient.SqlCommand();
			// 
			// sqlConnection1
			// 
			this.sqlConnection1.ConnectionString = "Data Source=dbserver.example\\SQL2014;Initial Catalog=EFT_MELDADEX;Integrated Security=True";
			this.sqlConnection1.FireInfoMessageEventOnUserErrors = false;
			// 
			// sqlAddSerial
			// 
			this.sqlAddSerial.CommandText = resources.GetString("sqlAddSerial.CommandText");
			this.sqlAddSerial.Connection = this.sqlConnection1;
			this.sqlAddSerial.Parameters.AddRange(new System.Data.SqlClient.SqlParameter[] {
            new System.Data.SqlClient.SqlParameter("@ItemID", System.Data.SqlDbType.Int, 4, "ItemID"),
            new System.Data.SqlClient.SqlParameter("@SerialNumber", System.Data.SqlDbType.NVarChar, 50, "SerialNumber"),
            new System.Data.SqlClient.SqlParameter("@SerialNumber2", System.Data.SqlDbType.NVarChar, 50, "SerialNumber2"),
            new System.Data.SqlClient.SqlParameter("@SerialNumber3", System.Data.SqlDbType.NVarChar, 50, "SerialNumber3"),
            new System.Data.SqlClient.SqlParameter("@Status", System.Data.SqlDbType.Int, 4, "Status"),
            new System.Data.SqlClient.SqlParameter("@StoreID", System.Data.SqlDbType.Int, 4, "StoreID"),
            new System.Data.SqlClient.SqlParameter("@LastUpdated", System.Data.SqlDbType.DateTime, 8, "LastUpdated")});
			// 
			// sqlInvTransferInsert
			// 
			this.sqlInvTransferInsert.CommandText = resources.GetString("sqlAddInvTransfer.CommandText");
			this.sqlInvTransferInsert.Connection = this.sqlConnection1;
			this.sqlInvTransferInsert.Parameters.AddRange(new System.Data.SqlClient.SqlParameter[] {
            new System.Data.SqlClient.SqlParameter("@ItemID", System.Data.SqlDbType.Int, 4, "ItemID"),
            new System.Data.SqlClient.SqlParameter("@Type", System.Data.SqlDbType.Int, 4, "Type"),
            new System.Data.SqlClient.SqlParameter("@ReferenceID", System.Data.SqlDbType.Int, 4, "ReferenceID"),
            new System.Data.SqlClient.SqlParameter("@ReferenceEntryID", System.Data.SqlDbType.Int, 4, "ReferenceEntryID"),
            new System.Data.SqlClient.SqlParameter("@DetailID", System.Data.SqlDbType.Int, 4, "DetailID"),
            new System.Data.SqlClient.SqlParameter("@Quantity", System.Data.SqlDbType.Float, 8, "Quantity"),
            new System.Data.SqlClient.SqlParameter("@Cost", System.Data.SqlDbType.Money, 8, "Cost"),
            new System.Data.SqlClient.SqlParameter("@DateTransferred", System.Data.SqlDbType.DateTime, 8, "DateTransferred"),
            new System.Data.SqlClient.SqlParameter("@StoreID", System.Data.SqlDbType.Int, 4, "StoreID"),
            new System.Data.SqlClient.SqlParameter("@BatchNumber", System.Data.SqlDbType.Int, 4, "BatchNumber"),
            new System.Data.SqlClient.SqlParameter("@CashierID", System.Data.SqlDbType.Int, 4, "CashierID"),
            new System.Data.SqlClient.SqlParameter("@ReasonCodeID", System.Data.SqlDbType.Int, 4, "ReasonCodeID")});
			// 
			// sqlItemSelect
			// 
			this.sqlItemSelect.CommandText = "SELECT ID, Quantity, Cost, LastCost, LastUpdated FROM Item WHERE (ID = @ID)";
			this.sqlItemSelect.Connection = this.sqlConnection1;
			this.sqlItemSelect.Parameters.AddRange(new System.Data.SqlClient.SqlParameter[] {
            new System.Data.SqlClient.SqlParameter("@ID", System.Data.SqlDbType.Int, 4, "ID")});
			// 
			// sqlItemUpdateCostLastWC
			// 
			this.sqlItemUpdateCostLastWC.CommandText = "UPDATE Item SET Cost = @Cost, LastCost = @LastCost, LastUpdated = @LastUpdated WH" +
	"ERE (ID = @ID)";
			this.sqlItemUpdateCostLastWC.Connection = this.sqlConnection1;
			this.sqlItemUpdateCostLastWC.Parameters.AddRange(new System.Data.SqlClient.SqlParameter[] {
            new System.Data.SqlClient.SqlParameter("@Cost", System.Data.SqlDbType.Money, 8, "Cost"),
            new System.Data.SqlClient.SqlParameter("@LastCost", System.Data.SqlDbType.Money, 8, "LastCost"),
            new System.Data.SqlClient.SqlParameter("@LastUpdated", System.Data.SqlDbType.DateTime, 8, "LastUpdated"),
            new System.Data.SqlClient.SqlParameter("@ID", System.Data.SqlDbType.Int, 4, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "ID", System.Data.DataRowVersion.Original, null)});
			// 
			// sqlItemUpdateQty
			// 
			this.sqlItemUpdateQty.CommandText = "UPDATE Item SET Quantity = Quantity + @Quantity, LastUpdated = @LastUpdated, Las" +
	"tReceived = @LastUpdated WHERE (ID = @ID)";
			this.sqlItemUpdateQty.Connection = this.sqlConnection1;
			this.sqlItemUpdateQty.Parameters.AddRange(new System.Data.SqlClient.SqlParameter[] {
            new System.Data.SqlClient.SqlParameter("@Quantity", System.Data.SqlDbType.Float, 8, "Quantity"),
            new System.Data.SqlClient.SqlParameter("@LastUpdated", System.Data.SqlDbType.DateTime, 8, "LastUpdated"),
            new System.Data.SqlClient.SqlParameter("@ID", System.Data.SqlDbType.Int, 4, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "ID", System.Data.DataRowVersion.Original, null)});
			// 
			// sqlItemUpdateQty_TO
			// 
			this.sqlItemUpdateQty_TO.CommandText = "UPDATE Item SET Quantity = Quantity + @Quantity, LastUpdated = @LastUpdated WHER" +
	"E (ID = @ID)";
			this.sqlItemUpdateQty_TO.Connection = this.sqlConnection1;
			this.sqlItemUpdateQty_TO.Parameters.AddRange(new System.Data.SqlClient.SqlParameter[] {
            new System.Data.SqlClient.SqlParameter("@Quantity", System.Data.SqlDbType.Float, 8, "Quantity"),
            new System.Data.SqlClient.SqlParameter("@LastUpdated", System.Data.SqlDbType.DateTime, 8, "LastUpdated"),
            new System.Data.SqlClient.SqlParameter("@ID", System.Data.SqlDbType.Int, 4, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "ID", System.Data.DataRowVersion.Original, null)});
			// 
			// sqlSupplierListUpdateCost
			// 
			this.sqlSupplierListUpdateCost.CommandText = "UPDATE SupplierList SET Cost = @Cost WHERE (ItemID = @ItemID) AND (SupplierID = " +
	"@SupplierID)";
			this.sqlSupplierListUpdateCost.Connection = this.sqlConnection1;
			this.sqlSupplierListUpdateCost.Parameters.AddRange(new System.Data.SqlClient.SqlParameter[] {
            new System.Data.SqlClient.SqlParameter("@Cost", System.Data.SqlDbType.Money, 8, "Cost"),
            new System.Data.SqlClient.SqlParameter("@ItemID", System.Data.SqlDbType.Int, 4, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "ItemID", System.Data.DataRowVersion.Original, null),
            new System.Data.SqlClient.SqlParameter("@SupplierID", System.Data.SqlDbType.Int, 4, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "SupplierID", System.Data.DataRowVersion.Original, null)});
			// 
			// sqlUpdateItemCost
			// 
			this.sqlUpdateItemCost.CommandText = @"UPDATE       Item
SET                Cost = @Cost, LastCost = @LastCost, LastUpdated = @LastUpdated
WHERE        (ID = @ID)";
			this.sqlUpdateItemCost.Connection = this.sqlConnection1;
			this.sqlUpdateItemCost.Parameters.AddRange(new System.Data.SqlClient.SqlParameter[] {
            new System.Data.SqlClient.SqlParameter("@Cost", System.Data.SqlDbType.Money, 8, "Cost"),
            new System.Data.SqlClient.SqlParameter("@LastCost", System.Data.SqlDbType.Money, 8, "LastCost"),
            new System.Data.SqlClient.SqlParameter("@LastUpdated", System.Data.SqlDbType.DateTime, 8, "LastUpdated"),
            new System.Data.SqlClient.SqlParameter("@ID", System.Data.SqlDbType.Int, 4, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "ID", System.Data.DataRowVersion.Original, null)});
			// 
			// sqlItemUpdateAvgCost
			// 
			this.sqlItemUpdateAvgCost.CommandText = @"UPDATE       Item
SET                Cost = @ParentCost / ParentQuantity, LastCost = @ParentCost / ParentQuantity, LastUpdated = @LastUpdated
WHERE        (ParentItem = @ParentID)";
			this.sqlItemUpdateAvgCost.Connection = this.sqlConnection1;
			this.sqlItemUpdateAvgCost.Parameters.AddRange(new System.Data.SqlClient.SqlParameter[] {
            new System.Data.SqlClient.SqlParameter("@ParentCost", System.Data.SqlDbType.Money, 8, "Cost"),
            new System.Data.SqlClient.SqlParameter("@LastUpdated", System.Data.SqlDbType.DateTime, 8, "LastUpdated"),
            new System.Data.SqlClient.SqlParameter("@ParentID", System.Data.SqlDbType.Int, 4, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "ParentItem", System.Data.DataRowVersion.Original, null)});
			// 
			// sqlItemUpdateLastCost
			// 
			this.sqlItemUpdateLastCost.CommandText = "UPDATE Item SET LastCost = @LastCost, LastUpdated = @LastUpdated WHERE (ID = @ID" +
	")";
			this.sqlItemUpdateLastCost.Connection = this.sqlConnection1;
			this.sqlItemUpdateLastCost.Parameters.AddRange(new System.Data.SqlClient.SqlParameter[] {
            new System.Data.SqlClient.SqlParameter("@LastCost", System.Data.SqlDbType.Money, 8, "LastCost"),
            new System.Data.SqlClient.SqlParameter("@LastUpdated", System.Data.SqlDbType.DateTime, 8, "LastUpdated"),
            new System.Data.SqlClient.SqlParameter("@ID", System.Data.SqlDbType.Int, 4, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "ID", System.Data.DataRowVersion.Original, null)});
			// 
			// sqlSerialUpdate
			// 
			this.sqlSerialUpdate.CommandText = "Update Serial SET Status=@Status, LastUpdated=@LastUpdated WHere ItemID =@ItemId" +
	" AND SerialNumber=@SerialNumber AND SerialNumber2=@SerialNumber2 AND SerialNumbe" +
	"r3=@SerialNumber3";
			this.sqlSerialUpdate.Connection = this.sqlConnection1;
			this.sqlSerialUpdate.Parameters.AddRange(new System.Data.SqlClient.SqlParameter[] {
            new System.Data.SqlClient.SqlParameter("@ItemID", System.Data.SqlDbType.Int, 4, "ItemID"),
            new System.Data.SqlClient.SqlParameter("@SerialNumber", System.Data.SqlDbType.NVarChar, 50, "SerialNumber"),
            new System.Data.SqlClient.SqlParameter("@SerialNumber2", System.Data.SqlDbType.NVarChar, 50, "SerialNumber2"),
            new System.Data.SqlClient.SqlParameter("@SerialNumber3", System.Data.SqlDbType.NVarChar, 50, "SerialNumber3"),
            new System.Data.SqlClient.SqlParameter("@Status", System.Data.SqlDbType.Int, 4, "Status"),
            new System.Data.SqlClient.SqlParameter("@LastUpdated", System.Data.SqlDbType.DateTime, 8, "LastUpdated")});
			// 
			// sqlDeleteSerial
			// 
			this.sqlDeleteSerial.CommandText = "DELETE FROM Serial WHERE ItemID =@ItemId AND SerialNumber=@SerialNumber AND Seri" +
	"alNumber2=@SerialNumber2 AND SerialNumber3=@SerialNumber3";
			this.sqlDeleteSerial.Connection = this.sqlConnection1;
			this.sqlDeleteSerial.Parameters.AddRange(new System.Data.SqlClient.SqlParameter[] {
            new System.Data.SqlClient.SqlParameter("@ItemID", System.Data.SqlDbType.Int, 4, "ItemID"),
            new System.Data.SqlClient.SqlParameter("@SerialNumber", System.Data.SqlDbType.NVarChar, 50, "SerialNumber"),
            new System.Data.SqlClient.SqlParameter("@SerialNumber2", System.Data.SqlDbType.NVarChar, 50, "SerialNumber2"),
            new System.Data.SqlClient.SqlParameter("@SerialNumber3", System.Data.SqlDbType.NVarChar, 50, "SerialNumber3")});
			// 
			// sqlSelectIDSerial
			// 
			this.sqlSelectIDSerial.CommandText = @"Select Id From Serial Where ItemID =@ItemId AND SerialNumber=@SerialNumber AND SerialNumber2=@SerialNumber2 AND SerialNumber3=@SerialNumber3";
			this.sqlSelectIDSerial.Connection = this.sqlConnection1;
			this.sqlSelectIDSerial.Parameters.AddRange(new System.Data.SqlClient.SqlParameter[] {
            new System.Data.SqlClient.SqlParameter("@ItemID", System.Data.SqlDbType.Int, 4, "ItemID"),
            new System.Data.SqlClient.SqlParameter("@SerialNumber", System.Data.SqlDbType.NVarChar, 50, "SerialNumber"),
            new System.Data.SqlClient.SqlParameter("@SerialNumber2", System.Data.SqlDbType.NVarChar, 50, "SerialNumber2"),
            new System.Data.SqlClient.SqlParameter("@SerialNumber3", System.Data.SqlDbType.NVarChar, 50, "SerialNumber3")});
			// 
			// sqlSelectBreakGroup
			// 
			this.sqlSelectBreakGroup.CommandText = @"SELECT     ID  FROM         RRUD_BreakGroup
WHERE     (BRItemID = @ItemID)";
			this.sqlSelectBreakGroup.Connection = this.sqlConnection1;
			this.sqlSelectBreakGroup.Parameters.AddRange(new System.Data.SqlClient.SqlParameter[] {
            new System.Data.SqlClient.SqlParameter("@ItemID", System.Data.SqlDbType.Int, 4, "BRItemID")});
			// 
			// sqlItemUpdatePrice
			// 
			this.sqlItemUpdatePrice.CommandText = @"UPDATE       Item
SET                Price = @NewPrice, LastUpdated = @LastUpdated
WHERE        (ID = @ID) AND (Price = @Price)";
			this.sqlItemUpdatePrice.Connection = this.sqlConnection1;
			this.sqlItemUpdatePrice.Parameters.AddRange(new System.Data.SqlClient.SqlParameter[] {
            new System.Data.SqlClient.SqlParameter("@NewPrice", System.Data.SqlDbType.Money, 8, "Price"),
            new System.Data.SqlClient.SqlParameter("@LastUpdated", System.Data.SqlDbType.DateTime, 8, "LastUpdated"),
            new System.Data.SqlClient.SqlParameter("@ID", System.Data.SqlDbType.Int, 4, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "ID", System.Data.DataRowVersion.Original, null),
            new System.Data.SqlClient.SqlParameter("@Price", System.Data.SqlDbType.Money, 8, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "Price", System.Data.DataRowVersion.Original, null)});
		}

		// Method to set the tax group used by a purchase order item.
		public void SetPurchaseTaxGroupID(SqlTransaction tr, int itemID, int taxID)
		{
			// Create a query to set the tax group on a purchase order item.
			SqlCommand cmd = new SqlCommand("UPDATE [POA_ITEM] SET [TaxGroupID]=@TaxGroupID WHERE ID=@ItemID", tr.Connection);
			// SqlClient requires a command on a connection with a pending transaction to carry
			// that transaction, otherwise execution throws InvalidOperationException.
			cmd.Transaction = tr;
			// Set the parameters.
			cmd.Parameters.AddRange(new SqlParameter[] {
												new SqlParameter("@TaxGroupID", taxID),
												new SqlParameter("@ItemID", itemID)});
			// Update the data in the database.
			cmd.ExecuteNonQuery();
		}

		// Method to update the serial number status.
		public int UpdateSerialStatus(recInventoryTransfer entry, SqlTransaction tr)
		{
			// Check the serial number.
			if (entry.ItemType == MELDADEX.APP.Core.Shared.Contracts.ItemType.SerializedItem && entry.SerialID == 0 && entry.SerialNumber != null && entry.SerialNumber2 != null && entry.SerialNumber3 != null)
			{
				// Associate the connection to the command.
				sqlSerialUpdate.Connection = tr.Connection;
				// Associate the transaction to the command.
				sqlSerialUpdate.Transaction = tr;
				// Set the command parameters.
				sqlSerialUpdate.Parameters["@ItemID"].Value = entry.ItemID;
				// The guard above ensures none of the three serial parts is null, and a row must
				// match all three exactly plus the item.
				sqlSerialUpdate.Parameters["@SerialNumber"].Value = entry.SerialNumber;
				sqlSerialUpdate.Parameters["@SerialNumber2"].Value = entry.SerialNumber2;
				sqlSerialUpdate.Parameters["@SerialNumber3"].Value = entry.SerialNumber3;
				// The status enum is stored as its integer value to fit the Int parameter.
				sqlSerialUpdate.Parameters["@Status"].Value = (int)entry.SerialStatus;
				sqlSerialUpdate.Parameters["@LastUpdated"].Value = entry.DateTransferred;

				// Execute query.
				int rowsUpdated = sqlSerialUpdate.ExecuteNonQuery();
				// Disassociate the connection from the command.
				sqlSerialUpdate.Connection = null;
				// Disassociate the transaction from the command.
				sqlSerialUpdate.Transaction = null;

				// When a serial row matched, its Id is stored in entry.SerialID; a later
				// AddAddInvTransfer with the same entry then skips the delete and insert because
				// SerialID is no longer 0, and records that Id as DetailID.
				if (rowsUpdated > 0)
				{
					// Associate the connection to the command.
					sqlSelectIDSerial.Connection = tr.Connection;
					// Associate the transaction to the command.
					sqlSelectIDSerial.Transaction = tr;
					// Set the command parameters.
					sqlSelectIDSerial.Parameters["@ItemID"].Value = entry.ItemID;
					sqlSelectIDSerial.Parameters["@SerialNumber"].Value = entry.SerialNumber;
					sqlSelectIDSerial.Parameters["@SerialNumber2"].Value = entry.SerialNumber2;
					sqlSelectIDSerial.Parameters["@SerialNumber3"].Value = entry.SerialNumber3;
					// Execute query.
					entry.SerialID = Convert.ToInt32(sqlSelectIDSerial.ExecuteScalar());
					// Disassociate the connection from the command.
					sqlSelectIDSerial.Connection = null;
					// Disassociate the transaction from the command.
					sqlSelectIDSerial.Transaction = null;
				}

				// Returns the number of rows updated, which can exceed 1 if several serial rows
				// share the same item and serial parts.
				return rowsUpdated;
			}

			// The same 0 comes back for a non-serialized item, an entry that already has a
			// SerialID, or a null serial part, so callers cannot tell these apart from "no row
			// matched".
			return 0;
		}

		// Method to remove an existing serial number before add the new status
		public int DeleteSerial(recInventoryTransfer entry, SqlTransaction tr)
		{
			// Check the serial number.
			if (entry.ItemType == MELDADEX.APP.Core.Shared.Contracts.ItemType.SerializedItem && entry.SerialID == 0 && entry.SerialNumber != null && entry.SerialNumber2 != null && entry.SerialNumber3 != null)
			{
				// Associate the connection to the command.
				sqlDeleteSerial.Connection = tr.Connection;
				// Associate the transaction to the command.
				sqlDeleteSerial.Transaction = tr;
				// Set the command parameters.
				sqlDeleteSerial.Parameters["@ItemID"].Value = entry.ItemID;
				// Deletes every serial row for the item with these three serial parts, whatever
				// its store or status.
				sqlDeleteSerial.Parameters["@SerialNumber"].Value = entry.SerialNumber;
				sqlDeleteSerial.Parameters["@SerialNumber2"].Value = entry.SerialNumber2;
				sqlDeleteSerial.Parameters["@SerialNumber3"].Value = entry.SerialNumber3;
				// Execute query.
				int rowsDeleted = sqlDeleteSerial.ExecuteNonQuery();
				// Disassociate the connection from the command.
				sqlDeleteSerial.Connection = null;
				// Disassociate the transaction from the command.
				sqlDeleteSerial.Transaction = null;

				// Only rows for an entry that passed the guard are counted; otherwise 0 is
				// returned without touching the database.
				return rowsDeleted;
			}

			return 0;
		}

		// Method to add an inventory transfer entry.
		public int AddAddInvTransfer(recInventoryTransfer entry, SqlTransaction tr)
		{
			//Check if there is any old serial before add the new one
			DeleteSerial(entry, tr);

			// Add the serial number.
			if (entry.ItemType == MELDADEX.APP.Core.Shared.Contracts.ItemType.SerializedItem  && entry.SerialID == 0 && entry.SerialNumber != null && entry.SerialNumber2 != null && entry.SerialNumber3 != null)
			{
				// Associate the connection to the command.
				sqlAddSerial.Connection = tr.Connection;
				// Associate the transaction to the command.
				sqlAddSerial.Transaction = tr;
				// Set the command parameters.
				sqlAddSerial.Parameters["@ItemID"].Value = entry.ItemID;
				// Runs under the same guard as DeleteSerial, so the insert happens only if the
				// delete step above was also attempted.
				sqlAddSerial.Parameters["@SerialNumber"].Value = entry.SerialNumber;
				sqlAddSerial.Parameters["@SerialNumber2"].Value = entry.SerialNumber2;
				sqlAddSerial.Parameters["@SerialNumber3"].Value = entry.SerialNumber3;
				sqlAddSerial.Parameters["@Status"].Value = (int)entry.SerialStatus;
				sqlAddSerial.Parameters["@StoreID"].Value = entry.StoreID;
				// The first value returned by the insert becomes entry.SerialID; Convert.ToInt32
				// turns a null result into 0.
				sqlAddSerial.Parameters["@LastUpdated"].Value = entry.DateTransferred;

				// Execute query.
				entry.SerialID = Convert.ToInt32(sqlAddSerial.ExecuteScalar());

				// Disassociate the connection from the command.
				sqlAddSerial.Connection = null;
				// Disassociate the transaction from the command.
				sqlAddSerial.Transaction = null;
			}

			// The transfer row is inserted for every entry, serialized or not.
			sqlInvTransferInsert.Connection = tr.Connection;
			sqlInvTransferInsert.Transaction = tr;
			sqlInvTransferInsert.Parameters["@ItemID"].Value = entry.ItemID;
			sqlInvTransferInsert.Parameters["@Type"].Value = (int)entry.Type;
			sqlInvTransferInsert.Parameters["@ReferenceID"].Value = entry.ReferenceID;
			sqlInvTransferInsert.Parameters["@ReferenceEntryID"].Value = entry.ReferenceEntryID;
			// DetailID carries the serial row Id, which stays 0 for non-serialized entries or ones
			// that failed the guard.
			sqlInvTransferInsert.Parameters["@DetailID"].Value = entry.SerialID;
			sqlInvTransferInsert.Parameters["@Quantity"].Value = entry.Quantity;
			sqlInvTransferInsert.Parameters["@Cost"].Value = entry.Cost;
			sqlInvTransferInsert.Parameters["@DateTransferred"].Value = entry.DateTransferred;
			sqlInvTransferInsert.Parameters["@StoreID"].Value = entry.StoreID;
			sqlInvTransferInsert.Parameters["@BatchNumber"].Value = entry.BatchNumber;
			sqlInvTransferInsert.Parameters["@CashierID"].Value = entry.CashierID;
			sqlInvTransferInsert.Parameters["@ReasonCodeID"].Value = entry.ReasonCodeID;

			// The insert's result set must supply ComputedQuantity and ID columns, which are
			// copied back onto the entry.
			using (SqlDataReader r = sqlInvTransferInsert.ExecuteReader())
			{
				// If several rows come back, the last one wins; if none come back, entry.ID and
				// ComputedQuantity keep their previous values.
				while (r.Read())
				{
					entry.ComputedQuantity = Convert.ToDouble(r["ComputedQuantity"]);
					entry.ID = Convert.ToInt32(r["ID"]);
				}
				r.Close();
			}

			sqlInvTransferInsert.Connection = null;
			sqlInvTransferInsert.Transaction = null;
			// The returned ID is whatever entry.ID holds after the read, so it can be the caller's
			// prior value when no row was returned.
			return entry.ID;
		}

		/// <summary>
		/// Returns a new recInventoryCost; when no Item row has this ID, its fields are left as the
		/// constructor sets them.
		/// </summary>
		public recInventoryCost GetItemCost(int ID, SqlTransaction tr)
		{
			sqlItemSelect.Connection = tr.Connection;
			sqlItemSelect.Transaction = tr;
			sqlItemSelect.Parameters["@ID"].Value = ID;
			SqlDataReader r = sqlItemSelect.ExecuteReader();

			recInventoryCost entry = new recInventoryCost();
			if (r.Read())
			{
				// The typed getters throw if a column is NULL, so Quantity, Cost, LastCost and
				// LastUpdated must all be set on the row.
				entry.ID = r.GetInt32(0);
				entry.Quantity = r.GetDouble(1);
				entry.Cost = r.GetDecimal(2);
				entry.LastCost = r.GetDecimal(3);
				entry.LastUpdated = r.GetDateTime(4);
			}
			r.Close();
			sqlItemSelect.Connection = null;
			sqlItemSelect.Transaction = null;
			return entry;
		}

		/// <summary>
		/// True when at least one RRUD_BreakGroup row has BRItemID equal to ItemID; HasRows is
		/// checked without reading any row.
		/// </summary>
		public bool CheckUDBreakItem(int ItemID, SqlTransaction tr)
		{
			sqlSelectBreakGroup.Connection = tr.Connection;
			sqlSelectBreakGroup.Transaction = tr;
			sqlSelectBreakGroup.Parameters["@ItemID"].Value = ItemID;
			SqlDataReader r = sqlSelectBreakGroup.ExecuteReader();
			bool hasRows = r.HasRows;
			r.Close();
			sqlSelectBreakGroup.Connection = null;
			sqlSelectBreakGroup.Transaction = null;
			return hasRows;
		}

		/// <summary>
		/// Adds Quantity to the stored value rather than replacing it, so a stock of 10 with
		/// Quantity -3 becomes 7; LastReceived is also stamped with LastUpdated.
		/// </summary>
		public void SetItemQty(int ID, double Quantity, DateTime LastUpdated, SqlTransaction tr)
		{
			sqlItemUpdateQty.Connection = tr.Connection;
			sqlItemUpdateQty.Transaction = tr;
			sqlItemUpdateQty.Parameters["@ID"].Value = ID;
			sqlItemUpdateQty.Parameters["@Quantity"].Value = Quantity;
			sqlItemUpdateQty.Parameters["@LastUpdated"].Value = LastUpdated;
			sqlItemUpdateQty.ExecuteNonQuery();
			sqlItemUpdateQty.Connection = null;
			sqlItemUpdateQty.Transaction = null;
		}

		/// <summary>
		/// The same additive change as SetItemQty, without setting LastReceived.
		/// </summary>
		public void SetItemQty_TO(int ID, double Quantity, DateTime LastUpdated, SqlTransaction tr)
		{
			sqlItemUpdateQty_TO.Connection = tr.Connection;
			sqlItemUpdateQty_TO.Transaction = tr;
			sqlItemUpdateQty_TO.Parameters["@ID"].Value = ID;
			sqlItemUpdateQty_TO.Parameters["@Quantity"].Value = Quantity;
			sqlItemUpdateQty_TO.Parameters["@LastUpdated"].Value = LastUpdated;
			sqlItemUpdateQty_TO.ExecuteNonQuery();
			sqlItemUpdateQty_TO.Connection = null;
			sqlItemUpdateQty_TO.Transaction = null;
		}

		/// <summary>
		/// The update applies only while the stored Price still equals Price, e.g. stored 9.99 with
		/// Price 9.99 and NewPrice 11.50 changes it, but Price 9.95 updates nothing and raises no
		/// error.
		/// </summary>
		public void SetItemPrice(int ID, double? NewPrice, double Price, DateTime LastUpdated, byte[] DBTimeStamp, SqlTransaction tr)
		{
			sqlItemUpdatePrice.Connection = tr.Connection;
			sqlItemUpdatePrice.Transaction = tr;
			sqlItemUpdatePrice.Parameters["@ID"].Value = ID;
			// A null NewPrice writes a database NULL into Price.
			sqlItemUpdatePrice.Parameters["@NewPrice"].Value = (object)NewPrice ?? DBNull.Value;
			sqlItemUpdatePrice.Parameters["@Price"].Value = Price;
			sqlItemUpdatePrice.Parameters["@LastUpdated"].Value = LastUpdated;
			sqlItemUpdatePrice.ExecuteNonQuery();
			sqlItemUpdatePrice.Connection = null;
			sqlItemUpdatePrice.Transaction = null;
		}

		/// <summary>
		/// Overwrites Cost and LastCost on the single Item row with this ID.
		/// </summary>
		public void SetItemCost(int ID, decimal Cost, decimal LastCost, DateTime LastUpdated, SqlTransaction tr)
		{
			sqlItemUpdateCostLastWC.Connection = tr.Connection;
			sqlItemUpdateCostLastWC.Transaction = tr;
			sqlItemUpdateCostLastWC.Parameters["@ID"].Value = ID;
			sqlItemUpdateCostLastWC.Parameters["@Cost"].Value = Cost;
			sqlItemUpdateCostLastWC.Parameters["@LastCost"].Value = LastCost;
			sqlItemUpdateCostLastWC.Parameters["@LastUpdated"].Value = LastUpdated;
			sqlItemUpdateCostLastWC.ExecuteNonQuery();
			sqlItemUpdateCostLastWC.Connection = null;
			sqlItemUpdateCostLastWC.Transaction = null;
		}

		/// <summary>
		/// Writes the same columns as SetItemCost, with the caller supplying the already computed
		/// values.
		/// </summary>
		public void SetItemAvgCost(int ID, decimal Cost, decimal LastCost, DateTime LastUpdated, SqlTransaction tr)
		{
			sqlUpdateItemCost.Connection = tr.Connection;
			sqlUpdateItemCost.Transaction = tr;
			sqlUpdateItemCost.Parameters["@ID"].Value = ID;
			sqlUpdateItemCost.Parameters["@Cost"].Value = Cost;
			sqlUpdateItemCost.Parameters["@LastCost"].Value = LastCost;
			sqlUpdateItemCost.Parameters["@LastUpdated"].Value = LastUpdated;
			sqlUpdateItemCost.ExecuteNonQuery();
			sqlUpdateItemCost.Connection = null;
			sqlUpdateItemCost.Transaction = null;
		}

		/// <summary>
		/// Changes only LastCost and LastUpdated, leaving Cost as it is.
		/// </summary>
		public void SetItemLastCost(int ID, decimal LastCost, DateTime LastUpdated, SqlTransaction tr)
		{
			sqlItemUpdateLastCost.Connection = tr.Connection;
			sqlItemUpdateLastCost.Transaction = tr;
			sqlItemUpdateLastCost.Parameters["@ID"].Value = ID;
			sqlItemUpdateLastCost.Parameters["@LastCost"].Value = LastCost;
			sqlItemUpdateLastCost.Parameters["@LastUpdated"].Value = LastUpdated;
			sqlItemUpdateLastCost.ExecuteNonQuery();
			sqlItemUpdateLastCost.Connection = null;
			sqlItemUpdateLastCost.Transaction = null;
		}

		/// <summary>
		/// Returns true when a SupplierList row for this item and supplier pair existed and was
		/// updated; false means no such row, and none is inserted.
		/// </summary>
		public bool SetSupplierCost(int ItemID, int SupplierID, decimal Cost, SqlTransaction tr)
		{
			sqlSupplierListUpdateCost.Connection = tr.Connection;
			sqlSupplierListUpdateCost.Transaction = tr;
			sqlSupplierListUpdateCost.Parameters["@ItemID"].Value = ItemID;
			sqlSupplierListUpdateCost.Parameters["@SupplierID"].Value = SupplierID;
			sqlSupplierListUpdateCost.Parameters["@Cost"].Value = Cost;
			bool bCheck = (sqlSupplierListUpdateCost.ExecuteNonQuery() > 0);
			sqlSupplierListUpdateCost.Connection = null;
			sqlSupplierListUpdateCost.Transaction = null;
			return bCheck;
		}

		// Uses the ParentID to update all child item cost
		public void SetChildItemCost(int ParentID, decimal ParentCost, DateTime LastUpdated, SqlTransaction tr)
		{
			// ParentID 0 means the item has no parent, so nothing is updated.
			if (ParentID == 0) return;

			// Each child row gets Cost and LastCost equal to ParentCost divided by its own
			// ParentQuantity, e.g. 24.00 over 12 gives 2.00; a child with ParentQuantity 0 would
			// make the statement fail with a divide-by-zero error.
			sqlItemUpdateAvgCost.Connection = tr.Connection;
			sqlItemUpdateAvgCost.Transaction = tr;
			sqlItemUpdateAvgCost.Parameters["@ParentID"].Value = ParentID;
			sqlItemUpdateAvgCost.Parameters["@ParentCost"].Value = ParentCost;
			sqlItemUpdateAvgCost.Parameters["@LastUpdated"].Value = LastUpdated;
			sqlItemUpdateAvgCost.ExecuteNonQuery();
			sqlItemUpdateAvgCost.Connection = null;
			sqlItemUpdateAvgCost.Transaction = null;
		}
	}
}
