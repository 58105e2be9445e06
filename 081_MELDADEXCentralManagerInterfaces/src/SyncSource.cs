namespace MELDADEX.Central.Manager.Interfaces
{
    /// <summary>
    /// The store number ISyncGuidGenerator is given for rows the Central Manager makes.
    /// </summary>
    public static class SyncSource
    {
        public const ushort CentralManager = 0;
    }
}
