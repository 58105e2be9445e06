/*
 * Drives the detail form of an item creation wizard. It fills a view model's lookup lists and
 * fields from a wizard record, keeps the shown costs in step with the supplier's currency,
 * recalculates costs and prices from configured formulas, validates the entries and writes the
 * record back. InitializeAsync must run first, because it sets the view, the currency and the base
 * helper that later calls use. Data moves from the record to the view in
 * AssignViewFromCurrentItemFieldsAsync and back in AssignCurrentICWFieldsFromView, which
 * TryGetErrorMessageAsync calls before any check runs. The view's form mode decides whether a
 * second item model (mode 1) or an item class with dimensions (mode 2) is built and validated
 * alongside the main record. The shared currency field is read by both exchange helpers: they
 * divide by its rate when going to local currency and multiply when coming back.
 */
using Infragistics.Win.UltraWinGrid;
using MELDADEX.APP.Core.Shared;
using MELDADEX.APP.Resources;
using MELDADEX.Central.Manager.Interfaces;
using MELDADEX.Central.Manager.Interfaces.Data;
using MELDADEX.Central.Manager.Interfaces.Extensions;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Models;
using MELDADEX.Central.Models.Enums;
using MELDADEX.Central.Models.Interface;
using MELDADEX.Central.Models.Item;
using MELDADEX.RMSPOP.Forms;
using MELDADEX.Store.Core.EntityFramework;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using MELDADEX.RMS.AR.Forms;
namespace MELDADEX.Central.Manager.UiControllers {

    public sealed class ItemsCreationWizardDetailController : BaseDetailController<MaskDetailContex>
    {
        /// <summary>
        /// Dimension data for the matrix form. TryGetErrorMessageAsync stores it, and
        /// AssignCurrentICWFieldsFromView reads it in form mode 2, so it must be set before that
        /// copy runs.
        /// </summary>
        private DimensionsICWContext _DimnesionContext;
        /// <summary>
        /// Wizard settings built from the queries in the constructor. They decide which fields are
        /// mandatory, the default tax and barcode, the cost formulas, the text masks and whether
        /// costs are shown in supplier currency.
        /// </summary>
        private ICW_ConfigController ICW_Config;
        /// <summary>
        /// The wizard record being edited. It is loaded for a negative context ID, created new
        /// otherwise, and refreshed from the view before validation.
        /// </summary>
        private ItemCreationWizardModel _CurrentICW;
        /// <summary>
        /// Holds the record named by ParentItem when an existing record is loaded. It is replaced
        /// by a model built from the second column of view fields when form mode 1 is copied from
        /// the view.
        /// </summary>
        private ItemCreationWizardModel _ChildICW;
        /// <summary>
        /// Item class for form mode 2, loaded from ItemClassID or rebuilt from the view and the
        /// dimension context. ValidateMatrixAsync reads it without a null check, so it must be
        /// built first.
        /// </summary>
        private ICW_ItemClassModel _ICWItemClass;
        private IItemCreationWizardDetailViewModel _view;
        private readonly ISyncGuidGenerator _syncGuidGenerator;
        private readonly IMiscellaneousQueries _miscQueries;
        private readonly IItemCreationWizardQueries _Queries;
        private readonly IItemCreationWizardCommands _itemCommands;
        private readonly IItemsManager _itemsManager;
        private readonly IDataProvider _data;
        private readonly ICurrencyQueries _currencyQueries;
        /// <summary>
        /// Currency that every cost conversion uses. It is null until SetCurrencey runs, and an ID
        /// of 0 or an exchange rate of 0 makes values pass through unconverted.
        /// </summary>
        private CurrencyModel currency;
        /// <summary>
        /// Helper created in InitializeAsync around _CurrentICW. It converts the record for the
        /// store group check and looks up duplicate lookup codes.
        /// </summary>
        private ItemsCreationWizardControllerBase oICWBase;
        /// <summary>
        /// User field definitions loaded by FillUserFields. SetUserFields reads them and returns
        /// early while they are still null.
        /// </summary>
        private List<borUserField> UserFields;
        /// <summary>
        /// Replaced by a new parser on every CalcExpression call, so no constants carry over from
        /// one formula to the next.
        /// </summary>
        private ExpressionParser oParser;
        private readonly IDistributedDataOperationManager dataOperationManager;

        /// <summary>
        /// Item types offered by the view. Ids come from the enum values, except the entry with the
        /// literal 7. AssignViewFromCurrentItemFieldsAsync uses index 0 as the default for new
        /// records, so the Standard entry's position sets that default.
        /// </summary>
        private readonly IdAndName[] _itemTypes = new IdAndName[]
        {
            GetIdAndName(ItemType.Standard),
            GetIdAndName(ItemType.Matrix),
            GetIdAndName(ItemType.Assembly),
            GetIdAndName(ItemType.Serialized),
            GetIdAndName(ItemType.Voucher),
            GetIdAndName(7, "Non-Inventory"),
            GetIdAndName(ItemType.Weighed)
        };

        /// <summary>
        /// Barcode formats offered by the view, keyed by the integer that the record stores in
        /// BarcodeFormat and the view shows as BarcodeFormatID.
        /// </summary>
        public static readonly IdAndName[] Barcodes = new IdAndName[]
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

        /// <summary>
        /// Stores the injected services and builds only the config controller. The view, the
        /// currency and the base helper stay null until InitializeAsync runs.
        /// </summary>
        public ItemsCreationWizardDetailController(
                    IMiscellaneousQueries miscQueries,
                    IDataProvider data,
                    ISyncGuidGenerator syncGuidGenerator,
                    IItemCreationWizardQueries Queries,
                    IItemCreationWizardCommands itemCommands,
                    IItemsManager itemsManager,
                     ICurrencyQueries currencyQueries,
                    IDistributedDataOperationManager dataOperationManager)
        {
            _data = data;
            _Queries = Queries;
            _miscQueries = miscQueries;
            _syncGuidGenerator = syncGuidGenerator;
            _itemCommands = itemCommands;
            _itemsManager = itemsManager;
            ICW_Config = new ICW_ConfigController(_Queries);
            _currencyQueries = currencyQueries;
            this.dataOperationManager = dataOperationManager;
        }

