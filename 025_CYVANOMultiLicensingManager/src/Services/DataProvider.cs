/*
 * Starts transaction contexts and checks whether a connection string reaches a usable database.
 * StartTransactionContextAsync resolves a context from the service factory and returns its
 * BeginTransactionAsync task unawaited. TestDbConnectionAsync runs two probes on one connection
 * and maps the outcome to one of three statuses.
 */
using System;
using System.Data.SqlClient;
using System.Threading.Tasks;
using Dapper;
using CYVANO.MultiLicensingManager.Interfaces;
using CYVANO.MultiLicensingManager.Models;

namespace CYVANO.MultiLicensingManager.Services
{
    public sealed class DataProvider : IDataProvider
    {
        private readonly IServiceFactory _factory;
        public DataProvider(IServiceFactory factory)
        {
            _factory = factory;
        }

        Task<IMeldadexTransactionContext> IDataProvider.StartTransactionContextAsync()
        {
            return _factory.Resolve<IMeldadexTransactionContext>()
                .BeginTransactionAsync();
        }

        async Task<MeldadexConnectionStatus> IDataProvider.TestDbConnectionAsync(string connectionString)
        {
            try
            {
                using (var sql = new SqlConnection(connectionString))
                {
                    // Reading the server version shows that the server is reachable and the login
                    // works. Any failure up to this point, including a malformed connection
                    // string, reaches the outer catch as ErrorInvalidConnection.
                    await sql.QueryFirstAsync<string>(
                        @"SELECT SERVERPROPERTY('productversion')"
                    );
                    try
                    {
                        // If the server answered but this query fails, for example because the
                        // table is missing, the result is ErrorEmptyDatabase.
                        await sql.QueryFirstAsync<int>(
                           @"SELECT COUNT(*) FROM HQConfiguration"
                       );
                    }
                    catch (Exception)
                    {
                        return MeldadexConnectionStatus.ErrorEmptyDatabase;
                    }
                }
            }
            catch (Exception)
            {
                return MeldadexConnectionStatus.ErrorInvalidConnection;
            }
            return MeldadexConnectionStatus.Success;
        }
    }
}
