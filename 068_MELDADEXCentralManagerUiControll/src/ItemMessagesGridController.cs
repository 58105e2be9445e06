/*
 * Supplies the grid of item messages. GetDataAsync loads all messages through the query interface
 * and projects each one to ID, Title, AgeLimit and Message columns in a DataSet stored in
 * _dataSet. The grid sorts by Title ascending by default. Add is always permitted, and View and
 * Delete are added only when row data is present. It also builds the DetailContext for the detail
 * controller and captures the visible rows in view order, so detail navigation follows the grid.
 */
using System;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using MELDADEX.APP.Resources;
using MELDADEX.Central.Manager.Interfaces.Data.ItemMessages;
using MELDADEX.Central.Manager.Interfaces.Extensions;
using MELDADEX.Central.Manager.Services.Extensions;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Manager.ViewModels.Enums;

namespace MELDADEX.Central.Manager.UiControllers
{
    public class ItemMessagesGridController : BaseGridController
    {
        private readonly IItemMessageQueries _itemMessageQueries;

        public ItemMessagesGridController(IItemMessageQueries itemMessageQueries)
        {
            _itemMessageQueries = itemMessageQueries;
        }

        protected override String DefaultSelectedColumnKey => "Title";
        protected override Boolean DefaultSelectedIsDesc => false;
        public override String Title => AppResource.FRM_NAME_ITEM_MSG;
        // This one it has to match the DB, unless we change it to follow the localized names
        public override String RowIdKey => "ID";

        public override async Task<DataSet> GetDataAsync()
        {
            var messages = await _itemMessageQueries.GetItemMessagesAsync();
            // The anonymous projection fixes the column names, so "ID" here must match RowIdKey
            // and the row["ID"] lookups.
            return _dataSet = messages.Select(d => new { d.ID, d.Title, d.AgeLimit, d.Message }).ToDataSet();
        }

        public override OperationPermission GetOperationPermissions(System.Collections.Generic.IDictionary<String, Object> rowData)
        {
            var permissions = OperationPermission.Add;
            // An empty row dictionary means no row is selected, which leaves only Add.
            return (rowData.Count > 0) ? (permissions | OperationPermission.View | OperationPermission.Delete) : permissions;
        }

        public override DetailContext GenerateDataContextForRowWithId(Int32 rowId, Boolean _IsCopy)
        {
            // The rows are taken from the DataView, so the rows and the index below follow
            // the view's sort and filter.
            var rows = GetCurrentDataView().Cast<DataRowView>().Select(v => v.Row).ToArray();
            // Row ID 0 is a new record with no row, so it gets index -1. The detail controller
            // treats that index as out of range.
            var index = rowId == 0 ? -1 : rows.GetIndexOf(r => (Int32)r["ID"] == rowId);

            return new DetailContext
            {
                GridRows = rows,
                CurrentRowIndex = index,
                GridController = this,
                IsCopy = _IsCopy,
                ID = rowId,
            };
        }
    }
}
