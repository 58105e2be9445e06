/*
 * Edits the connection settings for the main database and keeps a live verdict on whether they
 * work. LoadSettings copies the stored values from RHSettingsBase into the properties. Every
 * changed connection property marks the model dirty, and the IsDirty setter then starts an
 * asynchronous test through DatabaseUtils. A counter lets only the newest test set IsConnected,
 * while IsConnecting shows that a test is running. Save is allowed only when the model is dirty
 * and connected; it writes the fields back to RHSettingsBase and raises ConnectionChanged.
 */
using SelneRia.POS.Core.Shared.Commands;
using SelneRia.POS.Core.Shared.Helpers;
using SelneRia.POS.Core.Shared.Service.Logging;
using System;
using System.Threading.Tasks;
using System.Windows.Input;

namespace SelneRia.POS.Core.Model
{
    public class ConnectionPanelViewModel : System.ComponentModel.INotifyPropertyChanged
    {
        /// <summary>
        /// Created on the first read of SaveCommand and reused after that.
        /// </summary>
        RelayCommand saveCommand;
        public event ConnectionHandler ConnectionChanged;
        /// <summary>
        /// Handlers receive the IsConnected value as it stands when Save runs.
        /// </summary>
        public delegate void ConnectionHandler(bool connected);
        public ICommand SaveCommand
        {
            get
            {
                if (saveCommand == null)
                {
                    saveCommand = new RelayCommand(Save, CanExecuteSave);
                }
                return saveCommand;
            }
        }
        /// <summary>
        /// Save stays disabled until some value has changed and the newest test with those values
        /// has succeeded.
        /// </summary>
        public bool CanExecuteSave(object parameter)
        {
            return IsDirty && IsConnected;
        }
        /// <summary>
        /// Used until LoadSettings or the user sets another timeout. It is passed unchanged to
        /// DatabaseUtils and GetConnectionString.
        /// </summary>
        private const int DefaultTimeout = 15;
        private bool _isConnecting;
        private bool _isConnected;
        private bool _isNotConnected;
        private string _serverName;
        private string _userName;
        private string _database;
        private string _password;
        private int _timeout = DefaultTimeout;
        private bool _isTrustedConnection;
        private bool _isDirty;
        /// <summary>
        /// Counts started tests. Each CheckConnection keeps its own number and drops its result
        /// once a later test has started.
        /// </summary>
        private int _checkCount;
        public void LoadSettings()
        {
            if (!string.IsNullOrWhiteSpace(RHSettingsBase.DatabaseName))
            {
                this.Database = RHSettingsBase.DatabaseName;
            }
            if (!string.IsNullOrWhiteSpace(RHSettingsBase.ServerName))
            {
                this.ServerName = RHSettingsBase.ServerName;
            }
            if (!string.IsNullOrWhiteSpace(RHSettingsBase.UserName))
            {
                this.UserName = RHSettingsBase.UserName;
            }
            if (!string.IsNullOrWhiteSpace(RHSettingsBase.Password))
            {
                this.Password = RHSettingsBase.Password;
            }
            this.Timeout = RHSettingsBase.Timeout;
            // Value throws InvalidOperationException if the stored setting holds no value, which
            // leaves the rest of LoadSettings undone.
            this.IsTrustedConnection = RHSettingsBase.UseTrustedConnection.Value;
            // Clearing the flag starts no test, but raises the IsDirty change notice. Each setter
            // above has already started a test.
            IsDirty = false;
            // This test takes a new counter value, so the tests started by the setters above can
            // no longer change IsConnected. Only this one, run with every field loaded, decides
            // the result.
            CheckConnection();
        }
        public void Save(object paramters)
        {
            try
            {
                if (!IsDirty)
                {
                    return;
                }

                // Null fields are stored as empty strings.
                RHSettingsBase.DatabaseName = this.Database == null ? string.Empty : this.Database;
                RHSettingsBase.ServerName = this.ServerName == null ? string.Empty : this.ServerName;
                RHSettingsBase.UserName = this.UserName == null ? string.Empty : this.UserName;
                RHSettingsBase.Password = this.Password == null ? string.Empty : this.Password;
                RHSettingsBase.Timeout = this.Timeout;
                RHSettingsBase.UseTrustedConnection = IsTrustedConnection;

                // Through SaveCommand the argument is always true, because CanExecuteSave requires
                // it. A direct call to Save can pass false.
                if (ConnectionChanged != null)
                {
                    ConnectionChanged(IsConnected);
                }

                // The flag is cleared last, so a throw above leaves the model dirty and Save can
                // be tried again.
                IsDirty = false;
            }
            catch (Exception ex)
            {
                Logger.WriteException(ex);
            }
        }

