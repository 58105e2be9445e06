namespace MELDADEX.Central.Models.ARModel
{
    /// <summary>
    /// An accounts receivable statement type.
    /// </summary>
    public class AR_StatementTypeModel : SynchronizableModel
    {
    }
}
