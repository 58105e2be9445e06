using MELDADEX.Central.Models.StoreGroupAssignableEntities;

namespace MELDADEX.Central.Models
{
    /// <summary>
    /// A sales tax as the store group assignment wizard lists it. Its entity name is the one the wizard's filter and worker read.
    /// </summary>
    [TableMappedModel("Tax")]
    public class SGAssignableEntityModel_Tax : ISGAssignableEntityModel
    {
        public System.Guid SyncGuid { get; set; }
        public string Code { get; set; }
        public string Description { get; set; }
    }
}
