/*
 * Exposes the Central Manager captions and messages as read-only static strings. Each one is
 * fetched from the class's ResourceManager property rather than from the AdminResources manager
 * that serves the admin text. Every getter passes nameof of itself as the key together with
 * Culture, so the key is always the identifier exactly as spelled, and the value is looked up
 * again on every read. Both files extend the same partial class, so a property name can exist in
 * only one of them, and each key is served from exactly one table.
 */
namespace MELDADEX.APP.Resources
{
    /// <summary>
    /// The captions and messages of the Central Manager's controllers and shared screens (068, 036).
    /// </summary>
    public partial class AppResource
    {
        /// <summary>
        /// Like every getter below, this one has no backing field. A caller that reads it twice may
        /// get two different strings if Culture changed in between, and it gets null if the table
        /// lacks the key for the whole culture chain.
        /// </summary>
        public static string AR_REPORT_ACC_BAL => ResourceManager.GetString(nameof(AR_REPORT_ACC_BAL), Culture);

        /// <summary>
        /// BTN_CAP_HIDE_EXPIRE_LIC and BTN_CAP_SHOW_EXPIRE_LIC are two keys read independently.
        /// Nothing here chooses between them; each getter simply returns its own entry.
        /// </summary>
        public static string BTN_CAP_HIDE_EXPIRE_LIC => ResourceManager.GetString(nameof(BTN_CAP_HIDE_EXPIRE_LIC), Culture);

        public static string BTN_CAP_SHOW_EXPIRE_LIC => ResourceManager.GetString(nameof(BTN_CAP_SHOW_EXPIRE_LIC), Culture);

        /// <summary>
        /// The key is taken literally from the identifier, spelling included. Renaming the property
        /// makes it look up a different entry, which returns null unless the table entry is renamed
        /// to match.
        /// </summary>
        public static string BTN_CHIELD_DESC => ResourceManager.GetString(nameof(BTN_CHIELD_DESC), Culture);

        public static string BTN_CHILED_LOOKUP_CODE => ResourceManager.GetString(nameof(BTN_CHILED_LOOKUP_CODE), Culture);

        /// <summary>
        /// BTN_CLOSE is read through this file's ResourceManager, while BTN_NEXT and BTN_FINISH
        /// come from AdminResources. Moving a key between the two tables therefore means moving its
        /// property between the two files as well.
        /// </summary>
        public static string BTN_CLOSE => ResourceManager.GetString(nameof(BTN_CLOSE), Culture);

        public static string BTN_MAT_LOOKUP_CODE => ResourceManager.GetString(nameof(BTN_MAT_LOOKUP_CODE), Culture);

        public static string CMD_JOB_TITLE => ResourceManager.GetString(nameof(CMD_JOB_TITLE), Culture);

        public static string COL_ACCOUNT_NUMBER => ResourceManager.GetString(nameof(COL_ACCOUNT_NUMBER), Culture);

        public static string COL_ACC_NAME => ResourceManager.GetString(nameof(COL_ACC_NAME), Culture);

        public static string COL_ADDR => ResourceManager.GetString(nameof(COL_ADDR), Culture);

        public static string COL_AGE_LIMIT => ResourceManager.GetString(nameof(COL_AGE_LIMIT), Culture);

        public static string COL_APPLY_TO_FIN_CHARGE => ResourceManager.GetString(nameof(COL_APPLY_TO_FIN_CHARGE), Culture);

        /// <summary>
        /// COL_BALANCE, COL_CLOSING_BAL and AR_REPORT_ACC_BAL are three separate keys. A culture
        /// may translate one and not the others, and the untranslated ones then fall back to the
        /// neutral table's text.
        /// </summary>
        public static string COL_BALANCE => ResourceManager.GetString(nameof(COL_BALANCE), Culture);

        public static string COL_CAPTION_RESTOCK_LEVEL => ResourceManager.GetString(nameof(COL_CAPTION_RESTOCK_LEVEL), Culture);

        public static string COL_CAPTION_SERIAL_NUM_CNT => ResourceManager.GetString(nameof(COL_CAPTION_SERIAL_NUM_CNT), Culture);

        public static string COL_CAPTION_TYPE => ResourceManager.GetString(nameof(COL_CAPTION_TYPE), Culture);

        public static string COL_CAP_CODE => ResourceManager.GetString(nameof(COL_CAP_CODE), Culture);

        public static string COL_CAP_CURR => ResourceManager.GetString(nameof(COL_CAP_CURR), Culture);

        public static string COL_CAP_DEPT => ResourceManager.GetString(nameof(COL_CAP_DEPT), Culture);

        public static string COL_CAP_REF_NO => ResourceManager.GetString(nameof(COL_CAP_REF_NO), Culture);

        public static string COL_CAP_REORDER_NO => ResourceManager.GetString(nameof(COL_CAP_REORDER_NO), Culture);

        public static string COL_CAP_REPLACEMENT_COST => ResourceManager.GetString(nameof(COL_CAP_REPLACEMENT_COST), Culture);

        /// <summary>
        /// The property returns a caption only and holds no drawer number or limit. The same holds
        /// for COL_FLOOR_LIMIT, COL_RETURN_LIMIT and the over/short columns below, which only
        /// supply wording.
        /// </summary>
        public static string COL_CASH_DRAWER_NO => ResourceManager.GetString(nameof(COL_CASH_DRAWER_NO), Culture);

