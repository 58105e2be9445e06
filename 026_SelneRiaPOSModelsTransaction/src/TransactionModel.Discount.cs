/*
 * Applies discounts to single transaction line items and forwards whole-transaction discount
 * requests. The item method checks the pricing privilege first, then switches on the discount
 * type. Every case except NoDiscount asks OnDiscountEvent_Before whether to cancel, works out a
 * new price, and lets OnDiscountEvent_CheckManuallyDiscount veto it before writing the price and
 * PriceSource to the item. After the switch, an item that was not cancelled raises the applied
 * event and takes the transaction's discount reason code. The all-items methods are thin wrappers
 * that pass a method, percentage, amount and reason code to the DiscountAllItems_SetDiscount
 * overload taking an IReasonCode.
 */
using SelneRia.POS.Core.BaseDialogs;
using SelneRia.POS.Core.Shared;
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Core.Shared.Contracts.Services;
using SelneRia.POS.Core.Shared.Enumerations;
using SelneRia.POS.Models.Transaction;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Security.Cryptography;
using TransactionType = SelneRia.POS.Core.Shared.Enumerations.TransactionType;
using System.Windows;
using MessageBox = SelneRia.POS.Core.BaseDialogs.SelvaRel;
using Transaction = SelneRia.POS.Models.Transaction.TransactionModel;

namespace SelneRia.POS.Models.Transaction
{
    public partial class TransactionModel
    {
        #region IDiscountManager_POSTransaction Members


