/*
 * Exposes the transaction screen's commands for reason codes, receipt messages, sales reps,
 * tendering, return, sale and no-sale modes, recalls, holds, cancelling, voucher balance checks,
 * channel type, receipt preview and X and Z report printing. Each command property builds a
 * RelayCommand the first time it is read, keeps it in a backing field and returns that same
 * instance on every later read. The execute methods parse or cast the command parameter and hand
 * the work to the Transaction object. The can-execute methods decide availability from Transaction
 * state such as the selection, the item count, the sales rep, offline mode or a security
 * privilege. Most execute methods catch exceptions and copy the message into
 * LastCommandErrorMessage instead of letting them reach the caller.
 */
#region using directives

using SelneRia.POS.Core.BaseDialogs;
using SelneRia.POS.Core.Shared;
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Behaviors;
using SelneRia.POS.Core.Shared.Commands;
using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Core.Shared.Contracts.Services;
using SelneRia.POS.Core.Shared.Contracts.ViewModels;
using SelneRia.POS.Core.Shared.Enumerations;
using SelneRia.POS.Core.Shared.Helpers;
using SelneRia.POS.Core.Shared.Service;
using SelneRia.POS.Core.Shared.Service.Logging;
using SelneRia.POS.Resources;
using System;
using System.Globalization;
using System.Collections.ObjectModel;
using System.ComponentModel.Composition;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using System.Windows.Input;

#endregion



namespace SelneRia.POS.Models.TransactionView
{
    using Strings = SelneRia.POS.Resources.Strings;

    public partial class TransactionViewModel : BaseViewModel, ITransactionViewModel
    {
        #region ApplyReasonCode


        /// <summary>
        /// Ignores a null parameter, then reads the parameter with "as string", so a non-string
        /// parameter reaches ReasonCode_GetByCode as null. The looked-up reason code goes straight
        /// to the current item. There is no try/catch here, so an exception from the lookup or the
        /// apply call leaves the method, unlike most commands in this class.
        /// </summary>
        private void ExecuteApplyReasonCodeToCurrentItemCommand(object parameter) {
            if (parameter == null)
                return;

            IReasonCode reasonCode = Transaction.ReasonCode_GetByCode(parameter as string);

            Transaction.ReasonCode_ApplyReasonCodeToCurrentItem(reasonCode);
        }

        /// <summary>
        /// Enabled only while Transaction has a selected item, so the current-item reason code has
        /// a target.
        /// </summary>
        private bool CanApplyReasonCodeToCurrentItem(object parameter) {
            return Transaction.SelectedItem != null;
        }

        /// <summary>
        /// Built on first read and cached in _applyReasonCodeToAllItemsCommand, so bindings that
        /// read the property repeatedly share one command and its can-execute logic.
        /// </summary>
        public ICommand ReasonCode_SetReasonCodeForAllItemsCommand {
            get {
                if (_applyReasonCodeToAllItemsCommand == null)
                    _applyReasonCodeToAllItemsCommand = new RelayCommand(ExecuteApplyReasonCodeToAllItemsCommand, CanApplyReasonCodeToAllItems);

                return _applyReasonCodeToAllItemsCommand;
            }
        }

        /// <summary>
        /// Works like the current-item version but applies the looked-up reason code to every item
        /// in the transaction. It also has no try/catch, so failures propagate to the caller.
        /// </summary>
        private void ExecuteApplyReasonCodeToAllItemsCommand(object parameter) {
            if (parameter == null) return;

            IReasonCode reasonCode = Transaction.ReasonCode_GetByCode(parameter as string);

            Transaction.ReasonCode_ApplyReasonCodeForAllItems(reasonCode);
        }

        /// <summary>
        /// Enabled only when the transaction holds at least one item. Any() is called directly, so
        /// TransactionItemCollection has to be non-null whenever this is evaluated.
        /// </summary>
        private bool CanApplyReasonCodeToAllItems(object parameter) {
            return Transaction.TransactionItemCollection.Any();
        }




        #endregion


        #region custom messages



        /// <summary>
        /// Command used to set a custom message on the transaction receipt.
        /// The <see cref="CommandParameter"/> must receive a string containing the index and the message separated by the character '|'.
        /// For instance, ICommand="{Binding Transaction_ReceiptMessage_SetCustomMessageCommand}"
        /// CommandParameter="0|Custom message index 0"
        /// </summary>
        public ICommand ReceiptMessage_SetCustomMessageCommand {
            // Built once and cached in receiptMessage_SetCustomMessageCommand, then returned on
            // every later read.
            get {
                if (receiptMessage_SetCustomMessageCommand == null)
                    receiptMessage_SetCustomMessageCommand = new RelayCommand(ExecuteReceiptMessage_SetCustomMessageCommand, CanExecuteReceiptMessage_SetCustomMessageCommand);

                return receiptMessage_SetCustomMessageCommand;
            }
        }

