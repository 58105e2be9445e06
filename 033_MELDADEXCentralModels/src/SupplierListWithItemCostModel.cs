namespace MELDADEX.Central.Models
{
    /// <summary>
    /// A supplier list row with the item's cost.
    /// </summary>
    public class SupplierListWithItemCostModel
    {
    }
}
