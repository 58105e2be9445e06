/*
 * Each static property returns one localized string by asking ResourceManager for the key equal to
 * its own name, in the Culture the class holds. Nothing is cached here: every read does a fresh
 * lookup, so a change of Culture shows on the next access. Because nameof supplies the key, a
 * property and its resource entry must be spelled identically. If they differ, the lookup finds
 * nothing and GetString returns null instead of throwing.
 */
namespace MELDADEX.APP.Resources
{
    /// <summary>
    /// The captions and messages of the WinForms framework (079), the resource editor (080), the
    /// admin core (052) and ForceInstallTables (082).
    /// </summary>
    public partial class AppResource
    {
        /// <summary>
        /// The key passed is the property name exactly as written. APP_PRODCT_NAME is looked up
        /// under that spelling, so the resource entry must carry the same name.
        /// </summary>
        public static string APP_Configuration => ResourceManager.GetString(nameof(APP_Configuration), Culture);

        public static string APP_PRODCT_NAME => ResourceManager.GetString(nameof(APP_PRODCT_NAME), Culture);

        public static string APP_Security => ResourceManager.GetString(nameof(APP_Security), Culture);

        /// <summary>
        /// When the current culture has no entry for a key, ResourceManager falls back to parent
        /// cultures and then to the neutral resources. A missing translation therefore yields the
        /// default text, not null.
        /// </summary>
        public static string ATN_Delete => ResourceManager.GetString(nameof(ATN_Delete), Culture);

        public static string ATN_Edit => ResourceManager.GetString(nameof(ATN_Edit), Culture);

        public static string ATN_Print => ResourceManager.GetString(nameof(ATN_Print), Culture);

        public static string Activate_License => ResourceManager.GetString(nameof(Activate_License), Culture);

        /// <summary>
        /// Prefixes such as BTN_ and CMD_ are part of the key. GetString compares names
        /// case-sensitively by default, so prefix and case must match the resource entry.
        /// </summary>
        public static string BTN_COPY => ResourceManager.GetString(nameof(BTN_COPY), Culture);

        public static string BTN_PASSWORD => ResourceManager.GetString(nameof(BTN_PASSWORD), Culture);

        public static string CARD_COLUMN_INACTIVE => ResourceManager.GetString(nameof(CARD_COLUMN_INACTIVE), Culture);

        public static string CHK_NEGATE => ResourceManager.GetString(nameof(CHK_NEGATE), Culture);

        public static string CMD_ADD => ResourceManager.GetString(nameof(CMD_ADD), Culture);

        public static string CMD_ALL => ResourceManager.GetString(nameof(CMD_ALL), Culture);

        public static string CMD_BACK => ResourceManager.GetString(nameof(CMD_BACK), Culture);

        /// <summary>
        /// Each getter performs its own lookup, so a form that reads ten captions makes ten
        /// ResourceManager calls, and each one uses the Culture current at that moment.
        /// </summary>
        public static string CMD_CANCEL => ResourceManager.GetString(nameof(CMD_CANCEL), Culture);

        public static string CMD_CHANGE => ResourceManager.GetString(nameof(CMD_CHANGE), Culture);

        public static string CMD_CLOSE => ResourceManager.GetString(nameof(CMD_CLOSE), Culture);

        public static string CMD_CONNECT => ResourceManager.GetString(nameof(CMD_CONNECT), Culture);

        public static string CMD_OK => ResourceManager.GetString(nameof(CMD_OK), Culture);

        public static string CMD_REMOVE_ALL => ResourceManager.GetString(nameof(CMD_REMOVE_ALL), Culture);

        public static string CMD_RUN => ResourceManager.GetString(nameof(CMD_RUN), Culture);

        public static string CMD_SAVE => ResourceManager.GetString(nameof(CMD_SAVE), Culture);

        public static string CMD_SELECT => ResourceManager.GetString(nameof(CMD_SELECT), Culture);

        public static string CMD_TEST => ResourceManager.GetString(nameof(CMD_TEST), Culture);

        public static string CMD_TESTDB_CON => ResourceManager.GetString(nameof(CMD_TESTDB_CON), Culture);

        public static string CMD_TEST_MAIL => ResourceManager.GetString(nameof(CMD_TEST_MAIL), Culture);

