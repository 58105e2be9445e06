namespace MELDADEX.APP.Core.Shared
{
    /// <summary>
    /// Settings of the running application that every screen reads. The program sets the
    /// database once it has connected.
    /// </summary>
    public partial class AppSettings
    {
        public static DatabaseSettings Database { get; set; } = new DatabaseSettings();
    }
}
