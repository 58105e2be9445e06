using MELDADEX.APP.BO;
using MELDADEX.APP.DB;

namespace MELDADEX.APP.ServiceClient
{
    /// <summary>
    /// The session context of a store that works through the RMS service: the logged-in
    /// cashier's access, on the database that access manager belongs to.
    /// </summary>
    public class RemoteAccessContext : SessionContext
    {
        public RemoteAccessContext(ContextAccessManager access, RemoteAccessProxy proxy)
            : base(((IDatabaseContext)access).Database, access)
        {
            RemoteProxy = proxy;
        }

        public RemoteAccessProxy RemoteProxy { get; }
    }
}