        /// <summary>
        /// The COLLATION_ entries are independent keys; nothing here ties them together or formats
        /// them. Any placeholders inside a returned string are left for the caller to fill.
        /// </summary>
        public static string COLLATION_COMPLETE_MSG => ResourceManager.GetString(nameof(COLLATION_COMPLETE_MSG), Culture);

        public static string COLLATION_DATABASECOLL_LBL => ResourceManager.GetString(nameof(COLLATION_DATABASECOLL_LBL), Culture);

        public static string COLLATION_HEADER => ResourceManager.GetString(nameof(COLLATION_HEADER), Culture);

        public static string COLLATION_NEWCOLLATION_LBL => ResourceManager.GetString(nameof(COLLATION_NEWCOLLATION_LBL), Culture);

        public static string COLLATION_SAVE_MSG => ResourceManager.GetString(nameof(COLLATION_SAVE_MSG), Culture);

        public static string COLLATION_SERVERCOLL_LBL => ResourceManager.GetString(nameof(COLLATION_SERVERCOLL_LBL), Culture);

        public static string COLLATION_SERVER_LBL => ResourceManager.GetString(nameof(COLLATION_SERVER_LBL), Culture);

        /// <summary>
        /// GetString throws InvalidOperationException if an entry under one of these names holds
        /// something other than a string, so each of these keys must be stored as a string
        /// resource.
        /// </summary>
        public static string COL_APPID => ResourceManager.GetString(nameof(COL_APPID), Culture);

        public static string COL_CAP_SUPPLIER => ResourceManager.GetString(nameof(COL_CAP_SUPPLIER), Culture);

        public static string COL_CUSTOMERID => ResourceManager.GetString(nameof(COL_CUSTOMERID), Culture);

        public static string COL_ITEM => ResourceManager.GetString(nameof(COL_ITEM), Culture);

        public static string COL_MANAGERID => ResourceManager.GetString(nameof(COL_MANAGERID), Culture);

        public static string COL_PASSWORD => ResourceManager.GetString(nameof(COL_PASSWORD), Culture);

        /// <summary>
        /// COL_PREVILEGES is looked up under exactly that spelling; the resource entry has to match
        /// it letter for letter.
        /// </summary>
        public static string COL_PREVILEGES => ResourceManager.GetString(nameof(COL_PREVILEGES), Culture);

        public static string COL_ROLEID => ResourceManager.GetString(nameof(COL_ROLEID), Culture);

        public static string COL_VERSION => ResourceManager.GetString(nameof(COL_VERSION), Culture);

        public static string DESCRIPTION_CAPTION => ResourceManager.GetString(nameof(DESCRIPTION_CAPTION), Culture);

        /// <summary>
        /// These getters are static and share one ResourceManager. It can be read from several
        /// threads, so calling them off the UI thread is allowed.
        /// </summary>
        public static string DLG_ERROR => ResourceManager.GetString(nameof(DLG_ERROR), Culture);

        public static string DLG_MESSAGE => ResourceManager.GetString(nameof(DLG_MESSAGE), Culture);

        /// <summary>
        /// The entries are ordered by ordinal comparison of their names, where upper-case letters
        /// sort before lower-case ones. That is why Deactivate_ follows DLG_ and the Failed_
        /// entries follow the FRM_ ones.
        /// </summary>
        public static string Deactivate_From_This_Computer => ResourceManager.GetString(nameof(Deactivate_From_This_Computer), Culture);

        public static string ERR_DATA_ACCESS => ResourceManager.GetString(nameof(ERR_DATA_ACCESS), Culture);

        public static string ERR_INVALID_PASSWORD => ResourceManager.GetString(nameof(ERR_INVALID_PASSWORD), Culture);

        public static string FLD_ITEM_CAT => ResourceManager.GetString(nameof(FLD_ITEM_CAT), Culture);

        public static string FOLDER_BROWSE_DESC => ResourceManager.GetString(nameof(FOLDER_BROWSE_DESC), Culture);

        public static string FORMAT_COL_CAPTION => ResourceManager.GetString(nameof(FORMAT_COL_CAPTION), Culture);

        /// <summary>
        /// FORM_CAPTION_REIGISTER is looked up under that spelling as it stands.
        /// </summary>
        public static string FORM_CAPTION_REIGISTER => ResourceManager.GetString(nameof(FORM_CAPTION_REIGISTER), Culture);

        public static string FRM_ADMIN_CN => ResourceManager.GetString(nameof(FRM_ADMIN_CN), Culture);

