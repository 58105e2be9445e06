/*
 * Exposes the Central Manager's captions and messages as static string properties of
 * CentralResource, each read on demand through the class's ResourceManager property for the
 * current Culture. The key is always the property's own name via nameof, so the identifier and the
 * resource entry must match exactly. Nothing is stored between calls: each read repeats the
 * lookup, and a change to Culture applies from the next read. These keys share one resource set
 * with the Grid, Items and Program parts of the class, while the Admin part reads its own.
 */
namespace MELDADEX.APP.Resources
{
    /// <summary>
    /// The captions and messages of the Central Manager's controllers and shared screens (068, 036).
    /// </summary>
    public partial class CentralResource
    {
        /// <summary>
        /// The CMB_ entries start here. Like every property in this part, each one returns null for
        /// a key absent from the whole fallback chain. It throws InvalidOperationException if the
        /// entry holds a non-string object. It throws MissingManifestResourceException when no
        /// resource set can be found at all.
        /// </summary>
        public static string CMB_ACC_ADJUSTMENT => ResourceManager.GetString(nameof(CMB_ACC_ADJUSTMENT), Culture);

        public static string CMB_CUST_DISCOUNT => ResourceManager.GetString(nameof(CMB_CUST_DISCOUNT), Culture);

        public static string CMB_DROP => ResourceManager.GetString(nameof(CMB_DROP), Culture);

        public static string CMB_INVENTORY_MANUL_ADJUSTMENT => ResourceManager.GetString(nameof(CMB_INVENTORY_MANUL_ADJUSTMENT), Culture);

        public static string CMB_INV_TRANS_FROM_MAIN_TO_OFFLINE => ResourceManager.GetString(nameof(CMB_INV_TRANS_FROM_MAIN_TO_OFFLINE), Culture);

        public static string CMB_NO_SALE => ResourceManager.GetString(nameof(CMB_NO_SALE), Culture);

        public static string CMB_PAYOUT => ResourceManager.GetString(nameof(CMB_PAYOUT), Culture);

        public static string CMB_RETURN_MAIN_INVENTORY => ResourceManager.GetString(nameof(CMB_RETURN_MAIN_INVENTORY), Culture);

        public static string CMB_RETURN_TO_OFFLINE_INVENTORY => ResourceManager.GetString(nameof(CMB_RETURN_TO_OFFLINE_INVENTORY), Culture);

        public static string CMB_TAX_CHANGE => ResourceManager.GetString(nameof(CMB_TAX_CHANGE), Culture);

        /// <summary>
        /// FLD_ITEM_COST and FLD_ITEM_SCOST differ by one letter, and each reads its own separate
        /// entry.
        /// </summary>
        public static string FLD_ITEM_COST => ResourceManager.GetString(nameof(FLD_ITEM_COST), Culture);

        public static string FLD_ITEM_SCOST => ResourceManager.GetString(nameof(FLD_ITEM_SCOST), Culture);

        /// <summary>
        /// The LBL_ entries start here. All parts of the partial class share one set of member
        /// names, so a key that has a property here cannot get a property of the same name in
        /// another part. The compiler rejects the duplicate.
        /// </summary>
        public static string LBL_ADDRESSTO => ResourceManager.GetString(nameof(LBL_ADDRESSTO), Culture);

        public static string LBL_APPROVE_WORKSHEET => ResourceManager.GetString(nameof(LBL_APPROVE_WORKSHEET), Culture);

        public static string LBL_AUTOGENERATE_ACCOUNTNUMBER => ResourceManager.GetString(nameof(LBL_AUTOGENERATE_ACCOUNTNUMBER), Culture);

        public static string LBL_CENTRALUSER => ResourceManager.GetString(nameof(LBL_CENTRALUSER), Culture);

        public static string LBL_CENTRAL_OPR_MANAGER => ResourceManager.GetString(nameof(LBL_CENTRAL_OPR_MANAGER), Culture);

        public static string LBL_CENTRAL_USER_ROLES => ResourceManager.GetString(nameof(LBL_CENTRAL_USER_ROLES), Culture);

