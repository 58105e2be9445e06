using System;
using System.Collections.Generic;

namespace MELDADEX.APP.DB
{
    /// <summary>
    /// Provide a relation to a specific foreign table
    /// </summary>
    public partial class rrTableView
    {
        private rrTable _table;                         // Table schema
        private rrTableQuery _query;                    // Query definition
        private rrFilterConditions _userflt;            // User applied filter
        private rrFilterConditions _udefflt;            // User default filter
        private string _usertxt;                        // User applied filter representation
        private string _keycol;                         // Key column for searching
        private string _filtcol;                        // Key column selected filterable
        private rrQueryOrderEntrySql[] _sortOrder;      // Default sort order

        /// <summary>
        /// Generate view for an existing general table
        /// </summary>
        /// <param name="table">Table name</param>
        public rrTableView(rrTable table)
        {
            if (table == null) { throw new ArgumentNullException("table"); }
            _table = table;
            _query = new rrTableQuery(table);
            // The query's initial sort order is kept so ApplySortOrder can restore it.
            _sortOrder = _query.SortOrder;
            _userflt = new rrFilterConditions(table);
            // Goes through the setter, so FilterColumn also starts as KeyCode, which is null for
            // tables made without one.
            this.KeyColumn = table.KeyCode;
        }

        /// <summary>
        /// Returns a table schema definition
        /// </summary>
        public rrTable Table
        {
            get { return _table; }
        }
        
        /// <summary>
        /// Returns a query definiton
        /// </summary>
        public rrTableQuery Query
        {
            get { return _query; }
        }
        /// <summary>
        /// Returns a list of user filters
        /// </summary>
        public rrFilterConditions Filters
        {
            get { return _userflt; }
        }
        /// <summary>
        /// Returns the text representation of user filters
        /// </summary>
        public string FilterText
        {
            get { return _usertxt; }
        }
        /// <summary>
        /// Search key for main table
        /// </summary>
        public string KeyColumn
        {
            get { return _keycol; } 
            // Setting the key column also resets FilterColumn to it, so set FilterColumn
            // afterwards.
            protected set { _keycol = value; _filtcol = value; }
        }
        /// <summary>
        /// Resolve user filter on a foreign table column.
        /// </summary>
        public string FilterColumn
        {
            get { return _filtcol; }
            set { _filtcol = value; }
        }

        /// <summary>
        /// Create a new list of filter for this table view
        /// </summary>
        /// <returns>Filter conditions</returns>
        public rrFilterConditions CreateFilters()
        {
            return new rrFilterConditions(_table);
        }

        /// <summary>
        /// Set sytem filters
        /// </summary>
        /// <param name="fl">Filter list</param>
        public void CopySystemFilters(rrFilterConditions fl)
        {
            if (fl == null)
            {
                _query.SystFilters = null;
                return;
            }
            // An empty list also gives null system filters.
            _query.SystFilters = fl.GetSqlConditions();
        }
        /// <summary>
        /// Set user default filters
        /// </summary>
        /// <param name="fl">Filter list</param>
        public void CopyDefaultFilters(rrFilterConditions fl)
        {
            // Passing null removes the default, and the reset then clears the user filters.
            _udefflt = fl;  ResetFilters();
        }

        /// <summary>
        /// Reset user filters to default if any
        /// </summary>
        public void ResetFilters()
        {
            if (_udefflt != null) { CopyFilters(_udefflt); }
            else ClearFilters();
        }
        /// <summary>
        /// Set user filters
        /// </summary>
        /// <param name="fl">Filter list</param>
        public void CopyFilters(rrFilterConditions fl)
        {
            // Null is rejected; ResetFilters clears instead of passing null.
            if (fl == null) { throw new ArgumentException("filters"); }
            // The conditions are shared by reference with fl.
            _userflt.Copy(fl);
            _query.UserFilters = _userflt.GetSqlConditions();
            // For an empty list UserFilters is null and the text is empty, while ClearFilters
            // leaves the text null. FilterText readers must handle both.
            _usertxt = _userflt.GetText(_query.UserFilters);
        }
        /// <summary>
        /// Clear user applied filters
        /// </summary>
        public void ClearFilters()
        {
            _userflt.Clear();
            _query.UserFilters = null;
            _usertxt = null;
        }
        /// <summary>
        /// Apply the user filter options to the query
        /// </summary>
        public void ApplyFilters()
        {
            // Call after editing Filters in place; the conditions are converted again and the text
            // is rebuilt from that result.
            _query.UserFilters = _userflt.GetSqlConditions();
            _usertxt = _userflt.GetText(_query.UserFilters);
        }

        /// <summary>
        /// Table basic filter (where clause)
        /// </summary>
        public string BaseFilter
        {
            get { return _query.BaseFilter; }
            set { _query.BaseFilter = value; }
        }   
        /// <summary>
        /// Table index used to sort data
        /// </summary>
        public string TableIndex
        {
            get { return _query.TableIndex; }
            set { _query.TableIndex = value; }
        }
        /// <summary>
        /// Maximum records to retrieve
        /// </summary>
        public int MaxRecords
        {
            get { return _query.MaxRecords; }
            set { _query.MaxRecords = value; }
        }

        /// <summary>
        /// The current sort order as grid column keys, "-" before a descending one (e.g. "B,-A").
        /// </summary>
        public string SortColumn
        {
            get
            {
                List<string> keys = new List<string>();
                foreach (rrQueryOrderEntrySql e in _query.SortOrder ?? new rrQueryOrderEntrySql[0])
                {
                    keys.Add((e.Descending ? "-" : "") + e.Column);
                }
                return String.Join(",", keys.ToArray());
            }
        }

        public void ApplySortOrder(rrQueryOrderEntry entry)
        {
            rrQueryOrderEntrySql sql = null;
            // ResolveQueryOrder either returns an entry or throws, so the default order is
            // restored only for a null entry.
            if (entry != null)
            {
                sql = _table.ResolveQueryOrder(entry);
            }
            if (sql != null)
            {
                _query.SortOrder = new rrQueryOrderEntrySql[1] { sql };
            }
            else
            {
                _query.SortOrder = _sortOrder;
            }
        }

        public void ApplySortOrder(params rrQueryOrderEntry[] entries)
        {
            List<rrQueryOrderEntrySql> sorts = new List<rrQueryOrderEntrySql>();
            // entries must not be null or hold a null entry, since ResolveQueryOrder throws on
            // one. A call with no entries restores the default order.
            foreach (rrQueryOrderEntry e in entries)
            {
                sorts.Add(_table.ResolveQueryOrder(e));
            }
            if (sorts.Count > 0)
            {
                _query.SortOrder = sorts.ToArray();
            }
            else
            {
                _query.SortOrder = _sortOrder;
            }
        }
    }
}
