/*
 * Loads and saves one stock item's rows through a caller-owned DataSet and SqlConnection, using a
 * fixed set of SqlCommand objects built once per instance, with parameters bound to DataSet column
 * names. Load fills Item and PItem and, by mode, MemberOf, SupplierList and ItemCost. Update
 * writes changes back by the same mode inside the caller's transaction. The remaining methods run
 * standalone lookups. Parameter values and connections are stored on the shared commands, so calls
 * on one instance must not overlap.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.ComponentModel;

namespace MELDADEX.POP.DB 
{
	[ToolboxItem(false)]
	public class doItem : Component
	{
		/// <summary>
		/// Design-time connection first given to every command; each method that uses a command
		/// rebinds its Connection to the caller's, and it is never opened here.
		/// </summary>
		private SqlConnection sqlConnection;
		private SqlCommand sqlUmCmdPItem;
		private SqlCommand sqlSelCmdPItem;
		private SqlCommand sqlSelCmdItem;
		private SqlCommand sqlSelCmdMember;
		private SqlCommand sqlSelCmdSupplier;
		private SqlCommand sqlUmCmdSupplier;
		private SqlCommand sqlUiCmdSupplier;
		private SqlCommand sqlDelCmdSupplier;
		private SqlCommand sqlUmCmdItem;
		private SqlCommand sqlUiCmdPItem;
		private SqlCommand sqlDelCmdPItem;
		/// <summary>
		/// Scalar queries run only by CalcStat.
		/// </summary>
		private SqlCommand sqlCalcCmdLastOrdered;
		private SqlCommand sqlCalcCmdOnOrderQty;
		private SqlCommand sqlCalcCmdTransferOutQty;
		private SqlCommand sqlCalcCmdOfflineQty;
		private SqlCommand sqlSelCmdPrice;
		private SqlCommand sqlUmCmdPrice;
		private SqlCommand sqlUiCmdPrice;
		private SqlCommand sqlDelCmdPrice;
		private SqlCommand sqlSelCmdSupplierPrice;
		private SqlCommand sqlSelCmdItemSuppliers;
		private SqlCommand sqlSelCmdUnidose;
		private System.ComponentModel.Container components = null;
	 
		#region Constructors etc
		public doItem(System.ComponentModel.IContainer container)
		{
			container.Add(this);
			InitializeComponent();
			// Must follow InitializeComponent, because InitCommands edits parameters created
			// there.
			InitCommands();
		}

		public doItem()
		{
			InitializeComponent();
			InitCommands();
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#endregion
		#region Component Designer generated code

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(doItem));

            this.sqlConnection = new System.Data.SqlClient.SqlConnection();
            this.sqlUmCmdPItem = new System.Data.SqlClient.SqlCommand();
            this.sqlSelCmdPItem = new System.Data.SqlClient.SqlCommand();
            this.sqlSelCmdItem = new System.Data.SqlClient.SqlCommand();
            this.sqlSelCmdMember = new System.Data.SqlClient.SqlCommand();
            this.sqlSelCmdSupplier = new System.Data.SqlClient.SqlCommand();
            this.sqlUmCmdSupplier = new System.Data.SqlClient.SqlCommand();
            this.sqlUiCmdSupplier = new System.Data.SqlClient.SqlCommand();
            this.sqlDelCmdSupplier = new System.Data.SqlClient.SqlCommand();
            this.sqlUmCmdItem = new System.Data.SqlClient.SqlCommand();
            this.sqlUiCmdPItem = new System.Data.SqlClient.SqlCommand();
            this.sqlDelCmdPItem = new System.Data.SqlClient.SqlCommand();
            this.sqlCalcCmdLastOrdered = new System.Data.SqlClient.SqlCommand();
            this.sqlCalcCmdOnOrderQty = new System.Data.SqlClient.SqlCommand();
            this.sqlCalcCmdTransferOutQty = new System.Data.SqlClient.SqlCommand();
            this.sqlCalcCmdOfflineQty = new System.Data.SqlClient.SqlCommand();
            this.sqlSelCmdPrice = new System.Data.SqlClient.SqlCommand();
            this.sqlUmCmdPrice = new System.Data.SqlClient.SqlCommand();
            this.sqlUiCmdPrice = new System.Data.SqlClient.SqlCommand();
            this.sqlDelCmdPrice = new System.Data.SqlClient.SqlCommand();
            this.sqlSelCmdSupplierPrice = new System.Data.SqlClient.SqlCommand();
            this.sqlSelCmdItemSuppliers = new System.Data.SqlClient.SqlCommand();
            this.sqlSelCmdUnidose = new System.Data.SqlClient.SqlCommand();
            // 
            // sqlConnection
            // 
            this.sqlConnection.ConnectionString = "Data Source=dbserver.example\\SQL2014;Initial Catalog=TEST_RMS;Integrated Security=True";
            this.sqlConnection.FireInfoMessageEventOnUserErrors = false;
            // 
            // sqlUmCmdPItem
            // 
            this.sqlUmCmdPItem.CommandText = resources.GetString("sqlUmCmdPItem.CommandText");
            this.sqlUmCmdPItem.Connection = this.sqlConnection;
            this.sqlUmCmdPItem.Parameters.AddRange(new System.Data.SqlClient.SqlParameter[] {
            new System.Data.SqlClient.SqlParameter("@ID", System.Data.SqlDbType.Int, 4, "ID"),
            new System.Data.SqlClient.SqlParameter("@LastUpdated", System.Data.SqlDbType.DateTime, 8, "LastUpdated"),
            new System.Data.SqlClient.SqlParameter("@ExtCode", System.Data.SqlDbType.NVarChar, 20, "ExtCode"),
            new System.Data.SqlClient.SqlParameter("@TaxGroupID", System.Data.SqlDbType.Int, 4, "TaxGroupID"),
            new System.Data.SqlClient.SqlParameter("@ChildReorder", System.Data.SqlDbType.Int, 4, "ChildReorder"),
            new System.Data.SqlClient.SqlParameter("@UnitOfMeasure", System.Data.SqlDbType.Int, 4, "UnitOfMeasure"),
            new System.Data.SqlClient.SqlParameter("@PurchaseUOM", System.Data.SqlDbType.Int, 4, "PurchaseUOM"),
            new System.Data.SqlClient.SqlParameter("@PurchUOMID1", System.Data.SqlDbType.Int, 4, "PurchUOMID1"),
            new System.Data.SqlClient.SqlParameter("@PurchQtyUOM1", System.Data.SqlDbType.Float, 8, "PurchQtyUOM1"),
            new System.Data.SqlClient.SqlParameter("@PurchUOMID2", System.Data.SqlDbType.Int, 4, "PurchUOMID2"),
            new System.Data.SqlClient.SqlParameter("@PurchQtyUOM2", System.Data.SqlDbType.Float, 8, "PurchQtyUOM2"),
            new System.Data.SqlClient.SqlParameter("@PurchUOMID3", System.Data.SqlDbType.Int, 4, "PurchUOMID3"),
            new System.Data.SqlClient.SqlParameter("@PurchQtyUOM3", System.Data.SqlDbType.Float, 8, "PurchQtyUOM3"),
            new System.Data.SqlClient.SqlParameter("@Original_ID", System.Data.SqlDbType.Int, 4, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "ID", System.Data.DataRowVersion.Original, null),
            new System.Data.SqlClient.SqlParameter("@Original_LastUpdated", System.Data.SqlDbType.DateTime, 8, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "LastUpdated", System.Data.DataRowVersion.Original, null)});
            // 
            // sqlSelCmdPItem
            // 
            this.sqlSelCmdPItem.CommandText = resources.GetString("sqlSelCmdPItem.CommandText");
            this.sqlSelCmdPItem.Connection = this.sqlConnection;
            this.sqlSelCmdPItem.Parameters.AddRange(new System.Data.SqlClient.SqlParameter[] {
            new System.Data.SqlClient.SqlParameter("@ID", System.Data.SqlDbType.Int, 4, "ID")});
            // 
            // sqlSelCmdItem
            // 
            this.sqlSelCmdItem.CommandText = resources.GetString("sqlSelCmdItem.CommandText");
            this.sqlSelCmdItem.Connection = this.sqlConnection;
            this.sqlSelCmdItem.Parameters.AddRange(new System.Data.SqlClient.SqlParameter[] {
            new System.Data.SqlClient.SqlParameter("@ID", System.Data.SqlDbType.Int, 4, "ID")});
            // 
            // sqlSelCmdMember
            // 
            this.sqlSelCmdMember.CommandText = resources.GetString("sqlSelCmdMember.CommandText");
            this.sqlSelCmdMember.Connection = this.sqlConnection;
            this.sqlSelCmdMember.Parameters.AddRange(new System.Data.SqlClient.SqlParameter[] {
            new System.Data.SqlClient.SqlParameter("@ID", System.Data.SqlDbType.Int, 4, "ItemID")});
            // 
            // sqlSelCmdSupplier
            // 
            this.sqlSelCmdSupplier.CommandText = resources.GetString("sqlSelCmdSupplier.CommandText");
            this.sqlSelCmdSupplier.Connection = this.sqlConnection;
            this.sqlSelCmdSupplier.Parameters.AddRange(new System.Data.SqlClient.SqlParameter[] {
            new System.Data.SqlClient.SqlParameter("@ID", System.Data.SqlDbType.Int, 4, "ItemID")});
            // 
            // sqlUmCmdSupplier
            // 
            this.sqlUmCmdSupplier.CommandText = resources.GetString("sqlUmCmdSupplier.CommandText");
            this.sqlUmCmdSupplier.Connection = this.sqlConnection;
            this.sqlUmCmdSupplier.Parameters.AddRange(new System.Data.SqlClient.SqlParameter[] {
            new System.Data.SqlClient.SqlParameter("@MinimumOrder", System.Data.SqlDbType.Float, 8, "MinimumOrder"),
            new System.Data.SqlClient.SqlParameter("@ItemID", System.Data.SqlDbType.Int, 4, "ItemID"),
            new System.Data.SqlClient.SqlParameter("@SupplierID", System.Data.SqlDbType.Int, 4, "SupplierID"),
            new System.Data.SqlClient.SqlParameter("@Cost", System.Data.SqlDbType.Money, 8, "Cost"),
            new System.Data.SqlClient.SqlParameter("@ReorderNumber", System.Data.SqlDbType.NVarChar, 25, "ReorderNumber"),
            new System.Data.SqlClient.SqlParameter("@MasterPackQuantity", System.Data.SqlDbType.Int, 4, "MasterPackQuantity"),
            new System.Data.SqlClient.SqlParameter("@TaxRate", System.Data.SqlDbType.Float, 8, "TaxRate"),
            new System.Data.SqlClient.SqlParameter("@Original_ID", System.Data.SqlDbType.Int, 4, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "ID", System.Data.DataRowVersion.Original, null)});
            // 
            // sqlUiCmdSupplier
            // 
            this.sqlUiCmdSupplier.CommandText = resources.GetString("sqlUiCmdSupplier.CommandText");
            this.sqlUiCmdSupplier.Connection = this.sqlConnection;
            this.sqlUiCmdSupplier.Parameters.AddRange(new System.Data.SqlClient.SqlParameter[] {
            new System.Data.SqlClient.SqlParameter("@MinimumOrder", System.Data.SqlDbType.Float, 8, "MinimumOrder"),
            new System.Data.SqlClient.SqlParameter("@ItemID", System.Data.SqlDbType.Int, 4, "ItemID"),
            new System.Data.SqlClient.SqlParameter("@SupplierID", System.Data.SqlDbType.Int, 4, "SupplierID"),
            new System.Data.SqlClient.SqlParameter("@Cost", System.Data.SqlDbType.Money, 8, "Cost"),
            new System.Data.SqlClient.SqlParameter("@ReorderNumber", System.Data.SqlDbType.NVarChar, 25, "ReorderNumber"),
            new System.Data.SqlClient.SqlParameter("@MasterPackQuantity", System.Data.SqlDbType.Int, 4, "MasterPackQuantity"),
            new System.Data.SqlClient.SqlParameter("@TaxRate", System.Data.SqlDbType.Float, 8, "TaxRate")});
            // 
            // sqlDelCmdSupplier
            // 
            this.sqlDelCmdSupplier.CommandText = "DELETE FROM SupplierList WHERE (ID = @Original_ID)";
            this.sqlDelCmdSupplier.Connection = this.sqlConnection;
            this.sqlDelCmdSupplier.Parameters.AddRange(new System.Data.SqlClient.SqlParameter[] {
            new System.Data.SqlClient.SqlParameter("@Original_ID", System.Data.SqlDbType.Int, 4, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "ID", System.Data.DataRowVersion.Original, null)});
            // 
            // sqlUmCmdItem
            // 
            this.sqlUmCmdItem.CommandText = "UPDATE Item SET UnitOfMeasure = @UnitOfMeasure, DoNotOrder = @DoNotOrder, LastUpda" +
                "ted = @LastUpdated, SupplierID = @SupplierID WHERE (ID = @Original_ID)";
            this.sqlUmCmdItem.Connection = this.sqlConnection;
            this.sqlUmCmdItem.Parameters.AddRange(new System.Data.SqlClient.SqlParameter[] {
            new System.Data.SqlClient.SqlParameter("@UnitOfMeasure", System.Data.SqlDbType.NVarChar, 10, "UnitOfMeasure"),
            new System.Data.SqlClient.SqlParameter("@DoNotOrder", System.Data.SqlDbType.Bit, 1, "DoNotOrder"),
            new System.Data.SqlClient.SqlParameter("@LastUpdated", System.Data.SqlDbType.DateTime, 8, "LastUpdated"),
            new System.Data.SqlClient.SqlParameter("@SupplierID", System.Data.SqlDbType.Int, 4, "SupplierID"),
            new System.Data.SqlClient.SqlParameter("@Original_ID", System.Data.SqlDbType.Int, 4, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "ID", System.Data.DataRowVersion.Original, null)});
            // 
            // sqlUiCmdPItem
            // 
            this.sqlUiCmdPItem.CommandText = resources.GetString("sqlUiCmdPItem.CommandText");
            this.sqlUiCmdPItem.Connection = this.sqlConnection;
            this.sqlUiCmdPItem.Parameters.AddRange(new System.Data.SqlClient.SqlParameter[] {
            new System.Data.SqlClient.SqlParameter("@ID", System.Data.SqlDbType.Int, 4, "ID"),
            new System.Data.SqlClient.SqlParameter("@LastUpdated", System.Data.SqlDbType.DateTime, 8, "LastUpdated"),
            new System.Data.SqlClient.SqlParameter("@ExtCode", System.Data.SqlDbType.NVarChar, 20, "ExtCode"),
            new System.Data.SqlClient.SqlParameter("@TaxGroupID", System.Data.SqlDbType.Int, 4, "TaxGroupID"),
            new System.Data.SqlClient.SqlParameter("@ChildReorder", System.Data.SqlDbType.Int, 4, "ChildReorder"),
            new System.Data.SqlClient.SqlParameter("@UnitOfMeasure", System.Data.SqlDbType.Int, 4, "UnitOfMeasure"),
            new System.Data.SqlClient.SqlParameter("@PurchaseUOM", System.Data.SqlDbType.Int, 4, "PurchaseUOM"),
            new System.Data.SqlClient.SqlParameter("@PurchUOMID1", System.Data.SqlDbType.Int, 4, "PurchUOMID1"),
            new System.Data.SqlClient.SqlParameter("@PurchQtyUOM1", System.Data.SqlDbType.Float, 8, "PurchQtyUOM1"),
            new System.Data.SqlClient.SqlParameter("@PurchUOMID2", System.Data.SqlDbType.Int, 4, "PurchUOMID2"),
            new System.Data.SqlClient.SqlParameter("@PurchQtyUOM2", System.Data.SqlDbType.Float, 8, "PurchQtyUOM2"),
            new System.Data.SqlClient.SqlParameter("@PurchUOMID3", System.Data.SqlDbType.Int, 4, "PurchUOMID3"),
            new System.Data.SqlClient.SqlParameter("@PurchQtyUOM3", System.Data.SqlDbType.Float, 8, "PurchQtyUOM3")});
            // 
            // sqlDelCmdPItem
            // 
            this.sqlDelCmdPItem.CommandText = "DELETE FROM POA_Item WHERE (ID = @Original_ID) AND (LastUpdated = @Original_LastUp" +
                "dated)";
            this.sqlDelCmdPItem.Connection = this.sqlConnection;
            this.sqlDelCmdPItem.Parameters.AddRange(new System.Data.SqlClient.SqlParameter[] {
            new System.Data.SqlClient.SqlParameter("@Original_ID", System.Data.SqlDbType.Int, 4, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "ID", System.Data.DataRowVersion.Original, null),
            new System.Data.SqlClient.SqlParameter("@Original_LastUpdated", System.Data.SqlDbType.DateTime, 8, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "LastUpdated", System.Data.DataRowVersion.Original, null)});
            // 
            // sqlCalcCmdLastOrdered
            // 
            this.sqlCalcCmdLastOrdered.CommandText = "SELECT MAX(PurchaseOrder.DateCreated) AS LastOrdered FROM PurchaseOrder INNER JOIN " +
                "PurchaseOrderEntry ON PurchaseOrder.ID = PurchaseOrderEntry.PurchaseOrderID WHERE " +
                "(PurchaseOrderEntry.ItemID = @ID)";
            this.sqlCalcCmdLastOrdered.Connection = this.sqlConnection;
            this.sqlCalcCmdLastOrdered.Parameters.AddRange(new System.Data.SqlClient.SqlParameter[] {
            new System.Data.SqlClient.SqlParameter("@ID", System.Data.SqlDbType.Int, 4, "ItemID")});
            // 
            // sqlCalcCmdOnOrderQty
            // 
            this.sqlCalcCmdOnOrderQty.CommandText = resources.GetString("sqlCalcCmdOnOrderQty.CommandText");
            this.sqlCalcCmdOnOrderQty.Connection = this.sqlConnection;
            this.sqlCalcCmdOnOrderQty.Parameters.AddRange(new System.Data.SqlClient.SqlParameter[] {
            new System.Data.SqlClient.SqlParameter("@ID", System.Data.SqlDbType.Int, 4, "ItemID")});
            // 
            // sqlCalcCmdTransferOutQty
            // 
            this.sqlCalcCmdTransferOutQty.CommandText = resources.GetString("sqlCalcCmdTransferOutQty.CommandText");
            this.sqlCalcCmdTransferOutQty.Connection = this.sqlConnection;
            this.sqlCalcCmdTransferOutQty.Parameters.AddRange(new System.Data.SqlClient.SqlParameter[] {
            new System.Data.SqlClient.SqlParameter("@ID", System.Data.SqlDbType.Int, 4, "ItemID")});
            // 
            // sqlCalcCmdOfflineQty
            // 
            this.sqlCalcCmdOfflineQty.CommandText = "SELECT SUM(Quantity) AS Qty FROM InventoryOffline WHERE (ItemID = @ID)";
            this.sqlCalcCmdOfflineQty.Connection = this.sqlConnection;
            this.sqlCalcCmdOfflineQty.Parameters.AddRange(new System.Data.SqlClient.SqlParameter[] {
            new System.Data.SqlClient.SqlParameter("@ID", System.Data.SqlDbType.Int, 4, "ItemID")});
            // 
            // sqlSelCmdPrice
            // 
            this.sqlSelCmdPrice.CommandText = resources.GetString("sqlSelCmdPrice.CommandText");
            this.sqlSelCmdPrice.Connection = this.sqlConnection;
            this.sqlSelCmdPrice.Parameters.AddRange(new System.Data.SqlClient.SqlParameter[] {
            new System.Data.SqlClient.SqlParameter("@ID", System.Data.SqlDbType.Int, 4, "ItemID")});
            // 
            // sqlUmCmdPrice
            // 
            this.sqlUmCmdPrice.CommandText = resources.GetString("sqlUmCmdPrice.CommandText");
            this.sqlUmCmdPrice.Connection = this.sqlConnection;
            this.sqlUmCmdPrice.Parameters.AddRange(new System.Data.SqlClient.SqlParameter[] {
            new System.Data.SqlClient.SqlParameter("@ItemID", System.Data.SqlDbType.Int, 4, "ItemID"),
            new System.Data.SqlClient.SqlParameter("@SupplierID", System.Data.SqlDbType.Int, 4, "SupplierID"),
            new System.Data.SqlClient.SqlParameter("@CurrencyID", System.Data.SqlDbType.Int, 4, "CurrencyID"),
            new System.Data.SqlClient.SqlParameter("@StartingDate", System.Data.SqlDbType.DateTime, 8, "StartingDate"),
            new System.Data.SqlClient.SqlParameter("@EndingDate", System.Data.SqlDbType.DateTime, 8, "EndingDate"),
            new System.Data.SqlClient.SqlParameter("@UOMID", System.Data.SqlDbType.Int, 4, "UOMID"),
            new System.Data.SqlClient.SqlParameter("@MinQuantity", System.Data.SqlDbType.Float, 8, "MinQuantity"),
            new System.Data.SqlClient.SqlParameter("@UnitCost", System.Data.SqlDbType.Money, 8, "UnitCost"),
            new System.Data.SqlClient.SqlParameter("@Original_ID", System.Data.SqlDbType.Int, 4, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "ID", System.Data.DataRowVersion.Original, null)});
            // 
            // sqlUiCmdPrice
            // 
            this.sqlUiCmdPrice.CommandText = resources.GetString("sqlUiCmdPrice.CommandText");
            this.sqlUiCmdPrice.Connection = this.sqlConnection;
            this.sqlUiCmdPrice.Parameters.AddRange(new System.Data.SqlClient.SqlParameter[] {
            new System.Data.SqlClient.SqlParameter("@ItemID", System.Data.SqlDbType.Int, 4, "ItemID"),
            new System.Data.SqlClient.SqlParameter("@SupplierID", System.Data.SqlDbType.Int, 4, "SupplierID"),
            new System.Data.SqlClient.SqlParameter("@CurrencyID", System.Data.SqlDbType.Int, 4, "CurrencyID"),
            new System.Data.SqlClient.SqlParameter("@StartingDate", System.Data.SqlDbType.DateTime, 8, "StartingDate"),
            new System.Data.SqlClient.SqlParameter("@EndingDate", System.Data.SqlDbType.DateTime, 8, "EndingDate"),
            new System.Data.SqlClient.SqlParameter("@UOMID", System.Data.SqlDbType.Int, 4, "UOMID"),
            new System.Data.SqlClient.SqlParameter("@MinQuantity", System.Data.SqlDbType.Float, 8, "MinQuantity"),
            new System.Data.SqlClient.SqlParameter("@UnitCost", System.Data.SqlDbType.Money, 8, "UnitCost")});
            // 
            // sqlDelCmdPrice
            // 
            this.sqlDelCmdPrice.CommandText = "DELETE FROM POC_ItemPrice WHERE (ID = @Original_ID)";
            this.sqlDelCmdPrice.Connection = this.sqlConnection;
            this.sqlDelCmdPrice.Parameters.AddRange(new System.Data.SqlClient.SqlParameter[] {
            new System.Data.SqlClient.SqlParameter("@Original_ID", System.Data.SqlDbType.Int, 4, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "ID", System.Data.DataRowVersion.Original, null)});
            // 
            // sqlSelCmdSupplierPrice
            // 
            this.sqlSelCmdSupplierPrice.CommandText = resources.GetString("sqlSelCmdSupplierPrice.CommandText");
            this.sqlSelCmdSupplierPrice.Connection = this.sqlConnection;
            this.sqlSelCmdSupplierPrice.Parameters.AddRange(new System.Data.SqlClient.SqlParameter[] {
            new System.Data.SqlClient.SqlParameter("@SupplierID", System.Data.SqlDbType.Int, 4, "SupplierID"),
            new System.Data.SqlClient.SqlParameter("@ItemID", System.Data.SqlDbType.Int, 4, "ItemID"),
            new System.Data.SqlClient.SqlParameter("@WorkDate", System.Data.SqlDbType.DateTime, 8, "StartingDate"),
            new System.Data.SqlClient.SqlParameter("@CurrencyID", System.Data.SqlDbType.Int, 4, "CurrencyID")});
            // 
            // sqlSelCmdItemSuppliers
            // 
            this.sqlSelCmdItemSuppliers.CommandText = resources.GetString("sqlSelCmdItemSuppliers.CommandText");
            this.sqlSelCmdItemSuppliers.Connection = this.sqlConnection;
            this.sqlSelCmdItemSuppliers.Parameters.AddRange(new System.Data.SqlClient.SqlParameter[] {
            new System.Data.SqlClient.SqlParameter("@ItemID", System.Data.SqlDbType.Int, 4, "ItemID")});
            // 
            // sqlSelCmdUnidose
            // 
            this.sqlSelCmdUnidose.CommandText = "SELECT     BRItemID\r\nFROM         RRUD_BreakGroup AS A\r\nWHERE     (BRItemID = @Item" +
                "Id)";
            this.sqlSelCmdUnidose.Connection = this.sqlConnection;
            this.sqlSelCmdUnidose.Parameters.AddRange(new System.Data.SqlClient.SqlParameter[] {
            new System.Data.SqlClient.SqlParameter("@ItemId", System.Data.SqlDbType.Int, 4, "BRItemID")});

        }

        #endregion
		#region Methods

		/// <summary>
		/// With no SourceColumn the adapter leaves these parameters' Value untouched per row, so
		/// the single timestamp set in Update is written to every updated or inserted row instead
		/// of the row's own LastUpdated.
		/// </summary>
		private void InitCommands()
		{
			sqlUmCmdPItem.Parameters["@LastUpdated"].SourceColumn = null;
			sqlUiCmdPItem.Parameters["@LastUpdated"].SourceColumn = null;
			sqlUmCmdItem.Parameters["@LastUpdated"].SourceColumn = null;
		}

		/// <summary>
		/// Mode -1 also fills MemberOf, SupplierList and ItemCost; 1 fills SupplierList and
		/// ItemCost; 0 fills MemberOf; any other value fills only Item and PItem. Only ItemCost is
		/// cleared first, so other tables are filled on top of existing rows, and
		/// ds.EnforceConstraints is left false on return.
		/// </summary>
		public void Load(DataSet ds, int ID, int mode, SqlConnection cn) 
		{
			{
				// Clear Out-Of-Date Data
				ds.Tables["ItemCost"].Clear();
				// Prepare Filler
				ds.EnforceConstraints = false;
				sqlSelCmdItem.Parameters["@ID"].Value = ID;
				sqlSelCmdItem.Connection=cn;
				sqlSelCmdPItem.Parameters["@ID"].Value = ID;
				sqlSelCmdPItem.Connection=cn;
				sqlSelCmdMember.Parameters["@ID"].Value = ID;
				sqlSelCmdMember.Connection=cn;
				sqlSelCmdSupplier.Parameters["@ID"].Value = ID;
				sqlSelCmdSupplier.Connection=cn;
				sqlSelCmdPrice.Parameters["@ID"].Value = ID;
				sqlSelCmdPrice.Connection=cn;
				using(SqlDataAdapter sda = new SqlDataAdapter())
				{
					// Columns the query returns but the DataSet table does not define are dropped
					// instead of added to the schema.
					sda.MissingSchemaAction = MissingSchemaAction.Ignore;
					sda.SelectCommand = sqlSelCmdItem;
					sda.Fill(ds, "Item");
					sda.SelectCommand = sqlSelCmdPItem;
					sda.Fill(ds, "PItem");
					switch (mode)
					{ 
						case -1:
							sda.SelectCommand = sqlSelCmdMember;
							sda.Fill(ds, "MemberOf");
							sda.SelectCommand = sqlSelCmdSupplier;
							sda.Fill(ds, "SupplierList");
							sda.SelectCommand = sqlSelCmdPrice;
							sda.Fill(ds, "ItemCost");
							break;
						case 1:
							sda.SelectCommand = sqlSelCmdSupplier;
							sda.Fill(ds, "SupplierList");
							sda.SelectCommand = sqlSelCmdPrice;
							sda.Fill(ds, "ItemCost");
							break;
						case 0:
							sda.SelectCommand = sqlSelCmdMember;
							sda.Fill(ds, "MemberOf");
							break;
						default:
							break;

					}
				}
			}
		}

		/// <summary>
		/// Every row written in one call gets the same DateTime.Now stamp. Mode 1 saves suppliers
		/// and prices, -1 saves suppliers, prices and PItem, and any other value saves PItem only;
		/// Item edits are always saved first.
		/// </summary>
		public void Update(DataSet ds, int mode, SqlConnection cn, SqlTransaction tr)
		{
			DateTime datelastupdated = DateTime.Now;
			sqlUmCmdPItem.Parameters["@LastUpdated"].Value = datelastupdated;
			sqlUiCmdPItem.Parameters["@LastUpdated"].Value = datelastupdated;
			sqlUmCmdItem.Parameters["@LastUpdated"].Value = datelastupdated;
			sqlUmCmdItem.Connection=cn;
			sqlUmCmdItem.Transaction=tr;
			sqlUmCmdPItem.Connection=cn;
			sqlUmCmdPItem.Transaction=tr;
			sqlUiCmdPItem.Connection=cn;
			sqlUiCmdPItem.Transaction=tr;
			sqlDelCmdPItem.Connection=cn;
			sqlDelCmdPItem.Transaction=tr;
			sqlUmCmdSupplier.Connection=cn;
			sqlUmCmdSupplier.Transaction=tr;
			sqlUiCmdSupplier.Connection=cn;
			sqlUiCmdSupplier.Transaction=tr;
			sqlDelCmdSupplier.Connection=cn;
			sqlDelCmdSupplier.Transaction=tr;
			sqlUmCmdPrice.Connection=cn;
			sqlUmCmdPrice.Transaction=tr;
			sqlUiCmdPrice.Connection=cn;
			sqlUiCmdPrice.Transaction=tr;
			sqlDelCmdPrice.Connection=cn;
			sqlDelCmdPrice.Transaction=tr;
			using(SqlDataAdapter sda = new SqlDataAdapter())
			{
				sda.UpdateCommand = sqlUmCmdItem;
				// Only edited Item rows are passed, because no insert or delete command is set on
				// the adapter yet and an added or deleted row would make Update throw.
				sda.Update(ds.Tables["Item"].Select("", "", DataViewRowState.ModifiedCurrent));
				if (mode == 1)
				{		
					sda.UpdateCommand = sqlUmCmdSupplier;
					sda.InsertCommand = sqlUiCmdSupplier;
					sda.DeleteCommand = sqlDelCmdSupplier;
					sda.Update(ds.Tables["SupplierList"]);
					sda.UpdateCommand = sqlUmCmdPrice;
					sda.InsertCommand = sqlUiCmdPrice;
					sda.DeleteCommand = sqlDelCmdPrice;
					sda.Update(ds.Tables["ItemCost"]);
				}
				else
				{
					if (mode == -1)
					{
						sda.UpdateCommand = sqlUmCmdSupplier;
						sda.InsertCommand = sqlUiCmdSupplier;
						sda.DeleteCommand = sqlDelCmdSupplier;
						sda.Update(ds.Tables["SupplierList"]);
						sda.UpdateCommand = sqlUmCmdPrice;
						sda.InsertCommand = sqlUiCmdPrice;
						sda.DeleteCommand = sqlDelCmdPrice;
						sda.Update(ds.Tables["ItemCost"]);
						sda.UpdateCommand = sqlUmCmdPItem;
						sda.InsertCommand = sqlUiCmdPItem;
						sda.DeleteCommand = sqlDelCmdPItem;
						// The PItem update and delete commands also bind Original_LastUpdated;
						// when a command affects no row the adapter raises DBConcurrencyException
						// and the caller's transaction decides the outcome.
						sda.Update(ds.Tables["PItem"]);
					} 
					else 
					{               
						sda.UpdateCommand = sqlUmCmdPItem;
						sda.InsertCommand = sqlUiCmdPItem;
						sda.DeleteCommand = sqlDelCmdPItem;
						sda.Update(ds.Tables["PItem"]);
					}

				}
			}	
		}

		/// <summary>
		/// cn must already be open for ExecuteScalar. A NULL result, as SUM or MAX give over no
		/// rows, leaves that field as the new recItemStat had it. LastOrdered is a short date
		/// string in the current culture.
		/// </summary>
		public recItemStat CalcStat(int ID, SqlConnection cn)
		{
			object val;
			recItemStat rec = new recItemStat();
			sqlCalcCmdOnOrderQty.Parameters["@ID"].Value = ID;
			sqlCalcCmdOnOrderQty.Connection = cn;
			val = sqlCalcCmdOnOrderQty.ExecuteScalar();
			if (!Convert.IsDBNull(val)) rec.QtyOrder = Convert.ToDouble(val);
			sqlCalcCmdTransferOutQty.Parameters["@ID"].Value = ID;
			sqlCalcCmdTransferOutQty.Connection = cn;
			val = sqlCalcCmdTransferOutQty.ExecuteScalar();
			if (!Convert.IsDBNull(val)) rec.QtyTransfer = Convert.ToDouble(val);
			sqlCalcCmdOfflineQty.Parameters["@ID"].Value = ID;
			sqlCalcCmdOfflineQty.Connection = cn;
			val = sqlCalcCmdOfflineQty.ExecuteScalar();
			if (!Convert.IsDBNull(val)) rec.QtyOffline = Convert.ToDouble(val);
			sqlCalcCmdLastOrdered.Parameters["@ID"].Value = ID;
			sqlCalcCmdLastOrdered.Connection = cn;
			val = sqlCalcCmdLastOrdered.ExecuteScalar();
			if (!Convert.IsDBNull(val)) rec.LastOrdered = Convert.ToDateTime(val).ToString("d");
			return rec;
		}

		/// <summary>
		/// Fill opens cn if it is closed and closes it afterward; the single result set lands in
		/// the adapter's default table name.
		/// </summary>
		public DataSet GetPrices(int ID, int supplierID, int currencyID, DateTime workDate, SqlConnection cn)
		{
			sqlSelCmdSupplierPrice.Parameters["@ItemID"].Value = ID;
			sqlSelCmdSupplierPrice.Parameters["@SupplierID"].Value = supplierID;
			sqlSelCmdSupplierPrice.Parameters["@CurrencyID"].Value = currencyID;
			sqlSelCmdSupplierPrice.Parameters["@WorkDate"].Value = workDate;
			sqlSelCmdSupplierPrice.Connection = cn;
			DataSet ds = new DataSet();
			using(SqlDataAdapter sda = new SqlDataAdapter(sqlSelCmdSupplierPrice))
			{
				sda.Fill(ds);
			}
			return ds;
		}


		/// <summary>
		/// Same fill pattern as GetPrices, keyed by item only.
		/// </summary>
		public DataSet GetItemSuppliers(int ID, SqlConnection cn)
		{
			sqlSelCmdItemSuppliers.Parameters["@ItemID"].Value = ID;
			sqlSelCmdItemSuppliers.Connection = cn;
			DataSet ds = new DataSet();
			using(SqlDataAdapter sda = new SqlDataAdapter(sqlSelCmdItemSuppliers))
			{
				sda.Fill(ds);
			}
			return ds;
		}

		/// <summary>
		/// Returns true only when a break-group row matches and its BRItemID is non-zero, so item 0
		/// always gives false; cn must be open.
		/// </summary>
		public bool IsUnidoseItem(int ItemID, SqlConnection cn, bool UnidoseEnabled)
		{
			if (!UnidoseEnabled)
				return false;

			int iUnidose;

			sqlSelCmdUnidose.Connection = cn;

			sqlSelCmdUnidose.Parameters["@ItemId"].Value = ItemID;
			SqlDataReader sqlDataReader = sqlSelCmdUnidose.ExecuteReader(CommandBehavior.SingleResult);
			if (sqlDataReader.HasRows)
			{
				sqlDataReader.Read();
				iUnidose = sqlDataReader.GetInt32(0);
			}
			else
			{
				iUnidose = 0;
			}
			// Closing the reader frees cn for the caller's next command.
			sqlDataReader.Close();
			if (iUnidose != 0)
				return true;
			else
				return false;
		}
		/// <summary>
		/// A command run on a connection with a pending transaction must carry that transaction, so
		/// both are bound from tr.
		/// </summary>
		public bool IsUnidoseItem(int ItemID, SqlTransaction tr, bool UnidoseEnabled)
		{
			if (!UnidoseEnabled)
				return false;

			int iUnidose;

			sqlSelCmdUnidose.Transaction = tr;
			sqlSelCmdUnidose.Connection = tr.Connection;

			sqlSelCmdUnidose.Parameters["@ItemId"].Value = ItemID;
			SqlDataReader sqlDataReader = sqlSelCmdUnidose.ExecuteReader(CommandBehavior.SingleResult);
			if (sqlDataReader.HasRows)
			{
				sqlDataReader.Read();
				iUnidose = sqlDataReader.GetInt32(0);
			}
			else
			{
				iUnidose = 0;
			}
			sqlDataReader.Close();
			if (iUnidose != 0)
				return true;
			else
				return false;
		}

		/// <summary>
		/// Uses its own connection, disposed on return; no matching row or a NULL BinLocation both
		/// yield an empty string.
		/// </summary>
		public string GetBinLocationFromItemId(string connectionString, Int32 itemId)
		{
			using (SqlConnection cn = new SqlConnection(connectionString))
			{
				cn.Open();
				var sqlCommand = new SqlCommand(@"SELECT [BinLocation] FROM [Item] WHERE 
                            (ID = @ID)", cn);
				sqlCommand.Parameters.AddWithValue("@ID", itemId);
				return Convert.ToString(sqlCommand.ExecuteScalar());
			}
		}

		#endregion
	}
}
