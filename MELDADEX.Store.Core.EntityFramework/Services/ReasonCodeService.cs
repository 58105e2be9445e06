/*
 * Only passes the connection string to the base class; it declares no queries of its own.
 */
namespace MELDADEX.Store.Core.EntityFramework.Services
{
    /// <summary>
    /// Reads dbo.ReasonCode.
    /// </summary>
    public class ReasonCodeService : BaseService
    {
        public ReasonCodeService(string connectionString) : base(connectionString)
        {
        }
    }
}
