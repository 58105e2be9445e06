using MELDADEX.Store.Core.EntityFramework.Models;
using System.Collections.Generic;

namespace MELDADEX.Store.Core.EntityFramework.Services
{
    /// <summary>
    /// Reads dbo.Alias, the other codes under which items are found.
    /// </summary>
    public class AliasService : BaseService
    {
        public AliasService(string connectionString) : base(connectionString)
        {
        }

        /// <summary>
        /// The aliases like the pattern (% and _ as in SQL LIKE).
        /// </summary>
        public IList<ItemModel.AliasModel> GetMulti(string aliasPattern) => FindBy<ItemModel.AliasModel>("Alias like @aliasPattern", new { aliasPattern });
    }
}
