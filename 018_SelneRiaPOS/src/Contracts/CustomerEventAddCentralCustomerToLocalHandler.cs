/*
 * Signature for a handler that receives a base customer and returns nothing.
 */
using SelneRia.POS.Core.Shared.Contracts.Models;

namespace SelneRia.POS.Contracts
{
    public delegate void CustomerEventAddCentralCustomerToLocalHandler(IBaseCustomer customer);
}
