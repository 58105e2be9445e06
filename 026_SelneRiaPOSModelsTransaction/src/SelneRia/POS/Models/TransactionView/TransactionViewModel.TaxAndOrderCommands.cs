using LicenseSpring;
using Newtonsoft.Json;
using SelneRia.POS.Core;
using SelneRia.POS.Core.BaseDialogs;
using SelneRia.POS.Core.Shared;
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Contracts;
using SelneRia.POS.Core.Shared.Contracts.Extensions;
using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Core.Shared.Contracts.ViewModels;
using SelneRia.POS.Core.Shared.Enumerations;
using SelneRia.POS.Core.Shared.Extensions;
using SelneRia.POS.Resources;
using MELDADEX.ProdLicense.Rules;
using System;
using System.Globalization;
using System.ComponentModel.Composition;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Windows;
using System.Windows.Input;

namespace SelneRia.POS.Models.TransactionView
{
	public partial class TransactionViewModel : BaseViewModel, ITransactionViewModel
	{
        #region Commands

        #region Drawer_CashPayOutCommand
        /// <summary>
        /// Drawer_Cash Pay Out Command
        /// 
        /// </summary>
        public ICommand Drawer_CashPayOutCommand
        {
            get
            {
                // The command is created on the first read and then reused, so every binding gets
                // the same instance.
                if (_drawer_CashPayoutCommand == null)
                {
                    _drawer_CashPayoutCommand = new Core.Shared.Commands.RelayCommand(ExecuteCashPayout, CanExecuteExecuteCashPayout);
                }
                return _drawer_CashPayoutCommand;
            }
        }

        /// <summary>
        ///  Execute Cash Pay Out
        /// </summary>
        /// <param name="obj"></param>
        private void ExecuteCashPayout(object obj)
        {
            try
            {
                Transaction.Drawer_CashPayout();
            }
            catch (Exception ex)
            {
                // Errors are reported through LastCommandErrorMessage and not rethrown, so a
                // failure leaves the screen open with a message.
                LastCommandErrorMessage = ex.Message;
            }
        }


        /// <summary>
        /// Can Execute Payment Data
        /// 
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        private bool CanExecuteExecuteCashPayout(object obj)
        {
            // Paying cash out of the drawer is disabled while the transaction is in offline mode.
            return !Transaction.IsOfflineMode;
        }
        #endregion

        #region ItemTax_SetForTransactionCommand
        /// <summary>
        /// Opens up menu to set item tax for transaction
        /// </summary>
        public ICommand ItemTax_SetForTransactionCommand
        {
            get
            {
                if (itemTax_SetForTransactionCommand == null)
                {
                    itemTax_SetForTransactionCommand = new Core.Shared.Commands.RelayCommand(ExecuteItemTax_SetForTransaction, CanExecuteItemTax_SetForTransaction);
                }
                return itemTax_SetForTransactionCommand;
            }
        }

        /// <summary>
        /// Set item tax for full transaction
        /// </summary>
        /// <param name="obj"></param>
        private void ExecuteItemTax_SetForTransaction(object obj)
        {
            try
            {               
                // Without an IItemTax parameter (null included) the lookup opens for the whole
                // transaction. A ready tax object is applied directly.
                if(!(obj is IItemTax))
                {                    
                    Transaction.ItemTax_InvokeLookup(true);
                }
                else
                {
                    // The cast cannot yield null here, because the type test above has already
                    // passed.
                    Transaction.ItemTax_ApplyToTransaction(obj as IItemTax);
                }

            }
            catch(Exception ex)
            {
                LastCommandErrorMessage = ex.Message;
            }          
        }

        /// <summary>
        /// Can transaction item tax be changed
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        private bool CanExecuteItemTax_SetForTransaction(object obj)
        {
            return true;
        }
        #endregion

        #region ItemTax_SetForCurrentItemCommand
        /// <summary>
        /// Opens up menu to set item tax for current selected item
        /// </summary>
        public ICommand ItemTax_SetForCurrentItemCommand
        {
            get
            {
                if(itemTax_SetForCurrentItemCommand == null)
                {
                    itemTax_SetForCurrentItemCommand = new Core.Shared.Commands.RelayCommand(ExecuteItemTax_SetForCurrentItem, CanExecuteItemTax_SetForCurrentItem);
                }
                return itemTax_SetForCurrentItemCommand;
            }
        }

        /// <summary>
        /// Set item tax to current selected item
        /// </summary>
        /// <param name="obj"></param>
        private void ExecuteItemTax_SetForCurrentItem(object obj)
        {
            try
            {
                // A parameter that is not an IItemTax, including null, opens the lookup instead of
                // applying anything. The lookup gets false here and true in the transaction-level
                // command.
                if(!(obj is IItemTax))
                {              
                    // The multiple-selection flag must be set before the lookup opens, so the
                    // lookup knows whether the choice covers several items. A count of 0 or 1
                    // leaves it false.
                    Transaction.IsMultipleSelectedItems = Transaction.SelectedItems.ToList().Count > 1;
                    Transaction.ItemTax_InvokeLookup(false);
                }
                else
                {
                    // With two or more selected items the tax goes to every selected item. The
                    // method returns before the privilege check below, so that check only runs for
                    // a single selection.
                    if (Transaction.SelectedItems.ToList().Count > 1)
                    {
                        Transaction.ItemTax_ApplyToItems(obj as IItemTax, Transaction.SelectedItems.ToList());
                        return;
                    }

                    if (!Security.Security_GetPermissionByUserPrivileges(UserPrivilegesEnum.TransactionApplyTaxOverrideToItem, null))
                    {
                        //We obviously do not have access to this particular feature, hence display a warning message.
                        SelvaRel.Show(SharedConstants.ITEMTAX_ACTION_DONOTHAVEPRIVILEGEACCESSTAXINFORMATION_MESSAGE, SharedConstants.GLOBAL_RMHPOS_TITLE, MessageBoxButton.OK, MessageBoxImage.Exclamation, false);
                        return;
                    }
                    // This is reached only with one selected item and the
                    // TransactionApplyTaxOverrideToItem privilege. The tax goes to SelectedItem
                    // alone.
                    Transaction.ItemTax_ApplyToItem(obj as IItemTax, Transaction.SelectedItem);
                }
            }
            catch(Exception ex)
            {
                LastCommandErrorMessage = ex.Message;
            }            
        }

