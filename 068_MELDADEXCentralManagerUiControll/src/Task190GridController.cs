/*
 * Backs the Task190 grid, which lists item quantities beside their edited copies and lets the user
 * commit the changes. GetDataAsync loads the models for the store chosen in _viewModel, or for all
 * stores when StoreID is not positive, and caches them in _dataSet. CommittedDataAsync scans the
 * cached rows, gathers those whose new quantity or new committed quantity differs from the stored
 * value, writes them in one transaction and reloads the grid. ShowDifferentOnly narrows the grid
 * through BasicFilter to rows whose DifferentQuantity is nonzero.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using MELDADEX.APP.Resources;
using MELDADEX.Central.Manager.Interfaces.Data;
using MELDADEX.Central.Manager.Interfaces.Data.Taskes;
using MELDADEX.Central.Manager.Services.Extensions;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Manager.ViewModels.Enums;
using MELDADEX.Central.Manager.Interfaces.Extensions;
using MELDADEX.Central.Models.Taskes;
using System;
using System.Windows.Forms;

namespace MELDADEX.Central.Manager.UiControllers
{
	public class Task190GridController : BaseGridController
	{
		private readonly ITask190Queries queries;
		private readonly ITask190Commands commands;
		private readonly IDataProvider dataProvider;

		public override int DefaultStoreIndex { get; set; } = 1;
		public Task190GridController(IDataProvider dataProvider, ITask190Queries queries, ITask190Commands commands)
		{

			this.queries = queries;
			this.dataProvider = dataProvider;
			this.commands = commands;
		}

		public override string Title => CentralResource.LBL_TASK190;

		public override string RowIdKey => "Id";

		/// <summary>
		/// BasicFilter is recomputed on every read, so it reflects this flag's value at the time it
		/// is read.
		/// </summary>
		public bool ShowDifferentOnly { get; set; }

		protected override string DefaultSelectedColumnKey => "ItemLookupCode";

		protected override bool DefaultSelectedIsDesc => false;

		protected override string BasicFilter => GetStoreFilter();


		public override OperationPermission GetOperationPermissions(IDictionary<string, object> rowData)
		{
			if (rowData.Count <= 0)
			{
				return OperationPermission.AddNew;
			}
			return OperationPermission.AddNew | OperationPermission.Edit | OperationPermission.Delete;
		}

		public override async Task<DataSet> GetDataAsync()
		{
			IEnumerable<Task190Model> viewModel = null;
			if (_viewModel.StoreID > 0)
			{
				viewModel = await queries.GetModelsByStoreID(_viewModel.StoreID);
			}
			else
			{
				viewModel = await queries.GetModelsAsync();
			}
			return _dataSet = viewModel.ToDataSet();
		}

		public override DetailContext GenerateDataContextForRowWithId(int rowId, bool _IsCopy)
		{
			// Returns a context with no rows and no ID set.
			return new DetailContext();
		}

		public async Task CommittedDataAsync()
		{
			// The rows the grid shows: a refresh binds the data set itself, a sort or search its first
			// table's view, which both show.
			DataView Dv = _dataSet.Tables[0].DefaultView;
			List<Task190Model> committedModels = new List<Task190Model>();

			foreach (DataRowView dr in Dv)
			{
				// Only rows the data view currently exposes are examined. When StoreID is 0 or less,
				// rows of every store count.
				if (_viewModel.StoreID <= 0 ||
				Convert.ToInt16(dr["StoreId"]) == _viewModel.StoreID)
				{
					// Equals compares the boxed column values, so a row counts as changed when
					// either quantity was edited. For example, Quantity 5 with NewQuantity 5 and
					// QuantityCommitted 2 with NewQuantityCommitted 3 is included.
					if ((dr["NewQuantity"].Equals(dr["Quantity"]) == false) ||
						(dr["NewQuantityCommitted"].Equals(dr["QuantityCommitted"]) == false))
					{
						// Only the ID and the two new values are set. The casts expect the ID as
						// int and both new quantities as double.
						var model = new Task190Model
						{
							ID = (int)dr["ID"],
							Quantity = (double)dr["NewQuantity"],
							QuantityCommitted = (double)dr["NewQuantityCommitted"]
						};
						committedModels.Add(model);
					}
				}
			}

			// When no row changed, no transaction is opened, but the grid is still refreshed.
			if (committedModels.Count > 0)
			{
				// The wait cursor covers only the database write.
				Application.UseWaitCursor = true;
				using (var context = await dataProvider.StartTransactionContextAsync())
				{
					// All changed rows go through one call inside one transaction.
					await commands.UpdateQuantity(context, committedModels);
					await context.EndTransactionAsync();
				}
				Application.UseWaitCursor = false;
			}

			// Reloading makes the grid show the stored values after the write.
			await RefreshDataAsync();
		}

		private string GetStoreFilter()
		{
			List<string> filters = new List<string>();
			if (ShowDifferentOnly)
			{
				filters.Add("DifferentQuantity <> 0");
			}

			// Filters are joined with AND. With the flag off the list is empty and the filter is
			// an empty string.
			return string.Join(" AND ", filters);
		}

	}
}
