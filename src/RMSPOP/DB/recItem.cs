using MELDADEX.RMSPOP.Common;

namespace MELDADEX.RMSPOP.DB
{
    /// <summary>
    /// A row of the store's Item table.
    /// </summary>
    public class recItem : recBase
    {
        public int TaxID;

        public recItem() { }

        public recItem(recItem rBase)
        {
            ID = rBase.ID;
            TaxID = rBase.TaxID;
        }
    }
}
