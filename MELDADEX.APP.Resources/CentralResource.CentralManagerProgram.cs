/*
 * Exposes the captions, labels and messages of the Central Manager program's screens as static
 * string properties of CentralResource. Each property passes its own name to
 * ResourceManager.GetString together with Culture, so the identifier is the key and every read
 * reflects the culture set at that moment. The COL_, BTN_, LBL_, MNU_, MSG_, VAL_ and WKSH_ groups
 * differ only in their keys. They share one lookup path and one resource set with the other
 * non-Admin parts of the class.
 */
namespace MELDADEX.APP.Resources
{
    /// <summary>
    /// The captions and messages of the Central Manager program's screens (072).
    /// </summary>
    public partial class CentralResource
    {
        /// <summary>
        /// A null result here means the key is missing from the current culture, from every parent
        /// culture and from the neutral set alike. A key missing only from a culture file falls
        /// back instead of returning null.
        /// </summary>
        public static string COL_STORE_ID => ResourceManager.GetString(nameof(COL_STORE_ID), Culture);

        public static string COL_NAME => ResourceManager.GetString(nameof(COL_NAME), Culture);

        public static string LBL_STOREGP_NOTINITIALISED => ResourceManager.GetString(nameof(LBL_STOREGP_NOTINITIALISED), Culture);

        public static string BTN_COMMIT => ResourceManager.GetString(nameof(BTN_COMMIT), Culture);

        public static string ITEMPRICE_FORM_CAPTION => ResourceManager.GetString(nameof(ITEMPRICE_FORM_CAPTION), Culture);

        public static string LBL_ACK_AND_FILED => ResourceManager.GetString(nameof(LBL_ACK_AND_FILED), Culture);

        public static string LBL_ADD => ResourceManager.GetString(nameof(LBL_ADD), Culture);

        public static string LBL_ADD_ALL => ResourceManager.GetString(nameof(LBL_ADD_ALL), Culture);

        public static string LBL_ADD_ITEMS => ResourceManager.GetString(nameof(LBL_ADD_ITEMS), Culture);

        public static string LBL_ADMINISTRATOR_PRIVILEGES => ResourceManager.GetString(nameof(LBL_ADMINISTRATOR_PRIVILEGES), Culture);

        public static string LBL_ALLSTORES => ResourceManager.GetString(nameof(LBL_ALLSTORES), Culture);

        public static string LBL_APPLYFILTER => ResourceManager.GetString(nameof(LBL_APPLYFILTER), Culture);

        public static string LBL_APPLYFORMULATOALLROWSCOL => ResourceManager.GetString(nameof(LBL_APPLYFORMULATOALLROWSCOL), Culture);

        public static string LBL_APPLYFORMULATOROW => ResourceManager.GetString(nameof(LBL_APPLYFORMULATOROW), Culture);

        public static string LBL_APPROVED_FOR_PROCESSING => ResourceManager.GetString(nameof(LBL_APPROVED_FOR_PROCESSING), Culture);

        public static string LBL_ASSIGN_GL_ACCOUNTS => ResourceManager.GetString(nameof(LBL_ASSIGN_GL_ACCOUNTS), Culture);

        public static string LBL_ASSIGN_SG => ResourceManager.GetString(nameof(LBL_ASSIGN_SG), Culture);

        public static string LBL_AS_OF_DATE => ResourceManager.GetString(nameof(LBL_AS_OF_DATE), Culture);

        public static string LBL_AVAILABLESTORES => ResourceManager.GetString(nameof(LBL_AVAILABLESTORES), Culture);

        public static string LBL_CATEGORYWISE_ITEMS => ResourceManager.GetString(nameof(LBL_CATEGORYWISE_ITEMS), Culture);

        public static string LBL_CENTRALMANAGER_TITLE => ResourceManager.GetString(nameof(LBL_CENTRALMANAGER_TITLE), Culture);

        public static string LBL_CENTRAL_QTY => ResourceManager.GetString(nameof(LBL_CENTRAL_QTY), Culture);

        public static string LBL_CENTRAL_QTY_COMMITTED => ResourceManager.GetString(nameof(LBL_CENTRAL_QTY_COMMITTED), Culture);

        public static string LBL_CENTRAL_TITLE => ResourceManager.GetString(nameof(LBL_CENTRAL_TITLE), Culture);

        public static string LBL_CENTRAL_USER_PASSWORD_POLICY_SETTING => ResourceManager.GetString(nameof(LBL_CENTRAL_USER_PASSWORD_POLICY_SETTING), Culture);