        public static string COL_CITY => ResourceManager.GetString(nameof(COL_CITY), Culture);

        public static string COL_CLOSING_BAL => ResourceManager.GetString(nameof(COL_CLOSING_BAL), Culture);

        public static string COL_CLOSING_DATE => ResourceManager.GetString(nameof(COL_CLOSING_DATE), Culture);

        public static string COL_COMPANY => ResourceManager.GetString(nameof(COL_COMPANY), Culture);

        public static string COL_CONTACT => ResourceManager.GetString(nameof(COL_CONTACT), Culture);

        public static string COL_COUNTRY => ResourceManager.GetString(nameof(COL_COUNTRY), Culture);

        /// <summary>
        /// COL_CREDITLIMIT and COL_CREDIT_LIMIT are distinct keys. Each reads its own entry, so
        /// editing the text of one leaves the other unchanged.
        /// </summary>
        public static string COL_CREDITLIMIT => ResourceManager.GetString(nameof(COL_CREDITLIMIT), Culture);

        public static string COL_CREDIT_LIMIT => ResourceManager.GetString(nameof(COL_CREDIT_LIMIT), Culture);

        public static string COL_CREDIT_LIMIT_CHECK => ResourceManager.GetString(nameof(COL_CREDIT_LIMIT_CHECK), Culture);

        public static string COL_DIMENTIONS => ResourceManager.GetString(nameof(COL_DIMENTIONS), Culture);

        /// <summary>
        /// COL_EMAIL and LBL_EMAIL are separate entries, and a translation must supply both. A key
        /// missing from a satellite table falls back to the parent or neutral text, never to a
        /// similarly named sibling key.
        /// </summary>
        public static string COL_EMAIL => ResourceManager.GetString(nameof(COL_EMAIL), Culture);

        public static string COL_EXCHANGE_RATE => ResourceManager.GetString(nameof(COL_EXCHANGE_RATE), Culture);

        public static string COL_EXP_DATE => ResourceManager.GetString(nameof(COL_EXP_DATE), Culture);

        /// <summary>
        /// Only the caption is returned. No count of attempts or other data is held, read or
        /// formatted here.
        /// </summary>
        public static string COL_FAILED_LOGON_ATTEMPTS => ResourceManager.GetString(nameof(COL_FAILED_LOGON_ATTEMPTS), Culture);

        public static string COL_FIRST_NAME => ResourceManager.GetString(nameof(COL_FIRST_NAME), Culture);

        public static string COL_FLOOR_LIMIT => ResourceManager.GetString(nameof(COL_FLOOR_LIMIT), Culture);

        public static string COL_INCREMENT => ResourceManager.GetString(nameof(COL_INCREMENT), Culture);

        public static string COL_LAST_NAME => ResourceManager.GetString(nameof(COL_LAST_NAME), Culture);

        /// <summary>
        /// COL_LIC_TYPE returns a caption string only; no licence data is read or stored through
        /// this class.
        /// </summary>
        public static string COL_LIC_TYPE => ResourceManager.GetString(nameof(COL_LIC_TYPE), Culture);

        public static string COL_MAX_OVERSHORT_AMT => ResourceManager.GetString(nameof(COL_MAX_OVERSHORT_AMT), Culture);

        public static string COL_MAX_OVERSHORT_PERCENT => ResourceManager.GetString(nameof(COL_MAX_OVERSHORT_PERCENT), Culture);

        public static string COL_MESSAGE => ResourceManager.GetString(nameof(COL_MESSAGE), Culture);

        public static string COL_MIDDLE_NAME => ResourceManager.GetString(nameof(COL_MIDDLE_NAME), Culture);

        public static string COL_MIN_CHARGE => ResourceManager.GetString(nameof(COL_MIN_CHARGE), Culture);

        public static string COL_MOBILE => ResourceManager.GetString(nameof(COL_MOBILE), Culture);

        public static string COL_OVERSHORT_LIMIT_TYPE => ResourceManager.GetString(nameof(COL_OVERSHORT_LIMIT_TYPE), Culture);

        public static string COL_PASS_CHANGE_DATE => ResourceManager.GetString(nameof(COL_PASS_CHANGE_DATE), Culture);

        public static string COL_PASS_RESET_FLAG => ResourceManager.GetString(nameof(COL_PASS_RESET_FLAG), Culture);

        public static string COL_PAYTERMSID => ResourceManager.GetString(nameof(COL_PAYTERMSID), Culture);

        public static string COL_PHONE => ResourceManager.GetString(nameof(COL_PHONE), Culture);

        public static string COL_POSING_DATE => ResourceManager.GetString(nameof(COL_POSING_DATE), Culture);

        public static string COL_REF => ResourceManager.GetString(nameof(COL_REF), Culture);

        public static string COL_RETURN_LIMIT => ResourceManager.GetString(nameof(COL_RETURN_LIMIT), Culture);

        /// <summary>
        /// COL_SECURITY_LEVEL supplies wording only. Access levels are neither read nor checked by
        /// anything in this class.
        /// </summary>
        public static string COL_SECURITY_LEVEL => ResourceManager.GetString(nameof(COL_SECURITY_LEVEL), Culture);

        public static string COL_STATE => ResourceManager.GetString(nameof(COL_STATE), Culture);

        public static string COL_STATEMENT_TYPE => ResourceManager.GetString(nameof(COL_STATEMENT_TYPE), Culture);