        /// <summary>
        /// Can transaction item tax be changed
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        private bool CanExecuteItemTax_SetForCurrentItem(object obj)
        {
            // Item-level tax needs a selected item. The multi-item path also relies on this, since
            // SelectedItems is only read when the command is enabled.
            return Transaction.SelectedItem != null;
        }
        #endregion

        #region ItemTax_SetNoItemTaxForTransactionCommand
        /// <summary>
        /// Opens up menu to set item tax for transaction
        /// </summary>
        public ICommand ItemTax_SetNoItemTaxForTransactionCommand
        {
            get
            {
                if (itemTax_SetNoItemTaxForTransactionCommand == null)
                {
                    itemTax_SetNoItemTaxForTransactionCommand = new Core.Shared.Commands.RelayCommand(ExecuteNoItemTaxForTransaction, CanExecuteNoItemTaxForTransaction);
                }
                return itemTax_SetNoItemTaxForTransactionCommand;
            }
        }

        /// <summary>
        /// Set item tax for full transaction
        /// </summary>
        /// <param name="obj"></param>
        private void ExecuteNoItemTaxForTransaction(object obj)
        {
            try
            {
                Transaction.ItemTax_ApplyNoTaxForTransaction();
            }
            catch(Exception ex)
            {
                LastCommandErrorMessage = ex.Message;
            }            
        }

        /// <summary>
        /// Can transaction item tax be changed
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        private bool CanExecuteNoItemTaxForTransaction(object obj)
        {
            return true;
        }
        #endregion

        #region ItemTax_ToggleForTransactionCommand
        /// <summary>
        /// Toggles taxes at the transaction level off or on
        /// </summary>
        public ICommand ItemTax_ToggleForTransactionCommand
        {
            get
            {
                if (toggleItemTaxForTransactionTaxCommand == null)
                {
                    toggleItemTaxForTransactionTaxCommand = new Core.Shared.Commands.RelayCommand(ExecuteToggleItemTaxForTransactionTax, CanExecuteToggleItemTaxForTransactionTax);
                }
                return toggleItemTaxForTransactionTaxCommand;
            }
        }

        /// <summary>
        /// Set item tax for full transaction
        /// </summary>
        /// <param name="obj"></param>
        private void ExecuteToggleItemTaxForTransactionTax(object obj)
        {
            try
            {
                Transaction.ItemTax_ToggleForTransaction();
            }
            catch(Exception ex)
            {
                LastCommandErrorMessage = ex.Message;
            }          
        }

        /// <summary>
        /// Can transaction item tax be changed
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        private bool CanExecuteToggleItemTaxForTransactionTax(object obj)
        {
            return true;
        }
        #endregion

        #region ItemTax_SetDestinationTaxCommand
        /// <summary>
        /// Command for setting destination/shipping address for tax purposes only
        /// </summary>
        public ICommand ItemTax_SetDestinationTaxCommand
        {
            get
            {
                if (applyDestinationTaxCommand == null)
                {
                    applyDestinationTaxCommand = new Core.Shared.Commands.RelayCommand(ExecuteApplyDestinationTax, CanExecuteApplyDestinationTax);
                }
                return applyDestinationTaxCommand;
            }
        }

        /// <summary>
        /// Command for setting destination/shipping address for tax purposes only
        /// </summary>
        /// <param name="obj"></param>
        private void ExecuteApplyDestinationTax(object obj)
        {
            try
            {
                Transaction.ItemTax_ApplyDestinationTax();
            }
            catch(Exception ex)
            {
                LastCommandErrorMessage = ex.Message;
            }            
        }

        /// <summary>
        /// Can transaction item tax be changed
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        private bool CanExecuteApplyDestinationTax(object obj)
        {
            //Only allows drilldown menu when tax context is destination or shipping 
            return Transaction.Configuration.TaxBasis == TaxBasisEnum.Destination && Transaction.Customer != null && Transaction.Configuration.TaxField != TaxField.None;
        }
        #endregion

        #region ItemTax_ToggleForItemCommand
        /// <summary>
        /// Toggles taxes at the item level off or on
        /// </summary>
        public ICommand ItemTax_ToggleForItemCommand
        {
            get
            {
                if (toggleItemTaxForItemTaxCommand == null)
                {
                    toggleItemTaxForItemTaxCommand = new Core.Shared.Commands.RelayCommand(ExecuteToggleItemTaxForItemTax, CanExecuteToggleItemTaxForItemTax);
                }
                return toggleItemTaxForItemTaxCommand;
            }
        }

