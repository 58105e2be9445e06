namespace MELDADEX.Central.Models
{
    /// <summary>
    /// A worksheet row that changes an item's prices.
    /// </summary>
    public class WorksheetUpdateItemPricesModel : SynchronizableModel
    {
    }
}
