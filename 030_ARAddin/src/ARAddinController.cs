/*
 * Hooks accounts-receivable handling into the point-of-sale transaction flow, as an exported
 * extension that also supplies an info panel. The constructor takes host services from the shared
 * service provider and subscribes to login, customer, tender and posting events. It then reads the
 * central-mode settings from the database to configure the REST helper. Customer events look up
 * the customer's receivable account, through the REST API for the RMSService database type or
 * locally through ARInternalService, and fill the shared info panel model. Tender events run the
 * account-transaction wizard through RunARTransactionNew. The posting events pick up any
 * IAccountTranBase registered in the service provider, post it, update its reference and
 * unregister it; transaction begin and account-payment tender cancellation also clear it.
 */
#region

using System;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Data.SqlClient;
using System.Linq;
using System.Net;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Threading.Tasks;
using System.Windows;
using ARAddin.ARModels;
using ARAddin.ARModels.DTOs;
using ARAddin.BusinessLogicLayer;
using MELDADEX.Central.POS.Extension.Transaction.Helpers;
using ARAddin.Model;
using ARAddin.ViewModels;
using ARAddin.Views;
using Newtonsoft.Json;
using SelneRia.POS.Contracts;
using SelneRia.POS.Core.BaseDialogs;
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.BaseDialogs;
using SelneRia.POS.Core.Shared.Contracts.Extensions;
using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Core.Shared.Contracts.ViewModels;
using SelneRia.POS.Core.Shared.Contracts.Views;
using SelneRia.POS.Core.Shared.Enumerations;
using SelneRia.POS.Core.Shared.Helpers;
using SelneRia.POS.Core.Shared.MetaData;
using SelneRia.POS.Core.Shared.Services;
using ServiceProvider = SelneRia.POS.Core.Shared.Services.ServiceProvider;
using SelneRia.POS.Core.Shared.Service.Logging;
using SelneRia.POS.Extensions.ARAddinInfo.Models;
using SelneRia.POS.Resources;
using MELDADEX.AR.AddIn;
using MELDADEX.APP.BO;
using MELDADEX.APP.Core.Shared;
using MELDADEX.APP.Core.Shared.Contracts;
using MELDADEX.APP.DB;
using MELDADEX.APP.ServiceClient;
using MELDADEX.RMS.AR.BO;
using MELDADEX.RMS.BO;
using MELDADEX.RMS.DB;

#endregion

namespace ARAddin
{
    /// <summary>
    /// Exported under both interfaces, so the host's composition loads one class as an info panel
    /// and as an extension. The metadata attribute carries a name, a label, an identifier and three
    /// version numbers.
    /// </summary>
    [Export(typeof(ICustomInfoExtendPanelContent))]
    [Export(typeof(ICustomExtension))]
    [ExtensionMetadata("ARAddin", "ARAddin Loader", "MELDADEX", "5135C7E6-B633-4EBB-B80D-9E1C9E86680D", 1, 0, 0)]
    public class ARAddinController : NotifyPropertyChangedBase, ICustomInfoExtendPanelContent, ICustomExtension
    {
        #region Deps

        /// <summary>
        /// Process-wide provider shared with the host. Besides resolving host services, it is how
        /// an IAccountTranBase created elsewhere reaches the posting handlers here.
        /// </summary>
        private readonly ServiceProvider serviceProvider = ServiceProvider.Instance;

        #endregion

        #region Fields

        private recAccountState _reqAccountState;

        private recAccountRequest _request;

        private ARAccountCreateViewModel ARCrAccViewModel;

        /// <summary>
        /// Pending account transaction for the current sale, copied from the service provider
        /// before and after posting. It is set back to null each time the IAccountTranBase service
        /// is unregistered here, so a stale one is not posted with the next sale.
        /// </summary>
        private IAccountTranBase _accountTran;

        /// <summary>
        /// Cached on the first call to GetRemoteAccessCTX and reused afterwards, so the cashier
        /// login behind it runs once per controller.
        /// </summary>
        private IBusinessContext _remoteAccessCTX;

        /// <summary>
        /// Host services are resolved once in the constructor, and each stays null when its type is
        /// not registered; MainWindow is resolved again in the tender handlers.
        /// </summary>
        private ITransaction Transaction { get; set; }
        private ITransactionViewModel TransactionViewModel { get; set; }
        private IPOSMainWindow MainWindow { get; set; }
        private ILayoutView LayoutView { get; set; }

        #endregion

        #region Constructors

