/*
 * Records cashiers' past passwords, keyed by the ID column, and tells whether a candidate repeats
 * a recent one. Create writes the model's Password unchanged, while the check decrypts each stored
 * value, so the value must be written encrypted.
 */
using System.Linq;
using Dapper;
using System.Data.SqlClient;
using MELDADEX.Central.Models.Cryptographer;
using MELDADEX.Store.Core.EntityFramework.Models;

namespace MELDADEX.Store.Core.EntityFramework.Services
{
    /// <summary>
    /// The cashiers' earlier passwords (dbo.PasswordHistory), encrypted by the Cryptographer.
    /// </summary>
    public class PasswordHistoryService : BaseService
    {
        public PasswordHistoryService(string connectionString) : base(connectionString)
        {
        }

        public void Create(PasswordHistoryModel model)
        {
            using (var connection = new SqlConnection(ConnectionString))
            {
                connection.Execute("insert into dbo.PasswordHistory (ID, Password, LastUpdated) values (@ID, @Password, @LastUpdated)", model);
            }
        }

        /// <summary>
        /// Whether the password is one of the cashier's last keepPasswordHistory passwords.
        /// </summary>
        public bool CheckPasswordHistoryByCashierIDAndPassword(int cashierID, string password, int keepPasswordHistory)
        {
            using (var connection = new SqlConnection(ConnectionString))
            {
                // Only the cashier's newest keepPasswordHistory rows are read. A cashier with no
                // history gets no rows and false, and so does a keep of 0.
                var last = connection.Query<PasswordHistoryModel>(
                    "select top (@keep) ID, Password, LastUpdated from dbo.PasswordHistory where ID = @cashierID order by LastUpdated desc",
                    new { keep = keepPasswordHistory, cashierID });
                // Any stops at the first match. Rows that share a LastUpdated at the cut-off may
                // be picked either way.
                return last.Any(h => Cryptographer.Decrypt(h.Password) == password);
            }
        }
    }
}
