/*
 * Supplies the discount list grid. It loads every discount as an ID/Description row, sorted by
 * Description ascending by default, and builds the DetailContext a detail controller uses to move
 * between rows.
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
using MELDADEX.Central.Models.Item;

namespace MELDADEX.Central.Manager.UiControllers
{
    public class DiscountsGridController:BaseGridController
    {
        // Fields ###########################################################################################################

        private readonly IDiscountQueries _discountQueries;

        // CONSTRUCTORS #####################################################################################################

        public DiscountsGridController(IDiscountQueries discountQueries)
        {
            _discountQueries=discountQueries;
        }

        // Properties #######################################################################################################

        public override string Title
        {
            get { return AppResource.MERCH_DISCOUNTS; }
        }
        public override string RowIdKey
        {
            get { return nameof(QuantityDiscountModel.ID); }
        }

        protected override string DefaultSelectedColumnKey => nameof(QuantityDiscountModel.Description);
        protected override bool DefaultSelectedIsDesc => false;

        public override async Task<DataSet> GetDataAsync()
        {
            var discounts = await _discountQueries.GetDiscountsAsync();
            // Projects each discount to just ID and Description and caches the result in _dataSet.
            return _dataSet = discounts.Select(d => new { d.ID, d.Description }).ToDataSet();
        }
        public override OperationPermission GetOperationPermissions(IDictionary<string, object> rowData)
        {
            // When no row data is given, only Create is allowed.
            return rowData.Count <= 0 ? OperationPermission.Create : OperationPermission.All;
        }
        public override DetailContext GenerateDataContextForRowWithId(int rowId, bool _IsCopy)
        {
            // DataView.Table returns the underlying table, so rows come in table order rather than
            // the view's sort order.
            var rows = GetCurrentDataView().Table.Rows.Cast<DataRow>().ToArray();
            // A rowId of 0 marks a new record and maps to index -1. Otherwise the index of the row
            // whose ID matches is looked up.
            int index = rowId == 0 ? -1 : rows.GetIndexOf(r => (int)r["ID"] == rowId);
            return new DetailContext
            {
                GridRows = rows,
                GridController = this,
                CurrentRowIndex = index,
                ID = rowId,
                IsCopy = _IsCopy
            };
        }
    }

}
