namespace MELDADEX.Central.Manager.Interfaces
{
    /// <summary>
    /// The store number ISyncGuidGenerator is given for head office (central) rows.
    /// </summary>
    public static class StoreType
    {
        public const ushort Central = 0;
    }
}
