/*
 * Purges old rows from AuditLog and TimeCard before a cutoff date, each on a caller-supplied open
 * connection and without a transaction.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;

namespace MELDADEX.POP.DB
{
    public class doDeleteAuditLog : Component
    {
        private SqlConnection connection1;
        private SqlCommand cmdDeleteAuditLog;
        private SqlCommand cmdDeleteTimeCard;

        public doDeleteAuditLog()
        {
            InitializeComponent();
        }

        private System.ComponentModel.IContainer components = null;

        public doDeleteAuditLog(System.ComponentModel.IContainer container)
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
            this.connection1 = new System.Data.SqlClient.SqlConnection();
            this.cmdDeleteAuditLog = new System.Data.SqlClient.SqlCommand();
            this.cmdDeleteTimeCard = new System.Data.SqlClient.SqlCommand();
            // 
            // connection1
            // 
            this.connection1.ConnectionString = "Data Source=sqlhost1.example\\SQLINSTANCE;Initial Catalog=SOSample;Integrated Security=True";
            this.connection1.FireInfoMessageEventOnUserErrors = false;
            // 
            // cmdDeleteAuditLog
            // 
            this.cmdDeleteAuditLog.CommandText = "DELETE FROM AuditLog\r\nWHERE        (DBDateTime < @Date)";
            this.cmdDeleteAuditLog.Connection = this.connection1;
            this.cmdDeleteAuditLog.Parameters.AddRange(new System.Data.SqlClient.SqlParameter[] {
            new System.Data.SqlClient.SqlParameter("@Date", System.Data.SqlDbType.DateTime, 8, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "DBDateTime", System.Data.DataRowVersion.Original, null)});
            // 
            // cmdDeleteTimeCard
            // 
            this.cmdDeleteTimeCard.CommandText = "DELETE FROM TimeCard\r\nWHERE        (TimeOut >= TimeIn) AND (TimeOut < @Date" +
    ") AND (CashierProfile <> \'Cashier\')";
            this.cmdDeleteTimeCard.Connection = this.connection1;
            this.cmdDeleteTimeCard.Parameters.AddRange(new System.Data.SqlClient.SqlParameter[] {
            new System.Data.SqlClient.SqlParameter("@Date", System.Data.SqlDbType.DateTime, 8, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "TimeOut", System.Data.DataRowVersion.Original, null)});

        }
        #endregion

        // The following method is used to Delete the Audit log. The records are deleted before the
        // date placed as a parameter are only deleted.
        public void DeleteAuditLog(SqlConnection connection, DateTime date)
        {
            cmdDeleteAuditLog.Connection = connection;
            // The comparison is strict: an entry stamped exactly at the cutoff is kept.
            cmdDeleteAuditLog.Parameters["@Date"].Value = date;
            cmdDeleteAuditLog.ExecuteNonQuery();
        }
        /// <summary>
        /// Removes only time cards that ended before the cutoff, whose TimeOut is not earlier than
        /// TimeIn, and whose CashierProfile is not 'Cashier'; rows with a null TimeOut or
        /// CashierProfile never match. With a midnight cutoff, a card that clocked out at that
        /// exact midnight stays.
        /// </summary>
        public void DeleteTimeCard(SqlConnection connection, DateTime date)
        {
            cmdDeleteTimeCard.Connection = connection;
            cmdDeleteTimeCard.Parameters["@Date"].Value = date;
            cmdDeleteTimeCard.ExecuteNonQuery();
        }
    }

}
