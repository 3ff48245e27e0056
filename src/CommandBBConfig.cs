/*
 * Wraps a fixed set of prepared SQL commands for configuration, numbering masks, order checks and
 * requisition lookups. InitializeComponent builds every command once, with its SQL text and typed
 * parameters. Each public method points one of those shared commands at the connection or
 * transaction the caller passes, fills in its parameters, then runs it as a reader, a scalar, a
 * non-query or a data-adapter fill. The caller owns the connection and its lifetime. Methods that
 * return a reader leave closing it to the caller. Because the command objects are shared per
 * instance, two calls running at once on one instance would overwrite each other's connection,
 * transaction and parameter values.
 */
namespace MELDADEX.POP.DB
{
    #region Using Directives
    using MELDADEX.RMSPOP.Common;
    using MELDADEX.RMSPOP.DB;
    using System;
    using System.CodeDom.Compiler;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;
    using System.Data.SqlClient;
    using System.Linq;
    using System.Text;
    #endregion

    public class CommandBBConfig : Component
    {
        /// <summary>
        /// Serves only as a starting Connection for commands in InitializeComponent. Every public
        /// method replaces the command's connection with the caller's before running it.
        /// </summary>
        private SqlConnection cn; // connection declaration
        private SqlCommand cmdUpdateConfig; // command declaration
        private SqlCommand cmdInsertConfig;
        private SqlCommand cmdSelectConfig;
        private SqlCommand cmdIncrementLabelNo;
        private SqlCommand cmdUpdateStoreDatabaseVersion;
        private SqlCommand cmdSelectStoreDatabaseVersion;
        private SqlCommand cmdGetItemInfo;
        private SqlCommand cmdGetUniqueNumber;
        private SqlCommand cmdGetTopItemID;
        private SqlCommand cmdGetTopCustAccNo;
        private SqlCommand cmdUpdateMask;
        private SqlConnection cn1; // connection declaration
        private SqlCommand cmdInsertMask;
        private SqlCommand cmdCheckDMOrder;
        private SqlCommand cmdCheckDMOrderPaymentStatus;
        private SqlCommand cmdGetRMSID;
        private SqlCommand cmdGetDMOriStoreID;
        private SqlCommand cmdGetStoreConfigOption;
        private SqlCommand cmdUpdateStoreConfigOption;
        private SqlCommand cmdDeleteReqInfo;
        private SqlCommand cmdGetSupplierID;
        private SqlCommand cmdGetReqBatchInfo;
        private SqlCommand cmdGetReqInfo;
        private SqlConnection cn2; // connection declaration
        private SqlCommand cmdInsertFBConfig;
        private SqlCommand cmdUpdateFBConfig;
        private SqlCommand cmdGetFBConfig;
        private System.ComponentModel.IContainer components = null; // component container

        /// <summary>
        /// Builds all commands at once, so any method can be called right after construction.
        /// </summary>
        public CommandBBConfig()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Registering with the container means disposing the container also disposes this
        /// component.
        /// </summary>
        public CommandBBConfig(System.ComponentModel.IContainer container)
        {
            //
            // Required for supporting the new() syntax
            // under the Visual Class Designer
            //

            container.Add(this);
            InitializeComponent();
        }

        #region Methods

        /// <summary>
        /// Has no WHERE clause, so every row of RRBB_Configuration gets the new Options. The return
        /// value is the number of rows changed, and 0 means no row existed yet, which is the case
        /// for InsertConfig. The connection must already be open, because ExecuteNonQuery does not
        /// open it.
        /// </summary>
        public int UpdateConfig(SqlConnection cn, string strXMLOptions)
        {
            cmdUpdateConfig.Connection = cn;
            cmdUpdateConfig.Parameters["@Options"].Value = strXMLOptions;

            return cmdUpdateConfig.ExecuteNonQuery();
        }

        public int InsertConfig(SqlConnection cn, string strXMLOptions)
        {
            cmdInsertConfig.Connection = cn;
            cmdInsertConfig.Parameters["@Options"].Value = strXMLOptions;

            return cmdInsertConfig.ExecuteNonQuery();
        }

        /// <summary>
        /// Returns an open reader. The caller must close it before running any other reader on the
        /// same connection.
        /// </summary>
        public SqlDataReader SelectConfig(SqlConnection cn)
        {
            cmdSelectConfig.Connection = cn;

            return cmdSelectConfig.ExecuteReader();
        }

        // This program returns String
        // Command Used : cmdGetUniqueNumber

