namespace MELDADEX.PhysicalInventory.Core.Shared
{
    /// <summary>
    /// Settings of the store data layer that the program sets before it builds it.
    /// </summary>
    public static class GALTATIAStoreSettings
    {
        /// <summary>
        /// Seconds a command may run.
        /// </summary>
        public static int Timeout { get; set; }
    }
}
