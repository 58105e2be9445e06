/*
 * Builds the import wizard's controls onto a form supplied from outside and serves as the view
 * that an ImportStoreDatabaseController reports to. Initialize must run first: it keeps the form
 * and both connection strings, hands itself to the controller, lays out the controls and hooks the
 * form's Load event. On Load the wait cursor is switched on and the controller's StartImport
 * receives the two connection strings. The controller then calls back through the interface
 * methods to move the progress bar, add or rewrite lines in the status box, fill the summary,
 * finish the import or close the wizard. ImportFinished is the only place that switches the wait
 * cursor off.
 */
using System.ComponentModel;
using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.UltraWinTabControl;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using MELDADEX.Central.Admin.UiControllers;
using MELDADEX.Central.Manager.ViewModels;

using System;
using System.Windows.Forms;
using MELDADEX.Central.Admin.WinUI.Views;
using MELDADEX.Central.Admin.WinUI.Helpers;

namespace MELDADEX.Central.Admin.WinUI.ViewManagers
{
    /// <summary>
    /// Implements the view-model interface explicitly, so the controller's callbacks can be reached
    /// only through an IImportStoreDatabaseViewModel reference and not through this class.
    /// </summary>
    public class ImportStoreDatabaseViewManager : IImportStoreDatabaseViewModel
    {
        /// <summary>
        /// Kept from Initialize until the form's Load handler passes it, together with the store
        /// connection string, to StartImport.
        /// </summary>
        private string centralConnectionString;
        private string storeConnectionString;
        /// <summary>
        /// Set in Initialize; every other member writes to this form, so none of them can run
        /// before Initialize.
        /// </summary>
        private frmImportDb _form;
        private readonly ImportStoreDatabaseController _controller;
        #region Windows Forms Designer Created Variables


        private UltraPanel pnlCompleteWizard;
        private UltraTextEditor txtSummary;
        private UltraLabel lblSummary;
        private UltraLabel lbl1;
        private UltraLabel lblCompleteWIzard;
        private UltraTabControl tab;
        private UltraTabPageControl ultraTabPageControl5;
        private UltraTextEditor txtImportStatus;
        private UltraButton btnFinish;
        private PictureBox picLogo;
        private UltraLabel lblSeparator;
        private Infragistics.Win.UltraWinProgressBar.UltraProgressBar ultraProgressBar1;
        private UltraTabSharedControlsPage ultraTabSharedControlsPage1;
        private UltraPanel pnlHeader;

        #endregion


        /// <summary>
        /// Only stores the controller; nothing is built or shown until Initialize is called.
        /// </summary>
        public ImportStoreDatabaseViewManager(ImportStoreDatabaseController controller)
        {
            _controller = controller;
        }

