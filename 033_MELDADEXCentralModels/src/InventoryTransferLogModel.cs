namespace MELDADEX.Central.Models
{
    /// <summary>
    /// A log row of an inventory transfer worksheet.
    /// </summary>
    public class InventoryTransferLogModel : SynchronizableModel
    {
    }
}
