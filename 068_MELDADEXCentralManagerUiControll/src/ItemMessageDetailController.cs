/*
 * Drives the detail form for one item message. InitializeAsync either creates a new model with a
 * generated sync GUID or loads the stored record by ID, then copies its title, age limit and
 * message into the view. TrySaveOrGetErrorMessageAsync copies the view fields back, validates
 * them, and inserts or updates inside a transaction, then refreshes the grid and reselects the
 * saved row. Validation failures come back as a localized string rather than an exception, so a
 * null result means the save succeeded. InitializeByDataRowAsync moves to another grid row by
 * rewriting the context's row index and ID and then reloading.
 */
using System;
using System.Threading.Tasks;
using MELDADEX.APP.Resources;
using MELDADEX.Central.Manager.Interfaces.Data;
using MELDADEX.Central.Manager.Interfaces.Data.ItemMessages;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Models.Item;
using MELDADEX.Central.Manager.Interfaces;

namespace MELDADEX.Central.Manager.UiControllers
{
    public sealed class ItemMessageDetailController : BaseDetailController<DetailContext>
    {
        private readonly IDataProvider _data;
        private readonly IItemMessageQueries _queries;
        private readonly IItemMessageCommands _commands;
        private readonly IMeldadexLogger _logger;
        private readonly ISyncGuidGenerator _syncGuidGenerator;

        private ItemMessageModel _itemMessage;
        private CategoryModel[] _categories;

        private IItemMessageDetailViewModel _view;

        public ItemMessageDetailController(
            IDataProvider data,
            IItemMessageQueries queries,
            IItemMessageCommands commands,
            IMeldadexLogger logger,
            ISyncGuidGenerator syncGuidGenerator)
        {
            _data = data;
            _queries = queries;
            _commands = commands;
            _logger = logger;
            _syncGuidGenerator = syncGuidGenerator;
        }

        public async Task InitializeAsync(IItemMessageDetailViewModel view, DetailContext context)
        {
            _view = view;
            SetContext(context);

            if (context.IsNew)
            {
                // New records start with ID 0, and the save path uses that value to choose insert
                // over update.
                _itemMessage = new ItemMessageModel { SyncGuid = _syncGuidGenerator.GenerateSyncGuid(0) };
                _categories = new CategoryModel[0];
            }
            else
            {
                bgp.GridController.SelectRecordWithID(context.ID);
                _itemMessage = await _queries.GetItemMessageByIdAsync(context.ID);
            }

            // Both branches leave _itemMessage set, so the view is filled the same way for new and
            // existing records.
            _view.Title = _itemMessage.Title;
            _view.AgeLimit = _itemMessage.AgeLimit;
            _view.Message = _itemMessage.Message;
        }

        private void AssignCurrentItemMessageFieldsFromView()
        {
            _itemMessage.Title = _view.Title;
            _itemMessage.AgeLimit = _view.AgeLimit;
            _itemMessage.Message = _view.Message;
        }

        /// <summary>
        /// InitializeAsync must have run first, otherwise this throws. Database failures are logged
        /// and rethrown rather than returned as a message.
        /// </summary>
        public async Task<string> TrySaveOrGetErrorMessageAsync()
        {
            if (_itemMessage == null)
            {
                throw new InvalidOperationException(CentralResource.MSG_CALLCONTROLLER_ASYNCMETHOD);
            }

            // The view fields are copied into the model before validation so the checks see what
            // the user typed.
            AssignCurrentItemMessageFieldsFromView();
            var errMsg = await ValidateOrGetErrorMessageAsync();
            if (errMsg != null)
            {
                return errMsg;
            }

            using (var context = await _data.StartTransactionContextAsync())
            {
                try
                {
                    // An ID of 0 marks a record that was never stored. The insert returns a model
                    // carrying the assigned ID, which the grid reselection below relies on.
                    if (_itemMessage.ID == 0)
                    {
                        _itemMessage = await _commands.InsertItemMessageAsync(context, _itemMessage);
                    }
                    else
                    {
                        await _commands.UpdateItemMessageAsync(context, _itemMessage);
                    }

                    // The commit is reached only if the insert or update completed without
                    // throwing.
                    await context.EndTransactionAsync();
                }
                catch (Exception ex)
                {
                    context.Error = ex;
                    await _logger.LogErrorAsync(ex);
                    // A bare throw keeps the original stack trace, and the caller gets no error
                    // string for database failures.
                    throw;
                }
            }

            await bgp.GridController.RefreshDataAsync(); //So that _bgp.GridRows/CurrentRowIndex refresh
            bgp.GridController.SelectRecordWithID((Int32)_itemMessage.ID);
            // Rebuilds the context from the refreshed, sorted view, so the current row index
            // follows the saved record to its new position, for example after a title change
            // reorders the rows.
            bgp.SetFrom(bgp.GridController.GenerateDataContextForRowWithId(_itemMessage.ID, false));

            return null;
        }

        /// <summary>
        /// The checks run in order and the first failure wins: blank title, title already used by
        /// another record, negative age limit, blank message. The record's own ID is passed so that
        /// it does not clash with itself. An age limit of 0 passes.
        /// </summary>
        private async Task<string> ValidateOrGetErrorMessageAsync()
        {
            if (string.IsNullOrEmpty(_itemMessage.Title))
            {
                return AppResource.VAL_BLANKTITLE;
            }

            var hasSameTitle = await _queries.HasOtherItemMessageWithTitleAsync(_itemMessage.ID, _itemMessage.Title);
            if (hasSameTitle)
            {
                return AppResource.VAL_TITLEUNIQUE;
            }

            if (_itemMessage.AgeLimit < 0)
            {
                return string.Format(CentralResource.MSG_BLANK_NOTALLOW, AppResource.COL_AGE_LIMIT);
            }

            if (string.IsNullOrEmpty(_itemMessage.Message))
            {
                return string.Format(CentralResource.MSG_BLANK_NOTALLOW, AppResource.COL_MESSAGE);
            }

            return null;
        }

        /// <summary>
        /// Reloads from the current context, so any unsaved edits in the view are overwritten.
        /// </summary>
        public async Task RefreshDataAsync()
        {
            await InitializeAsync(_view, bgp);
        }

        protected override Task InitializeByDataRowAsync(Int32 rowIndex)
        {
            // Out-of-range indexes, such as -1 for a new record, leave the form unchanged.
            if (rowIndex < 0 || rowIndex >= bgp.GridRows.Length)
            {
                return Task.FromResult(0);
            }

            // CurrentRowIndex is assigned and used as the index in one expression. The ID is then
            // read from that row so InitializeAsync loads the matching record.
            var row = bgp.GridRows[bgp.CurrentRowIndex = rowIndex];
            bgp.ID = (Int32)row["ID"];

            return InitializeAsync(_view, bgp);
        }
    }
}
