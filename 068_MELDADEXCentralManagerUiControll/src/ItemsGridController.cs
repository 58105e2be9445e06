/*
 * Loads item rows for a merchandise grid, filters and caps them locally, and runs the grid's
 * typed, alias and reorder-number searches. The item set from the server is kept in the
 * process-wide MemoryCache under one data key and one filter key. A reload is skipped while the
 * combined filter string still matches the cached one. RefreshDataAsync clears the cache before
 * loading, so it always queries the server. Typing starts a one-second timer that calls SearchText
 * on its second tick. SearchText and the extended searches replace `_dataSet` and hand the grid a
 * sorted DataView limited by GetMaxRecord.
 */
using System;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using MELDADEX.APP.Forms;
using MELDADEX.Central.Manager.Interfaces;
using MELDADEX.Central.Manager.Interfaces.Data;
using MELDADEX.Central.Manager.Services.Extensions;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Manager.ViewModels.Enums;
using MELDADEX.Central.Models.Enums;
using System.Collections.Generic;
using System.Windows.Forms;
using Infragistics.Win.UltraWinGrid;
using MELDADEX.APP.Resources;
using Task = System.Threading.Tasks.Task;

namespace MELDADEX.Central.Manager.UiControllers
{
    public class ItemsGridController : BaseGridController, IDisposable
    {
        /// <summary>
        /// Data source for the item queries: full or single-item loads, alias and reorder-number
        /// searches, and deletes.
        /// </summary>
        private readonly IItemsManager _itemsManager;
        private readonly IMiscellaneousQueries _miscQueries;
        /// <summary>
        /// `Timer` resolves to the Windows Forms timer here, so Tick runs on the UI thread and can
        /// touch the grid and view model directly.
        /// </summary>
        private Timer _searchTimer;
        /// <summary>
        /// Counts timer ticks since the last search-text change. OnSearchValueChanged resets it to
        /// 0, and SearchText runs only once it is above 0.
        /// </summary>
        private int _delayCount;
        /// <summary>
        /// ClearCachedDataset, CachedDatasetAvailable and LoadCachedDatasetAsync also use these two
        /// keys as literal strings, so the literals and the constants must stay equal. The entries
        /// live in MemoryCache.Default, which is shared by every instance in the process.
        /// </summary>
        private const string CACHED_DATA_SET_KEY = "CachedDataset";
        private const string CACHED_DATA_SET_FITLER_KEY = "CachedDatasetFitler";
        /// <summary>
        /// Row cap used by GetMaxRecord when MaxRecords is 0.
        /// </summary>
        private const int DEFAULT_RECORD_LIMIT = 200000;
        public override string Title { get; } = AppResource.MERCH_ITEM;
        public override string RowIdKey { get; } = "ItemLookupCode";

        public bool includeAliasJoin { get; private set; }

        public ItemsGridController(IItemsManager itemsManager, IMiscellaneousQueries miscellaneous)
        {
            _itemsManager = itemsManager;
            _miscQueries = miscellaneous;
            _searchTimer = new Timer();
            _searchTimer.Interval = (int)TimeSpan.FromSeconds(1).TotalMilliseconds;
            _searchTimer.Enabled = false;
            // The first tick after a change only raises `_delayCount` from 0 to 1. The second tick
            // runs the search, so a search starts about one to two seconds after the last
            // keystroke. Ticks are ignored while an extended search is active.
            _searchTimer.Tick += (s, e) =>
            {
                if (extendedSearchIsActive)
                {
                    return;
                }
                if (_delayCount > 0)
                {
                    this.SearchText();
                    return;
                }
                _delayCount++;
                return;
            };
        }

        protected override string DefaultSelectedColumnKey => "ItemLookupCode";
        protected override bool DefaultSelectedIsDesc => false;
        /// <summary>
        /// Always begins with "Inactive", so every combined filter below contains that word. For
        /// example, ActiveOnly gives "Inactive=0" and any unmatched status gives "Inactive&gt;-1".
        /// </summary>
        protected override string BasicFilter => "Inactive" + StatusToInactiveIn(_viewModel.GridStatus);

        public int ParentItemID { get; }

