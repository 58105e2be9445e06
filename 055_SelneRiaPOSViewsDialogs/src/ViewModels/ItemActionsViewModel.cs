/*
 * Backs a POS dialog that edits one transaction line, holding quantity, price, extended price and
 * descriptions as working copies that reach the line only when OK runs. OnInit copies the line's
 * values into these copies and records the line as the transaction's edited item. While the user
 * types, the quantity, price and extended-price setters recompute one another with rounding.
 * OnExecuteOkCommand checks permissions, buydown limits, stock, serial and tag-along rules before
 * writing price, quantity and descriptions back, while cancel and delete drop the edit or remove
 * the line. The other commands close the dialog, asking first when edits would be lost, and hand
 * over to transaction lookups or dialogs.
 */
using SelneRia.POS.Core.BaseDialogs;
using SelneRia.POS.Core.Shared;
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Commands;
using SelneRia.POS.Core.Shared.Contracts.Arguments;
using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Core.Shared.Enumerations;
using SelneRia.POS.Models.Transaction;
using SelneRia.POS.Resources;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Input;

namespace SelneRia.POS.Views.Dialogs.ViewModels
{
    public class ItemActionsViewModel : RHDialogViewModelBase
    {
        private ITransactionItem _editingItem;

        /// <summary>
        /// Working copies edited by the dialog. They stay apart from the transaction line until
        /// OnExecuteOkCommand copies them across.
        /// </summary>
        private double _changedQuantity;
        private decimal _changedPrice;
        private decimal _changedExtendedPrice;
        private string _overridedDescription;
        /// <summary>
        /// Set by the quantity, price, extended-price and description setters and cleared at the
        /// end of OnInit. The sales rep, tax and discount commands read it to decide whether to
        /// warn that changes will be lost.
        /// </summary>
        private bool _isDirty;
        private bool _isAllowEnterNegative;

        /// <summary>
        /// Raised on every OK execution, before the re-entry guard, so handlers run even when a
        /// previous OK is still being processed.
        /// </summary>
        public event EventHandler OnOKCommandTriggering;

        /// <summary>
        /// Standard .NET currency format with four decimals. OnExecuteOkCommand turns it into
        /// "{0:C4}" to compare prices as formatted text.
        /// </summary>
        private readonly string _currencyDecimalPointsFormatter = "C4";

        // Constructor
        public ItemActionsViewModel()
        {
        }

        public bool CanShowCost
        {
            get
            {
                return _canShowCost;
            }
            set
            {
                _canShowCost = value;
                this.NotifyPropertyChanged("CanShowCost");
            }
        }

        public bool IsAllowEnterNegative
        {
            get
            {
                return _isAllowEnterNegative;
            }
            set
            {
                _isAllowEnterNegative = value;
                this.NotifyPropertyChanged("IsAllowEnterNegative");
            }
        }

        /// <summary>
        /// Returns _transactionItem, which OnInit assigns. It stays null when OnInit received no
        /// usable argument, and CanEdit and CanEntryQuantity then report false.
        /// </summary>
        public ITransactionItem EditingItem
        {
            get
            {
                return _transactionItem;
            }
        }

        /// <summary>
        /// A rejected value leaves the field as it was and raises no change notification. A
        /// negative value needs the recall permission, and anything beyond ±1,000,000 is refused.
        /// </summary>
        public double ChangedQuantity
        {
            get
            {
                return _changedQuantity;
            }
            set
            {
                if (value < 0 && !TransactionViewModel.CheckPermissionByUserPrivilegesForRecallTransaction())
                {
                    SelvaRel.Show(Strings.DO_NOT_ALLOW_TO_RETURN_OR_VOID_ENTRIES_FROM_TRANSACTION, Strings.GLOBAL_RMHPOS_TITLE, MessageBoxButton.OK, MessageBoxImage.Warning);
                    return;
                }

                if (value > 1000000 || value < -1000000)
                {
                    SelvaRel.Show(Strings.ITEM_NOTAVALIDQUANTITY, Strings.GLOBAL_RMHPOS_TITLE);
                    return;
                }

                _changedQuantity = value;
                // Runs before the notification so that ChangedExtendedPrice is already current
                // when the bound quantity refreshes.
                CalculateExtendedPrice();
                this.NotifyPropertyChanged("ChangedQuantity");
                _isDirty = true;
            }
        }

