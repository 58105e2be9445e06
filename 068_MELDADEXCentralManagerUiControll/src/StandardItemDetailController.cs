/*
 * Drives the item detail form: it fills a multi-tab view from one item record, loads each tab's
 * data when the tab is first shown, keeps edits in memory and writes everything back in one save.
 * InitializeAsync loads or creates the item and pushes it into the view. OnSelectedTabChangedAsync
 * then loads tabs lazily, and `_loadedTabs` stops most tabs from reloading. Child lists (aliases,
 * substitutes, kit parts, suppliers, supplier costs) are edited in memory, with deletions only
 * marked on the record. TrySaveOrGetErrorMessageAsync reads the view back, runs the checks in
 * order, saves the item and then each child list, and queues an insert or update job. Copy mode
 * (`context.IsCopy`) resets ids and sync GUIDs at several points so the save creates new records.
 */
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using MELDADEX.APP.Core;
using MELDADEX.APP.Resources;
using MELDADEX.Central.Manager.Interfaces;
using MELDADEX.Central.Manager.Interfaces.Data;
using MELDADEX.Central.Manager.Interfaces.Data.Configuration;
using MELDADEX.Central.Manager.Interfaces.Data.ItemTaxes;
using MELDADEX.Central.Manager.Interfaces.Enums;
using MELDADEX.Central.Manager.Interfaces.Extensions;
using MELDADEX.Central.Manager.Services.Extensions;
using MELDADEX.Central.Manager.Services.Helpers;
using MELDADEX.Central.Manager.Services.StaticHelpers;
using MELDADEX.Central.Manager.UiControllers.Extensions;
using MELDADEX.Central.Manager.UiControllers.Helper;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Manager.ViewModels.Enums;
using MELDADEX.Central.Models;
using MELDADEX.Central.Models.Enums;
using MELDADEX.Central.Models.ExtendedProperties;
using MELDADEX.Central.Models.Interface;
using MELDADEX.Central.Models.Item;

namespace MELDADEX.Central.Manager.UiControllers
{
	/// <summary>
	/// Item Detail UI Controller
	/// </summary>
	public sealed class StandardItemDetailController : BaseDetailController<ItemDetailContext>
	{
		#region Constructor

		/// <summary>
		/// Only stores the injected services. The view, the context and the item are set later by
		/// InitializeAsync, so every other public method expects InitializeAsync to have run first.
		/// </summary>
		public StandardItemDetailController(
			IMiscellaneousQueries miscQueries,
			IItemsManager itemsManager,
			ITenderTypeQueries tenderTypeQueries,
			ISyncGuidGenerator syncGuidGenerator,
			IStoreQueries storeQueries,
			ICurrencyQueries currencyQueries,
			IItemCustomPropertyQueries itemCustomPropertyQueries,
			IItemTaxAndProfitMarginCalculator taxAndProfitMarginCalculator,
			ICentralConfigurationHolder centralConfigurationHolder,
			IQuantityDiscountQueries quantityDiscountQueries)
		{
			_miscQueries = miscQueries;
			_itemsManager = itemsManager;
			_tenderTypeQueries = tenderTypeQueries;
			_syncGuidGenerator = syncGuidGenerator;
			_storeQueries = storeQueries;
			_currencyQueries = currencyQueries;
			_itemCustomPropertyQueries = itemCustomPropertyQueries;
			_taxProfitMarginCalc = taxAndProfitMarginCalculator;
			_centralConfig = centralConfigurationHolder;
			_quantityDiscountQueries = quantityDiscountQueries;
		}

		#endregion
		#region Members

		/// <summary>
		/// Lookup list for the barcode format picker. Each Id is cast straight to BarcodeFormat
		/// when the item is saved, and the item's BarcodeFormat is cast back to int when it is
		/// shown, so the Ids must stay in step with that enum.
		/// </summary>
		public static readonly IdAndName[] Barcodes = new[]
		{
			GetIdAndName(0, "NONE"),
			GetIdAndName(1, "2 of 5"),
			GetIdAndName(2, "Interleaved 2 of 5"),
			GetIdAndName(3, "3 of 9"),
			GetIdAndName(4, "Codabar"),
			GetIdAndName(5, "3 of 9 (extended)"),
			GetIdAndName(6, "Code 128A"),
			GetIdAndName(7, "Code 128B"),
			GetIdAndName(8, "Code 128C"),
			GetIdAndName(9, "UPCA"),
			GetIdAndName(10, "MSI Plessey"),
			GetIdAndName(11, "Code 93"),
			GetIdAndName(12, "Extended Code 93"),
			GetIdAndName(13, "EAN 13"),
			GetIdAndName(14, "EAN 8"),
			GetIdAndName(15, "Postnet")
		};

		private readonly ICentralConfigurationHolder _centralConfig;
		private readonly IItemTaxAndProfitMarginCalculator _taxProfitMarginCalc;
		private readonly IMiscellaneousQueries _miscQueries;
		private readonly IItemsManager _itemsManager;
		private readonly ISyncGuidGenerator _syncGuidGenerator;
		private readonly IStoreQueries _storeQueries;
		private readonly ITenderTypeQueries _tenderTypeQueries;
		private readonly ICurrencyQueries _currencyQueries;
		private readonly IItemCustomPropertyQueries _itemCustomPropertyQueries;
		private readonly IQuantityDiscountQueries _quantityDiscountQueries;

		/// <summary>
		/// The item being edited. It is replaced on every InitializeAsync and is the single source
		/// the save reads from once AssignCurrentItemFieldsFromView has copied the view into it.
		/// </summary>
		private ItemModel _currentItem;
		private ItemModelExt extendedObject;
		/// <summary>
		/// Pending per-store field changes, keyed by ItemDynamicField.FieldKey. A later change to
		/// the same field and store replaces the earlier one. At save the whole dictionary goes to
		/// the insert or update job.
		/// </summary>
		private readonly IDictionary<string, ItemDynamicField> _itemDynamicValues = new Dictionary<string, ItemDynamicField>();
		/// <summary>
		/// Names of tabs already loaded. Most tab loaders return early when their name is here.
		/// Several loaders add their name on every call, so a name can appear more than once; only
		/// Contains is ever checked.
		/// </summary>
		private List<string> _loadedTabs = new List<string>();
		/// <summary>
		/// Aliases, substitutes and kit parts are kept here with deleted entries still present
		/// (IsDeleted set), so the save can delete them in the database; the view is only given the
		/// entries that are not deleted.
		/// </summary>
		private ObservableCollection<AliasModel> lstalias = new ObservableCollection<AliasModel>();
		private ObservableCollection<SubstituteSummary> lstSubstitute = new ObservableCollection<SubstituteSummary>();
		private ObservableCollection<KitTabViewModel> lstKitItems = new ObservableCollection<KitTabViewModel>();
		private ObservableCollection<SupplierListViewModel> lstSuppliers = new ObservableCollection<SupplierListViewModel>();
		private ObservableCollection<SupplierCostViewModel> lstSupplierCost = new ObservableCollection<SupplierCostViewModel>();
		private QuantityDiscountModel _currentQuantityDiscount;
		private IStandardItemDetailViewModel _view;
		private string _currentTab;
		private POA_ItemModel _currentPOAItem;
		private IEnumerable<IdCodeName> lstUOM;
		/// <summary>
		/// Maps StoreID to the TaxID most recently chosen for that store.
		/// OnUpdateItemDynamicFieldAsync fills it and RefreshProfitMarginAsync reads and then
		/// clears it.
		/// </summary>
		private Dictionary<int, int> _storeTaxUpdated = new Dictionary<int, int>();
		int SequenceNo;
		private decimal _itemTaxValue;

		public int tempPurchaseUOM;

		/// <summary>
		/// Item types offered in the type picker. AssignViewFromCurrentItemFieldsAsync may drop
		/// Service or add Kit depending on configuration and the loaded item.
		/// </summary>
		private readonly IdAndName[] _itemTypes = new[]
		{
			GetIdAndName(ItemType.NotAssigned),
			GetIdAndName(ItemType.StandardItem),
			GetIdAndName(ItemType.Voucher),
			GetIdAndName(ItemType.Service),
			GetIdAndName(ItemType.Assembly),
			GetIdAndName(7, "Non-Inventory"),
			GetIdAndName(ItemType.StandardItemWeighted)
		};

		/// <summary>
		/// Tabs that hold child records and get the NEW/DELETE toolbar group. The match ignores
		/// case, while the switch in OnSelectedTabChangedAsync matches exact strings.
		/// </summary>
		private static readonly HashSet<string> ChildRecordTabs =
			new HashSet<string>(StringComparer.InvariantCultureIgnoreCase)
			{
				"Aliases",
				"Substitutes",
				"Kit"
			};

		#endregion

		#region Constants

		/// <summary>
		/// Picture path limits checked by ValidatePicturePath; a path over 260 characters or a file
		/// name over 50 is rejected with a warning.
		/// </summary>
		const int MAX_PICTURE_FILE_PATH_LENGTH = 260;
		private const int MAX_PICTURE_FILE_NAME_LENGTH = 50;

		#endregion

		#region Public Members

		/// <summary>
		/// Initializes the UI Controller
		/// </summary>
		/// <param name="context">The context.</param>
		/// <param name="viewModel">The viewModel.</param>
		public async Task InitializeAsync(IStandardItemDetailViewModel viewModel, ItemDetailContext context)
		{
            // The item type list goes on the view before anything else, because
            // AssignViewFromCurrentItemFieldsAsync filters the list it finds on the view.
            viewModel.ItemTypes = _itemTypes;

            // A blank item and extended object are created first. A new item keeps them; an
            // existing or copied item is replaced by the stored one just below.
            _currentItem = _itemsManager.CreateNewItem();
			extendedObject = ExtendedModelHelper.CreateExtendedPropertiesObject<ItemModelExt>();
			_view = viewModel;
			SetContext(context);

            // The voucher display format is reset only for a real new or edit session; a copy
            // keeps whatever the view already shows.
            if (context.IsCopy == false)
			{
				_view.VoucherValidityDisplayFormat = 0;
			}

			if (!context.IsNew)
			{
				// Load item by ID
				_currentItem = await _itemsManager.GetItemByIdAsync(context.ID);
                // A copy starts with no last-received date, because it has never been received.
                if (context.IsCopy)
				{
					_currentItem.LastReceived = null;
				}
			}

			// The configured default type applies only to a new, non-copy item that came in with
			// no type. Example: context type NotAssigned with default StandardItem gives
			// StandardItem; a context that already carries Voucher is left alone.
			if (context.ItemType == ItemType.NotAssigned && _centralConfig.Options.DefaultItemType != ItemType.NotAssigned && !context.IsCopy)
			{
				_currentItem.ItemType = _centralConfig.Options.DefaultItemType;
			}

			// A blank purchase record so the purchase mappers have something to work with before
			// the purchase tab loads its own.
			_currentPOAItem = new POA_ItemModel();

            // Load item extended properties based from Item Custom Properties
			if (_view.ItemType == ItemType.StandardItem || _view.ItemType == ItemType.Service)
			{
				// Extended properties are built from the active custom property definitions and
				// then filled with values stored for this lookup code. This uses the item type on
				// the view at this moment, before AssignViewFromCurrentItemFieldsAsync writes the
				// loaded item's type.
				extendedObject.DefineExtendedProperties((await GetExtendedPropertiesFromItemCustomPropertiesAsync()).ToArray());
				extendedObject = await _itemsManager.LoadObjectWithExtendedProperties(extendedObject, _currentItem.ItemLookupCode);
			}

			// Assign Model values to View form
			await AssignViewFromCurrentItemFieldsAsync(context);

			// Loads the data for whichever tab is already selected. The margin refresh and the
			// language list then run last, once the view holds the item's values.
			await OnSelectedTabChangedAsync(viewModel.SelectedTab, null);
			await RefreshProfitMarginAsync();
		    viewModel.languageList = await _itemsManager.GettLanguageGridListAsync();
		    viewModel.SetLanguageCaptions(viewModel.languageList);

		}

        /// <summary>
        /// Adds a kit component with quantity 1. The item cannot be its own component. A component
        /// already in the list, including one marked deleted, is not added again, and that case
        /// also returns null, so the caller sees no error.
        /// </summary>
        public async Task<string> AddKitItemOrGetErrorMessageAsync(int entityId)
		{
			 if (_currentItem == null) return null;

			if (_currentItem.ID == entityId)
			{
				return AppResource.VAL_KITNOTALLOWED;
			}

			// SingleOrDefault throws if more than one entry matches. The add path here never puts
			// two entries with the same ComponentItemID into the list.
			var exist = lstKitItems.SingleOrDefault(k => k.ComponentItemID == entityId);

			if (exist != null)
			{
				return null;
			}
			var item = await _itemsManager.GetItemByIdAsync(entityId);

            // KitItemID comes from the current item's ID, which is 0 for a new item. The save sets
            // KitItemID again once the item has its id.
            lstKitItems.Add(new KitTabViewModel
			{
				ItemLookupCode = item.ItemLookupCode,
				ComponentItemID = item.ID,
				Description = item.Description,
				Price = item.Price,
				Quantity = 1,
				KitItemID = CurrentItem.ID,
				SyncGuid = _syncGuidGenerator.GenerateSyncGuid()
			});

            // The grid refresh runs before UpdateKitItemsAsync, because once the Kit tab is loaded
            // that method replaces the view's list with a filtered copy.
            _view.As<IKitTabStandardItemDetailViewModel>().RefreshData();
			await UpdateKitItemsAsync();
			return null;
		}

		/// <summary>
		/// Returns the self-reference message when itemId equals the item's current TagAlongItem.
		/// Otherwise it stores the new id and refreshes the Special tab, which looks up the lookup
		/// code to display. The parent-item method below follows the same pattern with ParentItem.
		/// </summary>
		public async Task<string> SetTagAlongItemOrGetErrorMessageAsync(int itemId)
		{
			if (_currentItem == null) return null;

			if (_currentItem.TagAlongItem == itemId)
			{
				return AppResource.VAL_CANNOTPOINTTOITSELF;
			}

			_currentItem.TagAlongItem = itemId;

			await UpdateSpecialTabAsync();
			return null;
		}

		public async Task<string> SetParentItemOrGetErrorMessageAsync(int itemId)
		{
			if (_currentItem == null) return null;

			if (_currentItem.ParentItem == itemId)
			{
				return AppResource.VAL_CANNOTPOINTTOITSELFPARENT;
			}

			_currentItem.ParentItem = itemId;

			await UpdateSpecialTabAsync();
			return null;
		}

		#endregion

		#region Public Properties

		public ItemModel CurrentItem
		{
			get { return _currentItem; }
		}

		public ItemModelExt ExtendedObject
		{
			get { return extendedObject; }
		}

