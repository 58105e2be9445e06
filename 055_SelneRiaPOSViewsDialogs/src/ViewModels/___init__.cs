/*
 * Drives a dialog that lets the user pick an earlier sale, a held sale or an order and load it
 * into the current transaction. OnInit reads the recall type and transaction type from its
 * argument, sets the title and starts Lookup, which fills TransactionCollectionRecall on a
 * background task through the Transaction object. Typed searches replace that list and move the
 * typed text into Filter. OK hands the chosen row to Transaction by a path chosen from
 * IsOrderSearch and CurrentRecallType. CurrentRecallType and _transactionType are state that every
 * search and the OK step read, so they must be set before Lookup runs.
 */
namespace SelneRia.POS.Views.Dialogs.ViewModels {
    using SelneRia.POS.Core.Shared;
    using SelneRia.POS.Core.Shared.BaseClasses;
    using SelneRia.POS.Core.Shared.Contracts.Arguments;
    using SelneRia.POS.Core.Shared.Contracts.Models;
    using SelneRia.POS.Core.Shared.Enumerations;
    using SelneRia.POS.Core.Shared.Service.Logging;
    using SelneRia.POS.Resources;
    using System;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Threading.Tasks;

    /// <summary>
    /// Relies on the base class for Transaction, TransactionViewModel, SearchCriteria, Filter,
    /// IsBusy and the Close and dispose calls used below.
    /// </summary>
    public class TransactionRecallViewModel : RHLookupDialogViewModelBase {
        
        private ITransactionLookupModel _selectedRecallTransaction;

        /// <summary>
        /// Chooses which list is loaded, which watermark and title are shown and which select call
        /// OK makes; it is set from the init argument.
        /// </summary>
        private RecallType _currentRecallType;

        /// <summary>
        /// Recall type of the last load; SearchTransactionByRecallType updates it at the end of
        /// each load.
        /// </summary>
        private RecallType _previousRecallType;

        private ObservableCollection<ITransactionLookupModel> _transactionCollectionRecall;

        private ObservableCollection<ITransactionLookupModel> _transactionCollectionRecallForHold;

        private bool _isOrderSearch;

        private string _transactionTitle;

        /// <summary>
        /// Stored by Lookup and reused by later searches, the clear step and the order branch of
        /// OK, none of which take a transaction type of their own.
        /// </summary>
        private TransactionType _transactionType;

        private string _transactionNumberSearchCriteria;

        /// <summary>
        /// Column chosen for searching; SearchWatermark compares it against "Customer" and "Account
        /// #", and SearchTransaction passes it to the query.
        /// </summary>
        private string _selectedColumn;

        private bool _isTotalColumnVisible;

        /// <summary>
        /// The backing field is still null here, so an empty list is created for the view to bind
        /// to before Lookup fills it; both recall types start at the enum's default value.
        /// </summary>
        public TransactionRecallViewModel() {
            if ((this.TransactionCollectionRecall == null)) {
                this.TransactionCollectionRecall = new ObservableCollection<ITransactionLookupModel>();
            }
            this.PreviousRecallType = this.CurrentRecallType;
        }

        public string TransactionNumberSearchCriteria {
            get {
                return this._transactionNumberSearchCriteria;
            }
            set {
                this._transactionNumberSearchCriteria = value;
                this.NotifyPropertyChanged("TransactionNumberSearchCriteria");
            }
        }

        public bool IsOrderSearch {
            get {
                return this._isOrderSearch;
            }
            // Setting the flag also picks the title: the workorder text for true and the
            // transactions text for false. SetTransactionTitle may replace it later when Lookup
            // runs.
            set {
                this._isOrderSearch = value;
                if (value) {
                    this.TransactionTitle = SharedConstants.TRANSACTION_RECALL_WORKORDER_CONTROLTITLE;
                }
                else {
                    this.TransactionTitle = SharedConstants.TRANSACTION_RECALL_TRANSACTIONS_CONTROLTITLE;
                }
                this.NotifyPropertyChanged("IsOrderSearch");
            }
        }