        public decimal ChangedPrice
        {
            get
            {
                return _changedPrice;
            }
            set
            {
                // Compares the stored price, rounded to PriceDecimalRound, with the unrounded new
                // value. With two places, a stored 2.499 rounds to 2.50, so setting 2.50 changes
                // nothing and does not mark the dialog dirty.
                if (Math.Round(_changedPrice, GlobalParameters.PriceDecimalRound, MidpointRounding.AwayFromZero) != value)
                {
                    _changedPrice = value;
                    this.NotifyPropertyChanged("ChangedPrice");
                    CalculateExtendedPrice();
                    _isDirty = true;
                }
            }
        }

        /// <summary>
        /// Derives the extended price from the working price and quantity, with all rounding away
        /// from zero. Taking PriceDecimalRound as 2, a price of 1.005 and a quantity of 3 give 1.01
        /// × 3 = 3.03. Gasoline prices are first rounded to three places instead, so 3.4999 × 10.5
        /// becomes 3.500 × 10.5 = 36.75. Both branches dereference EditingItem, so it must be set
        /// first.
        /// </summary>
        private void CalculateExtendedPrice()
        {
            if (EditingItem.Item != null && EditingItem.Item.ItemType.Equals(ItemType.Gasoline))
            {
                _changedExtendedPrice = Math.Round(Math.Round(_changedPrice, 3, MidpointRounding.AwayFromZero) * (decimal)_changedQuantity, GlobalParameters.PriceDecimalRound, MidpointRounding.AwayFromZero);
            }
            else
            {
                _changedExtendedPrice = Math.Round(Math.Round(_changedPrice, GlobalParameters.PriceDecimalRound, MidpointRounding.AwayFromZero) * (decimal)_changedQuantity, GlobalParameters.PriceDecimalRound, MidpointRounding.AwayFromZero);
            }
            this.NotifyPropertyChanged("ChangedExtendedPrice");
        }

        public decimal ChangedExtendedPrice
        {
            get
            {
                return _changedExtendedPrice;
            }
            // Entering an extended price works backwards. For gasoline with a nonzero price, the
            // quantity becomes extended ÷ price. Otherwise the price becomes |extended ÷ quantity|
            // and the quantity is recomputed from it. The quantity field is written directly, so
            // the permission and range checks in ChangedQuantity do not run here.
            set
            {
                _changedExtendedPrice = value;

                if (EditingItem.Item != null && EditingItem.Item.ItemType.Equals(ItemType.Gasoline) && ChangedPrice != decimal.Zero)
                {
                    _changedQuantity = (double)Math.Round((Decimal)_changedExtendedPrice / (Decimal)ChangedPrice, GlobalParameters.QuantityOfGasolineItemDecimalRound_FromExtendedPrice, MidpointRounding.AwayFromZero);
                    this.NotifyPropertyChanged("ChangedQuantity");
                    this.NotifyPropertyChanged("ChangedExtendedPrice");
                    _isDirty = true;
                }
                else
                {
                    if (ChangedQuantity != 0)
                    {
                        // The price is kept positive, so the sign of the recomputed quantity
                        // follows the extended price. For example, an extended price of −10 with a
                        // quantity of 4 gives a price of 2.5 and a quantity of −10 ÷ 2.5 = −4.
                        _changedPrice = Math.Abs(Math.Round((Decimal)_changedExtendedPrice / (Decimal)ChangedQuantity, GlobalParameters.EffectivePriceDecimalRound, MidpointRounding.AwayFromZero));
                        if (_changedPrice != 0)
                        {
                            _changedQuantity = (double)Math.Round((Decimal)_changedExtendedPrice / (Decimal)_changedPrice, GlobalParameters.QuantityOfGasolineItemDecimalRound_FromExtendedPrice, MidpointRounding.AwayFromZero);
                            this.NotifyPropertyChanged("ChangedQuantity");

                        }

                        this.NotifyPropertyChanged("ChangedPrice");
                    }
                    else
                    {
                        // With a zero quantity no price can be derived, so the entered extended
                        // price is replaced by 0.
                        _changedExtendedPrice = 0;
                    }


                    this.NotifyPropertyChanged("ChangedExtendedPrice");
                    _isDirty = true;
                }
            }
        }

        public string OverridedDescription
        {
            get
            {
                return _overridedDescription;
            }
            set
            {
                _overridedDescription = value;
                this.NotifyPropertyChanged("OverridedDescription");
                _isDirty = true;
            }
        }

