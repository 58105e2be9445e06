/*
 * Adds the worksheet, order and store strings to CentralResource in the same way as the other
 * partial files: each getter passes its own name as key and the shared Culture to the lazily
 * created ResourceManager. It returns whatever GetString finds, or null when no culture in the
 * fallback chain has the key.
 */
namespace MELDADEX.APP.Resources
{
    /// <summary>
    /// The captions and messages of the Central Manager's worksheet, order and store screens (072).
    /// </summary>
    public partial class CentralResource
    {
        /// <summary>
        /// Reading this property checks no permission; it only returns the text stored under the
        /// key.
        /// </summary>
        public static string LBL_ACCESS_DENIED => ResourceManager.GetString(nameof(LBL_ACCESS_DENIED), Culture);

        public static string LBL_ACKNOWLEDGE => ResourceManager.GetString(nameof(LBL_ACKNOWLEDGE), Culture);

        public static string LBL_ADD_ROW => ResourceManager.GetString(nameof(LBL_ADD_ROW), Culture);

        public static string LBL_APPROVE => ResourceManager.GetString(nameof(LBL_APPROVE), Culture);

        /// <summary>
        /// The five LBL_BLOCK_SALES_ entries share a prefix only; each is its own key and needs its
        /// own resx entry in every culture that should translate it, otherwise that culture falls
        /// back to the neutral text.
        /// </summary>
        public static string LBL_BLOCK_SALES_AFTER_DATE => ResourceManager.GetString(nameof(LBL_BLOCK_SALES_AFTER_DATE), Culture);

        public static string LBL_BLOCK_SALES_BEFORE_DATE => ResourceManager.GetString(nameof(LBL_BLOCK_SALES_BEFORE_DATE), Culture);

        public static string LBL_BLOCK_SALES_REASON => ResourceManager.GetString(nameof(LBL_BLOCK_SALES_REASON), Culture);

        public static string LBL_BLOCK_SALES_SCHEDULE => ResourceManager.GetString(nameof(LBL_BLOCK_SALES_SCHEDULE), Culture);

        public static string LBL_BLOCK_SALES_TYPE => ResourceManager.GetString(nameof(LBL_BLOCK_SALES_TYPE), Culture);

        public static string LBL_BUYDOWNPRICE => ResourceManager.GetString(nameof(LBL_BUYDOWNPRICE), Culture);

        public static string LBL_CONTENTS => ResourceManager.GetString(nameof(LBL_CONTENTS), Culture);

        public static string LBL_DATE_TIME => ResourceManager.GetString(nameof(LBL_DATE_TIME), Culture);

        public static string LBL_DELETE_ROW => ResourceManager.GetString(nameof(LBL_DELETE_ROW), Culture);

        /// <summary>
        /// This key has an underscore between EFFECTIVE and DATETIME and differs from
        /// LBL_EFFECTIVEDATETIME in the dialog file; the two resolve independently.
        /// </summary>
        public static string LBL_EFFECTIVE_DATETIME => ResourceManager.GetString(nameof(LBL_EFFECTIVE_DATETIME), Culture);

        public static string LBL_ENTRIES => ResourceManager.GetString(nameof(LBL_ENTRIES), Culture);

        public static string LBL_EXISTINGSTORE => ResourceManager.GetString(nameof(LBL_EXISTINGSTORE), Culture);

        public static string LBL_EXISTINGSTOREGROUP => ResourceManager.GetString(nameof(LBL_EXISTINGSTOREGROUP), Culture);

        public static string LBL_EXISTINGSTOREGROUPINFO => ResourceManager.GetString(nameof(LBL_EXISTINGSTOREGROUPINFO), Culture);

        public static string LBL_EXISTINGSTOREINFO => ResourceManager.GetString(nameof(LBL_EXISTINGSTOREINFO), Culture);

        public static string LBL_NEWPRICE => ResourceManager.GetString(nameof(LBL_NEWPRICE), Culture);

        public static string LBL_NEW_QUANTITY_DISCOUNT => ResourceManager.GetString(nameof(LBL_NEW_QUANTITY_DISCOUNT), Culture);

        public static string LBL_PURCHASE_TAX => ResourceManager.GetString(nameof(LBL_PURCHASE_TAX), Culture);

        /// <summary>
        /// LBL_QUANTITY_AT_DEST, LBL_QUANTITY_AT_SOURCE and LBL_QUANTITY_XFER are looked up
        /// independently; no property combines them or computes a quantity.
        /// </summary>
        public static string LBL_QUANTITY_AT_DEST => ResourceManager.GetString(nameof(LBL_QUANTITY_AT_DEST), Culture);

        public static string LBL_QUANTITY_AT_SOURCE => ResourceManager.GetString(nameof(LBL_QUANTITY_AT_SOURCE), Culture);

        public static string LBL_QUANTITY_DISCOUNT => ResourceManager.GetString(nameof(LBL_QUANTITY_DISCOUNT), Culture);

        public static string LBL_QUANTITY_XFER => ResourceManager.GetString(nameof(LBL_QUANTITY_XFER), Culture);

        public static string LBL_STATUS => ResourceManager.GetString(nameof(LBL_STATUS), Culture);

        /// <summary>
        /// LBL_STOREKEY and LBL_STOREKEYINFO are distinct keys, as are the LBL_EXISTINGSTORE pairs
        /// above.
        /// </summary>
        public static string LBL_STOREKEY => ResourceManager.GetString(nameof(LBL_STOREKEY), Culture);

        public static string LBL_STOREKEYINFO => ResourceManager.GetString(nameof(LBL_STOREKEYINFO), Culture);

        public static string LBL_STORE_IS_INACTIVE => ResourceManager.GetString(nameof(LBL_STORE_IS_INACTIVE), Culture);

        public static string LBL_STORE_MANAGEMENT => ResourceManager.GetString(nameof(LBL_STORE_MANAGEMENT), Culture);

        public static string LBL_STORE_REGION => ResourceManager.GetString(nameof(LBL_STORE_REGION), Culture);

        public static string LBL_UNAPPROVE => ResourceManager.GetString(nameof(LBL_UNAPPROVE), Culture);

        public static string MNU_STORE => ResourceManager.GetString(nameof(MNU_STORE), Culture);

        /// <summary>
        /// MSG_STORE_INFORMATION_1 to _3 are three unrelated lookups; no property joins them, so
        /// any order or spacing between them is decided where they are read.
        /// </summary>
        public static string MSG_STORE_INFORMATION_1 => ResourceManager.GetString(nameof(MSG_STORE_INFORMATION_1), Culture);

        public static string MSG_STORE_INFORMATION_2 => ResourceManager.GetString(nameof(MSG_STORE_INFORMATION_2), Culture);

        public static string MSG_STORE_INFORMATION_3 => ResourceManager.GetString(nameof(MSG_STORE_INFORMATION_3), Culture);

        /// <summary>
        /// This message is only text: the property neither detects nor reports a failure, and
        /// returns null if the key is absent.
        /// </summary>
        public static string MSG_UNAPPROVE_WORKSHEET_FAIL => ResourceManager.GetString(nameof(MSG_UNAPPROVE_WORKSHEET_FAIL), Culture);
    }
}
