/*
 * Manages a customer's shipping addresses inside a dialog and picks one as the order's ship-to.
 * OnInit takes the customer from InitSelectShippingAddressControlArgs and loads its addresses. The
 * New, View Properties, Remove and Set Primary commands change only the in-memory collection, the
 * primary flag and a list of pending deletions. The edit form works on CurrentShippingAddress and
 * is committed into the collection by OKShippingAddress. The dialog's OK then deletes the pending
 * addresses, saves every changed address and the customer, sets the ship-to and closes. Nothing
 * reaches the transaction until that final OK, so Cancel leaves stored data as it was.
 */
using SelneRia.POS.Contracts;
using SelneRia.POS.Core.BaseDialogs;
using SelneRia.POS.Core.Shared;
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Commands;
using SelneRia.POS.Core.Shared.Contracts.Arguments;
using SelneRia.POS.Core.Shared.Contracts.Extensions;
using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Core.Shared.Enumerations;
using SelneRia.POS.Core.Shared.Extensions;
using SelneRia.POS.Core.Shared.Service.Logging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;

namespace SelneRia.POS.Views.Dialogs.ViewModels
{
    public class SelectShippingAddressViewModel : RHDialogViewModelBase
    {
        /// <summary>
        /// Holds addresses that were loaded from storage and later removed in the dialog. They are
        /// deleted only when the dialog's OK runs. Addresses created in this session are never
        /// added here.
        /// </summary>
        List<IShippingAddress> _deletedShippingAddressList = new List<IShippingAddress>();

        public SelectShippingAddressViewModel()
        {
            this._deletedShippingAddressList = new List<IShippingAddress>();
        }

        /// <summary>
        /// Reloads the customer's addresses through the transaction by customer ID, marks the
        /// primary one, and preselects the address that is the current ship-to. It does nothing
        /// when Customer is null.
        /// </summary>
        public void PopulateShippingAddress()
        {
            if (Customer != null)
            {
                Customer.ShippingAddressCollection = this.Transaction.ShippingAddress_GetCollectionByCustomerID(Customer.ID);

                if (Customer.ShippingAddressCollection != null && Customer.ShippingAddressCollection.Any())
                {
                    foreach (var item in Customer.ShippingAddressCollection)
                    {
                        // Sets every flag from PrimaryShipToID, so at most one loaded address is
                        // marked primary. If PrimaryShipToID is 0, none is marked, unless an
                        // address has ID 0.
                        item.IsPrimary = Customer.PrimaryShipToID == item.ID;
                    }
                }
                else
                {
                    // A null or empty result is replaced with an empty observable collection, so
                    // the later Add, Remove and foreach calls always have a collection to work on.
                    Customer.ShippingAddressCollection = new System.Collections.ObjectModel.ObservableCollection<IShippingAddress>();
                }

                if (Customer.ShipTo != null)
                {
                    // Matches by ID, not by reference. If two addresses share the ship-to ID,
                    // SingleOrDefault throws.
                    var shippingAddress = Customer.ShippingAddressCollection.SingleOrDefault(x => x.ID == Customer.ShipTo.ID);

                    if (shippingAddress != null)
                    {
                        SelectedShippingAddress = shippingAddress;
                    }
                }
            }
        }

        #region Properties

        public IShippingAddress SelectedShippingAddress
        {
            get
            {
                return _selectedShippingAddress;
            }
            set
            {
                _selectedShippingAddress = value;
                NotifyPropertyChanged("SelectedShippingAddress");
            }
        }

        public IShippingAddress CurrentShippingAddress
        {
            get
            {
                return _currentShippingAddress;
            }
            set
            {
                _currentShippingAddress = value;
                NotifyPropertyChanged("CurrentShippingAddress");
            }
        }

        public ICustomer Customer
        {
            get
            {
                return _customer;
            }

            set
            {
                _customer = value;
                NotifyPropertyChanged("Customer");
            }
        }

        public bool IsShowShippingAddressForm
        {
            get
            {
                return _isShowShippingAddressForm;
            }
            set
            {
                _isShowShippingAddressForm = value;
                NotifyPropertyChanged("IsShowShippingAddressForm");
            }
        }
        #endregion

