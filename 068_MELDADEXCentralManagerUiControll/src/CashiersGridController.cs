/*
 * Supplies the cashier grid with rows loaded from the cashier queries, narrows them to the store
 * chosen in the view model, and decides which operations a selected row allows. GetDataAsync loads
 * every cashier and flattens each one into a row shape with an extra display-only Store column. It
 * converts the result to a DataSet and keeps it in _dataSet. BasicFilter turns the view model's
 * StoreID into a row filter expression through StoreFilter. GenerateDataContextForRowWithId
 * packages the rows currently visible in the grid so a detail screen can page through them.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;

using MELDADEX.APP.Resources;
using MELDADEX.APP.Common;
using MELDADEX.Central.Manager.Interfaces.Extensions;
using MELDADEX.Central.Manager.Services.Extensions;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Manager.ViewModels.Enums;
using MELDADEX.Central.Manager.Interfaces.Data.Sercurity;

namespace MELDADEX.Central.Manager.UiControllers
{
    public class CashiersGridController : BaseGridController
    {
        private readonly ICashierQueries _cashierQueries;

        public CashiersGridController(ICashierQueries cashierQueries)
        {
            _cashierQueries = cashierQueries;
        }
        protected override string BasicFilter
        {
            get
            {
                // Reads _viewModel directly, so the view model must be set before the grid asks
                // for its filter.
                return StoreFilter(_viewModel.StoreID);
            }
        }
        protected override string DefaultSelectedColumnKey
        {
            get
            {
                return "Number";
            }
        }

        protected override bool DefaultSelectedIsDesc
        {
            get
            {
                return false;
            }
        }

        public override string Title
        {
            get
            {
                return CentralResource.LBL_STORE_USERS;
            }
        }


        public override string RowIdKey
        {
            get
            {
                return "AutoID";
            }
        }
        
        public override async Task<DataSet> GetDataAsync()
        {                  
            var cashiers = await _cashierQueries.GetAllAsync();
            // Store is a text column for display: StoreID 0 becomes an empty string and StoreID 5
            // becomes "5". The numeric StoreID is kept as well because the filter expressions
            // compare against it.
            return _dataSet = cashiers.Select(d => new
            {
                d.AutoID,
                Store = d.StoreID == 0 ? string.Empty : d.StoreID.ToString(),
                d.StoreID,
                d.Number,
                d.Name,
                d.POSRoleName,
                d.StoreManagerName,
                d.Inactive,
                d.LastUpdated,
                d.FloorLimit,
                d.ReturnLimit,
                d.CashDrawerNumber,
                d.SecurityLevel,
                d.Privileges,
                d.EmailAddress,
                d.FailedLogonAttempts,
                d.MaxOverShortAmount,
                d.MaxOverShortPercent,
                d.Telephone,
                d.PasswordChangedDate,
                d.PasswordResetFlag
            }).ToDataSet();
        }

        public override OperationPermission GetOperationPermissions(IDictionary<string, object> rowData)
        {
            // A missing view model counts as StoreID 0, which means no store is selected.
            var statusCode = _viewModel?.StoreID ?? 0;
            bool isAccessStoreUser = statusCode > 0;
            bool canCreate = rowData.Count > 0;
            // With no row data and no positive store, only Create is allowed. A positive StoreID,
            // for example 3, gives ViewDetail alone whether or not a row exists. StoreID 0 with a
            // row gives Create, Update and ViewDetail.
            if (canCreate == false && isAccessStoreUser == false)
                return OperationPermission.Create;

            return isAccessStoreUser ? OperationPermission.ViewDetail : OperationPermission.Create | OperationPermission.Update | OperationPermission.ViewDetail;
        }

        public override DetailContext GenerateDataContextForRowWithId(int rowId, bool _IsCopy)
        {
            // The rows come from the current data view, so they follow the grid's active filter
            // and sort, and the index is a position within that visible set.
            var rows = GetCurrentDataView().Cast<DataRowView>().Select(v => v.Row).ToArray();
            // A rowId of 0 means no record, which gives index -1. Otherwise the row is matched on
            // the AutoID column, which RowIdKey also names.
            var rowIndex = rowId == 0 ? -1 : rows.GetIndexOf(r => (int)r["AutoID"] == rowId);
            return new DetailContext()
            {
                GridRows = rows,
                CurrentRowIndex = rowIndex,
                GridController = this,
                ID = rowId,
                IsCopy = _IsCopy
            };
        }

        private string StoreFilter(int storeId)
        {
            // -1 selects cashiers with no store and gives "StoreID=0". 0 gives no filter, so all
            // cashiers show. Any other id, such as 7, gives "StoreID=7".
            switch(storeId)
            {
                case -1:
                    return  "StoreID=" + 0;
                case 0:
                    return string.Empty;
                default:
                    return "StoreID=" + storeId.ToString();
            }            
        }
    }
}
