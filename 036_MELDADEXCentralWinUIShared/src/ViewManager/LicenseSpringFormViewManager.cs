/*
 * Builds a license window in code and switches it between an activation view and a license-details
 * view. Initialize creates every control on the supplied form, places them in two overlapping
 * panels and wires the form's Load event and both button clicks. When the form loads, Init swaps
 * the captions for resource strings and UpdateLicenseInfo uses IsActiveLicense to show exactly one
 * panel, filling the detail labels from the other properties. Those properties query the shared
 * License object on every read and keep no copy. A successful activation or deactivation ends the
 * current thread's message loop through Application.ExitThread.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using LicenseSpring;
using MELDADEX.APP.Resources;
using MELDADEX.Central.Manager.WinBase;
using MELDADEX.Central.Models.License;
using MELDADEX.Central.WinUI.Shared.Forms;
using MELDADEX.Central.WinUI.Shared.Properties;
using MELDADEX.Framework.Arguments;
using MELDADEX.Framework.Structural;


namespace MELDADEX.Central.WinUI.Shared.ViewManager
{
    /// <summary>
    /// Implements IViewManager for LicenseSpringForm, so the form's layout and behaviour live here
    /// rather than in the form. Apart from the control references, it holds no license data; every
    /// property reads fresh values from License.
    /// </summary>
    public sealed class LicenseSpringFormViewManager : IViewManager<LicenseSpringForm>
    {
        /// <summary>
        /// Control references stay null until Initialize runs, so nothing that touches them (Init,
        /// UpdateLicenseInfo, LicenseKey) may be called before that.
        /// </summary>
        private PictureBox pictureBox_MELDADEX;
        private UltraButton btnActivate;
        private UltraPanel panelActivate;
        private UltraLabel lblLicenseKey;
        private UltraTextEditor txtLicenseKey;
        private UltraPanel panelDeactivate;
        private UltraLabel lblIP;
        private UltraLabel lblTitleIP;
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
        private UltraButton btnDeactivate;
        private UltraLabel lblDeactivateNote;

        /// <summary>
        /// The form passed to Initialize; the Load handler is attached to it, and all layout calls
        /// and control additions target it.
        /// </summary>
        private LicenseSpringForm _form = null;

        public LicenseSpringFormViewManager() { }


        /// <summary>
        /// Must run once, before the form is shown, because it both creates the controls and
        /// attaches the Load handler that fills them. Layout is suspended on each panel, its client
        /// area and the form first, then resumed in the same groups at the end, so the many
        /// property assignments in between do not each trigger a relayout.
        /// </summary>
        public void Initialize(LicenseSpringForm form, IContainer container)
        {
            _form = form;
            ComponentResourceManager resources = new ComponentResourceManager(typeof(LicenseSpringForm));
            Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
            pictureBox_MELDADEX = new PictureBox();
            btnActivate = new UltraButton();
            panelActivate = new UltraPanel();
            lblLicenseKey = new UltraLabel();
            txtLicenseKey = new UltraTextEditor();
            panelDeactivate = new UltraPanel();
            lblIP = new UltraLabel();
            lblTitleIP = new UltraLabel();
            lblHostname = new UltraLabel();
            lblTitleHostname = new UltraLabel();
            lblValidityPeriod = new UltraLabel();
            lblTitleValidityPeriod = new UltraLabel();
            lblLicenseType = new UltraLabel();
            lblTitleLicenseType = new UltraLabel();
            lblLicenseTo = new UltraLabel();
            lblTitleLicenseTo = new UltraLabel();
            lblProduct = new UltraLabel();
            lblTitleProduct = new UltraLabel();
            btnDeactivate = new UltraButton();
            lblDeactivateNote = new UltraLabel();
            ((ISupportInitialize)(pictureBox_MELDADEX)).BeginInit();
            // Each SuspendLayout here is matched by a ResumeLayout(false) at the end of the
            // method; removing one half would leave that container's layout suspended or cause
            // needless relayouts.
            panelActivate.ClientArea.SuspendLayout();
            panelActivate.SuspendLayout();
            ((ISupportInitialize)(this.txtLicenseKey)).BeginInit();
            panelDeactivate.ClientArea.SuspendLayout();
            panelDeactivate.SuspendLayout();
            _form.SuspendLayout();
            // 
            // pictureBox_MELDADEX
            // 
            this.pictureBox_MELDADEX.Image = global::MELDADEX.Central.WinUI.Shared.Properties.Resources.UltraPictureBox1_Image;
            this.pictureBox_MELDADEX.Location = new System.Drawing.Point(12, 12);
            this.pictureBox_MELDADEX.Name = "pictureBox_MELDADEX";
            this.pictureBox_MELDADEX.Size = new System.Drawing.Size(198, 230);
            this.pictureBox_MELDADEX.SizeMode = PictureBoxSizeMode.StretchImage;
            this.pictureBox_MELDADEX.TabIndex = 1;
            this.pictureBox_MELDADEX.TabStop = false;
            // 
            // btnActivate
            // 
            this.btnActivate.Location = new System.Drawing.Point(113, 201);
            this.btnActivate.Name = "btnActivate";
            this.btnActivate.Size = new System.Drawing.Size(120, 40);
            this.btnActivate.TabIndex = 2;
            this.btnActivate.Text = "Activate";
            // Click handlers are attached here only, so calling Initialize twice on the same
            // manager would attach the handlers a second time.
            this.btnActivate.Click += new System.EventHandler(this.btnActivate_Click);
            // 
            // panelActivate
            // 
            // 
            // panelActivate.ClientArea
            // 
            this.panelActivate.ClientArea.Controls.Add(this.lblLicenseKey);
            this.panelActivate.ClientArea.Controls.Add(this.txtLicenseKey);
            this.panelActivate.ClientArea.Controls.Add(this.btnActivate);
            // This panel covers y 140 to 402 and panelDeactivate covers y 248 to 575, so the two
            // overlap between y 248 and 402; they are readable only because UpdateLicenseInfo
            // keeps one of them hidden.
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
            appearance9.TextHAlignAsString = "Center";
            this.txtLicenseKey.Appearance = appearance9;
            this.txtLicenseKey.Location = new System.Drawing.Point(78, 81);
            // Input is limited to 19 characters, so a longer pasted or typed key is cut off before
            // LicenseKey reads it.
            this.txtLicenseKey.MaxLength = 19;
            this.txtLicenseKey.Name = "txtLicenseKey";
            this.txtLicenseKey.Size = new System.Drawing.Size(183, 21);
            this.txtLicenseKey.TabIndex = 3;
            // 
            // panelDeactivate
            // 
            // 
            // panelDeactivate.ClientArea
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
            // Holds the read-only details and the deactivate button; whether it is visible is
            // decided later in UpdateLicenseInfo, not here.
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
            this.btnDeactivate.Click += new System.EventHandler(this.btnDeactivate_Click);
            // 
            // lblDeactivateNote
            // 
            this.lblDeactivateNote.Location = new System.Drawing.Point(3, 288);
            this.lblDeactivateNote.Name = "lblDeactivateNote";
            this.lblDeactivateNote.Size = new System.Drawing.Size(423, 23);
            this.lblDeactivateNote.TabIndex = 15;
            this.lblDeactivateNote.Text = "If you deactivate license, you won\'t be able to run the application on this comput" +
    "er!";
            // 
            // LicenseSpringForm
            // 
            _form.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            _form.AutoScaleMode = AutoScaleMode.Font;
            _form.ClientSize = new System.Drawing.Size(800, 626);
            _form.Controls.Add(this.panelDeactivate);
            _form.Controls.Add(this.panelActivate);
            _form.Controls.Add(this.pictureBox_MELDADEX);
            // A fixed single border with no maximize, minimize or size grip keeps the window at
            // its 800 by 626 client size, which the absolute control positions depend on.
            _form.FormBorderStyle = FormBorderStyle.FixedSingle;
            _form.MaximizeBox = false;
            _form.MinimizeBox = false;
            _form.Name = "frmLicense";
            _form.SizeGripStyle = SizeGripStyle.Hide;
            _form.StartPosition = FormStartPosition.CenterScreen;
            _form.Text = "MELDADEX Central Manager";
            form.Icon = global::MELDADEX.Central.WinUI.Shared.Properties.Resources.MELDADEX_Manager_64;
            // Filling the labels waits for Load rather than happening here, so the license state
            // is read when the window is about to be shown.
            _form.Load += new System.EventHandler(this._form_Load);
            ((ISupportInitialize)(pictureBox_MELDADEX)).EndInit();
            // EndInit and ResumeLayout follow the same per-container grouping as the suspend
            // calls; only the activate panel's client area gets an explicit PerformLayout.
            panelActivate.ClientArea.ResumeLayout(false);
            panelActivate.ClientArea.PerformLayout();
            panelActivate.ResumeLayout(false);
            ((ISupportInitialize)(this.txtLicenseKey)).EndInit();
            panelDeactivate.ClientArea.ResumeLayout(false);
            panelDeactivate.ResumeLayout(false);
            _form.ResumeLayout(false);
        }


        /// <summary>
        /// Runs once per form load and hands off to Init for captions and license state.
        /// </summary>
        private void _form_Load(object sender, EventArgs e)
        {
            this.Init();
        }


        /// <summary>
        /// Static shortcut to the MELDEZOLicense singleton; every other property and handler
        /// reaches the license library through it.
        /// </summary>
        public static MELDEZOLicense License
        {
            get
            {
                return MELDEZOLicense.Instance;
            }
        }
        /// <summary>
        /// Chooses how to decide activation by connectivity. With no license manager the answer is
        /// false. Offline, a stored local license is enough. Online, the remote license is fetched
        /// and counts as active only if IsValid completes without throwing. It queries the library
        /// on every read, so repeated reads can differ.
        /// </summary>
        public bool IsActiveLicense
        {
            get
            {
                var result = false;
                var licenseManager = License.GetLicenseManager();

                if (licenseManager != null)
                {
                    // The offline branch never checks validity, so a stored but outdated local
                    // license still reads as active while offline.
                    if (!licenseManager.IsOnline(false))
                    {
                        result = License.GetLocalLicense() != null;
                    }
                    else
                    {
                        var license = MELDEZOLicense.Instance.GetLicense();

                        if (license != null)
                        {
                            try
                            {
                                // Any exception from IsValid, of any type, is turned into false
                                // instead of reaching the caller.
                                license.IsValid();
                                result = true;
                            }
                            catch (Exception)
                            {
                                result = false;
                            }
                        }
                        else
                        {
                            result = false;
                        }
                    }
                }

                return result;
            }
        }
        /// <summary>
        /// Reads and writes the text box directly, so its value is whatever is on screen, capped at
        /// 19 characters.
        /// </summary>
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
        /// Maps the local license to one of three strings. A perpetual, non-trial license yields
        /// "Full"; a perpetual trial or any other type yields "Trial"; no local license yields an
        /// empty string. ValidityPeriod compares against the exact "Full" text, so renaming it here
        /// would change that result too.
        /// </summary>
        public string LicenseType
        {
            get
            {
                var result = "";
                var license = License.GetLocalLicense();

                if (license != null)
                {
                    if (license.Type() == LicenseSpring.LicenseType.Perpetual && !license.IsTrial())
                        result = "Full";
                    else
                        result = "Trial";
                }

                return result;
            }
        }
        /// <summary>
        /// A "Full" license reads as "Never" without looking at any date. Otherwise the local
        /// license is read again, and the result is either its formatted validity date or an empty
        /// string if no license is stored.
        /// </summary>
        public string ValidityPeriod
        {
            get
            {
                if (LicenseType == "Full")
                    return "Never";

                var license = License.GetLocalLicense();

                if (license != null)
                    return license.ValidityPeriod().ToString("dd/MM/yyyy");

                return string.Empty;
            }
        }
        /// <summary>
        /// Returns the license owner's email, which UpdateLicenseInfo shows on the licensed-to row;
        /// with no local license it is empty.
        /// </summary>
        public string EmailID
        {
            get
            {
                var license = License.GetLocalLicense();

                if (license != null)
                    return license.Owner().Email;

                return string.Empty;
            }
        }
        /// <summary>
        /// Gives the local license's status as text, or an empty string when no local license
        /// exists.
        /// </summary>
        public string Status
        {
            get
            {
                var license = License.GetLocalLicense();

                if (license != null)
                    return license.Status().ToString();

                return string.Empty;
            }
        }
        /// <summary>
        /// The null-conditional means a license with no product details yields null, while a
        /// missing license yields an empty string; both show as a blank label.
        /// </summary>
        public string ProductName
        {
            get
            {
                var license = License.GetLocalLicense();

                if (license != null)
                    return license.GetProductDetails()?.ProductName;

                return string.Empty;
            }
        }
        /// <summary>
        /// Unlike the license-based properties, this and IPAddress return null rather than an empty
        /// string when no configuration is available.
        /// </summary>
        public string HostName
        {
            get
            {
                return License.GetConfiguration()?.Hostname;
            }
        }
        public string IPAddress
        {
            get
            {
                return License.GetConfiguration()?.LocalIp;
            }
        }


        #region button events
        /// <summary>
        /// Activates with the typed key. The library call's string result being empty or null is
        /// treated as success. A check on the new local license follows, and its outcome picks the
        /// message: success text, a dedicated message for the floating-user limit, or the
        /// exception's own message. After either message the message loop ends. A non-empty result
        /// only shows a failure message and leaves the form open.
        /// </summary>
        private void btnActivate_Click(object sender, EventArgs e)
        {
            var result = License.Activate(LicenseKey);
            var activateStatus = "";

            // Only the success branch reaches ExitThread; on failure the user stays on the form
            // and can edit the key and try again.
            if (string.IsNullOrEmpty(result))
            {
                try
                {
                    // GetLocalLicense is dereferenced without a null check, so this relies on
                    // Activate having stored a local license when it reports success.
                    License.GetLocalLicense().Check(null, false);
                }
                catch (Exception ex)
                {
                    if (ex is MaxFloatingReachedException)
                        activateStatus = AppResource.License_Exceeded_The_Max_Simultaneous_User;
                    else
                        activateStatus = ex.Message;
                }


                if (string.IsNullOrEmpty(activateStatus))
                {
                    MessageBox.Show(AppResource.License_Activated_Successfully, AppResource.License_Message_Title);
                }
                else
                {
                    MessageBox.Show(activateStatus, AppResource.License_Message_Title);
                }

                // Runs even when the check above produced an error message, so the thread's
                // message loop ends after any activation the library accepted.
                Application.ExitThread();
            }
            else
            {
                MessageBox.Show(AppResource.Failed_Activate_License, AppResource.License_Message_Title);
            }

        }
        /// <summary>
        /// Deactivation needs a Yes in the confirmation box; No does nothing. The form closes only
        /// when Deactivate returns an empty or null result and IsActiveLicense then reads false. If
        /// either test fails, for example an empty result while an offline local license still
        /// exists, the failure message is shown and the form stays open.
        /// </summary>
        private void btnDeactivate_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show(AppResource.License_Ask_For_Deactivate, AppResource.License_Message_Title, MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                var result = License.Deactivate();

                // IsActiveLicense goes back to the library, so this second check reflects the
                // state after Deactivate, not the state shown on screen.
                if (string.IsNullOrEmpty(result) && !IsActiveLicense)
                {
                    Application.ExitThread();
                }
                else
                {
                    MessageBox.Show(AppResource.Failed_Deactivate_License, AppResource.License_Message_Title);
                }
            }
        }
        #endregion


        #region util
        /// <summary>
        /// Public so it can be called again to refresh; it replaces the design-time captions with
        /// resource strings and then reloads license data. It needs Initialize to have run first,
        /// because it writes to the controls created there.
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

            UpdateLicenseInfo();
        }
        /// <summary>
        /// Decides which panel is visible. When a license is active, it fills all six value labels
        /// and shows only the details panel; otherwise it shows only the activation panel and
        /// leaves the value labels as they were. Because the panels overlap, keeping exactly one
        /// visible is what keeps the layout readable.
        /// </summary>
        private void UpdateLicenseInfo()
        {
            if (IsActiveLicense)
            {
                this.lblProduct.Text = ProductName;
                this.lblLicenseTo.Text = EmailID;
                this.lblLicenseType.Text = LicenseType;
                this.lblValidityPeriod.Text = ValidityPeriod;
                this.lblHostname.Text = HostName;
                this.lblIP.Text = IPAddress;

                panelActivate.Visible = false;
                panelDeactivate.Visible = true;
            }
            else
            {
                panelActivate.Visible = true;
                panelDeactivate.Visible = false;
            }
        }
        #endregion
    }
}
