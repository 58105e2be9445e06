namespace MELDADEX.Central.Manager.Interfaces
{
    /// <summary>
    /// The database a SyncGuid is made for (ISyncGuidGenerator's store number): 0 is head office.
    /// </summary>
    public enum SyncDatabaseId : ushort
    {
        HQ = 0
    }
}
