namespace MELDADEX.APP.Core.Shared.Contracts
{
    /// <summary>
    /// Item.ItemType. The order is the option list of TableSchemaApp.
    /// </summary>
    public enum ItemType
    {
        Standard = 0,
        SerializedItem = 1,
        Matrix = 2,
        Kit = 3,
        LotMatrix = 4,
        Gasoline = 5,
        Weighed = 6,
        NonInventory = 7,
        Assembly = 8,
        Voucher = 9
    }

    /// <summary>
    /// InventoryTransferLog.Type.
    /// </summary>
    public enum InventoryTransferType
    {
        None = 0,
        QuantityAdjustment = 5
    }

    /// <summary>
    /// Serial.Status.
    /// </summary>
    public enum SerialNumberStatus
    {
        Available = 0,
        Sold = 1,
        OnOrder = 2
    }

    /// <summary>
    /// POD_Receipt.Status: 0 is open.
    /// </summary>
    public enum ReceiptStatus
    {
        Open = 0,
        Closed = 5
    }

    /// <summary>
    /// POD_Order.InvStatus.
    /// </summary>
    public enum InvoiceStatus
    {
        None = 0,
        Closed = 5
    }

    /// <summary>
    /// POD_Order.DocType.
    /// </summary>
    public enum PurchaseOrderType
    {
        PurchaseOrder = 0,
        TransferIn = 1,
        TransferOut = 2
    }
}