        public String GetUniqueNumberSimple(SqlConnection cn)
        {
            SqlDataReader drUniqueNumber; // drUniqueNumber of type SqlDataReader
            String strUniqueNumber = ""; // strUniqueNumber of type String = ""

            cmdGetUniqueNumber.Connection = cn;

            drUniqueNumber = cmdGetUniqueNumber.ExecuteReader(CommandBehavior.SingleResult);

            if (drUniqueNumber.HasRows)
            {
                // read the data reader
                drUniqueNumber.Read();

                strUniqueNumber = Convert.ToString(drUniqueNumber.GetInt64(0));
            }

            drUniqueNumber.Close();

            return strUniqueNumber;
        }

        // This program returns Integer
        // Command Used : cmdGetTopItemID

        public Int32 GetTopItemID(SqlConnection cn)
        {
            SqlDataReader drTopItemID; // drTopItemID of type SqlDataReader
            int intTopItemID = 0; // intTopItemID of type Integer = 0

            cmdGetTopItemID.Connection = cn;

            drTopItemID = cmdGetTopItemID.ExecuteReader(CommandBehavior.SingleResult);

            if (drTopItemID.HasRows)
            {
                // read the data reader
                drTopItemID.Read();

                intTopItemID = drTopItemID.GetInt32(0);
            }

            drTopItemID.Close();

            return intTopItemID;
        }

        // This program returns String
        // Command Used : cmdGetTopCustAccNo

        public String GetTopCustAccNo(SqlConnection cn)
        {
            SqlDataReader drAccNumber; // drAccNumber of type SqlDataReader
            String strAccNumber = ""; // strAccNumber of type String = ""

            cmdGetTopCustAccNo.Connection = cn;

            drAccNumber = cmdGetTopCustAccNo.ExecuteReader(CommandBehavior.SingleResult);

            if (drAccNumber.HasRows)
            {
                // read the data reader
                drAccNumber.Read();

                strAccNumber = drAccNumber.GetString(0);
            }

            drAccNumber.Close();

            return strAccNumber;
        }

        /// <summary>
        /// Wraps GetUniqueNumber in its own transaction, so the increment and the read commit or
        /// roll back together. If LabelNo is empty or larger than Int32.MaxValue, Convert.ToInt32
        /// throws. The increment is then rolled back, and the error is rethrown wrapped with the
        /// original as inner exception.
        /// </summary>
        public Int32 GetUniqueNumberWithTr(SqlConnection cn)
        {
            SqlTransaction tr;
            Int32 intUniqueNumber = 0; // intUniqueNumber of type Integer = 0

            tr = cn.BeginTransaction();

            try
            {
                intUniqueNumber = Convert.ToInt32(GetUniqueNumber(cn, tr));
                tr.Commit();
            }
            catch (Exception ex)
            {
                tr.Rollback();
                throw new Exception("Error while retriving unique number", ex);
            }
            finally
            {
            }

            return intUniqueNumber;
        }

        // This program returns String
        // Command Used : cmdGetUniqueNumber

        public String GetUniqueNumber(SqlConnection cn, SqlTransaction tr)
        {
            SqlDataReader drUniqueNumber; // drUniqueNumber of type SqlDataReader
            String strUniqueNumber = ""; // strUniqueNumber of type String = ""

            cmdIncrementLabelNo.Connection = cn;
            cmdIncrementLabelNo.Transaction = tr;
            cmdGetUniqueNumber.Connection = cn;
            cmdGetUniqueNumber.Transaction = tr;

            // Updates every row of RRBB_Configuration, while the read below uses only the first
            // row returned.
            cmdIncrementLabelNo.ExecuteNonQuery();

            drUniqueNumber = cmdGetUniqueNumber.ExecuteReader(CommandBehavior.SingleResult);

            if (drUniqueNumber.HasRows)
            {
                // read the data reader
                drUniqueNumber.Read();
                
                strUniqueNumber = Convert.ToString(drUniqueNumber.GetInt64(0));
            }

            drUniqueNumber.Close();

            return strUniqueNumber;
        }

        /// <summary>
        /// Returns an open reader limited to one row. The caller must close it.
        /// </summary>
        public SqlDataReader GetItemInfo(SqlConnection cn, Int32 ItemID)
        {
            cmdGetItemInfo.Connection = cn;
            cmdGetItemInfo.Parameters["@ItemID"].Value = ItemID;

            return cmdGetItemInfo.ExecuteReader(CommandBehavior.SingleRow);
        }

