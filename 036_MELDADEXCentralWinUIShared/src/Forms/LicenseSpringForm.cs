using System.ComponentModel;
using System.Windows.Forms;
using MELDADEX.Central.Manager.IoC;
using MELDADEX.Central.WinUI.Shared.ViewManager;

namespace MELDADEX.Central.WinUI.Shared.Forms
{
    /// <summary>
    /// Hosts the view built by the LicenseSpring licence view manager (activate or deactivate the
    /// licence of this machine).
    /// </summary>
    public class LicenseSpringForm : Form
    {
        private IContainer components;

        private LicenseSpringFormViewManager ViewManager { get; } =
            ServiceFactory.Default.Resolve<LicenseSpringFormViewManager>();

        public LicenseSpringForm()
        {
            ViewManager.Initialize(this, components = new Container());
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) components?.Dispose();
            base.Dispose(disposing);
        }
    }
}
