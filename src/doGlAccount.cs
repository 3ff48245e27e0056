/*
 * Reads and writes rows of the POE_Accounting table through commands built once in
 * InitializeComponent, two of which take their SQL text from the class resources. Load fills the
 * first table of a caller's DataSet by ID. SelectGLAccData returns a new DataSet whose table is
 * named GlAccount. Writes go row by row from the first row of a DataSet (InsertGLAccount,
 * UpdateGLAccount), through a SqlDataAdapter that applies every changed row (Update), or by ID
 * (Delete). Each one attaches the caller's connection or transaction at the moment of the call.
 */
namespace MELDADEX.POP.DB
{
    using System;
    using System.ComponentModel;
    using System.Data;
    using System.Data.SqlClient;

    [ToolboxItem(false)]
    public class doGlAccount : Component
    {
        private SqlConnection connection;
        /// <summary>
        /// Used by Update for deleted rows. It matches on the row's Original ID, so a row whose ID
        /// was edited still deletes the stored row.
        /// </summary>
        private SqlCommand cmdDelete;
        private SqlCommand cmdSelect;
        private SqlCommand cmdUpdate;
        /// <summary>
        /// Used by Delete with a plain ID value, so the Original row version on its parameter plays
        /// no part.
        /// </summary>
        private SqlCommand cmdDeleteOne;
        private SqlCommand cmdInsert;
        private SqlCommand cmdSelectGLAcc;
        private Container components = null;

        public doGlAccount(IContainer container)
        {
            container.Add(this);
            this.InitializeComponent();
        }

        public doGlAccount()
        {
            this.InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(doGlAccount));
            this.cmdDelete = new System.Data.SqlClient.SqlCommand();
            this.connection = new System.Data.SqlClient.SqlConnection();
            this.cmdSelect = new System.Data.SqlClient.SqlCommand();
            this.cmdUpdate = new System.Data.SqlClient.SqlCommand();
            this.cmdDeleteOne = new System.Data.SqlClient.SqlCommand();
            this.cmdInsert = new System.Data.SqlClient.SqlCommand();
            this.cmdSelectGLAcc = new System.Data.SqlClient.SqlCommand();

            this.cmdDelete.CommandText = "DELETE FROM POE_Accounting WHERE (ID = @Original_ID)";
            this.cmdDelete.Connection = this.connection;
            this.cmdDelete.Parameters.AddRange(new System.Data.SqlClient.SqlParameter[]{new System.Data.SqlClient.SqlParameter("@Original_ID", System.Data.SqlDbType.Int, 4, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "ID", System.Data.DataRowVersion.Original, null)});

            this.connection.ConnectionString = "Data Source=dbhost.example\\SQL12;Initial Catalog=MELDADEXTest;Integrated Security=True";
            this.connection.FireInfoMessageEventOnUserErrors = false;

            this.cmdSelect.CommandText = "SELECT ID, AccountType, DepartmentID, AccountNo, Description FROM POE_Accounting " +
                "WHERE (ID = @ID)";
            this.cmdSelect.Connection = this.connection;
            this.cmdSelect.Parameters.AddRange(new System.Data.SqlClient.SqlParameter[] { new System.Data.SqlClient.SqlParameter("@ID", System.Data.SqlDbType.Int, 4, "ID") });

            this.cmdUpdate.CommandText = "UPDATE       POE_Accounting\r\nSET                AccountType = @AccountType, DepartmentID = @DepartmentID, AccountNo = @AccountNo, Description = @Description\r\nWHERE        (ID = @Original_ID)";
            this.cmdUpdate.Connection = this.connection;
            this.cmdUpdate.Parameters.AddRange(new System.Data.SqlClient.SqlParameter[]{
                                                                                            new System.Data.SqlClient.SqlParameter("@AccountType", System.Data.SqlDbType.Int, 4, "AccountType"),
                                                                                            new System.Data.SqlClient.SqlParameter("@DepartmentID", System.Data.SqlDbType.Int, 4, "DepartmentID"),
                                                                                            new System.Data.SqlClient.SqlParameter("@AccountNo", System.Data.SqlDbType.NVarChar, 20, "AccountNo"),
                                                                                            new System.Data.SqlClient.SqlParameter("@Description", System.Data.SqlDbType.NVarChar, 50, "Description"),
                                                                                            new System.Data.SqlClient.SqlParameter("@Original_ID", System.Data.SqlDbType.Int, 4, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "ID", System.Data.DataRowVersion.Original, null)});

            this.cmdDeleteOne.CommandText = "DELETE FROM POE_Accounting WHERE (ID = @ID)";
            this.cmdDeleteOne.Connection = this.connection;
            this.cmdDeleteOne.Parameters.AddRange(new System.Data.SqlClient.SqlParameter[]{
                                                                                                new System.Data.SqlClient.SqlParameter("@ID", System.Data.SqlDbType.Int, 4, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "ID", System.Data.DataRowVersion.Original, null)});

            this.cmdInsert.CommandText=resources.GetString("sqlUiCmdAccount.CommandText");
            this.cmdInsert.Connection = this.connection;
            this.cmdInsert.Parameters.AddRange(new System.Data.SqlClient.SqlParameter[]{
                                                                                            new System.Data.SqlClient.SqlParameter("@AccountType", System.Data.SqlDbType.Int, 4, "AccountType"),
                                                                                            new System.Data.SqlClient.SqlParameter("@DepartmentID", System.Data.SqlDbType.Int, 4, "DepartmentID"),
                                                                                            new System.Data.SqlClient.SqlParameter("@AccountNo", System.Data.SqlDbType.NVarChar, 20, "AccountNo"),
                                                                                            new System.Data.SqlClient.SqlParameter("@Description", System.Data.SqlDbType.NVarChar, 50, "Description")});

