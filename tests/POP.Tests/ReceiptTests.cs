/*
 * Tests receipts. A receipt is built from the lines of an order saved by OrderTests.SaveNewOrder,
 * saved through DO.Receipt.Update, and loaded back. Receipts can also be written directly from a
 * table of SQL parameter values. SetInvoicedQty takes the row's timestamp and returns false when
 * the line changed since that stamp was read. TestReceiptStatus then sets the receipt's status
 * from its lines.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using MELDADEX.APP.Core.Shared.Contracts;
using MELDADEX.POP.Common;
using MELDADEX.POP.DB;
using Xunit;

namespace POP.Tests
{
    /// <summary>
    /// Receipts through DataAccess.DO.Receipt.
    /// </summary>
    public class ReceiptTests
    {
        /// <summary>
        /// Only Receipt and ReceiptEntry are related. Serial rows are not tied to receipt lines in
        /// this DataSet.
        /// </summary>
        private static DataSet ReceiptSet(string cs)
        {
            DataSet ds = Data.Set(cs, "POD_Receipt Receipt", "POD_ReceiptEntry ReceiptEntry", "POD_SerialNumber SerialEntry");
            Data.Relate(ds, "Receipt", "ReceiptEntry", "ReceiptID");
            return ds;
        }

        [Fact]
        public void ReceivedOrderLinesLoadBackWithTheReceipt()
        {
            string cs = TestDatabase.Create();
            var data = new DataAccess(new SessionApp(cs), 1);
            // Order status 1, with lines of 5 and 6.
            int order = OrderTests.SaveNewOrder(cs, data, 1, 5, 6);
            DataSet ds = ReceiptSet(cs);
            DataRow receipt = Data.Add(ds.Tables["Receipt"], "Number", "R-1", "OrderID", order, "OrderNo", 1, "SupplierID", 7);
            // One receipt line per order line: the receipt line receives one less than ordered (4
            // and 5) and keeps the order line's ID in OrderEntryID.
            foreach (DataRow line in TestDatabase.Table(cs, "SELECT * FROM POD_OrderEntry ORDER BY ID").Rows)
                Data.Add(ds.Tables["ReceiptEntry"], "ReceiptID", receipt["ID"], "LineNumber", line["LineNumber"], "EntryType", 2,
                    "EntryID", line["EntryID"], "OrderEntryID", line["ID"], "Quantity", (double)line["Quantity"] - 1, "UnitCost", line["UnitCost"]);

            TestDatabase.InTransaction(cs, (cn, tr) => data.DO.Receipt.Update(ds, cn, tr));

            DataSet loaded = ReceiptSet(cs);
            Data.Run(cs, cn =>
            {
                data.DO.Receipt.Load(loaded, (int)receipt["ID"], cn);
                // The only receipt of the order carries OrderNo 1, so the highest is 1.
                Assert.Equal(1, data.DO.Receipt.GetMaxOrderNo(order, cn));
            });
            Assert.Equal("R-1", loaded.Tables["Receipt"].Rows[0]["Number"]);
            Assert.Equal(new[] { 4.0, 5.0 }, loaded.Tables["ReceiptEntry"].Rows.Cast<DataRow>().Select(r => (double)r["Quantity"]));
            Assert.Equal(TestDatabase.Table(cs, "SELECT ID FROM POD_OrderEntry ORDER BY ID").Rows.Cast<DataRow>().Select(r => r["ID"]),
                loaded.Tables["ReceiptEntry"].Rows.Cast<DataRow>().Select(r => r["OrderEntryID"]));

            int serial = TestDatabase.Insert(cs, "INSERT INTO POD_SerialNumber (EntryID, SerialNumber1) VALUES (1, 'SN1')");
            // Copies serial row serial for the receipt with serial ID 9; the row read back then
            // carries the receipt's ID, SerialID 9 and Source 1.
            TestDatabase.InTransaction(cs, (cn, tr) => data.DO.Receipt.CopyOrderSerial(serial, (int)receipt["ID"], 9, tr));
            Assert.Equal(new object[] { receipt["ID"], 9, 1 }, TestDatabase.Table(cs, "SELECT ReceiptID, SerialID, Source FROM POD_SerialNumber").Rows[0].ItemArray);
        }

        [Fact]
        public void InvoicingIsRefusedOnAChangedLineAndClosesAFullyInvoicedReceipt()
        {
            string cs = TestDatabase.Create();
            var data = new DataAccess(new SessionApp(cs), 1);
            // Keys are parameter names with their @; the lists below give every other number 0 and
            // every text or date DBNull.
            var values = new Hashtable { ["@OrderID"] = 3, ["@Status"] = 0, ["@UnitCost"] = 2m, ["@EntryType"] = 2 };
            foreach (string key in "StoreID DocType DocOption LocationType LocationID PurchaserID ShipViaID CurrencyID ExchangeRate InvDiscValue TotalAmount LineNumber EntryID UOMID QtyInvoiced QtyPerUOM LineDiscRate OrderEntryID InventoryOfflineID UnitCostRMS ItemTaxID UnitCostInv BIDPrice LinkID".Split(' '))
                values["@" + key] = 0;
            foreach (string key in "DatePosted OrderDate RequiredDate Reference AddrTo ShipTo Requisitioner FOBPoint Freight ExternalDocNo SupplierDocNo SupplierDelNo SupplierDelDate PostingComment OrderNumber Description Comment".Split(' '))
                values["@" + key] = DBNull.Value;
            // The table has no @SupplierID at this point, so the insert below runs without it.
            values.Remove("@SupplierID");
            var refused = Assert.Throws<SqlException>(() => Data.Run(cs, cn => data.DO.Receipt.InsertReceipt(cn, values, 1, "R-2")));
            // The missing value makes the server refuse the insert with error 8178, and no receipt
            // row is written.
            Assert.Equal(8178, refused.Number);
            Assert.Equal(0, TestDatabase.Scalar(cs, "SELECT COUNT(*) FROM POD_Receipt"));
            values["@SupplierID"] = 7;
            int receipt = 0;
            Data.Run(cs, cn =>
            {
                receipt = data.DO.Receipt.InsertReceipt(cn, values, 1, "R-2");
                // Writes one line for the new receipt from the same values.
                data.DO.Receipt.InsertReceiptEntry(cn, values, receipt, 3);
            });
            DataSet ds = ReceiptSet(cs);
            Data.Run(cs, cn => data.DO.Receipt.Load(ds, receipt, cn));
            DataRow line = ds.Tables["ReceiptEntry"].Rows[0];
            // Changing the line in the database leaves the DBTimeStamp just loaded out of date.
            TestDatabase.Execute(cs, "UPDATE POD_ReceiptEntry SET Comment = 'changed'");

            TestDatabase.InTransaction(cs, (cn, tr) =>
            {
                // The outdated stamp makes SetInvoicedQty return false and write nothing, so the
                // receipt stays Open.
                Assert.False(data.DO.Receipt.SetInvoicedQty((int)line["ID"], 3, line["DBTimeStamp"], tr));
                data.DO.Receipt.TestReceiptStatus(receipt, tr);
            });
            Assert.Equal((int)ReceiptStatus.Open, TestDatabase.Scalar(cs, "SELECT Status FROM POD_Receipt"));

            // A fresh stamp matches the row, so this time the quantity of 3 is written and the
            // receipt closes.
            object stamp = TestDatabase.Scalar(cs, "SELECT DBTimeStamp FROM POD_ReceiptEntry");
            TestDatabase.InTransaction(cs, (cn, tr) =>
            {
                Assert.True(data.DO.Receipt.SetInvoicedQty((int)line["ID"], 3, stamp, tr));
                data.DO.Receipt.TestReceiptStatus(receipt, tr);
            });
            Assert.Equal((int)ReceiptStatus.Closed, TestDatabase.Scalar(cs, "SELECT Status FROM POD_Receipt"));
            Assert.Equal(3.0, TestDatabase.Scalar(cs, "SELECT QtyInvoiced FROM POD_ReceiptEntry"));
        }
    }
}
