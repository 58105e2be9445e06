/*
 * Reads Currency rows, each method on its own connection from the factory. The full list also gets
 * an in-memory default currency with ID 0 that is not stored in the table.
 */
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Threading.Tasks;
using Dapper;
using MELDADEX.Central.Manager.Interfaces.Data;
using MELDADEX.Central.Models;

namespace MELDADEX.Central.Manager.Services.Data
{
    public sealed class CurrencyQueries : ICurrencyQueries
    {
        private readonly IConnectionStringFactory _csf;

        public CurrencyQueries(IConnectionStringFactory csf)
        {
            _csf = csf;
        }

        async Task<IEnumerable<CurrencyModel>> ICurrencyQueries.GetCurrenciesAsync()
        {
            const string SqlSelectAll = "Select * from Currency";
            // Added to every list returned by GetCurrenciesAsync.
            var defaultCurrency = new CurrencyModel()
            {
                ID = 0,
                Description = "Default Currency"
            };
            // The connection is not opened here; Dapper opens a closed connection itself for the
            // query and closes it again.
            using (var sql = new SqlConnection(_csf.GetConnectionString()))
            {
                var queryAsync = await sql.QueryAsync<CurrencyModel>(SqlSelectAll);
                // A result that is already a list is reused, otherwise it is copied. Either way,
                // Add works on a mutable list.
                var list = queryAsync as IList<CurrencyModel> ?? queryAsync.ToList();
                
                // The default entry always comes last, after the database rows.
                list.Add(defaultCurrency);

                return list;
            }
        }

        private const string SqlSelectCurrency = @"SELECT * FROM Currency Where ID = @ID ORDER BY [Description]";
        async Task<CurrencyModel> ICurrencyQueries.GetCurrencyByIdAsync(int contextId)
        {
            using (var sql = new SqlConnection(_csf.GetConnectionString()))
            {
                await sql.OpenAsync();
                // Returns null when no row has that ID.
                return await sql.QueryFirstOrDefaultAsync<CurrencyModel>(SqlSelectCurrency, new { ID = contextId });
            }
        }

        private const string SqlSelectCurrencyByDescriptipn = @"SELECT * FROM Currency Where Description = @Description";
        async Task<CurrencyModel> ICurrencyQueries.GetByDescriptionAsync(string currencyDescription)
        {
            using (var sql = new SqlConnection(_csf.GetConnectionString()))
            {
                await sql.OpenAsync();
                // When several rows share the description, only the first one returned is used.
                // With no match, the result is null.
                return await sql.QueryFirstOrDefaultAsync<CurrencyModel>(SqlSelectCurrencyByDescriptipn, new { Description = currencyDescription });
            }
        }
    }
}
