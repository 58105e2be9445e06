/*
 * Supplies, as read-only static string properties, the localized texts whose names cover tenders,
 * passwords and lockout, shipping carriers, matrix and lot matrix items, masks, licensing, orders
 * and validation. Every property follows the same one-line pattern: nameof turns the identifier
 * into a string at compile time, and that string is the key handed to ResourceManager.GetString
 * together with Culture. The text therefore comes from the resource set for Culture, or for the
 * current UI culture when Culture is null, falling back to parent cultures and then the neutral
 * resources. Nothing is stored in the class, so a read after Culture changes returns the other
 * language, while a value a caller has already copied stays as it was.
 */
namespace MELDADEX.APP.Resources
{
    /// <summary>
    /// The captions and messages of the Central Manager program's screens (072).
    /// </summary>
    public partial class AppResource
    {
        /// <summary>
        /// FLD_ITEM_DEP and MSG_ASK_DELETE sit ahead of the alphabetical run; position in the class
        /// is irrelevant, because each getter finds its text only by its own name.
        /// </summary>
        public static string FLD_ITEM_DEP => ResourceManager.GetString(nameof(FLD_ITEM_DEP), Culture);

        /// <summary>
        /// The getter returns the confirmation text alone; asking the user and acting on the answer
        /// are left to the calling code.
        /// </summary>
        public static string MSG_ASK_DELETE => ResourceManager.GetString(nameof(MSG_ASK_DELETE), Culture);

        /// <summary>
        /// With Culture set to de-DE, this read tries the de-DE resources for
        /// ACCOUNTLISTEDIT_LBL_ACCNO, then de, then the neutral resources, and returns the first
        /// match or null.
        /// </summary>
        public static string ACCOUNTLISTEDIT_LBL_ACCNO => ResourceManager.GetString(nameof(ACCOUNTLISTEDIT_LBL_ACCNO), Culture);

        public static string ACCOUNTLISTEDIT_LBL_TYPE => ResourceManager.GetString(nameof(ACCOUNTLISTEDIT_LBL_TYPE), Culture);

        /// <summary>
        /// AR_ACC_AGING and the AR_REPORT_ properties below are independent keys; none shares or
        /// reuses another's text.
        /// </summary>
        public static string AR_ACC_AGING => ResourceManager.GetString(nameof(AR_ACC_AGING), Culture);

        public static string AR_PAYMENT_ON_ACC => ResourceManager.GetString(nameof(AR_PAYMENT_ON_ACC), Culture);

        /// <summary>
        /// Each AR_REPORT_ getter yields a string and nothing else; no report is produced or run by
        /// the getter.
        /// </summary>
        public static string AR_REPORT_ACC_LIST => ResourceManager.GetString(nameof(AR_REPORT_ACC_LIST), Culture);

        public static string AR_REPORT_ACC_RECEV_DETAILED => ResourceManager.GetString(nameof(AR_REPORT_ACC_RECEV_DETAILED), Culture);

        public static string AR_REPORT_ACC_RECEV_SUMMARY => ResourceManager.GetString(nameof(AR_REPORT_ACC_RECEV_SUMMARY), Culture);

        /// <summary>
        /// ASSEMBLY_ITEMLC and LOTMATRIX_ITEMLC further down share an ending but are unrelated keys
        /// with their own resource entries.
        /// </summary>
        public static string ASSEMBLY_ITEMLC => ResourceManager.GetString(nameof(ASSEMBLY_ITEMLC), Culture);

        public static string BRG_SHIPPINGCARSERVICE => ResourceManager.GetString(nameof(BRG_SHIPPINGCARSERVICE), Culture);

        /// <summary>
        /// When no resource in the fallback chain has the key BTN_ADD, the property returns null,
        /// not the name of the key, so callers get no placeholder text.
        /// </summary>
        public static string BTN_ADD => ResourceManager.GetString(nameof(BTN_ADD), Culture);

        public static string BTN_BACK => ResourceManager.GetString(nameof(BTN_BACK), Culture);

        /// <summary>
        /// BTN_CANCEL is fetched at each access; code that reads it once and keeps the string holds
        /// the old language even if Culture later changes.
        /// </summary>
        public static string BTN_CANCEL => ResourceManager.GetString(nameof(BTN_CANCEL), Culture);

        public static string BTN_CHOOSE_COLS => ResourceManager.GetString(nameof(BTN_CHOOSE_COLS), Culture);

        /// <summary>
        /// BTN_DEL and BTN_REMOVE are two keys with separate entries; they are not aliases of one
        /// text.
        /// </summary>
        public static string BTN_DEL => ResourceManager.GetString(nameof(BTN_DEL), Culture);

        public static string BTN_NONE => ResourceManager.GetString(nameof(BTN_NONE), Culture);

        /// <summary>
        /// Every read of BTN_OK calls GetString again and the property keeps no copy, so switching
        /// Culture between two reads yields two different languages.
        /// </summary>
        public static string BTN_OK => ResourceManager.GetString(nameof(BTN_OK), Culture);

        public static string BTN_REMOVE => ResourceManager.GetString(nameof(BTN_REMOVE), Culture);

        /// <summary>
        /// BTN_TENDER_DENOMINATION and TENDER_DEN_FORM_CAPTION are different keys, so their texts
        /// can differ in any culture.
        /// </summary>
        public static string BTN_TENDER_DENOMINATION => ResourceManager.GetString(nameof(BTN_TENDER_DENOMINATION), Culture);

        public static string CAP_BATCH_FILTER => ResourceManager.GetString(nameof(CAP_BATCH_FILTER), Culture);

        /// <summary>
        /// CAP_BATCH_UNKN is returned exactly as stored under that key in the selected culture;
        /// this class adds no prefix, suffix or formatting.
        /// </summary>
        public static string CAP_BATCH_UNKN => ResourceManager.GetString(nameof(CAP_BATCH_UNKN), Culture);

        public static string CAP_STORE_NAME => ResourceManager.GetString(nameof(CAP_STORE_NAME), Culture);

        /// <summary>
        /// CARD_FORM_CAPTION, ORDERCARD_FORM_CAPTION and TENDER_FORM_CAPTION are separate keys; no
        /// caption is composed from a shared part.
        /// </summary>
        public static string CARD_FORM_CAPTION => ResourceManager.GetString(nameof(CARD_FORM_CAPTION), Culture);

        public static string CATEGORYCODE => ResourceManager.GetString(nameof(CATEGORYCODE), Culture);

        /// <summary>
        /// CHK_ACTIVE is a different key from CHK_CASHIER_IS_INACTIVE among the cashier captions;
        /// the two texts are kept and translated separately.
        /// </summary>
        public static string CHK_ACTIVE => ResourceManager.GetString(nameof(CHK_ACTIVE), Culture);

        public static string CHK_CUSTOM_MAX_RECORDS => ResourceManager.GetString(nameof(CHK_CUSTOM_MAX_RECORDS), Culture);

        public static string CHK_ENFORCE_FILTERS => ResourceManager.GetString(nameof(CHK_ENFORCE_FILTERS), Culture);

        public static string CHK_FILTERING => ResourceManager.GetString(nameof(CHK_FILTERING), Culture);

        /// <summary>
        /// CHK_FIXED_HEADERS and CHK_FIXE_ROWS, next, are read under their names exactly as
        /// written, so each resource entry must match its identifier character for character.
        /// </summary>
        public static string CHK_FIXED_HEADERS => ResourceManager.GetString(nameof(CHK_FIXED_HEADERS), Culture);

        public static string CHK_FIXE_ROWS => ResourceManager.GetString(nameof(CHK_FIXE_ROWS), Culture);

        public static string CHK_GROUP_BY => ResourceManager.GetString(nameof(CHK_GROUP_BY), Culture);

        /// <summary>
        /// CHK_LOCAL_CURRENCY returns text in Culture's language only; it reads no currency
        /// setting.
        /// </summary>
        public static string CHK_LOCAL_CURRENCY => ResourceManager.GetString(nameof(CHK_LOCAL_CURRENCY), Culture);

        public static string CHK_MIN_AMOUNT => ResourceManager.GetString(nameof(CHK_MIN_AMOUNT), Culture);

        /// <summary>
        /// nameof yields the simple identifier only, so the key is CHK_PARTIAL_DOLLER with no
        /// namespace or class prefix.
        /// </summary>
        public static string CHK_PARTIAL_DOLLER => ResourceManager.GetString(nameof(CHK_PARTIAL_DOLLER), Culture);

        public static string CHK_PORTRAIT_ORIENTATION => ResourceManager.GetString(nameof(CHK_PORTRAIT_ORIENTATION), Culture);

        public static string CHK_PREVIOUS => ResourceManager.GetString(nameof(CHK_PREVIOUS), Culture);

        /// <summary>
        /// CHK_SCHEDULE, FRM_NAME_SCHEDULE and TOOL_MANAGE_SCHEDULES are three unrelated keys, each
        /// looked up on its own.
        /// </summary>
        public static string CHK_SCHEDULE => ResourceManager.GetString(nameof(CHK_SCHEDULE), Culture);

        public static string CHK_SEARCH_BOX => ResourceManager.GetString(nameof(CHK_SEARCH_BOX), Culture);

        public static string CHK_SUMMARIES => ResourceManager.GetString(nameof(CHK_SUMMARIES), Culture);

        /// <summary>
        /// The CHK_TENDER_ properties are looked up one by one by their full names; they share
        /// nothing beyond the naming prefix.
        /// </summary>
        public static string CHK_TENDER_PERFORMVIAEDC => ResourceManager.GetString(nameof(CHK_TENDER_PERFORMVIAEDC), Culture);

        public static string CHK_TENDER_PRINTONTENDER => ResourceManager.GetString(nameof(CHK_TENDER_PRINTONTENDER), Culture);

        public static string CHK_TENDER_SUPPORTCASHBACK => ResourceManager.GetString(nameof(CHK_TENDER_SUPPORTCASHBACK), Culture);

        /// <summary>
        /// CHK_TENDER_TENDERTYPE and LBL_TENDER_TENDERTYPE are separate entries; translating one
        /// leaves the other as it was.
        /// </summary>
        public static string CHK_TENDER_TENDERTYPE => ResourceManager.GetString(nameof(CHK_TENDER_TENDERTYPE), Culture);

        /// <summary>
        /// CMB_15_MIN, CMB_1_HOUR and CMB_30_MIN appear in ordinal name order, not in the order of
        /// the durations their names mention; the getters themselves hold no time values.
        /// </summary>
        public static string CMB_15_MIN => ResourceManager.GetString(nameof(CMB_15_MIN), Culture);

