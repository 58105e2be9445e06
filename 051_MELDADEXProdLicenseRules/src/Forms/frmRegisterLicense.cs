/*
 * Borderless dialog that collects an activation token and a numeric customer number and checks
 * them with the licensing server. The Register click rejects blank fields. ValidateToken then
 * checks the token length, fills the StoreDetails request and the Global Token and CustomerNo
 * values, and calls Global.ValidateToken. On success it sets Global.LicenseType from the response
 * and opens frmCustomerRegDetails; when that dialog returns OK, this one closes with OK too.
 * Server errors and connection failures are reported in message boxes.
 */
using MELDADEX.ProdLicense.Rules;
using System;
using System.ComponentModel;
using System.Linq;
using System.Net;
using System.Windows.Forms;
using System.Drawing;

namespace MELDADEX.ProdLicense.Rules.Forms
{
    public class frmRegisterLicense : Form
    {
        #region "Member variables"
        private string _sCmd;
        private string _customer_no;
        private string _token;
        private bool _retrieveOnly;
        private const string C_TABLE_AppKey = "RR_AppKey";
        /// <summary>
        /// Request object created once with the form; each validation overwrites its token,
        /// customer and product fields.
        /// </summary>
        private StoreDetails _obj;
        /// <summary>
        /// Last server response, reset to null at the start of every validation.
        /// </summary>
        private LicenseResponse _resp;
        /// <summary>
        /// Result of the last digit check on the customer number.
        /// </summary>
        private bool _bNumeric;
        private IContainer _components;
        #endregion

        #region "Constructor methods"
        /// <summary>
        /// The renew flag only changes the main button's caption, and the flow behind it stays the
        /// same. The captions come from AppResources and are set after InitializeComponent, because
        /// that call creates the controls.
        /// </summary>
        public frmRegisterLicense(bool renew = false)
        {
            _sCmd = string.Empty;
            _customer_no = string.Empty;
            _token = string.Empty;
            _retrieveOnly = false;
            _obj = new StoreDetails();
            _bNumeric = false;
            _components = null;

            InitializeComponent();
            this.ultraLabel1.Text = AppResources.LblToken + ":";
            this.ultraLabel2.Text = AppResources.LblCustNo + ":";
            this.RegisterButton.Text = AppResources.CmdActivate;
            this.CloseButton.Text = AppResources.CmdClose;
            

            if (renew)
                this.RegisterButton.Text = AppResources.CmdRenew;
        }
        #endregion

        #region "General Methods"
        protected override void OnLoad(EventArgs e)
        {
            int cX = Screen.PrimaryScreen.WorkingArea.Width - this.Width;
            int cY = Screen.PrimaryScreen.WorkingArea.Height - this.Height;
            base.OnLoad(e);
        }
        #endregion

        #region "Event Methods"
        /// <summary>
        /// Both fields are trimmed before the blank check, so whitespace-only input counts as blank
        /// and focus moves to that box. ValidateToken's return value is not used here.
        /// </summary>
        private void btnRegisterLicense_Click(object sender, EventArgs e)
        {
            bool bTokenEmpty = string.IsNullOrEmpty(this.txtToken.Text.Trim());
            if (bTokenEmpty)
            {
                MessageBox.Show(AppResources.TokenCantBlank, AppResources.LblMeldadexLicensing,
                                MessageBoxButtons.OK, MessageBoxIcon.Warning);
                txtToken.Focus();

                return;
            }

            bool bCustomerEmpty = string.IsNullOrEmpty(this.txtCustNo.Text.Trim());
            if (bCustomerEmpty)
            {
                MessageBox.Show(AppResources.CustCantBlank, AppResources.LblMeldadexLicensing, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                txtCustNo.Focus();
                return;
            }

            ValidateToken();
        }//--------------------------------------------- btnRegisterLicense_Click method

        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }//-----------------------------------------------------btnClose_Click event