        public static string LBL_CHOOSE_STORES => ResourceManager.GetString(nameof(LBL_CHOOSE_STORES), Culture);

        public static string LBL_COMPITEMS_SAVEDTO_CENTRAL => ResourceManager.GetString(nameof(LBL_COMPITEMS_SAVEDTO_CENTRAL), Culture);

        /// <summary>
        /// The three LBL_COMPLETED_ keys are separate entries. Nothing here chooses between them,
        /// so the caller decides which one applies.
        /// </summary>
        public static string LBL_COMPLETED_SUCCESSFULLY => ResourceManager.GetString(nameof(LBL_COMPLETED_SUCCESSFULLY), Culture);

        public static string LBL_COMPLETED_WITH_ERRORS => ResourceManager.GetString(nameof(LBL_COMPLETED_WITH_ERRORS), Culture);

        public static string LBL_COMPLETED_WITH_WARNINGS => ResourceManager.GetString(nameof(LBL_COMPLETED_WITH_WARNINGS), Culture);

        public static string LBL_COPYSTORE_ACCOUNTS => ResourceManager.GetString(nameof(LBL_COPYSTORE_ACCOUNTS), Culture);

        public static string LBL_CREATE_WORKSHEET => ResourceManager.GetString(nameof(LBL_CREATE_WORKSHEET), Culture);

        public static string LBL_CUSTOM_FIELD_CAPTION_ITEM => ResourceManager.GetString(nameof(LBL_CUSTOM_FIELD_CAPTION_ITEM), Culture);

        public static string LBL_CUSTOM_FIELD_CAPTION_SUPP => ResourceManager.GetString(nameof(LBL_CUSTOM_FIELD_CAPTION_SUPP), Culture);

        public static string LBL_DELETE_WORKSHEET => ResourceManager.GetString(nameof(LBL_DELETE_WORKSHEET), Culture);

        public static string LBL_DEPARTMENTWISE_ITEMS => ResourceManager.GetString(nameof(LBL_DEPARTMENTWISE_ITEMS), Culture);

        public static string LBL_DESTINATIONSTOREGROUP => ResourceManager.GetString(nameof(LBL_DESTINATIONSTOREGROUP), Culture);

        public static string LBL_DESTINATION_STORE => ResourceManager.GetString(nameof(LBL_DESTINATION_STORE), Culture);

        public static string LBL_DIFF_QTY => ResourceManager.GetString(nameof(LBL_DIFF_QTY), Culture);

        public static string LBL_DIFF_QTY_COMMITTED => ResourceManager.GetString(nameof(LBL_DIFF_QTY_COMMITTED), Culture);

        /// <summary>
        /// LBL_DIMENSION_1 to LBL_DIMENSION_3 are independent keys, each with its own entry.
        /// </summary>
        public static string LBL_DIMENSION_1 => ResourceManager.GetString(nameof(LBL_DIMENSION_1), Culture);

        public static string LBL_DIMENSION_2 => ResourceManager.GetString(nameof(LBL_DIMENSION_2), Culture);

        public static string LBL_DIMENSION_3 => ResourceManager.GetString(nameof(LBL_DIMENSION_3), Culture);

        public static string LBL_DOWN => ResourceManager.GetString(nameof(LBL_DOWN), Culture);

        public static string LBL_ENTITY_TOSYNC => ResourceManager.GetString(nameof(LBL_ENTITY_TOSYNC), Culture);

        public static string LBL_FIND => ResourceManager.GetString(nameof(LBL_FIND), Culture);

        public static string LBL_FLTSYS => ResourceManager.GetString(nameof(LBL_FLTSYS), Culture);

        public static string LBL_FORMULATEXT => ResourceManager.GetString(nameof(LBL_FORMULATEXT), Culture);

        public static string LBL_GENERAL => ResourceManager.GetString(nameof(LBL_GENERAL), Culture);

        /// <summary>
        /// LBL_HEADER2 is read from this set, whereas LBL_HEADER1 is read from the Admin set.
        /// Moving either entry to the other resource file makes its property return null.
        /// </summary>
        public static string LBL_HEADER2 => ResourceManager.GetString(nameof(LBL_HEADER2), Culture);

        public static string LBL_INCLUDE_DEPENDANCIES => ResourceManager.GetString(nameof(LBL_INCLUDE_DEPENDANCIES), Culture);

        public static string LBL_IN_PROCESS => ResourceManager.GetString(nameof(LBL_IN_PROCESS), Culture);

        public static string LBL_ITEMFILTER => ResourceManager.GetString(nameof(LBL_ITEMFILTER), Culture);

