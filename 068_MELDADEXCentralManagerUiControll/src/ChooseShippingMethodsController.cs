/*
 * Fills a shipping-method picker grid from the DataSet returned by IShippingMethodsManager, sorted
 * by Code ascending. The default BasicFilter shows only rows whose Inactive is 0, unless the view
 * model supplies a non-empty filter of its own. Detail contexts are found by matching the integer
 * ID column.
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
    public sealed class ChooseShippingMethodsController : BaseGridController
    {
        private readonly IShippingMethodsManager _shippingMethodsManager;

        public override string Title { get; } = AppResource.LBL_SHIP_METHOD;
        public override string RowIdKey { get; } = "ID";
        public ChooseShippingMethodsController(IShippingMethodsManager shippingMethodsManager)
        {
            _shippingMethodsManager = shippingMethodsManager;
        }

        protected override string DefaultSelectedColumnKey => "Code";

        protected override bool DefaultSelectedIsDesc => false;

        /// <summary>
        /// Because this expression contains "Inactive", the combined
        /// IGridController.BaseBasicFilter leaves it out when the base filter also mentions
        /// Inactive.
        /// </summary>
        protected override string BasicFilter { get; set; } = "Inactive = 0";
        public override async Task<DataSet> GetDataAsync()
        {
            return await _shippingMethodsManager.GetDataSetShippingMethodsAsync();
        }

        public override DetailContext GenerateDataContextForRowWithId(int rowId, bool _IsCopy)
        {
            // Scans the underlying table rather than the filtered view. When no row has the
            // requested ID, CurrentRowIndex is -1 and ID still holds rowId.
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
