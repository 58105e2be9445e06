using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.Composition;
using System.Linq;
using System.Windows;
using System.Windows.Documents;
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Core.Shared.Enumerations;
using SelneRia.POS.Core.Shared.Extensions;
using SelneRia.POS.Core.Shared.Helpers;
using SelneRia.POS.Core.Shared.Services;
using SelneRia.POS.Models.Transaction.Extensions;
using SelneRia.POS.Models.Transaction.Factories;
using SelneRia.POS.Resources;
using MELDADEX.Framework.Structural;
using MELDADEX.Framework.Arguments;
using Newtonsoft.Json;
using MELDADEX.ProdLicense.Rules;

namespace SelneRia.POS.Models.Transaction
{
    public partial class TransactionModel : BaseModel, ITransaction
    {
        /// <summary>
        /// Returns the configured layaway percentage of a total, rounded to 2 places, or 0 for any
        /// other transaction type. Example: 20% of 150.00 is 30.00.
        /// </summary>
        private decimal GetLayawayDepositByTotal(decimal total)
        {
                if(Transaction_TransactionType == TransactionType.Layaway)
                {
                    return Math.Round((decimal)Configuration.LayawayDeposit * total / 100, 2);
                }
                return 0;
            }

        /// <summary>
        /// Returns the refund for the lines still on a recalled order as a negative amount, or 0
        /// when there is no recalled order or no order entries. Flat sales tax adds the per-item
        /// tax to the price, and VAT uses the price alone. Each line is priced at its
        /// QuantityOnOrder.
        /// </summary>
        private decimal GetRefundOfRemainItems()
        {
            if (Order_RecbraneNiader == null || OrderEntryCollection == null || !OrderEntryCollection.Any())
                return 0;

            decimal refundOfRemainItems = 0;
            if (TransactionItemCollection.Any())
            {
                switch (Configuration.TaxSystem)
                {
                    case TaxSystem.FlatSalesTax:
                        {
                            refundOfRemainItems = Math.Round(TransactionItemCollection
                                .Sum(ti => (ti.Price + ti.TaxAmountForSingleItem)
                                           * (decimal)ti.QuantityOnOrder), GlobalParameters.PriceDecimalRound);
                        }
                        break;
                    case TaxSystem.VAT:
                        {
                            refundOfRemainItems = Math.Round(TransactionItemCollection
                                .Sum(ti => ti.Price
                                           * (decimal)ti.QuantityOnOrder), GlobalParameters.PriceDecimalRound);
                        }
                        break;
                }

                // Work orders, layaways and backorders scale the sum by their deposit percent. A
                // quote always gives 0. Any other type keeps the full, unscaled sum.
                switch (Transaction_TransactionType)
                {
                    case TransactionType.Workorder:
                        {
                            refundOfRemainItems = Math.Round((decimal)Configuration.WorkOrderDeposit * refundOfRemainItems / 100, GlobalParameters.PriceDecimalRound);
                        }
                        break;
                    case TransactionType.Layaway:
                        {
                            refundOfRemainItems = Math.Round((decimal)Configuration.LayawayDeposit * refundOfRemainItems / 100, GlobalParameters.PriceDecimalRound);
                        }

                        break;
                    case TransactionType.Backorder:
                        {
                            refundOfRemainItems = Math.Round((decimal)Configuration.BackorderDeposit * refundOfRemainItems / 100, GlobalParameters.PriceDecimalRound);
                        }

                        break;
                    case TransactionType.Quote:
                        {
                            refundOfRemainItems = 0;
                        }

                        break;
                    default:
                        break;

                }
            }
            // This is negated so that callers can add it to reduce a deposit. Example: 2 on order
            // at 10.00 plus 0.80 tax is 21.60. At a 25% work order deposit that becomes 5.40,
            // returned as -5.40.
            return refundOfRemainItems * -1;
        }

