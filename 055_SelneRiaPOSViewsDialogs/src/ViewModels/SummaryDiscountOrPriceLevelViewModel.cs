/*
 * Backs a dialog of discount and price-level choices for the current transaction. Most commands
 * are lazily built RelayCommands that call Close(true) and pass their parameter on to a command of
 * the same name on TransactionViewModel, which performs the discount or price-level change. Two
 * handlers clear an item discount directly through Transaction. Cancel, the no-discount handlers
 * and the price-level handlers also hide the dashboard if it is visible; the delegating discount
 * handlers do not. Item commands are enabled by a selected, discountable item, and all-items
 * commands by the transaction having any item.
 */
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Commands;
using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Core.Shared.Enumerations;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;

namespace SelneRia.POS.Views.Dialogs.ViewModels
{
    public class SummaryDiscountOrPriceLevelViewModel : RHDialogViewModelBase
    {
        /// <summary>
        /// Calls Close(false) and then, if the dashboard on TransactionViewModel is visible, hides
        /// it; several choice handlers below repeat this dashboard step after Close(true).
        /// </summary>
        protected override void OnExecuteCancelCommand(object parameter)
        {
            Close(false);
            if (this.TransactionViewModel.IsDashboardVisible)
            {
                TransactionViewModel.IsDashboardVisible = false;
            }
        }
        #region Commands

        #region Discount / No Discount Item Commands
        //  IMPORTANT: This command is used for the "Set Discount" for a Detail Line item
        private RelayCommand _discountCommand;
        /// <summary>
        /// Created on first read and then cached, so every binding receives the same RelayCommand
        /// instance; each command property in this class follows this pattern.
        /// </summary>
        public ICommand DiscountCommand
        {
            get
            {
                if (_discountCommand == null)
                {
                    _discountCommand = new RelayCommand(this.ExecuteDiscountCommand, this.CanExecuteDiscountCommand);
                }
                return _discountCommand;
            }
        }

        /// <summary>
        /// Expects a DiscountItemMethod value as the parameter; null or any other type returns
        /// before Close, leaving the dialog open.
        /// </summary>
        private void ExecuteDiscountCommand(object parameter)
        {
            if (parameter == null)
                return;

            if (!(parameter is DiscountItemMethod))
                return;

            // Close(true) runs for any DiscountItemMethod value, before the switch picks what else
            // to do.
            Close(true);

            switch ((DiscountItemMethod)parameter)
            {
                // NoDiscount clears the selected item's discount by setting it with an amount of
                // 0m.
                case DiscountItemMethod.NoDiscount:
                    Transaction.TransactionItem_SetDiscount(Transaction.SelectedItem, DiscountItemMethod.NoDiscount, 0m);
                    break;

                case DiscountItemMethod.SetDiscount_BySubtotalAmount:
                    break;
                case DiscountItemMethod.SetDiscount_ByDollarAmount:
                    break;
                case DiscountItemMethod.SetDiscount_ByPercent_From_RetailPrice:
                    break;
                case DiscountItemMethod.SetDiscount_ByMarkup_From_ItemCost:
                    break;
                case DiscountItemMethod.SetDiscount_BySetProfitMargin:
                    break;
            }


        }
        /// <summary>
        /// Always enabled; ExecuteDiscountCommand does its own checks on the parameter instead.
        /// </summary>
        private bool CanExecuteDiscountCommand(object parameter)
        {
            return true;
        }

        private RelayCommand noItemDiscountCommand;
        /// <summary>
        /// Clears the selected item's discount directly through Transaction rather than forwarding
        /// to TransactionViewModel.
        /// </summary>
        public ICommand NoItemDiscountCommand
        {
            get
            {
                if (noItemDiscountCommand == null)
                {
                    noItemDiscountCommand = new RelayCommand(this.ExecuteNoItemDiscountCommand, this.CanExecuteNoItemDiscountCommand);
                }
                return noItemDiscountCommand;
            }
        }

