/*
 * Configuration switches for the POS. Every member is a plain bool get/set property, grouped by
 * the prefix before the underscore: Customer, General, Item, POS, PurchaseOrder, ReasonCode or
 * SerialNumber. Nothing here holds logic or defaults, so the effect of each flag lies wholly in
 * the code that reads it. Callers and implementers bind to these exact names, so renaming or
 * removing a member breaks each of them at compile time.
 */
namespace SelneRia.POS.Core.Shared.Contracts.Models
{
    using BaseClasses;
    using MetaData;

    [InterfaceMetadata("IOptions",
                       "IOptions",
                       "3029081b-bf2c-4e38-a626-8e9b2ba1a83f",
                       true,
                       false,
                       "Model")]
    public interface IOptions : IModel
    {
        /// <summary>
        /// Customer group; the three RequireCustomerSelection flags below are separate for orders,
        /// quotes and sales, so each transaction kind can be set on its own.
        /// </summary>
        bool Customer_AllowNewCustomerInPOS { get; set; }
        bool Customer_AlwaysDisplayFindWindowsForCustomer { get; set; }
        bool Customer_ConnectToHQToGetACustomerOpenARS { get; set; }
        bool Customer_EnableGlobalCustomersForMultistore { get; set; }
        bool Customer_NewCustomersDefaultAsGlobalCustomers { get; set; }
        bool Customer_PromptForCustomerSelection { get; set; }
        bool Customer_RequireCustomerSelectionForOrders { get; set; }
        bool Customer_RequireCustomerSelectionForQuotes { get; set; }
        bool Customer_RequireCustomerSelectionForSales { get; set; }
        bool Customer_DoNotAllowLookupInCentral { get; set; }
        /// <summary>
        /// General group, with application-wide flags such as list sorts, decimal entry, open and
        /// close amounts and journal receipt handling.
        /// </summary>
        bool General_DoNotRememberListSorts { get; set; }
        bool General_EnableRMSNetworkService { get; set; }
        bool General_ForceOpenCloseAmounts { get; set; }
        bool General_MarkJournalReceiptsAsDuplicate { get; set; }
        bool General_RequireDecimalEntry { get; set; }
        bool General_SuppressBackupReminder { get; set; }
        bool General_UseBlankReceiptInJournal { get; set; }
        /// <summary>
        /// Item group, controlling lookup, display and out-of-stock handling of items.
        /// </summary>
        bool Item_AlwaysDisplayFindWindowForItems { get; set; }
        bool Item_CalculateCostOfKits { get; set; }
        bool Item_DisplayOutOfStock { get; set; }
        bool Item_DisplayUnknownItemScreen { get; set; }
        bool Item_DoNotAllowSaleOfItemsWhenOutOfStock { get; set; }
        bool Item_LookUpUnknownItems { get; set; }
        bool Item_ShowItemExtendedDescription { get; set; }
        bool Item_ShowItemNotes { get; set; }
        bool Item_ShowItemSubDescriptions { get; set; }
        bool Item_ShowPreviouslyDefinedItemSubDescriptions { get; set; }
        /// <summary>
        /// POS group; the random-weight flags for UPC and EAN codes further down are distinct, so
        /// enabling one leaves the other as it is.
        /// </summary>
        bool POS_AutomaticShipping { get; set; }
        bool POS_AutomaticallyCloseChangeScreen { get; set; }
        bool POS_DoNotRoundFoodStamps { get; set; }
        bool POS_EnableBackOrders { get; set; }
        bool POS_ForceLogonEachSale { get; set; }
        bool POS_PreventSaleOfInactiveItems { get; set; }
        bool POS_PrintNoSaleReceipt { get; set; }
        bool POS_PromptForDetailsOnTransactions { get; set; }
        bool POS_PromptForSalesRepresentative { get; set; }
        bool POS_RecordItemComments { get; set; }
        bool POS_RequireSalesRepresentative { get; set; }
        bool POS_ReturnLocalCurrency { get; set; }
        bool POS_SaveTenderInformationWithQuotes { get; set; }
        bool POS_ShareTheOPOSPrinterWithOtherApplications { get; set; }
        bool POS_ShowBinLocationOnPoleDisplay { get; set; }
        bool POS_UseChangeCalculator { get; set; }
        bool POS_UtilizeRandomWeightEANCodes { get; set; }
        bool POS_UtilizeRandomWeightUPCCodes { get; set; }
        bool PurchaseOrder_AllowEditOfClosedPurchaseOrders { get; set; }
        bool PurchaseOrder_HideDetailsByDefault { get; set; }
        bool PurchaseOrder_UpdateSupplierCostAndTaxRateFromPurchaseOrder { get; set; }
        /// <summary>
        /// ReasonCode group, in two kinds: PromptFor and ReasonCodeRequiredOn. Prompt flags exist
        /// for account adjustments, discounts, manual inventory adjustment, no sales, returns and
        /// tax changes. Drops, payouts and physical inventory count adjustment have only a Required
        /// flag.
        /// </summary>
        bool ReasonCode_PromptForReasonCodeOnAccountAdjustments { get; set; }
        bool ReasonCode_PromptForReasonCodeOnDiscounts { get; set; }
        bool ReasonCode_PromptForReasonCodeOnManualInventoryAdjustment { get; set; }
        bool ReasonCode_PromptForReasonCodeOnNoSales { get; set; }
        bool ReasonCode_PromptForReasonCodeOnReturns { get; set; }
        bool ReasonCode_PromptForReasonCodeOnTaxChanges { get; set; }
        bool ReasonCode_ReasonCodeRequiredOnAccountAdjustments { get; set; }
        bool ReasonCode_ReasonCodeRequiredOnDiscounts { get; set; }
        bool ReasonCode_ReasonCodeRequiredOnDrops { get; set; }
        bool ReasonCode_ReasonCodeRequiredOnManualInventoryAdjustments { get; set; }
        bool ReasonCode_ReasonCodeRequiredOnNoSales { get; set; }
        bool ReasonCode_ReasonCodeRequiredOnPayouts { get; set; }
        bool ReasonCode_ReasonCodeRequiredOnPhysicalInventoryCountAdjustment { get; set; }
        bool ReasonCode_ReasonCodeRequiredOnReturns { get; set; }
        bool ReasonCode_ReasonCodeRequiredOnTaxChanges { get; set; }
        /// <summary>
        /// SerialNumber group, covering creation at the POS, uniqueness, requirement at sale and at
        /// receiving, and keeping quantity in step with serial numbers.
        /// </summary>
        bool SerialNumber_AllowPOSSerialNumberCreation { get; set; }
        bool SerialNumber_EnforceUniqueSerialNumbers { get; set; }
        bool SerialNumber_RequireSerialNumberAtThePOS { get; set; }
        bool SerialNumber_RequireSerialNumberWhenReceivingInventory { get; set; }
        bool SerialNumber_SynchronizeQuantityWithSerialNumbers { get; set; }
    }
}