        public static string FRM_APPROLES => ResourceManager.GetString(nameof(FRM_APPROLES), Culture);

        public static string FRM_CHECK_FULL_NAME => ResourceManager.GetString(nameof(FRM_CHECK_FULL_NAME), Culture);

        public static string FRM_CHECK_PHONE_NUMBER => ResourceManager.GetString(nameof(FRM_CHECK_PHONE_NUMBER), Culture);

        public static string FRM_CUSTOMFIELD => ResourceManager.GetString(nameof(FRM_CUSTOMFIELD), Culture);

        public static string FRM_LISTSET => ResourceManager.GetString(nameof(FRM_LISTSET), Culture);

        public static string FRM_LISTVIEW => ResourceManager.GetString(nameof(FRM_LISTVIEW), Culture);

        /// <summary>
        /// FRM_LIST_SEARCH1 and FRM_LIST_SEARCH2 are separate keys, each resolved on its own; one
        /// can be present while the other is missing.
        /// </summary>
        public static string FRM_LIST_SEARCH1 => ResourceManager.GetString(nameof(FRM_LIST_SEARCH1), Culture);

        public static string FRM_LIST_SEARCH2 => ResourceManager.GetString(nameof(FRM_LIST_SEARCH2), Culture);

        public static string FRM_LIST_STATUS => ResourceManager.GetString(nameof(FRM_LIST_STATUS), Culture);

        public static string FRM_LOGINROLES => ResourceManager.GetString(nameof(FRM_LOGINROLES), Culture);

        public static string FRM_LOGIN_CNFP => ResourceManager.GetString(nameof(FRM_LOGIN_CNFP), Culture);

        public static string FRM_SELECT_CODE => ResourceManager.GetString(nameof(FRM_SELECT_CODE), Culture);

        public static string FRM_SELECT_NAME => ResourceManager.GetString(nameof(FRM_SELECT_NAME), Culture);

        /// <summary>
        /// Mixed-case names like Failed_Activate_License work the same way as the upper-case ones:
        /// the exact name, including case, is the key.
        /// </summary>
        public static string Failed_Activate_License => ResourceManager.GetString(nameof(Failed_Activate_License), Culture);

        public static string Failed_Deactivate_License => ResourceManager.GetString(nameof(Failed_Deactivate_License), Culture);

        public static string GRPBOX_OPTIONS => ResourceManager.GetString(nameof(GRPBOX_OPTIONS), Culture);

        public static string GRP_CONTACT_DETAILS => ResourceManager.GetString(nameof(GRP_CONTACT_DETAILS), Culture);

        public static string GRP_PHONE_DETAILS => ResourceManager.GetString(nameof(GRP_PHONE_DETAILS), Culture);

        public static string GRP_REGISTER_SETTINGS => ResourceManager.GetString(nameof(GRP_REGISTER_SETTINGS), Culture);

        public static string INVALID_AUTHORIZATION_MSG1 => ResourceManager.GetString(nameof(INVALID_AUTHORIZATION_MSG1), Culture);

        public static string INVALID_USERNAME_PASSWORD => ResourceManager.GetString(nameof(INVALID_USERNAME_PASSWORD), Culture);

        /// <summary>
        /// The LBL_ entries form the largest group. Adding one means adding both a property here
        /// and an entry with the same name in the resource file, since neither is derived from the
        /// other.
        /// </summary>
        public static string LBL_ACC_STATE => ResourceManager.GetString(nameof(LBL_ACC_STATE), Culture);

        public static string LBL_ACTION => ResourceManager.GetString(nameof(LBL_ACTION), Culture);

        public static string LBL_ACTIVEREPORTS => ResourceManager.GetString(nameof(LBL_ACTIVEREPORTS), Culture);

        public static string LBL_ADMIN_LABELS => ResourceManager.GetString(nameof(LBL_ADMIN_LABELS), Culture);

        public static string LBL_ADMIN_PIC => ResourceManager.GetString(nameof(LBL_ADMIN_PIC), Culture);

        public static string LBL_ADMIN_PURCHASE_ORDER => ResourceManager.GetString(nameof(LBL_ADMIN_PURCHASE_ORDER), Culture);

        public static string LBL_ADMIN_RECEIPTS => ResourceManager.GetString(nameof(LBL_ADMIN_RECEIPTS), Culture);

        public static string LBL_AREA_CODE => ResourceManager.GetString(nameof(LBL_AREA_CODE), Culture);