        /// <summary>
        /// Toggles taxes at the item level off or on
        /// </summary>
        /// <param name="obj"></param>
        private void ExecuteToggleItemTaxForItemTax(object obj)
        {
            try
            {
                Transaction.ItemTax_ToggleForItem(Transaction.SelectedItem);
            }
            catch(Exception ex)
            {
                LastCommandErrorMessage = ex.Message; 
            }            
        }

        /// <summary>
        /// Can transaction item tax be changed
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        private bool CanExecuteToggleItemTaxForItemTax(object obj)
        {
            // This keeps the toggle below from receiving a null SelectedItem at the time the
            // command is enabled.
            return Transaction.SelectedItem != null;
        }
        #endregion

        #region ItemTax_SelectSalesTaxesCommand
        /// <summary>
        /// Display view to select which sales taxes will apply to selected item
        /// </summary>
        public ICommand ItemTax_SelectSalesTaxesCommand
        {
            get
            {
                if (itemTax_SelectSalesTaxesCommand == null)
                {
                    itemTax_SelectSalesTaxesCommand = new Core.Shared.Commands.RelayCommand(ExecuteItemTaxSelectSalesTaxes, CanExecuteItemTaxSelectSalesTaxes);
                }
                return itemTax_SelectSalesTaxesCommand;
            }
        }

        /// <summary>
        /// OverrideTax_ SelectSales Taxes
        /// 
        /// </summary>
        /// <param name="obj"></param>
        private void ExecuteItemTaxSelectSalesTaxes(object obj)
        {
            try
            {
                Transaction.ItemTax_SelectSalesTaxes();
            }
            catch (Exception ex)
            {
                LastCommandErrorMessage = ex.Message;
            }
        }

        /// <summary>
        /// Can Execute SelectSalesTaxees
        /// 
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        private bool CanExecuteItemTaxSelectSalesTaxes(object obj)
        {
            return true;
        }
        #endregion

        #region Keyboard_ToggleCommand
        /// <summary>
        /// Keyboard Toggle Command
        /// 
        /// </summary>
        public ICommand Keyboard_ToggleCommand
        {
            get
            {
                if (keyboardCommand == null)
                {
                    keyboardCommand = new Core.Shared.Commands.RelayCommand(OnKeyBoardCommand, CanExecuteKeyBoardCommand);
                }
                return keyboardCommand;
            }
        }

        /// <summary>
        /// onKeyBoard Command
        /// 
        /// </summary>
        /// <param name="parameter"></param>
        private void OnKeyBoardCommand(object parameter)
        {
            // If no IKeyboardController is registered, the command does nothing and
            // IsKeyboardVisible keeps its value.
            if (serviceProvider.IsRegistered(typeof(IKeyboardController)))
            {
                IKeyboardController keyboardController = serviceProvider.GetService(typeof(IKeyboardController)) as IKeyboardController;

                if (keyboardController.IsVisible)
                {
                    keyboardController.HideKeyboard();
                    // The flag is set after the controller call, so it follows what the controller
                    // was told to do.
                    this.IsKeyboardVisible = false;
                }
                else
                {
                    // The argument is the opposite of the full-screen setting, so it is true only
                    // when the screen is not in full-screen mode.
                    keyboardController.ShowKeyboard(!RHSettings.IsFullScreenMode);
                    this.IsKeyboardVisible = true;
                }
            }
        }

        /// <summary>
        /// CanExecute Keyboard Command
        /// 
        /// </summary>
        /// <param name="parameter"></param>
        /// <returns></returns>
        private bool CanExecuteKeyBoardCommand(object parameter)
        {
            return true;
        }

        /// <summary>
        /// Is Keyboard Visible
        /// 
        /// </summary>
        public bool IsKeyboardVisible
        {
            get { return _isKeyboardVisible; }
            set
            {
                // Every set raises the notification, even when the value does not change.
                _isKeyboardVisible = value;
                NotifyPropertyChanged("IsKeyboardVisible");
                // Focus goes back to the transaction screen only when it is the active view, so
                // other views keep their focus.
                if (Transaction.ActiveView is SelneRia.POS.Core.Shared.Contracts.Views.ITransactionView)
                    TransactionView_Focus();
            }
        }
        #endregion

        #region Order_CancelCommand
        /// <summary>
        /// Order Cancel Command
        /// 
        /// </summary>
        public ICommand Order_CancelCommand
        {
            get
            {
                if (_order_CancelCommand == null)
                {
                    _order_CancelCommand = new Core.Shared.Commands.RelayCommand(ExecuteOrder_CancelCommand, CanOrder_CancelCommand);
                }
                return _order_CancelCommand;
            }
        }

        /// <summary>
        /// Execute Order_Cancel
        /// 
        /// </summary>
        /// <param name="parameter"></param>
        private void ExecuteOrder_CancelCommand(object parameter)
        {
            // Unlike the other handlers, any exception from this call goes to the caller and does
            // not become LastCommandErrorMessage.
            Transaction.Order_Cancel();
        }

        /// <summary>
        /// CanCancel Order
        /// 
        /// </summary>
        /// <param name="parameter"></param>
        /// <returns></returns>
        private bool CanOrder_CancelCommand(object parameter)
        {
            // Cancelling applies only to orders that were recalled. A new order in progress cannot
            // be cancelled here.
            return Transaction.Transaction_IsRecbraneNiader;
        }
        #endregion

