/*
 * Holds editable copies of the SMTP and e-mail settings for a settings view and copies them to and
 * from the shared RHSettings store. Load pulls the stored values into the properties and then
 * clears IsDirty. Each setter of the four settings marks the model dirty, which enables
 * SaveCommand through CanExecuteSaveSettings. Save writes the values back and clears the flag, so
 * the command is disabled again until the next edit. Every property change is reported through
 * PropertyChanged for data binding.
 */
using System;
using System.ComponentModel;
using System.Windows.Input;
using SelneRia.POS.Core.Shared;
using SelneRia.POS.Core.Shared.Commands;
using SelneRia.POS.Core.Shared.Service.Logging;

namespace SelneRia.POS.Core.ViewModels
{
    public class EMailSettingsViewModel : INotifyPropertyChanged
    {
        private int _smtpPort;
        private string _smtpHost;
        private string _emailFrom;
        private string _emailSubject;
        private string _errorMessage;
        /// <summary>
        /// Set by every setting setter, even when the same value is assigned again, and cleared
        /// only by a successful Save or at the end of Load.
        /// </summary>
        private bool _isDirty;
        private RelayCommand _saveCommand;

        public int SmtpPort
        {
            get { return _smtpPort; }
            set
            {
                _smtpPort = value;
                IsDirty = true;
                NotifyPropertyChanged("SmtpPort");
            }
        }

        public string SmtpHost
        {
            get { return _smtpHost; }
            set
            {
                _smtpHost = value;
                IsDirty = true;
                NotifyPropertyChanged("SmtpHost");
            }
        }

        public string EmailFrom
        {
            get { return _emailFrom; }
            set
            {
                _emailFrom = value;
                IsDirty = true;
                NotifyPropertyChanged("EmailFrom");
            }
        }
        
        public string EmailSubject
        {
            get { return _emailSubject; }
            set
            {
                _emailSubject = value;
                IsDirty = true;
                NotifyPropertyChanged("EmailSubject");
            }
        }

        /// <summary>
        /// Unlike the four settings properties, this setter leaves IsDirty untouched, so setting a
        /// message does not enable saving.
        /// </summary>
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

        public ICommand SaveCommand {
            get
            {
                // Created on first access and cached, so every binding gets the same command
                // instance.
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
                RHSettings.SmtpHost = this.SmtpHost;
                RHSettings.SmtpPort = this.SmtpPort;
                RHSettings.EmailFrom = this.EmailFrom;
                RHSettings.EmailSubject = this.EmailSubject;
                // Reached only when all four assignments succeed; if any of them throws, the flag
                // stays true and CanExecuteSaveSettings keeps returning true.
                this.IsDirty = false;
            }
            catch (Exception ex)
            {
                // The exception is logged and not rethrown, so SaveSettings returns normally.
                Logger.WriteException(ex);
            }
        }

        public void Load()
        {
            this.SmtpHost = RHSettings.SmtpHost;
            this.SmtpPort = RHSettings.SmtpPort;
            this.EmailFrom = RHSettings.EmailFrom;
            this.EmailSubject = RHSettings.EmailSubject;
            // Clears the flag that the setters above raised. Setting the property sends an
            // IsDirty change notification.
            this.IsDirty = false;
        }


        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        // Raises the PropertyChanged event
        private void NotifyPropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null) {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion

    }
}
