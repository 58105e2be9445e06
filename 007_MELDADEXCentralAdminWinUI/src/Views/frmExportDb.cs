using System.Windows.Forms;
using MELDADEX.Central.Admin.WinUI.ViewManagers;
using MELDADEX.Central.Manager.IoC;

namespace MELDADEX.Central.Admin.WinUI.Views
{
    /// <summary>
    /// The export store database wizard's window, which ExportStoreDatabaseViewManager fills and
    /// drives for the central database it is given.
    /// </summary>
    public class frmExportDb : Form
    {
        public frmExportDb(string centralDatabaseConnectionString)
        {
            ViewManager = ServiceFactory.Default.Resolve<ExportStoreDatabaseViewManager>();
            ViewManager.Initialize(this, centralDatabaseConnectionString);
        }

        public ExportStoreDatabaseViewManager ViewManager { get; }
    }
}
