/*
 * Drives a four-page wizard that assigns records of a chosen entity to store groups: destination
 * store groups, entity, record filter, then a result page, with the position kept in the view's
 * PageIndex. InitializeAsync must run first, because it stores the view that every other method
 * reads. NextPageOrGetErrorMessageAsync then checks the current page, moves the index forward and
 * loads what the new page shows, while OnPreviousPageAsync only steps back. Data already loaded is
 * remembered in _loadedpage and _filterLists, and moving past the last page starts a batch worker
 * that reports progress and completion to the view.
 */
using MELDADEX.Central.Manager.Interfaces.Data;
using MELDADEX.APP.BO;
using MELDADEX.APP.Common;
using MELDADEX.APP.Core;
using MELDADEX.APP.Core.Shared;
using MELDADEX.APP.DB;
using MELDADEX.APP.Forms;
using MELDADEX.Central.Manager.Interfaces.Data.EntityStoreGroups;
using MELDADEX.Central.Manager.UiControllers.Helper;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Models;
using MELDADEX.Central.Models.Enums;
using MELDADEX.Central.Models.StoreGroupAssignableEntities;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Forms;

using Resources = MELDADEX.APP.Resources.CentralResource;
using MELDADEX.RMS.BO;

namespace MELDADEX.Central.Manager.UiControllers
{
    public sealed class StoreGroupAssignWizardController
    {
        // Page fields: Used for NextPage()
        private const short PAGE_SELECT_DESTINATION_STOREGROUP = 0;
        private const short PAGE_SELECT_ENTITY = 1;
        private const short PAGE_FILTER_RECORDS = 2;
        private const short PAGE_RESULT_ASSIGN_SG = 3;

        private IStoreGroupAssignWizardQueries _sgWizardQueries;
        private IEntityStoreGroupsQueries _storeGroupQueries;
        private IStoreGroupAssignWizardViewModel _view;
        private IConnectionStringFactory _csf;
        private IMiscellaneousQueries _miscellaneousQueries;
        /// <summary>
        /// Cache filled by PrepareFilterListAsync, one array per filter type, each already ending
        /// with its "Not Assigned" entry, so repeated visits skip the query.
        /// </summary>
        private Dictionary<WizardFilterType, IdAndName[]> _filterLists = new Dictionary<WizardFilterType, IdAndName[]>();
        /// <summary>
        /// Built once in Init and handed to the view's InitializeFilter whenever a table-based
        /// filter is shown.
        /// </summary>
        private IModuleContext _moduleContext;
        private ObservableCollection<KeyValuePair<Guid, IEnumerable<int>>> _mappedTGC = new ObservableCollection<KeyValuePair<Guid, IEnumerable<int>>>();

        /// <summary>
        /// Holds the markers "destSGSeletor" and "entitySelector" so those pages are filled once
        /// per controller; the strings must match exactly where Contains checks them.
        /// </summary>
        private List<string> _loadedpage = new List<string>(); 

        public StoreGroupAssignWizardController
            (
            IEntityStoreGroupsQueries storeGroupQueries,
            IStoreGroupAssignWizardQueries sgWizardQueries,
            IConnectionStringFactory csf,
            IMiscellaneousQueries miscellaneousQueries)
        {
            _storeGroupQueries = storeGroupQueries;
            _sgWizardQueries = sgWizardQueries;
            _csf = csf;
            _miscellaneousQueries = miscellaneousQueries;

            // Init reads the connection string through _csf, so it must run after the fields above
            // are assigned.
            Init();
        }

        private void Init()
        {
            var descriptor = new rrappApplication("MELDADEX.RMS.Forms.ModuleBuilder, MELDADEX.RMS.Forms", "MELDEZO", false);

            var mgr = new ARHelper.ModuleManager(new DesktopContext(
                                                                            _csf.GetConnectionString(),
                                                                            false));
            // The builder is created from the descriptor's type and cast to IModuleBuilderCore
            // before it is registered.
            var builder = ObjectFactory.GetObject(descriptor.Type) as IModuleBuilderCore;
            var appSettings = new AppSettings(_csf.GetConnectionString());
            mgr.AddCore(builder);
            // The context is looked up by the builder's descriptor number, which only works after
            // AddCore has registered that builder.
            _moduleContext = mgr[builder.Descriptor.Number];
        }

