/*
 * Holder kinds: None 0, Sales 1, Order 2 and NonTenderTransaction 3.
 */
namespace MELDADEX.Central.Models.Enums
{
    public enum TransactionHolderType
    {
        None = 0,
        Sales = 1,
        Order = 2,
        NonTenderTransaction = 3
    }
}