        /// <summary>
        /// Must run before the other public members. It binds the view, fills the lookup lists,
        /// loads or creates the record, sets the currency, creates the base helper and copies the
        /// record into the view, in that order.
        /// </summary>
        public async Task InitializeAsync(IItemCreationWizardDetailViewModel viewModel, MaskDetailContex context)
        {
            _view = viewModel;

            SetContext(context);

            _view.ItemTypes = _itemTypes;
            _view.Barcodes = Barcodes;

            // The lookup queries are awaited one after another, so the lists are all in place
            // before the record is examined.
            _view.Departments = (await _miscQueries.GetIdAndNameForDepartmentsAsync()).ToArray();
            _view.Suppliers = (await _miscQueries.GetIdAndNameForSupplierssAsync()).ToArray();
            _view.ItemTax = (await _miscQueries.GetIdAndNameForItemTaxesAsync()).ToArray();
            _view.SubDescription1_List = (await _Queries.GetListForSubDescription(1)).ToArray();
            _view.SubDescription2_List = (await _Queries.GetListForSubDescription(2)).ToArray();
            _view.SubDescription3_List = (await _Queries.GetListForSubDescription(3)).ToArray();

            // A negative ID marks an existing record; zero or a positive ID starts a new one.
            if (context.ID < 0)
            {
                // Moves the selection in the grid reached through bgp to this record before the
                // record is loaded.
                bgp.GridController.SelectRecordWithID(context.ID);
                _CurrentICW = await _Queries.GetItemCreationWizarByIdAsync(context.ID);
                // The supplier, and with it the currency, is set here only for records without a
                // parent item. Records with a parent item start in local currency (ID 0), so
                // costs are not converted.
                if (_CurrentICW.ParentItem == 0)
                    await SetSupplier(_CurrentICW.SupplierID);
                else
                    await SetCurrencey(0);
            }
            else
            {
                // New records begin in local currency (ID 0), so typed costs are not converted
                // until a supplier is chosen.
                await SetCurrencey(0);
                // Only a sync GUID is set here. Every other field keeps its model default until
                // the config defaults and the view copy below run.
                _CurrentICW = new ItemCreationWizardModel
                {
                    SyncGuid = _syncGuidGenerator.GenerateSyncGuid(StoreType.Central)
                };
            }

            // Created only after _CurrentICW exists, because the helper is built around that
            // record.
            oICWBase = new ItemsCreationWizardControllerBase(_CurrentICW, _data, _Queries, _itemsManager, _itemCommands, _syncGuidGenerator);

            // Config defaults apply only to new records. Example: a SupplierTaxRate of 17 gives a
            // TaxRate of 0.17.
            if (context.ID >= 0)
            {
                _CurrentICW.TaxID = (int)ICW_Config.ItemTaxID;
                _CurrentICW.BarcodeFormat = ICW_Config.ItemBarcodeFormat;
                _CurrentICW.TaxRate = Convert.ToDecimal(ICW_Config.SupplierTaxRate / 100d);
            }

            await AssignViewFromCurrentItemFieldsAsync(context);
            // FillUserFields is not awaited, so UserFields may still be null when this method
            // returns.
            FillUserFields(0);
        }

        /// <summary>
        /// The ID is multiplied by 10 before the query, so 0 asks for 0 and 3 asks for 30. Because
        /// the method is async void, callers cannot await it; the result lands in UserFields and
        /// the view whenever the query completes.
        /// </summary>
        public async void FillUserFields(int ID)
        {
            var nUserFieldID = ID * 10;
            var UserFileds = await _Queries.GetUserFieldsAsync(nUserFieldID);
            // The same list goes to the view and to the UserFields field that SetUserFields reads
            // later.
            _view.SetUserFields = UserFields = UserFileds.ToList();
        }

        /// <summary>
        /// Loads the currency by ID. When none is found, it falls back to a model with ID 0 and
        /// rate 0, which both exchange helpers treat as local currency with no conversion.
        /// </summary>
        private async Task SetCurrencey(int ID)
        {
            currency = await _currencyQueries.GetCurrencyByIdAsync(ID);
            if (currency == null)
                currency = new CurrencyModel
                {
                    ID = 0,
                    ExchangeRate = 0
                };
        }

        /// <summary>
        /// Handler for the supplier box. The new supplier's currency takes effect at once for the
        /// labels and, when configured, for the shown costs.
        /// </summary>
        public async Task TxtSupplier_ValueChanged(int ID) => await SetSupplier(ID);

        /// <summary>
        /// Switches to the supplier's currency while keeping the shown costs worth the same amount.
        /// Costs are first converted to local currency using the old currency, then back using the
        /// new one. Example with CostInSupplierCurrency on: the old currency has ID 0, so a shown
        /// Cost of 100 is 100 in local currency; a new currency with rate 4 then shows 400.
        /// </summary>
        private async Task SetSupplier(int suppID)
        {
            // Stays 0 when no supplier is found. If the resulting currency ID is also 0, the costs
            // are left as they are.
            long lCurrencyID_Old = 0;
            // Indexes 0 to 3 hold Cost, Cost_1, ReplacementCost and ReplacementCost_1 in local
            // currency.
            decimal[] aCostValue = new decimal[4];

            if (suppID != 0)
            {
                // The supplier model returned here supplies the CurrencyID that selects the new
                // currency.
                SupplierModel supplier = await _Queries.GetCurrencyIDFormSupplierID(suppID);
                if (supplier != null)
                {
                    // Gives the conversions below a currency to read; the fallback behaves as
                    // local currency.
                    if (currency == null)
                        currency = new CurrencyModel()
                        {
                            ID = 0,
                            ExchangeRate = 0
                        };
                    lCurrencyID_Old = currency.ID;
                    // These conversions must run before SetCurrencey, since they read the old
                    // currency. They are left unrounded so precision is kept until the final
                    // conversion.
                    aCostValue[0] = ExchangeCostFCtoLC(_view.Cost, false, false);
                    aCostValue[1] = ExchangeCostFCtoLC(_view.Cost_1, false, false);
                    aCostValue[2] = ExchangeCostFCtoLC(_view.ReplacementCost, false, false);
                    aCostValue[3] = ExchangeCostFCtoLC(_view.ReplacementCost_1, false, false);
                    await SetCurrencey(supplier.CurrencyID);
                }
                else
                {
                    await SetCurrencey(0);
                }
            }
            else
            {
                await SetCurrencey(0);
            }

            if (currency == null)
                return;
            // Costs are rewritten only if the currency ID actually changed, so picking another
            // supplier with the same currency leaves them untouched.
            if (currency.ID != lCurrencyID_Old)
            {
                // When costs are kept in local currency, the shown values are already local and
                // need no rewrite.
                if (ICW_Config.CostInSupplierCurrency)
                {
                    _view.Cost = ExchangeCostLCtoFC(aCostValue[0], false, true);
                    _view.Cost_1 = ExchangeCostLCtoFC(aCostValue[1], false, true);
                    _view.ReplacementCost = ExchangeCostLCtoFC(aCostValue[2], false, true);
                    _view.ReplacementCost_1 = ExchangeCostLCtoFC(aCostValue[3], false, true);
                }
            }
            // The supplier cost label shows the currency code whenever a foreign currency is
            // active. The cost label shows it only when costs are also kept in supplier currency.
            if (currency.ID != 0)
            {
                _view.lblSupplierCost = CentralResource.FLD_ITEM_SCOST + " (" + currency.Code + ") :";
            }
            else
            {
                _view.lblSupplierCost = CentralResource.FLD_ITEM_SCOST + " :";
            }
            if (currency.ID != 0 && ICW_Config.CostInSupplierCurrency)
            {
                _view.lblCost = CentralResource.FLD_ITEM_COST + " (" + currency.Code + ") :";
            }
            else
            {
                _view.lblCost = CentralResource.FLD_ITEM_COST + " :";
            }
        }

