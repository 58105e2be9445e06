/*
 * Holds application-wide display and session state for the point-of-sale shell. The constructor
 * pulls the transaction, transaction view model, main window and security services from the shared
 * ServiceProvider, tests the database connection and register configuration, then restores the
 * saved screen resolution and theme and starts a ten-second timer. Setting CurrentResolution or
 * CurrentTheme applies the change, persists it to shared user preferences and refocuses the
 * transaction view, so TransactionViewModel must be resolved before either is set. Relay commands
 * load and save docking layouts as strings, and each timer tick checks connected sessions and
 * terminals.
 */
using SelneRia.POS.Core.BaseDialogs;
using SelneRia.POS.Core.Shared;
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.BaseDialogs;
using SelneRia.POS.Core.Shared.Commands;
using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Core.Shared.Contracts.ViewModels;
using SelneRia.POS.Core.Shared.Contracts.Views;
using SelneRia.POS.Core.Shared.Helpers;
using SelneRia.POS.Core.Shared.Service.Logging;
using SelneRia.POS.Core.Shared.Services;
using SelneRia.POS.Core.Shared.Utilities.JsonModel;
using SelneRia.POS.Core.ViewModels;
using SelneRia.POS.Helpers;
using SelneRia.POS.Models;
using System;
using System.Collections.ObjectModel;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Threading;
using FlowDirection = System.Windows.FlowDirection;
using MessageBox = System.Windows.MessageBox;

namespace SelneRia.POS.ViewModels
{
    public class AppController : BaseViewModel, IAppController
    {
        const string SQL_PING = "SELECT TOP 1 FROM [Item]";
        /// <summary>
        /// Reads the server's process list and returns one row per distinct host and program name
        /// whose program name matches the LIKE prefix; GetConnectedPOSCollection runs it.
        /// </summary>
        const string SQL_GETCONNECTEDPOS_CMD = 
            @"SELECT DISTINCT [hostname], [Program_Name] FROM master.dbo.sysprocesses WHERE [Program_Name] LIKE 'RMHPOS%'";

        /// <summary>
        /// Set in the constructor to the shared ServiceProvider instance, through which every
        /// service lookup in the constructor goes.
        /// </summary>
        ServiceProvider serviceProvider = null;
        /// <summary>
        /// Concrete window resolved from the IPOSMainWindow registration in the constructor; the
        /// layout commands search its logical tree, and CurrentResolution reads its height when no
        /// font size was saved.
        /// </summary>
        MainWindow mainWindow = null;

        /// <summary>
        /// Backing field for the MainWindow property, filled lazily on first successful lookup.
        /// </summary>
        IPOSMainWindow _mainWindow;
        ScreenResolutionModel _currentResolution;
        ThemeModel _currentTheme;
        /// <summary>
        /// Each command is created on first access to its property and then reused, so bindings
        /// always see the same instance.
        /// </summary>
        RelayCommand _loadDefaultLayoutCommand,
                    _saveDefaultLayoutCommand,
                    _loadUserLayoutCommand,
                    _saveUserLayoutCommand,
                    _loadThemeCommand;

        ITransaction _transaction;
        private ISecurity SecurityModel;
        private DispatcherTimer evalTimer;

        ITransactionViewModel _transactionViewModel;
        /// <summary>
        /// Started by the constructor only when the database test succeeds; the tick handler stops
        /// it once a check fails.
        /// </summary>
        DispatcherTimer pingTimer = new DispatcherTimer();
        /// <summary>
        /// Candidate resolutions; GetBestScreenResolution picks from it and
        /// SetCurrentScreenSolution may append a custom entry to it.
        /// </summary>
        ScreenResolutions _resolutions = new ScreenResolutions();
        string _wamNtepValue;
        bool _isWamEnabled;
        Themes _themes = new Themes();


        public FlowDirection FlowDirection
        {
            get
            {
                // Follows the current thread's culture, so a right-to-left culture flips the
                // layout direction of anything bound to this property.
                return Thread.CurrentThread.CurrentCulture.TextInfo.IsRightToLeft ? FlowDirection.RightToLeft : FlowDirection.LeftToRight;
            }
        }
        
