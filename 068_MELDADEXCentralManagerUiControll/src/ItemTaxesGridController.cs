/*
 * Supplies the item-tax grid. GetDataAsync fetches all item taxes and keeps only ID, Code and
 * Description, sorted ascending by Code. GenerateDataContextForRowWithId builds the context that
 * ItemTaxesDetailController opens with and rebuilds after a save.
 */
using MELDADEX.Central.Manager.Interfaces.Data;
using MELDADEX.Central.Manager.IoC;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Manager.ViewModels.Enums;
using MELDADEX.Central.Models.Item;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;

using MELDADEX.Central.Manager.Interfaces.Extensions;
using MELDADEX.Central.Manager.Services.Extensions;
namespace MELDADEX.Central.Manager.UiControllers
{
    public class ItemTaxesGridController : BaseGridController
    {
        #region Services Injetion
        private readonly IItemTaxesQueries _itemTaxesQueries;
        #endregion

        #region Constructors

        public ItemTaxesGridController(IItemTaxesQueries itemTaxesQueries)
        {
            _itemTaxesQueries = itemTaxesQueries;       
        }
        #endregion
        #region Views - things that view interacts with

        public override string Title { get { return APP.Resources.AppResource.MERCH_ITEM_TAXES; } }

        public override string RowIdKey { get { return "ID"; } }

        #endregion

        #region Abstract implements
        
        protected override string DefaultSelectedColumnKey { get { return "Code"; } }

        protected override bool DefaultSelectedIsDesc { get { return false; } }

        #endregion

        #region Action Method

        public override DetailContext GenerateDataContextForRowWithId(int rowId, bool _IsCopy)
        {
            var currentRows = GetCurrentDataView().Table.Rows.Cast<DataRow>().ToArray();
            // rowId 0 skips the search and gives index -1. Otherwise the row whose ID column
            // equals rowId is looked up.
            var currentRowIndex = rowId == 0 ? -1 : currentRows.GetIndexOf(r => (int)r["ID"] == rowId);
            return new DetailContext
            {
                GridRows = currentRows,
                GridController = this,
                CurrentRowIndex = currentRowIndex,
                ID = rowId,
                IsCopy = _IsCopy
            };
        }

        public override OperationPermission GetOperationPermissions(IDictionary<string, object> rowData)
        {
            // With no row only creation is allowed. With a row, viewing, updating and creating are
            // all allowed.
            return rowData.Count <= 0 ? OperationPermission.Create : OperationPermission.View | OperationPermission.Update | OperationPermission.Create;
        }

        public async override Task<DataSet> GetDataAsync()
        {

            var data = await _itemTaxesQueries.GetItemTaxes();

            // These three columns are all the grid shows. The result is kept in _dataSet as well
            // as returned.
            return _dataSet = data.Select(d => new
            {
                d.ID,
                d.Code,
                d.Description
            }).ToDataSet();
        }
        #endregion
    }
}
