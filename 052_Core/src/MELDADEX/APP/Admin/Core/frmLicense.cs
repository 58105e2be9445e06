/*
 * Shows a licence dialog with either an activation panel or a deactivation panel, chosen by
 * whether a licence counts as active. Callers must call Init after construction. Init sets the
 * localized captions and then picks the panel, filling the detail labels from the local licence
 * and the licence configuration. Activation sends the typed key to
 * LicenseManager.License.Activate, checks the result locally, reports it and ends the UI thread.
 * Deactivation asks for confirmation and ends the thread only when the licence is really gone.
 */
using System;
using System.Windows.Forms;

using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;

using MELDADEX.APP.Resources;
using MELDADEX.APP.Common;

using LicenseSpring;
using MELDADEX.Framework;
using MELDADEX.Central.Models.License;

using LicenseManager = MELDADEX.APP.Common.LicenseManager;

namespace MELDADEX.APP.Admin.Core
{
    public class frmLicense : Form
    {
        private System.ComponentModel.IContainer components = null;
        private PictureBox pictureBox_MELDADEX;
        private UltraButton btnActivate;
        private UltraPanel panelActivate;
        private UltraTextEditor txtLicenseKey;
        private UltraPanel panelDeactivate;
        private UltraButton btnDeactivate;
        private UltraLabel lblHostname;
        private UltraLabel lblTitleHostname;
        private UltraLabel lblValidityPeriod;
        private UltraLabel lblTitleValidityPeriod;
        private UltraLabel lblLicenseType;
        private UltraLabel lblTitleLicenseType;
        private UltraLabel lblLicenseTo;
        private UltraLabel lblTitleLicenseTo;
        private UltraLabel lblProduct;
        private UltraLabel lblTitleProduct;
        private UltraLabel lblIP;
        private UltraLabel lblTitleIP;
        private UltraLabel lblLicenseKey;
        private UltraLabel lblDeactivateNote;

        /// <summary>
        /// Gives three outcomes: no licence manager means false; offline means true whenever a
        /// local licence exists, with no validity check; online, the fetched licence counts as
        /// valid unless IsValid throws.
        /// </summary>
        public bool IsActiveLicense
        {
            get
            {
                ILicenseManager licenseMgr = LicenseManager.License.GetLicenseManager();
                ILicense lic;
                bool ret = false;

                if (licenseMgr == null)
                {
                    return ret;
                }

                // The false argument is passed straight to IsOnline; going offline trades the
                // server check for the cached local licence.
                if (!licenseMgr.IsOnline(false))
                {
                    ret = LicenseManager.License.GetLocalLicense() != null;

                    return ret;
                }

                lic = LicenseManager.License.GetLicense();

                if (lic != null)
                {
                    try
                    {
                        lic.IsValid();
                        ret = true;
                    }
                    catch (Exception)
                    {
                        ret = false;
                    }
                }
                else ret = false;

                return ret;
            }
        }
        public string LicenseKey
        {   
            get
            {
                return this.txtLicenseKey.Text;
            }
            set
            {
                this.txtLicenseKey.Text = value;
            }
        }
        /// <summary>
        /// Returns "Full" only for a perpetual licence that is not a trial; any other type, or a
        /// trial flag, gives "Trial". Returns an empty string when there is no local licence.
        /// </summary>
        public string LicenseType
        {
            get
            {
                ILicense lic = LicenseManager.License.GetLocalLicense();
                string ret = "";

                if (lic == null) return ret;

                if (lic.Type() == LicenseSpring.LicenseType.Perpetual && !lic.IsTrial())
                {
                    ret = "Full";
                }
                else
                {
                    ret = "Trial";
                }

                return ret;
            }
        }

        /// <summary>
        /// Compares against the exact string from LicenseType, so a full licence shows "Never".
        /// Otherwise the local validity date is formatted as two-digit day, two-digit month and
        /// four-digit year, separated by slashes.
        /// </summary>
        public string ValidityPeriod
        {
            get
            {
                if (this.LicenseType == "Full")
                {
                    return "Never";
                }
                
                ILicense lic = LicenseManager.License.GetLocalLicense();
                if (lic != null)
                {
                    return lic.ValidityPeriod().ToString("dd/MM/yyyy"); 
                }

                return string.Empty;
            }
        }

