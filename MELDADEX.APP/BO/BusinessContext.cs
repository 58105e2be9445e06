using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;
using System.Net;
using MELDADEX.APP.Common;
using MELDADEX.APP.Core;
using MELDADEX.APP.DB;

namespace MELDADEX.APP.BO
{
    /// <summary>
    /// A business context on one SQL Server database (the store's). Its users are the store's
    /// cashiers: Logon checks a cashier's number and password (Cashier) and sets the access
    /// manager; the password policy is the store's (Configuration).
    /// </summary>
    public class BusinessContext : IBusinessContext, IDatabaseContext, IContextManager, IContextLogon
    {
        private readonly SqlDatabase _database;
        private readonly BusinessProxy _proxy;
        private readonly BusinessDictionary _dictionary;

        public BusinessContext(string connectionString)
            : this(new SqlDatabase(connectionString))
        {
        }

        public BusinessContext(SqlDatabase database)
        {
            _database = database;
            _proxy = new BusinessProxy(this);
            _dictionary = new BusinessDictionary();
        }

        public SqlDatabase Database
        {
            get { return _database; }
        }

        public ContextAccessManager Access { get; set; }

        public BusinessProxy Proxy
        {
            get { return _proxy; }
        }

        public BusinessDictionary Dictionary
        {
            get { return _dictionary; }
        }

        public virtual void Clear()
        {
            _dictionary.Clear();
        }

        public bool LogonEnabled
        {
            get { return true; }
        }

        /// <summary>
        /// Whether the cashier last logged on must set a new password.
        /// </summary>
        public bool PasswordResetFlag { get; private set; }

        /// <summary>
        /// Logs the cashier on: a wrong number or password, or an inactive cashier, throws
        /// LoginFailedException and counts a failed attempt.
        /// </summary>
        public void Logon(NetworkCredential credential)
        {
            var cmd = new SqlCommand("SELECT [ID], [Number], [Name], [Password], [Inactive], [PasswordResetFlag], [SecurityLevel] FROM [Cashier] WHERE [Number] = @number");
            cmd.Parameters.AddWithValue("@number", credential.UserName ?? string.Empty);
            int id = 0, level = 0;
            string number = null, name = null, password = null;
            bool inactive = false, reset = false;
            using (SqlDataReader r = _database.DefaultScope.ExecuteReader(cmd))
            {
                if (r.Read())
                {
                    id = r.GetInt32(0);
                    number = r.GetString(1);
                    name = r.GetString(2);
                    password = r.IsDBNull(3) ? string.Empty : r.GetString(3);
                    inactive = r.GetBoolean(4);
                    reset = r.GetBoolean(5);
                    level = Convert.ToInt32(r.GetValue(6)); // SecurityLevel is a smallint
                }
            }
            if (number == null || inactive || !string.Equals(password, credential.Password ?? string.Empty, StringComparison.Ordinal))
            {
                if (number != null) Execute("UPDATE [Cashier] SET [FailedLogonAttempts] = [FailedLogonAttempts] + 1, [LastUpdated] = @now WHERE [ID] = @id", id);
                throw new LoginFailedException(MELDADEX.APP.Resources.AppResource.INVALID_USERNAME_PASSWORD);
            }
            Execute("UPDATE [Cashier] SET [FailedLogonAttempts] = 0, [LastUpdated] = @now WHERE [ID] = @id", id);
            PasswordResetFlag = reset;
            Access = new ContextAccessManager(this, id, number, name, true, level == 0, null, null);
        }

