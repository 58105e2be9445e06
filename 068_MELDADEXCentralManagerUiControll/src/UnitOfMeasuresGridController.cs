/*
 * Lists units of measure in a grid with ID, Code, Name and Inactive columns, sorted by Code
 * ascending by default. It builds the detail context for a row by looking up that row's position
 * in the currently loaded table.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using Infragistics.Win.UltraWinGrid;
using MELDADEX.Central.Manager.Interfaces.Data.UOM;
using MELDADEX.Central.Manager.Interfaces.Extensions;
using MELDADEX.Central.Manager.Services.Extensions;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Manager.ViewModels.Enums;
using MELDADEX.Central.Models;
using MELDADEX.APP.Resources;

namespace MELDADEX.Central.Manager.UiControllers
{
	public class UnitOfMeasuresGridController : BaseGridController
	{
		private IUOMQueries _UOMQueries;

		public UnitOfMeasuresGridController(IUOMQueries UOMQueries)
		{
			_UOMQueries = UOMQueries;
		}

		public override string Title
		{
			get { return AppResource.ITEM_PURCH_UOM; }
		}

		public override string RowIdKey
		{
			get { return "ID"; }
		}

		protected override string DefaultSelectedColumnKey
		{ 
			get
			{
				return "Code";
			}
		}
		protected override bool DefaultSelectedIsDesc
		{ 
			get
			{
				return false ;
			}
		}
		
		public override DetailContext GenerateDataContextForRowWithId(int rowId,bool _IsCopy)
        {
            DataRow[] rows = GetCurrentDataView().Table.Rows.Cast<DataRow>().ToArray();
            // rowId 0 gives index -1, the new-record case. Otherwise the index is that of the row
            // whose ID column equals rowId.
            int rowIndex = rowId == 0 ? -1 : rows.GetIndexOf(r => ((int)r["ID"]) == rowId);
            return new DetailContext
            {
                GridRows = rows,
                GridController = this,
                CurrentRowIndex = rowIndex,
                ID = rowId,
                IsCopy = _IsCopy
            };
        }
		
		public override async Task<DataSet> GetDataAsync()
		{
			var POA_UOMModels = await _UOMQueries.GetUnitOfMeasures();
			// Projects each model into four columns, caches the resulting DataSet in _dataSet and
			// returns it.
			return _dataSet = POA_UOMModels
				.Select(d => new
				{
					d.ID,
					d.Code,
					d.Name,
					d.Inactive,
				})
				.ToDataSet();

		}
		
		public override OperationPermission GetOperationPermissions(IDictionary<string, object> rowData)
		{
			// An empty row selection allows only adding. Any selected row gets the default
			// permissions.
			if (rowData.Count <= 0)
			{
				return OperationPermission.CanAdd;
			}

			return OperationPermission.CanDefault;
		}
	}
}
