/*
 * Supplies the tender types grid. GetDataAsync loads every tender type, projects eleven columns
 * from ID through AllowMultipleEntries into a DataSet and caches it as _dataSet. Rows are keyed by
 * the ID column and sorted by Description ascending by default. GenerateDataContextForRowWithId
 * turns a row ID into a DetailContext that holds all loaded rows and that row's position, which a
 * detail form uses to load records and move between them.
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
	public class TenderTypesGridController : BaseGridController
	{
		private readonly ITenderTypeQueries _tenderTypeQueries;

		//constructor injection
		public TenderTypesGridController(ITenderTypeQueries tenderTypeQueries)
		{
			_tenderTypeQueries = tenderTypeQueries;
		}

		public override string Title => AppResource.MERCH_TENDER_TYPES;

		public override string RowIdKey => "ID";

		protected override string DefaultSelectedColumnKey => "Description";
		protected override bool DefaultSelectedIsDesc => false;

		public override DetailContext GenerateDataContextForRowWithId(int rowId, bool _IsCopy)
		{
			var rows = GetCurrentDataView().Table.Rows.Cast<DataRow>().ToArray();
			// ID 0 means a new record and maps to index -1. An existing ID is looked up in the ID
			// column, whose values the cast requires to be int.
			int index = rowId == 0 ? -1 : rows.GetIndexOf(r => ((int)r["ID"]) == rowId);
			return new DetailContext
			{
				GridRows = rows,
				CurrentRowIndex = index,
				GridController = this, ID = rowId, IsCopy = _IsCopy
			};
		}

		public override async Task<DataSet> GetDataAsync()
		{
			var models = await _tenderTypeQueries.GetTenderTypesAsync();
			// Only these columns reach the grid; any other tender type fields are left out.
			var projectModels = models.Select(d =>
				new
				{
					d.ID,
					d.Description,
					d.Inactive,
					d.DisplayOrder,
					d.AdditionalDetailType,
					d.Code,
					d.Currency,
					d.PreventOverTendering,
					d.DoNotPopCashDrawer,
					d.SignatureRequired,
					d.AllowMultipleEntries
				});
			return _dataSet = projectModels.ToDataSet();
		}

		public override OperationPermission GetOperationPermissions(IDictionary<string, object> rowData)
		{
			// An empty row dictionary means nothing is selected, so only adding is allowed.
			if (rowData.Count <= 0)
			{
				return OperationPermission.AddNew;
			}
			return OperationPermission.AddNew | OperationPermission.Edit | OperationPermission.Delete;
		}
	}
}
