namespace MELDADEX.Communication.Core.Helpers
{
    /// <summary>
    /// The foreign keys a job generator is given instead of a database to look them up in;
    /// Empty gives none, so foreign fields are left out of the jobs.
    /// </summary>
    public class ForeignKeyHolder
    {
        public static ForeignKeyHolder Empty => new ForeignKeyHolder();
    }
}
