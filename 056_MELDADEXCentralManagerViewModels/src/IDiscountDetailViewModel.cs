/*
 * Declares the editable fields of a quantity discount detail view. It holds two mix-and-match
 * DataSets, a description, an odd-items flag and a discount Type, plus four tiers. Each tier has a
 * quantity, a base price, A, B and C prices, and a matching set of percent-off values.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Threading.Tasks;
using MELDADEX.Central.Models;
using MELDADEX.Central.Models.Enums;
using MELDADEX.Central.Manager.ViewModels.Enums;

namespace MELDADEX.Central.Manager.ViewModels
{
    /// <summary>
    /// TODO
    /// </summary>
    public interface IDiscountDetailViewModel
    {
        DataSet dsMixAndMatchPercentOff { get; set; }
        DataSet dsMixAndMatchUnitPrice { get; set; }
        string Description { get; set; }
        bool DiscountOddItems { get; set; }
        /// <summary>
        /// Quantities are double, so a tier can hold a fractional amount, while the prices beside
        /// them are decimal.
        /// </summary>
        double Quantity1 { get; set; }
        decimal Price1 { get; set; }
        decimal Price1A { get; set; }
        decimal Price1B { get; set; }
        decimal Price1C { get; set; }
        double Quantity2 { get; set; }
        decimal Price2 { get; set; }
        QuantityDiscountType Type { get; set; }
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
        /// Percent-off values follow the same naming as the prices, one for each of Price1 to
        /// Price4C, and are double rather than decimal.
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
