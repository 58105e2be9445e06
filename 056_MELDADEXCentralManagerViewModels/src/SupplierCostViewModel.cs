namespace MELDADEX.Central.Manager.ViewModels
{
    /// <summary>
    /// A supplier's cost of an item as the purchase tab lists it.
    /// </summary>
    public class SupplierCostViewModel : MELDADEX.Central.Models.SupplierCostModel
    {
    }
}