        #region Transaction_ChangeToQuoteCommand
        /// <summary>
        /// Transaction_Change To Quote Command
        /// 
        /// </summary>
        public ICommand Transaction_ChangeToQuoteCommand
        {
            get
            {
                if (_transaction_changeToQuoteCommand == null)
                {
                    _transaction_changeToQuoteCommand = new Core.Shared.Commands.RelayCommand(ExecuteChangeToQuoteCommand, CanChangeToQuote);
                }
                return _transaction_changeToQuoteCommand;
            }
        }

        /// <summary>
        /// Execute ChangeTo Quote Command
        /// 
        /// </summary>
        /// <param name="parameter"></param>
        private void ExecuteChangeToQuoteCommand(object parameter)
        {
            TransactionType TRANSTYPE = TransactionType.Quote;
            if (Transaction.Transaction_CheckTransactionTypeConversion(TRANSTYPE) == false)
            {
                LastCommandErrorMessage = string.Format("Can't change transaction from {0} to {1}", Transaction.Transaction_TransactionType.ToString(), TRANSTYPE.ToString());
            }
            // This command works as a toggle. A transaction of any other type becomes a quote, and
            // an existing quote goes back to a sale.
            if (Transaction.Transaction_TransactionType != TRANSTYPE)
            {
                Transaction.Transaction_ChangeTransactionType(TRANSTYPE);
            }
            else
            {
                Transaction.Transaction_ChangeTransactionType(TransactionType.Sales);
            }
        }

        /// <summary>
        /// CanChange To Quote
        /// 
        /// </summary>
        /// <param name="parameter"></param>
        /// <returns></returns>
        private bool CanChangeToQuote(object parameter)
        {
            //transaction type conversion based on offline operation
            if (Transaction.IsOfflineMode)
            {
                return false;
            }

            // The check matches the change that Execute will try: toward Quote, or back to Sales
            // when the transaction is already a quote.
            if (Transaction.Transaction_TransactionType != TransactionType.Quote)
            {
                return Transaction.Transaction_CheckTransactionTypeConversion(TransactionType.Quote);
            }
            else
            {
                return Transaction.Transaction_CheckTransactionTypeConversion(TransactionType.Sales);
            }
        }
        #endregion

        #region Transaction_ChangeToWorkOrderCommand
        /// <summary>
        /// Transaction Change ToWork Order Command
        /// 
        /// </summary>
        public ICommand Transaction_ChangeToWorkOrderCommand
        {
            get
            {
                if (_transaction_changeToWorkOrderCommand == null)
                {
                    _transaction_changeToWorkOrderCommand = new Core.Shared.Commands.RelayCommand(ExecuteChangeToWorkOrderCommand, CanChangeToWorkOrder);
                }
                return _transaction_changeToWorkOrderCommand;
            }
        }

        /// <summary>
        /// Execute ChangeToWork Order Command
        /// 
        /// </summary>
        /// <param name="parameter"></param>
        private void ExecuteChangeToWorkOrderCommand(object parameter)
        {
            TransactionType transactionType = TransactionType.WorkOrder;

            if (Transaction.Transaction_CheckTransactionTypeConversion(transactionType) == false)
            {
                LastCommandErrorMessage = string.Format("Can't change transaction from {0} to {1}", Transaction.Transaction_TransactionType, transactionType.ToString());
            }

            //This is for Recalled quotes to workorders
            if (Transaction.Transaction_TransactionType == TransactionType.Quote && Transaction.Transaction_IsRecbraneNiader)
            {
                Transaction.Order_ConvertQuoteToWorkOrder();
            }
            else if (Transaction.Transaction_TransactionType != transactionType)
            {
                Transaction.Transaction_ChangeTransactionType(transactionType);
            }
            else
            {
                Transaction.Transaction_ChangeTransactionType(TransactionType.Sales);
            }
        }

        /// <summary>
        /// Can Change To WorkOrder
        /// 
        /// </summary>
        /// <param name="parameter"></param>
        /// <returns></returns>
        private bool CanChangeToWorkOrder(object parameter)
        {
            //transaction type conversion based on offline operation
            if (Transaction.IsOfflineMode)
            {
                return false;
            }

            // The check matches the change that Execute will try: toward WorkOrder, or back to
            // Sales when the transaction is already a work order.
            if (Transaction.Transaction_TransactionType != TransactionType.WorkOrder)
            {
                return Transaction.Transaction_CheckTransactionTypeConversion(TransactionType.WorkOrder);
            }
            else
            {
                return Transaction.Transaction_CheckTransactionTypeConversion(TransactionType.Sales);
            }
        }
        #endregion

        #region Transaction_ChangeToLayawayCommand
        /// <summary>
        /// Transaction_Change To Layaway Order Command
        /// 
        /// </summary>
        public ICommand Transaction_ChangeToLayawayCommand
        {
            get
            {
                if (_transaction_ChangeToLayawayCommand == null)
                {
                    _transaction_ChangeToLayawayCommand = new Core.Shared.Commands.RelayCommand(ExecuteChangeToLayawayCommand, CanChangeToLayaway);
                }
                return _transaction_ChangeToLayawayCommand;
            }
        }

