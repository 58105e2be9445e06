/*
 * Reads the HQConfiguration settings row for the configuration holder. Each call opens its own
 * connection and maps columns onto CentralConfigurationModel by name.
 */
using Dapper;
using MELDADEX.Central.Manager.Interfaces.Data.Configuration;
using MELDADEX.Central.Models.Configuration;
using MELDADEX.Central.Manager.Interfaces.Data;

using System.Data.SqlClient;
using System.Threading.Tasks;


namespace MELDADEX.Central.Manager.Services.Data.Configuration
{
    public sealed class CentralConfigurationQueries : ICentralConfigurationQueries
    {
        readonly IConnectionStringFactory _csf;

        public CentralConfigurationQueries(IConnectionStringFactory csf)
        {
            _csf = csf;
        }

        async Task<CentralConfigurationModel> ICentralConfigurationQueries.ReadCentralConfigurationOptions()
        {
            using (var con = new SqlConnection(_csf.GetConnectionString()))
            {
                await con.OpenAsync();

                // QueryFirstOrDefault takes the first row the server returns, or null when the
                // table is empty; the holder replaces null with a default model.
                return await con.QueryFirstOrDefaultAsync<CentralConfigurationModel>(
                    "SELECT * FROM HQConfiguration");
            }
        }


    }
}