		#region ItemDiscounts
		private void Discount_ApplyTransactionDiscountForItem(ITransactionDiscountMethod transactionDiscount,
            ITransactionItem transactionItem)
        {
            // The privilege check sits outside the try block, so a user without pricing access
            // sees an error box and the method returns quietly, with no exception and no change to
            // the item.
            if (!Security.Security_GetPermissionByUserPrivileges(UserPrivilegesEnum.AccessPricing))
            {
                MessageBox.Show(SharedConstants.TRANSACTION_ACTION_DONOTHAVEPERMISSION_ACCESSPRICING_MESSAGE, SharedConstants.GLOBAL_RMHPOS_TITLE, MessageBoxButton.OK, MessageBoxImage.Error);

                return;
            }

            try
            {
                // A null discount or a non-discountable item leaves the item untouched, and
                // nothing after this line runs, not even NotifyAll.
                if (transactionDiscount == null || !transactionItem.IsDiscountable) return;

                // Only the price-level cases use this local; the percent, cost-plus and amount
                // cases read transactionDiscount.Discount directly.
                var discountAmount = transactionDiscount.Discount;

                //Apply discount to item
                switch (transactionDiscount.DiscountType)
                {
                    // NoDiscount clears the item's reason code and goes back to the default-rule
                    // price. It never calls OnDiscountEvent_Before or assigns IsCancelDiscount, so
                    // the flag's earlier value decides whether the steps after the switch run.
                    case TransactionDiscountType.NoDiscount:

                        transactionItem.DiscountReasonCode = null;

                        // Item_GetEffectivePrice returns a pair: Item1 is the price and Item2 is
                        // the PriceSource that goes with it.
                        var noDiscount_effectivePrice = Item_GetEffectivePrice(transactionItem.Item,
                            PriceCalculationRule.DefaultRule, null);
                        transactionItem.ChangeItemEffectivePrice(noDiscount_effectivePrice.Item1);
                        transactionItem.PriceSource = noDiscount_effectivePrice.Item2;

                        break;

                    // Works from the item's current Price, so repeating the discount compounds it.
                    // For example, Price 50 with Discount 10 gives 50 * 90 / 100 = 45, and a
                    // second pass gives 40.5.
                    case TransactionDiscountType.LineItemPercentDiscount:
                    {
                        transactionItem.IsCancelDiscount =
                            OnDiscountEvent_Before(transactionItem, DiscountMethodEnum.Item);
                        if (transactionItem.IsCancelDiscount == false)
                        {
                            //Item Price = Item Price* (100-discountAmount) /100
                            var newPrice_LineItemPercentDiscount = transactionItem.Price * (100 - transactionDiscount.Discount) / 100;

                            // A true result from the manual-discount check means the new price is
                            // refused: the price stays as it was and the item is marked cancelled.
                            if (!OnDiscountEvent_CheckManuallyDiscount(transactionItem, newPrice_LineItemPercentDiscount))
                            {
                                transactionItem.ChangeItemEffectivePrice(newPrice_LineItemPercentDiscount);
                                transactionItem.PriceSource =
                                    PriceSource.LineItemPercentDiscount;
                            }
                            else
                            {
                                transactionItem.IsCancelDiscount = true;
                            }
                        }

                        break;
                    }

                    // Starts from the price-level-0 price rather than the current price, so
                    // repeating it gives the same result. For example, a level-0 price of 20 with
                    // Discount 25 gives 20 * 75 / 100 = 15 each time.
                    case TransactionDiscountType.ItemPricePercentOffDiscount:
                    {
                        transactionItem.IsCancelDiscount =
                            OnDiscountEvent_Before(transactionItem, DiscountMethodEnum.Item);
                        if (transactionItem.IsCancelDiscount == false)
                        {
                            //Item Price = Item Price* (100-discountAmount) /100
                            var newPrice_ItemPricePercentOffDiscount = Item_GetEffectivePrice(transactionItem.Item,
                                                                           PriceCalculationRule.ItemPriceLevel0, null).Item1 * (100 - transactionDiscount.Discount) / 100;

                            if (!OnDiscountEvent_CheckManuallyDiscount(transactionItem, newPrice_ItemPricePercentOffDiscount))
                            {
                                transactionItem.ChangeItemEffectivePrice(newPrice_ItemPricePercentOffDiscount);
                                transactionItem.PriceSource = PriceSource.ItemPricePercentOffDiscount;
                            }
                            else
                            {
                                transactionItem.IsCancelDiscount = true;
                            }
                        }

                        break;
                    }

                    // Marks up from the line's Cost. For example, Cost 8 with Discount 25 gives 8
                    // * 125 / 100 = 10.
                    case TransactionDiscountType.CostPlusDiscount:
                        transactionItem.IsCancelDiscount =
                            OnDiscountEvent_Before(transactionItem, DiscountMethodEnum.Item);
                        if (transactionItem.IsCancelDiscount == false)
                        {
                            var NewPrice_CostPlusDiscount = transactionItem.Price;

                            // A Cost of zero or below skips the markup, so the current Price goes
                            // into the later steps unchanged.
                            if (transactionItem.Cost > 0)
                            {
                                //Item Price = Item Cost* (100+discountAmount) /100
                                NewPrice_CostPlusDiscount = transactionItem.Cost * (100 + transactionDiscount.Discount) / 100;
                            }

                            transactionItem.PriceSource = PriceSource.CostPlusDiscount;

                            // Under a VAT tax system, the cost-based figure goes through the
                            // item's GetVAT_Price_BySubTotalPrice before the manual-discount check
                            // sees it.
                            if (Configuration.TaxSystem == TaxSystem.VAT)
                            {
	                            var tempOldPrice = NewPrice_CostPlusDiscount;
	                            NewPrice_CostPlusDiscount =
		                            transactionItem.GetVAT_Price_BySubTotalPrice(tempOldPrice);
                            }

                            if (!OnDiscountEvent_CheckManuallyDiscount(transactionItem, NewPrice_CostPlusDiscount))
                            {
                                transactionItem.ChangeItemEffectivePrice(NewPrice_CostPlusDiscount);
                                transactionItem.PriceSource = PriceSource.CostPlusDiscount;
                            }
                            else
                            {
                                transactionItem.IsCancelDiscount = true;
                            }
                        }
                        break;

                    // Divides the item's Cost by the remaining fraction. For example, Cost 30 with
                    // Discount 25 gives 30 / 0.75 = 40. A Discount of 100 makes the divisor zero,
                    // and whatever that division raises is wrapped by the catch below.
                    case TransactionDiscountType.ItemPriceAmountOffDiscount:
                    {
                        transactionItem.IsCancelDiscount =
                            OnDiscountEvent_Before(transactionItem, DiscountMethodEnum.Item);
                        if (transactionItem.IsCancelDiscount == false)
                        {
                            var newPrice_IsCancelDiscount = transactionItem.Item.Cost /
                                                            ((100 - transactionDiscount.Discount) / 100);

                            if (!OnDiscountEvent_CheckManuallyDiscount(transactionItem, newPrice_IsCancelDiscount))
                            {
                                transactionItem.ChangeItemEffectivePrice(newPrice_IsCancelDiscount);
                                transactionItem.PriceSource = PriceSource.ItemPriceAmountOffDiscount;
                            }
                            else
                            {
                                transactionItem.IsCancelDiscount = true;
                            }
                        }

                        break;
                    }

                    // The default price-level path returns no result, so IsCancelDiscount keeps
                    // the value set by OnDiscountEvent_Before, and no price-level applied event is
                    // raised here.
                    case TransactionDiscountType.ItemPriceLevelDiscount:
                    {
                        transactionItem.IsCancelDiscount =
                            OnDiscountEvent_Before(transactionItem, DiscountMethodEnum.Item);
                        if (transactionItem.IsCancelDiscount == false)
                        {
                            Discount_SetPriceLevelDefault(discountAmount, transactionItem);
                        }

                        break;
                    }

                    case TransactionDiscountType.ItemPriceLevelA:
                    {
                        transactionItem.IsCancelDiscount =
                            OnDiscountEvent_Before(transactionItem, DiscountMethodEnum.Item);
                        if (transactionItem.IsCancelDiscount == false)
                        {
                            // The nullable result has three outcomes. Null and false both cancel
                            // the discount, and only true raises
                            // OnDiscountEvent_AppliedItemDiscount with PriceLevelA.
                            var result =
                                Discount_SetPriceLevelA(discountAmount, transactionItem);
                            if (result == null)
                            {
                                transactionItem.IsCancelDiscount = true;
                                // This break inside the if leaves the switch straight away, which
                                // ends the same way as falling through to the break below.
                                break;
                            }
                            else if (result.HasValue && result.Value)
                            {
                                OnDiscountEvent_AppliedItemDiscount(transactionItem, DiscountItemMethod.PriceLevelA);
                            }
                            else
                            {
                                transactionItem.IsCancelDiscount = true;
                            }
                        }

                        break;
                    }

                    case TransactionDiscountType.ItemPriceLevelB:
                    {
                        transactionItem.IsCancelDiscount =
                            OnDiscountEvent_Before(transactionItem, DiscountMethodEnum.Item);
                        if (transactionItem.IsCancelDiscount == false)
                        {
                            // Same three-way handling as price level A, but for level B.
                            var result =
                                Discount_SetPriceLevelB(discountAmount, transactionItem);
                            if (result == null)
                            {
                                transactionItem.IsCancelDiscount = true;
                                break;
                            }
                            else if (result.HasValue && result.Value)
                            {
                                OnDiscountEvent_AppliedItemDiscount(transactionItem, DiscountItemMethod.PriceLevelB);
                            }
                            else
                            {
                                transactionItem.IsCancelDiscount = true;
                            }
                        }

                        break;
                    }

                    case TransactionDiscountType.ItemPriceLevelC:
                    {
                        transactionItem.IsCancelDiscount =
                            OnDiscountEvent_Before(transactionItem, DiscountMethodEnum.Item);
                        if (transactionItem.IsCancelDiscount == false)
                        {
                            // Same three-way handling as price level A, but for level C.
                            var result =
                                Discount_SetPriceLevelC(discountAmount, transactionItem);
                            if (result == null)
                            {
                                transactionItem.IsCancelDiscount = true;
                                break;
                            }
                            else if (result.HasValue && result.Value)
                            {
                                OnDiscountEvent_AppliedItemDiscount(transactionItem, DiscountItemMethod.PriceLevelC);
                            }
                            else
                            {
                                transactionItem.IsCancelDiscount = true;
                            }
                        }

                        break;
                    }
                }

                // The post-discount steps run only when no step above set IsCancelDiscount. A
                // vetoed or cancelled discount therefore neither raises the applied event nor gets
                // a reason code.
                if (transactionItem.IsCancelDiscount == false)
                {
                    OnDiscountEvent_ItemDiscountApplied(transactionItem);

                    // The transaction's reason code is copied to the item only if the item really
                    // ended up discounted; a price that did not end up discounted gets no reason
                    // code.
                    if (Transaction_DiscountReasonCode != null && transactionItem.IsDiscounted)
                    {
                        ReasonCode_ApplyReasonCodeForItem(transactionItem, Transaction_DiscountReasonCode);
                    }
                }

                // This runs whether or not the discount was cancelled. Without a transaction-level
                // discount reason code, line-item discount reason codes are removed from the
                // transaction.
                if (Transaction_DiscountReasonCode == null)
                {
                    ReasonCode_RemoveReasonCodeForTransaction(ReasonCodeType.LineItemDiscount);
                }

                // Lets bound views refresh after the item's price, price source or reason code may
                // have changed.
                NotifyAll();
            }
            catch (Exception ex)
            {
                // Any failure inside the try, including an exception from the event handlers, is
                // rethrown with a fixed message and the original exception as its inner exception.
                throw new Exception(SharedConstants.TRANSACTION_ACTION_CANNOTAPPLYDISCOUNTFORITEM_MESSAGE, ex);
            }
        }
		#endregion ItemDiscounts