        /// <summary>
        /// Does nothing, and leaves the dialog open, unless there is a transaction with a selected
        /// item.
        /// </summary>
        private void ExecuteNoItemDiscountCommand(object parameter)
        {
            
            if (Transaction != null && Transaction.SelectedItem != null)
            {
                // The discount is cleared before Close(true) here, whereas the item and all-items
                // discount handlers further down close first and then forward.
                Transaction.TransactionItem_SetDiscount(Transaction.SelectedItem, DiscountItemMethod.NoDiscount, 0m);
                Close(true);
                if (this.TransactionViewModel.IsDashboardVisible)
                {
                    TransactionViewModel.IsDashboardVisible = false;
                }
            }                    
        }

        /// <summary>
        /// Enabled only for a selected item that already carries a discount, so the button is
        /// disabled when there is nothing to remove.
        /// </summary>
        private bool CanExecuteNoItemDiscountCommand(object parameter)
        {
            return Transaction != null && Transaction.SelectedItem != null && Transaction.SelectedItem.IsDiscounted;
        }
        #endregion Discount / No Discount Item Commands

        #region Discount / No Discount Transaction Command

        private RelayCommand _transactionNoDiscountCommand;
        /// <summary>
        /// Removes the discount from the whole transaction, not only from the selected item.
        /// </summary>
        public ICommand TransactionNoDiscountCommand
        {
            get
            {
                if (_transactionNoDiscountCommand == null)
                {
                    _transactionNoDiscountCommand = new RelayCommand(this.ExecuteTransactionNoDiscountCommand, this.CanExecuteTransactionNoDiscountCommand);
                }
                return _transactionNoDiscountCommand;
            }
        }

        /// <summary>
        /// Runs the transaction-wide no-discount command on TransactionViewModel with a null
        /// parameter, then closes; the price-level handlers use the same forward-then-close order.
        /// </summary>
        private void ExecuteTransactionNoDiscountCommand(object parameter)
        {
            TransactionViewModel.DiscountTransaction_SetNoDiscountCommand.Execute(null);
            Close(true);
            if (this.TransactionViewModel.IsDashboardVisible)
            {
                TransactionViewModel.IsDashboardVisible = false;
            }
        }

        /// <summary>
        /// Always enabled, even for a transaction with no items.
        /// </summary>
        private bool CanExecuteTransactionNoDiscountCommand(object parameter)
        {
            return true;
        }

        #endregion Discount / No Discount Transaction Command

        #region Price Level Commands

        private RelayCommand _setPriceLevelDefaultCommand;
        /// <summary>
        /// Resets the transaction to the default price level through TransactionViewModel.
        /// </summary>
        public ICommand SetPriceLevelDefaultCommand
        {
            get
            {
                if (_setPriceLevelDefaultCommand == null)
                {
                    _setPriceLevelDefaultCommand = new RelayCommand(this.ExecuteSetPriceLevelDefaultCommand, this.CanExecuteSetPriceLevelDefaultCommand);
                }
                return _setPriceLevelDefaultCommand;
            }
        }

        private void ExecuteSetPriceLevelDefaultCommand(object parameter)
        {
            // Forwards with a null parameter, so any parameter the button sends is dropped; the
            // same holds for levels A, B and C.
            TransactionViewModel.DiscountTransaction_SetPriceLevelDefaultCommand.Execute(null);
            Close(true);
            if (this.TransactionViewModel.IsDashboardVisible)
            {
                TransactionViewModel.IsDashboardVisible = false;
            }
        }

        /// <summary>
        /// Price-level choices are always enabled in this dialog, whatever the item list holds.
        /// </summary>
        private bool CanExecuteSetPriceLevelDefaultCommand(object parameter)
        {
            return true;
        }

        private RelayCommand _setPriceLevelCommand;
        /// <summary>
        /// The field for level A has no letter in its name; A, B and C each forward to their own
        /// command on TransactionViewModel.
        /// </summary>
        public ICommand SetPriceLevelACommand
        {
            get
            {
                if (_setPriceLevelCommand == null)
                {
                    _setPriceLevelCommand = new RelayCommand(this.ExecuteSetPriceLevelACommand, this.CanExecuteSetPriceLevelACommand);
                }
                return _setPriceLevelCommand;
            }
        }

        private void ExecuteSetPriceLevelACommand(object parameter)
        {
            TransactionViewModel.DiscountTransaction_SetPriceLevelACommand.Execute(null);
            Close(true);
            if (this.TransactionViewModel.IsDashboardVisible)
            {
                TransactionViewModel.IsDashboardVisible = false;
            }
        }