        public string TransactionTitle {
            get {
                return this._transactionTitle;
            }
            set {
                this._transactionTitle = value;
                this.NotifyPropertyChanged("TransactionTitle");
            }
        }

        /// <summary>
        /// Only ForReturn and ForVoid get column-specific hints. Customer gives the customer-name
        /// text, Account # gives the customer-number text, and any other column, null included,
        /// gives the transaction-number text; every other recall type gets the generic search hint.
        /// </summary>
        public string SearchWatermark {
            get {
                if (((this.CurrentRecallType == RecallType.ForReturn) 
                            || (this.CurrentRecallType == RecallType.ForVoid))) {
                    if ((this.SelectedColunm == "Customer")) {
                        return UXResources.Control_TransactionRecallControl_Watermark_Search_Customer_Name;
                    }
                    if ((this.SelectedColunm == "Account #")) {
                        return UXResources.Control_TransactionRecallControl_Watermark_Search_Customer_Number;
                    }
                    return UXResources.Control_TransactionRecallControl_Watermark_Search_Transaction_Number;
                }
                return UXResources.Control_TransactionRecallControl_Watermark_Search;
            }
        }

        public ITransactionLookupModel SelectedRecallTransaction {
            get {
                return this._selectedRecallTransaction;
            }
            set {
                this._selectedRecallTransaction = value;
                this.NotifyPropertyChanged("SelectedRecallTransaction");
            }
        }

        public bool IsRecallTransactionOnHold {
            get {
                return (this.CurrentRecallType == RecallType.RecallFromHold);
            }
        }

        public bool IsTotalColumnVisible {
            get {
                return this._isTotalColumnVisible;
            }
            set {
                this._isTotalColumnVisible = value;
                this.NotifyPropertyChanged("IsTotalColumnVisible");
            }
        }

        public bool IsRecallOrder {
            get {
                return (this.CurrentRecallType == RecallType.RecallOrder);
            }
        }

        public RecallType CurrentRecallType {
            get {
                return this._currentRecallType;
            }
            // Also raises a change for IsRecallTransactionOnHold, because that property is
            // computed from this value.
            set {
                this._currentRecallType = value;
                this.NotifyPropertyChanged("CurrentRecallType");
                this.NotifyPropertyChanged("IsRecallTransactionOnHold");
            }
        }

        /// <summary>
        /// Raises no change notification; it only feeds the check in SearchTransactionByRecallType.
        /// </summary>
        public RecallType PreviousRecallType {
            get {
                return this._previousRecallType;
            }
            set {
                this._previousRecallType = value;
            }
        }

        public ObservableCollection<ITransactionLookupModel> TransactionCollectionRecall {
            get {
                return this._transactionCollectionRecall;
            }
            set {
                this._transactionCollectionRecall = value;
                this.NotifyPropertyChanged("TransactionCollectionRecall");
            }
        }

        public string SelectedColunm {
            get {
                return this._selectedColumn;
            }
            // The setter raises a change for SearchWatermark, since that text is computed from
            // this column.
            set {
                this._selectedColumn = value;
                this.NotifyPropertyChanged("SearchWatermark");
            }
        }

        public ObservableCollection<ITransactionLookupModel> TransactionCollectionRecallForHold {
            get {
                return this._transactionCollectionRecallForHold;
            }
            set {
                this._transactionCollectionRecallForHold = value;
                this.NotifyPropertyChanged("TransactionCollectionRecallForHold");
            }
        }

        /// <summary>
        /// Because this is async void, callers such as OnInit continue before the list arrives. Any
        /// exception, including the one thrown when Transaction is null, is caught and logged here
        /// rather than passed up, and IsBusy is reset on both paths.
        /// </summary>
        public async void Lookup(TransactionType transactionType) {
            try {
                this.IsBusy = true;
                this._transactionType = transactionType;
                this.SetTransactionTitle();
                if ((this.Transaction != null)) {
                    // The query runs on a thread-pool task so it does not block the calling
                    // thread; IsBusy stays true until it finishes.
                    await Task.Run(() => {
                        this.SearchTransactionByRecallType(transactionType);
                    });
                }
                else {
                    throw new Exception(SharedConstants.TRANSACTION_ACTION_TRANSACTIONNOTINITIALIZED_MESSAGE);
                }
                this.IsBusy = false;
            }
            catch (Exception ex) {
                Logger.WriteException(ex);
                this.IsBusy = false;
            }
        }

