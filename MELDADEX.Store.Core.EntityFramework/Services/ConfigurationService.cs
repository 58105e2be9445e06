/*
 * Loads every configuration row at once through the base class's QueryBy, passing no parameters.
 */
using MELDADEX.Store.Core.EntityFramework.Models;
using System.Collections.Generic;

namespace MELDADEX.Store.Core.EntityFramework.Services
{
    /// <summary>
    /// Reads dbo.Configuration, the store's settings.
    /// </summary>
    public class ConfigurationService : BaseService
    {
        public ConfigurationService(string connectionString) : base(connectionString)
        {
        }

        /// <summary>
        /// The query has no filter or order by, so rows come back in whatever order the server
        /// picks.
        /// </summary>
        public IList<ConfigurationModel> GetAll() => QueryBy<ConfigurationModel>("select * from dbo.Configuration", null);
    }
}
