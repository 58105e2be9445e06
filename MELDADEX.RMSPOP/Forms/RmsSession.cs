namespace MELDADEX.RMSPOP.Forms
{
    /// <summary>
    /// GlobalRMS.DbRms.Session: the texts of the messages by key (TextRms["MSG_ASK_SURE"]), read
    /// from the application's resources.
    /// </summary>
    public class RmsSession
    {
        public RmsTexts TextRms { get; } = new RmsTexts();

        /// <summary>
        /// The application's database (MELDADEX.APP's settings).
        /// </summary>
        public string ConnectionString => MELDADEX.APP.Core.Shared.AppSettings.Database.ConnectionString;
    }
}