        public static string LBL_AUTH => ResourceManager.GetString(nameof(LBL_AUTH), Culture);

        public static string LBL_CHANGE_PASSWORD => ResourceManager.GetString(nameof(LBL_CHANGE_PASSWORD), Culture);

        public static string LBL_CHECKNUMBER => ResourceManager.GetString(nameof(LBL_CHECKNUMBER), Culture);

        public static string LBL_CONFIRMPASSWORD => ResourceManager.GetString(nameof(LBL_CONFIRMPASSWORD), Culture);

        public static string LBL_CONN => ResourceManager.GetString(nameof(LBL_CONN), Culture);

        public static string LBL_CONNECT_TO_SERVER => ResourceManager.GetString(nameof(LBL_CONNECT_TO_SERVER), Culture);

        public static string LBL_CON_TIMEOUT => ResourceManager.GetString(nameof(LBL_CON_TIMEOUT), Culture);

        public static string LBL_COUNTRY_REGION => ResourceManager.GetString(nameof(LBL_COUNTRY_REGION), Culture);

        public static string LBL_COY_RIGHT => ResourceManager.GetString(nameof(LBL_COY_RIGHT), Culture);

        public static string LBL_CUSTOM_CAPTION => ResourceManager.GetString(nameof(LBL_CUSTOM_CAPTION), Culture);

        public static string LBL_CUSTOM_FIELD_CAPTION => ResourceManager.GetString(nameof(LBL_CUSTOM_FIELD_CAPTION), Culture);

        public static string LBL_DATABASE => ResourceManager.GetString(nameof(LBL_DATABASE), Culture);

        public static string LBL_DATA_OPT => ResourceManager.GetString(nameof(LBL_DATA_OPT), Culture);

        public static string LBL_DB => ResourceManager.GetString(nameof(LBL_DB), Culture);

        public static string LBL_EMAIL_FROM => ResourceManager.GetString(nameof(LBL_EMAIL_FROM), Culture);

        public static string LBL_EMAIL_SUB => ResourceManager.GetString(nameof(LBL_EMAIL_SUB), Culture);

        public static string LBL_EMAIL_TO => ResourceManager.GetString(nameof(LBL_EMAIL_TO), Culture);

        public static string LBL_ENABLED => ResourceManager.GetString(nameof(LBL_ENABLED), Culture);

        public static string LBL_EXPORT_TO_EXCEL => ResourceManager.GetString(nameof(LBL_EXPORT_TO_EXCEL), Culture);

        public static string LBL_EXPORT_TO_PDF => ResourceManager.GetString(nameof(LBL_EXPORT_TO_PDF), Culture);

        public static string LBL_EXTENSION => ResourceManager.GetString(nameof(LBL_EXTENSION), Culture);

        /// <summary>
        /// LBL_FILELD is looked up under that spelling, so the resource entry must use it too.
        /// </summary>
        public static string LBL_FILELD => ResourceManager.GetString(nameof(LBL_FILELD), Culture);

        public static string LBL_FILTER => ResourceManager.GetString(nameof(LBL_FILTER), Culture);

        public static string LBL_FILTERS => ResourceManager.GetString(nameof(LBL_FILTERS), Culture);

        public static string LBL_FIRST => ResourceManager.GetString(nameof(LBL_FIRST), Culture);

        public static string LBL_HOME => ResourceManager.GetString(nameof(LBL_HOME), Culture);

        public static string LBL_HQ_NOT_SUPPORTED => ResourceManager.GetString(nameof(LBL_HQ_NOT_SUPPORTED), Culture);

        public static string LBL_INV_TRANS => ResourceManager.GetString(nameof(LBL_INV_TRANS), Culture);

        public static string LBL_LANG => ResourceManager.GetString(nameof(LBL_LANG), Culture);

        public static string LBL_LAST => ResourceManager.GetString(nameof(LBL_LAST), Culture);

        public static string LBL_LAYOUT_FOLDER => ResourceManager.GetString(nameof(LBL_LAYOUT_FOLDER), Culture);

        public static string LBL_LIST_OPTIONS => ResourceManager.GetString(nameof(LBL_LIST_OPTIONS), Culture);

        public static string LBL_LOCAL_NUMBER => ResourceManager.GetString(nameof(LBL_LOCAL_NUMBER), Culture);

        public static string LBL_LOGIN => ResourceManager.GetString(nameof(LBL_LOGIN), Culture);

