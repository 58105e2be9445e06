namespace MELDADEX.Central.Models
{
    /// <summary>
    /// A general-ledger account row of a batch (POA_GLAccount).
    /// </summary>
    public class Batch_GLAccountModel : SynchronizableModel
    {
        public int HQID { get; set; }
    }
}
