namespace MELDADEX.Central.Models
{
    /// <summary>
    /// A supplier's cost of an item.
    /// </summary>
    public class SupplierCostModel : SynchronizableModel
    {
        public int ID { get; set; }
    }
}
