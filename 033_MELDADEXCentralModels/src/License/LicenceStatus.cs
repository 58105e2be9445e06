namespace MELDADEX.Central.Models.License
{
    // Hard-code value because mapping to database
    enum LicenceStatus
    {
        /// <summary>
        /// Registered is 0, so a zero default reads as Registered.
        /// </summary>
        Registered = 0,
        Expired = 1,
        Unregistered = 2
    }
}