        /// <summary>
        /// The connection is taken from the transaction, so the caller only has to hold the
        /// transaction. Strings longer than the declared parameter sizes (50, or 10 for the
        /// separator) are cut to that size when sent. The update SQL is loaded from the class
        /// resources.
        /// </summary>
        public void UpdateMask(SqlTransaction tran, String Mask, String Seperator, Int64 StartNumber, String Constant1, String Constant2, String Constant3, Int32 intType)
        {
            cmdUpdateMask.Connection = tran.Connection;
            cmdUpdateMask.Transaction = tran;
            cmdUpdateMask.Parameters["@Mask"].Value = Mask;
            cmdUpdateMask.Parameters["@Seperator"].Value = Seperator;
            cmdUpdateMask.Parameters["@StartNumber"].Value = StartNumber;
            cmdUpdateMask.Parameters["@Constant1"].Value = Constant1;
            cmdUpdateMask.Parameters["@Constant2"].Value = Constant2;
            cmdUpdateMask.Parameters["@Constant3"].Value = Constant3;
            cmdUpdateMask.Parameters["@Type"].Value = intType;
            cmdUpdateMask.ExecuteNonQuery();
        }

        public void InsertMask(SqlTransaction tran, String Mask, String Seperator, Int64 StartNumber, String Constant1, String Constant2, String Constant3, Int32 intType)
        {
            cmdInsertMask.Connection = tran.Connection;
            cmdInsertMask.Transaction = tran;
            cmdInsertMask.Parameters["@Mask"].Value = Mask;
            cmdInsertMask.Parameters["@Seperator"].Value = Seperator;
            cmdInsertMask.Parameters["@StartNumber"].Value = StartNumber;
            cmdInsertMask.Parameters["@Constant1"].Value = Constant1;
            cmdInsertMask.Parameters["@Constant2"].Value = Constant2;
            cmdInsertMask.Parameters["@Constant3"].Value = Constant3;
            cmdInsertMask.Parameters["@Type"].Value = intType;
            cmdInsertMask.ExecuteNonQuery();
        }

        /// <summary>
        /// True when at least one RR1032_OrderId row has this OrderID. No column values are read.
        /// </summary>
        public Boolean CheckDMOrder(SqlConnection cn, Int32 OrderID)
        {
            SqlDataReader DR;
            Boolean IsValid = false; // IsValid of type Boolean = False

            cmdCheckDMOrder.Connection = cn;
            cmdCheckDMOrder.Parameters["@OrderID"].Value = OrderID;
            DR = cmdCheckDMOrder.ExecuteReader();
            if (DR.HasRows)
            {
                IsValid = true;
            }
            DR.Close();

            return IsValid;
        }

        /// <summary>
        /// Uses only the first matching order row. A NULL SourceStoreID or SourceOrderID would make
        /// GetInt32 throw.
        /// </summary>
        public Boolean CheckDMOrderPaymentStatusValid(SqlConnection cn, Int32 OrderID)
        {
            Int32 storeId = 0; // storeId of type Integer = 0
            Int32 SourceOrderId = 0; // SourceOrderId of type Integer = 0
            SqlDataReader DR;
            Boolean IsValid = false; // IsValid of type Boolean = False

            cmdCheckDMOrder.Connection = cn;
            cmdCheckDMOrder.Parameters["@OrderID"].Value = OrderID;
            DR = cmdCheckDMOrder.ExecuteReader();
            if (DR.HasRows)
            {
                DR.Read();
                storeId = DR.GetInt32(DR.GetOrdinal("SourceStoreID"));
                SourceOrderId = DR.GetInt32(DR.GetOrdinal("SourceOrderID"));
                // The reader must be closed before CheckDMOrderPaymentStatus runs its own reader
                // on the same connection. Without this, the second ExecuteReader fails because a
                // reader is still open.
                DR.Close();

                IsValid = CheckDMOrderPaymentStatus(cn, SourceOrderId, storeId);
            }
            DR.Close();

            return IsValid;
        }

        /// <summary>
        /// True when a payment-status row matches both the order ID and the sending store ID. The
        /// method only tests that such a row exists.
        /// </summary>
        public Boolean CheckDMOrderPaymentStatus(SqlConnection cn, Int32 OrderID, Int32 StoreID)
        {
            SqlDataReader DR; // DR of type SqlDataReader
            Boolean IsValid = false; // IsValid of type Boolean = False

            cmdCheckDMOrderPaymentStatus.Connection = cn;
            cmdCheckDMOrderPaymentStatus.Parameters["@OrderID"].Value = OrderID;
            cmdCheckDMOrderPaymentStatus.Parameters["@StoreID"].Value = StoreID;
            DR = cmdCheckDMOrderPaymentStatus.ExecuteReader();
            if (DR.HasRows)
            {
                IsValid = true;
            }
            DR.Close();

            return IsValid;
        }

