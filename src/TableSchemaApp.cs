/*
 * Builds the column and relation descriptions (rrTable objects) for the purchasing, item, serial,
 * budget and customer screens, choosing the set by a string key. The indexer turns a key into a
 * newly built table through a private Get*Table method. AddColumns instead appends columns to a
 * table the caller already owns. Most Get methods create the rrTable with its table name, caption
 * and ID key, call the matching Add*Columns helper, then add relations. That lets AddColumns reuse
 * the same helpers. Unrecognised keys fall through to TableSchema in both entry points. Captions
 * and option lists come either from literals or from the session's TextApp resource through
 * TextResource.
 */
using System;
using System.Linq;

using System.Collections.Generic;

using MELDADEX.APP.Core.Shared.Contracts;

using MELDADEX.APP.Forms;

using MELDADEX.POP.Common;

using MELDADEX.RMSPOP.DB;

using MELDADEX.RMSPOP.Common;

namespace MELDADEX.POP.DB
{
    /// <summary>
    /// Extends TableSchema with the schemas this application knows about, overriding only the two
    /// lookup entry points and keeping every other key with the base class. It holds no state of
    /// its own beyond what the base keeps, so each lookup rebuilds its table from scratch.
    /// </summary>
    public class TableSchemaApp : TableSchema
    {
        /// <summary>
        /// Takes a SessionApp rather than a plain session because TextResource later casts the
        /// stored session back to SessionApp to reach its TextApp resource.
        /// </summary>
        public TableSchemaApp(SessionApp session) : base(session)
        {
        }
        #region Resource

        /// <summary>
        /// Supplies the localised text for option lists and captions through keys such as
        /// TBL_ORDER_STATUS_OPTION. The cast works only while _session holds a SessionApp, as the
        /// constructor demands; any other session type would throw InvalidCastException on first
        /// use.
        /// </summary>
        private Resource TextResource
        {
            get
            {
                // Read on every access, not cached, so each column built later sees whatever
                // TextApp the session holds at that moment.
                return ((SessionApp)_session).TextApp;
            }
        }

        #endregion
        /// <summary>
        /// Maps a schema key to a freshly built rrTable. Every branch constructs a new table
        /// object, so a caller may add columns or relations to the result without affecting any
        /// later lookup. GetItemForLabelWizardTable relies on exactly that. Keys it does not list
        /// are resolved by the base indexer.
        /// </summary>
        public override rrTable this[string index]
        {
            get
            {                
                // Lower-casing makes the match case-insensitive, so "Item", "ITEM" and "item" all
                // reach GetItemTable. A null index throws on ToLower before the base indexer is
                // ever consulted.
                switch (index.ToLower())
                {
                    case "charge": return GetChargeTable();
                    case "purchaser": return GetPurchaserTable();
                    case "payterm": return GetPayTermTable();
                    case "shipvia": return GetShipViaTable();
                    case "item": return GetItemTable();
                    case "itemforlabelwizard": return GetItemForLabelWizardTable();
                    case "matrix": return GetMatrixTable();
                    case "supplieritem": return GetSupplierItemTable();
                    case "order": return GetOrderTable();
                    case "orderentry": return GetOrderEntryTable();
                    case "receipt": return GetReceiptTable();
                    case "receiptentry": return GetReceiptEntryTable();
                    case "invoice": return GetInvoiceTable();
                    case "invoiceentry": return GetInvoiceEntryTable();
                    case "itemmovement": return GetItemMovementTable();
                    case "store": return GetStoreTable();
                    // The wizard key gets the reduced Item schema from GetAdvancedItemUpdateTable,
                    // not the full one from GetItemTable, so its ItemType option list carries the
                    // filtered value:name pairs.
                    case "advitemupdwzd": return GetAdvancedItemUpdateTable();
                    case "budget": return GetBudgetTable();
                    case "revisionhistorylist": return GetRevisionHistoryTable();
                    // Shares the advanced item update schema with "advitemupdwzd" rather than
                    // GetPointsPlanTable. Both keys therefore yield the same Item table with the
                    // same filtered ItemType list.
                    case "pointsplanwzd": return GetAdvancedItemUpdateTable();
                    // The points plan table is reached through "planlist", not "pointsplanwzd",
                    // which goes to the item update schema above.
                    case "planlist": return GetPointsPlanTable();
                    case "posvoucherlist": return GetVoucherListTable();
                    case "globalcustomer": return GetGlobalCustomerTable();
                    case "accounttypelist": return GetAccountTypeTable();
                    case "posereceiptlist": return GetEReceiptListTable();
                    // Resolves to the same full Invoice table as "invoice". AddColumns maps the
                    // same key differently, to AddInvoiceHeaderColumns, so the two entry points
                    // give different column sets for "pod_invoice".
                    case "pod_invoice": return GetInvoiceTable();
                    case "itemcustomproperty": return GetItemCustomPropertyTable();
                }

                // Keys not matched above, including any the base class defines, are answered by
                // TableSchema; whatever it does with an unknown key applies here unchanged.
                return base[index];
            }
        }
        /// <summary>
        /// Appends columns, and sometimes relations, for a key to a table the caller already
        /// created. It never creates a table itself. Its key set only partly overlaps the
        /// indexer's. BBSALE, BBITEM, BBSTOCK, UPDATEBATCHINFO, TIMEDELAY, COSTANALYSIS and
        /// PHYSICALINVENTORY exist only here. Keys such as INVOICE, MATRIX or BUDGET are not
        /// handled here and go to the base.
        /// </summary>
        public override void AddColumns(rrTable table, string index)
        {
            // Upper-casing makes the match case-insensitive, mirroring the indexer's lower-casing;
            // a null index throws NullReferenceException here too.
            switch (index.ToUpper())
            {
                // Only the columns and the Alias, Department and Category relations that
                // AddItemColumns itself adds are appended. The Supplier relation is added by
                // GetItemTable, so a table filled this way gets none unless the caller adds it.
                case "ITEM":
                    AddItemColumns(table);
                    break;
                case "BBSALE":
                    AddSerialSalesColumns(table);
                    break;
                case "BBITEM":
                    AddSerialLookupColumns(table);
                    break;
                case "BBSTOCK":
                    AddSerialReceiptsColumns(table);
                    break;
                case "CHARGE":
                    AddChargeColumns(table);
                    break;
                case "PAYTERM":
                    AddPayTermColumns(table);
                    break;
                case "SHIPVIA":
                    AddShipViaColumns(table);
                    break;
                case "PURCHASER":
                    AddPurchaserColumns(table);
                    break;
                case "UPDATEBATCHINFO":
                    AddUpdateBatchInfoColumns(table);
                    break;
                case "ORDER":
                    AddOrderColumns(table);
                    break;
                case "ORDERENTRY":
                    AddOrderEntryColumns(table);
                    break;
                case "RECEIPT":
                    AddReceiptColumns(table);
                    break;
                case "RECEIPTENTRY":
                    AddReceiptEntryColumns(table);
                    break;
                case "TIMEDELAY":
                    AddTimeDelayColumns(table);
                    break;
                case "COSTANALYSIS":
                    AddCostAnalysisColumns(table);
                    break;
                case "PHYSICALINVENTORY":
                    AddPhysicalInventoryColumns(table);
                    break;
                // Unlike the indexer's "pod_invoice", which builds the full Invoice table with
                // relations, this adds only the flat header fields of AddInvoiceHeaderColumns and
                // no relations.
                case "POD_INVOICE":
                    AddInvoiceHeaderColumns(table);
                    break;
                // Any other key, including the ones the indexer handles but this switch does not,
                // is delegated to TableSchema.AddColumns with the original, un-uppercased index.
                default:
                    base.AddColumns(table, index);
                    break;
            }
        }
        #region Columns
        /// <summary>
        /// Adds the columns of a batch listing plus one joined column from Register. Because it
        /// also registers the Register relation on RegisterID, the Number column can be drawn
        /// through that join without the caller adding anything.
        /// </summary>
        private void AddUpdateBatchInfoColumns(rrTable table)
        {
            // BatchNumber is an Integer column that still receives an option list, taken from the
            // TBL_ORDER_DOCTYPE_OPTION resource that the order DocType columns also use.
            table.AddColumn(new rrTableColumn("BatchNumber", "Batch Number", rrTableColumnType.Integer, 0, TextResource["TBL_ORDER_DOCTYPE_OPTION"]));
            table.AddColumn(new rrTableColumn("ClosingTime", "Closing Time", rrTableColumnType.DateTime));
            table.AddColumn(new rrTableColumn("ClosingTotal", "Closing Total", rrTableColumnType.Currency));
            table.AddColumn(new rrTableColumn("OpeningTime", "Opening Time", rrTableColumnType.DateTime));
            table.AddColumn(new rrTableColumn("OpeningTotal", "Opening Total", rrTableColumnType.Currency));
            // OverShort, like several ID columns elsewhere, is added with a null caption; the
            // other batch columns all carry a readable caption.
            table.AddColumn(new rrTableColumn("OverShort", null, rrTableColumnType.Currency));
            // The extra "Register", "Number" pair names the Register table and its Number column,
            // which the relation on the next line connects through RegisterID.
            table.AddColumn(new rrTableColumn("Number", "Register Number", rrTableColumnType.Integer, "Register", "Number"));
            table.AddRelation(new rrTableRelation("Register", "ID", "RegisterID"));
        }
        /// <summary>
        /// Describes a physical inventory result set. Columns named Name, Name3 and Description5
        /// keep those names as they stand, with captions telling Department, Category and Item
        /// apart. The three relations at the end join Item, Department and Category on their ID
        /// columns.
        /// </summary>
        private void AddPhysicalInventoryColumns(rrTable table)
        {
            table.AddColumn(new rrTableColumn("Code", "Ref#", rrTableColumnType.Code));
            table.AddColumn(new rrTableColumn("Description", "Description", rrTableColumnType.String));
            table.AddColumn(new rrTableColumn("Name", "Department Name", rrTableColumnType.String));
            table.AddColumn(new rrTableColumn("Name3", "Category Name", rrTableColumnType.String));
            table.AddColumn(new rrTableColumn("ItemLookupCode", "ItemLookupCode", rrTableColumnType.Code));
            table.AddColumn(new rrTableColumn("Description5", "Item Description", rrTableColumnType.String));
            table.AddColumn(new rrTableColumn("Cost", "Cost", rrTableColumnType.Currency));
            table.AddColumn(new rrTableColumn("Price", "Price", rrTableColumnType.Currency));
            // All the quantity columns here use the Currency type, as quantity columns do
            // throughout this class, so fractional quantities keep their decimals.
            table.AddColumn(new rrTableColumn("QuantityRefreshed", "QuantityRefreshed", rrTableColumnType.Currency));
            table.AddColumn(new rrTableColumn("QuantitySold", "QuantitySold", rrTableColumnType.Currency));
            table.AddColumn(new rrTableColumn("QuantityReturned", "QuantityReturned", rrTableColumnType.Currency));
            table.AddColumn(new rrTableColumn("QuantityXferIn", "QuantityXferIn", rrTableColumnType.Currency));
            table.AddColumn(new rrTableColumn("QuantityXferOut", "QuantityXferOut", rrTableColumnType.Currency));
            table.AddColumn(new rrTableColumn("QuantityToOffline", "QuantityToOffline", rrTableColumnType.Currency));
            table.AddColumn(new rrTableColumn("QuantityFromOffline", "QuantityFromOffline", rrTableColumnType.Currency));
            table.AddColumn(new rrTableColumn("QuantityAdjusted", "QuantityAdjusted", rrTableColumnType.Currency));
            table.AddColumn(new rrTableColumn("QuantityCounted", "QuantityCounted", rrTableColumnType.Currency));
            table.AddColumn(new rrTableColumn("QuantityExpected", "QuantityExpected", rrTableColumnType.Currency));
            table.AddColumn(new rrTableColumn("QuantityDelta", "Quantity Delta", rrTableColumnType.Currency));
            table.AddColumn(new rrTableColumn("DeltaCost", "Delta Cost", rrTableColumnType.Currency));
            table.AddColumn(new rrTableColumn("CurrentQtyCounted", "Current Qty Counted", rrTableColumnType.Currency));
            // CurrentCountDate is the only Date-typed column in this set; every other time value
            // here would use DateTime.
            table.AddColumn(new rrTableColumn("CurrentCountDate", "Current Count Date", rrTableColumnType.Date));
            // Each relation pairs a joined table's ID with the foreign key column in this set, for
            // example Item.ID with ItemID. Without them the Department and Category names above
            // have no table to come from.
            table.AddRelation(new rrTableRelation("Item", "ID", "ItemID"));
            table.AddRelation(new rrTableRelation("Department", "ID", "DepartmentID"));
            table.AddRelation(new rrTableRelation("Category", "ID", "CategoryID"));
        }
        /// <summary>
        /// Builds an order-based cost analysis set. Number and Status come from the "A" source,
        /// Supplier comes from Supplier.Code, and both date-created columns are drawn from
        /// POD_Invoice. No relations are added, so the caller's table must already supply the joins
        /// these names refer to.
        /// </summary>
        private void AddCostAnalysisColumns(rrTable table)
        {
            table.AddColumn(new rrTableColumn("Number", "Number", rrTableColumnType.Code, "A", "Number"));            
            // Status passes both a source pair, "A" and "Status", and an option list from
            // TBL_ORDER_STATUS_OPTION; DelStatus and InvStatus below pass only the list.
            table.AddColumn(new rrTableColumn("Status", "Status", rrTableColumnType.Option, "A", "Status", 0, 
                TextResource["TBL_ORDER_STATUS_OPTION"]));
            table.AddColumn(new rrTableColumn("DelStatus", "Delivery Status", rrTableColumnType.Option, 0,
                TextResource["TBL_ORDER_DELSTATUS_OPTION"]));
            table.AddColumn(new rrTableColumn("InvStatus", "Invoice Status", rrTableColumnType.Option, 0,
                TextResource["TBL_ORDER_INVSTATUS_OPTION"]));        
            table.AddColumn(new rrTableColumn("Supplier", "Supplier", rrTableColumnType.Code, "Supplier", "Code", 1, "Supplier"));

            // DateCreated and InvoiceCreated both point at POD_Invoice.DateCreated, so the same
            // value appears under two captions; TimeDelay's DateCreated instead comes without a
            // source pair.
            table.AddColumn(new rrTableColumn("DateCreated", "Date Created", rrTableColumnType.DateTime, "POD_Invoice", "DateCreated", 1, "POD_Invoice"));
            table.AddColumn(new rrTableColumn("InvoiceCreated", "Invoice Created", rrTableColumnType.DateTime, "POD_Invoice", "DateCreated", 1, "POD_Invoice"));

            table.AddColumn(new rrTableColumn("OrderDate", "Order Date", rrTableColumnType.DateTime));
            table.AddColumn(new rrTableColumn("RequiredDate", "Required Date", rrTableColumnType.DateTime));
            table.AddColumn(new rrTableColumn("ItemCode", "Item Lookup Code", rrTableColumnType.Code, "Item", "ItemLookupCode", 1, "Item"));
            // Quantity comes from POD_OrderEntry.Quantity and ItemCode from Item.ItemLookupCode,
            // so each row is at order-entry level rather than order level.
            table.AddColumn(new rrTableColumn("Quantity", "Quantity", rrTableColumnType.Currency, "POD_OrderEntry", "Quantity", 1, "POD_OrderEntry"));
        }

