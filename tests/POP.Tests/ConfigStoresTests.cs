/*
 * Exercises the add-on's option stores reached through the broker's DO object: the BB, SN, unidose
 * and PO-to-invoice settings, the BB label counter and mask rows, the order payment checks and the
 * franchise mapping queries. Each test builds a fresh database with TestDatabase.Create and seeds
 * it with plain SQL where needed. It then calls the store methods on a SqlConnection or
 * transaction and checks return values or reads the tables back.
 */
using System.Data;
using System.Linq;
using System.Data.SqlClient;
using MELDADEX.POP.Common;
using MELDADEX.POP.DB;
using Xunit;

namespace POP.Tests
{
    /// <summary>
    /// The add-on's configuration stores, as the option screens use them.
    /// </summary>
    public class ConfigStoresTests
    {
        /// <summary>
        /// Builds a DataAccess over a SessionApp for the connection string and returns its DO
        /// broker.
        /// </summary>
        private static ObjectBroker Broker(string cs) => new DataAccess(new SessionApp(cs), 1).DO;

        /// <summary>
        /// Disposes the reader in every case and returns the Options column of the first row, or
        /// null when the select found none.
        /// </summary>
        private static string ReadOptions(SqlDataReader reader)
        {
            using (reader) return reader.Read() ? reader["Options"].ToString() : null;
        }

        [Fact]
        public void OptionsAreInsertedUpdatedAndReadBackAndTheLabelCounterCountsUp()
        {
            string cs = TestDatabase.Create();
            var broker = Broker(cs);
            using (var cn = new SqlConnection(cs))
            {
                cn.Open();
                var bb = broker.CommandBBConfig;
                // UpdateConfig returns the count of rows changed, so 0 before any insert shows an
                // update never creates the options row; InsertConfig has to run first.
                Assert.Equal(0, bb.UpdateConfig(cn, "<a/>"));
                Assert.Equal(1, bb.InsertConfig(cn, "<a/>"));
                Assert.Equal(1, bb.UpdateConfig(cn, "<b/>"));
                Assert.Equal("<b/>", ReadOptions(bb.SelectConfig(cn)));
                // The label counter starts at 1 and counts up by one per call; the simple read
                // then returns the last number handed out as text, "2".
                Assert.Equal(1, bb.GetUniqueNumberWithTr(cn));
                Assert.Equal(2, bb.GetUniqueNumberWithTr(cn));
                Assert.Equal("2", bb.GetUniqueNumberSimple(cn));

                var sn = broker.CommandSNConfig;
                // Each other store starts empty on its own: its first update still changes 0 rows
                // although the BB options were just inserted.
                Assert.Equal(0, sn.UpdateConfig(cn, "<sn/>"));
                sn.InsertConfig(cn, "<sn/>");
                Assert.Equal(1, sn.UpdateConfig(cn, "<sn2/>"));
                Assert.Equal("<sn2/>", ReadOptions(sn.SelectConfig(cn)));

                var ud = broker.UnidoseConfig;
                Assert.Equal(0, ud.UpdateConfig(cn, "<ud/>"));
                ud.InsertConfig(cn, "<ud/>");
                Assert.Equal(1, ud.UpdateConfig(cn, "<ud2/>"));
                Assert.Equal("<ud2/>", ReadOptions(ud.SelectConfig(cn)));

                var fr = broker.CommandPOToInvoiceConfig;
                Assert.Equal(0, fr.UpdateConfig(cn, "<fr/>"));
                fr.InsertConfig(cn, "<fr/>");
                Assert.Equal(1, fr.UpdateConfig(cn, "<fr2/>"));
                Assert.Equal("<fr2/>", ReadOptions(fr.SelectConfig(cn)));
            }
        }

