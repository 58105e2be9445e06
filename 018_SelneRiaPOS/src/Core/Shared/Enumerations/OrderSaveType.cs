/*
 * Order save modes numbered by position from None 0 to UpdateMode 24, then KeepOverrideDeposit 25
 * onward to SaveWithoutPayment 35.
 */
namespace SelneRia.POS.Core.Shared.Enumerations
{
    public enum OrderSaveType
    {
        None,
        Save,
    
        PickUpEntire,
        PickUpPartial,
    
        ConvertToWorkOrder,

        CancelOrder,
        /// <summary>
        /// Pickup 6 and PickUp 9 are different values, since C# names are case-sensitive;
        /// PickupEntire and PickupPartial, by contrast, alias 2 and 3.
        /// </summary>
        Pickup,
        Order,
        Normal,
        PickUp,
        Delivery,
        Shipping,
        RecallReceipt,
        PickUpReceipt,
        Reprint,
        Cancel,
        Deposit,
        Cancelled,
        CompleteOrder,
        ConvertQuoteToWorkOrder,
        DepositOrder,
        FullRecall,
        Hold,
        Quotation,
        UpdateMode,
        PickupEntire = PickUpEntire,
        PickupPartial = PickUpPartial,
        KeepOverrideDeposit = 25,
        Layaway,
        MOSDeliveryAmending,
        MOSDeliveryFinalizeAndCollect,
        Other,
        PickUpOrder,
        RetailPickup,
        SaveAllItemsAndDepositAmount,
        SaveSpecifyItems,
        SaveWithPayment,
        SaveWithoutPayment,
        /// <summary>
        /// Quote aliases Quotation 23.
        /// </summary>
        Quote = Quotation,
    }
}
