/*
 * Dialog view model for entering the central server URL. The OK command is enabled only for an
 * absolute http or https address. Executing it checks that the server answers before it saves the
 * address to the extension settings and closes the dialog.
 */
using MELDADEX.Central.POS.Extension.Transaction.Helpers;
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Service.Logging;
using System;
using System.Threading.Tasks;

namespace MELDADEX.Central.POS.Extension.Transaction.ViewModels
{
    public class ConfigMELDEZOServerViewModel : RHDialogViewModelBase
    {
        private string _url;
        private string _error;

        public string Url
        {
            get { return _url; }
            set
            {
                _url = value;
                NotifyPropertyChanged("Url");
            }
        }

        public string Error
        {
            get { return _error; }
            set
            {
                _error = value;
                NotifyPropertyChanged("Error");
            }
        }


        /// <summary>
        /// Blocks until the health check against the typed URL finishes. Only a successful check
        /// stores the URL, closes with a true result and then hides the dashboard if it is shown.
        /// On failure an error is logged and the dialog stays open, so the user can edit the
        /// address and try again.
        /// </summary>
        protected override void OnExecuteOkCommand(object parameter)
        {
            var result = Task.Run(async () =>
            {
                return await ApiConsumerHelper.TestServerHealth(Url);
            }).Result;
            if (result)
            {
                MELDADEXCentralExtensionSettings.MELDEZOServerUrl = Url;
                Close(true);

                if (TransactionViewModel.IsDashboardVisible)
                    TransactionViewModel.IsDashboardVisible = false;
            }
            else
            {
                Logger.WriteError("TransactionTime");
            }
        }


        protected override bool OnCanExecuteOkCommand(object parameter)
        {
            if (string.IsNullOrWhiteSpace(Url))
            {
                Error = string.Empty;
                return false;
            }

            Uri uriResult;
            bool checkUri = Uri.TryCreate(Url, UriKind.Absolute, out uriResult) 
                && (uriResult.Scheme == Uri.UriSchemeHttp || uriResult.Scheme == Uri.UriSchemeHttps);

            if (!checkUri)
            {
                Error = "Not a valid URL";
                return false;
            }

            Error = string.Empty;
            return true;
        }
    }
}