        /// <summary>
        /// Matches the cost analysis columns except that DateCreated carries no source pair and
        /// there is no InvoiceCreated column. Like cost analysis it adds no relations, so any joins
        /// to Supplier, Item or POD_OrderEntry must already exist on the caller's table.
        /// </summary>
        private void AddTimeDelayColumns(rrTable table)
        {
            table.AddColumn(new rrTableColumn("Number", "Number", rrTableColumnType.Code, "A", "Number"));
            table.AddColumn(new rrTableColumn("Status", "Status", rrTableColumnType.Option, "A", "Status", 0,
                TextResource["TBL_ORDER_STATUS_OPTION"]));
            table.AddColumn(new rrTableColumn("DelStatus", "Delivery Status", rrTableColumnType.Option, 0,
                TextResource["TBL_ORDER_DELSTATUS_OPTION"]));
            table.AddColumn(new rrTableColumn("InvStatus", "Invoice Status", rrTableColumnType.Option, 0,
                TextResource["TBL_ORDER_INVSTATUS_OPTION"]));
            table.AddColumn(new rrTableColumn("Supplier", "Supplier", rrTableColumnType.Code, "Supplier", "Code", 1, "Supplier"));
            table.AddColumn(new rrTableColumn("DateCreated", "Date Created", rrTableColumnType.DateTime));
            table.AddColumn(new rrTableColumn("OrderDate", "Order Date", rrTableColumnType.DateTime));
            table.AddColumn(new rrTableColumn("RequiredDate", "Required Date", rrTableColumnType.DateTime));
            table.AddColumn(new rrTableColumn("ItemCode", "Item Lookup Code", rrTableColumnType.Code, "Item", "ItemLookupCode", 1, "Item"));
            table.AddColumn(new rrTableColumn("Quantity", "Quantity", rrTableColumnType.Currency, "POD_OrderEntry", "Quantity", 1, "POD_OrderEntry"));
        }

        #endregion
        #region Tables
        #region Charge

        /// <summary>
        /// Shows the pattern most Get methods follow. Create the table with its name, caption and
        /// "ID" key, then fill it through the Add helper that AddColumns also uses. The indexer and
        /// AddColumns therefore stay in step for the "charge" key.
        /// </summary>
        private rrTable GetChargeTable()
        {
            // The three constructor strings are the table name POA_Charge, the caption Charge and
            // the key column ID; later joins refer to this table as POA_Charge.
            rrTable table = new rrTable("POA_Charge", "Charge", "ID");
            AddChargeColumns(table);
            return table;
        }

        /// <summary>
        /// Code and Description carry the "A" source pair while ExtendedDescription and Inactive do
        /// not, so only the first two name a source column explicitly.
        /// </summary>
        private void AddChargeColumns(rrTable table)
        {
            table.AddColumn(new rrTableColumn("Code", "Code", rrTableColumnType.Code, "A", "Code"));
            table.AddColumn(new rrTableColumn("Description", "Description", rrTableColumnType.String, "A", "Description"));
            table.AddColumn(new rrTableColumn("ExtendedDescription", "Ext. Description", rrTableColumnType.String));
            table.AddColumn(new rrTableColumn("Inactive", "Inactive", rrTableColumnType.Boolean));
        }

        #endregion
        #region Purchaser

        /// <summary>
        /// Built on POA_Purchaser; the order, invoice and receipt tables join to it through
        /// PurchaserID relations named POA_Purchaser.
        /// </summary>
        private rrTable GetPurchaserTable()
        {
            rrTable table = new rrTable("POA_Purchaser", "Purchaser", "ID");
            AddPurchaserColumns(table);
            return table;
        }

        /// <summary>
        /// Five plain columns with no relations; both the indexer's "purchaser" key and AddColumns'
        /// PURCHASER key come through here.
        /// </summary>
        private void AddPurchaserColumns(rrTable table)
        {
            table.AddColumn(new rrTableColumn("Code", "Code", rrTableColumnType.Code));
            table.AddColumn(new rrTableColumn("Name", "Name", rrTableColumnType.String));
            table.AddColumn(new rrTableColumn("Telephone", "Telephone", rrTableColumnType.String));
            table.AddColumn(new rrTableColumn("EmailAddress", "E-Mail", rrTableColumnType.String));
            table.AddColumn(new rrTableColumn("Inactive", "Inactive", rrTableColumnType.Boolean));
        }

        #endregion
        #region PayTerm

        /// <summary>
        /// Built on POA_PayTerm, which order, order entry and invoice tables join through
        /// PayTermID.
        /// </summary>
        private rrTable GetPayTermTable()
        {
            rrTable table = new rrTable("POA_PayTerm", "Pay Term", "ID");
            AddPayTermColumns(table);
            return table;
        }

        /// <summary>
        /// Same shape as the ship via columns: Code, Name and an Inactive flag, with no relations.
        /// </summary>
        private void AddPayTermColumns(rrTable table)
        {
            table.AddColumn(new rrTableColumn("Code", "Code", rrTableColumnType.Code));
            table.AddColumn(new rrTableColumn("Name", "Name", rrTableColumnType.String));
            table.AddColumn(new rrTableColumn("Inactive", "Inactive", rrTableColumnType.Boolean));
        }

        #endregion
        #region Store

        /// <summary>
        /// Uses AddStoreColumns from the invoice and store region below. AddColumns has no STORE
        /// case, so a caller-owned table cannot get these columns through that entry point.
        /// </summary>
        private rrTable GetStoreTable()
        {
            rrTable table = new rrTable("Store", "Store", "ID");
            AddStoreColumns(table);
            return table;
        }

        #endregion
        #region ShipVia

        /// <summary>
        /// Built on POA_ShipVia, which order, receipt and receipt entry tables join through
        /// ShipViaID.
        /// </summary>
        private rrTable GetShipViaTable()
        {
            rrTable table = new rrTable("POA_ShipVia", "Ship Via", "ID");
            AddShipViaColumns(table);
            return table;
        }

        /// <summary>
        /// Identical in shape to AddPayTermColumns; the two are kept separate so either can change
        /// alone.
        /// </summary>
        private void AddShipViaColumns(rrTable table)
        {
            table.AddColumn(new rrTableColumn("Code", "Code", rrTableColumnType.Code));
            table.AddColumn(new rrTableColumn("Name", "Name", rrTableColumnType.String));
            table.AddColumn(new rrTableColumn("Inactive", "Inactive", rrTableColumnType.Boolean));
        }

        #endregion
        #region Invoice and Store Columns

        /// <summary>
        /// Flat invoice header fields, reached only through AddColumns with "POD_INVOICE". Supplier
        /// and purchaser appear as plain string codes, not joined lookups, and no relations are
        /// added.
        /// </summary>
        private void AddInvoiceHeaderColumns(rrTable table)
        {
            table.AddColumn(new rrTableColumn("Number", "Number", rrTableColumnType.String));
            table.AddColumn(new rrTableColumn("SupplierCode", "SupplierCode", rrTableColumnType.String));
            table.AddColumn(new rrTableColumn("SupplierInvNo", "SupplierInvNo", rrTableColumnType.String));
            table.AddColumn(new rrTableColumn("SupplierInvDate", "SupplierInvDate", rrTableColumnType.DateTime));
            table.AddColumn(new rrTableColumn("DatePosted", "DatePosted", rrTableColumnType.DateTime));
            table.AddColumn(new rrTableColumn("Reference", "Reference", rrTableColumnType.String));
            table.AddColumn(new rrTableColumn("PurchaserCode", "PurchaserCode", rrTableColumnType.String));
            // Status is a bare Integer here, with no option list; the full Invoice table turns it
            // into an Option column with TBL_INVOICE_STATUS_OPTION.
            table.AddColumn(new rrTableColumn("Status", "Status", rrTableColumnType.Integer));            
            table.AddColumn(new rrTableColumn("OrderNo", "OrderNo", rrTableColumnType.String));
            table.AddColumn(new rrTableColumn("ShipTo", "ShipTo", rrTableColumnType.String));
            table.AddColumn(new rrTableColumn("AddrTo", "AddrTo", rrTableColumnType.String));            
        }

        /// <summary>
        /// Plain string columns for a store's address and contact data; only GetStoreTable calls
        /// this.
        /// </summary>
        private void AddStoreColumns(rrTable table)
        {
            table.AddColumn(new rrTableColumn("Name", "Name", rrTableColumnType.String));
            table.AddColumn(new rrTableColumn("Address1", "Address", rrTableColumnType.String));
            table.AddColumn(new rrTableColumn("City", "City", rrTableColumnType.String));
            table.AddColumn(new rrTableColumn("Region", "Region", rrTableColumnType.String));
            table.AddColumn(new rrTableColumn("State", "State", rrTableColumnType.String));
            table.AddColumn(new rrTableColumn("Zip", "Zip", rrTableColumnType.String));
            table.AddColumn(new rrTableColumn("PhoneNumber", "PhoneNumber", rrTableColumnType.String));
            table.AddColumn(new rrTableColumn("FaxNumber", "FaxNumber", rrTableColumnType.String));
        }

        #endregion
        #region Item