        /// <summary>
        /// Forces a fresh server load, applies the combined filter locally, caps the row count and
        /// rebinds the grid. The sort is reset to ItemLookupCode ascending.
        /// </summary>
        public override async Task RefreshDataAsync()
        {
            using (new WaitCursor())
            {
                try
                {
                    // Clearing first means the cache check in LoadCachedDatasetAsync fails, so
                    // GetDataAsync always goes to the server here.
                    this.ClearCachedDataset();
                    var data = await GetDataAsync();
                    this._selectedColumnKey = DefaultSelectedColumnKey;
                    this._isSelectedColumnDesc = DefaultSelectedIsDesc;

                    var table = data.Tables[0];
                    int iRecordCount = this.GetMaxRecord();
                    DataTable newTable;
                    // Because BasicFilter is never empty, this gives "Inactive=0" or, with a base
                    // filter "Price > 5", "Inactive=0 AND (Price > 5)".
                    var filter = string.IsNullOrEmpty(BasicFilter) ? this.BaseBasicFilter : BasicFilter + (string.IsNullOrEmpty(this.BaseBasicFilter) ? "" : " AND (" + this.BaseBasicFilter + ")");
                    DataSet newDataSet;
                    if (!string.IsNullOrEmpty(filter))
                    {
                        // DataTable.Select evaluates the filter with DataColumn expression syntax
                        // against the loaded table, not against the database.
                        var rows = table.Select(filter);

                        if (rows.Length > 0)
                        {
                            // CopyToDataTable throws on an empty sequence, so the empty case falls
                            // to Clone, which keeps the schema with no rows.
                            newTable = rows.Take(iRecordCount).CopyToDataTable();
                        }
                        else
                        {
                            newTable = table.Clone();
                        }
                    }
                    else
                    {
                        newTable = table.AsEnumerable().Take(iRecordCount).CopyToDataTable();
                    }

                    // Keeps the original table name on the copy, because CopyToDataTable does not
                    // carry the name over.
                    newTable.TableName = table.TableName;

                    newDataSet = new DataSet();
                    newDataSet.Tables.Add(newTable);

                    this._dataSet = newDataSet;
                    _viewModel.GridDataSource = newDataSet;
                    _viewModel.AddSortedKey(_selectedColumnKey, _isSelectedColumnDesc);
                }
                finally
                {
                    GC.Collect();
                }
            }
        }

        public async override Task<DataSet> GetDataAsync()
        {
            return await LoadCachedDatasetAsync();
        }

        /// <summary>
        /// Builds the same combined filter as the search methods, returns a copy of the cached set
        /// when that filter matches, and otherwise queries the server and caches the result for one
        /// hour. Since BasicFilter always contains "Inactive", the first branch is taken whenever
        /// the base filter mentions Inactive and supplies its own status rule. With base "Price
        /// &gt; 5" and ActiveOnly, the filter is "(Price &gt; 5) AND Inactive=0".
        /// </summary>
        public async Task<DataSet> LoadCachedDatasetAsync()
        {
            var filter = string.Empty;
            if (this.BaseBasicFilter.Contains("Inactive") && this.BasicFilter.Contains("Inactive"))
            {
                filter = this.BaseBasicFilter;
            }
            else if (string.IsNullOrWhiteSpace(this.BaseBasicFilter))
            {
                filter = BasicFilter;
            }
            else
            {
                filter = "(" + this.BaseBasicFilter + ")" + " AND " + this.BasicFilter;
            }

            if (this.CachedDatasetAvailable(filter))
            {
                // The stored set is returned only if it has at least one row in its first table.
                // Otherwise the method falls through to a fresh load.
                var dt = System.Runtime.Caching.MemoryCache.Default.Get("CachedDataset") as DataSet;
                if (dt != null)
                {
                    if (dt != null && dt.Tables.Count > 0 && dt.Tables[0].Rows.Count > 0)
                    {
                        // A hit returns a copy, so callers that edit the result leave the cached
                        // set untouched.
                        return dt.Copy();
                    }
                }
            }
            // Both cache entries are removed before the new ones are added. MemoryCache.Add does
            // not replace an existing key, so stale entries would otherwise stay in place.
            this.ClearCachedDataset();
            // Filters that mention TaxID or Alias (in any case) ask the query for the extra joins
            // those columns need.
            var includeTaxId = filter.ToLower().Contains("taxid");
            try
            {
                var newFilter = filter;
                if (newFilter.Contains("Available "))
                {
                    // "Available" is not a stored column on the server. For example, "Available >
                    // 0" becomes "(A.Quantity - A.QuantityCommitted) > 0". The unchanged filter is
                    // what gets cached, so later cache lookups compare against the original text.
                    newFilter = newFilter.Replace("Available ", "(A.Quantity - A.QuantityCommitted) ");
                }
                var dsDataset = await _itemsManager.GetAllOrSingleItemViewsAsync(includeAliasJoin: newFilter.ToLower().Contains("alias"), includeItemDynamicJoin: includeTaxId, basicFilter: newFilter);
                // Both entries get an absolute expiry one hour from now. After that
                // CachedDatasetAvailable returns false and the next call reloads.
                System.Runtime.Caching.MemoryCache.Default.Add(CACHED_DATA_SET_KEY, dsDataset, DateTimeOffset.Now.AddHours(1));
                System.Runtime.Caching.MemoryCache.Default.Add(CACHED_DATA_SET_FITLER_KEY, filter, DateTimeOffset.Now.AddHours(1));
                return dsDataset;
            }
            catch (Exception ex)
            {
                // Callers see an AggregateException with the query failure as its inner exception.
                throw new AggregateException(ex);
            }
        }
        /// <summary>
        /// Removes both cache entries, so the next LoadCachedDatasetAsync queries the server.
        /// Because the cache is process-wide, this also affects every other instance.
        /// </summary>
        private void ClearCachedDataset()
        {
            try
            {
                if (System.Runtime.Caching.MemoryCache.Default.Contains("CachedDataset"))
                {
                    System.Runtime.Caching.MemoryCache.Default.Remove("CachedDataset");
                }
                if (System.Runtime.Caching.MemoryCache.Default.Contains("CachedDatasetFitler"))
                {
                    System.Runtime.Caching.MemoryCache.Default.Remove("CachedDatasetFitler");
                }
            }
            finally
            {
                GC.Collect();
            }
        }
        /// <summary>
        /// True only when both entries exist and the cached filter is exactly the same string,
        /// compared case-sensitively. "Inactive=0" and "Inactive = 0" count as different filters.
        /// </summary>
        private bool CachedDatasetAvailable(string dataSetFilter)
        {
            return System.Runtime.Caching.MemoryCache.Default.Contains("CachedDatasetFitler")
                                && ((string)System.Runtime.Caching.MemoryCache.Default.Get("CachedDatasetFitler")) == dataSetFilter
                                && System.Runtime.Caching.MemoryCache.Default.Contains("CachedDataset");
        }

