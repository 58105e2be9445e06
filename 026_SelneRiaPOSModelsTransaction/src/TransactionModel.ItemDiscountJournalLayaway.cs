/*
 * Applies price discounts to transaction items, looks up sales journals, sets layaway tender
 * amounts and posts orders according to their save type. A discount request goes through
 * TransactionItem_SetDiscount, which picks a single-item or multi-item path from SelectedItems and
 * calls TransactionItem_ApplyDiscount for each eligible item. It then attaches, prompts for or
 * removes a discount reason code. Each discount method reprices the item through events that can
 * cancel it, and leaves the outcome on the item's IsCancelDiscount and IsDiscounted flags, which
 * the caller reads afterwards. The journal and layaway members are thin wrappers over
 * JournalFactory.Instance and TenderEntryCollection, and Order_Post dispatches to one posting
 * routine per OrderSaveType.
 */
#region

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Transactions;
using System.Windows;
using SelneRia.POS.Core;
using SelneRia.POS.Core.BaseDialogs;
using SelneRia.POS.Core.Model;
using SelneRia.POS.Core.Shared;
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Core.Shared.Contracts.ViewModels;
using SelneRia.POS.Core.Shared.Enumerations;
using SelneRia.POS.Core.Shared.Extensions;
using SelneRia.POS.Models.Transaction.Factories;

#endregion

namespace SelneRia.POS.Models.Transaction
{
    /// <summary>
    /// Transaction Model public partial class
    /// </summary>
    public partial class TransactionModel
    {
        #region Discount_TransactionItem

        /// <summary>
        /// Discounts the current item.
        /// </summary>
        /// <param name="reasonCode">The reasoncode to apply on the current item</param>
        public void DiscountCurrentItem_SetReasonCode(IReasonCode reasonCode)
        {
            // Does nothing when no item is selected. The reason code is stored on the item before
            // the event is raised, so handlers already see the new code on SelectedItem.
            if (SelectedItem != null)
            {
                SelectedItem.DiscountReasonCode = reasonCode;
                OnReasonCodeEvent_ItemReasonCodeApplied(SelectedItem, reasonCode);
            }
        }

        /// <summary>
        ///     Discounts the item discount reason code.
        /// </summary>
        /// <param name="transactionItem">The transaction item</param>
        /// <param name="reasonCode">The reason code</param>
        public void DiscountItem_SetReasonCode(ITransactionItem transactionItem, IReasonCode reasonCode)
        {
            // Same as the selected-item version, but for an item the caller names; a null item is
            // ignored and no event is raised.
            if (transactionItem != null)
            {
                transactionItem.DiscountReasonCode = reasonCode;
                OnReasonCodeEvent_ItemReasonCodeApplied(transactionItem, reasonCode);
            }
        }

        /// <summary>
        /// Transactions the item set discount.
        /// </summary>
        /// <param name="transactionItem">The transaction item.</param>
        /// <param name="discountItemMethod">The discount item method.</param>
        /// <param name="value">The value.</param>
        /// <param name="reasonCode">The reason code.</param>
        public void TransactionItem_SetDiscount(ITransactionItem transactionItem, DiscountItemMethod discountItemMethod, decimal value, string reasonCode)
        {
            // Resolves the code text to a Discount-type reason code and defers to the interface
            // overload. If the lookup yields null, that overload treats it as no reason code given
            // and may open the reason code dialog instead.
            var reasonCodeItem = ReasonCode_GetByCode(reasonCode, ReasonCodeType.Discount);
            TransactionItem_SetDiscount(transactionItem, discountItemMethod, value, reasonCodeItem);
        }

