using MELDADEX.Store.PhysicalInventoryWpfDemo.Utilities;
using SelneRia.POS.Core.Shared.BaseClasses;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace MELDADEX.Store.PhysicalInventoryWpfDemo.Base
{
    /// <summary>
    /// A factory whose models are read once into the program's cache (DataCachedManager) and then
    /// kept up to date from the rows changed since LatestTimeStamp. Its models are shown, not saved.
    /// </summary>
    public abstract class CacheableFactoryBase<TInterface, TModel> : ICacheableFactory<TInterface>
        where TInterface : ICacheableModel
        where TModel : TInterface, new()
    {
        public IEnumerable<TModel> AllCachedModels => DataCachedManager.GetCachedModels<TModel>();

        public IList<TInterface> UpdatedCachedModels { get; private set; } = new List<TInterface>();

        public ulong LatestTimeStamp { get; set; }

        public bool SynchronizeUsingDBTimeStamp { get; set; } = true;

        public bool IsIgnoreSynchronizeCache { get; set; }

        public bool HasDBTimestampColumn { get; set; } = true;

        public bool IsLoadedAllCacheData { get; set; }

        public bool IsLazyLoading { get; set; }

        /// <summary>
        /// The table that the models come from.
        /// </summary>
        protected abstract string TableName { get; }

        public void CacheAll() => OnCacheAll();

        public void RefreshCache()
        {
            ClearCache();
            CacheAll();
        }

        public void ClearCache() => DataCachedManager.ClearCached<TModel>();

        public void UpdateCached()
        {
            if (!IsIgnoreSynchronizeCache && SynchronizeUsingDBTimeStamp)
            {
                OnUpdateCached();
            }
        }

        /// <summary>
        /// As UpdateCached, also when the factory does not synchronize by time stamp.
        /// </summary>
        public void ForceUpdateCached()
        {
            if (!IsIgnoreSynchronizeCache)
            {
                OnUpdateCached();
            }
        }

        public IEnumerable<TInterface> GetAll() => AllCachedModels.Cast<TInterface>();

        public TInterface GetByID(object id) => DataCachedManager.GetCachedModel<TModel>(id);

        public TInterface Create() => new TModel();

        public bool Save(TInterface model) => throw new NotSupportedException("The cached models are read only.");

        public bool Save(IEnumerable<TInterface> models) => throw new NotSupportedException("The cached models are read only.");

        public Task<Tuple<bool, string>> SaveAsync(TInterface model) => throw new NotSupportedException("The cached models are read only.");

        public Task<Tuple<bool, string>> SaveAsync(IEnumerable<TInterface> models) => throw new NotSupportedException("The cached models are read only.");

        /// <summary>
        /// Reads all the models into the cache.
        /// </summary>
        protected abstract void OnCacheAll();

        /// <summary>
        /// Reads the models changed since LatestTimeStamp into the cache (AddModelsToCache).
        /// </summary>
        protected abstract void OnUpdateCached();

        /// <summary>
        /// Reads the models of the query from the table.
        /// </summary>
        protected abstract IEnumerable<TInterface> OnExecuteCacheQuery(string query = null);

        /// <summary>
        /// Puts the models that an update read into the cache, each in the place of the model of the
        /// same row, keeps them as UpdatedCachedModels and moves LatestTimeStamp to the newest of them.
        /// </summary>
        protected void AddModelsToCache(IEnumerable<TModel> models)
        {
            var updated = models.ToList();
            updated.ForEach(model => DataCachedManager.AddModel(CacheKey(model), model));
            UpdatedCachedModels = updated.Cast<TInterface>().ToList();
            if (updated.Any())
            {
                LatestTimeStamp = Math.Max(LatestTimeStamp, updated.Max(model => model.DBTimeStamp));
            }
        }

        /// <summary>
        /// The key of a model in the cache: the ID of the row that it shows (the property of the model
        /// whose type has an Id, such as Item or Alias), as the full loads key them.
        /// </summary>
        private static object CacheKey(TModel model)
        {
            var row = typeof(TModel).GetProperties().First(p => p.PropertyType.GetProperty("Id") != null);
            return row.PropertyType.GetProperty("Id").GetValue(row.GetValue(model));
        }
    }
}