        /// <summary>
        /// Get Refund of deleted Order Entry
        /// </summary>
        /// <returns></returns>        
        private decimal GetRefundOfDeletedOrderEntry()
        {
            // Collects order entries from the recalled order that no longer have a matching
            // transaction item and prices them as a refund.
            List<IOrderEntry> orderEntriesToRefund = new List<IOrderEntry>();
            
            if (Order_RecbraneNiader == null || OrderEntryCollection == null || !OrderEntryCollection.Any())
                return 0;

            foreach (var orderEntry in OrderEntryCollection)
            {
                // An OrderEntryID of 0 never matches, so items not linked to an order entry cannot
                // keep an entry alive.
                if (TransactionItemCollection.FirstOrDefault(x => x.OrderEntryID != 0 && x.OrderEntryID == orderEntry.ID) == null)
                {
                    orderEntriesToRefund.Add(orderEntry);
                }
            }

            decimal refundOfDeleteOrderEntry = 0;
            if (orderEntriesToRefund.Any())
            {
                switch (Configuration.TaxSystem)
                {
                    case TaxSystem.FlatSalesTax:
                        {
                            // Under flat sales tax, entries with no TransactionItem are left out,
                            // because the tax is read from it. Under VAT every entry counts.
                            refundOfDeleteOrderEntry = Math.Round(orderEntriesToRefund.Where(ti => ti.TransactionItem != null)
                                .Sum(ti => (ti.Price + ti.TransactionItem.TaxAmountForSingleItem )
                                           * (decimal)ti.QuantityOnOrder), GlobalParameters.PriceDecimalRound);
                        }
                        break;
                    case TaxSystem.VAT:
                        {
                            refundOfDeleteOrderEntry = Math.Round(orderEntriesToRefund
                                .Sum(ti => ti.Price
                                           * (decimal)ti.QuantityOnOrder), GlobalParameters.PriceDecimalRound);
                        }
                        break;
                }

                switch (Transaction_TransactionType)
                {
                    case TransactionType.Workorder:
                        {
                            refundOfDeleteOrderEntry = Math.Round((decimal)Configuration.WorkOrderDeposit * refundOfDeleteOrderEntry / 100, GlobalParameters.PriceDecimalRound);
                        }
                        break;
                    // Deleted layaway entries never refund here. Layaway shrinkage is handled in
                    // Order_AdditionalDeposit through the recalled deposit.
                    case TransactionType.Layaway:
                        {
                            refundOfDeleteOrderEntry = 0;
                        }

                        break;
                    case TransactionType.Backorder:
                        {
                            refundOfDeleteOrderEntry = Math.Round((decimal)Configuration.BackorderDeposit * refundOfDeleteOrderEntry / 100, GlobalParameters.PriceDecimalRound);
                        }

                        break;
                    case TransactionType.Quote:
                        {
                            refundOfDeleteOrderEntry = 0;
                        }

                        break;
                    default:
                        break;

                }
            }
            // This is negative, or 0 when nothing was removed or the type gives no refund.
            return refundOfDeleteOrderEntry * -1;
        }

        public string LicenseStatus 
        {
            get { return _licenseStatus; }
            set {
                _licenseStatus = value;
                NotifyPropertyChanged("LicenseStatus");
                NotifyPropertyChanged("LicenseStatusVisibility");
            }
        }

        /// <summary>
        /// Hidden when the status is blank or a cashier override is active. Both setters raise a
        /// change for this property because it is derived from them.
        /// </summary>
        public Visibility LicenseStatusVisibility
        {
            get { return string.IsNullOrWhiteSpace(_licenseStatus) || _isCashierOverride ? Visibility.Collapsed : Visibility.Visible; }
        }

