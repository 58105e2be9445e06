namespace MELDADEX.APP.Core.Shared
{
    /// <summary>
    /// The database an application works on.
    /// </summary>
    public class DatabaseSettings
    {
        public string ConnectionString { get; set; }
    }
}
