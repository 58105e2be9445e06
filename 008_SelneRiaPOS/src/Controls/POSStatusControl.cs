/*
 * Shows the register number, application version, active database and a clock in a status control.
 * SetupControl fills these values and starts a ten-second DispatcherTimer, and TeardownControl
 * stops and discards that timer. On each tick the handler re-reads the settings, pings the offline
 * database when in offline mode, and reads the clock from the server's GETDATE over the shared
 * long-lived connection, falling back to the local clock. When the server query fails, the handler
 * reconnects through the resolved ITransaction, or shuts the application down if reconnecting
 * fails or the app is offline. The static IsReconnecting flag makes queries skip while a reconnect
 * is in progress.
 */
using System;
using System.Data.SqlClient;
using System.Globalization;
using System.Reflection;
using System.Windows;
using System.Windows.Threading;
using SelneRia.POS.Core.Controls;
using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Core.Shared.Helpers;
using SelneRia.POS.Core.Shared.Service.Logging;
using SelneRia.POS.Core.Shared.Services;
using SelneRia.POS.Core.Shared;

namespace SelneRia.POS.Controls
{
    public class POSStatusControl : RHCustomControlBase
    {
        /// <summary>
        /// Each of these is registered in the static constructor as a string property with its own
        /// default, so the control template can bind to it.
        /// </summary>
        public static readonly DependencyProperty RegisterIDProperty;
        public static readonly DependencyProperty VersionProperty;
        public static readonly DependencyProperty MyDateTimeProperty;
        public static readonly DependencyProperty DatabaseProperty;

        /// <summary>
        /// Resolved lazily and cached by the Transaction getter; it stays null while no
        /// ITransaction is registered.
        /// </summary>
        private ITransaction transaction;
        /// <summary>
        /// Created by StartThread and set back to null by AbortThread, so a later StartThread
        /// builds a new timer.
        /// </summary>
        private DispatcherTimer posStatusTimer;

        /// <summary>
        /// Static, so every instance shares it: while it is true, GetSqlTime returns an empty
        /// string without touching the connection, and ticks show the local clock.
        /// </summary>
        public static bool IsReconnecting { get; set; }

        static POSStatusControl()
        {
            RegisterIDProperty = DependencyProperty.Register("RegisterID", typeof(string), typeof(POSStatusControl), new PropertyMetadata(string.Empty, null));
            VersionProperty = DependencyProperty.Register("Version", typeof(string), typeof(POSStatusControl), new PropertyMetadata(string.Empty, null));
            // This default is computed once, when the type is first initialized, so it stays a
            // fixed time until SetupControl or a tick overwrites it.
            MyDateTimeProperty = DependencyProperty.Register("MyDateTime", typeof(string), typeof(POSStatusControl), new PropertyMetadata(DateTime.Now.ToShortTimeString(), null));
            DatabaseProperty = DependencyProperty.Register("Database", typeof(string), typeof(POSStatusControl), new PropertyMetadata(string.Empty, null));
            // Points the default style lookup at this type so the control uses its own theme
            // template.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(POSStatusControl), new FrameworkPropertyMetadata(typeof(POSStatusControl)));
        }

        public string RegisterID
        {
            get { return (string)GetValue(RegisterIDProperty); }
            set { SetValue(RegisterIDProperty, value); }
        }

        public string Version
        {
            get { return (string)GetValue(VersionProperty); }
            set { SetValue(VersionProperty, value); }
        }

        public string MyDateTime
        {
            get { return (string)GetValue(MyDateTimeProperty); }
            set { SetValue(MyDateTimeProperty, value); }
        }

        public string Database
        {
            get { return (string)GetValue(DatabaseProperty); }
            set { SetValue(DatabaseProperty, value); }
        }

        public ITransaction Transaction
        {
            get
            {
                // Only caches a value once the type is registered, so a missing service is looked
                // up again on later calls rather than remembered.
                if (transaction == null && ServiceProvider.IsRegistered(typeof(ITransaction)))
                {
                    transaction = (ITransaction)ServiceProvider.GetService(typeof(ITransaction));
                }

                return transaction;
            }
        }

        public ServiceProvider ServiceProvider
        {
            get { return ServiceProvider.Instance; }
        }

        protected override void SetupControl()
        {
            base.SetupControl();

            // The timer keeps the values current; the assignments below fill them right away so
            // the display does not wait ten seconds for the first tick.
            StartThread();

            if (!RHSettings.IsOfflineMode)
            {
                // Shown as server and database joined by a backslash; the tick handler repeats the
                // same choice, so a change of offline mode appears within one interval.
                Database = $"{RHSettings.ServerName}\\{RHSettings.DatabaseName}";
            }
            else
            {
                Database = $"{RHSettings.OfflineServerName}\\{RHSettings.OfflineDatabaseName}";
            }

            MyDateTime = DateTime.Now.ToShortTimeString();
            // Taken from the entry assembly, the executable that started the process, not from the
            // assembly that holds this control.
            Version = Assembly.GetEntryAssembly().GetName().Version.ToString();
            RegisterID = RHSettings.RegisterNumber.ToString();
        }

        protected override void TeardownControl()
        {
            base.TeardownControl();

            AbortThread();
        }