        public static string LBL_CHANGEITEMSPRICES_REGULAR => ResourceManager.GetString(nameof(LBL_CHANGEITEMSPRICES_REGULAR), Culture);

        public static string LBL_CHANGE_ITEMRESTOCKING_INFO => ResourceManager.GetString(nameof(LBL_CHANGE_ITEMRESTOCKING_INFO), Culture);

        public static string LBL_CHANGE_ITEM_BLOCK_SALES => ResourceManager.GetString(nameof(LBL_CHANGE_ITEM_BLOCK_SALES), Culture);

        public static string LBL_CHANGE_ITEM_DISCOUNTS => ResourceManager.GetString(nameof(LBL_CHANGE_ITEM_DISCOUNTS), Culture);

        public static string LBL_CHANGE_ORDERING_INFO => ResourceManager.GetString(nameof(LBL_CHANGE_ORDERING_INFO), Culture);

        public static string LBL_CUSTOMER_IMPORT_ACCOUNTS => ResourceManager.GetString(nameof(LBL_CUSTOMER_IMPORT_ACCOUNTS), Culture);

        public static string LBL_DATECREATED => ResourceManager.GetString(nameof(LBL_DATECREATED), Culture);

        public static string LBL_DEPENDANCIES_MISSING => ResourceManager.GetString(nameof(LBL_DEPENDANCIES_MISSING), Culture);

        public static string LBL_DESCRIPTION_UNIQUE => ResourceManager.GetString(nameof(LBL_DESCRIPTION_UNIQUE), Culture);

        public static string LBL_DOWNLOAD_ITEMS => ResourceManager.GetString(nameof(LBL_DOWNLOAD_ITEMS), Culture);

        public static string LBL_EFFECTIVE_DATE => ResourceManager.GetString(nameof(LBL_EFFECTIVE_DATE), Culture);

        public static string LBL_FIELDLENGTH_VALIDATION => ResourceManager.GetString(nameof(LBL_FIELDLENGTH_VALIDATION), Culture);

        public static string LBL_FOBPOINT => ResourceManager.GetString(nameof(LBL_FOBPOINT), Culture);

        public static string LBL_FREIGHT => ResourceManager.GetString(nameof(LBL_FREIGHT), Culture);

        public static string LBL_INVENTORYTRANSFER => ResourceManager.GetString(nameof(LBL_INVENTORYTRANSFER), Culture);

        public static string LBL_INVOICES => ResourceManager.GetString(nameof(LBL_INVOICES), Culture);

        public static string LBL_INVOICE_DISCOUNT_METHOD => ResourceManager.GetString(nameof(LBL_INVOICE_DISCOUNT_METHOD), Culture);

        public static string LBL_INVOICE_DISCOUNT_VALUE => ResourceManager.GetString(nameof(LBL_INVOICE_DISCOUNT_VALUE), Culture);

        public static string LBL_ITEMS => ResourceManager.GetString(nameof(LBL_ITEMS), Culture);

        public static string LBL_LASTACTIVITY => ResourceManager.GetString(nameof(LBL_LASTACTIVITY), Culture);

        /// <summary>
        /// LBL_MATRIX_TITLE1 to LBL_MATRIX_TITLE3 are three independent keys with no indexed
        /// lookup. A fourth title would need its own property and its own entry.
        /// </summary>
        public static string LBL_MATRIX_TITLE1 => ResourceManager.GetString(nameof(LBL_MATRIX_TITLE1), Culture);

        public static string LBL_MATRIX_TITLE2 => ResourceManager.GetString(nameof(LBL_MATRIX_TITLE2), Culture);

        public static string LBL_MATRIX_TITLE3 => ResourceManager.GetString(nameof(LBL_MATRIX_TITLE3), Culture);

        public static string LBL_POPLANNER => ResourceManager.GetString(nameof(LBL_POPLANNER), Culture);

        public static string LBL_POSTINGCOMMENT => ResourceManager.GetString(nameof(LBL_POSTINGCOMMENT), Culture);

        public static string LBL_POTYPE => ResourceManager.GetString(nameof(LBL_POTYPE), Culture);

        public static string LBL_PRODUCTS => ResourceManager.GetString(nameof(LBL_PRODUCTS), Culture);

