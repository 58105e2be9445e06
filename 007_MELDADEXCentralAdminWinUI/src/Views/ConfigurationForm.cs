/*
 * Provides a form whose content is set up by a ConfigurationFormViewManager resolved from
 * ServiceFactory.Default. The constructor creates the components container and passes it, with the
 * form, to Initialize, and Dispose releases that container.
 */
using System.ComponentModel;
using System.Windows.Forms;
using MELDADEX.Central.Admin.WinUI.ViewManagers;
using MELDADEX.Central.Manager.IoC;


namespace MELDADEX.Central.Admin.WinUI.Views {
    public class ConfigurationForm : Form {
        private IContainer components;
        private ConfigurationFormViewManager ViewManager { get; }
            = ServiceFactory.Default.Resolve<ConfigurationFormViewManager>();

        public ConfigurationForm() {
            ViewManager.Initialize(this, components = new Container());
        }

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            components = new Container();
            AutoScaleMode = AutoScaleMode.Font;
            Text = "ConfigurationForm";
        }
    }
}
