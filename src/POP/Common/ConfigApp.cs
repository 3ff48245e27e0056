/*
 * A plain settings holder with no logic of its own. A new instance holds false, 0 and null until
 * it is filled from storage. Nothing here checks ranges, so any int or path text is kept as given.
 */
namespace MELDADEX.POP.Common
{
    /// <summary>
    /// The purchasing settings of the add-on, read and written by ConfigMng.
    /// </summary>
    public class ConfigApp
    {
        public bool ItemChildReorder { get; set; }
        public bool ItemKitReorder { get; set; }
        public bool ItemCheckMPQ { get; set; }
        public bool PlaceOrderOnRelease { get; set; }
        /// <summary>
        /// An int code rather than a flag; the example program cycles it through 0 to 4.
        /// </summary>
        public int SortEntries { get; set; }
        public bool Ascending { get; set; }
        public bool BlockShippingTO { get; set; }
        public bool DisableOrderNumberEditing { get; set; }
        public bool BlockPurchaseOrder { get; set; }
        public bool IsEnableAdvPOP { get; set; }
        public bool HideCostInformationOnPO { get; set; }
        public bool HideCostInformationOnTI { get; set; }
        public bool HideCostInformationOnTO { get; set; }
        public bool DoNotAllowChangePOWhenShipped { get; set; }
        public bool InvoiceCheckTotal { get; set; }
        /// <summary>
        /// The three layout values are independent ints, and no range is enforced on them here.
        /// </summary>
        public int MatixLayoutCol { get; set; }
        public int MatixLayout2 { get; set; }
        public int MatixLayout3 { get; set; }
        public bool HideMatrixHeader { get; set; }
        public bool AdvancedMatrix { get; set; }
        public string PathPurchaseOrder { get; set; }
        public string PathTransferIn { get; set; }
        public string PathTransferOut { get; set; }
        public string PathInvoice { get; set; }
        public string PathCreditNote { get; set; }
    }
}
