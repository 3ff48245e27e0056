/*
 * Defines enums for nominal account types and for report and mask order kinds.
 */
namespace MELDADEX.POP.DB;

public enum NominalAccountType
{
	Control		= 0
	,Stock		= 1
	,NonStock	= 2
	,StockAdj	= 3
	,Freight	= 5
	,Discount	= 6
	,Tax		= 9
}

public enum ReportOrderType
{
	/// <summary>
	/// Later members count up from 0, so OrderReceipt is 3 and OrderCreditNote is 4.
	/// </summary>
	OrderPurchase	= 0
	,OrderTransferIn
	,OrderTransferOut
	,OrderReceipt
	,OrderCreditNote
}

public enum MaskOrderType
{
	 Purchase	= 0
	,TransferIn
	,TransferOut
	,Invoice
	,CreditNote
}
