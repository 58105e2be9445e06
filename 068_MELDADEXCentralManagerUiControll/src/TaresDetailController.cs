/*
 * Drives the tare detail form. InitializeAsync loads a tare, or starts a new one with a fresh sync
 * GUID, and copies its label, percent and fixed weight into the view.
 * TrySaveOrGetErrorMessageAsync copies the view back, validates, and then inserts or updates
 * inside a transaction. The current model lives in _Tares and the view in _view, so
 * InitializeAsync must run before a save. After a save the shared grid controller is refreshed and
 * reselected and the context is rebuilt from it, and moving to another grid row reinitializes
 * through InitializeByDataRowAsync.
 */
using System;
using System.Threading.Tasks;
using MELDADEX.APP.Resources;
using MELDADEX.Central.Manager.Interfaces;
using MELDADEX.Central.Manager.Interfaces.Data;
using MELDADEX.Central.Manager.Interfaces.Data.Tares;
using MELDADEX.Central.Manager.Interfaces.Extensions;
using MELDADEX.Central.Models;
using MELDADEX.Central.Manager.ViewModels;

namespace MELDADEX.Central.Manager.UiControllers
{
	public sealed class TaresDetailController : BaseDetailController<DetailContext>
	{
		private readonly IDataProvider _data;
		private readonly ITaresQueries _queries;
		private readonly ITaresCommands _commands;
		private readonly IMeldadexLogger _logger;
		private readonly ISyncGuidGenerator _syncGuidGenerator;

		/// <summary>
		/// The record being edited, which stays null until InitializeAsync has run.
		/// </summary>
		private WaM_TareConfigModel _Tares;
		private ITaresDetailViewModel _view;

		public TaresDetailController(IDataProvider data, ITaresQueries queries, ITaresCommands commands, IMeldadexLogger logger, ISyncGuidGenerator syncGuidGenerator)
		{
			_data = data;
			_queries = queries;
			_commands = commands;
			_logger = logger;
			_syncGuidGenerator = syncGuidGenerator;
		}

		public async Task InitializeAsync(ITaresDetailViewModel view, DetailContext context)
		{
			_view = view;

			// The context is set first because the existing-record branch reads
			// Context.GridController.
			SetContext(context);

			if (context.IsNew)
			{
				_Tares = new WaM_TareConfigModel
				{
					SyncGuid = _syncGuidGenerator.GenerateSyncGuid(0)
				};
			}
			else
			{
				// The grid row is selected before the record is fetched, which keeps the grid and
				// the form in step.
				Context.GridController.SelectRecordWithID(context.ID);
				_Tares = await _queries.GetTaresByIdAsync(context.ID);
			}

			_view.Label = _Tares.Label;
			_view.Percent = Convert.ToDecimal(_Tares.Percent);
			_view.Fixed = Convert.ToDecimal(_Tares.Weight);
		}

		public async Task<string> TrySaveOrGetErrorMessageAsync()
		{
			if (_Tares == null)
			{
				throw new InvalidOperationException(CentralResource.MSG_CALLCONTROLLER_ASYNCMETHOD);
			}

			// View values are copied in before validation, so the checks run on what the user
			// typed. LastUpdated is stamped even when validation then fails.
			AssignCurrentItemMessageFieldsFromView();


			// A non-null string means a failure and is returned to the caller without saving; null
			// lets the save go ahead.
			string error = await ValidateOrGetErrorMessageAsync();
			if (error != null)
			{
				return error;
			}

			using (var context = await _data.StartTransactionContextAsync())
			{
				try
				{
					// ID 0 marks an unsaved record. The insert's returned model replaces _Tares,
					// so the refresh and selection below use its new ID.
					if (_Tares.ID == 0)
					{
						_Tares = await _commands.InsertTaresAsync(context, _Tares);
					}
					else
					{
						await _commands.UpdateTaresAsync(context, _Tares);
					}

					// The transaction ends only when the command succeeded. On an exception the
					// error is attached to the context, logged and rethrown to the caller.
					await context.EndTransactionAsync();
				}
				catch (Exception ex)
				{
					context.Error = ex;
					await _logger.LogErrorAsync(ex);
					throw;
				}
			}
			// The refresh comes first so the grid rows include the saved record before it is
			// selected and the context is rebuilt, with copy set to false.
			await Context.GridController.RefreshDataAsync();
			Context.GridController.SelectRecordWithID(_Tares.ID);
			Context.SetFrom(Context.GridController.GenerateDataContextForRowWithId(_Tares.ID, false));

			return null;
		}

		private void AssignCurrentItemMessageFieldsFromView()
		{
			_Tares.Label = _view.Label;
			_Tares.Percent = Convert.ToDecimal(_view.Percent);
			_Tares.Weight = Convert.ToDecimal(_view.Fixed);
			_Tares.LastUpdated = DateTime.Now;
		}

		private async Task<string> ValidateOrGetErrorMessageAsync()
		{
			// The checks run in order and the first failure wins: an empty label, then a label
			// another tare already uses (the query is given this tare's ID), then neither weight
			// nor percent set. For example, weight 0 with percent 5 passes.
			if (String.IsNullOrEmpty(_Tares.Label))
			{
				return String.Format(CentralResource.MSG_BLANK_NOTALLOW, AppResource.LBL_LABEL);
			}
			else if (await _queries.HasOtherTaresWithLabelAsync(_Tares.ID, _Tares.Label))
			{
				return String.Format(AppResource.MSG_NOT_UNIQUE, AppResource.LBL_LABEL);
			}
			else if (_Tares.Weight == 0 && _Tares.Percent == 0)
			{
				return AppResource.MSG_ENTER_TARE_WEIGHT;
			}
			return null;
		}

		public async Task RefreshDataAsync()
		{
			await InitializeAsync(_view, Context);
		}

		protected override Task InitializeByDataRowAsync(int rowIndex)
		{
			// Out-of-range indexes, including -1 for a record that is not in the grid, load
			// nothing.
			if (rowIndex < 0 || rowIndex >= Context.GridRows.Length)
			{
				return Task.FromResult(0);
			}

			// The new row index is stored on the context in the same step, and the row's ID column
			// then gives the ID that InitializeAsync loads.
			var row = Context.GridRows[Context.CurrentRowIndex = rowIndex];
			Context.ID = (int)row["ID"];


			return InitializeAsync(_view, Context);
		}
	}
}
