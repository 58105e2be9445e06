/*
 * Exposes the customer, batch and item actions of the transaction screen as ICommand properties
 * that the view can bind to. Each property builds its command on first read from a private Execute
 * handler and, for most, a CanExecute predicate, then caches it in a backing field so later reads
 * return the same instance. The handlers turn the loosely typed command parameter into text or a
 * transaction item and hand the real work to the shared Transaction object, which raises events or
 * opens dialogs. Most handlers catch failures and store the message in LastCommandErrorMessage
 * instead of letting them propagate. Many predicates read Transaction state such as the attached
 * customer, the selected items and offline mode, so their answers change as that state changes.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using SelneRia.POS.Core.Shared;
using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Commands;
using SelneRia.POS.Core.Shared.Contracts.ViewModels;
using System.ComponentModel.Composition;
using SelneRia.POS.Core.BaseDialogs;
using SelneRia.POS.Core.Shared.Enumerations;
using SelneRia.POS.Core;
using System.ComponentModel;
using MELDADEX.ProdLicense.Rules;

namespace SelneRia.POS.Models.TransactionView
{
    public partial class TransactionViewModel : BaseViewModel, ITransactionViewModel
    {
        #region Item

        #region ·Commands·

        /// <summary>
        /// Backing field for Item_AddCommentCommand; it stays null until that property is first
        /// read, which then stores the RelayCommand here.
        /// </summary>
        private ICommand _itemAddCommentCommand;

        /// <summary>
        /// Resolves a customer from the command parameter. A non-empty parameter is first tried
        /// with Customer_Add(text, true). A dialog opens when that returns null, or when the
        /// parameter is null or empty and no add is attempted, and it receives the same text. For
        /// example, "1001" that matches no customer opens the find or lookup dialog with "1001",
        /// and a null parameter opens it with an empty string.
        /// </summary>
        private void CustomerLookup(object parameter)
        {
            try
            {
                ICustomer customer = null;

                // ToString on a non-null parameter means numbers or other objects are accepted as
                // text, not only strings.
                string strParam = parameter != null ? parameter.ToString() : String.Empty;

                if (!String.IsNullOrEmpty(strParam))
                    customer = Transaction.Customer_Add(strParam, true);

                if (customer == null)
                {
                    // The configuration flag chooses which dialog event is raised; both receive
                    // the parameter text.
                    if (Transaction.Configuration.ConfigurationOptions.Customer_AlwaysDisplayFindWindowsForCustomer) 
                    {
                        Transaction.OnCustomerEvent_InvokeFindDialog(strParam);
                    }
                    else
                    {
                        Transaction.OnCustomerEvent_InvokeLookupDialog(strParam, false);
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors from the add or the dialog calls do not leave the command; the message is
                // kept in LastCommandErrorMessage for the view.
                LastCommandErrorMessage = ex.Message;
            }
        }

        /// <summary>
        /// Always true, so the bound control stays enabled whatever the parameter or transaction
        /// state.
        /// </summary>
        private bool CanExecuteCustomerLookup(object parameter)
        {
            return true;
        }
        #endregion

        #region ·Fields·

        /// <summary>
        /// Backing fields for the item commands. Each is filled once by its property getter and
        /// reused on every later read, so all bindings share one command instance.
        /// </summary>
        private ICommand _itemDuplicateCommand;
        private ICommand _itemInvokeMultiplyCommand;
        private ICommand _itemAddTestItemCommand;
        private ICommand _ItemAddCommand;
        private ICommand _itemDeleteCommand;
        private ICommand _itemIncrementQuantityCommand;
        private ICommand _itemDecrementQuantityCommand;
        private ICommand _item_InvokeItemActionsDialogCommand;
        private ICommand _item_InvokeItemPriceCheckerDialogCommand;

        #endregion

        #region ·Commands·

        /// <summary>
        /// Filled on first read of Item_LookupCommand; the two fields below serve the matrix and
        /// department/category lookups in the same way.
        /// </summary>
        private ICommand _itemLookupCommand;

        private ICommand _itemLookupMatrixCommand;

        private ICommand _itemLookupCategoryCommand;

        #endregion

        #endregion

        #region ·Customer Commands·

        /// <summary>
        /// Builds the RelayCommand on first access and returns the cached instance afterwards, so
        /// bindings and their CanExecute subscriptions stay tied to one object.
        /// </summary>
        public ICommand Customer_AddCommand
        {
            get
            {
                if (_customerAddCommand == null)
                    _customerAddCommand = new RelayCommand(param => CustomerAdd(param), param => CanExecuteCustomerAdd(param));

                return _customerAddCommand;
            }
        }

        /// <summary>
        /// Adds a customer by the parameter text. Unlike CustomerLookup, no dialog opens when the
        /// parameter is empty; only the account-number error message is set. The result of
        /// Customer_Add is not inspected, so an account number that matches nobody opens nothing
        /// here.
        /// </summary>
        private void CustomerAdd(object parameter)
        {
            try
            {
                string strParam = parameter != null ? parameter.ToString() : String.Empty;

                if (!String.IsNullOrEmpty(strParam))
                    Transaction.Customer_Add(strParam, true);
                else
                    LastCommandErrorMessage = SharedConstants.CUSTOMER_ACTION_ACCOUNTNUMBERNULLOREMPTY_MESSAGE;
            }
            catch (Exception ex)
            {
                LastCommandErrorMessage = ex.Message;
            }
        }

        private bool CanExecuteCustomerAdd(object parameter)
        {
            return true;
        }

        private ICommand _customerAddCommand;

        public ICommand Customer_ClearCommand
        {
            get
            {
                if (_customerClearCommand == null)
                    _customerClearCommand = new RelayCommand(param => CustomerClear(param), param => CanExecuteCustomerClear(param));

                return _customerClearCommand;
            }
        }

        /// <summary>
        /// Calls Customer_Clear without its own check and relies on CanExecuteCustomerClear to keep
        /// the control disabled while no customer is attached.
        /// </summary>
        private void CustomerClear(object parameter)
        {
            try
            {
                Transaction.Customer_Clear();
            }
            catch (Exception ex)
            {
                LastCommandErrorMessage = ex.Message;
            }
        }

        private bool CanExecuteCustomerClear(object parameter)
        {
            // Enabled only while a customer is attached to the transaction.
            return Transaction.Customer != null;
        }

        private ICommand _customerClearCommand;

        public ICommand Customer_NewCommand
        {
            get
            {
                if (_customerNewCommand == null)
                    _customerNewCommand = new RelayCommand(param => CustomerNew(param), param => CanExecuteCustomerNew(param));

                return _customerNewCommand;
            }
        }

        /// <summary>
        /// Starts a new customer. When one is already attached the user must confirm, and the
        /// prompt's default button is No, so accepting the default or answering No leaves the
        /// transaction unchanged. With no customer attached the prompt is skipped and
        /// OnCustomerEvent_New runs directly.
        /// </summary>
        private void CustomerNew(object parameter)
        {
            try
            {
                if (Transaction.Customer != null &&
                    SelvaRel.Show(Resources.Strings.CUSTOMER_ADD_PROMT,
                                        SharedConstants.GLOBAL_RMHPOS_TITLE,
                                        MessageBoxButton.YesNo,
                                        MessageBoxImage.Warning,
                                        MessageBoxResult.No) == MessageBoxResult.No)
                {
                    return;
                }

                Transaction.OnCustomerEvent_New();
            }
            catch (Exception ex)
            {
                LastCommandErrorMessage = ex.Message;
            }
        }

        private bool CanExecuteCustomerNew(object parameter)
        {
            // Both the configuration flag and online mode are required; while offline the command
            // is disabled even if new customers are allowed.
            return Transaction.Configuration.ConfigurationOptions.Customer_AllowNewCustomerInPOS &&
                !Transaction.IsOfflineMode ;
        }

        private ICommand _customerNewCommand;

        public ICommand Customer_EditCommand
        {
            get
            {
                if (_customerEditCommand == null)
                    _customerEditCommand = new RelayCommand(param => CustomerEdit(param), param => CanExecuteCustomerEdit(param));

                return _customerEditCommand;
            }
        }

        /// <summary>
        /// Opens the customer editor. The handler still shows a message when no customer is
        /// attached, because Execute can run without CanExecute having been consulted.
        /// </summary>
        private void CustomerEdit(object parameter)
        {
            try
            {
                if (Transaction.Customer == null)
                {
                    SelvaRel.Show(SharedConstants.CUSTOMER_ACTION_SELECTCUSTOMERTOEDIT_PROMPT,
                                        SharedConstants.GLOBAL_RMHPOS_TITLE,
                                        MessageBoxButton.OK);
                }
                else
                {
                    // The customer is re-read by ID through Customer_Get, and that result, not the
                    // attached Transaction.Customer object, is handed to the edit event.
                    ICustomer customerToEdit = Transaction.Customer_Get(Transaction.Customer.ID);
                    Transaction.OnCustomerEvent_Edit(customerToEdit);
                }
            }
            catch (Exception ex)
            {
                LastCommandErrorMessage = ex.Message;
            }
        }

        private bool CanExecuteCustomerEdit(object parameter)
        {
            // A customer ID of 0 disables editing, as do offline mode and having no customer at
            // all.
            return Transaction.Customer != null && 
                Transaction.Customer.ID != 0 &&
                !Transaction.IsOfflineMode;
        }

        private ICommand _customerEditCommand;

        public ICommand Customer_DisplayHistoryCommand
        {
            get
            {
                if (_customerDisplayHistoryCommand == null)
                    _customerDisplayHistoryCommand = new RelayCommand(param => CustomerDisplayHistory(param),
                        param => CanExecuteCustomerDisplayHistory(param));

                return _customerDisplayHistoryCommand;
            }
        }

        /// <summary>
        /// Follows the fetch-by-ID pattern of CustomerEdit before raising the history event. The
        /// existing comments below cover the two values copied from the attached customer onto the
        /// fetched one.
        /// </summary>
        private void CustomerDisplayHistory(object parameter)
        {
            try
            {
                if (Transaction.Customer == null)
                {
                    SelvaRel.Show(SharedConstants.CUSTOMER_ACTION_SELECTCUSTOMERTOEDIT_PROMPT,
                                        SharedConstants.GLOBAL_RMHPOS_TITLE,
                                        MessageBoxButton.OK);
                }
                else
                {
                    ICustomer customerToEdit = Transaction.Customer_Get(Transaction.Customer.ID);

                    // pass the AR flag on so the history shows the AR customer's details
                    customerToEdit.IsARCustomer = Transaction.Customer.IsARCustomer;

                    // set account id to display ar customer details
                    customerToEdit.AccountID = this.Transaction.Customer.AccountID;

                    Transaction.OnCustomerEvent_DisplayHistory(customerToEdit);
                }
            }
            catch (Exception ex)
            {
                LastCommandErrorMessage = ex.Message;
            }
        }

        private bool CanExecuteCustomerDisplayHistory(object parameter)
        {
            // The same three conditions as CanExecuteCustomerEdit: an attached customer, a
            // non-zero ID and online mode.
            return Transaction.Customer != null && Transaction.Customer.ID != 0 && !Transaction.IsOfflineMode;
        }

        private ICommand _customerDisplayHistoryCommand;

        public ICommand Customer_SelectShippingAddressCommand
        {
            get
            {
                if (_customerSelectShippingAddressCommand == null)
                    _customerSelectShippingAddressCommand =
                        new RelayCommand(param => CustomerSelectShippingAddress(param),
                                            param => CanExecuteCustomerSelectShippingAddress(param));

                return _customerSelectShippingAddressCommand;
            }
        }

        /// <summary>
        /// Passes the attached customer to the shipping-address dialog event without checking it;
        /// the null guard lives only in CanExecuteCustomerSelectShippingAddress.
        /// </summary>
        private void CustomerSelectShippingAddress(object parameter)
        {
            try
            {
                Transaction.OnCustomerEvent_InvokeSelectShippingAddressDialog(Transaction.Customer);
            }
            catch (Exception ex)
            {
                LastCommandErrorMessage = ex.Message;
            }
        }

        /// <summary>
        /// Determines if select shipping address can be executed
        /// </summary>
        /// <param name="parameter">The command parameter</param>
        /// <returns>Returns true if the selected shipping address command can be executed otherwise returns false</returns>
        private bool CanExecuteCustomerSelectShippingAddress(object parameter)
        {
            return Transaction != null && Transaction.Customer != null;
        }

        private ICommand _customerSelectShippingAddressCommand;

        public ICommand Customer_ClearShippingAddressCommand
        {
            get
            {
                if (_customerClearShippingAddressCommand == null)
                    _customerClearShippingAddressCommand =
                        new RelayCommand(param => CustomerClearShippingAddress(param),
                                            param => CanExecuteCustomerClearShippingAddress(param));

                return _customerClearShippingAddressCommand;
            }
        }

        private void CustomerClearShippingAddress(object parameter)
        {
            try
            {
                // Customer_RemoveShipTo takes no customer argument, so it acts on whatever
                // customer the transaction currently holds.
                Transaction.Customer_RemoveShipTo();
            }
            catch (Exception ex)
            {
                LastCommandErrorMessage = ex.Message;
            }
        }

        /// <summary>
        /// Determines if clear shipping address can be executed
        /// </summary>
        /// <param name="parameter">The command parameter</param>
        /// <returns>Retuns true if the clear shipping address command can be executed otherwise returns false</returns>
        private bool CanExecuteCustomerClearShippingAddress(object parameter)
        {
            return Transaction != null && Transaction.Customer != null;
        }

        private ICommand _customerClearShippingAddressCommand;

        /// <summary>
        /// Handles AR customer payment on account command in POS
        /// </summary>
        public ICommand Customer_PaymentOnAccountCommand
        {
            get
            {
                // Created on first access and cached, like the other command properties in this
                // class.
                if (this._customerPaymentOnAccountCommand == null)
                {
                    _customerPaymentOnAccountCommand =
                        new RelayCommand(param => CustomerPaymentOnAccount(param),
                        param => CanExecuteCustomerPaymentOnAccount(param));
                }

                return this._customerPaymentOnAccountCommand;
            }
        }

        void CustomerPaymentOnAccount(object parameter)
        {
            try
            {
                // Payment on account is requested for the attached customer; any failure message
                // goes to LastCommandErrorMessage.
                Transaction.Customer_PaymentOnAccount(Transaction.Customer);
            }
            catch (Exception ex)
            {
                LastCommandErrorMessage = ex.Message;
            }
        }

        bool CanExecuteCustomerPaymentOnAccount(object parameter)
        {
            // Requires an attached customer flagged as an AR customer and online mode; a customer
            // that is not AR keeps the command disabled.
            return Transaction != null && Transaction.Customer != null && Transaction.Customer.IsARCustomer && !Transaction.IsOfflineMode;
        }

        public ICommand CustomerItemSalesHistoryCommand
        {
            get
            {
                if (this.customerItemSalesHistoryCommand == null)
                    customerItemSalesHistoryCommand =
                        new RelayCommand(param => ExecuteCustomerItemSalesHistoryCommand(param),
                        param => CanExecuteCustomerItemSalesHistoryCommand(param));

                return this.customerItemSalesHistoryCommand;
            }
        }

        /// <summary>
        /// Has no try/catch, so an exception raised while opening the item sales history dialog
        /// leaves Execute instead of being stored in LastCommandErrorMessage.
        /// </summary>
        void ExecuteCustomerItemSalesHistoryCommand(object parameter)
        {
            Transaction.OnItemEvent_InvokeCustomerItemSaleHistoryDialog();
        }

        bool CanExecuteCustomerItemSalesHistoryCommand(object parameter)
        {
            // Always enabled, with or without an attached customer.
            return true;
        }

        #endregion

        #region ·Batch Commands·

        public ICommand Batch_PerformBlindCloseoutCommand
        {
            get
            {
                if (this._performBlindCloseoutCommand == null)
                    _performBlindCloseoutCommand =
                        new RelayCommand(param => ExecutePerformBlindCloseoutCommand(param),
                        param => CanExecutePerformBlindCloseoutCommand(param));

                return this._performBlindCloseoutCommand;
            }
        }

        /// <summary>
        /// Each batch handler repeats the offline check from its CanExecute, so a direct Execute
        /// call while offline does nothing and shows no message.
        /// </summary>
        void ExecutePerformBlindCloseoutCommand(object parameter)
        {
            if (!Transaction.IsOfflineMode)
            {
                try
                {
                    Transaction.Batch_PerformBlindCloseout();
                }
                catch (Exception ex)
                {
                    LastCommandErrorMessage = ex.Message;
                }
            }
        }

        bool CanExecutePerformBlindCloseoutCommand(object parameter)
        {
            // The blind closeout is enabled only while the transaction is online.
            return !Transaction.IsOfflineMode;
        }

        #region ·Enter Opening Amounts Command

        public ICommand Batch_EnterOpeningAmountsCommand
        {
            get
            {
                if (this.enterOpeningAmountsCommand == null)
                    enterOpeningAmountsCommand =
                        new RelayCommand(param => ExecuteEnterOpeningAmounts(param),
                        param => CanExecuteEnterOpeningAmounts(param));

                return this.enterOpeningAmountsCommand;
            }
        }

        /// <summary>
        /// Follows the same pattern as the blind closeout: skipped while offline, with failures
        /// stored in LastCommandErrorMessage.
        /// </summary>
        void ExecuteEnterOpeningAmounts(object parameter)
        {
            if (!Transaction.IsOfflineMode)
            {
                try
                {
                    Transaction.Batch_InvokeEnterOpeningAmount();
                }
                catch (Exception ex)
                {
                    LastCommandErrorMessage = ex.Message;
                }
            }
        }

        bool CanExecuteEnterOpeningAmounts(object parameter)
        {
            return !Transaction.IsOfflineMode;
        }
        #endregion

        #region ·Enter Closing Amounts Command
        public ICommand Batch_EnterClosingAmountsCommand
        {
            get
            {
                if (this.closingAmountsCommand == null)
                    closingAmountsCommand =
                        new RelayCommand(param => ExecuteEnterClosingAmounts(param),
                        param => CanExecuteEnterClosingAmounts(param));

                return this.closingAmountsCommand;
            }
        }

        /// <summary>
        /// Mirrors the opening-amounts handler for closing amounts.
        /// </summary>
        void ExecuteEnterClosingAmounts(object parameter)
        {
            if (!Transaction.IsOfflineMode)
            {
                try
                {
                    Transaction.Batch_InvokeEnterClosingAmount();
                }
                catch (Exception ex)
                {
                    LastCommandErrorMessage = ex.Message;
                }
            }
        }

        bool CanExecuteEnterClosingAmounts(object parameter)
        {
            return !Transaction.IsOfflineMode;
        }
        #endregion

        #region ·Close Batch Command
        public ICommand Batch_CloseCommand
        {
            get
            {
                if (this.closeBatchCommand == null)
                    closeBatchCommand =
                        new RelayCommand(param => ExecuteCloseBatchCommand(param),
                        param => CanExecuteCloseBatch(param));

                return this.closeBatchCommand;
            }
        }

        /// <summary>
        /// Closing a batch is a three-step sequence. Transaction_CancelTransaction(false) must
        /// return true first, then the user must answer Yes to the close prompt, and only then is
        /// Batch_Close called on BatchCurrent. A false result from the first step ends the command
        /// quietly, before any prompt.
        /// </summary>
        void ExecuteCloseBatchCommand(object parameter)
        {
            if (!Transaction.IsOfflineMode)
            {
                bool _action_Result = Transaction.Transaction_CancelTransaction(false);
                if (_action_Result)
                {
                    if (SelvaRel.Show(SharedConstants.BATCH_ACTION_WANTTOCLOSEBATCH_PROMPT,
                        SharedConstants.GLOBAL_RMHPOS_TITLE,
                        MessageBoxButton.YesNo,
                        MessageBoxImage.Question) == MessageBoxResult.No)
                    {
                        return;
                    }

                    // A false return from Batch_Close is turned into an exception with the
                    // cannot-close message. This handler has no catch, so the exception leaves
                    // Execute rather than landing in LastCommandErrorMessage.
                    if (!Transaction.Batch_Close(Transaction.BatchCurrent))
                        throw new Exception(SharedConstants.TRANSACTION_ACTION_CANNOTCLOSEBATCH_MESSAGE);
                }
            }
        }

        bool CanExecuteCloseBatch(object parameter)
        {
            return !Transaction.IsOfflineMode;
        }
        #endregion

        #region ·View XReport Command
        public ICommand Batch_ViewXReportCommand
        {
            get
            {
                if (this.xReportViewCommand == null)
                    xReportViewCommand =
                        new RelayCommand(param => ExecuteViewXReport(param),
                        param => CanExecuteViewXReport(param));

                return this.xReportViewCommand;
            }
        }

        void ExecuteViewXReport(object parameter)
        {
            if (!Transaction.IsOfflineMode)
            {
                try
                {
                    // The report itself comes from Batch_ViewXReport; this handler only guards
                    // offline mode and records failures.
                    Transaction.Batch_ViewXReport();
                }
                catch (Exception ex)
                {
                    LastCommandErrorMessage = ex.Message;
                }
            }
        }

        bool CanExecuteViewXReport(object parameter)
        {
            // Requires the Supervisor privilege, checked through Security with a null cashier
            // argument, as well as online mode. The security check runs each time the command's
            // CanExecute is queried.
            return Security.Security_GetPermissionByUserPrivileges(UserPrivilegesEnum.Supervisor, (ICashier)null) && !Transaction.IsOfflineMode;
        }
        #endregion

        #endregion

        #region ·Item Commands·

        #region ·Update Comment·

        public ICommand Item_AddCommentCommand
        {
            get
            {
                if (_itemAddCommentCommand == null)
                    _itemAddCommentCommand =
                        new RelayCommand(param => ItemAddComment(param),
                        param => CanExecuteItemAddComment(param));

                return _itemAddCommentCommand;
            }
        }

        /// <summary>
        /// Handling depends on the parameter. Null or a blank string opens the comment dialog,
        /// non-blank text is added directly to the selected item, and any other type does nothing.
        /// For example, "gift wrap" becomes the item's comment while "   " opens the dialog. With
        /// no selected item the method returns before any of this.
        /// </summary>
        private void ItemAddComment(object parameter)
        {
            try
            {
                if (Transaction.SelectedItem == null)
                    return;

                // A null parameter is not a String, so the block below is skipped and the dialog
                // opens only once.
                if (parameter == null)
                {
                    this.Transaction.OnItemEvent_InvokeApplyItemComment();
                }

                if (parameter is String)
                {
                    if (string.IsNullOrWhiteSpace(parameter as String))
                    {
                        this.Transaction.OnItemEvent_InvokeApplyItemComment();
                    }
                    else
                    {
                        this.Transaction.TransactionItem_CommentAdd(Transaction.SelectedItem, parameter as String);
                    }
                }


            }
            catch (Exception ex)
            {
                LastCommandErrorMessage = ex.Message;
            }
        }

        private bool CanExecuteItemAddComment(object parameter)
        {
            // Enabled only while an item is selected, matching the early return in ItemAddComment.
            return Transaction.SelectedItem != null;
        }

        #endregion

        #region ·Item Duplicate·

        public ICommand Item_DuplicateCommand
        {
            get
            {
                if (_itemDuplicateCommand == null)
                    _itemDuplicateCommand =
                        new RelayCommand(param => ItemDuplicate(param),
                        param => CanExecuteItemDuplicate(param));

                return _itemDuplicateCommand;
            }
        }

        private void ItemDuplicate(object parameter)
        {
            try
            {
                // A string parameter duplicates the sale item with that lookup code. Only a
                // non-string parameter duplicates the selected item.
                if (parameter is string)
                {
                    Transaction.TransactionItem_Duplicate(parameter as string);
                }
                else if (Transaction.SelectedItem != null)
                {
                    Transaction.TransactionItem_Duplicate(Transaction.SelectedItem);
                }
            }
            catch (Exception ex)
            {
                LastCommandErrorMessage = ex.Message;
            }
        }

        /// <summary>
        /// Requires a selected item even when the parameter is a lookup code, so duplicating by
        /// code is disabled while nothing is selected.
        /// </summary>
        private bool CanExecuteItemDuplicate(object parameter)
        {
            return Transaction.SelectedItem != null;
        }

        #endregion

        #region ·Mulyiply Item·

        public ICommand Item_InvokeMultiplyCommand
        {
            get
            {
                if (_itemInvokeMultiplyCommand == null)
                    _itemInvokeMultiplyCommand = new DelegateCommand<object>(param => ItemInvokeMultiply(param), param => CanExecuteItemInvokeMultiply(param));

                return _itemInvokeMultiplyCommand;
            }
        }

        /// <summary>
        /// Handles the multiply key. When OnItemEvent_ActionMultiple returns false, the text in
        /// CodeInput with every "*" removed is parsed as the quantity factor, so "3" or "3*" stores
        /// 3 in Item_QuantityMultiply. When it returns true, a "*" is appended to CodeInput and the
        /// multiply is reported as cancelled.
        /// </summary>
        private void ItemInvokeMultiply(object parameter)
        {
            try
            {
                // Ignored entirely while IsBusy is set, so neither branch below runs.
                if (IsBusy) return;

                if (!this.Transaction.OnItemEvent_ActionMultiple())
                {
                    double _multiplyFactor = 0;
                    // Text that does not parse, such as "abc", stores no factor, but CodeInput is
                    // still cleared and the view refocused below.
                    if (double.TryParse(CodeInput.Replace("*", string.Empty), out _multiplyFactor))
                    {
                        // A negative factor such as -2 is accepted only if
                        // CheckPermissionByUserPrivilegesForRecallTransaction passes. Otherwise a
                        // warning is shown and the method returns before clearing CodeInput or
                        // refocusing.
                        if (_multiplyFactor < 0 && !CheckPermissionByUserPrivilegesForRecallTransaction())
                        {
                            SelvaRel.Show(Resources.Strings.DO_NOT_ALLOW_TO_RETURN_OR_VOID_ENTRIES_FROM_TRANSACTION,
                                Resources.Strings.GLOBAL_RMHPOS_TITLE, MessageBoxButton.OK, MessageBoxImage.Warning);
                            return;
                        }
                        Transaction.Item_QuantityMultiply = _multiplyFactor;
                    }

                    // Clearing the input and refocusing the view run after both a stored factor
                    // and an unparseable one.
                    this.CodeInput = string.Empty;
                    TransactionView_Focus();
                }
                else
                {
                    this.CodeInput += "*";
                    this.Transaction.OnItemEvent_CancelledMultiply();

                }
            }
            catch (Exception ex)
            {
                LastCommandErrorMessage = ex.Message;
            }
        }

        private bool CanExecuteItemInvokeMultiply(object parameter)
        {
            return true;
        }

        #endregion

        #region ·Add Test Item·

        public ICommand Item_AddTestItemCommand
        {
            get
            {
                if (_itemAddTestItemCommand == null)
                    _itemAddTestItemCommand = new RelayCommand(param => ItemAddTest(param), param => CanExecuteItemAddTest(param));

                return _itemAddTestItemCommand;
            }
        }

        /// <summary>
        /// Delegates to TransactionItem_AddTestItem; the command is always enabled and ignores its
        /// parameter.
        /// </summary>
        private void ItemAddTest(object parameter)
        {
            try
            {
                Transaction.TransactionItem_AddTestItem();
            }
            catch (Exception ex)
            {
                LastCommandErrorMessage = ex.Message;
            }
        }

        private bool CanExecuteItemAddTest(object parameter)
        {
            return true;
        }
        #endregion

        #region ·Add Item·

        public ICommand Item_AddCommand
        {
            get
            {
                if (_ItemAddCommand == null)
                    _ItemAddCommand = new RelayCommand(param => ItemAdd(param), param => CanExecuteItemAdd(param));

                return _ItemAddCommand;
            }
        }

        /// <summary>
        /// Adds one unit of the item whose code is the parameter text; the quantity is always 1. A
        /// null or empty parameter only sets the lookup-code error message.
        /// </summary>
        private void ItemAdd(object parameter)
        {
            try
            {
                string strParam = string.Empty;

                if (parameter != null)
                    strParam = parameter.ToString();

                if (!String.IsNullOrEmpty(strParam))
                    Transaction.TransactionItem_Add(strParam, 1);
                else
                    LastCommandErrorMessage = SharedConstants.ITEM_ACTION_ILCISNULLOREMPTY_MESSAGE;
            }
            catch (Exception ex)
            {
                LastCommandErrorMessage = ex.Message;
            }
        }

        private bool CanExecuteItemAdd(object parameter)
        {
            return true;
        }

        #endregion

        #region ·Delete Item·

        public ICommand Item_DeleteCommand
        {
            get
            {
                if (_itemDeleteCommand == null)
                    _itemDeleteCommand = new DelegateCommand<object>(param => ItemDelete(param), param => CanExecuteItemDelete(param));

                return _itemDeleteCommand;
            }
        }

        /// <summary>
        /// Deletion accepts three parameter forms. A transaction item removes that item, a string
        /// removes by lookup code, and anything else, including null, removes every currently
        /// selected item. ToList passes a snapshot of the selection rather than the selection
        /// collection itself.
        /// </summary>
        private void ItemDelete(object parameter)
        {
            try
            {
                // The CanExecute check is repeated here, so a direct Execute call with an item or
                // code not in the transaction sets the cannot-delete message instead of calling a
                // remove method.
                if (CanExecuteItemDelete(parameter))
                {
                    if (parameter is ITransactionItem)
                    {
                        Transaction.TransactionItem_Remove(parameter as ITransactionItem);
                    }
                    else if (parameter is string)
                    {
                        Transaction.TransactionItem_Remove(parameter as string);
                    }
                    else
                    {
                        Transaction.TransactionItems_Remove(Transaction.SelectedItems.ToList());
                    }

                }
                else
                {
                    LastCommandErrorMessage = SharedConstants.TRANSACTION_ACTION_CANNOTDELETETHISITEM_MESSAGE;
                }
            }
            catch (Exception ex)
            {
                LastCommandErrorMessage = ex.Message;
            }
        }

        private bool CanExecuteItemDelete(object parameter)
        {
            return CheckIfItemBelongsToTransaction(parameter);
        }

        /// <summary>
        /// Returns true for an item contained in TransactionItemCollection and for a string equal
        /// to some item's ItemLookupCode. The == comparison is case-sensitive, so "abc" does not
        /// match "ABC". Any other parameter passes when multiple selection is flagged or at least
        /// one item is selected; a null parameter with an empty selection returns false.
        /// </summary>
        private bool CheckIfItemBelongsToTransaction(object parameter)
        {
            if (parameter is ITransactionItem)
            {
                return Transaction.TransactionItemCollection.Contains(parameter as ITransactionItem);
            }
            else if (parameter is string)
            {
                var item = Transaction.TransactionItemCollection.FirstOrDefault(x => x.ItemLookupCode == parameter.ToString());

                return item != null;
            }
            else if (Transaction.IsMultipleSelectedItems || Transaction.SelectedItems.Count > 0)
            {
                return true;
            }

            return false;

        }

        #endregion

        #region ·Increment Item Quantity·

        public ICommand Item_IncrementQuantityCommand
        {
            get
            {
                if (_itemIncrementQuantityCommand == null)
                    _itemIncrementQuantityCommand =
                        new RelayCommand(param => ItemIncrementQuantity(param),
                        param => CanExecuteItemIncrementQuantity(param));

                return _itemIncrementQuantityCommand;
            }
        }

        /// <summary>
        /// The parameter must be a transaction item; a string code or null sets the cannot-increase
        /// message instead. Unlike deletion, the item is not checked against the transaction's
        /// collection here.
        /// </summary>
        private void ItemIncrementQuantity(object parameter)
        {
            try
            {
                if (CanExecuteItemIncrementQuantity(parameter))
                {
                    Transaction.TransactionItem_IncrementQuantity(parameter as ITransactionItem);
                }
                else
                {
                    LastCommandErrorMessage = SharedConstants.TRANSACTION_ACTION_CANNOTINCREASEITEMQUANTITY_MESSAGE;
                }
            }
            catch (Exception ex)
            {
                LastCommandErrorMessage = ex.Message;
            }
        }

        private bool CanExecuteItemIncrementQuantity(object parameter)
        {
            return parameter != null && parameter is ITransactionItem;
        }

        #endregion

        #region ·Decrement Item Quantity·
        public ICommand Item_DecrementQuantityCommand
        {
            get
            {
                if (_itemDecrementQuantityCommand == null)
                    _itemDecrementQuantityCommand =
                        new RelayCommand(param => ItemDecrementQuantity(param),
                        param => CanExecuteItemDecrementQuantity(param));

                return _itemDecrementQuantityCommand;
            }
        }

        /// <summary>
        /// Mirrors ItemIncrementQuantity: only a transaction item parameter is accepted, and
        /// anything else sets the cannot-decrease message.
        /// </summary>
        private void ItemDecrementQuantity(object parameter)
        {
            try
            {
                if (CanExecuteItemDecrementQuantity(parameter))
                {
                    Transaction.TransactionItem_DecrementQuantity(parameter as ITransactionItem);
                }
                else
                {
                    LastCommandErrorMessage = SharedConstants.TRANSACTION_ACTION_CANNOTDECREASEINTEMQUANTITY_MESSAGE;
                }
            }
            catch (Exception ex)
            {
                LastCommandErrorMessage = ex.Message;
            }
        }

        private bool CanExecuteItemDecrementQuantity(object parameter)
        {
            return parameter != null && parameter is ITransactionItem;
        }

        #endregion

        #region ·Invoke Item Action Dialog·

        public ICommand Item_InvokeItemActionsDialogCommand
        {
            get
            {
                // Built without a CanExecute predicate, so the control is never disabled. The
                // permission check runs inside the handler and answers with a warning instead.
                if (_item_InvokeItemActionsDialogCommand == null)
                    _item_InvokeItemActionsDialogCommand =
                        new RelayCommand(param => ItemInvokeItemActionsDialog(param));
                return _item_InvokeItemActionsDialogCommand;
            }
        }

        /// <summary>
        /// DoNotAllowToAccessTheActionButton is a nullable flag on the cashier: null or false
        /// allows access and true denies it. With no cashier on the transaction, access is denied.
        /// </summary>
        private bool CanExecuteItemInvokeItemActionsDialog(object obj)
        {
            if (this.Transaction.Cashier != null)
            {
                if (this.Transaction.Cashier.DoNotAllowToAccessTheActionButton != null)
                    return !(bool)this.Transaction.Cashier.DoNotAllowToAccessTheActionButton;

                return true;
            }
            else
                return false;
        }

        private void ItemInvokeItemActionsDialog(object parameter)
        {
            if (!CanExecuteItemInvokeItemActionsDialog(parameter))
            {
                SelvaRel.Show(SharedConstants.ITEM_ACTION_NOTALLOWED_PROMPT, SharedConstants.GLOBAL_RMHPOS_TITLE,
                    MessageBoxButton.OK,
                    MessageBoxImage.Warning);
                return;
            }

            try
            {
                // A transaction item parameter becomes the selection before the dialog opens, so
                // the dialog and the transaction refer to the same item. A null parameter reuses
                // the current selection; any other type, or null with nothing selected, does
                // nothing.
                if (parameter is ITransactionItem)
                {
                    Transaction.SelectedItem = parameter as ITransactionItem;
                    Transaction.OnItemEvent_InvokeItemActionsDialog(Transaction.SelectedItem);
                }
                else if (parameter == null && Transaction.SelectedItem != null)
                {
                    Transaction.OnItemEvent_InvokeItemActionsDialog(Transaction.SelectedItem);
                }
            }
            catch (Exception ex)
            {
                LastCommandErrorMessage = ex.Message;
            }
        }

        #endregion

        #region ·Invoke Item Price Checker Dialog·

        public ICommand Item_InvokeItemPriceCheckerDialogCommand
        {
            get
            {
                if (_item_InvokeItemPriceCheckerDialogCommand == null)
                    _item_InvokeItemPriceCheckerDialogCommand =
                        new RelayCommand(param => ItemInvokeItemPriceCheckerDialog(param));
                return _item_InvokeItemPriceCheckerDialogCommand;
            }
        }

        /// <summary>
        /// The parameter only decides whether the price checker shows on the net display. "on" in
        /// any letter case enables it, and any other text or null disables it. The dialog event
        /// fires in every case, and this handler catches no exceptions.
        /// </summary>
        private void ItemInvokeItemPriceCheckerDialog(object parameter)
        {

            string _viewOnPoleDisplay = string.Empty;
            if (parameter != null)
            {
                _viewOnPoleDisplay = parameter.ToString();
                Transaction.CanShowItemPriceCheckerOnNetDisplay = string.Equals(_viewOnPoleDisplay, "on", StringComparison.OrdinalIgnoreCase);
            }
            else
                Transaction.CanShowItemPriceCheckerOnNetDisplay = false;

            Transaction.OnItemEvent_InvokeItemPriceCheckerDialog();

        }

        #endregion

        #region ·Lookup·

        public ICommand Item_LookupCommand
        {
            get
            {
                if (_itemLookupCommand == null)
                    _itemLookupCommand = new RelayCommand(param => ItemLookup(param), param => CanExecuteItemLookup(param));

                return _itemLookupCommand;
            }
        }

        /// <summary>
        /// Passes the parameter text, or an empty string for null, to TransactionItem_Lookup. The
        /// finally block clears IsBusy whether the lookup returns or throws.
        /// </summary>
        private void ItemLookup(object parameter)
        {
            try
            {
                string strParam = String.Empty;

                if (parameter != null)
                    strParam = parameter.ToString();

                Transaction.TransactionItem_Lookup(strParam);
            }
            catch (Exception ex)
            {
                LastCommandErrorMessage = ex.Message;
            }
            finally
            {
                IsBusy = false;
            }
        }

        private bool CanExecuteItemLookup(object parameter)
        {
            // Always enabled; an empty lookup text is passed on rather than rejected.
            return true;
        }

        #endregion

        #region ·Lookup Matrix·

        public ICommand Item_LookupMatrixCommand
        {
            get
            {
                if (_itemLookupMatrixCommand == null)
                    _itemLookupMatrixCommand =
                        new RelayCommand(param => ItemLookupMatrix(param), param => CanExecuteItemLookupMatrix(param));

                return _itemLookupMatrixCommand;
            }
        }

        private void ItemLookupMatrix(object parameter)
        {
            try
            {
                // A null parameter becomes an empty string, as in the other lookup handlers.
                Transaction.TransactionItem_InvokeLookupMatrix(parameter == null ? "" : parameter.ToString());
            }
            catch (Exception ex)
            {
                LastCommandErrorMessage = ex.Message;
            }
        }

        private bool CanExecuteItemLookupMatrix(object parameter)
        {
            return true;
        }

        #endregion

        #region ·Lookup Category·

        public ICommand Item_LookupDepCatCommand
        {
            get
            {
                if (_itemLookupCategoryCommand == null)
                    _itemLookupCategoryCommand =
                        new RelayCommand(param => ItemLookupDepCat(param), param => CanExecuteItemLookupDepCat(param));

                return _itemLookupCategoryCommand;
            }
        }

        private void ItemLookupDepCat(object parameter)
        {
            try
            {
                // Null becomes an empty string before the department/category lookup is invoked,
                // so that call never receives null from here.
                string strParam = String.Empty;

                if (parameter != null)
                    strParam = parameter.ToString();

                Transaction.TransactionItem_InvokeLookupByDepCat(strParam);
            }
            catch (Exception ex)
            {
                LastCommandErrorMessage = ex.Message;
            }
        }

        private bool CanExecuteItemLookupDepCat(object parameter)
        {
            return true;
        }

        #endregion

        #endregion

        /// <summary>
        /// Backing field for IsCodeInputEnable; it starts false.
        /// </summary>
        private bool _isCodeInputEnable = false;
        public bool IsCodeInputEnable
        {
            get
            {
                return _isCodeInputEnable;
            }
            // The change notification is raised on every set, even when the new value equals the
            // old one.
            set
            {
                _isCodeInputEnable = value;
                NotifyPropertyChanged("IsCodeInputEnable");
            }

        }
    }
}