        #region Fields
        private ICustomer _customer;
        private IShippingAddress _selectedShippingAddress;
        private bool _isShowShippingAddressForm = false;
        /// <summary>
        /// True while the form is editing a copy of an existing address (set by View Properties)
        /// rather than a new one. OKShippingAddress reads it to decide whether the copy replaces
        /// the selected original.
        /// </summary>
        private bool _viewShippingAddressProperty = false;
        private IShippingAddress _currentShippingAddress;
        private RelayCommand cancelShippingAddressCommand;
        #endregion

        #region Handles

        /// <summary>
        /// The customer must be set before PopulateShippingAddress runs. If the argument is not
        /// InitSelectShippingAddressControlArgs, Customer keeps its earlier value and may be null.
        /// </summary>
        protected override void OnInit(InitRHDialogArgument argument)
        {
            base.OnInit(argument);

            InitSelectShippingAddressControlArgs initArgs = argument as InitSelectShippingAddressControlArgs;
            if (initArgs != null)
            {
                Customer = initArgs.Customer;
            }

            PopulateShippingAddress();
        }

        protected override void OnExecuteOkCommand(object parameter)
        {
            // An address still open in the form is committed first, but only when its own OK would
            // be allowed. Otherwise the form contents are dropped.
            if (IsShowShippingAddressForm == true && CanExecuteOKShippingAddress(null))
            {
                OnOKShippingAddress(null);
            }
            //remove shipping
            if (_deletedShippingAddressList.Any())
            {
                foreach (var item in _deletedShippingAddressList)
                {
                    this.Transaction.ShippingAddress_Delete(item);
                }
            }
            // Only addresses whose model state is not None are saved. They are stamped with the
            // current time and the customer's ID first.
            foreach (IShippingAddress item in Customer.ShippingAddressCollection)
            {
                if (item.GetModelState() != ModelState.None)
                {
                    item.LastUpdated = DateTime.Now;
                    item.CustomerID = Customer.ID;
                    Transaction.ShippingAddress_Save(item);
                }

                // Reads item.ID after ShippingAddress_Save, so the primary ID recorded is whatever
                // the item holds once it has been saved.
                if (item.IsPrimary == true)
                {
                    Customer.PrimaryShipToID = item.ID;
                }
            }

            //Create a order want to select customer shipping to, it required save custome to create customerID for existing shipping
            Transaction.Customer_Save(Customer, false, false);
            // Save customer selected shipping
            if (SelectedShippingAddress != null)
            {
                // With no selection, the order's ship-to is left unchanged.
                this.Transaction.Customer_SetShipTo(SelectedShippingAddress);
            }

            // Closes with a null result, where Cancel elsewhere passes false and OK passes true.
            Close(null);

            if (TransactionViewModel.IsDashboardVisible)
            {
                TransactionViewModel.IsDashboardVisible = false;
            }
        }
        #endregion

        #region Handle Commands

        #region Cancel Shipping Address
        public ICommand CancelShippingAddressCommand
        {
            get
            {
                if (this.cancelShippingAddressCommand == null)
                {
                    // Each command is built on first access and then reused. The execute and
                    // can-execute delegates point at the handler pair below.
                    cancelShippingAddressCommand = new RelayCommand(
                        (param) => this.OnCancelShippingAddress(param),
                        (param) => this.CanExecuteCancelShippingAddress(param));
                }
                return cancelShippingAddressCommand;
            }
        }

        public void OnCancelShippingAddress(object parameter)
        {
            // Drops the form's working object and leaves edit mode. Because View Properties edits
            // a copy, the listed address is unchanged.
            CurrentShippingAddress = null;
            _viewShippingAddressProperty = false;
            IsShowShippingAddressForm = false;
        }

        private bool CanExecuteCancelShippingAddress(object parameter)
        {
            return true;
        }
        #endregion

