using System;
using System.Collections.Generic;

namespace MELDADEX.APP.Common
{
    /// <summary>
    /// A simple LRU non-threadsafe Cache. 
    /// </summary>
    public class MiniCache : IMiniCache, IMiniPool
    {
        private const int DEFAULT_SIZE = 10;					// default size if both size and keepAlive aren't specified
        /// <summary>
        /// Add, Get, Pick, Remove, Shrink and Flush all lock on this object; Purge does not lock
        /// and is only called from inside Add and Shrink, which already hold it.
        /// </summary>
        protected object lockobj = new object();				// used for lock when caching is multithreaded

        private Dictionary<string, CacheItem> _ht;				// internal data store
        private int _size;										// the max number of items to store
        private TimeSpan? _keepalive;							// how long to leave items in the cache before pruning away
        private DateTime _lastpurge;							// last time we purged those timed-out entries

        /// <summary>
        /// Negative size becomes 0, which means no limit on the item count. Keepalive is in
        /// minutes, and zero or less turns expiry off. With both off nothing would ever be pruned,
        /// so the size falls back to DEFAULT_SIZE. For example, (0, 0) gives a 10-item limit with
        /// no expiry, (0, 5) gives no count limit with 5-minute expiry, and (-3, 0) gives 10 items.
        /// </summary>
        internal MiniCache(int size, int keepalive)
        {
            _size = (size < 0) ? 0 : size;

            if (keepalive <= 0)
            {
                _keepalive = null;

                if (_size == 0)
                {
                    // have to do some kind of pruning, so make sure there is a limit
                    _size = DEFAULT_SIZE;
                }
            }
            else
            {
                // TimeSpan(hours, minutes, seconds), so a keepalive of 5 means five minutes.
                _keepalive = new TimeSpan(0, keepalive, 0);
            }

            // This only presizes the dictionary; an unlimited cache (size 0) starts at
            // DEFAULT_SIZE capacity.
            _ht = new Dictionary<string, CacheItem>((_size == 0) ? DEFAULT_SIZE : _size);
            _lastpurge = DateTime.Now;
        }

        /// <summary>
        /// Returns the number of items in the cache
        /// </summary>
        public int Count
        {
            get
            {
                return _ht.Count;
            }
        }

        /// <summary>
        /// Returns the max number of items to store in the cache. 
        /// </summary>
        public int Size
        {
            get
            {
                return _size;
            }
        }

        /// <summary>
        /// Returns the keepalive time, or NULL if disabled.
        /// </summary>
        public TimeSpan? KeepAlive
        {
            get
            {
                return _keepalive;
            }
        }

        /// <summary>
        /// Returns true if the given key is in the cache, else false
        /// </summary>
        /// <param name="key">Key to test</param>
        public bool Contains(string key)
        {
            ValidateKey(key);
            return _ht.ContainsKey(key);
        }

        /// <summary>
        /// Adds an item AND performs a purge afterwards
        /// </summary>
        /// <param name="key">Key to store item under</param>
        /// <param name="value">Object to store</param>
        public void Add(string key, object value)
        {
            Add(key, value, true);
        }

        /// <summary>
        /// Adds an item with the option to skip the purging
        /// </summary>
        /// <param name="key">Key to store item under</param>
        /// <param name="value">Object to store</param>
        /// <param name="purge">True to purge after adding</param>
        public void Add(string key, object value, bool purge)
        {
            ValidateKey(key);

            lock (lockobj)
            {
                CacheItem ci;

                // ci stays null when the key is absent.
                _ht.TryGetValue(key, out ci);

                // if the item is already in the cache just replace the values
                if (ci != null)
                {
                    // Replacing an existing key leaves Count unchanged, so no purge is needed;
                    // Replace also refreshes the access time.
                    ci.Replace(value);
                }
                else
                {
                    // prune old ones from the cache
                    if (purge)
                        Purge(1);

                    // add it to the cache
                    _ht[key] = new CacheItem(key, value);
                }
            }
        }

        /// <summary>
        /// Shrinks the cache by removing old items.  If keepalive is enabled it first removes those 
        /// items.  If the cache is full and needs to store more items it also sorts by LRU and removes 
        /// the oldest items so the cache fits in max size.
        /// </summary>
        private void Purge(int size)
        {
            // size is the number of free slots to make room for, not a target count; zero or less
            // does nothing.
            if (size <= 0)
                return;

            // if configured for deadline, discard items that are too old
            if (_keepalive != null)
            {
                // With no count limit, the expiry scan runs at most once per keepalive interval
                // since the last purge. With a limit, it runs only when the incoming items would
                // overflow. For example, with Size 10, 9 items and size 1, the total is 10, which
                // is not over 10, so no scan runs.
                if ((_size == 0 && _lastpurge.Add((TimeSpan)_keepalive) < DateTime.Now)
                     || (_size != 0 && (_ht.Count + size) > _size))
                {
                    // Items are collected first and removed afterwards, because removing from the
                    // dictionary while enumerating its Values throws InvalidOperationException.
                    List<CacheItem> remove = new List<CacheItem>();

                    // loop through all items in the cache
                    foreach (CacheItem ci in _ht.Values)
                    {
                        if (ci.LastAccessedTime.Add((TimeSpan)_keepalive) < DateTime.Now)
                        {
                            // mark item for deletion
                            remove.Add(ci);
                        }
                    }

                    // loop through all items marked for deletion and remove them
                    foreach (CacheItem ci in remove)
                    {
                        _ht.Remove(ci.Key);
                    }

                    // Restarts the interval that gates the next expiry scan in unlimited mode.
                    _lastpurge = DateTime.Now;
                }
            }

            // clean cache if full
            if (_size != 0 && (_ht.Count + size) > _size)
            {
                // Making room for Size or more items at once needs every slot, so everything goes.
                // For example, Size 10 and size 10 clears the cache.
                if (size >= _size)
                {
                    _ht.Clear();
                }
                else
                {
                    // CompareTo orders by last access time ascending, so the least recently used
                    // items come first.
                    List<CacheItem> sort = new List<CacheItem>(_ht.Values);
                    sort.Sort();

                    // Removes the oldest items until Count + size fits. For example, with Size 10,
                    // 10 items and size 1, one item is removed, leaving 9.
                    for (int i = 0; (i < sort.Count) && (_ht.Count + size) > _size; i++)
                    {
                        _ht.Remove(sort[i].Key);
                    }
                }
            }
        }

