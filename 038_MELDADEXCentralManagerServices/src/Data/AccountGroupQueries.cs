/*
 * Reads account groups from SQL Server through Dapper, opening a new connection from the injected
 * connection-string factory for each call and disposing it when the call ends. The list query
 * left-joins the finance charge, payment terms and account manager tables, so each group row also
 * carries their codes, which stay null where the group has no match. GetSyncGuidAsync instead runs
 * on the caller's connection and transaction, so it sees changes made earlier in that transaction.
 */
using Dapper;
using MELDADEX.Central.Manager.Interfaces.Data;
using MELDADEX.Central.Manager.Services.Extensions;
using MELDADEX.Central.Models;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Text.RegularExpressions;
using System.Threading.Tasks;

namespace MELDADEX.Central.Manager.Services.Data
{
    public class AccountGroupQueries : IAccountGroupQueries
    {
        private readonly IConnectionStringFactory _csf;
        private const string SqlSelectAccountGroup = @"SELECT FC.CODE AS FinChargeCode,PT.CODE AS PayTermCode,AM.CODE AS ManagerCode,ACCGR.* FROM AR_AccountGroup ACCGR LEFT OUTER JOIN AR_FinanceCharge FC ON ACCGR.FinChargeID = FC.ID
                LEFT OUTER JOIN AR_PaymentTerms PT ON ACCGR.PayTermsID = PT.ID LEFT OUTER JOIN AR_AccountManager AM ON ACCGR.ManagerID = AM.ID";
        private const string SqlSelectAccountGroupById = @"SELECT * FROM AR_AccountGroup where ID=@ID";
        private const string SqlSelectAccountGroupByCodeAndDesc = @"SELECT COUNT(*) FROM AR_AccountGroup WHERE (ID <> @ID) AND (Code = @Code)";

        public AccountGroupQueries(IConnectionStringFactory csf)
        {
            _csf = csf;
        }

        async Task<IEnumerable<AR_AccountGroupModel>> IAccountGroupQueries.GetAccountGroupAsync()
        {
            using (var sql = new SqlConnection(_csf.GetConnectionString()))
            {
                await sql.OpenAsync();
                return await sql.QueryAsync<AR_AccountGroupModel>(SqlSelectAccountGroup);
            }
        }

        public Task<Guid> GetSyncGuidAsync(IMeldadexTransactionContext context, string tableName, int id)
        {
            // An ID of zero returns Guid.Empty without querying the database.
            if (id == 0)
                return Task.FromResult<Guid>(Guid.Empty);

            // A table name cannot be passed as a SQL parameter, so every character other than
            // ASCII letters, digits and underscore is removed before the name is formatted into
            // the statement.
            tableName = Regex.Replace(tableName, "[^A-Za-z_0-9]", "");
            // QueryFirstOrDefaultAsync yields Guid.Empty when no row has that ID, which is the
            // same result as an ID of zero.
            return context.Connection.QueryFirstOrDefaultAsync<Guid>("SELECT SyncGUID from {0} WHERE ID = @ID".Args(tableName), new { ID = id }, context.Transaction);
        }

        async Task<AR_AccountGroupModel> IAccountGroupQueries.GetAccountGroupByIDAsync(int ID)
        {
            using (var sql = new SqlConnection(_csf.GetConnectionString()))
            {
                await sql.OpenAsync();
                // QueryFirstAsync throws when no row has the given ID rather than returning null.
                return await sql.QueryFirstAsync<AR_AccountGroupModel>(SqlSelectAccountGroupById, new { ID });
            }
        }

        async Task<bool> IAccountGroupQueries.HasOtherAccountGroupWithCodeAsync(int Id, string code)
        {
            using (var sql = new SqlConnection(_csf.GetConnectionString()))
            {
                await sql.OpenAsync();
                // The row with the given ID is left out of the count, so a group being edited does
                // not clash with its own code; an ID that matches no row counts every group with
                // that code.
                int val = await sql.QueryFirstAsync<int>(SqlSelectAccountGroupByCodeAndDesc, new { ID = Id, Code = code });
                return val > 0;
            }
        }
    }
}
