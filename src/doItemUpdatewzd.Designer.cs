using System.ComponentModel;
using System.Data.SqlClient;
using System.Data.OleDb;

namespace MELDADEX.POP.DB
{
    using Common = MELDADEX.POP.Common;
    using SPOPCommon = MELDADEX.RMSPOP.Common;
    using SPOPDB = MELDADEX.RMSPOP.DB;
    using CoreShared = MELDADEX.APP.Core.Shared;
    using FormsLib = MELDADEX.APP.Forms;	

    public partial class doItemUpdatewzd : System.ComponentModel.Component
    {
        #region Public Properties
        public string strdoUpdateItemWzdQuery
        {
            get => itemQueryText;
            set => itemQueryText = value;
        }
        public int FilterType
        {
            get => filterType;
            set => filterType = value;
        }
        #endregion
        
        private IContainer components = null;
        private string itemQueryText;
        private int filterType;
        private SqlConnection sqlConn;
        private SqlConnection pop_SqlConnection;
        private SqlCommand sqlSelCmdItem;
        private SqlCommand sqlcmdItemSelByQuickScan;
        private SqlCommand sqlcmdItemsSelByImportedFile;
        private SqlCommand sqlcmdSelectAdvAttribLayout;
        private SqlCommand sqlcmdUpdateAdvAttribLayout;
        private SqlCommand sqlcmdInsertAdvAttribLayout;
        private SqlCommand sqlcmdSelDistinctSubDescription1;
        private SqlCommand sqlcmdSelDistinctSubDescription2;
        private SqlCommand sqlcmdSelDistinctSubDescription3;
        private SqlCommand sqlcmdUpdateItem;
        private SqlCommand sqlcmdUpdateSupplierList;
        private SqlCommand sqlcmdInsertFilter;
        private SqlCommand sqlcmdFilterSelByID;
        private SqlCommand sqlcmdSelAllFilter;
        private SqlCommand sqlcmdDelFilterByID;
        private SqlCommand sqlcmdInsertInventoryTransferLog;
        private SqlCommand sqlcmdUpdateItemTask110;
        #region Component Designer generated code
        public doItemUpdatewzd()
        {
            InitializeComponent();
        }

        public doItemUpdatewzd(IContainer container)
        {
            container.Add(this);
            InitializeComponent();
        }
        #endregion
    }

}
