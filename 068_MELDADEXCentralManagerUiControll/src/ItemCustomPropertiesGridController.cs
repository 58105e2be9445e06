/*
 * Supplies the grid of item custom properties. GetDataAsync loads them through the query service
 * and turns a five-field projection into a DataSet. GenerateDataContextForRowWithId packages the
 * currently viewed rows and the chosen row's position into a DetailContext for the detail screen.
 * GetOperationPermissions decides which actions apply to the selection.
 */
using System;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using MELDADEX.Central.Manager.Interfaces;
using MELDADEX.Central.Manager.Interfaces.Data;
using MELDADEX.Central.Manager.Interfaces.Extensions;
using MELDADEX.Central.Manager.Services.Extensions;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Manager.ViewModels.Enums;
using MELDADEX.Central.Models;

namespace MELDADEX.Central.Manager.UiControllers
{
    public class ItemCustomPropertiesGridController : BaseGridController
    {
        private readonly IItemCustomPropertyQueries _itemCustomPropertyQueries;

        public ItemCustomPropertiesGridController(IItemCustomPropertyQueries itemCustomPropertyQueries)
        {
            _itemCustomPropertyQueries = itemCustomPropertyQueries;
        }

        public override string Title => "Item Properties";
        public override string RowIdKey => "ID";
        /// <summary>
        /// The grid first opens sorted by Name in ascending order.
        /// </summary>
        protected override string DefaultSelectedColumnKey => "Name";
        protected override bool DefaultSelectedIsDesc => false;

        public override DetailContext GenerateDataContextForRowWithId(int rowId, bool _IsCopy)
        {
            // Enumerating the DataView gives its rows, so row indexes follow the view's sort and
            // filter.
            var rows = GetCurrentDataView().Cast<DataRowView>().Select(v => v.Row).ToArray();
            // A rowId of 0 skips the search and gives index -1, so the context points at no grid
            // row. Any other id is looked up by the ID column in view order; for example, id 7
            // sitting in the third sorted row gives index 2.
            var indexOfRowWithId = rowId == 0
                ? -1
                : rows.GetIndexOf(r => (int)r["ID"] == rowId);

            return new DetailContext
            {
                GridRows = rows,
                CurrentRowIndex = indexOfRowWithId,
                GridController = this,
                ID = rowId,
                IsCopy = _IsCopy
            };
        }

        public override async Task<DataSet> GetDataAsync()
        {
            var ItemCustomProperty = await _itemCustomPropertyQueries.GetItemCustomPropertiesAsync();
            
            // The projection keeps only these five properties for the DataSet, including ID, which
            // RowIdKey names and the row lookup above reads. The result is also stored in the
            // inherited _dataSet field as well as being returned.
            return _dataSet = ItemCustomProperty.Select(
                d => new
                {
                    d.ID,
                    d.Name,
                    d.Type,
                    d.TypeName,
                    d.Inactive
                }).ToDataSet();
        }

        public override OperationPermission GetOperationPermissions(System.Collections.Generic.IDictionary<string, object> rowData)
        {
            // With any row data, Add, Copy and View are allowed; with none, only Add is.
            return rowData.Count > 0
                     ? OperationPermission.Add | OperationPermission.Copy | OperationPermission.View
                     : OperationPermission.Add;
            
        }
    }
}