        /// <summary>
        /// Works out how much more deposit this sale should take, and the result can be negative.
        /// The checks below run in order and the first that matches returns. A new order with an
        /// override takes the override plus the deleted-entry refund. A recalled order saved with
        /// an override returns that stored override, rounded, with no refund.
        /// </summary>
        public decimal Order_AdditionalDeposit
        {
            get
            {
                decimal orderAdditionalDeposit = 0;
                decimal refundOfDeleteOrderEntry = GetRefundOfDeletedOrderEntry();
                decimal extraDepositForLayaway = 0;
                decimal extraDepositForDepositeOverride = 0;

                // On a new order the deleted-entry refund is normally 0, because
                // GetRefundOfDeletedOrderEntry returns 0 when no order is recalled.
                if (Order_RecbraneNiader == null && IsOverrideDeposit)
                {
                    return Order_DepositOverride + refundOfDeleteOrderEntry;
                }

                if (Order_RecbraneNiader != null && Order_RecbraneNiader.DepositOverride)
                {
                    return Math.Round(Order_DepositOverride, 2);

                }
                // With no items the result is only the deleted-entry refund, which is zero or
                // negative.
                if (TransactionItemCollection.Any())
                {
                    // The deposit percentages in the switch below come from this resolved
                    // IConfiguration, while the tax system comes from the Configuration property.
                    IConfiguration configuration = null;
                    if (serviceProvider.IsRegistered(typeof(IConfiguration)))
                    {
                        configuration = (IConfiguration)serviceProvider.GetService(typeof(IConfiguration));
                    }

                    decimal transactionTotal = 0;
                    decimal refundDeletedOrderEntryInFinalOrder = 0;

                    // A recalled order that is not saved as a hold and not being converted charges
                    // deposit only on the change in total. It also carries forward the additional
                    // deposit already stored on the recalled order.
                    if (Order_RecbraneNiader != null && OrderSaveType != OrderSaveType.Hold && !_order_IsConvertingToWorkOrder)
                    {
                        transactionTotal = Transaction_Total - Order_RecbraneNiader.Total;                       
                        refundDeletedOrderEntryInFinalOrder = Order_RecbraneNiader.AdditionalDeposit;


                        if(Transaction_TransactionType == TransactionType.Layaway)
                        {
                            // When a layaway shrinks, the change is clamped to 0. If the new total
                            // is also below the deposit already paid, the difference is a negative
                            // extra deposit. Example: total 80.00 against deposit 100.00 gives
                            // -20.00.
                            if (transactionTotal < 0)
                            {
                                if (Transaction_Total < Order_RecbraneNiader.Deposit)
                                {
                                    extraDepositForLayaway = Transaction_Total - Order_RecbraneNiader.Deposit;
                                }
                                transactionTotal = 0;
                            }
                            // This tops up the deposit when the required layaway deposit on the
                            // unpaid balance is more than was paid before. Example: recalled total
                            // 200.00, purchased 50.00 and 20% give 30.00. With a previous deposit
                            // of 20.00, the extra is 10.00.
                            decimal layawayDepositByTotal = GetLayawayDepositByTotal(Order_RecbraneNiader.Total - Order_TotalPurchased);

                            if (layawayDepositByTotal > Order_PreviousDeposit)
                            {
                                extraDepositForDepositeOverride = layawayDepositByTotal - Order_PreviousDeposit; 
                            }
                        }
                    }
                    else
                    {
                        // On conversion to a work order the whole quantity, backorders included,
                        // counts toward the deposit.
                        if (_order_IsConvertingToWorkOrder)
                        {
                            switch (Configuration.TaxSystem)
                            {
                                case TaxSystem.FlatSalesTax:
                                    {
                                        transactionTotal =
                                        Math.Round(TransactionItemCollection
                                            .Sum(ti => (ti.EffectivePrice + ti.TaxAmountForSingleItem) * (decimal)(ti.Quantity + ti.QuantityOnBackOrder)),
                                            GlobalParameters.PriceDecimalRound);
                                    }
                                    break;
                                case TaxSystem.VAT:
                                    {
                                        transactionTotal =
                                        Math.Round(TransactionItemCollection
                                            .Sum(ti => (ti.EffectivePrice) * (decimal)(ti.Quantity + ti.QuantityOnBackOrder)),
                                            GlobalParameters.PriceDecimalRound);
                                    }
                                    break;
                            }
                        }
                        else 
                        {

                            // For a new order, QuantityOnOrder is taken away from each line's
                            // quantity before pricing.
                            switch (Configuration.TaxSystem)
                            {
                                case TaxSystem.FlatSalesTax:
                                    {
                                        transactionTotal =
                                        Math.Round(TransactionItemCollection
                                            .Sum(ti => (ti.EffectivePrice + ti.TaxAmountForSingleItem) * (decimal)(ti.Quantity + ti.QuantityOnBackOrder - ti.QuantityOnOrder)),
                                            GlobalParameters.PriceDecimalRound);
                                    }
                                    break;
                                case TaxSystem.VAT:
                                    {
                                        transactionTotal =
                                        Math.Round(TransactionItemCollection
                                            .Sum(ti => (ti.EffectivePrice) * (decimal)(ti.Quantity + ti.QuantityOnBackOrder - ti.QuantityOnOrder)),
                                            GlobalParameters.PriceDecimalRound);
                                    }
                                    break;
                            }
                        }
                    }

                    // Only the default branch and the empty-item path add
                    // refundOfDeleteOrderEntry. Work order, layaway, backorder and quote results
                    // return at the end without it.
                    switch (Transaction_TransactionType)
                    {
                        case TransactionType.Workorder:
                            {
                                orderAdditionalDeposit = Math.Round(((decimal)configuration.WorkOrderDeposit) * transactionTotal / 100, 2) + refundDeletedOrderEntryInFinalOrder;
                            }

                            break;
                        case TransactionType.Layaway:
                            {
                                orderAdditionalDeposit = Math.Round(((decimal)configuration.LayawayDeposit) * transactionTotal / 100, 2) 
                                    + refundDeletedOrderEntryInFinalOrder 
                                    + extraDepositForLayaway
                                    + extraDepositForDepositeOverride;
                            }

                            break;
                        case TransactionType.Backorder:
                            {
                                // A backorder that is not a recalled order has its total
                                // recomputed from the backordered quantity only. The earlier total
                                // is thrown away, and no prior additional deposit is added.
                                if (Transaction_IsRecbraneNiader)
                                {
                                    orderAdditionalDeposit = Math.Round(((decimal)configuration.BackorderDeposit) * transactionTotal / 100, 2) + refundDeletedOrderEntryInFinalOrder;
                                }
                                else
                                {
                                    switch (Configuration.TaxSystem)
                                    {
                                        case TaxSystem.FlatSalesTax:
                                            {
                                                transactionTotal =
                                                Math.Round(TransactionItemCollection
                                                    .Sum(ti => (ti.EffectivePrice + ti.TaxAmountForSingleItem) * (decimal)ti.QuantityOnBackOrder), GlobalParameters.PriceDecimalRound);
                                            }
                                            break;
                                        case TaxSystem.VAT:
                                            {
                                                transactionTotal =
                                                Math.Round(TransactionItemCollection
                                                    .Sum(ti => ti.EffectivePrice * (decimal)ti.QuantityOnBackOrder), GlobalParameters.PriceDecimalRound);
                                            }
                                            break;
                                    }
                                    orderAdditionalDeposit = Math.Round(((decimal)configuration.BackorderDeposit) * transactionTotal / 100, 2);

                                }
                            }

                            break;

                        case TransactionType.Quote:
                            {
                                orderAdditionalDeposit = 0;
                            }
                            break;
                        default:
                            return orderAdditionalDeposit + refundOfDeleteOrderEntry;

                    }
                }
                else
                {
                    return orderAdditionalDeposit + refundOfDeleteOrderEntry;
                }
                return orderAdditionalDeposit;
                
            }
        }

