/*
 * Loads one currency record into a detail view, writes the edited fields back, validates them and
 * saves them in a transaction. InitializeAsync must run first to store the view and load a new or
 * stored model. TrySaveOrGetErrorMessageAsync copies the view into the model and returns the first
 * validation message, or else inserts or updates it. It then refreshes and reselects the parent
 * grid through bgp. The row-based reload and RefreshDataAsync reinitialize from the row and ID
 * held in bgp.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using MELDADEX.APP.Resources;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Manager.Services.Extensions;
using MELDADEX.Central.Manager.Interfaces;
using MELDADEX.Central.Manager.Interfaces.Data;
using MELDADEX.Central.Models;
using static MELDADEX.Central.Manager.Interfaces.Extensions.ArrayExtensions;

namespace MELDADEX.Central.Manager.UiControllers
{
	public class CurrencyDetailController : BaseDetailController<DetailContext>
	{
		readonly IMiscellaneousQueries _miscQueries;

		readonly IDataProvider _data;

		readonly ICurrencyQueries _queries;

		readonly ICurrencyCommands _commands;

		readonly IMeldadexLogger _logger;

		readonly ISyncGuidGenerator _syncGuidGenerator;

		CurrencyModel _Currency;

		ICurrencyDetailViewModel _view;

		/// <summary>
		/// Exposes the current model; after an insert it is the model returned by the command,
		/// carrying the new ID.
		/// </summary>
		public CurrencyModel Currency => _Currency;

		public CurrencyDetailController(IMiscellaneousQueries miscQueries, IDataProvider data, ICurrencyQueries queries, ICurrencyCommands commands, IMeldadexLogger logger, ISyncGuidGenerator syncGuidGenerator)
		{
			_miscQueries = miscQueries;
			_data = data;
			_queries = queries;
			_commands = commands;
			_logger = logger;
			_syncGuidGenerator = syncGuidGenerator;
		}

		public async Task InitializeAsync(ICurrencyDetailViewModel view, DetailContext context)
		{
			_view = view;

			SetContext(context);

			if (context.IsNew)
			{
				// A new currency gets a fresh sync GUID and ID 0, which sends the save path to
				// insert.
				_Currency = new CurrencyModel { SyncGuid = _syncGuidGenerator.GenerateSyncGuid((ushort)SyncDatabaseId.HQ) };
			}
			else
			{
				bgp.GridController.SelectRecordWithID(context.ID);
				_Currency = await _queries.GetCurrencyByIdAsync(context.ID);
			}

			_view.Code = _Currency.Code;
			_view.Description = _Currency.Description;
			_view.ExchangeRate = _Currency.ExchangeRate;
			_view.LocaleID = _Currency.LocaleID;
			// ID and HQID are pushed to the view because AssignCurrentCurrencyFieldsFromView reads
			// them back, so the view's ID decides insert or update.
			_view.ID = _Currency.ID;
			_view.HQID = _Currency.HQID;
		}

		void AssignCurrentCurrencyFieldsFromView()
		{
			_Currency.Code = _view.Code;
			_Currency.Description = _view.Description;
			// An unedited rate is the reciprocal of the conversion rate: 4 gives 0.25, and 0 gives
			// 1 instead of dividing by zero.
			_Currency.ExchangeRate = _view.IsExchangeRateEdited ? _view.ExchangeRate : _view.ConversionRate == 0 ? 1 : 1 / _view.ConversionRate;
			_Currency.LocaleID = _view.LocaleID;
			_Currency.ID = _view.ID;
			_Currency.HQID = _view.HQID;
		}

		async Task<string> ValidateOrGetErrorMessageAsync()
		{
			// Blank or whitespace-only code or description fails before the database lookup runs.
			if (string.IsNullOrWhiteSpace(_Currency.Code))
				return string.Format(CentralResource.MSG_BLANK_NOTALLOW, AppResource.FRM_SELECT_CODE);

			if (string.IsNullOrWhiteSpace(_Currency.Description))
				return string.Format(CentralResource.MSG_BLANK_NOTALLOW, AppResource.FLD_ITEM_DESC);

			// A match found by description counts as a duplicate only when its ID differs; a new
			// record has ID 0, so any stored match with a nonzero ID fails.
			var existingCurrency = await _queries.GetByDescriptionAsync(_Currency.Description);

			if (existingCurrency != null && existingCurrency.ID != _Currency.ID)
				return string.Format(AppResource.MSG_NOT_UNIQUE, AppResource.FLD_ITEM_DESC);


			// Length limits are checked after the uniqueness query; Count is the LINQ character
			// count, so a 31-character description fails.
			if (_Currency.Code.Count() > 25)
				return string.Format(CentralResource.LBL_FIELDLENGTH_VALIDATION, AppResource.FRM_SELECT_CODE, "25");

			if (_Currency.Description.Count() > 30)
				return string.Format(CentralResource.LBL_FIELDLENGTH_VALIDATION, AppResource.FLD_ITEM_DESC, "30");

			return null;
		}

		public async Task<string> TrySaveOrGetErrorMessageAsync()
		{
			if (_Currency == null)
				throw new InvalidOperationException("Please first call controller InitializeAsync method");

			AssignCurrentCurrencyFieldsFromView();

			var msg = await ValidateOrGetErrorMessageAsync();
			if (msg != null)
				return msg;

			using (var context = await _data.StartTransactionContextAsync())
			{
				try
				{
					// ID 0 means insert, and the returned model replaces the current one so its
					// new ID is used for reselecting.
					if (_Currency.ID == 0)
					{
						_Currency = await _commands.InsertCurrencyAsync(context, _Currency);
					}
					else
					{
						await _commands.UpdateCurrencyAsync(context, _Currency);
					}

					await context.EndTransactionAsync();
				}
				catch (Exception err)
				{
					// The error is set on the context before disposal, logged and rethrown, so the
					// grid is not refreshed after a failed save.
					context.Error = err;
					await _logger.LogErrorAsync(err);
					throw;
				}

			}

			// The grid is reloaded and bgp rebuilt from the new rows, keeping its row index in
			// step with the saved record.
			await bgp.GridController.RefreshDataAsync();
			bgp.GridController.SelectRecordWithID(_Currency.ID);
			bgp.SetFrom(bgp.GridController.GenerateDataContextForRowWithId(_Currency.ID, false));

			return null;
		}

		public async Task RefreshDataAsync() => await InitializeAsync(_view, bgp);

		protected override Task InitializeByDataRowAsync(int rowIndex)
		{
			// An index outside the grid rows returns a completed task and leaves the loaded record
			// unchanged.
			if (rowIndex < 0 || rowIndex >= bgp.GridRows.Length)
				return Task.FromResult(0);

			var selected = bgp.GridRows[bgp.CurrentRowIndex = rowIndex];
			bgp.ID = (int)selected["ID"];
			return InitializeAsync(_view, bgp);
		}
	}
}