        /// <summary>
        /// The dialog closes with a true result before the selection is applied.
        /// SelectedRecallTransaction is read without a null check, so this step depends on
        /// OnCanExecuteOkCommand having required a selection.
        /// </summary>
        protected override void OnExecuteOkCommand(object parameter) {
            this.Close(true);
            if (this.TransactionViewModel.IsDashboardVisible) {
                this.TransactionViewModel.IsDashboardVisible = false;
            }
            // Every path first stores the lookup row on Transaction. Outside order search, recall
            // types other than ForReturn, ForVoid and RecallFromHold stop there.
            this.Transaction.SelectedRecallTransaction = this.SelectedRecallTransaction;
            if ((this.IsOrderSearch == false)) {
                IPurchaseHistory purchaseHistory = null;
                if ((this.CurrentRecallType == RecallType.ForReturn)) {
                    purchaseHistory = this.Transaction.PurchaseHistory_GetByTransactionNumber(this.SelectedRecallTransaction.TransactionNumber);
                    this.Transaction.Transaction_SelectTransactionOnRecallForReturn(purchaseHistory);
                }
                else {
                    if ((this.CurrentRecallType == RecallType.ForVoid)) {
                        purchaseHistory = this.Transaction.PurchaseHistory_GetByTransactionNumber(this.SelectedRecallTransaction.TransactionNumber);
                        this.Transaction.Transaction_SelectTransactionOnRecallForVoid(purchaseHistory);
                    }
                    else {
                        if ((this.CurrentRecallType == RecallType.RecallFromHold)) {
                            // A held sale is reloaded in full by its number. The comment and hold
                            // comment from the lookup row are copied onto it before it is
                            // selected, so the transaction receives the text shown in the list.
                            purchaseHistory = this.Transaction.PurchaseHistory_GetFullTransactionHoldByTransactionNumber(this.SelectedRecallTransaction.TransactionNumber);
                            purchaseHistory.Comment = this.SelectedRecallTransaction.Comment;
                            purchaseHistory.HoldComment = this.SelectedRecallTransaction.HoldComment;
                            this.Transaction.Transaction_SelectTransactionOnRecallFromHold(purchaseHistory);
                        }
                    }
                }
            }
            else {
                // In order search the row's TransactionNumber is used as the order ID, and the
                // type saved by Lookup decides how the order is loaded.
                IOrder order = this.Transaction.Order_GetByID(this.SelectedRecallTransaction.TransactionNumber);
                this.Transaction.Order_SelectOrderOnRecallForTransactionType(order, this._transactionType);
            }
            // Disposal is requested last, after Transaction has taken the selection.
            this.OnRequestDispose();
        }

        /// <summary>
        /// OK is enabled only when a row is selected and no search text is pending.
        /// SearchTransaction empties SearchCriteria after each search, so typing new text disables
        /// OK until that search runs or the text is cleared.
        /// </summary>
        protected override bool OnCanExecuteOkCommand(object parameter) {
            return (((this.SelectedRecallTransaction != null) 
                        && string.IsNullOrEmpty(this.SearchCriteria)));
        }

        /// <summary>
        /// Cancel works in two steps. With text in the box it only clears the text. With an empty
        /// or whitespace-only box it closes the dialog with a false result and hides the dashboard
        /// if it is shown.
        /// </summary>
        protected override void OnExecuteCancelCommand(object parameter) {
            if (string.IsNullOrWhiteSpace(this.SearchCriteria)) {
                this.Close(false);
                if (this.TransactionViewModel.IsDashboardVisible) {
                    this.TransactionViewModel.IsDashboardVisible = false;
                }
            }
            else {
                this.SearchCriteria = string.Empty;
            }
        }

