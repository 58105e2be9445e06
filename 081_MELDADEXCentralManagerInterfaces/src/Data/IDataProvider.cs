using MELDADEX.Central.Models.Enums;
using System.Threading.Tasks;

namespace MELDADEX.Central.Manager.Interfaces.Data
{
    /// <summary>
    /// Interface for DataProvider that serves ManageCentral with data that it needs.
    /// </summary>
    public interface IDataProvider
    {
        Task<MeldadexConnectionStatus> TestDbConnectionAsync(string connectionString);
        /// <summary>
        /// Starts the transaction context every command interface here needs, in a synchronous and
        /// an asynchronous form.
        /// </summary>
        Task<IMeldadexTransactionContext> StartTransactionContextAsync();
        IMeldadexTransactionContext StartTransactionContext();
    }
}
