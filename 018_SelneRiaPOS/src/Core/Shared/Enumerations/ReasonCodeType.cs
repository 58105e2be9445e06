namespace SelneRia.POS.Core.Shared.Enumerations
{
    public enum ReasonCodeType
    {
        /// <summary>
        /// Listed out of order, but every value is explicit; ReturnToMainInventory is 0.
        /// </summary>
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
        ChangeLineItem,
        Coupon,
        DiscountReasonCode,
        Exchange,
        ExchangeForInStock,
        INTERFACEONLYWITHSERIAL,
        ITEM_ActionTaxChange,
        ITEM_Discount,
        ITEM_ReturnOffline,
        ITEM_ReturnReturn,
        ItemManuallyDiscount,
        LineItemDiscount,
        MallDiscount,
        MaximumDiscount,
        OrderReturn,
        Quarantine,
        Refund,
        Return,
        ReturnItem,
        Returns_NoReceipt,
        SalesReturn,
        TaxChangesReasonCodes,
        Tender,
        TransactionItemDiscount,
        Void,
        Discount = Void + 2,
        RestockReturn = Void + 1
    }
}
