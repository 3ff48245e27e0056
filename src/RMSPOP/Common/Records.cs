namespace MELDADEX.RMSPOP.Common
{
    /// <summary>
    /// A record read from one row of a table.
    /// </summary>
    public class recBase
    {
        public int ID;
    }

    /// <summary>
    /// A look-up row: ID, code and name.
    /// </summary>
    public class recLookup : recBase
    {
        public string Code;
        public string Name;
    }

    /// <summary>
    /// A row of the store's Supplier table.
    /// </summary>
    public class recSupplier : recBase
    {
        public recSupplier() { }

        public recSupplier(recSupplier rBase)
        {
            ID = rBase.ID;
        }
    }

    /// <summary>
    /// A row of the store's SupplierList table: what one supplier asks for one item.
    /// </summary>
    public class recSupplierItem : recBase
    {
        public int ItemID;
        public int SupplierID;
        public decimal Cost;
        public double TaxRate;
        public string ReorderNumber;
        public int MasterPackQuantity;
        public double MinimumOrder;
    }
}