		#region AllItemDiscounts

		/// <summary>
		/// Percent entry point. The amount it does not use is passed as -1.
		/// </summary>
		public void DiscountAllItems_SetPercentFromCurrentPrice(decimal discountPercent,
				IReasonCode reasonCode = null)
		{
			DiscountAllItems_SetDiscount(DiscountAllItemsMethod.DiscountPercentFromCurrentPrice, discountPercent, -1,
				reasonCode);
		}

		/// <summary>
		/// Amount entry point. The percentage it does not use is passed as -1.
		/// </summary>
		public void DiscountAllItems_SetAmountFromCurrentPrice(decimal amount, IReasonCode reasonCode = null)
		{
			DiscountAllItems_SetDiscount(DiscountAllItemsMethod.DiscountAmountFromCurrentPrice, -1, amount, reasonCode);
		}

		/// <summary>
		/// Subtotal entry point. The amount is forwarded with the percentage passed as -1, and the
		/// Subtotal method decides how that amount is used.
		/// </summary>
		public void DiscountAllItems_SetSubtotal(decimal amount, IReasonCode reasonCode = null)
		{
			DiscountAllItems_SetDiscount(DiscountAllItemsMethod.Subtotal, -1, amount, reasonCode);
		}

		/// <summary>
		/// Clears the all-items discount with zero values. The cast on null picks the IReasonCode
		/// overload; a bare null would match both that overload and the string one, and the call
		/// would not compile.
		/// </summary>
		public void DiscountAllItems_SetNoDiscount()
		{
			DiscountAllItems_SetDiscount(DiscountAllItemsMethod.Unset, 0, 0, (IReasonCode)null);
		}

		/// <summary>
		/// String form of the call. It looks up the code as a LineItemDiscount reason code, then
		/// forwards to the IReasonCode overload with the other arguments unchanged.
		/// </summary>
		public void DiscountAllItems_SetDiscount(DiscountAllItemsMethod discountMethod,
				decimal discountPercentage, decimal discountAmount, string reasonCode)
		{
			var reasonCodeObj = ReasonCode_GetByCode(reasonCode, ReasonCodeType.LineItemDiscount);

			DiscountAllItems_SetDiscount(discountMethod,
				discountPercentage, discountAmount, reasonCodeObj);
		}
        #endregion AllItemDiscounts

        #endregion IDiscountManager_POSTransaction Members
    }
}
