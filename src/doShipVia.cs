/*
 * Writes changes to the POA_ShipVia table. InitializeComponent builds parameterized commands once,
 * and Update and Delete rebind them to the caller's connection and transaction on each call, so
 * the caller opens the connection and commits or rolls back. Update passes a DataSet to a data
 * adapter, while Delete removes one row by ID directly.
 */
namespace MELDADEX.POP.DB
{
    using System.ComponentModel;
    using System.Data;
    using System.Data.SqlClient;

    [ToolboxItem(false)]
    public class doShipVia : Component
    {
        // Methods
        public doShipVia(IContainer container)
        {
            container.Add(this);
            this.InitializeComponent();
        }

        public doShipVia()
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
            this.sqlDeleteCommand1 = new SqlCommand();
            this.sqlConnection = new SqlConnection();
            this.sqlSelectCommand1 = new SqlCommand();
            this.sqlInsertCommand1 = new SqlCommand();
            this.sqlUpdateCommand1 = new SqlCommand();
            this.sqlDeleteCommand = new SqlCommand();
            this.sqlDeleteCommand1.CommandText = "DELETE FROM POA_ShipVia WHERE (ID = @Original_ID)";
            this.sqlDeleteCommand1.Connection = this.sqlConnection;
            this.sqlDeleteCommand1.Parameters.AddRange(new SqlParameter[] { new SqlParameter("@Original_ID", SqlDbType.Int, 4, ParameterDirection.Input, false, 0, 0, "ID", DataRowVersion.Original, null) });
            this.sqlConnection.ConnectionString = "workstation id=WORKSTATION1;packet size=4096;data source=dbserver.example;initial catalog=MsDemo5;integrated security=True";
            this.sqlConnection.FireInfoMessageEventOnUserErrors = false;
            this.sqlSelectCommand1.CommandText = "SELECT ID, DBTimeStamp, Code, ExtCode, Name, Inactive FROM POA_ShipVia WHERE (ID = @ID)";
            this.sqlSelectCommand1.Connection = this.sqlConnection;
            this.sqlSelectCommand1.Parameters.AddRange(new SqlParameter[] { new SqlParameter("@ID", SqlDbType.Int, 4, "ID") });
            this.sqlInsertCommand1.CommandText = "INSERT INTO POA_ShipVia (Code, ExtCode, Name, Inactive) VALUES (@Code, @ExtCode, @Name, @Inactive); SELECT ID FROM POA_ShipVia WHERE (ID = SCOPE_IDENTITY())";
            this.sqlInsertCommand1.Connection = this.sqlConnection;
            this.sqlInsertCommand1.Parameters.AddRange(new SqlParameter[] { new SqlParameter("@Code", SqlDbType.NVarChar, 20, "Code"), new SqlParameter("@ExtCode", SqlDbType.NVarChar, 20, "ExtCode"), new SqlParameter("@Name", SqlDbType.NVarChar, 50, "Name"), new SqlParameter("@Inactive", SqlDbType.Bit, 1, "Inactive") });
            this.sqlUpdateCommand1.CommandText = "UPDATE POA_ShipVia SET Code = @Code, ExtCode = @ExtCode, Name = @Name, Inactive = @Inactive WHERE (ID = @Original_ID)";
            this.sqlUpdateCommand1.Connection = this.sqlConnection;
            this.sqlUpdateCommand1.Parameters.AddRange(new SqlParameter[] { new SqlParameter("@Code", SqlDbType.NVarChar, 20, "Code"), new SqlParameter("@ExtCode", SqlDbType.NVarChar, 20, "ExtCode"), new SqlParameter("@Name", SqlDbType.NVarChar, 50, "Name"), new SqlParameter("@Inactive", SqlDbType.Bit, 1, "Inactive"), new SqlParameter("@Original_ID", SqlDbType.Int, 4, ParameterDirection.Input, false, 0, 0, "ID", DataRowVersion.Original, null) });
            this.sqlDeleteCommand.CommandText = "DELETE FROM POA_ShipVia WHERE (ID = @ID)";
            this.sqlDeleteCommand.Connection = this.sqlConnection;
            this.sqlDeleteCommand.Parameters.AddRange(new SqlParameter[] { new SqlParameter("@ID", SqlDbType.Int, 4, ParameterDirection.Input, false, 0, 0, "ID", DataRowVersion.Original, null) });
        }

        /// <summary>
        /// Saves only ds.Tables[0]. The adapter picks the insert, update or delete command for each
        /// row by its RowState, and matches updates and deletes on the row's original ID.
        /// </summary>
        public void Update(DataSet ds, SqlConnection cn, SqlTransaction tr)
        {
            this.sqlUpdateCommand1.Connection = cn;
            this.sqlUpdateCommand1.Transaction = tr;
            this.sqlInsertCommand1.Connection = cn;
            this.sqlInsertCommand1.Transaction = tr;
            this.sqlDeleteCommand1.Connection = cn;
            this.sqlDeleteCommand1.Transaction = tr;
            using (SqlDataAdapter adapter = new SqlDataAdapter())
            {
                adapter.UpdateCommand = this.sqlUpdateCommand1;
                // The insert's trailing SELECT of SCOPE_IDENTITY lets the adapter write the
                // generated ID back into the new row.
                adapter.InsertCommand = this.sqlInsertCommand1;
                adapter.DeleteCommand = this.sqlDeleteCommand1;
                adapter.Update(ds, ds.Tables[0].TableName);
            }
        }

        public void Delete(int ID, SqlConnection cn, SqlTransaction tr)
        {
            this.sqlDeleteCommand.Parameters["@ID"].Value = ID;
            this.sqlDeleteCommand.Connection = cn;
            this.sqlDeleteCommand.Transaction = tr;
            // The affected-row count is discarded, so an ID with no matching row deletes nothing
            // and raises no error.
            this.sqlDeleteCommand.ExecuteNonQuery();
        }

        // Fields
        private SqlConnection sqlConnection;
        private SqlCommand sqlDeleteCommand1;
        private SqlCommand sqlSelectCommand1;
        private SqlCommand sqlInsertCommand1;
        private SqlCommand sqlUpdateCommand1;
        private Container components = null;
        private SqlCommand sqlDeleteCommand;
    }
}