        #region OK Shipping Address
        private RelayCommand okShippingAddressCommand;
        public ICommand OKShippingAddressCommand
        {
            get
            {
                if (this.okShippingAddressCommand == null)
                {
                    okShippingAddressCommand = new RelayCommand(
                        (param) => this.OnOKShippingAddress(param),
                        (param) => this.CanExecuteOKShippingAddress(param));
                }

                return okShippingAddressCommand;
            }
        }

        /// <summary>
        /// Commits the form into the collection. In edit mode the copy replaces the selected
        /// original. In new mode the address is appended. Either way the committed address becomes
        /// the selection and the primary flags are made consistent.
        /// </summary>
        public void OnOKShippingAddress(object parameter)
        {
            // Rejects the form only when all ten listed fields are blank or whitespace. Company is
            // not among them, so an address with only a company name is still rejected. A single
            // filled field, such as Zip, is enough to pass.
            if (string.IsNullOrWhiteSpace(CurrentShippingAddress.Name)
            && string.IsNullOrWhiteSpace(CurrentShippingAddress.Address2)
            && string.IsNullOrWhiteSpace(CurrentShippingAddress.Address)
            && string.IsNullOrWhiteSpace(CurrentShippingAddress.City)
            && string.IsNullOrWhiteSpace(CurrentShippingAddress.Country)
            && string.IsNullOrWhiteSpace(CurrentShippingAddress.EmailAddress)
            && string.IsNullOrWhiteSpace(CurrentShippingAddress.FaxNumber)
            && string.IsNullOrWhiteSpace(CurrentShippingAddress.PhoneNumber)
            && string.IsNullOrWhiteSpace(CurrentShippingAddress.State)
            && string.IsNullOrWhiteSpace(CurrentShippingAddress.Zip))
            {
                // Shows the blank-field message and returns before any change is made, so the form
                // stays open.
                SelvaRel.Show(
                    SharedConstants.CUSTOMER_ACTION_FIELDMUSTNOTBEBLANKORCONTAINONLYSPACES_MESSAGE,
                    SharedConstants.GLOBAL_RMHPOS_TITLE, 
                    MessageBoxButton.OK, MessageBoxImage.Exclamation, false);
                return;
            }

            if (_viewShippingAddressProperty)
            {
                // remove selected one
                Customer.ShippingAddressCollection.Remove(SelectedShippingAddress);
                // When the copy differs from the original and was not created in this session, it
                // is marked ModifiedModel so that the dialog's OK saves it.
                if (!Object.Equals(CurrentShippingAddress, SelectedShippingAddress))
                {
                    if (CurrentShippingAddress.GetModelState() != ModelState.NewModel)
                    {
                        CurrentShippingAddress.SetModelState(ModelState.ModifiedModel);
                    }
                }
                SelectedShippingAddress = null;
                _viewShippingAddressProperty = false;
            }
            // New shipping address with ok behavior
            Customer.ShippingAddressCollection.Add(CurrentShippingAddress);
            // The address just committed becomes the selection, so the primary check below applies
            // to it.
            SelectedShippingAddress = CurrentShippingAddress;

            foreach (var item in Customer.ShippingAddressCollection)
            {
                // Every address in the collection, not only the committed one, has Country and
                // State passed through Truncate(20).
                item.Country = item.Country.Truncate(20);
                item.State = item.State.Truncate(20);
            }
            // A committed address flagged primary clears the flag on all others and takes
            // PrimaryShipToID, keeping a single primary.
            if (SelectedShippingAddress.IsPrimary == true)
            {
                foreach (IShippingAddress item in Customer.ShippingAddressCollection)
                {
                    item.IsPrimary = false;
                }
                Customer.PrimaryShipToID = SelectedShippingAddress.ID;
                SelectedShippingAddress.IsPrimary = true;
            }
            if (Customer.ShippingAddressCollection != null)
            {
                // If no address is primary after the commit, for example because the primary was
                // edited to unflag it, PrimaryShipToID is reset to 0.
                if (!Customer.ShippingAddressCollection.Any(x => x.IsPrimary == true))
                {
                    Customer.PrimaryShipToID = 0;
                }
            }
            IsShowShippingAddressForm = false;
        }

