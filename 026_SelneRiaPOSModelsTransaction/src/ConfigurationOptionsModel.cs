/*
 * Exposes named on/off settings that are really single bits packed into the integer option words
 * of an IConfiguration. Each property passes a word number and a bit position to a shared getter
 * or setter. The getter selects the word, renders it as a binary string and reads one character.
 * The setter rewrites that character, parses the string back and stores the new word on the
 * configuration object. No state is kept here besides the Configuration reference, so every read
 * sees the current word and every write goes straight to the configuration that was passed in.
 */
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Contracts.Models;
using System;
using System.Text;

namespace SelneRia.POS.Models.Transaction
{
    public class ConfigurationOptionsModel : BaseModel, IOptions
    {
        #region Properties

        /// <summary>
        /// The first argument picks the word (1 is Options, 2 is Options2, 3 is Options3) and the
        /// second the bit counted from the least significant end starting at 1, so position 1 is
        /// mask 1 and position 12 is mask 2048. Setting one property leaves every other bit of the
        /// same word as it was, because only one character is rewritten.
        /// </summary>
        public bool Customer_AllowNewCustomerInPOS { get { return GetConfigurationOption(1, 1); } set { SetConfigurationOption(1, 1, value); } }
        public bool Customer_AlwaysDisplayFindWindowsForCustomer { get { return GetConfigurationOption(2, 3); } set { SetConfigurationOption(2, 3, value); } }
        public bool Customer_ConnectToHQToGetACustomerOpenARS { get { return GetConfigurationOption(3, 1); } set { SetConfigurationOption(3, 1, value); } }
        public bool Customer_EnableGlobalCustomersForMultistore { get { return GetConfigurationOption(1, 6); } set { SetConfigurationOption(1, 6, value); } }
        public bool Customer_NewCustomersDefaultAsGlobalCustomers { get { return GetConfigurationOption(1, 3); } set { SetConfigurationOption(1, 3, value); } }
        public bool Customer_PromptForCustomerSelection { get { return GetConfigurationOption(1, 12); } set { SetConfigurationOption(1, 12, value); } }
        public bool Customer_RequireCustomerSelectionForOrders { get { return GetConfigurationOption(1, 18); } set { SetConfigurationOption(1, 18, value); } }
        public bool Customer_RequireCustomerSelectionForQuotes { get { return GetConfigurationOption(1, 19); } set { SetConfigurationOption(1, 19, value); } }
        public bool Customer_RequireCustomerSelectionForSales { get { return GetConfigurationOption(1, 17); } set { SetConfigurationOption(1, 17, value); } }
        public bool Customer_DoNotAllowLookupInCentral { get { return GetConfigurationOption(3, 7); } set { SetConfigurationOption(3, 7, value); } }
        public bool General_DoNotRememberListSorts { get { return GetConfigurationOption(2, 28); } set { SetConfigurationOption(2, 28, value); } }
        public bool General_EnableRMSNetworkService { get { return GetConfigurationOption(2, 19); } set { SetConfigurationOption(2, 19, value); } }
        public bool General_ForceOpenCloseAmounts { get { return GetConfigurationOption(1, 9); } set { SetConfigurationOption(1, 9, value); } }
        /// <summary>
        /// Position 32 is the sign bit: setting it on a word of 0 pads to 32 digits, puts '1' in
        /// front and parses back to int.MinValue, a negative word whose 32-digit binary form lets
        /// later reads find this bit.
        /// </summary>
        public bool General_MarkJournalReceiptsAsDuplicate { get { return GetConfigurationOption(1, 32); } set { SetConfigurationOption(1, 32, value); } }
        public bool General_RequireDecimalEntry { get { return GetConfigurationOption(1, 20); } set { SetConfigurationOption(1, 20, value); } }
        public bool General_SuppressBackupReminder { get { return GetConfigurationOption(1, 25); } set { SetConfigurationOption(1, 25, value); } }
        public bool General_UseBlankReceiptInJournal { get { return GetConfigurationOption(3, 3); } set { SetConfigurationOption(3, 3, value); } }
        /// <summary>
        /// Despite the name close to General_DoNotRememberListSorts, this reads a different bit
        /// (word 2, position 31 rather than 28), so the two can hold different values.
        /// </summary>
        public bool General_DontRememberListSorts { get { return GetConfigurationOption(2, 31); } set { SetConfigurationOption(2, 31, value); } }
        public bool Item_AlwaysDisplayFindWindowForItems { get { return GetConfigurationOption(2, 2); } set { SetConfigurationOption(2, 2, value); } }
        public bool Item_CalculateCostOfKits { get { return GetConfigurationOption(1, 2); } set { SetConfigurationOption(1, 2, value); } }
        public bool Item_DisplayOutOfStock { get { return GetConfigurationOption(1, 4); } set { SetConfigurationOption(1, 4, value); } }
        public bool Item_DisplayUnknownItemScreen { get { return GetConfigurationOption(1, 23); } set { SetConfigurationOption(1, 23, value); } }
        public bool Item_DoNotAllowSaleOfItemsWhenOutOfStock { get { return GetConfigurationOption(1, 24); } set { SetConfigurationOption(1, 24, value); } }
        public bool Item_LookUpUnknownItems { get { return GetConfigurationOption(1, 10); } set { SetConfigurationOption(1, 10, value); } }
        public bool Item_ShowItemExtendedDescription { get { return GetConfigurationOption(2, 16); } set { SetConfigurationOption(2, 16, value); } }
        public bool Item_ShowItemNotes { get { return GetConfigurationOption(2, 17); } set { SetConfigurationOption(2, 17, value); } }
        public bool Item_ShowItemSubDescriptions { get { return GetConfigurationOption(2, 15); } set { SetConfigurationOption(2, 15, value); } }
        public bool Item_ShowPreviouslyDefinedItemSubDescriptions { get { return GetConfigurationOption(2, 24); } set { SetConfigurationOption(2, 24, value); } }
        public bool POS_AutomaticShipping { get { return GetConfigurationOption(1, 29); } set { SetConfigurationOption(1, 29, value); } }
        public bool POS_AutomaticallyCloseChangeScreen { get { return GetConfigurationOption(3, 2); } set { SetConfigurationOption(3, 2, value); } }
        public bool POS_DoNotRoundFoodStamps { get { return GetConfigurationOption(2, 27); } set { SetConfigurationOption(2, 27, value); } }
        public bool POS_EnableBackOrders { get { return GetConfigurationOption(1, 5); } set { SetConfigurationOption(1, 5, value); } }
        public bool POS_ForceLogonEachSale { get { return GetConfigurationOption(1, 8); } set { SetConfigurationOption(1, 8, value); } }
        public bool POS_PreventSaleOfInactiveItems { get { return GetConfigurationOption(3, 5); } set { SetConfigurationOption(3, 5, value); } }
        public bool POS_PrintNoSaleReceipt { get { return GetConfigurationOption(1, 11); } set { SetConfigurationOption(1, 11, value); } }
        public bool POS_PromptForDetailsOnTransactions { get { return GetConfigurationOption(1, 15); } set { SetConfigurationOption(1, 15, value); } }
        public bool POS_PromptForSalesRepresentative { get { return GetConfigurationOption(1, 13); } set { SetConfigurationOption(1, 13, value); } }
        public bool POS_RecordItemComments { get { return GetConfigurationOption(1, 16); } set { SetConfigurationOption(1, 16, value); } }
        public bool POS_RequireSalesRepresentative { get { return GetConfigurationOption(1, 30); } set { SetConfigurationOption(1, 30, value); } }
        public bool POS_ReturnLocalCurrency { get { return GetConfigurationOption(1, 22); } set { SetConfigurationOption(1, 22, value); } }
        public bool POS_SaveTenderInformationWithQuotes { get { return GetConfigurationOption(2, 25); } set { SetConfigurationOption(2, 25, value); } }
        public bool POS_ShareTheOPOSPrinterWithOtherApplications { get { return GetConfigurationOption(2, 18); } set { SetConfigurationOption(2, 18, value); } }
        public bool POS_ShowBinLocationOnPoleDisplay { get { return GetConfigurationOption(2, 22); } set { SetConfigurationOption(2, 22, value); } }
        public bool POS_UseChangeCalculator { get { return GetConfigurationOption(1, 26); } set { SetConfigurationOption(1, 26, value); } }
        public bool POS_UtilizeRandomWeightEANCodes { get { return GetConfigurationOption(2, 21); } set { SetConfigurationOption(2, 21, value); } }
        public bool POS_UtilizeRandomWeightUPCCodes { get { return GetConfigurationOption(1, 28); } set { SetConfigurationOption(1, 28, value); } }
        public bool PurchaseOrder_AllowEditOfClosedPurchaseOrders { get { return GetConfigurationOption(2, 32); } set { SetConfigurationOption(2, 32, value); } }
        public bool PurchaseOrder_HideDetailsByDefault { get { return GetConfigurationOption(3, 4); } set { SetConfigurationOption(3, 4, value); } }
        public bool PurchaseOrder_UpdateSupplierCostAndTaxRateFromPurchaseOrder { get { return GetConfigurationOption(1, 14); } set { SetConfigurationOption(1, 14, value); } }
        public bool ReasonCode_PromptForReasonCodeOnAccountAdjustments { get { return GetConfigurationOption(2, 13); } set { SetConfigurationOption(2, 13, value); } }
        public bool ReasonCode_PromptForReasonCodeOnDiscounts { get { return GetConfigurationOption(2, 8); } set { SetConfigurationOption(2, 8, value); } }
        public bool ReasonCode_PromptForReasonCodeOnManualInventoryAdjustment { get { return GetConfigurationOption(2, 1); } set { SetConfigurationOption(2, 1, value); } }
        public bool ReasonCode_PromptForReasonCodeOnNoSales { get { return GetConfigurationOption(2, 10); } set { SetConfigurationOption(2, 10, value); } }
        public bool ReasonCode_PromptForReasonCodeOnReturns { get { return GetConfigurationOption(2, 7); } set { SetConfigurationOption(2, 7, value); } }
        public bool ReasonCode_PromptForReasonCodeOnTaxChanges { get { return GetConfigurationOption(2, 11); } set { SetConfigurationOption(2, 11, value); } }
        public bool ReasonCode_ReasonCodeRequiredOnAccountAdjustments { get { return GetConfigurationOption(2, 14); } set { SetConfigurationOption(2, 14, value); } }
        public bool ReasonCode_ReasonCodeRequiredOnDiscounts { get { return GetConfigurationOption(2, 5); } set { SetConfigurationOption(2, 5, value); } }
        public bool ReasonCode_ReasonCodeRequiredOnDrops { get { return GetConfigurationOption(2, 29); } set { SetConfigurationOption(2, 29, value); } }
        public bool ReasonCode_ReasonCodeRequiredOnManualInventoryAdjustments { get { return GetConfigurationOption(2, 6); } set { SetConfigurationOption(2, 6, value); } }
        public bool ReasonCode_ReasonCodeRequiredOnNoSales { get { return GetConfigurationOption(2, 9); } set { SetConfigurationOption(2, 9, value); } }
        public bool ReasonCode_ReasonCodeRequiredOnPayouts { get { return GetConfigurationOption(2, 30); } set { SetConfigurationOption(2, 30, value); } }
        public bool ReasonCode_ReasonCodeRequiredOnPhysicalInventoryCountAdjustment { get { return GetConfigurationOption(2, 26); } set { SetConfigurationOption(2, 26, value); } }
        public bool ReasonCode_ReasonCodeRequiredOnReturns { get { return GetConfigurationOption(2, 4); } set { SetConfigurationOption(2, 4, value); } }
        public bool ReasonCode_ReasonCodeRequiredOnTaxChanges { get { return GetConfigurationOption(2, 12); } set { SetConfigurationOption(2, 12, value); } }
        public bool SerialNumber_AllowPOSSerialNumberCreation { get { return GetConfigurationOption(1, 27); } set { SetConfigurationOption(1, 27, value); } }
        public bool SerialNumber_EnforceUniqueSerialNumbers { get { return GetConfigurationOption(1, 7); } set { SetConfigurationOption(1, 7, value); } }
        public bool SerialNumber_RequireSerialNumberAtThePOS { get { return GetConfigurationOption(1, 21); } set { SetConfigurationOption(1, 21, value); } }
        public bool SerialNumber_RequireSerialNumberWhenReceivingInventory { get { return GetConfigurationOption(2, 23); } set { SetConfigurationOption(2, 23, value); } }
        public bool SerialNumber_SynchronizeQuantityWithSerialNumbers { get { return GetConfigurationOption(1, 31); } set { SetConfigurationOption(1, 31, value); } }

