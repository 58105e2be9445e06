/*
 * Lists shipping methods in a grid. GetDataAsync loads them through the shipping-method queries,
 * keeps ID, Code, Name and Inactive as DataSet columns, and stores the set in the inherited
 * _dataSet. Rows sort by Code ascending and are keyed by ID. GenerateDataContextForRowWithId turns
 * an ID into the context a detail screen uses to page through the same rows.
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
    public sealed class ShippingMethodsGridController : BaseGridController
    {
        private readonly IShippingMethodsQueries _shippingMethodsQueries;

        public ShippingMethodsGridController(IShippingMethodsQueries shippingMethodsQueries)
        {
            _shippingMethodsQueries = shippingMethodsQueries;
        }

        protected override string DefaultSelectedColumnKey
        {
            get { return "Code"; }
        }

        protected override bool DefaultSelectedIsDesc
        {
            get { return false; }
        }

        public override string Title
        {
            get { return AppResource.MERCH_SHIPMETHODS; }
        }

        public override string RowIdKey
        {
            get { return "ID"; }
        }

        public override async Task<DataSet> GetDataAsync()
        {
            var shippingMethodsModels = await _shippingMethodsQueries.GetShippingMethodsAsync();
            var results = _dataSet = shippingMethodsModels
                .Select(s => new { s.ID, s.Code, s.Name, s.Inactive })
                .ToDataSet();

            return results;
        }

        /// <summary>
        /// KLUDGE: Because we need to handle detail permissions
        /// </summary>
        public override OperationPermission GetOperationPermissions(System.Collections.Generic.IDictionary<string, object> rowData)
        {
            // Any non-empty row data yields ReadWrite regardless of its contents; only an empty
            // dictionary yields None.
            if (rowData.Count <= 0) return OperationPermission.None;

            return OperationPermission.ReadWrite;
        }

        public override DetailContext GenerateDataContextForRowWithId(int rowId, bool _IsCopy)
        {
            var rows = GetCurrentDataView().Table.Rows.Cast<DataRow>().ToArray();
            // ID 0 marks a new record and gets index -1. For ID 7, the index is wherever
            // GetIndexOf finds the row whose ID column equals 7.
            var index = rowId == 0
                ? -1
                : rows.GetIndexOf(r => ((int)r["ID"]) == rowId);

            return new DetailContext
            {
                GridRows = rows,
                CurrentRowIndex = index,
                GridController = this,
                ID = rowId,
                IsCopy = _IsCopy,
            };
        }

    }
}
