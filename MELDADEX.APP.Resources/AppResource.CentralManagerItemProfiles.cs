/*
 * Exposes price, cost, lookup-code, matrix and user-field captions as static getters on
 * AppResource. Every getter does the same lookup: nameof turns its name into the key, and
 * ResourceManager.GetString resolves that key in Culture with parent-culture fallback. The
 * resulting string goes straight back to the caller.
 */
namespace MELDADEX.APP.Resources
{
    /// <summary>
    /// The captions of the item profile card and the item creation settings screen (072).
    /// </summary>
    public partial class AppResource
    {
        /// <summary>
        /// If Culture is null, GetString uses the calling thread's current UI culture, so
        /// BTN_ATTR_LOOKUP_CODE then follows whatever language that thread is set to.
        /// </summary>
        public static string BTN_ATTR_LOOKUP_CODE => ResourceManager.GetString(nameof(BTN_ATTR_LOOKUP_CODE), Culture);

        public static string CHK_CR_ITEM_ALIASES => ResourceManager.GetString(nameof(CHK_CR_ITEM_ALIASES), Culture);

        /// <summary>
        /// CHK_MATRIX_ATTR here and CHK_MAT_ATTR a few lines below are separate keys with separate
        /// resource entries, even though both sit in this file.
        /// </summary>
        public static string CHK_MATRIX_ATTR => ResourceManager.GetString(nameof(CHK_MATRIX_ATTR), Culture);

        public static string CHK_MATRIX_SEQ => ResourceManager.GetString(nameof(CHK_MATRIX_SEQ), Culture);

        public static string CHK_MAT_ATTR => ResourceManager.GetString(nameof(CHK_MAT_ATTR), Culture);

        public static string CHK_SUPP_CURRENCY => ResourceManager.GetString(nameof(CHK_SUPP_CURRENCY), Culture);

        public static string CHK_USER_FIELD => ResourceManager.GetString(nameof(CHK_USER_FIELD), Culture);

        public static string CMD_CHILD_DESC => ResourceManager.GetString(nameof(CMD_CHILD_DESC), Culture);

        public static string CMD_CHILD_LOOKUP_CODE => ResourceManager.GetString(nameof(CMD_CHILD_LOOKUP_CODE), Culture);

        /// <summary>
        /// ResourceManager keeps the resource sets it has already loaded, so repeated reads of
        /// COL_CAP_DIMENSION_DETAILS do not load the resources again each time.
        /// </summary>
        public static string COL_CAP_DIMENSION_DETAILS => ResourceManager.GetString(nameof(COL_CAP_DIMENSION_DETAILS), Culture);

        public static string FORM_CAPTION_PROFILE => ResourceManager.GetString(nameof(FORM_CAPTION_PROFILE), Culture);

        public static string INVOICEITEMCARD_LBL_DETAILS => ResourceManager.GetString(nameof(INVOICEITEMCARD_LBL_DETAILS), Culture);

        /// <summary>
        /// ITEM_COLCAP_PRICEA, LBL_PRICEA below and COL_CAP_PRICEA among the program captions are
        /// three keys; changing the wording of one in the resources leaves the others as they were.
        /// </summary>
        public static string ITEM_COLCAP_PRICEA => ResourceManager.GetString(nameof(ITEM_COLCAP_PRICEA), Culture);

        public static string ITEM_COLCAP_PRICEB => ResourceManager.GetString(nameof(ITEM_COLCAP_PRICEB), Culture);

        public static string ITEM_COLCAP_PRICEC => ResourceManager.GetString(nameof(ITEM_COLCAP_PRICEC), Culture);

        public static string LBL_BARCODE => ResourceManager.GetString(nameof(LBL_BARCODE), Culture);

        public static string LBL_CALC_ORDER => ResourceManager.GetString(nameof(LBL_CALC_ORDER), Culture);

        public static string LBL_COST => ResourceManager.GetString(nameof(LBL_COST), Culture);

        public static string LBL_ITEM_LOOKUP_CODE => ResourceManager.GetString(nameof(LBL_ITEM_LOOKUP_CODE), Culture);

        /// <summary>
        /// The getter returns text only and measures nothing: no length check on a lookup code
        /// happens here, whatever LBL_LC_CHECKLENGTH says.
        /// </summary>
        public static string LBL_LC_CHECKLENGTH => ResourceManager.GetString(nameof(LBL_LC_CHECKLENGTH), Culture);

        public static string LBL_LOOKUP_CODE_LENGTH => ResourceManager.GetString(nameof(LBL_LOOKUP_CODE_LENGTH), Culture);

        public static string LBL_MAXIMUM => ResourceManager.GetString(nameof(LBL_MAXIMUM), Culture);

        public static string LBL_MELDADEX_XML => ResourceManager.GetString(nameof(LBL_MELDADEX_XML), Culture);

        public static string LBL_MINIMUM => ResourceManager.GetString(nameof(LBL_MINIMUM), Culture);

        public static string LBL_PRICEA => ResourceManager.GetString(nameof(LBL_PRICEA), Culture);

        public static string LBL_PRICEB => ResourceManager.GetString(nameof(LBL_PRICEB), Culture);

        public static string LBL_PRICEC => ResourceManager.GetString(nameof(LBL_PRICEC), Culture);

        /// <summary>
        /// LBL_PRICEP follows the same pattern as LBL_PRICEA to LBL_PRICEC; each is looked up by
        /// its own full name, so the letter at the end is part of the key.
        /// </summary>
        public static string LBL_PRICEP => ResourceManager.GetString(nameof(LBL_PRICEP), Culture);

        public static string LBL_PROFILE_MATRIX_SEQ => ResourceManager.GetString(nameof(LBL_PROFILE_MATRIX_SEQ), Culture);

        public static string LBL_REPLACEMENT_COST => ResourceManager.GetString(nameof(LBL_REPLACEMENT_COST), Culture);

        public static string LBL_STANDARD => ResourceManager.GetString(nameof(LBL_STANDARD), Culture);

        public static string LBL_USER_FIELDS => ResourceManager.GetString(nameof(LBL_USER_FIELDS), Culture);

        public static string POLE_COLUMN_DESCRIPTION => ResourceManager.GetString(nameof(POLE_COLUMN_DESCRIPTION), Culture);

        public static string TAB_CALCULATION => ResourceManager.GetString(nameof(TAB_CALCULATION), Culture);

        public static string TAB_DEFAULTS => ResourceManager.GetString(nameof(TAB_DEFAULTS), Culture);

        public static string TAB_MANDATORY => ResourceManager.GetString(nameof(TAB_MANDATORY), Culture);

        public static string TAB_USER_FIELDS => ResourceManager.GetString(nameof(TAB_USER_FIELDS), Culture);

        public static string WIZ_MATRIX_ATTR => ResourceManager.GetString(nameof(WIZ_MATRIX_ATTR), Culture);
    }
}
