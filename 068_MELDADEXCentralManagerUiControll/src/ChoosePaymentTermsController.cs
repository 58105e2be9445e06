/*
 * Fills a payment-terms picker grid from the DataSet returned by IPaymentTermsManager. It sorts by
 * Code ascending and hides inactive rows unless the view model supplies another filter. Detail
 * contexts are found by matching the integer ID column against the requested row id.
 */
using System;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using MELDADEX.APP.Resources;
using MELDADEX.Central.Manager.Interfaces;
using MELDADEX.Central.Manager.Interfaces.Data;
using MELDADEX.Central.Manager.Interfaces.Extensions;
using Unity;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Manager.ViewModels.Enums;
using Infragistics.Win.UltraWinGrid;
using MELDADEX.Central.Manager.IoC;
using MELDADEX.Central.Manager.Services.Extensions;

namespace MELDADEX.Central.Manager.UiControllers
{
    public sealed class ChoosePaymentTermsController : BaseGridController
    {
        private readonly IPaymentTermsManager _paymentTermsManager;

        public override string Title { get; } = "Payment Terms";
        public override string RowIdKey { get; } = "ID";
        public ChoosePaymentTermsController(IPaymentTermsManager paymentTermsManager)
        {
            _paymentTermsManager = paymentTermsManager;
        }

        protected override string DefaultSelectedColumnKey => "Code";

        protected override bool DefaultSelectedIsDesc => false;

        /// <summary>
        /// Limits the list to rows whose Inactive is 0, unless the view model supplies its own
        /// BasicFilter. Because it mentions Inactive, the combined base filter leaves it out when
        /// the base filter does too.
        /// </summary>
        protected override string BasicFilter { get; set; } = "Inactive =0";
        public override async Task<DataSet> GetDataAsync()
        {
            // The DataSet is returned as-is, with no conversion step.
            return await _paymentTermsManager.GetDataSetPaymentTermsAsync();
        }

        /// <summary>
        /// Scans the underlying table rows, ignoring the view's filter and sort, and casts each ID
        /// to int. When no row matches, CurrentRowIndex is -1 while ID still carries rowId, so a
        /// detail form receives the id without a current row.
        /// </summary>
        public override DetailContext GenerateDataContextForRowWithId(int rowId, bool _IsCopy)
        {
            var rows = GetCurrentDataView().Table.Rows.Cast<DataRow>().ToArray();
            var keyValueIndex = rows
              .Select((r, i) => Tuple.Create(i, r))
              .FirstOrDefault(t => (int)t.Item2["ID"] == rowId);
            var dataModel = new DetailContext()
            {
                GridRows = rows,
                CurrentRowIndex = keyValueIndex?.Item1 ?? -1,
                GridController = this,
                ID = rowId,
                IsCopy = _IsCopy,
            };
            return dataModel;
        }
    }
}
