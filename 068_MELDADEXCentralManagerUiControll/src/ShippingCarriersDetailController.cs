/*
 * Edits one shipping carrier together with its shipping services. InitializeAsync must run first:
 * it keeps the view and context, then either builds a new carrier with a fresh sync GUID and an
 * empty service list or loads the carrier and its services, and copies the carrier's fields into
 * the view. TrySaveOrGetErrorMessageAsync copies the view back into the model, validates the name,
 * and writes the carrier and its services in one transaction. It then refreshes the parent grid
 * and re-points this controller at the saved row. Paging through grid rows goes through
 * InitializeByDataRowAsync, which reloads by the row's ID.
 */
using MELDADEX.APP.Resources;
using MELDADEX.Central.Manager.Interfaces;
using MELDADEX.Central.Manager.Interfaces.Data;
using MELDADEX.Central.Manager.Interfaces.Data.ShippingCarriers;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Models;
using System;
using System.Collections.ObjectModel;
using System.Threading.Tasks;

namespace MELDADEX.Central.Manager.UiControllers
{
    public class ShippingCarriersDetailController : BaseDetailController<DetailContext>, IParentGridManipulator
    {
        #region Fields

        public const int AdminPrivilegesIndex = 6;

        private IShippingCarrierDetailViewModel _view;
        private readonly IDataProvider _data;
        private readonly IShippingCarrierQueries _queries;
        private readonly IShippingServiceQueries serviceQueries;
        private readonly IShippingCarrierCommand _commands;
        private readonly IShippingServiceCommand serviceCommands;
        private readonly IMeldadexLogger _logger;
        private readonly ISyncGuidGenerator _syncGuidGenerator;
        /// <summary>
        /// Set by InitializeAsync and replaced by the model returned from an insert.
        /// TrySaveOrGetErrorMessageAsync throws while it is null.
        /// </summary>
        private ShippingCarrierModel model;
        /// <summary>
        /// InitializeAsync hands this collection to the view, and saving takes back whatever
        /// collection the view then holds.
        /// </summary>
        private ObservableCollection<ShippingServiceModel> shippingServices;

        #endregion

        public ShippingCarriersDetailController(IDataProvider data, IShippingCarrierQueries queries, IShippingServiceQueries serviceQueries, IShippingCarrierCommand commands, IShippingServiceCommand serviceCommands, IMeldadexLogger logger, ISyncGuidGenerator syncGuidGenerator)
        {
            _data = data;
            _queries = queries;
            this.serviceQueries = serviceQueries;
            _commands = commands;
            this.serviceCommands = serviceCommands;
            _logger = logger;
            _syncGuidGenerator = syncGuidGenerator;
        }

        public async Task InitializeAsync(IShippingCarrierDetailViewModel view, DetailContext context)
        {
            _view = view;
            SetContext(context);

            if (context.IsNew)
            {
                model = new ShippingCarrierModel { SyncGuid = _syncGuidGenerator.GenerateSyncGuid() };
                shippingServices = new ObservableCollection<ShippingServiceModel>();
            }
            else
            {
                GridController.SelectRecordWithID(context.ID);

                model = await _queries.GetModelByIdAsync(context.ID);
                // Services are looked up by the loaded carrier's ID, so this query has to wait for
                // the load above. serviceTask holds the awaited result, not a task.
                var serviceTask = await serviceQueries.GetShippingServiceByCarrierAsync(model.ID);

                shippingServices = new ObservableCollection<ShippingServiceModel>(serviceTask);
            }

            _view.Name = model.Name;
            _view.URL = model.URL;
            _view.TrackingURL = model.TrackingURL;
            _view.ShippingURL = model.ShippingURL;
            _view.CarrierID = model.ID;
            _view.ShippingServices = shippingServices;
        }