        /// <summary>
        /// Runs on every text change. All returns true on an empty string, so clearing the box
        /// raises no warning; typing "12a" gives false and shows the numeric message, leaving the
        /// text as it is.
        /// </summary>
        private void txtCustNo_TextChanged(object sender, EventArgs e)
        {
            _bNumeric = this.txtCustNo.Text.Trim().All(char.IsDigit);
            if (!_bNumeric)
            {
                MessageBox.Show(AppResources.ValNumeric, AppResources.LblMeldadexLicensing,
                                MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                txtCustNo.Focus();
            }
        }//--------------------------------------------txtCustNo_TextChanged event

        /// <summary>
        /// Returns false on a short token or an exception, and true whenever the server call
        /// finished, even when the token was not activated or no response came back.
        /// </summary>
        private bool ValidateToken()
        {
            bool bResult;
            frmCustomerRegDetails oFormRegistration;
            bool bTokenIsValid, bTokenIsActivated, bShowFormRegistration, bTokenIsExpired;

            _resp = null;
            try
            {
                string sCustomerNo = this.txtCustNo.Text.Trim();
                // Lengths 1 to 24 are rejected, and with MaxLength 25 on the box only a
                // 25-character token gets through. An empty token would pass this test, but the
                // click handler blocks it first.
                bool bTokenKeyNotValid = (this.txtToken.Text.Trim().Length > 0 && 
                                          this.txtToken.Text.Trim().Length < 25);
                if (bTokenKeyNotValid)
                {
                    MessageBox.Show(AppResources.ValInvalidTokenLength, AppResources.LblMeldadexLicensing,
                                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    txtToken.Focus();
                    return false;
                }

                _obj.token = this.txtToken.Text.Trim();
                _obj.customer_no = this.txtCustNo.Text.Trim();
                _obj.product_number = Global.ApplicationSession.ProductNumber.ToString();

                Global.Token = this.txtToken.Text.Trim();
                Global.CustomerNo = this.txtCustNo.Text.Trim();
                _resp = Global.ValidateToken(_obj);

                // A null response skips all handling and shows nothing.
                bTokenIsValid = (_resp != null);
                if (bTokenIsValid)
                {
                    bTokenIsActivated = (_resp.status == StatusCode.Success);
                    if (bTokenIsActivated)
                    {
                        Global.Token = this.txtToken.Text;
                        Global.CustomerNo = this.txtCustNo.Text;
                        _resp.token = this.txtToken.Text;
                        
                        
                        // Compared in upper case: null, empty or "perpetual" give Perpetual,
                        // "Subscription" gives Subscription, and any other type leaves
                        // Global.LicenseType as it was.
                        bool bTokenLicenseTypeIsEmpty = string.IsNullOrEmpty(_resp.license_type) ||
                                                        _resp.license_type.ToUpper() == "PERPETUAL";
                        if (bTokenLicenseTypeIsEmpty)
                        {
                            Global.LicenseType = EnumLicenseType.Perpetual;
                        }
                        else
                        {
                            bool bTokenLicenseTypeIsSubscription = 
                                _resp.license_type.ToUpper() == "SUBSCRIPTION";
                            if (bTokenLicenseTypeIsSubscription)
                            {
                                Global.LicenseType = EnumLicenseType.Subscription;
                            }
                        }
                        
                        oFormRegistration = new frmCustomerRegDetails(_resp);
                        // The details form gets the whole response, with its token set to the
                        // typed token text.
                        bShowFormRegistration = (oFormRegistration.ShowDialog() == DialogResult.OK);
                        if (bShowFormRegistration)
                        {
                            DialogResult = DialogResult.OK;
                        }
                    }
                    else
                    {
                        // Only StatusCode.Error shows the server's message; other non-success
                        // statuses pass with nothing shown.
                        bTokenIsExpired = (_resp.status == StatusCode.Error);
                        if (bTokenIsExpired)
                        {
                            MessageBox.Show(_resp.message, AppResources.LblMeldadexLicensingServer,
                                            MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        }
                    }
                }

                bResult = true;
            }
            catch (WebException)
            {
                // A WebException means the licensing server could not be reached; other exceptions
                // show their own message instead.
                MessageBox.Show(AppResources.LblNotReachServer, AppResources.LblMeldadexLicensingServer,
                                MessageBoxButtons.OK, MessageBoxIcon.Error);

                bResult = false;
            }
            catch (Exception ex)
            {
                string x = ex.Message;
                MessageBox.Show(x, AppResources.LblMeldadexLicensingServer);
                bResult = false;
            }

            return bResult;
        }//--------------------------------------- ValidateToken method
        #endregion

        #region "Keyboard event methods"
        /// <summary>
        /// KeyPreview routes Escape here even when a text box has focus.
        /// </summary>
        private void frmRegistration_LicenseInfo_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
                Close();
        }//-------------------------- frmRegistration_LicenseInfo_KeyDown method
        #endregion

        #region "Disposing methods"
        protected override void Dispose(bool disposing)
        {
            if (disposing && (_components != null))
                _components.Dispose();
            base.Dispose(disposing);
        }
        #endregion

        #region "Window Control"
        private void txtToken_Leave(object sender, EventArgs e)
        {
        }
        #endregion

        #region "Initialize components"
        /// <summary>
        /// Builds the layout. The settings the logic relies on are MaxLength 25 on the token box,
        /// MaxLength 10 on the customer number box and KeyPreview for the Escape handler.
        /// ShowInTaskbar is off.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(frmRegisterLicense));
            this.BackgroundPanel = new System.Windows.Forms.Panel();
            this.ContentPanel = new System.Windows.Forms.Panel();
            this.ultraPanel4 = new System.Windows.Forms.Panel();
            this.txtCustNo = new System.Windows.Forms.TextBox();
            this.txtToken = new System.Windows.Forms.TextBox();
            this.ultraLabel2 = new System.Windows.Forms.Label();
            this.ultraLabel1 = new System.Windows.Forms.Label();
            this.FooterPanel = new System.Windows.Forms.Panel();
            this.CloseButton = new System.Windows.Forms.Button();
            this.RegisterButton = new System.Windows.Forms.Button();
            this.LogoPictureBox = new System.Windows.Forms.PictureBox();
            this.BackgroundPanel.SuspendLayout();
            this.ContentPanel.SuspendLayout();
            this.ultraPanel4.SuspendLayout();
            this.FooterPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.LogoPictureBox)).BeginInit();
            this.SuspendLayout();
            // 
            // BackgroundPanel
            // 
            this.BackgroundPanel.BackColor = System.Drawing.Color.Black;
            this.BackgroundPanel.Controls.Add(this.ContentPanel);
            this.BackgroundPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.BackgroundPanel.Location = new System.Drawing.Point(0, 0);
            this.BackgroundPanel.Name = "UltraPanel1";
            this.BackgroundPanel.Size = new System.Drawing.Size(381, 410);
            this.BackgroundPanel.TabIndex = 3;
            // 
            // ContentPanel
            // 
            this.ContentPanel.Controls.Add(this.ultraPanel4);
            this.ContentPanel.Controls.Add(this.FooterPanel);
            this.ContentPanel.Controls.Add(this.LogoPictureBox);
            this.ContentPanel.Location = new System.Drawing.Point(12, 11);
            this.ContentPanel.Name = "UltraPanel3";
            this.ContentPanel.Size = new System.Drawing.Size(357, 386);
            this.ContentPanel.TabIndex = 3;
            // 
            // ultraPanel4
            // 
            this.ultraPanel4.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.ultraPanel4.BackColor = System.Drawing.Color.White;
            this.ultraPanel4.Controls.Add(this.txtCustNo);
            this.ultraPanel4.Controls.Add(this.txtToken);
            this.ultraPanel4.Controls.Add(this.ultraLabel2);
            this.ultraPanel4.Controls.Add(this.ultraLabel1);
            this.ultraPanel4.Location = new System.Drawing.Point(0, 140);
            this.ultraPanel4.Name = "ultraPanel4";
            this.ultraPanel4.Size = new System.Drawing.Size(357, 126);
            this.ultraPanel4.TabIndex = 3;
            // 
            // txtCustNo
            // 
            this.txtCustNo.Location = new System.Drawing.Point(121, 61);
            this.txtCustNo.MaxLength = 10;
            this.txtCustNo.Name = "txtCustNo";
            this.txtCustNo.Size = new System.Drawing.Size(203, 20);
            this.txtCustNo.TabIndex = 4;
            this.txtCustNo.TextChanged += new System.EventHandler(this.txtCustNo_TextChanged);
            // 
            // txtToken
            // 
            this.txtToken.Location = new System.Drawing.Point(121, 34);
            this.txtToken.MaxLength = 25;
            this.txtToken.Name = "txtToken";
            this.txtToken.Size = new System.Drawing.Size(203, 20);
            this.txtToken.TabIndex = 2;
            this.txtToken.Leave += new System.EventHandler(this.txtToken_Leave);
            // 
            // ultraLabel2
            // 
            this.ultraLabel2.Location = new System.Drawing.Point(15, 61);
            this.ultraLabel2.Name = "ultraLabel2";
            this.ultraLabel2.Size = new System.Drawing.Size(100, 23);
            this.ultraLabel2.TabIndex = 3;
            this.ultraLabel2.Text = "Customer Number:";
            // 
            // ultraLabel1
            // 
            this.ultraLabel1.Location = new System.Drawing.Point(15, 34);
            this.ultraLabel1.Name = "ultraLabel1";
            this.ultraLabel1.Size = new System.Drawing.Size(100, 23);
            this.ultraLabel1.TabIndex = 0;
            this.ultraLabel1.Text = "Token:";
            // 
            // FooterPanel
            // 
            this.FooterPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.FooterPanel.BackColor = System.Drawing.Color.Firebrick;
            this.FooterPanel.Controls.Add(this.CloseButton);
            this.FooterPanel.Controls.Add(this.RegisterButton);
            this.FooterPanel.Location = new System.Drawing.Point(0, 264);
            this.FooterPanel.Name = "UltraPanel2";
            this.FooterPanel.Size = new System.Drawing.Size(357, 122);
            this.FooterPanel.TabIndex = 5;
            // 
            // CloseButton
            // 
            this.CloseButton.BackColor = System.Drawing.Color.Black;
            this.CloseButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.CloseButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F);
            this.CloseButton.ForeColor = System.Drawing.Color.White;
            this.CloseButton.Location = new System.Drawing.Point(182, 49);
            this.CloseButton.Name = "ultraButton1";
            this.CloseButton.Size = new System.Drawing.Size(100, 34);
            this.CloseButton.TabIndex = 7;
            this.CloseButton.TabStop = false;
            this.CloseButton.Text = "Close";
            this.CloseButton.UseVisualStyleBackColor = false;
            this.CloseButton.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // RegisterButton
            // 
            this.RegisterButton.BackColor = System.Drawing.Color.Black;
            this.RegisterButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.RegisterButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F);
            this.RegisterButton.ForeColor = System.Drawing.Color.White;
            this.RegisterButton.Location = new System.Drawing.Point(76, 49);
            this.RegisterButton.Name = "btnRegisterLicense";
            this.RegisterButton.Size = new System.Drawing.Size(100, 34);
            this.RegisterButton.TabIndex = 6;
            this.RegisterButton.TabStop = false;
            this.RegisterButton.Text = "Register";
            this.RegisterButton.UseVisualStyleBackColor = false;
            this.RegisterButton.Click += new System.EventHandler(this.btnRegisterLicense_Click);
            // 
            // LogoPictureBox
            // 
            this.LogoPictureBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.LogoPictureBox.BackColor = System.Drawing.Color.White;
            this.LogoPictureBox.Image = ((System.Drawing.Image)(resources.GetObject("UltraPictureBox1.Image")));
            this.LogoPictureBox.Location = new System.Drawing.Point(0, -3);
            this.LogoPictureBox.Name = "UltraPictureBox1";
            this.LogoPictureBox.Size = new System.Drawing.Size(357, 149);
            this.LogoPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.LogoPictureBox.TabIndex = 0;
            this.LogoPictureBox.TabStop = false;
            // 
            // frmRegisterLicense
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(381, 410);
            this.Controls.Add(this.BackgroundPanel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.KeyPreview = true;
            this.Name = "frmRegisterLicense";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "frmRegisterLicense";
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.frmRegistration_LicenseInfo_KeyDown);
            this.BackgroundPanel.ResumeLayout(false);
            this.ContentPanel.ResumeLayout(false);
            this.ultraPanel4.ResumeLayout(false);
            this.ultraPanel4.PerformLayout();
            this.FooterPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.LogoPictureBox)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        #region "Properties"
        internal System.Windows.Forms.Panel BackgroundPanel;
        internal System.Windows.Forms.Panel ContentPanel;
        private System.Windows.Forms.Panel ultraPanel4;
        private System.Windows.Forms.TextBox txtCustNo;
        private System.Windows.Forms.TextBox txtToken;
        private System.Windows.Forms.Label ultraLabel2;
        private System.Windows.Forms.Label ultraLabel1;
        internal System.Windows.Forms.Panel FooterPanel;
        internal System.Windows.Forms.Button RegisterButton;
        internal System.Windows.Forms.PictureBox LogoPictureBox;
        internal System.Windows.Forms.Button CloseButton;
        #endregion
    }
}
