/*
 * Drives one physical inventory count sheet in the WPF store manager. It fills the sheet with
 * items chosen by group, filter, last-counted date or manual entry, or with the saved entries of
 * an existing count. The user enters counted quantities and times, the code calculates expected
 * quantities and over/under discrepancies, and it commits the differences to item stock and
 * inventory transfer logs. Construction calls Initialize, which loads reason codes and then runs
 * PopulateAllEntity to fill PhysicalInventoryCountCollection, the state every later step reads.
 * Calculation (CalculateDataV2, run off the UI thread) fills calculateList, discrepancyList and
 * the summary totals and sets IsCalculated. Saving (ExecuteOkCommand) rewrites the header and all
 * entries; commit recalculates first, then ExecuteCommitProcessV2 adjusts item quantities, closes
 * the count and raises application session events.
 */
namespace MELDADEX.Store.PhysicalInventoryWpfDemo.ViewModels
{
    using MELDADEX.APP.Core.Shared;
    using MELDADEX.Store.Core.EntityFramework.Enums;
    using MELDADEX.Store.Core.EntityFramework.Extensions;
    using MELDADEX.Store.Core.EntityFramework.Models;
    using MELDADEX.Store.Core.EntityFramework.Services;
    using MELDADEX.Store.PhysicalInventoryWpfDemo.Base;
    using MELDADEX.Store.PhysicalInventoryWpfDemo.DataAccess.Enums;
    using MELDADEX.Store.PhysicalInventoryWpfDemo.Enums;
    using MELDADEX.Store.PhysicalInventoryWpfDemo.Factories;
    using MELDADEX.Store.PhysicalInventoryWpfDemo.Models;
    using MELDADEX.Store.PhysicalInventoryWpfDemo.Models.PhysicalInventory;
    using MELDADEX.Store.PhysicalInventoryWpfDemo.Models.Table;
    using MELDADEX.Store.PhysicalInventoryWpfDemo.ViewModels.PhysicalInventory;
    using MELDADEX.Store.PhysicalInventoryWpfDemo.Views.PhysicalInventory;
    using SelneRia.POS.Core.Shared;
    using SelneRia.POS.Core.Shared.BaseClasses;
    using SelneRia.POS.Core.Shared.Commands;
    using SelneRia.POS.Core.Shared.Extensions;
    using SelneRia.POS.Core.Shared.Service.Logging;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Data;
    using System.Data.SqlClient;
    using System.Linq;
    using System.Text;
    using System.Threading;
    using System.Threading.Tasks;
    using System.Windows;
    using System.Windows.Input;
    using System.Windows.Media;
    using System.Windows.Threading;
    using PhysicalInventoryStatus = MELDADEX.Store.Core.EntityFramework.Enums.PhysicalInventoryStatus;

    public partial class PhysicalInventoryCountViewModel : BaseViewModel<PhysicalInventoryExtendedModel>
    {
        #region Events

        /// <summary>
        /// Raised from the IsCalculated setter on every assignment, after EntryCount and Message
        /// are updated and before the IsCalculated property notification; the empty default handler
        /// lets Invoke run without a null check.
        /// </summary>
        public event EventHandler<EventArgs> IsCalculatedStateChanged = (sender, e) => { };

        #endregion

        #region SQL Commands

        private const string UpdateItemLastCountedCommand = @"
            UPDATE Item SET Item.LastCounted = GETDATE() 
            FROM PhysicalInventory 
            INNER JOIN PhysicalInventoryEntry On PhysicalInventoryEntry.PhysicalInventoryID = PhysicalInventory.ID
            INNER JOIN Item ON Item.ID = PhysicalInventoryEntry.ItemID
            Where PhysicalInventory.Code = @Code";

        #endregion

        #region Attributes

        /// <summary>
        /// Decides which population path, window title, save behaviour and uniqueness rule apply;
        /// ExecuteOkCommand sets it to Edit after the first save so later saves update the same
        /// record and rewrite its entries.
        /// </summary>
        private FormAction formAction;
        /// <summary>
        /// Reason codes loaded once in Initialize; both movement calculations look up each
        /// transaction entry's ReturnReasonCodeID here to classify returns and offline moves.
        /// </summary>
        private IList<ReasonCodeModel> reasonCodes;
        /// <summary>
        /// Rows bound to the calculated grid; the collection is replaced, never edited in place,
        /// switching between copies of discrepancyList and calculateList.
        /// </summary>
        private ObservableCollection<CalculateModel> calculateCollection = new ObservableCollection<CalculateModel>();
        /// <summary>
        /// Every calculated row, discrepant or not, cleared and refilled by each calculation run;
        /// shown when the discrepancy filter is toggled off.
        /// </summary>
        private readonly IList<CalculateModel> calculateList = new List<CalculateModel>();
        /// <summary>
        /// Only rows whose counted quantity differs from the expected quantity; both calculation
        /// methods end by showing a copy of this list.
        /// </summary>
        private readonly IList<CalculateModel> discrepancyList = new List<CalculateModel>();
        /// <summary>
        /// Items returned by the selection query for a new count; each population step replaces it,
        /// then it is filtered by the inactive-item option and deduplicated by Id before being
        /// wrapped into count rows.
        /// </summary>
        private IList<ItemModel> queryResultItemList = new List<ItemModel>();
        private PhysicalInventoryCountModel selectedPhysicalInventoryCount;
        private Brush positiveDiscrepancyForegroundColor = Brushes.Green;
        private Brush negativeDiscrepancyForegroundColor = Brushes.Red;
        private string message = UXResources.PhysicalInventoryCalculateMessage;
        /// <summary>
        /// Item cache timestamp captured when a new count is opened; RefereshCachedItem and
        /// IsUpdatedCacheAccepted compare the factory's current timestamp against it to detect
        /// items changed since.
        /// </summary>
        private ulong latestTimeStamp = 0;
        /// <summary>
        /// Store id from configuration, written onto every entry saved by ExecuteOkCommand and onto
        /// each shared transfer log entry passed to the session events.
        /// </summary>
        private int storeId = 0;
        /// <summary>
        /// Starts true because each calculation shows the discrepancy list first;
        /// ExecuteShowDiscrepancyCommand flips it before choosing which list to show.
        /// </summary>
        private bool isDiscrepancyItemsShown = true;
        /// <summary>
        /// Whether discrepancies are coloured; flipped by ExecuteShowHighlightsCommand, which then
        /// sets both brushes to match.
        /// </summary>
        private bool isHighlightShown = true;
        private int entryCount;
        private bool isEditable;
        private bool isCounted;
        private bool isCalculated;
        /// <summary>
        /// Backing fields for the summary figures; the calculation methods write them at the end of
        /// each run through their properties so the view is notified.
        /// </summary>
        private double expectedQuantity;
        private double underQuantity;
        private double underQuantityPercentage;
        private double overQuantityPercentage;
        private double expectedValue;
        private double overValuePercentage;
        private double underValue;
        private double overValue;
        private double underValuePercentage;
        /// <summary>
        /// Owning list view; the main view model's busy flag and tab collection are reached through
        /// it, and it is refreshed after saves and on close.
        /// </summary>
        private PhysicalInventoryViewModel physicalInventoryViewModel;
        /// <summary>
        /// Group choice from the create wizard; read by the All Items generation path to decide
        /// which checked departments, categories or suppliers limit the query.
        /// </summary>
        private GroupSelectionViewModel groupSelectionViewModel;
        /// <summary>
        /// Create wizard state: generation option, inactive-item filter, filter specification and
        /// last-counted date, all read while a new count is populated.
        /// </summary>
        private CreatePhysicalInventoryCountViewModel createPhysicalInventoryCountViewModel;
        /// <summary>
        /// Created on the first Set Dates and reused, so the dialog keeps its state between
        /// openings.
        /// </summary>
        private CountDateViewModel countDateViewModel;

        #endregion

        #region Command Fields

        private RelayCommand deleteCommand;
        private RelayCommand setDatesCommand;
        private RelayCommand calculateCommand;
        private RelayCommand recountCommand;
        private RelayCommand commitCommand;
        private RelayCommand showDiscrepancyCommand;
        private RelayCommand showHighlightsCommand;
        private RelayCommand pasteToAllRowCommand;
        /// <summary>
        /// Each canExecute field only stores the last result of its predicate; the predicates
        /// recompute the value on every query and never read these fields back.
        /// </summary>
        private bool canExecuteDelete;
        private bool canExecuteCalculate;
        private bool canExecuteCommand;
        private bool canExecuteSetDates;
        private bool canExecuteRecount;
        private bool canExecuteCommit;
        private bool canExecutePasteToAllRow;
        private double overQuantity;
        private RelayCommand okCommand;
        private RelayCommand cancelCommand;
        private RelayCommand addCommand;
        private RelayCommand importFileCommand;
        private bool canExecuteImportFile;

        #endregion

        #region Construtors

        /// <summary>
        /// Opens a count whose model the caller supplies. It leaves groupSelectionViewModel and
        /// createPhysicalInventoryCountViewModel null, and the FormAction.New population path
        /// dereferences the latter, so with this constructor formAction has to be Edit or Copy for
        /// PopulateAllEntity to succeed.
        /// </summary>
        public PhysicalInventoryCountViewModel(FormAction formAction, PhysicalInventoryExtendedModel selectedItem, PhysicalInventoryViewModel physicalInventoryViewModel)
        {
            this.formAction = formAction;
            this.SelectedItem = selectedItem;
            this.physicalInventoryViewModel = physicalInventoryViewModel;
            // Initialize runs last because SetWindowTitle, the population step and the IsEditable
            // check all read SelectedItem and formAction assigned above.
            this.Initialize();
        }
        /// <summary>
        /// Creates a new count from the generation wizard, starting from an empty
        /// PhysicalInventoryExtendedModel and keeping the selection view models the New path
        /// queries. formAction is not assigned here, so it keeps the enum's default zero value and
        /// PopulateAllEntity's switch depends on which FormAction member has that value.
        /// </summary>
        public PhysicalInventoryCountViewModel(PhysicalInventoryViewModel physicalInventoryViewModel, GroupSelectionViewModel groupSelectionViewModel, CreatePhysicalInventoryCountViewModel createPhysicalInventoryCountViewModel)
        {
            // Records the item cache timestamp before loading, so items changed in the cache
            // afterwards can be detected by comparing timestamps.
            this.latestTimeStamp = ((ICacheableFactory)ItemFactory.Instance).LatestTimeStamp;
            this.SelectedItem = new PhysicalInventoryExtendedModel();
            this.physicalInventoryViewModel = physicalInventoryViewModel;
            this.groupSelectionViewModel = groupSelectionViewModel;
            this.createPhysicalInventoryCountViewModel = createPhysicalInventoryCountViewModel;
            this.Initialize();
        }

        #endregion

        #region Properties

