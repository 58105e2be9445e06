/*
 * Gives grid screens a shared base that loads rows through the derived class's GetDataAsync into a
 * DataSet, binds them to the view model, and then sorts and filters the first table's DefaultView
 * as the user changes sort column or search text. InitializeAsync must run first: it stores the
 * view model and loads the data that OnBeforeSortChange, OnSearchValueChanged and
 * GetCurrentDataView read from Tables[0]. The sort column and direction are kept in fields and
 * reset to the derived defaults on every refresh. Search filters are built on top of the combined
 * BasicFilter and BaseBasicFilter text.
 */
using MELDADEX.Central.Models;
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Threading.Tasks;
using CYVANO.MultiLicensingManager.Interfaces.Store;
using CYVANO.MultiLicensingManager.IoC;
using CYVANO.MultiLicensingManager.Models;
using CYVANO.MultiLicensingManager.ViewModels;

namespace CYVANO.MultiLicensingManager.UiControllers
{
    public abstract class BaseGridController : IGridController, IParentGridManipulator, MELDADEX.Central.Manager.ViewModels.IParentGridManipulator
    {
        /// <summary>
        /// Refresh and data calls go through this interface reference, so a derived class that
        /// re-implements an IGridController member explicitly gets its own version called.
        /// </summary>
        protected readonly IGridController _this;
        protected DataSet _dataSet;
        protected IGridFormViewModel _viewModel;
        protected string _selectedColumnKey;
        protected bool _isSelectedColumnDesc;
        protected IStoreQueries _storeQueries;
        protected abstract string DefaultSelectedColumnKey { get; }
        protected abstract bool DefaultSelectedIsDesc { get; }
        public abstract string Title { get; }
        public abstract string RowIdKey { get; }
        public abstract Task<DataSet> GetDataAsync();
        public abstract Task<DataTable> GetALLStoreDataAsync();
        public abstract DetailContext GenerateDataContextForRowWithId(int rowId);
        // The detail context (056's, shared with the Central Manager) holds its grid as the Central Manager's manipulator.
        void MELDADEX.Central.Manager.ViewModels.IParentGridManipulator.SelectRecordWithID(object recordId) => SelectRecordWithID(Convert.ToInt32(recordId));
        /// <summary>
        /// The IsCopy flag is dropped, so a copy request gets the same context as a normal one.
        /// </summary>
        DetailContext MELDADEX.Central.Manager.ViewModels.IParentGridManipulator.GenerateDataContextForRowWithId(int rowId, bool IsCopy) => GenerateDataContextForRowWithId(rowId);
        protected virtual string BasicFilter { get; } = "";
        private string BaseBasicFilter = "";

        protected BaseGridController()
        {
            _this = this;
            _storeQueries = ServiceFactory.Default.Resolve<IStoreQueries>();
        }

        public string getDefaultSelectedColumnKey => DefaultSelectedColumnKey;
        /// <summary>
        /// The getter joins the stored part and BasicFilter with a space, so it reads back
        /// differently from what was set; for example, setting "A=1" with an empty BasicFilter
        /// reads "A=1 ".
        /// </summary>
        string IGridController.BaseBasicFilter
        {
            get { return BaseBasicFilter + " " + BasicFilter; }
            set { BaseBasicFilter = value; }
        }
        public virtual Task<bool> DeleteDataAsync(IDictionary<string, object> fields) { return Task.FromResult(false); }
        public virtual void SelectRecordWithID(int recordId) { _viewModel.SelectRecordWithID(recordId); }
        public virtual bool IsRowSelectable(IDictionary<string, object> rowData) { return true; }
        /// <summary>
        /// Assumes data has been loaded and holds at least one table.
        /// </summary>
        public virtual DataView GetCurrentDataView() { return _dataSet.Tables[0].DefaultView; }
        public async Task InitializeAsync(IGridFormViewModel gridFormViewModel)
        {
            _selectedColumnKey = DefaultSelectedColumnKey;
            _isSelectedColumnDesc = DefaultSelectedIsDesc;

            _viewModel = gridFormViewModel;
            // This binds whatever _dataSet holds before loading; the refresh below replaces it.
            _viewModel.GridDataSource = _dataSet;

            await _this.RefreshDataAsync();
        }

