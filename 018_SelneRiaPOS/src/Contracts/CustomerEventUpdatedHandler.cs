/*
 * Handler that receives the customer before and after an update, plus EventArgs.
 */
using SelneRia.POS.Core.Shared.Contracts.Models;

namespace SelneRia.POS.Contracts
{
    using System;

    public delegate void CustomerEventUpdatedHandler(ICustomer oldCustomer, ICustomer newCustomer, EventArgs e);
}
