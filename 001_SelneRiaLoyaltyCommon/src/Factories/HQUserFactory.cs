/*
 * Reads HQUser rows to find a user by account, check a login password against the stored one, and
 * grant loyalty access from the user's central manager role. Each call fills a SQL format
 * constant, runs it through GetItems and uses only the first row. Unlike the cashier check, no
 * view-only state is kept.
 */
using System.Net;
using SelneRia.CustomExtension.Framework.Data;
using SelneRia.Loyalty.Common.Models;
using SelneRia.POS.Core.Shared;
using System;
using System.Linq;
using SelneRia.Loyalty.Resources;
using System.Collections.ObjectModel;

namespace SelneRia.Loyalty.Common.Factories {
    public class HQUserFactory : LoyaltyFactoryBase<HQUserModel> {
        #region Fields

        public const int FULL_ACCESS_ROLE = -91933321;
        public const string keyFullPrivileges = "00";
        public const string keygaLoyaltyPrivileges = "992";
        public const string keyAllowedToAccessTheLoyaltyProgram = "992.10";

        private const string Sql_Select_HQUser_By_Account =
            "SELECT * FROM [HQUser] WHERE [Account] = '{0}'";

        /// <summary>
        /// The CTE adds one synthetic full-access role with privileges "00" to the stored roles of
        /// PrivilegesType 2. The outer joins give a null CentralManagerRoleID when no role is
        /// linked.
        /// </summary>
        private const string Sql_Get_ApplicationRole_By_HQUserID = @"WITH tempApplicationRole
As
(Select -91933321 As ID,'<Full Access>' As Code,'<Full Access Role>' As Name, 2 As PrivilegesType,'00' as Privileges
UNION ALL 
SELECT [MELDADEX_ApplicationRole].ID, [MELDADEX_ApplicationRole].Code, [MELDADEX_ApplicationRole].Name, [MELDADEX_ApplicationRole].PrivilegesType, [MELDADEX_ApplicationRole].Privileges 
FROM MELDADEX_ApplicationRole
WHERE [MELDADEX_ApplicationRole].PrivilegesType = 2)

SELECT [HQUser].ID, [HQUser].Account, [HQUser].UserName, [HQUser].Password, [HQUser].UserPrivileges, [HQUser].DBTimeStamp, [HQUser].SecurityLevel, [HQUser].EmailAddress, [HQUser].SyncGuid
, [MELDADEX_CentralLoginRole].ID as LoginRoleID
, [tempApplicationRole].ID as CentralManagerRoleID, [tempApplicationRole].Code AS CentralManagerRoleCode, [tempApplicationRole].Privileges as CentralManagerRolePrivileges
FROM HQUser LEFT OUTER JOIN MELDADEX_CentralLoginRole ON [HQUser].ID = [MELDADEX_CentralLoginRole].UserID 
LEFT JOIN tempApplicationRole ON [MELDADEX_CentralLoginRole].UserRoleID = [tempApplicationRole].ID
WHERE ([HQUser].ID = {0})";
        #endregion Fields

        #region Methods

        public override bool LazyLoad {
            get { return true; }
        }

        public HQUserModel GetByAccount(string accountName) {
            // Null becomes empty and quotes are doubled. Every matching row is read and the first
            // is returned.
            ObservableCollection<HQUserModel> HQUsers = this.GetItems(string.Format(Sql_Select_HQUser_By_Account, (accountName ?? string.Empty).Replace("'", "''")));
            if (HQUsers.Count == 0) return null;

            if (HQUsers[0] != null) return HQUsers[0];

            return null;
        }

        public string ValidateOrGetErrorMessage(NetworkCredential credential) {

            if (string.IsNullOrEmpty(credential.UserName))
                return Strings.MESSAGE_INVALID_LOGIN_CREDENTIALS_OR_THE_USER_WAS_NOT_FOUND;

            return null;
        }

        /// <summary>
        /// Returns null on success, or the invalid-credentials message when no account matches or
        /// the password differs.
        /// </summary>
        public string ValidateLoginPassOrGetErrorMessage(string accountName, string password) {
            ObservableCollection<HQUserModel> HQUsers = this.GetItems(string.Format(Sql_Select_HQUser_By_Account, (accountName ?? string.Empty).Replace("'", "''")));
            if (HQUsers.Count == 0)
                return Strings.MESSAGE_INVALID_LOGIN_CREDENTIALS_OR_THE_USER_WAS_NOT_FOUND;

            if (HQUsers[0] != null) {
                HQUserModel HQUser = HQUsers[0];
                HQUser.Password = string.IsNullOrEmpty(HQUser.Password) ? "" : Cryptographer.Decrypt(HQUser.Password);

                // Both sides empty passes. Otherwise the comparison is ordinal and case-sensitive
                // against the decrypted stored password.
                if (!string.IsNullOrEmpty(HQUser.Password) || !string.IsNullOrEmpty(password))
                    if (HQUser.Password == null || !HQUser.Password.Equals(password, StringComparison.Ordinal))
                        return Strings.MESSAGE_INVALID_LOGIN_CREDENTIALS_OR_THE_USER_WAS_NOT_FOUND;
            }

            return null;
        }

        /// <summary>
        /// The id is matched against [HQUser].ID.
        /// </summary>
        public bool CheckAllowedToAccessTheLoyaltyProgramByCashierID(int id) {
            ObservableCollection<HQUserModel> cashiers = this.GetItems(string.Format(Sql_Get_ApplicationRole_By_HQUserID, id));
            if (cashiers.Count == 0)
                return false;

            if (cashiers[0] != null) {
                HQUserModel HQUser = cashiers[0];
                if (!HQUser.CentralManagerRoleID.HasValue)
                    return false;

                if (HQUser.CentralManagerRoleID == FULL_ACCESS_ROLE)
                    return true;

                // These are plain substring tests, so "992:v" or "9921" also pass, while "00" must
                // be the whole trimmed string.
                if (HQUser.CentralManagerRolePrivileges.Contains(keygaLoyaltyPrivileges) ||
                    HQUser.CentralManagerRolePrivileges.Contains(keyAllowedToAccessTheLoyaltyProgram) ||
                    HQUser.CentralManagerRolePrivileges.Trim().Equals(keyFullPrivileges))
                    return true;
            }

            return false;
        }

        #endregion Methods

        #region Protected Methods
        protected override string GetTableName() {
            return "HQUser";
        }

        protected override HQUserModel OnGetItemByKey(object key) {
            throw new NotSupportedException();
        }

        #endregion Protected Methods
    }
}