        public ARAddinController()
        {
            if (serviceProvider.IsRegistered(typeof(ITransaction)))
                Transaction = (ITransaction) serviceProvider.GetService(typeof(ITransaction));

            if (serviceProvider.IsRegistered(typeof(ITransactionViewModel)))
                TransactionViewModel = (ITransactionViewModel) serviceProvider.GetService(typeof(ITransactionViewModel));

            if (serviceProvider.IsRegistered(typeof(IPOSMainWindow)))
                MainWindow = (IPOSMainWindow) serviceProvider.GetService(typeof(IPOSMainWindow));

            // Transaction is dereferenced here without a null check, so ITransaction must be
            // registered before the extension is constructed. In offline mode none of these
            // database-backed handlers are attached.
            if (!Transaction.IsOfflineMode)
            {
                var builder = new SqlConnectionStringBuilder(RHSettingsBase.ConnectionString);
                builder.Enlist = false;
                var appSettings = new AppSettings(RHSettingsBase.ConnectionString);
                Transaction.SecurityEvent_LoginSuccess += Transaction_SecurityEvent_LoginSuccess;
                Transaction.TransactionEvent_PostedBefore += Transaction_TransactionEvent_PostedBefore;
                Transaction.CustomerEvent_Selected += Transaction_CustomerEvent_Selected;
                Transaction.CustomerEvent_InvokeEditDialogBefore += Transaction_CustomerEvent_InvokeEditDialogBefore;
                Transaction.AREvent_Saved += Transaction_AREvent_Saved;
                Transaction.CustomerEvent_InvokeEnterAmountToPayDialog +=
                    Transaction_CustomerEvent_InvokeEnterAmountToPayDialog;
                Transaction.TenderEvent_Cancelled += Transaction_TenderEvent_Cancelled;
                Transaction.TransactionEvent_PostedAfter += Transaction_TransactionEvent_PostedAfter;
                Transaction.OrderEvent_Posted += Transaction_OrderEvent_Posted;
                Transaction.TransactionEvent_Cancelled += Transaction_TransactionEvent_Cancelled;
                Transaction.TransactionEvent_Begin += Transaction_TransactionEvent_Begin;
                var arInternalService = ARInternalService.Instance;
                // Gives the ARInternalService singleton the connection string; the customer
                // handlers rely on it for local account lookups and for storing downloaded
                // accounts.
                arInternalService.Init(RHSettingsBase.ConnectionString);
            }

            // Attached in both online and offline mode, so an offline attempt to pay with a
            // receivables tender still reaches the checks that reject it.
            Transaction.TenderEvent_After += Transaction_TenderEvent_After;
            Transaction.SequentialTenderEvent_BeforePay += Transaction_SequentialTenderEvent_BeforePay;
            // GetMELDADEXCentralModel never returns null. If the query fails, CentralMode is false
            // and control falls through to the log line at the end.
            MeldadexCentralModel = GetMELDADEXCentralModel(RHSettingsBase.ConnectionString);
            if (MeldadexCentralModel != null && MeldadexCentralModel.CentralMode)
            {
                // ServicePointManager settings are process-wide, so this callback applies to every
                // HTTPS call in the application: a server certificate is accepted only when there
                // are no SSL policy errors.
                ServicePointManager.ServerCertificateValidationCallback =
                    (sender, certificate, chain, sslPolicyErrors) => sslPolicyErrors == SslPolicyErrors.None;
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 |
                                                       SecurityProtocolType.Tls12;
                ServicePointManager.Expect100Continue = true;
                // The static API helper sends store, register and cashier identity with its
                // requests. The cashier number is an empty string when nobody is logged in yet.
                ApiConsumerHelper.StoreID = Transaction.Configuration.StoreID;
                ApiConsumerHelper.RegisterNumber = Transaction.Configuration.Register.Number;
                ApiConsumerHelper.CashierNumber = Transaction.Cashier?.Number ?? string.Empty;
                // Offline in central mode returns before any central flags are set, so
                // HasMELDADEXCentralExtension stays unset and the "not loaded" log line is not
                // written.
                if (Transaction.IsOfflineMode)
                    return;
                // Copies central mode onto the transaction, so handlers such as the cancel and
                // post-completed ones can skip local receivable updates.
                Transaction.IsMELDADEXCentralEnabled = MeldadexCentralModel.CentralMode;
                if (!string.IsNullOrWhiteSpace(MeldadexCentralModel.ServerURL))
                {
                    var serverUrl = MeldadexCentralModel.ServerURL;
                    if (serverUrl.EndsWith("\\")) serverUrl = serverUrl.Substring(0, serverUrl.Length - 1);
                    ApiConsumerHelper.RestServerUrl = Transaction.MELDADEXCentralServerUrl = serverUrl;
                }
                else
                {
                    // A blank server URL in central mode is fatal. The host's shutdown event is
                    // raised first so it can react, then the WPF application is shut down.
                    ApiConsumerHelper.RestServerUrl = MeldadexCentralModel.ServerURL;
                    Transaction.OnTransactionEvent_InvokeShutdownApplication();
                    Application.Current.Shutdown();
                }

                // Marks the extension as loaded; the return keeps the "not loaded" log line from
                // being written.
                Transaction.HasMELDADEXCentralExtension = true;
                return;
            }

            // Reached only when central mode is off or its settings could not be read.
            Logger.WriteErrorWithoutPopError("POS Central Extension is not loaded due to MELDADEX Cental is disabled.", true);
        }