        /// <summary>
        /// Lines that are part of a buy-X quantity discount are read-only. Most other permissions
        /// and command availability build on this check.
        /// </summary>
        public bool CanEdit
        {
            get
            {
                return EditingItem != null && !EditingItem.IsBuyXQuantityDiscountItem;
            }
        }

        public bool CanEditDescription
        {
            get
            {
                if (CanEdit)
                {
                    // A cashier setting with no value is treated as allowed. Only an explicit
                    // false blocks editing the description.
                    if (!Transaction.Cashier.CanEditItemDescription.HasValue || Transaction.Cashier.CanEditItemDescription.Value)
                    {
                        // A recall-order line whose quantity is 0 while QuantityRTD is positive
                        // cannot have its description edited. CanEntryQuantity and CanUseCommand
                        // use the same three-part test.
                        return !(EditingItem.IsRecallOrderItem && EditingItem.QuantityRTD > 0 && EditingItem.Quantity == 0);
                    }
                }
                return false;
            }
        }

        public bool CanEntryQuantity
        {
            get
            {
                // Weight lines, buy-X discount lines and lines flagged QuantityEntryNotAllowed
                // take no quantity input. This also enables or disables the increase and decrease
                // commands.
                if (EditingItem != null
                    && !EditingItem.IsBuyXQuantityDiscountItem
                    && !EditingItem.IsWeightItem
                    && !EditingItem.QuantityEntryNotAllowed
                    && !(EditingItem.IsRecallOrderItem && EditingItem.QuantityRTD > 0 && EditingItem.Quantity == 0))
                {
                    return true;
                }
                return false;
            }
        }

        public bool CanEntryPrice
        {
            get
            {
                // Stricter than the other recall checks: any recall-order line with a positive
                // QuantityRTD blocks price entry, whatever its current quantity.
                return CanEdit && !(EditingItem.IsRecallOrderItem && EditingItem.QuantityRTD > 0);
            }
        }

        public bool CanUseCommand
        {
            get
            {
                return CanEdit && !(EditingItem.IsRecallOrderItem && EditingItem.QuantityRTD > 0 && EditingItem.Quantity == 0);
            }
        }

        public int DecimalPoint
        {
            get
            {
                // Falls back to 0 when no ITransaction service is registered or the profile's
                // DecimalPoints is not positive.
                int decimalVal = 0;
                ITransaction transaction = null;
                if (ServiceProvider.IsRegistered(typeof(ITransaction)))
                {
                    transaction = (ITransaction)ServiceProvider.GetService(typeof(ITransaction));
                    if (transaction.POSProfile.DecimalPoints > 0)
                        decimalVal = transaction.POSProfile.DecimalPoints;
                }
                return decimalVal;
            }
        }

        string overridedExtendedDescription;
        /// <summary>
        /// Notifies only on a real change. Unlike OverridedDescription, it never sets _isDirty, so
        /// editing it alone does not trigger the lost-changes prompt.
        /// </summary>
        public string OverridedExtendedDescription
        {
            get { return overridedExtendedDescription; }
            set
            {
                if (overridedExtendedDescription != value)
                {
                    overridedExtendedDescription = value;
                    this.NotifyPropertyChanged("OverridedExtendedDescription");
                }
            }
        }

        /// <summary>
        /// The order of steps matters. The item is stored before any setter runs because
        /// CalculateExtendedPrice reads EditingItem. The price is set before the quantity so that
        /// the quantity setter computes the extended price with the new price.
        /// </summary>
        protected override void OnInit(InitRHDialogArgument argument)
        {
            base.OnInit(argument);

            InitItemActionsControlArgs itemActionsControlArgs = argument as InitItemActionsControlArgs;

            // Can't continue
            if (itemActionsControlArgs == null || itemActionsControlArgs.TransactionItem == null)
                return;

            _transactionItem = itemActionsControlArgs.TransactionItem;
            this.NotifyPropertyChanged("EditingItem");
            // The price setter skips a value equal to the rounded current one. On a fresh
            // instance, an effective price of 0 therefore leaves the field unset and unnotified.
            ChangedPrice = EditingItem.EffectivePrice;
            // Fix wrong quantity in control when Recall Back order.
            if (Transaction.Transaction_TransactionType == TransactionType.BACK_ORDER && Transaction.RecallType == RecallType.ORIGINAL_TRANSACTION && EditingItem.IsOutOfStock)
            {
                ChangedQuantity = EditingItem.QuantityOnBackOrder;
            }
            else
            {
                // Goes through the setter, so a negative line quantity without the recall
                // permission shows the warning and leaves the working quantity at its previous
                // value.
                ChangedQuantity = EditingItem.Quantity;
            }
            // Passing through the extended-price setter can rewrite the working price and
            // quantity. For non-gasoline lines the price is re-derived as |extended ÷ quantity|,
            // and a zero quantity forces the extended price to 0.
            ChangedExtendedPrice = ChangedPrice * (decimal)ChangedQuantity;
            OverridedDescription = EditingItem.OriginalDescription;
            OverridedExtendedDescription = EditingItem.ExtendedDescription;
            Transaction.EditedTransactionItem = EditingItem;
            // Cleared after all the setters above, because each of them marks the dialog dirty.
            _isDirty = false;
            IsAllowEnterNegative = !EditingItem.IsVoucherItem;
            CanShowCost = Transaction.Security.Security_GetPermissionByUserPrivileges(UserPrivilegesEnum.ModuleOnlyShowCostBeforePickup);
            this.NotifyPropertyChanged("CanEdit");
            this.NotifyPropertyChanged("CanEditDescription");
        }

