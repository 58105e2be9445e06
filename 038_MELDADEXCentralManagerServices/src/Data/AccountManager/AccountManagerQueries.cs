/*
 * Reads account-manager data in two ways. The first reads the whole AR_AccountManager table on a
 * connection it opens and disposes itself. The second reads one row's SyncGUID from a named table
 * on the connection and transaction that the supplied context already holds, so that context must
 * still be open when it is called.
 */
using System.Threading.Tasks;
using Dapper;
using System.Collections.Generic;
using System.Data.SqlClient;
using MELDADEX.Central.Manager.Interfaces.Data;
using MELDADEX.Central.Models.ARModel;
using System;
using MELDADEX.Central.Manager.Services.Extensions;
using System.Text.RegularExpressions;

namespace MELDADEX.Central.Manager.Services.Data.AccountManager
{
    public class AccountManagerQueries: MELDADEX.Central.Manager.Interfaces.Data.IAccountManagerQueries
    {
        private readonly Interfaces.Data.IConnectionStringFactory _csf;

        public AccountManagerQueries(IConnectionStringFactory csf)
        {
            this._csf = csf;
        }

        private const string SqlSelectAccountManager = "SELECT * FROM AR_AccountManager";

        async Task<IEnumerable<AR_AccountManagerModel>> Interfaces.Data.IAccountManagerQueries.GetAccountManagerAsync()
        {
            using (var sql = new SqlConnection(this._csf.GetConnectionString()))
            {
                await sql.OpenAsync();
                return await sql.QueryAsync<AR_AccountManagerModel>(AccountManagerQueries.SqlSelectAccountManager);
            }
        }

        /// <summary>
        /// An id of 0 short-circuits to Guid.Empty with no query. Otherwise every character outside
        /// letters, digits and underscore is removed from tableName, so "Store;--" becomes "Store"
        /// and "dbo.Item" becomes "dboItem".
        /// </summary>
        public Task<Guid> GetSyncGuidAsync(IMeldadexTransactionContext context, string tableName, int id)
        {
            if (id == 0)
            {
                return Task.FromResult(Guid.Empty);
            }
            //table name cannot be parameterized,  therefore content needs to be inline. We performing this cleanup just beforehand
            tableName = Regex.Replace(tableName,"[^A-Za-z_0-9]","");
            // The cleaned name fills the {0} placeholder while id stays a Dapper parameter; when
            // no row matches, the default value Guid.Empty comes back.
            return context.Connection.QueryFirstOrDefaultAsync<Guid>(
                "SELECT SyncGUID from {0} WHERE ID = @ID".Args(tableName), new { ID = id }, context.Transaction);
        }
    }
}
