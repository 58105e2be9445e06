using System.Data.SqlClient;
using MELDADEX.APP.Core;
using MELDADEX.APP.DB;

namespace MELDADEX.RMS.DB
{
    /// <summary>
    /// The store's cashiers (Cashier): a cashier's login checked by number and password.
    /// </summary>
    public static class doCashiers
    {
        /// <summary>
        /// The cashier of that number and password; a wrong one, or an inactive cashier, throws
        /// LoginFailedException.
        /// </summary>
        public static recCashier Login(SqlDatabaseScope scope, string number, string password)
        {
            var cmd = new SqlCommand("SELECT [ID], [Number], [Name], [Password], [Inactive], [SecurityLevel] FROM [Cashier] WHERE [Number] = @number");
            cmd.Parameters.AddWithValue("@number", number ?? string.Empty);
            using (SqlDataReader r = scope.ExecuteReader(cmd))
            {
                if (r.Read() && !r.GetBoolean(4) && string.Equals(r.IsDBNull(3) ? string.Empty : r.GetString(3), password ?? string.Empty))
                {
                    return new recCashier { ID = r.GetInt32(0), Number = r.GetString(1), Name = r.GetString(2), SecurityLevel = r.GetInt32(5) };
                }
            }
            throw new LoginFailedException(MELDADEX.APP.Resources.AppResource.INVALID_USERNAME_PASSWORD);
        }
    }
}
