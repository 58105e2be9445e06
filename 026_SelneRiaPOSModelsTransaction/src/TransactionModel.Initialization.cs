/*
 * Prepares the transaction model for use and resets it between sales. CacheData registers cache
 * factories in three groups, loads the configuration, and fills the country list. Init and
 * Init_WithoutPrompt both run Init_Process. Init_Process first calls ResetTransactionProperties,
 * which clears per-sale state, makes sure an open batch exists and seeds tender totals for it. It
 * then gets a cashier, starts the transaction and runs the optional prompts.
 * ReCalculateTransactionSalesTaxTotalsCollectionForPickupOrder sums item taxes into a rounded
 * total, and Current_Exit releases the license when the application closes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.Composition;
using System.Data;
using System.Linq;
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Core.Shared.Contracts.ViewModels;
using SelneRia.POS.Core.Shared.Enumerations;
using SelneRia.POS.Core.Shared.Extensions;
using SelneRia.POS.Core.Shared.Service.Logging;
using SelneRia.POS.Core.Shared.Utilities;
using System.Windows;
using System.Threading;
using MELDADEX.Framework.Arguments;
using LicenseSpring;
using System.Windows.Documents;
using System.Reflection;
using SelneRia.POS.Core.BaseDialogs;
using SelneRia.POS.Models.Transaction.Factories;
using SelneRia.POS.Resources;
using Newtonsoft.Json;
using System.Transactions;

namespace SelneRia.POS.Models.Transaction
{
    /// <summary>
    /// The classs use to focus all of business logic and behavior of TransacionModel
    /// </summary>
    public partial class TransactionModel : BaseModel, ITransaction, System.ComponentModel.INotifyPropertyChanged
    {
        #region Functions

        /// <summary>
        /// Builds a temporary per-tax breakdown and returns only its rounded sum; the model's own
        /// TransactionSalesTaxTotalsCollection is left untouched.
        /// </summary>
        public decimal ReCalculateTransactionSalesTaxTotalsCollectionForPickupOrder(bool isPickupOnPickupPartial)
        {
            var transactionSalesTaxTotalsCollection = new ObservableCollectionEx<ITransactionSalesTax>();

            if (this.TransactionItemCollection == null || !this.TransactionItemCollection.Any())
            {
                // With no items the collection is empty, so the sum is 0.
                return transactionSalesTaxTotalsCollection.Sum(ti => Math.Round(ti.Amount, GlobalParameters.PriceDecimalRound, MidpointRounding.AwayFromZero));
            }

            var itemList = this.TransactionItemCollection.ToList();
            if (isPickupOnPickupPartial)
            {
                // For a partial pickup only items flagged IsPickUp count, so tax on items left on
                // the order is excluded from the total.
                itemList = this.TransactionItemCollection.Where(x => x.IsPickUp == true).ToList();
            }

            // Items without tax entries are skipped, and the entries of all remaining items are
            // grouped by their SalesTax, giving one total per distinct tax.
            foreach (var item in itemList.Where(x => x.ItemSalesTaxCollection != null && x.ItemSalesTaxCollection.Any()).SelectMany(x => x.ItemSalesTaxCollection).GroupBy(x => x.SalesTax).ToDictionary(x => x.Key, x => x.ToList()))
            {
                // Each tax total is first rounded to 4 places, then each total is rounded again to
                // PriceDecimalRound before summing; e.g. entries 0.12341 and 0.2 for one tax give
                // 0.3234, which becomes 0.32 when PriceDecimalRound is 2.
                var amount = Math.Round(item.Value.Sum(x => x.Amount), 4);
                transactionSalesTaxTotalsCollection.Add(new TransactionSalesTax
                {
                    Amount = amount,
                    SalesTax = item.Key,
                    OnReceipt = item.Value.Any(x => x.OnReceipt)
                });
            }

            return transactionSalesTaxTotalsCollection
                .Sum(ti => Math.Round(ti.Amount, GlobalParameters.PriceDecimalRound, MidpointRounding.AwayFromZero));
        }

        /// <summary>
        /// NotifyAll
        /// </summary>
        private void NotifyAll()
        {
            // Uses reflection over every public property of the runtime type, so properties added
            // later are included without changing this method.
            foreach (var p in GetType().GetProperties())
            {
                NotifyPropertyChanged(p.Name);
            }
        }

        /// <summary>
        /// Cache data to local DB
        /// </summary>
        private void CacheData()
        {
            #region Register cache factory

            // The first group of factories is registered before InitializeCacheData, so it is
            // loaded before the configuration is read.
            DataCachedManager.RegisterFactory<CurrencyModel>(CurrencyFactory.Instance);
            DataCachedManager.RegisterFactory<TenderDenominationsModel>(TenderDenominationsFactory.Instance);
            DataCachedManager.RegisterFactory<TenderModel>(TenderFactory.Instance);
            DataCachedManager.RegisterFactory<NetDisplayChannelModel>(NetDisplayChannelFactory.Instance);
            DataCachedManager.RegisterFactory<NetDisplayURLModel>(NetDisplayURLFactory.Instance);
            DataCachedManager.RegisterFactory<SalesTaxModel>(SalesTaxFactory.Instance);
            DataCachedManager.RegisterFactory<ItemTaxModel>(ItemTaxFactory.Instance);
            DataCachedManager.RegisterFactory<TaskPadModel>(TaskPadFactory.Instance);
            DataCachedManager.RegisterFactory<CustomButtonsModel>(CustomButtonsFactory.Instance);
            DataCachedManager.RegisterFactory<TaskPadButtonModel>(TaskPadButtonFactory.Instance);

            //Cache
            DataCachedManager.InitializeCacheData();

            //Config in LOCAL
            InitConfiguration();

            // The second group is registered after the configuration step and before
            // InitializeCacheDataAsync.
            DataCachedManager.RegisterFactory<AliasModel>(AliasFactory.Instance);
            DataCachedManager.RegisterFactory<CustomerAliasModel>(CustomerAliasFactory.Instance);
            DataCachedManager.RegisterFactory<DepartmentModel>(DepartmentFactory.Instance);
            DataCachedManager.RegisterFactory<CategoryModel>(CategoryFactory.Instance);
            DataCachedManager.RegisterFactory<ItemExtModel>(ItemExtFactory.Instance);
            DataCachedManager.RegisterFactory<ItemMessageModel>(ItemMessageFactory.Instance);
            DataCachedManager.RegisterFactory<ScheduleModel>(ScheduleFactory.Instance);
            DataCachedManager.RegisterFactory<QuantityDiscountModel>(QuantityDiscountFactory.Instance);
            DataCachedManager.RegisterFactory<SupplierModel>(SupplierFactory.Instance);
            DataCachedManager.RegisterFactory<KitModel>(KitFactory.Instance);
            DataCachedManager.RegisterFactory<ReasonCodeModel>(ReasonCodeFactory.Instance);
            DataCachedManager.RegisterFactory<SalesRepModel>(SalesRepFactory.Instance); 
            DataCachedManager.RegisterFactory<BaseItemModel>(BaseItemFactory.Instance);
            // The country list comes from a JSON file instead of a cache factory.
            CountryCollection = GetListCountryFromJsonFile();

            //Cache
            DataCachedManager.InitializeCacheDataAsync(); 
            
            // The customer factory is registered last, just before the lazy cache initialization.
            DataCachedManager.RegisterFactory<BaseCustomerModel>(BaseCustomerFactory.Instance);

            DataCachedManager.InitializeCacheLazyDataAsync();

            #endregion
        }

        /// <summary>
        /// Init Confuguration
        /// </summary>
        private void InitConfiguration()
        {
            // Reloads the configuration whenever none is held or the register is offline, and
            // registers the result as IConfiguration so other services resolve the same instance.
            if (Configuration == null || IsOfflineMode)
            {
                Configuration = Configuration_Get();
                serviceProvider.RegisterService(typeof(IConfiguration), Configuration);
            }

            // Without a configuration or a register record the POS cannot run. The
            // register-missing message is passed to SelvaRel.Show, and the application is shut
            // down through Security when available, otherwise with exit code 1.
            if (Configuration == null || Configuration.Register == null)
            {
                SelvaRel.Show(UXResources.Global_Message_RegisterNotExist); 
                if (Security != null)
                {
                    Security.Security_ShutDown(true);
                }
                else
                {
                    Application.Current.Shutdown(1);
                }
                 
            }
        }

        /// <summary>
        /// Set values for some global variables
        /// </summary>
        private void LoadGlobalParameter()
        {
            // The quantity decimal count follows the current culture; for example, a culture with
            // NumberDecimalDigits of 2 gives 2.
            GlobalParameters.DefaultQuantityDecimalPoints = Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalDigits;

            if (Configuration != null && Configuration.Register != null && Configuration.Register.POSProfile != null)
            {
                var posProfile = Configuration.Register.POSProfile;

                // Weighed quantities use the POS profile's DecimalPoints only when WAM is enabled;
                // otherwise, and whenever the profile chain is missing, they fall back to the
                // culture default.
                GlobalParameters.IsWAMEnabled = posProfile.IsWAMEnabled;

                if (GlobalParameters.IsWAMEnabled)
                    GlobalParameters.WeighedDecimalPoints = posProfile.DecimalPoints;
                else
                    GlobalParameters.WeighedDecimalPoints = GlobalParameters.DefaultQuantityDecimalPoints;
            }
            else
            {
                GlobalParameters.IsWAMEnabled = false;
                GlobalParameters.WeighedDecimalPoints = GlobalParameters.DefaultQuantityDecimalPoints;
            }
        }

        /// <summary>
        /// Init a new transaction
        /// </summary>
        public void Init(bool isRetainCustomer = false, ICashier cashier = null)
        {
            // Runs the full start sequence with prompts enabled, then forces a garbage collection
            // to reclaim the previous transaction's objects.
            Init_Process(isRetainCustomer, cashier, true);

            ForceGC();
            
        }

        private void Init_WithoutPrompt()
        {
            // Same start sequence, but without the customer or sales rep prompt, without a
            // supplied cashier and without retaining the customer.
            Init_Process(isPrompt: false);
        }

        private void Init_Process(bool isRetainCustomer = false, ICashier cashier = null, bool isPrompt = true)
        {
            // State is reset before the cashier check, so even an aborted login leaves a cleared
            // transaction.
            ResetTransactionProperties(isRetainCustomer);

            if ((cashier != null))
            {
                this.Cashier = cashier;
            }

            if (Application.Current != null)
            {
                // Detaching before attaching keeps exactly one Current_Exit subscription even
                // though Init runs for every transaction.
                Application.Current.Exit -= Current_Exit;
                Application.Current.Exit += Current_Exit;
            }
            if ((Cashier == null))
            {
                //  Authenticate Cashier
                _securityModel.Security_InvokeLoginDialog(true);
                
                // If the login dialog left no cashier, the method stops here, so no begin event is
                // raised and no prompts appear.
                if ((this.Cashier == null))
                {
                    return;
                }
            }

            OnTransactionEvent_Begin();

            // The customer or sales rep prompt is skipped when it was already shown, and the flag
            // is cleared afterwards so the next transaction prompts again.
            if (isPrompt && !_securityModel.IsPromptedForSelectCustomerAlready)
            {
                this.Transaction_PromptSelectCustomerOrSalesRep();
            }

            if (_securityModel.IsPromptedForSelectCustomerAlready)
            {
                _securityModel.IsPromptedForSelectCustomerAlready = false;
            }

            if (Configuration.ConfigurationOptions.POS_PromptForDetailsOnTransactions)
            {
                // The details dialog opens only when the POS_PromptForDetailsOnTransactions option
                // is set.
                OnTransactionEvent_InvokeInfoDialog(""); 
            }

            // Hold state is read after the reset, so it reflects the stored holds, not the
            // previous sale.
            IsOnHold = TransactionHoldFactory.Instance.IsOnHold();

            if (Cashier != null)
            {
                Utility_LoadUserPreferences();
            }
        }

        void Current_Exit(object sender, ExitEventArgs e)
        {
            try
            {
                // License release happens only when both the manager and the license exist and the
                // manager reports being online.
                ILicenseManager manager = MELDEZOLicense.Instance.GetLicenseManager();
                ILicense license = MELDEZOLicense.Instance.GetLicense();

                if ((license != null) && (manager != null) && (manager.IsOnline(false)))
                {
                    license.Release(false);
                }
            }
            catch (Exception ex)
            {
                // Errors are logged without a popup so that the exit is not interrupted.
                Logger.WriteErrorWithoutPopError("Error on exit: " + ex.Message, true); 
            }
        }

        /// <summary>
        /// Reset 
        /// </summary>
        /// <param name="isRetainCustomer"></param>
        private void ResetTransactionProperties(Boolean isRetainCustomer)
        {
            // Get current batch
            int currentBatchNumber = Batch_GetCurrentOpenBatchNumber();
            // A batch number of 0 means no batch is open; a number that resolves to no batch is
            // treated the same way.
            if (currentBatchNumber == 0)
            {
                BatchCurrent = null;
            }
            else
            {
                BatchCurrent = Batch_GetByBatchNumber(currentBatchNumber);
            }

            // If there is no batch, create a new one
            if (BatchCurrent == null)
            {
                Logger.WriteMessage("No batch open and create new batch", false);
                // A batch must exist before Transaction_InitTenderTotals runs, because that method
                // reads BatchCurrent.BatchNumber.
                BatchCurrent = Batch_CreateNewBatch();
            }

            Transaction_Time = DateTime.Now;
            TransactionSalesTaxTotalsCollection = new ObservableCollectionEx<ITransactionSalesTax>();
            TaxLookupCollection = new ObservableCollection<IItemTax>();

            // Items
            if (TransactionItemCollection != null)
            {
                // The existing collection is cleared instead of replaced, so anything bound to it
                // keeps the same instance.
                TransactionItemCollection.Clear();
            }

            Transaction_InitTenderTotals();
            Transaction_InitTransactionTenderEntry();
            Transaction_InitOpenCloseAmountsTenders();
            Transaction_ProcessedCashBack = false;
            Transaction_IsCancel = false;
            Transaction_TenderRoundingError = 0.00000M;
            Transaction_TenderedRoundingError = 0.00000M;            
            Transaction_Comment = string.Empty;
            Transaction_ReferenceNumber = string.Empty;
            Transaction_ChannelType = 0;

            // Custom Message
            CustomReceiptMessages = new Dictionary<int, string>();

            // Keeps the current customer when isRetainCustomer is true, so the next sale can
            // continue with the same customer.
            if (!isRetainCustomer)
            {
                Customer = null;
            }

            Transaction_TotalWillBeTendered = 0.00000M;
            Transaction_TotalWillBeTendered_WithoutCurrency = 0.00000M;
            TransactionHoldId = 0;
            Transaction_IsReturn = false;
            Transaction_IsReturnMode = false;
            Transaction_IsRecbraneNiader = false;
            RecallTransaction = null;
            Order_RecbraneNiader = null;
            RecallType = RecallType.None;
            OrderSaveType = OrderSaveType.None; //Additional Order

            PaymentAmount = null;

            Transaction_ReferenceNumber = "";
            Transaction_ReturnReasonCode = null;
            // Reset Sales Representative
            SalesRep = null;
            _customer_SalesRep = null;
            
            SelectedItem = null;

            // No Discount Method selected
            Transaction_DiscountMethod = null;

            // Default Transaction TaxCollection
            TransactionSalesTaxTotalsCollection = new ObservableCollectionEx<ITransactionSalesTax>();

            // Default Transaction Type
            Transaction_TransactionType = TransactionType.Sale;

            // Default Transaction Number
            Transaction_Number = 0;

            // Default Transaction Change
            Transaction_Change = 0.00000M;

            Transaction_TenderChange = null;
            Transaction_NoSaleReasonCode = null;
            Transaction_ReturnReasonCode = null;
            Transaction_DiscountReasonCode = null;
            Transaction_TaxChangeReasonCode = null;

            Drop_ReasonCode = null;
            DropPayout = null;
            OrderHistoryCollection = new ObservableCollection<IOrderHistory>();
            OrderEntryCollection = new ObservableCollection<IOrderEntry>();
            
            _dueDate = null;

            Order_PreviousDeposit = 0.00000M;
            Order_PickupTotalAmountDue = 0.00000M;
            Order_PickupTotalDeposit = 0.00000M;

            IsOverrideDeposit = false;
            IsPreviousOverrideDeposit = false;
            Order_DepositOverride = 0.00000M;
            
            // Payment Sale Invoice
            AccountPayment_Amount = 0.0f;
            
            // Payment Sale Invoice
            AccountOnPayment_Amount = 0.00000M;
            
            // Quantity Multiply
            Item_QuantityMultiply = 0; 
            CanPrintReceipt = true; 
            IsWeightAutomatic = false;

            Transaction_TenderRoundingError = 0.00000M;

            Order_CreateNewOrderFromExpiredOne = false;

            // When a transaction view model is registered, its busy flag is reset and all its
            // properties are re-notified so the screen drops the previous sale.
            if (serviceProvider.IsRegistered(typeof(ITransactionViewModel)))
            {
                ITransactionViewModel tranVM = (ITransactionViewModel)serviceProvider.GetService(typeof(ITransactionViewModel));
                tranVM.IsBusy = false;
                tranVM.NotifyAll();
            }

            lastKey = 0;
            _order_IsConvertingToWorkOrder = false;

            // This uses the _transactionViewModel field directly, unlike the service lookup above.
            _transactionViewModel.Transaction_HasPriceChanged = false;
            _transactionViewModel.Transaction_HasQuantityChanged = false;
            Order_IsKeepOverrideDeposit = false;
            this.TransactionItemTax = null;
            CanPrintReceipt = true;

           
            EReceiptPrintTypeResult = EReceiptPrintType.None;
            SelectedTenderEntry = null;
            
            _destinationTax = null;

            DailySalesList = new List<IDailySales>();

            //default tax group
            SalesTaxDisabledCollection = new List<ISalesTax>();
            // Every sales tax in the lookup is switched back on and the disabled list starts
            // empty, so tax changes from the previous sale do not carry over.
            if (this.SalesTaxLookupCollection != null && SalesTaxLookupCollection.Any())
            {
                foreach (ISalesTax tax in this.SalesTaxLookupCollection)
                {
                    tax.IsEnable = true;
                }
            }

            _itemMesaageShownList = new List<string>();
            NewSerials = new List<ISerial>();

            // Raised after the fields above are reset, so bindings refresh once with the cleared
            // values.
            NotifyAll();

            if (serviceProvider.IsRegistered(typeof(IReceiptPrintService)))
            {
                _receiptSerivce = (IReceiptPrintService)serviceProvider.GetService(typeof(IReceiptPrintService));
            }

            CustomerLookupCollection = new ObservableCollection<IBaseCustomer>(); 

            _itemDiscountSchemaDictionaryGeneral = new Dictionary<string, Dictionary<SchemaDicountLevel, Tuple<decimal, PriceSource>>>();

            // Item reservations held by the previous transaction are truncated.
            ItemReserveFactory.Instance.ItemReserver_Truncate();
            
            this.InventoryTransferLogList = new List<IInventoryTransferLog>();
            this.InventoryOfflineList = new List<IInventoryOffline>();

            this.PickUpItemCollection = new ObservableCollectionEx<ITransactionItem>();

            this.ReceiptToEmail = null;
            // Detaches the email callback so a later subscription does not stack a second handler.
            this.GetMailMessage_Callback -= TransactionModel_GetMailMessage_Callback;

            ((IReceiptPrintService)serviceProvider.GetService(typeof(IReceiptPrintService))).ClearSession();

            TransactionViewModel.CodeInput = string.Empty;

            // The AR transaction id and its pending sync objects start empty for each new sale.
            AR_TransactionID = 0;
            AR_SyncObjectList = new List<object>();
        }

        /// <summary>
        /// Init for Transaction Tender Totals
        /// </summary>
        private void Transaction_InitTenderTotals()
        {
            // Initialize TenderTotals 
            var tenderTotalsCollection = TenderTotals_GetCollectionByBatchNumber(BatchCurrent.BatchNumber);
            // Totals are seeded only when the current batch has none, so existing counts for a
            // reopened batch are never overwritten.
            if ((tenderTotalsCollection == null) || (!tenderTotalsCollection.Any()))
            {
                var tenderCollection = Tender_GetCollectionActive();

                IList<ITenderTotals> currentTenderTotalsCollection = new List<ITenderTotals>();
                // One zeroed row per active tender, in DisplayOrder order; for example, three
                // active tenders give three rows with Open, Close, Shift and Count all 0.
                foreach (var tender in tenderCollection.OrderBy(x => x.DisplayOrder))
                {
                    TenderTotalsModel tenderTotal = new TenderTotalsModel();
                    tenderTotal.BatchNumber = BatchCurrent.BatchNumber;
                    tenderTotal.StoreID = Configuration.StoreID;
                    tenderTotal.Open = 0.00M;
                    tenderTotal.Close = 0.00M;
                    tenderTotal.TenderID = tender.ID;
                    tenderTotal.Count = 0;
                    tenderTotal.Shift = 0.00M;
                    currentTenderTotalsCollection.Add(tenderTotal);
                }

                // All new rows are saved together in a single list call.
                TenderTotals_SaveList(currentTenderTotalsCollection);
            }
        }
        #endregion
    }
}
