/*
 * Keeps models in memory, grouped by model type and then by key, with one registered factory per
 * model type that fills and refreshes them. InitializeCacheDataAsync runs CacheAll for the eager
 * factories on a thread-pool task. Meanwhile a 500 ms DispatcherTimer keeps the busy indicator up
 * until every eager factory is marked loaded, then resumes the license check and disposes itself.
 * Lazy factories load later through InitializeCacheLazyDataAsync on a BackgroundWorker. Reads of a
 * registered type call the factory's UpdateCached at most about once per second, tracked in
 * lastUpdateTime.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Service.Logging;
using System.Windows.Threading;
using System.Threading.Tasks;
using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Core.Shared.Contracts.ViewModels;
using System.ComponentModel;
using SelneRia.POS.Core.Shared.Services;

namespace SelneRia.POS.Core.Shared.Utilities
{
    public static class DataCachedManager
    {
        /// <summary>
        /// Minimum gap between two UpdateCached calls for one model type.
        /// </summary>
        static readonly TimeSpan WaitingUpdateTime = TimeSpan.FromSeconds(1);

        static DataCachingVault vault = new DataCachingVault();
        /// <summary>
        /// One factory per model type, filled by RegisterFactory.
        /// </summary>
        static Dictionary<Type, ICacheableFactory> factories = new Dictionary<Type, ICacheableFactory>();
        /// <summary>
        /// Holds the time of the last CacheAll or UpdateCached per type; DateTime.MinValue after
        /// registration makes the first read refresh at once.
        /// </summary>
        static Dictionary<Type, DateTime> lastUpdateTime = new Dictionary<Type, DateTime>();
        static DispatcherTimer _dispatcherTimer;
        static BackgroundWorker _lazyLoading_backgroundWorker;

        public static ITransaction Transaction
        {
            // Resolved from ServiceProvider on every access, not stored.
            get { return (ITransaction)ServiceProvider.Instance.GetService(typeof(ITransaction)); }
        }

        public static ITransactionViewModel TransactionVM
        {
            get { return (ITransactionViewModel)ServiceProvider.Instance.GetService(typeof(ITransactionViewModel)); }
        }

        /// <summary>
        /// Skips the factory when one of the same runtime class is already registered under any
        /// type; registering the same T again with a different factory class makes Dictionary.Add
        /// throw.
        /// </summary>
        public static void RegisterFactory<T>(ICacheableFactory factory) where T : ICacheableModel
        {
            if (!factories.Any(x => x.Value.GetType() == factory.GetType()))
            {
                factories.Add(typeof(T), factory);
                lastUpdateTime[typeof(T)] = DateTime.MinValue;
            }
        }

        /// <summary>
        /// Sets IsBusy before the task starts so the indicator shows before the timer's first tick
        /// 500 ms later.
        /// </summary>
        public static void InitializeCacheDataAsync()
        {
            //Set up Busy Indicator to show things are loading
            if (TransactionVM != null)
                TransactionVM.IsBusy = true;

            Task.Run(() =>
            {
                // Holds the type being loaded so the outer catch can log where loading stopped.
                string loopValue = "main";
                try
                {
                    // Suspend License Check
                    Transaction.IsSuspendLicenseCheck = true;

                    // Works on a copy so registrations made during loading don't alter the
                    // collection being indexed.
                    var factories_clone = factories.ToDictionary(x => x.Key, x => x.Value);
                    for (int i = 0; i < factories_clone.Count; i++)
                    {
                        var kvp = factories_clone.ElementAt(i);

                        loopValue = kvp.Key.ToString();

                        // Skips factories already loaded, for example by InitializeCacheData, and
                        // lazy ones, which the background worker handles.
                        if (kvp.Value.IsLoadedAllCacheData == false && kvp.Value.IsLazyLoading == false)
                        {
                            try
                            {
                                kvp.Value.CacheAll();

                                lastUpdateTime[kvp.Key] = DateTime.Now;

                                // If CacheAll fails, the error is logged and the factory is still
                                // marked loaded, so the timer does not wait on it forever.
                                kvp.Value.IsLoadedAllCacheData = true;
                            }
                            catch (Exception ex)
                            {
                                Logger.WriteDebug("POS Cache Load", string.Format("ERROR caching {0} | Exception: {1}", kvp.Key, ex));
                                kvp.Value.IsLoadedAllCacheData = true;
                            }
                        }
                    }

                    // The check covers lazy factories too, so with any lazy factory registered it
                    // is false and the timer tick lifts the suspension instead.
                    if (factories.Values.All(x => x.IsLoadedAllCacheData == true && x.IsLazyLoading == false))
                        Transaction.IsSuspendLicenseCheck = false;

                }
                catch (Exception ex)
                {
                    //Reset Busy Indicator
                    if (TransactionVM != null)
                        TransactionVM.ResetBusy();

                    // Lifts the suspension before rethrowing so a failed load doesn't leave
                    // license checks off.
                    Transaction.IsSuspendLicenseCheck = false;

                    Logger.WriteDebug("POS Cache Load", string.Format("ERROR caching at {0} Exception: {1}", loopValue, ex));

                    throw ex;
                }
            });

            // A DispatcherTimer ticks on the Dispatcher of the thread that creates it, so this
            // method is meant to be called from the UI thread.
            _dispatcherTimer = new DispatcherTimer();
            _dispatcherTimer.Interval = new TimeSpan(0, 0, 0, 0, 500);
            _dispatcherTimer.Tick += DispatcherTimer_Tick;
            _dispatcherTimer.IsEnabled = true;
            _dispatcherTimer.Start();
        }

        /// <summary>
        /// Stops the timer, unhooks the handler and drops the reference, so the next
        /// InitializeCacheDataAsync builds a fresh timer.
        /// </summary>
        private static void DispatcherTimer_Dispose()
        {
            _dispatcherTimer.IsEnabled = false;

            _dispatcherTimer.Stop();

            _dispatcherTimer.Tick -= DispatcherTimer_Tick;

            _dispatcherTimer = null;
        }

        public static void InitializeCacheLazyDataAsync()
        {
            // Each call replaces the stored worker; DoWork runs on a thread-pool thread.
            _lazyLoading_backgroundWorker = new BackgroundWorker();
            _lazyLoading_backgroundWorker.DoWork += LazyLoading_backgroundWorker_DoWork;
            _lazyLoading_backgroundWorker.RunWorkerAsync();
        }

        private static void LazyLoading_backgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            // Snapshot of lazy factories not yet loaded, so factories loaded earlier are skipped.
            var lazyFactories_clone = factories.Where(x => x.Value.IsLoadedAllCacheData == false && x.Value.IsLazyLoading == true).ToList();
            for (int i = 0; i < lazyFactories_clone.Count; i++)
            {
                var kvp = lazyFactories_clone[i];

                try
                {
                    kvp.Value.CacheAll();

                    lastUpdateTime[kvp.Key] = DateTime.Now;

                    kvp.Value.IsLoadedAllCacheData = true;
                }
                catch (Exception ex)
                {
                    Logger.WriteDebug("POS LazyCache Load", string.Format("ERROR caching {0} | Exception: {1}", kvp.Key, ex));
                }
                finally
                {
                    // Marks the factory loaded even after a logged failure, so later runs skip it
                    // rather than retry.
                    kvp.Value.IsLoadedAllCacheData = true;
                }
            }

            // The worker is unhooked and released only when every registered factory is both
            // loaded and lazy; otherwise the reference is kept.
            if (factories.All(x => x.Value.IsLoadedAllCacheData == true && x.Value.IsLazyLoading == true))
            {
                _lazyLoading_backgroundWorker.DoWork -= LazyLoading_backgroundWorker_DoWork;
                _lazyLoading_backgroundWorker = null;
            }
        }

        /// <summary>
        /// Polls every 500 ms. With two eager factories and one still loading, it shows the busy
        /// message; once both are loaded, it resets the indicator, resumes the license check and
        /// disposes the timer.
        /// </summary>
        static void DispatcherTimer_Tick(object sender, EventArgs e)
        {
            //Check Data is Loaded
            try
            {
                if (factories.Any(x => x.Value.IsLoadedAllCacheData == false && x.Value.IsLazyLoading == false))
                {
                    //Set up Busy Indicator to show things are loading
                    if (TransactionVM != null)
                    {
                        TransactionVM.IsBusy = true;
                        TransactionVM.BusyMessage = "Please wait, data is loading...";
                    }
                }
                else
                {
                    //Reset Busy Indicator
                    if (TransactionVM != null)
                        TransactionVM.ResetBusy();

                    //Resume License Check
                    Transaction.IsSuspendLicenseCheck = false;

                    DispatcherTimer_Dispose();
                }
            }
            catch (Exception ex)
            {
                //Reset Busy Indicator
                if (TransactionVM != null)
                    TransactionVM.ResetBusy();

                Transaction.IsSuspendLicenseCheck = false;

                //Dispose Timer
                DispatcherTimer_Dispose();

                //Log
                Logger.WriteDebug("POS Cache Load", string.Format("ERROR loadingFactoryList | Exception {0}", ex));

                //Throw
                throw ex;
            }
        }

        /// <summary>
        /// An object of class CustomerFactory gives "Customer", and null gives an empty string;
        /// Replace removes every occurrence of "Factory" in the name.
        /// </summary>
        private static string GetTableNameFromFactory(object factory)
        {
            if (factory != null)
                return factory.GetType().Name.Replace("Factory", string.Empty);
            else
                return string.Empty;
        }

        /// <summary>
        /// Loads every factory, eager and lazy, on the calling thread; without a try, the first
        /// exception from CacheAll propagates and the factories after it stay unloaded.
        /// </summary>
        public static void InitializeCacheData()
        {
            var factories_clone = factories.ToList();
            for (int i = 0; i < factories_clone.Count; i++)
            {
                var kvp = factories_clone[i];

                kvp.Value.CacheAll();

                lastUpdateTime[kvp.Key] = DateTime.Now;

                kvp.Value.IsLoadedAllCacheData = true;
            }
        }

        public static void AddModel<T>(object key, T model)
        {
            // Only models whose CanCache is true are stored.
            if ((model as ICacheableModel).CanCache == true) { vault.AddModel<T>(key, model); }
        }
        public static void RemoveModel<T>(object key)
        {
            // Does nothing when the type or key is absent.
            vault.RemoveModel<T>(key);
        }

        public static T GetCachedModel<T>(object key)
        {
            // The refresh runs before the lookup, so the value reflects UpdateCached whenever the
            // last refresh is over a second old.
            RefreshCacheByTimestamp(typeof(T));
            return vault.GetModel<T>(key);
        }

        public static void ClearCached<T>()
        {
            vault.ClearModels<T>();
        }

        /// <summary>
        /// Works only for a T that implements ICacheableModel, otherwise returns an empty list; for
        /// reference types, keys with no entry are dropped, and results arrive in completion order,
        /// not key order.
        /// </summary>
        public static IEnumerable<T> GetCachedModels<T>(IEnumerable<object> keys)
        {
            Type modelType = typeof(T);

            List<T> results = new List<T>();
            if (modelType.GetInterfaces().Contains(typeof(ICacheableModel)))
            {
                // Refreshes once up front; the per-key GetCachedModel calls then usually return
                // early because the timestamp is within the one-second window.
                RefreshCacheByTimestamp(typeof(T));

                Parallel.ForEach(keys, (key) =>
                {
                    T tmpValue = GetCachedModel<T>(key);
                    if (tmpValue != null)
                    {
                        // List<T> is not thread-safe, so adds from the parallel iterations are
                        // serialized on the list itself.
                        lock (results)
                            results.Add(tmpValue);
                    }
                });
            }
            return results;
        }

        public static IEnumerable<T> GetCachedModels<T>()
        {
            RefreshCacheByTimestamp(typeof(T));
            return vault.GetModels<T>();
        }

        public static ICacheableFactory GetFactory(Type type)
        {
            // Returns null when the type has no registered factory, since the default pair's Value
            // is null.
            return factories.FirstOrDefault(x => x.Key == type).Value;
        }

        /// <summary>
        /// With a last update at 10:00:00.500, a read at 10:00:01.200 returns early, because 01.500
        /// is later than 01.200, while a read at 01.600 refreshes. The time is stamped before
        /// UpdateCached runs, so a throwing refresh still waits a second before the next try.
        /// </summary>
        private static void RefreshCacheByTimestamp(Type modelType)
        {
            if (!factories.ContainsKey(modelType))
                return;

            if (lastUpdateTime[modelType] + WaitingUpdateTime > DateTime.Now)
                return;

            var factory = factories[modelType];
            lastUpdateTime[modelType] = DateTime.Now;

            factory.UpdateCached();
        }
    }


    public class DataCachingVault
    {
        /// <summary>
        /// Outer key is exactly typeof(T) as used in AddModel, not its base types; inner
        /// dictionaries map keys to models stored as object.
        /// </summary>
        Dictionary<Type, Dictionary<object, object>> vault = new Dictionary<Type, Dictionary<object, object>>();

        public T GetModel<T>(object key)
        {
            if (vault.ContainsKey(typeof(T)))
            {
                Dictionary<object, object> values = vault[typeof(T)];
                if (values.ContainsKey(key))
                    return (T)values[key];
            }
            return default(T);
        }

        public void RemoveModel<T>(object key)
        {
            if (vault.ContainsKey(typeof(T)))
            {
                Dictionary<object, object> values = vault[typeof(T)];
                if (values.ContainsKey(key))
                    values.Remove(key);
            }
        }

        public IEnumerable<T> GetModels<T>()
        {
            if (vault.ContainsKey(typeof(T)))
                return vault[typeof(T)].Values.OfType<T>();
            else
                return new List<T>();
        }

        public void ClearModels<T>()
        {
            // Removes the whole inner dictionary; the next AddModel for T creates a new one.
            if (vault.ContainsKey(typeof(T)))
                vault.Remove(typeof(T));
        }

        public void AddModel<T>(object key, T model)
        {
            if (!vault.ContainsKey(typeof(T)))
                vault.Add(typeof(T), new Dictionary<object, object>());

            // The indexer overwrites an existing key instead of throwing.
            vault[typeof(T)][key] = model;
        }
    }
}
