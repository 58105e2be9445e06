using MELDADEX.Central.Models.StoreGroupAssignableEntities;

namespace MELDADEX.Central.Models
{
    /// <summary>
    /// An item as the store group assignment wizard lists it (the columns of its item query). Its entity name is the one the wizard's filter and worker read.
    /// </summary>
    [TableMappedModel("Item")]
    public class SGAssignableEntityModel_Item : ISGAssignableEntityModel
    {
        public System.Guid SyncGuid { get; set; }
        public string ItemLookupCode { get; set; }
        public string Description { get; set; }
        public int ItemType { get; set; }
    }
}
