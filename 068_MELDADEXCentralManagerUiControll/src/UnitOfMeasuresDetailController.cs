/*
 * Edits a single unit of measure record with a code, a name and an inactive flag. InitializeAsync
 * must run first: it creates or loads the model and fills the view. TrySaveOrGetErrorMessageAsync
 * copies the view back, validates it, inserts or updates in one transaction, and then refreshes
 * and reselects the record in the parent grid.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using MELDADEX.Central.Manager.ViewModels.Enums;
using MELDADEX.Central.Manager.Interfaces.Data.UOM;
using MELDADEX.Central.Manager.Interfaces.Data;
using MELDADEX.Central.Manager.Interfaces;
using MELDADEX.Central.Manager.Interfaces.Extensions;
using MELDADEX.Central.Manager.Services.Extensions;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Models;
using MELDADEX.APP.Resources;

namespace MELDADEX.Central.Manager.UiControllers
{
	public class UnitOfMeasuresDetailController : BaseDetailController<DetailContext>, IParentGridManipulator
	{
		private readonly IMiscellaneousQueries _miscQueries;
		private readonly IDataProvider _data;
		private readonly IUOMQueries _queries;
		private readonly IUOMCommand _commands;
		private readonly IMeldadexLogger _logger;
		private readonly ISyncGuidGenerator _syncGuidGenerator;
		private POA_UOMModel _POA_UOMModel;
		private IPOA_UOMModel _view;

		public UnitOfMeasuresDetailController(
			IDataProvider data,
			IUOMQueries queries,
			IUOMCommand commands,
			IMeldadexLogger logger,
			ISyncGuidGenerator syncGuidGenerator)
		{
			_data = data;
			_queries = queries;
			_commands = commands;
			_logger = logger;
			_syncGuidGenerator = syncGuidGenerator;

		}

		public async Task InitializeAsync(IPOA_UOMModel view, DetailContext context)
		{
			_view = view;
			SetContext(context);

			if (context.IsNew)
			{
				_POA_UOMModel = new POA_UOMModel
				{
					SyncGuid = _syncGuidGenerator.GenerateSyncGuid()
				};
			}
			else
			{
				bgp.GridController.SelectRecordWithID(context.ID);

				_POA_UOMModel = await _queries.GetUOMByIDAsync(context.ID);
			}
			_view.Code = _POA_UOMModel.Code;
			_view.Name = _POA_UOMModel.Name;
			_view.Inactive = _POA_UOMModel.Inactive;
		}
		/// <summary>
		/// Lengths and blank checks use trimmed text: "  KG  " counts as 2 characters. Code allows
		/// at most 10 and Name at most 50. Uniqueness is checked on the trimmed code against every
		/// other UOM ID.
		/// </summary>
		private async Task<string> ValidateOrGetErrorMessageAsync()
		{
			if (string.IsNullOrEmpty(_POA_UOMModel.Code.Trim()))
			{
				return string.Format(CentralResource.MSG_BLANK_NOTALLOW, AppResource.FRM_SELECT_CODE);
			}
			if(_POA_UOMModel.Code.Trim().Count() > 10)
			{
				return string.Format(CentralResource.LBL_FIELDLENGTH_VALIDATION,AppResource.FRM_SELECT_CODE,10);
			}

			if (string.IsNullOrEmpty(_POA_UOMModel.Name.Trim()))
			{
				return string.Format(CentralResource.MSG_BLANK_NOTALLOW, AppResource.FRM_SELECT_NAME);
			}
			if (_POA_UOMModel.Name.Trim().Count() > 50)
			{
				return string.Format(CentralResource.LBL_FIELDLENGTH_VALIDATION, AppResource.FRM_SELECT_NAME, 50);
			}
			if (await _queries.HasOtherUOMWithCodeAsync(_POA_UOMModel.ID, _POA_UOMModel.Code.Trim()))
			{
				return string.Format(AppResource.MSG_NOT_UNIQUE, AppResource.FRM_SELECT_CODE);
			}
			return null;
		}

		private void AssignCurrentUOMFieldsFromView()
		{
			_POA_UOMModel.Code = _view.Code;
			_POA_UOMModel.Name = _view.Name;
			_POA_UOMModel.Inactive = _view.Inactive; 
			// ExtCode is always saved as an empty string.
			_POA_UOMModel.ExtCode = "";
		}

		public async Task<string> TrySaveOrGetErrorMessageAsync()
		{
			if (_POA_UOMModel == null)
			{
				throw new InvalidOperationException(CentralResource.MSG_CALLCONTROLLER_ASYNCMETHOD);
			}

			AssignCurrentUOMFieldsFromView();

			var errorMessage = await ValidateOrGetErrorMessageAsync();
			if (errorMessage != null)
				return errorMessage;


			using (var context = await _data.StartTransactionContextAsync())
			{
				try
				{
					// ID 0 means a new record. The insert returns the model with its assigned ID,
					// which the grid refresh below then uses.
					if (_POA_UOMModel.ID == 0)
					{
						_POA_UOMModel = await _commands.InsertUnitOfMeasuresAsync(context, _POA_UOMModel);
					}
					else
					{
						await _commands.UpdateUnitOfMeasures(context, _POA_UOMModel);
					}

					await context.EndTransactionAsync();
				}
				catch (Exception ex)
				{
					// The exception is recorded on the context, logged and rethrown, so nothing
					// below runs after a failed write.
					context.Error = ex;
					await _logger.LogErrorAsync(ex);
					throw;
				}
			}

			await bgp.GridController.RefreshDataAsync();
			bgp.GridController.SelectRecordWithID(_POA_UOMModel.ID);
			bgp.SetFrom(bgp.GridController.GenerateDataContextForRowWithId(_POA_UOMModel.ID, false));

			return null;
		}


		/// <summary>
		/// As a parent grid this controller returns an empty context and its refresh and select
		/// methods do nothing.
		/// </summary>
		public DetailContext GenerateDataContextForRowWithId(int rowId, bool _IsCopy)
        {
            return new DetailContext
            {};
        }

		public Task RefreshDataAsync()
		{
			return Task.FromResult(0);
		}

		public void SelectRecordWithID(object currentRecordId)
		{
		}
	}
}
