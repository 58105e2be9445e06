namespace MELDADEX.Central.Models
{
    /// <summary>
    /// An accounts receivable account.
    /// </summary>
    public class AR_AccountModel : SynchronizableModel
    {
    }
}
