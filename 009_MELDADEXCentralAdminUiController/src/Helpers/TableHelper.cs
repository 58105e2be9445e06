/*
 * Builds a fixed catalog of export table descriptors and exposes it through ExportTableInfos. The
 * catalog is built once, when the static constructor runs, and every later read returns that same
 * list. InitiateExportTableInfos creates the entries: 217 TableInfo objects, each keyed by table
 * name and added in a set order. All of them are marked essential, and a few carry extra flags.
 * The Item entry alone also gets a TableLink from GetItemTableLink, which names ItemDynamic and
 * twenty column-name pairs. Callers need no setup step, because the runtime runs the static
 * constructor before the property is first read.
 */
using System;
using System.Collections.Generic;
using MELDADEX.Central.Admin.UiControllers.Models;

namespace MELDADEX.Central.Admin.UiControllers.Helpers
{
    /// <summary>
    /// This helper class will be used to manager all the tables that need to export which has
    /// template and store flags set differently.
    /// </summary>
    public static class TableHelper
    {
        /// <summary>
        /// Has no setter, so only the static constructor can assign it. Every caller gets the same
        /// List instance, so an Add, Remove or flag change made through one caller's reference is
        /// seen by every other caller for the rest of the process. Entries come back in the order
        /// InitiateExportTableInfos adds them, and anything that iterates the list processes tables
        /// in that order.
        /// </summary>
        public static List<TableInfo> ExportTableInfos { get; }