        /// <summary>
        /// ExecuteScalar returns null when no POD_Order row matches, and Convert.ToInt32(null)
        /// gives 0. A NULL RmsID comes back as DBNull, which Convert.ToInt32 rejects with an
        /// exception.
        /// </summary>
        public Int32 GetRMSID(SqlConnection cn, Int32 OrderID)
        {
            cmdGetRMSID.Connection = cn;
            cmdGetRMSID.Parameters["@ID"].Value = OrderID;
            return Convert.ToInt32(cmdGetRMSID.ExecuteScalar());
        }

        public Int32 GetDMOriStoreID(SqlConnection cn, Int32 OrderID)
        {
            Int32 intOriStoreID = 0; // intOriStoreID of type Integer = 0
            String strData;

            cmdGetDMOriStoreID.Connection = cn;
            cmdGetDMOriStoreID.Parameters["@ID"].Value = OrderID;
            strData = Convert.ToString(cmdGetDMOriStoreID.ExecuteScalar());

            return intOriStoreID;
        }

        /// <summary>
        /// Convert.ToString turns both a missing row and a NULL Options value into "".
        /// </summary>
        public String GetStoreConfigOption(SqlConnection cn)
        {
            cmdGetStoreConfigOption.Connection = cn;
            return Convert.ToString(cmdGetStoreConfigOption.ExecuteScalar());
        }

        /// <summary>
        /// Updates every row, and the parameter is NVarChar(50), so a longer option string is cut
        /// to 50 characters.
        /// </summary>
        public void UpdateStoreConfigOption(SqlConnection cn, String strOption)
        {
            cmdUpdateStoreConfigOption.Connection = cn;
            cmdUpdateStoreConfigOption.Parameters["@Options"].Value = strOption;
            cmdUpdateStoreConfigOption.ExecuteNonQuery();
        }

        /// <summary>
        /// The Boolean "Select" column is added before Fill, so it becomes the first column,
        /// followed by the query's columns. Its value is DBNull in each filled row. Unlike the
        /// reader methods, Fill opens a closed connection itself and closes it again afterwards.
        /// The query text is loaded from the class resources.
        /// </summary>
        public DataTable GetReqInfo(Int32 batchID, SqlConnection cn)
        {
            SqlDataAdapter sda;
            DataTable dt = new DataTable();

            dt.Columns.Add("Select", typeof(System.Boolean));

            cmdGetReqInfo.Connection = cn;
            cmdGetReqInfo.Parameters["@BatchID"].Value = batchID;
            sda = new SqlDataAdapter(cmdGetReqInfo);
            sda.Fill(dt);
            return dt;
        }

        /// <summary>
        /// Deletes the single POH_ReqWksh row with this ID. An unknown ID deletes nothing and
        /// raises no error.
        /// </summary>
        public void DeleteReqInfo(Int32 ID, SqlConnection cn)
        {
            cmdDeleteReqInfo.Connection = cn;
            cmdDeleteReqInfo.Parameters["@ID"].Value = ID;
            cmdDeleteReqInfo.ExecuteNonQuery();
        }

        /// <summary>
        /// Returns each distinct SupplierID in Item, including one row for NULL if any item has no
        /// supplier.
        /// </summary>
        public DataTable GetSupplierID(SqlConnection cn)
        {
            SqlDataAdapter sda;
            DataTable dt = new DataTable();

            cmdGetSupplierID.Connection = cn;
            sda = new SqlDataAdapter(cmdGetSupplierID);
            sda.Fill(dt);
            return dt;
        }

        public DataTable GetReqBatchInfo(SqlConnection cn)
        {
            SqlDataAdapter sda;
            DataTable dt = new DataTable();

            cmdGetReqBatchInfo.Connection = cn;
            sda = new SqlDataAdapter(cmdGetReqBatchInfo);
            sda.Fill(dt);
            return dt;
        }

        /// <summary>
        /// Returns the Data column of every ICW_Config row with no ID, so callers cannot tell the
        /// rows apart.
        /// </summary>
        public DataTable GetFBConfig(SqlConnection cn)
        {
            DataTable dt = new DataTable();
            SqlDataAdapter sda;

            cmdGetFBConfig.Connection = cn;

            sda = new SqlDataAdapter(cmdGetFBConfig);
            sda.Fill(dt);

            return dt;
        }

