/*
 * Feeds the stores grid with one row per store, projecting each store onto flat columns. Rows are
 * keyed by AutoID, and the default sort is ascending on ID. GenerateDataContextForRowWithId builds
 * the row-navigation context that detail screens use, and GetStoreList loads a smaller set holding
 * only ID and Name. None of the permissions returned here include Delete.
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
    public class StoresGridController : BaseGridController
    {
        private readonly IStoreQueries _storeQueries;
        
        public StoresGridController(
            IStoreQueries storeQueries)
        {
            _storeQueries = storeQueries;
        }
        protected override string DefaultSelectedColumnKey => "ID";

        protected override bool DefaultSelectedIsDesc => false;

        public override string Title { get { return CentralResource.LBL_STORES; } }

        /// <summary>
        /// Rows are identified by AutoID rather than ID, so record IDs passed to this grid for
        /// selection or lookup are AutoID values.
        /// </summary>
        public override string RowIdKey { get { return "AutoID"; } }

        public override async Task<DataSet> GetDataAsync()
        {
            var StoreList = await _storeQueries.GetAllStoresAsync();

            // The anonymous type's property names become the DataSet column names, so AutoID here
            // is the column that RowIdKey and the row lookup refer to.
            return _dataSet = StoreList.Select(d => new 
            {
                AutoID = d.AutoID,
                Inactive = d.Inactive, 
                ID = d.ID,
                Name = d.Name, 
                StoreCode = d.StoreCode,
                Region = d.Region,
                Address1 = d.Address1,
                Address2 = d.Address2,
                PhoneNumber = d.PhoneNumber,
                FaxNumber = d.FaxNumber,
                City = d.City,
                State = d.State,
                Zip = d.Zip,
                Country = d.Country,
                AccountName = d.AccountName
            })
                .ToDataSet();
        }

        public override OperationPermission GetOperationPermissions(System.Collections.Generic.IDictionary<string, object> rowData)
        {
            if (rowData.Count <= 0)
            {
                return OperationPermission.Add;
            }
            // With row data, stores can be edited or added. With no row data, only Add is allowed.
            return OperationPermission.Edit | OperationPermission.Add;
        }

        public override DetailContext GenerateDataContextForRowWithId(int rowId, bool _IsCopy)
        {
            var rows = GetCurrentDataView().Table.Rows.Cast<DataRow>().ToArray();
            // The lookup matches on AutoID to agree with RowIdKey. rowId 0 gives -1 without
            // searching.
            var rowIndex = rowId == 0
                ? -1
                : rows.GetIndexOf(r => (int)r["AutoID"] == rowId);
            return new DetailContext
            {
                GridRows = rows,
                CurrentRowIndex = rowIndex,
                GridController = this,
                ID = rowId,
                IsCopy = _IsCopy
            };
        }
        public async Task<DataSet> GetStoreList()
        {
            var StoreList = await _storeQueries.GetStoreList();
            // This also assigns _dataSet, so after it runs the stored set holds only the ID and
            // Name columns.
            return _dataSet = StoreList.Select(d => new { ID = d.ID, Name = d.Name}).ToDataSet();
        }
    }
}
