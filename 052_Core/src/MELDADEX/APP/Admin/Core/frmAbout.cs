/*
 * Shows an About dialog whose labels Init fills from the caller's server, database and title, plus
 * the shared version and the current year. Clicking the title five times reads the database
 * configuration and opens a modal license list on that connection string, unless the entry
 * assembly's full name contains "Manager". A single field counts the clicks across calls.
 */
using Infragistics.Win;
using Infragistics.Win.Misc;
using MELDADEX.APP.Core;
using MELDADEX.APP.Resources;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using Appearance = Infragistics.Win.Appearance;

namespace MELDADEX.APP.Admin.Core
{
    public class frmAbout : Form
    {
        /// <summary>
        /// Counts title clicks. It resets to zero on reaching five, so the license view opens on
        /// the 5th, 10th, 15th click and so on.
        /// </summary>
        private int nClickcount;

        private IContainer components;

        private PictureBox pictureBox1;

        private Panel panel1;

        private Panel panel2;

        private LinkLabel linkLabel1;

        private UltraLabel lblServer;
        private UltraLabel lblDataase;
        private UltraLabel lblCopyright;
        private UltraLabel lblcopyright2;
        private UltraLabel lblVersion;
        private UltraLabel lblAppTitle;
        private UltraLabel lblCompany;
        private UltraButton btnClose;

        public frmAbout()
        {
            this.InitializeComponent();
            this.linkLabel1.LinkClicked += new LinkLabelLinkClickedEventHandler(this.MELDADEX_linkLabel1_LinkClicked);
            this.btnClose.Click += new EventHandler(this.btnClose_Click);
            this.lblAppTitle.Click += new EventHandler(this.MELDADEX_lblAppTitle_Click);
        }

        /// <summary>
        /// Closing needs no code here, because btnClose has DialogResult.OK, which closes a form
        /// shown with ShowDialog.
        /// </summary>
        private void btnClose_Click(object sender, EventArgs e)
        {
        }

        // Handle repeated clicks on the title to show licenses
        private void MELDADEX_lblAppTitle_Click(object sender, EventArgs e)
        {
            // When the entry assembly name includes "Manager", the counter is never touched, so
            // the license view cannot open.
            if (System.Reflection.Assembly.GetEntryAssembly().FullName.Contains("Manager"))
            {
                return;
            }
            nClickcount += 1;

            if (nClickcount >= 5)
            {
                // The count resets before the configuration read, so an empty connection string
                // still needs five fresh clicks to retry.
                nClickcount = 0;

                // Get the DB connection info from the configuration
                rrappConfiguration configuration = ConfigurationManagement.Read(null, rrappConfigurationType.Database);

                // Check db connection string
                if (!string.IsNullOrEmpty(configuration.Database.ConnectionString))
                {
                    // Load the licenses and show them
                    using (frmModuleView form_module = new frmModuleView(configuration.Database.ConnectionString))
                    {
                        // Licenses load before ShowDialog so the modal form opens filled. The
                        // using block disposes it once it closes.
                        form_module.LoadLicenses();
                        form_module.ShowDialog(this);
                    }
                }
            }
        }

        /// <summary>
        /// Handle link clicked event to load the web site
        /// </summary>
        private void MELDADEX_linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            Process.Start("www.contoso.example");
        }

        /// <summary>
        /// Handle init of form
        /// </summary>
        public void Init(string server, string database, string AppTitle)
        {
            this.lblServer.Text = string.Format(AppResource.LBL_SERVER, server);
            this.lblDataase.Text = string.Format(AppResource.LBL_DB, database);
            this.lblAppTitle.Text = string.Format(AppTitle);
            this.lblVersion.Text = string.Format(AppResource.LBL_VERSION, SharedData.Version);
            this.lblCopyright.Text = string.Format(AppResource.LBL_COY_RIGHT, DateTime.Now.Year);
            this.lblcopyright2.Text = AppResource.LBL_REFER_EULA_FOR_DETAILS;
        }

