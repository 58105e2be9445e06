/*
 * Drives a wizard that reads a tab- or comma-delimited count file, checks each line against store
 * items, and merges the counts into the physical inventory count view model passed to the
 * constructor. Arriving on the import-option page reads the chosen file into
 * DataFileEntryCollection, looks each code up through ItemFactory and marks each line as to
 * update, to add or in error. Arriving on the preview page totals those marks. The import command
 * then folds the usable lines into the count collection, one group per item. The marking and
 * import steps both rely on the item list filled while reading, so reading must come first.
 */
namespace MELDADEX.Store.PhysicalInventoryWpfDemo.ViewModels.PhysicalInventory
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.IO;
    using System.Linq;
    using System.Windows;
    using System.Windows.Forms;
    using System.Windows.Input;
    using SelneRia.POS.Core.Shared;
    using SelneRia.POS.Core.Shared.BaseClasses;
    using SelneRia.POS.Core.Shared.Commands;
    using SelneRia.POS.Core.Shared.Service.Logging;
    using MELDADEX.Store.Core.EntityFramework.Models;
    using MELDADEX.Store.PhysicalInventoryWpfDemo.DataAccess.Enums;
    using MELDADEX.Store.PhysicalInventoryWpfDemo.Factories;
    using MELDADEX.Store.PhysicalInventoryWpfDemo.Models;
    using MELDADEX.Store.PhysicalInventoryWpfDemo.Models.PhysicalInventory;

    public class FileImportWizardViewModel : BaseViewModel
    {
        private readonly string title = "File Import Wizard";

        private readonly string entriesToUpdateImage = "../../Resources/Images/ENTRIES TO UPDATE-16.png";
        private readonly string entriesToAddImage = "../../Resources/Images/ENTRIES TO ADD-16.png";
        private readonly string entriesWithErrorsImage = "../../Resources/Images/ENTRIES WITH ERROR-16.png";

        /// <summary>
        /// Holds the wizard page as an int; the setter casts it to WizardPage to decide what work a
        /// page change triggers.
        /// </summary>
        private int selectedPageIndex;

        private int entriesToAdd;
        private int entriesToUpdate;
        private int entriesWithErrors;
        private int totalEntries;

        private string importFile;
        private string selectedImportFile;
        /// <summary>
        /// Set once a file has been read and all its codes resolved. ReadFile returns at once while
        /// it is true, and only choosing a file through the dialog sets it back to false.
        /// </summary>
        private bool importFileIsRead;

        private bool canExecuteDeleteFile = false;

        private KeyValuePair<ImportFileType, string> selectedFileType;

        private ObservableCollection<string> importFileCollection;

        private Dictionary<ImportFileType, string> fileTypeDictionary;
        private Dictionary<ItemsUpdateMethod, string> itemsUpdateMethodDictionary;
        private Dictionary<QuantitiesUpdateMethod, string> quantitiesUpdateMethodDictionary;

        private PhysicalInventoryCountViewModel physicalInventoryCountViewModel;

        /// <summary>
        /// Store items found for the codes in the file. SearchExistedItems fills it, and
        /// UpdateDataFileEntryCollection and ExecuteImportFileCommand read it to resolve a code or
        /// alias to its item. A code repeated on several lines adds its item once per line.
        /// </summary>
        private List<ItemModel> canImportItemList;

        private RelayCommand addFileCommand;
        private RelayCommand deleteFileCommand;
        private RelayCommand importFileCommand;

        /// <summary>
        /// Starts with an instance so the SelectedFileType setter can clear it while the
        /// constructor is still running.
        /// </summary>
        public ObservableCollection<DataFileEntryModel> DataFileEntryCollection { get; set; } = new ObservableCollection<DataFileEntryModel>();

        public FileImportWizardViewModel(PhysicalInventoryCountViewModel physicalInventoryCountViewModel)
        {
            this.physicalInventoryCountViewModel = physicalInventoryCountViewModel;
            this.PopulateAllEntity();
        }

        public string Title
        {
            get
            {
                return this.title;
            }
        }

        public int SelectedPageIndex
        {
            get
            {
                return this.selectedPageIndex;
            }

            set
            {
                this.selectedPageIndex = value;

                // Only two pages do work on arrival. The import-option page reads the file, and
                // the preview page recounts the statuses that reading set; any other index is just
                // stored and notified.
                switch ((WizardPage)this.selectedPageIndex)
                {
                    case WizardPage.ImportOptionWizardPage:
                        // With no file chosen nothing is read, and the entry list keeps whatever
                        // it held.
                        if (!string.IsNullOrEmpty(this.ImportFile))
                        {
                            this.ReadFile();
                        }

                        break;
                    case WizardPage.PreviewResultWizardPage:
                        this.UpdateEntryCount();

                        break;
                }

                this.NotifyPropertyChanged("SelectedPageIndex");
            }
        }

        public string EntriesToUpdateImage
        {
            get
            {
                return this.entriesToUpdateImage;
            }
        }

        public string EntriesToAddImage
        {
            get
            {
                return this.entriesToAddImage;
            }
        }

        public string EntriesWithErrorsImage
        {
            get
            {
                return this.entriesWithErrorsImage;
            }
        }

        public int EntriesToAdd
        {
            get
            {
                return this.entriesToAdd;
            }

            set
            {
                this.entriesToAdd = value;

                this.NotifyPropertyChanged("EntriesToAdd");
            }
        }

        public int EntriesToUpdate
        {
            get
            {
                return this.entriesToUpdate;
            }

            set
            {
                this.entriesToUpdate = value;

                this.NotifyPropertyChanged("EntriesToUpdate");
            }
        }

        public int EntriesWithErrors
        {
            get
            {
                return this.entriesWithErrors;
            }

            set
            {
                this.entriesWithErrors = value;

                this.NotifyPropertyChanged("EntriesWithErrors");
            }
        }

        public int TotalEntries
        {
            get
            {
                return this.totalEntries;
            }

            set
            {
                this.totalEntries = value;

                this.NotifyPropertyChanged("TotalEntries");
            }
        }

        public string ImportFile
        {
            get
            {
                return this.importFile;
            }

            set
            {
                this.importFile = value;

                this.NotifyPropertyChanged("ImportFile");
            }
        }

        public string SelectedImportFile
        {
            get
            {
                return this.selectedImportFile;
            }

            set
            {
                this.selectedImportFile = value;

                this.NotifyPropertyChanged("SelectedImportFile");
            }
        }

        public KeyValuePair<ImportFileType, string> SelectedFileType
        {
            get
            {
                return this.selectedFileType;
            }

            set
            {
                this.selectedFileType = value;
                // Changing the type drops the chosen file and the parsed lines, since both the
                // dialog filter and the field separator depend on the type.
                this.ImportFile = string.Empty;
                this.DataFileEntryCollection.Clear();

                this.NotifyPropertyChanged("SelectedFileType");
            }
        }

        public KeyValuePair<ItemsUpdateMethod, string> SelectedItemsUpdateMethod { get; set; }

        public KeyValuePair<QuantitiesUpdateMethod, string> SelectedQuantitiesUpdateMethod { get; set; }

        public ObservableCollection<string> ImportFileCollection
        {
            get
            {
                // Created on first read, so bindings never see null.
                if (this.importFileCollection == null)
                {
                    this.importFileCollection = new ObservableCollection<string>();
                }

                return this.importFileCollection;
            }

            set
            {
                this.importFileCollection = value;
                this.NotifyPropertyChanged("ImportFileCollection");
            }
        }

        public Dictionary<ImportFileType, string> FileTypeDictionary
        {
            get
            {
                // Built on first read and reused afterwards. Its keys and texts match the default
                // chosen in PopulateAllEntity, as do those of the two dictionaries below.
                if (this.fileTypeDictionary == null)
                {
                    this.fileTypeDictionary = new Dictionary<ImportFileType, string>
                    {
                        { ImportFileType.TabDelimited, "Tab delimited" },
                        { ImportFileType.CommaDelimited, "Comma delimited" }
                    };
                }

                return this.fileTypeDictionary;
            }
        }

        public Dictionary<ItemsUpdateMethod, string> ItemsUpdateMethodDictionary
        {
            get
            {
                if (this.itemsUpdateMethodDictionary == null)
                {
                    this.itemsUpdateMethodDictionary = new Dictionary<ItemsUpdateMethod, string>
                    {
                        { ItemsUpdateMethod.UpdateMatchingItemsOnly, "Update matching items only" },
                        { ItemsUpdateMethod.UpdateMatchingItemsAndAddNewItems, "Update matching items and add new items" }
                    };
                }

                return this.itemsUpdateMethodDictionary;
            }
        }

        public Dictionary<QuantitiesUpdateMethod, string> QuantitiesUpdateMethodDictionary
        {
            get
            {
                if (this.quantitiesUpdateMethodDictionary == null)
                {
                    this.quantitiesUpdateMethodDictionary = new Dictionary<QuantitiesUpdateMethod, string>
                    {
                        { QuantitiesUpdateMethod.AddExistingCounts, "Add existing counts" },
                        { QuantitiesUpdateMethod.ReplaceExistingCount, "Replace existing count" }
                    };
                }

                return this.quantitiesUpdateMethodDictionary;
            }
        }

        public ICommand AddFileCommand
        {
            get
            {
                if (this.addFileCommand == null)
                {
                    this.addFileCommand = new RelayCommand(this.ExecuteAddFileCommand);
                }

                return this.addFileCommand;
            }
        }

        public ICommand DeleteFileCommand
        {
            get
            {
                if (this.deleteFileCommand == null)
                {
                    // The delete command is enabled only while a file path is set.
                    this.deleteFileCommand = new RelayCommand(this.ExecuteDeleteFileCommand, this.CanExecuteDeleteFile);
                }

                return this.deleteFileCommand;
            }
        }

        public ICommand ImportFileCommand
        {
            get
            {
                if (this.importFileCommand == null)
                {
                    this.importFileCommand = new RelayCommand(this.ExecuteImportFileCommand);
                }

                return this.importFileCommand;
            }
        }

        private void PopulateAllEntity()
        {
            // Runs once per wizard, before any file is read and looked up through ItemFactory.
            ItemFactory.Instance.ForceUpdateCached();
            AliasFactory.Instance.ForceUpdateCached();

            this.canImportItemList = new List<ItemModel>();

            // Goes through the property setter, which also empties ImportFile and
            // DataFileEntryCollection; this is why the collection must already exist here.
            this.SelectedFileType = new KeyValuePair<ImportFileType, string>(ImportFileType.TabDelimited, "Tab delimited");

            this.SelectedItemsUpdateMethod = new KeyValuePair<ItemsUpdateMethod, string>(ItemsUpdateMethod.UpdateMatchingItemsOnly, "Update matching items only");

            this.SelectedQuantitiesUpdateMethod = new KeyValuePair<QuantitiesUpdateMethod, string>(QuantitiesUpdateMethod.AddExistingCounts, "Add existing counts");

            // Replaces the instance created by the initializer; no change notification is raised
            // for the new instance.
            this.DataFileEntryCollection = new ObservableCollection<DataFileEntryModel>();
        }

        private void ExecuteAddFileCommand(object parameter)
        {
            OpenFileDialog fileDialog = new OpenFileDialog();

            fileDialog.Title = "Open";

            // Tab-delimited files are offered as .txt, and every other type, comma-delimited
            // included, as .csv.
            switch (this.SelectedFileType.Key)
            {
                case ImportFileType.TabDelimited:
                    fileDialog.Filter = "Text Files(*.txt)|*.txt";
                    break;
                default:
                    fileDialog.Filter = "CSV Files (*.csv)|*.csv";
                    break;
            }

            // Keeps the process's current directory unchanged after the dialog closes.
            fileDialog.RestoreDirectory = true;

            if (fileDialog.ShowDialog() == DialogResult.OK)
            {
                this.ImportFile = fileDialog.FileName;
                // Clearing the flag makes the next arrival on the import-option page parse the new
                // file.
                this.importFileIsRead = false;
            }
        }

        private bool CanExecuteDeleteFile(object parameter)
        {
            this.canExecuteDeleteFile = !string.IsNullOrEmpty(this.ImportFile);

            return this.canExecuteDeleteFile;
        }

        private void ExecuteDeleteFileCommand(object parameter)
        {
            // Only the path is cleared; the parsed lines and the read flag stay as they are.
            this.ImportFile = string.Empty;
        }

        private void ReadFile()
        {
            // Returning here keeps earlier parse results when the user moves back and forward
            // through the wizard without choosing a new file.
            if (this.importFileIsRead)
            {
                return;
            }

            // Items found for an earlier file are dropped, so lookups reflect only this file.
            this.canImportItemList.Clear();

            var content = new StreamReader(this.ImportFile).ReadToEnd();

            if (content == null)
            {
                return;
            }

            // Lines are split on CR LF only and blank lines are dropped, so Line numbers count
            // non-empty lines. For example, the lines "A<tab>1", an empty line and "B<tab>2" give
            // entries 1 and 2. A file with bare LF endings stays a single line.
            var fileLines = content.Split(new[] { "\r\n" }, System.StringSplitOptions.RemoveEmptyEntries);

            // The space is kept only if the type matches neither case below.
            char separateChar = ' ';

            var entryStatus = ImportFileDataEntryStatus.HaveError;

            var lineCount = 0;

            switch (this.SelectedFileType.Key)
            {
                case ImportFileType.TabDelimited:
                    separateChar = '\t';
                    break;
                case ImportFileType.CommaDelimited:
                    separateChar = ',';
                    break;
            }

            this.DataFileEntryCollection.Clear();

            foreach (var line in fileLines)
            {
                var itemLookupCode = string.Empty;
                double? quantity = null;
                DateTime? countTime = null;
                // Each line starts as an update. Only a failure in the block below marks it as an
                // error here; the lookup results change it later.
                entryStatus = ImportFileDataEntryStatus.CanUpdate;

                try
                {
                    var lineContents = line.Split(separateChar);

                    // String.Split always returns at least one field, so the code is always the
                    // first field.
                    itemLookupCode = lineContents.Length >= 1 ? lineContents[0] : itemLookupCode;
                    quantity = lineContents.Length >= 2 ? Convert.ToDouble(lineContents[1]) : quantity;
                    // An unreadable third field is ignored rather than treated as an error,
                    // leaving the count time empty.
                    if (lineContents.Length >= 3 && DateTime.TryParse(lineContents[2], out var _countime))
                    {
                        countTime = _countime;
                    }
                }
                catch
                {
                    entryStatus = ImportFileDataEntryStatus.HaveError;
                }

                ++lineCount;

                // Every entry starts with the update image; UpdateDataFileEntryCollection swaps
                // the image for the entries it reclassifies.
                this.DataFileEntryCollection.Add(
                    new DataFileEntryModel
                    {
                        ItemLookupCode = itemLookupCode,
                        Line = lineCount,
                        CountTime = countTime,
                        Quantity = quantity,
                        Status = entryStatus,
                        StatusImage = this.entriesToUpdateImage
                    });
            }

            var itemLookupCodeList = this.DataFileEntryCollection.Select(x => x.ItemLookupCode);

            // A code matching several store items aborts the read. By this point
            // SearchExistedItems has already shown its message.
            if (!this.SearchExistedItems(itemLookupCodeList))
            {
                // The step back is queued on the dispatcher so it runs after the current
                // SelectedPageIndex setter has finished, instead of re-entering it. The read flag
                // stays false, so coming back to this page reads the file again.
                System.Windows.Application.Current.Dispatcher.BeginInvoke(new System.Action(() => { this.SelectedPageIndex = this.SelectedPageIndex - 1; }));
                return;
            }

            this.UpdateDataFileEntryCollection();
            // Set only after every code resolved, so a failed read is retried on the next arrival.
            this.importFileIsRead = true;
        }

        /// <summary>
        /// Runs on arrival at the preview page, so the counts reflect the statuses ReadFile set.
        /// </summary>
        private void UpdateEntryCount()
        {
            this.EntriesWithErrors = this.DataFileEntryCollection.Count(x => x.Status == ImportFileDataEntryStatus.HaveError);

            this.EntriesToAdd = this.DataFileEntryCollection.Count(x => x.Status == ImportFileDataEntryStatus.CanAdd);

            this.EntriesToUpdate = this.DataFileEntryCollection.Count(x => x.Status == ImportFileDataEntryStatus.CanUpdate);

            this.TotalEntries = this.DataFileEntryCollection.Count();
        }

        /// <summary>
        /// Applies the parsed lines to the count view model and skips lines with errors, including
        /// codes with no store item. For each item group the quantities are summed, with null as
        /// zero, and then either added to or replace an existing count. Example: lines
        /// "A&lt;tab&gt;3" and "a&lt;tab&gt;2" against an existing count of 10 give 15 under Add
        /// existing counts and 5 under Replace existing count.
        /// </summary>
        private void ExecuteImportFileCommand(object parameter = null)
        {
            // Lines are grouped by the item their code resolves to, ignoring case, so "abc",
            // "ABC" and an alias of the same item form one group.
            var groupEntryList = this.DataFileEntryCollection.Where(e => e.Status != ImportFileDataEntryStatus.HaveError).GroupBy(e => this.canImportItemList.FirstOrDefault(x => x.ItemLookupCode.Equals(e.ItemLookupCode, System.StringComparison.OrdinalIgnoreCase) || x.Aliases.Any(a => a.Alias.Equals(e.ItemLookupCode, System.StringComparison.OrdinalIgnoreCase)))?.ItemLookupCode ?? e.ItemLookupCode, StringComparer.OrdinalIgnoreCase);

            foreach (var groupEntry in groupEntryList)
            {
                // The last line of the group decides which code is used to find an existing count
                // and, for an existing count, which count time is applied.
                var entry = groupEntry.Last();

                var physicalInventoryCount = this.physicalInventoryCountViewModel.PhysicalInventoryCountCollection.FirstOrDefault(x => x.Item.ItemLookupCode.Equals(entry.ItemLookupCode, System.StringComparison.OrdinalIgnoreCase) || x.Item.Aliases.Any(a => a.Alias.Equals(entry.ItemLookupCode, System.StringComparison.OrdinalIgnoreCase)));

                // Null quantities count as zero, so a group whose lines carry no quantities adds
                // nothing and, under replace, sets the count to zero.
                var totalQuantity = groupEntry.Sum(e => e.Quantity ?? 0);

                if (physicalInventoryCount != null)
                {
                    if (this.SelectedQuantitiesUpdateMethod.Key == QuantitiesUpdateMethod.AddExistingCounts)
                    {
                        physicalInventoryCount.QuantityCounted += totalQuantity;
                    }
                    else
                    {
                        physicalInventoryCount.QuantityCounted = totalQuantity;
                    }

                    // The last line's time wins. If it has none, the current time is used, even
                    // when an earlier line in the group had a time.
                    physicalInventoryCount.CountTime = entry.CountTime.HasValue ? entry.CountTime : DateTime.Now;
                }
                else if (this.SelectedItemsUpdateMethod.Key == ItemsUpdateMethod.UpdateMatchingItemsAndAddNewItems)
                {
                    // Uncounted items are added only when the method allows new items; under
                    // Update matching items only, such groups are skipped.
                    var item = this.canImportItemList.FirstOrDefault(x => x.ItemLookupCode.Equals(entry.ItemLookupCode, System.StringComparison.OrdinalIgnoreCase) || x.Aliases.Any(a => a.Alias.Equals(entry.ItemLookupCode, System.StringComparison.OrdinalIgnoreCase)));

                    if (item != null)
                    {
                        // New counts take the first time found anywhere in the group, unlike
                        // existing counts, which use the last line.
                        var countTime = groupEntry.FirstOrDefault(e => e.CountTime.HasValue)?.CountTime;

                        var physicalInventoryCountModel = new PhysicalInventoryCountModel(item)
                        {
                            QuantityCounted = totalQuantity,
                            CountTime = countTime ?? DateTime.Now
                        };

                        this.physicalInventoryCountViewModel.PhysicalInventoryCountCollection.Add(physicalInventoryCountModel);
                    }
                }
            }

            // EntryCount is refreshed from the collection size after all groups are applied.
            this.physicalInventoryCountViewModel.EntryCount = this.physicalInventoryCountViewModel.PhysicalInventoryCountCollection.Count;
        }

        /// <summary>
        /// Looks up each code exactly and collects what is found. A code with no match adds nothing
        /// and is flagged later. A code matching more than one item stops the whole search with a
        /// message and a log entry, and the method returns false. Items found before that code stay
        /// in canImportItemList.
        /// </summary>
        private bool SearchExistedItems(IEnumerable<string> itemLookpCodeList)
        {
            foreach (var ilc in itemLookpCodeList)
            {
                var itemList = ItemFactory.Instance.GetItemsByExactSearch(ilc, true).Select(x => x.Item);

                // Zero or one match is accepted. Two or more mean the code cannot pick a single
                // item.
                if (itemList.Count() > 1)
                {
                    System.Windows.MessageBox.Show(
                        string.Format(UXResources.APP_MSG_VALIDATE_DB_HAS_DUPLICATE_ILC, ilc),
                        UXResources.StoreManagerDialogCaption,
                        MessageBoxButton.OK);

                    Logger.WriteError("Import error - " + string.Format(UXResources.APP_MSG_VALIDATE_DB_HAS_DUPLICATE_ILC, ilc));

                    return false;
                }

                this.canImportItemList.AddRange(itemList);
            }

            return true;
        }

        /// <summary>
        /// Classifies each line after the lookup. A line with no matching item or alias becomes an
        /// error. A matched, error-free line with no existing count becomes an add. A matched line
        /// that already has a count keeps its update status.
        /// </summary>
        private void UpdateDataFileEntryCollection()
        {
            foreach (var entry in this.DataFileEntryCollection)
            {
                // The item code is compared ignoring case, and aliases are compared after
                // lowercasing both sides.
                if (this.canImportItemList.FirstOrDefault(x => x.ItemLookupCode.Equals(entry.ItemLookupCode, System.StringComparison.OrdinalIgnoreCase) || x.Aliases.Any(a => a.Alias.ToLower().Equals(entry.ItemLookupCode.ToLower()))) == null)
                {
                    entry.Status = ImportFileDataEntryStatus.HaveError;
                    entry.StatusImage = this.entriesWithErrorsImage;
                }
                else if (entry.Status != ImportFileDataEntryStatus.HaveError && !this.physicalInventoryCountViewModel.PhysicalInventoryCountCollection.ToList().Exists((ic) => ic.Item.ItemLookupCode.Equals(entry.ItemLookupCode, System.StringComparison.OrdinalIgnoreCase) || ic.Item.Aliases.Any(a => a.Alias.Equals(entry.ItemLookupCode, System.StringComparison.OrdinalIgnoreCase))))
                {
                    entry.Status = ImportFileDataEntryStatus.CanAdd;
                    entry.StatusImage = this.entriesToAddImage;
                }
            }
        }
    }
}