        public static string CMB_1_HOUR => ResourceManager.GetString(nameof(CMB_1_HOUR), Culture);

        public static string CMB_30_MIN => ResourceManager.GetString(nameof(CMB_30_MIN), Culture);

        /// <summary>
        /// CMD_COMMIT, LBL_COMMIT and LBL_COMMIT_BATCH are three separate keys, so changing one
        /// caption in the resources does not change the others.
        /// </summary>
        public static string CMD_COMMIT => ResourceManager.GetString(nameof(CMD_COMMIT), Culture);

        public static string CMD_CREATE_COMPO => ResourceManager.GetString(nameof(CMD_CREATE_COMPO), Culture);

        public static string CMD_FINISH => ResourceManager.GetString(nameof(CMD_FINISH), Culture);

        /// <summary>
        /// CMD_NEXT, CMD_FINISH and BTN_BACK are independent getters; they return captions and
        /// drive no navigation.
        /// </summary>
        public static string CMD_NEXT => ResourceManager.GetString(nameof(CMD_NEXT), Culture);

        public static string CMD_QUICK_SCAN => ResourceManager.GetString(nameof(CMD_QUICK_SCAN), Culture);

        /// <summary>
        /// The property returns a caption only; it reads no data beyond the resource string.
        /// </summary>
        public static string COL_ACC_BAL => ResourceManager.GetString(nameof(COL_ACC_BAL), Culture);

        public static string COL_ACC_NUM => ResourceManager.GetString(nameof(COL_ACC_NUM), Culture);

        public static string COL_AMOUNT => ResourceManager.GetString(nameof(COL_AMOUNT), Culture);

        /// <summary>
        /// The string is resolved fresh on each access, so a header filled from
        /// COL_ANNUAL_INTREST_RATE reflects the Culture in effect when it was read, not when the
        /// class was loaded.
        /// </summary>
        public static string COL_ANNUAL_INTREST_RATE => ResourceManager.GetString(nameof(COL_ANNUAL_INTREST_RATE), Culture);

        public static string COL_APPLY_OVER_MIN => ResourceManager.GetString(nameof(COL_APPLY_OVER_MIN), Culture);

        public static string COL_BILLING_ACC => ResourceManager.GetString(nameof(COL_BILLING_ACC), Culture);

        /// <summary>
        /// Both COL_CAPTION_ and COL_CAP_ prefixes occur among these names; the prefix is simply
        /// part of each key and means nothing to the lookup.
        /// </summary>
        public static string COL_CAPTION_BINLOCATION => ResourceManager.GetString(nameof(COL_CAPTION_BINLOCATION), Culture);

        public static string COL_CAPTION_QTY_COMMITTED => ResourceManager.GetString(nameof(COL_CAPTION_QTY_COMMITTED), Culture);

        public static string COL_CAPTION_REORDER_POINT => ResourceManager.GetString(nameof(COL_CAPTION_REORDER_POINT), Culture);

        public static string COL_CAPTION_REPLACEMENT_COST => ResourceManager.GetString(nameof(COL_CAPTION_REPLACEMENT_COST), Culture);

        public static string COL_CAPTION_TARE_WEIGHT => ResourceManager.GetString(nameof(COL_CAPTION_TARE_WEIGHT), Culture);

        public static string COL_CAPTION_TARE_WEIGHT_PERCENT => ResourceManager.GetString(nameof(COL_CAPTION_TARE_WEIGHT_PERCENT), Culture);

        public static string COL_CAP_DELVERYSTATUS => ResourceManager.GetString(nameof(COL_CAP_DELVERYSTATUS), Culture);

        public static string COL_CAP_INVOICESTATUS => ResourceManager.GetString(nameof(COL_CAP_INVOICESTATUS), Culture);

        public static string COL_CAP_POSTING_DATE => ResourceManager.GetString(nameof(COL_CAP_POSTING_DATE), Culture);

        /// <summary>
        /// COL_CAP_PRICEA to COL_CAP_PRICEC are distinct from ITEM_COLCAP_PRICEA to
        /// ITEM_COLCAP_PRICEC among the item profile captions; each set is translated on its own.
        /// </summary>
        public static string COL_CAP_PRICEA => ResourceManager.GetString(nameof(COL_CAP_PRICEA), Culture);

        public static string COL_CAP_PRICEB => ResourceManager.GetString(nameof(COL_CAP_PRICEB), Culture);

        public static string COL_CAP_PRICEC => ResourceManager.GetString(nameof(COL_CAP_PRICEC), Culture);

        public static string COL_CAP_TRANSFER_FROM => ResourceManager.GetString(nameof(COL_CAP_TRANSFER_FROM), Culture);

        public static string COL_CONVERSION_RATE => ResourceManager.GetString(nameof(COL_CONVERSION_RATE), Culture);

        public static string COL_DATE_DUE_TYPE => ResourceManager.GetString(nameof(COL_DATE_DUE_TYPE), Culture);

        public static string COL_DETAIL => ResourceManager.GetString(nameof(COL_DETAIL), Culture);

        public static string COL_FINCHARGEID => ResourceManager.GetString(nameof(COL_FINCHARGEID), Culture);

        public static string COL_FIXED => ResourceManager.GetString(nameof(COL_FIXED), Culture);

        public static string COL_FIXEDAMOUNT => ResourceManager.GetString(nameof(COL_FIXEDAMOUNT), Culture);

        /// <summary>
        /// COL_MONDAY through COL_SUNDAY are not declared in weekday order; the getters are
        /// independent, so their order in the class does not matter.
        /// </summary>
        public static string COL_FRIDAY => ResourceManager.GetString(nameof(COL_FRIDAY), Culture);

        public static string COL_GRACE_PERIOD => ResourceManager.GetString(nameof(COL_GRACE_PERIOD), Culture);

        public static string COL_GROUP_ID => ResourceManager.GetString(nameof(COL_GROUP_ID), Culture);

        public static string COL_INCLUDE_PREVIOUS_TAX => ResourceManager.GetString(nameof(COL_INCLUDE_PREVIOUS_TAX), Culture);

        public static string COL_INVOICE_DATE => ResourceManager.GetString(nameof(COL_INVOICE_DATE), Culture);

        public static string COL_INVOICE_NO => ResourceManager.GetString(nameof(COL_INVOICE_NO), Culture);

        public static string COL_ITEM_MAX => ResourceManager.GetString(nameof(COL_ITEM_MAX), Culture);

        public static string COL_ITEM_MIN => ResourceManager.GetString(nameof(COL_ITEM_MIN), Culture);

        public static string COL_LAST2_NAME => ResourceManager.GetString(nameof(COL_LAST2_NAME), Culture);

        public static string COL_LENGTH => ResourceManager.GetString(nameof(COL_LENGTH), Culture);

        /// <summary>
        /// COL_LINE_NO is a caption key, not a counter; the getter numbers nothing.
        /// </summary>
        public static string COL_LINE_NO => ResourceManager.GetString(nameof(COL_LINE_NO), Culture);

        public static string COL_LIST_SPACES => ResourceManager.GetString(nameof(COL_LIST_SPACES), Culture);

        public static string COL_MATRIX_LAYOUT => ResourceManager.GetString(nameof(COL_MATRIX_LAYOUT), Culture);

        public static string COL_MIN_PAYMENT => ResourceManager.GetString(nameof(COL_MIN_PAYMENT), Culture);

        public static string COL_MONDAY => ResourceManager.GetString(nameof(COL_MONDAY), Culture);

        public static string COL_OPEN => ResourceManager.GetString(nameof(COL_OPEN), Culture);

        public static string COL_ORDER_SOURCE => ResourceManager.GetString(nameof(COL_ORDER_SOURCE), Culture);

        /// <summary>
        /// COL_SAT's key is this three-letter form, unlike the full names of its siblings; the
        /// resource entry has to use COL_SAT for this getter to find it.
        /// </summary>
        public static string COL_SAT => ResourceManager.GetString(nameof(COL_SAT), Culture);

        public static string COL_STOREID => ResourceManager.GetString(nameof(COL_STOREID), Culture);

        public static string COL_SUNDAY => ResourceManager.GetString(nameof(COL_SUNDAY), Culture);

        public static string COL_SUPPLIER_CODE => ResourceManager.GetString(nameof(COL_SUPPLIER_CODE), Culture);

        /// <summary>
        /// COL_TAX_CODE returns text only; no tax is computed anywhere in this class.
        /// </summary>
        public static string COL_TAX_CODE => ResourceManager.GetString(nameof(COL_TAX_CODE), Culture);

        public static string COL_THURSDAY => ResourceManager.GetString(nameof(COL_THURSDAY), Culture);

        public static string COL_TIME => ResourceManager.GetString(nameof(COL_TIME), Culture);

        public static string COL_TUESDAY => ResourceManager.GetString(nameof(COL_TUESDAY), Culture);

        public static string COL_UPPER_BRACKET => ResourceManager.GetString(nameof(COL_UPPER_BRACKET), Culture);

        /// <summary>
        /// COL_URL returns only the caption text; the class opens and validates no address.
        /// </summary>
        public static string COL_URL => ResourceManager.GetString(nameof(COL_URL), Culture);

        public static string COL_WEDNESDAY => ResourceManager.GetString(nameof(COL_WEDNESDAY), Culture);

        /// <summary>
        /// CONCAT_COL_ATTR and CONCAT_COL_CODES return fixed captions; these getters concatenate no
        /// values.
        /// </summary>
        public static string CONCAT_COL_ATTR => ResourceManager.GetString(nameof(CONCAT_COL_ATTR), Culture);

        public static string CONCAT_COL_CODES => ResourceManager.GetString(nameof(CONCAT_COL_CODES), Culture);

        /// <summary>
        /// The confirmation text is returned; saving anything lies outside this getter.
        /// </summary>
        public static string CONFIRM_ITEMCUSTOMPROPERTY_SAVE => ResourceManager.GetString(nameof(CONFIRM_ITEMCUSTOMPROPERTY_SAVE), Culture);

        /// <summary>
        /// The key keeps its double underscore and mixed case as written,
        /// CTLUSERFIELD_ALPHANUM_AZ__az_09; unless the resource manager's IgnoreCase is turned on,
        /// an entry that differs only in case would not match.
        /// </summary>
        public static string CTLUSERFIELD_ALPHANUM_AZ__az_09 => ResourceManager.GetString(nameof(CTLUSERFIELD_ALPHANUM_AZ__az_09), Culture);

