/*
 * Drives the detail form for one reason code. InitializeAsync either creates an unsaved reason
 * code with a fresh sync GUID or loads the one whose ID is in the context, then copies its fields
 * and the fixed list of types into the view. TrySaveOrGetErrorMessageAsync copies the view back,
 * validates, inserts or updates inside a transaction, and then refreshes and reselects the row in
 * the grid held by bgp. The class also acts as a parent grid for child detail forms, giving them
 * contexts whose ParentID is the current reason code's ID.
 */
using MELDADEX.APP.Resources;
using MELDADEX.Central.Manager.Interfaces;
using MELDADEX.Central.Manager.Interfaces.Data;
using MELDADEX.Central.Manager.Interfaces.Extensions;
using MELDADEX.Central.Manager.IoC;
using MELDADEX.Central.Manager.Services.Extensions;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Manager.ViewModels.Enums;
using MELDADEX.Central.Models;
using MELDADEX.Central.Models.Enums;
using MELDADEX.Central.Models.Item;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace MELDADEX.Central.Manager.UiControllers
{
    public sealed class ReasonCodeDetailController :
        BaseDetailController<DetailContext>,
        IParentGridManipulator
    {
        private readonly IDataProvider _data;
        private readonly IReasonCodeQueries _queries;
        private readonly IReasonCodeCommands _commands;
        private readonly IMeldadexLogger _logger;
        private readonly ISyncGuidGenerator _syncGuidGenerator;

        private ReasonCodeModel _reasonCode; // Assigned by the LoadData methods.
        private CategoryModel[] _categories;

        private IReasonCodeDetailViewModel _view; // Cached from the LoadData methods.

        public ReasonCodeDetailController(
            IDataProvider data,
            IReasonCodeQueries queries,
            IReasonCodeCommands commands,
            IMeldadexLogger logger,
            ISyncGuidGenerator syncGuidGenerator)
        {
            _data = data;
            _queries = queries;
            _commands = commands;
            _logger = logger;
            _syncGuidGenerator = syncGuidGenerator;
        }

        public async Task InitializeAsync(IReasonCodeDetailViewModel view, DetailContext context)
        {
            _view = view;
            SetContext(context);

            // A new reason code starts with both dates empty, so no date range is checked until
            // the user sets both.
            if (context.IsNew)
            {
                _reasonCode = new ReasonCodeModel
                {
                    SyncGuid = _syncGuidGenerator.GenerateSyncGuid(SyncSource.CentralManager),
                    StartDate = null,
                    EndDate = null,           
                }; // Not saved to the database yet.
                _categories = new CategoryModel[] { };
            }
            else
            {
                bgp.GridController.SelectRecordWithID(context.ID);
                _reasonCode = await _queries.GetReasonCodeByIdAsync(context.ID);
            }

            _view.Description = _reasonCode.Description;
            _view.Code = _reasonCode.Code;
            // The list is rebuilt on every initialize; its Ids are the ReasonCodeType values as
            // ints, the same form in which _view.Type below holds the stored type.
            _view.Types = new List<IdAndName>
            {
                new IdAndName { Id= (int)ReasonCodeType.Adjustment, Name = CentralResource.CMB_ACC_ADJUSTMENT },
                new IdAndName { Id= (int)ReasonCodeType.Discount, Name = CentralResource.CMB_CUST_DISCOUNT },
                new IdAndName { Id= (int)ReasonCodeType.Drop, Name = CentralResource.CMB_DROP },
                new IdAndName { Id= (int)ReasonCodeType.ManualInventoryAdjustment, Name = CentralResource.CMB_INVENTORY_MANUL_ADJUSTMENT },
                new IdAndName { Id= (int)ReasonCodeType.OfflineAdjustment, Name = CentralResource.CMB_INV_TRANS_FROM_MAIN_TO_OFFLINE },
                new IdAndName { Id= (int)ReasonCodeType.NoSale, Name = CentralResource.CMB_NO_SALE },
                new IdAndName { Id= (int)ReasonCodeType.Payout, Name = CentralResource.CMB_PAYOUT },
                new IdAndName { Id= (int)ReasonCodeType.Return, Name = CentralResource.CMB_RETURN_MAIN_INVENTORY },
                new IdAndName { Id= (int)ReasonCodeType.OfflineReturn, Name = CentralResource.CMB_RETURN_TO_OFFLINE_INVENTORY },
                new IdAndName { Id= (int)ReasonCodeType.AccountingAdjustment, Name = CentralResource.CMB_TAX_CHANGE },
            }.ToArray();
            _view.Type = (int)_reasonCode.Type;
            _view.StartDate = _reasonCode.StartDate;
            _view.EndDate = _reasonCode.EndDate;
        }

        /// <summary>
        /// Overwrites the model with the view's current values; the save path calls this before
        /// validation so that the checks see what the user entered.
        /// </summary>
        private void AssignCurrentReasonCodeFieldsFromView()
        {
            _reasonCode.Description = _view.Description;
            _reasonCode.Code = _view.Code;
            _reasonCode.Type = (ReasonCodeType)_view.Type;
            _reasonCode.StartDate = _view.StartDate;
            _reasonCode.EndDate = _view.EndDate;
        }

        public async Task<string> TrySaveOrGetErrorMessageAsync()
        {
            if (_reasonCode == null)
            {
                // _reasonCode is null only before InitializeAsync has run, so saving requires that
                // call first.
                throw new InvalidOperationException(CentralResource.MSG_CALLCONTROLLER_ASYNCMETHOD);
            }
            AssignCurrentReasonCodeFieldsFromView();

            var validationMsg = await ValidateOrGetErrorMessageAsync();
            // A non-null message names the first check that failed, and nothing is written in that
            // case.
            if (validationMsg != null) return validationMsg;

            using (var context = await _data.StartTransactionContextAsync())
            {
                try
                {
                    // ID 0 marks a record that was never inserted; the insert result replaces the
                    // model so that its new ID is used for the reselection below.
                    if (_reasonCode.ID == 0)
                    {
                        _reasonCode = await _commands.InsertReasonCodeAsync(context, _reasonCode);
                    }
                    else
                    {
                        await _commands.UpdateReasonCodeAsync(context, _reasonCode);
                    }
                    // Reached only when the insert or update succeeded; on an exception, the error
                    // is recorded on the context and logged before being rethrown, and the
                    // transaction is not ended.
                    await context.EndTransactionAsync();
                }
                catch (Exception ex)
                {
                    context.Error = ex;
                    await _logger.LogErrorAsync(ex);
                    throw;
                }
            }

            // After commit the grid reloads, the saved row is selected, and bgp is rebuilt from
            // the grid so that row navigation matches the refreshed rows.
            await bgp.GridController.RefreshDataAsync();
            bgp.GridController.SelectRecordWithID(_reasonCode.ID);
            bgp.SetFrom(bgp.GridController.GenerateDataContextForRowWithId(_reasonCode.ID, false));

            return null;
        }

        public ChildDetailContext GetDetailContext(System.Data.DataRowView selectedRow)
        {
            // A null selected row gives ID 0; otherwise the row's ID column is used.
            int rowId = ((int?)selectedRow?["ID"]) ?? 0;
            // The cast holds because GenerateDataContextForRowWithId builds a ChildDetailContext.
            return (ChildDetailContext)GenerateDataContextForRowWithId(rowId, false);
        }

        public DetailContext GenerateDataContextForRowWithId(int rowId, bool _IsCopy)
        {
            // Child contexts carry no grid rows, so a nonzero row ID is looked up in an empty
            // array; ParentID requires _reasonCode to be loaded.
            System.Data.DataRow[] rows = new List<System.Data.DataRow>().ToArray();
            int currentRowIndex = (rowId == 0 ? -1 : rows.GetIndexOf(r => (int)r["ID"] == rowId));
            return new ChildDetailContext
            {
                ID = rowId,
                ParentID = _reasonCode.ID,
                GridRows = rows,
                CurrentRowIndex = currentRowIndex,
                GridController = this,
                IsCopy = _IsCopy
            };
        }

        public void SelectRecordWithID(object recordId)
        {
            _view.SelectRecordWithID(recordId);
        }

        /// <summary>
        /// Checks run in order and stop at the first failure: blank code, blank description, a code
        /// already used by another reason code (the current ID is excluded), then a start date
        /// after the end date.
        /// </summary>
        private async Task<string> ValidateOrGetErrorMessageAsync()
        {
            if (string.IsNullOrEmpty(_reasonCode.Code))
            {
                return string.Format(CentralResource.MSG_BLANK_NOTALLOW, AppResource.LBL_REASON);
            }
            if (string.IsNullOrEmpty(_reasonCode.Description))
            {
                return string.Format(CentralResource.MSG_BLANK_NOTALLOW, AppResource.FLD_ITEM_DESC);
            }
            if (await _queries.HasOtherReasonCodeWithCodeAsync(_reasonCode.ID, _reasonCode.Code))
            {
                return string.Format(AppResource.MSG_NOT_UNIQUE, AppResource.COL_CAP_CODE);
            }
            var st = _reasonCode.StartDate;
            var end = _reasonCode.EndDate;
            // The range is checked only when both dates are set; equal dates pass.
            if ((st.HasValue && end.HasValue) && (st > end))
            {
                return AppResource.LOTMATRIX_DATE_VALIDATION;
            }

            return null;
        }

        public async Task RefreshDataAsync()
        {
            // Reloads through InitializeAsync with the context currently held in bgp.
            await InitializeAsync(_view, bgp);
        }

        protected override async Task InitializeByDataRowAsync(int rowIndex)
        {
            // An index outside the grid rows leaves the form unchanged.
            if (rowIndex < 0 || rowIndex >= bgp.GridRows.Length)
            {
                return;
            }
            // The assignment stores the new current index before the row is read; the row's ID
            // then becomes the context's ID for the reload.
            var row = bgp.GridRows[bgp.CurrentRowIndex = rowIndex];
            bgp.ID = (int)row["ID"];

            await InitializeAsync(_view, bgp);
        }
    }
}
