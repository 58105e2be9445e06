/*
 * Lists sales taxes in a grid. GetDataAsync loads every tax model, keeps ten of its fields as
 * DataSet columns, and stores the set in the inherited _dataSet. Rows sort by Code ascending by
 * default and are keyed by the ID column. GenerateDataContextForRowWithId reads that ID back to
 * build the context a detail screen uses to page through the same rows.
 */
using MELDADEX.APP.Resources;
using MELDADEX.Central.Manager.Interfaces.Data;
using MELDADEX.Central.Manager.Interfaces.Extensions;
using MELDADEX.Central.Manager.Services.Extensions;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Manager.ViewModels.Enums;
using MELDADEX.Central.Models.Item;
using System.Data;
using System.Linq;
using System.Threading.Tasks;

namespace MELDADEX.Central.Manager.UiControllers
{
    public class SalesTaxesGridController : BaseGridController
    {
        private readonly ISalesTaxesQueries _salesTaxesQueries;

        public SalesTaxesGridController(ISalesTaxesQueries salesTaxesQueries)
        {
            _salesTaxesQueries = salesTaxesQueries;
        }

        public override string Title
        {
            get { return AppResource.MERCH_SALES_TAXES; }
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

        public override DetailContext GenerateDataContextForRowWithId(int rowId, bool _IsCopy)
        {
            var rows = GetCurrentDataView().Table.Rows.Cast<DataRow>().ToArray();
            // An ID of 0 stands for a new record, which has no row, so its index is -1. Any other
            // ID gets the position GetIndexOf finds for the row whose ID column matches; the int
            // cast works because GetDataAsync fills that column from the model's ID.
            var index = rowId == 0
                ? -1
                : rows.GetIndexOf(r => ((int)r["ID"]) == rowId);

            return new DetailContext
            {
                GridRows = rows,
                GridController = this,
                CurrentRowIndex = index,
                ID = rowId,
                IsCopy = _IsCopy,
            };
        }

        /// <summary>
        /// KLUDGE: Because we need to handle detail permissions
        /// </summary>
        public override OperationPermission GetOperationPermissions(System.Collections.Generic.IDictionary<string, object> rowData)
        {
            // Permission depends only on whether row data is present. An empty dictionary gives
            // None, and every non-empty one gives ReadWrite whatever its values.
            if (rowData.Count <= 0) return OperationPermission.None;

            return OperationPermission.ReadWrite;
        }

        public override async Task<DataSet> GetDataAsync()
        {
            var salesTaxModels = await _salesTaxesQueries.GetSalesTaxes();
            // The anonymous type's property names become the column names, which is why the ID and
            // Code keys used in this class exist.
            var results = _dataSet = salesTaxModels
                .Select(d => new { d.ID, d.Code, d.Description, d.FixedAmount, d.Percentage, d.UsePartialDollar, d.ItemMaximum, d.IncludePreviousTax, d.ItemMinimum, d.ApplyOverMinimum })
                .ToDataSet();

            return results;
        }
    }
}