		public string SelectedTab
		{
			get { return _currentTab; }
			set { _currentTab = value; }
		}

		#endregion

		#region Tab Changing Event

		/// <summary>
		/// Called when [selected tab changed].
		/// </summary>
		/// <param name="currTab">The curr tab.</param>
		/// <param name="prevTab">The prev tab.</param>
		public async Task OnSelectedTabChangedAsync(string currTab, string prevTab)
		{
			// The tab name is stored before the null check, so it is still recorded when this is
			// called before a view is attached. GetIfCurrentChildRecordHasData and
			// DeleteSelectedElementAsync both read it later.
			_currentTab = currTab;


			if (_view == null) return;


			// Child-record tabs show the NEW/DELETE group. DELETE is shown only when the list has
			// data and starts disabled; the tab loaders below then enable it based on the entries
			// that are not deleted.
			if (ChildRecordTabs.Contains(currTab))
			{
				ActivateChildRecordTab(GetIfCurrentChildRecordHasData());
			}
			else
			{
				DeactivateChildRecordTab();
			}

            ((IPurchaseTabStandardItemDetailViewModel)_view).SetToolVisibility(currTab == "Purchase");
			// Tabs that are not listed here (General, Pricing, Options and so on) need no loading,
			// because AssignViewFromCurrentItemFieldsAsync already filled them.
			switch (currTab)
			{
				case "Aliases":
					await UpdateAliasesTabAsync();
					break;
				case "Substitutes":
					await UpdateSubstitutesTabAsync();
					break;
				case "Special":
					await UpdateSpecialTabAsync();
					break;
				case "StoreQuantity":
					await UpdateStoreQuantityTabAsync();
					break;
				case "StoreTax":
					await UpdateStoreTaxTabAsync();
					break;
				case "StorePrices":
					await UpdateStorePricesTabAsync();
					break;
				case "StoreSalePrices":
					await UpdateStoreSalePricesTabAsync();
					break;
				case "StoreCost":
					await UpdateStoreCostTabAsync();
					break;
				case "Serial":
					await UpdateSerialListAsync();
					break;
                case "Kit":
                    await UpdateKitItemsAsync();
					break;
				// Two tab names lead to the same purchase loader; the toolbar visibility above
				// reacts only to "Purchase".
				case "Purchase":
				case "PURCH":
					await UpdateItemPurchaseTabAsync();
					break;
			}
		}

		#endregion

		#region Dropdowns Loading

		public async Task<Dictionary<short, IEnumerable<string>>> LoadSubDescriptionsAsync()
		{
			return await _miscQueries.GetItemSubDescriptions();
		}

		#endregion

		#region Purchase Tab

		/// <summary>
		/// Loads tax groups, purchase units, suppliers, supplier costs and the purchase (POA)
		/// record once per session. A new item (ID 0) gets empty supplier lists. This also fills
		/// `lstUOM`, which GetSingleUOM needs. With CheckOnlyForIfExist true (used by the save), no
		/// POA record is created when none is stored, so the save skips POA.
		/// </summary>
		private async Task UpdateItemPurchaseTabAsync(bool CheckOnlyForIfExist = false)
		{
			if (_loadedTabs.Contains("Purchase"))
			{
				return;
			}

			var poTab = _view.As<IPurchaseTabStandardItemDetailViewModel>();
			//Provide Tax
            var taxList = await _miscQueries.GetIdAndNameForItemTaxesAsync();
            poTab.SetPurchaseTax(taxList);

			//Provide  UOM
			lstUOM = await _miscQueries.GetIDCodeNameForPurchaseUOMAsync();
			poTab.SetPurchaseUOM(lstUOM);
			poTab.SetChildReOrder();

			// SUPPLIER
			lstSuppliers = new ObservableCollection<SupplierListViewModel>();
			IEnumerable<SupplierListViewModel> suppliers = null;
			if (_currentItem.ID != 0)
			{
				suppliers = await _itemsManager.GetSupplierList(this._currentItem.ID);
			}

			// On a copy, supplier reorder numbers are blanked so the new item does not reuse the
			// source item's numbers.
			if (suppliers != null && context.IsCopy)
			{
				suppliers.ToList().ForEach(x => x.ReorderNumber = string.Empty);
			}

			if (suppliers != null)
			{
				lstSuppliers = new ObservableCollection<SupplierListViewModel>(suppliers);
			}

			poTab.LoadSuppliers(lstSuppliers);

			// SUPPLIER COST
			lstSupplierCost = new ObservableCollection<SupplierCostViewModel>();
			IEnumerable<SupplierCostViewModel> supplierCosts = null;
			if (_currentItem.ID != 0)
			{
				supplierCosts = await _itemsManager.GetSupplierCostList(_currentItem.ID);
			}

			if (supplierCosts != null)
			{
				lstSupplierCost = new ObservableCollection<SupplierCostViewModel>(supplierCosts);
			}

			poTab.LoadSupplierCostList(lstSupplierCost);

			// POA
			_currentPOAItem = await _itemsManager.GetPOAItemDataAsync(_currentItem.ID);

			// A copied item keeps the source POA values but gets a fresh SyncGuid, so it is stored
			// as a separate record. A missing POA record is created empty with a new SyncGuid,
			// unless the call only checks whether one exists.
			if (_currentPOAItem != null && this.context.IsCopy)
            {
				_currentPOAItem.SyncGuid = _syncGuidGenerator.GenerateSyncGuid();
			}
            else
            if (_currentPOAItem == null && !CheckOnlyForIfExist)
            {
                _currentPOAItem = new POA_ItemModel { SyncGuid = _syncGuidGenerator.GenerateSyncGuid() };
            }

            SetPOAItemModel_to_View();
			_loadedTabs.Add("Purchase");
		}

		/// <summary>
		/// Pushes the POA record into the purchase tab. The list of units in use is set before
		/// PurchaseUOM, so the selected slot already exists in the list when the view receives it.
		/// </summary>
		private void SetPOAItemModel_to_View()
		{
			if (_currentPOAItem == null) return;

			IPurchaseTabStandardItemDetailViewModel view = _view;
			view.PurchaseTax = _currentPOAItem.TaxGroupID;
			view.ChildKitReOrder = _currentPOAItem.ChildReorder;
			view.DoNotOrder = _currentItem.DoNotOrder;
			view.UnitOfMeasure = _currentPOAItem.UnitOfMeasure;

			view.PurchUOMID1 = _currentPOAItem.PurchUOMID1;
			view.PurchQtyUOM1 = _currentPOAItem.PurchQtyUOM1;

			view.PurchUOMID2 = _currentPOAItem.PurchUOMID2;
			view.PurchQtyUOM2 = _currentPOAItem.PurchQtyUOM2;

			view.PurchUOMID3 = _currentPOAItem.PurchUOMID3;
			view.PurchQtyUOM3 = _currentPOAItem.PurchQtyUOM3;

			view.SetUsedPurchaseUOM(selectedUOMFixedId());

            view.PurchaseUOM = _currentPOAItem.PurchaseUOM;
        }

        /// <summary>
        /// Reverse of SetPOAItemModel_to_View, called at the end of
        /// AssignCurrentItemFieldsFromView. It also ties the POA record's ID to the item, clears
        /// ExtCode, and stamps LastUpdated with local time.
        /// </summary>
        private void SetView_to_POAItemModel()
		{
			if (_currentPOAItem == null) return;

			IPurchaseTabStandardItemDetailViewModel view = _view;

			_currentPOAItem.ID = _currentItem.ID;
			_currentPOAItem.TaxGroupID = view.PurchaseTax;
			_currentPOAItem.ChildReorder = (short)view.ChildKitReOrder;
			_currentItem.DoNotOrder = view.DoNotOrder;
			_currentPOAItem.ExtCode = "";
			_currentPOAItem.UnitOfMeasure = view.UnitOfMeasure;

			_currentPOAItem.PurchaseUOM = view.PurchaseUOM;

			_currentPOAItem.PurchUOMID1 = view.PurchUOMID1;
			_currentPOAItem.PurchQtyUOM1 = view.PurchQtyUOM1;

			_currentPOAItem.PurchUOMID2 = view.PurchUOMID2;
			_currentPOAItem.PurchQtyUOM2 = view.PurchQtyUOM2;

			_currentPOAItem.PurchUOMID3 = view.PurchUOMID3;
			_currentPOAItem.PurchQtyUOM3 = view.PurchQtyUOM3;

			_currentPOAItem.LastUpdated = DateTime.Now;
		}

		/// <summary>
		/// Index 0 is the base unit of measure and 1 to 3 are the extra purchase unit slots. A
		/// non-zero unit already used in another slot throws a ValidationException and leaves the
		/// slot unchanged. Example: base 5 and slot 1 = 7, then setting slot 2 to 7 throws.
		/// Clearing a slot that is the selected PurchaseUOM also clears PurchaseUOM.
		/// </summary>
		public void SetPurchUOMCode(int index, int val)
		{
			IPurchaseTabStandardItemDetailViewModel view = _view;
			var msg = CentralResource.MSG_UOM_UNIQUE;
			var UOM = AppResource.ITEM_PURCH_UOM;
			switch (index)
			{
				case 0:
					if (val != 0)
					{
						if (val == _currentPOAItem.PurchUOMID1 || val == _currentPOAItem.PurchUOMID2 || val == _currentPOAItem.PurchUOMID3)
						{
							throw new MELDADEX.APP.Core.ValidationException(string.Format(msg, UOM), null);
						}
						view.UnitOfMeasure = _currentPOAItem.UnitOfMeasure = val;
					}
					else
					{
						view.UnitOfMeasure = _currentPOAItem.UnitOfMeasure = 0;
					}
					break;
				// For slots 1 to 3 the else binds only to the duplicate check. The assignment
				// after it runs in both branches, and for val 0 it writes 0 again, so the end
				// result is the same either way.
				case 1:
					if (val == 0)
					{
						if (_currentPOAItem.PurchaseUOM == 1)
						{
							view.PurchaseUOM = _currentPOAItem.PurchaseUOM = 0;
						}
						view.PurchUOMID1 = _currentPOAItem.PurchUOMID1 = 0;
					}
					else
						if (val == _currentPOAItem.UnitOfMeasure || val == _currentPOAItem.PurchUOMID2 || val == _currentPOAItem.PurchUOMID3)
						{
							throw new MELDADEX.APP.Core.ValidationException(string.Format(msg, UOM), null);
						}
					view.PurchUOMID1 = _currentPOAItem.PurchUOMID1 = val;
					break;
				case 2:
					if (val == 0)
					{
						if (_currentPOAItem.PurchaseUOM == 2)
						{
							view.PurchaseUOM = _currentPOAItem.PurchaseUOM = 0;
						}
						view.PurchUOMID2 = _currentPOAItem.PurchUOMID2 = 0;
					}
					else
						if (val == _currentPOAItem.UnitOfMeasure || val == _currentPOAItem.PurchUOMID1 || val == _currentPOAItem.PurchUOMID3)
						{
							throw new MELDADEX.APP.Core.ValidationException(string.Format(msg, UOM), null);
						}
					view.PurchUOMID2 = _currentPOAItem.PurchUOMID2 = val;
					break;
				case 3:
					if (val == 0)
					{
						if (_currentPOAItem.PurchaseUOM == 3)
						{
							view.PurchaseUOM = _currentPOAItem.PurchaseUOM = 0;
						}
						view.PurchUOMID3 = _currentPOAItem.PurchUOMID3 = 0;
					}
					else
						if (val == _currentPOAItem.UnitOfMeasure || val == _currentPOAItem.PurchUOMID1 || val == _currentPOAItem.PurchUOMID2)
						{
							throw new MELDADEX.APP.Core.ValidationException(string.Format(msg, UOM), null);
						}
					view.PurchUOMID3 = _currentPOAItem.PurchUOMID3 = val;
					break;
			}
			view.SetUsedPurchaseUOM(selectedUOMFixedId());
		}

		/// <summary>
		/// Puts the view's unit selector for one slot back to the value stored in the POA record.
		/// The UI uses this to undo a choice that SetPurchUOMCode rejected.
		/// </summary>
		public void SetPrivious_PurchUOMCode(int index)
		{
			IPurchaseTabStandardItemDetailViewModel view = _view;
			switch (index)
			{
				case 0:
					view.UnitOfMeasure = _currentPOAItem.UnitOfMeasure;
					break;
				case 1:
					view.PurchUOMID1 = _currentPOAItem.PurchUOMID1;
					break;
				case 2:
					view.PurchUOMID2 = _currentPOAItem.PurchUOMID2;
					break;
				case 3:
					view.PurchUOMID3 = _currentPOAItem.PurchUOMID3;
					break;
			}
		}

		public void SetTaxCode(int val)
		{
			_view.PurchaseTax = _currentPOAItem.TaxGroupID = val;
		}

		public IEnumerable<SupplierListViewModel> selectedSupplierList
		{
			get
			{
				return lstSuppliers;
			}
		}

		public List<SupplierCostViewModel> selectedSupplierCostList
		{
			get
			{
				return lstSupplierCost.ToList();
			}
		}

		/// <summary>
		/// Builds the purchase-unit choices, with Id set to the slot number (0 to 3) rather than
		/// the unit id. Slot 0 is always present and shows " " when its unit is not found. Empty
		/// slots 1 to 3 are skipped. Example: base 5 and slot 2 = 9 give Ids 0 and 2.
		/// </summary>
		public List<IdCodeName> selectedUOMFixedId()
		{
			var result = new List<IdCodeName>();
			result.Add(new IdCodeName() { Id = 0, Code = GetSingleUOM(_currentPOAItem.UnitOfMeasure).Id == 0 ? " " : GetSingleUOM(_currentPOAItem.UnitOfMeasure).Code, Name = GetSingleUOM(_currentPOAItem.UnitOfMeasure).Id == 0 ? " " : GetSingleUOM(_currentPOAItem.UnitOfMeasure).Name });
			if (_currentPOAItem.PurchUOMID1 != 0)
			{
				result.Add(new IdCodeName() { Id = 1, Code = GetSingleUOM(_currentPOAItem.PurchUOMID1).Code, Name = GetSingleUOM(_currentPOAItem.PurchUOMID1).Name });
			}
			if (_currentPOAItem.PurchUOMID2 != 0)
			{
				result.Add(new IdCodeName() { Id = 2, Code = GetSingleUOM(_currentPOAItem.PurchUOMID2).Code, Name = GetSingleUOM(_currentPOAItem.PurchUOMID2).Name });
			}
			if (_currentPOAItem.PurchUOMID3 != 0)
			{
				result.Add(new IdCodeName() { Id = 3, Code = GetSingleUOM(_currentPOAItem.PurchUOMID3).Code, Name = GetSingleUOM(_currentPOAItem.PurchUOMID3).Name });
			}
			return result;
		}