        public static string CTLUSERFIELD_LOWERCASE_ALPHANUM_AZ_09 => ResourceManager.GetString(nameof(CTLUSERFIELD_LOWERCASE_ALPHANUM_AZ_09), Culture);

        /// <summary>
        /// CTLUSERFIELD_LOWERCASE_az ends in lowercase letters, and that tail is part of the key;
        /// the property checks no input against any character set.
        /// </summary>
        public static string CTLUSERFIELD_LOWERCASE_az => ResourceManager.GetString(nameof(CTLUSERFIELD_LOWERCASE_az), Culture);

        public static string CTLUSERFIELD_NUMBERS_09 => ResourceManager.GetString(nameof(CTLUSERFIELD_NUMBERS_09), Culture);

        public static string CTLUSERFIELD_UPPERCASE_ALPHANUM_AZ_09 => ResourceManager.GetString(nameof(CTLUSERFIELD_UPPERCASE_ALPHANUM_AZ_09), Culture);

        public static string CTLUSERFIELD_UPPERCASE_AZ => ResourceManager.GetString(nameof(CTLUSERFIELD_UPPERCASE_AZ), Culture);

        /// <summary>
        /// CTL_LOC_GRID0's trailing digit belongs to the key; it is not an index and selects
        /// nothing.
        /// </summary>
        public static string CTL_LOC_GRID0 => ResourceManager.GetString(nameof(CTL_LOC_GRID0), Culture);

        public static string CURRENCY_MSG_INVALIDNUM => ResourceManager.GetString(nameof(CURRENCY_MSG_INVALIDNUM), Culture);

        /// <summary>
        /// CURRRENCY_MSG and CURRENCY_MSG_INVALIDNUM are looked up under their names exactly as
        /// written, so each needs its own resource entry with the same letters.
        /// </summary>
        public static string CURRRENCY_MSG => ResourceManager.GetString(nameof(CURRRENCY_MSG), Culture);

        /// <summary>
        /// CUST_LBL_NOTES and CUST_LBL_TAXIDNUM share the CUST_ prefix of the customer card
        /// captions but are declared here; in a partial class the file a property lives in has no
        /// effect on its lookup.
        /// </summary>
        public static string CUST_LBL_NOTES => ResourceManager.GetString(nameof(CUST_LBL_NOTES), Culture);

        public static string CUST_LBL_TAXIDNUM => ResourceManager.GetString(nameof(CUST_LBL_TAXIDNUM), Culture);

        public static string DEPT_CODE => ResourceManager.GetString(nameof(DEPT_CODE), Culture);

        public static string FLD_ITEM_PRICE => ResourceManager.GetString(nameof(FLD_ITEM_PRICE), Culture);

        public static string FLD_ITEM_QTY => ResourceManager.GetString(nameof(FLD_ITEM_QTY), Culture);

        /// <summary>
        /// FLD_ITEM_TYPE0, FRM_ITEM_TYPE and ITEM_COLCAP_ITEMTY are three unrelated keys; the
        /// trailing 0 here is part of the name.
        /// </summary>
        public static string FLD_ITEM_TYPE0 => ResourceManager.GetString(nameof(FLD_ITEM_TYPE0), Culture);

        /// <summary>
        /// If the assembly has no resources for the chosen culture and no neutral resources, this
        /// read throws MissingManifestResourceException instead of returning text or null.
        /// </summary>
        public static string FRM_ABOUT_TITLE => ResourceManager.GetString(nameof(FRM_ABOUT_TITLE), Culture);

        public static string FRM_CONF_CHK_ORDER => ResourceManager.GetString(nameof(FRM_CONF_CHK_ORDER), Culture);

        /// <summary>
        /// FRM_CONF_TAB_GN, FRM_CONF_TAB_OP and FRM_CONF_TAB_SL are each read by their own full
        /// names; the letters at the end are part of the keys.
        /// </summary>
        public static string FRM_CONF_TAB_GN => ResourceManager.GetString(nameof(FRM_CONF_TAB_GN), Culture);

        public static string FRM_CONF_TAB_OP => ResourceManager.GetString(nameof(FRM_CONF_TAB_OP), Culture);

        public static string FRM_CONF_TAB_SL => ResourceManager.GetString(nameof(FRM_CONF_TAB_SL), Culture);

        /// <summary>
        /// FRM_IMPORT_DATA and LBL_EXPORT_DATA are unrelated keys; neither getter imports or
        /// exports anything.
        /// </summary>
        public static string FRM_IMPORT_DATA => ResourceManager.GetString(nameof(FRM_IMPORT_DATA), Culture);

        public static string FRM_ITEM_TYPE => ResourceManager.GetString(nameof(FRM_ITEM_TYPE), Culture);

        public static string FRM_LISTSET_LIST => ResourceManager.GetString(nameof(FRM_LISTSET_LIST), Culture);

        public static string FRM_LISTSET_MULT => ResourceManager.GetString(nameof(FRM_LISTSET_MULT), Culture);

        public static string FRM_LIST_GRID1 => ResourceManager.GetString(nameof(FRM_LIST_GRID1), Culture);

        public static string FRM_LIST_SETTINGS => ResourceManager.GetString(nameof(FRM_LIST_SETTINGS), Culture);

        /// <summary>
        /// FRM_MASK_EDITOR and MASK_FORM_CAPTION are separate entries and can carry different
        /// wording in any culture.
        /// </summary>
        public static string FRM_MASK_EDITOR => ResourceManager.GetString(nameof(FRM_MASK_EDITOR), Culture);

        public static string FRM_NAME_SCHEDULE => ResourceManager.GetString(nameof(FRM_NAME_SCHEDULE), Culture);

        /// <summary>
        /// The zero-padded suffix is part of the key, so the entry must be named
        /// FRM_PRICERND_TXT_001 exactly; an entry named FRM_PRICERND_TXT_1 would not be found.
        /// </summary>
        public static string FRM_PRICERND_TXT_001 => ResourceManager.GetString(nameof(FRM_PRICERND_TXT_001), Culture);

        public static string FRM_PRICERND_TXT_002 => ResourceManager.GetString(nameof(FRM_PRICERND_TXT_002), Culture);

        public static string FRM_PRICERND_TXT_003 => ResourceManager.GetString(nameof(FRM_PRICERND_TXT_003), Culture);

        public static string FRM_PRINT_LST_FLD2 => ResourceManager.GetString(nameof(FRM_PRINT_LST_FLD2), Culture);

        public static string FRM_PSW_TXT_NAME => ResourceManager.GetString(nameof(FRM_PSW_TXT_NAME), Culture);

        /// <summary>
        /// GRB_TENDER_VERIF_TEXT returns the stored text for Culture; the getter takes no part in
        /// any tender verification itself.
        /// </summary>
        public static string GRB_TENDER_VERIF_TEXT => ResourceManager.GetString(nameof(GRB_TENDER_VERIF_TEXT), Culture);

        public static string GRID_COLUMN_ALLOW_MULTIPLE_ENTRIES => ResourceManager.GetString(nameof(GRID_COLUMN_ALLOW_MULTIPLE_ENTRIES), Culture);

        /// <summary>
        /// GRID_COLUMN_POP_CASH_DRAWER, LBL_TENDER_POPCASHDR and COL_CASH_DRAWER are three keys,
        /// each fetched independently.
        /// </summary>
        public static string GRID_COLUMN_POP_CASH_DRAWER => ResourceManager.GetString(nameof(GRID_COLUMN_POP_CASH_DRAWER), Culture);

        /// <summary>
        /// GRID_COLUMN_PREVENT_CASHIER_OVER_TENDERING and LBL_TENDER_OVERTENDERING are separate
        /// keys with separate resource entries.
        /// </summary>
        public static string GRID_COLUMN_PREVENT_CASHIER_OVER_TENDERING => ResourceManager.GetString(nameof(GRID_COLUMN_PREVENT_CASHIER_OVER_TENDERING), Culture);

        public static string GRID_COLUMN_REQUIRED_SIGNATURE => ResourceManager.GetString(nameof(GRID_COLUMN_REQUIRED_SIGNATURE), Culture);

        public static string GRID_TENDER_CODE => ResourceManager.GetString(nameof(GRID_TENDER_CODE), Culture);

        public static string GRP_CURRENCY_SETTING => ResourceManager.GetString(nameof(GRP_CURRENCY_SETTING), Culture);

        /// <summary>
        /// GRP_IMPORT_FILE_SPECIFICATION and LBL_EXPORT_FILE_SPECIFICATION differ in prefix and
        /// wording and are looked up independently.
        /// </summary>
        public static string GRP_IMPORT_FILE_SPECIFICATION => ResourceManager.GetString(nameof(GRP_IMPORT_FILE_SPECIFICATION), Culture);

        public static string GRP_ITEM_DESCS => ResourceManager.GetString(nameof(GRP_ITEM_DESCS), Culture);

        public static string GRP_LINKED_VOUCHER_ITEMS => ResourceManager.GetString(nameof(GRP_LINKED_VOUCHER_ITEMS), Culture);

        /// <summary>
        /// The property only returns the message text; it parses no number and decides nothing
        /// about validity, which stays with the caller that reads it.
        /// </summary>
        public static string INCREMENT_NEXT_NUMBER_BY_IS_NOT_A_VALID_NUMBER => ResourceManager.GetString(nameof(INCREMENT_NEXT_NUMBER_BY_IS_NOT_A_VALID_NUMBER), Culture);

        public static string INVOICEITEMCARD_LBL_EXTCOST => ResourceManager.GetString(nameof(INVOICEITEMCARD_LBL_EXTCOST), Culture);

        /// <summary>
        /// INVOICES_TAB_CAPTION1 is read by that exact name, digit included; the getter never tries
        /// a name without it.
        /// </summary>
        public static string INVOICES_TAB_CAPTION1 => ResourceManager.GetString(nameof(INVOICES_TAB_CAPTION1), Culture);

        public static string ITEMADDPRICE_LBL_SUPCOST => ResourceManager.GetString(nameof(ITEMADDPRICE_LBL_SUPCOST), Culture);

        public static string ITEMCARD_LBL_BINLOC => ResourceManager.GetString(nameof(ITEMCARD_LBL_BINLOC), Culture);

        /// <summary>
        /// ITEMFORMULA_FORM_CAPTION and ITEMFORMULA_LBL_ROUNDING are separate keys; neither applies
        /// a formula or rounds a value.
        /// </summary>
        public static string ITEMFORMULA_FORM_CAPTION => ResourceManager.GetString(nameof(ITEMFORMULA_FORM_CAPTION), Culture);

