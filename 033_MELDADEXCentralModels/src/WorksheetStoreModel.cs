namespace MELDADEX.Central.Models
{
    /// <summary>
    /// A store that a worksheet goes to (WorksheetStore), with its status there.
    /// </summary>
    public class WorksheetStoreModel : SynchronizableModel
    {
        public int ID { get; set; }
    }
}
