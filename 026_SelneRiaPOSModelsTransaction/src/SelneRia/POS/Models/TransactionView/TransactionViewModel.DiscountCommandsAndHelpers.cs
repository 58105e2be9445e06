using System;
using System.ComponentModel.Composition;
using System.Globalization;
using System.Linq;
using System.Windows;
using SelneRia.POS.Core.Shared;
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Commands;
using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Core.Shared.Contracts.ViewModels;
using SelneRia.POS.Core.Shared.Enumerations;
using SelneRia.POS.Resources;
using SelneRia.POS.Core.Shared.Extensions;
using SelneRia.POS.Core.Shared.Helpers;
using SelneRia.POS.Core.Shared.Services;
using SelneRia.POS.Models.Transaction;
using MELDADEX.Framework;
using System.Windows.Input;
using SelneRia.POS.Core.Shared.Contracts.Factories;

namespace SelneRia.POS.Models.TransactionView
{
    public partial class TransactionViewModel : BaseViewModel, ITransactionViewModel
    {
        #region Discount Commands

        /// <summary>
        /// Execute Percent Markup From Current Price for all items, Current Price = quantity * price
        /// </summary>
        /// <param name="parameter"></param>
        private void ExecuteDiscountAllItems_PercentageFromCurrentPriceCommand(object parameter)
        {
            try
            {
                //invoke discount all items dialog
                if (parameter != null)
                {
                    //try to parse parameter 
                    DiscountCommandArgs discountCommandArgs = ParseParameterToArgs(parameter);
                    // A parameter that is present but not a number does not fail the command. It
                    // falls through and opens the discount dialog instead.
                    if (discountCommandArgs != null && discountCommandArgs.IsValid)
                    {
                        // A percent discount goes in the first numeric argument and the amount
                        // argument stays 0. The amount-based all-items commands use the other
                        // argument, so the two must not be swapped.
                        Transaction.DiscountAllItems_SetDiscount(DiscountAllItemsMethod.PercentageFromCurrentPrice,
                            discountCommandArgs.DiscountValue, 0, discountCommandArgs.ReasonCode);
                        return;
                    }
                }

                Discount_HandleApplyDiscountForAllItems(DiscountAllItemsMethod.PercentageFromCurrentPrice);
            }
            catch (Exception ex)
            {
                // Errors are shown through LastCommandErrorMessage instead of leaving the command
                // handler, so a failed discount leaves the sale screen usable. The same pattern is
                // repeated in every command below.
                LastCommandErrorMessage = ex.Message;
            }
        }

        /// <summary>
        /// Can Execute Percent Markup From Current Price for all items, Current Price = quantity * price
        /// </summary>
        /// <param name="parameter"></param>
        /// <returns></returns>
        private bool CanExecuteDiscountAllItems_PercentageFromCurrentPriceCommand(object parameter)
        {
            // All-items discounts are enabled only when the sale has at least one item.
            return Transaction.TransactionItemCollection.Any();
        }

        /// <summary>
        /// Sets Amount From Current Price for all items, Current Price = quantity * price
        /// </summary>
        public ICommand DiscountAllItems_SetAmountFromCurrentPriceCommand
        {
            get
            {
                // The command is created on first access and cached, so every binding shares one
                // instance and one CanExecute evaluation. All the command properties below follow
                // this pattern.
                return discountAllItems_DiscountDollarAmountFromCurrentPriceCommand ??
                       (discountAllItems_DiscountDollarAmountFromCurrentPriceCommand =
                           new RelayCommand(ExecuteDiscountAllItems_DollarAmountFromCurrentPriceCommand,
                               CanExecuteDiscountAllItems_DollarAmountFromCurrentPriceCommand));
            }
        }

        /// <summary>
        /// execute Sets Amount From Current Price for all items, Current Price = quantity * price
        /// </summary>
        /// <param name="parameter"></param>
        private void ExecuteDiscountAllItems_DollarAmountFromCurrentPriceCommand(object parameter)
        {
            try
            {
                //invoke discount all items dialog
                if (parameter != null)
                {
                    //try to parse parameter 
                    DiscountCommandArgs discountCommandArgs = ParseParameterToArgs(parameter);
                    if (discountCommandArgs != null && discountCommandArgs.IsValid)
                    {
                        // A dollar amount goes in the second numeric argument and the percent
                        // argument is 0, which is the reverse of the percentage command.
                        Transaction.DiscountAllItems_SetDiscount(DiscountAllItemsMethod.DollarAmountFromCurrentPrice, 0,
                            discountCommandArgs.DiscountValue, discountCommandArgs.ReasonCode);
                        return;
                    }
                }

                Discount_HandleApplyDiscountForAllItems(DiscountAllItemsMethod.DollarAmountFromCurrentPrice);
            }
            catch (Exception ex)
            {
                LastCommandErrorMessage = ex.Message;
            }
        }

