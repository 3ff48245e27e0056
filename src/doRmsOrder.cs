/*
 * Loads, saves and deletes purchase order headers and their entries, and runs single-purpose
 * commands for serial detail rows, order number lookup, item committed quantity, update history,
 * origin order links and last-updated stamps. Each public method binds a prebuilt command to the
 * caller's connection or transaction, fills its parameters and executes it, and most then detach
 * the command again. Load fills the "Order" and "OrderEntry" tables, and Update writes them back
 * in a fixed order under one shared timestamp. The commands are fields reused across calls, so
 * parameter values from one call stay set until the next call overwrites them.
 */
#pragma warning disable 1591

namespace MELDADEX.POP.DB {
    
    
    /// <summary>
    /// Hidden from the designer toolbox; the class holds prebuilt SqlCommand fields, and each
    /// public method points one of them at the caller's connection and transaction before running
    /// it.
    /// </summary>
    [global::System.ComponentModel.ToolboxItem(false)]
    public class doRmsOrder : global::System.ComponentModel.Component {
        /// <summary>
        /// Every public method below assigns its command's Connection from its cn or tr argument
        /// before executing, so the design-time connections only serve until the first call.
        /// </summary>
        private global::System.Data.SqlClient.SqlConnection sqlConnection;
        private global::System.Data.SqlClient.SqlCommand sqlDlCmdOrder;
        private global::System.Data.SqlClient.SqlCommand sqlUiCmdOrder;
        private global::System.Data.SqlClient.SqlCommand sqlUmCmdOrder;
        private global::System.Data.SqlClient.SqlCommand sqlDelCmdOrder;
        private global::System.Data.SqlClient.SqlCommand sqlSelCmdOrder;
        private global::System.Data.SqlClient.SqlCommand sqlUiCmdEntry;
        private global::System.Data.SqlClient.SqlCommand sqlDlCmdEntry;
        private global::System.Data.SqlClient.SqlCommand sqlUmCmdEntry;
        private global::System.Data.SqlClient.SqlCommand sqlSelCmdEntry;
        private global::System.Data.SqlClient.SqlCommand sqlUiCmdDetail;
        private global::System.Data.SqlClient.SqlCommand sqlSelCmdOrderNo;
        private global::System.Data.SqlClient.SqlCommand cmdUpdateItemQtyCommitted;
        private global::System.Data.SqlClient.SqlCommand cmdUpdatePOD_OrderUpdateHistory;
        private global::System.Data.SqlClient.SqlConnection sqlConnectionHistory;
        private global::System.Data.SqlClient.SqlCommand cmdInsertPOD_OrderUpdateHistory;
        private global::System.Data.SqlClient.SqlCommand cmdSelectOriginPOId;
        private global::System.Data.SqlClient.SqlCommand cmdUpdateOriginPOId;
        private global::System.Data.SqlClient.SqlCommand cmdUpdateLastUpdated;
        private global::System.Data.SqlClient.SqlConnection sqlConnectionStore1;
        private global::System.Data.SqlClient.SqlConnection sqlConnectionStore4;
        
        private const int SerialStatus = 2;
        
        private global::System.ComponentModel.Container components = null;

        /// <summary>
        /// Registering with the container lets the container dispose this component.
        /// InitCommandParameters must follow InitializeComponent because it looks up parameters by
        /// name on commands that InitializeComponent creates.
        /// </summary>
        public doRmsOrder(global::System.ComponentModel.IContainer container) {
            container.Add(this);
            this.InitializeComponent();
            this.InitCommandParameters();
        }
        
        /// <summary>
        /// Same set-up order as the container constructor, without a container to own disposal.
        /// </summary>
        public doRmsOrder() {
            this.InitializeComponent();
            this.InitCommandParameters();
        }
        
