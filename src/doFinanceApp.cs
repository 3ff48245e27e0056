/*
 * Writes an invoice header, its account lines and its tax lines into three tables, one row per
 * call, inside a transaction the caller supplies. The three parameterized insert commands are
 * built once in InitializeComponent. Each Insert method points its command at the transaction's
 * connection, copies the record's fields into parameters, executes, then detaches. The methods
 * neither check call order nor link rows to each other, so the caller picks the sequence and
 * commits or rolls back.
 */
namespace MELDADEX.POP.DB
{
    using System;
    using System.ComponentModel;
    using System.Data;
    using System.Data.SqlClient;

    /// <summary>
    /// Keeps this component out of the designer toolbox.
    /// </summary>
    [ToolboxItem(false)]
    public class doFinanceApp : Component
    {
        /// <summary>
        /// Default connection only, because every insert method replaces it with tr.Connection
        /// before executing.
        /// </summary>
        private SqlConnection connection;
 
        private SqlCommand cmdInsertInvoice;
        private SqlCommand cmdInsertInvoiceDetail;
        private SqlCommand cmdInsertInvoiceTax;
        /// <summary>
        /// Stays null in this class, so Dispose has nothing of its own to release here.
        /// </summary>
        private Container components = null;

        /// <summary>
        /// Adding itself to the container lets that container dispose it.
        /// </summary>
        public doFinanceApp(IContainer container)
        {
            container.Add(this);
            this.InitializeComponent();
        }

