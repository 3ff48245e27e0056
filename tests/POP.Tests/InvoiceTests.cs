/*
 * Checks the invoice data object and the invoice worksheet against a fresh test database in each
 * test. An invoice with entries and tax rows is saved in a transaction, read back into a second
 * DataSet of the same shape, and then checked. Receipt and order lines are seeded with raw SQL and
 * loaded through worksheets. InvoiceSet gives every test the same three tables linked by
 * InvoiceID. Each worksheet's Build call takes a filter from Filter and must run before its Load
 * calls.
 */
using System.Data;
using System.Linq;
using MELDADEX.POP.Common;
using MELDADEX.POP.DB;
using MELDADEX.RMSPOP.DB;
using DataAccess = MELDADEX.POP.DB.DataAccess;
using Xunit;

namespace POP.Tests
{
    /// <summary>
    /// Invoices through DataAccess.DO.Invoice and the invoice worksheet.
    /// </summary>
    public class InvoiceTests
    {
        private static DataSet InvoiceSet(string cs)
        {
            // The second word of each pair is the name the tests use to reach the table, as in
            // ds.Tables["Invoice"], rather than the POD_ name.
            DataSet ds = Data.Set(cs, "POD_Invoice Invoice", "POD_InvoiceEntry InvoiceEntry", "POD_InvoiceTax TaxEntry");
            // Both child tables hang off Invoice by InvoiceID, so entries and tax rows added with
            // invoice["ID"] stay tied to their parent row.
            Data.Relate(ds, "Invoice", "InvoiceEntry", "InvoiceID");
            Data.Relate(ds, "Invoice", "TaxEntry", "InvoiceID");
            return ds;
        }

        /// <summary>
        /// The caller's filter: the worksheet's column named name, compared with value.
        /// </summary>
        private static rrFilterQuery Filter(SessionApp session, string screen, string name, object value)
        {
            var filter = new rrFilterQuery();
            // First throws when the screen has no column of that name, so a missing column fails
            // the test here instead of giving an empty filter.
            filter.Filters.Add(new rrFilterCondition(new TableSchemaApp(session)[screen].Columns.First(c => c.Name == name), "=", value));
            return filter;
        }

        [Fact]
        public void InvoiceLoadsBackWithEntriesAndTaxAndTheWorksheetListsALineToInvoice()
        {
            string cs = TestDatabase.Create();
            var session = new SessionApp(cs);
            var data = new DataAccess(session, 1);
            DataSet ds = InvoiceSet(cs);
            // Data.Add takes alternating column names and values; the entries below read
            // invoice["ID"], so they follow whatever key the row holds.
            DataRow invoice = Data.Add(ds.Tables["Invoice"], "Number", "INV-1", "SupplierID", 7, "SupplierInvAmt", 12.5m);
            Data.Add(ds.Tables["InvoiceEntry"], "InvoiceID", invoice["ID"], "LineNumber", 1, "EntryType", 2, "EntryID", 40, "Quantity", 5.0, "UnitCost", 2m);
            Data.Add(ds.Tables["InvoiceEntry"], "InvoiceID", invoice["ID"], "LineNumber", 2, "EntryType", 3, "EntryID", 1, "Quantity", 1.0, "UnitCost", 0.5m);
            Data.Add(ds.Tables["TaxEntry"], "InvoiceID", invoice["ID"], "TaxID", 1, "TaxAmount", 2m, "TaxBaseAmt", 10.5m);

            // Update runs inside a transaction that InTransaction commits, so Load below reads
            // committed rows.
            TestDatabase.InTransaction(cs, (cn, tr) => data.DO.Invoice.Update(ds, cn, tr));

            DataSet loaded = InvoiceSet(cs);
            Data.Run(cs, cn => data.DO.Invoice.Load(loaded, (int)invoice["ID"], cn));
            Assert.Equal(12.5m, loaded.Tables["Invoice"].Rows[0]["SupplierInvAmt"]);
            Assert.Equal(new[] { 2, 3 }, loaded.Tables["InvoiceEntry"].Rows.Cast<DataRow>().Select(r => (int)r["EntryType"]));
            Assert.Equal(2m, Assert.Single(loaded.Tables["TaxEntry"].Rows.Cast<DataRow>())["TaxAmount"]);

            // Three receipt lines share one entry: R-1 has one line partly invoiced (2 of 5) and
            // one fully invoiced (5 of 5), and R-2 has one untouched. Filtering on R-1 must keep
            // only the partly invoiced line.
            TestDatabase.Execute(cs, "INSERT INTO POD_Receipt (Number, SupplierID, Status) VALUES ('R-1', 7, 0); INSERT INTO POD_Receipt (Number, SupplierID, Status) VALUES ('R-2', 7, 0);"
                + "INSERT INTO POD_ReceiptEntry (ReceiptID, EntryType, EntryID, Quantity, QtyInvoiced) VALUES (1, 2, 40, 5, 2);"
                + "INSERT INTO POD_ReceiptEntry (ReceiptID, EntryType, EntryID, Quantity, QtyInvoiced) VALUES (1, 2, 40, 5, 5);"
                + "INSERT INTO POD_ReceiptEntry (ReceiptID, EntryType, EntryID, Quantity, QtyInvoiced) VALUES (2, 2, 40, 5, 0)");
            var worksheet = new doInvoiceWksh();
            worksheet.BuildReceipt(Filter(session, "ReceiptEntry", "Number", "R-1"));
            var lines = new DataSet();
            // LoadReceipt is given entry 40 and supplier 7 and returns the number of rows it put
            // into lines.
            Data.Run(cs, cn => Assert.Equal(1, worksheet.LoadReceipt(lines, 40, 7, cn)));
            // QtyInvoiced comes back as a double, and its value of 2 marks the partly invoiced R-1
            // line as the one kept.
            Assert.Equal(2.0, lines.Tables[0].Rows[0]["QtyInvoiced"]);
        }

