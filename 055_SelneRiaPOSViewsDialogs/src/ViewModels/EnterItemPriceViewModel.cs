/*
 * Collects a price for one transaction item in a dialog and applies it. OnInit resets Amount to
 * zero, takes the item from the init argument and allows negative amounts unless the item is a
 * voucher item. On OK, Amount becomes the item's effective price. If that succeeds and the item's
 * catalog entry requires an entered price, the price is written back to the entry and the
 * effective price and price source are recomputed. The customer-discount flag and schema discounts
 * are then updated, and the dialog closes with the success flag.
 */
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Contracts.Arguments;
using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Core.Shared.Enumerations;
using System;

namespace SelneRia.POS.Views.Dialogs.ViewModels
{
    public class EnterItemPriceViewModel : RHDialogViewModelBase
    {
        #region Private Variables

        private bool isAllowEnterNegative;
        private decimal amount;

        #endregion
        #region Public Properties

        public ITransactionItem TransactionItem
        {
            get;
            set;
        }

        public bool IsAllowEnterNegative
        {
            get { return isAllowEnterNegative; }
            set
            {
                if (isAllowEnterNegative != value)
                {
                    isAllowEnterNegative = value;
                    NotifyPropertyChanged("IsAllowEnterNegative");
                }
            }
        }

        public decimal Amount
        {
            get { return amount; }
            set
            {
                if (amount != value)
                {
                    amount = value;
                    NotifyPropertyChanged("Amount");
                }
            }
        }

        #endregion

        #region Base Overrides
        /// <summary>
        /// State is reset only when the argument is an InitItemEnterPriceControlArgs; for any other
        /// argument, Amount, TransactionItem and IsAllowEnterNegative keep their previous values.
        /// </summary>
        protected override void OnInit(InitRHDialogArgument argument)
        {
            base.OnInit(argument);
            var arg = argument as InitItemEnterPriceControlArgs;
            if (arg != null)
            {
                Amount = 0.00m;
                TransactionItem = arg.TransactionItem;
                IsAllowEnterNegative = !TransactionItem.IsVoucherItem;
            }
        }
        protected override void OnExecuteOkCommand(object parameter)
        {
            // This result decides both whether the follow-up steps run and the value Close
            // reports.
            bool result = TransactionItem.ChangeItemEffectivePrice(Amount, true);
            if (result && TransactionItem.Item != null && TransactionItem.Item.PriceMustBeEntered)
            {
                TransactionItem.Item.Price = amount;
                // The price returned here, not the typed Amount, becomes the final effective
                // price, together with its source.
                Tuple<decimal, PriceSource> priceResult = Transaction.Item_GetEffectivePrice(TransactionItem.Item, PriceCalculationRule.DisplayPrice, null);
                TransactionItem.PriceSource = priceResult.Item2;
                TransactionItem.ChangeItemEffectivePrice(priceResult.Item1);

                if (Transaction.Customer != null)
                {
                    // Any one of the three conditions marks the item; this code only ever sets the
                    // flag to true and never clears it.
                    if (TransactionItem.PriceSource == PriceSource.CustomerDiscount ||
                    Transaction.Customer.PriceLevel != PriceLevel.Undifferentiated ||
                    Transaction.Customer.CurrentDiscount > 0)
                    {
                        TransactionItem.IsCustomerDiscount = true;
                    }
                }

                Transaction.TransactionItem_UpdateSchemaDiscount(TransactionItem.Item);
                TransactionItem.PriceEntered = true;
            }
            // Runs on failure too, closing with false.
            Close(result);
        }

        #endregion
    }
}