        /// <summary>
        /// Must be non-null before any option property is read or written, since each access
        /// dereferences it; replacing it makes all properties read and write the new object's
        /// words.
        /// </summary>
        public IConfiguration Configuration { get; set; }

        #endregion Properties

        #region Constructor        

        /// <summary>
        /// Stores the given configuration by reference, so property writes change the caller's
        /// object.
        /// </summary>
        public ConfigurationOptionsModel(IConfiguration configuration)
        {
            Configuration = configuration;
        }

        #endregion Constructor

        #region Private Methods

        /// <summary>
        /// Renders the word as base-2 digits, most significant first and without leading zeros: 10
        /// gives "1010", 0 gives "0", and a negative word gives all 32 digits.
        /// </summary>
        private string GetOptionsValueAsByte(int options)
        {
            return Convert.ToString(options, 2);
        }

        /// <summary>
        /// Reads bit bytePosition of the chosen word by indexing its binary string from the right.
        /// Example: a word of 10 is "1010"; position 2 reads index 4 - 2 = 2, which is '1', so
        /// true; position 1 reads index 3, '0', so false; position 5 is beyond the 4 digits, so
        /// false. Positions start at 1.
        /// </summary>
        private bool GetConfigurationOption(int optionsType, int bytePosition)
        {
            // An optionsType outside 1 to 4 leaves options at 0, whose string is "0", so every
            // position reads false.
            int options = 0;
            switch (optionsType)
            {
                case 1:
                    // The words numbered 1 to 4 are Options, Options2, Options3 and Options4 in
                    // that order, the same mapping the setter uses.
                    options = Configuration.Options;
                    break;
                case 2:
                    options = Configuration.Options2;
                    break;
                case 3:
                    options = Configuration.Options3;
                    break;
                case 4:
                    options = Configuration.Options4;
                    break;
            }

            var val = GetOptionsValueAsByte(options);

            if (!string.IsNullOrEmpty(val))
            {
                // Digits above the highest set bit are absent from the string, so they count as 0
                // here instead of sending Substring out of range.
                if (bytePosition > val.Length)
                    return false;

                // The string puts the most significant bit first, so bit n sits n places from the
                // right end.
                return val.Substring(val.Length - bytePosition, 1) == "1";
            }
            return false;
        }

