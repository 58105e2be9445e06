namespace MELDADEX.Central.Models
{
    /// <summary>
    /// A store of a store group (a MELDADEX_StoreGroupStoreList row) with the group's code and
    /// description and the store's name and code; Status tells whether the store is to be in the
    /// group.
    /// </summary>
    public class StoreGroupStoreListModel : SynchronizableModel
    {
        public int ID { get; set; }
        public int StoreGroupID { get; set; }
        public string Code { get; set; }
        public string Description { get; set; }
        public int StoreID { get; set; }
        public string StoreName { get; set; }
        public string StoreCode { get; set; }
        public bool Status { get; set; }
    }
}
