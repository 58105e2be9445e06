using MELDADEX.Store.Core.EntityFramework.Models;
using System.Linq;

namespace MELDADEX.Store.Core.EntityFramework.Services
{
    /// <summary>
    /// Reads dbo.Customer.
    /// </summary>
    public class CustomerService : BaseService
    {
        public CustomerService(string connectionString) : base(connectionString)
        {
        }

        /// <summary>
        /// The customer whose row number (AutoID, the key central keeps the customers by) is given; null when there is none.
        /// </summary>
        public CustomerModel Get(int autoId) => QueryBy<CustomerModel>("select * from dbo.Customer where AutoID = @autoId", new { autoId }).FirstOrDefault();
    }
}
