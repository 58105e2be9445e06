/*
 * Runs a multi-page wizard that creates worksheets. Moving forward checks the current page, then
 * advances the view's PageIndex and loads what the new page shows: stores, filter checkboxes or
 * matrix items. On the last page it builds the worksheet and store pairs plus the filters into a
 * WorksheetWizardState and writes everything in one transaction. InitializeAsync must run first,
 * because every other public method reads _view and _context. The PO planner and inventory
 * transfer saves replace _state with a fresh object, and that fresh object is what the view
 * receives when the wizard finishes.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;

using MELDADEX.APP.Resources;
using MELDADEX.Central.Manager.Interfaces;
using MELDADEX.Central.Manager.Interfaces.Data;
using MELDADEX.Central.Manager.Interfaces.Data.Categories;
using MELDADEX.Central.Manager.Interfaces.Data.Sercurity;
using MELDADEX.Central.Manager.Interfaces.Data.Worksheets;
using MELDADEX.Central.Manager.Interfaces.Extensions;
using MELDADEX.Central.Manager.Services;
using MELDADEX.Central.Manager.Services.Extensions;
using MELDADEX.Central.Manager.UiControllers.Helper;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Models;
using MELDADEX.Central.Models.Enums;
using MELDADEX.Central.Models.Item;

namespace MELDADEX.Central.Manager.UiControllers
{
    public partial class WorksheetWizardController
    {
        /// <summary>
        /// Services passed in through the constructor. Worksheet rows and their related rows are
        /// written only through _commands, each call within the transaction context that
        /// CreateWorksheetsAsync opens.
        /// </summary>
        private readonly IDataProvider _data;
        private readonly IStoreQueries _storeQueries;
        private readonly IWorksheetCommands _commands;
        private readonly IDepartmentQueries _departmentQueries;
        private readonly ICategoryQueries _categoryQueries;
        private readonly ISupplierQueries _supplierQueries;
        private readonly IItemQueries _itemQueries;
        private readonly ICurrencyQueries _currencyQueries;
        private readonly IWorksheetPOPlannerQueries _wsPOPlannerQueries;
        private readonly IWorksheetInventoryTransferQueries _inventoryTransferQueries;
        private readonly IEntityStoreGroupsQueries _entityStoreGroupQueries;
        private readonly ISyncGuidGenerator _syncGuidGenerator;
        private readonly IMeldadexLogger _logger;
        private readonly ISecurityManager _securityManager;

        /// <summary>
        /// Stays null until InitializeAsync sets it. IsPageValid and
        /// OnFilterOptionsValueChangedAsync return early on null; the other methods read it
        /// directly.
        /// </summary>
        private IWorksheetWizardViewModel _view;
        /// <summary>
        /// Its DataSource decides which branches run in paging, validation, store loading, item
        /// queries and FinalizeState.
        /// </summary>
        private PopUpDetailContext _context;
        /// <summary>
        /// Collects the filter choices and the worksheet and store pairs.
        /// SaveWorksheetPurchaseOrder and SaveInventoryTransferOrder replace it, and
        /// SaveWorksheetPurchaseOrder uses the master PO subtype when delivery is by master PO.
        /// </summary>
        private WorksheetWizardState _state = new WorksheetWizardState();

        #region Ctor
        /// <summary>
        /// Only stores the services and does no loading. Call InitializeAsync before using any
        /// other member.
        /// </summary>
        public WorksheetWizardController(IDataProvider data, IStoreQueries storeQueries, IWorksheetPOPlannerQueries pOPlannerQueries,
            IWorksheetInventoryTransferQueries wsInvTrQueries,
            IWorksheetCommands commands, IDepartmentQueries departmentQueries,
            ICategoryQueries categoryQueries, ISupplierQueries supplierQueries,
            IItemQueries itemQueries, ICurrencyQueries currencyQueries,
            IEntityStoreGroupsQueries entityStoreGroupQueries,
            ISyncGuidGenerator syncGuidGenerator, IMeldadexLogger logger, ISecurityManager securityManager)
        {
            _data = data;
            _storeQueries = storeQueries;
            _commands = commands;
            _departmentQueries = departmentQueries;
            _categoryQueries = categoryQueries;
            _supplierQueries = supplierQueries;
            _itemQueries = itemQueries;
            _syncGuidGenerator = syncGuidGenerator;
            _logger = logger;
            _wsPOPlannerQueries = pOPlannerQueries;
            _currencyQueries = currencyQueries;
            _inventoryTransferQueries = wsInvTrQueries;
            _entityStoreGroupQueries = entityStoreGroupQueries;
            _securityManager = securityManager;
        }

        #endregion Ctor

        #region Fields        
        /// <summary>
        /// NextPageOrGetErrorMessageAsync increments PageIndex before its switch, so the stores
        /// case runs only when PageIndex was -1 beforehand, as it is when the view starts in front
        /// of the first page.
        /// </summary>
        private const int PageIndexStores = 0;
        /// <summary>
        /// Index 1 has no case in the paging switch, so entering that page loads nothing.
        /// </summary>
        private const int PageIndexFilters = 2;        
        private const int PageIndexMatrixItems = 3;
        private const int PageIndexPostFilter = 3;
        
        #endregion Fields        

        #region Methods
        /// <summary>
        /// Binds the view and context, then advances once so the first page loads its data. A
        /// validation message from that advance is carried in the returned task but is typed away
        /// as a plain Task.
        /// </summary>
        public Task InitializeAsync(IWorksheetWizardViewModel view, PopUpDetailContext context)
        {
            _view = view;
            _context = context;
            return NextPageOrGetErrorMessageAsync();
        }

        /// <summary>
        /// Gives null after advancing or finishing, and a message when the current page fails
        /// validation; a failing page leaves PageIndex unchanged. Below MaxPageIndex it moves one
        /// page forward, or two for inventory transfer by order type. At MaxPageIndex or above, no
        /// page validation runs: the call finalizes the state, writes the worksheets and tells the
        /// view the wizard is done.
        /// </summary>
        public async Task<string> NextPageOrGetErrorMessageAsync()
        {
            if (_view.PageIndex < _view.MaxPageIndex)
            {
                // ensure validations for current page
                string errorMessage;
                // Validation uses the page being left, because PageIndex is only incremented after
                // this check passes.
                if (!IsPageValid(_view.PageIndex, out errorMessage))
                {
                    return errorMessage;
                }

                // The switch below matches on the new index, so each case loads data for the page
                // being entered.
                _view.PageIndex++; // Proceed to the next page
                switch (_view.PageIndex)
                {
                    case PageIndexStores: // Store page
                        await LoadStoresAsync();
                        break;
                    case PageIndexFilters:// Filters page
                        // Rebuilds the checkbox list for whichever filter type the view currently
                        // shows, so the filters page always reflects the latest choice.
                        await OnFilterOptionsValueChangedAsync();                   

                        break;
                    case PageIndexMatrixItems:
                        
                        // On page 3, the PO items-filter source loads matrix items for the chosen
                        // filter. The two inventory transfer sources skip this page when the
                        // filter is by order type; other sources do nothing here.
                        switch(_context.DataSource) {
                            case DataSourceKind.PODataSourceItemsFilter:
                                // Cleared first so that leaving page 3 and entering it again does
                                // not keep ids from an earlier pass.
                                _state.FilterIds.Clear();
                                // An item filter is stored as its text and FilterIds stays empty;
                                // every other filter type copies the checked ids.
                                if (_view.Filter == WizardFilterType.ByItemFilter)
                                {
                                    _state.ItemFilter = _view.SelectedItemFilter;
                                    _state.Filter = WizardFilterType.ByItemFilter;
                                }
                                else
                                {
                                    foreach (int filterId in _view.SelectedFilterIds)
                                    {
                                        _state.FilterIds.Add(filterId);
                                    }
                                    _state.Filter = _view.Filter;
                                }

                                // Uses the Filter and FilterIds set just above. For example, by
                                // category with ids 4 and 7 checked asks for the matrix items of
                                // those two categories.
                                await LoadMatrixItemsAsync(_state);

                                break; 
                            case DataSourceKind.InvTransferDataSourceItemsFilter:
                            case DataSourceKind.InvTransferDataSourceItemsList:
                                // Order type needs no matrix items, so the order method is reset
                                // to None and page 3 is passed over.
                                if(_view.Filter == WizardFilterType.ByOrderType) {

                                    // We don't need to load Matrix Items because they are not required for OrderType Filter.
                                    _view.As<IWorksheetWizard_PO_InvTransfer_OrderMethodViewModel>().OrderMethod = OrderMethod.None;
                                    // The increment above moved PageIndex from 2 to 3, and this
                                    // moves it on to 4. PreviousPageAsync makes the matching skip
                                    // backwards.
                                    ++_view.PageIndex;

                                }

                                break; 
                        }

                        break;
                    default:
                        // Do Nothing
                        break;
                }
            }
            else
            {
                // Complete the wizard
                FinalizeState();

                // Must be set after FinalizeState and before the save: GetItemsByFilterAsync reads
                // it to decide whether an item-filter query is limited to the selected stores.
                _state.IsAccrossStores = (_context.DataSource == DataSourceKind.MoveInventoryFromStoreItemsList);

                // Failures are logged and rethrown inside the save, so FinishWizard is not reached
                // and the exception reaches the caller.
                await CreateWorksheetsAsync(_state);
                // Passes the field, not the local state given to the save, so for PO planner and
                // inventory transfer styles the view gets the pairs those saves built.
                _view.FinishWizard(_state);
            }

            // Null tells the caller that the step succeeded.
            return null;
        }                

        /// <summary>
        /// Gives true when errorMessage ends null. Within one page, a later check overwrites an
        /// earlier message, so only the last failing check is reported. A missing view counts as
        /// valid.
        /// </summary>
        private bool IsPageValid(int pageIndex, out string errorMessage)
        {

            errorMessage = null;

            if (_view == null)
            {
                return true;
            }

            switch (pageIndex)
            {
                case PageIndexStores:                    
                    // An empty store selection sets a message but does not stop the checks below,
                    // which can replace it for the inventory transfer list source.
                    if(_view.SelectedStores.Length == 0)
                    {
                        errorMessage = CentralResource.MSG_PLZ_SELECT_STORES;
                    }
                    // When moving inventory from one store, a source store must be chosen and must
                    // not also appear among the destination stores.
                    if (_context.DataSource == DataSourceKind.InvTransferDataSourceItemsList)
                    {
                        // The overlap test runs before the test for 0, so a source chosen as a
                        // destination reports the overlap message.
                        int moveInvFromID = _view.As<IWorksheetWizard_InvTranfer_MoveInventoryViewModel>().MoveInventoryFrom;
                        //If To (destination store) has From (source stote) then gives error.
                        if (_view.SelectedStores.Any(s => s.Id == moveInvFromID))
                        {
                            // Both messages are joined by a carriage return and line feed into one
                            // message.
                            errorMessage = string.Format("{0}\r\n{1}", CentralResource.MSG_STORE_IN_SELECTEDDESTINATION, CentralResource.MSG_CANNOT_TRNASFER_TOITSELF);
                        }
                        //When no source store is selected then gives error
                        else if (moveInvFromID == 0)
                        {
                            // A source id of 0 means no source store has been picked.
                            errorMessage = CentralResource.MSG_SELECTSTORE_FROMINVENTORY;
                        }
                    }                    
                    break;
                case PageIndexFilters:
                    // Department, category and supplier filters need at least one checked id;
                    // other filter types skip this test.
                    if (_view.Filter == WizardFilterType.ByDepartment
                       || _view.Filter == WizardFilterType.ByCategory
                       || _view.Filter == WizardFilterType.BySupplier)
                    {
                        if (_view.SelectedFilterIds.Length == 0)
                        {
                            errorMessage = CentralResource.MSG_SELECT_OPTION;
                        }
                    }
                    if (_view.Filter == WizardFilterType.ByItemFilter)
                    {
                        // SelectedItemFilter is text, so Count() counts its characters: both null
                        // and an empty string fail this check.
                        if (_view.SelectedItemFilter == null || _view.SelectedItemFilter.Count() == 0)
                        {
                            errorMessage = CentralResource.MSG_SELECT_FILTERCRITERIA;
                        }
                    }
                    break;
                case PageIndexMatrixItems:                    
                    // Only the PO items-filter source needs a matrix item choice here, and
                    // choosing by order type lifts that need.
                    if(_context.DataSource == DataSourceKind.PODataSourceItemsFilter) {
                        if(_view.SelectedMatrixCompItemsID.Length == 0 && _view.Filter != WizardFilterType.ByOrderType) {
                            errorMessage = CentralResource.MSG_SELECT_MATRIXITEM;
                        }
                    }
                    
                    break;
                default:
                    break;
            }

            return errorMessage == null;
        }

        /// <summary>
        /// Makes the worksheets the wizard gathered, in one transaction: the purchase order and
        /// inventory transfer planners build their own per supplier or store; every other style
        /// gets one worksheet per chosen store, with its store row, its history and its contents
        /// from the filtered items.
        /// </summary>
        private async Task CreateWorksheetsAsync(WorksheetWizardState state)
        {
            // The style number on the view selects one of three paths: supplier worksheets,
            // planner saves that build their own worksheets, or per-store item worksheets.
            var style = (WorksheetStyle)_view.style;
            // Every insert below shares this one transaction context. EndTransactionAsync is
            // reached only if all of them succeed.
            using (var context = await _data.StartTransactionContextAsync())
            {
                try
                {
                    if (style == WorksheetStyle.Worksheet200_Supplier)
                    {
                        // Suppliers are found only when the filter is by supplier; for any other
                        // filter the array is empty and each worksheet gets no supplier rows.
                        var suppliers = await GetSuppliersByFilterAsync(state);
                        foreach (var worksheetAndStore in state.WorksheetsAndStores)
                        {
                            var worksheet = await CreateWorksheetAsync(context, worksheetAndStore.Item1, worksheetAndStore.Item2);
                            await SaveWorksheetSupplierListForSupplierWizardAsync(context, worksheet, suppliers);
                        }
                    }
                    else
                    {
                        // Items are queried once and shared by every store's worksheet.
                        var items = await GetItemsByFilterAsync(state);
                        if (style == WorksheetStyle.Worksheet330_InventoryTransfer)
                        {
                            await SaveInventoryTransferOrder(context, items);
                        }
                        else if (style == WorksheetStyle.Worksheet340_POPlanner)
                        {
                            await SaveWorksheetPurchaseOrder(context, items);
                        }
                        else
                        {
                            // The items are prepared once; the string it returns is passed as
                            // resultTable to each per-store insert below.
                            var resultTable = await WorksheetContentsHelper.PrepareItemsForWorksheet(items, context.Connection, context);
                            foreach (var worksheetAndStore in state.WorksheetsAndStores)
                            {
                                var worksheet = await CreateWorksheetAsync(context, worksheetAndStore.Item1, worksheetAndStore.Item2);
                                var storeId = worksheetAndStore.Item2.StoreID;
                                // Styles not listed here get only the worksheet, store row and
                                // history written by CreateWorksheetAsync.
                                switch (style)
                                {
                                    case WorksheetStyle.Worksheet251_UpdateInvItemPrices:
                                    case WorksheetStyle.Worksheet252_UpdateInvMatrixItemPrices:
                                    case WorksheetStyle.Worksheet304_ChangeItemsPricesRegular:
                                    case WorksheetStyle.Worksheet351_UpdateInventoryChangeItemPriceCostRegular:
                                        await SaveWorksheetUpdateItemPricesAsync(context, worksheet, resultTable, storeId);
                                        break;
                                    case WorksheetStyle.Worksheet303_ChangeItemOrderingInfo:
                                        // The supplier list query runs inside the store loop, once
                                        // per store, using the ids of the filtered items.
                                        await SaveWorksheetSupplierListAsync(context, worksheet, await GetItemsByID_WS303(state, items.Select(i => i.ID).ToArray()));
                                        break;
                                    case WorksheetStyle.Worksheet308_ChangeItemRestockingInfo:
                                        await SaveWorksheetUpdateItemRestockAsync(context, worksheet, resultTable, storeId);
                                        break;
                                    case WorksheetStyle.Worksheet320_ChangeItemSalesTax:
                                        await SaveWorksheetItemTaxAsync(context, worksheet, resultTable, storeId);
                                        break;
                                    case WorksheetStyle.Worksheet321_ChangeItemBlockSales:
                                        // Block sales and discounts take the worksheet id and
                                        // prepared items but no store id.
                                        await SaveWorksheetItemBlockSalesAsync(context, worksheet.ID, resultTable);
                                        break;
                                    case WorksheetStyle.Worksheet322_ChangeItemDiscounts:
                                        await SaveWorksheetItemDiscountsAsync(context, worksheet.ID, resultTable);
                                        break;
                                    case WorksheetStyle.Worksheet261_DownloadItems:
                                        await SaveWorksheetDownloadItemsAsync(context, worksheet.ID, storeId, resultTable);
                                        break;
                                }
                            }
                        }
                    }
                    await context.EndTransactionAsync();
                }
                catch (Exception ex)
                {
                    // The exception is stored on the context and logged before it is rethrown, and
                    // the using block then disposes the context.
                    context.Error = ex;
                    await _logger.LogErrorAsync(ex);
                    throw;
                }
            }
        }

        /// <summary>
        /// Inserts the worksheet, then its store row and history, and gives the stored worksheet.
        /// </summary>
        private async Task<WorksheetModel> CreateWorksheetAsync(IMeldadexTransactionContext context, WorksheetModel worksheet, WorksheetStoreModel store)
        {
            var w = await _commands.InsertWorksheetAsync(context, worksheet);
            // The new id is copied into the caller's model, and the store row needs it before its
            // own insert.
            worksheet.ID = w.ID;
            store.WorksheetID = w.ID;
            var ws = await _commands.InsertWorksheetStoreAsync(context, store);
            await InsertWorksheetHistoryAsync(context, w, ws);
            return w;
        }

        /// <summary>
        /// Passes the worksheet, store and prepared items to the command unchanged.
        /// </summary>
        private async Task SaveWorksheetDownloadItemsAsync(IMeldadexTransactionContext context, int worksheetId, int storeId, string resultTable)
        {
            await _commands.InsertWorksheetDownloadItemsAsync(context, worksheetId, storeId, resultTable);
        }
        

        /// <summary>
        /// Builds one transfer worksheet for each distinct row returned by the order method query,
        /// each carrying the source store and one destination store. Matrix and serialized items
        /// are left out before the query.
        /// </summary>
        private async Task SaveInventoryTransferOrder(IMeldadexTransactionContext context, ItemModel[] items) {

            string wsNotes = string.Empty;

            // Lazily evaluated; each branch below turns it into an array for its query.
            var itemsNotContainsMatrixAndSerialized = items.Where(i => !i.ItemType.IsOneOf(ItemType.MATRIX,ItemType.SERIALIZED));
            var vmInvTransfer = _view.As<IWorksheetWizard_InvTranfer_MoveInventoryViewModel>();
            int[] selectedStoreids = _view.SelectedStores.Select(s => s.Id).ToArray();
            IEnumerable<WorksheetInventoryTransferOrderModel> trItems;
            // The order method picks both the quantity query and the note text written on each
            // worksheet.
            switch (vmInvTransfer.OrderMethod)
            {
                case OrderMethod.OnOrder:
                    //items order based on on-order quantity
                    trItems = await _inventoryTransferQueries.GetOnOrderQuantityBasedOnPurchaseOrderAsync(
                        itemsNotContainsMatrixAndSerialized.ToArray(), (int)vmInvTransfer.MoveInventoryFrom, selectedStoreids, context);
                    wsNotes = CentralResource.MSG_QUANTITIES_FROM_REORDERINFO;
                    break;
                case OrderMethod.FixedQuantity:
                    //items order based on fixed quntity
                    trItems = await _inventoryTransferQueries.GetItemsWithGivenFixedQtyAsync(
                        itemsNotContainsMatrixAndSerialized.ToArray(), (int)vmInvTransfer.MoveInventoryFrom, selectedStoreids, 
                        vmInvTransfer.OrderAtFixedQuantity, context);
                    // The fixed quantity is appended after a space, so a fixed quantity of 5 ends
                    // the note in " 5".
                    wsNotes = CentralResource.MSG_QUANTITIES_FROM_SELECETDFIXNUM + " " + vmInvTransfer.OrderAtFixedQuantity.ToString();
                    break;
                case OrderMethod.RecentlySold:
                    //items order based on recently sold item
                    trItems = await _inventoryTransferQueries.GetItemsRecentlySoldAsync(
                        itemsNotContainsMatrixAndSerialized.ToArray(), (int)vmInvTransfer.MoveInventoryFrom, selectedStoreids, 
                        vmInvTransfer.ItemsLastSoldStartDate, vmInvTransfer.ItemsLastSoldEndDate, context);
                    // The two sale dates are shown in short date form through the
                    // MSG_BETWEEN_DATES format.
                    wsNotes = CentralResource.MSG_QUANTITIES_FROM_ITEMSSOLD_ATSTORE + " " + string.Format(CentralResource.MSG_BETWEEN_DATES, vmInvTransfer.ItemsLastSoldStartDate.ToShortDateString(), vmInvTransfer.ItemsLastSoldEndDate.ToShortDateString());
                    break;
                default:
                    //Insert items without quantity
                    trItems = _view.SelectedStores.Select(x => new WorksheetInventoryTransferOrderModel { StoreID = x.Id }).ToList();                    
                    break;
            }

            // A fresh state replaces the one from FinalizeState; FinishWizard later receives this
            // object with the pairs added below.
            _state = new WorksheetWizardState();

            if (_state.Filter != WizardFilterType.ByOrderType)
            {
                // When this check runs, a null or empty query result ends the save with no
                // worksheet written and _state left empty.
                if (trItems == null || trItems.Count() == 0)
                {
                    return; 
                }
            }

            // Make a bogus currency model to be able to use the same helpers for the Exchange Rate
            CurrencyModel currency = new CurrencyModel { ExchangeRate = 1 };
            // The model type itself serves as the equality comparer, and each distinct row drives
            // one worksheet through its StoreID.
            var worksheets = trItems.Distinct(new WorksheetInventoryTransferOrderModel());

            // The source store is read once for all worksheets. It can be null, which is why its
            // Name is read with ?. below.
            StoreModel sourceStore = await this._storeQueries.GetStoreByIdAsync((int)vmInvTransfer.MoveInventoryFrom);
            foreach (var wksh in worksheets)
            {
                StoreModel store = await _storeQueries.GetStoreByIdAsync(wksh.StoreID);

                // Rows for this destination store that name a real item. The query is lazy and
                // runs again for the item count, the quantity sum and the data set.
                var woContents = trItems.Where(x => x.ItemID > 0 && x.StoreID == wksh.StoreID);

                // With view title "Transfer", source "Main" and destination "North", the title is
                // "Transfer Main To North" before the cut to 50 characters.
                string title = $"{ _view.Title } { sourceStore?.Name } To { store?.Name }";                            
                                                    
                // Items counts distinct item ids, and Quantity is the sum of the row quantities
                // passed through Convert.ToInt32. Notes other than fixed quantity are formatted
                // with the destination store name; the fixed quantity note is used as is.
                var r = new WorksheetInvTransferModel
                {
                    Title = title.Substring(0, title.Length > 50 ? 50 : title.Length),
                    Items = woContents.Select(c => c.ItemID).Distinct().Count(),
                    Quantity = Convert.ToInt32(woContents.Sum(entry => entry.Quantity)),
                    Status = 1,
                    SourceStore = sourceStore?.Name,
                    DestinationStore = store?.Name,
                    Style = _view.style,
                    EffectiveDate = _view.EffectiveDate,
                    Notes = vmInvTransfer.OrderMethod != OrderMethod.FixedQuantity ? wsNotes.Args(store?.Name) : wsNotes
                };

                // The pair is recorded for the view before the inserts. Its store row is not the
                // one inserted below.
                _state.WorksheetsAndStores.Add(
                    Tuple.Create(r,
                    new WorksheetStoreModel { StoreID = wksh.StoreID, SyncGuid = _syncGuidGenerator.GenerateSyncGuid(), Status = r.Status }
                ));

                //Insert Worksheet
                var w = await _commands.InsertWorksheetAsync(context, r);
                // The new id is written back onto the row, and the header uses it as the PO
                // number. Two store rows follow: the destination with Originator 0 and the source
                // with Originator 1. History is written for the destination row.
                wksh.WorksheetID = w.ID;

                //insert WorksheetHeaderPurchase
                var wkshHeaderPO = await this.GetWorksheetHeaderPurchase(wksh.WorksheetID, store, currency, null, sourceStore);
                // The header uses a currency with exchange rate 1 and no supplier. Its To address
                // is the source store's.
                await _commands.InsertWorksheetHeaderPurchaseOrderAsync(context, wkshHeaderPO);

                //insert Worksheet Store
                WorksheetStoreModel ws = await InsertWorksheetStoreAsync(context, wksh.StoreID, wksh.WorksheetID, 0);                

                //insert Worksheet Store Mapping
                await InsertWorksheetStoreAsync(context, (int)vmInvTransfer.MoveInventoryFrom, w.ID, 1);

                //insert worksheet history
                await InsertWorksheetHistoryAsync(context, w, ws);

                // The contents go to a DataSet whose first table is prepared and then inserted
                // under this worksheet's id.
                var contentsDataSet = woContents.ToDataSet();
                var prepareInvTransWorksheetState = await WorksheetContentsHelper.PrepareForWorksheetContents(context.Transaction, contentsDataSet.Tables[0]);

                await _commands.Insert_Worksheet_InventoryTransfer(context, w.ID, prepareInvTransWorksheetState);
            }

        }

        /// <summary>
        /// Builds PO planner worksheets: one per store and supplier pair, or one per supplier when
        /// delivery goes to a single store for later disbursement. Matrix, serialized and
        /// do-not-order items are left out.
        /// </summary>
        private async Task SaveWorksheetPurchaseOrder(IMeldadexTransactionContext context, ItemModel[] items) {

            string wsNotes = string.Empty;

            var itemsNotContainsMatrixAndSerialized = items.Where(i => !i.ItemType.IsOneOf(ItemType.MATRIX, ItemType.SERIALIZED) && !i.DoNotOrder);
            // Supplier ids are passed to the queries only when the wizard filtered by supplier.
            // _state still holds the wizard's choices here, because the reset comes later.
            int[] filterIDs = _state.Filter != WizardFilterType.BySupplier ? null : _state.FilterIds.ToArray();


            var vmPOPlanner = _view.As<IWorksheetWizardPOPlannerViewModel>();


            IEnumerable<WorksheetPurchaseOrderModel> poItems = null;
            switch (vmPOPlanner.OrderMethod)
            {
                case OrderMethod.OnOrder:
                    //items order based on on-order quantity 
                    poItems = await this._wsPOPlannerQueries.GetOnOrderQuantityBasedOnPurchaseOrderAsync(context,
                        itemsNotContainsMatrixAndSerialized.ToArray(), _view.SelectedStores.Select(s => s.Id).ToArray(), vmPOPlanner.SupplierItemSelectionMode, filterIDs);
                    wsNotes = CentralResource.MSG_QUANTITIES_FROM_REORDERINFO;
                    break;
                case OrderMethod.FixedQuantity:

                    //items order based on fixed quntity
                    poItems = await this._wsPOPlannerQueries.GetItemsWithGivenFixedQty(context, itemsNotContainsMatrixAndSerialized.ToArray(), _view.SelectedStores.Select(s => s.Id).ToArray(), vmPOPlanner.OrderAtFixedQuantity, vmPOPlanner.SupplierItemSelectionMode, filterIDs);
                    wsNotes = CentralResource.MSG_QUANTITIES_FROM_SELECETDFIXNUM + " " + vmPOPlanner.OrderAtFixedQuantity.ToString();
                    break;
                case OrderMethod.RecentlySold:

                    //items order based on recently sold item
                    wsNotes = CentralResource.MSG_QUANTITIES_FROM_ITEMSSOLD_ATSTORE + " " + String.Format(CentralResource.MSG_BETWEEN_DATES, vmPOPlanner.ItemsLastSoldStartDate.ToShortDateString(), vmPOPlanner.ItemsLastSoldEndDate.ToShortDateString());
                    poItems = await this._wsPOPlannerQueries.GetItemsRecentlySold(context, itemsNotContainsMatrixAndSerialized.ToArray(), _view.SelectedStores.Select(s => s.Id).ToArray(), vmPOPlanner.SupplierItemSelectionMode, filterIDs, vmPOPlanner.ItemsLastSoldStartDate, vmPOPlanner.ItemsLastSoldEndDate);
                    break;
                default:
                    //Insert items without quantity
                    poItems = _view.SelectedStores.Select(x => new WorksheetPurchaseOrderModel { StoreID = x.Id }).ToList();
                    break;
            }

            // The filter is kept before _state is replaced, because both the empty-result test and
            // the order type exception at the contents check need it.
            var filterOp = _state.Filter;
            _state = new WorksheetWizardState();

            if (filterOp != WizardFilterType.ByOrderType)
            {
                // For any filter other than order type, an empty or null query result ends the
                // save with nothing written.
                if (poItems == null || poItems.Count() == 0)
                {
                    return;
                }
            }


            // Master PO delivery uses the subtype so that the number of master POs can be stored
            // on it at the end.
            if(vmPOPlanner.DeliveryTypeMethhod == InventoryDeliveryType.MasterPO) {
                _state = new WorksheetWizardMasterPOState();
            } else {
                _state = new WorksheetWizardState();
            }

            // Both caches last for this call only: store models by id, and suppliers together with
            // their currencies.
            Dictionary<int, StoreModel> storeModels = new Dictionary<int, StoreModel>();
            List<Tuple<SupplierModel, CurrencyModel>> supplierCacheList = new List<Tuple<SupplierModel, CurrencyModel>>();

            CurrencyModel currency = null;
            // True for a worksheet whose supplier was loaded for the first time in this call,
            // which is what starts a new master PO.
            bool createdNew = false;
            IEnumerable<WorksheetPurchaseOrderModel> woContents = new WorksheetPurchaseOrderModel[0];
            IEnumerable<WorksheetPurchaseOrderModel> deliverToStoreAvailabilityState = new WorksheetPurchaseOrderModel[0];
            // Materialized once so that every worksheet below reads the same rows.
            var contentsPre = poItems.ToArray();

            int masterPOCount = 0;
            int? masterPONumber = null;

            //Delivered to store 
            IEnumerable<WorksheetPurchaseOrderModel> wkshForLaterDisburse = null;
            bool scanStoreAvailOnDeliveryForLaterDisburse = false;

            // Delivery to one store makes one worksheet per supplier, all aimed at the
            // disbursement store, whichever stores asked for the items.
            if (vmPOPlanner.DeliveryTypeMethhod == InventoryDeliveryType.DeliverToStore) {

                var wkshMainStore = new List<WorksheetPurchaseOrderModel>();

                // Rows for store 1 and supplier A, store 2 and supplier A, and store 1 and
                // supplier B give two worksheets: one for A and one for B.
                foreach (var wksh in contentsPre.Distinct(new WorksheetPurchaseOrderModel(POPlannerDistinctBy.SupplierId))) {

                    wkshMainStore.Add(
                        new WorksheetPurchaseOrderModel() {
                            StoreID = vmPOPlanner.DeliverToStoreForLaterDisbursement,
                            SupplierID = wksh.SupplierID,
                            SupplierName = (await this.GetSupplierAndCurrencyModel(supplierCacheList, wksh.SupplierID)).Item1.SupplierName
                        }
                    );
                }

                wkshForLaterDisburse = wkshMainStore;
                scanStoreAvailOnDeliveryForLaterDisburse = true;

            } else {
                // Other delivery types keep the model's own comparer, and each distinct row drives
                // a worksheet for its StoreID and SupplierID.
                wkshForLaterDisburse = contentsPre.Distinct(new WorksheetPurchaseOrderModel());
            }

            foreach (var wksh in wkshForLaterDisburse) {

                //For delivery to store the store id from view model otherwise wksh.StoreID
                int storeId = vmPOPlanner.DeliveryTypeMethhod == InventoryDeliveryType.DeliverToStore
                    ? vmPOPlanner.DeliverToStoreForLaterDisbursement
                    : wksh.StoreID;

                // For delivery to store, the rows of one supplier are merged per item. Otherwise
                // the rows are taken for this store and supplier as they are.
                if (vmPOPlanner.DeliveryTypeMethhod == InventoryDeliveryType.DeliverToStore) {

                    if (scanStoreAvailOnDeliveryForLaterDisburse) {

                        // The item ids go in as a one-column table. The string given back by
                        // PrepareItemsForWorksheet is then passed to the availability query for
                        // the disbursement store.
                        var storeIdBulkData = contentsPre.Where(x => x.ItemID > 0).Select(i => new { ItemId = i.ItemID }).ToDataSet().Tables[0];
                        string tmpTalbeName = await WorksheetContentsHelper.PrepareItemsForWorksheet(context.Transaction.Connection, storeIdBulkData, context.Transaction);

                        var itemStoreAvailabilities = await this._wsPOPlannerQueries.GetItemsAvailabilityForLaterDisburse(context, tmpTalbeName, vmPOPlanner.DeliverToStoreForLaterDisbursement);
                        deliverToStoreAvailabilityState = itemStoreAvailabilities;
                    }

                    // Rows of the same supplier and item from different stores become one line
                    // with their summed quantity and the disbursement store's id. Item 12 ordered
                    // as 3 for store 1 and 5 for store 2 becomes one line of 8. An item missing
                    // from the availability result counts as unavailable.
                    woContents = contentsPre.Distinct(new WorksheetPurchaseOrderModel(POPlannerDistinctBy.SupplierIdItemId))
                        .Where(x => x.SupplierID == wksh.SupplierID)
                        .Select(item => new WorksheetPurchaseOrderModel {
                            ItemID = item.ItemID,
                            ItemDescription = item.ItemDescription,
                            ItemLookupCode = item.ItemLookupCode,
                            Price = item.Price,
                            OrderNumber = item.OrderNumber,
                            Quantity = contentsPre.Where(i => i.SupplierID == wksh.SupplierID && i.ItemID == item.ItemID)
                            .Sum(i => i.Quantity),
                            StoreID = storeId,
                            StoreAvailability = scanStoreAvailOnDeliveryForLaterDisburse
                            ? (deliverToStoreAvailabilityState.FirstOrDefault(i => i.ItemID == item.ItemID)?.StoreAvailability ?? false)
                            : item.StoreAvailability,
                            SupplierID = item.SupplierID,
                            SupplierName = wksh.SupplierName,
                            TaxPercent = item.TaxPercent,
                            TaxRate = item.TaxRate,
                            WorksheetID = item.WorksheetID
                        });
                } else {
                    // In primary supplier mode, a row stays only if the filtered items hold that
                    // item with that same supplier; other modes keep every supplier's rows.
                    woContents = contentsPre.Where(x => x.ItemID > 0 && x.StoreID == storeId && x.SupplierID == wksh.SupplierID
                        && (vmPOPlanner.SupplierItemSelectionMode != SupplierItemSelectionMode.PrimarySupplier
                            || items.Any(i => i.SupplierID == x.SupplierID && x.ItemID == i.ID)));
                }

                // A worksheet is written only when it has contents, or for order type, where empty
                // worksheets are allowed.
                if (woContents.Count() != 0 || filterOp == WizardFilterType.ByOrderType)
                {

                    // Looked up by wksh.StoreID. For delivery to store, that is the disbursement
                    // store set when the per-supplier rows were built.
                    var store = await this.GetStoreModel(storeModels,wksh.StoreID);

                    var supplierAndCurrency = await this.GetSupplierAndCurrencyModel(supplierCacheList, wksh.SupplierID);
                    createdNew = supplierAndCurrency.Item3;

                    var supplierM = supplierAndCurrency.Item1;
                    currency = supplierAndCurrency.Item2;

                    // The next master PO number is read only once, on the first worksheet that
                    // reaches this point, and is then counted up locally. When a supplier is seen
                    // for the first time, the master PO number moves on by one before it is used.
                    // With a fetched value of 100, the first new supplier gets 101 and the next
                    // new supplier 102.
                    if (createdNew && vmPOPlanner.DeliveryTypeMethhod == InventoryDeliveryType.MasterPO) {
                        if (!masterPONumber.HasValue) {
                            masterPONumber = await _wsPOPlannerQueries.GetNextMasterPONumberAsync(context);
                        }
                        masterPONumber = masterPONumber + 1;
                        masterPOCount++;
                    }

                    //Insert the worksheet
                    var worksheetM = new WorksheetPOModel
                    {
                        MasterRef = createdNew && vmPOPlanner.DeliveryTypeMethhod == InventoryDeliveryType.MasterPO && masterPONumber.HasValue ? Convert.ToString(masterPONumber.Value) : string.Empty,
                        Supplier = wksh.SupplierName,
                        Items = woContents.Where(x => x.ItemID > 0).Select(c => c.ItemID).Distinct().Count(),
                        Quantity = Convert.ToInt32(woContents.Sum(entry => entry.Quantity)),
                        Title = (Convert.ToString(_view.Title).EndsWith("from", StringComparison.InvariantCultureIgnoreCase) ?
                                 _view.Title + " " : _view.Title + " From ") + wksh.SupplierName,
                        SyncGuid = _syncGuidGenerator.GenerateSyncGuid(),
                        Status = 1,
                        Style = _view.style,
                        EffectiveDate = _view.EffectiveDate,
                        Notes = vmPOPlanner.OrderMethod != OrderMethod.FixedQuantity ?
                                wsNotes.Args(vmPOPlanner.DeliveryTypeMethhod == InventoryDeliveryType.DeliverToStore ? await this.GetSelectedStoresForLaterDisburse() : store.Name)
                                : wsNotes
                    };

                    // A title that already ends with "from" gets only a space before the supplier
                    // name. Otherwise " From " is inserted, so "Reorder" with supplier "Acme"
                    // becomes "Reorder From Acme". Either way the title is cut to 50 characters.
                    worksheetM.Title = worksheetM.Title.Length > 50 ? worksheetM.Title.Substring(0, 50) : worksheetM.Title;

                    // The pair for the view uses wksh.StoreID, which for delivery to store is the
                    // disbursement store.
                    _state.WorksheetsAndStores.Add(
                        Tuple.Create(worksheetM,
                        new WorksheetStoreModel { StoreID = wksh.StoreID, SyncGuid = _syncGuidGenerator.GenerateSyncGuid(), Status = worksheetM.Status })
                    );

                    //Insert Worksheet
                    var w = await _commands.InsertWorksheetAsync(context, worksheetM);
                    // The new id is written back onto the row, and the header below uses it as the
                    // PO number.
                    wksh.WorksheetID = w.ID;

                    // The header's To address is the supplier's address when the supplier id is
                    // above 0.
                    var wkshHeaderPO = await this.GetWorksheetHeaderPurchase(wksh.WorksheetID, store, currency, supplierM);

                    // Delivery To Store for Later Disbursement or Master PO 
                    // *** "To Store" for later disbursment logic!!! ***
                    if (vmPOPlanner.DeliveryTypeMethhod == InventoryDeliveryType.DeliverToStore
                        || vmPOPlanner.DeliveryTypeMethhod == InventoryDeliveryType.MasterPO) {

                        // The delivery type is passed as 'M' for master PO or 'L' for later
                        // disbursement, together with every selected store id.
                        char deliveryTypeValue = vmPOPlanner.DeliveryTypeMethhod == InventoryDeliveryType.MasterPO ? 'M' : 'L';

                        //Insert worksheet purchase order
                        await _commands.InsertWorksheetPurchaseOrder_ForLaterDisburse(context, wksh.WorksheetID, _view.SelectedStores.Select(x => x.Id).ToArray(), deliveryTypeValue);

                        if (createdNew && vmPOPlanner.DeliveryTypeMethhod == InventoryDeliveryType.MasterPO) {
                            // The master PO number was moved on above for a supplier seen for the
                            // first time. A later worksheet for a supplier already in the cache
                            // keeps a header without a master PO.
                            wkshHeaderPO.MasterPO = masterPONumber?.ToString();
                            // The master header row is inserted and its id is kept on the PO
                            // header. MasterRef is set after the worksheet row was written, so the
                            // change reaches the object held in _state.
                            wkshHeaderPO.MasterPOID = await _commands.InsertWorksheetHeader_MasterPO(context, masterPONumber.Value, _syncGuidGenerator.GenerateSyncGuid());
                            worksheetM.MasterRef = wkshHeaderPO.MasterPO;
                        }
                    }

                    // Inserted only after the master PO fields may have been filled in above.
                    await _commands.InsertWorksheetHeaderPurchaseOrderAsync(context, wkshHeaderPO);

                    //insert Worksheet Store
                    WorksheetStoreModel ws = await InsertWorksheetStoreAsync(context, storeId, wksh.WorksheetID);

                    //insert worksheet history
                    await InsertWorksheetHistoryAsync(context, w, ws);

                    //insert Worksheet Contents
                    var contentsDataSet = woContents.Where(c => c.ItemID > 0)
                        .Select(e => new {
                            WorksheetID = w.ID,
                            e.ItemDescription,
                            e.Quantity,
                            e.ItemID,
                            e.DetailID,
                            e.OrderNumber,
                            Price = GlobalUtils.ExchangeCostFCtoLC(currency, e.Price),
                            e.StoreID,
                            e.TaxRate,
                            e.TaxPercent
                        }).ToDataSet();

                    // The PO tax rate is the mean TaxPercent of the content rows: three rows at 5,
                    // 5 and 8 give 18 / 3 = 6. With no rows, no update is made.
                    int taxCountExitingInWSCont = contentsDataSet.Tables[0].Rows.Count;
                    if (taxCountExitingInWSCont > 0) {
                        var taxRateTotal = Convert.ToDouble(contentsDataSet.Tables[0].Compute("Sum([TaxPercent])", null));
                        if (taxCountExitingInWSCont > 0) {
                            await _commands.UpdatePOTaxRateAsync(context, w.ID, taxRateTotal / taxCountExitingInWSCont);
                        }
                    }

                    // Prices were already converted from the supplier's currency to local currency
                    // when the data set was built, so the contents are inserted in local cost.
                    var prepareWorksheetContent = await WorksheetContentsHelper.PrepareForWorksheetContents(context.Transaction, contentsDataSet.Tables[0]);
                    await _commands.InsertWorksheetPurchaseOrderAsync(context, prepareWorksheetContent);
                }
            }

            // The count holds one for each supplier that started a new master PO.
            if (vmPOPlanner.DeliveryTypeMethhod == InventoryDeliveryType.MasterPO) {
                ((WorksheetWizardMasterPOState)_state).MasterPOCount = masterPOCount;
            }

            await Task.FromResult<int>(0);
        }

        /// <summary>
        /// Gives the supplier, its currency, and true when both were just loaded, or false when
        /// they came from the cache. Supplier id 0 gives an empty supplier. A currency id of 0
        /// gives a currency with exchange rate 1.
        /// </summary>
        private async Task<Tuple<SupplierModel, CurrencyModel, bool>> GetSupplierAndCurrencyModel(List<Tuple<SupplierModel, CurrencyModel>> supplierCacheList, int supplierId) {

            // A linear search by supplier id, since the cache is a list.
            Tuple<SupplierModel, CurrencyModel> tpl = supplierCacheList.FirstOrDefault(t => t.Item1.ID == supplierId);

            if (tpl != null) {
                return Tuple.Create(tpl.Item1, tpl.Item2, false);
            }

            SupplierModel supplier = supplierId == 0 ? new SupplierModel() : await _supplierQueries.GetSupplierByIdAsync(supplierId);
            CurrencyModel currency = supplier.CurrencyID == 0 ?
                new CurrencyModel { ExchangeRate = 1 } : (await _currencyQueries.GetCurrencyByIdAsync(supplier.CurrencyID));

            tpl = Tuple.Create(supplier, currency);
            supplierCacheList.Add(tpl);

            return Tuple.Create(supplier, currency, true);
        }

        /// <summary>
        /// Caches each store by id for this save. A null result is cached as well, so it is not
        /// queried again.
        /// </summary>
        private async Task<StoreModel> GetStoreModel(Dictionary<int, StoreModel> cacheList, int storeid) {
            if(!cacheList.ContainsKey(storeid)) {
                cacheList[storeid] = await _storeQueries.GetStoreByIdAsync(storeid);
            }
            return cacheList[storeid];
        }

        async Task<IEnumerable<WorksheetPurchaseOrderModel>> GetWorksheetsForLaterDisburse() {
            return null;
        }

        /// <summary>
        /// Joins the selected store names with commas and no spaces, for example "North,South". An
        /// empty name at the start leaves the next name without a comma in front.
        /// </summary>
        async Task<string> GetSelectedStoresForLaterDisburse() {
            string stores = string.Empty;
            foreach (var storesel in _view.SelectedStores) {
                if (!string.IsNullOrEmpty(stores)) {
                    stores += "," + storesel.Name;
                } else {
                    stores = storesel.Name;
                }
            }
            return await Task.FromResult<string>(stores);
        }

        /// <summary>
        /// Logs the creation under the logged-in user's name and id, at local time, with the status
        /// and store taken from the store row.
        /// </summary>
        private async Task InsertWorksheetHistoryAsync(IMeldadexTransactionContext context, WorksheetModel w, WorksheetStoreModel ws)
        {
            WorksheetHistoryModel history = new WorksheetHistoryModel
            {
                Comment = $"Automatically created by {_securityManager.LoggedUser.UserName}\\{_securityManager.LoggedUser.ID}",
                HQEntry = true,
                HistoryDate = DateTime.Now,
                Status = ws.Status,
                StoreID = ws.StoreID,
                WorksheetID = w.ID,
                SyncGuid = _syncGuidGenerator.GenerateSyncGuid()
            };
            await _commands.InsertWorksheetHistoryAsync(context, history);
        }

        /// <summary>
        /// Inserts a store row with status 1 and a new sync guid. Originator defaults to 0, and the
        /// inventory transfer source store passes 1.
        /// </summary>
        private async Task<WorksheetStoreModel> InsertWorksheetStoreAsync(IMeldadexTransactionContext context, int storeId, int worksheetId, short originServerId = 0)
        {
            return await _commands.InsertWorksheetStoreAsync(context, new WorksheetStoreModel
            {
                WorksheetID = worksheetId,
                StoreID = storeId,
                Originator = originServerId,
                Status = 1,
                SyncGuid = _syncGuidGenerator.GenerateSyncGuid()
            });
        }

        /// <summary>
        /// store must not be null, because only its Name is read with ?. in the ship-to text. When
        /// no source store is given, supplier must not be null, since supplier.ID is then read. The
        /// To address comes from the source store, otherwise from a supplier with an id above 0,
        /// otherwise it is empty.
        /// </summary>
        private async Task<WorksheetHeaderPurchaseOrderModel> GetWorksheetHeaderPurchase(int worksheetId, StoreModel store, CurrencyModel currency
                                    , SupplierModel supplier = null, StoreModel moveInvFrmStore = null)
        {
            
            var shipTo = store?.Name + Environment.NewLine
                            + store.Address1 + Environment.NewLine
                            + (Convert.ToString(store.Address2 ?? "").Trim().Length > 0 ? store.Address2 + Environment.NewLine : string.Empty)
                            + store.City + ", " + store.State + " " + store.Country + " " + store.Zip + Environment.NewLine
                            + Environment.NewLine + "Phone:\t" + store.PhoneNumber + Environment.NewLine
                            + "Fax: \t" + store.FaxNumber;

            string po_to = string.Empty;

            if (moveInvFrmStore != null)
            {
                po_to = moveInvFrmStore.Name + Environment.NewLine
                    + moveInvFrmStore.Address1 + Environment.NewLine
                    + (Convert.ToString(moveInvFrmStore.Address2 ?? "").Trim().Length > 0 ? moveInvFrmStore.Address2 + Environment.NewLine : string.Empty)
                    + moveInvFrmStore.City + ", " + moveInvFrmStore.State + " " + moveInvFrmStore.Country + " " + moveInvFrmStore.Zip + Environment.NewLine
                    + Environment.NewLine + "Phone:\t" + moveInvFrmStore.PhoneNumber + Environment.NewLine
                    + "Fax: \t" + moveInvFrmStore.FaxNumber;
            }
            else if (supplier.ID > 0)
            {
                po_to = supplier.SupplierName + Environment.NewLine
                    + supplier.Address1 + Environment.NewLine
                    + (Convert.ToString(supplier.Address2 ?? "").Trim().Length > 0 ? supplier.Address2 + Environment.NewLine : string.Empty)
                    + supplier.City + ", " + supplier.State + " " + supplier.Country + " " + supplier.Zip + Environment.NewLine
                    + Environment.NewLine + "Phone: " + supplier.PhoneNumber + Environment.NewLine
                    + "Fax:  " + supplier.FaxNumber + Environment.NewLine
                    + Environment.NewLine + "Contact: " + supplier.ContactName;
            }

            // The PO number is the worksheet id as text. An exchange rate of 0 is stored as 1.
            // Both dates are the local time now.
            return new WorksheetHeaderPurchaseOrderModel
            {
                WorksheetID = worksheetId,
                PONumber = Convert.ToString(worksheetId), SupplierID = supplier?.ID ?? 0,
                CurrencyID = currency.ID,
                ExchangeRate = Convert.ToDouble(currency.ExchangeRate) == 0 ? 1 : Convert.ToDouble(currency.ExchangeRate),                
                DateCreated = DateTime.Now,
                RequiredDate = DateTime.Now,
                ShipTo = shipTo,
                To = po_to,
                Terms = supplier?.Terms
            };
        }

        /// <summary>
        /// Filter types not listed, such as by order type, give an empty array, as does a null
        /// result.
        /// </summary>
        private async Task<ItemClassModel[]> GetMatrixItemByFiletrAsync(WorksheetWizardState state)
        {
            ItemClassModel[] matrixItems = null;

            switch (state.Filter)
            {
                case WizardFilterType.ByDepartment:
                    matrixItems = (await _itemQueries.GetMatrixItemByDepartmentIdsAsync(state.FilterIds.ToArray())).ToArray();
                    break;
                case WizardFilterType.ByCategory:
                    matrixItems = (await _itemQueries.GetMatrixItemByCategoryIdsAsync(state.FilterIds.ToArray())).ToArray();
                    break;
                case WizardFilterType.BySupplier:
                    matrixItems = (await _itemQueries.GetMatrixItemBySupplierIdsAsync(state.FilterIds.ToArray())).ToArray();
                    break;
                case WizardFilterType.ByItemFilter:
                    matrixItems = (await _itemQueries.GetMatrixCompItemByItemFilterAsync(state.ItemFilter)).ToArray();
                    break;
            }

            return matrixItems ?? new ItemClassModel[0];
        }

        /// <summary>
        /// Loads the supplier list rows for the given items using the query that matches the
        /// filter. For the supplier filter, only the ids in itemsID that also appear in
        /// state.FilterIds are passed.
        /// </summary>
        private async Task<WorkSheet_SupplierList[]> GetItemsByID_WS303(WorksheetWizardState state, int[] itemsID)
        {
            WorkSheet_SupplierList[] itemslits = null;

            switch (state.Filter)
            {
                case WizardFilterType.ByDepartment:
                    itemslits = (await _itemQueries.GetItemSupplierListByDepartmentIdsAsync(itemsID, state.ExcludeInActive)).ToArray();
                    break;
                case WizardFilterType.ByCategory:
                    itemslits = (await _itemQueries.GetItemSupplierListByCategoryIdsAsync(itemsID, state.ExcludeInActive)).ToArray();
                    break;
                case WizardFilterType.BySupplier:
                    itemslits = (await _itemQueries.GetItemSupplierListBySupplierIdsAsync(itemsID.Where(x => state.FilterIds.Any(supp => supp == x)).ToArray(), state.ExcludeInActive)).ToArray();
                    break;
                case WizardFilterType.ByItemFilter:
                    itemslits = (await _itemQueries.GetItemSupplierListByItemFiltersAsync(itemsID, state.ExcludeInActive, state.ItemFilter)).ToArray();
                    break;
            }

            return itemslits ?? new WorkSheet_SupplierList[0];
        }
        /// <summary>
        /// Suppliers are found only for the supplier filter; every other filter gives an empty
        /// array.
        /// </summary>
        private async Task<SupplierModel[]> GetSuppliersByFilterAsync(WorksheetWizardState state)
        {
            SupplierModel[] suppliers = null;
            if (state.Filter == WizardFilterType.BySupplier)
            {
                suppliers = (await _supplierQueries.GetSupplierByIdsAsync(state.FilterIds.ToArray()))
                    .ToArray();
            }

            return suppliers ?? new SupplierModel[0];
        }
        /// <summary>
        /// Picks the item query that matches the filter. Hidden items are included only for the
        /// discounts data source. Any filter with no case, or one that returns null, gives an empty
        /// array.
        /// </summary>
        private async Task<ItemModel[]> GetItemsByFilterAsync(WorksheetWizardState state)
        {
            ItemModel[] items = null;
            var showinvisible = _context.DataSource == DataSourceKind.PriceRestockWorksheetWizardDiscounts ? true : false;
            switch (state.Filter)
            {
                case WizardFilterType.ByDepartment:
                    items = (await _itemQueries.GetItemByDepartmentIdsAsync(state.FilterIds.ToArray(), state.ExcludeInActive, showinvisible))
                            .ToArray();
                    break;
                case WizardFilterType.ByCategory:
                    items = (await _itemQueries.GetItemByCategoryIdsAsync(state.FilterIds.ToArray(), state.ExcludeInActive, showinvisible))
                            .ToArray();
                    break;
                case WizardFilterType.BySupplier:
                    // The inventory transfer items-filter source uses the supplier list query;
                    // other sources query by supplier id.
                    if(_context.DataSource == DataSourceKind.InvTransferDataSourceItemsFilter) {
                        items = (await _itemQueries.GetItemBySupplierListAsync(state.FilterIds.ToArray(), state.ExcludeInActive, showinvisible)).ToArray();
                    } else {
                        items = (await _itemQueries.GetItemBySupplierIdsAsync(state.FilterIds.ToArray(), state.ExcludeInActive, showinvisible)).ToArray();
                    }
                         
                    break;
                case WizardFilterType.ByMatrixItem:
                    // With no matrix component ids chosen, no query runs and the result is empty.
                    if(state.FilterMatrixItemIds.Count > 0) {
                        items = (await _itemQueries.GetMatrixCompItemByItemIdsAsync(state.FilterMatrixItemIds.ToArray(), state.ExcludeInActive))
                            .ToArray();
                    }

                    break;
                case WizardFilterType.ByItemFilter:
                    // Item-filter results are limited to the stores of the pairs FinalizeState
                    // built, unless the data source puts several stores in one worksheet or the
                    // save spans stores, in which case null is passed.
                    var isMultipleStore = this._context.DataSource.IsMultipleStoreInOneWorksheet();

                    items = (await _itemQueries.GetItemByItemFilterAsync(state.ItemFilter, state.ExcludeInActive, _view.FilterFields,
                        (isMultipleStore || state.IsAccrossStores) ? null : state.WorksheetsAndStores.Select(tpl => tpl.Item2.StoreID).ToArray()))
                       .Distinct(new WorksheetItemModel())
                       .ToArray();
                    break;
            }
            return items ?? new ItemModel[0];
        }

        /// <summary>
        /// Writes one supplier update row per supplier; an empty array writes nothing.
        /// </summary>
        private async Task SaveWorksheetSupplierListForSupplierWizardAsync(IMeldadexTransactionContext context, WorksheetModel worksheet, SupplierModel[] suppliers)
        {
            foreach (SupplierModel supplier in suppliers)
            {                
                var TB3 = new WorkSheet_SupplierUpdate
                {
                    WorksheetID = worksheet.ID,
                    SupplierID = supplier.ID,
                    SyncGuid = _syncGuidGenerator.GenerateSyncGuid()
                };
                await _commands.InsertWorksheet_SupplierUpdateListAsync(context, TB3);
            }
        }

        /// <summary>
        /// Copies each supplier list row onto this worksheet. The current values also fill the SL_
        /// fields, so each row starts with its values unchanged.
        /// </summary>
        private async Task SaveWorksheetSupplierListAsync(IMeldadexTransactionContext context, WorksheetModel worksheet, WorkSheet_SupplierList[] items)
        {
            foreach (WorkSheet_SupplierList item in items)
            {                
                var TB5 = new WorkSheet_SupplierList
                {
                    worksheetID = worksheet.ID,
                    SupplierListID = item.SupplierListID,
                    CurrentMinimumOrder = item.CurrentMinimumOrder,
                    CurrentCost = item.CurrentCost,
                    CurrentReorderNumber = item.CurrentReorderNumber,
                    CurrentMasterPackQuantity = item.CurrentMasterPackQuantity,
                    CurrentTaxRate = item.CurrentTaxRate,
                    SL_MinimumOrder = item.CurrentMinimumOrder,
                    SL_Cost = item.CurrentCost,
                    SL_ReorderNumber = item.CurrentReorderNumber,
                    SL_MasterPackQuantity = item.CurrentMasterPackQuantity,
                    SL_TaxRate = item.CurrentTaxRate,
                    SyncGuid = _syncGuidGenerator.GenerateSyncGuid()
                };
                
                await _commands.InsertWorksheet_SupplierListAsync(context, TB5);
            }
        }

        private async Task SaveWorksheetUpdateItemPricesAsync(IMeldadexTransactionContext context, WorksheetModel worksheet, string resultTable, int storeId)
        {
            await _commands.InsertWorksheetUpdateItemPricesAsync(context, worksheet.ID, resultTable, storeId);
        }

        /// <summary>
        /// Overload that passes a list of store ids to the command in one call.
        /// </summary>
        private Task SaveWorksheetUpdateItemPricesAsync(IMeldadexTransactionContext context, WorksheetModel worksheet, string resultTable, List<int> storeIds)
        {
            return _commands.InsertWorksheetItemPricesAsync(context, worksheet.ID, resultTable, storeIds);
        }

        private async Task SaveWorksheetUpdateItemRestockAsync(IMeldadexTransactionContext context, WorksheetModel worksheet, string resultTable, int storeId)
        {
            await _commands.InsertWorksheetItemRestockPerStoreAsync(context, worksheet.ID, resultTable, storeId);
        }

        /// <summary>
        /// Overload that passes a list of store ids to the command in one call.
        /// </summary>
        private Task SaveWorksheetUpdateItemRestockAsync(IMeldadexTransactionContext context, WorksheetModel worksheet, string resultTable, List<int> storeIds)
        {
            return _commands.InsertWorksheetItemRestockAsync(context, worksheet.ID, resultTable, storeIds);
        }

        private async Task SaveWorksheetItemTaxAsync(IMeldadexTransactionContext context, WorksheetModel worksheet, string resultTable, int storeId)
        {
            await _commands.InsertWorksheetItemTaxAsync(context, worksheet.ID, resultTable, storeId);
        }

        private async Task SaveWorksheetItemBlockSalesAsync(IMeldadexTransactionContext context, int worksheetId, string resultTable)
        {
            await _commands.InsertWorksheetItemBlockSalesAsync(context, worksheetId, resultTable);
        }

        private async Task SaveWorksheetItemDiscountsAsync(IMeldadexTransactionContext context, int worksheetId, string resultTable)
        {
            await _commands.InsertWorksheetItemDiscountsAsync(context, worksheetId, resultTable);
        }

        /// <summary>
        /// Every branch loads the same active stores. They differ only in which view interface
        /// receives them, depending on the inventory transfer source.
        /// </summary>
        private async Task LoadStoresAsync()
        {
            IEnumerable<IdAndName> stores;
            switch (_context.DataSource)
            {                   
                case DataSourceKind.InvTransferDataSourceItemsList:                    
                    stores = await _storeQueries.GetActiveStoresAsync();
                    _view.As<IWorksheetWizard_InvTranfer_MoveInventoryViewModel>().SetStores(stores.ToArray());
                    break;
                case DataSourceKind.InvTransferDataSourceItemsFilter:
                    stores = await _storeQueries.GetActiveStoresAsync();                    
                    _view.As<IWorksheetWizardPOPlannerViewModel>().SetStores(stores.ToArray());
                    break;
                default:
                    stores = await _storeQueries.GetActiveStoresAsync();                    
                    _view.SetStores(stores.ToArray());
                    break;
            }
           
        }

        /// <summary>
        /// Hands the entity store groups to the view.
        /// </summary>
        private async Task LoadStoreGroupsAsync()
        {
            var entityGroups = await _entityStoreGroupQueries.GetEntityStoreGroupsAsync();
            _view.InitializeStoreGroups(entityGroups);
        }
        
        /// <summary>
        /// Public so the view can reload matrix items for a given state. Its filter type picks the
        /// query.
        /// </summary>
        public async Task LoadMatrixItemsAsync(WorksheetWizardState state)
        {
            _view.SetMatrixItems(await GetMatrixItemByFiletrAsync(state));
        }

        /// <summary>
        /// Turns the view's final choices into _state before the save. The PO items-filter source
        /// is switched to the matrix item filter, so items come from the chosen matrix components.
        /// The order type source is forced to the order type filter.
        /// </summary>
        private void FinalizeState()
        {
            switch (_context.DataSource)
            {
                case DataSourceKind.PODataSourceItemsFilter:
                    _state.Filter = WizardFilterType.ByMatrixItem;
                    break;
                case DataSourceKind.InvTransferDataSourceOrderType:
                    _state.Filter = WizardFilterType.ByOrderType;
                    break;
                default:
                    _state.Filter = _view.Filter;
                    break;
            }
            // Copied from the view so that every item query honours the inactive-item choice.
            _state.ExcludeInActive = _view.ExcludeInactived;
            // Cleared and rebuilt with one new worksheet and store pair per selected store, each
            // with status 1 and its own sync guids.
            _state.WorksheetsAndStores.Clear();
            foreach (var selectedStore in _view.SelectedStores)
            {
                var worksheet = new WorksheetModel
                {
                    Title = _view.Title,
                    SyncGuid = _syncGuidGenerator.GenerateSyncGuid(),
                    Status = 1,
                    Style = _view.style,
                    EffectiveDate = _view.EffectiveDate,
                    Notes = ""
                };
                var worksheetStore = new WorksheetStoreModel
                {
                    StoreID = selectedStore.Id,
                    SyncGuid = _syncGuidGenerator.GenerateSyncGuid(),
                    Status = worksheet.Status
                };
                _state.WorksheetsAndStores.Add(Tuple.Create(worksheet, worksheetStore));
            }

            // Each selected filter id is added to FilterIds.
            foreach (int id in _view.SelectedFilterIds)
            {
                _state.FilterIds.Add(id);
            }

            // An empty view filter leaves any earlier ItemFilter in place.
            if (!string.IsNullOrEmpty(_view.SelectedItemFilter))
            {
                _state.ItemFilter = _view.SelectedItemFilter;
            }

            if (_context.DataSource == DataSourceKind.PODataSourceItemsFilter)
            {
                // Only the PO items-filter source supplies the matrix component ids that the
                // matrix item filter queries.
                foreach (var matrixId in _view.SelectedMatrixCompItemsID)
                {
                    _state.FilterMatrixItemIds.Add(matrixId);
                }
            }
        }
                
        /// <summary>
        /// Steps back one page without reloading data. For inventory transfer by order type, page 3
        /// is skipped, so 4 goes to 2, matching the forward skip. Nothing happens at MinPageIndex.
        /// </summary>
        public Task PreviousPageAsync()
        {
            if (_view.PageIndex > _view.MinPageIndex)
            {
                _view.PageIndex--;
                switch (_context.DataSource)
                {
                    case DataSourceKind.InvTransferDataSourceItemsFilter:
                    case DataSourceKind.InvTransferDataSourceItemsList:
                        if (_view.PageIndex == 3 && _view.Filter == WizardFilterType.ByOrderType)
                        {
                            _view.PageIndex--;
                        }
                        break;
                    default:
                        //Do nothing.
                        break;
                }
            }
            return Task.FromResult<int>(0);
        }
        
        /// <summary>
        /// Fills the filter checkboxes for the chosen filter type. Departments and categories are
        /// sorted by name, while suppliers keep the query's order. An entry with id 0 is added at
        /// the end for records with no value, for example "Department Not Assigned".
        /// </summary>
        public async Task OnFilterOptionsValueChangedAsync()
        {
            if (_view == null)
            {
                return;
            }

            IdAndName[] values = null;

            string filterType = string.Empty;
            switch (_view.Filter)
            {
                case WizardFilterType.ByDepartment:
                    filterType = "Department";
                    var deptDescArr = await _departmentQueries.GetDepartmentsAsync();
                    values = deptDescArr
                        .OrderBy(dept => dept.Name)
                        .Select(d => new IdAndName(d.ID, d.Name)).ToArray();

                    break;
                case WizardFilterType.ByCategory:
                    filterType = "Category";
                    var ctrgDescArr = await _categoryQueries.GetCategoryViewsAsync();
                    values = ctrgDescArr
                        .OrderBy(ctg => ctg.Name)
                        .Select(c => new IdAndName(c.ID, c.Name)).ToArray();

                    break;
                case WizardFilterType.BySupplier:
                    filterType = "Supplier";
                    var suppDescArr = await _supplierQueries.GetActiveSuppliersAsync();
                    values = suppDescArr                        
                        .Select(s => new IdAndName(s.ID, s.SupplierName)).ToArray();
                    break;
                case WizardFilterType.ByOrderType:
                    // Order type has no checkboxes, so the item list is cleared and the method
                    // returns without setting checkboxes.
                    _view.SetClearItemsList();
                    return;
                case WizardFilterType.ByItemFilter:
                    // An item filter is entered as text, so the checkboxes are left as they are.
                    return;
                default:
                    //Do Nothing
                    break;
            }

            List<IdAndName> idNames = new List<IdAndName>();
            idNames.AddRange(values);

            if(values != null) { //Add Not Assigned message
                idNames.Add(new IdAndName(id: 0,name: $"{filterType} Not Assigned"));
            }
            _view.SetFilterCheckboxes(idNames.ToArray());
                      
        }

        #endregion Methods
    }
}
