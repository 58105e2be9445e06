namespace MELDADEX.Central.Models
{
    /// <summary>
    /// A payment term of purchasing (POA_PayTerm).
    /// </summary>
    public class PayTermModel : SynchronizableModel
    {
    }
}
