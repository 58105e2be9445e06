namespace MELDADEX.Central.Models.ARModel
{
    /// <summary>
    /// An accounts receivable reason code.
    /// </summary>
    public class AR_ReasonCodeModel : SynchronizableModel
    {
    }
}
