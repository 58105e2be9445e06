/*
 * Starts transaction contexts and tests database connectivity. The start methods resolve an
 * IMeldadexTransactionContext from the service factory and return the result of its begin call.
 * The connection test reports which of two checks failed.
 */
using System.Threading.Tasks;
using Dapper;
using MELDADEX.Central.Manager.Interfaces;
using MELDADEX.Central.Manager.Interfaces.Data;
using MELDADEX.Central.Models.Enums;

namespace MELDADEX.Central.Manager.Services.Data
{
    public sealed class DataProvider : IDataProvider
    {
        private readonly IServiceFactory _factory;
        private readonly ICustomCaptionQueries _customCaptionQueries;

        public DataProvider(IServiceFactory factory, ICustomCaptionQueries ccq)
        {
            _factory = factory;
            _customCaptionQueries = ccq;
        }

        Task<IMeldadexTransactionContext> IDataProvider.StartTransactionContextAsync()
        {
            return _factory.Resolve<IMeldadexTransactionContext>().BeginTransactionAsync();
        }

        IMeldadexTransactionContext IDataProvider.StartTransactionContext()
        {
            return _factory.Resolve<IMeldadexTransactionContext>().BeginTransaction();
        }

        // check if we can access the sql server and the database
        async Task<MeldadexConnectionStatus> IDataProvider.TestDbConnectionAsync(string connectionString)
        {
            // The outer catch also covers a connection string the SqlConnection constructor
            // rejects, which reports SqlCheckFailed.
            try
            {
                using (var sql = new System.Data.SqlClient.SqlConnection(connectionString))
                {
                    // Dapper opens the connection here, so a failure to reach the server surfaces
                    // on this call.
                    await sql.QueryFirstAsync<string>("SELECT SERVERPROPERTY('productversion')");
                    try
                    {
                        // This runs only once the server has answered. A failure here, such as a
                        // database that is missing or lacks the HQConfiguration table, is reported
                        // as DbCheckFailed rather than SqlCheckFailed.
                        await sql.QueryFirstAsync<int>("SELECT COUNT(*) FROM HQConfiguration");
                    }
                    catch
                    {
                        return MeldadexConnectionStatus.DbCheckFailed;
                    }
                }
            }
            catch
            {
                return MeldadexConnectionStatus.SqlCheckFailed;
            }
            return MeldadexConnectionStatus.OK;
        }
    }
}