        public virtual void OnBeforeSortChange(KeyAndOrder[] selectedColumns)
        {
            // With no sorted column, the derived defaults apply again.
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
            // Changing the sort clears the search text, so the filter drops back to the base
            // filters alone.
            _viewModel.SearchText = "";
            // The two parts are joined by a space with no AND; for example, BasicFilter "X=1" and
            // an empty BaseBasicFilter give "X=1".
            String filterText = (BasicFilter + (String.IsNullOrEmpty(BaseBasicFilter) ? "" : " " + BaseBasicFilter));
            _dataSet.Tables[0].DefaultView.RowFilter = filterText;
            // For example, key "ProductNumber" with descending order gives "ProductNumber DESC".
            _dataSet.Tables[0].DefaultView.Sort = _selectedColumnKey + (_isSelectedColumnDesc ? " DESC" : "");
            _viewModel.GridDataSource = _dataSet.Tables[0].DefaultView;
            _viewModel.SearchLabel = _viewModel.GetColumnCaption(_selectedColumnKey);
        }
        public virtual async Task RefreshDataAsync()
        {
            _dataSet = await _this.GetDataAsync();
            if (_viewModel != null)
            {
                _viewModel.GridDataSource = _dataSet;
            }
            // Every reload resets the sort state to the defaults, whatever the user had chosen.
            _selectedColumnKey = DefaultSelectedColumnKey;
            _isSelectedColumnDesc = DefaultSelectedIsDesc;
        }
        public Task<IEnumerable<StoreModel>> GetStoreList()
        {
            return _storeQueries.GetStoreList();
        }
        public virtual void OnSearchValueChanged()
        {
            string filter = GetFilterString();
            // A null filter means the search text did not parse for the column type, so the
            // current filter is kept.
            if (filter == null) return;
            try
            {
                // If the filter expression is rejected, the exception is swallowed and the
                // previous filter and binding stay in place.
                _dataSet.Tables[0].DefaultView.RowFilter = filter;
                _viewModel.GridDataSource = _dataSet.Tables[0].DefaultView;
            }
            catch (Exception)
            {
            }
        }
        public virtual OperationPermission GetOperationPermissions(IDictionary<string, object> rowData)
        {
            return OperationPermission.ALL;
        }
        protected virtual string GetFilterString()
        {
            Type type = this._viewModel.GetColumnType(_selectedColumnKey);
            // Single quotes are removed so that the text cannot end the quoted LIKE literal.
            string search = _viewModel.SearchText.Replace("'", "").Trim();
            string baseFilter = (BasicFilter + (String.IsNullOrEmpty(BaseBasicFilter) ? "" : " " + BaseBasicFilter));
            // The base filters are joined to the search term with AND only when some base filter
            // exists.
            string prefix = (String.IsNullOrEmpty(baseFilter) ? "" : (baseFilter + " AND "));
            string filter = null;
            // An empty search gives the base filters alone.
            if (String.IsNullOrEmpty(search))
                filter = baseFilter;
            else if (type == typeof(string))
                filter = prefix + _selectedColumnKey + " LIKE '%" + search + "%'";
            else if (type == typeof(double) && double.TryParse(search, out double result))
                filter = prefix + _selectedColumnKey + "=" + result.ToString(CultureInfo.InvariantCulture);
            else if (type == typeof(bool) && bool.TryParse(search, out bool result1))
                filter = prefix + _selectedColumnKey + "=" + (result1 ? 1 : 0);
            else if (type == typeof(decimal) && decimal.TryParse(search, out decimal result2))
                filter = prefix + _selectedColumnKey + "=" + result2.ToString(CultureInfo.InvariantCulture);
            else if (type == typeof(int) && int.TryParse(search, out int result3))
                filter = prefix + _selectedColumnKey + "=" + result3;

            // Column types not listed above, or text that fails to parse, leave this null.
            return filter;
        }
        public virtual string GetOTPEmails()
        {
            return "";
        }
        public virtual string GetOTPResetStoreEmails()
        {
            return "";
        }
        public virtual string VerifyOTP(string OTP)
        {
            return "";
        }
        public virtual string SessionValidate()
        {
            return "";
        }
    }
}