        public ITransactionViewModel TransactionViewModel
        {
            get { return _transactionViewModel; }
            set 
            {
                _transactionViewModel = value;
                NotifyPropertyChanged("TransactionViewModel");
            }
        }

        public ITransaction Transaction
        {
            get { return _transaction; }
            set 
            { 
                _transaction = value;
                NotifyPropertyChanged("Transaction");
            }
        }

        public IPOSMainWindow MainWindow
        {
            get {
                // While IPOSMainWindow is unregistered this returns null and the lookup is retried
                // on the next access.
                if (_mainWindow == null)
                {
                    var serviceProvider = ServiceProvider.Instance;                
                    if (serviceProvider.IsRegistered(typeof(IPOSMainWindow)))
                    {
                        _mainWindow = (IPOSMainWindow)serviceProvider.GetService(typeof(IPOSMainWindow));                        
                    }
                }
                return _mainWindow;                
            }
        }

        public ScreenResolutions Resolutions
        {
            get { return _resolutions; }
        }
        
        public ScreenResolutionModel CurrentResolution
        {
            get { return _currentResolution; }
            set 
            {
                // Everything runs inside the try, so a failure such as a null TransactionViewModel
                // or a window that is not a RadWindow is logged and swallowed, and the change
                // notification below is not raised.
                try
                {
                    var savedScreenResolution = UserPreferences.GetShared<ScreenResolutionModel>("SavedScreenResolution");
                    // A new name, or nothing saved yet, adopts and persists value and derives the
                    // font size from its height; a matching name swaps in the saved object and
                    // restores the saved font size. A null value ends in an exception that is
                    // logged.
                    if (savedScreenResolution == null || value.ResolutionName != savedScreenResolution.ResolutionName)
                    {
                        _currentResolution = value;
                        UserPreferences.SetShared<ScreenResolutionModel>("SavedScreenResolution", _currentResolution);

                        var bestSize = ThemeHelper.GetBestFontSize(_currentResolution.Height);
                        BaseFontSize = bestSize;
                    }
                    else
                    {
                        _currentResolution = savedScreenResolution;
                        var screenBaseFontSize = UserPreferences.GetShared<double>("BaseFontSize");
                        // A zero result is treated as no stored font size, and the size is derived
                        // from the main window's height instead.
                        if (screenBaseFontSize == 0)
                        {
                            screenBaseFontSize = ThemeHelper.GetBestFontSize(mainWindow.Height);
                        }

                        BaseFontSize = screenBaseFontSize;
                    }

                    // WPF sizes are in device-independent units of 1/96 inch, so pixel sizes are
                    // scaled by 96 over the screen DPI; at 144 DPI a 1080-pixel height becomes
                    // 1080 * 96 / 144 = 720 units.
                    var graphics = System.Drawing.Graphics.FromHwnd(IntPtr.Zero);
                    var dpiXscale = 96d / graphics.DpiX;
                    var dpiYscale = 96d / graphics.DpiY;
                    // The main window is resized only when no modal dialog is open.
                    bool needsMMResolution = true;

                    // Every open Telerik window that implements IRHDialog is resized and restored
                    // to Normal state, modal or not; a modal one also clears the flag so the main
                    // window keeps its size.
                    foreach (Telerik.Windows.Controls.WindowBase win in Telerik.Windows.Controls.RadWindowManager.Current.GetWindows())
                    {
                        var isModalDialog = (win as IRHDialog);
                        if (isModalDialog != null)
                        {
                            if (isModalDialog != null && isModalDialog.DialogType == Core.Shared.Enumerations.DialogTypeEnum.Modal)
                            {
                                needsMMResolution = false;
                            }

                            var radWindowNoModal = isModalDialog.GetDialogWindow();
                            radWindowNoModal.Height = _currentResolution.Height * dpiXscale;
                            radWindowNoModal.Width = _currentResolution.Width * dpiYscale;
                            radWindowNoModal.WindowState = WindowState.Normal;
                        }
                    }

                    // These casts throw when the registered main window is not a RadWindow; the
                    // catch below logs it.
                    if (needsMMResolution)
                    {
                        ((Telerik.Windows.Controls.RadWindow)MainWindow).Height = _currentResolution.Height * dpiXscale;
                        ((Telerik.Windows.Controls.RadWindow)MainWindow).Width = _currentResolution.Width * dpiYscale;
                        ((Telerik.Windows.Controls.RadWindow)MainWindow).WindowState = WindowState.Normal;
                    }
                   
                    // Returns keyboard focus to the transaction view after the window sizes
                    // change.
                    TransactionViewModel.TransactionView_Focus();

                    NotifyPropertyChanged("CurrentResolution");
                }
                catch (Exception ex)
                {
                    Logger.WriteException(ex);
                }
            }
        }

