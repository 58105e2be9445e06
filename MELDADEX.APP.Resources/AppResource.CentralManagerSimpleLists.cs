namespace MELDADEX.APP.Resources
{
    /// <summary>
    /// The captions of the Central Manager program's simple list cards (072: reason codes ...).
    /// </summary>
    public partial class AppResource
    {
        public static string LBL_END_DATE => ResourceManager.GetString(nameof(LBL_END_DATE), Culture);

        public static string LBL_NUMBERSERIES => ResourceManager.GetString(nameof(LBL_NUMBERSERIES), Culture);

        public static string LBL_START_DATE => ResourceManager.GetString(nameof(LBL_START_DATE), Culture);

        public static string SETUP_REASON_CODES => ResourceManager.GetString(nameof(SETUP_REASON_CODES), Culture);
    }
}
