/*
 * Loads one LM or assembly item class and its component list into a detail view, lets the view add
 * components and record removed ones, and saves it all in one transaction. InitializeAsync must
 * run first: it sets _itemClass, _compItems and deletedItemClassComponent, which every later
 * method reads. Saving copies the view fields into the model and validates them, possibly fetching
 * an autonumbered lookup code. It then inserts or updates the class and its components, deletes
 * the recorded component IDs, writes an insert or update job and ends the transaction. Last, it
 * refreshes and reselects the parent grid row by lookup code.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using MELDADEX.Central.Manager.Interfaces;
using MELDADEX.Central.Manager.Interfaces.Data;
using MELDADEX.Central.Manager.Interfaces.Data.Configuration;
using MELDADEX.Central.Manager.Services.Helpers;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Models;
using MELDADEX.Central.Models.Enums;
using MELDADEX.Central.Models.Interface;
using MELDADEX.Central.Models.Item;
using MELDADEX.Central.Manager.Interfaces.Extensions;
using MELDADEX.Central.Manager.ViewModels.Enums;
using MELDADEX.APP.Resources;

namespace MELDADEX.Central.Manager.UiControllers
{
    public class LotMAndAssemblyDetailController : BaseDetailController<ItemDetailContext>, IParentGridManipulator
    {
        /// <summary>
        /// Set by InitializeAsync and reused by RefreshDataAsync and InitializeByDataRowAsync,
        /// which pass it back in.
        /// </summary>
        private ILotAndAssemblyItemDetailViewModel _view;
        private readonly IMiscellaneousQueries _miscQueries;
        private readonly IDataProvider _data;
        private readonly ILMAndAssemblyIItemQueries _queries;
        private readonly ILMAndAssemblyIItemCommands _commands;
        private readonly IMeldadexLogger _logger;
        private readonly ISyncGuidGenerator _syncGuidGenerator;
        private readonly ICentralConfigurationHolder _centralConfig;
        private readonly IItemsManager _itemsManager;
        /// <summary>
        /// The class being edited; null until InitializeAsync runs, and
        /// TrySaveOrGetErrorMessageAsync throws in that case.
        /// </summary>
        private ItemClassModel _itemClass;
        /// <summary>
        /// The same instance is handed to the view, so rows the view changes and those AddComponent
        /// appends are exactly what the save loops write.
        /// </summary>
        private ObservableCollection<ItemClassComponentModel> _compItems;
        /// <summary>
        /// IDs of stored components removed in the view; recreated empty by every InitializeAsync
        /// and applied only on the update path of a save.
        /// </summary>
        private List<int> deletedItemClassComponent;
        /// <summary>
        /// Taken from context.SNo and used only to select the grid row when an existing record
        /// loads.
        /// </summary>
        private int SequenceNo;

        public LotMAndAssemblyDetailController(IDataProvider data, ILMAndAssemblyIItemQueries queries, ILMAndAssemblyIItemCommands commands,
            IMeldadexLogger logger, ISyncGuidGenerator syncGuidGenerator, ICentralConfigurationHolder centralConfigurationHolder, IItemsManager itemsManager)
        {
            _data = data;
            _queries = queries;
            _commands = commands;
            _logger = logger;
            _syncGuidGenerator = syncGuidGenerator;
            _centralConfig = centralConfigurationHolder;
            _itemsManager = itemsManager;
        }

        /// <summary>
        /// Returns null instead of throwing when the query fails, so callers must handle null as
        /// well as an empty list.
        /// </summary>
        public async Task<List<ItemModel>> GetLMAndAssemblyItemComponent(ItemDetailContext context)
        {
            try
            {
                return (await _queries.GetItemClassCompAttributeByItemClassIDAsync(context.ID)).ToList();
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Also re-run by RefreshDataAsync and InitializeByDataRowAsync, so any unsaved component
        /// additions and recorded deletions are dropped each time.
        /// </summary>
        public async Task InitializeAsync(ILotAndAssemblyItemDetailViewModel view, ItemDetailContext context)
        {
            _view = view;
            SetContext(context);
            this.SequenceNo = context.SNo;
            if (context.IsNew)
            {
                _itemClass = new ItemClassModel() { SyncGuid = _syncGuidGenerator.GenerateSyncGuid() };
            }
            else
            {
                if (this.context.GridController != null)
                {
                    // The grid row is selected by SequenceNo before the record loads.
                    this.context.GridController.SelectRecordWithID(SequenceNo);
                }
                _itemClass = await _queries.GetItemClassByIDAsync(context.ID);
            }

            // A copy gets its own SyncGuid here; its ID is only reset to 0 at save time, so the
            // load below still reads the source's components.
            if (context.IsCopy)
                _itemClass.SyncGuid = _syncGuidGenerator.GenerateSyncGuid();

            // On a copy the lookup code is not pushed to the view, so the code the view already
            // holds is kept and the source's code is not copied.
            if (!context.IsCopy)
            {
                _view.ItemLookupCode = Convert.ToString(_itemClass.ItemLookupCode);
            }

            _view.Description = Convert.ToString(_itemClass.Description);
            // For a copy these are the source class's components; the insert path of the save
            // clears their IDs so they become new rows.
            IEnumerable<ItemClassComponentModel> compItems = await _queries.GetItemClassComponentByItemClassIDAsync(_itemClass.ID);
            _compItems = new ObservableCollection<ItemClassComponentModel>(compItems);
            deletedItemClassComponent = new List<int>();
            _view.CompItems = _compItems;
            _view.UseComponentPrice = Convert.ToBoolean(_itemClass.UseComponentPrice);
        }

        /// <summary>
        /// Returns null when every check passes, otherwise the first failing message. A blank
        /// lookup code is an error unless autonumbering is on, in which case a new code is fetched
        /// and written to both model and view, with a message box, before the later checks run.
        /// </summary>
        private async Task<string> ValidateOrGetErrorMessageAsync()
        {
            if (string.IsNullOrWhiteSpace(_itemClass.ItemLookupCode))
            {
                if (_centralConfig.ConfigItemSettings.useAutonumberConfig == false)
                {
                    return AppResource.VAL_ITEMLOOKUPCODE;
                }

                var result = await _itemsManager.GetNewAutoItemLookupCodeAsync();
                // The items manager signals failure with "Exception" in Item1 and the message in
                // Item2.
                if (result.Item1.Equals("Exception"))
                {
                    return result.Item2;
                }

                MessageBox.Show(AppResource.ITEM_LOOKUP_CODE_HAS_BEEN_ASSIGNED + " " + result.Item2, AppResource.ITEMLOOKUPCODE, MessageBoxButtons.OK, MessageBoxIcon.Information);
                _itemClass.ItemLookupCode = result.Item2;
                _view.ItemLookupCode = result.Item2;
            }

            // Lengths are counted after trimming, so "  ABC  " counts 3 characters; a 26-character
            // code fails, while the stored value itself stays untrimmed.
            if (_itemClass.ItemLookupCode.Trim().Count() > 25)
            {
                return string.Format(CentralResource.LBL_FIELDLENGTH_VALIDATION, AppResource.ITEM_COLCAP_ITEMLC, "25");
            }

            if (string.IsNullOrEmpty(_itemClass.Description.Trim()))
            {
                return AppResource.MSG_POLE_BLANKMESSAGE;
            }

            if (_itemClass.Description.Trim().Count() > 30)
            {
                return string.Format(CentralResource.LBL_FIELDLENGTH_VALIDATION, AppResource.FLD_ITEM_DESC, "30");
            }

            // The current ID is passed so the record is not matched against itself; on a copy the
            // ID was already set to 0.
            if (await _queries.HasOtherLMAndAssemblyItemWithCodeAndDescAsync(_itemClass.ID, _itemClass.ItemLookupCode))
            {
                return AppResource.VAL_ITEMLOOKUPCODEUNIQUE;
            }

            return null;
        }

        /// <summary>
        /// Besides the three edited fields, every save overwrites the remaining columns with fixed
        /// values (one dimension titled "Lot Name", zero IDs, prices and tax), replacing anything
        /// stored there.
        /// </summary>
        private void AssignCurrentItemClassFieldsFromView(ClassType itemType)
        {
            _itemClass.ItemLookupCode = _view.ItemLookupCode;
            _itemClass.Description = _view.Description;
            _itemClass.UseComponentPrice = _view.UseComponentPrice;
            _itemClass.ClassType = itemType;

            _itemClass.Dimensions = 1;
            _itemClass.Title1 = "Lot Name";
            _itemClass.Title2 = "";
            _itemClass.Title3 = "";
            _itemClass.HQID = 0;
            _itemClass.Notes = "0";
            _itemClass.DepartmentID = 0;
            _itemClass.CategoryID = 0;
            _itemClass.Price = 0;
            _itemClass.Cost = 0;
            _itemClass.SupplierID = 0;
            _itemClass.BarcodeFormat = 0;
            _itemClass.SubDescription1 = "";
            _itemClass.SubDescription2 = "";
            _itemClass.SubDescription3 = "";
            _itemClass.TaxID = 0;
        }

        /// <summary>
        /// A null list throws at once. Each item gets the class's Stores and is updated in one
        /// transaction; a failure is recorded on the context, logged and rethrown, so the caller
        /// gets an exception rather than a message, and null means success.
        /// </summary>
        public async Task<string> TrySave_Item_OrGetErrorMessageAsync(List<ItemModel> itemDetailList)
        {

            if (itemDetailList == null)
            {
                throw new InvalidOperationException(CentralResource.MSG_CALLCONTROLLER_ASYNCMETHOD);
            }
            using (var context = await _data.StartTransactionContextAsync())
            {
                try
                {

                    foreach (ItemModel item in itemDetailList)
                    {
                        item.Stores = _itemClass.Stores;
                        await _commands.UpdateItem(context, item);
                    }

                    await context.EndTransactionAsync();
                }
                catch (Exception ex)
                {
                    context.Error = ex;
                    await _logger.LogErrorAsync(ex);
                    throw;
                }
            }
            return null;
        }

        /// <summary>
        /// Returns true only when the code exists in ItemClass, the current context is a copy, and
        /// a row with _itemClass's code and ID 0 exists; an empty code returns false without
        /// querying.
        /// </summary>
        public async Task<bool> checkForRecord(string ItemLookupCode)
        {

            if (string.IsNullOrEmpty(ItemLookupCode))
            { return false; }

            // check existing
            if (await _queries.CheckRecordExistInDBAsync("SELECT COUNT(*) FROM ItemClass WHERE(ItemLookupCode = @ItemLookupCode)", ItemLookupCode) && context.IsCopy)
            {
                // next check for duplicated
                if (await _queries.CheckRecordExistInDBAsync("SELECT COUNT(*) FROM ItemClass WHERE (ItemLookupCode = @ItemLookupCode) and (ID = 0)", _itemClass.ItemLookupCode))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// The view fields are assigned before the copy's ID reset and before validation, so
        /// validation sees the user's values and a copy takes the insert path.
        /// </summary>
        public async Task<string> TrySaveOrGetErrorMessageAsync(ClassType itemType)
        {
            if (_itemClass == null)
            {
                throw new InvalidOperationException(CentralResource.MSG_CALLCONTROLLER_ASYNCMETHOD);
            }

            AssignCurrentItemClassFieldsFromView(itemType);
            if (context.IsCopy)
                _itemClass.ID = 0;

            string errMsg = await ValidateOrGetErrorMessageAsync();
            if (errMsg != null)
            {
                return errMsg;
            }
            // Holds the component models passed to the insert or update job after the main writes.
            List<object> parameterObjects = new List<object>();

            List<Tuple<string, SynchronizableModel>> Items = new List<Tuple<string, SynchronizableModel>>();
            foreach (ItemClassComponentModel item in _compItems)
            {
                Items.Add(new Tuple<string, SynchronizableModel>("ItemClassComponent", item));
            }
            parameterObjects.AddRange(_compItems);
            // When the store group check fails, nothing is written and an empty string comes back,
            // which differs both from null (saved) and from an error message.
            if (!await Services.Helpers.StoreGroupReferenceHelper.Instance.CheckStoreGroupReference(_itemClass, Items))
            {
                return String.Empty;
            }
            using (var context = await _data.StartTransactionContextAsync())
            {
                try
                {
                    // Captured before the insert, because InsertItemClassAsync returns the model
                    // with its new ID, after which ID == 0 no longer tells the two paths apart.
                    bool isInsert = _itemClass.ID == 0;
                    // Only the class and component writes sit inside this scope; the job calls
                    // below run after it is disposed but still inside the transaction.
                    using (new DeferSynchronize(DataOperationManager, context))
                    {
                        if (_itemClass.ID == 0)
                        {
                            // The returned model replaces the field, so its new ID is what the
                            // components receive as ItemClassID.
                            _itemClass = await _commands.InsertItemClassAsync(context, _itemClass);

                            foreach (ItemClassComponentModel item in _compItems)
                            {
                                // Copied components still carry the source's IDs; clearing them
                                // makes each one a new row.
                                if (this.context.IsCopy)
                                    item.ID = 0;

                                item.SyncGuid = _syncGuidGenerator.GenerateSyncGuid();
                                item.ItemClassID = _itemClass.ID;
                                item.Stores = _itemClass.Stores;
                                await _commands.InsertItemClassComponentAsync(context, item);

                            }
                        }
                        else
                        {
                            await _commands.UpdateItemClass(context, _itemClass);
                            foreach (ItemClassComponentModel item in _compItems)
                            {
                                item.ItemClassID = _itemClass.ID;
                                // A component with ID 0 was added through AddComponent since the
                                // last load, so it is inserted with a new SyncGuid; others are
                                // updated.
                                if (item.ID == 0)
                                {
                                    item.SyncGuid = _syncGuidGenerator.GenerateSyncGuid();
                                    await _commands.InsertItemClassComponentAsync(context, item);
                                }
                                else
                                {
                                    await _commands.UpdateItemClassComponent(context, item);
                                }
                            }
                            // Deletions run after inserts and updates, and only on this update
                            // path; on the insert path the list is ignored.
                            foreach (var id in deletedItemClassComponent)
                            {
                                await _commands.DeleteItemClassComponent(context, id);
                            }
                        }
                    }
                    if (isInsert)
                    {
                        await _commands.InsertItemClassJobAsync(context, _itemClass, parameterObjects.ToArray());
                    }
                    else
                    {
                        await _commands.UpdateItemClassJobAsync(context, _itemClass, parameterObjects.ToArray());
                    }
                    await context.EndTransactionAsync();
                }
                catch (Exception ex)
                {
                    context.Error = ex;
                    await _logger.LogErrorAsync(ex);
                    throw;
                }
            }
            // Runs after the transaction is disposed: refreshes the current grid row, rebuilds
            // this context from the grid and reselects the record by its lookup code.
            if (this.context.GridController != null)
            {
                await this.context.GridController.As<IGridMainpulatorCustom>().RefreshDataOfCurrentRecord(new KeyValuePair<string, object>("ItemLookupCode:1", _itemClass.ItemLookupCode));
                this.context.SetFrom(this.context.GridController.As<IGridMainpulatorCustom>().GenerateDataContextFor(new KeyValuePair<string, object>("ItemLookupCode", _itemClass.ItemLookupCode)));
                this.context.GridController.SelectRecordWithID(_itemClass.ItemLookupCode);
            }
            return null;
        }

        /// <summary>
        /// Components are unique by ItemID: an item already in the list returns false and changes
        /// nothing. Quantity falls back to 1 when ComponentQuantity is 0 (0 gives 1, 3 gives 3); no
        /// ID is set here, so the save decides insert or update from the model's ID.
        /// </summary>
        public bool AddComponent(ItemModel ComponentItem)
        {

            if (_compItems.Any(i => i.ItemID == ComponentItem.ID))
            {
                return false;
            }
            else
            {
                var itm = new ItemClassComponentModel
                {
                    ItemLookupCode = ComponentItem.ItemLookupCode,
                    ItemID = ComponentItem.ID,
                    Description = ComponentItem.Description,
                    Quantity = ComponentItem.ComponentQuantity == 0 ? 1 : ComponentItem.ComponentQuantity,
                    Price = ComponentItem.ComponentPrice,
                    LastUpdated = DateTime.Today,
                    Detail1 = "",
                    Detail2 = "",
                    Detail3 = "",
                };
                _compItems.Add(itm);
                (_view as ILotAndAssemblyItemDetailViewModel).RefreshData();
                return true;
            }
        }

        /// <summary>
        /// Only positive IDs are recorded; null and 0, meaning components not yet stored, are
        /// ignored, and repeated IDs are not filtered out.
        /// </summary>
        public void LogDeletedComponent(int? id)
        {
            if (id != null & id > 0)
            {
                deletedItemClassComponent.Add(id.Value);
            }
        }

        /// <summary>
        /// Reloads the record and its components from the data source, discarding unsaved edits.
        /// </summary>
        public async Task RefreshDataAsync()
        {
            await InitializeAsync(_view, context);
        }

        /// <summary>
        /// Intentionally empty, so a detail context built by GenerateDataContextForRowWithId
        /// selects nothing when it calls back here.
        /// </summary>
        public void SelectRecordWithID(object currentRecordId)
        {
        }

        /// <summary>
        /// An out-of-range index returns a completed task and leaves the context unchanged.
        /// Otherwise CurrentRowIndex is set, and only LM or MI rows supply ItemID; any other row
        /// type loads with ID 0.
        /// </summary>
        protected override Task InitializeByDataRowAsync(int rowIndex)
        {
            if (rowIndex < 0 || rowIndex >= context.GridRows.Length)
            {
                return Task.FromResult(0);
            }

            var gridRow = context.GridRows[context.CurrentRowIndex = rowIndex];
            if ((ItemType)gridRow["ItemType"] == ItemType.LM || (ItemType)gridRow["ItemType"] == ItemType.MI)
            {
                context.ID = (int)gridRow["ItemID"];
            }
            else
            {
                context.ID = 0;
            }
            return InitializeAsync(_view, context);
        }

        /// <summary>
        /// The context has no grid rows and points back at this controller, so its grid callbacks
        /// reach the methods above.
        /// </summary>
        public DetailContext GenerateDataContextForRowWithId(int rowId, bool _IsCopy)
        {
            return new MaskDetailContex
            {
                GridRows = null,
                CurrentRowIndex = 0,
                GridController = this,
                ID = rowId,
                IsCopy = _IsCopy
            };
        }
    }
}
