using System;
using System.ComponentModel;
using System.Windows.Forms;
using CYVANO.MultiLicensingManager.IoC;
using CYVANO.MultiLicensingManager.Models;
using CYVANO.MultiLicensingManager.Models.License;
using MELDADEX.ProdLicense.Rules;
using CYVANO.MultiLicensingManager.ViewManagers;
using MELDADEX.Central.WinUI.Shared.Forms;

namespace CYVANO.MultiLicensingManager.Shared
{
    /// <summary>
    /// The view manager builds the terminal list into this form and its component container.
    /// </summary>
    public class LicensingTerminalListDetailForm : Form
    {
        private IContainer components;

        /// <summary>
        /// Initializes a new instance of the <see cref="LicensingTerminalListDetailForm" /> class.
        /// </summary>
        /// <param name="licenseType">Type of the license.</param>
        /// <param name="product">The product.</param>
        /// <param name="terminalsAvailable">The number of available terminals.</param>
        public LicensingTerminalListDetailForm(
            LicenseProductType licenseType,
            RRAppKeyModel product, int terminalsAvailable
        )
        {
            // SetContext must run before Initialize so the view is built with the licence type,
            // product and terminal count. The property initializer has already resolved
            // ViewManager by the time this body runs.
            ViewManager.SetContext(licenseType, product, terminalsAvailable).Initialize(this, components = new Container());
        }

        /// <summary>
        /// Occurs when the license needs to be refreshed.
        /// </summary>
        public event Action<RefreshLicenseEvnetArgs1> RefreshLicense;

        /// <summary>
        /// Raises the <see cref="RefreshLicense" /> event.
        /// </summary>
        public void RaiseEvent_RefreshLicense(RefreshLicenseEvnetArgs1 args)
        {
            // Does nothing when no handler is attached.
            RefreshLicense?.Invoke(args);
        }

        private LicensingTerminalListFormViewManager ViewManager { get; } =
            ServiceFactory.Default.Resolve<LicensingTerminalListFormViewManager>();

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // The container made in the constructor holds what the view manager added, and
            // disposing it releases those parts with the form.
            if (disposing) components?.Dispose();
            base.Dispose(disposing);
        }

        #region Windows Designer generated code

        /// <summary>
        /// This method is required for Windows Forms designer support.
        /// Do not change the method contents inside the source code editor.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            AutoScaleMode = AutoScaleMode.Font;
            Text = "LicensingTerminalListDetailForm";
        }

        #endregion
    }
}
