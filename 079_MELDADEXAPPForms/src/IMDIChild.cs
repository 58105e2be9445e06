/*
 * An MDI child raises StatusChanged, activates itself, and sends and receives form messages.
 */
namespace MELDADEX.APP.Forms
{
    public interface IMDIChild
    {
        event StatusChangeEventHandler StatusChanged;
        void ActivateChild();
        void SendFormMessage(FormMessageEventArgs e);
        void FormMessageReceived(object sender, FormMessageEventArgs e);
    }
}
