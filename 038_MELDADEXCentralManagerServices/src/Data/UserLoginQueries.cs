/*
 * Reads the central configuration and HQ user records, and seeds a first administrator account.
 * Each method opens and disposes its own connection, and the read methods return null when no row
 * matches.
 */
using Dapper;
using MELDADEX.Central.Manager.Interfaces.Data;
using MELDADEX.Central.Models.Configuration;
using MELDADEX.Central.Models.Security;
using System.Data.SqlClient;
using System.Threading.Tasks;

namespace MELDADEX.Central.Manager.Services.Data
{
    public class UserLoginQueries : IUserLoginQueries
    {
        #region Properties

        readonly IConnectionStringFactory _csf;

        /// <summary>
        /// The insert runs only while HQUSER is empty, so calling it again after any user exists
        /// changes nothing. UserPrivileges is written as the fixed value shown.
        /// </summary>
        private const string insertDefaultUser = @"if (select count(id) from HQUSER )=0
            BEGIN INSERT INTO HQUSER([ACCOUNT], [USERNAME], [PASSWORD], [UserPrivileges])VALUES
               ('Administrator','Administrator','Password',2097151) END ";

        string sqlSelectUserLoginByNumber = "Select * from HQUser where Account=@Account";

        /// <summary>
        /// Central settings are the Configuration row with storeID 0, and if several rows match,
        /// the first one returned is used.
        /// </summary>
        string sqlSelectUserConfiguration = "Select * from Configuration where storeID = 0";

        #endregion

        #region Ctor

        public UserLoginQueries(IConnectionStringFactory csf)
        {
            _csf = csf;
        }

        #endregion

        #region Query Commands

        async Task<ConfigurationModel> IUserLoginQueries.GetCentralConfiguration()
        {
            using (var sql = new SqlConnection(_csf.GetConnectionString()))
            {
                await sql.OpenAsync();
                return await sql.QueryFirstOrDefaultAsync<ConfigurationModel>(sqlSelectUserConfiguration);
            }
        }

        async Task<HQUserModel> IUserLoginQueries.GetUserDetailsByAccountNameAsync(string Account)
        {
            using (var sql = new SqlConnection(_csf.GetConnectionString()))
            {
                await sql.OpenAsync();
                // Matches the passed value against the Account column, not UserName.
                return await sql.QueryFirstOrDefaultAsync<HQUserModel>(sqlSelectUserLoginByNumber, new { Account = Account });
            }
        }
        async Task IUserLoginQueries.InsertDefaultUserAsync()
        {
            using (var sql = new SqlConnection(_csf.GetConnectionString()))
            {
                await sql.OpenAsync();
                await sql.ExecuteAsync(insertDefaultUser);
            }
        }
        #endregion
    }
}
