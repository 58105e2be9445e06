namespace MELDADEX.APP.Common
{
    /// <summary>
    /// How the application reports an unexpected error: not at all, as a short message, hidden
    /// from the user, to a log file or to the event log.
    /// </summary>
    public enum ExceptionModeEnum
    {
        None,
        Simple,
        Hide,
        File,
        EventLog
    }
}
