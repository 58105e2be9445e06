/*
 * Signature for a handler that receives a customer sync Guid and returns nothing.
 */
using System;

namespace SelneRia.POS.Contracts
{
    public delegate void CustomerEventInitCompletedHandler(Guid customerSyncGuid);
}
