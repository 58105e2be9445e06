/*
 * Each property below reads one string from the shared ResourceManager defined in
 * CentralResource.cs, using its own identifier as the key through nameof and the static Culture as
 * the culture. Nothing is cached in these properties: every get performs a new lookup, so a change
 * to Culture takes effect on the next read, while strings already returned keep the text they had.
 * The key is the identifier itself, so a property and its resx entry must be renamed together, or
 * the read returns null once no culture holds the key.
 */
namespace MELDADEX.APP.Resources
{
    /// <summary>
    /// The captions and messages of the Central Manager's worksheet dialogs: the purchase order header, the wizard and the lists (072).
    /// </summary>
    public partial class CentralResource
    {
        /// <summary>
        /// GetString tries the requested culture, then its parent cultures, then the neutral
        /// resources embedded in the assembly; only when every level lacks the key does it return
        /// null, and it throws MissingManifestResourceException if even the neutral resources
        /// cannot be found.
        /// </summary>
        public static string LBL_PURCHASE_ORDER_DETAILS => ResourceManager.GetString(nameof(LBL_PURCHASE_ORDER_DETAILS), Culture);

        /// <summary>
        /// Key matching is case-sensitive by default, so this long identifier must match its resx
        /// name character for character; a resource stored under the key with a non-string value
        /// makes GetString throw InvalidOperationException instead of returning it.
        /// </summary>
        public static string WKSH_SUPP_CURRENCY_IS_DIFF_CONFIRM_CHANGE_PO_TO_USE_NEW_CURR_EXCHANGE_RATE => ResourceManager.GetString(nameof(WKSH_SUPP_CURRENCY_IS_DIFF_CONFIRM_CHANGE_PO_TO_USE_NEW_CURR_EXCHANGE_RATE), Culture);

        public static string LBL_ADDITEMS_WORKSHEET => ResourceManager.GetString(nameof(LBL_ADDITEMS_WORKSHEET), Culture);

        public static string LBL_ADDMATRIXITEMS_WORKSHEET => ResourceManager.GetString(nameof(LBL_ADDMATRIXITEMS_WORKSHEET), Culture);

        public static string LBL_ADD_ITEMSMANUALLY => ResourceManager.GetString(nameof(LBL_ADD_ITEMSMANUALLY), Culture);

        public static string LBL_ADJUST_ITEMSALESTAX => ResourceManager.GetString(nameof(LBL_ADJUST_ITEMSALESTAX), Culture);

        public static string LBL_CLICKFINISH_CREATEWORKSHEET => ResourceManager.GetString(nameof(LBL_CLICKFINISH_CREATEWORKSHEET), Culture);

        public static string LBL_COMPLETE_WORKSHEETWIZARD => ResourceManager.GetString(nameof(LBL_COMPLETE_WORKSHEETWIZARD), Culture);

        /// <summary>
        /// LBL_CREATE_INDIVISUAL_PO is the key exactly as written, as are
        /// LBL_DETERMINS_INVENTORYNEEDS and LBL_WOEKSHEET_APPLYTO below; changing an identifier
        /// without its resx entry turns the lookup into null.
        /// </summary>
        public static string LBL_CREATE_INDIVISUAL_PO => ResourceManager.GetString(nameof(LBL_CREATE_INDIVISUAL_PO), Culture);

        public static string LBL_CREATE_MASTER_PO => ResourceManager.GetString(nameof(LBL_CREATE_MASTER_PO), Culture);

        public static string LBL_DELIVERTOSTORE_FORDISBURSEMENT => ResourceManager.GetString(nameof(LBL_DELIVERTOSTORE_FORDISBURSEMENT), Culture);

        public static string LBL_DETERMINE_ITEMQUANTITY_TRANSFER => ResourceManager.GetString(nameof(LBL_DETERMINE_ITEMQUANTITY_TRANSFER), Culture);

        public static string LBL_DETERMINS_INVENTORYNEEDS => ResourceManager.GetString(nameof(LBL_DETERMINS_INVENTORYNEEDS), Culture);

        /// <summary>
        /// LBL_EFFECTIVEDATETIME here and LBL_EFFECTIVE_DATETIME in the worksheet-screen file are
        /// separate keys with separate resx entries; editing the text of one leaves the other
        /// unchanged.
        /// </summary>
        public static string LBL_EFFECTIVEDATETIME => ResourceManager.GetString(nameof(LBL_EFFECTIVEDATETIME), Culture);

        public static string LBL_ENTER_TITLE_EFFECTIVEDATE => ResourceManager.GetString(nameof(LBL_ENTER_TITLE_EFFECTIVEDATE), Culture);

