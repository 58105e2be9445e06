namespace MELDADEX.Central.Models.Enums
{
    /// <summary>
    /// Success is 0, so a zero-initialised status already reads as Success.
    /// </summary>
    public enum MeldadexConnectionStatus
    {
        Success,
        ErrorEmptyDatabase,
        ErrorInvalidConnection,
        DbCheckFailed,
        OK,
        SqlCheckFailed,
    }
}
