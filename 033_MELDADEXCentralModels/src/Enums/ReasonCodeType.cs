/*
 * Reason code kinds listed out of numeric order, each with an explicit value 0 to 9; the names
 * after PayOut reuse those values.
 */
namespace MELDADEX.Central.Models.Enums
{
    public enum ReasonCodeType
    {
        CustomerDiscount = 4,
        InventoryManualAdjustment = 2,
        ReturnToMainInventory = 0,
        ReturnToOfflineInventory = 1,
        InventoryTransferFromMainToOffline = 3,
        NoSale = 5,
        TaxChange = 6,
        AccountAdjustment = 7,
        Drop = 8,
        PayOut = 9,
        /// <summary>
        /// Aliases such as Return (0) or Discount (4) equal their targets, so one switch cannot
        /// have case labels for both names.
        /// </summary>
        AccountingAdjustment = AccountAdjustment,
        Adjustment = InventoryManualAdjustment,
        ManualInventoryAdjustment = InventoryManualAdjustment,
        Discount = CustomerDiscount,
        OfflineAdjustment = InventoryTransferFromMainToOffline,
        OfflineReturn = ReturnToOfflineInventory,
        Payout = PayOut,
        Return = ReturnToMainInventory,
    }
}
