/*
 * Signature for a handler that takes only EventArgs and returns nothing.
 */
namespace SelneRia.POS.Contracts
{
    using System;

    public delegate void CustomerEventInvokeNewDialogtHandler(EventArgs e);
}
