/*
 * Stores one quantity discount definition as four numbered tiers plus a Type. Each tier holds a
 * quantity, a base price, lettered A, B and C prices, and matching percent-off values for the base
 * and each letter. Every member is a plain auto-property and none computes a discounted price.
 * ItemModel reads only Type, to decide whether an item uses a mix and match, matrix or pricing
 * table discount.
 */
namespace SelneRia.POS.Models.Transaction
{
    using SelneRia.POS.Core.Shared.BaseClasses;
    using SelneRia.POS.Core.Shared.Contracts.Models;
    using SelneRia.POS.Core.Shared.Enumerations;
    using System;
    using System.ComponentModel.DataAnnotations;

    /// <summary>
    /// Summary description for QuantityDiscountModel.
    /// </summary>
    public class QuantityDiscountModel : CacheableModelBase, IQuantityDiscount
    {
        #region IQuantityDiscount Members

        public string Description
        {
            get;
            set;
        }

        public int HQID
        {
            get;
            set;
        }

        /// <summary>
        /// ID is the key for the definition; HQID is stored beside it with no rule here linking the
        /// two.
        /// </summary>
        [Key]
        public int ID
        {
            get;
            set;
        }

        public bool DiscountOddItems
        {
            get;
            set;
        }

        /// <summary>
        /// Tier fields follow one pattern numbered 1 to 4: QuantityN, PriceN, PriceNA, PriceNB and
        /// PriceNC, with PercentOffPriceN and its A, B and C forms declared further down.
        /// </summary>
        public double Quantity1
        {
            get;
            set;
        }

        public decimal Price1
        {
            get;
            set;
        }

        public decimal Price1A
        {
            get;
            set;
        }

        public decimal Price1B
        {
            get;
            set;
        }

        public decimal Price1C
        {
            get;
            set;
        }

        public double Quantity2
        {
            get;
            set;
        }

        public decimal Price2
        {
            get;
            set;
        }

        public decimal Price2A
        {
            get;
            set;
        }

        public decimal Price2B
        {
            get;
            set;
        }

        public decimal Price2C
        {
            get;
            set;
        }

        public double Quantity3
        {
            get;
            set;
        }

        public decimal Price3
        {
            get;
            set;
        }

        public decimal Price3A
        {
            get;
            set;
        }

        public decimal Price3B
        {
            get;
            set;
        }

        public decimal Price3C
        {
            get;
            set;
        }

        public double Quantity4
        {
            get;
            set;
        }

        public decimal Price4
        {
            get;
            set;
        }

        public decimal Price4A
        {
            get;
            set;
        }

        public decimal Price4B
        {
            get;
            set;
        }

        public decimal Price4C
        {
            get;
            set;
        }

        /// <summary>
        /// Type is the only member ItemModel inspects: MixMatch, Matrix and PricingTable make
        /// IsMixMatchOrPricingTableQuantityDiscountItem true.
        /// </summary>
        public QuantityDiscountType Type
        {
            get;
            set;
        }

        /// <summary>
        /// Percent-off values are double while the prices are decimal, so arithmetic mixing the two
        /// needs an explicit conversion.
        /// </summary>
        public double PercentOffPrice1
        {
            get;
            set;
        }

        public double PercentOffPrice1A
        {
            get;
            set;
        }

        public double PercentOffPrice1B
        {
            get;
            set;
        }

        public double PercentOffPrice1C
        {
            get;
            set;
        }

        public double PercentOffPrice2
        {
            get;
            set;
        }

        public double PercentOffPrice2A
        {
            get;
            set;
        }

        public double PercentOffPrice2B
        {
            get;
            set;
        }

        public double PercentOffPrice2C
        {
            get;
            set;
        }

        public double PercentOffPrice3
        {
            get;
            set;
        }

        public double PercentOffPrice3A
        {
            get;
            set;
        }

        public double PercentOffPrice3B
        {
            get;
            set;
        }

        public double PercentOffPrice3C
        {
            get;
            set;
        }

        public double PercentOffPrice4
        {
            get;
            set;
        }

        public double PercentOffPrice4A
        {
            get;
            set;
        }

        public double PercentOffPrice4B
        {
            get;
            set;
        }

        public double PercentOffPrice4C
        {
            get;
            set;
        }

        #endregion
    }
}