        /// <summary>
        /// Applies the working copies in a fixed order: price, then quantity, then descriptions.
        /// Any early return leaves the dialog open, keeps the line registered as the edited item,
        /// and may have already applied the price. onProcessing is reset on every exit path so that
        /// OK can be pressed again.
        /// </summary>
        protected override void OnExecuteOkCommand(object parameter)
        {
            base.OnExecuteOkCommand(parameter);
            if (OnOKCommandTriggering != null)
                OnOKCommandTriggering(this, new EventArgs());
            if (onProcessing) return;
            onProcessing = true;
            // Replace only matches the inner "{0}", producing "{0:C4}". The prices are compared as
            // culture-formatted text to four decimals, so differences beyond the fourth place do
            // not count as a change.
            string currencyDecimalPointsFormatter = "{0:{0}}".Replace("{0}", this._currencyDecimalPointsFormatter);
            if (string.Format(currencyDecimalPointsFormatter, (object)ChangedPrice) != string.Format(currencyDecimalPointsFormatter, (object)EditingItem.EffectivePrice))
            {
                if (!Transaction.Security.Security_GetPermissionByUserPrivileges(UserPrivilegesEnum.AccessPricing))
                {
                    SelvaRel.Show(SharedConstants.TRANSACTION_ACTION_DONOTHAVEPERMISSION_ACCESSPRICING_MESSAGE,
                        SharedConstants.GLOBAL_RMHPOS_TITLE, MessageBoxButton.OK, MessageBoxImage.Hand);
                    _transactionItem.IsCancelDiscount = false;
                    onProcessing = false;
                    ChangedPrice = EditingItem.EffectivePrice;
                    return;
                }
                // A non-discountable item may not be priced below its list price. Raising its
                // price, or repricing a discountable item, goes ahead.
                if (!(EditingItem.Item.ItemNotDiscountable && ChangedPrice < _transactionItem.Item.Price))
                {
                    _transactionItem.IsCancelDiscount = false;
                    // A VAT line with no tax record, or a tax ID of 0 or −1, gets IsNoTaxVAT
                    // forced to true while the new price is assigned. The previous flag is then
                    // restored.
                    if ((_transactionItem.TaxSystem == TaxSystem.VAT) && (_transactionItem.ItemTax == null || _transactionItem.ItemTax.ID == 0 || _transactionItem.ItemTax.ID == -1))
                    {
                        bool backUpIsNoTaxVAT = _transactionItem.IsNoTaxVAT;
                        _transactionItem.IsNoTaxVAT = true;
                        _transactionItem.EffectivePrice = ChangedPrice;
                        _transactionItem.IsNoTaxVAT = backUpIsNoTaxVAT;
                    }
                    else
                    {
                        _transactionItem.EffectivePrice = ChangedPrice;
                    }
                    // IsCancelDiscount is cleared before the assignment and read afterwards. If
                    // the assignment left it set, the flag is cleared and OK stops, keeping the
                    // dialog open.
                    if (_transactionItem.IsCancelDiscount)
                    {
                        _transactionItem.IsCancelDiscount = false;
                        onProcessing = false;
                        return;
                    }
                }
                else
                {
                    SelvaRel.Show(Strings.DiscountAllItems_SetDiscount_Invalid_Operation_ItemIsNotDiscountable
                              , Strings.GLOBAL_RMHPOS_TITLE, MessageBoxButton.OK, MessageBoxImage.Hand);
                    _transactionItem.IsCancelDiscount = false;
                    onProcessing = false;
                    ChangedPrice = EditingItem.EffectivePrice;
                    return;
                }
            }

            if (ChangedQuantity != EditingItem.Quantity)
            {
                bool itemOutOfStockCalled = false;

                if (!EditingItem.IsWeightItem && EditingItem.Item.WholeNumber && ChangedQuantity % 1 != 0)
                {
                    // Truncation goes toward zero, so 2.7 becomes 2 and −2.7 becomes −2. Answering
                    // No cancels OK, and Yes continues with the truncated quantity.
                    double wholeQuantity = Math.Truncate(ChangedQuantity);
                    MessageBoxResult result = SelvaRel.Show(string.Format(Strings.ITEM_NOTALLOWFRACTIONAL_MESSAGE, ChangedQuantity, wholeQuantity),
                                                                                Strings.GLOBAL_RMHPOS_TITLE, MessageBoxButton.YesNo, MessageBoxImage.Warning);
                    if (result == MessageBoxResult.Yes)
                    {
                        ChangedQuantity = wholeQuantity;
                    }
                    else
                    {
                        onProcessing = false;
                        return;
                    }
                }
                // The change relative to the line's current quantity. Only an increase is checked
                // against the buydown allowance and stock.
                double itemQty = ChangedQuantity - EditingItem.Quantity;
                if (EditingItem.Item.BuydownQuantity > 0 && EditingItem.PriceSource == PriceSource.BuyDown)
                {
                    // The sum covers every buydown line with the same lookup code, this one
                    // included at its current quantity. For example, an allowance of 10 with lines
                    // totalling 8 leaves 2. Raising this line from 3 to 6 asks for 3 more, and
                    // answering Yes trims it to 3 + 2 = 5.
                    double sumQuantity = Transaction.TransactionItemCollection.Where(x => x.PriceSource == PriceSource.BuyDown && x.ItemLookupCode == EditingItem.ItemLookupCode).Sum(x => x.Quantity);
                    double availableQty = EditingItem.Item.BuydownQuantity - sumQuantity;
                    //do not allow.
                    if (availableQty == 0 && itemQty > 0)
                    {
                        SelvaRel.Show(string.Format(Strings.ITEM_EXCEED_BUYDOWNQTY, availableQty), Strings.GLOBAL_RMHPOS_TITLE, MessageBoxButton.OK, MessageBoxImage.Warning);
                        ChangedQuantity = EditingItem.Quantity;
                        onProcessing = false;
                        return;
                    }
                    //allow but change quantity
                    if (itemQty > 0 && availableQty >= 0 && itemQty > availableQty)
                    {
                        MessageBoxResult result = SelvaRel.Show(string.Format(Strings.ITEM_VALIDATE_BUYDOWNQTY, availableQty), Strings.GLOBAL_RMHPOS_TITLE, MessageBoxButton.YesNo, MessageBoxImage.Asterisk);
                        if (result == MessageBoxResult.No)
                        {
                            onProcessing = false;
                            return;
                        }
                        else if (result == MessageBoxResult.Yes)
                        {
                            itemQty = availableQty;
                            ChangedQuantity = EditingItem.Quantity + itemQty;
                        }
                    }
                }

                // Stock is checked only when the quantity grows and stays positive. Reductions and
                // returns skip it.
                if (itemQty > 0 && ChangedQuantity > 0)
                {
                    if (Transaction.Transaction_TransactionType == TransactionType.BACK_ORDER
                        && EditingItem.IsOutOfStock)
                    {
                        // For an out-of-stock line on a back order, OK stops only when
                        // Transaction_IsRecbraneNiader is set and the message call returns false.
                        if (Transaction.Transaction_IsRecbraneNiader
                            && !Transaction.Item_ShowOutOfStockMessageForRecallBackOrderWhenAddOrPickupItem(_transactionItem))
                        {
                            onProcessing = false;
                            return;
                        }
                    }
                    else
                    {
                        // A true result marks the out-of-stock dialog as handled. The quantity
                        // assignment further down is then skipped and left to that dialog's path.
                        if (Transaction.TransactionItem_InvokeOutOfStockDialog(_transactionItem.Item,
                                itemQty, true, _transactionItem))
                        {
                            itemOutOfStockCalled = true;
                        }
                    }
                }
                // This runs after the stock checks. It refuses serial and posted-serial lines
                // whose new quantity is not -1, 0 or 1.
                if (Math.Abs(ChangedQuantity) != 1 && ChangedQuantity != 0)
                {
                    if ((EditingItem.Item.ItemType == ItemType.Serial || EditingItem.Item.ItemType == ItemType.PostedSerial))
                    {
                        SelvaRel.Show(Strings.ITEM_SERIAL_ONLYONEITEMMESSAGE_MESSAGE, Strings.GLOBAL_RMHPOS_TITLE,
                            MessageBoxButton.OK, MessageBoxImage.Hand);
                        onProcessing = false;
                        return;
                    }
                }

                // Tag-along lines keep their quantity. The working quantity is reset to the line's
                // value before returning.
                if (EditingItem.IsTagAlongItem)
                {
                    SelvaRel.Show(Strings.ITEM_TAGALONG_CANTCHANGEQTY_MESSAGE, Strings.GLOBAL_RMHPOS_TITLE,
                      MessageBoxButton.OK, MessageBoxImage.Hand);
                    ChangedQuantity = EditingItem.Quantity;
                    onProcessing = false;
                    return;
                }

                _transactionItem.IsCancelDiscount = false;

                if (!itemOutOfStockCalled)
                {
                    // The flag is set only when both the quantity and the extended price differ
                    // from the line. A gasoline change typed as an extended price is therefore
                    // told apart from a plain quantity change.
                    if (EditingItem.Item.ItemType == ItemType.Gasoline
                        && _transactionItem.Quantity != ChangedQuantity && _transactionItem.ExtendedPrice != ChangedExtendedPrice)
                    {
                        _transactionItem.IsGasonlineItemChangedExtendedPrice = true;
                    }
                    else
                    {
                        _transactionItem.IsGasonlineItemChangedExtendedPrice = false;
                    }
                    _transactionItem.Quantity = ChangedQuantity;
                }

                // Checked after the quantity assignment, as with the price. A set flag cancels the
                // rest of OK, including the description update.
                if (_transactionItem.IsCancelDiscount)
                {
                    _transactionItem.IsCancelDiscount = false;
                    onProcessing = false;
                    return;
                }
                // Weight lines additionally raise the entered-weight event with the quantity just
                // stored on the line.
                if (_transactionItem.Item != null && _transactionItem.Item.ItemType == ItemType.Weight)
                {
                    Transaction.OnItemEvent_EnteredWeight(_transactionItem, _transactionItem.Quantity);
                }
            }

            if (OverridedDescription != EditingItem.OriginalDescription
                || OverridedExtendedDescription != EditingItem.ExtendedDescription)
            {
                // The new description goes into both Description and OriginalDescription. A change
                // event is raised only when one of the two descriptions differs.
                _transactionItem.Description = _transactionItem.OriginalDescription = OverridedDescription;
                _transactionItem.ExtendedDescription = OverridedExtendedDescription;
                Transaction.OnItemEvent_Changed(_transactionItem);
            }

            // Clears the transaction's edited-item reference that OnInit set, then resets the
            // guard before closing.
            Transaction.EditedTransactionItem = null;

            onProcessing = false;
            Close();

            if (TransactionViewModel.IsDashboardVisible)
            {
                TransactionViewModel.IsDashboardVisible = false;
            }
        }

