namespace MELDADEX.Central.Models
{
    /// <summary>
    /// An item's supplier as the purchase order planner picks it.
    /// </summary>
    public class POSupplierItemModel
    {
        public decimal Cost { get; set; }
        public int ItemId { get; set; }
        public double MasterPackQuantity { get; set; }
        public string ReorderNumber { get; set; }
        public int SupplierId { get; set; }
        public string SupplierName { get; set; }
        public decimal TaxPercent { get; set; }
        public decimal TaxRate { get; set; }
    }
}
