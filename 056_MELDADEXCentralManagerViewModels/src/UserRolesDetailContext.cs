using System.Collections.Generic;
using MELDADEX.APP.Common;
using MELDADEX.Central.Models.Enums;

namespace MELDADEX.Central.Manager.ViewModels
{
    /// <summary>
    /// A user role's context: whose privileges the role holds and the access rules it can grant.
    /// </summary>
    public class UserRolesDetailContext : DetailContext
    {
        public PrivilegesType PrivilegesType { get; set; }
        public IEnumerable<rrAccessRule> Rules { get; set; }
    }
}