        public static string LBL_LAYOUT => ResourceManager.GetString(nameof(LBL_LAYOUT), Culture);

        public static string LBL_LOOKUP_STATUS => ResourceManager.GetString(nameof(LBL_LOOKUP_STATUS), Culture);

        public static string LBL_MANAGERROLENAME => ResourceManager.GetString(nameof(LBL_MANAGERROLENAME), Culture);

        public static string LBL_MASKORDER => ResourceManager.GetString(nameof(LBL_MASKORDER), Culture);

        public static string LBL_MASTER_REFERENCE => ResourceManager.GetString(nameof(LBL_MASTER_REFERENCE), Culture);

        public static string LBL_NEWLY_CREATED_WORKSHEETS => ResourceManager.GetString(nameof(LBL_NEWLY_CREATED_WORKSHEETS), Culture);

        public static string LBL_NEW_CENTRAL_QTY => ResourceManager.GetString(nameof(LBL_NEW_CENTRAL_QTY), Culture);

        public static string LBL_NEW_CENTRAL_QTY_COMMITTED => ResourceManager.GetString(nameof(LBL_NEW_CENTRAL_QTY_COMMITTED), Culture);

        public static string LBL_NEW_DENOMINATION => ResourceManager.GetString(nameof(LBL_NEW_DENOMINATION), Culture);

        /// <summary>
        /// LBL_NOT_YET_APPROVED and LBL_YETNOT_APPROVED are two distinct keys, so changing the text
        /// of one leaves the other untouched.
        /// </summary>
        public static string LBL_NOT_YET_APPROVED => ResourceManager.GetString(nameof(LBL_NOT_YET_APPROVED), Culture);

        public static string LBL_PARTIAL_DOLLAR_TABLE => ResourceManager.GetString(nameof(LBL_PARTIAL_DOLLAR_TABLE), Culture);

        public static string LBL_PLEASE_SELECT_ROW => ResourceManager.GetString(nameof(LBL_PLEASE_SELECT_ROW), Culture);

        public static string LBL_POSROLENAME => ResourceManager.GetString(nameof(LBL_POSROLENAME), Culture);

        public static string LBL_PRICEROUNDINGRULES => ResourceManager.GetString(nameof(LBL_PRICEROUNDINGRULES), Culture);

        public static string LBL_PRICERULES => ResourceManager.GetString(nameof(LBL_PRICERULES), Culture);

        public static string LBL_PRINT => ResourceManager.GetString(nameof(LBL_PRINT), Culture);

        public static string LBL_PROCESSING => ResourceManager.GetString(nameof(LBL_PROCESSING), Culture);

        public static string LBL_PROCESSINGCOMPLETED => ResourceManager.GetString(nameof(LBL_PROCESSINGCOMPLETED), Culture);

        public static string LBL_QUANTITY_VIEW => ResourceManager.GetString(nameof(LBL_QUANTITY_VIEW), Culture);

        /// <summary>
        /// LBL_REF and LBL_REFERENCE are separate keys and separate entries.
        /// </summary>
        public static string LBL_REF => ResourceManager.GetString(nameof(LBL_REF), Culture);

        public static string LBL_REFERENCE => ResourceManager.GetString(nameof(LBL_REFERENCE), Culture);

        /// <summary>
        /// LBL_REFRESHFILTERS and LBL_REFRESH_FILTER differ only by an underscore and a final
        /// letter, yet they are two distinct keys. Keys are matched exactly, so neither one stands
        /// in for the other.
        /// </summary>
        public static string LBL_REFRESHFILTERS => ResourceManager.GetString(nameof(LBL_REFRESHFILTERS), Culture);

        public static string LBL_REFRESH_FILTER => ResourceManager.GetString(nameof(LBL_REFRESH_FILTER), Culture);

        public static string LBL_REMOVE => ResourceManager.GetString(nameof(LBL_REMOVE), Culture);

        public static string LBL_REMOVE_ALL => ResourceManager.GetString(nameof(LBL_REMOVE_ALL), Culture);

        public static string LBL_ROUNDEDPRICEWILLBE => ResourceManager.GetString(nameof(LBL_ROUNDEDPRICEWILLBE), Culture);

        public static string LBL_SELECTED_STORES => ResourceManager.GetString(nameof(LBL_SELECTED_STORES), Culture);

        public static string LBL_SELECT_DIFFITEM => ResourceManager.GetString(nameof(LBL_SELECT_DIFFITEM), Culture);

