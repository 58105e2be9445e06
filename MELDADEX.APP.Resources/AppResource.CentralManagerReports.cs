namespace MELDADEX.APP.Resources
{
    /// <summary>
    /// The messages of the Central Manager's report screens (072).
    /// </summary>
    public partial class AppResource
    {
        public static string LBL_OPTIONS => ResourceManager.GetString(nameof(LBL_OPTIONS), Culture);

        public static string MSG_EMAIL_SENT => ResourceManager.GetString(nameof(MSG_EMAIL_SENT), Culture);
    }
}
