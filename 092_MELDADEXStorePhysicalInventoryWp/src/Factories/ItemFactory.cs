namespace MELDADEX.Store.PhysicalInventoryWpfDemo.Factories
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using MELDADEX.Store.Core.EntityFramework.Models;
    using MELDADEX.Store.PhysicalInventoryWpfDemo.Base;
    using MELDADEX.Store.PhysicalInventoryWpfDemo.Models;
    using MELDADEX.Store.PhysicalInventoryWpfDemo.Utilities;

    /// <summary>
    /// The cached items of the store, each with its aliases, looked up by code, alias or description.
    /// </summary>
    public class ItemFactory : CacheableFactoryBase<IItemDisplayModel, ItemDisplayModel>, IItemFactory
    {
        /// <summary>
        /// The item type of the items that are not counted (the counts leave it out).
        /// </summary>
        private const int NonInventoryItemType = 7;

        private static IItemFactory instance;

        public static IItemFactory Instance => instance ?? (instance = new ItemFactory());

        protected override string TableName => "Item";

        public IEnumerable<IItemDisplayModel> GetItemsByCriteria(string searchCriteria, bool isContainSearch = true, bool isExactSearch = false)
        {
            return isExactSearch || !isContainSearch ? GetItemsByExactSearch(searchCriteria) : GetItemsByContainSearch(searchCriteria);
        }

        /// <summary>
        /// The items whose code, description or one of whose aliases holds the text, in any case.
        /// </summary>
        public IEnumerable<IItemDisplayModel> GetItemsByContainSearch(string searchCriteria)
        {
            return AllCachedModels.Where(x => Contains(x.Item.ItemLookupCode, searchCriteria) || Contains(x.Item.Description, searchCriteria)
                || x.Item.Aliases.Any(a => Contains(a.Alias, searchCriteria))).OrderBy(x => x.Item.ItemLookupCode).ToList();
        }

        /// <summary>
        /// The items whose code or one of whose aliases is the text, in any case; with getRelatedItem
        /// their aliases are read again from the database.
        /// </summary>
        public IEnumerable<IItemDisplayModel> GetItemsByExactSearch(string searchCriteria, bool getRelatedItem = false)
        {
            var items = AllCachedModels.Where(x => string.Equals(x.Item.ItemLookupCode, searchCriteria, StringComparison.OrdinalIgnoreCase)
                || x.Item.Aliases.Any(a => string.Equals(a.Alias, searchCriteria, StringComparison.OrdinalIgnoreCase))).ToList();
            if (getRelatedItem)
            {
                items.ForEach(x => x.Item.Aliases = MainFactory.Instance.StoreEntityFramework.AliasService.FindBy<ItemModel.AliasModel>("ItemID = @Id", new { x.Item.Id }));
            }
            return items;
        }

        public IEnumerable<IItemDisplayModel> GetAllInventoryItems()
        {
            return AllCachedModels.Where(x => (int)x.Item.ItemType != NonInventoryItemType).OrderBy(x => x.Item.ItemLookupCode).ToList();
        }

        protected override void OnCacheAll()
        {
            var models = OnExecuteCacheQuery().Cast<ItemDisplayModel>().ToList();
            if (models.Any())
            {
                LatestTimeStamp = Math.Max(LatestTimeStamp, models.Max(x => x.DBTimeStamp));
            }
            models.ForEach(x => DataCachedManager.AddModel(x.Item.Id, x));
        }

        /// <summary>
        /// Reads the items changed since LatestTimeStamp (all of them without a time stamp column).
        /// </summary>
        protected override void OnUpdateCached()
        {
            var query = HasDBTimestampColumn ? "SELECT * FROM Item WHERE CAST(DBTimeStamp AS bigint) > @LatestTimeStamp" : "SELECT * FROM Item";
            AddModelsToCache(Read(query, new { LatestTimeStamp = (long)LatestTimeStamp }));
        }

        protected override IEnumerable<IItemDisplayModel> OnExecuteCacheQuery(string query = null)
        {
            return Read(query ?? "SELECT * FROM Item", null);
        }

        /// <summary>
        /// The items of the query, each with its aliases.
        /// </summary>
        private static List<ItemDisplayModel> Read(string query, object anonParams)
        {
            var store = MainFactory.Instance.StoreEntityFramework;
            var items = store.ItemService.QueryBy<ItemModel>(query, anonParams);
            var aliases = store.AliasService.GetMulti("%").ToLookup(a => a.ItemId);
            foreach (var item in items)
            {
                item.Aliases = aliases[item.Id].ToList();
            }
            return items.Select(x => new ItemDisplayModel(x)).ToList();
        }

        private static bool Contains(string value, string text) => value != null && value.IndexOf(text, StringComparison.OrdinalIgnoreCase) >= 0;
    }
}