        /// <summary>
        /// Returns the item at the given key, or null
        /// </summary>
        /// <param name="key">Key to search for</param>
        public object Get(string key)
        {
            ValidateKey(key);

            lock (lockobj)
            {
                CacheItem ci;

                _ht.TryGetValue(key, out ci);

                if (ci != null)
                {
                    // An expired entry is dropped on read and reported as missing even if no purge
                    // has run yet.
                    if (_keepalive != null)
                    {
                        if (ci.LastAccessedTime.Add((TimeSpan)_keepalive) < DateTime.Now)
                        {
                            _ht.Remove(key);
                            return null;
                        }
                    }

                    // A successful read refreshes the access time, moving the entry to the back of
                    // the LRU order.
                    ci.TouchedByUser();
                    return ci.Value;
                }
            }

            return null;
        }

        /// <summary>
        /// Returns the item at the given key or null, and deletes the key
        /// </summary>
        /// <param name="key">Key to search for</param>
        public object Pick(string key)
        {
            ValidateKey(key);

            lock (lockobj)
            {
                CacheItem ci;

                _ht.TryGetValue(key, out ci);

                if (ci != null)
                {
                    // The entry is removed before the expiry check, so an expired entry is
                    // discarded and null is returned. A picked value does not get its access time
                    // touched.
                    _ht.Remove(key);

                    if (_keepalive != null)
                    {
                        if (ci.LastAccessedTime.Add((TimeSpan)_keepalive) < DateTime.Now)
                        {
                            return null;
                        }
                    }

                    return ci.Value;
                }
            }

            return null;
        }

        /// <summary>
        /// Removes a key and its associated data from the cache
        /// </summary>
        /// <param name="key">Key to remove</param>
        public void Remove(string key)
        {
            ValidateKey(key);

            lock (lockobj)
            {
                _ht.Remove(key);
            }
        }

        /// <summary>
        /// Shrinks the cache in preparation for storing more items.  The cache will only remove enough 
        /// items to have the cache contain the amount of items specified.  It does not purge items 
        /// past the keepalive interval.
        /// </summary>
        /// <param name="size">Size to shrink the cache down to</param>
        public void Shrink(int size)
        {
            // Purge removes items until Count + size <= Size, so size here is the room to make for
            // new items.
            lock (lockobj)
            {
                Purge(size);
            }
        }

        /// <summary>
        /// Removes all items in the cache.
        /// </summary>
        public void Flush()
        {
            lock (lockobj)
            {
                _ht.Clear();
            }
        }

        /// <summary>
        /// Checks if given key is null or empty string
        /// </summary>
        /// <param name="key">Key to check</param>
        private void ValidateKey(string key)
        {
            // Null and empty keys are rejected before any lock is taken.
            if (string.IsNullOrEmpty(key))
            {
                throw new ArgumentException("The value can not be null or an empty string.", "key");
            }
        }

        /// <summary>
        /// Internal class intended to be user by MemoryCache.  The member variables are not intended
        /// to be public.
        /// </summary>
        private class CacheItem : IComparable
        {
            private string key;

            /// <summary>
            /// Data is the actual data being stored in cache.
            /// </summary>
            private Object data;

            /// <summary>
            /// time the cacheitem was last accessed. (for NLastAccess removal policy) can be set by user. 
            /// </summary>
            private DateTime lastAccessedTime;

            /// <summary>
            /// A new item is stamped with the current time, so it counts as most recently used.
            /// </summary>
            public CacheItem(string key, object value)
            {
                Initialize(key, value);
                TouchedByUser();
            }

            internal void Replace(object cacheItemData)
            {
                // The key is kept and only the value is swapped.
                Initialize(this.key, cacheItemData);
                TouchedByUser();
            }

            public string Key
            {
                get
                {
                    return key;
                }
            }

            public object Value
            {
                get
                {
                    return data;
                }
            }

            public DateTime LastAccessedTime
            {
                get
                {
                    return lastAccessedTime;
                }
            }

            public void TouchedByUser()
            {
                TouchedByUser(DateTime.Now);
            }

            internal void TouchedByUser(DateTime timestamp)
            {
                lastAccessedTime = timestamp;
            }

            private void Initialize(string cacheItemKey, Object cacheItemData)
            {
                key = cacheItemKey;
                data = cacheItemData;
            }

            public int CompareTo(object obj)
            {
                CacheItem ci = obj as CacheItem;
                // A comparand that is not a CacheItem sorts before this item.
                if (ci == null)
                    return 1;

                // DateTime.Now is local time, and all stamps and expiry checks use it
                // consistently.
                return lastAccessedTime.CompareTo(ci.lastAccessedTime);
            }
        }
    }
}
