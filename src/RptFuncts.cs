namespace MELDADEX.POP.DB;
	public enum SupplierDiscountEntryType
    {
		All			// applies to all items
		,Department	// applies to all items in DEPARTMENT
		,Category	// applies to all items in CATEGORY
		,Group		// applies to all items in ITEM GROUP
		,Matrix		// applies to all items in ITEM MATRIX
		,Item		// only applies to ITEMCODE in ITEM table
	}

/// <summary>
/// Cancel is 5; values 3 and 4 have no name.
/// </summary>
public enum ReqWkshActionType { New = 0, Add = 1, Change = 2, Cancel = 5 }
public enum ReqWkshItemSelect { Reorder = 0, History = 1, Manual = 2, All = 3 }
/// <summary>
/// default(ReqWkshSupplierSelect) is Primary, not None, because None is -1.
/// </summary>
public enum ReqWkshSupplierSelect { None = -1, Primary = 0, LowCost = 1, Selected = 2 }

public enum ItemChildReorder { Default = 0, Parent = 1, Child = 2 }
