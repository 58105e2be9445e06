namespace MELDADEX.Central.Communication.Central.Worksheet
{
    /// <summary>
    /// The status of a WorksheetStoreJob row: waiting for its job, left out, or failed.
    /// </summary>
    public enum JobStatus
    {
        Pending = 0,
        Ignored = 1,
        Error = 2
    }
}
