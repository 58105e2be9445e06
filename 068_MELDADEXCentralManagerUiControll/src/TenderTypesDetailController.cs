/*
 * Loads one tender type and its denominations into a detail view, checks the edited values and
 * saves them in a single transaction. InitializeAsync must run first: it sets the view, the detail
 * context and the working model, and it loads the denomination list. The Add and Delete methods
 * change that list in place and hand it back to the view. The save methods copy the view into the
 * model, validate it, write the tender and its denominations, and then refresh and reselect the
 * record in the parent grid. The controller also acts as the parent grid for child denomination
 * detail contexts, which point back to it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using MELDADEX.Central.Manager.Interfaces;
using MELDADEX.Central.Manager.Interfaces.Data;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Manager.ViewModels.Enums;
using MELDADEX.Central.Models;
using MELDADEX.Central.Models.Enums;
using MELDADEX.Central.Models.Interface;
using MELDADEX.APP.Resources;

namespace MELDADEX.Central.Manager.UiControllers
{
	public class TenderTypesDetailController : BaseDetailController<DetailContext>, IParentGridManipulator
	{
		private ITenderDetailsViewModel _view;
		private readonly IDataProvider _data;
		private readonly ITenderTypeQueries _queries;
		private readonly ITenderTypeCommand _commands;
		private readonly IMeldadexLogger _logger;
		private readonly ISyncGuidGenerator _syncGuidGenerator;
		private TenderModel _tenderModel;
		private List<TenderDenominationsModel> _tenderDenominationsModel;

		/// <summary>
		/// Fixed choices for the tender type picker. Each id is the enum's integer value.
		/// </summary>
		private readonly IdAndName[] _tenderTypes = new[]
		{
			GetIdAndName(TenderType.Cash, "Cash"),
			GetIdAndName(TenderType.CreditCard, "Credit Card"),
			GetIdAndName(TenderType.DebitCard, "Debit Card"),
			GetIdAndName(TenderType.Account, "Account"),
			GetIdAndName(TenderType.FoodStamp, "Food Stamp"),
			GetIdAndName(TenderType.ECCashCard, "EC Cash Card"),
			GetIdAndName(TenderType.Voucher, "Voucher"),
			GetIdAndName(TenderType.Other, "Other")
		};

		public TenderTypesDetailController(
			IDataProvider data,
			ITenderTypeQueries queries,
			ITenderTypeCommand commands,
			IMeldadexLogger logger,
			ISyncGuidGenerator syncGuidGenerator)
		{
			_data = data;
			_queries = queries;
			_commands = commands;
			_logger = logger;
			_syncGuidGenerator = syncGuidGenerator;
		}

		#region Savings

		/// <summary>
		/// Copies every editable view field onto _tenderModel before validation and saving.
		/// DoNotPopCashDrawer is stored as the negation of the view's checkbox, and InitializeAsync
		/// negates it back, so a round trip keeps the value. The denomination list is replaced only
		/// when the view supplies one; otherwise the model keeps its current list.
		/// </summary>
		private void AssignCurrentTenderTypeFieldsFromView()
		{
			_tenderModel.Description = _view.Description;
			_tenderModel.Code = _view.Code;
			_tenderModel.AdditionalDetailType = _view.AdditionalDetailType;
			_tenderModel.CurrencyID = _view.CurrencyID;
			_tenderModel.Inactive = _view.Inactive;
			_tenderModel.DisplayOrder = _view.DisplayOrder;
			_tenderModel.ScanCode = _view.ScanCode;
			_tenderModel.RoundToValue = _view.RoundToValue;
			_tenderModel.PreventOverTendering = _view.PreventOverTendering;
			_tenderModel.DoNotPopCashDrawer = !_view.DoNotPopCashDrawer;
			_tenderModel.SignatureRequired = _view.SignatureRequired;
			_tenderModel.AllowMultipleEntries = _view.AllowMultipleEntries;
			_tenderModel.GLAccount = _view.GLAccount;
			_tenderModel.VerificationType = _view.VerificationType;
			_tenderModel.ValidationLine1 = _view.ValidationLine1;
			_tenderModel.ValidationLine2 = _view.ValidationLine2;
			_tenderModel.ValidationLine3 = _view.ValidationLine3;
			_tenderModel.ValidationMask = _view.ValidationMask;
			_tenderModel.MaximumAmount = _view.MaximumAmount;
			_tenderModel.DebitSurcharge = _view.DebitSurcharge;
			_tenderModel.SupportCashBack = _view.SupportCashBack;
			_tenderModel.CashBackLimit = _view.CashBackLimit;
			_tenderModel.CashBackFee = _view.CashBackFee;
			_tenderModel.VerificationType = _view.VerificationType;
			_tenderModel.VerifyViaEDC = _view.VerifyViaEDC;
			if (_view.tenderDenomination != null)
			{
				_tenderModel.tenderDenomination = _view.tenderDenomination;
			}
		}

		/// <summary>
		/// Returns the first failing rule as a user message, or null when all pass. Code is checked
		/// before Description, and both checks run before the database lookup. Lengths count
		/// characters: a Code of 18 characters gives the length message with "17". The final query
		/// checks the tender's ID, Code, Description and ScanCode (cast to int) for conflicts with
		/// other tender types.
		/// </summary>
		private async Task<string> ValidateOrGetErrorMessageAsync()
		{
			if (string.IsNullOrEmpty(_tenderModel.Code))
			{
				return string.Format(CentralResource.MSG_BLANK_NOTALLOW, AppResource.FRM_SELECT_CODE);
			}
			if(_tenderModel.Code.Count() > 17)
			{
				return string.Format(CentralResource.LBL_FIELDLENGTH_VALIDATION, AppResource.FRM_SELECT_CODE, "17");
			}

			if (string.IsNullOrEmpty(_tenderModel.Description))
			{
				return string.Format(CentralResource.MSG_BLANK_NOTALLOW, AppResource.FLD_ITEM_DESC);
			}
			if(_tenderModel.Description.Count() > 25)
			{
				return string.Format(CentralResource.LBL_FIELDLENGTH_VALIDATION, AppResource.FLD_ITEM_DESC, "25");
			}
            if (await _queries.HasOtherTenderTypeWithCodeAsync(_tenderModel.ID, _tenderModel.Code,_tenderModel.Description,(int)_tenderModel.ScanCode))
            {
                return AppResource.MSG_TENDER_UNIQUEDATA;
            }
			return null;
		}
		public async Task<IEnumerable<MELDADEX.Central.Models.Item.ItemModel>> GetVoucherItem(int TenderID)
		{
			return await _queries.GetVoucherItem(TenderID);
		}
		#endregion

		#region Save

		/// <summary>
		/// Saves only the denominations of an already stored tender. A tender whose ID is 0 or less
		/// returns null without writing anything, because the denominations have no TenderID to
		/// link to yet.
		/// </summary>
		public async Task<string> TrySaveTenderDenominationOrGetErrorMessageAsync(ITenderDenominationModel view)
        {
            if (_tenderModel == null)
            {
                throw new InvalidOperationException("Please first call controller InitializeAsync method");
            }
            if(_tenderModel.ID <= 0)
            {
                return null;
            }
            AssignCurrentTenderTypeFieldsFromView();

            var errorMessage = await ValidateOrGetErrorMessageAsync();
            if (errorMessage != null)
                return errorMessage;

            using (var context = await _data.StartTransactionContextAsync())
            {
                try
                {
                    if (_tenderModel.ID > 0)
                    {
                        // Rows with TenderID 0 were added in this session. They get the tender's
                        // ID and a new sync GUID before the whole list is written.
                        var newDen = _tenderModel.tenderDenomination.Where(a => a.TenderID == 0);
                        foreach (var item in newDen)
                        {
                            item.TenderID = _tenderModel.ID;
                            item.SyncGuid = _syncGuidGenerator.GenerateSyncGuid();
                        }
                        await _commands.UpdateTenderDenominationAsync(context, _tenderModel.tenderDenomination, _tenderModel.ID, _tenderModel.Stores());
                    }
                    await context.EndTransactionAsync();
                }
                catch (Exception ex)
                {
                    // The exception is recorded on the context before it is disposed, logged, and
                    // then rethrown. EndTransactionAsync is reached only when every write
                    // succeeds.
                    context.Error = ex;
                    await _logger.LogErrorAsync(ex);
                    throw;
                }
            }

            // Reloads the parent grid, selects the saved tender, and rebuilds bgp from that row so
            // later navigation starts at it.
            await bgp.GridController.RefreshDataAsync();
            bgp.GridController.SelectRecordWithID(_tenderModel.ID);
            bgp.SetFrom(bgp.GridController.GenerateDataContextForRowWithId(_tenderModel.ID, false));

            return null;
        }

		/// <summary>
		/// Inserts a new tender (ID 0) or updates an existing one. Both cases and the denominations
		/// share one transaction.
		/// </summary>
		public async Task<string> TrySaveOrGetErrorMessageAsync()
		{
			if (_tenderModel == null)
			{
				throw new InvalidOperationException("Please first call controller InitializeAsync method");
			}

			AssignCurrentTenderTypeFieldsFromView();

			var errorMessage = await ValidateOrGetErrorMessageAsync();
			if (errorMessage != null)
				return errorMessage;


			using (var context = await _data.StartTransactionContextAsync())
			{
				try
				{
					if (_tenderModel.ID == 0)
					{

						// The insert returns the stored model with its new ID. Every denomination
						// then takes that ID, since none of them could have one yet.
						_tenderModel = await _commands.InsertTenderTypeAsync(context, _tenderModel);
						foreach (var item in _tenderModel.tenderDenomination)
						{
							item.TenderID = _tenderModel.ID;
							item.SyncGuid = _syncGuidGenerator.GenerateSyncGuid();
						}
					}
					else
					{
						await _commands.UpdateTenderTypeAsync(context, _tenderModel);
						var newDen = _tenderModel.tenderDenomination.Where(a => a.TenderID == 0);
						foreach (var item in newDen)
						{
							item.TenderID = _tenderModel.ID;
							item.SyncGuid = _syncGuidGenerator.GenerateSyncGuid();
						}
					}
					// Writes the full denomination list for this tender and the stores returned by
					// Stores().
					await _commands.UpdateTenderDenominationAsync(context, _tenderModel.tenderDenomination, _tenderModel.ID, _tenderModel.Stores());
					await context.EndTransactionAsync();
				}
				catch (Exception ex)
				{
					context.Error = ex;
					await _logger.LogErrorAsync(ex);
					throw;
				}
			}

			await bgp.GridController.RefreshDataAsync();
			bgp.GridController.SelectRecordWithID(_tenderModel.ID);
			bgp.SetFrom(bgp.GridController.GenerateDataContextForRowWithId(_tenderModel.ID, false));

			return null;
		}
		#endregion


		/// <summary>
		/// Changes the shared list that InitializeAsync loaded, so it throws if InitializeAsync has
		/// not run. The view gets the same list instance back.
		/// </summary>
		public async Task AddTenderDenomination(ITenderDenominationModel view, TenderDenominationsModel tenderDenominationsModel)
		{
			_tenderDenominationsModel.Add(tenderDenominationsModel);
			view.lsttenderDenomination = _tenderDenominationsModel;
		}
		public async Task DeleteTenderDenomination(ITenderDenominationModel view, TenderDenominationsModel tenderDenominationsModel)
		{
			_tenderDenominationsModel.Remove(tenderDenominationsModel);
			view.lsttenderDenomination = _tenderDenominationsModel;
		}
		/// <summary>
		/// Gives the view the list loaded by the last InitializeAsync. No query runs here.
		/// </summary>
		public async Task<IEnumerable<TenderDenominationsModel>> InitializeTenderDenominationAsync(ITenderDenominationModel view ,ChildDetailContext context,ITenderDetailsViewModel tenderModel)
		{
			view.lsttenderDenomination = _tenderDenominationsModel;
			return _tenderDenominationsModel;
		}

		/// <summary>
		/// A new context builds an empty model with a new sync GUID and loads denominations for
		/// context.ID. An existing one selects the row in the parent grid and loads both the tender
		/// and its denominations. Every model field is then pushed into the view.
		/// </summary>
		public async Task InitializeAsync(ITenderDetailsViewModel view, DetailContext context)
		{
			_view = view;
			SetContext(context);

			if (context.IsNew)
			{
				_tenderModel = new TenderModel
				{
					SyncGuid = _syncGuidGenerator.GenerateSyncGuid()
				};
				_tenderDenominationsModel = (await _queries.GetTenderDenominationsByIDAsync(context.ID)).ToList();
			}
			else
			{
				bgp.GridController.SelectRecordWithID(context.ID);
				_tenderModel = await _queries.GetTenderTypeByIDAsync(context.ID);
				_tenderDenominationsModel = (await _queries.GetTenderDenominationsByIDAsync(context.ID)).ToList();

			}
			_view.ID = _tenderModel.ID;
			_view.Currency = (await _queries.GetIdAndNameForCurrency()).ToArray();
			_view.TenderType = _tenderTypes;
			_view.Description = _tenderModel.Description;
			_view.Code = _tenderModel.Code;
			// The view shows DataDriven as GetAData. Any other detail type passes through
			// unchanged.
			if(_tenderModel.AdditionalDetailType == AdditionalDetailType.DataDriven)
			{
				_view.AdditionalDetailType = AdditionalDetailType.GetAData;
			}else
				_view.AdditionalDetailType = _tenderModel.AdditionalDetailType;
			_view.CurrencyID = _tenderModel.CurrencyID;
			_view.Inactive = _tenderModel.Inactive;
			_view.DisplayOrder = _tenderModel.DisplayOrder;
			_view.ScanCode = _tenderModel.ScanCode;
			_view.RoundToValue = _tenderModel.RoundToValue;
			_view.PreventOverTendering = _tenderModel.PreventOverTendering;
			_view.DoNotPopCashDrawer = !_tenderModel.DoNotPopCashDrawer;
			_view.SignatureRequired = _tenderModel.SignatureRequired;
			_view.AllowMultipleEntries = _tenderModel.AllowMultipleEntries;
			_view.VerificationType = _tenderModel.VerificationType;
			_view.ValidationLine1 = _tenderModel.ValidationLine1;
			_view.ValidationLine2 = _tenderModel.ValidationLine2;
			_view.ValidationLine3 = _tenderModel.ValidationLine3;
			_view.GLAccount = _tenderModel.GLAccount;
			_view.ValidationMask = _tenderModel.ValidationMask;
			_view.MaximumAmount = _tenderModel.MaximumAmount;
			_view.DebitSurcharge = _tenderModel.DebitSurcharge;
			_view.SupportCashBack = _tenderModel.SupportCashBack;
			_view.CashBackLimit = _tenderModel.CashBackLimit;
			_view.CashBackFee = _tenderModel.CashBackFee;
			_view.VerificationType = _tenderModel.VerificationType;
			_view.VerifyViaEDC = _tenderModel.VerifyViaEDC;
			_view.lsttenderDenomination = _tenderDenominationsModel;
		}

		private static IdAndName GetIdAndName<T>(T id, string text)
			where T : struct
		{
			// Convert.ToInt32 turns an enum value into its underlying integer, e.g. the value
			// behind TenderType.Cash.
			return new IdAndName(Convert.ToInt32(id), text);
		}

		public ChildDetailContext GetDetailContext(int ID)
		{
			return (ChildDetailContext)this.GenerateDataContextForRowWithId(ID, false);
		}
		/// <summary>
		/// Builds the context for a child denomination detail. It points back to this controller as
		/// its grid and carries the current tender's ID as ParentID. rowId is passed through as the
		/// child's ID.
		/// </summary>
		public DetailContext GenerateDataContextForRowWithId(int rowId, bool _IsCopy)
		{
			return new ChildDetailContext
			{
				ID = rowId,
				ParentID = _tenderModel.ID,
				CurrentRowIndex = 0,
				GridController = this,
				IsCopy = _IsCopy
			};
		}

		/// <summary>
		/// Child details refresh their parent through here, which reloads the tender and its
		/// denominations from the current context.
		/// </summary>
		async Task IParentGridManipulator.RefreshDataAsync()
		{
			await InitializeAsync(_view, bgp);
		}

		public void SelectRecordWithID(object currentRecordId)
		{
		}

		protected override async Task InitializeByDataRowAsync(int rowIndex)
		{
			// An index outside GridRows is ignored. Otherwise it becomes the current row, its "ID"
			// column becomes the context ID, and the record is reloaded.
			if (rowIndex < 0 || rowIndex >= bgp.GridRows.Length)
			{return;}

			var row = bgp.GridRows[bgp.CurrentRowIndex = rowIndex];
			bgp.ID = (int)row["ID"];
			await InitializeAsync(_view, bgp);
		}
	}
}