        /// <summary>
        /// Splits the parameter text on '|' and acts only when it yields exactly two parts. For
        /// example, "0|Custom message index 0" gives index 0 and the message "Custom message index
        /// 0". Text such as "1|a|b" has three parts and is ignored without any error message. A
        /// null parameter throws on ToString(), and a non-numeric index such as "x|msg" throws in
        /// Int32.Parse. Both exceptions are caught, and their messages are stored in
        /// LastCommandErrorMessage.
        /// </summary>
        private void ExecuteReceiptMessage_SetCustomMessageCommand(object parameters) {
            try {

                string[] parametersList = parameters.ToString().Split('|');

                int index;
                string message;

                if (parametersList.Length == 2) {
                    index = Int32.Parse(parametersList[0]);
                    message = parametersList[1];
                    Transaction.ReceiptMessage_SetCustomMessage(index, message);
                }

            } catch (Exception ex) {
                LastCommandErrorMessage = ex.Message;
            }
        }

        /// <summary>
        /// Always enabled. Input is only checked when the command runs, inside the execute method.
        /// </summary>
        private bool CanExecuteReceiptMessage_SetCustomMessageCommand(object obj) {
            return true;
        }

        /// <summary>
        /// Command used to remove a custom message on the transaction receipt.
        /// The <see cref="CommandParameter"/> must receive a string containing the index and the message separated by the character '|'.
        /// For instance, ICommand="{Binding Transaction_ReceiptMessage_SetCustomMessageCommand}"
        /// CommandParameter="0|Custom message index 0"
        /// </summary>
        public ICommand ReceiptMessage_RemoveCustomMessageCommand {
            // Built once and cached in receiptMessage_RemoveCustomMessageCommand.
            get {
                if (receiptMessage_RemoveCustomMessageCommand == null)
                    receiptMessage_RemoveCustomMessageCommand = new RelayCommand(ExecuteReceiptMessage_RemoveCustomMessageCommand, CanExecuteReceiptMessage_RemoveCustomMessageCommand);

                return receiptMessage_RemoveCustomMessageCommand;
            }
        }

        /// <summary>
        /// Uses the same two-part '|' format as the set command but reads only the index. For
        /// example, "2|anything" and "2|" both remove index 2, while "2" on its own has one part
        /// and does nothing. Parse failures and a null parameter are caught, and their messages go
        /// to LastCommandErrorMessage.
        /// </summary>
        private void ExecuteReceiptMessage_RemoveCustomMessageCommand(object parameters) {
            try {

                string[] parametersList = parameters.ToString().Split('|');

                int index;

                if (parametersList.Length == 2) {
                    index = Int32.Parse(parametersList[0]);
                    Transaction.ReceiptMessage_RemoveCustomMessage(index);
                }

            } catch (Exception ex) {
                LastCommandErrorMessage = ex.Message;
            }
        }

        private bool CanExecuteReceiptMessage_RemoveCustomMessageCommand(object obj) {
            return true;
        }


        #endregion

        #region SalesRep Commands

        /// <summary>
        /// Built once with this instance's clear and can-clear methods and cached in
        /// salesRep_ClearFromTransactionCommand.
        /// </summary>
        public ICommand SalesRep_ClearFromTransactionCommand {
            get {
                if (salesRep_ClearFromTransactionCommand == null) {
                    salesRep_ClearFromTransactionCommand = new RelayCommand(this.ExecuteSalesRep_ClearFromTransaction, this.CanExecuteSalesRep_ClearFromTransaction);
                }

                return salesRep_ClearFromTransactionCommand;
            }
        }

        /// <summary>
        /// Removes the transaction-level sales rep. Any exception is reduced to its message in
        /// LastCommandErrorMessage.
        /// </summary>
        private void ExecuteSalesRep_ClearFromTransaction(object obj) {
            try {

                this.Transaction.SalesRep_ClearFromTransaction();

            } catch (Exception exception) {
                LastCommandErrorMessage = exception.Message;
            }
        }

        /// <summary>
        /// Enabled only while the transaction has a sales rep assigned, so there is something to
        /// clear.
        /// </summary>
        private bool CanExecuteSalesRep_ClearFromTransaction(object obj) {
            if (this.Transaction.SalesRep == null) {
                return false;
            } else {
                return true;
            }

        }

        /// <summary>
        /// Built once and cached in salesRep_SetForTransactionCommand.
        /// </summary>
        public ICommand SalesRep_SetForTransactionCommand {
            get {
                if (salesRep_SetForTransactionCommand == null) {
                    salesRep_SetForTransactionCommand = new RelayCommand(this.ExecuteSalesRep_SetForTransaction, this.CanExecuteSalesRep_SetForTransaction);
                }

                return salesRep_SetForTransactionCommand;
            }
        }

        /// <summary>
        /// Accepts either a sales rep number as a string or an ISalesRep object. A number is looked
        /// up, and only the first match in the returned collection is used. When no rep is
        /// resolved, the rep lookup is invoked with true instead of applying anything. That covers
        /// an unknown number, an empty or null result, a null parameter, or a parameter of another
        /// type.
        /// </summary>
        private void ExecuteSalesRep_SetForTransaction(object parameter) {
            try {

                ISalesRep salesRep = null;

                string number = parameter as string;

                if (number != null) {

                    ObservableCollection<ISalesRep> list = this.Transaction.SalesRep_GetCollectionByNumber(number);

                    // When several reps share the number, the first entry wins. Null and empty
                    // results leave salesRep null, which sends the flow to the lookup branch
                    // below.
                    if (list != null && list.Count > 0)
                        salesRep = list[0];

                } else {
                    salesRep = parameter as ISalesRep;
                }

                if (salesRep == null) {
                    Transaction.SalesRep_InvokeLookup(true);
                } else {
                    Transaction.SalesRep_ApplyToTransaction(salesRep);
                }

            } catch (Exception exception) {
                LastCommandErrorMessage = exception.Message;
            }
        }

