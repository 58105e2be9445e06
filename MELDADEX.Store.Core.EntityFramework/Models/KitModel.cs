namespace MELDADEX.Store.Core.EntityFramework.Models
{
    /// <summary>
    /// One component of a kit: ItemID is sold as part of the kit item KitItemID.
    /// </summary>
    public class KitModel
    {
        public int Id { get; set; }
        public int KitItemId { get; set; }
        public int ItemId { get; set; }
        public double Quantity { get; set; }
    }
}
