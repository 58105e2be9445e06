using MELDADEX.Store.Core.EntityFramework.Models;
using System.Linq;

namespace MELDADEX.Store.Core.EntityFramework.Services
{
    /// <summary>
    /// Reads dbo.AR_Account.
    /// </summary>
    public class ARAccountService : BaseService
    {
        public ARAccountService(string connectionString) : base(connectionString)
        {
        }

        /// <summary>
        /// The account row with that ID; null when there is none.
        /// </summary>
        public ARAccountModel Get(int id) => QueryBy<ARAccountModel>("select * from dbo.AR_Account where ID = @id", new { id }).FirstOrDefault();
    }
}
