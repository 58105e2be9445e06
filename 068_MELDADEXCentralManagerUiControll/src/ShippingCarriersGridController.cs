/*
 * Lists shipping carriers in a grid. GetDataAsync loads them through the carrier queries, keeps
 * seven fields as DataSet columns, and stores the set in the inherited _dataSet. Rows sort by Name
 * ascending and are keyed by ID. GenerateDataContextForRowWithId turns an ID into the rows, index
 * and owning grid that a detail screen pages through.
 */
using MELDADEX.APP.Resources;
using MELDADEX.Central.Manager.Interfaces.Data;
using MELDADEX.Central.Manager.Interfaces.Data.ShippingCarriers;
using MELDADEX.Central.Manager.Interfaces.Extensions;
using MELDADEX.Central.Manager.Services.Extensions;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Manager.ViewModels.Enums;
using System.Data;
using System.Linq;
using System.Threading.Tasks;

namespace MELDADEX.Central.Manager.UiControllers
{
    public class ShippingCarriersGridController : BaseGridController
    {
        private readonly IShippingCarrierQueries _payTermQueries;

        public ShippingCarriersGridController(IShippingCarrierQueries payTermQueries)
        {
            _payTermQueries = payTermQueries;
        }

        protected override string DefaultSelectedColumnKey
        {
            get { return "Name"; }
        }

        protected override bool DefaultSelectedIsDesc
        {
            get { return false; }
        }

        public override string Title
        {
            get { return AppResource.SHIPPING_CARRIER_NEW; }
        }

        public override string RowIdKey
        {
            get { return "ID"; }
        }

        public override async Task<DataSet> GetDataAsync()
        {
            // _payTermQueries is an IShippingCarrierQueries, so salesTerms holds carrier models;
            // their property names become the column names.
            var salesTerms = await _payTermQueries.GetModelsAsync();
            var results = _dataSet = salesTerms
                .Select(d => new { d.ID, d.Code, d.LastUpdated, d.Name, d.URL, d.TrackingURL, d.ShippingURL })
                .ToDataSet();

            return results;
        }

        /// <summary>
        /// KLUDGE: Because we need to handle detail permissions
        /// </summary>
        public override OperationPermission GetOperationPermissions(System.Collections.Generic.IDictionary<string, object> rowData)
        {
            // Only an empty dictionary yields None; any non-empty row data yields ReadWrite
            // regardless of its contents.
            if (rowData.Count <= 0) return OperationPermission.None;

            return OperationPermission.ReadWrite;
        }

        public override DetailContext GenerateDataContextForRowWithId(int rowId, bool _IsCopy)
        {
            var rows = GetCurrentDataView().Table.Rows.Cast<DataRow>().ToArray();
            // ID 0 marks a new record and gets index -1. For ID 7, the index is wherever
            // GetIndexOf finds the row whose ID column equals 7 among the current view's table
            // rows.
            var index = rowId == 0
                ? -1
                : rows.GetIndexOf(r => ((int)r["ID"]) == rowId);

            return new DetailContext
            {
                GridRows = rows,
                CurrentRowIndex = index,
                GridController = this,
                ID = rowId,
                IsCopy = _IsCopy
            };
        }
    }
}
