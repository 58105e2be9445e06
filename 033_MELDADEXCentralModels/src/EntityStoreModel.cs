namespace MELDADEX.Central.Models
{
    /// <summary>
    /// A store that an entity is assigned to through its store groups.
    /// </summary>
    public class EntityStoreModel
    {
        public int ID { get; set; }
        public string Name { get; set; }
        public string StoreCode { get; set; }
    }
}
