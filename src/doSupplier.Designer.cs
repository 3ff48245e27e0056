using System;
using System.Collections.Generic;
using System.Text;
using System.Data.SqlClient;
using System.Data;
using System.ComponentModel;

namespace MELDADEX.POP.DB
{
    [global::System.ComponentModel.ToolboxItem(false)]
    public class doSupplier : global::System.ComponentModel.Component
    {

        internal global::System.Data.SqlClient.SqlCommand sqlSelCmdSupplier;

        internal global::System.Data.SqlClient.SqlCommand sqlUmCmdSupplier;

        internal global::System.Data.SqlClient.SqlCommand sqlDelCmdDiscount;

        internal global::System.Data.SqlClient.SqlCommand sqlUiCmdDiscount;

        internal global::System.Data.SqlClient.SqlCommand sqlUmCmdDiscount;

        internal global::System.Data.SqlClient.SqlCommand sqlSelCmdDiscount0;

        internal global::System.Data.SqlClient.SqlCommand sqlSelCmdDiscount1;

        internal global::System.Data.SqlClient.SqlCommand sqlSelCmdDiscount2;
        internal SqlConnection sqlConnection1;
        internal global::System.Data.SqlClient.SqlCommand sqlSelCmdDiscount5;
        internal global::System.Data.SqlClient.SqlCommand sqlSelCmdItemDiscount;
        internal global::System.Data.SqlClient.SqlCommand sqlDelCmdPSupplier;
        internal global::System.Data.SqlClient.SqlCommand sqlUmCmdPSupplier;
        internal global::System.Data.SqlClient.SqlCommand sqlUiCmdPSupplier;
        internal global::System.Data.SqlClient.SqlCommand sqlSelCmdPSupplier;
        internal global::System.Data.SqlClient.SqlCommand sqlSelCmdOrderParam;
        internal global::System.Data.SqlClient.SqlCommand sqlUiCmdSupplier;
        internal global::System.Data.SqlClient.SqlCommand sqlDelCmdSupplier;
        internal global::System.Data.SqlClient.SqlCommand sqlDelCmdAllDiscounts;
        internal global::System.Data.SqlClient.SqlConnection sqlConnSelSupplier;
        internal global::System.Data.SqlClient.SqlCommand sqlSelCmdSupplierByReorderNum;

        private global::System.ComponentModel.Container components = null;
        public doSupplier(IContainer container)
        {
            container.Add(this);
            InitializeComponent();
            InitUpdateComm();
        }

