/*
 * Quantity discount record keyed by ID, with four tiers. Each tier has a quantity threshold, four
 * fixed prices (plain, A, B, C) and four matching percent-off values, giving 16 price fields and
 * 16 percent fields in all. The class holds every set side by side and contains no logic choosing
 * among them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using MELDADEX.Central.Models.Enums;
using MELDADEX.Central.Models.Interface;

namespace MELDADEX.Central.Models.Item
{
    public class QuantityDiscountModel : SynchronizableModel, IEntityStoreGroupAssociatedStores
    {
        public string Description { get; set; }
        public int HQID { get; set; }
        [Key]
        public int ID { get; set; }

        public bool DiscountOddItems { get; set; }
        /// <summary>
        /// Quantities are double while prices are decimal, so a tier's quantity and price cannot be
        /// compared or multiplied without an explicit conversion.
        /// </summary>
        public double Quantity1 { get; set; }
        public decimal Price1 { get; set; }
        public decimal Price1A { get; set; }
        public decimal Price1B { get; set; }
        public decimal Price1C { get; set; }
        public double Quantity2 { get; set; }
        public decimal Price2 { get; set; }
        public decimal Price2A { get; set; }
        public decimal Price2B { get; set; }
        public decimal Price2C { get; set; }
        public double Quantity3 { get; set; }
        public decimal Price3 { get; set; }
        public decimal Price3A { get; set; }
        public decimal Price3B { get; set; }
        public decimal Price3C { get; set; }
        public double Quantity4 { get; set; }
        public decimal Price4 { get; set; }
        public decimal Price4A { get; set; }
        public decimal Price4B { get; set; }
        public decimal Price4C { get; set; }
        /// <summary>
        /// Type is stored on its own; setting it does not clear or change any price or percent-off
        /// field.
        /// </summary>
        public QuantityDiscountType Type { get; set; }
        /// <summary>
        /// The percent-off fields match the price fields name for name, so PercentOffPrice2B sits
        /// beside Price2B. They are double, not decimal.
        /// </summary>
        public double PercentOffPrice1 { get; set; }
        public double PercentOffPrice1A { get; set; }
        public double PercentOffPrice1B { get; set; }
        public double PercentOffPrice1C { get; set; }
        public double PercentOffPrice2 { get; set; }
        public double PercentOffPrice2A { get; set; }
        public double PercentOffPrice2B { get; set; }
        public double PercentOffPrice2C { get; set; }
        public double PercentOffPrice3 { get; set; }
        public double PercentOffPrice3A { get; set; }
        public double PercentOffPrice3B { get; set; }
        public double PercentOffPrice3C { get; set; }
        public double PercentOffPrice4 { get; set; }
        public double PercentOffPrice4A { get; set; }
        public double PercentOffPrice4B { get; set; }
        public double PercentOffPrice4C { get; set; }

        bool IEntityStoreGroupAssociatedStores.IsPrimaryEntity
        {
            get { return true; }
        }

        Func<IEnumerable<int>> IEntityStoreGroupAssociatedStores.Stores { get; set; }
    }
}