        /// <summary>
        /// Copies the record into the view. The department and category lists are reloaded when the
        /// record has a department, so the category list matches it.
        /// </summary>
        private async Task AssignViewFromCurrentItemFieldsAsync(MaskDetailContex context)
        {
            var generalView = _view;

            if (_CurrentICW.DepartmentID != 0)
            {
                _view.DepartmentID = _CurrentICW.DepartmentID;
                _view.Departments = (await _miscQueries.GetIdAndNameForDepartmentsAsync()).ToArray();

                _view.CategoryID = _CurrentICW.CategoryID;
                // Categories depend on the department, so they are fetched for the department just
                // set on the view.
                _view.Categories = (await _miscQueries.GetIdAndNameForCategoriesofDepartmentAsync(generalView.DepartmentID)).ToArray();
            }

            generalView.ItemType = _CurrentICW.ItemType;
            generalView.ItemLookupCode = _CurrentICW.ItemLookupCode;
            generalView.Description = _CurrentICW.Description;
            generalView.ExtendedDescription = _CurrentICW.ExtendedDescription;
            generalView.BinLocation = _CurrentICW.BinLocation;
            generalView.SubDescription1 = _CurrentICW.SubDescription1;
            generalView.SubDescription2 = _CurrentICW.SubDescription2;
            generalView.SubDescription3 = _CurrentICW.SubDescription3;

            // Assigned for every record, including those with DepartmentID 0 that skipped the
            // block above.
            generalView.DepartmentID = _CurrentICW.DepartmentID;
            generalView.CategoryID = _CurrentICW.CategoryID;

            _view.TaxID = _CurrentICW.TaxID;
            _view.BarcodeFormatID = _CurrentICW.BarcodeFormat;
            _view.Weight = _CurrentICW.Weight;

            _view.SupplierID = _CurrentICW.SupplierID;
            _view.ReorderNumber = _CurrentICW.ReorderNumber;
            _view.MasterPackQuantity = _CurrentICW.MasterPackQuantity;
            // Only the first column of costs and prices is copied; the *_1 fields of the second
            // column are not set here. Costs are placed in the view as stored, with no currency
            // conversion.
            _view.SupplierCost = _CurrentICW.SupplierCost;
            _view.Cost = _CurrentICW.Cost;
            _view.ReplacementCost = _CurrentICW.ReplacementCost;
            _view.Price = _CurrentICW.Price;
            _view.PriceA = _CurrentICW.PriceA;
            _view.PriceB = _CurrentICW.PriceB;
            _view.PriceC = _CurrentICW.PriceC;

            _view.PictureName = _CurrentICW.PictureName;
            _view.Notes = _CurrentICW.Notes;
            _view.TaxRate = _CurrentICW.TaxRate;
            _view.ReorderPoint = _CurrentICW.ReorderPoint;
            _view.RestockLevel = _CurrentICW.RestockLevel;
            _view.Inactive = _CurrentICW.Inactive;
            _view.ItemNotDiscountable = _CurrentICW.ItemNotDiscountable;

            // With a parent item, the record fetched by ParentItem goes into _ChildICW and its
            // lookup code fills MatrixLookupCode. MatrixDescription shows the parent quantity as
            // text.
            if (_CurrentICW.ParentItem != 0)
            {
                _ChildICW = await _Queries.GetItemCreationWizarByIdAsync(_CurrentICW.ParentItem);
                _view.MatrixLookupCode = _ChildICW.ItemLookupCode;
                _view.MatrixDescription = Convert.ToString(_CurrentICW.ParentQuantity);
                _view.ParentQuantity = _CurrentICW.ParentQuantity;
                _view.ParentItem = _CurrentICW.ParentItem;
            }
            else
            {
                // Without a parent item, both matrix fields start blank.
                _view.MatrixLookupCode = "";
                _view.MatrixDescription = "";
            }

            // An item class overrides the matrix fields set above and enables the matrix controls.
            // If the class is not found, the earlier values stay.
            if (_CurrentICW.ItemClassID != 0)
            {
                _ICWItemClass = await _Queries.GetICWItemClassByIdAsync(_CurrentICW.ItemClassID);
                if (_ICWItemClass != null)
                {
                    _view.MatrixLookupCode = _ICWItemClass.ItemLookupCode;
                    _view.MatrixDescription = Convert.ToString(_ICWItemClass.Description);
                    _view.MatrixControlsEnable = true;
                }
            }

            // New records take the first item type in the list, which is Standard, replacing the
            // value copied from the record.
            if (context.ID >= 0)
                generalView.ItemType = (ItemType)_view.ItemTypes[0].Id;
        }

        /// <summary>
        /// Copies the chosen picture through the image helper. A null or blank returned path leaves
        /// both the record and the view unchanged.
        /// </summary>
        public async Task CopyFileAndGetNewFilePathAsync(string filePath)
        {
            var copiedFilePath = await Helper.ImageHelper.CopyFileAndGetNewFilePathAsync(filePath);
            if (!string.IsNullOrWhiteSpace(copiedFilePath))
            {
                _CurrentICW.PictureName = copiedFilePath;
                // The view is reached as SpecialTabICWDetailViewModel, and the picture name is set
                // on that view type.
                _view.As<SpecialTabICWDetailViewModel>().PictureName = copiedFilePath;
            }
        }

        /// <summary>
        /// Clears the picture name on the record and the view. No file is touched here, and the
        /// returned task is already complete.
        /// </summary>
        public Task TryRemoveItemPictureAsync()
        {
            _CurrentICW.PictureName = null;
            _view.As<SpecialTabICWDetailViewModel>().PictureName = null;
            return Task.FromResult(0);
        }

        /// <summary>
        /// Uses the numeric value as Id and the enum member name as text; for example,
        /// ItemType.Matrix becomes its underlying number with the text "Matrix".
        /// </summary>
        private static IdAndName GetIdAndName<T>(T id) where T : struct => new IdAndName(Convert.ToInt32(id), id.ToString());

        /// <summary>
        /// Same as the overload above but with given text, used where the display name differs from
        /// ToString, as with the literal 7.
        /// </summary>
        private static IdAndName GetIdAndName<T>(T id, string text) where T : struct => new IdAndName(Convert.ToInt32(id), text);

        /// <summary>
        /// Reloads the categories for the selected department and selects the first one. When there
        /// are no categories, the previous CategoryID stays on the view.
        /// </summary>
        public async Task OnDepartmentsSelectionChangedAsync()
        {
            _view.Categories = (await _miscQueries.GetIdAndNameForCategoriesofDepartmentAsync(_view.DepartmentID)).ToArray();
            if (_view.Categories.Length != 0)
                _view.CategoryID = _view.Categories[0].Id;
        }

        /// <summary>
        /// Returns null when every check passes; otherwise it returns the first message found. The
        /// dimension context is stored first because the view copy reads it in mode 2, and
        /// validation then runs on the freshly copied record.
        /// </summary>
        public async Task<string> TryGetErrorMessageAsync(DimensionsICWContext DimnesionContext)
        {
            _DimnesionContext = DimnesionContext;
            AssignCurrentICWFieldsFromView();
            var errorMsg = ValidateItem();
            if (errorMsg != null)
            {
                return errorMsg;
            }
            // The converted item carries the wizard record's store assignments, so the store group
            // check sees the same stores.
            var aModel = oICWBase.ConvertICW_Item(_CurrentICW);
            ((IEntityStoreGroupAssociatedStores)aModel).Stores = ((IEntityStoreGroupAssociatedStores)_CurrentICW).Stores;
            // Supplier and tax models, each tagged with a name, are passed with the item to the
            // store group reference check.
            var refreshModelList = new List<Tuple<string, SynchronizableModel>>();
            var supplierModel = new SupplierListViewModel() { SupplierId = aModel.SupplierID };
            refreshModelList.Add(new Tuple<string, SynchronizableModel>("SupplierList", supplierModel));
            var itemdynamicModel = new ItemDynamicModel() { TaxID = aModel.TaxID };
            refreshModelList.Add(new Tuple<string, SynchronizableModel>("ItemDynamic", itemdynamicModel));
            // A failed check returns this fixed string instead of a formatted resource message.
            if (!await Services.Helpers.StoreGroupReferenceHelper.Instance.CheckStoreGroupReference(aModel, refreshModelList))
                return "Fail_In_StoreGroupReference";
            // Mode 1 checks the linked item only when a positive parent quantity was entered; mode
            // 2 always checks the matrix fields.
            if (_CurrentICW.FormModeID == 1)
            {
                if (_view.ParentQuantity > 0)
                {
                    errorMsg = ValidateChild();
                    if (errorMsg != null)
                    {
                        return errorMsg;
                    }
                }
            }
            else if (_CurrentICW.FormModeID == 2)
            {
                errorMsg = await ValidateMatrixAsync();
                if (errorMsg != null)
                {
                    return errorMsg;
                }
            }
            return null;
        }