        public static string COL_SUPPLIER_DEL_NO => ResourceManager.GetString(nameof(COL_SUPPLIER_DEL_NO), Culture);

        public static string COL_SUPP_INV_NO => ResourceManager.GetString(nameof(COL_SUPP_INV_NO), Culture);

        public static string COL_USE_PARTIAL => ResourceManager.GetString(nameof(COL_USE_PARTIAL), Culture);

        public static string COL_WEB_ITEM => ResourceManager.GetString(nameof(COL_WEB_ITEM), Culture);

        public static string COL_ZIP => ResourceManager.GetString(nameof(COL_ZIP), Culture);

        /// <summary>
        /// The CUST_ captions are separate from COL_FIRST_NAME, COL_LAST_NAME and similar column
        /// keys. Each property reads only its own entry, even where two texts happen to match.
        /// </summary>
        public static string CUST_FAXNUMBER => ResourceManager.GetString(nameof(CUST_FAXNUMBER), Culture);

        public static string CUST_LBL_FNAME => ResourceManager.GetString(nameof(CUST_LBL_FNAME), Culture);

        public static string CUST_LBL_LASTVISIT => ResourceManager.GetString(nameof(CUST_LBL_LASTVISIT), Culture);

        public static string CUST_LBL_LNAME => ResourceManager.GetString(nameof(CUST_LBL_LNAME), Culture);

        public static string CUST_LBL_PRICELEVEL => ResourceManager.GetString(nameof(CUST_LBL_PRICELEVEL), Culture);

        public static string CUST_LBL_TOTALSALE => ResourceManager.GetString(nameof(CUST_LBL_TOTALSALE), Culture);

        public static string CUST_LBL_VOUCHER => ResourceManager.GetString(nameof(CUST_LBL_VOUCHER), Culture);

        /// <summary>
        /// Error texts are fetched the same way as captions. As long as the table itself can be
        /// found, a missing key yields null rather than an exception.
        /// </summary>
        public static string ERR_LOGIN_USER => ResourceManager.GetString(nameof(ERR_LOGIN_USER), Culture);

        public static string FLD_ITEM_BINL => ResourceManager.GetString(nameof(FLD_ITEM_BINL), Culture);

        public static string FLD_ITEM_DESC => ResourceManager.GetString(nameof(FLD_ITEM_DESC), Culture);

        public static string FLD_ITEM_TYPE => ResourceManager.GetString(nameof(FLD_ITEM_TYPE), Culture);

        public static string FORMCAPTION_FINANCECHARGE => ResourceManager.GetString(nameof(FORMCAPTION_FINANCECHARGE), Culture);

        /// <summary>
        /// FRM_ACCOUNT, FRM_NAME_ACCOUNT and FRM_NAME_ACCOUNT_MANAGER are three keys. The shared
        /// prefix has no effect, because GetString matches the whole name.
        /// </summary>
        public static string FRM_ACCOUNT => ResourceManager.GetString(nameof(FRM_ACCOUNT), Culture);

        public static string FRM_MANAGER_USER_ROLES => ResourceManager.GetString(nameof(FRM_MANAGER_USER_ROLES), Culture);

        public static string FRM_NAME_ACCOUNT => ResourceManager.GetString(nameof(FRM_NAME_ACCOUNT), Culture);

        public static string FRM_NAME_ACCOUNT_MANAGER => ResourceManager.GetString(nameof(FRM_NAME_ACCOUNT_MANAGER), Culture);

        public static string FRM_NAME_ITEM_MSG => ResourceManager.GetString(nameof(FRM_NAME_ITEM_MSG), Culture);

        public static string FRM_PAY_TERMS => ResourceManager.GetString(nameof(FRM_PAY_TERMS), Culture);

        /// <summary>
        /// The trailing digit is part of the key and not an index; nothing in this class looks
        /// entries up by number.
        /// </summary>
        public static string FRM_SNAP_GRID5 => ResourceManager.GetString(nameof(FRM_SNAP_GRID5), Culture);

        /// <summary>
        /// FRM_TARES and MSG_ENTER_TARE_WEIGHT further down are separate keys. The weight value
        /// itself is part of neither.
        /// </summary>
        public static string FRM_TARES => ResourceManager.GetString(nameof(FRM_TARES), Culture);

        public static string INVOICE_LBL_TERMS => ResourceManager.GetString(nameof(INVOICE_LBL_TERMS), Culture);

        public static string INV_CR_NOTE => ResourceManager.GetString(nameof(INV_CR_NOTE), Culture);

        public static string INV_PURCHASE_ORDERS => ResourceManager.GetString(nameof(INV_PURCHASE_ORDERS), Culture);

        public static string INV_SUPPLIER => ResourceManager.GetString(nameof(INV_SUPPLIER), Culture);

        public static string INV_TRANSFER_INS => ResourceManager.GetString(nameof(INV_TRANSFER_INS), Culture);

        public static string INV_TRANSFER_OUTS => ResourceManager.GetString(nameof(INV_TRANSFER_OUTS), Culture);

        /// <summary>
        /// ITEMLOOKUPCODE, LBL_LOOKUP_CODE, ITEM_COLCAP_ITEMLC and VAL_ITEMLOOKUPCODE are four keys
        /// for four entries. The underscores are part of each key, so no two of these names can be
        /// swapped without changing what is read.
        /// </summary>
        public static string ITEMLOOKUPCODE => ResourceManager.GetString(nameof(ITEMLOOKUPCODE), Culture);