        public static string LBL_RELICENSE => ResourceManager.GetString(nameof(LBL_RELICENSE), Culture);

        public static string LBL_REQUEST_FULLITEMCOUNT => ResourceManager.GetString(nameof(LBL_REQUEST_FULLITEMCOUNT), Culture);

        public static string LBL_STORES => ResourceManager.GetString(nameof(LBL_STORES), Culture);

        public static string LBL_STORE_CODE => ResourceManager.GetString(nameof(LBL_STORE_CODE), Culture);

        public static string LBL_STORE_GROUP => ResourceManager.GetString(nameof(LBL_STORE_GROUP), Culture);

        public static string LBL_STORE_USERS => ResourceManager.GetString(nameof(LBL_STORE_USERS), Culture);

        public static string LBL_SUPPLIERS => ResourceManager.GetString(nameof(LBL_SUPPLIERS), Culture);

        public static string LBL_SUPPLIER_DEL_DATE => ResourceManager.GetString(nameof(LBL_SUPPLIER_DEL_DATE), Culture);

        public static string LBL_SUPPLIER_DOC_NUMBER => ResourceManager.GetString(nameof(LBL_SUPPLIER_DOC_NUMBER), Culture);

        public static string LBL_SUPPLIER_INVOICE_NUMBER => ResourceManager.GetString(nameof(LBL_SUPPLIER_INVOICE_NUMBER), Culture);

        public static string LBL_SUPPLIER_INV_AMOUNT => ResourceManager.GetString(nameof(LBL_SUPPLIER_INV_AMOUNT), Culture);

        public static string LBL_SUPPLIER_INV_DATE => ResourceManager.GetString(nameof(LBL_SUPPLIER_INV_DATE), Culture);

        /// <summary>
        /// The digits in LBL_TASK190, and later in LBL_WS501_WARNING, are only part of the key
        /// text; nothing here reads them as numbers.
        /// </summary>
        public static string LBL_TASK190 => ResourceManager.GetString(nameof(LBL_TASK190), Culture);

        public static string LBL_UPDATEINVENTORY_ITEMPRICES => ResourceManager.GetString(nameof(LBL_UPDATEINVENTORY_ITEMPRICES), Culture);

        public static string LBL_UPDATEINVENTORY_ITEMPRICESCOST_REGULAR => ResourceManager.GetString(nameof(LBL_UPDATEINVENTORY_ITEMPRICESCOST_REGULAR), Culture);

        public static string LBL_UPDATEINVENTORY_MATRIXITEMS_ITEMPRICES => ResourceManager.GetString(nameof(LBL_UPDATEINVENTORY_MATRIXITEMS_ITEMPRICES), Culture);

        public static string LBL_UPDATE_ITEM_TAXES => ResourceManager.GetString(nameof(LBL_UPDATE_ITEM_TAXES), Culture);

        public static string LBL_USER_NUMBER => ResourceManager.GetString(nameof(LBL_USER_NUMBER), Culture);

        public static string LBL_WS501_WARNING => ResourceManager.GetString(nameof(LBL_WS501_WARNING), Culture);

        /// <summary>
        /// The MNU_ entries use the same lookup; only the key differs.
        /// </summary>
        public static string MNU_ACKNOWLEDGEWORKSHEETS => ResourceManager.GetString(nameof(MNU_ACKNOWLEDGEWORKSHEETS), Culture);

        public static string MNU_ALLSTYLES => ResourceManager.GetString(nameof(MNU_ALLSTYLES), Culture);

        public static string MNU_GRP_WORKSHEETS => ResourceManager.GetString(nameof(MNU_GRP_WORKSHEETS), Culture);

        /// <summary>
        /// The MSG_ texts are returned exactly as stored. If an entry holds format items, filling
        /// them is up to the caller, so every translation of that entry must keep the same items in
        /// a form the caller's arguments match.
        /// </summary>
        public static string MSG_BETWEEN_DATES => ResourceManager.GetString(nameof(MSG_BETWEEN_DATES), Culture);

        public static string MSG_BLANK_NOTALLOW => ResourceManager.GetString(nameof(MSG_BLANK_NOTALLOW), Culture);

