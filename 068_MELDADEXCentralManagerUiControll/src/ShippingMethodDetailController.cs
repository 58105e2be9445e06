/*
 * Edits one shipping method's name, code and inactive flag. InitializeAsync must run first: it
 * keeps the view and context, then either creates a model with a new sync GUID or loads the method
 * by the context's ID, and fills the view. TrySaveOrGetErrorMessageAsync copies the view back into
 * the model and returns a message when the code is blank or already used. Otherwise it inserts or
 * updates inside a transaction and then refreshes the parent grid. Moving between grid rows goes
 * through InitializeByDataRowAsync, which reloads by the row's ID.
 */
using MELDADEX.APP.Resources;
using MELDADEX.Central.Manager.Interfaces;
using MELDADEX.Central.Manager.Interfaces.Data;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Models.Item;
using System;
using System.Data;
using System.Threading.Tasks;

namespace MELDADEX.Central.Manager.UiControllers
{
    public sealed class ShippingMethodDetailController : BaseDetailController<DetailContext>
    {
        private readonly IDataProvider _data;
        private readonly IShippingMethodsQueries _queries;
        private readonly IShippingMethodCommands _commands;
        private readonly IMeldadexLogger _logger;
        private readonly ISyncGuidGenerator _syncGuidGenerator;
        private IShippingMethodsDetailViewModel _view;
        /// <summary>
        /// Null until InitializeAsync runs; after a first insert it holds the model the insert
        /// returned.
        /// </summary>
        private ShippingMethodsModel _shippingMethods;

        public ShippingMethodDetailController(IDataProvider data, IShippingMethodsQueries queries, IShippingMethodCommands commands, IMeldadexLogger logger, ISyncGuidGenerator syncGuidGenerator)
        {
            _data = data;
            _queries = queries;
            _commands = commands;
            _logger = logger;
            _syncGuidGenerator = syncGuidGenerator;
        }

        public async Task InitializeAsync(IShippingMethodsDetailViewModel view, DetailContext context)
        {
            _view = view;
            SetContext(context);

            // IsNew chooses between a blank model and a store load. Only the load also selects the
            // record in the parent grid.
            if (context.IsNew)
            {
                _shippingMethods = new ShippingMethodsModel { SyncGuid = _syncGuidGenerator.GenerateSyncGuid() };
            }
            else
            {
                GridController.SelectRecordWithID(context.ID);
                _shippingMethods = await _queries.GetShippingMethodsByIdAsync(context.ID);
            }

            _view.Name = _shippingMethods.Name;
            _view.Code = _shippingMethods.Code;
            _view.Inactive = _shippingMethods.Inactive;
        }

        private void AssignCurrentDataFieldsFromView()
        {
            _shippingMethods.Name = _view.Name;
            _shippingMethods.Code = _view.Code;
            _shippingMethods.Inactive = _view.Inactive;
        }

        public async Task<string> TrySaveOrGetErrorMessageAsync()
        {
            if (_shippingMethods == null)
            {
                throw new InvalidOperationException(CentralResource.MSG_CALLCONTROLLER_ASYNCMETHOD);
            }

            // View values are copied in before validation, so the model keeps the edits even when
            // a message is returned.
            AssignCurrentDataFieldsFromView();

            var errorMessage = await ValidateOrGetErrorMessageAsync();
            if (errorMessage != null)
            {
                return errorMessage;
            }

            using (var context = await _data.StartTransactionContextAsync())
            {
                try
                {
                    // An ID of 0 marks a record never stored. The insert's returned model replaces
                    // the field, so later saves take the update branch.
                    if (_shippingMethods.ID == 0)
                    {
                        _shippingMethods = await _commands.InsertShippingMethodAsync(context, _shippingMethods);
                    }
                    else
                    {
                        await _commands.UpdateShippingMethodAsync(context, _shippingMethods);
                    }

                    await context.EndTransactionAsync();
                }
                catch (Exception exception)
                {
                    // The exception is recorded on the transaction context before disposal, then
                    // logged and rethrown; EndTransactionAsync is skipped.
                    context.Error = exception;
                    await _logger.LogErrorAsync(exception);
                    throw;
                }
            }


            // The grid reload runs only after a successful commit. The saved ID then selects the
            // row, which for a new method is the ID from the insert's returned model.
            await GridController.RefreshDataAsync();
            GridController.SelectRecordWithID(_shippingMethods.ID);
            return null;
        }

        public ChildDetailContext GetDetailContext(DataRowView selectedRow)
        {
            // A null row gives ID 0.
            var ID = selectedRow?["ID"] ?? 0;
            return (ChildDetailContext)GenerateDataContextForRowWithId((int)ID);
        }

        public DetailContext GenerateDataContextForRowWithId(int rowId)
        {
            return null;
        }

        public void SelectRecordWithID(int recordId)
        {
        }

        #region Private Methods
        private async Task<string> ValidateOrGetErrorMessageAsync()
        {
            if (string.IsNullOrEmpty(_shippingMethods.Code))
            {
                return string.Format(CentralResource.MSG_BLANK_NOTALLOW, AppResource.COL_CAP_CODE);
            }

            // Uniqueness is left to the store query, which is given both the method's ID and its
            // code; a true result rejects the save.
            var otherShippingMethodsHaveSameCode = await _queries.HasOtherShippingMethodsWithCodeAsync(_shippingMethods.ID, _shippingMethods.Code);
            if (otherShippingMethodsHaveSameCode)
            {
                return string.Format(AppResource.MSG_NOT_UNIQUE, AppResource.COL_CAP_CODE);
            }

            return null;
        }

        #endregion

        public async Task RefreshDataAsync()
        {
            // Reloads through InitializeAsync with this controller as the context, so its current
            // ID and IsNew state decide what is fetched.
            await InitializeAsync(_view, this);
        }

        protected override Task InitializeByDataRowAsync(int rowIndex)
        {
            // An index outside GridRows returns a completed task and leaves the current method in
            // place.
            if (rowIndex < 0 || rowIndex >= GridRows.Length)
            {
                return Task.FromResult(0);
            }

            CurrentRowIndex = rowIndex;
            var currentRow = GridRows[rowIndex];
            // Only the row's ID is read; InitializeAsync loads the rest from the store.
            ID = (int)currentRow["ID"];
            return InitializeAsync(_view, this);
        }
    }
}