        /// <summary>
        /// Always enabled, because an unresolved parameter falls back to the lookup instead of
        /// failing.
        /// </summary>
        private bool CanExecuteSalesRep_SetForTransaction(object obj) {
            return true;
        }

        /// <summary>
        /// Built once and cached in salesRep_SetForCurrentItemCommand.
        /// </summary>
        public ICommand SalesRep_SetForCurrentItemCommand {
            get {
                if (salesRep_SetForCurrentItemCommand == null) {
                    salesRep_SetForCurrentItemCommand = new RelayCommand(this.ExecuteSalesRep_SetForCurrentItem, this.CanExecuteSalesRep_SetForCurrentItem);
                }

                return salesRep_SetForCurrentItemCommand;
            }
        }

        /// <summary>
        /// Resolves the rep from the parameter the same way as the transaction-level command. It
        /// then picks the target from the selection. With no rep resolved, it records whether more
        /// than one item is selected and opens the lookup with false. With a rep and more than one
        /// selected item, it applies the rep to all of them. Otherwise it applies the rep to
        /// SelectedItem alone.
        /// </summary>
        private void ExecuteSalesRep_SetForCurrentItem(object parameter) {
            try {

                ISalesRep salesRep = null;

                string number = parameter as string;

                if (number != null) {

                    ObservableCollection<ISalesRep> list = this.Transaction.SalesRep_GetCollectionByNumber(number);

                    if (list != null && list.Count > 0)
                        salesRep = list[0];

                } else {
                    salesRep = parameter as ISalesRep;
                }

                if (salesRep == null) {
                    // Must be set before SalesRep_InvokeLookup is called, so the multi-selection
                    // state is in place when the lookup opens. SelectedItems is copied to a list
                    // and counted each time it is used here.
                    Transaction.IsMultipleSelectedItems = Transaction.SelectedItems.ToList().Count > 1;
                    Transaction.SalesRep_InvokeLookup(false);
                } else if (Transaction.SelectedItems.ToList().Count > 1) {
                    // For example, with three items selected, all three receive the rep in one
                    // call, rather than only the focused SelectedItem.
                    Transaction.SalesRep_ApplyToItems(salesRep, Transaction.SelectedItems.ToList());
                } else {
                    Transaction.SalesRep_ApplyToItem(salesRep, Transaction.SelectedItem);
                }


            } catch (Exception exception) {
                LastCommandErrorMessage = exception.Message;
            }
        }

        /// <summary>
        /// Enabled only while an item is selected. This is checked through SelectedItem, even
        /// though execution may act on several SelectedItems.
        /// </summary>
        private bool CanExecuteSalesRep_SetForCurrentItem(object obj) {
            if (this.Transaction.SelectedItem == null) {
                return false;
            } else {
                return true;
            }
        }

        /// <summary>
        /// Built once and cached in salesRep_ClearFromCurrentItemCommand.
        /// </summary>
        public ICommand SalesRep_ClearFromCurrentItemCommand {
            get {
                if (salesRep_ClearFromCurrentItemCommand == null) {
                    salesRep_ClearFromCurrentItemCommand = new RelayCommand(this.ExecuteSalesRep_ClearFromCurrentItem, this.CanExecuteSalesRep_ClearFromCurrentItem);
                }

                return salesRep_ClearFromCurrentItemCommand;
            }
        }

        /// <summary>
        /// With more than one selected item, the rep is cleared by applying null to the whole
        /// selection. With one or no extra selection, SalesRep_ClearFromItem is called on
        /// SelectedItem. For example, with two items selected, SalesRep_ApplyToItems(null, both
        /// items) runs.
        /// </summary>
        private void ExecuteSalesRep_ClearFromCurrentItem(object obj) {
            try {

                if (this.Transaction.SelectedItems.ToList().Count > 1) {
                    this.Transaction.SalesRep_ApplyToItems(null, this.Transaction.SelectedItems.ToList());
                } else {
                    this.Transaction.SalesRep_ClearFromItem(this.Transaction.SelectedItem);
                }

            } catch (Exception exception) {
                LastCommandErrorMessage = exception.Message;
            }
        }

        private bool CanExecuteSalesRep_ClearFromCurrentItem(object obj) {
            // Enabled only when a selected item exists and it has a sales rep. Only SelectedItem's
            // rep is checked, even when several items are selected.
            if ((this.Transaction.SelectedItem == null) || (this.Transaction.SelectedItem.SalesRep == null)) {
                return false;
            } else {
                return true;
            }
        }

        #endregion SalesRep Commands

        #region TENDER ACTIONS

        public ICommand Tender_FixedAmountCommand {
            get {
                // Built once and cached in tenderFixedAmountCommand.
                if (tenderFixedAmountCommand == null) {
                    tenderFixedAmountCommand = new RelayCommand(this.TenderFixedAmount, this.CanTenderFixedAmount);
                }
                return tenderFixedAmountCommand;
            }
        }

