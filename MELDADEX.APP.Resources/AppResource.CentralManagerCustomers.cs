/*
 * Gathers the customer card's captions and validation messages, such as the alias-duplicate and
 * shipping-address texts, into static getters of AppResource. Each getter hands its identifier to
 * ResourceManager.GetString with Culture and returns the result without storing it. A caller that
 * reads the property again after Culture changes therefore gets the text for the new culture.
 */
namespace MELDADEX.APP.Resources
{
    /// <summary>
    /// The captions and messages of the Central Manager program's customer card (072).
    /// </summary>
    public partial class AppResource
    {
        /// <summary>
        /// When Culture is fr-CA, for example, GetString looks for CHK_CREATE_AR_ACC in the fr-CA
        /// resources, then in fr, then in the neutral resources, and returns null if none of them
        /// holds the key.
        /// </summary>
        public static string CHK_CREATE_AR_ACC => ResourceManager.GetString(nameof(CHK_CREATE_AR_ACC), Culture);

        public static string CHK_PRIMARY_SHIPPING_ADDRESS => ResourceManager.GetString(nameof(CHK_PRIMARY_SHIPPING_ADDRESS), Culture);

        public static string COL_CAP_PRICE => ResourceManager.GetString(nameof(COL_CAP_PRICE), Culture);

        public static string COL_EMAIL_ADDRESS => ResourceManager.GetString(nameof(COL_EMAIL_ADDRESS), Culture);

        public static string CUST_ACC_NUM => ResourceManager.GetString(nameof(CUST_ACC_NUM), Culture);

        public static string CUST_CAPTION_DATE => ResourceManager.GetString(nameof(CUST_CAPTION_DATE), Culture);

        public static string CUST_CHK_EMPLOYEE => ResourceManager.GetString(nameof(CUST_CHK_EMPLOYEE), Culture);

        public static string CUST_CHK_ENFORCEPURLIMIT => ResourceManager.GetString(nameof(CUST_CHK_ENFORCEPURLIMIT), Culture);

        public static string CUST_CHK_EXEMPT => ResourceManager.GetString(nameof(CUST_CHK_EXEMPT), Culture);

        public static string CUST_CHK_GLOBALCUST => ResourceManager.GetString(nameof(CUST_CHK_GLOBALCUST), Culture);

        public static string CUST_GRB_INF => ResourceManager.GetString(nameof(CUST_GRB_INF), Culture);

        public static string CUST_LBL_ADDINF => ResourceManager.GetString(nameof(CUST_LBL_ADDINF), Culture);

        public static string CUST_LBL_PRI_CASHIER => ResourceManager.GetString(nameof(CUST_LBL_PRI_CASHIER), Culture);

        public static string CUST_LBL_PRI_SALEREP => ResourceManager.GetString(nameof(CUST_LBL_PRI_SALEREP), Culture);

        public static string CUST_LBL_PURCINF => ResourceManager.GetString(nameof(CUST_LBL_PURCINF), Culture);

        public static string CUST_LBL_SAVING => ResourceManager.GetString(nameof(CUST_LBL_SAVING), Culture);

        public static string CUST_LBL_TOTALVISIT => ResourceManager.GetString(nameof(CUST_LBL_TOTALVISIT), Culture);

        public static string CUST_LBL_ZIPCODE => ResourceManager.GetString(nameof(CUST_LBL_ZIPCODE), Culture);

        /// <summary>
        /// Nothing here formats or fills in the text; whatever the resource holds for
        /// CUST_SHIPPING_EXISTINGBILL_MSG in the chosen culture is returned unchanged.
        /// </summary>
        public static string CUST_SHIPPING_EXISTINGBILL_MSG => ResourceManager.GetString(nameof(CUST_SHIPPING_EXISTINGBILL_MSG), Culture);

        public static string CUST_TAB_BILLINF => ResourceManager.GetString(nameof(CUST_TAB_BILLINF), Culture);

        public static string CUST_TAB_CUSTOPTIONAL => ResourceManager.GetString(nameof(CUST_TAB_CUSTOPTIONAL), Culture);

        public static string CUST_TAB_PURCHIS => ResourceManager.GetString(nameof(CUST_TAB_PURCHIS), Culture);

        public static string CUST_TAB_SHIPPINGADD => ResourceManager.GetString(nameof(CUST_TAB_SHIPPINGADD), Culture);

        public static string FORM_SHIPPING_ADDRESS => ResourceManager.GetString(nameof(FORM_SHIPPING_ADDRESS), Culture);

        public static string FRM_CONF_OPT_BARC_1 => ResourceManager.GetString(nameof(FRM_CONF_OPT_BARC_1), Culture);

        public static string GRP_ACC_INFO => ResourceManager.GetString(nameof(GRP_ACC_INFO), Culture);

        public static string GRP_ADDITIONAL_INFOR => ResourceManager.GetString(nameof(GRP_ADDITIONAL_INFOR), Culture);

        public static string ITEMMOVE_LBL_TRANS => ResourceManager.GetString(nameof(ITEMMOVE_LBL_TRANS), Culture);

        /// <summary>
        /// LBL_CHANGE_ACC_NO and LBL_CHANGE_ACC_NUMBER, declared next, are two separate keys; each
        /// reads its own resource entry, and editing the text of one has no effect on the other.
        /// </summary>
        public static string LBL_CHANGE_ACC_NO => ResourceManager.GetString(nameof(LBL_CHANGE_ACC_NO), Culture);

        public static string LBL_CHANGE_ACC_NUMBER => ResourceManager.GetString(nameof(LBL_CHANGE_ACC_NUMBER), Culture);

        public static string LBL_CUSTOMER_ALIASES => ResourceManager.GetString(nameof(LBL_CUSTOMER_ALIASES), Culture);

        public static string LBL_NEW_ACC_NUMBER => ResourceManager.GetString(nameof(LBL_NEW_ACC_NUMBER), Culture);

        public static string LBL_SETPRIMARY => ResourceManager.GetString(nameof(LBL_SETPRIMARY), Culture);

        public static string MSG_CHANGE_CUST_ACC_NO_CONFIRM => ResourceManager.GetString(nameof(MSG_CHANGE_CUST_ACC_NO_CONFIRM), Culture);

        /// <summary>
        /// MSG_DUPLICATEALISE and MSG_DUPLICATE_CUSTALIAS are likewise distinct keys looked up
        /// independently, so a caller must pick the property whose resource entry holds the wording
        /// it wants.
        /// </summary>
        public static string MSG_DUPLICATEALISE => ResourceManager.GetString(nameof(MSG_DUPLICATEALISE), Culture);

        public static string MSG_DUPLICATE_CUSTALIAS => ResourceManager.GetString(nameof(MSG_DUPLICATE_CUSTALIAS), Culture);

        /// <summary>
        /// The getter only returns a message and checks no field for blank input, so the test that
        /// decides when MSG_NOT_BLANK is shown lies with the caller.
        /// </summary>
        public static string MSG_NOT_BLANK => ResourceManager.GetString(nameof(MSG_NOT_BLANK), Culture);

        public static string SHIPPINGADD_VALIDATION_MSG => ResourceManager.GetString(nameof(SHIPPINGADD_VALIDATION_MSG), Culture);

        /// <summary>
        /// Because AppResource is partial, each identifier may appear in only one of its files;
        /// declaring TXT_LIST_NONE again in another AppResource file would be a compile-time
        /// duplicate-member error.
        /// </summary>
        public static string TXT_LIST_NONE => ResourceManager.GetString(nameof(TXT_LIST_NONE), Culture);
    }
}