        /// <summary>
        /// The counting rows; population replaces the whole collection during construction, and
        /// this setter raises no change notification.
        /// </summary>
        public ObservableCollection<PhysicalInventoryCountModel> PhysicalInventoryCountCollection { get; set; } = new ObservableCollection<PhysicalInventoryCountModel>();
        /// <summary>
        /// Set once by SetWindowTitle during Initialize; it raises no change notification.
        /// </summary>
        public string Title { get; set; }
        public string Message
        {
            get
            {
                return message;
            }
            set
            {
                message = value;
                this.NotifyPropertyChanged("Message");
            }
        }
        public int EntryCount
        {
            get
            {
                return entryCount;
            }
            set
            {
                entryCount = value;
                this.NotifyPropertyChanged("EntryCount");
            }
        }
        public Brush PositiveDiscrepancyForegroundColor
        {
            get { return positiveDiscrepancyForegroundColor; }
            set
            {
                positiveDiscrepancyForegroundColor = value;
                this.NotifyPropertyChanged("PositiveDiscrepancyForegroundColor");
            }
        }
        public Brush NegativeDiscrepancyForegroundColor
        {
            get { return negativeDiscrepancyForegroundColor; }
            set
            {
                negativeDiscrepancyForegroundColor = value;
                this.NotifyPropertyChanged("NegativeDiscrepancyForegroundColor");
            }
        }
        /// <summary>
        /// Assigning a new collection also refreshes EntryCount, so the footer count follows
        /// whichever list a calculation or ExecuteShowDiscrepancyCommand puts in the grid; adding
        /// to the existing collection in place would not update it.
        /// </summary>
        public ObservableCollection<CalculateModel> CalculateCollection
        {
            get
            {
                return calculateCollection;
            }
            set
            {
                calculateCollection = value;
                this.EntryCount = this.calculateCollection.Count;
                this.NotifyPropertyChanged("CalculateCollection");
            }
        }
        public ObservableCollection<CalculateModel> DiscrepancyCollection { get; set; } = new ObservableCollection<CalculateModel>();
        public bool IsEditable
        {
            get
            {
                return isEditable;
            }
            set
            {
                isEditable = value;
                this.NotifyPropertyChanged("IsEditable");
            }
        }
        public bool IsCounted
        {
            get
            {
                return isCounted;
            }
            set
            {
                isCounted = value;
                this.NotifyPropertyChanged("IsCounted");
            }
        }
        /// <summary>
        /// Switches the screen between counting and calculated mode: EntryCount follows
        /// CalculateCollection when true and PhysicalInventoryCountCollection when false, Message
        /// swaps between the commit and calculate prompts, and IsCalculatedStateChanged fires on
        /// every assignment even when the value does not change.
        /// </summary>
        public bool IsCalculated
        {
            get
            {
                return isCalculated;
            }
            set
            {
                isCalculated = value;
                if (isCalculated)
                {
                    this.EntryCount = this.CalculateCollection.Count;
                }
                else
                {
                    this.EntryCount = this.PhysicalInventoryCountCollection.Count;
                }
                this.Message = this.isCalculated ? UXResources.PhysicalInventoryCommitMessage : UXResources.PhysicalInventoryCalculateMessage;
                this.IsCalculatedStateChanged.Invoke(this, EventArgs.Empty);
                this.NotifyPropertyChanged("IsCalculated");
            }
        }
        public PhysicalInventoryCountModel SelectedPhysicalInventoryCount
        {
            get
            {
                return selectedPhysicalInventoryCount;
            }
            set
            {
                selectedPhysicalInventoryCount = value;
                this.NotifyPropertyChanged("SelectedPhysicalInventoryCount");
            }
        }
        /// <summary>
        /// Summary figures written at the end of each calculation; the quantity and value totals
        /// cover discrepant rows only, and the percentage properties hold ratios rounded to five
        /// decimals, for example 0.1 for a tenth.
        /// </summary>
        public double ExpectedQuantity
        {
            get
            {
                return expectedQuantity;
            }
            set
            {
                expectedQuantity = value;
                this.NotifyPropertyChanged("ExpectedQuantity");
            }
        }
        public double OverQuantity
        {
            get
            {
                return overQuantity;
            }
            set
            {
                overQuantity = value;
                this.NotifyPropertyChanged("OverQuantity");
            }
        }
        public double OverQuantityPercentage
        {
            get
            {
                return overQuantityPercentage;
            }
            set
            {
                overQuantityPercentage = value;
                this.NotifyPropertyChanged("OverQuantityPercentage");
            }
        }
        public double UnderQuantity
        {
            get
            {
                return underQuantity;
            }
            set
            {
                underQuantity = value;
                this.NotifyPropertyChanged("UnderQuantity");
            }
        }
        public double UnderQuantityPercentage
        {
            get
            {
                return underQuantityPercentage;
            }
            set
            {
                underQuantityPercentage = value;
                this.NotifyPropertyChanged("UnderQuantityPercentage");
            }
        }
        public double ExpectedValue
        {
            get
            {
                return expectedValue;
            }
            set
            {
                expectedValue = value;
                this.NotifyPropertyChanged("ExpectedValue");
            }
        }
        public double OverValue
        {
            get
            {
                return overValue;
            }
            set
            {
                overValue = value;
                this.NotifyPropertyChanged("OverValue");
            }
        }
        public double OverValuePercentage
        {
            get
            {
                return overValuePercentage;
            }
            set
            {
                overValuePercentage = value;
                this.NotifyPropertyChanged("OverValuePercentage");
            }
        }
        public double UnderValue
        {
            get
            {
                return underValue;
            }
            set
            {
                underValue = value;
                this.NotifyPropertyChanged("UnderValue");
            }
        }
        public double UnderValuePercentage
        {
            get
            {
                return underValuePercentage;
            }
            set
            {
                underValuePercentage = value;
                this.NotifyPropertyChanged("UnderValuePercentage");
            }
        }
        /// <summary>
        /// Digits after the decimal point from the culture's number format, looked up again on
        /// every get; NumberOfDigitsAfterDecimal falls back to 2.
        /// </summary>
        public int DecimalPlacesOfNumber
        {
            get
            {
                return this.NumberOfDigitsAfterDecimal(true);
            }
        }
        /// <summary>
        /// Same lookup, reading the culture's currency digits instead of its number digits.
        /// </summary>
        public int DecimalPlacesOfCurrency
        {
            get
            {
                return this.NumberOfDigitsAfterDecimal(false);
            }
        }
        #endregion

        #region Command Properties

        /// <summary>
        /// Each command property creates its RelayCommand on first access and returns the same
        /// instance afterwards; OK, Add, Set Dates, Recount and Commit share CanExecuteCommand, so
        /// they are disabled in view-only mode or once the count has a CloseTime.
        /// </summary>
        public ICommand OkCommand
        {
            get
            {
                if (this.okCommand == null)
                {
                    this.okCommand = new RelayCommand(this.OnOk, this.CanExecuteCommand);
                }
                return okCommand;
            }
        }
        /// <summary>
        /// Cancel has no predicate, so closing the tab stays available in view-only mode and for
        /// closed counts.
        /// </summary>
        public ICommand CancelCommand
        {
            get
            {
                if (this.cancelCommand == null)
                {
                    this.cancelCommand = new RelayCommand(this.ExecuteCancelCommand);
                }
                return cancelCommand;
            }
        }
        public ICommand AddCommand
        {
            get
            {
                if (this.addCommand == null)
                {
                    this.addCommand = new RelayCommand(this.ExecuteAddCommand, this.CanExecuteCommand);
                }
                return addCommand;
            }
        }
        public ICommand DeleteCommand
        {
            get
            {
                if (this.deleteCommand == null)
                {
                    this.deleteCommand = new RelayCommand(this.ExecuteDeleteCommand, this.CanExecuteDelete);
                }
                return deleteCommand;
            }
        }
        public ICommand SetDatesCommand
        {
            get
            {
                if (this.setDatesCommand == null)
                {
                    this.setDatesCommand = new RelayCommand(this.ExecuteSetDatesCommand, this.CanExecuteCommand);
                }
                return setDatesCommand;
            }
        }
        /// <summary>
        /// Calculate uses its own predicate, which also requires at least one count row.
        /// </summary>
        public ICommand CalculateCommand
        {
            get
            {
                if (this.calculateCommand == null)
                {
                    this.calculateCommand = new RelayCommand(this.OnCalculate, this.CanExecuteCalculate);
                }
                return calculateCommand;
            }
        }
        public ICommand RecountCommand
        {
            get
            {
                if (this.recountCommand == null)
                {
                    this.recountCommand = new RelayCommand(this.ExecuteRecountCommand, this.CanExecuteCommand);
                }
                return recountCommand;
            }
        }
        public ICommand CommitCommand
        {
            get
            {
                if (this.commitCommand == null)
                {
                    this.commitCommand = new RelayCommand(this.ExecuteCommitCommand, this.CanExecuteCommand);
                }
                return commitCommand;
            }
        }
        /// <summary>
        /// The two display toggles have no predicate and stay available even in view-only mode or
        /// after commit.
        /// </summary>
        public ICommand ShowDiscrepancyCommand
        {
            get
            {
                if (this.showDiscrepancyCommand == null)
                {
                    this.showDiscrepancyCommand = new RelayCommand(this.ExecuteShowDiscrepancyCommand);
                }
                return showDiscrepancyCommand;
            }
        }
        public ICommand ShowHighlightsCommand
        {
            get
            {
                if (this.showHighlightsCommand == null)
                {
                    this.showHighlightsCommand = new RelayCommand(this.ExecuteShowHighlightsCommand);
                }
                return showHighlightsCommand;
            }
        }
        public ICommand ImportFileCommand
        {
            get
            {
                if (this.importFileCommand == null)
                {
                    this.importFileCommand = new RelayCommand(this.ExecuteImportFileCommand, this.CanExecuteImportFile);
                }
                return importFileCommand;
            }
        }
        /// <summary>
        /// The command parameter names the column to fill; see ExecutePasteToAllRowsCommand for how
        /// it is read.
        /// </summary>
        public ICommand PasteToAllRowsCommand
        {
            get
            {
                if (this.pasteToAllRowCommand == null)
                {
                    this.pasteToAllRowCommand = new RelayCommand(this.ExecutePasteToAllRowsCommand, this.CanExecutePasteToAllRowsCommand);
                }
                return pasteToAllRowCommand;
            }
        }
        /// <summary>
        /// Import is offered whenever the session is not view-only, regardless of the count's
        /// CloseTime.
        /// </summary>
        private bool CanExecuteImportFile(object parameter)
        {
            this.canExecuteImportFile = !MainFactory.Instance.ViewOnly;
            return this.canExecuteImportFile;
        }
        /// <summary>
        /// The wizard's view model receives this view model, and the dialog is modal, so this call
        /// returns only after the wizard closes.
        /// </summary>
        private void ExecuteImportFileCommand(object parameter)
        {
            var fileImportWizardView = new FileImportWizardView(new FileImportWizardViewModel(this));
            fileImportWizardView.ShowDialog();
        }
        #endregion

        #region Method

        /// <summary>
        /// Returns true/false if the item exist in the PhysicalInventoryEntry table
        /// </summary>
        /// <param name="Items">Items from the database</param>
        /// <param name="entry">The current Physical Inventory Entry</param>
        /// <returns></returns>
        public bool IsEntryExistInItemsTable(IList<ItemModel> Items, PhysicalInventoryEntryModel entry)
        {
            // Returns false when either argument is null instead of throwing; otherwise true as
            // soon as one item's Id equals the entry's ItemId.
            return (Items != null && entry != null) && Items.Any(x => x.Id == entry.ItemId);
        }

        /// <summary>
        /// Populates the grid with item list from db
        /// </summary>
        public override void PopulateAllEntity()
        {
            // New builds rows from a fresh item query; Edit and Copy load the saved entries. Any
            // other FormAction leaves the collection as it was, which at construction is the empty
            // default.
            switch (formAction)
            {
                case FormAction.New:
                    this.PopulateAllPhysicalInventoryCountsForNew();
                    break;
                case FormAction.Edit:
                case FormAction.Copy:
                    this.PopulateAllPhysicalInventoryCountsForEdit();
                    break;
            }
            // Rows without an Item are dropped for every path, so the grouping, duplicate checks
            // and commit code that read x.Item can rely on it being set. A new collection object
            // is created here.
            this.PhysicalInventoryCountCollection = new ObservableCollection<PhysicalInventoryCountModel>(this.PhysicalInventoryCountCollection.Where(x => x.Item != null));
            // Wires each current row so editing its QuantityCounted stamps its CountTime; rows
            // added to the collection later are not wired by this line.
            this.PhysicalInventoryCountCollection.Each(x => x.PropertyChanged += this.HandlePhysicalInventoryCountPropertyChanged);
            this.EntryCount = this.PhysicalInventoryCountCollection.Count;
            // Selects the first row, or null when the sheet is empty, which in turn keeps Delete
            // disabled.
            this.SelectedPhysicalInventoryCount = this.PhysicalInventoryCountCollection.FirstOrDefault();
        }

        private void Initialize()
        {
            // Reason codes are loaded before PopulateAllEntity because editing a Calculated or
            // Committed count recalculates during population, and the movement classification
            // reads reasonCodes.
            this.reasonCodes = MainFactory.Instance.StoreEntityFramework.ReasonCodeService.FindBy<ReasonCodeModel>("ID <> 0", new { });
            this.SetWindowTitle();
            this.PopulateAllEntity();
            // Read after population; storeId is first needed when ExecuteOkCommand writes the
            // entries.
            this.storeId = MainFactory.Instance.GetMELDADEXStoreConfiguration().StoreId;
            // A count with a CloseTime, which the commit sets, opens read-only.
            this.IsEditable = !this.SelectedItem.PhysicalInventoryModel.CloseTime.HasValue;
        }
        /// <summary>
        /// Sets the title of the window
        /// </summary>
        private void SetWindowTitle()
        {
            // Copy gets the same "NEW" title as New; Edit appends the existing description and
            // code to the window title.
            switch (this.formAction)
            {
                case FormAction.New:
                case FormAction.Copy:
                    this.Title = UXResources.PhysicalInventoryCountWindowTitle + " NEW";
                    break;
                case FormAction.Edit:
                    this.Title = UXResources.PhysicalInventoryCountWindowTitle + " " + this.SelectedItem.PhysicalInventoryModel.Description + " " + this.SelectedItem.PhysicalInventoryModel.Code;
                    break;
            }
        }
        /// <summary>
        /// Populates all physical inventory counts for new PI
        /// </summary>
        private void PopulateAllPhysicalInventoryCountsForNew()
        {
            // The generation option chosen in the create wizard picks the query that fills
            // queryResultItemList; an option not listed here leaves the list empty from its
            // initialization.
            switch (this.createPhysicalInventoryCountViewModel.SelectedGenerationSelectionItem.Key)
            {
                case GenerationSelectionOption.For_All_Items:
                    this.PopulateAllPhysicalInventoryCountsBasedOnGroupSelection();
                    break;
                case GenerationSelectionOption.For_Manual_Entry_Items:
                    this.PopulateAllPhysicalInventoryCountsForManualEntry();
                    break;
                case GenerationSelectionOption.For_Specified_Filter:
                    this.PopulateAllPhysicalInventoryCountsForSpecifiedFilter();
                    break;
                case GenerationSelectionOption.For_Specified_Date:
                    this.PopulateAllPhysicalInventoryCountsForSpecifiedDate();
                    break;
            }
            // The inactive-item filter runs after whichever query ran, so every generation option
            // honours it.
            this.PopulateBasedOnInactiveItemFilter();
            // LoadItemRelatedData receives the list by ref, so it may replace the list object
            // before the duplicate removal below.
            this.LoadItemRelatedData(ref this.queryResultItemList);
            // Joins such as the supplier query return an item once per SupplierList row; grouping
            // by Id and keeping the first row leaves one per item, e.g. an item with three
            // supplier rows yields a single count row.
            this.queryResultItemList = this.queryResultItemList.GroupBy(x => x.Id).Select(x => x.First()).ToList();
            // Rows are ordered by ItemLookupCode, so a new sheet lists items by lookup code
            // regardless of the query's own ORDER BY.
            this.PhysicalInventoryCountCollection = new ObservableCollection<PhysicalInventoryCountModel>(
                           this.queryResultItemList
                           .OrderBy(x => x.ItemLookupCode)
                           .ToList()
                           .ConvertAll(x => new PhysicalInventoryCountModel(x)));
        }

