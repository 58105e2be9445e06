namespace MELDADEX.APP.DB
{
    /// <summary>
    /// The table a list shows.
    /// </summary>
    public class rrTable
    {
    }
}
