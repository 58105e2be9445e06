using System;

namespace MELDADEX.Central.Manager.ViewModels
{
    /// <summary>
    /// An item's per-store fields as the item screen shows them, as the item queries read them for one store (the
    /// store's own values, else the item's).
    /// </summary>
    public class ItemDynamicViewModel
    {
        public int? TaxID { get; set; }
        public int ItemID { get; set; }
        public string ItemLookupCode { get; set; }
        public string Description { get; set; }
        public double Quantity { get; set; }
        public double QuantityCommitted { get; set; }
        public double ReorderPoint { get; set; }
        public double RestockLevel { get; set; }
        public DateTime? LastReceived { get; set; }
        public DateTime? LastSold { get; set; }
        public decimal Price { get; set; }
        public decimal Cost { get; set; }
        public decimal PriceLevelA { get; set; }
        public decimal PriceLevelB { get; set; }
        public decimal PriceLevelC { get; set; }
        public decimal MSRP { get; set; }
        public decimal SalePrice { get; set; }
        public DateTime? SaleStartDate { get; set; }
        public DateTime? SaleEndDate { get; set; }
        public decimal PriceLowerBound { get; set; }
        public decimal PriceUpperBound { get; set; }
        public decimal BuydownPrice { get; set; }
        public double BuydownQuantity { get; set; }

        // The names the worksheet screens read the same fields under.
        public int ID { get { return ItemID; } set { ItemID = value; } }
        public decimal PriceA { get { return PriceLevelA; } set { PriceLevelA = value; } }
        public decimal PriceB { get { return PriceLevelB; } set { PriceLevelB = value; } }
        public decimal PriceC { get { return PriceLevelC; } set { PriceLevelC = value; } }
        public decimal LowerBound { get { return PriceLowerBound; } set { PriceLowerBound = value; } }
        public decimal UpperBound { get { return PriceUpperBound; } set { PriceUpperBound = value; } }
    }
}
