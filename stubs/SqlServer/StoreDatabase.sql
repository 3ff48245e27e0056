-- StoreDatabase.sql
-- The store's own point-of-sale tables that this add-on's code reads and writes, in their plainest
-- form, for the SQL Server stand-in's tests and example; not the store's full schema. Only the
-- columns the add-on's code (src/) uses are here; numeric columns default to 0 (the code's "none"
-- value for IDs and flags) so rows written with few columns read back without NULLs.
-- The add-on's own tables and views are in src/Database/POP.sql, which runs after this script.

-- Items: DbGateway (requisition worksheet, matrix), DbRecord, doItem, doInvtWksh, doItemUpdatewzd,
-- doRmsInventory, doReqWksh, doInvoiceWksh, doOrder, CommandBBConfig, TableSchemaApp (item screens)
CREATE TABLE [dbo].[Item] (
    ID int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    ItemLookupCode nvarchar(25) NULL,
    Description nvarchar(30) NULL,
    ExtendedDescription ntext NULL,
    SubDescription1 nvarchar(30) NULL,
    SubDescription2 nvarchar(30) NULL,
    SubDescription3 nvarchar(30) NULL,
    ItemType int NULL DEFAULT (0),
    DepartmentID int NULL DEFAULT (0),
    CategoryID int NULL DEFAULT (0),
    SupplierID int NULL DEFAULT (0),
    TaxID int NULL DEFAULT (0),
    BinLocation nvarchar(20) NULL,
    UnitOfMeasure nvarchar(10) NULL,
    Price money NULL DEFAULT (0),
    PriceA money NULL DEFAULT (0),
    PriceB money NULL DEFAULT (0),
    PriceC money NULL DEFAULT (0),
    MSRP money NULL DEFAULT (0),
    PriceLowerBound money NULL DEFAULT (0),
    PriceUpperBound money NULL DEFAULT (0),
    Cost money NULL DEFAULT (0),
    LastCost money NULL DEFAULT (0),
    ReplacementCost money NULL DEFAULT (0),
    Quantity float NULL DEFAULT (0),
    QuantityCommitted float NULL DEFAULT (0),
    ReorderPoint float NULL DEFAULT (0),
    RestockLevel float NULL DEFAULT (0),
    Weight float NULL DEFAULT (0),
    TareWeight float NULL DEFAULT (0),
    TareWeightPercent float NULL DEFAULT (0),
    SerialNumberCount int NULL DEFAULT (0),
    ParentItem int NULL DEFAULT (0),
    ParentQuantity float NULL DEFAULT (0),
    TagAlongItem int NULL DEFAULT (0),
    TagAlongQuantity float NULL DEFAULT (0),
    Inactive bit NULL DEFAULT (0),
    DoNotOrder bit NULL DEFAULT (0),
    FoodStampable bit NULL DEFAULT (0),
    ItemNotDiscountable bit NULL DEFAULT (0),
    QuantityEntryNotAllowed bit NULL DEFAULT (0),
    PriceMustBeEntered bit NULL DEFAULT (0),
    Taxable bit NULL DEFAULT (0),
    WebItem bit NULL DEFAULT (0),
    SaleType int NULL DEFAULT (0),
    SalePrice money NULL DEFAULT (0),
    SaleStartDate datetime NULL,
    SaleEndDate datetime NULL,
    SaleScheduleID int NULL DEFAULT (0),
    BuydownPrice money NULL DEFAULT (0),
    BuydownQuantity float NULL DEFAULT (0),
    QuantityDiscountID int NULL DEFAULT (0),
    BlockSalesType int NULL DEFAULT (0),
    BlockSalesReason nvarchar(30) NULL,
    BlockSalesScheduleID int NULL DEFAULT (0),
    BlockSalesBeforeDate datetime NULL,
    BlockSalesAfterDate datetime NULL,
    BarcodeFormat int NULL DEFAULT (0),
    MessageID int NULL DEFAULT (0),
    CommissionMode int NULL DEFAULT (0),
    CommissionAmount money NULL DEFAULT (0),
    CommissionPercentSale real NULL DEFAULT (0),
    CommissionPercentProfit real NULL DEFAULT (0),
    CommissionMaximum money NULL DEFAULT (0),
    Notes ntext NULL,
    DateCreated datetime NULL,
    LastReceived datetime NULL,
    LastSold datetime NULL,
    LastUpdated datetime NOT NULL DEFAULT (getdate())
)
GO