        public decimal Order_DepositOverride { get; set; }

        /// <summary>
        /// Raises a change only when the value differs, so setting the same value twice notifies
        /// once.
        /// </summary>
        public bool IsOverrideDeposit
        {
            get
            {
                return _isOverrideDeposit;
            }
            set
            {
                if (_isOverrideDeposit != value)
                {
                    _isOverrideDeposit = value;
                    NotifyPropertyChanged("IsOverrideDeposit");
                }
            }
        }

        public bool IsPreviousOverrideDeposit
        {
            get
            {
                return _isPreviousOverrideDeposit;
            }
            set
            {
                if (_isPreviousOverrideDeposit != value)
                {
                    _isPreviousOverrideDeposit = value;
                    NotifyPropertyChanged("IsPreviousOverrideDeposit");
                }
            }
        }

        public decimal Transaction_TotalWillBeTendered { get; set; }

        public decimal Transaction_TotalWillBeTendered_WithoutCurrency { get; set; }

        public ITransactionItem EditedTransactionItem { get; set; }

        /// <summary>
        /// Only this class can change the mode, and a change event is raised only when the value
        /// differs.
        /// </summary>
        public bool IsOfflineMode
        {
            get
            {
                return _isOfflineMode;
            }

            private set
            {
                if (_isOfflineMode != value)
                {
                    _isOfflineMode = value;
                    NotifyPropertyChanged("IsOfflineMode");
                }
            }
        }

