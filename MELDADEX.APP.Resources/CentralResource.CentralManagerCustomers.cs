namespace MELDADEX.APP.Resources
{
    /// <summary>
    /// The captions and messages of the Central Manager program's customer card (072).
    /// </summary>
    public partial class CentralResource
    {
        public static string LBL_ALIASES => ResourceManager.GetString(nameof(LBL_ALIASES), Culture);

        public static string LBL_CUSTOMERTAX => ResourceManager.GetString(nameof(LBL_CUSTOMERTAX), Culture);

        public static string LBL_CUSTOMER_PROPERTIES => ResourceManager.GetString(nameof(LBL_CUSTOMER_PROPERTIES), Culture);
    }
}