        public static string MSG_CALLCONTROLLER_ASYNCMETHOD => ResourceManager.GetString(nameof(MSG_CALLCONTROLLER_ASYNCMETHOD), Culture);

        public static string MSG_CANNOT_DELETE_WORKSHEET => ResourceManager.GetString(nameof(MSG_CANNOT_DELETE_WORKSHEET), Culture);

        /// <summary>
        /// Renaming any identifier here changes the key it reads. The neutral entry and every
        /// culture's entry must then be renamed together. A culture file left with the old name
        /// does not fail; it silently falls back to the neutral text.
        /// </summary>
        public static string MSG_CANNOT_TRNASFER_TOITSELF => ResourceManager.GetString(nameof(MSG_CANNOT_TRNASFER_TOITSELF), Culture);

        public static string MSG_CHARGE_ENTRY_ALREADY_EXIST => ResourceManager.GetString(nameof(MSG_CHARGE_ENTRY_ALREADY_EXIST), Culture);

        public static string MSG_CLOSE_LOSECHANGES => ResourceManager.GetString(nameof(MSG_CLOSE_LOSECHANGES), Culture);

        public static string MSG_CONFIRM_SEND_DEPENDANCIES_TO_STORE => ResourceManager.GetString(nameof(MSG_CONFIRM_SEND_DEPENDANCIES_TO_STORE), Culture);

        public static string MSG_DELETE_ENTRY => ResourceManager.GetString(nameof(MSG_DELETE_ENTRY), Culture);

        public static string MSG_DELETE_WORKSHEET_FAIL => ResourceManager.GetString(nameof(MSG_DELETE_WORKSHEET_FAIL), Culture);

        public static string MSG_DIFF_SUBSTITUTE => ResourceManager.GetString(nameof(MSG_DIFF_SUBSTITUTE), Culture);

        public static string MSG_ENTITYRECORDS_SYNC_TOSTORE => ResourceManager.GetString(nameof(MSG_ENTITYRECORDS_SYNC_TOSTORE), Culture);

        public static string MSG_EXPECTED_LENGTH_STOREKEY => ResourceManager.GetString(nameof(MSG_EXPECTED_LENGTH_STOREKEY), Culture);

        public static string MSG_FILTERCONDITION => ResourceManager.GetString(nameof(MSG_FILTERCONDITION), Culture);

        public static string MSG_GLOBALITEM_ASSOCIATEDTENDER => ResourceManager.GetString(nameof(MSG_GLOBALITEM_ASSOCIATEDTENDER), Culture);

        public static string MSG_INVALID_CHARGE_ITEM => ResourceManager.GetString(nameof(MSG_INVALID_CHARGE_ITEM), Culture);

        public static string MSG_INVALID_ITEM => ResourceManager.GetString(nameof(MSG_INVALID_ITEM), Culture);

        public static string MSG_INVALID_STARTDATE_ENDDATE => ResourceManager.GetString(nameof(MSG_INVALID_STARTDATE_ENDDATE), Culture);

        public static string MSG_ITEM_ALREADY_EXISTS => ResourceManager.GetString(nameof(MSG_ITEM_ALREADY_EXISTS), Culture);

        public static string MSG_MATRIX_LC_ALREADYEXIST => ResourceManager.GetString(nameof(MSG_MATRIX_LC_ALREADYEXIST), Culture);

        public static string MSG_PLZ_SELECT_STORES => ResourceManager.GetString(nameof(MSG_PLZ_SELECT_STORES), Culture);

        public static string MSG_PROMPT_STOREKEY_UPDATED => ResourceManager.GetString(nameof(MSG_PROMPT_STOREKEY_UPDATED), Culture);

        public static string MSG_QUANTITIES_FROM_ITEMSSOLD_ATSTORE => ResourceManager.GetString(nameof(MSG_QUANTITIES_FROM_ITEMSSOLD_ATSTORE), Culture);

        public static string MSG_QUANTITIES_FROM_REORDERINFO => ResourceManager.GetString(nameof(MSG_QUANTITIES_FROM_REORDERINFO), Culture);

