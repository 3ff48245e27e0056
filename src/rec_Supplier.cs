/*
 * Supplier records extended with purchase-order settings (group, tax exemption, purchaser,
 * ship-via, payment term, minimum order value, inactive flag) and a supplier-item record with a
 * currency ID.
 */
using MELDADEX.POP.Common;
using MELDADEX.RMSPOP.DB;
using MELDADEX.RMSPOP.Common;

namespace MELDADEX.POP.DB
{
    public class recSupplierPO : recSupplier
    {
        #region Member
        public int GroupID;
        public bool TaxExempt;
        public int PurchaserID;
        public int ShipViaID;
        public int PayTermID;
        public decimal MinOrderValue;
        public bool Inactive;
        #endregion
        #region Constructor
        public recSupplierPO():base(){}
        /// <summary>
        /// Only the base part is built from rBase, so every field declared here starts at its
        /// default (0, false or 0m).
        /// </summary>
        public recSupplierPO(recSupplier rBase):base(rBase){}
        #endregion

    }

    public class recSupplierItemPO : recSupplierItem
    {
        #region Member
        public int CurrencyID;
        #endregion

        #region Constructor
        public recSupplierItemPO() : base() { }
        #endregion
    }
}