        public static string LBL_INVENTORY_DELIVERY => ResourceManager.GetString(nameof(LBL_INVENTORY_DELIVERY), Culture);

        public static string LBL_INVENTORY_TOTRANSFER => ResourceManager.GetString(nameof(LBL_INVENTORY_TOTRANSFER), Culture);

        public static string LBL_MOVEINVENTORY_FROM => ResourceManager.GetString(nameof(LBL_MOVEINVENTORY_FROM), Culture);

        public static string LBL_MOVEINVENTORY_TO => ResourceManager.GetString(nameof(LBL_MOVEINVENTORY_TO), Culture);

        public static string LBL_ONEMORE_STORE => ResourceManager.GetString(nameof(LBL_ONEMORE_STORE), Culture);

        /// <summary>
        /// Every partial file of CentralResource compiles into one class, so a name used here
        /// cannot appear again in another of these files; a second declaration is a compile error
        /// rather than a second lookup.
        /// </summary>
        public static string LBL_ONE_OR_MORE_STORE_GROUPS => ResourceManager.GetString(nameof(LBL_ONE_OR_MORE_STORE_GROUPS), Culture);

        public static string LBL_ORDERALLITEMS_FIXEDQUANTITY => ResourceManager.GetString(nameof(LBL_ORDERALLITEMS_FIXEDQUANTITY), Culture);

        public static string LBL_ORDERITEMS_ON_REORDERINFO => ResourceManager.GetString(nameof(LBL_ORDERITEMS_ON_REORDERINFO), Culture);

        public static string LBL_ORDERITEMS_RECENTLYSOLD => ResourceManager.GetString(nameof(LBL_ORDERITEMS_RECENTLYSOLD), Culture);

        public static string LBL_ORDERMETHOD_SUPPLIER => ResourceManager.GetString(nameof(LBL_ORDERMETHOD_SUPPLIER), Culture);

        public static string LBL_ORDER_LOWESTCOST_SUPPLIER => ResourceManager.GetString(nameof(LBL_ORDER_LOWESTCOST_SUPPLIER), Culture);

        public static string LBL_ORDER_METHOD => ResourceManager.GetString(nameof(LBL_ORDER_METHOD), Culture);

        public static string LBL_ORDER_PRIMARYSUPPLIER => ResourceManager.GetString(nameof(LBL_ORDER_PRIMARYSUPPLIER), Culture);

        public static string LBL_PURCHASE_ORDERINFO => ResourceManager.GetString(nameof(LBL_PURCHASE_ORDERINFO), Culture);

        public static string LBL_REGIONS => ResourceManager.GetString(nameof(LBL_REGIONS), Culture);

        public static string LBL_SELECTEDITEM => ResourceManager.GetString(nameof(LBL_SELECTEDITEM), Culture);

        public static string LBL_SELECTSTORES_SHIPINV_RECEIVINV => ResourceManager.GetString(nameof(LBL_SELECTSTORES_SHIPINV_RECEIVINV), Culture);

        public static string LBL_SELECTSTORES_WORKSHEET => ResourceManager.GetString(nameof(LBL_SELECTSTORES_WORKSHEET), Culture);

        public static string LBL_SELECTSTORE_DETERMINE_INVENTORYNEED => ResourceManager.GetString(nameof(LBL_SELECTSTORE_DETERMINE_INVENTORYNEED), Culture);

        public static string LBL_SELECT_MATRIXITEMS => ResourceManager.GetString(nameof(LBL_SELECT_MATRIXITEMS), Culture);

        public static string LBL_SELECT_STORES => ResourceManager.GetString(nameof(LBL_SELECT_STORES), Culture);

        public static string LBL_SELECT_SUPPLIER => ResourceManager.GetString(nameof(LBL_SELECT_SUPPLIER), Culture);

        public static string LBL_SPECIFYTITLE_EFFECTIVEWORKSHEET => ResourceManager.GetString(nameof(LBL_SPECIFYTITLE_EFFECTIVEWORKSHEET), Culture);

        public static string LBL_SPECIFY_SUPPLIERSWORKSHEET => ResourceManager.GetString(nameof(LBL_SPECIFY_SUPPLIERSWORKSHEET), Culture);

        public static string LBL_SPECIFY_WORKSHEET_TOSTORE => ResourceManager.GetString(nameof(LBL_SPECIFY_WORKSHEET_TOSTORE), Culture);

        public static string LBL_STORE_GROUPS_RECEIVE_WORKSHEET => ResourceManager.GetString(nameof(LBL_STORE_GROUPS_RECEIVE_WORKSHEET), Culture);

        public static string LBL_STORE_RECEIVE_WORKSHEET => ResourceManager.GetString(nameof(LBL_STORE_RECEIVE_WORKSHEET), Culture);

