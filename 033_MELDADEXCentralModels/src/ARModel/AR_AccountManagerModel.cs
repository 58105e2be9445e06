namespace MELDADEX.Central.Models.ARModel
{
    /// <summary>
    /// An accounts receivable account manager.
    /// </summary>
    public class AR_AccountManagerModel : SynchronizableModel
    {
        public string Code { get; set; }
        public int ID { get; set; }
    }
}