        /// <summary>
        /// Populates all physical inventory counts for existing PI
        /// </summary>
        private void PopulateAllPhysicalInventoryCountsForEdit()
        {
            // Entries with ItemId 0 are skipped and rows whose model has no Item are dropped, so
            // every row links to an item.
            this.PhysicalInventoryCountCollection = new ObservableCollection<PhysicalInventoryCountModel>(
                    this.SelectedItem.PhysicalInventoryModel.PhysicalInventoryEntries.Where(x => x.ItemId != 0)
                    .ToList()
                    .ConvertAll(x => new PhysicalInventoryCountModel(x))
                    .Where(c => c.Item != null)
                    );
            // Until a count is committed, QuantityRefreshed is reset to the item's current
            // quantity each time the sheet opens; expected quantities are later rebuilt from it by
            // adding back movements after the count time. Committed counts keep their stored
            // snapshot.
            if (this.SelectedItem.Status != PhysicalInventoryStatus.Committed)
            {
                foreach (var p in this.PhysicalInventoryCountCollection)
                {
                    p.PhysicalInventoryEntry.QuantityRefreshed = p.Item != null ? p.Item.Quantity : p.PhysicalInventoryEntry.QuantityRefreshed;
                }
            }
            // Calculated and Committed counts are recalculated synchronously during construction,
            // so the calculated grid and totals are filled when the sheet opens; for a committed
            // count the movement figures stored on the entries are used unchanged.
            if (this.SelectedItem.Status == PhysicalInventoryStatus.Calculated || this.SelectedItem.Status == PhysicalInventoryStatus.Committed)
            {
                this.CalculateDataV2();
            }
        }

        /// <summary>
        /// Populates all physical inventory counts found with all items checked from groub selection
        /// </summary>
        private void PopulateAllPhysicalInventoryCountsBasedOnGroupSelection()
        {
            // filterString collects checked ids as a comma-prefixed list, e.g. ",3,5"; queryFilter
            // holds a template whose {0} receives that list after the switch.
            string filterString = "";
            string queryFilter = "";

            switch (this.groupSelectionViewModel.SelectedItem.Key)
            {
                case GroupSelectionOption.All_Items:
                    // All_Items has no {0} placeholder, so the Format call after the switch leaves
                    // it unchanged.
                    queryFilter = "SELECT * FROM Item WHERE ItemType <> 7";
                    break;
                case GroupSelectionOption.Selected_Departments_Item:
                    this.groupSelectionViewModel.DepartmentExtendedModelCollection.Where(x => x.IsChecked).Each(x => filterString += "," + x.DepartmentModel.Id);
                    queryFilter = "SELECT * FROM Item WHERE ItemType <> 7 and Item.DepartmentID IN ({0}) ORDER BY Item.ID";
                    break;
                case GroupSelectionOption.Selected_Category_Item:
                    this.groupSelectionViewModel.CategoryExtendedModelCollection.Where(x => x.IsChecked).Each(x => filterString += "," + x.CategoryModel.Id);
                    queryFilter = "SELECT * FROM Item WHERE ItemType <> 7 and Item.CategoryID IN ({0}) ORDER BY Item.ID";
                    break;
                case GroupSelectionOption.Selected_Supplier_Item:
                    this.groupSelectionViewModel.SupplierExtendedModelCollection.Where(x => x.IsChecked).Each(x => filterString += "," + x.SupplierModel.Id);
                    // When "0" is among the checked ids, e.g. ",0,3" splits into "", "0" and "3",
                    // an IS NULL branch is added so items with no SupplierList row also match.
                    var isNull = filterString.Split(',').Contains("0") ? "OR SupplierList.SupplierID IS NULL" : string.Empty;
                    // This Format call fills only {1}; {0} is passed in as the literal "{0}" so
                    // the template keeps its placeholder for the shared Format call after the
                    // switch.
                    queryFilter = string.Format(@"
                            SELECT Item.* 
                            FROM Item 
                                LEFT OUTER JOIN SupplierList 
                                ON Item.ID = SupplierList.ItemID
                                LEFT OUTER JOIN (SELECT TOP 1 Supplier.ID FROM Supplier) AS Supplier
                                ON Supplier.ID = SupplierList.SupplierID
                            WHERE Item.ItemType <> 7 
                            AND SupplierList.SupplierID IN ({0}) {1} ORDER BY Item.ID", "{0}", isNull);
                    break;
                case GroupSelectionOption.Selected_Primary_Supplier_Item:
                    this.groupSelectionViewModel.SupplierExtendedModelCollection.Where(x => x.IsChecked).Each(x => filterString += "," + x.SupplierModel.Id);
                    queryFilter = @"
                            SELECT Item.* 
                            FROM Item 
                                LEFT OUTER JOIN SupplierList 
                                ON Item.ID = SupplierList.ItemID 
                            WHERE Item.ItemType <> 7 
                            AND Item.SupplierID IN ({0}) ORDER BY Item.ID";
                    break;
            }
            // Drops the leading comma, so ",3,5" becomes "3,5" and the query reads IN (3,5); with
            // nothing checked the list becomes null, and IN (null) matches no rows under SQL null
            // comparison rules.
            filterString = filterString.IsNullOrEmpty() ? "null" : filterString.Trim().Remove(0, 1);
            queryFilter = string.Format(queryFilter, filterString);
            // No parameters are passed because the ids are already written into the query text.
            this.queryResultItemList = MainFactory.Instance.StoreEntityFramework.ItemService.QueryBy<ItemModel>(queryFilter, System.Data.CommandType.Text, null);
        }

        private void PopulateAllPhysicalInventoryCountsForManualEntry()
        {
            // For manual entry the query asks only for Item rows whose ID is 0, so the sheet is
            // not filled from a group, filter or date selection.
            this.queryResultItemList = MainFactory.Instance.StoreEntityFramework.ItemService.QueryBy<ItemModel>("SELECT * FROM Item WHERE ID = 0", System.Data.CommandType.Text, null);
        }

        private void PopulateAllPhysicalInventoryCountsForSpecifiedFilter()
        {
            // When the wizard has no filter view model, queryResultItemList is left unchanged.
            if (this.createPhysicalInventoryCountViewModel.FilterSpecificationViewModel.FilterViewModel != null)
            {
                StringBuilder whereClause = new StringBuilder();
                StringBuilder joinClause = new StringBuilder();
                ArrayList sqlParams = new ArrayList();
                IList<string> queryParams = new List<string>();
                int currentColumn = 0;

                // Every condition appends to the same WHERE and JOIN builders and parameter list;
                // they and currentColumn are passed by ref, so state carries over from one
                // condition to the next.
                foreach (FilterConditionModel filterModel in this.createPhysicalInventoryCountViewModel.FilterSpecificationViewModel.FilterViewModel.FilterCollection)
                {
                    filterModel.BuildFilterCommand(ref whereClause, ref joinClause, ref sqlParams, ref queryParams, ref currentColumn, "Item", false);
                }

                // queryParams is cleared and never sent; only sqlParams reaches the query.
                queryParams.Clear();
                // Join clauses go between FROM Item and WHERE, and the collected conditions follow
                // the ItemType test.
                string tablename = $"SELECT Item.* FROM Item {joinClause} WHERE Item.ItemType <> 7 {whereClause}";

                tablename.Trim();
                // The ArrayList is converted to a SqlParameter array so the values collected for
                // each condition are bound to the query.
                this.queryResultItemList = MainFactory.Instance.StoreEntityFramework.ItemService.QueryBy<ItemModel>(tablename, System.Data.CommandType.Text, sqlParams.ToArray(typeof(SqlParameter)) as SqlParameter[]);
            }
        }

        private void PopulateAllPhysicalInventoryCountsForSpecifiedDate()
        {
            // Picks items never counted or last counted before the date chosen in the wizard; the
            // date is bound as a parameter.
            this.queryResultItemList = MainFactory.Instance.StoreEntityFramework.ItemService.QueryBy<ItemModel>(
                                                "SELECT * FROM Item WHERE Item.ItemType <> 7 AND (LastCounted < @LastCounted OR LastCounted IS NULL)",
                                                new { LastCounted = this.createPhysicalInventoryCountViewModel.LastCountedSelectedDate });
        }

        private void PopulateBasedOnInactiveItemFilter()
        {
            // ExcludeInactive keeps only active items; ExcludeInactiveWhereQuantityEqualsZero also
            // keeps inactive items holding stock, e.g. an inactive item with quantity 5 stays
            // while one with 0 is removed. Any other option keeps every item.
            if (this.createPhysicalInventoryCountViewModel.SelectedInactiveItemFilter.Key == InactiveItemFilterOption.ExcludeInactive)
            {
                this.queryResultItemList = this.queryResultItemList.Where(x => x.Inactive == false).ToList();
            }
            else if (this.createPhysicalInventoryCountViewModel.SelectedInactiveItemFilter.Key == InactiveItemFilterOption.ExcludeInactiveWhereQuantityEqualsZero)
            {
                this.queryResultItemList = this.queryResultItemList.Where(x => (x.Inactive == true && x.Quantity != 0) || x.Inactive == false).ToList();
            }
        }

        private void HandlePhysicalInventoryCountPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // The cast assumes the handler is attached only to PhysicalInventoryCountModel rows,
            // as PopulateAllEntity does.
            PhysicalInventoryCountModel count = (PhysicalInventoryCountModel)sender;
            if (e.PropertyName.Equals("QuantityCounted"))
            {
                // Editing a counted quantity marks the row as counted now; pasting into the
                // QuantityCounted column triggers this for every wired row.
                count.CountTime = DateTime.Now;
            }
        }
        #endregion

        #region Button Method