        public string EmailID
        {
            get
            {
                ILicense lic = LicenseManager.License.GetLocalLicense();
                if (lic == null)
                {
                    return string.Empty;
                }

                return lic.Owner().Email;
            }
        }

        public string Status
        {
            get
            {
                ILicense lic = LicenseManager.License.GetLocalLicense();
                if (lic == null)
                {
                    return string.Empty;
                }

                return lic.Status().ToString();
            }
        }

        /// <summary>
        /// Returns empty when no licence exists but null when the licence has no product details,
        /// because of the null-conditional access.
        /// </summary>
        public string ProductName
        {
            get
            {
                ILicense lic = LicenseManager.License.GetLocalLicense();
                if (lic == null)
                {
                    return string.Empty;
                }

                return lic.GetProductDetails()?.ProductName;
            }
        }

        /// <summary>
        /// Unlike the licence-based properties, returns null rather than empty when there is no
        /// configuration.
        /// </summary>
        public string HostName
        {
            get
            {
                Configuration cfg = LicenseManager.License.GetConfiguration();
                if (cfg == null)
                {
                    return null;
                }

                return cfg.Hostname;
            }
        }

        public string IPAddress
        {
            get
            {
                Configuration cfg = LicenseManager.License.GetConfiguration();
                if (cfg == null)
                {
                    return null;
                }

                return cfg.LocalIp;
            }
        }

        public frmLicense()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Activate reports failure as a non-empty error string, so an empty result means the
        /// server accepted the key.
        /// </summary>
        void btnActivate_Click(object sender, EventArgs e)
        {          			
			string error = LicenseManager.License.Activate(LicenseKey);
			string licenseErr = "";
			ILicense lic;
			if (string.IsNullOrEmpty(error))
			{
				try
				{
					// A local Check follows activation so that limits such as the floating-user
					// maximum surface now. A MaxFloatingReachedException gets a localized message;
					// any other exception shows its own message.
					LicenseManager.License.GetLocalLicense().Check(null, false);
				}
				catch(Exception ex)
				{
					if (ex is MaxFloatingReachedException)
						licenseErr = AppResource.License_Exceeded_The_Max_Simultaneous_User;						
					else licenseErr = ex.Message;
				}
				
				if (string.IsNullOrEmpty(licenseErr))
				{                      
					MessageBox.Show(AppResource.License_Activated_Successfully, AppResource.License_Message_Title);
				}
				else 
				{                      
					MessageBox.Show(licenseErr, AppResource.License_Message_Title);
				}

                // Whatever the check reported, the licence held by MELDEZOLicense is released before
                // the application exits.
                lic = MELDEZOLicense.Instance.GetLicense();
				if (lic != null)
				{
					lic.Release(false); 
				}

				// Ends the UI thread after success and also after a failed check, so the
				// application must be started again. Only a rejected key keeps the dialog open.
				Application.ExitThread(); 
			}
			else 
			{				
				MessageBox.Show(AppResource.Failed_Activate_License, AppResource.License_Message_Title); 
			}
        }

        /// <summary>
        /// Runs only after the user answers Yes.
        /// </summary>
        void btnDeactivate_Click(object sender, EventArgs e)
        {
			if(MessageBox.Show(AppResource.License_Ask_For_Deactivate, AppResource.License_Message_Title,
				MessageBoxButtons.YesNo) == DialogResult.Yes)
			{				
				// Needs both an empty error from Deactivate and IsActiveLicense re-evaluating to
				// false. If a cached local licence remains while offline, the deactivation still
				// reports failure.
				if (string.IsNullOrEmpty(LicenseManager.License.Deactivate()) && !IsActiveLicense)
				{
                    Application.ExitThread();
				}
				else 
				{	
					MessageBox.Show(AppResource.Failed_Deactivate_License, AppResource.License_Message_Title);
				}
			}
        }

        /// <summary>
        /// Overwrites the designer's default captions with resource strings, then decides which
        /// panel is visible. The dialog has no other code path that chooses a panel.
        /// </summary>
        public void Init()
        {
            this.lblTitleProduct.Text = AppResource.License_Product;
            this.lblTitleLicenseTo.Text = AppResource.License_To;
            this.lblTitleLicenseType.Text = AppResource.License_Type;
            this.lblTitleValidityPeriod.Text = AppResource.Validity_Period;
            this.lblTitleHostname.Text = AppResource.License_Hostname;
            this.lblTitleIP.Text = AppResource.License_IPAddress;
            this.btnDeactivate.Text = AppResource.Deactivate_From_This_Computer;
            this.lblLicenseKey.Text = AppResource.License_Key;
            this.btnActivate.Text = AppResource.Activate_License;

            this.LicKeyInvalidControl();
        }

