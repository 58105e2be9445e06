/*
 * Drives a dialog that edits an item's supplier list and its supplier cost rows. InitializeAsync
 * must run first: it loads both lists, the purchase units of measure and the item's POA data, and
 * pushes the lists to the view. Edits change only the in-memory collections: deletes set IsDeleted
 * instead of removing rows, and currency helpers convert between foreign and local cost.
 * TrySaveOrGetErrorMessageAsync then validates the cost rows and writes every row through the
 * items manager, choosing delete, insert or update per row.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using MELDADEX.APP.Resources;
using MELDADEX.Central.Manager.Interfaces;
using MELDADEX.Central.Manager.Interfaces.Data;
using MELDADEX.Central.Manager.Services.Helpers;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Models;
using MELDADEX.Central.Models.Item;
using MELDADEX.Central.Models.Interface;

namespace MELDADEX.Central.Manager.UiControllers
{
    public sealed class SupplierItemEditDetailController : BaseDetailController<DetailContext>
    {
        private readonly IItemQueries _itemQueries;
        private readonly ICurrencyQueries _currencyQueries;
        private readonly IMiscellaneousQueries _miscQueries;
        private readonly ISyncGuidGenerator _syncGuidGenerator;
        private readonly IItemsManager _itemsManager;

        /// <summary>
        /// The item whose suppliers are edited. It must be non-null before InitializeAsync reads
        /// its ID, either taken from the context or set on this property beforehand.
        /// </summary>
        public ItemModel _CurrentItem { get; set; }

        private ISupplierItemEditDetailViewModel _view;
        private SupplierDiscountDetailContext _context;
        /// <summary>
        /// Holds every supplier row, including rows flagged IsDeleted, so the save can send deletes
        /// for them.
        /// </summary>
        private ObservableCollection<SupplierListViewModel> lstSuppliers = new ObservableCollection<SupplierListViewModel>();
        private ObservableCollection<SupplierCostViewModel> lstSupplierCost = new ObservableCollection<SupplierCostViewModel>();
        /// <summary>
        /// Supplies the base unit of measure and up to three purchase units for selectedUOM. It is
        /// never null after InitializeAsync.
        /// </summary>
        private POA_ItemModel _currentPOAItem;
        /// <summary>
        /// The full purchase UOM lookup that GetSingleUOM searches. It is loaded by
        /// InitializeAsync.
        /// </summary>
        private IEnumerable<IdCodeName> lstUOM;

        public SupplierItemEditDetailController(IItemQueries itemQueries, ICurrencyQueries currencyQueries, IMiscellaneousQueries miscQueries, ISyncGuidGenerator syncGuidGenerator, IItemsManager itemsManager)
        {
            _itemQueries = itemQueries;
            _currencyQueries = currencyQueries;
            _miscQueries = miscQueries;
            _syncGuidGenerator = syncGuidGenerator;
            _itemsManager = itemsManager;
        }

        public IEnumerable<SupplierListViewModel> selectedSupplierList
        {
            // Returns the live collection, so callers see later adds and delete flags.
            get { return lstSuppliers; }
        }

        public List<SupplierCostViewModel> selectedSupplierCostList
        {
            // Returns a snapshot copy, so adding to or removing from the result leaves the
            // controller's list unchanged.
            get { return lstSupplierCost.ToList(); }
        }

        /// <summary>
        /// Rebuilds both collections from storage, so calling it again discards unsaved edits. When
        /// the item ID is 0, nothing is queried and the lists start empty.
        /// </summary>
        public async Task InitializeAsync(ISupplierItemEditDetailViewModel view, SupplierDiscountDetailContext context)
        {
            _view = view;
            _context = context;
            SetContext(context);

            if (_context._ItemModel != null)
            {
                _CurrentItem = _context._ItemModel;
            }

            lstUOM = await _miscQueries.GetIDCodeNameForPurchaseUOMAsync();
            lstSuppliers = new ObservableCollection<SupplierListViewModel>();

            IEnumerable<SupplierListViewModel> lstItemSuppliers = null;

            if (_CurrentItem.ID != 0)
            {
                lstItemSuppliers = await _itemQueries.GetSupplierList(_CurrentItem.ID);
            }

            if (lstItemSuppliers != null)
            {
                lstSuppliers = new ObservableCollection<SupplierListViewModel>(lstItemSuppliers);
            }

            // For a new entry, the context's supplier is appended as an unsaved row after the
            // stored rows are loaded. This must happen before LoadSuppliers so the view receives
            // it.
            if (_context.IsNew)
            {
                AddSupplier(_context._suppModel);
            }

            _view.LoadSuppliers(lstSuppliers);
            lstSupplierCost = new ObservableCollection<SupplierCostViewModel>();

            IEnumerable<SupplierCostViewModel> lstSuppCost = null;
            if (_CurrentItem.ID != 0)
            {
                lstSuppCost = await _itemQueries.GetSupplierCostList(_CurrentItem.ID);
            }

            if (lstSuppCost != null)
            {
                lstSupplierCost = new ObservableCollection<SupplierCostViewModel>(lstSuppCost);
            }

            _view.LoadSupplierCostList(lstSupplierCost);

            // When no POA record exists, an empty one with a fresh sync guid stands in, so
            // selectedUOM finds all unit IDs at 0 and returns an empty list.
            _currentPOAItem = await _itemsManager.GetPOAItemDataAsync(_CurrentItem.ID);
            if (_currentPOAItem == null)
            {
                _currentPOAItem = new POA_ItemModel { SyncGuid = _syncGuidGenerator.GenerateSyncGuid(0) };
            }
        }

        /// <summary>
        /// Reruns the full initialization with the same view and context. In-memory edits are
        /// replaced, and a new entry's supplier is offered to AddSupplier again.
        /// </summary>
        public async Task RefreshDataAsync()
        {
            await InitializeAsync(_view, _context);
        }

        /// <summary>
        /// Converts the foreign cost to local cost by dividing by the currency rate: cost 100 at
        /// rate 4 gives local cost 25. Currency ID 0 copies the value unchanged. The method is
        /// async void, so when a rate must be fetched the row changes after the call has already
        /// returned.
        /// </summary>
        public async void SetSupplierLocalCost(SupplierListViewModel slrec)
        {
            if (slrec.CurrencyID == 0)
            {
                slrec.LocalCost = slrec.Cost;
            }
            else
            {
                await LoadSupplierExchangeRate(slrec);
                slrec.LocalCost = slrec.Cost / (decimal) slrec.ExchangeRate.Value;
            }
        }

        private async Task LoadSupplierExchangeRate(SupplierListViewModel slrec)
        {
            // The rate is fetched only once per row and then kept on it. A zero or missing rate
            // becomes 1, so the division in the callers never divides by zero.
            if (slrec.ExchangeRate == null)
            {
                var currency = await _currencyQueries.GetCurrencyByIdAsync(slrec.CurrencyID);
                if (currency != null)
                {
                    slrec.ExchangeRate = currency.ExchangeRate;
                }
            }

            if (slrec.ExchangeRate == null || slrec.ExchangeRate == 0)
                slrec.ExchangeRate = 1;
        }

        /// <summary>
        /// The inverse of SetSupplierLocalCost: local cost 25 at rate 4 gives cost 100. Because the
        /// rate falls back to 1, a currency without a rate leaves the value the same in both
        /// directions.
        /// </summary>
        public async void SetCostFromSupplierLocalCost(SupplierListViewModel slrec)
        {
            if (slrec.CurrencyID == 0)
            {
                slrec.Cost = slrec.LocalCost;
            }
            else
            {
                await LoadSupplierExchangeRate(slrec);
                slrec.Cost = slrec.LocalCost * (decimal)slrec.ExchangeRate.Value;
            }
        }

        public async Task<IEnumerable<CurrencyModel>> GetIdAndNameOfCurrency()
        {
            var currencies = await _currencyQueries.GetCurrenciesAsync();

            return currencies;
        }

        /// <summary>
        /// Same conversion as SetSupplierLocalCost, applied to a cost row's UnitCost. Unit cost 50
        /// at rate 2 gives local cost 25.
        /// </summary>
        public async void SetSupplierCostLocalCost(SupplierCostViewModel slrec)
        {
            if (slrec.CurrencyID == 0)
            {
                slrec.LocalCost = slrec.UnitCost;
            }
            else
            {
                await LoadSupplierCostExchangeRate(slrec);
                slrec.LocalCost = slrec.UnitCost / (decimal)slrec.ExchangeRate.Value;
            }
        }

        /// <summary>
        /// Works like LoadSupplierExchangeRate for cost rows: the rate is fetched once, kept on the
        /// row, and a null or zero rate becomes 1.
        /// </summary>
        private async Task LoadSupplierCostExchangeRate(SupplierCostViewModel slrec)
        {
            if (slrec.ExchangeRate == null)
            {
                var currency = await _currencyQueries.GetCurrencyByIdAsync(slrec.CurrencyID);
                if (currency != null)
                {
                    slrec.ExchangeRate = currency.ExchangeRate;
                }
            }

            if (slrec.ExchangeRate == null || slrec.ExchangeRate == 0)
                slrec.ExchangeRate = 1;
        }

        /// <summary>
        /// The inverse of SetSupplierCostLocalCost: unit cost = local cost × rate, so local 25 at
        /// rate 2 gives unit cost 50.
        /// </summary>
        public async void SetCostFromSupplierCostLocalCost(SupplierCostViewModel slrec)
        {
            if (slrec.CurrencyID == 0)
            {
                slrec.UnitCost = slrec.LocalCost;
            }
            else
            {
                await LoadSupplierCostExchangeRate(slrec);
                slrec.UnitCost = slrec.LocalCost * (decimal)slrec.ExchangeRate.Value;
            }
        }

        /// <summary>
        /// Queries storage again instead of reusing lstUOM, so it does not depend on
        /// InitializeAsync having run.
        /// </summary>
        public async Task<IEnumerable<IdAndName>> GetIdAndNameOfUOM()
        {
            var uoms = await _miscQueries.GetIDCodeNameForPurchaseUOMAsync();

            return uoms;
        }

        /// <summary>
        /// Exactly one row ends up with Primary 1, and rows flagged as deleted are cleared too. The
        /// item's SupplierID changes only on a match, so passing a row that is not in the list
        /// clears every flag and leaves SupplierID as it was. The save writes SupplierID through
        /// UpdateItemForSupplierID.
        /// </summary>
        public void SetPrimarySupplier(SupplierListViewModel SelectedSupp)
        {
            foreach (SupplierListViewModel supplierVM in lstSuppliers)
            {
                if (supplierVM == SelectedSupp)
                {
                    supplierVM.Primary = 1;
                    _CurrentItem.SupplierID = SelectedSupp.SupplierId;
                }
                else
                {
                    supplierVM.Primary = 0;
                }
            }
            _view.RefreshSupplierList();
        }

        /// <summary>
        /// Returns an empty string on success or when supplier is null, and a message for a
        /// duplicate. Rows already flagged as deleted still count as listed.
        /// </summary>
        public string AddSupplier(SupplierModel supplier)
        {
            if (supplier == null)
            {
                return string.Empty;
            }

            //  check if the supplier exists
            var existingItem = lstSuppliers.SingleOrDefault(sl => sl.SupplierId == supplier.ID);
            if (existingItem != null)
            {
                return "That supplier is already listed for this item.";
            }

            SupplierListViewModel newSuppList = new SupplierListViewModel();

            //  fill the new record
            newSuppList.SupplierId = supplier.ID;
            newSuppList.ItemId = _CurrentItem.ID;
            newSuppList.SupplierName = supplier.SupplierName;
            newSuppList.SupplierCode = supplier.Code;
            newSuppList.CurrencyID = supplier.CurrencyID;
            // The new row's Id is not set here, and the save inserts rows whose Id is 0.
            newSuppList.SyncGuid = _syncGuidGenerator.GenerateSyncGuid(0);

            // add to the list    
            lstSuppliers.Add(newSuppList);
            _view.RefreshSupplierList();

            return string.Empty;
        }

        /// <summary>
        /// Rows are matched by SupplierId and only flagged, so they stay in the list until the
        /// save. If the user declines, or no ID matches, nothing changes and the view is not
        /// refreshed.
        /// </summary>
        public void DeleteSupplier(IEnumerable<int> ids)
        {
            if (MessageBox.Show(CentralResource.MSG_DELETE_ENTRY, CentralResource.TITLE_DELETE_ENTRY, MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
            {
                var slToWork = lstSuppliers.Where(sl => ids.Contains(sl.SupplierId))
                        ?.ToList();
                if (slToWork != null && slToWork.Count > 0)
                {
                    foreach (var sl in slToWork)
                    {
                        sl.IsDeleted = true;
                    }
                    _view.RefreshSupplierList();
                }
            }
        }

        /// <summary>
        /// The row is tied to the current item and always gets a new sync guid, which replaces any
        /// guid it already had.
        /// </summary>
        public void AddSupplierCost(SupplierCostViewModel supplCost)
        {
            if (supplCost == null)
            {
                return;
            }

            supplCost.ItemID = _CurrentItem.ID;
            supplCost.SyncGuid = _syncGuidGenerator.GenerateSyncGuid(0);

            // add to the list        
            lstSupplierCost.Add(supplCost);
            _view.RefreshSupplierCostList();
        }

        public void DeleteSupplierCost(IEnumerable<SupplierCostViewModel> rows)
        {
            if (MessageBox.Show(CentralResource.MSG_DELETE_ENTRY, CentralResource.TITLE_DELETE_ENTRY, MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
            {
                // Only the given cost rows are flagged, not the supplier's other rows.
                var sctToWork = lstSupplierCost.Where(sl => rows.Contains(sl))
                        ?.ToList();
                if (sctToWork != null && sctToWork.Count > 0)
                {
                    foreach (var sct in sctToWork)
                    {
                        sct.IsDeleted = true;
                    }
                    _view.RefreshSupplierCostList();
                }
            }
        }

        /// <summary>
        /// Lists the POA item's base unit followed by purchase units 1 to 3, skipping any slot set
        /// to 0. If two slots hold the same unit, it appears twice.
        /// </summary>
        public List<IdCodeName> selectedUOM()
        {
            var listsUOM = new List<IdCodeName>();

            if (_currentPOAItem.UnitOfMeasure != 0)
                listsUOM.Add(new IdCodeName
                {
                    Id = GetSingleUOM(_currentPOAItem.UnitOfMeasure).Id,
                    Code = GetSingleUOM(_currentPOAItem.UnitOfMeasure).Code,
                    Name = GetSingleUOM(_currentPOAItem.UnitOfMeasure).Name
                });

            if (_currentPOAItem.PurchUOMID1 != 0)
                listsUOM.Add(new IdCodeName
                {
                    Id = GetSingleUOM(_currentPOAItem.PurchUOMID1).Id,
                    Code = GetSingleUOM(_currentPOAItem.PurchUOMID1).Code,
                    Name = GetSingleUOM(_currentPOAItem.PurchUOMID1).Name
                });

            if (_currentPOAItem.PurchUOMID2 != 0)
                listsUOM.Add(new IdCodeName
                {
                    Id = GetSingleUOM(_currentPOAItem.PurchUOMID2).Id,
                    Code = GetSingleUOM(_currentPOAItem.PurchUOMID2).Code,
                    Name = GetSingleUOM(_currentPOAItem.PurchUOMID2).Name
                });

            if (_currentPOAItem.PurchUOMID3 != 0)
                listsUOM.Add(new IdCodeName
                {
                    Id = GetSingleUOM(_currentPOAItem.PurchUOMID3).Id,
                    Code = GetSingleUOM(_currentPOAItem.PurchUOMID3).Code,
                    Name = GetSingleUOM(_currentPOAItem.PurchUOMID3).Name
                });

            return listsUOM;
        }

        /// <summary>
        /// Returns the first lookup entry with a matching ID. When none matches, it returns a new,
        /// empty IdCodeName, so selectedUOM adds a blank entry instead of failing.
        /// </summary>
        private IdCodeName GetSingleUOM(int ival)
        {
            var filteredList = new IdCodeName();

            foreach (var item in lstUOM)
            {
                if (item.Id == ival)
                {
                    filteredList = item;
                    break;
                }
            }

            return filteredList;
        }

        /// <summary>
        /// Returns null on success. Any non-null string means the save stopped, and it may be empty
        /// when the store-group check rejects the supplier.
        /// </summary>
        public async Task<string> TrySaveOrGetErrorMessageAsync()
        {
            if (lstSuppliers == null)
            {
                throw new System.InvalidOperationException($"Please first call controller {nameof(InitializeAsync)} method");
            }

            string errorMessage = await SaveOrGetErrorMessageWithItemAsync();
            if (errorMessage != null)
            {
                return errorMessage;
            }

            return null;
        }

        private async Task<string> SaveOrGetErrorMessageWithItemAsync()
        {
            // A cost row is rejected only when both dates are set, the start is later than the end
            // and the row is not deleted.
            if (lstSupplierCost.Any((sd) => !sd.IsDeleted && sd.StartingDate != null && sd.EndingDate != null && sd.StartingDate.Value > sd.EndingDate.Value))
                return CentralResource.MSG_INVALID_STARTDATE_ENDDATE;

            //CHECK FOR DUPLICATE VALUES

            int duplicateCount = lstSupplierCost.Where(x => x.IsDeleted == false)
                         .GroupBy(sc => new { sc.SupplierID, sc.ItemID, sc.StartingDate, sc.CurrencyID, sc.UOMID, sc.MinQuantity })
                         .Count();
            var sameCount = lstSupplierCost.Where(x => x.IsDeleted == false).Count();

            if (sameCount != duplicateCount)
                return AppResource.LBL_DUPLICATE_ENTRY;

            string message = null;
            // The item is passed to the store-group reference check along with the supplier row.
            var items = new List<System.Tuple<string, SynchronizableModel>> { new System.Tuple<string, SynchronizableModel>("Item", _CurrentItem) };

            //HANDLE LIST OF SUPPLIER
            foreach (var slEntry in lstSuppliers)
            {
                // A null reorder number is stored as an empty string.
                if (slEntry.ReorderNumber == null)
                    slEntry.ReorderNumber = "";
                slEntry.ItemId = _CurrentItem.ID;
                // Only the context's supplier row takes the item's stores and goes through the
                // store-group check. If the check fails, the method returns an empty string, and
                // supplier rows handled earlier in this loop have already been written.
                if (slEntry.SupplierId == _context._suppModel.ID)
                {
                    slEntry.Stores = _CurrentItem.Stores;
                    SupplierItemModel supp = new SupplierItemModel { Id = slEntry.Id, ItemId = slEntry.ItemId, SyncGuid = slEntry.SyncGuid, Stores = slEntry.Stores };
                    if (!(await StoreGroupReferenceHelper.Instance.CheckStoreGroupReference(supp, items)))
                    { return string.Empty; }
                }
                // Flagged rows are deleted, rows with Id 0 are inserted and the rest are updated.
                if (slEntry.IsDeleted)
                {
                    await _itemsManager.DeleteSupplierList(slEntry, true);
                }
                else if (slEntry.Id == 0)
                {
                    await _itemsManager.InsertIntoSupplierList(slEntry, true);
                }
                else
                {
                    await _itemsManager.UpdateSupplierListAsync(slEntry, true);
                }
            }

            // Persists the item's SupplierID, which SetPrimarySupplier may have changed.
            await _itemsManager.UpdateItemForSupplierID(_CurrentItem);

            //HANDLE LIST OF SUPPLIER COST
            foreach (var supCost in lstSupplierCost)
            {
                supCost.ItemID = _CurrentItem.ID;
                supCost.Stores = _CurrentItem.Stores;
                // When copying, each cost row gets ID 0 and a new sync guid, so non-deleted rows
                // are inserted as new records rather than updating the source item's rows.
                if (_context.IsCopy)
                {
                    supCost.ID = 0;
                    supCost.SyncGuid = _syncGuidGenerator.GenerateSyncGuid(0);
                }

                if (supCost.IsDeleted)
                {
                    await _itemsManager.DeleteSupplierCostList(supCost, true);
                }
                else if (supCost.ID == 0)
                {
                    await _itemsManager.InsertIntoSupplierCostList(supCost, true);
                }
                else
                {
                    await _itemsManager.UpdateSupplierCostListAsync(supCost, true);
                }
            }

            // Still null here, so reaching this point reports success to
            // TrySaveOrGetErrorMessageAsync.
            return message;
        }
    }
}
