/*
 * Runs a SQL Server BACKUP DATABASE to a disk file on the caller's connection, passing the
 * database name and target path as parameters.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.ComponentModel;

namespace MELDADEX.POP.DB
{
	public class doBackupDatabase : System.ComponentModel.Component
	{
		#region members
		private System.Data.SqlClient.SqlCommand sqlCommand1;
		private System.Data.SqlClient.SqlConnection sqlConnection1;
		private System.ComponentModel.IContainer components = null;
		#endregion
	
		#region Constructors
		public doBackupDatabase()
		{
			InitializeComponent();
		}


		public doBackupDatabase(System.ComponentModel.IContainer container)
		{
			container.Add(this);
			InitializeComponent();
		}
		#endregion 

		/// <summary>
		/// Builds a new command on each call, replacing sqlCommand1, and a null name or path is
		/// sent as DBNull. A timeout of 0 lets a long backup run without limit. The path is
		/// resolved on the database server, not the client. The result is whatever ExecuteNonQuery
		/// reports.
		/// </summary>
		public int BackupDatabase(System.Data.SqlClient.SqlConnection connection,string dbName, string path) 
		{
			System.Text.StringBuilder strBackup=new System.Text.StringBuilder("BACKUP DATABASE @dbName" + "\n");
			strBackup.Append("TO  DISK = @path"); 
			sqlCommand1=new System.Data.SqlClient.SqlCommand(strBackup.ToString() ,connection);
			sqlCommand1.Parameters.Add("@dbName", SqlDbType.NVarChar).Value = (object)dbName ?? DBNull.Value;
			sqlCommand1.Parameters.Add("@path", SqlDbType.NVarChar).Value = (object)path ?? DBNull.Value;
			sqlCommand1.CommandTimeout=0;
			return sqlCommand1.ExecuteNonQuery();
		}
		
		#region dispose
		protected override void Dispose( bool disposing )
		{
			if( disposing )
				if (components != null) 
					components.Dispose();

			base.Dispose( disposing );
		}
		#endregion

		#region Component Designer generated code
		private void InitializeComponent()
		{
            this.sqlConnection1 = new System.Data.SqlClient.SqlConnection();
            // 
            // sqlConnection1
            // 
            this.sqlConnection1.ConnectionString = "Data Source=dbserver.example\\INSTANCE1;Initial Catalog=SOSample;Integrated Security=True";
            this.sqlConnection1.FireInfoMessageEventOnUserErrors = false;

		}
		#endregion
	}
}
