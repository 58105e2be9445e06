namespace MELDADEX.RMSPOP.Forms
{
    /// <summary>
    /// GlobalRMS.DbRms: the legacy database object, of which the forms read the session.
    /// </summary>
    public class RmsDatabase
    {
        public RmsSession Session { get; } = new RmsSession();

        /// <summary>
        /// The legacy data objects: the commands by table.
        /// </summary>
        public RmsDataObjects DO { get; } = new RmsDataObjects();
    }
}
