/*
 * Edits one store record in a detail form. InitializeAsync must run first: it binds the view, sets
 * the context, loads either a new StoreModel with a fresh sync GUID or the existing store by its
 * auto ID, and fills the view. TrySaveOrGetErrorMessageAsync copies the view fields into the model
 * and validates the store key. Then, in one transaction, it inserts or updates the store, moves
 * its store-group membership and, for new stores, creates item dynamic rows, before refreshing the
 * parent grid. Validation failures come back as message strings, while exceptions are logged and
 * rethrown.
 */
using System;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using MELDADEX.APP.Resources;
using MELDADEX.Central.Manager.Interfaces;
using MELDADEX.Central.Manager.Interfaces.Data;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Models;
using MELDADEX.Communication.Core.Helpers;

namespace MELDADEX.Central.Manager.UiControllers
{
    public sealed class StoreDetailController : BaseDetailController<DetailContext>
    {
        private readonly IDataProvider _data;
        private readonly IStoreQueries _queries;
        private readonly IStoreCommands _commands;
        private readonly IMeldadexLogger _logger;
        private readonly ISyncGuidGenerator _syncGuidGenerator;
        /// <summary>
        /// The store being edited; it is null until InitializeAsync runs, which
        /// TrySaveOrGetErrorMessageAsync checks before doing anything.
        /// </summary>
        private StoreModel _store;
        private IStoreDetailViewModel _view;
        private IDistributedDataOperationManager _jobs;
        private readonly IStoreGroupCommands _sgCommands;
        private readonly IItemCommands _itemCommands;

        public StoreDetailController(
            IDataProvider data, IStoreQueries queries,
            IStoreCommands commands, IMeldadexLogger logger,
            ISyncGuidGenerator syncGuidGenerator,
            IDistributedDataOperationManager jobs,
            IStoreGroupCommands sgCommands,
            IItemCommands itemCommands)
        {
            _data = data;
            _queries = queries;
            _commands = commands;
            _logger = logger;
            _syncGuidGenerator = syncGuidGenerator;
            _jobs = jobs;
            _sgCommands = sgCommands;
            _itemCommands = itemCommands;
        }

        public async Task InitializeAsync(IStoreDetailViewModel view, DetailContext context)
        {
            _view = view;
            SetContext(context);

            if (context.IsNew)
            {
                _store = new StoreModel { SyncGuid = _syncGuidGenerator.GenerateSyncGuid(0) };
            }
            else
            {
                // Highlights the record in the parent grid before loading the store by its auto
                // ID.
                Context.GridController.SelectRecordWithID(context.ID);
                _store = await _queries.GetStoreByAutoIdAsync(context.ID);
            }

            _view.LoadFields(_store);
            _view.FillStoreRegion(_store.Region);
        }

        public void PopulateToModelFromView()
        {
            // Returns without copying anything when called before InitializeAsync has bound a view
            // and loaded a store.
            if (_view == null || _store == null)
            {
                return;
            }

            _store.Address1 = _view.Address1;
            _store.Address2 = _view.Address2;
            _store.City = _view.City;
            _store.Country = _view.Country;
            _store.FaxNumber = _view.FaxNumber;
            _store.ID = _view.ID;
            _store.LastUpdated = _view.LastUpdated;
            _store.PhoneNumber = _view.PhoneNumber;
            _store.State = _view.State;
            _store.Zip = _view.Zip;
            _store.StoreCode = _view.StoreCode;
            _store.Name = _view.Name;
            _store.Inactive = _view.Inactive;
            _store.Region = _view.Region;
            _store.ID = _view.ID;

            // The model always holds the compressed form of the key; a key already detected as
            // compressed is kept as is, so it is not compressed a second time.
            var goodKey = _view.StoreKey;
            if (!DataStringHelper.IsCompressed(goodKey))
            {
                goodKey = DataStringHelper.Compress(goodKey);
            }
            _store.StoreKey = goodKey;
        }