        /// <summary>
        /// Execute Change To Layaway Command
        /// 
        /// </summary>
        /// <param name="parameter"></param>
        private void ExecuteChangeToLayawayCommand(object parameter)
        {
            TransactionType transactionType = TransactionType.Layaway;

            if (Transaction.Transaction_CheckTransactionTypeConversion(transactionType) == false)
            {
                LastCommandErrorMessage = string.Format("Can't change transaction from {0} to {1}", Transaction.Transaction_TransactionType, transactionType.ToString());
            }

            // This command works as a toggle. A transaction of any other type becomes a layaway,
            // and an existing layaway goes back to a sale.
            if (Transaction.Transaction_TransactionType != transactionType)
            {
                Transaction.Transaction_ChangeTransactionType(transactionType);
            }
            else
            {
                Transaction.Transaction_ChangeTransactionType(TransactionType.Sales);
            }
        }

        /// <summary>
        /// Can Change To Layaway
        /// 
        /// </summary>
        /// <param name="parameter"></param>
        /// <returns></returns>
        private bool CanChangeToLayaway(object parameter)
        {
            //transaction type conversion based on offline operation
            if (Transaction.IsOfflineMode)
            {
                return false;
            }

            // The check matches the change that Execute will try: toward Layaway, or back to Sales
            // when the transaction is already a layaway.
            if (Transaction.Transaction_TransactionType != TransactionType.Layaway)
            {
                return Transaction.Transaction_CheckTransactionTypeConversion(TransactionType.Layaway);
            }
            else
            {
                return Transaction.Transaction_CheckTransactionTypeConversion(TransactionType.Sales);
            }
        }
        #endregion

        #region Quote_RecallCommand
        /// <summary>
        /// Recall Quote Command
        /// 
        /// </summary>
        public ICommand Quote_RecallCommand
        {
            get
            {
                if (_quote_recallQuoteCommand == null)
                {
                    _quote_recallQuoteCommand = new Core.Shared.Commands.RelayCommand(ExecuteRecallQuoteCommand, CanExecuteRecallQuoteCommand);
                }
                return _quote_recallQuoteCommand;
            }
        }

        /// <summary>
        /// Execute Recall Quotes
        /// 
        /// </summary>
        /// <param name="obj"></param>
        private void ExecuteRecallQuoteCommand(object obj)
        {
            try
            {
                Transaction.OnOrderEvent_InvokeRecallDialog(TransactionType.Quote);
            }
            catch (Exception ex)
            {
                LastCommandErrorMessage = ex.Message;
            }
        }

        /// <summary>
        /// CanExecute Recall Quotes
        /// 
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        private bool CanExecuteRecallQuoteCommand(object obj)
        {
            //transaction type conversion based on offline operation
            if (Transaction.IsOfflineMode)
            {
                return false;
            }

            return true;
        }
        #endregion

        #region WorkOrder_RecallCommand
        /// <summary>
        /// Recall Work Order Command
        /// 
        /// </summary>
        public ICommand WorkOrder_RecallCommand
        {
            get
            {
                if (_workOrder_RecallCommand == null)
                {
                    _workOrder_RecallCommand = new Core.Shared.Commands.RelayCommand(ExecuteRecallWorkOrderCommand, CanExecuteRecallWorkOrderCommand);
                }
                return _workOrder_RecallCommand;
            }
        }

        /// <summary>
        /// Execute Recall Work Order
        /// 
        /// </summary>
        /// <param name="obj"></param>
        private void ExecuteRecallWorkOrderCommand(object obj)
        {
            try
            {
                Transaction.OnOrderEvent_InvokeRecallDialog(TransactionType.WorkOrder);
            }
            catch (Exception ex)
            {
                LastCommandErrorMessage = ex.Message;
            }
        }

        /// <summary>
        /// CanExecute Recall Work Order
        /// 
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        private bool CanExecuteRecallWorkOrderCommand(object obj)
        {
            //transaction type conversion based on offline operation
            if (Transaction.IsOfflineMode)
            {
                return false;
            }

            return true;
        }
        #endregion

        #region BackOrder_RecallCommand
        /// <summary>
        /// Recall Back Order Command
        /// 
        /// </summary>
        public ICommand BackOrder_RecallCommand
        {
            get
            {
                if (_backOrder_RecallCommand == null)
                {
                    _backOrder_RecallCommand = new Core.Shared.Commands.RelayCommand(ExecuteRecallBackOrderCommand, CanExecuteRecallBackOrderCommand);
                }
                return _backOrder_RecallCommand;
            }
        }

        /// <summary>
        /// Execute Recall Back Order Command
        /// 
        /// </summary>
        /// <param name="obj"></param>
        private void ExecuteRecallBackOrderCommand(object obj)
        {
            try
            {
                Transaction.OnOrderEvent_InvokeRecallDialog(TransactionType.BackOrder);
            }
            catch (Exception ex)
            {
                LastCommandErrorMessage = ex.Message;
            }
        }

        /// <summary>
        /// CanExecute Recall Back Order command
        /// 
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        private bool CanExecuteRecallBackOrderCommand(object obj)
        {
            //transaction type conversion based on offline operation
            if (Transaction.IsOfflineMode)
            {
                return false;
            }

            return true;
        }
        #endregion

        #region Layaway_RecallCommand
        /// <summary>
        /// Layaway Recall Command
        /// 
        /// </summary>
        public ICommand Layaway_RecallCommand
        {
            get
            {
                if (_layway_RecallCommand == null)
                {
                    _layway_RecallCommand = new Core.Shared.Commands.RelayCommand(ExecuteRecallLayawayCommand, CanExecuteRecallLayawayCommand);
                }
                return _layway_RecallCommand;
            }
        }