        /// <summary>
        /// Discards every working copy. Nothing is written to the line, so it keeps the values it
        /// had when the dialog opened.
        /// </summary>
        protected override void OnExecuteCancelCommand(object parameter)
        {
            Transaction.EditedTransactionItem = null;
            Close();

            if (TransactionViewModel.IsDashboardVisible)
            {
                TransactionViewModel.IsDashboardVisible = false;
            }
        }

        RelayCommand selectSalesRepCommand;
        /// <summary>
        /// Created lazily on first access, and the same instance is returned afterwards. The other
        /// command properties follow this pattern.
        /// </summary>
        public ICommand SelectSalesRepCommand
        {
            get
            {
                if (selectSalesRepCommand == null)
                {
                    selectSalesRepCommand = new RelayCommand(OnSelectSalesRep, CanExecuteSelectSalesRep);
                }
                return selectSalesRepCommand;
            }
        }

        /// <summary>
        /// With unsaved edits, asks for confirmation. OK discards them, closes and starts the sales
        /// rep lookup, while Cancel keeps the dialog open. Without edits it closes and starts the
        /// lookup directly.
        /// </summary>
        private void OnSelectSalesRep(object parameter)
        {
            if (_isDirty)
            {
                MessageBoxResult closeResult = SelvaRel.Show(SharedConstants.ITEM_ACTION_CHANGEWILLBELOST_MESSAGE,
                    SharedConstants.GLOBAL_RMHPOS_TITLE, MessageBoxButton.OKCancel);
                if (closeResult == MessageBoxResult.OK)
                {
                    Close();
                    if (TransactionViewModel.IsDashboardVisible)
                    {
                        TransactionViewModel.IsDashboardVisible = false;
                    }
                    Transaction.SalesRep_InvokeLookup(false);
                }
            }
            else
            {
                Close();
                Transaction.SalesRep_InvokeLookup(false);
            }
        }

