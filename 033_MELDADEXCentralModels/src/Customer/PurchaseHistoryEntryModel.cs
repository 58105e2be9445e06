namespace MELDADEX.Central.Models.Customer
{
    /// <summary>
    /// One entry of a customer's purchase history.
    /// </summary>
    public class PurchaseHistoryEntryModel
    {
    }
}
