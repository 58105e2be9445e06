/*
 * Drives the detail screen for one item custom property, and InitializeAsync must run first. It
 * creates a fresh model, loads an existing one or makes a copy, then pushes the model's fields and
 * the type choices into the view. TrySaveOrGetErrorMessageAsync pulls the view back into the
 * model, validates it, and inserts or updates it inside a transaction. It then refreshes the
 * parent grid and rebinds the controller to the saved row. Row navigation and parent-grid
 * refreshes both re-run InitializeAsync with this controller as the context.
 */
using System;
using System.Threading.Tasks;
using MELDADEX.APP.Resources;
using MELDADEX.Central.Manager.Interfaces;
using MELDADEX.Central.Manager.Interfaces.Data;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Models;
using MELDADEX.Central.Models.Enums;

namespace MELDADEX.Central.Manager.UiControllers
{
    public class ItemCustomPropertyDetailController : BaseDetailController<DetailContext>, IParentGridManipulator
    {
        private readonly IDataProvider _data;
        private readonly IItemCustomPropertyQueries _queries;
        private readonly IItemCustomPropertyCommands _commands;
        private readonly IMeldadexLogger _logger;
        private IItemCustomPropertyDetailsViewModel _view;
        private ItemCustomPropertyModel _itemCustomPropertyModel;
        private readonly ISyncGuidGenerator _syncGuidGenerator;

        /// <summary>
        /// Choices for the type combo box: each enum value becomes the Id and the text becomes its
        /// label, in this display order.
        /// </summary>
        private readonly IdAndName[] _itemCustomPropertyType =
        {
            GetIdAndName(ItemCustomPropertyType.Text, "Text"),
            GetIdAndName(ItemCustomPropertyType.Date, "Date"),
            GetIdAndName(ItemCustomPropertyType.Price, "Price"),
            GetIdAndName(ItemCustomPropertyType.Number, "Number"),
            GetIdAndName(ItemCustomPropertyType.Checkbox, "Checkbox(Boolean)"),
            GetIdAndName(ItemCustomPropertyType.List, "List")
        };

        public ItemCustomPropertyDetailController(
            IDataProvider data,
            IItemCustomPropertyQueries queries,
            IItemCustomPropertyCommands commands,
            IMeldadexLogger logger,ISyncGuidGenerator syncGuidGenerator)
        {
            _data = data;
            _queries = queries;
            _commands = commands;
            _logger = logger;
            _syncGuidGenerator = syncGuidGenerator;
        }

        public async Task InitializeAsync(IItemCustomPropertyDetailsViewModel view, DetailContext context)
        {
            _view = view;
            SetContext(context);
            if (context.IsNew)
            {
                // A new record starts with only a sync GUID, and its ID stays at the default, so
                // saving takes the insert path.
                _itemCustomPropertyModel = new ItemCustomPropertyModel { SyncGuid = _syncGuidGenerator.GenerateSyncGuid(0) };
            }
            else
            {
                // Keeps the parent grid's selection on the record being opened before that record
                // is loaded.
                GridController.SelectRecordWithID(context.ID);
                _itemCustomPropertyModel = await _queries.GetItemCustomPropertyByIDAsync(context.ID);
                if (context.IsCopy)
                {
                    // A copy keeps only Type and ListValue and gets its own sync GUID. Name,
                    // Inactive and the ID are not carried over, so saving inserts a new record.
                    _itemCustomPropertyModel = new ItemCustomPropertyModel
                    {
                        Type = _itemCustomPropertyModel.Type,
                        ListValue = _itemCustomPropertyModel.ListValue,
                        SyncGuid = _syncGuidGenerator.GenerateSyncGuid(0)
                    };
                }
            }
           
            _view.ItemCustomPropertyType = _itemCustomPropertyType;
            // Type can only be chosen while a record is being created, either new or as a copy; an
            // existing property's type is fixed in the view.
            _view.TypeComboBoxEnabled = context.IsNew || context.IsCopy;

            _view.Name = _itemCustomPropertyModel.Name;
            _view.Type = _itemCustomPropertyModel.Type;
            _view.ListValue = _itemCustomPropertyModel.ListValue;
            _view.Inactive = _itemCustomPropertyModel.Inactive;
        }

