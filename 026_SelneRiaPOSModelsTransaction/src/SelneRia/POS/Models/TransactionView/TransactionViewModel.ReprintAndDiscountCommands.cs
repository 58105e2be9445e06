/*
 * Exposes the transaction screen's report, journal, receipt-reprint and discount actions as
 * bindable ICommand properties. Each public command property builds its RelayCommand on first read
 * and keeps it in a backing field, so later reads return the same instance. Execute handlers pass
 * the work to the shared Transaction object. Most of them catch any exception and store its
 * message in LastCommandErrorMessage instead of letting it leave the command. CanExecute handlers
 * decide availability from Transaction state: offline mode, the current transaction discount
 * method, the selected items and the item collection. Transaction-level discounts can take their
 * value and reason code from the command parameter, while item-level discounts require the target
 * item itself as the parameter.
 */
using System;
using System.ComponentModel.Composition;
using System.Linq;
using SelneRia.POS.Core.Shared.Contracts.Models;
using System.Windows.Input;
using SelneRia.POS.Core.Shared.Commands;
using SelneRia.POS.Core.Shared.Contracts.ViewModels;
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared;
using System.Windows;
using SelneRia.POS.Core.Shared.Enumerations;
using SelneRia.POS.Core.BaseDialogs;
using SelneRia.POS.Core;
using SelneRia.POS.Resources;

namespace SelneRia.POS.Models.TransactionView
{
    public partial class TransactionViewModel : BaseViewModel, ITransactionViewModel
    {
        /// <summary>
        /// Passes the command parameter unchanged to Transaction.Batch_PrintZReport; the handler
        /// adds no checks of its own beyond the offline gate in CanExecutePrintZReport.
        /// </summary>
        private void ExecutePrintZReport(object obj)
        {
            try
            {
                this.Transaction.Batch_PrintZReport(obj);
            }
            catch (Exception ex)
            {
                // The exception is swallowed here and only its message is kept, so a failed print
                // never propagates out of the command's Execute call; the error text is left in
                // LastCommandErrorMessage for whatever reads it.
                LastCommandErrorMessage = ex.Message;
            }
        }

        /// <summary>
        /// Availability depends only on offline mode: while Transaction.IsOfflineMode is true the
        /// command reports it cannot run, and the parameter is never inspected.
        /// </summary>
        private bool CanExecutePrintZReport(object obj)
        {
            return !this.Transaction.IsOfflineMode;
        }

        /// <summary>
        /// The command is created on the first read and reused afterwards, so repeated reads by
        /// bindings share one RelayCommand and its CanExecutePrintZZReport check.
        /// </summary>
        public ICommand Receipt_PrintZZReportCommand
        {
            get
            {
                if (zzReportPrintCommand == null)
                {
                    zzReportPrintCommand = new RelayCommand(ExecutePrintZZReport, CanExecutePrintZZReport);
                }
                return zzReportPrintCommand;
            }

        }

        /// <summary>
        /// Same shape as the Z report handler: the parameter goes straight to
        /// Transaction.Batch_PrintZZReport and any failure becomes LastCommandErrorMessage.
        /// </summary>
        private void ExecutePrintZZReport(object obj)
        {
            try
            {
                this.Transaction.Batch_PrintZZReport(obj);
            }
            catch (Exception ex)
            {
                LastCommandErrorMessage = ex.Message;
            }
        }

        /// <summary>
        /// Repeats the offline rule of CanExecutePrintZReport as a separate method, so changing one
        /// report's availability does not change the other's.
        /// </summary>
        private bool CanExecutePrintZZReport(object obj)
        {
            return !this.Transaction.IsOfflineMode;
        }

        public ICommand Transaction_ViewJournalCommand
        {
            get
            {
                if (journalCommand == null)
                {
                    journalCommand = new RelayCommand(ExecuteJournal, CanExecuteJournal);
                }
                return journalCommand;
            }

        }

        /// <summary>
        /// Opens the journal viewer through Transaction.Receipt_InvokeJournalViewer with the
        /// command parameter; failures are recorded rather than thrown.
        /// </summary>
        private void ExecuteJournal(object obj)
        {
            try
            {
                this.Transaction.Receipt_InvokeJournalViewer(obj);
            }
            catch (Exception ex)
            {
                LastCommandErrorMessage = ex.Message;
            }
        }

        /// <summary>
        /// No state is consulted, so the journal command is available even in offline mode, unlike
        /// the two report commands.
        /// </summary>
        private bool CanExecuteJournal(object obj)
        {
            return true;
        }

        public ICommand Receipt_ReprintCommand
        {
            get
            {
                if (receipt_ReprintCommand == null)
                {
                    receipt_ReprintCommand = new RelayCommand(ExecuteReceiptReprint, CanExecuteReceiptReprint);
                }
                return receipt_ReprintCommand;
            }

        }