        public static string ITEM_COLCAP_AVAILQTY => ResourceManager.GetString(nameof(ITEM_COLCAP_AVAILQTY), Culture);

        public static string ITEM_COLCAP_DATECREATED => ResourceManager.GetString(nameof(ITEM_COLCAP_DATECREATED), Culture);

        public static string ITEM_COLCAP_EXTDESC => ResourceManager.GetString(nameof(ITEM_COLCAP_EXTDESC), Culture);

        public static string ITEM_COLCAP_ITEMLC => ResourceManager.GetString(nameof(ITEM_COLCAP_ITEMLC), Culture);

        public static string ITEM_COLCAP_LASTSOLD => ResourceManager.GetString(nameof(ITEM_COLCAP_LASTSOLD), Culture);

        /// <summary>
        /// The three ITEM_COLCAP_SUBDESC keys and the three LBL_SUBDESCRIPTION keys further down
        /// are six independent entries. The number at the end is part of each key and is never used
        /// as an index.
        /// </summary>
        public static string ITEM_COLCAP_SUBDESC1 => ResourceManager.GetString(nameof(ITEM_COLCAP_SUBDESC1), Culture);

        public static string ITEM_COLCAP_SUBDESC2 => ResourceManager.GetString(nameof(ITEM_COLCAP_SUBDESC2), Culture);

        public static string ITEM_COLCAP_SUBDESC3 => ResourceManager.GetString(nameof(ITEM_COLCAP_SUBDESC3), Culture);

        public static string ITEM_LOOKUP_CODE_HAS_BEEN_ASSIGNED => ResourceManager.GetString(nameof(ITEM_LOOKUP_CODE_HAS_BEEN_ASSIGNED), Culture);

        public static string ITEM_PURCH_UOM => ResourceManager.GetString(nameof(ITEM_PURCH_UOM), Culture);

        /// <summary>
        /// ITEM_SUBSTITUTE_DUPLICATE_MSG is a plain string with no duplicate check of its own. None
        /// of these properties runs any code besides the single lookup.
        /// </summary>
        public static string ITEM_SUBSTITUTE_DUPLICATE_MSG => ResourceManager.GetString(nameof(ITEM_SUBSTITUTE_DUPLICATE_MSG), Culture);

        public static string LBL_ACTIVATE => ResourceManager.GetString(nameof(LBL_ACTIVATE), Culture);

        public static string LBL_ADDRESS1 => ResourceManager.GetString(nameof(LBL_ADDRESS1), Culture);

        public static string LBL_ADDRESS2 => ResourceManager.GetString(nameof(LBL_ADDRESS2), Culture);

        public static string LBL_ALIAS => ResourceManager.GetString(nameof(LBL_ALIAS), Culture);

        public static string LBL_APPLICATION_METHOD => ResourceManager.GetString(nameof(LBL_APPLICATION_METHOD), Culture);

        /// <summary>
        /// The formula and rounding captions from here to LBL_ROUND_RESULT_UP are separate text
        /// entries. None of them holds or applies a rule; each only returns its wording for the
        /// current culture.
        /// </summary>
        public static string LBL_APPLY_FORMULA_TO_ALL_ROWS => ResourceManager.GetString(nameof(LBL_APPLY_FORMULA_TO_ALL_ROWS), Culture);

        public static string LBL_APPLY_FORMULA_TO_THIS_SELECTION => ResourceManager.GetString(nameof(LBL_APPLY_FORMULA_TO_THIS_SELECTION), Culture);

        public static string LBL_BILLINF_ACC_CODE => ResourceManager.GetString(nameof(LBL_BILLINF_ACC_CODE), Culture);

        public static string LBL_BINLOCATION => ResourceManager.GetString(nameof(LBL_BINLOCATION), Culture);

        public static string LBL_CATEGORIES => ResourceManager.GetString(nameof(LBL_CATEGORIES), Culture);

        public static string LBL_CATEGORY => ResourceManager.GetString(nameof(LBL_CATEGORY), Culture);

        public static string LBL_COMMENT => ResourceManager.GetString(nameof(LBL_COMMENT), Culture);

        public static string LBL_DATE_OPENED => ResourceManager.GetString(nameof(LBL_DATE_OPENED), Culture);

        public static string LBL_DIMENTIONS => ResourceManager.GetString(nameof(LBL_DIMENTIONS), Culture);

        public static string LBL_DONT_ROUND_RESULT => ResourceManager.GetString(nameof(LBL_DONT_ROUND_RESULT), Culture);

        public static string LBL_DUPLICATE_ENTRY => ResourceManager.GetString(nameof(LBL_DUPLICATE_ENTRY), Culture);

        public static string LBL_EMAIL => ResourceManager.GetString(nameof(LBL_EMAIL), Culture);

        public static string LBL_EXTENDEDPROPERTIES => ResourceManager.GetString(nameof(LBL_EXTENDEDPROPERTIES), Culture);

        public static string LBL_EXT_DESC => ResourceManager.GetString(nameof(LBL_EXT_DESC), Culture);

        public static string LBL_FAX => ResourceManager.GetString(nameof(LBL_FAX), Culture);