        /// <summary>
        /// Always enabled. Every parameter problem is reported through LastCommandErrorMessage when
        /// the command runs.
        /// </summary>
        private bool CanTenderFixedAmount(object obj) {
            return true;
        }

        /// <summary>
        /// Performs a payment action with a fixed amount.
        /// </summary>
        /// <param name="parameter"></param>
        private void TenderFixedAmount(object parameter) {
            // Expects "tenderCode|amount" text. A null parameter, a part count other than two, and
            // an unparsable amount each set their own SharedConstants message and tender nothing.
            try {

                if (parameter != null) {

                    string[] keys = parameter.ToString()
                                             .Split('|');

                    if (keys.Length == 2) {

                        // The MinusOne start value is never used as an amount, because TryParse
                        // always overwrites it and the tender call runs only on success.
                        decimal amount = decimal.MinusOne;
                        string tenderCode = keys[0];

                        // The amount is parsed with the current culture and NumberStyles.Float.
                        // Float allows a sign, a decimal point and an exponent, but no thousands
                        // separators. So "T1|2E1" tenders 20, while "T1|1,000.00" fails under a
                        // culture that uses ',' for grouping. Under a culture whose decimal
                        // separator is ',', "20.50" fails and "20,50" gives 20.50.
                        if (Decimal.TryParse(keys[1].ToString(), NumberStyles.Float, CultureInfo.CurrentCulture, out amount)) {
                            Transaction.Tender_TenderWithFixedAmount(tenderCode, amount);

                        } else {
                            LastCommandErrorMessage = SharedConstants.PAYMENT_ACTION_CANNOTPARSEAMOUNTTONUMERICVALUE_MESSAGE;
                        }

                    } else {
                        LastCommandErrorMessage = SharedConstants.PAYMENT_ACTION_COMBINATIONPARAMETERHAVETOFORMATASTENDERCODEAMOUNT_MESSAGE;
                    }

                } else {
                    LastCommandErrorMessage = SharedConstants.PAYMENT_ACTION_CANTENDERFIXEDAMOUNTNULLOREMPTYPARAMETER_MESSAGE;
                }

            } catch (Exception exception) {
                LastCommandErrorMessage = exception.Message;
            }
        }

        #endregion TENDER ACTIONS

        #region Tender Payment


        /// <summary>
        /// Built once and cached in tenderCommand.
        /// </summary>
        public ICommand Tender_BeginCommand {
            get {
                if (tenderCommand == null) {
                    tenderCommand = new RelayCommand(this.ExecuteTenderCommand, this.CanExecuteTenderCommand);
                }
                return tenderCommand;
            }
        }

        /// <summary>
        /// When the transaction has no items, or a null item collection, the user must hold
        /// POST_AND_EMPTY_TRANSACTION to continue. Without it, a warning goes through
        /// SelvaRel.Show, and the method returns before Transaction_TenderBegin. Transactions that
        /// contain items skip the privilege check.
        /// </summary>
        private void ExecuteTenderCommand(object parameter) {
            try {

                // SecurityPrivilege for post and empty transaction

                if (Transaction.TransactionItemCollection == null || (Transaction.TransactionItemCollection != null && !Transaction.TransactionItemCollection.Any())) {

                    if (!Security.Security_GetPermissionByUserPrivileges(UserPrivilegesEnum.POST_AND_EMPTY_TRANSACTION, null)) {
                        SelvaRel.Show(SharedConstants.PAYMENT_ACTION_DONOTHAVEPRIVILEGEPOSTANEMPTYTRANSACTION_MESSAGE,
                                          SharedConstants.GLOBAL_RMHPOS_TITLE,
                                          MessageBoxButton.OK,
                                          MessageBoxImage.Warning);
                        return;
                    }
                }

                this.Transaction.Transaction_TenderBegin();

            } catch (Exception exception) {
                // This is the only command in this class that also writes the exception to Logger
                // as well as to LastCommandErrorMessage.
                LastCommandErrorMessage = exception.Message;

                Logger.WriteException(exception);
            }
        }

        /// <summary>
        /// Always enabled. The empty-transaction privilege is checked when the command runs, not
        /// here.
        /// </summary>
        private bool CanExecuteTenderCommand(object parameter) {
            return true;
        }

        #endregion Tender Payment

        #region TRANSACTION

        public ICommand Transaction_NetDisplayCommand {
            get {
                // Built once and cached in transactionNetDisplayCommand.
                if (transactionNetDisplayCommand == null)
                    transactionNetDisplayCommand = new RelayCommand(ExecuteTransactionNetDisplay, CanExecuteTransactionNetDisplay);

                return transactionNetDisplayCommand;
            }
        }

        /// <summary>
        /// A null parameter calls the overload with no message. Any other parameter is read with
        /// "as string", so a non-string object reaches the message overload as null.
        /// </summary>
        private void ExecuteTransactionNetDisplay(object obj) {
            try {

                if (obj == null) {
                    Transaction.OnTransactionEvent_InvokeNetDisplayDialog();
                } else {
                    string netDisplayMessage = obj as string;
                    Transaction.OnTransactionEvent_InvokeNetDisplayDialog(netDisplayMessage);
                }

            } catch (Exception exception) {
                LastCommandErrorMessage = exception.Message;
            }
        }

