namespace MELDADEX.Central.Models.Enums
{
    /// <summary>
    /// A worksheet row's "StoreAvailability" flag: 0 when the item is in none of the worksheet's stores.
    /// </summary>
    public enum StoreAvailabilityResult
    {
        UnAvailable = 0,
    }
}
