/*
 * Keeps store users' past passwords, keyed by CashierAutoID, and reports whether a candidate
 * matches one of the newest. Create inserts the model as given, and the check runs each stored
 * Password through Cryptographer.Decrypt, so Create must receive the encrypted form. Each call
 * opens and disposes its own connection.
 */
using System.Linq;
using Dapper;
using System.Data.SqlClient;
using MELDADEX.Central.Models.Cryptographer;
using MELDADEX.Store.Core.EntityFramework.Models;

namespace MELDADEX.Store.Core.EntityFramework.Services
{
    /// <summary>
    /// The store users' earlier passwords (MELDADEX_StoreUserPasswordHistory), encrypted by the
    /// Cryptographer.
    /// </summary>
    public class StoreUserPasswordHistoryService : BaseService
    {
        public StoreUserPasswordHistoryService(string connectionString) : base(connectionString)
        {
        }

        public void Create(StoreUserPasswordHistoryModel model)
        {
            using (var connection = new SqlConnection(ConnectionString))
            {
                connection.Execute("insert into dbo.MELDADEX_StoreUserPasswordHistory (CashierAutoID, Password, LastUpdated) values (@CashierAutoID, @Password, @LastUpdated)", model);
            }
        }

        /// <summary>
        /// Whether the password is one of the store user's last keepPasswordHistory passwords.
        /// </summary>
        public bool CheckPasswordHistoryByCashierAutoIDAndPassword(int autoID, string password, int keepPasswordHistory)
        {
            using (var connection = new SqlConnection(ConnectionString))
            {
                // With keep 5, a user with eight saved passwords is checked against only the five
                // latest by LastUpdated, so any earlier one may be reused.
                var last = connection.Query<StoreUserPasswordHistoryModel>(
                    "select top (@keep) CashierAutoID, Password, LastUpdated from dbo.MELDADEX_StoreUserPasswordHistory where CashierAutoID = @autoID order by LastUpdated desc",
                    new { keep = keepPasswordHistory, autoID });
                // Decryption runs on each fetched row until a match is found.
                return last.Any(h => Cryptographer.Decrypt(h.Password) == password);
            }
        }
    }
}
