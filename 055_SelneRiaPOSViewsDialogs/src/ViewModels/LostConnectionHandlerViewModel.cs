/*
 * Shows a lost-database-connection dialog that counts down the total retry time once per second
 * and periodically tests whether the database answers again. When the dialog loads it works out
 * the total time from the retry settings and starts a background worker that runs the countdown
 * loop and calls PingDB at each retry interval. A successful ping closes the dialog with true,
 * while the countdown running out or the OK button closes it with false. The OK handler and the
 * loop share the worker's cancellation flag, which stops the loop.
 */
using System;
using System.ComponentModel;
using System.Data.SqlClient;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Threading;
using SelneRia.POS.Core.BaseDialogs;
using SelneRia.POS.Core.Shared;
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Contracts.Arguments;
using SelneRia.POS.Core.Shared.Extensions;
using SelneRia.POS.Core.Shared.Helpers;
using SelneRia.POS.Resources;

namespace SelneRia.POS.Views.Dialogs.ViewModels
{
    public class LostConnectionHandlerViewModel : RHLookupDialogViewModelBase
    {
        #region fields

        /// <summary>
        /// Created on dialog load and cancelled, disposed and cleared by OK; the loop reads its
        /// cancellation flag after each one-second sleep.
        /// </summary>
        private BackgroundWorker _backgroundWorker;
        private string _message;
        /// <summary>
        /// Ordinal of the next reconnect attempt shown to the user; starts at 1 and goes up after
        /// each failed ping.
        /// </summary>
        private int _reconnectTime;
        /// <summary>
        /// Attempts multiplied by timeout, so 3 attempts of 10 seconds give 30.
        /// </summary>
        private int _totalRetryTime;

        #endregion

        public LostConnectionHandlerViewModel()
        {
        }

        #region properties

        /// <summary>
        /// Get or set Message
        /// </summary>
        public string Message
        {
            get { return _message; }
            set
            {
                _message = value;
                NotifyPropertyChanged("Message");
            }
        }

        #endregion properties

        #region methods

        /// <summary>
        /// Init the VM
        /// </summary>
        /// <param name="argument"></param>
        protected override void OnInit(InitRHDialogArgument argument)
        {
            base.OnInit(argument);
        }

        protected override void OnExecuteOkCommand(object parameter)
        {
            try
            {
                // The worker is null if OK is pressed before the dialog has loaded or after a
                // previous OK.
                if (_backgroundWorker != null)
                {
                    // Requesting cancellation makes the loop return at its next check instead of
                    // closing the dialog itself.
                    _backgroundWorker.CancelAsync();
                    _backgroundWorker.Dispose();
                    _backgroundWorker = null;
                }

                GC.Collect();
                Close(false);
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                // Errors during shutdown are shown in a message box rather than thrown to the
                // caller.
                SelvaRel.Show(e.Message, Strings.GLOBAL_RMHPOS_TITLE, MessageBoxButton.OK, MessageBoxImage.Exclamation, true);
            }
        }

        protected override void OnDialogLoaded()
        {
            base.OnDialogLoaded();
            _totalRetryTime = RHSettings.DBRetry_Attempts * RHSettings.DBRetry_Timeout;
            Message = string.Format(SharedConstants.MAIN_ACTION_DATABASELOSTCONNECTION_MESSAGE, _totalRetryTime);
            Dispatcher.CurrentDispatcher.DoEvents();

            _backgroundWorker = new BackgroundWorker
            {
                WorkerReportsProgress = true,
                WorkerSupportsCancellation = true
            };
            _reconnectTime = 1;

            // Only DoWork is subscribed, so the ProgressChanged and RunWorkerCompleted handlers
            // below are not wired to the worker.
            _backgroundWorker.DoWork += BackgroundWorker_DoWork;
            _backgroundWorker.RunWorkerAsync();
        }

        private void BackgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
        }

        private void BackgroundWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            Message = string.Format(SharedConstants.MAIN_ACTION_DATABASELOSTCONNECTION_MESSAGE, e.ProgressPercentage);
        }

        private async void BackgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            var worker = sender as BackgroundWorker;

            // The countdown runs from total-1 down to 1, so with 3 attempts of 10 seconds it shows
            // 29..1 and pings at 20 and 10.
            var countdown = _totalRetryTime - 1;
            while (countdown > 0)
            {
                Thread.Sleep(1000);
                // Checked after each sleep so that an OK press stops the loop within about one
                // second.
                if (worker.CancellationPending)
                {
                    return;
                }

                Message = string.Format(SharedConstants.MAIN_ACTION_DATABASELOSTCONNECTION_MESSAGE, countdown);
                Message += "\n" + string.Format(SharedConstants.MAIN_ACTION_DATABASELOSTCONNECTION_RECONNECTATTEMPTS_MESSAGE, _reconnectTime, RHSettings.DBRetry_Attempts);

                // A ping happens whenever the remaining seconds are an exact multiple of the retry
                // timeout.
                if (countdown % RHSettings.DBRetry_Timeout == 0)
                {
                    Message += "\n\n" + SharedConstants.MAIN_ACTION_DATABASELOSTCONNECTION_RECONNECTING_MESSAGE;
                    // Cancellation is checked again after the ping so that a dialog already closed
                    // by OK is not closed a second time with true.
                    if (await PingDB() && !worker.CancellationPending)
                    {
                        Close(true);
                        e.Cancel = true;
                        worker.CancelAsync();
                        worker.Dispose();
                        GC.Collect();
                        return;
                    }

                    _reconnectTime++;
                }

                countdown--;
            }

            // The loop ended without a successful ping, so the dialog closes with false unless OK
            // already closed it.
            if (!worker.CancellationPending)
            {
                Close(false);
            }
        }

        /// <summary>
        /// Opens a connection with the configured connection string and runs SELECT 1. It returns
        /// true only if both steps complete, turns any exception into false, and closes the
        /// connection in every case.
        /// </summary>
        private async Task<bool> PingDB()
        {
            var connectionString = RHSettingsBase.ConnectionString;

            var cn = new SqlConnection(connectionString);
            try
            {
                await cn.OpenAsync();
                var cm = new SqlCommand("SELECT 1", cn);
                await cm.ExecuteScalarAsync();
                return true;
            }
            catch (Exception)
            {
                return false;
            }
            finally
            {
                cn.Close();
            }
        }

        #endregion methods
    }
}
