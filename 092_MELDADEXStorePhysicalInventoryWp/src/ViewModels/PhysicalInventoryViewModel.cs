/*
 * Drives the physical inventory list tab. PopulateAllEntity loads every inventory from MainFactory
 * into a cached master list, and SearchValue filters that cache by code into EntityList, highest
 * Id first, keeping EntryCount in step. The commands act on SelectedItem and SelectedItems: edit
 * and copy open a PhysicalInventoryCountViewModel as a tab through AddNewTabItem, delete removes
 * entries and headers and then reloads, and merge combines several open inventories into one new
 * count. Tabs live in MainViewModel.SheetTabViewModel, whose first tab these methods skip when
 * matching and keep when closing all.
 */
using SelneRia.POS.Core.Shared.Behaviors;
using SelneRia.POS.Core.Shared.Commands;
using SelneRia.POS.Core.Shared.Helpers;
using SelneRia.POS.Core.Shared.Utilities;
using MELDADEX.Store.Core.EntityFramework.Enums;
using MELDADEX.Store.Core.EntityFramework.Extensions;
using MELDADEX.Store.Core.EntityFramework.Models;
using MELDADEX.Store.Core.EntityFramework.Services;
using MELDADEX.Store.PhysicalInventoryWpfDemo.Base;
using MELDADEX.Store.PhysicalInventoryWpfDemo.DataAccess.Enums;
using MELDADEX.Store.PhysicalInventoryWpfDemo.Models;
using MELDADEX.Store.PhysicalInventoryWpfDemo.Utilities;
using MELDADEX.Store.PhysicalInventoryWpfDemo.Views;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace MELDADEX.Store.PhysicalInventoryWpfDemo.ViewModels
{
    public class PhysicalInventoryViewModel : Base.BaseViewModel<PhysicalInventoryExtendedModel>
    {
        #region FIELDS

        private const string TabItemHeader = "Physical Inventory";
        /// <summary>
        /// Unfiltered cache filled by PopulateAllEntity; SearchValue filters this list instead of
        /// querying again, so it must be loaded before a search value is set.
        /// </summary>
        private IList<PhysicalInventoryExtendedModel> initializedPhysicalInventoryExtendedModelList;
        private int entryCount;
        private string databaseName;
        private string version;
        private MainViewModel mainViewModel;
        private RelayCommand newCommand;
        private RelayCommand editCommand;
        private RelayCommand copyCommand;
        private RelayCommand deleteCommand;
        private RelayCommand mergeCommand;
        private RelayCommand refreshCommand;
        private RelayCommand closeAllCommand;
        private bool canExecuteMerge;
        /// <summary>
        /// Multi-selection used by merge, delete and the Edit/Copy single-item checks; SelectedItem
        /// alone holds the focused row.
        /// </summary>
        private ObservableCollection<PhysicalInventoryExtendedModel> selectedItems;

        #endregion FIELDS

        #region CONSTRUCTOR

        /// <summary>
        /// mainViewModel may be null here, but edit, copy and merge reach
        /// MainViewModel.SheetTabViewModel through AddNewTabItem, so it must be set before those
        /// commands run.
        /// </summary>
        public PhysicalInventoryViewModel(MainViewModel mainViewModel = null)
        {
            this.mainViewModel = mainViewModel;
        }

        #endregion CONSTRUCTOR

        #region PROPERTIES

        #region Model Properties

        public MainViewModel MainViewModel
        {
            get => mainViewModel;
            set
            {
                mainViewModel = value;
                NotifyPropertyChanged(nameof(MainViewModel));
            }
        }

        public ObservableCollection<PhysicalInventoryExtendedModel> SelectedItems
        {
            get
            {
                // Created on first read so the CanExecute checks can read Count without a null
                // test.
                if (selectedItems == null)
                {
                    selectedItems = new ObservableCollection<PhysicalInventoryExtendedModel>();
                }

                return selectedItems;
            }
            set
            {
                selectedItems = value;
                NotifyPropertyChanged(nameof(SelectedItems));
            }
        }

        #endregion Model Properties

        public string DatabaseName
        {
            get
            {
                // Rebuilt on every read from the current settings, so switching offline mode shows
                // at once; for example server S and database D give S\D.
                if (RHSettingsBase.IsOfflineMode)
                {
                    databaseName = RHSettingsBase.OfflineServerName + "\\" + RHSettingsBase.OfflineDatabaseName;
                }
                else
                {
                    databaseName = RHSettingsBase.ServerName + "\\" + RHSettingsBase.DatabaseName;
                }

                return databaseName;
            }
        }

        public string Version
        {
            get
            {
                // An empty result is not cached, so when the executable is not found the file
                // system is checked again on every read.
                if (string.IsNullOrEmpty(version))
                {
                    version = GetStoreManagerVersion();
                }

                return version;
            }
        }

        public string Title => TabItemHeader;

        private string searchValue = string.Empty;

        public string SearchValue
        {
            get => searchValue;
            set
            {
                searchValue = value;

                // Matching ignores case and finds a substring: searching "ab" matches codes "AB-1"
                // and "xab". An empty value matches every entry, which is how Referesh shows the
                // whole list again.
                IEnumerable<PhysicalInventoryExtendedModel> physicalInventorySearch = initializedPhysicalInventoryExtendedModelList.Where(x => x.PhysicalInventoryModel.Code.ToLower().Contains(searchValue.ToLower()));
                EntityList = new ObservableCollection<PhysicalInventoryExtendedModel>(physicalInventorySearch.OrderByDescending(m => m.PhysicalInventoryModel.Id));
                // The count comes from the filtered sequence, so it shows matches rather than the
                // total.
                EntryCount = physicalInventorySearch.Count();
                NotifyPropertyChanged(nameof(SearchValue));
            }
        }

        public int EntryCount
        {
            get => entryCount;
            set
            {
                entryCount = value;
                NotifyPropertyChanged(nameof(EntryCount));
            }
        }

        #endregion PROPERTIES

        #region BECALLS

        public override void PopulateAllEntity()
        {
            base.PopulateAllEntity();

            IList<PhysicalInventoryModel> physicalInventories = MainFactory.Instance.SearchPhysicalInventory(string.Empty);
            // Every model is wrapped once here; filtering later reuses these same wrapper objects,
            // so the selection and open tabs keep pointing at them.
            initializedPhysicalInventoryExtendedModelList = physicalInventories.ToList().ConvertAll(x => new PhysicalInventoryExtendedModel(x));

            EntityList = new ObservableCollection<PhysicalInventoryExtendedModel>(initializedPhysicalInventoryExtendedModelList.OrderByDescending(m => m.PhysicalInventoryModel.Id));
            EntryCount = physicalInventories.Count();
        }

        #endregion BECALLS

        #region METHODS

        public void Referesh(object parameter = null)
        {
            // Reloads from the store first, then clearing SearchValue rebuilds EntityList from the
            // new cache with no filter.
            PopulateAllEntity();
            SearchValue = string.Empty;
        }

        #endregion METHODS

        #region COMMANDS

        public ICommand NewCommand
        {
            get
            {
                // Each command is created on first access and then reused, so bindings always get
                // the same instance.
                if (newCommand == null)
                {
                    newCommand = new RelayCommand(ExecuteNewCommand, CanExecuteNew);
                }

                return newCommand;
            }
        }

        public ICommand EditCommand
        {
            get
            {
                if (editCommand == null)
                {
                    editCommand = new RelayCommand(ExecuteEditCommand, CanExecuteEdit);
                }

                return editCommand;
            }
        }

        public ICommand CopyCommand
        {
            get
            {
                if (copyCommand == null)
                {
                    copyCommand = new RelayCommand(OnCopy, CanExecuteCopy);
                }

                return copyCommand;
            }
        }

        public ICommand DeleteCommand
        {
            get
            {
                if (deleteCommand == null)
                {
                    deleteCommand = new RelayCommand(OnDelete, CanExecuteDelete);
                }

                return deleteCommand;
            }
        }

        public ICommand MergeCommand
        {
            get
            {
                if (mergeCommand == null)
                {
                    mergeCommand = new RelayCommand(ExecuteMergeCommand, CanExecuteMerge);
                }

                return mergeCommand;
            }
        }

        public RelayCommand RefreshCommand
        {
            get
            {
                if (refreshCommand == null)
                {
                    refreshCommand = new RelayCommand(Referesh);
                }

                return refreshCommand;
            }
        }

        public RelayCommand CloseAllCommand
        {
            get
            {
                if (closeAllCommand == null)
                {
                    closeAllCommand = new RelayCommand(ExecuteCloseAllCommand);
                }

                return closeAllCommand;
            }
        }

        private bool canExecuteNew = true;
        private bool canExecuteEdit = true;
        private bool canExecuteCopy = true;
        private bool canExecuteDelete = true;

        private bool CanExecuteNew(object parameter)
        {
            // Only view-only mode blocks creating; the selection is not checked.
            canExecuteNew=!MainFactory.Instance.ViewOnly;
            return canExecuteNew;
        }

        private bool CanExecuteEdit(object parameter)
        {
            // Editing is not blocked by view-only mode; it needs a focused row and exactly one
            // selected item.
            canExecuteEdit =(SelectedItem != null) && (SelectedItems.Count == 1);
            return canExecuteEdit;
        }

        private bool CanExecuteCopy(object parameter)
        {
            canExecuteCopy = !MainFactory.Instance.ViewOnly && (SelectedItem != null) && (SelectedItems.Count == 1);
            return canExecuteCopy;
        }

        private bool CanExecuteDelete(object parameter)
        {
            canExecuteDelete = !MainFactory.Instance.ViewOnly && (SelectedItem != null);
            return canExecuteDelete;
        }

        private bool CanExecuteMerge(object parameter)
        {
            // Merging needs at least two selected inventories; whether they are open is checked
            // later, in ExecuteMergeCommand.
            canExecuteMerge = !MainFactory.Instance.ViewOnly && SelectedItems.Count >= 2;
            return canExecuteMerge;
        }

        private void OnCopy(object parameter = null)
        {
            // The copy runs only on Yes; any other answer leaves everything unchanged.
            if (System.Windows.MessageBox.Show(UXResources.CopyMessage, UXResources.CopyDialogCaption, System.Windows.MessageBoxButton.YesNo) == MessageBoxResult.Yes)
            {
                ExecuteCopyCommand();
            }
        }

        private void OnDelete(object parameter = null)
        {
            if (System.Windows.MessageBox.Show(UXResources.DeleteMessage, UXResources.DeleteDialogCaption, System.Windows.MessageBoxButton.YesNo) == MessageBoxResult.Yes)
            {
                ExecuteDeleteCommand();
            }
        }

        private void ExecuteNewCommand(object parameter = null)
        {
            // The create dialog gets this list view model so it can act on the list; ShowDialog
            // blocks until the dialog closes.
            CreatePhysicalInventoryCountView createPhysicalInventoryView = new CreatePhysicalInventoryCountView(new CreatePhysicalInventoryCountViewModel(MainViewModel, this));
            createPhysicalInventoryView.ShowDialog();

            NotifyPropertyChanged(nameof(CreatePhysicalInventoryCountViewModel));
        }

        /// <summary>
        /// async void so it can serve as a command handler; the busy flag is raised before the
        /// count view model is built on a worker thread.
        /// </summary>
        private async void ExecuteEditCommand(object parameter = null)
        {
            try
            {
                MainViewModel.BusyMessage = UXResources.APP_MSG_OPEN;
                MainViewModel.IsBusy = true;

                PhysicalInventoryCountViewModel physicalInventoryCountViewModel = null;

                await Task.Run(() =>
                {
                    physicalInventoryCountViewModel = new PhysicalInventoryCountViewModel(DataAccess.Enums.FormAction.Edit, SelectedItem, this);
                });

                // After the await the code runs again on the calling context, so the tab
                // collection is changed outside the worker thread.
                if (physicalInventoryCountViewModel != null)
                {
                    AddNewTabItem(physicalInventoryCountViewModel);
                }
            }
            finally
            {
                // Runs even when building the view model throws, so the busy indicator is always
                // cleared.
                MainViewModel.BusyMessage = string.Empty;
                MainViewModel.IsBusy = false;
            }

        }

        private void ExecuteCopyCommand()
        {
            //Individual Copy
            PhysicalInventoryModel physicalInventory = MainFactory.Instance.StoreEntityFramework.PhysicalInventoryService.Get(SelectedItem.PhysicalInventoryModel.Id);
            // The header is loaded again from the service and its entries attached, so the copy
            // starts from stored data rather than the list row.
            IList<PhysicalInventoryEntryModel> physicalInventoryEntries = MainFactory.Instance.GetPhysicalInventoryEntries(physicalInventory.Id);
            physicalInventory.PhysicalInventoryEntries = physicalInventoryEntries;

            // Id 0 and an empty Code mark the copy as a new, unsaved inventory; AddNewTabItem
            // therefore always opens it in a new tab instead of focusing the source tab.
            physicalInventory.Id = 0;
            physicalInventory.Code = string.Empty;
            physicalInventory.Status = Core.EntityFramework.Enums.PhysicalInventoryStatus.Open;
            physicalInventory.OpenTime = DateTime.Now;
            physicalInventory.LastRefresh = null;
            physicalInventory.CloseTime = null;

            foreach (var item in physicalInventory.PhysicalInventoryEntries)
            {
                // Counts are cleared so the copy keeps the item list but starts with nothing
                // counted.
                item.QuantityCounted = 0;
                item.CountTime = null;
            }

            PhysicalInventoryExtendedModel physicalInventoryExtendedModel = new PhysicalInventoryExtendedModel(physicalInventory);
            PhysicalInventoryCountViewModel physicalInventoryCountViewModel = new PhysicalInventoryCountViewModel(DataAccess.Enums.FormAction.Copy, physicalInventoryExtendedModel, this);

            AddNewTabItem(physicalInventoryCountViewModel);
        }

        private void ExecuteDeleteCommand()
        {
            // For each selected inventory its entries are deleted first, then the header row; the
            // reload afterwards rebuilds the list and clears the search.
            foreach (PhysicalInventoryExtendedModel item in SelectedItems)
            {
                MainFactory.Instance.StoreEntityFramework.PhysicalInventoryEntryService.Delete("PhysicalInventoryID = @PhysicalInventoryID",
                    new Models.BindingData<int>(item.PhysicalInventoryModel.Id));

                MainFactory.Instance.StoreEntityFramework.PhysicalInventoryService.Delete(item.PhysicalInventoryModel.Id, false);
            }

            Referesh();
        }

        private void ExecuteMergeCommand(object parameter = null)
        {
            //It means one of the physical inventory needs to be close.
            if (SelectedItems.FirstOrDefault(x => x.Status != Core.EntityFramework.Enums.PhysicalInventoryStatus.Open) != null)
            {
                System.Windows.MessageBox.Show(UXResources.MergeWarningMessage, UXResources.MergeWarningDialogCaption, System.Windows.MessageBoxButton.OK);
                return;
            }

            if (System.Windows.MessageBox.Show(UXResources.MergeMessage, UXResources.MergeDialogCaption, System.Windows.MessageBoxButton.YesNo)
                == MessageBoxResult.Yes)
            {
                List<PhysicalInventoryEntryModel> entries = new List<PhysicalInventoryEntryModel>();

                if (SelectedItems.Count > 0)
                {
                    IEnumerable<int> ids = SelectedItems.Select(x => x.PhysicalInventoryModel.Id);

                    // Entries for all selected inventories are fetched in one call and then split
                    // back to each inventory by PhysicalInventoryId.
                    IList<PhysicalInventoryEntryModel> allPhysicalInventoryEntries = MainFactory.Instance.GetPhysicalInventoryEntries(ids);

                    SelectedItems.Each(x => x.PhysicalInventoryModel.PhysicalInventoryEntries = allPhysicalInventoryEntries.Where(e => e.PhysicalInventoryId == x.PhysicalInventoryModel.Id).ToList());
                }

                // Entries are combined by ItemId. Example: A counts item 5 as 3 and B counts item
                // 5 as 4, giving one entry for item 5 with 7. The first entry seen for an item is
                // itself added to the merged list and changed in place.
                foreach (var item in SelectedItems)
                {
                    foreach (PhysicalInventoryEntryModel physicalInventoryEntry in item.PhysicalInventoryModel.PhysicalInventoryEntries)
                    {
                        PhysicalInventoryEntryModel existing = entries.FirstOrDefault(x => x.ItemId == physicalInventoryEntry.ItemId);
                        if (existing != null)
                        {
                            existing.QuantityCounted += physicalInventoryEntry.QuantityCounted;
                            // The later CountTime is kept; if either time is null the comparison
                            // is false, so the existing value stays.
                            existing.CountTime = physicalInventoryEntry.CountTime > existing.CountTime ? physicalInventoryEntry.CountTime : existing.CountTime;
                        }
                        else
                        {
                            entries.Add(physicalInventoryEntry);
                        }
                    }
                }

                // Id 0 marks the merged inventory as new; it receives a freshly generated code
                // instead of any source code.
                PhysicalInventoryModel physicalInventoryModel = new PhysicalInventoryModel()
                {
                    Id = 0,
                    Code = RefNumberHelper.GenerateRefNumber(),
                    PhysicalInventoryEntries = entries
                };

                // The merge opens at the earliest open time among its sources.
                physicalInventoryModel.OpenTime = SelectedItems.Min(x => x.PhysicalInventoryModel.OpenTime);
                physicalInventoryModel.LastRefresh = null;
                physicalInventoryModel.CloseTime = null;

                PhysicalInventoryExtendedModel physicalInventoryExtendedModel = new PhysicalInventoryExtendedModel(physicalInventoryModel);
                PhysicalInventoryCountViewModel physicalInventoryCountViewModel = new PhysicalInventoryCountViewModel(
                    DataAccess.Enums.FormAction.Copy,
                    physicalInventoryExtendedModel,
                    this);

                // Keeps a reference to the current selection collection so the sources can be
                // restored after the save.
                var sources = SelectedItems;
                physicalInventoryCountViewModel.OkCommand.Execute(null);

                // The sources are deleted only once the merged count is saved (it then has an Id).
                // The list's refresh after the save clears the selection, so they are selected again.
                if (physicalInventoryModel.Id == 0)
                {
                    return;
                }

                SelectedItems = sources;
                ExecuteDeleteCommand();

                // The saved merge becomes the focused row so the edit command opens it in a tab.
                SelectedItem = physicalInventoryExtendedModel;
                ExecuteEditCommand();
            }
        }

        private void ExecuteCloseAllCommand(object parameter = null)
        {
            // The new collection holds only the first tab, so every other tab closes at once
            // without any save prompt.
            if (MainViewModel != null && MainViewModel.SheetTabViewModel != null)
            {
                MainViewModel.SheetTabViewModel.TabItemCollection = new ObservableCollection<SelneRia.POS.Core.Shared.BaseClasses.BaseViewModel>()
                {
                    MainViewModel.SheetTabViewModel.TabItemCollection[0]
                };
            }
        }

        private void AddNewTabItem(PhysicalInventoryCountViewModel physicalInventoryCountViewModel)
        {
            // A copy without the first tab is searched, and every remaining tab is cast to
            // PhysicalInventoryCountViewModel, so those tabs are expected to be count views only.
            List<SelneRia.POS.Core.Shared.BaseClasses.BaseViewModel> clonedTabItemCollection = MainViewModel.SheetTabViewModel.TabItemCollection.ToList();
            clonedTabItemCollection.RemoveAt(0);

            PhysicalInventoryCountViewModel findPhysicalInventoryCountViewModel = clonedTabItemCollection.Cast<PhysicalInventoryCountViewModel>().FirstOrDefault(x => x.SelectedItem.PhysicalInventoryModel.Code.Equals(physicalInventoryCountViewModel.SelectedItem.PhysicalInventoryModel.Code));
            bool isExistInsheetTab = findPhysicalInventoryCountViewModel != null;

            if (MainViewModel != null)
            {
                // An empty code always opens a new tab, since unsaved copies and merges may share
                // that code. A known code already open focuses the existing tab instead of adding
                // a duplicate.
                if (string.IsNullOrEmpty(physicalInventoryCountViewModel.SelectedItem.PhysicalInventoryModel.Code) || !isExistInsheetTab)
                {
                    MainViewModel.SheetTabViewModel.TabItemCollection.Add(physicalInventoryCountViewModel);
                    MainViewModel.SheetTabViewModel.SelectedTabItem = physicalInventoryCountViewModel;
                    // The ribbon toolbar is pointed at the same count view that becomes the
                    // selected tab, in both branches.
                    MainViewModel.RibbonToolbarMenuViewModel.PhysicalInventoryCountViewModel = physicalInventoryCountViewModel;
                }
                else if (isExistInsheetTab)
                {
                    MainViewModel.SheetTabViewModel.SelectedTabItem = findPhysicalInventoryCountViewModel;
                    MainViewModel.RibbonToolbarMenuViewModel.PhysicalInventoryCountViewModel = findPhysicalInventoryCountViewModel;
                }
            }
        }

        #endregion COMMANDS

        private string GetStoreManagerVersion()
        {
            // Looks for the Store Manager exe in the parent of the folder holding the entry
            // assembly. Example: if the app runs from X\Tools, it checks X\MELDADEX Store
            // Manager.exe.
            string path = Path.Combine(Directory.GetParent(Path.GetDirectoryName(Assembly.GetEntryAssembly().Location)).FullName, "MELDADEX Store Manager.exe");

            if (File.Exists(path))
            {
                return FileVersionInfo.GetVersionInfo(path).FileVersion;
            }

            return string.Empty;
        }
    }
}
