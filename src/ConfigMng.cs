/*
 * Loads and saves the settings of one application id, converting between a keyed configuration
 * dataset and a ConfigApp object. Each setting group lives under a numeric key as a packed string:
 * single-character flags, colon-separated numbers, or '!'-separated paths. ReadConfig unpacks
 * these and leaves any missing or out-of-range field at the ConfigApp default. It also sets one
 * flag by checking whether a table exists. WriteConfig packs the same fields back in the order
 * ReadConfig expects and commits them through the caller's transaction.
 */
using System;
using MELDADEX.POP.Common;
using MELDADEX.RMSPOP.Common;
using MELDADEX.RMSPOP.DB;
using MELDADEX.APP.Core.Shared;
using MELDADEX.APP.Core.Shared.Contracts;
namespace MELDADEX.POP.DB
{
    public class ConfigMng
    {
        /// <summary>
        /// Its connection string is used in ReadConfig to test for a table.
        /// </summary>
        private SessionApp Session;
        /// <summary>
        /// Bound to the application id at construction. Both ReadConfig and WriteConfig start from
        /// its Read, and WriteConfig ends with its Update.
        /// </summary>
        private DbConfig DbConfig;

        /// <summary>
        /// Separator for the numeric multi-field values under SortEntriesPlaceOrderSendMail and
        /// MatrixSize. Document paths use '!' instead.
        /// </summary>
        private const string splitString = ":";

        /// <summary>
        /// Keys that pick each setting group in the dataset. Changing a value would make stored
        /// settings be read and written under a different group.
        /// </summary>
        private const int ItemChildReorderKitReorderCheckMPQ = 1001;
        private const int MatrixSize = 1002;
        private const int InvoiceCheckTotal = 1003;
        private const int SortEntriesPlaceOrderSendMail = 1004;
        private const int DocumentPaths = 1005;// Paths of purchase order, transfer in and out, invoice and credit note
        private const int InputModeCheckPurchaseFields = 1006;
        private const int PriceMode = 1007;      

        public ConfigMng(SessionApp session, int appid)
        {
            this.Session = session;
            DbConfig = new DbConfig(session, appid);
        }