        /// <summary>
        /// Can execute command Sets Amount From Current Price for all items, Current Price = quantity * price
        /// </summary>
        /// <param name="parameter"></param>
        /// <returns></returns>
        private bool CanExecuteDiscountAllItems_DollarAmountFromCurrentPriceCommand(object parameter)
        {
            return Transaction.TransactionItemCollection.Any();
        }

        /// <summary>
        /// Sets Amount From Current Subtotal:- if you are current subtotal is 26.98, the dialog be prepopulated with
        /// 24.99. if you subtract 24.99 from 26.98, you receive a difference of 1.99
        /// </summary>
        public ICommand DiscountAllItems_SetSubtotalAmountCommand
        {
            get
            {
                return discountAllItems_SetSubtotalAmountCommand ??
                       (discountAllItems_SetSubtotalAmountCommand =
                           new RelayCommand(ExecuteDiscountAllItems_SetSubtotalAmountCommand,
                               CanExecuteDiscountAllItems_SetSubtotalAmountCommand));
            }
        }

        /// <summary>
        ///  execute Sets Amount From Current Subtotal 
        /// </summary>
        /// <param name="parameter"></param>
        private void ExecuteDiscountAllItems_SetSubtotalAmountCommand(object parameter)
        {
            try
            {
                //invoke discount all items dialog
                if (parameter != null)
                {
                    //try to parse parameter 
                    DiscountCommandArgs discountCommandArgs = ParseParameterToArgs(parameter);
                    if (discountCommandArgs != null && discountCommandArgs.IsValid)
                    {
                        // The value here is the target subtotal, not the discount itself. It uses
                        // the amount argument. For example, a subtotal of 26.98 with a value of
                        // 24.99 means the sale is reduced by 1.99.
                        Transaction.DiscountAllItems_SetDiscount(DiscountAllItemsMethod.SetSubtotalAmount, 0,
                            discountCommandArgs.DiscountValue, discountCommandArgs.ReasonCode);
                        return;
                    }
                }

                Discount_HandleApplyDiscountForAllItems(DiscountAllItemsMethod.SetSubtotalAmount);
            }
            catch (Exception ex)
            {
                LastCommandErrorMessage = ex.Message;
            }
        }

        /// <summary>
        /// can execute Sets Amount From Current Subtotal 
        /// </summary>
        /// <param name="parameter"></param>
        /// <returns></returns>
        private bool CanExecuteDiscountAllItems_SetSubtotalAmountCommand(object parameter)
        {
            return Transaction.TransactionItemCollection.Any();
        }

        /// <summary>
        /// Sets no discount for all items
        /// </summary>
        public ICommand DiscountAllItems_SetNoDiscountCommand
        {
            get
            {
                return discountAllItems_SetNoDiscountCommand ??
                       (discountAllItems_SetNoDiscountCommand = new RelayCommand(ExecuteDiscountAllItems_NoneCommand,
                           CanExecuteDiscountAllItems_NoneCommand));
            }
        }

        /// <summary>
        /// execute sets discount None for transaction
        /// </summary>
        /// <param name="parameter"></param>
        private void ExecuteDiscountAllItems_NoneCommand(object parameter)
        {
            try
            {
                // Removing the discount from all items needs no value. The helper applies it
                // directly without a dialog, and any parameter is ignored.
                Discount_HandleApplyDiscountForAllItems(DiscountAllItemsMethod.None);
            }
            catch (Exception ex)
            {
                LastCommandErrorMessage = ex.Message;
            }
        }

        /// <summary>
        /// can execute sets discount None for transaction
        /// </summary>
        /// <param name="parameter"></param>
        /// <returns></returns>
        private bool CanExecuteDiscountAllItems_NoneCommand(object parameter)
        {
            // Removing all-items discounts is enabled only when at least one item is already
            // discounted. An empty sale returns false without scanning.
            if (Transaction.TransactionItemCollection.Any())
            {
                return Transaction.TransactionItemCollection.Any(x => x.IsDiscounted); //true if there's a discount
            }

            return false;
        }

        /// <summary>
        /// Sets Price Level A
        /// </summary>
        public ICommand DiscountAllItems_SetPriceLevelACommand
        {
            get
            {
                return discountAllItems_SetPriceLevelACommand ??
                       (discountAllItems_SetPriceLevelACommand = new RelayCommand(
                           ExecuteDiscountAllItems_SetPriceLevelACommand, CanExecuteDiscountAllItems_SetPriceLevelACommand));
            }
        }

        /// <summary>
        /// execute discount transaction for price level a
        /// </summary>
        /// <param name="parameter"></param>
        private void ExecuteDiscountAllItems_SetPriceLevelACommand(object parameter)
        {
            try
            {
                // Price levels need no entered value, so the helper applies them straight away and
                // any parameter is ignored.
                Discount_HandleApplyDiscountForAllItems(DiscountAllItemsMethod.PriceLevelA);
            }
            catch (Exception ex)
            {
                LastCommandErrorMessage = ex.Message;
            }
        }