-- Extended item properties (XmlData holds ExtendedProperties/Property elements): DbGateway
-- (requisition worksheet list, WholeNumber property)
CREATE TABLE [dbo].[ItemExt] (
    ID int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    ItemID int NULL DEFAULT (0),
    XmlData xml NULL
)
GO

-- Item aliases: DbGateway (mark items when a filter names [Alias].[Alias])
CREATE TABLE [dbo].[Alias] (
    ID int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    ItemID int NULL DEFAULT (0),
    Alias nvarchar(25) NULL
)
GO

-- Kit components: DbGateway (kit members added to marked items)
CREATE TABLE [dbo].[Kit] (
    ID int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    KitItemID int NULL DEFAULT (0),
    ComponentItemID int NULL DEFAULT (0),
    Quantity float NULL DEFAULT (0)
)
GO

-- Departments and categories: DbGateway, doInvtWksh, doItemUpdatewzd, doInvoiceWksh
CREATE TABLE [dbo].[Department] (
    ID int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    Code nvarchar(20) NULL,
    Name nvarchar(50) NULL
)
GO

CREATE TABLE [dbo].[Category] (
    ID int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    Code nvarchar(20) NULL,
    Name nvarchar(50) NULL
)
GO

-- Matrix classes and their components: DbGateway (matrix look-ups, worksheet item classes),
-- TableSchemaApp (Matrix screen)
CREATE TABLE [dbo].[ItemClass] (
    ID int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    ItemLookupCode nvarchar(25) NULL,
    Description nvarchar(30) NULL,
    ClassType int NULL DEFAULT (0),
    Dimensions int NULL DEFAULT (0),
    Title1 nvarchar(20) NULL,
    Title2 nvarchar(20) NULL,
    Title3 nvarchar(20) NULL,
    SupplierID int NULL DEFAULT (0)
)
GO

CREATE TABLE [dbo].[ItemClassComponent] (
    ID int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    ItemClassID int NULL DEFAULT (0),
    ItemID int NULL DEFAULT (0),
    Detail1 nvarchar(20) NULL,
    Detail2 nvarchar(20) NULL,
    Detail3 nvarchar(20) NULL,
    Quantity float NULL DEFAULT (0)
)
GO

-- Item look-ups of the bulk update wizard: doItemUpdatewzd
CREATE TABLE [dbo].[ItemTax] (
    ID int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    Code nvarchar(20) NULL,
    Description nvarchar(50) NULL
)
GO

CREATE TABLE [dbo].[Schedule] (
    ID int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    Description nvarchar(50) NULL
)
GO

CREATE TABLE [dbo].[QuantityDiscount] (
    ID int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    Description nvarchar(50) NULL
)
GO

CREATE TABLE [dbo].[ItemMessage] (
    ID int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    Message nvarchar(255) NULL
)
GO

-- Suppliers: DbRecord, DbGateway, doSupplier, doSupplierWksh, doItemUpdatewzd, doInvoiceWksh,
-- CommandBBConfig
CREATE TABLE [dbo].[Supplier] (
    ID int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    Code nvarchar(17) NULL,
    SupplierName nvarchar(30) NULL,
    ContactName nvarchar(30) NULL,
    Address1 nvarchar(30) NULL,
    Address2 nvarchar(30) NULL,
    City nvarchar(30) NULL,
    State nvarchar(20) NULL,
    Zip nvarchar(20) NULL,
    Country nvarchar(20) NULL,
    PhoneNumber nvarchar(30) NULL,
    FaxNumber nvarchar(30) NULL,
    EmailAddress nvarchar(255) NULL,
    WebPageAddress nvarchar(255) NULL,
    AccountNumber nvarchar(20) NULL,
    TaxNumber nvarchar(20) NULL,
    CurrencyID int NULL DEFAULT (0),
    Terms nvarchar(50) NULL,
    Notes ntext NULL,
    CustomText1 nvarchar(30) NULL,
    CustomText2 nvarchar(30) NULL,
    CustomText3 nvarchar(30) NULL,
    CustomText4 nvarchar(30) NULL,
    CustomText5 nvarchar(30) NULL,
    CustomNumber1 float NULL DEFAULT (0),
    CustomNumber2 float NULL DEFAULT (0),
    CustomNumber3 float NULL DEFAULT (0),
    CustomNumber4 float NULL DEFAULT (0),
    CustomNumber5 float NULL DEFAULT (0),
    CustomDate1 datetime NULL,
    CustomDate2 datetime NULL,
    CustomDate3 datetime NULL,
    CustomDate4 datetime NULL,
    CustomDate5 datetime NULL,
    LastUpdated datetime NOT NULL DEFAULT (getdate())
)
GO