        [Fact]
        public void InvoiceNumbersAreFoundAndAStaleInvoiceIsRefused()
        {
            string cs = TestDatabase.Create();
            var data = new DataAccess(new SessionApp(cs), 1);
            DataSet ds = InvoiceSet(cs);
            DataRow invoice = Data.Add(ds.Tables["Invoice"], "Number", "INV-2");
            TestDatabase.InTransaction(cs, (cn, tr) => data.DO.Invoice.Update(ds, cn, tr));
            TestDatabase.InTransaction(cs, (cn, tr) =>
            {
                // CheckInvoiceNo returns the ID of the invoice with that number, or 0 when none
                // exists.
                Assert.Equal(invoice["ID"], data.DO.Invoice.CheckInvoiceNo("INV-2", cn, tr));
                Assert.Equal(0, data.DO.Invoice.CheckInvoiceNo("INV-3", cn, tr));
            });

            // Moving every LastUpdated back makes the row held in ds disagree with the database.
            // The next Update therefore throws DBConcurrencyException instead of overwriting.
            TestDatabase.Execute(cs, "UPDATE POD_Invoice SET LastUpdated = '2001-01-01'");
            invoice["Comment"] = "stale";
            Assert.Throws<DBConcurrencyException>(() => TestDatabase.InTransaction(cs, (cn, tr) => data.DO.Invoice.Update(ds, cn, tr)));
        }

        [Fact]
        public void OrderWorksheetWidensTheStatusForStoresNotControlledByHeadOffice()
        {
            string cs = TestDatabase.Create();
            var session = new SessionApp(cs);
            // One supplier has the item on its list at cost 3. One order for that item has 5
            // ordered and 1 received, leaving 4 open.
            TestDatabase.Execute(cs, "INSERT INTO Supplier (Code, CurrencyID) VALUES ('SUP', 0); INSERT INTO Item (ItemLookupCode) VALUES ('ITEM');"
                + "INSERT INTO SupplierList (ItemID, SupplierID, Cost) VALUES (1, 1, 3);"
                + "INSERT INTO POD_Order (Number, SupplierID, DocType, Status) VALUES ('PO-1', 1, 0, 1);"
                + "INSERT INTO POD_OrderEntry (OrderID, EntryType, EntryID, Quantity, QtyReceived) VALUES (1, 2, 1, 5, 1)");
            var worksheet = new doInvoiceWksh();
            rrFilterQuery filter = Filter(session, "OrderEntry", "Supplier", "SUP");
            worksheet.BuildOrder(filter);
            var lines = new DataSet();
            Data.Run(cs, cn =>
            {
                // The same filter gives no rows when the flag is true. With the flag false it
                // gives one row, carrying the item code and the supplier-list cost.
                Assert.Empty(worksheet.LoadInvForOrderNew(filter, cn, true).Tables[0].Rows);
                DataRow pair = Assert.Single(worksheet.LoadInvForOrderNew(filter, cn, false).Tables[0].Rows.Cast<DataRow>());
                Assert.Equal("ITEM", pair["ItemLookupCode"]);
                Assert.Equal(3m, pair["Cost"]);
                // LoadOrder finds nothing for this order and supplier, while LoadOrderNew finds
                // the line only when its flag is false. The final LoadOrder shows the earlier
                // calls left no state behind.
                Assert.Equal(0, worksheet.LoadOrder(lines, 1, 1, cn));
                Assert.Equal(1, worksheet.LoadOrderNew(lines, 1, 1, cn, false));
                // The widened test is for that call only.
                Assert.Equal(0, worksheet.LoadOrderNew(lines, 1, 1, cn, true));
                Assert.Equal(0, worksheet.LoadOrder(lines, 1, 1, cn));
            });
        }
    }
}
