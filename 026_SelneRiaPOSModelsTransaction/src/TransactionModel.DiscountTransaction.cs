/*
 * Applies, changes or removes a transaction-wide discount by rewriting the effective price of the
 * lines in TransactionItemCollection, as one part of the partial TransactionModel.
 * DiscountTransaction_SetDiscount checks the user's DiscountLine privilege and records the chosen
 * type and value in Transaction_DiscountMethod. It then runs one per-type loop that prices each
 * line, asking OnDiscountEvent_Before and OnDiscountEvent_CheckManuallyDiscount whether the line
 * may change, and marks refused lines with IsCancelDiscount. The private helpers compute the reset
 * price, the default-level price and the A, B and C level prices, and reapply quantity schema
 * pricing where needed. After the loop, the transaction-level events fire, the discount reason
 * code is prompted for, stored or cleared, and the feature use is submitted.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Xml.Serialization;
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Core.Shared.Enumerations;
using SelneRia.POS.Core.Shared.Extensions;
using SelneRia.POS.Core.BaseDialogs;
using SelneRia.POS.Core.Shared;
using MELDADEX.ProdLicense.Rules;
using SelneRia.POS.Resources;
using System.Windows;
using MELDADEX.Framework;
using System.Transactions;
using Newtonsoft.Json;
using LicenseSpring;

namespace SelneRia.POS.Models.Transaction
{
    /// <summary>
    /// TransactionModel class
    /// </summary>
    public partial class TransactionModel : BaseModel, ITransaction
    {
        /// <summary>
        /// Apply Discount
        /// </summary>
        public void DiscountTransaction_SetDiscount(TransactionDiscountType transactionDiscountType, decimal discount, IReasonCode reasonCode = null)
        {
            // Without the DiscountLine privilege no line is priced. The stored discount method is
            // cleared, an error box is shown, and the method returns before the try block, so
            // neither the events nor SubmitFeatureDiscountForTransaction run.
            if (!Security.Security_GetPermissionByUserPrivileges(UserPrivilegesEnum.DiscountLine, null))
            {
                Transaction_DiscountMethod = null;
                SelvaRel.Show(SharedConstants.TRANSACTION_ACTION_DONOTHAVEPERMISSION_ACCESSPRICING_MESSAGE, SharedConstants.GLOBAL_RMHPOS_TITLE, MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }

            try
            {
                // An existing method object is reused, so only its type and value are overwritten.
                // Both are set before any line is priced.
                if (Transaction_DiscountMethod == null)
                {
                    Transaction_DiscountMethod = new TransactionDiscount();
                }
                Transaction_DiscountMethod.DiscountType = transactionDiscountType;
                Transaction_DiscountMethod.Discount = discount;

                // Once any line's manual-discount check refuses a price, this flag makes each
                // later line in the same loop be marked cancelled without being priced. The
                // discount therefore stops at the first refused line rather than skipping it. The
                // flag is local, so each call starts with it false.
                var isDiscountOnItemLevel = false;
                // Set only in the None branch. It carries whether a reset line had a customer
                // discount, which later forces the reason-code step.
                var isNoDiscountItem = false;

                switch (transactionDiscountType)
                {
                    // None restores regular prices on the discountable lines and clears the line
                    // and transaction reason codes.
                    case TransactionDiscountType.None:
                        #region None
                        // Lines whose item is flagged ItemNotDiscountable are skipped entirely by
                        // the None, Fixed, Percent and cost-based branches. They keep both their
                        // price and their cancel flag from before this call.
                        foreach (
                            var transactionItem in TransactionItemCollection.Where(x => !x.Item.ItemNotDiscountable))
                        {
                            // The cancel flag is cleared so that each reset line counts as not
                            // cancelled in the final check below.
                            transactionItem.IsCancelDiscount = false;
                            // This replaces the method object configured above on every pass.
                            // After a reset of at least one line, Transaction_DiscountMethod holds
                            // a fresh TransactionDiscount rather than the None type and value just
                            // set.
                            Transaction_DiscountMethod = new TransactionDiscount();
                            transactionItem.DiscountReasonCode = null;
                            // The flag is overwritten on each pass, so it ends holding the result
                            // for the last discountable line only.
                            isNoDiscountItem = Discount_SetPrice_ForNoDiscount(transactionItem);
                            OnDiscountEvent_AppliedItemDiscount(transactionItem, DiscountItemMethod.ItemLevelNone);
                        }
                        // Cleared once after the loop, even when no line was reset.
                        Transaction_DiscountReasonCode = null;

                        #endregion
                        break;

                    // Fixed takes the discount as a percentage off the line's current Price,
                    // rounded to GlobalParameters.PriceDecimalRound with midpoint away from zero.
                    // For example, Price 19.99 with discount 15 at two places gives 19.99 * 85 /
                    // 100 = 16.9915, which rounds to 16.99.
                    case TransactionDiscountType.Fixed:
                        #region Fixed

                        foreach (
                            var transactionItem in TransactionItemCollection.Where(x => !x.Item.ItemNotDiscountable))
                        {
                            if (isDiscountOnItemLevel)
                            {
                                transactionItem.IsCancelDiscount = true;
                            }
                            else
                            {
                                // The before-event's answer becomes the line's cancel flag. A true
                                // answer leaves the line's price untouched but does not stop later
                                // lines.
                                transactionItem.IsCancelDiscount = OnDiscountEvent_Before(transactionItem, DiscountMethodEnum.ItemLevel);

                                if (!transactionItem.IsCancelDiscount)
                                {
                                    var newprice = Math.Round(transactionItem.Price * (100 - discount) / 100, GlobalParameters.PriceDecimalRound, MidpointRounding.AwayFromZero);
                                    // A true result from the manual-discount check refuses this
                                    // price. Through isDiscountOnItemLevel, it also refuses every
                                    // remaining line in this loop.
                                    if (!OnDiscountEvent_CheckManuallyDiscount(transactionItem, newprice))
                                    {
                                        // The new price is applied before IsDiscounted is read, so
                                        // a line that ends up undiscounted has still had its price
                                        // set.
                                        transactionItem.ChangeItemEffectivePrice(newprice);
                                        // When the new price leaves the line undiscounted, for
                                        // example with a discount of 0, the line counts as
                                        // cancelled and no item event fires.
                                        if (transactionItem.IsDiscounted)
                                        {
                                            transactionItem.PriceSource = PriceSource.Fixed;
                                            OnDiscountEvent_AppliedItemDiscount(transactionItem, DiscountItemMethod.ItemLevelFixAmount);
                                        }
                                        else
                                        {
                                            transactionItem.IsCancelDiscount = true;
                                        }
                                    }
                                    else
                                    {
                                        transactionItem.IsCancelDiscount = true;
                                        isDiscountOnItemLevel = true;
                                    }
                                }
                            }

                        }
                        #endregion
                        break;

                    // Percent works like Fixed, but its base comes from Item_GetEffectivePrice
                    // under the Manual_Price rule rather than from the line's current Price. A
                    // base of 40.00 with discount 12.5 gives 40 * 87.5 / 100 = 35.00.
                    case TransactionDiscountType.Percent:
                        #region Percent

                        foreach (var transactionItem in TransactionItemCollection.Where(x => !x.Item.ItemNotDiscountable))
                        {
                            if (isDiscountOnItemLevel)
                            {
                                transactionItem.IsCancelDiscount = true;
                            }
                            else
                            {
                                // The same before-event gate as Fixed. The source is set to
                                // Percent_Discount only when the line actually ends up discounted.
                                transactionItem.IsCancelDiscount = OnDiscountEvent_Before(transactionItem, DiscountMethodEnum.ItemLevel);

                                if (!transactionItem.IsCancelDiscount)
                                {
                                    var newprice =
                                        Math.Round(Item_GetEffectivePrice(transactionItem.Item, PriceCalculationRule.Manual_Price).Item1 * (100 - discount) / 100,
                                            GlobalParameters.PriceDecimalRound, MidpointRounding.AwayFromZero);

                                    if (!OnDiscountEvent_CheckManuallyDiscount(transactionItem, newprice))
                                    {
                                        transactionItem.ChangeItemEffectivePrice(newprice);
                                        if (transactionItem.IsDiscounted)
                                        {
                                            transactionItem.PriceSource = PriceSource.Percent_Discount;
                                            OnDiscountEvent_AppliedItemDiscount(transactionItem, DiscountItemMethod.ItemLevelPercentOfRegularPrice);
                                        }
                                        else
                                        {
                                            transactionItem.IsCancelDiscount = true;
                                        }
                                    }
                                    else
                                    {
                                        transactionItem.IsCancelDiscount = true;
                                        isDiscountOnItemLevel = true;
                                    }                                    
                                   
                                }
                            }
                        }

                        #endregion
                        break;

                    // PercentOfManualPrice sets a markup over the line's Cost rather than a
                    // reduction. With Cost 10.00 and discount 25, the price becomes 10 * 125 / 100
                    // = 12.50. The result is not rounded here.
                    case TransactionDiscountType.PercentOfManualPrice:
                        #region PercentOfManualPrice

                        foreach (
                            var transactionItem in TransactionItemCollection.Where(x => !x.Item.ItemNotDiscountable))
                        {
                            if (isDiscountOnItemLevel)
                            {
                                transactionItem.IsCancelDiscount = true;
                            }
                            else
                            {
                                transactionItem.IsCancelDiscount = OnDiscountEvent_Before(transactionItem, DiscountMethodEnum.ItemLevel);
                                if (!transactionItem.IsCancelDiscount)
                                {
                                    
                                    // Without a positive Cost, the current Price is the candidate,
                                    // so the line ends up cancelled if that leaves it
                                    // undiscounted.
                                    var newPrice = transactionItem.Price;
                                    if (transactionItem.Cost > 0)
                                    {
                                        newPrice = transactionItem.Cost * (100 + discount) / 100;
                                    }
                                    
                                    if (!OnDiscountEvent_CheckManuallyDiscount(transactionItem, newPrice))
                                    {
                                        transactionItem.PriceSource = PriceSource.PercentOfManualPrice;

                                        // Under a VAT-added tax system, the computed amount is
                                        // treated as a subtotal and converted by the line before
                                        // it is applied.
                                        if (Configuration.TaxSystem == TaxSystem.VatAdded)
                                        {
                                            var priceVat = newPrice;
                                            newPrice = transactionItem.GetVAT_Price_BySubTotalPrice(priceVat);
                                        }

                                        transactionItem.ChangeItemEffectivePrice(newPrice);
                                        if (transactionItem.IsDiscounted)
                                        {
                                            transactionItem.PriceSource = PriceSource.PercentOfManualPrice;
                                            OnDiscountEvent_AppliedItemDiscount(transactionItem, DiscountItemMethod.ItemLevelPercentOfManualPrice);
                                        }
                                        else
                                        {
                                            transactionItem.IsCancelDiscount = true;
                                        }
                                    }
                                    else
                                    {
                                        transactionItem.IsCancelDiscount = true;
                                        isDiscountOnItemLevel = true;
                                    }
                                }
                            }
                        }

                        #endregion
                        break;

                    // PercentOfManualCost divides the item's Cost by (100 - discount) / 100 and
                    // rounds the result like Fixed does. Cost 60.00 with discount 40 gives 60 /
                    // 0.6 = 100.00. A discount of exactly 100 divides by zero, and the catch below
                    // wraps that exception.
                    case TransactionDiscountType.PercentOfManualCost:
                        #region PercentOfManualCost

                        foreach (
                            var transactionItem in TransactionItemCollection.Where(x => !x.Item.ItemNotDiscountable))
                        {
                            if (isDiscountOnItemLevel)
                            {
                                transactionItem.IsCancelDiscount = true;
                            }
                            else
                            {
                                transactionItem.IsCancelDiscount = OnDiscountEvent_Before(transactionItem, DiscountMethodEnum.ItemLevel);
                                if (!transactionItem.IsCancelDiscount)
                                {
                                    var newPrice = Math.Round(transactionItem.Item.Cost / ((100 - discount) / 100), GlobalParameters.PriceDecimalRound, MidpointRounding.AwayFromZero);

                                    if (!OnDiscountEvent_CheckManuallyDiscount(transactionItem, newPrice))
                                    {
                                        // Uses the same VAT-added subtotal conversion as
                                        // PercentOfManualPrice. Here it is applied after the
                                        // manual-discount check has passed.
                                        if (Configuration.TaxSystem == TaxSystem.VatAdded)
                                        {
                                            var priceVat = newPrice;
                                            newPrice = transactionItem.GetVAT_Price_BySubTotalPrice(priceVat);
                                        }
                                        transactionItem.ChangeItemEffectivePrice(newPrice);
                                        if (transactionItem.IsDiscounted)
                                        {
                                            transactionItem.PriceSource = PriceSource.Percent_Cost;
                                            OnDiscountEvent_AppliedItemDiscount(transactionItem, DiscountItemMethod.ItemLevelPercentOfListCost);
                                        }
                                        else
                                        {
                                            transactionItem.IsCancelDiscount = true;
                                        }
                                    }
                                    else
                                    {
                                        transactionItem.IsCancelDiscount = true;
                                        isDiscountOnItemLevel = true;
                                    }
                                }
                            }
                        }

                        #endregion
                        break;

                    // PriceLevelDefaultPrice covers every line, including those marked not
                    // discountable, and has no stop-on-refusal. Each line asks only the
                    // before-event and is then repriced by Discount_SetPriceLevelDefault. The item
                    // event is raised even when the discount is zero and the price is simply
                    // restored.
                    case TransactionDiscountType.PriceLevelDefaultPrice:
                        #region PriceLevelDefaultPrice
                        foreach (var transactionItem in TransactionItemCollection)
                        {
                            transactionItem.IsCancelDiscount = OnDiscountEvent_Before(transactionItem, DiscountMethodEnum.ItemLevel);
                            if (!transactionItem.IsCancelDiscount)
                            {
                                Discount_SetPriceLevelDefault(discount, transactionItem);
                                OnDiscountEvent_AppliedItemDiscount(transactionItem, DiscountItemMethod.PriceValueLevelPriceLevelDefaultOrRegularPrice);
                            }
                        }

                        #endregion
                        break;

                    // The A, B and C branches also cover every line. A line whose price was
                    // changed by the operator under the Manual_Price rule, and that already sits
                    // at or below that level's price, is marked cancelled and left alone. This
                    // does not trigger the stop flag.
                    case TransactionDiscountType.PriceLevelA:
                        #region PriceLevelA

                        foreach (
                            var transactionItem in TransactionItemCollection)
                        {
                            if (transactionItem.PriceSource == PriceSource.Change_By_Operator &&
                                Configuration.PriceCalculationRule == PriceCalculationRule.Manual_Price &&
                                transactionItem.EffectivePrice <= transactionItem.Item.PriceA)
                            {
                                transactionItem.IsCancelDiscount = true;
                            }
                            else
                            {
                                // Lines after a refusal in this loop are cancelled without the
                                // before-event being called.
                                if (isDiscountOnItemLevel)
                                {
                                    transactionItem.IsCancelDiscount = true;
                                }
                                else
                                {
                                    transactionItem.IsCancelDiscount = OnDiscountEvent_Before(transactionItem, DiscountMethodEnum.ItemLevel);
                                    if (!transactionItem.IsCancelDiscount)
                                    {
                                        // The helper returns one of three results. Null means the
                                        // level price would exceed the current price, and only
                                        // this line is cancelled. True means the line was
                                        // repriced. False means the manual-discount check refused
                                        // it, which also stops all later lines.
                                        var result = Discount_SetPriceLevelA(discount, transactionItem);

                                        if (!result.HasValue)
                                        {
                                            transactionItem.IsCancelDiscount = true;
                                        }
                                        else if (result.HasValue && result.Value)
                                        {
                                            OnDiscountEvent_AppliedItemDiscount(transactionItem, DiscountItemMethod.PriceValueLevelPriceLevelA);
                                        }
                                        else
                                        {
                                            transactionItem.IsCancelDiscount = true;
                                            isDiscountOnItemLevel = true;
                                        }
                                    }
                                }
                            }
                        }
                        #endregion
                        break;

                    // Follows the same flow as PriceLevelA, using the item's B prices and
                    // Discount_SetPriceLevelB.
                    case TransactionDiscountType.PriceLevelB:
                        #region PriceLevelB
                        foreach (var transactionItem in TransactionItemCollection)
                        {
                            if (transactionItem.PriceSource == PriceSource.Change_By_Operator &&
                                Configuration.PriceCalculationRule == PriceCalculationRule.Manual_Price &&
                                transactionItem.EffectivePrice <= transactionItem.Item.PriceB)
                            {
                                transactionItem.IsCancelDiscount = true;
                            }
                            else
                            {
                                if (isDiscountOnItemLevel)
                                {
                                    transactionItem.IsCancelDiscount = true;
                                }
                                else
                                {
                                    transactionItem.IsCancelDiscount = OnDiscountEvent_Before(transactionItem, DiscountMethodEnum.ItemLevel);
                                    if (!transactionItem.IsCancelDiscount)
                                    {
                                        var result = Discount_SetPriceLevelB(discount, transactionItem);

                                        if (!result.HasValue)
                                        {
                                            transactionItem.IsCancelDiscount = true;
                                        }
                                        else if (result.HasValue && result.Value)
                                        {
                                            OnDiscountEvent_AppliedItemDiscount(transactionItem, DiscountItemMethod.PriceValueLevelPriceLevelB);
                                        }
                                        else
                                        {
                                            transactionItem.IsCancelDiscount = true;
                                            isDiscountOnItemLevel = true;
                                        }
                                    }
                                }
                            }
                        }
                        #endregion
                        break;

                    // Follows the same flow as PriceLevelA, using the item's C prices and
                    // Discount_SetPriceLevelC.
                    case TransactionDiscountType.PriceLevelC:
                        #region PriceLevelC
                        foreach (
                            var transactionItem in TransactionItemCollection)
                        {
                            if (transactionItem.PriceSource == PriceSource.Change_By_Operator &&
                                Configuration.PriceCalculationRule == PriceCalculationRule.Manual_Price &&
                                transactionItem.EffectivePrice <= transactionItem.Item.PriceC)
                            {
                                transactionItem.IsCancelDiscount = true;
                            }
                            else
                            {
                                if (isDiscountOnItemLevel)
                                {
                                    transactionItem.IsCancelDiscount = true;
                                }
                                else
                                {
                                    transactionItem.IsCancelDiscount = OnDiscountEvent_Before(transactionItem, DiscountMethodEnum.ItemLevel);

                                    if (!transactionItem.IsCancelDiscount)
                                    {
                                        var result = Discount_SetPriceLevelC(discount, transactionItem);

                                        if (!result.HasValue)
                                        {
                                            transactionItem.IsCancelDiscount = true;
                                        }
                                        else if (result.HasValue && result.Value)
                                        {
                                            OnDiscountEvent_AppliedItemDiscount(transactionItem, DiscountItemMethod.PriceValueLevelPriceLevelC);
                                        }
                                        else
                                        {
                                            transactionItem.IsCancelDiscount = true;
                                            isDiscountOnItemLevel = true;
                                        }
                                    }
                                }
                            }
                        }
                        #endregion
                        break;

                }
                // Because && binds tighter than ||, the events run in two cases. The first is when
                // at least one line is not cancelled and not every line is non-discountable. The
                // second is when the transaction has no lines at all. IsCancelDiscount is read on
                // every line, including those the loop skipped.
                if (TransactionItemCollection.Any(x => !x.IsCancelDiscount) && !TransactionItemCollection.All(x => !x.IsDiscountable) || TransactionItemCollection.Count == 0)
                {
                    // The item-level events have already fired line by line. These two report the
                    // transaction-level discount afterwards.
                    OnDiscountEvent_AppliedTransactionDiscount(transactionDiscountType);
                    OnDiscountEvent_TransactionDiscountApplied();

                    // A reason code is needed for any non-zero discount, for any price-level type
                    // even at 0, or when isNoDiscountItem is set. The grouping is (type is None
                    // and any line has a customer discount) or isNoDiscountItem. Any other case,
                    // for example Fixed with 0, falls to the else branch and clears the code.
                    if (discount != 0 || transactionDiscountType == TransactionDiscountType.PriceLevelA ||
                        transactionDiscountType == TransactionDiscountType.PriceLevelB || transactionDiscountType == TransactionDiscountType.PriceLevelC ||
                        (transactionDiscountType == TransactionDiscountType.None &&
                        TransactionItemCollection.Any(x => x.IsCustomerDiscount) || isNoDiscountItem))
                    {
                        if (reasonCode == null)
                        {
                            // When no code is passed in, the dialog is raised only if the options
                            // require or prompt for a discount reason code. The require option is
                            // passed to the dialog call as well.
                            if (Configuration.ConfigurationOptions.ReasonCode_ReasonCodeRequiredOnDiscounts || Configuration.ConfigurationOptions.ReasonCode_PromptForReasonCodeOnDiscounts)
                            {
                                OnReasonCodeEvent_InvokeDiscountReasonCodeDialog(new List<ReasonCodeType> { ReasonCodeType.DiscountReasonCode }, Configuration.ConfigurationOptions.ReasonCode_ReasonCodeRequiredOnDiscounts, false);
                            }
                        }
                        else
                        {
                            // A supplied code is stored on the transaction and applied without any
                            // dialog.
                            Transaction_DiscountReasonCode = reasonCode;
                            ReasonCode_ApplyReasonCodeForTransaction(reasonCode);
                        }
                    }
                    else
                    {
                        // Clears both the stored code and the transaction's DiscountReasonCode
                        // entry.
                        Transaction_DiscountReasonCode = null;
                        ReasonCode_RemoveReasonCodeForTransaction(ReasonCodeType.DiscountReasonCode);
                    }
                }
                // Runs whether or not the events fired, so change notification is raised after
                // every call that gets past the permission check.
                NotifyAll();
            }

            catch (Exception exception)
            {
                // Any failure inside the try block, including one from an event handler or a
                // division by zero, is rethrown as a general Exception. It carries the
                // transaction-discount message and keeps the original as its inner exception.
                throw new Exception(SharedConstants.TRANSACTION_ACTION_CANNOTAPPLYDISCOUNTFORTRANSACTION_MESSAGE, exception);
            }

            // Reached only when the try block completed, because the catch always throws.
            SubmitFeatureDiscountForTransaction(transactionDiscountType);
        }


        /// <summary>
        /// Discount set price for no discount
        /// </summary>
        private bool Discount_SetPrice_ForNoDiscount(ITransactionItem transactionItem)
        {
            // Read before the price is reset, so the returned value reports whether the line had a
            // customer discount before this call.
            var isCustomerDiscount = transactionItem.IsCustomerDiscount;
            // The item's list Price is re-evaluated under PriceCalculationRule.None. The tuple
            // supplies the new price in Item1 and its PriceSource in Item2.
            var tuple = Item_GetEffectivePrice_Process(transactionItem.Item, PriceCalculationRule.None, transactionItem.Item.Price, true, false);
            transactionItem.ChangeItemEffectivePrice(tuple.Item1);
            transactionItem.PriceSource = tuple.Item2;

            // Mix-and-match or pricing-table lines are put back on the Regular schema level before
            // quantity pricing is reapplied.
            if (transactionItem.IsMixMatchOrPricingTableQuantityDiscountItem)
            {
                transactionItem.CurrentSchemaDicountLevel = SchemaDicountLevel.Regular;
            }
            // Quantity schema pricing is reapplied for every reset line, not only for schema
            // lines.
            Transaction_ApplyQuantityDiscountForSchema(transactionItem);
            return isCustomerDiscount;
        }

        /// <summary>
        /// Sets a line to its item Price less the discount percent, without rounding. For example,
        /// Price 50.00 with discount 10 gives 45.00 and source Percent_Discount. A discount of zero
        /// or below restores Item.Price with source Ready.
        /// </summary>
        private void Discount_SetPriceLevelDefault(decimal discount, ITransactionItem transactionItem)
        {
            if (discount > 0)
            {
                transactionItem.ChangeItemEffectivePrice(transactionItem.Item.Price * (100 - discount) / 100);
                transactionItem.PriceSource = PriceSource.Percent_Discount;
            }
            else
            {
                transactionItem.ChangeItemEffectivePrice(transactionItem.Item.Price);
                transactionItem.PriceSource = PriceSource.Ready;
                // The transaction's discount method is cleared each time a line is restored. After
                // a zero-discount default-level call, Transaction_DiscountMethod is therefore null
                // even though the caller set it earlier.
                Transaction_DiscountMethod = null;
            }

            // Quantity schema pricing is then reapplied to every line, with schema lines first
            // returned to the Regular level.
            if (transactionItem.IsMixMatchOrPricingTableQuantityDiscountItem)
            {
                transactionItem.CurrentSchemaDicountLevel = SchemaDicountLevel.Regular;
            }
            Transaction_ApplyQuantityDiscountForSchema(transactionItem);
        }

        /// <summary>
        /// Returns true when the line was moved to level C, false when the operator-price guard or
        /// the manual-discount check refused it, and null when the level price would exceed the
        /// current price under Manual_Price. Every result other than true sets IsCancelDiscount.
        /// </summary>
        private bool? Discount_SetPriceLevelC(decimal discount, ITransactionItem transactionItem)
        {
            // Repeats the caller's guard: an operator-set price already at or below PriceC under
            // Manual_Price is not lowered further.
            if (transactionItem.PriceSource == PriceSource.Change_By_Operator &&
                                Configuration.PriceCalculationRule == PriceCalculationRule.Manual_Price &&
                                transactionItem.EffectivePrice <= transactionItem.Item.PriceC)
            {
                transactionItem.IsCancelDiscount = true;
                return false;
            }

            var newprice = 0m;
            // Schema lines start from PriceDiscountC, falling back to their current
            // EffectivePrice. Other lines use PriceC, falling back to the item Price when PriceC
            // is zero or below. The percent is then taken off without rounding: PriceC 8.00 with
            // discount 25 gives 6.00, and a discount of 0 yields the level price itself.
            if (transactionItem.IsMixMatchOrPricingTableQuantityDiscountItem)
            {
                if (transactionItem.Item.PriceDiscountC > 0)
                {
                    newprice = transactionItem.Item.PriceDiscountC * (100 - discount) / 100;
                }
                else
                {
                    newprice = transactionItem.EffectivePrice * (100 - discount) / 100;
                }
            }
            else
            {
                if (transactionItem.Item.PriceC > 0)
                    newprice = transactionItem.Item.PriceC * (100 - discount) / 100;
                else
                    newprice = transactionItem.Item.Price * (100 - discount) / 100;
            }

            // The manual-discount check runs before the minimum-price check, so its refusal
            // returns false and stops the caller's loop.
            if (!OnDiscountEvent_CheckManuallyDiscount(transactionItem, newprice))
            {
                // A level price above the line's current Price is refused with null, which cancels
                // only this line in the caller.
                if (DiscountPriceLevel_ValidateMinPrice(newprice, transactionItem.Price))
                {
                    transactionItem.IsCancelDiscount = true;
                    return null;
                }
                transactionItem.PriceSource = PriceSource.PriceLevelC;
                transactionItem.ChangeItemEffectivePrice(newprice);

                // Only schema lines have quantity pricing reapplied here, after being reset to the
                // Regular level. The default-level helper, by contrast, reapplies it for every
                // line.
                if (transactionItem.IsMixMatchOrPricingTableQuantityDiscountItem)
                {
                    transactionItem.CurrentSchemaDicountLevel = SchemaDicountLevel.Regular;
                    Transaction_ApplyQuantityDiscountForSchema(transactionItem);
                }
                return true;
            }
            else
            {
                transactionItem.IsCancelDiscount = true;
                return false;
            }
        }

        /// <summary>
        /// Mirrors Discount_SetPriceLevelC for level B. Schema lines use PriceDiscountB or
        /// EffectivePrice, other lines use PriceB or Price, and the null, true and false results
        /// mean the same.
        /// </summary>
        private bool? Discount_SetPriceLevelB(decimal discount, ITransactionItem transactionItem)
        {
            if (transactionItem.PriceSource == PriceSource.Change_By_Operator &&
                                Configuration.PriceCalculationRule == PriceCalculationRule.Manual_Price &&
                                transactionItem.EffectivePrice <= transactionItem.Item.PriceB)
            {
                transactionItem.IsCancelDiscount = true;
                return false;
            }

            var newprice = 0m;
            if (transactionItem.IsMixMatchOrPricingTableQuantityDiscountItem)
            {
                if (transactionItem.Item.PriceDiscountB > 0)
                {
                    newprice = transactionItem.Item.PriceDiscountB * (100 - discount) / 100;
                }
                else
                {
                    newprice = transactionItem.EffectivePrice * (100 - discount) / 100;
                }
            }
            else
            {
                if (transactionItem.Item.PriceB > 0)
                    newprice = transactionItem.Item.PriceB * (100 - discount) / 100;
                else
                    newprice = transactionItem.Item.Price * (100 - discount) / 100;
            }
            // As for level C, a manual-discount refusal returns false, and an over-price result
            // under Manual_Price returns null.
            if (!OnDiscountEvent_CheckManuallyDiscount(transactionItem, newprice))
            {
                if (DiscountPriceLevel_ValidateMinPrice(newprice, transactionItem.Price))
                {
                    transactionItem.IsCancelDiscount = true;
                    return null;
                }
                transactionItem.PriceSource = PriceSource.PriceLevelB;
                transactionItem.ChangeItemEffectivePrice(newprice);
                if (transactionItem.IsMixMatchOrPricingTableQuantityDiscountItem)
                {
                    transactionItem.CurrentSchemaDicountLevel = SchemaDicountLevel.Regular;
                    Transaction_ApplyQuantityDiscountForSchema(transactionItem);
                }
                return true;
            }
            else
            {
                transactionItem.IsCancelDiscount = true;
                return false;
            }
        }

        /// <summary>
        /// Mirrors Discount_SetPriceLevelC for level A. Schema lines use PriceDiscountA or
        /// EffectivePrice, other lines use PriceA or Price, and the null, true and false results
        /// mean the same.
        /// </summary>
        private bool? Discount_SetPriceLevelA(decimal discount, ITransactionItem transactionItem)
        {
            if (transactionItem.PriceSource == PriceSource.Change_By_Operator &&
                                Configuration.PriceCalculationRule == PriceCalculationRule.Manual_Price &&
                                transactionItem.EffectivePrice <= transactionItem.Item.PriceA)
            {
                transactionItem.IsCancelDiscount = true;
                return false;
            }

            var newprice = 0m;
            if (transactionItem.IsMixMatchOrPricingTableQuantityDiscountItem)
            {
                if (transactionItem.Item.PriceDiscountA > 0)
                {
                    newprice = transactionItem.Item.PriceDiscountA * (100 - discount) / 100;
                }
                else
                {
                    newprice = transactionItem.EffectivePrice * (100 - discount) / 100;
                }
            }
            else
            {
                // A PriceA of zero or below falls back to the item's Price, so an item without a
                // level A price is discounted from its list price.
                if (transactionItem.Item.PriceA > 0)
                {
                     newprice = transactionItem.Item.PriceA * (100 - discount) / 100;
                }
                else
                {
                    newprice = transactionItem.Item.Price * (100 - discount) / 100;
                }

                
            }
            // The manual-discount check comes first, followed by the minimum-price check, matching
            // the order used for levels B and C.
            if (!OnDiscountEvent_CheckManuallyDiscount(transactionItem, newprice))
            {
                if (DiscountPriceLevel_ValidateMinPrice(newprice, transactionItem.Price))
                {
                    transactionItem.IsCancelDiscount = true;
                    return null;
                }
                transactionItem.PriceSource = PriceSource.PriceLevelA;
                transactionItem.ChangeItemEffectivePrice(newprice);
                if (transactionItem.IsMixMatchOrPricingTableQuantityDiscountItem)
                {
                    transactionItem.CurrentSchemaDicountLevel = SchemaDicountLevel.Regular;
                    Transaction_ApplyQuantityDiscountForSchema(transactionItem);
                }
                return true;
            }
            else
            {
                transactionItem.IsCancelDiscount = true;
                return false;
            }
        }

        /// <summary>
        /// Returns true to reject the price. This happens only under the Manual_Price rule and only
        /// when the level price is above the line's current price, for example 12.00 against 10.00.
        /// An equal price passes, and under any other rule every price passes.
        /// </summary>
        private bool DiscountPriceLevel_ValidateMinPrice(decimal discountingPrice, decimal defaultPrice)
        {
            if (Configuration.PriceCalculationRule == PriceCalculationRule.Manual_Price && discountingPrice > defaultPrice)
            {
                return true;
            }
            return false;
        }
    }
}
