/*
 * Fills a purchaser picker grid from the DataSet returned by IPurchaseOrderManager, sorted by Code
 * ascending. Inactive rows are hidden by the default BasicFilter unless the view model replaces
 * it. Detail contexts are found by matching the integer ID column to the requested row id.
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

namespace MELDADEX.Central.Manager.UiControllers
{
    public sealed class ChoosePurchaserController : BaseGridController
    {
        private readonly IPurchaseOrderManager _purchaserManager;

        public override string Title { get; } = AppResource.MERCH_PURCHASERS;
        public override string RowIdKey { get; } = "ID";
        public ChoosePurchaserController(IPurchaseOrderManager purchaserManager)
        {
            _purchaserManager = purchaserManager;
        }

        protected override string DefaultSelectedColumnKey => "Code";

        protected override bool DefaultSelectedIsDesc => false;

        /// <summary>
        /// Because this expression contains "Inactive", the combined
        /// IGridController.BaseBasicFilter drops it whenever the base filter also mentions
        /// Inactive.
        /// </summary>
        protected override string BasicFilter { get; set; } = "Inactive = 0";
        public override async Task<DataSet> GetDataAsync()
        {
            return await _purchaserManager.GetDataSetPurchaseOrdersAsync();
        }

        public override DetailContext GenerateDataContextForRowWithId(int rowId, bool _IsCopy)
        {
            // Rows come from the underlying table, so the index ignores filtering and sorting. A
            // missing ID leaves CurrentRowIndex at -1 but keeps the requested ID.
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
