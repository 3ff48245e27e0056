/*
 * Stores and reads the franchise configuration XML in RRFranchise_Configuration and looks up
 * franchise mappings in RRFranchise_Mapping. InitializeComponent builds every SQL command once.
 * Each public method then points its command at either the caller's connection or one it opens
 * from a connection string, and runs it. The commands are fields reused across calls, so calls on
 * one instance must not overlap.
 */
using System.Data;
using System.Data.SqlClient;
using System.ComponentModel;

namespace MELDADEX.POP.DB
{
	public class CommandPOToInvoiceConfig : System.ComponentModel.Component
	{
		#region members
		private System.Data.SqlClient.SqlConnection sqlConnection1;
		private System.Data.SqlClient.SqlCommand sqlUpdateCommand1;
		private System.Data.SqlClient.SqlCommand sqlInsertCommand1;
		private System.Data.SqlClient.SqlCommand sqlSelectCommand1;
		private System.Data.SqlClient.SqlCommand SqlSelectFranchiseStore;
		private System.Data.SqlClient.SqlCommand SqlSelectSupplierFromFranMapping;
		private System.Data.SqlClient.SqlCommand SqlSelectStoreFromFranMapping;
		private System.ComponentModel.IContainer components = null;
		#endregion
	
		#region Constructors
		public CommandPOToInvoiceConfig()
		{
			InitializeComponent();
		}


		public CommandPOToInvoiceConfig(System.ComponentModel.IContainer container)
		{
			container.Add(this);
			InitializeComponent();
		}
		#endregion 

		#region public methods
		/// <summary>
		/// Sets Options on every row of RRFranchise_Configuration because the statement has no
		/// WHERE clause. It returns the number of rows affected, so 0 means no configuration row
		/// exists yet and InsertConfig is needed instead. The connection must already be open.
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
		/// The caller owns the returned reader and must close it before this connection runs
		/// another command.
		/// </summary>
		public System.Data.SqlClient.SqlDataReader SelectConfig(SqlConnection cn)
		{
			sqlSelectCommand1.Connection=cn;
			return sqlSelectCommand1.ExecuteReader();
		}

		/// <summary>
		/// Fill opens the connection if it is closed and restores its state afterwards. The table
		/// holds mapping rows whose CustomerID is 0 and whose OrgStoreID matches a Configuration
		/// StoreID.
		/// </summary>
		public System.Data.DataSet  SelectFranchiseStore(SqlConnection cn)
		{
			SqlSelectFranchiseStore.Connection=cn;

			System.Data.DataSet dataset=new DataSet("SelectFranchiseStore");
			System.Data.SqlClient.SqlDataAdapter adapter = new SqlDataAdapter(SqlSelectFranchiseStore);
			adapter.Fill(dataset);
			return dataset;
		}

		/// <summary>
		/// Opens its own connection from cnstring, and CommandTimeout 0 lets the query run without
		/// a time limit. An empty Supplier table means the supplier has no mapping row.
		/// </summary>
		public System.Data.DataSet SelectSupplierFromFranMapping(string cnstring,int SupplierID)
		{
			using System.Data.SqlClient.SqlConnection cn = new SqlConnection(cnstring);
			cn.Open();
			SqlSelectSupplierFromFranMapping.Connection=cn;
			SqlSelectSupplierFromFranMapping.CommandTimeout=0;
			SqlSelectSupplierFromFranMapping.Parameters["@SupplierID"].Value=SupplierID;
			System.Data.DataSet dataset=new DataSet("Supplier");
			System.Data.SqlClient.SqlDataAdapter adapter = new SqlDataAdapter(SqlSelectSupplierFromFranMapping);
			adapter.Fill(dataset);
			cn.Close();
			cn.Dispose();
			return dataset;
		}


