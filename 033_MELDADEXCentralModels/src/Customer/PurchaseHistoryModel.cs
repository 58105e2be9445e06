namespace MELDADEX.Central.Models.Customer
{
    /// <summary>
    /// An item a customer bought, as the purchase history lists it.
    /// </summary>
    public class PurchaseHistoryModel
    {
    }
}