        public doFinanceApp()
        {
            this.InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.connection = new SqlConnection();
            this.cmdInsertInvoice = new SqlCommand();
            this.cmdInsertInvoiceDetail = new SqlCommand();
            this.cmdInsertInvoiceTax = new SqlCommand();
            //
            // connection
            //
            this.connection.ConnectionString = "workstation id=devhost.example;packet size=4096;data source=devhost.example;initial catalog=aaaaa;integrated security=True";
            //
            // cmdInsertInvoice
            //
            this.cmdInsertInvoice.CommandText = "INSERT INTO POE_Invoice (ID, Status, DocType, DocDate, Number, Reference, Descripti" +
            "on, SupplierNo, SupplierInvNo, SupplierInvDate, PurchaseAmount, DiscountAmount, " +
            "FreightAmount, TaxAmount, PayTermCode, CurrencyCode, ExchangeRate, SupplierAmoun" +
            "t) VALUES (@ID, @Status, @DocType, @DocDate, @Number, @Reference, @Description, " +
            "@SupplierNo, @SupplierInvNo, @SupplierInvDate, @PurchaseAmount, @DiscountAmount," +
            " @FreightAmount, @TaxAmount, @PayTermCode, @CurrencyCode, @ExchangeRate, @Suppl" +
            "ierAmount)";
            this.cmdInsertInvoice.Connection = this.connection;
            this.cmdInsertInvoice.Parameters.Add(new SqlParameter("@ID", SqlDbType.Int, 4, "ID"));
            this.cmdInsertInvoice.Parameters.Add(new SqlParameter("@Status", SqlDbType.Int, 4, "Status"));
            this.cmdInsertInvoice.Parameters.Add(new SqlParameter("@DocType", SqlDbType.Int, 4, "DocType"));
            this.cmdInsertInvoice.Parameters.Add(new SqlParameter("@DocDate", SqlDbType.DateTime, 8, "DocDate"));
            this.cmdInsertInvoice.Parameters.Add(new SqlParameter("@Number", SqlDbType.NVarChar, 0x11, "Number"));
            this.cmdInsertInvoice.Parameters.Add(new SqlParameter("@Reference", SqlDbType.NVarChar, 20, "Reference"));
            this.cmdInsertInvoice.Parameters.Add(new SqlParameter("@Description", SqlDbType.NVarChar, 30, "Description"));
            this.cmdInsertInvoice.Parameters.Add(new SqlParameter("@SupplierNo", SqlDbType.NVarChar, 0x11, "SupplierNo"));
            this.cmdInsertInvoice.Parameters.Add(new SqlParameter("@SupplierInvNo", SqlDbType.NVarChar, 20, "SupplierInvNo"));
            this.cmdInsertInvoice.Parameters.Add(new SqlParameter("@SupplierInvDate", SqlDbType.DateTime, 8, "SupplierInvDate"));
            this.cmdInsertInvoice.Parameters.Add(new SqlParameter("@PurchaseAmount", SqlDbType.Decimal, 9, ParameterDirection.Input, false, 0x12, 0, "PurchaseAmount", DataRowVersion.Current, null));
            this.cmdInsertInvoice.Parameters.Add(new SqlParameter("@DiscountAmount", SqlDbType.Decimal, 9, ParameterDirection.Input, false, 0x12, 0, "DiscountAmount", DataRowVersion.Current, null));
            this.cmdInsertInvoice.Parameters.Add(new SqlParameter("@FreightAmount", SqlDbType.Decimal, 9, ParameterDirection.Input, false, 0x12, 0, "FreightAmount", DataRowVersion.Current, null));
            this.cmdInsertInvoice.Parameters.Add(new SqlParameter("@TaxAmount", SqlDbType.Decimal, 9, ParameterDirection.Input, false, 0x12, 0, "TaxAmount", DataRowVersion.Current, null));
            this.cmdInsertInvoice.Parameters.Add(new SqlParameter("@PayTermCode", SqlDbType.NVarChar, 20, "PayTermCode"));
            this.cmdInsertInvoice.Parameters.Add(new SqlParameter("@CurrencyCode", SqlDbType.NVarChar, 0x11, "CurrencyCode"));
            this.cmdInsertInvoice.Parameters.Add(new SqlParameter("@ExchangeRate", SqlDbType.Float, 8, "ExchangeRate"));
            this.cmdInsertInvoice.Parameters.Add(new SqlParameter("@SupplierAmount", SqlDbType.Decimal, 9, ParameterDirection.Input, false, 0x12, 0, "SupplierAmount", DataRowVersion.Current, null));
            //
            // cmdInsertInvoiceDetail
            //
            this.cmdInsertInvoiceDetail.CommandText = "INSERT INTO POE_InvoiceDetail (ID, DetailID, AccountType, AccountNo, DebitAmount, " +
            "CreditAmount) VALUES (@ID, @DetailID, @AccountType, @AccountNo, @DebitAmount, @C" +
            "reditAmount)";
            this.cmdInsertInvoiceDetail.Connection = this.connection;
            this.cmdInsertInvoiceDetail.Parameters.Add(new SqlParameter("@ID", SqlDbType.Int, 4, "ID"));
            this.cmdInsertInvoiceDetail.Parameters.Add(new SqlParameter("@DetailID", SqlDbType.Int, 4, "DetailID"));
            this.cmdInsertInvoiceDetail.Parameters.Add(new SqlParameter("@AccountType", SqlDbType.Int, 4, "AccountType"));
            this.cmdInsertInvoiceDetail.Parameters.Add(new SqlParameter("@AccountNo", SqlDbType.NVarChar, 20, "AccountNo"));
            this.cmdInsertInvoiceDetail.Parameters.Add(new SqlParameter("@DebitAmount", SqlDbType.Money, 8, "DebitAmount"));
            this.cmdInsertInvoiceDetail.Parameters.Add(new SqlParameter("@CreditAmount", SqlDbType.Money, 8, "CreditAmount"));
            //
            // cmdInsertInvoiceTax
            //
            this.cmdInsertInvoiceTax.CommandText = "INSERT INTO POE_InvoiceTax(ID, TaxID, Code, TaxAmount, TaxBaseAmt) VALUES (@ID, @T" +
            "axID, @Code, @TaxAmount, @TaxBaseAmt)";
            this.cmdInsertInvoiceTax.Connection = this.connection;
            this.cmdInsertInvoiceTax.Parameters.Add(new SqlParameter("@ID", SqlDbType.Int, 4, "ID"));
            this.cmdInsertInvoiceTax.Parameters.Add(new SqlParameter("@TaxID", SqlDbType.Int, 4, "TaxID"));
            this.cmdInsertInvoiceTax.Parameters.Add(new SqlParameter("@Code", SqlDbType.NVarChar, 0x11, "Code"));
            this.cmdInsertInvoiceTax.Parameters.Add(new SqlParameter("@TaxAmount", SqlDbType.Money, 8, "TaxAmount"));
            this.cmdInsertInvoiceTax.Parameters.Add(new SqlParameter("@TaxBaseAmt", SqlDbType.Money, 8, "TaxBaseAmt"));
        }