        /// <summary>
        /// can execute discount transaction for price level a
        /// </summary>
        /// <param name="parameter"></param>
        /// <returns></returns>
        private bool CanExecuteDiscountAllItems_SetPriceLevelACommand(object parameter)
        {
            return Transaction.TransactionItemCollection.Any();
        }

        /// <summary>
        /// Sets price level B  for all items in transaction
        /// </summary>
        public ICommand DiscountAllItems_SetPriceLevelBCommand
        {
            get
            {
                return discountAllItems_SetPriceLevelBCommand ??
                       (discountAllItems_SetPriceLevelBCommand = new RelayCommand(
                           ExecuteDiscountAllItems_SetPriceLevelBCommand, CanExecuteDiscountAllItems_SetPriceLevelBCommand));
            }
        }

        /// <summary>
        /// Execute sets price level B  for all items in transaction
        /// </summary>
        /// <param name="parameter"></param>
        private void ExecuteDiscountAllItems_SetPriceLevelBCommand(object parameter)
        {
            try
            {
                Discount_HandleApplyDiscountForAllItems(DiscountAllItemsMethod.PriceLevelB);
            }
            catch (Exception ex)
            {
                LastCommandErrorMessage = ex.Message;
            }
        }

        /// <summary>
        /// Can execute sets price level B  for all items in transaction
        /// </summary>
        /// <param name="parameter"></param>
        /// <returns></returns>
        private bool CanExecuteDiscountAllItems_SetPriceLevelBCommand(object parameter)
        {
            return Transaction.TransactionItemCollection.Any();
        }

        /// <summary>
        /// Sets price level C for all items in transaction
        /// </summary>
        public ICommand DiscountAllItems_SetPriceLevelCCommand
        {
            get
            {
                return discountAllItems_SetPriceLevelCCommand ??
                       (discountAllItems_SetPriceLevelCCommand = new RelayCommand(
                           ExecuteDiscountAllItems_SetPriceLevelCCommand, CanExecuteDiscountAllItems_SetPriceLevelCCommand));
            }
        }

        /// <summary>
        /// execute sets price level C for all items in transaction
        /// </summary>
        /// <param name="parameter"></param>
        private void ExecuteDiscountAllItems_SetPriceLevelCCommand(object parameter)
        {
            try
            {
                Discount_HandleApplyDiscountForAllItems(DiscountAllItemsMethod.PriceLevelC);
            }
            catch (Exception ex)
            {
                LastCommandErrorMessage = ex.Message;
            }
        }

        /// <summary>
        /// Can execute Sets price level C for all items in transaction
        /// </summary>
        /// <param name="parameter"></param>
        /// <returns></returns>
        private bool CanExecuteDiscountAllItems_SetPriceLevelCCommand(object parameter)
        {
            return Transaction.TransactionItemCollection.Any();
        }

        /// <summary>
        /// Sets price level default
        /// </summary>
        public ICommand DiscountAllItems_SetPriceLevelDefaultCommand
        {
            get
            {
                return discountAllItems_SetPriceLevelDefaultCommand ?? (discountAllItems_SetPriceLevelDefaultCommand =
                           new RelayCommand(ExecuteDiscountAllItems_SetPriceLevelDefaultCommand,
                               CanExecuteDiscountAllItems_SetPriceLevelDefaultCommand));
            }
        }

        /// <summary>
        /// execute sets price level default
        /// </summary>
        /// <param name="parameter"></param>
        private void ExecuteDiscountAllItems_SetPriceLevelDefaultCommand(object parameter)
        {
            try
            {
                Discount_HandleApplyDiscountForAllItems(DiscountAllItemsMethod.PriceLevelDefault);
            }
            catch (Exception ex)
            {
                LastCommandErrorMessage = ex.Message;
            }
        }

        /// <summary>
        /// can execute sets price level default
        /// </summary>
        /// <param name="parameter"></param>
        /// <returns></returns>
        private bool CanExecuteDiscountAllItems_SetPriceLevelDefaultCommand(object parameter)
        {
            return Transaction.TransactionItemCollection.Any();
        }

        /// <summary>
        /// Set no discount for current item
        /// </summary>
        public ICommand DiscountCurrentItem_SetNoDiscountCommand
        {
            get
            {
                return discountCurrentItem_SetNoDiscountCommand ??
                       (discountCurrentItem_SetNoDiscountCommand = new RelayCommand(
                           ExecuteDiscountCurrentItem_SetNoDiscountCommand,
                           CanExecuteDiscountCurrentItem_SetNoDiscountCommand));
            }
        }