        /// <summary>
        /// Reprints the latest journal entry of the current batch. The lookup happens first so that
        /// a batch with no entries leads to a message box instead of a reprint call; the command
        /// parameter itself is not used.
        /// </summary>
        private void ExecuteReceiptReprint(object obj)
        {
            try
            {
                // BatchCurrent is dereferenced without a null test; if it is null the resulting
                // NullReferenceException is caught below and only its message is kept.
                IJournal lastTransaction = this.Transaction.Journal_GetLatestByBatchNumber(this.Transaction.BatchCurrent.BatchNumber);
                if (lastTransaction != null)
                {
                    // The found entry's ID selects what is reprinted, and both boolean arguments
                    // are fixed to false for this command.
                    this.Transaction.Receipt_Reprint(false, false, lastTransaction.ID);
                }
                else
                {

                    // Reached only when the batch has no journal entry; the user gets a modal
                    // error box with OK, and LastCommandErrorMessage is left as it was.
                    SelvaRel.Show(SharedConstants.REPRINT_ERRORMESSAGE, SharedConstants.GLOBAL_RMHPOS_TITLE, MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
            catch (Exception ex)
            {
                LastCommandErrorMessage = ex.Message;
            }
        }

        /// <summary>
        /// Always enabled; whether a receipt exists is decided at run time in ExecuteReceiptReprint
        /// rather than by greying out the command.
        /// </summary>
        private bool CanExecuteReceiptReprint(object obj)
        {
            return true;
        }

        public ICommand Receipt_ReprintWithTemplateCommand
        {
            get
            {
                if (receipt_ReprintWithTemplateCommand == null)
                {

                    receipt_ReprintWithTemplateCommand = new RelayCommand(ExecuteReceipt_ReprintWithTemplateCommand, CanExecuteReceipt_ReprintWithTemplateCommand);
                }
                return receipt_ReprintWithTemplateCommand;

            }

        }

        /// <summary>
        /// Template reprint is allowed only when the batch's latest journal entry passes
        /// CheckLastReceiptIsSalesOrOrder. The journal entry serves only as that check; what
        /// reaches Receipt_ReprintWithTemplate is the command parameter, not the entry's ID.
        /// </summary>
        private void ExecuteReceipt_ReprintWithTemplateCommand(object parameter)
        {
            try
            {
                IJournal lastTransaction = this.Transaction.Journal_GetLatestByBatchNumber(this.Transaction.BatchCurrent.BatchNumber);

                // The null test comes before the type check, so a missing entry and a
                // non-qualifying type both reach the same error box; for example, a latest entry
                // whose type is none of the five accepted ones falls into the else branch.
                if (lastTransaction !=null &&  CheckLastReceiptIsSalesOrOrder(lastTransaction))
                {
                    this.Transaction.Receipt_ReprintWithTemplate(parameter);
                }
                else
                {
                    SelvaRel.Show(SharedConstants.REPRINT_ERRORMESSAGE, SharedConstants.GLOBAL_RMHPOS_TITLE, MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
            catch (Exception ex)
            {
                LastCommandErrorMessage = ex.Message;
            }
        }

        /// <summary>
        /// Always enabled; the type restriction is enforced only when the command runs.
        /// </summary>
        private bool CanExecuteReceipt_ReprintWithTemplateCommand(object parameter)
        {
            return true;
        }

        /// <summary>
        /// Returns true only for a non-null journal whose TransactionType is OnAccount, Layaway,
        /// Sale, Order or ECommerceOrder; null and every other type give false.
        /// </summary>
        private bool CheckLastReceiptIsSalesOrOrder(IJournal journal)
        {
            if (journal != null)
            {
                // Five accepted types are compared one by one; adding a type that should allow
                // template reprints means extending this condition.
                if (journal.TransactionType == TransactionType.OnAccount || journal.TransactionType == TransactionType.Layaway || journal.TransactionType == TransactionType.Sale || journal.TransactionType == TransactionType.Order
                    || journal.TransactionType == TransactionType.ECommerceOrder)
                {
                    return true;
                }
            }
            return false;
        }

        public ICommand Receipt_ReprintGiftCommand
        {
            get
            {
                if (receipt_ReprintGiftCommand == null)
                {
                    receipt_ReprintGiftCommand = new RelayCommand(ExecuteReceiptReprintGift, CanExecuteReceiptReprintGift);
                }
                return receipt_ReprintGiftCommand;
            }

        }

        /// <summary>
        /// Gift reprint only needs the batch to have some latest journal entry, of any transaction
        /// type, unlike the template reprint; the command parameter is what goes to
        /// Receipt_ReprintGift.
        /// </summary>
        private void ExecuteReceiptReprintGift(object obj)
        {
            try
            {
                IJournal lastTransaction = this.Transaction.Journal_GetLatestByBatchNumber(this.Transaction.BatchCurrent.BatchNumber);
                if (lastTransaction != null)
                {
                    this.Transaction.Receipt_ReprintGift(obj);
                }
                else
                {
                    // Same error box as the other reprint commands when the current batch has no
                    // journal entry.
                    SelvaRel.Show(SharedConstants.REPRINT_ERRORMESSAGE, SharedConstants.GLOBAL_RMHPOS_TITLE, MessageBoxButton.OK, MessageBoxImage.Error);

                }
            }
            catch (Exception ex)
            {
                LastCommandErrorMessage = ex.Message;
            }
        }

        private bool CanExecuteReceiptReprintGift(object obj)
        {
            return true;
        }

        /// <summary>
        /// Built on first read and cached like the other commands; its backing field carries a
        /// leading underscore, unlike the other command fields here.
        /// </summary>
        public ICommand Discount_InvokeDiscountMenuCommand
        {
            get
            {
                if (_discount_InvokeDiscountMenuCommand == null)
                {
                    _discount_InvokeDiscountMenuCommand = new RelayCommand(ExecuteDiscount_InvokeDiscountMenuCommand, CanExecuteDiscount_InvokeDiscountMenuCommand);
                }
                return _discount_InvokeDiscountMenuCommand;
            }
        }

        /// <summary>
        /// This handler has no try/catch, so an exception from
        /// OnDiscountEvent_InvokeSummaryDiscountOrPriceLevelDialog leaves the command's Execute
        /// call instead of being stored in LastCommandErrorMessage. The parameter is ignored.
        /// </summary>
        private void ExecuteDiscount_InvokeDiscountMenuCommand(object parameter)
        {
            this.Transaction.OnDiscountEvent_InvokeSummaryDiscountOrPriceLevelDialog();
        }

        private bool CanExecuteDiscount_InvokeDiscountMenuCommand(object parameter)
        {
            return true;
        }

        //Discount Transaction
        public ICommand DiscountTransaction_SetNoDiscountCommand
        {
            get
            {
                if (setTransactionDiscountMethod_NoDiscountCommand == null)
                {
                    setTransactionDiscountMethod_NoDiscountCommand = new RelayCommand(ExecuteSetTransactionDiscountMethod_NoDiscountCommand, CanExecuteSetTransactionDiscountMethod_NoDiscountCommand);
                }
                return setTransactionDiscountMethod_NoDiscountCommand;
            }
        }

        /// <summary>
        /// Removing the transaction discount is done by applying TransactionDiscountType.Basic
        /// through Discount_HandleApplyDiscountForTransaction; the parameter is ignored.
        /// </summary>
        private void ExecuteSetTransactionDiscountMethod_NoDiscountCommand(object parameter)
        {
            try
            {
                Discount_HandleApplyDiscountForTransaction(TransactionDiscountType.Basic);
            }
            catch (Exception ex)
            {
                LastCommandErrorMessage = ex.Message;
            }
        }

        /// <summary>
        /// Enabled when no discount method is set yet or the current one is anything other than
        /// Basic; once Basic is in effect the command reports it cannot run. For example, after
        /// BasicPercentOff it is enabled, after Basic it is not.
        /// </summary>
        private bool CanExecuteSetTransactionDiscountMethod_NoDiscountCommand(object parameter)
        {
            return (this.Transaction.Transaction_DiscountMethod == null
                || this.Transaction.Transaction_DiscountMethod.DiscountType != TransactionDiscountType.Basic);
        }

        public ICommand DiscountTransaction_SetFromRetailPriceCommand
        {
            get
            {
                if (setTransactionDiscountMethod_DiscountFromRetailPriceCommand == null)
                {
                    setTransactionDiscountMethod_DiscountFromRetailPriceCommand = new RelayCommand(ExecuteSetTransactionDiscountMethod_DiscountFromRetailPriceCommand, CanExecuteSetTransactionDiscountMethod_DiscountFromRetailPriceCommand);
                }
                return setTransactionDiscountMethod_DiscountFromRetailPriceCommand;
            }
        }

        /// <summary>
        /// Two paths: a parameter that parses into valid arguments sets the BasicPercentOff
        /// discount directly with its value and reason code; a null, unparsable or invalid
        /// parameter falls back to Discount_HandleApplyDiscountForTransaction with the same type.
        /// </summary>
        private void ExecuteSetTransactionDiscountMethod_DiscountFromRetailPriceCommand(object parameter)
        {
            try
            {
                if (parameter != null)
                {
                    // ParseParameterToArgs may give null, which is treated the same as an invalid
                    // result and falls through to the fallback call.
                    var parameters = ParseParameterToArgs(parameter);
                    if (parameters != null && parameters.IsValid)
                    {
                        this.Transaction.DiscountTransaction_SetDiscount(TransactionDiscountType.BasicPercentOff, parameters.DiscountValue, parameters.ReasonCode);
                        // Without this return, control would continue past the if blocks and
                        // Discount_HandleApplyDiscountForTransaction would also run after the
                        // discount had been set directly.
                        return;
                    }
                }
                Discount_HandleApplyDiscountForTransaction(TransactionDiscountType.BasicPercentOff);
            }
            catch (Exception ex)
            {
                LastCommandErrorMessage = ex.Message;
            }
        }

        /// <summary>
        /// Always enabled, unlike the no-discount command, so the same method can be applied again
        /// with a new value.
        /// </summary>
        private bool CanExecuteSetTransactionDiscountMethod_DiscountFromRetailPriceCommand(object parameter)
        {
            return true;
        }

        public ICommand DiscountTransaction_SetFromMinimumPriceCommand
        {
            get
            {
                if (setTransactionDiscountMethod_DiscountFromMinimumPriceCommand == null)
                {
                    setTransactionDiscountMethod_DiscountFromMinimumPriceCommand = new RelayCommand(ExecuteSetTransactionDiscountMethod_DiscountFromMinimumPriceCommand, CanExecuteSetTransactionDiscountMethod_DiscountFromMinimumPriceCommand);
                }
                return setTransactionDiscountMethod_DiscountFromMinimumPriceCommand;
            }
        }

        /// <summary>
        /// Same two-path pattern as the retail-price command, using
        /// TransactionDiscountType.MinimumPriceBasic for both the direct call and the fallback.
        /// </summary>
        private void ExecuteSetTransactionDiscountMethod_DiscountFromMinimumPriceCommand(object parameter)
        {
            try
            {
                if (parameter != null)
                {
                    var parameters = ParseParameterToArgs(parameter);
                    if (parameters != null && parameters.IsValid)
                    {
                        // Direct path: DiscountValue and ReasonCode from the parsed arguments are
                        // passed straight to DiscountTransaction_SetDiscount.
                        this.Transaction.DiscountTransaction_SetDiscount(TransactionDiscountType.MinimumPriceBasic, parameters.DiscountValue, parameters.ReasonCode);
                        return;
                    }
                }
                Discount_HandleApplyDiscountForTransaction(TransactionDiscountType.MinimumPriceBasic);
            }
            catch (Exception ex)
            {
                LastCommandErrorMessage = ex.Message;
            }
        }



        private bool CanExecuteSetTransactionDiscountMethod_DiscountFromMinimumPriceCommand(object parameter)
        {
            return true;
        }

        public ICommand DiscountTransaction_SetMarkupFromCostCommand
        {
            get
            {
                if (setTransactionDiscountMethod_MarkupFromCostCommand == null)
                {
                    setTransactionDiscountMethod_MarkupFromCostCommand = new RelayCommand(ExecuteSetTransactionDiscountMethod_MarkupFromCostCommand, CanExecuteSetTransactionDiscountMethod_MarkupFromCostCommand);
                }
                return setTransactionDiscountMethod_MarkupFromCostCommand;
            }
        }

        /// <summary>
        /// Same two-path pattern, using TransactionDiscountType.BasicPercentMarkup for both the
        /// direct call and the fallback.
        /// </summary>
        private void ExecuteSetTransactionDiscountMethod_MarkupFromCostCommand(object parameter)
        {
            try
            {
                if (parameter != null)
                {
                    var parameters = ParseParameterToArgs(parameter);
                    if (parameters != null && parameters.IsValid)
                    {
                        this.Transaction.DiscountTransaction_SetDiscount(TransactionDiscountType.BasicPercentMarkup, parameters.DiscountValue, parameters.ReasonCode);
                        return;
                    }
                }

                    // Reached when the parameter is null or its parsed arguments are null or not
                    // valid.
                    Discount_HandleApplyDiscountForTransaction(TransactionDiscountType.BasicPercentMarkup);
            }
            catch (Exception ex)
            {
                LastCommandErrorMessage = ex.Message;
            }
        }

        private bool CanExecuteSetTransactionDiscountMethod_MarkupFromCostCommand(object parameter)
        {
            return true;
        }

        public ICommand DiscountTransaction_SetProfitMarginCommand
        {
            get
            {
                if (setTransactionDiscountMethod_SetProfitMarginCommand == null)
                {
                    setTransactionDiscountMethod_SetProfitMarginCommand = new RelayCommand(ExecuteSetTransactionDiscountMethod_SetProfitMarginCommand, CanExecuteSetTransactionDiscountMethod_SetProfitMarginCommand);
                }
                return setTransactionDiscountMethod_SetProfitMarginCommand;
            }
        }

        /// <summary>
        /// Same two-path pattern, using TransactionDiscountType.BasicProfitMargin for both the
        /// direct call and the fallback.
        /// </summary>
        private void ExecuteSetTransactionDiscountMethod_SetProfitMarginCommand(object parameter)
        {
            try
            {
                if (parameter != null)
                {
                    var parameters = ParseParameterToArgs(parameter);
                    if (parameters != null && parameters.IsValid)
                    {
                        this.Transaction.DiscountTransaction_SetDiscount(TransactionDiscountType.BasicProfitMargin, parameters.DiscountValue, parameters.ReasonCode);
                        return;
                    }
                }

                Discount_HandleApplyDiscountForTransaction(TransactionDiscountType.BasicProfitMargin);
            }
            catch (Exception ex)
            {
                LastCommandErrorMessage = ex.Message;
            }
        }

        private bool CanExecuteSetTransactionDiscountMethod_SetProfitMarginCommand(object parameter)
        {
            return true;
        }

        public ICommand DiscountTransaction_SetPriceLevelDefaultCommand
        {
            get
            {
                if (setTransactionPriceLevel_DefaultPriceCommand == null)
                {
                    setTransactionPriceLevel_DefaultPriceCommand = new RelayCommand(ExecuteSetTransactionPriceLevel_DefaultPriceCommand, CanExecuteSetTransactionPriceLevel_DefaultPriceCommand);
                }
                return setTransactionPriceLevel_DefaultPriceCommand;
            }
        }

        /// <summary>
        /// The default price level follows the same two-path pattern as the discount methods, so a
        /// valid parameter sets PriceLevelDefault directly with its value and reason code.
        /// </summary>
        private void ExecuteSetTransactionPriceLevel_DefaultPriceCommand(object parameter)
        {
            try
            {
                if (parameter != null)
                {
                    var parameters = ParseParameterToArgs(parameter);
                    if (parameters != null && parameters.IsValid)
                    {
                        this.Transaction.DiscountTransaction_SetDiscount(TransactionDiscountType.PriceLevelDefault, parameters.DiscountValue, parameters.ReasonCode);
                        return;
                    }
                }
                Discount_HandleApplyDiscountForTransaction(TransactionDiscountType.PriceLevelDefault);
            }
            catch (Exception ex)
            {
                LastCommandErrorMessage = ex.Message;
            }
        }

        private bool CanExecuteSetTransactionPriceLevel_DefaultPriceCommand(object parameter)
        {
            return true;
        }

        public ICommand DiscountTransaction_SetPriceLevelACommand
        {
            get
            {
                if (setTransactionPriceLevel_PriceLevelACommand == null)
                {
                    setTransactionPriceLevel_PriceLevelACommand = new RelayCommand(ExecuteSetTransactionPriceLevel_PriceLevelACommand, CanExecuteSetTransactionPriceLevel_PriceLevelACommand);
                }
                return setTransactionPriceLevel_PriceLevelACommand;
            }
        }

        /// <summary>
        /// Unlike the default level, price level A ignores the parameter and always goes through
        /// Discount_HandleApplyDiscountForTransaction.
        /// </summary>
        private void ExecuteSetTransactionPriceLevel_PriceLevelACommand(object parameter)
        {
            try
            {
                Discount_HandleApplyDiscountForTransaction(TransactionDiscountType.PriceLevelA);
            }
            catch (Exception ex)
            {
                LastCommandErrorMessage = ex.Message;
            }
        }

        private bool CanExecuteSetTransactionPriceLevel_PriceLevelACommand(object parameter)
        {
            return true;
        }

        public ICommand DiscountTransaction_SetPriceLevelBCommand
        {
            get
            {
                if (setTransactionPriceLevel_PriceLevelBCommand == null)
                {
                    setTransactionPriceLevel_PriceLevelBCommand = new RelayCommand(ExecuteSetTransactionPriceLevel_PriceLevelBCommand, CanExecuteSetTransactionPriceLevel_PriceLevelBCommand);
                }
                return setTransactionPriceLevel_PriceLevelBCommand;
            }
        }

        /// <summary>
        /// Price level B always goes through Discount_HandleApplyDiscountForTransaction; the
        /// parameter is ignored.
        /// </summary>
        private void ExecuteSetTransactionPriceLevel_PriceLevelBCommand(object parameter)
        {
            try
            {
                Discount_HandleApplyDiscountForTransaction(TransactionDiscountType.PriceLevelB);
            }
            catch (Exception ex)
            {
                LastCommandErrorMessage = ex.Message;
            }
        }

        private bool CanExecuteSetTransactionPriceLevel_PriceLevelBCommand(object parameter)
        {
            return true;
        }

        public ICommand DiscountTransaction_SetPriceLevelCCommand
        {
            get
            {
                if (setTransactionPriceLevel_PriceLevelCCommand == null)
                {
                    setTransactionPriceLevel_PriceLevelCCommand = new RelayCommand(ExecuteSetTransactionPriceLevel_PriceLevelCCommand, CanExecuteSetTransactionPriceLevel_PriceLevelCCommand);
                }
                return setTransactionPriceLevel_PriceLevelCCommand;
            }
        }


        /// <summary>
        /// Price level C always goes through Discount_HandleApplyDiscountForTransaction; the
        /// parameter is ignored.
        /// </summary>
        private void ExecuteSetTransactionPriceLevel_PriceLevelCCommand(object parameter)
        {
            try
            {
                Discount_HandleApplyDiscountForTransaction(TransactionDiscountType.PriceLevelC);
            }
            catch (Exception ex)
            {
                LastCommandErrorMessage = ex.Message;
            }
        }

        private bool CanExecuteSetTransactionPriceLevel_PriceLevelCCommand(object parameter)
        {
            return true;
        }

        /// <summary>
        /// Marked Obsolete with error set to true, so any reference to this property from C# code
        /// fails to compile; its Execute handler has an empty body.
        /// </summary>
        [Obsolete("Deprecated", true)]
        public ICommand DiscountItem_SetDiscountCommand
        {
            get
            {
                if (discountCurrentItemCommand == null)
                {
                    discountCurrentItemCommand = new RelayCommand(ExecuteDiscountCurrentItemCommand, CanExecuteDiscountCurrentItemCommand);
                }
                return discountCurrentItemCommand;
            }
        }

        /// <summary>
        /// Empty body: running this command changes nothing.
        /// </summary>
        private void ExecuteDiscountCurrentItemCommand(object parameter)
        {
        }

        /// <summary>
        /// Enabled only when a selected item exists, is discountable and has an EffectivePrice
        /// above zero; an item priced at 0 disables it.
        /// </summary>
        private bool CanExecuteDiscountCurrentItemCommand(object parameter)
        {
            if (this.Transaction.SelectedItem != null  && this.Transaction.SelectedItem.IsDiscountable && this.Transaction.SelectedItem.EffectivePrice > 0 )
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        // Discount Item
        public ICommand DiscountItem_SetNoDiscountCommand
        {
            get
            {
                if (discountItem_NoDiscountCommand == null)
                {
                    discountItem_NoDiscountCommand = new RelayCommand(Execute_DiscountItem_NoDiscountCommand, CanExecute_DiscountItem_NoDiscountCommand);
                }
                return discountItem_NoDiscountCommand;
            }
        }

        /// <summary>
        /// The parameter must be an ITransactionItem; because the is test is false for null, a null
        /// parameter is rejected as well. The thrown exception is caught by this method's own
        /// catch, so it ends as LastCommandErrorMessage rather than escaping.
        /// </summary>
        private void Execute_DiscountItem_NoDiscountCommand(object parameter)
        {
            try
            {
                if (!(parameter is ITransactionItem))
                {
                    throw new Exception(SharedConstants.DISCOUNT_ACTION_PARAMETERCANNOTNULLORISNOTTRANSACTIONITEM_MESSAGE);
                }

                // This cast cannot throw after the type test above; the item comes from the
                // parameter, not from Transaction.SelectedItem.
                var tItem = (ITransactionItem)parameter;
                Discount_HandleApplyDiscountForCurrentItem(DiscountItemMethod.NoDiscount, tItem);

            }
            catch (Exception ex)
            {
                LastCommandErrorMessage = ex.Message;
            }
        }

        /// <summary>
        /// Enabled when exactly one item is selected and it is already discounted, or when more
        /// than one is selected. With several selected no per-item test is made: two undiscounted
        /// items still enable the command.
        /// </summary>
        private bool CanExecute_DiscountItem_NoDiscountCommand(object parameter)
        {
            if ((this.Transaction.SelectedItem != null && this.Transaction.SelectedItem.IsDiscounted && this.Transaction.SelectedItems.Count == 1) || this.Transaction.SelectedItems.Count > 1)
            {
                return true;
            }
            else 
            {

                return false; 
            }
        }

        public ICommand DiscountItem_SetPercentFromCurrentPriceCommand
        {
            get
            {
                if (discountItem_PercentageFromCurrentPriceCommand == null)
                {
                    discountItem_PercentageFromCurrentPriceCommand = new RelayCommand(Execute_DiscountItem_PercentageFromCurrentPriceCommand, CanExecute_DiscountItem_PercentageFromCurrentPriceCommand);
                }
                return discountItem_PercentageFromCurrentPriceCommand;
            }
        }

        /// <summary>
        /// Applies DiscountItemMethod.PercentageFromCurrentPrice to the item given as parameter,
        /// after the same ITransactionItem check as the no-discount command.
        /// </summary>
        private void Execute_DiscountItem_PercentageFromCurrentPriceCommand(object parameter)
        {
            try
            {
                if (!(parameter is ITransactionItem))
                {
                    throw new Exception(SharedConstants.DISCOUNT_ACTION_PARAMETERCANNOTNULLORISNOTTRANSACTIONITEM_MESSAGE);
                }

                var tItem = (ITransactionItem)parameter;
                Discount_HandleApplyDiscountForCurrentItem(DiscountItemMethod.PercentageFromCurrentPrice, tItem);
            }
            catch (Exception ex)
            {
                LastCommandErrorMessage = ex.Message;
            }
        }

        /// <summary>
        /// Same selection rule as the no-discount command, but a single selected item must be
        /// discountable rather than already discounted; more than one selected item always enables
        /// it.
        /// </summary>
        private bool CanExecute_DiscountItem_PercentageFromCurrentPriceCommand(object parameter)
        {
            if ((this.Transaction.SelectedItem != null && this.Transaction.SelectedItem.IsDiscountable && this.Transaction.SelectedItems.Count == 1) || this.Transaction.SelectedItems.Count > 1)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        public ICommand DiscountItem_SetPercentFromRetailPriceCommand
        {
            get
            {
                if (discountItem_PercentageFromRetailPriceCommand == null)
                {
                    discountItem_PercentageFromRetailPriceCommand = new RelayCommand(Execute_DiscountItem_PercentageFromRetailPriceCommand, CanExecute_DiscountItem_PercentageFromRetailPriceCommand);
                }
                return discountItem_PercentageFromRetailPriceCommand;
            }
        }

        /// <summary>
        /// Applies DiscountItemMethod.PercentageFromRetailPrice to the item given as parameter; a
        /// null or wrong-typed parameter ends as LastCommandErrorMessage.
        /// </summary>
        private void Execute_DiscountItem_PercentageFromRetailPriceCommand(object parameter)
        {
            try
            {
                if (!(parameter is ITransactionItem))
                {
                    throw new Exception(SharedConstants.DISCOUNT_ACTION_PARAMETERCANNOTNULLORISNOTTRANSACTIONITEM_MESSAGE);
                }

                var tItem = (ITransactionItem)parameter;
                Discount_HandleApplyDiscountForCurrentItem(DiscountItemMethod.PercentageFromRetailPrice, tItem);
            }
            catch (Exception ex)
            {
                LastCommandErrorMessage = ex.Message;
            }
        }

        /// <summary>
        /// Enabled for one discountable selected item or for any selection of two or more items.
        /// </summary>
        private bool CanExecute_DiscountItem_PercentageFromRetailPriceCommand(object parameter)
        {
            if ((this.Transaction.SelectedItem != null  && this.Transaction.SelectedItem.IsDiscountable && this.Transaction.SelectedItems.Count == 1) || this.Transaction.SelectedItems.Count > 1)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        public ICommand DiscountItem_SetMarkupFromCostCommand
        {
            get
            {
                if (discountItem_MarkupFromCostCommand == null)
                {
                    discountItem_MarkupFromCostCommand = new RelayCommand(Execute_DiscountItem_MarkupFromCostCommand, CanExecute_DiscountItem_MarkupFromCostCommand);
                }
                return discountItem_MarkupFromCostCommand;
            }
        }

        /// <summary>
        /// Applies DiscountItemMethod.PercentageMarkupFromCost to the item given as parameter after
        /// the ITransactionItem check.
        /// </summary>
        private void Execute_DiscountItem_MarkupFromCostCommand(object parameter)
        {
            try
            {
                if (!(parameter is ITransactionItem))
                {
                    throw new Exception(SharedConstants.DISCOUNT_ACTION_PARAMETERCANNOTNULLORISNOTTRANSACTIONITEM_MESSAGE);
                }

                var tItem = (ITransactionItem)parameter;
                Discount_HandleApplyDiscountForCurrentItem(DiscountItemMethod.PercentageMarkupFromCost, tItem);
            }
            catch (Exception ex)
            {
                LastCommandErrorMessage = ex.Message;
            }
        }

        /// <summary>
        /// Same discountable-or-multiple selection rule as the other item discount commands.
        /// </summary>
        private bool CanExecute_DiscountItem_MarkupFromCostCommand(object parameter)
        {
            if ((this.Transaction.SelectedItem != null && this.Transaction.SelectedItem.IsDiscountable && this.Transaction.SelectedItems.Count == 1) || this.Transaction.SelectedItems.Count > 1)
            {
                return true;
            }
            else 
            {
                return false;
            }
        }

        public ICommand DiscountItem_SetProfitMarginCommand
        {
            get
            {
                if (discountItem_SetProfitMarginCommand == null)
                {
                    discountItem_SetProfitMarginCommand = new RelayCommand(Execute_DiscountItem_SetProfitMarginCommand, CanExecute_DiscountItem_SetProfitMarginCommand);
                }
                return discountItem_SetProfitMarginCommand;
            }
        }

        /// <summary>
        /// Applies DiscountItemMethod.ProfitMargin to the item given as parameter after the
        /// ITransactionItem check.
        /// </summary>
        private void Execute_DiscountItem_SetProfitMarginCommand(object parameter)
        {
            try
            {
                if (!(parameter is ITransactionItem))
                {
                    throw new Exception(SharedConstants.DISCOUNT_ACTION_PARAMETERCANNOTNULLORISNOTTRANSACTIONITEM_MESSAGE);
                }

                var tItem = (ITransactionItem)parameter;
                Discount_HandleApplyDiscountForCurrentItem(DiscountItemMethod.ProfitMargin, tItem);
            }
            catch (Exception ex)
            {
                LastCommandErrorMessage = ex.Message;
            }
        }

        /// <summary>
        /// Same discountable-or-multiple selection rule; with one selected item that is not
        /// discountable the command is disabled.
        /// </summary>
        private bool CanExecute_DiscountItem_SetProfitMarginCommand(object parameter)
        {
            if ((this.Transaction.SelectedItem != null && this.Transaction.SelectedItem.IsDiscountable && this.Transaction.SelectedItems.Count == 1) || this.Transaction.SelectedItems.Count > 1)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        public ICommand DiscountItem_SetDollarAmountFromCurrentPriceCommand
        {
            get
            {
                if (discountItem_DollarAmountFromCurrentPriceCommand == null)
                {
                    discountItem_DollarAmountFromCurrentPriceCommand = new RelayCommand(Execute_DiscountItem_DollarAmountFromCurrentPriceCommand, CanExecute_DiscountItem_DollarAmountFromCurrentPrice);
                }
                return discountItem_DollarAmountFromCurrentPriceCommand;
            }
        }

        /// <summary>
        /// Applies DiscountItemMethod.DollarAmountFromCurrentPrice to the item given as parameter
        /// after the ITransactionItem check.
        /// </summary>
        private void Execute_DiscountItem_DollarAmountFromCurrentPriceCommand(object parameter)
        {
            try
            {
                if (!(parameter is ITransactionItem))
                {
                    throw new Exception(SharedConstants.DISCOUNT_ACTION_PARAMETERCANNOTNULLORISNOTTRANSACTIONITEM_MESSAGE);
                }

                var tItem = (ITransactionItem)parameter;
                Discount_HandleApplyDiscountForCurrentItem(DiscountItemMethod.DollarAmountFromCurrentPrice, tItem);
            }
            catch (Exception ex)
            {
                LastCommandErrorMessage = ex.Message;
            }
        }

        /// <summary>
        /// Same discountable-or-multiple selection rule as the percentage and margin item commands.
        /// </summary>
        private bool CanExecute_DiscountItem_DollarAmountFromCurrentPrice(object parameter)
        {
            if ((this.Transaction.SelectedItem != null && this.Transaction.SelectedItem.IsDiscountable && this.Transaction.SelectedItems.Count == 1) || this.Transaction.SelectedItems.Count > 1)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Marked Obsolete with error set to true, so code references to this property fail to
        /// compile; its Execute handler does nothing.
        /// </summary>
        [Obsolete("Deprecated", true)]
        public ICommand DiscountAllItems_SetDiscountCommand
        {
            get
            {
                if (discountAllItemsCommand == null)
                {
                    discountAllItemsCommand = new RelayCommand(ExecuteDiscountAllItemsCommand, CanExecuteDiscountAllItemsCommand);
                }
                return discountAllItemsCommand;
            }
        }

        private void ExecuteDiscountAllItemsCommand(object parameter)
        {
        }
        /// <summary>
        /// Enabled as soon as TransactionItemCollection holds at least one item; an empty
        /// collection disables it.
        /// </summary>
        private bool CanExecuteDiscountAllItemsCommand(object parameter)
        {
            if (this.Transaction.TransactionItemCollection.Any())
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Built on first read and cached in its backing field, following the same lazy pattern as
        /// every other command property here.
        /// </summary>
        public ICommand DiscountAllItems_SetPercentFromCurrentPriceCommand
        {
            get
            {
                if (discountAllItems_PercentageFromCurrentPriceCommand == null)
                {
                    discountAllItems_PercentageFromCurrentPriceCommand = new RelayCommand(ExecuteDiscountAllItems_PercentageFromCurrentPriceCommand, CanExecuteDiscountAllItems_PercentageFromCurrentPriceCommand);
                }
                return discountAllItems_PercentageFromCurrentPriceCommand;
            }
        }
    }
}