        public static string ITEMFORMULA_LBL_ROUNDING => ResourceManager.GetString(nameof(ITEMFORMULA_LBL_ROUNDING), Culture);

        public static string ITEMPRICE_LBL_COST => ResourceManager.GetString(nameof(ITEMPRICE_LBL_COST), Culture);

        public static string ITEMPRICE_LBL_SUPPLIER => ResourceManager.GetString(nameof(ITEMPRICE_LBL_SUPPLIER), Culture);

        public static string ITEMPRICING_LBL_MSRP => ResourceManager.GetString(nameof(ITEMPRICING_LBL_MSRP), Culture);

        public static string ITEMPRICING_LBL_SALEPRICE => ResourceManager.GetString(nameof(ITEMPRICING_LBL_SALEPRICE), Culture);

        public static string ITEMPROFILE_CHECKTITLE => ResourceManager.GetString(nameof(ITEMPROFILE_CHECKTITLE), Culture);

        public static string ITEMPROFILE_MSG_HEADER => ResourceManager.GetString(nameof(ITEMPROFILE_MSG_HEADER), Culture);

        public static string ITEM_BARCODE_CAPTION => ResourceManager.GetString(nameof(ITEM_BARCODE_CAPTION), Culture);

        /// <summary>
        /// ITEM_COLCAP_ITEMTY is the full key; nameof passes the identifier unchanged, so it is
        /// never expanded or shortened at run time.
        /// </summary>
        public static string ITEM_COLCAP_ITEMTY => ResourceManager.GetString(nameof(ITEM_COLCAP_ITEMTY), Culture);

        public static string ITEM_COLCAP_LASTUPDATED => ResourceManager.GetString(nameof(ITEM_COLCAP_LASTUPDATED), Culture);

        /// <summary>
        /// The number in this name is only part of the key; the getter neither measures nor limits
        /// any lookup code.
        /// </summary>
        public static string ITEM_LOOKUP_CODES_CANNOT_EXCEED_25_CHARACTERS => ResourceManager.GetString(nameof(ITEM_LOOKUP_CODES_CANNOT_EXCEED_25_CHARACTERS), Culture);

        /// <summary>
        /// LBL_ACCOUNTLOCKOUT and LBL_USE_ACCOUNTLOCKOUT further down are distinct keys, both
        /// fetched independently with the same Culture.
        /// </summary>
        public static string LBL_ACCOUNTLOCKOUT => ResourceManager.GetString(nameof(LBL_ACCOUNTLOCKOUT), Culture);

        public static string LBL_AGE_LIMIT => ResourceManager.GetString(nameof(LBL_AGE_LIMIT), Culture);

        public static string LBL_ASSEMBLY_HEADER_EDIT => ResourceManager.GetString(nameof(LBL_ASSEMBLY_HEADER_EDIT), Culture);

        /// <summary>
        /// LBL_ATTR1 includes its digit in the key; no other numbered attribute property is reached
        /// through it.
        /// </summary>
        public static string LBL_ATTR1 => ResourceManager.GetString(nameof(LBL_ATTR1), Culture);

        public static string LBL_AUTO_FIT => ResourceManager.GetString(nameof(LBL_AUTO_FIT), Culture);

        public static string LBL_CAPTION => ResourceManager.GetString(nameof(LBL_CAPTION), Culture);

        public static string LBL_CHECK => ResourceManager.GetString(nameof(LBL_CHECK), Culture);

        public static string LBL_CLEAR => ResourceManager.GetString(nameof(LBL_CLEAR), Culture);

        /// <summary>
        /// LBL_CLEAR_BATCH and TAB_CLEAR_BATCH are two keys, so the same words in two places need
        /// two resource entries if both are to show text.
        /// </summary>
        public static string LBL_CLEAR_BATCH => ResourceManager.GetString(nameof(LBL_CLEAR_BATCH), Culture);

        public static string LBL_COMMIT => ResourceManager.GetString(nameof(LBL_COMMIT), Culture);

        public static string LBL_COMMIT_BATCH => ResourceManager.GetString(nameof(LBL_COMMIT_BATCH), Culture);

        public static string LBL_COMPO_ITEMS => ResourceManager.GetString(nameof(LBL_COMPO_ITEMS), Culture);

        /// <summary>
        /// LBL_CONVERSION_RATE and COL_CONVERSION_RATE are read separately; translating one does
        /// not change the other.
        /// </summary>
        public static string LBL_CONVERSION_RATE => ResourceManager.GetString(nameof(LBL_CONVERSION_RATE), Culture);

        public static string LBL_CREATE_COMPO => ResourceManager.GetString(nameof(LBL_CREATE_COMPO), Culture);

        public static string LBL_CREDIT_ACCOUNT => ResourceManager.GetString(nameof(LBL_CREDIT_ACCOUNT), Culture);

        public static string LBL_CREDIT_INVOICE => ResourceManager.GetString(nameof(LBL_CREDIT_INVOICE), Culture);

        public static string LBL_CREDIT_LIMIT_CHECK => ResourceManager.GetString(nameof(LBL_CREDIT_LIMIT_CHECK), Culture);

        /// <summary>
        /// LBL_CURRENT_CONTENTS_IMPORTED returns text only; it imports nothing and reports no
        /// count.
        /// </summary>
        public static string LBL_CURRENT_CONTENTS_IMPORTED => ResourceManager.GetString(nameof(LBL_CURRENT_CONTENTS_IMPORTED), Culture);

        public static string LBL_CUSTOMER => ResourceManager.GetString(nameof(LBL_CUSTOMER), Culture);

        public static string LBL_CUSTOMIZED => ResourceManager.GetString(nameof(LBL_CUSTOMIZED), Culture);

        public static string LBL_DATASET => ResourceManager.GetString(nameof(LBL_DATASET), Culture);

        /// <summary>
        /// GetString throws InvalidOperationException if the value stored under LBL_DEBIT_ACCOUTN
        /// is not a string, so the entry has to remain text for this getter to work.
        /// </summary>
        public static string LBL_DEBIT_ACCOUTN => ResourceManager.GetString(nameof(LBL_DEBIT_ACCOUTN), Culture);

        public static string LBL_DEFINE_ITEM_MESSAGE => ResourceManager.GetString(nameof(LBL_DEFINE_ITEM_MESSAGE), Culture);

        public static string LBL_DEPARTMENTNAME => ResourceManager.GetString(nameof(LBL_DEPARTMENTNAME), Culture);

        public static string LBL_DESCRIPTION => ResourceManager.GetString(nameof(LBL_DESCRIPTION), Culture);

        public static string LBL_DESCRIPTION_ITEM_SETTINGS => ResourceManager.GetString(nameof(LBL_DESCRIPTION_ITEM_SETTINGS), Culture);

        public static string LBL_DIMENSION => ResourceManager.GetString(nameof(LBL_DIMENSION), Culture);

        public static string LBL_DIM_COMP_ITEM => ResourceManager.GetString(nameof(LBL_DIM_COMP_ITEM), Culture);

        public static string LBL_DISCOUNT => ResourceManager.GetString(nameof(LBL_DISCOUNT), Culture);

        public static string LBL_DISPLAY_THESE_QTYS => ResourceManager.GetString(nameof(LBL_DISPLAY_THESE_QTYS), Culture);

        /// <summary>
        /// Reading LBL_ENABLE_USE_AUTO_ITEM_LOOKUP_CODE only fetches a caption; it switches no
        /// setting on or off.
        /// </summary>
        public static string LBL_ENABLE_USE_AUTO_ITEM_LOOKUP_CODE => ResourceManager.GetString(nameof(LBL_ENABLE_USE_AUTO_ITEM_LOOKUP_CODE), Culture);

        /// <summary>
        /// LBL_EXAM and LBL_EXAMPLES differ as keys even though one name begins the other; lookup
        /// matches whole names, never prefixes.
        /// </summary>
        public static string LBL_EXAM => ResourceManager.GetString(nameof(LBL_EXAM), Culture);

        public static string LBL_EXAMPLES => ResourceManager.GetString(nameof(LBL_EXAMPLES), Culture);

        /// <summary>
        /// LBL_EXCHANGE_RATE, LBL_EX_RATE and LBL_CONVERSION_RATE are three separate keys, each
        /// translated and looked up on its own.
        /// </summary>
        public static string LBL_EXCHANGE_RATE => ResourceManager.GetString(nameof(LBL_EXCHANGE_RATE), Culture);

        public static string LBL_EXPORT_DATA => ResourceManager.GetString(nameof(LBL_EXPORT_DATA), Culture);

        public static string LBL_EXPORT_FILE_SPECIFICATION => ResourceManager.GetString(nameof(LBL_EXPORT_FILE_SPECIFICATION), Culture);

        public static string LBL_EXTENDED => ResourceManager.GetString(nameof(LBL_EXTENDED), Culture);

        public static string LBL_EX_RATE => ResourceManager.GetString(nameof(LBL_EX_RATE), Culture);

        public static string LBL_FILE => ResourceManager.GetString(nameof(LBL_FILE), Culture);

        public static string LBL_FIXED_AMT => ResourceManager.GetString(nameof(LBL_FIXED_AMT), Culture);

        public static string LBL_GENERAL => ResourceManager.GetString(nameof(LBL_GENERAL), Culture);

        public static string LBL_HISTORY => ResourceManager.GetString(nameof(LBL_HISTORY), Culture);

        public static string LBL_ID => ResourceManager.GetString(nameof(LBL_ID), Culture);

        public static string LBL_IMPORT_BAL => ResourceManager.GetString(nameof(LBL_IMPORT_BAL), Culture);

        /// <summary>
        /// LBL_INCREMENT_NEXT_NUMBER_BY and INCREMENT_NEXT_NUMBER_BY_IS_NOT_A_VALID_NUMBER are
        /// separate entries, one per property.
        /// </summary>
        public static string LBL_INCREMENT_NEXT_NUMBER_BY => ResourceManager.GetString(nameof(LBL_INCREMENT_NEXT_NUMBER_BY), Culture);

        public static string LBL_INTER_STORE => ResourceManager.GetString(nameof(LBL_INTER_STORE), Culture);

        public static string LBL_INVOICE => ResourceManager.GetString(nameof(LBL_INVOICE), Culture);

        /// <summary>
        /// Under fr-CA, for example, LBL_INVOICE_GLACCUNTS is sought in fr-CA, then fr, then the
        /// neutral resources; the first culture that has the key supplies the text.
        /// </summary>
        public static string LBL_INVOICE_GLACCUNTS => ResourceManager.GetString(nameof(LBL_INVOICE_GLACCUNTS), Culture);

