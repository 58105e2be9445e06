namespace MELDADEX.Central.Models.Enums
{
    /// <summary>
    /// What makes two PO planner rows the same: the supplier, or the supplier and the item.
    /// </summary>
    public enum POPlannerDistinctBy
    {
        SupplierId,
        SupplierIdItemId
    }
}