        /// <summary>
        /// Like the default level, level A never disables itself here.
        /// </summary>
        private bool CanExecuteSetPriceLevelACommand(object parameter)
        {
            return true;
        }

        private RelayCommand _setPriceLevelBCommand;
        /// <summary>
        /// Level B follows the same forward, close and hide-dashboard steps as level A.
        /// </summary>
        public ICommand SetPriceLevelBCommand
        {
            get
            {
                if (_setPriceLevelBCommand == null)
                {
                    _setPriceLevelBCommand = new RelayCommand(this.ExecuteSetPriceLevelBCommand, this.CanExecuteSetPriceLevelBCommand);
                }
                return _setPriceLevelBCommand;
            }
        }

        private void ExecuteSetPriceLevelBCommand(object parameter)
        {
            TransactionViewModel.DiscountTransaction_SetPriceLevelBCommand.Execute(null);
            Close(true);
            if (this.TransactionViewModel.IsDashboardVisible)
            {
                TransactionViewModel.IsDashboardVisible = false;
            }
        }

        private bool CanExecuteSetPriceLevelBCommand(object parameter)
        {
            return true;
        }

        private RelayCommand _setPriceLevelCCommand;
        /// <summary>
        /// Level C follows the same forward, close and hide-dashboard steps as levels A and B.
        /// </summary>
        public ICommand SetPriceLevelCCommand
        {
            get
            {
                if (_setPriceLevelCCommand == null)
                {
                    _setPriceLevelCCommand = new RelayCommand(this.ExecuteSetPriceLevelCCommand, this.CanExecuteSetPriceLevelCCommand);
                }
                return _setPriceLevelCCommand;
            }
        }

        private void ExecuteSetPriceLevelCCommand(object parameter)
        {
            TransactionViewModel.DiscountTransaction_SetPriceLevelCCommand.Execute(null);
            Close(true);
            if (this.TransactionViewModel.IsDashboardVisible)
            {
                TransactionViewModel.IsDashboardVisible = false;
            }
        }
        
        private bool CanExecuteSetPriceLevelCCommand(object parameter)
        {
            return true;
        }

        #endregion  Price Level Commands

        #region Set Item Discount Commands

        private RelayCommand discountItem_PercentageFromCurrentPriceCommand;
        /// <summary>
        /// First of the selected-item discount choices; it passes the button's parameter on
        /// unchanged.
        /// </summary>
        public ICommand DiscountItem_SetPercentFromCurrentPriceCommand
        {
            get
            {
                if (discountItem_PercentageFromCurrentPriceCommand == null)
                {
                    discountItem_PercentageFromCurrentPriceCommand = new RelayCommand(this.Execute_DiscountItem_PercentageFromCurrentPriceCommand, this.CanExecute_DiscountItem_PercentageFromCurrentPriceCommand);
                }
                return discountItem_PercentageFromCurrentPriceCommand;
            }
        }

        /// <summary>
        /// Closes first, then forwards the parameter to TransactionViewModel; when
        /// TransactionViewModel is null the click does nothing and the dialog stays open.
        /// </summary>
        private void Execute_DiscountItem_PercentageFromCurrentPriceCommand(object parameter)
        {            
            if (TransactionViewModel != null)
            {
                Close(true);
                TransactionViewModel.DiscountItem_SetPercentFromCurrentPriceCommand.Execute(parameter);                
               
            }
        }

        private bool CanExecute_DiscountItem_PercentageFromCurrentPriceCommand(object parameter)
        {
            // Enabled only while an item is selected and that item allows discounts; the same item
            // test guards each item discount command below.
            return Transaction.SelectedItem != null && Transaction.SelectedItem.IsDiscountable;
        }

        private RelayCommand discountItem_PercentageFromRetailPriceCommand;
        public ICommand DiscountItem_SetPercentFromRetailPriceCommand
        {
            get
            {
                if (discountItem_PercentageFromRetailPriceCommand == null)
                {
                    discountItem_PercentageFromRetailPriceCommand = new RelayCommand(this.Execute_DiscountItem_PercentageFromRetailPriceCommand, this.CanExecute_DiscountItem_PercentageFromRetailPriceCommand);
                }

                return discountItem_PercentageFromRetailPriceCommand;
            }
        }

