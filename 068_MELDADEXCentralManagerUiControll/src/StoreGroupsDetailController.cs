/*
 * Drives the store group detail screen. InitializeAsync loads either a new group with a fresh sync
 * GUID or an existing group by ID, loads the full store-and-group list, and pushes both into the
 * view. On save, the view's code, description and store list are copied back into the model and
 * validated. The group and its store list are then written inside one transaction. After commit
 * the parent grid is refreshed and the shared Context is re-pointed at the saved row, so row
 * navigation through InitializeByDataRowAsync works from the grid's current rows. InitializeAsync
 * must run before a save.
 */
using MELDADEX.APP.Resources;
using MELDADEX.Central.Manager.Interfaces;
using MELDADEX.Central.Manager.Interfaces.Data;
using MELDADEX.Central.Manager.Interfaces.Extensions;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Models;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;

namespace MELDADEX.Central.Manager.UiControllers
{
    public class StoreGroupsDetailController :
        BaseDetailController<DetailContext>,
        IParentGridManipulator
    {
        private readonly IMiscellaneousQueries _miscQueries;
        private readonly IDataProvider _data;
        private readonly IStoreGroupQueries _queries;
        private readonly IStoreGroupCommands _commands;
        private readonly IMeldadexLogger _logger;

        private readonly ISyncGuidGenerator _syncGuidGenerator;

        /// <summary>
        /// Stays null until InitializeAsync has run. TrySaveOrGetErrorMessageAsync checks this to
        /// reject a save made before loading.
        /// </summary>
        private StoreGroupModel _StoreGroup;
        /// <summary>
        /// The same collection instance is handed to the view and later copied into dsStoreGroup on
        /// save, so changes made to it or its items through the view are what get saved.
        /// </summary>
        private ObservableCollection<StoreAndStoreGroupListModel> _StoreList;

        private IStoreGroupsDetailViewModel _view;

        public StoreGroupsDetailController(
            IDataProvider data,
            IStoreGroupQueries queries,
            IStoreGroupCommands commands,
            IMeldadexLogger logger,
            ISyncGuidGenerator syncGuidGenerator)
        {
            _data = data;
            _queries = queries;
            _commands = commands;
            _logger = logger;

            _syncGuidGenerator = syncGuidGenerator;
        }

        public async Task InitializeAsync(
           IStoreGroupsDetailViewModel view, DetailContext context)
        {
            _view = view;
            SetContext(context);
            // A new group starts with default fields plus a generated sync GUID. An existing group
            // is first selected in the parent grid and then read by ID.
            if (context.IsNew)
            {
                _StoreGroup = new StoreGroupModel
                {
                    SyncGuid = _syncGuidGenerator.GenerateSyncGuid()
                };
            }
            else
            {
                Context.GridController.SelectRecordWithID(context.ID);
                _StoreGroup = await _queries.GetStoreGroupByIdAsync(context.ID);
            }

            // The list is reloaded on every initialization and replaces the previous collection,
            // so earlier unsaved list changes are dropped.
            var StoreList = await _queries.GetStoreAndStoreGroupListAsync();
            _StoreList = new ObservableCollection<StoreAndStoreGroupListModel>(StoreList);

            _view.Code = _StoreGroup.Code;
            _view.Description = _StoreGroup.Description;
            _view.InitializeStoreList(_StoreList);
        }

        public void ChangeStoreGroupList(bool IsAllStoreList)
        {
            _view.RefreshList();
        }

        private async Task<string> ValidateOrGetErrorMessageAsync()
        {
            if (string.IsNullOrEmpty(_StoreGroup.Code))
            {
                return AppResource.MSG_CODEBLANK;
            }
            // Count() counts the string's characters. A 26-character code fails with the
            // field-length message built from the code label and the limit 25.
            if (_StoreGroup.Code.Count() > 25)
            {
                return string.Format(
                    CentralResource.LBL_FIELDLENGTH_VALIDATION,
                    AppResource.FRM_SELECT_CODE, 25);
            }
            if (_StoreGroup.Description.Count() > 50)
            {
                return string.Format(
                    CentralResource.LBL_FIELDLENGTH_VALIDATION,
                    AppResource.FLD_ITEM_DESC, 50);
            }
            // The query receives both the current ID and the code. For a new group the ID is 0,
            // the same value the save uses to choose insert.
            if (await _queries.HasOtherStoreGroupWithCodeAsync(_StoreGroup.ID, _StoreGroup.Code))
            {
                return AppResource.VAL_CODEUNIQUE;
            }

            // null means the group is valid. Any non-null string is the message the save returns
            // to its caller.
            return null;
        }

        private void AssignCurrentStoreGroupFieldsFromView()
        {
            _StoreGroup.Code = _view.Code;
            _StoreGroup.Description = _view.Description;
            // ToArray copies the collection's current items into an array on the model at the
            // moment of saving.
            _StoreGroup.dsStoreGroup = _StoreList.ToArray();
        }

        public bool CheckStoreIsOfSameGroup(int StoreGroupID)
        {
            // True when the given ID is this group's ID or 0. For example, with the current group
            // ID 4, inputs 4 and 0 give true and 7 gives false.
            if (_StoreGroup.ID.Equals(StoreGroupID) || StoreGroupID == 0)
            {
                return true;
            }
            return false;
        }

        public async Task<string> TrySaveOrGetErrorMessageAsync()
        {
            if (_StoreGroup == null)
            {
                throw new InvalidOperationException(CentralResource.MSG_CALLCONTROLLER_ASYNCMETHOD);
            }

            // The view is read before validation so the checks run against what is on screen, not
            // what was loaded.
            AssignCurrentStoreGroupFieldsFromView();
            var Message = await ValidateOrGetErrorMessageAsync();
            if (Message != null)
            {
                return Message;
            }

            // The group row and its store list go through the same transaction context.
            // EndTransactionAsync is reached only if every command returned without throwing.
            using (var context = await _data.StartTransactionContextAsync())
            {
                try
                {
                    if (_StoreGroup.ID == 0)
                    {
                        _StoreGroup = await _commands.InsertStoreGroupAsync(
                      context, _StoreGroup);

                        // Each command's return value replaces _StoreGroup, so the list insert
                        // receives the model returned by the group insert.
                        _StoreGroup = await _commands.InsertStoreGroupListAsync(context, _StoreGroup);
                    }
                    else
                    {
                        await _commands.UpdateStoreGroupAsync(
                          context, _StoreGroup);

                        _StoreGroup = await _commands.InsertStoreGroupListAsync(context, _StoreGroup);
                    }

                    await context.EndTransactionAsync();
                }
                catch (Exception ex)
                {
                    // The exception is recorded on the context before the using block disposes it,
                    // then logged and rethrown to the caller.
                    context.Error = ex;
                    await _logger.LogErrorAsync(ex);
                    throw;
                }
            }
            // This runs only after a committed save. The order matters because the new context is
            // generated from the grid's refreshed rows.
            await Context.GridController.RefreshDataAsync();
            Context.GridController.SelectRecordWithID(_StoreGroup.ID);
            Context.SetFrom(Context.GridController.GenerateDataContextForRowWithId(_StoreGroup.ID, false));
            return null;
        }

        public async Task RefreshDataAsync()
        {
            await InitializeAsync(_view, Context);
        }

        /// <summary>
        /// Out-of-range indexes, including the -1 a grid gives for a row it cannot find, are
        /// ignored and the task completes at once.
        /// </summary>
        protected override Task InitializeByDataRowAsync(int rowIndex)
        {
            if (rowIndex < 0 || rowIndex >= Context.GridRows.Length)
                return Task.FromResult(0);

            // CurrentRowIndex is updated in the same step as the row is read, so the context's
            // position matches the ID that InitializeAsync reloads.
            var row = Context.GridRows[Context.CurrentRowIndex = rowIndex];
            Context.ID = (int)row["ID"];
            return this.InitializeAsync(_view, Context);
        }

        public DetailContext GenerateDataContextForRowWithId(int rowId, bool _IsCopy)
        {
            return Context.GridController.GenerateDataContextForRowWithId(rowId, _IsCopy);
        }

        public void SelectRecordWithID(object currentRecordId)
        {
            Context.GridController.SelectRecordWithID(currentRecordId);
        }
    }
}
