namespace MELDADEX.Central.Models
{
    /// <summary>
    /// An item's prices in one store.
    /// </summary>
    public class StorePrices
    {
        public decimal Cost { get; set; }
        public int ItemTaxID { get; set; }
        public decimal Price { get; set; }
        public decimal ProfitMargin { get; set; }
    }
}
