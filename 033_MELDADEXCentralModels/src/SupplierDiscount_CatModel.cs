namespace MELDADEX.Central.Models
{
    /// <summary>
    /// The category a supplier's discount applies to, sent with the discount so that the store finds
    /// its own category.
    /// </summary>
    public class SupplierDiscount_CatModel : SynchronizableModel
    {
        public SupplierDiscount_CatModel(SupplierDiscountModel discount)
        {
            SyncGuid = discount.SyncGuid;
            SupplierDiscountID = discount.ID;
            CategoryID = discount.EntryID;
        }

        public int SupplierDiscountID { get; set; }

        public int CategoryID { get; set; }
    }
}