        private bool CanExecuteSelectSalesRep(object parameter)
        {
            return CanEdit;
        }

        RelayCommand deleteCommand;
        public ICommand DeleteCommand
        {
            get
            {
                if (deleteCommand == null)
                {
                    deleteCommand = new RelayCommand(OnDelete, CanExecuteDelete);
                }
                return deleteCommand;
            }
        }

        /// <summary>
        /// Deleting needs the DeleteTransactionEntries privilege. Without it the dialog stays open
        /// and the line is untouched.
        /// </summary>
        private void OnDelete(object parameter)
        {
            if (!Transaction.Security.Security_GetPermissionByUserPrivileges(UserPrivilegesEnum.DeleteTransactionEntries))
            {
                SelvaRel.Show(SharedConstants.ITEM_ACTION_DONOTHAVEPRIVILEGETODELETETRANSACTIONENTRIES_MESSAGE,
                    SharedConstants.GLOBAL_RMHPOS_TITLE, MessageBoxButton.OK, MessageBoxImage.Warning);
                return;
            }
            Transaction.TransactionItem_Remove(_transactionItem);

            Transaction.EditedTransactionItem = null;
            Close();

            if (TransactionViewModel.IsDashboardVisible)
            {
                TransactionViewModel.IsDashboardVisible = false;
            }
        }