        private bool CanExecuteTransactionNetDisplay(object obj) {
            return true;
        }

        #region Comment

        public ICommand Transaction_AddCommentCommand {
            get {
                // Built once and cached in transactionAddCommentCommand.
                if (transactionAddCommentCommand == null)
                    transactionAddCommentCommand = new RelayCommand(ExecuteTransactionComment, CanExecuteTransactionComment);

                return transactionAddCommentCommand;
            }
        }

        /// <summary>
        /// A null or non-string parameter opens the info dialog with an empty string and stops. A
        /// string containing only whitespace, such as "   ", is ignored. Any other text, such as
        /// "Gift wrap", is stored through Transaction_SetTransactionInfo with string.Empty as the
        /// first argument and the comment as the second.
        /// </summary>
        private void ExecuteTransactionComment(object parameter) {
            try {

                string transactionComment = parameter as string;

                if (transactionComment == null) {
                    Transaction.OnTransactionEvent_InvokeInfoDialog("");
                    return;
                }


                if (string.IsNullOrWhiteSpace(transactionComment)) return;

                Transaction.Transaction_SetTransactionInfo(string.Empty, transactionComment);



            } catch (Exception exception) {
                LastCommandErrorMessage = exception.Message;
            }
        }

        private bool CanExecuteTransactionComment(object obj) {
            return true;
        }

        #endregion


        #region Return Transaction Mode

        public ICommand Transaction_ToggleReturnModeCommand {
            get {
                // Built once and cached in toggleReturnModeCommand.
                if (toggleReturnModeCommand == null)
                    toggleReturnModeCommand = new RelayCommand(ExecuteToggleReturnMode, CanExecuteToggleReturnMode);

                return toggleReturnModeCommand;
            }
        }

        /// <summary>
        /// Passes the opposite of the current Transaction_IsReturn value. For example, a
        /// transaction in return mode gets false. This command has no privilege check, unlike
        /// Transaction_SetReturnModeCommand below.
        /// </summary>
        private void ExecuteToggleReturnMode(object obj) {
            try {

                this.Transaction.Transaction_ToggleReturnMode(!this.Transaction.Transaction_IsReturn);

            } catch (Exception exception) {
                LastCommandErrorMessage = exception.Message;
            }
        }

        private bool CanExecuteToggleReturnMode(object obj) {
            return true;
        }

        public ICommand Transaction_SetReturnModeCommand {
            get {
                // Built once and cached in enterReturnModeCommand.
                if (enterReturnModeCommand == null)
                    enterReturnModeCommand = new RelayCommand(ExecuteEnterReturnModeCommand, CanExecuteEnterReturnModeCommand);

                return enterReturnModeCommand;
            }
        }

        /// <summary>
        /// The command is blocked unless CheckPermissionByUserPrivilegesForRecallTransaction
        /// returns true. That is the same check used by the void and return recall commands. When
        /// it passes, the parameterless Transaction_ToggleReturnMode overload is called rather than
        /// passing an explicit flag.
        /// </summary>
        private void ExecuteEnterReturnModeCommand(object obj) {
            try {

                // Security Privilege Check for Do Return or Void Entries from Transaction
                if (!CheckPermissionByUserPrivilegesForRecallTransaction()) {
                    SelvaRel.Show(Strings.DO_NOT_ALLOW_TO_RETURN_OR_VOID_ENTRIES_FROM_TRANSACTION, Strings.GLOBAL_RMHPOS_TITLE, MessageBoxButton.OK, MessageBoxImage.Warning);
                    return;
                }

                Transaction.Transaction_ToggleReturnMode();

            } catch (Exception exception) {
                LastCommandErrorMessage = exception.Message;
            }
        }

        private bool CanExecuteEnterReturnModeCommand(object obj) {
            return true;
        }

        #endregion Return Transaction Mode

        #region Normal Sales Mode

        public ICommand Transaction_SetSalesModeCommand {
            get {
                // Built once and cached in enterSalesModeCommand.
                if (enterSalesModeCommand == null)
                    enterSalesModeCommand = new RelayCommand(ExecuteEnterSalesModeCommand, CanExecuteEnterSalesModeCommand);

                return enterSalesModeCommand;
            }
        }

        /// <summary>
        /// Has no try/catch, so an exception from Transaction_EnterSalesMode propagates to the
        /// caller instead of landing in LastCommandErrorMessage.
        /// </summary>
        private void ExecuteEnterSalesModeCommand(object obj) {
            Transaction.Transaction_EnterSalesMode();
        }

        private bool CanExecuteEnterSalesModeCommand(object obj) {
            return true;
        }

        #endregion Normal Sales Mode

        #region Recall Transaction

        public ICommand Transaction_RecallForVoidCommand {
            get {
                // Built once and cached in recallForVoidCommand.
                if (recallForVoidCommand == null)
                    recallForVoidCommand = new RelayCommand(ExecuteRecallTransactionForVoidCommand, CanExecuteRecallTransactionForVoidCommand);

                return recallForVoidCommand;
            }
        }

