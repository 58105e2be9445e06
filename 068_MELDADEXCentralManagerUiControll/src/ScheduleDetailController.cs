/*
 * Edits one schedule and its time segments in a detail view. InitializeAsync must run first. It
 * builds a new model or loads the stored one with its segments, then copies the description,
 * segments and increment into the view. TrySaveOrGetErrorMessageAsync copies the view back into
 * the model and validates inside a transaction. It then inserts or updates the schedule and its
 * segments, refreshes the owning grid and reselects the saved row. Moving to another grid row or
 * refreshing re-runs InitializeAsync with bgp as the context.
 */
using MELDADEX.APP.Resources;
using MELDADEX.Central.Manager.Interfaces;
using MELDADEX.Central.Manager.Interfaces.Data;
using MELDADEX.Central.Manager.Interfaces.Data.Schedules;
using MELDADEX.Central.Manager.Services.Helpers;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Models.Item;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace MELDADEX.Central.Manager.UiControllers
{
    public sealed class ScheduleDetailController : BaseDetailController<DetailContext>
    {
        #region Constructor

        public ScheduleDetailController(
            IDataProvider data,
            IScheduleQueries queries,
            IScheduleCommands commands,
            IMeldadexLogger logger,
            ISyncGuidGenerator syncGuidGenerator)
        {
            _data = data;
            _queries = queries;
            _commands = commands;
            _logger = logger;
            _syncGuidGenerator = syncGuidGenerator;
        }

        #endregion

        #region Fields and Properties

        private readonly IDataProvider _data;
        private readonly IScheduleQueries _queries;
        private readonly IScheduleCommands _commands;
        private readonly IMeldadexLogger _logger;
        private readonly ISyncGuidGenerator _syncGuidGenerator;

        /// <summary>
        /// Stays null until InitializeAsync runs; TrySaveOrGetErrorMessageAsync checks it to
        /// enforce that order.
        /// </summary>
        private ScheduleModel _schedule;
        private IScheduleDetailViewModel _view;
        /// <summary>
        /// After AssignCurrentScheduleFieldsFromView this holds freshly built segment models,
        /// rebuilt on every save.
        /// </summary>
        private IEnumerable<ScheduleSegmentModel> segments;

        private static SemaphoreSlim semaphoreSlim = new SemaphoreSlim(1, 1);

        #endregion

        #region Public API

        public async Task InitializeAsync(IScheduleDetailViewModel view, DetailContext context)
        {
            _view = view;
            SetContext(context);

            if (context.IsNew)
            {
                // A new schedule starts with a generated sync GUID and an empty segment list.
                _schedule = new ScheduleModel { SyncGuid = _syncGuidGenerator.GenerateSyncGuid((ushort)0) };
                segments = new List<ScheduleSegmentModel>();
            }
            else
            {
                // Selects the record in the grid, then loads the schedule and loads its segments
                // by the loaded schedule's ID.
                this.bgp.GridController.SelectRecordWithID(context.ID);
                _schedule = await _queries.GetModelByIdAsync(context.ID);
                segments = (await _queries.GetSegmentsByScheduleIDAsync(_schedule.ID)).ToList();
            }

            // Update View
            _view.Description = _schedule.Description;
            _view.Segments = segments;
            // Maps minutes to the enum: 15 gives Quarter, 30 gives Half and 60 gives Whole; any
            // other value, such as 20, also shows as Quarter.
            switch (_schedule.Increment)
            {
                case 15:
                    _view.Increment = ScheduleIncrement.Quarter;
                    break;
                case 30:
                    _view.Increment = ScheduleIncrement.Half;
                    break;
                case 60:
                    _view.Increment = ScheduleIncrement.Whole;
                    break;
                default:
                    _view.Increment = ScheduleIncrement.Quarter;
                    break;
            }
        }

        private void AssignCurrentScheduleFieldsFromView()
        {

            _schedule.Description = _view.Description;
            // Reverse of the mapping in InitializeAsync; an enum value outside the three cases
            // leaves the model's Increment unchanged.
            switch (_view.Increment)
            {
                case ScheduleIncrement.Quarter:
                    _schedule.Increment = 15;
                    break;
                case ScheduleIncrement.Half:
                    _schedule.Increment = 30;
                    break;
                case ScheduleIncrement.Whole:
                    _schedule.Increment = 60;
                    break;
            }

            // Each view segment becomes a new model with a fresh sync GUID, copying only StartDay,
            // EndDay, StartTime, EndTime and HQID.
            segments = _view.Segments.Select(o => new ScheduleSegmentModel
            {
                SyncGuid = _syncGuidGenerator.GenerateSyncGuid((ushort)0),
                StartDay = o.StartDay,

                EndDay = o.EndDay,
                StartTime = o.StartTime,
                EndTime = o.EndTime,
                HQID = o.HQID
            }).ToList();
        }

        public async Task<string> TrySaveOrGetErrorMessageAsync()
        {
            // Thrown when InitializeAsync has not yet set _schedule.
            if (_schedule == null) throw new InvalidOperationException(CentralResource.MSG_CALLCONTROLLER_ASYNCMETHOD);

            AssignCurrentScheduleFieldsFromView();

            using (var context = await _data.StartTransactionContextAsync())
            {
                // Validation reads through the same transaction context; on a message the method
                // returns it without ending the transaction or touching the grid.
                var validationError = await ValidateOrGetErrorMessageAsync(context);
                if (validationError != null)
                {
                    return validationError;
                }

                // ID 0 marks an unsaved schedule. isNew is captured before the insert replaces
                // _schedule, so the catch block and the segment write still see the original
                // state.
                var isNew = _schedule.ID == 0;
                try
                {
                    // The schedule and its segments are written inside one DeferSynchronize scope
                    // on the same transaction.
                    using (new DeferSynchronize(DataOperationManager, context))
                    {
                        if (_schedule.ID == 0)
                        {
                            _schedule = await _commands.InsertModelAsync(context, _schedule);
                        }
                        else
                        {
                            await _commands.UpdateModelAsync(context, _schedule);

                        }
                      // Runs after the schedule write, so an inserted schedule's returned model,
                      // with its new ID, is the one passed here.
                      await _commands.InsertOrUpdateScheduleAsync(context, segments, _schedule, isNew);
                    }

                    await context.EndTransactionAsync();
                }
                catch (Exception ex)
                {
                    // On failure the error is put on the context, and a new schedule's ID goes
                    // back to 0 so the next attempt inserts again. The error is then logged and
                    // rethrown.
                    context.Error = ex;
                    if (isNew) _schedule.ID = 0;
                    await _logger.LogErrorAsync(ex);
                    throw;
                }
            }

 
            // After commit the grid reloads, the saved row is selected, and its detail context is
            // passed to bgp.SetFrom.
            await this.bgp.GridController.RefreshDataAsync();
            this.bgp.GridController.SelectRecordWithID(_schedule.ID);
            this.bgp.SetFrom(
                this.bgp.GridController.GenerateDataContextForRowWithId(_schedule.ID,false)
                );
            return null;
        }

        private async Task<string> ValidateOrGetErrorMessageAsync(IMeldadexTransactionContext context)
        {
            // A null or empty description returns the blank-description message before any query
            // runs.
            if (string.IsNullOrEmpty(_schedule.Description))
                return AppResource.VAL_DESCRIPTIONBLANCK;
            

            var scheduleDescription = await _queries.GetScheduleByDescription(context, _schedule.Description);
            // Unique when no schedule has this description or the one found is this schedule. For
            // example, editing schedule 5 and keeping its own description passes, while a new
            // schedule (ID 0) matching schedule 5 fails.
            var validate_Description = scheduleDescription == null ? true : scheduleDescription.ID == _schedule.ID;
            if (!validate_Description)
                return MELDADEX.APP.Resources.CentralResource.LBL_DESCRIPTION_UNIQUE;
            return null;
        }


        public async Task RefreshDataAsync()
        {
            // Re-runs InitializeAsync with bgp as the context, overwriting the view's description,
            // segments and increment.
            await InitializeAsync(this._view, this.bgp);
        }
        #endregion

        #region Override

        protected override async Task InitializeByDataRowAsync(int rowIndex)
        {
            // Indexes outside the grid rows are ignored.
            if (rowIndex < 0 || rowIndex >= this.bgp.GridRows.Length) return; ;
            // Sets CurrentRowIndex and ID on bgp before InitializeAsync, so the load uses that
            // row's ID column, which must hold an int.
            var data = this.bgp.GridRows[this.bgp.CurrentRowIndex = rowIndex];
            this.bgp.ID = (int)data["ID"];
            await InitializeAsync(
                 _view,
                 this.bgp);
        }

        #endregion

    }
}
