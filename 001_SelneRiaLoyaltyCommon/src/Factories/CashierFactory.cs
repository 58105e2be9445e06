/*
 * Reads rows from the Cashier table for three jobs: finding an active cashier by number, checking
 * a login password against the stored one, and deciding from the cashier's store-manager role
 * whether loyalty access is granted. Each call fills a SQL format constant, runs it through the
 * inherited GetItems and uses only the first row. The role check also records whether access is
 * view-only, so HasViewOnlyAccess is meaningful only after
 * CheckAllowedToAccessTheLoyaltyProgramByCashierID has run.
 */
using SelneRia.CustomExtension.Framework.Data;
using System.Net;
using SelneRia.Loyalty.Common.Models;
using System;
using SelneRia.Loyalty.Resources;
using SelneRia.POS.Core.Shared;
using System.Collections.ObjectModel;

namespace SelneRia.Loyalty.Common.Factories {
    public class CashierFactory : LoyaltyFactoryBase<CashierModel> {
        #region Fields
        /// <summary>
        /// Starts false and is written only by the two privilege-string branches of the access
        /// check. The full access role ID and the refusal paths return without touching it.
        /// </summary>
        private bool hasViewOnlyAccess;

        private const string SQL_SELECT_CASHIER_BY_NUMBER =
            "SELECT * FROM [Cashier] WITH(NOLOCK) WHERE [number] = '{0}' AND Inactive = 0";

        /// <summary>
        /// The CTE adds two synthetic roles, "00" and "00:v", to the stored roles of PrivilegesType
        /// 0. Both joins are outer, so a cashier with no linked role still yields one row, with a
        /// null StoreManagerRoleID.
        /// </summary>
        private const string SQL_GET_APPLICATIONROLE_BY_CASHIERID = @"WITH tempApplicationRole
As
(Select -91933321 As ID,'<Full Access>' As Code,'<Full Access Role>' As Name,0 As PrivilegesType,'00' as Privileges
UNION ALL 
Select -19828853 As ID,'<View Only Access>' As Code,'<View Only Access>' As Name,0 As PrivilegesType,'00:v' as Privileges
UNION ALL 
SELECT [MELDADEX_ApplicationRole].ID, [MELDADEX_ApplicationRole].Code, [MELDADEX_ApplicationRole].Name, [MELDADEX_ApplicationRole].PrivilegesType, [MELDADEX_ApplicationRole].Privileges 
FROM MELDADEX_ApplicationRole
WHERE [MELDADEX_ApplicationRole].PrivilegesType = 0)
										
									
SELECT [Cashier].ID, [Cashier].Number
, [MELDADEX_LoginRole].ID as LoginRoleID
, [tempApplicationRole].ID as StoreManagerRoleID,[tempApplicationRole].Code as StoreManagerRoleCode, [tempApplicationRole].Privileges as StoreManagerRolePrivileges
FROM Cashier LEFT OUTER JOIN MELDADEX_LoginRole ON [Cashier].ID = [MELDADEX_LoginRole].CashierID 
LEFT JOIN tempApplicationRole ON [MELDADEX_LoginRole].ManagerRoleID = [tempApplicationRole].ID
WHERE ([Cashier].ID = {0})";
        
        /// <summary>
        /// Must equal the ID of the first synthetic row in SQL_GET_APPLICATIONROLE_BY_CASHIERID.
        /// </summary>
        public const int FULL_ACCESS_ROLE = -91933321;
        public const string KEY_FULL_PRIVILEGES = "00";
        public const string KEY_GALOYALTY_PRIVILEGES = "992";
        public const string KEY_ALLOWED_TO_ACCESS_THE_LOYALTY_PROGRAM = "992.10";
        public const string VIEW_ONLY_SUFFIX = ":v";
        public const string KEY_FULL_PRIVILEGES_VIEW_ONLY = "00:v";
        public const string KEY_GALOYALTY_PRIVILEGES_VIEW_ONLY = "992:v";
        public const string KEY_ALLOWED_TO_ACCESS_THE_LOYALTY_PROGRAM_VIEW_ONLY = "992.10:v";
        #endregion Fields

        #region Methods
        public bool HasViewOnlyAccess {
            get { return hasViewOnlyAccess; }
        }

        public override bool LazyLoad {
            get { return true; }
        }

        public CashierModel GetByAccount(string accountName) {
            // Null becomes empty and single quotes are doubled so the value stays inside the
            // quoted literal. Only rows with Inactive = 0 are read.
            ObservableCollection<CashierModel> cashiers = this.GetItems(string.Format(SQL_SELECT_CASHIER_BY_NUMBER, (accountName ?? string.Empty).Replace("'", "''")));
            if (cashiers.Count == 0) return null;

            if (cashiers[0] != null) return cashiers[0];

            return null;
        }

