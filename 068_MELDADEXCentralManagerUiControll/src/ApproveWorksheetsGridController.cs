/*
 * Runs the worksheet-approval grid. It loads worksheets awaiting approval into a DataSet keyed by
 * ID and sorted by Style ascending, and builds the detail context for a chosen row. Once a row is
 * selected, the permissions offer only Approve.
 */
namespace MELDADEX.Central.Manager.UiControllers {
    using System;
    using System.Data;
    using System.Linq;
    using System.Threading.Tasks;
    using Central.Manager.Interfaces.Data;
    using Central.Manager.Interfaces.Extensions;
    using Central.Manager.Services.Extensions;
    using Central.Manager.ViewModels;
    using Central.Manager.ViewModels.Enums;
    using Central.Models;

    public class ApproveWorksheetsGridController : BaseGridController {
        private readonly IWorksheetQueries _WorksheetQueries;

        public ApproveWorksheetsGridController(IWorksheetQueries WorksheetQueries) {
            _WorksheetQueries = WorksheetQueries;
        }
        public override string Title =>
            APP.Resources.CentralResource.LBL_APPROVE_WORKSHEET;

        public override string RowIdKey => "ID";
        protected override string DefaultSelectedColumnKey => "Style";
        protected override bool DefaultSelectedIsDesc => false;

        public override DetailContext GenerateDataContextForRowWithId(int rowId, bool _IsCopy) {
            var gridRows = GetCurrentDataView().Table.Rows.Cast<DataRow>().ToArray();
            // rowId 0 gives -1, a new record. Otherwise it gives the index of the row whose int
            // "ID" matches, counted in table order rather than view order.
            var currentRowIndex = (rowId == 0) ? -1 : gridRows.GetIndexOf(r => (int)r["ID"] == rowId);
            return new DetailContext {
                GridRows = gridRows,
                CurrentRowIndex = currentRowIndex,
                GridController = this,
                ID = rowId,
                IsCopy = _IsCopy
            };
        }

        public override async Task<DataSet> GetDataAsync() {
            var data = await _WorksheetQueries.GetWorkSheetForApprove();
            // Kept in the inherited _dataSet field as well as returned.
            return _dataSet = data.ToDataSet();
        }

        public override OperationPermission GetOperationPermissions(System.Collections.Generic.IDictionary<string, object> rowData)
        {
            // Non-empty row data, such as a selected worksheet, yields only Approve. Empty row
            // data yields All.
            if (rowData.Count > 0)
            {
                return OperationPermission.Approve;
            }
            return OperationPermission.All;
        }
    }
}
