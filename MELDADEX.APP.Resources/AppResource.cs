/*
 * Holds the shared lookup machinery behind every caption of the partial AppResource class: one
 * lazily created ResourceManager bound to the assembly that declares AppResource, and a settable
 * Culture passed to every lookup. Every caption property, in each part of the class, reads through
 * these two members, so the manager must find the embedded resources under its base name before
 * any caption can resolve. Culture is plain static state with no change notification, so setting
 * it affects later reads only, and strings already handed out keep their old language. The
 * properties below are general item, cost, supplier and period captions resolved the same way.
 */
using System.Globalization;
using System.Resources;

namespace MELDADEX.APP.Resources
{
    /// <summary>
    /// The application's shared captions, read from AppResource.resx in the current UI culture.
    /// </summary>
    public partial class AppResource
    {
        /// <summary>
        /// Backing field for ResourceManager; it starts null and is filled on the first read of
        /// that property, so no resource work happens until some caption is first needed.
        /// </summary>
        private static ResourceManager resourceMan;

        public static ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                    resourceMan = new ResourceManager("MELDADEX.APP.Resources.AppResource", typeof(AppResource).Assembly);
                return resourceMan;
            }
        }

        /// <summary>
        /// While this is null, which it stays until something sets it, ResourceManager uses the
        /// thread's CurrentUICulture. When it is set, for example to fr-CA, lookup tries fr-CA,
        /// then fr, then the neutral resources.
        /// </summary>
        public static CultureInfo Culture { get; set; }

        /// <summary>
        /// If a culture other than the thread's UI culture is wanted, Culture has to be set before
        /// this or any other caption is read.
        /// </summary>
        public static string LBL_SALESREPR_INACTIVE => ResourceManager.GetString(nameof(LBL_SALESREPR_INACTIVE), Culture);

        public static string LBL_WHOLENUMBER => ResourceManager.GetString(nameof(LBL_WHOLENUMBER), Culture);

        public static string LBL_DO_NOT_ALLOW_EDIT_UNIT_OF_MEASURE => ResourceManager.GetString(nameof(LBL_DO_NOT_ALLOW_EDIT_UNIT_OF_MEASURE), Culture);

        public static string CANNOT_FIND_INFORMATION_ABOUT_THE_ITEM_SETTINGS => ResourceManager.GetString(nameof(CANNOT_FIND_INFORMATION_ABOUT_THE_ITEM_SETTINGS), Culture);

        public static string COL_CAPTION_COST => ResourceManager.GetString(nameof(COL_CAPTION_COST), Culture);

        public static string COL_CAPTION_PROMOTIONAL_COST => ResourceManager.GetString(nameof(COL_CAPTION_PROMOTIONAL_COST), Culture);

        public static string COL_LAST_ORDERED => ResourceManager.GetString(nameof(COL_LAST_ORDERED), Culture);

        public static string COL_LAST_RECEIVED => ResourceManager.GetString(nameof(COL_LAST_RECEIVED), Culture);

        public static string COL_SUPPLIER_NAME => ResourceManager.GetString(nameof(COL_SUPPLIER_NAME), Culture);

        public static string FLD_ITEM_COST => ResourceManager.GetString(nameof(FLD_ITEM_COST), Culture);

        public static string ITEMMOVE_LBL_PON => ResourceManager.GetString(nameof(ITEMMOVE_LBL_PON), Culture);

        public static string ITEM_COLCAP_LASTCOST => ResourceManager.GetString(nameof(ITEM_COLCAP_LASTCOST), Culture);

        public static string ITEM_LOOKUP_CODE_DOES_NOT_GENERATE_AUTOMATICALLY => ResourceManager.GetString(nameof(ITEM_LOOKUP_CODE_DOES_NOT_GENERATE_AUTOMATICALLY), Culture);

        public static string LBL_ALLOWED_TO_ACCESS_THE_LOYALTY_PROGRAM => ResourceManager.GetString(nameof(LBL_ALLOWED_TO_ACCESS_THE_LOYALTY_PROGRAM), Culture);

        public static string LBL_COMMITTED => ResourceManager.GetString(nameof(LBL_COMMITTED), Culture);

        public static string LBL_ITEM_ONORDER => ResourceManager.GetString(nameof(LBL_ITEM_ONORDER), Culture);

        public static string LBL_LASE_WEEK => ResourceManager.GetString(nameof(LBL_LASE_WEEK), Culture);

        public static string LBL_LAST_MONTH => ResourceManager.GetString(nameof(LBL_LAST_MONTH), Culture);

        public static string LBL_LAST_YEAR => ResourceManager.GetString(nameof(LBL_LAST_YEAR), Culture);

        public static string LBL_MIN_ORDER => ResourceManager.GetString(nameof(LBL_MIN_ORDER), Culture);

        public static string LBL_PRICE => ResourceManager.GetString(nameof(LBL_PRICE), Culture);

        public static string LBL_PROFIT => ResourceManager.GetString(nameof(LBL_PROFIT), Culture);

        public static string LBL_QUANTITY => ResourceManager.GetString(nameof(LBL_QUANTITY), Culture);

        public static string LBL_SUPPLIER => ResourceManager.GetString(nameof(LBL_SUPPLIER), Culture);

        public static string LBL_THIS_MONTH => ResourceManager.GetString(nameof(LBL_THIS_MONTH), Culture);

        public static string LBL_THIS_WEEK => ResourceManager.GetString(nameof(LBL_THIS_WEEK), Culture);

        public static string LBL_THIS_YEAR => ResourceManager.GetString(nameof(LBL_THIS_YEAR), Culture);

        public static string LOTMATRIX_PREV_REORDERPOINT => ResourceManager.GetString(nameof(LOTMATRIX_PREV_REORDERPOINT), Culture);

        public static string LOTMATRIX_PREV_RESTOCKLEV => ResourceManager.GetString(nameof(LOTMATRIX_PREV_RESTOCKLEV), Culture);

        public static string MSG_REQUEST_CHECK_LOG => ResourceManager.GetString(nameof(MSG_REQUEST_CHECK_LOG), Culture);

        public static string MSG_TABLES_UPDATED_FAILED => ResourceManager.GetString(nameof(MSG_TABLES_UPDATED_FAILED), Culture);

        /// <summary>
        /// Messages such as this one are returned as plain text with no argument substitution, the
        /// same as labels.
        /// </summary>
        public static string NEXT_NUMBER_IS_NOT_A_VALID_NUMBER => ResourceManager.GetString(nameof(NEXT_NUMBER_IS_NOT_A_VALID_NUMBER), Culture);

        public static string ORDERITEMCARD_LBL_QTYRECEIVE => ResourceManager.GetString(nameof(ORDERITEMCARD_LBL_QTYRECEIVE), Culture);

        public static string PLEASE_ENTER_THE_ITEM_LOOKUP_CODE_MANUALLY => ResourceManager.GetString(nameof(PLEASE_ENTER_THE_ITEM_LOOKUP_CODE_MANUALLY), Culture);

        public static string RECEIPTFORMAT_LBL_SALES => ResourceManager.GetString(nameof(RECEIPTFORMAT_LBL_SALES), Culture);

        public static string SUPPLIER_COLUMN_MPQ => ResourceManager.GetString(nameof(SUPPLIER_COLUMN_MPQ), Culture);

        public static string VAL_ITEMAVAILABLE => ResourceManager.GetString(nameof(VAL_ITEMAVAILABLE), Culture);
    }
}
