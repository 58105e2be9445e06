using System;
using System.ComponentModel;
using System.Windows.Forms;
using MELDADEX.Central.Manager.IoC;
using MELDADEX.Central.WinUI.Shared.ViewManager;
using MELDADEX.ProdLicense.Rules;

namespace MELDADEX.Central.WinUI.Shared.Forms
{
    /// <summary>
    /// Hosts the user list, built the same way as the terminal list form.
    /// </summary>
    public class LicensingUserListDetailForm : Form
    {
        private IContainer components;

        /// <summary>
        /// Initializes a new instance of the <see cref="LicensingUserListDetailForm" /> class.
        /// </summary>
        /// <param name="licenseType">Type of the license.</param>
        /// <param name="product">The product.</param>
        /// <param name="terminalsAvailable">The number of available terminals.</param>
        public LicensingUserListDetailForm(LicenseProductType licenseType, RRAppKeyModel product, int terminalsAvailable)
        {
            // The context must be set before Initialize builds the view. The terminal count is
            // passed on unchanged.
            ViewManager.SetContext(licenseType, product, terminalsAvailable).Initialize(this, components = new Container());
        }

        /// <summary>
        /// Occurs when the license needs to be refreshed.
        /// </summary>
        public event Action<RefreshLicenseEvnetArgs> RefreshLicense;

        /// <summary>
        /// Raises the <see cref="RefreshLicense" /> event.
        /// </summary>
        public void RaiseEvent_RefreshLicense(RefreshLicenseEvnetArgs args)
        {
            // Does nothing when no handler is attached.
            RefreshLicense?.Invoke(args);
        }

        private LicensingUserListFormViewManager ViewManager { get; } =
            ServiceFactory.Default.Resolve<LicensingUserListFormViewManager>();

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Releases the container handed to the view manager in the constructor.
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
            Text = "LicensingUserListDetailForm";
        }
        #endregion
    }

    /// <summary>
    /// Refresh payload shared by the store and user list forms, carrying the seat total reported
    /// with the refresh.
    /// </summary>
    public class RefreshLicenseEvnetArgs : EventArgs
    {
        public int TotalSeats { get; set; }
    }
}
