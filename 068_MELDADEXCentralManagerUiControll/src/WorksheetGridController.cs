/*
 * Feeds a worksheet grid with worksheet rows filtered by style and optionally by effective date,
 * and handles its sorting, title, row permissions and deletion. GetDataAsync takes the style from
 * styleFilter, or from the view model's basic filter if that does not parse. It restricts the
 * query to the last three months only when the filter text holds an exact matching EffectiveDate
 * clause, then flattens the results into a DataSet. OnBeforeSortChange applies the chosen sort to
 * that loaded table's default view, so it relies on data already being loaded. Deletion is offered
 * only for unprinted worksheets and refreshes the grid after a successful delete.
 */
using System;
using System.Collections.Generic;
using System.Data;
using MELDADEX.APP.Resources;
using MELDADEX.Central.Manager.Services.Extensions;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Manager.ViewModels.Enums;
using MELDADEX.Central.Manager.ViewModels.Grid;
using MELDADEX.Central.Models.Enums;
using System.Threading.Tasks;
using System.Linq;
using System.Globalization;
using MELDADEX.Central.Manager.Interfaces.Data;
using MELDADEX.Central.Manager.Interfaces.Extensions;

namespace MELDADEX.Central.Manager.UiControllers
{
    public class WorksheetGridController : BaseGridController
    {

        private readonly IWorksheetQueries _worksheetQueries;
        private readonly IWorksheetCommands _worksheetCommands;
        private readonly IDataProvider _data;

        /// <summary>
        /// Starts null and is filled by GetFilter from the view model's basic filter on its first
        /// call; once set, GetDataAsync prefers it over the current basic filter.
        /// </summary>
        public string styleFilter;

        /// <summary>
        /// The worksheet list is opened with a basic filter (the style), so its view model is read
        /// as one.
        /// </summary>
        private new IGridFormWithBasicFilterViewModel _viewModel => (IGridFormWithBasicFilterViewModel)base._viewModel;
        public WorksheetGridController(IDataProvider data, IWorksheetQueries worksheetQueries,
            IWorksheetCommands worksheetCommands)
        {
            _data = data;
            _worksheetCommands = worksheetCommands;
            _worksheetQueries = worksheetQueries;

            styleFilter = null;
        }

        public override string Title
        {
            get { return GetTitle(); }
        }

        public override string RowIdKey
        {
            get { return ""; }
        }

        protected override string BasicFilter
        {
            get
            {
                // Produces "Style =N" when the style text parses as a short, or an empty string
                // otherwise; see GetFilter.
                return GetFilter();
            }
        }
        protected override string DefaultSelectedColumnKey
        {
            get
            {
                // OnBeforeSortChange maps this key to the ID column, so the default sort is really
                // by ID.
                return "WorksheetRef";
            }
        }

        protected override bool DefaultSelectedIsDesc
        {
            get
            {
                return true;
            }
        }

        public override async Task<DataSet> GetDataAsync()
        {
            int _styleID;
            string currentFilter = _viewModel?.BasicFilter;

            // True only when the basic filter already holds the exact clause built in
            // DoesBasicFilterContainThreeMonthEffectiveDate.
            bool isRecentThreeMonths = DoesBasicFilterContainThreeMonthEffectiveDate();

            // Parses the style as int, whereas GetFilter uses short. For example, styleFilter
            // "304" gives 304; "abc" falls through to a basic filter of "251", giving 251; if
            // neither parses, null is passed as the style.
            bool isValidStyle = int.TryParse(styleFilter, out _styleID) || int.TryParse(currentFilter, out _styleID);

            // The cutoff is today minus three months, the same date used to build the clause that
            // is checked for.
            var wkshs = await _worksheetQueries.GetWorksheetsByStyleAsync(isValidStyle ? _styleID : (int?)null,
                                                                isRecentThreeMonths ? DateTime.Today.AddMonths(-3) : (DateTime?)null);

            // Status is stored as an int and the Image column holds MasterRef; the sort code
            // routes Image to Status and worksheetRef to ID.
            return wkshs.Select(wksh => new
                                            {
                                                worksheetRef = wksh.WorksheetRef,
                                                StoreId = wksh.StoreId,
                                                storeName = wksh.StoreName,
                                                Style = wksh.Style,
                                                Status = (int)wksh.Status,
                                                Image = wksh.MasterRef,
                                                ID = wksh.ID,
                                                Title = wksh.Title,
                                                EffectiveDate = wksh.EffectiveDate
                                            }).ToDataSet();
        }