        /// <summary>
        /// Builds the full Item schema. AddItemColumns registers Alias, Department and Category
        /// relations. This method then adds relations of its own, among them Supplier on
        /// SupplierID, which the Supplier column's reference to the Supplier table needs.
        /// </summary>
        private rrTable GetItemTable()
        {
            rrTable table = new rrTable("Item", "Item", "ID");
            AddItemColumns(table);
            table.AddRelation(new rrTableRelation("Department", "ID", "DepartmentID"));
            table.AddRelation(new rrTableRelation("Category", "ID", "CategoryID"));
            table.AddRelation(new rrTableRelation("Supplier", "ID", "SupplierID"));

            return table;
        }

        /// <summary>
        /// Starts from GetItemTable and appends label-specific columns. This works only because
        /// GetItemTable returns a new table each time; appending to a shared instance would leak
        /// these columns into every later "item" lookup.
        /// </summary>
        private rrTable GetItemForLabelWizardTable()
        {
            rrTable table = GetItemTable();
            // The columns after this point exist only on the label wizard variant, so a plain
            // "item" lookup has no price bounds, sale dates, notes or web flag.
            table.AddColumn(new rrTableColumn("Inactive", "Inactive", rrTableColumnType.Boolean));
            table.AddColumn(new rrTableColumn("PriceLowerBound", "PriceLowerBound", rrTableColumnType.Currency));
            table.AddColumn(new rrTableColumn("PriceUpperBound", "PriceUpperBound", rrTableColumnType.Currency));
            table.AddColumn(new rrTableColumn("SalePrice", "Sale Price", rrTableColumnType.Currency));
            table.AddColumn(new rrTableColumn("SaleStartDate", "Sale Start Date", rrTableColumnType.Date));
            table.AddColumn(new rrTableColumn("SaleEndDate", "Sale End Date", rrTableColumnType.Date));
            table.AddColumn(new rrTableColumn("Notes", "Item Notes", rrTableColumnType.String));
            table.AddColumn(new rrTableColumn("WebItem", "Web Item", rrTableColumnType.Boolean));
            return table;
        }

        /// <summary>
        /// Adds the standard item columns and the relations the joined ones need. It is shared by
        /// GetItemTable and the ITEM case of AddColumns, so a column added here reaches both.
        /// </summary>
        private void AddItemColumns(rrTable table)
        {
            table.AddColumn(new rrTableColumn("ItemLookupCode", "Item Lookup Code", rrTableColumnType.Code));
            // A positional option list with a 0 marker, unlike the value:name pairs built in
            // AddAdvancedItemUpdateColumns; entries are listed in the order the Item Type choices
            // are offered.
            table.AddColumn(new rrTableColumn("ItemType", "Item Type", rrTableColumnType.Option, 0, "Standard;Serialized;Matrix;Kit;LotMatrix;Gasoline;Weighed;NonInventory;Assembly;Voucher"));
            table.AddColumn(new rrTableColumn("Description", "Description", rrTableColumnType.String));
            table.AddColumn(new rrTableColumn("BinLocation", "BinLocation", rrTableColumnType.String));
            // The pattern throughout this class is that a 1 marker comes with a lookup name such
            // as "Department", and a 0 marker with a literal list or resource text.
            table.AddColumn(new rrTableColumn("DepartmentID", "Department", rrTableColumnType.Option, "A", "DepartmentID", 1, "Department"));
            table.AddColumn(new rrTableColumn("CategoryID", "Category", rrTableColumnType.Option, "A", "CategoryID", 1, "Category"));
            table.AddColumn(new rrTableColumn("Supplier", "Supplier", rrTableColumnType.Code, "Supplier", "Code", 1, "Supplier"));
            table.AddColumn(new rrTableColumn("Price", "Price", rrTableColumnType.Currency));
            table.AddColumn(new rrTableColumn("Cost", "Cost", rrTableColumnType.Currency));
            table.AddColumn(new rrTableColumn("LastCost", "LastCost", rrTableColumnType.Currency));
            table.AddColumn(new rrTableColumn("ReplacementCost", "ReplacementCost", rrTableColumnType.Currency));
            // Quantity carries the "A" source pair and the "Item" lookup, while the other stock
            // figures around it are plain Currency columns.
            table.AddColumn(new rrTableColumn("Quantity", "Quantity", rrTableColumnType.Currency, "A", "Quantity", 1, "Item"));
            table.AddColumn(new rrTableColumn("QuantityCommitted", "QuantityCommitted", rrTableColumnType.Currency));
            table.AddColumn(new rrTableColumn("ReorderPoint", "ReorderPoint", rrTableColumnType.Currency));
            table.AddColumn(new rrTableColumn("RestockLevel", "RestockLevel", rrTableColumnType.Currency));
            table.AddColumn(new rrTableColumn("Weight", "Weight", rrTableColumnType.Currency));
            table.AddColumn(new rrTableColumn("TareWeight", "TareWeight", rrTableColumnType.Currency));
            table.AddColumn(new rrTableColumn("TareWeightPercent", "TareWeightPercent", rrTableColumnType.Currency));
            table.AddColumn(new rrTableColumn("ExtendedDescription", "ExtendedDescription", rrTableColumnType.String));
            table.AddColumn(new rrTableColumn("SubDescription1", "SubDescription1", rrTableColumnType.String));
            table.AddColumn(new rrTableColumn("SubDescription2", "SubDescription2", rrTableColumnType.String));
            table.AddColumn(new rrTableColumn("SubDescription3", "SubDescription3", rrTableColumnType.String));
            table.AddColumn(new rrTableColumn("SerialNumberCount", "SerialNumberCount", rrTableColumnType.Integer));
            table.AddColumn(new rrTableColumn("LastReceived", "LastReceived", rrTableColumnType.DateTime));
            table.AddColumn(new rrTableColumn("LastUpdated", "LastUpdated", rrTableColumnType.DateTime));
            table.AddColumn(new rrTableColumn("LastSold", "LastSold", rrTableColumnType.DateTime));
            table.AddColumn(new rrTableColumn("datecreated", "Datecreated", rrTableColumnType.DateTime));
            // Alias is drawn from the Alias table, whose relation is added below with reversed
            // keys: Alias.ItemID matches this table's ID, so an item with several aliases can join
            // to several rows.
            table.AddColumn(new rrTableColumn("Alias", "Alias", rrTableColumnType.String, "Alias", "Alias", 1, "Alias"));
            table.AddColumn(new rrTableColumn("BlockSalesReason", "Block Sales Reason", rrTableColumnType.String));
            table.AddColumn(new rrTableColumn("BlockSalesType", "Block Sales", rrTableColumnType.Boolean));
            table.AddColumn(new rrTableColumn("BlockSalesBeforeDate", "Block Sales Before Date", rrTableColumnType.DateTime));
            table.AddColumn(new rrTableColumn("BlockSalesAfterDate", "Block Sales After Date", rrTableColumnType.DateTime));

            // The Department and Category relations after this line are repeated by GetItemTable
            // and GetAdvancedItemUpdateTable, which add their own copies alongside Supplier.
            table.AddRelation(new rrTableRelation("Alias", "ItemID", "ID"));
            table.AddRelation(new rrTableRelation("Department", "ID", "DepartmentID"));
            table.AddRelation(new rrTableRelation("Category", "ID", "CategoryID"));

        }

        /// <summary>
        /// Builds the Item schema for the advanced update and points plan wizard keys. It shares
        /// the Item table name with GetItemTable but uses its own column helper, so the two lists
        /// can drift apart; notably this one has no Alias or block-sales columns.
        /// </summary>
        private rrTable GetAdvancedItemUpdateTable()
        {
            rrTable table = new rrTable("Item", "Item", "ID");
            AddAdvancedItemUpdateColumns(table);
            table.AddRelation(new rrTableRelation("Department", "ID", "DepartmentID"));
            table.AddRelation(new rrTableRelation("Category", "ID", "CategoryID"));
            table.AddRelation(new rrTableRelation("Supplier", "ID", "SupplierID"));
            return table;
        }

        /// <summary>
        /// Column list for the update wizard. It mirrors AddItemColumns but computes the ItemType
        /// options from the ItemType enum instead of a fixed string. Department and Category here
        /// are plain lookups without a source pair.
        /// </summary>
        private void AddAdvancedItemUpdateColumns(rrTable table)
        {
            table.AddColumn(new rrTableColumn("ItemLookupCode", "Item Lookup Code", rrTableColumnType.Code));

            // Enum.GetNames returns the names in the order of their underlying values, so list
            // positions follow the enum's value order before any removal.
            List<string> names = new List<string>(Enum.GetNames(typeof(ItemType)));
            
            // The three removals run one after another on the shrinking list. RemoveAt(2) drops
            // the original third name. Index 3 is then the original fifth name, and index 6 is
            // finally the original ninth, so original positions 2, 4 and 8 go. The enum needs at
            // least nine names, or the last call throws ArgumentOutOfRangeException.
            names.RemoveAt(2);
            names.RemoveAt(3);
            names.RemoveAt(6);

            // Builds "value:name" pairs joined by semicolons. For two remaining names X and Y
            // whose values are 0 and 1, the loop yields "0:X" and then "0:X;1:Y".
            string enumString = string.Empty;
            foreach (string item in names)
            {
                // Each entry carries the number FormHelper.GetEnumValueIndex returns for its name,
                // so the pairing no longer depends on where the name sits in the shortened list.
                int value = FormHelper.GetEnumValueIndex(item, typeof(ItemType));
                // An empty enumString marks the first entry, which is written without a leading
                // separator; every later entry is prefixed with ";". If names were empty the
                // result would stay string.Empty.
                if (string.IsNullOrEmpty(enumString))
                {
                    enumString = value + ":" + item;
                    continue;
                }

                enumString += ";" + value + ":" + item;
            }

            // Uses 9 as the marker value where other option columns here pass 0 or 1, together
            // with the value:name string built above.
            table.AddColumn(new rrTableColumn("ItemType", "Item Type", rrTableColumnType.Option, 9, enumString));
            table.AddColumn(new rrTableColumn("Description", "Description", rrTableColumnType.String));
            table.AddColumn(new rrTableColumn("BinLocation", "BinLocation", rrTableColumnType.String));
            table.AddColumn(new rrTableColumn("DepartmentID", "Department", rrTableColumnType.Option, 1, "Department"));
            table.AddColumn(new rrTableColumn("CategoryID", "Category", rrTableColumnType.Option, 1, "Category"));

            table.AddColumn(new rrTableColumn("Supplier", "Supplier", rrTableColumnType.Code, "Supplier", "Code", 1, "Supplier"));

            table.AddColumn(new rrTableColumn("Price", "Price", rrTableColumnType.Currency));
            table.AddColumn(new rrTableColumn("Cost", "Cost", rrTableColumnType.Currency));
            table.AddColumn(new rrTableColumn("LastCost", "LastCost", rrTableColumnType.Currency));
            table.AddColumn(new rrTableColumn("ReplacementCost", "ReplacementCost", rrTableColumnType.Currency));
            table.AddColumn(new rrTableColumn("Quantity", "Quantity", rrTableColumnType.Currency));
            table.AddColumn(new rrTableColumn("QuantityCommitted", "QuantityCommitted", rrTableColumnType.Currency));
            table.AddColumn(new rrTableColumn("ReorderPoint", "ReorderPoint", rrTableColumnType.Currency));
            table.AddColumn(new rrTableColumn("RestockLevel", "RestockLevel", rrTableColumnType.Currency));
            table.AddColumn(new rrTableColumn("Weight", "Weight", rrTableColumnType.Currency));
            table.AddColumn(new rrTableColumn("TareWeight", "TareWeight", rrTableColumnType.Currency));
            table.AddColumn(new rrTableColumn("TareWeightPercent", "TareWeightPercent", rrTableColumnType.Currency));            
            table.AddColumn(new rrTableColumn("ExtendedDescription", "ExtendedDescription", rrTableColumnType.String));
            table.AddColumn(new rrTableColumn("SubDescription1", "SubDescription1", rrTableColumnType.String));
            table.AddColumn(new rrTableColumn("SubDescription2", "SubDescription2", rrTableColumnType.String));
            table.AddColumn(new rrTableColumn("SubDescription3", "SubDescription3", rrTableColumnType.String));
            table.AddColumn(new rrTableColumn("SerialNumberCount", "SerialNumberCount", rrTableColumnType.Integer));
            table.AddColumn(new rrTableColumn("LastReceived", "LastReceived", rrTableColumnType.DateTime));
            table.AddColumn(new rrTableColumn("LastUpdated", "LastUpdated", rrTableColumnType.DateTime));
            table.AddColumn(new rrTableColumn("LastSold", "LastSold", rrTableColumnType.DateTime));
            table.AddColumn(new rrTableColumn("datecreated", "Datecreated", rrTableColumnType.DateTime));
        }

