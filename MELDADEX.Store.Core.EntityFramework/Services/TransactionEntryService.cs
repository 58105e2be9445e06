/*
 * Only passes the connection string to the base class; it declares no queries of its own.
 */
namespace MELDADEX.Store.Core.EntityFramework.Services
{
    /// <summary>
    /// Reads dbo.TransactionEntry.
    /// </summary>
    public class TransactionEntryService : BaseService
    {
        public TransactionEntryService(string connectionString) : base(connectionString)
        {
        }
    }
}
