/*
 * Applies a "buy X" quantity discount to the lines of a transaction that share one discount ID. It
 * subtracts the units already covered by offer-pack lines and by lines already flagged as
 * discounted. It then hands out the remaining units to unflagged lines, cheapest effective price
 * first, either repricing a whole line or splitting off a cloned line that carries the offer
 * price. The discount type chooses between a fixed second price and a percentage off the item's
 * price. Errors are caught and only written to the console.
 */
#region

using System;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Linq;
using System.Windows.Threading;
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Core.Shared.Extensions;
using System.ComponentModel.DataAnnotations;
using SelneRia.POS.Core.Shared.Contracts.Services;
using SelneRia.POS.Core.Shared.Enumerations;

#endregion

namespace SelneRia.POS.Models.Transaction
{
    public partial class TransactionModel : BaseModel, ITransaction, INotifyPropertyChanged
	{
        #region TransactionItem: Quantity Discount

        /// <summary>
        /// discountedQuantity is the total number of units that should carry the offer price for
        /// this discount. canAddItemIntoTransaction decides whether transactionItem is first
        /// appended to the collection; when it is false, it also narrows the line choice to lines
        /// with transactionItem's lookup code.
        /// </summary>
        public void TransactionItem_ApplyQuantityDiscountForBuyX(ITransactionItem transactionItem, double discountedQuantity, bool canAddItemIntoTransaction = true)
        {
            // Without a discount on the line there is no ID to match lines on, so nothing is done
            // and no event is raised.
            if (transactionItem.QuantityDiscount == null)
                return;

            try
            {
                // A zero target removes the line itself rather than repricing any other lines.
                if (discountedQuantity == 0)
                {
                    // At this point no discounted items left!
                    TransactionItem_Remove(transactionItem);
                }
                else
                {
                    // The line is added before the queries below so that it is counted and can
                    // itself be chosen as a candidate.
                    if (canAddItemIntoTransaction)
                    {
                        TransactionItemCollection.Add(transactionItem);
                    }

                    // Find the items that are part of the offer pack
                    #region

                    var itemsInOfferPack =
                        TransactionItemCollection.Where(
                            x =>
                                x.IsBuyXQuantityDiscountPackItem &&
                                x.QuantityDiscount != null &&
                                x.QuantityDiscount.ID == transactionItem.QuantityDiscount.ID).ToList();
                    // Pack lines and flagged lines are left out of the candidate queries in the
                    // loops, so lines handled earlier are not discounted twice.
                    var itemsMarkedAsOfferPack =
                        TransactionItemCollection.Where(
                            x =>
                                x.IsBuyXQuantityDiscountItem &&
                                x.QuantityDiscount != null &&
                                x.QuantityDiscount.ID == transactionItem.QuantityDiscount.ID).ToList();

                    #endregion

                    // Pack lines count by their QuantityDiscountItemOnBuyXPack value, while
                    // flagged lines count by their full Quantity.
                    var numberOfOfferItemsInAPack = itemsInOfferPack.Sum(x => x.QuantityDiscountItemOnBuyXPack);
                    var numberOfOfferItemsMarkedAsColoredItemWithOfferPrice =
                        itemsMarkedAsOfferPack.Sum(x => x.Quantity);
                    // For example, a target of 5 with 2 units in packs and 1 already flagged
                    // leaves 2 to discount. A zero or negative result skips both loops, and only
                    // the Changed event is raised.
                    var quantityToBeDiscounted = discountedQuantity - numberOfOfferItemsInAPack -
                                                 numberOfOfferItemsMarkedAsColoredItemWithOfferPrice;

                    // The type comes from transactionItem.Item.QuantityDiscount, while lines are
                    // matched on transactionItem.QuantityDiscount.ID. A type with no case here
                    // changes nothing but still raises Changed.
                    switch (transactionItem.Item.QuantityDiscount.Type)
                    {
                        case QuantityDiscountType.UnitPrice:
                            #region

                            if (quantityToBeDiscounted > 0)
                            {
                                do
                                {
	                                // Candidates are queried again on each pass because the
	                                // previous pass flagged or split a line. A flagged line drops
	                                // out of this query, which is what moves the loop on.
	                                var itemsInTransaction =
		                                TransactionItemCollection.Where(
			                                x =>
				                                !x.IsBuyXQuantityDiscountPackItem && !x.IsBuyXQuantityDiscountItem &&
				                                x.QuantityDiscount != null &&
				                                x.QuantityDiscount.ID == transactionItem.QuantityDiscount.ID).ToList();
	                                // The cheapest line is discounted first, and among equal
	                                // prices the one with the smallest quantity.
	                                var effectItem =
		                                itemsInTransaction.OrderBy(x => x.EffectivePrice).ThenBy(x => x.Quantity).FirstOrDefault();

	                                // With no candidate left the method returns at once, so the
	                                // remaining quantity stays undiscounted and
	                                // OnItemEvent_Changed is not raised.
	                                if (effectItem == null)
		                                return;

	                                // This handles lines of more than one lookup code tying on the
	                                // lowest price. If transactionItem's own code has more than
	                                // one such line, the choice moves to the first of those lines
	                                // whose Key differs from the line picked above.
	                                var temporaryList =
		                                itemsInTransaction.Where(x => x.EffectivePrice == effectItem.EffectivePrice)
			                                .GroupBy(x => x.ItemLookupCode);
	                                if (temporaryList.Count() > 1)
	                                {
		                                var tempTransactionItime =
			                                temporaryList.FirstOrDefault(x => x.Key == transactionItem.ItemLookupCode);
		                                if (tempTransactionItime != null)
		                                {
			                                var tempItemlist = tempTransactionItime.ToList();
			                                if (tempItemlist.Count > 1)
			                                {
				                                effectItem = tempItemlist.FirstOrDefault(x => x.Key != effectItem.Key);
			                                }
		                                }
	                                }

	                                // When the line was not added here, the choice is narrowed to
	                                // lines with transactionItem's lookup code. If there are
	                                // several, the first one whose Key differs from the current
	                                // pick is used.
	                                if (!canAddItemIntoTransaction)
	                                {
		                                itemsInTransaction =
			                                itemsInTransaction.Where(x => x.ItemLookupCode == transactionItem.ItemLookupCode)
				                                .ToList();
		                                if (itemsInTransaction.Count > 1)
		                                {
			                                effectItem = itemsInTransaction.FirstOrDefault(x => x.Key != effectItem.Key);
		                                }
	                                }
	                                // The Key-based picks above can find nothing, which ends the
	                                // loop. Unlike the return above, this path still raises
	                                // Changed.
	                                if (effectItem == null)
		                                break;

	                                // Here the line holds more units than are needed, so it keeps
	                                // the surplus at its own price and a clone takes the needed
	                                // units at Price2. For example, a line of 3 with 2 to discount
	                                // becomes a 1-unit line plus a new flagged line of 2.
	                                if (effectItem.Quantity > quantityToBeDiscounted)
	                                {
		                                var quantity = effectItem.Quantity - quantityToBeDiscounted;

		                                effectItem.SetItemQuantity(quantity, false);

		                                // The clone is added to the collection and announced with
		                                // OnItemEvent_Added, so listeners see a new line rather
		                                // than a changed one.
		                                var item = TransactionItem_Clone(effectItem, true);
		                                item.SetItemQuantity(quantityToBeDiscounted, false);
		                                item.ChangeItemEffectivePrice(transactionItem.Item.QuantityDiscount.Price2, false);
		                                item.IsBuyXQuantityDiscountItem = true;
		                                item.PriceSource = PriceSource.QuantityDiscount;

		                                TransactionItemCollection.Add(item);
		                                OnItemEvent_Added(item);

		                                quantityToBeDiscounted = 0;
	                                }
	                                else
	                                {
		                                // Here the whole line fits within the remaining quantity,
		                                // so it is repriced in place. The price comes from
		                                // Item_GetEffectivePrice given Price2, and the source is
		                                // switched to QuantityDiscount only when that call reports
		                                // ItemPrice.
		                                var tuple = Item_GetEffectivePrice(effectItem.Item, (PriceCalculationRule) (-1),
			                                transactionItem.Item.QuantityDiscount.Price2);
		                                effectItem.ChangeItemEffectivePrice(tuple.Item1);
		                                effectItem.IsBuyXQuantityDiscountItem = true;
		                                if (tuple.Item2 == PriceSource.ItemPrice)
			                                effectItem.PriceSource = PriceSource.QuantityDiscount;

		                                // Subtracting the line's quantity may take the count to
		                                // zero or below, which ends the loop; otherwise the next
		                                // pass picks another line.
		                                quantityToBeDiscounted -= effectItem.Quantity;
	                                }
                                } while (quantityToBeDiscounted > 0);
                            }
                            #endregion
                            break;
                        // Uses the same selection and splitting as the UnitPrice case; only the
                        // offer price differs.
                        case QuantityDiscountType.PercentageOfUnitPrice:
                            #region

                            if (quantityToBeDiscounted > 0)
                            {
                                do
                                {
                                    var itemsInTransaction =
                                        TransactionItemCollection.Where(
                                            x =>
                                                !x.IsBuyXQuantityDiscountPackItem && !x.IsBuyXQuantityDiscountItem &&
                                                x.QuantityDiscount != null &&
                                                x.QuantityDiscount.ID == transactionItem.QuantityDiscount.ID).ToList();
                                    var effectItem =
                                        itemsInTransaction.OrderBy(x => x.EffectivePrice).ThenBy(x => x.Quantity).FirstOrDefault();

                                    if (effectItem == null)
                                        return;

                                    var temporaryList =
                                        itemsInTransaction.Where(x => x.EffectivePrice == effectItem.EffectivePrice)
                                            .GroupBy(x => x.ItemLookupCode);
                                    if (temporaryList.Count() > 1)
                                    {
                                        var tempTransactionItime =
                                            temporaryList.FirstOrDefault(x => x.Key == transactionItem.ItemLookupCode);
                                        if (tempTransactionItime != null)
                                        {
                                            var tempItemlist = tempTransactionItime.ToList();
                                            if (tempItemlist.Count > 1)
                                            {
                                                effectItem = tempItemlist.FirstOrDefault(x => x.Key != effectItem.Key);
                                            }
                                        }
                                    }

                                    if (!canAddItemIntoTransaction)
                                    {
                                        var tempT =
                                            itemsInTransaction.Where(
                                                x => x.ItemLookupCode == transactionItem.ItemLookupCode).ToList();
                                        if (tempT.Count > 1)
                                        {
                                            effectItem = tempT.FirstOrDefault(x => x.Key != effectItem.Key);
                                        }
                                    }
                                    if (effectItem == null)
                                        break;
                                    // The offer price is the item's base Price, not its current
                                    // effective price, reduced by PercentOffPrice2 percent. It is
                                    // worked out again for each line, since the lines may be
                                    // different items.
                                    var itemEffectivePrice = effectItem.Item.Price*
                                                             (decimal)
                                                                 (1 -
                                                                  (transactionItem.Item.QuantityDiscount.PercentOffPrice2) / 100);
                                    // As above, a larger line is split: the original keeps the
                                    // surplus and the flagged clone carries the percentage price.
                                    if (effectItem.Quantity > quantityToBeDiscounted)
                                    {
                                        var quantity = effectItem.Quantity - quantityToBeDiscounted;

                                        effectItem.SetItemQuantity(quantity, false);

                                        var item = TransactionItem_Clone(effectItem, true);
                                        item.SetItemQuantity(quantityToBeDiscounted, false);
                                        item.ChangeItemEffectivePrice(itemEffectivePrice, false);
                                        item.IsBuyXQuantityDiscountItem = true;
                                        item.PriceSource = PriceSource.QuantityDiscount;
                                        TransactionItemCollection.Add(item);
                                        OnItemEvent_Added(item);
                                        quantityToBeDiscounted = 0;
                                    }
                                    else
                                    {
                                        // A line that fits is repriced whole through
                                        // Item_GetEffectivePrice with the computed price, and
                                        // flagged so the next pass skips it.
                                        var tuple = Item_GetEffectivePrice(effectItem.Item, (PriceCalculationRule)(-1),
                                            itemEffectivePrice);
                                        effectItem.ChangeItemEffectivePrice(tuple.Item1);
                                        effectItem.IsBuyXQuantityDiscountItem = true;
                                        if (tuple.Item2 == PriceSource.ItemPrice)
                                            effectItem.PriceSource = PriceSource.QuantityDiscount;
                                        quantityToBeDiscounted -= effectItem.Quantity;
                                    }
                                } while (quantityToBeDiscounted > 0);
                            }
                            #endregion
                            break;
                    }

                    // Raised for transactionItem even when the lines that changed were other
                    // lines.
                    OnItemEvent_Changed(transactionItem);
                }
            }
            catch (Exception ex)
            {
                // Any exception ends the method here and is not passed on to the caller, so the
                // collection may be left part way through its changes.
                Console.WriteLine(ex);
            }
        }

        /// <summary>
        /// A call with two arguments binds to this overload, because C# prefers the candidate
        /// without omitted optional parameters. It always adds the line to the collection first.
        /// </summary>
        public void TransactionItem_ApplyQuantityDiscountForBuyX(ITransactionItem transactionItem, double discountedQuantity)
        {
            TransactionItem_ApplyQuantityDiscountForBuyX(transactionItem, discountedQuantity, true);
        }

        #endregion
    }
}
