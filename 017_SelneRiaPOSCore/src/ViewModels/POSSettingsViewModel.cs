/*
 * Edits the point-of-sale settings for a settings view: register number, e-receipt use, web
 * services address and hosted port. Load copies them from the settings store. When no web services
 * address is stored, Load fills in one built from the machine's first IPv4 address. The setters
 * mark the model dirty, which enables SaveCommand, and Save writes the values back and clears the
 * flag. The register number is read and written through RHSettingsBase, and the other three values
 * through RHSettings.
 */
using System;
using System.Linq;
using System.ComponentModel;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Windows.Input;
using SelneRia.POS.Core.Shared;
using SelneRia.POS.Core.Shared.Commands;
using SelneRia.POS.Core.Shared.Helpers;
using SelneRia.POS.Core.Shared.Service.Logging;

namespace SelneRia.POS.Core.ViewModels
{
    public class POSSettingsViewModel : INotifyPropertyChanged
    {
        private int _registerNumber;
        private bool _useEReceipt;
        private string _webSevicesAddress;
        private string _hostedPort;
        private string _errorMessage;
        /// <summary>
        /// Gates SaveCommand. It is set by every setting setter, even for an unchanged value, and
        /// cleared by Save and at the end of Load.
        /// </summary>
        private bool _isDirty;
        private RelayCommand _saveCommand;

        public int RegisterNumber
        {
            get { return _registerNumber; }
            set
            {
                _registerNumber = value;
                IsDirty = true;
                NotifyPropertyChanged("RegisterNumber");
            }
        }

        public bool UseEReceipt
        {
            get { return _useEReceipt; }
            set
            {
                _useEReceipt = value;
                IsDirty = true;
                NotifyPropertyChanged("UseEReceipt");
            }
        }

        public string WebSevicesAddress
        {
            get { return _webSevicesAddress; }
            set
            {
                _webSevicesAddress = value;
                IsDirty = true;
                NotifyPropertyChanged("WebSevicesAddress");
            }
        }

        public string HostedPort
        {
            get { return _hostedPort; }
            set
            {
                _hostedPort = value;
                IsDirty = true;
                NotifyPropertyChanged("HostedPort");
            }
        }

        public string ErrorMessage
        {
            get { return _errorMessage; }
            set
            {
                _errorMessage = value;
                NotifyPropertyChanged("ErrorMessage");
            }
        }

        public bool IsDirty
        {
            get { return _isDirty; }
            set
            {
                _isDirty = value;
                NotifyPropertyChanged("IsDirty");
            }
        }

        #region Command implementation

        public ICommand SaveCommand
        {
            get
            {
                if (this._saveCommand == null)
                {
                    this._saveCommand = new RelayCommand(this.SaveSettings, this.CanExecuteSaveSettings);
                }
                return this._saveCommand;
            }
        }

        public bool CanExecuteSaveSettings(object parameter)
        {
            return this.IsDirty;
        }

        public void SaveSettings(object parameter)
        {
            Save();
        }

        #endregion

        private void Save()
        {
            try
            {
                // The register number is kept on RHSettingsBase, unlike the other three values
                // here, and Load reads it back from the same place.
                RHSettingsBase.RegisterNumber = this.RegisterNumber;
                RHSettings.UseEReceipt = this.UseEReceipt;
                RHSettings.WebSevicesAddress = this.WebSevicesAddress;
                RHSettings.HostedPort = this.HostedPort;
                // Cleared only after all four writes succeed; an exception leaves the model dirty
                // and is only logged.
                this.IsDirty = false;
            }
            catch (Exception ex)
            {
                Logger.WriteException(ex);
            }
        }

        public void Load()
        {
            this.RegisterNumber = RHSettingsBase.RegisterNumber;
            this.UseEReceipt = RHSettings.UseEReceipt;
            this.WebSevicesAddress = RHSettings.WebSevicesAddress;
            this.HostedPort = RHSettings.HostedPort;

            // Both a null and an empty stored address trigger the default.
            if (string.IsNullOrEmpty(this.WebSevicesAddress))
            {
                //set local ip of this pos instance as the default, if the field is empty
                var localIp = this.LocalIPAddress();
                // When there is no network or no IPv4 address, the field stays empty.
                if (localIp != null)
                {
                    this.WebSevicesAddress = "http://" + localIp.ToString();
                    RHSettings.WebSevicesAddress = this.WebSevicesAddress;
                }
            }

            // Clears the flag raised by the setters above, including the one raised by filling in
            // the default address.
            this.IsDirty = false;
        }


        private IPAddress LocalIPAddress()
        {
            // Returns null without a DNS lookup when no network interface is available.
            if (!NetworkInterface.GetIsNetworkAvailable())
            {
                return null;
            }

            var host = Dns.GetHostEntry(Dns.GetHostName());
            // Resolves this machine's own host name and takes the first IPv4 address in the
            // returned list. IPv6 addresses are skipped, and the result is null if none of the
            // addresses is IPv4.
            return host.AddressList.FirstOrDefault(ip => ip.AddressFamily == AddressFamily.InterNetwork);
        }


        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        // Raises the PropertyChanged event
        private void NotifyPropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion

    }
}
