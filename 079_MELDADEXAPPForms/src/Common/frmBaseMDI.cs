using System.Windows.Forms;

namespace MELDADEX.APP.Forms.Common
{
    /// <summary>
    /// The main window that holds the list forms as MDI children and passes the messages one
    /// child sends on to the others.
    /// </summary>
    public class frmBaseMDI : Form
    {
        public frmBaseMDI()
        {
            IsMdiContainer = true;
        }

        public void SendFormMessage(object sender, FormMessageEventArgs e)
        {
            foreach (Form child in MdiChildren)
            {
                IMDIChild mdi = child as IMDIChild;
                if (mdi != null && !ReferenceEquals(child, sender)) mdi.FormMessageReceived(sender, e);
            }
        }
    }
}
