namespace MELDADEX.Central.Models
{
    /// <summary>
    /// A store group an entity is assigned to.
    /// </summary>
    public class EntityStoreGroupModel : SynchronizableModel
    {
        public string Code { get; set; }
        public string Description { get; set; }
        public int ID { get; set; }
        public System.Collections.ObjectModel.ObservableCollection<EntityStoreModel> Stores { get; set; }
        public short Status { get; set; }
    }
}
