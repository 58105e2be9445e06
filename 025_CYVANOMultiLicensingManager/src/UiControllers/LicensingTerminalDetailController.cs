/*
 * Runs a licence-holder detail screen for terminals or users. InitializeAsync binds the view
 * model, labels each holder Perpetual, Subscription or None from two assignment checks, and starts
 * a background worker. TrySaveOrGetErrorMessageAsync turns the edited selections into holder
 * inserts and deletes inside one transaction. The worker polls the database for running instances
 * each second and, through ProgressChanged, keeps _runningTerminals and the view's active markers
 * current, which TryDeactivatingOrGetErrorMessage reads before a holder is disabled. PrepareClose
 * is the only thing that ends that polling loop, and each CheckandCreate method opens its own
 * connection to create a table that is absent.
 */
using MELDADEX.Central.Models;
using CYVANO.MultiLicensingManager.Interfaces;
using CYVANO.MultiLicensingManager.Interfaces.License;
using CYVANO.MultiLicensingManager.Models;
using CYVANO.MultiLicensingManager.Models.License;
using CYVANO.MultiLicensingManager.Models.Security;
using CYVANO.MultiLicensingManager.ViewModels;
using MELDADEX.ProdLicense.Rules;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.SqlClient;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using static MELDADEX.ProdLicense.Rules.Global;

namespace CYVANO.MultiLicensingManager.UiControllers
{
    public class LicensingTerminalDetailController : BaseDetailController<DetailContext>
    {
        private readonly IDataProvider _data;
        private readonly ILicensingQueries _queries;
        private readonly ILicensingCommands _commands;
        private readonly IMeldadexLogger _logger;
        private readonly ISyncGuidGenerator _syncGuidGenerator;
        /// <summary>
        /// Set by InitializeAsync and read by the worker, ProgressChanged, the save method and the
        /// deactivation check, so InitializeAsync has to run before any of them.
        /// </summary>
        private ILicensingHolderViewModel _view;
        private BackgroundWorker worker = new BackgroundWorker();
        /// <summary>
        /// Replaced as a whole on each progress report, never edited in place; an empty list means
        /// no running instances are known.
        /// </summary>
        private List<short> _runningTerminals = new List<short>();
        private IConnectionStringFactory _csf;
        private const int AppID = 30431;
        public LicensingTerminalDetailController(IDataProvider data, ILicensingQueries queries, ILicensingCommands commands, IMeldadexLogger logger, ISyncGuidGenerator syncGuidGenerator, IConnectionStringFactory csf)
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

            // Handlers are attached once here, but the worker is started only by InitializeAsync.
            worker.DoWork += worker_DoWork;
            worker.ProgressChanged += Worker_ProgressChanged;
        }
        private void Worker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // Reports that arrive after PrepareClose has requested cancellation are dropped, so
            // the view is not updated while it closes.
            if (worker.CancellationPending) return;
            // UserState is the sequence of running instance ids that worker_DoWork passed to
            // ReportProgress.
            IEnumerable<short> activeInstances = (IEnumerable<short>)e.UserState;

            // The reported sequence is copied into a new list, so later reads of _runningTerminals
            // see a fixed snapshot.
            if (activeInstances.Count() > 0)
                _runningTerminals = new List<short>(activeInstances);
            else
                _runningTerminals = new List<short>();