        /// <summary>
        /// /execute Sets no discount for current item
        /// </summary>
        /// <param name="parameter"></param>
        private void ExecuteDiscountCurrentItem_SetNoDiscountCommand(object parameter)
        {
            try
            {
                // No value or reason is needed to remove the current item's discount, so this
                // always applies directly.
                Transaction.DiscountCurrentItem_SetNoDiscount();
            }
            catch (Exception ex)
            {
                LastCommandErrorMessage = ex.Message;
            }
        }

        /// <summary>
        /// /can execute Sets no discount for current item
        /// </summary>
        /// <param name="parameter"></param>
        /// <returns></returns>
        private bool CanExecuteDiscountCurrentItem_SetNoDiscountCommand(object parameter)
        {
            // This is enabled for a single selected line only if that line is discountable. With
            // more than one line selected it is enabled regardless of IsDiscountable. With a
            // SelectedItem but no entry in SelectedItems it is disabled. The same rule is repeated
            // by every current-item command below.
            return ((Transaction.SelectedItem != null) && Transaction.SelectedItem.IsDiscountable && Transaction.SelectedItems.Count == 1)
                || Transaction.SelectedItems.Count > 1;
        }
        /// <summary>
        /// Sets Percent From Current Price such as markup
        /// </summary>
        public ICommand DiscountCurrentItem_SetPercentFromCurrentPriceCommand
        {
            get
            {
                return discountCurrentItem_SetPercentFromCurrentPriceCommand ??
                       (discountCurrentItem_SetPercentFromCurrentPriceCommand =
                           new RelayCommand(ExecuteDiscountCurrentItem_SetPercentFromCurrentPriceCommand,
                               CanExecuteDiscountCurrentItem_SetPercentFromCurrentPriceCommand));
            }
        }

        /// <summary>
        /// execute Sets Percent From Current Price such as markup
        /// </summary>
        /// <param name="parameter"></param>
        private void ExecuteDiscountCurrentItem_SetPercentFromCurrentPriceCommand(object parameter)
        {
            try
            {
                if (parameter != null)
                {
                    //try to parse parameter 
                    DiscountCommandArgs discountCommandArgs = ParseParameterToArgs(parameter);
                    if (discountCommandArgs != null && discountCommandArgs.IsValid)
                    {
                        // Only Transaction.SelectedItem is passed here, even when CanExecute
                        // allowed several selected lines.
                        Transaction.TransactionItem_SetDiscount(Transaction.SelectedItem,
                            DiscountItemMethod.PercentFromCurrentPrice, discountCommandArgs.DiscountValue,
                            discountCommandArgs.ReasonCode);
                        return;
                    }
                }

                Discount_HandleApplyDiscountForCurrentItem(DiscountItemMethod.PercentFromCurrentPrice,
                    Transaction.SelectedItem);
            }
            catch (Exception ex)
            {
                LastCommandErrorMessage = ex.Message;
            }
        }

        /// <summary>
        /// can execute Sets Percent From Current Price such as Percent Markup Up
        /// </summary>
        /// <param name="parameter"></param>
        /// <returns></returns>
        private bool CanExecuteDiscountCurrentItem_SetPercentFromCurrentPriceCommand(object parameter)
        {
            return ((Transaction.SelectedItem != null) && Transaction.SelectedItem.IsDiscountable && Transaction.SelectedItems.Count == 1)
                || Transaction.SelectedItems.Count > 1;
        }

        /// <summary>
        /// Sets Percent From Retail Price
        /// </summary>
        public ICommand DiscountCurrentItem_SetPercentFromRetailPriceCommand
        {
            get
            {
                return discountCurrentItem_SetPercentFromRetailPriceCommand ??
                       (discountCurrentItem_SetPercentFromRetailPriceCommand =
                           new RelayCommand(ExecuteDiscountCurrentItem_SetPercentFromRetailPriceCommand,
                               CanExecuteDiscountCurrentItem_SetPercentFromRetailPriceCommand));
            }
        }

        /// <summary>
        /// execute Sets Percent From Retail Price
        /// </summary>
        /// <param name="parameter"></param>
        private void ExecuteDiscountCurrentItem_SetPercentFromRetailPriceCommand(object parameter)
        {
            try
            {
                if (parameter != null)
                {
                    //try to parse parameter 
                    DiscountCommandArgs discountCommandArgs = ParseParameterToArgs(parameter);
                    if (discountCommandArgs != null && discountCommandArgs.IsValid)
                    {
                        // The parsed value is a percent taken from the retail price, not from the
                        // current price.
                        Transaction.TransactionItem_SetDiscount(Transaction.SelectedItem,
                            DiscountItemMethod.PercentFromRetailPrice, discountCommandArgs.DiscountValue,
                            discountCommandArgs.ReasonCode);
                        return;
                    }
                }
                Discount_HandleApplyDiscountForCurrentItem(DiscountItemMethod.PercentFromRetailPrice,
                    Transaction.SelectedItem);
            }
            catch (Exception ex)
            {
                LastCommandErrorMessage = ex.Message;
            }
        }

