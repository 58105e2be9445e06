/*
 * Transaction lifecycle state: None 0, Open 1, Closed 2.
 */
namespace SelneRia.POS.Core.Shared.Enumerations
{
    public enum TransactionState
    {
        None,
        Open,
        Closed
    }
}