        /// <summary>
        ///     Transactions the item set discount.
        /// </summary>
        /// <param name="selectedTransactionItem">The transaction item.</param>
        /// <param name="discountItemMethod">The discount item method.</param>
        /// <param name="value">The value.</param>
        /// <param name="reasonCode">The reason code</param>
        public void TransactionItem_SetDiscount(ITransactionItem selectedTransactionItem, DiscountItemMethod discountItemMethod, decimal value, IReasonCode reasonCode = null)
        {
            // The early returns below leave the method from inside the try, so NotifyAll and
            // SubmitFeatureDiscountForCurrentItem are both skipped when there is no item or it is
            // not discountable. After the divide-by-zero message, execution falls through to
            // SubmitFeatureDiscountForCurrentItem.
            try
            {
                // Stays false unless a reset is being applied to an item that carries a customer
                // discount. It is the only way a reset (which normally clears the reason code)
                // still ends up needing one.
                bool isCustomerDiscount = false;
                // The branch is chosen by the size of SelectedItems, but the single-item path
                // works on the passed selectedTransactionItem, not on the list entry. When
                // SelectedItems is null or empty, neither branch runs and only NotifyAll and the
                // feature submit happen.
                if (SelectedItems != null && SelectedItems.Count == 1)
                {
                    // Check if there is indeed a selected item
                    if (selectedTransactionItem == null)
                        return;

                    // Check if discountable
                    if (selectedTransactionItem.Item != null && selectedTransactionItem.Item.ItemNotDiscountable)
                        return;

                    // Read from the item before the discount is applied, so it reflects the
                    // customer-discount state the reset is about to act on.
                    isCustomerDiscount = discountItemMethod == DiscountItemMethod.ResetDiscouns && selectedTransactionItem.IsCustomerDiscount;

                    // Perform the discount
                    TransactionItem_ApplyDiscount(selectedTransactionItem, discountItemMethod, value);

                    // Reason code handling runs only when the discount was not vetoed and the item
                    // ended up discounted, or when a customer discount was reset. A cancelled
                    // discount leaves the existing reason code alone.
                    if ((!selectedTransactionItem.IsCancelDiscount && selectedTransactionItem.IsDiscounted) || isCustomerDiscount)
                    {
                        // A zero value normally counts as taking the discount off, so the reason
                        // code is removed. Level prices A, B and C, fixed price, cost, markup, T2
                        // and a reset customer discount still need a reason code even when value
                        // is zero.
                        if (value != decimal.Zero || discountItemMethod == DiscountItemMethod.FixPriceA ||
                            discountItemMethod == DiscountItemMethod.FixPriceB || discountItemMethod == DiscountItemMethod.FixPriceC ||
                            discountItemMethod == DiscountItemMethod.FixPrice || discountItemMethod == DiscountItemMethod.FixCost ||
                            discountItemMethod == DiscountItemMethod.MarkUp || discountItemMethod == DiscountItemMethod.FixPriceT2 ||
                            isCustomerDiscount)
                        {
                            // With no reason code supplied, the dialog opens only if configuration
                            // requires or prompts for one. The required flag is also passed to the
                            // dialog. If neither option is set, the item is discounted without a
                            // reason code.
                            if (reasonCode == null)
                            {
                                if (Configuration.ConfigurationOptions.ReasonCode_ReasonCodeRequiredOnDiscounts ||
                                    Configuration.ConfigurationOptions.ReasonCode_PromptForReasonCodeOnDiscounts)
                                {
                                    OnReasonCodeEvent_InvokeDiscountReasonCodeDialog(
                                        new List<ReasonCodeType> { ReasonCodeType.Discount },
                                        Configuration.ConfigurationOptions.ReasonCode_ReasonCodeRequiredOnDiscounts, false,
                                        selectedTransactionItem);
                                }
                            }
                            else
                            {
                                // A caller-supplied reason code is applied directly and no dialog
                                // is shown.
                                ReasonCode_ApplyReasonCodeForItem(selectedTransactionItem, reasonCode);
                            }
                        }
                        else
                        {
                            // Reached for a zero value with a percentage method (DiscountOff or
                            // DiscountOn). The zero discount counts as taking the discount off, so
                            // the item's Discount reason code is dropped.
                            ReasonCode_RemoveReasonCodeForItem(selectedTransactionItem, ReasonCodeType.Discount);
                        }
                    }
                }
                else if (SelectedItems != null && SelectedItems.Count > 1)
                {
                    // Items whose Item is null do not count as non-discountable here, so a
                    // selection made only of such entries passes this check. The loop below then
                    // skips them all, because its filter requires a non-null Item.
                    if (SelectedItems.All(x => x.Item != null && x.Item.ItemNotDiscountable))
                        return;

                    // Becomes true as soon as any item ends up discounted and not cancelled.
                    // Despite its name, it means at least one discount took effect, which is the
                    // condition for asking for a reason code.
                    bool isCancelDiscount = false;
                    // The filtered items are copied into a list first, so the loop walks a fixed
                    // set of items while discount events run.
                    foreach (var ti in SelectedItems.Where(x => x.Item != null && !x.Item.ItemNotDiscountable).ToList())
                    {
                        // Since && binds tighter than ||, this reads isCustomerDiscount || (reset
                        // && item has a customer discount). Once any item qualifies, the flag
                        // stays true for the rest of the loop.
                        isCustomerDiscount = isCustomerDiscount || discountItemMethod == DiscountItemMethod.ResetDiscouns && ti.IsCustomerDiscount;

                        TransactionItem_ApplyDiscount(ti, discountItemMethod, value);

                        // Same precedence: the flag latches true once any item is left discounted
                        // and not cancelled by its before-discount event.
                        isCancelDiscount = isCancelDiscount || !ti.IsCancelDiscount && ti.IsDiscounted;
                    }

                    // Uses the same zero-value and method rule as the single-item path, but with
                    // no else branch. In this path a zero percentage discount never removes reason
                    // codes.
                    if (isCancelDiscount || isCustomerDiscount)
                    {
                        if (value != decimal.Zero || discountItemMethod == DiscountItemMethod.FixPriceA ||
                            discountItemMethod == DiscountItemMethod.FixPriceB || discountItemMethod == DiscountItemMethod.FixPriceC ||
                            discountItemMethod == DiscountItemMethod.FixPrice || discountItemMethod == DiscountItemMethod.FixCost ||
                            discountItemMethod == DiscountItemMethod.MarkUp || discountItemMethod == DiscountItemMethod.FixPriceT2 ||
                            isCustomerDiscount)
                        {
                            // Unlike the single-item path, nothing is stored on the items when the
                            // dialog is shown. The dialog is handed no item and the extra true
                            // argument instead.
                            if (reasonCode == null)
                            {
                                if (Configuration.ConfigurationOptions.ReasonCode_ReasonCodeRequiredOnDiscounts ||
                                    Configuration.ConfigurationOptions.ReasonCode_PromptForReasonCodeOnDiscounts)
                                {
                                    // In the multi-item path a zero value removes nothing. The
                                    // dialog gets a null item and the final true instead of a
                                    // single transaction item.
                                    OnReasonCodeEvent_InvokeDiscountReasonCodeDialog(new List<ReasonCodeType> { ReasonCodeType.Discount },
                                                                                     Configuration.ConfigurationOptions.ReasonCode_ReasonCodeRequiredOnDiscounts,
                                                                                     false, null, true);
                                }
                            }
                            else
                            {
                                // The filter is re-evaluated per item, so only items the discount
                                // actually took effect on get the code. When isCustomerDiscount is
                                // true, every discountable item in the selection gets it, whether
                                // or not it was discounted.
                                foreach (var ti in SelectedItems.Where(x => x.Item != null && !x.Item.ItemNotDiscountable &&
                                                                            ((!x.IsCancelDiscount && x.IsDiscounted) || isCustomerDiscount)).ToList())
                                    ReasonCode_ApplyReasonCodeForItem(ti, reasonCode);
                            }
                        }
                    }
                }

                // Raised once after either path, not per item, so bound totals refresh after all
                // items are repriced.
                NotifyAll();
            }
            catch (Exception ex)
            {
                // The exception is recognised by comparing its message text with the shared
                // constant. Any other failure is rethrown wrapped, with the original kept as the
                // inner exception.
                if (ex.Message == SharedConstants.DISCOUNT_ACTION_ATTEMPTEDTODIVEDEBYZERO)
                {
                    // The user sees the divide-by-zero message and the exception is swallowed;
                    // items repriced before the failure keep their new prices.
                    SelvaRel.Show(SharedConstants.DISCOUNT_ACTION_CANNOTDIVIDEBYZERO, SharedConstants.GLOBAL_RMHPOS_TITLE);
                }
                else
                {
                    throw new Exception(SharedConstants.TRANSACTION_ACTION_CANNOTAPPLYDISCOUNTONCURRENTITEM_MESSAGE, ex);
                }
            }

            // 2015-12-11, Residual discount.
            SubmitFeatureDiscountForCurrentItem(discountItemMethod);
        }

