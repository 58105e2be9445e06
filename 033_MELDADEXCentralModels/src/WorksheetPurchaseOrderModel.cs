/*
 * Serves both as a purchase order row of a worksheet and as an equality comparer for such rows.
 * Built with a POPlannerDistinctBy value, an instance compares two other rows by supplier alone,
 * or by supplier and item. Its hash follows the same choice, so equal rows always hash alike.
 */
using System.Collections.Generic;
using MELDADEX.Central.Models.Enums;
namespace MELDADEX.Central.Models
{
    /// <summary>
    /// A purchase order row of a worksheet.
    /// </summary>
    public class WorksheetPurchaseOrderModel : SynchronizableModel, IInventoryPOModel, IEqualityComparer<WorksheetPurchaseOrderModel>
    {
        /// <summary>
        /// Readonly and set only by the constructor, so one comparer keeps one mode. The
        /// parameterless constructor leaves it at the enum's default value.
        /// </summary>
        private readonly POPlannerDistinctBy _distinctBy;

        public WorksheetPurchaseOrderModel()
        {
        }

        /// <summary>
        /// A comparer that takes rows as equal by supplier, or by supplier and item.
        /// </summary>
        public WorksheetPurchaseOrderModel(POPlannerDistinctBy distinctBy)
        {
            _distinctBy = distinctBy;
        }

        public bool Equals(WorksheetPurchaseOrderModel x, WorksheetPurchaseOrderModel y)
        {
            // Both rows must be non-null, because their fields are read directly. Any mode other
            // than SupplierId also requires an equal ItemID.
            return x.SupplierID == y.SupplierID && (_distinctBy == POPlannerDistinctBy.SupplierId || x.ItemID == y.ItemID);
        }

        public int GetHashCode(WorksheetPurchaseOrderModel obj)
        {
            // For SupplierID 2 and ItemID 5 the result is 2 * 397 = 794, XOR 5 = 799. In
            // SupplierId mode it is just 2, which matches Equals.
            return _distinctBy == POPlannerDistinctBy.SupplierId ? obj.SupplierID : obj.SupplierID * 397 ^ obj.ItemID;
        }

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
        public bool StoreAvailability { get; set; }
        public string TaxDescription { get; set; }
    }
}