        public async Task<string> TrySaveOrGetErrorMessageAsync()
        {
            if (_store == null)
            {
                throw new InvalidOperationException(CentralResource.MSG_CALLCONTROLLER_ASYNCMETHOD);
            }

            // View values must be copied first, because the duplicate-key check compares against
            // _store.StoreKey.
            PopulateToModelFromView();

            var error = await ValidateOrGetErrorMessageAsync();
            if (!(error == null))
            {
                return error;
            }

            // Captured before the insert, which replaces _store with the returned model whose
            // AutoID is set, so the later new-store branch still knows the store was new.
            bool isNewStore = _store.AutoID == 0;
            using (var context = await _data.StartTransactionContextAsync())
            {
                try
                {
                    if (_store.AutoID == 0)
                    {
                        // For new stores the ID checks run in this order: non-positive, already
                        // used by another store (the message names that store), then above 4095.
                        // For example, an unused ID of 5000 fails only the range check.
                        if (_store.ID <= 0)
                        {
                            return CentralResource.MSG_VALID_STOREID;
                        }

                        var otherStore = await _queries.GetStoreByIdAsync(_store.ID);
                        if (!(otherStore == null))
                        {
                            return CentralResource.MSG_UNIQUE_STOREID + " " + otherStore.Name;
                        }

                        ushort storeIDLimit = 4095;
                        if (_store.ID > storeIDLimit)
                        {
                            return string.Format(CentralResource.MSG_STOREID_RANGE, storeIDLimit, _store.ID);
                        }

                        var storeWithId = await _commands.InsertStoreAsync(context, _store);
                        _store = storeWithId;
                        // The context switches to the generated auto ID so the form now refers to
                        // the saved record.
                        Context.ID = _store.AutoID;
                    }
                    else
                    {
                        await _commands.UpdateStoreAsync(context, _store);
                    }

                    // Membership changes only when the selected group differs from the original
                    // one. A group ID of 0 means no group, so leaving a group only deletes the old
                    // membership and joining from no group only assigns the new one.
                    if (_view.BaseSGId != _view.SelectedSGId)
                    {
                        if (_view.BaseSGId != 0)
                            await _sgCommands.DeleteStoreGroupListAsync(context, _view.BaseSGId, _view.ID);
                        if (_view.SelectedSGId != 0)
                            await _sgCommands.AssignStoreGroupListAsync(context, _view.SelectedSGId, _view.ID);
                            
                    }

                    if (isNewStore)
                    {
                        // Each new store gets item dynamic rows. When a store is chosen in
                        // SelectedAssignStore, those rows are then updated with that store's ID
                        // passed along.
                        await _itemCommands.InsertItemDynamicForNewStoreAsync(context, _view.ID);
                        if (_view.SelectedAssignStore != 0)
                        {
                            await _itemCommands.UpdateItemDynamicForNewStoreAsync(context, _view.ID, _view.SelectedAssignStore);
                        }
                    }

                    await context.EndTransactionAsync();
                    MessageBox.Show(CentralResource.MSG_PROMPT_STOREKEY_UPDATED, CentralResource.LBL_CENTRAL_OPR_MANAGER, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                catch (Exception ex)
                {
                    // The exception is recorded on the transaction context before the using block
                    // disposes it, then logged and rethrown to the caller.
                    context.Error = ex;
                    await _logger.LogErrorAsync(ex);
                    throw;
                }
            }

            // After the commit, the grid is reloaded and the saved record is selected. The context
            // is rebuilt from the fresh grid rows so that row navigation includes the saved store.
            await Context.GridController.RefreshDataAsync();
            Context.GridController.SelectRecordWithID(_store.AutoID);
            Context.SetFrom(Context.GridController.GenerateDataContextForRowWithId(_store.AutoID, false));
            return null;
        }

        public async Task<string> CheckStoreInStoreGroup(int storeID)
        {
            // Returns a message naming the group code when the store belongs to a store group, and
            // null when it does not.
            var storeGroupListModel = await _queries.CheckStoreInStoreGroup(storeID);
            if (!(storeGroupListModel == null))
            {
                return CentralResource.MSG_SELECTED_STORE_CANNOT_INACTIVATE + " " + storeGroupListModel.Code;
            }
            return null;
        }

        public ChildDetailContext GetDetailContext(DataRowView selectedRow)
        {
            var rowId = ((int?)selectedRow?["ID"]).GetValueOrDefault();

            return (ChildDetailContext)(object)GenerateDataContextForRowWithId(rowId);
        }

        public DetailContext GenerateDataContextForRowWithId(int rowId)
        {
            return null;
        }

        public void SelectRecordWithID(int recordId) { }

        private async Task<string> ValidateOrGetErrorMessageAsync()
        {
            // A non-empty key must be exactly 12 characters; an empty key skips both key checks.
            if (!string.IsNullOrEmpty(_view.StoreKey) && _view.StoreKey.Length != 12)
            {
                return CentralResource.MSG_EXPECTED_LENGTH_STOREKEY;
            }

            var allStores = await _queries.GetAllStoresAsync();
            // A key counts as a duplicate when any store with a different ID holds the same key as
            // _store.StoreKey, the compressed form set by PopulateToModelFromView.
            var hasDuplicateKey = !string.IsNullOrEmpty(_view.StoreKey)
                                  && allStores.Any(s => s.ID != _view.ID && s.StoreKey == _store.StoreKey);

            if (hasDuplicateKey)
            {
                return CentralResource.MSG_UNIQUE_STOREKEY;
            }

            return null;
        }

        public async Task RefreshDataAsync()
        {
            // Reloads the form by rerunning InitializeAsync with the current view and context.
            await InitializeAsync(_view, Context);
        }

        protected override Task InitializeByDataRowAsync(int rowIndex)
        {
            // An out-of-range index does nothing and returns an already completed task.
            if (rowIndex < 0 || rowIndex >= Context.GridRows.Length)
            {
                return Task.FromResult(0);
            }
            // Records the new position in the context, then loads the store named by that row's
            // AutoID column.
            var currentRow = Context.GridRows[Context.CurrentRowIndex = rowIndex];
            Context.ID = ((int)currentRow["AutoID"]);
            return InitializeAsync(_view, Context);
        }
    }
}