        /// <summary>
        /// Transactions the item_ apply discount.
        /// </summary>
        /// <param name="transactionItem">The transaction item.</param>
        /// <param name="discountItemMethod">The discount item method.</param>
        /// <param name="value">The value.</param>
        private void TransactionItem_ApplyDiscount(ITransactionItem transactionItem, DiscountItemMethod discountItemMethod, decimal value)
        {
            // A null or non-discountable item returns before any event, so its IsCancelDiscount
            // and IsDiscounted flags keep whatever values they had before.
            if (transactionItem == null || (transactionItem.Item != null && transactionItem.Item.ItemNotDiscountable))
                return;

            /* 2015-05-26, update option: chk user privilege by login object */
            if (!Security.Security_GetPermissionByUserPrivileges(UserPrivilegesEnum.Accesspricing))
            {
                // Access denied
                SelvaRel.Show(SharedConstants.TRANSACTION_ACTION_DONOTHAVEPERMISSION_ACCESSPRICING_MESSAGE, SharedConstants.GLOBAL_RMHPOS_TITLE,
                                  MessageBoxButton.OK, MessageBoxImage.Hand, false);
                // Permission is checked before every discount, including a reset. On denial, the
                // flags on the item are not touched, so the caller's reason-code logic reads the
                // item's earlier state.
                return;
            }

            // Each priced case first asks OnDiscountEvent_Before whether to cancel and stores that
            // answer on the item. Then OnDiscountEvent_CheckManuallyDiscount can veto the computed
            // price. A method with no case here changes nothing but still reaches the final
            // applied-event check.
            switch (discountItemMethod)
            {
                #region ResetDiscouns

                // Reset discounts
                case DiscountItemMethod.ResetDiscouns:
                    // The reason code is cleared before the price is reset. The applied event
                    // raised here can be raised a second time by the check after the switch, if
                    // the item still counts as discounted.
                    transactionItem.DiscountReasonCode = null;
                    Discount_SetPrice_ForNoDiscount(transactionItem);
                    OnDiscountEvent_AppliedItemDiscount(transactionItem, discountItemMethod);
                    break;

                #endregion

                #region DiscountOff

                // Discount off selling price by value percentage      
                case DiscountItemMethod.DiscountOff: //  formula:  price*(100 - value)/100   
                    // A true result from the before-event cancels the discount; it is kept on the
                    // item so TransactionItem_SetDiscount can skip the reason code afterwards.
                    transactionItem.IsCancelDiscount = OnDiscountEvent_Before(transactionItem, DiscountMethodEnum.DiscountItem);
                    if (!transactionItem.IsCancelDiscount)
                    {
                        // Works from Price, not EffectivePrice, so repeating DiscountOff does not
                        // compound. Example: Price 20.00 and value 15 give 20.00 * 85 / 100 =
                        // 17.00. With two price decimals, a raw 12.345 rounds away from zero to
                        // 12.35.
                        decimal offPrice = Math.Round(transactionItem.Price * (100 - value) / 100, GlobalParameters.PriceDecimalRound,
                                                      MidpointRounding.AwayFromZero);

                        // 2015-04-07, test withTaxSystemA: Before Tax is added.
                        if (Configuration.TaxSystem == TaxSystem.B)
                        {
                            // Under tax system B, for a tax-exempt item or an untaxed item whose
                            // Item has a non-zero TaxID, the discounted subtotal price is
                            // converted with GetVAT_Price_BySubTotalPrice before it is checked and
                            // applied.
                            if (transactionItem.IsExemptTax || (!transactionItem.IsTaxed && transactionItem.Item != null && transactionItem.Item.TaxID != 0))
                                offPrice = transactionItem.GetVAT_Price_BySubTotalPrice(offPrice);
                        }

                        // 2015-09-29
                        if (!OnDiscountEvent_CheckManuallyDiscount(transactionItem, offPrice))
                        {
                            // IsDiscounted is read after the price changes, so PriceSource is only
                            // switched when the new effective price actually counts as discounted.
                            transactionItem.ChangeItemEffectivePrice(offPrice);
                            if (transactionItem.IsDiscounted)
                                transactionItem.PriceSource = PriceSource.DiscountAmount;
                        }
                        else
                            transactionItem.IsCancelDiscount = true;
                    }
                    break;

                #endregion

                #region DiscountOn

                // Discount on effective price by value percentage
                case DiscountItemMethod.DiscountOn: //  formula:  effective_price*(100 - value)/100     
                    // Same cancel-and-validate sequence as DiscountOff, with a different base
                    // price.
                    transactionItem.IsCancelDiscount = OnDiscountEvent_Before(transactionItem, DiscountMethodEnum.DiscountItem);
                    if (!transactionItem.IsCancelDiscount)
                    {
                        // Works from EffectivePrice, so it stacks on earlier discounts. Example:
                        // effective 17.00 and value 10 give 17.00 * 90 / 100 = 15.30.
                        decimal onPrice = Math.Round(transactionItem.EffectivePrice * (100 - value) / 100,
                                                     GlobalParameters.PriceDecimalRound, MidpointRounding.AwayFromZero);

                        // 2015-04-07, test withTaxSystemA: Before Tax is added.
                        if (Configuration.TaxSystem == TaxSystem.B)
                        {
                            if (transactionItem.IsExemptTax || (!transactionItem.IsTaxed && transactionItem.Item != null && transactionItem.Item.TaxID != 0))
                                onPrice = transactionItem.GetVAT_Price_BySubTotalPrice(onPrice);
                        }

                        // 2015-09-29
                        if (!OnDiscountEvent_CheckManuallyDiscount(transactionItem, onPrice))
                        {
                            transactionItem.ChangeItemEffectivePrice(onPrice);
                            if (transactionItem.IsDiscounted)
                                transactionItem.PriceSource = PriceSource.DiscountedPercentage;
                        }
                        else
                            transactionItem.IsCancelDiscount = true;
                    }
                    break;

                #endregion

                #region Markup

                // Markup off item's cost with value percentage                                    
                case DiscountItemMethod.MarkUp: //  formula:  cost*(100 + value)/100    
                    // The markup is taken from the item's Cost. The result is not rounded here,
                    // unlike the percentage cases.
                    transactionItem.IsCancelDiscount = OnDiscountEvent_Before(transactionItem, DiscountMethodEnum.DiscountItem);
                    if (!transactionItem.IsCancelDiscount)
                    {
                        // Starts from Price, so when Cost is zero or negative, the item is
                        // repriced to its own selling price. Example: Cost 8.00 and value 25 give
                        // 8.00 * 125 / 100 = 10.00.
                        decimal markupPrice = transactionItem.Price;
                        if (transactionItem.Cost > 0)
                            markupPrice = transactionItem.Cost * (100 + value) / 100;

                        // 2015-10-02, Validation
                        if (!OnDiscountEvent_CheckManuallyDiscount(transactionItem, markupPrice))
                        {
                            // PriceSource is set before the price change and set again only if the
                            // item is discounted afterwards. Under tax system B the conversion
                            // runs without the exemption checks the other cases use.
                            transactionItem.PriceSource = PriceSource.MarkupCostOnly;

                            // 2015-04-07, test withTaxSystemA: Before Tax is added.
                            if (Configuration.TaxSystem == TaxSystem.B)
                                markupPrice = transactionItem.GetVAT_Price_BySubTotalPrice(markupPrice);

                            // The price handed to the manual-discount check is the pre-conversion
                            // markup price, while the converted one is what gets applied.
                            transactionItem.ChangeItemEffectivePrice(markupPrice);
                            if (transactionItem.IsDiscounted)
                                transactionItem.PriceSource = PriceSource.MarkupCostOnly;
                        }
                        else
                            transactionItem.IsCancelDiscount = true;
                    }
                    break;

                #endregion

                #region FixCost

                // Set price to item's cost                             
                case DiscountItemMethod.FixCost:
                    // Reprices from the Item record's Cost, not the line's Cost used by MarkUp.
                    transactionItem.IsCancelDiscount = OnDiscountEvent_Before(transactionItem, DiscountMethodEnum.DiscountItem);
                    if (!transactionItem.IsCancelDiscount)
                    {
                        // Divides the cost by the kept fraction, so value is a margin percentage.
                        // Example: Cost 9.00 and value 10 give 9.00 / 0.90 = 10.00. A value of 100
                        // makes the divisor zero, and decimal division throws
                        // DivideByZeroException.
                        decimal costPrice =
                            Math.Round(transactionItem.Item.Cost / ((100 - value) / 100), GlobalParameters.PriceDecimalRound, MidpointRounding.AwayFromZero);

                        // 2015-04-07, test withTaxSystemA: Before Tax is added.
                        if (Configuration.TaxSystem == TaxSystem.B)
                            costPrice = transactionItem.GetVAT_Price_BySubTotalPrice(costPrice);

                        // 2015-10-02, Validation
                        if (!OnDiscountEvent_CheckManuallyDiscount(transactionItem, costPrice))
                        {
                            // As in the other cases, the SetToCost source is recorded only when
                            // the new price leaves the item discounted.
                            transactionItem.ChangeItemEffectivePrice(costPrice);

                            if (transactionItem.IsDiscounted)
                                transactionItem.PriceSource = PriceSource.SetToCost;
                        }
                        else
                            transactionItem.IsCancelDiscount = true;
                    }
                    break;

                #endregion

                #region FixPriceT2

                // Set to T2 value                            
                case DiscountItemMethod.FixPriceT2:
                    transactionItem.IsCancelDiscount = OnDiscountEvent_Before(transactionItem, DiscountMethodEnum.DiscountItem);
                    if (!transactionItem.IsCancelDiscount)
                    {
                        // The T2 price is the first element of the tuple Item_GetEffectivePrice
                        // returns for the T2 rule.
                        decimal t2Price = Item_GetEffectivePrice(transactionItem.Item, PriceCalculationRule.T2).Item1;

                        // Here value is an amount off the T2 price, not a percentage. Example: a
                        // T2 price of 12.00 and value 2 give 10.00.
                        decimal t2Value = Math.Round(t2Price - value, GlobalParameters.PriceDecimalRound, MidpointRounding.AwayFromZero);

                        // 2015-04-07, test withTaxSystemA: Before Tax is added.
                        if (Configuration.TaxSystem == TaxSystem.B)
                        {
                            if (transactionItem.IsExemptTax || (!transactionItem.IsTaxed && transactionItem.Item != null && transactionItem.Item.TaxID != 0))
                                t2Value = transactionItem.GetVAT_Price_BySubTotalPrice(t2Value);
                        }

                        // 2015-10-02, Validation
                        if (!OnDiscountEvent_CheckManuallyDiscount(transactionItem, t2Value))
                        {
                            // Applied only after the manual-discount check passes; otherwise the
                            // item is marked cancelled and keeps its price.
                            transactionItem.ChangeItemEffectivePrice(t2Value);
                            if (transactionItem.IsDiscounted)
                                transactionItem.PriceSource = PriceSource.T2;
                        }
                        else
                            transactionItem.IsCancelDiscount = true;
                    }
                    break;

                #endregion

                #region FixPrice

                // Set to value passed                          
                case DiscountItemMethod.FixPrice:
                    transactionItem.IsCancelDiscount = OnDiscountEvent_Before(transactionItem, DiscountMethodEnum.DiscountItem);
                    if (!transactionItem.IsCancelDiscount)
                    {
                        // Here value is the new price itself. The current effective price is
                        // passed to the price-change events as the old price, and the same
                        // PriceSource is passed as both old and new.
                        decimal currPrice = value;
                        decimal minPrice = transactionItem.EffectivePrice;

                        if (!OnDiscountEvent_CheckManuallyDiscount(transactionItem, currPrice))
                        {
                            // A second veto, after the manual-discount check. When it fires,
                            // PriceChangeCancelled is raised but IsCancelDiscount is not set, so
                            // the item keeps its old price and the cancel flag stays false.
                            if (!OnItemEvent_BeforePriceChanged(transactionItem, minPrice, currPrice, transactionItem.PriceSource,
                                                                transactionItem.PriceSource))
                            {
                                transactionItem.ChangeItemEffectivePrice(currPrice);
                                if (transactionItem.IsDiscounted)
                                    transactionItem.PriceSource = PriceSource.DiscountByAmount;
                            }
                            else
                            {
                                OnItemEvent_PriceChangeCancelled(transactionItem, minPrice, currPrice, transactionItem.PriceSource,
                                                                 transactionItem.PriceSource);
                            }
                        }
                        else
                            transactionItem.IsCancelDiscount = true;
                    }
                    break;

                #endregion

                #region FixPriceA

                // Set to level A value
                case DiscountItemMethod.FixPriceA:
                    transactionItem.IsCancelDiscount = OnDiscountEvent_Before(transactionItem, DiscountMethodEnum.DiscountItem);
                    if (!transactionItem.IsCancelDiscount)
                    {
                        // The level helper returns a tri-state: null or false both mark the
                        // discount cancelled, and true raises the applied event here. That event
                        // can fire again after the switch if the item counts as discounted.
                        var levelAResult = Discount_SetPriceLevelA(value, transactionItem); // pass value
                        if (!levelAResult.HasValue)
                        {
                            transactionItem.IsCancelDiscount = true;
                        }
                        else if (levelAResult.HasValue && levelAResult.Value)
                        {
                            OnDiscountEvent_AppliedItemDiscount(transactionItem, discountItemMethod);
                        }
                        else
                        {
                            transactionItem.IsCancelDiscount = true;
                        }
                    }
                    break;

                #endregion

                #region FixPriceB

                // Set to level B value
                case DiscountItemMethod.FixPriceB:
                    transactionItem.IsCancelDiscount = OnDiscountEvent_Before(transactionItem, DiscountMethodEnum.DiscountItem);
                    if (!transactionItem.IsCancelDiscount)
                    {
                        // Same tri-state handling as level A, using the level B helper and the
                        // passed value.
                        var levelBResult = Discount_SetPriceLevelB(value, transactionItem); // pass value
                        if (!levelBResult.HasValue)
                        {
                            transactionItem.IsCancelDiscount = true;
                        }
                        else if (levelBResult.HasValue && levelBResult.Value)
                        {
                            OnDiscountEvent_AppliedItemDiscount(transactionItem, discountItemMethod);
                        }
                        else
                        {
                            transactionItem.IsCancelDiscount = true;
                        }
                    }
                    break;

                #endregion

                #region FixPriceC

                // Set to level C value
                case DiscountItemMethod.FixPriceC:
                    transactionItem.IsCancelDiscount = OnDiscountEvent_Before(transactionItem, DiscountMethodEnum.DiscountItem);
                    if (!transactionItem.IsCancelDiscount)
                    {
                        // Same tri-state handling as level A, using the level C helper.
                        var levelCResult = Discount_SetPriceLevelC(value, transactionItem); // pass value
                        if (!levelCResult.HasValue)
                        {
                            transactionItem.IsCancelDiscount = true;
                        }
                        else if (levelCResult.HasValue && levelCResult.Value)
                        {
                            OnDiscountEvent_AppliedItemDiscount(transactionItem, discountItemMethod);
                        }
                        else
                        {
                            transactionItem.IsCancelDiscount = true;
                        }
                    }
                    break;

                    #endregion
            }

            // The common applied event for every case that leaves the item discounted and not
            // cancelled. For reset and the level cases, it comes on top of the event raised inside
            // the case.
            if (!transactionItem.IsCancelDiscount && transactionItem.IsDiscounted)
                OnDiscountEvent_AppliedItemDiscount(transactionItem, discountItemMethod);
        }

