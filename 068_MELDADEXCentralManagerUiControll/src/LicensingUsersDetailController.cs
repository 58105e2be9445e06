using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.SqlClient;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using MELDADEX.Central.Manager.Interfaces;
using MELDADEX.Central.Manager.Interfaces.Data;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.ProdLicense.Rules;

namespace MELDADEX.Central.Manager.UiControllers
{
    /// <summary>
    /// Controller for the seat holder screen: which users or stores hold the licence seats. It
    /// polls the connected instances once a second, so a holder that is connected cannot be
    /// taken off, and saves by rewriting the selected holders in one transaction.
    /// </summary>
    public class LicensingUsersDetailController : BaseDetailController<DetailContext>
    {
        private readonly IDataProvider _data;
        private readonly ILicensingQueries _queries;
        private readonly ILicensingCommands _commands;
        private readonly IMeldadexLogger _logger;
        private readonly IConnectionStringFactory _csf;
        private readonly BackgroundWorker worker = new BackgroundWorker();
        private ILicensingHolderViewModel _view;
        private List<short> _runningTerminals = new List<short>();

        public LicensingUsersDetailController(IDataProvider data, ILicensingQueries queries, ILicensingCommands commands, IMeldadexLogger logger, IConnectionStringFactory csf)
        {
            _data = data;
            _queries = queries;
            _commands = commands;
            _logger = logger;
            _csf = csf;

            worker.WorkerReportsProgress = true;
            worker.WorkerSupportsCancellation = true;
            worker.DoWork += worker_DoWork;
            worker.ProgressChanged += Worker_ProgressChanged;
        }

        /// <summary>
        /// The holders selected when the screen was loaded.
        /// </summary>
        public List<int> OriginalSelectedLines { get; private set; } = new List<int>();

        /// <summary>
        /// The holders the user took off since then.
        /// </summary>
        public List<int> RemovedLines { get; } = new List<int>();

        public async Task InitializeAsync(ILicensingHolderViewModel vm, LicenseProductType licenseType)
        {
            _view = vm;
            var items = (await _queries.GetLicenseHolderEntries(licenseType)).ToList();
            OriginalSelectedLines = items.Where(i => i.Selected).Select(i => i.RecID).ToList();
            RemovedLines.Clear();
            _view.DataSource = items;
            if (!worker.IsBusy)
            {
                worker.RunWorkerAsync();
            }
        }

        /// <summary>
        /// An empty string means the holder may be taken off; a connected one may not.
        /// </summary>
        public string TryDeactivatingOrGetErrorMessage(int recId)
        {
            if (_runningTerminals.Count == 0)
                return string.Empty;

            if (_runningTerminals.Contains(Convert.ToInt16(recId)))
            {
                string holder = _view.LicenseProductType == LicenseProductType.StoreLicense ? "store" : "user";
                return "There is an active connection with selected " + holder + " , cannot disable it now. ";
            }

            return string.Empty;
        }

        /// <summary>
        /// Rewrites the holders of the licence type: all are deleted, the selected ones inserted.
        /// Store seats are also tied to the product's subscription. Null on success; a failure is
        /// logged and rethrown.
        /// </summary>
        public async Task<string> TrySaveOrGetErrorMessageAsync()
        {
            using (IMeldadexTransactionContext context = await _data.StartTransactionContextAsync())
            {
                try
                {
                    await _commands.DeleteLicensingHolderAsync(context, _view.LicenseProductType);
                    foreach (LicenseHolderViewModel holder in _view.DataSource.Where(h => h.Selected))
                    {
                        await _commands.InsertLicensingHolderAsync(context, holder);
                    }

                    if (_view.LicenseProductType == LicenseProductType.StoreLicense && _view.Product != null)
                    {
                        await _commands.PrepareDBForLicensingHolderStoreTableAsync(context);
                        await _commands.DeleteFromLicenseHolderStoreAsync(context, RemovedLines);
                        var subscriptionId = await _commands.GetSubscriptionIDBySerialKeyAsync(context, _view.Product.Code);
                        foreach (var holder in _view.DataSource.Where(h => h.Selected && !OriginalSelectedLines.Contains(h.RecID)))
                        {
                            await _commands.InsertLicenseingHolderStoreAsync(context, subscriptionId, holder.RecID);
                        }
                    }

                    await context.EndTransactionAsync();
                }
                catch (Exception ex)
                {
                    context.Error = ex;
                    await _logger.LogErrorAsync(ex);
                    throw;
                }
            }

            return null;
        }

        /// <summary>
        /// Asks the polling to stop; it ends within about one interval.
        /// </summary>
        public void PrepareClose()
        {
            worker.CancelAsync();
        }

        private void Worker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            if (worker.CancellationPending) return;
            var activeInstances = (IEnumerable<short>)e.UserState;
            _runningTerminals = new List<short>(activeInstances);
            _view.SetActiveInactiveInstances(activeInstances);
        }

        private void worker_DoWork(object sender, DoWorkEventArgs e)
        {
            using (var sql = new SqlConnection(_csf.GetConnectionString()))
            {
                sql.Open();
                while (!worker.CancellationPending)
                {
                    var running = Task.Run(() => _queries.GetRunningUserInstancesOfCentral(sql, _view.LicenseProductType)).Result;
                    worker.ReportProgress(0, running);
                    Thread.Sleep(1000);
                }
                e.Cancel = true;
            }
        }
    }
}
