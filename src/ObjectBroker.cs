/*
 * Hands out one shared instance of each data-object and command-configuration class through a
 * read-only property. Each property creates its instance on first read, stores it in a matching
 * private field and returns that same instance on every later read of that broker. No property has
 * a setter, so once created an instance stays for the broker's lifetime. The internal constructor
 * means only code in the same assembly can create a broker.
 */
using System.Data.SqlClient;
using MELDADEX.RMSPOP.DB;

namespace MELDADEX.POP.DB
{
    public class ObjectBroker
    {
        /// <summary>
        /// Internal, so callers outside this assembly cannot create a broker and must obtain one
        /// from code inside the assembly.
        /// </summary>
        internal ObjectBroker() { }

        #region --- Properties ---
        /// <summary>
        /// Every property below follows this pattern: return the cached field if it is set,
        /// otherwise create the object, cache it and return it. A new property needs its own
        /// backing field in the Private Fields region.
        /// </summary>
        public CommandBBConfig CommandBBConfig
        {
            get
            {
                // Only a null field triggers creation, so the constructor runs at most once per
                // broker in single-threaded use. Two reads return the same object.
                if (_CommandBBConfig != null) return _CommandBBConfig;
                _CommandBBConfig = new CommandBBConfig();
                return _CommandBBConfig;
            }
        }
        public CommandSNConfig CommandSNConfig
        {
            get
            {
                if (_CommandSNConfig != null) return _CommandSNConfig;
                _CommandSNConfig = new CommandSNConfig();
                return _CommandSNConfig;
            }
        }
        /// <summary>
        /// Type names here come from the referenced assemblies. Each property builds its object
        /// with the parameterless constructor, so no container is attached.
        /// </summary>
        public doOrder Order
        {
            get
            {
                if (_Order != null) return _Order;
                _Order = new doOrder();
                return _Order;
            }
        }
        public doInvoice Invoice
        {
            get
            {
                if (_Invoice != null) return _Invoice;
                _Invoice = new doInvoice();
                return _Invoice;
            }
        }
        public doReceipt Receipt
        {
            get
            {
                if (_Receipt != null) return _Receipt;
                _Receipt = new doReceipt();
                return _Receipt;
            }
        }
        public doItem Item
        {
            get
            {
                if (_Item != null) return _Item;
                _Item = new doItem();
                return _Item;
            }
        }
        public doSupplier Supplier
        {
            get
            {
                if (_Supplier != null) return _Supplier;
                _Supplier = new doSupplier();
                return _Supplier;
            }
        }
        public doCharge Charge
        {
            get
            {
                if (_Charge != null) return _Charge;
                _Charge = new doCharge();
                return _Charge;
            }
        }
        public doPurchaser Purchaser
        {
            get
            {
                if (_Purchaser != null) return _Purchaser;
                _Purchaser = new doPurchaser();
                return _Purchaser;
            }
        }
        public doPayTerm PayTerm
        {
            get
            {
                if (_PayTerm != null) return _PayTerm;
                _PayTerm = new doPayTerm();
                return _PayTerm;
            }
        }
        public doShipVia ShipVia
        {
            get
            {
                if (_ShipVia != null) return _ShipVia;
                _ShipVia = new doShipVia();
                return _ShipVia;
            }
        }
        public doRmsInventory RmsInventory
        {
            get 
            {
                if (_RmsInventory != null) return _RmsInventory;
                _RmsInventory = new doRmsInventory();
                return _RmsInventory;
            }
        }
        public doRmsOrder RmsOrder
        {
            get
            {
                if (_RmsOrder != null) return _RmsOrder;
                _RmsOrder = new doRmsOrder();
                return _RmsOrder;
            }
        }
        public doReqWksh ReqWksh
        {
            get
            {
                if (_ReqWksh != null) return _ReqWksh;
                _ReqWksh = new doReqWksh();
                return _ReqWksh;
            }
        }
        public doItemUpdatewzd ItemUpdatewzd
        {
            get {
                if (_ItemUpdatewzd != null) return _ItemUpdatewzd;
                _ItemUpdatewzd = new doItemUpdatewzd();
                return _ItemUpdatewzd;
            }
        }
        /// <summary>
        /// The property takes the same name as its type, like CommandBBConfig and CommandSNConfig
        /// above.
        /// </summary>
        public CommandPOToInvoiceConfig CommandPOToInvoiceConfig
        {
            get {
                if (_CommandPOToInvoiceConfig != null) return _CommandPOToInvoiceConfig;
                _CommandPOToInvoiceConfig = new CommandPOToInvoiceConfig();
                return _CommandPOToInvoiceConfig;
            }
        }

