/*
 * Checks the finance export and the GL account store. Invoice headers, details and taxes are
 * written with doFinanceApp in one transaction, loaded through the GW object into a DataSet and
 * then marked so a second load skips them. GL accounts are inserted, updated and deleted both by
 * ID and through a DataSet whose row states drive the changes.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using MELDADEX.POP.Common;
using MELDADEX.POP.DB;
using Xunit;

namespace POP.Tests
{
    /// <summary>
    /// Finance-export rows written, loaded once and marked; GL accounts kept.
    /// </summary>
    public class FinanceTests
    {
        [Fact]
        public void ExportedInvoicesLoadOnceAndAreThenMarked()
        {
            string cs = TestDatabase.Create();
            // A row already at Status 1, which the export load below never returns.
            TestDatabase.Execute(cs, "INSERT INTO POE_Invoice (ID, Status, Number) VALUES (5, 1, 'OLD')");
            using (var cn = new SqlConnection(cs))
            {
                cn.Open();
                // Header, both details and the tax row share this transaction and are committed
                // together.
                SqlTransaction tr = cn.BeginTransaction();
                var fin = new doFinanceApp();
                // Purchase 100.25 plus tax 15 gives the supplier amount 115.25; the debit detail
                // carries 100.25 on account 4000, the credit detail 115.25 on 2000.
                fin.InsertInvoice(new recFinInvoice { ID = 7, DocType = 1, DocDate = new DateTime(2024, 3, 1), Number = "INV7", Reference = "R", Description = "Goods",
                    SupplierNo = "S1", SupplierInvNo = "A-1", SupplierInvDate = new DateTime(2024, 2, 28), PurchaseAmount = 100.25m, TaxAmount = 15m,
                    PayTermCode = "N30", CurrencyCode = "EUR", ExchangeRate = 1.1, SupplierAmount = 115.25m }, tr);
                fin.InsertInvoiceDetail(new recFinInvoiceDetail { ID = 7, DetailID = 1, AccountType = 2, AccountNo = "4000", DebitAmount = 100.25m }, tr);
                fin.InsertInvoiceDetail(new recFinInvoiceDetail { ID = 7, DetailID = 2, AccountType = 3, AccountNo = "2000", CreditAmount = 115.25m }, tr);
                fin.InsertInvoiceTax(new recFinInvoiceTax { ID = 7, TaxID = 1, Code = "VAT", TaxAmount = 15m, TaxBaseAmt = 100.25m }, tr);
                tr.Commit();
            }
            var gw = new MELDADEX.POP.DB.DataAccess(new SessionApp(cs), 1).GW;
            using (var cn = new SqlConnection(cs))
            {
                cn.Open();
                var ds = new DataSet();
                // InvExportLoad fills tables named Invoice, Detail and Tax; only invoice 7 comes
                // back, not the Status 1 invoice 5.
                gw.InvExportLoad(ds, cn);
                DataRow invoice = ds.Tables["Invoice"].Rows.Cast<DataRow>().Single();
                Assert.Equal((7, "INV7", 100.25m, "EUR", new DateTime(2024, 2, 28)), ((int)invoice["ID"], (string)invoice["Number"], (decimal)invoice["PurchaseAmount"], (string)invoice["CurrencyCode"], (DateTime)invoice["SupplierInvDate"]));
                Assert.Equal("4000,2000", string.Join(",", ds.Tables["Detail"].Rows.Cast<DataRow>().OrderBy(r => r["DetailID"]).Select(r => r["AccountNo"])));
                Assert.Equal(115.25m, ds.Tables["Detail"].Select("DetailID = 2")[0]["CreditAmount"]);
                Assert.Equal("VAT", ds.Tables["Tax"].Rows.Cast<DataRow>().Single()["Code"]);
                // Invoice 8 is added after the load but before the mark, and afterwards still has
                // Status 0 while 7 is set to 1.
                TestDatabase.Execute(cs, "INSERT INTO POE_Invoice (ID, Status, Number) VALUES (8, 0, 'LATE')");
                gw.InvExportMark(cn);
            }
            Assert.Equal("5:1,7:1,8:0", string.Join(",", TestDatabase.Table(cs, "SELECT ID, Status FROM POE_Invoice ORDER BY ID").Rows.Cast<DataRow>().Select(r => $"{r[0]}:{r[1]}")));
            using (var cn = new SqlConnection(cs))
            {
                cn.Open();
                var ds = new DataSet();
                // A second load returns only invoice 8, and Detail is empty since 8 has no
                // details.
                gw.InvExportLoad(ds, cn);
                Assert.Equal(8, ds.Tables["Invoice"].Rows.Cast<DataRow>().Single()["ID"]);
                Assert.Empty(ds.Tables["Detail"].Rows);
            }
        }

        /// <summary>
        /// An empty Account table shaped like the GL rows; the Rows.Add calls below rely on the
        /// column order ID, AccountType, DepartmentID, AccountNo, Description.
        /// </summary>
        private static DataSet Accounts()
        {
            var ds = new DataSet();
            DataTable t = ds.Tables.Add("Account");
            foreach (string c in new[] { "ID", "AccountType", "DepartmentID" }) t.Columns.Add(c, typeof(int));
            t.Columns.Add("AccountNo");
            t.Columns.Add("Description");
            return ds;
        }

        [Fact]
        public void GlAccountsAreInsertedUpdatedByTheirIDAndDeleted()
        {
            string cs = TestDatabase.Create();
            var gl = new doGlAccount();
            DataSet input = Accounts();
            DataTable t = input.Tables[0];
            t.Rows.Add(0, 1, 3, "4000", "Purchases");
            using (var cn = new SqlConnection(cs))
            {
                cn.Open();
                SqlTransaction tr = cn.BeginTransaction();
                // InsertGLAccount ignores the row's ID of 0 and returns the new identity, so
                // adding the same row twice yields accounts 1 and 2.
                Assert.Equal(1, gl.InsertGLAccount(tr, input));
                Assert.Equal(2, gl.InsertGLAccount(tr, input));
                // UpdateGLAccount matches on the row's ID: ID 2 changes one row, the missing ID 9
                // changes none.
                t.Rows[0]["ID"] = 2;
                t.Rows[0]["AccountNo"] = "4100";
                Assert.Equal(1, gl.UpdateGLAccount(tr, input));
                t.Rows[0]["ID"] = 9;
                Assert.Equal(0, gl.UpdateGLAccount(tr, input));
                tr.Commit();

                DataSet ds = Accounts();
                gl.Load(ds, 2, cn);
                Assert.Equal("4100", ds.Tables[0].Rows.Cast<DataRow>().Single()["AccountNo"]);
                Assert.Equal(2, gl.SelectGLAccData(cn).Tables["GlAccount"].Rows.Count);

                ds.Tables[0].Rows[0]["Description"] = "Stock";
                ds.Tables[0].Rows.Add(0, 2, 0, "2000", "Payables");
                tr = cn.BeginTransaction();
                // Update applies the DataSet's pending changes, the edited description of account
                // 2 and the added row, whose ID is filled in as 3 afterwards.
                gl.Update(ds, cn, tr);
                tr.Commit();
                Assert.Equal(3, ds.Tables[0].Rows[1]["ID"]);
                // Account 1 is removed directly without a transaction, then the deleted DataTable
                // row removes account 3 on the next Update, leaving only account 2 with number
                // 4100 and description Stock.
                gl.Delete(1, cn, null);
                ds.Tables[0].Rows[1].Delete();
                tr = cn.BeginTransaction();
                gl.Update(ds, cn, tr);
                tr.Commit();
            }
            var gw = new MELDADEX.POP.DB.DataAccess(new SessionApp(cs), 1).GW;
            DataRow only = gw.GLAccountList(null).Tables[0].Rows.Cast<DataRow>().Single();
            Assert.Equal((2, 1, 3, "4100", "Stock"), ((int)only["ID"], (int)only["AccountType"], (int)only["DepartmentID"], (string)only["AccountNo"], (string)only["Description"]));
        }
    }
}
