namespace MELDADEX.Central.Models
{
    /// <summary>
    /// The department a supplier's discount applies to, sent with the discount so that the store finds
    /// its own department.
    /// </summary>
    public class SupplierDiscount_DeptModel : SynchronizableModel
    {
        public SupplierDiscount_DeptModel(SupplierDiscountModel discount)
        {
            SyncGuid = discount.SyncGuid;
            SupplierDiscountID = discount.ID;
            DepartmentID = discount.EntryID;
        }

        public int SupplierDiscountID { get; set; }

        public int DepartmentID { get; set; }
    }
}
