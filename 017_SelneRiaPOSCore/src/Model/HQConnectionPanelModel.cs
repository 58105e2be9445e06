/*
 * Holds the connection settings for an HQ database and tracks whether they connect. A change to
 * any setting goes through OnPropertyChanged(string), which marks the model dirty and, once
 * LoadData has run, requests a connection test. Tests run on a dedicated background thread. A
 * lock-guarded flag makes that thread test again when settings change during a run, so tests never
 * overlap. Save persists nothing in this class: it raises ConnectionChanged with the current
 * result and clears the dirty flag.
 */
using SelneRia.POS.Core.Shared.Commands;
using SelneRia.POS.Core.Shared.Helpers;
using SelneRia.POS.Core.Shared.Service.Logging;
using System;
using System.Threading;
using System.Windows.Input;

namespace SelneRia.POS.Core.Model
{
    public class HQConnectionPanelModel : System.ComponentModel.INotifyPropertyChanged
    {
        RelayCommand saveCommand;
        public event ConnectionHandler ConnectionChanged;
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
        /// Unlike the main connection panel, Save here is enabled by any change, whether or not the
        /// test succeeded.
        /// </summary>
        public bool CanExecuteSave(object parameter)
        {
            return IsDirty;
        }

        private const int DefaultTimeout = 15;
        private Thread SetConStatusThread;
        private readonly object statusLock = new object();
        /// <summary>
        /// Set under statusLock when a test is requested while one is running; the testing thread
        /// reads and clears it.
        /// </summary>
        private bool retestPending;
        private bool _isConnected;
        private string _serverName;
        private string _userName;
        private string _database;
        private string _password;
        private int _timeout = DefaultTimeout;
        private bool _isTrustedConnection;
        private bool _isDirty;
        /// <summary>
        /// False until LoadData runs, so values assigned before it mark the model dirty but start
        /// no test.
        /// </summary>
        private bool isSettingsLoaded = false;
        public void LoadData()
        {
            // Clears the dirty flag left by assigning the values before LoadData. IsDirty is
            // excluded in OnPropertyChanged, so this starts no test.
            this.IsDirty = false;
            isSettingsLoaded = true;
            // The first test runs here, with all values already in place.
            SetConnectionStatus();
        }
        public void Save(object paramters)
        {
            try
            {
                if (!IsDirty)
                {
                    return;
                }

                if (ConnectionChanged != null)
                {
                    ConnectionChanged(IsConnected);
                }
                IsDirty = false;
            }
            catch (Exception ex)
            {
                Logger.WriteException(ex);
            }
        }
        /// <summary>
        /// Lets callers request a test directly, even before LoadData has enabled tests on edits.
        /// </summary>
        public void UpdateConnectionStatus()
        {
            SetConnectionStatus();
        }
        private void SetConnectionStatus()
        {
            // A new test starts only when none is running. Edits made during a test ask the
            // running thread to test again once it finishes, so the result follows the latest values.
            lock (statusLock)
            {
                if (this.SetConStatusThread == null || !this.SetConStatusThread.IsAlive)
                {
                    this.SetConStatusThread = new Thread(new ThreadStart(this.SetConnectionStatusStart));
                    this.SetConStatusThread.IsBackground = true;
                    this.SetConStatusThread.Name = "SetHQConnectionStatus";
                    this.SetConStatusThread.Start();
                }
                else
                {
                    // Several edits during one test collapse into a single retest, because this is
                    // a flag and not a count.
                    retestPending = true;
                }
            }
        }
        private void SetConnectionStatusStart()
        {
            bool again;
            do
            {
                try
                {
                    // Set from the background thread, so IsConnected notices are raised on that
                    // thread. A throw is logged and leaves IsConnected at its previous value.
                    IsConnected = TestDBConnection();
                }
                catch (Exception ex)
                {
                    Logger.WriteException(ex);
                }
                // The retest decision and the clearing of the thread reference share the lock. A
                // request arriving as the thread is about to end is either seen here through
                // retestPending, or SetConnectionStatus finds no thread and starts a new one.
                lock (statusLock)
                {
                    // Example: a test is running and the user edits ServerName, then UserName.
                    // Both calls set retestPending. When the first test ends, the loop runs one
                    // more test that sees both edits, then exits.
                    again = retestPending;
                    retestPending = false;
                    if (!again)
                    {
                        this.SetConStatusThread = null;
                    }
                }
            } while (again);
        }
        public bool TestDBConnection()
        {
            return DatabaseUtils.IsConnected(this.ServerName, this.Database, this.Timeout, this.UserName, this.Password, this.IsTrustedConnection);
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
                    OnPropertyChanged("IsConnected");
                }

            }
        }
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
                    OnPropertyChanged("ServerName");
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
                    OnPropertyChanged("UserName");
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
                    OnPropertyChanged("Database");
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
                    OnPropertyChanged("Password");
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
                    OnPropertyChanged("Timeout");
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
                    OnPropertyChanged("IsTrustedConnection");
                }
            }
        }

        /// <summary>
        /// Built from the current fields plus the application ID from RHSettingsBase.
        /// </summary>
        public string ConnectionString
        {
            get
            {
                return RHSettingsBase.GetConnectionString(this.ServerName, this.Database, this.Timeout, this.UserName, this.Password, this.IsTrustedConnection, RHSettingsBase.AppID);
            }
        }

        public bool IsDirty
        {
            get { return _isDirty; }
            set
            {
                if (value != _isDirty)
                {
                    _isDirty = value;
                    OnPropertyChanged("IsDirty");
                }
            }
        }


        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, e);
            }
        }

        private void OnPropertyChanged(string propertyName)
        {
            OnPropertyChanged(new System.ComponentModel.PropertyChangedEventArgs(propertyName));

            // IsDirty is excluded so the IsDirty setter does not recurse back here. IsConnected is
            // excluded so a test result neither marks the model dirty nor starts another test.
            if (!((propertyName.Equals("IsDirty")) || (propertyName.Equals("IsConnected"))))
            {
                this.IsDirty = true;
                if (isSettingsLoaded)
                {
                    SetConnectionStatus();
                }
            }

        }
    }
}
