/*
 * Reads and writes the serial-number configuration XML in RRSerialNo_Configuration through three
 * prebuilt commands. Each command is bound to the connection the caller passes in and is shared
 * across calls on one instance.
 */
using System.Data;
using System.Data.SqlClient;
using System.ComponentModel;

namespace MELDADEX.POP.DB
{
	public class CommandSNConfig : System.ComponentModel.Component
	{
		#region members
		private System.Data.SqlClient.SqlConnection sqlConnection1;
		private System.Data.SqlClient.SqlCommand sqlSelectCommand1;
		private System.Data.SqlClient.SqlCommand sqlUpdateCommand1;
		private System.Data.SqlClient.SqlCommand sqlInsertCommand1;
		private System.ComponentModel.IContainer components = null;
		#endregion
	
		#region Constructors
		public CommandSNConfig()
		{
			InitializeComponent();
		}


		public CommandSNConfig(System.ComponentModel.IContainer container)
		{
			container.Add(this);
			InitializeComponent();
		}
		#endregion 

		#region Eventhandlers
		/// <summary>
		/// Handles InfoMessage on the default connection only, and its empty body discards those
		/// messages.
		/// </summary>
		private void sqlConnection1_InfoMessage(object sender, System.Data.SqlClient.SqlInfoMessageEventArgs e)
		{

		}		
		#endregion
		
		#region public methods
		/// <summary>
		/// Updates Options in every row because there is no WHERE clause. A return of 0 tells the
		/// caller no row exists yet and InsertConfig is needed.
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
		/// The reader keeps the connection busy until the caller closes it.
		/// </summary>
		public SqlDataReader SelectConfig(SqlConnection cn)
		{
			sqlSelectCommand1.Connection=cn;
			return sqlSelectCommand1.ExecuteReader();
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
            // 
            // sqlConnection1
            // 
            this.sqlConnection1.ConnectionString = "Data Source=dbserver.example;Initial Catalog=s1;Integrated Security=True";
            this.sqlConnection1.FireInfoMessageEventOnUserErrors = false;
            this.sqlConnection1.InfoMessage += new System.Data.SqlClient.SqlInfoMessageEventHandler(this.sqlConnection1_InfoMessage);
            // 
            // sqlUpdateCommand1
            // 
            this.sqlUpdateCommand1.CommandText = @"UPDATE    RRSerialNo_Configuration
SET              Options = @Options";
            this.sqlUpdateCommand1.Connection = this.sqlConnection1;
            this.sqlUpdateCommand1.Parameters.AddRange(new System.Data.SqlClient.SqlParameter[] {
            new System.Data.SqlClient.SqlParameter("@Options", System.Data.SqlDbType.NText, 1073741823, "Options")});
            // 
            // sqlInsertCommand1
            // 
            this.sqlInsertCommand1.CommandText = @"INSERT INTO RRSerialNo_Configuration
                      (Options)
VALUES     (@Options)";
            this.sqlInsertCommand1.Connection = this.sqlConnection1;
            this.sqlInsertCommand1.Parameters.AddRange(new System.Data.SqlClient.SqlParameter[] {
            new System.Data.SqlClient.SqlParameter("@Options", System.Data.SqlDbType.NText, 1073741823, "Options")});
            // 
            // sqlSelectCommand1
            // 
            this.sqlSelectCommand1.CommandText = @"SELECT     ID, Options, LastUpdated, DBTimeStamp
FROM         RRSerialNo_Configuration";
            this.sqlSelectCommand1.Connection = this.sqlConnection1;

		}
		#endregion
	}
}
