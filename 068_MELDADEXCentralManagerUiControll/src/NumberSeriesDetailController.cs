/*
 * Edits one number series in a detail screen tied to a grid. InitializeAsync either starts a new
 * model or selects the grid row and loads the stored series, then copies its fields to the view.
 * TrySaveOrGetErrorMessageAsync copies the view back, validates the code, inserts or updates
 * inside a transaction, then refreshes the grid and rebuilds the context from the saved row.
 * RefreshDataAsync and row navigation both rerun InitializeAsync with the current context.
 */
using System;
using System.Threading.Tasks;
using MELDADEX.APP.Resources;
using MELDADEX.Central.Manager.Interfaces;
using MELDADEX.Central.Manager.Interfaces.Data;
using MELDADEX.Central.Manager.Interfaces.Extensions;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Models;

namespace MELDADEX.Central.Manager.UiControllers
{
	/// <summary>
	/// Loads one number series into the detail view and saves it back. InitializeAsync must run
	/// before TrySaveOrGetErrorMessageAsync, because only it sets _numberSeries.
	/// </summary>
	public sealed class NumberSeriesDetailController : BaseDetailController<DetailContext>
	{
		private readonly IDataProvider _data;
		private readonly INumberSeriesQueries _queries;
		private readonly INumberSeriesCommands _commands;
		private readonly IMeldadexLogger _logger;
		private readonly ISyncGuidGenerator _syncGuidGenerator;

		private NumberSeriesModel _numberSeries;
		private INumberSeriesDetailViewModel _view;

		public NumberSeriesDetailController(IDataProvider data, INumberSeriesQueries queries, INumberSeriesCommands commands, IMeldadexLogger logger, ISyncGuidGenerator syncGuidGenerator)
		{
			_data = data;
			_queries = queries;
			_commands = commands;
			_logger = logger;
			_syncGuidGenerator = syncGuidGenerator;
		}

		public async Task InitializeAsync(INumberSeriesDetailViewModel view, DetailContext context)
		{
			_view = view;
			SetContext(context);

			// A new series has ID 0, which routes the save to insert.
			if (context.IsNew)
			{
				_numberSeries = new NumberSeriesModel
				{
					SyncGuid = _syncGuidGenerator.GenerateSyncGuid(0)
				};
			}
			else
			{
				Context.GridController.SelectRecordWithID(context.ID);
				_numberSeries = await _queries.GetNumberSeriesByIdAsync(context.ID);
			}

			_view.Code = _numberSeries.Code;
			_view.Name = _numberSeries.Name;
			_view.Inactive = _numberSeries.Inactive;
			_view.Prefix = _numberSeries.Prefix;
			_view.NoofDigit = _numberSeries.NoOfDigit;
			_view.LastUsed = _numberSeries.LastUsed;
		}

		public async Task<string> TrySaveOrGetErrorMessageAsync()
		{
			if (_numberSeries == null)
			{
				throw new InvalidOperationException(CentralResource.MSG_CALLCONTROLLER_ASYNCMETHOD);
			}

			// Code is trimmed before the blank and uniqueness checks, so a code of only spaces
			// counts as blank and " A1 " is stored as "A1".
			_numberSeries.Code = _view.Code.Trim();
			_numberSeries.Name = _view.Name;
			_numberSeries.Inactive = _view.Inactive;
			_numberSeries.Prefix = _view.Prefix;
			_numberSeries.NoOfDigit = _view.NoofDigit;
			_numberSeries.LastUsed = _view.LastUsed;

			if (string.IsNullOrEmpty(_numberSeries.Code))
			{
				return string.Format(CentralResource.MSG_BLANK_NOTALLOW, AppResource.COL_CAP_CODE);
			}
			// Uniqueness is checked against other series, excluding this one by ID; a new series
			// still has ID 0 at this point.
			if (await _queries.HasOtherNumberSeriesWithCodeAsync(_numberSeries.ID, _numberSeries.Code))
			{
				return string.Format(AppResource.MSG_NOT_UNIQUE, AppResource.COL_CAP_CODE);
			}

			using (var context = await _data.StartTransactionContextAsync())
			{
				try
				{
					if (_numberSeries.ID == 0)
					{
						// Insert returns the stored model, which replaces _numberSeries so that
						// its new ID is used for the grid selection below.
						_numberSeries = await _commands.InsertNumberSericesAsync(context, _numberSeries);
					}
					else
					{
						await _commands.UpdateNumberSericesAsync(context, _numberSeries);
					}

					await context.EndTransactionAsync();
				}
				catch (Exception ex)
				{
					context.Error = ex;
					await _logger.LogErrorAsync(ex);
					// Unlike the validation failures above, a storage failure is logged and
					// rethrown rather than returned as text.
					throw;
				}
			}

			// Reached only after a successful save: the grid is reloaded, the saved row is
			// selected, and the context is rebuilt from that row.
			await Context.GridController.RefreshDataAsync();
			Context.GridController.SelectRecordWithID(_numberSeries.ID);
			Context.SetFrom(Context.GridController.GenerateDataContextForRowWithId(_numberSeries.ID, false));

			return null;
		}

		public async Task RefreshDataAsync()
		{
			await InitializeAsync(_view, Context);
		}

		protected override Task InitializeByDataRowAsync(int rowIndex)
		{
			// An index outside the loaded rows leaves the view and context unchanged.
			if (rowIndex < 0 || rowIndex >= Context.GridRows.Length)
			{
				return Task.FromResult(0);
			}

			// Records the new current row index and takes the ID from the row's "ID" column before
			// reloading.
			var row = Context.GridRows[Context.CurrentRowIndex = rowIndex];
			Context.ID = (int)row["ID"];

			return InitializeAsync(_view, Context);
		}
	}
}
