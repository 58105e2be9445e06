/*
 * Exposes the AR-customer choice for a customer-creation view. IsArCustomer raises a change
 * notification and then OnIsArCustomerCheckChanged. IsEnableArCustomerCheckBox decides whether the
 * checkbox can be used. That decision reads an app-data record, fetched once and then cached,
 * whose first colon-separated field must be a positive integer.
 */
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Core.Shared.Contracts.Views;

namespace SelneRia.POS.Views.Dialogs.ViewModels
{
    public class CustomerARCreationViewModel : ValidatableViewModelBase, ICustomerARCreationViewModel
    {
        private bool _isARCustomer;
        private const int REC_ID = 101100001;
        private bool _arDataLoaded;
        private string _arData;

        /// <summary>
        /// Returns AR data from Appdata
        /// </summary>
        private string GetARData()
        {
            // The loaded flag is set even when no record is found. A missing record is therefore
            // looked up only once, and later calls return null.
            if (!_arDataLoaded)
            {
                IAppData appdata = Transaction.AppData_GetByID(REC_ID);
                if (appdata != null)
                {
                    _arData = appdata.Text;
                }
                _arDataLoaded = true;
            }
            return _arData;
        }
        #region Properties

        private bool _isEnableARCustomerCheckbox = true;
        public bool IsEnableArCustomerCheckBox
        {
            get
            {
                // Only changes to the stored flag raise a notification; changes to offline mode,
                // AccountID or the record do not refresh bindings on their own.
                return _isEnableARCustomerCheckbox && !Transaction.IsOfflineMode && AccountID == 0 && CanCreateARAccount();
            }
            set
            {
                if (_isEnableARCustomerCheckbox != value)
                {
                    _isEnableARCustomerCheckbox = value;
                    NotifyPropertyChanged("IsEnableArCustomerCheckBox");
                }
            }
        }

        public event System.EventHandler OnIsArCustomerCheckChanged;

        public bool IsArCustomer
        {
            get { return _isARCustomer; }
            set
            {
                if (_isARCustomer != value)
                {
                    _isARCustomer = value;
                    NotifyPropertyChanged("IsArCustomer");
                    // The event fires only on a real change, after the property notification.
                    if (OnIsArCustomerCheckChanged != null)
                    {
                        OnIsArCustomerCheckChanged(this, new System.EventArgs());
                    }

                }
            }
        }

        public int AccountID { get; set; }

        public string StatusMessage { get; set; }
        #endregion

        /// <summary>
        /// checks record in appdata to allow creating AR Account
        /// </summary>
        private bool CanCreateARAccount()
        {
            string ARData = GetARData();
            if (!string.IsNullOrEmpty(ARData))
            {
                // Example: text "1:x" yields "1" and returns true, and "0:x" returns false. A
                // first field that is not an integer makes Convert.ToInt32 throw.
                string[] Values = ARData.Split(':');
                if (Values.Length > 0)
                {
                    return System.Convert.ToInt32(Values[0]) > 0;
                }
            }
            return false;
        }
    }
}
