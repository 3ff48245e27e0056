/*
 * Reads the default collation name of the SQL Server instance behind a caller-supplied connection.
 */
using System.ComponentModel;
using System.Data.SqlClient;

namespace MELDADEX.POP.DB
{
    public class doChangeCollation : Component
    {
        private SqlConnection connection1;
        private SqlCommand cmdSelectCollation;
        private System.ComponentModel.IContainer components = null;

        public doChangeCollation()
        {
            InitializeComponent();
        }
        public doChangeCollation(System.ComponentModel.IContainer container)
        {
            ///
            /// Required for Windows.Forms Class Composition Designer support
            ///

            container.Add(this);
            InitializeComponent();
        }


        /// <summary>
        /// The connection passed in must already be open; it replaces the designer connection on
        /// the command.
        /// </summary>
        public string ServerCollation(SqlConnection connection)
        {
            cmdSelectCollation.Connection = connection;
            // Convert.ToString turns a null or DBNull result into an empty string, so callers
            // always get text rather than null.
            return System.Convert.ToString(cmdSelectCollation.ExecuteScalar());
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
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
            this.connection1 = new System.Data.SqlClient.SqlConnection();
            this.cmdSelectCollation = new System.Data.SqlClient.SqlCommand();
            // 
            // connection1
            // 
            this.connection1.ConnectionString = "Data Source=sqlhost1.example\\SQLINSTANCE;Initial Catalog=Shift4rms;Integrated Security=Tru" +
    "e";
            this.connection1.FireInfoMessageEventOnUserErrors = false;
            // 
            // cmdSelectCollation
            // 
            this.cmdSelectCollation.CommandText = "SELECT SERVERPROPERTY('Collation')";
            this.cmdSelectCollation.Connection = this.connection1;

        }
        #endregion
    }
}
