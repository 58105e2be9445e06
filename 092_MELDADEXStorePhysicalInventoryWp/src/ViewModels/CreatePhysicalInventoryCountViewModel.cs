/*
 * Backs the new-count dialog. Two caption dictionaries feed the choice lists, and the constructor
 * preselects their first entries. Create builds a PhysicalInventoryCountViewModel from this
 * object's choices and from the owned GroupSelectionViewModel. When a MainViewModel is present,
 * Create also adds the count as a sheet tab, selects it and hands it to the ribbon. Both commands
 * end by raising RequestClose, which the window uses to close itself: the result is true after
 * Create and null after Cancel.
 */
using MELDADEX.Store.PhysicalInventoryWpfDemo.DataAccess.Enums;
using MELDADEX.Store.PhysicalInventoryWpfDemo.Enums;
using SelneRia.POS.Core.Shared.Commands;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;

namespace MELDADEX.Store.PhysicalInventoryWpfDemo.ViewModels
{
    /// <summary>
    /// The new-count window: which items the count holds (by group, none for manual entry, by filter,
    /// or those last counted before a date) and whether inactive items are left out. Create opens the
    /// new count as a tab of the sheet.
    /// </summary>
    public class CreatePhysicalInventoryCountViewModel : SelneRia.POS.Core.Shared.BaseClasses.BaseViewModel
    {
        /// <summary>
        /// This may be null. Create checks it before touching the sheet or the ribbon, so without
        /// it the count is built but never shown.
        /// </summary>
        private readonly MainViewModel mainViewModel;
        /// <summary>
        /// This is passed into every count that Create builds; this view model itself never reads
        /// it.
        /// </summary>
        private readonly PhysicalInventoryViewModel physicalInventoryViewModel;
        /// <summary>
        /// Both commands are created on first access to their properties and then reused, so every
        /// binding gets the same instance.
        /// </summary>
        private RelayCommand createCommand;
        private RelayCommand cancelCommand;

        /// <summary>
        /// The payload is true when Create ran and null on Cancel. A listener that needs to know
        /// whether a count was made must test for true, not for non-null.
        /// </summary>
        public event EventHandler<object> RequestClose;

        public CreatePhysicalInventoryCountViewModel(MainViewModel mainViewModel, PhysicalInventoryViewModel physicalInventoryViewModel)
        {
            this.mainViewModel = mainViewModel;
            this.physicalInventoryViewModel = physicalInventoryViewModel;
            // Property initializers run before the constructor body, so both dictionaries are
            // already filled when First() is called here and cannot throw on an empty sequence.
            // The entry chosen is whichever one the dictionary enumerates first.
            SelectedGenerationSelectionItem = GenerationSelectionDictionary.First();
            SelectedInactiveItemFilter = InactiveItemFilterDictionary.First();
        }

        /// <summary>
        /// Each key is the option the count uses and each value is the caption shown for it. The
        /// selected item must be one of these pairs for the choice list to show it as selected.
        /// </summary>
        public Dictionary<GenerationSelectionOption, string> GenerationSelectionDictionary { get; } = new Dictionary<GenerationSelectionOption, string>
        {
            { GenerationSelectionOption.For_All_Items, "Items of a group" },
            { GenerationSelectionOption.For_Manual_Entry_Items, "No items (manual entry)" },
            { GenerationSelectionOption.For_Specified_Filter, "Items of a filter" },
            { GenerationSelectionOption.For_Specified_Date, "Items last counted before a date" }
        };

        public Dictionary<InactiveItemFilterOption, string> InactiveItemFilterDictionary { get; } = new Dictionary<InactiveItemFilterOption, string>
        {
            { InactiveItemFilterOption.None, "Include inactive items" },
            { InactiveItemFilterOption.ExcludeInactive, "Exclude inactive items" },
            { InactiveItemFilterOption.ExcludeInactiveWhereQuantityEqualsZero, "Exclude inactive items without stock" }
        };

        /// <summary>
        /// This is a plain auto-property with no NotifyPropertyChanged call, so a value set from
        /// code is not pushed back to the view.
        /// </summary>
        public KeyValuePair<GenerationSelectionOption, string> SelectedGenerationSelectionItem { get; set; }

        public KeyValuePair<InactiveItemFilterOption, string> SelectedInactiveItemFilter { get; set; }

        /// <summary>
        /// This is captured once at construction as today's midnight, not the current time, and it
        /// stays that way until the user changes it.
        /// </summary>
        public DateTime LastCountedSelectedDate { get; set; } = DateTime.Today;

        /// <summary>
        /// Building this child runs its constructor, which queries departments, categories and
        /// suppliers. Opening this dialog therefore costs three database reads.
        /// </summary>
        public GroupSelectionViewModel GroupSelectionViewModel { get; } = new GroupSelectionViewModel();

        public FilterSpecificationViewModel FilterSpecificationViewModel { get; } = new FilterSpecificationViewModel();

        public ICommand CreateCommand => createCommand ?? (createCommand = new RelayCommand(ExecuteCreateCommand));

        public ICommand CancelCommand => cancelCommand ?? (cancelCommand = new RelayCommand(p => RequestClose?.Invoke(this, null)));

        /// <summary>
        /// Builds the new count from the choices and opens it as the active tab.
        /// </summary>
        public PhysicalInventoryCountViewModel Create()
        {
            // The count receives this object and the group choices by reference, so it reads the
            // selections as they stand when it is built.
            var count = new PhysicalInventoryCountViewModel(physicalInventoryViewModel, GroupSelectionViewModel, this);
            if (mainViewModel != null)
            {
                // The count is added before it is selected, so the sheet selects an item it
                // already holds.
                mainViewModel.SheetTabViewModel.TabItemCollection.Add(count);
                mainViewModel.SheetTabViewModel.SelectedTabItem = count;
                mainViewModel.RibbonToolbarMenuViewModel.PhysicalInventoryCountViewModel = count;
            }
            return count;
        }

        private void ExecuteCreateCommand(object parameter)
        {
            // Create runs before RequestClose so the new tab already exists when the window
            // closes. The count that Create returns is not used here.
            Create();
            RequestClose?.Invoke(this, true);
        }
    }
}
