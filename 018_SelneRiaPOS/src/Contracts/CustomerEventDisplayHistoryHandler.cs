/*
 * Signature for a handler given a customer plus EventArgs, returning nothing.
 */
using SelneRia.POS.Core.Shared.Contracts.Models;

namespace SelneRia.POS.Contracts
{
    using System;

    public delegate void CustomerEventDisplayHistoryHandler(ICustomer customer, EventArgs e);
}
