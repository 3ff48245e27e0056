/*
 * Field-only records for an item's stock figures: recItemStat holds ordered, transfer and offline
 * quantities plus a last-ordered string, and recItemStatExt adds identity, reorder thresholds,
 * stock, purchase, transfer and sales quantities, and a supplier ID.
 */
using System;
using MELDADEX.APP.Core.Shared.Contracts;

namespace MELDADEX.POP.DB
{
	public class recItemStat
	{
		public double QtyOrder;
		public double QtyTransfer;
		public double QtyOffline;
		public string LastOrdered;
	}
	
	public class recItemStatExt
	{
		public int ID;
		public string ItemLookupCode;
		public string Description;
		public ItemType ItemType;
		public int MatrixID;
		public double ReorderPoint;
		public double RestockLevel;
		public DateTime LastUpdated;
		/// <summary>
		/// LastSold is typed as object rather than DateTime like LastUpdated, so it can also hold
		/// null.
		/// </summary>
		public object LastSold;
		public double QtyNeeded;
		public double QtyStock;
		public double QtyCommitted;
		public double QtyPurchOpen;
		public double QtyPurchReleased;
		public double QtyPurchStanding;
		public double QtyReturn;
		public double QtyTransferIn;
		public double QtyTransferOut;
		public double QtySales;
		public int supplierID;
	}
}