        #endregion

        #region SerialLookup

        /// <summary>
        /// Columns for a serial-number lookup, reached through AddColumns with "BBITEM". Item,
        /// RRBB_ItemSerialProperties, Transaction, pop_RRBBTransaction and Customer fields are all
        /// named by table and column. No relations are added, so the caller's table must already
        /// provide those joins.
        /// </summary>
        private void AddSerialLookupColumns(rrTable table)
        {
            table.AddColumn(new rrTableColumn("SerialNumber", "Serial Number", rrTableColumnType.String));
            table.AddColumn(new rrTableColumn("ItemLookupCode", "Item Lookup Code", rrTableColumnType.Code, "Item", "ItemLookupCode", 1, "Item"));
            table.AddColumn(new rrTableColumn("Description", "Description", rrTableColumnType.String, "Item", "Description", 1, "Item"));
            // Status is a positional literal list of four states; the sales and receipt variants
            // below have no Status column at all.
            table.AddColumn(new rrTableColumn("Status", "Status", rrTableColumnType.Option, 0, "Available;Sold;Transferred Out;Offline"));
            table.AddColumn(new rrTableColumn("ActualCost", "ActualCost", rrTableColumnType.Currency,
                "RRBB_ItemSerialProperties", "ActualCost", 1, "RRBB_ItemSerialProperties"));
            table.AddColumn(new rrTableColumn("ReSalePrice", "ReSalePrice", rrTableColumnType.Currency,
                "RRBB_ItemSerialProperties", "ReSalePrice", 1, "RRBB_ItemSerialProperties"));
            table.AddColumn(new rrTableColumn("Notes", "Notes", rrTableColumnType.String,
                "RRBB_ItemSerialProperties", "Notes", 1, "RRBB_ItemSerialProperties"));
            // Transactionnumber and NewTime come from two different transaction tables,
            // Transaction and pop_RRBBTransaction, named explicitly on each column.
            table.AddColumn(new rrTableColumn("Transactionnumber", "Transaction number", rrTableColumnType.Integer,
                "Transaction", "Transactionnumber", 1, "Transaction"));
            table.AddColumn(new rrTableColumn("NewTime", "Transaction time", rrTableColumnType.Date,
                "pop_RRBBTransaction", "NewTime", 1, "pop_RRBBTransaction"));
            // Customer shows the customer's AccountNumber rather than an ID, taken from the
            // Customer table.
            table.AddColumn(new rrTableColumn("Customer", "Customer", rrTableColumnType.Code, "Customer", "AccountNumber", 1, "Customer"));
        }

        #endregion
        #region SerialSales

        /// <summary>
        /// Columns for serialised sales, reached through "BBSALE". It differs from the lookup set
        /// by taking SerialNumber from RR_SerialEntry, dropping Status and adding Department and
        /// Category from their ID columns.
        /// </summary>
        private void AddSerialSalesColumns(rrTable table)
        {
            // SerialNumber names RR_SerialEntry as its source here, whereas the lookup and receipt
            // sets use a plain SerialNumber column.
            table.AddColumn(new rrTableColumn("SerialNumber", "Serial Number", rrTableColumnType.String, "RR_SerialEntry", "SerialNumber", 1, "RR_SerialEntry"));
            table.AddColumn(new rrTableColumn("ItemLookupCode", "Item Lookup Code", rrTableColumnType.Code, "Item", "ItemLookupCode", 1, "Item"));
            table.AddColumn(new rrTableColumn("Description", "Description", rrTableColumnType.String, "Item", "Description", 1, "Item"));
            table.AddColumn(new rrTableColumn("ActualCost", "ActualCost", rrTableColumnType.Currency,
                "RRBB_ItemSerialProperties", "ActualCost", 1, "RRBB_ItemSerialProperties"));
            table.AddColumn(new rrTableColumn("ReSalePrice", "ReSalePrice", rrTableColumnType.Currency,
                "RRBB_ItemSerialProperties", "ReSalePrice", 1, "RRBB_ItemSerialProperties"));
            table.AddColumn(new rrTableColumn("Notes", "Notes", rrTableColumnType.String,
                "RRBB_ItemSerialProperties", "Notes", 1, "RRBB_ItemSerialProperties"));
            table.AddColumn(new rrTableColumn("Transactionnumber", "Transaction number", rrTableColumnType.Integer,
                "Transaction", "Transactionnumber", 1, "Transaction"));
            table.AddColumn(new rrTableColumn("NewTime", "Transaction time", rrTableColumnType.Date,
                "pop_RRBBTransaction", "NewTime", 1, "pop_RRBBTransaction"));
            // DepartmentID and CategoryID name Department.ID and Category.ID as sources with
            // lookups of the same names, so they show as option lists, not raw numbers.
            table.AddColumn(new rrTableColumn("DepartmentID", "Department", rrTableColumnType.Option, "Department", "ID", 1, "Department"));
            table.AddColumn(new rrTableColumn("CategoryID", "Category", rrTableColumnType.Option, "Category", "ID", 1, "Category"));

            table.AddColumn(new rrTableColumn("Customer", "Customer", rrTableColumnType.Code, "Customer", "AccountNumber", 1, "Customer"));
        }

        #endregion
        #region SerialReceipts

        /// <summary>
        /// Columns for serialised receipts, reached through "BBSTOCK". It matches the sales set
        /// except that SerialNumber is a plain column. Both name the same joined tables and add no
        /// relations.
        /// </summary>
        private void AddSerialReceiptsColumns(rrTable table)
        {
            table.AddColumn(new rrTableColumn("SerialNumber", "Serial Number", rrTableColumnType.String));
            table.AddColumn(new rrTableColumn("ItemLookupCode", "Item Lookup Code", rrTableColumnType.Code, "Item", "ItemLookupCode", 1, "Item"));
            table.AddColumn(new rrTableColumn("Description", "Description", rrTableColumnType.String, "Item", "Description", 1, "Item"));
            table.AddColumn(new rrTableColumn("ActualCost", "ActualCost", rrTableColumnType.Currency,
                "RRBB_ItemSerialProperties", "ActualCost", 1, "RRBB_ItemSerialProperties"));
            table.AddColumn(new rrTableColumn("ReSalePrice", "ReSalePrice", rrTableColumnType.Currency,
                "RRBB_ItemSerialProperties", "ReSalePrice", 1, "RRBB_ItemSerialProperties"));
            table.AddColumn(new rrTableColumn("Notes", "Notes", rrTableColumnType.String,
                "RRBB_ItemSerialProperties", "Notes", 1, "RRBB_ItemSerialProperties"));
            table.AddColumn(new rrTableColumn("Transactionnumber", "Transaction number", rrTableColumnType.Integer,
                "Transaction", "Transactionnumber", 1, "Transaction"));
            table.AddColumn(new rrTableColumn("NewTime", "Transaction time", rrTableColumnType.Date,
                "pop_RRBBTransaction", "NewTime", 1, "pop_RRBBTransaction"));
            table.AddColumn(new rrTableColumn("DepartmentID", "Department", rrTableColumnType.Option, "Department", "ID", 1, "Department"));
            table.AddColumn(new rrTableColumn("CategoryID", "Category", rrTableColumnType.Option, "Category", "ID", 1, "Category"));

            table.AddColumn(new rrTableColumn("Customer", "Customer", rrTableColumnType.Code, "Customer", "AccountNumber", 1, "Customer"));
        }

        #endregion
        #region Matrix

        /// <summary>
        /// Built on ItemClass but captioned Matrix, with only plain columns and no relations.
        /// SupplierID is therefore shown as a raw Integer, not a lookup.
        /// </summary>
        private rrTable GetMatrixTable()
        {
            rrTable table = new rrTable("ItemClass", "Matrix", "ID");
            table.AddColumn(new rrTableColumn("ItemLookupCode", "Item Lookup Code", rrTableColumnType.Code));
            // ClassType has three positional choices, a shorter list than the item type lists
            // elsewhere.
            table.AddColumn(new rrTableColumn("ClassType", "Class Type", rrTableColumnType.Option, 0, "Matrix;Assembly;LotMatrix"));
            table.AddColumn(new rrTableColumn("Description", "Description", rrTableColumnType.String));
            table.AddColumn(new rrTableColumn("Dimensions", "Dimensions", rrTableColumnType.Integer));
            table.AddColumn(new rrTableColumn("Title1", "Title1", rrTableColumnType.String));
            table.AddColumn(new rrTableColumn("Title2", "Title2", rrTableColumnType.String));
            table.AddColumn(new rrTableColumn("Title3", "Title3", rrTableColumnType.String));
            table.AddColumn(new rrTableColumn("SupplierID", "SupplierID", rrTableColumnType.Integer));

            return table;
        }
        #endregion
        #region SupplierList

        /// <summary>
        /// Supplier-to-item link rows from SupplierList. Item fields are named against the Item
        /// table and the supplier through a lookup. The two relations at the end join Item on
        /// ItemID and Supplier on SupplierID to supply them.
        /// </summary>
        private rrTable GetSupplierItemTable()
        {
            rrTable table = new rrTable("SupplierList", "SupplierList", "ID");
            table.AddColumn(new rrTableColumn("SupplierID", "Supplier", rrTableColumnType.Option, "A", "SupplierID", 1, "Supplier"));
            table.AddColumn(new rrTableColumn("ItemLookupCode", "Item Lookup Code", rrTableColumnType.Code, "Item", "ItemLookupCode"));
            // Repeats the ten-name item type list from AddItemColumns but names Item.ItemType as
            // its source, so the value is read from the joined item.
            table.AddColumn(new rrTableColumn("ItemType", "Item Type", rrTableColumnType.Option, "Item", "ItemType", 0,
                        "Standard;Serialized;Matrix;Kit;LotMatrix;Gasoline;Weighed;NonInventory;Assembly;Voucher"));
            table.AddColumn(new rrTableColumn("Description", "Description", rrTableColumnType.String, "Item", "Description"));
            table.AddColumn(new rrTableColumn("ReorderNumber", "Reorder Number", rrTableColumnType.String));
            table.AddColumn(new rrTableColumn("MinimumOrder", "Minimum Order", rrTableColumnType.Integer));
            table.AddColumn(new rrTableColumn("MasterPackQuantity", "MPQ", rrTableColumnType.Integer));
            table.AddRelation(new rrTableRelation("Item", "ID", "ItemID"));
            table.AddRelation(new rrTableRelation("Supplier", "ID", "SupplierID"));
            return table;
        }
        #endregion
        #region Order
        /// <summary>
        /// Builds the purchase order header on POD_Order. After the columns it joins Supplier,
        /// purchaser, ship via, pay term and currency by their ID columns, and Customer on
        /// LocationID. The Customer join is limited to rows whose LocationType is 1.
        /// </summary>
        private rrTable GetOrderTable()
        {
            rrTable table = new rrTable("POD_Order", "Order", "ID");
            AddOrderColumns(table);
            table.AddRelation(new rrTableRelation("Supplier", "ID", "SupplierID"));
            // The filter "[LocationType] = 1" restricts the Customer join, so orders with any
            // other LocationType get no customer row and their Customer column stays empty.
            table.AddRelation(new rrTableRelation("Customer", "ID", "LocationID",
                false, "[LocationType] = 1"));
            table.AddRelation(new rrTableRelation("POA_Purchaser", "ID", "PurchaserID"));
            table.AddRelation(new rrTableRelation("POA_ShipVia", "ID", "ShipViaID"));
            table.AddRelation(new rrTableRelation("POA_PayTerm", "ID", "PayTermID"));
            table.AddRelation(new rrTableRelation("Currency", "ID", "CurrencyID"));
            return table;
        }