        /// <summary>
        /// Records a cashier's logon outcome: with updatePasswordResetFlag false the password is
        /// set (and must not be reset any more); with true the cashier must set a new password, and
        /// the password stays as it is. The failed attempts are set either way.
        /// </summary>
        public void updateCashier(string NUMBER, string Password, bool updatePasswordResetFlag, int intFailedLogonAttempts)
        {
            SqlCommand cmd = updatePasswordResetFlag
                ? new SqlCommand("UPDATE [Cashier] SET [PasswordResetFlag] = 1, [FailedLogonAttempts] = @failed, [LastUpdated] = @now WHERE [Number] = @number")
                : new SqlCommand("UPDATE [Cashier] SET [Password] = @password, [PasswordResetFlag] = 0, [PasswordChangedDate] = @now, [FailedLogonAttempts] = @failed, [LastUpdated] = @now WHERE [Number] = @number");
            cmd.Parameters.AddWithValue("@password", Password ?? string.Empty);
            cmd.Parameters.AddWithValue("@failed", intFailedLogonAttempts);
            cmd.Parameters.AddWithValue("@now", DateTime.Now);
            cmd.Parameters.AddWithValue("@number", NUMBER ?? string.Empty);
            _database.DefaultScope.ExecuteNonQuery(cmd);
        }

        /// <summary>
        /// Clears the failed attempts of every cashier whose last failure is older than the
        /// lock-out period (minutes).
        /// </summary>
        public void updateFailedLogonAttemptsAfterLockOutPeriod()
        {
            DataTable policy = PasswordconfigDetails();
            if (policy.Rows.Count == 0) return;
            int minutes = Convert.ToInt32(policy.Rows[0]["LockOutPeriod"]);
            var cmd = new SqlCommand("UPDATE [Cashier] SET [FailedLogonAttempts] = 0 WHERE [FailedLogonAttempts] > 0 AND [LastUpdated] <= @limit");
            cmd.Parameters.AddWithValue("@limit", DateTime.Now.AddMinutes(-minutes));
            _database.DefaultScope.ExecuteNonQuery(cmd);
        }

        /// <summary>
        /// The store's password policy: one row, or none when the store has no configuration.
        /// </summary>
        public DataTable PasswordconfigDetails()
        {
            var table = new DataTable();
            using (SqlDataReader r = _database.DefaultScope.ExecuteReader(new SqlCommand(
                "SELECT TOP 1 [LockOutAttempts], [AccountLockedCheck], [LockOutPeriod], [LastUpdated], [ComplexityRequired], [PasswordLength], " +
                "[NoOfUpperCase], [NoOfNumeric], [NoOfSpecialChar], [KeepPasswordHistory], [PasswordExpireCheck], [ReminderPeriod], [PasswordWillExpire] FROM [Configuration]")))
            {
                table.Load(r);
            }
            return table;
        }

        /// <summary>
        /// The cashier's details, by index: 0 the date the password was changed, 1 the failed
        /// attempts, 2 the password reset flag, 3 the number, 4 whether inactive, 5 the key (0 for
        /// a number no cashier has, whose logon then fails).
        /// </summary>
        public List<string> CashierDetails(NetworkCredential credential)
        {
            var list = new List<string>();
            var cmd = new SqlCommand("SELECT [PasswordChangedDate], [FailedLogonAttempts], [PasswordResetFlag], [Number], [Inactive], [ID], [LastUpdated] FROM [Cashier] WHERE [Number] = @number");
            cmd.Parameters.AddWithValue("@number", credential.UserName ?? string.Empty);
            using (SqlDataReader r = _database.DefaultScope.ExecuteReader(cmd))
            {
                if (r.Read())
                {
                    DateTime changed = r.IsDBNull(0) ? r.GetDateTime(6) : r.GetDateTime(0);
                    list.Add(changed.ToString(CultureInfo.CurrentCulture));
                    list.Add(r.GetInt32(1).ToString(CultureInfo.InvariantCulture));
                    list.Add(r.GetBoolean(2).ToString());
                    list.Add(r.GetString(3));
                    list.Add(r.GetBoolean(4).ToString());
                    list.Add(r.GetInt32(5).ToString(CultureInfo.InvariantCulture));
                    return list;
                }
            }
            return new List<string> { DateTime.Now.ToString(CultureInfo.CurrentCulture), "0", bool.FalseString, credential.UserName, bool.FalseString, "0" };
        }

        private void Execute(string sql, int id)
        {
            var cmd = new SqlCommand(sql);
            cmd.Parameters.AddWithValue("@now", DateTime.Now);
            cmd.Parameters.AddWithValue("@id", id);
            _database.DefaultScope.ExecuteNonQuery(cmd);
        }
    }
}
