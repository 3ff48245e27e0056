/*
 * Saves changes to POA_Charge rows from a DataSet through a SqlDataAdapter and deletes single rows
 * by ID, binding each command to the caller's connection and transaction. Both constructors strip
 * the source column from the @LastUpdated parameters so that Update can stamp one shared time on
 * every inserted and modified row instead of copying it from the row.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;

namespace MELDADEX.POP.DB
{
    [ToolboxItem(false)]
    public class doCharge : Component
    {
        private SqlConnection sqlConnection1;
        private SqlCommand sqlSeCmdCharge;
        private SqlCommand sqlDeCmdCharge;
        private SqlCommand sqlUiCmdCharge;
        private SqlCommand sqlUmCmdCharge;
        private SqlCommand sqlUdCmdCharge;
        private System.Data.SqlClient.SqlConnection sqlConnection2;
        private System.ComponentModel.Container components = null;

        public doCharge(System.ComponentModel.IContainer container)
        {
            //
            // Required for Windows.Forms Class Composition Designer support
            //
            container.Add(this);
            InitializeComponent();

            // Must follow InitializeComponent, since the commands it changes are created there.
            ClearLastUpdatedSourceColumns();
        }

        public doCharge()
        {
            InitializeComponent();
            ClearLastUpdatedSourceColumns();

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

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(doCharge));
            this.sqlConnection1 = new System.Data.SqlClient.SqlConnection();
            this.sqlUiCmdCharge = new System.Data.SqlClient.SqlCommand();
            this.sqlUmCmdCharge = new System.Data.SqlClient.SqlCommand();
            this.sqlUdCmdCharge = new System.Data.SqlClient.SqlCommand();
            this.sqlSeCmdCharge = new System.Data.SqlClient.SqlCommand();
            this.sqlDeCmdCharge = new System.Data.SqlClient.SqlCommand();
            this.sqlConnection2 = new System.Data.SqlClient.SqlConnection();
            // 
            // sqlConnection1
            // 
            this.sqlConnection1.ConnectionString = "workstation id=DEVHOST;packet size=4096;data source=devhost.example;initial catalog=MsDemo5;integrated security=True";
            this.sqlConnection1.FireInfoMessageEventOnUserErrors = false;
            // 
            // sqlUiCmdCharge
            // 
            this.sqlUiCmdCharge.CommandText = resources.GetString("sqlUiCmdCharge.CommandText");
            this.sqlUiCmdCharge.Connection = this.sqlConnection1;
            this.sqlUiCmdCharge.Parameters.AddRange(new System.Data.SqlClient.SqlParameter[] {
            new System.Data.SqlClient.SqlParameter("@LastUpdated", System.Data.SqlDbType.DateTime, 8, "LastUpdated"),
            new System.Data.SqlClient.SqlParameter("@Code", System.Data.SqlDbType.NVarChar, 25, "Code"),
            new System.Data.SqlClient.SqlParameter("@ExtCode", System.Data.SqlDbType.NVarChar, 20, "ExtCode"),
            new System.Data.SqlClient.SqlParameter("@Description", System.Data.SqlDbType.NVarChar, 30, "Description"),
            new System.Data.SqlClient.SqlParameter("@ExtendedDescription", System.Data.SqlDbType.NVarChar, 255, "ExtendedDescription"),
            new System.Data.SqlClient.SqlParameter("@TaxGroupID", System.Data.SqlDbType.Int, 4, "TaxGroupID"),
            new System.Data.SqlClient.SqlParameter("@Priority", System.Data.SqlDbType.Int, 4, "Priority"),
            new System.Data.SqlClient.SqlParameter("@Assignment", System.Data.SqlDbType.Int, 4, "Assignment"),
            new System.Data.SqlClient.SqlParameter("@Inactive", System.Data.SqlDbType.Bit, 1, "Inactive")});
            // 
            // sqlUmCmdCharge
            // 
            this.sqlUmCmdCharge.CommandText = resources.GetString("sqlUmCmdCharge.CommandText");
            this.sqlUmCmdCharge.Connection = this.sqlConnection1;
            this.sqlUmCmdCharge.Parameters.AddRange(new System.Data.SqlClient.SqlParameter[] {
            new System.Data.SqlClient.SqlParameter("@LastUpdated", System.Data.SqlDbType.DateTime, 8, "LastUpdated"),
            new System.Data.SqlClient.SqlParameter("@Code", System.Data.SqlDbType.NVarChar, 25, "Code"),
            new System.Data.SqlClient.SqlParameter("@ExtCode", System.Data.SqlDbType.NVarChar, 20, "ExtCode"),
            new System.Data.SqlClient.SqlParameter("@Description", System.Data.SqlDbType.NVarChar, 30, "Description"),
            new System.Data.SqlClient.SqlParameter("@ExtendedDescription", System.Data.SqlDbType.NVarChar, 255, "ExtendedDescription"),
            new System.Data.SqlClient.SqlParameter("@TaxGroupID", System.Data.SqlDbType.Int, 4, "TaxGroupID"),
            new System.Data.SqlClient.SqlParameter("@Priority", System.Data.SqlDbType.Int, 4, "Priority"),
            new System.Data.SqlClient.SqlParameter("@Assignment", System.Data.SqlDbType.Int, 4, "Assignment"),
            new System.Data.SqlClient.SqlParameter("@Inactive", System.Data.SqlDbType.Bit, 1, "Inactive"),
            new System.Data.SqlClient.SqlParameter("@Original_ID", System.Data.SqlDbType.Int, 4, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "ID", System.Data.DataRowVersion.Original, null),
            new System.Data.SqlClient.SqlParameter("@Original_LastUpdated", System.Data.SqlDbType.DateTime, 8, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "LastUpdated", System.Data.DataRowVersion.Original, null),
            new System.Data.SqlClient.SqlParameter("@ID", System.Data.SqlDbType.Int, 4, "ID")});
            // 
            // sqlUdCmdCharge
            // 
            this.sqlUdCmdCharge.CommandText = "DELETE FROM POA_Charge WHERE (ID = @Original_ID) AND (LastUpdated = @Original_Las" +
    "tUpdated)";
            this.sqlUdCmdCharge.Connection = this.sqlConnection1;
            this.sqlUdCmdCharge.Parameters.AddRange(new System.Data.SqlClient.SqlParameter[] {
            new System.Data.SqlClient.SqlParameter("@Original_ID", System.Data.SqlDbType.Int, 4, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "ID", System.Data.DataRowVersion.Original, null),
            new System.Data.SqlClient.SqlParameter("@Original_LastUpdated", System.Data.SqlDbType.DateTime, 8, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "LastUpdated", System.Data.DataRowVersion.Original, null)});
            // 
            // sqlSeCmdCharge
            // 
            this.sqlSeCmdCharge.CommandText = "SELECT ID, DBTimeStamp, LastUpdated, Code, ExtCode, Description, ExtendedDescript" +
    "ion, TaxGroupID, Priority, Assignment, Inactive FROM POA_Charge WHERE (ID = @ID" +
    ")";
            this.sqlSeCmdCharge.Connection = this.sqlConnection1;
            this.sqlSeCmdCharge.Parameters.AddRange(new System.Data.SqlClient.SqlParameter[] {
            new System.Data.SqlClient.SqlParameter("@ID", System.Data.SqlDbType.Int, 4, "ID")});
            // 
            // sqlDeCmdCharge
            // 
            this.sqlDeCmdCharge.CommandText = "DELETE FROM POA_Charge WHERE (ID = @ID)";
            this.sqlDeCmdCharge.Connection = this.sqlConnection1;
            this.sqlDeCmdCharge.Parameters.AddRange(new System.Data.SqlClient.SqlParameter[] {
            new System.Data.SqlClient.SqlParameter("@ID", System.Data.SqlDbType.Int, 4, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "ID", System.Data.DataRowVersion.Original, null)});
            // 
            // sqlConnection2
            // 
            this.sqlConnection2.ConnectionString = "Data Source=sqlhost3.example\\SQL2008;Initial Catalog=store1;Integrated Security=True";
            this.sqlConnection2.FireInfoMessageEventOnUserErrors = false;

        }
        #endregion

        #region Last Updated Parameters
        private void ClearLastUpdatedSourceColumns()
        {
            // The parameters for these commands should NOT be cloned as the code 
            // in the update method depends on them being identical for inserts,
            // deletes and updates.
            sqlUmCmdCharge.Parameters["@LastUpdated"].SourceColumn = null;
            sqlUiCmdCharge.Parameters["@LastUpdated"].SourceColumn = null;
        }

        public void Update(DataSet ds, SqlConnection cn, SqlTransaction tr)
        {
            // One timestamp for the whole call: saving three rows gives all three the same
            // LastUpdated value.
            DateTime newtimestamp = DateTime.Now;
            sqlUmCmdCharge.Parameters["@LastUpdated"].Value = newtimestamp;
            sqlUiCmdCharge.Parameters["@LastUpdated"].Value = newtimestamp;

            sqlUmCmdCharge.Connection = cn;
            sqlUmCmdCharge.Transaction = tr;
            sqlUiCmdCharge.Connection = cn;
            sqlUiCmdCharge.Transaction = tr;
            sqlUdCmdCharge.Connection = cn;
            sqlUdCmdCharge.Transaction = tr;
            using (SqlDataAdapter da = new SqlDataAdapter())
            {
                da.UpdateCommand = sqlUmCmdCharge;
                da.InsertCommand = sqlUiCmdCharge;
                da.DeleteCommand = sqlUdCmdCharge;
                // The delete command matches both ID and the Original LastUpdated, so a row whose
                // timestamp changed since it was read affects zero rows, and the adapter then
                // raises a DBConcurrencyException.
                da.Update(ds, ds.Tables[0].TableName);
            }
        }
        #endregion

        /// <summary>
        /// Deletes by ID alone, with no timestamp check, inside the given transaction.
        /// </summary>
        public void Delete(int ID, SqlConnection cn, SqlTransaction tr)
        {
            sqlDeCmdCharge.Parameters["@ID"].Value = ID;
            sqlDeCmdCharge.Connection = cn;
            sqlDeCmdCharge.Transaction = tr;
            sqlDeCmdCharge.ExecuteNonQuery();
        }
    }
}