        public ConfigApp ReadConfig()
        {
            ConfigApp config = new ConfigApp();
            dsConfig myds = DbConfig.Read();

            // Stored as a string of '0'/'1' characters, one per flag. For example, "101" turns on
            // ItemChildReorder and ItemCheckMPQ. A shorter string leaves the later flags at their
            // default, and only true is ever assigned here.
            string value = myds.GetText(ItemChildReorderKitReorderCheckMPQ, string.Empty);
            bool check;
            //field1: ItemChildReorder
            check = value.Length > 0 && value[0] == '1';
            if (check) config.ItemChildReorder = true;
            //field2: ItemKitReorder
            check = value.Length > 1 && value[1] == '1';
            if (check) config.ItemKitReorder = true;
            //field3: ItemCheckMPQ
            check = value.Length > 2 && value[2] == '1';
            if (check) config.ItemCheckMPQ = true;

            value = myds.GetText(SortEntriesPlaceOrderSendMail, string.Empty);

            if (value.Length > 0)
            {
                // Fields are positional: "1:3:0" gives PlaceOrderOnRelease true, SortEntries 3 and
                // Ascending true, and leaves the rest untouched. Fields past index 10 fall through
                // the switch and are ignored.
                string[] items = value.Split(splitString.ToCharArray());
                int i;

                for (int k = 0; k < items.Length; k++)
                {
                    i = Convertor.TextToNumber(items[k]);

                    switch (k)
                    {
                        case 0: // PlaceOrderOnRelease
                            config.PlaceOrderOnRelease = (i == 1);
                            break;
                        case 1: //SortEntries
                            config.SortEntries = i;
                            break;
                        case 2: //Ascending       
                            // Inverted to match WriteConfig, which stores 0 when Ascending is
                            // true, so a stored 1 means descending.
                            config.Ascending = (i != 1);
                            break;
                        case 3: //BlockShippingTO    
                            config.BlockShippingTO = (i == 1);
                            break;

                        case 4: //DisableOrderNumberEditing
                            config.DisableOrderNumberEditing = (i == 1);
                            break;

                        case 5: //BlockPurchaseOrder
                            config.BlockPurchaseOrder = (i == 1);
                            break;
                        case 6: //IsEnableAdvPOP     
                            config.IsEnableAdvPOP = (i == 1);
                            break;
                        case 7: //HideCostInformationOnPO     
                            config.HideCostInformationOnPO = (i == 1);
                            break;
                        case 8://HideCostInformationOnTI     
                            config.HideCostInformationOnTI = (i == 1);
                            break;
                        case 9://HideCostInformationOnTO     
                            config.HideCostInformationOnTO = (i == 1);
                            break;
                        case 10://DoNotAllowChangePOWhenShipped     
                            config.DoNotAllowChangePOWhenShipped = (i == 1);
                            break;
                    }
                }
            }

            // Paths are read with GetData rather than GetText and split on '!', so an empty
            // segment becomes an empty path. Only the first five segments are used.
            value = myds.GetData(DocumentPaths, string.Empty);
            if (!string.IsNullOrEmpty(value))
            {
                string[] items = value.Split("!".ToCharArray());
                for (int k = 0; k < items.Length; k++)
                {
                    switch (k)
                    {
                        case 0: //PathPurchaseOrder
                            config.PathPurchaseOrder = items[k];
                            break;
                        case 1: //PathTransferIn
                            config.PathTransferIn = items[k];
                            break;
                        case 2: //PathTransferOut
                            config.PathTransferOut = items[k];
                            break;
                        case 3: //PathInvoice
                            config.PathInvoice = items[k];
                            break;
                        case 4: //PathCreditNote
                            config.PathCreditNote = items[k];
                            break;
                    }
                }
            }

            value = myds.GetText(InvoiceCheckTotal, string.Empty);
            check = value.Length > 0 && value[0] == '1';
            if (check) config.InvoiceCheckTotal = true;

            // Each matrix value is assigned only inside its allowed range. For example, "20:1:3:1"
            // keeps the default column count, because 20 exceeds 16, but sets MatixLayout2 to 1,
            // MatixLayout3 to 3 and HideMatrixHeader to true.
            value = myds.GetText(MatrixSize, string.Empty);
            if (value.Length > 0)
            {
                string[] items = value.Split(splitString.ToCharArray());
                int i;
                for (int k = 0; k < items.Length; k++)
                {
                    i = Convertor.TextToNumber(items[k]);
                    switch (k)
                    {
                        case 0://MatixLayoutCol    
                            if (i >= 2 && i <= 16)
                                config.MatixLayoutCol = i;

                            break;
                        case 1://MatixLayout2
                            if (i >= 0 && i <= 1)
                                config.MatixLayout2 = i;

                            break;
                        case 2://MatixLayout3
                            if (i >= 0 && i <= 6)
                                config.MatixLayout3 = i;
                            break;

                        case 3: // HideMatrixHeader
                            config.HideMatrixHeader = (i == 1);
                            break;
                    }



                }
            }
            // Computed from whether the ICW_Dimension table exists on the session's database, not
            // from stored settings, and WriteConfig never saves it. The full namespace is required
            // because plain DataAccess resolves to the class of that name in this namespace.
            config.AdvancedMatrix = MELDADEX.RMSPOP.DB.DataAccess.TableExists(Session.ConnectionString, "ICW_Dimension");
            return config;
        }
        /// <summary>
        /// Reads the current dataset first so that keys not set here keep their stored values. It
        /// then fills each group in the positional order ReadConfig parses and commits through
        /// tran, which the caller supplies.
        /// </summary>
        public void WriteConfig(ConfigApp rConfig, System.Data.SqlClient.SqlTransaction tran)
        {
            string value;
            dsConfig myds = DbConfig.Read();
            // The flag, sort and matrix groups are written only for SQL Server stores. For any
            // other store type, only the document paths change.
            if (ApplicationSession.Configuration.StoreType == StoreDatabaseType.SqlServer)
            {
                value = string.Format("{0}{1}{2}", rConfig.ItemChildReorder ? "1" : "0", rConfig.ItemKitReorder ? "1" : "0", rConfig.ItemCheckMPQ ? "1" : "0");
                myds.SetText(ItemChildReorderKitReorderCheckMPQ, value);


                // Convert.ToInt16 on a bool gives 1 or 0, the same encoding as the "1"/"0" choices
                // beside it, so ReadConfig's (i == 1) tests read it back correctly.
                value = string.Format("{0}:{1}:{2}:{3}:{4}:{5}:{6}:{7}:{8}:{9}:{10}", rConfig.PlaceOrderOnRelease ? "1" : "0", rConfig.SortEntries, rConfig.Ascending ? "0" : "1", rConfig.BlockShippingTO ? "1" : "0", rConfig.DisableOrderNumberEditing ? "1" : "0", rConfig.BlockPurchaseOrder ? "1" : "0", rConfig.IsEnableAdvPOP ? "1" : "0", Convert.ToInt16(rConfig.HideCostInformationOnPO), Convert.ToInt16(rConfig.HideCostInformationOnTI), Convert.ToInt16(rConfig.HideCostInformationOnTO), Convert.ToInt16(rConfig.DoNotAllowChangePOWhenShipped));
                myds.SetText(SortEntriesPlaceOrderSendMail, value);

                value = string.Format("{0}", rConfig.InvoiceCheckTotal ? "1" : "0");
                myds.SetText(InvoiceCheckTotal, value);

                value = string.Format("{0}:{1}:{2}:{3}", rConfig.MatixLayoutCol, rConfig.MatixLayout2, rConfig.MatixLayout3, rConfig.HideMatrixHeader ? "1" : "0");
                myds.SetText(MatrixSize, value);
            }
            // Written for every store type. A path that itself contains '!' would split into extra
            // segments on read and shift the later paths.
            value = string.Format("{0}!{1}!{2}!{3}!{4}", rConfig.PathPurchaseOrder, rConfig.PathTransferIn, rConfig.PathTransferOut, rConfig.PathInvoice, rConfig.PathCreditNote);

            myds.SetData(DocumentPaths, value);

            DbConfig.Update(myds, tran);
        }
    }
}
