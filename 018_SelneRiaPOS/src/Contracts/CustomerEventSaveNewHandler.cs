/*
 * Signature for a handler that receives one customer and returns nothing.
 */
using SelneRia.POS.Core.Shared.Contracts.Models;

namespace SelneRia.POS.Contracts
{
    public delegate void CustomerEventSaveNewHandler(ICustomer customer);
}