        public static string LBL_ITEM => ResourceManager.GetString(nameof(LBL_ITEM), Culture);

        public static string LBL_ITEM_MATRIX => ResourceManager.GetString(nameof(LBL_ITEM_MATRIX), Culture);

        public static string LBL_ITEM_PREVIEW => ResourceManager.GetString(nameof(LBL_ITEM_PREVIEW), Culture);

        public static string LBL_ITEM_SETTINGS => ResourceManager.GetString(nameof(LBL_ITEM_SETTINGS), Culture);

        public static string LBL_ITEM_TAX => ResourceManager.GetString(nameof(LBL_ITEM_TAX), Culture);

        public static string LBL_LASTUSED => ResourceManager.GetString(nameof(LBL_LASTUSED), Culture);

        /// <summary>
        /// Reading LBL_LOCALE only fetches a caption; it changes neither Culture nor the thread's
        /// culture.
        /// </summary>
        public static string LBL_LOCALE => ResourceManager.GetString(nameof(LBL_LOCALE), Culture);

        /// <summary>
        /// LBL_LOCKOUT_PERIOD and MSG_LOCKOUT_PERIOD are distinct keys; neither getter holds or
        /// checks a period.
        /// </summary>
        public static string LBL_LOCKOUT_PERIOD => ResourceManager.GetString(nameof(LBL_LOCKOUT_PERIOD), Culture);

        public static string LBL_LOGONATTEMPT_FAIL => ResourceManager.GetString(nameof(LBL_LOGONATTEMPT_FAIL), Culture);

        public static string LBL_LOOKUP_CODE_FORMAT => ResourceManager.GetString(nameof(LBL_LOOKUP_CODE_FORMAT), Culture);

        public static string LBL_LOTMATRIX_HEADER_EDIT => ResourceManager.GetString(nameof(LBL_LOTMATRIX_HEADER_EDIT), Culture);

        public static string LBL_MAKE_PRICE_MULTIPLE => ResourceManager.GetString(nameof(LBL_MAKE_PRICE_MULTIPLE), Culture);

        /// <summary>
        /// LBL_MASK, LBL_PREFIX_MASK and LBL_TENDER_VALMASK are unrelated keys; none of them
        /// applies a mask.
        /// </summary>
        public static string LBL_MASK => ResourceManager.GetString(nameof(LBL_MASK), Culture);

        public static string LBL_MATRIX_DIMS => ResourceManager.GetString(nameof(LBL_MATRIX_DIMS), Culture);

        public static string LBL_MATRIX_DIM_FIELD => ResourceManager.GetString(nameof(LBL_MATRIX_DIM_FIELD), Culture);

        public static string LBL_MATR_LOOKUP_CODE => ResourceManager.GetString(nameof(LBL_MATR_LOOKUP_CODE), Culture);

        public static string LBL_MAX_TAXABLE_AMT => ResourceManager.GetString(nameof(LBL_MAX_TAXABLE_AMT), Culture);

        /// <summary>
        /// LBL_MEMORISE is resolved like every other property here, with no special case; its text
        /// depends solely on the resources for Culture.
        /// </summary>
        public static string LBL_MEMORISE => ResourceManager.GetString(nameof(LBL_MEMORISE), Culture);

        public static string LBL_MESSAGE => ResourceManager.GetString(nameof(LBL_MESSAGE), Culture);

        public static string LBL_MIN_TAXABLE_AMT => ResourceManager.GetString(nameof(LBL_MIN_TAXABLE_AMT), Culture);

        public static string LBL_NAME => ResourceManager.GetString(nameof(LBL_NAME), Culture);

        /// <summary>
        /// LBL_NEXT_NUMBER holds no number and advances nothing; it returns caption text.
        /// </summary>
        public static string LBL_NEXT_NUMBER => ResourceManager.GetString(nameof(LBL_NEXT_NUMBER), Culture);

        public static string LBL_NOTE_FOR_MATRIX => ResourceManager.GetString(nameof(LBL_NOTE_FOR_MATRIX), Culture);

        public static string LBL_NUMBEROFPASS_SAVE => ResourceManager.GetString(nameof(LBL_NUMBEROFPASS_SAVE), Culture);

        /// <summary>
        /// LBL_ORDER_NO and LBL_ORDER_NUMBER are separate keys; a change to one resource entry
        /// leaves the other unchanged.
        /// </summary>
        public static string LBL_ORDER_NO => ResourceManager.GetString(nameof(LBL_ORDER_NO), Culture);

        public static string LBL_ORDER_NUMBER => ResourceManager.GetString(nameof(LBL_ORDER_NUMBER), Culture);

        public static string LBL_PAGES_TO_FIT => ResourceManager.GetString(nameof(LBL_PAGES_TO_FIT), Culture);

        /// <summary>
        /// LBL_PASSHISTORY_PREVENTREUSE and LBL_NUMBEROFPASS_SAVE are independent captions; no
        /// password history is kept in this class.
        /// </summary>
        public static string LBL_PASSHISTORY_PREVENTREUSE => ResourceManager.GetString(nameof(LBL_PASSHISTORY_PREVENTREUSE), Culture);

        /// <summary>
        /// LBL_PASSWORD_COMPLEXITY and LBL_PASS_COMPLEXITY are likewise two keys, fetched
        /// independently.
        /// </summary>
        public static string LBL_PASSWORD_COMPLEXITY => ResourceManager.GetString(nameof(LBL_PASSWORD_COMPLEXITY), Culture);

        public static string LBL_PASSWORD_POLICY_SETTING => ResourceManager.GetString(nameof(LBL_PASSWORD_POLICY_SETTING), Culture);

        public static string LBL_PASS_COMPLEXITY => ResourceManager.GetString(nameof(LBL_PASS_COMPLEXITY), Culture);

        public static string LBL_PASS_EXPIRATION => ResourceManager.GetString(nameof(LBL_PASS_EXPIRATION), Culture);

        public static string LBL_PASS_EXPIRE_PERIODICALLY => ResourceManager.GetString(nameof(LBL_PASS_EXPIRE_PERIODICALLY), Culture);

        /// <summary>
        /// These password getters enforce no policy; they return caption text only and hold no
        /// length or age values.
        /// </summary>
        public static string LBL_PASS_MAXLENGTH => ResourceManager.GetString(nameof(LBL_PASS_MAXLENGTH), Culture);

        public static string LBL_PASS_MAX_AGE => ResourceManager.GetString(nameof(LBL_PASS_MAX_AGE), Culture);

        public static string LBL_PERCENT => ResourceManager.GetString(nameof(LBL_PERCENT), Culture);

        public static string LBL_PREFIX_MASK => ResourceManager.GetString(nameof(LBL_PREFIX_MASK), Culture);

        public static string LBL_PREVIEW => ResourceManager.GetString(nameof(LBL_PREVIEW), Culture);

        /// <summary>
        /// LBL_PROFITMARGIN returns a caption; no margin is calculated here.
        /// </summary>
        public static string LBL_PROFITMARGIN => ResourceManager.GetString(nameof(LBL_PROFITMARGIN), Culture);

        public static string LBL_PROP => ResourceManager.GetString(nameof(LBL_PROP), Culture);

        public static string LBL_QTYONORD => ResourceManager.GetString(nameof(LBL_QTYONORD), Culture);

        public static string LBL_QTY_ITD => ResourceManager.GetString(nameof(LBL_QTY_ITD), Culture);

        public static string LBL_RECEIPTS => ResourceManager.GetString(nameof(LBL_RECEIPTS), Culture);

        public static string LBL_REQUIRED_NUMDIGIT => ResourceManager.GetString(nameof(LBL_REQUIRED_NUMDIGIT), Culture);

        public static string LBL_REQUIRED_SPECIALCHAR => ResourceManager.GetString(nameof(LBL_REQUIRED_SPECIALCHAR), Culture);

        public static string LBL_REQUIRED_UPPERCASELETTER => ResourceManager.GetString(nameof(LBL_REQUIRED_UPPERCASELETTER), Culture);

        public static string LBL_SALESREPR_EMAIL => ResourceManager.GetString(nameof(LBL_SALESREPR_EMAIL), Culture);

        public static string LBL_SALESREPR_FIXAMT => ResourceManager.GetString(nameof(LBL_SALESREPR_FIXAMT), Culture);

        public static string LBL_SALES_TAXRATE => ResourceManager.GetString(nameof(LBL_SALES_TAXRATE), Culture);

        /// <summary>
        /// LBL_SAMPLE1 and LBL_SAMPLE2 are separate entries; the digit belongs to the key and
        /// selects nothing at run time.
        /// </summary>
        public static string LBL_SAMPLE1 => ResourceManager.GetString(nameof(LBL_SAMPLE1), Culture);

        public static string LBL_SAMPLE2 => ResourceManager.GetString(nameof(LBL_SAMPLE2), Culture);

        public static string LBL_SELECTALL => ResourceManager.GetString(nameof(LBL_SELECTALL), Culture);

        public static string LBL_SELECT_DIM_AND_ATTR => ResourceManager.GetString(nameof(LBL_SELECT_DIM_AND_ATTR), Culture);

        public static string LBL_SELECT_QTY_VALUES => ResourceManager.GetString(nameof(LBL_SELECT_QTY_VALUES), Culture);

        public static string LBL_SELECT_TEXT_FILE_TO_EXPORT_DATA => ResourceManager.GetString(nameof(LBL_SELECT_TEXT_FILE_TO_EXPORT_DATA), Culture);

        public static string LBL_SET => ResourceManager.GetString(nameof(LBL_SET), Culture);

        public static string LBL_SHIPPINGCARSERVICE_CHARG => ResourceManager.GetString(nameof(LBL_SHIPPINGCARSERVICE_CHARG), Culture);

        public static string LBL_SHIPPINGCAR_MAINURL => ResourceManager.GetString(nameof(LBL_SHIPPINGCAR_MAINURL), Culture);

        public static string LBL_SHIPPINGCAR_SERVICE => ResourceManager.GetString(nameof(LBL_SHIPPINGCAR_SERVICE), Culture);

        public static string LBL_SHIPPINGCAR_SHIPPINGURL => ResourceManager.GetString(nameof(LBL_SHIPPINGCAR_SHIPPINGURL), Culture);

        public static string LBL_SHIPPINGCAR_TRACKINGURL => ResourceManager.GetString(nameof(LBL_SHIPPINGCAR_TRACKINGURL), Culture);