        /// <summary>
        /// Always enabled. The permission check happens inside OnDelete instead.
        /// </summary>
        private bool CanExecuteDelete(object parameter)
        {
            return true;
        }

        RelayCommand duplicateItemCommand;
        public ICommand DuplicateItemCommand
        {
            get
            {
                if (duplicateItemCommand == null)
                {
                    duplicateItemCommand = new RelayCommand(OnDuplicateItem, CanExecuteDuplicateItem);
                }
                return duplicateItemCommand;
            }
        }

        /// <summary>
        /// With item roll-up on, the extra unit is added to the working quantity through
        /// ChangedQuantity and only reaches the line when OK runs. Without roll-up, a separate line
        /// is duplicated straight away.
        /// </summary>
        private void OnDuplicateItem(object parameter)
        {
            if (!Transaction.Preference_ItemRollUp)
            {
                Transaction.TransactionItem_Duplicate(_transactionItem);
            }
            else
                OnIncreaseQuantity(_transactionItem);
        }

        /// <summary>
        /// Serial, posted-serial and weight items cannot be duplicated, in addition to the CanEdit
        /// requirement.
        /// </summary>
        private bool CanExecuteDuplicateItem(object parameter)
        {
            return CanEdit && EditingItem != null && EditingItem.Item != null &&
                    (EditingItem.Item.ItemType != ItemType.Serial && EditingItem.Item.ItemType != ItemType.PostedSerial && EditingItem.Item.ItemType != ItemType.Weight);

        }

        RelayCommand selectTaxCommand;
        public ICommand SelectTaxCommand
        {
            get
            {
                if (selectTaxCommand == null)
                {
                    selectTaxCommand = new RelayCommand(OnSelectTax, CanExecuteSelectTax);
                }
                return selectTaxCommand;
            }
        }

