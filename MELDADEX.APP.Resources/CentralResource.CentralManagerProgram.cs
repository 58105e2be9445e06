namespace MELDADEX.APP.Resources
{
    /// <summary>
    /// The captions and messages of the Central Manager program's screens (072).
    /// </summary>
    public partial class CentralResource
    {
        public static string COL_STORE_ID => ResourceManager.GetString(nameof(COL_STORE_ID), Culture);

        public static string COL_NAME => ResourceManager.GetString(nameof(COL_NAME), Culture);

        public static string LBL_STOREGP_NOTINITIALISED => ResourceManager.GetString(nameof(LBL_STOREGP_NOTINITIALISED), Culture);
    }
}
