/*
 * Cacheable quantity discount definition: up to four tiers, each a quantity with a price and A, B
 * and C price variants. It also holds a matching set of percent-off values, a Type, a
 * DiscountOddItems flag, and both ID and HQID.
 */
namespace SelneRia.POS.Core.Shared.Contracts.Models
{
    using System.ComponentModel;
    using BaseClasses;
    using Enumerations;
    using MetaData;

    [InterfaceMetadata("IQuantityDiscount", "IQuantityDiscount", "8613b6e6-aa47-4e90-85c7-fa9ebe5519e4",
        true, false, "Model")]
    public interface IQuantityDiscount : ICacheableModel
    {
        string Description { get; set; }
        int HQID { get; set; }
        int ID { get; set; }
        bool DiscountOddItems { get; set; }
        /// <summary>
        /// Tiers are fixed properties numbered 1 to 4, not a list, so adding a tier changes the
        /// contract for every implementer.
        /// </summary>
        double Quantity1 { get; set; }
        decimal Price1 { get; set; }
        decimal Price1A { get; set; }
        decimal Price1B { get; set; }
        decimal Price1C { get; set; }
        double Quantity2 { get; set; }
        decimal Price2 { get; set; }
        decimal Price2A { get; set; }
        decimal Price2B { get; set; }
        decimal Price2C { get; set; }
        double Quantity3 { get; set; }
        decimal Price3 { get; set; }
        decimal Price3A { get; set; }
        decimal Price3B { get; set; }
        decimal Price3C { get; set; }
        double Quantity4 { get; set; }
        decimal Price4 { get; set; }
        decimal Price4A { get; set; }
        decimal Price4B { get; set; }
        decimal Price4C { get; set; }
        /// <summary>
        /// Type is kept alongside both the price and percent-off sets; no rule here links it to
        /// either.
        /// </summary>
        QuantityDiscountType Type { get; set; }
        /// <summary>
        /// Percent-off values are double, while the tier prices above are decimal, so combining
        /// them needs an explicit conversion.
        /// </summary>
        double PercentOffPrice1 { get; set; }
        double PercentOffPrice1A { get; set; }
        double PercentOffPrice1B { get; set; }
        double PercentOffPrice1C { get; set; }
        double PercentOffPrice2 { get; set; }
        double PercentOffPrice2A { get; set; }
        double PercentOffPrice2B { get; set; }
        double PercentOffPrice2C { get; set; }
        double PercentOffPrice3 { get; set; }
        double PercentOffPrice3A { get; set; }
        double PercentOffPrice3B { get; set; }
        double PercentOffPrice3C { get; set; }
        double PercentOffPrice4 { get; set; }
        double PercentOffPrice4A { get; set; }
        double PercentOffPrice4B { get; set; }
        double PercentOffPrice4C { get; set; }
    }
}
