-- POP.sql
-- The purchase-order add-on's own tables and views, created in the store's database after the
-- store's tables (stubs/SqlServer/StoreDatabase.sql), as the add-on's installer would. Only the
-- columns the add-on's code (src/) uses are here. Tables whose ID the caller gives (it is the ID of
-- a store row, or of an exported document) have a plain ID key; the others let the database give
-- IDs. Numeric columns default to 0 (the code's "none" value for IDs, flags and quantities).

-- Numbered configuration entries of each application: DbConfig (ConfigMng)
CREATE TABLE [dbo].[POP_Configuration] (
    AppID int NOT NULL,
    EntryID int NOT NULL,
    [Text] nvarchar(255) NULL,
    [Data] ntext NULL,
    PRIMARY KEY (AppID, EntryID)
)
GO

-- Purchasing data of a store item (ID is the Item's ID): DbRecord, DbGateway, doItem, doInvtWksh,
-- doRmsInventory
CREATE TABLE [dbo].[POA_Item] (
    ID int NOT NULL PRIMARY KEY,
    ExtCode nvarchar(20) NULL,
    TaxGroupID int NULL DEFAULT (0),
    ChildReorder int NULL DEFAULT (0),
    UnitOfMeasure int NULL DEFAULT (0),
    PurchaseUOM int NULL DEFAULT (0),
    PurchUOMID1 int NULL DEFAULT (0),
    PurchUOMID2 int NULL DEFAULT (0),
    PurchUOMID3 int NULL DEFAULT (0),
    PurchQtyUOM1 float NULL DEFAULT (0),
    PurchQtyUOM2 float NULL DEFAULT (0),
    PurchQtyUOM3 float NULL DEFAULT (0),
    LineNumber int NULL DEFAULT (0),
    LastUpdated datetime NOT NULL DEFAULT (getdate())
)
GO

-- Purchasing data of a store supplier (ID is the Supplier's ID): DbRecord, DbGateway, doSupplier,
-- doSupplierWksh
CREATE TABLE [dbo].[POA_Supplier] (
    ID int NOT NULL PRIMARY KEY,
    ExtCode nvarchar(20) NULL,
    GroupID int NULL DEFAULT (0),
    TaxGroupID int NULL DEFAULT (0),
    PurchaserID int NULL DEFAULT (0),
    ShipViaID int NULL DEFAULT (0),
    PayTermID int NULL DEFAULT (0),
    MinOrderValue money NULL DEFAULT (0),
    Inactive bit NULL DEFAULT (0)
)
GO

-- Purchasing look-up tables: doCharge, doPurchaser, doPayTerm, doShipVia, doBaseUom, DbRecord,
-- DbGateway (UOM list), TableListMgtApp, doInvoiceWksh
CREATE TABLE [dbo].[POA_Charge] (
    ID int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    DBTimeStamp timestamp,
    Code nvarchar(25) NULL DEFAULT (''),
    ExtCode nvarchar(20) NULL,
    Description nvarchar(30) NULL DEFAULT (''),
    ExtendedDescription nvarchar(255) NULL,
    TaxGroupID int NULL DEFAULT (0),
    Priority int NULL DEFAULT (0),
    Assignment int NULL DEFAULT (0),
    Inactive bit NULL DEFAULT (0),
    LastUpdated datetime NOT NULL DEFAULT (getdate())
)
GO

CREATE TABLE [dbo].[POA_Purchaser] (
    ID int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    Code nvarchar(20) NULL DEFAULT (''),
    Name nvarchar(50) NULL DEFAULT (''),
    Telephone nvarchar(30) NULL,
    EmailAddress nvarchar(255) NULL,
    Inactive bit NULL DEFAULT (0)
)
GO

CREATE TABLE [dbo].[POA_PayTerm] (
    ID int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    Code nvarchar(20) NULL DEFAULT (''),
    Name nvarchar(50) NULL DEFAULT (''),
    Inactive bit NULL DEFAULT (0)
)
GO

CREATE TABLE [dbo].[POA_ShipVia] (
    ID int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    DBTimeStamp timestamp,
    Code nvarchar(20) NULL DEFAULT (''),
    ExtCode nvarchar(20) NULL,
    Name nvarchar(50) NULL DEFAULT (''),
    Inactive bit NULL DEFAULT (0)
)
GO

CREATE TABLE [dbo].[POA_UOM] (
    ID int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    DBTimeStamp timestamp,
    Code nvarchar(10) NULL DEFAULT (''),
    ExtCode nvarchar(20) NULL,
    Name nvarchar(50) NULL DEFAULT (''),
    Inactive bit NULL DEFAULT (0)
)
GO

-- Supplier prices of an item and supplier discounts: doItem, doSupplier
CREATE TABLE [dbo].[POC_ItemPrice] (
    ID int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    ItemID int NULL DEFAULT (0),
    SupplierID int NULL DEFAULT (0),
    CurrencyID int NULL DEFAULT (0),
    StartingDate datetime NULL,
    EndingDate datetime NULL,
    UOMID int NULL DEFAULT (0),
    MinQuantity float NULL DEFAULT (0),
    UnitCost money NULL DEFAULT (0)
)
GO

CREATE TABLE [dbo].[POC_SupplierDiscount] (
    ID int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    SupplierID int NULL DEFAULT (0),
    EntryType int NULL DEFAULT (0),
    EntryID int NULL DEFAULT (0),
    StartingDate datetime NULL,
    EndingDate datetime NULL,
    UOMID int NULL DEFAULT (0),
    MinQuantity float NULL DEFAULT (0),
    Discount float NULL DEFAULT (0)
)
GO

-- Purchase orders, transfers in and out (DocType 0, 1, 2) and their lines, serial numbers, options
-- and the store-order sync history: doOrder, doReceipt, doInvoice, DbGateway, CommandBBConfig
CREATE TABLE [dbo].[POD_Order] (
    ID int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    DBTimeStamp timestamp,
    StoreID int NULL DEFAULT (0),
    RmsID int NULL DEFAULT (0),
    LinkID int NULL DEFAULT (0),
    DocType int NULL DEFAULT (0),
    POType int NULL DEFAULT (0),
    DocSource int NULL DEFAULT (0),
    DocOption int NULL DEFAULT (0),
    Number nvarchar(200) NULL,
    Status int NULL DEFAULT (0),
    DelStatus int NULL DEFAULT (0),
    InvStatus int NULL DEFAULT (0),
    AllocationID int NULL DEFAULT (0),
    SupplierID int NULL DEFAULT (0),
    SupplierTaxID int NULL DEFAULT (0),
    DateCreated datetime NULL,
    OrderDate datetime NULL,
    RequiredDate datetime NULL,
    DatePlaced datetime NULL,
    LocationType int NULL DEFAULT (0),
    LocationID int NULL DEFAULT (0),
    Reference nvarchar(30) NULL,
    AddrTo nvarchar(255) NULL,
    ShipTo nvarchar(255) NULL,
    PurchaserID int NULL DEFAULT (0),
    Requisitioner nvarchar(20) NULL,
    ShipViaID int NULL DEFAULT (0),
    FOBPoint nvarchar(20) NULL,
    Freight nvarchar(20) NULL,
    PayTermID int NULL DEFAULT (0),
    CurrencyID int NULL DEFAULT (0),
    ExchangeRate float NULL DEFAULT (0),
    InvDiscMode int NULL DEFAULT (0),
    InvDiscValue float NULL DEFAULT (0),
    Comment nvarchar(255) NULL,
    ExternalDocNo nvarchar(20) NULL,
    SupplierDocNo nvarchar(20) NULL,
    SupplierDelNo nvarchar(20) NULL,
    SupplierDelDate datetime NULL,
    SupplierInvNo nvarchar(20) NULL,
    SupplierInvDate datetime NULL,
    SupplierInvAmt money NULL DEFAULT (0),
    PostingComment nvarchar(255) NULL,
    TotalAmount money NULL DEFAULT (0),
    TotalTax money NULL DEFAULT (0),
    SyncGuid uniqueidentifier NULL DEFAULT (newid()),
    LastUpdated datetime NOT NULL DEFAULT (getdate())
)
GO

CREATE TABLE [dbo].[POD_OrderEntry] (
    ID int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    OrderID int NULL DEFAULT (0),
    StoreID int NULL DEFAULT (0),
    RmsID int NULL DEFAULT (0),
    LineType int NULL DEFAULT (0),
    LineNumber int NULL DEFAULT (0),
    EntryType int NULL DEFAULT (0),
    EntryID int NULL DEFAULT (0),
    ParentEntryID int NULL DEFAULT (0),
    LinkedEntryID int NULL DEFAULT (0),
    ItemTaxID int NULL DEFAULT (0),
    OrderNumber nvarchar(25) NULL,
    Description nvarchar(50) NULL,
    UOMID int NULL DEFAULT (0),
    Quantity float NULL DEFAULT (0),
    QtyReceived float NULL DEFAULT (0),
    QtyToReceive float NULL DEFAULT (0),
    QtyInvoiced float NULL DEFAULT (0),
    QtyToInvoice float NULL DEFAULT (0),
    QtyPerUOM float NULL DEFAULT (0),
    UnitCost money NULL DEFAULT (0),
    LineDiscRate float NULL DEFAULT (0),
    TaxRate float NULL DEFAULT (0),
    BIDPrice bit NULL DEFAULT (0),
    Comment nvarchar(255) NULL,
    InventoryOfflineID int NULL DEFAULT (0),
    SyncGuid uniqueidentifier NULL DEFAULT (newid()),
    LastUpdated datetime NOT NULL DEFAULT (getdate())
)
GO

-- Serial numbers of order lines (EntryID is the POD_OrderEntry ID): doOrder, doReceipt
CREATE TABLE [dbo].[POD_SerialNumber] (
    ID int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    EntryID int NULL DEFAULT (0),
    ReceiptID int NULL DEFAULT (0),
    StoreID int NULL DEFAULT (0),
    SerialID int NULL DEFAULT (0),
    SerialNumber1 nvarchar(50) NULL,
    SerialNumber2 nvarchar(50) NULL,
    SerialNumber3 nvarchar(50) NULL,
    InventoryOfflineID int NULL DEFAULT (0),
    [Source] int NULL DEFAULT (0),
    DateCreated datetime NULL
)
GO

-- Options of an order (XmlData holds ExtendedProperties/Property elements): doOrder
CREATE TABLE [dbo].[POD_OrderExt] (
    ID int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    POD_OrderID int NULL DEFAULT (0),
    XmlData xml NULL
)
GO

-- When each store purchase order (RMSID is the PurchaseOrder's ID) was last synchronised:
-- DbGateway, doRmsOrder
CREATE TABLE [dbo].[POD_OrderUpdateHistory] (
    ID int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    RMSID int NULL DEFAULT (0),
    LastUpdated datetime NOT NULL DEFAULT (getdate())
)
GO

-- Receipts and their lines: doReceipt, doInvoiceWksh
CREATE TABLE [dbo].[POD_Receipt] (
    ID int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    DBTimeStamp timestamp,
    StoreID int NULL DEFAULT (0),
    DocType int NULL DEFAULT (0),
    DocOption int NULL DEFAULT (0),
    Number nvarchar(25) NULL,
    Status int NULL DEFAULT (0),
    OrderID int NULL DEFAULT (0),
    OrderNo int NULL DEFAULT (0),
    LinkID int NULL DEFAULT (0),
    SupplierID int NULL DEFAULT (0),
    UserID int NULL DEFAULT (0),
    DatePosted datetime NULL,
    OrderDate datetime NULL,
    RequiredDate datetime NULL,
    LocationType int NULL DEFAULT (0),
    LocationID int NULL DEFAULT (0),
    Reference nvarchar(30) NULL,
    AddrTo nvarchar(255) NULL,
    ShipTo nvarchar(255) NULL,
    PurchaserID int NULL DEFAULT (0),
    Requisitioner nvarchar(20) NULL,
    ShipViaID int NULL DEFAULT (0),
    FOBPoint nvarchar(20) NULL,
    Freight nvarchar(20) NULL,
    CurrencyID int NULL DEFAULT (0),
    ExchangeRate float NULL DEFAULT (0),
    InvDiscValue float NULL DEFAULT (0),
    ExternalDocNo nvarchar(20) NULL,
    SupplierDocNo nvarchar(20) NULL,
    SupplierDelNo nvarchar(20) NULL,
    SupplierDelDate datetime NULL,
    PostingComment nvarchar(255) NULL,
    TotalAmount money NULL DEFAULT (0)
)
GO

CREATE TABLE [dbo].[POD_ReceiptEntry] (
    ID int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    DBTimeStamp timestamp,
    ReceiptID int NULL DEFAULT (0),
    StoreID int NULL DEFAULT (0),
    LineNumber int NULL DEFAULT (0),
    EntryType int NULL DEFAULT (0),
    EntryID int NULL DEFAULT (0),
    OrderEntryID int NULL DEFAULT (0),
    LinkID int NULL DEFAULT (0),
    ItemTaxID int NULL DEFAULT (0),
    OrderNumber nvarchar(25) NULL,
    Description nvarchar(50) NULL,
    UOMID int NULL DEFAULT (0),
    Quantity float NULL DEFAULT (0),
    QtyInvoiced float NULL DEFAULT (0),
    QtyPerUOM float NULL DEFAULT (0),
    UnitCost money NULL DEFAULT (0),
    UnitCostRMS money NULL DEFAULT (0),
    UnitCostInv money NULL DEFAULT (0),
    LineDiscRate float NULL DEFAULT (0),
    Correction bit NULL DEFAULT (0),
    BIDPrice bit NULL DEFAULT (0),
    InventoryOfflineID int NULL DEFAULT (0),
    Comment nvarchar(255) NULL
)
GO

-- Supplier invoices, their lines and taxes: doInvoice, doInvoiceWksh
CREATE TABLE [dbo].[POD_Invoice] (
    ID int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    StoreID int NULL DEFAULT (0),
    DocType int NULL DEFAULT (0),
    DocOption int NULL DEFAULT (0),
    Number nvarchar(200) NULL,
    Status int NULL DEFAULT (0),
    OrderID int NULL DEFAULT (0),
    OrderNo int NULL DEFAULT (0),
    SupplierID int NULL DEFAULT (0),
    SupplierTaxID int NULL DEFAULT (0),
    UserID int NULL DEFAULT (0),
    DateCreated datetime NULL,
    DatePosted datetime NULL,
    Reference nvarchar(30) NULL,
    AddrTo nvarchar(255) NULL,
    ShipTo nvarchar(255) NULL,
    PurchaserID int NULL DEFAULT (0),
    PayTermID int NULL DEFAULT (0),
    CurrencyID int NULL DEFAULT (0),
    ExchangeRate float NULL DEFAULT (0),
    InvDiscMode int NULL DEFAULT (0),
    InvDiscValue float NULL DEFAULT (0),
    ExternalDocNo nvarchar(20) NULL,
    SupplierInvNo nvarchar(20) NULL,
    SupplierInvDate datetime NULL,
    SupplierInvAmt money NULL DEFAULT (0),
    Comment nvarchar(255) NULL,
    TotalAmount money NULL DEFAULT (0),
    TotalTax money NULL DEFAULT (0),
    SyncGuid uniqueidentifier NULL DEFAULT (newid()),
    LastUpdated datetime NOT NULL DEFAULT (getdate())
)
GO

CREATE TABLE [dbo].[POD_InvoiceEntry] (
    ID int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    InvoiceID int NULL DEFAULT (0),
    StoreID int NULL DEFAULT (0),
    LineType int NULL DEFAULT (0),
    LineNumber int NULL DEFAULT (0),
    EntryType int NULL DEFAULT (0),
    EntryID int NULL DEFAULT (0),
    ItemTaxID int NULL DEFAULT (0),
    OrderNumber nvarchar(25) NULL,
    Description nvarchar(50) NULL,
    UOMID int NULL DEFAULT (0),
    Quantity float NULL DEFAULT (0),
    QtyReceived float NULL DEFAULT (0),
    QtyPerUOM float NULL DEFAULT (0),
    UnitCost money NULL DEFAULT (0),
    UnitCostRMS money NULL DEFAULT (0),
    UnitCostInv money NULL DEFAULT (0),
    UnitCharge money NULL DEFAULT (0),
    LineDiscRate float NULL DEFAULT (0),
    OrderType int NULL DEFAULT (0),
    OrderEntryID int NULL DEFAULT (0),
    ReceiptEntryID int NULL DEFAULT (0),
    InvoiceEntryID int NULL DEFAULT (0),
    BIDPrice int NULL DEFAULT (0),
    Comment nvarchar(255) NULL,
    LastUpdated datetime NOT NULL DEFAULT (getdate())
)
GO

CREATE TABLE [dbo].[POD_InvoiceTax] (
    ID int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    DBTimeStamp timestamp,
    InvoiceID int NULL DEFAULT (0),
    TaxID int NULL DEFAULT (0),
    TaxAmount money NULL DEFAULT (0),
    TaxBaseAmt money NULL DEFAULT (0),
    Modified bit NULL DEFAULT (0)
)
GO

-- Order lines with their order's header, for the filter screens and the invoice worksheet:
-- TableSchemaApp (OrderEntry), doInvoiceWksh
CREATE VIEW [dbo].[POD_OrderEntryVw]
AS
SELECT E.ID, E.OrderID, E.LineType, E.EntryType, E.EntryID, E.ItemTaxID, E.OrderNumber, E.Description,
    E.UOMID, E.Quantity, E.QtyReceived, E.QtyToReceive, E.QtyInvoiced, E.QtyToInvoice, E.QtyPerUOM,
    E.UnitCost, E.LineDiscRate, E.BIDPrice, E.Comment,
    O.DocType, O.Number, O.Status, O.DelStatus, O.InvStatus, O.SupplierID, O.DateCreated, O.OrderDate,
    O.RequiredDate, O.LocationType, O.LocationID, O.Reference, O.PurchaserID, O.Requisitioner,
    O.ShipViaID, O.FOBPoint, O.Freight, O.PayTermID, O.CurrencyID, O.ExchangeRate, O.InvDiscMode,
    O.InvDiscValue, O.SupplierDocNo
FROM POD_OrderEntry E INNER JOIN POD_Order O ON E.OrderID = O.ID
GO

-- Receipt lines with their receipt's header: TableSchemaApp (ReceiptEntry), doInvoiceWksh
CREATE VIEW [dbo].[POD_ReceiptEntryVw]
AS
SELECT E.ID, E.ReceiptID, E.EntryType, E.EntryID, E.ItemTaxID, E.OrderNumber, E.Description, E.UOMID,
    E.Quantity, E.QtyInvoiced, E.QtyPerUOM, E.UnitCost, E.UnitCostRMS, E.UnitCostInv, E.LineDiscRate,
    E.Correction, E.BIDPrice, E.Comment,
    R.DocType, R.Number, R.Status, R.OrderID, R.SupplierID, R.UserID, R.DatePosted, R.OrderDate,
    R.RequiredDate, R.LocationType, R.LocationID, R.Reference, R.PurchaserID, R.Requisitioner,
    R.ShipViaID, R.FOBPoint, R.Freight, R.CurrencyID, R.ExchangeRate, R.SupplierDelNo, R.SupplierDelDate
FROM POD_ReceiptEntry E INNER JOIN POD_Receipt R ON E.ReceiptID = R.ID
GO

-- Invoice lines with their invoice's header: TableSchemaApp (InvoiceEntry), doInvoiceWksh
CREATE VIEW [dbo].[POD_InvoiceEntryVw]
AS
SELECT E.ID, E.InvoiceID, E.LineType, E.EntryType, E.EntryID, E.ItemTaxID, E.OrderNumber, E.Description,
    E.UOMID, E.Quantity, E.QtyPerUOM, E.UnitCost, E.UnitCostRMS, E.LineDiscRate, E.OrderType,
    E.OrderEntryID, E.ReceiptEntryID, E.BIDPrice, E.Comment,
    I.DocType, I.Number, I.Status, I.OrderID, I.SupplierID, I.UserID, I.DatePosted, I.Reference,
    I.PurchaserID, I.PayTermID, I.CurrencyID, I.ExchangeRate, I.SupplierInvNo, I.SupplierInvDate,
    I.SupplierInvAmt
FROM POD_InvoiceEntry E INNER JOIN POD_Invoice I ON E.InvoiceID = I.ID
GO

-- Finance export (IDs given by the caller; detail and tax rows carry their invoice's ID) and GL
-- accounts: doFinanceApp, DbGateway (InvExportLoad, InvExportMark, GLAccountList), doGlAccount
CREATE TABLE [dbo].[POE_Invoice] (
    ID int NOT NULL PRIMARY KEY,
    Status int NULL DEFAULT (0),
    DocType int NULL DEFAULT (0),
    DocDate datetime NULL,
    Number nvarchar(17) NULL,
    Reference nvarchar(20) NULL,
    Description nvarchar(30) NULL,
    SupplierNo nvarchar(17) NULL,
    SupplierInvNo nvarchar(20) NULL,
    SupplierInvDate datetime NULL,
    PurchaseAmount decimal(18,4) NULL DEFAULT (0),
    DiscountAmount decimal(18,4) NULL DEFAULT (0),
    FreightAmount decimal(18,4) NULL DEFAULT (0),
    TaxAmount decimal(18,4) NULL DEFAULT (0),
    PayTermCode nvarchar(20) NULL,
    CurrencyCode nvarchar(17) NULL,
    ExchangeRate float NULL DEFAULT (0),
    SupplierAmount decimal(18,4) NULL DEFAULT (0)
)
GO

CREATE TABLE [dbo].[POE_InvoiceDetail] (
    ID int NOT NULL,
    DetailID int NOT NULL,
    AccountType int NULL DEFAULT (0),
    AccountNo nvarchar(20) NULL,
    DebitAmount money NULL DEFAULT (0),
    CreditAmount money NULL DEFAULT (0),
    PRIMARY KEY (ID, DetailID)
)
GO

CREATE TABLE [dbo].[POE_InvoiceTax] (
    ID int NOT NULL,
    TaxID int NOT NULL,
    Code nvarchar(17) NULL,
    TaxAmount money NULL DEFAULT (0),
    TaxBaseAmt money NULL DEFAULT (0),
    PRIMARY KEY (ID, TaxID)
)
GO

CREATE TABLE [dbo].[POE_Accounting] (
    ID int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    AccountType int NULL DEFAULT (0),
    DepartmentID int NULL DEFAULT (0),
    AccountNo nvarchar(20) NULL,
    Description nvarchar(50) NULL
)
GO

-- Requisition batches and their worksheet rows: doBatch, CommandBBConfig
CREATE TABLE [dbo].[POH_ReqBatch] (
    ID int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    Code nvarchar(20) NULL,
    Name nvarchar(50) NULL,
    Inactive bit NULL DEFAULT (0)
)
GO

CREATE TABLE [dbo].[POH_ReqWksh] (
    ID int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    BatchID int NULL DEFAULT (0)
)
GO

-- Number masks per document type: CommandBBConfig
CREATE TABLE [dbo].[POP_Mask] (
    ID int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Type] int NULL DEFAULT (0),
    Mask nvarchar(50) NULL,
    Seperator nvarchar(10) NULL,
    StartNumber bigint NULL DEFAULT (0),
    Constant1 nvarchar(50) NULL,
    Constant2 nvarchar(50) NULL,
    Constant3 nvarchar(50) NULL
)
GO

-- Saved filters and column layouts of the item bulk-update wizard: doItemUpdatewzd
CREATE TABLE [dbo].[POP_FilterDetails] (
    ID int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    FilterType int NULL DEFAULT (0),
    FilterName nvarchar(50) NULL,
    SelectedFilter ntext NULL,
    SelectedAdvFilter ntext NULL
)
GO

CREATE TABLE [dbo].[POP_AdvItemUpdateLayout] (
    ID int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    UserID int NULL DEFAULT (0),
    LayoutField ntext NULL
)
GO

-- Label and serial options and the label counter: CommandBBConfig
CREATE TABLE [dbo].[RRBB_Configuration] (
    ID int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    Options ntext NULL,
    LabelNo bigint NULL DEFAULT (0),
    StoreDatabaseVersion nvarchar(50) NULL
)
GO

-- Store options: CommandBBConfig
CREATE TABLE [dbo].[RRMiscellaneous_Configuration] (
    ID int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    Options nvarchar(50) NULL
)
GO

-- Orders checked against their source store and payment status: CommandBBConfig
CREATE TABLE [dbo].[RR1032_OrderId] (
    ID int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    OrderID int NULL DEFAULT (0),
    SourceStoreID int NULL DEFAULT (0),
    SourceOrderID int NULL DEFAULT (0)
)
GO

CREATE TABLE [dbo].[RR1032_PaymentStatus] (
    ID int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    DBTimeStamp timestamp,
    FromStoreID int NULL DEFAULT (0),
    OrderID int NULL DEFAULT (0),
    LastUpdated datetime NOT NULL DEFAULT (getdate())
)
GO

-- Serial-number options: CommandSNConfig
CREATE TABLE [dbo].[RRSerialNo_Configuration] (
    ID int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    DBTimeStamp timestamp,
    Options ntext NULL,
    LastUpdated datetime NOT NULL DEFAULT (getdate())
)
GO

-- Franchise options and store/supplier mappings: CommandPOToInvoiceConfig
CREATE TABLE [dbo].[RRFranchise_Configuration] (
    ID int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    DBTimeStamp timestamp,
    Options ntext NULL,
    HqDatabaseVersion nvarchar(50) NULL,
    LastUpdated datetime NOT NULL DEFAULT (getdate())
)
GO

CREATE TABLE [dbo].[RRFranchise_Mapping] (
    ID int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    OrgStoreID int NULL DEFAULT (0),
    CustomerID int NULL DEFAULT (0),
    SupplierID int NULL DEFAULT (0)
)
GO

-- Unit-dose options, unit-dose items and break groups: CommandUnidoseConfig, DbGateway (mark
-- items for unit dose), doItem, doRmsInventory
CREATE TABLE [dbo].[RRUD_Configuration] (
    ID int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    Options ntext NULL
)
GO

CREATE TABLE [dbo].[RRUD_Items] (
    ID int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    ItemID int NULL DEFAULT (0)
)
GO

CREATE TABLE [dbo].[RRUD_BreakGroup] (
    ID int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    BRItemID int NULL DEFAULT (0)
)
GO

-- Advanced matrix: dimensions (ConfigMng checks that ICW_Dimension exists), dimension details and
-- the matrix configuration (ID given by the caller): DbGateway, ConfigMng, CommandBBConfig
CREATE TABLE [dbo].[ICW_Dimension] (
    ID int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    Title nvarchar(50) NULL
)
GO

CREATE TABLE [dbo].[ICW_DimDetail] (
    ID int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    DimID int NULL DEFAULT (0),
    Detail nvarchar(20) NULL,
    [Sequence] int NULL DEFAULT (0)
)
GO

CREATE TABLE [dbo].[ICW_Config] (
    ID int NOT NULL PRIMARY KEY,
    [Data] ntext NULL
)
GO
