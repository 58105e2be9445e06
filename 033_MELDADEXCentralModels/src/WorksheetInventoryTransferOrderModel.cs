namespace MELDADEX.Central.Models
{
    /// <summary>
    /// An inventory transfer order a worksheet creates.
    /// </summary>
    public class WorksheetInventoryTransferOrderModel : SynchronizableModel
    {
    }
}