        /// <summary>
        /// Builds a context that is not tied to any grid row: index -1, ID 0 and a regular item
        /// type. The current grid rows are still passed in for navigation.
        /// </summary>
        public override DetailContext GenerateDataContextForRowWithId(int RowID, bool _IsCopy)
        {
            var _dataSet = GetCurrentDataView().Table.Rows.Cast<DataRow>().ToArray();

            return new ItemDetailContext
            {
                GridRows = _dataSet,
                CurrentRowIndex = -1,
                GridController = this,
                ID = 0,
                IsCopy = _IsCopy,
                ItemType = ItemType.Regular,
            };
        }

        /// <summary>
        /// Finds the first grid row whose value in the given column equals the given value,
        /// comparing both as strings, and returns a detail context positioned on it. Returns null
        /// if the column does not exist.
        /// </summary>
        public override DetailContext GenerateDataContextFor(KeyValuePair<string, object> fieldNameAndValue, bool isCopy = false)
        {
            var _dataSet = GetCurrentDataView().Table.Rows.Cast<DataRow>().ToArray();
            if (!GetCurrentDataView().Table.Columns.Contains(fieldNameAndValue.Key)) return null;

            var match = _dataSet
                .Select((r, i) => Tuple.Create(i, r))
                .FirstOrDefault(t => Convert.ToString(t.Item2[fieldNameAndValue.Key]) == Convert.ToString(fieldNameAndValue.Value));

            // With no match, Convert.ToInt32(null) gives 0 and Convert.ToString(null) gives an
            // empty string. The type falls back to ItemType.Regular, and the row index is -1.
            return new ItemDetailContext
            {
                GridRows = _dataSet,
                CurrentRowIndex = match?.Item1 ?? -1,
                GridController = this,
                ID = Convert.ToInt32(match?.Item2["ID"]),
                ItemType = (ItemType)Convert.ToInt32(match?.Item2["ItemType"] ?? ItemType.Regular),
                ItemLookupCode = Convert.ToString(match?.Item2["ItemLookupCode"]),
                IsCopy = isCopy,
            };
        }

        /// <summary>
        /// Same lookup as GenerateDataContextFor, but it first reloads the cached or server set
        /// into `_dataSet`. The match is therefore found among all loaded items, not just the
        /// filtered grid view.
        /// </summary>
        public override DetailContext GenerateDataContextFromDataSet(KeyValuePair<string, object> fieldNameAndValue, bool isCopy = false)
        {
            // Running GetDataAsync on the thread pool and blocking on its result keeps its
            // continuations off the calling thread that is waiting.
            this._dataSet = Task.Run(async () => await GetDataAsync()).GetAwaiter().GetResult();
            var _dataSet = this._dataSet.Tables[0].Rows.Cast<DataRow>().ToArray();
            if (!this._dataSet.Tables[0].Columns.Contains(fieldNameAndValue.Key)) return null;

            var match = _dataSet
                .Select((r, i) => Tuple.Create(i, r))
                .FirstOrDefault(t => Convert.ToString(t.Item2[fieldNameAndValue.Key]) == Convert.ToString(fieldNameAndValue.Value));

            return new ItemDetailContext
            {
                GridRows = _dataSet,
                CurrentRowIndex = match?.Item1 ?? -1,
                GridController = this,
                ID = Convert.ToInt32(match?.Item2["ID"]),
                ItemType = (ItemType)Convert.ToInt32(match?.Item2["ItemType"] ?? ItemType.Regular),
                ItemLookupCode = Convert.ToString(match?.Item2["ItemLookupCode"]),
                IsCopy = isCopy,
            };
        }