        public Themes Themes
        {
            get { return _themes; }
        }

        public ThemeModel CurrentTheme
        {
            get { return _currentTheme; }
            // Only the names "Dark" and "Light" swap resources and refocus the transaction view;
            // any other name is stored and persisted without changing visuals. A null value throws
            // on value.Name, outside any try.
            set
            {
                _currentTheme = value;
                switch (value.Name)
                {
                    case "Dark":
                        ThemeHelper.ApplyDarkTheme();
                        TransactionViewModel.TransactionView_Focus();
                        break;
                    case "Light":
                        ThemeHelper.ApplyLightTheme();
                        TransactionViewModel.TransactionView_Focus();
                        break;
                }

                UserPreferences.SetShared<ThemeModel>("CurrentTheme", value);
                NotifyPropertyChanged("CurrentTheme");
            }
        }
        
        private bool _isTouchModeEnabled = false;
        public bool IsTouchModeEnabled
        {
            get 
            { 
                return _isTouchModeEnabled; 
            }
            // Forwards the flag to TransactionViewModel, which must already be resolved or this
            // throws.
            set 
            {
                _isTouchModeEnabled = value;
                TransactionViewModel.IsTouchModeEnabled = value;
                NotifyPropertyChanged("IsTouchModeEnabled");
            }
        }

        /// <summary>
        /// Has no field of its own: the value lives on TransactionViewModel, and the setter pushes
        /// it into the theme and persists it under the "BaseFontSize" key that CurrentResolution
        /// reads back.
        /// </summary>
        public double BaseFontSize
        {
            get { return TransactionViewModel.BaseFontSize; }
            set
            {
                TransactionViewModel.BaseFontSize = value;

                ThemeHelper.SetThemeFontSize(TransactionViewModel.BaseFontSize);

                NotifyPropertyChanged("BaseFontSize");

                UserPreferences.SetShared<double>("BaseFontSize", value);
            }
        }

        public ICommand LoadDefaultLayoutCommand
        {
            get
            {
                if (_loadDefaultLayoutCommand == null)
                {
                    _loadDefaultLayoutCommand = new RelayCommand(LoadDefaultLayout, CanLoadDefaultLayout);
                }

                return _loadDefaultLayoutCommand;
            }
        }
        /// <summary>
        /// Takes the layout string from RHSettings.DefaultLayout, encodes it as UTF-8 and hands it
        /// to the docking control named "MainDockingContainer"; a blank setting or a missing
        /// control leaves the layout as it is.
        /// </summary>
        public void LoadDefaultLayout(object parameter)
        {
            var savedLayout = RHSettings.DefaultLayout;
            if (!String.IsNullOrWhiteSpace(savedLayout))
            {
                // The local variable shadows the field; this.mainWindow is the root of the search.
                var mainWindow = LogicalTreeHelper.FindLogicalNode(this.mainWindow, "MainDockingContainer") as Telerik.Windows.Controls.RadDocking;
                if (mainWindow != null)
                {
                    mainWindow.LoadLayout(new MemoryStream(Encoding.UTF8.GetBytes(savedLayout ?? "")));
                }
            }
        }
        public bool CanLoadDefaultLayout(object parameter)
        {
            return true;
        }

