/*
 * Holds two prepared queries on one connection: one reads an Item row by @ID, with ChildReorder 0
 * when no POA_Item row matches; the other sums an item's TransactionEntry quantities between
 * @Time1 and @Time2.
 */
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;

namespace MELDADEX.POP.DB
{
    [ToolboxItem(false)]
    public class doReqWksh : Component
    {
        private SqlConnection sqlConnection;

        private SqlCommand sqlSelectCommand;

        /// <summary>
        /// The summed Quantity comes back NULL, not zero, when no entry falls in the time range.
        /// </summary>
        private SqlCommand TranSel;

        private Container components = null;

        public doReqWksh(IContainer container)
        {
            container.Add(this);
            this.InitializeComponent();
        }

        public doReqWksh()
        {
            this.InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (this.components != null)
                {
                    this.components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.sqlConnection = new SqlConnection();
            this.sqlSelectCommand = new SqlCommand();
            this.TranSel = new SqlCommand();
            this.sqlConnection.ConnectionString = "workstation id=DEV01;packet size=4096;data source=DEV01;initial catalog=aaaaa;integrated security=True";
            this.sqlSelectCommand.CommandText = "SELECT Item.ID, Item.ItemLookupCode, Item.Description, Item.ItemType, Item.Quantity, Item.QuantityCommitted, Item.ReorderPoint, Item.RestockLevel, Item.SupplierID, Item.ParentItem, Item.ParentQuantity, Item.LastSold, Item.LastUpdated, ISNULL(POA_Item.ChildReorder, 0) AS ChildReorder FROM Item LEFT OUTER JOIN POA_Item ON Item.ID = POA_Item.ID WHERE (Item.ID = @ID)";
            this.sqlSelectCommand.Connection = this.sqlConnection;
            this.sqlSelectCommand.Parameters.Add(new SqlParameter("@ID", SqlDbType.Int, 4, "ID"));
            this.TranSel.CommandText = "SELECT SUM(TransactionEntry.Quantity) AS Quantity FROM TransactionEntry INNER JOIN [Transaction] ON TransactionEntry.TransactionNumber = [Transaction].TransactionNumber WHERE ([Transaction].Time BETWEEN @Time1 AND @Time2) AND (TransactionEntry.ItemID = @ID)";
            this.TranSel.Connection = this.sqlConnection;
            this.TranSel.Parameters.Add(new SqlParameter("@Time1", SqlDbType.DateTime, 8, "Time"));
            this.TranSel.Parameters.Add(new SqlParameter("@Time2", SqlDbType.DateTime, 8, "Time"));
            this.TranSel.Parameters.Add(new SqlParameter("@ID", SqlDbType.Int, 4, "ItemID"));
        }
    }
}
