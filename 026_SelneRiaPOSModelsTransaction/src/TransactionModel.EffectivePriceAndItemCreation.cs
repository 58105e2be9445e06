/*
 * Works out the unit price a transaction line should charge, and builds new transaction lines
 * around that price. The pricing method first gathers candidate prices: regular, customer price
 * level, mix-and-match, buydown, scheduled sale, customer percentage, forced and
 * quantity-discount. It drops the absent ones, then picks one by the price calculation rule and
 * returns the price with the source that explains it. The creation overloads copy item data into a
 * new TransactionItemModel and set its quantity. They refuse some quantity cases by returning
 * null, apply either a computed or a supplied price, and finish by recalculating sales tax. The
 * buydown check reads the transaction's current lines, so a price can depend on which lines were
 * added before it.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Models.Transaction.Factories;
using System.ComponentModel.Composition;
using SelneRia.POS.Core.Shared.Extensions;
using System.Collections.ObjectModel;
using System.ComponentModel;

using SelneRia.POS.Resources;
using System.IO.Compression;
using System.Xml.Serialization;
using SelneRia.POS.Core.Shared.Services;
using SelneRia.POS.Core.Shared.Enumerations;
using System.Windows.Threading;

namespace SelneRia.POS.Models.Transaction
{
    /// <summary>
    /// The container for a transaction.
    /// </summary>
    public partial class TransactionModel : BaseModel, ITransaction
    {
        #region Item_GetEffectivePrice_Process

        /// <summary>
        /// Returns the chosen unit price and its PriceSource. defaultPrice replaces item.Price as
        /// the regular price. currentSetPrice and qtyDiscountPrice enter as extra candidates only
        /// when supplied. The two flags can switch off the mix-and-match and customer-percentage
        /// candidates. The method reads Customer, Configuration, Transaction_DiscountMethod and the
        /// current line collection, and may set item.IsCustomerDiscount.
        /// </summary>
        private Tuple<decimal, PriceSource> Item_GetEffectivePrice_Process(IItem item, PriceCalculationRule calculationRule = PriceCalculationRule.Default, decimal? defaultPrice = null, bool canApplyMMDiscount = true, bool canApplyCustomerCurrentDiscount = true, decimal? currentSetPrice = null, decimal? qtyDiscountPrice = null)
        {
            // Stays 0, with source Normal, unless a calculation rule below assigns it. That
            // happens only when an IConfiguration is registered and the rule has a case here.
            decimal salePrice = 0;
            decimal regularPrice = item.Price;

            //In pricing update mode default price is assigned to new price
            if (defaultPrice != null)
                regularPrice = defaultPrice.Value;
            // Sales-discount items keep three decimals and other items use the global price
            // rounding. Midpoint values round away from zero, so 2.345 at two decimals becomes
            // 2.35.
            var round = item.ItemType == ItemType.SalesDiscount ? 3 : GlobalParameters.PriceDecimalRound;
            regularPrice = Math.Round(regularPrice, round, MidpointRounding.AwayFromZero);

            // Each candidate stays null when it does not apply, and null candidates are ignored
            // when the lowest price is chosen.
            decimal? mixMatchPrice = null;
            decimal? priceLevelPrice = null;
            decimal? customerDiscountPrice = null;
            decimal? buydownPrice = null;
            decimal? scheduledPrice = null;

            // Shared by the price-level and mix-and-match candidates, so whichever switch runs
            // last decides the source reported for both.
            PriceSource priceLevelSource = PriceSource.PriceLevelDefault;
            PriceSource salePriceSource = PriceSource.Normal;

            if (item.BuydownPrice > 0 && item.BuydownQuantity > 0)
            {
                // Counts the units of this lookup code already sold at the buydown price. With
                // BuydownQuantity 3 and such lines totalling 2 units, 2 < 3, so the buydown price
                // is still offered; at 3 units it is not.
                var buydownItemsCount = TransactionItemCollection.Where(x => x.PriceSource == PriceSource.BuydownPrice && x.ItemLookupCode == item.ItemLookupCode).Sum(x => x.Quantity);

                // check if the buydown quantity is reached. if yes, apply the normal price or discount price
                if (buydownItemsCount < item.BuydownQuantity)
                    buydownPrice = item.BuydownPrice;
            }

            if (Customer != null)
            {
                if (Customer.PriceLevel != PriceLevel.None)
                {
                    // A level price of zero on the item counts as not set, so the candidate
                    // becomes null instead of a zero price.
                    switch (Customer.PriceLevel)
                    {
                        case PriceLevel.PriceLevelA:
                            priceLevelPrice = (item.PriceA != 0 ? item.PriceA : (decimal?)null);
                            priceLevelSource = PriceSource.PriceLevelA;
                            break;
                        case PriceLevel.PriceLevelB:
                            priceLevelPrice = (item.PriceB != 0 ? item.PriceB : (decimal?)null);
                            priceLevelSource = PriceSource.PriceLevelB;
                            break;
                        case PriceLevel.PriceLevelC:
                            priceLevelPrice = (item.PriceC != 0 ? item.PriceC : (decimal?)null);
                            priceLevelSource = PriceSource.PriceLevelC;
                            break;
                    }

                    // For mix-and-match or pricing-table quantity items, the level's discount
                    // price becomes a candidate. In this customer branch the plain price-level
                    // candidate is kept alongside it.
                    if (item.IsMixMatchOrPricingTableQuantityDiscountItem && canApplyMMDiscount)
                    {
                        switch (Customer.PriceLevel)
                        {
                            case PriceLevel.PriceLevelA:
                                mixMatchPrice = (item.PriceDiscountA != 0 ? item.PriceDiscountA : (decimal?)null);
                                priceLevelSource = PriceSource.PriceLevelA;
                                break;
                            case PriceLevel.PriceLevelB:
                                mixMatchPrice = (item.PriceDiscountB != 0 ? item.PriceDiscountB : (decimal?)null);
                                priceLevelSource = PriceSource.PriceLevelB;
                                break;
                            case PriceLevel.PriceLevelC:
                                mixMatchPrice = (item.PriceDiscountC != 0 ? item.PriceDiscountC : (decimal?)null);
                                priceLevelSource = PriceSource.PriceLevelC;
                                break;
                        }
                    }
                }

                // The customer percentage applies only when all four hold: it is positive, it
                // overrides the transaction discount, it is allowed for this item, and the caller
                // has not switched it off.
                if ((Customer.CurrentDiscount > 0 && Customer.IsOverridedTransactionDiscount && CanCustomerApplyDiscount(item)) && canApplyCustomerCurrentDiscount)
                {
                    // Computed from item.Price, not from defaultPrice, and rounded like the
                    // regular price. The fraction taken off is CurrentDiscount divided by 100.
                    customerDiscountPrice = item.Price - (item.Price * (decimal)(Customer.CurrentDiscount / 100));
                    customerDiscountPrice = Math.Round(customerDiscountPrice.Value, GlobalParameters.PriceDecimalRound, MidpointRounding.AwayFromZero);

                    // The same percentage is taken off the other candidates without rounding. A
                    // null candidate stays null through the nullable arithmetic.
                    priceLevelPrice = priceLevelPrice - (priceLevelPrice * (decimal)(Customer.CurrentDiscount / 100));
                    mixMatchPrice = mixMatchPrice - (mixMatchPrice * (decimal)(Customer.CurrentDiscount / 100));
                    if (buydownPrice != null)
                        buydownPrice = buydownPrice - (buydownPrice * (decimal)(Customer.CurrentDiscount / 100));
                }
            }
            else
            {
                // Without a customer, the register's default price level chooses the level prices,
                // with the same zero-means-absent rule.
                switch (Configuration.Register.DefaultPriceLevel)
                {
                    case PriceLevel.PriceLevelA:
                        priceLevelPrice = (item.PriceA != 0 ? item.PriceA : (decimal?)null);
                        priceLevelSource = PriceSource.PriceLevelA;
                        break;
                    case PriceLevel.PriceLevelB:
                        priceLevelPrice = (item.PriceB != 0 ? item.PriceB : (decimal?)null);
                        priceLevelSource = PriceSource.PriceLevelB;
                        break;
                    case PriceLevel.PriceLevelC:
                        priceLevelPrice = (item.PriceC != 0 ? item.PriceC : (decimal?)null);
                        priceLevelSource = PriceSource.PriceLevelC;
                        break;
                }

                if (item.IsMixMatchOrPricingTableQuantityDiscountItem && canApplyMMDiscount)
                {
                    // Unlike the customer branch, the plain price-level candidate is cleared here,
                    // so only the mix-and-match price represents the level.
                    priceLevelPrice = null;
                    switch (Configuration.Register.DefaultPriceLevel)
                    {
                        case PriceLevel.PriceLevelA:
                            mixMatchPrice = (item.PriceDiscountA != 0 ? item.PriceDiscountA : (decimal?)null);
                            priceLevelSource = PriceSource.PriceLevelA;
                            break;
                        case PriceLevel.PriceLevelB:
                            mixMatchPrice = (item.PriceDiscountB != 0 ? item.PriceDiscountB : (decimal?)null);
                            priceLevelSource = PriceSource.PriceLevelB;
                            break;
                        case PriceLevel.PriceLevelC:
                            mixMatchPrice = (item.PriceDiscountC != 0 ? item.PriceDiscountC : (decimal?)null);
                            priceLevelSource = PriceSource.PriceLevelC;
                            break;
                    }
                }
            }

            // A transaction-wide price-level discount runs after the customer and register
            // choices, and overrides their price-level candidate and source.
            if (Transaction_DiscountMethod != null
                && Transaction_DiscountMethod.IsPriceLevelDiscount)
            {

                switch (Transaction_DiscountMethod.DiscountType)
                {
                    case TransactionDiscountType.PriceLevelADiscount:
                        priceLevelPrice = (item.PriceA != 0 ? item.PriceA : (decimal?)null);
                        priceLevelSource = PriceSource.PriceLevelA;
                        break;
                    case TransactionDiscountType.PriceLevelBDiscount:
                        priceLevelPrice = (item.PriceB != 0 ? item.PriceB : (decimal?)null);
                        priceLevelSource = PriceSource.PriceLevelB;
                        break;
                    case TransactionDiscountType.PriceLevelCDiscount:
                        priceLevelPrice = (item.PriceC != 0 ? item.PriceC : (decimal?)null);
                        priceLevelSource = PriceSource.PriceLevelC;
                        break;
                }
                if (item.IsMixMatchOrPricingTableQuantityDiscountItem && canApplyMMDiscount)
                {
                    priceLevelPrice = null;
                    switch (Transaction_DiscountMethod.DiscountType)
                    {
                        case TransactionDiscountType.PriceLevelADiscount:
                            // Here the discount price is taken as is, so a zero PriceDiscount
                            // value stays a zero candidate rather than null. If a price-level
                            // source then wins with 0, the zero check further down falls back to
                            // the regular price.
                            mixMatchPrice = (item.PriceDiscountA);
                            priceLevelSource = PriceSource.PriceLevelA;
                            break;
                        case TransactionDiscountType.PriceLevelBDiscount:
                            mixMatchPrice = (item.PriceDiscountB);
                            priceLevelSource = PriceSource.PriceLevelB;
                            break;
                        case TransactionDiscountType.PriceLevelCDiscount:
                            mixMatchPrice = (item.PriceDiscountC);
                            priceLevelSource = PriceSource.PriceLevelC;
                            break;
                    }
                }
            }

            // if item doesn't scheduled with period check sceludling
            bool isScheduled = false;
            // Under EffectivePeriod, equal start and end dates mean a one-day sale on that
            // calendar date, and two missing dates mean no sale. Otherwise a missing bound is
            // open, and the end date is extended by one day, so an end date stored at midnight
            // still counts through that whole day.
            if (item.SaleType == SaleType.EffectivePeriod)
            {
                if (item.SaleStartDate != null &&
                    item.SaleEndDate != null && item.SaleStartDate == item.SaleEndDate)
                    isScheduled = item.SaleStartDate.Value.Date == DateTime.Now.Date;
                else if (item.SaleStartDate == null && item.SaleEndDate == null)
                    isScheduled = false;
                else if ((item.SaleStartDate == null || item.SaleStartDate <= DateTime.Now)
                    && (item.SaleEndDate == null || item.SaleEndDate.Value.AddDays(1) >= DateTime.Now))
                    isScheduled = true;
                else isScheduled = false;
            }
            else if (item.SaleType == SaleType.Schedule && item.SaleSchedule != null && item.SaleSchedule.ScheduleSegments != null)
            {
                // Any segment that covers the current weekday and time sets the sale price.
                // StartDay is compared after subtracting 1 against DayOfWeek, where Sunday is 0.
                // StartDay 2 and EndDay 6 pass for DayOfWeek 1 through 5, since 2 - 1 <= day and 6
                // > day. Times must fall strictly between start and end.
                foreach (var scheduledPeriod in item.SaleSchedule.ScheduleSegments)
                {
                    if (scheduledPeriod.StartDay - 1 <= (short)DateTime.Now.DayOfWeek &&
                      scheduledPeriod.EndDay > (short)DateTime.Now.DayOfWeek &&
                     scheduledPeriod.StartTime.TimeOfDay < DateTime.Now.TimeOfDay &&
                     scheduledPeriod.EndTime.TimeOfDay > DateTime.Now.TimeOfDay)
                    {
                        scheduledPrice = item.SalePrice;
                    }

                }
            }

            // An EffectivePeriod match yields the same item.SalePrice as a schedule match.
            if (isScheduled)
                scheduledPrice = item.SalePrice;

            // The mix-and-match candidate carries the price-level source, so a winning
            // mix-and-match price is reported as the level's source, not as a separate source of
            // its own.
            var tupePrice1 = new Tuple<decimal?, PriceSource>(regularPrice, PriceSource.Normal);
            var tupleCustomer = new Tuple<decimal?, PriceSource>(customerDiscountPrice, PriceSource.CustomerDiscount);
            var tuplePriceLevelDefault = new Tuple<decimal?, PriceSource>(priceLevelPrice, priceLevelSource);
            var tupleMixMatchPrice = new Tuple<decimal?, PriceSource>(mixMatchPrice, priceLevelSource);
            var tupleSalePrice = new Tuple<decimal?, PriceSource>(scheduledPrice, PriceSource.Schedule);
            var tupleBuydownPrice = new Tuple<decimal?, PriceSource>(buydownPrice, PriceSource.BuydownPrice);
            var tupleCurrentSetPrice = new Tuple<decimal?, PriceSource>(currentSetPrice, PriceSource.ItemForcedPrice);
            var tupleQtyDiscountPrice = new Tuple<decimal?, PriceSource>(qtyDiscountPrice, PriceSource.QuantityDiscount);

            // List order matters, because on a tie FirstOrDefault returns the earliest entry. A
            // regular price of 5.00 and a scheduled price of 5.00 report Normal, and a level price
            // equal to a buydown price reports the level.
            var prices = new List<Tuple<decimal?, PriceSource>>() { tupePrice1, tuplePriceLevelDefault, tupleBuydownPrice, tupleSalePrice, tupleCustomer, tupleMixMatchPrice, tupleCurrentSetPrice, tupleQtyDiscountPrice };
            // The regular price is never null, so this always holds at least one entry.
            var discounts = prices.Where(x => x.Item1 != null);

            // Picks the smallest candidate value. For example, regular 10.00, level 9.00 and
            // buydown 8.50 give 8.50 with source BuydownPrice.
            var minPrice = discounts.FirstOrDefault(t => t.Item1 == discounts.OrderBy(t1 => t1.Item1).Min(t1 => t1.Item1));
            decimal priceValue = 0;
            if (minPrice != null)
            {
                priceValue = minPrice.Item1.Value;
            }
            else
            {
                priceValue = regularPrice;
                minPrice = new Tuple<decimal?, PriceSource>(priceValue, PriceSource.Normal);
            }

            // A Default rule argument is replaced by the configured rule. A rule with no case in
            // the switch leaves the price at 0 with source Normal.
            if (serviceProvider.IsRegistered(typeof(IConfiguration)))
            {
                var cfg = (IConfiguration)serviceProvider.GetService(typeof(IConfiguration));
                if (calculationRule == PriceCalculationRule.Default)
                    calculationRule = cfg.PriceCalculationRule;

                switch (calculationRule)
                {
                    case PriceCalculationRule.LowestPrice:
                        salePrice = priceValue;
                        salePriceSource = minPrice.Item2;
                        break;
                    // Prefers a mix-and-match price, then the price-level price, and only then the
                    // lowest candidate.
                    case PriceCalculationRule.PreferPriceLevelOverQtyPrice:
                        if (mixMatchPrice != null && mixMatchPrice != null)
                        {
                            salePrice = mixMatchPrice.Value;
                            salePriceSource = priceLevelSource;
                            break;
                        }
                        else if (priceLevelPrice != null)
                        {
                            salePrice = priceLevelPrice.Value;
                            salePriceSource = priceLevelSource;
                            break;
                        }

                        salePrice = priceValue;
                        salePriceSource = minPrice.Item2;
                        break;
                    // Walks a fixed order: mix-and-match, the supplied quantity-discount price,
                    // price level (reported as PriceLevelDefault), scheduled, buydown, then
                    // regular. Customer-percentage and forced prices are not consulted under this
                    // rule.
                    case PriceCalculationRule.PreferQtyPriceOverPriceLevel:
                        if (mixMatchPrice != null && mixMatchPrice != null)
                        {
                            salePrice = mixMatchPrice.Value;
                            salePriceSource = priceLevelSource;
                        }
                        else if (qtyDiscountPrice != null && qtyDiscountPrice != null)
                        {
                            salePrice = qtyDiscountPrice.Value;
                            salePriceSource = PriceSource.QuantityDiscount;
                        }
                        else if (mixMatchPrice != null && mixMatchPrice != null)
                        {
                            salePrice = mixMatchPrice.Value;
                            salePriceSource = priceLevelSource;
                        }
                        else if (priceLevelPrice != null)
                        {
                            salePrice = priceLevelPrice.Value;
                            salePriceSource = PriceSource.PriceLevelDefault;
                        }
                        else if (scheduledPrice != null)
                        {
                            salePrice = scheduledPrice.Value;
                            salePriceSource = PriceSource.Schedule;
                        }
                        else if (buydownPrice != null)
                        {
                            salePrice = buydownPrice.Value;
                            salePriceSource = PriceSource.BuydownPrice;
                        }
                        else
                        {
                            salePrice = regularPrice;
                            salePriceSource = PriceSource.Normal;
                        }
                        break;
                }
            }

            // A price-level source with a 0 price means the level gave no usable price, so the
            // regular price is used instead. The customer percentage is then taken off it under
            // the same three customer conditions, without rounding and without checking
            // canApplyCustomerCurrentDiscount.
            if ((salePriceSource == PriceSource.PriceLevelDefault || salePriceSource == PriceSource.PriceLevelA
                || salePriceSource == PriceSource.PriceLevelB || salePriceSource == PriceSource.PriceLevelC) &&
                salePrice == 0)
            {
                salePrice = regularPrice;
                salePriceSource = PriceSource.Normal;

                if (Customer != null && Customer.CurrentDiscount > 0 && Customer.IsOverridedTransactionDiscount && CanCustomerApplyDiscount(item))
                {
                    salePrice -= salePrice * (decimal)(Customer.CurrentDiscount / 100);
                }
            }

            // change customer discount flag in TransactionItemCollectionView
            if (customerDiscountPrice != null
                && salePriceSource == PriceSource.CustomerDiscount)
                item.IsCustomerDiscount = true;

            // When the customer-discount candidate won, item.IsCustomerDiscount has just been set
            // on the item itself, not on a transaction line.
            return new Tuple<decimal, PriceSource>(salePrice, salePriceSource);
        }

        #endregion

        /// <summary>
        /// Looks the item up by lookup code through ItemFactory and hands it to the IItem overload,
        /// so the same quantity rules and possible null result apply.
        /// </summary>
        private ITransactionItem TransactionItem_Create(string ilc, double quantity = 1)
        {
            var item = ItemFactory.Instance.GetByILC(ilc);

            return TransactionItem_Create(item, quantity);
        }

        /// <summary>
        /// Create a basic transaction item of type TransactionItemModel
        /// </summary>
        public ITransactionItem TransactionItem_Create(IItem item, double quantity = 1)
        {
            // The new line copies identity, tax and description from the item and takes a fresh
            // key from GetCurrentKey. It reuses the transaction's reason codes or empty ones.
            // Quantity on hand is stock minus committed, for example 10 - 3 = 7.
            var transactionItem = new TransactionItemModel()
            {
                ID = item.ID,
                QuantityOnHand = item.Quantity - item.QuantityCommitted,
                ItemTax = item.ItemTax,
                ItemLookupCode = item.ItemLookupCode,
                OriginalItemLookupCode = item.ItemLookupCode,
                Description = item.Description,
                OriginalDescription = item.Description,
                Key = GetCurrentKey(),
                Comment = "",
                Item = item,
                SalesRep = SalesRep,
                ReturnReasonCode = this.Transaction_ReturnReasonCode ?? new ReasonCodeModel(),
                DiscountReasonCode = this.Transaction_DiscountReasonCode ?? new ReasonCodeModel(),
                TaxChangeReasonCode = this.Transaction_TaxChangeReasonCode ?? new ReasonCodeModel(),
                TaxEntryCollection = new ObservableCollectionEx<ITaxEntry>()
            };
            transactionItem.IsAssemblyItem = item.IsAssemblyItem;

            // A weight item given the default quantity 1 starts at 0 instead, unless it is a
            // random-weight item with even price. WeightEntering records the quantity actually
            // used.
            if (transactionItem.IsWeightItem)
            {
                if (quantity == 1 && !item.IsRandomWeightItemWithEvenPrice)
                {
                    transactionItem.SetItemQuantity(0, false);

                    quantity = 0;
                }
                else
                {
                    transactionItem.SetItemQuantity(quantity, false);
                }

                transactionItem.WeightEntering = quantity;
            }
            else
            {
                // Quantity 1 goes through SetItemQuantity with false, while any other quantity is
                // assigned to the property directly.
                if (quantity == 1)
                {
                    transactionItem.SetItemQuantity(quantity, false);
                }
                else
                {
                    transactionItem.Quantity = quantity;
                }
            }

            // Reached when the quantity came out 0 although a non-zero quantity was asked for. The
            // weight case that reset quantity to 0 also set the local to 0, so it does not match
            // here. Buy-X quantity-discount items are then refused with null.
            if (transactionItem.Quantity == 0 && transactionItem.Quantity != quantity)
            {
                if ((transactionItem.Item.QuantityDiscount != null && (transactionItem.Item.QuantityDiscount.Type == QuantityDiscountType.BuyXGetAmountOrPercentageDiscount
                    || transactionItem.Item.QuantityDiscount.Type == QuantityDiscountType.BuyXGetItemForFreeContinueDiscount))
                    || transactionItem.IsBuyXQuantityDiscountItem || transactionItem.IsBuyXQuantityDiscountPackItem)
                    return null;
            }

            // HP Weight AKA Gifts option, it means only one item can put in grid
            if (transactionItem.Quantity != 1 && (transactionItem.Item.ItemType == ItemType.Gift
                || transactionItem.Item.ItemType == ItemType.HPWeightItem))
                return null;

            // Gift and HP weight items with any quantity other than 1 have already returned null.
            // The price comes from Item_GetEffectivePrice, called with the underlying item only.
            var price = Item_GetEffectivePrice(transactionItem.Item);


            // The price is applied with false and then the source is recorded; a CustomerDiscount
            // source also flags the line.
            transactionItem.ChangeItemEffectivePrice(price.Item1, false);
            transactionItem.PriceSource = price.Item2;

            if (transactionItem.PriceSource == PriceSource.CustomerDiscount)
                transactionItem.IsCustomerDiscount = true;

            // before going to Calculate Sales Taxes, set an empty ObservableCollection
            transactionItem.TransactionSalesTaxCollection = new ObservableCollection<ITransactionSalesTax>();

            // The line returned to the caller is whatever TransactionItem_UpdateSalesTax gives
            // back.
            return TransactionItem_UpdateSalesTax((TransactionItemModel)transactionItem);
        }

        /// <summary>
        /// Create a basic transaction item of type TransactionItemModel
        /// </summary>
        private ITransactionItem TransactionItem_Create(IItem item, double quantity, decimal price, PriceSource priceSource)
        {
            // Builds the line like the public overload, but with a price and source supplied by
            // the caller, so no pricing is computed. It skips the weight-item handling, the
            // IsAssemblyItem copy, the null returns and the sales-tax list reset.
            var transactionItem = new TransactionItemModel()
            {
                ID = item.ID,
                QuantityOnHand = item.Quantity - item.QuantityCommitted,
                ItemTax = item.ItemTax,
                ItemLookupCode = item.ItemLookupCode,
                OriginalItemLookupCode = item.ItemLookupCode,
                Description = item.Description,
                OriginalDescription = item.Description,
                Key = GetCurrentKey(),
                Comment = "",
                Item = item,
                SalesRep = SalesRep,
                ReturnReasonCode = this.Transaction_ReturnReasonCode ?? new ReasonCodeModel(),
                DiscountReasonCode = this.Transaction_DiscountReasonCode ?? new ReasonCodeModel(),
                TaxChangeReasonCode = this.Transaction_TaxChangeReasonCode ?? new ReasonCodeModel(),
                TaxEntryCollection = new ObservableCollectionEx<ITaxEntry>()
            };

            // Quantity 1 uses the one-argument SetItemQuantity, and other quantities are assigned
            // directly.
            if (quantity == 1)
            {
                transactionItem.SetItemQuantity(quantity);
            }
            else
            {
                transactionItem.Quantity = quantity;
            }

            // The supplied price goes through the one-argument ChangeItemEffectivePrice. A
            // CustomerDiscount source flags the line, and sales tax is recalculated last.
            transactionItem.ChangeItemEffectivePrice(price);
            transactionItem.PriceSource = priceSource;

            if (transactionItem.PriceSource == PriceSource.CustomerDiscount)
                transactionItem.IsCustomerDiscount = true;

            return TransactionItem_UpdateSalesTax((TransactionItemModel)transactionItem);
        }
    }
}
