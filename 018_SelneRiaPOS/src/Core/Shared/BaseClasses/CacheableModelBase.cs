using System.ComponentModel.DataAnnotations.Schema;

namespace SelneRia.POS.Core.Shared.BaseClasses
{
    /// <summary>
    /// Arbitary model that can be cached
    /// </summary>
    public abstract class CacheableModelBase : BaseModel, ICacheableModel
    {
        /// <summary>
        /// Db timestamp for concurrency.
        /// </summary>
        public ulong DBTimeStamp { get; set; }

        /// <summary>
        /// Tells if an arbitary can be cached
        /// </summary>
        public virtual bool CanCache
        {
            // Always true here. Subclasses override it to keep themselves out of the cache.
            get
            {
                return true;
            }
        }
    }
}
