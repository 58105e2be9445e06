/*
 * Provides captions and messages for the item creation wizard and its settings as further static
 * properties of the partial AppResource class. Each getter resolves its text through the shared
 * ResourceManager under its own identifier and the shared Culture. Nothing is cached here, so a
 * change to Culture shows on the next read.
 */
namespace MELDADEX.APP.Resources
{
    /// <summary>
    /// The captions and messages of the item creation wizard and its settings (072).
    /// </summary>
    public partial class AppResource
    {
        /// <summary>
        /// The numeric suffix is part of the key, so COL_CAP_SUB_DESC1, COL_CAP_SUB_DESC2 and
        /// COL_CAP_SUB_DESC3 each need their own resource entry and never share one.
        /// </summary>
        public static string COL_CAP_SUB_DESC1 => ResourceManager.GetString(nameof(COL_CAP_SUB_DESC1), Culture);

        public static string COL_CAP_SUB_DESC2 => ResourceManager.GetString(nameof(COL_CAP_SUB_DESC2), Culture);

        public static string COL_CAP_SUB_DESC3 => ResourceManager.GetString(nameof(COL_CAP_SUB_DESC3), Culture);

        public static string CUST_LBL_PICTURE => ResourceManager.GetString(nameof(CUST_LBL_PICTURE), Culture);

        public static string FLD_ITEM_SUPP => ResourceManager.GetString(nameof(FLD_ITEM_SUPP), Culture);

        public static string FRM_CONF_OPT_BARC => ResourceManager.GetString(nameof(FRM_CONF_OPT_BARC), Culture);

        public static string ITEMCARD_LBL_CHILDQUANTITY => ResourceManager.GetString(nameof(ITEMCARD_LBL_CHILDQUANTITY), Culture);

        public static string ITEMCARD_LBL_PARENTITEM => ResourceManager.GetString(nameof(ITEMCARD_LBL_PARENTITEM), Culture);

        public static string ITEMPRICE_LBL_MPQ => ResourceManager.GetString(nameof(ITEMPRICE_LBL_MPQ), Culture);

        public static string ITEMPROFILE_CODE_DUPLICATE => ResourceManager.GetString(nameof(ITEMPROFILE_CODE_DUPLICATE), Culture);

        public static string LBL_CHIELD_DESC => ResourceManager.GetString(nameof(LBL_CHIELD_DESC), Culture);

        public static string LBL_CREATE_MODE => ResourceManager.GetString(nameof(LBL_CREATE_MODE), Culture);

        public static string LBL_ITEM1 => ResourceManager.GetString(nameof(LBL_ITEM1), Culture);

        public static string LBL_ITEM_PROFILE => ResourceManager.GetString(nameof(LBL_ITEM_PROFILE), Culture);

        /// <summary>
        /// LBL_MATRIX1 is a key of its own, separate from LBL_MATRIX declared with the worksheet
        /// captions; each needs its own entry and may be translated differently.
        /// </summary>
        public static string LBL_MATRIX1 => ResourceManager.GetString(nameof(LBL_MATRIX1), Culture);

        public static string LBL_SPECIAL => ResourceManager.GetString(nameof(LBL_SPECIAL), Culture);

        public static string LBL_SPECIFY_CODE => ResourceManager.GetString(nameof(LBL_SPECIFY_CODE), Culture);

        public static string LBL_SUPP_TAXRATE => ResourceManager.GetString(nameof(LBL_SUPP_TAXRATE), Culture);

        public static string MNU_BATCH_CREATE1 => ResourceManager.GetString(nameof(MNU_BATCH_CREATE1), Culture);

        public static string WIZ_LBL_SUPPLIER_PART_NO => ResourceManager.GetString(nameof(WIZ_LBL_SUPPLIER_PART_NO), Culture);

        /// <summary>
        /// As with every caption, a null return means the key was found neither in the requested
        /// culture's resources nor in the neutral ones.
        /// </summary>
        public static string WIZ_SPECIAL_CHARACTERS => ResourceManager.GetString(nameof(WIZ_SPECIAL_CHARACTERS), Culture);
    }
}