        /// <summary>
        /// With nothing selected, OK is always allowed, which covers a brand-new address. With a
        /// selection, it is allowed only when the form object differs from the selection by Equals
        /// or in IsPrimary, and the transaction is not offline.
        /// </summary>
        private bool CanExecuteOKShippingAddress(object parameter)
        {
            if (SelectedShippingAddress != null)
            {
                if (CurrentShippingAddress != null && SelectedShippingAddress != null)
                {
                    if(!Object.Equals(CurrentShippingAddress, SelectedShippingAddress) ||
                        CurrentShippingAddress.IsPrimary != SelectedShippingAddress.IsPrimary)
                    {
                        return !Transaction.IsOfflineMode;
                    }
                }
                // The same object with the same primary flag, or no form object at all, gives
                // false.
                return false;
            }
            return true;
        }
        #endregion

        #region New Shipping Address

        private RelayCommand newShippingAddressCommand;
        public ICommand NewShippingAddressCommand
        {
            get
            {
                if (this.newShippingAddressCommand == null)
                {
                    newShippingAddressCommand = new RelayCommand(
                        (param) => this.OnNewShippingAddress(param),
                        (param) => this.CanExecuteNewShippingAddress(param));
                }

                return newShippingAddressCommand;
            }
        }

        public void OnNewShippingAddress(object parameter)
        {
            // The billing-information prompt appears only when the customer has no addresses yet.
            // Otherwise a blank address is created directly.
            if (Customer.ShippingAddressCollection == null || !Customer.ShippingAddressCollection.Any())
            {
                Customer.ShippingAddressCollection = new System.Collections.ObjectModel.ObservableCollection<IShippingAddress>();

                MessageBoxResult useBillingResult = SelvaRel.Show(
                    SharedConstants.CUSTOMER_ACTION_USEEXISTINGBILLINGINFORMATION_MESSAGE, 
                    SharedConstants.GLOBAL_RMHPOS_TITLE,
                    MessageBoxButton.YesNo, MessageBoxImage.Asterisk, false);
                if (useBillingResult == MessageBoxResult.Yes)
                {
                    // On Yes, the new address is prefilled from the customer's billing fields. The
                    // name joins first and last name with a space, so "Ana" and "Lee" give "Ana
                    // Lee".
                    IShippingAddress newShippingAddress = Transaction.ShippingAddress_Create(Customer);

                    //temporary assignment of ID to avoid item overwrite in the list collection
                    newShippingAddress.CustomerID = Customer.ID;
                    newShippingAddress.HQID = 0;
                    newShippingAddress.StoreID = this.Configuration.StoreID;

                    newShippingAddress.Address = Customer.Address;
                    newShippingAddress.Address2 = Customer.Address2;
                    newShippingAddress.City = Customer.City;
                    newShippingAddress.Company = Customer.Company;
                    newShippingAddress.EmailAddress = Customer.EmailAddress;
                    newShippingAddress.FaxNumber = Customer.FaxNumber;
                    newShippingAddress.Country = Customer.Country;
                    newShippingAddress.Name = Customer.FirstName + " " + Customer.LastName;
                    newShippingAddress.PhoneNumber = Customer.PhoneNumber;
                    newShippingAddress.State = Customer.State;
                    newShippingAddress.Zip = Customer.Zip;
                    CurrentShippingAddress = newShippingAddress;
                }
                else
                {
                    CurrentShippingAddress = Transaction.ShippingAddress_Create(Customer);
                }
            }
            else
            {
                CurrentShippingAddress = Transaction.ShippingAddress_Create(Customer);
            }

            // All three paths end here. Marking the address NewModel keeps it out of the
            // pending-deletion list if it is removed later and lets the dialog's OK save it. It
            // joins the collection only when OKShippingAddress runs.
            CurrentShippingAddress.SetModelState(ModelState.NewModel);
            CurrentShippingAddress.CustomerID = Customer.ID;
            CurrentShippingAddress.HQID = 0;

            IsShowShippingAddressForm = true;
        }

        private bool CanExecuteNewShippingAddress(object parameter)
        {
            return !Transaction.IsOfflineMode;
        }
        #endregion