        /// <summary>
        /// Order header columns shared by GetOrderTable and the ORDER case of AddColumns. Its
        /// option lists come from the TBL_ORDER_* resource keys, so their text follows the
        /// session's TextApp.
        /// </summary>
        private void AddOrderColumns(rrTable table)
        {
            // DocType and SupplierID carry null captions, unlike the captioned columns around
            // them; Supplier itself is shown through Supplier.Code next to the raw SupplierID.
            table.AddColumn(new rrTableColumn("DocType", null, rrTableColumnType.Option, 0, TextResource["TBL_ORDER_DOCTYPE_OPTION"]));
            table.AddColumn(new rrTableColumn("Number", "Number", rrTableColumnType.Code));
            table.AddColumn(new rrTableColumn("Status", "Status", rrTableColumnType.Option, 0, TextResource["TBL_ORDER_STATUS_OPTION"]));
            table.AddColumn(new rrTableColumn("DelStatus", "Delivery Status", rrTableColumnType.Option, 0, TextResource["TBL_ORDER_DELSTATUS_OPTION"]));
            table.AddColumn(new rrTableColumn("InvStatus", "Invoice Status", rrTableColumnType.Option, 0, TextResource["TBL_ORDER_INVSTATUS_OPTION"]));
            table.AddColumn(new rrTableColumn("SupplierID", null, rrTableColumnType.Integer));
            table.AddColumn(new rrTableColumn("Supplier", "Supplier", rrTableColumnType.Code, "Supplier", "Code", 1, "Supplier"));
            table.AddColumn(new rrTableColumn("DateCreated", "Date Created", rrTableColumnType.DateTime));
            table.AddColumn(new rrTableColumn("OrderDate", "Order Date", rrTableColumnType.DateTime));
            table.AddColumn(new rrTableColumn("RequiredDate", "Required Date", rrTableColumnType.DateTime));
            table.AddColumn(new rrTableColumn("LocationType", "Location Type", rrTableColumnType.Option, 0, TextResource["TBL_ORDER_LOCTYPE_OPTION"]));
            // Customer reads AccountNumber from the Customer table, which GetOrderTable joins only
            // for LocationType 1, so the value depends on that filter.
            table.AddColumn(new rrTableColumn("Customer", "Customer", rrTableColumnType.Code, "Customer", "AccountNumber", 1, "Customer"));
            table.AddColumn(new rrTableColumn("Reference", "Reference", rrTableColumnType.String));
            table.AddColumn(new rrTableColumn("PurchaserID", "Purchaser", rrTableColumnType.Option, 1, "Purchaser"));
            table.AddColumn(new rrTableColumn("Requisitioner", "Requisitioner", rrTableColumnType.String));
            table.AddColumn(new rrTableColumn("ShipViaID", "Ship Via", rrTableColumnType.Option, 1, "ShipVia"));
            table.AddColumn(new rrTableColumn("FOBPoint", "FOBPoint", rrTableColumnType.String));
            table.AddColumn(new rrTableColumn("Freight", "Freight", rrTableColumnType.String));
            table.AddColumn(new rrTableColumn("PayTermID", "Pay Terms", rrTableColumnType.Option, 1, "PayTerm"));
            // CurrencyID names the Supplier table's CurrencyID as its source, not the order's own,
            // while the Currency relation joins on this table's CurrencyID.
            table.AddColumn(new rrTableColumn("CurrencyID", "Currency", rrTableColumnType.Option, "Supplier", "CurrencyID", 1, "Currency"));
            table.AddColumn(new rrTableColumn("ExchangeRate", "Exchange Rate", rrTableColumnType.Currency));
            table.AddColumn(new rrTableColumn("InvDiscMode", "Invoice Disc. Method", rrTableColumnType.Option, 0, TextResource["TBL_ORDER_INVDSCMODE_OPTION"]));
            table.AddColumn(new rrTableColumn("InvDiscValue", "Invoice Disc. Value", rrTableColumnType.Currency));
            table.AddColumn(new rrTableColumn("Comment", "Comment", rrTableColumnType.String));
            table.AddColumn(new rrTableColumn("SupplierDocNo", "Supplier Doc. No.", rrTableColumnType.String));
            table.AddColumn(new rrTableColumn("SupplierDelNo", "Supplier Del. No.", rrTableColumnType.String));
            table.AddColumn(new rrTableColumn("SupplierDelDate", "Supplier Del. Date", rrTableColumnType.DateTime));
            table.AddColumn(new rrTableColumn("SupplierInvNo", "Supplier Inv. No.", rrTableColumnType.String));
            table.AddColumn(new rrTableColumn("SupplierInvDate", "Supplier Inv. Date", rrTableColumnType.DateTime));
            table.AddColumn(new rrTableColumn("SupplierInvAmt", "Supplier Inv. Amount", rrTableColumnType.Currency));
            table.AddColumn(new rrTableColumn("PostingComment", "Posting Comment", rrTableColumnType.String));
            table.AddColumn(new rrTableColumn("POType", "POType", rrTableColumnType.Integer));
            table.AddColumn(new rrTableColumn("ShipTo", "ShipTo", rrTableColumnType.String));
            table.AddColumn(new rrTableColumn("AddrTo", "AddrTo", rrTableColumnType.String));
        }

        /// <summary>
        /// Built on POD_OrderEntryVw, which repeats header fields on each line. Item and POA_Charge
        /// are both joined through the same EntryID column, with EntryType 2 or 3 choosing which
        /// one applies. A line therefore shows an item code or a charge code, not both.
        /// </summary>
        private rrTable GetOrderEntryTable()
        {
            rrTable table = new rrTable("POD_OrderEntryVw", "OrderEntry", "ID");
            AddOrderEntryColumns(table);
            table.AddRelation(new rrTableRelation("Supplier", "ID", "SupplierID"));
            table.AddRelation(new rrTableRelation("POA_Purchaser", "ID", "PurchaserID"));
            table.AddRelation(new rrTableRelation("POA_PayTerm", "ID", "PayTermID"));
            table.AddRelation(new rrTableRelation("Currency", "ID", "CurrencyID"));
            // The two filtered relations share EntryID. Without the EntryType conditions a single
            // EntryID value would join both an item and a charge with the same ID.
            table.AddRelation(new rrTableRelation("Item", "ID", "EntryID",
                false, "[EntryType] = 2"));
            table.AddRelation(new rrTableRelation("POA_Charge", "ID", "EntryID",
                false, "[EntryType] = 3"));
            table.AddRelation(new rrTableRelation("ItemTax", "ID", "ItemTaxID"));
            table.AddRelation(new rrTableRelation("POA_UOM", "ID", "UOMID"));
            return table;
        }

        /// <summary>
        /// Line-level columns shared by GetOrderEntryTable and the ORDERENTRY case of AddColumns.
        /// It repeats most header columns of AddOrderColumns and adds the entry, quantity and cost
        /// fields.
        /// </summary>
        private void AddOrderEntryColumns(rrTable table)
        {
            table.AddColumn(new rrTableColumn("OrderID", null, rrTableColumnType.Integer));
            table.AddColumn(new rrTableColumn("SupplierID", null, rrTableColumnType.Integer));
            table.AddColumn(new rrTableColumn("DocType", null, rrTableColumnType.Option, 0, TextResource["TBL_ORDER_DOCTYPE_OPTION"]));
            table.AddColumn(new rrTableColumn("Number", "Number", rrTableColumnType.Code));
            table.AddColumn(new rrTableColumn("Status", "Status", rrTableColumnType.Option, 0, TextResource["TBL_ORDER_STATUS_OPTION"]));
            table.AddColumn(new rrTableColumn("DelStatus", "Delivery Status", rrTableColumnType.Option, 0, TextResource["TBL_ORDER_DELSTATUS_OPTION"]));
            table.AddColumn(new rrTableColumn("InvStatus", "Invoice Status", rrTableColumnType.Option, 0, TextResource["TBL_ORDER_INVSTATUS_OPTION"]));
            table.AddColumn(new rrTableColumn("Supplier", "Supplier", rrTableColumnType.Code, "Supplier", "Code", 1, "Supplier"));
            table.AddColumn(new rrTableColumn("DateCreated", "Date Created", rrTableColumnType.DateTime));
            table.AddColumn(new rrTableColumn("OrderDate", "Order Date", rrTableColumnType.DateTime));
            table.AddColumn(new rrTableColumn("RequiredDate", "Required Date", rrTableColumnType.DateTime));
            table.AddColumn(new rrTableColumn("LocationType", "Location Type", rrTableColumnType.Option, 0, TextResource["TBL_ORDER_LOCTYPE_OPTION"]));
            table.AddColumn(new rrTableColumn("Reference", "Reference", rrTableColumnType.String));
            table.AddColumn(new rrTableColumn("PurchaserID", "Purchaser", rrTableColumnType.Option, 1, "Purchaser"));
            table.AddColumn(new rrTableColumn("Requisitioner", "Requisitioner", rrTableColumnType.String));

            table.AddColumn(new rrTableColumn("ShipViaID", "Ship Via", rrTableColumnType.Option, 1, "ShipVia"));
            table.AddColumn(new rrTableColumn("FOBPoint", "FOBPoint", rrTableColumnType.String));
            table.AddColumn(new rrTableColumn("Freight", "Freight", rrTableColumnType.String));
            table.AddColumn(new rrTableColumn("PayTermID", "Pay Terms", rrTableColumnType.Option, 1, "PayTerm"));
            // Here CurrencyID names the "A" source, whereas the order header takes it from
            // Supplier.CurrencyID.
            table.AddColumn(new rrTableColumn("CurrencyID", "Currency", rrTableColumnType.Option, "A", "CurrencyID", 1, "Currency"));
            table.AddColumn(new rrTableColumn("ExchangeRate", "Exchange Rate", rrTableColumnType.Currency));
            table.AddColumn(new rrTableColumn("InvDiscMode", "Invoice Disc. Method", rrTableColumnType.Option, 0, TextResource["TBL_ORDER_INVDSCMODE_OPTION"]));
            table.AddColumn(new rrTableColumn("InvDiscValue", "Invoice Disc. Value", rrTableColumnType.Currency));
            table.AddColumn(new rrTableColumn("Comment", "Comment", rrTableColumnType.String));
            table.AddColumn(new rrTableColumn("SupplierDocNo", "Supplier Doc. No.", rrTableColumnType.String));
            // LineType names POD_OrderEntry.LineType as its source while EntryType uses the view's
            // own column; both option lists come from TBL_ORDERENTRY_* resources.
            table.AddColumn(new rrTableColumn("LineType", "Line Type", rrTableColumnType.Option, "POD_OrderEntry", "LineType", 0, TextResource["TBL_ORDERENTRY_LINETYPE_OPTION"]));
            table.AddColumn(new rrTableColumn("EntryType", "Entry Type", rrTableColumnType.Option, 0, TextResource["TBL_ORDERENTRY_ENTRYTYPE_OPTION"]));
            table.AddColumn(new rrTableColumn("ItemCode", "Item Lookup Code", rrTableColumnType.Code, "Item", "ItemLookupCode", 1, "Item"));
            table.AddColumn(new rrTableColumn("ChargeCode", "Charge Code", rrTableColumnType.Code, "POA_Charge", "Code", 1, "Charge"));
            table.AddColumn(new rrTableColumn("ItemTaxID", "Tax Code", rrTableColumnType.Option, 1, "ItemTax"));
            table.AddColumn(new rrTableColumn("UOMID", "UOM", rrTableColumnType.Option, 1, "ItemUOM"));
            table.AddColumn(new rrTableColumn("OrderNumber", "Item Order No.", rrTableColumnType.String));
            table.AddColumn(new rrTableColumn("Description", "Description", rrTableColumnType.String, "A", "Description"));
            table.AddColumn(new rrTableColumn("Quantity", "Quantity", rrTableColumnType.Currency));
            // The received, to-receive, invoiced and to-invoice quantities sit beside Quantity as
            // separate Currency columns; none is computed here.
            table.AddColumn(new rrTableColumn("QtyReceived", "Qty. Received", rrTableColumnType.Currency));
            table.AddColumn(new rrTableColumn("QtyToReceive", "Qty. To Rec.", rrTableColumnType.Currency));
            table.AddColumn(new rrTableColumn("QtyInvoiced", "Qty. Invoiced", rrTableColumnType.Currency));
            table.AddColumn(new rrTableColumn("QtyToInvoice", "Qty. To Inv.", rrTableColumnType.Currency));
            table.AddColumn(new rrTableColumn("UnitCost", "Unit Cost", rrTableColumnType.Currency));
            table.AddColumn(new rrTableColumn("LineDiscRate", "Line Disc. %", rrTableColumnType.Currency));
            table.AddColumn(new rrTableColumn("BIDPrice", "BID Price", rrTableColumnType.Boolean));
            table.AddColumn(new rrTableColumn("Comment", "Comment", rrTableColumnType.String));
        }
        #endregion
        #region Invoice

