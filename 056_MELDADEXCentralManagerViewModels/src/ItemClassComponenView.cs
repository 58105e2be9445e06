namespace MELDADEX.Central.Manager.ViewModels
{
    /// <summary>
    /// A component of a matrix or assembly item as the item screen lists it.
    /// </summary>
    public class ItemClassComponenView
    {
        public string Dimension1 { get; set; }
        public string Dimension2 { get; set; }
        public string Dimension3 { get; set; }
        public int ItemID { get; set; }
        public double Quantity { get; set; }
        public double QuantityCommitted { get; set; }
        public double OnOrder { get; set; }
        public decimal Price { get; set; }
        public double TransferOut { get; set; }
        public string ItemLookupCode { get; set; }
        public string Description { get; set; }
        public decimal Cost { get; set; }
        public int DepartmentID { get; set; }
        public int CategoryID { get; set; }
        public int BarcodeFormat { get; set; }
        public int SupplierID { get; set; }
        public string SubDescription1 { get; set; }
        public string SubDescription2 { get; set; }
        public string SubDescription3 { get; set; }
        public string Notes { get; set; }
    }
}
