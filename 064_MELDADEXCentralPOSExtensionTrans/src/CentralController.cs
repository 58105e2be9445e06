/*
 * Connects the POS to a central server as a plug-in exported through MEF as an ICustomExtension.
 * The constructor sets up process-wide networking, the flash bridge and the static
 * ApiConsumerHelper identity, then reads the central configuration. Only when central mode is on
 * and the POS is online does it store the server URL, register its own dialog controls with the
 * ServiceProvider and subscribe its handlers to transaction events. Batch, customer, ship-to,
 * order, time-clock and report events are forwarded to singleton modules. The voucher and
 * customer-lookup handlers call the central REST API synchronously by blocking on Task.Run, and
 * they decompress JSON replies and drop entries that repeat a SyncGuid.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Windows;
using SelneRia.POS.Core.Shared.Contracts.Extensions;
using SelneRia.POS.Core.Shared.MetaData;
using Newtonsoft.Json;
using SelneRia.POS.Core.Shared.Contracts.Models;
using System.Collections.Generic;
using SelneRia.POS.Core.BaseDialogs;
using SelneRia.POS.Core.Shared.Contracts.ViewModels;
using SelneRia.POS.Core.Shared.Contracts.Arguments;
using MELDADEX.Central.POS.Extension.Transaction.Modules;
using SelneRia.POS.Core.Shared.RequestModels;
using SelneRia.POS.Core.Shared.Services;
using SelneRia.POS.Core.Shared.Helpers;
using System.Diagnostics;
using SelneRia.POS.Resources;
using System.Threading.Tasks;
using System.Linq;
using SelneRia.POS.Core.Shared.Contracts.Views;
using System.Data.SqlClient;
using MELDADEX.Central.POS.Extension.Transaction.Helpers;
using SelneRia.POS.Core.Shared.Enumerations;
using SelneRia.POS.Contracts;
using System.ComponentModel;
using System.ComponentModel.Composition;
using MELDADEX.Central.POS.Extension.Transaction.Models;
using SelneRia.POS.Core.GlobalModels;
using SelneRia.POS.Core.Shared.Service.Logging;
using SelneRia.POS.Core.Shared.Extensions;
using MELDADEX.Communication.Core.Helpers;
using MELDADEX.Central.POS.Extension.Transaction.Views;
using MELDADEX.Central.Communication.Helpers;
using MELDADEX.Central.FlashBridge.Arguments;
using MELDADEX.Central.FlashBridge.Components;

using MELDADEX.Central.Communication.Components;
using MELDADEX.Central.Communication.Models;

namespace MELDADEX.Central.POS.Extension.Transaction
{
    /// <summary>
    /// For MELDADEX POS User
    /// </summary>
    [Export(typeof(ICustomExtension))]
    [ExtensionMetadata("MELDADEXCentralTransactionExtension", "MELDADEXCentralTransactionExtension Loader", "MELDADEX", "e2d5230a-9783-46cb-a839-000000000001", 1, 0, 0)]
    public class CentralController : ICustomExtension
    {
        /// <summary>
        /// Static display name shared by every instance; because it is a public non-readonly field,
        /// any code can reassign it.
        /// </summary>
        public static string Modulename = "MELDADEX Central Transaction Extension";

        /// <summary>
        /// Holds the service provider object
        /// </summary>
        private readonly ServiceProvider _serviceProvider = ServiceProvider.Instance;

        /// <summary>
        /// Assigned only when ITransaction is registered, but the constructor and nearly every
        /// handler dereference it, so that service must be registered before this extension is
        /// constructed.
        /// </summary>
        private readonly ITransaction _transaction;

        /// <summary>
        /// Assigned only in central mode when the view model service is registered; the item-added
        /// handler uses it to clear the busy flag after it removes a non-returnable voucher.
        /// </summary>
        private readonly ITransactionViewModel _transactionVM;

        /// <summary>
        /// Replaced by a new control each time the availability custom action fires, so it holds
        /// the most recently shown dialog content.
        /// </summary>
        public Views.HqAvalaibilityControl HqAvalaibilityControl { get; set; }

        /// <summary>
        /// Replaced by a new control each time the return custom action fires; the transaction is
        /// passed to that control's constructor.
        /// </summary>
        public Views.TransactionReturnControl TransactionReturnControl { get; set; }

        /// <summary>
        /// Returns the same resource string on every call, whatever the extension's state.
        /// </summary>
        public string Title
        {
            get
            {

                return UXResources.Control_AR_Customer;
            }
        }

        /// <summary>
        /// Assigned once in the constructor. A null model, or one with CentralMode false, leaves
        /// the extension passive: no URL is stored, no controls are registered and no events are
        /// subscribed.
        /// </summary>
        public MELDADEX.Central.Data.Models.MELDADEXCentralModel MeldadexCentralModel { get; }

        /// <summary>
        /// The order of steps matters: networking settings come first, then service lookup, bridge
        /// initialisation and API identity, and only then the configuration fetch that depends on
        /// them.
        /// </summary>
        public CentralController()
        {
            // ServicePointManager settings are process-wide, so these protocol choices apply to
            // every later HTTP connection in the application, not only to the central API calls
            // made here.
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;
            // With Expect100Continue on, a request that carries a body sends an Expect header and
            // waits for the server's 100 response before it sends the body; this also applies
            // process-wide.
            ServicePointManager.Expect100Continue = true;


            // IsRegistered is checked before GetService, but the lines below read
            // _transaction.Configuration whether or not the lookup succeeded.
            if (_serviceProvider.IsRegistered(typeof(ITransaction)))
            {
                _transaction = (ITransaction)_serviceProvider.GetService(typeof(ITransaction));
            }


            // The bridge must be initialised with the connection string and store ID before
            // GetMELDADEXCentralModel is called a few lines below, because that call goes through
            // this same singleton.
            MELDADEXFlashBridge.Instance.Initialize(new MELDADEX.Central.FlashBridge.Arguments.MELDADEXFlashBridgeInitArgument()
            {
                ConnectionString = RHSettingsBase.ConnectionString,
                StoreID = _transaction.Configuration.StoreID
            });

            // These static values identify the store, register and cashier for every later
            // ApiConsumerHelper call. The cashier number falls back to an empty string when no
            // cashier is set yet, and the login-success handler refreshes it.
            ApiConsumerHelper.StoreID = _transaction.Configuration.StoreID;
            ApiConsumerHelper.RegisterNumber = _transaction.Configuration.Register.Number;
            ApiConsumerHelper.CashierNumber = _transaction.Cashier?.Number ?? string.Empty;

            // Get Central Configuration
            MeldadexCentralModel = Task.Run(async () => await MELDADEXFlashBridge.Instance.GetMELDADEXCentralModel()).Result;

            // Check that MELDADEX Central is enabled or not
            if (MeldadexCentralModel != null && MeldadexCentralModel.CentralMode)
            {
                // Set Instances
                if (_serviceProvider.IsRegistered(typeof(ITransactionViewModel)))
                {
                    // Captured before the offline check, so the view model is set even when the
                    // method returns early below.
                    _transactionVM
                        = (ITransactionViewModel)_serviceProvider.GetService(typeof(ITransactionViewModel));
                }

                // Offline, the constructor stops here: IsMELDADEXCentralEnabled, the server URL,
                // the control registrations, the event subscriptions and
                // HasMELDADEXCentralExtension are all left untouched.
                if (_transaction.IsOfflineMode)
                {

                    return;
                }

                // Update the Transaction with MELDADEX Central Enabled
                _transaction.IsMELDADEXCentralEnabled = MeldadexCentralModel.CentralMode;

                // Update Transaction with Central Server's URL
                if (!string.IsNullOrWhiteSpace(MeldadexCentralModel.ServerURL))
                {
                    // Only one trailing backslash is removed, and forward slashes are kept. For
                    // example, a value of "srv\" becomes "srv", while "srv/" stays as it is.
                    var url = MeldadexCentralModel.ServerURL;
                    // Trim trainlining backword slash from the URL
                    if (url.EndsWith("\\"))
                    {
                        url = url.Substring(0, url.Length - 1);
                    }

                    // The same trimmed URL goes to both the transaction and
                    // ApplicationContext.RestServerUrl, so both consumers use one value.
                    _transaction.MELDADEXCentralServerUrl = url;

                    ApplicationContext.RestServerUrl = url;
                }
                else 
                {
                    // A blank URL is treated as fatal: the condition is logged, the shutdown event
                    // is raised on the transaction and WPF is asked to close the application.
                    Logger.WriteMessage("Central Server Url is empty, you needs to enter Central Server URL in MELDADEX Store Manager > Configuration > Multi-Store Tab.");
                    // Stores the blank value, so ApplicationContext.RestServerUrl never keeps an
                    // older URL once this branch runs.
                    ApplicationContext.RestServerUrl = MeldadexCentralModel.ServerURL;
                    _transaction.OnTransactionEvent_InvokeShutdownApplication();
                    // Application.Shutdown returns to its caller instead of throwing, so the
                    // registrations and subscriptions below still run in this branch.
                    Application.Current.Shutdown();
                }

                try
                {
                    // Each control is created here exactly once, and later lookups, such as the AR
                    // background work and the purchase history handler, receive that same
                    // instance. All the registrations share one try, so an exception in any
                    // constructor is logged and the registrations after it are skipped.
                    ServiceProvider.Instance.RegisterService(typeof(IItemLookupControl), new ItemLookupCustomControl());
                    ServiceProvider.Instance.RegisterService(typeof(IVoucherBalanceCheckControl), new VoucherBalanceCheckControl());
                    ServiceProvider.Instance.RegisterService(typeof(IVoucherBalanceInfoControl), new VoucherBalanceInfoControl());
                    ServiceProvider.Instance.RegisterService(typeof(IVoucherVerificationControl), new VoucherVerificationControl());
                    ServiceProvider.Instance.RegisterService(typeof(IVoucherSerialLookupControl), new VoucherSerialLookupControl());
                    ServiceProvider.Instance.RegisterService(typeof(ISelectVoucherItemControl), new SelectVoucherItemControl());
                    ServiceProvider.Instance.RegisterService(typeof(Views.GlobalPurchaseHistoryView), new Views.GlobalPurchaseHistoryView());
                    ServiceProvider.Instance.RegisterService(typeof(ICreateAsARAccountControl), new Views.CreateAsARAccountControl());
                }
                catch (Exception ex)
                {
                    LoggingModule.Log(ex);
                }
                // Initialize Parameters
                InitializeParameters();
                // Subscribe to Events
                SubscribeToEvents();
                SubscribeToEventsCustomerOnline();
                LoggingModule.Log("POS Central Extension is loaded", EventLogEntryType.Information);
                _transaction.HasMELDADEXCentralExtension = true;
            }
            else
            {

                LoggingModule.Log("POS Central Extension is not loaded due to MELDADEX Cental is disabled.", EventLogEntryType.Information);
            }

        }

        /// <summary>
        /// SyncGuidHelpers.StoreId is static, so this store ID applies to every later sync-guid use
        /// in the process.
        /// </summary>
        private void InitializeParameters()
        {
            // Assign Store ID to Sync Guid
            SyncGuidHelpers.StoreId = _transaction.Configuration.StoreID;
        }

        /// <summary>
        /// Runs once per constructed instance, only in online central mode. This class never
        /// detaches these handlers, and each one runs on whatever thread raises its event.
        /// </summary>
        private void SubscribeToEvents()
        {
            _transaction.TransactionEvent_AppLaunched += Transaction_TransactionEvent_AppLaunched;
            _transaction.BatchEvent_Opened += Transaction_BatchEvent_Opened;
            _transaction.BatchEvent_Closed += Transaction_BatchEvent_Closed;
            _transaction.BatchEvent_OpenAmountEntered += Transaction_BatchEvent_OpenAmountEntered;
            _transaction.BatchEvent_CloseAmountEntered += Transaction_BatchEvent_CloseAmountEntered;
            _transaction.BatchEvent_BlindCloseout += Transaction_BatchEvent_BlindCloseout;
            _transaction.CustomerEvent_SaveNew += Transaction_CustomerEvent_SaveNew;
            _transaction.CustomerEvent_SaveEdit += Transaction_CustomerEvent_SaveEdit;
            _transaction.CustomerEvent_Selected += Transaction_CustomerEvent_Selected;
            _transaction.TransactionEvent_PostedAfter += Transaction_TransactionEvent_PostedAfter;
            _transaction.OrderEvent_Posted += Transaction_OrderEvent_Posted;
            _transaction.ShipToEvent_Added += Transaction_ShipToEvent_Added;
            _transaction.ShipToEvent_Edited += Transaction_ShipToEvent_Edited;
            _transaction.ShipToEvent_Removed += Transaction_ShipToEvent_Removed;
            _transaction.CustomActionEvent += Transaction_CustomActionEvent;
            _transaction.TransactionEvent_NonTenderTransactionPosted += Transaction_TransactionEvent_NonTenderTransactionPosted;
            _transaction.TransactionEvent_PostedBefore += Transaction_TransactionEvent_PostedBefore;
            _transaction.ItemEvent_Added += Transaction_ItemEvent_Added;
            _transaction.AREvent_Saved += Transaction_AREvent_Saved;
            _transaction.CustomerEvent_Edited_AsARAccount += Transaction_CustomerEvent_Edited_AsARAccount;
            _transaction.CustomerEvent_New_As_ARAccount += Transaction_CustomerEvent_New_As_ARAccount;
            _transaction.CustomerEvent_InitCompleted += Transaction_CustomerEvent_InitCompleted1;
            _transaction.TimeClockEvent_Update_PunchIn += Transaction_TimeClockEvent_Update_PunchIn;
            _transaction.TimeClockEvent_PunchIn += Transaction_TimeClockEvent_PunchIn;
            _transaction.TimeClockEvent_PunchOut += Transaction_TimeClockEvent_PunchOut;
            _transaction.TimeClockEvent_Update_PunchOut += Transaction_TimeClockEvent_Update_PunchOut;
            _transaction.OnReceiptEvent_ZReportPrinted += Transaction_OnReceiptEvent_ZReportPrinted;
            _transaction.ReceiptEvent_ZZReportPrinted += Transaction_ReceiptEvent_ZZReportPrinted;
            _transaction.CashierEvent_UpdatedPassword += _transaction_CashierEvent_UpdatedPassword;
            _transaction.SecurityEvent_LoginSuccess += _transaction_SecurityEvent_LoginSuccess;
            _transaction.TransactionEvent_PostCompleted += Transaction_TransactionEvent_PostCompleted;
            _transaction.TransactionEvent_Completed += _transaction_TransactionEvent_Completed;
        }

        /// <summary>
        /// Only cashiers whose StoreID is 0 are forwarded to CashierModule; password updates for
        /// any other store ID are ignored here.
        /// </summary>
        private void _transaction_CashierEvent_UpdatedPassword(ICashier cashier)
        {
            if (cashier.StoreID == 0)// negative store with global cashier
            {
                CashierModule.Instance.Cashier_UpdatedPassword(cashier);
            }
        }

        /// <summary>
        /// Has no body, so the calls to it in the two customer save handlers have no effect.
        /// </summary>
        private void OnCustomerSaved(ICustomer customer)
        {
        }

        /// <summary>
        /// The blocking API calls run on a BackgroundWorker so the caller's thread is not held up;
        /// the customer's sync Guid travels to DoWork as the worker argument.
        /// </summary>
        private void Transaction_CustomerEvent_InitCompleted1(Guid customerSyncGuid)
        {
            var worker = new BackgroundWorker() { WorkerReportsProgress = true };
            worker.DoWork += BackgroundWorker_DoWork;
            worker.RunWorkerCompleted += BackgroundWorker_RunWorkerCompleted;
            worker.RunWorkerAsync(customerSyncGuid);
        }

        /// <summary>
        /// The sender is the worker that raised the event; detaching both handlers drops the
        /// worker's references back to this controller after each run.
        /// </summary>
        private void BackgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            (sender as BackgroundWorker).DoWork -= BackgroundWorker_DoWork;
            (sender as BackgroundWorker).RunWorkerCompleted -= BackgroundWorker_RunWorkerCompleted;
        }

        /// <summary>
        /// Fills the shared AR-account control's view model. It first sets the checkbox from server
        /// health and resets AccountID to 0. It then reads the AR limit to decide whether the
        /// checkbox stays enabled, and resolves the customer's AR account number. On success
        /// StatusMessage is cleared, and on any exception the exception text is stored there
        /// instead. These view model properties are set from the worker thread.
        /// </summary>
        private void BackgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            // e.Argument holds the boxed Guid passed to RunWorkerAsync; it is turned into text and
            // parsed back into a Guid.
            Guid customerSyncGuid = Guid.Parse(e.Argument.ToString());
            if (ServiceProvider.Instance.IsRegistered(typeof(ICreateAsARAccountControl)))
            {
                ICreateAsARAccountControl controll = (ICreateAsARAccountControl)ServiceProvider.Instance.GetService(typeof(ICreateAsARAccountControl));
                // Blocks this worker thread until the health check completes.
                var isSyncServerDataActive = Task.Run(async () => await ApiConsumerHelper.CheckServerHealth()).Result;
                controll.ViewModel.IsEnableArCustomerCheckBox = isSyncServerDataActive;
                // Reset before the lookups so that a previous customer's account number does not
                // remain when the lookup below fails or returns nothing.
                controll.ViewModel.AccountID = 0;
                if (isSyncServerDataActive)
                {
                    try
                    {
                        string apiResult1 = Task.Run(async () => await ApiConsumerHelper.QueryApi($"extension/ar/getrrappdata")).Result;
                        if (!string.IsNullOrWhiteSpace(apiResult1) && apiResult1 != "{}")
                        {
                            int maxAr;
                            // Only the text before the first colon is parsed. For example, "5:..."
                            // gives 5 and enables the checkbox, "0:..." gives 0 and disables it,
                            // and non-numeric text also disables it.
                            if (int.TryParse(apiResult1.Split(':')[0], out maxAr))
                            {
                                controll.ViewModel.IsEnableArCustomerCheckBox = maxAr > 0;
                            }
                            else
                            {
                                controll.ViewModel.IsEnableArCustomerCheckBox = false;
                            }


                        }
                        else
                        {
                            controll.ViewModel.IsEnableArCustomerCheckBox = false;
                        }

                        // The Guid is placed directly in the route path; a blank or "{}" reply
                        // leaves AccountID at 0.
                        apiResult1 = Task.Run(async () => await ApiConsumerHelper.QueryApi($"LookupCustomer/ResolveCustomerAccRecord/{customerSyncGuid.ToString()}")).Result;

                        if (!string.IsNullOrWhiteSpace(apiResult1) && apiResult1 != "{}")
                        {
                            // The reply must be a bare JSON integer, so "42" sets AccountID to 42;
                            // any other shape throws and ends up in the catch, which sets the
                            // error message.
                            var acc = JsonConvert.DeserializeObject<int>(apiResult1);

                            controll.ViewModel.AccountID = acc;
                        }
                        controll.ViewModel.StatusMessage = string.Empty;
                    }
                    catch (Exception ex)
                    {
                        // ex.ToString() includes the exception type and stack trace, so the full
                        // text is shown in StatusMessage.
                        controll.ViewModel.StatusMessage = "Attempts to contact AR Central Server failed with error: " + ex.ToString();
                    }
                }
                else
                {
                    controll.ViewModel.StatusMessage = "Attempts to contact Central Server failed.";
                }
            }
        }

        /// <summary>
        /// Subscribed but empty, so raising this event has no effect here.
        /// </summary>
        private void Transaction_CustomerEvent_New_As_ARAccount(ICustomer customer)
        {
        }

        /// <summary>
        /// Subscribed but empty, so raising this event has no effect here.
        /// </summary>
        private void Transaction_CustomerEvent_Edited_AsARAccount(ICustomer customer)
        {
        }

        /// <summary>
        /// Passes both the customer and the saved AR account unchanged to ARModule.
        /// </summary>
        private void Transaction_AREvent_Saved(ICustomer customer, IAR_Account accountAR)
        {
            ARModule.Instance.Save_AR_Account(customer, accountAR);
        }

        /// <summary>
        /// Acts only when a return adds a global voucher item during a recall of an existing
        /// transaction or a voucher. It fetches that voucher from the server, copies its number and
        /// expiry onto the item, and removes the item again if the gift-card voucher is marked as
        /// not returnable. Otherwise it attaches the matching serial when the item has none.
        /// </summary>
        private void Transaction_ItemEvent_Added(ITransactionItem transactionItem, EventArgs e)
        {
            if (_transaction.Transaction_IsReturn)
            {
                if (_transaction.RecallType == RecallType.RecallExistingTransaction || _transaction.RecallType == RecallType.Voucher)
                {
                    if (transactionItem.Item != null && transactionItem.Item.IsGlobalvoucher)
                    {
                        string apiResult = string.Empty;

                        // A non-add-money item with a transaction entry ID is looked up by entry;
                        // otherwise the voucher ID is used. When both IDs are 0, apiResult stays
                        // empty and the method returns below.
                        if (!transactionItem.IsAddMoney && transactionItem.TransactionEntryID != 0)
                        {
                            apiResult = Task.Run(async () => await ApiConsumerHelper.QueryApi($"extension/gv/GetVoucherByTransEntryID?transactionentryid={transactionItem.TransactionEntryID}")).Result;
                        }
                        else if (transactionItem.VoucherID != 0)
                        {
                            apiResult = Task.Run(async () => await ApiConsumerHelper.QueryApi($"extension/gv/GetVoucherByID?id={transactionItem.VoucherID}")).Result;
                        }

                        if (string.IsNullOrWhiteSpace(apiResult))
                        {
                            return;
                        }
                        // The reply is a compressed JSON list; entries that repeat a SyncGuid are
                        // collapsed, keeping the first of each.
                        List<VoucherModel> vouchers = JsonConvert.DeserializeObject<List<VoucherModel>>(DataStringHelper.Decompress(apiResult));
                        vouchers = vouchers.DistinctBy(x => x.SyncGuid).ToList();
                        if (vouchers.Any())
                        {
                            // The list is not empty here, so this takes the first distinct
                            // voucher; it is flagged as global whatever the server sent.
                            transactionItem.Voucher = vouchers.FirstOrDefault();
                            transactionItem.Voucher.IsGlobalvoucher = true;

                            if (transactionItem.Voucher != null)
                            {
                                // Expiry and number are copied onto the item's own fields, and
                                // NotifyAll then raises change notifications for the item.
                                transactionItem.Voucher_ExpirationDate = transactionItem.Voucher.ExpirationDate;
                                transactionItem.Voucher_Number = transactionItem.Voucher.Number;

                                transactionItem.NotifyAll();

                                if (transactionItem.Item != null)
                                {
                                    // The removal below needs all of these: a gift card voucher
                                    // item, ItemCannotBeRet set to true, a return context and an
                                    // item that is not add-money. A message is shown, the busy
                                    // flag is cleared, the item is removed and the method stops,
                                    // so no serial is attached.
                                    if (transactionItem.Item.ItemType == ItemType.GiftCardVoucher)
                                    {
                                        if (transactionItem.Item.ItemCannotBeRet != null)
                                        {
                                            if ((bool)transactionItem.Item.ItemCannotBeRet)
                                            {
                                                if (transactionItem.Quantity < 0
                                                || _transaction.Transaction_IsReturnMode
                                                || _transaction.Transaction_IsReturn)
                                                {
                                                    if (transactionItem.Voucher != null)
                                                    {
                                                        if ((bool)!transactionItem.IsAddMoney)
                                                        {
                                                            SelvaRel.Show(
                                                            Strings.ITEM_CANNOTBERETURNED_MESSAGE,
                                                            Strings.GLOBAL_RMHPOS_TITLE,
                                                            MessageBoxButton.OK,
                                                            MessageBoxImage.Exclamation,
                                                            false);
                                                            _transactionVM.IsBusy = false;
                                                            _transaction.TransactionItem_Remove(transactionItem);
                                                            return;
                                                        }                                                        
                                                    }

                                                }
                                            }
                                        }
                                    }
                                }

                            }
                        }

                        // A serial is looked up only when the item has none and a voucher number
                        // was copied above; an existing serial is never overwritten here.
                        if (transactionItem.Serial == null)
                        {
                            if (!string.IsNullOrWhiteSpace(transactionItem.Voucher_Number))
                            {
                                transactionItem.Serial = GetSerial(transactionItem.Voucher_Number, transactionItem.Item.GetSyncGuid());
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Asks the server for serials by number and item Guid, decompresses the list and collapses
        /// entries that repeat a SyncGuid. It then returns the one whose SerialNumber equals the
        /// number exactly. It returns null for an empty reply or no match, and SingleOrDefault
        /// throws InvalidOperationException if two distinct serials share that number.
        /// </summary>
        public static Serial GetSerial(string number, Guid itemGuid)
        {
            var result = Task.Run(async () => await ApiConsumerHelper.QueryApi($"extension/gv/GetSerial?number={number}&itemid={itemGuid}")).Result;
            if (string.IsNullOrWhiteSpace(result)) return null;
            List<Serial> serials = JsonConvert.DeserializeObject<List<Serial>>(DataStringHelper.Decompress(result));
            serials = serials.DistinctBy(x => x.SyncGuid).ToList();
            if (serials.Any())
            {
                return serials.Where(x => x.SerialNumber == number).SingleOrDefault();
            }

            return null;
        }
        /// <summary>
        /// Returns the server's balance for a voucher, but returns 0 for an empty reply, an
        /// unparsable reply or any exception, so 0 cannot be told apart from a real zero balance.
        /// decimal.TryParse reads the reply using the current culture.
        /// </summary>
        private decimal GetVoucherOnlineBalance(string id)
        {
            try
            {
                var result = Task.Run(async () => await ApiConsumerHelper.QueryApi("extension/gv/GetVoucherOnlineBalance?id=" + id)).Result;
                if (string.IsNullOrWhiteSpace(result))
                {
                    return decimal.Zero;
                }

                decimal balance;
                decimal.TryParse(result, out balance);
                return balance;
            }
            catch (Exception)
            {
                return decimal.Zero;
            }
        }

        private void Transaction_TransactionEvent_PostedBefore(object sender, CancelEventArgs e)
        {
            ITransaction transaction = sender as ITransaction;
            // x.Item is dereferenced for every item in the collection, in this check and in the
            // loop filter below.
            if (transaction.TransactionItemCollection.Any(x => x.Item.IsGlobalvoucher))
            {
                if (!Task.Run(async () => await ApiConsumerHelper.CheckServerHealth()).Result)
                {
                    Logger.WriteError("Attempts to contact Central Server to post Global Voucher failed. Please try again.");
                    e.Cancel = true;
                }
                else
                {
                    foreach (var item in transaction.TransactionItemCollection.Where(x => x.Item.IsGlobalvoucher))
                    {
                        if (!item.IsAddMoney && item.IsRecallItem)
                        {
                            if (item.Voucher != null)
                            {
                                // For example, an online balance of 25.00 against an
                                // EffectivePrice of 20.00 shows the message and cancels. The
                                // message shows item.Voucher.Balance, not the online balance
                                // fetched here.
                                var newBalance = GetVoucherOnlineBalance(item.Voucher.voucheronlineID.ToString());

                                if (newBalance != item.EffectivePrice)
                                {
                                    SelvaRel.Show(
                                    string.Format("Global Voucher Details\n\tNumber: {0}\n\tAmount: {1}\n\tStatus: Balance don't match.\nTransaction can't return.", item.Voucher_Number, item.Voucher.Balance),
                                    Strings.GLOBAL_RMHPOS_TITLE,
                                    MessageBoxButton.OK,
                                    MessageBoxImage.Hand,
                                    false);
                                    e.Cancel = true;
                                    // Returns at the first mismatch, so later vouchers get no seed
                                    // number and the IAccountTranBase check below does not run.
                                    return;
                                }
                            }
                        }


                        Guid itemSyncGuid = item.Item.GetSyncGuid();
                        if (item.Item.IsAutogenerated != null)
                        {
                            if (item.Item.IsAutogenerated.Value && !item.IsReturn)
                            {
                                var apiResult = Task.Run(async () => await ApiConsumerHelper.QueryApi($"extension/gv/GetVoucherSeederNumber?itemid={itemSyncGuid}")).Result;

                                // TryParse sets seederNumber to 0 when it fails, which is why the
                                // else branch assigns 1 explicitly. For example, a reply of "7"
                                // gives a seed of 8, and a reply of "x" gives 1.
                                int seederNumber = 1;
                                if (int.TryParse(apiResult, out seederNumber))
                                {
                                    seederNumber++;
                                    item.GV_SeedNumber = seederNumber;
                                }
                                else
                                {
                                    item.GV_SeedNumber = 1;
                                }
                            }
                        }

                    }
                }
            }

            // Independent of the voucher checks above, so it also runs when they have already set
            // e.Cancel, and it makes a second health request.
            if (ServiceProvider.Instance.IsRegistered(typeof(IAccountTranBase)))
            {
                bool isSyncServerDataActive = Task.Run(async () => await ApiConsumerHelper.CheckServerHealth()).Result;

                if (!isSyncServerDataActive)
                {
                    SelvaRel.Show(
                    ApiConsumerHelper.SERVER_CONNECT_ERROR,
                    Strings.GLOBAL_RMHPOS_TITLE,
                    MessageBoxButton.OK,
                    MessageBoxImage.Hand,
                    false);
                    e.Cancel = true;
                }
            }
        }

        /// <summary>
        /// Subscribed but empty, so app launch triggers nothing here.
        /// </summary>
        private void Transaction_TransactionEvent_AppLaunched()
        {
        }
        /// <summary>
        /// Passes the non-tender transaction, its batch and its purchase history unchanged to the
        /// NonTenderTransaction module.
        /// </summary>
        private void Transaction_TransactionEvent_NonTenderTransactionPosted(TransactionEventNonTenderTransactionPostedArgs args)
        {
            LoggingModule.LogDebug("Non-tender transaction posted detected.");
            MELDADEX.Central.POS.Extension.Transaction.Modules.NonTenderTransaction.Instance.GenerateAddNonTenderTransactionDataPackage(args.NonTenderTransaction,args.Batch,args.PurchaseHistory);
        }

        /// <summary>
        /// The current _transaction is passed along with the posted order.
        /// </summary>
        private void Transaction_OrderEvent_Posted(IOrder order, EventArgs e)
        {
            LoggingModule.LogDebug("Order transaction posted detected.");
            Order.Instance.GenerateOrderPostedPackage(order, _transaction);
        }

        /// <summary>
        ///     This event will remove shipping address table identified by ShipTo
        /// </summary>
        private void Transaction_ShipToEvent_Removed(IShippingAddress shippingAddress)
        {
            // Only the shipping address object is passed; the handler performs no checks of its
            // own.
            ShipTo.Instance.Remove(shippingAddress);
        }

        /// <summary>
        ///     This event will save edited shipping address as a seperate entity in ShipTo table
        /// </summary>
        private void Transaction_ShipToEvent_Edited(IShippingAddress originalShippingAddress, IShippingAddress editedShippingAddress)
        {
            // Only the edited address is passed on, and the original address argument is not used.
            ShipTo.Instance.InsertOrUpdate(editedShippingAddress);
        }

        /// <summary>
        ///     This event will save created shipping address as a seperate entity in ShipTo table
        /// </summary>
        private void Transaction_ShipToEvent_Added(IShippingAddress shippingAddress)
        {
            // Uses the same InsertOrUpdate as the edit handler, so the module decides whether the
            // address is new.
            ShipTo.Instance.InsertOrUpdate(shippingAddress);
        }

        /// <summary>
        /// The second InsertOrUpdate argument is false for edits and true in the save-new handler
        /// below.
        /// </summary>
        private void Transaction_CustomerEvent_SaveEdit(ICustomer customer)
        {
            OnCustomerSaved(customer);
            CustomerModule.Instance.InsertOrUpdate(customer, false);
        }

        /// <summary>
        /// Same path as the edit handler, but InsertOrUpdate is told that the customer is new.
        /// </summary>
        private void Transaction_CustomerEvent_SaveNew(ICustomer customer)
        {
            OnCustomerSaved(customer);
            CustomerModule.Instance.InsertOrUpdate(customer, true);
        }
        /// <summary>
        /// Runs on every customer selection, keeping CustomerModule's current customer in step with
        /// the POS.
        /// </summary>
        private void Transaction_CustomerEvent_Selected(ICustomer customer, EventArgs e)
        {
            CustomerModule.Instance.UpdateCurrentCustomer(customer);
        }

        /// <summary>
        /// Every batch handler passes _transaction together with the batch to the Batch singleton.
        /// </summary>
        private void Transaction_BatchEvent_CloseAmountEntered(IBatch batch, EventArgs e)
        {
            Batch.Instance.GenerateClosingAmountJob(batch, _transaction);
        }

        /// <summary>
        /// Called for the opening amount; the closing amount uses GenerateClosingAmountJob above.
        /// </summary>
        private void Transaction_BatchEvent_OpenAmountEntered(IBatch batch, EventArgs e)
        {
            Batch.Instance.GenerateOpeningAmountJob(batch, _transaction);
        }
        /// <summary>
        /// Batch close produces its own job, separate from the closing-amount job.
        /// </summary>
        private void Transaction_BatchEvent_Closed(IBatch batch, EventArgs e)
        {
            Batch.Instance.GenerateCloseBatch(batch, _transaction);
        }

        /// <summary>
        /// Called when a batch opens, with the same batch-plus-transaction arguments as the other
        /// batch handlers.
        /// </summary>
        private void Transaction_BatchEvent_Opened(IBatch batch, EventArgs e)
        {

            Batch.Instance.GenerateNewBatch(batch, _transaction);
        }
        private void Transaction_TransactionEvent_PostedAfter(object sender, CancelEventArgs e)
        {

        }

        /// <summary>
        /// Reacts only to string parameters, compared case-insensitively with two fixed identifier
        /// strings. The first opens the availability dialog, but only for a selected regular item.
        /// The second opens the return dialog. The two checks are independent, but a given string
        /// can match at most one of them.
        /// </summary>
        private void Transaction_CustomActionEvent(object parameter, EventArgs e)
        {

            if (!(parameter is string))
                return;

            if (parameter.ToString().Equals("e2d5230a-9783-46cb-a839-6e702915dbd9", StringComparison.CurrentCultureIgnoreCase))
            {
                if (_transaction?.SelectedItem == null || _transaction.SelectedItem.Item == null)
                {
                    return;
                }

                if (_transaction.SelectedItem.Item.ItemType != ItemType.Regular)
                {
                    return;
                }

                ITransactionItem selectedItem = _transaction.SelectedItem;
                // Only the selected item's lookup code is passed to the availability control.
                HqAvalaibilityControl = new HqAvalaibilityControl(selectedItem.ItemLookupCode);
                new RHDialog().ShowDialog(HqAvalaibilityControl);
            }

            if (parameter.ToString().Equals("430fc60c-e3aa-4f79-a29d-ed5bb7fd5e90", StringComparison.CurrentCultureIgnoreCase))
            {
                TransactionReturnControl = new Views.TransactionReturnControl(_transaction);
                new RHDialog().ShowDialog(TransactionReturnControl);
            }
        }

        /// <summary>
        /// Event to capture time clock punch-out through Action Panel and Update Cashier Status
        /// </summary>
        private void Transaction_TimeClockEvent_Update_PunchOut(ITimeCard timeCard)
        {
            // Every time-clock handler pairs the current _transaction.Cashier with the card or
            // clock from the event.
            CashierModule.Instance.PunchOut_Update(_transaction.Cashier, timeCard);
        }

        /// <summary>
        /// Event to capture time clock punch-out through Action Panel and Update Cashier Status
        /// </summary>
        private void Transaction_TimeClockEvent_PunchOut(ITimeCard timeCard)
        {
            // The plain punch-out goes to PunchOut, while the update variant above goes to
            // PunchOut_Update.
            CashierModule.Instance.PunchOut(_transaction.Cashier, timeCard);
        }

        /// <summary>
        /// Event to capture time clock punch-in through Action Panel and Update Cashier Status
        /// </summary>
        private void Transaction_TimeClockEvent_PunchIn(ITimeClock timeClock)
        {
            // The plain punch-in goes to PunchIn, while the update variant below goes to
            // PunchIn_Update.
            CashierModule.Instance.PunchIn(_transaction.Cashier, timeClock);
        }

        /// <summary>
        /// Event to capture time clock punch-in through Action Panel and Update Cashier Status
        /// </summary>
        private void Transaction_TimeClockEvent_Update_PunchIn(ITimeClock timeClock)
        {
            // Passes the same cashier and clock as PunchIn, but through the update path.
            CashierModule.Instance.PunchIn_Update(_transaction.Cashier, timeClock);
        }
        private void _transaction_SecurityEvent_LoginSuccess(ICashier cashier)
        {
            // Keeps the cashier identity on API calls current after each login, replacing the
            // value set in the constructor.
            ApiConsumerHelper.CashierNumber = cashier.Number;
        }

        /// <summary>
        /// The ZZ report copies the register's current batch number into ZZBatchNumber before
        /// building the register job; the Z report handler below does not.
        /// </summary>
        private void Transaction_ReceiptEvent_ZZReportPrinted()
        {
            IRegister register = _transaction.Register_GetByNumer(RHSettingsBase.RegisterNumber);
            register.ZZBatchNumber = register.CurrentBatchNumber;
            Batch.Instance.GenerateRegisterJob(register);
        }

        private void Transaction_OnReceiptEvent_ZReportPrinted()
        {
            // The register is looked up by the configured register number, not taken from the
            // event, which has no arguments.
            IRegister register = _transaction.Register_GetByNumer(RHSettingsBase.RegisterNumber);
            Batch.Instance.GenerateRegisterJob(register);
        }

        /// <summary>
        /// Event to capture blind close batch report
        /// </summary>
        private void Transaction_BatchEvent_BlindCloseout(IBatch batch, EventArgs e)
        {
            // The batch argument is ignored; the register for the configured register number is
            // sent instead.
            IRegister register = _transaction.Register_GetByNumer(RHSettingsBase.RegisterNumber);
            Batch.Instance.GenerateRegisterJob(register);

        }

        /// <summary>
        /// Subscribed but empty; the transaction data package is built in the Completed handler
        /// below.
        /// </summary>
        private void Transaction_TransactionEvent_PostCompleted(int transactionNumber, TransactionType transactionType)
        {
        }

        /// <summary>
        /// Builds a transaction data package for every completed transaction except guest payments
        /// and payout/no-sale. The type filter is applied only when _transaction is non-null.
        /// </summary>
        private void _transaction_TransactionEvent_Completed()
        {
            var transaction = _transaction;
            if (transaction != null)
                if (transaction.Transaction_TransactionType == TransactionType.ReceiveGuestPayment
                    || transaction.Transaction_TransactionType == TransactionType.PayoutNoSale)
                    return;

            LoggingModule.LogDebug("TransactionEvent_Completed detected");
            Modules.Transaction.Instance.GenerateTransactionDataPackage(transaction);
        }

        #region Customer Online Event

        /// <summary>
        /// Attached only in online central mode, together with SubscribeToEvents; each handler
        /// answers a POS request synchronously.
        /// </summary>
        private void SubscribeToEventsCustomerOnline()
        {
            _transaction.CustomerEvent_AddCentralCustomerToLocal += Transaction_CustomerEvent_AddCentralCustomerToLocal;
            _transaction.CustomerEvent_OnRequestFindingCustomerOnline += Transaction_CustomerEvent_OnRequestFindingCustomerOnline;
            _transaction.CustomerEvent_OnRequestSearchingCustomerOnline += Transaction_CustomerEvent_OnRequestSearchingCustomerOnline;
            _transaction.CustomerEvent_InvokeGlobalPurchaseHistoryView += Transaction_CustomerEvent_InvokeGlobalPurchaseHistoryView;
            _transaction.CustomerEvent_CheckAccountNumberIsUnique += Transaction_CustomerEvent_CheckAccountNumberIsUnique;
            _transaction.CustomerEvent_GetAutoAccountNumberOnCentral += Transaction_CustomerEvent_GetAutoAccountNumberOnCentral;
        }

        /// <summary>
        /// Returns the next account number from the server, or -1 when the server is unhealthy or
        /// the reply is not an integer. The store ID is posted as the request body.
        /// GetAwaiter().GetResult() rethrows a failure as the original exception instead of an
        /// AggregateException.
        /// </summary>
        private int Transaction_CustomerEvent_GetAutoAccountNumberOnCentral()
        {
            return Task.Run(async () =>
            {
                //if server down return -1
                if (!await ApiConsumerHelper.CheckServerHealth())
                    return -1;

                var result = await ApiConsumerHelper.PostApiAndReturnResult($"/LookupCustomer/GetNextAccountNumber", _transaction.Configuration.StoreID.ToString());

                int accountNumber = -1;
                if (int.TryParse(result, out accountNumber))
                {
                    return accountNumber;
                }
                else
                {
                    return -1;
                }
            }).GetAwaiter().GetResult();
        }

        /// <summary>
        /// Throws when the server is unreachable, so the caller must handle the connection error.
        /// The view is the single instance registered in the constructor, initialised with the
        /// customer and shown modally.
        /// </summary>
        private void Transaction_CustomerEvent_InvokeGlobalPurchaseHistoryView(ICustomer customer)
        {
            var isSyncServerDataActive = Task.Run(async () => await ApiConsumerHelper.CheckServerHealth()).Result;
            if (!isSyncServerDataActive)
            {
                throw new Exception(ApiConsumerHelper.SERVER_CONNECT_ERROR);
            }
            var view = ServiceProvider.Instance.GetService(typeof(GlobalPurchaseHistoryView)) as GlobalPurchaseHistoryView;
            if (view != null)
            {
                view.Init(new Models.InitPurchaseHistoryDialogArgument() { Customer = customer });
                view.ShowDialog();
            }
        }

        /// <summary>
        /// Returns null for blank criteria. Otherwise the criteria text is placed as is into the
        /// request path and the reply goes through ProcessApiResult.
        /// </summary>
        private IEnumerable<IBaseCustomer> Transaction_CustomerEvent_OnRequestSearchingCustomerOnline(string searchCriteria)
        {
            if (string.IsNullOrWhiteSpace(searchCriteria))
            {
                return null;
            }

            var queryApi = $"LookupCustomer/FindByCriteria/{searchCriteria}";
            string apiResult = Task.Run(async () => await ApiConsumerHelper.QueryApi(queryApi)).Result;
            return ProcessApiResult(apiResult);
        }

        /// <summary>
        /// Returns null unless both the criteria and at least one attribute are given. The model is
        /// serialised to JSON, compressed and posted. The "ARAccountOnly" attribute turns off the
        /// local-customer filtering in ProcessApiResult.
        /// </summary>
        private IEnumerable<IBaseCustomer> Transaction_CustomerEvent_OnRequestFindingCustomerOnline(string searchCriteria, List<string> customerAttribute)
        {
            if (string.IsNullOrWhiteSpace(searchCriteria) || customerAttribute == null || !customerAttribute.Any())
            {
                return null;
            }

            FindCustomerRequestModel model = new FindCustomerRequestModel() { SearchCriteria = searchCriteria, CustomerAttribute = customerAttribute };

            var requestModelJson = JsonConvert.SerializeObject(model);

            string requestCompressString = DataStringHelper.Compress(requestModelJson);

            var queryApi = $"/LookupCustomer/FindByAttribute/";

            string apiResult = Task.Run(async () => await ApiConsumerHelper.PostApiAndReturnResult(queryApi, requestCompressString)).Result;

            return ProcessApiResult(apiResult, customerAttribute.Contains("ARAccountOnly"));
        }

        /// <summary>
        /// Turns the two known error replies into exceptions, compared without regard to case, and
        /// returns null for a blank reply. Otherwise it decompresses the list, collapses entries
        /// that repeat a SyncGuid and, unless hasARAccount is set, removes customers already in the
        /// local database. For example, with server entries A, B, B, C and B stored locally, the
        /// result is A and C.
        /// </summary>
        private List<BaseCustomerModel> ProcessApiResult(string apiResult, bool hasARAccount = false)
        {
            if (apiResult.ToLower() == ApiConsumerHelper.SERVER_CONNECT_ERROR.ToLower())
            {
                throw new Exception(ApiConsumerHelper.SERVER_CONNECT_ERROR);
            }
            else if (apiResult.ToLower() == "Resource-REST_CUSTOMER_ONLINE_LOOKUP_MESSAGE".ToLower())
            {
                throw new Exception(Strings.REST_CUSTOMER_ONLINE_LOOKUP_MESSAGE);
            }
            if (string.IsNullOrWhiteSpace(apiResult))
            {
                return null;
            }
            List<BaseCustomerModel> customers = JsonConvert.DeserializeObject<List<BaseCustomerModel>>(DataStringHelper.Decompress(apiResult));

            customers = customers.DistinctBy(x => x.SyncGuid).ToList();

            // Reads every local customer SyncGuid from the database on each call.
            var localContactGuids = GetLocalSyncGuids();

            if (!hasARAccount && localContactGuids != null && localContactGuids.Any())
            {
                // Filter out the result that in local database
                foreach (var guid in localContactGuids)
                {
                    // One RemoveAll pass per local Guid; Guids not found in the results simply
                    // remove nothing.
                    customers.RemoveAll(x => x.SyncGuid == guid);
                }
            }

            return customers;
        }

        /// <summary>
        /// Casts to BaseCustomerModel, so any other IBaseCustomer implementation reaches the module
        /// as null. After a successful insert, the first inserted customer is added to the
        /// transaction by account number.
        /// </summary>
        private void Transaction_CustomerEvent_AddCentralCustomerToLocal(IBaseCustomer customer)
        {
            var inserted = Task.Run(async () => await CustomerModule.Instance.AddCentralCustomerToLocalAsync(customer as BaseCustomerModel)).Result;
            if (inserted != null && inserted.Any())
            {
                IBaseCustomer insertedCustomer = inserted.FirstOrDefault();

                _transaction.Customer_Add(insertedCustomer.AccountNumber, true);
            }
        }

        /// <summary>
        /// Returns true when the server is unhealthy, so a down server never blocks an account
        /// number. Otherwise only a blank reply counts as unique, and any non-blank reply means the
        /// number already exists.
        /// </summary>
        private bool Transaction_CustomerEvent_CheckAccountNumberIsUnique(string accountNumber)
        {
            return Task.Run(async () =>
            {
                //if server down return true result
                if (!await ApiConsumerHelper.CheckServerHealth())
                    return true;

                var apiResult = await ApiConsumerHelper.PostApiAndReturnResult($"/LookupCustomer/AccountNumberExist/", accountNumber);

                return string.IsNullOrWhiteSpace(apiResult);
            }).GetAwaiter().GetResult();
        }

        /// <summary>
        /// Returns every SyncGuid in the local Customer table; GetGuid throws if a row holds NULL.
        /// The using blocks dispose the reader, command and connection even when an exception is
        /// thrown.
        /// </summary>
        private List<Guid> GetLocalSyncGuids()
        {
            string query = "SELECT [SyncGuid] FROM [dbo].[Customer]";

            List<Guid> results = new List<Guid>();
            using (SqlConnection c = RHSqlConnectionHelper.CreateSqlConnection(RHSettingsBase.ConnectionString))
            using (SqlCommand command = RHSqlConnectionHelper.CreateCommand(c))
            {
                command.CommandText = query;
                c.Open();
                using (var reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        results.Add(reader.GetGuid(0));
                    }
                }
                c.Close();
            }
            return results;
        }

        #endregion
    }
}