        public static string LBL_SHOWREMINDER => ResourceManager.GetString(nameof(LBL_SHOWREMINDER), Culture);

        public static string LBL_SPECIFY_INFO_INCLUDE_IN_ITEM => ResourceManager.GetString(nameof(LBL_SPECIFY_INFO_INCLUDE_IN_ITEM), Culture);

        public static string LBL_STATEMENT => ResourceManager.GetString(nameof(LBL_STATEMENT), Culture);

        public static string LBL_STYLE => ResourceManager.GetString(nameof(LBL_STYLE), Culture);

        /// <summary>
        /// LBL_SUB_DESC_1 to LBL_SUB_DESC_3 each read their own key; no loop or index ties them
        /// together in this class.
        /// </summary>
        public static string LBL_SUB_DESC_1 => ResourceManager.GetString(nameof(LBL_SUB_DESC_1), Culture);

        public static string LBL_SUB_DESC_2 => ResourceManager.GetString(nameof(LBL_SUB_DESC_2), Culture);

        public static string LBL_SUB_DESC_3 => ResourceManager.GetString(nameof(LBL_SUB_DESC_3), Culture);

        public static string LBL_SUB_TOT => ResourceManager.GetString(nameof(LBL_SUB_TOT), Culture);

        public static string LBL_TARE => ResourceManager.GetString(nameof(LBL_TARE), Culture);

        public static string LBL_TELEPHONE => ResourceManager.GetString(nameof(LBL_TELEPHONE), Culture);

        /// <summary>
        /// The LBL_TENDER_ getters from here on return captions only; no fee, limit or amount is
        /// stored with them.
        /// </summary>
        public static string LBL_TENDER_CASHFEE => ResourceManager.GetString(nameof(LBL_TENDER_CASHFEE), Culture);

        public static string LBL_TENDER_CASHLIMIT => ResourceManager.GetString(nameof(LBL_TENDER_CASHLIMIT), Culture);

        public static string LBL_TENDER_CURRENCY => ResourceManager.GetString(nameof(LBL_TENDER_CURRENCY), Culture);

        public static string LBL_TENDER_DEBITSC => ResourceManager.GetString(nameof(LBL_TENDER_DEBITSC), Culture);

        public static string LBL_TENDER_MAXAMT => ResourceManager.GetString(nameof(LBL_TENDER_MAXAMT), Culture);

        public static string LBL_TENDER_OVERTENDERING => ResourceManager.GetString(nameof(LBL_TENDER_OVERTENDERING), Culture);

        public static string LBL_TENDER_POPCASHDR => ResourceManager.GetString(nameof(LBL_TENDER_POPCASHDR), Culture);

        /// <summary>
        /// LBL_TENDER_ROUNDVALUE does no rounding; it returns whatever text the resources hold for
        /// it.
        /// </summary>
        public static string LBL_TENDER_ROUNDVALUE => ResourceManager.GetString(nameof(LBL_TENDER_ROUNDVALUE), Culture);

        public static string LBL_TENDER_SCANCODE => ResourceManager.GetString(nameof(LBL_TENDER_SCANCODE), Culture);

        /// <summary>
        /// LBL_TENDER_TAB_1 and LBL_TENDER_TAB_2 are independent; a culture that holds only one of
        /// them falls back to the neutral text, or null, for the other alone.
        /// </summary>
        public static string LBL_TENDER_TAB_1 => ResourceManager.GetString(nameof(LBL_TENDER_TAB_1), Culture);

        public static string LBL_TENDER_TAB_2 => ResourceManager.GetString(nameof(LBL_TENDER_TAB_2), Culture);

        public static string LBL_TENDER_TENDERTYPE => ResourceManager.GetString(nameof(LBL_TENDER_TENDERTYPE), Culture);

        public static string LBL_TENDER_TEXT => ResourceManager.GetString(nameof(LBL_TENDER_TEXT), Culture);

        /// <summary>
        /// LBL_TENDER_VALIDATION_L1 to L3 are three keys; each getter returns its line's text as
        /// stored and joins nothing.
        /// </summary>
        public static string LBL_TENDER_VALIDATION_L1 => ResourceManager.GetString(nameof(LBL_TENDER_VALIDATION_L1), Culture);

        public static string LBL_TENDER_VALIDATION_L2 => ResourceManager.GetString(nameof(LBL_TENDER_VALIDATION_L2), Culture);

        public static string LBL_TENDER_VALIDATION_L3 => ResourceManager.GetString(nameof(LBL_TENDER_VALIDATION_L3), Culture);

        public static string LBL_TENDER_VALMASK => ResourceManager.GetString(nameof(LBL_TENDER_VALMASK), Culture);

        /// <summary>
        /// LBL_THEN_END_PRICE_WITH and the FRM_PRICERND_TXT_ properties are separate keys; none of
        /// them changes a price.
        /// </summary>
        public static string LBL_THEN_END_PRICE_WITH => ResourceManager.GetString(nameof(LBL_THEN_END_PRICE_WITH), Culture);

        public static string LBL_TIME_INCREMENT => ResourceManager.GetString(nameof(LBL_TIME_INCREMENT), Culture);

        public static string LBL_TOTAL => ResourceManager.GetString(nameof(LBL_TOTAL), Culture);

        public static string LBL_TRANSFER_IN => ResourceManager.GetString(nameof(LBL_TRANSFER_IN), Culture);

        public static string LBL_TRANSFER_OUT => ResourceManager.GetString(nameof(LBL_TRANSFER_OUT), Culture);

        /// <summary>
        /// The text is whatever the resources for Culture hold under LBL_UNITED_STATE; nothing in
        /// the getter is fixed to one country or language.
        /// </summary>
        public static string LBL_UNITED_STATE => ResourceManager.GetString(nameof(LBL_UNITED_STATE), Culture);

        /// <summary>
        /// LBL_UPDATE1 is read by that exact name; the trailing digit is part of the key.
        /// </summary>
        public static string LBL_UPDATE1 => ResourceManager.GetString(nameof(LBL_UPDATE1), Culture);

        public static string LBL_USERPROPERTIES => ResourceManager.GetString(nameof(LBL_USERPROPERTIES), Culture);

        public static string LBL_USERROLES => ResourceManager.GetString(nameof(LBL_USERROLES), Culture);

        public static string LBL_USE_ACCOUNTLOCKOUT => ResourceManager.GetString(nameof(LBL_USE_ACCOUNTLOCKOUT), Culture);

        public static string LBL_USE_SEPARATOR => ResourceManager.GetString(nameof(LBL_USE_SEPARATOR), Culture);

        /// <summary>
        /// The getter only supplies the message; it checks no format string.
        /// </summary>
        public static string LOOKUP_CODE_FORMAT_IS_NOT_A_VALID_STRING => ResourceManager.GetString(nameof(LOOKUP_CODE_FORMAT_IS_NOT_A_VALID_STRING), Culture);

        public static string LOTMATRIX_COMP => ResourceManager.GetString(nameof(LOTMATRIX_COMP), Culture);

        public static string LOTMATRIX_COMP_PRICE => ResourceManager.GetString(nameof(LOTMATRIX_COMP_PRICE), Culture);

        public static string LOTMATRIX_ITEMLC => ResourceManager.GetString(nameof(LOTMATRIX_ITEMLC), Culture);

        /// <summary>
        /// LOTMATRIX_PREV_SALE_END_DATE and LOTMATRIX_PREV_SALE_ST_DATE are two keys; neither holds
        /// or compares a date.
        /// </summary>
        public static string LOTMATRIX_PREV_SALE_END_DATE => ResourceManager.GetString(nameof(LOTMATRIX_PREV_SALE_END_DATE), Culture);

        public static string LOTMATRIX_PREV_SALE_ST_DATE => ResourceManager.GetString(nameof(LOTMATRIX_PREV_SALE_ST_DATE), Culture);

        /// <summary>
        /// LST_ASSEBLY_ITEM, LST_LOT_MAT_ITEM, LST_MATRIX_ITEM and LST_STAND_ITEM are four
        /// independent keys, each resolved through the same culture fallback.
        /// </summary>
        public static string LST_ASSEBLY_ITEM => ResourceManager.GetString(nameof(LST_ASSEBLY_ITEM), Culture);

        public static string LST_LOT_MAT_ITEM => ResourceManager.GetString(nameof(LST_LOT_MAT_ITEM), Culture);

        public static string LST_MATRIX_ITEM => ResourceManager.GetString(nameof(LST_MATRIX_ITEM), Culture);

        public static string LST_STAND_ITEM => ResourceManager.GetString(nameof(LST_STAND_ITEM), Culture);

        /// <summary>
        /// Key lookup matches case unless the resource manager's IgnoreCase is turned on, so the
        /// mixed case of License_Cannot_Restore_Internet_After_Grace_Period_Msg must be kept in the
        /// resource entry.
        /// </summary>
        public static string License_Cannot_Restore_Internet_After_Grace_Period_Msg => ResourceManager.GetString(nameof(License_Cannot_Restore_Internet_After_Grace_Period_Msg), Culture);

        public static string License_Cannot_Restore_Internet_In_Grace_Period_Msg => ResourceManager.GetString(nameof(License_Cannot_Restore_Internet_In_Grace_Period_Msg), Culture);

        public static string License_Cannot_Start_Offline_Grace_Expired => ResourceManager.GetString(nameof(License_Cannot_Start_Offline_Grace_Expired), Culture);

        public static string License_Cannot_Start_Offline_Grace_Not_Initialized => ResourceManager.GetString(nameof(License_Cannot_Start_Offline_Grace_Not_Initialized), Culture);

        /// <summary>
        /// This getter only returns text; it reads and changes no licensing state.
        /// </summary>
        public static string License_Grace_Period_Started_Popup => ResourceManager.GetString(nameof(License_Grace_Period_Started_Popup), Culture);

        /// <summary>
        /// MASKFIELDS has no underscore after MASK, unlike the MASK_ properties that follow, and
        /// the keys differ accordingly.
        /// </summary>
        public static string MASKFIELDS => ResourceManager.GetString(nameof(MASKFIELDS), Culture);

        public static string MASK_CHILD_QTY => ResourceManager.GetString(nameof(MASK_CHILD_QTY), Culture);

        public static string MASK_DEPARTMENT => ResourceManager.GetString(nameof(MASK_DEPARTMENT), Culture);

        public static string MASK_FORM_CAPTION => ResourceManager.GetString(nameof(MASK_FORM_CAPTION), Culture);

        public static string MASK_MATRIX_ATT => ResourceManager.GetString(nameof(MASK_MATRIX_ATT), Culture);

