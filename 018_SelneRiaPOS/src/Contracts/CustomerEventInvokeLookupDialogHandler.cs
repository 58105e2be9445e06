/*
 * Handler taking criteria and EventArgs; callers may omit isForce, which then defaults to false.
 */
namespace SelneRia.POS.Contracts
{
    using System;

    public delegate void CustomerEventInvokeLookupDialogHandler(string criteria, EventArgs e, bool isForce = false);
}
