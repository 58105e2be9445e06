namespace MELDADEX.Central.Models
{
    /// <summary>
    /// A supplier list row with the item's cost.
    /// </summary>
    public class SupplierListWithItemCostModel
    {
        public int Cost { get; set; }
        public decimal ItemCost { get; set; }
        public object ReorderNumber { get; set; }
        public object TaxPercent { get; set; }
        public int TaxRate { get; set; }
        public int ItemId { get; set; }
    }
}