        /// <summary>
        /// Runs only when the column key is ItemLookupCode (in any case). It asks the server for
        /// items matching the text, including matches by alias, then applies the local filter and
        /// row cap and binds the result. If VerifySearchText returns null, or the result is empty,
        /// the grid is left as it was.
        /// </summary>
        public override async Task PerformExtendedSearchAsync(string columnKey, string searchText)
        {
            bool isDataSourceAssigned = false;
            try
            {
                ((IGridFormExtended)_viewModel).SetIsSearching(true);
                if (columnKey.ToLower() == "itemlookupcode")
                {
                    using (new WaitCursor())
                    {
                        //VerifySearchText
                        var searchTxt = VerifySearchText(searchText);
                        if (searchTxt == null)
                        {
                            return;
                        }
                        var filter = string.Empty;
                        if (this.BaseBasicFilter.Contains("Inactive") && this.BasicFilter.Contains("Inactive"))
                        {
                            filter = this.BaseBasicFilter;
                        }
                        else if (string.IsNullOrWhiteSpace(this.BaseBasicFilter))
                        {
                            filter = BasicFilter;
                        }
                        else
                        {
                            filter = "(" + this.BaseBasicFilter + ")" + " AND " + this.BasicFilter;
                        }

                        // Only the copy sent to the server gets the Available rewrite. The local
                        // RowFilter below keeps the original text and relies on the returned
                        // table's own columns.
                        var basicFilter = filter;
                        if (basicFilter.Contains("Available "))
                        {
                            basicFilter = basicFilter.Replace("Available ", "(A.Quantity - A.QuantityCommitted) ");
                        }
                        DataSet dsData = await _itemsManager.GetAllItemByAliasAsync(
                            includeAliasJoin: basicFilter.ToLower().Contains("alias"),
                            basicFilter: basicFilter,
                            searchText: searchTxt
                        );
                        if (dsData == null || dsData.Tables.Count == 0 || dsData.Tables[0].Rows.Count == 0)
                        {
                            return;
                        }

                        if (this._dataSet == null)
                        {
                            this._dataSet = new DataSet();
                        }
                        if (this._dataSet.Tables.Count > 0)
                        {
                            this._dataSet.Tables.Clear();
                        }

                        // The returned table is copied into `_dataSet`, replacing any earlier
                        // tables. GenerateDataContext* and RefreshDataOfCurrentRecord then work on
                        // the search result.
                        this._dataSet.Tables.Add(dsData.Tables[0].Copy());
                        this._dataSet.Tables[0].DefaultView.RowFilter = filter;

                        var recordCount = this.GetMaxRecord();

                        // If the filter leaves no rows, the empty table is wrapped directly,
                        // because CopyToDataTable would throw on an empty sequence. Otherwise the
                        // first GetMaxRecord rows are kept.
                        DataView dvData = this._dataSet.Tables[0].DefaultView.ToTable().Rows.Count <= 0 ?
                            new DataView(this._dataSet.Tables[0].DefaultView.ToTable())
                            : this._dataSet.Tables[0].DefaultView.ToTable().AsEnumerable().Take(recordCount).CopyToDataTable().DefaultView;

                        dvData.Sort = _selectedColumnKey;
                        _viewModel.GridDataSource = dvData;
                        isDataSourceAssigned = true;
                    }
                }
            }
            finally
            {
                // IsSearching is cleared here only when nothing was bound. Once a source is
                // assigned, the flag is left set.
                if (!isDataSourceAssigned)
                {
                    ((IGridFormExtended)_viewModel).SetIsSearching(false);
                }
            }

        }