        /// <summary>
        /// MASK_MATRIX_DE_CODE and MASK_MATRIX_DE_NUM are separate entries that differ only in
        /// their last part; each is matched by its whole name.
        /// </summary>
        public static string MASK_MATRIX_DE_CODE => ResourceManager.GetString(nameof(MASK_MATRIX_DE_CODE), Culture);

        public static string MASK_MATRIX_DE_NUM => ResourceManager.GetString(nameof(MASK_MATRIX_DE_NUM), Culture);

        public static string MASK_MATRIX_DIM => ResourceManager.GetString(nameof(MASK_MATRIX_DIM), Culture);

        public static string MASK_PARENT_ITEM => ResourceManager.GetString(nameof(MASK_PARENT_ITEM), Culture);

        public static string MASK_SEQUE_NO => ResourceManager.GetString(nameof(MASK_SEQUE_NO), Culture);

        public static string MASK_STORE_ID => ResourceManager.GetString(nameof(MASK_STORE_ID), Culture);

        public static string MASK_SUB_DESC => ResourceManager.GetString(nameof(MASK_SUB_DESC), Culture);

        public static string MASK_USER_FIELD => ResourceManager.GetString(nameof(MASK_USER_FIELD), Culture);

        /// <summary>
        /// MATRIXDIM_BLANKMSG_TITLE and MATRIXDIM_MSG_DETAIL are separate keys; a caller that pairs
        /// them reads each through its own property.
        /// </summary>
        public static string MATRIXDIM_BLANKMSG_TITLE => ResourceManager.GetString(nameof(MATRIXDIM_BLANKMSG_TITLE), Culture);

        public static string MATRIXDIM_MSG_DETAIL => ResourceManager.GetString(nameof(MATRIXDIM_MSG_DETAIL), Culture);

        public static string MATRIXDIM_SEQUENCE => ResourceManager.GetString(nameof(MATRIXDIM_SEQUENCE), Culture);

        public static string MENU_CUSTOMER => ResourceManager.GetString(nameof(MENU_CUSTOMER), Culture);

        /// <summary>
        /// MNU_BATCH_RECALC1 and MNU_FILE_EXIT2 keep their digits as part of their keys.
        /// </summary>
        public static string MNU_BATCH_RECALC1 => ResourceManager.GetString(nameof(MNU_BATCH_RECALC1), Culture);

        public static string MNU_FILE_EXIT2 => ResourceManager.GetString(nameof(MNU_FILE_EXIT2), Culture);

        public static string MNU_HELP => ResourceManager.GetString(nameof(MNU_HELP), Culture);

        public static string MNU_SECURITY => ResourceManager.GetString(nameof(MNU_SECURITY), Culture);

        public static string MNU_SELECT => ResourceManager.GetString(nameof(MNU_SELECT), Culture);

        public static string MNU_STORE => ResourceManager.GetString(nameof(MNU_STORE), Culture);

        /// <summary>
        /// MSG_ASSEMBLY_REMOVE and MSG_LOTM_REMOVE are separate messages; neither getter removes
        /// anything.
        /// </summary>
        public static string MSG_ASSEMBLY_REMOVE => ResourceManager.GetString(nameof(MSG_ASSEMBLY_REMOVE), Culture);

        public static string MSG_CLOSE_ITEM_WITHOUT_CREATING_NEWCOMPS => ResourceManager.GetString(nameof(MSG_CLOSE_ITEM_WITHOUT_CREATING_NEWCOMPS), Culture);

        /// <summary>
        /// MSG_Check_SUMOF_UPPERCASE_NUMERIC_SPECIAL_CHARACTERS mixes cases in its key, and the
        /// resource entry has to match it exactly under a case-sensitive lookup; the getter counts
        /// no characters.
        /// </summary>
        public static string MSG_Check_SUMOF_UPPERCASE_NUMERIC_SPECIAL_CHARACTERS => ResourceManager.GetString(nameof(MSG_Check_SUMOF_UPPERCASE_NUMERIC_SPECIAL_CHARACTERS), Culture);

        public static string MSG_LOCKOUT_PERIOD => ResourceManager.GetString(nameof(MSG_LOCKOUT_PERIOD), Culture);

        public static string MSG_LOGON_ATTEMPTS => ResourceManager.GetString(nameof(MSG_LOGON_ATTEMPTS), Culture);

        /// <summary>
        /// MSG_LOOKUPCODE_DESC_EXCEED_CONFIRM returns the confirmation text only; no length is
        /// measured and no answer is taken here.
        /// </summary>
        public static string MSG_LOOKUPCODE_DESC_EXCEED_CONFIRM => ResourceManager.GetString(nameof(MSG_LOOKUPCODE_DESC_EXCEED_CONFIRM), Culture);

        public static string MSG_LOTM_ATTRIBUTE => ResourceManager.GetString(nameof(MSG_LOTM_ATTRIBUTE), Culture);

        public static string MSG_LOTM_REMOVE => ResourceManager.GetString(nameof(MSG_LOTM_REMOVE), Culture);

        public static string MSG_NOPASSWORDSAVE => ResourceManager.GetString(nameof(MSG_NOPASSWORDSAVE), Culture);

        public static string MSG_PASSWORD_AGE_LIMIT => ResourceManager.GetString(nameof(MSG_PASSWORD_AGE_LIMIT), Culture);

        public static string MSG_PASSWORD_REMINDER_LIMIT => ResourceManager.GetString(nameof(MSG_PASSWORD_REMINDER_LIMIT), Culture);

        /// <summary>
        /// MSG_PASS_LIMIT returns message text only; no password is examined or compared by this
        /// class.
        /// </summary>
        public static string MSG_PASS_LIMIT => ResourceManager.GetString(nameof(MSG_PASS_LIMIT), Culture);

        public static string MSG_QTYCOMM => ResourceManager.GetString(nameof(MSG_QTYCOMM), Culture);

        /// <summary>
        /// No comparison of a reminder period with a maximum age happens in this getter; it returns
        /// the stored message.
        /// </summary>
        public static string MSG_REMINDERPERIOD_MAXAGE_VAL => ResourceManager.GetString(nameof(MSG_REMINDERPERIOD_MAXAGE_VAL), Culture);

        public static string MSG_REQUIRED_NUMRICDIGIT => ResourceManager.GetString(nameof(MSG_REQUIRED_NUMRICDIGIT), Culture);

        public static string MSG_REQUIRED_SPECIALCHARACTER => ResourceManager.GetString(nameof(MSG_REQUIRED_SPECIALCHARACTER), Culture);

        public static string MSG_REQUIRED_UPPERCASELETTERNO => ResourceManager.GetString(nameof(MSG_REQUIRED_UPPERCASELETTERNO), Culture);

        public static string MSG_SALESREPR_TITLE => ResourceManager.GetString(nameof(MSG_SALESREPR_TITLE), Culture);

        /// <summary>
        /// MSG_SEPECIAL_CHAR_VAL_1 is read by its exact name; with Culture null, the current UI
        /// culture of the calling thread decides the language.
        /// </summary>
        public static string MSG_SEPECIAL_CHAR_VAL_1 => ResourceManager.GetString(nameof(MSG_SEPECIAL_CHAR_VAL_1), Culture);

        /// <summary>
        /// NEWASSEMBLY_ITEM and NEWLOTMATRIX_ITEM return captions; creating items is outside these
        /// getters.
        /// </summary>
        public static string NEWASSEMBLY_ITEM => ResourceManager.GetString(nameof(NEWASSEMBLY_ITEM), Culture);

        public static string NEWLOTMATRIX_ITEM => ResourceManager.GetString(nameof(NEWLOTMATRIX_ITEM), Culture);

        public static string NEWMATRIX_LBL_DESC => ResourceManager.GetString(nameof(NEWMATRIX_LBL_DESC), Culture);

        /// <summary>
        /// OPT_SHIPPINGCARSERVICE_WEIGHT, BRG_SHIPPINGCARSERVICE and the LBL_SHIPPINGCAR_
        /// properties are all separate keys; none is derived from another.
        /// </summary>
        public static string OPT_SHIPPINGCARSERVICE_WEIGHT => ResourceManager.GetString(nameof(OPT_SHIPPINGCARSERVICE_WEIGHT), Culture);

        public static string ORDERCARD_FORM_CAPTION => ResourceManager.GetString(nameof(ORDERCARD_FORM_CAPTION), Culture);

        public static string ORDERCARD_LBL_CURRENCY => ResourceManager.GetString(nameof(ORDERCARD_LBL_CURRENCY), Culture);

        public static string ORDERCARD_LBL_DATEPLACED => ResourceManager.GetString(nameof(ORDERCARD_LBL_DATEPLACED), Culture);

        public static string ORDERCARD_LBL_DATEREQUIRED => ResourceManager.GetString(nameof(ORDERCARD_LBL_DATEREQUIRED), Culture);

        public static string ORDERCARD_LBL_FOB => ResourceManager.GetString(nameof(ORDERCARD_LBL_FOB), Culture);

        public static string ORDERCARD_LBL_ITEMENTRIES => ResourceManager.GetString(nameof(ORDERCARD_LBL_ITEMENTRIES), Culture);

        /// <summary>
        /// ORDERCARD_LBL_MINORDERVALUE and SUPPLIER_COLUMN_MINORDER are distinct keys, each fetched
        /// on its own.
        /// </summary>
        public static string ORDERCARD_LBL_MINORDERVALUE => ResourceManager.GetString(nameof(ORDERCARD_LBL_MINORDERVALUE), Culture);

        public static string ORDERCARD_LBL_QTYONHAND => ResourceManager.GetString(nameof(ORDERCARD_LBL_QTYONHAND), Culture);

        public static string ORDERCARD_LBL_QTYRTD => ResourceManager.GetString(nameof(ORDERCARD_LBL_QTYRTD), Culture);

        public static string ORDERCARD_LBL_SOURCE => ResourceManager.GetString(nameof(ORDERCARD_LBL_SOURCE), Culture);

        public static string ORDERCARD_LBL_STATUS => ResourceManager.GetString(nameof(ORDERCARD_LBL_STATUS), Culture);

        public static string ORDERCARD_LBL_SUPPLIER => ResourceManager.GetString(nameof(ORDERCARD_LBL_SUPPLIER), Culture);

        public static string ORDERCARD_LBL_SUPPLIERORDERNO => ResourceManager.GetString(nameof(ORDERCARD_LBL_SUPPLIERORDERNO), Culture);

