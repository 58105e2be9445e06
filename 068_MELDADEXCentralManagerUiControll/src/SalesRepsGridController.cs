/*
 * Feeds the sales reps grid with reps from the query service, dropping those with AutoID 0 or
 * below. Each remaining rep becomes a DataSet row of eleven columns, sorted by Number ascending by
 * default. AutoID keys the rows, matching the key the sales rep detail form uses. BasicFilter
 * narrows the rows by the status chosen in the view model.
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
	public class SalesRepsGridController : BaseGridController
    {
        #region Dependencies

        private readonly ISalesRepQueries _SalesRepQueries;

        #endregion

        protected const string RowIdColumnName = "AutoID";

		public SalesRepsGridController(ISalesRepQueries SalesRepQueries)
		{
            _SalesRepQueries = SalesRepQueries;
		}

		protected override string DefaultSelectedColumnKey
		{
			get { return "Number"; }
		}

		protected override bool DefaultSelectedIsDesc
		{
			get { return false; }
		}

		public override string Title
		{
			get { return AppResource.SALESREP_FORM_CAPTION; }
		}

		public override string RowIdKey
		{
			get { return RowIdColumnName; }
		}

		/// <summary>
		/// Builds a filter expression on the Inactive column from the grid status: Active gives
		/// "Inactive=0", Inactive gives "Inactive=1", and Both or any other value gives
		/// "Inactive&gt;-1".
		/// </summary>
		protected override string BasicFilter
		{
			get { return "Inactive" + StatusToInactiveIn(_viewModel.GridStatus); }
		}
        
        public override async Task<DataSet> GetDataAsync()
        {
			var models = await _SalesRepQueries.GetSalesRepsAsync();
			return _dataSet = models
				.Where(x => x.AutoID > 0)
				.Select(d => new
				{
					d.AutoID,
					d.Number,
					d.Name,
					d.Telephone,
					d.LastUpdated,
					d.StoreID,
					d.PercentOfSale,
					d.PercentOfProfit,
					d.FixedRate,
					d.EmailAddress,
					d.Inactive
				})
				.ToDataSet();
		}
		public override OperationPermission GetOperationPermissions(IDictionary<string, object> rowData)
		{
			return rowData.Count > 0 ? OperationPermission.Edit | OperationPermission.Copy | OperationPermission.Delete : OperationPermission.New;
		}

		public override DetailContext GenerateDataContextForRowWithId(int rowId, bool _IsCopy)
		{
			var rows = GetCurrentDataView().Table.Rows.Cast<DataRow>().ToArray();
			// ID 0 stands for a new record and gets index -1; other IDs are searched by AutoID
			// among the rows of the view's underlying table.
			var rowIndex = rowId == 0 ? -1 : rows.GetIndexOf(r => (int)r[RowIdColumnName] == rowId);
			return new DetailContext { GridRows =  rows, CurrentRowIndex = rowIndex, GridController = this, ID = rowId, IsCopy = _IsCopy };
		}

		private string StatusToInactiveIn(StatusInfo status)
		{
			switch (status)
			{
				case StatusInfo.Active:
					return "=0";
				case StatusInfo.Inactive:
					return "=1";
				case StatusInfo.Both:
				default:
					return ">-1";
			}
		}
	}
}
