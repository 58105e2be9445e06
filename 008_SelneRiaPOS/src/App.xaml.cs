/*
 * Application entry point for the point-of-sale client. Startup reads command-line switches to
 * load a config file and an optional layout, fixes the thread and WPF culture, and registers a
 * default logger and error dialog with the shared service provider. It then takes a SQL Server
 * application lock per database and register, so only one instance runs for that register, before
 * showing the main window. While running, global mouse and keyboard hooks reset the security idle
 * timeout. On exit, the hooks are released and the lock connection is disposed.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Net;
using System.Windows;
using System.Windows.Threading;
using System.Windows.Shell;
using System.Timers;
using System.Windows.Interop;
using System.Reflection;
using System.Threading;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.Navigation;
using SelneRia.POS.Core.Shared.Service.Exceptions;
using SelneRia.POS.Core.Shared.Service.Logging;
using SelneRia.POS.Core.Controls;
using SelneRia.POS.Core.Shared;
using SelneRia.POS.Core.Shared.Contracts.Services;
using SelneRia.POS.Core.Shared.Services;
using SelneRia.POS.Core.Shared.Helpers;
using System.Globalization;
using System.Windows.Markup;
using System.IO;
using SelneRia.POS.Core.Shared.Contracts.Models;
using Gma.System.MouseKeyHook;

namespace SelneRia.POS
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
        #region Private fields

        // Connections
        private ILogger logger;
        /// <summary>
        /// Replaced after the main window exists when an ITransaction service is registered.
        /// </summary>
        private IExceptionGUI errorBox;
        // Service Provider
        private ServiceProvider serviceProvider = ServiceProvider.Instance;
        //SQL connection to keep open for single instance lock
        private SqlConnection singleInstanceLockConnection;

        /// <summary>
        /// Created in SubscribeMouseKeyHook and disposed in UnsubscribeMouseKeyHook. It stays null
        /// if startup returns before subscribing.
        /// </summary>
        private IKeyboardMouseEvents m_EventHook;

        #endregion

        #region Constructors
        /// <summary>
        /// Constructor
        /// </summary>
        public App()
        {
            // Forces TLS 1.2 for every outbound HTTP/HTTPS call made through ServicePointManager
            // in this process. It is set in the constructor so it applies before any startup code
            // makes a connection.
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
            ServicePointManager.Expect100Continue = true;
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Define the CurrentCulture (to be used by the Framework), also, set the language for all Frameworks forms.
        /// </summary>
        private void SetCulture()
        {
            /*
             * This fix the culture to give us the chance to handle the currencies symbol.
             * 
             * DigitSubstitution.NativeNational: it allows the Arabic numbers to be display in arabic if the location is set
             * to arabic too. This only works for non-windows forms controllers.
             */
            CultureInfo ci;
             // An unknown or invalid culture name in settings makes the CultureInfo constructor
             // throw, so it falls back to en-US.
             try
            {
                ci = new CultureInfo(RHSettingsBase.Culture);
            }
            catch
            {
                ci = new CultureInfo("en-US");
            }
            ci.NumberFormat.DigitSubstitution = DigitShapes.NativeNational;
            ci.NumberFormat = CultureInfo.CurrentCulture.NumberFormat;
            ci.DateTimeFormat = CultureInfo.CurrentCulture.DateTimeFormat;

            
            // Sets the culture both for the current UI thread and as the default for threads
            // created later, so background work formats the same way.
            Thread.CurrentThread.CurrentCulture = ci;
            Thread.CurrentThread.CurrentUICulture = ci;

            CultureInfo.DefaultThreadCurrentCulture = ci;
            CultureInfo.DefaultThreadCurrentUICulture = ci;
            
            // WPF elements do not follow the thread culture by default. Here an XmlLanguage is
            // built from the culture's IETF tag, and reflection sets its internal compatible
            // culture to this exact CultureInfo instance, so bindings pick up the number and date
            // formats chosen above.
            XmlLanguage xmlLanguage = XmlLanguage.GetLanguage(ci.IetfLanguageTag);
            typeof(XmlLanguage).GetField("_compatibleCulture", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(xmlLanguage, ci);
            // Changes the default Language for every FrameworkElement. WPF allows this metadata
            // override only once per type, so SetCulture must run only once per process.
            FrameworkElement.LanguageProperty.OverrideMetadata(typeof(FrameworkElement), new FrameworkPropertyMetadata(xmlLanguage) );

        }

        #endregion

        #region Overrided Methods

        /// <summary>
        /// When the application starts
        /// </summary>
        /// <param name="e"></param>
        protected override void OnStartup(StartupEventArgs e)
        {
            this.DispatcherUnhandledException += new DispatcherUnhandledExceptionEventHandler(App_DispatcherUnhandledException);

            string[] args = e.Args;

            // Get the parameters of command line, I needed for the migration
            if (args != null && args.Any(x => x.ToUpper().Contains("-C")))
            {
                string config = "";

                // Check for the filename of the config
                if (args.Any(x => x.ToUpper().Contains("-C:")))
                {
                    // Split with a limit of 2 keeps any later colons in the value. For example,
                    // "-c:C:\pos\store.config" gives "C:\pos\store.config".
                    config = args.FirstOrDefault(x => x.ToUpper().Contains("-C:")).Split(new[] { ':' }, 2)[1];
                }
                else
                {
                    // Falls back to the first argument naming a .config file, such as a bare
                    // "store.config" passed together with "-c".
                    config = args.FirstOrDefault(x => x.Contains(".config"));
                }

                RHSettingsBase.LoadConfig(config);
            }
            else
            {
                RHSettingsBase.LoadConfig("");
            }

            if (args != null && args.Any(x => x.ToUpper().Contains("-L:")) )
            {
                
                string layout = args.FirstOrDefault(x => x.ToUpper().Contains("-L:")).Split(new[] { ':' }, 2)[1];

                // Normalises a short name to a relative path. For example, "-l:Compact" becomes
                // "Layouts\Compact.xaml", resolved against the current directory.
                if (layout.IndexOf("Layouts\\") == -1) layout = "Layouts\\" + layout;
                if (layout.IndexOf(".xaml") == -1) layout += ".xaml";

                if (System.IO.File.Exists( layout ))
                {
                    RHSettings.MainLayout = layout;
                }
                else
                {
                    // A missing layout aborts startup, and the message shows the full path that
                    // was checked.
                    throw new System.Exception(string.Format("The layout {0} doesn't exist", System.IO.Path.GetFullPath(layout)));
                }

            }

            
            // set the culture
            SetCulture();

            // Defaults are registered only when nothing has registered these services already, so
            // earlier registrations win.
            if (!serviceProvider.IsRegistered(typeof(ILogger)))
            {
                logger = new TraceLogger("SelneRia.POS.log");
                serviceProvider.RegisterService(typeof(ILogger), logger);
            }

            if (!serviceProvider.IsRegistered(typeof(IExceptionGUI)))
            {
                errorBox = new RHErrorMessageBox("SelneRia POS", "1.0");
                serviceProvider.RegisterService(typeof(IExceptionGUI), errorBox);
            }

            // Make sure we don't close the program
            this.ShutdownMode = System.Windows.ShutdownMode.OnExplicitShutdown;

            //Check for a running instance
            if (!EnforceSingleInstance()) return;

            //Initialize the XAML style
            this.InitializeComponent();

            RadWindow mainWindow = new MainWindow();
            // Transparency is turned off for the main window before it is shown.
            RadWindowInteropHelper.SetAllowTransparency(mainWindow, false);

            mainWindow.Show();

            if (Current == null)
                return;

            // Window.GetWindow returns the WPF Window hosting the RadWindow, and assigning it here
            // enables OnMainWindowClose shutdown.
            Current.MainWindow = Window.GetWindow(mainWindow);

            // Allows the app to gracefully exit when the dialog is closed
            ShutdownMode = System.Windows.ShutdownMode.OnMainWindowClose;

            // Status we have a Main Window now, so we can swap the exception dialog (if were are using the exception from the Core GUI
            if (serviceProvider.IsRegistered(typeof(ITransaction)))
            {
                errorBox = new RHErrorMessageBox("SelneRia POS", "1.0");
            }

            // Events for idle user
            SubscribeMouseKeyHook();
        }

        protected override void OnExit(ExitEventArgs e)
        {
            UnsubscribeMouseKeyHook();

            // Disposing the connection ends the SQL session, and this releases the exclusive
            // application lock for this register.
            if (singleInstanceLockConnection != null)
            {
                singleInstanceLockConnection.Dispose();
                singleInstanceLockConnection = null;
            }
            base.OnExit(e);
        }
        void CurrentDomainOnUnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            if (e.ExceptionObject is Exception)
            {
                Logger.WriteException(e.ExceptionObject as Exception);
            }
        }

        void App_DispatcherUnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e)
        {
            // Marking the exception handled keeps the UI running after any exception on the
            // dispatcher thread. The exception is only logged.
            e.Handled = true;
            Logger.WriteException(e.Exception);
        }

        private void JumpList_JumpItemsRejected(object sender, JumpItemsRejectedEventArgs e)
        {

        }

        private void JumpList_JumpItemsRemovedByUser(object sender, JumpItemsRemovedEventArgs e)
        {

        }

        /// <summary>
        /// Uses in-application hooks, so any mouse click, key press or wheel movement in this
        /// process resets the idle timer.
        /// </summary>
        public void SubscribeMouseKeyHook()
        {
            // Events for idle user
            m_EventHook = Hook.AppEvents();
            m_EventHook.MouseDownExt += EventHookMouseDownExt;
            m_EventHook.KeyPress += EventHookKeyPress;
            m_EventHook.MouseWheel += EventHookMouseWheel;
        }

        private void EventHookMouseWheel(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            this.ResetIdleTimeout();
        }

        private void EventHookKeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            this.ResetIdleTimeout();
        }

        private void EventHookMouseDownExt(object sender, MouseEventExtArgs e)
        {
            this.ResetIdleTimeout();
        }

        public void UnsubscribeMouseKeyHook()
        {
            // Does nothing if the hook was never created, for example when startup stopped early.
            if (m_EventHook != null) {
                m_EventHook.MouseDownExt -= EventHookMouseDownExt;
                m_EventHook.KeyPress -= EventHookKeyPress;
                m_EventHook.MouseWheel -= EventHookMouseWheel;
                m_EventHook.Dispose();
            }
        }

        /// <summary>
        /// Resets the idle timout (called from application events)
        /// </summary>
        private void ResetIdleTimeout()
        {
            // The security service is looked up on every input event. Nothing happens when the
            // lookup yields null.
            var serviceProvider = ServiceProvider.Instance;
            ISecurity securityService = (ISecurity)serviceProvider.GetService(typeof(ISecurity));
            if (securityService != null)
            {
                securityService.Security_ResetIdleTimeOut();
            }
        }

        /// <summary>
        /// Makes sure the application is only running once on a specific register. Allows it to run on different registers on the same DB.
        /// Failsafe in case of locking failure.
        /// </summary>
        /// <returns>True to allow the application to run</returns>
        private bool EnforceSingleInstance()
        {
            // Declared outside the try so the outer catch can dispose it when something fails
            // after the connection is opened.
            SqlConnection conn = null;
            try
            {
                //Resource name to lock on
                string resourceName = string.Format("RMHPOS_{0}:{1}", RHSettingsBase.DatabaseName, RHSettingsBase.RegisterNumber);

                // ******
                // Open a connection to the DB on which to grab the lock
                // ******
                conn = new SqlConnection(RHSettingsBase.ConnectionString);
                try
                {
                    conn.Open();
                }
                catch (SqlException) {
                    conn.Dispose();
                    // An unreachable database does not block startup. The app runs without the
                    // lock.
                    return true; // failsafe if no connection
                }


                // ******
                // Set up the command that will attempt to get the lock
                // ******
                using (SqlCommand cmd = conn.CreateCommand())
                {
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.CommandText = "sp_getapplock";
                    cmd.Parameters.AddWithValue("@Resource", resourceName);
                    cmd.Parameters.AddWithValue("@LockMode", "Exclusive");
                    // Session ownership ties the lock to this connection rather than to a
                    // transaction, so it lasts until the connection closes.
                    cmd.Parameters.AddWithValue("@LockOwner", "Session");
                    // A timeout of 0 means the call does not wait: it fails at once if another
                    // session holds the lock.
                    cmd.Parameters.AddWithValue("@LockTimeout", 0);

                    SqlParameter rtnVal = new SqlParameter()
                    {
                        ParameterName = "@ReturnValue",
                        SqlDbType = System.Data.SqlDbType.Int,
                        Direction = System.Data.ParameterDirection.ReturnValue
                    };
                    cmd.Parameters.Add(rtnVal);

                    // ******
                    // Execute the command to get the lock
                    // ******
                    cmd.ExecuteNonQuery();
                    
                    // ******
                    // Look at the return value to see how we did
                    // ******
                    int locked = (int)rtnVal.Value;
                    // sp_getapplock returns 0 or 1 when the lock is granted and a negative code
                    // when it is refused, timed out, deadlocked or given a bad parameter.
                    if (locked < 0)
                    {
                        //We didn't grab the lock, this is a violation
                        MessageBox.Show("This register is already running MELDADEX POS, cannot run another instance.",
                                        SharedConstants.GLOBAL_RMHPOS_TITLE,
                                        MessageBoxButton.OK,
                                        MessageBoxImage.Exclamation,
                                        MessageBoxResult.OK,
                                        MessageBoxOptions.DefaultDesktopOnly);
                        conn.Dispose();
                        // Exit code 1 marks the refused start.
                        Application.Current?.Shutdown(1);  // Exit the application, otherwise the startup code keeps running against the database.
                        return false;
                    }
                }

                //Yah, we got the lock, keep the connection open to hold the lock
                singleInstanceLockConnection = conn;
            }
            catch (Exception ex)
            {
                // Any other error, such as a failing stored procedure call, is logged, and the
                // method still returns true, so the app runs without the lock.
                if (singleInstanceLockConnection == null && conn != null) //if conn wasn't null then we already disposed it, this is for the failsafe case
                {
                    conn.Dispose();
                }
                Logger.WriteException(ex);
            }
            return true;
        }
        #endregion
    }
}
