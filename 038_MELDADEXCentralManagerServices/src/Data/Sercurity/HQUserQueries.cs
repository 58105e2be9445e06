/*
 * Lists head-office users with their central role. The query left-joins each HQUser to
 * MELDADEX_CentralLoginRole, then to a derived set of type-2 roles headed by a literal full-access
 * row with ID -91933321, so a user linked to that ID still gets a code and a name. Users with no
 * link, or linked to a role of another type, come back with null role columns. GetAllAsync opens
 * its own connection for each call.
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
    public class HQUserQueries : QueriesBase<HQUserModel>, IHQUserQueries
    {
        private string sqlSelectHQUser =

            "SELECT A.ID, A.Account, A.UserName, A.Password, A.UserPrivileges, A.DBTimeStamp, A.SecurityLevel, A.EmailAddress, A.SyncGuid, C.ID as UserRoleID, C.Code AS CentralRoleCode, " +
            "C.Name as CentralRoleName FROM HQUser A LEFT OUTER JOIN MELDADEX_CentralLoginRole L ON A.ID = L.UserID LEFT JOIN " +
            $"(Select -91933321 As ID,{"'<Full Access>'"} As Code,{"'<Full Access Role>'"} As Name, 2 As PrivilegesType " +
            $" UNION ALL SELECT ID,Code,Name, PrivilegesType From MELDADEX_ApplicationRole WHERE PrivilegesType = 2) C ON L.UserRoleID = C.ID";

        
        public HQUserQueries(IConnectionStringFactory csf) : base(csf) { }
        

        protected override string TableName { get { return "HQUser"; } }
        

        async Task<IEnumerable<HQUserModel>> IHQUserQueries.GetAllAsync()
        {
            using (var sql = new SqlConnection(_connectionStringFactory.GetConnectionString()))
            {
                await sql.OpenAsync();
                return await sql.QueryAsync<HQUserModel>(sqlSelectHQUser);
            }
        }
    }
}
