namespace MELDADEX.Central.Models
{
    /// <summary>
    /// A worksheet row that changes an item's prices.
    /// </summary>
    public class WorksheetUpdateItemPricesModel : SynchronizableModel
    {
        public int ID { get; set; }
        public decimal Price { get; set; }
        public decimal Cost { get; set; }
        public int ItemID { get; set; }
        public int Status { get; set; }
        public short Style { get; set; }
        public int WorksheetID { get; set; }
    }
}
