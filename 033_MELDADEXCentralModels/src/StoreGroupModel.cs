namespace MELDADEX.Central.Models
{
    /// <summary>
    /// A store group (MELDADEX_StoreGroup) and its stores.
    /// </summary>
    public class StoreGroupModel : SynchronizableModel
    {
    }
}