        /// <summary>
        /// Opens the recall dialog in RecallType.VOID mode, but only after the shared return/void
        /// permission check passes. If the check fails, a warning goes through SelvaRel.Show and
        /// the method returns without opening anything.
        /// </summary>
        private void ExecuteRecallTransactionForVoidCommand(object obj) {
            try {

                // Security Privilege Check for Do Return or Void Entries from Transaction
                if (!CheckPermissionByUserPrivilegesForRecallTransaction()) {
                    SelvaRel.Show(Strings.DO_NOT_ALLOW_TO_RETURN_OR_VOID_ENTRIES_FROM_TRANSACTION, Strings.GLOBAL_RMHPOS_TITLE, MessageBoxButton.OK, MessageBoxImage.Warning);
                    return;
                }

                Transaction.OnTransactionEvent_InvokeRecallDialog(RecallType.VOID);

            } catch (Exception exception) {
                LastCommandErrorMessage = exception.Message;
            }
        }

        private bool CanExecuteRecallTransactionForVoidCommand(object obj) {
            return true;
        }

        public ICommand Transaction_RecallForReturnCommand {
            get {
                // Built once and cached in recallForReturnCommand.
                if (recallForReturnCommand == null)
                    recallForReturnCommand = new RelayCommand(ExecuteRecallTransactionForReturnCommand, CanExecuteRecallTransactionForReturnCommand);

                return recallForReturnCommand;
            }
        }

        /// <summary>
        /// Identical to the void recall except that the dialog is opened with RecallType.RETURN. It
        /// is gated by the same permission check and the same warning text.
        /// </summary>
        private void ExecuteRecallTransactionForReturnCommand(object obj) {
            try {

                // Security Privilege Check for Do Return or Void Entries from Transaction
                if (!CheckPermissionByUserPrivilegesForRecallTransaction()) {
                    SelvaRel.Show(Strings.DO_NOT_ALLOW_TO_RETURN_OR_VOID_ENTRIES_FROM_TRANSACTION, Strings.GLOBAL_RMHPOS_TITLE, MessageBoxButton.OK, MessageBoxImage.Warning);
                    return;
                }

                Transaction.OnTransactionEvent_InvokeRecallDialog(RecallType.RETURN);

            } catch (Exception exception) {
                LastCommandErrorMessage = exception.Message;
            }
        }

        private bool CanExecuteRecallTransactionForReturnCommand(object obj) {
            return true;
        }

        public ICommand Transaction_RecallFromHoldCommand {
            get {
                // Built once and cached in recallFromHoldCommand.
                if (recallFromHoldCommand == null)
                    recallFromHoldCommand = new RelayCommand(ExecuteRecallTransactionForHoldCommand, CanExecuteRecallTransactionForHoldCommand);

                return recallFromHoldCommand;
            }
        }

        /// <summary>
        /// Recalling held transactions opens the RecallType.HOLDS dialog with no privilege check,
        /// unlike the void and return recalls.
        /// </summary>
        private void ExecuteRecallTransactionForHoldCommand(object obj) {
            try {

                Transaction.OnTransactionEvent_InvokeRecallDialog(RecallType.HOLDS);
            } catch (Exception exception) {
                LastCommandErrorMessage = exception.Message;
            }
        }

        /// <summary>
        /// Enabled whenever a Transaction object exists.
        /// </summary>
        private bool CanExecuteRecallTransactionForHoldCommand(object obj) {
            if (Transaction == null)
                return false;

            return true;
        }

        #endregion Recall Transaction

        #region Cancel Transaction

        public ICommand Transaction_CancelTransactionCommand {
            get {
                // Built once and cached in _closeTransactionCommand, with CanCancelWorkOrder as
                // its always-true can-execute method.
                if (_closeTransactionCommand == null)
                    _closeTransactionCommand = new RelayCommand(ExecuteCancelTransactionCommand, CanCancelWorkOrder);

                return _closeTransactionCommand;
            }
        }

        /// <summary>
        /// Pending typed input takes priority over cancelling. If CodeInput holds only whitespace,
        /// such as "  ", or any other text, such as "123", the input is cleared and the transaction
        /// stays open. The transaction is cancelled only when CodeInput is empty. A confirmation is
        /// shown by default. A string parameter turns the confirmation off unless it equals "true"
        /// ignoring case, so "False" or "no" cancel without confirmation and "TRUE" keeps it. A
        /// non-string parameter keeps the default of true.
        /// </summary>
        private void ExecuteCancelTransactionCommand(object parameter) {

            if (CodeInput != string.Empty && CodeInput.Trim() == string.Empty) {
                CodeInput = string.Empty;
                return;
            }

            if (string.IsNullOrWhiteSpace(CodeInput)) {
                bool showConfirmation = true;

                if (parameter != null && parameter is string) {
                    showConfirmation = parameter.ToString().ToLower() == "true";
                }

                Transaction.Transaction_CancelTransaction(showConfirmation);
            } else {
                CodeInput = string.Empty;
            }
        }

        private bool CanCancelWorkOrder(object parameter) {
            return true;
        }

        #endregion Cancel Transaction


        #region No Sale Transaction

