using System.Windows.Forms;
using MELDADEX.Central.Admin.WinUI.ViewManagers;
using MELDADEX.Central.Manager.IoC;

namespace MELDADEX.Central.Admin.WinUI.Views
{
    /// <summary>
    /// The import store database window, which ImportStoreDatabaseViewManager fills; the import
    /// of the store database into the central one starts as it opens.
    /// </summary>
    public class frmImportDb : Form
    {
        public frmImportDb(string centralConnectionString, string storeConnectionString)
        {
            ViewManager = ServiceFactory.Default.Resolve<ImportStoreDatabaseViewManager>();
            ViewManager.Initialize(this, centralConnectionString, storeConnectionString);
        }

        public ImportStoreDatabaseViewManager ViewManager { get; }
    }
}