        /// <summary>
        /// Reads the ServerURL and CentralMode text nodes from the XML column of CONFIGURATIONEXT,
        /// using only the first row. Every path returns a model, so callers get defaults (central
        /// mode off, no URL) when there are no rows, no readable row, or any exception from
        /// connecting or querying.
        /// </summary>
        private MELDADEXCentralModel GetMELDADEXCentralModel(string connectionString)
        {
            var model = new MELDADEXCentralModel();
            var selectCommand =
                $@"SELECT XmlData.query('Configuration/ServerURL/text()') as ServerURL,
            XmlData.query('Configuration/CentralMode/text()') as CentralMode FROM CONFIGURATIONEXT";
            try
            {
                using (var con = new SqlConnection(connectionString))
                {
                    var cmd = new SqlCommand(selectCommand, con);
                    con.Open();
                    var reader = cmd.ExecuteReader();
                    if (reader.HasRows)
                    {
                        if (reader.Read())
                        {
                            // Only the exact text "1" turns central mode on; "0", "true" or an
                            // empty node leave it off.
                            model.CentralMode = reader["CentralMode"].ToString() == "1";
                            model.ServerURL = reader["ServerURL"].ToString();
                            return model;
                        }

                        return model;
                    }

                    return model;
                }
            }
            catch
            {
                return model;
            }
        }

        #endregion

        /// <summary>
        /// A new transaction starts without an account transaction, so an entry left registered by
        /// an earlier sale is not posted with this one.
        /// </summary>
        private void Transaction_TransactionEvent_Begin()
        {
            ServiceProvider.Instance.UnRegisterService(typeof(IAccountTranBase));
            _accountTran = null;
        }


        /// <summary>
        /// Receivable entries already written for this sale (ARTransactionID above zero) are
        /// removed only outside central mode. Otherwise nothing is undone here.
        /// </summary>
        private void Transaction_TransactionEvent_Cancelled()
        {
            if (_accountTran != null && !Transaction.IsMELDADEXCentralEnabled)
                if (_accountTran.ARTransactionID > 0)
                    _accountTran.RemoveAREntriesOnTransactionCancelled();
        }

        /// <summary>
        /// The session context is registered on the first successful login only; later logins find
        /// it in the provider and reuse it.
        /// </summary>
        private void Transaction_SecurityEvent_LoginSuccess(ICashier cashier)
        {
            if (serviceProvider.GetService(typeof(ISessionContext)) == null)
                RegisterSessionContext();
        }

        /// <summary>
        /// Builds a business context from the connection string. For the RMSService database type
        /// it is swapped for the remote access context; if building that throws, the local context
        /// is kept without any message. The chosen context is registered for ISessionContext and
        /// used to build the AR module.
        /// </summary>
        private void RegisterSessionContext()
        {
            var srvContext = new ServiceContext(RHSettingsBase.ConnectionString);
            var ctx = srvContext.Context;
            try
            {
                if (AppSettings.Database.DatabaseType == DatabaseType.RMSService)
                    ctx = GetRemoteAccessCTX(srvContext.Context);
            }
            catch
            {
            }

            serviceProvider.RegisterService(typeof(ISessionContext), ctx);
            var arContext = new ContextBuilder();
            arContext.BuildModule(ctx);
        }

        /// <summary>
        /// Logs the current cashier in with their stored number and password, so
        /// Transaction.Cashier must be set; this runs from the login event. After the first call
        /// the cached context is returned and the ctx argument is ignored.
        /// </summary>
        private IBusinessContext GetRemoteAccessCTX(IBusinessContext ctx)
        {
            if (_remoteAccessCTX == null)
            {
                var rmsTrans = new MELDADEX.APP.DB.SqlDatabase(RHSettingsBase.ConnectionString).DefaultScope;
                var cashier = doCashiers.Login(rmsTrans, Transaction.Cashier.Number, Transaction.Cashier.Password);
                _remoteAccessCTX = new RemoteAccessContext(
                    new ContextAccessManagerRms(cashier, ctx),
                    new RemoteAccessProxy()
                );
            }

            return _remoteAccessCTX;
        }


        /// <summary>
        /// Acts only when the saved account belongs to the customer on the current transaction,
        /// matched by account number. A null account clears the account-customer flag on both
        /// customer objects and hides the panel; otherwise the account ID, credit limit, balance
        /// and any last due date are copied into the panel model.
        /// </summary>
        private async void Transaction_AREvent_Saved(ICustomer customer, IAR_Account accountAR)
        {
            if (Transaction.Customer != null)
                if (Transaction.Customer.AccountNumber == customer.AccountNumber)
                {
                    // The chained assignment keeps the event's customer and the transaction's
                    // customer in step.
                    Transaction.Customer.IsARCustomer = customer.IsARCustomer = accountAR != null;
                    if (accountAR == null)
                    {
                        NotifyPropertyChanged("IsVisible");
                        return;
                    }

                    Transaction.Customer.AccountID = customer.AccountID = accountAR.ID;
                    var creditLimit = accountAR.CreditLimit;
                    var currentBalance = accountAR.Balance;
                    ARAddinInformationViewModel.ARAddinInfoModel.CreditLimit = creditLimit;
                    ARAddinInformationViewModel.ARAddinInfoModel.CurrentBalance = currentBalance;
                    var dueDate = Transaction.Customer_GetLastAccountsRecevableDueDate(customer.AccountNumber);
                    if (dueDate != null)
                        ARAddinInformationViewModel.ARAddinInfoModel.LastInvoiceDueDate = dueDate.Value;

                    // Raising IsVisible makes the host read the visibility getter again, which
                    // depends on IsARCustomer.
                    NotifyPropertyChanged("IsVisible");
                }
        }

