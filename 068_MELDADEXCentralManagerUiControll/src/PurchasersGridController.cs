/*
 * Fills the purchasers grid with purchasers from the query service, dropping those with ID 0 or
 * below. Each remaining purchaser becomes a DataSet row of ID, Code, Name, Telephone, Inactive and
 * EmailAddress, sorted by Code ascending by default. The ID column keys the rows, and
 * GenerateDataContextForRowWithId finds a row's index by it to build the context a detail screen
 * opens with.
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

namespace MELDADEX.Central.Manager.UiControllers
{
	public class PurchasersGridController : BaseGridController
	{
        #region Dependencies

        private readonly IPurchaserQueries _purchaserQueries;

        #endregion

		public PurchasersGridController(IPurchaserQueries purchaserQueries)
        {
            _purchaserQueries = purchaserQueries;
		}

		protected override string DefaultSelectedColumnKey
		{
			get { return "Code"; }
		}

		protected override bool DefaultSelectedIsDesc
		{
			get { return false; }
		}

		public override string Title
		{
			get { return AppResource.MERCH_PURCHASERS; }
		}

		public override string RowIdKey
		{
			get { return "ID"; }
		}

		public override async Task<DataSet> GetDataAsync()
		{
			var models = await _purchaserQueries.GetPurchasersAsync();
			return _dataSet = models
				.Where(x=>x.ID > 0)
				.Select(d => new
				{
					d.ID,
					d.Code,
					d.Name,
					d.Telephone,
					d.Inactive,
					d.EmailAddress
				})
				.ToDataSet();
		}

		public override OperationPermission GetOperationPermissions(IDictionary<string, object> rowData)
		{
			return rowData.Count > 0
				? OperationPermission.Edit | OperationPermission.Copy | OperationPermission.Delete
				: OperationPermission.New;
		}

		public override DetailContext GenerateDataContextForRowWithId(int rowId, bool _IsCopy)
		{
			var rows = GetCurrentDataView().Table.Rows.Cast<DataRow>().ToArray();
			// ID 0 stands for a new record and gets index -1 without a search; other IDs are
			// looked up among all rows of the view's underlying table.
			var rowIndex = rowId == 0 ? -1 : rows.GetIndexOf(r => (int)r["ID"] == rowId);
			return new DetailContext { GridRows = rows, CurrentRowIndex = rowIndex, GridController = this, ID = rowId, IsCopy = _IsCopy };
		}
	}
}