        /// <summary>
        /// Same flow as PerformExtendedSearchAsync, but for the ReorderNumber column and the
        /// reorder-number query. The server filter is rewritten to qualify columns with the `A.`
        /// table alias.
        /// </summary>
        public override async Task PerformExtendedSearchByReorderNumberAsync(string columnKey, string searchText, List<string> listOfILCOnGrid)
        {
            bool isDataSourceAssigned = false;

            try
            {
                ((IGridFormExtended)_viewModel).SetIsSearching(true);
                if (columnKey.ToLower() == "reordernumber")
                {

                    var searchTxt = VerifySearchText(searchText);
                    if (searchTxt == null)
                    {
                        return;
                    }
                    var filter = string.Empty;
                    if (this.BaseBasicFilter.Contains("Inactive") && this.BasicFilter.Contains("Inactive"))
                    {
                        filter = this.BaseBasicFilter;
                    }
                    else if (string.IsNullOrWhiteSpace(this.BaseBasicFilter))
                    {
                        filter = BasicFilter;
                    }
                    else
                    {
                        filter = "(" + this.BaseBasicFilter + ")" + " AND " + this.BasicFilter;
                    }

                    var basicFilter = filter;
                    // Prefixes columns after "(", "AND " and "OR ". For example, "(Price > 5) AND
                    // Inactive=0" becomes "(A.Price > 5) AND A.Inactive=0". Alias then maps to the
                    // `[Alias]` table and Available to the computed quantity.
                    basicFilter = basicFilter.Replace("(", "(A.");
                    basicFilter = basicFilter.Replace("AND ", "AND A.");
                    basicFilter = basicFilter.Replace("OR ", "OR A.");
                    if (basicFilter.Contains("A.Alias "))
                    {
                        basicFilter = basicFilter.Replace("A.Alias ", " [Alias].Alias ");
                    }

                    if (basicFilter.Contains("A.Available "))
                    {
                        basicFilter = basicFilter.Replace("A.Available ", "(A.Quantity - A.QuantityCommitted) ");
                    }

                    DataSet dsData = await _itemsManager.GetAllItemByReorderNumberAsync(
                        includeAliasJoin: basicFilter.ToLower().Contains("alias"),
                        basicFilter: basicFilter,
                        searchText: searchTxt
                    );
                    if (dsData == null || dsData.Tables.Count == 0)
                    {
                        return;
                    }

                    // The server marks matching rows with IsMatched = 1. Their codes are collected
                    // wrapped in single quotes, for example 'AB1'.
                    List<string> listItemLookupCodeColumnValuePriorityToSearch = dsData.Tables[0].AsEnumerable()
                                                                                                      .Where(fld => fld.Field<int>("IsMatched") == 1)
                                                                                                      .Select(fld => "'" + fld.Field<string>("ItemLookupCode") + "'")
                                                                                                      .ToList();
                    // IsMatched is dropped before the table is copied into `_dataSet`, so the grid
                    // never receives that column.
                    dsData.Tables[0].Columns.Remove("IsMatched");
                    dsData.Tables[0].AcceptChanges();

                    DataRow[] dsDataArrangement = dsData.Tables[0].Select();
                    if (listItemLookupCodeColumnValuePriorityToSearch != null && listItemLookupCodeColumnValuePriorityToSearch.Count > 0)
                    {
                        // Moves the first listed row to index 0 of the array by shifting the rows
                        // before it down one slot. A hit at index 3 moves entries 0–2 to 1–3 and
                        // puts the hit at 0.
                        for (int iRecordArrangement = 0; iRecordArrangement < dsDataArrangement.Length; iRecordArrangement++)
                        {
                            if (listItemLookupCodeColumnValuePriorityToSearch.Contains(dsDataArrangement[iRecordArrangement]["ItemLookupCode"].ToString()))
                            {
                                if (iRecordArrangement > 0)
                                {
                                    DataRow rw = dsDataArrangement[iRecordArrangement];
                                    Array.Copy(dsDataArrangement, 0, dsDataArrangement, 1, iRecordArrangement);
                                    dsDataArrangement[0] = rw;
                                }
                                break;
                            }
                        }
                    }

                    if (this._dataSet == null)
                    {
                        this._dataSet = new DataSet();
                    }
                    if (this._dataSet.Tables.Count > 0)
                    {
                        this._dataSet.Tables.Clear();
                    }

                    this._dataSet.Tables.Add(dsData.Tables[0].Copy());
                    this._dataSet.Tables[0].DefaultView.RowFilter = filter;

                    var recordCount = this.GetMaxRecord();

                    DataView dvData = this._dataSet.Tables[0].DefaultView.ToTable().Rows.Count <= 0 ?
                        new DataView(this._dataSet.Tables[0].DefaultView.ToTable())
                        : this._dataSet.Tables[0].DefaultView.ToTable().AsEnumerable().Take(recordCount).CopyToDataTable().DefaultView;

                    dvData.Sort = _selectedColumnKey;
                    _viewModel.GridDataSource = dvData;
                    isDataSourceAssigned = true;
                }
            }
            finally
            {
                if (!isDataSourceAssigned)
                {
                    ((IGridFormExtended)_viewModel).SetIsSearching(false);
                }
            }
        }
        /// <summary>
        /// Stopping the timer also makes a running SearchText skip binding its result, because that
        /// step checks `_searchTimer.Enabled`.
        /// </summary>
        public override void PauseOnSearchValueChanged()
        {
            _searchTimer.Enabled = false;
        }

