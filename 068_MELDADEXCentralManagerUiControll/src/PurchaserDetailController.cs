/*
 * Drives the purchaser detail screen: loads a purchaser, or creates a blank one, into the view,
 * then copies edits back, validates them and inserts or updates the record inside a transaction.
 * InitializeAsync must run before saving, since it sets the _Purchaser field that validation and
 * TrySaveOrGetErrorMessageAsync read. After a successful save, the owning grid is refreshed, the
 * saved row reselected and the detail context reset from that row. This keeps the screen pointing
 * at the stored record, including a newly inserted one.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using MELDADEX.Central.Manager.Interfaces;
using MELDADEX.Central.Manager.Interfaces.Data;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Models;
using MELDADEX.APP.Resources;

namespace MELDADEX.Central.Manager.UiControllers
{
    public class PurchaserDetailController
        : BaseDetailController<DetailContext>,
            IParentGridManipulator
    {
        readonly IMiscellaneousQueries _miscQueries;
        readonly IDataProvider _data;
        readonly IPurchaserQueries _queries;
        readonly IPurchaserCommands _commands;
        readonly IMeldadexLogger _logger;
        readonly ISyncGuidGenerator _syncGuidGenerator;

        PurchaserModel _Purchaser;
        IPurchaserDetailViewModel _view;
        public PurchaserModel Purchaser { get => _Purchaser; }

        public PurchaserDetailController(
            IMiscellaneousQueries miscQueries,
            IDataProvider data,
            IPurchaserQueries queries,
            IPurchaserCommands commands,
            IMeldadexLogger logger,
            ISyncGuidGenerator syncGuidGenerator)
        {
            _miscQueries = miscQueries;
            _data = data;
            _queries = queries;
            _commands = commands;
            _logger = logger;
            _syncGuidGenerator = syncGuidGenerator;
        }

        public async Task InitializeAsync(
            IPurchaserDetailViewModel view,
            DetailContext context)
        {
            _view = view;
            SetContext(context);

            // A new purchaser gets only a fresh SyncGuid. Its ID stays at the model default, and
            // an ID of 0 is what sends saving down the insert path.
            if (context.IsNew)
                _Purchaser = new PurchaserModel { SyncGuid = _syncGuidGenerator.GenerateSyncGuid() };
            else
            {
                // The grid selection moves to this record before it is loaded, keeping the list
                // and the detail form in step.
                bgp.GridController.SelectRecordWithID(context.ID);
                _Purchaser = await _queries.GetPurchaserByIdAsync(context.ID);
            }
            _view.Code = _Purchaser.Code;
            _view.Name = _Purchaser.Name;
            _view.Telephone = _Purchaser.Telephone;
            _view.Inactive = _Purchaser.Inactive;
            _view.ExtCode = _Purchaser.ExtCode;            
            _view.EmailAddress = _Purchaser.EmailAddress;           

            // ID and HQID travel through the view so that AssignCurrentPurchaserFieldsFromView can
            // copy them back; the insert-or-update choice depends on ID.
            _view.ID = _Purchaser.ID;
            _view.HQID = _Purchaser.HQID;
        }

        void AssignCurrentPurchaserFieldsFromView()
        {
            _Purchaser.Code = _view.Code;
            _Purchaser.Name = _view.Name;
            _Purchaser.Telephone = _view.Telephone;
            _Purchaser.Inactive = _view.Inactive;
            _Purchaser.ExtCode = _view.ExtCode;
            _Purchaser.EmailAddress = _view.EmailAddress;

            _Purchaser.ID = _view.ID;
            _Purchaser.HQID = _view.HQID;
        }

        /// <summary>
        /// Checks run in order, and the first failure wins. Count() counts characters, so a
        /// 21-character code yields the field-length message with "20", while one of exactly 20
        /// passes. The uniqueness query runs before the length checks, so an over-long code is
        /// still looked up.
        /// </summary>
        async Task<string> ValidateOrGetErrorMessageAsync()
        {
            if (_Purchaser.Code == null || String.IsNullOrEmpty(_Purchaser.Code))
                return String.Format(CentralResource.MSG_BLANK_NOTALLOW, AppResource.FRM_SELECT_CODE);

            var assign = await _queries.GetPurchaserByCode(_Purchaser.Code);
            // A match carrying the purchaser's own ID is allowed, so re-saving an unchanged
            // existing record passes. A match with a different ID means another purchaser already
            // holds the code.
            if ((assign != null) && (assign.ID != _Purchaser.ID))
                return String.Format(AppResource.MSG_NOT_UNIQUE, AppResource.FRM_SELECT_CODE);
            if (_Purchaser.Code != null && _Purchaser.Code.Count() > 20)
                return String.Format(CentralResource.LBL_FIELDLENGTH_VALIDATION, AppResource.FRM_SELECT_CODE, "20");
            if (_Purchaser.Name != null && _Purchaser.Name.Count() > 50)
                return String.Format(CentralResource.LBL_FIELDLENGTH_VALIDATION, AppResource.FRM_SELECT_NAME, "50");
            if (_Purchaser.EmailAddress != null && _Purchaser.EmailAddress.Count() > 255)
                return String.Format(CentralResource.LBL_FIELDLENGTH_VALIDATION, AppResource.LBL_EMAIL, "255");
            if (_Purchaser.Telephone != null && _Purchaser.Telephone.Count() >30)
                return String.Format(CentralResource.LBL_FIELDLENGTH_VALIDATION, AppResource.SALESREP_COLUMN_TELEPHONE, "30");

            return null;
        }

        public async Task<String> TrySaveOrGetErrorMessageAsync()
        {
            // Null means InitializeAsync has not been awaited for this controller.
            if (_Purchaser == null)
                throw new InvalidOperationException(CentralResource.MSG_CALLCONTROLLER_ASYNCMETHOD);

            AssignCurrentPurchaserFieldsFromView();
            var errorMessage = await ValidateOrGetErrorMessageAsync();
            if (errorMessage != null)
                return errorMessage;
            using (var context = await _data.StartTransactionContextAsync())
            {
                try
                {
                    // Insert replaces _Purchaser with the returned model, so the grid refresh
                    // below selects the ID that model carries.
                    if (_Purchaser.ID == 0)
                        _Purchaser = await _commands.InsertPurchaserAsync(context, _Purchaser);
                    else
                        await _commands.UpdatePurchaserAsync(context, _Purchaser);

                    await context.EndTransactionAsync();
                }
                catch (Exception exception)
                {
                    // Stored on the context before disposal, then logged and rethrown. The grid
                    // refresh below runs only when the transaction ended without an exception.
                    context.Error = exception;
                    await _logger.LogErrorAsync(exception);
                    throw;
                }
            }
            // Refresh first so the saved row is present in the grid, then select it and rebuild
            // the detail context from it.
            await bgp.GridController.RefreshDataAsync();
            bgp.GridController.SelectRecordWithID(_Purchaser.ID);

            bgp.SetFrom(bgp.GridController.GenerateDataContextForRowWithId(_Purchaser.ID, false));

            return null;
        }

        public DetailContext GenerateDataContextForRowWithId(int rowId, bool _IsCopy)
        {
            throw new NotSupportedException();
        }

        public async Task RefreshDataAsync()
        {
            await InitializeAsync(_view, bgp);
        }

        public void SelectRecordWithID(object currentRecordId)
        {
            throw new NotSupportedException();
        }

        protected override async Task InitializeByDataRowAsync(int rowIndex)
        {
            // Out-of-range indexes are ignored. Otherwise the row becomes current, its ID is cast
            // to int (throwing if the cell is not a boxed int), and the purchaser is reloaded.
            if (rowIndex < 0 || rowIndex >= bgp.GridRows.Length)
                return;
            var row = bgp.GridRows[bgp.CurrentRowIndex = rowIndex];
            bgp.ID = (int)row["ID"];
            await InitializeAsync(_view, bgp);
        }
    }
}
