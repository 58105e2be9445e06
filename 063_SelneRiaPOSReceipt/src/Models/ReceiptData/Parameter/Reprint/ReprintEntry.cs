/*
 * Fills the fields of one receipt line for a reprint from either an order entry or a purchase
 * history entry. Each constructor stores only one source and passes the gift flag to the base
 * Entry. OnGetParameterValue then uses the order entry when present, else the purchase history
 * entry, and does nothing when both are null. Both paths first copy same-named, same-typed values
 * through Map, then overwrite prices, quantities, discounts, description, item, sales rep and
 * discount reason from the source and from Transaction lookups.
 */
using System;
using System.Linq;

using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Receipt.Helpers;
using SelneRia.POS.Receipt.Models.ReceiptData.Parameter.Enums;

namespace SelneRia.POS.Receipt.Models.ReceiptData.Parameter.Reprint
{
    class ReprintEntry : Entry
    {
        /// <summary>
        /// Store Order Entry of reprint receipt
        /// </summary>
        readonly IOrderEntry orderEntry;

        /// <summary>
        /// Store Purchase History Entry of reprint receipt
        /// </summary>
        readonly IPurchaseHistoryEntry purchaseHistoryEntry;

        /// <summary>
        /// Create new instance of ReprintEntry with order entry source
        /// </summary>
        /// <param name="orderEntry">Input Order Entry</param>
        /// <param name="isGift">True if is gift receipt</param>
        public ReprintEntry(IOrderEntry orderEntry, bool isGift)
            : base(isGift)
        {
            this.orderEntry = orderEntry;
        }

        /// <summary>
        /// Create new instance of ReprintEntry with purchase history entry source
        /// </summary>
        /// <param name="purchaseHistoryEntry">Input Purchase History Entry</param>
        /// <param name="isGift">True if is gift receipt</param>
        public ReprintEntry(IPurchaseHistoryEntry purchaseHistoryEntry, bool isGift)
            : base(isGift)
        {
            this.purchaseHistoryEntry = purchaseHistoryEntry;
        }

        /// <summary>
        /// Get Order Entry source
        /// <para>Source is assigned in constructor</para>
        /// </summary>
        protected IOrderEntry OrderEntry
        {
            get { return this.orderEntry; }
        }

        /// <summary>
        /// Get Purchase History Entry source
        /// <para>Source is assigned in constructor</para>
        /// </summary>
        public IPurchaseHistoryEntry PurchaseHistoryEntry
        {
            get { return this.purchaseHistoryEntry; }
        }

        /// <summary>
        /// Handle when Getting parameter value
        /// </summary>
        protected override void OnGetParameterValue()
        {
            if (this.OrderEntry != null)
                this.GetFromOrderEntry();
            else if (this.PurchaseHistoryEntry != null)
                this.GetFromPurchaseHistory();           
        }

