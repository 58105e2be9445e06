namespace MELDADEX.RMSPOP.Forms
{
    /// <summary>
    /// GlobalRMS.DbRms.Session: the texts of the messages by key (TextRms["MSG_ASK_SURE"]), read
    /// from the application's resources.
    /// </summary>
    public class RmsSession
    {
        public RmsTexts TextRms { get; } = new RmsTexts();
    }
}
