/*
 * Builds one receipt line for a reprint from either a saved order entry or a purchase history
 * entry, depending on which constructor was used. OnGetParameterValue picks the source, preferring
 * the order entry, and hands it to one of two private fillers. Each filler first calls Map on its
 * source. It then overwrites the fields it works out itself: quantities, prices, discounts,
 * description, tax rate, sales rep and discount reason. Charge items, order history and tax rates
 * are looked up through the inherited Transaction object, so that object must be available when a
 * filler runs.
 */
using System.Linq;

namespace SelneRia.POS.Device.NewReceiptPrinter.Models.ReceiptData.Parameter.Reprint
{
    using Core.Shared.Contracts.Models;
    using Helpers;
    using Parameter.Enums;
    using System;

    public class ReprintEntry : Entry
    {
        /// <summary>
        /// Only one of these two fields is set, by whichever constructor was called; the other
        /// stays null.
        /// </summary>
        private readonly IOrderEntry orderEntry;
        private readonly IPurchaseHistoryEntry purchaseHistoryEntry;

        public ReprintEntry(IOrderEntry orderEntry, bool isGift) : base(isGift)
        {
            this.orderEntry = orderEntry;
        }

        public ReprintEntry(IPurchaseHistoryEntry purchaseHistoryEntry, bool isGift) : base(isGift)
        {
            this.purchaseHistoryEntry = purchaseHistoryEntry;
        }

        protected IOrderEntry OrderEntry => orderEntry;
        public IPurchaseHistoryEntry PurchaseHistoryEntry => purchaseHistoryEntry;

        /// <summary>
        /// If neither source was given, this method fills no fields.
        /// </summary>
        protected override void OnGetParameterValue()
        {
            if (OrderEntry != null)
            {
                GetFromOrderEntry();
                return;
            }

            if (PurchaseHistoryEntry != null)
            {
                GetFromPurchaseHistory();
            }
        }

