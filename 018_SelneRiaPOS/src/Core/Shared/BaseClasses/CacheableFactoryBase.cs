using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Core.Shared.Utilities;

namespace SelneRia.POS.Core.Shared.BaseClasses
{
    /// <summary>
    /// The abstract base mapper.
    /// </summary>
    /// <typeparam name="Tinterface">
    /// The type to map
    /// </typeparam>
    /// <typeparam name="Tmodel">
    /// The type of the table row.
    /// </typeparam>
    public abstract class CacheableFactoryBase<Tinterface, Tmodel> : FactoryBase<Tinterface, Tmodel>, ICacheableFactory<Tinterface>
        where Tinterface : ICacheableModel
        where Tmodel : Tinterface, new()
    {
        #region Field(s)

        /// <summary>
        /// When true, both UpdateCached and ForceUpdateCached return without querying. CacheAll and
        /// RefreshCache still run.
        /// </summary>
        private bool isIgnoreSynchronizeCache;

        #endregion

        #region Constructor(s)

        /// <summary>
        /// Initializes a new instance of the <see cref="CacheableFactoryBase{TInterface,TModel}"/> class.
        /// </summary>
        protected CacheableFactoryBase()
            : this(true)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CacheableFactoryBase{TInterface,TModel}" /> class.
        /// </summary>
        /// <param name="synchronizeUsingDBTimeStamp">
        /// The synchronize Using DBTimeStamp.
        /// </param>
        protected CacheableFactoryBase(bool synchronizeUsingDBTimeStamp)
        {
            // The parameterless constructor passes true, so incremental updates are on unless a
            // subclass opts out.
            this.synchronizeUsingDBTimeStamp = synchronizeUsingDBTimeStamp;
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Reads the models from DataCachedManager by model type rather than from an instance
        /// field, so ClearCache and RefreshCache change what this returns.
        /// </summary>
        public IEnumerable<Tmodel> AllCachedModels
        {
            get
            {
                return DataCachedManager.GetCachedModels<Tmodel>();
            }
        }

        /// <summary>
        /// Gets or sets the latest time stamp.
        /// </summary>
        public ulong LatestTimeStamp { get; set; }

        #region Fields

        private bool synchronizeUsingDBTimeStamp = true;

        #endregion

        /// <summary>
        /// Gets or sets a value indicating whether synchronize Using DBTimeStamp.
        /// </summary>
        public bool SynchronizeUsingDBTimeStamp
        {
            get
            {
                return this.synchronizeUsingDBTimeStamp;
            }

            set
            {
                this.synchronizeUsingDBTimeStamp = value;
            }
        }

        /// <summary>
        /// Blocks the forced update path as well as the normal one.
        /// </summary>
        public bool IsIgnoreSynchronizeCache
        {
            get { return this.isIgnoreSynchronizeCache; }
            set { this.isIgnoreSynchronizeCache = value; }
        }

        #region Fields

        /// <summary>
        /// When false, every incremental update reloads the whole table instead of only the changed
        /// rows.
        /// </summary>
        private bool _hasDbTimestampColumn = true;

        #endregion

        /// <summary>
        /// Gets or sets a value indicating whether has DBTimestamp column.
        /// </summary>
        public bool HasDBTimestampColumn
        {
            get
            {
                return this._hasDbTimestampColumn;
            }

            set
            {
                this._hasDbTimestampColumn = value;
            }
        }

        public bool IsLoadedAllCacheData
        {
            get;
            set;
        }

        public bool IsLazyLoading { get; set; }

        /// <summary>
        /// The models that the last update of the cache read.
        /// </summary>
        public IList<Tinterface> UpdatedCachedModels { get; private set; } = new List<Tinterface>();

        #endregion

        #region Public Methods and Operators

        /// <summary>
        /// The cache all.
        /// </summary>
        public void CacheAll()
        {
            this.OnCacheAll();
        }

        /// <summary>
        /// The refresh cache.
        /// </summary>
        public void RefreshCache()
        {
            // Clears first so rows deleted in the database do not survive the reload.
            // LatestTimeStamp is not reset here; Math.Max keeps it at the highest value seen.
            DataCachedManager.ClearCached<Tmodel>();
            this.CacheAll();
        }

        /// <summary>
        /// The clear cache.
        /// </summary>
        public void ClearCache()
        {
            DataCachedManager.ClearCached<Tmodel>();
        }

        /// <summary>
        /// The update cached.
        /// </summary>
        public void UpdateCached()
        {
            // Both conditions must hold: ignore is off and timestamp synchronization is on.
            if (!this.IsIgnoreSynchronizeCache)
            {
                if (this.SynchronizeUsingDBTimeStamp)
                {
                    this.OnUpdateCached();
                }
            }
        }

        /// <summary>
        /// Same as UpdateCached but skips the SynchronizeUsingDBTimeStamp check; only
        /// IsIgnoreSynchronizeCache can stop it.
        /// </summary>
        public void ForceUpdateCached()
        {
            if (!this.IsIgnoreSynchronizeCache)
            {
                this.OnUpdateCached();
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// The on cache all.
        /// </summary>
        protected virtual void OnCacheAll()
        {
            // The full load goes through OnExecuteCacheQuery, which also advances LatestTimeStamp.
            this.OnExecuteCacheQuery(this.GetAllModelQuery);
        }

        /// <summary>
        /// The on update cached.
        /// </summary>
        protected virtual void OnUpdateCached()
        {
            if (this.HasDBTimestampColumn)
            {
                // The stamp is written as 16 hex digits so it compares as an 8-byte binary
                // literal. For example, 255 becomes 0x00000000000000ff. Only rows with a newer
                // stamp are fetched.
                this.UpdatedCachedModels = this.OnExecuteQuery(string.Format("SELECT * FROM {0} WHERE DBTimeStamp > 0x{1:x16}", this.TableName, this.LatestTimeStamp))?.ToList() ?? new List<Tinterface>();
            }
            else
            {
                // Without a timestamp column there is no way to tell which rows changed, so all
                // rows are read.
                this.UpdatedCachedModels = this.OnExecuteQuery(string.Format("SELECT * FROM {0}", this.TableName))?.ToList() ?? new List<Tinterface>();
            }
        }

        /// <summary>
        /// The on execute query.
        /// </summary>
        /// <param name="sqlCommand">
        /// The SQL command.
        /// </param>
        /// <returns>
        /// The loaded models.
        /// </returns>
        protected override IEnumerable<Tinterface> OnExecuteQuery(SqlCommand sqlCommand)
        {
            IEnumerable<Tinterface> dataList = base.OnExecuteQuery(sqlCommand);
            if (dataList != null && dataList.Any())
            {
                // The stamp only moves forward. With a current 100 and rows stamped 90 and 120, it
                // becomes 120. A null or empty result leaves it unchanged.
                this.LatestTimeStamp = Math.Max(this.LatestTimeStamp, dataList.Max(o => o.DBTimeStamp));
            }

            return dataList;
        }

        /// <summary>
        /// The on execute cache query.
        /// </summary>
        /// <param name="query">
        /// The query.
        /// </param>
        /// <returns>
        /// The System.Collections.Generic.IEnumerable`1[T -&gt; Tinterface].
        /// </returns>
        protected override IEnumerable<Tinterface> OnExecuteCacheQuery(string query)
        {
            IEnumerable<Tinterface> dataList = base.OnExecuteCacheQuery(query);
            if (dataList != null && dataList.Any())
            {
                // Same forward-only rule as the command path, applied to cache queries.
                this.LatestTimeStamp = Math.Max(this.LatestTimeStamp, dataList.Max(o => o.DBTimeStamp));
            }

            return dataList;
        }

        protected override Tinterface OnGetByID(object id)
        {
            // By-ID lookups are served from the cache, not the database. The cast holds because
            // Tmodel is constrained to Tinterface.
            return (Tinterface)DataCachedManager.GetCachedModel<Tmodel>(id);
        }

        public Tinterface OnGetByID_NonCache(object id)
        {
            // Bypasses the cache and uses the base lookup, so it sees the database even when the
            // cache is stale.
            return base.OnGetByID(id);
        }

        protected override IEnumerable<Tinterface> OnGetAll()
        {
            // Returns only what is already cached; this does not load anything itself.
            return AllCachedModels.OfType<Tinterface>();
        }
        #endregion
    }
}
