/*
 * Main window that hands all of its setup to a view manager taken from the service factory.
 */
using System.ComponentModel;
using System.Windows.Forms;

using CYVANO.MultiLicensingManager.IoC;
using CYVANO.MultiLicensingManager.ViewManagers;


namespace CYVANO.MultiLicensingManager.Forms
{
    public partial class MainForm : Form
    {
        private MainFormViewManager ViewManager { get; } = ServiceFactory.Default.Resolve<MainFormViewManager>();

        public MainForm()
        {
            // The new container is kept in components so that Dispose frees it along with the
            // form.
            ViewManager.Initialize(this, components = new Container());
        }
    }
}