		/// <summary>
		/// Like selectedUOMFixedId but returns the unit entries themselves, with their own ids,
		/// after a blank first entry.
		/// </summary>
		public List<IdCodeName> selectedUOM()
		{
			var result = new List<IdCodeName>();
			result.Add(new IdCodeName() { Id = 0, Code = " ", Name = " " });
			if (_currentPOAItem.UnitOfMeasure != 0)
			{
				result.Add(GetSingleUOM(_currentPOAItem.UnitOfMeasure));
			}
			if (_currentPOAItem.PurchUOMID1 != 0)
			{
				result.Add(GetSingleUOM(_currentPOAItem.PurchUOMID1));
			}
			if (_currentPOAItem.PurchUOMID2 != 0)
			{
				result.Add(GetSingleUOM(_currentPOAItem.PurchUOMID2));
			}
			if (_currentPOAItem.PurchUOMID3 != 0)
			{
				result.Add(GetSingleUOM(_currentPOAItem.PurchUOMID3));
			}
			return result;
		}

		/// <summary>
		/// Linear search of `lstUOM`. It returns a new empty IdCodeName when no id matches. The
		/// foreach throws if `lstUOM` is still null, so callers run after
		/// UpdateItemPurchaseTabAsync has loaded it.
		/// </summary>
		private IdCodeName GetSingleUOM(int ival)
		{
			var result = new IdCodeName();
			foreach (var val in lstUOM)
			{
				if (val.Id == ival)
				{
					result = val;
					break;
				}
			}
			return result;
		}

		public int Current_TaxCode
		{
			get
			{

				if (_currentPOAItem == null) { return 0; }
				return _currentPOAItem.TaxGroupID;
			}
		}

		#endregion

        #region Kits

        /// <summary>
        /// The first visit loads the components (none for a new item) and hands the master list
        /// itself to the view. Later visits hand over a filtered copy without deleted entries.
        /// DELETE is enabled only while at least one entry is not deleted.
        /// </summary>
        private async Task UpdateKitItemsAsync()
        {
            if (!_loadedTabs.Contains("Kit"))
            {
                if (_currentItem.ID == 0)
                {
                    lstKitItems = new ObservableCollection<KitTabViewModel>();
                }
                else
                {
                    var items = await _itemsManager.GetKitItemsByItemIdAsync(_currentItem.ID);
                    lstKitItems = new ObservableCollection<KitTabViewModel>(items);

                }
                // Copied components lose their ids and link and get new GUIDs, so the save inserts
                // them under the new item.
                if (context.IsCopy)
                {
                    foreach (var item in lstKitItems)
                    {
                        item.ID = 0;
                        item.KitItemID = 0;
                        item.SyncGuid = Guid.NewGuid();
                    }
                }

                _view.As<IKitTabStandardItemDetailViewModel>().KitItems = lstKitItems;
            }
            else
            {
                // `lstKitItems` keeps deleted entries so the save can remove them in the database;
                // only the view sees the filtered list.
                var kitItemsForView = new ObservableCollection<KitTabViewModel>(lstKitItems.Where(x => !x.IsDeleted));
                _view.As<IKitTabStandardItemDetailViewModel>().KitItems = kitItemsForView;
            }
            ((IBaseToolbarViewModel)_view).SetIconVisibility("DELETE", true);
            ((IBaseToolbarViewModel)_view).SetIconEnable("DELETE", lstKitItems.Where(x => !x.IsDeleted).Count() > 0);
            _loadedTabs.Add("Kit");
        }
        #endregion

        #region Serial
        /// <summary>
        /// Serial numbers are loaded only for a stored item and only once. A copy shows an empty
        /// list, because serials belong to the source item.
        /// </summary>
        private async Task UpdateSerialListAsync()
		{
			if (_currentItem.ID == 0) return;

			if (_loadedTabs.Contains("Serial")) return;

			if (context.IsCopy)
			{
				_view.As<ISerialTabStandardItemDetailViewModel>().SetSerialList(new List<SerialViewModel>());
			}
			else
			{
				var serialView = _view.As<ISerialTabStandardItemDetailViewModel>();
                serialView.SetSerialList(await _itemsManager.GetSerailsListByItemId(_currentItem.ID));
			}

			_loadedTabs.Add("Serial");
		}

        #endregion

        #region Store Quantity
        /// <summary>
        /// Unlike the cached tabs, the store tabs requery on every visit and replace the view's
        /// DataSet, which drops unsaved edits in that grid. The IsCopy flag is passed to the query.
        /// </summary>
        private async Task UpdateStoreQuantityTabAsync()
		{
			var storeQty = _view.As<IStoreQuantityTabStandardItemDetailViewModel>();
			var storeQuantities = await _storeQueries.GetStoreQuantitiesAsync(_currentItem.ID, context.IsCopy);
			storeQty.StoreQuantity = storeQuantities.ToDataSet();
			
		}
        #endregion

        #region Store Tax
        /// <summary>
        /// Store tax rows and the full item tax list go to the view together. The profit margin
        /// code later reads `_view.StoreTaxes` to collect the tax ids for the item's stores.
        /// </summary>
        private async Task UpdateStoreTaxTabAsync()
		{
			var storeTaxes = (await _storeQueries.GetStoreTaxesAsync(_currentItem.ID)).ToDataSet();
			 var itemTaxes = (await _storeQueries.GetAllItemTaxesAsync()).ToArray();
			_view.As<IStoreTaxTabStandardItemDetailViewModel>().SetStoreTax(storeTaxes, itemTaxes);
		}
        #endregion

        #region Store Price
        private async Task UpdateStorePricesTabAsync()
		{
			var storePrices = _view.As<IStorePricesTabStandardItemDetailViewModel>();
			var pricesResult = await _storeQueries.GetStorePricesAsync(_currentItem.ID);
			storePrices.StorePrices = pricesResult.ToDataSet();           
		}
        #endregion

        #region Sales Price
        /// <summary>
        /// Refreshing sale prices also recomputes the VAT profit margin if any store tax changed
        /// since the last refresh.
        /// </summary>
        private async Task UpdateStoreSalePricesTabAsync()
		{
			var storeSalePrices = _view.As<IStoreSalePricesTabStandardItemDetailViewModel>();
			var salePricesResult = await _storeQueries.GetStoreSalePricesAsync(_currentItem.ID);
			storeSalePrices.StoreSalePrices = salePricesResult.ToDataSet();
			await RefreshProfitMarginAsync();
		}
        #endregion

        #region Store Cost
        private async Task UpdateStoreCostTabAsync()
		{
			var storeCosts = _view.As<IStoreCostTabStandardItemDetailViewModel>();
			var storeCostsResult = await _storeQueries.GetStoreCostAsync(_currentItem.ID, context.IsCopy);
			storeCosts.StoreCost = storeCostsResult.ToDataSet();
		}

        #endregion

        #region About Tab Visibility

        /// <summary>
        /// Uses `_currentTab`, so OnSelectedTabChangedAsync must set it before calling this.
        /// </summary>
        private bool GetIfCurrentChildRecordHasData()
		{
			switch (_currentTab)
			{
				case "Aliases":
					return lstalias.HasData();
				case "Substitutes":
					return lstSubstitute.HasData();
				case "Kit":
					return lstKitItems.HasData();
				default:
					return false;
			}
		}

		/// <summary>
		/// DELETE starts disabled and is only made visible when the list has data; the tab loader
		/// then decides whether it is enabled.
		/// </summary>
		private void ActivateChildRecordTab(bool hasData)
		{
			var viewEx = _view.As<IBaseToolbarViewModel>();
			viewEx.SetGroupVisibility("DATAOPT", true);
			viewEx.SetIconVisibility("NEW", true);
			viewEx.SetIconVisibility("DELETE", hasData);
			viewEx.SetIconEnable("DELETE", false);
		}

		private void DeactivateChildRecordTab()
		{
			var viewEx = _view.As<IBaseToolbarViewModel>();
			viewEx.SetGroupVisibility("DATAOPT", false);
			viewEx.SetIconVisibility("NEW", false);
			viewEx.SetIconVisibility("DELETE", false);
			viewEx.SetIconEnable("DELETE", false);
		}

		#endregion

		#region Private Members

		/// <summary>
		/// Copies every item field onto the matching tab interface of the same view object. The
		/// `as` casts assume the view implements all these interfaces. Departments load before
		/// categories because the category list depends on the department id. The Special and
		/// Purchase tabs are not filled here; their own loaders do that.
		/// </summary>
		private async Task AssignViewFromCurrentItemFieldsAsync(ItemDetailContext context)
		{


			var llo = await _miscQueries.GetLanguageList();
            var viewGeneral = _view as IGeneralTabStandardItemDetailViewModel;
            var investoryView = _view as IInventoryTabStandardItemDetailViewModel;
            viewGeneral.CurrItemID = _currentItem.ID;
            viewGeneral.ItemLookupCode = _currentItem.ItemLookupCode;
			viewGeneral.Description = _currentItem.Description;
		    // When the configuration forbids service items, Service is removed from the picker.
		    viewGeneral.ItemTypes = viewGeneral.ItemTypes.Where(t=> !(_centralConfig.Options.NoServiceItemsOnStore && t.Id == (int) ItemType.Service)).ToArray();// Load Item Types

		    // Kit is not in the default picker. It is added only so an existing kit item can show
		    // its own type; a copy of a kit gets no Kit option.
		    if ( (ItemType)_currentItem.ItemType == ItemType.Kit && context.IsCopy == false
		        && !(viewGeneral.ItemTypes.Any(e => e.Id == (int)ItemType.Kit)))
            {
                viewGeneral.ItemTypes = viewGeneral.ItemTypes.Concat(new[] { new IdAndName((int)ItemType.Kit, "KIT") }).ToArray();
                
            }


            viewGeneral.SubDescription1 = _currentItem.SubDescription1;
			viewGeneral.SubDescription2 = _currentItem.SubDescription2;
			viewGeneral.SubDescription3 = _currentItem.SubDescription3;

			viewGeneral.ExtendedDescription = _currentItem.ExtendedDescription;
			viewGeneral.ItemType = _currentItem.ItemType;

			viewGeneral.Departments = (await _miscQueries.GetIdAndNameForDepartmentsAsync()).ToArray();
			viewGeneral.DepartmentID = _currentItem.DepartmentID; // load departments list
			// Only the categories of the item's department are offered, so CategoryID must belong
			// to DepartmentID.
			viewGeneral.Categories = (await _miscQueries.GetIdAndNameForCategoriesofDepartmentAsync(_currentItem.DepartmentID)).ToArray();
			viewGeneral.CategoryID = _currentItem.CategoryID;

			viewGeneral.StyleID = _currentItem.StyleID;
			viewGeneral.LanguageID = _currentItem.LanguageID;
		    viewGeneral.MultiLanguage = _currentItem.MultiLanguageDescription;
			viewGeneral.Languages = llo.ToArray();

			viewGeneral.Barcodes = Barcodes;
			viewGeneral.BarcodeID = ((int)_currentItem.BarcodeFormat);
			viewGeneral.Price = _currentItem.Price;
			viewGeneral.Cost = _currentItem.Cost;

			// The other tabs, as AssignCurrentItemFieldsFromView reads them back.
			investoryView.OnHand = _currentItem.Quantity;
			investoryView.UnitOfMeasure = _currentItem.UnitOfMeasure;
			investoryView.LastReceived = _currentItem.LastReceived;
			investoryView.LastSold = _currentItem.LastSold;
			investoryView.ReplacementCost = _currentItem.ReplacementCost;
			investoryView.LastCost = _currentItem.LastCost;

			var viewPricing = _view as IPricingTabStandardItemDetailViewModel;
			viewPricing.PriceA = _currentItem.PriceA;
			viewPricing.PriceB = _currentItem.PriceB;
			viewPricing.PriceC = _currentItem.PriceC;
			viewPricing.MSRP = _currentItem.MSRP;
			viewPricing.PriceLowerBound = _currentItem.PriceLowerBound;
			viewPricing.PriceUpperBound = _currentItem.PriceUpperBound;
			viewPricing.BuydownPrice = _currentItem.BuydownPrice;
			viewPricing.BuydownQuantity = _currentItem.BuydownQuantity;
			// The stored SaleType is split into three flags: on sale at all, by period, and by
			// schedule. AssignCurrentItemFieldsFromView combines them back in the reverse order.
			viewPricing.IsItemOnSale = _currentItem.SaleType != SaleType.NeverOnSale;
			viewPricing.IsItemOnSaleForSpecificPeriod = _currentItem.SaleType == SaleType.Period;
			viewPricing.IsItemOnSaleForSpecificSchedule = _currentItem.SaleType == SaleType.Schedule;
			viewPricing.SalePrice = _currentItem.SalePrice;
			viewPricing.SaleStartDate = _currentItem.SaleStartDate;
			viewPricing.SaleEndDate = _currentItem.SaleEndDate;
			viewPricing.SaleScheduleID = _currentItem.SaleScheduleID;

			var viewCommission = _view as ICommissionTabStandardItemDetailViewModel;
			viewCommission.CommissionMode = _currentItem.CommissionMode;
			viewCommission.CommissionAmount = _currentItem.CommissionAmount;
			viewCommission.CommissionPercentSale = _currentItem.CommissionPercentSale;
			viewCommission.CommissionPercentProfit = _currentItem.CommissionPercentProfit;
			viewCommission.CommissionMaximum = _currentItem.CommissionMaximum;

			var viewOption = _view as IOptionsTabStandardItemDetailViewModel;
			viewOption.PriceMustBeEntered = _currentItem.PriceMustBeEntered;
			viewOption.FoodStampable = _currentItem.FoodStampable;
			viewOption.QuantityEntryNotAllowed = _currentItem.QuantityEntryNotAllowed;
			viewOption.ItemNotDiscountable = _currentItem.ItemNotDiscountable;
			viewOption.WebItem = _currentItem.WebItem;
			viewOption.Inactive = _currentItem.Inactive;
			viewOption.BlockSales = _currentItem.BlockSalesType != BlockSalesType.Never;
			viewOption.BlockSalesForPeriod = _currentItem.BlockSalesType == BlockSalesType.Period;
			viewOption.BlockSalesReason = _currentItem.BlockSalesReason;
			viewOption.BlockSalesBeforeDate = _currentItem.BlockSalesBeforeDate;
			viewOption.BlockSalesAfterDate = _currentItem.BlockSalesAfterDate;
			viewOption.BlockSalesScheduleID = _currentItem.BlockSalesScheduleID;

			var viewVoucher = _view as IVoucherTabStandardItemDetailViewModel;
			viewVoucher.ItemCannotBeSold = _currentItem.ItemCannotBeSold;
			viewVoucher.ItemCannotBeRet = _currentItem.ItemCannotBeRet;
			viewVoucher.DeleteZeroBalanceEntry = _currentItem.DeleteZeroBalanceEntry;
			viewVoucher.IsGlobalvoucher = _currentItem.IsGlobalvoucher;
			viewVoucher.IsAutogenerated = _currentItem.IsAutogenerated;
			viewVoucher.TenderID = _currentItem.TenderID;
			viewVoucher.NumberFormat = _currentItem.NumberFormat;

			// Never null: a missing discount becomes an empty model with ID 0, which
			// GetViewQuantityDiscountType maps to None.
			_currentQuantityDiscount = await GetCurrentQuantityDiscountAsync(_currentItem);

			// The discount tab, as the save reads it back: the lists, the item's kind and its pick.
			var discountView = _view as IDiscountTabStandardItemDetailViewModel;
			discountView.MixAndMatrixDiscounts = await _itemsManager.GetQuantityDiscountsByTypeAsync(QuantityDiscountType.AbsoluteQuantityDiscount, QuantityDiscountType.QuantityDiscountNoItemsMinimum);
			discountView.BuyXGetYDiscounts = await _itemsManager.GetQuantityDiscountsByTypeAsync(QuantityDiscountType.BuyXGetY, QuantityDiscountType.QuantityDiscountBuyXGetY);
			discountView.DiscountPriceTableDataSource = _currentQuantityDiscount.ExtractDataSource();
			discountView.DiscountOddItems = _currentQuantityDiscount.DiscountOddItems;
			// The selected id is placed in the combo of the matching kind. PriceTable and None
			// select nothing, because the price table grid carries that discount.
			discountView.ViewQuantityDiscountType = GetViewQuantityDiscountType(_currentQuantityDiscount);
			if (discountView.ViewQuantityDiscountType == ViewQuantityDiscountType.BuyXGetY)
				discountView.BuyXGeyYQuantityDiscountSelectedId = _currentItem.QuantityDiscountID;
			else if (discountView.ViewQuantityDiscountType == ViewQuantityDiscountType.AbsoluteQuantityDiscount)
				discountView.MixAndMatchQuantityDiscountSelectedId = _currentItem.QuantityDiscountID;
		}

