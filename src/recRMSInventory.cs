/*
 * Record types for inventory data: a store lookup, an item's quantity and cost figures, and an
 * inventory transfer row with its reference, store, batch, reason and serial-number details.
 */
using System;
using MELDADEX.RMSPOP.Common;
using MELDADEX.APP.Core.Shared.Contracts;

namespace MELDADEX.POP.DB
{
	public class recStore : recLookup
	{
    }

    public class recInventoryCost : recBase
    {
        /// <summary>
        /// Quantity is a double while both costs are decimal, matching the types in
        /// recInventoryTransfer.
        /// </summary>
        public double Quantity;
        public decimal Cost;
        public decimal LastCost;
        public DateTime LastUpdated;
    }

    public class recInventoryTransfer : recBase
    {
        public int ItemID;
        public ItemType ItemType;
        public InventoryTransferType Type;
        public int ReferenceID;
        public int ReferenceEntryID;
        public double Quantity;
        public decimal Cost;
        public DateTime DateTransferred;
        public int StoreID;
        public int BatchNumber;
        public int CashierID;
        public int ReasonCodeID;
        public int InventoryOfflineID;
        public int SerialID;
        public int SerialEntryID;
        public SerialNumberStatus SerialStatus;
        public string SerialNumber;
        public string SerialNumber2;
        public string SerialNumber3;
        public double ComputedQuantity;

        public recInventoryTransfer() { }

        /// <summary>
        /// Copies ID and every field this class declares, one by one. A field added to the class
        /// must also be added here, or copies will leave it at its default. Strings are shared
        /// references, which is harmless because strings cannot change.
        /// </summary>
        public recInventoryTransfer(recInventoryTransfer rBase)
        {
            ID = rBase.ID;
            ItemID = rBase.ItemID;
            ItemType = rBase.ItemType;
            Type = rBase.Type;
            ReferenceID = rBase.ReferenceID;
            ReferenceEntryID = rBase.ReferenceEntryID;
            Quantity = rBase.Quantity;
            Cost = rBase.Cost;
            DateTransferred = rBase.DateTransferred;
            StoreID = rBase.StoreID;
            BatchNumber = rBase.BatchNumber;
            CashierID = rBase.CashierID;
            ReasonCodeID = rBase.ReasonCodeID;
            SerialID = rBase.SerialID;
            SerialEntryID = rBase.SerialEntryID;
            SerialStatus = rBase.SerialStatus;
            SerialNumber = rBase.SerialNumber;
            SerialNumber2 = rBase.SerialNumber2;
            SerialNumber3 = rBase.SerialNumber3;
            InventoryOfflineID = rBase.InventoryOfflineID;
            ComputedQuantity = rBase.ComputedQuantity;
        }
    }
}
