/*
 * A plain data holder with one settable property per column of the log row and no behaviour; every
 * value starts as 0 until set.
 */
namespace MELDADEX.APP.Core.Shared.Contracts
{
    /// <summary>
    /// One row of the store's InventoryTransferLog.
    /// </summary>
    public class InventoryTransferLog
    {
        public int ID { get; set; }
        public int ReferenceID { get; set; }
        public int ReferenceEntryID { get; set; }
        public int ItemID { get; set; }
        public int DetailID { get; set; }
        /// <summary>
        /// Quantity and ComputedQuantity are double, while Cost is decimal.
        /// </summary>
        public double Quantity { get; set; }
        public int StoreID { get; set; }
        public int CashierID { get; set; }
        public int Type { get; set; }
        public int ReasonCodeID { get; set; }
        public decimal Cost { get; set; }
        public double ComputedQuantity { get; set; }
    }
}
