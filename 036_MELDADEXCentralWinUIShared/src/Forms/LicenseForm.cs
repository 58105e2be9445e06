using System;
using System.ComponentModel;
using System.Windows.Forms;
using MELDADEX.Central.Manager.IoC;
using MELDADEX.Central.WinUI.Shared.ViewManager;
namespace MELDADEX.Central.WinUI.Shared.Forms
{
    /// <summary>
    /// Hosts the view built by the licensing view manager. The public fields are the values handed
    /// to it.
    /// </summary>
    public class LicenseForm : Form
    {
        public int productnumber;
        public int CustomerNumber;
        public string Token;
        public int availableSeats;
        public bool _DiagnosticNFR;
        private IContainer components;
        private LicensingFormViewManager ViewManager { get; } =
           ServiceFactory.Default.Resolve<LicensingFormViewManager>();
        /// <summary>
        /// Initializes a new instance of the <see cref="LicenseForm" /> class.
        /// </summary>
        public LicenseForm()
        {
            // These fields are copied into the view manager once, here, before Initialize.
            // Assignments made after construction are not passed on.
            ViewManager.ProductNumber = productnumber;
            ViewManager.Token = Token;
            ViewManager.CustomerNumber = CustomerNumber;
            ViewManager.Availableseats = availableSeats;

            ViewManager._DiagnosticNFR = _DiagnosticNFR;

            ViewManager.Initialize(this, components = new Container());
        }
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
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
            Text = "LicenseForm";
        }
        #endregion
    }
    /// <summary>
    /// Payload of the terminal-list refresh event. It is a separate type from
    /// RefreshLicenseEvnetArgs, so a handler for one cannot take the other.
    /// </summary>
    public class RefreshLicenseEvnetArgs1 : EventArgs
    {
        public int TotalSeats { get; set; }
    }
}