        #endregion

        #region OrderHistory_Journal

        /// <summary>
        /// Gets the journal by journal identifier.
        /// </summary>
        /// <param name="id">The identifier.</param>
        /// <returns>IJournal.</returns>
        public IJournal Journal_Get(int id)
        {
            // GetByID is called through the IReadOnlyFactory<IJournal> interface rather than on
            // the factory type directly.
            return ((IReadOnlyFactory<IJournal>)JournalFactory.Instance).GetByID(id);
        }

        /// <summary>
        /// Journals the by batch number.
        /// </summary>
        /// <param name="batchNumber">The batch number.</param>
        /// <returns></returns>
        public IJournal Journal_GetLatestByBatchNumber(int batchNumber)
        {
            // Delegates to the factory, which picks the latest journal for the batch.
            return JournalFactory.Instance.GetLatestByBatchNumber(batchNumber);
        }
        
        /// <summary>
        ///     Journals the by order history I d.
        /// </summary>
        /// <param name="orderHistoryID">The order history I d.</param>
        /// <returns>IJournal.</returns>
        public IJournal Journal_GetByOrderHistoryID(int orderHistoryID)
        {
            // Looks up the journal linked to one order history record.
            return JournalFactory.Instance.GetByOrderHistoryID(orderHistoryID);
        }

