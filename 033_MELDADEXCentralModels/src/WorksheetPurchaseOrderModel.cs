namespace MELDADEX.Central.Models
{
    /// <summary>
    /// A purchase order row of a worksheet.
    /// </summary>
    public class WorksheetPurchaseOrderModel : SynchronizableModel, IInventoryPOModel
    {
        public int ID { get; set; }
        public string ItemDescription { get; set; }
        public int ItemID { get; set; }
        public string ItemLookupCode { get; set; }
        public string OrderNumber { get; set; }
        public decimal Price { get; set; }
        public double Quantity { get; set; }
        public double QuantityOnHand { get; set; }
        public double ReorderPoint { get; set; }
        public double RestockLevel { get; set; }
        public int StoreID { get; set; }
        public int SupplierID { get; set; }
        public string SupplierName { get; set; }
        public decimal TaxPercent { get; set; }
        public double TaxRate { get; set; }
        public int WorksheetID { get; set; }
        public int DetailID { get; set; }
    }
}
