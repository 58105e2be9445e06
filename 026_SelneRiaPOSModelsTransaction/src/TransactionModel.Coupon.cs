/*
 * Manages the single coupon a transaction can carry. Coupon_Add checks the coupon number, the
 * customer, the valid dates, redemption and scope, then makes it CurrentCoupon. The coupon is
 * applied in one of two ways: with ApplyMethod it becomes a discount on the whole transaction or
 * on the matching lines, and with OffsetMethod it becomes a negative "COUPON: N" charge line.
 * Coupon_Clear and Coupon_Apply pick items the same way, so a clear undoes what an apply did. Item
 * add, delete and quantity events are wired only while a coupon is applied, and each change clears
 * and re-applies it. One-shot transaction handlers reset the coupon when the transaction
 * completes, creates its sync job or is cancelled.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using SelneRia.POS.Core.BaseDialogs;
using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Core.Shared.Enumerations;
using SelneRia.POS.Core.Shared.Extensions;
using SelneRia.POS.Models.Transaction.Factories;

namespace SelneRia.POS.Models.Transaction
{
    public partial class TransactionModel : ITransaction
    {
        /// <summary>
        /// Builds a charge line whose code is the coupon number and whose description shows the
        /// value and the number on two lines. It sets IsCancelDiscount and an empty reason code on
        /// the line, adds it, then raises the charge-added event.
        /// </summary>
        public void Coupon_AddCouponItem(ICoupon coupon)
        {
            var charge = ChargeFactory.Instance.GetNew();
            charge.Code = coupon.CouponNumber;

            // Percent coupons store whole percents, while {0:p} expects a fraction. So a
            // CouponValue of 15 becomes 0.15 and is shown as 15 percent.
            var decimalRound = 100;

            switch (coupon.DiscountType)
            {
                case CouponDiscountType.Amount:
                    charge.Description = string.Format("{0:c} off\r\n{1}", coupon.CouponValue, coupon.CouponNumber);
                    break;
                case CouponDiscountType.Percent:
                    charge.Description = string.Format("{0:p} off\r\n{1}", coupon.CouponValue / decimalRound, coupon.CouponNumber);
                    break;
            }

            var item = TransactionItem_CreateFromCharge(charge, 1, 0M);
            item.IsCancelDiscount = true;
            item.DiscountReasonCode = new ReasonCodeModel();
            TransactionItem_AddToTransaction(item);
            OnChargeEvent_Added(charge);
        }

        public void Coupon_Add(string couponNumber)
        {
            // Item-change handlers are detached first, so the clear and apply work below doesn't
            // trigger Coupon_OnItemChanged partway through.
            Coupon_UnWireItemCollectionChanged();

            // Entering the applied coupon again is compared without regard to case. The dialog
            // only appears in that case because && short-circuits. If the user answers Yes, the
            // coupon is removed. If they answer No, the code goes on to check and apply the same
            // coupon again.
            if (CurrentCoupon != null && couponNumber.ToLower() == CurrentCoupon.CouponNumber.ToLower()
                && SelvaRel.Show("Reusing the coupon again is not allowed. Do you want to remove the applied coupon?","Reusing the coupon", MessageBoxButton.YesNo) ==  MessageBoxResult.Yes)
            {
                Coupon_Clear();
                CurrentCoupon = null;
                return;
            }

            var coupon = CouponFactory.Instance.GetByNumber(couponNumber);

            if (coupon == null)
            {
                SelvaRel.Show(string.Format("Coupon \"{0}\" is not valid.", couponNumber));
                return;
            }

            // A coupon belongs to one account: with no customer, or an account number that
            // differs, the coupon is rejected.
            if (Customer == null || coupon.AccountNumber != Customer.AccountNumber)
            {
                SelvaRel.Show(string.Format("A customer with Account Number \"{0}\" is required to apply coupon!", coupon.AccountNumber));
                return;
            }

            // Dates are compared with the local DateTime.Now, so the coupon is accepted exactly at
            // ValidFrom.
            if (coupon.ValidFrom.HasValue)
            {
                if (DateTime.Now < coupon.ValidFrom.Value)
                {
                    SelvaRel.Show(string.Format("Coupon \"{0}\" only can be used after: {1:d}", couponNumber, coupon.ValidFrom.Value));
                    return;
                }
            }

            // Accepted up to and including the ValidThrough instant; a date-only value therefore
            // ends at midnight at its start.
            if (coupon.ValidThrough.HasValue)
            {
                if (DateTime.Now > coupon.ValidThrough.Value)
                {
                    SelvaRel.Show(string.Format("Coupon \"{0}\" only can be used before: {1:d}", couponNumber, coupon.ValidThrough.Value));
                    return;
                }
            }

            // A multi-use coupon passes whatever its redemption state; any other coupon is refused
            // once IsRedeemed is true.
            if (!coupon.MultiUse && coupon.IsRedeemed == true)
            {
                SelvaRel.Show(string.Format("Coupon \"{0}\" is already redeemed", couponNumber));
                return;    
            }

            // Item scope matches on ItemLookupCode, while category and department match on the
            // code of the line's Item, with null guards. Entire scope has no check here.
            switch (coupon.ApplicationScope)
            {
                case CouponApplicationScope.Item:
                    if (!TransactionItemCollection.Any(o => o.ItemLookupCode == coupon.ApplicationCode))
                        SelvaRel.Show(string.Format("Coupon \"{0}\" only can be used for item \"{1}\"", couponNumber, coupon.ApplicationCode));
                    break;
                case CouponApplicationScope.Category:
                    if (!TransactionItemCollection.Any(o => o.Item != null && o.Item.Category != null && o.Item.Category.Code == coupon.ApplicationCode))
                        SelvaRel.Show(string.Format("Coupon \"{0}\" only can be used for category \"{1}\"", couponNumber, coupon.ApplicationCode));
                    break;
                case CouponApplicationScope.Department:
                    if (!TransactionItemCollection.Any(o => o.Item != null && o.Item.Department != null && o.Item.Department.Code == coupon.ApplicationCode))
                        SelvaRel.Show(string.Format("Coupon \"{0}\" only can be used for department \"{1}\"", couponNumber, coupon.ApplicationCode));
                    break;
            }

            // The old coupon's effects are cleared first, because Coupon_Clear works from
            // CurrentCoupon. Only after that is the new coupon assigned and applied.
            Coupon_Clear();
            CurrentCoupon = coupon;
            Coupon_Apply();
            // Removing each handler before adding it keeps exactly one subscription when coupons
            // are added repeatedly. Each handler also removes itself when it fires.
            TransactionEvent_Completed -= TransactionModel_TransactionEvent_Completed;
            TransactionEvent_Completed += TransactionModel_TransactionEvent_Completed;
            TransactionEvent_TransactionSyncJobCreated -= TransactionModel_TransactionEvent_TransactionSyncJobCreated;
            TransactionEvent_TransactionSyncJobCreated += TransactionModel_TransactionEvent_TransactionSyncJobCreated;
            TransactionEvent_Cancelled -= TransactionModel_TransactionEvent_Cancelled;
            TransactionEvent_Cancelled += TransactionModel_TransactionEvent_Cancelled;
        }

        /// <summary>
        /// Does nothing without a coupon. Otherwise it detaches the item handlers and undoes the
        /// effects for the coupon's scope, but leaves CurrentCoupon set; callers that want it gone
        /// set it to null themselves.
        /// </summary>
        public void Coupon_Clear()
        {
            if (CurrentCoupon == null)
                return;

            Coupon_UnWireItemCollectionChanged();

            switch (CurrentCoupon.ApplicationScope)
            {
                case CouponApplicationScope.Entire:
                    Coupon_ClearForEntireTransaction(CurrentCoupon);
                    break;
                case CouponApplicationScope.Item:
                    // The filter used here must match the one in Coupon_Apply, so that the same
                    // lines are cleared as were discounted.
                    Coupon_ClearForItems(
                        CurrentCoupon,
                        TransactionItemCollection.Where(o => o.ItemLookupCode == CurrentCoupon.ApplicationCode).ToList());
                    break;
                case CouponApplicationScope.Department:
                    Coupon_ClearForItems(
                        CurrentCoupon,
                        TransactionItemCollection.Where(o => o.Item != null && o.Item.Department != null && o.Item.Department.Code == CurrentCoupon.ApplicationCode).ToList());
                    break;
                case CouponApplicationScope.Category:
                    Coupon_ClearForItems(
                        CurrentCoupon,
                        TransactionItemCollection.Where(o => o.Item != null && o.Item.Category != null && o.Item.Category.Code == CurrentCoupon.ApplicationCode).ToList());
                    break;
            }
        }

        /// <summary>
        /// Detaches the item handlers first. The scope helpers wire them again at the end for the
        /// method and type pairs that must be recomputed when items change.
        /// </summary>
        public void Coupon_Apply()
        {
            Coupon_UnWireItemCollectionChanged();

            if (CurrentCoupon == null)
                return;

            switch (CurrentCoupon.ApplicationScope)
            {
                case CouponApplicationScope.Entire:
                    Coupon_ApplyForEntireTransaction(CurrentCoupon);
                    break;
                case CouponApplicationScope.Item:
                    Coupon_ApplyForItems(CurrentCoupon,
                        TransactionItemCollection.Where(o => o.ItemLookupCode == CurrentCoupon.ApplicationCode).ToList());
                    break;
                case CouponApplicationScope.Department:
                    Coupon_ApplyForItems(CurrentCoupon,
                        TransactionItemCollection.Where(o => o.Item != null && o.Item.Department !=null && o.Item.Department.Code == CurrentCoupon.ApplicationCode).ToList());
                    break;
                case CouponApplicationScope.Category:
                    Coupon_ApplyForItems(
                        CurrentCoupon,
                        TransactionItemCollection.Where(o => o.Item != null && o.Item.Category != null && o.Item.Category.Code == CurrentCoupon.ApplicationCode).ToList());
                    break;
            }
        }

        /// <summary>
        /// Removes the coupon's discount or charge but keeps CurrentCoupon. It becomes null later,
        /// in the sync-job handler.
        /// </summary>
        private void Coupon_TransactionComplete()
        {
            if (CurrentCoupon == null)
                return;

            Coupon_Clear();
        }

        /// <summary>
        /// Records use only if the coupon took effect. For a non-offset coupon, some line must have
        /// a Coupon-type reason code whose Code contains the number, as Coupon_GetReasonCode's
        /// "coupon: N" does. For an offset coupon, canApplyOffsetCoupon must be true.
        /// </summary>
        private void Coupon_TransactionPosted()
        {
            if (CurrentCoupon == null)
                return;

            if (CurrentCoupon.ApplicationMethod != CouponApplicationMethod.OffsetMethod && (TransactionItemCollection == null || !TransactionItemCollection.Any(o => o.DiscountReasonCode != null && o.DiscountReasonCode.Type == ReasonCodeType.Coupon && o.DiscountReasonCode.Code.Contains(CurrentCoupon.CouponNumber))))
                return;

            if (CurrentCoupon.ApplicationMethod == CouponApplicationMethod.OffsetMethod && !canApplyOffsetCoupon)
                return;

            // Only single-use coupons are stamped as redeemed with time, transaction number and
            // store; every coupon gets LastUpdate and is saved.
            if (!CurrentCoupon.MultiUse)
            {
                CurrentCoupon.IsRedeemed = true;
                CurrentCoupon.RedeemedOn = DateTime.Now;
                CurrentCoupon.RedeemedTransactionNumber = Transaction_Number;
                CurrentCoupon.RedeemedAtStoreID = Configuration.StoreID;
            }
            CurrentCoupon.LastUpdate = DateTime.Now;
            CouponFactory.Instance.Save(CurrentCoupon);
        }

        #region Coupon_ApplyForEntireTransaction

        /// <summary>
        /// With ApplyMethod, an amount coupon reduces the retail price of all items, and a percent
        /// coupon becomes a percent-off-total transaction discount. With OffsetMethod, a charge
        /// line is added, but only after the subtotal check. A null CouponValue counts as 0.
        /// </summary>
        private void Coupon_ApplyForEntireTransaction(ICoupon coupon)
        {
            switch (CurrentCoupon.ApplicationMethod)
            {
                case CouponApplicationMethod.ApplyMethod:
                    switch (coupon.DiscountType)
                    {
                        case CouponDiscountType.Amount:
                            DiscountAllItems_SetDiscount(DiscountAllItemsMethod.ReducingRetailPrice, 0M, coupon.CouponValue ?? 0M, Coupon_GetReasonCode(coupon));
                            break;
                        case CouponDiscountType.Percent:
                            DiscountTransaction_SetDiscount(TransactionDiscountType.PercentOffTotal, coupon.CouponValue ?? 0M, Coupon_GetReasonCode(coupon));
                            break;
                    }
                    break;
                case CouponApplicationMethod.OffsetMethod:

                    Coupon_ApplyForOffsetMethod(coupon, Transaction_SubTotal, checkSufficientSubtotalForDiscount: true);
            
                    break;
            }

            // The handlers are wired again only for amount ApplyMethod and percent OffsetMethod,
            // the two results that are recomputed from the current items.
            if (
                (CurrentCoupon.ApplicationMethod == CouponApplicationMethod.ApplyMethod && CurrentCoupon.DiscountType == CouponDiscountType.Amount)
                ||
                (CurrentCoupon.ApplicationMethod == CouponApplicationMethod.OffsetMethod && CurrentCoupon.DiscountType == CouponDiscountType.Percent)
             )
                Coupon_WireItemCollectionChanged();
        }

        #endregion

        #region Coupon_ApplyForItems

        /// <summary>
        /// MaxCount caps the total quantity the coupon covers across matching lines, taken in
        /// collection order. With an empty list nothing is applied, but the wiring at the end still
        /// runs.
        /// </summary>
        private void Coupon_ApplyForItems(ICoupon coupon, List<ITransactionItem> items)
        {
            if (items.Count > 0)
            {
                var totalQuantityOfItemsToApplyCoupon = (double)coupon.MaxCount;

                switch (CurrentCoupon.ApplicationMethod)
                {
                    case CouponApplicationMethod.ApplyMethod:
                        {
                            foreach (var item in items)
                            {
                                // A line with more quantity than is left is split, so that only
                                // the capped quantity is discounted. For example, with MaxCount 3
                                // and lines of quantity 2 and 5, the first line is fully
                                // discounted and 1 unit is left. The second line keeps quantity 1
                                // and is discounted, and a clone of quantity 4 is added
                                // undiscounted.
                                if (item.Quantity > totalQuantityOfItemsToApplyCoupon)
                                {
                                    var splitItem = TransactionItem_Clone(item);
                                    splitItem.Quantity = item.Quantity - totalQuantityOfItemsToApplyCoupon;
                                    item.Quantity = totalQuantityOfItemsToApplyCoupon;
                                    // Raising the added event here doesn't re-run the coupon,
                                    // because Coupon_Apply detached the item handlers before
                                    // calling this method.
                                    TransactionItem_AddToTransaction(splitItem, true);
                                    OnItemEvent_Added(splitItem);
                                }

                                switch (coupon.DiscountType)
                                {
                                    case CouponDiscountType.Amount:
                                        TransactionItem_SetDiscount(item, DiscountItemMethod.DiscountAmount, coupon.CouponValue ?? 0M, Coupon_GetReasonCode(coupon));
                                        break;
                                    case CouponDiscountType.Percent:
                                        TransactionItem_SetDiscount(item, DiscountItemMethod.OffPercent, coupon.CouponValue ?? 0M, Coupon_GetReasonCode(coupon));
                                        break;
                                }

                                // After a split, item.Quantity equals what was left, so the count
                                // reaches 0 and the loop stops.
                                totalQuantityOfItemsToApplyCoupon -= item.Quantity;
                                if (totalQuantityOfItemsToApplyCoupon <= 0)
                                    break;
                            }
                        }
                        break;
                    case CouponApplicationMethod.OffsetMethod:
                        {
                            // Sums EffectivePrice times the covered quantity. For example, with
                            // MaxCount 3 and lines of 10 x 2 and 4 x 5, the total is 20 plus 4 x
                            // 1, which is 24.
                            var total = 0M;

                            foreach (var item in items)
                            {
                                if (item.Quantity > totalQuantityOfItemsToApplyCoupon)
                                {
                                    total += item.EffectivePrice*(decimal) totalQuantityOfItemsToApplyCoupon;
                                }
                                else
                                {
                                    total += item.EffectivePrice*(decimal) item.Quantity;
                                }

                                totalQuantityOfItemsToApplyCoupon -= item.Quantity;

                                if (totalQuantityOfItemsToApplyCoupon <= 0)
                                    break;
                            }

                            // Two arguments bind to the two-parameter overload, so no subtotal
                            // check is made for item scopes.
                            Coupon_ApplyForOffsetMethod(coupon, total);
                        }
                        break;
                }
            }
            // Every ApplyMethod coupon, and a percent offset coupon, is wired for recomputation. A
            // fixed-amount offset charge doesn't depend on the items.
            if (CurrentCoupon.ApplicationMethod == CouponApplicationMethod.ApplyMethod || (CurrentCoupon.ApplicationMethod == CouponApplicationMethod.OffsetMethod && CurrentCoupon.DiscountType == CouponDiscountType.Percent))
                Coupon_WireItemCollectionChanged();
        }

        #endregion

        #region Coupon_ApplyForOffsetMethod

        /// <summary>
        /// Amount is the negated coupon value; negating a null value yields null, which ?? turns
        /// into 0. A percent coupon instead takes that share of total, so 10 on 24 gives -2.4. No
        /// charge is added for 0. The "COUPON: N" description is the key that
        /// Coupon_ClearForOffsetMethod searches for.
        /// </summary>
        private void Coupon_ApplyForOffsetMethod(ICoupon coupon, decimal total)
        {
            var amount = -coupon.CouponValue ?? 0M;
            if (coupon.DiscountType == CouponDiscountType.Percent)
            {
                if(coupon.CouponValue.HasValue)
                    amount = -total*coupon.CouponValue.Value/100;
            }

            if (amount != 0)
            {
                Charge_AddNoTemplate(string.Format("COUPON: {0}", coupon.CouponNumber), amount, false);
            }
        }

        /// <summary>
        /// With the flag on, the method checks the discountable subtotal, or the total under
        /// inclusive tax, after the discount. The result, rounded to PriceDecimalRound away from
        /// zero, must be non-zero and keep its sign. For a subtotal of 20, a coupon of 5 leaves 15
        /// and is applied, 20 leaves 0 and is refused, and 25 leaves -5 and is refused.
        /// </summary>
        private void Coupon_ApplyForOffsetMethod(ICoupon coupon, decimal total, bool checkSufficientSubtotalForDiscount = false)
        {

            if (checkSufficientSubtotalForDiscount)
            {
                var transaction_SubTotal_WithoutNotDiscountableItem =  Configuration.TaxSystem == TaxSystem.Inclusive
                    ? _transaction_Total_WithoutNotDiscountableItem
                    : _transaction_SubTotal_WithoutNotDiscountableItem;

                var couponValue = coupon.CouponValue ?? 0M;
                if (coupon.DiscountType == CouponDiscountType.Percent)
                    couponValue = total * couponValue / 100;

                var subTotalAfterDiscount =
                    Math.Round(transaction_SubTotal_WithoutNotDiscountableItem - couponValue, GlobalParameters.PriceDecimalRound,
                        MidpointRounding.AwayFromZero);

                // Stored in a field so Coupon_TransactionPosted can tell whether the offset was
                // actually applied.
                canApplyOffsetCoupon =
                    subTotalAfterDiscount != 0M && Math.Sign(subTotalAfterDiscount) == Math.Sign(transaction_SubTotal_WithoutNotDiscountableItem);
            }

            // The two-argument call binds to the first overload, not back to this one.
            if (!checkSufficientSubtotalForDiscount || canApplyOffsetCoupon)
                Coupon_ApplyForOffsetMethod(coupon, total);
        }

        #endregion

        #region Coupon_ClearForEntireTransaction

        /// <summary>
        /// Mirrors Coupon_ApplyForEntireTransaction for each method and discount type.
        /// </summary>
        private void Coupon_ClearForEntireTransaction(ICoupon coupon)
        {
            switch (CurrentCoupon.ApplicationMethod)
            {
                case CouponApplicationMethod.ApplyMethod:
                    switch (coupon.DiscountType)
                    {
                        case CouponDiscountType.Amount:
                            DiscountAllItems_SetNoDiscount();
                            break;
                        case CouponDiscountType.Percent:
                            DiscountTransaction_SetNoDiscount();
                            break;
                    }
                    break;
                case CouponApplicationMethod.OffsetMethod:
                    Coupon_ClearForOffsetMethod(coupon);
                    break;
            }
        }

        #endregion

        #region Coupon_ClearForItems

        /// <summary>
        /// For ApplyMethod, each listed line is reset to no discount with a null reason code. Lines
        /// split off during apply stay as separate lines. For OffsetMethod, the coupon's charge
        /// line is removed.
        /// </summary>
        private void Coupon_ClearForItems(ICoupon coupon, List<ITransactionItem> items)
        {
            switch (CurrentCoupon.ApplicationMethod)
            {
                case CouponApplicationMethod.ApplyMethod:
                    if (items != null && items.Any())
                    {
                        foreach (var item in items)
                        {
                            TransactionItem_SetDiscount(item, DiscountItemMethod.NoDiscount, 0M, (IReasonCode)null);
                        }
                    }
                    break;
                case CouponApplicationMethod.OffsetMethod:
                    Coupon_ClearForOffsetMethod(coupon);
                    break;
            }
        }

        #endregion

        /// <summary>
        /// Finds the charge line by its exact "COUPON: N" description and removes only the first
        /// match.
        /// </summary>
        private void Coupon_ClearForOffsetMethod(ICoupon coupon)
        {
            var currentCharge =
                TransactionItemCollection.FirstOrDefault(
                    o => o.Item != null && o.Item.ItemType == ItemType.Charge &&
                    o.Description == string.Format("COUPON: {0}", coupon.CouponNumber));

            if (currentCharge != null)
                TransactionItemCollection.Remove(currentCharge);
        }

        #region for discount by coupon

        private void Coupon_WireItemCollectionChanged()
        {
            // Unwiring first keeps each handler attached at most once.
            Coupon_UnWireItemCollectionChanged();

            ItemEvent_Added += TransactionModel_ItemEvent_Added;
            ItemEvent_Deleted += TransactionModel_ItemEvent_Deleted;
            ItemEvent_QuantityChanged += TransactionModel_ItemEvent_QuantityChanged;
        }

        private void Coupon_UnWireItemCollectionChanged()
        {
            ItemEvent_Added -= TransactionModel_ItemEvent_Added;
            ItemEvent_Deleted -= TransactionModel_ItemEvent_Deleted;
            ItemEvent_QuantityChanged -= TransactionModel_ItemEvent_QuantityChanged;

        }

        private void TransactionModel_ItemEvent_Added(
            Core.Shared.Contracts.Models.ITransactionItem item, EventArgs e)
        {
            Coupon_OnItemChanged();
        }

        private void TransactionModel_ItemEvent_Deleted(
            Core.Shared.Contracts.Models.ITransactionItem item, EventArgs e)
        {
            Coupon_OnItemChanged();
        }

        /// <summary>
        /// The recompute is deferred to the item's own PropertyChanged for Quantity. Removing and
        /// re-adding the handler keeps one subscription per item.
        /// </summary>
        private void TransactionModel_ItemEvent_QuantityChanged(
            Core.Shared.Contracts.Models.ITransactionItem changedItem, double oldItemQuantity,
            double newItemQuantity,
            System.ComponentModel.CancelEventArgs e)
        {
            changedItem.PropertyChanged -= ChangedItem_PropertyChanged;
            changedItem.PropertyChanged += ChangedItem_PropertyChanged;
        }

        private void ChangedItem_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            var item = sender as ITransactionItem;
            if (e.PropertyName == "Quantity")
            {
                // The handler removes itself, so a single quantity change triggers one recompute.
                item.PropertyChanged -= ChangedItem_PropertyChanged;
                Coupon_OnItemChanged();
            }
        }

        private void Coupon_OnItemChanged()
        {
            // We need to clear coupon then apply it, because we don't know any previous data to clear only coupon that's changed
            Coupon_Clear();
            // Coupon_Clear detaches the handlers and Coupon_Apply may attach them again, so the
            // line changes made here don't call back into this method.
            Coupon_Apply();
        }

        private void TransactionModel_TransactionEvent_Completed()
        {
            // One-shot: it removes itself, and Coupon_Add subscribes it again for the next coupon.
            TransactionEvent_Completed -= TransactionModel_TransactionEvent_Completed;

            Coupon_TransactionComplete();
        }

        private void TransactionModel_TransactionEvent_TransactionSyncJobCreated()
        {
            TransactionEvent_TransactionSyncJobCreated -= TransactionModel_TransactionEvent_TransactionSyncJobCreated;

            // Drops the coupon reference without touching lines; the effects were already cleared
            // on completion.
            if (CurrentCoupon != null) CurrentCoupon = null;
        }

        private void TransactionModel_TransactionEvent_Cancelled()
        {
            // One-shot. It undoes the coupon's effects, then forgets the coupon.
            TransactionEvent_Cancelled -= TransactionModel_TransactionEvent_Cancelled;

            Coupon_Clear();
            CurrentCoupon = null;
        }

        #endregion

        /// <summary>
        /// Each call returns a new reason code. Code and Description are both "coupon: N", the
        /// dates are the coupon's validity window, and the Type is Coupon. Coupon_TransactionPosted
        /// relies on that Type and on the number appearing in Code.
        /// </summary>
        private IReasonCode Coupon_GetReasonCode(ICoupon coupon)
        {
            return new ReasonCodeModel
            {
                Code = string.Format("coupon: {0}", coupon.CouponNumber),
                Description = string.Format("coupon: {0}", coupon.CouponNumber),
                EndDate = coupon.ValidThrough,
                StartDate = coupon.ValidFrom,
                Type = ReasonCodeType.Coupon
            };
        }
    }
}