        /// <summary>
        /// An explicitly set date wins. Otherwise the date is today plus the configured days for
        /// the transaction type. Zero days means today, and the time of day is always dropped.
        /// Example: 30 layaway expiration days on a sale today give a date 30 days from today.
        /// </summary>
        public DateTime Order_DueDate
        {
            get
            {
                if (_dueDate != null)
                    return _dueDate.Value;

                IConfiguration configuration = null;
                if (serviceProvider.IsRegistered(typeof(IConfiguration)))
                {
                    configuration = (IConfiguration)serviceProvider.GetService(typeof(IConfiguration));
                }

                switch (Transaction_TransactionType)
                {

                    case TransactionType.Workorder:
                        {
                            return configuration.WorkOrderDueDays == 0 ? DateTime.Now.Date : DateTime.Now.Date.AddDays(configuration.WorkOrderDueDays).Date;
                        }
                    case TransactionType.Layaway:
                        {
                            return configuration.LayawayExpirationDays == 0 ? DateTime.Now.Date : DateTime.Now.Date.AddDays(configuration.LayawayExpirationDays).Date;
                        }
                    case TransactionType.Backorder:
                        {
                            return configuration.BackOrderExpirationDays == 0 ? DateTime.Now.Date : DateTime.Now.Date.AddDays(configuration.BackOrderExpirationDays).Date;
                        }
                    case TransactionType.Quote:
                        {
                            return configuration.QuoteExpirationDays == 0 ? DateTime.Now.Date : DateTime.Now.Date.AddDays(configuration.QuoteExpirationDays).Date;
                        }
                    default:
                        return DateTime.Now.Date;
                }
            }

            set
            {
                if (_dueDate != value)
                {
                    // Only the date part is stored, so setting the same day with a different time
                    // still counts as a change.
                    _dueDate = value.Date;
                    NotifyPropertyChanged("Order_DueDate");
                }
            }

        }

        public bool Transaction_IsRecbraneNiader { get; set; } 

        [Obsolete("Deprecated", true)]
        public ObservableCollection<ITransactionItem> RecallOrderPickUpItemCollection
        {
            get { return TransactionItemCollection; }
        }

        public IReasonCode Transaction_DiscountReasonCode { get; set; }

        public decimal? PaymentAmount { get; set; }