        public ICommand Transaction_NoSaleCommand {
            get {
                // Built once and cached in _noSaleCommand.
                if (_noSaleCommand == null)
                    _noSaleCommand = new RelayCommand(ExecuteNoSaleCommand, CanExecuteNoSaleCommand);

                return _noSaleCommand;
            }
        }

        /// <summary>
        /// Puts the transaction into no-sale mode. Failures are reported through
        /// LastCommandErrorMessage.
        /// </summary>
        private void ExecuteNoSaleCommand(object obj) {
            try {

                this.Transaction.Transaction_EnterNoSaleMode();

            } catch (Exception exception) {
                LastCommandErrorMessage = exception.Message;
            }
        }

        private bool CanExecuteNoSaleCommand(object obj) {
            return true;
        }
        #endregion No Sale Transaction

        #region Hold Transaction

        public ICommand Transaction_SetOnHoldCommand {
            get {
                // Built once and cached in _transaction_SetOnHoldCommand.
                if (_transaction_SetOnHoldCommand == null)
                    _transaction_SetOnHoldCommand = new RelayCommand(ExecuteHoldCommand, CanExecuteExecuteHoldCommand);

                return _transaction_SetOnHoldCommand;
            }
        }

        /// <summary>
        /// Opens the hold dialog. Whether holding is allowed is decided entirely by the can-execute
        /// method below.
        /// </summary>
        private void ExecuteHoldCommand(object obj) {
            try {

                Transaction.OnTransactionEvent_InvokeTransactionHoldDialog();
            } catch (Exception exception) {
                LastCommandErrorMessage = exception.Message;
            }
        }

        /// <summary>
        /// Enabled only when a transaction exists, it has at least one item, and its type is
        /// TransactionType.SALE. For example, an empty sale or a transaction of any other type
        /// cannot be put on hold.
        /// </summary>
        private bool CanExecuteExecuteHoldCommand(object obj) {
            if (Transaction == null)
                return false;

            if (!Transaction.TransactionItemCollection.Any()) {
                return false;
            }

            return Transaction.Transaction_TransactionType == TransactionType.SALE;
        }

        #endregion Hold Transaction


        #region Invoke Tender Dialog
        public ICommand Transaction_InvokeTenderDialogCommand {
            get {
                // Built once and cached in _transaction_InvokeTenderDialogCommand.
                if (_transaction_InvokeTenderDialogCommand == null)
                    _transaction_InvokeTenderDialogCommand = new RelayCommand(ExecuteInvokeTenderDialogCommand, CanExecuteInvokeTenderDialogCommand);

                return _transaction_InvokeTenderDialogCommand;
            }
        }

        /// <summary>
        /// Calls the same Transaction_TenderBegin as Tender_BeginCommand but skips the
        /// empty-transaction privilege check and does not log exceptions.
        /// </summary>
        private void ExecuteInvokeTenderDialogCommand(object obj) {
            try {

                this.Transaction.Transaction_TenderBegin();

            } catch (Exception exception) {
                LastCommandErrorMessage = exception.Message;
            }
        }

        private bool CanExecuteInvokeTenderDialogCommand(object obj) {
            return true;
        }
        #endregion Invoke Tender Dialog

        #region Exact Tender Amount
        public ICommand Transaction_ExactTenderAmountCommand {
            get {
                // Built once and cached in _transaction_ExactTenderAmountCommand.
                if (_transaction_ExactTenderAmountCommand == null)
                    _transaction_ExactTenderAmountCommand = new RelayCommand(ExecuteExactTenderAmountCommand, CanExecuteExactTenderAmountCommand);

                return _transaction_ExactTenderAmountCommand;
            }
        }

        /// <summary>
        /// The parameter's ToString() is the tender code. Tendering proceeds only when that code is
        /// non-empty, at least one tender entry exists, and the transaction has at least one item.
        /// If any of these fails, nothing happens and no error message is set. When all hold, the
        /// pre-tender event decides between firing the cancelled event and tendering the exact
        /// amount for that code.
        /// </summary>
        private void ExecuteExactTenderAmountCommand(object obj) {
            try {

                string tenderCode = string.Empty;

                if (obj != null) {
                    tenderCode = obj.ToString();
                    if (!string.IsNullOrEmpty(tenderCode)) {
                        if (this.Transaction.TenderEntryCollection != null && this.Transaction.TenderEntryCollection.Any()) {
                            if (this.Transaction.TransactionItemCollection.Any()) {

                                // Invoke event pre tender defined by plugin.
                                if (Transaction.OnTenderEvent_Before()) {
                                    // If there is an event handler for OnBefore, the TransactionTender procedure will respect the returned value.
                                    // If the handler returns a true value, the Tender procedure will be cancelled.

                                    // Invoke event pre tender cancel.
                                    Transaction.OnTenderEvent_Cancelled();
                                } else {
                                    Transaction.Tender_ExactTenderAmount(tenderCode);
                                }
                            }
                        }
                    }
                }

            } catch (Exception exception) {
                LastCommandErrorMessage = exception.Message;
            } finally {
                // Runs on every path, including the silent early exits and caught exceptions, so
                // IsBusy is false when the command finishes. IsBusy is set through the type name,
                // so the reset applies at type level, not just to this instance.
                TransactionViewModel.IsBusy = false;
            }
        }

