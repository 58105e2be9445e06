/*
 * Log severities with explicit values from Info 100 to Error 300, ordered by value.
 */
namespace MELDADEX.Central.Manager.Interfaces
{
    public enum LogLevel
    {
        Info = 100,
        Warning = 200,
        Error = 300,
    }
}
