/*
 * Reads cashier records with their role assignments to answer the two ICashierQueries lookups. One
 * SELECT text joins each cashier to its taskpad, to its POS role (application roles with
 * PrivilegesType 1) and to its manager role. The manager side is a derived table that puts a
 * literal "<Full Access>" row with ID -91933321 ahead of the stored roles, so a cashier linked to
 * that ID still gets a code and a name. Each method opens its own connection and lets Dapper map
 * the aliased columns onto CashierModel.
 */
using Dapper;
using MELDADEX.Central.Manager.Interfaces.Data;
using MELDADEX.Central.Manager.Interfaces.Data.Sercurity;
using MELDADEX.Central.Models.Security;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Threading.Tasks;

namespace MELDADEX.Central.Manager.Services.Data.Sercurity
{
    public class CashierQueries : QueriesBase<CashierModel>, ICashierQueries
    {
        /// <summary>
        /// Left joins keep cashiers that have no login role, with null role columns. The text ends
        /// with a space so that a WHERE clause can be appended to it directly.
        /// </summary>
        private string sqlSelectCashier =

              "SELECT A.SyncGuid, A.ID, A.HQID, A.LastUpdated, A.Number, A.StoreID, A.AutoID, A.Name, A.Password, A.FloorLimit, A.ReturnLimit, A.CashDrawerNumber, A.SecurityLevel, A.Privileges," +
              "A.EmailAddress,A.FailedLogonAttempts, A.MaxOverShortAmount,A.MaxOverShortPercent,A.OverShortLimitType,A.Telephone, A.PasswordChangedDate,A.PasswordResetFlag,A.Inactive " +
              ",L.ID as LoginRoleID,P.ID AS POSRoleID,P.Code AS POSRoleCode," +
              " M.ID as StoreManagerID,M.Code as StoreManagerCode,A.POSTaskpad,TP.TaskpadName,M.Name as StoreManagerName,P.Name as POSRoleName" +
              " FROM Cashier A" +
              " LEFT OUTER JOIN Taskpad TP" +
              " ON A.POSTaskpad = TP.ID" +
              " LEFT OUTER JOIN MELDADEX_LoginRole L ON A.AutoID = L.CashierID" +
              " LEFT JOIN MELDADEX_ApplicationRole P ON L.PosRoleID = P.ID AND P.PrivilegesType = 1" +
              " LEFT JOIN " +
             $"(Select -91933321 As ID,{"'<Full Access>'"} As Code,{"'<Full Access Role>'"} As Name,0 As PrivilegesType " +
             $" UNION ALL SELECT ID,Code,Name,0 As PrivilegesType From MELDADEX_ApplicationRole) M ON L.ManagerRoleID = M.ID AND M.PrivilegesType = 0 ";

        public CashierQueries(IConnectionStringFactory csf) : base(csf)
        {
        }

        protected override string TableName { get { return "Cashier"; } }

        async Task<IEnumerable<CashierModel>> ICashierQueries.GetAllAsync()
        {
            using (var sql = new SqlConnection(_connectionStringFactory.GetConnectionString()))
            {
                await sql.OpenAsync();
                return await sql.QueryAsync<CashierModel>(sqlSelectCashier);
            }
        }

        async Task<CashierModel> ICashierQueries.GetByIdsAsync(int id)
        {
            // Filters on AutoID, the same key the login-role join uses. If no row matches, the
            // result is null. If the joins produce several rows for one cashier, only the first is
            // returned.
            var sqlQuery = sqlSelectCashier + "WHERE (A.AutoID = @ID)";

            using (var sql = new SqlConnection(_connectionStringFactory.GetConnectionString()))
            {
                await sql.OpenAsync();
                return await sql.QueryFirstOrDefaultAsync<CashierModel>(sqlQuery, new { ID = id });
            }
        }
    }
}