        /// <summary>
        /// can execute Sets Percent From Retail Price
        /// </summary>
        /// <param name="parameter"></param>
        /// <returns></returns>
        private bool CanExecuteDiscountCurrentItem_SetPercentFromRetailPriceCommand(object parameter)
        {
            return ((Transaction.SelectedItem != null) && Transaction.SelectedItem.IsDiscountable && Transaction.SelectedItems.Count == 1)
                || Transaction.SelectedItems.Count > 1;
        }

        /// <summary>
        /// Sets Percent Markup From Cost
        /// </summary>
        public ICommand DiscountCurrentItem_SetMarkupFromCostCommand
        {
            get
            {
                return discountCurrentItem_SetMarkupFromCostCommand ??
                       (discountCurrentItem_SetMarkupFromCostCommand =
                           new RelayCommand(ExecuteDiscountCurrentItem_SetMarkupFromCostCommand,
                               CanExecuteDiscountCurrentItem_SetMarkupFromCostCommand));
            }
        }

        /// <summary>
        /// execute Sets Percent Markup From Cost
        /// </summary>
        /// <param name="parameter"></param>
        private void ExecuteDiscountCurrentItem_SetMarkupFromCostCommand(object parameter)
        {
            try
            {
                if (parameter != null)
                {
                    //try to parse parameter 
                    DiscountCommandArgs discountCommandArgs = ParseParameterToArgs(parameter);
                    if (discountCommandArgs != null && discountCommandArgs.IsValid)
                    {
                        // The parsed value is a markup percent applied over cost.
                        Transaction.TransactionItem_SetDiscount(Transaction.SelectedItem,
                            DiscountItemMethod.PercentMarkupFromCost, discountCommandArgs.DiscountValue,
                            discountCommandArgs.ReasonCode);
                        return;
                    }
                }

                Discount_HandleApplyDiscountForCurrentItem(DiscountItemMethod.PercentMarkupFromCost,
                    Transaction.SelectedItem);
            }
            catch (Exception ex)
            {
                LastCommandErrorMessage = ex.Message;
            }
        }

        /// <summary>
        /// can execute Sets Percent Markup From Cost
        /// </summary>
        /// <param name="parameter"></param>
        /// <returns></returns>
        private bool CanExecuteDiscountCurrentItem_SetMarkupFromCostCommand(object parameter)
        {
            return ((Transaction.SelectedItem != null) && Transaction.SelectedItem.IsDiscountable && Transaction.SelectedItems.Count == 1)
                || Transaction.SelectedItems.Count > 1;
        }

        /// <summary>
        /// Sets Profit Margin for current item
        /// </summary>
        public ICommand DiscountCurrentItem_SetProfitMarginCommand
        {
            get
            {
                return discountCurrentItem_SetProfitMarginCommand ??
                       (discountCurrentItem_SetProfitMarginCommand =
                           new RelayCommand(ExecuteDiscountCurrentItem_SetProfitMarginCommand,
                               CanExecuteDiscountCurrentItem_SetProfitMarginCommand));
            }
        }

        /// <summary>
        ///  execute Sets Profit Margin for current item
        /// </summary>
        /// <param name="parameter"></param>
        private void ExecuteDiscountCurrentItem_SetProfitMarginCommand(object parameter)
        {
            try
            {
                if (parameter != null)
                {
                    //try to parse parameter 
                    DiscountCommandArgs discountCommandArgs = ParseParameterToArgs(parameter);
                    if (discountCommandArgs != null && discountCommandArgs.IsValid)
                    {
                        // The parsed value is the profit margin to set, not a discount amount.
                        Transaction.TransactionItem_SetDiscount(Transaction.SelectedItem,
                            DiscountItemMethod.ProfitMargin, discountCommandArgs.DiscountValue,
                            discountCommandArgs.ReasonCode);
                        return;
                    }
                }

                Discount_HandleApplyDiscountForCurrentItem(DiscountItemMethod.ProfitMargin, Transaction.SelectedItem);
            }
            catch (Exception ex)
            {
                LastCommandErrorMessage = ex.Message;
            }
        }

        /// <summary>
        ///  can execute Sets Profit Margin for current item
        /// </summary>
        /// <param name="parameter"></param>
        /// <returns></returns>
        private bool CanExecuteDiscountCurrentItem_SetProfitMarginCommand(object parameter)
        {
            return ((Transaction.SelectedItem != null) && Transaction.SelectedItem.IsDiscountable && Transaction.SelectedItems.Count == 1)
                || Transaction.SelectedItems.Count > 1;
        }

        /// <summary>
        /// Set Price Level A for current item
        /// </summary>
        public ICommand DiscountCurrentItem_SetPriceLevelACommand
        {
            get
            {
                return discountCurrentItem__SetPriceLevelACommand ??
                       (discountCurrentItem__SetPriceLevelACommand = new RelayCommand(
                           ExecuteDiscountCurrentItem__SetPriceLevelACommand,
                           CanExecuteDiscountCurrentItem__SetPriceLevelACommand));
            }
        }