        /// <summary>
        ///     Gets the journal by transaction and printer name.
        /// </summary>
        /// <param name="transactionNumber">The transaction number.</param>
        /// <param name="printerNumber">The printer number.</param>
        /// <returns>IJournal.</returns>
        public IJournal Journal_Get(int transactionNumber, int printerNumber)
        {
            // The parameter is a printer number, passed to the factory's lookup by transaction and
            // printer name.
            return JournalFactory.Instance.GetByTransactionAndPrinterName(transactionNumber, printerNumber);
        }

        /// <summary>
        ///     Journals the get by transaction and back order type.
        /// </summary>
        /// <param name="transactionNumber">The transaction number.</param>
        /// <returns>IJournal.</returns>
        public IJournal Journal_GetByTransactionAndBackOrderType(int transactionNumber)
        {
            // Looks up by transaction number only; the back order type is chosen inside the
            // factory call.
            return JournalFactory.Instance.GetByTransactionAndBackOrderType(transactionNumber);
        }

        /// <summary>
        ///     Gets the journal collection by reference identifier.
        /// </summary>
        /// <param name="transactionType">Type of the transaction.</param>
        /// <param name="referenceId">The reference identifier.</param>
        /// <returns>IEnumerable{IJournal}.</returns>
        public IEnumerable<IJournal> Journal_GetCollectionByReferenceId(TransactionType transactionType, int referenceId)
        {
            // Returns the factory's sequence as is, without copying it or replacing null.
            return JournalFactory.Instance.GetCollectionByReferenceId(transactionType, referenceId);
        }

