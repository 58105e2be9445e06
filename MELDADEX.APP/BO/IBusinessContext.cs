using MELDADEX.APP.DB;

namespace MELDADEX.APP.BO
{
    /// <summary>
    /// The business context screens and business objects work in: the logged-in user's access,
    /// the proxy that reads and writes through access objects, and the dictionary of titles.
    /// </summary>
    public interface IBusinessContext : ITransactionContext
    {
        ContextAccessManager Access { get; }
        BusinessProxy Proxy { get; }
        BusinessDictionary Dictionary { get; }
    }
}
