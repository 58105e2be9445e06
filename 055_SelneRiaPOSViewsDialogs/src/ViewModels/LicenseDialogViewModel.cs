/*
 * Backs a license dialog that reports the state of the MELDEZOLicense singleton and lets the user
 * activate or deactivate it. The informational properties read the local license afresh on each
 * get and return an empty string when there is none, so the view shows current data whenever
 * bindings re-read them. Activation and a confirmed, successful deactivation both end by shutting
 * the application down with exit code 1, as does cancelling when no cashier is on the transaction.
 * UpdateLicenseInfo raises change notifications for the derived properties so bound views refresh.
 */
using SelneRia.POS.Core;
using SelneRia.POS.Core.BaseDialogs;
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Commands;
using SelneRia.POS.Models.Transaction;
using SelneRia.POS.Resources;
using System;
using System.Windows;

namespace SelneRia.POS.Views.Dialogs.ViewModels
{
    public class LicenseDialogViewModel : RHDialogViewModelBase
    {
        #region - Fields - 

        UICommand _activateCommand;
        UICommand _deactivateCommand;

        String _licenseKey;

        #endregion


        /// <summary>
        /// Initializes a new instance of the <see cref="LicenseDialogViewModel" /> class.
        /// </summary>
        #region Constructor - Destructor -
        public LicenseDialogViewModel() { }
        #endregion


        #region Interface Members - RHDialogViewModelBase

        /// <summary>
        /// Implements the <see cref="RHUIDialogBase"/> execute cancel command.
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        protected override void OnExecuteCancelCommand(object parameter)
        {
            // With no cashier on the transaction, cancel exits the application with code 1 instead
            // of closing; with one, the dialog closes with a true result.
            if (Transaction.Cashier == null)
            {
                Application.Current.Shutdown(1);
            }
            else
            {
                Close(true);
            }
        }

        /// <summary>
        /// Implements the <see cref="RHUIDialogBase"/> can execute cancel command.
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        /// <returns>True if can execute cancel command otherwise false.</returns>
        protected override bool OnCanExecuteCancelCommand(object parameter)
        {
            // Cancel stays enabled in every state, whether or not a license is present.
            return true;
        }

        #endregion


        #region - Properties -

        public MELDEZOLicense License { get { return MELDEZOLicense.Instance; } }

        /// <summary>
        /// Decides activity in three steps: no license manager gives false; when the manager
        /// reports online, the server license must exist and IsValid must not throw; when offline,
        /// having any local license is enough.
        /// </summary>
        public Boolean IsActiveLicense
        {
            get
            {
                Boolean isActiveLicense = false;
                var licenseManager = License.GetLicenseManager();
                if (licenseManager != null)
                {
                    if (licenseManager.IsOnline(false))
                    {
                        var license = License.GetLicense();
                        if (license != null)
                        {
                            try
                            {
                                // Only whether this call throws matters here; any exception counts
                                // as an inactive license.
                                license.IsValid();
                                isActiveLicense = true;
                            }
                            catch (Exception)
                            {
                                isActiveLicense = false;
                            }
                        }
                        else
                        {
                            isActiveLicense = false;
                        }
                    }
                    else
                    {
                        isActiveLicense = License.GetLocalLicense() != null;
                    }
                }
                return isActiveLicense;
            }
        }

        public String LicenseKey
        {
            get { return _licenseKey; }
            set
            {
                _licenseKey = value;
                NotifyPropertyChanged("LicenseKey");
            }
        }

        public String LicenseType
        {
            get
            {
                var type = "";
                var localLicense = License.GetLocalLicense();
                if (localLicense != null)
                {
                    // Full only for a perpetual license that is not a trial; a perpetual trial or
                    // any non-perpetual type is reported as Trial.
                    type = (localLicense.Type() == LicenseSpring.LicenseType.Perpetual && !localLicense.IsTrial()) ? "Full" : "Trial";
                }
                return type;
            }
        }

        public String DaysRemaining
        {
            get
            {
                var localLicense = License.GetLocalLicense();
                return (localLicense != null) ? localLicense.DaysRemaining().ToString() : String.Empty;
            }
        }

        public String ValidityPeriod
        {

            get
            {
                // Depends on LicenseType, so a full license shows Never without reading an expiry;
                // otherwise the date is formatted as two-digit day and month and four-digit year.
                if (LicenseType == "Full") return "Never";
                var localLicense = License.GetLocalLicense();
                return (localLicense != null) ? localLicense.ValidityPeriod().ToString("dd/MM/yyyy") : String.Empty;
            }

        }

