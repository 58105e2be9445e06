/*
 * Handler that takes criteria text and EventArgs and returns a bool, from its last subscriber.
 */
namespace SelneRia.POS.Contracts
{
    using System;

    public delegate bool CustomerEventInvokeFindDialogHandler(string criteria, EventArgs e);
}
