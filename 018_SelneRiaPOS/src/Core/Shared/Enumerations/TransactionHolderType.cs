/*
 * Kind of transaction holder; Transaction aliases Sales, and Inventory and Retrieval take 4 and 5.
 */
namespace SelneRia.POS.Core.Shared.Enumerations
{
    public enum TransactionHolderType
    {
        None = 0,
        Sales = 1,
        Order = 2,
        NonTenderTransaction = 3,
        Inventory,
        Retrieval,
        Transaction = Sales
    }
}
