/*
 * Holds string keys for UI commands, screens and tree entries, so callers compare against one
 * constant rather than a repeated literal. Several names differ from their values, and some values
 * differ only in case, so check the value before matching on it.
 */
namespace CYVANO.MultiLicensingManager.Interfaces
{
	public static class ui
	{
		public const string CmbFilter = @"cmbFilter";
		public const string CmbStoreList = @"cmbStoreList";

		/// <summary>
		/// Record toolbar keys in mixed case, distinct from the upper-case Copy, Edit and Delete
		/// keys below.
		/// </summary>
		public const string RecDel = @"RecDel";
		public const string RecAdd = @"RecAdd";
		public const string RecCopy = @"RecCopy";
		public const string RecEdit = @"RecEdit";
		public const string FileExit = @"FileExit";
		/// <summary>
		/// The three save variants share the SAVE prefix with Save ("SAVE") but are separate keys.
		/// </summary>
		public const string SaveAndClose = "SAVE1";
		public const string SaveAndNew = "SAVE2";
		public const string SaveAndEdit = "SAVE3";

		public const string Refresh = @"Refresh";

		/// <summary>
		/// Navigation keys, all in upper case.
		/// </summary>
		public const string First = @"FIRST";
		public const string Last = @"LAST";
		public const string Prev = @"PREV";
		public const string Next = @"NEXT";
		public const string Close = @"CLOSE";
		public const string Nav = @"NAV";

		/// <summary>
		/// Names and values differ here: New is "CREATE" and Edit is "AMEND".
		/// </summary>
		public const string New = @"CREATE";
		public const string Edit = @"AMEND";
		public const string Exit = @"EXIT";
		public const string Copy = @"COPY";
		public const string Home = @"HOME";
		public const string Save = @"SAVE";
		public const string Select = @"SELECT";
		public const string Delete = @"DELETE";
		public const string DataOpt = @"DATAOPT";

		/// <summary>
		/// Section keys whose values match their names.
		/// </summary>
		public const string Aliases = @"Aliases";
		public const string Substitutes = @"Substitutes";
		public const string Special = @"Special";
		public const string General = @"General";
		public const string Contents = @"Contents";
		public const string History = @"History";
		/// <summary>
		/// Lower-case keys; C# string equality is ordinal, so "delete" does not match Delete
		/// ("DELETE").
		/// </summary>
		public const string lookup = @"lookup";
		public const string delete = @"delete";

		/// <summary>
		/// Keys for master-data, document and history screens; each value equals its constant name.
		/// </summary>
		public const string Items = @"Items";
		public const string ItemID = @"ItemID";
		public const string ItemMessages = @"ItemMessages";
		public const string ItemsCreationWizard = @"ItemsCreationWizard";
		public const string ItemMatrices = @"ItemMatrices";
		public const string Departments = @"Departments";
		public const string Categories = @"Categories";
		public const string Discounts = @"Discounts";
		public const string Schedules = @"Schedules";
		public const string Customers = @"Customers";
		public const string Suppliers = @"Suppliers";
		public const string PurchaseOrders = @"PurchaseOrders";
		public const string TransferIns = @"TransferIns";
		public const string TransferOuts = @"TransferOuts";
		public const string Invoices = @"Invoices";
		public const string CreditNotes = @"CreditNotes";
		public const string PurchaseOrdersHistory = @"PurchaseOrdersHistory";
		public const string TransferOutsHistory = @"TransferOutsHistory";
		public const string TransferInsHistory = @"TransferInsHistory";
		public const string PostedReceiptsHistory = @"PostedReceiptsHistory";
		public const string PostedInvoicesHistory = @"PostedInvoicesHistory";
		public const string PostedCreditNotesHistory = @"PostedCreditNotesHistory";
		public const string Reports = @"Reports";
		// Settings
		public const string Stores = @"Stores";
		/// <summary>
		/// Settings keys; together with Stores above, their values match their names.
		/// </summary>
		public const string ReasonCodes = @"ReasonCodes";
		public const string Tares = @"Tares";

		public const string ItemCreationSetting = @"ItemCreationSetting";

		/// <summary>
		/// Keys for user and role screens.
		/// </summary>
		public const string MELDADEXCentralUsers = @"MELDADEXCentralUsers";
		public const string StoreUsers = @"StoreUsers";
		public const string SalesRepresentatives = @"SalesRepresentatives";
		public const string POSUserRoles = @"POSUserRoles";
		public const string ManagerUserRoles = @"ManagerUserRoles";
		// Configuration
		public const string ShippingMethods = @"ShippingMethods";
		/// <summary>
		/// Configuration keys, again named as their values, in the same group as ShippingMethods
		/// above.
		/// </summary>
		public const string ShippingCarriers = @"ShippingCarriers";
		public const string PaymentTerms = @"PaymentTerms";
		public const string Purchasers = @"Purchasers";
		public const string Charges = @"Charges";
		public const string OrderSettings = @"OrderSettings";
		public const string ItemTaxes = @"ItemTaxes";
		public const string SalesTaxes = @"SalesTaxes";
		public const string Currencies = @"Currencies";
		public const string TenderTypes = @"TenderTypes";
		// Pricelist manager
		public const string StoreQuantity = @"StoreQuantity";
		/// <summary>
		/// Pricelist manager keys, in the same group as StoreQuantity above.
		/// </summary>
		public const string StoreTax = @"StoreTax";
		public const string StorePrices = @"StorePrices";
		public const string StoreSalePrices = @"StoreSalePrices";
		public const string StoreCost = @"StoreCost";

		/// <summary>
		/// Keys for vouchers, kits and serials.
		/// </summary>
		public const string Voucher = @"Voucher";
		public const string Kit = @"Kit";
		public const string Serial = @"Serial";

		//License Tree Entries 
		public const string MultiLicensing = @"MultiLicensing";
		/// <summary>
		/// License tree keys; the expired entry sits beside MultiLicensing above.
		/// </summary>
		public const string ExpiredMultiLicensing = @"ExpiredMultiLicensing";
	}
}
