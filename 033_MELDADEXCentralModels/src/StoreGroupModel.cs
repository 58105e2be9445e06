/*
 * Holds a store group and its store rows.
 */
namespace MELDADEX.Central.Models
{
    /// <summary>
    /// A store group (MELDADEX_StoreGroup) and its stores.
    /// </summary>
    public class StoreGroupModel : SynchronizableModel
    {
        public int ID { get; set; }
        public string Code { get; set; }
        public string Description { get; set; }
        /// <summary>
        /// Starts as an empty list, so a new group enumerates no stores rather than null.
        /// </summary>
        public System.Collections.Generic.IEnumerable<StoreGroupStoreListModel> dsStoreGroup { get; set; } = new System.Collections.Generic.List<StoreGroupStoreListModel>();
    }
}
