/*
 * Event delegate that takes a sender object and StatusChangeEventArgs, following the usual .NET
 * event signature.
 */
namespace MELDADEX.APP.Forms
{
    public delegate void StatusChangeEventHandler(object sender, StatusChangeEventArgs e);
}
