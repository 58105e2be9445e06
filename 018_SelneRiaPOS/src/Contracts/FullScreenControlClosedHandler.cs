/*
 * Standard sender-plus-arguments handler that carries FullScreenControlClosedEventArgs.
 */
namespace SelneRia.POS.Contracts
{
    public delegate void FullScreenControlClosedHandler(object sender, FullScreenControlClosedEventArgs arg);
}