        public IConfiguration Configuration
        {
            get
            {
                return _configuration;
            }
            set
            {
                if (_configuration != value)
                {
                    _configuration = value;
                    NotifyPropertyChanged("POSProfile");
                }
            }
        }

        #region  XML For Printer

        /// <summary>
        /// Each read re-initialises the shared receipt service for printer 1 before rendering, so
        /// reading it changes that service's state. The XML properties also call InitXmlPrinter
        /// first, and the HTML ones do not.
        /// </summary>
        public string Receipt_MergedXmlForPrinter1
        {
            get
            {
                if (_receiptSerivce != null)
                {
                    _receiptSerivce.InitXmlPrinter();
                    _receiptSerivce.Init(1, false);
                    return _receiptSerivce.GetXmlReceipt();
                }
                return string.Empty;
            }
        }

        public string Receipt_MergedXmlForPrinter2
        {
            get
            {
                if (_receiptSerivce != null)
                {
                    _receiptSerivce.InitXmlPrinter();
                    _receiptSerivce.Init(2, false);
                    return _receiptSerivce.GetXmlReceipt();
                }
                return string.Empty;
            }
        }

        #endregion

        #region HTML For Printer



        public IReceiptHtmlWrapper Receipt_HtmlForPrinter1
        {
            get
            {
                if (_receiptSerivce != null)
                {
                    _receiptSerivce.Init(1, false);
                    return Receipt_GetHtml();
                }
                return null;
            }
        }

        public IReceiptHtmlWrapper Receipt_HtmlForPrinter2
        {
            get
            {
                if (_receiptSerivce != null)
                {
                    _receiptSerivce.Init(2, false);
                    return Receipt_GetHtml();
                }
                return null;
            }
        }

        #endregion

        #region HTML For Email



        public IReceiptHtmlWrapper Receipt_EmailHtmlForPrinter1
        {
            get
            {
                if (_receiptSerivce != null)
                {
                    _receiptSerivce.Init(1, false);
                    return Receipt_GetHtmlForEmail();
                }
                return null;
            }
        }

        public IReceiptHtmlWrapper Receipt_EmailHtmlForPrinter2
        {
            get
            {
                if (_receiptSerivce != null)
                {
                    _receiptSerivce.Init(2, false);
                    return Receipt_GetHtmlForEmail();
                }
                return null;
            }
        }

        #endregion

        #region HTML For Printer Gift Print

        /// <summary>
        /// Passing true to Init asks for the gift variant of the printer 1 receipt.
        /// </summary>
        public IReceiptHtmlWrapper Receipt_HtmlForPrinter1ForGift
        {
            get
            {
                if (_receiptSerivce != null)
                {
                    _receiptSerivce.Init(1, true);
                    return Receipt_GetHtml();
                }
                return null;
            }
        }

        #endregion

        #region HTML For X Report

        /// <summary>
        /// The transaction type is switched to XReport only for the render, so the receipt service
        /// produces the report layout. The previous type is then restored.
        /// </summary>
        public IReceiptHtmlWrapper Receipt_HtmlForXReport
        {
            get
            {
                if (_receiptSerivce != null)
                {
                    var transType = Transaction_TransactionType;
                    Transaction_TransactionType = TransactionType.XReport;

                    _receiptSerivce.Init(1, false);
                    var receiptHtml = Receipt_GetHtml();

                    Transaction_TransactionType = transType;

                    return receiptHtml;
                }
                return null;
            }
        }

        #endregion

        #region HTML For Printer Gift Print

        /// <summary>
        /// This is the gift variant for printer 2. It re-initialises the receipt service just as
        /// the other receipt properties do.
        /// </summary>
        public IReceiptHtmlWrapper Receipt_HtmlForPrinter2ForGift
        {
            get
            {
                if (_receiptSerivce != null)
                {
                    _receiptSerivce.Init(2, true);
                    return Receipt_GetHtml();
                }
                return null;
            }
        }

