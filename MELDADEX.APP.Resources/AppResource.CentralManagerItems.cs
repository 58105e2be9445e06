/*
 * Turns the item screens' caption and message keys into static properties of AppResource, from the
 * tax check boxes and ordinal labels to the serial-number and delete-confirmation texts. All of
 * them resolve the same way: nameof supplies the key, and ResourceManager.GetString looks it up in
 * Culture and its parent cultures. Nothing is cached in this class, so callers always get the
 * language current at the moment of the read.
 */
namespace MELDADEX.APP.Resources
{
    /// <summary>
    /// The captions and messages of the Central Manager's item, item tax and quantity discount screens (072).
    /// </summary>
    public partial class AppResource
    {
        /// <summary>
        /// CHK_COMPUTE_TAX, CHK_COMPUTE_TAX_2 and CHK_COMPUTE_TAX_3 are three independent keys. The
        /// first carries no numeric suffix, so its key is exactly CHK_COMPUTE_TAX, and no
        /// CHK_COMPUTE_TAX_1 key is read by these properties.
        /// </summary>
        public static string CHK_COMPUTE_TAX => ResourceManager.GetString(nameof(CHK_COMPUTE_TAX), Culture);

        public static string CHK_COMPUTE_TAX_2 => ResourceManager.GetString(nameof(CHK_COMPUTE_TAX_2), Culture);

        public static string CHK_COMPUTE_TAX_3 => ResourceManager.GetString(nameof(CHK_COMPUTE_TAX_3), Culture);

        public static string DISCOUNT_MIXMATCH_PERCENTOFF => ResourceManager.GetString(nameof(DISCOUNT_MIXMATCH_PERCENTOFF), Culture);

        public static string DISCOUNT_MIXMATCH_UNITPRICE => ResourceManager.GetString(nameof(DISCOUNT_MIXMATCH_UNITPRICE), Culture);

        public static string DISCOUNT_OPTION3_LBL => ResourceManager.GetString(nameof(DISCOUNT_OPTION3_LBL), Culture);

        public static string DISCOUNT_OPTION4_LBL => ResourceManager.GetString(nameof(DISCOUNT_OPTION4_LBL), Culture);

        public static string GRP_APPLY_TAXES => ResourceManager.GetString(nameof(GRP_APPLY_TAXES), Culture);

        /// <summary>
        /// LBL_10TH comes before LBL_1ST because the names are in ordinal text order ('0' sorts
        /// before 'S'); the order of declarations has no effect on which resource each getter
        /// reads.
        /// </summary>
        public static string LBL_10TH => ResourceManager.GetString(nameof(LBL_10TH), Culture);

        public static string LBL_1ST => ResourceManager.GetString(nameof(LBL_1ST), Culture);

        public static string LBL_2ND => ResourceManager.GetString(nameof(LBL_2ND), Culture);

        public static string LBL_3RD => ResourceManager.GetString(nameof(LBL_3RD), Culture);

        public static string LBL_4TH => ResourceManager.GetString(nameof(LBL_4TH), Culture);

        public static string LBL_5TH => ResourceManager.GetString(nameof(LBL_5TH), Culture);

        public static string LBL_6TH => ResourceManager.GetString(nameof(LBL_6TH), Culture);

        public static string LBL_7TH => ResourceManager.GetString(nameof(LBL_7TH), Culture);

        public static string LBL_8TH => ResourceManager.GetString(nameof(LBL_8TH), Culture);

        public static string LBL_9TH => ResourceManager.GetString(nameof(LBL_9TH), Culture);

        public static string LBL_DISCOUNT_ODD_ITEMS => ResourceManager.GetString(nameof(LBL_DISCOUNT_ODD_ITEMS), Culture);

        /// <summary>
        /// LBL_LEVEL_A to LBL_LEVEL_C each read their own key, and none is derived from another, so
        /// a culture that lacks one of them falls back to the neutral text, or null, for that
        /// property only.
        /// </summary>
        public static string LBL_LEVEL_A => ResourceManager.GetString(nameof(LBL_LEVEL_A), Culture);