        private void Transaction_OrderEvent_Posted(IOrder order, EventArgs e)
        {
        }

        /// <summary>
        /// Posts the pending account transaction under code "TR" with the sale number unless its
        /// own cancelled flag is set. If posting throws, the message is shown, posting is cancelled
        /// through e.Cancel, and the reference update below is skipped.
        /// </summary>
        private void Transaction_TransactionEvent_PostedAfter(object sender, CancelEventArgs e)
        {
            if (serviceProvider.IsRegistered(typeof(IAccountTranBase)))
                _accountTran = (IAccountTranBase) serviceProvider.GetService(typeof(IAccountTranBase));

            var accountTran = Transaction.TenderEntryCollection.Any(te =>
                te.Tender.AdditionalDetailType == AdditionalDetailType.RMASAR && te.Amount != decimal.Zero);

            try
            {
                if (_accountTran != null)
                    if (!_accountTran.TransactionCancelled)
                        _accountTran.PostTransaction(
                            "TR",
                            Transaction.Transaction_Number
                        );
            }
            catch (Exception ex)
            {
                SelvaRel.Show(ex.Message, Strings.AR_ACCOUNTRECEIVABLES_TITLE);
                e.Cancel = true;
                return;
            }

            Transaction_TransactionEvent_PostCompleted(
                Transaction.Transaction_Number,
                Transaction.Transaction_TransactionType
            );
        }

        /// <summary>
        /// For account payments, the receivable ID of the transaction's customer is set to the
        /// transaction number. Outside central mode, the type is mapped to a reference code and the
        /// account transaction is released. In central mode it stays registered until the next
        /// transaction begins.
        /// </summary>
        private void Transaction_TransactionEvent_PostCompleted(int transactionNumber,
            TransactionType transactionType)
        {
            if (_accountTran != null)
            {
                if (transactionType == TransactionType.AccountPayment)
                {
                    transactionNumber = Transaction.Transaction_Number;
                    Transaction.Customer.CustomerAccountReceivable.ReceivableId = transactionNumber;
                }

                if (!Transaction.IsMELDADEXCentralEnabled)
                {
                    var transType = "TR";
                    // Any type not listed keeps "TR". For example, quote number 1052 leads to
                    // UpdateTransactionReference("QT", 1052), and a layaway leads to "BO".
                    switch (transactionType)
                    {
                        case TransactionType.EstimateOrder:
                            transType = "WO";
                            break;
                        case TransactionType.LayawayOrder:
                            transType = "LW";
                            break;
                        case TransactionType.Quote:
                            transType = "QT";
                            break;
                        case TransactionType.Layaway:
                            transType = "BO";
                            break;
                    }

                    _accountTran.UpdateTransactionReference(transType, transactionNumber);
                    // Unregistering after the update stops a later posting from reusing this
                    // account transaction.
                    serviceProvider.UnRegisterService(typeof(IAccountTranBase));
                    _accountTran = null;
                }
            }
        }

        #region ICustomInfoExtendPanelContent Members
        /// <summary>
        /// Content of InfoPanel
        /// </summary>
        public UIElement InfoPanelContent
        {
            // Accessing the view model property creates it on first use, so the panel and the
            // event handlers always work on the same instance and its model.
            get => ARAddinInformationViewModel.View as UIElement;
        }

        public string Title
        {
            get => Strings.AR_ACTION_AR_INFORMATION_TITLE;
        }

        public bool IsVisible
        {
            // The panel is visible only while a selected customer is marked as an account
            // customer.
            get => Transaction != null && Transaction.Customer != null && Transaction.Customer.IsARCustomer;
            set => _IsVisible = value;
        }

        private bool _IsVisible;

        private ARAddinInformationViewModel _ARAddinInformationViewModel;

        /// <summary>
        /// Built lazily with its control. The customer handlers replace its ARAddinInfoModel on
        /// each selection, and the panel shows whatever instance is current.
        /// </summary>
        public ARAddinInformationViewModel ARAddinInformationViewModel
        {
            get
            {
                if (_ARAddinInformationViewModel == null)
                    _ARAddinInformationViewModel = new ARAddinInformationViewModel(new ARAddinInformationControl());

                return _ARAddinInformationViewModel;
            }
        }

