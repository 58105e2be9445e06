namespace MELDADEX.APP.DB
{
    /// <summary>
    /// A context that works on a SQL Server database.
    /// </summary>
    public interface IDatabaseContext
    {
        SqlDatabase Database { get; }
    }
}
