/*
 * Handler given a customer and CancelEventArgs, whose Cancel flag a subscriber can set.
 */
using System.ComponentModel;

using SelneRia.POS.Core.Shared.Contracts.Models;

namespace SelneRia.POS.Contracts
{
    public delegate void CustomerEventSaveBeforeNoCloseHandler(ICustomer customer, CancelEventArgs e);
}