        public DetailContext GenerateDataContextForRowWithId(int rowId, bool _IsCopy)
        {
            // Child detail views opened from this screen get this controller as their grid and the
            // current property's ID as ParentID, with CurrentRowIndex fixed at 0.
            return new ChildDetailContext
            {
                ID = rowId,
                ParentID = _itemCustomPropertyModel.ID,
                CurrentRowIndex = 0,
                GridController = this,
                IsCopy = _IsCopy
            };
        }

        public async Task<string> TrySaveOrGetErrorMessageAsync()
        {
            // Without InitializeAsync there is no model or view to work from.
            if (_itemCustomPropertyModel == null)
                throw new InvalidOperationException("Please first call controller InitializeAsync method");

            AssignCurrentItemCustomPropertyFieldsFromView();
            var validationErrorMessage = await ValidateOrGetErrorMessageAsync();
            if (validationErrorMessage != null)
                return validationErrorMessage;

            using (var context = await _data.StartTransactionContextAsync())
            {
                try
                {
                    // An ID of 0 marks an unsaved record. The insert returns the stored model,
                    // which replaces the local one so the refresh and selection below use the
                    // returned ID.
                    if (_itemCustomPropertyModel.ID == 0)
                        _itemCustomPropertyModel = await _commands.InsertItemCustomPropertyAsync(context, _itemCustomPropertyModel);
                    else
                        await _commands.UpdateItemCustomPropertyAsync(context, _itemCustomPropertyModel);

                    await context.EndTransactionAsync();
                }
                catch(Exception ex)
                {
                    // On failure the error is recorded on the transaction context, logged and
                    // rethrown. The grid refresh below then never runs, and the caller receives
                    // the exception instead of a message.
                    context.Error = ex;
                    await _logger.LogErrorAsync(ex);
                    throw;
                }
            }

            // After a successful save the grid is reloaded and the saved row is selected. The
            // controller's context is then replaced with one built from the refreshed grid, so its
            // row index matches the new data; returning null signals success.
            await GridController.RefreshDataAsync();
            GridController.SelectRecordWithID(_itemCustomPropertyModel.ID);
            base.SetFrom(GridController.GenerateDataContextForRowWithId(_itemCustomPropertyModel.ID, false));
            return null;
        }

        public void SelectRecordWithID(object currentRecordId)
        {
        }

        protected override Task InitializeByDataRowAsync(int rowIndex)
        {
            // An out-of-range index leaves the current record and the view unchanged.
            if (rowIndex >= 0 && rowIndex < GridRows.Length)
            {
                // Records the new position and ID on this controller, which is itself passed as
                // the context when re-initializing.
                var dataRow = GridRows[CurrentRowIndex = rowIndex];
                ID = (int)dataRow["ID"];
                return InitializeAsync(_view, this);
            }

            return Task.FromResult(0);
        }

        async Task IParentGridManipulator.RefreshDataAsync()
        {
            // Reloads the current ID through the queries and rewrites every view field.
            await InitializeAsync(_view, this);
        }

        private void AssignCurrentItemCustomPropertyFieldsFromView()
        {
            _itemCustomPropertyModel.Name = _view.Name;
            _itemCustomPropertyModel.Type = _view.Type;
            _itemCustomPropertyModel.ListValue = _view.ListValue;
            _itemCustomPropertyModel.Inactive = _view.Inactive;

            //avoid null error "MELDADEX.Central.Models.ItemCustomPropertyModel.ListValue"
            if (_view.Type != (int)ItemCustomPropertyType.List && string.IsNullOrWhiteSpace(_view.ListValue))
            {
                _itemCustomPropertyModel.ListValue = "0";
            }
        }

        private async Task<string> ValidateOrGetErrorMessageAsync()
        {
            if (string.IsNullOrWhiteSpace(_itemCustomPropertyModel.Name))
                return AppResource.LBL_PROPERTYNAME + " " + AppResource.VAL_CANNOT_BLANCK_OR_SPACES;

            // The current ID is passed so the record's own name is not counted as a clash; for a
            // new record that ID is 0.
            if (await _queries.HasOtherItemCustomPropertyWithNameAsync(_itemCustomPropertyModel.ID, _itemCustomPropertyModel.Name))
                return string.Format(AppResource.MSG_NOT_UNIQUE, AppResource.LBL_PROPERTYNAME);

            return null;
        }

        private static IdAndName GetIdAndName<T>(T id, string text)
            where T : struct
        {
            // Boxing and then unboxing as int works for enums whose underlying type is int; any
            // other T throws InvalidCastException at runtime.
            return new IdAndName((int)(object)id, text);
        }
    }
}