        /// <summary>
        /// Calls the functions in OnOK button
        /// Saves and calculates Data in the database
        /// </summary>
        /// <param name="parameter"></param>
        private void OnOk(object parameter)
        {
            // OK first refuses duplicate lookup codes, then stops if ValidateUniqueRefNumber
            // reports a clash, which it signals by returning OK after its message.
            if (!this.ValidateDuplicateItem())
                return;
            if (this.ValidateUniqueRefNumber() == System.Windows.MessageBoxResult.OK)
                return;

            // Validate returns Yes without asking when a reference code is present, so a filled
            // code saves and closes at once; with a blank code the user is asked about
            // auto-generating one, and answering No saves nothing.
            if (this.Validate(UXResources.AutoGenerateRefNumberMessage, UXResources.StoreManagerDialogCaption, MessageBoxButton.YesNo) == System.Windows.MessageBoxResult.Yes)
            {
                this.ExecuteOkCommand();
                this.ExecuteCancelCommand();
            }
            // Shows the blank-reference message only if the code is still empty when this line
            // runs; with a code present Validate returns without a dialog.
            this.Validate(UXResources.BlankRefNumberValidationMessage, UXResources.StoreManagerDialogCaption, MessageBoxButton.OK);
        }
        /// <summary>
        /// Calls the functions associated in Calculate Process
        /// </summary>
        /// <param name="parameter"></param>
        private async void OnCalculate(object parameter)
        {
            // The calculation notice appears first, on every path, including those that later stop
            // at validation.
            MessageBox.Show(UXResources.CalculateMessage, UXResources.StoreManagerDialogCaption, MessageBoxButton.OK);
            // Rows never edited get the current time as their count time, so every row has a
            // CountTime before the open-time check and before movements after the count time are
            // looked up.
            this.PhysicalInventoryCountCollection.Each(x =>
            {
                x.CountTime = x.CountTime.HasValue ? x.CountTime : DateTime.Now;
            });
            
            // Copy matches no case, so for a copied count only the count-time stamping above takes
            // effect.
            switch (this.formAction)
            {
                // For a new count the calculation task is started without awaiting it, so this
                // method returns while it runs, and nothing is saved.
                case FormAction.New:
                    this.ExecuteCalculateCommand();
                    break;
                // For an existing count the same checks as OK run; the calculation is awaited so
                // saving starts only after it has finished.
                case FormAction.Edit:
                    if (!this.ValidateDuplicateItem())
                        return;
                    if (this.ValidateUniqueRefNumber() == System.Windows.MessageBoxResult.OK)
                        return;

                    if (this.Validate(UXResources.AutoGenerateRefNumberMessage, UXResources.StoreManagerDialogCaption, MessageBoxButton.YesNo) == System.Windows.MessageBoxResult.Yes)
                    {
                        await this.ExecuteCalculateCommand();
                        this.ExecuteOkCommand();
                    }
                    break;
            }
        }
        /// <summary>
        /// Function of OnOk
        /// </summary>
        private void ExecuteOkCommand()
        {
            // A blank code gets a generated reference number before saving; Code.ToString() is
            // called, so Code must not be null here.
            if (string.IsNullOrEmpty(this.SelectedItem.PhysicalInventoryModel.Code.ToString()))
            {
                this.SelectedItem.Code = this.GenerateRefNumber();
            }
            // An Update that reports 0 is treated as a record that does not exist yet, so it is
            // created and the new Id stored; the entries below reference that Id.
            if (MainFactory.Instance.StoreEntityFramework.PhysicalInventoryService.Update(this.SelectedItem.PhysicalInventoryModel) == 0)
            {
                this.SelectedItem.PhysicalInventoryModel.Id = MainFactory.Instance.StoreEntityFramework.PhysicalInventoryService.Create(this.SelectedItem.PhysicalInventoryModel);
            }
            // Except for Copy, all saved entries of this count are deleted and every row is
            // reinserted with Id 0, so the database holds exactly the rows now in the grid,
            // including removals made with the Delete command.
            if (this.formAction != FormAction.Copy)
            {
                MainFactory.Instance.StoreEntityFramework.PhysicalInventoryEntryService.Delete("PhysicalInventoryID = @PhysicalInventoryID", new { PhysicalInventoryID = this.SelectedItem.PhysicalInventoryModel.Id });
                this.PhysicalInventoryCountCollection.Each(x =>
                {
                    x.PhysicalInventoryEntry.PhysicalInventoryId = this.SelectedItem.PhysicalInventoryModel.Id;
                    x.PhysicalInventoryEntry.Id = 0;
                    // Copies the row's QuantityCounted into the entry when they differ; either way
                    // the entry ends up with the row's value.
                    x.PhysicalInventoryEntry.QuantityCounted = x.PhysicalInventoryEntry.QuantityCounted != x.QuantityCounted ? x.QuantityCounted : x.PhysicalInventoryEntry.QuantityCounted;
                    x.PhysicalInventoryEntry.StoreId = this.storeId;
                    x.PhysicalInventoryEntry.CountTime = x.CountTime;
                });
                MainFactory.Instance.StoreEntityFramework.PhysicalInventoryEntryService.Create(this.PhysicalInventoryCountCollection.Select(c => c.PhysicalInventoryEntry).ToArray());
            }

            // From here on the count is treated as existing, so a second OK updates instead of
            // creating, and CheckUniqueRefNumber applies its Edit rule.
            this.formAction = FormAction.Edit;
            // Refreshes the owning list so it shows the saved record.
            this.physicalInventoryViewModel.Referesh();
        }
        /// <summary>
        /// Closes the window
        /// </summary>
        /// <param name="parameter"></param>
        private void ExecuteCancelCommand(object parameter = null)
        {
            // Closing needs the owning list and its main view model; without them nothing happens.
            // After removing this tab the first remaining tab is selected, which requires at least
            // one tab to be left.
            if ((this.physicalInventoryViewModel != null) && (this.physicalInventoryViewModel.MainViewModel != null))
            {
                this.physicalInventoryViewModel.MainViewModel.SheetTabViewModel.TabItemCollection.Remove(this);
                this.physicalInventoryViewModel.MainViewModel.SheetTabViewModel.SelectedTabItem = this.physicalInventoryViewModel.MainViewModel.SheetTabViewModel.TabItemCollection[0];
                this.physicalInventoryViewModel.Referesh();
            }
        }
        /// <summary>
        /// Opens up the ItemQuickScanView
        /// </summary>
        /// <param name="parameter"></param>
        private void ExecuteAddCommand(object parameter)
        {
            // The quick-scan dialog receives this view model and is shown modally.
            var itemQuickScanView = new ItemQuickScanView(new ItemQuickScanViewModel(this));
            itemQuickScanView.ShowDialog();
        }
        /// <summary>
        /// Deletes the SelectedPhysicalInventoryCount in the collection
        /// </summary>
        /// <param name="patameter"></param>
        private void ExecuteDeleteCommand(object patameter)
        {
            // Only the selected row leaves the grid; the database changes when the next save
            // rewrites the entries.
            if (MessageBox.Show(UXResources.DeletePhysicalInventoryEntryMessage, UXResources.DeletePhysicalInventoryEntryDialogCaption, MessageBoxButton.YesNo) == System.Windows.MessageBoxResult.Yes)
            {
                this.PhysicalInventoryCountCollection.Remove(this.SelectedPhysicalInventoryCount);
            }
        }
        /// <summary>
        /// Opens a date dropdown function
        /// </summary>
        /// <param name="parameter"></param>
        private void ExecuteSetDatesCommand(object parameter)
        {
            // The date view model is created once and reused, so its state persists between
            // openings; a new view is built each time.
            if (this.countDateViewModel == null)
            {
                this.countDateViewModel = new CountDateViewModel(this);
            }
            var view = new CountDateView(this.countDateViewModel);
            view.ShowDialog();
        }
        /// <summary>
        /// Recalculates the Discrepancies and calculate percentages/averages
        /// </summary>
        private async Task ExecuteCalculateCommand()
        {
            // Refuses to calculate if any row was counted before the count's OpenTime; rows
            // without a CountTime never trigger this because a comparison with null is false. The
            // method then returns normally, so a caller that continues has to repeat the test, as
            // ExecuteCommitCommand does.
            if (this.PhysicalInventoryCountCollection.Any(x => x.CountTime < this.SelectedItem.PhysicalInventoryModel.OpenTime))
            {
                MessageBox.Show(UXResources.EarlierCountDateValidationMessage, UXResources.StoreManagerDialogCaption);
                return;
            }
            try
            {
                // The busy indicator is set before the background run and cleared in finally, even
                // if the calculation throws.
                this.physicalInventoryViewModel.MainViewModel.BusyMessage = UXResources.APP_MSG_CALCULATE_DATA;
                this.physicalInventoryViewModel.MainViewModel.IsBusy = true;
                // CalculateDataV2 runs on a thread-pool thread so the window stays responsive
                // during its batched database reads.
                await Task.Run(() =>
                {
                    this.CalculateDataV2();
                });
                // LastRefresh and the Calculated status are set only when the calculation
                // completed without an exception.
                this.SelectedItem.LastRefresh = DateTime.Now;
                this.SelectedItem.Status = PhysicalInventoryStatus.Calculated;
            }
            finally
            {
                this.physicalInventoryViewModel.MainViewModel.BusyMessage = string.Empty;
                this.physicalInventoryViewModel.MainViewModel.IsBusy = false;
            }
        }
        /// <summary>
        /// Removes the calculated data
        /// </summary>
        /// <param name="parameter"></param>
        private void ExecuteRecountCommand(object parameter)
        {
            // Recount returns the sheet to counting mode; for New it only changes the screen, for
            // Edit it validates like OK and then saves, and Copy matches no case.
            switch (this.formAction)
            {
                case FormAction.New:
                    this.RecountData();
                    break;
                case FormAction.Edit:
                    if (!this.ValidateDuplicateItem())
                        return;
                    if (this.ValidateUniqueRefNumber() == System.Windows.MessageBoxResult.OK)
                        return;

                    if (this.Validate(UXResources.AutoGenerateRefNumberMessage, UXResources.StoreManagerDialogCaption, MessageBoxButton.YesNo) == System.Windows.MessageBoxResult.Yes)
                    {
                        this.RecountData();
                        this.ExecuteOkCommand();
                    }
                    break;
            }
        }
        /// <summary>
        /// Commits and adjust all the inventories in the collection for Physical Inventory Count.
        /// </summary>
        /// <param name="parameter"></param>
        private async void ExecuteCommitCommand(object parameter)
        {
            // Commit runs in this order: duplicate check, a fresh calculation, the open-time
            // recheck, confirmation, reference checks, the write on a background thread, and
            // closing the tab. finally clears the busy indicator on every exit, early returns
            // included.
            try
            {
                if (!this.ValidateDuplicateItem())
                    return;

                // Recalculating first ensures the committed deltas come from current movements
                // rather than an earlier result.
                await this.ExecuteCalculateCommand();
                // ExecuteCalculateCommand only shows a message and returns when a row predates
                // OpenTime, so the same test is repeated here to stop the commit.
                if (this.PhysicalInventoryCountCollection.Any(x => x.CountTime < this.SelectedItem.PhysicalInventoryModel.OpenTime))
                    return;
                if (MessageBox.Show(UXResources.CommitMessage, UXResources.StoreManagerDialogCaption, MessageBoxButton.YesNo) == System.Windows.MessageBoxResult.Yes)
                {
                    if (this.ValidateUniqueRefNumber() == System.Windows.MessageBoxResult.OK)
                        return;
                    if (this.Validate(UXResources.AutoGenerateRefNumberMessage, UXResources.StoreManagerDialogCaption, MessageBoxButton.YesNo) == System.Windows.MessageBoxResult.Yes)
                    {
                        this.physicalInventoryViewModel.MainViewModel.BusyMessage = UXResources.APP_MSG_COMMIT_DATA;
                        this.physicalInventoryViewModel.MainViewModel.IsBusy = true;
                        // ExecuteCommitProcessV2 saves the header and entries, adjusts items and
                        // writes transfer logs off the UI thread; the tab closes only if it
                        // finishes without throwing.
                        await Task.Run(() =>
                        {
                            this.ExecuteCommitProcessV2();
                        });
                        this.ExecuteCancelCommand();
                    }
                    else
                    {
                        // Reached when the code is blank and the user declined auto-generation;
                        // this shows the blank-reference message.
                        this.Validate(UXResources.BlankRefNumberValidationMessage, UXResources.StoreManagerDialogCaption, MessageBoxButton.OK);
                    }
                }
            }
            finally
            {
                this.physicalInventoryViewModel.MainViewModel.BusyMessage = string.Empty;
                this.physicalInventoryViewModel.MainViewModel.IsBusy = false;
            }
        }
        /// <summary>
        /// Completion handler for a BackgroundWorker running BackgroundWorker_DoWork: it clears the
        /// busy state and processes pending dispatcher work, then rethrows any worker error on this
        /// thread, leaving the tab open, or otherwise closes the tab.
        /// </summary>
        private void BackgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            this.physicalInventoryViewModel.MainViewModel.BusyMessage = string.Empty;
            this.physicalInventoryViewModel.MainViewModel.IsBusy = false;
            Dispatcher.CurrentDispatcher.DoEvents();

