/*
 * Serves alias records from the in-memory collection of the "Alias" table held by the cacheable
 * factory base, and answers item lookups by filtering that cache rather than querying the database
 * on each call.
 */
using System.Collections.Generic;
using System.Linq;
using SelneRia.POS.Core.Shared.Contracts.Factories;
using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Core.Shared.BaseClasses;

namespace SelneRia.POS.Models.Transaction.Factories
{
    internal class AliasFactory : CacheableFactoryBase<IAlias, AliasModel>, IAliasFactory
    {
        private static IAliasFactory instance;

        /// <summary>
        /// Only Instance calls this. It turns off timestamp-based synchronization and sets the
        /// ignore-synchronize-cache flag, both of which the base class reads.
        /// </summary>
        private AliasFactory()
        {
            SynchronizeUsingDBTimeStamp = false;
            IsIgnoreSynchronizeCache = true;
        }

        public static IAliasFactory Instance
        {
            get
            {
                if ((instance) == null)
                {
                    instance = new AliasFactory();
                }
                return instance;
            }
        }

        protected override string TableName => "Alias";

        public IEnumerable<IAlias> GetCollectionByItemID(int itemID)
        {
            return GetMultipleAliasModelByItemID(itemID);
        }

        /// <summary>
        /// The Where is lazy and runs again each time the result is enumerated; an item with no
        /// aliases yields an empty sequence.
        /// </summary>
        private IEnumerable<IAlias> GetMultipleAliasModelByItemID(int itemID)
        {
            return AllCachedModels.Where(o => o.ItemID == itemID);
        }
    }
}