        public static string LBL_FINANCECHARGE_ANNUALINTRATE => ResourceManager.GetString(nameof(LBL_FINANCECHARGE_ANNUALINTRATE), Culture);

        public static string LBL_GENERAL_DESCRIPTION => ResourceManager.GetString(nameof(LBL_GENERAL_DESCRIPTION), Culture);

        public static string LBL_HOME_PAGE => ResourceManager.GetString(nameof(LBL_HOME_PAGE), Culture);

        public static string LBL_INACTIVE => ResourceManager.GetString(nameof(LBL_INACTIVE), Culture);

        public static string LBL_INVOICE_STATUS => ResourceManager.GetString(nameof(LBL_INVOICE_STATUS), Culture);

        /// <summary>
        /// LBL_LABEL here and LBL_LABELS in the admin file differ by one letter and are served by
        /// different managers. Each must therefore exist in its own table.
        /// </summary>
        public static string LBL_LABEL => ResourceManager.GetString(nameof(LBL_LABEL), Culture);

        public static string LBL_LICENSING => ResourceManager.GetString(nameof(LBL_LICENSING), Culture);

        public static string LBL_LOOKUP_CODE => ResourceManager.GetString(nameof(LBL_LOOKUP_CODE), Culture);

        /// <summary>
        /// LBL_MELDADEX_CENTRAL and LBL_MELDADEX_LICENSING_SERVER return whatever text the table
        /// holds for the current culture. The product name is not built in code.
        /// </summary>
        public static string LBL_MELDADEX_CENTRAL => ResourceManager.GetString(nameof(LBL_MELDADEX_CENTRAL), Culture);

        public static string LBL_MELDADEX_LICENSING_SERVER => ResourceManager.GetString(nameof(LBL_MELDADEX_LICENSING_SERVER), Culture);

        public static string LBL_MOBILE_NUMBER => ResourceManager.GetString(nameof(LBL_MOBILE_NUMBER), Culture);

        public static string LBL_NOOFDIGIT => ResourceManager.GetString(nameof(LBL_NOOFDIGIT), Culture);

        public static string LBL_PERCENTTEXT => ResourceManager.GetString(nameof(LBL_PERCENTTEXT), Culture);

        public static string LBL_PERCENT_OF_PROFIT => ResourceManager.GetString(nameof(LBL_PERCENT_OF_PROFIT), Culture);

        public static string LBL_PERCENT_OF_SALE => ResourceManager.GetString(nameof(LBL_PERCENT_OF_SALE), Culture);

        public static string LBL_PREFIX => ResourceManager.GetString(nameof(LBL_PREFIX), Culture);

        public static string LBL_PROPERTYNAME => ResourceManager.GetString(nameof(LBL_PROPERTYNAME), Culture);

        public static string LBL_PROPERTYVALUE => ResourceManager.GetString(nameof(LBL_PROPERTYVALUE), Culture);

        public static string LBL_REASON => ResourceManager.GetString(nameof(LBL_REASON), Culture);

        public static string LBL_REQ_DATE => ResourceManager.GetString(nameof(LBL_REQ_DATE), Culture);

        public static string LBL_ROLE => ResourceManager.GetString(nameof(LBL_ROLE), Culture);

        public static string LBL_ROUND_RESULT_CONFI_RULES => ResourceManager.GetString(nameof(LBL_ROUND_RESULT_CONFI_RULES), Culture);

        public static string LBL_ROUND_RESULT_DOWN => ResourceManager.GetString(nameof(LBL_ROUND_RESULT_DOWN), Culture);

        public static string LBL_ROUND_RESULT_UP => ResourceManager.GetString(nameof(LBL_ROUND_RESULT_UP), Culture);

        public static string LBL_RPT_PERCENTAGE => ResourceManager.GetString(nameof(LBL_RPT_PERCENTAGE), Culture);

        public static string LBL_SHIP_METHOD => ResourceManager.GetString(nameof(LBL_SHIP_METHOD), Culture);

        public static string LBL_SHIP_VIA => ResourceManager.GetString(nameof(LBL_SHIP_VIA), Culture);

        public static string LBL_STATUS => ResourceManager.GetString(nameof(LBL_STATUS), Culture);

        public static string LBL_SUBDESCRIPTION1 => ResourceManager.GetString(nameof(LBL_SUBDESCRIPTION1), Culture);

        public static string LBL_SUBDESCRIPTION2 => ResourceManager.GetString(nameof(LBL_SUBDESCRIPTION2), Culture);

        public static string LBL_SUBDESCRIPTION3 => ResourceManager.GetString(nameof(LBL_SUBDESCRIPTION3), Culture);

        public static string LBL_TAX => ResourceManager.GetString(nameof(LBL_TAX), Culture);

        /// <summary>
        /// LBL_TITLE1 to LBL_TITLE3 and REC_USER_TITLE1 are four distinct keys. Reading LBL_TITLE1
        /// never returns the REC_USER_TITLE1 entry, even if their texts match.
        /// </summary>
        public static string LBL_TITLE1 => ResourceManager.GetString(nameof(LBL_TITLE1), Culture);

        public static string LBL_TITLE2 => ResourceManager.GetString(nameof(LBL_TITLE2), Culture);

        public static string LBL_TITLE3 => ResourceManager.GetString(nameof(LBL_TITLE3), Culture);

        public static string LBL_USER_ROLES => ResourceManager.GetString(nameof(LBL_USER_ROLES), Culture);