        /// <summary>
        /// Get rid of the objects
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                // Only the designer container is disposed here; base.Dispose handles the form's
                // controls.
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Initialize form
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(frmAbout));
            Appearance appearance = new Appearance();
            Appearance appearance2 = new Appearance();
            Appearance appearance3 = new Appearance();
            this.pictureBox1 = new PictureBox();
            this.panel1 = new Panel();
            this.btnClose = new UltraButton();
            this.linkLabel1 = new LinkLabel();
            this.panel2 = new Panel();
            this.lblServer = new UltraLabel();
            this.lblDataase = new UltraLabel();
            this.lblCopyright = new UltraLabel();
            this.lblcopyright2 = new UltraLabel();
            this.lblVersion = new UltraLabel();
            this.lblAppTitle = new UltraLabel();
            this.lblCompany = new UltraLabel();
            ((ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            base.SuspendLayout();
            this.pictureBox1.Image = (Image)resources.GetObject("pictureBox1.Image");
            this.pictureBox1.Location = new Point(3, 6);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new Size(0x20d, 0x12f);
            this.pictureBox1.SizeMode = PictureBoxSizeMode.StretchImage;
            this.pictureBox1.TabIndex = 0;
            this.pictureBox1.TabStop = false;
            this.panel1.Controls.Add(this.btnClose);
            this.panel1.Controls.Add(this.linkLabel1);
            this.panel1.Dock = DockStyle.Bottom;
            this.panel1.Location = new Point(0, 0x1e9);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(0x216, 60);
            this.panel1.TabIndex = 1;
            this.btnClose.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnClose.DialogResult = DialogResult.OK;
            this.btnClose.Location = new Point(0x1c7, 0x20);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new Size(0x4b, 0x17);
            this.btnClose.TabIndex = 8;
            this.btnClose.Text = "Close";
            this.linkLabel1.Dock = DockStyle.Top;
            this.linkLabel1.Location = new Point(0, 0);
            this.linkLabel1.Name = "linkLabel1";
            this.linkLabel1.Size = new Size(0x216, 28);
            this.linkLabel1.TabIndex = 7;
            this.linkLabel1.TabStop = true;
            this.linkLabel1.Text = "contoso.example";
            this.panel2.Controls.Add(this.lblServer);
            this.panel2.Controls.Add(this.lblDataase);
            this.panel2.Controls.Add(this.lblCopyright);
            this.panel2.Controls.Add(this.lblcopyright2);
            this.panel2.Controls.Add(this.lblVersion);
            this.panel2.Controls.Add(this.lblAppTitle);
            this.panel2.Controls.Add(this.lblCompany);
            this.panel2.Dock = DockStyle.Bottom;
            this.panel2.Location = new Point(0, 0x145);
            this.panel2.Margin = new Padding(20, 3, 3, 3);
            this.panel2.Name = "panel2";
            this.panel2.Size = new Size(0x216, 0xa4);
            this.panel2.TabIndex = 2;
            this.lblServer.Dock = DockStyle.Bottom;
            this.lblServer.Font = new Font("Microsoft Sans Serif", 9f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.lblServer.Location = new Point(0, 80);
            this.lblServer.Name = "lblServer";
            this.lblServer.Size = new Size(0x216, 0x13);
            this.lblServer.TabIndex = 6;
            this.lblServer.Text = "server";
            this.lblDataase.Dock = DockStyle.Bottom;
            this.lblDataase.Font = new Font("Microsoft Sans Serif", 9f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.lblDataase.Location = new Point(0, 0x63);
            this.lblDataase.Name = "lblDataase";
            this.lblDataase.Size = new Size(0x216, 0x1b);
            this.lblDataase.TabIndex = 5;
            this.lblDataase.Text = "database";
            this.lblCopyright.Dock = DockStyle.Bottom;
            this.lblCopyright.Location = new Point(0, 0x7e);
            this.lblCopyright.Name = "lblCopyright";
            this.lblCopyright.Size = new Size(0x216, 0x13);
            this.lblCopyright.TabIndex = 4;
            this.lblCopyright.Text = "copyright";
            this.lblcopyright2.Dock = DockStyle.Bottom;
            this.lblcopyright2.Location = new Point(0, 0x91);
            this.lblcopyright2.Name = "lblcopyright2";
            this.lblcopyright2.Size = new Size(0x216, 0x13);
            this.lblcopyright2.TabIndex = 3;
            this.lblcopyright2.Text = "ultraLabel1";
            this.lblcopyright2.UseHotTracking = DefaultableBoolean.True;
            appearance2.TextHAlignAsString = "Center";
            appearance2.TextVAlignAsString = "Middle";
            this.lblVersion.Appearance = appearance2;
            this.lblVersion.Dock = DockStyle.Top;
            this.lblVersion.Font = new Font("Microsoft Sans Serif", 10f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.lblVersion.Location = new Point(0, 0x2b);
            this.lblVersion.Name = "lblVersion";
            this.lblVersion.Size = new Size(0x216, 20);
            this.lblVersion.TabIndex = 2;
            this.lblVersion.Text = "1.2.0.2";
            appearance3.TextHAlignAsString = "Center";
            appearance3.TextVAlignAsString = "Middle";
            this.lblAppTitle.Appearance = appearance3;
            this.lblAppTitle.Dock = DockStyle.Top;
            this.lblAppTitle.Font = new Font("Microsoft Sans Serif", 10f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.lblAppTitle.Location = new Point(0, 0x17);
            this.lblAppTitle.Name = "lblAppTitle";
            this.lblAppTitle.Size = new Size(0x216, 20);
            this.lblAppTitle.TabIndex = 1;
            this.lblAppTitle.Text = "Store Manager";
            appearance.TextHAlignAsString = "Center";
            appearance.TextVAlignAsString = "Middle";
            appearance.FontData.BoldAsString = "True";
            this.lblCompany.Appearance = appearance;
            this.lblCompany.Dock = DockStyle.Top;
            this.lblCompany.Location = new Point(0, 0);
            this.lblCompany.Name = "lblCompany";
            this.lblCompany.Size = new Size(0x216, 0x17);
            this.lblCompany.TabIndex = 0;
            this.lblCompany.Text = "CONTOSO SOFTWARE";
            base.AutoScaleDimensions = new SizeF(6f, 13f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.ClientSize = new Size(0x216, 0x225);
            base.Controls.Add(this.panel2);
            base.Controls.Add(this.panel1);
            base.Controls.Add(this.pictureBox1);
            base.FormBorderStyle = FormBorderStyle.FixedSingle;
            base.Icon = (Icon)resources.GetObject("$this.Icon");
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = "frmAbout";
            base.SizeGripStyle = SizeGripStyle.Hide;
            base.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "About";
            ((ISupportInitialize)(this.pictureBox1)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            base.ResumeLayout(false);
        }
    }
}