		/// <summary>
		/// The query uses CurrentItem.ID and IsGlobal; the ItemID parameter is not passed on.
		/// </summary>
		public async Task<IEnumerable<IdAndName>> GetlinkedTendersAsync(int ItemID, bool IsGlobal)
		{
			var tenders = await _miscQueries.GetTendersByGlobalItem(CurrentItem.ID, IsGlobal);
			return tenders.ToList().AsEnumerable();
		}

		/// <summary>
		/// On a copy, aliases are not loaded from the source item, because aliases must be unique;
		/// the copy starts with an empty list. As with kits, the first load shares the master list
		/// with the view and later loads pass a filtered copy.
		/// </summary>
		private async Task UpdateAliasesTabAsync()
		{
			if (!_loadedTabs.Contains("Aliases"))
			{
				var itemId = context.IsCopy ? 0 : _currentItem.ID;
				if (itemId == 0)
				{
					lstalias = new ObservableCollection<AliasModel>();
				}
				else
				{
					var aliases = await _itemsManager.GetAliasesByItemIdAsync(itemId);
					lstalias = new ObservableCollection<AliasModel>(aliases);
				}

				_view.As<IAliasesTabStandardItemDetailViewModel>().LoadAliases(lstalias);
			}
			else
			{
				var aliasesForView = new ObservableCollection<AliasModel>(lstalias.Where(x => !x.IsDeleted));
				_view.As<IAliasesTabStandardItemDetailViewModel>().LoadAliases(aliasesForView);
			}

			((IBaseToolbarViewModel)_view).SetIconVisibility("DELETE", true);
			((IBaseToolbarViewModel)_view).SetIconEnable("DELETE", lstalias.Where(x => !x.IsDeleted).Count() > 0);
			_loadedTabs.Add("Aliases");
		}

		/// <summary>
		/// Only a new item starts empty. A copy loads the source item's substitutes, and the save
		/// later inserts them again with ID 0.
		/// </summary>
		private async Task UpdateSubstitutesTabAsync()
		{
			if (!_loadedTabs.Contains("Substitutes"))
			{
				var itemId = _currentItem.ID;
				if (context.IsNew)
				{
					lstSubstitute = new ObservableCollection<SubstituteSummary>();
				}
				else
				{
					var substitutes = await _itemsManager.GetSubstitutesAsync(itemId);
					lstSubstitute = new ObservableCollection<SubstituteSummary>(substitutes);
				}

				_view.As<ISubstitutesTabStandardItemDetailViewModel>().LoadSubstitues(lstSubstitute);
			}
			else
			{
				var substitutesForView = new ObservableCollection<SubstituteSummary>(lstSubstitute.Where(x => !x.IsDeleted));
				_view.As<ISubstitutesTabStandardItemDetailViewModel>().LoadSubstitues(substitutesForView);
			}

			((IBaseToolbarViewModel)_view).SetIconVisibility("DELETE", true);
			((IBaseToolbarViewModel)_view).SetIconEnable("DELETE", lstSubstitute.HasData());
			_loadedTabs.Add("Substitutes");
		}

		/// <summary>
		/// Plain Special fields are filled only on the first load, so edits survive later
		/// refreshes. The tag-along and parent ids are refreshed every time, because
		/// SetTagAlongItem and RemoveParentItemAsync change them on the item and call this to show
		/// the new lookup codes. Id 0 shows an empty name.
		/// </summary>
		private async Task UpdateSpecialTabAsync()
		{
			var viewSpecial = _view as ISpecialTabStandardItemDetailViewModel;

			if (!_loadedTabs.Contains("Special"))
			{
				var messages = (await _itemsManager.GetItemMessagesAsync(_currentItem.MessageID)).ToArray();
				viewSpecial.ItemMessageId = messages.Length == 0 ? 0 : Convert.ToInt32(messages[0].Id);
				viewSpecial.ItemMessageName = messages.Length == 0 ? "" : Convert.ToString(messages[0].Name);
				viewSpecial.Weight = _currentItem.Weight;
				viewSpecial.BinLocation = _currentItem.BinLocation;
				viewSpecial.Notes = _currentItem.Notes;
				viewSpecial.Picture = _currentItem.PictureName;
				viewSpecial.TagAlongQuantity = _currentItem.TagAlongQuantity;
				viewSpecial.ParentQuantity = _currentItem.ParentQuantity;
			}

			viewSpecial.TagAlongItemId = _currentItem.TagAlongItem;
			viewSpecial.TagAlongItemName = _currentItem.TagAlongItem == 0
				? ""
				: await _itemsManager.GetItemLookupCodeByIdAsync(_currentItem.TagAlongItem);

			viewSpecial.ParentItemId = _currentItem.ParentItem;
			viewSpecial.ParentItemName = _currentItem.ParentItem == 0
				? ""
				: await _itemsManager.GetItemLookupCodeByIdAsync(_currentItem.ParentItem);

			_loadedTabs.Add("Special");
		}

		/// <summary>
		/// Copies the view back into `_currentItem` (and the quantity discount and POA record)
		/// before saving. On a copy with a price-table discount it also writes a new discount
		/// record to the database. It returns nothing; TrySaveOrGetErrorMessageAsync validates
		/// afterwards.
		/// </summary>
		private async Task AssignCurrentItemFieldsFromView()
		{
			// Tab 1
			var viewGeneral = _view as IGeneralTabStandardItemDetailViewModel;
			_currentItem.ItemLookupCode = viewGeneral.ItemLookupCode;
			_currentItem.Description = viewGeneral.Description;
			_currentItem.SubDescription1 = viewGeneral.SubDescription1;
			_currentItem.SubDescription2 = viewGeneral.SubDescription2;
			_currentItem.SubDescription3 = viewGeneral.SubDescription3;
			_currentItem.ExtendedDescription = viewGeneral.ExtendedDescription;
			_currentItem.ItemType = viewGeneral.ItemType;
			_currentItem.DepartmentID = viewGeneral.DepartmentID;
			_currentItem.CategoryID = viewGeneral.CategoryID;
			_currentItem.BarcodeFormat = (BarcodeFormat)viewGeneral.BarcodeID;
			_currentItem.Price = viewGeneral.Price;

			// With weighted-average costing, an existing non-copy item ignores the Cost typed on
			// the view and takes the average computed from the store cost and quantity grids.
			if (_centralConfig.Options.CalculateCentralItemCostAsWeightedAverage)
			{
				if (context.ID == 0 || context.IsCopy)
				{
					_currentItem.Cost = viewGeneral.Cost;
				}
				else
				{
					_currentItem.Cost = await GetCalculateCentralItemCostAsWeightedAverage();
				}
			}
			else
			{
				_currentItem.Cost = viewGeneral.Cost;
			}

			_currentItem.LastUpdated = DateTime.Now;

			// Tab 2
			var viewInventory = _view as IInventoryTabStandardItemDetailViewModel;
			// A copy starts with nothing committed; an edit keeps the stored committed quantity.
			_currentItem.QuantityCommitted = context.IsCopy ? 0 : _currentItem.QuantityCommitted;
			_currentItem.Quantity = viewInventory.OnHand;
			_currentItem.UnitOfMeasure = viewInventory.UnitOfMeasure;
			_currentItem.LastReceived = viewInventory.LastReceived;
			_currentItem.LastSold = viewInventory.LastSold;
			_currentItem.ReplacementCost = viewInventory.ReplacementCost;
			_currentItem.LastCost = viewInventory.LastCost;

			// Tab 3
			var viewPricing = _view as IPricingTabStandardItemDetailViewModel;
			_currentItem.PriceA = viewPricing.PriceA;
			_currentItem.PriceB = viewPricing.PriceB;
			_currentItem.PriceC = viewPricing.PriceC;
			_currentItem.MSRP = _view.As<IPricingTabStandardItemDetailViewModel>().MSRP;

			_currentItem.PriceLowerBound = viewPricing.PriceLowerBound;
			_currentItem.PriceUpperBound = viewPricing.PriceUpperBound;
			_currentItem.BuydownPrice = viewPricing.BuydownPrice;
			_currentItem.BuydownQuantity = viewPricing.BuydownQuantity;

			// Schedule wins over period when both flags are set. Either sale flag unset means
			// NeverOnSale for the type, but the price and dates are cleared only when the "on
			// sale" flag itself is off.
			if (viewPricing.IsItemOnSaleForSpecificSchedule)
			{
				_currentItem.SaleType = SaleType.Schedule;
			}
			else if (viewPricing.IsItemOnSaleForSpecificPeriod)
			{
				_currentItem.SaleType = SaleType.Period;
			}
			else
			{
				_currentItem.SaleType = SaleType.NeverOnSale;
			}

			if (!viewPricing.IsItemOnSale)
			{
				_currentItem.SalePrice = Decimal.Zero;
				_currentItem.SaleStartDate = _currentItem.SaleEndDate = null;
			}
			else
			{
				_currentItem.SalePrice = viewPricing.SalePrice;
				_currentItem.SaleStartDate = viewPricing.SaleStartDate;
				_currentItem.SaleEndDate = viewPricing.SaleEndDate;
			}
			_currentItem.SaleScheduleID = viewPricing.SaleScheduleID;

			// Tab 4
			var viewCommission = _view as ICommissionTabStandardItemDetailViewModel;
			_currentItem.CommissionMode = viewCommission.CommissionMode;
			_currentItem.CommissionAmount = viewCommission.CommissionAmount;
			_currentItem.CommissionPercentSale = viewCommission.CommissionPercentSale;
			_currentItem.CommissionPercentProfit = viewCommission.CommissionPercentProfit;
			_currentItem.CommissionMaximum = viewCommission.CommissionMaximum;

			// Tab 5
			_currentQuantityDiscount.Type = (QuantityDiscountType)int.MaxValue;
			var discountView = _view as IDiscountTabStandardItemDetailViewModel;
			if (discountView.ViewQuantityDiscountType == ViewQuantityDiscountType.BuyXGetY)
			{
				_currentItem.QuantityDiscountID = discountView.BuyXGeyYQuantityDiscountSelectedId;
			}
			else if (discountView.ViewQuantityDiscountType == ViewQuantityDiscountType.AbsoluteQuantityDiscount)
			{
				_currentItem.QuantityDiscountID = discountView.MixAndMatchQuantityDiscountSelectedId;
			}
			else if (discountView.ViewQuantityDiscountType == ViewQuantityDiscountType.PriceTableDiscount)
			{
				// For a copy, the source item's price-table discount is first inserted as a new
				// record with a new GUID. The item then points at it, and the grid values are
				// applied to that new record.
				if (context.IsCopy)
				{
					// If this is a copy of an item, then copy the Quantity Master record, as well
					_currentQuantityDiscount.ID = 0;
					_currentQuantityDiscount.SyncGuid = _syncGuidGenerator.GenerateSyncGuid();
					var newId = await _itemsManager.AddQuantityDiscountAndReturnIdAsync(_currentQuantityDiscount);
					_currentItem.QuantityDiscountID = _currentQuantityDiscount.ID = newId;
				}
				discountView.DiscountPriceTableDataSource.TryFillQuantityDiscount(ref _currentQuantityDiscount);
				_currentQuantityDiscount.DiscountOddItems = discountView.DiscountOddItems;
			}
			else
			{
				_currentItem.QuantityDiscountID = 0;
			}

			// Tab 6
			var viewOption = _view as IOptionsTabStandardItemDetailViewModel;
			_currentItem.PriceMustBeEntered = viewOption.PriceMustBeEntered;
			_currentItem.FoodStampable = viewOption.FoodStampable;
			_currentItem.QuantityEntryNotAllowed = viewOption.QuantityEntryNotAllowed;
			_currentItem.ItemNotDiscountable = viewOption.ItemNotDiscountable;
			_currentItem.WebItem = viewOption.WebItem;
			_currentItem.Inactive = viewOption.Inactive;
			// Blocked with a period gives Period, blocked without gives Specific, and not blocked
			// gives Never, matching the flags set in AssignViewFromCurrentItemFieldsAsync.
			_currentItem.BlockSalesType = viewOption.BlockSales ? (viewOption.BlockSalesForPeriod ? BlockSalesType.Period : BlockSalesType.Specific) : BlockSalesType.Never;
			_currentItem.BlockSalesReason = viewOption.BlockSalesReason;
			_currentItem.BlockSalesBeforeDate = viewOption.BlockSalesBeforeDate;
			_currentItem.BlockSalesAfterDate = viewOption.BlockSalesAfterDate;
			_currentItem.BlockSalesScheduleID = viewOption.BlockSalesScheduleID;

			// Tab 7
			if (_loadedTabs.Contains("Special"))
			{
				// Special tab fields are read back only if that tab was loaded; otherwise the view
				// holds no values for them and the item keeps what it had.
				var viewSpecial = _view as ISpecialTabStandardItemDetailViewModel;
				_currentItem.MessageID = viewSpecial.ItemMessageId;
				_currentItem.TagAlongItem = viewSpecial.TagAlongItemId;
				_currentItem.TagAlongQuantity = viewSpecial.TagAlongQuantity;
				_currentItem.ParentItem = viewSpecial.ParentItemId;
				_currentItem.ParentQuantity = viewSpecial.ParentQuantity;
				_currentItem.Weight = viewSpecial.Weight;
				_currentItem.BinLocation = viewSpecial.BinLocation;
				_currentItem.Notes = viewSpecial.Notes;
				_currentItem.PictureName = viewSpecial.Picture;
			}

			// Tab 8
			var viewVoucher = _view as IVoucherTabStandardItemDetailViewModel;
			_currentItem.ItemCannotBeSold = viewVoucher.ItemCannotBeSold;
			_currentItem.ItemCannotBeRet = viewVoucher.ItemCannotBeRet;
			_currentItem.DeleteZeroBalanceEntry = viewVoucher.DeleteZeroBalanceEntry;
			_currentItem.IsGlobalvoucher = viewVoucher.IsGlobalvoucher;
			_currentItem.IsAutogenerated = viewVoucher.IsAutogenerated;
			_currentItem.TenderID = viewVoucher.TenderID;
			_currentItem.NumberFormat = viewVoucher.NumberFormat;

			// Tab 9
			var viewItem = _view as ISerialTabStandardItemDetailViewModel;
			// Serial number count applies only to standard and standard-weighted items; every
			// other type saves 0.
			_currentItem.SerialNumberCount = viewGeneral.ItemType.IsOneOf(ItemType.StandardItem, ItemType.StandardItemWeighted)
				? Convert.ToInt16(viewItem.serialNumberCount) : 0;

			// With the purchase tab loaded and no supplier set, the first supplier marked primary
			// becomes the item's supplier, or 0 if none is marked.
			if (_loadedTabs.Contains("Purchase") && _currentItem.SupplierID == 0)
			{
				_currentItem.SupplierID = lstSuppliers.FirstOrDefault(sl => sl.Primary != 0)?.SupplierId ?? 0;
			}

			// Update POAItemModel
			SetView_to_POAItemModel();
		}