		/// <summary>
		/// Returns a row only when the store is mapped with a non-zero CustomerID, the opposite of
		/// the CustomerID = 0 filter in SelectFranchiseStore.
		/// </summary>
		public System.Data.DataSet SelectStoreFromFranMapping(string cnstring,int OrgStoreID)
		{
			using System.Data.SqlClient.SqlConnection cn = new SqlConnection(cnstring);
			cn.Open();
			SqlSelectStoreFromFranMapping.Connection=cn;
			SqlSelectStoreFromFranMapping.CommandTimeout=0;
			SqlSelectStoreFromFranMapping.Parameters["@OrgStoreID"].Value=OrgStoreID;
			System.Data.DataSet dataset=new DataSet("Store");
			System.Data.SqlClient.SqlDataAdapter adapter = new SqlDataAdapter(SqlSelectStoreFromFranMapping);
			adapter.Fill(dataset);
			cn.Close();
			cn.Dispose();			
			return dataset;
		}
		#endregion
		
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
            this.SqlSelectFranchiseStore = new System.Data.SqlClient.SqlCommand();
            this.SqlSelectSupplierFromFranMapping = new System.Data.SqlClient.SqlCommand();
            this.SqlSelectStoreFromFranMapping = new System.Data.SqlClient.SqlCommand();
            // 
            // sqlConnection1
            // 
            this.sqlConnection1.ConnectionString = "Data Source=dbserver.example;Initial Catalog=stp;Integrated Security=True";
            this.sqlConnection1.FireInfoMessageEventOnUserErrors = false;
            // 
            // sqlUpdateCommand1
            // 
            this.sqlUpdateCommand1.CommandText = @"UPDATE    RRFranchise_Configuration
SET              Options = @Options";
            this.sqlUpdateCommand1.Connection = this.sqlConnection1;
            this.sqlUpdateCommand1.Parameters.AddRange(new System.Data.SqlClient.SqlParameter[] {
            new System.Data.SqlClient.SqlParameter("@Options", System.Data.SqlDbType.NText, 1073741823, "Options")});
            // 
            // sqlInsertCommand1
            // 
            this.sqlInsertCommand1.CommandText = @"INSERT INTO RRFranchise_Configuration
                      (Options)
VALUES     (@Options)";
            this.sqlInsertCommand1.Connection = this.sqlConnection1;
            this.sqlInsertCommand1.Parameters.AddRange(new System.Data.SqlClient.SqlParameter[] {
            new System.Data.SqlClient.SqlParameter("@Options", System.Data.SqlDbType.NText, 1073741823, "Options")});
            // 
            // sqlSelectCommand1
            // 
            this.sqlSelectCommand1.CommandText = @"SELECT     ID, Options, HqDatabaseVersion, LastUpdated, DBTimeStamp
FROM         RRFranchise_Configuration";
            this.sqlSelectCommand1.Connection = this.sqlConnection1;
            // 
            // SqlSelectFranchiseStore
            // 
            this.SqlSelectFranchiseStore.CommandText = @"SELECT     M.OrgStoreID, M.CustomerID
FROM         RRFranchise_Mapping AS M INNER JOIN
                      Configuration AS C ON M.OrgStoreID = C.StoreID
WHERE     (M.CustomerID = 0)";
            this.SqlSelectFranchiseStore.Connection = this.sqlConnection1;
            // 
            // SqlSelectSupplierFromFranMapping
            // 
            this.SqlSelectSupplierFromFranMapping.CommandText = @"SELECT     SupplierID
FROM         RRFranchise_Mapping
WHERE     (SupplierID = @SupplierID)";
            this.SqlSelectSupplierFromFranMapping.Connection = this.sqlConnection1;
            this.SqlSelectSupplierFromFranMapping.Parameters.AddRange(new System.Data.SqlClient.SqlParameter[] {
            new System.Data.SqlClient.SqlParameter("@SupplierID", System.Data.SqlDbType.Int, 4, "SupplierID")});
            // 
            // SqlSelectStoreFromFranMapping
            // 
            this.SqlSelectStoreFromFranMapping.CommandText = @"SELECT     OrgStoreID
FROM         RRFranchise_Mapping
WHERE     (OrgStoreID = @OrgStoreID) AND (CustomerID <> 0)";
            this.SqlSelectStoreFromFranMapping.Connection = this.sqlConnection1;
            this.SqlSelectStoreFromFranMapping.Parameters.AddRange(new System.Data.SqlClient.SqlParameter[] {
            new System.Data.SqlClient.SqlParameter("@OrgStoreID", System.Data.SqlDbType.Int, 4, "OrgStoreID")});

		}
		#endregion
	}
}
