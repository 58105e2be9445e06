namespace SelneRia.POS.Views.Dialogs.ViewModels
{
    using SelneRia.POS.Core.BaseDialogs;
    using SelneRia.POS.Core.Shared;
    using SelneRia.POS.Core.Shared.BaseClasses;
    using SelneRia.POS.Core.Shared.Contracts.Arguments;
    using System;
    using System.Linq;
    using Resources = SelneRia.POS.Resources;
    using SelneRia.POS.Core.Shared.Contracts.Models;
    using SelneRia.POS.Core.Shared.Enumerations;
    using System.Globalization;
    using System.Threading;
    using System.Windows;

    /// <summary>
    /// View model of a discount view
    /// </summary>
    public class DiscountViewModel : RHDialogViewModelBase
    {
        /// <summary>
        /// Amount of discount.
        /// </summary>
        private decimal _amountDiscount;

        /// <summary>
        /// Value indicating if the discount percentage.
        /// </summary>
        private bool _isPercent;

        /// <summary>
        /// The percent discount
        /// </summary>
        private decimal _percentDiscount;

        /// <summary>
        /// Percentages are stored as fractions. Typing 15 stores 0.15, and Ok multiplies by this
        /// constant to get 15 back.
        /// </summary>
        private const int MAXIMUM_DISCOUNT_PERCENT = 100;

        /// <summary>
        /// Initializes a new instance of the <see cref="DiscountViewModel" /> class.
        /// </summary>
        public DiscountViewModel()
        {
            this.PercentDiscount = 0.00M;
            this.AmountDiscount = 0.00M;
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is percent.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is percent; otherwise, <c>false</c>.
        /// </value>
        public bool IsPercent
        {
            get
            {
                return this._isPercent;
            }

            set
            {
                this._isPercent = value;
                this.NotifyPropertyChanged("IsPercent");
            }
        }

        /// <summary>
        /// Gets or sets the percent discount.
        /// </summary>
        /// <value>
        /// The percent discount.
        /// </value>
        public decimal PercentDiscount
        {
            get
            {
                return this._percentDiscount;
            }

            set
            {
                this._percentDiscount = value;
                this.NotifyPropertyChanged("PercentDiscount");
            }
        }

        /// <summary>
        /// Gets or sets the amount discount.
        /// </summary>
        /// <value>
        /// The amount discount.
        /// </value>
        public decimal AmountDiscount
        {
            get
            {
                return this._amountDiscount;
            }

            set
            {
                this._amountDiscount = value;
                this.NotifyPropertyChanged("AmountDiscount");
            }
        }

        /// <summary>
        /// Gets or sets the Discount all items method.
        /// </summary>
        public DiscountAllItemsMethod DiscountAllItems { get; set; }

        /// <summary>
        /// Gets or sets the method used for an item discount.
        /// </summary>
        public DiscountItemMethod DiscountCurrentItem { get; set; }

        /// <summary>
        /// Gets or sets the transaction item that should be discounted.
        /// </summary>
        public ITransactionItem SelectedTransactionItem { get; set; }

        /// <summary>
        /// Sets the type of the discount.
        /// </summary>
        /// <param name="isPercent">if set to <c>true</c> [is percent].</param>
        public void SetDiscountType(bool isPercent)
        {
            this.IsPercent = isPercent;
        }

        /// <summary>
        /// Called when [input text changed].
        /// </summary>
        /// <param name="value">The value.</param>
        internal void OnInputTextChanged(string value)
        {
            decimal amount = 0;

            if (this.IsPercent)
            {
                // The percent sign is removed before parsing, so "12.5 %" parses as 12.5.
                value = value.Replace("%", string.Empty)
                             .Trim();

                // "any" will ignore Euro symbol
                if (decimal.TryParse(value, NumberStyles.Any, Thread.CurrentThread.CurrentCulture.NumberFormat, out amount))
                {
                    // This writes the field directly and skips the setter, so no PercentDiscount
                    // change notification is raised. A failed parse keeps the previous value.
                    this._percentDiscount = amount / MAXIMUM_DISCOUNT_PERCENT;
                }
            }
            else
            {
                if (decimal.TryParse(value, NumberStyles.Any, Thread.CurrentThread.CurrentCulture.NumberFormat, out amount))
                {
                    // The amount is stored as typed. A failed parse keeps the previous value, and
                    // the field write raises no notification.
                    this._amountDiscount = amount;
                }
            }
        }

        protected override void OnInit(InitRHDialogArgument argument)
        {
            base.OnInit(argument);
            if (argument is InitDiscountControlArgs discountArgs)
            {
                this.SelectedTransactionItem = discountArgs.SelectedTransactionItem;
                this.IsPercent = discountArgs.IsPercent;
                this.SetDiscountType(discountArgs.IsPercent);
                this.DiscountAllItems = discountArgs.DiscountAllItems;
                this.DiscountCurrentItem = discountArgs.DiscountCurrentItem;
            }
        }

        /// <summary>
        /// On executes Ok command.
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        protected override void OnExecuteOkCommand(object parameter)
        {
            base.OnExecuteOkCommand(parameter);

            // Converts the stored fraction back to percent units, e.g. 0.15 becomes 15.
            decimal value = this.PercentDiscount * MAXIMUM_DISCOUNT_PERCENT;

            // validate percentage

            // validate if it's a negative value transaction
            if (this.DiscountCurrentItem == DiscountItemMethod.ByAmount || (Transaction.Transaction_DiscountMethod != null && Transaction.Transaction_DiscountMethod.DiscountType == TransactionDiscountType.Amount))
            {
                if (value < 0)
                {
                    SelvaRel.Show(SharedConstants.GLOBAL_WARNING_POSITIVEPERCENTAGEVALUE_MESSAGE, SharedConstants.GLOBAL_RMHPOS_TITLE, MessageBoxButton.OK, MessageBoxImage.Warning, false);
                    return;
                }
            }
            else if (value < 0 || value > MAXIMUM_DISCOUNT_PERCENT)
            {
                // validate if it's a positive value transaction
                SelvaRel.Show(SharedConstants.GLOBAL_WARNING_PERCENTAGEVALUEINRANGE_MESSAGE, SharedConstants.GLOBAL_RMHPOS_TITLE, MessageBoxButton.OK, MessageBoxImage.Warning, false);
                return;
            }

            // Validation failures return before this point and leave the dialog open. Once the
            // input is valid, the dialog closes before the discount is applied.
            this.OnRequestDispose();
            this.Close(true);

            // A transaction-level discount applies only when neither an all-items nor an item
            // method is set and a transaction discount method exists. Its Discount is overwritten
            // with the percent value.
            if (this.DiscountAllItems == DiscountAllItemsMethod.None
                && this.DiscountCurrentItem == DiscountItemMethod.None
                && Transaction.Transaction_DiscountMethod != null)
            {
                // its transaction discount
                this.Transaction.Transaction_DiscountMethod.Discount = value;
                this.Transaction.DiscountTransaction_SetDiscount(this.Transaction.Transaction_DiscountMethod.DiscountType, this.Transaction.Transaction_DiscountMethod.Discount, (IReasonCode)null);
            }

            if (this.DiscountAllItems != DiscountAllItemsMethod.None)
            {
                // All-items discounting receives both the percent value and the typed amount.
                this.Transaction.DiscountAllItems_SetDiscount(this.DiscountAllItems, value, this.AmountDiscount, (IReasonCode)null);
            }

            if (this.DiscountCurrentItem != DiscountItemMethod.None)
            {
                decimal amt = value;
                // SetPrice uses the typed amount. Every other item method uses the percent value.
                if (this.DiscountCurrentItem == DiscountItemMethod.SetPrice)
                {
                    amt = this.AmountDiscount;
                }

                // With several rows selected, the discount goes to every selected item and
                // SelectedTransactionItem is not used.
                if (!Transaction.IsMultipleSelectedItems)
                {
                    this.Transaction.TransactionItem_SetDiscount(this.SelectedTransactionItem, this.DiscountCurrentItem, amt, (IReasonCode)null);
                }
                else
                {
                    this.Transaction.TransactionItems_SetDiscount(base.Transaction.SelectedItems.ToList(), this.DiscountCurrentItem, amt, null);
                }
            }
        }

        /// <summary>
        /// Determines whether [is I okay enabled] [the specified Ok argument].
        /// </summary>
        /// <param name="parameter">The Ok argument.</param>
        /// <returns>
        ///   <c>true</c> if [is I okay enabled] [the specified Ok argument]; otherwise, <c>false</c>.
        /// </returns>
        protected override bool OnCanExecuteOkCommand(object parameter)
        {
            // Any non-zero percent enables Ok; its range is checked only when Ok runs.
            if (this.PercentDiscount != 0)
            {
                return true;
            }

            if (this.AmountDiscount != 0)
            {
                if (this.DiscountAllItems != DiscountAllItemsMethod.None)
                {
                    // An all-items amount may not exceed the transaction total. With a total of
                    // 50, an amount of 50 is allowed and 50.01 is not.
                    return this.AmountDiscount <= Transaction.Transaction_Total;
                }
                else if (this.DiscountCurrentItem != DiscountItemMethod.None)
                {
                    // With no selected item the cap is 0, so any positive amount disables Ok.
                    return this.AmountDiscount <= (Transaction.SelectedItem == null ? 0 : Transaction.SelectedItem.EffectivePrice);
                }
                else
                {
                    return true;
                }
            }

            // Ok is also enabled when both values are zero.
            return true;
        }

        /// <summary>
        /// Called when [execute cancel command].
        /// </summary>
        /// <param name="parameter">The arguments.</param>
        protected override void OnExecuteCancelCommand(object parameter)
        {
            this.Close(false);

            if (base.TransactionViewModel.IsDashboardVisible)
            {
                base.TransactionViewModel.IsDashboardVisible = false;
            }
        }
    }
}