        /// <summary>
        /// Reloads one item by its lookup code and writes it into `_dataSet`. Rows with a primary
        /// key are merged. Otherwise rows are matched by SyncGuid, with every column copied into
        /// each matching row, or the item is added as a new row. The key may carry a suffix such as
        /// "ItemLookupCode:1".
        /// </summary>
        public async override Task RefreshDataOfCurrentRecord(KeyValuePair<string, object> fieldNameAndValue)
        {
            if (fieldNameAndValue.Key.StartsWith("ItemLookupCode") && fieldNameAndValue.Value != null)
            {
                var fieldIncludeInactive = fieldNameAndValue.Key.Split(new char[] { ':' });
                bool fieldExcludeInactive = false;
                if (fieldIncludeInactive.Length > 1)
                {
                    fieldExcludeInactive = fieldIncludeInactive[1] == "1";
                }
                bool includeTaxId = false;
                // Asks for the TaxID join only when the current table already shows TaxID, so the
                // reloaded row supplies that column.
                if (this._dataSet.Tables[0].Columns.Contains("TaxID"))
                {
                    includeTaxId = true;
                }
                var res = await _itemsManager.GetAllOrSingleItemViewsAsync(Convert.ToString(fieldNameAndValue.Value), includeItemDynamicJoin: includeTaxId);

                if (this._dataSet.Tables[0].PrimaryKey.Length > 0)
                {
                    this._dataSet.Merge(res);
                }
                else
                {
                    foreach (DataRow row in res.Tables[0].Rows)
                    {
                        var foundRowsToModify = this._dataSet.Tables[0].Select("SyncGuid='" + Convert.ToString(row["SyncGuid"]) + "'");
                        if (foundRowsToModify.Length > 0)
                        {
                            foreach (DataRow currentDataRow in foundRowsToModify)
                            {
                                foreach (DataColumn dataColumn in this._dataSet.Tables[0].Columns)
                                {
                                    // Copies by column name from the reloaded row, so the reloaded
                                    // table must have every column the grid table has.
                                    currentDataRow[dataColumn] = row[dataColumn.ColumnName];
                                }
                            }
                        }
                        else
                        {
                            var newDataRow = this._dataSet.Tables[0].NewRow();
                            foreach (DataColumn dataColumn in this._dataSet.Tables[0].Columns)
                            {
                                newDataRow[dataColumn] = row[dataColumn.ColumnName];
                            }
                            this._dataSet.Tables[0].Rows.Add(newDataRow);
                        }
                    }
                }

                ((IGridFormExtended)_viewModel).RefreshSort();
                // The cached set no longer matches the edited grid data, so it is dropped to force
                // a fresh load next time.
                this.ClearCachedDataset();
            }
        }
        /// <summary>
        /// Finds the row whose ItemLookupCode equals rowId, comparing with string casts. The ID
        /// comes from the ItemID column. With no match, the index is -1, the ID is 0 and the type
        /// is Regular.
        /// </summary>
        public DetailContext GenerateDataContextForRowWithIdForItem(object rowId)
        {
            var _dataSet = this.GetCurrentDataView().Table.Rows.Cast<DataRow>().ToArray();
            var match = _dataSet
                .Select((r, i) => Tuple.Create(i, r))
                .FirstOrDefault(t => (string)t.Item2["ItemLookupCode"] == (string)rowId);

            return new ItemDetailContext
            {
                GridRows = _dataSet,
                CurrentRowIndex = match?.Item1 ?? -1,
                GridController = this,
                ID = Convert.ToInt32(match?.Item2["ItemID"]),
                ItemType = (ItemType)(match?.Item2["ItemType"] ?? ItemType.Regular)
            };
        }
        /// <summary>
        /// Both fields must hold boxed ints. Unboxing any other type throws InvalidCastException.
        /// </summary>
        public async override Task<bool> DeleteDataAsync(IDictionary<string, object> fields)
        {
            var recordID = (int)fields["ItemID"];
            var recordType = (int)fields["ItemType"];
            return await _itemsManager.DeleteItemsAsync(new MELDADEX.Central.Manager.Interfaces.Messages.IdAndType(recordID, recordType));
        }

        public override bool IsRowSelectable(IDictionary<string, object> rowData)
        {
            // Piece-ticket-dim and truckload rows cannot be selected. Every other item type can.
            return !((ItemType)(int)rowData["ItemType"]).IsOneOf(ItemType.PieceTicket_Dim, ItemType.Truckload);
        }

        public override OperationPermission GetOperationPermissions(IDictionary<string, object> rowData)
        {
            // An empty row dictionary means no row is chosen, so only Add is allowed.
            if (rowData.Count <= 0)
            {
                return OperationPermission.Add;
            }
            return OperationPermission.Edit | OperationPermission.Copy | OperationPermission.Delete;
        }

        /// <summary>
        /// Builds an equality filter on the given column, appended to BasicFilter. For the text AB1
        /// on ItemLookupCode it gives "Inactive=0 AND  ([ItemLookupCode] = 'AB1' )". Blank text
        /// yields BasicFilter alone.
        /// </summary>
        private string GetFilterStringForExactSearch(string selectedColumnKey)
        {
            var txt = VerifySearchText(_viewModel.SearchText);
            if (string.IsNullOrWhiteSpace(txt))
            {
                return BasicFilter;
            }

            var searchTxt = " (" + "[" + selectedColumnKey + "] = " + "'" + txt + "'" + " )";
            return (string.IsNullOrEmpty(BasicFilter) ? string.Empty : BasicFilter + " AND ") + searchTxt;
        }