        public static string LBL_LOGIN_FAILED_FOR => ResourceManager.GetString(nameof(LBL_LOGIN_FAILED_FOR), Culture);

        public static string LBL_MAIN_LAYOUT => ResourceManager.GetString(nameof(LBL_MAIN_LAYOUT), Culture);

        public static string LBL_MEMORIZE => ResourceManager.GetString(nameof(LBL_MEMORIZE), Culture);

        public static string LBL_MIDDLE => ResourceManager.GetString(nameof(LBL_MIDDLE), Culture);

        public static string LBL_NEW => ResourceManager.GetString(nameof(LBL_NEW), Culture);

        public static string LBL_NEWPASSWORD => ResourceManager.GetString(nameof(LBL_NEWPASSWORD), Culture);

        /// <summary>
        /// The three EAN13 entries and TITLE_FORM_RANDOM_WEIGHT_EAN13 are separate keys with no
        /// shared lookup, so each needs its own entry in every culture that translates them.
        /// </summary>
        public static string LBL_NOTE_CODE_RANDOM_WEIGHT_EAN13 => ResourceManager.GetString(nameof(LBL_NOTE_CODE_RANDOM_WEIGHT_EAN13), Culture);

        public static string LBL_NOTE_DESCRIPTION_CODE_RANDOM_WEIGHT_EAN13 => ResourceManager.GetString(nameof(LBL_NOTE_DESCRIPTION_CODE_RANDOM_WEIGHT_EAN13), Culture);

        public static string LBL_NOTE_EAN13 => ResourceManager.GetString(nameof(LBL_NOTE_EAN13), Culture);

        public static string LBL_NUMBER => ResourceManager.GetString(nameof(LBL_NUMBER), Culture);

        public static string LBL_OFFLINE => ResourceManager.GetString(nameof(LBL_OFFLINE), Culture);

        public static string LBL_OPERATOR => ResourceManager.GetString(nameof(LBL_OPERATOR), Culture);

        public static string LBL_PANELS_FOLDER => ResourceManager.GetString(nameof(LBL_PANELS_FOLDER), Culture);

        public static string LBL_POS => ResourceManager.GetString(nameof(LBL_POS), Culture);

        public static string LBL_POS_LAYOUT => ResourceManager.GetString(nameof(LBL_POS_LAYOUT), Culture);

        public static string LBL_PO_RECEIVE => ResourceManager.GetString(nameof(LBL_PO_RECEIVE), Culture);

        public static string LBL_RANDOM_WEIGHT_EAN13 => ResourceManager.GetString(nameof(LBL_RANDOM_WEIGHT_EAN13), Culture);

        public static string LBL_REFER_EULA_FOR_DETAILS => ResourceManager.GetString(nameof(LBL_REFER_EULA_FOR_DETAILS), Culture);

        public static string LBL_REFRESH => ResourceManager.GetString(nameof(LBL_REFRESH), Culture);

        public static string LBL_RESET_VIEW => ResourceManager.GetString(nameof(LBL_RESET_VIEW), Culture);

        public static string LBL_SERVER => ResourceManager.GetString(nameof(LBL_SERVER), Culture);

        public static string LBL_SERVER_NAME => ResourceManager.GetString(nameof(LBL_SERVER_NAME), Culture);

        /// <summary>
        /// The four SMTP labels come back as plain strings; nothing here trims or formats them
        /// before returning.
        /// </summary>
        public static string LBL_SMTP_HOST => ResourceManager.GetString(nameof(LBL_SMTP_HOST), Culture);

        public static string LBL_SMTP_PORT => ResourceManager.GetString(nameof(LBL_SMTP_PORT), Culture);

        public static string LBL_SMTP_SERVER => ResourceManager.GetString(nameof(LBL_SMTP_SERVER), Culture);

        public static string LBL_SMTP_USERNAME => ResourceManager.GetString(nameof(LBL_SMTP_USERNAME), Culture);

        public static string LBL_STOREPICTURE => ResourceManager.GetString(nameof(LBL_STOREPICTURE), Culture);

        public static string LBL_STORE_LOGO => ResourceManager.GetString(nameof(LBL_STORE_LOGO), Culture);

        public static string LBL_SUFFIX => ResourceManager.GetString(nameof(LBL_SUFFIX), Culture);

        public static string LBL_TERMINALS => ResourceManager.GetString(nameof(LBL_TERMINALS), Culture);

