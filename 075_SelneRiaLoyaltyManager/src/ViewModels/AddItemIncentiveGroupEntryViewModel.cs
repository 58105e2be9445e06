/*
 * Dialog view model for picking one or more items to add as entries of an incentive group. The
 * Items view wraps the item collection from LoyaltyTransactionModel and filters it through
 * IsItemFilter against SearchItemCriteria. The search command sets IsFilterActive and refreshes
 * that view; a "Clear" parameter empties the criteria first. BuildModel turns each chosen item
 * into an IncentiveGroupEntryModel keyed by the item's lookup code, and deactivation cleans up the
 * loaded item data.
 */
using System.Windows.Data;
using System.Windows.Input;
using SelneRia.CustomExtension.Framework.Data;
using SelneRia.Loyalty.Common.Models;
using SelneRia.Loyalty.Common.PosModels;
using SelneRia.Loyalty.Manager.Views;
using SelneRia.POS.Core.Shared.Commands;
using System.ComponentModel;

namespace SelneRia.Loyalty.Manager.ViewModels
{
    public class AddItemIncentiveGroupEntryViewModel : ManagerEditorDialogViewModelBase<IncentiveGroupEntryModel>
    {
        #region Fields
        private ICommand searchItemCommand;
        private ICollectionView items;
        private string searchItemCriteria = string.Empty;
        private bool isFilterActive;
        private bool showItem;
        #endregion

        #region Constructors
        public AddItemIncentiveGroupEntryViewModel()
            : this(new AddItemIncentiveGroupEntryView())
        { }

        public AddItemIncentiveGroupEntryViewModel(AddItemIncentiveGroupEntryView view)
            : base(view)
        {
            // Lets the base dialog accept more than one selected row, so several items can be
            // added in one pass.
            SupportMultipleSelection = true;
        }
        #endregion

        #region Properties

        public ICommand SearchItemCommand
        {
            get
            {
                // Created on first read and then reused, so every binding gets the same command
                // instance.
                return searchItemCommand ??
                       (searchItemCommand = new DelegateCommand<object>(ExecuteSearchItemCommand));
            }
        }

        public ICollectionView Items
        {
            get
            {
                if (items == null)
                {
                    // GetDefaultView hands back the default view of that collection, so the filter
                    // set here also applies wherever the same collection instance is bound through
                    // its default view.
                    items = CollectionViewSource.GetDefaultView(LoyaltyTransactionModel.GetCollection<ItemModel>());
                    // The filter is attached only once. Later changes to SearchItemCriteria take
                    // effect only when Refresh is called by the search command.
                    items.Filter = IsItemFilter;
                }
                return items;
            }
        }
        public string SearchItemCriteria
        {
            get { return searchItemCriteria; }
            set
            {
                if (searchItemCriteria != value)
                {
                    searchItemCriteria = value;
                    OnPropertyChanged("SearchItemCriteria");
                }
            }
        }

        public bool IsFilterActive
        {
            get { return isFilterActive; }
            set
            {
                if (isFilterActive != value)
                {
                    isFilterActive = value;
                    OnPropertyChanged("IsFilterActive");
                }
            }
        }

        public bool ShowItem
        {
            get { return showItem; }
            set
            {
                if (showItem != value)
                {
                    showItem = value;
                    OnPropertyChanged("ShowItem");
                }
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// The base builds the entry first. Anything that is not an ItemModel produces null. An
        /// entry names its item by lookup code only, with department and category set to empty
        /// strings rather than null.
        /// </summary>
        protected override IncentiveGroupEntryModel BuildModel(object selectedItem)
        {
            var result = base.BuildModel(selectedItem);

            var item = selectedItem as ItemModel;
            if (item == null)
                return null;

            result.ItemLookupCode = item.ItemLookupCode;
            result.DepartmentCode = string.Empty;
            result.CategoryCode = string.Empty;

            return result;
        }

        protected override void OnDeactive()
        {
            // Item data is cleaned up before the base deactivation runs.
            LoyaltyTransactionModel.CleanupData<ItemModel>();
            base.OnDeactive();
        }

        private void ExecuteSearchItemCommand(object parameter)
        {
            // Any parameter other than "Clear", null included, leaves the criteria as typed and
            // marks the filter active. With "Clear", the criteria is emptied and the flag is
            // reset, so the refresh shows every row again.
            IsFilterActive = true;
            if (parameter != null && parameter.ToString() == "Clear")
            {
                SearchItemCriteria = string.Empty;
                IsFilterActive = false;
            }

            Items.Refresh();
        }

        private bool IsItemFilter(object obj)
        {
            // Empty or whitespace criteria lets every object through, including ones that are not
            // ItemModel.
            if (string.IsNullOrWhiteSpace(SearchItemCriteria))
                return true;

            var model = obj as ItemModel;
            if (model == null)
                return false;

            // Matching is a case-insensitive substring test made by lower-casing both sides. For
            // example, "ABC" matches lookup code "xabc1". Fields are checked in the order lookup
            // code, alias, description, department name, category name, and the first hit wins.
            var temp = SearchItemCriteria.ToLower();
            if (model.ItemLookupCode.ToLower().Contains(temp))
                return true;

            if (model.Alias != null && model.Alias.ToLower().Contains(temp))
                return true;

            if (model.Description.ToLower().Contains(temp))
                return true;

            if (model.Department != null && model.Department.Name.ToLower().Contains(temp))
                return true;

            if (model.Category != null && model.Category.Name.ToLower().Contains(temp))
                return true;

            return false;
        }
        #endregion
    }
}