        [Fact]
        public void OrderPaymentIsFoundThroughTheSourceStoreAndOrder()
        {
            string cs = TestDatabase.Create();
            // Order 7 maps to source store 3 and source order 70, order 8 to store 3 and order 80;
            // payment rows are keyed by FromStoreID and OrderID.
            TestDatabase.Execute(cs, "INSERT INTO RR1032_OrderId (OrderID, SourceStoreID, SourceOrderID) VALUES (7, 3, 70), (8, 3, 80)");
            TestDatabase.Execute(cs, "INSERT INTO RR1032_PaymentStatus (FromStoreID, OrderID) VALUES (3, 70), (4, 80), (3, 8)");
            var bb = Broker(cs).CommandBBConfig;
            using (var cn = new SqlConnection(cs))
            {
                cn.Open();
                Assert.True(bb.CheckDMOrder(cn, 8));
                Assert.False(bb.CheckDMOrder(cn, 9));
                // The check follows the mapping: order 7 becomes (3, 70), which has a payment row,
                // so true; order 8 becomes (3, 80), but the only row for 80 is from store 4, so
                // false; order 9 has no mapping, so false.
                Assert.True(bb.CheckDMOrderPaymentStatusValid(cn, 7));
                Assert.False(bb.CheckDMOrderPaymentStatusValid(cn, 8));
                Assert.False(bb.CheckDMOrderPaymentStatusValid(cn, 9));
                // Checking by source order and store directly finds the (4, 80) row.
                Assert.True(bb.CheckDMOrderPaymentStatus(cn, 80, 4));
            }
        }

        [Fact]
        public void MaskUpdateChangesOnlyTheMaskOfItsType()
        {
            string cs = TestDatabase.Create();
            var bb = Broker(cs).CommandBBConfig;
            using (var cn = new SqlConnection(cs))
            {
                cn.Open();
                using (var tr = cn.BeginTransaction())
                {
                    // The last argument is the Type key and the first string goes to Mask, so
                    // these insert types 1 and 2.
                    bb.InsertMask(tr, "PO", "-", 1, "A", "B", "C", 1);
                    bb.InsertMask(tr, "TI", "-", 1, "A", "B", "C", 2);
                    // UpdateMask rewrites the type-2 row and leaves type 1 alone; 5000000000 is
                    // past Int32 range and reads back as a long.
                    bb.UpdateMask(tr, "TR", "/", 5000000000, "X", "Y", "Z", 2);
                    tr.Commit();
                }
            }
            DataTable masks = TestDatabase.Table(cs, "SELECT Type, Mask, Seperator, StartNumber, Constant1, Constant3 FROM POP_Mask ORDER BY Type");
            Assert.Equal(new object[] { 1, "PO", "-", 1L, "A", "C" }, masks.Rows[0].ItemArray);
            Assert.Equal(new object[] { 2, "TR", "/", 5000000000L, "X", "Z" }, masks.Rows[1].ItemArray);
        }

        [Fact]
        public void FranchiseMappingsAreToldApartByTheirCustomer()
        {
            string cs = TestDatabase.Create();
            TestDatabase.Execute(cs, "INSERT INTO Configuration (StoreID) VALUES (5)");
            TestDatabase.Execute(cs, "INSERT INTO RRFranchise_Mapping (OrgStoreID, CustomerID, SupplierID) VALUES (5, 0, 9), (6, 0, 0), (6, 12, 0)");
            var fr = Broker(cs).CommandPOToInvoiceConfig;
            using (var cn = new SqlConnection(cs))
            {
                // The connection is never opened, so SelectFranchiseStore works on a closed one;
                // only the mapping of the store in Configuration, 5, comes back, as the values 5
                // and 0.
                DataTable own = fr.SelectFranchiseStore(cn).Tables[0];
                Assert.Equal(new object[] { 5, 0 }, Assert.Single(own.Rows.Cast<DataRow>()).ItemArray);
            }
            // These take a connection string: of the two rows for store 6 exactly one comes back,
            // store 5 gives none, and the supplier lookup finds 9 but not 8.
            Assert.Single(fr.SelectStoreFromFranMapping(cs, 6).Tables[0].Rows);
            Assert.Empty(fr.SelectStoreFromFranMapping(cs, 5).Tables[0].Rows);
            Assert.Single(fr.SelectSupplierFromFranMapping(cs, 9).Tables[0].Rows);
            Assert.Empty(fr.SelectSupplierFromFranMapping(cs, 8).Tables[0].Rows);
        }
    }
}
