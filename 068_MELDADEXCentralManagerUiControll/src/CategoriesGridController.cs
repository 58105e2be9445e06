/*
 * Shows category views from ICategoryQueries, sorted by Code ascending, and opens detail records
 * as child contexts whose ParentID is the row's DepartmentID. Existing rows can be edited but not
 * deleted, while an empty row dictionary allows inserting only. Besides the ID-based lookup, it
 * can reload the data and locate a row by any column value.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using MELDADEX.APP.Resources;
using MELDADEX.Central.Manager.Interfaces.Data.Categories;
using MELDADEX.Central.Manager.Interfaces.Extensions;
using MELDADEX.Central.Manager.IoC;
using MELDADEX.Central.Manager.Services.Extensions;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Manager.ViewModels.Enums;
using Unity;
using Infragistics.Win.UltraWinGrid;


namespace MELDADEX.Central.Manager.UiControllers
{
    public class CategoriesGridController : BaseGridController
    {
        private readonly ICategoryQueries _queries;

        protected override string DefaultSelectedColumnKey => "Code";
        protected override bool DefaultSelectedIsDesc =>  false;

        public override string Title => AppResource.MERCH_CATEGORY;
        public override string RowIdKey => "ID";

        public CategoriesGridController(ICategoryQueries queries)
        {
            _queries = queries;
        }

        /// <summary>
        /// Stores the converted result in _dataSet as well as returning it.
        /// </summary>
        public override async Task<DataSet> GetDataAsync()
        {
            var result = await _queries.GetCategoryViewsAsync();
            return _dataSet = result.ToDataSet();
        }

        /// <summary>
        /// A non-empty row dictionary gets All with the Delete bit flipped off by XOR. An empty one
        /// gets Insert only.
        /// </summary>
        public override OperationPermission GetOperationPermissions(IDictionary<string, object> rowData)
        {
            return rowData.Count > 0
                ? OperationPermission.All ^ OperationPermission.Delete
                : OperationPermission.Insert;
        }

        public override DetailContext GenerateDataContextForRowWithId(int rowId, bool _IsCopy)
        {
            var rows = GetCurrentDataView().Table.Rows.Cast<DataRow>().ToArray();
            // A rowId of 0 means a new record, so it gets no row index and a ParentID of 0.
            // Otherwise the row is found by its ID in the underlying table, not the filtered view.
            var rowIndex = rowId == 0 ? -1 : rows.GetIndexOf(r => (int)r["ID"] == rowId);
            var parentId = rowId == 0 ? 0 : (int)rows[rowIndex]["DepartmentID"];
            var dataModel = new ChildDetailContext()
            {
                GridRows = rows,
                CurrentRowIndex = rowIndex,
                GridController = this,
                ID = rowId,
                ParentID = parentId,
                IsCopy = _IsCopy,
            };
            return dataModel;
        }
        /// <summary>
        /// Reloads the data by blocking on GetDataAsync, which replaces _dataSet, and then matches
        /// a row by comparing column values as strings. ID is the matched row's ID, or 0 when
        /// nothing matches, since Convert.ToInt32 of null is 0. ParentID is taken from DepartmentID
        /// only when ID is non-zero. For example, Code "A1" found at index 4 with ID 12 and
        /// DepartmentID 3 gives index 4, ID 12 and ParentID 3.
        /// </summary>
        public override DetailContext GenerateDataContextFromDataSet(KeyValuePair<string, object> fieldNameAndValue, bool isCopy = false)
        {
            _dataSet = Task.Run(async () => await GetDataAsync()).GetAwaiter().GetResult();
            var rows = _dataSet.Tables[0].Rows.Cast<DataRow>().ToArray();
            if (!_dataSet.Tables[0].Columns.Contains(fieldNameAndValue.Key))
            {
                return null;
            }

            var keyValueIndex = rows
                .Select((r, i) => Tuple.Create(i, r))
                .FirstOrDefault(t => Convert.ToString(t.Item2[fieldNameAndValue.Key]) == Convert.ToString(fieldNameAndValue.Value));

            var parentId = Convert.ToInt32(keyValueIndex?.Item2["ID"]);
            var rowIndex = keyValueIndex?.Item1 ?? -1;
            var parentIdFromIndex = parentId == 0 ? 0 : (int)rows[rowIndex]["DepartmentID"];

            var dataModel = new ChildDetailContext()
            {
                GridRows = rows,
                CurrentRowIndex = rowIndex,
                GridController = this,
                ID = parentId,
                ParentID = parentIdFromIndex,
                IsCopy = isCopy
            };
            return dataModel;
        }
    }
}