        private void StartThread()
        {
            if (posStatusTimer == null)
            {
                posStatusTimer = new DispatcherTimer()
                    {Interval = TimeSpan.FromSeconds(10)};
            }

            // Subscribing only while the timer is stopped keeps repeated calls from attaching the
            // handler twice.
            if (!posStatusTimer.IsEnabled)
            {
                posStatusTimer.Tick += PosStatusTimer_Tick;
                posStatusTimer.Start();
            }
        }

        private void AbortThread()
        {
            if (posStatusTimer != null)
            {
                // Detaching before the reference is dropped keeps the discarded timer from calling
                // back into this control.
                posStatusTimer.Tick -= PosStatusTimer_Tick;
                posStatusTimer.Stop();
                posStatusTimer = null;
            }
        }

        private void PosStatusTimer_Tick(object sender, EventArgs e)
        {
            if (!RHSettings.IsOfflineMode)
            {
                Database = $"{RHSettings.ServerName}\\{RHSettings.DatabaseName}";
            }
            else
            {
                Database = $"{RHSettings.OfflineServerName}\\{RHSettings.OfflineDatabaseName}";
                // Only done in offline mode; a failed ping logs and shuts the application down.
                Ping_OfflineDB();
            }

            // Without the shared connection the local clock is shown.
            if (DBManager.SqlConnetion_LongLive == null) this.MyDateTime = System.DateTime.Now.ToShortTimeString();
            else
            {

                var _dt = this.GetSqlTime(DBManager.SqlConnetion_LongLive);
                var dt = System.DateTime.Now;
                // The server text is parsed with US English rules and read as local time. An empty
                // result, from reconnecting or an error, or an unparsable one falls back to the
                // local clock. On failure TryParse overwrites dt with its default, so the else
                // branch reads Now again.
                if (!string.IsNullOrWhiteSpace(_dt) && DateTime.TryParse(_dt, CultureInfo.CreateSpecificCulture("en-US"), DateTimeStyles.AssumeLocal, out dt))
                {
                    MyDateTime = dt.ToShortTimeString();
                }
                else
                    MyDateTime = System.DateTime.Now.ToShortTimeString();

            }

            RegisterID = RHSettings.RegisterNumber.ToString();
        }

        private string GetSqlTime(SqlConnection sqlConn)
        {
            var r = string.Empty;
            // While another reconnect is running, no query is made and the caller gets the empty
            // string.
            if (!IsReconnecting)
            {
                // Records whether this call opened the connection; the finally block checks it
                // together with the connection state.
                bool IsOpenConnection = false;
                try
                {
                    if (sqlConn.State != System.Data.ConnectionState.Open)
                    {
                        IsOpenConnection = true;
                        sqlConn.Open();
                    }

                    var cmd = new SqlCommand("SELECT GETDATE() AS CurrentDateTime", sqlConn);
                    // Runs the async query on a pool task and blocks on Result, so the tick waits
                    // for the server before the clock updates.
                    return (System.Threading.Tasks.Task.Run(async () => await cmd.ExecuteScalarAsync()).Result).ToString();


                }
                catch (Exception ex)
                {
                    if (!RHSettings.IsOfflineMode)
                    {  
                        // Stops the timer first so no further ticks run while the reconnect
                        // handler works; a new timer is started only if reconnecting succeeds.
                        this.AbortThread();
                        IsReconnecting = true;
                        var flgReconnectdb = this.Transaction.Transaction_LostConnectionHandler();
                        if (!flgReconnectdb)
                        {

                            Logger.WriteMessage(SharedConstants.MAIN_ACTION_DATABASEINACCESSIBLE_MESSAGE);
                            // When the connection cannot be restored, the failure is logged and
                            // the application ends.
                            Application.Current.Shutdown();

                        }
                        else
                        {
                            IsReconnecting = false;
                            this.StartThread();
                        }
                    }
                    else
                    {
                        // In offline mode no reconnect is tried, and any query failure ends the
                        // application.
                        Logger.WriteMessage(SharedConstants.MAIN_ACTION_DATABASEINACCESSIBLE_MESSAGE);
                        Application.Current.Shutdown();

                    }

                    // The empty string makes the tick handler fall back to the local clock.
                    return r;
                }

                finally
                {
                    if (sqlConn.State != System.Data.ConnectionState.Open && IsOpenConnection)
                    {
                        sqlConn.Close();
                    }

                }
            }
            return r;

        }

        // Connect to Offline DB server to check existence
        private void Ping_OfflineDB()
        {
            // A new connection on every call, separate from the shared long-lived one, and closed
            // in the finally block.
            SqlConnection SqlConnetion_Offline = new SqlConnection(RHSettings.OfflineConnectionString);

            try
            {
                SqlConnetion_Offline.Open();
                var cmd = new SqlCommand("SELECT 1", SqlConnetion_Offline);
                // The scalar result is never used; only whether the query throws matters.
                var i = (System.Threading.Tasks.Task.Run(async () => await cmd.ExecuteScalarAsync()).Result).ToString();

            }
            catch (Exception ex)
            {
                Logger.WriteMessage(SharedConstants.MAIN_ACTION_DATABASEINACCESSIBLE_MESSAGE);
                Application.Current.Shutdown();

            }
            finally
            {
                SqlConnetion_Offline.Close();
            }



        }
    }
}
