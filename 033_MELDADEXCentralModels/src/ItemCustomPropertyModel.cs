namespace MELDADEX.Central.Models
{
    /// <summary>
    /// A custom property defined for items.
    /// </summary>
    public class ItemCustomPropertyModel : SynchronizableModel
    {
        public int ID { get; set; }
    }
}
