/*
 * View model for the accounts-receivable part of customer creation. Setting AccountID decides
 * whether the customer counts as an AR customer and whether the AR checkbox stays enabled. Each
 * real change to IsArCustomer raises OnIsArCustomerCheckChanged, so listeners can react to the
 * checkbox. Every setter here notifies only when the value actually differs, which avoids
 * redundant bindings and repeated events.
 */
using MELDADEX.Central.POS.Extension.Transaction.Helpers;
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Contracts.Views;
using System;
using RestSharp;
namespace MELDADEX.Central.POS.Extension.Transaction.ViewModels
{
    public class CustomerARCreationViewModel : ValidatableViewModelBase, ICustomerARCreationViewModel
    {
        /// <summary>
        /// Fires after the IsArCustomer notification, and only when that flag really changes,
        /// whether the user ticks the box or AccountID sets it.
        /// </summary>
        public event EventHandler OnIsArCustomerCheckChanged;
        private bool _isEnableArCustomer;
        private bool _isArCustomer;
        private int _accountID;
        private string _statusMessage;

        public bool IsEnableArCustomerCheckBox {
            get { return _isEnableArCustomer; }
            set
            {
                if(_isEnableArCustomer != value)
                {
                    _isEnableArCustomer = value;
                    NotifyPropertyChanged("IsEnableArCustomerCheckBox");
                }
            }
        }

        public bool IsArCustomer {
            get { return _isArCustomer; }
            set
            {
                if (_isArCustomer != value)
                {
                    _isArCustomer = value;
                    NotifyPropertyChanged("IsArCustomer");
                    if (OnIsArCustomerCheckChanged != null)
                    {
                        OnIsArCustomerCheckChanged(this, new EventArgs());
                    }
                }
            } 
        }

        /// <summary>
        /// Setting a non-zero account marks the customer as AR before AccountID itself is
        /// announced, so the check-changed event fires first.
        /// </summary>
        public int AccountID {
            get { return _accountID; }
            set
            {
                if (_accountID != value)
                {
                    _accountID = value;
                    this.IsArCustomer = (_accountID != 0);
                    // The new state is ANDed with the checkbox's current state, so this setter can
                    // only disable the box, never enable it. For example, AccountID 42 disables
                    // it, and going back to 0 leaves it disabled. Offline mode also disables it.
                    IsEnableArCustomerCheckBox = (_isEnableArCustomer && _accountID == 0 && !this.Transaction.IsOfflineMode);
                    NotifyPropertyChanged("AccountID");
                }
            }
        }

        public string StatusMessage {
            get { return _statusMessage; }
            set
            {
                if(_statusMessage != value)
                {
                    _statusMessage = value;
                    NotifyPropertyChanged("StatusMessage");
                }
            }
        }

        RestClient client = new RestClient();

        public CustomerARCreationViewModel()
        {

        }
    }
}
