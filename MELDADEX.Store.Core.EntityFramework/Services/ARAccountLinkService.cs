using MELDADEX.Store.Core.EntityFramework.Enums;
using MELDADEX.Store.Core.EntityFramework.Models;
using System.Linq;

namespace MELDADEX.Store.Core.EntityFramework.Services
{
    /// <summary>
    /// Reads dbo.AR_AccountLink.
    /// </summary>
    public class ARAccountLinkService : BaseService
    {
        public ARAccountLinkService(string connectionString) : base(connectionString)
        {
        }

        /// <summary>
        /// The first link of an account to that customer, contact ... (linkType); null when there is none.
        /// </summary>
        public ARAccountLinkModel Get(ARAccountTypes linkType, int linkId) =>
            QueryBy<ARAccountLinkModel>("select * from dbo.AR_AccountLink where LinkType = @linkType and LinkID = @linkId order by ID", new { linkType = (int)linkType, linkId }).FirstOrDefault();
    }
}