        public static string LBL_LEVEL_B => ResourceManager.GetString(nameof(LBL_LEVEL_B), Culture);

        public static string LBL_LEVEL_C => ResourceManager.GetString(nameof(LBL_LEVEL_C), Culture);

        public static string LBL_ON_RECEIPT => ResourceManager.GetString(nameof(LBL_ON_RECEIPT), Culture);

        public static string LBL_ORDER => ResourceManager.GetString(nameof(LBL_ORDER), Culture);

        public static string LBL_REG_PRICE => ResourceManager.GetString(nameof(LBL_REG_PRICE), Culture);

        public static string LBL_SALES_TAX_SELECTION => ResourceManager.GetString(nameof(LBL_SALES_TAX_SELECTION), Culture);

        /// <summary>
        /// The QUANTITYDIS_ properties return their captions as stored; this class computes no
        /// discount values, it only returns text.
        /// </summary>
        public static string QUANTITYDIS_LBL_DISCOUNTPRICE => ResourceManager.GetString(nameof(QUANTITYDIS_LBL_DISCOUNTPRICE), Culture);

        public static string QUANTITYDIS_LBL_PERCENT => ResourceManager.GetString(nameof(QUANTITYDIS_LBL_PERCENT), Culture);

        public static string QUANTITYDIS_LBL_PRICINGSCH => ResourceManager.GetString(nameof(QUANTITYDIS_LBL_PRICINGSCH), Culture);

        public static string QUANTITYDIS_LBL_QTYFULLPRICE => ResourceManager.GetString(nameof(QUANTITYDIS_LBL_QTYFULLPRICE), Culture);

        public static string QUANTITYDIS_LBL_QTYGETPRICE => ResourceManager.GetString(nameof(QUANTITYDIS_LBL_QTYGETPRICE), Culture);

        /// <summary>
        /// A second alphabetical run starts here with COL_CAP_ENDING_DATE; lookup is by name, so
        /// placing a property in either run changes nothing at run time.
        /// </summary>
        public static string COL_CAP_ENDING_DATE => ResourceManager.GetString(nameof(COL_CAP_ENDING_DATE), Culture);

        public static string COL_CAP_MIN_QTY => ResourceManager.GetString(nameof(COL_CAP_MIN_QTY), Culture);

        public static string COL_CAP_STARTING_DATE => ResourceManager.GetString(nameof(COL_CAP_STARTING_DATE), Culture);

        public static string GRB_SALESREPR_COMM => ResourceManager.GetString(nameof(GRB_SALESREPR_COMM), Culture);

        public static string GRP_CAPTION_MANAGE_SUPP => ResourceManager.GetString(nameof(GRP_CAPTION_MANAGE_SUPP), Culture);

        public static string ITEMCARD_LBL_PURCHASEUOM => ResourceManager.GetString(nameof(ITEMCARD_LBL_PURCHASEUOM), Culture);

        /// <summary>
        /// ITEMCARD_LBL_UNMQTY1 to ITEMCARD_LBL_UNMQTY3 each map to their own key including the
        /// digit; the digit is part of the name, not an index into any list.
        /// </summary>
        public static string ITEMCARD_LBL_UNMQTY1 => ResourceManager.GetString(nameof(ITEMCARD_LBL_UNMQTY1), Culture);

        public static string ITEMCARD_LBL_UNMQTY2 => ResourceManager.GetString(nameof(ITEMCARD_LBL_UNMQTY2), Culture);

        public static string ITEMCARD_LBL_UNMQTY3 => ResourceManager.GetString(nameof(ITEMCARD_LBL_UNMQTY3), Culture);

        public static string ITEMCARD_TAB_CAPTION => ResourceManager.GetString(nameof(ITEMCARD_TAB_CAPTION), Culture);