        private async Task<string> ValidateOrGetErrorMessageAsync()
        {
            if (string.IsNullOrEmpty(model.Name))
            {
                return string.Format(CentralResource.MSG_BLANK_NOTALLOW, AppResource.FRM_SELECT_NAME);
            }

            // A carrier found under the same name counts as a duplicate only when its ID differs,
            // so finding the edited carrier itself passes. For a new carrier with ID 0, any stored
            // match with a nonzero ID fails.
            var matchingItem = await _queries.GetModelByNameAsync(model.Name);
            if (matchingItem != null && (matchingItem.ID != model.ID))
            {
                return string.Format(AppResource.MSG_NOT_UNIQUE, AppResource.FRM_SELECT_NAME);
            }

            return null;
        }

        private void AssignCurrentItemFieldsFromView()
        {
            model.Name = _view.Name;
            model.URL = _view.URL;
            model.TrackingURL = _view.TrackingURL;
            model.ShippingURL = _view.ShippingURL;
            // Stamped with local time on every save attempt, including attempts that then fail
            // validation.
            model.LastUpdated = DateTime.Now;

            shippingServices = _view.ShippingServices;
        }

        public async Task<string> TrySaveOrGetErrorMessageAsync()
        {
            if (model == null)
            {
                throw new InvalidOperationException(CentralResource.MSG_CALLCONTROLLER_ASYNCMETHOD);
            }
            AssignCurrentItemFieldsFromView();

            var errorMessage = await ValidateOrGetErrorMessageAsync();
            if (errorMessage != null)
            {
                return errorMessage;
            }

            using (var context = await _data.StartTransactionContextAsync())
            {
                // Captured before the insert, because InsertModelAsync replaces model with the
                // returned one, which carries the new ID.
                var isNew = model.ID == 0;
                try
                {
                    if (model.ID == 0)
                    {
                        model = await _commands.InsertModelAsync(context, model);
                    }
                    else
                    {
                        await _commands.UpdateModelAsync(context, model);
                    }

                    // Receives the carrier after any insert, so a new carrier's returned model is
                    // what the services are written with.
                    await serviceCommands.UpdateShippingServiceAsync(context, shippingServices, model, model.Stores());

                    // Reached only when every write above succeeded.
                    await context.EndTransactionAsync();
                }
                catch (Exception exception)
                {
                    // The exception is stored on the transaction context before it is disposed,
                    // then logged and rethrown to the caller.
                    context.Error = exception;
                    if (isNew)
                    {
                        // Resets a new carrier's ID so the next save attempt takes the insert
                        // branch again rather than the update branch.
                        model.ID = 0;
                    }
                    await _logger.LogErrorAsync(exception);
                    throw;
                }
            }

            // After a successful save the grid is reloaded and the saved carrier selected. The
            // detail context is then rebuilt from the reloaded rows, so a new carrier gets its row
            // index for paging.
            await GridController.RefreshDataAsync();
            GridController.SelectRecordWithID(model.ID);
            SetFrom(GridController.GenerateDataContextForRowWithId(model.ID, false));
            return null;
        }

        public DetailContext GenerateDataContextForRowWithId(int rowId, bool _IsCopy)
        {
            return null;
        }

        public async Task RefreshDataAsync()
        {
            // Passes this controller itself as the context, so its current ID and IsNew state
            // decide what InitializeAsync loads.
            await InitializeAsync(_view, this);
        }

        public void SelectRecordWithID(object currentRecordId)
        {
        }

        protected override Task InitializeByDataRowAsync(int rowIndex)
        {
            // An index outside GridRows returns a completed task and leaves the current carrier
            // shown.
            if (rowIndex < 0 || rowIndex >= GridRows.Length)
            {
                return Task.FromResult(0);
            }

            CurrentRowIndex = rowIndex;
            var currentRow = GridRows[rowIndex];
            // Only the row's ID is taken; InitializeAsync then reloads the full carrier and its
            // services from the store.
            ID = (int)currentRow["ID"];
            return InitializeAsync(_view, this);
        }
    }
}