        /// <summary>
        /// Fills the detail labels only when a licence is active. Otherwise only the key entry
        /// panel shows, and the labels keep their empty designer state.
        /// </summary>
        private void LicKeyInvalidControl()
        {
            if (IsActiveLicense)
            {
                this.lblProduct.Text = ProductName;
                this.lblLicenseTo.Text = EmailID;
                this.lblLicenseType.Text = LicenseType;
                this.lblValidityPeriod.Text = ValidityPeriod;

                this.lblHostname.Text = HostName;
                this.lblIP.Text = IPAddress;

                this.panelActivate.Visible = false;
                this.panelDeactivate.Visible = true;
            }
            else
            {
                this.panelActivate.Visible = true;
                this.panelDeactivate.Visible = false;
            }
        }

        /// <summary>
        /// Disposes the designer container before the base form releases its controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the designer layout. The two panels overlap on the form, so only the visibility
        /// set in LicKeyInvalidControl keeps them apart. The key box accepts at most 19 characters.
        /// Equal minimum and maximum sizes, plus a fixed dialog border, keep the window from being
        /// resized.
        /// </summary>
        private void InitializeComponent()
        {
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmLicense));
            this.btnActivate = new UltraButton();
            this.panelActivate = new UltraPanel();
            this.lblLicenseKey = new UltraLabel();
            this.txtLicenseKey = new UltraTextEditor();
            this.panelDeactivate = new UltraPanel();
            this.lblIP = new UltraLabel();
            this.lblTitleIP = new UltraLabel();
            this.lblHostname = new UltraLabel();
            this.lblTitleHostname = new UltraLabel();
            this.lblValidityPeriod = new UltraLabel();
            this.lblTitleValidityPeriod = new UltraLabel();
            this.lblLicenseType = new UltraLabel();
            this.lblTitleLicenseType = new UltraLabel();
            this.lblLicenseTo = new UltraLabel();
            this.lblTitleLicenseTo = new UltraLabel();
            this.lblProduct = new UltraLabel();
            this.lblTitleProduct = new UltraLabel();
            this.btnDeactivate = new UltraButton();
            this.pictureBox_MELDADEX = new PictureBox();
            this.lblDeactivateNote = new UltraLabel();
            this.panelActivate.ClientArea.SuspendLayout();
            this.panelActivate.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtLicenseKey)).BeginInit();
            this.panelDeactivate.ClientArea.SuspendLayout();
            this.panelDeactivate.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_MELDADEX)).BeginInit();
            this.SuspendLayout();
            // 
            // btnActivate
            // 
            this.btnActivate.Location = new System.Drawing.Point(113, 201);
            this.btnActivate.Name = "btnActivate";
            this.btnActivate.Size = new System.Drawing.Size(120, 40);
            this.btnActivate.TabIndex = 2;
            this.btnActivate.Text = "Activate";
            this.btnActivate.Click += new EventHandler(this.btnActivate_Click);
            // 
            // panelActivate
            // 
            this.panelActivate.ClientArea.Controls.Add(this.lblLicenseKey);
            this.panelActivate.ClientArea.Controls.Add(this.txtLicenseKey);
            this.panelActivate.ClientArea.Controls.Add(this.btnActivate);
            this.panelActivate.Location = new System.Drawing.Point(223, 140);
            this.panelActivate.Name = "panelActivate";
            this.panelActivate.Size = new System.Drawing.Size(340, 262);
            this.panelActivate.TabIndex = 3;
            // 
            // lblLicenseKey
            // 
            this.lblLicenseKey.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblLicenseKey.Location = new System.Drawing.Point(78, 62);
            this.lblLicenseKey.Name = "lblLicenseKey";
            this.lblLicenseKey.Size = new System.Drawing.Size(100, 13);
            this.lblLicenseKey.TabIndex = 4;
            this.lblLicenseKey.Text = "License Key";
            // 
            // txtLicenseKey
            // 
            appearance1.TextHAlignAsString = "Center";
            this.txtLicenseKey.Appearance = appearance1;
            this.txtLicenseKey.Location = new System.Drawing.Point(78, 81);
            this.txtLicenseKey.MaxLength = 19;
            this.txtLicenseKey.Name = "txtLicenseKey";
            this.txtLicenseKey.Size = new System.Drawing.Size(183, 21);
            this.txtLicenseKey.TabIndex = 3;
            // 
            // panelDeactivate
            // 
            this.panelDeactivate.ClientArea.Controls.Add(this.lblDeactivateNote);
            this.panelDeactivate.ClientArea.Controls.Add(this.lblIP);
            this.panelDeactivate.ClientArea.Controls.Add(this.lblTitleIP);
            this.panelDeactivate.ClientArea.Controls.Add(this.lblHostname);
            this.panelDeactivate.ClientArea.Controls.Add(this.lblTitleHostname);
            this.panelDeactivate.ClientArea.Controls.Add(this.lblValidityPeriod);
            this.panelDeactivate.ClientArea.Controls.Add(this.lblTitleValidityPeriod);
            this.panelDeactivate.ClientArea.Controls.Add(this.lblLicenseType);
            this.panelDeactivate.ClientArea.Controls.Add(this.lblTitleLicenseType);
            this.panelDeactivate.ClientArea.Controls.Add(this.lblLicenseTo);
            this.panelDeactivate.ClientArea.Controls.Add(this.lblTitleLicenseTo);
            this.panelDeactivate.ClientArea.Controls.Add(this.lblProduct);
            this.panelDeactivate.ClientArea.Controls.Add(this.lblTitleProduct);
            this.panelDeactivate.ClientArea.Controls.Add(this.btnDeactivate);
            this.panelDeactivate.Location = new System.Drawing.Point(190, 248);
            this.panelDeactivate.Name = "panelDeactivate";
            this.panelDeactivate.Size = new System.Drawing.Size(417, 327);
            this.panelDeactivate.TabIndex = 4;
            // 
            // lblIP
            // 
            this.lblIP.Location = new System.Drawing.Point(227, 168);
            this.lblIP.Name = "lblIP";
            this.lblIP.Size = new System.Drawing.Size(170, 23);
            this.lblIP.TabIndex = 14;
            // 
            // lblTitleIP
            // 
            this.lblTitleIP.Location = new System.Drawing.Point(38, 169);
            this.lblTitleIP.Name = "lblTitleIP";
            this.lblTitleIP.Size = new System.Drawing.Size(100, 23);
            this.lblTitleIP.TabIndex = 13;
            this.lblTitleIP.Text = "IP address";
            // 
            // lblHostname
            // 
            this.lblHostname.Location = new System.Drawing.Point(227, 139);
            this.lblHostname.Name = "lblHostname";
            this.lblHostname.Size = new System.Drawing.Size(170, 23);
            this.lblHostname.TabIndex = 10;
            // 
            // lblTitleHostname
            // 
            this.lblTitleHostname.Location = new System.Drawing.Point(38, 139);
            this.lblTitleHostname.Name = "lblTitleHostname";
            this.lblTitleHostname.Size = new System.Drawing.Size(100, 23);
            this.lblTitleHostname.TabIndex = 9;
            this.lblTitleHostname.Text = "Hostname";
            // 
            // lblValidityPeriod
            // 
            this.lblValidityPeriod.Location = new System.Drawing.Point(227, 109);
            this.lblValidityPeriod.Name = "lblValidityPeriod";
            this.lblValidityPeriod.Size = new System.Drawing.Size(170, 23);
            this.lblValidityPeriod.TabIndex = 8;
            // 
            // lblTitleValidityPeriod
            // 
            this.lblTitleValidityPeriod.Location = new System.Drawing.Point(38, 109);
            this.lblTitleValidityPeriod.Name = "lblTitleValidityPeriod";
            this.lblTitleValidityPeriod.Size = new System.Drawing.Size(100, 23);
            this.lblTitleValidityPeriod.TabIndex = 7;
            this.lblTitleValidityPeriod.Text = "Validity Period";
            // 
            // lblLicenseType
            // 
            this.lblLicenseType.Location = new System.Drawing.Point(227, 81);
            this.lblLicenseType.Name = "lblLicenseType";
            this.lblLicenseType.Size = new System.Drawing.Size(170, 23);
            this.lblLicenseType.TabIndex = 6;
            // 
            // lblTitleLicenseType
            // 
            this.lblTitleLicenseType.Location = new System.Drawing.Point(38, 79);
            this.lblTitleLicenseType.Name = "lblTitleLicenseType";
            this.lblTitleLicenseType.Size = new System.Drawing.Size(100, 23);
            this.lblTitleLicenseType.TabIndex = 5;
            this.lblTitleLicenseType.Text = "License Type";
            // 
            // lblLicenseTo
            // 
            this.lblLicenseTo.Location = new System.Drawing.Point(227, 52);
            this.lblLicenseTo.Name = "lblLicenseTo";
            this.lblLicenseTo.Size = new System.Drawing.Size(170, 23);
            this.lblLicenseTo.TabIndex = 4;
            // 
            // lblTitleLicenseTo
            // 
            this.lblTitleLicenseTo.Location = new System.Drawing.Point(38, 52);
            this.lblTitleLicenseTo.Name = "lblTitleLicenseTo";
            this.lblTitleLicenseTo.Size = new System.Drawing.Size(169, 23);
            this.lblTitleLicenseTo.TabIndex = 3;
            this.lblTitleLicenseTo.Text = "This product is liecensed to";
            // 
            // lblProduct
            // 
            this.lblProduct.Location = new System.Drawing.Point(227, 26);
            this.lblProduct.Name = "lblProduct";
            this.lblProduct.Size = new System.Drawing.Size(170, 23);
            this.lblProduct.TabIndex = 2;
            // 
            // lblTitleProduct
            // 
            this.lblTitleProduct.Location = new System.Drawing.Point(38, 26);
            this.lblTitleProduct.Name = "lblTitleProduct";
            this.lblTitleProduct.Size = new System.Drawing.Size(100, 23);
            this.lblTitleProduct.TabIndex = 1;
            this.lblTitleProduct.Text = "Product:";
            // 
            // btnDeactivate
            // 
            this.btnDeactivate.Location = new System.Drawing.Point(96, 242);
            this.btnDeactivate.Name = "btnDeactivate";
            this.btnDeactivate.Size = new System.Drawing.Size(213, 40);
            this.btnDeactivate.TabIndex = 0;
            this.btnDeactivate.Text = "Deactivate license from this computer";
            this.btnDeactivate.Click += new EventHandler(this.btnDeactivate_Click);
            // 
            // pictureBox_MELDADEX
            // 
            this.pictureBox_MELDADEX.Image = global::ImgAppAdminResources.UltraPictureBoxImage;
            this.pictureBox_MELDADEX.Location = new System.Drawing.Point(12, 12);
            this.pictureBox_MELDADEX.Name = "pictureBox_MELDADEX";
            this.pictureBox_MELDADEX.Size = new System.Drawing.Size(204, 153);
            this.pictureBox_MELDADEX.SizeMode = PictureBoxSizeMode.StretchImage;
            this.pictureBox_MELDADEX.TabIndex = 1;
            this.pictureBox_MELDADEX.TabStop = false;
            // 
            // lblDeactivateNote
            // 
            this.lblDeactivateNote.Location = new System.Drawing.Point(3, 288);
            this.lblDeactivateNote.Name = "lblDeactivateNote";
            this.lblDeactivateNote.Size = new System.Drawing.Size(423, 23);
            this.lblDeactivateNote.TabIndex = 15;
            this.lblDeactivateNote.Text = "If you deactivate license, you won't be able to run the application on this computer!";
            // 
            // frmLicense
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(800, 626);
            this.Controls.Add(this.panelDeactivate);
            this.Controls.Add(this.panelActivate);
            this.Controls.Add(this.pictureBox_MELDADEX);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(816, 665);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(816, 665);
            this.Name = "frmLicense";
            this.SizeGripStyle = SizeGripStyle.Hide;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "MELDADEX Store Manager";
            this.panelActivate.ClientArea.ResumeLayout(false);
            this.panelActivate.ClientArea.PerformLayout();
            this.panelActivate.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.txtLicenseKey)).EndInit();
            this.panelDeactivate.ClientArea.ResumeLayout(false);
            this.panelDeactivate.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_MELDADEX)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