-- What each supplier asks for each item: DbRecord, DbGateway, doItem, doItemUpdatewzd,
-- doRmsInventory, doSupplier, doInvoiceWksh
CREATE TABLE [dbo].[SupplierList] (
    ID int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    ItemID int NULL DEFAULT (0),
    SupplierID int NULL DEFAULT (0),
    Cost money NULL DEFAULT (0),
    TaxRate float NULL DEFAULT (0),
    ReorderNumber nvarchar(25) NULL DEFAULT (''),
    MasterPackQuantity int NULL DEFAULT (0),
    MinimumOrder float NULL DEFAULT (0)
)
GO

-- Currencies: doInvoiceWksh
CREATE TABLE [dbo].[Currency] (
    ID int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    Code nvarchar(17) NULL
)
GO

-- The store's purchase orders and their lines: doRmsOrder, DbGateway (order sync, worksheet
-- open orders and transfers), doOrder, doItem, CommandBBConfig
CREATE TABLE [dbo].[PurchaseOrder] (
    ID int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    PONumber nvarchar(20) NULL,
    POTitle nvarchar(50) NULL,
    POType int NULL DEFAULT (0),
    Status smallint NULL DEFAULT (0),
    StoreID int NULL DEFAULT (0),
    WorksheetID int NULL DEFAULT (0),
    DateCreated datetime NULL,
    [To] nvarchar(255) NULL,
    ShipTo nvarchar(255) NULL,
    Requisitioner nvarchar(20) NULL,
    ShipVia nvarchar(50) NULL,
    FOBPoint nvarchar(20) NULL,
    Terms nvarchar(50) NULL,
    TaxRate real NULL DEFAULT (0),
    Shipping money NULL DEFAULT (0),
    Freight nvarchar(20) NULL,
    RequiredDate datetime NULL,
    ConfirmingTo nvarchar(20) NULL,
    Remarks nvarchar(30) NULL,
    SupplierID int NULL DEFAULT (0),
    OtherStoreID int NULL DEFAULT (0),
    CurrencyID int NULL DEFAULT (0),
    ExchangeRate float NULL DEFAULT (0),
    OtherPOID int NULL DEFAULT (0),
    OriginPOId int NULL DEFAULT (0),
    InventoryLocation int NULL DEFAULT (0),
    IsPlaced bit NULL DEFAULT (0),
    DatePlaced datetime NULL,
    BatchNumber int NULL DEFAULT (0),
    CostDistributionMethod int NULL DEFAULT (0),
    SyncGuid uniqueidentifier NULL DEFAULT (newid()),
    LastUpdated datetime NOT NULL DEFAULT (getdate())
)
GO

CREATE TABLE [dbo].[PurchaseOrderEntry] (
    ID int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    PurchaseOrderID int NULL DEFAULT (0),
    StoreID int NULL DEFAULT (0),
    ItemID int NULL DEFAULT (0),
    ItemDescription nvarchar(50) NULL,
    OrderNumber nvarchar(25) NULL,
    QuantityOrdered float NULL DEFAULT (0),
    QuantityReceived float NULL DEFAULT (0),
    QuantityReceivedToDate float NULL DEFAULT (0),
    LastQuantityReceived float NULL DEFAULT (0),
    Price money NULL DEFAULT (0),
    TaxRate float NULL DEFAULT (0),
    InventoryOfflineID int NULL DEFAULT (0),
    LastReceivedDate datetime NULL,
    SyncGuid uniqueidentifier NULL DEFAULT (newid()),
    LastUpdated datetime NOT NULL DEFAULT (getdate())
)
GO

-- Serial numbers recorded against a purchase order line: doRmsOrder (AddSerial)
CREATE TABLE [dbo].[PurchaseOrderEntryDetail] (
    ID int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    PurchaseOrderEntryID int NULL DEFAULT (0),
    StoreID int NULL DEFAULT (0),
    [Date] datetime NULL,
    Status smallint NULL DEFAULT (0),
    SerialID int NULL DEFAULT (0),
    SerialNumber1 nvarchar(50) NULL,
    SerialNumber2 nvarchar(50) NULL,
    SerialNumber3 nvarchar(50) NULL,
    InventoryOfflineID int NULL DEFAULT (0)
)
GO