        /// <summary>
        /// Same close-then-forward order as the current-price handler, but it targets the
        /// retail-price variant on TransactionViewModel.
        /// </summary>
        private void Execute_DiscountItem_PercentageFromRetailPriceCommand(object parameter)
        {
            if (TransactionViewModel != null)
            {
                Close(true);
                TransactionViewModel.DiscountItem_SetPercentFromRetailPriceCommand.Execute(parameter);
            }
        }

        private bool CanExecute_DiscountItem_PercentageFromRetailPriceCommand(object parameter)
        {
            return Transaction.SelectedItem != null && Transaction.SelectedItem.IsDiscountable;
        }

        private RelayCommand discountItem_MarkupFromCostCommand;
        /// <summary>
        /// Markup-from-cost choice for the selected item; enabled by the same discountable-item
        /// test.
        /// </summary>
        public ICommand DiscountItem_SetMarkupFromCostCommand
        {
            get
            {
                if (discountItem_MarkupFromCostCommand == null)
                {
                    discountItem_MarkupFromCostCommand = new RelayCommand(this.Execute_DiscountItem_MarkupFromCostCommand, this.CanExecute_DiscountItem_MarkupFromCostCommand);
                }

                return discountItem_MarkupFromCostCommand;
            }
        }

        /// <summary>
        /// Forwards the parameter unchanged after Close(true); the dashboard is left as it is.
        /// </summary>
        private void Execute_DiscountItem_MarkupFromCostCommand(object parameter)
        {
            if (TransactionViewModel != null)
            {
                Close(true);
                TransactionViewModel.DiscountItem_SetMarkupFromCostCommand.Execute(parameter);
            }
        }

        private bool CanExecute_DiscountItem_MarkupFromCostCommand(object parameter)
        {
            return Transaction.SelectedItem != null && Transaction.SelectedItem.IsDiscountable;
        }

        private RelayCommand discountItem_SetProfitMarginCommand;
        /// <summary>
        /// Profit-margin choice for the selected item, handled the same way as the other item
        /// discount commands.
        /// </summary>
        public ICommand DiscountItem_SetProfitMarginCommand
        {
            get
            {
                if (discountItem_SetProfitMarginCommand == null)
                {
                    discountItem_SetProfitMarginCommand = new RelayCommand(this.Execute_DiscountItem_SetProfitMarginCommand, this.CanExecute_DiscountItem_SetProfitMarginCommand);
                }

                return discountItem_SetProfitMarginCommand;
            }
        }

        private void Execute_DiscountItem_SetProfitMarginCommand(object parameter)
        {
            if (this.TransactionViewModel != null)
            {
                this.Close(true);
                this.TransactionViewModel.DiscountItem_SetProfitMarginCommand.Execute(parameter);
            }
        }

        private bool CanExecute_DiscountItem_SetProfitMarginCommand(object parameter)
        {
            return Transaction.SelectedItem != null && Transaction.SelectedItem.IsDiscountable;
        }

        private RelayCommand discountItem_SetDollarAmountFromCurrentPriceCommand;
        /// <summary>
        /// The handler and CanExecute method behind this property use names without Set and
        /// Command, but the getter wires them to this one command.
        /// </summary>
        public ICommand DiscountItem_SetDollarAmountFromCurrentPriceCommand
        {
            get
            {
                if (discountItem_SetDollarAmountFromCurrentPriceCommand == null)
                {
                    discountItem_SetDollarAmountFromCurrentPriceCommand = new RelayCommand(this.Execute_DiscountItem_DollarAmountFromCurrentPriceCommand, this.CanExecute_DiscountItem_DollarAmountFromCurrentPrice);
                }

                return discountItem_SetDollarAmountFromCurrentPriceCommand;
            }
        }

        /// <summary>
        /// Closes, then passes the parameter to the dollar-amount item command on
        /// TransactionViewModel.
        /// </summary>
        private void Execute_DiscountItem_DollarAmountFromCurrentPriceCommand(object parameter)
        {
            if (TransactionViewModel != null)
            {
                Close(true);
                TransactionViewModel.DiscountItem_SetDollarAmountFromCurrentPriceCommand.Execute(parameter);
            }
        }