        public static string LBL_WEIGHT => ResourceManager.GetString(nameof(LBL_WEIGHT), Culture);

        /// <summary>
        /// The LOTMATRIX_ captions are separate keys. LOTMATRIX_TAX and LBL_TAX read different
        /// entries, even where their wording is the same.
        /// </summary>
        public static string LOTMATRIX_DATE_VALIDATION => ResourceManager.GetString(nameof(LOTMATRIX_DATE_VALIDATION), Culture);

        public static string LOTMATRIX_PREV_LASTRECE => ResourceManager.GetString(nameof(LOTMATRIX_PREV_LASTRECE), Culture);

        public static string LOTMATRIX_PREV_LASTUPDATE => ResourceManager.GetString(nameof(LOTMATRIX_PREV_LASTUPDATE), Culture);

        public static string LOTMATRIX_PREV_QUTCOMM => ResourceManager.GetString(nameof(LOTMATRIX_PREV_QUTCOMM), Culture);

        public static string LOTMATRIX_TAX => ResourceManager.GetString(nameof(LOTMATRIX_TAX), Culture);

        public static string MASK_MATRIX_DESC => ResourceManager.GetString(nameof(MASK_MATRIX_DESC), Culture);

        /// <summary>
        /// The MERCH_ captions are fetched one key at a time on every read. With no cache here,
        /// reading them again after Culture changes yields the new language.
        /// </summary>
        public static string MERCH_CATEGORY => ResourceManager.GetString(nameof(MERCH_CATEGORY), Culture);

        public static string MERCH_CHARGES => ResourceManager.GetString(nameof(MERCH_CHARGES), Culture);

        public static string MERCH_CURRENCIES => ResourceManager.GetString(nameof(MERCH_CURRENCIES), Culture);

        public static string MERCH_DEPT => ResourceManager.GetString(nameof(MERCH_DEPT), Culture);

        public static string MERCH_DISCOUNTS => ResourceManager.GetString(nameof(MERCH_DISCOUNTS), Culture);

        public static string MERCH_ITEM => ResourceManager.GetString(nameof(MERCH_ITEM), Culture);

        public static string MERCH_ITEM_TAXES => ResourceManager.GetString(nameof(MERCH_ITEM_TAXES), Culture);

        public static string MERCH_NEW_ITEM_WKSH => ResourceManager.GetString(nameof(MERCH_NEW_ITEM_WKSH), Culture);

        public static string MERCH_PURCHASERS => ResourceManager.GetString(nameof(MERCH_PURCHASERS), Culture);

        public static string MERCH_REASONCODES => ResourceManager.GetString(nameof(MERCH_REASONCODES), Culture);

        public static string MERCH_SALES_TAXES => ResourceManager.GetString(nameof(MERCH_SALES_TAXES), Culture);

        public static string MERCH_SHIPMETHODS => ResourceManager.GetString(nameof(MERCH_SHIPMETHODS), Culture);

        public static string MERCH_SUPPLIERS => ResourceManager.GetString(nameof(MERCH_SUPPLIERS), Culture);

        public static string MERCH_TENDER_TYPES => ResourceManager.GetString(nameof(MERCH_TENDER_TYPES), Culture);

        /// <summary>
        /// From here on, validation messages are fetched exactly like captions. GetString returns
        /// the text as stored, so any placeholders in it stay unfilled until the caller formats
        /// them.
        /// </summary>
        public static string MSG_CANNOT_SAME_OLD_PASSWORD => ResourceManager.GetString(nameof(MSG_CANNOT_SAME_OLD_PASSWORD), Culture);

        public static string MSG_CODEBLANK => ResourceManager.GetString(nameof(MSG_CODEBLANK), Culture);

        public static string MSG_CONFIRM_DEACTIVATE => ResourceManager.GetString(nameof(MSG_CONFIRM_DEACTIVATE), Culture);

        public static string MSG_CONFIRM_RELICENSE => ResourceManager.GetString(nameof(MSG_CONFIRM_RELICENSE), Culture);

        public static string MSG_DIMENSIONNAME_UNIQUE => ResourceManager.GetString(nameof(MSG_DIMENSIONNAME_UNIQUE), Culture);

        /// <summary>
        /// MSG_DISCOUNT_QTYGRETERTHANZERO, MSG_DUPLICATENOTZEROQUANTITY_NOTALLOW and
        /// MSG_QUANTITYPRICE_NONZERO only return message text. The quantity and price rules they
        /// describe are not tested in this class.
        /// </summary>
        public static string MSG_DISCOUNT_QTYGRETERTHANZERO => ResourceManager.GetString(nameof(MSG_DISCOUNT_QTYGRETERTHANZERO), Culture);

        public static string MSG_DUPLICATENOTZEROQUANTITY_NOTALLOW => ResourceManager.GetString(nameof(MSG_DUPLICATENOTZEROQUANTITY_NOTALLOW), Culture);

        public static string MSG_EMAILADDRESS => ResourceManager.GetString(nameof(MSG_EMAILADDRESS), Culture);

        public static string MSG_ENTER_TARE_WEIGHT => ResourceManager.GetString(nameof(MSG_ENTER_TARE_WEIGHT), Culture);

        public static string MSG_ENTRY_REQ => ResourceManager.GetString(nameof(MSG_ENTRY_REQ), Culture);

