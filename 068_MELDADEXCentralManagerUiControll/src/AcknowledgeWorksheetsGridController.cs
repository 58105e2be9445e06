/*
 * Supplies the grid of worksheets awaiting acknowledgement. GetDataAsync loads them through
 * GetWorkSheetForAcknowledge and converts them to a DataSet kept in the inherited _dataSet field.
 * The overrides give the title, use ID as row key and sort by Style ascending by default.
 * GenerateDataContextForRowWithId maps a chosen row ID to its position among the current rows for
 * the detail view, and GetOperationPermissions grants add alone for empty row data and add, update
 * and copy otherwise.
 */
using MELDADEX.Central.Manager.ViewModels;
using System.Data;
using System.Threading.Tasks;
using MELDADEX.Central.Manager.Services.Extensions;
using MELDADEX.Central.Models;
using MELDADEX.Central.Manager.IoC;
using System.Linq;
using System.Collections.Generic;
using MELDADEX.Central.Manager.ViewModels.Enums;
using MELDADEX.Central.Manager.Interfaces.Data;
using MELDADEX.Central.Manager.Interfaces.Extensions;
using MELDADEX.APP.Resources;

namespace MELDADEX.Central.Manager.UiControllers
{
    public class AcknowledgeWorksheetsGridController : BaseGridController
    {
        private readonly IWorksheetQueries _WorksheetQueries;

        public AcknowledgeWorksheetsGridController(IWorksheetQueries WorksheetQueries)
        {
            _WorksheetQueries = WorksheetQueries;
        }

        public override string Title
        {
            get { return CentralResource.MNU_ACKNOWLEDGEWORKSHEETS; }
        }

        public override string RowIdKey
        {
            get { return nameof(WorksheetModel.ID); }
        }

        protected override string DefaultSelectedColumnKey
        {
            get { return nameof(WorksheetModel.Style); }
        }

        protected override bool DefaultSelectedIsDesc
        {
            get { return false; }
        }

        public override DetailContext GenerateDataContextForRowWithId(int rowId, bool _IsCopy)
        {
            // Rows come from the table behind the view, so indexes follow table order rather than
            // the view's sort or filter.
            var rows = GetCurrentDataView().Table.Rows.Cast<DataRow>().ToArray();
            // rowId 0 skips the search and yields -1; other IDs are compared after casting the ID
            // column to int, which throws for DBNull or non-int values.
            var index = rowId == 0
                ? -1
                : rows.GetIndexOf(r => (int)r[nameof(WorksheetModel.ID)] == rowId);

            var rowContext = new DetailContext
            {
                GridRows = rows,
                CurrentRowIndex = index,
                GridController = this,
                ID = rowId,
                IsCopy = _IsCopy
            };

            return rowContext;
        }

        public async override Task<DataSet> GetDataAsync()
        {
            var accounts = await _WorksheetQueries.GetWorkSheetForAcknowledge();

            return _dataSet = accounts.ToDataSet();
        }

        public override OperationPermission GetOperationPermissions(IDictionary<string, object> rowData)
        {
            // An empty rowData allows only adding; any selected row data also allows update and
            // copy.
            return rowData.Count <= 0
                ? OperationPermission.AllowAdd
                : OperationPermission.AllowAdd | OperationPermission.AllowUpdate | OperationPermission.AllowCopy;
        }
    }
}