        /// <summary>
        /// A null result means valid. Only an empty or null user name is rejected here.
        /// </summary>
        public string ValidateOrGetErrorMessage(NetworkCredential credential) {
            if (string.IsNullOrEmpty(credential.UserName))
                return Strings.MESSAGE_INVALID_LOGIN_CREDENTIALS_OR_THE_USER_WAS_NOT_FOUND;

            return null;
        }

        /// <summary>
        /// Returns null on success, or the invalid-credentials message when no active cashier has
        /// that number or the password differs.
        /// </summary>
        public string ValidateLoginPassOrGetErrorMessage(string accountName, string password) {
            ObservableCollection<CashierModel> cashiers = this.GetItems(string.Format(SQL_SELECT_CASHIER_BY_NUMBER, (accountName ?? string.Empty).Replace("'", "''")));
            if (cashiers.Count == 0)
                return Strings.MESSAGE_INVALID_LOGIN_CREDENTIALS_OR_THE_USER_WAS_NOT_FOUND;

            if (cashiers[0] != null) {
                CashierModel cashier = cashiers[0];
                // Replaces the model's Password with its decrypted text before comparing. An empty
                // stored value stays empty.
                cashier.Password = string.IsNullOrEmpty(cashier.Password) ? "" : Cryptographer.Decrypt(cashier.Password);

                // The check is skipped only when both sides are empty, so a cashier with no stored
                // password accepts an empty or null password. Otherwise the match is ordinal, so
                // stored "abc" rejects "ABC".
                if (!string.IsNullOrEmpty(cashier.Password) || !string.IsNullOrEmpty(password))
                    if (cashier.Password == null || !cashier.Password.Equals(password, StringComparison.Ordinal))
                        return Strings.MESSAGE_INVALID_LOGIN_CREDENTIALS_OR_THE_USER_WAS_NOT_FOUND;
            }

            return null;
        }

        public bool CheckAllowedToAccessTheLoyaltyProgramByCashierID(int id) {
            ObservableCollection<CashierModel> cashiers = this.GetItems(string.Format(SQL_GET_APPLICATIONROLE_BY_CASHIERID, id));
            if (cashiers.Count == 0)
                return false;

            if (cashiers[0] != null) {
                CashierModel cashier = cashiers[0];
                // No joined role means no access.
                if (!cashier.StoreManagerRoleID.HasValue)
                    return false;

                if (cashier.StoreManagerRoleID == FULL_ACCESS_ROLE)
                    return true;

                // A full grant needs a "992" or "992.10" key without ":v" after its number, or the
                // whole trimmed string being "00". For example, "992.10:v;992" passes on its
                // second "992".
                if (ContainsFullPrivilege(cashier.StoreManagerRolePrivileges, KEY_GALOYALTY_PRIVILEGES) ||
                    ContainsFullPrivilege(cashier.StoreManagerRolePrivileges, KEY_ALLOWED_TO_ACCESS_THE_LOYALTY_PROGRAM) ||
                    cashier.StoreManagerRolePrivileges.Trim().Equals(KEY_FULL_PRIVILEGES)) {
                    hasViewOnlyAccess = false;
                    return true;
                } else if (cashier.StoreManagerRolePrivileges.Contains(KEY_GALOYALTY_PRIVILEGES_VIEW_ONLY) ||
                        cashier.StoreManagerRolePrivileges.Contains(KEY_ALLOWED_TO_ACCESS_THE_LOYALTY_PROGRAM_VIEW_ONLY) ||
                        cashier.StoreManagerRolePrivileges.Trim().Equals(KEY_FULL_PRIVILEGES_VIEW_ONLY)) {
                    // Reached only when no full grant matched: "992:v" or "992.10:v" anywhere, or
                    // exactly "00:v", grants view-only access.
                    hasViewOnlyAccess = true;
                    return true;
                }
            }

            return false;
        }

        #endregion Methods

        /// <summary>
        /// Tries each occurrence of key, skips the digits and dots after it, and returns true at
        /// the first one not followed by ":v". With key "992" and "992.10:v", the end moves from 3
        /// past ".10" to 6, finds ":v", and with no further occurrence returns false.
        /// </summary>
        private static bool ContainsFullPrivilege(string privileges, string key) {
            int index = privileges.IndexOf(key, StringComparison.Ordinal);
            while (index >= 0) {
                int end = index + key.Length;
                while (end < privileges.Length && (char.IsDigit(privileges[end]) || privileges[end] == '.'))
                    end++;
                // At the end of the string the compared part is empty, which differs from ":v" and
                // so counts as a full privilege.
                if (string.Compare(privileges, end, VIEW_ONLY_SUFFIX, 0, VIEW_ONLY_SUFFIX.Length, StringComparison.Ordinal) != 0)
                    return true;
                index = privileges.IndexOf(key, index + 1, StringComparison.Ordinal);
            }
            return false;
        }

        #region Protected Methods
        protected override string GetTableName() {
            return "Cashier";
        }

        protected override CashierModel OnGetItemByKey(object key) {
            throw new NotSupportedException();
        }

        #endregion Protected Methods
    }
}