        #endregion



        #region Z-Report

        /// <summary>
        /// This uses the same swap-and-restore pattern as the X report, with ZReport and XML output
        /// for printer 1.
        /// </summary>
        public string Receipt_GenerateZReport()
        {
            var transType = Transaction_TransactionType;

            Transaction_TransactionType = TransactionType.ZReport;
            _receiptSerivce.Init(1, false);
            var receipt = _receiptSerivce.GetXmlReceipt();

            Transaction_TransactionType = transType;

            return receipt;
        }

        #endregion

        #region Hold

        private int TransactionHoldId
        {
            get { return _transactionHoldID; }
            set { _transactionHoldID = value; }
        }
        #endregion

        public List<ISerial> NewSerials { get; set; }

        public ICustomer Customer_Get(string accuntNumber)
        {
            return CustomerFactory.Instance.GetCustomerFull(accuntNumber);
        }

        public ICustomer Customer_Get(int customerID)
        {
            return CustomerFactory.Instance.GetCustomerFull(customerID);
        }

        public ICustomer Customer_GetSkinny(string accountNumber)
        {
            return CustomerFactory.Instance.GetCustomerSkinny(accountNumber);
        }

        public ICustomer Customer_GetSkinny(int customerID)
        {
            return CustomerFactory.Instance.GetCustomerSkinny(customerID);
        }


        [Obsolete("Deprecated", true)]
        public IJournal LatestJournal { get; set; }

        /// <summary>
        /// Raises a change only on a real change, and also raises LicenseStatusVisibility, which
        /// depends on this flag.
        /// </summary>
        public bool IsCashierOverride
        {
            get { return _isCashierOverride; }
            set
            {
                if(value != _isCashierOverride)
                {
                    _isCashierOverride = value;
                    NotifyPropertyChanged("IsCashierOverride");
                    NotifyPropertyChanged("LicenseStatusVisibility");
                }
            }
        }

        /// <summary>
        /// Sums the per-unit manual discount times quantity over all items. Example: 2.50 off on a
        /// quantity of 3 gives 7.50.
        /// </summary>
        public decimal TotalManuallyDiscount
        {
            get
            {
                return TransactionItemCollection.Sum(x => x.ManuallyDiscountAmount * (decimal)x.Quantity);
            }
        }



        public bool Transaction_IsCancel { get; set; }

        /// <summary>
        /// Loads the base configuration on first read when none is set. The result is false when
        /// there are no configuration options.
        /// </summary>
        public bool Configuration_POS_PreventSaleOfInactiveItems
        {
            get
            {
                if (Configuration == null)
                {
                    Configuration = ConfigurationFactory.Instance.Configuration_GetBase();
                }
                return Configuration?.ConfigurationOptions != null && Configuration.ConfigurationOptions.POS_PreventSaleOfInactiveItems;
            }
        }

        public bool IsMELDADEXCentralEnabled
        {
            get
            {
                return _isMELDADEXCentralEnabled;
            }
            set
            {
                _isMELDADEXCentralEnabled = value;
                NotifyPropertyChanged("IsMELDADEXCentralEnabled");
            }
        }

        public string MELDADEXCentralServerUrl { get; set; }

        public List<IInventoryTransferLog> InventoryTransferLogList { get; set; }

        public List<IInventoryOffline> InventoryOfflineList { get; set; }

        public int License_CustomerNumber { get; set; }
        
        public bool IsForceAppRunningWithoutPOSForDotNetDriverInstalled { get; set; }

        /// <summary>
        /// True when the license singleton has no local license. The cast throws
        /// InvalidCastException if Instance is not of this base type.
        /// </summary>
        public bool InMLMMode
        {
            get { return ((MELDADEXLicenseSpringBase<MELDADEXLicenseSpringInitArgument>)MELDEZOLicense.Instance).GetLocalLicense() == null; }
        }

    }
}