            _view.SetActiveInactiveInstances(activeInstances);
        }
        public void CheckandCreateMLMTerminalTable()
        {
            using (SqlConnection conn = new SqlConnection(_csf.GetConnectionString()))
            {
                conn.Open();
                // The table is created only when CheckTable reports it absent, so calling this
                // again on the same database adds nothing.
                if (!ApplicationSession.Command.CheckTable(conn, "MLM_AppTerminal"))
                {
                    ApplicationSession.Command.CreateMLM_AppTerminal(conn);
                }
            }

        }
        public void CheckandCreateTerminalTable()
        {
            using (SqlConnection conn = new SqlConnection(_csf.GetConnectionString()))
            {
                conn.Open();
                if (!ApplicationSession.Command.CheckTable(conn, "RR_AppTerminal"))
                {
                    ApplicationSession.Command.CreateRR_AppTerminal(conn);
                }
            }

        }
        public void CheckandCreateLicenseTerminalLinkTable()
        {
            using (SqlConnection conn = new SqlConnection(_csf.GetConnectionString()))
            {
                conn.Open();
                if (!ApplicationSession.Command.CheckTable(conn, "RR_AppLinkTerminal"))
                {
                    ApplicationSession.Command.CreateRR_AppLinkTerminal(conn);
                }
            }
        }
        public void CheckandCreateSubscriptionTerminalTable()
        {
            using (SqlConnection conn = new SqlConnection(_csf.GetConnectionString()))
            {
                conn.Open();
                // A subscription terminal table is created only when its subscription table
                // already exists. The MELDADEX and MLM pairs are checked separately, so a database may
                // get one, both or neither.
                if (ApplicationSession.Command.CheckTable(conn, "MELDADEX_Subscription") && !ApplicationSession.Command.CheckTable(conn, "MELDADEX_SubscriptionTerminal"))
                {
                    ApplicationSession.Command.CreateMELDADEX_SubscriptionTerminal(conn);
                }
                if (ApplicationSession.Command.CheckTable(conn, "MLM_Subscription") && !ApplicationSession.Command.CheckTable(conn, "MLM_SubscriptionTerminal"))
                {
                    ApplicationSession.Command.CreateMLM_SubscriptionTerminal(conn);
                }
            }
        }
        public string TryDeactivatingOrGetErrorMessage(int recId)
        {
            // If no running instances are known, any holder may be disabled, and an empty string
            // signals that.
            if (_runningTerminals == null || _runningTerminals.Count == 0)
                return string.Empty;

            // Convert.ToInt16 throws OverflowException for ids outside -32768 to 32767, but this
            // line runs only when at least one instance is running.
            short shortId = Convert.ToInt16(recId);

            if (_runningTerminals.Contains(shortId))
            {
                // A store-type product gets the word Terminal and any other type gets user. For
                // example, a store holder with id 7 that is in the running list yields the
                // Terminal message.
                string message = _view.LicenseProductType == LicenseProductType.store ? "Terminal" : "user";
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
        /// <summary>
        /// Asks whether holder regID is already assigned under code for appID and the given licence
        /// type. The callers here pass 1 for the check they label Perpetual and 2 for the one they
        /// label Subscription. A null context makes this method open, use and dispose its own
        /// transaction context, recording, logging and rethrowing any failure. A supplied context
        /// is used as is and left to the caller.
        /// </summary>
        public async Task<bool> RegisterAlreadyAssign(IMeldadexTransactionContext context, string code, int regID, int appID, int LicenseType)
        {
            if (context == default(IMeldadexTransactionContext))
            {
                using (IMeldadexTransactionContext newContext = await _data.StartTransactionContextAsync())
                {
                    try
                    {
                        return await _queries.HasLicenseHolderRegister(newContext, regID, code, appID, LicenseType);
                    }
                    catch (Exception ex)
                    {
                        newContext.Error = ex;
                        await _logger.LogErrorAsync(ex);
                        throw;
                    }
                }
            }
            else
            {
                return await _queries.HasLicenseHolderRegister(context, regID, code, appID, LicenseType);
            }
        }

        public async Task InitializeAsync(ILicensingHolderViewModel vm, LicenseProductType licenseType, RRAppKeyModel product)
        {
            // The view is stored first because the worker started at the end reads it.
            _view = vm;
            await _queries.GetLicenseHolderEntries(licenseType);
            IEnumerable<LicenseHolderViewModel> items = await _queries.GetLicenseTerminalHolderEntries(licenseType, _view.productID);

            using (IMeldadexTransactionContext context = await _data.StartTransactionContextAsync())
            {
                try
                {
                    foreach (LicenseHolderViewModel LVM in items)
                    {
                        // Both checks run for every holder. Perpetual wins when both are true, so
                        // a holder with both assignments shows as Perpetual with an empty expiry.
                        bool result = await RegisterAlreadyAssign(context, LVM.Code, LVM.RecID,
                            _view.productID, 1);
                        bool result1 = await RegisterAlreadyAssign(context, LVM.Code,
                            LVM.RecID, _view.productID, 2);

                        if (result == true)
                        {
                            LVM.LicenseType = "Perpetual";
                            LVM.RegisterID = LVM.RecID;
                            LVM.Selected = true;
                            LVM.Expiry = "";
                        }
                        else if (result1 == true)
                        {
                            LVM.LicenseType = "Subscription";
                            LVM.RegisterID = LVM.RecID;
                            LVM.Selected = true;
                            // Only subscription holders get an expiry, and it is read in the same
                            // transaction context as the checks.
                            LVM.Expiry = await _queries.GetSubscriptionExpiryDate(context, LVM.RecID, _view.productID);
                        }
                        else
                        {
                            LVM.LicenseType = "None";
                        }
                    }
                }
                catch (Exception)
                {
                }
            }


            _view.DataSource = items;

            // IsBusy stops a second RunWorkerAsync, which would throw InvalidOperationException
            // when InitializeAsync is called again.
            if (!worker.IsBusy)
            {
                worker.RunWorkerAsync();
            }
        }

        /// <summary>
        /// Applies the view's selections for one product in a single transaction and returns null
        /// on success. Failures are recorded on the context, logged and rethrown instead of being
        /// returned as a message.
        /// </summary>
        public async Task<string> TrySaveOrGetErrorMessageAsync(RRAppKeyModel product)
        {
            using (IMeldadexTransactionContext context = await _data.StartTransactionContextAsync())
            {
                try
                {
                    // The subscription id is stored on product before the loop because product is
                    // the object InsertSubscriptionLicensingHolderAsync receives.
                    var ret = _commands.GetSubscriptionID(context, product.Code, product.ID);
                    product.SubsriptionLicenseID = await ret;
                    foreach (LicenseHolderViewModel licHolder in _view.DataSource)
                    {
                        if (licHolder.Selected)
                        {
                            // These checks use the product's code, not the holder's. The branches
                            // below are tried in order and the first match wins. For example, a
                            // Perpetual product whose holder has only a subscription assignment
                            // takes the first branch, while one with neither assignment falls
                            // through to the plain insert.
                            bool result = await RegisterAlreadyAssign(context, product.Code,
                                licHolder.RecID, _view.productID, 1);
                            bool result1 = await RegisterAlreadyAssign(context, product.Code,
                                licHolder.RecID, _view.productID, 2);

                            // Perpetual product held by subscription only: with Reassign the
                            // subscription holder is removed and a licensing holder is inserted;
                            // without Reassign only the licensing-holder delete runs.
                            if (result == false && result1 == true && product.LicProductType == EnumLicenseType.Perpetual)
                            {
                                if (licHolder.Reassign)
                                {
                                    await _commands.DeleteSubscriptionHolderAsync(context, _view.productID, licHolder.RecID);
                                    await _commands.InsertLicensingHolderAsync(context, licHolder, _view.productID);
                                }
                                else
                                {
                                    await _commands.DeleteLicensingHolderAsync(context, _view.productID, licHolder.RecID);
                                }
                            }
                            else if (result == true && product.LicProductType == EnumLicenseType.Perpetual)
                            {
                                // Perpetual product already assigned perpetually: both paths
                                // delete and then reinsert the licensing holder.
                                if (licHolder.Reassign)
                                {
                                    await _commands.DeleteLicensingHolderAsync(context, _view.productID, licHolder.RecID);
                                    await _commands.InsertLicensingHolderAsync(context, licHolder, _view.productID);
                                }
                                else
                                {
                                    await _commands.DeleteLicensingHolderAsync(context, _view.productID, licHolder.RecID);
                                    await _commands.InsertLicensingHolderAsync(context, licHolder, _view.productID);
                                }
                            }
                            else if (result == false && product.LicProductType == EnumLicenseType.Perpetual)
                            {
                                // Reached only when neither assignment exists, because the
                                // subscription-only case is taken two branches up.
                                await _commands.InsertLicensingHolderAsync(context, licHolder, _view.productID);
                            }
                            else if (result1 == false && result == true && product.LicProductType == EnumLicenseType.Subscription)
                            {
                                // Subscription product held perpetually only: with Reassign the
                                // licensing holder is deleted and reinserted; without Reassign the
                                // subscription holder is deleted.
                                if (licHolder.Reassign)
                                {
                                    await _commands.DeleteLicensingHolderAsync(context, _view.productID, licHolder.RecID);
                                    await _commands.InsertLicensingHolderAsync(context, licHolder, _view.productID);
                                }
                                else
                                {
                                    await _commands.DeleteSubscriptionHolderAsync(context, _view.productID, licHolder.RecID);
                                }
                            }
                            else if (result1 == true && product.LicProductType == EnumLicenseType.Subscription)
                            {
                                if (licHolder.Reassign)
                                {
                                    // With Reassign, the subscription licensing holder is replaced
                                    // by deleting it and then inserting it for product.
                                    await _commands.DeleteSubscriptionLicensingHolderAsync(context, _view.productID, licHolder.RecID);
                                    await _commands.InsertSubscriptionLicensingHolderAsync(context, product, licHolder.RecID);
                                }
                                else
                                {
                                    if (_view.DataSource.FirstOrDefault(x => x.LicenseType == "Subscription" && x.RecID == licHolder.RecID && x.Reassign == false) == null && licHolder.Reassign)
                                    {
                                        await _commands.InsertSubscriptionLicensingHolderAsync(context, product, licHolder.RecID);
                                    }
                                }
                            }
                            else if (result1 == false && product.LicProductType == EnumLicenseType.Subscription)
                            {
                                // Reached only when neither assignment exists, because the
                                // perpetual-only case is caught three branches up.
                                await _commands.InsertSubscriptionLicensingHolderAsync(context, product, licHolder.RecID);
                            }
                        }
                        else if (!licHolder.Selected)
                        {
                            // Unselected holders lose both kinds of assignment for this product.
                            await _commands.DeleteLicensingHolderAsync(context, _view.productID, licHolder.RecID);
                            await _commands.DeleteSubscriptionHolderAsync(context, _view.productID, licHolder.RecID);

                        }
                    }

                    // The transaction is ended only after every holder has been processed, and an
                    // exception skips this call.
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
            // Runs on a thread-pool thread and keeps one open connection for the whole loop. flag
            // never changes, so the loop ends only at the cancellation check, which runs once per
            // pass. After PrepareClose the worker stops within about one second plus one query.
            bool flag = true;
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
                    // The async query runs on the thread pool and is blocked on with Result, so a
                    // failing query throws an AggregateException out of DoWork and ends the
                    // worker.
                    IEnumerable<short> shortList = Task.Run(async () => { return await _queries.GetRunningUserInstancesOfCentral(sql, _view.LicenseProductType); }).Result;
                    // ReportProgress hands the list to Worker_ProgressChanged through the
                    // synchronization context captured by RunWorkerAsync.
                    worker.ReportProgress(0, shortList);
                    Thread.Sleep(1000);
                }
            }
        }

        public async Task<bool> OpenRegisterLicenseAsync(RRAppKeyModel product, int numberOfSeats = 0)
        {
            RRLicenseManager _rrlicense = new RRLicenseManager();
            Assembly currentAssembly = Assembly.GetEntryAssembly();
            decimal majorVersion = Convert.ToDecimal(currentAssembly.GetName().Version.Major);
            KeySpecific keySpecific = KeySpecific.HostName;
            _rrlicense.Build(_csf.GetConnectionString(), product.ID, product.Code, product.Name, keySpecific, majorVersion);


            return await Task.FromResult(MELDADEX.ProdLicense.Rules.Global.OpenRegisterLicense(numberOfSeats, 0, ""));
        }
        public void PrepareClose()
        {
            // Only requests cancellation. The loop sees it at its next check, and ProgressChanged
            // ignores reports from then on.
            worker.CancelAsync();
        }
    }
}