        /// <summary>
        /// Binding to tr's connection and transaction makes the row commit or roll back with the
        /// caller's other work. tr must be live on an open connection, or ExecuteNonQuery throws.
        /// </summary>
        public void InsertInvoice(recFinInvoice entry, SqlTransaction tr)
        {
            this.cmdInsertInvoice.Connection = tr.Connection;
            this.cmdInsertInvoice.Transaction = tr;
            this.cmdInsertInvoice.Parameters["@ID"].Value = entry.ID;
            this.cmdInsertInvoice.Parameters["@Status"].Value = entry.Status;
            this.cmdInsertInvoice.Parameters["@DocType"].Value = entry.DocType;
            this.cmdInsertInvoice.Parameters["@DocDate"].Value = entry.DocDate;
            this.cmdInsertInvoice.Parameters["@Number"].Value = entry.Number;
            this.cmdInsertInvoice.Parameters["@Reference"].Value = entry.Reference;
            this.cmdInsertInvoice.Parameters["@Description"].Value = entry.Description;
            this.cmdInsertInvoice.Parameters["@SupplierNo"].Value = entry.SupplierNo;
            this.cmdInsertInvoice.Parameters["@SupplierInvNo"].Value = entry.SupplierInvNo;
            this.cmdInsertInvoice.Parameters["@SupplierInvDate"].Value = entry.SupplierInvDate;
            this.cmdInsertInvoice.Parameters["@PurchaseAmount"].Value = entry.PurchaseAmount;
            this.cmdInsertInvoice.Parameters["@DiscountAmount"].Value = entry.DiscountAmount;
            this.cmdInsertInvoice.Parameters["@FreightAmount"].Value = entry.FreightAmount;
            this.cmdInsertInvoice.Parameters["@TaxAmount"].Value = entry.TaxAmount;
            this.cmdInsertInvoice.Parameters["@PayTermCode"].Value = entry.PayTermCode;
            this.cmdInsertInvoice.Parameters["@CurrencyCode"].Value = entry.CurrencyCode;
            // The double goes into a Float parameter, so the rate is not rounded to a decimal
            // scale.
            this.cmdInsertInvoice.Parameters["@ExchangeRate"].Value = entry.ExchangeRate;
            this.cmdInsertInvoice.Parameters["@SupplierAmount"].Value = entry.SupplierAmount;
            // Throws on any SQL error, such as a duplicate key. The two resets below are then
            // skipped and the command stays bound to tr until the next call overwrites both.
            this.cmdInsertInvoice.ExecuteNonQuery();
            // Detaching drops the command's hold on the caller's connection and transaction once
            // the row is written.
            this.cmdInsertInvoice.Connection = null;
            this.cmdInsertInvoice.Transaction = null;
        }

        /// <summary>
        /// Follows the same bind, fill, execute and detach steps as InsertInvoice for one account
        /// line. The caller sets entry.ID, which is written as is.
        /// </summary>
        public void InsertInvoiceDetail(recFinInvoiceDetail entry, SqlTransaction tr)
        {
            this.cmdInsertInvoiceDetail.Connection = tr.Connection;
            this.cmdInsertInvoiceDetail.Transaction = tr;
            this.cmdInsertInvoiceDetail.Parameters["@ID"].Value = entry.ID;
            this.cmdInsertInvoiceDetail.Parameters["@DetailID"].Value = entry.DetailID;
            this.cmdInsertInvoiceDetail.Parameters["@AccountType"].Value = entry.AccountType;
            this.cmdInsertInvoiceDetail.Parameters["@AccountNo"].Value = entry.AccountNo;
            this.cmdInsertInvoiceDetail.Parameters["@DebitAmount"].Value = entry.DebitAmount;
            this.cmdInsertInvoiceDetail.Parameters["@CreditAmount"].Value = entry.CreditAmount;
            this.cmdInsertInvoiceDetail.ExecuteNonQuery();
            this.cmdInsertInvoiceDetail.Connection = null;
            this.cmdInsertInvoiceDetail.Transaction = null;
        }

        /// <summary>
        /// Follows the same steps for one tax line, and its two amounts are sent as Money.
        /// </summary>
        public void InsertInvoiceTax(recFinInvoiceTax entry, SqlTransaction tr)
        {
            this.cmdInsertInvoiceTax.Connection = tr.Connection;
            this.cmdInsertInvoiceTax.Transaction = tr;
            this.cmdInsertInvoiceTax.Parameters["@ID"].Value = entry.ID;
            this.cmdInsertInvoiceTax.Parameters["@TaxID"].Value = entry.TaxID;
            this.cmdInsertInvoiceTax.Parameters["@Code"].Value = entry.Code;
            this.cmdInsertInvoiceTax.Parameters["@TaxAmount"].Value = entry.TaxAmount;
            this.cmdInsertInvoiceTax.Parameters["@TaxBaseAmt"].Value = entry.TaxBaseAmt;
            this.cmdInsertInvoiceTax.ExecuteNonQuery();
            this.cmdInsertInvoiceTax.Connection = null;
            this.cmdInsertInvoiceTax.Transaction = null;
        }
    }
}
