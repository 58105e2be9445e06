/*
 * Read-side lookups for central roles and for which user holds which role. Each method opens its
 * own connection, runs one Dapper query and disposes the connection on return. PrivilegesType is
 * passed as Int16. The full-access role, ID -91933321, is not read from MELDADEX_ApplicationRole.
 * It appears as a literal row, or as a raw UserRoleID in MELDADEX_CentralLoginRole.
 */
using Dapper;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Threading.Tasks;
using MELDADEX.Central.Manager.Interfaces.Data;
using MELDADEX.Central.Manager.Interfaces.Data.Sercurity;
using MELDADEX.Central.Models;
using MELDADEX.Central.Models.Enums;
using MELDADEX.Central.Models.Security;

namespace MELDADEX.Central.Manager.Services.Data.Sercurity
{
    public class CentralUserRolesQueries : QueriesBase<UserRoleModel>, ICentralUserRolesQueries
    {
        /// <summary>
        /// Keeps the same factory the base receives, for use by these methods.
        /// </summary>
        private IConnectionStringFactory _csf;

        public CentralUserRolesQueries(IConnectionStringFactory csf) : base(csf)
        {
            _csf = csf;
        }

        protected override string TableName { get { return "MELDADEX_ApplicationRole"; } }

        async Task<bool> ICentralUserRolesQueries.ExistsAdminRoleAsync(int id)
        {
            // Counts full-access links while skipping user id. The result is true when at least
            // one other user holds that role.
            var qry = "Select Count(Id) from MELDADEX_CentralLoginRole where UserRoleID=-91933321 And userId<>@id";

            using (var sql = new SqlConnection(_csf.GetConnectionString()))
            {
                await sql.OpenAsync();
                return await sql.ExecuteScalarAsync<int>(qry, new { id }) > 0;
            }
        }

        async Task<UserRoleModel> ICentralUserRolesQueries.GetUserRoleByUserIdAsync(int userID, PrivilegesType PT)
        {
            // The left join keeps the login-role row even when no role of type PT matches. In that
            // case ID still comes from LR.UserRoleID, while Code, Name and Privileges are null.
            // This is how the full-access ID reaches callers.
            var qry = @" SELECT ar.Code as Code,ar.Name as Name, LR.UserID,LR.UserRoleID as ID,ar.Privileges as Privileges FROM MELDADEX_CentralLoginRole lr 
            LEFT OUTER JOIN MELDADEX_ApplicationRole ar
            on lr.UserRoleID= ar.ID and ar.PrivilegesType=@PT 
            where lr.UserID=  @userID";

            using (var sql = new SqlConnection(_csf.GetConnectionString()))
            {
                await sql.OpenAsync();
                var result = await sql.QueryAsync<UserRoleModel>(qry, new { PT = Convert.ToInt16(PT), userID });
                // A user with no login-role row gets a fresh UserRoleModel(PT) rather than null.
                return result.FirstOrDefault() ?? new UserRoleModel(PT);
            }
        }
        
        /// <summary>
        /// Ignores users and returns every stored role of the given type.
        /// </summary>
        async Task<IEnumerable<UserRoleModel>> ICentralUserRolesQueries.GetUserRoleByUserAsync(PrivilegesType PType)
        {
            var qry = " SELECT * FROM MELDADEX_ApplicationRole where PrivilegesType =@PType";

            using (var sql = new SqlConnection(_csf.GetConnectionString()))
            {
                await sql.OpenAsync();
                return await sql.QueryAsync<UserRoleModel>(qry, new { PType = Convert.ToInt16(PType) });
            }
        }
        async Task<IdAndName[]> ICentralUserRolesQueries.GetUserRolesAsync(PrivilegesType privilegesType)
        {
            // Through UNION ALL, the literal full-access row comes first, followed by the stored
            // roles of the requested type. The literal row is returned whatever type is asked for.
            var qry = $@"Select -91933321 as ID, '{"<Full Access>"}' As Code,'{"<Full Access Role>"}' as Name 
                Union ALL Select ID,Code,Name From MELDADEX_ApplicationRole Where PrivilegesType=@privilegesType";
            using (var sql = new SqlConnection(_csf.GetConnectionString()))
            {
                await sql.OpenAsync();
                var result = await sql.QueryAsync<IdAndName>(qry, new { privilegesType = Convert.ToInt16(privilegesType) });
                return result.ToArray();
            }
        }
    }
}
