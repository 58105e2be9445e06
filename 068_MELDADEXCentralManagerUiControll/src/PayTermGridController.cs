/*
 * Loads every payment term through the query service and turns each one into a DataSet row of ID,
 * Code, ExtCode, Name and Inactive for the base grid, sorted by Code ascending by default. Rows
 * are keyed by the ID column. GenerateDataContextForRowWithId uses that column to find a record's
 * position when it builds the context a detail screen opens with.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using MELDADEX.Central.Manager.Interfaces.Data;
using MELDADEX.Central.Manager.Interfaces.Extensions;
using MELDADEX.Central.Manager.Services.Extensions;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Manager.ViewModels.Enums;

namespace MELDADEX.Central.Manager.UiControllers
{
	public class PayTermGridController : BaseGridController
    {
        private readonly IPayTermQueries _payTermQueries;

		/// <summary>
		/// Column that identifies a row; RowIdKey and the row lookup both use it, so they stay in
		/// step.
		/// </summary>
		protected const string RowIdColumnName = "ID";

		public PayTermGridController(IPayTermQueries payTermQueries)
		{
            _payTermQueries = payTermQueries;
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
			get { return "Payment Terms"; }
		}

		public override string RowIdKey
		{
			get { return RowIdColumnName; }
		}
        
        public override async Task<DataSet> GetDataAsync()
        {
			var models = await _payTermQueries.GetModelsAsync();
			return _dataSet = models
				.Select(d => new
				{
					d.ID,
					d.Code,
					d.ExtCode,
					d.Name,
					d.Inactive,
				})
				.ToDataSet();
		}
		public override OperationPermission GetOperationPermissions(IDictionary<string, object> rowData)
		{
			// A selected row (non-empty rowData) allows Edit, Copy and Delete; with nothing
			// selected only New is offered.
			return rowData.Count > 0 ? OperationPermission.Edit | OperationPermission.Copy | OperationPermission.Delete : OperationPermission.New;
		}

		public override DetailContext GenerateDataContextForRowWithId(int rowId, bool _IsCopy)
		{
			var rows = GetCurrentDataView().Table.Rows.Cast<DataRow>().ToArray();
			var rowIndex = rowId == 0 ? -1 : rows.GetIndexOf(r => (int)r[RowIdColumnName] == rowId);
			return new DetailContext { GridRows =  rows, CurrentRowIndex = rowIndex, GridController = this, ID = rowId, IsCopy = _IsCopy };
		}
	}
}