        /// <summary>
        /// Execute Recall Layaway Command
        /// 
        /// </summary>
        /// <param name="obj"></param>
        private void ExecuteRecallLayawayCommand(object obj)
        {
            try
            {
                Transaction.OnOrderEvent_InvokeRecallDialog(TransactionType.Layaway);
            }
            catch (Exception ex)
            {
                LastCommandErrorMessage = ex.Message;
            }
        }

        /// <summary>
        /// CanExecute Recall Layaway Command
        /// 
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        private bool CanExecuteRecallLayawayCommand(object obj)
        {
            //transaction type conversion based on offline operation
            if (Transaction.IsOfflineMode)
            {
                return false;
            }

            return true;
        }
        #endregion

        #region Order_AddCommentCommand
        /// <summary>
        /// Order Comment Command
        /// 
        /// </summary>
        public ICommand Order_AddCommentCommand
        {
            get
            {
                if (_orderAddCommentCommand == null)
                {
                    _orderAddCommentCommand = new Core.Shared.Commands.RelayCommand(ExecuteOrderAddCommentCommand, CanExecuteOrderAddCommentCommand);
                }
                return _orderAddCommentCommand;
            }
        }

        /// <summary>
        /// Execute Order Add Comment Command
        /// 
        /// </summary>
        /// <param name="obj"></param>
        private void ExecuteOrderAddCommentCommand(object obj)
        {
            try
            {
                Transaction.OnTransactionEvent_InvokeInfoDialog("");
            }
            catch (Exception ex)
            {
                LastCommandErrorMessage = ex.Message;
            }
        }

        /// <summary>
        /// CanExecute Order Add Comment Command
        /// 
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        private bool CanExecuteOrderAddCommentCommand(object obj)
        {
            // Comments are allowed only on orders and only while online.
            return Transaction.IsOrder && !Transaction.IsOfflineMode;
        }
        #endregion

        #region Order_ChangDueDateCommand
        /// <summary>
        /// Change Due Date Command
        /// 
        /// </summary>
        public ICommand Order_ChangDueDateCommand
        {
            get
            {
                if (_changeOrderDueDateCommand == null)
                {
                    _changeOrderDueDateCommand = new Core.Shared.Commands.RelayCommand(ExecuteChangDueDateCommand, CanExecuteChangDueDateCommand);
                }
                return _changeOrderDueDateCommand;
            }
        }

        /// <summary>
        /// Execute Change Due Date Command
        /// 
        /// </summary>
        /// <param name="obj"></param>
        private void ExecuteChangDueDateCommand(object obj)
        {
            try
            {
                Transaction.OnOrderEvent_InvokeOrderDueDialog();
            }
            catch (Exception ex)
            {
                LastCommandErrorMessage = ex.Message;
            }
        }

        /// <summary>
        /// Can Execute Change DueDate Cpmmand
        /// 
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        private bool CanExecuteChangDueDateCommand(object obj)
        {
            //transaction null check
            if (Transaction == null)
            {
                return false;
            }

            //only allow for order types
            if (Transaction.Transaction_TransactionType != TransactionType.BackOrder
                && Transaction.Transaction_TransactionType != TransactionType.Quote
                && Transaction.Transaction_TransactionType != TransactionType.WorkOrder
                && Transaction.Transaction_TransactionType != TransactionType.Layaway)
            {
                return false;
            }

            //transaction type conversion based on offline operation
            if (Transaction.IsOfflineMode)
            {
                return false;
            }

            return true;
        }
        #endregion

        #region Order_DepositCommand
        /// <summary>
        /// Order Deposit Command
        /// 
        /// </summary>
        public ICommand Order_DepositCommand
        {
            get
            {
                if (_orderDepositCommand == null)
                {
                    _orderDepositCommand = new Core.Shared.Commands.RelayCommand(ExecuteOrderDepositCommand, CanExecuteOrderDepositCommand);
                }
                return _orderDepositCommand;
            }
        }

        /// <summary>
        /// Execute Order Deposit Command
        /// 
        /// </summary>
        /// <param name="obj"></param>
        private void ExecuteOrderDepositCommand(object obj)
        {
            try
            {
                // The recalled order is passed as is. It can be null for an order that has not
                // been recalled yet, as the percentage command's own null check shows.
                Transaction.OnOrderEvent_InvokeOrderDepositDialog(Transaction.Order_RecbraneNiader);
            }
            catch (Exception ex)
            {
                LastCommandErrorMessage = ex.Message;
            }
        }

        /// <summary>
        /// CanExecute Order Deposit Command
        /// 
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        private bool CanExecuteOrderDepositCommand(object obj)
        {
            //transaction null check
            if (Transaction == null)
            {
                return false;
            }

            //only allow deposits for these types
            if (Transaction.Transaction_TransactionType != TransactionType.BackOrder
                && Transaction.Transaction_TransactionType != TransactionType.WorkOrder
                && Transaction.Transaction_TransactionType != TransactionType.Layaway)
            {
                return false;
            }

            //transaction type conversion based on offline operation
            if (Transaction.IsOfflineMode)
            {
                return false;
            }

            return true;
        }
        #endregion

        #region Order_HistoryCommand
        /// <summary>
        /// Order History Command
        /// 
        /// </summary>
        public ICommand Order_HistoryCommand
        {
            get
            {
                if (_orderHistoryCommand == null)
                {
                    _orderHistoryCommand = new Core.Shared.Commands.RelayCommand(ExecuteOrderHistoryCommand, CanExecuteOrderHistoryCommand);
                }
                return _orderHistoryCommand;
            }
        }

