namespace MELDADEX.Central.Models
{
    /// <summary>
    /// A purchase order row of a worksheet.
    /// </summary>
    public class WorksheetPurchaseOrderModel : SynchronizableModel
    {
    }
}