        /// <summary>
        /// Get parameter value from Order entry source
        /// </summary>
        void GetFromOrderEntry()
        {
            //Map with orderEntry
            this.Map(this.OrderEntry);
            // Stays 0.0 unless the combined quantity computed below exceeds 1, so a line with a
            // combined quantity of 1 gets a Quantity of 0.
            double dPrintQTY = 0.0;
            // Catalog item price captured here; it later values the purchased quantity in
            // ExtendedPricePurchased.
            decimal dBasePrice = this.OrderEntry.Item.Price;

            //Quantity RTD
            var dQuantityRTD = this.OrderEntry.QuantityOnOrder + this.OrderEntry.QuantityRTD;

            //Init Purchase value
            double dQuantityPurchased = 0.0;

            // Tax below receives the entry's Taxable value converted to decimal, not an amount
            // computed here.
            decimal iTax = (decimal)this.OrderEntry.Taxable;

            double iOnOrder = 0.0;
            double iRTD = 0.0;


            iOnOrder = this.OrderEntry.QuantityOnOrder;
            iRTD = this.OrderEntry.QuantityRTD;

            //Quantity already purchased from the last order history of this order
            var orderHistory = this.Transaction.OrderHistory_GetLastByOrderID(this.OrderEntry.OrderID);
            if (orderHistory != null)
            {
                // Only a purchase line of the same item whose Quantity equals this entry's
                // QuantityRTD counts; its quantity is treated as already purchased and taken off
                // iRTD. Example: QuantityOnOrder 2, QuantityRTD 3 and a matching line of 3 give
                // dQuantityRTD 5, iRTD 0 and dQuantityPurchased 3.
                var purHistoryItem = this.Transaction
                    .PurchaseHistoryEntry_GetCollectionByTransactionNumber(orderHistory.TransactionNumber)
                    .FirstOrDefault(a => a.ItemID == this.OrderEntry.ItemID
                    && a.Quantity == this.OrderEntry.QuantityRTD);

                if (purHistoryItem != null)
                {
                    dQuantityPurchased = purHistoryItem.Quantity;
                    iRTD -= dQuantityPurchased;
                }
            }

            //NOTE: When all order entry purchased, make RTD and Onorder by 0
            if (dQuantityRTD == dQuantityPurchased)
            {
                // When the purchased quantity equals the combined quantity, both remaining
                // quantities are zeroed: QuantityOnOrder 0, QuantityRTD 3 and a matching purchase
                // of 3 give 3 == 3, so both become 0, while in the example above 5 differs from 3
                // and QuantityOnOrder stays 2.
                iOnOrder = 0;
                iRTD = 0;
            }

            if (dQuantityRTD > 1)
                dPrintQTY = dQuantityRTD;

            // First discount, from the catalog price down to the entry price; it is overwritten
            // further down when FullPrice exceeds Price, e.g. Item.Price 10, FullPrice 9 and Price
            // 8 give 2 here and 1 in the end.
            if (this.OrderEntry.Item.Price > this.OrderEntry.Price)
            {
                decimal iDis = this.OrderEntry.Item.Price - this.OrderEntry.Price;
                this.Discount = iDis;
                this.ExtendedDiscount = iDis;
                this.ExtendedDiscountNegative = -iDis;
                this.DiscountNegative = -iDis;
            }

            // The additional description is appended to the item description unless the item
            // description already contains it, in which case it is removed instead: "Shirt Blue"
            // with "Blue" becomes "Shirt " rather than "Shirt BlueBlue".
            string sAdditionalDescription = this.Transaction.Item_GetAdditionalDescription(
                this.OrderEntry,
                this.OrderEntry.Item);

            string sDescription = this.OrderEntry.Item.Description + sAdditionalDescription;
            if(!string.IsNullOrWhiteSpace(this.OrderEntry.Item.Description) 
                 && !string.IsNullOrWhiteSpace(sAdditionalDescription)
                 && this.OrderEntry.Item.Description.Contains(sAdditionalDescription))
            {
                sDescription = this.OrderEntry.Item.Description.Replace(sAdditionalDescription, string.Empty);
            }

            this.Description = sDescription;
            this.ItemLookupCode = this.OrderEntry.Item.ItemLookupCode;
            // The item is built before its ItemType is read below.
            this.Item = new EntryItem(this.OrderEntry.Item);
            this.Item.Build();
            // Extended amounts use the combined quantity dQuantityRTD, not dPrintQTY: FullPrice 9
            // and Price 8 with a combined quantity of 5 give ExtendedPrice and ExtendedFullPrice
            // 45 and ExtendedBasePrice 40.
            this.ExtendedPrice = this.OrderEntry.FullPrice * (decimal)dQuantityRTD;
            if(Item.ItemType == ItemTypeEnum.itemtypeWeighed)
            {
                // Weighed items get a string formatted with the N specifier and Item.DecimalPoint
                // decimals in the current culture, e.g. 2.5 with DecimalPoint 3 gives 2.500 in an
                // en-US culture; other items keep the double.
                this.Quantity = dPrintQTY.ToString("N" + this.OrderEntry.Item.DecimalPoint.ToString());
            }
            else
            {
                this.Quantity = dPrintQTY;                 
            }
            this.Price = this.OrderEntry.FullPrice;
            // Overrides the catalog-based discount above whenever FullPrice is above Price;
            // otherwise any earlier discount values stay.
            if (this.OrderEntry.Price < this.OrderEntry.FullPrice)
            {
                decimal iDiscount = this.OrderEntry.FullPrice - this.OrderEntry.Price;
                this.Discount = iDiscount;
                this.ExtendedDiscount = iDiscount;

                this.ExtendedDiscountNegative = -iDiscount;
                this.DiscountNegative = -iDiscount;
            }
            this.FullPrice = this.OrderEntry.FullPrice;
            this.ExtendedFullPrice = this.OrderEntry.FullPrice * (decimal)dQuantityRTD;
            this.ExtendedBasePrice = this.OrderEntry.Price * (decimal)dQuantityRTD;
            this.WeightFromScale = 0;
            this.Taxable = this.OrderEntry.Taxable;
            this.QuantityOnOrder = iOnOrder;
            this.QuantityRTD = iRTD;
            this.QuantityPurchased = dQuantityPurchased;
            this.Tax = iTax;
            // Values the purchased quantity at the catalog price captured at the start, e.g. 10 ×
            // 3 = 30.
            this.ExtendedPricePurchased = dBasePrice * (decimal)dQuantityPurchased;
            this.ExtendedDiscountPurchased = 0;
            if(this.OrderEntry.SalesRep != null)
            {
                var salesrep = new EntrySalesrep(this.OrderEntry.SalesRep);
                salesrep.Build();
                this.SalesRep = salesrep;
            }
            else
            {
                // An empty sales rep stands in for null, so SalesRep is always set after this
                // path.
                this.SalesRep = new EntrySalesrep();
            }

            // Discount Reason Object
            if(this.OrderEntry.DiscountReasonCode != null)
            {
                EntryReason reasonDiscount = new EntryReason();
                // Code comes from the reason code's ToString and Type is a direct cast of its
                // numeric ID to ReasonEnum; with no reason code ReasonDiscount is left as it was.
                reasonDiscount.Code = this.OrderEntry.DiscountReasonCode.ToString();
                reasonDiscount.Description = this.OrderEntry.DiscountReasonCode.Description;
                reasonDiscount.Type = (Enums.ReasonEnum)this.OrderEntry.DiscountReasonCode.ID;
                this.ReasonDiscount = reasonDiscount;
            }
        }

