namespace MELDADEX.Central.Manager.ViewModels
{
    /// <summary>
    /// A kit component as the kit tab lists it.
    /// </summary>
    public class KitTabViewModel : MELDADEX.Central.Models.SynchronizableModel
    {
        public int ID { get; set; }
        public int ComponentItemID { get; set; }
        public string Description { get; set; }
        public bool IsDeleted { get; set; }
        public string ItemLookupCode { get; set; }
        public int KitItemID { get; set; }
        public decimal Price { get; set; }
        public int Quantity { get; set; }
    }
}