        public static string LBL_SUPPLIER_FILTER => ResourceManager.GetString(nameof(LBL_SUPPLIER_FILTER), Culture);

        public static string LBL_SUPPLIER_SELECTION => ResourceManager.GetString(nameof(LBL_SUPPLIER_SELECTION), Culture);

        public static string LBL_TRANSFERITEMS_FIXEDQUANTITY => ResourceManager.GetString(nameof(LBL_TRANSFERITEMS_FIXEDQUANTITY), Culture);

        public static string LBL_TRANSFERITEMS_RECENTLYSOLD => ResourceManager.GetString(nameof(LBL_TRANSFERITEMS_RECENTLYSOLD), Culture);

        public static string LBL_TRANSFERITEMS_REORDERINFO => ResourceManager.GetString(nameof(LBL_TRANSFERITEMS_REORDERINFO), Culture);

        /// <summary>
        /// LBL_TRANSFERORDERS_CREATED, LBL_WORKSHEETS_CREATED and MSG_PURCHASEORDER_CREATED come
        /// back as plain stored text; if an entry holds format placeholders, filling them is left
        /// to the caller, since GetString returns the string unchanged.
        /// </summary>
        public static string LBL_TRANSFERORDERS_CREATED => ResourceManager.GetString(nameof(LBL_TRANSFERORDERS_CREATED), Culture);

        public static string LBL_UPDATEINVENTORY_MATRIXITEMS => ResourceManager.GetString(nameof(LBL_UPDATEINVENTORY_MATRIXITEMS), Culture);

        public static string LBL_USETHESE_SUPPLIERS => ResourceManager.GetString(nameof(LBL_USETHESE_SUPPLIERS), Culture);

        public static string LBL_WOEKSHEET_APPLYTO => ResourceManager.GetString(nameof(LBL_WOEKSHEET_APPLYTO), Culture);

        public static string LBL_WORKSHEETS_CREATED => ResourceManager.GetString(nameof(LBL_WORKSHEETS_CREATED), Culture);

        /// <summary>
        /// The culture passed is the static Culture, shared by all threads; a null Culture makes
        /// each call fall back to the calling thread's CurrentUICulture, so two threads with
        /// different UI cultures can get different text from the same property.
        /// </summary>
        public static string LBL_WORKSHEETWIZARD_ADJUSTITEMSALESTAX => ResourceManager.GetString(nameof(LBL_WORKSHEETWIZARD_ADJUSTITEMSALESTAX), Culture);

        public static string LBL_WORKSHEETWIZARD_ITEMPRICE => ResourceManager.GetString(nameof(LBL_WORKSHEETWIZARD_ITEMPRICE), Culture);

        public static string LBL_WORKSHEETWIZARD_ITEMPRICECOST_REGULAR => ResourceManager.GetString(nameof(LBL_WORKSHEETWIZARD_ITEMPRICECOST_REGULAR), Culture);

        public static string LBL_WORKSHEET_CHANGESITEM_ORDERINGINFO => ResourceManager.GetString(nameof(LBL_WORKSHEET_CHANGESITEM_ORDERINGINFO), Culture);

        public static string LBL_WORKSHEET_TITLE => ResourceManager.GetString(nameof(LBL_WORKSHEET_TITLE), Culture);

        public static string LBL_WSWIZARD_CHANGEITEM_ORDERINGINFO => ResourceManager.GetString(nameof(LBL_WSWIZARD_CHANGEITEM_ORDERINGINFO), Culture);

        public static string LBL_YOUHAVE_FINISHED => ResourceManager.GetString(nameof(LBL_YOUHAVE_FINISHED), Culture);

        /// <summary>
        /// The prefix is part of the key: MESSAGE_, MSG_, LBL_ and WKSH_ are not stripped or
        /// mapped, so MESSAGE_EFFECTIVE_DATE_CANNOT_BE_BLANK is looked up under that full name.
        /// </summary>
        public static string MESSAGE_EFFECTIVE_DATE_CANNOT_BE_BLANK => ResourceManager.GetString(nameof(MESSAGE_EFFECTIVE_DATE_CANNOT_BE_BLANK), Culture);

        public static string MSG_PURCHASEORDER_CREATED => ResourceManager.GetString(nameof(MSG_PURCHASEORDER_CREATED), Culture);

        /// <summary>
        /// As this last entry shows, adding a string needs only a new expression-bodied property of
        /// the same shape plus a resx entry whose name equals the property name.
        /// </summary>
        public static string WKSH_EXCLUDE_INACTIVED_ITEMS => ResourceManager.GetString(nameof(WKSH_EXCLUDE_INACTIVED_ITEMS), Culture);
    }
}