        /// <summary>
        /// execute Set Price Level A for current item
        /// </summary>
        /// <param name="parameter"></param>
        private void ExecuteDiscountCurrentItem__SetPriceLevelACommand(object parameter)
        {
            try
            {
                // The parameter is not read here. Price level A always goes through the helper,
                // which applies it without a dialog.
                Discount_HandleApplyDiscountForCurrentItem(DiscountItemMethod.PriceLevelA, Transaction.SelectedItem);
            }
            catch (Exception ex)
            {
                LastCommandErrorMessage = ex.Message;
            }
        }

        /// <summary>
        /// can execute Set Price Level A for current item
        /// </summary>
        /// <param name="parameter"></param>
        /// <returns></returns>
        private bool CanExecuteDiscountCurrentItem__SetPriceLevelACommand(object parameter)
        {
            return ((Transaction.SelectedItem != null) && Transaction.SelectedItem.IsDiscountable && Transaction.SelectedItems.Count == 1)
                || Transaction.SelectedItems.Count > 1;
        }

        /// <summary>
        /// Set Price Level B for current item
        /// </summary>
        public ICommand DiscountCurrentItem_SetPriceLevelBCommand
        {
            get
            {
                return discountCurrentItem__SetPriceLevelBCommand ??
                       (discountCurrentItem__SetPriceLevelBCommand = new RelayCommand(
                           ExecuteDiscountCurrentItem__SetPriceLevelBCommand,
                           CanExecuteDiscountCurrentItem__SetPriceLevelBCommand));
            }
        }

        /// <summary>
        ///  execute Set Price Level B
        /// </summary>
        /// <param name="parameter"></param>
        private void ExecuteDiscountCurrentItem__SetPriceLevelBCommand(object parameter)
        {
            try
            {
                // Any non-null parameter, whatever its text, applies price level B directly and is
                // never parsed. With a null parameter the helper also applies it without a dialog,
                // because price levels are in its direct-apply group.
                if (parameter != null)
                {
                    Transaction.DiscountCurrentItem_SetPriceLevelB();
                    return;
                }
                Discount_HandleApplyDiscountForCurrentItem(DiscountItemMethod.PriceLevelB, Transaction.SelectedItem);
            }
            catch (Exception ex)
            {
                LastCommandErrorMessage = ex.Message;
            }
        }

        /// <summary>
        /// can execute Set Price Level B
        /// </summary>
        /// <param name="parameter"></param>
        /// <returns></returns>
        private bool CanExecuteDiscountCurrentItem__SetPriceLevelBCommand(object parameter)
        {
            return ((Transaction.SelectedItem != null) && Transaction.SelectedItem.IsDiscountable && Transaction.SelectedItems.Count == 1)
                || Transaction.SelectedItems.Count > 1;
        }

        /// <summary>
        /// Set Price Level C for current item
        /// </summary>
        public ICommand DiscountCurrentItem_SetPriceLevelCCommand
        {
            get
            {
                return discountCurrentItem__SetPriceLevelCCommand ??
                       (discountCurrentItem__SetPriceLevelCCommand = new RelayCommand(
                           ExecuteDiscountCurrentItem__SetPriceLevelCCommand,
                           CanExecuteDiscountCurrentItem__SetPriceLevelCCommand));
            }
        }

        /// <summary>
        ///  execute Set Price Level C for current item
        /// </summary>
        /// <param name="parameter"></param>
        private void ExecuteDiscountCurrentItem__SetPriceLevelCCommand(object parameter)
        {
            try
            {
                // As with price level B, any non-null parameter applies price level C directly
                // without parsing.
                if (parameter != null)
                {
                    Transaction.DiscountCurrentItem_SetPriceLevelC();
                    return;
                }

                Discount_HandleApplyDiscountForCurrentItem(DiscountItemMethod.PriceLevelC, Transaction.SelectedItem);
            }
            catch (Exception ex)
            {
                LastCommandErrorMessage = ex.Message;
            }
        }

        /// <summary>
        /// /can execute Set Price Level C for current item
        /// </summary>
        /// <param name="parameter"></param>
        /// <returns></returns>
        private bool CanExecuteDiscountCurrentItem__SetPriceLevelCCommand(object parameter)
        {
            return ((Transaction.SelectedItem != null) && Transaction.SelectedItem.IsDiscountable && Transaction.SelectedItems.Count == 1)
                || Transaction.SelectedItems.Count > 1;
        }

