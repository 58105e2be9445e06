/*
 * Value kind codes: the Vb-prefixed names are 0 to 6, and the v-prefixed names repeat them at 7 to
 * 13.
 */
namespace SelneRia.POS.Receipt.Models.ReceiptNode.Helpers
{
    public enum SetValueType : int
    {
        VbLong,
        VbDouble,
        VbString,
        VbCurrency,
        VbCurrencyWords,
        VbDateTime,
        VbBoolean,
        vLong,
        vDouble,
        vString,
        vCurrency,
        vCurrencyWords,
        vDateTime,
        vBoolean
    }
}
