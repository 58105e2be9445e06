/*
 * Tab view model for configuration tasks: migrating data in from two older loyalty sources,
 * pushing configuration to central, and rebuilding local data from central. Each migration runs on
 * a BackgroundWorker, with IsBusy set for the whole run and cleared in the completion handler. The
 * central download runs inside a ProgressDialog whose worker calls DownloadCentralData, and
 * ReloadData follows once StartWorker returns. Both central commands are enabled only while
 * LoyaltyTransactionModel.CanUpdateConfig is false.
 */
using System.ComponentModel;
using System.IO;
using System.Reflection;
using System.Web;
using System.Windows;
using System.Windows.Input;
using SelneRia.CustomExtension.Framework.Data;
using SelneRia.CustomExtension.Framework.MVVM;
using SelneRia.CustomExtension.Framework.UI;
using SelneRia.Loyalty.Common.Helpers;
using SelneRia.Loyalty.Common.Helpers.Central;
using SelneRia.Loyalty.Common.UI.Controls;
using SelneRia.Loyalty.Manager.ViewModels.Configuration;
using SelneRia.Loyalty.Manager.Views;
using SelneRia.Loyalty.Resources;
using SelneRia.POS.Core.Shared.Commands;
using SelneRia.POS.Core.Shared.Helpers;
using CentralMigration = SelneRia.Loyalty.Manager.ViewModels.Configuration.CentralMigration;

namespace SelneRia.Loyalty.Manager.ViewModels
{
    public class ConfigurationViewModel : ManagerViewModelBase
    {
        #region Fields

        private ICommand heroPointMigrateCommand;
        private ICommand qRewardMigrateCommand;
        private bool isBusy;
        private ICommand syncToCentralCommand;
        private ICommand getConfigFromCentralCommand;

        #endregion

        #region Constructors

        public ConfigurationViewModel(ManagerTabViewBase view)
            : base(view)
        {
        }

        #endregion

        #region Properties

        public ICommand HeroPointMigrateCommand
        {
            get
            {
                return heroPointMigrateCommand ?? (heroPointMigrateCommand = new DelegateCommand(ExecuteHeroPointMigrateCommand));
            }
        }

        public ICommand SyncToCentralCommand
        {
            get
            {
                return syncToCentralCommand ??
                       (syncToCentralCommand = new DelegateCommand(ExecuteSyncToCentralCommand, CanSyncToCentralCommand));
            }
        }

        public ICommand GetConfigFromCentralCommand
        {
            get
            {
                return getConfigFromCentralCommand ??
                       (getConfigFromCentralCommand =
                           new DelegateCommand(ExecuteGetConfigFromCentralCommand, CanExecuteGetConfigFromCentralCommand));
            }
        }

        public ICommand QRewardMigrateCommand
        {
            get
            {
                return qRewardMigrateCommand ?? (qRewardMigrateCommand = new DelegateCommand(ExecuteQRewardMigrateCommand));
            }
        }

        public bool IsBusy
        {
            get
            {
                return isBusy;
            }
            set
            {
                if (isBusy != value)
                {
                    isBusy = value;
                    OnPropertyChanged("IsBusy");
                }
            }
        }

        /// <summary>
        /// Virtual, so a derived class can supply a different migration object. By default this is
        /// the shared Instance.
        /// </summary>
        protected virtual HeroPointMigration HeroPointMigration
        {
            get { return HeroPointMigration.Instance; }
        }

        protected virtual QRewardMigration QRewardMigration
        {
            get { return QRewardMigration.Instance; }
        }

        #endregion

        #region Methods

        private bool CanSyncToCentralCommand()
        {
            // Enabled only when CanUpdateConfig is false; the get-config command uses the same
            // condition.
            return !LoyaltyTransactionModel.CanUpdateConfig;
        }

        private void ExecuteSyncToCentralCommand()
        {
            DispatcherExtensions.DoEvents(System.Windows.Threading.Dispatcher.CurrentDispatcher);

            // Run is called synchronously on the calling thread, not on a worker.
            CentralMigration.Instance.Run();
        }

        private bool CanExecuteGetConfigFromCentralCommand()
        {
            return !LoyaltyTransactionModel.CanUpdateConfig;
        }

        private void ExecuteGetConfigFromCentralCommand()
        {
            var progressDialog = new ProgressDialog();
            progressDialog.Owner = Application.Current.MainWindow;
            progressDialog.Header = Strings.Manager_DownloadCentralData;
            // The dialog's worker calls DownloadCentralData and passes in the BackgroundWorker
            // used for progress and cancellation.
            progressDialog.OnDoWork = DownloadCentralData;
            progressDialog.StartWorker();

            LoyaltyTransactionModel.ReloadData();
        }

