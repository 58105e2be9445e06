/*
 * Decides whether the logged-in head-office user holds an access token. LoggedUser must be set
 * before the first HasAccessRightsAsync call. That first call loads the user's role once and
 * caches the outcome in the flags and the sorted prefix list. Setting LoggedUser later does not
 * reload it. An admin user, the full-access role and the privilege string "00" each grant every
 * token.
 */
using MELDADEX.Central.Manager.Interfaces.Data.Sercurity;
using MELDADEX.Central.Models.Enums;
using MELDADEX.Central.Models.Security;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace MELDADEX.Central.Manager.Services.Data.Sercurity
{
    public class SecurityManager : ISecurityManager
    {
        private HQUserModel _loggeduser;
        private bool _loaded;
        private bool _valid;
        private bool _admin;
        private List<string> _list;
        private ICentralUserRolesQueries _userRolesQueries;

        public SecurityManager(ICentralUserRolesQueries userRolesQueries)
        {
            _userRolesQueries = userRolesQueries;
        }

        HQUserModel ISecurityManager.LoggedUser
        {
            get { return _loggeduser; }
            set { _loggeduser = value; }
        }

        int ISecurityManager.MELDEZOPerUserProductCode { get { return 30428; } }

        int ISecurityManager.MELDEZOPerStoreProductCode { get { return 30429; } }

        async Task<bool> ISecurityManager.HasAccessRightsAsync(string token)
        {
            if (!_loaded)
            {
                await LoadPrivilges();
            }

            // Admin is checked before validity or the token, so an admin passes even with an empty
            // token.
            if (_admin)
            {
                return true;
            }

            if (!_valid || string.IsNullOrEmpty(token))
            {
                return false;
            }

            if (_list == null)
            {
                return false;
            }

            // Relies on _list being sorted. On a miss, ~index is the insertion point. Any entry
            // before it that is a prefix of the token grants access. Example: list ["A","C"], token "AB":
            // insertion point 1, "A" is a prefix, so true.
            var index = _list.BinarySearch(token);

            if (index < 0)
            {
                index = ~index;

                for (var i = index - 1; i >= 0; i--)
                {
                    if (token.StartsWith(_list[i]))
                    {
                        return true;
                    }
                }

                return false;
            }

            return true;
        }

        private async Task LoadPrivilges()
        {
            // Set before any awaited call, so if the load throws it is not retried on later calls.
            _loaded = true;

            // The user's own admin flag skips the database lookup entirely. _valid stays false in
            // this case, but _admin is checked first.
            if (((IUserPrivileges)_loggeduser).AdminPrivileges)
            {
                _admin = true;
                return;
            }

            var roleModel = await _userRolesQueries.GetUserRoleByUserIdAsync(_loggeduser.ID, PrivilegesType.User);

            var privilege = roleModel.Privileges;

            // The full-access ID comes back from the role lookup with null privileges. That is why
            // it is tested before the empty check below.
            if(roleModel.ID.Equals(-91933321))
            {
                _admin = true;
                _valid = true;
                return;
            }

            // With no role, or with empty privileges, every non-admin check returns false.
            if (string.IsNullOrEmpty(privilege))
            {
                _valid = false;
                return;
            }

            if (privilege.Equals("00"))
            {
                _valid = true;
                _admin = true;
                return;
            }

            _list = new List<string>();

            // Privileges are dash-separated token prefixes. For example, "B-A1" becomes ["A1","B"]
            // after sorting. Sort and BinarySearch both use the default string comparer, so their
            // orders agree.
            var result = privilege.Split(new char[] { '-' });

            if (result != null)
            {
                _list.AddRange(result);
            }

            _list.Sort();
            _valid = true;
            _loaded = true;
        }
    }
}