        public static string MSG_QUANTITIES_FROM_SELECETDFIXNUM => ResourceManager.GetString(nameof(MSG_QUANTITIES_FROM_SELECETDFIXNUM), Culture);

        public static string MSG_RELICENSE_ENSURE_CLOSE_ALL_MANAGER_SERVICE => ResourceManager.GetString(nameof(MSG_RELICENSE_ENSURE_CLOSE_ALL_MANAGER_SERVICE), Culture);

        public static string MSG_SELECTED_STORE_CANNOT_INACTIVATE => ResourceManager.GetString(nameof(MSG_SELECTED_STORE_CANNOT_INACTIVATE), Culture);

        public static string MSG_SELECTSTORE_FROMINVENTORY => ResourceManager.GetString(nameof(MSG_SELECTSTORE_FROMINVENTORY), Culture);

        public static string MSG_SELECT_ENTITY => ResourceManager.GetString(nameof(MSG_SELECT_ENTITY), Culture);

        public static string MSG_SELECT_ENTITY_TOSYNC => ResourceManager.GetString(nameof(MSG_SELECT_ENTITY_TOSYNC), Culture);

        public static string MSG_SELECT_FILTERCRITERIA => ResourceManager.GetString(nameof(MSG_SELECT_FILTERCRITERIA), Culture);

        public static string MSG_SELECT_MATRIXITEM => ResourceManager.GetString(nameof(MSG_SELECT_MATRIXITEM), Culture);

        public static string MSG_SELECT_OPTION => ResourceManager.GetString(nameof(MSG_SELECT_OPTION), Culture);

        public static string MSG_SELECT_STOREGROUPS => ResourceManager.GetString(nameof(MSG_SELECT_STOREGROUPS), Culture);

        public static string MSG_SELECT_STORE_TO_SYNCHRONIZED => ResourceManager.GetString(nameof(MSG_SELECT_STORE_TO_SYNCHRONIZED), Culture);

        public static string MSG_SPECIFY_CENTRALSTORE_GROUP => ResourceManager.GetString(nameof(MSG_SPECIFY_CENTRALSTORE_GROUP), Culture);

        public static string MSG_SPECIFY_FILTER_CRITERIA => ResourceManager.GetString(nameof(MSG_SPECIFY_FILTER_CRITERIA), Culture);

        public static string MSG_STOREID_RANGE => ResourceManager.GetString(nameof(MSG_STOREID_RANGE), Culture);

        public static string MSG_STORE_IN_SELECTEDDESTINATION => ResourceManager.GetString(nameof(MSG_STORE_IN_SELECTEDDESTINATION), Culture);

        public static string MSG_UNIQUE_STOREID => ResourceManager.GetString(nameof(MSG_UNIQUE_STOREID), Culture);

        public static string MSG_UNIQUE_STOREKEY => ResourceManager.GetString(nameof(MSG_UNIQUE_STOREKEY), Culture);

        public static string MSG_UOM_UNIQUE => ResourceManager.GetString(nameof(MSG_UOM_UNIQUE), Culture);

        public static string MSG_VALID_STOREID => ResourceManager.GetString(nameof(MSG_VALID_STOREID), Culture);

        public static string MSG_VAL_CHILD_QTY => ResourceManager.GetString(nameof(MSG_VAL_CHILD_QTY), Culture);

        public static string MSG_VAL_TAGALONG_QTY => ResourceManager.GetString(nameof(MSG_VAL_TAGALONG_QTY), Culture);

        /// <summary>
        /// TITLE_DELETE_ENTRY and MSG_DELETE_ENTRY are separate keys, so a caller that needs both
        /// must read two entries.
        /// </summary>
        public static string TITLE_DELETE_ENTRY => ResourceManager.GetString(nameof(TITLE_DELETE_ENTRY), Culture);

        /// <summary>
        /// This WKSH_ key lives in the same resource set as the numbered WKSH_ captions of the
        /// program part, so its name must stay distinct from theirs.
        /// </summary>
        public static string WKSH_START_DATE_MUST_BE_SMALLER_THAN_END_DATE => ResourceManager.GetString(nameof(WKSH_START_DATE_MUST_BE_SMALLER_THAN_END_DATE), Culture);
    }
}