        public String EmailID
        {
            get
            {
                var localLicense = License.GetLocalLicense();
                return (localLicense != null) ? localLicense.Owner().Email : String.Empty;
            }
        }

        public String Status
        {
            get
            {
                var localLicense = License.GetLocalLicense();
                return (localLicense != null) ? localLicense.Status().ToString() : String.Empty;
            }
        }

        public String ProductName
        {
            get
            {
                var localLicense = License.GetLocalLicense();
                // If GetProductDetails returns null the result is null rather than an empty
                // string.
                return (localLicense != null) ? localLicense.GetProductDetails()?.ProductName : String.Empty;
            }
        }

        public String HostName
        {
            get
            {
                // Unlike the local-license properties, this and IPAddress return null, not an
                // empty string, when no configuration is available.
                return License.GetConfiguration()?.Hostname;
            }
        }


        public String IPAddress
        {
            get
            {
                return License.GetConfiguration()?.LocalIp;
            }
        }

        #endregion

        #region - Commands -

        /// <summary>
        /// Gets the command that activates is as registering device.
        /// </summary>
        public UICommand ActivateCommand
        {
            get
            {
                if (_activateCommand == null)
                    _activateCommand = new UICommand(Execute_ActivateLicense);
                return _activateCommand;
            }
        }

        public UICommand DeactivateCommand
        {
            get
            {
                if (_deactivateCommand == null)
                    _deactivateCommand = new UICommand(Execute_DeactivateLicense);
                return _deactivateCommand;
            }
        }

        #endregion

        #region - CommandMethods -
        private void Execute_ActivateLicense(object obj)
        {
            // Activate reports failure as a non-empty error string; a null or empty result counts
            // as success.
            var error = License.Activate(_licenseKey);

            var message = "";

            if (String.IsNullOrEmpty(error))
            {
                try
                {
                    // After a successful activation the local license is checked; nothing here
                    // undoes the activation when the check fails, only the message shown changes.
                    License.GetLocalLicense().Check();
                }
                catch (Exception ex)
                {
                    // A MaxFloatingReachedException gets a dedicated resource message; any other
                    // exception shows its own text.
                    if(ex is LicenseSpring.MaxFloatingReachedException)
                    {
                        message = UXResources.License_Exceeded_The_Max_Simultaneous_User;
                    }
                    else
                    {
                        message = ex.Message;
                    }
                }


                if (String.IsNullOrEmpty(message))
                {
                    SelvaRel.Show(UXResources.License_Activated_Successfully, UXResources.License_Message_Title);
                }
                else
                {
                    SelvaRel.Show(message, UXResources.License_Message_Title);
                }
                // Reached whether or not the check passed, so every successful Activate call ends
                // the application.
                Application.Current.Shutdown(1);
            }
            else
            {
                // On activation failure the dialog is not closed, so another key can be entered.
                SelvaRel.Show(UXResources.Failed_Activate_License, UXResources.License_Message_Title);
            }

        }

        private void Execute_DeactivateLicense(object obj)
        {
            // Nothing happens unless the user answers Yes.
            var result = SelvaRel.Show(UXResources.License_Ask_For_Deactivate, UXResources.License_Message_Title, MessageBoxButton.YesNo);
            if (result == MessageBoxResult.Yes)
            {
                var errorDeactivate = License.Deactivate();
                // Shutdown needs both an empty error and IsActiveLicense re-evaluating to false;
                // if the license still reads as active, the failure message is shown even though
                // Deactivate reported no error.
                if (String.IsNullOrEmpty(errorDeactivate) && !IsActiveLicense)
                {
                    Application.Current.Shutdown(1);
                }
                else
                {
                    SelvaRel.Show(UXResources.Failed_Deactivate_License, UXResources.License_Message_Title);
                }
            }
        }

        private void UpdateLicenseInfo()
        {
            // None of the derived properties raise notifications on their own, so this tells
            // bindings to re-read each of them.
            NotifyPropertyChanged("IsActiveLicense");
            NotifyPropertyChanged("LicenseType");
            NotifyPropertyChanged("DaysRemaining");
            NotifyPropertyChanged("ValidityPeriod");
            NotifyPropertyChanged("EmailID");
            NotifyPropertyChanged("Status");
            NotifyPropertyChanged("ProductName");
            NotifyPropertyChanged("HostName");
            NotifyPropertyChanged("ExtIPAddress");
            NotifyPropertyChanged("IPAddress");
        }
        #endregion
    }
}
