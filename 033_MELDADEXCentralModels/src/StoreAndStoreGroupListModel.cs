namespace MELDADEX.Central.Models
{
    /// <summary>
    /// A store or store group in a list of both.
    /// </summary>
    public class StoreAndStoreGroupListModel : StoreGroupStoreListModel
    {
        public string Name { get; set; }
    }
}
