/*
 * Grid controller for currencies, titled from the resource strings and sorted by Description in
 * ascending order. GetDataAsync drops currencies whose ID is not positive and turns the two rates
 * into trimmed decimal strings. Permissions allow only Add when no row data is given, and
 * otherwise Add, Edit and Delete. GenerateDataContextForRowWithId locates the chosen row for the
 * detail screen.
 */
using System;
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
using MELDADEX.Central.Models;

namespace MELDADEX.Central.Manager.UiControllers
{
	public class CurrenciesGridController : BaseGridController
	{
		protected override string DefaultSelectedColumnKey
		{
			get
			{
				return "Description";
			}
		}

		protected override bool DefaultSelectedIsDesc
		{
			get
			{
				return false;
			}
		}

		#region Private Variables

		private readonly ICurrencyQueries _CurrencyQueries;

		public CurrenciesGridController(ICurrencyQueries CurrencyQueries)
		{
			_CurrencyQueries = CurrencyQueries;
		}
		#endregion

		#region Public Properties

		public override string Title
		{
			get
			{
				return AppResource.MERCH_CURRENCIES;
			}
		}

		public override string RowIdKey
		{
			get
			{
				return "ID";
			}
		}
		#endregion

		#region Override Methods
		public override async Task<DataSet> GetDataAsync()
		{
			var queryResult = await _CurrencyQueries.GetCurrenciesAsync();

			// Rows with ID 0 or below are left out of the grid.
			return _dataSet = queryResult.Where(x => x.ID > 0).Select(d => new
			{
				d.ID,
				d.Code,
				d.Description,
				ConversionRate =  d.ConversionRate.HasValue == true ? Math.Round(d.ConversionRate.Value, 10).ToString("f99").TrimEnd('0').TrimEnd('.') : "",
                ExchangeRate = d.ExchangeRate.HasValue == true ? Math.Round(d.ExchangeRate.Value, 10).ToString("f99").TrimEnd('0').TrimEnd('.') : "",
                LocaleID = d.LocaleID
			}).ToDataSet();
		}

		public override OperationPermission GetOperationPermissions(IDictionary<string, object> rowData)
		{		
			// An empty rowData means no row is selected, so only Add is offered.
			if (rowData.Count <= 0)
			{
				return OperationPermission.Add;
			}
			return OperationPermission.Add | OperationPermission.Edit | OperationPermission.Delete;
		}

		public override DetailContext GenerateDataContextForRowWithId(int rowId, bool _IsCopy)
		{
			var rows = GetCurrentDataView().Table.Rows.Cast<DataRow>().ToArray();
			// A rowId of 0 maps straight to index -1 without a search. Other IDs are looked up
			// among the table rows by their int ID column.
			var currentRowIndex = rowId == 0 ? -1 : rows.GetIndexOf(r => (int)r["ID"] == rowId);

			return new DetailContext
			{
				GridRows = rows,
				CurrentRowIndex = currentRowIndex,
				GridController = this,
				ID = rowId,
				IsCopy = _IsCopy
			};
		}
		#endregion
	}
}