        /// <summary>
        /// MSG_LIC_INVALID only supplies message text; no licence check is made in this class.
        /// </summary>
        public static string MSG_LIC_INVALID => ResourceManager.GetString(nameof(MSG_LIC_INVALID), Culture);

        public static string MSG_NOT_UNIQUE => ResourceManager.GetString(nameof(MSG_NOT_UNIQUE), Culture);

        public static string MSG_POLE_BLANKMESSAGE => ResourceManager.GetString(nameof(MSG_POLE_BLANKMESSAGE), Culture);

        public static string MSG_QUANTITYPRICE_NONZERO => ResourceManager.GetString(nameof(MSG_QUANTITYPRICE_NONZERO), Culture);

        public static string MSG_SUPPLIERNAME_BLANK => ResourceManager.GetString(nameof(MSG_SUPPLIERNAME_BLANK), Culture);

        public static string MSG_TENDER_UNIQUEDATA => ResourceManager.GetString(nameof(MSG_TENDER_UNIQUEDATA), Culture);

        public static string MSG_TOTALSAVING => ResourceManager.GetString(nameof(MSG_TOTALSAVING), Culture);

        public static string MSG_TOTALVISITS => ResourceManager.GetString(nameof(MSG_TOTALVISITS), Culture);

        public static string MSG_UPDATE_MATRIXCOMPONENT => ResourceManager.GetString(nameof(MSG_UPDATE_MATRIXCOMPONENT), Culture);

        public static string ORDERCARD_LBL_DELIVERYSTATUS => ResourceManager.GetString(nameof(ORDERCARD_LBL_DELIVERYSTATUS), Culture);

        public static string ORDERCARD_LBL_INVOICEDIS => ResourceManager.GetString(nameof(ORDERCARD_LBL_INVOICEDIS), Culture);

        public static string ORDERCARD_LBL_ORDERDATE => ResourceManager.GetString(nameof(ORDERCARD_LBL_ORDERDATE), Culture);

        public static string ORDERCARD_LBL_REQUISITIONER => ResourceManager.GetString(nameof(ORDERCARD_LBL_REQUISITIONER), Culture);

        public static string ORDERCARD_LBL_SHIPTO => ResourceManager.GetString(nameof(ORDERCARD_LBL_SHIPTO), Culture);

        public static string PURCHASER_CARD => ResourceManager.GetString(nameof(PURCHASER_CARD), Culture);

        public static string QUANTITYDIS_TEXT => ResourceManager.GetString(nameof(QUANTITYDIS_TEXT), Culture);

        public static string RADIO_CUSTOMERS => ResourceManager.GetString(nameof(RADIO_CUSTOMERS), Culture);

        public static string REC_USER_TITLE1 => ResourceManager.GetString(nameof(REC_USER_TITLE1), Culture);

        public static string RPT_PURCHASE_ORDERS => ResourceManager.GetString(nameof(RPT_PURCHASE_ORDERS), Culture);

        public static string SALESREP_COLUMN_TELEPHONE => ResourceManager.GetString(nameof(SALESREP_COLUMN_TELEPHONE), Culture);

        public static string SALESREP_FORM_CAPTION => ResourceManager.GetString(nameof(SALESREP_FORM_CAPTION), Culture);

        public static string SETUP_SCHEDULES => ResourceManager.GetString(nameof(SETUP_SCHEDULES), Culture);

        public static string SHIPPING_CARRIER_NEW => ResourceManager.GetString(nameof(SHIPPING_CARRIER_NEW), Culture);

        /// <summary>
        /// The SUB_MNU_ keys share a prefix but are separate entries. Adding a new menu caption
        /// needs both a resx entry and a property whose name equals that key exactly.
        /// </summary>
        public static string SUB_MNU_ACC_GROUPS => ResourceManager.GetString(nameof(SUB_MNU_ACC_GROUPS), Culture);

        public static string SUB_MNU_ACC_MANAGERS => ResourceManager.GetString(nameof(SUB_MNU_ACC_MANAGERS), Culture);

        public static string SUB_MNU_FIN_CHARGES => ResourceManager.GetString(nameof(SUB_MNU_FIN_CHARGES), Culture);

        public static string SUB_MNU_STAT_TYPES => ResourceManager.GetString(nameof(SUB_MNU_STAT_TYPES), Culture);

        public static string SUPPLIERDIS_LBL_ENDDATE => ResourceManager.GetString(nameof(SUPPLIERDIS_LBL_ENDDATE), Culture);

        public static string SUPPLIERDIS_LBL_STARTDATE => ResourceManager.GetString(nameof(SUPPLIERDIS_LBL_STARTDATE), Culture);

        public static string SUPPLIER_CARD_CAPTION => ResourceManager.GetString(nameof(SUPPLIER_CARD_CAPTION), Culture);

        public static string SUPPLIER_COLUMN_PHNO => ResourceManager.GetString(nameof(SUPPLIER_COLUMN_PHNO), Culture);

        public static string SUPPLIER_TAXEXEMPT => ResourceManager.GetString(nameof(SUPPLIER_TAXEXEMPT), Culture);

        /// <summary>
        /// TOOL_EXIT comes from this file's manager, while TOOL_DISCONNECT in the admin file comes
        /// from AdminResources. The two are therefore translated in different tables.
        /// </summary>
        public static string TOOL_EXIT => ResourceManager.GetString(nameof(TOOL_EXIT), Culture);

