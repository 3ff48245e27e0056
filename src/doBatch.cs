/*
 * Saves POH_ReqBatch rows from a DataSet to the database inside a connection and transaction
 * supplied by the caller. Update hands the prebuilt insert, update and delete commands to a data
 * adapter, while Delete removes one row by ID directly.
 */
namespace MELDADEX.POP.DB
{
    using System.ComponentModel;
    using System.Data;
    using System.Data.SqlClient;

    [ToolboxItem(false)]
    public class doBatch : System.ComponentModel.Component
    {
        private SqlConnection sqlConnection1;
        private SqlCommand sqlDeleteCommand1;
        private SqlCommand sqlSelectCommand1;
        private SqlCommand sqlInsertCommand1;
        private SqlCommand sqlUpdateCommand1;
        private SqlCommand sqlCommand1;
        private Container components = null;

        public doBatch(IContainer container)
        {
            container.Add(this);
            this.InitializeComponent();
        }

        public doBatch()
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
            this.sqlConnection1 = new SqlConnection();
            this.sqlSelectCommand1 = new SqlCommand();
            this.sqlInsertCommand1 = new SqlCommand();
            this.sqlUpdateCommand1 = new SqlCommand();
            this.sqlCommand1 = new SqlCommand();
            this.sqlDeleteCommand1.CommandText = "DELETE FROM POH_ReqBatch\r\nWHERE        (ID = @Original_ID)";
            this.sqlDeleteCommand1.Connection = this.sqlConnection1;
            this.sqlDeleteCommand1.Parameters.AddRange(new SqlParameter[] { new SqlParameter("@Original_ID", SqlDbType.Int, 4, ParameterDirection.Input, false, 0, 0, "ID", DataRowVersion.Original, null) });
            this.sqlConnection1.ConnectionString = "Data Source=dbserver.example;Initial Catalog=STA;Integrated Security=True";
            this.sqlConnection1.FireInfoMessageEventOnUserErrors = false;
            this.sqlSelectCommand1.CommandText = "SELECT        ID, Code, Name, Inactive\r\nFROM            POH_ReqBatch\r\nWHERE        (ID = @ID)";
            this.sqlSelectCommand1.Connection = this.sqlConnection1;
            this.sqlSelectCommand1.Parameters.AddRange(new SqlParameter[] { new SqlParameter("@ID", SqlDbType.Int, 4, "ID") });
            this.sqlInsertCommand1.CommandText = "INSERT INTO POH_ReqBatch\r\n                         (Code, Name, Inactive)\r\nVALUES        (@Code,@Name,@Inactive);  SELECT ID FROM POH_ReqBatch WHERE (ID = SCOPE_IDENTITY())";
            this.sqlInsertCommand1.Connection = this.sqlConnection1;
            this.sqlInsertCommand1.Parameters.AddRange(new SqlParameter[] { new SqlParameter("@Code", SqlDbType.NVarChar, 20, "Code"), new SqlParameter("@Name", SqlDbType.NVarChar, 50, "Name"), new SqlParameter("@Inactive", SqlDbType.Bit, 1, "Inactive") });
            this.sqlUpdateCommand1.CommandText = "UPDATE       POH_ReqBatch\r\nSET                Code = @Code, Name = @Name, Inactive = @Inactive\r\nWHERE        (ID = @Original_ID)";
            this.sqlUpdateCommand1.Connection = this.sqlConnection1;
            this.sqlUpdateCommand1.Parameters.AddRange(new SqlParameter[] { new SqlParameter("@Code", SqlDbType.NVarChar, 20, "Code"), new SqlParameter("@Name", SqlDbType.NVarChar, 50, "Name"), new SqlParameter("@Inactive", SqlDbType.Bit, 1, "Inactive"), new SqlParameter("@Original_ID", SqlDbType.Int, 4, ParameterDirection.Input, false, 0, 0, "ID", DataRowVersion.Original, null) });
            this.sqlCommand1.CommandText = "DELETE FROM POH_ReqBatch\r\nWHERE        (ID = @ID)";
            this.sqlCommand1.Connection = this.sqlConnection1;
            this.sqlCommand1.Parameters.AddRange(new SqlParameter[] { new SqlParameter("@ID", SqlDbType.Int, 4, ParameterDirection.Input, false, 0, 0, "ID", DataRowVersion.Original, null) });
        }

        /// <summary>
        /// Applies every added, modified and deleted row of the first table, and updates and
        /// deletes match on the Original version of ID. After an insert, the SELECT on
        /// SCOPE_IDENTITY returns the new ID, which the adapter writes back into the row. The
        /// transaction must belong to cn.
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
                adapter.InsertCommand = this.sqlInsertCommand1;
                adapter.DeleteCommand = this.sqlDeleteCommand1;
                adapter.Update(ds, ds.Tables[0].TableName);
            }
        }

        /// <summary>
        /// Works independently of any DataSet, and an ID with no matching row deletes nothing
        /// without raising an error.
        /// </summary>
        public void Delete(int ID, SqlConnection cn, SqlTransaction tr)
        {
            this.sqlCommand1.Parameters["@ID"].Value = ID;
            this.sqlCommand1.Connection = cn;
            this.sqlCommand1.Transaction = tr;
            this.sqlCommand1.ExecuteNonQuery();
        }
    }
}