        /// <summary>
        /// Follows the same confirm-then-close pattern as OnSelectSalesRep, then starts the tax
        /// lookup.
        /// </summary>
        private void OnSelectTax(object parameter)
        {
            if (_isDirty)
            {
                MessageBoxResult closeResult = SelvaRel.Show(SharedConstants.ITEM_ACTION_CHANGEWILLBELOST_MESSAGE,
                    SharedConstants.GLOBAL_RMHPOS_TITLE, MessageBoxButton.OKCancel);
                if (closeResult == MessageBoxResult.OK)
                {
                    Close();
                    if (TransactionViewModel.IsDashboardVisible)
                    {
                        TransactionViewModel.IsDashboardVisible = false;
                    }
                    Transaction.ItemTax_InvokeLookup(false);
                }
            }
            else
            {
                Close();
                if (TransactionViewModel.IsDashboardVisible)
                {
                    TransactionViewModel.IsDashboardVisible = false;
                }
                Transaction.ItemTax_InvokeLookup(false);
            }
        }

        private bool CanExecuteSelectTax(object parameter)
        {
            return CanEdit;
        }

        RelayCommand discountItemCommand;
        public ICommand DiscountItemCommand
        {
            get
            {
                if (discountItemCommand == null)
                {
                    discountItemCommand = new RelayCommand(OnDiscountItem, CanExecuteDiscountItem);
                }
                return discountItemCommand;
            }
        }

        /// <summary>
        /// Follows the same confirm-then-close pattern, then opens the discount dialog for this
        /// line with DiscountItemMethod.B.
        /// </summary>
        private void OnDiscountItem(object parameter)
        {
            if (_isDirty)
            {
                MessageBoxResult closeResult = SelvaRel.Show(SharedConstants.ITEM_ACTION_CHANGEWILLBELOST_MESSAGE,
                    SharedConstants.GLOBAL_RMHPOS_TITLE, MessageBoxButton.OKCancel);
                if (closeResult == MessageBoxResult.OK)
                {
                    Close();
                    if (TransactionViewModel.IsDashboardVisible)
                    {
                        TransactionViewModel.IsDashboardVisible = false;
                    }
                    Transaction.OnTransactionEvent_InvokeDiscountItemDialog(DiscountItemMethod.B, _transactionItem);
                }
            }
            else
            {
                Close();
                if (TransactionViewModel.IsDashboardVisible)
                {
                    TransactionViewModel.IsDashboardVisible = false;
                }
                Transaction.OnTransactionEvent_InvokeDiscountItemDialog(DiscountItemMethod.B, _transactionItem);
            }
        }

        /// <summary>
        /// Requires both an editable line and a discountable item.
        /// </summary>
        private bool CanExecuteDiscountItem(object parameter)
        {
            return CanEdit && EditingItem.IsDiscountable;
        }

        RelayCommand selectReasonCommand;
        public ICommand SelectReasonCommand
        {
            get
            {
                if (selectReasonCommand == null)
                {
                    selectReasonCommand = new RelayCommand(OnSelectReason, CanExecuteSelectReason);
                }
                return selectReasonCommand;
            }
        }

        private void OnSelectReason(object parameter)
        {
        }

        private bool CanExecuteSelectReason(object parameter)
        {
            return CanEdit;
        }

        RelayCommand increaseQuantityCommand;
        public ICommand IncreaseQuantityCommand
        {
            get
            {
                if (increaseQuantityCommand == null)
                {
                    increaseQuantityCommand = new RelayCommand(OnIncreaseQuantity, CanExecuteIncreaseQuantity);
                }
                return increaseQuantityCommand;
            }
        }

        /// <summary>
        /// Goes through the ChangedQuantity setter, so each step gets the range check and the
        /// extended price is recalculated.
        /// </summary>
        private void OnIncreaseQuantity(object parameter)
        {
            ChangedQuantity++;

        }

        private bool CanExecuteIncreaseQuantity(object parameter)
        {
            return CanEntryQuantity;
        }

        RelayCommand decreaseQuantityCommand;
        private bool _canShowCost;
        private bool onProcessing;
        private ITransactionItem _transactionItem;

        public ICommand DecreaseQuantityCommand
        {
            get
            {
                if (decreaseQuantityCommand == null)
                {
                    decreaseQuantityCommand = new RelayCommand(OnDecreaseQuantity, CanExecuteDecreaseQuantity);
                }
                return decreaseQuantityCommand;
            }
        }

        /// <summary>
        /// Uses the same setter. Stepping from 0 to −1 therefore needs the recall permission, and
        /// without it the quantity stays at 0.
        /// </summary>
        private void OnDecreaseQuantity(object parameter)
        {
            ChangedQuantity--;
        }

        private bool CanExecuteDecreaseQuantity(object parameter)
        {
            return CanEntryQuantity;
        }
    }
}
