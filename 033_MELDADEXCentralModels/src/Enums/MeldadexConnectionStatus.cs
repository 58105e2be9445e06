namespace MELDADEX.Central.Models.Enums
{
    /// <summary>
    /// Success is 0, so a zero-initialised status already reads as Success. The three outcomes
    /// of a connection test also stand under the names the services give them (OK, DbCheckFailed:
    /// the server answers but the database is not a head office one, SqlCheckFailed: no
    /// connection) and the names the configuration form reads (EmptyDb, Errors).
    /// </summary>
    public enum MeldadexConnectionStatus
    {
        Success,
        ErrorEmptyDatabase,
        ErrorInvalidConnection,
        DbCheckFailed = ErrorEmptyDatabase,
        OK = Success,
        SqlCheckFailed = ErrorInvalidConnection,
        EmptyDb = ErrorEmptyDatabase,
        Errors = ErrorInvalidConnection,
    }
}
