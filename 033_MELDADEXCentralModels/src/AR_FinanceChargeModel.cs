namespace MELDADEX.Central.Models
{
    /// <summary>
    /// An accounts receivable finance charge.
    /// </summary>
    public class AR_FinanceChargeModel : SynchronizableModel
    {
    }
}