        private bool CanExecute_DiscountItem_DollarAmountFromCurrentPrice(object parameter)
        {
            return Transaction.SelectedItem != null && Transaction.SelectedItem.IsDiscountable;
        }
        #endregion Set Item Discount Commands

        #region Set Discount for All Items Commands
        private RelayCommand discountAllItems_PercentageFromCurrentPriceCommand;
        /// <summary>
        /// First of the choices that apply to every item in the transaction rather than only to the
        /// selected one.
        /// </summary>
        public ICommand DiscountAllItems_SetPercentFromCurrentPriceCommand
        {
            get
            {
                if (discountAllItems_PercentageFromCurrentPriceCommand == null)
                {
                    discountAllItems_PercentageFromCurrentPriceCommand = new RelayCommand(this.ExecuteDiscountAllItems_PercentageFromCurrentPriceCommand, this.CanExecuteDiscountAllItems_PercentageFromCurrentPriceCommand);
                }

                return discountAllItems_PercentageFromCurrentPriceCommand;
            }
        }

        /// <summary>
        /// Closes first, then forwards the parameter; with a null TransactionViewModel nothing
        /// happens and the dialog stays open.
        /// </summary>
        private void ExecuteDiscountAllItems_PercentageFromCurrentPriceCommand(object parameter)
        {
            if (TransactionViewModel != null)
            {
                Close(true);
                TransactionViewModel.DiscountAllItems_SetPercentFromCurrentPriceCommand.Execute(parameter);
            }
        }

        private bool CanExecuteDiscountAllItems_PercentageFromCurrentPriceCommand(object parameter)
        {
            // Enabled once the transaction has at least one item; an empty collection disables it,
            // as it does for the other all-items commands.
            return Transaction.TransactionItemCollection.Any();
        }




        private RelayCommand discountAllItems_DiscountDollarAmountFromCurrentPriceCommand;
        /// <summary>
        /// The property says Amount while its field and handler say DollarAmount; all three refer
        /// to this one command.
        /// </summary>
        public ICommand DiscountAllItems_SetAmountFromCurrentPriceCommand
        {
            get
            {
                if (discountAllItems_DiscountDollarAmountFromCurrentPriceCommand == null)
                {
                    discountAllItems_DiscountDollarAmountFromCurrentPriceCommand = new RelayCommand(this.ExecuteDiscountAllItems_DollarAmountFromCurrentPriceCommand, this.CanExecuteDiscountAllItems_DollarAmountFromCurrentPriceCommand);
                }

                return discountAllItems_DiscountDollarAmountFromCurrentPriceCommand;
            }
        }

        private void ExecuteDiscountAllItems_DollarAmountFromCurrentPriceCommand(object parameter)
        {
            if (TransactionViewModel != null)
            {
                Close(true);
                TransactionViewModel.DiscountAllItems_SetAmountFromCurrentPriceCommand.Execute(parameter);
                
            }
        }

        /// <summary>
        /// Does not look at the selected item, so it stays enabled even when nothing is selected.
        /// </summary>
        private bool CanExecuteDiscountAllItems_DollarAmountFromCurrentPriceCommand(object parameter)
        {
            return Transaction.TransactionItemCollection.Any();
        }

        private RelayCommand discountAllItems_SetSubtotalAmountCommand;
        /// <summary>
        /// Subtotal-amount choice for all items; this dialog does no calculation for it and only
        /// forwards the parameter.
        /// </summary>
        public ICommand DiscountAllItems_SetSubtotalAmountCommand
        {
            get
            {
                if (discountAllItems_SetSubtotalAmountCommand == null)
                {
                    discountAllItems_SetSubtotalAmountCommand = new RelayCommand(this.ExecuteDiscountAllItems_SetSubtotalAmountCommand, this.CanExecuteDiscountAllItems_SetSubtotalAmountCommand);
                }

                return discountAllItems_SetSubtotalAmountCommand;
            }
        }

