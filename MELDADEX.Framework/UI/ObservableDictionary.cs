/*
 * Each mutating member hides the Dictionary one with new, calls the base member, then raises a
 * Reset collection change and a Count property change. Because they hide rather than override,
 * calls made through a Dictionary or IDictionary reference reach the base members and raise
 * nothing.
 */
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;

namespace MELDADEX.Framework.UI
{
    /// <summary>
    /// A dictionary that tells bindings when entries are added, replaced or removed.
    /// </summary>
    public class ObservableDictionary<TKey, TValue> : Dictionary<TKey, TValue>, INotifyCollectionChanged, INotifyPropertyChanged
    {
        public event NotifyCollectionChangedEventHandler CollectionChanged;

        public event PropertyChangedEventHandler PropertyChanged;

        public new TValue this[TKey key]
        {
            get => base[key];
            // Raises even when the key already held the same value.
            set
            {
                base[key] = value;
                OnChanged();
            }
        }

        public new void Add(TKey key, TValue value)
        {
            base.Add(key, value);
            OnChanged();
        }

        /// <summary>
        /// Raises only when a key was actually removed.
        /// </summary>
        public new bool Remove(TKey key)
        {
            var removed = base.Remove(key);
            if (removed)
            {
                OnChanged();
            }
            return removed;
        }

        /// <summary>
        /// Raises even when the dictionary was already empty.
        /// </summary>
        public new void Clear()
        {
            base.Clear();
            OnChanged();
        }

        /// <summary>
        /// Reset is sent for every change, so listeners reread the whole collection; Count is
        /// announced even when a replace left it unchanged.
        /// </summary>
        private void OnChanged()
        {
            CollectionChanged?.Invoke(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Count)));
        }
    }
}
