/*
 * Supplies captions and messages for worksheet, order, item pricing and store-setting screens,
 * again as static properties of the partial AppResource class. Each getter hands its own name and
 * the shared Culture to the shared ResourceManager. Adding a caption therefore means adding both a
 * property here and an entry of exactly the same name in the resource file. Being partial, these
 * members compile into the one AppResource type together with the manager, the culture and the
 * other caption groups, so their names must not collide with properties declared in any other
 * part.
 */
namespace MELDADEX.APP.Resources
{
    /// <summary>
    /// The captions and messages of the Central Manager's worksheet, order and store screens (072).
    /// </summary>
    public partial class AppResource
    {
        /// <summary>
        /// A missing resource file for the requested culture is not an error on its own, because
        /// lookup falls back to the neutral resources; only when no resource set can be found at
        /// all does GetString throw MissingManifestResourceException.
        /// </summary>
        public static string CMD_HELP => ResourceManager.GetString(nameof(CMD_HELP), Culture);

        public static string COL_CAP_ORDERNO => ResourceManager.GetString(nameof(COL_CAP_ORDERNO), Culture);

        public static string CUST_TAB_ADDITIONAL => ResourceManager.GetString(nameof(CUST_TAB_ADDITIONAL), Culture);

        public static string FLD_QUANTITY_DIS => ResourceManager.GetString(nameof(FLD_QUANTITY_DIS), Culture);

        public static string FRM_SNAP_GRID4 => ResourceManager.GetString(nameof(FRM_SNAP_GRID4), Culture);

        public static string ITEMCARD_GRB_REORDER => ResourceManager.GetString(nameof(ITEMCARD_GRB_REORDER), Culture);

        public static string ITEMCARD_LBL_DONOTORDER => ResourceManager.GetString(nameof(ITEMCARD_LBL_DONOTORDER), Culture);

        public static string ITEMCARD_LBL_NEWDONOTORDER => ResourceManager.GetString(nameof(ITEMCARD_LBL_NEWDONOTORDER), Culture);

        public static string ITEMCARD_LBL_NEWWEBITEM => ResourceManager.GetString(nameof(ITEMCARD_LBL_NEWWEBITEM), Culture);

        public static string ITEMPRICE_LBL_MINORDER => ResourceManager.GetString(nameof(ITEMPRICE_LBL_MINORDER), Culture);

        public static string ITEMPRICING_LBL_LOWERBOUND => ResourceManager.GetString(nameof(ITEMPRICING_LBL_LOWERBOUND), Culture);

        public static string ITEMPRICING_LBL_UPPERBOUND => ResourceManager.GetString(nameof(ITEMPRICING_LBL_UPPERBOUND), Culture);

        public static string ITEMPRICING_OPT_BUYDNQUN => ResourceManager.GetString(nameof(ITEMPRICING_OPT_BUYDNQUN), Culture);

        public static string LBL_ITEMDESCRIPTION => ResourceManager.GetString(nameof(LBL_ITEMDESCRIPTION), Culture);

        public static string LBL_WORKSHEET => ResourceManager.GetString(nameof(LBL_WORKSHEET), Culture);

        public static string LOTMATRIX_PREV_SALEPRICE => ResourceManager.GetString(nameof(LOTMATRIX_PREV_SALEPRICE), Culture);

        /// <summary>
        /// The returned text may be null when the key is absent from every culture's resources, so
        /// callers that concatenate it or measure its length should expect that.
        /// </summary>
        public static string MSG_CHECK_UPPERLOWERBOUND => ResourceManager.GetString(nameof(MSG_CHECK_UPPERLOWERBOUND), Culture);

        public static string SUPPLIER_COLUMN_FAXNO => ResourceManager.GetString(nameof(SUPPLIER_COLUMN_FAXNO), Culture);

        public static string VAL_ITEM_MPQ => ResourceManager.GetString(nameof(VAL_ITEM_MPQ), Culture);

        public static string VAL_RESTOCK_LEVEL => ResourceManager.GetString(nameof(VAL_RESTOCK_LEVEL), Culture);

        /// <summary>
        /// CHK_ASC and CHK_DESC are looked up under separate keys, so each can be translated on its
        /// own; nothing in these properties ties them together.
        /// </summary>
        public static string CHK_ASC => ResourceManager.GetString(nameof(CHK_ASC), Culture);

        public static string CHK_AUTO_RELEASE_ORDER => ResourceManager.GetString(nameof(CHK_AUTO_RELEASE_ORDER), Culture);

        public static string CHK_BLOCK_PURCHASE_ORDER => ResourceManager.GetString(nameof(CHK_BLOCK_PURCHASE_ORDER), Culture);

        public static string CHK_BLOCK_SHIPPING_TO => ResourceManager.GetString(nameof(CHK_BLOCK_SHIPPING_TO), Culture);

        public static string CHK_CHECK_MPQ => ResourceManager.GetString(nameof(CHK_CHECK_MPQ), Culture);

        public static string CHK_CHILD_REORDER => ResourceManager.GetString(nameof(CHK_CHILD_REORDER), Culture);

        public static string CHK_DESC => ResourceManager.GetString(nameof(CHK_DESC), Culture);

        public static string CHK_DISABLE_ORDER => ResourceManager.GetString(nameof(CHK_DISABLE_ORDER), Culture);

        public static string CHK_DO_NOT_ALLOW_CHANGE_PO_WHEN_SHIPPED => ResourceManager.GetString(nameof(CHK_DO_NOT_ALLOW_CHANGE_PO_WHEN_SHIPPED), Culture);

        public static string CHK_HIDE_MATRIX_HEADER => ResourceManager.GetString(nameof(CHK_HIDE_MATRIX_HEADER), Culture);

        public static string CHK_KIT_REORDER => ResourceManager.GetString(nameof(CHK_KIT_REORDER), Culture);

        /// <summary>
        /// The key is taken from the identifier at compile time, so LBL_2_DIAMENSIONS must appear
        /// in the resource file exactly as written, character for character and case included,
        /// since lookups are case-sensitive by default.
        /// </summary>
        public static string LBL_2_DIAMENSIONS => ResourceManager.GetString(nameof(LBL_2_DIAMENSIONS), Culture);

        public static string LBL_3_DIAMENSIONS => ResourceManager.GetString(nameof(LBL_3_DIAMENSIONS), Culture);

        public static string LBL_HIDE_COST_INFO_IN => ResourceManager.GetString(nameof(LBL_HIDE_COST_INFO_IN), Culture);

        public static string LBL_MATRIX => ResourceManager.GetString(nameof(LBL_MATRIX), Culture);

        public static string LBL_NEXT_NO => ResourceManager.GetString(nameof(LBL_NEXT_NO), Culture);

        public static string LBL_NO_OF_COLUMNS => ResourceManager.GetString(nameof(LBL_NO_OF_COLUMNS), Culture);

        public static string LBL_ORDER_SETTING => ResourceManager.GetString(nameof(LBL_ORDER_SETTING), Culture);

        public static string LBL_SORT_ENTRIES_BY => ResourceManager.GetString(nameof(LBL_SORT_ENTRIES_BY), Culture);

        /// <summary>
        /// These properties only read; nothing writes back to the resources, so changing the
        /// displayed text means editing the resource file, not this code.
        /// </summary>
        public static string TAB_GLOBAL_OPTION => ResourceManager.GetString(nameof(TAB_GLOBAL_OPTION), Culture);
    }
}
