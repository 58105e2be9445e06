namespace MELDADEX.Central.Manager.ViewModels
{
    /// <summary>
    /// A supplier of an item as the purchase tab lists it.
    /// </summary>
    public class SupplierListViewModel
    {
    }
}
