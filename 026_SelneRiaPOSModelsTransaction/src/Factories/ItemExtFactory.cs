/*
 * Looks up an item's ItemExt row from the shared model cache, and refreshes the cached rows of
 * chosen items by querying them one at a time.
 */
using System.Data.SqlClient;
using System.Linq;
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Core.Shared.Utilities;

namespace SelneRia.POS.Models.Transaction.Factories
{
    /// <summary>
    /// Cached factory for the ItemExt table: the extended properties (XML) of an item.
    /// </summary>
    internal class ItemExtFactory : CacheableFactoryBase<IItemExt, ItemExtModel>, IItemExtFactory
    {
        private static ItemExtFactory instance;

        private ItemExtFactory() : base() { }

        public static ItemExtFactory Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new ItemExtFactory();
                }
                return instance;
            }
        }

        protected override string TableName
        {
            get { return "ItemExt"; }
        }

        /// <summary>
        /// Searches the cached models only and runs no query; it returns the first match, or null
        /// when no row for the item is cached.
        /// </summary>
        public IItemExt GetByItemID(int itemID)
        {
            return DataCachedManager.GetCachedModels<ItemExtModel>().FirstOrDefault(o => o.ItemID == itemID);
        }

        /// <summary>
        /// Reloads the rows of the given items into the cache.
        /// </summary>
        public void UpdateCache(int[] itemIDList)
        {
            // One query per ID: a list of three items makes three round trips, an empty array
            // makes none, and a null array throws.
            foreach (var itemID in itemIDList)
            {
                using (var command = new SqlCommand("SELECT * FROM ItemExt WHERE ItemID = @ItemID"))
                {
                    command.Parameters.AddWithValue("@ItemID", itemID);
                    // ToList enumerates the whole result and discards it; the call is made only
                    // for the effect of running the query.
                    OnExecuteQuery(command).ToList();
                }
            }
        }
    }
}
