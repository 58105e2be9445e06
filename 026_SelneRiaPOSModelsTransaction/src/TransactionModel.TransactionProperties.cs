/*
 * Holds the state of a point-of-sale transaction (its item, tender, journal and tax collections,
 * customer, cashier, type and order amounts) and works out totals such as cash back, account
 * payments, order balances and sales tax from those collections each time they are read. Most
 * setters store into a backing field and then raise property-change notifications. Several also
 * raise transaction, customer or item events before or after the store, so listeners see the old
 * or the new value depending on the property. Changing the transaction type fetches the
 * transaction view model from serviceProvider and rewrites which quantity columns its grid layout
 * shows. That step reads RecallType, so RecallType must be set first for recalled work orders.
 * Order totals branch on Configuration.TaxSystem and round to GlobalParameters.PriceDecimalRound
 * places.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Linq;
using System.Runtime.CompilerServices;
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Core.Shared.Contracts.Services;
using SelneRia.POS.Core.Shared.Contracts.ViewModels;
using SelneRia.POS.Core.Shared.Enumerations;
using SelneRia.POS.Core.Shared.Extensions;
using SelneRia.POS.Core.Shared.Service.Logging;
using SelneRia.POS.Core.Shared.Services;
using System.Collections.ObjectModel;
using SelneRia.POS.Core.Shared;

namespace SelneRia.POS.Models.Transaction
{
    public partial class TransactionModel : BaseModel, ITransaction, INotifyPropertyChanged
    {
        /// <summary>
        /// Replacing the collection notifies only when the reference changes; adding or removing
        /// entries inside the same collection raises no notification from here.
        /// </summary>
        public ObservableCollection<IOrderEntry> OrderEntryCollection {
            get
            {
                return _orderEntryCollection;
            }

            set
            {
                if (_orderEntryCollection != value)
                {
                    _orderEntryCollection = value;
                    NotifyPropertyChanged();
                }
            }
        }
        /// <summary>
        /// Uses the same reference check as OrderEntryCollection, but the property name is passed
        /// to the notification explicitly.
        /// </summary>
        public ObservableCollection<IJournal> Transaction_JournalCollection
        {
            get { return _transactionJournalCollection; }
            set
            {
                if (_transactionJournalCollection != value)
                {
                    _transactionJournalCollection = value;
                    NotifyPropertyChanged ("Transaction_JournalCollection");
                }
            }
        }
        public OrderSaveType OrderSaveType { get; set; }
        /// <summary>
        /// These plain auto properties raise no notification or event when set.
        /// </summary>
        public bool Transaction_IsReturnMode { get; set; }
        public int RegisterID { get; set; }

        /// <summary>
        /// Returns true if this is a return transaction.
        /// </summary>
        public bool Transaction_IsReturn
        {
            get
            {
                return _isReturn;
            }

            // There is no equality check, so every assignment, even of the current value, raises
            // the toggle-return-mode event with the new value and then notifies all bindings.
            set
            {
                _isReturn = value;
                OnTransactionEvent_ToggleReturnMode(value);
                NotifyAll();
            }
        }

        /// <summary>
        /// Stores the return flag without the toggle event or any notification, for callers that
        /// must update the state while bypassing the listeners that the public setter triggers.
        /// </summary>
        private void SetTransactionIsReturnWithoutTriggering(bool isReturn)
        {
            _isReturn = isReturn;
        }
        /// <summary>
        /// Returns true if this is a straight sales transaction with return items.
        /// </summary>
        public bool Transaction_IsStraightSalesWithReturnItems
        {
            get
            {
                // Both conditions are required. A sale with a +50 line and a −10 line still totals
                // above zero and returns false; this only becomes true once the negative lines
                // push the total below zero.
                return TransactionItemCollection.Any(x => x.Quantity < 0) && Transaction_Total < decimal.Zero;
            }
        }

        /// <summary>
        /// Returns true if the guest is paying by debit card.
        /// </summary>
        public bool Transaction_IsPayingByDebitCard
        {
            get
            {
                // A null or empty tender collection counts as no debit card instead of throwing.
                if(TenderEntryCollection == null || !TenderEntryCollection.Any())
                {
                    return false;
                }

                // Only a debit tender with a positive amount counts; a zero or negative debit
                // entry, or an entry without a Tender, is ignored.
                return TenderEntryCollection.Any(x => x.Tender != null && x.Tender.AdditionalDetailType == AdditionalDetailType.DebitCard && x.Amount > decimal.Zero);
            }
        }
        /// <summary>
        /// Amount of cash back given out.  Only applies to debit cards.
        /// </summary>
        public decimal Transaction_TotalCashBack
        {
            get
            {
                if(Transaction_IsPayingByDebitCard)
                {
                    // Cash back is the negated sum of the negative entries on non-debit tenders.
                    // For example, debit 80.00 and cash −20.00 give −20.00 × −1 = 20.00, and
                    // positive non-debit entries are left out.
                    return TenderEntryCollection.Where(x => x.Tender != null && x.Tender.AdditionalDetailType != AdditionalDetailType.DebitCard && x.Amount < decimal.Zero).Sum(x => x.Amount) * decimal.MinusOne;
                }

                // Without a positive debit tender, negative entries on other tenders are not
                // counted as cash back.
                return decimal.Zero;
            }
        }

        public IBatch BatchCurrent
        {
            get { return _batchCurrent; }
            set { _batchCurrent = value; }
        }
        public bool ShowItemPriceChecker 
        {
            get { return showItemPriceChecker; }
            set 
            { 
                // The stored flag is the requested value ANDed with
                // CanShowItemPriceCheckerOnNetDisplay, so asking for true while that flag is false
                // stores false; set CanShowItemPriceCheckerOnNetDisplay first.
                showItemPriceChecker = value && CanShowItemPriceCheckerOnNetDisplay;
                NotifyPropertyChanged();
            }
        }

        public bool CanShowItemPriceCheckerOnNetDisplay { get; set; }
        public IItem CurrentItemPriceChecker
        {
            get { return _currentItemPriceChecker; }
            set 
            { 
                // Setting an item shows the price checker, subject to
                // CanShowItemPriceCheckerOnNetDisplay, and setting null hides it; the item is
                // notified before the visibility flag changes.
                _currentItemPriceChecker = value;
                NotifyPropertyChanged();
                ShowItemPriceChecker = value != null;
            }
        }

        public ITransactionItem SelectedItem
        {
            get
            {
                return _selectedItem;
            }

            set
            {
                try
                {
                    // The field is stored before any notification, so handlers that read
                    // SelectedItem see the new value; NotifyAll runs before the selection-changed
                    // event.
                    _selectedItem = value;
                    NotifyAll();
                    OnItemEvent_SelectionChanged(value);
                }
                catch (Exception ex)
                {
                    // If notifying or the event throws, the error is logged without a popup and
                    // the assignment is repeated through SelectedItemHandler, which notifies only
                    // the SelectedItem property.
                    Logger.WriteErrorWithoutPopError(new Exception("[Custom Exception] - Error on Set SelectedItem with Telerik", ex).ToString(), true);
                    // Fallback set value to SelectedItem
                    SelectedItemHandler(value);
                }

                
            }
        }
        /// <summary>
        /// Sets the selection with a narrower notification than the SelectedItem setter; any
        /// exception from notifying or from the selection-changed event is caught and discarded, so
        /// this method does not throw.
        /// </summary>
        public void SelectedItemHandler(ITransactionItem transactionItem)
        {
            try
            {
                _selectedItem = transactionItem;
                NotifyPropertyChanged("SelectedItem");
                OnItemEvent_SelectionChanged(transactionItem);
            }
            catch
            {
            }
        }

        #region Multiple-Selected-Items-Selected-From-Grid-View
        public bool IsMultipleSelectedItems { get; set; }

        /// <summary>
        /// Created on first read and never replaced, since there is no setter; callers add and
        /// remove selections in place.
        /// </summary>
        public ObservableCollection<ITransactionItem> SelectedItems
        {
            get
            {
                if(_selectedItems == null)
                {
                    _selectedItems = new ObservableCollection<ITransactionItem>();
                }

                return _selectedItems;
            }
        }
        #endregion

        public ObservableCollectionEx<ITransactionItem> TransactionItemCollection
        {
            get
            {
                // Created on first read so reads never return null, with the change handler
                // attached at creation so changes to a fresh collection are still observed.
                if (_transactionItemCollection == null)
                {
                    _transactionItemCollection = new ObservableCollectionEx<ITransactionItem>();

                    _transactionItemCollection.CollectionChanged += TransactionItemCollection_CollectionChanged;
                }

                return _transactionItemCollection;
            }
            set
            {
                // Detaching from the old collection before the swap stops it from still driving
                // this model's handler after replacement; attaching to the new one keeps exactly
                // one subscription on the current collection.
                if (_transactionItemCollection != null)
                {
                    _transactionItemCollection.CollectionChanged -= TransactionItemCollection_CollectionChanged;
                }

                // Assigning null is allowed, and the next read of the getter then creates and
                // subscribes a new empty collection.
                _transactionItemCollection = value;

                if (_transactionItemCollection != null)
                {
                    _transactionItemCollection.CollectionChanged += TransactionItemCollection_CollectionChanged;
                }

                NotifyAll();
            }
        }
        public ObservableCollectionEx<ITransactionSalesTax> TransactionSalesTaxTotalsCollection
        {
            get;
            set;
        }

        public ObservableCollectionEx<ITenderEntry> Transaction_OpeningAmounts { get; set; }
        public ObservableCollectionEx<ITenderEntry> Transaction_ClosingAmounts { get; set; }

        /// <summary>
        /// The computed tender properties below guard against null here, so an unset collection
        /// gives false or zero.
        /// </summary>
        public ObservableCollectionEx<ITenderEntry> TenderEntryCollection
        {
            get;
            set;
        }

        public ITransactionViewModel TransactionViewModel
        {
            get
            {
                // Resolved from serviceProvider on every read rather than cached; returns null
                // when the view model is not registered, so callers must check for null.
                ITransactionViewModel service = null;

                if (serviceProvider.IsRegistered(typeof(ITransactionViewModel)))
                {
                    service = (ITransactionViewModel)serviceProvider.GetService(typeof(ITransactionViewModel));
                }

                return service;
            }
        }
        public IARService ARService
        {
            get
            {
                // Same lookup as TransactionViewModel, returning null when IARService is not
                // registered.
                IARService service = null;

                if (serviceProvider.IsRegistered(typeof(IARService)))
                {
                    service = (IARService)serviceProvider.GetService(typeof(IARService));
                }

                return service;
            }
        }

        public int AR_TransactionID
        {
            get;
            set;
        }

        public TransactionType Transaction_TransactionType
        {
            get { return _transactionType; }
            set
            {
                // The new type is stored before anything else, so the event handlers and the
                // switch below all read the updated value.
                _transactionType = value;

                // Work-order types raise the work-order toggle event and Sales raises the sales
                // toggle; all other types raise neither.
                if (_transactionType == TransactionType.WorkOrder || _transactionType == TransactionType.WorkOrderPayment ||
                    _transactionType == TransactionType.RecalledWorkOrder )
                {
                    OnOrderEvent_WorkOrderToggle();
                }
                else if(_transactionType == TransactionType.Sales)
                {
                    OnTransactionEvent_ToggleSalesTransaction();
                }

                ITransactionViewModel transactionViewModel = null;
                // The grid layout is changed only when a view model is registered; otherwise the
                // type change still notifies and raises the type-changed event below.
                if (serviceProvider.IsRegistered(typeof(ITransactionViewModel)))
                {
                    transactionViewModel = (ITransactionViewModel)serviceProvider.GetService(typeof(ITransactionViewModel));

                    // A missing layout is created so ResetLayout can always run; the reset clears
                    // earlier column choices before the per-type flags are applied.
                    if (transactionViewModel.GridLayout == null)
                    {
                        transactionViewModel.GridLayout = new GridLayout();
                    }

                    transactionViewModel.GridLayout.ResetLayout();

                    // Each branch sets the four quantity column flags; a type not named in any
                    // case keeps whatever ResetLayout leaves.
                    switch (Transaction_TransactionType)
                    {
                        case TransactionType.WorkOrder:
                        case TransactionType.WorkOrderPayment:

                            transactionViewModel.GridLayout.IsVisibleQuantity = false;
                            transactionViewModel.GridLayout.IsVisibleQuantityOnBackOrder = false;
                            transactionViewModel.GridLayout.IsVisibleQuantityOnOrder = true;
                            transactionViewModel.GridLayout.IsVisibleQuantityRTD = true;
                            break;

                        case TransactionType.RecalledWorkOrder:

                            // RecallType is read at this moment, so it must be assigned before the
                            // type; a RecallType other than WorkOrder or Order leaves the reset
                            // layout unchanged.
                            if (RecallType == RecallType.WorkOrder)
                            {
                                transactionViewModel.GridLayout.IsVisibleQuantity = false;
                                transactionViewModel.GridLayout.IsVisibleQuantityOnBackOrder = false;
                                transactionViewModel.GridLayout.IsVisibleQuantityOnOrder = true;
                                transactionViewModel.GridLayout.IsVisibleQuantityRTD = true;
                            }
                            else if (RecallType == RecallType.Order)
                            {
                                transactionViewModel.GridLayout.IsVisibleQuantityOnOrder = false;
                                transactionViewModel.GridLayout.IsVisibleQuantityRTD = false;
                                transactionViewModel.GridLayout.IsVisibleQuantity = true;
                                transactionViewModel.GridLayout.IsVisibleQuantityOnBackOrder = true;
                            }


                            break;

                        case TransactionType.Sales:
                        case TransactionType.Return:
                        case TransactionType.Void:
                        case TransactionType.Cancelled:
                        case TransactionType.Cashout:
                        case TransactionType.PaidIn:
                        case TransactionType.Refund:
                        case TransactionType.Checkout:
                        case TransactionType.RegisterSignInSignOut:
                        case TransactionType.ClockInClockOut:
                        case TransactionType.Callout:                                            
                        case TransactionType.PaidOut:
                        case TransactionType.Order:
                        case TransactionType.CloseDay:
                        case TransactionType.CashIn:
                        case TransactionType.Recalled:

                            // Regular transactions show only the plain Quantity column.
                            transactionViewModel.GridLayout.IsVisibleQuantity = true;
                            transactionViewModel.GridLayout.IsVisibleQuantityOnOrder = false;
                            transactionViewModel.GridLayout.IsVisibleQuantityRTD = false;
                            transactionViewModel.GridLayout.IsVisibleQuantityOnBackOrder = false;

                            break;

                    }
                }

                // Notification comes first, then the type-changed event, and last the view model
                // is resolved again and told to refresh all bindings so it picks up the new
                // layout.
                NotifyPropertyChanged();

                OnTransactionEvent_TypeChanged(_transactionType);
                TransactionViewModel?.NotifyAll();
            }
        }
        public ISalesRep SalesRep
        {
            get; set;
        }
        public ICustomer Customer
        {
            get
            {
                return _customer;
            }

            set
            {
                // Replacing one customer with another raises the updated event with the old and
                // new values, and assigning null raises the cleared event even if no customer was
                // set. The first assignment from null to a customer raises neither. Events fire
                // before the field changes, so handlers still see the old customer in this
                // property.
                if(_customer != null && value != null)
                {
                    OnCustomerEvent_Updated(_customer, value);
                }
                else if(value == null)
                {
                    OnCustomerEvent_Cleared();
                }

                _customer = value;

                NotifyAll();
            }
        }

        public int Transaction_Number
        {
            get
            {
                return _transactionNumber;
            }

            // Setting the number raises no notification.
            set
            {
                _transactionNumber = value;
            }
        }

        public string Transaction_ReferenceNumber
        {
            get
            {
                return _transaction_ReferenceNumber;
            }

            set
            {
                // Notifies only when the string value actually changes, using ordinal comparison;
                // Transaction_Comment below follows the same rule.
                if(_transaction_ReferenceNumber != value)
                {
                    _transaction_ReferenceNumber = value;
                    NotifyPropertyChanged();
                }
            }
        }
        public string Transaction_Comment
        {
            get
            {
                return _transaction_Comment;
            }

            set
            {
                if(_transaction_Comment != value)
                {
                    _transaction_Comment = value;
                    NotifyPropertyChanged();
                }
            }
        }
        public int Transaction_ChannelType
        {
            get; set;
        }
        public ICashier Cashier
        {
            get
            {
                return _cashier;
            }

            set
            {
                // Keeps the security model's cashier in step with this one. The security model
                // must already be set through Security, because it is written before the local
                // field.
                _securityModel.Cashier = value;
                _cashier = value;
                NotifyPropertyChanged();
            }
        }
        public ISecurity Security
        {
            get
            {
                return _securityModel;
            }

            set
            {
                // Replacing the security model does not copy the current Cashier into the new one;
                // only a later Cashier assignment does.
                _securityModel = value;
            }
        }
        public IPurchaseHistory RecallTransaction
        {
            get; set;
        }

        public IOrder Order_RecbraneNiader { get; set; }

        public RecallType RecallType { get; set; }

        public IDropPayout DropPayout { get; set; }

        public ITenderEntry SelectedTenderEntry { get; set; }

        /// <summary>
        /// Returns true if this transaction is on hold.
        /// </summary>
        public bool IsOnHold
        {
            get
            {
                return _isOnHold;
            }

            set
            {
                // Notifies only on an actual change of the hold state.
                if(_isOnHold != value)
                {
                    _isOnHold = value;
                    NotifyPropertyChanged();
                }
            }
        }

        /// <summary>
        /// Amount of change back on the transaction.
        /// </summary>
        public decimal Transaction_Change
        {
            get
            {
                return _transactionChange;
            }

            // The property setter and Transaction_SetChange write the same field and neither
            // notifies, so bound views do not refresh from either.
            set
            {
                _transactionChange = value;
            }
        }

        /// <summary>
        /// Sets the change to an overpay amount (debit card).
        /// </summary>
        public void Transaction_SetChange(decimal change)
        {
            _transactionChange = change;
        }

        /// <summary>
        /// Returns true if the transaction had CashBack.
        /// </summary>
        public bool Transaction_ProcessedCashBack { get; set; }

        /// <summary>
        /// Transaction's Tender object that represents the change back on the transaction.
        /// </summary>
        public ITender Transaction_TenderChange { get; set; }

        public bool Transaction_HasFoodStampItem
        {
            get
            {
                // True when at least one line is flagged as a food stamp item; an empty collection
                // gives false.
                return TransactionItemCollection.Any(x => x.IsFoodStampItem);
            }
        }
        /// <summary>
        /// Food Stamp subtotal on the transaction.
        /// </summary>
        public decimal Transaction_FoodStampsAmount
        {
            get
            {
                // Rounded on every read to PriceDecimalRound places with midpoints away from zero,
                // while the raw value is kept; with 2 places, a stored 3.005 reads back as 3.01.
                return Math.Round(_transactionFoodStampsAmount, GlobalParameters.PriceDecimalRound, MidpointRounding.AwayFromZero);
            }

            set
            {
                _transactionFoodStampsAmount = value;
            }
        }

        /// <summary>
        /// Original amount applied to an AR account.  Use AccountTender_Amount.
        /// </summary>
        [Obsolete("Incorrect data type, please not use it!!!")]
        public float AccountPayment_Amount { get; set; }

        public decimal AccountOnPayment_Amount { get; set; }

        /// <summary>
        /// Amount of AR Account payment on the transaction.
        /// </summary>
        public decimal AccountTender_Amount
        {
            get
            {
                // Sums all account-payment tender entries, including negative ones; a null
                // collection gives 0 instead of throwing.
                if (TenderEntryCollection != null)
                {
                    return TenderEntryCollection.Where(x => x.Tender != null && x.Tender.AdditionalDetailType == AdditionalDetailType.AccountPayment).Sum(x => x.Amount);
                }
                else
                {
                    return 0;
                }
            }
        }
        public double Item_QuantityMultiply
        {
            get
            {
                return _item_QuantityMultiply;
            }

            set
            {
                _item_QuantityMultiply = value;
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// Amount of Tender Rounding from the transaction.
        /// </summary>
        public decimal Transaction_TenderRoundingError
        {
            get
            {
                return _transactionTenderRoundingError;
            }

            set
            {
                _transactionTenderRoundingError = value;
            }
        }

        /// <summary>
        /// Stored separately from Transaction_TenderRoundingError, and neither setter notifies.
        /// </summary>
        public decimal Transaction_TenderedRoundingError { get; set; }

        public bool Order_IsConvertingToWorkOrder
        {
            get
            {
                return _order_IsConvertingToWorkOrder;
            }

            set
            {
                _order_IsConvertingToWorkOrder = value;
                NotifyPropertyChanged();
            }
        }

        public decimal Transaction_Balance
        {
            get
            {
                return transaction_Balance;
            }
            set
            {
                // Notifies only when the decimal value changes.
                if(transaction_Balance != value)
                {
                    transaction_Balance = value;
                    NotifyPropertyChanged();
                }
            }
        }

        public decimal Order_TotalPurchased
        {
            get
            {
                // Only order-style types have a purchased total; any other type returns zero
                // without touching the items.
                if (Transaction_TransactionType == TransactionType.WorkOrder || Transaction_TransactionType ==  TransactionType.RecalledWorkOrder ||
                    Transaction_TransactionType == TransactionType.WorkOrderPayment || Transaction_TransactionType == TransactionType.Order)
                {
                    decimal total = decimal.Zero;
                    if (this.TransactionItemCollection != null && this.TransactionItemCollection.Any())
                    {
                        // A tax system other than these two leaves the total at zero.
                        switch (this.Configuration.TaxSystem)
                        {
                            case TaxSystem.TaxInclusive:
                                // Only recalled order lines count, each priced at its per-unit
                                // price plus per-unit tax times its QuantityRTD, and the sum is
                                // rounded once. For example, 10.00 plus 0.80 tax with QuantityRTD
                                // 2 gives 21.60, where the exclusive branch gives 20.00.
                                total = Math.Round(TransactionItemCollection.Where(x => x.IsRecallOrderItem).Sum(
                                                    ti => (ti.EffectivePrice + ti.TaxAmountForSingleItem) * (decimal)ti.QuantityRTD),
                                                GlobalParameters.PriceDecimalRound, MidpointRounding.AwayFromZero);
                                break;
                            case TaxSystem.TaxExclusive:
                                total = Math.Round(TransactionItemCollection.Where(x => x.IsRecallOrderItem).Sum(
                                                    ti => ti.EffectivePrice * (decimal)ti.QuantityRTD),
                                                GlobalParameters.PriceDecimalRound, MidpointRounding.AwayFromZero);
                                break;
                        }
                    }
                    return total;
                }

                return decimal.Zero;
            }
        }

        public decimal Order_PickupTotalPurchased
        {
            get
            {
                // Same type gate as Order_TotalPurchased, with zero returned for other types.
                if (Transaction_TransactionType == TransactionType.WorkOrder || Transaction_TransactionType == TransactionType.RecalledWorkOrder ||
                    Transaction_TransactionType == TransactionType.WorkOrderPayment || Transaction_TransactionType == TransactionType.Order)
                {
                    decimal total = decimal.Zero;
                    if (TransactionItemCollection != null && TransactionItemCollection.Any())
                    {
                        switch (Configuration.TaxSystem)
                        {
                            case TaxSystem.TaxInclusive:
                                // Unlike Order_TotalPurchased, every line counts, the multiplier
                                // is PickUpQuantity and the sum is returned unrounded.
                                total = TransactionItemCollection.Sum(
                                                    ti => (ti.EffectivePrice + ti.TaxAmountForSingleItem) * (decimal)ti.PickUpQuantity);
                                break;
                            case TaxSystem.TaxExclusive:
                                total = TransactionItemCollection.Sum(
                                                    ti => ti.EffectivePrice * (decimal)ti.PickUpQuantity);
                                break;
                        }
                    }
                    return total;
                }

                return decimal.Zero;
            }
        }

        public decimal Order_PickupTotalAmountDue { get; set; }

        public decimal Order_PickupTotalDeposit { get; set; }

        public decimal Order_RemainingBalance
        {
            get
            {
                // RecalledWorkOrder is left out here and handled separately. For example, a total
                // of 100.00, a previous deposit of 30.00 and a purchased amount of 20.00 leave
                // 50.00.
                if(Transaction_TransactionType == TransactionType.WorkOrder || Transaction_TransactionType == TransactionType.WorkOrderPayment 
                    || Transaction_TransactionType == TransactionType.Order)
                {
                    return Transaction_Total - Order_PreviousDeposit - Order_TotalPurchased;
                }
                else if(Transaction_TransactionType == TransactionType.RecalledWorkOrder)
                {                    
                    decimal recallDueAmount = decimal.Zero;

                    // For recalled work orders the due amount covers all lines, using Quantity
                    // when Transaction_IsRecbraneNiader is false and QuantityRTD when it is true.
                    if (Transaction_IsRecbraneNiader == false)
                    {
                        switch (Configuration.TaxSystem)
                        {
                            case TaxSystem.TaxInclusive:
                                // These sums call Math.Round without a midpoint argument, so
                                // halves go to the even digit: 2.345 at two places becomes 2.34,
                                // whereas the order totals above would give 2.35.
                                recallDueAmount = Math.Round(TransactionItemCollection.Sum(
                                                                    ti => (ti.EffectivePrice + ti.TaxAmountForSingleItem) * (decimal)ti.Quantity),
                                                                    GlobalParameters.PriceDecimalRound);
                                break;

                            case TaxSystem.TaxExclusive:
                                recallDueAmount = Math.Round(TransactionItemCollection.Sum(
                                                                    ti => ti.EffectivePrice * (decimal)ti.Quantity),
                                                                    GlobalParameters.PriceDecimalRound);
                                break;
                        }
                    }
                    else
                    {
                        switch (Configuration.TaxSystem)
                        {
                            case TaxSystem.TaxInclusive:
                                recallDueAmount = Math.Round(TransactionItemCollection.Sum(
                                                                ti => (ti.EffectivePrice + ti.TaxAmountForSingleItem) * (decimal)ti.QuantityRTD),
                                                                GlobalParameters.PriceDecimalRound);
                                break;

                            case TaxSystem.TaxExclusive:
                                recallDueAmount = Math.Round(TransactionItemCollection.Sum(
                                                                ti => ti.EffectivePrice * (decimal)ti.QuantityRTD),
                                                                GlobalParameters.PriceDecimalRound);
                                break;
                        }
                    }
                    
                    // The due amount takes the place of Order_TotalPurchased in the same formula:
                    // total minus previous deposit minus due.
                    return Transaction_Total - Order_PreviousDeposit - recallDueAmount;
                }

                // Non-order types have no remaining balance.
                return decimal.Zero;
            }
        }
        public decimal Transaction_SalesTaxTotal
        {
            get
            {
                // A null or empty tax collection gives zero.
                if(TransactionSalesTaxTotalsCollection == null || !TransactionSalesTaxTotalsCollection.Any())
                {
                    return decimal.Zero;
                }                

                // Each tax line is rounded before summing, so the total matches the sum of the
                // displayed lines. Two lines of 1.005 give 1.01 + 1.01 = 2.02, where rounding the
                // raw sum of 2.010 would give 2.01.
                return TransactionSalesTaxTotalsCollection.Sum(ti => Math.Round(ti.Amount, GlobalParameters.PriceDecimalRound, MidpointRounding.AwayFromZero));
            }            
        }
    }
}
