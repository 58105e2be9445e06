/*
 * Borderless dialog that shows how the license subscription stands and renews it online. The
 * constructor reads the stored expiry through LicenseManagement and picks the label text from the
 * days left. The Renew click opens a SQL connection and makes sure database and store keys exist,
 * creating the key table and stored data first if needed. It then sends the keys with the product
 * number to Global.AutoGenerateKey and writes the returned license key and expiry back with an
 * update, or an insert when no row was updated.
 */
using MELDADEX.ProdLicense.Rules;
using System;
using System.ComponentModel;
using System.Data.SqlClient;
using System.Drawing;
using System.Windows.Forms;

namespace MELDADEX.ProdLicense.Rules.Forms
{
    public class frmLicenseRenew : Form
    {
        #region "Attributes"
        /// <summary>
        /// Name of the key table; the Renew handler creates it when the database key is missing and
        /// the table check returns false.
        /// </summary>
        private const string C_TABLE_AppKey = "RR_AppKey";
        #endregion

        #region "Member variables"
        /// <summary>
        /// Database key read through GenerateKey; null after the first read means no key is stored
        /// yet.
        /// </summary>
        private string _sDatabaseKey = string.Empty;
        private string _sStoreKey = string.Empty;
        private string _sMessage = string.Empty;
        private IContainer _components = null;
        #endregion

        #region "Constructor Methods"
        /// <summary>
        /// ExpiryDate is read after IsValidLicense runs; when ExpiryDate is null the expiry
        /// defaults to now and the day count comes out 0, which takes the renewal branch.
        /// </summary>
        public frmLicenseRenew()
        {
            InitializeComponent();

            LicenseManagement oManagement = new LicenseManagement();
            oManagement.IsValidLicense();

            DateTime dtToday = DateTime.Now;
            if (oManagement.ExpiryDate != null)
                dtToday = Convert.ToDateTime(oManagement.ExpiryDate, System.Globalization.DateTimeFormatInfo.InvariantInfo);

            
            // TimeSpan.Days truncates toward zero: an expiry 10.7 days ahead gives 10 and one 0.5
            // days past gives 0, both taking the renewal text, while 1.5 days past gives -1 and 45
            // days ahead gives 45, both taking the other branch.
            TimeSpan diff = dtToday - DateTime.Now;
            int days = diff.Days;
            bool bRenewLicense = ((days < 0) ? false : (days <= 30));
            if (bRenewLicense)
            {
                this.ultraLabel1.Text = AppResources.LblLicSubscription;
                // The '/' in this format is replaced by the current culture's date separator, so
                // some cultures show dots or dashes instead.
                this.ultraLabel2.Text = AppResources.LblExpireOn + " " + dtToday.ToString("dd/MM/yyyy");
            }
            else
            {
                this.ultraLabel1.Text = AppResources.LblSubscription;
                this.ultraLabel2.Text = AppResources.LblExpired;
            }
        }
        #endregion

