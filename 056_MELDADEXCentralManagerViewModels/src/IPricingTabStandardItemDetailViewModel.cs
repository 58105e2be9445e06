/*
 * Declares the pricing tab contract on top of IBaseToolbarViewModel and IBaseViewModel. It has
 * three price levels, MSRP, lower and upper bounds, a sale price with on-sale flags, an optional
 * sale period or schedule, and a buydown price and quantity.
 */
using System;
using MELDADEX.Central.Models;

namespace MELDADEX.Central.Manager.ViewModels
{
    public interface IPricingTabStandardItemDetailViewModel : IBaseToolbarViewModel, IBaseViewModel
    {
        decimal PriceA { get; set; }
        decimal PriceB { get; set; }
        decimal PriceC { get; set; }
        decimal MSRP { get; set; }
        decimal PriceLowerBound { get; set; }
        decimal PriceUpperBound { get; set; }
        decimal SalePrice { get; set; }
        bool IsItemOnSale { get; set; }
        bool IsItemOnSaleForSpecificPeriod { get; set; }
        bool IsItemOnSaleForSpecificSchedule { get; set; }
        /// <summary>
        /// The sale dates are nullable, and the three on-sale flags are independent booleans. Which
        /// combinations are valid is up to the implementer.
        /// </summary>
        DateTime? SaleStartDate { get; set; }
        DateTime? SaleEndDate { get; set; }
        int SaleScheduleID { get; set; }
        IdAndName[] Schedules { get; set; }
        decimal BuydownPrice { get; set; }
        double BuydownQuantity { get; set; }
    }
}