        public static string TXT_PRIVILEGES => ResourceManager.GetString(nameof(TXT_PRIVILEGES), Culture);

        /// <summary>
        /// UNIQUE_MSG, MSG_NOT_UNIQUE, VAL_CODEUNIQUE and VAL_TITLEUNIQUE are four keys. Each
        /// returns only its own entry, and none of them checks uniqueness itself.
        /// </summary>
        public static string UNIQUE_MSG => ResourceManager.GetString(nameof(UNIQUE_MSG), Culture);

        public static string VAL_ACC_NUM_CANNOT_BLANK => ResourceManager.GetString(nameof(VAL_ACC_NUM_CANNOT_BLANK), Culture);

        public static string VAL_ALIAS_DIFFERENT_THAN_LOOKUPCODE => ResourceManager.GetString(nameof(VAL_ALIAS_DIFFERENT_THAN_LOOKUPCODE), Culture);

        public static string VAL_BLANKTITLE => ResourceManager.GetString(nameof(VAL_BLANKTITLE), Culture);

        public static string VAL_CANNOTPOINTTOITSELF => ResourceManager.GetString(nameof(VAL_CANNOTPOINTTOITSELF), Culture);

        /// <summary>
        /// VAL_CANNOTPOINTTOITSELF and VAL_CANNOTPOINTTOITSELFPARENT differ only by a suffix. A
        /// lookup matches the whole key, so the shorter name never returns the longer one's text.
        /// </summary>
        public static string VAL_CANNOTPOINTTOITSELFPARENT => ResourceManager.GetString(nameof(VAL_CANNOTPOINTTOITSELFPARENT), Culture);

        public static string VAL_CANNOT_BLANCK_OR_SPACES => ResourceManager.GetString(nameof(VAL_CANNOT_BLANCK_OR_SPACES), Culture);

        public static string VAL_CODEUNIQUE => ResourceManager.GetString(nameof(VAL_CODEUNIQUE), Culture);

        public static string VAL_DESCRIPTIONBLANCK => ResourceManager.GetString(nameof(VAL_DESCRIPTIONBLANCK), Culture);

        public static string VAL_DIMENSIONUNIQUE => ResourceManager.GetString(nameof(VAL_DIMENSIONUNIQUE), Culture);

        public static string VAL_DUPLICATEALIAS => ResourceManager.GetString(nameof(VAL_DUPLICATEALIAS), Culture);

        public static string VAL_DUPLICATE_ACC_NUM => ResourceManager.GetString(nameof(VAL_DUPLICATE_ACC_NUM), Culture);

        public static string VAL_FOR_DUPLICATE_SUPPLIER => ResourceManager.GetString(nameof(VAL_FOR_DUPLICATE_SUPPLIER), Culture);

        public static string VAL_ITEMCHANGEATTRIBUTEFORMATRIX => ResourceManager.GetString(nameof(VAL_ITEMCHANGEATTRIBUTEFORMATRIX), Culture);

        /// <summary>
        /// VAL_ITEMLOOKUPCODE and VAL_ITEMLOOKUPCODEUNIQUE are distinct keys. The longer one is
        /// never found through the shorter name, because GetString matches whole names and not
        /// prefixes.
        /// </summary>
        public static string VAL_ITEMLOOKUPCODE => ResourceManager.GetString(nameof(VAL_ITEMLOOKUPCODE), Culture);

        public static string VAL_ITEMLOOKUPCODEUNIQUE => ResourceManager.GetString(nameof(VAL_ITEMLOOKUPCODEUNIQUE), Culture);

        public static string VAL_ITEMONEDIMENSION => ResourceManager.GetString(nameof(VAL_ITEMONEDIMENSION), Culture);

        public static string VAL_ITEM_LASTCOST => ResourceManager.GetString(nameof(VAL_ITEM_LASTCOST), Culture);

        public static string VAL_KITNOTALLOWED => ResourceManager.GetString(nameof(VAL_KITNOTALLOWED), Culture);

        /// <summary>
        /// These two messages only return text; no maximum length is stored or enforced in this
        /// class.
        /// </summary>
        public static string VAL_MAX_LENGTH_PICTURE_NAME => ResourceManager.GetString(nameof(VAL_MAX_LENGTH_PICTURE_NAME), Culture);

        public static string VAL_MAX_LENGTH_PICTURE_PATH => ResourceManager.GetString(nameof(VAL_MAX_LENGTH_PICTURE_PATH), Culture);

        /// <summary>
        /// No restock levels are compared here; the property only returns the message for the
        /// current culture.
        /// </summary>
        public static string VAL_RESTOCK_LEVEL_MUST_BE_GREATER => ResourceManager.GetString(nameof(VAL_RESTOCK_LEVEL_MUST_BE_GREATER), Culture);

        public static string VAL_SELECTDEPT => ResourceManager.GetString(nameof(VAL_SELECTDEPT), Culture);

        public static string VAL_SHIP_ADDR_NAME => ResourceManager.GetString(nameof(VAL_SHIP_ADDR_NAME), Culture);

        /// <summary>
        /// This is the last key in the file. As with the rest, if the whole table cannot be found
        /// for any culture, GetString throws MissingManifestResourceException instead of returning
        /// null.
        /// </summary>
        public static string VAL_TITLEUNIQUE => ResourceManager.GetString(nameof(VAL_TITLEUNIQUE), Culture);
    }
}