        /// <summary>
        /// Set once in the constructor, and never null after it, because GetMELDADEXCentralModel
        /// always returns a model.
        /// </summary>
        public MELDADEXCentralModel MeldadexCentralModel { get; }

        #endregion ICustomInfoExtendPanelContent Members

        /// <summary>
        /// Only an account payment is undone on tender cancel: the pending account transaction is
        /// dropped and the type goes back to retail sale. Other transaction types keep theirs.
        /// </summary>
        private void Transaction_TenderEvent_Cancelled()
        {
            if (Transaction.Transaction_TransactionType == TransactionType.AccountPayment)
            {
                serviceProvider.UnRegisterService(typeof(IAccountTranBase));
                _accountTran = null;
                Transaction.Transaction_TransactionType =
                TransactionType.RetailSale; // revert transaction type for next transaction
            }
        }

        /// <summary>
        /// Does nothing without a customer on the transaction. The payment dialog is modal. If it
        /// is cancelled, the sale type reverts to retail. Otherwise the host is told the amount
        /// entry is complete, and when that call returns false, tendering is started directly.
        /// Exceptions are shown as messages and not rethrown.
        /// </summary>
        private void Transaction_CustomerEvent_InvokeEnterAmountToPayDialog(ICustomer customer)
        {
            try
            {
                if (Transaction.Customer == null)
                    return;

                var arPaymentVM = new AccountPaymentViewModel();
                var initResult = arPaymentVM.Init(customer);
                // When the view model cannot initialise for this customer, no dialog is shown and
                // the transaction type is left as it is.
                if (!initResult) return;
                var arPayment = new ARPaymentControl();
                arPayment.Init(arPaymentVM);
                arPayment.DataContext = arPaymentVM;
                new RHDialog().ShowDialog(arPayment);

                if (arPaymentVM.TransactionCancelled)
                {
                    Transaction.Transaction_TransactionType = TransactionType.RetailSale;
                    return;
                }

                var amountEntered = Transaction.OnCustomerEvent_EnterAmountToPayCompleted();
                if (!amountEntered)
                    Transaction.Transaction_TenderBegin();
            }
            catch (Exception ex)
            {
                SelvaRel.Show(ex.Message, Strings.AR_ACCOUNTRECEIVABLE_TITLE);
            }
        }

        /// <summary>
        /// Refreshes the account flag and the panel model for a newly selected customer. For
        /// RMSService the numeric ID is converted and the REST API is queried; otherwise the local
        /// service is used. In both branches, a customer without an account ends up with a fresh,
        /// zeroed panel model.
        /// </summary>
        private async void Transaction_CustomerEvent_Selected(ICustomer customer, EventArgs e)
        {
            // dynamic lets the same variable hold the numeric ID or whatever GetSyncGuidFromId
            // returns.
            dynamic id = customer.ID;
            decimal creditLimit = default, currentBalance = default;
            if (AppSettings.Database.DatabaseType == DatabaseType.RMSService)
            {
                id = SyncGuidHelper.GetSyncGuidFromId("Customer", "ID", customer.ID);
                ARAccountDTO dto = null;
                string queryApi = "extension/ar/getaraccount?id=" + id;
                // The handler waits synchronously for the API reply. Running the query through
                // Task.Run keeps its continuation off the calling thread's context while Result
                // blocks.
                var response = Task.Run(async () => await ApiConsumerHelper.QueryApi(queryApi)).Result;
                // An empty reply or "{}" means the customer has no account, so dto stays null.
                if (!string.IsNullOrWhiteSpace(response) && response != "{}")
                {
                    if (response == ApiConsumerHelper.SERVER_CONNECT_ERROR)
                    {
                        SelvaRel.Show(
                            ApiConsumerHelper.SERVER_CONNECT_ERROR,
                            SelneRia.POS.Resources.Strings.GLOBAL_RMHPOS_TITLE,
                            MessageBoxButton.OK,
                            MessageBoxImage.Hand,
                            false);
                        // On a connection error the handler returns before touching IsARCustomer
                        // or the panel model, so they keep the previous customer's values.
                        return;
                    }

                    dto = JsonConvert.DeserializeObject<ARAccountDTO>(response);
                }

                customer.IsARCustomer = dto?.AccountModel != null;
                ARAddinInformationViewModel.Customer = customer;
                // A new model is created on each selection so a previous customer's due date and
                // amounts do not carry over.
                ARAddinInformationViewModel.ARAddinInfoModel = new ARAddinInfoModel();
                if (dto != null && dto.AccountModel != null)
                {
                    // Keeps a local copy of the downloaded account in step, so local lookups see
                    // it.
                    ARInternalService.Instance.DownloadOrUpdateAR(dto, customer);
                    customer.AccountID = dto.AccountModel.ID;
                    creditLimit = dto.AccountModel.CreditLimit;
                    currentBalance = dto.AccountModel.Balance;
                }
            }
            else
            {
                IAR_Account arAccount = ARInternalService.Instance.GetARAccountByCustomerId(id);
                customer.IsARCustomer = arAccount != null;
                ARAddinInformationViewModel.Customer = customer;
                ARAddinInformationViewModel.ARAddinInfoModel = new ARAddinInfoModel();
                if (arAccount != null)
                {
                    customer.AccountID = arAccount.ID;
                    creditLimit = arAccount.CreditLimit;
                    currentBalance = arAccount.Balance;
                }
            }

            // Customers without an account get zero for both the credit limit and the balance.
            ARAddinInformationViewModel.ARAddinInfoModel.CreditLimit = creditLimit;
            ARAddinInformationViewModel.ARAddinInfoModel.CurrentBalance = currentBalance;
            // The due date is looked up by account number and applied only when one exists.
            var dueDate = Transaction.Customer_GetLastAccountsRecevableDueDate(customer.AccountNumber);
            if (dueDate != null) ARAddinInformationViewModel.ARAddinInfoModel.LastInvoiceDueDate = dueDate.Value;
            NotifyPropertyChanged("IsVisible");
        }