        public static string LBL_SELECT_TEXT_FILE => ResourceManager.GetString(nameof(LBL_SELECT_TEXT_FILE), Culture);

        public static string LBL_SEPERATOR => ResourceManager.GetString(nameof(LBL_SEPERATOR), Culture);

        public static string LBL_SETPRICETO => ResourceManager.GetString(nameof(LBL_SETPRICETO), Culture);

        public static string LBL_SETTINGS => ResourceManager.GetString(nameof(LBL_SETTINGS), Culture);

        public static string LBL_SHIPPING_URL => ResourceManager.GetString(nameof(LBL_SHIPPING_URL), Culture);

        public static string LBL_SHOW_QTY_DIFF_ONLY => ResourceManager.GetString(nameof(LBL_SHOW_QTY_DIFF_ONLY), Culture);

        public static string LBL_SOURCE_STORE => ResourceManager.GetString(nameof(LBL_SOURCE_STORE), Culture);

        public static string LBL_STOREGROUP_ASSIGNWIZARD => ResourceManager.GetString(nameof(LBL_STOREGROUP_ASSIGNWIZARD), Culture);

        public static string LBL_STOREQTY => ResourceManager.GetString(nameof(LBL_STOREQTY), Culture);

        public static string LBL_STORE_DESCRIPTION => ResourceManager.GetString(nameof(LBL_STORE_DESCRIPTION), Culture);

        public static string LBL_STORE_GROUP_WIZARD => ResourceManager.GetString(nameof(LBL_STORE_GROUP_WIZARD), Culture);

        public static string LBL_STORE_NAME => ResourceManager.GetString(nameof(LBL_STORE_NAME), Culture);

        public static string LBL_STORE_QTY_COMMITTED => ResourceManager.GetString(nameof(LBL_STORE_QTY_COMMITTED), Culture);

        public static string LBL_STORE_TAX => ResourceManager.GetString(nameof(LBL_STORE_TAX), Culture);

        public static string LBL_STYLE => ResourceManager.GetString(nameof(LBL_STYLE), Culture);

        public static string LBL_SUPPLIERWISE_ITEMS => ResourceManager.GetString(nameof(LBL_SUPPLIERWISE_ITEMS), Culture);

        public static string LBL_TENDERVALUE => ResourceManager.GetString(nameof(LBL_TENDERVALUE), Culture);

        public static string LBL_TENDER_DENOMINATION => ResourceManager.GetString(nameof(LBL_TENDER_DENOMINATION), Culture);

        public static string LBL_TITLE => ResourceManager.GetString(nameof(LBL_TITLE), Culture);

        public static string LBL_TRACKING_URL => ResourceManager.GetString(nameof(LBL_TRACKING_URL), Culture);

        public static string LBL_UP => ResourceManager.GetString(nameof(LBL_UP), Culture);

        public static string LBL_WEBPAGE_ADDRESS => ResourceManager.GetString(nameof(LBL_WEBPAGE_ADDRESS), Culture);

        public static string LBL_WORKSHEET_STATUS => ResourceManager.GetString(nameof(LBL_WORKSHEET_STATUS), Culture);

        public static string LBL_YETNOT_APPROVED => ResourceManager.GetString(nameof(LBL_YETNOT_APPROVED), Culture);

        public static string MNU_STOREGROUPWIZARD => ResourceManager.GetString(nameof(MNU_STOREGROUPWIZARD), Culture);

        /// <summary>
        /// The MSG_ entries are returned without formatting, as in the other parts. Translations
        /// must keep any format items their neutral text has.
        /// </summary>
        public static string MSG_CANNOTDELETERECORD => ResourceManager.GetString(nameof(MSG_CANNOTDELETERECORD), Culture);

        public static string MSG_CHECK_EXISTING_ASSEMBLYITEM => ResourceManager.GetString(nameof(MSG_CHECK_EXISTING_ASSEMBLYITEM), Culture);

        public static string MSG_DATA_COMMIT_SUCCESS => ResourceManager.GetString(nameof(MSG_DATA_COMMIT_SUCCESS), Culture);

        public static string MSG_ERROR_SAVE_AND_PREVIEW => ResourceManager.GetString(nameof(MSG_ERROR_SAVE_AND_PREVIEW), Culture);

        public static string MSG_HQUSER_PASSWORD_UPDATE => ResourceManager.GetString(nameof(MSG_HQUSER_PASSWORD_UPDATE), Culture);

        public static string MSG_INSUFFICIENT_PRIVILEGES_FOR_USER => ResourceManager.GetString(nameof(MSG_INSUFFICIENT_PRIVILEGES_FOR_USER), Culture);

