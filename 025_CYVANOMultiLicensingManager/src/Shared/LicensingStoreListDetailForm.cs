using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CYVANO.MultiLicensingManager.IoC;
using CYVANO.MultiLicensingManager.ViewManagers;
using MELDADEX.Central.WinUI.Shared.Forms;

namespace CYVANO.MultiLicensingManager.Shared
{
    /// <summary>
    /// Hosts the store list. Unlike the user and terminal list forms, it takes no context.
    /// </summary>
    public class LicensingStoreListDetailForm : Form
    {
        private IContainer components;

        /// <summary>
        /// Initializes a new instance of the <see cref="LicensingStoreListDetailForm" /> class.
        /// </summary>
        public LicensingStoreListDetailForm()
        {
            // ViewManager is already resolved here, because property initializers run before the
            // constructor body. SetContext runs before Initialize.
            ViewManager.SetContext().Initialize(this, components = new Container());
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

        private LicensingStoreListFormViewManager ViewManager { get; } =
            ServiceFactory.Default.Resolve<LicensingStoreListFormViewManager>();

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
            SuspendLayout();
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(965, 493);
            Name = "StoresListDetailForm";
            StartPosition = FormStartPosition.CenterScreen;
            Text = "StoresListDetailForm";
            ResumeLayout(false);
        }
        #endregion
    }
}
