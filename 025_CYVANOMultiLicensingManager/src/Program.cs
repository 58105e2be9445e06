using System;
using System.Windows.Forms;
using CYVANO.MultiLicensingManager.Forms;
using CYVANO.MultiLicensingManager.Interfaces;
using CYVANO.MultiLicensingManager.IoC;
using MELDADEX.ProdLicense.Rules;

namespace CYVANO.MultiLicensingManager
{
    /// <summary>
    /// The start: the container's configuration, the licence session on the central database the
    /// settings name, then the main window, whose checks (database, licence server, sign-in, store,
    /// tokens) decide whether the program goes on.
    /// </summary>
    public static class Program
    {
        [STAThread]
        public static void Main()
        {
            ServiceFactory.Default.Initialize();
            Session.Create().Initialize(ServiceFactory.Default.Resolve<IConnectionStringFactory>().GetConnectionString());
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new MainForm());
        }
    }
}