        /// <summary>
        ///     Gets the sales journal collection by the batch number
        /// </summary>
        /// <param name="batchNumber">Batch number</param>
        /// <returns>IEnumerable{IJournal}</returns>
        public IEnumerable<IJournal> Journal_GetSalesCollectionByBatchNumber(int batchNumber)
        {
            // Returns the factory's sales journals for the batch as is.
            return JournalFactory.Instance.GetSalesCollectionByBatchNumber(batchNumber);
        }

        /// <summary>
        /// Journals the get collection.
        /// </summary>
        /// <param name="batchNumber">The batch number.</param>
        /// <param name="customerName">Name of the customer.</param>
        /// <param name="startDateTime">The start date time.</param>
        /// <param name="endDateTime">The end date time.</param>
        /// <returns></returns>
        public ObservableCollection<IJournal> Journal_GetCollection(
            string batchNumber,
            string customerName,
            DateTime? startDateTime,
            DateTime? endDateTime)
        {
            // A null result from the criteria search is replaced by an empty sequence, so callers
            // always get a collection, possibly empty, and never null.
            IEnumerable<IJournal> journals =
                JournalFactory.Instance.GetSelectJournalsByCriteria(batchNumber, customerName, startDateTime, endDateTime) ?? new List<IJournal>().AsEnumerable();

            // Copies the journals into a new ObservableCollection, so later changes to it do not
            // touch the factory's sequence.
            return new ObservableCollection<IJournal>(journals);
        }

