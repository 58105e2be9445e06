/*
 * Signature for a handler given the customer to edit plus EventArgs.
 */
using SelneRia.POS.Core.Shared.Contracts.Models;

namespace SelneRia.POS.Contracts
{
    using System;

    public delegate void CustomerEventInvokeEditDialogHandler(ICustomer editCustomer, EventArgs e);
}
