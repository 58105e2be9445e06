/*
 * Supplies the four grid-menu captions as static strings. Each one is looked up under its own
 * property name through ResourceManager, for the current Culture, on every read.
 */
namespace MELDADEX.APP.Resources
{
    /// <summary>
    /// The captions of the Central Manager's grid menu (072 GridMenuManager).
    /// </summary>
    public partial class CentralResource
    {
        public static string LBL_MEMORIZE => ResourceManager.GetString(nameof(LBL_MEMORIZE), Culture);

        public static string LBL_EXPORT_TO_EXCEL => ResourceManager.GetString(nameof(LBL_EXPORT_TO_EXCEL), Culture);

        public static string LBL_EXPORT_TO_PDF => ResourceManager.GetString(nameof(LBL_EXPORT_TO_PDF), Culture);

        public static string LBL_RESET_VIEW => ResourceManager.GetString(nameof(LBL_RESET_VIEW), Culture);
    }
}