        /// <summary>
        /// Execute Order History Command
        /// 
        /// </summary>
        /// <param name="obj"></param>
        private void ExecuteOrderHistoryCommand(object obj)
        {
            try
            {
                Transaction.OnOrderEvent_InvokeViewOrderHistoryDialog();
            }
            catch (Exception ex)
            {
                LastCommandErrorMessage = ex.Message;
            }
        }

        /// <summary>
        /// Can Execute Order History Command
        /// 
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        private bool CanExecuteOrderHistoryCommand(object obj)
        {
            //transaction null check
            if (Transaction == null)
            {
                return false;
            }

            //only allow for order types
            if (Transaction.Transaction_TransactionType != TransactionType.BackOrder
                && Transaction.Transaction_TransactionType != TransactionType.WorkOrder
                && Transaction.Transaction_TransactionType != TransactionType.Layaway)
            {
                return false;
            }

            //transaction type conversion based on offline operation
            if (Transaction.IsOfflineMode)
            {
                return false;
            }

            return true;
        }
        #endregion

        #region Order_OverrideDepositPercentageCommand
        /// <summary>
        /// Override Percentage Command
        /// 
        /// </summary>
        public ICommand Order_OverrideDepositPercentageCommand
        {
            get
            {
                if (_orderOverrideDepositPercentageCommand == null)
                {
                    _orderOverrideDepositPercentageCommand = new Core.Shared.Commands.RelayCommand(ExecuteOrderOverrideDepositPercentageCommand, CanExecuteOrderOverrideDepositPercentageCommand);
                }
                return _orderOverrideDepositPercentageCommand;
            }
        }

        /// <summary>
        /// Execute Order Override Deposit With Percentage Command
        /// 
        /// </summary>
        /// <param name="parameter"></param>
        private void ExecuteOrderOverrideDepositPercentageCommand(object parameter)
        {
            try
            {
                // The starting value is never used, because TryParse always assigns the out
                // variable (0 when it fails).
                decimal deposit = -1;

                // The parameter must hold a decimal in the current culture's format. If it does
                // not, nothing is changed and no message is set. A null parameter throws on
                // ToString, and the handler below turns that into LastCommandErrorMessage.
                if (decimal.TryParse(parameter.ToString(), NumberStyles.Float, CultureInfo.CurrentCulture, out deposit))
                {
                    // Non-order transactions ignore the parameter without any message, even when
                    // it parsed.
                    if (Transaction.IsOrder)
                    {
                        //No recalled order yet, so the percentage is turned into an amount of the total
                        if (Transaction.Order_RecbraneNiader == null)
                        {
                            // A percentage becomes an amount of the current total here. For
                            // example, a total of 250.00 with a deposit of 20 gives (250.00 * 20)
                            // / 100 = 50.00. The null recalled order is passed on together with
                            // that amount.
                            decimal depositAmount = (Transaction.Transaction_Total * deposit) / 100;
                            Transaction.Order_OverrideDeposit(Transaction.Order_RecbraneNiader, depositAmount);
                            return;
                        }

                        //Apply regular deposit with percentage
                        Transaction.Order_OverrideDepositWithPercentage(Transaction.Order_RecbraneNiader, deposit);
                    }
                }
            }
            catch (Exception ex)
            {
                LastCommandErrorMessage = ex.Message;
            }
        }

        /// <summary>
        /// CanExecute Order Override Percentage
        /// 
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        private bool CanExecuteOrderOverrideDepositPercentageCommand(object obj)
        {
            //transaction null check
            if (Transaction == null)
            {
                return false;
            }

            //only allow percenatege deposits for these transaction type
            if (Transaction.Transaction_TransactionType != TransactionType.BackOrder
                && Transaction.Transaction_TransactionType != TransactionType.WorkOrder
                && Transaction.Transaction_TransactionType != TransactionType.Layaway)
            {
                return false;
            }

            //transaction type conversion based on offline operation
            if (Transaction.IsOfflineMode)
            {
                return false;
            }

            return true;
        }
        #endregion

        #region Order_OverrideDepositAmountCommand
        /// <summary>
        /// Override Deposit Amount Command
        /// 
        /// </summary>
        public ICommand Order_OverrideDepositAmountCommand
        {
            get
            {
                if (_orderOverrideDepositAmountCommand == null)
                {
                    _orderOverrideDepositAmountCommand = new Core.Shared.Commands.RelayCommand(ExecuteOrderOverrideDepositAmountCommand, CanExecuteOrderOverrideDepositAmountCommand);
                }
                return _orderOverrideDepositAmountCommand;
            }
        }

        /// <summary>
        /// Execute Override Deposit With Amount
        /// 
        /// </summary>
        /// <param name="parameter"></param>
        private void ExecuteOrderOverrideDepositAmountCommand(object parameter)
        {
            try
            {
                // The starting value is never used, because TryParse always assigns the out
                // variable (0 when it fails).
                decimal deposit = -1;

                if (decimal.TryParse(parameter.ToString(), NumberStyles.Float, CultureInfo.CurrentCulture, out deposit))
                {
                    // The typed amount is used unchanged, for example 50 means 50.00. The recalled
                    // order may be null here.
                    Transaction.Order_OverrideDeposit(Transaction.Order_RecbraneNiader, deposit);
                }
            }
            catch (Exception ex)
            {
                LastCommandErrorMessage = ex.Message;
            }
        }

