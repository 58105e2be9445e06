/*
 * Holds string constants in two static classes. The ui class names commands, record actions,
 * navigation steps and screens or sections, and the data class holds two more keys. Most values
 * equal their constant names; the exceptions are noted where they occur, and callers must compare
 * against the value, not the name.
 */
namespace MELDADEX.Central.Manager.Interfaces
{
    public static class ui
    {
        public const string CmbFilter = "cmbFilter";
        public const string CmbStoreList = "cmbStoreList";
        /// <summary>
        /// These record action keys use mixed case, while the command keys below are upper case.
        /// </summary>
        public const string RecDel = "RecDel";
        public const string RecAdd = "RecAdd";
        public const string RecCopy = "RecCopy";
        public const string RecEdit = "RecEdit";
        public const string FileExit = "FileExit";
        /// <summary>
        /// The three save variants map to the numbered values SAVE1, SAVE2 and SAVE3, not to their
        /// names.
        /// </summary>
        public const string SaveAndClose = "SAVE1";
        public const string SaveAndNew = "SAVE2";
        public const string SaveAndEdit = "SAVE3";
        public const string Refresh = "Refresh";
        /// <summary>
        /// These navigation keys are upper case, so case-sensitive comparisons must match that
        /// exactly.
        /// </summary>
        public const string First = "FIRST";
        public const string Last = "LAST";
        public const string Prev = "PREV";
        public const string Next = "NEXT";
        public const string Close = "CLOSE";
        public const string Nav = "NAV";
        public const string New = "NEW";
        public const string Edit = "EDIT";
        public const string Exit = "EXIT";
        public const string Copy = "COPY";
        public const string Home = "HOME";
        public const string Save = "SAVE";
        public const string Select = "SELECT";
        /// <summary>
        /// DELETE here and delete below differ only in case, so a comparison that ignores case
        /// would treat them as one key.
        /// </summary>
        public const string Delete = "DELETE";
        public const string DataOpt = "DATAOPT";
        public const string Aliases = "Aliases";
        public const string Substitutes = "Substitutes";
        public const string Special = "Special";
        public const string General = "General";
        public const string Contents = "Contents";
        public const string History = "History";
        /// <summary>
        /// These two constants are named and valued in lower case, unlike the rest of the class.
        /// </summary>
        public const string lookup = "lookup";
        public const string delete = "delete";
        public const string ItemType = "ItemType";
        /// <summary>
        /// Holds the same value as data.Items, so the two constants cannot be told apart at run
        /// time.
        /// </summary>
        public const string Items = "Items";
        public const string ItemID = "ItemID";
        public const string ItemMessages = "ItemMessages";
        public const string ItemsCreationWizard = "ItemsCreationWizard";
        public const string ItemMatrices = "ItemMatrices";
        public const string Departments = "Departments";
        public const string Categories = "Categories";
        public const string Discounts = "Discounts";
        public const string Schedules = "Schedules";
        public const string Customers = "Customers";
        public const string Suppliers = "Suppliers";
        public const string PurchaseOrders = "PurchaseOrders";
        public const string TransferIns = "TransferIns";
        public const string TransferOuts = "TransferOuts";
        public const string Invoices = "Invoices";
        public const string CreditNotes = "CreditNotes";
        public const string PurchaseOrdersHistory = "PurchaseOrdersHistory";
        public const string TransferOutsHistory = "TransferOutsHistory";
        public const string TransferInsHistory = "TransferInsHistory";
        public const string PostedReceiptsHistory = "PostedReceiptsHistory";
        public const string PostedInvoicesHistory = "PostedInvoicesHistory";
        public const string PostedCreditNotesHistory = "PostedCreditNotesHistory";
        public const string Reports = "Reports";
        public const string Stores = "Stores";
        public const string ReasonCodes = "ReasonCodes";
        public const string Tares = "Tares";
        public const string ItemCreationWizardSettings = "ItemCreationWizardSettings";
        public const string MELDADEXCentralUsers = "MELDADEXCentralUsers";
        public const string StoreUsers = "StoreUsers";
        public const string SalesRepresentatives = "SalesRepresentatives";
        public const string POSUserRoles = "POSUserRoles";
        public const string ManagerUserRoles = "ManagerUserRoles";
        public const string ShippingMethods = "ShippingMethods";
        public const string ShippingCarriers = "ShippingCarriers";
        public const string PaymentTerms = "PaymentTerms";
        public const string Purchasers = "Purchasers";
        /// <summary>
        /// Holds the same value, "Purchase", as ItemPurchase at the end of this class.
        /// </summary>
        public const string Purchase = "Purchase";
        public const string Charges = "Charges";
        public const string OrderSettings = "OrderSettings";
        public const string ItemTaxes = "ItemTaxes";
        public const string SalesTaxes = "SalesTaxes";
        public const string Currencies = "Currencies";
        public const string TenderTypes = "TenderTypes";
        public const string StoreQuantity = "StoreQuantity";
        public const string StoreTax = "StoreTax";
        public const string StorePrices = "StorePrices";
        public const string StoreSalePrices = "StoreSalePrices";
        public const string StoreCost = "StoreCost";
        public const string Voucher = "Voucher";
        public const string Kit = "Kit";
        public const string Serial = "Serial";
        public const string HelpAbout = "HelpAbout";
        /// <summary>
        /// License maps to the value "Register", not to its own name.
        /// </summary>
        public const string License = "Register";
        /// <summary>
        /// Barcode maps to "BarcodeFormat", not to its own name.
        /// </summary>
        public const string Barcode = "BarcodeFormat";
        /// <summary>
        /// Duplicates Purchase's value, so a switch on these strings cannot have a case for both
        /// constants.
        /// </summary>
        public const string ItemPurchase = "Purchase";
    }
    /// <summary>
    /// Holds two data keys, and Items repeats the value of ui.Items.
    /// </summary>
    public static class data
    {
        public const string Status = "Status";

        public const string Items = "Items";
    }
}