        /// <summary>
        /// Runs the same account lookup as customer selection before the edit dialog opens, but
        /// only sets IsARCustomer and AccountID; the panel is not touched. A connection error
        /// returns with both left unchanged.
        /// </summary>
        private void Transaction_CustomerEvent_InvokeEditDialogBefore(ICustomer customer, EventArgs e)
        {
            dynamic id = customer.ID;
            if (AppSettings.Database.DatabaseType == DatabaseType.RMSService)
            {
                id = SyncGuidHelper.GetSyncGuidFromId("Customer", "ID", customer.ID);
                ARAccountDTO dto = null;
                string response;
                string queryApi = "extension/ar/getaraccount?id=" + id;
                response = Task.Run(async () => await ApiConsumerHelper.QueryApi(queryApi)).Result;
                if (!string.IsNullOrWhiteSpace(response) && response != "{}")
                {
                    if (response == ApiConsumerHelper.SERVER_CONNECT_ERROR)
                    {
                        SelvaRel.Show(
                            ApiConsumerHelper.SERVER_CONNECT_ERROR,
                            SelneRia.POS.Resources.Strings.GLOBAL_RMHPOS_TITLE,
                            MessageBoxButton.OK,
                            MessageBoxImage.Hand,
                            false);
                        return;
                    }


                    dto = JsonConvert.DeserializeObject<ARAccountDTO>(response);
                }

                customer.IsARCustomer = dto?.AccountModel != null;
                // Without an account, AccountID keeps its previous value; only the flag is
                // cleared.
                if (dto?.AccountModel == null) return;
                customer.AccountID = dto.AccountModel.ID;
                return;
            }

            IAR_Account arAccount = ARInternalService.Instance.GetARAccountByCustomerId(id);
            customer.IsARCustomer = arAccount != null;
            if (arAccount == null) return;
            customer.AccountID = arAccount.ID;
        }

        /// <summary>
        /// Guards posting: a receivables tender with a nonzero amount needs a pending account
        /// transaction, and posting is blocked with a message when none is registered.
        /// </summary>
        private void Transaction_TransactionEvent_PostedBefore(object sender, CancelEventArgs e)
        {
            if (serviceProvider.IsRegistered(typeof(IAccountTranBase)))
                _accountTran = (IAccountTranBase) serviceProvider.GetService(typeof(IAccountTranBase));

            var accountTran = Transaction.TenderEntryCollection.Any(te =>
                te.Tender.AdditionalDetailType == AdditionalDetailType.RMASAR && te.Amount != decimal.Zero);
            if (_accountTran == null)
                if (accountTran)
                {
                    e.Cancel = true;
                    SelvaRel.Show(Strings.AR_ABORT_POST_AR_TRANSACTION, Strings.AR_ACCOUNTRECEIVABLES_TITLE);
                    return;
                }

            // Cancels only when the account transaction exists, is marked cancelled, and a
            // receivables tender is present. Example: registered and not cancelled gives false, so
            // posting goes on; registered, cancelled and a 40.00 receivables tender gives true,
            // and the transaction is released.
            e.Cancel = _accountTran != null && _accountTran.TransactionCancelled && accountTran;
            if (e.Cancel)
            {
                serviceProvider.UnRegisterService(typeof(IAccountTranBase));
                _accountTran = null;
                return;
            }
        }