        /// <summary>
        /// CanExecute OverrideDepositAmount
        /// 
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        private bool CanExecuteOrderOverrideDepositAmountCommand(object obj)
        {
            //transaction null check
            if (Transaction == null)
            {
                return false;
            }

            //only allow percenatege deposits for these transaction type
            if (Transaction.Transaction_TransactionType != TransactionType.BackOrder
                && Transaction.Transaction_TransactionType != TransactionType.WorkOrder
                && Transaction.Transaction_TransactionType != TransactionType.Layaway)
            {
                return false;
            }

            //transaction type conversion based on offline operation
            if (Transaction.IsOfflineMode)
            {
                return false;
            }

            return true;
        }
        #endregion

        #region WAM_ShowWAMInformationCommand
        /// <summary>
        /// Command for displaying the WAM TillID informations.
        /// </summary>
        public ICommand WAM_ShowWAMInformationCommand
        {
            get
            {
                if (showWAMInformationCommand == null)
                {
                    // This command is built without a can-execute predicate, unlike the others in
                    // this file.
                    showWAMInformationCommand = new Core.Shared.Commands.RelayCommand(ExecuteShowWAMInformationCommand);
                }
                return showWAMInformationCommand;
            }
        }

        private void ExecuteShowWAMInformationCommand(object obj)
        {
            Transaction.OnWAMEvent_InvokeWAMInformationDialog();
        }
        #endregion

        #region ReasonCode_SetReasonCodeForItemCommand
        /// <summary>
        /// Applies a reason code to a transaction item
        /// </summary>
        public ICommand ReasonCode_SetReasonCodeForItemCommand
        {
            get
            {
                if (_applyReasonCodeToItemCommand == null)
                {
                    _applyReasonCodeToItemCommand = new Core.Shared.Commands.RelayCommand(ExecuteApplyReasonCodeToItemCommand, CanApplyReasonCodeToItem);
                }
                return _applyReasonCodeToItemCommand;
            }
        }

        /// <summary>
        /// Execute Apply ReasonCode To Item
        /// 
        /// </summary>
        /// <param name="parameters"></param>
        private void ExecuteApplyReasonCodeToItemCommand(object parameters)
        {
            try
            {
                // The parameter is expected as "index|code". For example, "2|R01" gives item index
                // 2 and code "R01". Any other number of pieces, such as a code that itself
                // contains '|', is ignored without a message.
                string[] commandParameters = parameters.ToString().Split('|');
                if (commandParameters.Length == 2)
                {
                    // int.Parse throws on a non-numeric index. The catch below turns that into
                    // LastCommandErrorMessage.
                    int itemIndex = int.Parse(commandParameters[0]);
                    string reasonCode = commandParameters[1];

                    Transaction.ReasonCode_ApplyReasonCodeForItemByKey(itemIndex, reasonCode);
                }
            }
            catch (Exception ex)
            {
                LastCommandErrorMessage = ex.Message;
            }
        }

        /// <summary>
        /// Can Apply Reason Code To Item
        /// 
        /// </summary>
        /// <param name="parameter"></param>
        /// <returns></returns>
        private bool CanApplyReasonCodeToItem(object parameter)
        {
            return true;
        }
        #endregion

        #region ReasonCode_SetReasonCodeForTransactionCommand
        /// <summary>
        /// Apply Reason Code To Transaction
        /// 
        /// </summary>
        public ICommand ReasonCode_SetReasonCodeForTransactionCommand
        {
            get
            {
                if (_applyReasonCodeToTransactionCommand == null)
                {
                    _applyReasonCodeToTransactionCommand = new Core.Shared.Commands.RelayCommand(ExecuteApplyReasonCodeToTransactionCommand, CanApplyReasonCodeToTransaction);
                }
                return _applyReasonCodeToTransactionCommand;
            }
        }

        /// <summary>
        /// Execute Apply ReasonCode For Transaction
        /// 
        /// </summary>
        /// <param name="parameter"></param>
        private void ExecuteApplyReasonCodeToTransactionCommand(object parameter)
        {
            // A null parameter or an unknown code returns quietly, with no message and no change.
            if (parameter == null)
                return;

            // The parameter is read with an "as string" cast, so a parameter of any other type
            // reaches the lookup as null.
            IReasonCode code = Transaction.ReasonCode_GetByCode(parameter as string);
            if (code == null)
                return;

            Transaction.ReasonCode_ApplyReasonCodeToTransaction(code);
        }

        /// <summary>
        /// Can Apply Apply ReasonCode To Transaction
        /// 
        /// </summary>
        /// <param name="parameter"></param>
        /// <returns></returns>
        private bool CanApplyReasonCodeToTransaction(object parameter)
        {
            // A reason code for the transaction needs at least one line item.
            return Transaction.TransactionItemCollection.Any();
        }
        #endregion

        #region ReasonCode_SetReasonCodeForCurrentItemCommand
        /// <summary>
        /// Apply Reason Code To Curren Item
        /// 
        /// </summary>
        public ICommand ReasonCode_SetReasonCodeForCurrentItemCommand
        {
            get
            {
                if (_applyReasonCodeToCurrentItemCommand == null)
                {
                    _applyReasonCodeToCurrentItemCommand = new Core.Shared.Commands.RelayCommand(ExecuteApplyReasonCodeToCurrentItemCommand, CanApplyReasonCodeToCurrentItem);
                }
                return _applyReasonCodeToCurrentItemCommand;
            }
        }
        #endregion

        #endregion
    }
}