        /// <summary>
        /// A rowId of 0 gives index -1; otherwise the index is the row's position in the sorted view.
        /// </summary>
        public override DetailContext GenerateDataContextForRowWithId(int rowId, bool _IsCopy)
        {
            // Rows are taken from the current view, so their order is the sorted order shown in
            // the grid, not the table's load order.
            var rows = GetCurrentDataView().Cast<DataRowView>().Select(v => v.Row).ToArray();
            // A rowId of 0 skips the lookup entirely; any other value is searched for in the ID
            // column of the sorted rows.
            var index = rowId == 0
                ? -1
                : rows.GetIndexOf(r => (int)r["ID"] == rowId);

            return new DetailContext
            {
                GridRows = rows,
                CurrentRowIndex = index,
                GridController = this,
                ID = rowId,
                IsCopy = _IsCopy
            };
        }

        private bool DoesBasicFilterContainThreeMonthEffectiveDate()
        {
            // A missing view model or filter becomes an empty string, so the check returns false.
            string currentFilter = _viewModel?.BasicFilter ?? "";
            // The date text depends on the current culture's short date and long time patterns, so
            // the filter must be built under the same culture to match.
            string threeMonthBackDate = DateTime.Today.AddMonths(-3).ToString(CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern + " " + CultureInfo.CurrentCulture.DateTimeFormat.LongTimePattern);
            // A "d" format applied to a string argument changes nothing, so the clause carries the
            // text built above unchanged.
            string stringToFind = "EffectiveDate>='" + string.Format("{0:d}", threeMonthBackDate) + "'";

            // This is an exact ordinal substring match; a clause with different spacing, quoting
            // or time text returns false.
            return currentFilter.Contains(stringToFind);
        }

        public override void OnBeforeSortChange(KeyAndOrder[] selectedColumns)
        {
            // Without a view model the sort state is left untouched.
            if (_viewModel == null)
                return;

            // No column selected falls back to the default: WorksheetRef, descending.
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

            // The comparison ignores case because the data column is named "worksheetRef" while
            // the default key is "WorksheetRef".
            if (_selectedColumnKey.Equals("worksheetRef", StringComparison.OrdinalIgnoreCase))
                _selectedColumnKey = "ID";
            else if(_selectedColumnKey.Equals("Image", StringComparison.OrdinalIgnoreCase))
                _selectedColumnKey = "Status";

            _viewModel.SearchText = "";
            // Clears the search text and relabels the search box with the caption of the column
            // that is actually sorted.
            _viewModel.SearchLabel = _viewModel.GetColumnCaption(_selectedColumnKey);

            // An unknown column leaves the previous sort in place, but the view is still
            // reassigned to the grid.
            if (_dataSet.Tables[0].Columns.Contains(_selectedColumnKey))
                _dataSet.Tables[0].DefaultView.Sort = _selectedColumnKey + (_isSelectedColumnDesc ? " DESC" : "");
            _viewModel.GridDataSource = _dataSet.Tables[0].DefaultView;
        }

        public override OperationPermission GetOperationPermissions(IDictionary<string, object> rowData)
        {
            // Any non-empty row allows every operation; an empty row allows only Add.
            if (rowData.Count > 0)
                return OperationPermission.Edit | OperationPermission.Delete | OperationPermission.Add | OperationPermission.View;
            else
                return OperationPermission.Add;
        }