        /// <summary>
        /// Set Price Level Default for current item
        /// </summary>
        public ICommand DiscountCurrentItem_SetPriceLevelDefaultCommand
        {
            get
            {
                return discountCurrentItem__SetPriceLevelDefaultCommand ??
                       (discountCurrentItem__SetPriceLevelDefaultCommand = new RelayCommand(
                           ExecuteDiscountCurrentItem__SetPriceLevelDefaultCommand,
                           CanExecuteDiscountCurrentItem__SetPriceLevelDefaultCommand));
            }
        }

        /// <summary>
        ///  execute Set Price Level Default for current item
        /// </summary>
        /// <param name="parameter"></param>
        private void ExecuteDiscountCurrentItem__SetPriceLevelDefaultCommand(object parameter)
        {
            try
            {
                // Any non-null parameter applies the default price level directly without parsing.
                if (parameter != null)
                {
                    Transaction.DiscountCurrentItem_SetPriceLevelDefault();
                    return;
                }

                Discount_HandleApplyDiscountForCurrentItem(DiscountItemMethod.PriceLevelDefault,
                    Transaction.SelectedItem);
            }
            catch (Exception ex)
            {
                LastCommandErrorMessage = ex.Message;
            }
        }

        /// <summary>
        /// /can execute Set Price Level Default for current item
        /// </summary>
        /// <param name="parameter"></param>
        /// <returns></returns>
        private bool CanExecuteDiscountCurrentItem__SetPriceLevelDefaultCommand(object parameter)
        {
            return ((Transaction.SelectedItem != null) && Transaction.SelectedItem.IsDiscountable && Transaction.SelectedItems.Count == 1)
                || Transaction.SelectedItems.Count > 1;
        }

        /// <summary>
        /// Set Amount From current price for current item
        /// </summary>
        public ICommand DiscountCurrentItem_SetAmountFromCurrentPriceCommand
        {
            get
            {
                return discountCurrentItem_SetAmountFromCurrentPriceCommand ??
                       (discountCurrentItem_SetAmountFromCurrentPriceCommand =
                           new RelayCommand(ExecuteDiscountCurrentItem_SetAmountFromCurrentPriceCommand,
                               CanExecuteDiscountCurrentItem_SetAmountFromCurrentPriceCommand));
            }
        }

        /// <summary>
        /// execute Set Amount From current price for current item
        /// </summary>
        /// <param name="parameter"></param>
        private void ExecuteDiscountCurrentItem_SetAmountFromCurrentPriceCommand(object parameter)
        {

            try
            {
                if (parameter != null)
                {
                    //try to parse parameter 
                    DiscountCommandArgs discountCommandArgs = ParseParameterToArgs(parameter);
                    if (discountCommandArgs != null && discountCommandArgs.IsValid)
                    {
                        // The parsed value is a currency amount taken off the current price, not a
                        // percent.
                        Transaction.TransactionItem_SetDiscount(Transaction.SelectedItem,
                            DiscountItemMethod.DollarFromCurrentPrice, discountCommandArgs.DiscountValue,
                            discountCommandArgs.ReasonCode);
                        return;
                    }
                }

                Discount_HandleApplyDiscountForCurrentItem(DiscountItemMethod.DollarFromCurrentPrice,
                    Transaction.SelectedItem);
            }
            catch (Exception ex)
            {
                LastCommandErrorMessage = ex.Message;
            }
        }

        /// <summary>
        /// /can execute Set Amount From current price for current item
        /// </summary>
        /// <param name="parameter"></param>
        /// <returns></returns>
        private bool CanExecuteDiscountCurrentItem_SetAmountFromCurrentPriceCommand(object parameter)
        {
            return ((Transaction.SelectedItem != null) && Transaction.SelectedItem.IsDiscountable && Transaction.SelectedItems.Count == 1)
                || Transaction.SelectedItems.Count > 1;
        }

        #region Discount Helpers

        /// <summary>
        /// gathers discount percent and then handles discount for transaction
        /// </summary>
        /// <param name="transactionDiscountType"></param>
        private void Discount_HandleApplyDiscountForTransaction(TransactionDiscountType transactionDiscountType)
        {
            try
            {
                // Each call replaces the transaction's discount method with a new
                // TransactionDiscount of the requested type, so any previous method is discarded.
                Transaction.Transaction_DiscountMethod = new TransactionDiscount()
                { DiscountType = transactionDiscountType };

                // Percent discounts need a value from the cashier, so the dialog is raised. Other
                // types are applied at once.
                if (Transaction.Transaction_DiscountMethod.IsPercentDiscount)
                {
                    Transaction.OnDiscountEvent_InvokeDiscountTransactionDialog();
                }
                else if (Transaction.Transaction_DiscountMethod != null)
                {
                    // This uses the Discount held by the freshly created method, and no reason
                    // code is passed.
                    Transaction.DiscountTransaction_SetDiscount(Transaction.Transaction_DiscountMethod.DiscountType,
                        Transaction.Transaction_DiscountMethod.Discount, (IReasonCode)null);
                }

            }
            catch (Exception ex)
            {
                LastCommandErrorMessage = ex.Message;
            }
        }