        /// <summary>
        ///Clean up any resources being used.
        ///</summary>
        protected override void Dispose(bool disposing) {
            // Child components are released only on an explicit dispose, and only when the
            // components field has been assigned.
            if (disposing) {
                if ((components != null)) {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        
        /// <summary>
        ///Method used by the designer to set the properties of the commands.
        ///</summary>
        private void InitializeComponent() {
            global::System.ComponentModel.ComponentResourceManager resources = new global::System.ComponentModel.ComponentResourceManager(typeof(doRmsOrder));
            this.sqlConnection = new global::System.Data.SqlClient.SqlConnection();
            this.sqlDlCmdOrder = new global::System.Data.SqlClient.SqlCommand();
            this.sqlUiCmdOrder = new global::System.Data.SqlClient.SqlCommand();
            this.sqlUmCmdOrder = new global::System.Data.SqlClient.SqlCommand();
            this.sqlDelCmdOrder = new global::System.Data.SqlClient.SqlCommand();
            this.sqlSelCmdOrder = new global::System.Data.SqlClient.SqlCommand();
            this.sqlUiCmdEntry = new global::System.Data.SqlClient.SqlCommand();
            this.sqlDlCmdEntry = new global::System.Data.SqlClient.SqlCommand();
            this.sqlUmCmdEntry = new global::System.Data.SqlClient.SqlCommand();
            this.sqlConnectionStore4 = new global::System.Data.SqlClient.SqlConnection();
            this.sqlConnectionStore1 = new global::System.Data.SqlClient.SqlConnection();
            this.sqlSelCmdEntry = new global::System.Data.SqlClient.SqlCommand();
            this.sqlUiCmdDetail = new global::System.Data.SqlClient.SqlCommand();
            this.sqlSelCmdOrderNo = new global::System.Data.SqlClient.SqlCommand();
            this.cmdUpdateItemQtyCommitted = new global::System.Data.SqlClient.SqlCommand();
            this.cmdUpdatePOD_OrderUpdateHistory = new global::System.Data.SqlClient.SqlCommand();
            this.sqlConnectionHistory = new global::System.Data.SqlClient.SqlConnection();
            this.cmdInsertPOD_OrderUpdateHistory = new global::System.Data.SqlClient.SqlCommand();
            this.cmdSelectOriginPOId = new global::System.Data.SqlClient.SqlCommand();
            this.cmdUpdateOriginPOId = new global::System.Data.SqlClient.SqlCommand();
            this.cmdUpdateLastUpdated = new global::System.Data.SqlClient.SqlCommand();
            // 
            // sqlConnection
            // 
            this.sqlConnection.ConnectionString = "Data Source=.;Initial Catalog=RMHC_STORE1;Integrated Security=True";
            this.sqlConnection.FireInfoMessageEventOnUserErrors = false;
            // 
            // sqlDlCmdOrder
            // 
            this.sqlDlCmdOrder.CommandText = "DELETE FROM PurchaseOrder WHERE (ID = @Original_ID) AND (LastUpdated = @Original_" +
                "LastUpdated)";
            this.sqlDlCmdOrder.Connection = this.sqlConnection;
            this.sqlDlCmdOrder.Parameters.AddRange(new global::System.Data.SqlClient.SqlParameter[] {
                        new global::System.Data.SqlClient.SqlParameter("@Original_ID", global::System.Data.SqlDbType.Int, 4, global::System.Data.ParameterDirection.Input, false, 0, 0, "ID", global::System.Data.DataRowVersion.Original, null),
                        new global::System.Data.SqlClient.SqlParameter("@Original_LastUpdated", global::System.Data.SqlDbType.DateTime, 8, global::System.Data.ParameterDirection.Input, false, 0, 0, "LastUpdated", global::System.Data.DataRowVersion.Original, null)});
            // 
            // sqlUiCmdOrder
            // 
            this.sqlUiCmdOrder.CommandText = resources.GetString("sqlUiCmdOrder.CommandText");
            this.sqlUiCmdOrder.Connection = this.sqlConnection;
            this.sqlUiCmdOrder.Parameters.AddRange(new global::System.Data.SqlClient.SqlParameter[] {
                        new global::System.Data.SqlClient.SqlParameter("@LastUpdated", global::System.Data.SqlDbType.DateTime, 8, "LastUpdated"),
                        new global::System.Data.SqlClient.SqlParameter("@POTitle", global::System.Data.SqlDbType.NVarChar, 50, "POTitle"),
                        new global::System.Data.SqlClient.SqlParameter("@POType", global::System.Data.SqlDbType.Int, 4, "POType"),
                        new global::System.Data.SqlClient.SqlParameter("@StoreID", global::System.Data.SqlDbType.Int, 4, "StoreID"),
                        new global::System.Data.SqlClient.SqlParameter("@WorksheetID", global::System.Data.SqlDbType.Int, 4, "WorksheetID"),
                        new global::System.Data.SqlClient.SqlParameter("@PONumber", global::System.Data.SqlDbType.NVarChar, 20, "PONumber"),
                        new global::System.Data.SqlClient.SqlParameter("@Status", global::System.Data.SqlDbType.SmallInt, 2, "Status"),
                        new global::System.Data.SqlClient.SqlParameter("@DateCreated", global::System.Data.SqlDbType.DateTime, 8, "DateCreated"),
                        new global::System.Data.SqlClient.SqlParameter("@AddrTo", global::System.Data.SqlDbType.NVarChar, 255, "To"),
                        new global::System.Data.SqlClient.SqlParameter("@ShipTo", global::System.Data.SqlDbType.NVarChar, 255, "ShipTo"),
                        new global::System.Data.SqlClient.SqlParameter("@Requisitioner", global::System.Data.SqlDbType.NVarChar, 20, "Requisitioner"),
                        new global::System.Data.SqlClient.SqlParameter("@ShipVia", global::System.Data.SqlDbType.NVarChar, 50, "ShipVia"),
                        new global::System.Data.SqlClient.SqlParameter("@FOBPoint", global::System.Data.SqlDbType.NVarChar, 20, "FOBPoint"),
                        new global::System.Data.SqlClient.SqlParameter("@Terms", global::System.Data.SqlDbType.NVarChar, 50, "Terms"),
                        new global::System.Data.SqlClient.SqlParameter("@TaxRate", global::System.Data.SqlDbType.Real, 4, "TaxRate"),
                        new global::System.Data.SqlClient.SqlParameter("@Shipping", global::System.Data.SqlDbType.Money, 8, "Shipping"),
                        new global::System.Data.SqlClient.SqlParameter("@Freight", global::System.Data.SqlDbType.NVarChar, 20, "Freight"),
                        new global::System.Data.SqlClient.SqlParameter("@RequiredDate", global::System.Data.SqlDbType.DateTime, 8, "RequiredDate"),
                        new global::System.Data.SqlClient.SqlParameter("@ConfirmingTo", global::System.Data.SqlDbType.NVarChar, 20, "ConfirmingTo"),
                        new global::System.Data.SqlClient.SqlParameter("@Remarks", global::System.Data.SqlDbType.NVarChar, 30, "Remarks"),
                        new global::System.Data.SqlClient.SqlParameter("@SupplierID", global::System.Data.SqlDbType.Int, 4, "SupplierID"),
                        new global::System.Data.SqlClient.SqlParameter("@OtherStoreID", global::System.Data.SqlDbType.Int, 4, "OtherStoreID"),
                        new global::System.Data.SqlClient.SqlParameter("@CurrencyID", global::System.Data.SqlDbType.Int, 4, "CurrencyID"),
                        new global::System.Data.SqlClient.SqlParameter("@ExchangeRate", global::System.Data.SqlDbType.Float, 8, "ExchangeRate"),
                        new global::System.Data.SqlClient.SqlParameter("@OtherPOID", global::System.Data.SqlDbType.Int, 4, "OtherPOID"),
                        new global::System.Data.SqlClient.SqlParameter("@InventoryLocation", global::System.Data.SqlDbType.Int, 4, "InventoryLocation"),
                        new global::System.Data.SqlClient.SqlParameter("@IsPlaced", global::System.Data.SqlDbType.Bit, 1, "IsPlaced"),
                        new global::System.Data.SqlClient.SqlParameter("@DatePlaced", global::System.Data.SqlDbType.DateTime, 8, "DatePlaced"),
                        new global::System.Data.SqlClient.SqlParameter("@BatchNumber", global::System.Data.SqlDbType.Int, 4, "BatchNumber")});
            // 
            // sqlUmCmdOrder
            // 
            this.sqlUmCmdOrder.CommandText = resources.GetString("sqlUmCmdOrder.CommandText");
            this.sqlUmCmdOrder.Connection = this.sqlConnection;
            this.sqlUmCmdOrder.Parameters.AddRange(new global::System.Data.SqlClient.SqlParameter[] {
                        new global::System.Data.SqlClient.SqlParameter("@LastUpdated", global::System.Data.SqlDbType.DateTime, 8, "LastUpdated"),
                        new global::System.Data.SqlClient.SqlParameter("@POTitle", global::System.Data.SqlDbType.NVarChar, 50, "POTitle"),
                        new global::System.Data.SqlClient.SqlParameter("@POType", global::System.Data.SqlDbType.Int, 4, "POType"),
                        new global::System.Data.SqlClient.SqlParameter("@WorksheetID", global::System.Data.SqlDbType.Int, 4, "WorksheetID"),
                        new global::System.Data.SqlClient.SqlParameter("@PONumber", global::System.Data.SqlDbType.NVarChar, 20, "PONumber"),
                        new global::System.Data.SqlClient.SqlParameter("@Status", global::System.Data.SqlDbType.SmallInt, 2, "Status"),
                        new global::System.Data.SqlClient.SqlParameter("@DateCreated", global::System.Data.SqlDbType.DateTime, 8, "DateCreated"),
                        new global::System.Data.SqlClient.SqlParameter("@AddrTo", global::System.Data.SqlDbType.NVarChar, 255, "To"),
                        new global::System.Data.SqlClient.SqlParameter("@ShipTo", global::System.Data.SqlDbType.NVarChar, 255, "ShipTo"),
                        new global::System.Data.SqlClient.SqlParameter("@Requisitioner", global::System.Data.SqlDbType.NVarChar, 20, "Requisitioner"),
                        new global::System.Data.SqlClient.SqlParameter("@ShipVia", global::System.Data.SqlDbType.NVarChar, 50, "ShipVia"),
                        new global::System.Data.SqlClient.SqlParameter("@FOBPoint", global::System.Data.SqlDbType.NVarChar, 20, "FOBPoint"),
                        new global::System.Data.SqlClient.SqlParameter("@Terms", global::System.Data.SqlDbType.NVarChar, 50, "Terms"),
                        new global::System.Data.SqlClient.SqlParameter("@TaxRate", global::System.Data.SqlDbType.Real, 4, "TaxRate"),
                        new global::System.Data.SqlClient.SqlParameter("@Shipping", global::System.Data.SqlDbType.Money, 8, "Shipping"),
                        new global::System.Data.SqlClient.SqlParameter("@Freight", global::System.Data.SqlDbType.NVarChar, 20, "Freight"),
                        new global::System.Data.SqlClient.SqlParameter("@RequiredDate", global::System.Data.SqlDbType.DateTime, 8, "RequiredDate"),
                        new global::System.Data.SqlClient.SqlParameter("@ConfirmingTo", global::System.Data.SqlDbType.NVarChar, 20, "ConfirmingTo"),
                        new global::System.Data.SqlClient.SqlParameter("@Remarks", global::System.Data.SqlDbType.NVarChar, 30, "Remarks"),
                        new global::System.Data.SqlClient.SqlParameter("@SupplierID", global::System.Data.SqlDbType.Int, 4, "SupplierID"),
                        new global::System.Data.SqlClient.SqlParameter("@OtherStoreID", global::System.Data.SqlDbType.Int, 4, "OtherStoreID"),
                        new global::System.Data.SqlClient.SqlParameter("@CurrencyID", global::System.Data.SqlDbType.Int, 4, "CurrencyID"),
                        new global::System.Data.SqlClient.SqlParameter("@ExchangeRate", global::System.Data.SqlDbType.Float, 8, "ExchangeRate"),
                        new global::System.Data.SqlClient.SqlParameter("@OtherPOID", global::System.Data.SqlDbType.Int, 4, "OtherPOID"),
                        new global::System.Data.SqlClient.SqlParameter("@InventoryLocation", global::System.Data.SqlDbType.Int, 4, "InventoryLocation"),
                        new global::System.Data.SqlClient.SqlParameter("@IsPlaced", global::System.Data.SqlDbType.Bit, 1, "IsPlaced"),
                        new global::System.Data.SqlClient.SqlParameter("@DatePlaced", global::System.Data.SqlDbType.DateTime, 8, "DatePlaced"),
                        new global::System.Data.SqlClient.SqlParameter("@StoreID", global::System.Data.SqlDbType.Int, 4, "StoreID"),
                        new global::System.Data.SqlClient.SqlParameter("@Original_ID", global::System.Data.SqlDbType.Int, 4, global::System.Data.ParameterDirection.Input, false, 0, 0, "ID", global::System.Data.DataRowVersion.Original, null),
                        new global::System.Data.SqlClient.SqlParameter("@Original_LastUpdated", global::System.Data.SqlDbType.DateTime, 8, global::System.Data.ParameterDirection.Input, false, 0, 0, "LastUpdated", global::System.Data.DataRowVersion.Original, null),
                        new global::System.Data.SqlClient.SqlParameter("@ID", global::System.Data.SqlDbType.Int, 4, global::System.Data.ParameterDirection.Input, false, 0, 0, "ID", global::System.Data.DataRowVersion.Original, null),
                        new global::System.Data.SqlClient.SqlParameter("@CostDistributionMethod", global::System.Data.SqlDbType.Int, 0, "CostDistributionMethod")});
            // 
            // sqlDelCmdOrder
            // 
            this.sqlDelCmdOrder.CommandText = resources.GetString("sqlDelCmdOrder.CommandText");
            this.sqlDelCmdOrder.Connection = this.sqlConnection;
            this.sqlDelCmdOrder.Parameters.AddRange(new global::System.Data.SqlClient.SqlParameter[] {
                        new global::System.Data.SqlClient.SqlParameter("@ID", global::System.Data.SqlDbType.Int, 4, global::System.Data.ParameterDirection.Input, false, 0, 0, "PurchaseOrderID", global::System.Data.DataRowVersion.Original, null)});
            // 
            // sqlSelCmdOrder
            // 
            this.sqlSelCmdOrder.CommandText = resources.GetString("sqlSelCmdOrder.CommandText");
            this.sqlSelCmdOrder.Connection = this.sqlConnection;
            this.sqlSelCmdOrder.Parameters.AddRange(new global::System.Data.SqlClient.SqlParameter[] {
                        new global::System.Data.SqlClient.SqlParameter("@ID", global::System.Data.SqlDbType.Int, 4, "ID")});
            // 
            // sqlUiCmdEntry
            // 
            this.sqlUiCmdEntry.CommandText = resources.GetString("sqlUiCmdEntry.CommandText");
            this.sqlUiCmdEntry.Connection = this.sqlConnection;
            this.sqlUiCmdEntry.Parameters.AddRange(new global::System.Data.SqlClient.SqlParameter[] {
                        new global::System.Data.SqlClient.SqlParameter("@ItemDescription", global::System.Data.SqlDbType.NVarChar, 50, "ItemDescription"),
                        new global::System.Data.SqlClient.SqlParameter("@LastUpdated", global::System.Data.SqlDbType.DateTime, 8, "LastUpdated"),
                        new global::System.Data.SqlClient.SqlParameter("@QuantityReceivedToDate", global::System.Data.SqlDbType.Float, 8, "QuantityReceivedToDate"),
                        new global::System.Data.SqlClient.SqlParameter("@StoreID", global::System.Data.SqlDbType.Int, 4, "StoreID"),
                        new global::System.Data.SqlClient.SqlParameter("@PurchaseOrderID", global::System.Data.SqlDbType.Int, 4, "PurchaseOrderID"),
                        new global::System.Data.SqlClient.SqlParameter("@QuantityOrdered", global::System.Data.SqlDbType.Float, 8, "QuantityOrdered"),
                        new global::System.Data.SqlClient.SqlParameter("@QuantityReceived", global::System.Data.SqlDbType.Float, 8, "QuantityReceived"),
                        new global::System.Data.SqlClient.SqlParameter("@ItemID", global::System.Data.SqlDbType.Int, 4, "ItemID"),
                        new global::System.Data.SqlClient.SqlParameter("@OrderNumber", global::System.Data.SqlDbType.NVarChar, 25, "OrderNumber"),
                        new global::System.Data.SqlClient.SqlParameter("@Price", global::System.Data.SqlDbType.Money, 8, "Price"),
                        new global::System.Data.SqlClient.SqlParameter("@TaxRate", global::System.Data.SqlDbType.Float, 8, "TaxRate"),
                        new global::System.Data.SqlClient.SqlParameter("@InventoryOfflineID", global::System.Data.SqlDbType.Int, 4, "InventoryOfflineID"),
                        new global::System.Data.SqlClient.SqlParameter("@LastReceivedDate", global::System.Data.SqlDbType.DateTime, 8, "LastReceivedDate")});
            // 
            // sqlDlCmdEntry
            // 
            this.sqlDlCmdEntry.CommandText = "DELETE FROM PurchaseOrderEntry WHERE (ID = @Original_ID) AND (LastUpdated = @Orig" +
                "inal_LastUpdated)";
            this.sqlDlCmdEntry.Connection = this.sqlConnection;
            this.sqlDlCmdEntry.Parameters.AddRange(new global::System.Data.SqlClient.SqlParameter[] {
                        new global::System.Data.SqlClient.SqlParameter("@Original_ID", global::System.Data.SqlDbType.Int, 4, global::System.Data.ParameterDirection.Input, false, 0, 0, "ID", global::System.Data.DataRowVersion.Original, null),
                        new global::System.Data.SqlClient.SqlParameter("@Original_LastUpdated", global::System.Data.SqlDbType.DateTime, 8, global::System.Data.ParameterDirection.Input, false, 0, 0, "LastUpdated", global::System.Data.DataRowVersion.Original, null)});
            // 
            // sqlUmCmdEntry
            // 
            this.sqlUmCmdEntry.CommandText = resources.GetString("sqlUmCmdEntry.CommandText");
            this.sqlUmCmdEntry.Connection = this.sqlConnectionStore4;
            this.sqlUmCmdEntry.Parameters.AddRange(new global::System.Data.SqlClient.SqlParameter[] {
                        new global::System.Data.SqlClient.SqlParameter("@ItemDescription", global::System.Data.SqlDbType.NVarChar, 50, "ItemDescription"),
                        new global::System.Data.SqlClient.SqlParameter("@LastUpdated", global::System.Data.SqlDbType.DateTime, 8, "LastUpdated"),
                        new global::System.Data.SqlClient.SqlParameter("@QuantityReceivedToDate", global::System.Data.SqlDbType.Float, 8, "QuantityReceivedToDate"),
                        new global::System.Data.SqlClient.SqlParameter("@PurchaseOrderID", global::System.Data.SqlDbType.Int, 4, "PurchaseOrderID"),
                        new global::System.Data.SqlClient.SqlParameter("@QuantityOrdered", global::System.Data.SqlDbType.Float, 8, "QuantityOrdered"),
                        new global::System.Data.SqlClient.SqlParameter("@QuantityReceived", global::System.Data.SqlDbType.Float, 8, "QuantityReceived"),
                        new global::System.Data.SqlClient.SqlParameter("@ItemID", global::System.Data.SqlDbType.Int, 4, "ItemID"),
                        new global::System.Data.SqlClient.SqlParameter("@OrderNumber", global::System.Data.SqlDbType.NVarChar, 25, "OrderNumber"),
                        new global::System.Data.SqlClient.SqlParameter("@Price", global::System.Data.SqlDbType.Money, 8, "Price"),
                        new global::System.Data.SqlClient.SqlParameter("@InventoryOfflineID", global::System.Data.SqlDbType.Int, 4, "InventoryOfflineID"),
                        new global::System.Data.SqlClient.SqlParameter("@StoreID", global::System.Data.SqlDbType.Int, 4, "StoreID"),
                        new global::System.Data.SqlClient.SqlParameter("@LastReceivedDate", global::System.Data.SqlDbType.DateTime, 8, "LastReceivedDate"),
                        new global::System.Data.SqlClient.SqlParameter("@Original_ID", global::System.Data.SqlDbType.Int, 4, global::System.Data.ParameterDirection.Input, false, 0, 0, "ID", global::System.Data.DataRowVersion.Original, null),
                        new global::System.Data.SqlClient.SqlParameter("@Original_LastUpdated", global::System.Data.SqlDbType.DateTime, 8, global::System.Data.ParameterDirection.Input, false, 0, 0, "LastUpdated", global::System.Data.DataRowVersion.Original, null),
                        new global::System.Data.SqlClient.SqlParameter("@ID", global::System.Data.SqlDbType.Int, 4, global::System.Data.ParameterDirection.Input, false, 0, 0, "ID", global::System.Data.DataRowVersion.Original, null),
                        new global::System.Data.SqlClient.SqlParameter("@LastQuantityReceived", global::System.Data.SqlDbType.Float, 8, "LastQuantityReceived")});
            // 
            // sqlConnectionStore4
            // 
            this.sqlConnectionStore4.ConnectionString = "Data Source=sqlhost.example\\SQL2014;Initial Catalog=store4;Integrated Security=True";
            this.sqlConnectionStore4.FireInfoMessageEventOnUserErrors = false;
            // 
            // sqlConnectionStore1
            // 
            this.sqlConnectionStore1.ConnectionString = "Data Source=dbserver.example\\sql2008;Initial Catalog=store1;Integrated Security=True";
            this.sqlConnectionStore1.FireInfoMessageEventOnUserErrors = false;
            // 
            // sqlSelCmdEntry
            // 
            this.sqlSelCmdEntry.CommandText = "SELECT     * FROM            PurchaseOrderEntry\r\nWHERE        (PurchaseOrderI" +
                "D = @ID)";
            this.sqlSelCmdEntry.Connection = this.sqlConnection;
            this.sqlSelCmdEntry.Parameters.AddRange(new global::System.Data.SqlClient.SqlParameter[] {
                        new global::System.Data.SqlClient.SqlParameter("@ID", global::System.Data.SqlDbType.Int, 4, "PurchaseOrderID")});
            // 
            // sqlUiCmdDetail
            // 
            this.sqlUiCmdDetail.CommandText = resources.GetString("sqlUiCmdDetail.CommandText");
            this.sqlUiCmdDetail.Connection = this.sqlConnection;
            this.sqlUiCmdDetail.Parameters.AddRange(new global::System.Data.SqlClient.SqlParameter[] {
                        new global::System.Data.SqlClient.SqlParameter("@StoreID", global::System.Data.SqlDbType.Int, 4, "StoreID"),
                        new global::System.Data.SqlClient.SqlParameter("@PurchaseOrderEntryID", global::System.Data.SqlDbType.Int, 4, "PurchaseOrderEntryID"),
                        new global::System.Data.SqlClient.SqlParameter("@Date", global::System.Data.SqlDbType.DateTime, 8, "Date"),
                        new global::System.Data.SqlClient.SqlParameter("@Status", global::System.Data.SqlDbType.SmallInt, 2, "Status"),
                        new global::System.Data.SqlClient.SqlParameter("@SerialID", global::System.Data.SqlDbType.Int, 4, "SerialID"),
                        new global::System.Data.SqlClient.SqlParameter("@SerialNumber1", global::System.Data.SqlDbType.NVarChar, 50, "SerialNumber1"),
                        new global::System.Data.SqlClient.SqlParameter("@SerialNumber2", global::System.Data.SqlDbType.NVarChar, 50, "SerialNumber2"),
                        new global::System.Data.SqlClient.SqlParameter("@SerialNumber3", global::System.Data.SqlDbType.NVarChar, 50, "SerialNumber3"),
                        new global::System.Data.SqlClient.SqlParameter("@InventoryOfflineID", global::System.Data.SqlDbType.Int, 4, "InventoryOfflineID")});
            // 
            // sqlSelCmdOrderNo
            // 
            this.sqlSelCmdOrderNo.CommandText = "SELECT ID FROM PurchaseOrder WHERE (PONumber = @Number)";
            this.sqlSelCmdOrderNo.Connection = this.sqlConnection;
            this.sqlSelCmdOrderNo.Parameters.AddRange(new global::System.Data.SqlClient.SqlParameter[] {
                        new global::System.Data.SqlClient.SqlParameter("@Number", global::System.Data.SqlDbType.NVarChar, 20, "PONumber")});
            // 
            // cmdUpdateItemQtyCommitted
            // 
            this.cmdUpdateItemQtyCommitted.CommandText = "UPDATE    Item\r\nSET              QuantityCommitted = QuantityCommitted + @Qua" +
                "ntityCommitted\r\nWHERE     (ID = @itemid)";
            this.cmdUpdateItemQtyCommitted.Connection = this.sqlConnection;
            this.cmdUpdateItemQtyCommitted.Parameters.AddRange(new global::System.Data.SqlClient.SqlParameter[] {
                        new global::System.Data.SqlClient.SqlParameter("@QuantityCommitted", global::System.Data.SqlDbType.Float, 8, "QuantityCommitted"),
                        new global::System.Data.SqlClient.SqlParameter("@itemid", global::System.Data.SqlDbType.Int, 4, global::System.Data.ParameterDirection.Input, false, 0, 0, "ID", global::System.Data.DataRowVersion.Original, null)});
            // 
            // cmdUpdatePOD_OrderUpdateHistory
            // 
            this.cmdUpdatePOD_OrderUpdateHistory.CommandText = resources.GetString("cmdUpdatePOD_OrderUpdateHistory.CommandText");
            this.cmdUpdatePOD_OrderUpdateHistory.Connection = this.sqlConnectionHistory;
            this.cmdUpdatePOD_OrderUpdateHistory.Parameters.AddRange(new global::System.Data.SqlClient.SqlParameter[] {
                        new global::System.Data.SqlClient.SqlParameter("@ID", global::System.Data.SqlDbType.Int, 4, "RMSID")});
            // 
            // sqlConnectionHistory
            // 
            this.sqlConnectionHistory.ConnectionString = "Data Source=dbserver.example;Initial Catalog=st;Integrated Security=True";
            this.sqlConnectionHistory.FireInfoMessageEventOnUserErrors = false;
            // 
            // cmdInsertPOD_OrderUpdateHistory
            // 
            this.cmdInsertPOD_OrderUpdateHistory.CommandText = @"INSERT INTO POD_OrderUpdateHistory
                      (RMSID, LastUpdated)
SELECT     ID, LastUpdated
FROM         PurchaseOrder AS P
WHERE     (ID = @ID)";
            this.cmdInsertPOD_OrderUpdateHistory.Connection = this.sqlConnectionHistory;
            this.cmdInsertPOD_OrderUpdateHistory.Parameters.AddRange(new global::System.Data.SqlClient.SqlParameter[] {
                        new global::System.Data.SqlClient.SqlParameter("@ID", global::System.Data.SqlDbType.Int, 4, "ID")});
            // 
            // cmdSelectOriginPOId
            // 
            this.cmdSelectOriginPOId.CommandText = "SELECT     ISNULL(OriginPOId, 0) AS Expr1\r\nFROM         PurchaseOrder\r\nWHERE" +
                "     (ID = @ID)";
            this.cmdSelectOriginPOId.Connection = this.sqlConnectionHistory;
            this.cmdSelectOriginPOId.Parameters.AddRange(new global::System.Data.SqlClient.SqlParameter[] {
                        new global::System.Data.SqlClient.SqlParameter("@ID", global::System.Data.SqlDbType.Int, 4, "ID")});
            // 
            // cmdUpdateOriginPOId
            // 
            this.cmdUpdateOriginPOId.CommandText = @"UPDATE    PurchaseOrder
SET              OriginPOId = @OriginPOId
WHERE     (ID = @ID)";
            this.cmdUpdateOriginPOId.Connection = this.sqlConnectionHistory;
            this.cmdUpdateOriginPOId.Parameters.AddRange(new global::System.Data.SqlClient.SqlParameter[] {
                        new global::System.Data.SqlClient.SqlParameter("@OriginPOId", global::System.Data.SqlDbType.Int, 4, "OriginPOId"),
                        new global::System.Data.SqlClient.SqlParameter("@ID", global::System.Data.SqlDbType.Int, 4, global::System.Data.ParameterDirection.Input, false, 0, 0, "ID", global::System.Data.DataRowVersion.Original, null)});
            // 
            // cmdUpdateLastUpdated
            // 
            this.cmdUpdateLastUpdated.CommandText = "UPDATE       PurchaseOrder\r\nSET                LastUpdated = @LastUpdated\r\nWH" +
                "ERE        (ID = @ID);    SELECT LastUpdated FROM PurchaseOrder WHER" +
                "E (ID = @ID)";
            this.cmdUpdateLastUpdated.Connection = this.sqlConnection;
            this.cmdUpdateLastUpdated.Parameters.AddRange(new global::System.Data.SqlClient.SqlParameter[] {
                        new global::System.Data.SqlClient.SqlParameter("@LastUpdated", global::System.Data.SqlDbType.DateTime, 8, "LastUpdated"),
                        new global::System.Data.SqlClient.SqlParameter("@ID", global::System.Data.SqlDbType.Int, 4, global::System.Data.ParameterDirection.Input, false, 0, 0, "ID", global::System.Data.DataRowVersion.Original, null)});
        }

        private void InitCommandParameters() {
            this.sqlUiCmdOrder.Parameters["@LastUpdated"].SourceColumn = null;
            this.sqlUmCmdOrder.Parameters["@LastUpdated"].SourceColumn = null;
            this.sqlUiCmdEntry.Parameters["@LastUpdated"].SourceColumn = null;
            this.sqlUmCmdEntry.Parameters["@LastUpdated"].SourceColumn = null;
        }
        
        /// <summary>
        /// Fills "Order" with the header row whose ID matches and "OrderEntry" with the entries
        /// whose PurchaseOrderID matches, reading under the caller's transaction. With
        /// MissingSchemaAction.Ignore, columns and tables the DataSet lacks are skipped, so the
        /// caller's schema decides what is kept.
        /// </summary>
        public void Load(global::System.Data.DataSet ds, int ID, global::System.Data.SqlClient.SqlConnection cn, global::System.Data.SqlClient.SqlTransaction tr) {
            this.sqlSelCmdOrder.Connection = cn;
            this.sqlSelCmdOrder.Transaction = tr;
            this.sqlSelCmdEntry.Connection = cn;
            this.sqlSelCmdEntry.Transaction = tr;
            this.sqlSelCmdOrder.Parameters["@ID"].Value = ID;
            this.sqlSelCmdEntry.Parameters["@ID"].Value = ID;
            using (global::System.Data.SqlClient.SqlDataAdapter dataAdapter = new global::System.Data.SqlClient.SqlDataAdapter()) {
                dataAdapter.MissingSchemaAction = global::System.Data.MissingSchemaAction.Ignore;
                dataAdapter.SelectCommand = this.sqlSelCmdOrder;
                dataAdapter.Fill(ds, "Order");
                dataAdapter.SelectCommand = this.sqlSelCmdEntry;
                dataAdapter.Fill(ds, "OrderEntry");
            }
            // Detaching keeps the shared commands from holding the caller's connection and
            // transaction after the call.
            this.sqlSelCmdOrder.Connection = null;
            this.sqlSelCmdOrder.Transaction = null;
            this.sqlSelCmdEntry.Connection = null;
            this.sqlSelCmdEntry.Transaction = null;
        }
        
        /// <summary>
        /// Writes back all pending changes in ds within the caller's transaction. The header and
        /// entry delete commands match on both ID and the original LastUpdated, so a row changed
        /// elsewhere since it was loaded affects zero rows, and the adapter reports that as a
        /// concurrency error.
        /// </summary>
        public void Update(global::System.Data.DataSet ds, global::System.Data.SqlClient.SqlConnection cn, global::System.Data.SqlClient.SqlTransaction tr) {
            // One timestamp serves the whole call. For example, a header and three entries saved
            // together all get the same LastUpdated value.
            global::System.DateTime dt = global::System.DateTime.Now;
            this.sqlUiCmdOrder.Parameters["@LastUpdated"].Value = dt;
            this.sqlUmCmdOrder.Parameters["@LastUpdated"].Value = dt;
            this.sqlUiCmdEntry.Parameters["@LastUpdated"].Value = dt;
            this.sqlUmCmdEntry.Parameters["@LastUpdated"].Value = dt;
            this.sqlUiCmdOrder.Connection = cn;
            this.sqlUiCmdOrder.Transaction = tr;
            this.sqlUmCmdOrder.Connection = cn;
            this.sqlUmCmdOrder.Transaction = tr;
            this.sqlDlCmdOrder.Connection = cn;
            this.sqlDlCmdOrder.Transaction = tr;
            this.sqlUiCmdEntry.Connection = cn;
            this.sqlUiCmdEntry.Transaction = tr;
            this.sqlUmCmdEntry.Connection = cn;
            this.sqlUmCmdEntry.Transaction = tr;
            this.sqlDlCmdEntry.Connection = cn;
            this.sqlDlCmdEntry.Transaction = tr;
            using (global::System.Data.SqlClient.SqlDataAdapter dataAdapter = new global::System.Data.SqlClient.SqlDataAdapter()) {
                dataAdapter.MissingSchemaAction = global::System.Data.MissingSchemaAction.Ignore;
                // The DataSet table "Order" maps to source "PurchaseOrder", and source column "To"
                // maps to DataSet column "AddrTo". The @AddrTo parameter, whose SourceColumn is
                // "To", therefore reads the Order table's AddrTo column.
                dataAdapter.TableMappings.Add(new global::System.Data.Common.DataTableMapping("PurchaseOrder", "Order", new global::System.Data.Common.DataColumnMapping[] {
                                new global::System.Data.Common.DataColumnMapping("To", "AddrTo")}));
                // Deleted entries go first, so any header delete in the next step runs after its
                // entries are already removed.
                dataAdapter.DeleteCommand = this.sqlDlCmdEntry;
                // After this call the adapter accepts those deletions, which removes the rows from
                // the table, so the later entry pass sees only inserts and updates.
                dataAdapter.Update(ds.Tables["OrderEntry"].Select("", "", global::System.Data.DataViewRowState.Deleted));
                dataAdapter.InsertCommand = this.sqlUiCmdOrder;
                dataAdapter.UpdateCommand = this.sqlUmCmdOrder;
                dataAdapter.DeleteCommand = this.sqlDlCmdOrder;
                // Headers are saved before entries, so new header rows exist in the database
                // before their entry rows are inserted.
                dataAdapter.Update(ds.Tables["Order"]);
                dataAdapter.InsertCommand = this.sqlUiCmdEntry;
                dataAdapter.UpdateCommand = this.sqlUmCmdEntry;
                dataAdapter.DeleteCommand = this.sqlDlCmdEntry;
                dataAdapter.Update(ds.Tables["OrderEntry"]);
            }
            // The adapter is disposed; clearing these fields releases the caller's connection and
            // transaction.
            this.sqlUiCmdOrder.Connection = null;
            this.sqlUiCmdOrder.Transaction = null;
            this.sqlUmCmdOrder.Connection = null;
            this.sqlUmCmdOrder.Transaction = null;
            this.sqlDlCmdOrder.Connection = null;
            this.sqlDlCmdOrder.Transaction = null;
            this.sqlUiCmdEntry.Connection = null;
            this.sqlUiCmdEntry.Transaction = null;
            this.sqlUmCmdEntry.Connection = null;
            this.sqlUmCmdEntry.Transaction = null;
            this.sqlDlCmdEntry.Connection = null;
            this.sqlDlCmdEntry.Transaction = null;
        }

        public void Delete(int ID, global::System.Data.SqlClient.SqlConnection cn, global::System.Data.SqlClient.SqlTransaction tr) {
            this.sqlDelCmdOrder.Connection = cn;
            this.sqlDelCmdOrder.Transaction = tr;
            this.sqlDelCmdOrder.Parameters["@ID"].Value = ID;
            this.sqlDelCmdOrder.ExecuteNonQuery();
            this.sqlDelCmdOrder.Connection = null;
            this.sqlDelCmdOrder.Transaction = null;
        }
        
        /// <summary>
        /// The connection comes from the transaction, so callers pass only tr. The scalar result is
        /// converted to int; a null result becomes 0, and DBNull makes Convert throw.
        /// </summary>
        public int AddSerial(recInventoryTransfer entry, global::System.Data.SqlClient.SqlTransaction tr) {
            this.sqlUiCmdDetail.Connection = tr.Connection;
            this.sqlUiCmdDetail.Transaction = tr;
            this.sqlUiCmdDetail.Parameters["@PurchaseOrderEntryID"].Value = entry.ReferenceEntryID;
            this.sqlUiCmdDetail.Parameters["@SerialID"].Value = entry.SerialID;
            this.sqlUiCmdDetail.Parameters["@SerialNumber1"].Value = entry.SerialNumber;
            this.sqlUiCmdDetail.Parameters["@SerialNumber2"].Value = entry.SerialNumber2;
            this.sqlUiCmdDetail.Parameters["@SerialNumber3"].Value = entry.SerialNumber3;
            this.sqlUiCmdDetail.Parameters["@Status"].Value = SerialStatus;
            this.sqlUiCmdDetail.Parameters["@StoreID"].Value = entry.StoreID;
            this.sqlUiCmdDetail.Parameters["@Date"].Value = entry.DateTransferred;
            this.sqlUiCmdDetail.Parameters["@InventoryOfflineID"].Value = entry.InventoryOfflineID;
            int returnValue = System.Convert.ToInt32(this.sqlUiCmdDetail.ExecuteScalar());
            this.sqlUiCmdDetail.Connection = null;
            this.sqlUiCmdDetail.Transaction = null;
            return returnValue;
        }

        /// <summary>
        /// Returns the ID of an order whose PONumber equals Number. When no order matches,
        /// ExecuteScalar yields null, which Convert.ToInt32 turns into 0. When several match, the
        /// first row's ID is returned.
        /// </summary>
        public int CheckOrderNo(string Number, global::System.Data.SqlClient.SqlConnection cn, global::System.Data.SqlClient.SqlTransaction tr) {
            this.sqlSelCmdOrderNo.Connection = cn;
            this.sqlSelCmdOrderNo.Transaction = tr;
            this.sqlSelCmdOrderNo.Parameters["@Number"].Value = Number;
            int returnValue = System.Convert.ToInt32(this.sqlSelCmdOrderNo.ExecuteScalar());
            this.sqlSelCmdOrderNo.Connection = null;
            this.sqlSelCmdOrderNo.Transaction = null;
            return returnValue;
        }
        
        /// <summary>
        /// Adds the amount to the item's current QuantityCommitted, so a negative amount lowers it.
        /// For example, 10 followed by -3 leaves a net change of +7.
        /// </summary>
        public void UpdateItemQtyCommited(global::System.Data.SqlClient.SqlTransaction tr, double QuantityCommitted, int itemid) {
            this.cmdUpdateItemQtyCommitted.Connection = tr.Connection;
            this.cmdUpdateItemQtyCommitted.Transaction = tr;
            this.cmdUpdateItemQtyCommitted.Parameters["@QuantityCommitted"].Value = QuantityCommitted;
            this.cmdUpdateItemQtyCommitted.Parameters["@itemid"].Value = itemid;
            this.cmdUpdateItemQtyCommitted.ExecuteNonQuery();
        }

        /// <summary>
        /// Tries the update for RMSID first. Only when zero rows are affected does it insert a
        /// history row, so repeated calls for one order keep updating a single row.
        /// </summary>
        public void UpdatePOD_OrderUpdateHistory(global::System.Data.SqlClient.SqlConnection cn, int RMSid, global::System.Data.SqlClient.SqlTransaction tran) {
            this.cmdUpdatePOD_OrderUpdateHistory.Connection = cn;
            this.cmdUpdatePOD_OrderUpdateHistory.Transaction = tran;
            this.cmdUpdatePOD_OrderUpdateHistory.Parameters["@ID"].Value = RMSid;
            if (this.cmdUpdatePOD_OrderUpdateHistory.ExecuteNonQuery() == 0) {
                this.insertPOD_OrderUpdateHistory(cn, RMSid, tran);
            }
        }

        /// <summary>
        /// Copies ID and LastUpdated from the PurchaseOrder row with that ID; when no such order
        /// exists, nothing is inserted.
        /// </summary>
        public void insertPOD_OrderUpdateHistory(global::System.Data.SqlClient.SqlConnection cn, int RMSid, global::System.Data.SqlClient.SqlTransaction tran) {
            this.cmdInsertPOD_OrderUpdateHistory.Connection = cn;
            this.cmdInsertPOD_OrderUpdateHistory.Transaction = tran;
            this.cmdInsertPOD_OrderUpdateHistory.Parameters["@ID"].Value = RMSid;
            this.cmdInsertPOD_OrderUpdateHistory.ExecuteNonQuery();
        }

        /// <summary>
        /// Same insert as the overload above, but it takes the connection from the transaction.
        /// </summary>
        public void insertPOD_OrderUpdateHistory(global::System.Data.SqlClient.SqlTransaction tr, int RMSid) {
            this.cmdInsertPOD_OrderUpdateHistory.Transaction = tr;
            this.cmdInsertPOD_OrderUpdateHistory.Connection = tr.Connection;
            this.cmdInsertPOD_OrderUpdateHistory.Parameters["@ID"].Value = RMSid;
            this.cmdInsertPOD_OrderUpdateHistory.ExecuteNonQuery();
        }

        /// <summary>
        /// Returns the order's OriginPOId. ISNULL maps a null column to 0, and a missing order
        /// gives a null scalar that Convert also turns into 0.
        /// </summary>
        public int SelectOrderDetails(global::System.Data.SqlClient.SqlTransaction tr, int id) {
            this.cmdSelectOriginPOId.Transaction = tr;
            this.cmdSelectOriginPOId.Connection = tr.Connection;
            this.cmdSelectOriginPOId.Parameters["@Id"].Value = id;
            return System.Convert.ToInt32(this.cmdSelectOriginPOId.ExecuteScalar());
        }

        /// <summary>
        /// Sets the OriginPOId of the order with the given Id under the caller's transaction.
        /// </summary>
        public void UpdateOriginPOId(global::System.Data.SqlClient.SqlTransaction tr, int OriginPOId, int Id) {
            this.cmdUpdateOriginPOId.Transaction = tr;
            this.cmdUpdateOriginPOId.Connection = tr.Connection;
            this.cmdUpdateOriginPOId.Parameters["@OriginPOId"].Value = OriginPOId;
            this.cmdUpdateOriginPOId.Parameters["@Id"].Value = Id;
            this.cmdUpdateOriginPOId.ExecuteNonQuery();
        }

        /// <summary>
        /// tran defaults to null, so the stamp can be written outside a transaction as long as cn
        /// is open.
        /// </summary>
        public void UpdateLastUpdated(global::System.Data.SqlClient.SqlConnection cn, int id, System.DateTime Lastupdated, global::System.Data.SqlClient.SqlTransaction tran = null) {
            this.cmdUpdateLastUpdated.Connection = cn;
            this.cmdUpdateLastUpdated.Transaction = tran;
            this.cmdUpdateLastUpdated.Parameters["@LastUpdated"].Value = Lastupdated;
            this.cmdUpdateLastUpdated.Parameters["@ID"].Value = id;
            this.cmdUpdateLastUpdated.ExecuteNonQuery();
        }
    }
}

#pragma warning restore 1591