        public static string MSG_LASTUSER_WITH_ADMINISTRATIVRRIGHTS => ResourceManager.GetString(nameof(MSG_LASTUSER_WITH_ADMINISTRATIVRRIGHTS), Culture);

        public static string MSG_MATRIX_COMPONENT_REMOVE => ResourceManager.GetString(nameof(MSG_MATRIX_COMPONENT_REMOVE), Culture);

        public static string MSG_OVERRIDE_ACCOUNTS => ResourceManager.GetString(nameof(MSG_OVERRIDE_ACCOUNTS), Culture);

        public static string MSG_PLZ_SELECT_DIFF_CODE => ResourceManager.GetString(nameof(MSG_PLZ_SELECT_DIFF_CODE), Culture);

        public static string MSG_PLZ_SELECT_DIFF_DESCR => ResourceManager.GetString(nameof(MSG_PLZ_SELECT_DIFF_DESCR), Culture);

        public static string MSG_THERE_IS_NO_CONFIGURATION_FOR_HQ => ResourceManager.GetString(nameof(MSG_THERE_IS_NO_CONFIGURATION_FOR_HQ), Culture);

        public static string MSG_VALID_FIELD_LENGTH => ResourceManager.GetString(nameof(MSG_VALID_FIELD_LENGTH), Culture);

        /// <summary>
        /// The VAL_ prefix changes nothing in the lookup; it is just part of the key.
        /// </summary>
        public static string VAL_CONFIRMSCREATECOMPITEMS => ResourceManager.GetString(nameof(VAL_CONFIRMSCREATECOMPITEMS), Culture);

        /// <summary>
        /// The number inside each WKSH_ name is part of its key, so changing it renames the entry.
        /// These identifiers must also stay distinct from every other WKSH_ member across all parts
        /// of the class.
        /// </summary>
        public static string WKSH_200_SUPPLIER => ResourceManager.GetString(nameof(WKSH_200_SUPPLIER), Culture);

        public static string WKSH_251_UPDATE_INV_ITEM_PRICES => ResourceManager.GetString(nameof(WKSH_251_UPDATE_INV_ITEM_PRICES), Culture);

        public static string WKSH_252_UPDATE_MATRIX_INV_ITEM_PRICES => ResourceManager.GetString(nameof(WKSH_252_UPDATE_MATRIX_INV_ITEM_PRICES), Culture);

        public static string WKSH_261_DOWNLOAD_ITEMS => ResourceManager.GetString(nameof(WKSH_261_DOWNLOAD_ITEMS), Culture);

        public static string WKSH_303_CHANGE_ITEM_ORDERING_INFO => ResourceManager.GetString(nameof(WKSH_303_CHANGE_ITEM_ORDERING_INFO), Culture);

        public static string WKSH_304_CHANGE_ITEM_PRICE_REGULAR => ResourceManager.GetString(nameof(WKSH_304_CHANGE_ITEM_PRICE_REGULAR), Culture);

        public static string WKSH_320_ADJUST_ITEM_SALES_TAX => ResourceManager.GetString(nameof(WKSH_320_ADJUST_ITEM_SALES_TAX), Culture);

        public static string WKSH_321_CHANGE_ITEM_BLOCK_SALES => ResourceManager.GetString(nameof(WKSH_321_CHANGE_ITEM_BLOCK_SALES), Culture);

        public static string WKSH_322_CHANGE_ITEM_DISCOUNTS => ResourceManager.GetString(nameof(WKSH_322_CHANGE_ITEM_DISCOUNTS), Culture);

        public static string WKSH_330_INVENTORY_TRANSFER => ResourceManager.GetString(nameof(WKSH_330_INVENTORY_TRANSFER), Culture);

        public static string WKSH_340_PO_PLANNER => ResourceManager.GetString(nameof(WKSH_340_PO_PLANNER), Culture);

        public static string WKSH_351_UPDATE_INV_ITEM_PRICES_COST_REGULAR => ResourceManager.GetString(nameof(WKSH_351_UPDATE_INV_ITEM_PRICES_COST_REGULAR), Culture);

        /// <summary>
        /// A new caption needs a property of this shape plus an entry of the same name in the
        /// neutral resource file. Culture files may leave it out, and they then show the neutral
        /// text.
        /// </summary>
        public static string WKSH_501_REQUEST_A_FULL_ITEM_COUNT => ResourceManager.GetString(nameof(WKSH_501_REQUEST_A_FULL_ITEM_COUNT), Culture);
    }
}
