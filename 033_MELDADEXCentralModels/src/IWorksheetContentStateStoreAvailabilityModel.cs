namespace MELDADEX.Central.Models
{
    /// <summary>
    /// A worksheet content row that tells whether its entity is available in the store.
    /// </summary>
    public interface IWorksheetContentStateStoreAvailabilityModel
    {
        bool StoreAvailability { get; set; }
    }
}
