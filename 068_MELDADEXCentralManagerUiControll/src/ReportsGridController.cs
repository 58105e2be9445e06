/*
 * Supplies a report grid with data. It loads a data set through the active reports manager, using
 * the view model's report definition and table view, puts it into the view model's grid source,
 * and resets the sort to the first column of the first table. Title, GetDataAsync and
 * RefreshDataAsync cast the view model to IActiveReportGridViewModel, so it must implement that
 * interface.
 */
using MELDADEX.Central.Manager.Interfaces;
using MELDADEX.Central.Manager.ViewModels;
using System;
using System.Threading.Tasks;

namespace MELDADEX.Central.Manager.UiControllers

{
    public class ReportsGridController : BaseGridController
    {
        private readonly IActiveReportsManager _reportsManager;

        public override string Title
        {
            get
            {
                return ((IActiveReportGridViewModel)_viewModel).ActiveReportDefinition.Summary.ReportTitle;
            }
        }

        public override string RowIdKey
        {
            get
            {
                return String.Empty;
            }
        }

        protected override string DefaultSelectedColumnKey
        {
            get
            {
                return getDefaultSelectedColumnKey();
            }
        }

        protected override bool DefaultSelectedIsDesc
        {
            get
            {
                return false;
            }
        }


        public ReportsGridController(IActiveReportsManager reportsManager) : base()
        {
            _reportsManager = reportsManager;
        }


        /// <summary>
        /// Reads the first column name of the first table once a data set is loaded; before any
        /// load it returns "".
        /// </summary>
        private string getDefaultSelectedColumnKey()
        {
            if (this._dataSet != null)
            {
                return _dataSet.Tables[0].DefaultView.Table.Columns[0].ColumnName.ToString();
            }
            return "";
        }

        public override Task<System.Data.DataSet> GetDataAsync()
        {
            if (this._viewModel == null)
                return null;
            var viewModel = (IActiveReportGridViewModel)this._viewModel;
            return _reportsManager.LoadReportAsync(viewModel.ActiveReportDefinition, viewModel.tableView);
        }

        public override async Task RefreshDataAsync()
        {
            if (this._viewModel == null)
                return;

            // Order matters: _dataSet must be stored before DefaultSelectedColumnKey is read,
            // because that key comes from _dataSet's first column.
            this._dataSet = await GetDataAsync();
            this._viewModel.GridDataSource = this._dataSet;
            _selectedColumnKey = DefaultSelectedColumnKey;
            _isSelectedColumnDesc = DefaultSelectedIsDesc;

            ((IActiveReportGridViewModel)this._viewModel).RefreshView();
        }

        /// <summary>
        /// Always returns null; no detail context is built for a report row.
        /// </summary>
        public override MELDADEX.Central.Manager.ViewModels.DetailContext GenerateDataContextForRowWithId(int rowId, bool _IsCopy)
        {
            return null;
        }
    }
}
