/*
 * Signature for a handler that receives an AR account and returns nothing.
 */
using SelneRia.POS.Core.Shared.Contracts.Models;

namespace SelneRia.POS.Contracts
{
    public delegate void AREventInvokeWriteLogHandler(IAR_Account accountAR);
}
