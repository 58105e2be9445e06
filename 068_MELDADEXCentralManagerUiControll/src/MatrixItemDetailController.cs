/*
 * Backs the detail screen for a matrix item class, a parent record whose component items are laid
 * out along up to three dimensions of attributes. InitializeAsync loads or creates the class and
 * fills the view, and it must run before the other members because it sets the store list, the
 * per-store component cache and the sync-state map. While the user edits, the controller keeps the
 * component grid, the per-store quantity grid and the dimension attribute lists in the view model.
 * TrySaveOrGetErrorMessageAsync then validates and, inside one transaction, writes the class, its
 * component items, their per-store dynamic values and the attribute display order. Per-store
 * dynamic changes are collected in a shared dictionary, grouped by store and handed to the
 * distributed sync manager.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Forms;
using MELDADEX.APP.Resources;
using MELDADEX.Central.Manager.Interfaces;
using MELDADEX.Central.Manager.Interfaces.Data;
using MELDADEX.Central.Manager.Interfaces.Data.Configuration;
using MELDADEX.Central.Manager.Interfaces.Extensions;
using MELDADEX.Central.Manager.Services.Extensions;
using MELDADEX.Central.Manager.Services.Helpers;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Models;
using MELDADEX.Central.Models.Enums;
using MELDADEX.Central.Models.Interface;
using MELDADEX.Central.Models.Item;
using MELDADEX.RMSPOP.Forms;

namespace MELDADEX.Central.Manager.UiControllers
{
    public sealed class MatrixItemDetailController : BaseDetailController<DetailContext>, IDimensionsManagingController,
        IChooseColumnsController, IFilterByAttributeController, ICreateComponentsController, IParentGridManipulator
    {
        #region --[Fields]--
        /// <summary>
        /// Maps item-dynamic field names to the matching item field names, for example PriceLevelA
        /// to PriceA. The save step uses this map to find the item getter that goes with each
        /// changed dynamic field. Names not listed, such as Quantity or TaxID, are looked up under
        /// their own name.
        /// </summary>
        public static readonly IDictionary<string, string> ItemFieldsByItemDynamicMap =
            new ReadOnlyDictionary<string, string>(new Dictionary<string, string>
            {
                { "PriceLevelA", "PriceA" },
                { "PriceLevelB", "PriceB" },
                { "PriceLevelC", "PriceC" },
                { "MSRP", "MSRP" },
                { "LowerBound", "PriceLowerBound" },
                { "UpperBound", "PriceUpperBound" },
                { "Price", "Price" },
                { "Cost", "Cost" }
            });

        /// <summary>
        /// Holds the pending per-store field changes for one component while it is being saved.
        /// Entries are keyed by ItemDynamicField.FieldKey, so a second change to the same field and
        /// store replaces the first. The dictionary is cleared before each store and before each
        /// component.
        /// </summary>
        private readonly IDictionary<string, ItemDynamicField> _itemDynamicValues = new Dictionary<string, ItemDynamicField>();
         /// <summary>
         /// Filled only by OnUpdateItemDynamicFieldForStoreTaxAsync and cleared on every
         /// InitializeAsync. Its entries use the same key scheme as the main change dictionary.
         /// </summary>
         private readonly IDictionary<string, ItemDynamicField> _itemDynamicValuesForTaxID = new Dictionary<string, ItemDynamicField>();
       

        private readonly ICentralConfigurationHolder _centralConfig;

        private readonly IDataProvider _data;

        private readonly IItemsManager _itemsManager;
        private readonly IMiscellaneousQueries _miscQueries;
        private readonly IStoreQueries _storeQueries;
        private readonly IDimensionsQueries _dimensionsQueries;
        private readonly ISupplierQueries _supplierQueries;
        private IMatrixItemDetailViewModel _view;
        private readonly IItemClassQueries _ICQueries;
        private readonly IItemCommands _itemCommands;
        private readonly IItemQueries _itemQueries;
        private ItemModel _currentItem;
        private ItemClassModel _currentItemClass;
        private DetailContext _context;
        /// <summary>
        /// Says how many dimensions the quantity grid was built for. SetQuantityView sets it, and
        /// AssignComponentItemsQuantityTodimension and GetComponentItem read it, so those two
        /// depend on SetQuantityView having run first.
        /// </summary>
        public enumDimensionCount _dimensionMode;

        private readonly string strColQuantity = "_QtyOnHand";
        private readonly string strColQuantityCommitted = "_QtyCommitted";
        private readonly string strColQuantityAvailable = "_QtyAvailable";
        private readonly string strColQuantityOrder = "_QtyOnOrder";
        private readonly string strColQuantityTransferOut = "_QtyTransOut";
        private ItemClassComponentModel _ICC;
        private readonly ISyncGuidGenerator _syncGuidGenerator;

        /// <summary>
        /// Holds the component list for each store, indexed by the position of the store in the
        /// view's store list. It is sized in InitializeAsync, filled on demand by SetQuantityView
        /// and reloaded per store during save. The quantities edited in the grid live in these
        /// objects until they are saved.
        /// </summary>
        public IEnumerable<ItemClassComponenView>[] _ClassComponents;

        private DataSet _dtQuantityView;

        private readonly IItemClassCommand _ItemClasscommand;
        private readonly IDynamicPropertyProvider _dynamicProperties;
        private readonly IDistributedDataOperationManager _syncManager;
        private string[] strDynamicColumns;
        private int SequenceNo;
        /// <summary>
        /// Set by AssignCurrentItemFieldsFromView when any header field that is copied onto
        /// components has changed. It decides whether the user is asked to push the header values
        /// onto existing component items.
        /// </summary>
        private bool _requireUpdateComponentFromHeader;
        /// <summary>
        /// Maps each store id to whether that store has already received the full dynamic data of
        /// this class. A store marked false gets every dynamic field on the next save, and it is
        /// marked true once its last component has been sent.
        /// </summary>
        private Dictionary<int, bool> syncStores;
        /// <summary>
        /// These two track cost and price separately, so that for an existing class only the field
        /// the user changed is written to the per-store records.
        /// </summary>
        private bool _requireUpdateCostComponentFromHeader = false;
        private bool _requireUpdatePriceComponentFromHeader = false;
        #endregion
        #region --[Public Methods]--
        /// <summary>
        /// Only stores the injected services. No data is loaded until InitializeAsync is called.
        /// </summary>
        public MatrixItemDetailController(
            MELDADEX.Central.Manager.Interfaces.Data.IDataProvider data,
            IItemsManager itemsManager,
            IMiscellaneousQueries miscQueries,
            IStoreQueries storeQueries,
            IDimensionsQueries dimensionsQueries,
            ISupplierQueries supplierQueries,
            IItemClassQueries ICQueries,
            ISyncGuidGenerator syncGuidGenerator,
            IDynamicPropertyProvider dynamicProperties,
            IItemQueries itemQueries,
            IItemCommands itemCommands,
            IDistributedDataOperationManager syncManager,
            IItemClassCommand Classcommand,
            ICentralConfigurationHolder centralConfig)
        {
            _data = data;
            _itemsManager = itemsManager;
            _miscQueries = miscQueries;
            _storeQueries = storeQueries;
            _dimensionsQueries = dimensionsQueries;
            _supplierQueries = supplierQueries;
            _ICQueries = ICQueries;
            _syncGuidGenerator = syncGuidGenerator;
            _ItemClasscommand = Classcommand;
            _dynamicProperties = dynamicProperties;
            _itemQueries = itemQueries;
            _itemCommands = itemCommands;
            _syncManager = syncManager;
            _centralConfig = centralConfig;
        }

        /// <summary>
        /// Loads the class for the context, or creates a new one, and fills the view. The order
        /// matters: the view and context come first, and the per-store arrays are created after the
        /// view is filled because their size comes from the view's store list.
        /// </summary>
        public async Task InitializeAsync(IMatrixItemDetailViewModel viewModel, DetailContext context)
        {
            _view = viewModel;
            SetContext(context);
            _context = context;
            SequenceNo = context.SNo;
            // Removes per-store tax changes left over from a record shown earlier.
            _itemDynamicValuesForTaxID.Clear();

            if (context.IsNew)
            {
                // A new class only needs a fresh sync guid here. All other fields keep their
                // defaults until the user fills them in.
                _currentItemClass = new ItemClassModel
                {
                    SyncGuid = _syncGuidGenerator.GenerateSyncGuid()
                };
            }
            else
            {
                // Selects the matching row in the parent grid so that the list and the detail stay
                // in step.
                if (_context.GridController != null)
                    _context.GridController.SelectRecordWithID(SequenceNo);

                _currentItemClass = await _ICQueries.GetItemsClassByIDAsync(context.ID);
                // When no class is found, the method stops here. The view is not filled, and the
                // component cache, the deletion list and the sync map are not recreated.
                if (_currentItemClass == null)
                    return;

                // A copy keeps the loaded field values but gets id 0 and a new sync guid in both
                // the class and the context, so the next save inserts a new class instead of
                // updating the source.
                if (_context.IsCopy)
                {
                    _context.ID = 0;
                    _currentItemClass.ID = 0;
                    _currentItemClass.SyncGuid = _syncGuidGenerator.GenerateSyncGuid();
                }
            }

            await AssignViewFromCurrentItemFieldsAsync(context);
            // One slot per store, all null, so SetQuantityView loads each store's components on
            // first use.
            _ClassComponents = new IEnumerable<ItemClassComponenView>[_view.Stores.Length];
            deletedItemClassComponent = new List<Guid>();
            syncStores = new Dictionary<int, bool>();
        }

        /// <summary>
        /// Seeds the sync map with each store's membership in the current store groups. It needs
        /// InitializeAsync to have created the map and loaded the stores first.
        /// </summary>
        public void InitSyncStores()
        {
            if (_view.Stores.Length != 0)
            {
                foreach (IdAndName store in _view.Stores)
                {
                    syncStores[store.Id] = _view.IsValidStoreFromCurrentStoreGroups(store.Id);
                }
            }
        }

        /// <summary>
        /// The context id is the 1-based dimension number, so dimension 1 uses index 0. The DataSet
        /// built from the chosen set has the columns ID, Attribute and Code. These are the columns
        /// the display-order save reads later.
        /// </summary>
        async Task<bool> IDimensionsManagingController.TrySaveDimensionAsync(IDimensionSetListViewModel view, DimensionDetailContext context)
        {
            IDimensionData dimension = _view.Dimensions[context.ID - 1];
            dimension.DimensionText = view.SelectedText;
            // Cleared first, so that if the query fails the dimension is not left holding the
            // previous set's attributes.
            dimension.DimensionAttributes = null;

            var attributes = await _dimensionsQueries.GetDimensionAttributesByDimensionIdAsync(view.SelectedID);
            dimension.DimensionAttributes = attributes.Select(da => new { da.ID, da.Attribute, da.Code }).ToDataSet();
            return true;
        }

        /// <summary>
        /// Cancelling needs no undo, because nothing is written to the dimension until a save.
        /// </summary>
        Task<bool> IDimensionsManagingController.TryCancelDimensionAsync(IDimensionSetListViewModel view, DimensionDetailContext context)
        {
            return Task.FromResult(true);
        }

        public async Task<IdAndName[]> GetCatagory(int DeptID)
        {
            return (await _miscQueries.GetIdAndNameForCategoriesofDepartmentAsync(DeptID)).ToArray();
        }

        /// <summary>
        /// Returns the stored title for dimension 1, 2 or 3, or an empty string for any other
        /// number. An unsaved copy always gets an empty title.
        /// </summary>
        public string GetTitle(int cnt)
        {
            string title = "";
            if (cnt == 1)
                title = _currentItemClass.Title1;
            else if (cnt == 2)
                title = _currentItemClass.Title2;
            else if (cnt == 3)
                title = _currentItemClass.Title3;

            title = _context.IsCopy && _currentItemClass.ID == 0 ? "" : title;
            return title;
        }

        /// <summary>
        /// Writes the title for dimension 1, 2 or 3 and returns the value it was given. Any other
        /// number changes nothing.
        /// </summary>
        public string SetTitle(int cnt, string ret)
        {
            if (cnt == 1)
                _currentItemClass.Title1 = ret;
            else if (cnt == 2)
                _currentItemClass.Title2 = ret;
            else if (cnt == 3)
                _currentItemClass.Title3 = ret;

            return ret;
        }


        /// <summary>
        /// Queries the attribute order with class id 0, which gives the attribute list a class has
        /// before it is saved.
        /// </summary>
        public async Task<DataSet> GetBlankDimensionAtrributes(int Dim)
        {
            DataSet ds = new DataSet();
            var dt = await _ICQueries.GetMatrixAttributeDisplayOrderByDimIDAsync(0, Dim);
            ds = dt.ToDataSet();
            return ds;
        }

        public async Task<DataSet> GetDimensionAtrributes(int Dim)
        {
            DataSet ds = new DataSet();
            // An unsaved copy uses id 0, so the attributes come from the same query a new class
            // would use and not from the source class.
            int ItemID = _context.IsCopy && _currentItemClass.ID == 0 ? 0 : _currentItemClass.ID;
            var dt = await _ICQueries.GetMatrixAttributeDisplayOrderByDimIDAsync(ItemID, Dim);
            ds = dt.ToDataSet();
            return ds;
        }

        public async Task GetDimensionComponent()
        {
            DataSet ds = new DataSet();
            // For any copy, the component grid is loaded with class id 0, so the source class's
            // components are not shown as this class's rows.
            int ID = _context.IsCopy ? 0 : _currentItemClass.ID;
            var dt = await _ICQueries.GetItemClassComponentrByDimIDAsync(null, ID);
            ds = dt.ToDataSet();
            _view.DimComponent = ds;
        }

        /// <summary>
        /// Merges incoming component rows into the grid. A row is skipped when its lookup code is
        /// already present, or when its three dimension values match an existing row. Blank and
        /// whitespace values count as equal to empty, so a blank Dimension3 matches an empty one.
        /// </summary>
        public async Task SetDimensionComponent(DataSet ds)
        {
            if (_view.DimComponent != null && _view.DimComponent.Tables[0].Rows.Count > 0)
            {
                // This is a deferred query. It reads the grid at the time of each Contains call,
                // but rows are only added after the loop, so all checks see the grid as it was
                // before the merge.
                var itemLookupCode = _view.DimComponent.Tables[0].AsEnumerable().Select(ilc => ilc.Field<string>("ItemLookupCode"));
                var duplicateItems = new List<DataRow>();

                foreach (DataRow x in ds.Tables[0].AsEnumerable())
                {
                    if (itemLookupCode.Contains(x.Field<string>("ItemLookupCode")))
                    {
                        duplicateItems.Add(x);
                    }
                    else
                    {
                        var newItemDim1 = string.IsNullOrWhiteSpace(x.Field<string>("Dimension1")) ? string.Empty : x.Field<string>("Dimension1").ToString();
                        var newItemDim2 = string.IsNullOrWhiteSpace(x.Field<string>("Dimension2")) ? string.Empty : x.Field<string>("Dimension2").ToString();
                        var newItemDim3 = string.IsNullOrWhiteSpace(x.Field<string>("Dimension3")) ? string.Empty : x.Field<string>("Dimension3").ToString();

                        var temp = _view.DimComponent.Tables[0].AsEnumerable().Where(ilc =>
                            (string.IsNullOrWhiteSpace(ilc.Field<string>("Dimension1")) ? string.Empty : ilc.Field<string>("Dimension1").ToString()) == newItemDim1 &&
                            (string.IsNullOrWhiteSpace(ilc.Field<string>("Dimension2")) ? string.Empty : ilc.Field<string>("Dimension2").ToString()) == newItemDim2 &&
                            (string.IsNullOrWhiteSpace(ilc.Field<string>("Dimension3")) ? string.Empty : ilc.Field<string>("Dimension3").ToString()) == newItemDim3);

                        if (temp != null && temp.Count() > 0)
                        {
                            duplicateItems.Add(x);
                        }
                    }
                }

                // Except compares row references, so only the exact row objects collected as
                // duplicates are dropped.
                var distincDataRow = ds.Tables[0].AsEnumerable().Except(duplicateItems).ToList();

                foreach (var x in distincDataRow)
                {
                    // Rows are copied in through ItemArray because a DataRow cannot belong to two
                    // tables. This relies on the incoming table having the same column order as
                    // the grid.
                    _view.DimComponent.Tables[0].Rows.Add(x.ItemArray);
                }
            }
            else
            {
                // With no existing rows, the incoming DataSet replaces the grid whole.
                _view.DimComponent = ds;
            }
        }

        /// <summary>
        /// Sync guids of component records to delete on the next save.
        /// InsertUpdateItemClassComponent deletes each one before it writes the remaining rows.
        /// </summary>
        List<Guid> deletedItemClassComponent = new List<Guid>();

        /// <summary>
        /// Empties the component grid. The sync guids of rows that were already saved go into the
        /// deletion list first, so the save can remove them from the database. The list is replaced
        /// here, not appended to, and rows without a guid have nothing stored to delete.
        /// </summary>
        public void ClearDimensionComponent()
        {
            DataSet ds = new DataSet();
            ds = _view.DimComponent;
            deletedItemClassComponent = ds.Tables[0].AsEnumerable()
                .Where(icc => icc["ICCSyncGuid"] != DBNull.Value && icc.Field<Guid>("ICCSyncGuid") != Guid.Empty)
                .Select(x => x.Field<Guid>("ICCSyncGuid")).ToList();

            ds.Tables[0].Rows.Clear();
            _view.DimComponent = ds;
        }

        /// <summary>
        /// Builds one quantity table per store, named after the store id, and hands the set to the
        /// view. With three dimensions, each row is a (Dimension1, Dimension2) pair and there is a
        /// column for each distinct Dimension3 value. With two dimensions, each row is a Dimension1
        /// value and there is a column for each Dimension2 value. With one dimension, there is a
        /// single Quantity column. Every table ends with a SubTotal column.
        /// </summary>
        public async Task SetQuantityView()
        {
            _dtQuantityView = new DataSet();
            _dtQuantityView.Clear();
            DataTable[] Data = new DataTable[_view.Stores.Length];

            IDimensionData D1 = _view.Dimensions[0];
            IDimensionData D2 = _view.Dimensions[1];
            IDimensionData D3 = _view.Dimensions[2];


            DataTable dt1 = new DataTable();
            DataTable dt2 = new DataTable();
            DataTable dt3 = new DataTable();

            // A dimension with no attributes keeps an empty table, so its row count of 0 makes it
            // count as unused in the checks below.
            if (D1.DimensionAttributes != null)
                dt1 = D1.DimensionAttributes.Tables[0];

            if (D2.DimensionAttributes != null)
                dt2 = D2.DimensionAttributes.Tables[0];

            if (D3.DimensionAttributes != null)
                dt3 = D3.DimensionAttributes.Tables[0];

            int storeID = 0;
            for (int store = 0; store < _view.Stores.Length; store++)
            {

                DataTable view;

                if (dt3.Rows.Count > 0 && dt2.Rows.Count > 0 && dt1.Rows.Count > 0)
                    view = new DataTable(_view.Stores[store].Id.ToString());
                else if (dt1.Rows.Count > 0)
                    view = new DataTable(_view.Stores[store].Id.ToString());
                else
                    view = new DataTable(_view.Stores[store].Id.ToString());




                storeID = _view.Stores[store].Id;

                // Each store's components are loaded only once. Quantities the user has already
                // changed in these objects survive when the grid is rebuilt, for example after the
                // displayed quantity type changes.
                if (_ClassComponents[store] == null)
                    _ClassComponents[store] = await _ICQueries.GetItemClassComponentrByDimIDAsync(null, _currentItemClass.ID);
                if (_ClassComponents != null && _ClassComponents.Any())
                {
                    if (dt3.Rows.Count > 0 && dt2.Rows.Count > 0 && dt1.Rows.Count > 0)
                    {
                        // With three dimensions, the distinct (Dimension1, Dimension2) keys become
                        // the rows. ToDataTable turns empty key values into "(none)".
                        var q1 = _ClassComponents[store].GroupBy(c1 => new { c1.Dimension1, c1.Dimension2 }, c1 => c1.ItemLookupCode)
                 .Select(g => g.Key).Distinct().ToList();

                        view = ToDataTable(q1.ToList(), view.TableName);
                    }
                    else
                    {
                        // With fewer than three dimensions, the rows are the distinct Dimension1
                        // values. An empty Dimension2 column is added so that later code reading
                        // dr["Dimension2"] still finds the column.
                        var q1 = _ClassComponents[store].GroupBy(c1 => new { c1.Dimension1 }, c1 => c1.ItemLookupCode)
                .Select(g => g.Key).Distinct().ToList();

                        view = ToDataTable(q1.ToList(), view.TableName);
                        view.Columns.Add("Dimension2");
                    }


                    if (dt3.Rows.Count > 0 && dt2.Rows.Count > 0 && dt1.Rows.Count > 0)
                    {
                        _dimensionMode = enumDimensionCount.fAttribute3;


                        foreach (var name in _ClassComponents[store].Select(c => c.Dimension3).Distinct())
                        {
                            // An empty or null dimension value gets the column "(none)".
                            // AssignQuantity writes to that same name when a component has no
                            // value for that dimension.
                            if (name != string.Empty && name != null)
                            {
                                view.Columns.Add(name);
                            }
                            else
                            {
                                view.Columns.Add("(none)");
                            }
                        }
                    }
                    else if (dt2.Rows.Count > 0 && dt1.Rows.Count > 0)
                    {
                        _dimensionMode = enumDimensionCount.fAttribute2;
                        foreach (var name in _ClassComponents[store].Select(c => c.Dimension2).Distinct())
                        {
                            if (name != string.Empty && name != null)
                            {
                                view.Columns.Add(name);
                            }
                            else
                            {
                                view.Columns.Add("(none)");
                            }
                        }
                    }
                    else if (dt1.Rows.Count > 0)
                    {
                        _dimensionMode = enumDimensionCount.fAttribute1;
                        view.Columns.Add("Quantity");
                    }
                    view.Columns.Add("SubTotal");
                    // The mode set above must be in place before this call, because both the fill
                    // step and GetComponentItem branch on it.
                    view = await AssignComponentItemsQuantityTodimension(view, storeID, store);

                }

                Data[store] = view;



            }


            _dtQuantityView.Tables.Clear();
            _dtQuantityView.Tables.AddRange(Data);
            _view.QuantitView = _dtQuantityView;
        }



        public async Task<Dictionary<short, IEnumerable<string>>> LoadSubDescriptionsAsync()
        {
            return await _miscQueries.GetItemSubDescriptions();
        }

        /// <summary>
        /// Fills the cells of one store's quantity table. For each row and each column value, it
        /// finds the matching components and adds their quantity of the kind chosen in the display
        /// combo. The parameter has the same name as the DataSet field, and everything here works
        /// on the per-store table passed in.
        /// </summary>
        private async Task<DataTable> AssignComponentItemsQuantityTodimension(DataTable _dtQuantityView, int iStore, int StoreIndex)
        {
            IEnumerable<ItemClassComponenView> ItemClassComponentList = null;

            ItemDynamicModel resultINVD;

            var val = _dimensionMode;
            switch (val)
            {
                case enumDimensionCount.fAttribute1:
                    for (int iRow = 0; iRow <= _dtQuantityView.Rows.Count - 1; iRow++)
                    {
                        DataRow dr = _dtQuantityView.Rows[iRow];
                        ItemClassComponentList = GetComponentItem(StoreIndex, Convert.ToString(dr["Dimension1"]), "", "");
                        foreach (ItemClassComponenView compItem in ItemClassComponentList)
                        {
                            // The stored per-store values are fetched only to fill quantities that
                            // are still 0. A value already set on the cached component, such as
                            // one the user edited, is kept.
                            resultINVD = await _ICQueries.GetItemsDynamicbyIDAsync(null, compItem.ItemID, iStore, _context.IsCopy);
                            if (compItem.Quantity == 0)
                            {
                                compItem.Quantity = resultINVD != null ? resultINVD.Quantity : 0;
                            }

                            if (compItem.QuantityCommitted == 0)
                            {
                                compItem.QuantityCommitted = resultINVD != null ? resultINVD.QuantityCommitted : 0;
                            }

                            // On-order and transfer-out amounts are fetched only when the combo
                            // shows them, at indexes 3 and 4. The other quantity types come from
                            // the per-store record.
                            switch (_view.cmbDisplayQty.SelectedIndex)
                            {
                                case 3:
                                    compItem.OnOrder = await _itemsManager.GetInventory_OnOrderAsync(compItem.ItemID);
                                    break;
                                case 4:
                                    compItem.TransferOut = await _itemsManager.GetInventory_TransferOutAsync(compItem.ItemID);
                                    break;
                            }
                            AssignQuantity(compItem, dr, "Quantity");
                        }
                    }
                    break;
                case enumDimensionCount.fAttribute2:
                    for (int iRow = 0; iRow <= _dtQuantityView.Rows.Count - 1; iRow++)
                    {
                        DataRow dr = _dtQuantityView.Rows[iRow];

                        // Each row is paired with every distinct Dimension2 value, which are the
                        // same values that became the columns, so each component lands in exactly
                        // one cell.
                        var q1 = _ClassComponents[StoreIndex].Select(c => c.Dimension2).Distinct();
                        foreach (var result in q1)
                        {
                            string Dim2 = result;
                            ItemClassComponentList = GetComponentItem(StoreIndex, Convert.ToString(dr["Dimension1"]), Dim2, "");
                            foreach (ItemClassComponenView compItem in ItemClassComponentList)
                            {
                                resultINVD = await _ICQueries.GetItemsDynamicbyIDAsync(null, compItem.ItemID, iStore, _context.IsCopy);
                                if (compItem.Quantity == 0)
                                    compItem.Quantity = resultINVD != null ? resultINVD.Quantity : 0;

                                if (compItem.QuantityCommitted == 0)
                                    compItem.QuantityCommitted = resultINVD != null ? resultINVD.QuantityCommitted : 0;

                                switch (_view.cmbDisplayQty.SelectedIndex)
                                {
                                    case 3:
                                        compItem.OnOrder = await _itemsManager.GetInventory_OnOrderAsync(compItem.ItemID);
                                        break;
                                    case 4:
                                        compItem.TransferOut = await _itemsManager.GetInventory_TransferOutAsync(compItem.ItemID);
                                        break;
                                }
                                AssignQuantity(compItem, dr, Dim2);
                            }
                        }
                    }
                    break;


                case enumDimensionCount.fAttribute3:
                    for (int iRow = 0; iRow <= _dtQuantityView.Rows.Count - 1; iRow++)
                    {
                        DataRow dr = _dtQuantityView.Rows[iRow];
                        var q1 = _ClassComponents[StoreIndex].Select(c => c.Dimension3).Distinct();
                        foreach (var result in q1)
                        {
                            string Dim3 = result;
                            ItemClassComponentList = GetComponentItem(StoreIndex, Convert.ToString(dr["Dimension1"]),
                                Convert.ToString(dr["Dimension2"]), Dim3);
                            foreach (ItemClassComponenView compItem in ItemClassComponentList)
                            {
                                resultINVD = await _ICQueries.GetItemsDynamicbyIDAsync(null, compItem.ItemID, iStore, _context.IsCopy);
                                if (compItem.Quantity == 0)
                                    compItem.Quantity = resultINVD != null ? resultINVD.Quantity : 0;

                                if (compItem.QuantityCommitted == 0)
                                    compItem.QuantityCommitted = resultINVD != null ? resultINVD.QuantityCommitted : 0;

                                switch (_view.cmbDisplayQty.SelectedIndex)
                                {
                                    case 3:
                                        compItem.OnOrder = await _itemsManager.GetInventory_OnOrderAsync(compItem.ItemID);
                                        break;
                                    case 4:
                                        compItem.TransferOut = await _itemsManager.GetInventory_TransferOutAsync(compItem.ItemID);
                                        break;
                                }
                                AssignQuantity(compItem, dr, Dim3);
                            }
                        }
                    }
                    break;
            }
            return _dtQuantityView;
        }
        /// <summary>
        /// Adds one column for each attribute row, naming an unnamed attribute "(none)", and then a
        /// SubTotal column.
        /// </summary>
        private void SetQuantityColumns(DataTable view, DataTable dt)
        {
            string attributeName = "";
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                attributeName = Convert.ToString(dt.Rows[i]["Attribute"]);
                if (attributeName != string.Empty && attributeName != null)
                {
                    view.Columns.Add(attributeName);
                }
                else
                {
                    view.Columns.Add("(none)");
                }
            }

            view.Columns.Add("SubTotal");
        }
        /// <summary>
        /// Returns the attribute names in table order. An entry whose attribute is empty stays
        /// null, so the array length always equals the row count.
        /// </summary>
        private string[] SetColumnsNamesbyDimension(DataTable dt)
        {
            string[] strAttributeName = new string[dt.Rows.Count];
            string attributeName = "";
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                attributeName = Convert.ToString(dt.Rows[i]["Attribute"]);
                if (attributeName != string.Empty && attributeName != null)
                {
                    strAttributeName[i] = attributeName;
                }

            }
            return strAttributeName;
        }

        /// <summary>
        /// Copies the header fields from the view into the class. The change flags are worked out
        /// first, because they compare the old class values with the view and would always be false
        /// once the fields are overwritten.
        /// </summary>
        private void AssignCurrentItemFieldsFromView()
        {
            _requireUpdateComponentFromHeader = false;

            _requireUpdateCostComponentFromHeader = _requireUpdatePriceComponentFromHeader = false;
            // Cost and price are compared as doubles, so for example a view cost of 5.00 against a
            // stored 5 counts as unchanged.
            if (_currentItemClass.Cost != Convert.ToDouble(_view.Cost))
                _requireUpdateCostComponentFromHeader = true;

            if (_currentItemClass.Price != Convert.ToDouble(_view.Price))
                _requireUpdatePriceComponentFromHeader = true;

            if (_currentItemClass.DepartmentID != _view.DepartmentID
                || _currentItemClass.CategoryID != _view.CategoryID
                || _currentItemClass.SupplierID != _view.SupplierID
                || _currentItemClass.TaxID != _view.TaxID
                || (int)_currentItemClass.BarcodeFormat != _view.BarcodeID
                || _currentItemClass.Price != Convert.ToDouble(_view.Price)
                || _currentItemClass.Cost != Convert.ToDouble(_view.Cost)
                || _currentItemClass.SubDescription1 != _view.SubDescription1
                || _currentItemClass.SubDescription2 != _view.SubDescription2
                || _currentItemClass.SubDescription3 != _view.SubDescription3
                )
                _requireUpdateComponentFromHeader = true;

            _currentItemClass.ItemLookupCode = _view.ItemLookupCode;
            _currentItemClass.SubDescription1 = _view.SubDescription1;
            _currentItemClass.SubDescription2 = _view.SubDescription2;
            _currentItemClass.SubDescription3 = _view.SubDescription3;
            _currentItemClass.Description = _view.Description;
            _currentItemClass.Notes = _view.Notes;
            _currentItemClass.Price = Convert.ToDouble(_view.Price);
            _currentItemClass.Cost = Convert.ToDouble(_view.Cost);
            _currentItemClass.DepartmentID = _view.DepartmentID;
            _currentItemClass.CategoryID = _view.CategoryID;
            _currentItemClass.SupplierID = _view.SupplierID;
            _currentItemClass.TaxID = _view.TaxID;
            _currentItemClass.BarcodeFormat = (BarcodeFormat)_view.BarcodeID;
            _currentItemClass.Dimensions = _view.DimensionsCount;
            _currentItemClass.Title1 = Convert.ToString(_view.Dimensions[0].DimensionText);
            _currentItemClass.Title2 = Convert.ToString(_view.Dimensions[1].DimensionText);
            _currentItemClass.Title3 = Convert.ToString(_view.Dimensions[2].DimensionText);
            // Titles are cut to 20 characters, so a 25-character dimension name keeps only its
            // first 20.
            if (_currentItemClass.Title1.Length > 20)
            {
                _currentItemClass.Title1 = _currentItemClass.Title1.Substring(0, 20);
            }
            if (_currentItemClass.Title2.Length > 20)
            {
                _currentItemClass.Title2 = _currentItemClass.Title2.Substring(0, 20);
            }
            if (_currentItemClass.Title3.Length > 20)
            {
                _currentItemClass.Title3 = _currentItemClass.Title3.Substring(0, 20);
            }
            _currentItemClass.ClassType = ClassType.MatrixItem;
            _currentItemClass.UseComponentPrice = false;
        }

        /// <summary>
        /// Runs the checks in order and returns the first message: lookup code, then at least one
        /// dimension, then at least one component row, then the component checks. A null result
        /// means every check passed.
        /// </summary>
        private async Task<string> SaveOrGetErrorMessageWithItemAsync()
        {
            string message = null;

            //validate base
            message = await ValidateMatrixItemLookup();
            if (message != null)
            {
                return message;
            }

            // single dimension required?
            if (string.IsNullOrEmpty(_view.Dimensions[0].DimensionText))
            {
                message = AppResource.VAL_ITEMONEDIMENSION;
                return message;
            }
            //require attributes

            if (_view.DimComponent == null || _view.DimComponent.Tables[0].Rows.Count == 0)
            {
                message = AppResource.VAL_ITEMCHANGEATTRIBUTEFORMATRIX;
                return message;
            }
            message = await ValidateComponentItemsAsync();

            return message;
        }


        /// <summary>
        /// Checks the component grid for dimension combinations that are not unique. It returns a
        /// message when two rows share the same Dimension1-Dimension2-Dimension3 key. Duplicate
        /// lookup codes are only highlighted in the view and do not block the save.
        /// </summary>
        private Task<string> ValidateComponentItemsAsync()
        {
            if (_view.DimComponent == null | _view.DimComponent.Tables[0].Rows.Count == 0)
            {
                return null;
            }
            var distnictData = _view.DimComponent.Tables[0].AsEnumerable().Select(rw => Convert.ToString(rw["ItemLookupCode"])).Distinct();
            var distnictDataList = distnictData.ToList();

            if (distnictData.Any(comp => comp == _currentItemClass.ItemLookupCode))
            {
                // The class's own lookup code is taken out of the distinct list before the count
                // check, so a component using it reduces the count and the rows get highlighted.
                distnictDataList.Remove(_currentItemClass.ItemLookupCode);
            }

            if (distnictDataList.Count() != _view.DimComponent.Tables[0].Rows.Count)
            {
                _view.HighlightDuplicateComponents(distnictDataList);
            }

            // "(none)" is removed from each key, so rows Red/L/(none) and Red/L/empty both become
            // "Red-L-" and count as duplicates.
            var distnictDataOfDimension = _view.DimComponent.Tables[0].AsEnumerable().Select(rw => string.Format("{0}-{1}-{2}", Convert.ToString(rw["Dimension1"]), Convert.ToString(rw["Dimension2"]), Convert.ToString(rw["Dimension3"])).Replace("(none)", "")).Distinct().ToList();
            if (distnictDataOfDimension.Count < _view.DimComponent.Tables[0].Rows.Count)
            {
                _view.HighlightDuplicateDimensionOfComponents();
                return Task.Run(() => AppResource.VAL_DIMENSIONUNIQUE);
            }
            return Task.FromResult((string)null);
        }

        /// <summary>
        /// Reloads the categories for the selected department and picks the first one. This assumes
        /// the department has at least one category.
        /// </summary>
        public async Task OnDepartmentsSelectionChangedAsync()
        {
            _view.Categories = (await _miscQueries.GetIdAndNameForCategoriesofDepartmentAsync(_view.DepartmentID)).ToArray();
            _view.CategoryID = _view.Categories[0].Id;
        }

        public async Task<IdAndName[]> OnDepartmentsSelectionChangedAsyncbyGrid(int DeptID)
        {
            return (await _miscQueries.GetIdAndNameForCategoriesofDepartmentAsync(DeptID)).ToArray();
        }

        /// <summary>
        /// Saves the class and everything under it. It returns a validation message, an empty
        /// string when the store-group check stops the save, or null on success. The sync map is
        /// updated first, then the fields are copied and checked. Only after that is the
        /// transaction opened.
        /// </summary>
        public async Task<string> TrySaveOrGetErrorMessageAsync(bool IsDimChanged = false)
        {

            // Stores is a delegate that is evaluated here. A store that belongs to the class but
            // has no entry in the map is added as not synced.
            IEnumerable<int> AllStore = ((IEntityStoreGroupAssociatedStores)_currentItemClass).Stores?.Invoke();
            if (AllStore != null && (AllStore.Count() > 0))
            {
                foreach (int StoreID in AllStore)
                {
                    bool syncstore;
                    if (!syncStores.TryGetValue(StoreID, out syncstore))
                        syncStores[StoreID] = false;
                }
            }

            // A copy of the keys is looped over because the map is changed inside the loop. A
            // store that no longer belongs to the class is set to not synced, so it gets the full
            // data if it is added back later.
            foreach (int StoreID in new List<int>(syncStores.Keys))
            {
                if ((AllStore == null) || (!AllStore.Contains(StoreID)))
                    syncStores[StoreID] = false;
            }
            AssignCurrentItemFieldsFromView();

            string strIsValid = await SaveOrGetErrorMessageWithItemAsync();

            if (strIsValid != null)
            {
                return strIsValid;
            }

            var parameterObjects = new List<Tuple<string, SynchronizableModel>>();
            DataSet dsItemDetails = _view.DimComponent;
            var parameterObjects2 = new List<object>();
            // Each component model built here carries only ids, prices and the class's stores.
            // These models feed the store-group check and, later, the job records.
            bool bTaxable = true;
            foreach (DataRow drComp in dsItemDetails.Tables[0].Rows)
            {
                ItemModel invm = new ItemModel
                {
                    ID = Convert.ToInt32(drComp["ItemID"]),
                    DepartmentID = Convert.ToInt32(drComp["DepartmentID"]),
                    CategoryID = Convert.ToInt32(drComp["CategoryID"]),
                    Taxable = bTaxable,
                    Price = Convert.ToDecimal(drComp["Price"]),
                    Cost = Convert.ToDecimal(drComp["Cost"])
                };

                ((IEntityStoreGroupAssociatedStores)invm).Stores = ((IEntityStoreGroupAssociatedStores)_currentItemClass).Stores;
                parameterObjects.Add(new Tuple<string, SynchronizableModel>("Item", invm));
                parameterObjects2.Add(invm);
            }

            var isInsert = _currentItemClass.ID == 0;

            // When the store-group reference check fails, an empty string is returned. It is
            // distinct from the null that means success, and nothing is written.
            if (!await StoreGroupReferenceHelper.Instance.CheckStoreGroupReference(_currentItemClass, parameterObjects))
            {
                return string.Empty;
            }

            using (new DeferSynchronize(DataOperationManager))
            {
                using (var context = await _data.StartTransactionContextAsync())
                {
                    try
                    {
                        // A class that already has an id, for example from an earlier insert in
                        // this controller that did not change the context, is updated rather than
                        // inserted a second time.
                        if (_context.ID == 0 && _currentItemClass.ID != 0)
                            _context.ID = _currentItemClass.ID;

                        // Insert/Update the managed item itself
                        if (_context.ID == 0)
                        {
                            var icid = await _ItemClasscommand.InsertItemClassAsync(context, _currentItemClass);
                            _currentItemClass.ID = icid;
                        }
                        else
                        {
                            await _ItemClasscommand.UpdateItemClassAsync(context, _currentItemClass);
                        }

                        bool isUpdateComponents = true;
                        // Only an existing class can ask the user to push header changes onto its
                        // components. For a new class the flag is cleared, so component rows keep
                        // their own values.
                        if (_context.ID != 0)
                        {
                            if (_requireUpdateComponentFromHeader && System.Windows.Forms.MessageBox.Show(AppResource.MSG_UPDATE_MATRIXCOMPONENT, "MELDADEX Central Manager",
                                                                   MessageBoxButtons.YesNo, MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.No)
                                isUpdateComponents = false;
                        }
                        else
                        {
                            _requireUpdateComponentFromHeader = false;
                        }
                        // Insert/Update component data
                        strIsValid = await InsertUpdateItemClassComponent(context, parameterObjects2, isUpdateComponents, _requireUpdateComponentFromHeader);
                        // A component-level failure, such as a duplicate lookup code, is stored as
                        // the context error and returned as the message. The commit below is never
                        // reached.
                        if (strIsValid != null)
                        {
                            context.Error = new Exception(strIsValid);
                            return strIsValid;
                        }

                        // Per-store dynamic values are written unless the dimensions changed on an
                        // existing class. An insert always writes them.
                        if (!IsDimChanged | isInsert)
                        {
                            await UpdateItemDynamicAsync(context, isUpdateComponents);
                        }
                        // The display-order records are added to the same list as the components,
                        // so the job call below receives both.
                        await InsertUpdateMatrixAttributeDisplayOrder(context, parameterObjects2);
                        if (isInsert)
                            await _ItemClasscommand.InsertItemClassJobAsync(context, _currentItemClass, parameterObjects2.ToArray());
                        else
                            await _ItemClasscommand.UpdateItemClassJobAsync(context, _currentItemClass, parameterObjects2.ToArray());

                        await context.EndTransactionAsync();
                    }
                    catch (Exception ex)
                    {
                        // The error is recorded on the transaction context before it is rethrown,
                        // so the context can see the failure when it is disposed.
                        context.Error = ex;
                        throw;
                    }
                }

            }

            // After a successful save, the grid row is refreshed and reselected by lookup code,
            // because a newly inserted class had no id the grid knew about. The context is rebuilt
            // from that row.
            if (_context.GridController != null)
            {
                await ((IGridMainpulatorCustom)_context.GridController).RefreshDataOfCurrentRecord(new KeyValuePair<String, Object>("ItemLookupCode:1", _currentItemClass.ItemLookupCode));
                _context.SetFrom(((IGridMainpulatorCustom)_context.GridController).GenerateDataContextFor(new KeyValuePair<String, Object>("ItemLookupCode", _currentItemClass.ItemLookupCode), false));
                _context.GridController.SelectRecordWithID(_currentItemClass.ItemLookupCode);
            }

            return null;
        }

        /// <summary>
        /// Overwrites the Description of every component row. It is saved on the next save.
        /// </summary>
        public void CopyDescriptionToAll(string description)
        {
            DataSet ds = _view.DimComponent;
            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                dr["Description"] = description;
            }
            _view.DimComponent = ds;
        }
        #endregion

        #region --[Private Methods]--
        /// <summary>
        /// Saves the attribute display order for all three dimensions. This expects each dimension
        /// to have an attribute DataSet, because every one is dereferenced.
        /// </summary>
        private async Task InsertUpdateMatrixAttributeDisplayOrder(IMeldadexTransactionContext context, List<object> parameterObjects)
        {
            IDimensionData D1 = _view.Dimensions[0];
            IDimensionData D2 = _view.Dimensions[1];
            IDimensionData D3 = _view.Dimensions[2];
            DataTable dt1 = D1.DimensionAttributes.Tables[0];
            DataTable dt2 = D2.DimensionAttributes.Tables[0];
            DataTable dt3 = D3.DimensionAttributes.Tables[0];
            await Check_N_Insert_Update_MatrixAttributeDisplayOrder(context, dt1, 1, parameterObjects);
            await Check_N_Insert_Update_MatrixAttributeDisplayOrder(context, dt2, 2, parameterObjects);
            await Check_N_Insert_Update_MatrixAttributeDisplayOrder(context, dt3, 3, parameterObjects);
        }

        /// <summary>
        /// Synchronises the stored display-order records of one dimension with its attribute table.
        /// Stored records whose id is missing from the table are made inactive, not deleted. Each
        /// table row is then updated or inserted with an order that follows its row position.
        /// </summary>
        private async Task Check_N_Insert_Update_MatrixAttributeDisplayOrder(IMeldadexTransactionContext context, DataTable dt1, int DimNo, List<object> parameterObjects)
        {
            var MADOMList = (await _ICQueries.GetListMatrixAttributeDisplayOrderByDimIDAsync(context, _currentItemClass.ID, DimNo)).ToList();
            DataRow[] result;

            foreach (MatrixAttributeDisplayOrderModel MADOMFromDB in MADOMList)
            {
                // The filter matches the table's ID column against the stored record's id, so rows
                // added in the UI with id 0 never match a stored record.
                result = dt1.Select(string.Format("{0} = '{1}'", "ID", MADOMFromDB.ID));

                if (result == null || result.Length == 0)
                {
                    MADOMFromDB.Inactive = true;
                    await _ItemClasscommand.UpdateMatrixAttributeDisplayOrderAsync(context, MADOMFromDB);
                }
            }

            int id = 0;
            bool doUpdate = false;
            MatrixAttributeDisplayOrderModel MADOM = new MatrixAttributeDisplayOrderModel();
            for (int j = 0; j < dt1.Rows.Count; j++)
            {
                id = Convert.ToInt32(Convert.ToString(dt1.Rows[j]["ID"]));

                if (id != 0)
                {

                    // A row with an id is updated only when the query returns an existing record
                    // for this class and that id. Otherwise it is inserted as a new record with a
                    // new sync guid.
                    MADOM = await _ICQueries.CheckMatrixAttributeDIsplayorderHasSameAttributeAsync(context, _currentItemClass.ID, id);

                    if (MADOM == null)
                    {
                        doUpdate = false;
                        MADOM = new MatrixAttributeDisplayOrderModel();
                        MADOM.SyncGuid = _syncGuidGenerator.GenerateSyncGuid();
                    }
                    else
                    {
                        doUpdate = true;
                    }
                }
                else
                {
                    doUpdate = false;
                    MADOM = new MatrixAttributeDisplayOrderModel();
                    MADOM.SyncGuid = _syncGuidGenerator.GenerateSyncGuid();
                }

                MADOM.ItemClassID = _currentItemClass.ID;
                MADOM.Dimension = DimNo;
                MADOM.Attribute = Convert.ToString(dt1.Rows[j]["Attribute"]);
                MADOM.Code = Convert.ToString(dt1.Rows[j]["Code"]);
                // The order is 1-based, so the first attribute row is stored with order 1.
                MADOM.DisplayOrder = j + 1;
                MADOM.Inactive = false;
                ((IEntityStoreGroupAssociatedStores)MADOM).Stores = ((IEntityStoreGroupAssociatedStores)_currentItemClass).Stores;
                MADOM.HQID = 0;

                try
                {
                    if (doUpdate)
                        await _ItemClasscommand.UpdateMatrixAttributeDisplayOrderAsync(context, MADOM);
                    else
                        await _ItemClasscommand.InsertMatrixAttributeDisplayOrderAsync(context, MADOM);

                    parameterObjects.Add(MADOM);
                }
                catch (Exception ex)
                {
                    context.Error = ex;
                    throw;
                }
            }
        }

        /// <summary>
        /// Writes every component row as an item plus its component record, and writes the new ids
        /// and sync guids back into the grid so that a later save updates them. It returns a
        /// message when a lookup code clashes with another item. When isUpdateComponents is false,
        /// only the duplicate check and the write-back run for each row.
        /// </summary>
        private async Task<string> InsertUpdateItemClassComponent(IMeldadexTransactionContext context,
            List<object> parameterObjects,
            bool isUpdateComponents, bool requireUpdateComponentFromHeader)
        {
            try
            {
                // Per-store dynamic records are prepared only for components that already exist,
                // those with an ItemID above 0, in every store of the class.
                var allStores = ((IEntityStoreGroupAssociatedStores)_currentItemClass).Stores?.Invoke();
                if (allStores != null && (allStores.Count() > 0))
                {
                    var itemIds = _view.DimComponent.Tables[0].AsEnumerable()
                        .Where(dr => dr.Field<Int32>("ItemID") > 0)
                        .Select(dr => dr.Field<Int32>("ItemID"));

                    await _ItemClasscommand.PrepareItemDynamic(context, allStores.ToArray(), itemIds.ToArray());
                }
                // Component records removed in the UI are deleted before the remaining rows are
                // written.
                foreach (var id in deletedItemClassComponent)
                {
                    await _ItemClasscommand.DeleteItemClassComponent(context, id);
                }

                // Header values replace row values only when they changed and the user agreed to
                // push them.
                bool updateValueFromHeader = isUpdateComponents & requireUpdateComponentFromHeader;
                DataSet ds = _view.DimComponent;
                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    ItemClassComponentModel icc = new ItemClassComponentModel();
                    icc.ItemClassID = _currentItemClass.ID;
                    icc.ItemID = Convert.ToInt32(dr["ItemID"]);
                    icc.Detail1 = Convert.ToString(dr["Dimension1"]);
                    icc.Detail2 = Convert.ToString(dr["Dimension2"]);
                    icc.Detail3 = Convert.ToString(dr["Dimension3"]);
                    icc.ItemLookupCode = Convert.ToString(dr["ItemLookupCode"]);
                    icc.Description = Convert.ToString(dr["Description"]);
                    icc.Price = Convert.ToDecimal(dr["Price"]);
                    icc.LastUpdated = DateTime.Now;
                    ((IEntityStoreGroupAssociatedStores)icc).Stores = ((IEntityStoreGroupAssociatedStores)_currentItemClass).Stores;
                    _currentItem = new ItemModel();

                    //Create item from record
                    _currentItem.ID = icc.ItemID;
                    // Lookup code and description are cut to 30 characters. The duplicate check
                    // below uses the cut code.
                    _currentItem.ItemLookupCode = icc.ItemLookupCode.Length > 30 ? icc.ItemLookupCode.Substring(0, 30) : icc.ItemLookupCode; ;
                    _currentItem.Description = icc.Description.Length > 30 ? icc.Description.Substring(0, 30) : icc.Description; ;
                    _currentItem.DepartmentID = updateValueFromHeader ? _view.DepartmentID : Convert.ToInt32(dr["DepartmentID"]);
                    _currentItem.CategoryID = updateValueFromHeader ? _view.CategoryID : Convert.ToInt32(dr["CategoryID"]);
                    _currentItem.Price = updateValueFromHeader ? _view.Price : Convert.ToDecimal(Convert.ToString(dr["Price"]));
                    _currentItem.Cost = updateValueFromHeader ? _view.Cost : Convert.ToDecimal(Convert.ToString(dr["Cost"]));
                    _currentItem.Taxable = true;
                    _currentItem.Notes = Convert.ToString(dr["Notes"]);
                    _currentItem.MSRP = Convert.ToDecimal(dr["MSRP"]);
                    _currentItem.SalePrice = Convert.ToDecimal(dr["SalePrice"]);
                    _currentItem.TaxID = _currentItemClass.TaxID;
                    _currentItem.SupplierID = _currentItemClass.SupplierID;
                    _currentItem.BarcodeFormat = (BarcodeFormat)(updateValueFromHeader ? _view.BarcodeID : Convert.ToInt32(Convert.ToString(dr["BarcodeFormat"])));
                    _currentItem.SubDescription1 = updateValueFromHeader ? _view.SubDescription1 : Convert.ToString(dr["SubDescription1"]);
                    _currentItem.SubDescription2 = updateValueFromHeader ? _view.SubDescription2 : Convert.ToString(dr["SubDescription2"]);
                    _currentItem.SubDescription3 = updateValueFromHeader ? _view.SubDescription3 : Convert.ToString(dr["SubDescription3"]);
                    _currentItem.UnitOfMeasure = "";
                    _currentItem.BinLocation = Convert.ToString(dr["BinLocation"]);
                    _currentItem.PictureName = "";
                    _currentItem.ExtendedDescription = Convert.ToString(dr["ExtendedDescription"]);
                    _currentItem.BlockSalesReason = "";
                    _currentItem.Content = "";
                    _currentItem.UsuallyShip = "";
                    _currentItem.LastUpdated = DateTime.Now;
                    _currentItem.DateCreated = DateTime.Now;
                    _currentItem.PriceA = Convert.ToDecimal(Convert.ToString(dr["PriceA"]));
                    _currentItem.PriceB = Convert.ToDecimal(Convert.ToString(dr["PriceB"]));
                    _currentItem.PriceC = Convert.ToDecimal(Convert.ToString(dr["PriceC"]));
                    _currentItem.Inactive = Convert.ToBoolean(dr["Inactive"]);
                    string date = Convert.ToString(dr["SaleStartDate"]);
                    // SaleStartDate and SaleEndDate stay DBNull when AddComponent had no date.
                    // That converts to an empty string and so to a null date.
                    _currentItem.SaleStartDate = string.IsNullOrEmpty(date) ? (DateTime?)null : Convert.ToDateTime(date);
                    date = Convert.ToString(dr["SaleEndDate"]);
                    _currentItem.SaleEndDate = string.IsNullOrEmpty(date) ? (DateTime?)null : Convert.ToDateTime(date);


                    if (!string.IsNullOrEmpty(Convert.ToString(dr["ItemSyncGuid"])))
                    {
                        _currentItem.SyncGuid = (Guid)dr["ItemSyncGuid"];
                    }

                    if (!string.IsNullOrEmpty(Convert.ToString(dr["ICCSyncGuid"])))
                    {
                        icc.SyncGuid = (Guid)dr["ICCSyncGuid"];
                    }

                    ((IEntityStoreGroupAssociatedStores)_currentItem).Stores = ((IEntityStoreGroupAssociatedStores)_currentItemClass).Stores;

                    int newID = 0, newICCID = 0;

                    if ((await _ICQueries.HasOtherItemWithSameCodeWithTransAsync(context, _currentItem.ItemLookupCode, _currentItem.ID, false)))
                    {
                        return "Duplicate Item lookup code";
                    }
                    if (isUpdateComponents)
                    {
                        if (icc.ItemID != 0)
                        {
                            // The primary supplier link is read before the update, so it still
                            // shows the supplier the item had before this save.
                            var supplierItem = await _itemQueries.GetPrimarySupplierItemAsync(_currentItem.ID);
                            _currentItem.ID = icc.ItemID;
                            await _ItemClasscommand.UpdateItemAsync(context, _currentItem);

                            // When the supplier changed, the old primary supplier entry is
                            // removed. The check below then adds one for the new supplier, because
                            // none is left.
                            if (_currentItem.SupplierID > 0 && supplierItem != null && (supplierItem.SupplierId != _currentItem.SupplierID))
                            {
                                supplierItem.Stores = ((IEntityStoreGroupAssociatedStores)_currentItem).Stores;
                                await _itemCommands.DeleteSupplierListAsync(context, supplierItem, true);
                            }

                            if (_currentItem.SupplierID > 0 && (await _itemQueries.GetPrimarySupplierItemAsync(_currentItem.ID)) == null)
                            {
                                await _itemCommands.InsertIntoSupplierListAsync(context, new SupplierItemModel
                                {
                                    ItemId = _currentItem.ID,
                                    SupplierId = _currentItem.SupplierID,
                                    Cost = _currentItem.Cost,
                                    ReorderNumber = string.Empty
                                }, true);
                            }
                        }
                        else
                        {
                            // A new component item gets its own sync guid and is inserted. Its new
                            // id goes into the component record and back into the grid row.
                            _currentItem.SyncGuid = _syncGuidGenerator.GenerateSyncGuid();

                            var itemID = await _ItemClasscommand.InsertItemAsync(context, _currentItem);
                            newID = itemID;
                            icc.ItemID = newID;

                            if (_currentItem.SupplierID > 0)
                            {
                                await _itemCommands.InsertIntoSupplierListAsync(context, new SupplierItemModel
                                {
                                    ItemId = newID,
                                    SupplierId = _currentItem.SupplierID,
                                    Cost = _currentItem.Cost,
                                    ReorderNumber = string.Empty
                                }, true);
                            }
                        }

                    }

                    if ((icc.ItemID != 0) && isUpdateComponents)
                    {
                        // A component without a sync guid takes the guid of an existing component
                        // record for the same class and item, if the query finds one.
                        if (Guid.Empty == icc.SyncGuid)
                        {
                            icc.SyncGuid = await _ICQueries.HasOtherItemClassComponentWithSameCodeAsync(context, icc.ItemClassID, icc.ItemID);
                        }
                        // A row with no component id is matched by class and item id. The id found
                        // is also written back into the row.
                        if (string.IsNullOrEmpty(Convert.ToString(dr["ID"])))
                        {

                            int newICCID_ID = await _ICQueries.GetItemClassComponent_IDAsync(context, icc.ItemClassID, icc.ItemID);
                            icc.ID = newICCID = newICCID_ID;
                        }
                        else
                        {
                            icc.ID = Convert.ToInt32(dr["ID"]);
                        }

                        if (icc.ID != 0)
                        {
                            await _ItemClasscommand.UpdateItemClassComponentAsync(context, icc);
                        }
                        else
                        {
                            // A component record that is still not found is inserted with a new
                            // sync guid.
                            icc.SyncGuid = _syncGuidGenerator.GenerateSyncGuid();
                            int newICCID_ID = await _ItemClasscommand.InsertItemClassComponentAsync(context, icc);
                            newICCID = newICCID_ID;
                        }
                    }
                    if (newID != 0)
                    {
                        dr["ItemID"] = Convert.ToString(newID);
                    }

                    if (newICCID != 0)
                    {
                        dr["ID"] = Convert.ToString(newICCID);
                    }

                    dr["ItemSyncGuid"] = _currentItem.SyncGuid;
                    dr["ICCSyncGuid"] = icc.SyncGuid;
                    parameterObjects.Add(icc);
                }
                _view.DimComponent = ds;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return null;
        }

        /// <summary>
        /// Writes quantity, tax, cost and price into each store's dynamic record for every
        /// component. Quantity is included when the quantity grid exists and tax when the store tax
        /// table is loaded. Cost and price follow the user's choice and, for an existing class,
        /// only when that header field changed. When neither quantity nor tax applies, nothing is
        /// written, even if the cost or price flags are set.
        /// </summary>
        private async Task UpdateItemDynamicAsync(IMeldadexTransactionContext context, bool isUpdateComponents)
        {
            bool ISUpdateQuantity = false;
            if (_view.QuantitView != null)
            {
                ISUpdateQuantity = true;
            }
            bool ISUpdateTax = IsStoreTaxBuild;
            bool ISUpdateCost = isUpdateComponents && _view.Cost >= 0;
            bool ISUpdatePrice = isUpdateComponents && _view.Price >= 0;
            if (!_context.IsNew && !_context.IsCopy)
            {
                if (!_requireUpdatePriceComponentFromHeader)
                    ISUpdatePrice = false;

                if (!_requireUpdateCostComponentFromHeader)
                    ISUpdateCost = false;
            }

            if (!ISUpdateQuantity && !ISUpdateTax)
            {
                return;
            }
            bool baseUpdatePrice = ISUpdatePrice, baseUpdateCost = ISUpdateCost, baseUpdateQuantity = ISUpdateQuantity, baseUpdateTax = ISUpdateTax;
            IEnumerable<int> AllStore = ((IEntityStoreGroupAssociatedStores)_currentItemClass).Stores.Invoke();
            for (int Store = 0; Store < _view.Stores.Length; Store++)
            {
                int StoreID = _view.Stores[Store].Id;
                // The in-memory list is kept before the reload because it holds the quantities
                // shown in the grid. After the reload they are matched to the fresh rows by
                // item id.
                var tempClassComponentList = _ClassComponents[Store]?.ToList();

                // Reloaded inside the transaction, so components inserted in this save already
                // have their item ids.
                _ClassComponents[Store] = await _ICQueries.GetItemClassComponentrByDimIDAsync(context, _currentItemClass.ID);
                // SingleOrDefault returns the matching store id, or 0 when there is none.
                // Convert.ToBoolean is true for any non-zero id, so only stores of the class are
                // processed.
                if (Convert.ToBoolean(AllStore.SingleOrDefault(s => s == _view.Stores[Store].Id)))
                {
                    // Collected changes are cleared before each included store. Within a store,
                    // they are also cleared before each component.
                    _itemDynamicValues.Clear();
                    if (_ClassComponents[Store] != null && _ClassComponents[Store].Any())
                    {
                        bool bSync;
                        // A store not yet synced for this item receives every field. The flags are
                        // reset per store, so setting them here affects this store only.
                        ISUpdatePrice = baseUpdatePrice;
                        ISUpdateCost = baseUpdateCost;
                        ISUpdateQuantity = baseUpdateQuantity;
                        ISUpdateTax = baseUpdateTax;
                        if (syncStores.TryGetValue(_view.Stores[Store].Id, out bSync) && (!bSync))
                            ISUpdatePrice = ISUpdateCost = ISUpdateQuantity = ISUpdateTax = true;

                        int StoreTaxID = 0;
                        if (ISUpdateTax)
                        {
                            StoreTaxID = GetStoreTaxIDFromStoreName(_view.Stores[Store].Name);
                        }

                        var componentIndex = 0;
                        foreach (ItemClassComponenView CompClsItem in _ClassComponents[Store])
                        {
                            _itemDynamicValues.Clear();
                            var ItemDynamic = await _ICQueries.GetItemsDynamicbyIDAsync(context, CompClsItem.ItemID, _view.Stores[Store].Id, false);
                            if (ISUpdateQuantity)
                            {
                                // Each reloaded component takes the quantity of the cached
                                // component with the same item id. When none is cached, the
                                // reloaded value is kept.
                                var cachedComponent = tempClassComponentList?.FirstOrDefault(c => c.ItemID == CompClsItem.ItemID);
                                ItemDynamic.Quantity = cachedComponent != null
                                    ? cachedComponent.Quantity
                                    : CompClsItem.Quantity;

                                // Committed quantity comes from the reloaded component and not
                                // from the cached list.
                                ItemDynamic.QuantityCommitted = CompClsItem.QuantityCommitted;
                            }

                            if (ISUpdateTax)
                            {
                                ItemDynamic.TaxID = StoreTaxID;
                            }

                            if (ISUpdateCost)
                            {
                                ItemDynamic.Cost = _view.Cost;
                            }


                            if (ISUpdatePrice)
                            {
                                ItemDynamic.Price = _view.Price;
                            }


                            // The item is read again so that the tax update and the Price value
                            // below use the item as saved in this transaction.
                            _currentItem = await _ICQueries.GetItemsByIDAsync(context, CompClsItem.ItemID);

                            try
                            {
                                if (ISUpdateQuantity)
                                {
                                    //We do not Intercept Quantity and quantityCommitted changes because they are changed on save actions due to matrix attributes changes.
                                    await OnUpdateItemDynamicFieldAsync("Quantity", ItemDynamic.StoreID, ItemDynamic.ItemID, ItemDynamic.ID, ItemDynamic.Quantity);
                                    await OnUpdateItemDynamicFieldAsync("QuantityCommitted", ItemDynamic.StoreID, ItemDynamic.ItemID, ItemDynamic.ID, ItemDynamic.QuantityCommitted);
                                }

                                if (ISUpdateTax)
                                {
                                    await OnUpdateItemDynamicFieldAsync("TaxID", ItemDynamic.StoreID, ItemDynamic.ItemID, ItemDynamic.ID, ItemDynamic.TaxID);
                                    // Only a positive tax id is copied to the item. A tax id of 0
                                    // is still written to the per-store record.
                                    if (ItemDynamic.TaxID > 0)// If ItemDynamic.TaxID=0 item updating with default Item.TaxID upon sync down
                                    {
                                        _currentItem.TaxID = ItemDynamic.TaxID;
                                        await _ItemClasscommand.UpdateItemAsync(context, _currentItem);
                                    }
                                }

                                if (ISUpdateCost)
                                {
                                    await OnUpdateItemDynamicFieldAsync("Cost", ItemDynamic.StoreID, ItemDynamic.ItemID, ItemDynamic.ID, ItemDynamic.Cost);
                                }


                                // The price is written when asked for, or when the stored
                                // per-store price differs from the component's price. In both
                                // cases the item's own price is the value written.
                                if (ISUpdatePrice || (ItemDynamic.Price != CompClsItem.Price))
                                {
                                    await OnUpdateItemDynamicFieldAsync("Price", ItemDynamic.StoreID, ItemDynamic.ItemID, ItemDynamic.ID, _currentItem.Price);
                                }

                                // The last component of the store is the one whose index equals
                                // the component count minus 1. Only that call marks the store as
                                // synced.
                                await SaveItemDynamicChangesAndSyncThemWithStoresAsync(context, _currentItem, _itemDynamicValues, componentIndex == _ClassComponents[Store].Count() - 1);
                                ++componentIndex;
                            }
                            catch (Exception ex)
                            {
                                context.Error = ex;
                                throw;
                            }

                        }

                    }

                }

                tempClassComponentList = null;
            }
        }

        /// <summary>
        /// Looks up the tax id configured for a store by its name. The name is quoted for
        /// DataTable.Select by doubling each apostrophe. When the table is missing, no row matches
        /// or the value does not convert, the method returns 0.
        /// </summary>
        private int GetStoreTaxIDFromStoreName(string storeName)
        {
            if (!IsStoreTaxBuild)
            {
                return 0;
            }

            try
            {
                DataTable dt = _view.GetStoreTax.Tables[0];
                int iIndex = dt.Rows.IndexOf(dt.Select("StoreName = '" + storeName.Replace("'", "''") + "'")[0]);
                return Convert.ToInt32(Convert.ToString(dt.Rows[iIndex]["TaxID"]));
            }
            catch (Exception)
            {
                return 0;
                //ignore store tax
            }
        }

        /// <summary>
        /// True when the view has a store tax table loaded, which is what turns on per-store tax
        /// updates.
        /// </summary>
        private bool IsStoreTaxBuild
        {
            get
            {
                return _view.GetStoreTax != null;
            }
        }

        /// <summary>
        /// Records one pending per-store field change. A later call for the same field and store
        /// replaces the earlier value.
        /// </summary>
        public Task OnUpdateItemDynamicFieldAsync(string key, int storeID, int itemID, int itemDynamicID, object value)
        {
            _itemDynamicValues[ItemDynamicField.FieldKey(key, storeID)] = new ItemDynamicField(key, storeID, itemID, itemDynamicID, value);
            return Task.FromResult(0);
        }
        public Task OnUpdateItemDynamicFieldForStoreTaxAsync(string key, int storeID, int itemID, int itemDynamicID, object value)
        {
            _itemDynamicValuesForTaxID[ItemDynamicField.FieldKey(key, storeID)] = new ItemDynamicField(key, storeID, itemID, itemDynamicID, value);
            return Task.FromResult(0);
        }

        /// <summary>
        /// Applies the collected changes for one item. For each store, it loads or creates the
        /// dynamic record, sets each changed field by name, updates the record and sends the
        /// changed item fields to the sync manager. A store is sent nothing when none of its
        /// changed fields has both a dynamic setter and a matching item getter.
        /// </summary>
        private async Task SaveItemDynamicChangesAndSyncThemWithStoresAsync(
          IMeldadexTransactionContext context,
          ItemModel item,
          IDictionary<string, ItemDynamicField> itemDynamicValues,
           bool isLastComponent)
        {
            if (itemDynamicValues == null || itemDynamicValues.Count == 0)
                return;

            // we recieved changes from multiple stores here so apply them per store
            var changes = SeparateChangedFieldsPerStore(itemDynamicValues);

            var itemGetters = _dynamicProperties.GetPropertyGetters<ItemModel>(false);
            var itemDynamicSetters = _dynamicProperties.GetPropertySetters<ItemDynamicModel>();

            foreach (var kvp in changes)
            {
                var storeId = kvp.Key;
                var fields = kvp.Value;

                var itemDyn = await _itemQueries.GetItemDynamicAsync(context, storeId, item.ID);
                if (itemDyn == null)
                {
                    // A missing per-store record is created from the item with a store-specific
                    // sync guid and inserted before the changes are applied.
                    itemDyn = item.CloneAsItemDynamic(storeId, _syncGuidGenerator.GenerateSyncGuid((UInt16)storeId), true);
                    itemDyn = await _itemCommands.InsertItemDynamicAsync(context, itemDyn);
                }

                var gettersOfChanged = new Dictionary<string, Func<object, object>>();
                foreach (var changedField in fields)
                {
                    Action<object, object> setter;

                    // find setter by name returned from Key mapping EXCEPT fields already having the same name
                    if (itemDynamicSetters.TryGetValue(changedField.Key, out setter))
                    {
                        setter(itemDyn, changedField.Value.Value);

                        // use mapping to change to Item's DTO name
                        string mappedName;
                        var convertItemName = ItemFieldsByItemDynamicMap.TryGetValue(changedField.Key, out mappedName)
                            ? mappedName
                            : changedField.Key;

                        Func<object, object> dummy;
                        if (itemGetters.TryGetValue(convertItemName, out dummy))
                        {
                            gettersOfChanged[convertItemName] = dummy;
                        }

                    }
                }


                if (gettersOfChanged.Count != 0)
                {
                    await _itemCommands.UpdateItemDynamicAsync(context, itemDyn);

                    // The sync payload takes the per-store values from the dynamic record and the
                    // store-independent values from the item. Only the getters collected above are
                    // passed on, so only changed fields are sent.
                    var tempItem = itemDyn.CloneAsItem(item.SyncGuid);
                    tempItem.ID = item.ID;
                    tempItem.ItemLookupCode = item.ItemLookupCode;
                    tempItem.DateCreated = item.DateCreated;
                    tempItem.LastUpdated = item.LastUpdated;
                    tempItem.Description = item.Description;
                    tempItem.DepartmentID = item.DepartmentID;
                    tempItem.CategoryID = item.CategoryID;
                    tempItem.BarcodeFormat = item.BarcodeFormat;
                    tempItem.SubDescription1 = item.SubDescription1;
                    tempItem.SubDescription2 = item.SubDescription2;
                    tempItem.SubDescription3 = item.SubDescription3;
                    tempItem.Taxable = item.Taxable;
                    tempItem.SupplierID = item.SupplierID;
                    tempItem.ItemType = item.ItemType;

                    var foreignObjectSyncGuids = new Dictionary<string, Guid>(StringComparer.InvariantCultureIgnoreCase);
                    // When TaxID changed for this store, the sync guid of that tax is passed along
                    // so the receiving store can resolve the reference.
                    if (itemDynamicValues.ContainsKey(ItemDynamicField.FieldKey("TaxID", storeId)))
                        foreignObjectSyncGuids["TaxID"] =
                            await _miscQueries.GetSyncGuidAsync(context, "ItemTax", Convert.ToInt32(itemDynamicValues[ItemDynamicField.FieldKey("TaxID", storeId)].Value));

                    await _syncManager.UpdateSynchronizableEntityAsyncV2(context, tempItem,
                        MELDADEX.Communication.Core.Models.Destination.None, foreignObjectSyncGuids,
                        storeId, gettersOfChanged);

                    if (isLastComponent)
                    {
                        syncStores[storeId] = true;
                    }
                }
            }
        }

        /// <summary>
        /// Groups the changes by store. Each key is split on '-', and the first part is parsed as
        /// the store id and the second taken as the field name. A key of the form 3-Price goes to
        /// store 3 under Price. Field names are matched without regard to case.
        /// </summary>
        private static IDictionary<int, IDictionary<string, ItemDynamicField>> SeparateChangedFieldsPerStore(IDictionary<string, ItemDynamicField> itemDynamicValues)
        {
            var result = new Dictionary<int, IDictionary<string, ItemDynamicField>>();
            foreach (var kvp in itemDynamicValues)
            {
                var keyParts = kvp.Key.Split('-');
                var storeId = int.Parse(keyParts[0]);
                var fieldName = keyParts[1];

                IDictionary<string, ItemDynamicField> vals;
                if (!result.TryGetValue(storeId, out vals))
                {
                    result[storeId] = vals = new Dictionary<string, ItemDynamicField>(StringComparer.InvariantCultureIgnoreCase);
                }
                vals[fieldName] = kvp.Value;
            }
            return result;
        }
        #endregion

        /// <summary>
        /// Reloads the record by running InitializeAsync again with the current view and context.
        /// </summary>
        public async Task RefreshDataAsync()
        {
            await InitializeAsync(_view, _context);
        }

        /// <summary>
        /// Checks the lookup code of the class, and when the field is blank and auto-numbering is
        /// on, fills in a generated code. A tuple whose first item is "Exception" means generation
        /// failed, and its second item is returned as the message. Otherwise the new code is shown
        /// to the user, stored in the class and view, and then checked for uniqueness.
        /// </summary>
        public async Task<string> ValidateMatrixItemLookup()
        {
            _currentItemClass.ItemLookupCode = _view.ItemLookupCode;
            // The context id is copied only when the class has none, so the uniqueness check
            // leaves out this class's own record.
            if (_currentItemClass.ID == 0 && _context.ID != 0)
                _currentItemClass.ID = _context.ID;

            string message = null;
            string PleaseEnterCode = AppResource.VAL_ITEMLOOKUPCODE;
            string PleaseEnterUniqueCode = AppResource.VAL_ITEMLOOKUPCODEUNIQUE;

            if (string.IsNullOrWhiteSpace(_currentItemClass.ItemLookupCode))
            {
                if (!_centralConfig.ConfigItemSettings.useAutonumberConfig)
                {
                    message = PleaseEnterCode;
                    return message;
                }

                var autoCode = await _itemsManager.GetNewAutoItemLookupCodeAsync();
                if (autoCode.Item1.Equals("Exception"))
                {
                    return autoCode.Item2;
                }

                System.Windows.Forms.MessageBox.Show(AppResource.ITEM_LOOKUP_CODE_HAS_BEEN_ASSIGNED + " " + autoCode.Item2, AppResource.ITEMLOOKUPCODE,
                    MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                _currentItemClass.ItemLookupCode = autoCode.Item2;
                _view.ItemLookupCode = autoCode.Item2;
            }

            if (await _ICQueries.HasOtherItemWithSameCodeAsync(_currentItemClass.ItemLookupCode, _currentItemClass.ID))
            {
                message = PleaseEnterUniqueCode;
            }
            return message;
        }

        /// <summary>
        /// Checks the lookup code without auto-numbering. It always sets the class id from the
        /// context, so an unsaved class is checked with id 0.
        /// </summary>
        public async Task<string> ValidateDimensions()
        {
            _currentItemClass.ItemLookupCode = _view.ItemLookupCode;
            _currentItemClass.ID = _context.ID;

            string message = null;
            string PleaseEnterCode = AppResource.VAL_ITEMLOOKUPCODE;
            string PleaseEnterUniqueCode = AppResource.VAL_ITEMLOOKUPCODEUNIQUE;

            if (string.IsNullOrWhiteSpace(_currentItemClass.ItemLookupCode))
            {
                message = PleaseEnterCode;
                return message;
            }

            if (await _ICQueries.HasOtherItemWithSameCodeAsync(_currentItemClass.ItemLookupCode, _context.ID))
            {
                message = PleaseEnterUniqueCode;
            }
            return message;
        }

        public async Task UpdateStoreTaxTabAsync()
        {
            // A copy shows the store taxes as they would be for a new class, not those of its
            // source.
            int itemClassID = _context.IsCopy ? 0 : _currentItemClass.ID;
            DataSet itemTaxes = (await _storeQueries.GetStoreTaxesForMatrixAsync(itemClassID)).ToDataSet();
            IdAndName[] allItemTaxes = await GetAllItemTaxesAsync();
            await _view.As<IMatrixItemDetailViewModel>().SetStoreTax(itemTaxes, allItemTaxes);
        }

        public async Task<IdAndName[]> GetStoreList()
        {
            return (await _storeQueries.GetActiveStoresAsync()).ToArray();
        }

        public async Task<IdAndName[]> GetAllItemTaxesAsync()
        {
            return (await _storeQueries.GetAllItemTaxesAsync()).ToArray();
        }

        /// <summary>
        /// Copies the class fields into the view and loads the lookup lists. The store list set
        /// here decides the size of the per-store arrays. A copy starts with an empty lookup code,
        /// so it has to get a new one.
        /// </summary>
        private async Task AssignViewFromCurrentItemFieldsAsync(DetailContext context)
        {

            _view.ItemLookupCode = context.IsCopy ? ""
                : _currentItemClass.ItemLookupCode;
            _view.SubDescription1 = _currentItemClass.SubDescription1;
            _view.SubDescription2 = _currentItemClass.SubDescription2;
            _view.SubDescription3 = _currentItemClass.SubDescription3;
            _view.Description = _currentItemClass.Description;
            _view.Notes = _currentItemClass.Notes;
            _view.Price = Convert.ToDecimal(_currentItemClass.Price);
            _view.Cost = Convert.ToDecimal(_currentItemClass.Cost);
            _view.Departments = (await _miscQueries.GetIdAndNameForDepartmentsAsync()).ToArray();
            _view.DepartmentID = _currentItemClass.DepartmentID;
            // Categories are loaded before CategoryID is set, so the selected category exists in
            // the list.
            _view.Categories = await GetCatagory(_currentItemClass.DepartmentID);
            _view.Barcodes = StandardItemDetailController.Barcodes;
            _view.Suppliers = (await _supplierQueries.GetSuppliersAsync()).Select(s => new IdAndName(s.ID, s.SupplierName)).ToArray();
            _view.CategoryID = _currentItemClass.CategoryID;
            _view.SupplierID = _currentItemClass.SupplierID;
            _view.TaxID = _currentItemClass.TaxID;
            _view.BarcodeID = (int)_currentItemClass.BarcodeFormat;
            _view.DimensionsCount = _currentItemClass.Dimensions;
            _view.Stores = (await _miscQueries.GetIdAndNameForStoresAsync()).ToArray();

            _view.SetCaptions(await _miscQueries.GetCustomCaptionsAsync());
            await _view.PrepareSubDescriptionsAsync(_centralConfig.Options.ShowPreviouslyDefinedSubDescriptions);

        }

        /// <summary>
        /// Appends an existing item to the component grid with empty dimension values. It returns
        /// false when the item is already in the grid. It returns true when it was added and also
        /// when there is no grid, in which case nothing is added.
        /// </summary>
        public bool AddComponent(ItemModel ComponentItem)
        {
            DataSet dsTempDimComponent = _view.DimComponent;

            if (dsTempDimComponent != null)
            {
                DataTable dtitemdilst = dsTempDimComponent.Tables[0];

                if (dtitemdilst.Select("ItemID =" + ComponentItem.ID.ToString()).Length > 0)
                {
                    return false;
                }

                var drNew = dtitemdilst.NewRow();
                drNew["ItemID"] = ComponentItem.ID;
                drNew["Dimension1"] = "";
                drNew["Dimension2"] = "";
                drNew["Dimension3"] = "";
                drNew["ItemLookupCode"] = ComponentItem.ItemLookupCode;
                drNew["Description"] = ComponentItem.Description;
                drNew["Price"] = ComponentItem.Price;
                drNew["Cost"] = ComponentItem.Cost;
                drNew["DepartmentID"] = ComponentItem.DepartmentID;
                drNew["CategoryID"] = ComponentItem.CategoryID;
                drNew["Quantity"] = ComponentItem.Quantity;
                drNew["BarcodeFormat"] = ComponentItem.BarcodeFormat;
                drNew["BinLocation"] = ComponentItem.BinLocation;

                drNew["ExtendedDescription"] = ComponentItem.ExtendedDescription;
                drNew["Inactive"] = ComponentItem.Inactive;
                drNew["MSRP"] = ComponentItem.MSRP;
                drNew["Notes"] = ComponentItem.Notes;


                drNew["PriceA"] = ComponentItem.PriceA;
                drNew["PriceB"] = ComponentItem.PriceB;
                drNew["PriceC"] = ComponentItem.PriceC;
                drNew["ReorderPoint"] = ComponentItem.ReorderPoint;
                drNew["RestockLevel"] = ComponentItem.RestockLevel;
                // Sale dates are set only when they have a value. Otherwise they stay DBNull,
                // which the save reads as no date.
                if (ComponentItem.SaleEndDate.HasValue)
                    drNew["SaleEndDate"] = ComponentItem.SaleEndDate;
                drNew["SalePrice"] = ComponentItem.SalePrice;
                if (ComponentItem.SaleStartDate.HasValue)
                    drNew["SaleStartDate"] = ComponentItem.SaleStartDate;
                drNew["SalesTax"] = ComponentItem.TaxID;
                drNew["SubDescription1"] = ComponentItem.SubDescription1;
                drNew["SubDescription2"] = ComponentItem.SubDescription2;
                drNew["SubDescription3"] = ComponentItem.SubDescription3;

                drNew["ItemSyncGuid"] = ComponentItem.SyncGuid;
                dtitemdilst.Rows.Add(drNew);
                _view.DimComponent = dsTempDimComponent;
            }
            return true;
        }

        /// <summary>
        /// Adds a removed component's sync guid to the deletion list. An empty guid means the
        /// component was never saved and is ignored.
        /// </summary>
        public void LogDeletedComponent(Guid id)
        {
            if (id != Guid.Empty)
            {
                deletedItemClassComponent.Add(id);
            }
        }


        /// <summary>
        /// Builds a table with a column for each public instance property of T and a row for each
        /// item. Empty values, null included, become "(none)", so an item with an empty Dimension1
        /// shows as "(none)". On an error, the message goes to GlobalRMS.HandleError and whatever
        /// was built so far is returned.
        /// </summary>
        private DataTable ToDataTable<T>(List<T> items, string tblName)
        {
            DataTable dataTable = new DataTable(tblName);
            PropertyInfo[] Props = typeof(T).GetProperties(BindingFlags.Public | BindingFlags.Instance);
            try
            {
                //Get all the properties by using reflection   
                foreach (PropertyInfo prop in Props)
                {
                    dataTable.Columns.Add(prop.Name, prop.PropertyType);
                }

                foreach (T item in items)
                {
                    var values = new object[Props.Length];
                    for (int i = 0; i < Props.Length; i++)
                    {
                        values[i] = Convert.ToString(Props[i].GetValue(item, null)) == "" ? "(none)" : Props[i].GetValue(item, null);
                    }

                    dataTable.Rows.Add(values);
                }
            }
            catch (Exception ex)
            {
                GlobalRMS.HandleError(ex.Message);
            }
            return dataTable;
        }

        /// <summary>
        /// Returns the cached components of a store that match the given dimension values under the
        /// current mode. "(none)" is turned back into an empty string, undoing the substitution
        /// made by ToDataTable. The result is a deferred query over the cache, and it is null when
        /// the mode is none of the three.
        /// </summary>
        public IEnumerable<ItemClassComponenView> GetComponentItem(int store, string Dim1, string Dim2, string Dim3)
        {
            IEnumerable<ItemClassComponenView> ItemClassComponents = null;
            try
            {
                if (Dim1 == "(none)")
                {
                    Dim1 = "";
                }
                if (Dim2 == "(none)")
                {
                    Dim2 = "";
                }
                if (Dim3 == "(none)")
                {
                    Dim3 = "";
                }
                var val = _dimensionMode;
                switch (val)
                {
                    case enumDimensionCount.fAttribute1:
                        ItemClassComponents = _ClassComponents[store].Where(c => c.Dimension1 == Convert.ToString(Dim1));
                        break;
                    case enumDimensionCount.fAttribute2:
                        ItemClassComponents = _ClassComponents[store].Where(c => c.Dimension1 == Convert.ToString(Dim1) && c.Dimension2 == Convert.ToString(Dim2));
                        break;
                    case enumDimensionCount.fAttribute3:
                        ItemClassComponents = _ClassComponents[store].Where(c => c.Dimension1 == Convert.ToString(Dim1) && c.Dimension2 == Convert.ToString(Dim2) && c.Dimension3 == Convert.ToString(Dim3));
                        break;
                }
            }
            catch (Exception ex)
            {

                throw ex;
            }

            return ItemClassComponents;
        }

        /// <summary>
        /// Adds a component's quantity to its cell and to the row's SubTotal. A DBNull cell starts
        /// from 0. An empty dimension value goes to the "(none)" column. In Available mode, 10 on
        /// hand with 3 committed adds 7.
        /// </summary>
        private void AssignQuantity(ItemClassComponenView compItem, DataRow dr, string strDimension)
        {
            if (string.IsNullOrEmpty(strDimension))
            {
                strDimension = "(none)";
            }


            switch ((enumQuantityView)_view.cmbDisplayQty.SelectedIndex)
            {
                case enumQuantityView.QtyOnHand:
                    {
                        dr[strDimension] = dr[strDimension] == DBNull.Value ? 0m + Convert.ToDecimal(compItem.Quantity) : Convert.ToDecimal(dr[strDimension]) + Convert.ToDecimal(compItem.Quantity);
                        dr["SubTotal"] = dr["SubTotal"] == DBNull.Value ? 0m + Convert.ToDecimal(compItem.Quantity) : Convert.ToDecimal(dr["SubTotal"]) + Convert.ToDecimal(compItem.Quantity);
                        break;
                    }
                case enumQuantityView.Committed:
                    {
                        dr[strDimension] = dr[strDimension] == DBNull.Value ? 0.0 + compItem.QuantityCommitted : Convert.ToDouble(dr[strDimension]) + compItem.QuantityCommitted;
                        dr["SubTotal"] = dr["SubTotal"] == DBNull.Value ? 0.0 + compItem.QuantityCommitted : Convert.ToDouble(dr["SubTotal"]) + compItem.QuantityCommitted;
                        break;
                    }
                case enumQuantityView.Available:
                    {
                        dr[strDimension] = dr[strDimension] == DBNull.Value ? 0.0 + (compItem.Quantity - compItem.QuantityCommitted) : Convert.ToDouble(dr[strDimension]) + (compItem.Quantity - compItem.QuantityCommitted);
                        dr["SubTotal"] = dr["SubTotal"] == DBNull.Value ? 0.0 + (compItem.Quantity - compItem.QuantityCommitted) : Convert.ToDouble(dr["SubTotal"]) + (compItem.Quantity - compItem.QuantityCommitted);
                        break;
                    }
                case enumQuantityView.OnOrder:
                    {
                        dr[strDimension] = dr[strDimension] == DBNull.Value ? 0.0 + compItem.OnOrder : Convert.ToDouble(dr[strDimension]) + compItem.OnOrder;
                        dr["SubTotal"] = dr["SubTotal"] == DBNull.Value ? 0.0 + compItem.OnOrder : Convert.ToDouble(dr["SubTotal"]) + compItem.OnOrder;
                        break;
                    }
                case enumQuantityView.TransferOut:
                    {
                        dr[strDimension] = dr[strDimension] == DBNull.Value ? 0.0 + compItem.TransferOut : Convert.ToDouble(dr[strDimension]) + compItem.TransferOut;
                        dr["SubTotal"] = dr["SubTotal"] == DBNull.Value ? 0.0 + compItem.TransferOut : Convert.ToDouble(dr["SubTotal"]) + compItem.TransferOut;
                        break;
                    }
            }
        }

        /// <summary>
        /// Passes the request on to the parent grid controller, so a grid controller must be set in
        /// the context.
        /// </summary>
        public DetailContext GenerateDataContextForRowWithId(int rowId, bool _IsCopy)
        {
            return _context.GridController.GenerateDataContextForRowWithId(rowId, _IsCopy);
        }

        public void SelectRecordWithID(object currentRecordId)
        {
            _context.GridController.SelectRecordWithID(currentRecordId);
        }
    }
}