        private void ExecuteDiscountAllItems_SetSubtotalAmountCommand(object parameter)
        {
            if (TransactionViewModel != null)
            {
                Close(true);
                TransactionViewModel.DiscountAllItems_SetSubtotalAmountCommand.Execute(parameter); 
            }
        }

        private bool CanExecuteDiscountAllItems_SetSubtotalAmountCommand(object parameter)
        {
            return Transaction.TransactionItemCollection.Any();
        }

        #endregion Set Discount for All Items Commands

        #region Set Transaction Discount Commands

        private RelayCommand setTransactionDiscountMethod_DiscountFromRetailPriceCommand;
        /// <summary>
        /// Transaction-level discount choices close and forward the parameter like the item
        /// commands, but they are always enabled, even with no items.
        /// </summary>
        public ICommand DiscountTransaction_SetFromRetailPriceCommand
        {
            get
            {
                if (setTransactionDiscountMethod_DiscountFromRetailPriceCommand == null)
                {
                    setTransactionDiscountMethod_DiscountFromRetailPriceCommand = new RelayCommand(this.ExecuteSetTransactionDiscountMethod_DiscountFromRetailPriceCommand, this.CanExecuteSetTransactionDiscountMethod_DiscountFromRetailPriceCommand);
                }

                return setTransactionDiscountMethod_DiscountFromRetailPriceCommand;
            }
        }

        /// <summary>
        /// Sends the retail-price discount choice to TransactionViewModel after Close(true).
        /// </summary>
        private void ExecuteSetTransactionDiscountMethod_DiscountFromRetailPriceCommand(object parameter)
        {
            if (TransactionViewModel != null)
            {
                Close(true);
                TransactionViewModel.DiscountTransaction_SetFromRetailPriceCommand.Execute(parameter);
            }
        }

        private bool CanExecuteSetTransactionDiscountMethod_DiscountFromRetailPriceCommand(object parameter)
        {
            return true;
        }

        private RelayCommand setTransactionDiscountMethod_DiscountFromMinimumPriceCommand;
        /// <summary>
        /// Minimum-price variant of the transaction discount; it differs from the retail-price one
        /// only in the command it targets.
        /// </summary>
        public ICommand DiscountTransaction_SetFromMinimumPriceCommand
        {
            get
            {
                if (setTransactionDiscountMethod_DiscountFromMinimumPriceCommand == null)
                {
                    setTransactionDiscountMethod_DiscountFromMinimumPriceCommand = new RelayCommand(this.ExecuteSetTransactionDiscountMethod_DiscountFromMinimumPriceCommand, this.CanExecuteSetTransactionDiscountMethod_DiscountFromMinimumPriceCommand);
                }

                return setTransactionDiscountMethod_DiscountFromMinimumPriceCommand;
            }
        }

        private void ExecuteSetTransactionDiscountMethod_DiscountFromMinimumPriceCommand(object parameter)
        {
            if (TransactionViewModel != null)
            {
                Close(true);
                TransactionViewModel.DiscountTransaction_SetFromMinimumPriceCommand.Execute(parameter);
            }
        }

        private bool CanExecuteSetTransactionDiscountMethod_DiscountFromMinimumPriceCommand(object parameter)
        {
            return true;
        }

        private RelayCommand setTransactionDiscountMethod_MarkupFromCostCommand;
        /// <summary>
        /// Markup-from-cost at transaction level; it targets TransactionViewModel's command of the
        /// same name.
        /// </summary>
        public ICommand DiscountTransaction_SetMarkupFromCostCommand
        {
            get
            {
                if (setTransactionDiscountMethod_MarkupFromCostCommand == null)
                {
                    setTransactionDiscountMethod_MarkupFromCostCommand = new RelayCommand(this.ExecuteSetTransactionDiscountMethod_MarkupFromCostCommand, this.CanExecuteSetTransactionDiscountMethod_MarkupFromCostCommand);
                }

                return setTransactionDiscountMethod_MarkupFromCostCommand;
            }
        }

        private void ExecuteSetTransactionDiscountMethod_MarkupFromCostCommand(object parameter)
        {
            if (TransactionViewModel != null)
            {
                Close(true);
                TransactionViewModel.DiscountTransaction_SetMarkupFromCostCommand.Execute(parameter);
            }
        }