        /// <summary>
        /// Builds the full invoice header on POD_Invoice for both the "invoice" and "pod_invoice"
        /// keys. Its columns are written inline rather than through a helper, so AddColumns cannot
        /// reproduce this set.
        /// </summary>
        private rrTable GetInvoiceTable()
        {
            rrTable table = new rrTable("POD_Invoice", "Invoice", "ID");
            table.AddColumn(new rrTableColumn("DocType", null, rrTableColumnType.Option, 0, TextResource["TBL_INVOICE_DOCTYPE_OPTION"]));
            table.AddColumn(new rrTableColumn("Number", "Number", rrTableColumnType.Code));
            table.AddColumn(new rrTableColumn("Status", "Status", rrTableColumnType.Option, 0, TextResource["TBL_INVOICE_STATUS_OPTION"]));
            table.AddColumn(new rrTableColumn("Supplier", "Supplier", rrTableColumnType.Code, "Supplier", "Code", 1, "Supplier"));
            // UserID is shown through the Cashier lookup, matched by the Cashier relation on
            // UserID at the end of this method.
            table.AddColumn(new rrTableColumn("UserID", "User", rrTableColumnType.Option, 1, "Cashier"));
            table.AddColumn(new rrTableColumn("DateCreated", "Date Created", rrTableColumnType.DateTime));
            table.AddColumn(new rrTableColumn("DatePosted", "Posting Date", rrTableColumnType.DateTime));
            table.AddColumn(new rrTableColumn("Reference", "Reference", rrTableColumnType.String));
            table.AddColumn(new rrTableColumn("PurchaserID", "Purchaser", rrTableColumnType.Option, 1, "Purchaser"));
            table.AddColumn(new rrTableColumn("PayTermID", "Pay Terms", rrTableColumnType.Option, 1, "PayTerm"));
            // As on orders, CurrencyID takes its source from Supplier.CurrencyID while the
            // Currency relation joins on this table's own CurrencyID.
            table.AddColumn(new rrTableColumn("CurrencyID", "Currency", rrTableColumnType.Option, "Supplier", "CurrencyID", 1, "Currency"));
            table.AddColumn(new rrTableColumn("ExchangeRate", "Exchange Rate", rrTableColumnType.Currency));
            // Invoice disc. method reuses the order resource TBL_ORDER_INVDSCMODE_OPTION, while
            // DocType and Status use invoice-specific resources.
            table.AddColumn(new rrTableColumn("InvDiscMode", "Invoice Disc. Method", rrTableColumnType.Option, 0, TextResource["TBL_ORDER_INVDSCMODE_OPTION"]));
            table.AddColumn(new rrTableColumn("InvDiscValue", "Invoice Disc. Value", rrTableColumnType.Currency));
            table.AddColumn(new rrTableColumn("Comment", "Comment", rrTableColumnType.String));
            table.AddColumn(new rrTableColumn("SupplierInvNo", "Supplier Inv. No.", rrTableColumnType.String));
            table.AddColumn(new rrTableColumn("SupplierInvDate", "Supplier Inv. Date", rrTableColumnType.DateTime));
            table.AddColumn(new rrTableColumn("SupplierInvAmt", "Supplier Inv. Amount", rrTableColumnType.Currency));
            table.AddRelation(new rrTableRelation("Supplier", "ID", "SupplierID"));
            table.AddRelation(new rrTableRelation("Currency", "ID", "CurrencyID"));
            table.AddRelation(new rrTableRelation("POA_Purchaser", "ID", "PurchaserID"));
            table.AddRelation(new rrTableRelation("POA_PayTerm", "ID", "PayTermID"));
            table.AddRelation(new rrTableRelation("Cashier", "ID", "UserID"));

            return table;
        }

        /// <summary>
        /// Built on POD_InvoiceEntryVw, mirroring the order entry view. It carries header, order
        /// and receipt link IDs, and uses the same EntryType-filtered Item and POA_Charge joins on
        /// EntryID.
        /// </summary>
        private rrTable GetInvoiceEntryTable()
        {
            rrTable table = new rrTable("POD_InvoiceEntryVw", "InvoiceEntry", "ID");
            table.AddColumn(new rrTableColumn("InvoiceID", null, rrTableColumnType.Integer));
            table.AddColumn(new rrTableColumn("OrderID", null, rrTableColumnType.Integer));
            // SupplierID is shown through a Supplier lookup sourced from the "A" column, while the
            // other link IDs are null-caption Integer columns.
            table.AddColumn(new rrTableColumn("SupplierID", "Supplier", rrTableColumnType.Option, "A", "SupplierID", 1, "Supplier"));
            table.AddColumn(new rrTableColumn("OrderEntryID", null, rrTableColumnType.Integer));
            table.AddColumn(new rrTableColumn("ReceiptEntryID", null, rrTableColumnType.Integer));
            table.AddColumn(new rrTableColumn("DocType", null, rrTableColumnType.Option, 0, TextResource["TBL_INVOICE_DOCTYPE_OPTION"]));
            table.AddColumn(new rrTableColumn("Status", "Status", rrTableColumnType.Option, 0, TextResource["TBL_INVOICE_STATUS_OPTION"]));
            table.AddColumn(new rrTableColumn("Number", "Number", rrTableColumnType.Code));
            table.AddColumn(new rrTableColumn("UserID", "User", rrTableColumnType.Option, 1, "Cashier"));
            table.AddColumn(new rrTableColumn("DatePosted", "Date Posted", rrTableColumnType.DateTime));
            table.AddColumn(new rrTableColumn("Reference", "Reference", rrTableColumnType.String));
            table.AddColumn(new rrTableColumn("PurchaserID", "Purchaser", rrTableColumnType.Option, 1, "Purchaser"));
            table.AddColumn(new rrTableColumn("PayTermID", "Pay Terms", rrTableColumnType.Option, 1, "PayTerm"));
            table.AddColumn(new rrTableColumn("CurrencyID", "Currency", rrTableColumnType.Option, 1, "Currency"));
            table.AddColumn(new rrTableColumn("ExchangeRate", "Exchange Rate", rrTableColumnType.Currency));

            table.AddColumn(new rrTableColumn("SupplierInvNo", "Supplier Inv. No.", rrTableColumnType.String));
            table.AddColumn(new rrTableColumn("SupplierInvDate", "Supplier Inv. Date", rrTableColumnType.DateTime));
            table.AddColumn(new rrTableColumn("SupplierInvAmt", "Supplier Inv. Amount", rrTableColumnType.Currency));
            table.AddColumn(new rrTableColumn("LineType", "Line Type", rrTableColumnType.Option, "POD_OrderEntry", "LineType", 0, TextResource["TBL_ORDERENTRY_LINETYPE_OPTION"]));
            table.AddColumn(new rrTableColumn("EntryType", "Entry Type", rrTableColumnType.Option, 0, TextResource["TBL_ORDERENTRY_ENTRYTYPE_OPTION"]));
            table.AddColumn(new rrTableColumn("ItemCode", "Item Lookup Code", rrTableColumnType.Code, "Item", "ItemLookupCode", 1, "Item"));
            table.AddColumn(new rrTableColumn("ChargeCode", "Charge Code", rrTableColumnType.Code, "POA_Charge", "Code", 1, "Charge"));
            table.AddColumn(new rrTableColumn("ItemTaxID", "Tax Code", rrTableColumnType.Option, 1, "ItemTax"));
            table.AddColumn(new rrTableColumn("UOMID", "UOM", rrTableColumnType.Option, 1, "ItemUOM"));
            table.AddColumn(new rrTableColumn("OrderNumber", "Item Order No.", rrTableColumnType.String));
            table.AddColumn(new rrTableColumn("Description", "Description", rrTableColumnType.String));
            table.AddColumn(new rrTableColumn("Quantity", "Quantity", rrTableColumnType.Currency));
            table.AddColumn(new rrTableColumn("UnitCost", "Unit Cost", rrTableColumnType.Currency));
            table.AddColumn(new rrTableColumn("LineDiscRate", "Line Disc. %", rrTableColumnType.Currency));
            table.AddColumn(new rrTableColumn("BIDPrice", "BID Price", rrTableColumnType.Boolean));
            table.AddColumn(new rrTableColumn("Comment", "Comment", rrTableColumnType.String));

            table.AddRelation(new rrTableRelation("Supplier", "ID", "SupplierID"));
            table.AddRelation(new rrTableRelation("POA_Purchaser", "ID", "PurchaserID"));
            table.AddRelation(new rrTableRelation("POA_PayTerm", "ID", "PayTermID"));
            table.AddRelation(new rrTableRelation("Currency", "ID", "CurrencyID"));
            table.AddRelation(new rrTableRelation("Cashier", "ID", "UserID"));
            // Same EntryType filters as the order and receipt entry views, so item and charge
            // lines resolve through different tables from one EntryID.
            table.AddRelation(new rrTableRelation("Item", "ID", "EntryID",
                false, "[EntryType] = 2"));
            table.AddRelation(new rrTableRelation("POA_Charge", "ID", "EntryID",
                false, "[EntryType] = 3"));
            table.AddRelation(new rrTableRelation("ItemTax", "ID", "ItemTaxID"));
            table.AddRelation(new rrTableRelation("POA_UOM", "ID", "UOMID"));
            return table;
        }
        #endregion
        #region Receipt

        /// <summary>
        /// Builds the receipt header on POD_Receipt with the same Customer filter on LocationType 1
        /// as orders. It adds a Cashier join on UserID but no pay term relation, and has no pay
        /// term column either.
        /// </summary>
        private rrTable GetReceiptTable()
        {
            rrTable table = new rrTable("POD_Receipt", "Receipt", "ID");
            AddReceiptColumns(table);
            table.AddRelation(new rrTableRelation("Supplier", "ID", "SupplierID"));
            table.AddRelation(new rrTableRelation("Customer", "ID", "LocationID", false, "[LocationType] = 1"));
            table.AddRelation(new rrTableRelation("POA_Purchaser", "ID", "PurchaserID"));
            table.AddRelation(new rrTableRelation("POA_ShipVia", "ID", "ShipViaID"));
            table.AddRelation(new rrTableRelation("Currency", "ID", "CurrencyID"));
            table.AddRelation(new rrTableRelation("Cashier", "ID", "UserID"));
            return table;
        }

