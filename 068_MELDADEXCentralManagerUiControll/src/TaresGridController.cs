/*
 * Supplies the tares grid. GetDataAsync fetches all tares, keeps only ID, Label, Weight and
 * Percent, and caches the result in the base class's _dataSet. Rows sort by Label ascending by
 * default and are identified by the ID column. GenerateDataContextForRowWithId builds the
 * DetailContext that TaresDetailController uses to load a row and to step through the grid rows.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using MELDADEX.APP.Resources;
using MELDADEX.Central.Manager.Interfaces.Extensions;
using MELDADEX.Central.Manager.Services.Extensions;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Manager.ViewModels.Enums;
using MELDADEX.Central.Manager.Interfaces.Data.Tares;

namespace MELDADEX.Central.Manager.UiControllers
{
	public class TaresGridController : BaseGridController
	{
		private readonly ITaresQueries _taresQueries;

		//constructor injection
		public TaresGridController(ITaresQueries taresQueries)
		{
			_taresQueries = taresQueries;
		}

		protected override string DefaultSelectedColumnKey => "Label";
		protected override bool DefaultSelectedIsDesc => false;
		public override string Title => AppResource.FRM_TARES;
		public override string RowIdKey => "ID";


		public override async Task<DataSet> GetDataAsync()
		{
			var models = await _taresQueries.GetTaresAsync();
			var projectModels = models.Select(d =>
				new
				{
					d.ID,
					d.Label,
					d.Weight,
					d.Percent
				});
			return _dataSet = projectModels.ToDataSet();
		}

		public override OperationPermission GetOperationPermissions(IDictionary<string, object> rowData)
		{
			// With no row selected, only adding is offered; any selected row also allows edit and
			// delete.
			if (rowData.Count <= 0)
			{
				return OperationPermission.AddNew;
			}
			return OperationPermission.AddNew | OperationPermission.Edit | OperationPermission.Delete;
		}

		public override DetailContext GenerateDataContextForRowWithId(int rowId, bool _IsCopy)
		{
			// Rows come from the data view's underlying table, so every loaded row is included
			// whatever the view's current filter or sort.
			var rows = GetCurrentDataView().Table.Rows.Cast<DataRow>().ToArray();
			// Row ID 0 stands for a new record and gives index -1, which TaresDetailController's
			// row navigation ignores. The cast requires the ID column to hold int.
			int index = rowId == 0 ? -1 : rows.GetIndexOf(r => ((int)r["ID"]) == rowId);
			return new DetailContext
			{
				GridRows = rows,
				CurrentRowIndex = index,
				GridController = this,
				ID = rowId,
				IsCopy = _IsCopy
			};
		}
	}
}