		/// <summary>
		/// Weighted average of store costs by on-hand quantity. It loads the store grids if the
		/// view has none. Example: cost 10 with qty 3 and cost 20 with qty 1 give (30 + 20) / 4 =
		/// 12.5. If total quantity is 0 or less, it returns the plain mean, so the same costs with
		/// no stock give 15. Returns 0 when there are no stores.
		/// </summary>
		private async Task<decimal> GetCalculateCentralItemCostAsWeightedAverage()
		{
			var storeCostAvrDict = new Dictionary<int, Tuple<double, decimal>>();
			var cost = new decimal();
			double quantity = 0;
			if (_view.StoreCost == null)
			{
				await UpdateStoreCostTabAsync();
			}

			if(_view.StoreQuantity == null)
			{
				await UpdateStoreQuantityTabAsync();
			}


			// Only the first cost row per store is kept; a store starts at quantity 0 until the
			// quantity grid supplies one.
			foreach (DataRow row in _view.StoreCost.Tables[0].AsEnumerable())
			{
				var _storeCost = new Tuple<double, decimal>(0, row.Field<decimal>("Cost"));
				var _storeId = row.Field<int>("StoreId");

				if (!storeCostAvrDict.ContainsKey(_storeId))
				{
					storeCostAvrDict.Add(_storeId, _storeCost);
				}
			}

			// Quantity rows for stores with no cost row are ignored, so they never affect the
			// average.
			foreach (DataRow row in _view.StoreQuantity.Tables[0].AsEnumerable())
			{
				var _storeId = row.Field<int>("StoreId");

				if (storeCostAvrDict.ContainsKey(_storeId))
				{
					var _storeCost = storeCostAvrDict[_storeId].Item2;
					storeCostAvrDict[_storeId] = new Tuple<double, decimal>(row.Field<double>("Quantity"), _storeCost);
				}
			}

			// The fallback is chosen on the total across stores. When the total is positive,
			// stores with zero or negative quantity are left out of both the sum and the divisor.
			if (storeCostAvrDict.Values.Sum(x => x.Item1) <= 0)
			{
				cost = storeCostAvrDict.Values.Sum(x => x.Item2);
				quantity = storeCostAvrDict.Count();
			}
			else
			{
				foreach (var storeCostInfo in storeCostAvrDict)
				{
					if (storeCostInfo.Value.Item1 > 0)
					{
						cost += (storeCostInfo.Value.Item2 * (decimal)storeCostInfo.Value.Item1);
						quantity += storeCostInfo.Value.Item1;
					}
				}
			}

			return quantity == 0 ? 0 : (cost / (decimal)quantity);
		}

        #region Mix and Match Quantity Discount
        /// <summary>
        /// Loads the Quantity discount.
        /// </summary>
        /// <returns></returns>
        private async Task<QuantityDiscountModel> GetCurrentQuantityDiscountAsync(ItemModel item)
        {
            // Falls back to an empty model so later code can read Type, ID and the price-table
            // data without null checks.
            var result =  await _itemsManager.GetQuantityDiscountAsync(item);
            return result ?? new QuantityDiscountModel();
        }

        /// <summary>
        /// Determines the type of the quantity discount.
        /// </summary>
        /// <param name="qd">Quantity discount model</param>
        /// <returns>An appropriate view quantity discount type</returns>
        private static ViewQuantityDiscountType GetViewQuantityDiscountType(QuantityDiscountModel qd)
        {
            // Two discount types map to each combo kind; any other type with a real ID is treated
            // as a price table.
            if (qd == null || qd.ID == 0) return ViewQuantityDiscountType.None;
            if (qd.Type == QuantityDiscountType.BuyXGetY || qd.Type == QuantityDiscountType.QuantityDiscountBuyXGetY) return ViewQuantityDiscountType.BuyXGetY;
            if (qd.Type == QuantityDiscountType.AbsoluteQuantityDiscount || qd.Type == QuantityDiscountType.QuantityDiscountNoItemsMinimum) return ViewQuantityDiscountType.AbsoluteQuantityDiscount;
            return ViewQuantityDiscountType.PriceTableDiscount;
        }

        #endregion

        #endregion

        #region Tab Events

        /// <summary>
        /// After a department change the category list is reloaded and the first category is
        /// selected.
        /// </summary>
        public async Task OnDepartmentsSelectionChangedAsync()
		{
			(_view as IGeneralTabStandardItemDetailViewModel).Categories =
				(await _miscQueries.GetIdAndNameForCategoriesofDepartmentAsync(_view.DepartmentID)).ToArray();
			_view.CategoryID = _view.Categories[0].Id;
		}

		/// <summary>
		/// Returns null when the price is zero or store taxes cannot be loaded. It collects the
		/// TaxID of every store-tax row whose store belongs to the item. That set feeds the average
		/// tax value and the margin, and the result is stored on the item.
		/// </summary>
		public async Task<double?> CalculateProfitMarginAsync()
		{
			if (_currentItem.Price == Decimal.Zero)
			{
				return null;
			}

			if (_view.StoreTaxes == null)
			{
				await UpdateStoreTaxTabAsync();
			}

			if (_view.StoreTaxes == null)
			{
				return null;
			}

			var storetaxIds = new ConcurrentBag<int>();
			var stores = (_currentItem as IEntityStoreGroupAssociatedStores)?.Stores?.Invoke();
			if (stores != null && stores.Count() > 0)
			{
				// The rows are scanned in parallel, and ConcurrentBag lets the tax ids be added
				// from several threads. The bag has no order and may hold the same tax id more
				// than once.
				_view.StoreTaxes.Tables[0].AsEnumerable().Where(stax => stores.Any(x => x == stax.Field<int>("StoreID"))).AsParallel().ForAll(dr =>
				{
					if (stores.Contains(dr.Field<int>("StoreID")))
					{
						storetaxIds.Add(dr.Field<int>("TaxID"));
					}
				});
			}

			// `_itemTaxValue` is updated only when tax ids were found; otherwise the value from an
			// earlier call remains. CalculatePriceFromProfitMarginAsync reuses it.
			if (storetaxIds.Count() > 0)
			{
				_itemTaxValue = await _taxProfitMarginCalc.GetAvgTaxValueAsync(storetaxIds, _currentItem.Price, _currentItem.Cost);
			}

			return _currentItem.ProfitMargin = await _taxProfitMarginCalc.GetProfitMarginAsync(storetaxIds, _currentItem.Price, _currentItem.Cost);
		}

		/// <summary>
		/// The new margin reaches the view only when the view's validation accepts it; otherwise
		/// the view keeps its previous margin.
		/// </summary>
		public async Task OnCostChangedAsync()
		{
			// Record VAT Store Specific Cost Changes
			_currentItem.Cost = _view.Cost;
			_currentItem.ProfitMargin = await CalculateProfitMarginAsync();

			if (!String.IsNullOrEmpty(ValidateProfitMargin("Cost")))
			{
				return;
			}

			_view.ProfitMargin = _currentItem.ProfitMargin;
		}

		public async Task OnPriceChangedAsync()
		{
			// Synchronize view Stored value to Current Item
			_view.Price = _view.Price;
			_currentItem.Price = _view.Price;
			_currentItem.ProfitMargin = await CalculateProfitMarginAsync();

			if (!String.IsNullOrEmpty(ValidateProfitMargin("Price")))
			{
				return;
			}

			_view.ProfitMargin = _currentItem.ProfitMargin;
			// Record VAT Store Specific Price Changes
			if (context.IsNew)
			{
				// For a new item every store price row follows the item price. Existing items keep
				// their separate store prices.
				if (_view.StorePrices == null)
				{
					await UpdateStorePricesTabAsync();
				}

				if (_view.StorePrices != null)
				{
					foreach (DataRow s in _view.StorePrices.Tables[0].Rows)
					{
						s["Price"] = _view.Price;
					}
				}
			}
		}

		#endregion

		#region Store Edit Form

		/// <summary>
		/// Always allows closing and only supplies the lose-changes prompt text for the caller to
		/// show.
		/// </summary>
		public Task<bool> CanCloseAsync(out string message)
		{
			message = CentralResource.MSG_CLOSE_LOSECHANGES;
			return Task.FromResult(true);
		}

		/// <summary>
		/// Null means success. Any other value, including the empty string returned when the
		/// store-group reference check fails, stops before the grid refresh.
		/// </summary>
		public async Task<string> TrySaveOrGetErrorMessageAsync()
		{
			await AssignCurrentItemFieldsFromView();
			var message = await SaveOrGetErrorMessageWithItemAsync();
			if (message != null) return message;

			// After saving, the grid row is refreshed and reselected by lookup code, and the
			// context is rebuilt from it, so a later refresh or row move works on the saved item.
			if (context.GridController != null)
			{
				var gridController = (IGridMainpulatorCustom)context.GridController;
				await gridController.RefreshDataOfCurrentRecord(new KeyValuePair<string, object>("ItemLookupCode", _currentItem.ItemLookupCode));
				context.GridController.SelectRecordWithID(_currentItem.ItemLookupCode);
				context.SetFrom(gridController.GenerateDataContextFor(new KeyValuePair<string, object>("ItemLookupCode", _currentItem.ItemLookupCode), false));
			}

			return null;
		}

		public async Task RefreshDataAsync()
		{
			await InitializeAsync(_view, context);
		}

		/// <summary>
		/// Marks the selected child record as deleted (matched by SyncGuid, or by Id for suppliers
		/// and costs) and reloads the tab. The save then issues the database deletes. First throws
		/// if the selected record is not in the list.
		/// </summary>
		public async Task DeleteSelectedElementAsync(string buttonName = "Delete")
		{
			switch (_currentTab)
			{
				case "Aliases":
					if (_view.As<IAliasesTabStandardItemDetailViewModel>().SelectedAlias != null)
					{
						lstalias.First(d => d.SyncGuid == _view.As<IAliasesTabStandardItemDetailViewModel>().SelectedAlias.SyncGuid).IsDeleted = true;
						await UpdateAliasesTabAsync();
					}
					break;
				case "Kit":
					if (_view.As<IKitTabStandardItemDetailViewModel>().SelectedKitComponent != null)
					{
						lstKitItems.First(d => d.SyncGuid == _view.As<IKitTabStandardItemDetailViewModel>().SelectedKitComponent.SyncGuid).IsDeleted = true;
                        await UpdateKitItemsAsync();
					}
					break;
				case "Substitutes":
					if (_view.As<ISubstitutesTabStandardItemDetailViewModel>().SelectedSubstitute != null)
					{
						lstSubstitute.First(d => d.SyncGuid == _view.As<ISubstitutesTabStandardItemDetailViewModel>().SelectedSubstitute.SyncGuid).IsDeleted = true;
						await UpdateSubstitutesTabAsync();
					}
					break;
				case "Purchase":
					// Deleting a supplier also marks every cost row of that supplier as deleted,
					// so no cost is left without its supplier.
					if (buttonName == "DelSupp")
					{
						if (_view.As<IPurchaseTabStandardItemDetailViewModel>().SelectedSupplier != null)
						{
							if (lstSuppliers != null && lstSuppliers.Any())
							{
								var suppliderId = _view.As<IPurchaseTabStandardItemDetailViewModel>().SelectedSupplier.SupplierId;
								lstSuppliers.First(d => d.Id == _view.As<IPurchaseTabStandardItemDetailViewModel>().SelectedSupplier.Id).IsDeleted = true;
								_view.As<IPurchaseTabStandardItemDetailViewModel>().LoadSuppliers(lstSuppliers);
								if (lstSupplierCost != null && lstSupplierCost.Any())
								{
									var costs = lstSupplierCost.Where(d => d.SupplierID == suppliderId).ToList();
									if (costs.Any())
									{
                                        foreach (var cost in costs)
                                        {
                                            lstSupplierCost.First(d => d.ID == cost.ID).IsDeleted = true;
                                        }

                                        _view.As<IPurchaseTabStandardItemDetailViewModel>().LoadSupplierCostList(lstSupplierCost);
									}
								}
							}
						}
					}
					else if (buttonName == "DeleteCost")
					{
						if (_view.As<IPurchaseTabStandardItemDetailViewModel>().SelectedSupplierCost != null)
						{
							if (lstSupplierCost != null && lstSupplierCost.Any())
							{
								lstSupplierCost.First(d => d.ID == _view.As<IPurchaseTabStandardItemDetailViewModel>().SelectedSupplierCost.ID).IsDeleted = true;

								_view.As<IPurchaseTabStandardItemDetailViewModel>().LoadSupplierCostList(lstSupplierCost);
							}
						}
					}
					break;
			}
		}