        /// <summary>
        /// Receipt header columns shared with the RECEIPT case of AddColumns. Many of them name the
        /// "A" source explicitly, and Supplier, Customer and CurrencyID come from joined tables.
        /// </summary>
        private void AddReceiptColumns(rrTable table)
        {
            table.AddColumn(new rrTableColumn("DocType", null, rrTableColumnType.Option, 0, TextResource["TBL_RECEIPT_DOCTYPE_OPTION"]));
            table.AddColumn(new rrTableColumn("Number", "Number", rrTableColumnType.Code, "A", "Number"));
            // Status passes both the "A" source pair and the TBL_RECEIPT_STATUS_OPTION list; the
            // receipt entry columns give Status only the list.
            table.AddColumn(new rrTableColumn("Status", "Status", rrTableColumnType.Option, "A", "Status", 0, TextResource["TBL_RECEIPT_STATUS_OPTION"]));
            table.AddColumn(new rrTableColumn("OrderID", null, rrTableColumnType.Integer));
            table.AddColumn(new rrTableColumn("Supplier", "Supplier", rrTableColumnType.Code, "Supplier", "Code", 1, "Supplier"));
            table.AddColumn(new rrTableColumn("UserID", "User", rrTableColumnType.Option, 1, "Cashier"));
            table.AddColumn(new rrTableColumn("DatePosted", "Date Posted", rrTableColumnType.DateTime));
            table.AddColumn(new rrTableColumn("OrderDate", "Order Date", rrTableColumnType.DateTime));
            table.AddColumn(new rrTableColumn("RequiredDate", "Required Date", rrTableColumnType.DateTime));
            table.AddColumn(new rrTableColumn("LocationType", "Location Type", rrTableColumnType.Option, "A", "LocationType", 0, TextResource["TBL_ORDER_LOCTYPE_OPTION"]));
            table.AddColumn(new rrTableColumn("Customer", "Customer", rrTableColumnType.Code, "Customer", "AccountNumber", 1, "Customer"));
            table.AddColumn(new rrTableColumn("Reference", "Reference", rrTableColumnType.String, "A", "Reference"));
            table.AddColumn(new rrTableColumn("PurchaserID", "Purchaser", rrTableColumnType.Option, "A", "PurchaserID", 1, "Purchaser"));
            table.AddColumn(new rrTableColumn("Requisitioner", "Requisitioner", rrTableColumnType.String, "A", "Requisitioner"));
            table.AddColumn(new rrTableColumn("ShipViaID", "Ship Via", rrTableColumnType.Option, "A", "ShipViaID", 1, "ShipVia"));
            table.AddColumn(new rrTableColumn("FOBPoint", "FOBPoint", rrTableColumnType.String, "A", "FOBPoint"));
            table.AddColumn(new rrTableColumn("Freight", "Freight", rrTableColumnType.String, "A", "Freight"));
            // CurrencyID is sourced from Supplier.CurrencyID, matching the order and invoice
            // headers.
            table.AddColumn(new rrTableColumn("CurrencyID", "Currency", rrTableColumnType.Option, "Supplier", "CurrencyID", 1, "Currency"));
            table.AddColumn(new rrTableColumn("ExchangeRate", "Exchange Rate", rrTableColumnType.Currency));
            table.AddColumn(new rrTableColumn("SupplierDelNo", "Supplier Del. No.", rrTableColumnType.String, "A", "SupplierDelNo"));
            table.AddColumn(new rrTableColumn("SupplierDelDate", "Supplier Del. Date", rrTableColumnType.DateTime));
            table.AddColumn(new rrTableColumn("PostingComment", "Posting Comment", rrTableColumnType.String, "A", "PostingComment"));
        }
        #endregion
        #region ReceiptEntry

        /// <summary>
        /// Built on POD_ReceiptEntryVw and joined like the order entry view. It also has the
        /// LocationType-filtered Customer and the Cashier relations from the receipt header, but no
        /// pay term relation.
        /// </summary>
        private rrTable GetReceiptEntryTable()
        {
            rrTable table = new rrTable("POD_ReceiptEntryVw", "ReceiptEntry", "ID");
            AddReceiptEntryColumns(table);

            table.AddRelation(new rrTableRelation("Supplier", "ID", "SupplierID"));
            table.AddRelation(new rrTableRelation("Customer", "ID", "LocationID",
                false, "[LocationType] = 1"));

            table.AddRelation(new rrTableRelation("POA_Purchaser", "ID", "PurchaserID"));
            table.AddRelation(new rrTableRelation("POA_ShipVia", "ID", "ShipViaID"));
            table.AddRelation(new rrTableRelation("Currency", "ID", "CurrencyID"));
            table.AddRelation(new rrTableRelation("Cashier", "ID", "UserID"));
            table.AddRelation(new rrTableRelation("Item", "ID", "EntryID",
                false, "[EntryType] = 2"));
            table.AddRelation(new rrTableRelation("POA_Charge", "ID", "EntryID",
                false, "[EntryType] = 3"));
            table.AddRelation(new rrTableRelation("ItemTax", "ID", "ItemTaxID"));
            table.AddRelation(new rrTableRelation("POA_UOM", "ID", "UOMID"));
            return table;
        }

        /// <summary>
        /// Receipt line columns shared with the RECEIPTENTRY case of AddColumns. Unlike the order
        /// entry set it has one QtyInvoiced column and no to-receive or to-invoice quantities.
        /// </summary>
        private void AddReceiptEntryColumns(rrTable table)
        {
            table.AddColumn(new rrTableColumn("ReceiptID", null, rrTableColumnType.Integer));
            table.AddColumn(new rrTableColumn("OrderID", null, rrTableColumnType.Integer));
            table.AddColumn(new rrTableColumn("DocType", null, rrTableColumnType.Option, 0, TextResource["TBL_RECEIPT_DOCTYPE_OPTION"]));
            table.AddColumn(new rrTableColumn("Status", "Status", rrTableColumnType.Option, 0, TextResource["TBL_RECEIPT_STATUS_OPTION"]));
            // SupplierID has a null caption but still names the "A" source, and the readable
            // supplier is the Supplier.Code column after it.
            table.AddColumn(new rrTableColumn("SupplierID", null, rrTableColumnType.Integer, "A", "SupplierID"));
            table.AddColumn(new rrTableColumn("Number", "Number", rrTableColumnType.Code, "A", "Number"));
            table.AddColumn(new rrTableColumn("Supplier", "Supplier", rrTableColumnType.Code, "Supplier", "Code", 1, "Supplier"));
            table.AddColumn(new rrTableColumn("UserID", "User", rrTableColumnType.Option, 1, "Cashier"));
            table.AddColumn(new rrTableColumn("DatePosted", "Date Posted", rrTableColumnType.DateTime));
            table.AddColumn(new rrTableColumn("OrderDate", "Order Date", rrTableColumnType.DateTime));
            table.AddColumn(new rrTableColumn("RequiredDate", "Required Date", rrTableColumnType.DateTime));
            table.AddColumn(new rrTableColumn("LocationType", "Location Type", rrTableColumnType.Option, 0, TextResource["TBL_ORDER_LOCTYPE_OPTION"]));
            table.AddColumn(new rrTableColumn("Customer", "Customer", rrTableColumnType.Code, "Customer", "AccountNumber", 1, "Customer"));
            table.AddColumn(new rrTableColumn("Reference", "Reference", rrTableColumnType.String));
            table.AddColumn(new rrTableColumn("PurchaserID", "Purchaser", rrTableColumnType.Option, 1, "Purchaser"));
            table.AddColumn(new rrTableColumn("Requisitioner", "Requisitioner", rrTableColumnType.String));
            table.AddColumn(new rrTableColumn("ShipViaID", "Ship Via", rrTableColumnType.Option, 1, "ShipVia"));
            table.AddColumn(new rrTableColumn("FOBPoint", "FOBPoint", rrTableColumnType.String));
            table.AddColumn(new rrTableColumn("Freight", "Freight", rrTableColumnType.String));
            table.AddColumn(new rrTableColumn("CurrencyID", "Currency",
                rrTableColumnType.Option,
                "A", "CurrencyID", 1, "Currency"));
            table.AddColumn(new rrTableColumn("ExchangeRate", "Exchange Rate", rrTableColumnType.Currency));
            table.AddColumn(new rrTableColumn("SupplierDelNo", "Supplier Del. No.", rrTableColumnType.String));
            table.AddColumn(new rrTableColumn("SupplierDelDate", "Supplier Del. Date", rrTableColumnType.DateTime));
            table.AddColumn(new rrTableColumn("LineType", "Line Type", rrTableColumnType.Option, "POD_OrderEntry", "LineType", 0, TextResource["TBL_ORDERENTRY_LINETYPE_OPTION"]));
            // EntryType names the "A" source and its caption is "EntryType" without a space,
            // unlike the "Entry Type" caption in the order and invoice entry sets.
            table.AddColumn(new rrTableColumn("EntryType", "EntryType", rrTableColumnType.Option, "A", "EntryType", 0, TextResource["TBL_ORDERENTRY_ENTRYTYPE_OPTION"]));
            table.AddColumn(new rrTableColumn("ItemCode", "Item Lookup Code", rrTableColumnType.Code, "Item", "ItemLookupCode", 1, "Item"));
            table.AddColumn(new rrTableColumn("ChargeCode", "Charge Code", rrTableColumnType.Code, "POA_Charge", "Code", 1, "Charge"));
            table.AddColumn(new rrTableColumn("ItemTaxID", "Tax Code", rrTableColumnType.Option, "A", "ItemTaxID", 1, "ItemTax"));
            table.AddColumn(new rrTableColumn("UOMID", "UOM", rrTableColumnType.Option, "A", "UOMID", 1, "ItemUOM"));
            table.AddColumn(new rrTableColumn("OrderNumber", "Item Order No.", rrTableColumnType.String, "A", "OrderNumber"));
            // Description comes from Item.Description, so a charge line, which has no joined item
            // row, gets no description from this column.
            table.AddColumn(new rrTableColumn("Description", "Description", rrTableColumnType.String, "Item", "Description"));
            table.AddColumn(new rrTableColumn("Quantity", "Quantity", rrTableColumnType.Currency));
            table.AddColumn(new rrTableColumn("QtyInvoiced", "Qty. Inv.", rrTableColumnType.Currency));
            table.AddColumn(new rrTableColumn("UnitCost", "Unit Cost", rrTableColumnType.Currency));
            table.AddColumn(new rrTableColumn("LineDiscRate", "Line Disc. %", rrTableColumnType.Currency));
            table.AddColumn(new rrTableColumn("BIDPrice", "BID Price", rrTableColumnType.Boolean, "A", "BIDPrice"));
            table.AddColumn(new rrTableColumn("Comment", "Comment", rrTableColumnType.String, "A", "Comment"));
        }
        #endregion
        #region ItemMovement

        /// <summary>
        /// Built on ItemMovement with plain columns and no relations. CashierID still uses the
        /// Cashier lookup, and Type takes its options from the TBL_ITEM_MOV_TYPE resource.
        /// </summary>
        private rrTable GetItemMovementTable()
        {
            rrTable table = new rrTable("ItemMovement", "ItemMovement", "ID");
            table.AddColumn(new rrTableColumn("ItemID", null, rrTableColumnType.Integer));
            table.AddColumn(new rrTableColumn("Date", "Date", rrTableColumnType.DateTime));
            table.AddColumn(new rrTableColumn("Type", "Type", rrTableColumnType.Option, 0, TextResource["TBL_ITEM_MOV_TYPE"]));
            table.AddColumn(new rrTableColumn("Quantity", "Quantity", rrTableColumnType.Currency));
            table.AddColumn(new rrTableColumn("TransactionNumber", "Transaction", rrTableColumnType.Integer));
            table.AddColumn(new rrTableColumn("PONumber", "PO Number", rrTableColumnType.Code));
            // Three separate serial columns are kept side by side as plain strings; nothing here
            // ties them to the serial tables used by the BB sets.
            table.AddColumn(new rrTableColumn("SerialNumber", "Serial", rrTableColumnType.String));
            table.AddColumn(new rrTableColumn("SerialNumber2", "Serial 2", rrTableColumnType.String));
            table.AddColumn(new rrTableColumn("SerialNumber3", "Serial 3", rrTableColumnType.String));
            table.AddColumn(new rrTableColumn("CashierID", "Cashier", rrTableColumnType.Option, 1, "Cashier"));
            return table;
        }

        #endregion
        #region Budget

        /// <summary>
        /// Budget table built through AddBudgetColumns; AddColumns has no BUDGET case, so the
        /// helper is reached only from here.
        /// </summary>
        private rrTable GetBudgetTable()
        {
            rrTable table = new rrTable("Budget", "Budget", "ID");
            AddBudgetColumns(table);
            return table;
        }

        /// <summary>
        /// StoreID, PeriodBase and BudgetBase are raw Integer columns with no lookups or option
        /// lists, so they show as numbers.
        /// </summary>
        private void AddBudgetColumns(rrTable table)
        {
            table.AddColumn(new rrTableColumn("StoreID", "StoreID", rrTableColumnType.Integer));
            table.AddColumn(new rrTableColumn("Name", "Name", rrTableColumnType.Code));
            table.AddColumn(new rrTableColumn("PeriodBase", "PeriodBase", rrTableColumnType.Integer));
            table.AddColumn(new rrTableColumn("BudgetBase", "BudgetBase", rrTableColumnType.Integer));
            table.AddColumn(new rrTableColumn("DateCreated", "DateCreated", rrTableColumnType.DateTime));
            table.AddColumn(new rrTableColumn("ValidFrom", "ValidFrom", rrTableColumnType.DateTime));
            table.AddColumn(new rrTableColumn("ValidTo", "ValidTo", rrTableColumnType.DateTime));
        }
        #endregion
        #region RevisionHistory

