namespace MELDADEX.Central.Models
{
    /// <summary>
    /// A store group an entity is assigned to.
    /// </summary>
    public class EntityStoreGroupModel : SynchronizableModel
    {
    }
}