        public ItemCreationWizardModel GetCurrentItemModel()
        {
            return _CurrentICW;
        }

        /// <summary>
        /// Returns the model loaded from ParentItem or built for mode 1; it is null when neither
        /// has happened.
        /// </summary>
        public ItemCreationWizardModel GetChildItemModel()
        {
            return _ChildICW;
        }

        /// <summary>
        /// Returns the item class loaded from ItemClassID or built for mode 2; it is null when
        /// neither has happened.
        /// </summary>
        public ICW_ItemClassModel GetMatrixItemModel()
        {
            return _ICWItemClass;
        }

        /// <summary>
        /// Copies every view field into the record, then builds the extra model for the current
        /// form mode. Costs are converted to local currency and rounded to 2 places; prices are
        /// copied as entered.
        /// </summary>
        private void AssignCurrentICWFieldsFromView()
        {
            _CurrentICW.FormModeID = _view.FormModeID;
            _CurrentICW.ItemType = _view.ItemType;
            _CurrentICW.ItemLookupCode = _view.ItemLookupCode;
            _CurrentICW.Description = _view.Description;
            _CurrentICW.ExtendedDescription = _view.ExtendedDescription;
            _CurrentICW.BinLocation = _view.BinLocation;
            _CurrentICW.SubDescription1 = _view.SubDescription1;
            _CurrentICW.SubDescription2 = _view.SubDescription2;
            _CurrentICW.SubDescription3 = _view.SubDescription3;

            _CurrentICW.DepartmentID = _view.DepartmentID;
            _CurrentICW.CategoryID = _view.CategoryID;

            _CurrentICW.TaxID = _view.TaxID;
            _CurrentICW.BarcodeFormat = _view.BarcodeFormatID;
            _CurrentICW.Weight = _view.Weight;

            _CurrentICW.SupplierID = _view.SupplierID;
            _CurrentICW.SupplierName = _view.SupplierName;
            _CurrentICW.StoreID = _view.StoreID;
            _CurrentICW.ReorderNumber = _view.ReorderNumber;
            _CurrentICW.SupplierCost = _view.SupplierCost;
            _CurrentICW.MasterPackQuantity = _view.MasterPackQuantity;
            // Example with CostInSupplierCurrency on and a rate of 4: a shown Cost of 10 is stored
            // as 2.50.
            _CurrentICW.Cost = ExchangeCostFCtoLC(_view.Cost, false, true);
            _CurrentICW.ReplacementCost = ExchangeCostFCtoLC(_view.ReplacementCost, false, true);
            _CurrentICW.Price = _view.Price;
            _CurrentICW.PriceA = _view.PriceA;
            _CurrentICW.PriceB = _view.PriceB;
            _CurrentICW.PriceC = _view.PriceC;

            // DepartmentCode holds the department ID as text.
            _CurrentICW.DepartmentCode = Convert.ToString(_view.DepartmentID);
            _CurrentICW.DepartmentName = _view.DepartmentName;
            _CurrentICW.CategoryName = _view.CategorieName;
            _CurrentICW.Notes = _view.Notes;

            _CurrentICW.TaxRate = _view.TaxRate;
            _CurrentICW.ReorderPoint = _view.ReorderPoint;
            _CurrentICW.RestockLevel = _view.RestockLevel;
            _CurrentICW.Inactive = _view.Inactive;
            _CurrentICW.ItemNotDiscountable = _view.ItemNotDiscountable;
            _CurrentICW.Quantity = _view.Quantity;

            // Mode 0 stores no user fields: the five fields are blanked and, when a UserCode array
            // exists, indices 0 through 3 are emptied. Other modes read the fields from the view.
            if (_view.FormModeID == 0)
            {
                _CurrentICW.UserFieldID = 0;
                _CurrentICW.UserField1 = _CurrentICW.UserField2 = _CurrentICW.UserField3 = _CurrentICW.UserField4 = _CurrentICW.UserField5 = "";
                for (var i = 0; i < 4; i++)
                {
                    if (_CurrentICW.UserCode != null)
                        _CurrentICW.UserCode[i] = "";
                }
            }
            else
            {
                SetUserFields();
            }

            if (_view.FormModeID != 0)
            {
                if (_view.FormModeID == 1)
                {
                    // Built from the second column of view fields (Cost_1, Price_1 and so on) plus
                    // the shared department, tax, barcode and weight values. Its costs go through
                    // the same conversion as the main record.
                    _ChildICW = new ItemCreationWizardModel
                    {
                        ItemLookupCode = _view.MatrixLookupCode,
                        Description = _view.MatrixDescription,
                        DepartmentID = _view.DepartmentID,
                        CategoryID = _view.CategoryID,
                        TaxID = _view.TaxID,
                        BarcodeFormat = _view.BarcodeFormatID,
                        Weight = _view.Weight,
                        ParentQuantity = _view.ParentQuantity,
                        Cost = ExchangeCostFCtoLC(_view.Cost_1, false, true),
                        ReplacementCost = ExchangeCostFCtoLC(_view.ReplacementCost_1, false, true),
                        Price = _view.Price_1,
                        PriceA = _view.PriceA_1,
                        PriceB = _view.PriceB_1,
                        PriceC = _view.PriceC_1,
                        DepartmentCode = Convert.ToString(_view.DepartmentID),
                        DepartmentName = _view.DepartmentName,
                        CategoryName = _view.CategorieName,
                        Notes = _view.Notes
                    };
                }
                if (_view.FormModeID == 2)
                {
                    // Titles and attributes start empty; the titles are filled from the dimension
                    // list below.
                    _ICWItemClass = new ICW_ItemClassModel
                    {
                        ItemLookupCode = _view.MatrixLookupCode,
                        Description = _view.MatrixDescription,
                        DepartmentID = _view.DepartmentID,
                        CategoryID = _view.CategoryID,
                        SupplierID = _view.SupplierID,
                        Dimensions = _DimnesionContext.Dimensions,
                        Title1 = "",
                        Title2 = "",
                        Title3 = "",
                        AttribLookupCode = "",
                        Attribute1 = "",
                        Attribute2 = "",
                        Attribute3 = ""
                    };
                    // Up to three titles come from the first entries of DimensionList. Example:
                    // two entries fill Title1 and Title2 and leave Title3 as "", which
                    // ValidateMatrixAsync rejects if Dimensions is 3.
                    List<ICW_DimensionModel> tempItemList = _DimnesionContext.DimensionList;
                    if (tempItemList.Count >= 1)
                        _ICWItemClass.Title1 = tempItemList[0].Title;
                    if (tempItemList.Count >= 2)
                        _ICWItemClass.Title2 = tempItemList[1].Title;
                    if (tempItemList.Count >= 3)
                        _ICWItemClass.Title3 = tempItemList[2].Title;
                }
            }
        }

