/*
 * Empty form whose setup is delegated to a RegisterLicenseFormViewManager resolved from the
 * service factory.
 */
using System.ComponentModel;
using System.Windows.Forms;
using MELDADEX.Central.Manager.IoC;
using MELDADEX.Central.Manager.WinUI.ViewManagers;

namespace MELDADEX.Central.Manager.WinUI.Forms
{
    public partial class frmRegisterLicense : Form
    {
        private RegisterLicenseFormViewManager ViewManager { get; } = ServiceFactory.Default.Resolve<RegisterLicenseFormViewManager>();
      
        public frmRegisterLicense()
        {
            // The container is created before Initialize so the view manager can add components
            // that Dispose later releases.
            this.components = new Container();
            this.ViewManager.Initialize(this, this.components);
        }
    }
}
