/*
 * Lists the shipping services of one carrier in a grid. SetCarrierID chooses the carrier and
 * returns this controller, so the call can be chained. GetDataAsync then loads that carrier's
 * services and turns their ID, carrier ID, name, flags, all fifteen value/charge pairs and sync
 * GUID into DataSet columns kept in the inherited _dataSet. Rows sort by Name ascending and are
 * keyed by ID.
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
    public class ShippingServicesGridController : BaseGridController
    {
        #region Fields

        private readonly IShippingServiceQueries _payTermQueries;
        /// <summary>
        /// Stays 0 until SetCarrierID is called; GetDataAsync queries with whatever value it holds
        /// at that moment.
        /// </summary>
        private int carrierID = 0;

        #endregion

        public ShippingServicesGridController(IShippingServiceQueries payTermQueries)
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
            get { return "Shipping Services"; }
        }

        public override string RowIdKey
        {
            get { return "ID"; }
        }

        public override async Task<DataSet> GetDataAsync()
        {
            // The carrier ID is read here on each call, so calling SetCarrierID changes the rows
            // returned by the next load.
            var salesTaxModels = await _payTermQueries.GetShippingServiceByCarrierAsync(carrierID);
            var results = _dataSet = salesTaxModels
                .Select(d => new { d.ID, d.CarrierID, d.Name, d.ChargeByWeight, d.Interpolate, d.Value1, d.Charge1, d.Value2, d.Charge2, d.Value3, d.Charge3, d.Value4, d.Charge4, d.Value5, d.Charge5, d.Value6, d.Charge6, d.Value7, d.Charge7, d.Value8, d.Charge8, d.Value9, d.Charge9, d.Value10, d.Charge10, d.Value11, d.Charge11, d.Value12, d.Charge12, d.Value13, d.Charge13, d.Value14, d.Charge14, d.Value15, d.Charge15, d.SyncGuid })
                .ToDataSet();

            return results;
        }

        /// <summary>
        /// Only stores the ID; nothing reloads until GetDataAsync runs again.
        /// </summary>
        public ShippingServicesGridController SetCarrierID(int carrierID)
        {
            this.carrierID = carrierID;
            return this;
        }

        /// <summary>
        /// KLUDGE: Because we need to handle detail permissions
        /// </summary>
        public override OperationPermission GetOperationPermissions(System.Collections.Generic.IDictionary<string, object> rowData)
        {
            // Only an empty dictionary yields None; any non-empty row data yields ReadWrite.
            if (rowData.Count <= 0) return OperationPermission.None;

            return OperationPermission.ReadWrite;
        }

        public override DetailContext GenerateDataContextForRowWithId(int rowId, bool _IsCopy)
        {
            var rows = GetCurrentDataView().Table.Rows.Cast<DataRow>().ToArray();
            // ID 0 marks a new record and gets index -1; any other ID gets the position where
            // GetIndexOf finds the matching ID column.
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

        /// <summary>
        /// Overridden with an empty body, so a request to select a record leaves this grid's
        /// selection as it was.
        /// </summary>
        public override void SelectRecordWithID(object recordId)
        {
        }
    }
}