        public doBatch Batch
		{
			get
			{
                if (_Batch != null) return _Batch;
                _Batch = new doBatch();
                return _Batch;
			}
		}
        /// <summary>
        /// Unlike the other configuration properties, this one drops the "Command" prefix from its
        /// type name. Callers use UnidoseConfig while the field is _UnidoseConfig.
        /// </summary>
        public CommandUnidoseConfig UnidoseConfig
        {
            get
            {
                if (_UnidoseConfig != null) return _UnidoseConfig;
                _UnidoseConfig = new CommandUnidoseConfig();
                return _UnidoseConfig;
            }
        }
        /// <summary>
        /// The cached doTransactionOperations is shared by every caller of this broker. Its
        /// commands get a new connection on each call and SetNextTransNumber replaces its command
        /// object each time.
        /// </summary>
        public doTransactionOperations TransactionOperation
        {
            get
            {
                if (_TransactionOperation != null) return _TransactionOperation;
                _TransactionOperation = new doTransactionOperations();
                return _TransactionOperation;
            }
        }

        public doDeleteTransactions DeleteTransaction
        {
            get
            {
                if (_DeleteTransaction != null) return _DeleteTransaction;
                _DeleteTransaction = new doDeleteTransactions();
                return _DeleteTransaction;
            }
        }

        public doDeleteAuditLog DeleteAuditLog
        {
            get
            {
                if (_DeleteAuditLog != null) return _DeleteAuditLog;
                _DeleteAuditLog = new doDeleteAuditLog();
                return _DeleteAuditLog;
            }
        }

        public doBackupDatabase BackupDatabase
        {
            get
            {
                if (_BackupDatabase != null) return _BackupDatabase;
                _BackupDatabase = new doBackupDatabase();
                return _BackupDatabase;
            }
        }

        /// <summary>
        /// The property is spelled ReIndex while its field is _Reindex and its type is doReindex.
        /// </summary>
        public doReindex ReIndex
        {
            get
            {
                if (_Reindex != null) return _Reindex;
                _Reindex = new doReindex();
                return _Reindex;
            }
        }
        #endregion

        #region --- Private Fields ---
        /// <summary>
        /// Each field is null until its property is first read. Nothing in this class ever resets a
        /// field.
        /// </summary>
        private CommandBBConfig _CommandBBConfig;
        private CommandSNConfig _CommandSNConfig;
        private doOrder _Order;
        private doInvoice _Invoice;
        private doReceipt _Receipt;
        private doItem _Item;
        private doSupplier _Supplier;
        private doCharge _Charge;
        private doPurchaser _Purchaser;
        private doPayTerm _PayTerm;
        private doShipVia _ShipVia;
        private doRmsInventory _RmsInventory;
        private doRmsOrder _RmsOrder;
        private doReqWksh _ReqWksh;
        private doItemUpdatewzd _ItemUpdatewzd;
        private CommandPOToInvoiceConfig _CommandPOToInvoiceConfig;
        private doBatch _Batch;
        private CommandUnidoseConfig _UnidoseConfig;
        private doTransactionOperations _TransactionOperation;
        private doDeleteTransactions _DeleteTransaction;
        private doDeleteAuditLog _DeleteAuditLog;
        private doBackupDatabase _BackupDatabase;
        private doReindex _Reindex;
        #endregion
    }
}
