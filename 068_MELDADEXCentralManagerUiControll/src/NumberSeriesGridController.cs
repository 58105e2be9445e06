/*
 * Feeds the number series list: it loads every series through the injected queries and flattens
 * the chosen fields into a DataSet for the base grid to show. It also decides which operations a
 * selected row allows, and builds the detail context that lets a detail card step through the
 * grid's rows.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using MELDADEX.APP.Resources;
using MELDADEX.Central.Manager.Interfaces.Data;
using MELDADEX.Central.Manager.Interfaces.Extensions;
using MELDADEX.Central.Manager.Services.Extensions;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Manager.ViewModels.Enums;

namespace MELDADEX.Central.Manager.UiControllers
{
    /// <summary>
    /// Grid of all number series (RR_NumberSeries), sorted by Code and keyed by the ID column; its
    /// columns are the ones the number series grid's sub view manager names.
    /// </summary>
    public class NumberSeriesGridController : BaseGridController
    {
        private readonly INumberSeriesQueries _numberSeriesQueries;

        public NumberSeriesGridController(INumberSeriesQueries numberSeriesQueries)
        {
            _numberSeriesQueries = numberSeriesQueries;
        }

        protected override String DefaultSelectedColumnKey => "Code";
        protected override Boolean DefaultSelectedIsDesc => false;
        public override String Title => AppResource.LBL_NUMBERSERIES;
        public override String RowIdKey => "ID";

        public override async Task<DataSet> GetDataAsync()
        {
            var models = await _numberSeriesQueries.GetNumberSeriesAsync();
            // The set is kept in the base class's _dataSet as well as being returned.
            return _dataSet = models.Select(d => new { d.ID, d.Code, d.Name, d.Inactive, d.Prefix, d.NoOfDigit, d.LastUsed }).ToDataSet();
        }

        public override OperationPermission GetOperationPermissions(IDictionary<String, Object> rowData)
        {
            // An empty row dictionary means nothing is selected, so only New is offered; any
            // selected row offers Edit, Copy and Delete but not New.
            return rowData.Count > 0 ? OperationPermission.Edit | OperationPermission.Copy | OperationPermission.Delete : OperationPermission.New;
        }

        public override DetailContext GenerateDataContextForRowWithId(Int32 rowId, Boolean _IsCopy)
        {
            var rows = GetCurrentDataView().Table.Rows.Cast<DataRow>().ToArray();
            // Row ID 0 is a new record with no place in the grid, so its index is -1; the (Int32)
            // cast unboxes, so the ID column must hold Int32 values.
            var index = rowId == 0 ? -1 : rows.GetIndexOf(r => (Int32)r["ID"] == rowId);
            return new DetailContext { GridRows = rows, CurrentRowIndex = index, GridController = this, ID = rowId, IsCopy = _IsCopy };
        }
    }
}