        protected override void OnExecuteSearchCommand() {
            this.SearchRecallTransaction();
        }

        /// <summary>
        /// Uses IsNullOrEmpty, so whitespace-only text enables the command, but
        /// SearchRecallTransaction then skips the search.
        /// </summary>
        protected override bool OnCanExecuteSearchCommand() {
            return (string.IsNullOrEmpty(this.SearchCriteria) == false);
        }

        /// <summary>
        /// Runs the base clear step first, then reloads the list for the current mode using
        /// whatever SearchCriteria holds afterwards. IsBusy wraps the reload, which runs on the
        /// calling thread.
        /// </summary>
        protected override void OnExecuteClearSearchCommand() {
            this.IsBusy = true;
            base.OnExecuteClearSearchCommand();
            this.ClearSearchRecallCollection();
            this.IsBusy = false;
        }

        /// <summary>
        /// Expects an InitTransactionRecallControlArgs. Order matters here: CurrentRecallType is
        /// set before Lookup because SetTransactionTitle and the search both read it, and
        /// IsOrderSearch is true only for RecallOrder.
        /// </summary>
        protected override void OnInit(InitRHDialogArgument argument) {
            base.OnInit(argument);
            InitTransactionRecallControlArgs initTransactionRecallControlArgs = (argument as InitTransactionRecallControlArgs);
            this.IsOrderSearch = (initTransactionRecallControlArgs.RecallType == RecallType.RecallOrder);
            this.CurrentRecallType = initTransactionRecallControlArgs.RecallType;
            this.IsTotalColumnVisible = true;
            this.Lookup(initTransactionRecallControlArgs.TransactionType);
        }

        /// <summary>
        /// Follows the same branches as SearchTransactionByRecallType but reads the stored
        /// _transactionType. Outside order search, a recall type that is none of ForReturn, ForVoid
        /// or RecallFromHold leaves the list as it is.
        /// </summary>
        private void ClearSearchRecallCollection() {
            if ((this.IsOrderSearch == false)) {
                if (((this.CurrentRecallType == RecallType.ForReturn) 
                            || (this.CurrentRecallType == RecallType.ForVoid))) {
                    this.TransactionCollectionRecall = this.Transaction.Transaction_GetRecallTransactions(RecallSearchType.Transaction, this._transactionType, this.SearchCriteria);
                }
                else {
                    if ((this.CurrentRecallType == RecallType.RecallFromHold)) {
                        this.TransactionCollectionRecall = this.Transaction.Transaction_GetRecallTransactions(RecallSearchType.TransactionOnHold, this._transactionType, this.SearchCriteria);
                    }
                }
            }
            else {
                this.TransactionCollectionRecall = this.Transaction.Transaction_GetRecallTransactions(RecallSearchType.Order, this._transactionType, this.SearchCriteria);
            }
        }

        /// <summary>
        /// Non-sale types map straight to their own title. Sale picks a title from the recall type:
        /// for example, Sale with ForVoid gives the for-void title, while Sale with any other
        /// recall type, such as RecallOrder, keeps the title already set. Any type not listed falls
        /// to the sale title.
        /// </summary>
        private void SetTransactionTitle() {
            switch (this._transactionType) {
                case TransactionType.Workorder:
                    this.TransactionTitle = SharedConstants.TRANSACTION_RECALL_WORKORDER_CONTROLTITLE;
                    break;
                case TransactionType.Layaway:
                    this.TransactionTitle = SharedConstants.TRANSACTION_RECALL_LAYAWAY_CONTROLTITLE;
                    break;
                case TransactionType.Quote:
                    this.TransactionTitle = SharedConstants.TRANSACTION_RECALL_QUOTE_CONTROLTITLE;
                    break;
                case TransactionType.Backorder:
                    this.TransactionTitle = SharedConstants.TRANSACTION_RECALL_BACKORDER_CONTROLTITLE;
                    break;
                case TransactionType.Sale:
                    if ((this.CurrentRecallType == RecallType.ForReturn)) {
                        this.TransactionTitle = SharedConstants.TRANSACTION_RECALL_FORRETURN_CONTROLTITLE;
                    }
                    else {
                        if ((this.CurrentRecallType == RecallType.ForVoid)) {
                            this.TransactionTitle = SharedConstants.TRANSACTION_RECALL_FORVOID_CONTROLTITLE;
                        }
                        else {
                            if ((this.CurrentRecallType == RecallType.RecallFromHold)) {
                                this.TransactionTitle = SharedConstants.TRANSACTION_RECALL_FROMHOLD_CONTROLTITLE;
                            }
                        }
                    }
                    break;
                default:
                    this.TransactionTitle = SharedConstants.TRANSACTION_RECALL_SALE_CONTROLTITLE;
                    break;
            }
        }

