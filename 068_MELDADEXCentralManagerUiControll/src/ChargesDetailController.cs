/*
 * Loads one charge record into a detail view, writes the edited fields back, validates them and
 * saves them in a transaction. InitializeAsync must run first: it stores the view, fills the tax
 * list and loads either a new model or the stored record. TrySaveOrGetErrorMessageAsync copies the
 * view into that model, returns the first validation message, or inserts or updates it. It then
 * refreshes and reselects the parent grid through bgp. InitializeByDataRowAsync and
 * RefreshDataAsync reload the view from the row and ID held in bgp.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using MELDADEX.APP.Resources;
using MELDADEX.Central.Manager.ViewModels;
using static MELDADEX.Central.Manager.Interfaces.Extensions.ArrayExtensions;
using MELDADEX.Central.Manager.Services.Extensions;
using MELDADEX.Central.Manager.Interfaces;
using MELDADEX.Central.Manager.Interfaces.Data;
using MELDADEX.Central.Models.Item;

namespace MELDADEX.Central.Manager.UiControllers
{
	public class ChargesDetailController : BaseDetailController<DetailContext>
	{
		readonly IMiscellaneousQueries _miscQueries;

		readonly IDataProvider _data;

		readonly IChargesQueries _queries;

		readonly IChargesCommands _commands;

		readonly IMeldadexLogger _logger;

		readonly ISyncGuidGenerator _syncGuidGenerator;

		/// <summary>
		/// Model being edited; it stays null until InitializeAsync has run, and the save path uses
		/// that null to reject early calls.
		/// </summary>
		ChargesModel _charges;

		IChargesDetailViewModel _view;

		public ChargesDetailController(IMiscellaneousQueries miscQueries, IDataProvider data, IChargesQueries queries, IChargesCommands commands, IMeldadexLogger logger, ISyncGuidGenerator syncGuidGenerator)
		{
			_miscQueries = miscQueries;
			_data = data;
			_queries = queries;
			_commands = commands;
			_logger = logger;
			_syncGuidGenerator = syncGuidGenerator;
		}

		public async Task InitializeAsync(IChargesDetailViewModel view, DetailContext context)
		{
			_view = view;

			SetContext(context);

			{
				// The tax list is loaded before the record so the view has its choices when
				// TaxGroupID is set below.
				var data = await _miscQueries.GetIdAndNameForItemTaxesAsync();
				_view.ItemTax = data.ToArray();
			}

			if (context.IsNew)
			{
				// A new record gets a fresh sync GUID and keeps ID 0, which later makes the save
				// path insert rather than update.
				_charges = new ChargesModel { SyncGuid = _syncGuidGenerator.GenerateSyncGuid((ushort)SyncDatabaseId.HQ) };
			}
			else
			{
				// The grid row is selected before the record is fetched, so the grid follows the
				// record shown in the detail view.
				bgp.GridController.SelectRecordWithID(context.ID);
				_charges = await _queries.GetChargesByIdAsync(context.ID);
			}

			_view.Code = _charges.Code;
			_view.ExtCode = _charges.ExtCode;
			_view.Description = _charges.Description;
			_view.ExtendedDescription = _charges.ExtendedDescription;
			_view.TaxGroupID = _charges.TaxGroupID;

			_charges.Priority = _view.Priority;
			_charges.Assignment = _view.Assignment;
			_view.Inactive = _charges.Inactive;
		}

		void AssignCurrentChargesFieldsFromView()
		{
			// ExtCode, Priority and Assignment are written as fixed values here, not read from the
			// view.
			_charges.Code = _view.Code;
			_charges.ExtCode = "0";
			_charges.Description = _view.Description;
			_charges.ExtendedDescription = _view.ExtendedDescription;
			_charges.TaxGroupID = _view.TaxGroupID;

			_charges.Priority = 0;
			_charges.Assignment = 0;
			_charges.Inactive = _view.Inactive;
		}

		async Task<string> ValidateOrGetErrorMessageAsync()
		{
			// Checks run in order and only the first failure is returned; a null Code stops here
			// before the length checks call Count on it.
			if (string.IsNullOrEmpty(_charges.Code))
				return string.Format(CentralResource.MSG_BLANK_NOTALLOW, AppResource.FRM_SELECT_CODE);

			// Count is the LINQ character count, so a 26-character code fails with the limit 25
			// inserted into the message.
			if (_charges.Code.Count() > 25)
				return string.Format(CentralResource.LBL_FIELDLENGTH_VALIDATION, AppResource.FRM_SELECT_CODE, "25");

			if (_charges.Description.Count() > 30)
				return string.Format(CentralResource.LBL_FIELDLENGTH_VALIDATION, AppResource.FLD_ITEM_DESC, "30");

			if (_charges.ExtendedDescription.Count() > 255)
				return string.Format(CentralResource.LBL_FIELDLENGTH_VALIDATION, AppResource.ITEM_COLCAP_EXTDESC, "255");

			// The record's own ID goes with the code; for a new record that ID is 0.
			if (await _queries.HasOtherChargesWithCodeAsync(_charges.ID, _charges.Code))
				return string.Format(AppResource.MSG_NOT_UNIQUE, AppResource.FRM_SELECT_CODE);


			return null;
		}

		public async Task<string> TrySaveOrGetErrorMessageAsync()
		{
			// A null model means InitializeAsync has not completed, which is reported as an
			// exception rather than a message.
			if (_charges == null)
				throw new InvalidOperationException(APP.Resources.CentralResource.MSG_CALLCONTROLLER_ASYNCMETHOD);

			AssignCurrentChargesFieldsFromView();

			var msg = await ValidateOrGetErrorMessageAsync();
			if (msg != null)
				return msg;

			using (var context = await _data.StartTransactionContextAsync())
			{
				try
				{
					// ID 0 marks a record not yet stored; the insert returns a model that replaces
					// the current one, so the grid reselects it by its new ID.
					if (_charges.ID == 0)
					{
						_charges = await _commands.InsertChargesAsync(context, _charges);
					}
					else
					{
						await _commands.UpdateChargesAsync(context, _charges);
					}

					await context.EndTransactionAsync();
				}
				catch (Exception err)
				{
					// The error is recorded on the context before it is disposed, then logged and
					// rethrown, so the grid refresh below is skipped.
					context.Error = err;
					await _logger.LogErrorAsync(err);
					throw;
				}

			}

			// After commit the grid is reloaded and bgp is rebuilt from the fresh rows, so its row
			// index matches the saved record.
			await bgp.GridController.RefreshDataAsync();
			bgp.GridController.SelectRecordWithID(_charges.ID);
			bgp.SetFrom(bgp.GridController.GenerateDataContextForRowWithId(_charges.ID, false));

			return null;
		}

		/// <summary>
		/// Reruns InitializeAsync with the context held in bgp, reloading the record and the tax
		/// list.
		/// </summary>
		public async Task RefreshDataAsync() => await InitializeAsync(_view, bgp);

		protected override Task InitializeByDataRowAsync(int rowIndex)
		{
			// An index outside the grid rows leaves everything unchanged; with three rows, index 3
			// is ignored.
			if (rowIndex < 0 || rowIndex >= bgp.GridRows.Length)
				return Task.FromResult(0);

			// The row index and ID are stored in bgp before InitializeAsync reads them as its
			// context.
			var selected = bgp.GridRows[bgp.CurrentRowIndex = rowIndex];
			bgp.ID = (int)selected["ID"];
			return InitializeAsync(_view, bgp);
		}
	}
}
