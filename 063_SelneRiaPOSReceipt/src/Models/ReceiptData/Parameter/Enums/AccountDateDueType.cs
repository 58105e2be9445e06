namespace SelneRia.POS.Receipt.Models.ReceiptData.Parameter.Enums
{
    public enum AccountDateDueType
    {
        AccountReceivableDatePlusGracePeriod = 0,
        /// <summary>
        /// Takes 1 implicitly, so inserting a member before it shifts its number.
        /// </summary>
        CloseOfBillingCyclePlusGracePeriod,
    }
}
