/*
 * Acts as the single shared transaction model exported through MEF. It raises receipt-email,
 * license, ship-to and time-clock events to subscribers, sends HTML receipts by email, keeps item
 * reservations in step with item adds, deletes and quantity changes, and hands lookups and saves
 * to singleton factories. The email path sets ReceiptToEmail through a callback and raises a
 * before-send event, then reports success or failure. Putting a sale on hold copies the
 * transaction's state into a hold record; when a recalled transaction exists, its earlier hold and
 * entries are deleted before the new one is saved.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Linq;
using System.Net.Mail;
using System.Runtime.InteropServices;
using System.Transactions;
using SelneRia.POS.Contracts;
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Core.Shared.Enumerations;
using SelneRia.POS.Core.Shared.Extensions;
using SelneRia.POS.Core.Shared.Services;
using SelneRia.POS.Models.Transaction.Factories;
using SelneRia.POS.Core.Helpers;
using SelneRia.POS.Core.Shared.Helpers;
using SelneRia.POS.Models.Transaction.Licensing;
using SelneRia.POS.Models.Transaction.TransactionEvents;
using SelneRia.POS.Models.Transaction.Helpers;
using System.Windows;

namespace SelneRia.POS.Models.Transaction
{
    /// <summary>
    /// Handles all the business logic for managing POS sales transactions
    /// </summary>
    [Export(typeof(ITransaction))]
    [PartCreationPolicy(CreationPolicy.Shared)]
    public partial class TransactionModel : BaseModel, ITransaction, INotifyPropertyChanged
    {
        /// <summary>
        /// Win32 import that sets the minimum and maximum working-set sizes of the process whose
        /// handle is passed; SetLastError lets a caller read the failure code through
        /// Marshal.GetLastWin32Error after a false return.
        /// </summary>
        [DllImport("KERNEL32.DLL", EntryPoint = "SetProcessWorkingSetSize", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        internal static extern bool SetProcessWorkingSetSize(IntPtr pProcess, int dwMinimumWorkingSetSize, int dwMaximumWorkingSetSize);

        /// <summary>
        /// Win32 import that returns a pseudo-handle for the calling process, the kind of handle
        /// SetProcessWorkingSetSize takes as its first argument.
        /// </summary>
        [DllImport("KERNEL32.DLL", EntryPoint = "GetCurrentProcess", SetLastError = true,
            CallingConvention = CallingConvention.StdCall)]
        internal static extern IntPtr GetCurrentProcess();

        /// <summary>
        /// Fixed app-data ID that AppData_GetMatrixLayout passes to the app-data factory, so
        /// callers need not know the number.
        /// </summary>
        private const int APPDATA_MATRIXLAYOUT = 901000011;
        private bool canApplyOffsetCoupon;
        /// <summary>
        /// Two-level lookup: the outer key is a string, the inner key a SchemaDicountLevel, and
        /// each value pairs a decimal amount with the PriceSource it came from.
        /// </summary>
        private Dictionary<string, Dictionary<SchemaDicountLevel, Tuple<decimal, PriceSource>>>
           _itemDiscountSchemaDictionaryGeneral;
        private bool _isOnDuplicatingProcess;
        private ServiceProvider serviceProvider;
        private int lastKey;
        private ICustomer _customer;
        private ISecurity _securityModel;
        private DateTime? _dueDate;
        private IReceiptPrintService _receiptSerivce;
        private bool _preferenceGridSort;
        private bool _isReturn;
        private IItem _currentItemPriceChecker;
        private ITransactionItem _selectedItem;
        private ObservableCollectionEx<ITransactionItem> _transactionItemCollection;
        private decimal _previousDeposit;
        private decimal _orderTotalDeltaDeposit;
        private ObservableCollection<IOrderEntry> _orderEntryCollection;
        private ObservableCollection<IPurchaseHistory> _transactionCollectionRecallForReturn;
        private ObservableCollection<IPurchaseHistory> _transactionCollectionRecallForVoid;
        private ObservableCollection<IPurchaseHistory> _transactionCollectionRecallForHold;
        private int _transactionHoldID;
        /// <summary>
        /// Static, so the flag is shared by every instance in the process rather than reset per
        /// model.
        /// </summary>
        private static bool isExitMessageShowed;
        private Licensing.LicenseCoordinator _licenseCoordinator;
        private bool hasLicenseServerConnection;
        /// <summary>
        /// Static and volatile, so a write made on one thread is seen by reads on other threads
        /// without a stale cached value.
        /// </summary>
        private static volatile bool _isExiting;
        private bool _preferenceItemRollUp;
        private IReasonCode _dropReasonCode;
        private bool _isOverrideDeposit;
        private bool _isPreviousOverrideDeposit;
        private bool _isOfflineMode;
        private decimal _transactionFoodStampsAmount;
        private string _WamVersion;
        private string _wam_ScaleManufactureName;
        private string _wam_ScaleSerialNumber;
        private string _wam_ScaleManufactureYear;
        private double _weight;
        private string _weightUnit;
        private bool _isOnHold;
        private string _netDisplayTotalTendered;
        private string _netDisplayBalance;
        private bool _netDisplayIsTender;
        private string _netDisplayTotal;
        private string _netDisplayChange;
        private bool _netDisplayShowChange;
        private ObservableCollection<ITransactionItem> _selectedItems;
        private bool _preferenceIsCustomPanelExpanded;
        private object activeView;
        private TransactionState transactionState;
        private bool _isWeightAutomatic;
        private ObservableCollection<IJournal> _transactionJournalCollection;
        private ISalesRep _customer_SalesRep;
        private decimal transaction_Balance;
        private IConfiguration _configuration;
        private string _wamNtepValue;
        private string _version;
        private decimal _transactionTenderRoundingError;
        private int _transactionNumber;
        private bool _order_IsConvertingToWorkOrder;
        private bool _isCashierOverride;
        private ICashier _cashier;
        private decimal _transactionChange;
        private IItemTax _destinationTax;
        private bool _isMELDADEXCentralEnabled;
        private double _item_QuantityMultiply;
        private bool showItemPriceChecker;

        #region Event merge

        #region ReceiptEmailEvent_SendRequestedExtend

        /// <summary>
        /// Raised with a journal ID as well as the transaction and printer numbers, unlike
        /// ReceiptEmailEvent_SendRequested.
        /// </summary>
        public event ReceiptEmailEventSendRequestedExtendHandler ReceiptEmailEvent_SendRequestedExtend;

        /// <summary>
        /// The null check means nothing is raised when no handler is attached; the arguments go to
        /// EventExtension.RaiseEvent packed into an object array in the order they are received.
        /// </summary>
        public void OnReceiptEmailEvent_SendRequestedExtend(int transactionNumber, int journalId, int printerNumber)
        {
            if (ReceiptEmailEvent_SendRequestedExtend != null)
            {
                EventExtension.RaiseEvent(ReceiptEmailEvent_SendRequestedExtend, new object[] { transactionNumber, journalId, printerNumber });
            }
        }

        #endregion ReceiptEmailEvent_SendRequestedExtend

        #region ReceiptEmailEvent_SendRequested

        public event ReceiptEmailEventSendRequestedHandler ReceiptEmailEvent_SendRequested;

        /// <summary>
        /// Same pattern as the extended request: skipped when there are no subscribers, otherwise
        /// the two numbers are passed in an object array.
        /// </summary>
        public void OnReceiptEmailEvent_SendRequested(int transactionNumber, int printerNumber)
        {
            if (ReceiptEmailEvent_SendRequested != null)
            {
                EventExtension.RaiseEvent(ReceiptEmailEvent_SendRequested, new object[] { transactionNumber, printerNumber });
            }
        }

        #endregion ReceiptEmailEvent_SendRequested

        #region ReceiptEmailEvent_SendFailed

        public event ReceiptEmailEventSendFailedHandler ReceiptEmailEvent_SendFailed;

        /// <summary>
        /// Called by ReceipEmail_Send when sending fails, with the HTML body, the recipient and the
        /// error text the mailer wrote back.
        /// </summary>
        public void OnReceiptEmailEvent_SendFailed(string text, string email, string error)
        {
            if (ReceiptEmailEvent_SendFailed != null)
            {
                EventExtension.RaiseEvent(ReceiptEmailEvent_SendFailed, new object[] { text, email, error });
            }
        }

        #endregion ReceiptEmailEvent_SendFailed

        #region ReceiptEmailEvent_SendSuccess

        public event ReceiptEmailEventSendSuccessHandler ReceiptEmailEvent_SendSuccess;

        /// <summary>
        /// Called by ReceipEmail_Send after a successful send, with the HTML body and the
        /// recipient.
        /// </summary>
        public void OnReceiptEmailEvent_SendSuccess(string text, string email)
        {
            if (ReceiptEmailEvent_SendSuccess != null)
            {
                EventExtension.RaiseEvent(ReceiptEmailEvent_SendSuccess, new object[] { text, email });
            }
        }

        #endregion ReceiptEmailEvent_SendSuccess

        #region ReceiptEmailEvent_BeforeSend

        public event ReceiptEmailEventBeforeSendHandler ReceiptEmailEvent_BeforeSend;

        /// <summary>
        /// Called from TransactionModel_GetMailMessage_Callback, so subscribers get the MailMessage
        /// after ReceiptToEmail has been set to it.
        /// </summary>
        public void OnReceiptEmailEvent_BeforeSend(MailMessage mailMessage)
        {
            if (ReceiptEmailEvent_BeforeSend != null)
            {
                EventExtension.RaiseEvent(ReceiptEmailEvent_BeforeSend, new object[] { mailMessage });
            }
        }

        #endregion ReceiptEmailEvent_BeforeSend

        #region LicenseEvent_InvokeDialog

        public event LicenseEventInvokeDialogHandler LicenseEvent_InvokeDialog;

        /// <summary>
        /// Parameterless events are raised with an empty object array rather than null.
        /// </summary>
        public void OnLicenseEvent_InvokeDialog()
        {
            if (LicenseEvent_InvokeDialog != null)
            {
                EventExtension.RaiseEvent(LicenseEvent_InvokeDialog, new object[0]);
            }
        }

        #endregion LicenseEvent_InvokeDialog

        #region ShipToEvent_Added

        public event ShipToEventAddedHandler ShipToEvent_Added;

        public void OnShipToEvent_Added(IShippingAddress shippingAddress)
        {
            if (ShipToEvent_Added != null)
            {
                EventExtension.RaiseEvent(ShipToEvent_Added, new object[] { shippingAddress });
            }
        }

        #endregion ShipToEvent_Added

        #region ShipToEvent_Removed

        public event ShipToEventRemovedHandler ShipToEvent_Removed;

        public void OnShipToEvent_Removed(IShippingAddress shippingAddress)
        {
            if (ShipToEvent_Removed != null)
            {
                EventExtension.RaiseEvent(ShipToEvent_Removed, new object[] { shippingAddress });
            }
        }

        #endregion ShipToEvent_Removed

        #region ShipToEvent_Edited

        public event ShipToEventEditedHandler ShipToEvent_Edited;

        /// <summary>
        /// Subscribers get both the address before and after the edit, in that order.
        /// </summary>
        public void OnShipToEvent_Edited(IShippingAddress originalShippingAddress, IShippingAddress editedShippingAddress)
        {
            if (ShipToEvent_Edited != null)
            {
                EventExtension.RaiseEvent(ShipToEvent_Edited, new object[] { originalShippingAddress, editedShippingAddress });
            }
        }

        #endregion ShipToEvent_Edited

        #region TimeClockEvent_InvokeDialog

        public event TimeClockEventInvokeDialogHandler TimeClockEvent_InvokeDialog;

        public void OnTimeClockEvent_InvokeDialog()
        {
            if (TimeClockEvent_InvokeDialog != null)
            {
                EventExtension.RaiseEvent(TimeClockEvent_InvokeDialog, new object[0]);
            }
        }

        #endregion TimeClockEvent_InvokeDialog

        #region TimeClockEvent_UpdatePunchIn

        public event TimeClockEventUpdatePunchInHandler TimeClockEvent_Update_PunchIn;

        /// <summary>
        /// Each time-clock method below follows the same guard-then-raise pattern, passing the
        /// single time-clock or time-card object.
        /// </summary>
        public void OnTimeClockEvent_Update_PunchIn(ITimeClock timeClock)
        {
            if (TimeClockEvent_Update_PunchIn != null)
            {
                EventExtension.RaiseEvent(TimeClockEvent_Update_PunchIn, new object[] { timeClock });
            }
        }

        #endregion TimeClockEvent_UpdatePunchIn

        #region TimeClockEvent_PunchIn

        public event TimeClockEventPunchInHandler TimeClockEvent_PunchIn;

        public void OnTimeClockEvent_PunchIn(ITimeClock timeClock)
        {
            if (TimeClockEvent_PunchIn != null)
            {
                EventExtension.RaiseEvent(TimeClockEvent_PunchIn, new object[] { timeClock });
            }
        }

        #endregion TimeClockEvent_PunchIn

        #region TimeClockEvent_PunchOut

        public event TimeClockEventPunchOutHandler TimeClockEvent_PunchOut;

        public void OnTimeClockEvent_PunchOut(ITimeCard timeCard)
        {
            if (TimeClockEvent_PunchOut != null)
            {
                EventExtension.RaiseEvent(TimeClockEvent_PunchOut, new object[] { timeCard });
            }
        }

        #endregion TimeClockEvent_PunchOut

        #region TimeClockEvent_UpdatePunchOut

        public event TimeClockEventUpdatePunchOutHandler TimeClockEvent_Update_PunchOut;

        public void OnTimeClockEvent_Update_PunchOut(ITimeCard timeCard)
        {
            if (TimeClockEvent_Update_PunchOut != null)
            {
                EventExtension.RaiseEvent(TimeClockEvent_Update_PunchOut, new object[] { timeCard });
            }
        }

        #endregion TimeClockEvent_UpdatePunchOut

        #endregion

        #region ReceiptToEmail
        /// <summary>
        /// Holds the last MailMessage given to TransactionModel_GetMailMessage_Callback; it keeps
        /// that value after the send finishes until the next callback replaces it.
        /// </summary>
        public MailMessage ReceiptToEmail { get; set; }
        #endregion

        /// <summary>
        /// The delegate handed to the mailer during ReceipEmail_Send; this model attaches its own
        /// handler to it before each send.
        /// </summary>
        public event GetMailMessageCallbackHandler GetMailMessage_Callback;

        #region ReceipEmail_Send
        /// <summary>
        /// Returns the mailer's result unchanged and raises exactly one of the success or failure
        /// events for each call.
        /// </summary>
        public bool ReceipEmail_Send(string emailAddress, string htmlContent, string emailSubject)
        {

            var errorMessage = string.Empty;

            // Removing the handler before adding it leaves a single subscription however many
            // times a receipt is sent; a bare += would call the handler once more per send.
            GetMailMessage_Callback -= TransactionModel_GetMailMessage_Callback;
            GetMailMessage_Callback += TransactionModel_GetMailMessage_Callback;

            // errorMessage is passed by reference so the mailer can write back error text, which
            // goes to the failure event when the result is false.
            var retVal = EMail.SendHtmlEmail(emailAddress, htmlContent, emailSubject, ref errorMessage, GetMailMessage_Callback);
            
            if (retVal)
            {
                OnReceiptEmailEvent_SendSuccess(htmlContent, emailAddress);
                return retVal;
            }

            OnReceiptEmailEvent_SendFailed(htmlContent, emailAddress, errorMessage.ToString());
            return retVal;

        }

        /// <summary>
        /// Stores the message first and only then raises the before-send event, so handlers reading
        /// ReceiptToEmail see the same object they receive.
        /// </summary>
        private void TransactionModel_GetMailMessage_Callback(MailMessage mailMessage)
        {
            ReceiptToEmail = mailMessage;

            OnReceiptEmailEvent_BeforeSend(mailMessage);
        }

        #endregion

        #region ItemReserve events

        /// <summary>
        /// Attaches with += and no prior -=, so it must run once per instance; a second call would
        /// send each item change to the reserve factory twice.
        /// </summary>
        private void ItemReserve_RegisterEvent()
        {
            ItemEvent_Added += ItemReserve_ItemEvent_Added;
            ItemEvent_Deleted += ItemReserve_ItemEvent_Deleted;
            ItemEvent_QuantityChanged += ItemReserve_ItemEvent_QuantityChanged;
        }

        /// <summary>
        /// Only the new quantity is passed to the reserve update; the old quantity and the cancel
        /// arguments are not read here.
        /// </summary>
        private void ItemReserve_ItemEvent_QuantityChanged(ITransactionItem changedItem, double oldItemQuantity, double newItemQuantity, System.ComponentModel.CancelEventArgs e)
        {
            // Every reserve handler checks CanDo first, so when reservation is off, item changes
            // leave the reserve store untouched.
            if (ItemReserveFactory.Instance.CanDo)
            {
                //Do update qty
                ItemReserveFactory.Instance.ItemReserver_Update(changedItem, newItemQuantity);
            }                
        }

        /// <summary>
        /// Removes the reservation of a deleted item, again only when CanDo allows it.
        /// </summary>
        private void ItemReserve_ItemEvent_Deleted(ITransactionItem item, System.EventArgs e)
        {
            if (ItemReserveFactory.Instance.CanDo)
            {
                ItemReserveFactory.Instance.ItemReserver_Delete(item);
            }
        }

        /// <summary>
        /// Inserts a reservation for a newly added item when CanDo allows it.
        /// </summary>
        private void ItemReserve_ItemEvent_Added(ITransactionItem item, System.EventArgs e)
        {
            if (ItemReserveFactory.Instance.CanDo)
            {
                ItemReserveFactory.Instance.ItemReserver_Insert(item);
            }
        }


        #endregion

        #region WorkOrder or SalesTransaction events

        /// <summary>
        /// This is a Delegate to delete Item in case Toggle from WorkOrder to SalesTransaction
        /// </summary>
        /// <param name="e"></param>
        private void TransactionModel_OrderEvent_WorkOrderToggle(EventArgs e)
        {
            // The explicit cast throws InvalidCastException if the collection's runtime type is
            // not a Collection<ITransactionItem>. Unlike the item handlers, this loop does not
            // check CanDo before deleting each reservation.
            foreach (var item in (Collection<ITransactionItem>)this.TransactionItemCollection)
            {
                ItemReserveFactory.Instance.ItemReserver_Delete(item);
            }
        }

        /// <summary>
        /// Mirror of the work-order toggle: inserts a reservation for every current item, also
        /// without a CanDo check.
        /// </summary>
        private void TransactionModel_TransactionEvent_ToggleSalesTransaction(EventArgs e)
        {
            foreach (var item in (Collection<ITransactionItem>)this.TransactionItemCollection)
            {
                ItemReserveFactory.Instance.ItemReserver_Insert(item);
            }
        }

        #endregion

        #region BatchCurrent
        /// <summary>
        /// Backing field for the current batch; Transaction_PutOnHold reads
        /// BatchCurrent.BatchNumber, so a current batch must exist before a hold is saved.
        /// </summary>
        private IBatch _batchCurrent;
        #endregion

        #region AppData_GetByID

        /// <summary>
        /// The lookup methods below each return whatever the matching factory's singleton Instance
        /// returns, with no caching or checks here.
        /// </summary>
        public IAppData AppData_GetByID(int id)
        {
            return AppDataFactory.Instance.GetByID(id);
        }

        #endregion

        #region AppData_GetMatrixLayout

        /// <summary>
        /// Same lookup as AppData_GetByID but with the fixed APPDATA_MATRIXLAYOUT ID.
        /// </summary>
        public IAppData AppData_GetMatrixLayout()
        {
            return AppDataFactory.Instance.GetByID(APPDATA_MATRIXLAYOUT);
        }

        #endregion

        #region Department_GetByID

        public IDepartment Department_GetByID(int id)
        {
            return DepartmentFactory.Instance.GetByID(id);
        }

        #endregion

        #region Department_GetAll

        public IEnumerable<IDepartment> Department_GetAll()
        {
            return DepartmentFactory.Instance.GetAll();
        }

        #endregion

        #region Category_GetAll

        public IEnumerable<ICategory> Category_GetAll()
        {
            return CategoryFactory.Instance.GetAll();
        }

        #endregion

        #region Category_GetByID

        public ICategory Category_GetByID(int id)
        {
            return CategoryFactory.Instance.GetByID(id);
        }

        #endregion

        #region Supplier_GetByID

        public ISupplier Supplier_GetByID(int id)
        {
            return SupplierFactory.Instance.GetByID(id);
        }

        #endregion

        #region Register_GetByID

        public IRegister Register_GetByID(int id)
        {
            return RegisterFactory.Instance.GetByID(id);
        }

        #endregion

        #region Feature

        /// <summary>
        /// The feature-usage submitters return the factory's boolean result unchanged; the
        /// ByResultDialog forms also pass the dialog's result object through as is.
        /// </summary>
        public bool SubmitFeatureDiscountForTransaction(TransactionDiscountType transactionDiscountType)
        {
            return MELDADEXExceptionlessFeatureUsageFactory.Instance.SubmitFeatureDiscountForTransaction(transactionDiscountType);
        }

        public bool SubmitFeatureDiscountForTransactionByResultDialog(TransactionDiscountType transactionDiscountType, object result)
        {
            return MELDADEXExceptionlessFeatureUsageFactory.Instance.SubmitFeatureDiscountForTransactionByResultDialog(transactionDiscountType, result);
        }

        public bool SubmitFeatureDiscountForCurrentItem(DiscountItemMethod discountItemMethod)
        {
            return MELDADEXExceptionlessFeatureUsageFactory.Instance.SubmitFeatureDiscountForCurrentItem(discountItemMethod);
        }

        public bool SubmitFeatureDiscountForCurrentItemByResultDialog(DiscountItemMethod discountItemMethod, object result)
        {
            return MELDADEXExceptionlessFeatureUsageFactory.Instance.SubmitFeatureDiscountForCurrentItemByResultDialog(discountItemMethod, result);
        }

        public bool SubmitFeatureDiscountForAllItems(DiscountAllItemsMethod allItemsDiscount)
        {
            return MELDADEXExceptionlessFeatureUsageFactory.Instance.SubmitFeatureDiscountForAllItems(allItemsDiscount);
        }

        public bool SubmitFeatureDiscountForAllItemsByResultDialog(DiscountAllItemsMethod allItemsDiscount, object result)
        {
            return MELDADEXExceptionlessFeatureUsageFactory.Instance.SubmitFeatureDiscountForAllItemsByResultDialog(allItemsDiscount, result);
        }

        #endregion

        #region TaskPad_GetById

        public ITaskPad TaskPad_GetById(int id)
        {
            return TaskPadFactory.Instance.GetByID(id);
        }

        #endregion

        #region CustomButtons_GetAll

        public ObservableCollection<ICustomButtons> CustomButtons_GetAll()
        {
            // Copies the factory's buttons into a new ObservableCollection on each call, so adding
            // or removing entries in the returned collection does not change the factory's
            // enumeration.
            return new ObservableCollection<ICustomButtons>(CustomButtonsFactory.Instance.GetAll());
        }

        #endregion

        #region TaskPadButtons_GetByTaskPad

        public ObservableCollection<ITaskPadButton> TaskPadButtons_GetByTaskPad(int taskPadID)
        {
            // Returns the factory's collection directly, without wrapping it in a new collection
            // as CustomButtons_GetAll does.
            return TaskPadButtonFactory.Instance.GetByTaskPad(taskPadID);
        }

        #endregion

        #region TimeClock_GetNew

        /// <summary>
        /// Returns a new, unsaved model; it is stored only when it is passed to TimeClock_Save.
        /// </summary>
        public ITimeClock TimeClock_GetNew()
        {
            return new TimeClockModel();
        }
        #endregion

        #region TimeCard_GetNew

        /// <summary>
        /// Returns a new, unsaved time card; TimeCard_Save stores it.
        /// </summary>
        public ITimeCard TimeCard_GetNew()
        {
            return new TimeCardModel();
        }
        #endregion

        #region TimeClock_GetByID

        public ITimeClock TimeClock_GetByID(int id)
        {
            return TimeClockFactory.Instance.GetByID(id);
        }

        #endregion

        #region TimeClock_Save

        /// <summary>
        /// Returns the factory's save result; a false value means the time-clock record was not
        /// stored.
        /// </summary>
        public bool TimeClock_Save(ITimeClock timeClock)
        {
            return TimeClockFactory.Instance.Save(timeClock);
        }

        /// <summary>
        /// Gets collection of ITimeClock entities by cashier ID
        /// </summary>
        /// <param name="cashierID"></param>
        /// <returns></returns>
        public ObservableCollection<ITimeClock> TimeClock_GetCollectionByCashierID(int cashierID)
        {
            // Wraps the factory's result in a new ObservableCollection so callers can bind to it.
            return new ObservableCollection<ITimeClock>(TimeClockFactory.Instance.GetCollectionByCashierID(cashierID));
        }

        #endregion

        #region TimeCard_Save

        /// <summary>
        /// Returns the factory's save result for the time card.
        /// </summary>
        public bool TimeCard_Save(ITimeCard timeCard)
        {
            return TimeCardFactory.Instance.Save(timeCard);
        }

        #endregion

        #region Transaction_PutOnHold

        /// <summary>
        /// Puts the current transaction on hold.
        /// </summary>
        /// <remarks>
        /// Corresponds to FR_17
        /// </remarks>
        public void Transaction_PutOnHold(string comment)
        {
            // Stored as the hold's ReasonCodeID further down, so every hold saved here carries
            // reason code 0.
            var reasonCodeID = 0;   // no reason code for a hold?
            
            ITransactionHold transactionHold = new TransactionHoldModel();

            // When a recalled transaction is being held again, its number becomes the hold ID. The
            // old hold row and its entries are deleted first, so saving under the same ID replaces
            // them instead of adding duplicates. For example, recalling number 1234 gives ID 1234
            // and RecallID 1234.
            if (RecallTransaction != null)
            {
                transactionHold.ID = RecallTransaction.TransactionNumber;
                
                TransactionHoldFactory.Instance.Delete(transactionHold.ID);
                // Deletes hold entries using the IDs of the recalled transaction's
                // purchase-history entries, one delete call per entry.
                DeleteHoldEntry(RecallTransaction.PurchaseHistoryEntryCollection);
                
            }
            transactionHold.StoreID = Configuration.StoreID;
            transactionHold.TransactionType = Transaction_TransactionType;
            // A null comment is stored as an empty string.
            transactionHold.HoldComment = comment ?? string.Empty;
            transactionHold.RecallID = RecallTransaction != null ? RecallTransaction.TransactionNumber : 0;
            transactionHold.Comment = Transaction_Comment;
            // Without a customer, the hold falls back to the Retail price level.
            transactionHold.PriceLevel = Customer != null ? Customer.PriceLevel : PriceLevel.Retail;
            // Any transaction discount is stored as a percent. With a discount of 10,
            // DiscountMethod becomes Percent and DiscountPercent 10.0; with no discount object,
            // None and 0.
            transactionHold.DiscountMethod = Transaction_DiscountMethod != null ? DiscountMethod.Percent : DiscountMethod.None;
            // The decimal discount is cast to double to fit DiscountPercent.
            transactionHold.DiscountPercent = (double) (Transaction_DiscountMethod != null ? Transaction_DiscountMethod.Discount : 0M);
            transactionHold.Taxable = true;
            transactionHold.CustomerID = Customer != null ? Customer.ID : 0;
            transactionHold.DeltaDeposit = Order_AdditionalDeposit;
            transactionHold.DepositOverride = false;
            // The previous deposit is cast to decimal to match DepositPrevious.
            transactionHold.DepositPrevious = (decimal)Order_PreviousDeposit;
            transactionHold.SalesRepID = (SalesRep == null) ? 0 : SalesRep.ID;
            transactionHold.CustomerID = (Customer == null) ? 0 : Customer.ID;

            // A ship-to ID is stored only when the customer has a ship-to address set manually;
            // otherwise ShipToID is left as the new model holds it.
            if (Customer != null && Customer.ShipTo != null && Customer.SetShipToManually)
            {
                transactionHold.ShipToID = Customer.ShipTo.ID;
            }

            // Timestamped with local time at the moment of the hold, not the time the sale
            // started.
            transactionHold.TransactionTime = DateTime.Now;
            transactionHold.ExpirationOrDueDate = Order_DueDate;
            transactionHold.ReturnMode = Transaction_IsReturn;
            transactionHold.ReferenceNumber = Transaction_ReferenceNumber;
            transactionHold.ShippingTrackingNumber = string.Empty;
            transactionHold.ShippingNotes = string.Empty;
            transactionHold.ReasonCodeID = reasonCodeID;
            transactionHold.DefaultDiscountReasonCodeID = Transaction_DiscountReasonCode != null ? Transaction_DiscountReasonCode.ID : 0;
            transactionHold.DefaultReturnReasonCodeID = Transaction_ReturnReasonCode != null ? Transaction_ReturnReasonCode.ID : 0;
            transactionHold.DefaultTaxChangeReasonCodeID = Transaction_TaxChangeReasonCode != null ? Transaction_TaxChangeReasonCode.ID : 0;
            // Throws if there is no current batch, so a batch must be open before a sale can be
            // put on hold.
            transactionHold.BatchNumber = BatchCurrent.BatchNumber;

            //entry must have an ID
            if (TransactionHoldFactory.Instance.Save(transactionHold)) InsertTransactionHoldEntry(transactionHold.ID);

            // Raised whether or not the save succeeded, so subscribers get the hold object even
            // when the entries were not inserted.
            OnTransactionEvent_PutOnHold(transactionHold);
        }

        /// <summary>
        /// Deletes one hold entry per item in the given collection; an empty collection deletes
        /// nothing.
        /// </summary>
        private void DeleteHoldEntry(ObservableCollection<IPurchaseHistoryEntry> purchaseHistoryEntryCollection)
        {
            foreach (var entry in purchaseHistoryEntryCollection)
            {
                // Each entry is deleted by its own ID through the hold-entry factory; the
                // factory's result is not checked.
                TransactionHoldEntryFactory.Instance.Delete(entry.ID);
            }
        }
        #endregion
    }
}