        /// <summary>
        /// Inserts a row under any ID. UpdateCFBConfig, by contrast, only ever changes the row
        /// whose ID is 100.
        /// </summary>
        public Int32 InsertFBConfig(SqlTransaction tran, Int32 intID, String strData)
        {
            cmdInsertFBConfig.Connection = tran.Connection;
            cmdInsertFBConfig.Transaction = tran;
            cmdInsertFBConfig.Parameters["@ID"].Value = intID;
            cmdInsertFBConfig.Parameters["@Data"].Value = strData;

            return cmdInsertFBConfig.ExecuteNonQuery();
        }

        /// <summary>
        /// Returns 0 when no ICW_Config row with ID 100 exists, so that case has to be handled
        /// through InsertFBConfig.
        /// </summary>
        public Int32 UpdateCFBConfig(SqlTransaction tran, String strData)
        {
            cmdUpdateFBConfig.Connection = tran.Connection;
            cmdUpdateFBConfig.Transaction = tran;
            cmdUpdateFBConfig.Parameters["@Data"].Value = strData;

            return cmdUpdateFBConfig.ExecuteNonQuery();
        }

        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>

        protected override void Dispose(bool disposing)
        {
            // Managed components are released only on an explicit Dispose, not during
            // finalization.
            if (disposing)
            {
                if (!(components == null))
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates every connection and command, then sets each command's SQL text, default
        /// connection and parameter list. Each parameter is declared with a type and size that the
        /// public methods rely on when they assign values by name. Renaming a parameter here
        /// without also changing the Parameters["..."] lookups makes those lookups throw. The
        /// item-info, mask-update and requisition queries are read from the class's resource file
        /// rather than written inline.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CommandBBConfig));
            this.cn = new System.Data.SqlClient.SqlConnection();
            this.cmdUpdateConfig = new System.Data.SqlClient.SqlCommand();
            this.cn1 = new System.Data.SqlClient.SqlConnection();
            this.cmdInsertConfig = new System.Data.SqlClient.SqlCommand();
            this.cmdSelectConfig = new System.Data.SqlClient.SqlCommand();
            this.cmdIncrementLabelNo = new System.Data.SqlClient.SqlCommand();
            this.cmdUpdateStoreDatabaseVersion = new System.Data.SqlClient.SqlCommand();
            this.cmdSelectStoreDatabaseVersion = new System.Data.SqlClient.SqlCommand();
            this.cmdGetItemInfo = new System.Data.SqlClient.SqlCommand();
            this.cmdGetUniqueNumber = new System.Data.SqlClient.SqlCommand();
            this.cmdGetTopItemID = new System.Data.SqlClient.SqlCommand();
            this.cmdGetTopCustAccNo = new System.Data.SqlClient.SqlCommand();
            this.cmdUpdateMask = new System.Data.SqlClient.SqlCommand();
            this.cmdInsertMask = new System.Data.SqlClient.SqlCommand();
            this.cmdCheckDMOrder = new System.Data.SqlClient.SqlCommand();
            this.cmdCheckDMOrderPaymentStatus = new System.Data.SqlClient.SqlCommand();
            this.cmdGetRMSID = new System.Data.SqlClient.SqlCommand();
            this.cmdGetDMOriStoreID = new System.Data.SqlClient.SqlCommand();
            this.cmdGetStoreConfigOption = new System.Data.SqlClient.SqlCommand();
            this.cmdUpdateStoreConfigOption = new System.Data.SqlClient.SqlCommand();
            this.cmdDeleteReqInfo = new System.Data.SqlClient.SqlCommand();
            this.cmdGetSupplierID = new System.Data.SqlClient.SqlCommand();
            this.cmdGetReqBatchInfo = new System.Data.SqlClient.SqlCommand();
            this.cmdGetReqInfo = new System.Data.SqlClient.SqlCommand();
            this.cn2 = new System.Data.SqlClient.SqlConnection();
            this.cmdInsertFBConfig = new System.Data.SqlClient.SqlCommand();
            this.cmdUpdateFBConfig = new System.Data.SqlClient.SqlCommand();
            this.cmdGetFBConfig = new System.Data.SqlClient.SqlCommand();
            // 
            // cn
            // 
            this.cn.ConnectionString = "Data Source=dbhost-a.example\\SQL2008;Initial Catalog=WAMV17;Integrated Security=True";
            this.cn.FireInfoMessageEventOnUserErrors = false;
            // 
            // cmdUpdateConfig
            // 
            this.cmdUpdateConfig.CommandText = "UPDATE    RRBB_Configuration\r\nSET              Options = @Options";
            this.cmdUpdateConfig.Connection = this.cn1;
            this.cmdUpdateConfig.Parameters.AddRange(new System.Data.SqlClient.SqlParameter[] {
            new System.Data.SqlClient.SqlParameter("@Options", System.Data.SqlDbType.NText, 1073741823, "Options")});
            // 
            // cn1
            // 
            this.cn1.ConnectionString = "Data Source=dbhost-b.example;Initial Catalog=ss;Integrated Security=True";
            this.cn1.FireInfoMessageEventOnUserErrors = false;
            // 
            // cmdInsertConfig
            // 
            this.cmdInsertConfig.CommandText = "INSERT INTO RRBB_Configuration\r\n                      (Options)\r\nVALUES     (@Options)" +
    "";
            this.cmdInsertConfig.Connection = this.cn;
            this.cmdInsertConfig.Parameters.AddRange(new System.Data.SqlClient.SqlParameter[] {
            new System.Data.SqlClient.SqlParameter("@Options", System.Data.SqlDbType.NText, 1073741823, "Options")});
            // 
            // cmdSelectConfig
            // 
            this.cmdSelectConfig.CommandText = "SELECT     RRBB_Configuration.*\r\nFROM         RRBB_Configuration";
            this.cmdSelectConfig.Connection = this.cn;
            // 
            // cmdIncrementLabelNo
            // 
            this.cmdIncrementLabelNo.CommandText = "UPDATE    RRBB_Configuration\r\nSET              LabelNo = LabelNo + 1";
            this.cmdIncrementLabelNo.Connection = this.cn1;
            // 
            // cmdUpdateStoreDatabaseVersion
            // 
            this.cmdUpdateStoreDatabaseVersion.CommandText = "UPDATE    RRBB_Configuration\r\nSET              StoreDatabaseVersion = @Sto" +
    "reDatabaseVersion";
            this.cmdUpdateStoreDatabaseVersion.Connection = this.cn;
            this.cmdUpdateStoreDatabaseVersion.Parameters.AddRange(new System.Data.SqlClient.SqlParameter[] {
            new System.Data.SqlClient.SqlParameter("@StoreDatabaseVersion", System.Data.SqlDbType.NVarChar, 50, "StoreDatabaseVersion")});
            // 
            // cmdSelectStoreDatabaseVersion
            // 
            this.cmdSelectStoreDatabaseVersion.CommandText = "SELECT     StoreDatabaseVersion\r\nFROM         RRBB_Configuration";
            this.cmdSelectStoreDatabaseVersion.Connection = this.cn;
            // 
            // cmdGetItemInfo
            // 
            this.cmdGetItemInfo.CommandText = resources.GetString("cmdGetItemInfo.CommandText");
            this.cmdGetItemInfo.Connection = this.cn;
            this.cmdGetItemInfo.Parameters.AddRange(new System.Data.SqlClient.SqlParameter[] {
            new System.Data.SqlClient.SqlParameter("@ItemID", System.Data.SqlDbType.Int, 4, "ID")});
            // 
            // cmdGetUniqueNumber
            // 
            this.cmdGetUniqueNumber.CommandText = "SELECT     LabelNo\r\nFROM         RRBB_Configuration";
            this.cmdGetUniqueNumber.Connection = this.cn;
            // 
            // cmdGetTopItemID
            // 
            this.cmdGetTopItemID.CommandText = "SELECT     TOP (1) ID\r\nFROM         Item\r\nORDER BY ID";
            this.cmdGetTopItemID.Connection = this.cn;
            // 
            // cmdGetTopCustAccNo
            // 
            this.cmdGetTopCustAccNo.CommandText = "SELECT     TOP (1) AccountNumber\r\nFROM         Customer\r\nWHERE     (Accou" +
    "ntNumber <> \'\')\r\nORDER BY ID";
            this.cmdGetTopCustAccNo.Connection = this.cn;
            // 
            // cmdUpdateMask
            // 
            this.cmdUpdateMask.CommandText = resources.GetString("cmdUpdateMask.CommandText");
            this.cmdUpdateMask.Connection = this.cn1;
            this.cmdUpdateMask.Parameters.AddRange(new System.Data.SqlClient.SqlParameter[] {
            new System.Data.SqlClient.SqlParameter("@Mask", System.Data.SqlDbType.NVarChar, 50, "Mask"),
            new System.Data.SqlClient.SqlParameter("@Seperator", System.Data.SqlDbType.NVarChar, 10, "Seperator"),
            new System.Data.SqlClient.SqlParameter("@StartNumber", System.Data.SqlDbType.BigInt, 8, "StartNumber"),
            new System.Data.SqlClient.SqlParameter("@Constant1", System.Data.SqlDbType.NVarChar, 50, "Constant1"),
            new System.Data.SqlClient.SqlParameter("@Constant2", System.Data.SqlDbType.NVarChar, 50, "Constant2"),
            new System.Data.SqlClient.SqlParameter("@Constant3", System.Data.SqlDbType.NVarChar, 50, "Constant3"),
            new System.Data.SqlClient.SqlParameter("@Type", System.Data.SqlDbType.Int, 4, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "Type", System.Data.DataRowVersion.Original, null)});
            // 
            // cmdInsertMask
            // 
            this.cmdInsertMask.CommandText = "INSERT INTO POP_Mask\r\n                      (Type, Mask, Seperator, StartNumbe" +
    "r, Constant1, Constant2, Constant3)\r\nVALUES     (@Type,@Mask,@Seperator,@StartNum" +
    "ber,@Constant1,@Constant2,@Constant3)";
            this.cmdInsertMask.Connection = this.cn1;
            this.cmdInsertMask.Parameters.AddRange(new System.Data.SqlClient.SqlParameter[] {
            new System.Data.SqlClient.SqlParameter("@Type", System.Data.SqlDbType.Int, 4, "Type"),
            new System.Data.SqlClient.SqlParameter("@Mask", System.Data.SqlDbType.NVarChar, 50, "Mask"),
            new System.Data.SqlClient.SqlParameter("@Seperator", System.Data.SqlDbType.NVarChar, 10, "Seperator"),
            new System.Data.SqlClient.SqlParameter("@StartNumber", System.Data.SqlDbType.BigInt, 8, "StartNumber"),
            new System.Data.SqlClient.SqlParameter("@Constant1", System.Data.SqlDbType.NVarChar, 50, "Constant1"),
            new System.Data.SqlClient.SqlParameter("@Constant2", System.Data.SqlDbType.NVarChar, 50, "Constant2"),
            new System.Data.SqlClient.SqlParameter("@Constant3", System.Data.SqlDbType.NVarChar, 50, "Constant3")});
            // 
            // cmdCheckDMOrder
            // 
            this.cmdCheckDMOrder.CommandText = "SELECT     ID, OrderID, SourceStoreID, SourceOrderID\r\nFROM         RR1032_Or" +
    "derId\r\nWHERE     (OrderID = @OrderID)";
            this.cmdCheckDMOrder.Connection = this.cn;
            this.cmdCheckDMOrder.Parameters.AddRange(new System.Data.SqlClient.SqlParameter[] {
            new System.Data.SqlClient.SqlParameter("@OrderID", System.Data.SqlDbType.Int, 4, "OrderID")});
            // 
            // cmdCheckDMOrderPaymentStatus
            // 
            this.cmdCheckDMOrderPaymentStatus.CommandText = "SELECT     ID, FromStoreID, OrderID, LastUpdated, DBTimeStamp\r\nFROM         " +
    "RR1032_PaymentStatus\r\nWHERE     (OrderID = @OrderID) AND (FromStoreID = @StoreI" +
    "D)";
            this.cmdCheckDMOrderPaymentStatus.Connection = this.cn;
            this.cmdCheckDMOrderPaymentStatus.Parameters.AddRange(new System.Data.SqlClient.SqlParameter[] {
            new System.Data.SqlClient.SqlParameter("@OrderID", System.Data.SqlDbType.Int, 4, "OrderID"),
            new System.Data.SqlClient.SqlParameter("@StoreID", System.Data.SqlDbType.Int, 4, "FromStoreID")});
            // 
            // cmdGetRMSID
            // 
            this.cmdGetRMSID.CommandText = "SELECT     RmsID\r\nFROM         POD_Order\r\nWHERE     (ID = @ID)";
            this.cmdGetRMSID.Connection = this.cn;
            this.cmdGetRMSID.Parameters.AddRange(new System.Data.SqlClient.SqlParameter[] {
            new System.Data.SqlClient.SqlParameter("@ID", System.Data.SqlDbType.Int, 4, "ID")});
            // 
            // cmdGetDMOriStoreID
            // 
            this.cmdGetDMOriStoreID.CommandText = "SELECT     PONumber\r\nFROM         PurchaseOrder\r\nWHERE     (ID = @ID)";
            this.cmdGetDMOriStoreID.Connection = this.cn;
            this.cmdGetDMOriStoreID.Parameters.AddRange(new System.Data.SqlClient.SqlParameter[] {
            new System.Data.SqlClient.SqlParameter("@ID", System.Data.SqlDbType.Int, 4, "ID")});
            // 
            // cmdGetStoreConfigOption
            // 
            this.cmdGetStoreConfigOption.CommandText = "SELECT Options from RRMiscellaneous_Configuration";
            this.cmdGetStoreConfigOption.Connection = this.cn;
            // 
            // cmdUpdateStoreConfigOption
            // 
            this.cmdUpdateStoreConfigOption.CommandText = "Update RRMiscellaneous_Configuration set Options = @Options";
            this.cmdUpdateStoreConfigOption.Connection = this.cn;
            this.cmdUpdateStoreConfigOption.Parameters.AddRange(new System.Data.SqlClient.SqlParameter[] {
            new System.Data.SqlClient.SqlParameter("@Options", System.Data.SqlDbType.NVarChar, 50)});
            // 
            // cmdDeleteReqInfo
            // 
            this.cmdDeleteReqInfo.CommandText = "DELETE FROM POH_ReqWksh\r\nWHERE        (ID = @ID)";
            this.cmdDeleteReqInfo.Connection = this.cn;
            this.cmdDeleteReqInfo.Parameters.AddRange(new System.Data.SqlClient.SqlParameter[] {
            new System.Data.SqlClient.SqlParameter("@ID", System.Data.SqlDbType.Int, 4, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "ID", System.Data.DataRowVersion.Original, null)});
            // 
            // cmdGetSupplierID
            // 
            this.cmdGetSupplierID.CommandText = "SELECT DISTINCT SupplierID FROM Item";
            this.cmdGetSupplierID.Connection = this.cn;
            // 
            // cmdGetReqBatchInfo
            // 
            this.cmdGetReqBatchInfo.CommandText = "SELECT        ID, Name\r\nFROM           " +
    " POH_ReqBatch";
            this.cmdGetReqBatchInfo.Connection = this.cn;
            // 
            // cmdGetReqInfo
            // 
            this.cmdGetReqInfo.CommandText = resources.GetString("cmdGetReqInfo.CommandText");
            this.cmdGetReqInfo.Connection = this.cn;
            this.cmdGetReqInfo.Parameters.AddRange(new System.Data.SqlClient.SqlParameter[] {
            new System.Data.SqlClient.SqlParameter("@BatchID", System.Data.SqlDbType.Int, 4, "BatchID")});
            // 
            // cn2
            // 
            this.cn2.ConnectionString = "Data Source=dbhost-c.example\\SQL2008;Initial Catalog=store1;Integrated Security=True";
            this.cn2.FireInfoMessageEventOnUserErrors = false;
            // 
            // cmdInsertFBConfig
            // 
            this.cmdInsertFBConfig.CommandText = "INSERT INTO ICW_Config\r\n                      (ID, Data)\r\nVALUES     (@ID,@Data)" +
    "";
            this.cmdInsertFBConfig.Connection = this.cn;
            this.cmdInsertFBConfig.Parameters.AddRange(new System.Data.SqlClient.SqlParameter[] {
            new System.Data.SqlClient.SqlParameter("@ID", System.Data.SqlDbType.Int, 4, "ID"),
            new System.Data.SqlClient.SqlParameter("@Data", System.Data.SqlDbType.NText, 1073741823, "Data")});
            // 
            // cmdUpdateFBConfig
            // 
            this.cmdUpdateFBConfig.CommandText = "UPDATE    ICW_Config\r\nSET              Data = @Data\r\nWHERE     (ID = 100)" +
    "";
            this.cmdUpdateFBConfig.Connection = this.cn;
            this.cmdUpdateFBConfig.Parameters.AddRange(new System.Data.SqlClient.SqlParameter[] {
            new System.Data.SqlClient.SqlParameter("@Data", System.Data.SqlDbType.NText, 1073741823, "Data")});
            // 
            // cmdGetFBConfig
            // 
            this.cmdGetFBConfig.CommandText = "SELECT        Data\r\nFROM            ICW_Config";
            this.cmdGetFBConfig.Connection = this.cn;
        }

        #endregion
    }
}