        public ICommand SaveDefaultLayoutCommand
        {
            get
            {
                if (_saveDefaultLayoutCommand == null)
                {
                    _saveDefaultLayoutCommand = new RelayCommand(SaveDefaultLayout, SaveLoadDefaultLayout);
                }

                return _saveDefaultLayoutCommand;
            }
        }
        /// <summary>
        /// Runs only when the main window was resolved, then serializes the docking control's
        /// layout into a string.
        /// </summary>
        public void SaveDefaultLayout(object parameter)
        {
            if (mainWindow != null)
            {
                var mainWindow = LogicalTreeHelper.FindLogicalNode(this.mainWindow, "MainDockingContainer") as Telerik.Windows.Controls.RadDocking;
                if (mainWindow != null)
                {
                    using (var stream = new MemoryStream())
                    {
                        mainWindow.SaveLayout(stream);
                        // The stream is rewound because SaveLayout leaves the position at the end,
                        // where ReadToEnd would return an empty string.
                        stream.Seek(0, SeekOrigin.Begin);
                        var layout = new StreamReader(stream);
                        var layoutStr = layout.ReadToEnd();
                    }
                }
            }
        }
        public bool SaveLoadDefaultLayout(object parameter)
        {
            return true;
        }

        public ICommand LoadUserLayoutCommand
        {
            get
            {
                if (_loadUserLayoutCommand == null)
                {
                    _loadUserLayoutCommand = new RelayCommand(LoadUserLayout, CanLoadUserLayout);
                }

                return _loadUserLayoutCommand;
            }
        }
        /// <summary>
        /// Reads the layout that SaveUserLayout stored under "CustomLayout" through Get rather than
        /// GetShared, and applies it the same way LoadDefaultLayout does; blank or missing data is
        /// ignored.
        /// </summary>
        public void LoadUserLayout(object parameter)
        {
            var savedLayout = UserPreferences.Get<String>("CustomLayout");
            if (!String.IsNullOrWhiteSpace(savedLayout))
            {
                var mainWindow = LogicalTreeHelper.FindLogicalNode(this.mainWindow, "MainDockingContainer") as Telerik.Windows.Controls.RadDocking;
                if (mainWindow != null)
                {
                    mainWindow.LoadLayout(new MemoryStream(Encoding.UTF8.GetBytes(savedLayout ?? "")));
                }
            }
        }
        public bool CanLoadUserLayout(object parameter)
        {
            return true;
        }

        public ICommand SaveUserLayoutCommand
        {
            get
            {
                if (_saveUserLayoutCommand == null)
                {
                    _saveUserLayoutCommand = new RelayCommand(SaveUserLayout, CanSaveUserLayout);
                }

                return _saveUserLayoutCommand;
            }
        }
        /// <summary>
        /// Serializes the docking control's layout and stores it under "CustomLayout", the key
        /// LoadUserLayout reads; nothing is saved when the main window or docking control cannot be
        /// found.
        /// </summary>
        public void SaveUserLayout(object parameter)
        {
            if (mainWindow != null)
            {
                var mainWindow = LogicalTreeHelper.FindLogicalNode(this.mainWindow, "MainDockingContainer") as Telerik.Windows.Controls.RadDocking;
                if (mainWindow != null)
                {
                    using (var stream = new MemoryStream())
                    {
                        mainWindow.SaveLayout(stream);
                        // Rewinding lets the reader start at the first byte SaveLayout wrote
                        // instead of at the end.
                        stream.Seek(0, SeekOrigin.Begin);
                        var layout = new StreamReader(stream);
                        var layoutStr = layout.ReadToEnd();
                        UserPreferences.Set<String>("CustomLayout", layoutStr);
                    }
                }
            }
        }
        public bool CanSaveUserLayout(object parameter)
        {
            return true;
        }

