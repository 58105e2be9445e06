/*
 * Drives the payment term edit form. InitializeAsync loads or creates a PayTermModel and copies it
 * into the view. TrySaveOrGetErrorMessageAsync copies the view back, validates it, and inserts or
 * updates it inside a transaction, so InitializeAsync must run first. After a save the parent grid
 * is refreshed and bgp is rebuilt from the grid's row for the saved ID. Moving between grid rows
 * goes through InitializeByDataRowAsync, which reloads the form.
 */
using System;
using System.Threading.Tasks;
using MELDADEX.APP.Resources;
using MELDADEX.Central.Manager.Interfaces;
using MELDADEX.Central.Manager.Interfaces.Data;
using MELDADEX.Central.Manager.Interfaces.Data.PayTerms;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Models;

namespace MELDADEX.Central.Manager.UiControllers
{
	public class PayTermsDetailController : BaseDetailController<DetailContext>, IParentGridManipulator
	{
		public const int AdminPrivilegesIndex = 6;
		private IPayTermDetailViewModel _view;

		private readonly IDataProvider _data;
		private readonly IPayTermQueries _queries;
		private readonly IPayTermCommand _commands;
		private readonly IMeldadexLogger _logger;
		private readonly ISyncGuidGenerator _syncGuidGenerator;
		private PayTermModel model;


		public PayTermsDetailController(IDataProvider data, IPayTermQueries queries, IPayTermCommand commands, IMeldadexLogger logger, ISyncGuidGenerator syncGuidGenerator)
		{
			_data = data;
			_queries = queries;
			_commands = commands;
			_logger = logger;		
			_syncGuidGenerator = syncGuidGenerator;
		}

		public async Task InitializeAsync(IPayTermDetailViewModel view, DetailContext context)
		{
			_view = view;
			SetContext(context);

			// A new term gets only a fresh SyncGuid; an existing one is first selected in the
			// parent grid, then read by ID.
			if (context.IsNew)
			{
                model = new PayTermModel
				{
					SyncGuid = _syncGuidGenerator.GenerateSyncGuid(0)
				};
			}
			else
			{
				bgp.GridController.SelectRecordWithID(context.ID);
				model = await _queries.GetModelByIdAsync(context.ID);
			}

			_view.Code = model.Code;
			_view.Name = model.Name;
			_view.ExtCode = model.ExtCode;
			_view.Inactive = model.Inactive;
		}

		/// <summary>
		/// Checks run in a fixed order and the first failure's message is returned; null means
		/// valid. The code check looks up any term with the same code and fails only if its ID
		/// differs, so re-saving term 5 with its own code passes while a new term (ID 0) reusing
		/// that code fails.
		/// </summary>
		private async Task<string> ValidateOrGetErrorMessageAsync()
		{
			if (string.IsNullOrEmpty(model.Code))
			{
				return string.Format(CentralResource.MSG_BLANK_NOTALLOW, AppResource.FRM_SELECT_CODE);
			}
			if (model.Code != null && model.Code.Length > 20)
			{
				return string.Format(CentralResource.LBL_FIELDLENGTH_VALIDATION, AppResource.FRM_SELECT_CODE, "20");
			}
			
			var payTermExisting = await _queries.GetModelByCodeAsync(model.Code);
			if (payTermExisting != null && payTermExisting.ID != model.ID)
			{
				return string.Format(AppResource.MSG_NOT_UNIQUE, AppResource.FRM_SELECT_CODE);
			}
			if (string.IsNullOrEmpty(model.Name))
			{
				return string.Format(CentralResource.MSG_BLANK_NOTALLOW, AppResource.FRM_SELECT_NAME);
			}
			if (model.Name != null && model.Name.Length > 50)
			{
				return string.Format(CentralResource.LBL_FIELDLENGTH_VALIDATION, AppResource.FRM_SELECT_NAME, "50");
			}
			
			return null;
		}

		private void AssignCurrentItemFieldsFromView()
		{
			model.Code = _view.Code;
			// A cleared ExtCode is stored as an empty string rather than null.
			model.ExtCode = _view.ExtCode == null ? string.Empty : _view.ExtCode;
			model.Name = _view.Name;
			model.Inactive = _view.Inactive;
		}

		public async Task<string> TrySaveOrGetErrorMessageAsync()
		{
			if (model == null)
			{
				throw new InvalidOperationException(CentralResource.MSG_CALLCONTROLLER_ASYNCMETHOD);
			}

			AssignCurrentItemFieldsFromView();

			var error = await ValidateOrGetErrorMessageAsync();
			if (error != null)
			{
				return error;
			}

			using (var context = await _data.StartTransactionContextAsync())
			{
				try
				{
					// ID 0 marks a record never stored; the insert returns the stored model, which
					// replaces the field so the grid selection below uses its new ID.
					if (model.ID == 0)
					{
						model = await _commands.InsertModelAsyncV2(context, model);
					}
					else
					{
						await _commands.UpdateModelAsyncV2(context, model);
					}

					await context.EndTransactionAsync();
				}
				catch (Exception ex)
				{
					// The failure is recorded on the context and logged before it is rethrown, so
					// the grid refresh below does not run.
					context.Error = ex;
					await _logger.LogErrorAsync(ex);
					throw;
				}
			}

			await bgp.GridController.RefreshDataAsync();
			bgp.GridController.SelectRecordWithID(model.ID);
			bgp.SetFrom(bgp.GridController.GenerateDataContextForRowWithId(model.ID, false));

			return null;
		}

		#region IParentGridManipulator implementation

		public DetailContext GenerateDataContextForRowWithId(int rowId, bool _IsCopy)
		{
			throw new NotImplementedException();
		}

		public async Task RefreshDataAsync()
		{
			await InitializeAsync(_view, bgp);
		}

		public void SelectRecordWithID(object currentRecordId)
		{
			throw new NotImplementedException();
		}

		#endregion

		protected override Task InitializeByDataRowAsync(int rowIndex)
		{
			// An index outside the grid rows is ignored; otherwise that row becomes current and
			// its ID column drives the reload.
			if (rowIndex < 0 || rowIndex >= bgp.GridRows.Length) { return Task.FromResult(0); }

			var row = bgp.GridRows[bgp.CurrentRowIndex = rowIndex];
			bgp.ID = (int)row["ID"];

			return InitializeAsync(_view, bgp);
		}
	}
}
