/*
 * Supplies the grid of charges: its title, ID column, default sort by Code, the rows shown and the
 * actions allowed per row. GetDataAsync reduces each charge to six columns and caches the set, and
 * GenerateDataContextForRowWithId builds the context a detail controller opens with.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using MELDADEX.APP.Resources;
using MELDADEX.Central.Manager.ViewModels;
using static MELDADEX.Central.Manager.Interfaces.Extensions.ArrayExtensions;
using MELDADEX.Central.Manager.Interfaces;
using MELDADEX.Central.Manager.Interfaces.Data;
using MELDADEX.Central.Manager.ViewModels.Enums;
using MELDADEX.Central.Manager.Services.Extensions;
using MELDADEX.Central.Models.Item;
using static MELDADEX.Central.Manager.ViewModels.Enums.OperationPermission;

namespace MELDADEX.Central.Manager.UiControllers
{
	public class ChargesGridController : BaseGridController
	{
		readonly IChargesQueries _chargesQueries;

		public ChargesGridController(IChargesQueries chargesQueries)
		{
			_chargesQueries = chargesQueries;
		}

		public override string Title => AppResource.MERCH_CHARGES;
		public override string RowIdKey => "ID";

		protected override string DefaultSelectedColumnKey => "Code";
		protected override bool DefaultSelectedIsDesc => false;

		public override DetailContext GenerateDataContextForRowWithId(int rowId, bool _IsCopy)
		{
			DataRow[] rows = GetCurrentDataView().Table.Rows.Cast<DataRow>().ToArray();
			// An ID of 0 is a new record, so the index is -1; otherwise the first row whose ID
			// column matches is located.
			var currentRowIndex = rowId == 0 ? -1 : rows.GetIndexOf(r => (int)r["ID"] == rowId);

			return new DetailContext { GridRows = rows, GridController = (IParentGridManipulator) this, CurrentRowIndex = currentRowIndex, ID = rowId, IsCopy = _IsCopy };
		}

		public async override Task<DataSet> GetDataAsync()
		{
			var datatable = await _chargesQueries.GetChargesAsync();
			// Only these six columns reach the grid, and the result is kept in _dataSet as well as
			// returned.
			return _dataSet = datatable.Select(d => new { d.ID, d.Code, d.Description, d.Inactive, d.ExtendedDescription, d.TaxGroupID }).ToDataSet();
		}

		/// <summary>
		/// An empty row dictionary allows only Add; any row data adds Delete and Open.
		/// </summary>
		public override OperationPermission GetOperationPermissions(IDictionary<string, object> rowData) => rowData.Count <= 0 ? Add : Add | Delete | Open;
	}
}