        private bool CanExecuteExactTenderAmountCommand(object obj) {
            return true;
        }
        #endregion Exact Tender Amount


        #endregion TRANSACTION


        #region Voucher


        public ICommand Voucher_InvokeBalanceCheckDialogCommand {
            get {
                // Built once and cached in _voucher_InvokeBalanceCheckDialogCommand.
                if (_voucher_InvokeBalanceCheckDialogCommand == null)
                    _voucher_InvokeBalanceCheckDialogCommand = new RelayCommand(ExecuteInvokeBalanceCheckDialogCommand, CanExecuteInvokeBalanceCheckDialogCommand);

                return _voucher_InvokeBalanceCheckDialogCommand;
            }
        }

        /// <summary>
        /// Opens the voucher balance check through Transaction. The command parameter is not used.
        /// </summary>
        private void ExecuteInvokeBalanceCheckDialogCommand(object obj) {
            try {

                Transaction.OnVoucherEvent_InvokeBalanceCheckDialogHandler();
            } catch (Exception exception) {
                LastCommandErrorMessage = exception.Message;
            }
        }

        private bool CanExecuteInvokeBalanceCheckDialogCommand(object obj) {
            return true;
        }

        #endregion Voucher

        #region Ticket Commands


        public ICommand Transaction_SetChannelTypeCommand {
            get {
                // Only an execute delegate is passed here, unlike the other commands in this
                // class, which also pass a can-execute method.
                if (_transaction_SetChannelTypeCommand == null)
                    _transaction_SetChannelTypeCommand = new RelayCommand(ExecuteSetChannelTypeCommand);

                return _transaction_SetChannelTypeCommand;
            }
        }

        /// <summary>
        /// Sets Transaction_ChannelType only when the parameter's text parses as an int. For
        /// example, "3" sets 3, while "web", an empty string or a null parameter leave the channel
        /// type unchanged and set no error message. IsBusy is reset in finally on every path, as in
        /// the exact tender command.
        /// </summary>
        private void ExecuteSetChannelTypeCommand(object obj) {
            try {

                string channelType = string.Empty;

                if (obj != null) {
                    channelType = obj.ToString();
                    int newChannelTypeValue = 0;
                    if (!string.IsNullOrEmpty(channelType)) {
                        if (int.TryParse(channelType, out newChannelTypeValue)) {
                            this.Transaction.Transaction_ChannelType = newChannelTypeValue;
                        }
                    }
                }

            } catch (Exception exception) {
                LastCommandErrorMessage = exception.Message;
            } finally {
                TransactionViewModel.IsBusy = false;
            }
        }

        #region Preview Receipt

        public ICommand Receipt_PreviewCommand {
            get {
                // Built once and cached in receipt_PreviewCommand.
                if (receipt_PreviewCommand == null) {
                    receipt_PreviewCommand = new RelayCommand(this.ExecuteReceipt_Preview, this.CanExecuteExecuteReceipt_Preview);
                }

                return receipt_PreviewCommand;
            }
        }

        /// <summary>
        /// The raw parameter is handed to Receipt_Preview unchanged. Any interpretation of it
        /// happens there.
        /// </summary>
        private void ExecuteReceipt_Preview(object obj) {
            try {

                this.Transaction.Receipt_Preview(obj);

            } catch (Exception exception) {
                LastCommandErrorMessage = exception.Message;
            }
        }

        /// <summary>
        /// Disabled while the transaction is in offline mode.
        /// </summary>
        private bool CanExecuteExecuteReceipt_Preview(object obj) {
            return !this.Transaction.IsOfflineMode;
        }

        #endregion

        #region PrintXReport

        public ICommand Receipt_PrintXReportCommand {
            get {
                // Built once and cached in xReportPrintCommand.
                if (xReportPrintCommand == null) {
                    xReportPrintCommand = new RelayCommand(this.ExecutePrintXReport, this.CanExecutePrintXReport);
                }
                return xReportPrintCommand;
            }
        }

        /// <summary>
        /// Passes the parameter unchanged to Batch_PrintXReport and stores any failure message in
        /// LastCommandErrorMessage.
        /// </summary>
        private void ExecutePrintXReport(object obj) {
            try {
                this.Transaction.Batch_PrintXReport(obj);
            } catch (Exception exception) {
                LastCommandErrorMessage = exception.Message;
            }

        }

        /// <summary>
        /// Requires both the PRINT_X_REPORT privilege and online mode. The privilege is checked
        /// first, on each evaluation of can-execute.
        /// </summary>
        private bool CanExecutePrintXReport(object obj) {

            return Security.Security_GetPermissionByUserPrivileges(UserPrivilegesEnum.PRINT_X_REPORT, null) && !Transaction.IsOfflineMode;
        }

        #endregion PrintXReport

        #region PrintZReport

        public ICommand Receipt_PrintZReportCommand {
            get {
                // Built once and cached in zReportPrintCommand, using ExecutePrintZReport and
                // CanExecutePrintZReport as its delegates.
                if (zReportPrintCommand == null) {
                    zReportPrintCommand = new RelayCommand(this.ExecutePrintZReport, this.CanExecutePrintZReport);
                }
                return zReportPrintCommand;
            }
        }

        #endregion PrintZReport
        #endregion Ticket Commands


    }
}
