/*
 * Signature for a handler that receives the added charge and returns nothing.
 */
using SelneRia.POS.Core.Shared.Contracts.Models;

namespace SelneRia.POS.Contracts
{
    public delegate void ChargeEventAddedHandler(ICharge charge);
}
