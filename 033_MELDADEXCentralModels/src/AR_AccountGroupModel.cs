namespace MELDADEX.Central.Models
{
    /// <summary>
    /// An accounts receivable account group.
    /// </summary>
    public class AR_AccountGroupModel : SynchronizableModel
    {
    }
}
