/*
 * Recall searches 0 to 4; Transaction and TransactionOnHold alias Sales 0 and OnHold 1.
 */
namespace SelneRia.POS.Core.Shared.Enumerations
{
    public enum RecallSearchType
    {
        Sales,
        OnHold,
        Order,
        ViewLast,
        ViewLastForHoldTransasction,
        Transaction = Sales,
        TransactionOnHold = OnHold,
    }
}
