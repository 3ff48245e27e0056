/*
 * Reads and writes rows of the POA_UOM table and reads a Tender pick list, using SqlCommand
 * objects built once in InitializeComponent and kept as fields. Each public method first points
 * its command at the connection or transaction passed in, so the designer connection is only a
 * default. Changes arrive as a Hashtable of column values (UpdateUOM, InsertUOM), as a DataSet
 * pushed through a SqlDataAdapter (Update), or as a bare ID (Delete).
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;

namespace MELDADEX.POP.DB
{
    [ToolboxItem(false)]
    public class doBaseUom : Component
    {
        /// <summary>
        /// Design-time connection; every public method replaces it on the command it runs.
        /// </summary>
        private SqlConnection sqlConnection1;
        private SqlCommand sqlUdCmdUOM;
        private SqlCommand sqlUiCmdUOM;
        private SqlCommand sqlUmCmdUOM;
        private SqlCommand sqlDeCmdUOM;
        private SqlCommand cmdSelectUOM;
        private SqlCommand cmdInsertUOM;
        private SqlCommand cmdUpdateUOM;
        private SqlCommand sqlSeCmdUOM;
        private SqlCommand cmdSelectTender;
        private System.ComponentModel.Container components = null;

        public doBaseUom(System.ComponentModel.IContainer container)
        {
            //
            // Required for Windows.Forms Class Composition Designer support
            //
            container.Add(this);
            InitializeComponent();
        }

        public doBaseUom()
        {
            InitializeComponent();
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
            this.sqlUdCmdUOM = new System.Data.SqlClient.SqlCommand();
            this.sqlConnection1 = new System.Data.SqlClient.SqlConnection();
            this.sqlSeCmdUOM = new System.Data.SqlClient.SqlCommand();
            this.sqlUmCmdUOM = new System.Data.SqlClient.SqlCommand();
            this.sqlDeCmdUOM = new System.Data.SqlClient.SqlCommand();
            this.sqlUiCmdUOM = new System.Data.SqlClient.SqlCommand();
            this.cmdSelectUOM = new System.Data.SqlClient.SqlCommand();
            this.cmdUpdateUOM = new System.Data.SqlClient.SqlCommand();
            this.cmdInsertUOM = new System.Data.SqlClient.SqlCommand();
            this.cmdSelectTender = new System.Data.SqlClient.SqlCommand();
            // 
            // sqlUdCmdUOM
            // 
            this.sqlUdCmdUOM.CommandText = "DELETE FROM POA_UOM WHERE (ID = @Original_ID)";
            this.sqlUdCmdUOM.Connection = this.sqlConnection1;
            this.sqlUdCmdUOM.Parameters.AddRange(new System.Data.SqlClient.SqlParameter[] {
            new System.Data.SqlClient.SqlParameter("@Original_ID", System.Data.SqlDbType.Int, 4, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "ID", System.Data.DataRowVersion.Original, null)});
            // 
            // sqlConnection1
            // 
            this.sqlConnection1.ConnectionString = "Data Source=sqlhost2.example\\SQL2008;Initial Catalog=WAMV17;Integrated Security=True";
            this.sqlConnection1.FireInfoMessageEventOnUserErrors = false;
            // 
            // sqlSeCmdUOM
            // 
            this.sqlSeCmdUOM.CommandText = "SELECT ID, DBTimeStamp, Code, ExtCode, Name, Inactive FROM POA_UOM WHERE (ID = @" +
            "ID)";
            this.sqlSeCmdUOM.Connection = this.sqlConnection1;
            this.sqlSeCmdUOM.Parameters.AddRange(new System.Data.SqlClient.SqlParameter[] {
            new System.Data.SqlClient.SqlParameter("@ID", System.Data.SqlDbType.Int, 4, "ID")});
            // 
            // sqlUmCmdUOM
            // 
            this.sqlUmCmdUOM.CommandText = "UPDATE POA_UOM SET Code = @Code, ExtCode = @ExtCode, Name = @Name, Inactive = @In" +
            "active WHERE (ID = @Original_ID)";
            this.sqlUmCmdUOM.Connection = this.sqlConnection1;
            this.sqlUmCmdUOM.Parameters.AddRange(new System.Data.SqlClient.SqlParameter[] {
            new System.Data.SqlClient.SqlParameter("@Code", System.Data.SqlDbType.NVarChar, 10, "Code"),
            new System.Data.SqlClient.SqlParameter("@ExtCode", System.Data.SqlDbType.NVarChar, 20, "ExtCode"),
            new System.Data.SqlClient.SqlParameter("@Name", System.Data.SqlDbType.NVarChar, 50, "Name"),
            new System.Data.SqlClient.SqlParameter("@Inactive", System.Data.SqlDbType.Bit, 1, "Inactive"),
            new System.Data.SqlClient.SqlParameter("@Original_ID", System.Data.SqlDbType.Int, 4, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "ID", System.Data.DataRowVersion.Original, null)});
            // 
            // sqlDeCmdUOM
            // 
            this.sqlDeCmdUOM.CommandText = "DELETE FROM POA_UOM WHERE (ID = @ID)";
            this.sqlDeCmdUOM.Connection = this.sqlConnection1;
            this.sqlDeCmdUOM.Parameters.AddRange(new System.Data.SqlClient.SqlParameter[] {
            new System.Data.SqlClient.SqlParameter("@ID", System.Data.SqlDbType.Int, 4, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "ID", System.Data.DataRowVersion.Original, null)});
            // 
            // sqlUiCmdUOM
            // 
            this.sqlUiCmdUOM.CommandText = "INSERT INTO POA_UOM (Code, ExtCode, Name, Inactive) VALUES (@Code, @ExtCode, @Nam" +
            "e, @Inactive); SELECT ID FROM POA_UOM WHERE (ID = SCOPE_IDENTITY())";
            this.sqlUiCmdUOM.Connection = this.sqlConnection1;
            this.sqlUiCmdUOM.Parameters.AddRange(new System.Data.SqlClient.SqlParameter[] {
            new System.Data.SqlClient.SqlParameter("@Code", System.Data.SqlDbType.NVarChar, 10, "Code"),
            new System.Data.SqlClient.SqlParameter("@ExtCode", System.Data.SqlDbType.NVarChar, 20, "ExtCode"),
            new System.Data.SqlClient.SqlParameter("@Name", System.Data.SqlDbType.NVarChar, 50, "Name"),
            new System.Data.SqlClient.SqlParameter("@Inactive", System.Data.SqlDbType.Bit, 1, "Inactive")});
            // 
            // cmdSelectUOM
            // 
            this.cmdSelectUOM.CommandText = "SELECT        ID, Code, Name, Inactive, ExtCode\r\nFROM            POA_UOM";
            this.cmdSelectUOM.Connection = this.sqlConnection1;
            // 
            // cmdUpdateUOM
            // 
            this.cmdUpdateUOM.CommandText = "UPDATE       POA_UOM\r\nSET                Code = @Code, ExtCode = @ExtCode, Name =" +
            " @Name, Inactive = @Inactive\r\nWHERE        (ID = @ID)";
            this.cmdUpdateUOM.Connection = this.sqlConnection1;
            this.cmdUpdateUOM.Parameters.AddRange(new System.Data.SqlClient.SqlParameter[] {
            new System.Data.SqlClient.SqlParameter("@Code", System.Data.SqlDbType.NVarChar, 10, "Code"),
            new System.Data.SqlClient.SqlParameter("@ExtCode", System.Data.SqlDbType.NVarChar, 20, "ExtCode"),
            new System.Data.SqlClient.SqlParameter("@Name", System.Data.SqlDbType.NVarChar, 50, "Name"),
            new System.Data.SqlClient.SqlParameter("@Inactive", System.Data.SqlDbType.Bit, 1, "Inactive"),
            new System.Data.SqlClient.SqlParameter("@ID", System.Data.SqlDbType.Int, 4, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "ID", System.Data.DataRowVersion.Original, null)});
            // 
            // cmdInsertUOM
            // 
            this.cmdInsertUOM.CommandText = "INSERT INTO POA_UOM\r\n                         (Code, ExtCode, Name, Inactive)" +
            "\r\nVALUES        (@Code, @ExtCode, @Name, @Inactive);\r\n\r\nSELECT ID FROM POA_U" +
            "OM WHERE (ID = SCOPE_IDENTITY())\r\n";
            this.cmdInsertUOM.Connection = this.sqlConnection1;
            this.cmdInsertUOM.Parameters.AddRange(new System.Data.SqlClient.SqlParameter[] {
            new System.Data.SqlClient.SqlParameter("@Code", System.Data.SqlDbType.NVarChar, 10, "Code"),
            new System.Data.SqlClient.SqlParameter("@ExtCode", System.Data.SqlDbType.NVarChar, 20, "ExtCode"),
            new System.Data.SqlClient.SqlParameter("@Name", System.Data.SqlDbType.NVarChar, 50, "Name"),
            new System.Data.SqlClient.SqlParameter("@Inactive", System.Data.SqlDbType.Bit, 1, "Inactive")});
            // 
            // cmdSelectTender
            // 
            this.cmdSelectTender.CommandText = @"SELECT        0 AS ID, '<none>' AS Description
FROM            Tender
UNION
SELECT        ID, Description
FROM            Tender AS Tender_1
WHERE        (Inactive = 0)
ORDER BY Description";
            this.cmdSelectTender.Connection = this.sqlConnection1;

        }
        #endregion

        public DataSet SelectUOMData(SqlConnection con)
        {
            cmdSelectUOM.Connection = con;
            SqlDataAdapter da = new SqlDataAdapter(cmdSelectUOM);
            // The adapter names its first result table "Table"; this mapping renames it to UOM in
            // the returned DataSet.
            da.TableMappings.Add("Table", "UOM");
            DataSet ds = new DataSet();
            da.Fill(ds);
            return ds;
        }

        /// <summary>
        /// Hashtable keys are the column names ID, Code, ExtCode, Name and Inactive; the row
        /// matched by ID is rewritten and the affected-row count returned, 0 when no row has that
        /// ID.
        /// </summary>
        public int UpdateUOM(SqlTransaction tran, Hashtable hsUOM)
        {
            cmdUpdateUOM.Connection = tran.Connection;
            cmdUpdateUOM.Transaction = tran;
            cmdUpdateUOM.Parameters["@ID"].Value = hsUOM["ID"];
            cmdUpdateUOM.Parameters["@Code"].Value = hsUOM["Code"];
            cmdUpdateUOM.Parameters["@ExtCode"].Value = hsUOM["ExtCode"];
            cmdUpdateUOM.Parameters["@Name"].Value = hsUOM["Name"];
            cmdUpdateUOM.Parameters["@Inactive"].Value = hsUOM["Inactive"];
            return cmdUpdateUOM.ExecuteNonQuery();
        }

        public int InsertUOM(SqlTransaction tran, Hashtable hsUOM)
        {
            cmdInsertUOM.Connection = tran.Connection;
            cmdInsertUOM.Transaction = tran;
            cmdInsertUOM.Parameters["@Code"].Value = hsUOM["Code"];
            cmdInsertUOM.Parameters["@ExtCode"].Value = hsUOM["ExtCode"];
            cmdInsertUOM.Parameters["@Name"].Value = hsUOM["Name"];
            cmdInsertUOM.Parameters["@Inactive"].Value = hsUOM["Inactive"];
            // The batch's trailing SELECT returns the identity just created, so ExecuteScalar
            // yields the new ID; if no row came back it returns null and Convert.ToInt32 turns
            // that into 0.
            return Convert.ToInt32(cmdInsertUOM.ExecuteScalar());
        }

        public void Update(System.Data.DataSet ds, SqlConnection cn, SqlTransaction tr)
        {
            sqlUiCmdUOM.Connection = cn;
            sqlUiCmdUOM.Transaction = tr;
            sqlUmCmdUOM.Connection = cn;
            sqlUmCmdUOM.Transaction = tr;
            sqlUdCmdUOM.Connection = cn;
            sqlUdCmdUOM.Transaction = tr;
            using (SqlDataAdapter da = new SqlDataAdapter())
            {
                da.UpdateCommand = sqlUmCmdUOM;
                da.InsertCommand = sqlUiCmdUOM;
                da.DeleteCommand = sqlUdCmdUOM;
                // Only the first table is written; the adapter runs the insert, update or delete
                // command according to each row's state, taking ID from the Original row version
                // for update and delete.
                da.Update(ds, ds.Tables[0].TableName);
            }
        }

        /// <summary>
        /// Removes the row by ID inside the given transaction; an ID with no row deletes nothing
        /// and raises no error.
        /// </summary>
        public void Delete(int ID, SqlTransaction tran)
        {
            sqlDeCmdUOM.Parameters["@ID"].Value = ID;
            sqlDeCmdUOM.Connection = tran.Connection;
            sqlDeCmdUOM.Transaction = tran;
            sqlDeCmdUOM.ExecuteNonQuery();
        }

        public DataSet SelectTenderData(SqlConnection con)
        {
            cmdSelectTender.Connection = con;
            SqlDataAdapter da = new SqlDataAdapter(cmdSelectTender);
            DataSet ds = new DataSet();
            da.Fill(ds);
            return ds;
        }

    }
}
