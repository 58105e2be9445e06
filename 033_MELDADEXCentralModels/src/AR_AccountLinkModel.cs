namespace MELDADEX.Central.Models
{
    /// <summary>
    /// A link of an accounts receivable account to a customer.
    /// </summary>
    public class AR_AccountLinkModel : SynchronizableModel
    {
    }
}
