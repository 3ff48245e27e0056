/*
 * Runs bulk maintenance on a caller-supplied open connection: one batch that deletes transaction
 * data, its SQL text held in the class resources, and one that resets running totals and counters.
 * Neither method takes a transaction.
 */
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Text;
namespace MELDADEX.POP.DB
{
    public class doDeleteTransactions : Component
    {
        private SqlCommand cmdUpdateDefaultValues;
        private SqlConnection sqlConnection2;
        private SqlCommand cmdDeleteTransactions;

        private System.ComponentModel.IContainer components = null;

        public doDeleteTransactions()
        {
            InitializeComponent();
        }

        public doDeleteTransactions(System.ComponentModel.IContainer container)
        {
            ///
            /// Required for Windows.Forms Class Composition Designer support
            ///

            container.Add(this);
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(doDeleteTransactions));
            this.sqlConnection2 = new System.Data.SqlClient.SqlConnection();
            this.cmdDeleteTransactions = new System.Data.SqlClient.SqlCommand();
            // 
            // sqlConnection2
            // 
            this.sqlConnection2.ConnectionString = "Data Source=sqlhost1.example\\SQLINSTANCE;Initial Catalog=SOSample;Integrated Security=True";
            this.sqlConnection2.FireInfoMessageEventOnUserErrors = false;
            // 
            // cmdDeleteTransactions
            // 
            this.cmdDeleteTransactions.CommandText = resources.GetString("cmdDeleteTransactions.CommandText");
            this.cmdDeleteTransactions.Connection = this.sqlConnection2;

        }
        #endregion

        #region Update

        /// <summary>
        /// Returns nothing; the affected-row count from ExecuteNonQuery is discarded.
        /// </summary>
        public void DeleteTransactions(SqlConnection connection)
        {

            this.cmdDeleteTransactions.Connection = connection;
            this.cmdDeleteTransactions.ExecuteNonQuery();

        }

        public void UpdateDefaultValues(SqlConnection connection, string user)
        {
            // None of these UPDATE statements has a WHERE clause, so every Customer, Register and
            // Serial row is reset to zero.
            StringBuilder sb = new StringBuilder("UPDATE Customer SET LastClosingBalance = 0, AccountBalance = 0, TotalSales = 0, TotalVisits = 0, TotalSavings = 0\n");
            sb.Append(" UPDATE Register SET CurrentBatchNumber = 0, ZZBatchNumber = 0\n");
            sb.Append("UPDATE Serial SET TransactionEntryID = 0\n");
            // The audit insert runs only when a table named AuditLog exists, so the batch still
            // runs on databases without one.
            sb.Append("IF EXISTS (SELECT * FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_NAME = N'AuditLog')\n ");
            sb.Append("BEGIN ");
            sb.Append("INSERT INTO AuditLog (UserID, Operation, RecordID,AdditionalInfo , DBDateTime)\n");
            sb.Append("VALUES (0, 11, 0,@User, getdate())");
            sb.Append("END");
            // A new command is built on each call and stored in the field, replacing any earlier
            // one.
            cmdUpdateDefaultValues = new SqlCommand(sb.ToString(), connection);
            // The user name travels as a parameter rather than in the SQL text; null becomes an
            // empty string.
            cmdUpdateDefaultValues.Parameters.AddWithValue("@User", user ?? string.Empty);
            cmdUpdateDefaultValues.ExecuteNonQuery();
        }
        #endregion
    }
}