        #region Remove Shipping Address

        private RelayCommand removeShippingAddressCommand;
        public ICommand RemoveShippingAddressCommand
        {
            get
            {
                if (this.removeShippingAddressCommand == null)
                {
                    removeShippingAddressCommand = new RelayCommand(
                        (param) => this.OnRemoveShippingAddress(param),
                        (param) => this.CanExecuteRemoveShippingAddress(param));
                }

                return removeShippingAddressCommand;
            }
        }

        /// <summary>
        /// Addresses already stored go to the pending-deletion list, while ones created in this
        /// session simply disappear. Removing the primary resets PrimaryShipToID to 0, and no other
        /// address is promoted.
        /// </summary>
        public void OnRemoveShippingAddress(object parameter)
        {
            if (SelectedShippingAddress != null)
            {
                if(SelectedShippingAddress.GetModelState() != ModelState.NewModel)
                {
                    _deletedShippingAddressList.Add(SelectedShippingAddress);
                }
                if (SelectedShippingAddress.IsPrimary == true)
                {
                    Customer.PrimaryShipToID = 0;
                }
                Customer.ShippingAddressCollection.Remove(SelectedShippingAddress);
            }
        }

        private bool CanExecuteRemoveShippingAddress(object parameter)
        {
            return SelectedShippingAddress != null && !Transaction.IsOfflineMode;
        }
        #endregion

        #region View Properties Shipping Address

        private RelayCommand viewPropertiesShippingAddressCommand;
        public ICommand ViewPropertiesShippingAddressCommand
        {
            get
            {
                if (this.viewPropertiesShippingAddressCommand == null)
                {
                    viewPropertiesShippingAddressCommand = new RelayCommand(
                        (param) => this.OnViewPropertiesShippingAddress(param),
                        (param) => this.CanExecuteViewPropertiesShippingAddress(param));
                }

                return viewPropertiesShippingAddressCommand;
            }
        }

        /// <summary>
        /// Opens the form on a fresh object filled by CopyFrom from the selection, so edits touch
        /// the list only when OKShippingAddress swaps the copy in.
        /// </summary>
        public void OnViewPropertiesShippingAddress(object parameter)
        {
            if (SelectedShippingAddress != null)
            {
                IsShowShippingAddressForm = true;
                _viewShippingAddressProperty = true;
                CurrentShippingAddress = Transaction.ShippingAddress_Create(Customer);
                CurrentShippingAddress.CopyFrom(SelectedShippingAddress);
                CurrentShippingAddress.NotifyAll();
            }
        }

        private bool CanExecuteViewPropertiesShippingAddress(object parameter)
        {
            return SelectedShippingAddress != null;
        }
        #endregion

        #region Set Primary Shipping Address
        private RelayCommand setPrimaryShippingAddressCommand;
        public ICommand SetPrimaryShippingAddressCommand
        {
            get
            {
                if (this.setPrimaryShippingAddressCommand == null)
                {
                    setPrimaryShippingAddressCommand = new RelayCommand(
                        (param) => this.OnSetPrimaryShippingAddress(param),
                        (param) => this.CanExecuteSetPrimaryShippingAddress(param));
                }

                return setPrimaryShippingAddressCommand;
            }
        }

        /// <summary>
        /// Clears every flag before setting the selected one, so only one address is primary.
        /// PrimaryShipToID is saved with the customer on the dialog's OK.
        /// </summary>
        public void OnSetPrimaryShippingAddress(object parameter)
        {
            if (SelectedShippingAddress != null)
            {
                foreach (IShippingAddress item in Customer.ShippingAddressCollection)
                {
                    item.IsPrimary = false;
                }
                Customer.PrimaryShipToID = SelectedShippingAddress.ID;
                SelectedShippingAddress.IsPrimary = true;
            }
        }

        /// <summary>
        /// Requires a selection and is disabled in offline mode, like New and Remove.
        /// </summary>
        private bool CanExecuteSetPrimaryShippingAddress(object parameter)
        {
            return SelectedShippingAddress != null && !Transaction.IsOfflineMode;
        }
        #endregion

        #endregion
    }

}