		/// <summary>
		/// Out-of-range rows do nothing. Otherwise the row index, item id and type are taken from
		/// the grid row and the whole form is reinitialised for that item.
		/// </summary>
		protected override Task InitializeByDataRowAsync(int rowIndex)
		{
			if (rowIndex < 0 || rowIndex >= context.GridRows.Length)
			{
				return Task.FromResult(0);
			}

			var row = context.GridRows[context.CurrentRowIndex = rowIndex];
			context.ID = (int)row["ItemID"];
			context.ItemType = (ItemType)row["ItemType"];
			return InitializeAsync(_view, context);
		}

        #endregion

        #region Private Methods

        /// <summary>
        /// Linking a tag-along item requires a non-zero quantity; the parent-item check below
        /// applies the same rule to the parent quantity.
        /// </summary>
        private string ValidateTagAlongQuantity()
		{
			if (_currentItem.TagAlongItem > 0 && _currentItem.TagAlongQuantity == 0)
			{
				return CentralResource.MSG_VAL_TAGALONG_QTY;
			}

			return null;
		}

		private string ValidateParentItemQuantity()
		{
			if (_currentItem.ParentItem > 0 && _currentItem.ParentQuantity == 0)
			{
				return CentralResource.MSG_VAL_CHILD_QTY;
			}

			return null;
		}

		/// <summary>
		/// A null margin is validated as 0. The view decides the rule and the message, and
		/// `validatedField` tells it which edit caused the check.
		/// </summary>
		private string ValidateProfitMargin(string validatedField = "") 
		{
			var profitmargin = (_currentItem.ProfitMargin.HasValue) ? _currentItem.ProfitMargin.Value : 0;
			return _view.ValidateProfitMargin(validatedField, profitmargin);
		}

		/// <summary>
		/// Checks only stores in the current store groups, treating an empty cell as 0. Example:
		/// restock level 5 with reorder point 10 fails, and 10 with 10 passes. Loads the quantity
		/// grid first if the view has none.
		/// </summary>
		private async Task<string> ValidateReorderAndRestockLevelQuantityAsync()
		{
			int storeId = 0;
			double quantity = 0, redordPoint = 0;

			if (_view.StoreQuantity == null)
			{
				await UpdateStoreQuantityTabAsync();
			}

			foreach (DataRow dr in _view.StoreQuantity.Tables[0].Rows)
			{
				storeId = Convert.ToInt32(dr["StoreID"]);
				// Only validate stores that belong to the current store groups
				if (_view.IsValidStoreFromCurrentStoreGroups(storeId))
				{
					quantity = dr["RestockLevel"] == DBNull.Value ? 0 : Convert.ToDouble(dr["RestockLevel"]);
					redordPoint = dr["ReorderPoint"] == DBNull.Value ? 0 : Convert.ToDouble(dr["ReorderPoint"]);
					if (quantity < redordPoint)
					{
						return AppResource.VAL_RESTOCK_LEVEL_MUST_BE_GREATER;
					}
				}
			}

			return null;
		}

		/// <summary>
		/// Turns every sale-price row into three dynamic fields (SalePrice, SaleStartDate,
		/// SaleEndDate) per store, so two stores give six entries. A missing column, an empty
		/// StoreID or any exception returns an empty dictionary, not a partial one.
		/// </summary>
		private IDictionary<string, ItemDynamicField> CopyStoreSalePricesToItemDynamicValues()
		{
			var result = new Dictionary<string, ItemDynamicField>();
			try
			{
				var storeSalePrices = (_view as IStoreSalePricesTabStandardItemDetailViewModel)?.StoreSalePrices;
				if (storeSalePrices == null || storeSalePrices.Tables.Count == 0)
				{
					return result;
				}

				var salePricesTable = storeSalePrices.Tables[0];
				foreach (DataRow row in salePricesTable.Rows)
				{
					if (!salePricesTable.Columns.Contains("StoreID") || row["StoreID"] == DBNull.Value)
					{
						return new Dictionary<string, ItemDynamicField>();
					}

					var storeId = Convert.ToInt32(row["StoreID"]);
					foreach (var fieldName in new[] { "SalePrice", "SaleStartDate", "SaleEndDate" })
					{
						if (!salePricesTable.Columns.Contains(fieldName))
						{
							return new Dictionary<string, ItemDynamicField>();
						}

						result[ItemDynamicField.FieldKey(fieldName, storeId)] = new ItemDynamicField(fieldName, storeId, 0, 0, row[fieldName]);
					}
				}

				return result;
			}
			catch (Exception)
			{
				return new Dictionary<string, ItemDynamicField>();
			}
		}

		#endregion

		#region Services