        public ICommand LoadThemeCommand
        {
            get
            {
                if (_loadThemeCommand == null)
                {
                    _loadThemeCommand = new RelayCommand(LoadTheme, CanLoadTheme);
                }

                return _loadThemeCommand;
            }
        }
        public void LoadTheme(object parameter)
        {
            var themeName = parameter as String;
            if (themeName != null)
            {


            }
        }
        public bool CanLoadTheme(object parameter)
        {
            return true;
        }

        /// <summary>
        /// Runs on the dispatcher every ten seconds and is skipped while the transaction suspends
        /// license checks. When the session list holds more than one entry for this application's
        /// ID, the timer is stopped, a message with the register number is shown and the
        /// application shuts down; two sessions with the same ID give a count of 2 and trigger it.
        /// </summary>
        private async void PingTimer_Tick(object sender, EventArgs e)
        {
            if (Transaction.IsSuspendLicenseCheck) return;
            var ConnectedPOSCollection = await SqlAppConnModelFactory.GetConnectedPOSCollection();
            if ((ConnectedPOSCollection.Where(p => p.Program_Name == Core.Shared.Helpers.RHSettingsBase.AppID)).Count() > 1)
            {

                var hostName = System.Environment.MachineName;
                pingTimer.Stop();
                SelvaRel.Show(string.Format(SharedConstants.MAIN_ACTION_MORETHENONEREGISTERUSENUMBER_MESSAGE, Core.Shared.Helpers.RHSettingsBase.RegisterNumber), "", MessageBoxButton.OK, MessageBoxImage.Hand, false);
                Application.Current.Shutdown();
            }

            // When this register number is absent from the terminal list and the transaction is
            // not in evaluation mode, the timer is stopped, so no further ticks run.
            var RRTerminalCollection = await RRAppTerminalFactory.GetRRTerminalCollection();
            if (!RRTerminalCollection.Any(r => r.Number == Core.Shared.Helpers.RHSettingsBase.RegisterNumber))
            {
                if (!Transaction.IsEvaluationMode)
                {
                    pingTimer.Stop();
                }
            }
        }

        /// <summary>
        /// Opens a connection with RHSettingsBase.ConnectionString, runs SQL_GETCONNECTEDPOS_CMD
        /// and builds one model per row. Any exception is swallowed and the rows read so far are
        /// returned, so the caller may get an empty collection.
        /// </summary>
        private async Task<ObservableCollection<SqlAppConnModel>> GetConnectedPOSCollection()
        {
            ObservableCollection<SqlAppConnModel> models = new ObservableCollection<SqlAppConnModel>();
            try
            {
                using (SqlConnection cn = new SqlConnection(Core.Shared.Helpers.RHSettingsBase.ConnectionString))
                {
                    SqlCommand cmd = new SqlCommand(SQL_GETCONNECTEDPOS_CMD, cn);
                    await cn.OpenAsync();
                    using (SqlDataReader rdr = await cmd.ExecuteReaderAsync())
                    {
                        while (await rdr.ReadAsync())
                        {
                            var model = new SqlAppConnModel
                            {
                                Hostname = rdr[0].ToString().Trim(),
                                Program_Name = rdr[1].ToString().Trim()
                            };

                            models.Add(model);
                        }
                    }
                }
            }
            catch (Exception)
            {

            }
            return models;
        }

