using System.ComponentModel;
using System.Windows.Forms;
using MELDADEX.Central.Admin.WinUI.ViewManagers;
using MELDADEX.Central.Manager.IoC;

namespace MELDADEX.Central.Admin.WinUI.Views
{
    /// <summary>
    /// The main window: an MDI parent (the query windows and the resource editor open in it) that
    /// AdminMainFormViewManager fills with the ribbon, the explorer bar and the status bar.
    /// </summary>
    public class MainForm : Form
    {
        private IContainer components;

        public MainForm()
        {
            IsMdiContainer = true;
            ViewManager = ServiceFactory.Default.Resolve<AdminMainFormViewManager>();
            // The view manager's components go into this container, disposed with the form.
            ViewManager.Initialize(this, components = new Container());
        }

        public AdminMainFormViewManager ViewManager { get; }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }
    }
}