        private async Task<string> SaveOrGetErrorMessageWithItemAsync()
        {
            // Insert or update is decided before the copy branch below sets ID to 0, so a copy is
            // always inserted.
            bool isInsert = _currentItem.ID == 0 || context.IsCopy;

            var PleaseEnterUniqueCode = AppResource.VAL_ITEMLOOKUPCODEUNIQUE;

            // The checks run in order and return the first failure. The block-sales start date
            // must not be later than the end date.
            if (_currentItem.BlockSalesBeforeDate != null && _currentItem.BlockSalesAfterDate != null &&
                _currentItem.BlockSalesBeforeDate > _currentItem.BlockSalesAfterDate)
            {
                return CentralResource.WKSH_START_DATE_MUST_BE_SMALLER_THAN_END_DATE;
            }

            var message = await ValidateAlias();
            if (!String.IsNullOrEmpty(message))
            {
                return message;
            }

            // A blank lookup code fails unless auto-numbering is on. A Tuple whose Item1 is
            // "Exception" carries the error text in Item2. Otherwise Item2 is the new code, which
            // is shown to the user and used.
            if (string.IsNullOrWhiteSpace(_currentItem.ItemLookupCode))
            {
                if (!_centralConfig.ConfigItemSettings.useAutonumberConfig)
                {
                    return AppResource.VAL_ITEMLOOKUPCODE;
                }

                var x = await _itemsManager.GetNewAutoItemLookupCodeAsync();
                if (x.Item1.Equals("Exception"))
                {
                    return x.Item2;
                }
                MessageBox.Show(AppResource.ITEM_LOOKUP_CODE_HAS_BEEN_ASSIGNED + " "+ x.Item2, AppResource.ITEMLOOKUPCODE, MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                _currentItem.ItemLookupCode = x.Item2;
            }

            // A global voucher has to name a tender.
            if (_currentItem.IsGlobalvoucher && _currentItem.TenderID == 0)
            {
                return CentralResource.MSG_GLOBALITEM_ASSOCIATEDTENDER;
            }

            if (lstSupplierCost != null && lstSupplierCost.Count > 0)
            {
                foreach (var supplierCost in lstSupplierCost)
                {
                    if (!supplierCost.IsDeleted)
                    {
                        // The count includes the entry itself and any match on the six key fields,
                        // deleted or not, so a count above 1 means a duplicate. Each live entry
                        // also needs a start date no later than its end date.
                        var duplicatesIfAny = lstSupplierCost.Where(x =>
                        {
                            if (x.ItemID == supplierCost.ItemID && x.SupplierID == supplierCost.SupplierID &&
                            x.StartingDate == supplierCost.StartingDate && x.CurrencyID == supplierCost.CurrencyID &&
                            x.UOMID == supplierCost.UOMID && x.MinQuantity == supplierCost.MinQuantity)
                            {
                                return true;
                            }

                            return false;
                        });

                        if (duplicatesIfAny != null && duplicatesIfAny.Count() > 1)
                        {
                            return $"Supplier Cost Details \n Following Details are Must be Unique - " +
                                $"\n1) Supplier Code, " +
                                $"\n2) Starting Date, " +
                                $"\n3) Currency Code, " +
                                $"\n4) UOM & " +
                                $"\n5) Min. Qty.";
                        }

                        if (supplierCost.StartingDate != null && supplierCost.EndingDate != null
                            && supplierCost.StartingDate.Value > supplierCost.EndingDate.Value)
                        {
                            return CentralResource.MSG_INVALID_STARTDATE_ENDDATE;
                        }
                    }
                }
            }

            message = await ValidateReorderAndRestockLevelQuantityAsync();
            if (!String.IsNullOrEmpty(message))
            {
                return message;
            }

            message = ValidateTagAlongQuantity();
            if (!String.IsNullOrEmpty(message))
            {
                return message;
            }

            message = ValidateParentItemQuantity();
            if (!String.IsNullOrEmpty(message))
            {
                return message;
            }

            // Load tab info if there's any changes
            if (_currentItem.ID > 0)
            {
                // For a stored item the child tabs are loaded now, if they were not visited, so
                // the saves below work on the real lists. The purchase load only checks and
                // creates no POA record.
                await UpdateSubstitutesTabAsync();
                await UpdateStoreTaxTabAsync();
                await UpdateItemPurchaseTabAsync(true);
                await UpdateAliasesTabAsync();
                await UpdateKitItemsAsync();
            }

            // The child records are gathered for the store-group reference check; the two other
            // lists collect what is passed to the job injected at the end.
            var strGroupRef = new List<Tuple<string, SynchronizableModel>>();
            var parameterObjects = new List<object>();
            var referencedEntities = new List<Tuple<Guid, string>>();

            foreach (var kitItem in lstKitItems)
            {
                strGroupRef.Add(new Tuple<string, SynchronizableModel>("Kit", kitItem));
            }
            foreach (var item in lstSubstitute)
            {
                strGroupRef.Add(new Tuple<string, SynchronizableModel>("Substitute", item));
            }
            foreach (var item in lstSuppliers)
            {
            	strGroupRef.Add(new Tuple<string, SynchronizableModel>("SupplierList", item));
            }

            if (_itemDynamicValues.Count > 0)
            {
                foreach (var item in _itemDynamicValues.Values.Where(o => o.Key == "TaxID"))
                {
                    var tempItemDynamicModel = new ItemDynamicModel { TaxID = (int)item.Value };
                    strGroupRef.Add(new Tuple<string, SynchronizableModel>("ItemDynamic", tempItemDynamicModel));
                }
            }
            
            // A failed store-group check returns an empty string, which the caller treats as a
            // stop without showing an error.
            if (!await StoreGroupReferenceHelper.Instance.CheckStoreGroupReference(CurrentItem, strGroupRef))
            {
                return string.Empty;
            }

            // All database writes for the item and its children run inside this DeferSynchronize
            // scope on DataOperationManager, which is disposed before the insert or update job is
            // injected.
            using (new DeferSynchronize(DataOperationManager))
            {
                // For a copy, each source store's TaxID, ReorderPoint and RestockLevel are copied
                // into the pending dynamic values, unless the checked key is already there. Then
                // ID, last received date and SyncGuid are reset, making this a new item.
                if (context.IsCopy)
                {
                    var objItemModels = await _itemsManager.GetItemDynamicAsyncByItemID(_currentItem);

                    foreach (var kvp in objItemModels)
                    {
                        var copyItemDynamicValues = objItemModels.Where(d => d.StoreID == kvp.StoreID)
                                                                 .Select(d => new { d.TaxID, d.ReorderPoint, d.RestockLevel }).ToDataSet();
                        foreach (DataColumn col in copyItemDynamicValues.Tables[0].Columns)
                        {
                            if (!_itemDynamicValues.ContainsKey(kvp.StoreID + "-" + col.ColumnName))
                            {
                                var value = copyItemDynamicValues.Tables[0].Rows[0][col.ColumnName];
                                _itemDynamicValues[ItemDynamicField.FieldKey(col.ColumnName, kvp.StoreID)] =
                                                                                new ItemDynamicField(col.ColumnName, kvp.StoreID, kvp.ItemID, 0, value);
                            }
                        }
                    }

                    _currentItem.ID = 0;
                    _currentItem.LastReceived = null;
                    _currentItem.SyncGuid = _syncGuidGenerator.GenerateSyncGuid();
                }

                // Every store of the item needs an item dynamic record
                foreach (var store in _currentItem.Stores())
                {
                    // The store of each key is taken from the text before the first '-'. Any store
                    // of the item with no pending value gets a filler field of 0.0, so every store
                    // is included in the dynamic values passed to the job.
                    if (!_itemDynamicValues.Keys.Any(idk => Convert.ToInt32(idk.Split('-')[0]) == store))
                    {
                        object ditemValue = 0.0;
                        await OnUpdateItemDynamicFieldAsync("FakeDynamicField", store, _currentItem.ID, 0, ditemValue);
                    }
                }
                // Extended properties are saved before the margin check and the item save.
                ExtendedModelHelper.SaveExtendedProperties(extendedObject);

                message = ValidateProfitMargin();
                if (!String.IsNullOrEmpty(message))
                {
                    return message;
                }

                var itemStoreSalePriceFieldValues = CopyStoreSalePricesToItemDynamicValues();

                // Save item first to Item master
                if (await _itemsManager.TrySaveItemAsync(_currentItem, extendedObject, _currentQuantityDiscount, itemStoreSalePriceFieldValues) == SaveItemStatus.DuplicateItemCode)
                {
                    // A duplicate lookup code stops the save here, before any child list is
                    // written.
                    message = PleaseEnterUniqueCode;
                    return message;
                }

                // Save Aliases
                foreach (var aliasModel in lstalias)
                {
                    // Each child record gets ItemID and Stores from `_currentItem` after the item
                    // save. Deleted entries are removed, and the others are inserted when ID is 0
                    // or updated.
                    aliasModel.ItemID = _currentItem.ID;
                    aliasModel.Stores = _currentItem.Stores;

                    if (aliasModel.IsDeleted)
                    {
                        await _itemsManager.DeleteAliasAsync(aliasModel);
                    }
                    else
                    {
                        if (aliasModel.ID == 0)
                        {
                            await _itemsManager.InsertAliasAsync(aliasModel, false);
                        }
                        else
                        {
                            await _itemsManager.UpdateAliasAsync(aliasModel, false);
                        }

                        parameterObjects.Add(aliasModel);
                    }
                }

                // Save Substitutes
                foreach (var substituteModel in lstSubstitute)
                {
                    substituteModel.Stores = _currentItem.Stores;
                    substituteModel.ItemID = _currentItem.ID;
                    if (substituteModel.IsDeleted)
                    {
                        await _itemsManager.DeleteSubstituteAsync(substituteModel);
                    }
                    else
                    {
                        if (context.IsCopy)
                        {
                            substituteModel.ID = 0;
                        }
                        if (substituteModel.ID == 0)
                        {
                            await _itemsManager.AddSubstituteAsync(substituteModel);
                        }
                        // The substitute item's SyncGuid goes to the job as a referenced entity.
                        Guid subItemGuid = await _miscQueries.GetSyncGuidAsync("Item", substituteModel.SubstituteItemID);
                        referencedEntities.Add(new Tuple<Guid, string>(subItemGuid, "Item"));
                        parameterObjects.Add(substituteModel);
                    }
                }

                // Save Kit Components
                foreach (var kitComp in lstKitItems)
                {
                    kitComp.KitItemID = _currentItem.ID;
                    kitComp.Stores = _currentItem.Stores;
                    if (kitComp.IsDeleted)
                    {
                        await _itemsManager.DeleteKitComponentAsync(kitComp);
                    }
                    else
                    {
                        if (context.IsCopy)
                        {
                            kitComp.ID = 0;
                            kitComp.SyncGuid = _syncGuidGenerator.GenerateSyncGuid();
                        }

                        if (kitComp.ID == 0)
                        {
                            await _itemsManager.InsertKitComponentItemAsync(kitComp);
                        }
                        else
                        {
                            await _itemsManager.UpdateKitComponentItemAsync(kitComp);
                        }
                        parameterObjects.Add(kitComp);
                    }
                }


                // Save Supplier List
                foreach (var slEntry in lstSuppliers)
                {
                    // A null reorder number is saved as an empty string.
                    if (slEntry.ReorderNumber == null)
                    {
                        slEntry.ReorderNumber = "";
                    }

                    slEntry.ItemId = _currentItem.ID;
                    slEntry.Stores = _currentItem.Stores;
                    if (context.IsCopy)
                    {
                        slEntry.Id = 0;
                        slEntry.SyncGuid = _syncGuidGenerator.GenerateSyncGuid();
                    }
                    if (slEntry.IsDeleted)
                    {
                        // When the deleted supplier is the item's current supplier, the item's
                        // SupplierID is cleared and saved before the supplier row is removed.
                        if (_currentItem.SupplierID == slEntry.SupplierId)
                        {
                            _currentItem.SupplierID = 0;
                            await _itemsManager.UpdateItemForSupplierID(_currentItem);
                        }

                        await _itemsManager.DeleteSupplierList(slEntry, true);
                    }
                    else
                    {
                        if (slEntry.Id == 0)
                        {
                            await _itemsManager.InsertIntoSupplierList(slEntry, false);
                        }
                        else
                        {
                            await _itemsManager.UpdateSupplierListAsync(slEntry, false);
                        }

                        parameterObjects.Add(slEntry);
                    }
                }

                // Save Supplier Cost
                foreach (var sCost in lstSupplierCost)
                {
                    sCost.ItemID = _currentItem.ID;
                    sCost.Stores = _currentItem.Stores;
                    if (context.IsCopy)
                    {
                        sCost.ID = 0;
                        sCost.SyncGuid = _syncGuidGenerator.GenerateSyncGuid();
                    }
                    if (sCost.IsDeleted)
                    {
                        await _itemsManager.DeleteSupplierCostList(sCost, true);
                    }
                    else
                    {
                        if (sCost.ID == 0)
                        {
                            await _itemsManager.InsertIntoSupplierCostList(sCost, false);
                        }
                        else
                        {
                            await _itemsManager.UpdateSupplierCostListAsync(sCost, false);
                        }

                        parameterObjects.Add(sCost);
                    }
                }

                // Save POAItemModel
                if (_currentPOAItem != null)
                {
                    _currentPOAItem.HQId = 0;
                    _currentPOAItem.ID = this.CurrentItem.ID;
					_currentPOAItem.Stores = _currentItem.Stores;

					// The POA record shares the item's ID. It is inserted when no record with that
					// ID exists yet and updated otherwise.
					if (!await _itemsManager.HasOtherPOAItemWithSameIDAsync(_currentPOAItem.ID))
                    {
                        await _itemsManager.InsertIntoUOMAsync(_currentPOAItem);
                    }
                    else
                    {
                        await _itemsManager.UpdateUOMAsync(_currentPOAItem);
                    }

                    parameterObjects.Add(_currentPOAItem);
                }
            }
            parameterObjects.Add(extendedObject);

            // HQID mirrors the item ID before the job is queued.
            _currentItem.HQID = _currentItem.ID;
            // Inject Jobs
            if (isInsert)
            {
                // The pending dynamic values, the referenced substitute items and every saved
                // child record go to one insert or update job.
                await _itemsManager.InsertItemJobAsync(_currentItem, _itemDynamicValues, referencedEntities, parameterObjects.ToArray());
            }
            else
            {
                await _itemsManager.UpdateItemJobAsync(_currentItem, _itemDynamicValues, referencedEntities, parameterObjects.ToArray());
            }

            // Here the message holds the profit margin check result, null or empty on success,
            // which the caller reads as no error.
            return message;
		}

        #region Methods for New and Edit
        /// <summary>
        /// Blank aliases are rejected first; the rest is checked by
        /// GetErrorMessageWithAliasNameAsync, which can restore a deleted alias as a side effect.
        /// </summary>
        public async Task<string> TrySaveAliasOrGetErrorMessageAsync(int aliasId, string alias)
		{
			if (string.IsNullOrEmpty(alias))
			{
				return AppResource.LBL_ALIAS + " " + CentralResource.MSG_BLANK_NOTALLOW;
			}

			var message = await GetErrorMessageWithAliasNameAsync(aliasId, alias);
			if (message != null)
			{
				return message;
			}

			return null;
		}

		/// <summary>
		/// If the validation restored a deleted alias with the same name, the Any check finds it
		/// and no second entry is added. Otherwise a new alias with ID 0 is added and inserted at
		/// save.
		/// </summary>
		public async Task<string> AddNewAliasOrGetErrorMessageAsync(string alias)
		{
			var message = await GetErrorMessageWithAliasNameAsync(0, alias);
			if (message != null)
			{         
				return message;
			}

			if (!lstalias.Any(a => a.Alias.Equals(alias, StringComparison.OrdinalIgnoreCase)))
			{
				lstalias.Add(new AliasModel { ID = 0, ItemID = _currentItem.ID, Alias = alias, SyncGuid = _syncGuidGenerator.GenerateSyncGuid() });
			}

            _view.As<IAliasesTabStandardItemDetailViewModel>().RefreshAliasList();
			await UpdateAliasesTabAsync();
			return null;
		}

		/// <summary>
		/// The substitute's details are fetched before validation, so the query runs even when the
		/// add is rejected. A substitute cannot be the item itself or already be in the list.
		/// </summary>
		public async Task<string> AddNewSubstituteOrGetErrorMessageAsync(int itemId, int substituteItemId)
		{
			var subsummary = await _itemsManager.GetSubstitutesDetailsFromItemAsync(substituteItemId);

			var message = GetErrorMessageAddingSubstitute(itemId, substituteItemId);
			if (message != null)
			{
				return message;
			}

			lstSubstitute.Add(new SubstituteSummary { ItemID = itemId, SubstituteItemID = substituteItemId, ItemLookupCode = subsummary.ItemLookupCode, Description = subsummary.Description, SyncGuid = _syncGuidGenerator.GenerateSyncGuid(), Price = subsummary.Price });
			await UpdateSubstitutesTabAsync();
			return null;
		}

		public async Task RemoveParentItemAsync()
		{
			_currentItem.ParentItem = 0;

			await UpdateSpecialTabAsync();
		}

		public async Task RemoveTagAlongItemAsync()
		{
			_currentItem.TagAlongItem = 0;

			await UpdateSpecialTabAsync();
		}

		/// <summary>
		/// An invalid path clears the picture on both the item and the view. A valid file is copied
		/// by ImageHelper, and the returned path is what gets stored.
		/// </summary>
		public async Task CopyFileAndGetNewFilePathAsync(string filePath)
		{
			if (!ValidatePicturePath(filePath))
			{
				_currentItem.PictureName = string.Empty;
				_view.As<ISpecialTabStandardItemDetailViewModel>().Picture = string.Empty;
				return;
			}

			var copiedPath = await ImageHelper.CopyFileAndGetNewFilePathAsync(filePath);
			_currentItem.PictureName = copiedPath;
			_view.As<ISpecialTabStandardItemDetailViewModel>().Picture = copiedPath;
		}

		public Task TryRemoveItemPictureAsync()
		{
			_currentItem.PictureName = null;
			_view.As<ISpecialTabStandardItemDetailViewModel>().Picture = null;
			return Task.FromResult(0);
		} 

		public Task RemoveItemMessage()
		{ 
			_currentItem.ItemMessage = null;
			_view.As<ISpecialTabStandardItemDetailViewModel>().ItemMessageId = 0;
			return Task.FromResult(0);
		}

		/// <summary>
		/// Every per-store field edit ends up here. A TaxID change is also recorded in
		/// `_storeTaxUpdated` so RefreshProfitMarginAsync recomputes margins for that store.
		/// </summary>
		public Task OnUpdateItemDynamicFieldAsync(string key, int storeID, int itemID, int itemDynamicID, object value)
		{
			if (key == "TaxID")
			{
				_storeTaxUpdated[storeID] = Convert.ToInt32(value);
			}

			_itemDynamicValues[ItemDynamicField.FieldKey(key, storeID)] = new ItemDynamicField(key, storeID, itemID, itemDynamicID, value);
			return Task.FromResult(0);
		}

		#endregion

		/// <summary>
		/// Counts every entry, including those marked deleted, so a deleted substitute also blocks
		/// adding the same item again.
		/// </summary>
		private string GetErrorMessageAddingSubstitute(int itemId, int substituteItemId)
		{
			if (itemId == substituteItemId)
			{
				return CentralResource.MSG_DIFF_SUBSTITUTE;
			}

			if (lstSubstitute.Count(d => d.SubstituteItemID == substituteItemId) > 0)
			{
				return AppResource.ITEM_SUBSTITUTE_DUPLICATE_MSG;
			}

			return null;
		}

		/// <summary>
		/// The order matters: blank, then equal to the lookup code (exact case), then restoring a
		/// deleted alias with the same name ignoring case (returns null), then a duplicate in the
		/// list (exact case, excluding aliasId itself), then a duplicate alias or lookup code in
		/// the database.
		/// </summary>
		private async Task<string> GetErrorMessageWithAliasNameAsync(int aliasId, string alias)
		{
			if (string.IsNullOrWhiteSpace(alias))
			{
				return String.Format(CentralResource.MSG_BLANK_NOTALLOW, AppResource.LBL_ALIAS);
			}

			var view = _view as IGeneralTabStandardItemDetailViewModel;

			if (view != null && !(string.IsNullOrWhiteSpace(view.ItemLookupCode)) && alias.Equals(view.ItemLookupCode))
			{
				return AppResource.VAL_ALIAS_DIFFERENT_THAN_LOOKUPCODE;
			}

			if (lstalias.Count > 0)
			{
				var aliasToShowAgain = lstalias.FirstOrDefault(a => a.Alias.Equals(alias, StringComparison.OrdinalIgnoreCase) && a.IsDeleted);
				if (aliasToShowAgain != null)
				{
					aliasToShowAgain.IsDeleted = false;
					return null;
				}
				if (lstalias.Where(x => x.Alias == alias && (aliasId == 0 || (aliasId > 0 && (x.ID != aliasId)))).Count() > 0)
				{
					return AppResource.VAL_DUPLICATEALIAS;
				}
			}

			if (await _itemsManager.HasOtherAliasOrItemLookupCodeAsync(aliasId, alias))
			{
				return AppResource.VAL_DUPLICATEALIAS;
			}

			return null;
		}

		/// <summary>
		/// Only active custom properties become extended properties; the name serves as both
		/// property name and display name.
		/// </summary>
		private async Task<IEnumerable<PropData>> GetExtendedPropertiesFromItemCustomPropertiesAsync()
		{
			var customProps = await _itemCustomPropertyQueries.GetItemCustomPropertiesAsync();

			var extendedData = new List<PropData>();

			foreach (var cp in customProps.Where(x => x.Inactive == false))
			{
				var pd = new PropData { PropertyName = cp.Name, DisplayName = cp.Name, PropertyType = GetPropertyType(cp.Type), ItemCustomPropertyType = GetItemCustomPropertyName(cp.Type), ItemCustomPropertyListValue = cp.ListValue};
				extendedData.Add(pd);
			}

			return extendedData;
		}

		/// <summary>
		/// Maps the custom property type number to a CLR type: 0 text, 1 DateTime, 2 and 3 decimal,
		/// 4 bool, 5 ArrayList. Unknown numbers fall back to string.
		/// </summary>
		private Type GetPropertyType(int typeNum)
		{
			Type propType;

			switch (typeNum)
			{
				case 0:
					propType = typeof(string);
					break;
				case 1:
					propType = typeof(DateTime);
					break;
				case 2:
				case 3:
					propType = typeof(decimal);
					break;
				case 4:
					propType = typeof(bool);
					break;
				case 5:
					propType = typeof(ArrayList);
					break;
				default:
					propType = typeof(string);
					break;
			}

			return propType;
		}

		/// <summary>
		/// Display label for the same type numbers; an unknown number gives an empty string.
		/// </summary>
		private string GetItemCustomPropertyName(int typeNum)
		{
			var propType = string.Empty;
			switch (typeNum)
			{
				case 0:
					propType = "Text";
					break;
				case 1:
					propType = "Date";
					break;
				case 2:
					propType = "Price";
					break;
				case 3:
					propType = "Number";
					break;
				case 4:
					propType = "Checkbox(Boolean)";
					break;
				case 5:
					propType = "List";
					break;
			}
			return propType;
		}

		/// <summary>
		/// Runs the database duplicate check for every alias in the list, deleted ones included,
		/// and returns the first failure. Empty string means none, which callers test with
		/// IsNullOrEmpty.
		/// </summary>
		private async Task<string> ValidateAlias()
		{
			var message = string.Empty;

			foreach (var alias in lstalias)
			{
				if (await _itemsManager.HasOtherAliasOrItemLookupCodeAsync(alias.ID, alias.Alias))
				{
					message = AppResource.VAL_DUPLICATEALIAS;
					break;
				}
			}

			return message;
		}

		/// <summary>
		/// Gets the id and name.
		/// </summary>
		/// <typeparam name="T"></typeparam>
		/// <param name="id">The identifier.</param>
		/// <returns></returns>
		private static IdAndName GetIdAndName<T>(T id) where T : struct
		{
			// Boxes and then unboxes to int, which works for int and for int-based enums; ToString
			// gives the enum member name as the label.
			return new IdAndName((int)(object)id, id.ToString());
		}

		/// <summary>
		/// Gets the id and name.
		/// </summary>
		/// <typeparam name="T"></typeparam>
		/// <param name="id">The identifier.</param>
		/// <param name="text">The text.</param>
		/// <returns></returns>
		private static IdAndName GetIdAndName<T>(T id, string text) where T : struct
		{
			// Same cast with an explicit label, used where the label differs from an enum name or
			// the id is a plain number.
			return new IdAndName((int)(object)id, text);
		}

		#endregion

		#region Supplier List Tab

		/// <summary>
		/// Returns empty string both for null input and for success. A supplier already in the
		/// list, even one marked deleted, returns the duplicate message instead.
		/// </summary>
		public string AddSupplier(SupplierModel supplier)
		{
			if (supplier == null)
			{
				return string.Empty;
			}

			if (lstSuppliers.SingleOrDefault(sl => sl.SupplierId == supplier.ID) != null)
			{
				return AppResource.VAL_FOR_DUPLICATE_SUPPLIER;
			}

			SupplierListViewModel slvm = new SupplierListViewModel()
			{
				SupplierId = supplier.ID,
				ItemId = this._currentItem.ID,
				SupplierName = supplier.SupplierName,
				SupplierCode = supplier.Code,
				CurrencyID = supplier.CurrencyID,
				SyncGuid = _syncGuidGenerator.GenerateSyncGuid()
			};
			lstSuppliers.Add(slvm);

			this._view.As<IPurchaseTabStandardItemDetailViewModel>().LoadSuppliers(lstSuppliers);
			this._view.As<IPurchaseTabStandardItemDetailViewModel>().RefreshSupplierList();
			return string.Empty;
		}
		#endregion

		#region Supplier Cost tab
		/// <summary>
		/// ItemID and a new SyncGuid are set first because ItemID is part of the key. A live row
		/// with the same six key values triggers a warning box, and the cost is not added.
		/// </summary>
		public void AddSupplierCost(SupplierCostViewModel supplCost)
		{
			if (supplCost == null)
			{
				return;
			}

			supplCost.ItemID = this._currentItem.ID;
			supplCost.SyncGuid = _syncGuidGenerator.GenerateSyncGuid();

			// The key fields are compared as boxed values with SequenceEqual, so each pair must be
			// equal by Equals.
			object[] checkExists = { supplCost.ItemID, supplCost.SupplierID, supplCost.StartingDate, supplCost.CurrencyID, supplCost.UOMID, supplCost.MinQuantity};

			foreach (SupplierCostViewModel scv in lstSupplierCost)
			{
				if (!scv.IsDeleted)
				{
					object[] checkExisting = { scv.ItemID, scv.SupplierID, scv.StartingDate, scv.CurrencyID, scv.UOMID, scv.MinQuantity };

					if (checkExisting.SequenceEqual(checkExists))
					{
						MessageBox.Show(String.Format("Following Details are Must be Unique - \n1) Supplier Code, \n2) Starting Date, \n3) Currency Code, \n4) UOM & \n5) Min. Qty."), "Supplier Cost Details", MessageBoxButtons.OK, MessageBoxIcon.Warning);
						return;
					}
				}
			}

			lstSupplierCost.Add(supplCost);

			this._view.As<IPurchaseTabStandardItemDetailViewModel>().LoadSupplierCostList(lstSupplierCost);
			this._view.As<IPurchaseTabStandardItemDetailViewModel>().RefreshSupplierCostList();
		}
		#endregion

		#region Supplier tab: Primary Supplier Check
		/// <summary>
		/// Compares by reference: the passed record becomes primary and sets the item's SupplierID;
		/// every other entry is set to 0.
		/// </summary>
		public void SetPrimarySupplier(SupplierListViewModel SelectedSupp)
		{
			foreach (SupplierListViewModel sl in lstSuppliers)
			{
				if ((sl == SelectedSupp))
				{
					sl.Primary = 1;
					_currentItem.SupplierID = SelectedSupp.SupplierId;
				}
				else
				{
					sl.Primary = 0;
				}
			}

			this._view.As<IPurchaseTabStandardItemDetailViewModel>().LoadSuppliers(lstSuppliers);
			this._view.As<IPurchaseTabStandardItemDetailViewModel>().RefreshSupplierList();
		}
		#endregion

		#region Supplier tab: Local cost
		/// <summary>
		/// Local cost = cost / exchange rate. Example: cost 110 at rate 1.1 gives local 100.
		/// Currency 0 copies the value unchanged. This is async void, so callers cannot await the
		/// result.
		/// </summary>
		public async void SetSupplierLocalCost(SupplierListViewModel slrec)
		{
			if (slrec.CurrencyID == 0)
			{
				slrec.LocalCost = slrec.Cost;
			}
			else
			{
				await this.LoadSupplierExchangeRate(slrec);
				slrec.LocalCost = slrec.Cost / (decimal)slrec.ExchangeRate.Value;
			}
		}

		public async void SetCostFromSupplierLocalCost(SupplierListViewModel slrec)
		{
			if (slrec.CurrencyID == 0)
			{
				slrec.Cost = slrec.LocalCost;
			}
			else
			{
				await this.LoadSupplierExchangeRate(slrec);
				slrec.Cost = slrec.LocalCost * (decimal)slrec.ExchangeRate.Value;
			}
		}

		/// <summary>
		/// The rate is looked up once per record and kept on it. A stored rate of 0 becomes 1.0,
		/// which leaves the value unchanged and avoids dividing by zero.
		/// </summary>
		private async Task LoadSupplierExchangeRate(SupplierListViewModel slrec)
		{
			if (!slrec.ExchangeRate.HasValue)
			{
				var cm = await this._currencyQueries.GetCurrencyByIdAsync(slrec.CurrencyID);
				if (cm != null)
				{
					slrec.ExchangeRate = cm.ExchangeRate;
				}
			}
			if (slrec.ExchangeRate == 0.0)
			{
				slrec.ExchangeRate = 1.0;
			}
		}
		#endregion

		#region Supplier Cost Tab: Local Cost
		/// <summary>
		/// The supplier-cost grid uses the same conversion on UnitCost; the reverse method
		/// multiplies, so local 100 at rate 1.1 gives a unit cost of 110.
		/// </summary>
		public async void SetSupplierCostLocalCost(SupplierCostViewModel slrec)
		{
			if (slrec.CurrencyID == 0)
			{
				slrec.LocalCost = slrec.UnitCost;
			}
			else
			{
				await this.LoadSupplierCostExchangeRate(slrec);
				slrec.LocalCost = slrec.UnitCost / (decimal)slrec.ExchangeRate.Value;
			}
		}

		public async void SetCostFromSupplierCostLocalCost(SupplierCostViewModel slrec)
		{
			if (slrec.CurrencyID == 0)
			{
				slrec.UnitCost = slrec.LocalCost;
			}
			else
			{
				await this.LoadSupplierCostExchangeRate(slrec);
				slrec.UnitCost = slrec.LocalCost * (decimal)slrec.ExchangeRate.Value;
			}
		}

		private async Task LoadSupplierCostExchangeRate(SupplierCostViewModel slrec)
		{
			if (!slrec.ExchangeRate.HasValue)
			{
				var cm = await this._currencyQueries.GetCurrencyByIdAsync(slrec.CurrencyID);
				if (cm != null)
				{
					slrec.ExchangeRate = cm.ExchangeRate;
				}
			}

			if (slrec.ExchangeRate == 0.0)
			{
				slrec.ExchangeRate = 1.0;
			}
		}
		#endregion

		#region IdAndName and Codeand Name Updates
		public async Task<IEnumerable<CurrencyModel>> GetIdAndNameOfCurrency()
		{
			return await _currencyQueries.GetCurrenciesAsync();
		}

		public async Task<IEnumerable<IdAndName>> GetIdAndNameOfUOM()
		{
			return await _miscQueries.GetIDCodeNameForPurchaseUOMAsync();
		}

        /// <summary>
        /// Single-tax margin for one price and cost pair, passed straight to the calculator.
        /// </summary>
        public async Task<double> CalculateProfitMarginAsync(int itemTaxId, decimal price, decimal cost)
        {
            return _taxProfitMarginCalc.GetProfitMarginAsync(itemTaxId, price, cost);
        }
		#endregion

		#region ProfitMargin
		/// <summary>
		/// Runs only under VAT and only after a store tax change. It recomputes the margin of each
		/// store price row whose store's tax changed, then the item margin, and clears the record
		/// of changed taxes.
		/// </summary>
		public async Task RefreshProfitMarginAsync()
		{
			if (!_centralConfig.Options.UseValueAddedTax)
			{
				return;
			}

			if (_storeTaxUpdated.Count() > 0)
			{
                if (_view.StorePrices != null)
				{
					foreach (var storePricesRow in _view.StorePrices.Tables[0].AsEnumerable().Where(s => _storeTaxUpdated.ContainsKey(s.Field<int>("StoreID"))))
					{
                        storePricesRow["ProfitMargin"] = _taxProfitMarginCalc.GetProfitMarginAsync(_storeTaxUpdated[Convert.ToInt32(storePricesRow["StoreID"])],
                        	Convert.ToDecimal(storePricesRow["Price"]), Convert.ToDecimal(storePricesRow["Cost"]));
					}
				}
				var current = await CalculateProfitMarginAsync();
				_view.ProfitMargin = _currentItem.ProfitMargin = current;
				_storeTaxUpdated.Clear();
			}

			await Task.FromResult(0);
		}

        /// <summary>
        /// Sets the item price from VAT profit margin
        /// </summary>
        /// <param name="profitMargin">VAT margin</param>
        /// <returns></returns>
        public async Task CalculatePriceFromProfitMarginAsync(double? profitMargin)
        {
            // A null margin clears the price. Otherwise tax ids are collected from the item's
            // store taxes as in CalculateProfitMarginAsync, and a price is derived from the margin
            // and cost.
            if (!profitMargin.HasValue)
            {
                _view.Price = Decimal.Zero;
                return;
            }

            if (_view.StoreTaxes == null)
            {
                await UpdateStoreTaxTabAsync();
            }

            var taxes = new ConcurrentBag<int>();
            var stores = (_currentItem as IEntityStoreGroupAssociatedStores)?.Stores?.Invoke();
            if (stores != null && stores.Count() > 0)
            {
                _view.StoreTaxes.Tables[0].AsEnumerable().Where(stax => stores.Any(x => x == stax.Field<int>("StoreID"))).AsParallel().ForAll(dr =>
                {
                    if (stores.Contains(dr.Field<int>("StoreID")))
                    {
                        taxes.Add(dr.Field<int>("TaxID"));
                    }
                });
            }

            var priceNProfitMargin = await _taxProfitMarginCalc.CalculatePriceFromProfitMarginAsync(taxes, profitMargin.Value, _currentItem.Cost, _itemTaxValue);
            // The average tax depends on the price and the price depends on the tax, so the loop
            // recomputes both until two passes give the same margin, updating the item and view
            // each pass.
            if(priceNProfitMargin.Item2 != _currentItem.ProfitMargin)
            {
                double? prevProfitMargin;
                do
                {
                    _itemTaxValue = await _taxProfitMarginCalc.GetAvgTaxValueAsync(taxes, priceNProfitMargin.Item1, _currentItem.Cost);
                    prevProfitMargin = priceNProfitMargin.Item2;
                    _currentItem.Price = priceNProfitMargin.Item1;
                    _view.Price = priceNProfitMargin.Item1;
                    _view.ProfitMargin = _currentItem.ProfitMargin = (priceNProfitMargin.Item2);
                    priceNProfitMargin = await _taxProfitMarginCalc.CalculatePriceFromProfitMarginAsync(taxes, _currentItem.ProfitMargin.Value, _currentItem.Cost, _itemTaxValue);
                    _itemTaxValue = await _taxProfitMarginCalc.GetAvgTaxValueAsync(taxes, priceNProfitMargin.Item1, _currentItem.Cost);
                    _view.ProfitMargin = _currentItem.ProfitMargin = (priceNProfitMargin.Item2);
                    _view.Price = _currentItem.Price = priceNProfitMargin.Item1;
                } while (prevProfitMargin != priceNProfitMargin.Item2);
            }
        }

		/// <summary>
		/// Writes one value into that column of every store price row, loading the grid first if
		/// needed; an unknown column is ignored. The sale price method below does the same for the
		/// sale price grid.
		/// </summary>
		public async Task RecordPriceChangeAsync(string fieldName, object value)
		{
			if (_view.StorePrices == null)
			{
				// Initialize
				await UpdateStorePricesTabAsync();
			}

			if (!_view.StorePrices.Tables[0].Columns.Contains(fieldName))
			{
				return;
			}

			foreach (DataRow r in _view.StorePrices.Tables[0].Rows)
			{
				r[fieldName] = value;
			}             
		}

		public async Task RecordSalePriceChangeAsync(string fieldName, object value)
		{
			if (_view.StoreSalePrices == null)
			{
				// Initialize
				await UpdateStoreSalePricesTabAsync();
			}

			if (!_view.StoreSalePrices.Tables[0].Columns.Contains(fieldName))
			{
				return;
			}

			foreach (DataRow r in _view.StoreSalePrices.Tables[0].Rows)
			{
				r[fieldName] = value;
			}
		}

		public void ResetProfitMarginOnView()
		{
			_view.ProfitMargin = null;
		}

		/// <summary>
		/// Returns 0 when the currency is not found.
		/// </summary>
		public async Task<int> GetCurrencyLocaleID(int currencyID)
		{
			var cm = await _currencyQueries.GetCurrencyByIdAsync(currencyID);
			if (cm != null)
			{
				return cm.LocaleID;
			}

			return 0;
		}
		#endregion
		#region Private Methods
		/// <summary>
		/// Checks run in order: special characters fail with no message, a path over 260 characters
		/// or a file name over 50 fails with a warning, and the extension must be .BMP, .JPG, .GIF
		/// or .PNG in any case, so "a.jpg" passes.
		/// </summary>
		private bool ValidatePicturePath(string picturePath)
		{
			if (StringHelper.IsExistSpecialChar(picturePath))
			{
				return false;
			}

			if (picturePath.Length > MAX_PICTURE_FILE_PATH_LENGTH)
			{
				MessageBox.Show(string.Format(AppResource.VAL_MAX_LENGTH_PICTURE_PATH, MAX_PICTURE_FILE_PATH_LENGTH), AppResource.APP_PRODCT_NAME, MessageBoxButtons.OK, MessageBoxIcon.Warning);

				return false;
			}

			if (Path.GetFileName(picturePath).Length > MAX_PICTURE_FILE_NAME_LENGTH)
			{
				MessageBox.Show(string.Format(AppResource.VAL_MAX_LENGTH_PICTURE_NAME, MAX_PICTURE_FILE_NAME_LENGTH), AppResource.APP_PRODCT_NAME, MessageBoxButtons.OK, MessageBoxIcon.Warning);

				return false;
			}

			var fileExtension = Path.GetExtension(picturePath);

			var acceptedFileFormats = new List<string> { ".BMP", ".JPG", ".GIF", ".PNG" };

			if (!acceptedFileFormats.Contains(fileExtension, StringComparer.OrdinalIgnoreCase))
			{
				return false;
			}

			return true;
		}
		#endregion
    }
}