            this.cmdSelectGLAcc.CommandText=resources.GetString("sqlcmdSelectGLAcc.CommandText");
            this.cmdSelectGLAcc.Connection = this.connection;
        }

        /// <summary>
        /// ds must already hold at least one table, and its name is the fill target.
        /// MissingSchemaAction.Ignore drops result columns that table lacks instead of adding them.
        /// Fill opens a closed cn and closes it again afterward.
        /// </summary>
        public void Load(DataSet ds, int ID, SqlConnection cn)
        {
            this.cmdSelect.Parameters["@ID"].Value = ID;
            this.cmdSelect.Connection = cn;
            using (SqlDataAdapter adapter = new SqlDataAdapter(this.cmdSelect))
            {
                adapter.MissingSchemaAction = MissingSchemaAction.Ignore;
                adapter.Fill(ds, ds.Tables[0].TableName);
            }
            this.cmdSelect.Connection = null;
        }

        /// <summary>
        /// The mapping renames the adapter's default first result table "Table" to GlAccount. Fill
        /// opens and closes con if it was closed.
        /// </summary>
        public DataSet SelectGLAccData(SqlConnection con)
        {
            DataSet ds = new DataSet();
            this.cmdSelectGLAcc.Connection = con;
            SqlDataAdapter adapter = new SqlDataAdapter(this.cmdSelectGLAcc);
            adapter.TableMappings.Add("Table", "GlAccount");
            adapter.Fill(ds);
            return ds;
        }

        /// <summary>
        /// Only Rows[0] of the first table is written, so an empty table throws. The result is
        /// ExecuteScalar's first value: Convert.ToInt32 gives 0 for null and throws for DBNull. The
        /// command stays bound to tran afterward.
        /// </summary>
        public int InsertGLAccount(SqlTransaction tran, DataSet dsAccount)
        {
            this.cmdInsert.Connection = tran.Connection;
            this.cmdInsert.Transaction = tran;
            this.cmdInsert.Parameters["@AccountType"].Value = dsAccount.Tables[0].Rows[0]["AccountType"];
            this.cmdInsert.Parameters["@DepartmentID"].Value = dsAccount.Tables[0].Rows[0]["DepartmentID"];
            this.cmdInsert.Parameters["@AccountNo"].Value = dsAccount.Tables[0].Rows[0]["AccountNo"];
            this.cmdInsert.Parameters["@Description"].Value = dsAccount.Tables[0].Rows[0]["Description"];
            return Convert.ToInt32(this.cmdInsert.ExecuteScalar());
        }

        public int UpdateGLAccount(SqlTransaction tran, DataSet dsAccount)
        {
            this.cmdUpdate.Connection = tran.Connection;
            this.cmdUpdate.Transaction = tran;
            this.cmdUpdate.Parameters["@Original_ID"].Value = dsAccount.Tables[0].Rows[0]["ID"];
            this.cmdUpdate.Parameters["@AccountType"].Value = dsAccount.Tables[0].Rows[0]["AccountType"];
            this.cmdUpdate.Parameters["@DepartmentID"].Value = dsAccount.Tables[0].Rows[0]["DepartmentID"];
            this.cmdUpdate.Parameters["@AccountNo"].Value = dsAccount.Tables[0].Rows[0]["AccountNo"];
            this.cmdUpdate.Parameters["@Description"].Value = dsAccount.Tables[0].Rows[0]["Description"];
            return this.cmdUpdate.ExecuteNonQuery();
        }

        /// <summary>
        /// tr must belong to cn, or execution throws. The adapter picks cmdInsert, cmdUpdate or
        /// cmdDelete for each row by its RowState and fills parameters from the source columns. For
        /// example, a row whose ID went from 5 to 6 is updated WHERE ID = 5. An update or delete
        /// that hits 0 rows raises DBConcurrencyException.
        /// </summary>
        public void Update(DataSet ds, SqlConnection cn, SqlTransaction tr)
        {
            this.cmdUpdate.Connection = cn;
            this.cmdUpdate.Transaction = tr;
            this.cmdInsert.Connection = cn;
            this.cmdInsert.Transaction = tr;
            this.cmdDelete.Connection = cn;
            this.cmdDelete.Transaction = tr;
            using (SqlDataAdapter adapter = new SqlDataAdapter())
            {
                adapter.UpdateCommand = this.cmdUpdate;
                adapter.InsertCommand = this.cmdInsert;
                adapter.DeleteCommand = this.cmdDelete;
                adapter.Update(ds, ds.Tables[0].TableName);
            }
            // These resets are skipped if adapter.Update throws.
            this.cmdUpdate.Connection = null;
            this.cmdUpdate.Transaction = null;
            this.cmdInsert.Connection = null;
            this.cmdInsert.Transaction = null;
            this.cmdDelete.Connection = null;
            this.cmdDelete.Transaction = null;
        }

        /// <summary>
        /// Deletes by the given ID without touching any DataSet. A missing row is not reported.
        /// </summary>
        public void Delete(int ID, SqlConnection cn, SqlTransaction tr)
        {
            this.cmdDeleteOne.Parameters["@ID"].Value = ID;
            this.cmdDeleteOne.Connection = cn;
            this.cmdDeleteOne.Transaction = tr;
            this.cmdDeleteOne.ExecuteNonQuery();
            this.cmdDeleteOne.Connection = null;
            this.cmdDeleteOne.Transaction = null;
        }
    }
}
