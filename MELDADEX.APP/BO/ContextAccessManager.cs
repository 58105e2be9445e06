using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using MELDADEX.APP.Core;
using MELDADEX.APP.DB;

namespace MELDADEX.APP.BO
{
    /// <summary>
    /// The rights of the logged-in user (a cashier of the store database): the access tokens
    /// the user's roles grant, the tokens granted for viewing only, and the password the user
    /// may change when logged on directly.
    /// </summary>
    public class ContextAccessManager
    {
        private readonly IDatabaseContext _context;
        private readonly HashSet<string> _tokens;
        private readonly HashSet<string> _viewOnly;

        public ContextAccessManager(IDatabaseContext context, int userId, string userCode, string userName,
            bool isDirect, bool isSysAdmin, IEnumerable<string> tokens, IEnumerable<string> viewOnlyTokens)
        {
            _context = context;
            UserID = userId;
            UserCode = userCode;
            UserName = userName;
            IsDirect = isDirect;
            IsSysAdmin = isSysAdmin;
            _tokens = new HashSet<string>(tokens ?? new string[0]);
            _viewOnly = new HashSet<string>(viewOnlyTokens ?? new string[0]);
        }

        public int UserID { get; }

        public string UserCode { get; }

        public string UserName { get; }

        /// <summary>
        /// Logged on with the user's own password (not by another application's sign-in).
        /// </summary>
        public bool IsDirect { get; }

        public bool IsSysAdmin { get; }

        /// <summary>
        /// The user may look at everything and change nothing.
        /// </summary>
        public bool HasViewOnlyAccess
        {
            get { return !IsSysAdmin && _tokens.Count == 0 && _viewOnly.Count > 0; }
        }

        public bool Probe(string token)
        {
            return IsSysAdmin || _tokens.Contains(token);
        }

        /// <summary>
        /// Whether the right of the key is granted for viewing only; an empty key names no right.
        /// </summary>
        public bool CheckHasViewOnlyAccess(string key)
        {
            if (string.IsNullOrEmpty(key) || IsSysAdmin) return false;
            return _viewOnly.Contains(key) && !_tokens.Contains(key);
        }

        /// <summary>
        /// Replaces the user's password once the old one is confirmed.
        /// </summary>
        public void ChangePassword(string oldPassword, string newPassword)
        {
            if (!IsDirect) throw new PermissionException(UserCode);
            if (string.IsNullOrEmpty(newPassword)) throw new ValidationException(MELDADEX.APP.Resources.AppResource.MSG_BLANK_NEWPASSWORD);
            var scope = _context.Database.DefaultScope;
            var read = new SqlCommand("SELECT [Password] FROM [Cashier] WHERE [ID] = @id");
            read.Parameters.AddWithValue("@id", UserID);
            object stored = scope.ExecuteScalar(read);
            if (stored == null || !string.Equals(Convert.ToString(stored), oldPassword ?? string.Empty, StringComparison.Ordinal))
            {
                throw new ValidationException(MELDADEX.APP.Resources.AppResource.ERR_INVALID_PASSWORD);
            }
            var update = new SqlCommand("UPDATE [Cashier] SET [Password] = @password, [PasswordChangedDate] = @date, [LastUpdated] = @date WHERE [ID] = @id");
            update.Parameters.AddWithValue("@password", newPassword);
            update.Parameters.AddWithValue("@date", DateTime.Now);
            update.Parameters.AddWithValue("@id", UserID);
            scope.ExecuteNonQuery(update);
        }
    }
}
