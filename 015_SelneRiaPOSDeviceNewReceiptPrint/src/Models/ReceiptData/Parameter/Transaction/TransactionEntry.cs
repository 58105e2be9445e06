/*
 * Builds one receipt line from a live transaction item. How the quantity fields are worked out
 * depends on the transaction's recall type and order save type. A normal sale, an order recalled
 * for pickup, delivery or shipping, and a pickup recall each read the order entry or the other
 * transaction items differently. The resulting total then drives every extended price, discount
 * and tax field, and the sales rep and discount reason are attached. On gift receipts the price
 * fields are overwritten before the base OnGetParameterValue runs, which it does on both paths.
 */
using System.Linq;

namespace SelneRia.POS.Device.NewReceiptPrinter.Models.ReceiptData.Parameter.Transaction
{
    using Core.Shared;
    using Core.Shared.Contracts.Models;
    using Core.Shared.Enumerations;
    using Helpers;
    using Parameter.Enums;
    using System;

    public class TransactionEntry : Entry
    {
        private readonly ITransactionItem transactionItem;

        public TransactionEntry(ITransactionItem item, bool isGift) : base(isGift)
        {
            transactionItem = item;
        }

        protected override void OnGetParameterValue()
        {
            Item = new EntryItem();
            // Map runs first so that the explicit assignments after it take precedence.
            this.Map(transactionItem);

            // quantityPurchasedRef becomes the printed total. quantityPurchasedSumRef keeps the
            // item's own quantity for ExtendedFullPricePurchased, even when the switch changes the
            // total.
            var quantityPurchasedRef = transactionItem.Quantity;
            var isOrder = ReceiptHelper.IsOrderType(Transaction.Transaction_TransactionType);
            var extendedPricePurchasedRef = transactionItem.EffectivePrice;
            var quantityOnOrderRef = default(double);
            var quantityRTDRef = default(double);
            var quantityPurchasedOnceRef = default(double);
            var taxRef = transactionItem.TaxAmount;
            // Taxable is the sum of the item's sales tax amounts, or 0 when the collection is
            // null.
            var taxableRef = transactionItem.TransactionSalesTaxCollection == null
                ? default
                : Convert.ToDouble(transactionItem.TransactionSalesTaxCollection.Sum(x => x.Amount));
            var quantityPurchasedSumRef = quantityPurchasedRef;
            IOrderEntry entryItem = null;

            switch (Transaction.RecallType)
            {
                case RecallType.Normal:
                    if (isOrder)
                    {
                        if (Transaction.OrderSaveType == OrderSaveType.Normal)
                        {
                            // On-account orders print back-ordered plus taken quantity, so 3
                            // back-ordered and 2 taken gives 5. Other normal orders count the
                            // whole quantity as on order.
                            if (Transaction.Transaction_TransactionType == TransactionType.OnAccount)
                            {
                                quantityOnOrderRef = transactionItem.QuantityOnBackOrder;
                                quantityPurchasedOnceRef = transactionItem.Quantity;
                                quantityPurchasedRef = quantityOnOrderRef + quantityPurchasedOnceRef;
                            }
                            else
                            {
                                quantityOnOrderRef = transactionItem.Quantity;
                            }
                        }
                    }
                    else
                    {
                        quantityPurchasedOnceRef = transactionItem.Quantity;
                    }

                    break;
                // Pickup and delivery take on-order and ready quantities from the saved order
                // entry and print their sum. Without an order entry, the item quantity counts as
                // fully on order.
                case RecallType.RecallByOrderDelivery:
                    switch (Transaction.OrderSaveType)
                    {
                        case OrderSaveType.PickUp:
                        case OrderSaveType.Delivery:
                            entryItem = Transaction.OrderEntry_GetByID(transactionItem.OrderEntryID);
                            if (entryItem != null)
                            {
                                quantityRTDRef = entryItem.QuantityRTD;
                                quantityOnOrderRef = entryItem.QuantityOnOrder;
                            }
                            else
                            {
                                quantityOnOrderRef = transactionItem.Quantity;
                            }

                            quantityPurchasedRef = quantityOnOrderRef + quantityRTDRef;
                            break;
                        // Shipping treats the item quantity as shipped now and takes it off the
                        // ready amount. Shipping 2 from 1 on order and 4 ready leaves 2 ready; 1
                        // plus 4 is not 2, so the printed total becomes 5.
                        case OrderSaveType.Shipping:
                            quantityPurchasedOnceRef = transactionItem.Quantity;
                            entryItem = Transaction.OrderEntry_GetByID(transactionItem.OrderEntryID);
                            if (entryItem != null)
                            {
                                quantityOnOrderRef = entryItem.QuantityOnOrder;
                                quantityRTDRef = entryItem.QuantityRTD - quantityPurchasedOnceRef;
                            }

                            // A zero item quantity with nothing ready prints all zeros. When
                            // on-order plus ready equals the shipped amount, everything ships now,
                            // so on-order and ready are zeroed.
                            if (quantityPurchasedRef == 0 && quantityRTDRef == 0)
                            {
                                quantityOnOrderRef = 0;
                                quantityPurchasedOnceRef = 0;
                                quantityPurchasedRef = quantityRTDRef;
                            }
                            else
                            {
                                if (entryItem?.QuantityOnOrder + entryItem?.QuantityRTD == quantityPurchasedOnceRef)
                                {
                                    quantityOnOrderRef = 0;
                                    quantityRTDRef = 0;
                                }
                                else
                                {
                                    quantityPurchasedRef = entryItem.QuantityRTD + entryItem.QuantityOnOrder;
                                }
                            }

                            // Tax for the ready units of items with the same ID and order entry is
                            // taken off the item's tax, at TaxAmountForSingleItem per ready unit.
                            var taxAdditionalRef = Transaction.TransactionItemCollection
                                .Where(a => a.ID == transactionItem.ID &&
                                            a.QuantityRTD > 0 &&
                                            a.OrderEntryID == entryItem.ID)
                                .Sum(a => a.TaxAmountForSingleItem * (decimal) a.QuantityRTD);
                            taxRef -= taxAdditionalRef;
                            break;
                        // A normal save recalled this way prints zero quantity, tax and taxable
                        // amount.
                        case OrderSaveType.Normal:
                        {
                            quantityPurchasedRef = default(double);
                            taxRef = default(decimal);
                            taxableRef = default(double);
                        }
                            break;
                    }

                    break;
                // Sums PickUpQuantity over this item's pickup lines for the same order entry.
                // Picking up 2 from 1 on order and 5 ready leaves 3 ready and prints 1 + 3 + 2 =
                // 6. When nothing is picked up, every quantity is zero.
                case RecallType.RecallByPickUp:
                {
                    var entryItemID = default(int);

                    entryItem = Transaction.OrderEntry_GetByID(transactionItem.OrderEntryID);
                    if (entryItem != null)
                    {
                        entryItemID = entryItem.ID;
                    }

                    quantityPurchasedRef = Transaction.TransactionItemCollection
                        .Where(a => a.ID == transactionItem.ID &&
                                    a.IsPickUp &&
                                    a.OrderEntryID == entryItemID)
                        .Sum(a => a.PickUpQuantity);

                    if (entryItem != null)
                    {
                        quantityOnOrderRef = entryItem.QuantityOnOrder;
                        quantityRTDRef = entryItem.QuantityRTD - quantityPurchasedRef;
                    }

                    if (quantityPurchasedRef == 0)
                    {
                        quantityRTDRef = 0;
                        quantityOnOrderRef = 0;
                        quantityPurchasedOnceRef = default(double);
                    }
                    else
                    {
                        quantityPurchasedRef = quantityOnOrderRef + quantityRTDRef + quantityPurchasedRef;
                    }
                }

                    break;
            }

            // From here on, QuantityPurchased equals the total worked out above.
            quantityPurchasedOnceRef = quantityPurchasedRef;
            Description = transactionItem.Description;
            // For vouchers and serialized items, a line break is added after the action-number
            // marker so the text after it starts a new receipt line.
            if (Item.ItemType == ItemTypeEnum.itemtypeVoucher || Item.ItemType == ItemTypeEnum.itemtypeSerialized)
            {
                if (Description.Contains(SharedConstants.ITEM_ACTION_NUMBER))
                {
                    Description = Description.Replace(SharedConstants.ITEM_ACTION_NUMBER,
                        string.Concat(SharedConstants.ITEM_ACTION_NUMBER, "\n"));
                }
            }

            ItemLookupCode = transactionItem.ItemLookupCode;
            Item = new EntryItem(transactionItem.Item);
            Item.Build();
            Item.ItemLookupCode = transactionItem.ItemLookupCode;
            Item.PriceLowerBound = transactionItem.Item.PriceLowerBound;
            Item.PriceUpperBound = transactionItem.Item.PriceUpperBound;
            Item.SaleEndDate = transactionItem.Item.SaleEndDate;
            Item.SaleStartDate = transactionItem.Item.SaleStartDate;
            Item.OnSale = transactionItem.Item.IsOnSale;
            Item.FoodStampable = transactionItem.Item.FoodStampable;
            Item.PriceUpperBound = transactionItem.Item.PriceUpperBound;
            Item.UnitOfMeasure = transactionItem.Item?.UnitOfMeasure ?? string.Empty;

            if (transactionItem.Serial != null)
            {
                Serialized = new EntrySerialized(transactionItem.Serial);
                Serialized.Build();
            }

            // Tared items get a NET suffix on the receipt.
            NetTextInReceipt = transactionItem.IsTared ? " NET" : "";
            Item.ItemType = (ItemTypeEnum)transactionItem.Item.ItemType;

            if (transactionItem.Voucher != null)
            {
                NewBalance = transactionItem.Voucher.Balance;
            }

            // Uses banker's rounding: 2.345 becomes 2.34 and 2.355 becomes 2.36.
            var extendedDiscountRef = Math.Round(transactionItem.Discount, 2, MidpointRounding.ToEven);
            ExtendedDiscount = extendedDiscountRef;
            ExtendedDiscountNegative = -extendedDiscountRef;

            // This is negative when the effective price is below the list price; 8 against 10
            // gives -2.
            DiscountNegative = transactionItem.EffectivePrice - transactionItem.Price;

            if (Item.ItemType == ItemTypeEnum.itemtypeWeighed)
            {
                Quantity = quantityPurchasedRef.ToString("N" + transactionItem.Item.DecimalPoint);
            }
            else
            {
                Quantity = quantityPurchasedRef;
            }

            Price = extendedPricePurchasedRef;
            // Discount is per unit: a discount of 3 over 2 units gives 1.5. A zero quantity gives
            // 0 so no division by zero happens.
            Discount = quantityPurchasedRef != 0
                ? transactionItem.Discount / (decimal) quantityPurchasedRef
                : decimal.Zero;
            FullPrice = transactionItem.Price;
            if (FullPrice != decimal.Zero)
            {
                // A per-unit discount of 1.5 on a full price of 10 gives 15.
                DiscountPercentage = Math.Round(Discount / FullPrice * 100, 2).ToString();
            }

            ExtendedFullPrice = transactionItem.Price * (decimal) quantityPurchasedRef;
            ExtendedFullPricePurchased = transactionItem.Price * (decimal) quantityPurchasedSumRef;
            ExtendedBasePrice = transactionItem.BasePrice * (decimal) quantityPurchasedRef;
            WeightFromScale = transactionItem.WeightFromScale;
            Taxable = taxableRef;
            QuantityOnOrder = quantityOnOrderRef;
            QuantityRTD = quantityRTDRef;
            QuantityPurchased = quantityPurchasedOnceRef;
            // The percent is multiplied by 100, so 0.07 prints as 7.
            TaxRate = $"{transactionItem.TotalSalesTaxPercent * 100 }";
            ExtendedExclsvPrice = transactionItem.EffectivePrice * (decimal) quantityPurchasedRef;
            // Takes the tax for each unit off the extended effective price.
            ExtendedExclsvPricePurchased = ExtendedExclsvPrice -
                                           transactionItem.TaxAmountForSingleItem * (decimal) quantityPurchasedRef;
            Tax = taxRef;
            ExtendedPricePurchased = transactionItem.EffectivePrice * (decimal) quantityPurchasedRef;
            ExtendedPrice = transactionItem.EffectivePrice * (decimal) quantityPurchasedRef;
            ExtendedDiscountPurchased = extendedDiscountRef;

            if (transactionItem.SalesRep != null)
            {
                var salesRepEntry = new EntrySalesrep(transactionItem.SalesRep);
                salesRepEntry.Build();
                SalesRep = salesRepEntry;
            }
            else
            {
                SalesRep = new EntrySalesrep();
            }

            if (transactionItem.DiscountReasonCode != null)
            {
                var cashReasonCode = new EntryReason
                {
                    Code = transactionItem.DiscountReasonCode.ToString(),
                    Description = transactionItem.DiscountReasonCode.Description,
                    Type = (Parameter.Enums.ReasonEnum) transactionItem.DiscountReasonCode.ID
                };
                ReasonDiscount = cashReasonCode;
            }

            // Non-gift receipts stop after the base step. Gift receipts overwrite the price fields
            // first.
            if (!IsGift)
            {
                base.OnGetParameterValue();
                return;
            }

            // On gift receipts these price-type fields take quantity values instead of amounts.
            // Taxable is the summed tax cast to int, which drops any fraction.
            ExtendedPrice = (decimal) transactionItem.Quantity;
            ExtendedDiscount = extendedDiscountRef * (decimal) transactionItem.Quantity;
            ExtendedDiscountNegative = -extendedDiscountRef * (decimal) transactionItem.Quantity;
            DiscountNegative = -extendedDiscountRef * (decimal) transactionItem.Quantity;
            FullPrice = transactionItem.Price;
            ExtendedFullPrice = (decimal) quantityPurchasedRef;
            ExtendedFullPricePurchased = (decimal) quantityPurchasedOnceRef;
            ExtendedBasePrice = (decimal) quantityPurchasedRef;
            Taxable = transactionItem.TransactionSalesTaxCollection == null
                ? default
                : (int) transactionItem.TransactionSalesTaxCollection.Sum(x => x.Amount);
            ExtendedExclsvPrice = (decimal) transactionItem.Quantity;
            ExtendedDiscountPurchased = extendedDiscountRef;

            if (transactionItem.SalesRep != null)
            {
                var salesRepEntry = new EntrySalesrep(transactionItem.SalesRep);
                salesRepEntry.Build();
                SalesRep = salesRepEntry;
            }
            else
            {
                SalesRep = new EntrySalesrep();
            }

            // Description, Price and ItemLookupCode are reset from the item. This undoes the
            // voucher line break and replaces the effective price set above.
            Description = transactionItem.Description;
            Price = transactionItem.Price;
            ItemLookupCode = transactionItem.ItemLookupCode;

            // The base step runs last so it sees the gift values.
            base.OnGetParameterValue();
        }
    }
}
