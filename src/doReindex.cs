/*
 * Lists dbo base tables and rebuilds each one's indexes with DBCC DBREINDEX; a caller passes an
 * open connection to GetTables, then each returned name to DbReIndex.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.SqlClient;
using System.Text;

namespace MELDADEX.POP.DB
{
    public class doReindex : Component
    {
        private SqlConnection sqlConnection;

        private SqlCommand sqlSelectCommand;

        private IContainer components = null;

        public doReindex()
        {
            this.InitializeComponent();
        }

        public doReindex(IContainer container)
        {
            container.Add(this);
            this.InitializeComponent();
        }

        /// <summary>
        /// Runs the prepared INFORMATION_SCHEMA query on the caller's open connection and collects
        /// each TABLE_NAME; a database with no dbo base tables gives an empty list.
        /// </summary>
        public List<string> GetTables(SqlConnection connection)
        {
            sqlSelectCommand.Connection = connection;
            SqlDataReader sqlDataReader = sqlSelectCommand.ExecuteReader();
            List<string> tableNames = new List<string>();
            while (sqlDataReader.Read())
                tableNames.Add(sqlDataReader["TABLE_NAME"].ToString());
            sqlDataReader.Close();
            return tableNames;
        }

        public void DbReIndex(SqlConnection connection, string tableName)
        {
            // Doubling closing brackets and single quotes keeps the name inside both the bracket
            // identifier and the quoted literal, so a]b's becomes a]]b''s.
            string safeName = tableName == null ? null : tableName.Replace("]", "]]").Replace("'", "''");
            SqlCommand sqlCommand = new SqlCommand("DBCC DBREINDEX('[" + safeName + "]') WITH NO_INFOMSGS ", connection);
            // Zero removes the command timeout, as rebuilding a large table's indexes can run
            // long.
            sqlCommand.CommandTimeout = 0;
            sqlCommand.ExecuteNonQuery();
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
            this.sqlConnection = new SqlConnection();
            this.sqlSelectCommand = new SqlCommand();
            this.sqlConnection.ConnectionString = "Data Source=dbhost.example\\SQLINSTANCE;Initial Catalog=SOSample;Integrated Security=True";
            this.sqlConnection.FireInfoMessageEventOnUserErrors = false;
            this.sqlSelectCommand.CommandText = "\r\n                                    SELECT TABLE_NAME\r\n                                    FROM INFORMATION_SCHEMA.TABLES\r\n                                    WHERE TABLE_TYPE = 'BASE TABLE' AND [TABLE_SCHEMA] = 'dbo'";
            this.sqlSelectCommand.Connection = sqlConnection;
        }
    }
}