        public void Initialize(frmImportDb form, string centralConnectionString, string storeConnectionString)
        {
            _form = form;
            this.centralConnectionString = centralConnectionString;
            this.storeConnectionString = storeConnectionString;
            // The controller receives this view before any control exists, so it can call back
            // into the interface methods later.
            _controller.Initialize(this);

            // Only local variable among the controls; after AddRange below it is reachable only
            // through tab.Tabs.
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab1 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            this.ultraTabPageControl5 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.tab = new Infragistics.Win.UltraWinTabControl.UltraTabControl();
            this.ultraTabSharedControlsPage1 = new Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage();
            this.btnFinish = new Infragistics.Win.Misc.UltraButton();
            this.picLogo = new System.Windows.Forms.PictureBox();
            this.txtImportStatus = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.lblSeparator = new Infragistics.Win.Misc.UltraLabel();
            this.ultraProgressBar1 = new Infragistics.Win.UltraWinProgressBar.UltraProgressBar();
            this.pnlHeader = new Infragistics.Win.Misc.UltraPanel();
            this.pnlCompleteWizard = new Infragistics.Win.Misc.UltraPanel();
            this.lblCompleteWIzard = new Infragistics.Win.Misc.UltraLabel();
            this.lbl1 = new Infragistics.Win.Misc.UltraLabel();
            this.lblSummary = new Infragistics.Win.Misc.UltraLabel();
            this.txtSummary = new Infragistics.Win.UltraWinEditors.UltraTextEditor();

            // Layout is suspended on every container and on the form while properties are set, so
            // each change does not trigger its own layout pass; the matching ResumeLayout calls
            // come at the end of this method.
            this.pnlCompleteWizard.ClientArea.SuspendLayout();
            this.pnlCompleteWizard.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtSummary)).BeginInit();
            this.ultraTabPageControl5.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tab)).BeginInit();
            this.tab.SuspendLayout();
            this.ultraTabSharedControlsPage1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picLogo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtImportStatus)).BeginInit();
            this.pnlHeader.ClientArea.SuspendLayout();
            this.pnlHeader.SuspendLayout();
            this._form.SuspendLayout();
            // 
            // ultraTabPageControl5
            // 
            this.ultraTabPageControl5.Controls.Add(this.txtImportStatus);
            this.ultraTabPageControl5.Controls.Add(this.ultraProgressBar1);
            this.ultraTabPageControl5.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabPageControl5.Name = "ultraTabPageControl5";
            this.ultraTabPageControl5.Size = new System.Drawing.Size(493, 339);
            // 
            // btnFinish
            // 
            this.btnFinish.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            // With ClientSize 661x405, the button spans x 574 to 649 and y 371 to 394, ending 12
            // pixels from the right edge and 11 from the bottom; the bottom-right anchor keeps it
            // at that corner.
            this.btnFinish.Location = new System.Drawing.Point(574, 371);
            this.btnFinish.Name = "btnFinish";
            this.btnFinish.Size = new System.Drawing.Size(75, 23);
            this.btnFinish.TabIndex = 8;
            this.btnFinish.Text = MELDADEX.APP.Resources.AppResource.BTN_FINISH;
            // Finish only closes the form and does not set DialogResult here; CloseWizard is the
            // path that sets OK.
            this.btnFinish.Click += new System.EventHandler(this.onOk_Clicked);
            // 
            // picLogo
            // 
            this.picLogo.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.picLogo.Image = MELDADEX.APP.Resources.CentralResource._1_Create_DB_wizard_a;
            this.picLogo.Location = new System.Drawing.Point(3, 12);
            this.picLogo.Name = "picLogo";
            // The logo spans x 3 to 152, leaving a 6-pixel gap before the tab control starts at x
            // 158.
            this.picLogo.Size = new System.Drawing.Size(149, 339);
            this.picLogo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.picLogo.TabIndex = 9;
            this.picLogo.TabStop = false;
            // 
            // tab
            // 
            this.tab.Controls.Add(this.ultraTabSharedControlsPage1);
            this.tab.Controls.Add(this.ultraTabPageControl5);
            this.tab.Location = new System.Drawing.Point(158, 12);
            this.tab.Name = "tab";
            // Controls in SharedControls are shown on every tab page, so the header panel appears
            // above each page's own content.
            this.tab.SharedControls.AddRange(new System.Windows.Forms.Control[] {
            this.pnlHeader});
            this.tab.SharedControlsPage = this.ultraTabSharedControlsPage1;
            this.tab.Size = new System.Drawing.Size(493, 339);
            this.tab.Style = Infragistics.Win.UltraWinTabControl.UltraTabControlStyle.VisualStudio2005;
            this.tab.TabIndex = 0;
            // The only tab; its page holds the status box and the progress bar.
            ultraTab1.TabPage = this.ultraTabPageControl5;
            ultraTab1.Text = MELDADEX.APP.Resources.CentralResource.LBL_COPYTEMPLATEDATA;
            this.tab.Tabs.AddRange(new Infragistics.Win.UltraWinTabControl.UltraTab[] {ultraTab1});
            {
                // 
                // ultraTabSharedControlsPage1
                // 
                this.ultraTabSharedControlsPage1.Controls.Add(this.pnlHeader);
                this.ultraTabSharedControlsPage1.Location = new System.Drawing.Point(-10000, -10000);
                this.ultraTabSharedControlsPage1.Name = "ultraTabSharedControlsPage1";
                this.ultraTabSharedControlsPage1.Size = new System.Drawing.Size(493, 339);
            } 

            {
                // 
                // txtImportStatus
                // 
                this.txtImportStatus.Location = new System.Drawing.Point(9, 17);
                // Multiline and read-only: lines from the controller pile up here, and
                // ImportFinished writes the whole of this text to the log file.
                this.txtImportStatus.Multiline = true;
                this.txtImportStatus.Name = "txtImportStatus";
                this.txtImportStatus.ReadOnly = true;
                this.txtImportStatus.Size = new System.Drawing.Size(471, 290);
                this.txtImportStatus.TabIndex = 4;
                // The resource heading stays as the first line; every status update is added after
                // it with a leading CRLF.
                this.txtImportStatus.Text = MELDADEX.APP.Resources.CentralResource.LBL_IMPORTSTATUS;
                this.txtImportStatus.Scrollbars = System.Windows.Forms.ScrollBars.Vertical;
                this.txtImportStatus.AlwaysInEditMode = true;
                // 
                // ultraProgressBar1
                // 
                this.ultraProgressBar1.Location = new System.Drawing.Point(9, 310);
                this.ultraProgressBar1.Name = "ultraProgressBar1";
                this.ultraProgressBar1.Size = new System.Drawing.Size(471, 23);
                this.ultraProgressBar1.TabIndex = 0;
                // UpdateImportStatus assigns the controller's progress straight to Value, so
                // progress values are read on a 0 to 100 scale; ImportFinished forces the bar to
                // 100.
                this.ultraProgressBar1.Maximum = 100;
                this.ultraProgressBar1.Text = "[Formatted]";
            } 

            {
                // 
                // pnlHeader
                // 
                this.pnlHeader.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
                this.pnlHeader.ClientArea.Controls.Add(this.lblSeparator);
                this.pnlHeader.Location = new System.Drawing.Point(0, 1);
                this.pnlHeader.Name = "pnlHeader";
                this.pnlHeader.Size = new System.Drawing.Size(493, 88);
                this.pnlHeader.TabIndex = 0;
                // 
                // lblSeparator
                // 
                this.lblSeparator.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
                // A 1-pixel-high solid-bordered label at y 84 of the 88-pixel header acts as the
                // line under the header; starting at x -1 with width 494 it runs one pixel past
                // the panel's left edge.
                this.lblSeparator.BorderStyleOuter = Infragistics.Win.UIElementBorderStyle.Solid;
                this.lblSeparator.Location = new System.Drawing.Point(-1, 84);
                this.lblSeparator.Name = "lblSeparator";
                this.lblSeparator.Size = new System.Drawing.Size(494, 1);
                this.lblSeparator.TabIndex = 4;
            } 
            {
                // 
                // pnlCompleteWizard
                // 
                this.pnlCompleteWizard.ClientArea.Controls.Add(this.txtSummary);
                this.pnlCompleteWizard.ClientArea.Controls.Add(this.lblSummary);
                this.pnlCompleteWizard.ClientArea.Controls.Add(this.lbl1);
                this.pnlCompleteWizard.ClientArea.Controls.Add(this.lblCompleteWIzard);
                this.pnlCompleteWizard.Location = new System.Drawing.Point(171, 56);
                this.pnlCompleteWizard.Name = "pnlCompleteWizard";
                this.pnlCompleteWizard.TabIndex = 0;
                this.pnlCompleteWizard.Dock = System.Windows.Forms.DockStyle.Fill;
                // 
                // lblCompleteWIzard
                // 
                this.lblCompleteWIzard.Dock = System.Windows.Forms.DockStyle.Top;
                this.lblCompleteWIzard.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
                this.lblCompleteWIzard.Location = new System.Drawing.Point(0, 0);
                this.lblCompleteWIzard.Name = "lblCompleteWIzard";
                this.lblCompleteWIzard.Size = new System.Drawing.Size(461, 55);
                this.lblCompleteWIzard.TabIndex = 0;
                this.lblCompleteWIzard.Text = MELDADEX.APP.Resources.CentralResource.MSG_COMPLETEING_DBWIZARD;
                // 
                // lbl1
                // 
                this.lbl1.Dock = System.Windows.Forms.DockStyle.Top;
                this.lbl1.Location = new System.Drawing.Point(0, 55);
                this.lbl1.Name = "lbl1";
                this.lbl1.Size = new System.Drawing.Size(461, 47);
                this.lbl1.TabIndex = 1;
                this.lbl1.Text = MELDADEX.APP.Resources.CentralResource.MSG_CREATEDB_IMPORTDB_TONEW;
                // 
                // lblSummary
                // 
                this.lblSummary.AutoSize = true;
                this.lblSummary.Location = new System.Drawing.Point(4, 109);
                this.lblSummary.Name = "lblSummary";
                this.lblSummary.Size = new System.Drawing.Size(56, 14);
                this.lblSummary.TabIndex = 2;
                // The summary caption is the shared resource text with a colon added.
                this.lblSummary.Text = MELDADEX.APP.Resources.AppResource.ULTRA_GRP_BOX_SUMMARY + ":";
                // 
                // txtSummary
                // 
                this.txtSummary.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
                this.txtSummary.Location = new System.Drawing.Point(4, 130);
                this.txtSummary.Multiline = true;
                this.txtSummary.Name = "txtSummary";
                this.txtSummary.ReadOnly = true;
                this.txtSummary.Scrollbars = System.Windows.Forms.ScrollBars.Vertical;
                this.txtSummary.Size = new System.Drawing.Size(454, 187);
                this.txtSummary.TabIndex = 3;
            }
            // 
            // _form
            // 
            this._form.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this._form.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this._form.ClientSize = new System.Drawing.Size(661, 405);
            this._form.Controls.Add(this.picLogo);
            this._form.Controls.Add(this.btnFinish);
            this._form.Controls.Add(this.tab);
            // A fixed dialog border with no maximize or minimize box keeps the 661x405 client area
            // at its laid-out size.
            this._form.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this._form.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this._form.MaximizeBox = false;
            this._form.MinimizeBox = false;
            this._form.Name = "frmImportDb";
            this._form.Text = MELDADEX.APP.Resources.CentralResource.LBL_IMPORT_DATABASE_WIZARD;
            // The import is started from Load rather than here, so it begins when the form is
            // first shown and not while controls are still being built.
            this._form.Load += new System.EventHandler(this._form_Load);
            // ResumeLayout(false) lifts the suspension without an immediate layout; PerformLayout
            // then lays out the tab page once.
            this.ultraTabPageControl5.ResumeLayout(false);
            this.ultraTabPageControl5.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tab)).EndInit();
            this.tab.ResumeLayout(false);
            this.ultraTabSharedControlsPage1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.txtSummary)).EndInit();
            this.pnlHeader.ClientArea.ResumeLayout(false);
            this.pnlHeader.ResumeLayout(false);
            this._form.ResumeLayout(false);
        }

        /// <summary>
        /// Handler for the Finish button.
        /// </summary>
        private void onOk_Clicked(object sender, EventArgs e)
        {
            this._form.Close();
        }

        /// <summary>
        /// Turns on the wait cursor before the import starts; it stays on until the controller
        /// calls ImportFinished.
        /// </summary>
        private async void _form_Load(object sender, EventArgs e)
        {
            _form.UseWaitCursor = true;

            this._controller.StartImport(this.centralConnectionString, this.storeConnectionString);
        }

        #region IImportStoreDatabaseViewModel Members

        /// <summary>
        /// Fills the progress bar, appends either the failure text or an uppercase success line,
        /// writes the full status text to a log file and scrolls to the last line.
        /// </summary>
        void IImportStoreDatabaseViewModel.ImportFinished(string importFailResult)
        {
            this.ultraProgressBar1.Value = 100;
            // An empty string counts as success; a null argument throws on Length, so the
            // controller must pass an empty string when nothing failed.
            if(importFailResult.Length>0)
                this.txtImportStatus.Text += string.Format("\r\n{0}", importFailResult);
            else
                this.txtImportStatus.Text += "\r\n\nDatabase was successfully imported.".ToUpper();
            // The name carries only the current date as month-day-year, so each import on the same
            // day is given the same log file name.
            string logFileName = "ImportResult " + DateTime.Now.ToString("MM-dd-yyyy") + ".log";
            // The string returned by LogHelper.LogImportResultToFile is handed to Process.Start,
            // which starts whatever it names.
            System.Diagnostics.Process.Start(LogHelper.LogImportResultToFile(this.txtImportStatus.Text, logFileName));
            // Puts the caret just past the last '\r': for "abc\r\ndef" LastIndexOf gives 3 and the
            // caret goes to 4, so ScrollToCaret brings the last line into view; with no CRLF, -1 +
            // 1 puts it at 0.
            this.txtImportStatus.SelectionStart = this.txtImportStatus.Text.LastIndexOf("\r\n") + 1;
            this.txtImportStatus.ScrollToCaret();
            _form.UseWaitCursor = false;
        }

        /// <summary>
        /// Sets the bar to the given progress, then turns the status object into a status line,
        /// either added at the end or replacing an earlier line.
        /// </summary>
        void IImportStoreDatabaseViewModel.UpdateImportStatus(int progress, object status)
        {
            this.ultraProgressBar1.Value = progress;
            // The as-cast yields null for anything that is not exactly Tuple<string, short>; a
            // Tuple<string, int>, for example, takes the plain-text branch below.
            Tuple<string, short> importProgress = status as Tuple<string, short>;
            if (importProgress != null)
            {
                switch (importProgress.Item2)
                {
                    // Code 0 opens a pending line for the item, which codes 1 to 3 later rewrite.
                    case 0:
                        this.txtImportStatus.Text += string.Format("\r\nProcessing {0}...", importProgress.Item1);
                        break;
                    // Replace swaps every pending "Processing X..." line for X, e.g.
                    // "\r\nProcessing Orders..." becomes "\r\nImporting Orders finished."; if no
                    // such line exists, the text is left unchanged.
                    case 1:
                        this.txtImportStatus.Text = this.txtImportStatus.Text.Replace(string.Format("\r\nProcessing {0}...", importProgress.Item1), string.Format("\r\nImporting {0} finished.", importProgress.Item1));
                        break;
                    case 2:
                        this.txtImportStatus.Text = this.txtImportStatus.Text.Replace(string.Format("\r\nProcessing {0}...", importProgress.Item1), string.Format("\r\nImporting {0} failed.", importProgress.Item1));
                        break;
                    // Rewrites the pending line as a truncation result instead of an import
                    // result.
                    case 3:
                        this.txtImportStatus.Text = this.txtImportStatus.Text.Replace(string.Format("\r\nProcessing {0}...", importProgress.Item1), string.Format("\r\nTruncating {0} finished.", importProgress.Item1));
                        break;
                    // Code 99 appends the message text as it stands, with no prefix.
                    case 99:
                        this.txtImportStatus.Text += string.Format("\r\n{0}", importProgress.Item1);
                        break;
                    // Other codes append the tuple itself, which Tuple.ToString renders as
                    // "(Orders, 5)".
                    default:
                        this.txtImportStatus.Text += string.Format("\r\n{0}", status);
                        break;
                }
            }
            else
            {
                // Convert.ToString turns a null status into an empty string, so a null still adds
                // an empty line.
                this.txtImportStatus.Text += string.Format("\r\n{0}", Convert.ToString(status));
            }
            
            // Same caret step as in ImportFinished, keeping the newest line in view after every
            // update.
            this.txtImportStatus.SelectionStart = this.txtImportStatus.Text.LastIndexOf("\r\n") + 1;
            this.txtImportStatus.ScrollToCaret();            
        }

        #endregion


        /// <summary>
        /// For a form shown with ShowDialog, setting DialogResult to OK closes it and makes
        /// ShowDialog return OK.
        /// </summary>
        void IImportStoreDatabaseViewModel.CloseWizard()
        {
            this._form.DialogResult = DialogResult.OK;
        }


        /// <summary>
        /// Replaces the summary text instead of adding to it, so only the last summary sent is
        /// kept.
        /// </summary>
        void IImportStoreDatabaseViewModel.SetImportSummary(string summaryText)
        {
            this.txtSummary.Text = summaryText;
        }
    }
}
