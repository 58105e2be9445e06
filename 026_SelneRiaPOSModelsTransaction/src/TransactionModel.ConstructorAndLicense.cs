/*
 * Sets up the point-of-sale transaction model, runs its license checks and keeps the
 * per-transaction sales tax totals. The constructor loads configuration if needed and registers
 * the model and a security model with the shared service provider. It then wires item, return,
 * discount and order handlers, caches data, loads global parameters, and starts licensing before
 * checking terminal use and license validity. Licensing runs through a coordinator created once in
 * InitLicense, whose callbacks feed status text, the license dialog and the customer number back
 * into this model. Item collection changes rebuild the tax totals from each item's own tax lines,
 * while the add and remove helpers adjust one total in place.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Collections.ObjectModel;
using System.Net;
using System.Reflection;
using System.Threading;
using System.Windows;
using System.Collections.Specialized;
using System.Windows.Input;
using System.Windows.Threading;
using LicenseSpring;
using Factories = SelneRia.POS.Models.Transaction.Factories;


using SelneRia.POS.Contracts;
using SelneRia.POS.Core.Shared;
using SelneRia.POS.Core.Shared.Helpers;
using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Core.Shared.Contracts.Factories;
using SelneRia.POS.Core.BaseDialogs;
using SelneRia.POS.Core.Shared.Extensions;
using SelneRia.POS.Core.Shared.Services;
using SelneRia.POS.Core.Shared.Enumerations;
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Resources;
using SelneRia.POS.Models.Transaction.License;

namespace SelneRia.POS.Models.Transaction
{
    public partial class TransactionModel : BaseModel, ITransaction
    {
        private List<string> _itemMesaageShownList = new List<string>();

        /// <summary>
        /// An item tax with ID -1 and an empty sales tax collection, labelled with the shared
        /// no-tax constants.
        /// </summary>
        private IItemTax _noItemTax = new ItemTaxModel()
        {
            SalesTaxCollection = new ObservableCollection<ISalesTax>(),
            ID = -1,
            Description = SelneRia.POS.Core.Shared.SharedConstants.ITEMTAX_ACTION_NONE_MESSAGE,
            Code = SelneRia.POS.Core.Shared.SharedConstants.ITEMTAX_ACTION_NOTAX_MESSAGE
        };

        private readonly int MAXRETRIES = 12;
        private readonly int ATEMPTPERTRY = 5000;

        private TransactionType _transactionType = TransactionType.SaleTransaction;

        private string _transaction_ReferenceNumber = string.Empty;

        private string _transaction_Comment = string.Empty;

        public bool CanPrintReceipt { get; set; } = true;


        private IFindCustomerFactory FindCustomerFactory = new Factories.FindCustomerFactory();
        private IARFactory ARFactory = new Factories.ARFactory();
        private Factories.POSProfileFactory RHPOSProfileFactory = new Factories.POSProfileFactory();
        private Factories.WaM_PresetTareFactory Wam_PresetTareFactory = new Factories.WaM_PresetTareFactory();
        private Factories.Wam_TareConfigFactory Wam_TareConfigFactory = new Factories.Wam_TareConfigFactory();  

        public List<object> AR_SyncObjectList { get; set; } = new List<object>();
        private POSProfile _newPofile = new PosProfile();



        private string _licenseStatus = "";

        public TransactionModel()
        {
            // Configuration is loaded only when no connection string is set yet, so a second model
            // built in the same process reuses the loaded settings.
            if (RHSettingsBase.ConnectionString == null)
                RHSettingsBase.LoadConfig("");

            serviceProvider = ServiceProvider.Instance;

            // Only the first model instance becomes the registered ITransaction; later instances
            // still build themselves but leave the existing registration in place.
            if (!serviceProvider.IsRegistered(typeof(ITransaction)))
            {
                serviceProvider.RegisterService(typeof(ITransaction), this);
            }

            this.ItemEvent_QuantityChanged += TransactionModel_ItemQuantityChanged;
            this.TransactionEvent_ToggleReturnMode += TransactionModel_ToggleReturnMode;
            this.ItemEvent_AddedBefore += TransactionModel_ItemEvent_AddedBefore;
            this.DiscountEvent_CheckManuallyDiscount += TransactionModel_DiscountEvent_CheckManuallyDiscount;
            this.TransactionEvent_ToggleSalesTransaction += TransactionModel_TransactionEvent_ToggleSalesTransaction;
            this.OrderEvent_WorkOrderToggle += TransactionModel_OrderEvent_WorkOrderToggle;

            Security = new SecurityModel();
            serviceProvider.RegisterService(typeof(ISecurity), Security);

            // The order matters here: data caching and global parameters are loaded before
            // licensing starts, and InitLicense must create the coordinator before
            // CheckTerminalAndLicense can validate through it.
            CheckPrimaryDatabaseIsAvailable();
           
            CacheData();
            LoadGlobalParameter();

            InitLicense();

            // CheckTerminalAndLicense is async void, so the constructor continues once it reaches
            // its first await and does not wait for the terminal check or validation to finish.
            CheckTerminalAndLicense();

            Assembly assembly = Assembly.GetEntryAssembly();
            if (assembly != null)
            {
                Version = assembly.GetName().Version.ToString();
            }

            //Decimal round to the maximum allowed by currency
            GlobalParameters.PriceDecimalRound = System.Threading.Thread.CurrentThread.CurrentCulture.NumberFormat.CurrencyDecimalDigits;

            _registerAll = Register_GetAll();
            ItemReserve_RegisterEvent();
        }

        private void TransactionModel_SecurityEvent_LoginSuccess(ICashier cashier)
        {
        }

        public void Transaction_PromptSelectCustomerOrSalesRep()
        {
            PromptForSelectCustomer();

            // The sales representative prompt follows the customer prompt and appears only when
            // configured and no representative is set yet.
            if (Configuration.ConfigurationOptions.POS_PromptForSalesRepresentative && this.SalesRep == null)
            {
                this.SalesRep_GetAllForLookup();
                this.SalesRep_InvokeLookup(true);
            }

        }

        private void PromptForSelectCustomer()
        {
            if (Configuration.ConfigurationOptions.Customer_PromptForCustomerSelection && this.Customer == null)
            {
                // if we are configured to show the Find window foir each transaction start
                if (Configuration.ConfigurationOptions.Customer_AlwaysDisplayFindWindowsForCustomer)
                {
                    this.OnCustomerEvent_InvokeFindDialog(string.Empty);
                }
                else
                {
                    this.OnCustomerEvent_InvokeLookupDialog(string.Empty, true);
                }
            }
        }

        private void TransactionModel_ToggleReturnMode(bool toogleOn, EventArgs e)
        {
            // Prompting happens only when return mode is switched on and the transaction has no
            // return reason code yet; switching it off does nothing here.
            if (toogleOn && this.Transaction_ReturnReasonCode == null)
            {
                IConfiguration configurationModel = null;

                if (serviceProvider.IsRegistered(typeof(IConfiguration)))
                {
                    configurationModel = (IConfiguration)serviceProvider.GetService(typeof(IConfiguration));

                    if (configurationModel != null && configurationModel.ConfigurationOptions.ReasonCode_PromptForReasonCodeOnReturns)
                    {
                        // Only the Refund and ExchangeForInStock reason code types are offered,
                        // and the configuration decides whether a code must be picked.
                        List<ReasonCodeType> typesToShow = new List<ReasonCodeType>();
                        typesToShow.Add(ReasonCodeType.Refund);

                        typesToShow.Add(ReasonCodeType.ExchangeForInStock);

                        this.OnReasonCodeEvent_InvokeReasonCodeDialog(typesToShow, configurationModel.ConfigurationOptions.ReasonCode_ReasonCodeRequiredOnReturns);
                    }
                }
            }
        }

        private void TransactionModel_ItemQuantityChanged(ITransactionItem changedItem, double oldItemQuantity, double newItemQuantity, CancelEventArgs e)
        {
            // Only a negative new quantity, meaning the item is being returned, needs a reason
            // code; positive changes pass through untouched.
            if (newItemQuantity < 0)
            {
                // A missing item code means null or an ID of 0. On a sale, such an item is
                // prompted for on its own; on a return with no transaction-wide code it is
                // prompted too; otherwise the transaction's return code is applied to the item.
                if (Transaction_IsReturn == false && (changedItem.ReturnReasonCode == null || changedItem.ReturnReasonCode.ID == 0))
                {
                    ReasonCode_ShowReasonCodeViewForItemReturn(changedItem);
                }
                else if (this.Transaction_ReturnReasonCode == null && (changedItem.ReturnReasonCode == null || changedItem.ReturnReasonCode.ID == 0))
                {
                    ReasonCode_ShowReasonCodeViewForItemReturn(changedItem);
                }
                else
                {
                    ReasonCode_ApplyReasonCodeForItem(changedItem, this.Transaction_ReturnReasonCode);
                }
            }
        }
        private bool IsInternetConnected()
        {
            try
            {
                // The request uses a 5-second timeout for both connecting and reading, and no
                // kept-alive connection, so a check on a dead network fails fast.
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create("https://order.license-server.example/api/v2/license_tokens/validate_server_connection");
                request.Method = "GET";
                request.ContentType = "application/json";
                request.Timeout = 5000; // 5 seconds timeout
                request.ReadWriteTimeout = 5000;
                request.KeepAlive = false;

                using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
                {
                    // GetResponse throws a WebException for error statuses, so any non-success
                    // reply ends in the catch blocks and yields false, as does every other
                    // exception.
                    return response.StatusCode == HttpStatusCode.OK;
                }
            }
            catch (WebException)
            {
                return false;
            }
            catch (Exception)
            {
                return false;
            }
        }
        public async void CheckTerminalAndLicense()
        {
            // Nothing is checked until configuration and its register are available.
            if (this.Configuration != null && this.Configuration.Register != null)
            {
                if (IsOfflineMode == false)
                {
                    var connectedPOSList = (await SqlAppConnModelFactory.GetConnectedPOSCollection());

                    // Each running POS connection reports a program name; more than one entry with
                    // this application's ID means the register number is in use elsewhere, so the
                    // user is told and the application shuts down.
                    int matchingACount = connectedPOSList.Where(p => p.Program_Name == RHSettingsBase.AppID).Count();
                    if (matchingACount > 1)
                    {
                        SelvaRel.Show(string.Format(SelneRia.POS.Core.Shared.SharedConstants.MAIN_ACTION_MORETHENONEREGISTERUSENUMBER_MESSAGE, RHSettingsBase.RegisterNumber), "", MessageBoxButton.OK, MessageBoxImage.Error, false);
                        System.Windows.Application.Current.Shutdown();
                    }

                    ValidateLicense();
                }
                // check the license local present, and valide
                else
                {
                    // Offline, validation runs only when both a local license and a license
                    // manager can be obtained; otherwise the check is skipped without a message.
                    LicenseSpring.ILicense licenseOnClient = MELDEZOLicense.Instance.GetLocalLicense();
                    LicenseSpring.ILicenseManager licenseManager = MELDEZOLicense.Instance.GetLicenseManager();
                    if (licenseOnClient != null && licenseManager != null)
                    {
                        ValidateLicense();
                    }
                }
            }
        }

        private void InitLicense()
        {
            // The coordinator is built once, with three callbacks: status text goes to
            // UpdateLicenseStatus, the license dialog opens through the security model without
            // forcing, and the customer number is filled by License_PopulateCustomerNumber.
            if (_licenseCoordinator == null)
            {
                _licenseCoordinator = new Licensing.LicenseCoordinator(
                    UpdateLicenseStatus,
                    () => _securityModel.Security_InvokeLicenseDialog(false),
                    License_PopulateCustomerNumber);
            }

            _licenseCoordinator.EnsureInitialized();

            if (Application.Current != null)
            {
                // Each call subscribes OnApplicationExit to the application's Exit event again, so
                // repeated calls add repeated handlers.
                Application.Current.Exit += OnApplicationExit;
            }
            hasLicenseServerConnection = true;
            IsEvaluationMode = false;
        }

        private void ValidateLicense()
        {
            // This guard lets validation run even when called before InitLicense.
            if (_licenseCoordinator == null)
            {
                InitLicense();
            }

            _licenseCoordinator.ValidateLicense();
        }

        private void WatchdogAndPanicHeartbeatEvent(LicenseSpringException ex)
        {
            // Watchdog errors are ignored while the model is exiting or the dispatcher has begun
            // shutting down, so a closing application is not asked to react to them.
            if (_isExiting || Application.Current?.Dispatcher?.HasShutdownStarted == true)
                return;

            _licenseCoordinator?.OnWatchdogException(ex);
        }

        private static void RunInMainThread(Action<string> method, string message)
        {
            // Calls from a background thread are queued onto the UI dispatcher with BeginInvoke;
            // calls already on the UI thread run immediately.
            if (Thread.CurrentThread != Application.Current.Dispatcher.Thread)
            {
                Application.Current.Dispatcher.BeginInvoke(method, message);
                Application.Current.Dispatcher.DoEvents();
            }
            else
            {
                method(message);
            }
        }

        private void ExitApplicationWhenLicenseInvalid(string msg)
        {
            // The flag makes the message and the shutdown with exit code 1 happen once, even if
            // several license failures report in.
            if (!isExitMessageShowed)
            {
                isExitMessageShowed = true;
                SelvaRel.Show(msg, SelneRia.POS.Resources.UXResources.License_Message_Title);
                Application.Current.Shutdown(1);
            }
        }

        private void UpdateLicenseStatus(string internetCheckingMessage)
        {
            // Once the exit message has been shown, status updates are dropped so the text no
            // longer changes during shutdown.
            if (isExitMessageShowed)
            {
                return;
            }
            this.LicenseStatus = internetCheckingMessage;
        }

        public void License_PopulateCustomerNumber()
        {
            // A value of -1 marks the customer number as unavailable, and later calls return at
            // once. Every failure path writes -1: no local key, no connection, a result of 0, or
            // any exception. For example, a key is found, the server answers, and
            // GetCustomerNumber returns 0; the number then becomes -1 and is not fetched again.
            if (this.License_CustomerNumber != -1)
            {
                try
                {
                    string licenseKeyRetrievedByServerLicenseSpring = SelneRia.POS.Core.Shared.Helpers.LicenseHelper.GetLocalLicenseKey();
                    if (!string.IsNullOrWhiteSpace(licenseKeyRetrievedByServerLicenseSpring))
                    {
                        if (IsInternetConnected())
                        {
                            this.License_CustomerNumber = MELDADEX.ProdLicense.Rules.Global.GetCustomerNumber(licenseKeyRetrievedByServerLicenseSpring);
                            if (this.License_CustomerNumber == 0)
                            {
                                this.License_CustomerNumber = -1;
                            }
                        }
                        else
                        {
                            this.License_CustomerNumber = -1;
                        }
                    }
                    else
                    { this.License_CustomerNumber = -1; }
                }
                catch
                {
                    this.License_CustomerNumber = -1;
                }
            }
        }

        #region CollectionChanged
        private void TransactionItemCollection_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Totals are rebuilt from scratch on every add, remove or reset of items, rather than
            // adjusted, so they always match the current item lines.
            RepopulateTransactionSalesTaxTotalsCollection();

            // A layaway left with no items falls back to a sale transaction.
            if (!this.TransactionItemCollection.Any() && this._transactionType == TransactionType.LayawayTransaction)
            {
                this.Transaction_ChangeTransactionType(TransactionType.SaleTransaction);
            }

            this.NotifyAll();
        }

        #endregion

        private int GetCurrentKey()
        {
            // Keys come from the highest non-zero item key plus one, compared with lastKey. Items
            // with keys 3 and 5 give idx 6. With lastKey 4 the result is 6 and lastKey becomes 6;
            // with lastKey 6 it becomes 7; with lastKey 9, 9 is returned and lastKey stays
            // unchanged.
            if (this.TransactionItemCollection != null && this.TransactionItemCollection.Count > 0)
            {
                var key = this.TransactionItemCollection.Where(x => x.Key != 0);
                if (key.Any())
                {
                    int idx = key.Max(x => x.Key) + 1;

                    if (idx < lastKey)
                    {
                        return lastKey;
                    }
                    else if (idx == lastKey)
                    {
                        lastKey = lastKey + 1;
                        return lastKey;
                    }
                    else
                    {
                        lastKey = idx;
                        return lastKey;
                    }
                }
            }

            // With no items, or only items keyed 0, lastKey simply advances by one.
            lastKey = lastKey + 1;
            return lastKey;
        }

        private void AddToTransactionSalesTaxTotalsCollection(ISalesTax salesTax, decimal amount, bool isOnReceipt)
        {
            // Math.Round uses banker's rounding, so 0.12345 becomes 0.1234 before it is added.
            amount = Math.Round(amount, 4);
            // Totals are matched by sales tax ID, so two different objects with the same ID share
            // one total.
            ITransactionSalesTax salesTaxFound = TransactionSalesTaxTotalsCollection.FirstOrDefault(x => x.SalesTax.ID == salesTax.ID);
            if (salesTaxFound != null)
            {
                // If the SalesTax should be added to the receipt, but has not already been, set it so.
                if (isOnReceipt && !salesTaxFound.OnReceipt)
                    salesTaxFound.OnReceipt = isOnReceipt;

                salesTaxFound.Amount += amount;
            }
            else
            {
                TransactionSalesTaxTotalsCollection.Add(new TransactionSalesTax { Amount = amount, SalesTax = salesTax, OnReceipt = isOnReceipt });
            }
        }
        private void RemoveToTransactionSalesTaxTotalsCollection(ISalesTax salesTax, decimal amount, bool isExemptTax = false)
        {
            // Passing isExemptTax sets the flag on the caller's sales tax object itself, and that
            // flag keeps its total in the collection even at zero or below.
            if (isExemptTax)
                salesTax.IsExemptTax = isExemptTax;

            ITransactionSalesTax salesTaxFound = TransactionSalesTaxTotalsCollection.FirstOrDefault(x => x.SalesTax.ID == salesTax.ID);
            if (salesTaxFound != null)
            {
                // Unlike the add path, the subtracted amount is not rounded first.
                salesTaxFound.Amount -= amount;
                // A non-exempt total that reaches zero or goes negative is removed. For example, a
                // 1.50 total reduced by 1.50 disappears.
                if (salesTaxFound.Amount <= 0 && !salesTax.IsExemptTax)
                {
                    TransactionSalesTaxTotalsCollection.Remove(salesTaxFound);
                }
            }
        }

        private void RepopulateTransactionSalesTaxTotalsCollection()
        {
            if (TransactionSalesTaxTotalsCollection == null)
            {
                TransactionSalesTaxTotalsCollection = new ObservableCollectionEx<ITransactionSalesTax>();
            }
            else
            {
                TransactionSalesTaxTotalsCollection.Clear();
            }

            if (TransactionItemCollection != null && TransactionItemCollection.Any())
            {

                // Item tax lines are grouped by their SalesTax object's own equality, not by ID as
                // in the add and remove helpers. Each group's sum is rounded to four places, and
                // the total is kept on the receipt if any of its lines is.
                foreach (var sales in TransactionItemCollection.Select(x => x.TransactionSalesTaxCollection).SelectMany(x => x).GroupBy(x => x.SalesTax).ToDictionary(x => x.Key, x => x.ToList()))
                {
                    decimal amount = Math.Round(sales.Value.Sum(x => x.Amount), 4);
                    TransactionSalesTaxTotalsCollection.Add(new TransactionSalesTax
                    {
                        Amount = amount,
                        SalesTax = sales.Key,
                        OnReceipt = sales.Value.Any(x => x.OnReceipt)
                    });
                }
            }
        }

        #region WAM
        private string _wamChecksum = string.Empty;
        private string _wamAssembly = string.Empty;
        #endregion
    }
}
