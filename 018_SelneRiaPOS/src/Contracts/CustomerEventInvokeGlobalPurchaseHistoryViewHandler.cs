/*
 * Signature for a handler that receives one customer and returns nothing.
 */
namespace SelneRia.POS.Contracts
{
    using SelneRia.POS.Core.Shared.Contracts.Models;

    public delegate void CustomerEventInvokeGlobalPurchaseHistoryViewHandler(ICustomer customer);
}
