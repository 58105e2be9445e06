using System.ComponentModel;
using System.Windows.Forms;
using MELDADEX.Central.Manager.IoC;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Manager.WinUI.ViewManagers;

namespace MELDADEX.Central.Manager.WinUI.Forms
{
    /// <summary>
    /// The form is built in code by its view manager; this shell hands itself over to it.
    /// </summary>
    public partial class StandardItemDetailForm : Form
    {
        private StandardItemDetailFormViewManager ViewManager { get; } = ServiceFactory.Default.Resolve<StandardItemDetailFormViewManager>();

        public StandardItemDetailForm(ItemDetailContext context)
        {
            this.components = new Container();
            this.ViewManager.SetContext(context).Initialize(this, this.components);
        }

        private IContainer components;

        // Mono ignores a close asked for while the form is disabled (.NET closes it); the view manager
        // disables the card for each toolbar command, "Save and Close" too, so it closes once enabled again.
        private bool closeWhenEnabled;

        protected override void WndProc(ref Message m)
        {
            if (m.Msg == 0x10 && !Enabled) // WM_CLOSE
                closeWhenEnabled = true;
            base.WndProc(ref m);
        }

        protected override void OnEnabledChanged(System.EventArgs e)
        {
            base.OnEnabledChanged(e);
            if (Enabled && closeWhenEnabled)
            {
                closeWhenEnabled = false;
                Close();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
