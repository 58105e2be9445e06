/*
 * Fills the receipt parameters for one transaction line. Gift entries copy a few fields straight
 * from the line. Other entries first run Map, then work out the printed, on-order,
 * ready-to-deliver and purchased quantities and the tax from the transaction's RecallType and
 * OrderSaveType, looking up order entries and matching lines through Transaction where needed.
 * Prices and extended amounts are then multiplied by that quantity. base.OnGetParameterValue runs
 * last on both paths, after the properties are set.
 */
using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Core.Shared.Enumerations;
using SelneRia.POS.Receipt.Helpers;
using System;
using System.Linq;

namespace SelneRia.POS.Receipt.Models.ReceiptData.Parameter.Transaction
{
    internal class TransactionEntry : Entry
    {
        private readonly ITransactionItem transactionItem;

        public TransactionEntry(ITransactionItem item, bool isGift)
            : base(isGift)
        {
            this.transactionItem = item;
        }

        protected override void OnGetParameterValue()
        {
            // Gives the gift path a non-null Item. The non-gift path replaces it with one built
            // from the line's item.
            this.Item = new EntryItem();
            if (this.IsGift)
            {
                this.ExtendedPrice = (decimal)transactionItem.Quantity;
                // The gift path scales the per-unit discount by quantity, e.g. discount 2.50 times
                // quantity 3 gives 7.50 and -7.50. The non-gift path uses Discount unscaled.
                this.ExtendedDiscount = this.transactionItem.Discount * Convert.ToDecimal(this.transactionItem.Quantity);
                this.ExtendedDiscountNegative = -this.transactionItem.Discount * Convert.ToDecimal(this.transactionItem.Quantity);
                this.DiscountNegative = -this.transactionItem.Discount * Convert.ToDecimal(this.transactionItem.Quantity);
                this.FullPrice = this.transactionItem.Price;
                this.ExtendedFullPrice = this.transactionItem.Price;
                this.ExtendedBasePrice = this.transactionItem.EffectivePrice;
                this.Taxable = this.transactionItem.TransactionSalesTaxCollection == null ? 0 : (int)this.transactionItem.TransactionSalesTaxCollection.Sum(x => x.Amount);
                // The gift path reads these quantities directly from the line, with no order-entry
                // lookup.
                this.QuantityOnOrder = this.transactionItem.Quantity;
                this.QuantityRTD = this.transactionItem.QuantityRTD;
                this.QuantityPurchased = (double)this.transactionItem.QuantityPurchased;

                this.ExtendedExclsvPrice = (decimal)transactionItem.Quantity;
                this.ExtendedDiscountPurchased = this.transactionItem.Discount;

                this.SalesRep = new EntrySalesrep();
                this.Description = this.transactionItem.Description;
                this.Quantity = this.transactionItem.Quantity.ToString();
                this.Price = transactionItem.Price;
                ItemLookupCode = transactionItem.ItemLookupCode;
            }
            else
            {
                this.Map(transactionItem);

                // These defaults stand for any RecallType other than Recall and SalesOrder. The
                // printed quantity is then the line quantity and the three partial quantities are
                // zero.
                double quantity = transactionItem.Quantity;

                bool isRecbraneNiader = ReceiptHelper.IsOrderType(ReceiptPrinterManager.Instance.TransactionType);
                decimal price = transactionItem.EffectivePrice;
                double quantityPurchased = 0;
                double quantityOnOrder = 0;
                double quantityRTD = 0;
                decimal tax = transactionItem.TaxAmount;
                // Sums the line's sales tax amounts, or uses zero when it has no tax collection.
                double taxAble = transactionItem.TransactionSalesTaxCollection == null ? 0 : (double)transactionItem.TransactionSalesTaxCollection.Sum(x => x.Amount);
                switch (this.Transaction.RecallType)
                {
                    case RecallType.Recall:
                        {
                            // For an order type saved with all items, a layaway pickup prints the
                            // back-order quantity and also reports it as on order. Other order
                            // types report the full line quantity as on order. Non-order
                            // transactions count the whole line as purchased. Order types with
                            // other save types keep the defaults.
                            if (isRecbraneNiader)
                            {
                                if (this.Transaction.OrderSaveType == OrderSaveType.OrderSaveTypeSaveAllItems)
                                {
                                    if (ReceiptPrinterManager.Instance.TransactionType == TransactionType.LayawayPickUp)
                                    {
                                        quantityOnOrder = transactionItem.QuantityOnBackOrder;
                                        quantity = quantityOnOrder;
                                    }
                                    else
                                    {
                                        quantityOnOrder = transactionItem.Quantity;
                                    }
                                }
                            }
                            else
                            {
                                quantityPurchased = transactionItem.Quantity;
                            }
                        }
                        break;
                    case RecallType.SalesOrder:
                        {
                            switch (this.Transaction.OrderSaveType)
                            {
                                // The printed quantity becomes on-order plus ready-to-deliver from
                                // the order entry, e.g. 2 + 3 = 5. If the entry is not found, both
                                // are zero and the quantity is zero.
                                case OrderSaveType.OrderSaveTypeSaveProcessed:
                                    {
                                        var entryItem = this.Transaction.OrderEntry_GetByID(transactionItem.OrderEntryID);
                                        if (entryItem != null)
                                        {
                                            quantityRTD = entryItem.QuantityRTD;
                                            quantityOnOrder = entryItem.QuantityOnOrder;
                                        }
                                        quantity = quantityOnOrder + quantityRTD;
                                    }
                                    break;

                                case OrderSaveType.OrderSaveTypePickUpPartial:
                                    {
                                        // The line quantity counts as picked up and is taken off
                                        // the ready-to-deliver count. For example, with on-order
                                        // 1, ready 4 and purchased 3, ready becomes 1 and the
                                        // printed quantity 5.
                                        quantityPurchased = transactionItem.Quantity;
                                        var entryItem = this.Transaction.OrderEntry_GetByID(transactionItem.OrderEntryID);
                                        if (entryItem != null)
                                        {
                                            quantityOnOrder = entryItem.QuantityOnOrder;
                                            quantityRTD = entryItem.QuantityRTD - quantityPurchased;
                                        }
                                        // When the pickup takes everything that was outstanding,
                                        // e.g. 0 + 3 = 3, the remaining counts are cleared and the
                                        // printed quantity stays the line quantity.
                                        if ((entryItem.QuantityOnOrder + entryItem.QuantityRTD) == quantityPurchased)
                                        {
                                            quantityOnOrder = 0;
                                            quantityRTD = 0;
                                        }
                                        else
                                        {
                                            quantity = entryItem.QuantityRTD + entryItem.QuantityOnOrder;
                                        }
                                        //For Order  getting total tax of Quantity RTD
                                        var rtdTax = this.Transaction.TransactionItemCollection.Where(a => a.ID == transactionItem.ID && a.QuantityRTD > 0 && a.OrderEntryID == entryItem.ID).Sum(a => (a.TaxAmountForSingleItem * (decimal)a.QuantityRTD));
                                        // Tax is reduced by per-unit tax times ready-to-deliver
                                        // quantity on matching lines, e.g. 0.50 times 2 takes 1.00
                                        // off.
                                        tax -= rtdTax;
                                    }
                                    break;

                                case OrderSaveType.OrderSaveTypePickUpFulfilPartial:
                                    {
                                        var entryItem = this.Transaction.OrderEntry_GetByID(transactionItem.OrderEntryID);
                                        // Sums PickUpQuantity over matching pickup lines and
                                        // truncates it to a whole number.
                                        quantityPurchased = (int)this.Transaction.TransactionItemCollection.Where(a => a.ID == transactionItem.ID && a.IsPickUp && a.OrderEntryID == entryItem.ID).Sum(a => a.PickUpQuantity);
                                        if (entryItem != null)
                                        {
                                            quantityOnOrder = entryItem.QuantityOnOrder;
                                            quantityRTD = entryItem.QuantityRTD - quantityPurchased;
                                        }
                                        // With an order entry found this equals on-order plus the
                                        // entry's ready-to-deliver count, because the purchased
                                        // amount is subtracted above and added back here.
                                        quantity = quantityOnOrder + quantityRTD + quantityPurchased;
                                    }
                                    break;

                                case OrderSaveType.OrderSaveTypeSaveAllItems:
                                    {
                                        // Lines of an order saved with all items print with zero
                                        // quantity, tax and taxable amount. OrderSaveType values
                                        // not listed leave the defaults.
                                        quantity = 0;
                                        tax = 0;
                                        taxAble = 0;
                                    }
                                    break;
                            }
                        }
                        break;
                }

                this.Description = this.transactionItem.Description;
                this.ItemLookupCode = this.transactionItem.ItemLookupCode;

                // The assignments after Build take the line's own values. Any value Build sets for
                // these members is replaced.
                this.Item = new EntryItem(this.transactionItem.Item);
                this.Item.Build();
                this.Item.ItemLookupCode = this.transactionItem.ItemLookupCode;
                this.Item.PriceLowerBound = this.transactionItem.Item.PriceLowerBound;
                this.Item.PriceUpperBound = this.transactionItem.Item.PriceUpperBound;
                this.Item.UnitOfMeasure = this.transactionItem.UnitOfMeasure;
                if (this.transactionItem.Serial != null)
                {
                    this.Serialized = new EntrySerialized(this.transactionItem.Serial);
                    this.Serialized.Build();
                }
                // The leading space separates the marker from the preceding text. Lines that are
                // not tared get an empty string.
                this.NetTextInReceipt = this.transactionItem.IsTared ? " NET" : "";
                this.Item.ItemType = this.transactionItem.Item.ItemType;

                if (this.transactionItem.Voucher != null)
                {
                    // NewBalance is set only for lines that carry a voucher.
                    this.NewBalance = this.transactionItem.Voucher.Balance;
                }

                this.ExtendedDiscount = this.transactionItem.Discount;
                this.ExtendedDiscountNegative = decimal.MinusOne * this.transactionItem.Discount;
                this.DiscountNegative = -this.transactionItem.Discount;

                string str_quantity = quantity.ToString();
                // Only weighed items get a fixed number of decimals, e.g. 1.2 with DecimalPoints 3
                // gives "1.200". Both formats follow the current culture.
                if (this.Item.ItemType == Enums.ItemTypeEnum.itemtypeWeighed)
                {
                    str_quantity = quantity.ToString("N" + this.Transaction.POSProfile.DecimalPoints);
                }
                this.Quantity = str_quantity;

                // Price is the effective price and FullPrice is the list price. Each extended
                // figure below multiplies one of them by the quantity worked out above, e.g. 4.00
                // times 2.5 gives 10.00.
                this.Price = price;
                this.FullPrice = transactionItem.Price;
                this.ExtendedFullPrice = transactionItem.Price * Convert.ToDecimal(quantity);

                this.ExtendedBasePrice = transactionItem.EffectivePrice * Convert.ToDecimal(quantity);
                this.WeightFromScale = transactionItem.WeightFromScale;
                this.Taxable = taxAble;
                this.QuantityOnOrder = quantityOnOrder;
                this.QuantityRTD = quantityRTD;
                this.QuantityPurchased = quantityPurchased;

                // The percent value is multiplied by 100 and converted with default formatting,
                // without rounding.
                this.TaxRate = $"{transactionItem.TotalSalesTaxPercent * 100}";

                // Subtracts per-unit tax from the price before scaling, e.g. (10 - 1) times 2
                // gives 18.
                this.ExtendedExclsvPricePurchased = price * Convert.ToDecimal(quantity) - transactionItem.TaxAmountForSingleItem * Convert.ToDecimal(quantity);

                this.ExtendedExclsvPrice = price * Convert.ToDecimal(quantity);
                this.Tax = tax;
                this.ExtendedPricePurchased = price * Convert.ToDecimal(quantity);

                this.ExtendedPrice = price * Convert.ToDecimal(quantity);

                this.ExtendedDiscountPurchased = this.transactionItem.Discount;

                this.SalesRep = new EntrySalesrep();
                // A reason is attached only when the line has a discount reason code. Its Type is
                // the code's ID cast to ReasonEnum.
                if (this.transactionItem.DiscountReasonCode != null)
                {
                    this.ReasonDiscount =
                        new EntryReason()
                        {
                            Code = (this.transactionItem.DiscountReasonCode).ToString(),
                            Description = this.transactionItem.DiscountReasonCode.Description,
                            Type = (Enums.ReasonEnum)this.transactionItem.DiscountReasonCode.ID
                        };
                }
            }

            base.OnGetParameterValue();
        }
    }
}