            if (e.Error != null)
            {
                throw e.Error;
            }
            this.ExecuteCancelCommand();
        }
        /// <summary>
        /// Runs the commit on the worker thread; any exception reaches the completed handler
        /// through e.Error.
        /// </summary>
        private void BackgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            this.ExecuteCommitProcessV2();
        }
        /// <summary>
        /// Shows only the items with discrepancies
        /// </summary>
        /// <param name="parameter"></param>
        private void ExecuteShowDiscrepancyCommand(object parameter = null)
        {
            // Each call flips the flag and shows a fresh copy of the chosen list; the lists change
            // only when a calculation refills them, and the CalculateCollection setter keeps
            // EntryCount in step.
            this.isDiscrepancyItemsShown = !this.isDiscrepancyItemsShown;
            if (this.isDiscrepancyItemsShown)
                this.CalculateCollection = new ObservableCollection<CalculateModel>(this.discrepancyList);
            else
                this.CalculateCollection = new ObservableCollection<CalculateModel>(this.calculateList);
        }
        /// <summary>
        /// Shows the highlights of the items green/red for positive/negative discrepancy
        /// </summary>
        /// <param name="parameter"></param>
        private void ExecuteShowHighlightsCommand(object parameter = null)
        {
            // Turning highlights off paints both discrepancy signs black; turning them on restores
            // green for positive and red for negative.
            this.isHighlightShown = !this.isHighlightShown;
            if (this.isHighlightShown)
            {
                this.PositiveDiscrepancyForegroundColor = Brushes.Green;
                this.NegativeDiscrepancyForegroundColor = Brushes.Red;
            }
            else
            {
                this.PositiveDiscrepancyForegroundColor = Brushes.Black;
                this.NegativeDiscrepancyForegroundColor = Brushes.Black;
            }
        }
        /// <summary>
        /// Pastes the copied text to all the rows in column
        /// </summary>
        /// <param name="parameter"></param>
        private void ExecutePasteToAllRowsCommand(object parameter)
        {
            try
            {
                // The parameter must be a string naming the column; a non-string throws
                // InvalidCastException, which is logged like any other failure below.
                string columnToEdit = (string)parameter;
                string copiedData = Clipboard.GetText();

                // QuantityCounted takes a number parsed with the current culture; any other column
                // name is treated as the count-time column and takes a date. Clipboard text that
                // fails to parse changes nothing.
                if (columnToEdit == "QuantityCounted")
                {
                    if (double.TryParse(copiedData, out double parsedQuantityCounted))
                    {
                        // Setting each row's QuantityCounted raises its change notification, so
                        // wired rows also get CountTime set to now.
                        this.PhysicalInventoryCountCollection.Each(x =>
                        {
                            x.QuantityCounted = parsedQuantityCounted;
                        });
                    }
                }
                else
                {

                    if (DateTime.TryParse(copiedData, out DateTime parsedCountTime))
                    {
                        this.PhysicalInventoryCountCollection.Each(x =>
                        {
                            x.CountTime = parsedCountTime;
                        });
                    }
                }

            }
            catch (Exception ex)
            {
                // Clipboard access and the cast can throw; failures are logged, and rows updated
                // before the failure keep their new values.
                Logger.WriteException(ex);
            }
        }
        #endregion

        #region CanExecuteCommand
        private bool CanExecuteDelete(object parameter)
        {
            // Delete needs a selected row and is blocked in calculated mode; Recount returns to
            // counting mode.
            this.canExecuteDelete = !MainFactory.Instance.ViewOnly && this.SelectedPhysicalInventoryCount != null && !this.IsCalculated;
            return this.canExecuteDelete;
        }
        private bool CanExecuteCalculate(object parameter)
        {
            // An empty sheet cannot be calculated, and neither can a closed count.
            this.canExecuteCalculate = !MainFactory.Instance.ViewOnly && !this.SelectedItem.PhysicalInventoryModel.CloseTime.HasValue && this.PhysicalInventoryCountCollection.Count != 0;
            return this.canExecuteCalculate;
        }
        private bool CanExecuteCommand(object parameter)
        {
            this.canExecuteCommand = !MainFactory.Instance.ViewOnly && !this.SelectedItem.PhysicalInventoryModel.CloseTime.HasValue;
            return this.canExecuteCommand;
        }
        private bool CanExecutePasteToAllRowsCommand(object parameter)
        {
            // Paste is offered only while the clipboard holds text; it does not look at the
            // count's CloseTime.
            this.canExecutePasteToAllRow = !MainFactory.Instance.ViewOnly && Clipboard.ContainsText();
            return this.canExecutePasteToAllRow;
        }
        #endregion

        #region Funcions

        /// <summary>
        /// Executes the SQL commands used in commit process 
        /// </summary>
        private void ExecuteCommitProcess()
        {
            // Saving first gives every entry its current PhysicalInventoryId, StoreId and count
            // time, which the transfer logs below copy.
            this.ExecuteOkCommand();
            var appSession = (ApplicationSession)ServiceProvider.GetService(typeof(ApplicationSession));
            var invLogSavedList = new List<MELDADEX.APP.Core.Shared.Contracts.IInventoryTransferLog>();
            var updatedItemQuantityList = new List<CalculateModel>();

            // A null Code is sent as an empty string so the parameter always carries a value.
            MainFactory.Instance.StoreEntityFramework.ItemService.ExecuteNonQuery(UpdateItemLastCountedCommand, CommandType.Text, new[] { new SqlParameter("@Code", (object)this.SelectedItem.PhysicalInventoryModel.Code ?? string.Empty) });
            this.CalculateCollection.Each(x =>
            {
                // Only rows with a count time or a nonzero delta change the item: each such row
                // reads the item by lookup code, adds the delta to Quantity, updates it, and
                // inserts a transfer log when a matching count row exists.
                if (x.CountTime.HasValue || x.Delta != 0)
                {
                    // FirstOrDefault returns null when no item has this lookup code, and the next
                    // line then throws.
                    var item = MainFactory.Instance.StoreEntityFramework.ItemService.FindBy<ItemModel>("ItemLookupCode = @ItemLookupCode", new { ItemLookupCode = x.ItemLookupCode }).FirstOrDefault();
                    item.LastCounted = x.CountTime.HasValue ? x.CountTime : item.LastCounted;
                    item.Quantity += x.Delta;
                    MainFactory.Instance.StoreEntityFramework.ItemService.Update(item);
                    /*START- For items_quantity_savedafter event*/
                    updatedItemQuantityList.Add(new CalculateModel { ItemId = x.ItemId, Quantity = item.Quantity });
                    // The entry matched by ItemId supplies the reason code, cost and
                    // QuantityRefreshed for the log.
                    var countTimeAfterCalculate = this.PhysicalInventoryCountCollection.FirstOrDefault(c => c.PhysicalInventoryEntry.ItemId == x.ItemId);
                    if (countTimeAfterCalculate != null)
                    {
                        var phyInvEntry = countTimeAfterCalculate.PhysicalInventoryEntry;
                        var log = this.InsertInventoryTransferLog(x, phyInvEntry);
                        /* Notify other application */
                        invLogSavedList.Add(GetInventoryTransferLogEntry(log));
                    }
                    /*END - For items_quantity_savedafter event*/
                }
            });

            // One quantity-saved event is raised per updated item, flagged for Quantity and
            // SnapShotQuantity.
            foreach (var updItem in updatedItemQuantityList)
            {
                var byDictionary = new Dictionary<string, bool>();
                byDictionary.Add("Quantity", true);
                byDictionary.Add("SnapShotQuantity", true);
                appSession.RaiseEvent_OnItemQuantitySavedAfter(updItem, byDictionary, storeId);
            }

            appSession.RaiseEvent_onInventoryTransferLogEntriesSaved(invLogSavedList.ToArray());
            // The count is closed and marked committed after all item updates; its CloseTime then
            // disables the editing commands.
            this.SelectedItem.PhysicalInventoryModel.CloseTime = DateTime.Now;
            this.SelectedItem.PhysicalInventoryModel.Status = PhysicalInventoryStatus.Committed;
            MainFactory.Instance.StoreEntityFramework.PhysicalInventoryService.Update(this.SelectedItem.PhysicalInventoryModel);
        }

        /// <summary>
        /// Executes the SQL commands used in commit process
        /// </summary>
        private void ExecuteCommitProcessV2()
        {
            // Follows the same commit flow as ExecuteCommitProcess but reads items in batches and
            // writes them in one bulk save. Saving first puts each entry's PhysicalInventoryId,
            // StoreId and count time in place for the logs built below.
            ExecuteOkCommand();
            var appSession = (ApplicationSession)ServiceProvider.GetService(typeof(ApplicationSession));
            var invLogSavedList = new List<MELDADEX.APP.Core.Shared.Contracts.IInventoryTransferLog>();
            var updatedItemQuantityList = new List<CalculateModel>();

            // Lookup codes of the rows being committed, read in pages of 1000; e.g. 2,300 codes
            // take three queries covering 1000, 1000 and 300.
            var list = CalculateCollection.Select(x => x.ItemLookupCode).ToList();
            int limit = 1000;

            int count = list.Count;
            int start = 0;
            List<ItemModel> dbItems = new List<ItemModel>();
            var dtNow = DateTime.Now;
            while (start < count)
            {
                List<string> ilcs = list.Skip(start).Take(limit).ToList();
                // Each code is wrapped in quotes with embedded quotes doubled, e.g. O'Neil becomes
                // 'O''Neil', and the codes are joined into the IN list.
                string ilcString = ilcs.Count > 0 ? string.Join(",", ilcs.Select(ilc => "'" + ilc.Replace("'", "''") + "'")) : "''";
                IList<ItemModel> subItemModel = MainFactory.Instance.StoreEntityFramework.ItemService.FindBy<ItemModel>("ItemLookupCode in (" + ilcString + ")",
                    new
                    {
                    });
                if (subItemModel != null && subItemModel.Count > 0)
                {
                    foreach (var x in subItemModel)
                    {
                        // Every fetched item is first stamped with the commit time as LastCounted;
                        // rows that carry their own count time overwrite it below.
                        x.LastCounted = dtNow;
                    }
                    dbItems.AddRange(subItemModel);
                }

                start += limit;
            }

            dbItems = dbItems != null ? dbItems : new List<ItemModel>();
            var updateItems = new List<ItemModel>();
            var inventoryTransferLogs = new List<InventoryTransferLogModel>();

            //existed CountItems
            this.CalculateCollection.Each(x =>
            {
                // Rows with a count time or a nonzero delta are applied, e.g. an item with
                // quantity 25 and delta -2 becomes 23. The item must be among those fetched above,
                // or FirstOrDefault returns null and the next line throws.
                if (x.CountTime.HasValue || x.Delta != 0)
                {
                    var item = dbItems.FirstOrDefault(x2 => x2.ItemLookupCode == x.ItemLookupCode);
                    item.LastCounted = x.CountTime.HasValue ? x.CountTime : item.LastCounted;
                    item.Quantity += x.Delta;
                    // Only items added to updateItems are written; fetched items whose row is
                    // skipped keep their LastCounted stamp in memory only.
                    updateItems.Add(item);

                    /*START- For items_quantity_savedafter event*/
                    updatedItemQuantityList.Add(new CalculateModel { ItemId = x.ItemId, Quantity = item.Quantity });

                    // A log is built only when a count row with the same ItemId exists; it is not
                    // saved here but handed to SaveCalculatedData together with the item updates.
                    var countTimeAfterCalculate = this.PhysicalInventoryCountCollection.FirstOrDefault(c => c.PhysicalInventoryEntry.ItemId == x.ItemId);

                    if (countTimeAfterCalculate != null)
                    {
                        var phyInvEntry = countTimeAfterCalculate.PhysicalInventoryEntry;
                        var log = this.GenerateInventoryTransferLogForInsert(x, phyInvEntry);
                        inventoryTransferLogs.Add(log);
                    }
                    /*END - For items_quantity_savedafter event*/
                }
            });

            //save
            SelectedItem.PhysicalInventoryModel.CloseTime = DateTime.Now;
            // The header is closed and saved before the bulk save of items and logs.
            SelectedItem.PhysicalInventoryModel.Status = PhysicalInventoryStatus.Committed;
            MainFactory.Instance.StoreEntityFramework.PhysicalInventoryService.Update(this.SelectedItem.PhysicalInventoryModel);
            // Only LastCounted and Quantity are written for each item, matched by its Id.
            var updatedFields = new List<string>() { "LastCounted", "Quantity" };

            MainFactory.Instance.StoreEntityFramework.PhysicalInventoryService.SaveCalculatedData(SelectedItem.PhysicalInventoryModel, updateItems, "Id", updatedFields, inventoryTransferLogs, out IList<InsertedResult> insertedResults);
            // A null result is treated as no inserted rows; the loop below needs a result for
            // every log's ItemId, because SyncGuid is read from it without a null check.
            if (insertedResults == null)
            {
                insertedResults = new List<InsertedResult>();
            }
            // Each log is paired with the inserted result for the same ItemId to pick up its
            // SyncGuid for the shared event.
            for (int i = 0; i < inventoryTransferLogs.Count; i++)
            {
                var inventoryTransferLog = inventoryTransferLogs[i];
                var insertedResult = insertedResults.FirstOrDefault(item => item.ItemID == inventoryTransferLog.ItemId);
                invLogSavedList.Add(GetInventoryTransferLogEntryV2(inventoryTransferLogs[i], insertedResult.SyncGuid));
            }

            // Unlike ExecuteCommitProcess, one list event covers all updated quantities, followed
            // by one event carrying all transfer log entries.
            var byDictionary = new Dictionary<string, bool>();
            byDictionary.Add("Quantity", true);
            byDictionary.Add("SnapShotQuantity", true);
            appSession.RaiseEvent_OnItemQuantityListSaveAfter(updatedItemQuantityList, byDictionary, storeId);
            appSession.RaiseEvent_onInventoryTransferLogEntriesSaved(invLogSavedList.ToArray());
        }

        /// <summary>
        /// Creates a new Inventory Transfer Log from the details of the commit
        /// </summary>
        /// <param name="calculateModel"></param>
        /// <param name="physicalInventoryEntry"></param>
        /// <returns></returns>
        private InventoryTransferLogModel InsertInventoryTransferLog(CalculateModel calculateModel, PhysicalInventoryEntryModel physicalInventoryEntry)
        {
            // ComputedQuantity is the delta added to the entry's QuantityRefreshed, e.g. refreshed
            // 25 and delta -2 give 23; ReasonCodeId, ReferenceEntryId and Cost fall back to 0 when
            // null.
            var invLog = new InventoryTransferLogModel
            {
                CashierId = MainFactory.Instance.CashierID,
                ItemId = calculateModel.ItemId,
                StoreId = physicalInventoryEntry.StoreId,
                ReasonCodeId = physicalInventoryEntry?.ReasonCodeId ?? 0,
                ReferenceId = physicalInventoryEntry.PhysicalInventoryId,
                ReferenceEntryId = physicalInventoryEntry?.Id ?? 0,
                Quantity = calculateModel.Delta,
                ComputedQuantity = calculateModel.Delta + physicalInventoryEntry.QuantityRefreshed,
                DateTransferred = DateTime.Now,
                Type = TransferType.PhysicalInventory,
                Cost = physicalInventoryEntry?.Cost ?? decimal.Zero
            };

            // The log is inserted at once and receives its database Id, which
            // GetInventoryTransferLogEntry copies into the shared event.
            invLog.Id = MainFactory.Instance.StoreEntityFramework.InventoryTransferLogService.Create(invLog);
            return invLog;
        }

        /// <summary>
        /// Gnereate Inventory Transfer Log model from the details of the commit
        /// </summary>
        /// <param name="calculateModel"></param>
        /// <param name="physicalInventoryEntry"></param>
        /// <returns></returns>
        private InventoryTransferLogModel GenerateInventoryTransferLogForInsert(CalculateModel calculateModel, PhysicalInventoryEntryModel physicalInventoryEntry)
        {
            // Builds the same log as InsertInventoryTransferLog without saving it; no Id is
            // assigned here.
            var invLog = new InventoryTransferLogModel
            {
                CashierId = MainFactory.Instance.CashierID,
                ItemId = calculateModel.ItemId,
                StoreId = physicalInventoryEntry.StoreId,
                ReasonCodeId = physicalInventoryEntry?.ReasonCodeId ?? 0,
                ReferenceId = physicalInventoryEntry.PhysicalInventoryId,
                ReferenceEntryId = physicalInventoryEntry?.Id ?? 0,
                Quantity = calculateModel.Delta,
                ComputedQuantity = calculateModel.Delta + physicalInventoryEntry.QuantityRefreshed,
                DateTransferred = DateTime.Now,
                Type = TransferType.PhysicalInventory,
                Cost = physicalInventoryEntry?.Cost ?? decimal.Zero
            };

            return invLog;
        }

        /// <summary>
        /// Gets the inventory transferlog model entry (for other application)
        /// </summary>
        /// <param name="inventoryTransferLogModel"></param>
        /// <returns></returns>
        private MELDADEX.APP.Core.Shared.Models.InventoryTransferLog GetInventoryTransferLogEntry(InventoryTransferLogModel inventoryTransferLogModel)
        {
            // Maps a saved log into the shared contract model for the session event; StoreID comes
            // from this view model, DateTransferred is the time of mapping rather than the log's
            // own date, and DetailID is always 0.
            return new MELDADEX.APP.Core.Shared.Models.InventoryTransferLog
            {
                ID = inventoryTransferLogModel.Id,
                CashierID = inventoryTransferLogModel.CashierId,
                ItemID = inventoryTransferLogModel.ItemId,
                DetailID = 0,
                StoreID = this.storeId,
                ReasonCodeID = inventoryTransferLogModel.ReasonCodeId,
                ReferenceID = inventoryTransferLogModel.ReferenceId,
                ReferenceEntryID = inventoryTransferLogModel.ReferenceEntryId,
                ComputedQuantity = inventoryTransferLogModel.ComputedQuantity,
                Quantity = inventoryTransferLogModel.Quantity,
                DateTransferred = DateTime.Now,
                Type = Convert.ToInt16(MELDADEX.APP.Core.Shared.Contracts.InventoryTransferType.PhysicalInventory),
                Cost = inventoryTransferLogModel.Cost
            };
        }

        /// <summary>
        /// Gets the inventory transferlog model entry (for other application) V2
        /// </summary>
        /// <param name="inventoryTransferLogModel"></param>
        /// <returns></returns>
        private MELDADEX.APP.Core.Shared.Models.InventoryTransferLog GetInventoryTransferLogEntryV2(InventoryTransferLogModel inventoryTransferLogModel, Guid syncGuidInserted)
        {
            // Same mapping as GetInventoryTransferLogEntry plus the SyncGuid returned for the
            // inserted row.
            return new MELDADEX.APP.Core.Shared.Models.InventoryTransferLog
            {
                ID = inventoryTransferLogModel.Id,
                CashierID = inventoryTransferLogModel.CashierId,
                ItemID = inventoryTransferLogModel.ItemId,
                DetailID = 0,
                StoreID = this.storeId,
                ReasonCodeID = inventoryTransferLogModel.ReasonCodeId,
                ReferenceID = inventoryTransferLogModel.ReferenceId,
                ReferenceEntryID = inventoryTransferLogModel.ReferenceEntryId,
                ComputedQuantity = inventoryTransferLogModel.ComputedQuantity,
                Quantity = inventoryTransferLogModel.Quantity,
                DateTransferred = DateTime.Now,
                Type = Convert.ToInt16(MELDADEX.APP.Core.Shared.Contracts.InventoryTransferType.PhysicalInventory),
                Cost = inventoryTransferLogModel.Cost,
                SyncGuid = syncGuidInserted
            };
        }

        /// <summary>
        /// Gets the quantity retreived from user local setting culture info and checks if number or currency and get the equivalent number of digits. Defaults to 2
        /// </summary>
        /// <param name="isNumber"></param>
        /// <returns></returns>
        private int NumberOfDigitsAfterDecimal(bool isNumber)
        {
            // Default returned when the culture lookup fails.
            int numberOfDigitsAfterDecimal = 2;
            try
            {
                // Clearing cached culture data makes the lookup below read the current regional
                // settings rather than values cached earlier.
                Thread.CurrentThread.CurrentCulture.ClearCachedData();

                // A new, never-started thread reports the process default culture rather than any
                // culture set on the current thread; e.g. a culture with NumberDecimalDigits 3
                // gives 3.
                System.Globalization.CultureInfo ci = new Thread(() => { }).CurrentCulture;

                if (ci != null)
                {
                    if (isNumber)
                    {
                        numberOfDigitsAfterDecimal = ci.NumberFormat.NumberDecimalDigits;
                    }
                    else
                    {
                        numberOfDigitsAfterDecimal = ci.NumberFormat.CurrencyDecimalDigits;
                    }
                }
            }
            catch (Exception exc)
            {
                // Any failure is written to the console and the default of 2 is kept.
                Console.WriteLine(exc.Message);
                numberOfDigitsAfterDecimal = 2;
            }

            return numberOfDigitsAfterDecimal;
        }

        /// <summary>
        /// Calculates the values of the Delta, Expected, and displays Over/Under and their percentages
        /// </summary>
        private void CalculateData()
        {
            // Accumulators for the totals; they sum discrepant rows only.
            double expected = 0;
            double overF = 0;
            double underF = 0;
            double expectedTotalValue = 0;
            double overTotalValue = 0;
            double underTotalValue = 0;
            double expectedQuantity = 0;
            // Rows are grouped by lookup code so an item entered more than once is evaluated from
            // one chosen entry.
            var duplicatedPhysInvNameGrp = this.PhysicalInventoryCountCollection
                                                .Where(x => x.Item != null)
                                                .GroupBy(x => x.Item.ItemLookupCode);

            this.discrepancyList.Clear();
            this.calculateList.Clear();
            foreach (var element in duplicatedPhysInvNameGrp)
            {
                // The chosen entry is the first that has no count time or carries the group's
                // latest count time, e.g. entries counted at 9:00 and 10:00 give the 10:00 entry;
                // Max ignores null count times.
                var itemModel = element.FirstOrDefault(ic => !ic.CountTime.HasValue || ic.CountTime >= element.Max(x => x.CountTime));
                foreach (var currentCount in element)
                {
                    // Every row of the group takes its values from the chosen entry, so each entry
                    // in a group adds a row built from the same figures.
                    double quantityCounted = itemModel != null ? itemModel.QuantityCounted : currentCount.QuantityCounted;

                    int itemId = itemModel.Item.Id;
                    string itemLookupCode = itemModel.Item.ItemLookupCode;
                    string description = itemModel.Item.Description;
                    double counted = itemModel.QuantityCounted;
                    /*Opon loading and status not committed, all entries items will be recalculated*/
                    if (this.SelectedItem.PhysicalInventoryModel.Status != PhysicalInventoryStatus.Committed)
                    {
                        // For uncommitted counts, movements after the count time are re-read with
                        // two queries for each row, overwriting the entry's movement fields;
                        // committed counts keep their stored figures.
                        this.CalculateMovementsAfterCountTime(itemModel);
                    }
                    /*END*/

                    expectedQuantity = itemModel.PhysicalInventoryEntry.QuantityRefreshed
                                       + itemModel.PhysicalInventoryEntry.QuantitySold
                                       + itemModel.PhysicalInventoryEntry.QuantityToOffline
                                       + itemModel.PhysicalInventoryEntry.QuantityXferOut
                                       - itemModel.PhysicalInventoryEntry.QuantityReturned
                                       - itemModel.PhysicalInventoryEntry.QuantityFromOffline
                                       - itemModel.PhysicalInventoryEntry.QuantityXferIn
                                       - itemModel.PhysicalInventoryEntry.QuantityAdjusted;

                    // Expected quantity uses the same formula as CalculateDataV2; item cost
                    // converted to double weights the over, under and expected value totals.
                    double itemCost = Convert.ToDouble(itemModel.Item.Cost);

                    var countTime = itemModel.CountTime;

                    //Calculate
                    var temp = quantityCounted - expectedQuantity;
                    double percent;
                    // With an expected quantity of zero the percentage is fixed at 100, e.g.
                    // counted 3 against expected 0 shows 100%.
                    if (expectedQuantity == 0)
                    {
                        percent = 100;
                    }
                    else
                    {
                        percent = Math.Round((temp * 100) / expectedQuantity, 3);
                    }
                    // The percentage is formatted with the culture's number digits, e.g. -10 with
                    // 2 digits becomes "-10.00%".
                    var perc = string.Format("{0:0." + new string('0', this.NumberOfDigitsAfterDecimal(true)) + "}", percent) + "%";

                    //Add to discrepancy list
                    if (quantityCounted != expectedQuantity)
                    {
                        // Discrepant rows add the absolute expected quantity to the expected total
                        // and their delta to over or under, each also weighted by cost for the
                        // value totals.
                        double expectedQty = Math.Abs(expectedQuantity);
                        expected = expected + expectedQty;
                        if (temp > 0)
                        {
                            overF += temp;
                            overTotalValue += itemCost * temp;
                        }
                        else
                        {
                            underF += temp;
                            underTotalValue += itemCost * temp;
                        }
                        expectedTotalValue += itemCost * expectedQty;
                        this.discrepancyList.Add(new CalculateModel() { ItemId = itemId, ItemLookupCode = itemLookupCode, Description = description, Counted = quantityCounted, Expected = expectedQuantity, Delta = temp, DeltaPercentage = perc, CountTime = countTime });
                    }
                    //Add to calculate list
                    this.calculateList.Add(new CalculateModel() { ItemId = itemId, ItemLookupCode = itemLookupCode, Description = description, Counted = quantityCounted, Expected = expectedQuantity, Delta = temp, DeltaPercentage = perc, CountTime = countTime });
                }
            }

            // Ratios, not multiplied by 100, rounded to five decimals; a zero expected total
            // produces NaN or Infinity, which is shown as 0.
            this.ExpectedQuantity = expected;
            this.OverQuantity = overF;
            overQuantityPercentage = Convert.ToDouble(this.OverQuantity / this.ExpectedQuantity);

            if (double.IsNaN(overQuantityPercentage) || double.IsInfinity(overQuantityPercentage))
                this.OverQuantityPercentage = 0;
            else
                this.OverQuantityPercentage = Math.Round(overQuantityPercentage, 5);

            this.UnderQuantity = Math.Abs(underF);
            double underQuantityPercentage = Convert.ToDouble(this.UnderQuantity / this.ExpectedQuantity);

            if (double.IsNaN(underQuantityPercentage) || double.IsInfinity(underQuantityPercentage))
                this.UnderQuantityPercentage = 0;
            else
                this.UnderQuantityPercentage = Math.Round(underQuantityPercentage, 5);


            // Value ratios are forced to 0 for NaN, Infinity or an exact zero.
            this.ExpectedValue = Math.Round(expectedTotalValue, 2);
            this.OverValue = overTotalValue;
            double overTotalValuePercentage = this.OverValue / this.ExpectedValue;

            if (double.IsNaN(overTotalValuePercentage) || double.IsInfinity(overTotalValuePercentage) || overTotalValuePercentage == 0)
                this.OverValuePercentage = 0;
            else
                this.OverValuePercentage = Math.Round(overTotalValuePercentage, 5);

            this.UnderValue = Math.Round(Math.Abs(underTotalValue), 2);
            double underTotalValuePercentage = this.UnderValue / this.ExpectedValue;

            if (double.IsNaN(underTotalValuePercentage) || double.IsInfinity(underTotalValuePercentage) || underTotalValuePercentage == 0)
                this.UnderValuePercentage = 0;
            else
                this.UnderValuePercentage = Math.Round(underTotalValuePercentage, 5);

            // The grid shows discrepancies first, matching isDiscrepancyItemsShown's initial true;
            // setting IsCalculated then switches EntryCount and the message.
            this.CalculateCollection = new ObservableCollection<CalculateModel>(this.discrepancyList);
            this.IsCalculated = true;
        }
        ///<summary>
        ///Same with the calculate data only with less db accesses
        ///</summary>
        private void CalculateDataV2()
        {
            // Computes the same totals as CalculateData, but the movements after count time are
            // fetched in batches for all items at once instead of with two queries per row.
            double expected = 0;
            double overF = 0;
            double underF = 0;
            double expectedTotalValue = 0;
            double overTotalValue = 0;
            double underTotalValue = 0;
            double expectedQuantity = 0;
            // Distinct item ids of rows that have an item, read in pages of 1000; e.g. 2,500 ids
            // need three rounds of two queries each.
            var duplicatedPhysInvItemIDs = this.PhysicalInventoryCountCollection
                     .Where(x => x.Item != null)
                     .Select(x => x.Item.Id).Distinct()
                     .ToList();
            int limit = 1000;
            int count = duplicatedPhysInvItemIDs.Count;
            int start = 0;
            // One lower bound serves every batch: the earliest count time, or now when no row has
            // one, since Min over nullable values ignores nulls. Each row's own count time is
            // applied in memory by CalculateMovementsAfterCountTimeV2.
            DateTime? minCountTime = this.PhysicalInventoryCountCollection.Select(x => x.CountTime).Min();
            minCountTime = !minCountTime.HasValue ? DateTime.Now : minCountTime;
            var allTransEntriesAfterCountTime = new List<TransactionEntryModel>();
            var allInvTransferLogsAfterCountTime = new List<InventoryTransferLogModel>();
            while (start < count)
            {
                List<int> ids = duplicatedPhysInvItemIDs.Skip(start).Take(limit).ToList();
                string strIds = string.Join(",", ids);
                // The ids are integers joined into the IN clause; the time bound is passed as a
                // parameter.
                IList<TransactionEntryModel> subTransEntriesAfterCountTime = MainFactory.Instance.StoreEntityFramework.TransactionEntryService.FindBy<TransactionEntryModel>("ItemID in (" + strIds + ") AND TransactionTime >= @CountTime",
                    new
                    {
                        CountTime = minCountTime
                    });
                if (subTransEntriesAfterCountTime != null && subTransEntriesAfterCountTime.Count > 0)
                {
                    allTransEntriesAfterCountTime.AddRange(subTransEntriesAfterCountTime);
                }
                IList<InventoryTransferLogModel> subInvTransferLogAfterCountTime = MainFactory.Instance.StoreEntityFramework.InventoryTransferLogService.FindBy<InventoryTransferLogModel>("ItemID in (" + strIds + ") AND DateTransferred >= @CountTime",
                    new
                    {
                        CountTime = minCountTime
                    });
                if (subInvTransferLogAfterCountTime != null && subInvTransferLogAfterCountTime.Count > 0)
                {
                    allInvTransferLogsAfterCountTime.AddRange(subInvTransferLogAfterCountTime);
                }
                start += limit;
            }
            allTransEntriesAfterCountTime = allTransEntriesAfterCountTime != null ? allTransEntriesAfterCountTime : new List<TransactionEntryModel>();
            allInvTransferLogsAfterCountTime = allInvTransferLogsAfterCountTime != null ? allInvTransferLogsAfterCountTime : new List<InventoryTransferLogModel>();
            var duplicatedPhysInvNameGrp = this.PhysicalInventoryCountCollection
                                                .Where(x => x.Item != null)
                                                .GroupBy(x => x.Item.ItemLookupCode);
            discrepancyList.Clear();
            calculateList.Clear();
            foreach (var element in duplicatedPhysInvNameGrp)
            {
                // Picks the first entry without a count time or with the group's latest count
                // time; every row of the group is then built from it.
                var itemModel = element.FirstOrDefault(ic => !ic.CountTime.HasValue || ic.CountTime >= element.Max(x => x.CountTime));

                foreach (var currentCount in element)
                {
                    // quantityCounted and the item details all come from the chosen entry, not
                    // from currentCount.
                    double quantityCounted = itemModel != null ? itemModel.QuantityCounted : currentCount.QuantityCounted;

                    int itemId = itemModel.Item.Id;
                    string itemLookupCode = itemModel.Item.ItemLookupCode;
                    string description = itemModel.Item.Description;
                    double counted = itemModel.QuantityCounted;

                    /*Upon loading and status not committed, all entries items will be recalculated*/
                    if (this.SelectedItem.PhysicalInventoryModel.Status != PhysicalInventoryStatus.Committed)
                    {
                        // For uncommitted counts the movement figures are rebuilt from the
                        // preloaded lists; committed counts keep the figures stored on their
                        // entries.
                        this.CalculateMovementsAfterCountTimeV2(itemModel, allTransEntriesAfterCountTime, allInvTransferLogsAfterCountTime);
                        /*END*/
                    }

                    // Rebuilds stock at count time from the current snapshot: movements that
                    // removed stock afterwards are added back and those that added stock are
                    // subtracted. E.g. QuantityRefreshed 15, with 6 sold and 1 transferred in
                    // since the count, gives 15 + 6 - 1 = 20.
                    expectedQuantity = itemModel.PhysicalInventoryEntry.QuantityRefreshed
                                       + itemModel.PhysicalInventoryEntry.QuantitySold
                                       + itemModel.PhysicalInventoryEntry.QuantityToOffline
                                       + itemModel.PhysicalInventoryEntry.QuantityXferOut
                                       - itemModel.PhysicalInventoryEntry.QuantityReturned
                                       - itemModel.PhysicalInventoryEntry.QuantityFromOffline
                                       - itemModel.PhysicalInventoryEntry.QuantityXferIn
                                       - itemModel.PhysicalInventoryEntry.QuantityAdjusted;

                    double itemCost = Convert.ToDouble(itemModel.Item.Cost);

                    var countTime = itemModel.CountTime;

                    //Calculate
                    var temp = quantityCounted - expectedQuantity;
                    // Delta is counted minus expected; e.g. counted 18 against expected 20 gives
                    // -2 and a percentage of -2 × 100 / 20 = -10, rounded to three decimals.
                    double percent;
                    if (expectedQuantity == 0)
                    {
                        percent = 100;
                    }
                    else
                    {
                        percent = Math.Round((temp * 100) / expectedQuantity, 3);
                    }
                    // Formatted with the culture's number digits, e.g. -10 with 2 digits becomes
                    // "-10.00%".
                    var perc = string.Format("{0:0." + new string('0', this.NumberOfDigitsAfterDecimal(true)) + "}", percent) + "%";

                    //Add to discrepancy list
                    if (quantityCounted != expectedQuantity)
                    {
                        // A positive delta counts as over, a zero or negative one as under, each
                        // also weighted by item cost; e.g. delta -2 at cost 4.5 adds -9 to the
                        // under value.
                        double expectedQty = Math.Abs(expectedQuantity);
                        expected = expected + expectedQty;
                        if (temp > 0)
                        {
                            overF += temp;
                            overTotalValue += itemCost * temp;
                        }
                        else
                        {
                            underF += temp;
                            underTotalValue += itemCost * temp;
                        }
                        expectedTotalValue += itemCost * expectedQty;
                        this.discrepancyList.Add(new CalculateModel() { ItemId = itemId, ItemLookupCode = itemLookupCode, Description = description, Counted = quantityCounted, Expected = expectedQuantity, Delta = temp, DeltaPercentage = perc, CountTime = countTime });
                    }
                    //Add to calculate list
                    this.calculateList.Add(new CalculateModel() { ItemId = itemId, ItemLookupCode = itemLookupCode, Description = description, Counted = quantityCounted, Expected = expectedQuantity, Delta = temp, DeltaPercentage = perc, CountTime = countTime });
                }
            }

            // Worked totals: rows expected 20/counted 18 and expected 10/counted 13 give
            // ExpectedQuantity 30, OverQuantity 3 and UnderQuantity 2, so the ratios are 0.1 and
            // 0.06667.
            this.ExpectedQuantity = expected;
            this.OverQuantity = overF;
            overQuantityPercentage = Convert.ToDouble(this.OverQuantity / this.ExpectedQuantity);

            if (double.IsNaN(overQuantityPercentage) || double.IsInfinity(overQuantityPercentage))
                this.OverQuantityPercentage = 0;
            else
                this.OverQuantityPercentage = Math.Round(overQuantityPercentage, 5);

            this.UnderQuantity = Math.Abs(underF);
            double underQuantityPercentage = Convert.ToDouble(this.UnderQuantity / this.ExpectedQuantity);

            if (double.IsNaN(underQuantityPercentage) || double.IsInfinity(underQuantityPercentage))
                this.UnderQuantityPercentage = 0;
            else
                this.UnderQuantityPercentage = Math.Round(underQuantityPercentage, 5);


            // ExpectedValue and UnderValue are rounded to two decimals, OverValue is not; value
            // ratios of exactly 0, NaN or Infinity are shown as 0.
            this.ExpectedValue = Math.Round(expectedTotalValue, 2);
            this.OverValue = overTotalValue;
            double overTotalValuePercentage = this.OverValue / this.ExpectedValue;

            if (double.IsNaN(overTotalValuePercentage) || double.IsInfinity(overTotalValuePercentage) || overTotalValuePercentage == 0)
                this.OverValuePercentage = 0;
            else
                this.OverValuePercentage = Math.Round(overTotalValuePercentage, 5);

            this.UnderValue = Math.Round(Math.Abs(underTotalValue), 2);
            double underTotalValuePercentage = this.UnderValue / this.ExpectedValue;

            if (double.IsNaN(underTotalValuePercentage) || double.IsInfinity(underTotalValuePercentage) || underTotalValuePercentage == 0)
                this.UnderValuePercentage = 0;
            else
                this.UnderValuePercentage = Math.Round(underTotalValuePercentage, 5);

            // Ends by showing the discrepancy copy; setting IsCalculated switches EntryCount and
            // the message and raises IsCalculatedStateChanged.
            this.CalculateCollection = new ObservableCollection<CalculateModel>(this.discrepancyList);
            this.IsCalculated = true;
        }

        /// <summary>
        /// Removes all calculated fields
        /// </summary>
        private void RecountData()
        {
            // Clearing IsCalculated switches EntryCount back to the counting rows and restores the
            // calculate message; the status returns to Open and LastRefresh is cleared, while the
            // calculated lists stay until the next calculation.
            this.IsCalculated = false;
            this.SelectedItem.Status = PhysicalInventoryStatus.Open;
            this.SelectedItem.LastRefresh = null;
        }
        /// <summary>
        /// Generates Reference Number when None are provided
        /// </summary>
        /// <returns></returns>
        private string GenerateRefNumber()
        {
            // The new code is the highest existing Id plus one, left-padded by seven minus the
            // digit count of that Id; e.g. highest Id 42 gives "00000" + "43" = "0000043". With no
            // record at all the code is "0000001".
            var physicalInventory = MainFactory.Instance.GetMaxIdPhysicalInventory();

            var refno = string.Empty;
            if (physicalInventory != null)
            {
                var id = Convert.ToString(physicalInventory.Id) == "" ? "0" : Convert.ToString(physicalInventory.Id);
                for (var i = id.Length; i < 7; i++)
                {
                    refno += "0";
                }
                var computedRefNumber = Convert.ToInt32(id) + 1;
                refno += computedRefNumber;
            }
            else
            {
                refno = "0000001";
            }
            return refno;
        }

        /// <summary>
        /// Returns a value if the reference number is blank
        /// </summary>
        /// <param name="message"></param>
        /// <param name="caption"></param>
        /// <param name="messageBoxButton"></param>
        /// <returns></returns>
        private MessageBoxResult Validate(string message, string caption, MessageBoxButton messageBoxButton)
        {
            // Returns Yes without showing anything when the code is present, so callers treat a
            // filled code like a confirmed prompt; only a blank code shows the message with the
            // given buttons.
            var result = MessageBoxResult.Yes;
            if (string.IsNullOrEmpty(this.SelectedItem.PhysicalInventoryModel.Code.ToString()))
            {
                result = MessageBox.Show(message, caption, messageBoxButton);
            }
            return result;
        }
        /// <summary>
        /// Returns true when the reference number exists
        /// </summary>
        /// <returns></returns>
        private MessageBoxResult ValidateUniqueRefNumber()
        {
            // Cancel means the code is free; when it is taken the user sees a message and OK is
            // returned, which every caller uses to stop.
            var result = MessageBoxResult.Cancel;
            if (!this.CheckUniqueRefNumber())
            {
                result = MessageBox.Show(UXResources.ExistedRefNumberValidationMessage, UXResources.StoreManagerDialogCaption, MessageBoxButton.OK);
            }
            return result;
        }
        /// <summary>
        /// Returns true if duplicate items exist
        /// </summary>
        /// <returns></returns>
        private bool ValidateDuplicateItem()
        {
            // Two checks: lookup codes appearing more than once on this sheet, and lookup codes
            // duplicated in the Item table that appear on the sheet. The table check wins when
            // choosing the code named in the message. Every row needs a non-null Item, which
            // PopulateAllEntity ensures.
            var duplicatedPhysInvNameGrp = this.PhysicalInventoryCountCollection
                                                .GroupBy(x => x.Item.ItemLookupCode)
                                                .Where(x => x.Count() > 1);

            // Lookup codes held by more than one Item row anywhere in the table; this query runs
            // on every validation.
            var duplicatedItemLookupCodes = MainFactory.Instance.StoreEntityFramework.ItemService.QueryBy<ItemModel>(
                                                "SELECT ItemLookupCode FROM Item GROUP BY ItemLookupCode HAVING COUNT(ItemLookupCode) > 1",
                                                CommandType.Text,
                                                null).Select(i => i.ItemLookupCode);
            var dupOccurredItemLookupCode = "";

            if (duplicatedItemLookupCodes.Count() > 0)
            {
                // The first sheet row whose code is duplicated in the Item table supplies the
                // code; the null-conditional access leaves it null when none matches.
                dupOccurredItemLookupCode = this.PhysicalInventoryCountCollection.FirstOrDefault(c => duplicatedItemLookupCodes.Contains(c.Item.ItemLookupCode))?.Item?.ItemLookupCode;
            }

            if (duplicatedPhysInvNameGrp.Count() > 0 || !string.IsNullOrWhiteSpace(dupOccurredItemLookupCode))
            {
                var ItemLookupCodeWithDup = !string.IsNullOrWhiteSpace(dupOccurredItemLookupCode) ? dupOccurredItemLookupCode : duplicatedPhysInvNameGrp.First().Key;
                MessageBox.Show(string.Format(UXResources.APP_MSG_VALIDATE_DB_HAS_DUPLICATE_ILC, ItemLookupCodeWithDup), UXResources.StoreManagerDialogCaption, MessageBoxButton.OK);
                // Returns false after the message so callers stop before saving, calculating or
                // committing.
                return false;
            }

            return true;
        }

        /// <summary>
        /// Returns true if the reference number exists
        /// </summary>
        /// <returns></returns>
        private bool CheckUniqueRefNumber()
        {
            // Looks up a physical inventory with the same Code through ItemService's generic
            // FindBy, typed as PhysicalInventoryModel.
            var query = MainFactory.Instance.StoreEntityFramework.ItemService.FindBy<PhysicalInventoryModel>("Code = @Code", new { Code = this.SelectedItem.PhysicalInventoryModel.Code }).FirstOrDefault();
            if (query != null)
            {
                // For New and Copy any existing record with this code is a clash; for Edit only a
                // record with a different Id is, e.g. editing Id 7 with its own code passes but
                // reusing the code of Id 9 fails.
                if (this.formAction == FormAction.New || this.formAction == FormAction.Copy) return false;
            }
            if (query != null && this.formAction == FormAction.Edit && query.Id != this.SelectedItem.PhysicalInventoryModel.Id)
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Calculate the near connecting movements and updates in PostVoid/Complete transaction, add/remove movements
        /// </summary>
        /// <param name="model"></param>
        private void CalculateMovementsAfterCountTime(PhysicalInventoryCountModel model)
        {
            /* Transaction Entries */
            var transEntryList = MainFactory.Instance.StoreEntityFramework.TransactionEntryService.FindBy<TransactionEntryModel>("ItemID = @ItemID AND TransactionTime >= @CountTime", new { ItemID = model.PhysicalInventoryEntry.ItemId, CountTime = model.CountTime });
            var invTransferLogList = MainFactory.Instance.StoreEntityFramework.InventoryTransferLogService.FindBy<InventoryTransferLogModel>("ItemID = @ItemID AND DateTransferred >= @CountTime", new { ItemID = model.PhysicalInventoryEntry.ItemId, CountTime = model.CountTime });
            // All movement fields are zeroed first, so repeated calculations rebuild them instead
            // of adding to earlier results.
            model.PhysicalInventoryEntry.QuantitySold = 0;
            model.PhysicalInventoryEntry.QuantityToOffline = 0;
            model.PhysicalInventoryEntry.QuantityXferOut = 0;

            model.PhysicalInventoryEntry.QuantityReturned = 0;
            model.PhysicalInventoryEntry.QuantityFromOffline = 0;
            model.PhysicalInventoryEntry.QuantityXferIn = 0;
            model.PhysicalInventoryEntry.QuantityAdjusted = 0;

            foreach (var transEntry in transEntryList)
            {
                // Transaction entries are classified exactly as in
                // CalculateMovementsAfterCountTimeV2: sales, returns, and returns moved offline.
                if (transEntry.ReturnReasonCodeID == 0 && transEntry.Quantity > 0)
                {
                    model.PhysicalInventoryEntry.QuantitySold += transEntry.Quantity;
                }
                else
                {
                    var reasonCodeType = reasonCodes.FirstOrDefault(x => x.Id == transEntry.ReturnReasonCodeID)?.Type;

                    if (transEntry.Quantity < 0
                        && (reasonCodeType == null ||
                        reasonCodeType == (int)ReasonCodeType.None ||
                        reasonCodeType == (int)ReasonCodeType.Offline))
                    {
                        model.PhysicalInventoryEntry.QuantityReturned += Math.Abs(transEntry.Quantity);
                    }

                    if (transEntry.Quantity < 0 && reasonCodeType == (int)ReasonCodeType.Offline)
                    {
                        model.PhysicalInventoryEntry.QuantityToOffline += Math.Abs(transEntry.Quantity);
                    }
                }
            }

            // Transfer logs are classified exactly as in CalculateMovementsAfterCountTimeV2.
            foreach (var log in invTransferLogList)
            {
                if (log.Type == TransferType.Received && log.Quantity < 0)
                {
                    model.PhysicalInventoryEntry.QuantityXferOut += Math.Abs(log.Quantity);
                }
                else if (log.Type == TransferType.Received && log.Quantity > 0)
                {
                    model.PhysicalInventoryEntry.QuantityXferIn += log.Quantity;
                }
                else if (log.Type == TransferType.Offline && log.Quantity < 0)
                {
                    model.PhysicalInventoryEntry.QuantityToOffline += Math.Abs(log.Quantity);
                }
                else if ((log.Type == TransferType.Offline || log.Type == TransferType.PrepayReceived) && log.Quantity > 0)
                {
                    model.PhysicalInventoryEntry.QuantityFromOffline += log.Quantity;
                }
                else if (log.Type == TransferType.Adjustment)
                {
                    model.PhysicalInventoryEntry.QuantityAdjusted += log.Quantity;
                }
            }
        }

        /// <summary>
        /// Calculate the near connecting movements and updates in PostVoid/Complete transaction, add/remove movements V2
        /// </summary>
        /// <param name="model"></param>
        private void CalculateMovementsAfterCountTimeV2(PhysicalInventoryCountModel model, IList<TransactionEntryModel> allTransEntriesAfterCountTime, IList<InventoryTransferLogModel> allInvTransferLogsAfterCountTime)
        {
            /* Transaction Entries */
            var transEntryList = allTransEntriesAfterCountTime.Where(x =>
            {
                // Keeps only entries for this row's item at or after its own count time; a row
                // without a count time matches nothing because comparisons with null are false.
                if (x.ItemID == model.PhysicalInventoryEntry.ItemId)
                {
                    return x.TransactionTime >= model.CountTime;
                }

                return false;
            }).ToList();

            var invTransferLogList = allInvTransferLogsAfterCountTime.Where(
                                    x =>
                                    {
                                        if (x.ItemId == model.PhysicalInventoryEntry.ItemId)
                                        {
                                            return x.DateTransferred >= model.CountTime;
                                        }

                                        return false;
                                    }).ToList();

            // All movement fields are zeroed first, so repeated calculations rebuild them instead
            // of adding to earlier results.
            model.PhysicalInventoryEntry.QuantitySold = 0;
            model.PhysicalInventoryEntry.QuantityToOffline = 0;
            model.PhysicalInventoryEntry.QuantityXferOut = 0;

            model.PhysicalInventoryEntry.QuantityReturned = 0;
            model.PhysicalInventoryEntry.QuantityFromOffline = 0;
            model.PhysicalInventoryEntry.QuantityXferIn = 0;
            model.PhysicalInventoryEntry.QuantityAdjusted = 0;

            foreach (var transEntry in transEntryList)
            {
                // A positive quantity without a return reason is a sale. Negative quantities count
                // as returns when the reason code is unknown, None or Offline, and Offline ones
                // also count as moved to offline. Positive quantities with a reason code, and zero
                // quantities, are ignored. E.g. -2 with an Offline reason adds 2 to both
                // QuantityReturned and QuantityToOffline.
                if (transEntry.ReturnReasonCodeID == 0 && transEntry.Quantity > 0)
                {
                    model.PhysicalInventoryEntry.QuantitySold += transEntry.Quantity;
                }
                else
                {
                    var reasonCodeType = reasonCodes.FirstOrDefault(x => x.Id == transEntry.ReturnReasonCodeID)?.Type;

                    if (transEntry.Quantity < 0
                        && (reasonCodeType == null ||
                        reasonCodeType == (int)ReasonCodeType.None ||
                        reasonCodeType == (int)ReasonCodeType.Offline))
                    {
                        model.PhysicalInventoryEntry.QuantityReturned += Math.Abs(transEntry.Quantity);
                    }

                    if (transEntry.Quantity < 0 && reasonCodeType == (int)ReasonCodeType.Offline)
                    {
                        model.PhysicalInventoryEntry.QuantityToOffline += Math.Abs(transEntry.Quantity);
                    }
                }
            }

            // Received logs go to transfer out when negative and transfer in when positive;
            // negative Offline logs go to offline; positive Offline or PrepayReceived logs come
            // from offline; Adjustment logs add with their sign. Zero-quantity logs of the first
            // three types, and other types, are ignored.
            foreach (var log in invTransferLogList)
            {
                if (log.Type == TransferType.Received && log.Quantity < 0)
                {
                    model.PhysicalInventoryEntry.QuantityXferOut += Math.Abs(log.Quantity);
                }
                else if (log.Type == TransferType.Received && log.Quantity > 0)
                {
                    model.PhysicalInventoryEntry.QuantityXferIn += log.Quantity;
                }
                else if (log.Type == TransferType.Offline && log.Quantity < 0)
                {
                    model.PhysicalInventoryEntry.QuantityToOffline += Math.Abs(log.Quantity);
                }
                else if ((log.Type == TransferType.Offline || log.Type == TransferType.PrepayReceived) && log.Quantity > 0)
                {
                    model.PhysicalInventoryEntry.QuantityFromOffline += log.Quantity;
                }
                else if (log.Type == TransferType.Adjustment)
                {
                    model.PhysicalInventoryEntry.QuantityAdjusted += log.Quantity;
                }
            }
        }

        /// <summary>
        /// Refreshes the latest cache
        /// </summary>
        private void RefereshCachedItem()
        {
            // Runs only when the item cache changed since latestTimeStamp: for each changed item
            // on the sheet it reloads a saved entry or builds a fresh model for an unsaved one,
            // attaches the updated item and resets QuantityRefreshed to its current quantity, then
            // records the new timestamp.
            if (((ICacheableFactory)ItemFactory.Instance).LatestTimeStamp > latestTimeStamp)
            {
                foreach (var updatedCacheModel in ((ICacheableFactory<IItemDisplayModel>)ItemFactory.Instance).UpdatedCachedModels)
                {
                    var uploadItem = this.PhysicalInventoryCountCollection.FirstOrDefault(x => x.Item.Id == updatedCacheModel.Item.Id);
                    if (uploadItem != null)
                    {
                        if (uploadItem.PhysicalInventoryEntry.Id != 0)
                        {
                            uploadItem.PhysicalInventoryEntry = MainFactory.Instance.StoreEntityFramework.PhysicalInventoryEntryService.Get(uploadItem.PhysicalInventoryEntry.Id);
                        }
                        else
                        {
                            uploadItem = new PhysicalInventoryCountModel(updatedCacheModel.Item);
                        }
                        uploadItem.Item = updatedCacheModel.Item;
                        uploadItem.PhysicalInventoryEntry.QuantityRefreshed = updatedCacheModel.Item.Quantity;
                    }
                }
                latestTimeStamp = ((ICacheableFactory)ItemFactory.Instance).LatestTimeStamp;
            }
        }

        /// <summary>
        /// Updates the cache
        /// </summary>
        /// <returns></returns>
        private bool IsUpdatedCacheAccepted()
        {
            // True when nothing changed, or when the user accepts the changed cache, which also
            // records the new timestamp; false when the user declines, leaving latestTimeStamp as
            // it was so the question comes again.
            if (((ICacheableFactory)ItemFactory.Instance).LatestTimeStamp > latestTimeStamp)
            {
                if (MessageBox.Show(UXResources.UpdateCountedQuantityMessage, UXResources.StoreManagerDialogCaption, MessageBoxButton.YesNo) == System.Windows.MessageBoxResult.Yes)
                {
                    latestTimeStamp = ((ICacheableFactory)ItemFactory.Instance).LatestTimeStamp;
                }
                else
                {
                    return false;
                }
            }
            return true;
        }
        #endregion
    }
}
