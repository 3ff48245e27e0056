/*
 * Persists the unidose configuration XML in RRUD_Configuration and loads type-2 reason codes.
 * InitializeComponent builds every command once, and each call rebinds it to the caller's
 * connection. That connection must be open for the reader and non-query methods.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.ComponentModel;

namespace MELDADEX.POP.DB
{
	public class CommandUnidoseConfig : System.ComponentModel.Component
	{
		#region members
		private System.Data.SqlClient.SqlConnection sqlConnection1;
		private System.Data.SqlClient.SqlCommand sqlUpdateCommand1;
		private System.Data.SqlClient.SqlCommand sqlInsertCommand1;
		private System.Data.SqlClient.SqlCommand sqlSelectCommand1;
		private System.Data.SqlClient.SqlCommand SqlSelectReasonCodes;
		private System.ComponentModel.IContainer components = null;
		#endregion
	
		#region Constructors
		public CommandUnidoseConfig()
		{
			InitializeComponent();
		}


		public CommandUnidoseConfig(System.ComponentModel.IContainer container)
		{
			container.Add(this);
			InitializeComponent();
		}
		#endregion 

		#region Eventhandlers
		private void sqlConnection1_InfoMessage(object sender, System.Data.SqlClient.SqlInfoMessageEventArgs e)
		{

		}		
		#endregion
		
		#region public methods
		/// <summary>
		/// Writes Options to all rows and returns the count affected, which is 0 when the table is
		/// empty.
		/// </summary>
		public int UpdateConfig(SqlConnection cn,string strXMLOptions)
		{
			sqlUpdateCommand1.Connection=cn;
			sqlUpdateCommand1.Parameters["@Options"].Value=strXMLOptions;
			return sqlUpdateCommand1.ExecuteNonQuery();
		}

		public int InsertConfig(SqlConnection cn,string strXMLOptions)
		{
			sqlInsertCommand1.Connection=cn;
			sqlInsertCommand1.Parameters["@Options"].Value=strXMLOptions;
			return sqlInsertCommand1.ExecuteNonQuery();
		}

		/// <summary>
		/// Reads only the Options column, and the caller must close the reader.
		/// </summary>
		public SqlDataReader SelectConfig(SqlConnection cn)
		{
			sqlSelectCommand1.Connection=cn;
			return sqlSelectCommand1.ExecuteReader();
		}

		/// <summary>
		/// Each row pairs ID with a Description built as Code, " - ", Description, so code A1 with
		/// description Damaged gives "A1 - Damaged". Fill opens a closed connection itself.
		/// </summary>
		public System.Data.DataSet SelectReasonCodes(SqlConnection cn)
		{
			SqlSelectReasonCodes.Connection=cn;
			System.Data.SqlClient.SqlDataAdapter adapter = new SqlDataAdapter(SqlSelectReasonCodes);
			DataSet ds = new DataSet();
			adapter.Fill(ds);
			return ds;
		}
		#endregion public methods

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
            this.sqlUpdateCommand1 = new System.Data.SqlClient.SqlCommand();
            this.sqlInsertCommand1 = new System.Data.SqlClient.SqlCommand();
            this.sqlSelectCommand1 = new System.Data.SqlClient.SqlCommand();
            this.SqlSelectReasonCodes = new System.Data.SqlClient.SqlCommand();
            // 
            // sqlConnection1
            // 
            this.sqlConnection1.ConnectionString = "Data Source=dbserver.example\\SQL2008R2;Initial Catalog=s1;Integrated Security=True";
            this.sqlConnection1.FireInfoMessageEventOnUserErrors = false;
            this.sqlConnection1.InfoMessage += new System.Data.SqlClient.SqlInfoMessageEventHandler(this.sqlConnection1_InfoMessage);
            // 
            // sqlUpdateCommand1
            // 
            this.sqlUpdateCommand1.CommandText = @"UPDATE   RRUD_Configuration  SET              Options = @Options";
            this.sqlUpdateCommand1.Connection = this.sqlConnection1;
            this.sqlUpdateCommand1.Parameters.AddRange(new System.Data.SqlClient.SqlParameter[] {
            new System.Data.SqlClient.SqlParameter("@Options", System.Data.SqlDbType.NText, 1073741823, "Options")});
            // 
            // sqlInsertCommand1
            // 
            this.sqlInsertCommand1.CommandText = @"INSERT INTO   RRUD_Configuration         (Options)
VALUES     (@Options)";
            this.sqlInsertCommand1.Connection = this.sqlConnection1;
            this.sqlInsertCommand1.Parameters.AddRange(new System.Data.SqlClient.SqlParameter[] {
            new System.Data.SqlClient.SqlParameter("@Options", System.Data.SqlDbType.NText, 1073741823, "Options")});
            // 
            // sqlSelectCommand1
            // 
            this.sqlSelectCommand1.CommandText = @" Select Options From RRUD_Configuration";
            this.sqlSelectCommand1.Connection = this.sqlConnection1;
            // 
            // SqlSelectReasonCodes
            // 
            this.SqlSelectReasonCodes.CommandText = "Select ID,Code +\' - \'+ Description  As Description From ReasonCode Where Type=2";
            this.SqlSelectReasonCodes.Connection = this.sqlConnection1;

		}
		#endregion
	}
}
