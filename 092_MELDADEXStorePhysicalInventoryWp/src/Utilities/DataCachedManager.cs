/*
 * Static cache front end. A factory is registered for each model type, and
 * InitializeCacheDataAsync runs each unloaded factory's CacheAll on a background task. Meanwhile a
 * 500 ms dispatcher timer keeps the main view model busy until every factory is loaded or the load
 * fails. Reads go through RefreshCacheByTimestamp, which calls the type's UpdateCached at most
 * once per second before returning models from the shared vault. Factories must be registered
 * before initialization. The timer is created on the calling thread's dispatcher.
 */
using SelneRia.POS.Core.Shared.Service.Logging;
using SelneRia.POS.Core.Shared.Services;
using MELDADEX.Store.PhysicalInventoryWpfDemo.Base;
using SelneRia.POS.Core.Shared.BaseClasses;
using MELDADEX.Store.PhysicalInventoryWpfDemo.ViewModels;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Threading;

namespace MELDADEX.Store.PhysicalInventoryWpfDemo.Utilities
{
    public static class DataCachedManager
    {
        /// <summary>
        /// Minimum gap between two UpdateCached calls for the same model type.
        /// </summary>
        private static readonly TimeSpan WaitingUpdateTime = TimeSpan.FromSeconds(1);
        private static DataCachingVault vault = new DataCachingVault();
        private static Dictionary<Type, ICacheableFactory> factories = new Dictionary<Type, ICacheableFactory>();
        private static Dictionary<Type, DateTime> lastUpdateTime = new Dictionary<Type, DateTime>();
        private static DispatcherTimer dispatcherTimer;
        /// <summary>
        /// Volatile because the background load task writes it and the UI-thread timer reads it.
        /// </summary>
        private static volatile bool loadFaulted;

        public static IMainViewModel MainViewModel
        {
            get
            {
                return (IMainViewModel)ServiceProvider.Instance.GetService(typeof(IMainViewModel));
            }
        }

        public static void RegisterFactory<T>(ICacheableFactory factory) where T : ICacheableModel
        {
            // Duplicates are detected by the factory's runtime class, not by T. A second factory
            // of the same class is ignored, even for a different T.
            var existingFactory = factories.Any(x => x.Value.GetType() == factory.GetType());
            if (!existingFactory)
            {
                factories.Add(typeof(T), factory);
                // MinValue makes the first read of this type refresh immediately.
                lastUpdateTime[typeof(T)] = DateTime.MinValue;
            }
        }

        public static void InitializeCacheDataAsync()
        {
            if (MainViewModel != null)
            {
                MainViewModel.IsBusy = true;
            }
            loadFaulted = false;
            Task.Run(() =>
            {
                try
                {
                    // The first exception stops the loop. Factories after it stay unloaded, and
                    // loadFaulted ends the busy state.
                    foreach (var factory in factories.Where(x => x.Value.IsLoadedAllCacheData == false))
                    {
                        factory.Value.CacheAll();
                        lastUpdateTime[factory.Key] = DateTime.Now;
                        factory.Value.IsLoadedAllCacheData = true;
                    }
                }
                catch (Exception ex)
                {
                    Logger.WriteException(ex);
                    loadFaulted = true;
                }
            });
            // A new timer is created on each call. It polls load progress every 500 ms.
            dispatcherTimer = new DispatcherTimer();
            dispatcherTimer.Interval = new TimeSpan(0, 0, 0, 0, 500);
            dispatcherTimer.Tick += DispatcherTimer_Tick;
            dispatcherTimer.IsEnabled = true;
            dispatcherTimer.Start();
        }

        public static void AddModel<T>(object key, T model)
        {
            // The model must implement ICacheableModel; otherwise the cast yields null and reading
            // CanCache throws.
            var cachableModel = model as ICacheableModel;
            if (cachableModel.CanCache)
            {
                vault.AddModel(key, model);
            }
        }

        public static void RemoveModel<T>(object key)
        {
            vault.RemoveModel<T>(key);
        }

        public static T GetCachedModel<T>(object key)
        {
            // May trigger UpdateCached before the lookup, so a read can do factory work.
            RefreshCacheByTimestamp(typeof(T));
            return vault.GetModel<T>(key);
        }

        public static IEnumerable<T> GetCachedModels<T>()
        {
            RefreshCacheByTimestamp(typeof(T));
            return vault.GetModels<T>();
        }

        public static void ClearCached<T>()
        {
            vault.ClearModels<T>();
        }

        private static void RefreshCacheByTimestamp(Type modelType)
        {
            if (!factories.ContainsKey(modelType))
                return;
            // Example: after a refresh at 10:00:00.0, a read at 10:00:00.6 returns at once, while
            // a read at 10:00:01.2 refreshes.
            if (lastUpdateTime[modelType] + WaitingUpdateTime > DateTime.Now)
                return;

            var factory = factories[modelType];
            // The time is recorded before UpdateCached, so a throwing update is not retried until
            // a second has passed.
            lastUpdateTime[modelType] = DateTime.Now;
            factory.UpdateCached();
        }
        private static void DispatcherTimer_Dispose()
        {
            dispatcherTimer.IsEnabled = false;
            dispatcherTimer.Stop();
            dispatcherTimer.Tick -= DispatcherTimer_Tick;
            dispatcherTimer = null;
        }
        private static void DispatcherTimer_Tick(object sender, EventArgs e)
        {
            try
            {
                // All returns true for an empty set, so with no factories the first tick clears
                // the busy state. MainViewModel is read without a null check here; any exception
                // lands in the catch, which also stops the timer.
                if (loadFaulted || factories.All(x => x.Value.IsLoadedAllCacheData))
                {
                    MainViewModel.IsBusy = false;
                    DispatcherTimer_Dispose();
                }
                else
                {
                    // Busy state and message are reapplied on every tick until loading ends.
                    if (MainViewModel != null) MainViewModel.IsBusy = true;
                    if (MainViewModel != null) MainViewModel.BusyMessage = UXResources.APP_MSG_LOAD_DATA;
                }
            }
            catch (Exception ex)
            {
                DispatcherTimer_Dispose();
                Logger.WriteException(ex);
            }
        }

    }
}
