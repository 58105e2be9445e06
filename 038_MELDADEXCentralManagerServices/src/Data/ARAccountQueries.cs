/*
 * Reads AR_Account data with Dapper. Each method opens its own SqlConnection from the connection
 * string that the injected factory supplies, and disposes it when the query ends. Accounts can be
 * looked up by number, by a link ID that maps to an account ID, or read as a full list. The full
 * list is joined with the account's group, payment term and finance charge codes, its billing
 * account number and its balance. The factory is the only state the calls share, so no call
 * depends on another having run first.
 */
namespace MELDADEX.Central.Manager.Services.Data
{
    using System.Collections.Generic;
    using System.Data.SqlClient;
    using System.Threading.Tasks;

    using Dapper;

    using MELDADEX.Central.Manager.Interfaces.Data;
    using MELDADEX.Central.Models;

    public class ARAccountQueries : IARAccountQueries
    {
        /// <summary>
        /// Supplies the connection string for every connection the methods below open; each call
        /// fetches it again rather than caching it.
        /// </summary>
        private readonly IConnectionStringFactory _csf;

        private const string SqlSelectAccountByNumber = "SELECT * FROM AR_Account WHERE Number = @Number";

        /// <summary>
        /// Every join is LEFT OUTER, so an account with no group, payment term, finance charge,
        /// billing account or balance row is still returned, with those codes and Balance left
        /// null. BillingAccountCode is the Number of the account whose ID equals A.BillingAccount,
        /// and the rows come back sorted by account number.
        /// </summary>
        private const string SqlSelectAccountGroup =
                @"SELECT A.status,A.ID, A.LastUpdated, A.Number AS Number,ACCGR.Code AS [Group],PT.Code AS [PaymentTerm],FC.CODE AS [FinanceCharge] ,
            A.Name, A.ExtCode, A.Title, A.FirstName, A.MiddleName, A.LastName, A.Suffix, A.JobTitle, A.Company, A.Type, A.Status, A.GroupID, A.PayTermsID, A.FinChargeID, A.ManagerID, 
            A.CurrencyID, A.CreditLimit, A.BillingAccount, A.Address1, A.Address2, A.City, A.State, A.Zip, A.Country, A.PhoneNumber, A.MobileNumber, A.EMail , A.StatementType,
            A.ApplicationMethod, A.CreditLimitCheck, A.FinChargeID, A.GroupID, A.ManagerID, A.Role,
            A.FaxNumber, 
            A.ClosingBalance, A.ClosingDate,
            B.Number AS BillingAccountCode,AR_AccountBalance.Amount AS Balance 
            FROM AR_Account AS A LEFT OUTER JOIN AR_Account B ON A.BillingAccount = B.ID  
            LEFT OUTER JOIN AR_AccountGroup ACCGR ON A.GroupID = ACCGR.ID
            LEFT OUTER JOIN AR_PaymentTerms PT ON A.PayTermsID = PT.ID
            LEFT OUTER JOIN AR_FinanceCharge FC ON A.FinChargeID = FC.ID
            LEFT OUTER JOIN AR_AccountBalance ON A.ID = AR_AccountBalance.ID 
            ORDER BY A.[Number]";
        private const string SqlSelectAR_AccountLink = @"";
        public ARAccountQueries(IConnectionStringFactory csf)
        {
            _csf = csf;
        }

        public async Task<AR_AccountModel> GetAccountByNumberAsync(string number)
        {
            using (var sql = new SqlConnection(_csf.GetConnectionString()))
            {
                await sql.OpenAsync();

                // QueryFirstOrDefault gives null when no account has this number; if several rows
                // match, only whichever the server returns first is mapped.
                return await sql.QueryFirstOrDefaultAsync<AR_AccountModel>(SqlSelectAccountByNumber, new
                                                                                                          {
                                                                                                              Number = number
                                                                                                          });
            }
        }

        /// <summary>
        /// Implemented explicitly, so this method is reachable only through an IARAccountQueries
        /// reference, not through the class type.
        /// </summary>
        async Task<IEnumerable<AR_AccountModel>> IARAccountQueries.GetAccountAsync()
        {
            using (var sql = new SqlConnection(_csf.GetConnectionString()))
            {
                await sql.OpenAsync();

                return (await sql.QueryAsync<AR_AccountModel>(SqlSelectAccountGroup));
            }
        }
        async Task<IEnumerable<AR_AccountLinkModel>> IARAccountQueries.GetAR_AccountLinkAsync()
        {
            using (var sql = new SqlConnection(_csf.GetConnectionString()))
            {
                await sql.OpenAsync();

                return (await sql.QueryAsync<AR_AccountLinkModel>(SqlSelectAR_AccountLink));
            }
        }

        async Task<int> IARAccountQueries.GetARAccount(int customerID)
        {
            using (var sql = new SqlConnection(_csf.GetConnectionString()))
            {
                await sql.OpenAsync();

                // ExecuteScalar reads the first column of the first row. When no AR_AccountLink
                // row has this LinkID, Dapper turns the null result into the int default, so the
                // caller gets 0.
                return await sql.ExecuteScalarAsync<int>("SELECT AccountID from AR_AccountLink where LinkID=@LinkID", new { LinkID = customerID });
            }
        }
    }
}
