/*
 * Holds one component row of a matrix or assembly item for the item screen's list. A row carries
 * three dimension values, quantities, price levels A to C with MSRP and cost, and codes and
 * descriptions. It also carries department, category, supplier and barcode format, reorder values,
 * a sale price with optional start and end dates, and sync GUIDs. It is a plain property bag with
 * no behaviour.
 */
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
        /// <summary>
        /// ID is nullable while ItemID is not, so a row can carry an item id without having an ID
        /// of its own.
        /// </summary>
        public int? ID { get; set; }
        public string BinLocation { get; set; }
        public string ExtendedDescription { get; set; }
        public bool Inactive { get; set; }
        public decimal MSRP { get; set; }
        public decimal PriceA { get; set; }
        public decimal PriceB { get; set; }
        public decimal PriceC { get; set; }
        public double ReorderPoint { get; set; }
        public double RestockLevel { get; set; }
        public System.DateTime? SaleEndDate { get; set; }
        public decimal SalePrice { get; set; }
        public System.DateTime? SaleStartDate { get; set; }
        /// <summary>
        /// Both sync GUIDs are nullable and may be unset.
        /// </summary>
        public System.Guid? ItemSyncGuid { get; set; }
        public System.Guid? ICCSyncGuid { get; set; }
    }
}