        /// <summary>
        /// gathers discount percent if needed and then handles discount for current item
        /// </summary>
        /// <param name="currentItemDiscount"></param>
        /// <param name="item"></param>
        private void Discount_HandleApplyDiscountForCurrentItem(DiscountItemMethod currentItemDiscount,
            ITransactionItem item)
        {
            try
            {
                // Methods in the first group need no entered value, so they are applied at once
                // with value 0 and no reason. Every other method raises the item discount dialog
                // to collect its value.
                switch (currentItemDiscount)
                {
                    case DiscountItemMethod.None:
                    case DiscountItemMethod.PriceLevelA:
                    case DiscountItemMethod.PriceLevelB:
                    case DiscountItemMethod.PriceLevelC:
                    case DiscountItemMethod.PriceLevelDefault:
                        // This branch uses Transaction.SelectedItem, while the dialog branch uses
                        // item. All callers shown pass Transaction.SelectedItem as item, so both
                        // branches target the same line.
                        Transaction.TransactionItem_SetDiscount(Transaction.SelectedItem, currentItemDiscount, 0, (IReasonCode)null);
                        break;
                    default:
                        Transaction.OnTransactionEvent_InvokeDiscountItemDialog(currentItemDiscount, item);
                        break;
                }
            }
            catch (Exception ex)
            {
                LastCommandErrorMessage = ex.Message;
            }
        }

        /// <summary>
        /// gathers discount percent if needed and then handles discount for all items
        /// </summary>
        /// <param name="allItemsDiscount"></param>
        private void Discount_HandleApplyDiscountForAllItems(DiscountAllItemsMethod allItemsDiscount)
        {
            try
            {
                // Removing the discount or choosing a price level needs no entered value, so those
                // cases apply at once. Every other method opens the all-items dialog.
                switch (allItemsDiscount)
                {
                    case DiscountAllItemsMethod.None:
                    case DiscountAllItemsMethod.PriceLevelA:
                    case DiscountAllItemsMethod.PriceLevelB:
                    case DiscountAllItemsMethod.PriceLevelC:
                    case DiscountAllItemsMethod.PriceLevelDefault:
                        // Both the percent and the amount arguments are 0, because none of these
                        // methods reads a value.
                        Transaction.DiscountAllItems_SetDiscount(allItemsDiscount, 0, 0, (IReasonCode)null);
                        break;
                    default:
                        Transaction.OnDiscountEvent_InvokeDiscountAllItemsDialog(allItemsDiscount);
                        break;
                }
            }
            catch (Exception ex)
            {
                LastCommandErrorMessage = ex.Message;
            }
        }

        /// <summary>
        /// Turns a "value|reason" command parameter into DiscountCommandArgs. The result is never
        /// null. IsValid is true only when the text before the first '|' parses as a decimal. For
        /// example, "10|DMG" gives DiscountValue 10 and ReasonCode "DMG". "10" gives DiscountValue
        /// 10 and no reason code. "abc|DMG" gives IsValid false, so the caller falls back to its
        /// dialog.
        /// </summary>
        private DiscountCommandArgs ParseParameterToArgs(object parameter)
        {
            // Starts as invalid, so every path that fails to parse returns an object the callers
            // can test with IsValid.
            DiscountCommandArgs discountCommandArgs = new DiscountCommandArgs() { IsValid = false };
            if (parameter != null)
            {
                //split parameter string 
                string[] args = parameter.ToString().Split('|');

                decimal discountValue;
                // Decimal.TryParse follows the current culture's number format, so the decimal
                // separator in the parameter text must match the culture of the till. Group
                // separators are not accepted, so a mismatched separator is refused rather than
                // read as a value ten or a hundred times too large.
                if (args.Length > 0 && Decimal.TryParse(args[0], NumberStyles.Float, CultureInfo.CurrentCulture, out discountValue))
                {
                    //parameter supplied is valid
                    discountCommandArgs.DiscountValue = discountValue;
                    discountCommandArgs.IsValid = true;
                    // Only the second segment is used as the reason code. Any segments after it
                    // are ignored.
                    if (args.Length > 1)
                    {
                        //may be a reason code string
                        discountCommandArgs.ReasonCode = args[1];
                    }
                }

            }
            return discountCommandArgs;
        }


        #endregion

        #endregion


        #region Customer Lookup Command

        /// <summary>
        /// Returns the command for search customer
        /// </summary>
        public ICommand Customer_LookupCommand
        {
            get
            {
                // Created on first access and cached, like the discount commands. It binds to
                // CustomerLookup, with CanExecuteCustomerLookup as its CanExecute.
                return _customerLookupCommand ??
                       (_customerLookupCommand = new RelayCommand(CustomerLookup, CanExecuteCustomerLookup));
            }
        }
        #endregion

    }
}
