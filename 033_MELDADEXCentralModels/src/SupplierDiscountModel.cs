namespace MELDADEX.Central.Models
{
    /// <summary>
    /// A supplier's discount.
    /// </summary>
    public class SupplierDiscountModel : SynchronizableModel
    {
    }
}