        public static string LBL_TEST_EMAIL_MESSAGE => ResourceManager.GetString(nameof(LBL_TEST_EMAIL_MESSAGE), Culture);

        public static string LBL_TRANS_RECEIVE => ResourceManager.GetString(nameof(LBL_TRANS_RECEIVE), Culture);

        public static string LBL_UNDO => ResourceManager.GetString(nameof(LBL_UNDO), Culture);

        public static string LBL_USER_ID => ResourceManager.GetString(nameof(LBL_USER_ID), Culture);

        public static string LBL_USER_NAME => ResourceManager.GetString(nameof(LBL_USER_NAME), Culture);

        public static string LBL_USE_E_RECEIPT => ResourceManager.GetString(nameof(LBL_USE_E_RECEIPT), Culture);

        public static string LBL_VERSION => ResourceManager.GetString(nameof(LBL_VERSION), Culture);

        /// <summary>
        /// The License_ entries follow the same one-key-per-property pattern. A missing entry
        /// surfaces as a null caption or message, not as an exception from this class.
        /// </summary>
        public static string License_Activated_Successfully => ResourceManager.GetString(nameof(License_Activated_Successfully), Culture);

        public static string License_Ask_For_Deactivate => ResourceManager.GetString(nameof(License_Ask_For_Deactivate), Culture);

        public static string License_Exceeded_The_Max_Simultaneous_User => ResourceManager.GetString(nameof(License_Exceeded_The_Max_Simultaneous_User), Culture);

        public static string License_Hostname => ResourceManager.GetString(nameof(License_Hostname), Culture);

        public static string License_IPAddress => ResourceManager.GetString(nameof(License_IPAddress), Culture);

        public static string License_Key => ResourceManager.GetString(nameof(License_Key), Culture);

        public static string License_Invalid_Msg => ResourceManager.GetString(nameof(License_Invalid_Msg), Culture);

        public static string License_Message_Title => ResourceManager.GetString(nameof(License_Message_Title), Culture);

        public static string License_Product => ResourceManager.GetString(nameof(License_Product), Culture);

        public static string License_To => ResourceManager.GetString(nameof(License_To), Culture);

        public static string License_Type => ResourceManager.GetString(nameof(License_Type), Culture);

        /// <summary>
        /// MENU_REPORTS and MNU_REC_ADD use different prefixes and are unrelated keys in the
        /// resource file.
        /// </summary>
        public static string MENU_REPORTS => ResourceManager.GetString(nameof(MENU_REPORTS), Culture);

        public static string MNU_REC_ADD => ResourceManager.GetString(nameof(MNU_REC_ADD), Culture);

        /// <summary>
        /// The MSG_ strings are returned raw. If an entry contains placeholders, the caller must
        /// format it; these getters never do.
        /// </summary>
        public static string MSG_ACCOUNTLOCKED => ResourceManager.GetString(nameof(MSG_ACCOUNTLOCKED), Culture);

        public static string MSG_ACTIVE_USER_VAL => ResourceManager.GetString(nameof(MSG_ACTIVE_USER_VAL), Culture);

        public static string MSG_ASK_SURE => ResourceManager.GetString(nameof(MSG_ASK_SURE), Culture);

        public static string MSG_BLANK_NEWPASSWORD => ResourceManager.GetString(nameof(MSG_BLANK_NEWPASSWORD), Culture);

        public static string MSG_CASHIERUPDATE => ResourceManager.GetString(nameof(MSG_CASHIERUPDATE), Culture);

        public static string MSG_CONFIRMPASS_MATCH => ResourceManager.GetString(nameof(MSG_CONFIRMPASS_MATCH), Culture);

        public static string MSG_DATA_ACCESS => ResourceManager.GetString(nameof(MSG_DATA_ACCESS), Culture);

        public static string MSG_FORCETOCHANGEPASSWORD => ResourceManager.GetString(nameof(MSG_FORCETOCHANGEPASSWORD), Culture);

        public static string MSG_INACTIVEUSER => ResourceManager.GetString(nameof(MSG_INACTIVEUSER), Culture);

        public static string MSG_LOGIN_NAME => ResourceManager.GetString(nameof(MSG_LOGIN_NAME), Culture);

        public static string MSG_LOGON_ATTEMPTS_FAIL => ResourceManager.GetString(nameof(MSG_LOGON_ATTEMPTS_FAIL), Culture);

