/*
 * Adds five item-creation wizard strings to CentralResource, each fetched by its own name from the
 * shared ResourceManager in the current Culture.
 */
namespace MELDADEX.APP.Resources
{
    /// <summary>
    /// The captions and messages of the item creation wizard and its settings (072).
    /// </summary>
    public partial class CentralResource
    {
        public static string LBL_MATRIX_DIM0TO3 => ResourceManager.GetString(nameof(LBL_MATRIX_DIM0TO3), Culture);

        public static string LBL_MATRIX_DIMENSION_1TO3 => ResourceManager.GetString(nameof(LBL_MATRIX_DIMENSION_1TO3), Culture);

        public static string LBL_SELECTPROFILE => ResourceManager.GetString(nameof(LBL_SELECTPROFILE), Culture);

        public static string LBL_SUB_DESCRIPTION_1TO3 => ResourceManager.GetString(nameof(LBL_SUB_DESCRIPTION_1TO3), Culture);

        /// <summary>
        /// The key contains a lowercase f and is matched case-sensitively, so the resx entry must
        /// be named LBL_USER_fIELD1TO5 exactly.
        /// </summary>
        public static string LBL_USER_fIELD1TO5 => ResourceManager.GetString(nameof(LBL_USER_fIELD1TO5), Culture);
    }
}
