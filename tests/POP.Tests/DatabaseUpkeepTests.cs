/*
 * Covers the maintenance screen's database jobs through the broker: transaction numbering, purging
 * sales history and customer totals, deleting old audit and time card rows, reindexing, reading
 * the server collation and writing a backup. Each test creates its own database, seeds it with
 * plain SQL, runs the jobs on an open SqlConnection and then checks the tables with fresh queries.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using MELDADEX.POP.Common;
using MELDADEX.POP.DB;
using Microsoft.Data.Sqlite;
using Xunit;

namespace POP.Tests
{
    /// <summary>
    /// Database upkeep, as the maintenance screen runs it.
    /// </summary>
    public class DatabaseUpkeepTests
    {
        private static ObjectBroker Broker(string cs) => new DataAccess(new SessionApp(cs), 1).DO;

        /// <summary>
        /// Adds one Transaction row and returns SCOPE_IDENTITY(), which SQL Server gives as
        /// numeric, hence the decimal literals such as 5001m it is compared with.
        /// </summary>
        private static object NewTransaction(string cs) =>
            TestDatabase.Scalar(cs, "INSERT INTO [Transaction] ([Time]) VALUES (GETDATE()); SELECT SCOPE_IDENTITY()");

        /// <summary>
        /// First column of every row of the query, in row order.
        /// </summary>
        private static object[] Column(string cs, string sql) =>
            TestDatabase.Table(cs, sql).AsEnumerable().Select(r => r[0]).ToArray();

        [Fact]
        public void NextTransactionGetsTheNumberAfterTheOneSet()
        {
            string cs = TestDatabase.Create();
            var ops = Broker(cs).TransactionOperation;
            using (var cn = new SqlConnection(cs))
            {
                cn.Open();
                // After setting 5000 the last number reads 5000 and the next insert gets 5001, so
                // the value set acts as the last number used, not the next one.
                Assert.Equal(2, ops.SetNextTransNumber(cn, 5000));
                Assert.Equal(5000, ops.GetLastTransNumber(cn));
            }
            Assert.Equal(5001m, NewTransaction(cs));
        }

        [Fact]
        public void SmallerNumberLeavesTheNumberingAlone()
        {
            string cs = TestDatabase.Create();
            NewTransaction(cs);
            NewTransaction(cs);
            NewTransaction(cs);
            var ops = Broker(cs).TransactionOperation;
            using (var cn = new SqlConnection(cs))
            {
                cn.Open();
                // With rows 1 to 3 in place, 2000 moves the numbering up and the later 10 is
                // ignored: the last number stays 2000, the next insert gets 2001, and no rows are
                // removed, giving a count of 4.
                ops.SetNextTransNumber(cn, 2000);
                ops.SetNextTransNumber(cn, 10);
                Assert.Equal(2000, ops.GetLastTransNumber(cn));
            }
            Assert.Equal(2001m, NewTransaction(cs));
            Assert.Equal(4L, Convert.ToInt64(TestDatabase.Scalar(cs, "SELECT COUNT(*) FROM [Transaction]")));
        }

        [Fact]
        public void PurgeEmptiesTheHistoryZeroesTheCountersAndIsAudited()
        {
            string cs = TestDatabase.Create();
            TestDatabase.Execute(cs, "INSERT INTO TransactionEntry (TransactionNumber, ItemID, Quantity) VALUES (" + NewTransaction(cs) + ", 1, 2)");
            TestDatabase.Execute(cs, "INSERT INTO Customer (AccountNumber, AccountBalance, TotalSales, TotalVisits) VALUES ('C-1', 10, 20, 3)");
            var purge = Broker(cs).DeleteTransaction;
            using (var cn = new SqlConnection(cs))
            {
                cn.Open();
                // DeleteTransactions empties Transaction and TransactionEntry; UpdateDefaultValues
                // zeroes the customer totals and writes an audit row whose AdditionalInfo is the
                // user name passed in.
                purge.DeleteTransactions(cn);
                purge.UpdateDefaultValues(cn, "admin");
            }
            // COUNT yields int, so the sum is compared with 0; the customer columns are decimal,
            // so 0m.
            Assert.Equal(0, TestDatabase.Scalar(cs, "SELECT (SELECT COUNT(*) FROM [Transaction]) + (SELECT COUNT(*) FROM TransactionEntry)"));
            Assert.Equal(0m, TestDatabase.Scalar(cs, "SELECT AccountBalance + TotalSales + TotalVisits FROM Customer"));
            Assert.Equal("admin", TestDatabase.Scalar(cs, "SELECT AdditionalInfo FROM AuditLog WHERE Operation = 11"));
        }

        [Fact]
        public void OnlyOlderAuditRowsAndClosedTimeCardsOfNonCashiersGo()
        {
            string cs = TestDatabase.Create();
            TestDatabase.Execute(cs, "INSERT INTO AuditLog (AdditionalInfo, DBDateTime) VALUES ('old', '2020-01-01'), ('at', '2021-01-01'), ('new', '2022-01-01')");
            TestDatabase.Execute(cs, "INSERT INTO TimeCard (CashierProfile, TimeIn, TimeOut) VALUES " +
                "('Manager', '2020-01-01 08:00', '2020-01-01 17:00'), ('Cashier', '2020-01-01 08:00', '2020-01-01 17:00'), " +
                "('Manager', '2020-01-01 08:00', NULL), ('Manager', '2020-01-01 08:00', '2019-12-31 17:00'), " +
                "('Manager', '2022-01-01 08:00', '2022-01-01 17:00')");
            // The cutoff is strict: 'at', logged exactly on it, stays. Of the time cards only ID 1
            // goes, a closed manager card before the cutoff; the cashier card, the open card, the
            // card whose TimeOut precedes its TimeIn and the newer card remain.
            var date = new DateTime(2021, 1, 1);
            var broker = Broker(cs);
            using (var cn = new SqlConnection(cs))
            {
                cn.Open();
                broker.DeleteAuditLog.DeleteAuditLog(cn, date);
                broker.DeleteAuditLog.DeleteTimeCard(cn, date);
            }
            Assert.Equal(new object[] { "at", "new" }, Column(cs, "SELECT AdditionalInfo FROM AuditLog ORDER BY ID"));
            Assert.Equal(new object[] { 2, 3, 4, 5 }, Column(cs, "SELECT ID FROM TimeCard ORDER BY ID"));
        }

        [Fact]
        public void ListedTablesAreReindexedOnOneConnectionAndTheCollationIsTheServers()
        {
            string cs = TestDatabase.Create();
            using (var cn = new SqlConnection(cs))
            {
                cn.Open();
                var reindex = Broker(cs).ReIndex;
                // GetTables lists POD_Order but leaves out POD_OrderEntryVw, and every listed
                // table is reindexed on the same open connection.
                var tables = reindex.GetTables(cn);
                Assert.Contains("POD_Order", tables);
                Assert.DoesNotContain("POD_OrderEntryVw", tables);
                foreach (string table in tables)
                    reindex.DbReIndex(cn, table);
                // ServerCollation has to equal SERVERPROPERTY('Collation') queried directly.
                Assert.Equal(new SqlCommand("SELECT SERVERPROPERTY('Collation')", cn).ExecuteScalar(), new doChangeCollation().ServerCollation(cn));
            }
        }

        [Fact]
        public void BackupCopyHoldsTheRows()
        {
            string cs = TestDatabase.Create();
            TestDatabase.Execute(cs, "INSERT INTO Customer (AccountNumber) VALUES ('C-1')");
            // A unique temp path keeps runs apart; the finally block deletes the file even when an
            // assertion fails.
            string path = Path.Combine(Path.GetTempPath(), "pop-backup-" + Guid.NewGuid().ToString("N") + ".bak");
            try
            {
                using (var cn = new SqlConnection(cs))
                {
                    cn.Open();
                    Broker(cs).BackupDatabase.BackupDatabase(cn, cn.Database, path);
                }
                // The backup is read as a SQLite file, read-only and without pooling, so no pooled
                // handle holds the file when it is deleted.
                using (var copy = new SqliteConnection("Data Source=" + path + ";Mode=ReadOnly;Pooling=False"))
                {
                    copy.Open();
                    var cmd = copy.CreateCommand();
                    cmd.CommandText = "SELECT AccountNumber FROM Customer";
                    Assert.Equal("C-1", cmd.ExecuteScalar());
                }
            }
            finally { File.Delete(path); }
        }
    }
}