        /// <summary>
        /// Read-modify-write on one word: the current value goes through UpdateOptions and the
        /// result is assigned back to the same property of Configuration. An optionsType outside 1
        /// to 4 changes nothing.
        /// </summary>
        private void SetConfigurationOption(int optionsType, int bytePosition, bool value)
        {
            switch (optionsType)
            {
                case 1:
                    var options = UpdateOptions(Configuration.Options, bytePosition, value);
                    Configuration.Options = options;
                    break;

                case 2:
                    var options1 = UpdateOptions(Configuration.Options2, bytePosition, value);
                    Configuration.Options2 = options1;
                    break;

                case 3:
                    var options2 = UpdateOptions(Configuration.Options3, bytePosition, value);
                    Configuration.Options3 = options2;
                    break;

                case 4:
                    var options3 = UpdateOptions(Configuration.Options4, bytePosition, value);
                    Configuration.Options4 = options3;
                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// Returns options with bit bytePosition forced to value by editing its binary string.
        /// Example: 5 is "101"; setting position 2 true edits index 3 - 2 = 1, giving "111", which
        /// parses to 7.
        /// </summary>
        private int UpdateOptions(int options, int bytePosition, bool value)
        {
            var currentOptionsString = GetOptionsValueAsByte(options);
            var index = currentOptionsString.Length - bytePosition;

            // A negative index means the position lies above the highest digit; padding to exactly
            // bytePosition digits puts that position at index 0. Example: "101" with position 5
            // becomes "00101", then "10101" when set, which is 21; clearing such a bit only writes
            // '0' into padding and leaves the value unchanged.
            if (index < 0)
            {
                index = 0;
                currentOptionsString = currentOptionsString.PadLeft(bytePosition, '0');
            }

            var sb = new StringBuilder(currentOptionsString);
            // The digit is overwritten whatever it held, so setting a flag to its current value
            // returns the same word.
            sb[index] = value ? '1' : '0';

            // Base-2 parsing accepts at most 32 digits and reads a 32-digit string with a leading
            // 1 as a negative two's-complement value; a longer string overflows, so positions stop
            // at 32.
            return Convert.ToInt32(sb.ToString(), 2);
        }

        #endregion Private Methods
    }
}