        /// <summary>
        ///     Gets all journal identifier by batch number.
        /// </summary>
        /// <param name="batchNumber">The batch number.</param>
        /// <returns>IList{System.Int32}.</returns>
        public List<int> Journal_GetAllIDByBatchNumber(int batchNumber)
        {
            // Returns the factory's list directly.
            return JournalFactory.Instance.GetAllJournalIDByBatchNumber(batchNumber);
        }

        /// <summary>
        /// Journals the decrypt receipt.
        /// </summary>
        /// <param name="journal">The journal.</param>
        public void Journal_DecryptReceipt(IJournal journal)
        {
            // Returns nothing; any result of decryption has to reach the caller through the
            // journal object it passed in.
            JournalFactory.Instance.DecryptReceipt(journal);
        }

        #endregion

        #region Order_Layaway

        
        /// <summary>
        ///     Layaways the payment.
        /// </summary>
        /// <param name="tender">The tender.</param>
        /// <param name="amount">The amount.</param>
        /// <param name="errMsg">The err MSG.</param>
        /// <returns></returns>
        public bool Layaway_Payment(ITender tender, decimal amount, out string errMsg)
        {
            try
            {
                // SingleOrDefault throws if more than one tender entry has this ID. Like the
                // not-found case, that ends in the catch, so the method returns false with the
                // error text.
                var tenderEntry = TenderEntryCollection.SingleOrDefault(x => x.ID == tender.ID);
                if (tenderEntry != null)
                {
                    // The amount replaces the entry's existing amount rather than adding to it.
                    tenderEntry.Amount = amount;

                    errMsg = string.Empty;
                    return true;
                }
                // Thrown only to reach the catch below, so a missing tender reports through errMsg
                // and a false result instead of escaping.
                throw new Exception(SharedConstants.TENDER_ACTION_CANNOTFINDTENDER_MESSAGE);
            }
            catch (Exception ex)
            {
                // ex.ToString() includes the exception type and stack trace, not just the message.
                errMsg = ex.ToString();
                return false;
            }
        }

