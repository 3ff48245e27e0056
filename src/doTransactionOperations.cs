/*
 * Reads and moves the identity counter of the [Transaction] table on a connection the caller opens
 * and owns. GetLastTransNumber asks SQL Server for the table's current identity value.
 * SetNextTransNumber inserts a row with an explicit number under IDENTITY_INSERT and then deletes
 * it, which raises the identity seed when the number is higher than the current one.
 */
using System;
using System.Data;
using System.ComponentModel;
using System.Data.SqlClient;
using System.Text;

namespace MELDADEX.POP.DB
{
	/// <summary>
	/// Summary description for doTransactionOperations.
	/// </summary>
	public class doTransactionOperations : System.ComponentModel.Component
	{
		private IContainer components = null;

	

		public doTransactionOperations()
		{
			InitializeComponent();
		}

		public doTransactionOperations(IContainer container)
		{
			container.Add(this);
			InitializeComponent();
		}

		/// <summary>
		/// Points the designer-built command at the caller's connection, which must already be
		/// open. The method returns IDENT_CURRENT as an int, or 0 if the reader yields no row.
		/// </summary>
		public int GetLastTransNumber(SqlConnection connection)
		{
            SqlDataReader dr=null;
            int transNumber=0;
            cmdGetLastTransNumber.Connection=connection;
            dr=cmdGetLastTransNumber.ExecuteReader();
            if(dr.Read())
                transNumber=Convert.ToInt32(dr["MaxTransactionNumber"]);
            dr.Close();

            return transNumber;
        }

        /// <summary>
        /// Example: with the identity at 480 and nextNumber 500, the batch inserts and deletes row
        /// 500, so the next generated TransactionNumber is 501. A nextNumber at or below the
        /// current identity leaves the seed unchanged. The return value is ExecuteNonQuery's
        /// affected-row count for the batch.
        /// </summary>
        public int SetNextTransNumber(SqlConnection connection, int nextNumber)
        {
            StringBuilder sbQuery=new StringBuilder("SET IDENTITY_INSERT [Transaction] ON\n");

            sbQuery.Append(" INSERT INTO [Transaction](TransactionNumber) VALUES("+nextNumber+")\n");
            sbQuery.Append("DELETE FROM [Transaction] WHERE TransactionNumber = "+nextNumber+"\n");
            sbQuery.Append("SET IDENTITY_INSERT [Transaction] OFF\n");

            // Each call builds a new command and overwrites the field, so nothing from an earlier
            // call is reused.
            cmdSetNextTransactionNumber=new SqlCommand(
                sbQuery.ToString()
                ,connection);
            return cmdSetNextTransactionNumber.ExecuteNonQuery();
        }
        #region Component Designer generated code
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}
		#endregion

		/// <summary>
		/// cmdInitialize gets its text from the component's resources and is bound to
		/// sqlConnection1. No method shown here executes it.
		/// </summary>
		private SqlCommand cmdGetLastTransNumber;
		private SqlConnection sqlConnection1;
        private SqlCommand cmdInitialize;
        private SqlCommand cmdSetNextTransactionNumber;

		
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(doTransactionOperations));
            this.sqlConnection1 = new System.Data.SqlClient.SqlConnection();
            this.cmdGetLastTransNumber = new System.Data.SqlClient.SqlCommand();
            this.cmdInitialize = new System.Data.SqlClient.SqlCommand();
            // 
            // sqlConnection1
            // 
            this.sqlConnection1.ConnectionString = "Data Source=dbhost.example\\SQLINSTANCE;Initial Catalog=SOSample;Integrated Security=True";
            this.sqlConnection1.FireInfoMessageEventOnUserErrors = false;
            // 
            // cmdGetLastTransNumber
            // 
            this.cmdGetLastTransNumber.CommandText = "SELECT        IDENT_CURRENT(\'Transaction\') AS MaxTransactionNumber";
            this.cmdGetLastTransNumber.Connection = this.sqlConnection1;
            // 
            // cmdInitialize
            // 
            this.cmdInitialize.CommandText = resources.GetString("cmdInitialize.CommandText");
            this.cmdInitialize.Connection = this.sqlConnection1;
        }

    }
}
