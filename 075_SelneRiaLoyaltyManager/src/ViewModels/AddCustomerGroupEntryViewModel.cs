/*
 * Dialog for adding customers to a customer group. It shows a filterable view of the customers
 * from LoyaltyTransactionModel and allows several to be selected. BuildModel turns a selected
 * customer into a CustomerGroupEntryModel carrying that customer's account number. Typing criteria
 * and running SearchItemCommand refreshes the view, whose filter matches the text against the
 * customer's contact fields. When the dialog closes, the loaded customer data is cleaned up before
 * the base deactivation runs.
 */
using System.ComponentModel;
using System.Windows.Data;
using System.Windows.Input;
using SelneRia.CustomExtension.Framework.Data;
using SelneRia.Loyalty.Common;
using SelneRia.Loyalty.Common.Models;
using SelneRia.Loyalty.Common.PosModels;
using SelneRia.Loyalty.Manager.Views;
using SelneRia.POS.Core.Shared.Commands;

namespace SelneRia.Loyalty.Manager.ViewModels
{
    public class AddCustomerGroupEntryViewModel : ManagerEditorDialogViewModelBase<CustomerGroupEntryModel>
    {
        public AddCustomerGroupEntryViewModel()
            : this(new AddCustomerGroupEntryView())
        {
        }

        public AddCustomerGroupEntryViewModel(AddCustomerGroupEntryView view)
            : base(view)
        {
            // Multiple selection is on from construction, so the single-selection branch in
            // OnExecuteSaveCommand is skipped unless the flag is changed later.
            SupportMultipleSelection = true;
        }

        #region Commands

        private ICommand searchItemCommand;
        public ICommand SearchItemCommand
        {
            get
            {
                if (searchItemCommand == null)
                    searchItemCommand = new DelegateCommand<object>(ExecuteSearchItemCommand);

                return searchItemCommand;
            }
        }

        #endregion

        #region Properties

        private ICollectionView items;
        public ICollectionView Items
        {
            get
            {
                if (items == null)
                {
                    // GetDefaultView returns the collection's shared default view, so the filter
                    // set here applies to every binding that uses that default view. The view is
                    // built once, and Refresh re-runs the filter on it.
                    items = CollectionViewSource.GetDefaultView(LoyaltyTransactionModel.GetCollection<CustomerModel>());
                    items.Filter = IsItemFilter;
                }

                return items;
            }
        }

        private string searchItemCriteria = string.Empty;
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

        /// <summary>
        /// Only written by ExecuteSearchItemCommand: true after a search, false after Clear.
        /// </summary>
        private bool isFilterActive;
        public bool IsFilterActive
        {
            get { return isFilterActive; }
            set
            {
                if (isFilterActive != value)
                {
                    isFilterActive = value;
                    OnPropertyChanged(() => IsFilterActive);
                }
            }
        }

        #endregion

        #region Overrides

        protected override void OnExecuteSaveCommand(object parameter)
        {
            // With single selection, the first selected customer's account number is copied into
            // InternalModel before the base save. An item that is not a CustomerModel is ignored.
            if (!SupportMultipleSelection && SelectedItems.Count > 0)
            {
                var item = SelectedItems[0] as CustomerModel;
                if (item != null)
                    InternalModel.AccountNumber = item.AccountNumber;
            }

            base.OnExecuteSaveCommand(parameter);
        }

        protected override CustomerGroupEntryModel BuildModel(object selectedItem)
        {
            // The base model is built first, but null is returned instead when the selected item
            // is not a CustomerModel.
            var model = base.BuildModel(selectedItem);

            var cardHolder = selectedItem as CustomerModel;
            if (cardHolder == null)
                return null;

            model.AccountNumber = cardHolder.AccountNumber;

            return model;
        }

        protected override void OnDeactive()
        {
            // Customer data is cleaned up before the base deactivation, not after.
            LoyaltyTransactionModel.CleanupData<CustomerModel>();
            base.OnDeactive();
        }

        #endregion

        #region Command Methods

        private void ExecuteSearchItemCommand(object parameter)
        {
            IsFilterActive = true;
            // A parameter whose ToString is "Clear" empties the criteria and resets
            // IsFilterActive. Any other call, including one with a null parameter, leaves the
            // filter marked active. Either way, Refresh re-applies IsItemFilter to all customers.
            if (parameter != null && parameter.ToString() == "Clear")
            {
                SearchItemCriteria = string.Empty;
                IsFilterActive = false;
            }

            Items.Refresh();
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Blank or whitespace criteria let every item through, while non-customer objects are
        /// rejected. Otherwise a customer passes if the lowercased criteria is a substring of any
        /// of ten lowercased fields. For example, "smi" matches LastName "Smith", and "02" matches
        /// a Zip of "60201".
        /// </summary>
        private bool IsItemFilter(object obj)
        {
            if (string.IsNullOrWhiteSpace(SearchItemCriteria))
                return true;

            var item = obj as CustomerModel;
            if (item == null)
                return false;

            var keyWord = SearchItemCriteria.ToLower();

            if (item.AccountNumber.ToLower().Contains(keyWord))
                return true;
            if (item.FirstName.ToLower().Contains(keyWord))
                return true;
            if (item.LastName.ToLower().Contains(keyWord))
                return true;
            if (item.Address.ToLower().Contains(keyWord))
                return true;
            if (item.City.ToLower().Contains(keyWord))
                return true;
            if (item.State.ToLower().Contains(keyWord))
                return true;
            if (item.Zip.ToLower().Contains(keyWord))
                return true;
            if (item.PhoneNumber.ToLower().Contains(keyWord))
                return true;
            if (item.EmailAddress.ToLower().Contains(keyWord))
                return true;
            if (item.Address2.ToLower().Contains(keyWord))
                return true;

            return false;
        }

        #endregion
    }
}
