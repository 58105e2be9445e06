/*
 * Extends the item model with one supplier list row of a worksheet. Each current value sits beside
 * its SL_ counterpart for cost, master pack quantity, minimum order, reorder number and tax rate.
 */
namespace MELDADEX.Central.Models
{
    /// <summary>
    /// A worksheet row that changes an item's supplier list entry.
    /// </summary>
    public class WorkSheet_SupplierList : Item.ItemModel
    {
        public double? CurrentCost { get; set; }
        public int? CurrentMasterPackQuantity { get; set; }
        public int? CurrentMinimumOrder { get; set; }
        /// <summary>
        /// Properties typed object accept any value, so readers must cast them. CurrentTaxRate is a
        /// plain int while SL_TaxRate is nullable.
        /// </summary>
        public object CurrentReorderNumber { get; set; }
        public int CurrentTaxRate { get; set; }
        public object ItemID { get; set; }
        public object SupplierListID { get; set; }
        public object SupplierName { get; set; }
        public int worksheetID { get; set; }
        public double? SL_Cost { get; set; }
        public int? SL_MasterPackQuantity { get; set; }
        public int? SL_MinimumOrder { get; set; }
        public object SL_ReorderNumber { get; set; }
        public int? SL_TaxRate { get; set; }
        public bool StoreAvailability { get; set; }
        public string TaxDescription { get; set; }
    }
}