        /// <summary>
        /// Transaction is resolved before the database test, so it is set even when the test fails.
        /// The rest of the services are resolved before LoadInitialSettings, because its resolution
        /// and theme setters use TransactionViewModel and the main window.
        /// </summary>
        public AppController()
        {
            this.serviceProvider = ServiceProvider.Instance;

            if (serviceProvider.IsRegistered(typeof(ITransaction)))
            {
                this.Transaction = (ITransaction)serviceProvider.GetService(typeof(ITransaction));
            }

            if (RHSettingsBase.TestDBConnection(RHSettingsBase.ConnectionString))
            {


                try
                {
                    if (serviceProvider.IsRegistered(typeof(ITransactionViewModel)))
                    {
                        this.TransactionViewModel = (ITransactionViewModel)serviceProvider.GetService(typeof(ITransactionViewModel));
                    }
                    if (serviceProvider.IsRegistered(typeof(IPOSMainWindow)))
                    {
                        this.mainWindow = (MainWindow)serviceProvider.GetService(typeof(IPOSMainWindow));
                    }

                    if (serviceProvider.IsRegistered(typeof(ISecurity)))
                    {
                        this.SecurityModel = (ISecurity)serviceProvider.GetService(typeof(ISecurity));

                    }

                    if (serviceProvider.IsRegistered(typeof(IConfiguration)))
                    {
                        var config = (IConfiguration)serviceProvider.GetService(typeof(IConfiguration));
                        // A configuration with no register logs a message and requests shutdown
                        // with exit code 1.
                        if (config.Register == null)
                        {
                            Logger.WriteMessage(SharedConstants.MAIN_ACTION_INCORRECTREGISTERNUMBER_MESSAGE);
                            Application.Current.Shutdown(1);
                        }
                    }

                    LoadInitialSettings();

                    // The timer starts only after settings load; an exception earlier in the try
                    // is logged and leaves the timer stopped.
                    pingTimer.Interval = TimeSpan.FromSeconds(10);
                    pingTimer.Tick += new EventHandler(PingTimer_Tick);
                    pingTimer.Start();


                }
                catch (Exception ex)
                {
                    Logger.WriteException(ex);
                }
            }
            else
            {
                // With the database unreachable, nothing else is resolved, no timer starts and
                // shutdown is requested with exit code 1.
                Logger.WriteMessage(SharedConstants.MAIN_ACTION_DATABASEUNAVAIABLE_MESSAGE);
                Application.Current.Shutdown(1);
            }

            // Registers this instance as IAppController on every path unless one is already
            // registered, so the first instance created keeps the registration.
            if (!serviceProvider.IsRegistered(typeof(IAppController)))
            {
                serviceProvider.RegisterService(typeof(IAppController), this);
            }

        }


        /// <summary>
        /// With nothing saved, the detected resolution is set; since there is no saved name to
        /// match, it is persisted and the font size is derived. With a saved value, its name
        /// matches, so the saved font size is restored. Theme falls back to "Dark" when none is
        /// saved.
        /// </summary>
        private void LoadInitialSettings()
        {
            var savedResolution = UserPreferences.GetShared<ScreenResolutionModel>("SavedScreenResolution");

            var screenResolution = GetBestScreenResolution();
            if (savedResolution == null)
            {
                CurrentResolution = screenResolution;
            }
            else
            {
                CurrentResolution = savedResolution;
                // A saved resolution taller than the current monitor moves the main window's top
                // edge to 0 so the window starts at the top of the screen.
                if (savedResolution.Height > screenResolution.Height)
                    ((Telerik.Windows.Controls.RadWindow)MainWindow).Top = 0;

            }
            var savedTheme = UserPreferences.GetShared<ThemeModel>("CurrentTheme");

            if (savedTheme != null)
            {
                CurrentTheme = savedTheme;
            }
            else
            {
                savedTheme = new ThemeModel { Name = "Dark" };
                CurrentTheme = savedTheme;
            }
        }

        /// <summary>
        /// Shows a zero-size, transparent, hit-test-invisible window centered on screen to learn
        /// which monitor is in use, closes it, then picks the tallest listed resolution whose
        /// height fits; with a 900-pixel monitor and heights 768, 1024 and 1080 it returns 768.
        /// </summary>
        private ScreenResolutionModel GetBestScreenResolution()
        {
            Window wnd = new Window();
            wnd.WindowState = WindowState.Normal;
            wnd.WindowStyle = WindowStyle.None;
            wnd.Background = Brushes.Transparent;
            wnd.Width = 0;
            wnd.Height = 0;
            wnd.AllowsTransparency = true;
            wnd.IsHitTestVisible = false;
            wnd.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            // The window must be shown because WindowInteropHelper.Handle stays zero until the
            // native window exists.
            wnd.Show();

            var screen = System.Windows.Forms.Screen.FromHandle(new WindowInteropHelper(wnd).Handle);

            wnd.Close();

            int scrnHeight = screen.Bounds.Height;
            // First throws when every listed resolution is taller than the monitor.
            var res = Resolutions.Where(r => r.Height <= scrnHeight).OrderByDescending(r => r.Height).First();

            return res;
        }