        /// <summary>
        /// Layaways the payment.
        /// </summary>
        /// <param name="tenderCode">The tender code.</param>
        /// <param name="amount">The amount.</param>
        /// <param name="errMsg">The err MSG.</param>
        /// <returns></returns>
        public bool Layaway_Payment(string tenderCode, decimal amount, out string errMsg)
        {
            try
            {
                // Matches on the tender's Code. An entry whose Tender is null throws inside the
                // lambda, which the catch turns into false.
                var tenderEntry = TenderEntryCollection.SingleOrDefault(x => x.Tender.Code == tenderCode);
                if (tenderEntry != null)
                {
                    tenderEntry.Amount = amount;

                    errMsg = string.Empty;
                    return true;
                }
                throw new Exception(SharedConstants.TENDER_ACTION_CANNOTFINDTENDERBYCODE_MESSAGE);
            }
            catch (Exception ex)
            {
                errMsg = ex.ToString();
                return false;
            }
        }

        /// <summary>
        /// Invokes the payment.
        /// </summary>
        public void Layaway_InvokePayment()
        {
            // No dialog is opened while the transaction view model reports it is busy, so a second
            // payment request during processing is ignored.
            if (TransactionViewModel.IsBusy)
                return;

            OnLayaway_InvokePaymentDialog();
        }

        #endregion

        #region Order Process Helpers

        /// <summary>
        /// Posts the current order according to its save type.
        /// </summary>
        /// <returns></returns>
        private async Task<Tuple<bool, RHException>> Order_Post()
        {
            // The result tuple to return, defaulted to true.
            Tuple<bool, RHException> resultTuple = new Tuple<bool, RHException>(true, null);

            // process order
            if (!Transaction_IsRecbraneNiader)
                resultTuple = await Order_PostProcess(PaymentAmount);

            else if (OrderSaveType == OrderSaveType.FullRecall) // Save (Recall)
            {
                // When the recalled order is being converted to a work order, it goes through
                // Order_PostProcess without an amount instead of the recalled-save routine.
                if (!_order_IsConvertingToWorkOrder)
                {
                    // Each recalled branch substitutes the kept override deposit for the usual
                    // amount, but only when the flag is set and the deposit model exists.
                    // Otherwise it falls back to PaymentAmount or the branch's own routine.
                    if (Order_IsKeepOverrideDeposit && _keepOverrideDepositModel != null)
                        // 2015-11-25, _keepoverrideDeposit
                        resultTuple = await Order_PostRecalledForSave(_keepOverrideDepositModel.DepositAmount);
                    else
                        resultTuple = await Order_PostRecalledForSave(PaymentAmount);
                }
                else
                    resultTuple = await Order_PostProcess();
            }
            else if (OrderSaveType == OrderSaveType.PickUpEntire) // Entire Pickup
            {
                // 2015-11-25, _keepoverrideDeposit
                if (Order_IsKeepOverrideDeposit && _keepOverrideDepositModel != null)
                    resultTuple = await Order_PostRecalledForSave(_keepOverrideDepositModel.DepositAmount);
                else
                    resultTuple = await Order_PostRecalledForPickUpEntire();
            }
            else if (OrderSaveType == OrderSaveType.PickUpPartial) // PickUp Partial
            {
                // Same deposit override as the other recalled branches, with the partial pickup
                // routine as the fallback.
                if (Order_IsKeepOverrideDeposit && _keepOverrideDepositModel != null)
                    resultTuple = await Order_PostRecalledForSave(_keepOverrideDepositModel.DepositAmount);
                else
                    resultTuple = await Order_PostRecalledForPickUpPartial();
            }
            else if (OrderSaveType == OrderSaveType.Cancelled) // Cancel
            {
                // A cancel with a kept deposit passes that deposit to Order_PostCancel; otherwise
                // the no-argument overload runs.
                if (Order_IsKeepOverrideDeposit && _keepOverrideDepositModel != null)
                    resultTuple = await Order_PostCancel(_keepOverrideDepositModel.DepositAmount);
                else
                    resultTuple = await Order_PostCancel();
            }

            // When Transaction_IsRecbraneNiader is true and OrderSaveType matches none of the
            // branches, nothing is posted and the default success tuple (true, null) is returned.
            return resultTuple;
        }

        #endregion
    }
}
