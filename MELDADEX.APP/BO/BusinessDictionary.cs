using System;
using System.Collections.Generic;

namespace MELDADEX.APP.BO
{
    /// <summary>
    /// The title lists of the tables the modules register (option lists of filters and
    /// fields). A list is read once and kept until the context is cleared.
    /// </summary>
    public class BusinessDictionary
    {
        private readonly Dictionary<string, Func<IListable[]>> _sources = new Dictionary<string, Func<IListable[]>>(StringComparer.OrdinalIgnoreCase);
        private readonly Dictionary<string, IListable[]> _titles = new Dictionary<string, IListable[]>(StringComparer.OrdinalIgnoreCase);

        public void Register(string table, Func<IListable[]> titles)
        {
            _sources[table] = titles;
            _titles.Remove(table);
        }

        /// <summary>
        /// Null for a table nobody registered.
        /// </summary>
        public IListable[] GetTitles(string table)
        {
            if (table == null) return null;
            IListable[] titles;
            if (_titles.TryGetValue(table, out titles)) return titles;
            Func<IListable[]> source;
            if (!_sources.TryGetValue(table, out source)) return null;
            titles = source();
            _titles[table] = titles;
            return titles;
        }

        public void Clear()
        {
            _titles.Clear();
        }
    }
}