        /// <summary>
        /// Revision history built on RevisionHistory, reached through the "revisionhistorylist"
        /// key.
        /// </summary>
        private rrTable GetRevisionHistoryTable()
        {
            rrTable table = new rrTable("RevisionHistory", "RevisionHistory", "ID");
            AddRevisionHistoryColumns(table);
            return table;
        }

        private void AddRevisionHistoryColumns(rrTable table)
        {
            table.AddColumn(new rrTableColumn("Name", "Name", rrTableColumnType.String));
            table.AddColumn(new rrTableColumn("OriginalTarget", "OriginalTarget", rrTableColumnType.Currency));
            table.AddColumn(new rrTableColumn("NewTarget", "NewTarget", rrTableColumnType.Currency));
            table.AddColumn(new rrTableColumn("Deviation", "Deviation", rrTableColumnType.Currency));
            table.AddColumn(new rrTableColumn("RevisedDate", "RevisedDate", rrTableColumnType.Date));
            // The list starts with two semicolons, which put two empty entries ahead of Store.
            // Store therefore sits at the third position, index 2 when counted from zero, and the
            // later names follow from there.
            table.AddColumn(new rrTableColumn("LevelIndex", "Type", rrTableColumnType.Option, 0, ";;Store;Cashier;SalesRep;Supplier;Department;Category"));
        }
        #endregion
        #region PointsPlan

        /// <summary>
        /// Only a PlanName column on RRGLM_PointsPlan, reached through "planlist".
        /// </summary>
        private rrTable GetPointsPlanTable()
        {
            rrTable table = new rrTable("RRGLM_PointsPlan", "RRGLM_PointsPlan", "ID");
            table.AddColumn(new rrTableColumn("PlanName", "Name", rrTableColumnType.String));
            return table;
        }
        #endregion
        #region VoucherList

        /// <summary>
        /// Voucher list from POSVoucherList. Its columns draw on the "A" and "C" sources, and no
        /// relations are added here.
        /// </summary>
        private rrTable GetVoucherListTable()
        {
            rrTable table = new rrTable("POSVoucherList", "VoucherList", "ID");
            // TransactionNumber is sourced from the "A" column ID, not from a column named
            // TransactionNumber.
            table.AddColumn(new rrTableColumn("TransactionNumber", "TransactionNumber", rrTableColumnType.Integer, "A", "ID"));
            table.AddColumn(new rrTableColumn("Time", "Time", rrTableColumnType.DateTime));
            table.AddColumn(new rrTableColumn("AccountNumber", "AccountNumber", rrTableColumnType.String));
            // CustomerName reads only LastName from "C"; no first name is added to this set.
            table.AddColumn(new rrTableColumn("CustomerName", "CustomerName", rrTableColumnType.String, "C", "LastName"));

            return table;
        }
        #endregion
        #region GlobalCustomer

        /// <summary>
        /// Customer table for the "globalcustomer" key; the result of AddGlobalCustomerColumns is
        /// ignored because it is the same table instance.
        /// </summary>
        private rrTable GetGlobalCustomerTable()
        {
            rrTable table = new rrTable("Customer", "Customer", "ID");
            AddGlobalCustomerColumns(table);
            return table;
        }
        /// <summary>
        /// Adds the customer columns and returns the table it was given, so a caller may chain the
        /// call or ignore the result. Account type, plan and status come from the "AT", "PP" and
        /// "GC" sources with lookups of the same names. No relations are added here.
        /// </summary>
        private rrTable AddGlobalCustomerColumns(rrTable table)
        {
            table.AddColumn(new rrTableColumn("AccountNumber", "AccountNumber", rrTableColumnType.Code));
            table.AddColumn(new rrTableColumn("FirstName", "FirstName", rrTableColumnType.String));
            table.AddColumn(new rrTableColumn("LastName", "LastName", rrTableColumnType.String));
            // AccountTypeID and Description both use the "AT" lookup, one showing the ID and the
            // other the AccountType column under the caption AccountType.
            table.AddColumn(new rrTableColumn("AccountTypeID", "AccountTypeID", rrTableColumnType.Option, "AT", "AccountTypeID", 1, "AT"));
            table.AddColumn(new rrTableColumn("Description", "AccountType", rrTableColumnType.Option, "AT", "AccountType", 1, "AT"));
            table.AddColumn(new rrTableColumn("PlanID", "PlanID", rrTableColumnType.Option, "PP", "PlanID", 1, "PP"));
            table.AddColumn(new rrTableColumn("PlanName", "PlanName", rrTableColumnType.Option, "PP", "PlanName", 1, "PP"));
            table.AddColumn(new rrTableColumn("Status", "Status", rrTableColumnType.Option, "GC", "Status", 1, "GC"));
            table.AddColumn(new rrTableColumn("Title", "Title", rrTableColumnType.String));
            table.AddColumn(new rrTableColumn("Employee", "Employee", rrTableColumnType.String));
            table.AddColumn(new rrTableColumn("Company", "Company", rrTableColumnType.String));
            table.AddColumn(new rrTableColumn("Address", "Address", rrTableColumnType.String));
            table.AddColumn(new rrTableColumn("Address2", "Address2", rrTableColumnType.String));
            table.AddColumn(new rrTableColumn("City", "City", rrTableColumnType.String));
            table.AddColumn(new rrTableColumn("Zip", "Zip", rrTableColumnType.String));
            table.AddColumn(new rrTableColumn("State", "State", rrTableColumnType.String));
            table.AddColumn(new rrTableColumn("Country", "Country", rrTableColumnType.String));
            table.AddColumn(new rrTableColumn("PhoneNumber", "Phone No.", rrTableColumnType.String));
            table.AddColumn(new rrTableColumn("FaxNumber", "Fax No.", rrTableColumnType.String));
            table.AddColumn(new rrTableColumn("EmailAddress", "Email", rrTableColumnType.String));
            table.AddColumn(new rrTableColumn("TaxNumber", "Tax No.", rrTableColumnType.String));
            table.AddColumn(new rrTableColumn("GlobalCustomer", "Global", rrTableColumnType.Boolean));
            table.AddColumn(new rrTableColumn("AccountBalance", "Account Balance", rrTableColumnType.Currency));
            table.AddColumn(new rrTableColumn("CreditLimit", "Credit Limit", rrTableColumnType.Currency));
            return table;
        }
        #endregion
        #region AccountType

        /// <summary>
        /// AccountType table with the same "AT" and "PP" columns as the customer set. Its Status
        /// uses "GA" as source and lookup instead of "GC".
        /// </summary>
        private rrTable GetAccountTypeTable()
        {
            rrTable table = new rrTable("AccountType", "AccountType", "ID");
            table.AddColumn(new rrTableColumn("AccountTypeID", "AccountTypeID", rrTableColumnType.Option, "AT", "AccountTypeID", 1, "AT"));
            table.AddColumn(new rrTableColumn("Description", "AccountType", rrTableColumnType.Option, "AT", "AccountType", 1, "AT"));
            table.AddColumn(new rrTableColumn("PlanID", "PlanID", rrTableColumnType.Option, "PP", "PlanID", 1, "PP"));
            table.AddColumn(new rrTableColumn("PlanName", "PlanName", rrTableColumnType.Option, "PP", "PlanName", 1, "PP"));
            table.AddColumn(new rrTableColumn("Status", "Status", rrTableColumnType.Option, "GA", "Status", 1, "GA"));
            return table;
        }

        /// <summary>
        /// Adds voucher columns where customer fields name the Customer table and Status names
        /// "GC", each with a 1 marker and a lookup name matching the column; Balance is captioned
        /// Amount.
        /// </summary>
        private void AddVoucherColumns(rrTable table)
        {
            table.AddColumn(new rrTableColumn("Number", "Voucher Number", rrTableColumnType.String));
            table.AddColumn(new rrTableColumn("AccountNumber", "Account Number", rrTableColumnType.String,
                "Customer", "AccountNumber", 1, "AccountNumber"));
            table.AddColumn(new rrTableColumn("Address", "Address", rrTableColumnType.String,
                "Customer", "Address", 1, "Address"));
            table.AddColumn(new rrTableColumn("PhoneNumber", "PhoneNumber", rrTableColumnType.String,
                "Customer", "PhoneNumber", 1, "PhoneNumber"));
            table.AddColumn(new rrTableColumn("Company", "Company", rrTableColumnType.String,
                "Customer", "Company", 1, "Company"));
            table.AddColumn(new rrTableColumn("EmailAddress", "EmailAddress", rrTableColumnType.String,
                "Customer", "EmailAddress", 1, "EmailAddress"));
            table.AddColumn(new rrTableColumn("Status", "Status", rrTableColumnType.String,
                "GC", "Status", 1, "Status"));
            // Transactionnumber is sourced from Transaction.Transactionnumber, the same pairing
            // the serial column sets use.
            table.AddColumn(new rrTableColumn("Transactionnumber", "Transaction Number", rrTableColumnType.Integer,
                "Transaction", "Transactionnumber", 1, "Transaction"));
            table.AddColumn(new rrTableColumn("Balance", "Amount", rrTableColumnType.Currency));
        }

        /// <summary>
        /// Customer points columns. Contact fields are plain, while Status and CustomerPoints both
        /// name "GC" as their source with lookups named after the columns.
        /// </summary>
        private void AddCustomerPointsColumns(rrTable table)
        {
            table.AddColumn(new rrTableColumn("AccountNumber", "Account Number", rrTableColumnType.String));
            table.AddColumn(new rrTableColumn("Address", "Address", rrTableColumnType.String));
            table.AddColumn(new rrTableColumn("PhoneNumber", "PhoneNumber", rrTableColumnType.String));
            table.AddColumn(new rrTableColumn("Company", "Company", rrTableColumnType.String));
            table.AddColumn(new rrTableColumn("EmailAddress", "EmailAddress", rrTableColumnType.String));
            table.AddColumn(new rrTableColumn("Status", "Status", rrTableColumnType.String,
                "GC", "Status", 1, "Status"));
            table.AddColumn(new rrTableColumn("CustomerPoints", "CustomerPoints", rrTableColumnType.Currency,
                "GC", "CustomerPoints", 1, "CustomerPoints"));
        }
        #endregion
        #region POSEReceiptList

        /// <summary>
        /// Electronic receipt list from POSEReceiptList. Transaction fields come from "A" and
        /// customer fields from "C", and the mail status option text comes from the
        /// TBL_EReceiptJournal_MailStatusOption resource.
        /// </summary>
        private rrTable GetEReceiptListTable()
        {
            rrTable table = new rrTable("POSEReceiptList", "EReceiptList", "ID");
            table.AddColumn(new rrTableColumn("TransactionNumber", "TransactionNumber", rrTableColumnType.Integer, "A", "TransactionNumber"));
            table.AddColumn(new rrTableColumn("Time", "Time", rrTableColumnType.Date, "A", "Time"));
            table.AddColumn(new rrTableColumn("AccountNumber", "AccountNumber", rrTableColumnType.String, "C", "AccountNumber"));
            table.AddColumn(new rrTableColumn("FirstName", "FirstName", rrTableColumnType.String, "C", "FirstName"));
            table.AddColumn(new rrTableColumn("LastName", "LastName", rrTableColumnType.String, "C", "LastName"));
            // SendMailFromService is captioned MailStatus and has no source pair, unlike every
            // other column in this set.
            table.AddColumn(new rrTableColumn("SendMailFromService", "MailStatus", rrTableColumnType.Option, 0, TextResource["TBL_EReceiptJournal_MailStatusOption"]));

            return table;
        }
        #endregion
        #region ItemCustomProperty

        /// <summary>
        /// Item custom property table with a name, a positional Type list of six choices and an
        /// Inactive flag, reached through "itemcustomproperty".
        /// </summary>
        private rrTable GetItemCustomPropertyTable()
        {
            rrTable table = new rrTable("ItemCustomProperty","ItemCustomProperty","ID");
            table.AddColumn(new rrTableColumn("Name","Name",rrTableColumnType.String));
            // The Type list is positional with a 0 marker, so the stored value is matched by
            // order: Text first, List last.
            table.AddColumn(new rrTableColumn("Type","Type",rrTableColumnType.Option,0
                ,"Text;Date;Price;Number;Boolean;List"));
            table.AddColumn(new rrTableColumn("Inactive","Inactive",rrTableColumnType.Boolean));
            return table;
        }


        #endregion    
        #endregion
     }
}
