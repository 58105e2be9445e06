/*
 * Checks whether a SQL Server database can be reached and returns true or false instead of
 * throwing. The parameterless overload reads the saved server, database, timeout, credentials and
 * trusted-connection flag from RHSettingsBase. The middle overload checks those values, builds a
 * connection string with RHSettingsBase.GetConnectionString and hands it to the string overload.
 * The string overload opens and closes a SqlConnection. Any exception along this chain becomes
 * false.
 */
using SelneRia.POS.Core.Shared.Service.Logging;
using System.Data.SqlClient;
using System.Threading;

namespace SelneRia.POS.Core.Shared.Helpers
{
    public class DatabaseUtils
    {
        #region Kiểm tra kết nối cơ sở dữ liệu

        /// <summary>
        /// Trả về true nếu kết nối CSDL được, Ngược lại trả về false
        /// </summary>
        public static bool IsConnected()
        {
            return IsConnected(RHSettingsBase.ServerName, RHSettingsBase.DatabaseName, RHSettingsBase.Timeout, RHSettingsBase.UserName, RHSettingsBase.Password, RHSettingsBase.UseTrustedConnection.Value);
        }

        /// <summary>
        /// Kiểm tra kết nối xem trạng thái Ok hay k
        /// In <br />
        /// CSDL: Tên CSDL <br />
        /// userName: [UserName] <br />
        /// timeout: Thòi gian timeout của sql <br />
        /// isTrustedConnection: True sẽ sử dụng Trusteb-connection, false sẽ sử dụng SQL server connection.
        /// </summary>
        /// <returns>True: kết nối thành công. False: Có lỗi</returns>
        public static bool IsConnected(string serverName,
                                        string database,
                                        int timeout,
                                        string userName,
                                        string password,
                                        bool isTrustedConnection)
        {
            try
            {
                // Every call waits half a second before any check, so even input that fails the
                // checks below costs 500 ms.
                Thread.Sleep(500);

                // Missing server or database fails at once, without touching the network. User
                // name and password are required only without a trusted connection, and an empty
                // password passes because only null is rejected.
                if (string.IsNullOrEmpty(serverName)) return false;
                if (string.IsNullOrEmpty(database)) return false;
                if (!isTrustedConnection && string.IsNullOrEmpty(userName)) return false;
                if (!isTrustedConnection && password == null) return false;
                var connectionString = RHSettingsBase.GetConnectionString(serverName, database, timeout, userName, password, isTrustedConnection, RHSettingsBase.AppID);

                return IsConnected(connectionString);
            }
            catch
            {
                return false;
            }
        }

        public static bool IsConnected(string connString)
        {
            // A connection string the SqlConnection constructor rejects throws here, before the
            // try; when called from the middle overload, its catch still turns that into false.
            SqlConnection c = new SqlConnection(connString);
            try
            {
                c.Open();
                c.Close();
                return true;
            }
            catch
            {
                return false;
            }
        }

        #endregion
    }
}
