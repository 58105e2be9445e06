/*
 * Handler that returns a bool for an account number; with several subscribers, the caller sees
 * only the last one's result.
 */
namespace SelneRia.POS.Contracts
{
    public delegate bool CustomerEventCheckAccountNumberIsUniqueHandler(string accountNumber);
}
