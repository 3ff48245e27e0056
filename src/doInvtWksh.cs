/*
 * Loads active items with their POA_Item purchasing details, department and category, either
 * filtered by the caller's rrFilterQuery or for one item ID. The single-ID path reuses a command
 * prepared in the constructors, where InitializeComponent must create cmd before BuildCommands
 * fills in its text and @ID parameter.
 */
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using MELDADEX.RMSPOP.DB;

namespace MELDADEX.POP.DB
{
	[ToolboxItem(false)]
	public class doInvtWksh : System.ComponentModel.Component
	{
		//Constants
		private const string ItemFilters = "(A.Inactive = 0)";
		private const string ItemSets = "POA_Item;Department;Category";

		/// <summary>
		/// InitializeComponent gives this field a fixed connection string, but both LoadItem
		/// overloads run on the connection passed to them.
		/// </summary>
		private System.Data.SqlClient.SqlConnection cn;
		private System.Data.SqlClient.SqlCommand cmd;

		//Members
		private System.ComponentModel.Container components = null;

		//Constructor & Destructor
		public doInvtWksh(System.ComponentModel.IContainer container)
		{
			container.Add(this);
			InitializeComponent();
			// BuildCommands must come after InitializeComponent, which creates cmd. In the other
			// order cmd would still be null.
			BuildCommands();
		}


		public doInvtWksh()
		{
			InitializeComponent();
			BuildCommands();
		}
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

		private void InitializeComponent()
		{
			this.cn = new System.Data.SqlClient.SqlConnection();
			this.cmd = new System.Data.SqlClient.SqlCommand();
			// 
			// cn
			// 
			this.cn.ConnectionString = "workstation id=devhost.example;packet size=4096;data source=devhost.example;initial catalog=aaaaa;integrated security=True";
			this.cn.FireInfoMessageEventOnUserErrors = false;
		}
		private void BuildCommands()
		{
			// Same column list as the filtered LoadItem overload but with its own SELECT, so both
			// overloads return tables with the same columns.
			const string columns = "SELECT A.ID, A.LastUpdated, A.ItemLookupCode, A.ItemType, "
                + "A.Description, A.DepartmentID, Department.code AS DepartmentCode, Department.Name AS DepartmentName, A.CategoryID, "
                + "Category.Code AS CategoryCode, Category.Name AS CategoryName, A.BinLocation, "
				+ "A.Cost, A.Price, A.TaxID, A.ReorderPoint, A.RestockLevel, A.SupplierID, "
				+ "A.DoNotOrder, POA_Item.ID AS ID2, POA_Item.LastUpdated AS LastUpdated2, "
				+ "POA_Item.TaxGroupID, POA_Item.ChildReorder, POA_Item.UnitOfMeasure, POA_Item.PurchaseUOM, "
				+ "POA_Item.PurchUOMID1, POA_Item.PurchQtyUOM1, POA_Item.PurchUOMID2, POA_Item.PurchQtyUOM2, "
				+ "POA_Item.PurchUOMID3, POA_Item.PurchQtyUOM3, POA_Item.LineNumber FROM Item A";
			const string joins = "LEFT OUTER JOIN POA_Item ON A.ID = POA_Item.ID LEFT OUTER JOIN "
				+ "Category ON A.CategoryID = Category.ID LEFT OUTER JOIN Department ON A.DepartmentID "
				+ "= Department.ID";
			// Adds the ID match to the shared inactive filter, so an inactive or unknown ID gives
			// an empty table.
			cmd.CommandText = columns + " " + joins + " WHERE " + ItemFilters + " AND (A.ID = @ID)";

			// Build Parameter
			cmd.Parameters.Add(new SqlParameter("@ID", SqlDbType.Int, 4, "ID"));
		}
		public DataSet LoadItem(rrFilterQuery FQ, SqlConnection cn)
		{
			//Fill ItemSet
			rrTableQuery TQ = new rrTableQuery(FQ);
			TQ.Query =
				new rrQuery(
                    "A.ID, A.LastUpdated, A.ItemLookupCode, A.ItemType, A.Description, A.DepartmentID, Department.code AS DepartmentCode, Department.Name AS DepartmentName, A.CategoryID, "
                    + "Category.Code AS CategoryCode, Category.Name AS CategoryName, A.BinLocation, "
					+ "A.Cost, A.Price, A.TaxID, A.ReorderPoint, A.RestockLevel, A.SupplierID, "
					+ "A.DoNotOrder, POA_Item.ID AS ID2, POA_Item.LastUpdated AS LastUpdated2, "
					+ "POA_Item.TaxGroupID, POA_Item.ChildReorder, POA_Item.UnitOfMeasure, POA_Item.PurchaseUOM, "
					+ "POA_Item.PurchUOMID1, POA_Item.PurchQtyUOM1, POA_Item.PurchUOMID2, POA_Item.PurchQtyUOM2, "
					+ "POA_Item.PurchUOMID3, POA_Item.PurchQtyUOM3, POA_Item.LineNumber FROM Item A",
					"LEFT OUTER JOIN POA_Item ON A.ID = POA_Item.ID LEFT OUTER JOIN Category ON "
					+ "A.CategoryID = Category.ID LEFT OUTER JOIN Department ON A.DepartmentID = Department.ID",
					//Filters
					ItemFilters,
					//Sets
					ItemSets);
			TQ.WithLimit = true;
			TQ.MaxRecords = 0;					// Don't limit output
			SqlCommand cmdItems = rrFilterSql.BuildSelect(TQ);
			cmdItems.Connection = cn;
			DataSet Ds = new DataSet();
			using (SqlDataAdapter Da = new SqlDataAdapter(cmdItems))
			{
				Da.Fill(Ds);
			}
			return Ds;
		}
		public DataSet LoadItem(int ID, SqlConnection cn)
		{
			this.cmd.Parameters["@ID"].Value = ID;
			this.cmd.Connection = cn;
			DataSet Ds = new DataSet();
			using (SqlDataAdapter Da = new SqlDataAdapter(this.cmd))
			{
				Da.Fill(Ds);
			}
			return Ds;
		}
	}
}