        /// <summary>
        ///     cases:
        ///     1 - Active AR Transaction, Receivables tender. But theres no credit or payment amount
        ///     a valid A/R within the dates
        ///     Normal Selling process
        ///     Include Receivable check lines
        ///     2 - Active Transaction, Receivables tender. components with Payment or Credit amounts
        ///     Validate
        ///     * A/R Account selected
        ///     * * A/R Account is active
        ///     * * A/R date within the selling date
        ///     Continue demand book A/R
        ///     NOTE: Credit terms override A/R
        /// </summary>
        private void Transaction_SequentialTenderEvent_BeforePay(ITenderEntry tender, decimal amountToPay,
            CancelEventArgs e)
        {
            // Only a receivables tender with a nonzero amount is checked; every other tender entry
            // returns at once with e.Cancel untouched.
            var accountTran = tender.Tender.AdditionalDetailType == AdditionalDetailType.RMASAR &&
                              tender.Amount != decimal.Zero;
            if (!accountTran) return;
            // Receivables tenders are refused in offline mode, where the account handlers were
            // never attached.
            if (Transaction.IsOfflineMode && accountTran)
            {
                SelvaRel.Show(Strings.AR_ACTION_OFFLINE_MODE, Strings.AR_ACCOUNTRECEIVABLE_TITLE);
                e.Cancel = true;
                return;
            }

            // A customer with ID 0 counts as no customer.
            e.Cancel = accountTran && (Transaction.Customer == null || Transaction.Customer.ID == 0);
            if (e.Cancel)
            {
                SelvaRel.Show(Strings.AR_ACTION_CUSTOMERISREQUIREDFORACCOUNTPAYMENTTRANSACTION_TITLE,
                    Strings.AR_ACCOUNTRECEIVABLE_TITLE);
                e.Cancel = true;
                return;
            }

            // An account payment cannot itself be settled with a receivables tender.
            if (Transaction.Transaction_TransactionType == TransactionType.AccountPayment && accountTran)
            {
                SelvaRel.Show(Strings.AR_ACTION_THEAMOUNTFORTHISTENDERCANNOTEXCEEDTHEPURCHASEAMOUNT_MESSAGE,
                    Strings.AR_ACCOUNTRECEIVABLE_TITLE);
                e.Cancel = true;
                return;
            }

            if (Transaction.Customer == null || Transaction.Customer.ID == 0) return;

            // The main window is resolved again here in case it was registered after the
            // constructor ran.
            if (serviceProvider.IsRegistered(typeof(IPOSMainWindow)))
                MainWindow = (IPOSMainWindow) serviceProvider.GetService(typeof(IPOSMainWindow));

            try
            {
                // RunARTransactionNew returns true when the tender must be cancelled; an exception
                // also cancels it.
                e.Cancel = RunARTransactionNew(tender);
            }
            catch (Exception ex)
            {
                e.Cancel = true;
                SelvaRel.Show(ex.Message, Strings.AR_ACCOUNTRECEIVABLE_TITLE);
            }
        }

        /// <summary>
        /// Applies the same checks as the sequential handler, but to every non-sequential
        /// receivables entry with a nonzero amount; sequential entries are handled before payment
        /// in Transaction_SequentialTenderEvent_BeforePay.
        /// </summary>
        private void Transaction_TenderEvent_After(object sender, CancelEventArgs e)
        {
            var accountTran = Transaction.TenderEntryCollection.Any(te =>
                te.Tender.AdditionalDetailType == AdditionalDetailType.RMASAR &&
                te.Amount != decimal.Zero && !te.IsSequentialTender);
            if (Transaction.IsOfflineMode && accountTran)
            {
                SelvaRel.Show(Strings.AR_ACTION_OFFLINE_MODE, Strings.AR_ACCOUNTRECEIVABLE_TITLE);
                e.Cancel = true;
                return;
            }

            e.Cancel = accountTran && (Transaction.Customer == null || Transaction.Customer.ID == 0);
            if (e.Cancel)
            {
                SelvaRel.Show(Strings.AR_ACTION_CUSTOMERISREQUIREDFORACCOUNTPAYMENTTRANSACTION_TITLE,
                    Strings.AR_ACCOUNTRECEIVABLE_TITLE);
                e.Cancel = true;
                return;
            }

            if (Transaction.Transaction_TransactionType == TransactionType.AccountPayment && accountTran)
            {
                SelvaRel.Show(Strings.AR_ACTION_THEAMOUNTFORTHISTENDERCANNOTEXCEEDTHEPURCHASEAMOUNT_MESSAGE,
                    Strings.AR_ACCOUNTRECEIVABLE_TITLE);
                e.Cancel = true;
                return;
            }

            if (Transaction.Customer == null || Transaction.Customer.ID == 0) return;

            if (serviceProvider.IsRegistered(typeof(IPOSMainWindow)))
                MainWindow = (IPOSMainWindow) serviceProvider.GetService(typeof(IPOSMainWindow));

            try
            {
                // Runs the wizard once per qualifying entry and stops at the first that asks to
                // cancel. For example, with receivables entries of 50.00 and 0.00, only the 50.00
                // entry runs.
                foreach (var item in Transaction.TenderEntryCollection)
                {
                    if (item.Tender.AdditionalDetailType != AdditionalDetailType.RMASAR || item.Amount == 0) continue;
                    if (item.Tender.AdditionalDetailType == AdditionalDetailType.RMASAR && item.IsSequentialTender)
                        continue;
                    if (RunARTransactionNew(item))
                    {
                        e.Cancel = true;
                        return;
                    }
                }
            }
            catch (Exception ex)
            {
                e.Cancel = true;
                SelvaRel.Show(ex.Message, Strings.AR_ACCOUNTRECEIVABLE_TITLE);
            }
        }

