/*
 * Runs a four-page inventory wizard that applies one bulk task to a chosen set of items: activate,
 * deactivate, not orderable, web availability or quantity discount. The UI picks a task, a filter
 * kind and filter values, and IsValidPage gates each page. On page 4 it turns the filters into a
 * SQL condition stored in _filterStr. GetEntriesAsync loads task-specific item models with that
 * condition, CopyToAll and AddNewItem edit them, and Commit writes them in one transaction. The
 * selected task code decides which model type every entry is cast to.
 */
using MELDADEX.APP.DB;
using MELDADEX.Central.Manager.Interfaces;
using MELDADEX.Central.Manager.Interfaces.Data;
using MELDADEX.Central.Manager.Interfaces.Data.InventoryWizard;
using MELDADEX.Central.Manager.Services;
using MELDADEX.Central.Manager.UiControllers;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Manager.WinUI.Forms;
using MELDADEX.Central.Models;
using MELDADEX.Central.Models.Enums;
using MELDADEX.Central.Models.InventoryWizard;
using MELDADEX.RMS.AR.BO;
using MELDADEX.RMS.AR.Forms;
using MELDADEX.RMSPOP.DB;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace MELDADEX.Central.Manager.WinUI.ViewManagers
{
    /// <summary>
    /// Holds the state shared across wizard pages: the selected task, the filter string built at
    /// page 4 and the loaded entries.
    /// </summary>
    public class InventoryWizardViewModel : IInventoryWizardViewModel
    {
        #region fields
        /// <summary>
        /// Holds boxed task-specific item models whose concrete type follows the selected task
        /// code, and every reader casts them accordingly.
        /// </summary>
        private IEnumerable<object> _entries;
        private rrFilterConditionsEdit _rrFilterConditionsEdit;
        private ObservableCollection<IdCodeName> _tasks;
        private IdCodeName _selectedTask;
        private IEnumerable<IdAndName> _discounts;
        private IMiscellaneousQueries _miscellaneousQueries;
        private IInventoryWizardQueries _inventoryWizardQueries;
        private IInventoryWizardCommands _inventoryWizardCommands;
        private IDataProvider _data;
        /// <summary>
        /// Pages are numbered 1 to 4, and IsValidPage rejects any index outside this range.
        /// </summary>
        private int _minPageIndex = 1;
        private int _maxPageIndex = 4;
        /// <summary>
        /// Holds the SQL condition that GetFilterCondition builds when page 4 is validated and that
        /// GetEntriesAsync consumes; it stays empty until then.
        /// </summary>
        private string _filterStr = "";
        #endregion fields
        #region events
        /// <summary>
        /// Raised by AddNewItem after a single item has been appended to the entries.
        /// </summary>
        public event EventHandler<EntriesUpdatedEventArgs> EntriesUpdated;

        #endregion events

        public InventoryWizardViewModel(IMiscellaneousQueries miscellaneousQueries,
                                        IInventoryWizardQueries inventoryWizardQueries,
                                        IInventoryWizardCommands inventoryWizardCommands,
                                        IDataProvider data)
        {
            _miscellaneousQueries = miscellaneousQueries;
            _inventoryWizardQueries = inventoryWizardQueries;
            _inventoryWizardCommands = inventoryWizardCommands;
            _data = data;
            // Tasks are filled synchronously, but discounts load through an async void call, so
            // Discounts may still be the empty default until that query returns.
            PopulateTasks();
            PopulateDiscountsAsync();
        }

        #region properties

        /// <summary>
        /// The lazy getters below return an empty collection instead of null, creating it on first
        /// access and keeping it.
        /// </summary>
        public IEnumerable<object> Entries { get { if (_entries == null) { _entries = new List<object>(); } return _entries; } set { _entries = value; } }
        public ObservableCollection<IdCodeName> Tasks { get { if (_tasks == null) { _tasks = new ObservableCollection<IdCodeName>(); } return _tasks; } set { _tasks = value; } }
        public IdCodeName SelectedTask { get { return _selectedTask; } set { _selectedTask = value; } }
        public IEnumerable<IdAndName> Discounts { get { if (_discounts == null) { _discounts = new List<IdAndName>(); } return _discounts; } set { _discounts = value; } }
        public rrFilterConditionsEdit ItemFilterConditions { get { if (_rrFilterConditionsEdit == null) { _rrFilterConditionsEdit = new rrFilterConditionsEdit(); } return _rrFilterConditionsEdit; } set { _rrFilterConditionsEdit = value; } }

        #endregion properties

        #region public methods
        /// <summary>
        /// Maps each task code to its label; IsValidTask, Commit, CopyToAll and AddNewItem switch
        /// on these same code strings.
        /// </summary>
        public Dictionary<string, string> tasksDict = new Dictionary<string, string>()
        {
            { "200", "200: Make Items Active" },
            { "210", "210: Make Items Inactive" },
            { "1010", "1010: May not be placed on purchase order" },
            { "1230", "1230: Item is available on the website" },
            { "5020", "5020: Set Item Discount" }
        };
        /// <summary>
        /// Replaces the whole Tasks collection rather than clearing it and prefixes each label, so
        /// code 200 gets the name "Task 200: Make Items Active".
        /// </summary>
        public void PopulateTasks()
        {

            Tasks = new ObservableCollection<IdCodeName>();

            int i = 1;
            foreach (KeyValuePair<string, string> kpv in tasksDict)
                Tasks.Add(
                    new IdCodeName()
                    {
                        Id = i,
                        Code = kpv.Key,
                        Name = "Task " + kpv.Value,
                    }); ;
        }

        public async void PopulateDiscountsAsync()
        {
            // Assigns the field directly, replacing the empty default once the query completes.
            _discounts = await _inventoryWizardQueries.GetQuantityDiscountsAsync();
        }

        /// <summary>
        /// Opens the modal item filter dialog on the ItemList schema, seeded with the current
        /// conditions. An OK result replaces the stored conditions with the dialog's; any other
        /// result keeps the old ones. The stored conditions are returned in both cases.
        /// </summary>
        public rrFilterConditionsEdit GetItemFilterConditions()
        {

            PopUpDetailContext ctx = new PopUpDetailContext();

            ctx.DataSource = DataSourceKind.InvWizard_PopUp_ItemFilter;
            ctx.rrtable = GetItemTableFilterSchema();

            using (ItemFilter itemFilter = new ItemFilter(ctx))
            {
                // Clears stale second values before the dialog is given the conditions.
                PrepareFilterConditions();
                itemFilter._filters = _rrFilterConditionsEdit;

                if (itemFilter.ShowDialog() == DialogResult.OK)
                {
                    // The filters are read here, before the using block disposes the dialog.
                    _rrFilterConditionsEdit = itemFilter._filters;
                }
            }
            
            return _rrFilterConditionsEdit;
        }

        /// <summary>
        /// Describes the item columns the filter dialog can offer: name, caption and value type.
        /// Enum and lookup columns take their choice source as the last argument, and ItemType
        /// lists its choices inline, separated by semicolons.
        /// </summary>
        public rrTable GetItemTableFilterSchema()
        {
            rrTable table = new rrTable("ItemList", "ItemList", "ID", string.Empty);
            table.AddColumn(new rrTableColumn("ItemLookupCode", "Item Lookup Code", rrTableColumnType.Code));
            table.AddColumn(new rrTableColumn("ItemType", "Item Type", rrTableColumnType.Enum, 0, "Standard;Serialized;Matrix;Kit;LotMatrix;Gasoline;Weighed;NonInventory;Assembly;Voucher"));
            table.AddColumn(new rrTableColumn("Description", "Description", rrTableColumnType.String));
            table.AddColumn(new rrTableColumn("BinLocation", "BinLocation", rrTableColumnType.String));
            table.AddColumn(new rrTableColumn("DepartmentID", "Department", rrTableColumnType.Enum, 1, "Department"));
            table.AddColumn(new rrTableColumn("CategoryID", "Category", rrTableColumnType.Enum, 1, "Category"));
            table.AddColumn(new rrTableColumn("Supplier", "Supplier", rrTableColumnType.Code, 1, "Supplier"));
            table.AddColumn(new rrTableColumn("Price", "Price", rrTableColumnType.Number));
            table.AddColumn(new rrTableColumn("Cost", "Cost", rrTableColumnType.Number));
            table.AddColumn(new rrTableColumn("LastCost", "LastCost", rrTableColumnType.Number));
            table.AddColumn(new rrTableColumn("ReplacementCost", "ReplacementCost", rrTableColumnType.Number));
            // The column Quantity is shown to users as AvailableQty.
            table.AddColumn(new rrTableColumn("Quantity", "AvailableQty", rrTableColumnType.Number));
            table.AddColumn(new rrTableColumn("QuantityCommitted", "QuantityCommitted", rrTableColumnType.Number));
            table.AddColumn(new rrTableColumn("ReorderPoint", "ReorderPoint", rrTableColumnType.Number));
            table.AddColumn(new rrTableColumn("RestockLevel", "RestockLevel", rrTableColumnType.Number));
            table.AddColumn(new rrTableColumn("ExtendedDescription", "ExtendedDescription", rrTableColumnType.String));
            table.AddColumn(new rrTableColumn("SubDescription1", "SubDescription1", rrTableColumnType.String));
            table.AddColumn(new rrTableColumn("SubDescription2", "SubDescription2", rrTableColumnType.String));
            table.AddColumn(new rrTableColumn("SubDescription3", "SubDescription3", rrTableColumnType.String));
            table.AddColumn(new rrTableColumn("SerialNumberCount", "SerialNumberCount", rrTableColumnType.Integer));
            table.AddColumn(new rrTableColumn("LastReceived", "LastReceived", rrTableColumnType.Date));
            table.AddColumn(new rrTableColumn("LastUpdated", "LastUpdated", rrTableColumnType.Date));
            table.AddColumn(new rrTableColumn("LastSold", "LastSold", rrTableColumnType.Date));
            table.AddColumn(new rrTableColumn("Alias", "Alias", rrTableColumnType.String, 1, "Alias"));

            return table;
        }

        /// <summary>
        /// Builds the pick list for the chosen filter kind, taking departments, categories or
        /// suppliers from the lookup queries. ByFile, ByItemList and any other kind return an empty
        /// list.
        /// </summary>
        public async Task<List<IdAndName>> PrepareFilterListAsync(WizardFilterType selectedValue)
        {
            IdAndName[] filterList = null;
            string filterType = string.Empty;
            bool addManually = false;
            List<IdAndName> list = new List<IdAndName>();
            Dictionary<WizardFilterType, IdAndName[]> _filterLists = new Dictionary<WizardFilterType, IdAndName[]>();

            bool listPrepared = _filterLists.ContainsKey(selectedValue);

            if (selectedValue != WizardFilterType.ByItemList &&
                selectedValue != WizardFilterType.ByFile &&
                listPrepared)
            {

                filterList = _filterLists[selectedValue];

                list.AddRange(filterList);
            }
            else
            {
                switch (selectedValue)
                {
                    case WizardFilterType.ByDepartment:

                        filterType = "Department";

                        // Each lookup row is mapped to a new IdAndName that carries only its id
                        // and name.
                        filterList = (await _miscellaneousQueries.GetIdAndNameForDepartmentsAsync())
                                    .Select(d => new IdAndName(d.Id, d.Name)).ToArray();
                        break;

                    case WizardFilterType.ByCategory:

                        filterType = "Category";

                        filterList = (await _miscellaneousQueries.GetIdAndNameForALLCategories())
                                    .Select(d => new IdAndName(d.Id, d.Name)).ToArray();
                        break;

                    case WizardFilterType.BySupplier:

                        filterType = "Supplier";

                        filterList = (await _miscellaneousQueries.GetIdAndNameForSupplierssAsync())
                                    .Select(s => new IdAndName(s.Id, s.Name)).ToArray();
                        break;

                    case WizardFilterType.ByFile:

                        // File filters have their entries added by hand, so no lookup list is
                        // produced.
                        addManually = true;

                        break;

                    default:

                        GetItemTableFilterSchema();

                        break;
                }

                // Appends an extra choice with id 0 after the looked-up rows; for example,
                // suppliers A and B give A, B, then "Supplier Not Assigned".
                if (!listPrepared &&
                    !addManually &&
                    filterList != null)
                {

                    list.AddRange(filterList);
                    if (filterList != null)
                    {
                        list.Add(new IdAndName(0, filterType + " Not Assigned"));
                    }
                    _filterLists[selectedValue] = list.ToArray();
                }
            }

            return list;
        }

        /// <summary>
        /// Decides whether the wizard may show pageIndex. Page 3 needs a selected task. Page 4
        /// needs at least one item filter condition or one selected filter id; for example,
        /// ByDepartment with no ids and no item conditions is rejected.
        /// </summary>
        public bool IsValidPage(int pageIndex, WizardFilterType filterType, int[] selectedFilterIds)
        {
            bool validPage = _minPageIndex <= pageIndex && pageIndex <= _maxPageIndex;

            if (pageIndex == 3 && _selectedTask == null)
                validPage = false;

            if (pageIndex == 4)
            {
                // This is where _filterStr gets set, so GetEntriesAsync applies the filter only
                // after page 4 has been validated.
                _filterStr = GetFilterCondition(filterType, selectedFilterIds);

                if (ItemFilterConditions.Count == 0 && selectedFilterIds.Count() == 0)
                    validPage = false;
            }


            return validPage;
        }

        /// <summary>
        /// Accepts exactly the five codes in tasksDict and rejects anything else, null included.
        /// </summary>
        public bool IsValidTask(string taskCode)
        {
            if (taskCode == "1010" ||
                taskCode == "1230" ||
                taskCode == "200" ||
                taskCode == "210" ||
                taskCode == "5020")
                return true;
            return false;
        }

        /// <summary>
        /// Loads entries for the selected task using the page 4 filter and keeps them for the edit
        /// and commit steps. With no task selected, it returns a new empty list and leaves the
        /// stored entries unchanged.
        /// </summary>
        public async Task<IEnumerable<object>> GetEntriesAsync()
        {
            if (_selectedTask != null)
            {
                _entries = await _inventoryWizardQueries.GetEntriesAsync(_filterStr, _selectedTask);

                return _entries;
            }

            return await Task.FromResult(new List<object>());
        }

        /// <summary>
        /// Returns the updated item count as text, the exception message if a step throws, or
        /// "Invalid Items." when entries were never set. Callers can only tell these outcomes apart
        /// by the string's content.
        /// </summary>
        public async Task<string> Commit()
        {
            if (_entries != null)
            {
                // The transaction is ended only after the update returns. On an exception,
                // EndTransactionAsync is skipped and the error is recorded on the context before
                // the using block disposes it.
                using (var context = await _data.StartTransactionContextAsync())
                    try
                    {
                        int updatedItemsCount = 0;

                        // Each task casts every entry to its own model type, so entries loaded
                        // under a different task fail the cast and end in the catch. Codes 200 and
                        // 210 share one update, with each entry's State carrying the direction. An
                        // unknown code updates nothing and returns "0".
                        switch (_selectedTask.Code)
                        {
                            case "1010":
                                {
                                    updatedItemsCount = await _inventoryWizardCommands.UpdateItemDoNotOrderAsync(context, _entries.Select(a => (ItemOrderableModel)a).AsEnumerable());
                                }
                                break;
                            case "1230":
                                {
                                    updatedItemsCount = await _inventoryWizardCommands.UpdateItemWebItemAsync(context, _entries.Select(a => (ItemWebAvailableModel)a).AsEnumerable());
                                }
                                break;
                            case "5020":
                                {
                                    updatedItemsCount = await _inventoryWizardCommands.UpdateItemQuantityDiscountsAsync(context, _entries.Select(a => (ItemDiscountableModel)a).AsEnumerable());
                                }
                                break;
                            case "200":
                            case "210":
                                {
                                    updatedItemsCount = await _inventoryWizardCommands.UpdateItemStateAsync(context, _entries.Select(a => (ItemActiveableModel)a).AsEnumerable());
                                }
                                break;
                            default:
                                break;
                        }

                        await context.EndTransactionAsync();

                        return await Task.FromResult(updatedItemsCount.ToString());

                    }
                    catch (Exception ex)
                    {
                        context.Error = ex;
                        return await Task.FromResult(ex.Message);
                    }
            }

            return await Task.FromResult("Invalid Items.");
        }

        /// <summary>
        /// Copies the current task's editable field from itemToCopy onto every entry; for example,
        /// under 5020 every entry gets its NewQuantityDiscountID. Entries are changed in place,
        /// then _entries becomes a materialized list of them.
        /// </summary>
        public void CopyToAll(ItemInventoryWizardModel itemToCopy)
        {
            switch (_selectedTask.Code)
            {
                case "1010":
                    {
                        List<ItemOrderableModel> temp = _entries.Select(a => (ItemOrderableModel)a).ToList();
                        temp.ForEach(c => { c.NewDoNotOrder = (itemToCopy as ItemOrderableModel).NewDoNotOrder; });
                        _entries = temp.ToList<object>();
                    }
                    break;
                case "1230":
                    {
                        List<ItemWebAvailableModel> temp = _entries.Select(a => (ItemWebAvailableModel)a).ToList();
                        temp.ForEach(c => { c.NewWebItem = (itemToCopy as ItemWebAvailableModel).NewWebItem; });
                        _entries = temp.ToList<object>();
                    }
                    break;
                case "5020":
                    {
                        List<ItemDiscountableModel> temp = _entries.Select(a => (ItemDiscountableModel)a).ToList();
                        temp.ForEach(c => { c.NewQuantityDiscountID = (itemToCopy as ItemDiscountableModel).NewQuantityDiscountID; });
                        _entries = temp.ToList<object>();
                    }
                    break;
                case "200":
                case "210":
                    {
                        List<ItemActiveableModel> temp = _entries.Select(a => (ItemActiveableModel)a).ToList();
                        temp.ForEach(c => { c.State = (itemToCopy as ItemActiveableModel).State; });
                        _entries = temp.ToList<object>();
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Adds one item by id. Returns an empty string when the item is added or the task code is
        /// unrecognized, the already-exists message for a duplicate, "Item not found." when the
        /// query returns nothing, and "1" when the item already has the state the task would set.
        /// </summary>
        public async Task<string> AddNewItem(int itemID)
        {
            if (IsValidTask(_selectedTask.Code))
            {
                if (_entries.Any(x => ((ItemInventoryWizardModel)x).ID == itemID))
                {
                    return await Task.FromResult(MELDADEX.APP.Resources.CentralResource.MSG_ITEM_ALREADY_EXISTS);
                }

                ItemInventoryWizardModel entry = await _inventoryWizardQueries.GetEntryAsync(itemID, _selectedTask);

                if (entry == null)
                {
                    return await Task.FromResult("Item not found.");
                }

                // Task 200 sets State to 0 and task 210 sets it to 1, so a CurrentState equal to
                // that target means there is nothing to change.
                if (_selectedTask.Code == "200" && ((ItemActiveableModel)entry).CurrentState == 0)
                {
                    return await Task.FromResult("1");
                }

                if (_selectedTask.Code == "210" && ((ItemActiveableModel)entry).CurrentState == 1)
                {
                    return await Task.FromResult("1");

                }

                if (_selectedTask.Code == "200")
                {
                    (entry as ItemActiveableModel).State = 0;
                }
                else if (_selectedTask.Code == "210")
                {
                    (entry as ItemActiveableModel).State = 1;
                }

                // Concat keeps the existing entries and appends the new one at the end.
                _entries = _entries.Concat(new ItemInventoryWizardModel[] { entry });

                // Subscribers receive only the added entry, not the full list.
                if (EntriesUpdated != null)
                {
                    EntriesUpdatedEventArgs args = new EntriesUpdatedEventArgs();

                    args.Item = entry;

                    EntriesUpdated(this, args);
                }
            }

            return await Task.FromResult("");
        }

        #endregion public methods

        #region private methods

        /// <summary>
        /// Turns the filter choice into a SQL condition. For ByItemList, item conditions are joined
        /// with AND or OR, chosen from each condition's name. Department, category and supplier ids
        /// become an IN list, and ByFile yields an empty string.
        /// </summary>
        private string GetFilterCondition(WizardFilterType filterType, int[] selectedFilterIds)
        {
            int conditionsCount = 0;
            string columnName = string.Empty;
            StringBuilder sb = new StringBuilder();
            rrFilterConditionsEdit itemfilterConditions = new rrFilterConditionsEdit();

            if (filterType == WizardFilterType.ByItemList)
            {
                // Item conditions are used only for a recognized task; otherwise the loop runs
                // over an empty set and produces an empty string.
                if (IsValidTask(_selectedTask.Code))
                    itemfilterConditions = ItemFilterConditions;

                foreach (rrFilterConditionEdit item in itemfilterConditions)
                {
                    if (conditionsCount > 0)
                        sb.AppendFormat(" {0} ", item.Name.Contains("AND") ? "AND" : "OR");

                    // Dates are written as day/month/year text inside CONVERT style 103, which SQL
                    // Server reads as dd/mm/yyyy regardless of its own date format setting.
                    if (item.Column.Type == rrTableColumnType.Date)
                    {
                        var valueStartDate = Convert.ToDateTime(item.Value);
                        string valueStartDateString = valueStartDate.Day.ToString() + "/" + valueStartDate.Month.ToString() + "/" + valueStartDate.Year.ToString();
                        valueStartDateString = "CONVERT(Datetime, '" + valueStartDateString + "', 103)";

                        DateTime valueEndDate;
                        valueEndDate = new DateTime();

                        try
                        {
                            // If the second value fails to convert to a date, today's date is used
                            // as the upper bound instead.
                            valueEndDate = Convert.ToDateTime(item.Value2);
                        }
                        catch (Exception)
                        {
                            valueEndDate = DateTime.Now.Date;
                        }

                        string valueEndDateString = valueEndDate.Day.ToString() + "/" + valueEndDate.Month.ToString() + "/" + valueEndDate.Year.ToString();
                        valueEndDateString = "CONVERT(Datetime, '" + valueEndDateString + "', 103)";

                        // BETWEEN checks both bounds inclusively, IS NULL ignores both values, and
                        // every other operator compares against the first date only.
                        if (item.Operator == rrFilterComparisionOperator.BetweenIncluded)
                        {
                            sb.AppendFormat("Convert(Date, {0},103) BETWEEN {1} AND {2} ", item.Column.Name, valueStartDateString, valueEndDateString);
                        }
                        else if (item.Operator == rrFilterComparisionOperator.IsNull)
                        {
                            sb.AppendFormat("{0}{1}", item.Column.Name, " IS NULL");
                        }
                        else
                            sb.AppendFormat("Convert(Date, {0},103) {1} {2} ", item.Column.Name, rrFilterCommon.Operator(item.Operator), valueStartDateString);
                    }
                    else
                        if (item.Operator == rrFilterComparisionOperator.BetweenIncluded || item.Operator == rrFilterComparisionOperator.IsNull)
                    {
                        // For non-date columns, Between and IS NULL are rendered entirely by
                        // FormatValue, while other operators get the column name and operator
                        // written before the formatted value.
                        sb.AppendFormat(" {0} ", rrCFilterCommon.FormatValue(item.Operator, item.Column, item.Value, item.Value2, true, null));
                    }
                    else
                        sb.AppendFormat("{0} {1} {2}", item.Column.Name, rrFilterCommon.Operator(item.Operator), rrCFilterCommon.FormatValue(item.Operator, item.Column, item.Value, item.Value2, true, null));


                    conditionsCount++;
                }

                return sb.ToString();
            }
            else
                switch (filterType)
                {
                    case WizardFilterType.ByDepartment:
                        columnName = "DepartmentID";
                        break;
                    case WizardFilterType.ByCategory:
                        columnName = "CategoryID";
                        break;
                    case WizardFilterType.BySupplier:
                        columnName = "SupplierID";
                        break;
                    case WizardFilterType.ByFile:
                        return string.Empty;
                    default:
                        break;
                }

            // For example, ByCategory with ids 4 and 9 gives "CategoryID In (4,9)".
            sb.AppendFormat("{0} In ({1})", columnName, string.Join(",", selectedFilterIds));

            return sb.ToString();
        }

        /// <summary>
        /// Sets Value2 to 0 on every condition except Enum columns and BetweenIncluded, so only
        /// range conditions keep a second value. The edited copy is then written back with Copy.
        /// </summary>
        private void PrepareFilterConditions()
        {
            if (_rrFilterConditionsEdit != null && _rrFilterConditionsEdit.Count > 0)
            {
                rrFilterConditions temp = _rrFilterConditionsEdit.GetFilters();

                foreach (rrFilterCondition r in temp)
                {
                    if (r.Column.Type == rrTableColumnType.Enum ||
                        r.Operator == rrFilterComparisionOperator.BetweenIncluded)
                        continue;

                    r.Value2 = 0;
                }

                _rrFilterConditionsEdit.Copy(temp);
            }
        }

        #endregion private methods
    }

    /// <summary>
    /// Carries the entry that AddNewItem has just appended.
    /// </summary>
    public class EntriesUpdatedEventArgs : EventArgs
    {
        public ItemInventoryWizardModel Item { get; set; }
    }
}
