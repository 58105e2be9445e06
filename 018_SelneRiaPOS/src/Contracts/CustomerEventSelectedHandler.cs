/*
 * Signature for a handler given the selected customer plus EventArgs.
 */
using SelneRia.POS.Core.Shared.Contracts.Models;

namespace SelneRia.POS.Contracts
{
    using System;

    public delegate void CustomerEventSelectedHandler(ICustomer customer, EventArgs e);
}