        async private void CheckConnection()
        {
            // Runs only when database and server are filled, and user name and password too
            // unless the connection is trusted. Otherwise IsConnected keeps its previous value.
            if (!string.IsNullOrWhiteSpace(Database) &&
            !string.IsNullOrWhiteSpace(ServerName) &&
            (IsTrustedConnection ||
            (!string.IsNullOrWhiteSpace(UserName) &&
            !string.IsNullOrWhiteSpace(Password))))
            {
                this.IsConnecting = true;
                // Example: two edits start tests 1 and 2. If test 1 ends after test 2, its check
                // is 1 while _checkCount is 2, so it returns without touching IsConnected or
                // IsConnecting.
                int check = ++_checkCount;


                // The test runs off the UI thread. Tests started by successive edits are not
                // cancelled, but only the most recently started one sets IsConnected.
                bool connected = await Task.Run(() => TestDBConnection());
                // A dropped result also leaves IsConnecting set; the newest test clears it when it
                // ends.
                if (check != _checkCount)
                {
                    return;
                }
                // When the test was started from the UI thread, await resumes on that thread, so
                // these notices are raised there.
                IsConnected = connected;
                this.IsConnecting = false;
                // Makes bound commands re-query CanExecuteSave once the result is in, since the
                // result arrives after the test ends.
                CommandManager.InvalidateRequerySuggested();
            }
        }

        /// <summary>
        /// Runs on a pool thread and reads the properties at that moment, so an edit made while it
        /// runs can be mixed in. The newer test that such an edit starts supersedes this result.
        /// </summary>
        private bool TestDBConnection()
        {
            return DatabaseUtils.IsConnected(this.ServerName, this.Database, this.Timeout, this.UserName, this.Password, this.IsTrustedConnection);
        }

        public bool IsConnecting
        {
            get
            {
                return _isConnecting;
            }
            set
            {
                if (value != _isConnecting)
                {
                    _isConnecting = value;
                    // Starting a test first clears IsConnected, so Save is disabled while a result
                    // is pending.
                    if (value == true)
                    {
                        IsConnected = false;
                    }
                    NotifyPropertyChanged("IsConnecting");
                }
            }
        }

        public bool IsConnected
        {
            get
            {
                return _isConnected;
            }
            set
            {
                if (value != _isConnected)
                {
                    _isConnected = value;
                    NotifyPropertyChanged("IsConnected");
                    // IsNotConnected is derived from IsConnected and has no setter, so its notice
                    // is raised here.
                    NotifyPropertyChanged("IsNotConnected");
                }

            }
        }

        public bool IsNotConnected { get { return !IsConnected; } }

        public string ServerName
        {
            get
            {
                return _serverName;
            }
            set
            {
                if (value != _serverName)
                {
                    _serverName = value;
                    IsDirty = true;
                    NotifyPropertyChanged("ServerName");
                }
            }
        }

        public string UserName
        {
            get
            {
                return _userName;
            }
            set
            {
                if (value != _userName)
                {
                    _userName = value;
                    IsDirty = true;
                    NotifyPropertyChanged("UserName");
                }
            }
        }

        public string Database
        {
            get
            {
                return _database;
            }
            set
            {
                if (value != _database)
                {
                    _database = value;
                    IsDirty = true;
                    NotifyPropertyChanged("Database");
                }
            }
        }

        public string Password
        {
            get
            {
                return _password;
            }
            set
            {
                if (value != _password)
                {
                    _password = value;
                    IsDirty = true;
                    NotifyPropertyChanged("Password");
                }
            }
        }

        public int Timeout
        {
            get
            {
                return _timeout;
            }
            set
            {
                if (value != _timeout)
                {
                    _timeout = value;
                    IsDirty = true;
                    NotifyPropertyChanged("Timeout");
                }
            }
        }

        public bool IsTrustedConnection
        {
            get
            {
                return _isTrustedConnection;
            }
            set
            {
                if (value != _isTrustedConnection)
                {
                    _isTrustedConnection = value;
                    IsDirty = true;
                    NotifyPropertyChanged("IsTrustedConnection");
                }
            }
        }

        /// <summary>
        /// Built from the current fields, saved or not, plus the application ID from
        /// RHSettingsBase.
        /// </summary>
        public string ConnectionString
        {
            get
            {
                return RHSettingsBase.GetConnectionString(this.ServerName, this.Database, this.Timeout, this.UserName, this.Password, this.IsTrustedConnection, RHSettingsBase.AppID);
            }
        }

        /// <summary>
        /// Unlike the other setters, this one has no equality check. Every assignment raises a
        /// notice, and every true assignment starts a new test.
        /// </summary>
        public bool IsDirty
        {
            get { return _isDirty; }
            set
            {
                _isDirty = value;
                NotifyPropertyChanged("IsDirty");
                if (value == true)
                {
                    CheckConnection();
                }
            }
        }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        protected void NotifyPropertyChanged(String propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