        /// <summary>
        /// The runtime runs this once, before the first access to any static member of TableHelper,
        /// and serializes it across threads, so the list is built exactly once. If
        /// InitiateExportTableInfos throws, the runtime records the failure. Every later use of
        /// TableHelper then throws TypeInitializationException instead of retrying, so building an
        /// entry must not fail.
        /// </summary>
        static TableHelper()
        {
            // Assigns the fully built list in one step. A reader can never observe a half-filled
            // catalog, because the property is only set after every Add has run.
            ExportTableInfos = InitiateExportTableInfos();
        }
        /// <summary>
        /// Returns a new TableLink on every call. Its only caller is the Item entry in
        /// InitiateExportTableInfos, so the catalog holds exactly one TableLink instance. Calling
        /// it elsewhere produces an independent copy, and changing that copy does not affect the
        /// one attached to Item.
        /// </summary>
        private static TableLink GetItemTableLink()
        {
            // Each tuple pairs a first column name (Item1) with a second one (Item2), and the two
            // parts are distinct fields that nothing here reorders or normalizes. In fifteen of
            // the twenty pairs both names are the same, for example Quantity with Quantity. Five
            // pairs differ: PriceA, PriceB and PriceC pair with PricelevelA, PricelevelB and
            // PricelevelC. PriceLowerBound pairs with LowerBound, and PriceUpperBound with
            // UpperBound. Writing a pair the other way round swaps which name lands in Item1, so
            // keep the order as written when editing.
            return new TableLink
            {
                OtherTableName = "ItemDynamic",
                Columns = new List<Tuple<string, string>>
                {
                    new Tuple<string, string>("TaxID", "TaxID"),
                    new Tuple<string, string>("Quantity", "Quantity"),
                    new Tuple<string, string>("QuantityCommitted", "QuantityCommitted"),
                    new Tuple<string, string>("ReorderPoint", "ReorderPoint"),
                    new Tuple<string, string>("RestockLevel", "RestockLevel"),
                    new Tuple<string, string>("LastReceived", "LastReceived"),
                    new Tuple<string, string>("LastSold", "LastSold"),
                    new Tuple<string, string>("Price", "Price"),
                    new Tuple<string, string>("Cost", "Cost"),
                    new Tuple<string, string>("PriceA", "PricelevelA"),
                    new Tuple<string, string>("PriceB", "PricelevelB"),
                    new Tuple<string, string>("PriceC", "PricelevelC"),
                    new Tuple<string, string>("MSRP", "MSRP"),
                    new Tuple<string, string>("SalePrice", "SalePrice"),
                    new Tuple<string, string>("SaleStartDate", "SaleStartDate"),
                    new Tuple<string, string>("SaleEndDate", "SaleEndDate"),
                    new Tuple<string, string>("PriceLowerBound", "LowerBound"),
                    new Tuple<string, string>("PriceUpperBound", "UpperBound"),
                    new Tuple<string, string>("BuydownPrice", "BuydownPrice"),
                    new Tuple<string, string>("BuydownQuantity", "BuydownQuantity"),
                }
            };
            }
        /// <summary>
        /// Creates the catalog in a fixed sequence of Add calls and returns it, and the static
        /// constructor calls it once. Entries are not sorted or checked afterward. Adding the same
        /// table name twice produces two separate entries, and removing a line drops that table
        /// from the catalog completely. To add a table, append or insert a new Add with the name
        /// and the flags it needs.
        /// </summary>
        private static List<TableInfo> InitiateExportTableInfos()
        {
            // This local has the same name as the static property, so inside this method every
            // ExportTableInfos refers to the local list. The property is assigned only when the
            // static constructor stores the returned value.
            var ExportTableInfos = new List<TableInfo>();

            // Each entry passes the table name to the TableInfo constructor and then sets flags
            // through an object initializer, which runs after the constructor. Any property an
            // initializer leaves out keeps whatever value TableInfo itself gives it.
            // IsEssentialTable is set to true on every one of the 217 entries, so no entry here is
            // non-essential.
            ExportTableInfos.Add(new TableInfo("Accounting") { IsEssentialTable = true });
            ExportTableInfos.Add(new TableInfo("AccountingAccounts") { IsEssentialTable = true });
            ExportTableInfos.Add(new TableInfo("AccountingTerms") { IsEssentialTable = true });
            ExportTableInfos.Add(new TableInfo("AccountReceivable") { IsEssentialTable = true });
            ExportTableInfos.Add(new TableInfo("AccountReceivableHistory") { IsEssentialTable = true });
            ExportTableInfos.Add(new TableInfo("AccountType") { IsEssentialTable = true });
            // First of the 24 entries that set ShouldCreateGCRecordedInCentral. The others are
            // Category, Department, Item, ItemClass, ItemClassComponent, ItemMessage, ItemTax and
            // Kit. Then come the POA_ Charge, PayTerm, Purchaser, ShipVia, Supplier and UOM
            // entries. The rest are QuantityDiscount, ReasonCode, SalesRep, Schedule, Substitute,
            // Supplier, SupplierList, Tax and Tender.
            ExportTableInfos.Add(new TableInfo("Alias") { IsEssentialTable = true, ShouldCreateGCRecordedInCentral = true });
            ExportTableInfos.Add(new TableInfo("AR_Account") { IsEssentialTable = true });
            ExportTableInfos.Add(new TableInfo("AR_AccountGroup") { IsEssentialTable = true });
            ExportTableInfos.Add(new TableInfo("AR_AccountLink") { IsEssentialTable = true });
            ExportTableInfos.Add(new TableInfo("AR_AccountManager") { IsEssentialTable = true });
            ExportTableInfos.Add(new TableInfo("AR_AuditEntry") { IsEssentialTable = true });
            ExportTableInfos.Add(new TableInfo("AR_FinanceCharge") { IsEssentialTable = true });
            ExportTableInfos.Add(new TableInfo("AR_LedgerEntry") { IsEssentialTable = true });
            ExportTableInfos.Add(new TableInfo("AR_LedgerEntryDetail") { IsEssentialTable = true });
            ExportTableInfos.Add(new TableInfo("AR_PaymentMethod") { IsEssentialTable = true });
            ExportTableInfos.Add(new TableInfo("AR_PaymentProfile") { IsEssentialTable = true });
            ExportTableInfos.Add(new TableInfo("AR_PaymentTerms") { IsEssentialTable = true });
            ExportTableInfos.Add(new TableInfo("AR_ReasonCode") { IsEssentialTable = true });
            ExportTableInfos.Add(new TableInfo("AR_Statement") { IsEssentialTable = true });
            ExportTableInfos.Add(new TableInfo("AR_StatementType") { IsEssentialTable = true });
            ExportTableInfos.Add(new TableInfo("AR_Transaction") { IsEssentialTable = true });
            ExportTableInfos.Add(new TableInfo("ARHistoryMirror") { IsEssentialTable = true });
            ExportTableInfos.Add(new TableInfo("Batch") { IsEssentialTable = true });
            ExportTableInfos.Add(new TableInfo("CalendarEvent") { IsEssentialTable = true });
            ExportTableInfos.Add(new TableInfo("Cashier") { IsEssentialTable = true });
            ExportTableInfos.Add(new TableInfo("CashierExt") { IsEssentialTable = true });
            ExportTableInfos.Add(new TableInfo("Category") { IsEssentialTable = true, ShouldCreateGCRecordedInCentral = true });
            ExportTableInfos.Add(new TableInfo("Check") { IsEssentialTable = true });
            // One of three entries marked IsTableFromTemplateDatabase. The other two are Receipt
            // and Register, and ConfigurationExt directly below does not carry the flag.
            ExportTableInfos.Add(new TableInfo("Configuration") { IsEssentialTable = true, IsTableFromTemplateDatabase = true });
            ExportTableInfos.Add(new TableInfo("ConfigurationExt") { IsEssentialTable = true });
            ExportTableInfos.Add(new TableInfo("Coupon") { IsEssentialTable = true });
            ExportTableInfos.Add(new TableInfo("Currency") { IsEssentialTable = true });
            ExportTableInfos.Add(new TableInfo("CustomButtons") { IsEssentialTable = true });
            ExportTableInfos.Add(new TableInfo("CustomCaption") { IsEssentialTable = true });
            // Customer is the only entry that sets IncludeDefaultStoreID. CustomerAlias,
            // CustomerExt and CustomerPolicy, which follow it, set only IsEssentialTable.
            ExportTableInfos.Add(new TableInfo("Customer") { IsEssentialTable = true, IncludeDefaultStoreID = true });
            ExportTableInfos.Add(new TableInfo("CustomerAlias") { IsEssentialTable = true });
            ExportTableInfos.Add(new TableInfo("CustomerExt") { IsEssentialTable = true });
            ExportTableInfos.Add(new TableInfo("CustomerPolicy") { IsEssentialTable = true });
            // One of four entries that set ShouldCreateNewIdentity. The others are ItemValueLog,
            // TaxEntry and TenderEntry. None of the four also sets
            // ShouldCreateGCRecordedInCentral.
            ExportTableInfos.Add(new TableInfo("DailySales") { IsEssentialTable = true, ShouldCreateNewIdentity = true });
            ExportTableInfos.Add(new TableInfo("Department") { IsEssentialTable = true, ShouldCreateGCRecordedInCentral = true });
            ExportTableInfos.Add(new TableInfo("Dimension") { IsEssentialTable = true });
            ExportTableInfos.Add(new TableInfo("DimensionAttribute") { IsEssentialTable = true });
            ExportTableInfos.Add(new TableInfo("DropPayout") { IsEssentialTable = true });
            ExportTableInfos.Add(new TableInfo("DynamicsOnlineAuthorizations") { IsEssentialTable = true });
            ExportTableInfos.Add(new TableInfo("Exchange") { IsEssentialTable = true });
            ExportTableInfos.Add(new TableInfo("HQMessage") { IsEssentialTable = true });
            ExportTableInfos.Add(new TableInfo("ICW_Config") { IsEssentialTable = true });
            ExportTableInfos.Add(new TableInfo("ICW_DimDetail") { IsEssentialTable = true });
            ExportTableInfos.Add(new TableInfo("ICW_Dimension") { IsEssentialTable = true });
            ExportTableInfos.Add(new TableInfo("ICW_Item") { IsEssentialTable = true });
            ExportTableInfos.Add(new TableInfo("ICW_ItemClass") { IsEssentialTable = true });
            ExportTableInfos.Add(new TableInfo("ICW_Profile") { IsEssentialTable = true });
            ExportTableInfos.Add(new TableInfo("ICW_UserField") { IsEssentialTable = true });
            ExportTableInfos.Add(new TableInfo("Import") { IsEssentialTable = true });
            ExportTableInfos.Add(new TableInfo("ImportEntry") { IsEssentialTable = true });
            ExportTableInfos.Add(new TableInfo("InventoryOffline") { IsEssentialTable = true });
            ExportTableInfos.Add(new TableInfo("InventoryTransferLog") { IsEssentialTable = true });
            // The only entry with a TableLink. It also sets ShouldCreateGCRecordedInCentral, so it
            // combines two settings beyond IsEssentialTable. GetItemTableLink runs here, while the
            // static constructor is running. ItemDynamic itself gets no entry of its own in this
            // list.
            ExportTableInfos.Add(new TableInfo("Item") { IsEssentialTable = true, ShouldCreateGCRecordedInCentral = true, TableLink = GetItemTableLink() });
            ExportTableInfos.Add(new TableInfo("ItemClass") { IsEssentialTable = true, ShouldCreateGCRecordedInCentral = true });
            ExportTableInfos.Add(new TableInfo("ItemClassComponent") { IsEssentialTable = true, ShouldCreateGCRecordedInCentral = true });
            ExportTableInfos.Add(new TableInfo("ItemCustomProperty") { IsEssentialTable = true });
            ExportTableInfos.Add(new TableInfo("ItemExt") { IsEssentialTable = true });
            ExportTableInfos.Add(new TableInfo("ItemMessage") { IsEssentialTable = true, ShouldCreateGCRecordedInCentral = true });
            ExportTableInfos.Add(new TableInfo("ItemTax") { IsEssentialTable = true, ShouldCreateGCRecordedInCentral = true });
            // A second ShouldCreateNewIdentity entry. Its neighbours ItemTax and Journal use
            // different flag sets, so check the exact line before copying flags from a nearby
            // entry.
            ExportTableInfos.Add(new TableInfo("ItemValueLog") { IsEssentialTable = true, ShouldCreateNewIdentity = true });
            ExportTableInfos.Add(new TableInfo("Journal") { IsEssentialTable = true });
            ExportTableInfos.Add(new TableInfo("JournalExt") { IsEssentialTable = true });
            ExportTableInfos.Add(new TableInfo("Kit") { IsEssentialTable = true, ShouldCreateGCRecordedInCentral = true });
            ExportTableInfos.Add(new TableInfo("Layout") { IsEssentialTable = true });
            ExportTableInfos.Add(new TableInfo("LimitEntry") { IsEssentialTable = true });
            ExportTableInfos.Add(new TableInfo("Macro") { IsEssentialTable = true });
            ExportTableInfos.Add(new TableInfo("MacroEvent") { IsEssentialTable = true });
            ExportTableInfos.Add(new TableInfo("MatrixAttributeDisplayOrder") { IsEssentialTable = true });
            ExportTableInfos.Add(new TableInfo("Message") { IsEssentialTable = true });
            ExportTableInfos.Add(new TableInfo("NetDisplayChannel") { IsEssentialTable = true });
            ExportTableInfos.Add(new TableInfo("NetDisplayURL") { IsEssentialTable = true });
            ExportTableInfos.Add(new TableInfo("NonTenderTransaction") { IsEssentialTable = true });
            ExportTableInfos.Add(new TableInfo("OldJournal") { IsEssentialTable = true });
            ExportTableInfos.Add(new TableInfo("Order") { IsEssentialTable = true });
            ExportTableInfos.Add(new TableInfo("OrderEntry") { IsEssentialTable = true });
            ExportTableInfos.Add(new TableInfo("OrderEntryExt") { IsEssentialTable = true });
            ExportTableInfos.Add(new TableInfo("OrderHistory") { IsEssentialTable = true });
            ExportTableInfos.Add(new TableInfo("Panel") { IsEssentialTable = true });
            ExportTableInfos.Add(new TableInfo("PasswordHistory") { IsEssentialTable = true });
            ExportTableInfos.Add(new TableInfo("Payment") { IsEssentialTable = true });
            ExportTableInfos.Add(new TableInfo("PhysicalInventory") { IsEssentialTable = true });
            ExportTableInfos.Add(new TableInfo("PhysicalInventoryEntry") { IsEssentialTable = true });
            ExportTableInfos.Add(new TableInfo("POA_Charge") { IsEssentialTable = true, ShouldCreateGCRecordedInCentral = true });
            ExportTableInfos.Add(new TableInfo("POA_Item") { IsEssentialTable = true });
            ExportTableInfos.Add(new TableInfo("POA_Number") { IsEssentialTable = true });
            ExportTableInfos.Add(new TableInfo("POA_PayTerm") { IsEssentialTable = true, ShouldCreateGCRecordedInCentral = true });
            ExportTableInfos.Add(new TableInfo("POA_Purchaser") { IsEssentialTable = true, ShouldCreateGCRecordedInCentral = true });
            ExportTableInfos.Add(new TableInfo("POA_ShipVia") { IsEssentialTable = true, ShouldCreateGCRecordedInCentral = true });
            ExportTableInfos.Add(new TableInfo("POA_Supplier") { IsEssentialTable = true, ShouldCreateGCRecordedInCentral = true });
            ExportTableInfos.Add(new TableInfo("POA_Text") { IsEssentialTable = true });
            ExportTableInfos.Add(new TableInfo("POA_UOM") { IsEssentialTable = true, ShouldCreateGCRecordedInCentral = true });
            ExportTableInfos.Add(new TableInfo("POC_ItemPrice") { IsEssentialTable = true });
            ExportTableInfos.Add(new TableInfo("POC_SupplierDiscount") { IsEssentialTable = true });
            ExportTableInfos.Add(new TableInfo("POD_Invoice") { IsEssentialTable = true });
            ExportTableInfos.Add(new TableInfo("POD_InvoiceEntry") { IsEssentialTable = true });
            ExportTableInfos.Add(new TableInfo("POD_InvoiceEntryCharge") { IsEssentialTable = true });
            ExportTableInfos.Add(new TableInfo("POD_InvoiceTax") { IsEssentialTable = true });
            ExportTableInfos.Add(new TableInfo("POD_LotNumber") { IsEssentialTable = true });
            ExportTableInfos.Add(new TableInfo("POD_Order") { IsEssentialTable = true });
            ExportTableInfos.Add(new TableInfo("POD_OrderAllocation") { IsEssentialTable = true });
            ExportTableInfos.Add(new TableInfo("POD_OrderEntry") { IsEssentialTable = true });
            ExportTableInfos.Add(new TableInfo("POD_OrderEntryAllocation") { IsEssentialTable = true });
            ExportTableInfos.Add(new TableInfo("POD_OrderEntryExt") { IsEssentialTable = true });
            ExportTableInfos.Add(new TableInfo("POD_OrderExt") { IsEssentialTable = true });
            ExportTableInfos.Add(new TableInfo("POD_OrderUpdateHistory") { IsEssentialTable = true });
            ExportTableInfos.Add(new TableInfo("POD_Receipt") { IsEssentialTable = true });
            ExportTableInfos.Add(new TableInfo("POD_ReceiptEntry") { IsEssentialTable = true });
            ExportTableInfos.Add(new TableInfo("POD_SerialNumber") { IsEssentialTable = true });
            ExportTableInfos.Add(new TableInfo("POD_SerialNumberExt") { IsEssentialTable = true });
            ExportTableInfos.Add(new TableInfo("POE_Accounting") { IsEssentialTable = true });
            ExportTableInfos.Add(new TableInfo("POE_Invoice") { IsEssentialTable = true });
            ExportTableInfos.Add(new TableInfo("POE_InvoiceDetail") { IsEssentialTable = true });
            ExportTableInfos.Add(new TableInfo("POE_InvoiceTax") { IsEssentialTable = true });
            ExportTableInfos.Add(new TableInfo("POH_ReqBatch") { IsEssentialTable = true });
            ExportTableInfos.Add(new TableInfo("POH_ReqWksh") { IsEssentialTable = true });
            ExportTableInfos.Add(new TableInfo("PoleDisplayMessage") { IsEssentialTable = true });
            ExportTableInfos.Add(new TableInfo("POP_AdvItemUpdateLayout") { IsEssentialTable = true });
            ExportTableInfos.Add(new TableInfo("POP_CustomQuery") { IsEssentialTable = true });
            ExportTableInfos.Add(new TableInfo("POP_CustomQueryID") { IsEssentialTable = true });
            ExportTableInfos.Add(new TableInfo("POP_FilterDetails") { IsEssentialTable = true });
            ExportTableInfos.Add(new TableInfo("POP_LotDownload") { IsEssentialTable = true });
            ExportTableInfos.Add(new TableInfo("POP_LotUpload") { IsEssentialTable = true });
            ExportTableInfos.Add(new TableInfo("POP_Mask") { IsEssentialTable = true });
            ExportTableInfos.Add(new TableInfo("POP_SerialDownload") { IsEssentialTable = true });
            ExportTableInfos.Add(new TableInfo("POP_SerialUpload") { IsEssentialTable = true });
            ExportTableInfos.Add(new TableInfo("PriceRounding") { IsEssentialTable = true });
            ExportTableInfos.Add(new TableInfo("PurchaseOrder") { IsEssentialTable = true });
            ExportTableInfos.Add(new TableInfo("PurchaseOrderEntry") { IsEssentialTable = true });
            ExportTableInfos.Add(new TableInfo("PurchaseOrderEntryDetail") { IsEssentialTable = true });
            ExportTableInfos.Add(new TableInfo("QuantityDiscount") { IsEssentialTable = true, ShouldCreateGCRecordedInCentral = true });
            ExportTableInfos.Add(new TableInfo("QuoteTenderEntry") { IsEssentialTable = true });
            ExportTableInfos.Add(new TableInfo("ReasonCode") { IsEssentialTable = true, ShouldCreateGCRecordedInCentral = true });
            // Receipt and Register are the second and third IsTableFromTemplateDatabase entries.
            // RegisterExt, which follows, has only IsEssentialTable.
            ExportTableInfos.Add(new TableInfo("Receipt") { IsEssentialTable = true, IsTableFromTemplateDatabase = true });
            ExportTableInfos.Add(new TableInfo("Register") { IsEssentialTable = true, IsTableFromTemplateDatabase = true });
            ExportTableInfos.Add(new TableInfo("RegisterExt") { IsEssentialTable = true });
            ExportTableInfos.Add(new TableInfo("Report") { IsEssentialTable = true });
            ExportTableInfos.Add(new TableInfo("RHL_Accelerator") { IsEssentialTable = true });
            ExportTableInfos.Add(new TableInfo("RHL_AcceleratorEntry") { IsEssentialTable = true });
            ExportTableInfos.Add(new TableInfo("RHL_CollectionSchedule") { IsEssentialTable = true });
            ExportTableInfos.Add(new TableInfo("RHL_CollectionScheduleEntry") { IsEssentialTable = true });
            ExportTableInfos.Add(new TableInfo("RHL_CustomerGroup") { IsEssentialTable = true });
            ExportTableInfos.Add(new TableInfo("RHL_CustomerGroupEntry") { IsEssentialTable = true });
            ExportTableInfos.Add(new TableInfo("RHL_IncentiveGroup") { IsEssentialTable = true });
            ExportTableInfos.Add(new TableInfo("RHL_IncentiveGroupEntry") { IsEssentialTable = true });
            ExportTableInfos.Add(new TableInfo("RHL_Loyalty") { IsEssentialTable = true });
            ExportTableInfos.Add(new TableInfo("RHL_LoyaltyBatch") { IsEssentialTable = true });
            ExportTableInfos.Add(new TableInfo("RHL_LoyaltyEntry") { IsEssentialTable = true });
            ExportTableInfos.Add(new TableInfo("RHL_LoyaltyReports") { IsEssentialTable = true });
            ExportTableInfos.Add(new TableInfo("RHL_PointsHistory") { IsEssentialTable = true });
            ExportTableInfos.Add(new TableInfo("RHL_PointsHistoryEntry") { IsEssentialTable = true });
            ExportTableInfos.Add(new TableInfo("RHL_PointsTotal") { IsEssentialTable = true });
            ExportTableInfos.Add(new TableInfo("RHL_RedemptionSchedule") { IsEssentialTable = true });
            ExportTableInfos.Add(new TableInfo("RHL_RedemptionScheduleEntry") { IsEssentialTable = true });
            // The nine MELDADEX_ entries come after the RHL_ group rather than being placed by
            // their leading letters. Lists built from this catalog will therefore show them in
            // that position.
            ExportTableInfos.Add(new TableInfo("MELDADEX_ApplicationRole") { IsEssentialTable = true });
            ExportTableInfos.Add(new TableInfo("MELDADEX_Layout") { IsEssentialTable = true });
            ExportTableInfos.Add(new TableInfo("MELDADEX_LicenseHolder") { IsEssentialTable = true });
            ExportTableInfos.Add(new TableInfo("MELDADEX_LoginRole") { IsEssentialTable = true });
            ExportTableInfos.Add(new TableInfo("MELDADEX_Panel") { IsEssentialTable = true });
            ExportTableInfos.Add(new TableInfo("MELDADEX_POSProfile") { IsEssentialTable = true });
            ExportTableInfos.Add(new TableInfo("MELDADEX_WAM_PresetTare") { IsEssentialTable = true });
            ExportTableInfos.Add(new TableInfo("MELDADEX_WAM_PresetTareDetails") { IsEssentialTable = true });
            ExportTableInfos.Add(new TableInfo("MELDADEX_WAM_TareConfig") { IsEssentialTable = true });
            // The RR_ entries, and RRPOP_LoginData after them, likewise sit together before
            // SalesRep. All of them set only IsEssentialTable.
            ExportTableInfos.Add(new TableInfo("RR_AppData") { IsEssentialTable = true });
            ExportTableInfos.Add(new TableInfo("RR_AppKey") { IsEssentialTable = true });
            ExportTableInfos.Add(new TableInfo("RR_Application") { IsEssentialTable = true });
            ExportTableInfos.Add(new TableInfo("RR_AppTerminal") { IsEssentialTable = true });
            ExportTableInfos.Add(new TableInfo("RR_LoginAlias") { IsEssentialTable = true });
            ExportTableInfos.Add(new TableInfo("RR_LoginData") { IsEssentialTable = true });
            ExportTableInfos.Add(new TableInfo("RR_NumberSeries") { IsEssentialTable = true });
            ExportTableInfos.Add(new TableInfo("RRPOP_LoginData") { IsEssentialTable = true });
            ExportTableInfos.Add(new TableInfo("SalesRep") { IsEssentialTable = true, ShouldCreateGCRecordedInCentral = true });
            ExportTableInfos.Add(new TableInfo("SalesRepExt") { IsEssentialTable = true });
            ExportTableInfos.Add(new TableInfo("Schedule") { IsEssentialTable = true, ShouldCreateGCRecordedInCentral = true });
            ExportTableInfos.Add(new TableInfo("ScheduleSegment") { IsEssentialTable = true });
            ExportTableInfos.Add(new TableInfo("Security") { IsEssentialTable = true });
            ExportTableInfos.Add(new TableInfo("Serial") { IsEssentialTable = true });
            ExportTableInfos.Add(new TableInfo("Shipping") { IsEssentialTable = true });
            ExportTableInfos.Add(new TableInfo("ShippingCarrier") { IsEssentialTable = true });
            ExportTableInfos.Add(new TableInfo("ShippingService") { IsEssentialTable = true });
            ExportTableInfos.Add(new TableInfo("ShippingWebPair") { IsEssentialTable = true });
            ExportTableInfos.Add(new TableInfo("ShipTo") { IsEssentialTable = true });
            ExportTableInfos.Add(new TableInfo("SignatureCapture") { IsEssentialTable = true });
            ExportTableInfos.Add(new TableInfo("Store") { IsEssentialTable = true });
            ExportTableInfos.Add(new TableInfo("Substitute") { IsEssentialTable = true, ShouldCreateGCRecordedInCentral = true });
            ExportTableInfos.Add(new TableInfo("Supplier") { IsEssentialTable = true, ShouldCreateGCRecordedInCentral = true });
            ExportTableInfos.Add(new TableInfo("SupplierList") { IsEssentialTable = true, ShouldCreateGCRecordedInCentral = true });
            ExportTableInfos.Add(new TableInfo("Taskpad") { IsEssentialTable = true });
            ExportTableInfos.Add(new TableInfo("TaskpadButtons") { IsEssentialTable = true });
            ExportTableInfos.Add(new TableInfo("TaskpadLayout") { IsEssentialTable = true });
            ExportTableInfos.Add(new TableInfo("Tax") { IsEssentialTable = true, ShouldCreateGCRecordedInCentral = true });
            // TaxEntry sets ShouldCreateNewIdentity, while Tax just above it sets
            // ShouldCreateGCRecordedInCentral. The two neighbours carry different flags.
            ExportTableInfos.Add(new TableInfo("TaxEntry") { IsEssentialTable = true, ShouldCreateNewIdentity = true });
            ExportTableInfos.Add(new TableInfo("TaxTotals") { IsEssentialTable = true });
            ExportTableInfos.Add(new TableInfo("Tender") { IsEssentialTable = true, ShouldCreateGCRecordedInCentral = true });
            ExportTableInfos.Add(new TableInfo("TenderDenominations") { IsEssentialTable = true });
            // TenderEntry is the last ShouldCreateNewIdentity entry, and it follows the same
            // pattern as TaxEntry. Tender above it is GC-recorded, while the Entry table gets the
            // identity flag.
            ExportTableInfos.Add(new TableInfo("TenderEntry") { IsEssentialTable = true, ShouldCreateNewIdentity = true });
            ExportTableInfos.Add(new TableInfo("TenderTotals") { IsEssentialTable = true });
            ExportTableInfos.Add(new TableInfo("TimeCard") { IsEssentialTable = true });
            ExportTableInfos.Add(new TableInfo("TimeClock") { IsEssentialTable = true });
            ExportTableInfos.Add(new TableInfo("TouchScreenKeyboard") { IsEssentialTable = true });
            ExportTableInfos.Add(new TableInfo("TouchScreenKeyboardEntry") { IsEssentialTable = true });
            ExportTableInfos.Add(new TableInfo("Transaction") { IsEssentialTable = true });
            ExportTableInfos.Add(new TableInfo("TransactionEntry") { IsEssentialTable = true });
            ExportTableInfos.Add(new TableInfo("TransactionEntryExt") { IsEssentialTable = true });
            ExportTableInfos.Add(new TableInfo("TransactionHold") { IsEssentialTable = true });
            ExportTableInfos.Add(new TableInfo("TransactionHoldEntry") { IsEssentialTable = true });
            ExportTableInfos.Add(new TableInfo("TransactionHoldEntryExt") { IsEssentialTable = true });
            ExportTableInfos.Add(new TableInfo("VisaNetAuthorization") { IsEssentialTable = true });
            ExportTableInfos.Add(new TableInfo("VisaNetBatch") { IsEssentialTable = true });
            ExportTableInfos.Add(new TableInfo("Voucher") { IsEssentialTable = true });
            ExportTableInfos.Add(new TableInfo("VoucherEntry") { IsEssentialTable = true });
            // Last entry added, so it is the final element of the list, at index 216.
            ExportTableInfos.Add(new TableInfo("VoucherFormatNumber") { IsEssentialTable = true });

            // Returns the local list, which the static constructor stores in the property. No copy
            // is made, so the property holds this exact instance.
            return ExportTableInfos;
        }
    }
}
