namespace MELDADEX.APP.Forms
{
    partial class frmListSetting2
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab1 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab2 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab3 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            this.ultraTPC1 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.chkGroupBy = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.chkFiltering = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.chkSearchBox = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.ultraTPC2 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.lblFixRows = new System.Windows.Forms.Label();
            this.lblFixHeaders = new System.Windows.Forms.Label();
            this.lblSummaries = new System.Windows.Forms.Label();
            this.lblGroupBy = new System.Windows.Forms.Label();
            this.lblFiltering = new System.Windows.Forms.Label();
            this.cmbFixRows = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
            this.cmbFixHeaders = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
            this.cmbSummaries = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
            this.cmbGroupBy = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
            this.cmbFiltering = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
            this.ultraTabPageControl1 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.lblMaxRecord = new System.Windows.Forms.Label();
            this.numMaxRecord = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            this.ultraTC = new Infragistics.Win.UltraWinTabControl.UltraTabControl();
            this.ultraTabSharedControlsPage1 = new Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage();
            this.cmdOK = new Infragistics.Win.Misc.UltraButton();
            this.cmdCancel = new Infragistics.Win.Misc.UltraButton();
            this.ultraTabControl1 = new Infragistics.Win.UltraWinTabControl.UltraTabControl();
            this.ultraTabSharedControlsPage2 = new Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage();
            this.ultraTPC1.SuspendLayout();
            this.ultraTPC2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cmbFixRows)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbFixHeaders)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbSummaries)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbGroupBy)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbFiltering)).BeginInit();
            this.ultraTabPageControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numMaxRecord)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraTC)).BeginInit();
            this.ultraTC.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraTabControl1)).BeginInit();
            this.SuspendLayout();
            // 
            // ultraTPC1
            // 
            this.ultraTPC1.Controls.Add(this.chkGroupBy);
            this.ultraTPC1.Controls.Add(this.chkFiltering);
            this.ultraTPC1.Controls.Add(this.chkSearchBox);
            this.ultraTPC1.Location = new System.Drawing.Point(1, 23);
            this.ultraTPC1.Name = "ultraTPC1";
            this.ultraTPC1.Size = new System.Drawing.Size(281, 157);
            // 
            // chkGroupBy
            // 
            this.chkGroupBy.BackColor = System.Drawing.Color.Transparent;
            this.chkGroupBy.BackColorInternal = System.Drawing.Color.Transparent;
            this.chkGroupBy.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.chkGroupBy.Location = new System.Drawing.Point(6, 60);
            this.chkGroupBy.Name = "chkGroupBy";
            this.chkGroupBy.Size = new System.Drawing.Size(152, 20);
            this.chkGroupBy.TabIndex = 3;
            this.chkGroupBy.Text = "Group By";
            // 
            // chkFiltering
            // 
            this.chkFiltering.BackColor = System.Drawing.Color.Transparent;
            this.chkFiltering.BackColorInternal = System.Drawing.Color.Transparent;
            this.chkFiltering.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.chkFiltering.Location = new System.Drawing.Point(6, 34);
            this.chkFiltering.Name = "chkFiltering";
            this.chkFiltering.Size = new System.Drawing.Size(152, 20);
            this.chkFiltering.TabIndex = 2;
            this.chkFiltering.Text = "Filtering";
            // 
            // chkSearchBox
            // 
            this.chkSearchBox.BackColor = System.Drawing.Color.Transparent;
            this.chkSearchBox.BackColorInternal = System.Drawing.Color.Transparent;
            this.chkSearchBox.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.chkSearchBox.Location = new System.Drawing.Point(6, 8);
            this.chkSearchBox.Name = "chkSearchBox";
            this.chkSearchBox.Size = new System.Drawing.Size(152, 20);
            this.chkSearchBox.TabIndex = 1;
            this.chkSearchBox.Text = "Search Box";
            // 
            // ultraTPC2
            // 
            this.ultraTPC2.Controls.Add(this.lblFixRows);
            this.ultraTPC2.Controls.Add(this.lblFixHeaders);
            this.ultraTPC2.Controls.Add(this.lblSummaries);
            this.ultraTPC2.Controls.Add(this.lblGroupBy);
            this.ultraTPC2.Controls.Add(this.lblFiltering);
            this.ultraTPC2.Controls.Add(this.cmbFixRows);
            this.ultraTPC2.Controls.Add(this.cmbFixHeaders);
            this.ultraTPC2.Controls.Add(this.cmbSummaries);
            this.ultraTPC2.Controls.Add(this.cmbGroupBy);
            this.ultraTPC2.Controls.Add(this.cmbFiltering);
            this.ultraTPC2.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTPC2.Name = "ultraTPC2";
            this.ultraTPC2.Size = new System.Drawing.Size(281, 157);
            // 
            // lblFixRows
            // 
            this.lblFixRows.BackColor = System.Drawing.Color.Transparent;
            this.lblFixRows.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblFixRows.Location = new System.Drawing.Point(6, 120);
            this.lblFixRows.Name = "lblFixRows";
            this.lblFixRows.Size = new System.Drawing.Size(133, 13);
            this.lblFixRows.TabIndex = 21;
            this.lblFixRows.Text = "Fixed Rows";
            // 
            // lblFixHeaders
            // 
            this.lblFixHeaders.BackColor = System.Drawing.Color.Transparent;
            this.lblFixHeaders.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblFixHeaders.Location = new System.Drawing.Point(6, 93);
            this.lblFixHeaders.Name = "lblFixHeaders";
            this.lblFixHeaders.Size = new System.Drawing.Size(133, 13);
            this.lblFixHeaders.TabIndex = 20;
            this.lblFixHeaders.Text = "Fixed Headers";
            // 
            // lblSummaries
            // 
            this.lblSummaries.BackColor = System.Drawing.Color.Transparent;
            this.lblSummaries.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblSummaries.Location = new System.Drawing.Point(6, 66);
            this.lblSummaries.Name = "lblSummaries";
            this.lblSummaries.Size = new System.Drawing.Size(133, 13);
            this.lblSummaries.TabIndex = 19;
            this.lblSummaries.Text = "Summaries";
            // 
            // lblGroupBy
            // 
            this.lblGroupBy.BackColor = System.Drawing.Color.Transparent;
            this.lblGroupBy.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblGroupBy.Location = new System.Drawing.Point(6, 39);
            this.lblGroupBy.Name = "lblGroupBy";
            this.lblGroupBy.Size = new System.Drawing.Size(133, 13);
            this.lblGroupBy.TabIndex = 18;
            this.lblGroupBy.Text = "Group By";
            // 
            // lblFiltering
            // 
            this.lblFiltering.BackColor = System.Drawing.Color.Transparent;
            this.lblFiltering.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblFiltering.Location = new System.Drawing.Point(6, 12);
            this.lblFiltering.Name = "lblFiltering";
            this.lblFiltering.Size = new System.Drawing.Size(133, 13);
            this.lblFiltering.TabIndex = 17;
            this.lblFiltering.Text = "Filtering";
            // 
            // cmbFixRows
            // 
            this.cmbFixRows.DropDownStyle = Infragistics.Win.DropDownStyle.DropDown;
            this.cmbFixRows.Location = new System.Drawing.Point(145, 116);
            this.cmbFixRows.Name = "cmbFixRows";
            this.cmbFixRows.Size = new System.Drawing.Size(130, 21);
            this.cmbFixRows.TabIndex = 4;
            // 
            // cmbFixHeaders
            // 
            this.cmbFixHeaders.DropDownStyle = Infragistics.Win.DropDownStyle.DropDown;
            this.cmbFixHeaders.Location = new System.Drawing.Point(145, 89);
            this.cmbFixHeaders.Name = "cmbFixHeaders";
            this.cmbFixHeaders.Size = new System.Drawing.Size(130, 21);
            this.cmbFixHeaders.TabIndex = 3;
            // 
            // cmbSummaries
            // 
            this.cmbSummaries.DropDownStyle = Infragistics.Win.DropDownStyle.DropDown;
            this.cmbSummaries.Location = new System.Drawing.Point(145, 62);
            this.cmbSummaries.Name = "cmbSummaries";
            this.cmbSummaries.Size = new System.Drawing.Size(130, 21);
            this.cmbSummaries.TabIndex = 2;
            // 
            // cmbGroupBy
            // 
            this.cmbGroupBy.DropDownStyle = Infragistics.Win.DropDownStyle.DropDown;
            this.cmbGroupBy.Location = new System.Drawing.Point(145, 35);
            this.cmbGroupBy.Name = "cmbGroupBy";
            this.cmbGroupBy.Size = new System.Drawing.Size(130, 21);
            this.cmbGroupBy.TabIndex = 1;
            // 
            // cmbFiltering
            // 
            this.cmbFiltering.DropDownStyle = Infragistics.Win.DropDownStyle.DropDown;
            this.cmbFiltering.Location = new System.Drawing.Point(145, 8);
            this.cmbFiltering.Name = "cmbFiltering";
            this.cmbFiltering.Size = new System.Drawing.Size(130, 21);
            this.cmbFiltering.TabIndex = 0;
            // 
            // ultraTabPageControl1
            // 
            this.ultraTabPageControl1.Controls.Add(this.lblMaxRecord);
            this.ultraTabPageControl1.Controls.Add(this.numMaxRecord);
            this.ultraTabPageControl1.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabPageControl1.Name = "ultraTabPageControl1";
            this.ultraTabPageControl1.Size = new System.Drawing.Size(281, 157);
            // 
            // lblMaxRecord
            // 
            this.lblMaxRecord.BackColor = System.Drawing.Color.Transparent;
            this.lblMaxRecord.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblMaxRecord.Location = new System.Drawing.Point(6, 12);
            this.lblMaxRecord.Name = "lblMaxRecord";
            this.lblMaxRecord.Size = new System.Drawing.Size(133, 13);
            this.lblMaxRecord.TabIndex = 20;
            this.lblMaxRecord.Text = "Max. Records";
            // 
            // numMaxRecord
            // 
            this.numMaxRecord.Location = new System.Drawing.Point(145, 8);
            this.numMaxRecord.MaskDisplayMode = Infragistics.Win.UltraWinMaskedEdit.MaskMode.IncludeLiterals;
            this.numMaxRecord.MaxValue = 100000;
            this.numMaxRecord.MinValue = 0;
            this.numMaxRecord.Name = "numMaxRecord";
            this.numMaxRecord.Size = new System.Drawing.Size(80, 21);
            this.numMaxRecord.TabIndex = 0;
            // 
            // ultraTC
            // 
            this.ultraTC.Controls.Add(this.ultraTabSharedControlsPage1);
            this.ultraTC.Controls.Add(this.ultraTPC1);
            this.ultraTC.Controls.Add(this.ultraTPC2);
            this.ultraTC.Controls.Add(this.ultraTabPageControl1);
            this.ultraTC.Location = new System.Drawing.Point(4, 4);
            this.ultraTC.Margin = new System.Windows.Forms.Padding(0);
            this.ultraTC.Name = "ultraTC";
            this.ultraTC.SharedControlsPage = this.ultraTabSharedControlsPage1;
            this.ultraTC.Size = new System.Drawing.Size(285, 183);
            this.ultraTC.TabIndex = 2;
            ultraTab1.Key = "LIST";
            ultraTab1.TabPage = this.ultraTPC1;
            ultraTab1.Text = "List";
            ultraTab2.Key = "BAND";
            ultraTab2.TabPage = this.ultraTPC2;
            ultraTab2.Text = "MultiBand";
            ultraTab3.Key = "SIZE";
            ultraTab3.TabPage = this.ultraTabPageControl1;
            ultraTab3.Text = "Rec. Limit";
            this.ultraTC.Tabs.AddRange(new Infragistics.Win.UltraWinTabControl.UltraTab[] {
            ultraTab1,
            ultraTab2,
            ultraTab3});
            // 
            // ultraTabSharedControlsPage1
            // 
            this.ultraTabSharedControlsPage1.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabSharedControlsPage1.Name = "ultraTabSharedControlsPage1";
            this.ultraTabSharedControlsPage1.Size = new System.Drawing.Size(281, 157);
            // 
            // cmdOK
            // 
            this.cmdOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.cmdOK.Location = new System.Drawing.Point(130, 190);
            this.cmdOK.Name = "cmdOK";
            this.cmdOK.Size = new System.Drawing.Size(75, 23);
            this.cmdOK.TabIndex = 1;
            this.cmdOK.Text = "OK";
            // 
            // cmdCancel
            // 
            this.cmdCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cmdCancel.Location = new System.Drawing.Point(211, 190);
            this.cmdCancel.Name = "cmdCancel";
            this.cmdCancel.Size = new System.Drawing.Size(75, 23);
            this.cmdCancel.TabIndex = 0;
            this.cmdCancel.Text = "Cancel";
            // 
            // ultraTabControl1
            // 
            this.ultraTabControl1.Location = new System.Drawing.Point(0, 0);
            this.ultraTabControl1.Name = "ultraTabControl1";
            this.ultraTabControl1.SharedControlsPage = this.ultraTabSharedControlsPage2;
            this.ultraTabControl1.Size = new System.Drawing.Size(200, 100);
            this.ultraTabControl1.TabIndex = 0;
            // 
            // ultraTabSharedControlsPage2
            // 
            this.ultraTabSharedControlsPage2.Location = new System.Drawing.Point(1, 20);
            this.ultraTabSharedControlsPage2.Name = "ultraTabSharedControlsPage2";
            this.ultraTabSharedControlsPage2.Size = new System.Drawing.Size(196, 77);
            // 
            // frmListSetting2
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(292, 216);
            this.Controls.Add(this.cmdOK);
            this.Controls.Add(this.cmdCancel);
            this.Controls.Add(this.ultraTC);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmListSetting2";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Global List Settings";
            this.ultraTPC1.ResumeLayout(false);
            this.ultraTPC2.ResumeLayout(false);
            this.ultraTPC2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cmbFixRows)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbFixHeaders)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbSummaries)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbGroupBy)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbFiltering)).EndInit();
            this.ultraTabPageControl1.ResumeLayout(false);
            this.ultraTabPageControl1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numMaxRecord)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraTC)).EndInit();
            this.ultraTC.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ultraTabControl1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private Infragistics.Win.UltraWinTabControl.UltraTabControl ultraTC;
        private Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage ultraTabSharedControlsPage1;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTPC1;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTPC2;
        private Infragistics.Win.Misc.UltraButton cmdOK;
        private Infragistics.Win.Misc.UltraButton cmdCancel;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkSearchBox;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkFiltering;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkGroupBy;
        private Infragistics.Win.UltraWinEditors.UltraComboEditor cmbFiltering;
        private System.Windows.Forms.Label lblFiltering;
        private Infragistics.Win.UltraWinEditors.UltraComboEditor cmbFixRows;
        private Infragistics.Win.UltraWinEditors.UltraComboEditor cmbFixHeaders;
        private Infragistics.Win.UltraWinEditors.UltraComboEditor cmbSummaries;
        private Infragistics.Win.UltraWinEditors.UltraComboEditor cmbGroupBy;
        private System.Windows.Forms.Label lblFixRows;
        private System.Windows.Forms.Label lblFixHeaders;
        private System.Windows.Forms.Label lblSummaries;
        private System.Windows.Forms.Label lblGroupBy;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl1;
        private Infragistics.Win.UltraWinTabControl.UltraTabControl ultraTabControl1;
        private Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage ultraTabSharedControlsPage2;
        private System.Windows.Forms.Label lblMaxRecord;
        private Infragistics.Win.UltraWinEditors.UltraNumericEditor numMaxRecord;
    }
}
