/*
 * Loads supplier rows with their POA_Supplier extension into a DataSet over a connection the
 * caller supplies. Rows come either from a filter built by rrFilterSql and capped at 2000 rows, or
 * for a single supplier ID through a prepared parameterised command. Both constructors run
 * InitializeComponent before customInit, because customInit fills in the cmdSelect object that
 * InitializeComponent creates. cnDefault's connection string is set but neither load method uses
 * it.
 */
using System.Data;
using System.ComponentModel;
using System.Data.SqlClient;
using MELDADEX.RMSPOP.DB;

namespace MELDADEX.POP.DB
{
	/// <summary>
	/// Keeps the component out of the designer toolbox.
	/// </summary>
	[ToolboxItem(false)]
	public class doSupplierWksh : Component
	{
		public doSupplierWksh(System.ComponentModel.IContainer container)
		{
			container.Add(this);
			InitializeComponent();
			// This order matters: calling customInit first would hit a null cmdSelect.
			customInit();
		}
		public doSupplierWksh()
		{
			InitializeComponent();
		
			customInit();
		}

		#region Component Designer generated code
		/// <summary>
		/// Required by the Windows.Forms Component Designer
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if( disposing )
			{
				if(components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}
		#endregion

		private SqlConnection cnDefault;
		private SqlCommand cmdSelect;
		private void InitializeComponent()
		{
			this.cnDefault = new SqlConnection();
			this.cmdSelect = new SqlCommand();
			// 
			// cnDefault
			// 
			this.cnDefault.ConnectionString = "workstation id=devhost.example;packet size=4096;data source=devhost.example;initial catalog=aaaaa;integrated security=True";
		}

		public DataSet LoadSupplier(rrFilterQuery FQ, SqlConnection cn)
		{
			SqlCommand cmd;
			rrTableQuery tq = new rrTableQuery(FQ);
			// The LEFT OUTER JOIN keeps suppliers with no POA_Supplier row. For those, ID2,
			// Inactive, TaxGroupID and MinOrderValue come back as DBNull.
			tq.Query = new rrQuery(
				"A.ID, A.LastUpdated, A.Code, A.AccountNumber, A.SupplierName, A.ContactName, A.Address1, A.Address2, A.City, A.Zip, A.State, A.Country, A.PhoneNumber, A.FaxNumber, A.EmailAddress, A.WebPageAddress, A.TaxNumber, A.CurrencyID, POA_Supplier.ID AS ID2, POA_Supplier.Inactive, POA_Supplier.TaxGroupID, POA_Supplier.MinOrderValue\tFROM Supplier A",
				"LEFT OUTER JOIN POA_Supplier ON A.ID = POA_Supplier.ID",
				null,
				"POA_Supplier");
			// The query is capped at 2000 rows, so a broad filter silently returns only the first
			// 2000 matches.
			tq.WithLimit = true;
			tq.MaxRecords = 2000;
			cmd = rrFilterSql.BuildSelect(tq, false);
			cmd.Connection = cn;
			DataSet dsReturn = new DataSet();
			using(SqlDataAdapter da= new SqlDataAdapter(cmd))
			{
				da.Fill(dsReturn);
			}
			return dsReturn;
		}
		public DataSet LoadSupplier(int ID, SqlConnection cn) 
		{
			cmdSelect.Parameters["@ID"].Value = ID;
			cmdSelect.Connection = cn;
			DataSet dsReturn = new DataSet();
			// Fill the DataSet.
			using (SqlDataAdapter da = new SqlDataAdapter(cmdSelect)) 
			{
				da.Fill(dsReturn);
			}
			cmdSelect.Connection = null;
			return dsReturn;
		}

		private void customInit()
		{
			// 
			// cmdSelect
			// 
			this.cmdSelect.CommandText = "SELECT A.ID, A.LastUpdated, A.Code, A.AccountNumber, A.SupplierName, A.ContactName, A.Address1, A.Address2, A.City, A.Zip, A.State, A.Country, A.PhoneNumber, A.FaxNumber, A.EmailAddress, A.WebPageAddress, A.TaxNumber, A.CurrencyID, POA_Supplier.ID AS ID2, POA_Supplier.Inactive, POA_Supplier.TaxGroupID, POA_Supplier.MinOrderValue\tFROM Supplier A LEFT OUTER JOIN POA_Supplier ON A.ID = POA_Supplier.ID WHERE (A.ID = @ID)";
			// @ID is a 4-byte int mapped to the source column "ID". LoadSupplier(int, ...) sets
			// its value on each call.
			this.cmdSelect.Parameters.Add(new System.Data.SqlClient.SqlParameter("@ID", System.Data.SqlDbType.Int, 4, "ID"));
		}
	}
}
