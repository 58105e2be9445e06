namespace MELDADEX.Central.Models
{
    /// <summary>
    /// An item's prices in one store, as the item screen's store prices tab lists them.
    /// </summary>
    public class StorePrices
    {
        public int ItemDynamicID { get; set; }
        public int ItemID { get; set; }
        public int StoreID { get; set; }
        public string StoreName { get; set; }
        public decimal Price { get; set; }
        public decimal Cost { get; set; }
        public decimal ProfitMargin { get; set; }
        public decimal PriceLevelA { get; set; }
        public decimal PriceLevelB { get; set; }
        public decimal PriceLevelC { get; set; }
        public decimal MSRP { get; set; }
        public int ItemTaxID { get; set; }
    }
}