        private void GetFromOrderEntry()
        {
            // Map runs first so that the explicit assignments below replace whatever it copied.
            this.Map(OrderEntry);

            // An entry with no item and a negative ItemID is treated as a charge. The item is
            // fetched by ID and price and stored back on the order entry, so later reads of
            // OrderEntry.Item see it.
            if (OrderEntry.Item == null && OrderEntry.ItemID < 0)
            {
                orderEntry.Item = Transaction.Charge_GetByItemID(OrderEntry.ItemID, OrderEntry.Price);
            }

            var quantityPurchased = default(double);

            var itemPriceFromDb = OrderEntry.Item.Price;

            var quantityOnOrder = default(double);
            var quantityOnOrder1 = default(double);
            var quantityRTD1 = default(double);
            var taxable = (decimal) OrderEntry.Taxable;

            quantityOnOrder = OrderEntry.QuantityOnOrder;
            quantityRTD1 = OrderEntry.QuantityRTD;
            // quantityAll is the whole ordered amount: 2 on order plus 3 ready gives 5. It drives
            // every extended price and discount below.
            var quantityAll = OrderEntry.QuantityOnOrder + OrderEntry.QuantityRTD;

            // Looks in the order's last history transaction for a line with the same item and a
            // quantity equal to the ready quantity. When one is found, that quantity counts as
            // purchased and is taken off the ready amount: 3 ready with a match of 3 leaves 0
            // ready and 3 purchased.
            var lastOrderHistory = Transaction.OrderHistory_GetLastByOrderID(OrderEntry.OrderID);

            if (lastOrderHistory != null)
            {
                var purchaseHistoryEntry = Transaction.PurchaseHistoryEntry_GetCollectionByTransactionNumber(lastOrderHistory.TransactionNumber).FirstOrDefault(a => a.ItemID == OrderEntry.ItemID && a.Quantity == OrderEntry.QuantityRTD);
                if (purchaseHistoryEntry != null)
                {
                    quantityOnOrder1 = purchaseHistoryEntry.Quantity;
                    quantityRTD1 -= quantityOnOrder1;
                }
            }

            // When the last transaction bought everything, on-order and ready are reported as
            // zero. For example, 0 on order and 3 ready, matched by a history line of 3.
            if (quantityAll == quantityOnOrder1)
            {
                quantityOnOrder = 0;
                quantityRTD1 = 0;
            }

            // A zero or negative total leaves the printed quantity at 0.
            if (quantityAll > 0)
            {
                quantityPurchased = quantityAll;
            }

            // This block measures the discount against the item's stored price. If the full price
            // is also above the sold price, the block further down runs later and its values
            // replace these.
            if (OrderEntry.Item.Price > OrderEntry.Price)
            {
                var discount = OrderEntry.Item.Price - OrderEntry.Price;
                Discount = discount;
                if (OrderEntry.FullPrice != decimal.Zero)
                {
                    DiscountPercentage = Math.Round(Discount / OrderEntry.FullPrice * 100, 2).ToString();
                }

                ExtendedDiscount = discount * (decimal) quantityAll;
                ExtendedDiscountNegative = -discount * (decimal) quantityAll;
                DiscountNegative = -discount;
            }

            // Normally the additional description is appended. If the item description already
            // contains it, the result is the item description with that text removed instead.
            var additionalDescription = Transaction.Item_GetAdditionalDescription(OrderEntry, OrderEntry.Item);
            var description = OrderEntry.Item.Description + additionalDescription;
            if (!String.IsNullOrWhiteSpace(OrderEntry.Item.Description) &&
                !String.IsNullOrWhiteSpace(additionalDescription) &&
                OrderEntry.Item.Description.Contains(additionalDescription))
            {
                description = OrderEntry.Item.Description.Replace(additionalDescription, string.Empty);
            }

            Description = description;

            ItemLookupCode = OrderEntry.Item.ItemLookupCode;
            Item = new EntryItem(OrderEntry.Item);
            Item.Build();

            ExtendedPrice = OrderEntry.Price * (decimal) quantityAll;
            // Weighed items get a string with the item's DecimalPoint digits, so "N3" prints 1.5
            // as 1.500; other items keep the number.
            if (Item.ItemType == ItemTypeEnum.itemtypeWeighed)
            {
                Quantity = quantityPurchased.ToString("N" + OrderEntry.Item.DecimalPoint);
            }
            else
            {
                Quantity = quantityPurchased;
            }

            Price = OrderEntry.FullPrice;

            // This block measures the discount against the full price. A full price of 20 and a
            // price of 15 give a discount of 5, which is 25 percent; with 5 units the extended
            // discount is 25.
            if (OrderEntry.Price < OrderEntry.FullPrice)
            {
                var discount = OrderEntry.FullPrice - OrderEntry.Price;
                Discount = discount;
                if (OrderEntry.FullPrice != decimal.Zero)
                {
                    DiscountPercentage = Math.Round(Discount / OrderEntry.FullPrice * 100, 2).ToString();
                }

                ExtendedDiscount = discount * (decimal) quantityAll;
                ExtendedDiscountNegative = -discount * (decimal) quantityAll;
                DiscountNegative = -discount;
            }

            FullPrice = OrderEntry.FullPrice;
            ExtendedFullPrice = OrderEntry.FullPrice * (decimal) quantityAll;
            // The purchased values use only the quantity matched in the last history transaction.
            // The extended purchased price uses the item's stored price, not the order price.
            ExtendedFullPricePurchased = OrderEntry.FullPrice * (decimal) quantityOnOrder1;
            ExtendedBasePrice = OrderEntry.BasePrice * (decimal) quantityAll;
            WeightFromScale = 0;
            Taxable = OrderEntry.Taxable;
            QuantityOnOrder = quantityOnOrder;
            QuantityRTD = quantityRTD1;
            QuantityPurchased = quantityOnOrder1;
            // The tax rate is looked up by the item's tax ID and kept as text, while Tax takes the
            // entry's Taxable amount.
            TaxRate = $"{Transaction.ItemTax_GetTotalTaxRateByItemTaxId(OrderEntry.Item.TaxID)}";
            Tax = taxable;
            ExtendedPricePurchased = itemPriceFromDb * (decimal) quantityOnOrder1;
            ExtendedDiscountPurchased = decimal.Zero;

            // Both branches assign a sales rep, so SalesRep is never left null here.
            if (OrderEntry.SalesRep != null)
            {
                var salesRepEntry = new EntrySalesrep(OrderEntry.SalesRep);
                salesRepEntry.Build();
                SalesRep = salesRepEntry;
            }
            else
            {
                SalesRep = new EntrySalesrep();
            }

            // The reason type is the reason code's ID cast to ReasonEnum, so the two numberings
            // have to line up.
            if (OrderEntry.DiscountReasonCode != null)
            {
                var cashReasonCode = new EntryReason
                {
                    Code = OrderEntry.DiscountReasonCode.ToString(),
                    Description = OrderEntry.DiscountReasonCode.Description,
                    Type = (Parameter.Enums.ReasonEnum) OrderEntry.DiscountReasonCode.ID
                };
                ReasonDiscount = cashReasonCode;
            }
        }

