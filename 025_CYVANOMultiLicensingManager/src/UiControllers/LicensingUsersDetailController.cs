/*
 * Runs the user licence-holder screen. InitializeAsync loads the holders for a given application
 * into the view model and starts a worker that polls running instances each second.
 * ProgressChanged keeps _runningTerminals and the view's active markers current for
 * TryDeactivatingOrGetErrorMessage. Saving runs one transaction that issues a holder delete with
 * id 0 and then inserts each selected holder under the AppID constant. PrepareClose requests the
 * cancellation that is the only way out of the polling loop.
 */
using MELDADEX.Central.Models;
using CYVANO.MultiLicensingManager.Interfaces;
using CYVANO.MultiLicensingManager.Interfaces.License;
using CYVANO.MultiLicensingManager.Models;
using CYVANO.MultiLicensingManager.Models.Security;
using CYVANO.MultiLicensingManager.ViewModels;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.SqlClient;
using MELDADEX.ProdLicense.Rules;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using CYVANO.MultiLicensingManager.Models.License;

namespace CYVANO.MultiLicensingManager.UiControllers
{
    public class LicensingUsersDetailController : BaseDetailController<DetailContext>
    {
        private readonly IDataProvider _data;
        private readonly ILicensingQueries _queries;
        private readonly ILicensingCommands _commands;
        private readonly IMeldadexLogger _logger;
        private readonly ISyncGuidGenerator _syncGuidGenerator;
        private ILicensingHolderViewModel _view;
        private LicenseTerminalHolderViewModel _view1;
        private BackgroundWorker worker = new BackgroundWorker();
        private List<short> _runningTerminals = new List<short>();
        private IConnectionStringFactory _csf;
        /// <summary>
        /// Used by TrySaveOrGetErrorMessageAsync. InitializeAsync takes its own AppID parameter,
        /// which hides this constant inside that method.
        /// </summary>
        private const int AppID = 30431;
        public LicensingUsersDetailController(IDataProvider data, ILicensingQueries queries, ILicensingCommands commands, IMeldadexLogger logger, ISyncGuidGenerator syncGuidGenerator, IConnectionStringFactory csf)
        {
            _data = data;
            _queries = queries;
            _commands = commands;
            _logger = logger;
            _syncGuidGenerator = syncGuidGenerator;
            _csf = csf;

            //background worker section
            worker.WorkerReportsProgress = true;
            worker.WorkerSupportsCancellation = true;

            worker.DoWork += worker_DoWork;
            worker.ProgressChanged += Worker_ProgressChanged;
        }
        private void Worker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // Reports that arrive after cancellation is requested are ignored, so the closing view
            // is left untouched.
            if (worker.CancellationPending) return;
            IEnumerable<short> activeInstances = (IEnumerable<short>)e.UserState;

            if (activeInstances.Count() > 0)
                _runningTerminals = new List<short>(activeInstances);
            else
                _runningTerminals = new List<short>();

            _view.SetActiveInactiveInstances(activeInstances);
        }
        public string TryDeactivatingOrGetErrorMessage(int recId)
        {
            // If no running instances are known, disabling is allowed and the empty string signals
            // that.
            if (_runningTerminals == null || _runningTerminals.Count == 0)
                return string.Empty;

            // Throws OverflowException for ids outside the short range, and only when at least one
            // instance is running.
            short shortId = Convert.ToInt16(recId);

            if (_runningTerminals.Contains(shortId))
            {
                // Store-type holders are called store in the message, and all others user.
                string message = _view.LicenseProductType == LicenseProductType.store ? "store" : "user";
                return "There is an active connection with selected " + message + " , cannot disable it now. ";
            }

            return string.Empty;
        }
        public async Task<List<HQUserModel>> GetUserList()
        {
            return (await _queries.UserList()).ToList();
        }
        public async Task<List<StoreModel>> GetStoreList()
        {
            return (await _queries.StoreList()).ToList();
        }
        public async Task InitializeAsync(ILicensingHolderViewModel vm, LicenseProductType licenseType, int AppID)
        {
            _view = vm;
            // Unlike the terminal screen, the items are shown without any perpetual or
            // subscription labelling.
            IEnumerable<LicenseHolderViewModel> items = await _queries.GetLicenseTerminalHolderEntries(licenseType, AppID);
            _view.DataSource = items;
            if (!worker.IsBusy)
            {
                // The IsBusy check stops a repeat InitializeAsync from calling RunWorkerAsync on a
                // running worker, which would throw.
                worker.RunWorkerAsync();
            }
        }

        /// <summary>
        /// Returns null on success. Any failure is recorded on the context, logged and rethrown.
        /// </summary>
        public async Task<string> TrySaveOrGetErrorMessageAsync()
        {
            using (IMeldadexTransactionContext context = await _data.StartTransactionContextAsync())
            {
                try
                {
                    // Runs before the insert loop with holder id 0. Unselected holders get no call
                    // of their own.
                    await _commands.DeleteLicensingHolderAsync(context, AppID, 0);
                    foreach (LicenseHolderViewModel licHolder in _view.DataSource)
                    {
                        if (licHolder.Selected)
                        {
                            await _commands.InsertLicensingHolderAsync(context, licHolder, AppID);
                        }
                    }

                    // Reached only when every insert succeeded, and an exception skips it.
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
        private void worker_DoWork(object sender, DoWorkEventArgs e)
        {
            bool flag = true;
            // Keeps one connection open for the whole loop and polls once a second until
            // cancellation is requested. A failing query ends the worker through the blocking
            // Result call.
            using (SqlConnection sql = new SqlConnection(this._csf.GetConnectionString()))
            {
                sql.Open();
                while (flag)
                {
                    if (worker.CancellationPending)
                    {
                        e.Cancel = true;
                        return;
                    }
                    IEnumerable<short> shortList = Task.Run(async () => { return await _queries.GetRunningUserInstancesOfCentral(sql, _view.LicenseProductType); }).Result;
                    worker.ReportProgress(0, shortList);
                    Thread.Sleep(1000);
                }
            }
        }

        public async Task<bool> OpenRegisterLicenseAsync(RRAppKeyModel product, int numberOfSeats = 0)
        {
            // Builds the licence manager from the product and the entry assembly's major version,
            // then returns the global OpenRegisterLicense result in an already-completed task.
            RRLicenseManager _rrlicense = new RRLicenseManager();
            Assembly currentAssembly = Assembly.GetEntryAssembly();
            decimal majorVersion = Convert.ToDecimal(currentAssembly.GetName().Version.Major);
            KeySpecific keySpecific = KeySpecific.HostName;
            _rrlicense.Build(_csf.GetConnectionString(), product.ID,
                product.Code, product.Name, keySpecific, majorVersion);


            return await Task.FromResult(MELDADEX.ProdLicense.Rules.Global.OpenRegisterLicense(numberOfSeats, 0, ""));
        }
        public void PrepareClose()
        {
            // Only sets the cancellation request, which the polling loop and ProgressChanged both
            // check.
            worker.CancelAsync();
        }
    }
}
