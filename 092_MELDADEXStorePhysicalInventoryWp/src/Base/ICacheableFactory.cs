/*
 * Contracts for factories that cache their models and refresh them, optionally by comparing
 * database timestamps with LatestTimeStamp, and for the models they hold, which carry a
 * DBTimeStamp and a CanCache flag. The generic form ties the cache contract to typed factory
 * contracts and exposes the models an update changed.
 */
using System.Collections.Generic;
using System.ComponentModel;
using SelneRia.POS.Core.Shared.BaseClasses;

namespace MELDADEX.Store.PhysicalInventoryWpfDemo.Base
{
    public interface ICacheableFactory
    {
        ulong LatestTimeStamp { get; set; }

        void CacheAll();

        void RefreshCache();
        
        void UpdateCached();
        
        void ClearCache();

        bool SynchronizeUsingDBTimeStamp { get; }

        bool IsIgnoreSynchronizeCache { get; }

        bool HasDBTimestampColumn { get; set; }
        
        bool IsLoadedAllCacheData { get; set; }

        void ForceUpdateCached();
    }

    public interface ICacheableFactory<Tinterface> : ICacheableFactory, IFactory<Tinterface>, IReadOnlyFactory<Tinterface> where Tinterface : ICacheableModel
    {
        IList<Tinterface> UpdatedCachedModels { get; }
    }

    public interface ICacheableModel : IModel, INotifyPropertyChanged
    {
        ulong DBTimeStamp { get; set; }

        bool CanCache { get; }
    }
}
