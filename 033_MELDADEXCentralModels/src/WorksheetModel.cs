namespace MELDADEX.Central.Models
{
    /// <summary>
    /// A worksheet (the Worksheet table): a batch of changes that HQ sends to its stores.
    /// </summary>
    public class WorksheetModel : SynchronizableModel
    {
        public int ID { get; set; }
    }
}
