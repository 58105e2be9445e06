/*
 * Backs the purchase-order side of a worksheet detail screen: it imports item rows, queues content
 * and charge lines for deletion, loads charges into the view, reprices rows for the chosen
 * supplier, and computes subtotal and tax for the PO header. The header model is loaded lazily and
 * cached in _poHeaderModel. LoadWorksheetHeaderPORecordAsync fills it, loads contents and charges
 * if needed, and then calls RecalculatePOTaxAsync, which reads both the contents table and the
 * charges data set and writes TaxRate and Charges back to the header. New charge rows get negated
 * IDs and ItemIDs, and the duplicate check compares absolute values. The validation methods ask
 * whether the first worksheet store carries the items and the supplier, and they build a message
 * listing whatever is missing.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using MELDADEX.APP.Resources;
using MELDADEX.Central.Manager.Interfaces.Data;
using MELDADEX.Central.Manager.Interfaces.Extensions;
using MELDADEX.Central.Manager.Services.Extensions;
using MELDADEX.Central.Manager.UiControllers.Helper;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Models;
using MELDADEX.Central.Models.Enums;
using MELDADEX.Central.Models.ImportExport;
using MELDADEX.Central.Models.Item;

namespace MELDADEX.Central.Manager.UiControllers
{
    public partial class WorksheetDetailController
    {
        /// <summary>
        /// Adds content for the lookup code through the command, using 0 as the second argument. It
        /// returns 1 only when the command reports at least one item and at least one supplier
        /// added, and 0 otherwise.
        /// </summary>
        public async Task<int> ImportContent(Entry entry, string ilc, int quantityOrderded = 1)
        {
            var rowsAdded = await _commands.AddWorksheetContentByItemLookupCodeAsync(CurrentWorksheet, 0, ilc,
                    quantityOrderded);
            if (rowsAdded.ItemsAdded > 0 && rowsAdded.SuppliersAdded > 0)
            {
                return 1;
            }
            return 0;
        }

        /// <summary>
        /// Queues the ID of each remaining row of the first contents table for deletion, then
        /// empties the table. Rows.Clear removes rows outright rather than marking them Deleted, so
        /// the queued IDs are the only trace of the rows that were stored.
        /// </summary>
        public void ClearDataGrid()
        {
            var data = _view.Contents;
            foreach (DataRow rw in data.Tables[0].Rows)
            {
                // Reading a column of a Deleted row throws, so those rows are skipped before
                // rw["ID"] is read.
                if (rw.RowState == DataRowState.Deleted)
                {
                    continue;
                }
                var id = Convert.ToInt32(rw["ID"]);
                // Rows whose ID is 0 or -1 are dropped from the grid but are not queued.
                if (id == 0 || id == -1)
                {
                    continue;
                }
                QueueContentForDelete(id);
            }
            data.Tables[0].Rows.Clear();
        }

        /// <summary>
        /// Passes a null transaction context to the overload below.
        /// </summary>
        public Task LoadChargesAsync()
        {
            return LoadChargesAsync(null);
        }

        /// <summary>
        /// Runs at most once while ChargesLoaded stays true. The tax lists are fetched only while
        /// _itemTaxes is still null. Each charge is projected into a flat row with Extended =
        /// Quantity * Price, so Quantity 3 at Price 2.50 gives 7.50. The rows are then turned into
        /// the data set that RecalculatePOTaxAsync and AddNewChargeEntryAsync read.
        /// </summary>
        public async Task LoadChargesAsync(IMeldadexTransactionContext context)
        {
            if (ChargesLoaded)
            {
                return;
            }

            if (_itemTaxes == null)
            {
                _itemTaxes = (await _storeQueries.GetAllItemTaxesAsync()).ToArray();
                _taxes = await _poPlannerQueries.GetTaxesAsync();
            }

            var view = _view.As<IWorksheetPODetailViewModel>();

            var charges = await _queries.GetWorksheetPurchaseOrderChargesByWorksheetIdAsync(context, _worksheet.ID);
            view.Charges = charges
                .Select(i =>
                new
                {
                    i.ID,
                    i.WorksheetID,
                    i.ItemID,
                    i.ItemLookupCode,
                    i.ItemDescription,
                    i.Quantity,
                    i.Price,
                    Extended = (decimal)i.Quantity * i.Price,
                    i.TaxPercent,
                    i.TaxRate
                }).ToDataSet();

            // The flag is set only after the view holds the charges, so if the query throws, the
            // next call tries again.
            ChargesLoaded = true;
        }

        /// <summary>
        /// Marks each supplier row with a short flag: 1 when the first worksheet store has that
        /// supplier, and 0 by default. The data set passed in is changed in place and the same
        /// instance is returned. A null input gives null.
        /// </summary>
        public async Task<DataSet> SuppliersAvailableForSelectedStore(DataSet dataSource)
        {
            if (dataSource == null)
            {
                return null;
            }

            // Field<int> throws on DBNull, so every row must carry a SupplierID.
            var suppIdsColl = (from DataRow dr in dataSource.Tables[0].AsEnumerable()
                let supplierId = dr.Field<int>("SupplierID")
                select supplierId).ToArray();

            // The column is added before the empty check, so even an empty source comes back with
            // the availability column.
            if (!dataSource.Tables[0].Columns.Contains(_colKeyStoreAvailability))
            {
                DataColumn column = new DataColumn(_colKeyStoreAvailability, typeof(short));
                column.DefaultValue = 0;
                dataSource.Tables[0].Columns.Add(column);
            }

            if (suppIdsColl.Length == 0)
            {
                return dataSource;
            }

            var availableSuppliers = await GetAvailabilityOfSupplier(suppIdsColl);

            // Any scans the returned IDs once per row; the matching rows get 1 and all others keep
            // the column default of 0.
            foreach (DataRow dr in dataSource.Tables[0].AsEnumerable().Where(dr =>
                availableSuppliers.Any(i => i == dr.Field<int>("SupplierID"))))
            {
                dr[_colKeyStoreAvailability] = 1;
            }
            return dataSource;
        }

        /// <summary>
        /// Only the first entry of _stores is asked about. With an empty _stores, FirstOrDefault
        /// gives the default StoreID and that value is sent to the query.
        /// </summary>
        private async Task<IEnumerable<int>> GetAvailabilityOfSupplier(int[] supplierIds)
        {
            var storeId = _stores.Select(s => s.StoreID).FirstOrDefault();
            return await _supplierQueries.GetSupplierStoreAvailability(supplierIds, storeId);
        }

        /// <summary>
        /// Mirrors GetAvailabilityOfSupplier for item IDs against the same first store.
        /// </summary>
        private async Task<IEnumerable<int>> GetAvailabilityOfItem(int[] itemIds)
        {
            var storeId = _stores.Select(s => s.StoreID).FirstOrDefault();
            return await _itemQueries.GetItemStoreAvailability(itemIds, storeId);
        }

        /// <summary>
        /// Only records the ID in _deletedContents; nothing is removed from the data set or the
        /// database here.
        /// </summary>
        public void QueueContentForDelete(int contentId)
        {
            _deletedContents.Add(contentId);
        }

        /// <summary>
        /// Records a charge line ID in _deletedCharges in the same way; the grid row itself is left
        /// as it is.
        /// </summary>
        public void QueueChargeForDelete(int chargeLineID)
        {
            _deletedCharges.Add(chargeLineID);
        }

        /// <summary>
        /// Fetches the item tax list fresh instead of using the _itemTaxes cache. It then hands the
        /// list and the data set to the view's sales-tax interface to apply.
        /// </summary>
        private async Task UpdateStoreTaxAsync(DataSet ds)
        {
            var taxNameIdList = (await _storeQueries.GetAllItemTaxesAsync()).ToArray();
            _view.As<IWorksheetItemsSalesTax>().SetStoreTax(ds, taxNameIdList);
        }

        /// <summary>
        /// Loads the header on first access by blocking on LoadWorksheetHeaderPORecordAsync(null).
        /// With a null view, that call only fetches the model and may switch CurrentCurrency.
        /// Task.Run moves the async work to the thread pool, so its continuations do not have to
        /// resume on the caller's blocked thread. The result is null if the query returned null.
        /// </summary>
        public WorksheetHeaderPurchaseOrderModel POHeaderModel
        {
            get
            {
                if (_poHeaderModel == null)
                {
                    var task = Task.Run(async () =>
                    {
                        await LoadWorksheetHeaderPORecordAsync(null);
                    });

                    task.GetAwaiter().GetResult();
                }
                return _poHeaderModel;
            }


        }




        /// <summary>
        /// Does nothing without a CurrentSupplier. Otherwise it copies the supplier and the
        /// exchange rate into the header, fetches supplier costs for the item IDs in the grid,
        /// reprices every matching row in CurrentCurrency, recomputes Extended, and pushes the new
        /// subtotal to the header view.
        /// </summary>
        public async Task RefreshSupplierAsync(IWorksheetHeaderPurchaseOrderViewModel poHeaderView)
        {
            if (CurrentSupplier == null)
            {
                return;
            }

            POHeaderModel.SupplierID = CurrentSupplier.ID;

            if (CurrentCurrency.ExchangeRate.HasValue)
            {
                POHeaderModel.ExchangeRate = CurrentCurrency.ExchangeRate.Value;
            }

            // The default view state hides Deleted rows, so this builds a single ItemID column
            // from current rows only; duplicates are kept because distinct is false.
            var dataTable = _view.Contents.Tables[0].AsDataView().ToTable("TEMP", false, "ItemID");
            var suppCosts = await _poPlannerQueries.GetSupplierCosts(CurrentSupplier.ID, dataTable);

            var wsCurrency = new CurrencyModel { ExchangeRate = 1d };
            if (CurrentSupplier.CurrencyID > 0)
            {
                wsCurrency = await _currencyQueries.GetCurrencyByIdAsync(CurrentSupplier.CurrencyID);
            }

            // Each cost can match several grid rows with the same ItemID, and each of those rows
            // is repriced.
            foreach (var cost in suppCosts)
            {
                foreach (
                    DataRow rw in _view.Contents.Tables[0].Select("ItemID=" + cost.ItemId))
                {
                    // A supplier cost of 0 falls back to the item's own cost; either value is
                    // converted from foreign to local currency.
                    if (cost.Cost == 0)
                    {
                        rw["Price"] = GlobalUtils.ExchangeCostFCtoLC(CurrentCurrency, cost.ItemCost);
                    }
                    else
                    {
                        rw["Price"] = GlobalUtils.ExchangeCostFCtoLC(CurrentCurrency, cost.Cost);
                    }
                    // Extended is recomputed from the new price, so Price 4 and Quantity 5 give
                    // 20. This keeps the subtotal and tax in step with the grid.
                    rw["Extended"] = Convert.ToDecimal(rw["Price"]) *
                                     Convert.ToDecimal(rw["Quantity"]);
                }
            }

            // Sum over an empty table yields DBNull, which Convert.ToDecimal would reject, so the
            // subtotal is only set when rows exist, and is 0 when all of them are deleted.
            if (_view.Contents.Tables[0].Rows.Count > 0)
            {
                var sum = _view.Contents.Tables[0].Compute("Sum(Extended)", "");
                poHeaderView.SubTotal = sum is DBNull ? 0M : Convert.ToDecimal(sum);
            }
        }

        /// <summary>
        /// The order matters: load the header and align the currency, then stop if there is no
        /// view. Otherwise copy the fields, make sure contents exist for the subtotal, make sure
        /// charges exist, and finally recalculate tax. The tax step overwrites the header's Charges
        /// and TaxRate, so the view is updated again afterwards.
        /// </summary>
        public async Task LoadWorksheetHeaderPORecordAsync(IWorksheetHeaderPurchaseOrderViewModel view)
        {
            // The header is fetched by _context.ID only once; later calls reuse the cached model.
            if (_poHeaderModel == null)
            {
                _poHeaderModel = await _poPlannerQueries.GetWorksheetHeaderPurchaseOrderAsync(_context.ID);
            }

            // A header CurrencyID of 0 keeps the current currency; any other differing ID replaces
            // CurrentCurrency.
            if (_poHeaderModel.CurrencyID != 0
                && CurrentCurrency.ID != _poHeaderModel.CurrencyID)
            {
                CurrentCurrency = await _currencyQueries.GetCurrencyByIdAsync(_poHeaderModel.CurrencyID);
            }

            // A null view is the path POHeaderModel uses: only the model and the currency are
            // refreshed.
            if (view == null)
            {
                return;
            }

            view.ConfirmingTo = _poHeaderModel.ConfirmingTo;
            view.DateCreated = _poHeaderModel.DateCreated;
            view.ExchangeRate = _poHeaderModel.ExchangeRate;
            view.FOBPoint = _poHeaderModel.FOBPoint;
            view.Freight = _poHeaderModel.Freight;
            view.PONumber = _poHeaderModel.PONumber;
            view.Remarks = _poHeaderModel.Remarks;
            view.RequiredDate = _poHeaderModel.RequiredDate;
            view.Requisitioner = _poHeaderModel.Requisitioner;
            view.Charges = _poHeaderModel.Charges;
            view.ShipTo = _poHeaderModel.ShipTo;
            view.ShipVia = _poHeaderModel.ShipVia;
            view.TaxRate = _poHeaderModel.TaxRate;
            view.Terms = _poHeaderModel.Terms;
            view.To = _poHeaderModel.To;
            view.WorksheetID = _poHeaderModel.WorksheetID;
            view.Title = _view.Title;
            view.MasterPOId = Convert.ToInt32(_poHeaderModel.MasterPO);
            view.Currency = CurrentCurrency.Description;

            // Contents must be loaded before the subtotal and the tax, because
            // RecalculatePOTaxAsync returns null while ContentsLoaded is false.
            if (!ContentsLoaded)
                await LoadContentsAsync();

            // The subtotal is shown only for PO planner and transfer order styles, and only when
            // the grid has rows.
            if (((WorksheetStyle)CurrentWorksheet.Style).IsKindOf(WorksheetStyle.PurchaseOrderPurchaseOrderPlanner,
                    WorksheetStyle.InventoryTransferTransferOrder) && _view.Contents != null &&
                _view.Contents.Tables[0].Rows.Count > 0)
            {
                var subTotal = _view.Contents.Tables[0].Compute("Sum([Extended])", string.Empty);
                if (subTotal is DBNull)
                {
                    view.SubTotal = 0M;
                }
                else
                {
                    // The sum is converted with the worksheet's culture rather than the thread
                    // culture.
                    view.SubTotal = Convert.ToDecimal(subTotal, CurrentWorksheetCultureInfo);
                }
            }

            if (!ChargesLoaded)
                await LoadChargesAsync();

            // A null result means contents were not loaded, so the view keeps the values copied
            // above.
            var prevTax = await RecalculatePOTaxAsync();

            if (prevTax != null)
            {
                // RecalculatePOTaxAsync has just rewritten these header fields, so they are copied
                // to the view again along with the tax amount.
                view.Charges = _poHeaderModel.Charges;
                view.TaxRate = _poHeaderModel.TaxRate;
                view.SalesTax = prevTax.Value;
            }
        }

        /// <summary>
        /// When no tax ID is passed, the item's TaxID for the first worksheet store is looked up by
        /// lookup code. A tax ID must be supplied or found, because taxId.Value throws
        /// InvalidOperationException when it is still null.
        /// </summary>
        public async Task<double> CalculateProfitMarginAsync(int? taxId, decimal price, decimal cost,
            string itemLookupCode)
        {
            if (!taxId.HasValue)
            {
                var itemDynamicModel = await _itemQueries.GetItemDynamicByItemLookupCodeAndStoreIdAsync(itemLookupCode,
                    _stores[0].StoreID);
                if (itemDynamicModel != null)
                {
                    taxId = itemDynamicModel.TaxID;
                }
            }

            return _itemTaxProfitMarginCalc.GetProfitMarginAsync(taxId.Value, price, cost);
        }

        /// <summary>
        /// Copies only the editable header fields from the view into the cached model; PONumber,
        /// ExchangeRate, TaxRate and Charges are not taken from the view. _poHeaderModel must
        /// already be loaded, and nothing is persisted here.
        /// </summary>
        public async Task SavePurchaseHeaderDetailsAsync(IWorksheetHeaderPurchaseOrderViewModel view)
        {
            _poHeaderModel.ConfirmingTo = view.ConfirmingTo;
            _poHeaderModel.Requisitioner = view.Requisitioner;
            _poHeaderModel.To = view.To;
            _poHeaderModel.ShipTo = view.ShipTo;
            _poHeaderModel.Freight = view.Freight;
            _poHeaderModel.ShipVia = view.ShipVia;
            _poHeaderModel.FOBPoint = view.FOBPoint;
            _poHeaderModel.Terms = view.Terms;
            _poHeaderModel.RequiredDate = view.RequiredDate;
            _poHeaderModel.Remarks = view.Remarks;
        }

        /// <summary>
        /// Builds a small model from the current worksheet's ID and status with a fixed style
        /// value.
        /// </summary>
        public WorksheetUpdateItemPricesModel GetItemPricesModel()
        {
            return
                new WorksheetUpdateItemPricesModel
                {
                    ID = CurrentWorksheet.ID,
                    Status = CurrentWorksheet.Status,
                    Style = Convert.ToInt16(WorksheetStyle.WorksheetAdjustItemPricesnotCost)
                };
        }


        /// <summary>
        /// Same pattern as GetItemPricesModel, with the item sales tax style.
        /// </summary>
        public Worksheet_ItemTaxModel GetSalesTaxModel()
        {
            return
                new Worksheet_ItemTaxModel
                {
                    ID = CurrentWorksheet.ID,
                    Status = CurrentWorksheet.Status,
                    Style = Convert.ToInt16(WorksheetStyle.WorksheetItemSalesTax)
                };
        }
        /// <summary>
        /// Items and Quantity are -1 when the grid has no rows other than Deleted ones. Otherwise
        /// they come from Count(ItemID) and Sum(Quantity): rows with quantities 2 and 3 give Items
        /// 2 and Quantity 5.
        /// </summary>
        public WorksheetPOModel GetPOModel()
        {
            var dataExists = _view.Contents != null && _view.Contents.Tables[0].AsEnumerable().Where(dr => dr.RowState != DataRowState.Deleted).Count() > 0 ? true : false;
            return
                new WorksheetPOModel
                {
                    EffectiveDate = _view.EffectiveDate,
                    ID = CurrentWorksheet.ID,
                    Items = dataExists == false ? -1 : Convert.ToInt32(_view.Contents.Tables[0].Compute("Count(ItemID)", string.Empty)),
                    Quantity = dataExists == false ? -1 : Convert.ToInt32(_view.Contents.Tables[0].Compute("Sum(Quantity)", string.Empty)),
                    Notes = _view.Notes,
                    Style = Convert.ToInt16(WorksheetStyle.PurchaseOrderPurchaseOrderPlanner),
                    Title = _view.Title,
                    Status = CurrentWorksheet.Status
                };
        }

        public WorksheetStoreModel[] wkshStores
        {
            get { return _stores; }
        }

        public DataSet WorksheetContents
        {
            get { return _view.Contents; }
        }

        /// <summary>
        /// Returns null when the view does not provide the PO detail interface.
        /// </summary>
        public DataSet Charges
        {
            get
            {
                var view = _view.As<IWorksheetPODetailViewModel>();
                return view?.Charges;
            }
        }

        /// <summary>
        /// Set by GetInconsistanciesOfWorksheetContents to the number of grid rows whose item the
        /// first store lacks.
        /// </summary>
        public int TotalContentNotFound { get; set; }

        public string WorksheetContentsSort
        {
            get { return _view.ContentsSort; }
        }

        /// <summary>
        /// The destination is the first store with Originator 0, and the source is the first with
        /// any other value. Both must exist and be keys of _storeNamesById, otherwise a null
        /// reference or a missing key throws. The counts follow the same -1 rule as GetPOModel.
        /// </summary>
        public WorksheetInvTransferModel GetInvTransferModel()
        {
            var dataExists = _view.Contents != null && _view.Contents.Tables[0].AsEnumerable().Where(dr => dr.RowState != DataRowState.Deleted).Count() > 0 ? true : false;
            return
                    new WorksheetInvTransferModel
                    {
                        DestinationStore = _storeNamesById[_stores.FirstOrDefault(s => s.Originator == 0).StoreID],
                        SourceStore = _storeNamesById[_stores.FirstOrDefault(s => s.Originator != 0).StoreID],
                        EffectiveDate = _view.EffectiveDate,
                        ID = CurrentWorksheet.ID,
                        Items = dataExists == false ? -1 : Convert.ToInt32(_view.Contents.Tables[0].Compute("Count(ItemID)", string.Empty)),
                        Quantity = dataExists == false ? -1 : Convert.ToInt32(_view.Contents.Tables[0].Compute("Sum(Quantity)", string.Empty)),
                        Notes = _view.Notes,
                        Style = Convert.ToInt16(WorksheetStyle.InventoryTransferTransferOrder),
                        Title = _view.Title,
                        Status = CurrentWorksheet.Status
                    };
        }

        /// <summary>
        /// The supplier must not be null; its CurrencyID is passed straight to the currency query.
        /// </summary>
        public async Task<CurrencyModel> GetSupplierCurrencyAsync(SupplierModel supplier)
        {
            return await _currencyQueries.GetCurrencyByIdAsync(supplier.CurrencyID);
        }

        /// <summary>
        /// Builds the warning text shown before approval. Planner worksheets check items only.
        /// Master planners also check that the first store carries the header's supplier. Other
        /// data source kinds add nothing. An empty string means nothing is missing. Otherwise the
        /// result is the missing-dependencies heading, then the supplier section and the item
        /// section, then a confirmation prompt.
        /// </summary>
        public async Task<string> ValidatePOPlannerAndTransferOrderDependancies()
        {
            var dsKind = (_context as PopUpDetailContext).DataSource;
            StringBuilder sb = new StringBuilder();
            var inconsistantItems = string.Empty;
            switch (dsKind)
            {
                case DataSourceKind.WorksheetPOPlanner:
                    inconsistantItems = await GetInconsistanciesOfWorksheetContents(dsKind);
                    break;
                case DataSourceKind.WorksheetPOPlannerMaster:
                    inconsistantItems = await GetInconsistanciesOfWorksheetContents(dsKind);
                    // Reading POHeaderModel may trigger its blocking load if the header is not
                    // cached yet.
                    if (POHeaderModel != null && POHeaderModel.SupplierID > 0)
                    {
                        var exists = await _miscQueries.CheckStoreAvailabilityOfEntityByEntityId(_stores[0].StoreID,
                                POHeaderModel.SupplierID,
                                "Supplier");
                        if (!exists)
                        {
                            var supplierTo = POHeaderModel.To;
                            // Only the first line of the To address is shown: "Name\r\nStreet 1"
                            // becomes "Name", and text without CRLF is used whole.
                            var lineEnd = supplierTo.IndexOf("\r\n");
                            sb.AppendLine(CentralResource.LBL_SUPPLIERS + Environment.NewLine +
                                          (lineEnd >= 0 ? supplierTo.Substring(0, lineEnd) : supplierTo));
                        }
                    }
                    break;
            }

            if (!string.IsNullOrEmpty(inconsistantItems))
            {
                sb.AppendLine(CentralResource.LBL_ITEMS);
                sb.AppendLine(inconsistantItems);
            }

            if (string.IsNullOrEmpty(sb.ToString()))
            {
                return string.Empty;
            }

            // The heading is inserted at the front so it precedes whichever sections were appended
            // above.
            sb.Insert(0, CentralResource.LBL_DEPENDANCIES_MISSING);
            sb.AppendLine();
            sb.Append(CentralResource.MSG_CONFIRM_SEND_DEPENDANCIES_TO_STORE);
            return sb.ToString();

        }

        /// <summary>
        /// Returns a comma-separated list of lookup codes for non-deleted grid rows whose positive
        /// ItemID the first store lacks, for example "A1,B2". It returns an empty string for a null
        /// or empty grid. TotalContentNotFound is updated only when at least one positive ItemID
        /// exists.
        /// </summary>
        private async Task<string> GetInconsistanciesOfWorksheetContents(DataSourceKind dsk)
        {
            string inconsistantItems = string.Empty;
            if (WorksheetContents == null || WorksheetContents.Tables[0].Rows.Count == 0)
            {
                return inconsistantItems;
            }

            // Deleted rows are excluded because reading their ItemID throws; IDs of 0 or less are
            // not sent to the availability query.
            var arrItemIds = (from dr in WorksheetContents.Tables[0].AsEnumerable()
                              where
                                  dr.RowState != DataRowState.Deleted &&
                                  Convert.ToInt32(dr["ItemID"]) > 0
                              select Convert.ToInt32(dr["ItemID"])).ToArray();

            if (arrItemIds.Length > 0)
            {
                var availableIds = await GetAvailabilityOfItem(arrItemIds);
                // Reuses the result if it is already a list, so the Any check below does not
                // re-enumerate a lazy sequence for every row.
                var items = availableIds as IList<int> ?? availableIds.ToList();
                var q = from dr in WorksheetContents.Tables[0].AsEnumerable()
                        where
                            dr.RowState != DataRowState.Deleted && (Convert.ToInt32(dr["ItemID"]) > 0)
                            && (items.Any(i => i == Convert.ToInt32(dr["ItemID"])) == false)
                        select dr;

                var dataRows = q.ToArray();
                TotalContentNotFound = dataRows.Length;
                foreach (var lookUp in from DataRow dr in dataRows
                                       select dr["ItemLookupCode"].ToString())
                {
                    if (inconsistantItems.Length == 0)
                    {
                        inconsistantItems += lookUp;
                        continue;
                    }
                    inconsistantItems += "," + lookUp;
                }
            }
            return inconsistantItems;

        }




        /// <summary>
        /// Planner and master planner worksheets get the dependency check. Transfer orders always
        /// get a fixed warning, and every other kind gets an empty string. The direct cast throws
        /// if _context is not a PopUpDetailContext.
        /// </summary>
        public async Task<string> ValidateWorksheetBeforeApprove()
        {
            var dsKind = ((PopUpDetailContext)_context).DataSource;
            switch (dsKind)
            {
                case DataSourceKind.WorksheetPOPlanner:
                case DataSourceKind.WorksheetPOPlannerMaster:
                    return await ValidatePOPlannerAndTransferOrderDependancies();

                case DataSourceKind.WorksheetTransferOrder:
                    return CentralResource.LBL_WS501_WARNING;

            }

            return string.Empty;
        }

        /// <summary>
        /// Sends the delete command that matches the data source kind, inside the caller's
        /// transaction context, and returns the number of rows it reports. Kinds with an empty case
        /// or no case return 0.
        /// </summary>
        private async Task<int> DeleteUnModifiedRecords(IMeldadexTransactionContext context)
        {
            var recsDeleted = 0;
            switch (((PopUpDetailContext)_context).DataSource)
            {
                //Update Item Prices And Cost
                case DataSourceKind.WorksheetUpdatePrices:
                case DataSourceKind.WorksheetUpdateCosts:
                    recsDeleted = await _commands.DeleteWorksheetContentsUnModified_UpdatePrices(context,_worksheet.ID);
                    break;

                case DataSourceKind.WorksheetQuickPriceUpdate:
                    recsDeleted =await _commands.DeleteWorksheet351UpdatePricesContentsUnModified(context, _worksheet.ID);
                    break;

                //Adjust Item Prices
                case DataSourceKind.WorksheetAdjustPrices:
                    recsDeleted =
                        await _commands.DeleteWorksheetContentsUnModified_ItemPrices(context,_worksheet.ID);
                    break;

                //Supplier
                case DataSourceKind.WorksheetSupplierUpdateOrdering:
                    recsDeleted =
                        await _commands.DeleteWorksheetContentsUnModified_ChangeOrderingInfo(context,_worksheet.ID);
                    break;

                //Supplier
                case DataSourceKind.WorksheetSupplierTaxUpdate:
                    recsDeleted =
                        await _commands.DeleteWorksheetContentsUnModified_ChangeTax(context, _worksheet.ID);
                    break;
                case DataSourceKind.WorksheetPOPlanner:
                    recsDeleted = await _commands.DeleteWorksheetContentsNotExistingAtSourceStore(context, _worksheet.ID);
                    break;

                case DataSourceKind.WorksheetTransferOrder:
                    break;

                case DataSourceKind.WorksheetPOPlannerManual:
                    break;

                case DataSourceKind.WorksheetPhysicalInvAnalysis:
                    break;
            }
            return recsDeleted;
        }

        /// <summary>
        /// Makes _stores match the selection. Stores that are no longer selected are removed, kept
        /// stores keep their status, and newly selected stores are appended as NotYetBuilt. For
        /// example, _stores {1,2} and selection {2,3} give {2, 3 new}. The Any check stops a
        /// repeated selection from being added twice.
        /// </summary>
        public async Task RefreshRecipientStoresListAsync(IdAndName[] selectedStores)
        {
            var wksStoreModel = new List<WorksheetStoreModel>(_stores);
            wksStoreModel.RemoveAll(ws => !selectedStores.Any(s => s.Id == ws.StoreID));

            foreach (var st in selectedStores)
            {
                if (
                    !wksStoreModel.Any(ws => ws.StoreID == st.Id)
                    )
                {
                    wksStoreModel.Add(new WorksheetStoreModel
                    {
                        StoreID = st.Id,
                        WorksheetID = _worksheet.ID,
                        Status = Convert.ToInt32(WorksheetStatus.NotYetBuilt)
                    });
                }

            }

            _stores = wksStoreModel.ToArray();
            _worksheetReceipientStoresHasChanged = true;
            // The awaited task is already complete, so the method finishes synchronously.
            await Task.FromResult(0);
        }

        /// <summary>
        /// The planner type is fetched once and cached in _isMasterPO; the result is true for "M"
        /// or "L".
        /// </summary>
        public async Task<bool> IsMasterPOPlannerAsync()
        {
            if (!_isMasterPO.HasValue)
            {
                var planerType = await _queries.GetPlannerTypeAsync(CurrentWorksheet.ID);

                _isMasterPO = planerType == "M" || planerType == "L";
            }
            return _isMasterPO.Value;
        }

        /// <summary>
        /// Tax is the sum over rows of Extended * TaxPercent / 100. Contents rows count only for
        /// the PO planner style, and charges count whenever they are loaded. For example, a 100
        /// item at 10% and a 50 charge at 0% give tax 10, a taxless total of 150, TaxRate 6.67 and
        /// Charges 50. The tax total is returned, or null when contents are not loaded.
        /// </summary>
        public async Task<decimal?> RecalculatePOTaxAsync()
        {
            decimal total = 0;
            decimal prcnt = 0;
            var cnt = 0;
            decimal averagePrcnt = 0;

            // TaxRate is reset before the ContentsLoaded check, so it is 0 even when null is
            // returned.
            _poHeaderModel.TaxRate = 0;
            decimal recordTotal = 0;
            decimal taxlessTotal = 0;
            decimal chargeTotal = 0;

            if (!ContentsLoaded)
            {
                return null;
            }

            if (((WorksheetStyle)CurrentWorksheet.Style).IsKindOf(WorksheetStyle.PurchaseOrderPurchaseOrderPlanner)
                && _view.Contents != null
                && _view.Contents.Tables[0].Rows.Count > 0)
            {
                foreach (
                    DataRow rw in _view.Contents.Tables[0].AsEnumerable().Where(rw => rw.RowState != DataRowState.Deleted))
                {
                    // DBNull in TaxPercent or Extended counts as 0 for contents rows.
                    prcnt = !(rw["TaxPercent"] is DBNull) ? Convert.ToDecimal(rw["TaxPercent"]) : 0;
                    recordTotal = !(rw["Extended"] is DBNull)
                            ? Convert.ToDecimal(rw["Extended"])
                            : 0;

                    taxlessTotal += recordTotal;
                    if (prcnt != 0)
                    {
                        total += (recordTotal)*prcnt/100;
                        averagePrcnt += prcnt;
                    }

                    cnt++;
                }
            }


            var charges = _view.As<IWorksheetPODetailViewModel>().Charges;
            if (charges != null)
            {
                foreach (DataRow rw in charges.Tables[0].AsEnumerable().Where(rw => rw.RowState != DataRowState.Deleted))
                {
                    // Charge rows are converted directly, so their TaxPercent and Extended must
                    // not be DBNull.
                    prcnt = Convert.ToDecimal(rw["TaxPercent"]);
                    recordTotal = Convert.ToDecimal(rw["Extended"]);
                    taxlessTotal += recordTotal;
                    chargeTotal += recordTotal;

                    if (prcnt != 0)
                    {
                        total += (recordTotal)*prcnt/100;
                        averagePrcnt += prcnt;
                    }
                    cnt++;
                }

                // Charges on the header is replaced only when a charges set exists; otherwise the
                // earlier value stays.
                _poHeaderModel.Charges = chargeTotal;
            }

            // The guard avoids dividing by zero; with no rows or a non-positive taxless total,
            // TaxRate stays 0.
            if (cnt > 0 && taxlessTotal > 0)
            {
                _poHeaderModel.TaxRate = ((float)(total / Convert.ToDecimal(taxlessTotal, CurrentWorksheetCultureInfo) * 100));
            }
            return total;

        }

        /// <summary>
        /// Returns an empty string when the row is added or when the view lacks the PO detail
        /// interface, and a resource message for an invalid or duplicate charge. ItemID is stored
        /// negated, so the duplicate test compares absolute values: charge 7 matches an existing
        /// ItemID of -7.
        /// </summary>
        public async Task<string> AddNewChargeEntryAsync(ChargesModel charge)
        {
            var view = _view.As<IWorksheetPODetailViewModel>();
            if (view == null)
            {
                return string.Empty;
            }

            var ds = view.Charges;
            if (ds != null)
            {
                if (charge.ID == 0)
                {
                    return CentralResource.MSG_INVALID_CHARGE_ITEM;
                }
                if (ds.Tables[0].AsEnumerable().Any(rw => rw.RowState != DataRowState.Deleted
                                                          && Math.Abs(rw.Field<int>("ItemID")) == charge.ID))
                {
                    return CentralResource.MSG_CHARGE_ENTRY_ALREADY_EXIST;
                }
            }
            var rwNew = ds.Tables[0].NewRow();
            // The line ID is the negated row count plus one, so 3 rows give -4. Rows.Count
            // includes rows marked Deleted.
            rwNew["ID"] = (ds.Tables[0].Rows.Count + 1)*-1;
            rwNew["ItemID"] = charge.ID*-1;
            rwNew["ItemLookupCode"] = charge.Code;
            rwNew["ItemDescription"] = charge.Description;
            rwNew["Quantity"] = 1;
            rwNew["Price"] = 0;
            rwNew["Extended"] = 0;
            // The TaxRate column holds the tax group ID, while TaxPercent holds the percentage
            // looked up from SalesTaxes, or 0 when the group is unknown or absent.
            rwNew["TaxRate"] = charge.TaxGroupID;
            rwNew["WorksheetID"] = _worksheet.ID;

            if (charge.TaxGroupID > 0)
            {
                SalesTaxModel tax = SalesTaxes.FirstOrDefault(x => x.ID == charge.TaxGroupID);
                rwNew["TaxPercent"] = tax != null
                            ? tax.Percentage
                            : 0;
            }
            else
            {
                rwNew["TaxPercent"] = 0;
            }
            ds.Tables[0].Rows.Add(rwNew);
            return string.Empty;
        }
    }
}
