/*
 * Stores models in a dictionary per type, keyed by the caller's object key.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace MELDADEX.Store.PhysicalInventoryWpfDemo.Utilities
{
    public class DataCachingVault
    {
        /// <summary>
        /// Outer key is the generic T at the call site, so a model added under one T is not found
        /// through another T.
        /// </summary>
        Dictionary<Type, Dictionary<object, object>> vault = new Dictionary<Type, Dictionary<object, object>>();
        public T GetModel<T>(object key)
        {
            if (vault.ContainsKey(typeof(T)))
            {
                var models = vault[typeof(T)];
                if (models.ContainsKey(key))
                {
                    return (T)models[key];
                }
            }
            return default(T);
        }

        public void RemoveModel<T>(object key)
        {
            if (vault.ContainsKey(typeof(T)))
            {
                var models = vault[typeof(T)];
                if (models.ContainsKey(key))
                {
                    models.Remove(key);
                }
            }
        }

        public IEnumerable<T> GetModels<T>()
        {
            if (vault.ContainsKey(typeof(T)))
            {
                // OfType filters out stored values that are not T.
                return vault[typeof(T)].Values.OfType<T>();
            }
            // An unseen type gives an empty list rather than null.
            return new List<T>();
        }
        public void ClearModels<T>()
        {
            if (vault.ContainsKey(typeof(T)))
            {
                // Drops the whole inner dictionary for that type.
                vault.Remove(typeof(T));
            }
        }
        public void AddModel<T>(object key, T model)
        {
            if (!vault.ContainsKey(typeof(T)))
            {
                vault.Add(typeof(T), new Dictionary<object, object>());
            }
            // The indexer overwrites any model already stored under the same key.
            vault[typeof(T)][key] = model;
        }
    }
}