        /// <summary>
        /// Returns the validation message when the current page is incomplete and null otherwise,
        /// including after an exception, which is shown in a message box instead.
        /// </summary>
        public async Task<String> NextPageOrGetErrorMessageAsync()
        {
            try
            {
                if (_view.PageIndex < _view.MaxPageIndex)
                {
                    // Validate current page
                    string err;
                    // An invalid page leaves PageIndex unchanged, so the user stays on it and the
                    // caller shows the returned text.
                    if (!IsPageValid(_view.PageIndex, out err))
                    {
                        return err;
                    }

                    // Move page and load data in the page if needed
                    switch (++_view.PageIndex)
                    {
                        case PAGE_SELECT_DESTINATION_STOREGROUP:
                            await LoadStoreGroupsAsync();
                            break;
                        case PAGE_SELECT_ENTITY:
                            await LoadEntities();
                            break;
                        case PAGE_FILTER_RECORDS:
                            await LoadFilters();
                            break;
                        case PAGE_RESULT_ASSIGN_SG:
                            await LoadResult();
                            break;
                        default:
                            break;
                    }
                }
                else
                {
                    // At the last index, "next" means run the assignment rather than move further.
                    await FinishWizard();
                }
            }
            catch (Exception ex)
            {
                // Any failure in validation, loading or starting the batch is shown here and the
                // view is closed through FinishWizard, so the wizard does not continue in a
                // half-loaded state.
                MessageBox.Show(ex.Message,
                    Resources.LBL_CENTRAL_OPR_MANAGER,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
                _view.FinishWizard();
            }

            return null;
        }

        private Task LoadFilters()
        {
            // The Item entity is filtered by a department lookup list; every other entity gets a
            // condition filter built from a table schema.
            if (_view.SelectedEntity.Item1 == "Item")
                return PrepareFilterListAsync(WizardFilterType.Department);

            // GetTableView returns null for entity names outside its four cases, and that null is
            // passed to the view unchanged.
            var table = GetTableView();
            _view.InitializeFilter(_moduleContext, table);
            return Task.FromResult(0);
        }

        private Task FinishWizard()
        {
            var selectedEntity = _view.SelectedEntity;
            var includeDependancies = _view.IncludeDependancies;

            var targetStoreGroups = _view.TargetStoreGroups;
            var resultSet = _view.ResultSet;

            // With an empty result set nothing is started and the wizard stays open.
            if (resultSet.Count == 0)
                return Task.FromResult(0);

            var filterCondition = _view.FilterCondition;
            // The view is prepared for the process before the worker exists, so progress updates
            // have somewhere to go.
            _view.InitProcess();

            // Only the first value of ResultSet is passed. Store IDs are flattened across every
            // target group without removing repeats, so groups with stores {1, 2} and {2, 3} give
            // 1, 2, 2, 3.
            var worker = BatchSyncWorker.GetWorker(selectedEntity.Item1,
                resultSet.Values.First(),
                includeDependancies,
                targetStoreGroups.SelectMany(o => o.Stores).Select(o => o.ID),
                filterCondition);
            // The progress percentage is passed to the view as text, e.g. 40 becomes "40".
            worker.ProgressChanged += (s, e) => _view.ShowProgress(e.ProgressPercentage.ToString());

            // On both failure and success the progress display is closed and the view finished, so
            // the wizard always ends once the batch completes.
            worker.RunWorkerCompleted += (s, e) =>
            {
                _view.CloseProgress();

                if (e.Error != null)
                {
                    MessageBox.Show(e.Error.Message, Resources.LBL_CENTRAL_OPR_MANAGER,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Error);
                }
                else
                {
                    MessageBox.Show("The records created successfully!\nPlease use Worksheet 261 to synchronize the reassigned items to the stores.",
                        Resources.LBL_CENTRAL_OPR_MANAGER,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Information);
                }

                _view.FinishWizard();
            };

            // Both handlers are attached before the start, so no progress or completion event is
            // raised without a listener.
            worker.RunWorkerAsync();

            // The task returned is already complete, so the caller's await ends while the batch is
            // still running; the wizard is closed only by the completion handler.
            return Task.FromResult(0);
        }

        private async Task LoadResult()
        {
            var selectedEntity = _view.SelectedEntity;
            var filterCondition = _view.FilterCondition;

            // The result of GetEntriesAsync is cast to Task<IEnumerable<object>>; if it is another
            // type the cast throws, and the catch in NextPageOrGetErrorMessageAsync reports it.
            IEnumerable<object> listSource = await (Task<IEnumerable<object>>)_sgWizardQueries.GetEntriesAsync(filterCondition, selectedEntity);

            _view.LoadResult(listSource);
        }

        /// <summary>
        /// Sets the title and subtitle for the current page. The header panel is first switched
        /// with false and switched again with true only for indices outside the first three pages.
        /// </summary>
        public void RefreshPageHeader()
        {
            _view.HideShowHeaderPanel(false);

            switch (_view.PageIndex)
            {
                case PAGE_SELECT_DESTINATION_STOREGROUP:
                    _view.PageHeader = Resources.MSG_SPECIFY_CENTRALSTORE_GROUP;
                    _view.PageSubHeader = Resources.MSG_SELECT_STORE_TO_SYNCHRONIZED;
                    break;
                case PAGE_SELECT_ENTITY:
                    _view.PageHeader = Resources.MSG_SELECT_ENTITY_TOSYNC;
                    _view.PageSubHeader = Resources.MSG_ENTITYRECORDS_SYNC_TOSTORE;
                    break;
                case PAGE_FILTER_RECORDS:
                    _view.PageHeader = Resources.MSG_SPECIFY_FILTER_CRITERIA;
                    _view.PageSubHeader = Resources.MSG_FILTERCONDITION;
                    break;
                // Reached by the result page and any other index, which get no text.
                default:
                    _view.HideShowHeaderPanel(true);
                    break;
            }
        }

        private async Task LoadEntities()
        {
            // The entity list depends only on the loaded types, so it is built on the first visit
            // and reused when the user comes back.
            if (_loadedpage.Contains("entitySelector"))
                return;

            var entites = new List<Tuple<string, Type>>();
            // Lists every type in the assembly that defines ISGAssignableEntityModel and
            // implements that interface.
            foreach (var t in Assembly.GetAssembly(typeof(ISGAssignableEntityModel)).GetTypes().Where(t => t.GetInterfaces().Contains(typeof(ISGAssignableEntityModel))))
            {
                var attr = t.GetCustomAttribute<TableMappedModelAttribute>();
                // Types without TableMappedModelAttribute are left out. The attribute's EntityName
                // becomes the tuple's Item1, which LoadFilters and GetTableView compare against
                // names such as "Item".
                if (attr != null)
                    entites.Add(new Tuple<string, Type>(attr.EntityName, t));
            }

            _view.InitialiseStoreGroupEntities(entites);
            _loadedpage.Add("entitySelector");
            // Nothing here awaits real work; the method completes as soon as the list is set.
            await Task.FromResult(0);
        }

        private async Task LoadStoreGroupsAsync()
        {
            // Store groups are fetched from the queries service once; later visits keep the view's
            // existing list and selection.
            if (_loadedpage.Contains("destSGSeletor"))
                return;

            var sgs = await _storeGroupQueries.GetEntityStoreGroupsAsync();
            _view.InitializeDestinationStoreGroup(sgs);
            _loadedpage.Add("destSGSeletor");
        }
        
        /// <summary>
        /// Steps back without validating or reloading; at MinPageIndex it does nothing.
        /// </summary>
        public async Task OnPreviousPageAsync()
        {
            if (_view.PageIndex > _view.MinPageIndex)
            {
                _view.PageIndex--;
            }

            await Task.FromResult(0);
        }

        /// <summary>
        /// Checks only the page being left. Each failing case puts a resource message in error, and
        /// an index with no case, such as one below the first page, counts as valid.
        /// </summary>
        private bool IsPageValid(int pageIndex, out string error)
        {
            error = string.Empty;

            switch (pageIndex)
            {
                case PAGE_SELECT_DESTINATION_STOREGROUP:
                    {
                        // At least one store group must be selected.
                        if (_view.SelectedStoreGroups.Count() == 0)
                        {
                            error = Resources.MSG_SELECT_STOREGROUPS;
                        }
                    }
                    break;
                case PAGE_SELECT_ENTITY:
                    {
                        if (_view.SelectedEntity == null)
                        {
                            error = Resources.MSG_SELECT_ENTITY;
                        }
                    }
                    break;
                case PAGE_FILTER_RECORDS:
                    {
                        // "All" filters nothing, so no condition or selection is needed.
                        if (_view.FilterType == WizardFilterType.All)
                            return true;

                        if (_view.FilterType == WizardFilterType.Unified)
                        {
                            // A unified filter requires a non-empty condition text.
                            if (string.IsNullOrEmpty(_view.FilterCondition))
                            {
                                error = Resources.MSG_SELECT_FILTERCRITERIA;
                            }
                        }
                        else
                        {
                            // Department, category or supplier filters need at least one chosen
                            // ID; both null and an empty selection fail.
                            if (_view.SelectedFilterIds == null || _view.SelectedFilterIds.Count() == 0)
                            {
                                error = Resources.MSG_SELECT_OPTION;
                            }
                        }
                    }
                    break;
                // The result page has nothing to fill in, so leaving it is always allowed.
                case PAGE_RESULT_ASSIGN_SG:
                    break;
            }

            // Valid exactly when no case set a message.
            return string.IsNullOrEmpty(error);
        }

        /// <summary>
        /// Chooses the filter schema by entity name; any name other than the four listed yields
        /// null.
        /// </summary>
        private rrTable GetTableView()
        {
            switch (_view.SelectedEntity.Item1)
            {
                case "Item":
                    return GetItemTableFilterSchema();
                case "ItemTax":
                    return GetItemTaxTabbleFilterSchema();
                case "Tax":
                    return GetTaxTableFilterSchema();
                case "Supplier":
                    return GetSupplierTableFilterSchema();
            }

            return null;
        }

        /// <summary>
        /// Public, and also used by PrepareFilterListAsync for its unified item filter. Each column
        /// pairs a field name with a caption and a value type.
        /// </summary>
        public rrTable GetItemTableFilterSchema()
        {
            var tbl = new rrTable(
                "ItemList",
                "ItemList",
                "ID",
                String.Empty);
            tbl.AddColumn(new rrTableColumn("ItemLookupCode", "Item Lookup Code", rrTableColumnType.Code));
            // List columns take either 0 with an inline semicolon-separated set of values, as
            // here, or 1 with a single name, as for DepartmentID below.
            tbl.AddColumn(new rrTableColumn("ItemType", "Item Type", rrTableColumnType.List, 0, "Standard;Serialized;Matrix;Kit;LotMatrix;Gasoline;Weighed;NonInventory;Assembly;Voucher"));
            tbl.AddColumn(new rrTableColumn("Description", "Description", rrTableColumnType.Text));
            tbl.AddColumn(new rrTableColumn("BinLocation", "BinLocation", rrTableColumnType.Text));
            tbl.AddColumn(new rrTableColumn("DepartmentID", "Department", rrTableColumnType.List, 1, "Department"));
            tbl.AddColumn(new rrTableColumn("CategoryID", "Category", rrTableColumnType.List, 1, "Category"));
            tbl.AddColumn(new rrTableColumn("Supplier", "Supplier", rrTableColumnType.Code, 1, "Supplier"));
            tbl.AddColumn(new rrTableColumn("Price", "Price", rrTableColumnType.Decimal));
            tbl.AddColumn(new rrTableColumn("Cost", "Cost", rrTableColumnType.Decimal));
            tbl.AddColumn(new rrTableColumn("LastCost", "LastCost", rrTableColumnType.Decimal));
            tbl.AddColumn(new rrTableColumn("ReplacementCost", "ReplacementCost", rrTableColumnType.Decimal));
            tbl.AddColumn(new rrTableColumn("Quantity", "AvailableQty", rrTableColumnType.Decimal));
            tbl.AddColumn(new rrTableColumn("QuantityCommitted", "QuantityCommitted", rrTableColumnType.Decimal));
            tbl.AddColumn(new rrTableColumn("ReorderPoint", "ReorderPoint", rrTableColumnType.Decimal));
            tbl.AddColumn(new rrTableColumn("RestockLevel", "RestockLevel", rrTableColumnType.Decimal));
            tbl.AddColumn(new rrTableColumn("ExtendedDescription", "ExtendedDescription", rrTableColumnType.Text));
            tbl.AddColumn(new rrTableColumn("SubDescription1", "SubDescription1", rrTableColumnType.Text));
            tbl.AddColumn(new rrTableColumn("SubDescription2", "SubDescription2", rrTableColumnType.Text));
            tbl.AddColumn(new rrTableColumn("SubDescription3", "SubDescription3", rrTableColumnType.Text));

            tbl.AddColumn(new rrTableColumn("SerialNumberCount", "SerialNumberCount", rrTableColumnType.Number));
            tbl.AddColumn(new rrTableColumn("LastReceived", "LastReceived", rrTableColumnType.Date));
            tbl.AddColumn(new rrTableColumn("LastUpdated", "LastUpdated", rrTableColumnType.Date));
            tbl.AddColumn(new rrTableColumn("LastSold", "LastSold", rrTableColumnType.Date));
            tbl.AddColumn(new rrTableColumn("Alias", "Alias", rrTableColumnType.Text, 1, "Alias"));

            return tbl;
        }

        /// <summary>
        /// Item tax and sales tax records are filtered only by code and description.
        /// </summary>
        private rrTable GetItemTaxTabbleFilterSchema()
        {
            var table = new rrTable("ItemTax", "ItemTax", "ID", String.Empty);
            table.AddColumn(new rrTableColumn("Code", "Code", rrTableColumnType.Text));
            table.AddColumn(new rrTableColumn("Description", "Description", rrTableColumnType.Text));
            return table;
        }

        private rrTable GetTaxTableFilterSchema()
        {
            var table = new rrTable("SalesTax", "SalesTax", "ID", String.Empty);
            table.AddColumn(new rrTableColumn("Code", "Code", rrTableColumnType.Text));
            table.AddColumn(new rrTableColumn("Description", "Description", rrTableColumnType.Text));
            return table;
        }

        /// <summary>
        /// Captions can differ from field names, e.g. SupplierName is shown as "Name".
        /// </summary>
        private rrTable GetSupplierTableFilterSchema()
        {
            var table = new rrTable("Supplier", "Supplier", "ID", String.Empty);
            table.AddColumn(new rrTableColumn("Code", "Code", rrTableColumnType.Code));
            table.AddColumn(new rrTableColumn("SupplierName", "Name", rrTableColumnType.Text));
            table.AddColumn(new rrTableColumn("ContactName", "Contact", rrTableColumnType.Text));
            table.AddColumn(new rrTableColumn("AccountNumber", "Account #", rrTableColumnType.Text));
            table.AddColumn(new rrTableColumn("TaxNumber", "Tax #", rrTableColumnType.Text));
            table.AddColumn(new rrTableColumn("Address1", "Address", rrTableColumnType.Text));
            table.AddColumn(new rrTableColumn("Address2", "Address 2", rrTableColumnType.Text));
            table.AddColumn(new rrTableColumn("City", "City", rrTableColumnType.Text));
            table.AddColumn(new rrTableColumn("Zip", "Zip", rrTableColumnType.Text));
            table.AddColumn(new rrTableColumn("State", "State", rrTableColumnType.Text));
            table.AddColumn(new rrTableColumn("Country", "Country", rrTableColumnType.Text));
            table.AddColumn(new rrTableColumn("PhoneNumber", "Phone #", rrTableColumnType.Text));
            table.AddColumn(new rrTableColumn("FaxNumber", "Fax #", rrTableColumnType.Text));
            table.AddColumn(new rrTableColumn("EmailAddress", "Email", rrTableColumnType.Text));
            table.AddColumn(new rrTableColumn("CurrencyID", "Currency", rrTableColumnType.List, 1, "Currency"));
            table.AddColumn(new rrTableColumn("Terms", "Terms", rrTableColumnType.Text));
            table.AddColumn(new rrTableColumn("ReorderNumber", "ReorderNumber", rrTableColumnType.Text, 1, "SupplierList"));
            return table;
        }

        /// <summary>
        /// Must be called before any other member because it stores the view. It then runs the
        /// first "next" step, whose loaded page depends on the view's starting PageIndex.
        /// </summary>
        public Task InitializeAsync(IStoreGroupAssignWizardViewModel viewModel)
        {
            _view = viewModel;
            return NextPageOrGetErrorMessageAsync();
        }

        /// <summary>
        /// Fills the view's list box with the choices for one filter type, using the cache when it
        /// can. The unified type and any unlisted type instead get the item table filter and no
        /// list box update.
        /// </summary>
        public async Task PrepareFilterListAsync(WizardFilterType selectedValue)
        {
            IdAndName[] lookup = null;
            string filterType = string.Empty;
            bool addManually = false;
            var filterSource = new List<IdAndName>();
            var listPrepared = _filterLists.ContainsKey(selectedValue);

            // All and Unified never use the cache, since neither stores a list.
            if (((selectedValue != WizardFilterType.All) && (selectedValue != WizardFilterType.Unified)) && listPrepared)
            {
                lookup = _filterLists[selectedValue];
                filterSource.AddRange(lookup);
            }
            else
            {
                switch (selectedValue)
                {
                    case WizardFilterType.Department:
                        filterType = "Department";
                        // Query results are mapped to IdAndName pairs. For example, two
                        // departments give two entries, and the "Not Assigned" entry added below
                        // makes three.
                        lookup = (await _miscellaneousQueries.GetIdAndNameForDepartmentsAsync()).Select(d => new IdAndName(d.Id, d.Name)).ToArray();
                        break;
                    case WizardFilterType.Category:
                        filterType = "Category";
                        lookup = (await _miscellaneousQueries.GetIdAndNameForALLCategories()).Select(d => new IdAndName(d.Id, d.Name)).ToArray();
                        break;
                    case WizardFilterType.Supplier:
                        filterType = "Supplier";
                        lookup = (await _miscellaneousQueries.GetIdAndNameForSupplierssAsync()).Select(s => new IdAndName(s.Id, s.Name)).ToArray();
                        break;
                    case WizardFilterType.All:
                        addManually = true;
                        break;
                    // Falls through for Unified and any other type: the view gets the item schema
                    // and the method returns before touching the list box.
                    default:
                        var tbl = GetItemTableFilterSchema();
                        _view.InitializeFilter(_moduleContext, tbl);
                        return;
                }
                // Only a freshly queried list is stored. "All" stores nothing and leaves
                // filterSource empty.
                if (!listPrepared && !addManually)
                {
                    filterSource.AddRange(lookup);
                    // The extra entry uses ID 0 and a caption such as "Department Not Assigned",
                    // so records without that link can be chosen too.
                    if (lookup != null)
                        filterSource.Add(new IdAndName(0, filterType + " Not Assigned"));
                    _filterLists[selectedValue] = filterSource.ToArray();
                }
            }

            // filterSource is never null here; for "All" the view receives an empty array.
            _view.SetFilterListBox(filterSource?.ToArray());
            
        }

    }

}