-- Stock movements, offline stock and serial numbers: doRmsInventory, doOrder, doItemUpdatewzd,
-- doItem, doDeleteTransactions
CREATE TABLE [dbo].[InventoryTransferLog] (
    ID int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    ItemID int NULL DEFAULT (0),
    [Type] int NULL DEFAULT (0),
    ReferenceID int NULL DEFAULT (0),
    ReferenceEntryID int NULL DEFAULT (0),
    DetailID int NULL DEFAULT (0),
    Quantity float NULL DEFAULT (0),
    ComputedQuantity float NULL DEFAULT (0),
    Cost money NULL DEFAULT (0),
    DateTransferred datetime NULL,
    StoreID int NULL DEFAULT (0),
    BatchNumber int NULL DEFAULT (0),
    CashierID int NULL DEFAULT (0),
    ReasonCodeID int NULL DEFAULT (0)
)
GO

CREATE TABLE [dbo].[InventoryOffline] (
    ID int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    ItemID int NULL DEFAULT (0),
    PurchaseOrderID int NULL DEFAULT (0),
    Quantity float NULL DEFAULT (0)
)
GO

CREATE TABLE [dbo].[Serial] (
    ID int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    ItemID int NULL DEFAULT (0),
    SerialNumber nvarchar(50) NULL,
    SerialNumber2 nvarchar(50) NULL,
    SerialNumber3 nvarchar(50) NULL,
    Status int NULL DEFAULT (0),
    StoreID int NULL DEFAULT (0),
    TransactionEntryID int NULL DEFAULT (0),
    LastUpdated datetime NOT NULL DEFAULT (getdate())
)
GO

-- Sales: DbGateway (sales history), doReqWksh, doTransactionOperations (TransactionNumber is
-- the identity: IDENT_CURRENT, SET IDENTITY_INSERT), doDeleteTransactions
CREATE TABLE [dbo].[Transaction] (
    TransactionNumber int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Time] datetime NULL
)
GO

CREATE TABLE [dbo].[TransactionEntry] (
    ID int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    TransactionNumber int NULL DEFAULT (0),
    ItemID int NULL DEFAULT (0),
    Quantity float NULL DEFAULT (0)
)
GO

-- Customers and registers reset by the transaction purge: doDeleteTransactions; customer
-- account numbers: CommandBBConfig
CREATE TABLE [dbo].[Customer] (
    ID int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    AccountNumber nvarchar(20) NULL,
    AccountBalance money NULL DEFAULT (0),
    LastClosingBalance money NULL DEFAULT (0),
    TotalSales money NULL DEFAULT (0),
    TotalSavings money NULL DEFAULT (0),
    TotalVisits int NULL DEFAULT (0)
)
GO

CREATE TABLE [dbo].[Register] (
    ID int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    CurrentBatchNumber int NULL DEFAULT (0),
    ZZBatchNumber int NULL DEFAULT (0)
)
GO

-- Cashiers (the users of receipts and invoices): TableSchemaApp, TableListMgt (Cashier list)
CREATE TABLE [dbo].[Cashier] (
    ID int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    Number nvarchar(9) NULL,
    Name nvarchar(50) NULL
)
GO

-- Audit log and time cards: doDeleteTransactions, doDeleteAuditLog
CREATE TABLE [dbo].[AuditLog] (
    ID int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    UserID int NULL DEFAULT (0),
    Operation int NULL DEFAULT (0),
    RecordID int NULL DEFAULT (0),
    AdditionalInfo nvarchar(255) NULL,
    DBDateTime datetime NULL
)
GO

CREATE TABLE [dbo].[TimeCard] (
    ID int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    TimeIn datetime NULL,
    TimeOut datetime NULL,
    CashierProfile nvarchar(50) NULL
)
GO

-- The store's configuration (its store ID): CommandPOToInvoiceConfig
CREATE TABLE [dbo].[Configuration] (
    ID int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    StoreID int NULL DEFAULT (0)
)
GO

-- Reason codes: CommandUnidoseConfig
CREATE TABLE [dbo].[ReasonCode] (
    ID int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    Code nvarchar(20) NULL,
    Description nvarchar(50) NULL,
    [Type] int NULL DEFAULT (0)
)
GO

-- Tenders: doBaseUom (tender list)
CREATE TABLE [dbo].[Tender] (
    ID int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    Description nvarchar(50) NULL,
    Inactive bit NULL DEFAULT (0)
)
GO

-- Messages between stores and head office: doOrder
CREATE TABLE [dbo].[HQMessage] (
    ID int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    Status smallint NULL DEFAULT (0),
    Style smallint NULL DEFAULT (0),
    FromStoreID int NULL DEFAULT (0),
    ToStoreID int NULL DEFAULT (0),
    AttachmentID int NULL DEFAULT (0)
)
GO
