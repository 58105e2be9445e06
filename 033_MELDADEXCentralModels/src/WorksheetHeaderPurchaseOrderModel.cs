namespace MELDADEX.Central.Models
{
    /// <summary>
    /// The purchase order header a worksheet creates.
    /// </summary>
    public class WorksheetHeaderPurchaseOrderModel : SynchronizableModel
    {
        public int ID { get; set; }
    }
}
