namespace MELDADEX.Store.PhysicalInventoryWpfDemo.Factories
{
    using System.Collections.Generic;
    using System.Linq;
    using MELDADEX.Store.PhysicalInventoryWpfDemo.Base;
    using Models = MELDADEX.Store.PhysicalInventoryWpfDemo.Models;
    using Store = MELDADEX.Store.PhysicalInventoryWpfDemo.Base;
    using System;

    /// <summary>
    /// An implementation of a static factory used for Alias instances.
    /// </summary>
    class AliasFactory : CacheableFactoryBase<Models.IAliasDisplayModel, Models.AliasDisplayModel>, IAliasFactory
    {
        #region Fields

        /// <summary>
        /// The instance singleton of the factory object.
        /// </summary>
        private static IAliasFactory instance = null;

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="AliasFactory"/> class.
        /// </summary>
        public AliasFactory()
        {
            this.SynchronizeUsingDBTimeStamp = false;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the Factory singleton instance
        /// </summary>
        /// <value>Singleton factory instance.</value>
        public static IAliasFactory Instance
        {
            get
            {
                // Created on first access; later calls return the same instance.
                if (instance == null)
                {
                    instance = new AliasFactory();
                }

                return instance;
            }
        }

        /// <summary>
        /// Gets the name of the physical table.
        /// </summary>
        /// <value>The name of the physical table.</value>
        protected override string TableName
        {
            get { return "Alias"; }
        }

        /// <summary>
        /// Gets the aliases by criteria.
        /// </summary>
        /// <param name="searchCriteria">The search criteria.</param>
        /// <returns>
        /// The aliases by related criteria if any, all cached aliases when the criteria is empty.
        /// </returns>
        public IEnumerable<Models.IAliasDisplayModel> GetAliasesByCriteria(string searchCriteria)
        {
            // The result is a lazy query, so it reflects the cache when enumerated, not when
            // called. Null or whitespace criteria return every alias.
            IEnumerable<Models.IAliasDisplayModel> items = AllCachedAliasDisplayModels;
            
            if (!string.IsNullOrWhiteSpace(searchCriteria))
            {
                // The match is a case-insensitive substring, so "ab" matches "xABy".
                items = items.Where(x => x.Alias.Alias.IndexOf(searchCriteria, StringComparison.OrdinalIgnoreCase) >= 0);
            }
          
            return items;
        }

        /// <summary>
        /// Gets the aliases by item ID.
        /// </summary>
        /// <param name="itemID">The item ID.</param>
        /// <returns>
        /// All the aliases by related item ID if any, an empty sequence otherwise.
        /// </returns>
        public IEnumerable<Models.IAliasDisplayModel> GetAliasesByItemID(int itemID)
        {
            // Lazy as well; an item with no aliases gives an empty sequence.
            return AllCachedAliasDisplayModels.Where(a => a.Alias.ItemId == itemID);
        }

        /// <summary>
        /// Gets the alias display model enumerable list from Alias Factory singleton.
        /// </summary>
        /// <value>An <see cref="IEnumerable{IAliasDisplayModel}"/>.</value>
        private IEnumerable<Models.IAliasDisplayModel> AllCachedAliasDisplayModels
        {
            get
            {
                // Distinct relies on the models' own Equals and GetHashCode to drop repeats.
                return this.AllCachedModels.Distinct();
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Called after querying for all the data instances model on the <see cref="Alias"/> table.
        /// </summary>
        protected override void OnCacheAll()
        {
            // OnExecuteCacheQuery ignores its query argument and returns every alias as an
            // AliasDisplayModel, so the cast always succeeds.
            IEnumerable<Models.AliasDisplayModel> models = this.OnExecuteCacheQuery(null).Cast<Models.AliasDisplayModel>();

            // Max throws on an empty sequence, so the timestamp is raised only when aliases exist.
            // Math.Max keeps it from moving backwards.
            if (models != null && models.Any())
            {
                LatestTimeStamp = Math.Max(LatestTimeStamp, models.Max(x => x.DBTimeStamp));
            }

            // Each model is registered with DataCachedManager under its alias Id.
            models.ToList().ForEach(x => MELDADEX.Store.PhysicalInventoryWpfDemo.Utilities.DataCachedManager.AddModel(x.Alias.Id, x));
        }

        /// <summary>
        /// The update cache task will query the Alias table for 
        /// missing timestamp items using the LatestTimeStamp property
        /// and from the items found it will check for new or updated
        /// data base model. The models present in cache are reflected
        /// in the external applications references.
        /// </summary>
        protected override void OnUpdateCached()
        {
            IList<MELDADEX.Store.Core.EntityFramework.Models.ItemModel.AliasModel> items = new List<MELDADEX.Store.Core.EntityFramework.Models.ItemModel.AliasModel>();
            IEnumerable<Models.AliasDisplayModel> models = new List<Models.AliasDisplayModel>();

            // With a timestamp column, only rows whose DBTimeStamp read as int exceeds the last
            // seen value are fetched. For example, latest 1500 fetches only rows above 1500.
            if (this.HasDBTimestampColumn)
            {
                items = Base.MainFactory.Instance.StoreEntityFramework.AliasService
                    .FindBy<MELDADEX.Store.Core.EntityFramework.Models.ItemModel.AliasModel>(
                    "CAST(DBTimeStamp AS int) > @LatestTimeStamp",
                    new { LatestTimeStamp = (int)this.LatestTimeStamp });
            }
            else
            {
                // Without the column, every alias is fetched again using the same "%%" pattern as
                // the full load.
                items = Base.MainFactory.Instance.StoreEntityFramework.AliasService.GetMulti("%%");
            }

            // Each row is wrapped in a new display model before it goes to the base cache.
            models = items.ToList().ConvertAll<Models.AliasDisplayModel>(x => new Models.AliasDisplayModel(x)).ToList();
            this.AddModelsToCache(models);
        }

        /// <summary>
        /// Query the local store table <see cref="Alias"/> to get
        /// all the data instance models referred to the table.
        /// </summary>
        /// <param name="query">The query accepted for execution.</param>
        /// <returns>
        /// All alias display models referred to the table.
        /// </returns>
        protected override IEnumerable<Models.IAliasDisplayModel> OnExecuteCacheQuery(string query = null)
        {
            // The query argument is not used; this always loads the full Alias table.
            return Base.MainFactory.Instance.StoreEntityFramework.AliasService.GetMulti("%%")
                    .ToList().ConvertAll<Models.AliasDisplayModel>(x => new Models.AliasDisplayModel(x)).ToList();
        }

        #endregion
    }

}
