/*
 * Binds a grid view model to a DataSet that a subclass supplies, and handles the filtering,
 * searching, sorting and row lookup shared by the grid controllers below. Each subclass provides
 * the data, the default sort column and the row-to-detail lookup. InitializeAsync records the view
 * model, the default sort and any BasicFilter the view model offers, then refreshes.
 * RefreshDataAsync fetches the DataSet, sets the first table's default view RowFilter from the
 * basic and base filters, and binds it. After that, searching (OnSearchValueChanged with
 * GetFilterString) and sorting (OnBeforeSortChange) both change that same default view. The fields
 * _viewModel, _dataSet and _selectedColumnKey are the shared state, so InitializeAsync has to run
 * before search, sort or row lookup, and apart from the _dataSet check in OnSearchValueChanged
 * none of those paths guards against null.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using MELDADEX.APP.Resources;
using MELDADEX.Central.Manager.Interfaces.Extensions;
using MELDADEX.Central.Manager.IoC;
using MELDADEX.Central.Manager.Services.Extensions;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Manager.ViewModels.Enums;
using MELDADEX.Central.Manager.ViewModels.Grid;
using Infragistics.Win.UltraWinGrid;
using MELDADEX.Central.Manager.Interfaces.Data;
using MELDADEX.Central.Models;

namespace MELDADEX.Central.Manager.UiControllers
{
    public abstract class BaseGridController : IGridController, IParentGridManipulator, IParentGridManipulatorextend, IGridMainpulatorCustom
    {
        /// <summary>
        /// This instance typed as IGridController. InitializeAsync and RefreshDataAsync call
        /// through it, so those calls dispatch through the interfaces.
        /// </summary>
        protected readonly IGridController _this;

        /// <summary>
        /// The DataSet from the last GetDataAsync call, and null until then. Only Tables[0] is
        /// filtered, sorted, searched and scanned for rows.
        /// </summary>
        protected DataSet _dataSet;
        protected IGridFormViewModel _viewModel;
        /// <summary>
        /// The current sort column. OnSearchValueChanged also searches this column.
        /// </summary>
        protected string _selectedColumnKey;
        protected bool _isSelectedColumnDesc;
        /// <summary>
        /// Resolved once in the constructor and used only by GetStoreList.
        /// </summary>
        protected IStoreQueries bgq;
        protected abstract string DefaultSelectedColumnKey { get; }

        protected abstract bool DefaultSelectedIsDesc { get; }

        public abstract string Title { get; }

        public abstract string RowIdKey { get; }

        public bool IsSelectedColumnSortDesc => _isSelectedColumnDesc;
        /// <summary>
        /// Yields 0 when the view model does not implement IGridFormWithMaxRecordsViewModel.
        /// </summary>
        protected virtual int MaxRecords
        {
            get
            {
                var model = _viewModel as IGridFormWithMaxRecordsViewModel;
                if (model == null)
                {
                    return 0;
                }
                else
                {
                    return model.MaxRecords;
                }
            }
        }


        /// <summary>
        /// A RowFilter expression owned by the subclass, empty by default. InitializeAsync replaces
        /// it with the view model's BasicFilter when that one is non-empty.
        /// </summary>
        protected virtual string BasicFilter { get; set; } = "";
        /// <summary>
        /// Written through the explicit IGridController.BaseBasicFilter setter. RefreshDataAsync
        /// and CombineFilterAndSearch join it to BasicFilter with AND.
        /// </summary>
        protected string BaseBasicFilter = "";

        /// <summary>
        /// When both filters mention "Inactive", the getter returns the base filter alone.
        /// Otherwise it joins the two with a space, not AND. For example, base "StoreID = 3" and
        /// basic "" give "StoreID = 3 ".
        /// </summary>
        string IGridController.BaseBasicFilter
        {
            get
            {
                if (BaseBasicFilter.Contains("Inactive") && BasicFilter.Contains("Inactive"))
                {
                    return BaseBasicFilter;
                }
                else
                {
                    return BaseBasicFilter +" "+ BasicFilter;
                }
            }
            set => BaseBasicFilter = value;
        }
        /// <summary>
        /// Returns the sort column the user picked, or the subclass default if none has been picked
        /// yet.
        /// </summary>
        public string getDefaultSelectedColumnKey
        {
            get
            {
                if (!String.IsNullOrEmpty(_selectedColumnKey))
                {
                    return _selectedColumnKey;
                }
                return DefaultSelectedColumnKey;
            }
        }
        public virtual int DefaultStoreIndex { get; set; }
        public UltraGrid CurrentGrid { get; set; }
        public int stdSearchHitCount { get; set; }
        public bool extendedSearchIsActive { get; set; }
        #region InterFaceMethods

        public abstract Task<DataSet> GetDataAsync();

        public abstract DetailContext GenerateDataContextForRowWithId(int rowId, bool IsCopy = false);

        /// <summary>
        /// Finds the first row whose value in the named column equals the given value, with both
        /// sides compared as Convert.ToString text, so 7 matches both an int 7 and a string "7".
        /// Returns null when the column is missing. CurrentRowIndex is -1 when no row matches. The
        /// index counts positions in the underlying table, not in the filtered and sorted view.
        /// </summary>
        public virtual DetailContext GenerateDataContextFor(KeyValuePair<string, object> fieldNameAndValue, bool isCopy = false)
        {
            var rows = GetCurrentDataView().Table.Rows.Cast<DataRow>().ToArray();

            if (!GetCurrentDataView().Table.Columns.Contains(fieldNameAndValue.Key))
            {
                return null;
            }

            var keyValueIndex = rows
                .Select((r, i) => Tuple.Create(i, r))
                .FirstOrDefault(t => Convert.ToString(t.Item2[fieldNameAndValue.Key]) == Convert.ToString(fieldNameAndValue.Value));
            var dataModel = new DetailContext()
            {
                GridRows = rows,
                CurrentRowIndex = keyValueIndex?.Item1 ?? -1,
                GridController = this,
                IsCopy = isCopy
            };
            return dataModel;
        }

        /// <summary>
        /// The base version has no reload step and returns null. CategoriesGridController overrides
        /// it to reload the data before matching.
        /// </summary>
        public virtual DetailContext GenerateDataContextFromDataSet(KeyValuePair<string, object> fieldNameAndValue, bool isCopy)
        {
            return null;
        }

        public virtual Task RefreshDataOfCurrentRecord(KeyValuePair<string, object> fieldNameAndValue)
        {
            return null;
        }
        /// <summary>
        /// Performs search
        /// </summary>
        /// <returns></returns>
        public virtual async Task PerformExtendedSearchAsync(string columnKey, string searchText)
        {
            // Both arguments are ignored here. The search that follows uses the view model's
            // SearchText and the selected column.
            await Task.FromResult(0);
            OnSearchValueChanged();
        }

        public virtual async Task PerformExtendedSearchByReorderNumberAsync(string columnKey, string searchText, List<string> listOfILCOnGrid)
        {

        }

        public virtual void PauseOnSearchValueChanged()
        {
        }

        public virtual void SearchText(bool isExtendedSearching = false)
        {
        }

        /// <summary>
        /// Deletion runs only after the user answers Yes, and No returns false. Since the base
        /// OnDeleteDataAfterConfirm returns false, the result stays false unless a subclass
        /// overrides it.
        /// </summary>
        public virtual async Task<bool> DeleteDataAsync(IDictionary<string, object> fields)
        {
            if (MessageBox.Show(
                    CentralResource.MSG_DELETE_ENTRY,
                    CentralResource.TITLE_DELETE_ENTRY,
                    MessageBoxButtons.YesNo,
                    MessageBoxIcon.Warning) == DialogResult.Yes)
            {
                return await OnDeleteDataAfterConfirm(fields);
            }
            return false;
        }

        protected virtual Task<bool> OnDeleteDataAfterConfirm(IDictionary<string, object> fields)
        {
            //NOT SUPPORTED
            return Task.FromResult(false);
        }

        public virtual void SelectRecordWithID(object recordId)
        {
            _viewModel.SelectRecordWithID(recordId);
        }

        public virtual bool IsRowSelectable(IDictionary<string, object> rowData)
        {
            return true;
        }

        /// <summary>
        /// Always the default view of the first table. It needs _dataSet to be loaded.
        /// </summary>
        public virtual DataView GetCurrentDataView()
        {
            return _dataSet.Tables[0].DefaultView;
        }

        #endregion

        protected BaseGridController()
        {
            // IStoreQueries is resolved here, so the service factory must be set up before any
            // controller is constructed.
            _this = this;
            bgq = ServiceFactory.Default.Resolve<IStoreQueries>();
        }

        /// <summary>
        /// Escapes text for a DataColumn expression literal. The characters %, *, [ and ] are
        /// wrapped in brackets so LIKE treats them literally, and a single quote is doubled so it
        /// stays inside the quoted string. For example, "50%'s" becomes "50[%]''s".
        /// </summary>
        protected virtual string VerifySearchText(string searchText)
        {
            var result = new System.Text.StringBuilder();
            for (int i = 0; i < searchText.Length; ++i)
            {
                var c = searchText[i];
                if (c == '%' || c == '*' || c == '[' || c == ']')
                {
                    result.Append("[").Append(c).Append("]");
                }
                else if (c == '\'')
                {
                    result.Append("''");
                }
                else
                {
                    result.Append(c);
                }
            }
            string output = result.ToString();
            return output;
        }

        /// <summary>
        /// iSearchCount picks the match mode: 0 is equality, 1 is a prefix LIKE and 2 is a contains
        /// LIKE. The parameter _selectedColumnKey hides the field of the same name. Empty search
        /// text returns BasicFilter, which may be "". Null comes back when the text does not parse
        /// for the column type, when the type is not handled, or when iSearchCount falls outside 0
        /// to 2.
        /// </summary>
        protected virtual string GetFilterString(int iSearchCount = 0, string _selectedColumnKey = "")
        {
            Type focusColumnType = _viewModel.GetColumnType(_selectedColumnKey);
            String searchText = VerifySearchText(_viewModel.SearchText);
            // When BasicFilter is set, every search condition is appended to it with AND. For
            // example, BasicFilter "Inactive = 0", text "AB" and mode 1 give "Inactive = 0 AND "
            // plus the formatted column name plus " LIKE 'AB%'".
            string filter = string.IsNullOrEmpty(BasicFilter) ? "" : BasicFilter + " AND ";

            object dataValue = null;
            string lFilterString = null;

            if (String.IsNullOrEmpty(searchText))
            {
                lFilterString = BasicFilter;
            }
            else if (focusColumnType == typeof(String))
            {
                if (iSearchCount == 0)
                {
                    lFilterString = filter + _selectedColumnKey.ToSqlColumnNamedFormat() + " = '" + searchText + "'";
                }
                else if (iSearchCount == 1)
                {
                    lFilterString = filter + _selectedColumnKey.ToSqlColumnNamedFormat() + " LIKE '" + searchText + "%'";
                }
                else if (iSearchCount == 2)
                {
                    lFilterString = filter + _selectedColumnKey.ToSqlColumnNamedFormat() + " LIKE '%" + searchText + "%'";
                }
            }
            else
            {
                // Numeric types only parse the text into dataValue, and the condition is built
                // further down. Boolean builds its condition here as =1 or =0, the same for every
                // iSearchCount.
                double lDouble = 0.0f;
                bool lBool = false;
                decimal lDecimal = 0;
                int lInt = 0;

                if (focusColumnType == typeof(Double) && double.TryParse(searchText, out lDouble))
                {
                    dataValue = lDouble;  // This is for Cost, Retail, Cost+Mark, Qty On Hand
                }
                else if (focusColumnType == typeof(Boolean) && bool.TryParse(searchText, out lBool))
                {
                    lFilterString = filter + _selectedColumnKey.ToSqlColumnNamedFormat() + "=" + (lBool ? 1 : 0);
                }
                else if (focusColumnType == typeof(Decimal) && decimal.TryParse(searchText, out lDecimal))
                {
                    dataValue = lDecimal;  // This is for Cost, Retail, Cost+Mark, Qty On Hand
                }
                else if (focusColumnType == typeof(Int32) && int.TryParse(searchText, out lInt))
                {
                    dataValue = lInt;
                }
            }

            //logic for search in double type coloum and search number is "0" Ex:Cost=0
            if (dataValue != null)
            {
                // Numbers are compared as text through Convert(column, System.String), so LIKE can
                // work on them. For example, Int32 text "12" in mode 1 matches 12, 120 and 1234.
                if (iSearchCount == 0)
                {
                    lFilterString = filter + String.Format(" Convert({0} , System.String )  = '{1}'", _selectedColumnKey.ToSqlColumnNamedFormat(), dataValue);
                }
                else if (iSearchCount == 1)
                {
                    lFilterString = filter + String.Format(" Convert({0} ,System.String)  LIKE '{1}%'", _selectedColumnKey.ToSqlColumnNamedFormat(), dataValue);
                }
                else if (iSearchCount == 2)
                {
                    lFilterString = filter + String.Format(" Convert({0} , System.String)  LIKE '%{1}%'", _selectedColumnKey.ToSqlColumnNamedFormat(), dataValue);
                }
            }
            return lFilterString;
        }
        /// <summary>
        /// Tries equality first, then a prefix match when no rows remain, then a contains match,
        /// and stops at the first mode that leaves rows. Each attempt sets the RowFilter and
        /// rebinds the view. For example, text "AB" against the values "ABC" and "XAB" finds
        /// nothing by equality and keeps "ABC" by prefix.
        /// </summary>
        public virtual void OnSearchValueChanged()
        {
            var lFilterString = GetFilterString(0, _selectedColumnKey);
            // A null filter comes from GetFilterString's unparseable or unsupported cases, and the
            // current RowFilter is then left unchanged.
            if (lFilterString == null) return; //Search Text is Blank then stop Filtering.
            if (_dataSet == null) return; //Dataset Empty need to refresh Grid so retrun

            // The search filter already contains BasicFilter when that is set, and
            // CombineFilterAndSearch adds BasicFilter in front of it again.
            _dataSet.Tables[0].DefaultView.RowFilter = CombineFilterAndSearch(lFilterString);
            _viewModel.GridDataSource = _dataSet.Tables[0].DefaultView;

            if (_dataSet.Tables[0].DefaultView.Count == 0)
            {
                lFilterString = GetFilterString(1, _selectedColumnKey);
                if (lFilterString == null)
                {
                    return;
                }
                _dataSet.Tables[0].DefaultView.RowFilter = CombineFilterAndSearch(lFilterString);
                _viewModel.GridDataSource = _dataSet.Tables[0].DefaultView;
            }
            if (_dataSet.Tables[0].DefaultView.Count == 0)
            {
                lFilterString = GetFilterString(2, _selectedColumnKey);
                if (lFilterString == null)
                {
                    return;
                }
                _dataSet.Tables[0].DefaultView.RowFilter = CombineFilterAndSearch(lFilterString);
                _viewModel.GridDataSource = _dataSet.Tables[0].DefaultView;
            }
        }

        /// <summary>
        /// With no BasicFilter the result is "Base AND filter". Otherwise it is "Basic AND Base AND
        /// filter", and empty pieces are skipped along with their AND. For example, Basic "", Base
        /// "StoreID = 3" and filter "Code = 'A'" give "StoreID = 3 AND Code = 'A'".
        /// </summary>
        public string CombineFilterAndSearch(string filter)
        {
            string lFilter = filter;
            if (String.IsNullOrWhiteSpace(BasicFilter))
            {
                lFilter = (String.IsNullOrWhiteSpace(BaseBasicFilter) ? "" : BaseBasicFilter + (String.IsNullOrWhiteSpace(filter) ? "" : " AND ")) + filter;
            }
            else
            {
                lFilter = BasicFilter + (String.IsNullOrWhiteSpace(BaseBasicFilter) ? "" : " AND " + BaseBasicFilter) + (String.IsNullOrWhiteSpace(filter) ? "" : " AND " + filter);
            }
            return lFilter;
        }

        public async Task<IEnumerable<StoreModel>> GetStoreList()
        {
            return await bgq.GetStoreList();
        }
        /// <summary>
        /// The order matters: the sort defaults and BasicFilter are set before the refresh, so the
        /// first RowFilter built already includes the view model's filter.
        /// </summary>
        public virtual async Task InitializeAsync(IGridFormViewModel gridFormViewModel)
        {
            _selectedColumnKey = DefaultSelectedColumnKey;
            _isSelectedColumnDesc = DefaultSelectedIsDesc;

            _viewModel = gridFormViewModel;
            if (!string.IsNullOrEmpty(((gridFormViewModel as IGridFormWithBasicFilterViewModel)?.BasicFilter)))
            {
                BasicFilter = ((IGridFormWithBasicFilterViewModel)gridFormViewModel).BasicFilter;
            }
            // This binds whatever _dataSet holds before the refresh, which is null unless a
            // subclass loaded it earlier. The refresh then rebinds the freshly fetched set.
            _viewModel.GridDataSource = _dataSet;


            await ((IParentGridManipulator)_this).RefreshDataAsync();
        }

        /// <summary>
        /// Only the first sort key is used. A null or empty array restores the subclass default.
        /// </summary>
        public virtual void OnBeforeSortChange(KeyAndOrder[] selectedColumns)
        {
            if (_viewModel == null) return;
            if (selectedColumns == null || selectedColumns.Length == 0)
            {
                _selectedColumnKey = DefaultSelectedColumnKey;
                _isSelectedColumnDesc = DefaultSelectedIsDesc;
            }
            else
            {
                _selectedColumnKey = selectedColumns[0].Key;
                _isSelectedColumnDesc = selectedColumns[0].IsDesc;
            }

            var focusColumnType = _viewModel.GetColumnType(_selectedColumnKey);
            var isStringTypeForColumn = focusColumnType == typeof(String);
            // The Sort is applied only when the column exists in the first table. Otherwise the
            // previous Sort stays in place, but the key is still recorded for later searches.
            if (_dataSet.Tables[0].Columns.Contains(_selectedColumnKey))
            {
                _dataSet.Tables[0].DefaultView.Sort =
                    $"{_selectedColumnKey}{(_isSelectedColumnDesc ? " DESC" : "")}";
            }
            _viewModel.GridDataSource = _dataSet.Tables[0].DefaultView;
        }

        /// <summary>
        /// Fetches new data. The sort key is reset to the default when resetSort is true or no key
        /// is set yet.
        /// </summary>
        public async Task RefreshDataAsync(bool resetSort)
        {
            _dataSet = await _this.GetDataAsync();
            if (resetSort)
            {
                _selectedColumnKey = DefaultSelectedColumnKey;
                _isSelectedColumnDesc = DefaultSelectedIsDesc;
            }
            else if (String.IsNullOrEmpty(_selectedColumnKey))
            {
                _selectedColumnKey = DefaultSelectedColumnKey;
                _isSelectedColumnDesc = DefaultSelectedIsDesc;
            }

            if (string.IsNullOrEmpty(BasicFilter))
            {
                _dataSet.Tables[0].DefaultView.RowFilter = BaseBasicFilter;
            }
            else
            {
                // The base filter is parenthesised here. For example, Basic "Inactive = 0" and
                // Base "StoreID = 3" give "Inactive = 0 AND (StoreID = 3)".
                _dataSet.Tables[0].DefaultView.RowFilter = BasicFilter + (String.IsNullOrEmpty(BaseBasicFilter) ? "" : " AND (" + BaseBasicFilter + ")");
            }


            // This applies only when the table has a SyncGuid column and the filter mentions taxid
            // in any case. The rows that pass the filter are copied, the first row of each
            // SyncGuid group is kept, and that copy replaces the removed first table. Its new view
            // has no RowFilter, because only filtered rows were copied.
            if (_dataSet.Tables[0].Columns.Contains("SyncGuid") && _dataSet.Tables[0].DefaultView.RowFilter.ToLower().Contains("taxid")) //to remove duplicate taxrate with different guid and new taxID.
            {
                var assortedVendorStores = from x in _dataSet.Tables[0].DefaultView.ToTable().AsEnumerable()
                                           group x by x["SyncGuid"] into r
                                           select r.First();
                if (assortedVendorStores.Any())
                {
                    _dataSet.Tables.RemoveAt(0);
                    _dataSet.Tables.Add(assortedVendorStores.CopyToDataTable());
                }
            }

            // Binds the whole DataSet and passes the sort key to the view model instead of setting
            // the view's Sort here.
            _viewModel.GridDataSource = _dataSet;
            _viewModel.AddSortedKey(_selectedColumnKey, _isSelectedColumnDesc);
        }
        /// <summary>
        /// The parameterless form always resets the sort to the subclass default.
        /// </summary>
        public virtual async Task RefreshDataAsync()
        {
            await RefreshDataAsync(true);
        }
        /// <summary>
        /// The base allows every operation on every row. Subclasses narrow this per row.
        /// </summary>
        public virtual MELDADEX.Central.Manager.ViewModels.Enums.OperationPermission GetOperationPermissions(
    IDictionary<string, object> rowData)
        {
            return MELDADEX.Central.Manager.ViewModels.Enums.OperationPermission.All;
        }
    }
}
