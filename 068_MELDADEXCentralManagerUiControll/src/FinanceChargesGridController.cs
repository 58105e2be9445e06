/*
 * Supplies the finance charges grid: its title, the ID column used as the row key, and a default
 * ascending sort on Code. Its rows come from the finance charge queries and are turned into a data
 * set. GenerateDataContextForRowWithId builds a detail context from the rows of the grid's current
 * data view. GetOperationPermissions chooses the allowed actions from whether any row data was
 * passed.
 */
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

namespace MELDADEX.Central.Manager.UiControllers
{
    public class FinanceChargesGridController : BaseGridController
    {
        private readonly IFinanceChargeQueries _financeChargeQueries;

        public FinanceChargesGridController(IFinanceChargeQueries financeChargeQueries)
        {
            _financeChargeQueries = financeChargeQueries;
        }

        #region Public properties

        /// <summary>
        /// Title text comes from the application resources rather than a literal.
        /// </summary>
        public override string Title => AppResource.SUB_MNU_FIN_CHARGES;

        public override string RowIdKey => "ID";

        /// <summary>
        /// Initial sort column; with DefaultSelectedIsDesc false the grid starts in ascending Code
        /// order.
        /// </summary>
        protected override string DefaultSelectedColumnKey => "Code";

        protected override bool DefaultSelectedIsDesc => false;

        public override DetailContext GenerateDataContextForRowWithId(int rowId, bool _IsCopy)
        {
            var rows = GetCurrentDataView().Table.Rows.Cast<DataRow>().ToArray();
            // A rowId of 0 yields -1 with no lookup. Any other rowId uses the index GetIndexOf
            // returns for the row whose ID cell, cast to int, equals rowId.
            var currentRowIndex = rowId == 0 ? -1 : rows.GetIndexOf(r => (int)r["ID"] == rowId);

            // The context carries every current grid row plus the position, so the detail view can
            // move between rows. IsCopy passes the caller's flag through unchanged.
            return new DetailContext
            {
                GridRows = rows,
                CurrentRowIndex = currentRowIndex,
                GridController = this,
                ID = rowId,
                IsCopy = _IsCopy
            };
        }

        #endregion Public properties

        #region Public methods

        public override async Task<DataSet> GetDataAsync()
        {
            var finCharge = await _financeChargeQueries.GetFinanceChargeAsync();
            // The result is stored in the inherited _dataSet field as well as returned.
            return _dataSet = finCharge.ToDataSet();
        }

        public override OperationPermission GetOperationPermissions(IDictionary<string, object> rowData)
        {
            // An empty row dictionary allows only Add. Any non-empty one allows Add, Edit and
            // Delete combined as flags.
            if (rowData.Count <= 0)
            {
                return OperationPermission.Add;
            }
            else
            {
                return OperationPermission.Add | OperationPermission.Edit | OperationPermission.Delete;
            }
        }

        #endregion Public methods
    }
}