        /// <summary>
        /// Blanks the five user fields, then fills each defined field from the view array that
        /// matches its type and writes the same value to UserCode. While UserFields is null, the
        /// method returns after the blanking and UserCode keeps its previous contents.
        /// </summary>
        private void SetUserFields()
        {
            _CurrentICW.UserFieldID = 0;
            _CurrentICW.UserField1 = "";
            _CurrentICW.UserField2 = "";
            _CurrentICW.UserField3 = "";
            _CurrentICW.UserField4 = "";
            _CurrentICW.UserField5 = "";
            if (UserFields == null)
                return;
            // A new five-entry array replaces any previous one; it is indexed by field Number
            // minus 1.
            _CurrentICW.UserCode = new string[5];
            foreach (borUserField UserFieldTemp in UserFields)
            {
                // EMPTY definitions are skipped, so their fields stay blank.
                if (UserFieldTemp.FieldType == enumFieldType.EMPTY)
                {
                    continue;
                }
                else
                {
                    // Number picks the target field from 1 to 5, and other numbers are ignored.
                    // Example: Number 3 of type CHECKBOX sets UserField3 and UserCode[2] from
                    // chkUserField[2].
                    int nFieldIndex = UserFieldTemp.Number;
                    if (nFieldIndex == 1)
                    {
                        // Types other than STRING, NUMBER, CHECKBOX, LIST and ENUM leave the field
                        // blank and its UserCode entry null.
                        if (UserFieldTemp.FieldType == enumFieldType.STRING)
                        {
                            _CurrentICW.UserField1 = _view.txtUserField[UserFieldTemp.Number - 1];
                            _CurrentICW.UserCode[UserFieldTemp.Number - 1] = _CurrentICW.UserField1;
                        }
                        else if (UserFieldTemp.FieldType == enumFieldType.NUMBER)
                        {
                            _CurrentICW.UserField1 = _view.numUserField[UserFieldTemp.Number - 1];
                            _CurrentICW.UserCode[UserFieldTemp.Number - 1] = _CurrentICW.UserField1;
                        }
                        else if (UserFieldTemp.FieldType == enumFieldType.CHECKBOX)
                        {
                            _CurrentICW.UserField1 = _view.chkUserField[UserFieldTemp.Number - 1];
                            _CurrentICW.UserCode[UserFieldTemp.Number - 1] = _CurrentICW.UserField1;
                        }
                        else if (UserFieldTemp.FieldType == enumFieldType.LIST ||
                                UserFieldTemp.FieldType == enumFieldType.ENUM)
                        {
                            _CurrentICW.UserField1 = _view.lstUserField[UserFieldTemp.Number - 1];
                            _CurrentICW.UserCode[UserFieldTemp.Number - 1] = _CurrentICW.UserField1;
                        }
                    }
                    else if (nFieldIndex == 2)
                    {
                        if (UserFieldTemp.FieldType == enumFieldType.STRING)
                        {
                            _CurrentICW.UserField2 = _view.txtUserField[UserFieldTemp.Number - 1];
                            _CurrentICW.UserCode[UserFieldTemp.Number - 1] = _CurrentICW.UserField2;
                        }
                        else if (UserFieldTemp.FieldType == enumFieldType.NUMBER)
                        {
                            _CurrentICW.UserField2 = _view.numUserField[UserFieldTemp.Number - 1];
                            _CurrentICW.UserCode[UserFieldTemp.Number - 1] = _CurrentICW.UserField2;
                        }
                        else if (UserFieldTemp.FieldType == enumFieldType.CHECKBOX)
                        {
                            _CurrentICW.UserField2 = _view.chkUserField[UserFieldTemp.Number - 1];
                            _CurrentICW.UserCode[UserFieldTemp.Number - 1] = _CurrentICW.UserField2;
                        }
                        else if (UserFieldTemp.FieldType == enumFieldType.LIST ||
                                UserFieldTemp.FieldType == enumFieldType.ENUM)
                        {
                            _CurrentICW.UserField2 = _view.lstUserField[UserFieldTemp.Number - 1];
                            _CurrentICW.UserCode[UserFieldTemp.Number - 1] = _CurrentICW.UserField2;
                        }
                    }
                    else if (nFieldIndex == 3)
                    {
                        if (UserFieldTemp.FieldType == enumFieldType.STRING)
                        {
                            _CurrentICW.UserField3 = _view.txtUserField[UserFieldTemp.Number - 1];
                            _CurrentICW.UserCode[UserFieldTemp.Number - 1] = _CurrentICW.UserField3;
                        }
                        else if (UserFieldTemp.FieldType == enumFieldType.NUMBER)
                        {
                            _CurrentICW.UserField3 = _view.numUserField[UserFieldTemp.Number - 1];
                            _CurrentICW.UserCode[UserFieldTemp.Number - 1] = _CurrentICW.UserField3;
                        }
                        else if (UserFieldTemp.FieldType == enumFieldType.CHECKBOX)
                        {
                            _CurrentICW.UserField3 = _view.chkUserField[UserFieldTemp.Number - 1];
                            _CurrentICW.UserCode[UserFieldTemp.Number - 1] = _CurrentICW.UserField3;
                        }
                        else if (UserFieldTemp.FieldType == enumFieldType.LIST ||
                                UserFieldTemp.FieldType == enumFieldType.ENUM)
                        {
                            _CurrentICW.UserField3 = _view.lstUserField[UserFieldTemp.Number - 1];
                            _CurrentICW.UserCode[UserFieldTemp.Number - 1] = _CurrentICW.UserField3;
                        }
                    }
                    else if (nFieldIndex == 4)
                    {
                        if (UserFieldTemp.FieldType == enumFieldType.STRING)
                        {
                            _CurrentICW.UserField4 = _view.txtUserField[UserFieldTemp.Number - 1];
                            _CurrentICW.UserCode[UserFieldTemp.Number - 1] = _CurrentICW.UserField4;
                        }
                        else if (UserFieldTemp.FieldType == enumFieldType.NUMBER)
                        {
                            _CurrentICW.UserField4 = _view.numUserField[UserFieldTemp.Number - 1];
                            _CurrentICW.UserCode[UserFieldTemp.Number - 1] = _CurrentICW.UserField4;
                        }
                        else if (UserFieldTemp.FieldType == enumFieldType.CHECKBOX)
                        {
                            _CurrentICW.UserField4 = _view.chkUserField[UserFieldTemp.Number - 1];
                            _CurrentICW.UserCode[UserFieldTemp.Number - 1] = _CurrentICW.UserField4;
                        }
                        else if (UserFieldTemp.FieldType == enumFieldType.LIST ||
                                UserFieldTemp.FieldType == enumFieldType.ENUM)
                        {
                            _CurrentICW.UserField4 = _view.lstUserField[UserFieldTemp.Number - 1];
                            _CurrentICW.UserCode[UserFieldTemp.Number - 1] = _CurrentICW.UserField4;
                        }
                    }
                    else if (nFieldIndex == 5)
                    {
                        if (UserFieldTemp.FieldType == enumFieldType.STRING)
                        {
                            _CurrentICW.UserField5 = _view.txtUserField[UserFieldTemp.Number - 1];
                            _CurrentICW.UserCode[UserFieldTemp.Number - 1] = _CurrentICW.UserField5;
                        }
                        else if (UserFieldTemp.FieldType == enumFieldType.NUMBER)
                        {
                            _CurrentICW.UserField5 = _view.numUserField[UserFieldTemp.Number - 1];
                            _CurrentICW.UserCode[UserFieldTemp.Number - 1] = _CurrentICW.UserField5;
                        }
                        else if (UserFieldTemp.FieldType == enumFieldType.CHECKBOX)
                        {
                            _CurrentICW.UserField5 = _view.chkUserField[UserFieldTemp.Number - 1];
                            _CurrentICW.UserCode[UserFieldTemp.Number - 1] = _CurrentICW.UserField5;
                        }
                        else if (UserFieldTemp.FieldType == enumFieldType.LIST ||
                                UserFieldTemp.FieldType == enumFieldType.ENUM)
                        {
                            _CurrentICW.UserField5 = _view.lstUserField[UserFieldTemp.Number - 1];
                            _CurrentICW.UserCode[UserFieldTemp.Number - 1] = _CurrentICW.UserField5;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Checks run in a fixed order and stop at the first failure, whose message names the
        /// missing entry. Apart from the lookup code and the supplier rule, each check applies only
        /// when the config marks that field mandatory.
        /// </summary>
        private string ValidateItem()
        {
            string errorMessage;
            if (_CurrentICW == null)
            {
                // Returns the literal "Null" instead of a resource message when no record exists.
                return "Null";
            }
            errorMessage = null;
            if (string.IsNullOrWhiteSpace(_CurrentICW.ItemLookupCode))
            {
                errorMessage = (string.Format(AppResource.MSG_ENTRY_REQ, AppResource.ITEM_COLCAP_ITEMLC));
            }
            else if (string.IsNullOrWhiteSpace(_CurrentICW.Description) && ICW_Config.Description_Mandatory)
            {
                errorMessage = (string.Format(AppResource.MSG_ENTRY_REQ, AppResource.LBL_GENERAL_DESCRIPTION));
            }
            else if (string.IsNullOrWhiteSpace(_CurrentICW.ExtendedDescription) && ICW_Config.ExtDescription_Mandatory)
            {
                errorMessage = (string.Format(AppResource.MSG_ENTRY_REQ, AppResource.LBL_EXT_DESC));
            }
            else if (_CurrentICW.DepartmentID == 0 && ICW_Config.Department_Mandatory)
            {
                errorMessage = (string.Format(AppResource.MSG_ENTRY_REQ, AppResource.COL_CAP_DEPT));
            }
            else if (_CurrentICW.CategoryID == 0 && ICW_Config.Category_Mandatory)
            {
                errorMessage = (string.Format(AppResource.MSG_ENTRY_REQ, AppResource.FLD_ITEM_CAT));
            }
            else if (string.IsNullOrWhiteSpace(_CurrentICW.SubDescription1) && ICW_Config.subDesc1_Mandatory)
            {
                errorMessage = (string.Format(AppResource.MSG_ENTRY_REQ, AppResource.LBL_SUBDESCRIPTION1));
            }
            else if (string.IsNullOrWhiteSpace(_CurrentICW.SubDescription2) && ICW_Config.subDesc2_Mandatory)
            {
                errorMessage = (string.Format(AppResource.MSG_ENTRY_REQ, AppResource.LBL_SUBDESCRIPTION2));
            }
            else if (string.IsNullOrWhiteSpace(_CurrentICW.SubDescription3) && ICW_Config.subDesc3_Mandatory)
            {
                errorMessage = (string.Format(AppResource.MSG_ENTRY_REQ, AppResource.LBL_SUBDESCRIPTION3));
            }
            else if (string.IsNullOrWhiteSpace(_CurrentICW.BinLocation) && ICW_Config.BinLocation_Mandatory)
            {
                errorMessage = (string.Format(AppResource.MSG_ENTRY_REQ, AppResource.FLD_ITEM_BINL));
            }
            else if (_CurrentICW.Weight == 0 && ICW_Config.Weight_Mandatory)
            {
                errorMessage = (string.Format(AppResource.MSG_ENTRY_REQ, AppResource.LBL_WEIGHT));
            }
            else if (_CurrentICW.SupplierID == 0 && _CurrentICW.ReorderNumber != "")
            {
                errorMessage = (string.Format(AppResource.MSG_ENTRY_REQ, AppResource.SUPPLIER_CARD_CAPTION));
            }
            return errorMessage;
        }

        /// <summary>
        /// Requires a lookup code that the item preview search resolves to type "P"; any other
        /// result is reported as a missing child lookup code.
        /// </summary>
        private string ValidateChild()
        {
            string errorMessage;
            errorMessage = null;
            if (string.IsNullOrWhiteSpace(_view.MatrixLookupCode))
            {
                errorMessage = (string.Format(AppResource.MSG_ENTRY_REQ, AppResource.BTN_CHILED_LOOKUP_CODE));
            }
            else
            {
                long keyParentId = 0;
                long keyId = 0;
                var criteriaBtnCode = _view.MatrixLookupCode;
                // A single criteria row holding "P" and 0 is passed to AutoFindCode.
                object[][] FindCriteria = new object[1][];
                FindCriteria[0] = new object[2];
                FindCriteria[0][0] = "P";
                FindCriteria[0][1] = 0;
                // A preview controller is created just for this search. keyParentId, keyId and any
                // change AutoFindCode makes to criteriaBtnCode are not read afterwards.
                var oItemPre = new ItemPreviewDetailController(_miscQueries, _data, _CurrentICW, _Queries, _itemCommands, _itemsManager, null);
                var ForceOpenType = oItemPre.AutoFindCode(ref criteriaBtnCode, FindCriteria, ref keyParentId, ref keyId, true);
                if (ForceOpenType != "P")
                {
                    errorMessage = (string.Format(AppResource.MSG_ENTRY_REQ, AppResource.BTN_CHILED_LOOKUP_CODE));
                }
                else if (string.IsNullOrWhiteSpace(_view.MatrixDescription) && ICW_Config.Description_Mandatory)
                {
                    errorMessage = (string.Format(AppResource.MSG_ENTRY_REQ, AppResource.BTN_CHIELD_DESC));
                }
            }
            return errorMessage;
        }

        /// <summary>
        /// Checks the lookup code, the description, the dimension count and one title per
        /// dimension, then asks the database about duplicates. Example: Dimensions 2 needs Title1
        /// and Title2, while 0 or 4 fails the range check.
        /// </summary>
        private async Task<string> ValidateMatrixAsync()
        {
            string errorMessage;
            errorMessage = null;
            if (string.IsNullOrWhiteSpace(_view.MatrixLookupCode))
            {
                errorMessage = (string.Format(AppResource.MSG_ENTRY_REQ, AppResource.BTN_MAT_LOOKUP_CODE));
            }
            else if (string.IsNullOrWhiteSpace(_view.MatrixDescription) && ICW_Config.Description_Mandatory)
            {
                errorMessage = (string.Format(AppResource.MSG_ENTRY_REQ, AppResource.MASK_MATRIX_DESC));
            }
            else if (_ICWItemClass.Dimensions < 1 || _ICWItemClass.Dimensions > 3)
            {
                errorMessage = (string.Format(AppResource.MSG_ENTRY_REQ, AppResource.COL_DIMENTIONS));
            }
            else if (_ICWItemClass.Dimensions > 0 && string.IsNullOrEmpty(_ICWItemClass.Title1))
            {
                errorMessage = (string.Format(AppResource.MSG_ENTRY_REQ, CentralResource.LBL_MATRIX_TITLE1));
            }
            else if (_ICWItemClass.Dimensions > 1 && string.IsNullOrEmpty(_ICWItemClass.Title2))
            {
                errorMessage = (string.Format(AppResource.MSG_ENTRY_REQ, CentralResource.LBL_MATRIX_TITLE2));
            }
            else if (_ICWItemClass.Dimensions > 2 && string.IsNullOrEmpty(_ICWItemClass.Title3))
            {
                errorMessage = (string.Format(AppResource.MSG_ENTRY_REQ, CentralResource.LBL_MATRIX_TITLE3));
            }
            else
            {
                // The database is queried only after all the local checks pass.
                errorMessage = await CheckMatrixLookp();
            }
            return errorMessage;
        }

        /// <summary>
        /// A nonzero result from the base helper counts as an existing lookup code and yields the
        /// formatted message; zero gives null.
        /// </summary>
        private async Task<string> CheckMatrixLookp()
        {
            string result = null;
            var dupl = await oICWBase.CheckItemLookupCode_DB(_view.MatrixLookupCode, true, false, false);
            if (dupl != 0)
            {
                result = string.Format(CentralResource.MSG_MATRIX_LC_ALREADYEXIST, _view.MatrixLookupCode);
            }
            return result;
        }

        /// <summary>
        /// Resets the text fields for the chosen mode. Modes -1 and 0 clear them and restore the
        /// item alias setting; modes 1 and 2 load that mode's masks and set the parent quantity to
        /// 0. Any other value changes nothing.
        /// </summary>
        public void ChangeFormMode()
        {
            switch (_view.FormModeID)
            {
                case -1:
                case 0:
                    _view.ItemLookupCode = "";
                    _view.Description = "";
                    _view.SubDescription1 = "";
                    _view.SubDescription2 = "";
                    _view.SubDescription3 = "";
                    _view.BinLocation = "";
                    _view.ExtendedDescription = "";
                    _view.ItemAlias = ICW_Config.HandleItemAlias;
                    break;

                case 1:
                    _view.ItemLookupCode = ICW_Config.ItemLookupCodeMask1;
                    _view.Description = ICW_Config.DescriptionMask1;
                    _view.ExtendedDescription = ICW_Config.ExtendedDescriptionMask1;
                    _view.BinLocation = ICW_Config.BinLocationMask1;
                    _view.SubDescription1 = ICW_Config.SubDescription1Mask1;
                    _view.SubDescription2 = ICW_Config.SubDescription2Mask1;
                    _view.SubDescription3 = ICW_Config.SubDescription3Mask1;
                    _view.MatrixLookupCode = ICW_Config.LinkedLookupCodeMask1;
                    _view.MatrixDescription = ICW_Config.LinkedDescriptionMask1;
                    _view.ParentQuantity = 0;
                    break;

                case 2:
                    _view.ItemLookupCode = ICW_Config.ItemLookupCodeMask2;
                    _view.Description = ICW_Config.DescriptionMask2;
                    _view.ExtendedDescription = ICW_Config.ExtendedDescriptionMask2;
                    _view.BinLocation = ICW_Config.BinLocationMask2;
                    _view.SubDescription1 = ICW_Config.SubDescription1Mask2;
                    _view.SubDescription2 = ICW_Config.SubDescription2Mask2;
                    _view.SubDescription3 = ICW_Config.SubDescription3Mask2;
                    _view.MatrixLookupCode = ICW_Config.LinkedLookupCodeMask2;
                    _view.MatrixDescription = ICW_Config.LinkedDescriptionMask2;
                    _view.ParentQuantity = 0;
                    break;
            }
        }

        /// <summary>
        /// Recalculates the fields that follow FldCode, for the main column (I 0) or the second
        /// column (I 1). Fields are walked in the ';'-separated FormulaOrder starting just after
        /// FldCode, and each one that has a formula is recomputed through CalcExpression. Example:
        /// order "SC;C;RC;P" with FldCode "C" recomputes RC, then P.
        /// </summary>
        public void CalcFields(string FldCode, int I)
        {
            try
            {
                string Formula = string.Empty, CostFormula = string.Empty, RepCostFormula = string.Empty, PriceFormula = string.Empty, PriceAFormula = string.Empty, PriceBFormula = string.Empty, PriceCFormula = string.Empty;
                // Formulas are loaded only when bgp.ID is 0. Otherwise they stay empty, and only
                // the cost split below can run.
                if (bgp.ID == 0)
                {
                    Formula = ICW_Config.FormulaOrder;
                    CostFormula = ICW_Config.CostFormula;
                    RepCostFormula = ICW_Config.ReplacementCostFormula;
                    PriceFormula = ICW_Config.PriceFormula;
                    PriceAFormula = ICW_Config.PriceAFormula;
                    PriceBFormula = ICW_Config.PriceBFormula;
                    PriceCFormula = ICW_Config.PriceCFormula;
                }
                // In mode 1, a change to the main cost is split over the parent quantity into
                // Cost_1, rounded to 2 places, and the second column is recalculated. Example:
                // Cost 10 and ParentQuantity 3 give 3.33.
                if (FldCode == "C" && I == 0)
                {
                    if (_view.FormModeID == 1 && _view.ParentQuantity > 0)
                    {
                        _view.Cost_1 = Math.Round((_view.Cost / Convert.ToDecimal(_view.ParentQuantity)), 2);
                        // The recursive call passes I 1, so neither I 0 guard fires again and the
                        // recursion stops after one level.
                        CalcFields("C", 1);
                    }
                }
                // This is a substring test over the formula texts: a code counts as used if it
                // appears anywhere, so "P" also matches a formula that contains only "PA".
                var FormulaFields = CostFormula + RepCostFormula + PriceFormula + PriceAFormula + PriceBFormula + PriceCFormula;
                if (FormulaFields.Contains(FldCode))
                {
                    // Stays -1 when FldCode is not in the order list; every listed field is then
                    // recalculated from the first one.
                    int FldIndex = -1;
                    var AllFields = Formula.Split(';');
                    for (int i = 0; i <= AllFields.Length - 1; i++)
                    {
                        if (AllFields[i] == FldCode)
                        {
                            FldIndex = i;
                            break;
                        }
                    }
                    for (int i = FldIndex + 1; i <= AllFields.Length - 1; i++)
                    {
                        switch (AllFields[i])
                        {
                            case "C":
                                if (!string.IsNullOrEmpty(CostFormula))
                                {
                                    // Formula results are in local currency and are converted to
                                    // the shown currency with 2-place rounding.
                                    if (I == 0)
                                        _view.Cost = ExchangeCostLCtoFC(Convert.ToDecimal(CalcExpression(CostFormula, I)), false, true);
                                    else
                                        _view.Cost_1 = ExchangeCostLCtoFC(Convert.ToDecimal(CalcExpression(CostFormula, I)), false, true);
                                    if (I == 0 && _view.FormModeID == 1 && _view.ParentQuantity > 0)
                                    {
                                        // This split uses RoundItemCost, which rounds to 3 places,
                                        // where the split at the top rounds to 2. Example: 10 over
                                        // 3 gives 3.333 here.
                                        _view.Cost_1 = RoundItemCost((I == 0 ? _view.Cost : _view.Cost_1) / Convert.ToDecimal(_view.ParentQuantity));
                                        CalcFields("C", 1);
                                    }
                                }
                                break;

                            case "RC":
                                if (RepCostFormula != "")
                                {
                                    if (I == 0)
                                        _view.ReplacementCost = ExchangeCostLCtoFC(Convert.ToDecimal(CalcExpression(RepCostFormula, I)), false, true);
                                    else
                                        _view.ReplacementCost_1 = ExchangeCostLCtoFC(Convert.ToDecimal(CalcExpression(RepCostFormula, I)), false, true);
                                }
                                break;

                            // Prices are written as computed, with no currency conversion or
                            // rounding.
                            case "P":
                                if (PriceFormula != "")
                                {
                                    if (I == 0)
                                        _view.Price = Convert.ToDecimal(CalcExpression(PriceFormula, I));
                                    else
                                        _view.Price_1 = Convert.ToDecimal(CalcExpression(PriceFormula, I));
                                }
                                break;

                            case "PA":
                                if (PriceAFormula != "")
                                {
                                    if (I == 0)
                                        _view.PriceA = Convert.ToDecimal(CalcExpression(PriceAFormula, I));
                                    else
                                        _view.PriceA_1 = Convert.ToDecimal(CalcExpression(PriceAFormula, I));
                                }
                                break;

                            case "PB":
                                if (PriceBFormula != "")
                                {
                                    if (I == 0)
                                        _view.PriceB = Convert.ToDecimal(CalcExpression(PriceBFormula, I));
                                    else
                                        _view.PriceB_1 = Convert.ToDecimal(CalcExpression(PriceBFormula, I));
                                }
                                break;

                            case "PC":
                                if (PriceCFormula != "")
                                {
                                    if (I == 0)
                                        _view.PriceC = Convert.ToDecimal(CalcExpression(PriceCFormula, I));
                                    else
                                        _view.PriceC_1 = Convert.ToDecimal(CalcExpression(PriceCFormula, I));
                                }
                                break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Rounds to 3 places with Math.Round's default midpoint rule, which rounds to even: 2.0005
        /// gives 2.000 and 2.0015 gives 2.002.
        /// </summary>
        decimal RoundItemCost(decimal Value)
        {
            return Math.Round(Value, 3);
        }

        /// <summary>
        /// Evaluates one formula with a fresh parser, using "." as the decimal point and named
        /// constants. U1 to U5 come from the numeric user fields; SC, C, RC, P, PA, PB and PC come
        /// from the chosen column. Costs are converted to local currency first, unrounded.
        /// </summary>
        double CalcExpression(string Expression, int I)
        {
            double quantity = 0;
            oParser = new ExpressionParser();
            string DecimalSeperator = ".";
            oParser.SetDecimalPoint(DecimalSeperator);
            // In mode 1, the second column divides the user field values by the parent quantity;
            // otherwise the divisor is 1. Example: U1 of "30" with ParentQuantity 6 gives 5.
            if (I == 1 && _view.FormModeID == 1 && _view.ParentQuantity > 0)
            {
                quantity = _view.ParentQuantity;
            }
            else
            {
                quantity = 1;
            }
            string U1 = "U1", U2 = "U2", U3 = "U3", U4 = "U4", U5 = "U5";
            // Needs at least five entries. A null entry converts to 0, while text that does not
            // parse as a number throws.
            string[] UsrFIleds = _view.numUserField;
            string SC = "SC", C = "C", RC = "RC", P = "P", PA = "PA", PB = "PB", PC = "PC";
            // Supplier cost is converted with InForce true, so it uses the exchange rate even when
            // costs are kept in local currency.
            double dSC = Convert.ToDouble(ExchangeCostFCtoLC(I == 0 ? _view.SupplierCost : _view.SupplierCost_1, true, false));
            double dC = Convert.ToDouble(ExchangeCostFCtoLC(I == 0 ? _view.Cost : _view.Cost_1, false, false));
            double dRC = Convert.ToDouble(ExchangeCostFCtoLC(I == 0 ? _view.ReplacementCost : _view.ReplacementCost_1, false, false));
            double dP = Convert.ToDouble(I == 0 ? _view.Price : _view.Price_1);
            double dPA = Convert.ToDouble(I == 0 ? _view.PriceA : _view.PriceA_1);
            double dPB = Convert.ToDouble(I == 0 ? _view.PriceB : _view.PriceB_1);
            double dPC = Convert.ToDouble(I == 0 ? _view.PriceC : _view.PriceC_1);
            oParser.AddConstant(U1, Convert.ToDouble(UsrFIleds[0]) / quantity);
            oParser.AddConstant(U2, Convert.ToDouble(UsrFIleds[1]) / quantity);
            oParser.AddConstant(U3, Convert.ToDouble(UsrFIleds[2]) / quantity);
            oParser.AddConstant(U4, Convert.ToDouble(UsrFIleds[3]) / quantity);
            oParser.AddConstant(U5, Convert.ToDouble(UsrFIleds[4]) / quantity);
            oParser.AddConstant(SC, dSC);
            oParser.AddConstant(C, dC);
            oParser.AddConstant(RC, dRC);
            oParser.AddConstant(P, dP);
            oParser.AddConstant(PA, dPA);
            oParser.AddConstant(PB, dPB);
            oParser.AddConstant(PC, dPC);
            return oParser.ParseExpression(Expression);
        }

        /// <summary>
        /// Converts a shown value to local currency by dividing by the rate. This happens only when
        /// costs are kept in supplier currency or InForce is set, and only for a currency with a
        /// nonzero ID and rate. Example: 400 at rate 4 gives 100. A null currency yields 0.
        /// </summary>
        private decimal ExchangeCostFCtoLC(decimal iValue, bool InForce, bool DoRound)
        {
            if (currency == null)
                return decimal.Zero;
            decimal result = decimal.Zero;
            if (ICW_Config.CostInSupplierCurrency || InForce)
            {
                if (currency.ID != 0 && currency.ExchangeRate != 0)
                {
                    result = iValue / Convert.ToDecimal(currency.ExchangeRate);
                }
                else
                {
                    result = iValue;
                }
            }
            else
            {
                result = iValue;
            }
            // Rounding to 2 places uses the to-even midpoint rule, so 2.345 gives 2.34.
            if (DoRound)
            {
                result = Math.Round(result, 2);
            }
            return result;
        }

        /// <summary>
        /// The inverse of ExchangeCostFCtoLC: it multiplies by the rate under the same conditions.
        /// Example: 100 at rate 4 gives 400; with ID 0 or rate 0 the value passes through
        /// unchanged.
        /// </summary>
        private decimal ExchangeCostLCtoFC(decimal iValue, bool InForce, bool DoRound)
        {
            if (currency == null)
                return decimal.Zero;
            decimal result = decimal.Zero;
            if (ICW_Config.CostInSupplierCurrency || InForce)
            {
                if (currency.ID != 0 && currency.ExchangeRate != 0)
                {
                    result = iValue * Convert.ToDecimal(currency.ExchangeRate);
                }
                else
                {
                    result = iValue;
                }
            }
            else
            {
                result = iValue;
            }
            if (DoRound)
            {
                result = Math.Round(result, 2);
            }
            return result;
        }

        /// <summary>
        /// Saves the record inside a transaction started on the data provider, ending the
        /// transaction only after the update succeeds.
        /// </summary>
        public async Task<bool> Update()
        {
            var ok = false;
            using (var context = await _data.StartTransactionContextAsync())
            {
                try
                {
                    await _itemCommands.UpdateICWItemAsync(context, _CurrentICW);
                    await context.EndTransactionAsync();
                    ok = true;
                }
                catch (Exception ex)
                {
                    // On failure, the error is recorded on the context and rethrown, so the method
                    // only ever returns true; the using block then disposes the context.
                    ok = false;
                    context.Error = ex;
                    throw;
                }
                return ok;
            }
        }

        /// <summary>
        /// Exposes config flags to callers as plain getters.
        /// </summary>
        public bool get_CalcSeqNoInMatrix() => ICW_Config.CalcSeqNoInMatrix;

        public bool get_HandleAttributes() => ICW_Config.HandleAttributes;

        /// <summary>
        /// Builds a two-column table, Id and Name, both holding text, from the attribute list for
        /// the given ID. An empty list gives an empty table that still has both columns.
        /// </summary>
        public async Task<DataTable> GetUserFieldAttributesbyID(int ID)
        {
            var result = (await _Queries.GetUserFieldAttributesbyIDAsync(ID)).ToArray();
            var attributesTable = new DataTable();
            attributesTable.Columns.Add("Id");
            attributesTable.Columns.Add("Name");
            foreach (var attriTemp in result)
            {
                var newRow = attributesTable.Rows.Add();
                newRow["Id"] = attriTemp.Id.ToString();
                newRow["Name"] = attriTemp.Name.ToString();
            }
            return attributesTable;
        }

        /// <summary>
        /// Passes the dimension lookup straight through to the queries.
        /// </summary>
        public async Task<ICW_DimensionModel> GetDimensionByID(int DID) => await _Queries.GetDimentionByID(DID);
    }
}
