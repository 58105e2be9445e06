/*
 * Supplies the departments list grid by loading departments as ID, Code and Name rows, sorted by
 * Code ascending by default. It builds the DetailContext that a detail form receives for a chosen
 * row. That context carries every grid row plus the row's index, so the form can step between
 * rows. GetDataAsync also caches its DataSet in _dataSet, which GenerateDataContextFromDataSet
 * reloads before searching.
 */
using MELDADEX.Central.Manager.Interfaces.Data;
using MELDADEX.Central.Manager.Services.Extensions;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Models.Item;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using MELDADEX.Central.Manager.ViewModels.Enums;
using MELDADEX.APP.Resources;
using MELDADEX.Central.Manager.Interfaces.Extensions;

namespace MELDADEX.Central.Manager.UiControllers
{
    public class DepartmentsGridController : BaseGridController
    {
        private readonly IDepartmentQueries _departmentQueries;

        public DepartmentsGridController(IDepartmentQueries departmentQueries)
        {
            _departmentQueries = departmentQueries;
        }

        protected override string DefaultSelectedColumnKey => "Code";
        protected override bool DefaultSelectedIsDesc => false;

        public override string Title => AppResource.MERCH_DEPT;

        public override string RowIdKey => "ID";


        public override async Task<DataSet> GetDataAsync()
        {
            var departments = await _departmentQueries.GetDepartmentsAsync();
            return _dataSet = departments.Select(d => new { d.ID, d.Code, d.Name }).ToDataSet();
        }

        /// <summary>
        /// New is always allowed. Edit and Delete are added only when the row data has at least one
        /// entry, so an empty selection allows only New.
        /// </summary>
        public override OperationPermission GetOperationPermissions(IDictionary<string, object> rowData)
        {
            var permissions = OperationPermission.New;
            if(rowData.Count > 0)
                permissions |= OperationPermission.Edit | OperationPermission.Delete;

            return permissions;
        }

        public override DetailContext GenerateDataContextForRowWithId(int rowId, bool _IsCopy)
        {
            var gridRows = GetCurrentDataView().Table.Rows.Cast<DataRow>().ToArray();
            // ID 0 gives -1 for a new record; otherwise this is the position of the matching row.
            // For example, IDs 3, 8 and 11 with a rowId of 11 give index 2.
            var currentRowIndex = (rowId == 0)? -1 : gridRows.GetIndexOf(r => (int)r["ID"] == rowId);

            return new DetailContext
            {
                GridRows = gridRows,
                CurrentRowIndex = currentRowIndex,
                GridController = this,
                ID = rowId,
                IsCopy = _IsCopy
            };
        }

        public override DetailContext GenerateDataContextFromDataSet(KeyValuePair<string, object> fieldNameAndValue, bool isCopy=false)
        {
            // Blocks on GetDataAsync through Task.Run so the lookup runs against freshly loaded
            // data.
            _dataSet = Task.Run(async () => await GetDataAsync()).GetAwaiter().GetResult();

            var gridRows = _dataSet.Tables[0].Rows.Cast<DataRow>().ToArray();
            // A field name that is not a column gives null rather than a context.
            if (!_dataSet.Tables[0].Columns.Contains(fieldNameAndValue.Key))
                return null;

            // Values are compared as strings, so an int 7 matches "7", and the first matching row
            // wins. If none matches, the index is -1, and Convert.ToInt32 of null gives an ID of
            // 0.
            var rowIndexAndRow = gridRows.Select((r, i) => Tuple.Create(i, r))
                .FirstOrDefault(t => Convert.ToString(t.Item2[fieldNameAndValue.Key]) == Convert.ToString(fieldNameAndValue.Value));
           
            return new DetailContext
            {
                GridRows = gridRows,
                CurrentRowIndex = rowIndexAndRow?.Item1 ?? -1,
                GridController = this,
                ID = Convert.ToInt32(rowIndexAndRow?.Item2["ID"]),
                IsCopy = isCopy
            };
        }
    }
}
