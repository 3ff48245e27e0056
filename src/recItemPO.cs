/*
 * Item record extended with a base unit of measure and three alternate purchase units. GetUOM
 * resolves a unit ID and quantity for a chosen slot.
 */
using MELDADEX.APP.Core.Shared.Contracts;
using MELDADEX.RMSPOP.DB;

namespace MELDADEX.POP.DB
{
    public class recItemPO : recItem
    {
        #region Field Declaration
        public int UnitOfMeasure;
        public int PurchaseUOM;
        public ItemChildReorder ChildReorder;    
        /// <summary>
        /// Slots 1 to 3 in GetUOM map to array indexes 0 to 2. A zero ID or a non-positive quantity
        /// means the slot is unset.
        /// </summary>
        public int[] PurchUOMID=new int[3];
        public double[] PurchUOMQty=new double[3];
        #endregion
        #region Constructors
        public recItemPO():base(){}
        public recItemPO(recItem rBase):base(rBase){}
        /// <summary>
        /// The arrays are assigned by reference, so the copy and the source share the same
        /// PurchUOMID and PurchUOMQty arrays. Changing an element in one shows in the other.
        /// </summary>
        public recItemPO(recItemPO rBase) : base(rBase)
        {
            UnitOfMeasure = rBase.UnitOfMeasure;
            PurchaseUOM = rBase.PurchaseUOM;
            PurchUOMID = rBase.PurchUOMID;
            PurchUOMQty = rBase.PurchUOMQty;
            ChildReorder = rBase.ChildReorder;
        }
        #endregion

        #region Methods
        /// <summary>
        /// IDX 0 gives UnitOfMeasure with quantity 1, and IDX 1 to 3 read slot IDX-1. An unset ID
        /// falls back to UnitOfMeasure and an unset quantity to 1, while an out-of-range IDX gives
        /// ID 0 and quantity 1. Example: PurchUOMID {7,0,0} and PurchUOMQty {12,0,0} give (7, 12)
        /// for IDX 1 and (UnitOfMeasure, 1) for IDX 2.
        /// </summary>
        public void GetUOM(int IDX, out int uomID, out double uomQty)
        {
            uomQty=1;
            uomID=0;
            if ((IDX >= 0) && (IDX <= this.PurchUOMID.Length))
            {
                if ((IDX > 0) && (PurchUOMID[IDX - 1] != 0))
                    uomID=PurchUOMID[IDX - 1];
                else
                    uomID=UnitOfMeasure;
                if ((IDX > 0) && (PurchUOMQty[IDX - 1] > 0)) 
                    uomQty=this.PurchUOMQty[IDX - 1];
            }
        }
        #endregion
    }
}
