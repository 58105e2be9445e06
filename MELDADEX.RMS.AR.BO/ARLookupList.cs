using System;
using System.Collections;
using System.Collections.Generic;

namespace MELDADEX.RMS.AR.BO
{
    /// <summary>
    /// A list that lookups pick from, read once from the database when first asked for.
    /// </summary>
    public class ARLookupList<T> : IEnumerable<T>
    {
        private readonly Func<T[]> _load;
        private T[] _items;

        public ARLookupList(Func<T[]> load)
        {
            _load = load;
        }

        public T[] Select()
        {
            return _items ?? (_items = _load());
        }

        public IEnumerator<T> GetEnumerator()
        {
            return ((IEnumerable<T>)Select()).GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