        private void GetFromPurchaseHistory()
        {
            // The EntryItem is built before the null check below. Its description and lookup code
            // are copied only when the history item exists.
            this.Map(PurchaseHistoryEntry);
            Item = new EntryItem(PurchaseHistoryEntry.Item);
            Item.Build();

            if (PurchaseHistoryEntry.Item != null)
            {
                Item.Description = PurchaseHistoryEntry.Item.Description;
                Item.ItemLookupCode = PurchaseHistoryEntry.Item.ItemLookupCode;
            }

            var additionalDescription = Transaction.Item_GetAdditionalDescription(PurchaseHistoryEntry, PurchaseHistoryEntry.Item);
            var description = Item.Description + additionalDescription;
            if (!String.IsNullOrWhiteSpace(Item.Description) &&
                !String.IsNullOrWhiteSpace(additionalDescription) &&
                Item.Description.Contains(additionalDescription))
            {
                description = Item.Description.Replace(additionalDescription, String.Empty);
            }

            Description = description;

            ItemLookupCode = Item.ItemLookupCode;

            // ExtendedDiscount scales the discount by quantity, but ExtendedDiscountPurchased
            // keeps the per-unit amount.
            if (PurchaseHistoryEntry.FullPrice > PurchaseHistoryEntry.Price)
            {
                var discount = PurchaseHistoryEntry.FullPrice - PurchaseHistoryEntry.Price;
                Discount = discount;
                if (PurchaseHistoryEntry.FullPrice != decimal.Zero)
                {
                    var discountPercentage = Math.Round(Discount / PurchaseHistoryEntry.FullPrice * 100, 2);
                    DiscountPercentage = discountPercentage.ToString();
                }

                ExtendedDiscount = discount * (decimal) PurchaseHistoryEntry.Quantity;
                ExtendedDiscountNegative = -ExtendedDiscount;
                DiscountNegative = -discount;
                ExtendedDiscountPurchased = discount;
            }

            // The exclusive price takes sales tax times quantity off the extended price. A price
            // of 10, quantity 2 and sales tax 1 give 20 and 18.
            ExtendedExclsvPrice = PurchaseHistoryEntry.Price * (decimal) PurchaseHistoryEntry.Quantity;
            ExtendedExclsvPricePurchased = ExtendedExclsvPrice -
                                           PurchaseHistoryEntry.SalesTax * (decimal) PurchaseHistoryEntry.Quantity;
            ExtendedPrice = PurchaseHistoryEntry.Price * (decimal) PurchaseHistoryEntry.Quantity;

            // Quantity uses default formatting unless the item is weighed and present; then
            // DecimalPoint sets the digits.
            double quantity = PurchaseHistoryEntry.Quantity;
            var quantityStr = quantity.ToString();

            if (Item.ItemType == ItemTypeEnum.itemtypeWeighed && PurchaseHistoryEntry.Item != null)
            {
                quantity = PurchaseHistoryEntry.Quantity;
                quantityStr = quantity.ToString("N" + PurchaseHistoryEntry.Item.DecimalPoint);
            }

            Quantity = quantityStr;
            Price = PurchaseHistoryEntry.Price;
            FullPrice = PurchaseHistoryEntry.FullPrice;
            ExtendedFullPrice = PurchaseHistoryEntry.FullPrice * (decimal) PurchaseHistoryEntry.Quantity;
            ExtendedBasePrice = PurchaseHistoryEntry.BasePrice * (decimal) PurchaseHistoryEntry.Quantity;
            WeightFromScale = 0;
            // Taxable and Tax both come from SalesTax. QuantityPurchased is the whole history
            // quantity.
            Taxable = (double) PurchaseHistoryEntry.SalesTax;
            QuantityOnOrder = (double)PurchaseHistoryEntry.QuantityOnOrder;
            QuantityRTD = (double)PurchaseHistoryEntry.QuantityRTD;
            QuantityPurchased = PurchaseHistoryEntry.Quantity;
            Tax = PurchaseHistoryEntry.SalesTax;
            TaxRate = $"{Transaction.ItemTax_GetTotalTaxRateByItemTaxId(PurchaseHistoryEntry.Item.TaxID)}";

            if (purchaseHistoryEntry.SalesRep != null)
            {
                var salesRepEntry = new EntrySalesrep(purchaseHistoryEntry.SalesRep);
                salesRepEntry.Build();
                SalesRep = salesRepEntry;
            }
            else
            {
                SalesRep = new EntrySalesrep();
            }

            if (PurchaseHistoryEntry.DiscountReasonCode != null)
            {
                var cashReasonCode = new EntryReason
                {
                    Code = PurchaseHistoryEntry.DiscountReasonCode.ToString(),
                    Description = PurchaseHistoryEntry.DiscountReasonCode.Description,
                    Type = (Parameter.Enums.ReasonEnum) PurchaseHistoryEntry.DiscountReasonCode.ID
                };
                ReasonDiscount = cashReasonCode;
            }
        }
    }
}