        /// <summary>
        /// Builds the search part of the row filter from the view model's text. ItemLookupCode, or
        /// no column, uses a contains-match. Decimal and double columns use equality only when the
        /// text parses as a number. Other column types use a contains-match through
        /// ToSqlColumnNamedFormat.
        /// </summary>
        protected override string GetFilterString(int iSearchCount = 0, string selectedColumnKey = "")
        {
            var txt = VerifySearchText(_viewModel.SearchText);
            if (string.IsNullOrWhiteSpace(txt))
            {
                return BasicFilter;
            }
            string res = "";
            if (selectedColumnKey == "" || selectedColumnKey == "ItemLookupCode")
            {
                // With text "ab" this gives "Inactive=0 AND  ([ItemLookupCode] LIKE '%ab%' )".
                var searchTxt = " (" + "[ItemLookupCode] LIKE " + "'%" + txt + "%'" + " )";
                res = (string.IsNullOrEmpty(BasicFilter) ? string.Empty : BasicFilter + " AND ") + searchTxt;
            }
            else
            {
                switch (_dataSet.Tables[0].Columns[selectedColumnKey].DataType.Name.ToLower())
                {
                    case "decimal":
                        {
                            // If the text does not parse, `res` stays empty. SearchText then
                            // applies only the status and base filter.
                            decimal numSearch = 0;
                            if (decimal.TryParse(txt, out numSearch))
                            {
                                res = (string.IsNullOrEmpty(BasicFilter) ? string.Empty : BasicFilter + " AND ") + " (" + selectedColumnKey.ToSqlColumnNamedFormat() + " = " + txt + ")";
                            }
                        }
                        break;
                    case "double":
                        {
                            double numSearch = 0;
                            if (double.TryParse(txt, out numSearch))
                            {
                                res = (string.IsNullOrEmpty(BasicFilter) ? string.Empty : BasicFilter + " AND ") + " (" + selectedColumnKey.ToSqlColumnNamedFormat() + " = " + txt + ")";
                            }
                        }
                        break;
                    default:
                        {
                            res = (string.IsNullOrEmpty(BasicFilter) ? string.Empty : BasicFilter + " AND ") + " (" + selectedColumnKey.ToSqlColumnNamedFormat() + " LIKE " + "'%" + txt + "%')";
                        }
                        break;
                }
            }

            return res;
        }

        /// <summary>
        /// Like GetFilterString, but always uses equality with the text quoted, whatever the
        /// column's type.
        /// </summary>
        private string GetFilterStringByExact(int iSearchCount = 0, string _selectedColumnKey = "")
        {
            var txt = VerifySearchText(_viewModel.SearchText);
            if (string.IsNullOrWhiteSpace(txt))
            {
                return BasicFilter;
            }
            string res = "";
            if (_selectedColumnKey == "" || _selectedColumnKey == "ItemLookupCode")
            {
                var searchTxt = " (" + "[ItemLookupCode] = " + "'" + txt + "'" + " )";
                res = (string.IsNullOrEmpty(BasicFilter) ? string.Empty : BasicFilter + " AND ") + searchTxt;
            }
            else
            {
                res = (string.IsNullOrEmpty(BasicFilter) ? string.Empty : BasicFilter + " AND ") + " (" + _selectedColumnKey.ToSqlColumnNamedFormat() + " = " + "'" + txt + "')";
            }

            return res;
        }

        /// <summary>
        /// Restarts the debounce: the counter goes back to 0 and extended-search mode is dropped,
        /// so the timer ticks can lead to SearchText again.
        /// </summary>
        public override void OnSearchValueChanged()
        {
            _searchTimer.Enabled = true;
            _delayCount = 0;
            extendedSearchIsActive = false;
        }
        /// <summary>
        /// A MaxRecords of 0 means no limit was set, so the 200000 default applies.
        /// </summary>
        private int GetMaxRecord()
        {
            if (MaxRecords == 0)
            {
                return DEFAULT_RECORD_LIMIT;
            }
            return MaxRecords;           
        }

