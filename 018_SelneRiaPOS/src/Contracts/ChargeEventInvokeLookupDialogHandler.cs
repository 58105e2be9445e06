/*
 * Signature for a handler that takes a decimal price and returns nothing.
 */
namespace SelneRia.POS.Contracts
{
    public delegate void ChargeEventInvokeLookupDialogHandler(decimal price);
}