        public static string ORDERCARD_LBL_TRANSFERTYPE => ResourceManager.GetString(nameof(ORDERCARD_LBL_TRANSFERTYPE), Culture);

        public static string ORDERITEMCARD_CHK_BID => ResourceManager.GetString(nameof(ORDERITEMCARD_CHK_BID), Culture);

        /// <summary>
        /// RD_LIMIT_AMT and RD_LIMIT_PERCENT return captions only; no amount or percentage is
        /// stored or calculated here.
        /// </summary>
        public static string RD_LIMIT_AMT => ResourceManager.GetString(nameof(RD_LIMIT_AMT), Culture);

        public static string RD_LIMIT_PERCENT => ResourceManager.GetString(nameof(RD_LIMIT_PERCENT), Culture);

        /// <summary>
        /// REC_USER_CODE and REC_USER_NAME return captions and read no user record.
        /// </summary>
        public static string REC_USER_CODE => ResourceManager.GetString(nameof(REC_USER_CODE), Culture);

        public static string REC_USER_NAME => ResourceManager.GetString(nameof(REC_USER_NAME), Culture);

        public static string REGISTER_NEW => ResourceManager.GetString(nameof(REGISTER_NEW), Culture);

        /// <summary>
        /// The double underscore in SHIPPING__CAPTION is part of the key; an entry named with one
        /// underscore would not be found.
        /// </summary>
        public static string SHIPPING__CAPTION => ResourceManager.GetString(nameof(SHIPPING__CAPTION), Culture);

        public static string STORE_ID => ResourceManager.GetString(nameof(STORE_ID), Culture);

        /// <summary>
        /// SUPPLIERDIS_LBL_DISCOUNT and SUPPLIER_DISCOUNT are separate keys with separate entries.
        /// </summary>
        public static string SUPPLIERDIS_LBL_DISCOUNT => ResourceManager.GetString(nameof(SUPPLIERDIS_LBL_DISCOUNT), Culture);

        public static string SUPPLIERDIS_LBL_MINQTY => ResourceManager.GetString(nameof(SUPPLIERDIS_LBL_MINQTY), Culture);

        public static string SUPPLIERDIS_LBL_UOM => ResourceManager.GetString(nameof(SUPPLIERDIS_LBL_UOM), Culture);

        public static string SUPPLIER_COLUMN_CONTACTNAME => ResourceManager.GetString(nameof(SUPPLIER_COLUMN_CONTACTNAME), Culture);

        public static string SUPPLIER_COLUMN_MINORDER => ResourceManager.GetString(nameof(SUPPLIER_COLUMN_MINORDER), Culture);

        public static string SUPPLIER_COLUMN_REORDERNO => ResourceManager.GetString(nameof(SUPPLIER_COLUMN_REORDERNO), Culture);

        public static string SUPPLIER_COLUMN_TYPE => ResourceManager.GetString(nameof(SUPPLIER_COLUMN_TYPE), Culture);

        public static string SUPPLIER_DISCOUNT => ResourceManager.GetString(nameof(SUPPLIER_DISCOUNT), Culture);

        public static string TAB_CLEAR_BATCH => ResourceManager.GetString(nameof(TAB_CLEAR_BATCH), Culture);

        public static string TAB_COMPO_ITEM => ResourceManager.GetString(nameof(TAB_COMPO_ITEM), Culture);

        /// <summary>
        /// TAB_GL_ACCOUNT and LBL_INVOICE_GLACCUNTS are unrelated keys, looked up independently.
        /// </summary>
        public static string TAB_GL_ACCOUNT => ResourceManager.GetString(nameof(TAB_GL_ACCOUNT), Culture);

        public static string TAB_PRINTING => ResourceManager.GetString(nameof(TAB_PRINTING), Culture);

        public static string TAB_RECORD_LIMIT => ResourceManager.GetString(nameof(TAB_RECORD_LIMIT), Culture);

        public static string TENDER_COLUMN_DESC => ResourceManager.GetString(nameof(TENDER_COLUMN_DESC), Culture);

        public static string TENDER_COLUMN_DISPLAYORDER => ResourceManager.GetString(nameof(TENDER_COLUMN_DISPLAYORDER), Culture);

        public static string TENDER_DEN_FORM_CAPTION => ResourceManager.GetString(nameof(TENDER_DEN_FORM_CAPTION), Culture);

        public static string TENDER_FORM_CAPTION => ResourceManager.GetString(nameof(TENDER_FORM_CAPTION), Culture);

        /// <summary>
        /// TOOL_CONFIGURATION is resolved like the other TOOL_ getters: by its own name, in
        /// Culture, with parent-culture fallback.
        /// </summary>
        public static string TOOL_CONFIGURATION => ResourceManager.GetString(nameof(TOOL_CONFIGURATION), Culture);

        /// <summary>
        /// TOOL_DISOCUNT_AND_ITEMS is looked up with the identifier's letters exactly; changing the
        /// property name changes the key, so the resource entry would have to follow.
        /// </summary>
        public static string TOOL_DISOCUNT_AND_ITEMS => ResourceManager.GetString(nameof(TOOL_DISOCUNT_AND_ITEMS), Culture);

        public static string TOOL_LEDGER => ResourceManager.GetString(nameof(TOOL_LEDGER), Culture);

        public static string TOOL_LINK => ResourceManager.GetString(nameof(TOOL_LINK), Culture);

        public static string TOOL_MANAGE_SCHEDULES => ResourceManager.GetString(nameof(TOOL_MANAGE_SCHEDULES), Culture);

        /// <summary>
        /// The property returns only the message; it compares no from and to values.
        /// </summary>
        public static string TOVALCANNOTBELESSTHENFORMVAL => ResourceManager.GetString(nameof(TOVALCANNOTBELESSTHENFORMVAL), Culture);

        public static string TRAN_TYPE => ResourceManager.GetString(nameof(TRAN_TYPE), Culture);

        public static string TXT_NEW => ResourceManager.GetString(nameof(TXT_NEW), Culture);

        public static string UPDATEPO_LBL_FROMDATE => ResourceManager.GetString(nameof(UPDATEPO_LBL_FROMDATE), Culture);

        /// <summary>
        /// USER_FIELD_ALLOWSPACE returns a caption; it allows or rejects no input.
        /// </summary>
        public static string USER_FIELD_ALLOWSPACE => ResourceManager.GetString(nameof(USER_FIELD_ALLOWSPACE), Culture);

        public static string USER_FIELD_FORMAT => ResourceManager.GetString(nameof(USER_FIELD_FORMAT), Culture);

        public static string USER_FIELD_LISTVAL => ResourceManager.GetString(nameof(USER_FIELD_LISTVAL), Culture);

        public static string USER_FIELD_MAXLENGTH => ResourceManager.GetString(nameof(USER_FIELD_MAXLENGTH), Culture);

        /// <summary>
        /// VAL_ATLEAST_FIRST_DIM checks no dimensions; it only returns the stored text.
        /// </summary>
        public static string VAL_ATLEAST_FIRST_DIM => ResourceManager.GetString(nameof(VAL_ATLEAST_FIRST_DIM), Culture);

        public static string VAL_CELL_CANNOT_BLANK => ResourceManager.GetString(nameof(VAL_CELL_CANNOT_BLANK), Culture);

        public static string VAL_CHECK_EXISTING_ITEM => ResourceManager.GetString(nameof(VAL_CHECK_EXISTING_ITEM), Culture);

        /// <summary>
        /// VAL_DENOMINATION_NOT_ZERO tests no amount; it only returns text, so the zero check
        /// belongs to the code that shows it.
        /// </summary>
        public static string VAL_DENOMINATION_NOT_ZERO => ResourceManager.GetString(nameof(VAL_DENOMINATION_NOT_ZERO), Culture);

        public static string VAL_DESC_NOT_BLANK => ResourceManager.GetString(nameof(VAL_DESC_NOT_BLANK), Culture);

        public static string VAL_ENTER_FIELD_NAME => ResourceManager.GetString(nameof(VAL_ENTER_FIELD_NAME), Culture);

        /// <summary>
        /// VAL_ERROR is resolved the same way as every other getter here and is null when no
        /// resource in the fallback chain has the key.
        /// </summary>
        public static string VAL_ERROR => ResourceManager.GetString(nameof(VAL_ERROR), Culture);

        public static string VAL_ITEM_COST => ResourceManager.GetString(nameof(VAL_ITEM_COST), Culture);

        public static string VAL_LOOKUP_CODE_FORMAT_BLANK => ResourceManager.GetString(nameof(VAL_LOOKUP_CODE_FORMAT_BLANK), Culture);

        /// <summary>
        /// VAL_MSGCREATECOMPITEMS and MSG_CLOSE_ITEM_WITHOUT_CREATING_NEWCOMPS are separate keys,
        /// each with its own entry.
        /// </summary>
        public static string VAL_MSGCREATECOMPITEMS => ResourceManager.GetString(nameof(VAL_MSGCREATECOMPITEMS), Culture);

        public static string VAL_SHOULD_HAVE_ONE_ATTR_CODE => ResourceManager.GetString(nameof(VAL_SHOULD_HAVE_ONE_ATTR_CODE), Culture);

        public static string VAL_SPECIFY_LIST_VAL => ResourceManager.GetString(nameof(VAL_SPECIFY_LIST_VAL), Culture);

        public static string VAL_SPECIFY_MAX_LEN => ResourceManager.GetString(nameof(VAL_SPECIFY_MAX_LEN), Culture);

        /// <summary>
        /// VAL_UNIQUEMSG returns text only; this class tracks no values and enforces no uniqueness.
        /// </summary>
        public static string VAL_UNIQUEMSG => ResourceManager.GetString(nameof(VAL_UNIQUEMSG), Culture);

        /// <summary>
        /// Val_ITEM_PRICE sorts after VAL_UNIQUEMSG because ordinal order puts uppercase letters
        /// before lowercase ones. Its mixed-case name is also its key, so under a case-sensitive
        /// lookup it is distinct from any all-capital VAL_ITEM_PRICE entry.
        /// </summary>
        public static string Val_ITEM_PRICE => ResourceManager.GetString(nameof(Val_ITEM_PRICE), Culture);

        /// <summary>
        /// WIZ_LBL_NOT_DISCOUNTABLE closes the list. A property added anywhere in the class needs a
        /// matching resource entry under its new name, or reading it yields null.
        /// </summary>
        public static string WIZ_LBL_NOT_DISCOUNTABLE => ResourceManager.GetString(nameof(WIZ_LBL_NOT_DISCOUNTABLE), Culture);
    }
}
