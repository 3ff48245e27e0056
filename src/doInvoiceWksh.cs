/*
 * Builds and runs the SQL selects behind an invoice worksheet. Bulk loaders return DataSets of
 * invoice or order entry lines, some joined to SupplierList costs, filtered by the caller's
 * rrFilterQuery. Per-item loaders fetch the open receipt or order lines for one item and supplier
 * pair. Each query is put together from the constant column, join, filter and set strings through
 * rrTableQuery and rrQuery, and rrFilterSql.BuildSelect turns it into a SqlCommand. For the
 * per-item path, BuildReceipt or BuildOrder must run first to store a parameterised command, which
 * LoadReceipt, LoadOrder and LoadOrderNew then reuse for each item and supplier pair.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using MELDADEX.RMSPOP.DB;

namespace MELDADEX.POP.DB
{
	[ToolboxItem(false)]
	public class doInvoiceWksh : System.ComponentModel.Component
	{
        // 18 Dec 2014 - Changed "Items_" to "Item" in all SQL tables following changes to MK4, for allow
        //               this to continue to function correctly with the 3.51 version.

		//Constants
		private const string ReceiptInvColumns = "A.ID, A.InvoiceID, A.DocType, A.OrderType, A.Number, "
			+ "A.UOMID, A.QtyPerUOM, A.Quantity, A.UnitCost, A.UnitCostRMS, A.CurrencyID, A.SupplierID, "
			+ "Supplier.Code AS SupplierCode, Supplier.SupplierName, A.EntryID AS ItemID, "
			+ "Item.ItemLookupCode, Item.ItemType, Item.Description, Item.BinLocation, "
			+ "Item.Cost, Item.Price, Item.DepartmentID, Department.code AS DepartmentCode, "
			+ "Department.Name AS DepartmentName, Item.CategoryID, Category.Code AS CategoryCode, "
			+ "Category.Name AS CategoryName FROM POD_InvoiceEntryVw A";
		/// <summary>
		/// Supplier and Item are inner joins, so lines without those rows drop out. Category and
		/// Department are outer joins, so items lacking either still appear, with null codes and
		/// names.
		/// </summary>
		private const string ReceiptInvJoins = "INNER JOIN Supplier ON A.SupplierID = Supplier.ID INNER JOIN "
			+ "Item ON A.EntryID = Item.ID LEFT OUTER JOIN Category ON Item.CategoryID = "
			+ "Category.ID LEFT OUTER JOIN Department ON Item.DepartmentID = Department.ID";
		/// <summary>
		/// Keeps invoice-view lines with status 5 and entry type 2 whose quantity sign matches the
		/// document type (type 0 positive, type 1 negative), with no BID price, item type other
		/// than 7 and a positive Item.Quantity.
		/// </summary>
		private const string ReceiptInvFilters = "(A.Status = 5) AND (A.EntryType = 2) AND "
			+ "((A.DocType = 0 AND A.Quantity > 0) OR (A.DocType = 1 AND A.Quantity < 0)) "
			+ "AND (A.BIDPrice = 0) AND (Item.ItemType <> 7) AND (Item.Quantity > 0)";
		/// <summary>
		/// Names the joined tables and goes to rrQuery as its fourth argument, alongside the join
		/// text.
		/// </summary>
		private const string ReceiptInvSets = "Supplier;Item";
		private const string ReceiptColumns = "A.ID, A.ReceiptID, A.DocType, A.Number, A.OrderID, A.SupplierID, A.DatePosted, A.OrderDate, A.SupplierDelNo, A.SupplierDelDate, "
			+ "A.Reference, A.CurrencyID, A.EntryID AS ItemID, A.OrderNumber, A.Description, A.UOMID, "
			+ "A.QtyPerUOM, A.Quantity, A.QtyInvoiced, A.UnitCost, A.UnitCostRMS, A.UnitCostInv "
			+ "FROM POD_ReceiptEntryVw A";
		private const string ReceiptFilters = "(A.Status = 0) AND (A.EntryType = 2) AND "
			+ "(A.EntryID = @ItemID) AND (A.SupplierID = @SuplID) AND "
			+ "((A.DocType = 0 AND A.Quantity > 0) OR (A.DocType = 1 AND A.Quantity < 0)) "
			+ "AND (A.Correction = 0) AND (A.Quantity <> A.QtyInvoiced) AND (A.BIDPrice = 0)";
		/// <summary>
		/// Carries its own SELECT DISTINCT and yields one row per item and supplier pair. The built
		/// command is nested as derived table E between SupplierListPrefix and SupplierListSuffix,
		/// so its output must stay these two columns.
		/// </summary>
		private const string OrderInvColumns = "SELECT DISTINCT A.EntryID AS ItemID, A.SupplierID FROM POD_InvoiceEntryVw A";
		private const string OrderInvJoins = "INNER JOIN Supplier ON A.SupplierID = Supplier.ID";
		/// <summary>
		/// Unlike ReceiptInvFilters there is no stock test here, and lines are kept only when their
		/// currency equals the supplier's. LoadInvForOrderNew finds '(A.Status = 5)' by its exact
		/// text, so that fragment must stay as written.
		/// </summary>
		private const string OrderInvFilters = "(A.Status = 5) AND (A.EntryType = 2) AND "
			+ "((A.DocType = 0 AND A.Quantity > 0) OR (A.DocType = 1 AND A.Quantity < 0)) "
			+ "AND (A.BIDPrice = 0) AND (A.CurrencyID = Supplier.CurrencyID)";
		private const string OrderInvSets = "Supplier";
		/// <summary>
		/// The prefix and suffix wrap the built entry query. Each SupplierList row matching one of
		/// its pairs comes back with supplier, currency, item, department and category details, so
		/// a pair with no SupplierList row gives no output.
		/// </summary>
		private const string SupplierListPrefix = "SELECT SL.ItemID, SL.SupplierID, SL.Cost, S.Code AS SupplierCode, "
			+ "S.SupplierName, S.CurrencyID, CR.Code AS CurrencyCode, I.ItemLookupCode, "
			+ "I.ItemType, I.Description, I.BinLocation, I.Price, I.DepartmentID, "
			+ "D.code AS DepartmentCode, D.Name AS DepartmentName, I.CategoryID, "
			+ "C.Code AS CategoryCode, C.Name AS CategoryName FROM "
			+ "SupplierList SL INNER JOIN ( ";
		/// <summary>
		/// The ORDER BY sits at the very end of the combined text, which is why the order loaders
		/// set no SortColumn.
		/// </summary>
		private const string SupplierListSuffix = ") E ON SL.ItemID = E.ItemID AND SL.SupplierID = E.SupplierID "
			+ "INNER JOIN Item I ON SL.ItemID = I.ID INNER JOIN Supplier S "
			+ "ON SL.SupplierID = S.ID LEFT OUTER JOIN Department D "
			+ "ON I.DepartmentID = D.ID LEFT OUTER JOIN Category C ON I.CategoryID = C.ID "
			+ "LEFT OUTER JOIN Currency CR ON S.CurrencyID = CR.ID "
			+ "WHERE (I.ItemType <> 7) ORDER BY ItemLookupCode, SupplierCode";
		private const string OrderColumns = "A.ID, A.OrderID, A.DocType, A.Number, A.SupplierID, "
			+ "A.OrderDate, A.SupplierDocNo, A.Reference, A.CurrencyID, "
			+ "Currency.Code AS CurrencyCode, A.ExchangeRate, A.EntryID AS ItemID, "
			+ "A.OrderNumber, A.Description, A.UOMID, POA_UOM.Code AS UOMCode, "
			+ "A.QtyPerUOM, A.Quantity, A.QtyReceived, A.UnitCost FROM "
			+ "POD_OrderEntryVw A";
		/// <summary>
		/// Outer joins keep order lines whose supplier, unit of measure or currency row is missing,
		/// with null UOMCode and CurrencyCode.
		/// </summary>
		private const string OrderJoins = "LEFT OUTER JOIN [Supplier] ON [A].[SupplierID]=[Supplier].[ID]\r\n                                "
			+ "LEFT OUTER JOIN POA_UOM ON A.UOMID = POA_UOM.ID LEFT OUTER JOIN Currency "
			+ "ON A.CurrencyID = Currency.ID";
		/// <summary>
		/// Selects order lines for one item and supplier with status 0, document type 0 and
		/// Quantity not equal to QtyReceived. LoadOrderNew searches the built text for '(A.Status =
		/// 0)' exactly, so editing this fragment changes that method's behaviour.
		/// </summary>
		private const string OrderFilters = "(A.EntryID = @ItemID) AND (A.SupplierID = @SuplID) "
			+ "AND (A.Status = 0) AND (A.DocType = 0) AND (A.EntryType = 2) "
			+ "AND (A.Quantity <> A.QtyReceived) AND (A.BIDPrice = 0) ";
		private const string OrderSets = "Supplier;Currency;POA_UOM";

		//Members
		private System.ComponentModel.Container components = null;
        /// <summary>
        /// Set by BuildReceipt and BuildOrder and reused by the Load methods. While null, those
        /// methods return 0 without querying.
        /// </summary>
        private System.Data.SqlClient.SqlCommand cmdReceipt = null;
        private System.Data.SqlClient.SqlCommand cmdOrder = null;

		//Constructor
		public doInvoiceWksh(System.ComponentModel.IContainer container)
		{
			// Registering with the container lets it dispose this component when the container
			// itself is disposed.
			container.Add(this);
			InitializeComponent();
		}
		public doInvoiceWksh()
		{
			InitializeComponent();
		}
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
		private void InitializeComponent()
		{
		}


		//Public

		public DataSet LoadInvForReceipt(rrFilterQuery FQ, SqlConnection cn)
		{
			//Fill EntrySet
			rrTableQuery TQ = new rrTableQuery(FQ);
			// Sorting by item lookup code and then supplier code groups each item's lines
			// together.
			TQ.Query = new rrQuery(ReceiptInvColumns, ReceiptInvJoins, ReceiptInvFilters, ReceiptInvSets);
			TQ.SortColumn = "ItemLookupCode,SupplierCode";
			SqlCommand cmdEntryList = rrFilterSql.BuildSelect(TQ);
			// The connection is used as given. SqlDataAdapter.Fill opens a closed connection and
			// closes it afterwards, and leaves an already open one open.
			cmdEntryList.Connection = cn;
			DataSet Ds = new DataSet();
			using (SqlDataAdapter Da = new SqlDataAdapter(cmdEntryList))
			{
				Da.Fill(Ds);
			}
			return Ds;
		}

		public DataSet LoadInvForOrder(rrFilterQuery FQ, SqlConnection cn)
		{
			//Fill EntryList
			rrTableQuery TQ = new rrTableQuery(FQ);
			TQ.Query = new rrQuery(OrderInvColumns, OrderInvJoins,
				OrderInvFilters, OrderInvSets);

			// No sort column is set here, since the text is wrapped so that the entry query
			// becomes a derived table joined to SupplierList.
			SqlCommand cmdEntryList = rrFilterSql.BuildSelect(TQ);

			//Add Supplier Part Numbers
			cmdEntryList.CommandText = SupplierListPrefix + cmdEntryList.CommandText + SupplierListSuffix;
			cmdEntryList.Connection = cn;

			DataSet Ds = new DataSet();
			using (SqlDataAdapter Da = new SqlDataAdapter(cmdEntryList))
			{
				Da.Fill(Ds);
			}
			return Ds;
		}

		public DataSet LoadInvForOrderNew(rrFilterQuery FQ, SqlConnection cn, 
			bool HQcontrolled)
		{
			// Runs the invoice-entry query against the order-entry view instead. These Replace
			// calls depend on the exact text of OrderInvColumns and OrderInvFilters.
			var columns = OrderInvColumns;
			columns = columns.Replace("POD_InvoiceEntryVw","POD_OrderEntryVw");
			string filters = OrderInvFilters;
			// HQ-controlled callers keep only status 0 lines, while others accept status 0 or 1.
			if (HQcontrolled)
			{
				filters = filters.Replace("(A.Status = 5)","(A.Status = 0) ");
			}
			else
			{
				filters = filters.Replace("(A.Status = 5)","(A.Status <= 1) ");
			}
			//Fill EntryList
			rrTableQuery TQ = new rrTableQuery(FQ);
			TQ.Query = new rrQuery(columns,OrderInvJoins,filters,OrderInvSets);

			SqlCommand cmdEntryList = rrFilterSql.BuildSelect(TQ);

			//Add Supplier Part Numbers
			cmdEntryList.CommandText = SupplierListPrefix + cmdEntryList.CommandText + SupplierListSuffix;
			cmdEntryList.Connection = cn;

			DataSet Ds = new DataSet();
			using (SqlDataAdapter Da = new SqlDataAdapter(cmdEntryList))
			{
				Da.Fill(Ds);
			}
			return Ds;
		}

		//CQ4718
		public void BuildReceipt(rrFilterQuery FQ)
		{
			rrTableQuery TQ = new rrTableQuery(FQ);
			// Receipt lines need no joins, so only the columns go to the constructor and the
			// filters are set afterwards.
			TQ.Query = new rrQuery(ReceiptColumns);
			TQ.Query.Filters = ReceiptFilters;
			TQ.SortColumn = "Number";
			cmdReceipt = rrFilterSql.BuildSelect(TQ);
			// The two Int parameters are added after building, and each Load call supplies their
			// values.
			cmdReceipt.Parameters.Add(new SqlParameter("@ItemID", SqlDbType.Int, 4));
			cmdReceipt.Parameters.Add(new SqlParameter("@SuplID", SqlDbType.Int, 4));
		}

		//CQ4718
		public int LoadReceipt(DataSet ds, int ItemID, int SupplierID, SqlConnection cn)
		{
			int rc;

			// Without an earlier BuildReceipt call nothing is queried, ds is left untouched and 0
			// is returned.
			if (cmdReceipt == null) 
				rc = 0;
			else 
			{
				// Clearing first removes the previous pair's rows, so the count below reflects
				// only this call.
				ds.Clear();
				cmdReceipt.Parameters["@ItemID"].Value = ItemID;
				cmdReceipt.Parameters["@SuplID"].Value = SupplierID;
				cmdReceipt.Connection = cn;
				using (SqlDataAdapter Da = new SqlDataAdapter(cmdReceipt)) 
				{
					Da.Fill(ds);
				}
                // Detaching stops the stored command from holding on to the caller's connection
                // between calls.
                cmdReceipt.Connection = null;
				// Returns the row count of the first table, for example 3 for an item with three
				// matching receipt lines, or 0 if Fill produced no table.
				rc = ds.Tables.Count > 0 ? ds.Tables[0].Rows.Count : 0;
			}
			return rc;
		}

		//CQ4718
		public void BuildOrder(rrFilterQuery FQ)
		{
			rrTableQuery TQ = new rrTableQuery(FQ);
			TQ.Query = new rrQuery(OrderColumns,
				OrderJoins, OrderFilters, OrderSets);
			TQ.SortColumn = "Number";
			cmdOrder = rrFilterSql.BuildSelect(TQ);
			cmdOrder.Parameters.Add(new SqlParameter("@ItemID", SqlDbType.Int, 4));
			cmdOrder.Parameters.Add(new SqlParameter("@SuplID", SqlDbType.Int, 4));
		}

		//CQ4718
		public int LoadOrder(DataSet ds, int ItemID, int SupplierID, 
			SqlConnection cn)
		{
			int rc;

			// Works as LoadReceipt does: 0 with ds untouched until BuildOrder has run.
			if (cmdOrder == null) 
				rc = 0;
			else 
			{
				ds.Clear();
				cmdOrder.Parameters["@ItemID"].Value = ItemID;
				cmdOrder.Parameters["@SuplID"].Value = SupplierID;
				cmdOrder.Connection = cn;
				using (SqlDataAdapter Da = new SqlDataAdapter(cmdOrder)) 
				{
					Da.Fill(ds);
				}
                cmdOrder.Connection = null;
				rc = ds.Tables.Count > 0 ? ds.Tables[0].Rows.Count : 0;
			}
			return rc;
		}

		/// <summary>
		/// Relies on the cmdOrder built by BuildOrder, so BuildOrder must be called first or the
		/// method returns 0.
		/// </summary>
		public int LoadOrderNew(DataSet ds, int ItemID, int SupplierID, 
			SqlConnection cn, bool HQcontrolled)
		{
			int rc;

			if (cmdOrder == null) 
				rc = 0;
			else 
			{
				ds.Clear();
				cmdOrder.Parameters["@ItemID"].Value = ItemID;
				cmdOrder.Parameters["@SuplID"].Value = SupplierID;
				// Non-HQ callers widen the status test to 0 or 1 by text replacement on the built
				// command, for this call only: the built text is put back after the fill.
				string builtText = cmdOrder.CommandText;
				if (HQcontrolled)
				{
					cmdOrder.CommandText = cmdOrder.CommandText.Replace("(A.Status =0)","(A.Status = 0) ");
				}
				else
				{
					cmdOrder.CommandText = cmdOrder.CommandText.Replace("(A.Status = 0)","(A.Status <= 1) ");
				}
				cmdOrder.Connection = cn;
				using (SqlDataAdapter Da = new SqlDataAdapter(cmdOrder)) 
				{
					Da.Fill(ds);
				}
                // Putting the text back leaves cmdOrder as BuildOrder made it, so a later
                // LoadOrder still runs the status 0 query.
                cmdOrder.CommandText = builtText;
                cmdOrder.Connection = null;
				rc = ds.Tables.Count > 0 ? ds.Tables[0].Rows.Count : 0;
			}
			return rc;
		}

	}
}
