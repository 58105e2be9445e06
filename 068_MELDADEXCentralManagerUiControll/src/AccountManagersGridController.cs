/*
 * Supplies the grid screen for account managers. The constructor-injected query service feeds
 * GetDataAsync, whose result becomes a DataSet that is both returned and kept in the inherited
 * _dataSet field. Title, row key (ID) and default sort (Code, ascending) come from the overridden
 * properties. GenerateDataContextForRowWithId maps a row ID to its position among the current rows
 * for the detail view, and GetOperationPermissions grants actions by whether row data is present.
 */
using MELDADEX.Central.Manager.ViewModels;
using System.Data;
using System.Threading.Tasks;
using MELDADEX.Central.Manager.Services.Extensions;
using MELDADEX.Central.Models;
using MELDADEX.APP.Resources;
using MELDADEX.Central.Manager.IoC;
using System.Linq;
using System.Collections.Generic;
using MELDADEX.Central.Manager.ViewModels.Enums;
using MELDADEX.Central.Manager.Interfaces.Data;
using MELDADEX.Central.Manager.Interfaces.Extensions;
using MELDADEX.Central.Models.ARModel;

namespace MELDADEX.Central.Manager.UiControllers
{
    public class AccountManagersGridController : BaseGridController
    {
        private readonly IAccountManagerQueries _accountManagerQueries;

        public AccountManagersGridController(IAccountManagerQueries accountManagerQueries)
        {
            _accountManagerQueries = accountManagerQueries;
        }

        public override string Title
        {
            get { return AppResource.SUB_MNU_ACC_MANAGERS; }
        }

        public override string RowIdKey
        {
            get { return nameof(AR_AccountManagerModel.ID); }
        }

        protected override string DefaultSelectedColumnKey
        {
            get { return nameof(AR_AccountManagerModel.Code); }
        }

        protected override bool DefaultSelectedIsDesc
        {
            get { return false; }
        }

        public override DetailContext GenerateDataContextForRowWithId(int rowId, bool _IsCopy)
        {
            // Takes rows from the table under the view rather than the view itself, so the order
            // is the table's and not the grid's current sort or filter.
            var rows = GetCurrentDataView().Table.Rows.Cast<DataRow>().ToArray();
            // rowId 0 yields -1 with no search; otherwise the ID column is cast to int for
            // comparison, which throws when a row holds DBNull or another type.
            var index = rowId == 0
                ? -1
                : rows.GetIndexOf(r => (int)r[nameof(AR_AccountManagerModel.ID)] == rowId);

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
            var accounts = await _accountManagerQueries.GetAccountManagerAsync();

            // The DataSet is assigned to the inherited field and returned in one expression, so
            // the caller and the base class hold the same instance.
            return _dataSet = accounts.ToDataSet();
        }

        public override OperationPermission GetOperationPermissions(IDictionary<string, object> rowData)
        {
            // An empty rowData allows only adding; a non-empty one allows add, update and copy.
            return rowData.Count <= 0
                ? OperationPermission.AllowAdd
                : OperationPermission.AllowAdd | OperationPermission.AllowUpdate | OperationPermission.AllowCopy;
        }
    }
}