        /// <summary>
        /// Get parameter value from purchase value source
        /// </summary>
        void GetFromPurchaseHistory()
        {
            //Map with PurchaseHistoryEntry
            this.Map(this.PurchaseHistoryEntry);
            // The item is built from the source item before the null check below; Description and
            // ItemLookupCode are then copied over the built values when the source item exists.
            this.Item = new EntryItem(this.PurchaseHistoryEntry.Item);
            this.Item.Build();
            if (this.PurchaseHistoryEntry.Item != null)
            {
                this.Item.Description = this.PurchaseHistoryEntry.Item.Description;
                this.Item.ItemLookupCode = this.PurchaseHistoryEntry.Item.ItemLookupCode;
            }

            // Same description rule as the order-entry path: append the additional text unless the
            // item description already contains it, in which case strip it.
            string sAdditionalDescription = this.Transaction.Item_GetAdditionalDescription(
                this.PurchaseHistoryEntry,
                this.PurchaseHistoryEntry.Item);

            string sDescription = this.PurchaseHistoryEntry.Item.Description + sAdditionalDescription;
            if (!string.IsNullOrWhiteSpace(this.PurchaseHistoryEntry.Item.Description)
                 && !string.IsNullOrWhiteSpace(sAdditionalDescription)
                 && this.PurchaseHistoryEntry.Item.Description.Contains(sAdditionalDescription))
            {
                sDescription = this.PurchaseHistoryEntry.Item.Description.Replace(sAdditionalDescription, string.Empty);
            }

            this.Description = sDescription;
            this.ItemLookupCode = this.PurchaseHistoryEntry.Item.ItemLookupCode;
            // The discount here is only the catalog price minus the sold price; FullPrice below is
            // set to the sold Price, not the catalog price.
            if (this.PurchaseHistoryEntry.Item.Price > this.PurchaseHistoryEntry.Price)
            {
                decimal iDiscount = this.PurchaseHistoryEntry.Item.Price - this.PurchaseHistoryEntry.Price;
                this.Discount = iDiscount;
                this.ExtendedDiscount = iDiscount;
                this.ExtendedDiscountNegative = decimal.MinusOne*iDiscount;
                this.DiscountNegative = -iDiscount;
            }
            this.ExtendedPrice = this.PurchaseHistoryEntry.Price * (decimal)this.PurchaseHistoryEntry.Quantity;
            // Non-weighed quantities use the plain ToString of the double in the current culture;
            // weighed items switch to N formatting with Item.DecimalPoint decimals.
            double dQuantity = this.PurchaseHistoryEntry.Quantity;
            String sQuantity = dQuantity.ToString();
            if(Item.ItemType == ItemTypeEnum.itemtypeWeighed)
            {
                dQuantity = this.PurchaseHistoryEntry.Quantity;
                sQuantity = dQuantity.ToString("N" + this.PurchaseHistoryEntry.Item.DecimalPoint.ToString());
            }
            this.Quantity = sQuantity;
            this.Price = this.PurchaseHistoryEntry.Price;
            this.FullPrice = this.PurchaseHistoryEntry.Price;
            // Both extended full and base prices are Price times Quantity, so they equal
            // ExtendedPrice on this path.
            this.ExtendedFullPrice = this.PurchaseHistoryEntry.Price * (decimal)this.PurchaseHistoryEntry.Quantity;
            this.ExtendedBasePrice = this.PurchaseHistoryEntry.Price * (decimal)this.PurchaseHistoryEntry.Quantity;
            this.WeightFromScale = 0;
            // Taxable and Tax both carry SalesTax, the first converted to double.
            this.Taxable = (double)this.PurchaseHistoryEntry.SalesTax;
            // Quantities are copied as recorded; unlike the order-entry path, nothing is
            // subtracted or zeroed.
            this.QuantityOnOrder = this.PurchaseHistoryEntry.QuantityOnOrder;
            this.QuantityRTD = this.PurchaseHistoryEntry.QuantityRTD;
            this.QuantityPurchased = this.PurchaseHistoryEntry.Quantity;
            this.Tax = this.PurchaseHistoryEntry.SalesTax;
            this.ExtendedDiscountPurchased = 0;
            // Reads the field directly; it holds the same value that PurchaseHistoryEntry returns.
            if(this.purchaseHistoryEntry.SalesRep != null)
            {
                var salesrep = new EntrySalesrep(this.purchaseHistoryEntry.SalesRep);
                salesrep.Build();
                this.SalesRep = salesrep;
            }
            else
            {
                this.SalesRep = new EntrySalesrep();
            }

            // Discount Reason Object
            if (this.PurchaseHistoryEntry.DiscountReasonCode != null)
            {
                EntryReason reasonDiscount = new EntryReason();
                reasonDiscount.Code = this.PurchaseHistoryEntry.DiscountReasonCode.ToString();
                reasonDiscount.Description = this.PurchaseHistoryEntry.DiscountReasonCode.Description;
                reasonDiscount.Type = (Enums.ReasonEnum)this.PurchaseHistoryEntry.DiscountReasonCode.ID;
                this.ReasonDiscount = reasonDiscount;
            }
        }
    }
}
