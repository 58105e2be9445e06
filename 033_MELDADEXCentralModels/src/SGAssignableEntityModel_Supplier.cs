using MELDADEX.Central.Models.StoreGroupAssignableEntities;

namespace MELDADEX.Central.Models
{
    /// <summary>
    /// A supplier as the store group assignment wizard lists it. Its entity name is the one the wizard's filter and worker read.
    /// </summary>
    [TableMappedModel("Supplier")]
    public class SGAssignableEntityModel_Supplier : ISGAssignableEntityModel
    {
        public System.Guid SyncGuid { get; set; }
        public string Code { get; set; }
        public string SupplierName { get; set; }
        public string AccountNumber { get; set; }
        public string Address1 { get; set; }
    }
}
