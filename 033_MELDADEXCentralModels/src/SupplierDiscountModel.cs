using System;

namespace MELDADEX.Central.Models
{
    /// <summary>
    /// A supplier's discount (POC_SupplierDiscount) on an item, a department or a category
    /// (EntryType, EntryID), for a unit of measure, a minimum quantity and a date range.
    /// </summary>
    public class SupplierDiscountModel : SynchronizableModel
    {
        public int ID { get; set; }
        public int SupplierID { get; set; }
        public int EntryType { get; set; }
        public int EntryID { get; set; }
        public DateTime? StartingDate { get; set; }
        public DateTime? EndingDate { get; set; }
        public int UOMID { get; set; }
        public double MinQuantity { get; set; }
        public double Discount { get; set; }
    }
}