        /// <summary>
        /// Runs the typed search: it loads the data (cached or server), filters by status, base
        /// filter and search text, caps the rows, sorts and binds. The row whose selected column
        /// equals the text is then moved to the top and selected. Timer calls are ignored until the
        /// debounce counter has moved past 0, and every run resets the timer and counter on exit.
        /// </summary>
        public override void SearchText( bool isExtendedSearching = false)
        {
            bool isDataSourceAssigned = false;
            try
            {
                // Only one search runs at a time. A call made while IsSearching is set returns
                // without doing anything.
                if (((IGridFormExtended)_viewModel).IsSearching)
                {
                    return;
                }

                if (string.IsNullOrWhiteSpace(_viewModel.SearchText) && !isExtendedSearching)
                {
                    Task.Delay(2 * 1000);
                }

                // With `_delayCount` at 0, no debounce tick has passed since the last change, so a
                // non-extended call does nothing.
                if (_delayCount == 0 && !isExtendedSearching)
                {
                    return;
                }
                ((IGridFormExtended)_viewModel).SetIsSearching(true);

                //increments the search count
                stdSearchHitCount++;
                using (new WaitCursor())
                {
                    var data = Task.Run(async () => await GetDataAsync()).GetAwaiter().GetResult();
                    string searchTxt = VerifySearchText(_viewModel.SearchText);
                    string filter = GetFilterString(0, _selectedColumnKey);
                    if (filter == null)
                    {
                        return;
                    }
                    if (this._dataSet == null)
                    {
                        this._dataSet = new DataSet();
                    }

                    if (this._dataSet.Tables.Count > 0)
                    {
                        this._dataSet.Tables.Clear();
                    }

                    if (data == null || data.Tables.Count == 0)
                    {
                        return;
                    }

                    this._dataSet.Tables.Add(data.Tables[0].Copy());
                    //Apply include filter and search filter
                    string currentBasicFilter = string.Empty;
                    if (this.BaseBasicFilter.Contains("Inactive") && this.BasicFilter.Contains("Inactive"))
                    {
                        currentBasicFilter = this.BaseBasicFilter;
                    }
                    else if (string.IsNullOrWhiteSpace(this.BaseBasicFilter))
                    {
                        currentBasicFilter = BasicFilter;
                    }
                    else
                    {
                        currentBasicFilter = "(" + this.BaseBasicFilter + ")" + " AND " + this.BasicFilter;
                    }
                    // The search filter already starts with BasicFilter, so the status rule
                    // appears twice. For example: "Inactive=0 AND Inactive=0 AND
                    // ([ItemLookupCode] LIKE '%ab%' )".
                    this._dataSet.Tables[0].DefaultView.RowFilter = string.IsNullOrEmpty(filter) ? currentBasicFilter : currentBasicFilter + " AND " + filter;

                    var recordCount = this.GetMaxRecord();

                    DataView dvData = this._dataSet.Tables[0].DefaultView.ToTable().Rows.Count <= 0 ?
                        new DataView(this._dataSet.Tables[0].DefaultView.ToTable())
                        : this._dataSet.Tables[0].DefaultView.ToTable().AsEnumerable().Take(recordCount).CopyToDataTable().DefaultView;

                    dvData.Sort = _selectedColumnKey;

                    // Results are bound when the text is blank, or when the timer is still enabled
                    // or this is an extended search. A PauseOnSearchValueChanged call during the
                    // load therefore discards the result.
                    if ((string.IsNullOrWhiteSpace(searchTxt) || !string.IsNullOrWhiteSpace(searchTxt) && (_searchTimer.Enabled || isExtendedSearching)))
                    {
                        _viewModel.GridDataSource = dvData;
                        isDataSourceAssigned = true;
                    }

                    if (this.CurrentGrid.Rows.Count > 0)
                    {
                        foreach (UltraGridRow row in this.CurrentGrid.Rows)
                        {
                            // Compares the trimmed values without regard to case. The first exact
                            // hit moves to row 0, and row 0 then becomes the active, selected row.
                            if (row.Cells[_selectedColumnKey]?.Value?.ToString().ToLower().Trim() == searchTxt.ToLower().Trim())
                            {
                                this.CurrentGrid.Rows.Move(row, 0);
                                break;
                            }
                        }
                        this.CurrentGrid.ActiveRow = this.CurrentGrid.Rows[0];
                        this.CurrentGrid.ActiveRow.Selected = true;
                    }
                    return;

                }
            }
            finally
            {
                if (!isDataSourceAssigned)
                {
                    ((IGridFormExtended)_viewModel).SetIsSearching(false);
                }
                // The timer and counter are reset on every exit path, so the next keystroke starts
                // a fresh two-tick delay.
                _searchTimer.Enabled = false;
                _delayCount = 0;
                stdSearchHitCount = 0;
                GC.Collect();
            }
        }

        /// <summary>
        /// Turns the grid status into the comparison appended to "Inactive": ActiveOnly gives "=0",
        /// InactiveOnly gives "=1", and anything else gives "&gt;-1", which matches any
        /// non-negative value.
        /// </summary>
        private string StatusToInactiveIn(StatusInfo status)
        {
            if (status == StatusInfo.ActiveOnly)
            {
                return "=0";
            }

            if (status == StatusInfo.InactiveOnly)
            {
                return "=1";
            }

            return ">-1";
        }


        /// <summary>
        /// Stops the timer first, so no tick can start a search during teardown. It then drops the
        /// shared cache entries, detaches the grid, and clears and disposes the controller's data
        /// set.
        /// </summary>
        public void Dispose()
        {
            try
            {
                this._searchTimer.Enabled = false;
                this.ClearCachedDataset();
                _viewModel.GridDataSource = null;
                this._dataSet?.Tables?.Clear();
                this._dataSet?.Dispose();
            }
            finally
            {
                GC.Collect();
            }
        }
    }
}