        #region "Event Methods"
        /// <summary>
        /// The wait cursor stays until finally resets it, whether the request succeeds, fails or
        /// throws, and the using block disposes the connection on every path.
        /// </summary>
        private void BtnRenewLicense_Click(object sender, EventArgs e)
        {
            AutoStoreDetails oDetails;
            LicenseResponse oResponse;

            Cursor = Cursors.WaitCursor;
            try
            {
                using (SqlConnection cnn = new SqlConnection(Global.ApplicationSession.Database.ConnectionString))
                {
                    cnn.Open();

                    _sDatabaseKey = GenerateKey.DatabaseKey(cnn);
                    _sStoreKey = GenerateKey.StoreKey(cnn);
                    // A null key starts the keying steps: the key table is created when
                    // CheckSingleTable returns false, StoreExtData writes the key data, and both
                    // keys are read again so the request carries them.
                    bool bDbKeyIsNew = (_sDatabaseKey == null);
                    if (bDbKeyIsNew)
                    {
                        bool bKeyTableExists = !Global.ApplicationSession.Database.CheckSingleTable(cnn, C_TABLE_AppKey);
                        if (bKeyTableExists)
                        {
                            Global.ApplicationSession.Command.CreateRR_AppKey(cnn);
                        }

                        GenerateKey.StoreExtData(cnn);

                        _sDatabaseKey = GenerateKey.DatabaseKey(cnn);
                        _sStoreKey = GenerateKey.StoreKey(cnn);
                    }

                    oDetails = new AutoStoreDetails();
                    oDetails.account_key = _sDatabaseKey;
                    oDetails.store_key = _sStoreKey;
                    oDetails.product_number = Global.ApplicationSession.ProductNumber.ToString();
                    oResponse = Global.AutoGenerateKey(oDetails);
                    // Only StatusCode.Success writes the key; Error shows the server's message,
                    // and any other status shows nothing.
                    bool bLicenseRequestSuccess = (oResponse.status == StatusCode.Success);
                    if (bLicenseRequestSuccess)
                    {
                        // Tries an update first and inserts only when the update reports 0 rows,
                        // passing the same product, key, name, version 1 and expiry values.
                        int nUpdated = Global.ApplicationSession.Command.UpdateProductKey(cnn,
                            Global.ApplicationSession.ProductNumber, oResponse.license_key, Global.ApplicationSession.ProductName,
                            1d, oResponse.expiry_date);
                        if (nUpdated == 0)
                        {
                            Global.ApplicationSession.Command.InsertProductKey(cnn,
                                Global.ApplicationSession.ProductNumber, oResponse.license_key,
                                Global.ApplicationSession.ProductName, 1d, oResponse.expiry_date, "NULL");
                        }

                        Cursor = Cursors.Default;

                        bool bLicenseRenewalSuccess = (oResponse.status == StatusCode.Success);
                        if (bLicenseRenewalSuccess)
                        {
                            MessageBox.Show(AppResources.MsgLicRegistered, AppResources.LblMeldadexLicensing, 
                                            MessageBoxButtons.OK, MessageBoxIcon.Information);
                            // Setting DialogResult on a modal form closes it and hands OK back to
                            // the caller.
                            DialogResult = DialogResult.OK;
                        }
                        else
                        {
                            MessageBox.Show(AppResources.MsgRetryOrContact, AppResources.LblMeldadexLicensing,
                                            MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                    }
                    else
                    {
                        bool bLicenseRenewalFailed = (oResponse.status == StatusCode.Error);
                        if (bLicenseRenewalFailed)
                            MessageBox.Show(oResponse.message, AppResources.LblMeldadexLicensing,
                                            MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }//using
            }
            catch (Exception excep)
            {
                // Any exception ends the attempt with no message shown; finally still restores the
                // cursor.
                excep.Message.ToString();
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }//--------------------------------------------- BtnRenewLicense_Click method

        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }
        protected override void OnLoad(EventArgs e)
        {
            int cX = Screen.PrimaryScreen.WorkingArea.Width - this.Width;
            int cY = Screen.PrimaryScreen.WorkingArea.Height - this.Height;
            base.OnLoad(e);
        }
        /// <summary>
        /// KeyPreview is set in InitializeComponent, so Escape reaches this handler even while a
        /// button has focus.
        /// </summary>
        private void frmLicenseRenew_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
                Close();
        }
        #endregion

        #region "Dispose Methods"
        protected override void Dispose(bool disposing)
        {
            if (disposing && (_components != null))
                _components.Dispose();
            base.Dispose(disposing);
        }//--------------------------------------------------------- Dispose method
        #endregion

        #region "Initialize Component"
        /// <summary>
        /// Builds a black full-size background panel framing a white content panel with the logo,
        /// two status labels and a firebrick footer holding fixed instruction text and the Renew
        /// and Close buttons. The constructor overwrites the two status labels after this runs.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(frmLicenseRenew));
            this.BackgroundPanel = new System.Windows.Forms.Panel();
            this.ContentPanel = new System.Windows.Forms.Panel();
            this.ultraLabel2 = new System.Windows.Forms.Label();
            this.ultraLabel1 = new System.Windows.Forms.Label();
            this.FooterPanel = new System.Windows.Forms.Panel();
            this.CloseButton = new System.Windows.Forms.Button();
            this.ultraLabel4 = new System.Windows.Forms.Label();
            this.ultraLabel3 = new System.Windows.Forms.Label();
            this.RenewButton = new System.Windows.Forms.Button();
            this.LogoPictureBox = new System.Windows.Forms.PictureBox();
            this.BackgroundPanel.SuspendLayout();
            this.ContentPanel.SuspendLayout();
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
            this.BackgroundPanel.Size = new System.Drawing.Size(444, 487);
            this.BackgroundPanel.TabIndex = 4;
            // 
            // ContentPanel
            // 
            this.ContentPanel.BackColor = System.Drawing.Color.White;
            this.ContentPanel.Controls.Add(this.ultraLabel2);
            this.ContentPanel.Controls.Add(this.ultraLabel1);
            this.ContentPanel.Controls.Add(this.FooterPanel);
            this.ContentPanel.Controls.Add(this.LogoPictureBox);
            this.ContentPanel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ContentPanel.Location = new System.Drawing.Point(12, 12);
            this.ContentPanel.Name = "UltraPanel3";
            this.ContentPanel.Size = new System.Drawing.Size(418, 460);
            this.ContentPanel.TabIndex = 3;
            // 
            // ultraLabel2
            // 
            this.ultraLabel2.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ultraLabel2.ForeColor = System.Drawing.Color.Red;
            this.ultraLabel2.Location = new System.Drawing.Point(3, 159);
            this.ultraLabel2.Name = "ultraLabel2";
            this.ultraLabel2.Size = new System.Drawing.Size(412, 23);
            this.ultraLabel2.TabIndex = 4;
            this.ultraLabel2.Text = "expired";
            this.ultraLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // ultraLabel1
            // 
            this.ultraLabel1.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ultraLabel1.Location = new System.Drawing.Point(3, 140);
            this.ultraLabel1.Name = "ultraLabel1";
            this.ultraLabel1.Size = new System.Drawing.Size(412, 23);
            this.ultraLabel1.TabIndex = 3;
            this.ultraLabel1.Text = "Your license subscription ";
            this.ultraLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // FooterPanel
            // 
            this.FooterPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.FooterPanel.BackColor = System.Drawing.Color.Firebrick;
            this.FooterPanel.Controls.Add(this.CloseButton);
            this.FooterPanel.Controls.Add(this.ultraLabel4);
            this.FooterPanel.Controls.Add(this.ultraLabel3);
            this.FooterPanel.Controls.Add(this.RenewButton);
            this.FooterPanel.Location = new System.Drawing.Point(0, 238);
            this.FooterPanel.Name = "UltraPanel2";
            this.FooterPanel.Size = new System.Drawing.Size(418, 222);
            this.FooterPanel.TabIndex = 1;
            // 
            // CloseButton
            // 
            this.CloseButton.BackColor = System.Drawing.Color.Black;
            this.CloseButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.CloseButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.CloseButton.ForeColor = System.Drawing.Color.White;
            this.CloseButton.Location = new System.Drawing.Point(214, 155);
            this.CloseButton.Name = "ultraButton1";
            this.CloseButton.Size = new System.Drawing.Size(111, 37);
            this.CloseButton.TabIndex = 7;
            this.CloseButton.TabStop = false;
            this.CloseButton.Text = "Close";
            this.CloseButton.UseVisualStyleBackColor = false;
            this.CloseButton.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // ultraLabel4
            // 
            this.ultraLabel4.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ultraLabel4.Location = new System.Drawing.Point(6, 60);
            this.ultraLabel4.Name = "ultraLabel4";
            this.ultraLabel4.Size = new System.Drawing.Size(409, 21);
            this.ultraLabel4.TabIndex = 6;
            this.ultraLabel4.Text = "to auto renew anytime";
            this.ultraLabel4.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // ultraLabel3
            // 
            this.ultraLabel3.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ultraLabel3.Location = new System.Drawing.Point(0, 36);
            this.ultraLabel3.Name = "ultraLabel3";
            this.ultraLabel3.Size = new System.Drawing.Size(415, 24);
            this.ultraLabel3.TabIndex = 5;
            this.ultraLabel3.Text = "If you have already placed an order, you are free ";
            this.ultraLabel3.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // RenewButton
            // 
            this.RenewButton.BackColor = System.Drawing.Color.Black;
            this.RenewButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.RenewButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.RenewButton.ForeColor = System.Drawing.Color.White;
            this.RenewButton.Location = new System.Drawing.Point(97, 155);
            this.RenewButton.Name = "btnRenewLicense";
            this.RenewButton.Size = new System.Drawing.Size(111, 37);
            this.RenewButton.TabIndex = 2;
            this.RenewButton.TabStop = false;
            this.RenewButton.Text = "Renew";
            this.RenewButton.UseVisualStyleBackColor = false;
            this.RenewButton.Click += new System.EventHandler(this.BtnRenewLicense_Click);
            // 
            // LogoPictureBox
            // 
            this.LogoPictureBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.LogoPictureBox.Image = ((System.Drawing.Image)(resources.GetObject("UltraPictureBox1.Image")));
            this.LogoPictureBox.Location = new System.Drawing.Point(0, 0);
            this.LogoPictureBox.Name = "UltraPictureBox1";
            this.LogoPictureBox.Size = new System.Drawing.Size(418, 134);
            this.LogoPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.LogoPictureBox.TabIndex = 0;
            this.LogoPictureBox.TabStop = false;
            // 
            // frmLicenseRenew
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(444, 487);
            this.Controls.Add(this.BackgroundPanel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.KeyPreview = true;
            this.Name = "frmLicenseRenew";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "frmLicenseRenew";
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.frmLicenseRenew_KeyDown);
            this.BackgroundPanel.ResumeLayout(false);
            this.ContentPanel.ResumeLayout(false);
            this.FooterPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.LogoPictureBox)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        #region "Properties"
        internal System.Windows.Forms.Panel BackgroundPanel;
        internal System.Windows.Forms.Panel ContentPanel;
        internal System.Windows.Forms.Panel FooterPanel;
        internal System.Windows.Forms.Button RenewButton;
        internal System.Windows.Forms.PictureBox LogoPictureBox;
        /// <summary>
        /// Second status line, in red bold: the expiry date or the expired text.
        /// </summary>
        private System.Windows.Forms.Label ultraLabel2;
        private System.Windows.Forms.Label ultraLabel1;
        private System.Windows.Forms.Label ultraLabel4;
        private System.Windows.Forms.Label ultraLabel3;
        internal System.Windows.Forms.Button CloseButton;
        #endregion
    }
}
