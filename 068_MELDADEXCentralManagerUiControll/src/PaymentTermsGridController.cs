/*
 * Grid controller for payment terms. GetDataAsync loads them through the query service, and the
 * grid is keyed by the ID column and sorted by Code ascending. Each detail context is built from
 * the rows currently shown, so the detail form can step through them.
 */
using MELDADEX.APP.Resources;
using MELDADEX.Central.Manager.Interfaces.Data;
using MELDADEX.Central.Manager.Interfaces.Extensions;
using MELDADEX.Central.Manager.ViewModels;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using Enums = MELDADEX.Central.Manager.ViewModels.Enums;

namespace MELDADEX.Central.Manager.UiControllers
{
    public class PaymentTermsGridController : BaseGridController
    {
        private readonly IPaymentTermQueries _paymentTermQueries;

        public PaymentTermsGridController(IPaymentTermQueries paymentTermQueries)
        {
            _paymentTermQueries = paymentTermQueries;
        }

        public override string Title
        {
            get { return AppResource.FRM_PAY_TERMS; }
        }

        public override string RowIdKey
        {
            get { return "ID"; }
        }

        protected override string DefaultSelectedColumnKey
        {
            get { return "Code"; }
        }

        protected override bool DefaultSelectedIsDesc
        {
            get { return false; }
        }

        /// <summary>
        /// A rowId of 0 means a new record and gives CurrentRowIndex -1; any other rowId is matched
        /// against the ID column, cast to int, of the current view's table.
        /// </summary>
        public override DetailContext GenerateDataContextForRowWithId(int rowId, bool _IsCopy)
        {
            var gridRows = GetCurrentDataView().Table.Rows.Cast<DataRow>().ToArray();
            var currentRowIndex = rowId == 0 ? -1 : gridRows.GetIndexOf(r => (int)r["ID"] == rowId);

            return new DetailContext()
            {
                GridRows = gridRows,
                CurrentRowIndex = currentRowIndex,
                GridController = this,
                ID = rowId,
                IsCopy = _IsCopy
            };
        }

        public override async Task<DataSet> GetDataAsync()
        {
            var dataSet = await _paymentTermQueries.GetPaymentTermAsync();
            // The DataSet is also kept in _dataSet, the base controller's cache, as well as being
            // returned.
            return  _dataSet = dataSet;
        }

        /// <summary>
        /// An empty row dictionary allows only Create; any selected row also allows Edit and Copy.
        /// </summary>
        public override Enums.OperationPermission GetOperationPermissions(System.Collections.Generic.IDictionary<string, object> rowData)
        {
            if (rowData.Count <= 0)
            {
                return Enums.OperationPermission.Create;
            }
            return Enums.OperationPermission.Create | Enums.OperationPermission.Edit | Enums.OperationPermission.Copy;
        }
    }
}
