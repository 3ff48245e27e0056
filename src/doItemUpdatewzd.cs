/*
 * Loads rows of the Item table into a DataSet table named ItemList, with each item's department,
 * category, primary supplier, sale and block schedules, tax, quantity discount, message, and
 * tag-along and parent items joined in. LoadItem picks one of four query texts by the class's
 * FilterType value and places it in an rrTableQuery built from the caller's rrFilterQuery.
 * rrFilterSql.BuildSelect turns that into a SqlCommand, which a SqlDataAdapter runs against the
 * caller's connection. Before the fill, the command text with its SELECT keywords removed is
 * stored in strdoUpdateItemWzdQuery, class state that each call overwrites. Most values come out
 * twice, once under a plain name and once under a New name with the same starting value.
 */
using System.Data.SqlClient;

namespace MELDADEX.POP.DB
{
    using System;
    using System.ComponentModel;
    using System.Data;

    using MELDADEX.RMSPOP.Common;
    using MELDADEX.RMSPOP.DB;

    public partial class doItemUpdatewzd : Component
    {
        /// <summary>
        /// Builds and runs one item query and returns a new DataSet each call. FQ's only use is as
        /// the argument for rrTableQuery, so it reaches BuildSelect through TQ. cn is attached to
        /// the command but never opened or closed here; SqlDataAdapter.Fill opens a closed
        /// connection and closes it again, and leaves an already open one open. There is no
        /// try/catch, so errors from BuildSelect or Fill reach the caller. A failure inside Fill
        /// happens after strdoUpdateItemWzdQuery has already been replaced with the new text.
        /// </summary>
        public DataSet LoadItem(rrFilterQuery FQ,SqlConnection cn)
        {
            // Stays unassigned through the branch chain and gets its value only from BuildSelect
            // after one query text has been chosen.
            SqlCommand FSC;
            // TQ is created before the branch so that each branch only has to set TQ.Query.
            // Whatever Query the constructor gives TQ is replaced in every path, because every
            // branch, including the final else, assigns a new rrQuery.
            rrTableQuery TQ = new rrTableQuery(FQ);

            // Four outcomes: 4, 200 and 210 each have their own text, and every other value,
            // including 0 or a negative number, falls to the final else branch. Branches 200, 210
            // and else share the same select list and joins and differ only in the condition
            // string. Branch 4 is built in a different shape. A change to a column alias therefore
            // has to be made in all four texts, or callers reading the ItemList table will see
            // different columns for different FilterType values.
            if (FilterType == 4)
            {
                // For FilterType 4, the first argument is a complete statement. Its inner SELECT
                // over Item, with all eleven LEFT OUTER JOINs, becomes derived table A, and the
                // outer list re-exposes chosen columns. The join and table-list arguments are
                // empty. Inner columns such as DateCreated, LastCost, LastSold or DoNotOrder are
                // not in the outer list, so they do not reach the result. This branch yields [Item
                // Type] but no ItemTypeID column. ExtendedDescription is cut with SubString here,
                // while the other three branches pass it whole. The condition text refers to the
                // derived table's Inactive column.
                TQ.Query = new rrQuery(@"SELECT A.[ID], A.[Item Lookup Code], A.[Description], A.[New Description]
                                , A.[Extended Description], A.[New Extended Description], A.[Item Type],
                                A.[Subdescription1], A.[New SubDescription1], 
                                A.[SubDescription2], A.[New SubDescription2], 
                                A.[SubDescription3], A.[New SubDescription3], 
                                A.[Price], A.[New Price], A.[PriceA], 
                                A.[New PriceA], A.[PriceB], A.[New PriceB], 
                                A.[PriceC], A.[New PriceC], A.[Cost], A.[New Cost], 
                                A.[Replacement Cost], A.[New Replacement Cost], 
                                A.[Restock Level], A.[New Restock Level], 
                                A.[Reorder Point], A.[New Reorder Point],
                                A.[MSRP], A.[New MSRP], A.[Price Lower Bound], 
                                A.[New Price Lower Bound], A.[Price Upper Bound], 
                                A.[New Price Upper Bound], A.[Department ID], 
                                A.[Department Code], A.[Department], 
                                A.[Category ID], A.[Category Code], A.[Category], 
                                A.[Primary], 
                                A.[SupplierListID],
                                A.[SupplierListItemID], A.[Reorder Number], A.[New Reorder Number], A.[Supplier Cost], 
                                A.[New Supplier Cost], A.[Supplier ID], 
                                A.[SupplierCode], A.[SupplierName], 
                                A.[ContactName], A.[AccountNumber], 
                                A.[% Cost],
                                A.[New % Cost],
                                A.[% Price],
                                A.[New % Price],
                                A.[% Cost-Supplier],
                                A.[New % Cost-Supplier], 
                                A.[% Price-Supplier],
                                A.[New % Price-Supplier],
                                A.[BinLocation], A.[NewBinLocation], A.[Weight], A.[New Weight],
                                A.[SalePrice], A.[New Sales Price], A.[SaleType],
                                A.[Sales Type],
                                A.[New Sales Type],
                                A.[SaleStartDate], A.[New Sale Start Date], A.[SaleEndDate], A.[New Sale End Date],
                                A.[SaleScheduleID], 
                                A.[Sale Schedule], 
                                A.[New Sale Schedule],
                                A.[Quantity],
                                A.[NewQuantity],

                                0 as [ReasonCodeID], '' as [ReasonCode], '' as [ReasonCodeString], 0 as [CashierID],
                                A.[TaxID], A.[TaxID] as [NewTaxID],
                                A.[ItemTax], A.[NewItemTax], A.[NewItemTax] as [NewItemTaxCode],
                                A.[Department ID] as [NewDepartmentID], A.[Department Code] as [NewDepartment], A.[Department Code] as [NewDepartmentCode],
                                A.[Category ID] as [NewCategoryID], A.[Category Code] as [NewCategory], A.[Category Code] as [NewCategoryCode],
                                A.BuydownPrice, A.BuydownPrice as [NewBuydownPrice], A.BuydownQuantity, A.BuydownQuantity as [NewBuydownQuantity],
                                A.[ActiveString],
                                A.[InactiveString],
                                A.Inactive as [NewInactive],
                                A.[MayNotBePlacedOnPurchaseOrder],  
                                A.[NewMayNotBePlacedOnPurchaseOrder],
                                A.[AcceptFoodStampsForItems],
                                A.[NewAcceptFoodStampsForItems],
                                A.[ItemIsNotDiscountableAtPOS],
                                A.[NewItemIsNotDiscountableAtPOS],
                                A.[QuantityEntryAtPOSNotAllowed],
                                A.[NewQuantityEntryAtPOSNotAllowed],
                                A.[PriceMustBeEnteredAtPOS],
                                A.[NewPriceMustBeEnteredAtPOS],
                                A.[ItemIsTaxable],
                                A.[NewItemIsTaxable],
                                A.[ItemIsAvailableOnWebsite],
                                A.[NewItemIsAvailableOnWebsite],
                                A.QuantityDiscountID,                    
                                A.[NewQuantityDiscountID],
                                A.[QuantityDiscount],
                                A.[NewQuantityDiscount],
                                A.BlockSalesType, '' as [BlockSalesTypeString],
                                A.BlockSalesType as [NewBlockSalesType], '' as [NewBlockSalesTypeString],
                                A.BlockSalesReason,
                                A.BlockSalesReason as [NewBlockSalesReason],
                                A.BlockSalesScheduleID, A.[NewBlockSalesScheduleID],
                                A.[BlockSalesSchedule], A.[NewBlockSalesSchedule],
                                A.BlockSalesBeforeDate, A.[NewBlockSalesBeforeDate],
                                A.BlockSalesAfterDate, A.[NewBlockSalesAfterDate],
                                A.MinimumOrder, A.[NewMinimumOrder],
                                A.[SupplierCost], A.[NewSupplierCost],
                                A.ReorderNumber, A.[NewReorderNumber],
                                A.[MPQ], A.[NewMPQ],
                                A.[TagAlongItemILC], A.[NewTagAlongItemILC], 
                                A.TagAlongItem, A.[NewTagAlongItem],
                                A.TagAlongQuantity, A.[NewTagAlongQuantity],
                                A.[ParentItemILC], A.[NewParentItemILC], 
                                A.ParentItem, A.[NewParentItem],
                                A.ParentQuantity, A.[NewParentQuantity],
                                A.[NewSupplierID], A.[NewSupplierCode], A.[NewSupplierName], A.[NewIsSupplierPrimary], 0 as [IsNewSupplier],                                
                                A.BarcodeFormat as BarcodeFormatID, A.BarcodeFormat as NewBarcodeFormatID, '' as BarcodeFormat, '' as NewBarcodeFormat,
                                A.UnitOfMeasure, A.UnitOfMeasure as NewUnitOfMeasure,
                                A.ItemMessageID, A.ItemMessageID as NewItemMessageID, A.[ItemMessage], A.[ItemMessage] as NewItemMessage,

                                A.CommissionMode, A.[CommissionModeName], A.CommissionMode as [NewCommissionMode], A.[CommissionModeName] as [NewCommissionModeName],                                
                                A.CommissionAmount, A.CommissionAmount as [NewCommissionAmount], A.CommissionPercentSale, A.CommissionPercentSale as [NewCommissionPercentSale],
                                A.CommissionPercentProfit, A.CommissionPercentProfit as [NewCommissionPercentProfit], A.CommissionMaximum, A.CommissionMaximum as [NewCommissionMaximum]
                                                    FROM (
                                                    SELECT Item.ID As [ID], Item.ItemLookupCode As [Item Lookup Code], Item.ItemLookupCode As [ItemLookupCode], Item.Description As [Description], Item.Description As [New Description]
                                                    , SubString(Item.ExtendedDescription,0,1000) As [Extended Description], SubString(Item.ExtendedDescription,0,1000) As [New Extended Description]
                                                    , Item.ItemType As [ItemType]
                                                    , CASE Item.ItemType WHEN 1 THEN 'S/N' WHEN 3 THEN 'K' WHEN 5 THEN 'G' WHEN 6 THEN 'W' WHEN 7 THEN 'NI' WHEN 9 THEN 'V' END  As [Item Type],
                                                    Item.Subdescription1 As [Subdescription1], Item.Subdescription1 As [New SubDescription1], 
                                                    Item.Subdescription2 As [SubDescription2], Item.Subdescription2 As [New SubDescription2], 
                                                    Item.Subdescription3 As [SubDescription3], Item.Subdescription3 As [New SubDescription3], 
                                                    Item.Price As [Price], Item.Price As [New Price], Item.PriceA As [PriceA], 
                                                    Item.PriceA As [New PriceA], Item.PriceB As [PriceB], Item.PriceB As [New PriceB], 
                                                    Item.PriceC As [PriceC], Item.PriceC As [New PriceC], Item.Cost As [Cost], Item.Cost As [New Cost], 
                                                    Item.ReplacementCost As [Replacement Cost], Item.ReplacementCost As [New Replacement Cost], 
                                                    Item.RestockLevel As [Restock Level],Item.RestockLevel As [New Restock Level], 
                                                    Item.ReorderPoint As [Reorder Point],Item.ReorderPoint As [New Reorder Point],
                                                    Item.MSRP As [MSRP], Item.MSRP  As [New MSRP], Item.PriceLowerBound As [Price Lower Bound], 
                                                    Item.PriceLowerBound As [New Price Lower Bound], Item.PriceUpperBound As [Price Upper Bound], 
                                                    Item.PriceUpperBound As [New Price Upper Bound], Item.DepartmentID As [Department ID], 
                                                    Department.Code As [Department Code], Department.Name As [Department], 
                                                    Item.CategoryID As [Category ID], Category.Code As [Category Code], Category.Name As [Category], 
                                                    CASE WHEN Item.SupplierID = SupplierList.SupplierID THEN 1 Else 0 END As [Primary], 
                                                    SupplierList.ID As [SupplierListID],
                                                    SupplierList.ItemID AS [SupplierListItemID], SupplierList.ReorderNumber As [Reorder Number],SupplierList.ReorderNumber As [New Reorder Number],  SupplierList.Cost As [Supplier Cost], 
                                                    SupplierList.Cost As [New Supplier Cost], Supplier.ID As [Supplier ID], 
                                                    Supplier.Code As [SupplierCode], Supplier.SupplierName As [SupplierName], 
                                                    Supplier.ContactName As [ContactName], Supplier.AccountNumber As [AccountNumber], 
                                                    CASE WHEN ISNULL(Item.Cost,0) = 0 THEN NULL ELSE (CAST(Item.Price AS decimal(18,2))-CAST(Item.Cost AS decimal (18,2)))*100/Item.Cost End As [% Cost],
                                                    CASE WHEN ISNULL(Item.Cost,0) = 0 THEN NULL ELSE (CAST(Item.Price AS decimal(18,2))-CAST(Item.Cost AS decimal (18,2)))*100/Item.Cost End As [New % Cost],
                                                    CASE WHEN ISNULL(Item.Price,0) = 0 THEN NULL ELSE (CAST(Item.Price AS decimal(18,2))-CAST(Item.Cost AS decimal (18,2)))*100/Item.Price End As [% Price],
                                                    CASE WHEN ISNULL(Item.Price,0) = 0 THEN NULL ELSE (CAST(Item.Price AS decimal(18,2))-CAST(Item.Cost AS decimal (18,2)))*100/Item.Price End As [New % Price],
                                                    CASE WHEN ISNULL(SupplierList.Cost,0) = 0 THEN NULL ELSE (CAST(Item.Price AS decimal(18,2))-CAST(SupplierList.Cost AS decimal (18,2)))*100/SupplierList.Cost End As [% Cost-Supplier],
                                                    CASE WHEN ISNULL(SupplierList.Cost,0) = 0 THEN NULL ELSE (CAST(Item.Price AS decimal(18,2))-CAST(SupplierList.Cost AS decimal (18,2)))*100/SupplierList.Cost End As [New % Cost-Supplier], 
                                                    CASE WHEN ISNULL(Item.Price,0) = 0 THEN NULL ELSE (CAST(Item.Price AS decimal(18,2))-CAST(SupplierList.Cost AS decimal (18,2)))*100/Item.Price End As [% Price-Supplier],
                                                    CASE WHEN ISNULL(Item.Price,0) = 0 THEN NULL ELSE (CAST(Item.Price AS decimal(18,2))-CAST(SupplierList.Cost AS decimal (18,2)))*100/Item.Price End As [New % Price-Supplier],
                                                    Item.BinLocation As [BinLocation], Item.BinLocation As [NewBinLocation], Item.Weight As [Weight], Item.Weight As [New Weight],
                                                    Item.SalePrice, Item.SalePrice As [New Sales Price], Item.SaleType,
                                                    CASE Item.SaleType WHEN 0 THEN 'None' WHEN 1 THEN 'Period' WHEN 2 THEN 'Schedule' END  As [Sales Type],
                                                    CASE Item.SaleType WHEN 0 THEN 'None' WHEN 1 THEN 'Period' WHEN 2 THEN 'Schedule' END  As [New Sales Type],
                                                    Item.SaleStartDate, Item.SaleStartDate As [New Sale Start Date], Item.SaleEndDate, Item.SaleEndDate As [New Sale End Date],
                                                    Item.SaleScheduleID, 
                                                    CASE Item.SaleScheduleID WHEN 0 THEN 'None' ELSE Schedule.Description End As [Sale Schedule], 
                                                    CASE Item.SaleScheduleID WHEN 0 THEN 'None' ELSE Schedule.Description End As [New Sale Schedule]
                                                    , Item.Inactive, Item.DoNotOrder 
        					                        , Item.DateCreated, Item.LastCost, Item.LastReceived, Item.LastSold, Item.LastUpdated
        					                        , Item.Quantity, Item.Quantity as [NewQuantity], Item.QuantityCommitted, Item.SerialNumberCount
        					                        , Item.SupplierID, Item.TareWeight, Item.TareWeightPercent
                                                    , [Item].TaxID, [ItemTax].[Description] as [ItemTax], [ItemTax].[Code] as [NewItemTax]                                                    
                                                    , [Item].BuydownPrice, [Item].BuydownQuantity,
                                                    CASE [Item].Inactive WHEN 0 THEN 'Active' ELSE 'Inactive' End As [ActiveString],
                                                    CASE [Item].Inactive WHEN 0 THEN 'Active' ELSE 'Inactive' End As [InactiveString],
                                                    CASE [Item].DoNotOrder WHEN 1 THEN 'Yes' ELSE 'No' END As [MayNotBePlacedOnPurchaseOrder],  
                                                    CASE [Item].DoNotOrder WHEN 1 THEN 'Yes' ELSE 'No' END As [NewMayNotBePlacedOnPurchaseOrder],
                                                    CASE [Item].FoodStampable WHEN 1 THEN 'Yes' ELSE 'No' END As [AcceptFoodStampsForItems],
                                                    CASE [Item].FoodStampable WHEN 1 THEN 'Yes' ELSE 'No' END As [NewAcceptFoodStampsForItems],
                                                    CASE [Item].ItemNotDiscountable WHEN 1 THEN 'Yes' ELSE 'No' END As [ItemIsNotDiscountableAtPOS],
                                                    CASE [Item].ItemNotDiscountable WHEN 1 THEN 'Yes' ELSE 'No' END As [NewItemIsNotDiscountableAtPOS],
                                                    CASE [Item].QuantityEntryNotAllowed WHEN 1 THEN 'Yes' ELSE 'No' END As [QuantityEntryAtPOSNotAllowed],
                                                    CASE [Item].QuantityEntryNotAllowed WHEN 1 THEN 'Yes' ELSE 'No' END As [NewQuantityEntryAtPOSNotAllowed],
                                                    CASE [Item].PriceMustBeEntered WHEN 1 THEN 'Yes' ELSE 'No' END As [PriceMustBeEnteredAtPOS],
                                                    CASE [Item].PriceMustBeEntered WHEN 1 THEN 'Yes' ELSE 'No' END As [NewPriceMustBeEnteredAtPOS],
                                                    CASE [Item].Taxable WHEN 1 THEN 'Yes' ELSE 'No' END As [ItemIsTaxable],
                                                    CASE [Item].Taxable WHEN 1 THEN 'Yes' ELSE 'No' END As [NewItemIsTaxable],
                                                    CASE [Item].WebItem WHEN 1 THEN 'Yes' ELSE 'No' END As [ItemIsAvailableOnWebsite],
                                                    CASE [Item].WebItem WHEN 1 THEN 'Yes' ELSE 'No' END As [NewItemIsAvailableOnWebsite],
                                                    [Item].QuantityDiscountID,                    
                                                    [Item].QuantityDiscountID as [NewQuantityDiscountID],
                                                    CASE WHEN LTRIM(RTRIM([QuantityDiscount].[Description])) = '' THEN 'Pricing Table' ELSE [QuantityDiscount].[Description] END AS [QuantityDiscount],
                                                    CASE WHEN LTRIM(RTRIM([QuantityDiscount].[Description])) = '' THEN 'Pricing Table' ELSE [QuantityDiscount].[Description] END AS [NewQuantityDiscount],
                                                    [Item].BlockSalesType,
                                                    [Item].BlockSalesType as [NewBlockSalesType],
                                                    [Item].BlockSalesReason,
                                                    [Item].BlockSalesReason as [NewBlockSalesReason],
                                                    [Item].BlockSalesScheduleID, [Item].BlockSalesScheduleID as [NewBlockSalesScheduleID],
                                                    CASE [Item].BlockSalesScheduleID WHEN 0 THEN 'None' ELSE [BlockSchedule].[Description] END As [BlockSalesSchedule],
                                                    CASE [Item].BlockSalesScheduleID WHEN 0 THEN 'None' ELSE [BlockSchedule].[Description] END As [NewBlockSalesSchedule],
                                                    [Item].BlockSalesBeforeDate, [Item].BlockSalesBeforeDate as [NewBlockSalesBeforeDate],
                                                    [Item].BlockSalesAfterDate, [Item].BlockSalesAfterDate as [NewBlockSalesAfterDate],
                                                    [SupplierList].MinimumOrder, [SupplierList].MinimumOrder as [NewMinimumOrder],
                                                    [SupplierList].Cost as [SupplierCost], [SupplierList].Cost as [NewSupplierCost],
                                                    [SupplierList].ReorderNumber, [SupplierList].ReorderNumber as [NewReorderNumber],
                                                    [SupplierList].MasterPackQuantity as [MPQ], [SupplierList].MasterPackQuantity as [NewMPQ],                                                   
                                                    [TagAlongItem].ItemLookupCode as [TagAlongItemILC], [TagAlongItem].ItemLookupCode as [NewTagAlongItemILC], 
                                                    [Item].TagAlongItem, [Item].TagAlongItem as [NewTagAlongItem],
                                                    [Item].TagAlongQuantity, [Item].TagAlongQuantity as [NewTagAlongQuantity],
                                                    [ParentItem].ItemLookupCode as [ParentItemILC], [ParentItem].ItemLookupCode as [NewParentItemILC], 
                                                    [Item].ParentItem, [Item].ParentItem as [NewParentItem],
                                                    [Item].ParentQuantity, [Item].ParentQuantity as [NewParentQuantity],
                                                    Supplier.ID As [NewSupplierID], Supplier.Code As [NewSupplierCode], Supplier.SupplierName As [NewSupplierName], 0 as [NewIsSupplierPrimary],
                                                    [Item].BarcodeFormat, [Item].UnitOfMeasure,
                                                    [Item].MessageID as ItemMessageID, [ItemMessage].[Message] as [ItemMessage],
                                                    [Item].CommissionMode, '' as [CommissionModeName],
                                                    [Item].CommissionAmount, [Item].CommissionPercentSale, [Item].CommissionPercentProfit, [Item].CommissionMaximum 
                                                    FROM Item LEFT OUTER JOIN Department On Department.ID = Item.DepartmentID 
                                                    LEFT OUTER JOIN Category On Category.ID = Item.CategoryID      
                                                    LEFT OUTER JOIN Supplier ON Supplier.ID = Item.SupplierID
        					                        LEFT OUTER JOIN SupplierList On SupplierList.ItemID = Item.ID AND SupplierList.SupplierID=Supplier.ID                                                    
                                                    LEFT OUTER JOIN Schedule On Schedule.ID = Item.SaleScheduleID 							
        					                        LEFT OUTER JOIN ItemTax On ItemTax.ID = Item.TaxID
                                                    LEFT OUTER JOIN QuantityDiscount On QuantityDiscount.ID = Item.QuantityDiscountID
                                                    LEFT OUTER JOIN Schedule BlockSchedule On [BlockSchedule].ID = Item.BlockSalesScheduleID
                                                    LEFT OUTER JOIN Item as TagAlongItem On TagAlongItem.ID = Item.TagAlongItem 
                                                    LEFT OUTER JOIN Item as ParentItem On ParentItem.ID = Item.ParentItem
                                                    LEFT OUTER JOIN ItemMessage On ItemMessage.ID = Item.MessageID
                                                    ) A", "", "(A.Inactive = 0 or A.Inactive = 1)", "");
            }
            else if (FilterType == 200)
            {
                // FilterType 200 lists columns straight from Item aliased as A. The joins are
                // passed separately as the second argument, and the condition text is A.Inactive =
                // 1. The margin columns divide by zero-checked values: with Price 12.50 and Cost
                // 10.00, % Cost is 2.50*100/10.00 = 25 and % Price is 2.50*100/12.50 = 20. A Cost
                // of 0 or NULL gives a NULL % Cost, and a Price of 0 gives a NULL % Price. If
                // Price is nonzero but Cost is NULL, % Price is still NULL, because the
                // subtraction yields NULL. The subtracted values are cast to decimal(18,2), but
                // the divisor is not.
                TQ.Query = new rrQuery(@"A.ID As [ID], A.ItemLookupCode As [Item Lookup Code], A.Description As [Description], A.Description As [New Description]
                                , A.ExtendedDescription As [Extended Description], A.ExtendedDescription As [New Extended Description], 
                                A.ItemType as ItemTypeID,
                                CASE A.ItemType WHEN 1 THEN 'S/N' WHEN 3 THEN 'K' WHEN 5 THEN 'G' WHEN 6 THEN 'W' WHEN 7 THEN 'NI' WHEN 9 THEN 'V' END  As [Item Type],                                
                                A.Subdescription1 As [Subdescription1], A.Subdescription1 As [New SubDescription1], 
                                A.Subdescription2 As [SubDescription2], A.Subdescription2 As [New SubDescription2], 
                                A.Subdescription3 As [SubDescription3], A.Subdescription3 As [New SubDescription3], 
                                A.Price As [Price], A.Price As [New Price], A.PriceA As [PriceA], 
                                A.PriceA As [New PriceA], A.PriceB As [PriceB], A.PriceB As [New PriceB], 
                                A.PriceC As [PriceC], A.PriceC As [New PriceC], A.Cost As [Cost], A.Cost As [New Cost], 
                                A.ReplacementCost As [Replacement Cost], A.ReplacementCost As [New Replacement Cost], 
                                A.RestockLevel As [Restock Level],A.RestockLevel As [New Restock Level], 
                                A.ReorderPoint As [Reorder Point],A.ReorderPoint As [New Reorder Point],
                                A.MSRP As [MSRP], A.MSRP  As [New MSRP], A.PriceLowerBound As [Price Lower Bound], 
                                A.PriceLowerBound As [New Price Lower Bound], A.PriceUpperBound As [Price Upper Bound], 
                                A.PriceUpperBound As [New Price Upper Bound], A.DepartmentID As [Department ID], 
                                Department.Code As [Department Code], Department.Name As [Department], 
                                A.CategoryID As [Category ID], Category.Code As [Category Code], Category.Name As [Category], 
                                CASE WHEN A.SupplierID = SupplierList.SupplierID THEN 1 Else 0 END As [Primary], 
                                SupplierList.ID As [SupplierListID], SupplierList.ItemID AS [SupplierListItemID],
                                SupplierList.ReorderNumber As [Reorder Number],SupplierList.ReorderNumber As [New Reorder Number],  SupplierList.Cost As [Supplier Cost], 
                                SupplierList.Cost As [New Supplier Cost], Supplier.ID As [Supplier ID], 
                                Supplier.Code As [SupplierCode], Supplier.SupplierName As [SupplierName], 
                                Supplier.ContactName As [ContactName], Supplier.AccountNumber As [AccountNumber], 
                                CASE WHEN ISNULL(A.Cost,0) = 0 THEN NULL ELSE (CAST(A.Price AS decimal(18,2))-CAST(A.Cost AS decimal (18,2)))*100/A.Cost End As [% Cost],
                                CASE WHEN ISNULL(A.Cost,0) = 0 THEN NULL ELSE (CAST(A.Price AS decimal(18,2))-CAST(A.Cost AS decimal (18,2)))*100/A.Cost End As [New % Cost],
                                CASE WHEN ISNULL(A.Price,0) = 0 THEN NULL ELSE (CAST(A.Price AS decimal(18,2))-CAST(A.Cost AS decimal (18,2)))*100/A.Price End As [% Price],
                                CASE WHEN ISNULL(A.Price,0) = 0 THEN NULL ELSE (CAST(A.Price AS decimal(18,2))-CAST(A.Cost AS decimal (18,2)))*100/A.Price End As [New % Price],
                                CASE WHEN ISNULL(SupplierList.Cost,0) = 0 THEN NULL ELSE (CAST(A.Price AS decimal(18,2))-CAST(SupplierList.Cost AS decimal (18,2)))*100/SupplierList.Cost End As [% Cost-Supplier],
                                CASE WHEN ISNULL(SupplierList.Cost,0) = 0 THEN NULL ELSE (CAST(A.Price AS decimal(18,2))-CAST(SupplierList.Cost AS decimal (18,2)))*100/SupplierList.Cost End As [New % Cost-Supplier], 
                                CASE WHEN ISNULL(A.Price,0) = 0 THEN NULL ELSE (CAST(A.Price AS decimal(18,2))-CAST(SupplierList.Cost AS decimal (18,2)))*100/A.Price End As [% Price-Supplier],
                                CASE WHEN ISNULL(A.Price,0) = 0 THEN NULL ELSE (CAST(A.Price AS decimal(18,2))-CAST(SupplierList.Cost AS decimal (18,2)))*100/A.Price End As [New % Price-Supplier],
                                A.BinLocation As [BinLocation], A.BinLocation As [NewBinLocation], A.Weight As [Weight], A.Weight As [New Weight],
                                A.SalePrice, A.SalePrice As [New Sales Price], A.SaleType,
                                CASE A.SaleType WHEN 0 THEN 'None' WHEN 1 THEN 'Period' WHEN 2 THEN 'Schedule' END  As [Sales Type],
                                CASE A.SaleType WHEN 0 THEN 'None' WHEN 1 THEN 'Period' WHEN 2 THEN 'Schedule' END  As [New Sales Type],
                                A.SaleStartDate, A.SaleStartDate As [New Sale Start Date], A.SaleEndDate, A.SaleEndDate As [New Sale End Date],
                                A.SaleScheduleID, 
                                CASE A.SaleScheduleID WHEN 0 THEN 'None' ELSE Schedule.Description End As [Sale Schedule], 
                                CASE A.SaleScheduleID WHEN 0 THEN 'None' ELSE Schedule.Description End As [New Sale Schedule],
                                A.[Quantity],
								A.[Quantity] as [NewQuantity],
								0 as [ReasonCodeID], '' as [ReasonCode], '' as [ReasonCodeString], 0 as [CashierID],
								A.TaxID, [ItemTax].[Description] as [ItemTax],
								A.TaxID as [NewTaxID],[ItemTax].[Code] as [NewItemTax], [ItemTax].[Code] as [NewItemTaxCode],
								A.DepartmentID as [NewDepartmentID], [Department].[Code] As [NewDepartment], [Department].[Code] As [NewDepartmentCode], 
								A.CategoryID As [NewCategoryID], [Category].[Code] As [NewCategory], [Category].[Code] As [NewCategoryCode],
                                A.BuydownPrice, A.BuydownPrice as [NewBuydownPrice], A.BuydownQuantity, A.BuydownQuantity as [NewBuydownQuantity],
                                CASE A.Inactive WHEN 0 THEN 'Active' ELSE 'Inactive' End As [ActiveString],
                                CASE A.Inactive WHEN 0 THEN 'Active' ELSE 'Inactive' End As [InactiveString],
                                A.Inactive as [NewInactive],
                                CASE A.DoNotOrder WHEN 1 THEN 'Yes' ELSE 'No' END As [MayNotBePlacedOnPurchaseOrder],  
                                CASE A.DoNotOrder WHEN 1 THEN 'Yes' ELSE 'No' END As [NewMayNotBePlacedOnPurchaseOrder],
                                CASE A.FoodStampable WHEN 1 THEN 'Yes' ELSE 'No' END As [AcceptFoodStampsForItems],
                                CASE A.FoodStampable WHEN 1 THEN 'Yes' ELSE 'No' END As [NewAcceptFoodStampsForItems],
                                CASE A.ItemNotDiscountable WHEN 1 THEN 'Yes' ELSE 'No' END As [ItemIsNotDiscountableAtPOS],
                                CASE A.ItemNotDiscountable WHEN 1 THEN 'Yes' ELSE 'No' END As [NewItemIsNotDiscountableAtPOS],
                                CASE A.QuantityEntryNotAllowed WHEN 1 THEN 'Yes' ELSE 'No' END As [QuantityEntryAtPOSNotAllowed],
                                CASE A.QuantityEntryNotAllowed WHEN 1 THEN 'Yes' ELSE 'No' END As [NewQuantityEntryAtPOSNotAllowed],
                                CASE A.PriceMustBeEntered WHEN 1 THEN 'Yes' ELSE 'No' END As [PriceMustBeEnteredAtPOS],
                                CASE A.PriceMustBeEntered WHEN 1 THEN 'Yes' ELSE 'No' END As [NewPriceMustBeEnteredAtPOS],
                                CASE A.Taxable WHEN 1 THEN 'Yes' ELSE 'No' END As [ItemIsTaxable],
                                CASE A.Taxable WHEN 1 THEN 'Yes' ELSE 'No' END As [NewItemIsTaxable],
                                CASE A.WebItem WHEN 1 THEN 'Yes' ELSE 'No' END As [ItemIsAvailableOnWebsite],
                                CASE A.WebItem WHEN 1 THEN 'Yes' ELSE 'No' END As [NewItemIsAvailableOnWebsite],
                                A.QuantityDiscountID,                    
                                A.QuantityDiscountID as [NewQuantityDiscountID],
                                CASE WHEN LTRIM(RTRIM([QuantityDiscount].[Description])) = '' THEN 'Pricing Table' ELSE [QuantityDiscount].[Description] END AS [QuantityDiscount],
                                CASE WHEN LTRIM(RTRIM([QuantityDiscount].[Description])) = '' THEN 'Pricing Table' ELSE [QuantityDiscount].[Description] END AS [NewQuantityDiscount],
                                A.BlockSalesType, '' as [BlockSalesTypeString],
                                A.BlockSalesType as [NewBlockSalesType], '' as [NewBlockSalesTypeString],
                                A.BlockSalesReason,
                                A.BlockSalesReason as [NewBlockSalesReason],
                                A.BlockSalesScheduleID, A.BlockSalesScheduleID as [NewBlockSalesScheduleID],
                                CASE A.BlockSalesScheduleID WHEN 0 THEN 'None' ELSE [BlockSchedule].[Description] END As [BlockSalesSchedule],
                                CASE A.BlockSalesScheduleID WHEN 0 THEN 'None' ELSE [BlockSchedule].[Description] END As [NewBlockSalesSchedule],
                                A.BlockSalesBeforeDate, A.BlockSalesBeforeDate as [NewBlockSalesBeforeDate],
                                A.BlockSalesAfterDate, A.BlockSalesAfterDate as [NewBlockSalesAfterDate],
                                [SupplierList].MinimumOrder, [SupplierList].MinimumOrder as [NewMinimumOrder],
                                [SupplierList].Cost as [SupplierCost], [SupplierList].Cost as [NewSupplierCost],
                                [SupplierList].ReorderNumber, [SupplierList].ReorderNumber as [NewReorderNumber],
                                [SupplierList].MasterPackQuantity as [MPQ], [SupplierList].MasterPackQuantity as [NewMPQ],
                                [TagAlongItem].ItemLookupCode as [TagAlongItemILC], [TagAlongItem].ItemLookupCode as [NewTagAlongItemILC], 
                                A.TagAlongItem, A.TagAlongItem as [NewTagAlongItem],
                                A.TagAlongQuantity, A.TagAlongQuantity as [NewTagAlongQuantity],
                                [ParentItem].ItemLookupCode as [ParentItemILC], [ParentItem].ItemLookupCode as [NewParentItemILC], 
                                A.ParentItem, A.ParentItem as [NewParentItem],
                                A.ParentQuantity, A.ParentQuantity as [NewParentQuantity],
                                Supplier.ID As [NewSupplierID], Supplier.Code As [NewSupplierCode], Supplier.SupplierName As [NewSupplierName], 0 as [NewIsSupplierPrimary],
                                0 as [IsNewSupplier], A.BarcodeFormat as BarcodeFormatID, A.BarcodeFormat as NewBarcodeFormatID, '' as BarcodeFormat, '' as NewBarcodeFormat,
                                A.UnitOfMeasure, A.UnitOfMeasure as NewUnitOfMeasure,
                                A.MessageID as ItemMessageID, A.MessageID as NewItemMessageID, [ItemMessage].[Message] as [ItemMessage], [ItemMessage].[Message] as [NewItemMessage],
                                A.CommissionMode, '' as [CommissionModeName], A.CommissionMode as [NewCommissionMode], '' as [NewCommissionModeName],
                                A.CommissionAmount, A.CommissionAmount as [NewCommissionAmount], A.CommissionPercentSale, A.CommissionPercentSale as [NewCommissionPercentSale],
                                A.CommissionPercentProfit, A.CommissionPercentProfit as [NewCommissionPercentProfit], A.CommissionMaximum, A.CommissionMaximum as [NewCommissionMaximum]
                                FROM Item A", @"LEFT OUTER JOIN Department On Department.ID = A.DepartmentID 
                                   LEFT OUTER JOIN Category On Category.ID = A.CategoryID 
                                   LEFT OUTER JOIN Supplier ON A.SupplierID=Supplier.ID 
                                   LEFT OUTER JOIN SupplierList On SupplierList.ItemID = A.ID AND SupplierList.SupplierID=Supplier.ID
                                   LEFT OUTER JOIN Schedule On Schedule.ID = A.SaleScheduleID
                                    LEFT OUTER JOIN ItemTax On ItemTax.ID = A.TaxID
                                    LEFT OUTER JOIN QuantityDiscount On QuantityDiscount.ID = A.QuantityDiscountID
                                    LEFT OUTER JOIN Schedule BlockSchedule On [BlockSchedule].ID = A.BlockSalesScheduleID
                                    LEFT OUTER JOIN Item as TagAlongItem On TagAlongItem.ID = A.TagAlongItem 
                                    LEFT OUTER JOIN Item as ParentItem On ParentItem.ID = A.ParentItem 
                                    LEFT OUTER JOIN ItemMessage On ItemMessage.ID = A.MessageID", "A.Inactive = 1", "Department;Category;SupplierList;Supplier;Schedule");
            }
            else if (FilterType == 210)
            {
                // FilterType 210 is identical to 200 except that the condition text is A.Inactive
                // = 0. The flag columns use CASE x WHEN 1 THEN 'Yes' ELSE 'No', so NULL and any
                // value other than 1 show 'No'. ActiveString shows 'Active' only for Inactive = 0,
                // and NULL shows 'Inactive'. A QuantityDiscount description that is empty or only
                // spaces becomes 'Pricing Table'. When no QuantityDiscount row matches, the
                // description is NULL, the comparison with '' is unknown, and the ELSE branch
                // returns NULL rather than 'Pricing Table'.
                TQ.Query = new rrQuery(@"A.ID As [ID], A.ItemLookupCode As [Item Lookup Code], A.Description As [Description], A.Description As [New Description]
                                , A.ExtendedDescription As [Extended Description], A.ExtendedDescription As [New Extended Description], 
                                A.ItemType as ItemTypeID,
                                CASE A.ItemType WHEN 1 THEN 'S/N' WHEN 3 THEN 'K' WHEN 5 THEN 'G' WHEN 6 THEN 'W' WHEN 7 THEN 'NI' WHEN 9 THEN 'V' END  As [Item Type],                                
                                A.Subdescription1 As [Subdescription1], A.Subdescription1 As [New SubDescription1], 
                                A.Subdescription2 As [SubDescription2], A.Subdescription2 As [New SubDescription2], 
                                A.Subdescription3 As [SubDescription3], A.Subdescription3 As [New SubDescription3], 
                                A.Price As [Price], A.Price As [New Price], A.PriceA As [PriceA], 
                                A.PriceA As [New PriceA], A.PriceB As [PriceB], A.PriceB As [New PriceB], 
                                A.PriceC As [PriceC], A.PriceC As [New PriceC], A.Cost As [Cost], A.Cost As [New Cost], 
                                A.ReplacementCost As [Replacement Cost], A.ReplacementCost As [New Replacement Cost], 
                                A.RestockLevel As [Restock Level],A.RestockLevel As [New Restock Level], 
                                A.ReorderPoint As [Reorder Point],A.ReorderPoint As [New Reorder Point],
                                A.MSRP As [MSRP], A.MSRP  As [New MSRP], A.PriceLowerBound As [Price Lower Bound], 
                                A.PriceLowerBound As [New Price Lower Bound], A.PriceUpperBound As [Price Upper Bound], 
                                A.PriceUpperBound As [New Price Upper Bound], A.DepartmentID As [Department ID], 
                                Department.Code As [Department Code], Department.Name As [Department], 
                                A.CategoryID As [Category ID], Category.Code As [Category Code], Category.Name As [Category], 
                                CASE WHEN A.SupplierID = SupplierList.SupplierID THEN 1 Else 0 END As [Primary], 
                                SupplierList.ID As [SupplierListID], SupplierList.ItemID AS [SupplierListItemID],
                                SupplierList.ReorderNumber As [Reorder Number],SupplierList.ReorderNumber As [New Reorder Number],  SupplierList.Cost As [Supplier Cost], 
                                SupplierList.Cost As [New Supplier Cost], Supplier.ID As [Supplier ID], 
                                Supplier.Code As [SupplierCode], Supplier.SupplierName As [SupplierName], 
                                Supplier.ContactName As [ContactName], Supplier.AccountNumber As [AccountNumber], 
                                CASE WHEN ISNULL(A.Cost,0) = 0 THEN NULL ELSE (CAST(A.Price AS decimal(18,2))-CAST(A.Cost AS decimal (18,2)))*100/A.Cost End As [% Cost],
                                CASE WHEN ISNULL(A.Cost,0) = 0 THEN NULL ELSE (CAST(A.Price AS decimal(18,2))-CAST(A.Cost AS decimal (18,2)))*100/A.Cost End As [New % Cost],
                                CASE WHEN ISNULL(A.Price,0) = 0 THEN NULL ELSE (CAST(A.Price AS decimal(18,2))-CAST(A.Cost AS decimal (18,2)))*100/A.Price End As [% Price],
                                CASE WHEN ISNULL(A.Price,0) = 0 THEN NULL ELSE (CAST(A.Price AS decimal(18,2))-CAST(A.Cost AS decimal (18,2)))*100/A.Price End As [New % Price],
                                CASE WHEN ISNULL(SupplierList.Cost,0) = 0 THEN NULL ELSE (CAST(A.Price AS decimal(18,2))-CAST(SupplierList.Cost AS decimal (18,2)))*100/SupplierList.Cost End As [% Cost-Supplier],
                                CASE WHEN ISNULL(SupplierList.Cost,0) = 0 THEN NULL ELSE (CAST(A.Price AS decimal(18,2))-CAST(SupplierList.Cost AS decimal (18,2)))*100/SupplierList.Cost End As [New % Cost-Supplier], 
                                CASE WHEN ISNULL(A.Price,0) = 0 THEN NULL ELSE (CAST(A.Price AS decimal(18,2))-CAST(SupplierList.Cost AS decimal (18,2)))*100/A.Price End As [% Price-Supplier],
                                CASE WHEN ISNULL(A.Price,0) = 0 THEN NULL ELSE (CAST(A.Price AS decimal(18,2))-CAST(SupplierList.Cost AS decimal (18,2)))*100/A.Price End As [New % Price-Supplier],
                                A.BinLocation As [BinLocation], A.BinLocation As [NewBinLocation], A.Weight As [Weight], A.Weight As [New Weight],
                                A.SalePrice, A.SalePrice As [New Sales Price], A.SaleType,
                                CASE A.SaleType WHEN 0 THEN 'None' WHEN 1 THEN 'Period' WHEN 2 THEN 'Schedule' END  As [Sales Type],
                                CASE A.SaleType WHEN 0 THEN 'None' WHEN 1 THEN 'Period' WHEN 2 THEN 'Schedule' END  As [New Sales Type],
                                A.SaleStartDate, A.SaleStartDate As [New Sale Start Date], A.SaleEndDate, A.SaleEndDate As [New Sale End Date],
                                A.SaleScheduleID, 
                                CASE A.SaleScheduleID WHEN 0 THEN 'None' ELSE Schedule.Description End As [Sale Schedule], 
                                CASE A.SaleScheduleID WHEN 0 THEN 'None' ELSE Schedule.Description End As [New Sale Schedule],
                                A.[Quantity],
								A.[Quantity] as [NewQuantity],
								0 as [ReasonCodeID], '' as [ReasonCode], '' as [ReasonCodeString], 0 as [CashierID],
								A.TaxID, [ItemTax].[Description] as [ItemTax],
								A.TaxID as [NewTaxID],[ItemTax].[Code] as [NewItemTax], [ItemTax].[Code] as [NewItemTaxCode],
								A.DepartmentID as [NewDepartmentID], [Department].[Code] As [NewDepartment], [Department].[Code] As [NewDepartmentCode], 
								A.CategoryID As [NewCategoryID], [Category].[Code] As [NewCategory], [Category].[Code] As [NewCategoryCode],
                                A.BuydownPrice, A.BuydownPrice as [NewBuydownPrice], A.BuydownQuantity, A.BuydownQuantity as [NewBuydownQuantity],
                                CASE A.Inactive WHEN 0 THEN 'Active' ELSE 'Inactive' End As [ActiveString],
                                CASE A.Inactive WHEN 0 THEN 'Active' ELSE 'Inactive' End As [InactiveString],
                                A.Inactive as [NewInactive],
                                CASE A.DoNotOrder WHEN 1 THEN 'Yes' ELSE 'No' END As [MayNotBePlacedOnPurchaseOrder],  
                                CASE A.DoNotOrder WHEN 1 THEN 'Yes' ELSE 'No' END As [NewMayNotBePlacedOnPurchaseOrder],
                                CASE A.FoodStampable WHEN 1 THEN 'Yes' ELSE 'No' END As [AcceptFoodStampsForItems],
                                CASE A.FoodStampable WHEN 1 THEN 'Yes' ELSE 'No' END As [NewAcceptFoodStampsForItems],
                                CASE A.ItemNotDiscountable WHEN 1 THEN 'Yes' ELSE 'No' END As [ItemIsNotDiscountableAtPOS],
                                CASE A.ItemNotDiscountable WHEN 1 THEN 'Yes' ELSE 'No' END As [NewItemIsNotDiscountableAtPOS],
                                CASE A.QuantityEntryNotAllowed WHEN 1 THEN 'Yes' ELSE 'No' END As [QuantityEntryAtPOSNotAllowed],
                                CASE A.QuantityEntryNotAllowed WHEN 1 THEN 'Yes' ELSE 'No' END As [NewQuantityEntryAtPOSNotAllowed],
                                CASE A.PriceMustBeEntered WHEN 1 THEN 'Yes' ELSE 'No' END As [PriceMustBeEnteredAtPOS],
                                CASE A.PriceMustBeEntered WHEN 1 THEN 'Yes' ELSE 'No' END As [NewPriceMustBeEnteredAtPOS],
                                CASE A.Taxable WHEN 1 THEN 'Yes' ELSE 'No' END As [ItemIsTaxable],
                                CASE A.Taxable WHEN 1 THEN 'Yes' ELSE 'No' END As [NewItemIsTaxable],
                                CASE A.WebItem WHEN 1 THEN 'Yes' ELSE 'No' END As [ItemIsAvailableOnWebsite],
                                CASE A.WebItem WHEN 1 THEN 'Yes' ELSE 'No' END As [NewItemIsAvailableOnWebsite],
                                A.QuantityDiscountID,                    
                                A.QuantityDiscountID as [NewQuantityDiscountID],
                                CASE WHEN LTRIM(RTRIM([QuantityDiscount].[Description])) = '' THEN 'Pricing Table' ELSE [QuantityDiscount].[Description] END AS [QuantityDiscount],
                                CASE WHEN LTRIM(RTRIM([QuantityDiscount].[Description])) = '' THEN 'Pricing Table' ELSE [QuantityDiscount].[Description] END AS [NewQuantityDiscount],
                                A.BlockSalesType, '' as [BlockSalesTypeString],
                                A.BlockSalesType as [NewBlockSalesType], '' as [NewBlockSalesTypeString],
                                A.BlockSalesReason,
                                A.BlockSalesReason as [NewBlockSalesReason],
                                A.BlockSalesScheduleID, A.BlockSalesScheduleID as [NewBlockSalesScheduleID],
                                CASE A.BlockSalesScheduleID WHEN 0 THEN 'None' ELSE [BlockSchedule].[Description] END As [BlockSalesSchedule],
                                CASE A.BlockSalesScheduleID WHEN 0 THEN 'None' ELSE [BlockSchedule].[Description] END As [NewBlockSalesSchedule],
                                A.BlockSalesBeforeDate, A.BlockSalesBeforeDate as [NewBlockSalesBeforeDate],
                                A.BlockSalesAfterDate, A.BlockSalesAfterDate as [NewBlockSalesAfterDate],
                                [SupplierList].MinimumOrder, [SupplierList].MinimumOrder as [NewMinimumOrder],
                                [SupplierList].Cost as [SupplierCost], [SupplierList].Cost as [NewSupplierCost],
                                [SupplierList].ReorderNumber, [SupplierList].ReorderNumber as [NewReorderNumber],
                                [SupplierList].MasterPackQuantity as [MPQ], [SupplierList].MasterPackQuantity as [NewMPQ],
                                [TagAlongItem].ItemLookupCode as [TagAlongItemILC], [TagAlongItem].ItemLookupCode as [NewTagAlongItemILC], 
                                A.TagAlongItem, A.TagAlongItem as [NewTagAlongItem],
                                A.TagAlongQuantity, A.TagAlongQuantity as [NewTagAlongQuantity],
                                [ParentItem].ItemLookupCode as [ParentItemILC], [ParentItem].ItemLookupCode as [NewParentItemILC], 
                                A.ParentItem, A.ParentItem as [NewParentItem],
                                A.ParentQuantity, A.ParentQuantity as [NewParentQuantity],
                                Supplier.ID As [NewSupplierID], Supplier.Code As [NewSupplierCode], Supplier.SupplierName As [NewSupplierName], 0 as [NewIsSupplierPrimary],
                                0 as [IsNewSupplier], A.BarcodeFormat as BarcodeFormatID, A.BarcodeFormat as NewBarcodeFormatID, '' as BarcodeFormat, '' as NewBarcodeFormat,
                                A.UnitOfMeasure, A.UnitOfMeasure as NewUnitOfMeasure,
                                A.MessageID as ItemMessageID, A.MessageID as NewItemMessageID, [ItemMessage].[Message] as [ItemMessage], [ItemMessage].[Message] as [NewItemMessage],
                                A.CommissionMode, '' as [CommissionModeName], A.CommissionMode as [NewCommissionMode], '' as [NewCommissionModeName],
                                A.CommissionAmount, A.CommissionAmount as [NewCommissionAmount], A.CommissionPercentSale, A.CommissionPercentSale as [NewCommissionPercentSale],
                                A.CommissionPercentProfit, A.CommissionPercentProfit as [NewCommissionPercentProfit], A.CommissionMaximum, A.CommissionMaximum as [NewCommissionMaximum]
                                FROM Item A", @"LEFT OUTER JOIN Department On Department.ID = A.DepartmentID 
                                   LEFT OUTER JOIN Category On Category.ID = A.CategoryID 
                                   LEFT OUTER JOIN Supplier ON A.SupplierID=Supplier.ID 
                                   LEFT OUTER JOIN SupplierList On SupplierList.ItemID = A.ID AND SupplierList.SupplierID=Supplier.ID
                                   LEFT OUTER JOIN Schedule On Schedule.ID = A.SaleScheduleID
                                    LEFT OUTER JOIN ItemTax On ItemTax.ID = A.TaxID
                                    LEFT OUTER JOIN QuantityDiscount On QuantityDiscount.ID = A.QuantityDiscountID
                                    LEFT OUTER JOIN Schedule BlockSchedule On [BlockSchedule].ID = A.BlockSalesScheduleID
                                    LEFT OUTER JOIN Item as TagAlongItem On TagAlongItem.ID = A.TagAlongItem 
                                    LEFT OUTER JOIN Item as ParentItem On ParentItem.ID = A.ParentItem 
                                    LEFT OUTER JOIN ItemMessage On ItemMessage.ID = A.MessageID", "A.Inactive = 0", "Department;Category;SupplierList;Supplier;Schedule");
            }
            else
            {                
                // Every other FilterType, including 0, uses this text. Its condition admits
                // Inactive values 0 and 1, so a NULL or other value does not satisfy it. Supplier
                // is joined through A.SupplierID, and SupplierList must match both the item and
                // that supplier. Any matched SupplierList row therefore has the item's own
                // SupplierID, and Primary is 1. With no match, SupplierList.SupplierID is NULL and
                // Primary is 0. ItemType codes outside 1, 3, 5, 6, 7 and 9 and SaleType codes
                // outside 0 to 2 have no ELSE, so they give NULL. A schedule ID of 0 shows 'None'.
                TQ.Query = new rrQuery(@"A.ID As [ID], A.ItemLookupCode As [Item Lookup Code], A.Description As [Description], A.Description As [New Description]
                                , A.ExtendedDescription As [Extended Description], A.ExtendedDescription As [New Extended Description], 
                                A.ItemType as ItemTypeID,
                                CASE A.ItemType WHEN 1 THEN 'S/N' WHEN 3 THEN 'K' WHEN 5 THEN 'G' WHEN 6 THEN 'W' WHEN 7 THEN 'NI' WHEN 9 THEN 'V' END  As [Item Type],                                
                                A.Subdescription1 As [Subdescription1], A.Subdescription1 As [New SubDescription1], 
                                A.Subdescription2 As [SubDescription2], A.Subdescription2 As [New SubDescription2], 
                                A.Subdescription3 As [SubDescription3], A.Subdescription3 As [New SubDescription3], 
                                A.Price As [Price], A.Price As [New Price], A.PriceA As [PriceA], 
                                A.PriceA As [New PriceA], A.PriceB As [PriceB], A.PriceB As [New PriceB], 
                                A.PriceC As [PriceC], A.PriceC As [New PriceC], A.Cost As [Cost], A.Cost As [New Cost], 
                                A.ReplacementCost As [Replacement Cost], A.ReplacementCost As [New Replacement Cost], 
                                A.RestockLevel As [Restock Level],A.RestockLevel As [New Restock Level], 
                                A.ReorderPoint As [Reorder Point],A.ReorderPoint As [New Reorder Point],
                                A.MSRP As [MSRP], A.MSRP  As [New MSRP], A.PriceLowerBound As [Price Lower Bound], 
                                A.PriceLowerBound As [New Price Lower Bound], A.PriceUpperBound As [Price Upper Bound], 
                                A.PriceUpperBound As [New Price Upper Bound], A.DepartmentID As [Department ID], 
                                Department.Code As [Department Code], Department.Name As [Department], 
                                A.CategoryID As [Category ID], Category.Code As [Category Code], Category.Name As [Category], 
                                CASE WHEN A.SupplierID = SupplierList.SupplierID THEN 1 Else 0 END As [Primary], 
                                SupplierList.ID As [SupplierListID], SupplierList.ItemID AS [SupplierListItemID],
                                SupplierList.ReorderNumber As [Reorder Number],SupplierList.ReorderNumber As [New Reorder Number],  SupplierList.Cost As [Supplier Cost], 
                                SupplierList.Cost As [New Supplier Cost], Supplier.ID As [Supplier ID], 
                                Supplier.Code As [SupplierCode], Supplier.SupplierName As [SupplierName], 
                                Supplier.ContactName As [ContactName], Supplier.AccountNumber As [AccountNumber], 
                                CASE WHEN ISNULL(A.Cost,0) = 0 THEN NULL ELSE (CAST(A.Price AS decimal(18,2))-CAST(A.Cost AS decimal (18,2)))*100/A.Cost End As [% Cost],
                                CASE WHEN ISNULL(A.Cost,0) = 0 THEN NULL ELSE (CAST(A.Price AS decimal(18,2))-CAST(A.Cost AS decimal (18,2)))*100/A.Cost End As [New % Cost],
                                CASE WHEN ISNULL(A.Price,0) = 0 THEN NULL ELSE (CAST(A.Price AS decimal(18,2))-CAST(A.Cost AS decimal (18,2)))*100/A.Price End As [% Price],
                                CASE WHEN ISNULL(A.Price,0) = 0 THEN NULL ELSE (CAST(A.Price AS decimal(18,2))-CAST(A.Cost AS decimal (18,2)))*100/A.Price End As [New % Price],
                                CASE WHEN ISNULL(SupplierList.Cost,0) = 0 THEN NULL ELSE (CAST(A.Price AS decimal(18,2))-CAST(SupplierList.Cost AS decimal (18,2)))*100/SupplierList.Cost End As [% Cost-Supplier],
                                CASE WHEN ISNULL(SupplierList.Cost,0) = 0 THEN NULL ELSE (CAST(A.Price AS decimal(18,2))-CAST(SupplierList.Cost AS decimal (18,2)))*100/SupplierList.Cost End As [New % Cost-Supplier], 
                                CASE WHEN ISNULL(A.Price,0) = 0 THEN NULL ELSE (CAST(A.Price AS decimal(18,2))-CAST(SupplierList.Cost AS decimal (18,2)))*100/A.Price End As [% Price-Supplier],
                                CASE WHEN ISNULL(A.Price,0) = 0 THEN NULL ELSE (CAST(A.Price AS decimal(18,2))-CAST(SupplierList.Cost AS decimal (18,2)))*100/A.Price End As [New % Price-Supplier],
                                A.BinLocation As [BinLocation], A.BinLocation As [NewBinLocation], A.Weight As [Weight], A.Weight As [New Weight],
                                A.SalePrice, A.SalePrice As [New Sales Price], A.SaleType,
                                CASE A.SaleType WHEN 0 THEN 'None' WHEN 1 THEN 'Period' WHEN 2 THEN 'Schedule' END  As [Sales Type],
                                CASE A.SaleType WHEN 0 THEN 'None' WHEN 1 THEN 'Period' WHEN 2 THEN 'Schedule' END  As [New Sales Type],
                                A.SaleStartDate, A.SaleStartDate As [New Sale Start Date], A.SaleEndDate, A.SaleEndDate As [New Sale End Date],
                                A.SaleScheduleID, 
                                CASE A.SaleScheduleID WHEN 0 THEN 'None' ELSE Schedule.Description End As [Sale Schedule], 
                                CASE A.SaleScheduleID WHEN 0 THEN 'None' ELSE Schedule.Description End As [New Sale Schedule],
                                A.[Quantity],
								A.[Quantity] as [NewQuantity],
								0 as [ReasonCodeID], '' as [ReasonCode], '' as [ReasonCodeString], 0 as [CashierID],
								A.TaxID, [ItemTax].[Description] as [ItemTax],
								A.TaxID as [NewTaxID],[ItemTax].[Code] as [NewItemTax], [ItemTax].[Code] as [NewItemTaxCode],
								A.DepartmentID as [NewDepartmentID], [Department].[Code] As [NewDepartment], [Department].[Code] As [NewDepartmentCode], 
								A.CategoryID As [NewCategoryID], [Category].[Code] As [NewCategory], [Category].[Code] As [NewCategoryCode],
                                A.BuydownPrice, A.BuydownPrice as [NewBuydownPrice], A.BuydownQuantity, A.BuydownQuantity as [NewBuydownQuantity],
                                CASE A.Inactive WHEN 0 THEN 'Active' ELSE 'Inactive' End As [ActiveString],
                                CASE A.Inactive WHEN 0 THEN 'Active' ELSE 'Inactive' End As [InactiveString],
                                A.Inactive as [NewInactive],
                                CASE A.DoNotOrder WHEN 1 THEN 'Yes' ELSE 'No' END As [MayNotBePlacedOnPurchaseOrder],  
                                CASE A.DoNotOrder WHEN 1 THEN 'Yes' ELSE 'No' END As [NewMayNotBePlacedOnPurchaseOrder],
                                CASE A.FoodStampable WHEN 1 THEN 'Yes' ELSE 'No' END As [AcceptFoodStampsForItems],
                                CASE A.FoodStampable WHEN 1 THEN 'Yes' ELSE 'No' END As [NewAcceptFoodStampsForItems],
                                CASE A.ItemNotDiscountable WHEN 1 THEN 'Yes' ELSE 'No' END As [ItemIsNotDiscountableAtPOS],
                                CASE A.ItemNotDiscountable WHEN 1 THEN 'Yes' ELSE 'No' END As [NewItemIsNotDiscountableAtPOS],
                                CASE A.QuantityEntryNotAllowed WHEN 1 THEN 'Yes' ELSE 'No' END As [QuantityEntryAtPOSNotAllowed],
                                CASE A.QuantityEntryNotAllowed WHEN 1 THEN 'Yes' ELSE 'No' END As [NewQuantityEntryAtPOSNotAllowed],
                                CASE A.PriceMustBeEntered WHEN 1 THEN 'Yes' ELSE 'No' END As [PriceMustBeEnteredAtPOS],
                                CASE A.PriceMustBeEntered WHEN 1 THEN 'Yes' ELSE 'No' END As [NewPriceMustBeEnteredAtPOS],
                                CASE A.Taxable WHEN 1 THEN 'Yes' ELSE 'No' END As [ItemIsTaxable],
                                CASE A.Taxable WHEN 1 THEN 'Yes' ELSE 'No' END As [NewItemIsTaxable],
                                CASE A.WebItem WHEN 1 THEN 'Yes' ELSE 'No' END As [ItemIsAvailableOnWebsite],
                                CASE A.WebItem WHEN 1 THEN 'Yes' ELSE 'No' END As [NewItemIsAvailableOnWebsite],
                                A.QuantityDiscountID,                    
                                A.QuantityDiscountID as [NewQuantityDiscountID],
                                CASE WHEN LTRIM(RTRIM([QuantityDiscount].[Description])) = '' THEN 'Pricing Table' ELSE [QuantityDiscount].[Description] END AS [QuantityDiscount],
                                CASE WHEN LTRIM(RTRIM([QuantityDiscount].[Description])) = '' THEN 'Pricing Table' ELSE [QuantityDiscount].[Description] END AS [NewQuantityDiscount],
                                A.BlockSalesType, '' as [BlockSalesTypeString],
                                A.BlockSalesType as [NewBlockSalesType], '' as [NewBlockSalesTypeString],
                                A.BlockSalesReason,
                                A.BlockSalesReason as [NewBlockSalesReason],
                                A.BlockSalesScheduleID, A.BlockSalesScheduleID as [NewBlockSalesScheduleID],
                                CASE A.BlockSalesScheduleID WHEN 0 THEN 'None' ELSE [BlockSchedule].[Description] END As [BlockSalesSchedule],
                                CASE A.BlockSalesScheduleID WHEN 0 THEN 'None' ELSE [BlockSchedule].[Description] END As [NewBlockSalesSchedule],
                                A.BlockSalesBeforeDate, A.BlockSalesBeforeDate as [NewBlockSalesBeforeDate],
                                A.BlockSalesAfterDate, A.BlockSalesAfterDate as [NewBlockSalesAfterDate],
                                [SupplierList].MinimumOrder, [SupplierList].MinimumOrder as [NewMinimumOrder],
                                [SupplierList].Cost as [SupplierCost], [SupplierList].Cost as [NewSupplierCost],
                                [SupplierList].ReorderNumber, [SupplierList].ReorderNumber as [NewReorderNumber],
                                [SupplierList].MasterPackQuantity as [MPQ], [SupplierList].MasterPackQuantity as [NewMPQ],
                                [TagAlongItem].ItemLookupCode as [TagAlongItemILC], [TagAlongItem].ItemLookupCode as [NewTagAlongItemILC], 
                                A.TagAlongItem, A.TagAlongItem as [NewTagAlongItem],
                                A.TagAlongQuantity, A.TagAlongQuantity as [NewTagAlongQuantity],
                                [ParentItem].ItemLookupCode as [ParentItemILC], [ParentItem].ItemLookupCode as [NewParentItemILC], 
                                A.ParentItem, A.ParentItem as [NewParentItem],
                                A.ParentQuantity, A.ParentQuantity as [NewParentQuantity],
                                Supplier.ID As [NewSupplierID], Supplier.Code As [NewSupplierCode], Supplier.SupplierName As [NewSupplierName], 0 as [NewIsSupplierPrimary],
                                0 as [IsNewSupplier], A.BarcodeFormat as BarcodeFormatID, A.BarcodeFormat as NewBarcodeFormatID, '' as BarcodeFormat, '' as NewBarcodeFormat,
                                A.UnitOfMeasure, A.UnitOfMeasure as NewUnitOfMeasure,
                                A.MessageID as ItemMessageID, A.MessageID as NewItemMessageID, [ItemMessage].[Message] as [ItemMessage], [ItemMessage].[Message] as [NewItemMessage],
                                A.CommissionMode, '' as [CommissionModeName], A.CommissionMode as [NewCommissionMode], '' as [NewCommissionModeName],
                                A.CommissionAmount, A.CommissionAmount as [NewCommissionAmount], A.CommissionPercentSale, A.CommissionPercentSale as [NewCommissionPercentSale],
                                A.CommissionPercentProfit, A.CommissionPercentProfit as [NewCommissionPercentProfit], A.CommissionMaximum, A.CommissionMaximum as [NewCommissionMaximum]
                                FROM Item A", @"LEFT OUTER JOIN Department On Department.ID = A.DepartmentID 
                                   LEFT OUTER JOIN Category On Category.ID = A.CategoryID 
                                   LEFT OUTER JOIN Supplier ON A.SupplierID=Supplier.ID 
                                   LEFT OUTER JOIN SupplierList On SupplierList.ItemID = A.ID AND SupplierList.SupplierID=Supplier.ID
                                   LEFT OUTER JOIN Schedule On Schedule.ID = A.SaleScheduleID
                                    LEFT OUTER JOIN ItemTax On ItemTax.ID = A.TaxID
                                    LEFT OUTER JOIN QuantityDiscount On QuantityDiscount.ID = A.QuantityDiscountID
                                    LEFT OUTER JOIN Schedule BlockSchedule On [BlockSchedule].ID = A.BlockSalesScheduleID
                                    LEFT OUTER JOIN Item as TagAlongItem On TagAlongItem.ID = A.TagAlongItem 
                                    LEFT OUTER JOIN Item as ParentItem On ParentItem.ID = A.ParentItem 
                                    LEFT OUTER JOIN ItemMessage On ItemMessage.ID = A.MessageID", "(A.Inactive = 0 or A.Inactive = 1)", "Department;Category;SupplierList;Supplier;Schedule");
            }
            // Set after the branch and before BuildSelect reads TQ. Moving these lines below the
            // BuildSelect call would leave the command built without them. They apply to every
            // FilterType alike.
            TQ.WithLimit = false;
            // Set together with WithLimit = false on the same TQ and, like it, read by BuildSelect
            // on the next line.
            TQ.MaxRecords = 0;
            // The only place FSC gets a value. The SqlCommand comes back from BuildSelect built
            // from TQ, which holds the chosen query text and the rrFilterQuery passed in as FQ.
            // The second argument is passed as true for every FilterType.
            FSC = rrFilterSql.BuildSelect(TQ, true);
            // String.Replace is an ordinal, case-sensitive match, so every uppercase occurrence of
            // SELECT anywhere in the text is removed, not only the first one, and a lowercase
            // select is left as it is. Replace returns a new string, so FSC.CommandText itself is
            // unchanged and Fill still runs the full statement. The stored text is assigned before
            // the fill, so it holds this call's query even if the fill then throws.
            strdoUpdateItemWzdQuery = FSC.CommandText.Replace("SELECT", "");
            // The command gets the caller's connection only after its text has been copied, and
            // only just before the adapter runs it. The connection's state and lifetime remain the
            // caller's.
            FSC.Connection = cn;
            // A fresh DataSet for each call, so rows from an earlier LoadItem call never mix into
            // this result. The caller receives and owns it.
            DataSet RESULT = new DataSet();
            {
                // The adapter is created around FSC as its select command and disposed as soon as
                // the fill ends, whether Fill returns or throws.
                using (SqlDataAdapter Adapter = new SqlDataAdapter(FSC))
                {
                    // Runs the command and adds its rows to a table named ItemList in RESULT,
                    // which this fill creates because RESULT starts empty. Column names are the
                    // SQL aliases, with their spaces and spellings kept, such as New Price,
                    // NewQuantity or % Cost-Supplier. Code reading the table must match those
                    // aliases exactly.
                    Adapter.Fill(RESULT, "ItemList");
                }
            }
            // Returned whether the query found rows or not. Callers read the ItemList table from
            // it.
            return RESULT;
        }
    }
}
