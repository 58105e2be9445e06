/*
 * Signature for a handler given a customer and its AR account, returning nothing.
 */
using SelneRia.POS.Core.Shared.Contracts.Models;

namespace SelneRia.POS.Contracts
{
    public delegate void AREventSavedHandler(ICustomer customer, IAR_Account accountAR);
}
