/*
 * Lists the CustomerAlias rows for one account number, opening and disposing a SqlConnection on
 * each call.
 */
namespace MELDADEX.Central.Manager.Services.Data
{
    using System.Collections.Generic;
    using System.Data.SqlClient;
    using System.Threading.Tasks;

    using Dapper;

    using MELDADEX.Central.Manager.Interfaces.Data;
    using MELDADEX.Central.Models.Customer;


    public sealed class CustomerAliasQueries : ICustomerAliasQueries
    {
        /// <summary>
        /// The query matches on AccountNumber even though the constant's name says ItemId. SELECT *
        /// lets Dapper fill every CustomerAliasModel property whose name matches a column.
        /// </summary>
        private const string SqlSelectCustomerAliasesByItemId = "SELECT * FROM [CustomerAlias] WHERE AccountNumber=@AccountNumber";

        private readonly IConnectionStringFactory _csf;

        public CustomerAliasQueries(IConnectionStringFactory csf)
        {
            _csf = csf;
        }

        async Task<IEnumerable<CustomerAliasModel>> ICustomerAliasQueries.GetCustomerAliasesByAccountNumber(string accountNumber)
        {
            using (var sql = new SqlConnection(_csf.GetConnectionString()))
            {
                await sql.OpenAsync();

                // An account with no aliases yields an empty sequence rather than null.
                return await sql.QueryAsync<CustomerAliasModel>(
                    SqlSelectCustomerAliasesByItemId,
                    new
                    {
                        AccountNumber = accountNumber
                    });
            }
        }
    }
}