        #region transaction new

        /// <summary>
        /// Returns true when the tender should be cancelled. Events are attached before Init so
        /// they are in place for anything Init raises. It returns false without running the
        /// transaction when the customer is not resolved or the journal batch is indirect.
        /// </summary>
        public bool RunARTransactionNew(ITenderEntry tenderEntry)
        {
            var accTranVM = new AccountTransactionViewModel();
            accTranVM.onRunIndirectAccountTran += AccTranVM_onRunIndirectAccountTran;
            accTranVM.onRunAccountTransaction += AccTranVM_onRunAccountTransaction;
            // Setup the transaction
            var response = accTranVM.Init(tenderEntry);
            if (!response)
            {
                // A failed setup clears the request and marks the model cancelled, so whatever
                // still holds this model sees the cancellation.
                accTranVM.AccTranBaseModel.Request = null;
                accTranVM.AccTranBaseModel.CancelARTran = true;
                return true;
            }

            // Check if the customer was resolved.
            if (!accTranVM.AccTranBaseModel.AccountTransaction.CustomerResolved)
                return false;

            var indirect = accTranVM.AccTranBaseModel.BOAccountJournalBatch.Indirect;
            if (indirect)
                return false;
            // CancelARTran after the run tells the caller whether the user backed out.
            accTranVM.RunTransaction();
            return accTranVM.AccTranBaseModel.CancelARTran;
        }

        /// <summary>
        /// Opens the account-transaction wizard modally for an existing model. It attaches the same
        /// handlers, so the wizard can in turn open the indirect dialog or another wizard.
        /// </summary>
        private void AccTranVM_onRunAccountTransaction(AccountTranBaseModel obj)
        {
            var accTranVM = new AccountTransactionViewModel();
            accTranVM.onRunIndirectAccountTran += AccTranVM_onRunIndirectAccountTran;
            accTranVM.onRunAccountTransaction += AccTranVM_onRunAccountTransaction;
            accTranVM.Init(obj);
            var accTransactionHome = new ARTransactionWizardHomeControl();
            accTransactionHome.DataContext = accTranVM;
            new RHDialog().ShowDialog(accTransactionHome);
        }

        [Obsolete]
        private void AccTranVM_onRunCreateNewARAccount(AccountTranBaseModel obj)
        {
            if (Transaction.Customer == null || Transaction.Customer.ID == 0) return;
            var createAccountVM = new ARAccountCreateViewModel();
            createAccountVM.onShowSelectAccount += ShowSelectAccount;
            createAccountVM.onRunAccountTransaction += AccTranVM_onRunAccountTransaction;
            createAccountVM.Init(obj);
            var accTransactionHome = new CreateAccountWizardHomeControl();
            accTransactionHome.DataContext = createAccountVM;
            new RHDialog().ShowDialog(accTransactionHome);
        }


        /// <summary>
        /// Shows the indirect-transaction dialog modally. Its handlers are attached after Init, so
        /// only events raised once the dialog is showing reach them; cancelling leads back to the
        /// account-transaction wizard.
        /// </summary>
        private void AccTranVM_onRunIndirectAccountTran(AccountTranBaseModel obj)
        {
            var accTranVM = new IndirectAccountTranViewModel();
            accTranVM.Init(obj);

            accTranVM.OnAddIndirectAccountTran += ShowSelectAccount;
            accTranVM.OnCreateIndirectAccTranEntry += IndirectAccTranVM_OnCreateIndirectAccTranEntry;
            accTranVM.OnCancelIndirectAccountTran += AccTranVM_onRunAccountTransaction;

            var indTranControl = new IndirectAccountTranansactionControl();
            indTranControl.DataContext = accTranVM;
            new RHDialog().ShowDialog(indTranControl);
        }

        /// <summary>
        /// Opens the dialog that registers one indirect transaction entry against the shared model.
        /// </summary>
        private void IndirectAccTranVM_OnCreateIndirectAccTranEntry(AccountTranBaseModel obj)
        {
            var regIndTranVM = new RegisterIndirectAccountViewModel();
            regIndTranVM.Init(obj);

            var regIndtransControl = new RegisterIndirectTransactionControl();
            regIndtransControl.Init();
            regIndtransControl.DataContext = regIndTranVM;
            new RHDialog().ShowDialog(regIndtransControl);
        }

        /// <summary>
        /// Returns null when the lookup dialog closes with a null result, or when the selected item
        /// is not a borAccountList.
        /// </summary>
        private borAccountList ShowSelectAccount()
        {
            var accLookUpVM = new AccountLookupViewModel();
            var selectAccountControl = new AccountLookupControl();
            selectAccountControl.DataContext = accLookUpVM;
            if (new RHDialog().ShowDialog(selectAccountControl) == null)
                return null;

            return accLookUpVM.AccountModel.SelectedItem as borAccountList;
        }

        #endregion transaction new
    }
}