        private bool CanExecuteSetTransactionDiscountMethod_MarkupFromCostCommand(object parameter)
        {
            return true;
        }

        private RelayCommand setTransactionDiscountMethod_SetProfitMarginCommand;
        /// <summary>
        /// Profit-margin choice at transaction level, handled like the other transaction discount
        /// commands.
        /// </summary>
        public ICommand DiscountTransaction_SetProfitMarginCommand
        {
            get
            {
                if (setTransactionDiscountMethod_SetProfitMarginCommand == null)
                {
                    setTransactionDiscountMethod_SetProfitMarginCommand = new RelayCommand(this.ExecuteSetTransactionDiscountMethod_SetProfitMarginCommand, this.CanExecuteSetTransactionDiscountMethod_SetProfitMarginCommand);
                }

                return setTransactionDiscountMethod_SetProfitMarginCommand;
            }
        }

        private void ExecuteSetTransactionDiscountMethod_SetProfitMarginCommand(object parameter)
        {
            if (TransactionViewModel != null)
            {
                Close(true);
                TransactionViewModel.DiscountTransaction_SetProfitMarginCommand.Execute(parameter);
            }
        }

        private bool CanExecuteSetTransactionDiscountMethod_SetProfitMarginCommand(object parameter)
        {
            return true;
        }

        /// <summary>
        /// Nothing is set up here; the item collection is built in OnInit.
        /// </summary>
        public SummaryDiscountOrPriceLevelViewModel()
        {
        }
        #endregion Set Transaction Discount Commands

        #endregion Commands

        #region Helper Properties
        /// <summary>
        /// True when a transaction exists and has a selected item; it is computed on each read and
        /// raises no change notice of its own, so NotifyAll is what announces new values.
        /// </summary>
        public bool IsSelectedItem
        {
            get
            {
                if (Transaction != null && Transaction.SelectedItem != null)
                {
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// True when a transaction exists and holds at least one item, which enables the all-items
        /// group of choices.
        /// </summary>
        public bool IsAllItemsEnabled
        {
            get
            {
                return Transaction != null && Transaction.TransactionItemCollection.Any();
            }            
        }

        /// <summary>
        /// Uses the same test as the item discount CanExecute methods, with an added null check on
        /// Transaction.
        /// </summary>
        public bool IsCurrentItemEnabled
        {
            get

            {
                return Transaction != null && this.Transaction.SelectedItem !=null && this.Transaction.SelectedItem.IsDiscountable;
            }
        }

        #endregion Helper Properties

        #region Property

        private ObservableCollection<ITransactionItem> _summaryDiscountOrPriceLevelItemCollection;
        /// <summary>
        /// Holds the rows the dialog lists; the setter raises a change notice only when a different
        /// collection instance is assigned.
        /// </summary>
        public ObservableCollection<ITransactionItem> SummaryDiscountOrPriceLevelItemCollection
        {
            get { return _summaryDiscountOrPriceLevelItemCollection; }
            set
            {
                if (_summaryDiscountOrPriceLevelItemCollection != value)
                {
                    _summaryDiscountOrPriceLevelItemCollection = value;
                    NotifyPropertyChanged("SummaryDiscountOrPriceLevelItemCollection");
                }
            }
        }
        #endregion Property

        /// <summary>
        /// Raises a change notice for every public property of the runtime type, found by
        /// reflection, so bindings to computed values such as IsAllItemsEnabled can pick up new
        /// values.
        /// </summary>
        public void NotifyAll()
        {
            foreach (var p in this.GetType().GetProperties())
                NotifyPropertyChanged(p.Name);
        }
        #region Helper Methods
        /// <summary>
        /// Replaces the collection on each init, which raises its change notice, and fills it with
        /// only the currently selected item, so the list shows a single entry.
        /// </summary>
        protected override void OnInit(Core.Shared.Contracts.Arguments.InitRHDialogArgument argument)
        {
            base.OnInit(argument);
            SummaryDiscountOrPriceLevelItemCollection = new ObservableCollection<ITransactionItem>();
            SummaryDiscountOrPriceLevelItemCollection.Add(Transaction.SelectedItem);
        }
        #endregion Helper Methods
    }
}
