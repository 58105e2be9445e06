/*
 * Declares a sealed implementation of the purchase order command interface; its class body
 * declares no members of its own.
 */
using MELDADEX.Central.Manager.Interfaces;
using MELDADEX.Central.Manager.Interfaces.Data;
using MELDADEX.Central.Manager.Interfaces.Data.PurchaseOrder;
using MELDADEX.Central.Manager.Interfaces.Extensions;

namespace MELDADEX.Central.Manager.Services.Data.PurchaseOrder
{
    public sealed class PurchaseOrderCommands : IPurchaseOrderCommands
    {
     
    }
}