        public static string MSG_NOT_CONNECT_TO_DB => ResourceManager.GetString(nameof(MSG_NOT_CONNECT_TO_DB), Culture);

        public static string MSG_OPERATION_OK => ResourceManager.GetString(nameof(MSG_OPERATION_OK), Culture);

        public static string MSG_PASSWORDEXPIRY_TITLE => ResourceManager.GetString(nameof(MSG_PASSWORDEXPIRY_TITLE), Culture);

        public static string MSG_PASSWORD_CHANGE => ResourceManager.GetString(nameof(MSG_PASSWORD_CHANGE), Culture);

        public static string MSG_PORT_ACCESS => ResourceManager.GetString(nameof(MSG_PORT_ACCESS), Culture);

        public static string MSG_SERVER_BLANK => ResourceManager.GetString(nameof(MSG_SERVER_BLANK), Culture);

        public static string MSG_SHIPPING_DELETE => ResourceManager.GetString(nameof(MSG_SHIPPING_DELETE), Culture);

        public static string MSG_SMTP_EMAIL_SEND => ResourceManager.GetString(nameof(MSG_SMTP_EMAIL_SEND), Culture);

        public static string MSG_SQLSERVICE_CLOSE => ResourceManager.GetString(nameof(MSG_SQLSERVICE_CLOSE), Culture);

        public static string MSG_TABLES_START_CREATE => ResourceManager.GetString(nameof(MSG_TABLES_START_CREATE), Culture);

        public static string MSG_TABLES_UPDATED_SUCCESSFULLY => ResourceManager.GetString(nameof(MSG_TABLES_UPDATED_SUCCESSFULLY), Culture);

        public static string MSG_VALIDEMAIL => ResourceManager.GetString(nameof(MSG_VALIDEMAIL), Culture);

        public static string PASSWORD_POLICY_TITLE => ResourceManager.GetString(nameof(PASSWORD_POLICY_TITLE), Culture);

        /// <summary>
        /// RADIO_AND and RADIO_OR are two separate lookups made per read, with no caching of
        /// either.
        /// </summary>
        public static string RADIO_AND => ResourceManager.GetString(nameof(RADIO_AND), Culture);

        public static string RADIO_OR => ResourceManager.GetString(nameof(RADIO_OR), Culture);

        /// <summary>
        /// The RD_ keys, like every key here, must exist under this exact case for each culture or
        /// be supplied by the fallback resources.
        /// </summary>
        public static string RD_SQL_AUTH => ResourceManager.GetString(nameof(RD_SQL_AUTH), Culture);

        public static string RD_WIN_AUTH => ResourceManager.GetString(nameof(RD_WIN_AUTH), Culture);

        public static string RECEIPTFORMAT_LBL_TITLE => ResourceManager.GetString(nameof(RECEIPTFORMAT_LBL_TITLE), Culture);

        public static string REPORT_GRP_CUSTOM => ResourceManager.GetString(nameof(REPORT_GRP_CUSTOM), Culture);

        public static string SALESREP_COLUMN_NUMBER => ResourceManager.GetString(nameof(SALESREP_COLUMN_NUMBER), Culture);

        public static string SETUP_MSG_DATA_ACCESS => ResourceManager.GetString(nameof(SETUP_MSG_DATA_ACCESS), Culture);

        public static string STORE_OPR_ADMIN => ResourceManager.GetString(nameof(STORE_OPR_ADMIN), Culture);

        public static string STORE_OPR_MANAGER => ResourceManager.GetString(nameof(STORE_OPR_MANAGER), Culture);

        public static string TAB_CHANGE => ResourceManager.GetString(nameof(TAB_CHANGE), Culture);

        public static string TAB_SMTP => ResourceManager.GetString(nameof(TAB_SMTP), Culture);

        public static string TITLE_FORM_RANDOM_WEIGHT_EAN13 => ResourceManager.GetString(nameof(TITLE_FORM_RANDOM_WEIGHT_EAN13), Culture);

        /// <summary>
        /// The TOOL_BTN_ navigation entries are independent keys; renaming one property changes
        /// only the key that property asks for.
        /// </summary>
        public static string TOOL_BTN_FIRST => ResourceManager.GetString(nameof(TOOL_BTN_FIRST), Culture);

        public static string TOOL_BTN_LAST => ResourceManager.GetString(nameof(TOOL_BTN_LAST), Culture);

