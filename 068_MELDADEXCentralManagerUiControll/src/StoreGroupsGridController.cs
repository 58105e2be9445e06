/*
 * Supplies the store group list to a grid, reduced to ID, Code and Description columns and sorted
 * by Code ascending by default. It also builds the DetailContext that detail controllers use to
 * move between rows and to re-point themselves after a save. Add is the only permission granted
 * when no row data is given.
 */
using MELDADEX.APP.Resources;
using MELDADEX.Central.Manager.Interfaces.Data;
using MELDADEX.Central.Manager.Interfaces.Extensions;
using MELDADEX.Central.Manager.Services.Extensions;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Manager.ViewModels.Enums;
using System.Data;
using System.Linq;
using System.Threading.Tasks;

namespace MELDADEX.Central.Manager.UiControllers
{
    public class StoreGroupsGridController : BaseGridController
    {
        private readonly IStoreGroupQueries _storeGroupQueries;

        public StoreGroupsGridController(
            IStoreGroupQueries storeGroupQueries)
        {
            _storeGroupQueries = storeGroupQueries;
        }

        public override string Title { get { return CentralResource.LBL_STORE_GROUP; } }

        /// <summary>
        /// This is the same ID column that GenerateDataContextForRowWithId searches when locating a
        /// row.
        /// </summary>
        public override string RowIdKey { get { return "ID"; } }

        protected override string DefaultSelectedColumnKey => "Code";

        protected override bool DefaultSelectedIsDesc => false;

        public override DetailContext GenerateDataContextForRowWithId(int rowId, bool _IsCopy)
        {
            var rows = GetCurrentDataView().Table.Rows.Cast<DataRow>().ToArray();
            // rowId 0 means no existing row and gives -1 without searching. Any other ID gives the
            // index of the matching row among the current view's table rows.
            var rowIndex = rowId == 0
                ? -1
                : rows.GetIndexOf(r => (int)r["ID"] == rowId);
            return new DetailContext
            {
                GridRows = rows,
                GridController = this,
                CurrentRowIndex = rowIndex,
                ID = rowId,
                IsCopy = _IsCopy
            };
        }

        public override OperationPermission GetOperationPermissions(System.Collections.Generic.IDictionary<string, object> rowData)
        {
            // An empty row dictionary allows only Add. Any row data allows Edit, Delete and Add
            // together.
            if (rowData.Count <= 0)
            {
                return OperationPermission.Add;
            }
            return OperationPermission.Edit | OperationPermission.Delete | OperationPermission.Add;
        }

        public override async Task<DataSet> GetDataAsync()
        {
            var StoreGroupModelList = await _storeGroupQueries.GetStoreGroupsAsync();

            // The projected DataSet is kept in _dataSet as well as being returned.
            return _dataSet = StoreGroupModelList
                .Select(d => new { ID = d.ID, Code = d.Code, Description = d.Description })
                .ToDataSet();
        }
    }
}
