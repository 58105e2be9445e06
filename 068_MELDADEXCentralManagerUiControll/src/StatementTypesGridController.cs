/*
 * Backs the statement-types list grid. GetDataAsync fetches statement types from the query service
 * and turns them into a DataSet. GenerateDataContextForRowWithId wraps the current view's rows
 * into a DetailContext for opening a detail form. GetOperationPermissions decides which edit
 * actions a row allows.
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
using MELDADEX.Central.Models.ARModel;

namespace MELDADEX.Central.Manager.UiControllers
{
    public class StatementTypesGridController : BaseGridController
    {
        private readonly IStatementTypeQueries _statementTypeQueries;

        public StatementTypesGridController(IStatementTypeQueries statementTypeQueries)
        {
            _statementTypeQueries = statementTypeQueries;
        }

        public override string Title { get { return AppResource.SUB_MNU_STAT_TYPES; } }

        public override string RowIdKey { get { return "ID"; } }

        protected override string DefaultSelectedColumnKey { get { return "Code"; } }

        protected override bool DefaultSelectedIsDesc { get { return false; } }

        public override DetailContext GenerateDataContextForRowWithId(int rowId, bool _IsCopy)
        {
            var currentGridView = GetCurrentDataView();
            var gridRows = currentGridView.Table.Rows.Cast<DataRow>().ToArray();
            // A rowId of 0 means there is no existing record, so the index is -1; otherwise the
            // index is found by matching rowId against each row's "ID" column.
            var rowIndex = rowId == 0
                ? -1
                : gridRows.GetIndexOf(r => (int) r["ID"] == rowId);

            return new DetailContext
            {
                GridRows = gridRows,
                CurrentRowIndex = rowIndex,
                GridController = this,
                ID = rowId,
                IsCopy = _IsCopy
            };

        }

        public override async Task<DataSet> GetDataAsync()
        {
            var rows = await _statementTypeQueries.GetStatementTypeAsync();
            // The result is kept in the inherited _dataSet field as well as returned to the
            // caller.
            return _dataSet = rows.ToDataSet();
        }

        public override OperationPermission GetOperationPermissions(IDictionary<string, object> rowData)
        {
            // An empty row dictionary means no row is selected, so only inserting is offered; any
            // non-empty row gets insert, update and delete whatever its values.
            if (rowData.Count <= 0)
            {
                return OperationPermission.Insert;
            }
            return OperationPermission.Insert | OperationPermission.Update | OperationPermission.Delete;
        }

    }
}
