using MELDADEX.APP.DB;

namespace MELDADEX.APP.BO
{
    /// <summary>
    /// A session's business context on one database. It works as the system (user 0) until a
    /// user logs on, or with the access manager it is given.
    /// </summary>
    public class SessionContext : BusinessContext, ISessionContext
    {
        public SessionContext(string connectionString) : this(new SqlDatabase(connectionString), null)
        {
        }

        public SessionContext(SqlDatabase database, ContextAccessManager access) : base(database)
        {
            Access = access ?? new ContextAccessManager(this, 0, string.Empty, string.Empty, false, true, null, null);
        }
    }
}
