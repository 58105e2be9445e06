/*
 * Installs the program as an automatically started Windows service under the LocalService account
 * and starts it right after installation. InitializeComponent builds the two installers and sets
 * the service name before the constructor attaches the after-install and after-uninstall handlers,
 * which both look the service up by that name.
 */
namespace MELDADEX.MLMWinService
{
    using System;
    using System.ComponentModel;
    using System.Configuration.Install;
    using System.Management;
    using System.ServiceProcess;



    [RunInstaller(true)]
    public class ProjectInstaller : Installer
    {
        private ServiceInstaller serviceInstaller;
        private ServiceProcessInstaller serviceProcessInstaller;

        public ProjectInstaller()
        {
            InitializeComponent();
            // The handlers use serviceInstaller, so they are attached only after
            // InitializeComponent has created it.
            this.serviceInstaller.AfterInstall += ServiceInstaller_AfterInstall;
            this.serviceInstaller.AfterUninstall += ServiceInstaller_AfterUninstall;
        }

        void ServiceInstaller_AfterUninstall(object sender, InstallEventArgs e)
        {
            // Any failure to stop the service is swallowed, so it does not surface from the
            // uninstall.
            try
            {
                
                using (ServiceController serviceController = new ServiceController(this.serviceInstaller.ServiceName))
                {
                    serviceController.Stop();
                }
            }
            catch (Exception)
            {
            }
        }


        void ServiceInstaller_AfterInstall(object sender, InstallEventArgs e)
        {
            // Start only requests the start and does not wait for the running state; any failure
            // is swallowed so it does not surface from the install.
            try
            {
                using (ServiceController serviceController = new ServiceController(this.serviceInstaller.ServiceName))
                {
                    serviceController.Start();
                }
            }
            catch (Exception)
            {
            }
        }

        private void ProjectInstaller_AfterInstall(object sender, InstallEventArgs e)
        {
            this.serviceInstaller = (ServiceInstaller)sender;
            using (ServiceController serviceController = new ServiceController(this.serviceInstaller.ServiceName))
            {
                serviceController.Start();
            }
        }

        private void InitializeComponent()
        {
            this.serviceInstaller     = new System.ServiceProcess.ServiceInstaller();
            this.serviceProcessInstaller = new System.ServiceProcess.ServiceProcessInstaller();

            {
                serviceInstaller.Description = "MELDADEX Multi License Module";
                serviceInstaller.DisplayName = "MLM WinService";
                serviceInstaller.ServiceName = "MLMWinService";             
                serviceInstaller.StartType   = System.ServiceProcess.ServiceStartMode.Automatic;

                serviceProcessInstaller.Account = System.ServiceProcess.ServiceAccount.LocalService;
                serviceProcessInstaller.Password = null;
                serviceProcessInstaller.Username = null;
            }

            // Add installers to collection. Order is not important.
            Installers.AddRange(new Installer[] {this.serviceProcessInstaller,this.serviceInstaller});
        }
    }
}
