/*
 * Drives a worksheet detail view. InitializeAsync stores the view and context, reads the cost-info
 * right, loads the worksheet, its stores, active store names and (for PO-style worksheets) the
 * master PO number and supplier, then fills the discount and schedule lists. Most later members
 * use _view, _context, _worksheet and _stores, so InitializeAsync must finish first. Grid
 * validation reads the view's DataSet. Approval and unapproval run their commands inside a
 * transaction context and write one history row per worksheet store. When the GMROI worker
 * completes, the view reformats its grid.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using MELDADEX.Central.Manager.Interfaces;
using MELDADEX.Central.Manager.Interfaces.Data;
using MELDADEX.Central.Manager.Interfaces.Data.Configuration;
using MELDADEX.Central.Manager.Interfaces.Data.ItemTaxes;
using MELDADEX.Central.Manager.Interfaces.Data.Sercurity;
using MELDADEX.Central.Manager.Interfaces.Data.Worksheets;
using MELDADEX.Central.Manager.Interfaces.Extensions;
using MELDADEX.Central.Manager.Services.Data.GMROI;
using MELDADEX.Central.Manager.Services.Data.Sercurity;
using MELDADEX.Central.Manager.Services.Extensions;
using MELDADEX.Central.Manager.UiControllers.Helper;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Models;
using MELDADEX.Central.Models.Enums;
using MELDADEX.Central.Models.Item;
using MELDADEX.Central.Models.Security;
using AppResource = MELDADEX.APP.Resources.AppResource;
using CentralEnums_WorksheetStatus = MELDADEX.Central.Models.Enums.WorksheetStatus;
using CENTRALRES = MELDADEX.APP.Resources.CentralResource;

namespace MELDADEX.Central.Manager.UiControllers
{
    public partial class WorksheetDetailController
    {
        /// <summary>
        /// Passed to ApproveWorksheetFailedAsync when the PO number already belongs to a PO not
        /// created by a worksheet.
        /// </summary>
        private const string DuplicateNumberExistError = "Duplicate number exist in store cannot process!";
        private readonly ICentralConfigurationHolder _configHolder;
        private readonly ICurrencyQueries _currencyQueries;
        private readonly IWorksheetPOPlannerQueries _poPlannerQueries;
        private readonly IWorksheetInventoryTransferQueries _inventoryTransferQueries;
        private readonly IDataProvider _data;
        private readonly IWorksheetQueries _queries;
        private readonly IWorksheetCommands _commands;
        private readonly IStoreQueries _storeQueries;
        private readonly IItemQueries _itemQueries;
        private readonly ISupplierQueries _supplierQueries;
        private readonly ISyncGuidGenerator _syncGuidGenerator;
        private readonly IDynamicPropertyProvider _dynamicProperties;
        private readonly IMeldadexLogger _logger;
        private readonly ISecurityManager _securityMgr;
        private readonly IMiscellaneousQueries _miscQueries;
        private readonly IItemTaxAndProfitMarginCalculator _itemTaxProfitMarginCalc;
        /// <summary>
        /// Assigned in InitializeAsync, not the constructor, so it is not readonly; the GMROI
        /// handler and the CurrentSupplier setter dereference it and need initialization to have
        /// happened.
        /// </summary>
        private IWorksheetDetailViewModel _view;
        private readonly IPurchaserQueries _purchaserQueries;
        private readonly IShippingMethodsQueries _shippingMethodsQueries;
        private readonly IPayTermQueries _payTermQueries;

        private List<int> _deletedContents = new List<int>();
        private List<int> _deletedCharges = new List<int>();

        private WorksheetHeaderPurchaseOrderModel _poHeaderModel;

        /// <summary>
        /// Several members cast this to PopUpDetailContext, so it must be that kind of context for
        /// them to work; IsMultipleStoreInOneWorksheet uses a direct cast and throws
        /// InvalidCastException otherwise.
        /// </summary>
        private DetailContext _context;
        /// <summary>
        /// Read once in InitializeAsync from the SHOWCOSTINFO access right.
        /// </summary>
        private bool _isShowCostInfo;

        private WorksheetModel _worksheet;
        public bool ContentsLoaded { get; private set; }
        public bool ChargesLoaded { get; private set; }

        /// <summary>
        /// Filled by LoadDataAsync; approval and unapproval write one history row for each entry.
        /// </summary>
        private WorksheetStoreModel[] _stores;

        public bool IsMultipleStoreInOneWorksheet
        {
            get { return ((PopUpDetailContext)_context).IsMultipleStoreInOneWorksheet; }
        }
        private bool _worksheetReceipientStoresHasChanged;

        /// <summary>
        /// Built from GetActiveStoresAsync; ToDictionary throws ArgumentException if two active
        /// stores share an Id.
        /// </summary>
        private Dictionary<int, string> _storeNamesById;
        private const string _colKeyStoreAvailability = "StoreAvailability";

        private string _masterPONumber;
        private SupplierModel _currentSupplier;

        private readonly GMROI _gmroi;
        private IEnumerable<SalesTaxModel> _taxes;
        /// <summary>
        /// Cache for ShowOrderingGuidancePanel; null means the value is computed on the next read.
        /// </summary>
        private bool? _showOGPanel;

        private IdAndName[] _itemTaxes;

        /// <summary>
        /// Rebuilt by GetDiscount; each discount list starts with a "---" entry whose Id is -1, and
        /// this one also has Id 0 "Markup Inventory".
        /// </summary>
        public List<IdAndName> DiscountList;
        public List<IdAndName> NewDiscountList;
        public List<IdAndName> PricingTableDiscountList;
        public List<IdAndName> BlockSaleScheduleList;

        private bool? _isMasterPO;

        /// <summary>
        /// Leaves the purchaser, shipping method and pay term query fields null; only the second
        /// constructor sets them.
        /// </summary>
        public WorksheetDetailController(ICurrencyQueries currencyQry, IDataProvider data, IWorksheetQueries queries,
        IWorksheetPOPlannerQueries poPlannerQueries,
        IWorksheetInventoryTransferQueries inventoryTransferQueries,
        IWorksheetCommands commands, IStoreQueries storeQueries, IItemQueries itemQueries, ISupplierQueries supplierQueries,
            ISyncGuidGenerator syncGuidGenerator, IDynamicPropertyProvider dynamicProperties,
            ISecurityManager securityManager, IMiscellaneousQueries miscellaneousQueries,
            IItemTaxAndProfitMarginCalculator itemTaxAndProfitMarginCalculator,
            IMeldadexLogger logger, ICentralConfigurationHolder centralConfig, GMROI gmroi)
        {
            _currencyQueries = currencyQry;
            _data = data;
            _queries = queries;
            _commands = commands;
            _storeQueries = storeQueries;
            _itemQueries = itemQueries;
            _supplierQueries = supplierQueries;
            _syncGuidGenerator = syncGuidGenerator;
            _dynamicProperties = dynamicProperties;
            _logger = logger;
            _poPlannerQueries = poPlannerQueries;
            _inventoryTransferQueries = inventoryTransferQueries;
            _securityMgr = securityManager;
            _miscQueries = miscellaneousQueries;
            _itemTaxProfitMarginCalc = itemTaxAndProfitMarginCalculator;
            _configHolder = centralConfig;
            _gmroi = gmroi;
            // The handler calls _view, so a GMROI completion raised before InitializeAsync has set
            // the view would fail.
            _gmroi.onCompleted += _gmroi_onCompleted;
        }

        public WorksheetDetailController(
            ICurrencyQueries currencyQry, IDataProvider data, IWorksheetQueries queries,
            IWorksheetPOPlannerQueries poPlannerQueries,
            IWorksheetInventoryTransferQueries inventoryTransferQueries,
            IWorksheetCommands commands, IStoreQueries storeQueries, IItemQueries itemQueries, ISupplierQueries supplierQueries,
                ISyncGuidGenerator syncGuidGenerator, IDynamicPropertyProvider dynamicProperties,
                ISecurityManager securityManager, IMiscellaneousQueries miscellaneousQueries,
                IItemTaxAndProfitMarginCalculator itemTaxAndProfitMarginCalculator,
                IMeldadexLogger logger, ICentralConfigurationHolder centralConfig,
                IPurchaserQueries purchaserQueries,
                IShippingMethodsQueries shippingMethodsQueries,
                IPayTermQueries payTermQueries,
                GMROI gmroi)
        {
            _currencyQueries = currencyQry;
            _data = data;
            _queries = queries;
            _commands = commands;
            _storeQueries = storeQueries;
            _itemQueries = itemQueries;
            _supplierQueries = supplierQueries;
            _syncGuidGenerator = syncGuidGenerator;
            _dynamicProperties = dynamicProperties;
            _logger = logger;
            _poPlannerQueries = poPlannerQueries;
            _inventoryTransferQueries = inventoryTransferQueries;
            _securityMgr = securityManager;
            _miscQueries = miscellaneousQueries;
            _itemTaxProfitMarginCalc = itemTaxAndProfitMarginCalculator;
            _configHolder = centralConfig;
            _gmroi = gmroi;
            _gmroi.onCompleted += _gmroi_onCompleted;
            _purchaserQueries = purchaserQueries;
            _shippingMethodsQueries = shippingMethodsQueries;
            _payTermQueries = payTermQueries;
        }

        /// <summary>
        /// Being async void, the GMROI worker raising the event does not wait for the grid
        /// formatting to finish.
        /// </summary>
        private async void _gmroi_onCompleted(object sender, GMROI.workerArgs e)
        {
            await _view.FormatGridData(e.viewOption);
        }

        public ISecurityManager SecurityManager
        {
            get { return _securityMgr; }
        }

        public GMROI GMROI
        {
            get { return _gmroi; }
        }

        public ICentralConfigurationHolder CentralConfig
        {
            get { return _configHolder; }
        }

        public WorksheetModel CurrentWorksheet { get { return _worksheet; } }

        /// <summary>
        /// Starts with ExchangeRate 1 so amounts stay unscaled until a real currency is assigned.
        /// </summary>
        private CurrencyModel _currentCurrency = new CurrencyModel { ExchangeRate = 1 };

        public CurrencyModel CurrentCurrency
        {
            get { return _currentCurrency; }
            // A non-null currency also writes its ID into the PO header; assigning null leaves the
            // header's currency ID unchanged, and CurrentWorksheetCultureInfo then fails because
            // it reads LocaleID from the null currency.
            set
            {
                _currentCurrency = value;
                if (value != null)
                {
                    POHeaderModel.CurrencyID = value.ID;
                }
            }
        }

        public CultureInfo CurrentWorksheetCultureInfo
        {
            get
            {
                return GlobalUtils.GetCultureInfo(CurrentCurrency.LocaleID);
            }
        }

        public SupplierModel CurrentSupplier
        {
            get { return _currentSupplier; }
            set
            {
                _currentSupplier = value;
                // A null supplier is stored in the header as id 0; the view is then cast to the PO
                // detail view model to refresh its ordering guidance.
                POHeaderModel.SupplierID = value == null ? 0 : value.ID;
                _view.As<IWorksheetPODetailViewModel>().RefreshOrderingGuidanceAsync();
            }
        }

        public bool ShowOrderingGuidancePanel
        {
            get
            {
                if (!_showOGPanel.HasValue)
                {
                    // Computed once: true only for the two merchandise movement styles when
                    // ShowOrderingDetailsOnWKSH330_340 is enabled. For a MerchandiseMovementWithPO
                    // worksheet with the option off, the result is false and stays cached until
                    // the setter changes it.
                    _showOGPanel = (CurrentWorksheet.Style == Convert.ToInt32(WorksheetStyle.MerchandiseMovementWithPO) ||
                                    CurrentWorksheet.Style == Convert.ToInt32(WorksheetStyle.MerchandiseMovementWithOutPO))
                                   && CentralConfig.Options.ShowOrderingDetailsOnWKSH330_340;
                }

                return _showOGPanel.Value;
            }

            set { _showOGPanel = value; }
        }

        public IEnumerable<SalesTaxModel> SalesTaxes { get { return _taxes; } }
        public IdAndName[] ItemTaxes { get { return _itemTaxes; } }

        /// <summary>
        /// Rebuilds the three discount lists on every call and sorts the user's discounts into them
        /// by DiscountType; discounts of any other type are dropped. ConfigureAwait(false) lets the
        /// sorting loop continue off the calling context.
        /// </summary>
        private async Task GetDiscount()
        {
            DiscountList = new List<IdAndName>
                      {
                          new IdAndName {Id = -1, Name = "---"},
                          new IdAndName {Id = 0, Name = "Markup Inventory"}
                      };
            NewDiscountList = new List<IdAndName>
                      {
                          new IdAndName {Id = -1, Name = "---"}
                      };
            PricingTableDiscountList = new List<IdAndName>
                      {
                          new IdAndName {Id = -1, Name = "---"}
                      };

            var discounts = await _queries.GetUserDiscountsAsync().ConfigureAwait(false);
            if (discounts.Length > 0)
            {
                foreach (var discount in discounts)
                {
                    switch (discount.DiscountType)
                    {
                        case DiscountType.LegacyDiscount:
                            DiscountList.Add(discount);
                            break;
                        case DiscountType.CustomDiscount:
                            NewDiscountList.Add(discount);
                            break;
                        case DiscountType.PricingTable:
                            PricingTableDiscountList.Add(discount);
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Replaces BlockSaleScheduleList with whatever GetSchedulesAsync returns.
        /// </summary>
        private async Task GetBlockSaleSchedule()
        {
            BlockSaleScheduleList = new List<IdAndName>();
            BlockSaleScheduleList = await _queries.GetSchedulesAsync();
        }

        /// <summary>
        /// Depends on GetDiscount having filled PricingTableDiscountList; before that the list is
        /// null and Any throws.
        /// </summary>
        private bool IsPricingTableType(int ID){
            return PricingTableDiscountList.Any(x => x.Id == ID);
        }

        /// <summary>
        /// The view and context are stored before LoadDataAsync because it and SetViewFromData read
        /// them. Discounts and schedules load only after the worksheet data is shown.
        /// </summary>
        public async Task InitializeAsync(IWorksheetDetailViewModel view, DetailContext context)
        {
            _view = view;
            _context = context;

            // Blocks on the asynchronous rights check with GetResult instead of awaiting it.
            _isShowCostInfo = SecurityManager.HasAccessRightsAsync(CentralAccessTokens.Worksheets.POPlanner.SHOWCOSTINFO).GetAwaiter().GetResult();

            await LoadDataAsync(context.ID);

            await GetDiscount();

            await GetBlockSaleSchedule();
        }

        /// <summary>
        /// Reads the worksheet, its stores and the active store names; PO-style worksheets also get
        /// their master PO number (pushed to the view) and supplier. For a copy, dates and statuses
        /// are reset in memory only, before SetViewFromData shows the result.
        /// </summary>
        private async Task LoadDataAsync(int worksheetId)
        {
            _worksheet = await _queries.GetWorksheetByIdAsync(worksheetId);

            _stores = (await _queries.GetWorksheetStoresByWorksheetIdAsync(worksheetId)).ToArray();

            var storeNames = await _storeQueries.GetActiveStoresAsync();
            _storeNamesById = storeNames.ToDictionary(s => s.Id, s => s.Name);

            if (_worksheet.Style == (int)WorksheetStyle.MerchandiseMovementWithPO)
            {
                _masterPONumber = await _queries.GetWorksheetMasterPONumber(worksheetId);
                _view.As<IWorksheetPODetailViewModel>().SetMasterReference(_masterPONumber);
                // Assigned to the field directly, bypassing the CurrentSupplier setter, so the PO
                // header and ordering guidance are not touched here.
                _currentSupplier = await _queries.LoadSupplierAsync(worksheetId);
            }

            // A copied worksheet gets today's effective date and Saved status on the worksheet and
            // every store, so it starts as an editable draft.
            if (_context.IsCopy)
            {
                _worksheet.EffectiveDate = DateTime.Now;
                _worksheet.Status = (int)MELDADEX.Central.Models.Enums.WorksheetStatus.Saved;
                foreach (var store in _stores)
                {
                    store.Status = (int)MELDADEX.Central.Models.Enums.WorksheetStatus.Saved;
                }
            }
            SetViewFromData();
        }

        public async Task<bool> HasAccessToApproveWorksheet()
        {
            // The check is synchronous and only wrapped in a completed task; either the approve
            // right or admin privileges is enough.
            return await Task.FromResult(_securityMgr.LoggedUser.ApproveWorksheet || _securityMgr.LoggedUser.AdminPrivileges);
        }

        /// <summary>
        /// Checks only when the data source is PdtViewing and the view has contents. It returns
        /// indexes of rows in the first table whose RestockLevel is below ReorderPoint, and shows
        /// one message if any are found. Deleted rows are skipped but still count toward the
        /// indexes: with rows restock 5/reorder 10 and restock 12/reorder 8, the result is [0].
        /// </summary>
        public List<int> ValidateWorksheet308()
        {
            List<int> invalidDataRows = new List<int>();
            if (_context.As<PopUpDetailContext>().DataSource == DataSourceKind.PdtViewing
                && _view.Contents != null)
            {
                DataSet ds = _view.Contents;
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    DataRow row_ = ds.Tables[0].Rows[i];
                    // The unboxing casts require both columns to hold doubles; a DBNull or other
                    // numeric type throws InvalidCastException.
                    if (row_.RowState != DataRowState.Deleted && (double)row_["RestockLevel"] < (double)row_["ReorderPoint"])
                    {
                        invalidDataRows.Add(i);
                    }
                }

                if (invalidDataRows.Any())
                {
                    MessageBox.Show(AppResource.VAL_RESTOCK_LEVEL_MUST_BE_GREATER,
                        CENTRALRES.LBL_CENTRAL_OPR_MANAGER,
                        MessageBoxButtons.OK);
                }
            }

            return invalidDataRows;
        }

        /// <summary>
        /// Compares the number of non-deleted rows with the number of distinct value combinations
        /// of the given columns, which the default view also takes from non-deleted rows only. With
        /// three rows where two share the same values, the distinct count is 2, not 3, so the
        /// result is false. No contents counts as valid.
        /// </summary>
        private bool ValidateDuplicate(params string[] columns)
        {
            if (_view.Contents == null) return true;

            DataTable table = _view.Contents.Tables[0];
            int itemCount = table.AsEnumerable().Where(row => row.RowState != DataRowState.Deleted).Select(row => 1).Count();
            if (table.DefaultView.ToTable(true, columns).Rows.Count != itemCount)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Returns false without touching the database when the status is above Approved. Otherwise
        /// it unapproves inside its own transaction and, only if rows were affected, sets the
        /// status to Saved and writes a history row per store. The transaction is ended in both
        /// cases, and the result says whether anything was unapproved.
        /// </summary>
        public async Task<bool> UnApproveCurrentWorksheetAsync()
        {
            // Relies on the numeric order of the WorksheetStatus values: Approved and any lower
            // status may be unapproved.
            if (_worksheet.Status > Convert.ToInt32(CentralEnums_WorksheetStatus.Approved))
                return false;

            using (var context = await _data.StartTransactionContextAsync())
            {
                var result = await _commands.UnApproveWorksheetAsync(context, _worksheet.ID);
                if (result > 0)
                {
                    // Set before the history rows are built so each row records Saved as its
                    // status.
                    _worksheet.Status = (int)CentralEnums_WorksheetStatus.Saved;
                    foreach (WorksheetStoreModel store in _stores)
                    {
                        var model = new WorksheetHistoryModel
                        {
                            Comment = @"Unapproved by " + _securityMgr.LoggedUser.UserName + @"\" +
                                      _securityMgr.LoggedUser.ID,
                            HistoryDate = DateTime.Now,
                            StoreID = store.StoreID,
                            Status = _worksheet.Status,
                            WorksheetID = _worksheet.ID,
                            HQEntry = true,
                            SyncGuid = _syncGuidGenerator.GenerateSyncGuid((byte)SyncGroup.WorksheetHistory)
                        };

                        await _commands.InsertWorksheetHistoryAsync(context, model);
                    }
                }

                await context.EndTransactionAsync();

                return result > 0;
            }
        }

        /// <summary>
        /// Runs in the caller's transaction and does not end it. For ScmProductOrder and
        /// ScmProductOrderExceptions sources it first checks whether the header's PO number exists
        /// on a PO not created by a worksheet; other sources skip the check.
        /// </summary>
        public async Task ApproveCurrentWorksheetAsync(IMeldadexTransactionContext context)
        {
            bool duplicatePoNumber = (_context as PopUpDetailContext).DataSource.IsKindOf(DataSourceKind.ScmProductOrder,
                                         DataSourceKind.ScmProductOrderExceptions);

            if (duplicatePoNumber)
                duplicatePoNumber =
                    await _poPlannerQueries.CheckExistingPONotCreatedByWorksheet(POHeaderModel.PONumber);

            Boolean existingPONotCreatedByWorksheet = duplicatePoNumber;

            // When such a PO exists, the approval command is skipped, but the status change and
            // history rows below still happen.
            if (!existingPONotCreatedByWorksheet)
                await _commands.ApproveWorksheetAsync(context, _worksheet.ID);

            // Set even when the approval command was skipped, so the in-memory worksheet and
            // history show Approved in both cases.
            _worksheet.Status = (int)CentralEnums_WorksheetStatus.Approved;

            foreach (WorksheetStoreModel store in _stores)
            {
                var model = new WorksheetHistoryModel
                {
                    Comment = @"Approved by " + _securityMgr.LoggedUser.UserName + @"\" + _securityMgr.LoggedUser.ID,
                    HistoryDate = DateTime.Now,
                    StoreID = store.StoreID,
                    Status = _worksheet.Status,
                    WorksheetID = _worksheet.ID,
                    HQEntry = true,
                    SyncGuid = _syncGuidGenerator.GenerateSyncGuid((byte)SyncGroup.WorksheetHistory)
                };
                await _commands.InsertWorksheetHistoryAsync(context, model);
            }

            // Records the failure against the header's WorksheetID with the duplicate number
            // message after the history rows are written.
            if (existingPONotCreatedByWorksheet)
            {
                await _commands.ApproveWorksheetFailedAsync(context, POHeaderModel.WorksheetID,
                    DuplicateNumberExistError);
            }
        }
    }
}
