/*
 * Runs the reason-code grid. It fetches reason codes through the injected query service and turns
 * them into a DataSet keyed by the ID column and sorted by Code ascending. For a chosen row it
 * builds the detail context a detail screen opens with, which holds the current rows and the index
 * of that row.
 */
namespace MELDADEX.Central.Manager.UiControllers {
    using System.Data;
    using System.Linq;
    using System.Threading.Tasks;
    using APP.Resources;
    using Central.Manager.Interfaces.Data;
    using Central.Manager.Interfaces.Extensions;
    using Central.Manager.Services.Extensions;
    using Central.Manager.ViewModels;
    using Central.Manager.ViewModels.Enums;

    public class ARReasonCodesGridController : BaseGridController {
        private readonly IAR_ReasonCodeQueries _ar_ReasonCodeQueries;
        public ARReasonCodesGridController(IAR_ReasonCodeQueries ar_ReasonCodeQueries) {
            _ar_ReasonCodeQueries = ar_ReasonCodeQueries;
        }
        public override string Title =>
            AppResource.MERCH_REASONCODES;

        public override string RowIdKey => "ID";
        protected override string DefaultSelectedColumnKey => "Code";
        protected override bool DefaultSelectedIsDesc => false;

        public override DetailContext GenerateDataContextForRowWithId(int rowId, bool _IsCopy) {
            // Rows come from the view's underlying table, not the view, so their order is the
            // table's order and not the grid's current sort.
            var gridRows = GetCurrentDataView().Table.Rows.Cast<DataRow>().ToArray();
            // Row ID 0 stands for a new record and gives index -1, which stops navigation in the
            // detail controllers. Otherwise the row whose "ID", cast to int, equals rowId is
            // found; e.g. rowId 42 in the third row gives 2.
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
            var data = await _ar_ReasonCodeQueries.GetReasonCodesAsync();
            // The DataSet is kept in the inherited _dataSet field as well as returned.
            return _dataSet = data.ToDataSet();
        }

        public override OperationPermission GetOperationPermissions(System.Collections.Generic.IDictionary<string, object> rowData)
        {
            // Any row data offers Find, Add and Edit, as the reason codes grid does. Empty row
            // data offers only Add.
            if (rowData.Count > 0)
            {
                return OperationPermission.Find | OperationPermission.Add | OperationPermission.Edit;
            }
            return OperationPermission.Add;
        }
    }
}
