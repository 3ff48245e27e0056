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
            get => dd;
            set => dd = value;
        }
        public int FilterType
        {
            get => dh;
            set => dh = value;
        }
        #endregion
        
        private IContainer di = null;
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