        public doSupplier()
        {
            InitializeComponent();
            InitUpdateComm();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if ((components != null))
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        private void InitializeComponent()
        {
            global::System.ComponentModel.ComponentResourceManager resources = new global::System.ComponentModel.ComponentResourceManager(typeof(doSupplier));
            this.sqlConnection1 = new global::System.Data.SqlClient.SqlConnection();
            this.sqlSelCmdSupplier = new global::System.Data.SqlClient.SqlCommand();
            this.sqlUmCmdSupplier = new global::System.Data.SqlClient.SqlCommand();
            this.sqlDelCmdDiscount = new global::System.Data.SqlClient.SqlCommand();
            this.sqlUiCmdDiscount = new global::System.Data.SqlClient.SqlCommand();
            this.sqlUmCmdDiscount = new global::System.Data.SqlClient.SqlCommand();
            this.sqlSelCmdDiscount0 = new global::System.Data.SqlClient.SqlCommand();
            this.sqlSelCmdDiscount1 = new global::System.Data.SqlClient.SqlCommand();
            this.sqlSelCmdDiscount2 = new global::System.Data.SqlClient.SqlCommand();
            this.sqlSelCmdDiscount5 = new global::System.Data.SqlClient.SqlCommand();
            this.sqlSelCmdItemDiscount = new global::System.Data.SqlClient.SqlCommand();
            this.sqlDelCmdPSupplier = new global::System.Data.SqlClient.SqlCommand();
            this.sqlUmCmdPSupplier = new global::System.Data.SqlClient.SqlCommand();
            this.sqlUiCmdPSupplier = new global::System.Data.SqlClient.SqlCommand();
            this.sqlSelCmdPSupplier = new global::System.Data.SqlClient.SqlCommand();
            this.sqlSelCmdOrderParam = new global::System.Data.SqlClient.SqlCommand();
            this.sqlUiCmdSupplier = new global::System.Data.SqlClient.SqlCommand();
            this.sqlDelCmdSupplier = new global::System.Data.SqlClient.SqlCommand();
            this.sqlDelCmdAllDiscounts = new global::System.Data.SqlClient.SqlCommand();
            this.sqlConnSelSupplier = new global::System.Data.SqlClient.SqlConnection();
            // 
            // sqlConnection1
            // 
            this.sqlConnection1.ConnectionString = "Data Source=dbserver.example\\SQL2014;Initial Catalog=SampleStore;Integrated Security=True";
            this.sqlConnection1.FireInfoMessageEventOnUserErrors = false;
            // 
            // sqlSelCmdSupplier
            // 
            this.sqlSelCmdSupplier.CommandText = resources.GetString("sqlSelCmdSupplier.CommandText");
            this.sqlSelCmdSupplier.Connection = this.sqlConnection1;
            this.sqlSelCmdSupplier.Parameters.AddRange(new global::System.Data.SqlClient.SqlParameter[] {
            new global::System.Data.SqlClient.SqlParameter("@ID", global::System.Data.SqlDbType.Int, 4, "ID")});
            // 
            // sqlUmCmdSupplier
            // 
            this.sqlUmCmdSupplier.CommandText = resources.GetString("sqlUmCmdSupplier.CommandText");
            this.sqlUmCmdSupplier.Connection = this.sqlConnection1;
            this.sqlUmCmdSupplier.Parameters.AddRange(new global::System.Data.SqlClient.SqlParameter[] {
            new global::System.Data.SqlClient.SqlParameter("@LastUpdated", global::System.Data.SqlDbType.DateTime, 8, "LastUpdated"),
            new global::System.Data.SqlClient.SqlParameter("@Terms", global::System.Data.SqlDbType.NVarChar, 50, "Terms"),
            new global::System.Data.SqlClient.SqlParameter("@Country", global::System.Data.SqlDbType.NVarChar, 20, "Country"),
            new global::System.Data.SqlClient.SqlParameter("@State", global::System.Data.SqlDbType.NVarChar, 20, "State"),
            new global::System.Data.SqlClient.SqlParameter("@SupplierName", global::System.Data.SqlDbType.NVarChar, 30, "SupplierName"),
            new global::System.Data.SqlClient.SqlParameter("@ContactName", global::System.Data.SqlDbType.NVarChar, 30, "ContactName"),
            new global::System.Data.SqlClient.SqlParameter("@Address1", global::System.Data.SqlDbType.NVarChar, 30, "Address1"),
            new global::System.Data.SqlClient.SqlParameter("@Address2", global::System.Data.SqlDbType.NVarChar, 30, "Address2"),
            new global::System.Data.SqlClient.SqlParameter("@City", global::System.Data.SqlDbType.NVarChar, 30, "City"),
            new global::System.Data.SqlClient.SqlParameter("@Zip", global::System.Data.SqlDbType.NVarChar, 20, "Zip"),
            new global::System.Data.SqlClient.SqlParameter("@EmailAddress", global::System.Data.SqlDbType.NVarChar, 255, "EmailAddress"),
            new global::System.Data.SqlClient.SqlParameter("@WebPageAddress", global::System.Data.SqlDbType.NVarChar, 255, "WebPageAddress"),
            new global::System.Data.SqlClient.SqlParameter("@Code", global::System.Data.SqlDbType.NVarChar, 17, "Code"),
            new global::System.Data.SqlClient.SqlParameter("@AccountNumber", global::System.Data.SqlDbType.NVarChar, 20, "AccountNumber"),
            new global::System.Data.SqlClient.SqlParameter("@TaxNumber", global::System.Data.SqlDbType.NVarChar, 20, "TaxNumber"),
            new global::System.Data.SqlClient.SqlParameter("@CurrencyID", global::System.Data.SqlDbType.Int, 4, "CurrencyID"),
            new global::System.Data.SqlClient.SqlParameter("@PhoneNumber", global::System.Data.SqlDbType.NVarChar, 30, "PhoneNumber"),
            new global::System.Data.SqlClient.SqlParameter("@FaxNumber", global::System.Data.SqlDbType.NVarChar, 30, "FaxNumber"),
            new global::System.Data.SqlClient.SqlParameter("@Notes", global::System.Data.SqlDbType.NText, 1073741823, "Notes"),
            new global::System.Data.SqlClient.SqlParameter("@CustomText1", global::System.Data.SqlDbType.NVarChar, 30, "CustomText1"),
            new global::System.Data.SqlClient.SqlParameter("@CustomText2", global::System.Data.SqlDbType.NVarChar, 30, "CustomText2"),
            new global::System.Data.SqlClient.SqlParameter("@CustomText3", global::System.Data.SqlDbType.NVarChar, 30, "CustomText3"),
            new global::System.Data.SqlClient.SqlParameter("@CustomText4", global::System.Data.SqlDbType.NVarChar, 30, "CustomText4"),
            new global::System.Data.SqlClient.SqlParameter("@CustomText5", global::System.Data.SqlDbType.NVarChar, 30, "CustomText5"),
            new global::System.Data.SqlClient.SqlParameter("@CustomNumber1", global::System.Data.SqlDbType.Float, 8, "CustomNumber1"),
            new global::System.Data.SqlClient.SqlParameter("@CustomNumber2", global::System.Data.SqlDbType.Float, 8, "CustomNumber2"),
            new global::System.Data.SqlClient.SqlParameter("@CustomNumber3", global::System.Data.SqlDbType.Float, 8, "CustomNumber3"),
            new global::System.Data.SqlClient.SqlParameter("@CustomNumber4", global::System.Data.SqlDbType.Float, 8, "CustomNumber4"),
            new global::System.Data.SqlClient.SqlParameter("@CustomNumber5", global::System.Data.SqlDbType.Float, 8, "CustomNumber5"),
            new global::System.Data.SqlClient.SqlParameter("@CustomDate1", global::System.Data.SqlDbType.DateTime, 8, "CustomDate1"),
            new global::System.Data.SqlClient.SqlParameter("@CustomDate2", global::System.Data.SqlDbType.DateTime, 8, "CustomDate2"),
            new global::System.Data.SqlClient.SqlParameter("@CustomDate3", global::System.Data.SqlDbType.DateTime, 8, "CustomDate3"),
            new global::System.Data.SqlClient.SqlParameter("@CustomDate4", global::System.Data.SqlDbType.DateTime, 8, "CustomDate4"),
            new global::System.Data.SqlClient.SqlParameter("@CustomDate5", global::System.Data.SqlDbType.DateTime, 8, "CustomDate5"),
            new global::System.Data.SqlClient.SqlParameter("@Original_ID", global::System.Data.SqlDbType.Int, 4, global::System.Data.ParameterDirection.Input, false, 0, 0, "ID", global::System.Data.DataRowVersion.Original, null),
            new global::System.Data.SqlClient.SqlParameter("@Original_LastUpdated", global::System.Data.SqlDbType.DateTime, 8, global::System.Data.ParameterDirection.Input, false, 0, 0, "LastUpdated", global::System.Data.DataRowVersion.Original, null)});
            // 
            // sqlDelCmdDiscount
            // 
            this.sqlDelCmdDiscount.CommandText = "DELETE FROM POC_SupplierDiscount WHERE (ID = @Original_ID)";
            this.sqlDelCmdDiscount.Connection = this.sqlConnection1;
            this.sqlDelCmdDiscount.Parameters.AddRange(new global::System.Data.SqlClient.SqlParameter[] {
            new global::System.Data.SqlClient.SqlParameter("@Original_ID", global::System.Data.SqlDbType.Int, 4, global::System.Data.ParameterDirection.Input, false, 0, 0, "ID", global::System.Data.DataRowVersion.Original, null)});
            // 
            // sqlUiCmdDiscount
            // 
            this.sqlUiCmdDiscount.CommandText = resources.GetString("sqlUiCmdDiscount.CommandText");
            this.sqlUiCmdDiscount.Connection = this.sqlConnection1;
            this.sqlUiCmdDiscount.Parameters.AddRange(new global::System.Data.SqlClient.SqlParameter[] {
            new global::System.Data.SqlClient.SqlParameter("@SupplierID", global::System.Data.SqlDbType.Int, 4, "SupplierID"),
            new global::System.Data.SqlClient.SqlParameter("@EntryType", global::System.Data.SqlDbType.Int, 4, "EntryType"),
            new global::System.Data.SqlClient.SqlParameter("@EntryID", global::System.Data.SqlDbType.Int, 4, "EntryID"),
            new global::System.Data.SqlClient.SqlParameter("@StartingDate", global::System.Data.SqlDbType.DateTime, 8, "StartingDate"),
            new global::System.Data.SqlClient.SqlParameter("@EndingDate", global::System.Data.SqlDbType.DateTime, 8, "EndingDate"),
            new global::System.Data.SqlClient.SqlParameter("@UOMID", global::System.Data.SqlDbType.Int, 4, "UOMID"),
            new global::System.Data.SqlClient.SqlParameter("@MinQuantity", global::System.Data.SqlDbType.Float, 8, "MinQuantity"),
            new global::System.Data.SqlClient.SqlParameter("@Discount", global::System.Data.SqlDbType.Float, 8, "Discount")});
            // 
            // sqlUmCmdDiscount
            // 
            this.sqlUmCmdDiscount.CommandText = resources.GetString("sqlUmCmdDiscount.CommandText");
            this.sqlUmCmdDiscount.Connection = this.sqlConnection1;
            this.sqlUmCmdDiscount.Parameters.AddRange(new global::System.Data.SqlClient.SqlParameter[] {
            new global::System.Data.SqlClient.SqlParameter("@SupplierID", global::System.Data.SqlDbType.Int, 4, "SupplierID"),
            new global::System.Data.SqlClient.SqlParameter("@EntryType", global::System.Data.SqlDbType.Int, 4, "EntryType"),
            new global::System.Data.SqlClient.SqlParameter("@EntryID", global::System.Data.SqlDbType.Int, 4, "EntryID"),
            new global::System.Data.SqlClient.SqlParameter("@StartingDate", global::System.Data.SqlDbType.DateTime, 8, "StartingDate"),
            new global::System.Data.SqlClient.SqlParameter("@EndingDate", global::System.Data.SqlDbType.DateTime, 8, "EndingDate"),
            new global::System.Data.SqlClient.SqlParameter("@UOMID", global::System.Data.SqlDbType.Int, 4, "UOMID"),
            new global::System.Data.SqlClient.SqlParameter("@MinQuantity", global::System.Data.SqlDbType.Float, 8, "MinQuantity"),
            new global::System.Data.SqlClient.SqlParameter("@Discount", global::System.Data.SqlDbType.Float, 8, "Discount"),
            new global::System.Data.SqlClient.SqlParameter("@Original_ID", global::System.Data.SqlDbType.Int, 4, global::System.Data.ParameterDirection.Input, false, 0, 0, "ID", global::System.Data.DataRowVersion.Original, null)});
            // 
            // sqlSelCmdDiscount0
            // 
            this.sqlSelCmdDiscount0.CommandText = resources.GetString("sqlSelCmdDiscount0.CommandText");
            this.sqlSelCmdDiscount0.Connection = this.sqlConnection1;
            this.sqlSelCmdDiscount0.Parameters.AddRange(new global::System.Data.SqlClient.SqlParameter[] {
            new global::System.Data.SqlClient.SqlParameter("@ID", global::System.Data.SqlDbType.Int, 4, "SupplierID")});
            // 
            // sqlSelCmdDiscount1
            // 
            this.sqlSelCmdDiscount1.CommandText = resources.GetString("sqlSelCmdDiscount1.CommandText");
            this.sqlSelCmdDiscount1.Connection = this.sqlConnection1;
            this.sqlSelCmdDiscount1.Parameters.AddRange(new global::System.Data.SqlClient.SqlParameter[] {
            new global::System.Data.SqlClient.SqlParameter("@ID", global::System.Data.SqlDbType.Int, 4, "SupplierID")});
            // 
            // sqlSelCmdDiscount2
            // 
            this.sqlSelCmdDiscount2.CommandText = resources.GetString("sqlSelCmdDiscount2.CommandText");
            this.sqlSelCmdDiscount2.Connection = this.sqlConnection1;
            this.sqlSelCmdDiscount2.Parameters.AddRange(new global::System.Data.SqlClient.SqlParameter[] {
            new global::System.Data.SqlClient.SqlParameter("@ID", global::System.Data.SqlDbType.Int, 4, "SupplierID")});
            // 
            // sqlSelCmdDiscount5
            // 
            this.sqlSelCmdDiscount5.CommandText = resources.GetString("sqlSelCmdDiscount5.CommandText");
            this.sqlSelCmdDiscount5.Connection = this.sqlConnection1;
            this.sqlSelCmdDiscount5.Parameters.AddRange(new global::System.Data.SqlClient.SqlParameter[] {
            new global::System.Data.SqlClient.SqlParameter("@ID", global::System.Data.SqlDbType.Int, 4, "SupplierID")});
            // 
            // sqlSelCmdItemDiscount
            // 
            this.sqlSelCmdItemDiscount.CommandText = resources.GetString("sqlSelCmdItemDiscount.CommandText");
            this.sqlSelCmdItemDiscount.Connection = this.sqlConnSelSupplier;
            this.sqlSelCmdItemDiscount.Parameters.AddRange(new global::System.Data.SqlClient.SqlParameter[] {
            new global::System.Data.SqlClient.SqlParameter("@ItemID", global::System.Data.SqlDbType.Int, 4),
            new global::System.Data.SqlClient.SqlParameter("@SupplierID", global::System.Data.SqlDbType.Int, 4),
            new global::System.Data.SqlClient.SqlParameter("@WorkDate", global::System.Data.SqlDbType.DateTime, 8, "StartingDate")});
            // 
            // sqlDelCmdPSupplier
            // 
            this.sqlDelCmdPSupplier.CommandText = "DELETE FROM POA_Supplier WHERE (ID = @Original_ID)";
            this.sqlDelCmdPSupplier.Connection = this.sqlConnection1;
            this.sqlDelCmdPSupplier.Parameters.AddRange(new global::System.Data.SqlClient.SqlParameter[] {
            new global::System.Data.SqlClient.SqlParameter("@Original_ID", global::System.Data.SqlDbType.Int, 4, global::System.Data.ParameterDirection.Input, false, 0, 0, "ID", global::System.Data.DataRowVersion.Original, null)});
            // 
            // sqlUmCmdPSupplier
            // 
            this.sqlUmCmdPSupplier.CommandText = resources.GetString("sqlUmCmdPSupplier.CommandText");
            this.sqlUmCmdPSupplier.Connection = this.sqlConnection1;
            this.sqlUmCmdPSupplier.Parameters.AddRange(new global::System.Data.SqlClient.SqlParameter[] {
            new global::System.Data.SqlClient.SqlParameter("@ID", global::System.Data.SqlDbType.Int, 4, "ID"),
            new global::System.Data.SqlClient.SqlParameter("@ExtCode", global::System.Data.SqlDbType.NVarChar, 20, "ExtCode"),
            new global::System.Data.SqlClient.SqlParameter("@GroupID", global::System.Data.SqlDbType.Int, 4, "GroupID"),
            new global::System.Data.SqlClient.SqlParameter("@TaxGroupID", global::System.Data.SqlDbType.Int, 4, "TaxGroupID"),
            new global::System.Data.SqlClient.SqlParameter("@PurchaserID", global::System.Data.SqlDbType.Int, 4, "PurchaserID"),
            new global::System.Data.SqlClient.SqlParameter("@ShipViaID", global::System.Data.SqlDbType.Int, 4, "ShipViaID"),
            new global::System.Data.SqlClient.SqlParameter("@PayTermID", global::System.Data.SqlDbType.Int, 4, "PayTermID"),
            new global::System.Data.SqlClient.SqlParameter("@MinOrderValue", global::System.Data.SqlDbType.Money, 8, "MinOrderValue"),
            new global::System.Data.SqlClient.SqlParameter("@Inactive", global::System.Data.SqlDbType.Bit, 1, "Inactive"),
            new global::System.Data.SqlClient.SqlParameter("@Original_ID", global::System.Data.SqlDbType.Int, 4, global::System.Data.ParameterDirection.Input, false, 0, 0, "ID", global::System.Data.DataRowVersion.Original, null)});
            // 
            // sqlUiCmdPSupplier
            // 
            this.sqlUiCmdPSupplier.CommandText = resources.GetString("sqlUiCmdPSupplier.CommandText");
            this.sqlUiCmdPSupplier.Connection = this.sqlConnection1;
            this.sqlUiCmdPSupplier.Parameters.AddRange(new global::System.Data.SqlClient.SqlParameter[] {
            new global::System.Data.SqlClient.SqlParameter("@ID", global::System.Data.SqlDbType.Int, 4, "ID"),
            new global::System.Data.SqlClient.SqlParameter("@ExtCode", global::System.Data.SqlDbType.NVarChar, 20, "ExtCode"),
            new global::System.Data.SqlClient.SqlParameter("@GroupID", global::System.Data.SqlDbType.Int, 4, "GroupID"),
            new global::System.Data.SqlClient.SqlParameter("@TaxGroupID", global::System.Data.SqlDbType.Int, 4, "TaxGroupID"),
            new global::System.Data.SqlClient.SqlParameter("@PayTermID", global::System.Data.SqlDbType.Int, 4, "PayTermID"),
            new global::System.Data.SqlClient.SqlParameter("@MinOrderValue", global::System.Data.SqlDbType.Money, 8, "MinOrderValue"),
            new global::System.Data.SqlClient.SqlParameter("@Inactive", global::System.Data.SqlDbType.Bit, 1, "Inactive"),
            new global::System.Data.SqlClient.SqlParameter("@PurchaserID", global::System.Data.SqlDbType.Int, 4, "PurchaserID"),
            new global::System.Data.SqlClient.SqlParameter("@ShipViaID", global::System.Data.SqlDbType.Int, 4, "ShipViaID")});
            // 
            // sqlSelCmdPSupplier
            // 
            this.sqlSelCmdPSupplier.CommandText = resources.GetString("sqlSelCmdPSupplier.CommandText");
            this.sqlSelCmdPSupplier.Connection = this.sqlConnection1;
            this.sqlSelCmdPSupplier.Parameters.AddRange(new global::System.Data.SqlClient.SqlParameter[] {
            new global::System.Data.SqlClient.SqlParameter("@ID", global::System.Data.SqlDbType.Int, 4, "ID")});
            // 
            // sqlSelCmdOrderParam
            // 
            this.sqlSelCmdOrderParam.CommandText = "SELECT Supplier.ID, Supplier.CurrencyID, POA_Supplier.MinOrderValue FROM Supplie" +
                "r INNER JOIN POA_Supplier ON Supplier.ID = POA_Supplier.ID WHERE (Supplier.ID =" +
                " @ID)";
            this.sqlSelCmdOrderParam.Connection = this.sqlConnection1;
            this.sqlSelCmdOrderParam.Parameters.AddRange(new global::System.Data.SqlClient.SqlParameter[] {
            new global::System.Data.SqlClient.SqlParameter("@ID", global::System.Data.SqlDbType.Int, 4, "ID")});
            // 
            // sqlUiCmdSupplier
            // 
            this.sqlUiCmdSupplier.CommandText = resources.GetString("sqlUiCmdSupplier.CommandText");
            this.sqlUiCmdSupplier.Connection = this.sqlConnection1;
            this.sqlUiCmdSupplier.Parameters.AddRange(new global::System.Data.SqlClient.SqlParameter[] {
            new global::System.Data.SqlClient.SqlParameter("@Country", global::System.Data.SqlDbType.NVarChar, 20, "Country"),
            new global::System.Data.SqlClient.SqlParameter("@LastUpdated", global::System.Data.SqlDbType.DateTime, 8, "LastUpdated"),
            new global::System.Data.SqlClient.SqlParameter("@State", global::System.Data.SqlDbType.NVarChar, 20, "State"),
            new global::System.Data.SqlClient.SqlParameter("@SupplierName", global::System.Data.SqlDbType.NVarChar, 30, "SupplierName"),
            new global::System.Data.SqlClient.SqlParameter("@ContactName", global::System.Data.SqlDbType.NVarChar, 30, "ContactName"),
            new global::System.Data.SqlClient.SqlParameter("@Address1", global::System.Data.SqlDbType.NVarChar, 30, "Address1"),
            new global::System.Data.SqlClient.SqlParameter("@Address2", global::System.Data.SqlDbType.NVarChar, 30, "Address2"),
            new global::System.Data.SqlClient.SqlParameter("@City", global::System.Data.SqlDbType.NVarChar, 30, "City"),
            new global::System.Data.SqlClient.SqlParameter("@Zip", global::System.Data.SqlDbType.NVarChar, 20, "Zip"),
            new global::System.Data.SqlClient.SqlParameter("@EmailAddress", global::System.Data.SqlDbType.NVarChar, 255, "EmailAddress"),
            new global::System.Data.SqlClient.SqlParameter("@WebPageAddress", global::System.Data.SqlDbType.NVarChar, 255, "WebPageAddress"),
            new global::System.Data.SqlClient.SqlParameter("@Code", global::System.Data.SqlDbType.NVarChar, 17, "Code"),
            new global::System.Data.SqlClient.SqlParameter("@AccountNumber", global::System.Data.SqlDbType.NVarChar, 20, "AccountNumber"),
            new global::System.Data.SqlClient.SqlParameter("@TaxNumber", global::System.Data.SqlDbType.NVarChar, 20, "TaxNumber"),
            new global::System.Data.SqlClient.SqlParameter("@CurrencyID", global::System.Data.SqlDbType.Int, 4, "CurrencyID"),
            new global::System.Data.SqlClient.SqlParameter("@PhoneNumber", global::System.Data.SqlDbType.NVarChar, 30, "PhoneNumber"),
            new global::System.Data.SqlClient.SqlParameter("@FaxNumber", global::System.Data.SqlDbType.NVarChar, 30, "FaxNumber"),
            new global::System.Data.SqlClient.SqlParameter("@CustomText1", global::System.Data.SqlDbType.NVarChar, 30, "CustomText1"),
            new global::System.Data.SqlClient.SqlParameter("@CustomText2", global::System.Data.SqlDbType.NVarChar, 30, "CustomText2"),
            new global::System.Data.SqlClient.SqlParameter("@CustomText3", global::System.Data.SqlDbType.NVarChar, 30, "CustomText3"),
            new global::System.Data.SqlClient.SqlParameter("@CustomText4", global::System.Data.SqlDbType.NVarChar, 30, "CustomText4"),
            new global::System.Data.SqlClient.SqlParameter("@CustomText5", global::System.Data.SqlDbType.NVarChar, 30, "CustomText5"),
            new global::System.Data.SqlClient.SqlParameter("@Notes", global::System.Data.SqlDbType.NText, 1073741823, "Notes"),
            new global::System.Data.SqlClient.SqlParameter("@Terms", global::System.Data.SqlDbType.NVarChar, 50, "Terms"),
            new global::System.Data.SqlClient.SqlParameter("@CustomNumber1", global::System.Data.SqlDbType.Float, 8, "CustomNumber1"),
            new global::System.Data.SqlClient.SqlParameter("@CustomNumber2", global::System.Data.SqlDbType.Float, 8, "CustomNumber2"),
            new global::System.Data.SqlClient.SqlParameter("@CustomNumber3", global::System.Data.SqlDbType.Float, 8, "CustomNumber3"),
            new global::System.Data.SqlClient.SqlParameter("@CustomNumber4", global::System.Data.SqlDbType.Float, 8, "CustomNumber4"),
            new global::System.Data.SqlClient.SqlParameter("@CustomNumber5", global::System.Data.SqlDbType.Float, 8, "CustomNumber5"),
            new global::System.Data.SqlClient.SqlParameter("@CustomDate1", global::System.Data.SqlDbType.DateTime, 8, "CustomDate1"),
            new global::System.Data.SqlClient.SqlParameter("@CustomDate2", global::System.Data.SqlDbType.DateTime, 8, "CustomDate2"),
            new global::System.Data.SqlClient.SqlParameter("@CustomDate3", global::System.Data.SqlDbType.DateTime, 8, "CustomDate3"),
            new global::System.Data.SqlClient.SqlParameter("@CustomDate4", global::System.Data.SqlDbType.DateTime, 8, "CustomDate4"),
            new global::System.Data.SqlClient.SqlParameter("@CustomDate5", global::System.Data.SqlDbType.DateTime, 8, "CustomDate5")});
            // 
            // sqlDelCmdSupplier
            // 
            this.sqlDelCmdSupplier.CommandText = "DELETE FROM Supplier\r\nWHERE        (ID = @ID)";
            this.sqlDelCmdSupplier.Connection = this.sqlConnection1;
            this.sqlDelCmdSupplier.Parameters.AddRange(new global::System.Data.SqlClient.SqlParameter[] {
            new global::System.Data.SqlClient.SqlParameter("@ID", global::System.Data.SqlDbType.Int, 4, global::System.Data.ParameterDirection.Input, false, 0, 0, "ID", global::System.Data.DataRowVersion.Original, null)});
            // 
            // sqlDelCmdAllDiscounts
            // 
            this.sqlDelCmdAllDiscounts.CommandText = "DELETE FROM POC_SupplierDiscount\r\nWHERE        (SupplierID = @ID)";
            this.sqlDelCmdAllDiscounts.Connection = this.sqlConnection1;
            this.sqlDelCmdAllDiscounts.Parameters.AddRange(new global::System.Data.SqlClient.SqlParameter[] {
            new global::System.Data.SqlClient.SqlParameter("@ID", global::System.Data.SqlDbType.Int, 4, global::System.Data.ParameterDirection.Input, false, 0, 0, "SupplierID", global::System.Data.DataRowVersion.Original, null)});
            // 
            // sqlConnSelSupplier
            // 
            this.sqlConnSelSupplier.ConnectionString = "Data Source=.;Initial Catalog=SampleStore;Integrated Security=True";
            this.sqlConnSelSupplier.FireInfoMessageEventOnUserErrors = false;

        }

        private void InitUpdateComm()
        {
            this.sqlUmCmdSupplier.Parameters["@LastUpdated"].SourceColumn = null;
            this.sqlUiCmdSupplier.Parameters["@LastUpdated"].SourceColumn = null;
        }


        public void Load(DataSet ds, int ID, int mode, System.Data.SqlClient.SqlConnection cn)
        {

            this.sqlSelCmdSupplier.Parameters["@ID"].Value = ID;
            this.sqlSelCmdSupplier.Connection = cn;

            this.sqlSelCmdPSupplier.Parameters["@ID"].Value = ID;
            this.sqlSelCmdPSupplier.Connection = cn;

            this.sqlSelCmdDiscount0.Parameters["@ID"].Value = ID;
            this.sqlSelCmdDiscount0.Connection = cn;
            this.sqlSelCmdDiscount1.Parameters["@ID"].Value = ID;
            this.sqlSelCmdDiscount1.Connection = cn;
            this.sqlSelCmdDiscount2.Parameters["@ID"].Value = ID;
            this.sqlSelCmdDiscount2.Connection = cn;
            this.sqlSelCmdDiscount5.Parameters["@ID"].Value = ID;
            this.sqlSelCmdDiscount5.Connection = cn;

            using (SqlDataAdapter da = new SqlDataAdapter())
            {
                da.MissingSchemaAction = MissingSchemaAction.Ignore;
                da.SelectCommand = this.sqlSelCmdSupplier;
                da.Fill(ds, "Supplier");

                da.SelectCommand = this.sqlSelCmdPSupplier;
                da.Fill(ds, "PSupplier");
                if (mode != 0)
                {
                    da.SelectCommand = this.sqlSelCmdDiscount0;
                    da.Fill(ds, "SupplierDiscount");
                    da.SelectCommand = this.sqlSelCmdDiscount1;
                    da.Fill(ds, "SupplierDiscount");
                    da.SelectCommand = this.sqlSelCmdDiscount2;
                    da.Fill(ds, "SupplierDiscount");
                    da.SelectCommand = this.sqlSelCmdDiscount5;
                    da.Fill(ds, "SupplierDiscount");

                }
            }
        }
        public void Update(DataSet ds, int mode, SqlConnection cn, SqlTransaction tr)
        {
            DateTime dt = DateTime.Now;
            this.sqlUmCmdSupplier.Parameters["@LastUpdated"].Value = dt;
            this.sqlUiCmdSupplier.Parameters["@LastUpdated"].Value = dt;
            this.sqlUmCmdSupplier.Connection = cn;
            this.sqlUmCmdSupplier.Transaction = tr;
            this.sqlUiCmdSupplier.Connection = cn;
            this.sqlUiCmdSupplier.Transaction = tr;
            this.sqlUmCmdPSupplier.Connection = cn;
            this.sqlUmCmdPSupplier.Transaction = tr;
            this.sqlUiCmdPSupplier.Connection = cn;
            this.sqlUiCmdPSupplier.Transaction = tr;
            this.sqlDelCmdPSupplier.Connection = cn;
            this.sqlDelCmdPSupplier.Transaction = tr;
            this.sqlUmCmdDiscount.Connection = cn;
            this.sqlUmCmdDiscount.Transaction = tr;
            this.sqlUiCmdDiscount.Connection = cn;
            this.sqlUiCmdDiscount.Transaction = tr;
            this.sqlDelCmdDiscount.Connection = cn;
            this.sqlDelCmdDiscount.Transaction = tr;
            using (SqlDataAdapter da = new SqlDataAdapter())
            {
                da.UpdateCommand = this.sqlUmCmdSupplier;
                da.InsertCommand = this.sqlUiCmdSupplier;
                da.Update(ds.Tables["Supplier"]);

                if (mode == 0)
                {
                    da.UpdateCommand = this.sqlUmCmdPSupplier;
                    da.InsertCommand = this.sqlUiCmdPSupplier;
                    da.DeleteCommand = this.sqlDelCmdPSupplier;
                    da.Update(ds.Tables["PSupplier"]);
                }
                else
                {
                    da.UpdateCommand = this.sqlUmCmdDiscount;
                    da.InsertCommand = this.sqlUiCmdDiscount;
                    da.DeleteCommand = this.sqlDelCmdDiscount;
                    da.Update(ds.Tables["SupplierDiscount"]);
                }

            }
        }


        public void InsertSupplierDiscount(string cnstring, int SupplierID, int EntryType, int EntryID, DateTime StartingDate, DateTime EndingDate, int UOMID, double MinQuantity, double Discount)
        {
            using SqlConnection cn = new SqlConnection(cnstring);
            cn.Open();
            this.sqlUiCmdDiscount.Connection = cn;
            this.sqlUiCmdDiscount.Parameters["@SupplierID"].Value = SupplierID;
            this.sqlUiCmdDiscount.Parameters["@EntryType"].Value = EntryType;
            this.sqlUiCmdDiscount.Parameters["@EntryID"].Value = EntryID;
            this.sqlUiCmdDiscount.Parameters["@StartingDate"].Value = StartingDate;
            this.sqlUiCmdDiscount.Parameters["@EndingDate"].Value = EndingDate;
            this.sqlUiCmdDiscount.Parameters["@UOMID"].Value = UOMID;
            this.sqlUiCmdDiscount.Parameters["@MinQuantity"].Value = MinQuantity;
            this.sqlUiCmdDiscount.Parameters["@Discount"].Value = Discount;
            this.sqlUiCmdDiscount.ExecuteNonQuery();
            cn.Close();
            cn.Dispose();


        }
        public DataSet GetDiscounts(int ID, int itemID, DateTime workDate, SqlConnection cn)
        {

            this.sqlSelCmdItemDiscount.Parameters["@SupplierID"].Value = ID;
            this.sqlSelCmdItemDiscount.Parameters["@ItemID"].Value = itemID;
            this.sqlSelCmdItemDiscount.Parameters["@WorkDate"].Value = workDate;
            this.sqlSelCmdItemDiscount.Connection = cn;

            DataSet ds = new DataSet();
            using (SqlDataAdapter da = new SqlDataAdapter())
            {
                da.SelectCommand = this.sqlSelCmdItemDiscount;
                da.Fill(ds);
            }
            return ds;
        }
        public DataSet GetOrderParam(int ID, SqlConnection cn)
        {
            this.sqlSelCmdOrderParam.Parameters["@ID"].Value = ID;
            this.sqlSelCmdOrderParam.Connection = cn;

            DataSet ds = new DataSet();
            using (SqlDataAdapter da = new SqlDataAdapter())
            {
                da.SelectCommand = this.sqlSelCmdOrderParam;
                da.Fill(ds);
            }
            return ds;
        }
        public void Delete(int ID, SqlConnection cn, SqlTransaction tr)
        {
            this.sqlDelCmdAllDiscounts.Parameters["@ID"].Value = ID;
            this.sqlDelCmdAllDiscounts.Connection = cn;
            this.sqlDelCmdAllDiscounts.Transaction = tr;
            this.sqlDelCmdAllDiscounts.ExecuteNonQuery();

            this.sqlDelCmdSupplier.Parameters["@ID"].Value = ID;
            this.sqlDelCmdSupplier.Connection = cn;
            this.sqlDelCmdSupplier.Transaction = tr;
            this.sqlDelCmdSupplier.ExecuteNonQuery();


        }


        public DataSet GetSupplierByReorderNum(SqlConnection con, string ReorderNumber)
        {
            DataSet supplierByReorderNumberDs = null;
            SqlDataAdapter supplierByReorderNumberDa = null;
            sqlSelCmdSupplierByReorderNum = new SqlCommand();

            // set the connection and command text
            this.sqlSelCmdSupplierByReorderNum.Connection = con;
            this.sqlSelCmdSupplierByReorderNum.CommandText = "SELECT Supplier.Code, SupplierList.ReorderNumber FROM Supplier INNER JOIN SupplierList ON  Supplier.ID = SupplierList.SupplierID WHERE(SupplierList.ReorderNumber LIKE @RONUM)";
            this.sqlSelCmdSupplierByReorderNum.Parameters.AddWithValue("@RONUM", string.Format("%{0}%", ReorderNumber));

            // create new data set
            supplierByReorderNumberDs = new DataSet();

            // initialize the data adapter with the associated command
            supplierByReorderNumberDa = new SqlDataAdapter(sqlSelCmdSupplierByReorderNum);

            // fill the data set
            supplierByReorderNumberDa.Fill(supplierByReorderNumberDs);

            //return the filled data set
            return supplierByReorderNumberDs;
        }
    }
}
