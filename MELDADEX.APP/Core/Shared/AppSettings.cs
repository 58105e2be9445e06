namespace MELDADEX.APP.Core.Shared
{
    /// <summary>
    /// The application's settings; Database names the database it works on.
    /// </summary>
    public static class AppSettings
    {
        public static DatabaseSettings Database { get; set; } = new DatabaseSettings();
    }
}
