namespace MELDADEX.Central.Models
{
    /// <summary>
    /// A custom property defined for items.
    /// </summary>
    public class ItemCustomPropertyModel : SynchronizableModel
    {
        public int ID { get; set; }
        public bool Inactive { get; set; }
        public string ListValue { get; set; }
        public string Name { get; set; }
        public int Type { get; set; }
        public string TypeName { get; set; }
    }
}