        private void ExecuteHeroPointMigrateCommand()
        {
            IsBusy = true;
            DispatcherExtensions.DoEvents(System.Windows.Threading.Dispatcher.CurrentDispatcher);
            var worker = new BackgroundWorker();
            // Run executes on the worker thread. The completion handler runs back on the thread
            // that started the worker, so the alerts and the IsBusy change happen there.
            worker.DoWork += (sender, e) => HeroPointMigration.Run();
            worker.RunWorkerCompleted += (sender, e) =>
            {
                // This migration reloads data whatever the outcome, before its result is checked.
                LoyaltyTransactionModel.ReloadData();
                if (e.Cancelled || e.Error != null)
                {
                    MessageHelper.Alert(e.Error.Message);
                }
                else
                {
                    MessageHelper.Alert("Migrated from Hero point 3.x finish!");
                }

                IsBusy = false;
            };
            worker.RunWorkerAsync();
        }

        private void ExecuteQRewardMigrateCommand()
        {
            IsBusy = true;
            DispatcherExtensions.DoEvents(System.Windows.Threading.Dispatcher.CurrentDispatcher);
            var worker = new BackgroundWorker();
            worker.DoWork += (sender, e) => QRewardMigration.Run();
            worker.RunWorkerCompleted += (sender, e) =>
            {
                // Unlike the other migration, data is reloaded only when no error occurred.
                if (e.Error != null)
                {
                    MessageHelper.Alert("Migrated from Q-Reward failed! " + e.Error.Message);
                }
                else
                {
                    LoyaltyTransactionModel.ReloadData();
                    MessageHelper.Alert("Migrated from Q-Reward finish!");
                }

                IsBusy = false;
            };
            worker.RunWorkerAsync();
        }

        /// <summary>
        /// The order matters: current tables are dropped and recreated before anything is
        /// downloaded, programs come before per-account points, and recalculation runs last.
        /// Progress -1 marks status text that carries no percentage.
        /// </summary>
        private void DownloadCentralData(BackgroundWorker worker)
        {
            // Delete current data
            worker.ReportProgress(-1, Strings.Manager_DownloadCentralData_DeleteCurrentData);
            // The drop script is an embedded resource and is run in one ExecuteNonQuery call
            // against ModelHelper.ConnectionString.
            var assembly = Assembly.GetExecutingAssembly();
            var resourceName = "SelneRia.Loyalty.Manager.DropTable.sql";
            using (var stream = assembly.GetManifestResourceStream(resourceName))
            using (var reader = new StreamReader(stream))
            {
                var drop = reader.ReadToEnd();
                DbHelper.ExecuteNonQuery(ModelHelper.ConnectionString, drop);
            }

            LoyaltyTransactionModel.CreateDataTables();

            // Download settings from central
            worker.ReportProgress(-1, Strings.Manager_DownloadCentralData_DownloadSettings);
            // GetAwaiter().GetResult() blocks the worker thread until each download finishes, so
            // the steps run strictly one after another.
            CentralExtensionHelper.Instance.GetJobFromServer(@"Extension/MeldadexLoyalty/GetLoyaltyPrograms").GetAwaiter().GetResult();

            // Download point for all accounts
            var percent = 0d;
            var accountNumbers = LoyaltyTransactionModel.GetAllAccountNumbers();
            // Each account adds an equal share of 100. For example, 4 accounts add 25 each and
            // report 25, 50, 75 and 100.
            var accountNumberPercent = 100f / accountNumbers.Count;
            foreach (var accountNumber in accountNumbers)
            {
                // Cancellation is checked before each account. Returning here also skips the final
                // recalculation.
                if (worker.CancellationPending)
                    return;

                // Blank account numbers are skipped without adding their share, so the final
                // percentage can stay below 100.
                if (string.IsNullOrWhiteSpace(accountNumber)) continue;

                // The account number is URL-encoded before it goes into the query string.
                CentralExtensionHelper.Instance.GetJobFromServer(@"Extension/MeldadexLoyalty/GetCustomerPoint?accountNumber=" + HttpUtility.UrlEncode(accountNumber)).GetAwaiter().GetResult();
                percent += accountNumberPercent;
                worker.ReportProgress((int)percent, string.Format(Strings.Manager_DownloadCentralData_DownloadPointForCustomer, accountNumber));
            }

            // Recalculate data
            worker.ReportProgress((int)percent, Strings.Manager_DownloadCentralData_RecalculateData);
            LoyaltyTransactionModel.RecalculatePointData();
        }
        #endregion
    }
}