        /// <summary>
        /// Marked obsolete with error set to true, so any call to it fails to compile.
        /// </summary>
        [Obsolete("Deprecated", true)]
        private void SwitchTouchMode(bool enable)
        {
            // Enabling while touch mode is off loads the Windows8Touch dictionaries; every other
            // case, including enabling while it is already on, loads the Windows8 set. The flag
            // itself is not changed here.
            if (enable & !_isTouchModeEnabled)
            {
                // Clearing first removes every merged dictionary, so the control theme is re-added
                // before the Telerik sets.
                Application.Current.Resources.MergedDictionaries.Clear();
                Application.Current.Resources.MergedDictionaries.Add(new ResourceDictionary() { Source = new Uri("/SelneRia.Core.GUI.WPF.Themes;component/RHPOSControlTheme.xaml", UriKind.RelativeOrAbsolute) });

                Application.Current.Resources.MergedDictionaries.Add(new ResourceDictionary()
                {
                    Source = new Uri("/Telerik.Windows.Themes.Windows8Touch;component/Themes/System.Windows.xaml",
                        UriKind.RelativeOrAbsolute)
                });
                Application.Current.Resources.MergedDictionaries.Add(new ResourceDictionary()
                {
                    Source = new Uri("/Telerik.Windows.Themes.Windows8Touch;component/Themes/Telerik.Windows.Controls.xaml",
                        UriKind.RelativeOrAbsolute)
                });
                Application.Current.Resources.MergedDictionaries.Add(new ResourceDictionary()
                {
                    Source = new Uri("/Telerik.Windows.Themes.Windows8Touch;component/Themes/Telerik.Windows.Controls.Input.xaml",
                        UriKind.RelativeOrAbsolute)
                });
                Application.Current.Resources.MergedDictionaries.Add(new ResourceDictionary()
                {
                    Source = new Uri("/Telerik.Windows.Themes.Windows8Touch;component/Themes/Telerik.Windows.Controls.Navigation.xaml",
                        UriKind.RelativeOrAbsolute)
                });
                Application.Current.Resources.MergedDictionaries.Add(new ResourceDictionary()
                {
                    Source = new Uri("/Telerik.Windows.Themes.Windows8Touch;component/Themes/Telerik.Windows.Controls.Docking.xaml",
                        UriKind.RelativeOrAbsolute)
                });
                Application.Current.Resources.MergedDictionaries.Add(new ResourceDictionary()
                {
                    Source = new Uri("/Telerik.Windows.Themes.Windows8Touch;component/Themes/Telerik.Windows.Controls.GridView.xaml",
                        UriKind.RelativeOrAbsolute)
                });
                Application.Current.Resources.MergedDictionaries.Add(new ResourceDictionary()
                {
                    Source = new Uri("/Telerik.Windows.Themes.Windows8Touch;component/Themes/Telerik.Windows.Controls.Chart.xaml",
                        UriKind.RelativeOrAbsolute)
                });
                Application.Current.Resources.MergedDictionaries.Add(new ResourceDictionary()
                {
                    Source = new Uri("/Telerik.Windows.Themes.Windows8Touch;component/Themes/Telerik.Windows.Controls.DataVisualization.xaml",
                        UriKind.RelativeOrAbsolute)
                });
                // Added last because WPF resolves merged-dictionary keys from the last dictionary
                // backwards, so these styles override the same keys in the earlier sets.
                Application.Current.Resources.MergedDictionaries.Add(new ResourceDictionary()
                {
                    Source = new Uri("pack://application:,,,/XAMLStylesheets/TelerikThemeExt.xaml", UriKind.RelativeOrAbsolute)
                });


            }
            else
            {
                Application.Current.Resources.MergedDictionaries.Clear();
                Application.Current.Resources.MergedDictionaries.Add(new ResourceDictionary() { Source = new Uri("/SelneRia.Core.GUI.WPF.Themes;component/RHPOSControlTheme.xaml", UriKind.RelativeOrAbsolute) });
                Application.Current.Resources.MergedDictionaries.Add(new ResourceDictionary()
                {
                    Source = new Uri("/Telerik.Windows.Themes.Windows8;component/Themes/System.Windows.xaml", UriKind.RelativeOrAbsolute)
                });
                Application.Current.Resources.MergedDictionaries.Add(new ResourceDictionary()
                {
                    Source = new Uri("/Telerik.Windows.Themes.Windows8;component/Themes/Telerik.Windows.Controls.xaml", UriKind.RelativeOrAbsolute)
                });
                Application.Current.Resources.MergedDictionaries.Add(new ResourceDictionary()
                {
                    Source = new Uri("/Telerik.Windows.Themes.Windows8;component/Themes/Telerik.Windows.Controls.Input.xaml", UriKind.RelativeOrAbsolute)
                });
                Application.Current.Resources.MergedDictionaries.Add(new ResourceDictionary()
                {
                    Source = new Uri("/Telerik.Windows.Themes.Windows8;component/Themes/Telerik.Windows.Controls.Navigation.xaml", UriKind.RelativeOrAbsolute)
                });
                Application.Current.Resources.MergedDictionaries.Add(new ResourceDictionary()
                {
                    Source = new Uri("/Telerik.Windows.Themes.Windows8;component/Themes/Telerik.Windows.Controls.Docking.xaml", UriKind.RelativeOrAbsolute)
                });
                Application.Current.Resources.MergedDictionaries.Add(new ResourceDictionary()
                {
                    Source = new Uri("/Telerik.Windows.Themes.Windows8;component/Themes/Telerik.Windows.Controls.GridView.xaml", UriKind.RelativeOrAbsolute)
                });
                Application.Current.Resources.MergedDictionaries.Add(new ResourceDictionary()
                {
                    Source = new Uri("/Telerik.Windows.Themes.Windows8;component/Themes/Telerik.Windows.Controls.Chart.xaml", UriKind.RelativeOrAbsolute)
                });
                Application.Current.Resources.MergedDictionaries.Add(new ResourceDictionary()
                {
                    Source = new Uri("/Telerik.Windows.Themes.Windows8;component/Themes/Telerik.Windows.Controls.DataVisualization.xaml", UriKind.RelativeOrAbsolute)
                });
                // Same ordering as the touch branch, so the extension styles override the Windows8
                // sets.
                Application.Current.Resources.MergedDictionaries.Add(new ResourceDictionary()
                {
                    Source = new Uri("pack://application:,,,/XAMLStylesheets/TelerikThemeExt.xaml", UriKind.RelativeOrAbsolute)
                });
            }
        }

        /// <summary>
        /// Returns early on a null status or list. An entry with exactly matching height and width
        /// is reused; otherwise a custom entry is appended and made current, and since its name is
        /// new, CurrentResolution persists it and derives the font size from its height.
        /// </summary>
        public void SetCurrentScreenSolution(WindowStatus windowStatus)
        {
            if (windowStatus == null || Resolutions == null) return;

            var foundResolution = Resolutions.FirstOrDefault(x => x.Height == windowStatus.WindowHeight && x.Width == windowStatus.WindowWidth);
            if (foundResolution != null)
            {
                CurrentResolution = foundResolution;
                return;
            }

            // Casting truncates fractional sizes, and the name puts height first; a 700.5 by 1200
            // status gives Height 700, Width 1200 and the name "700.5 x 1200".
            var customResolution = new ScreenResolutionModel
            {
                Height = (int)windowStatus.WindowHeight,
                Width = (int)windowStatus.WindowWidth,
                ResolutionName = $"{windowStatus.WindowHeight} x {windowStatus.WindowWidth}"
            };

            Resolutions.Add(customResolution);
            CurrentResolution = customResolution;
            Resolutions.OrderBy(x => x.Height);
        }
    }
}
