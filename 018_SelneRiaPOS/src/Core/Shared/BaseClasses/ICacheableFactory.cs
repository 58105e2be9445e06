namespace SelneRia.POS.Core.Shared.BaseClasses
{
    /// <summary>
    /// This interface describe the necessary members to all factories in the POS.
    /// Each factory must contain a list of objects that is cached
    /// </summary>
    public interface ICacheableFactory : IFactory
    {
        /// <summary>
        /// Held as ulong, the same type as ICacheableModel.DBTimeStamp, so factory and model stamps
        /// compare directly without conversion.
        /// </summary>
        ulong LatestTimeStamp { get; set; }

        /// <summary>
        /// Retrive all list of objects.
        /// this method will check cache list is existing? to get or retrieve from DB
        /// </summary>
        void CacheAll();

        /// <summary>
        /// Retrive all list of objects from DB then Replace cache
        /// </summary>
        void RefreshCache();

        void UpdateCached();
        void ClearCache();

        /// <summary>
        /// Get value to identify that this factory is enable CheckAndRefreshCache or not
        /// </summary>
        bool SynchronizeUsingDBTimeStamp { get; }

        /// <summary>
        /// Read-only like SynchronizeUsingDBTimeStamp; implementations decide the value, and
        /// callers cannot switch it.
        /// </summary>
        bool IsIgnoreSynchronizeCache { get; }

        /// <summary>
        /// to check factory Query is contain DBTimestamp column or not
        /// </summary>
        bool HasDBTimestampColumn { get; set; }

        /// <summary>
        /// Check Factory was already load all data to cache ot not
        /// </summary>
        bool IsLoadedAllCacheData { get; set; }

        void ForceUpdateCached();

        /// <summary>
        /// Check current factory must load data from DB directly or can retrieve from cache
        /// </summary>
        bool IsLazyLoading { get; set; }
    }

    public interface ICacheableFactory<Tinterface> : ICacheableFactory, IFactory<Tinterface>, IReadOnlyFactory<Tinterface> where Tinterface : ICacheableModel
    {
        /// <summary>
        /// The models that the last update of the cache (UpdateCached) read.
        /// </summary>
        System.Collections.Generic.IList<Tinterface> UpdatedCachedModels { get; }
    }
}