        public override async Task<bool> DeleteDataAsync(IDictionary<string, object> rowData)
        {
            int wsID = Convert.ToInt32(rowData["ID"]);

            // Only unprinted worksheets can be deleted; any other status shows a refusal and
            // returns false.
            if ((WorksheetStatus)rowData["Status"] == WorksheetStatus.Unprinted)
            {
                // Answering No returns false with no further message.
                if (System.Windows.Forms.MessageBox.Show(
                            CentralResource.MSG_DELETE_ENTRY,
                            CentralResource.TITLE_DELETE_ENTRY,
                            System.Windows.Forms.MessageBoxButtons.YesNo,
                            System.Windows.Forms.MessageBoxIcon.Exclamation) == System.Windows.Forms.DialogResult.Yes)
                {
                    bool deleteResult = false;

                    // EndTransactionAsync runs only after the delete call has returned, and the
                    // context is disposed when the using block exits.
                    using (IMeldadexTransactionContext context = await _data.StartTransactionContextAsync())
                    {
                        deleteResult = await _worksheetCommands.DeleteWorksheetByID(context, wsID);
                        await context.EndTransactionAsync();
                    }

                    // The grid is reloaded only on success; a failed delete shows a message and
                    // returns false.
                    if (deleteResult)
                    {
                        await RefreshDataAsync();
                        return true;
                    }
                    else
                        System.Windows.Forms.MessageBox.Show(
                            CentralResource.MSG_DELETE_WORKSHEET_FAIL,
                            CentralResource.TITLE_DELETE_ENTRY,
                            System.Windows.Forms.MessageBoxButtons.OK,
                            System.Windows.Forms.MessageBoxIcon.Exclamation);
                }
            }
            else
                System.Windows.Forms.MessageBox.Show(
                            CentralResource.MSG_CANNOT_DELETE_WORKSHEET,
                            CentralResource.TITLE_DELETE_ENTRY,
                            System.Windows.Forms.MessageBoxButtons.OK,
                            System.Windows.Forms.MessageBoxIcon.Exclamation);

            return false;
        }

        private string GetTitle()
        {
            // Reads the view model's filter directly rather than styleFilter. Each listed style
            // code selects its own label, and any other value gets the all-styles title.
            switch (_viewModel.BasicFilter.ToLower())
            {
                case "251":
                    return CentralResource.MNU_GRP_WORKSHEETS + ":" + CentralResource.LBL_UPDATEINVENTORY_ITEMPRICES;
                case "252":
                    return CentralResource.MNU_GRP_WORKSHEETS + ":" + CentralResource.LBL_UPDATEINVENTORY_MATRIXITEMS_ITEMPRICES;
                case "260":
                    return CentralResource.MNU_GRP_WORKSHEETS + ":" + CentralResource.LBL_DOWNLOAD_ITEMS;
                case "303":
                    return CentralResource.MNU_GRP_WORKSHEETS + ":" + CentralResource.LBL_CHANGE_ORDERING_INFO;
                case "304":
                    return CentralResource.MNU_GRP_WORKSHEETS + ":" + CentralResource.LBL_CHANGEITEMSPRICES_REGULAR;
                case "308":
                    return CentralResource.MNU_GRP_WORKSHEETS + ":" + CentralResource.LBL_CHANGE_ITEMRESTOCKING_INFO;
                case "320":
                    return CentralResource.MNU_GRP_WORKSHEETS + ":" + CentralResource.LBL_UPDATE_ITEM_TAXES;
                case "330":
                    return CentralResource.MNU_GRP_WORKSHEETS + ":" + CentralResource.LBL_INVENTORYTRANSFER;
                case "340":
                    return CentralResource.MNU_GRP_WORKSHEETS + ":" + CentralResource.LBL_POPLANNER;
                case "200":
                    return CentralResource.MNU_GRP_WORKSHEETS + ":" + AppResource.LBL_SUPPLIER;
                case "501":
                    return CentralResource.MNU_GRP_WORKSHEETS + ":" + CentralResource.LBL_REQUEST_FULLITEMCOUNT;
                case "351":
                    return CentralResource.MNU_GRP_WORKSHEETS + ":" + CentralResource.LBL_UPDATEINVENTORY_ITEMPRICESCOST_REGULAR;
                case "321":
                    return CentralResource.MNU_GRP_WORKSHEETS + ":" + CentralResource.LBL_CHANGE_ITEM_BLOCK_SALES;
                case "322":
                    return CentralResource.MNU_GRP_WORKSHEETS + ":" + CentralResource.LBL_CHANGE_ITEM_DISCOUNTS;
                default:
                    return CentralResource.MNU_GRP_WORKSHEETS + ":" + CentralResource.MNU_ALLSTYLES;

            }
        }

        private string GetFilter()
        {
            // This is the only place styleFilter is filled; it stays null if the basic filter is
            // null.
            if (styleFilter == null)
            {
                styleFilter = _viewModel.BasicFilter;
            }

            short style;
            // For example, "304" gives "Style =304", while "abc" or "70000" (out of short range)
            // gives an empty filter.
            if (string.IsNullOrEmpty(styleFilter) || !short.TryParse(styleFilter, out style))
                return string.Empty;
            else
                return "Style =" + style.ToString();
        }

    }
}