        public static string ITEMCARD_TAB_PURCHASE => ResourceManager.GetString(nameof(ITEMCARD_TAB_PURCHASE), Culture);

        public static string ITEMPRICE_LBL_LOCALCOST => ResourceManager.GetString(nameof(ITEMPRICE_LBL_LOCALCOST), Culture);

        public static string ITEMPRICE_LBL_PRIMARY => ResourceManager.GetString(nameof(ITEMPRICE_LBL_PRIMARY), Culture);

        public static string ITEMPRICE_LBL_REORDER => ResourceManager.GetString(nameof(ITEMPRICE_LBL_REORDER), Culture);

        public static string LBL_CHILE_REORDER => ResourceManager.GetString(nameof(LBL_CHILE_REORDER), Culture);

        public static string LBL_ENTRIES => ResourceManager.GetString(nameof(LBL_ENTRIES), Culture);

        public static string LBL_MANAGE_SUPP_COST => ResourceManager.GetString(nameof(LBL_MANAGE_SUPP_COST), Culture);

        public static string LBL_SELECT_PIC => ResourceManager.GetString(nameof(LBL_SELECT_PIC), Culture);

        public static string LBL_UNIT_PRICE => ResourceManager.GetString(nameof(LBL_UNIT_PRICE), Culture);

        /// <summary>
        /// OFFLINEINV_SERIALNO_1 to _3 follow the same rule: three separate keys, each resolved in
        /// Culture with fallback to parent cultures and then the neutral resources.
        /// </summary>
        public static string OFFLINEINV_SERIALNO_1 => ResourceManager.GetString(nameof(OFFLINEINV_SERIALNO_1), Culture);

        public static string OFFLINEINV_SERIALNO_2 => ResourceManager.GetString(nameof(OFFLINEINV_SERIALNO_2), Culture);

        public static string OFFLINEINV_SERIALNO_3 => ResourceManager.GetString(nameof(OFFLINEINV_SERIALNO_3), Culture);

        public static string TAB_ALIASES => ResourceManager.GetString(nameof(TAB_ALIASES), Culture);

        public static string TAB_CAPTION_PRICING => ResourceManager.GetString(nameof(TAB_CAPTION_PRICING), Culture);

        public static string TAB_KIT => ResourceManager.GetString(nameof(TAB_KIT), Culture);

        public static string TAB_OPTIONS => ResourceManager.GetString(nameof(TAB_OPTIONS), Culture);

        public static string TAB_SERIAL => ResourceManager.GetString(nameof(TAB_SERIAL), Culture);

        public static string TAB_SPECIAL => ResourceManager.GetString(nameof(TAB_SPECIAL), Culture);

        public static string TAB_SUBSTITUTES => ResourceManager.GetString(nameof(TAB_SUBSTITUTES), Culture);

        /// <summary>
        /// If neither the resources for the chosen culture nor the neutral resources can be found
        /// at all, GetString throws MissingManifestResourceException rather than returning null, so
        /// a read such as VAL_CONFIRMDELETE can fail outright.
        /// </summary>
        public static string VAL_CONFIRMDELETE => ResourceManager.GetString(nameof(VAL_CONFIRMDELETE), Culture);

        public static string VAL_INVALID_CURRENCY => ResourceManager.GetString(nameof(VAL_INVALID_CURRENCY), Culture);

        /// <summary>
        /// GetString throws InvalidOperationException when the entry stored under the key is not a
        /// string, so VAL_ITEM_COMMITTED must stay a text resource.
        /// </summary>
        public static string VAL_ITEM_COMMITTED => ResourceManager.GetString(nameof(VAL_ITEM_COMMITTED), Culture);

        /// <summary>
        /// VAL_NOTFOUND_PICTURE_PATH is only the message; this getter looks for no file and checks
        /// no path.
        /// </summary>
        public static string VAL_NOTFOUND_PICTURE_PATH => ResourceManager.GetString(nameof(VAL_NOTFOUND_PICTURE_PATH), Culture);
    }
}
