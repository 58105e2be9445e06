/*
 * Extends WorksheetUpdateItemPricesModel with what a worksheet price row shows: item code and
 * description, old price, price levels A to C and MSRP. It also holds a sale price with optional
 * dates, buydown price and quantity, lower and upper bounds, tax id, profit margin and store
 * availability.
 */
using System;
namespace MELDADEX.Central.Manager.ViewModels
{
    /// <summary>
    /// An item price change row of a worksheet as the worksheet shows it.
    /// </summary>
    public class WorksheetUpdateItemPricesView : MELDADEX.Central.Models.WorksheetUpdateItemPricesModel
    {
        public double ProfitMargin { get; set; }
        public int TaxID { get; set; }
        public decimal BuydownPrice { get; set; }
        public double BuydownQuantity { get; set; }
        public string Description { get; set; }
        public string ItemLookupCode { get; set; }
        public decimal LowerBound { get; set; }
        public decimal MSRP { get; set; }
        public decimal OldPrice { get; set; }
        public decimal PriceLevelA { get; set; }
        public decimal PriceLevelB { get; set; }
        public decimal PriceLevelC { get; set; }
        public DateTime? SaleEndDate { get; set; }
        public decimal SalePrice { get; set; }
        public DateTime? SaleStartDate { get; set; }
        public bool StoreAvailability { get; set; }
        public decimal UpperBound { get; set; }
    }
}
