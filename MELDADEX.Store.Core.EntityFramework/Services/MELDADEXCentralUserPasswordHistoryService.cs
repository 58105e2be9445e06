/*
 * Records head office users' past passwords and checks a candidate against a user's newest ones.
 * Create stores model.Password exactly as given, while the check runs every stored value through
 * Cryptographer.Decrypt. A caller must therefore pass Create an already encrypted password.
 */
using System.Linq;
using Dapper;
using System.Data.SqlClient;
using MELDADEX.Central.Models.Cryptographer;
using MELDADEX.Store.Core.EntityFramework.Models;

namespace MELDADEX.Store.Core.EntityFramework.Services
{
    /// <summary>
    /// The head office users' earlier passwords (MELDADEX_CentralUserPasswordHistory), encrypted
    /// by the Cryptographer.
    /// </summary>
    public class MELDADEXCentralUserPasswordHistoryService : BaseService
    {
        public MELDADEXCentralUserPasswordHistoryService(string connectionString) : base(connectionString)
        {
        }

        public void Create(MELDADEXCentralUserPasswordHistoryModel model)
        {
            using (var connection = new SqlConnection(ConnectionString))
            {
                connection.Execute("insert into dbo.MELDADEX_CentralUserPasswordHistory (HQUserID, Password, LastUpdated) values (@HQUserID, @Password, @LastUpdated)", model);
            }
        }

        /// <summary>
        /// Whether the password is one of the user's last keepPasswordHistory passwords.
        /// </summary>
        public bool CheckPasswordHistoryByCashierIDAndPassword(int hqUserID, string password, int keepPasswordHistory)
        {
            using (var connection = new SqlConnection(ConnectionString))
            {
                // Ordering by LastUpdated descending before top (@keep) limits the check to the
                // newest rows. For example, with keep 3 and five saved passwords, the two oldest
                // are ignored. A keep of 0 yields no rows, so the method returns false.
                var last = connection.Query<MELDADEXCentralUserPasswordHistoryModel>(
                    "select top (@keep) HQUserID, Password, LastUpdated from dbo.MELDADEX_CentralUserPasswordHistory where HQUserID = @hqUserID order by LastUpdated desc",
                    new { keep = keepPasswordHistory, hqUserID });
                // String == compares ordinally, so case matters.
                return last.Any(h => Cryptographer.Decrypt(h.Password) == password);
            }
        }
    }
}
