using MELDADEX.Central.Models;

namespace MELDADEX.Central.Manager.Interfaces.Data.PayTerms
{
    /// <summary>
    /// Writes purchasing payment terms.
    /// </summary>
    public interface IPayTermCommand : ICommands<PayTermModel>
    {
    }
}