        public static string TOOL_BTN_NEXT => ResourceManager.GetString(nameof(TOOL_BTN_NEXT), Culture);

        public static string TOOL_BTN_PREV => ResourceManager.GetString(nameof(TOOL_BTN_PREV), Culture);

        /// <summary>
        /// TOOL_BTN_SAVE1, SAVE2 and SAVE3 are three distinct keys, and each must have its own
        /// entry.
        /// </summary>
        public static string TOOL_BTN_SAVE1 => ResourceManager.GetString(nameof(TOOL_BTN_SAVE1), Culture);

        public static string TOOL_BTN_SAVE2 => ResourceManager.GetString(nameof(TOOL_BTN_SAVE2), Culture);

        public static string TOOL_BTN_SAVE3 => ResourceManager.GetString(nameof(TOOL_BTN_SAVE3), Culture);

        public static string TOOL_CONNECT => ResourceManager.GetString(nameof(TOOL_CONNECT), Culture);

        public static string TOOL_RIBBON_NAV => ResourceManager.GetString(nameof(TOOL_RIBBON_NAV), Culture);

        public static string TOOL_RIBBON_SAVE => ResourceManager.GetString(nameof(TOOL_RIBBON_SAVE), Culture);

        /// <summary>
        /// The TXT_ACTION_ entries are resolved one by one on each read, in whatever Culture is in
        /// effect at that moment.
        /// </summary>
        public static string TXT_ACTION_INSTALL => ResourceManager.GetString(nameof(TXT_ACTION_INSTALL), Culture);

        public static string TXT_ACTION_NONE => ResourceManager.GetString(nameof(TXT_ACTION_NONE), Culture);

        public static string TXT_ACTION_REMOVE => ResourceManager.GetString(nameof(TXT_ACTION_REMOVE), Culture);

        public static string TXT_ACTION_SCRIPT => ResourceManager.GetString(nameof(TXT_ACTION_SCRIPT), Culture);

        public static string TXT_ACTION_UPGRADE => ResourceManager.GetString(nameof(TXT_ACTION_UPGRADE), Culture);

        public static string TXT_FAULT_DATABASE => ResourceManager.GetString(nameof(TXT_FAULT_DATABASE), Culture);

        public static string TXT_LIST_ZERO => ResourceManager.GetString(nameof(TXT_LIST_ZERO), Culture);

        public static string TXT_NEW1 => ResourceManager.GetString(nameof(TXT_NEW1), Culture);

        /// <summary>
        /// The UG_ entries follow the same pattern; none of them depends on another.
        /// </summary>
        public static string UG_FILE_PATH => ResourceManager.GetString(nameof(UG_FILE_PATH), Culture);

        public static string UG_OFF_DB_SERVER => ResourceManager.GetString(nameof(UG_OFF_DB_SERVER), Culture);

        public static string UG_PRIMARY_DB_SERVER => ResourceManager.GetString(nameof(UG_PRIMARY_DB_SERVER), Culture);

        public static string UG_TEMP_FILES => ResourceManager.GetString(nameof(UG_TEMP_FILES), Culture);

        public static string UPDATEPO_LBL_APPLY => ResourceManager.GetString(nameof(UPDATEPO_LBL_APPLY), Culture);

        /// <summary>
        /// The key here is just VALUE, so the resource file needs an entry named exactly VALUE.
        /// </summary>
        public static string VALUE => ResourceManager.GetString(nameof(VALUE), Culture);

        public static string VAL_FOR_SAME_SERVER => ResourceManager.GetString(nameof(VAL_FOR_SAME_SERVER), Culture);

        public static string VAL_SMTP_REQUIRED_FIELDS => ResourceManager.GetString(nameof(VAL_SMTP_REQUIRED_FIELDS), Culture);

        public static string Validity_Period => ResourceManager.GetString(nameof(Validity_Period), Culture);

        /// <summary>
        /// These last three entries sit after Validity_Period, outside the alphabetical order.
        /// Position in the class has no effect on lookup, only the name does.
        /// </summary>
        public static string LBL_SELECTION_TYPE => ResourceManager.GetString(nameof(LBL_SELECTION_TYPE), Culture);

        public static string LBL_DEFINE => ResourceManager.GetString(nameof(LBL_DEFINE), Culture);

        public static string LBL_MAX_RECORDS => ResourceManager.GetString(nameof(LBL_MAX_RECORDS), Culture);
    }
}
