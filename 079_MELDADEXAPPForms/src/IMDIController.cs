/*
 * An MDI controller exposes its Form and takes status changes and form messages from its children.
 */
using System.Windows.Forms;

namespace MELDADEX.APP.Forms
{
    public interface IMDIController
    {
        Form Form { get; }
        void ChildStatusChanged(object sender, StatusChangeEventArgs e);
        void SendFormMessage(object sender, FormMessageEventArgs e);
    }
}
