namespace MELDADEX.Central.Models.Enums
{
    /// <summary>
    /// The origin number head office rows get in their SyncGuid.
    /// </summary>
    public enum SyncGroup : byte
    {
        WorksheetHistory = 0
    }
}
