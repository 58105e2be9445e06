/*
 * Applies discounts to a transaction, either to every item at once by one of several pricing
 * methods, or to the selected item or a given list by forwarding to the single-item discount
 * routines. The all-items path first checks the pricing privilege. It then reprices items, largest
 * quantity first, and lets the discount events cancel a single item or the rest of the run.
 * Afterwards it raises the all-items events, settles discount reason codes, refreshes bindings and
 * submits the feature. The amount-based methods keep a running remainder, so the last item absorbs
 * rounding and the lines add up to the target. A reason code is applied directly when one is
 * supplied; otherwise the reason-code dialog opens when configuration requires or prompts for one.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Data.SqlClient;
using System.Linq;
using System.Windows;
using SelneRia.POS.Core;
using SelneRia.POS.Core.BaseDialogs;
using SelneRia.POS.Core.Shared;
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Core.Shared.Enumerations;
using SelneRia.POS.Core.Shared.Extensions;
using SelneRia.POS.Core.Shared.Helpers;
using SelneRia.POS.Resources;


namespace SelneRia.POS.Models.Transaction
{
    public partial class TransactionModel : BaseModel, ITransaction, INotifyPropertyChanged
    {
        /// <summary>
        /// Reprices all items by the chosen method. discountPercentage is read by the
        /// percentage-reduction and price-level cases, discountAmount by the two fixed-amount
        /// cases, and both feed the reason-code test at the end. The method returns early, without
        /// submitting the feature, on a missing privilege, a sign flip of the target or a target at
        /// or above the base. Any other failure is rethrown wrapped.
        /// </summary>
        public void DiscountAllItems_SetDiscount(DiscountAllItemsMethod discountMethod, decimal discountPercentage, decimal discountAmount,
          IReasonCode reasonCode = null)
        {
            #region Check pricing permission

            // Without the pricing privilege the user sees an error box and nothing changes, and
            // the feature submission at the end is skipped too.
            if (!Security.Security_GetPermissionByUserPrivileges(UserPrivilegesEnum.AccessPricing))
            {
                SelvaRel.Show(SharedConstants.TRANSACTION_ACTION_DONOTHAVEPERMISSION_ACCESSPRICING_MESSAGE,
                  SharedConstants.GLOBAL_RMHPOS_TITLE, MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }

            #endregion

            #region Discount Items

            try
            {
                // IsCancel turns true once the manual-discount check or a price-level routine
                // refuses an item. From then on, each later item in the loop is only marked
                // cancelled and keeps its price. ContainCustomerDiscount feeds the reason-code
                // test after the switch.
                var IsCancel = false;
                var ContainCustomerDiscount = false;
                // Each case reprices items and sets their IsCancelDiscount flag. A method with no
                // case changes no item but still reaches the reason-code block.
                switch (discountMethod)
                {
                    #region Discount All Item By Percentage

                    case DiscountAllItemsMethod.ByPercentage:
                        // Clears the reason code of each discountable item and resets its price
                        // through Discount_SetPrice_ForNoDiscount. The flag is overwritten on
                        // every pass, so it ends up holding the result for the last discountable
                        // item. IsCancelDiscount is not touched in this case.
                        foreach (var transactionItemModel in TransactionItemCollection.Where(x => !x.Item.ItemNotDiscountable))
                        {
                            transactionItemModel.DiscountReasonCode = null;
                            ContainCustomerDiscount = Discount_SetPrice_ForNoDiscount(transactionItemModel);
                        }

                        break;

                    #endregion

                    #region Discount All Item By Subtotal/total AmountBelowprice

                    case DiscountAllItemsMethod.BySubtotalAmountBelowPrice:
                    {
                        // The base is the discountable subtotal, or the discountable total when
                        // tax is applied at total level. The next two cases make the same choice.
                        var transaction_Subtotal_WithoutNotDiscountableItem = _transaction_SubTotal_WithoutNotDiscountableItem;

                        if (Configuration.TaxSystem == TaxSystem.TotalLevelTaxSystem)
                        {
                            transaction_Subtotal_WithoutNotDiscountableItem = _transaction_Total_WithoutNotDiscountableItem;
                        }

                        // Largest quantities come first, so the item that absorbs the remainder is
                        // the one with the smallest quantity; a negative-quantity return line
                        // sorts last.
                        var loopedItems = TransactionItemCollection.Where(x => !x.Item.ItemNotDiscountable)
                          .OrderByDescending(x => x.Quantity).ToList();

                        // Target total after reducing the base by the percentage: base 30 at 10
                        // percent gives 27. Each non-last item subtracts its new line amount from
                        // it.
                        var transaction_DiscountAmount = Math.Round(transaction_Subtotal_WithoutNotDiscountableItem *
                                                                    (100 - discountPercentage) / 100,
                          GlobalParameters.PriceDecimalRound, MidpointRounding.AwayFromZero);

                        foreach (var transactionItemModel in loopedItems)
                        {
                            if (IsCancel)
                            {
                                transactionItemModel.IsCancelDiscount = true;
                                continue;
                            }

                            // The before-event may veto this item. Its share then stays in the
                            // remainder that the last item receives.
                            transactionItemModel.IsCancelDiscount =
                              OnDiscountEvent_Before(transactionItemModel, DiscountMethodEnum.ByPercentage);
                            if (transactionItemModel.IsCancelDiscount)
                            {
                                continue;
                            }

                            var newPrice = new decimal();

                            // The last item takes what is left of the target, divided over its
                            // quantity unless that quantity is 1, -1 or 0. With only one item this
                            // branch is skipped and the plain percentage applies. Example: A qty 2
                            // at 10 becomes 9, leaving 27-18=9, so B qty 1 at 10 becomes 9 and the
                            // lines sum to 27.
                            if (transactionItemModel == loopedItems.Last() && loopedItems.Count > 1)
                            {
                                if (transactionItemModel.Quantity == 1 || transactionItemModel.Quantity == -1 ||
                                    transactionItemModel.Quantity == 0)
                                {
                                    newPrice = transaction_DiscountAmount;
                                }
                                else
                                {
                                    // Remainder spread per unit, e.g. 18 left over qty 2 gives 9
                                    // each.
                                    newPrice = Math.Round(transaction_DiscountAmount / (decimal)transactionItemModel.Quantity,
                                      GlobalParameters.PriceDecimalRound, MidpointRounding.AwayFromZero);
                                }
                            }
                            else
                            {
                                newPrice = Math.Round(transactionItemModel.EffectivePrice * (100 - discountPercentage) / 100,
                                  GlobalParameters.PriceDecimalRound, MidpointRounding.AwayFromZero);
                                // A zero-quantity line is weighed by its back-order quantity
                                // instead.
                                if (transactionItemModel.Quantity != 0)
                                {
                                    transaction_DiscountAmount -= (newPrice * (decimal)transactionItemModel.Quantity);
                                }
                                else
                                {
                                    transaction_DiscountAmount -= (newPrice * (decimal)transactionItemModel.QuantityOnBackOrder);
                                }
                            }

                            // A true result from the manual-discount check cancels this item and,
                            // through IsCancel, every later one. Items already repriced keep their
                            // new prices.
                            if (!OnDiscountEvent_CheckManuallyDiscount(transactionItemModel, newPrice, null))
                            {
                                // Math.Abs keeps the stored unit price non-negative, for instance
                                // when a last item's remainder comes out below zero.
                                newPrice = Math.Abs(newPrice);
                                transactionItemModel.ChangeItemEffectivePrice(newPrice);
                                // An item the new price left undiscounted is marked cancelled, so
                                // it does not count in the applied-discount test after the switch.
                                if (transactionItemModel.IsDiscounted)
                                {
                                    transactionItemModel.PriceSource = PriceSource.DISCOUNT;
                                    // This case reports the item with ByPercentMarkupFromCost as
                                    // its item-level method.
                                    OnDiscountEvent_AppliedItemDiscount(transactionItemModel, DiscountItemMethod.ByPercentMarkupFromCost);
                                }
                                else
                                {
                                    transactionItemModel.IsCancelDiscount = true;
                                }
                            }
                            else
                            {
                                transactionItemModel.IsCancelDiscount = true;
                                IsCancel = true;
                            }
                        }

                        break;
                    }

                    #endregion

                    #region Discount All Item By Percent Markup from Cost

                    case DiscountAllItemsMethod.ByPercentMarkupFromCost:
                    {
                        // Same base choice as in the previous case.
                        var transaction_Subtotal_WithoutNotDiscountableItem = _transaction_SubTotal_WithoutNotDiscountableItem;

                        if (Configuration.TaxSystem == TaxSystem.TotalLevelTaxSystem)
                        {
                            transaction_Subtotal_WithoutNotDiscountableItem = _transaction_Total_WithoutNotDiscountableItem;
                        }

                        // Target total is the base minus a fixed amount, e.g. base 30 and amount 6
                        // gives 24.
                        var transaction_DiscountAmount = Math.Round(transaction_Subtotal_WithoutNotDiscountableItem - discountAmount,
                          GlobalParameters.PriceDecimalRound, MidpointRounding.AwayFromZero);
                        var _discountAmount = discountAmount;
                        var _Discount = 0.0m;
                        // Zero-priced items are left out here, as well as non-discountable ones.
                        var loopedItems = TransactionItemCollection.Where(x => !x.Item.ItemNotDiscountable && x.Item.Price != 0)
                          .OrderByDescending(x => x.Quantity).ToList();

                        // If the amount would flip the sign of the total (base 30, amount 40,
                        // target -10), every looped item is marked cancelled and the method
                        // returns. Events, reason codes, NotifyAll and the feature submission are
                        // all skipped.
                        if (transaction_DiscountAmount != 0 && Math.Sign(transaction_DiscountAmount) !=
                            Math.Sign(transaction_Subtotal_WithoutNotDiscountableItem))
                        {
                            foreach (var transactionItemModel in loopedItems)
                            {
                                transactionItemModel.IsCancelDiscount = true;
                            }

                            return;
                        }

                        // The cancel and veto handling matches the previous case.
                        foreach (var transactionItemModel in loopedItems)
                        {
                            if (IsCancel)
                            {
                                transactionItemModel.IsCancelDiscount = true;
                                continue;
                            }

                            transactionItemModel.IsCancelDiscount =
                              OnDiscountEvent_Before(transactionItemModel, DiscountMethodEnum.ByPercentage);
                            if (transactionItemModel.IsCancelDiscount)
                            {
                                continue;
                            }

                            var newPrice = new decimal();

                            // Unlike the percentage case there is no count check, so a single item
                            // is priced straight from the target.
                            if (transactionItemModel == loopedItems.Last())
                            {
                                if (transactionItemModel.Quantity == 1 || transactionItemModel.Quantity == -1 ||
                                    transactionItemModel.Quantity == 0)
                                {
                                    newPrice = transaction_DiscountAmount;
                                }
                                else
                                {
                                    // This case rounds to PriceOnDiscoutingDecimalRound rather
                                    // than PriceDecimalRound.
                                    newPrice = Math.Round(transaction_DiscountAmount / (decimal)transactionItemModel.Quantity,
                                      GlobalParameters.PriceOnDiscoutingDecimalRound, MidpointRounding.AwayFromZero);
                                }
                            }
                            else
                            {
                                // Each non-last item loses a share of the amount in proportion to
                                // its unit price against the base. With base 30 and amount 6, A
                                // qty 2 at 10 loses 2 and becomes 8, leaving 24-16=8 for a last
                                // item of qty 1.
                                _Discount = ((transactionItemModel.EffectivePrice / transaction_Subtotal_WithoutNotDiscountableItem) *
                                             _discountAmount);
                                newPrice = Math.Round(transactionItemModel.EffectivePrice - _Discount,
                                  GlobalParameters.PriceOnDiscoutingDecimalRound, MidpointRounding.AwayFromZero);

                                if (transactionItemModel.Quantity != 0)
                                {
                                    transaction_DiscountAmount -= newPrice * (decimal)transactionItemModel.Quantity;
                                }
                                else
                                {
                                    transaction_DiscountAmount -= newPrice * (decimal)transactionItemModel.QuantityOnBackOrder;
                                }
                            }

                            if (!OnDiscountEvent_CheckManuallyDiscount(transactionItemModel, newPrice, null))
                            {
                                newPrice = Math.Abs(newPrice);
                                transactionItemModel.ChangeItemEffectivePrice(newPrice);
                                if (transactionItemModel.IsDiscounted)
                                {
                                    transactionItemModel.PriceSource = PriceSource.DISCOUNT;
                                    // This case reports the item with ByAmountBelowPrice as its
                                    // item-level method.
                                    OnDiscountEvent_AppliedItemDiscount(transactionItemModel, DiscountItemMethod.ByAmountBelowPrice);
                                }
                                else
                                {
                                    transactionItemModel.IsCancelDiscount = true;
                                }
                            }
                            else
                            {
                                transactionItemModel.IsCancelDiscount = true;
                                IsCancel = true;
                            }
                        }

                        break;
                    }

                    #endregion

                    #region Discount All Item By Subtotal Sales Price

                    case DiscountAllItemsMethod.BySubtotalSalesPrice:
                    {
                        // Same base choice as in the two cases above.
                        var transaction_Subtotal_WithoutNotDiscountableItem = _transaction_SubTotal_WithoutNotDiscountableItem;

                        if (Configuration.TaxSystem == TaxSystem.TotalLevelTaxSystem)
                        {
                            transaction_Subtotal_WithoutNotDiscountableItem = _transaction_Total_WithoutNotDiscountableItem;
                        }

                        // Here the fixed amount is the new total for the discountable items, so it
                        // must be below the base. Otherwise an error box shows and the method
                        // returns with no item changed and no feature submitted.
                        if (transaction_Subtotal_WithoutNotDiscountableItem <= discountAmount)
                        {
                            SelvaRel.Show(
                              Strings.DiscountAllItems_SetDiscount_Invalid_Operation_InsufficientDiscountableSubtotal,
                              Strings.GLOBAL_RMHPOS_TITLE, MessageBoxButton.OK, MessageBoxImage.Error);
                            return;
                        }

                        var transaction_DiscountAmount = discountAmount;
                        // _Subtotal is the total reduction. Each non-last item sheds its
                        // price-weighted part of it, which scales its price by discountAmount over
                        // the base.
                        var _Subtotal = transaction_Subtotal_WithoutNotDiscountableItem - transaction_DiscountAmount;
                        var _Discount = 0.0m;
                        // Running amount still to be placed. It falls by the ExtendedPrice of each
                        // applied item and is what the last item receives.
                        var _DiscountAmountRemaining = discountAmount;
                        var loopedItems = TransactionItemCollection.Where(x => !x.Item.ItemNotDiscountable)
                          .OrderByDescending(x => x.Quantity).ToList();
                        foreach (var transactionItemModel in loopedItems)
                        {
                            if (IsCancel)
                            {
                                transactionItemModel.IsCancelDiscount = true;
                                continue;
                            }

                            transactionItemModel.IsCancelDiscount =
                              OnDiscountEvent_Before(transactionItemModel, DiscountMethodEnum.ByPercentage);
                            if (transactionItemModel.IsCancelDiscount)
                            {
                                continue;
                            }

                            var newPrice = new decimal();

                            if (transactionItemModel == loopedItems.Last())
                            {
                                if (transactionItemModel.Quantity == 1 || transactionItemModel.Quantity == -1 ||
                                    transactionItemModel.Quantity == 0)
                                {
                                    newPrice = _DiscountAmountRemaining;
                                }
                                else
                                {
                                    newPrice = Math.Round(_DiscountAmountRemaining / (decimal)transactionItemModel.Quantity,
                                      GlobalParameters.PriceOnDiscoutingDecimalRound, MidpointRounding.AwayFromZero);
                                }
                            }
                            else
                            {
                                // Example: base 40 and amount 30 scale prices by 0.75, so A qty 2
                                // at 10 sheds 2.5 and becomes 7.5. If its ExtendedPrice is then
                                // 15, a last item of qty 1 gets 30-15=15.
                                _Discount = ((transactionItemModel.EffectivePrice / transaction_Subtotal_WithoutNotDiscountableItem) *
                                             (_Subtotal));
                                newPrice = Math.Round(transactionItemModel.EffectivePrice - _Discount,
                                  GlobalParameters.PriceDecimalRound, MidpointRounding.AwayFromZero);
                            }

                            if (!OnDiscountEvent_CheckManuallyDiscount(transactionItemModel, newPrice, null))
                            {
                                newPrice = Math.Abs(newPrice);
                                transactionItemModel.ChangeItemEffectivePrice(newPrice);
                                // Only items whose price was actually applied reduce the
                                // remainder. An item vetoed by the before-event leaves its share
                                // for the last item.
                                _DiscountAmountRemaining -= transactionItemModel.ExtendedPrice;
                                if (transactionItemModel.IsDiscounted)
                                {
                                    // Items priced this way are marked as a sale price rather than
                                    // a discount.
                                    transactionItemModel.PriceSource = PriceSource.SALE_PRICE;
                                    OnDiscountEvent_AppliedItemDiscount(transactionItemModel, DiscountItemMethod.BySalesPrice);
                                }
                                else
                                {
                                    transactionItemModel.IsCancelDiscount = true;
                                }
                            }
                            else
                            {
                                transactionItemModel.IsCancelDiscount = true;
                                IsCancel = true;
                            }
                        }

                        break;
                    }

                    #endregion

                    #region Discount All Item with Levels

                    // The price-level cases visit every item, including those flagged
                    // ItemNotDiscountable.
                    case DiscountAllItemsMethod.ByPriceLevelA:
                        foreach (var transactionItemModel in TransactionItemCollection)
                        {
                            // An item already on a special price at or below PriceA is skipped
                            // when prices are calculated against the discounted amount.
                            if (transactionItemModel.PriceSource == PriceSource.SPECIAL_PRICE &&
                                Configuration.PriceCalculationRule == PriceCalculationRule.PriceAgainstDiscountedAmount &&
                                transactionItemModel.EffectivePrice <= transactionItemModel.Item.PriceA)
                            {
                                transactionItemModel.IsCancelDiscount = true;
                            }
                            else if (IsCancel)
                            {
                                transactionItemModel.IsCancelDiscount = true;
                            }
                            else
                            {
                                transactionItemModel.IsCancelDiscount =
                                  OnDiscountEvent_Before(transactionItemModel, DiscountMethodEnum.ByPercentage);
                                if (transactionItemModel.IsCancelDiscount)
                                {
                                    continue;
                                }

                                // The routine's nullable result splits three ways: null cancels
                                // only this item, true raises the applied event, and false cancels
                                // this item and every later one.
                                var result = Discount_SetPriceLevelA(discountPercentage, transactionItemModel);

                                if (!result.HasValue)
                                {
                                    transactionItemModel.IsCancelDiscount = true;
                                }
                                else if (result.HasValue && result.Value)
                                {
                                    OnDiscountEvent_AppliedItemDiscount(transactionItemModel, DiscountItemMethod.ApplyPriceLevelA);
                                }
                                else
                                {
                                    transactionItemModel.IsCancelDiscount = true;
                                    IsCancel = true;
                                }
                            }
                        }

                        break;

                    // Mirrors level A, using PriceB and the level B routine.
                    case DiscountAllItemsMethod.ByPriceLevelB:
                        foreach (var transactionItemModel in TransactionItemCollection)
                        {
                            if (transactionItemModel.PriceSource == PriceSource.SPECIAL_PRICE &&
                                Configuration.PriceCalculationRule == PriceCalculationRule.PriceAgainstDiscountedAmount &&
                                transactionItemModel.EffectivePrice <= transactionItemModel.Item.PriceB)
                            {
                                transactionItemModel.IsCancelDiscount = true;
                            }
                            else if (IsCancel)
                            {
                                transactionItemModel.IsCancelDiscount = true;
                            }
                            else
                            {
                                transactionItemModel.IsCancelDiscount =
                                  OnDiscountEvent_Before(transactionItemModel, DiscountMethodEnum.ByPercentage);
                                if (transactionItemModel.IsCancelDiscount)
                                {
                                    continue;
                                }

                                var result = Discount_SetPriceLevelB(discountPercentage, transactionItemModel);

                                if (!result.HasValue)
                                {
                                    transactionItemModel.IsCancelDiscount = true;
                                }
                                else if (result.HasValue && result.Value)
                                {
                                    OnDiscountEvent_AppliedItemDiscount(transactionItemModel, DiscountItemMethod.ApplyPriceLevelB);
                                }
                                else
                                {
                                    transactionItemModel.IsCancelDiscount = true;
                                    IsCancel = true;
                                }
                            }
                        }

                        break;

                    // Mirrors level A, using PriceC and the level C routine.
                    case DiscountAllItemsMethod.ByPriceLevelC:
                        foreach (var transactionItemModel in TransactionItemCollection)
                        {
                            if (transactionItemModel.PriceSource == PriceSource.SPECIAL_PRICE &&
                                Configuration.PriceCalculationRule == PriceCalculationRule.PriceAgainstDiscountedAmount &&
                                transactionItemModel.EffectivePrice <= transactionItemModel.Item.PriceC)
                            {
                                transactionItemModel.IsCancelDiscount = true;
                            }
                            else if (IsCancel)
                            {
                                transactionItemModel.IsCancelDiscount = true;
                            }
                            else
                            {
                                transactionItemModel.IsCancelDiscount =
                                  OnDiscountEvent_Before(transactionItemModel, DiscountMethodEnum.ByPercentage);
                                if (transactionItemModel.IsCancelDiscount)
                                {
                                    continue;
                                }

                                var result = Discount_SetPriceLevelC(discountPercentage, transactionItemModel);

                                if (!result.HasValue)
                                {
                                    transactionItemModel.IsCancelDiscount = true;
                                }
                                else if (result.HasValue && result.Value)
                                {
                                    OnDiscountEvent_AppliedItemDiscount(transactionItemModel, DiscountItemMethod.ApplyPriceLevelC);
                                }
                                else
                                {
                                    transactionItemModel.IsCancelDiscount = true;
                                    IsCancel = true;
                                }
                            }
                        }

                        break;

                    // The default level has no special-price guard, no IsCancel stop and no result
                    // check. Every item the before-event allows gets the default-level routine and
                    // the applied event.
                    case DiscountAllItemsMethod.ByPriceLevelDefault:
                        foreach (var transactionItemModel in TransactionItemCollection)
                        {
                            transactionItemModel.IsCancelDiscount =
                              OnDiscountEvent_Before(transactionItemModel, DiscountMethodEnum.ByPercentage);
                            if (transactionItemModel.IsCancelDiscount)
                            {
                                continue;
                            }

                            Discount_SetPriceLevelDefault(discountPercentage, transactionItemModel);

                            OnDiscountEvent_AppliedItemDiscount(transactionItemModel, DiscountItemMethod.ApplyPriceLevelDefault);
                        }

                        break;

                        #endregion
                }

                #region Discount Reason Code

                // IsCancelDiscount was set in this call only for items the chosen case visited.
                // Other items, and all items in the ByPercentage case, are tested with the value
                // they already held.
                if (TransactionItemCollection.Any(x => !x.IsCancelDiscount))
                {
                    // The events and reason-code handling follow only when at least one item is
                    // discountable.
                    if (!TransactionItemCollection.All(x => !x.IsDiscountable))
                    {
                        OnDiscountEvent_AppliedAllItemsDiscount(discountMethod);
                        OnDiscountEvent_AllItemsDiscountApplied();

                        // && binds tighter than ||, so the ByPercentage test counts only when some
                        // item carries a customer discount. Any positive value, levels A to C, or
                        // a customer discount needs a reason code. Otherwise, for example the
                        // default level with zero values, discount reason codes are removed.
                        if (discountPercentage > 0 || discountAmount > 0 ||
                            discountMethod == DiscountAllItemsMethod.ByPriceLevelA ||
                            discountMethod == DiscountAllItemsMethod.ByPriceLevelB ||
                            discountMethod == DiscountAllItemsMethod.ByPriceLevelC ||
                            discountMethod == DiscountAllItemsMethod.ByPercentage &&
                            TransactionItemCollection.Any(x => x.IsCustomerDiscount) ||
                            ContainCustomerDiscount)
                        {
                            // Without a supplied code, the dialog opens only when configuration
                            // requires or prompts for one; the required setting is passed as its
                            // second argument.
                            if (reasonCode == null)
                            {
                                if (Configuration.ConfigurationOptions.ReasonCode_ReasonCodeRequiredOnDiscounts ||
                                    Configuration.ConfigurationOptions.ReasonCode_PromptForReasonCodeOnDiscounts)
                                {
                                    OnReasonCodeEvent_InvokeDiscountReasonCodeDialog(new List<ReasonCodeType> {ReasonCodeType.Discount},
                                      Configuration.ConfigurationOptions.ReasonCode_ReasonCodeRequiredOnDiscounts, true, null);
                                }
                            }
                            else
                            {
                                ReasonCode_ApplyReasonCodeForAllItems(reasonCode);
                            }
                        }
                        else
                        {
                            // Removal covers only items not flagged ItemNotDiscountable.
                            foreach (var transactionItemModel in TransactionItemCollection.Where(x => !x.Item.ItemNotDiscountable))
                            {
                                ReasonCode_RemoveReasonCodeForItem(transactionItemModel, ReasonCodeType.Discount);
                            }
                        }
                    }
                }

                #endregion

                // NotifyAll runs only after the switch and the reason-code handling complete
                // without an early return or exception.
                NotifyAll();
            }
            catch (Exception ex)
            {
                // Any failure inside the switch or the reason-code handling is rethrown as a
                // general exception with a shared message, keeping the original as the inner
                // exception.
                throw new Exception(SharedConstants.TRANSACTION_ACTION_CANNOTAPPLYDISCOUNTFORALLITEMS_MESSAGE, ex);
            }

            #endregion

            // Reached only when no early return or exception occurred.
            SubmitFeatureDiscountForAllItems(discountMethod);
        }

        /// <summary>
        /// Sets the given code on every item, including non-discountable ones, and raises the
        /// per-item applied event for each. No configuration setting is checked.
        /// </summary>
        public void DiscountAllItems_SetReasonCode(IReasonCode reasonCode)
        {
            foreach (var transactionItemModel in TransactionItemCollection)
            {
                transactionItemModel.DiscountReasonCode = reasonCode;
                OnReasonCodeEvent_ItemReasonCodeApplied(transactionItemModel, reasonCode);
            }
        }

        /// <summary>
        /// This and the following wrappers pass SelectedItem, a fixed DiscountItemMethod and no
        /// reason code to TransactionItem_SetDiscount. The method used is the one named in the
        /// call, whatever the wrapper's name reads as.
        /// </summary>
        public void DiscountCurrentItem_PriceOverride(decimal newPrice)
        {
            TransactionItem_SetDiscount(SelectedItem, DiscountItemMethod.ByPriceOverride, newPrice, (IReasonCode)null);
        }

        /// <summary>
        /// Uses ByAmountBelowPrice, with amount as the value.
        /// </summary>
        public void DiscountCurrentItem_SetAmountFromCurrentPrice(decimal amount)
        {
            TransactionItem_SetDiscount(SelectedItem, DiscountItemMethod.ByAmountBelowPrice, amount, (IReasonCode)null);
        }

        /// <summary>
        /// Applies one method and value to each listed item through TransactionItem_ApplyDiscount,
        /// then handles reason codes once for the whole batch. Here the value, not the method,
        /// decides whether codes are removed.
        /// </summary>
        public void TransactionItems_SetDiscount(List<ITransactionItem> transactionItems,
          DiscountItemMethod discountItemMethod, decimal value, IReasonCode reasonCode = null)
        {
            foreach (var transactionItemModel in transactionItems)
            {
                TransactionItem_ApplyDiscount(transactionItemModel, discountItemMethod, value);
            }

            // A zero value clears the discount reason code from each listed item.
            if (value == decimal.Zero)
            {
                foreach (var ti in transactionItems)
                {
                    ReasonCode_RemoveReasonCodeForItem(ti, ReasonCodeType.Discount);
                }
            }
            else
            {
                // With no code supplied, the dialog opens once for the whole batch, even for an
                // empty list, as long as configuration requires or prompts for a code.
                if (reasonCode == null)
                {
                    if (Configuration.ConfigurationOptions.ReasonCode_ReasonCodeRequiredOnDiscounts ||
                        Configuration.ConfigurationOptions.ReasonCode_PromptForReasonCodeOnDiscounts)
                    {
                        OnReasonCodeEvent_InvokeDiscountReasonCodeDialog(new List<ReasonCodeType> {ReasonCodeType.Discount},
                          Configuration.ConfigurationOptions.ReasonCode_ReasonCodeRequiredOnDiscounts, false, null, true, null);
                    }
                }
                else
                {
                    // A supplied code is applied to each listed item.
                    foreach (var ti in transactionItems)
                    {
                        ReasonCode_ApplyReasonCodeForItem(ti, reasonCode);
                    }
                }
            }
        }

        /// <summary>
        /// Uses ByPercentMarkupFromCost, with the given percent as the value.
        /// </summary>
        public void DiscountCurrentItem_SetPercentFromCurrentPrice(decimal discountPercent)
        {
            TransactionItem_SetDiscount(SelectedItem, DiscountItemMethod.ByPercentMarkupFromCost, discountPercent, (IReasonCode)null);
        }

        /// <summary>
        /// The SetRiceLevel wrappers pass a caller-chosen percent along with the matching level
        /// method.
        /// </summary>
        public void DiscountCurrentItem_SetRiceLevelA(decimal discountPercent)
        {
            TransactionItem_SetDiscount(SelectedItem, DiscountItemMethod.ApplyPriceLevelA, discountPercent, (IReasonCode)null);
        }

        public void DiscountCurrentItem_SetRiceLevelB(decimal discountPercent)
        {
            TransactionItem_SetDiscount(SelectedItem, DiscountItemMethod.ApplyPriceLevelB, discountPercent, (IReasonCode)null);
        }

        public void DiscountCurrentItem_SetRiceLevelC(decimal discountPercent)
        {
            TransactionItem_SetDiscount(SelectedItem, DiscountItemMethod.ApplyPriceLevelC, discountPercent, (IReasonCode)null);
        }

        public void DiscountCurrentItem_SetRiceLevelDefault(decimal discountPercent)
        {
            TransactionItem_SetDiscount(SelectedItem, DiscountItemMethod.ApplyPriceLevelDefault, discountPercent, (IReasonCode)null);
        }

        /// <summary>
        /// Uses ByPercentBelowPrice, with the given percent as the value.
        /// </summary>
        public void DiscountCurrentItem_SetPercentFromRetailPrice(decimal discountPercent)
        {
            TransactionItem_SetDiscount(SelectedItem, DiscountItemMethod.ByPercentBelowPrice, discountPercent, (IReasonCode)null);
        }

        /// <summary>
        /// Uses ByMarkupFromCost, with the given percent as the value.
        /// </summary>
        public void DiscountCurrentItem_SetMarkupFromCost(decimal discountPercent)
        {
            TransactionItem_SetDiscount(SelectedItem, DiscountItemMethod.ByMarkupFromCost, discountPercent, (IReasonCode)null);
        }

        /// <summary>
        /// Uses NoDiscount with a zero value.
        /// </summary>
        public void DiscountCurrentItem_SetNoDiscount()
        {
            TransactionItem_SetDiscount(SelectedItem, DiscountItemMethod.NoDiscount, 0.0m, (IReasonCode)null);
        }

        /// <summary>
        /// Uses ByProfitMargin, with the given percent as the value.
        /// </summary>
        public void DiscountCurrentItem_SetProfitMargin(decimal discountPercent)
        {
            TransactionItem_SetDiscount(SelectedItem, DiscountItemMethod.ByProfitMargin, discountPercent, (IReasonCode)null);
        }

        /// <summary>
        /// The SetPriceLevel wrappers pass decimal.MinusOne as the value instead of a caller-chosen
        /// percent, unlike the SetRiceLevel wrappers.
        /// </summary>
        public void DiscountCurrentItem_SetPriceLevelA()
        {
            TransactionItem_SetDiscount(SelectedItem, DiscountItemMethod.ApplyPriceLevelA, decimal.MinusOne, (IReasonCode)null);
        }

        public void DiscountCurrentItem_SetPriceLevelB()
        {
            TransactionItem_SetDiscount(SelectedItem, DiscountItemMethod.ApplyPriceLevelB, decimal.MinusOne, (IReasonCode)null);
        }

        public void DiscountCurrentItem_SetPriceLevelC()
        {
            TransactionItem_SetDiscount(SelectedItem, DiscountItemMethod.ApplyPriceLevelC, decimal.MinusOne, (IReasonCode)null);
        }

        public void DiscountCurrentItem_SetPriceLevelDefault()
        {
            TransactionItem_SetDiscount(SelectedItem, DiscountItemMethod.ApplyPriceLevelDefault, decimal.MinusOne, (IReasonCode)null);
        }
    }
}