        /// <summary>
        /// Loads the dialog's first list. ForReturn and ForVoid load sales, RecallFromHold loads
        /// held sales and order search loads orders, each filtered by SearchCriteria. This runs
        /// inside Lookup's background task.
        /// </summary>
        private void SearchTransactionByRecallType(TransactionType transactionType) {
            if ((this.IsOrderSearch == false)) {
                if (((this.CurrentRecallType == RecallType.ForReturn) 
                            || (this.CurrentRecallType == RecallType.ForVoid))) {
                    if (((this.TransactionCollectionRecall == null) 
                                || ((this.TransactionCollectionRecall.Any() == false) 
                                || ((this.PreviousRecallType != RecallType.ForReturn) 
                                || (this.PreviousRecallType != RecallType.ForVoid))))) {
                        this.TransactionCollectionRecall = this.Transaction.Transaction_GetRecallTransactions(RecallSearchType.Transaction, transactionType, this.SearchCriteria);
                    }
                }
                else {
                    if ((this.CurrentRecallType == RecallType.RecallFromHold)) {
                        this.TransactionCollectionRecall = this.Transaction.Transaction_GetRecallTransactions(RecallSearchType.TransactionOnHold, transactionType, this.SearchCriteria);
                    }
                }
            }
            else {
                this.TransactionCollectionRecall = this.Transaction.Transaction_GetRecallTransactions(RecallSearchType.Order, transactionType, this.SearchCriteria);
            }
            // Recording the type after the load lets the next call compare the old and new recall
            // types.
            this.PreviousRecallType = this.CurrentRecallType;
        }

        /// <summary>
        /// Whitespace-only text does nothing beyond toggling IsBusy.
        /// </summary>
        private void SearchRecallTransaction() {
            this.IsBusy = true;
            if ((string.IsNullOrWhiteSpace(this.SearchCriteria) == false)) {
                this.SearchTransaction();
            }
            this.IsBusy = false;
        }

        /// <summary>
        /// Unlike the first load, searches on sales pass SelectedColunm so the text is matched
        /// against the chosen column; order search uses its own order query.
        /// </summary>
        private void SearchTransaction() {
            if (this.IsOrderSearch) {
                this.TransactionCollectionRecall = this.Transaction.Order_GetOrderCollectionForRecall(this._transactionType, SearchCriteria);
            }
            else {
                if (((this.CurrentRecallType == RecallType.ForReturn) 
                            || (this.CurrentRecallType == RecallType.ForVoid))) {
                    this.TransactionCollectionRecall = this.Transaction.Transaction_GetRecallTransactions(RecallSearchType.Transaction, this._transactionType, this.SelectedColunm, this.SearchCriteria);
                }
                else {
                    if ((this.CurrentRecallType == RecallType.RecallFromHold)) {
                        this.TransactionCollectionRecall = this.Transaction.Transaction_GetRecallTransactions(RecallSearchType.TransactionOnHold, this._transactionType, this.SelectedColunm, this.SearchCriteria);
                    }
                }
            }
            // The text moves into Filter and the box is emptied. For example, searching for 1234
            // leaves Filter as 1234 and SearchCriteria empty, which enables OK and makes the next
            // Cancel close the dialog.
            this.Filter = this.SearchCriteria;
            this.SearchCriteria = "";
        }
    }
}
