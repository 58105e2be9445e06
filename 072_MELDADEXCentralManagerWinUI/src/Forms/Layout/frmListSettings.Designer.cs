namespace MELDADEX.Central.Manager.WinUI.Forms.Layout
{
	partial class frmListSettings
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);

		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			Infragistics.Win.UltraWinTabControl.UltraTab ultraTab1 = new Infragistics.Win.UltraWinTabControl.UltraTab();
			Infragistics.Win.UltraWinTabControl.UltraTab ultraTab2 = new Infragistics.Win.UltraWinTabControl.UltraTab();
			Infragistics.Win.UltraWinTabControl.UltraTab ultraTab3 = new Infragistics.Win.UltraWinTabControl.UltraTab();
			Infragistics.Win.UltraWinTabControl.UltraTab ultraTab4 = new Infragistics.Win.UltraWinTabControl.UltraTab();
			this.ultraTPC1 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
			this.lblAutoFit = new System.Windows.Forms.Label();
			this.cmbAutoFit = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
			this.chkFixRows = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
			this.chkFixHeaders = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
			this.chkSummaries = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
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
			this.chkForceFilter = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
			this.chkMaxRecord = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
			this.lblMaxRecord = new System.Windows.Forms.Label();
			this.numMaxRecord = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
			this.ultraTabPageControl2 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
			this.lblPrintPages = new System.Windows.Forms.Label();
			this.numPrintPages = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
			this.chkPrintPortrait = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
			this.pnlBody = new System.Windows.Forms.Panel();
			this.cmdOK = new Infragistics.Win.Misc.UltraButton();
			this.cmdCancel = new Infragistics.Win.Misc.UltraButton();
			this.ultraTC = new Infragistics.Win.UltraWinTabControl.UltraTabControl();
			this.ultraTabSharedControlsPage1 = new Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage();
			this.ultraTPC1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.cmbAutoFit)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.chkFixRows)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.chkFixHeaders)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.chkSummaries)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.chkGroupBy)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.chkFiltering)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.chkSearchBox)).BeginInit();
			this.ultraTPC2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.cmbFixRows)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cmbFixHeaders)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cmbSummaries)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cmbGroupBy)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cmbFiltering)).BeginInit();
			this.ultraTabPageControl1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.chkForceFilter)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.chkMaxRecord)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numMaxRecord)).BeginInit();
			this.ultraTabPageControl2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numPrintPages)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.chkPrintPortrait)).BeginInit();
			this.pnlBody.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.ultraTC)).BeginInit();
			this.ultraTC.SuspendLayout();
			this.SuspendLayout();
			// 
			// ultraTPC1
			// 
			this.ultraTPC1.Controls.Add(this.lblAutoFit);
			this.ultraTPC1.Controls.Add(this.cmbAutoFit);
			this.ultraTPC1.Controls.Add(this.chkFixRows);
			this.ultraTPC1.Controls.Add(this.chkFixHeaders);
			this.ultraTPC1.Controls.Add(this.chkSummaries);
			this.ultraTPC1.Controls.Add(this.chkGroupBy);
			this.ultraTPC1.Controls.Add(this.chkFiltering);
			this.ultraTPC1.Controls.Add(this.chkSearchBox);
			this.ultraTPC1.Location = new System.Drawing.Point(1, 23);
			this.ultraTPC1.Name = "ultraTPC1";
			this.ultraTPC1.Size = new System.Drawing.Size(281, 157);
			// 
			// lblAutoFit
			// 
			this.lblAutoFit.BackColor = System.Drawing.Color.Transparent;
			this.lblAutoFit.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.lblAutoFit.Location = new System.Drawing.Point(6, 12);
			this.lblAutoFit.Name = "lblAutoFit";
			this.lblAutoFit.Size = new System.Drawing.Size(133, 13);
			this.lblAutoFit.TabIndex = 0;
			this.lblAutoFit.Text = "Auto Fit";
			// 
			// cmbAutoFit
			// 
			this.cmbAutoFit.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
			this.cmbAutoFit.Location = new System.Drawing.Point(145, 8);
			this.cmbAutoFit.Name = "cmbAutoFit";
			this.cmbAutoFit.Size = new System.Drawing.Size(130, 21);
			this.cmbAutoFit.TabIndex = 0;
			// 
			// chkFixRows
			// 
			this.chkFixRows.BackColor = System.Drawing.Color.Transparent;
			this.chkFixRows.BackColorInternal = System.Drawing.Color.Transparent;
			this.chkFixRows.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.chkFixRows.Location = new System.Drawing.Point(6, 134);
			this.chkFixRows.Margin = new System.Windows.Forms.Padding(0);
			this.chkFixRows.Name = "chkFixRows";
			this.chkFixRows.Size = new System.Drawing.Size(152, 20);
			this.chkFixRows.TabIndex = 6;
			this.chkFixRows.Text = "Fixed Rows";
			// 
			// chkFixHeaders
			// 
			this.chkFixHeaders.BackColor = System.Drawing.Color.Transparent;
			this.chkFixHeaders.BackColorInternal = System.Drawing.Color.Transparent;
			this.chkFixHeaders.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.chkFixHeaders.Location = new System.Drawing.Point(6, 114);
			this.chkFixHeaders.Margin = new System.Windows.Forms.Padding(0);
			this.chkFixHeaders.Name = "chkFixHeaders";
			this.chkFixHeaders.Size = new System.Drawing.Size(152, 20);
			this.chkFixHeaders.TabIndex = 5;
			this.chkFixHeaders.Text = "Fixed Headers";
			// 
			// chkSummaries
			// 
			this.chkSummaries.BackColor = System.Drawing.Color.Transparent;
			this.chkSummaries.BackColorInternal = System.Drawing.Color.Transparent;
			this.chkSummaries.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.chkSummaries.Location = new System.Drawing.Point(6, 94);
			this.chkSummaries.Margin = new System.Windows.Forms.Padding(0);
			this.chkSummaries.Name = "chkSummaries";
			this.chkSummaries.Size = new System.Drawing.Size(152, 20);
			this.chkSummaries.TabIndex = 4;
			this.chkSummaries.Text = "Summaries";
			// 
			// chkGroupBy
			// 
			this.chkGroupBy.BackColor = System.Drawing.Color.Transparent;
			this.chkGroupBy.BackColorInternal = System.Drawing.Color.Transparent;
			this.chkGroupBy.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.chkGroupBy.Location = new System.Drawing.Point(6, 74);
			this.chkGroupBy.Margin = new System.Windows.Forms.Padding(0);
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
			this.chkFiltering.Location = new System.Drawing.Point(6, 54);
			this.chkFiltering.Margin = new System.Windows.Forms.Padding(0);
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
			this.chkSearchBox.Location = new System.Drawing.Point(6, 34);
			this.chkSearchBox.Margin = new System.Windows.Forms.Padding(0);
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
			this.lblFixRows.TabIndex = 8;
			this.lblFixRows.Text = "Fixed Rows";
			// 
			// lblFixHeaders
			// 
			this.lblFixHeaders.BackColor = System.Drawing.Color.Transparent;
			this.lblFixHeaders.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.lblFixHeaders.Location = new System.Drawing.Point(6, 93);
			this.lblFixHeaders.Name = "lblFixHeaders";
			this.lblFixHeaders.Size = new System.Drawing.Size(133, 13);
			this.lblFixHeaders.TabIndex = 6;
			this.lblFixHeaders.Text = "Fixed Headers";
			// 
			// lblSummaries
			// 
			this.lblSummaries.BackColor = System.Drawing.Color.Transparent;
			this.lblSummaries.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.lblSummaries.Location = new System.Drawing.Point(6, 66);
			this.lblSummaries.Name = "lblSummaries";
			this.lblSummaries.Size = new System.Drawing.Size(133, 13);
			this.lblSummaries.TabIndex = 4;
			this.lblSummaries.Text = "Summaries";
			// 
			// lblGroupBy
			// 
			this.lblGroupBy.BackColor = System.Drawing.Color.Transparent;
			this.lblGroupBy.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.lblGroupBy.Location = new System.Drawing.Point(6, 39);
			this.lblGroupBy.Name = "lblGroupBy";
			this.lblGroupBy.Size = new System.Drawing.Size(133, 13);
			this.lblGroupBy.TabIndex = 2;
			this.lblGroupBy.Text = "Group By";
			// 
			// lblFiltering
			// 
			this.lblFiltering.BackColor = System.Drawing.Color.Transparent;
			this.lblFiltering.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.lblFiltering.Location = new System.Drawing.Point(6, 12);
			this.lblFiltering.Name = "lblFiltering";
			this.lblFiltering.Size = new System.Drawing.Size(133, 13);
			this.lblFiltering.TabIndex = 0;
			this.lblFiltering.Text = "Filtering";
			// 
			// cmbFixRows
			// 
			this.cmbFixRows.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
			this.cmbFixRows.Location = new System.Drawing.Point(145, 116);
			this.cmbFixRows.Name = "cmbFixRows";
			this.cmbFixRows.Size = new System.Drawing.Size(130, 21);
			this.cmbFixRows.TabIndex = 4;
			// 
			// cmbFixHeaders
			// 
			this.cmbFixHeaders.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
			this.cmbFixHeaders.Location = new System.Drawing.Point(145, 89);
			this.cmbFixHeaders.Name = "cmbFixHeaders";
			this.cmbFixHeaders.Size = new System.Drawing.Size(130, 21);
			this.cmbFixHeaders.TabIndex = 3;
			// 
			// cmbSummaries
			// 
			this.cmbSummaries.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
			this.cmbSummaries.Location = new System.Drawing.Point(145, 62);
			this.cmbSummaries.Name = "cmbSummaries";
			this.cmbSummaries.Size = new System.Drawing.Size(130, 21);
			this.cmbSummaries.TabIndex = 2;
			// 
			// cmbGroupBy
			// 
			this.cmbGroupBy.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
			this.cmbGroupBy.Location = new System.Drawing.Point(145, 35);
			this.cmbGroupBy.Name = "cmbGroupBy";
			this.cmbGroupBy.Size = new System.Drawing.Size(130, 21);
			this.cmbGroupBy.TabIndex = 1;
			// 
			// cmbFiltering
			// 
			this.cmbFiltering.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
			this.cmbFiltering.Location = new System.Drawing.Point(145, 8);
			this.cmbFiltering.Name = "cmbFiltering";
			this.cmbFiltering.Size = new System.Drawing.Size(130, 21);
			this.cmbFiltering.TabIndex = 0;
			// 
			// ultraTabPageControl1
			// 
			this.ultraTabPageControl1.Controls.Add(this.chkForceFilter);
			this.ultraTabPageControl1.Controls.Add(this.chkMaxRecord);
			this.ultraTabPageControl1.Controls.Add(this.lblMaxRecord);
			this.ultraTabPageControl1.Controls.Add(this.numMaxRecord);
			this.ultraTabPageControl1.Location = new System.Drawing.Point(-10000, -10000);
			this.ultraTabPageControl1.Name = "ultraTabPageControl1";
			this.ultraTabPageControl1.Size = new System.Drawing.Size(281, 157);
			// 
			// chkForceFilter
			// 
			this.chkForceFilter.BackColor = System.Drawing.Color.Transparent;
			this.chkForceFilter.BackColorInternal = System.Drawing.Color.Transparent;
			this.chkForceFilter.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.chkForceFilter.Location = new System.Drawing.Point(6, 63);
			this.chkForceFilter.Margin = new System.Windows.Forms.Padding(0);
			this.chkForceFilter.Name = "chkForceFilter";
			this.chkForceFilter.Size = new System.Drawing.Size(152, 20);
			this.chkForceFilter.TabIndex = 2;
			this.chkForceFilter.Text = "Enforce Filters";
			// 
			// chkMaxRecord
			// 
			this.chkMaxRecord.BackColor = System.Drawing.Color.Transparent;
			this.chkMaxRecord.BackColorInternal = System.Drawing.Color.Transparent;
			this.chkMaxRecord.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.chkMaxRecord.Location = new System.Drawing.Point(6, 7);
			this.chkMaxRecord.Margin = new System.Windows.Forms.Padding(0);
			this.chkMaxRecord.Name = "chkMaxRecord";
			this.chkMaxRecord.Size = new System.Drawing.Size(152, 20);
			this.chkMaxRecord.TabIndex = 0;
			this.chkMaxRecord.Text = "Custom Max. Records";
			this.chkMaxRecord.CheckedChanged += new System.EventHandler(this.chkMaxRecord_CheckedChanged);
			// 
			// lblMaxRecord
			// 
			this.lblMaxRecord.BackColor = System.Drawing.Color.Transparent;
			this.lblMaxRecord.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.lblMaxRecord.Location = new System.Drawing.Point(6, 34);
			this.lblMaxRecord.Name = "lblMaxRecord";
			this.lblMaxRecord.Size = new System.Drawing.Size(133, 13);
			this.lblMaxRecord.TabIndex = 1;
			this.lblMaxRecord.Text = "Max. Records";
			// 
			// numMaxRecord
			// 
			this.numMaxRecord.Enabled = false;
			this.numMaxRecord.Location = new System.Drawing.Point(145, 30);
			this.numMaxRecord.MaskDisplayMode = Infragistics.Win.UltraWinMaskedEdit.MaskMode.IncludeLiterals;
			this.numMaxRecord.MaxValue = 100000;
			this.numMaxRecord.MinValue = 0;
			this.numMaxRecord.Name = "numMaxRecord";
			this.numMaxRecord.Size = new System.Drawing.Size(80, 21);
			this.numMaxRecord.TabIndex = 1;
			// 
			// ultraTabPageControl2
			// 
			this.ultraTabPageControl2.Controls.Add(this.lblPrintPages);
			this.ultraTabPageControl2.Controls.Add(this.numPrintPages);
			this.ultraTabPageControl2.Controls.Add(this.chkPrintPortrait);
			this.ultraTabPageControl2.Location = new System.Drawing.Point(-10000, -10000);
			this.ultraTabPageControl2.Name = "ultraTabPageControl2";
			this.ultraTabPageControl2.Size = new System.Drawing.Size(281, 157);
			// 
			// lblPrintPages
			// 
			this.lblPrintPages.BackColor = System.Drawing.Color.Transparent;
			this.lblPrintPages.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.lblPrintPages.Location = new System.Drawing.Point(6, 34);
			this.lblPrintPages.Name = "lblPrintPages";
			this.lblPrintPages.Size = new System.Drawing.Size(133, 13);
			this.lblPrintPages.TabIndex = 1;
			this.lblPrintPages.Text = "Pages to Fit";
			// 
			// numPrintPages
			// 
			this.numPrintPages.Location = new System.Drawing.Point(145, 30);
			this.numPrintPages.MaskDisplayMode = Infragistics.Win.UltraWinMaskedEdit.MaskMode.IncludeLiterals;
			this.numPrintPages.MaxValue = 100000;
			this.numPrintPages.MinValue = 0;
			this.numPrintPages.Name = "numPrintPages";
			this.numPrintPages.Size = new System.Drawing.Size(80, 21);
			this.numPrintPages.TabIndex = 1;
			// 
			// chkPrintPortrait
			// 
			this.chkPrintPortrait.BackColor = System.Drawing.Color.Transparent;
			this.chkPrintPortrait.BackColorInternal = System.Drawing.Color.Transparent;
			this.chkPrintPortrait.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.chkPrintPortrait.Location = new System.Drawing.Point(6, 7);
			this.chkPrintPortrait.Margin = new System.Windows.Forms.Padding(0);
			this.chkPrintPortrait.Name = "chkPrintPortrait";
			this.chkPrintPortrait.Size = new System.Drawing.Size(152, 20);
			this.chkPrintPortrait.TabIndex = 0;
			this.chkPrintPortrait.Text = "Portrait Orientation";
			// 
			// pnlBody
			// 
			this.pnlBody.Controls.Add(this.cmdOK);
			this.pnlBody.Controls.Add(this.cmdCancel);
			this.pnlBody.Controls.Add(this.ultraTC);
			this.pnlBody.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pnlBody.Location = new System.Drawing.Point(0, 0);
			this.pnlBody.Name = "pnlBody";
			this.pnlBody.Size = new System.Drawing.Size(292, 216);
			this.pnlBody.TabIndex = 0;
			// 
			// cmdOK
			// 
			this.cmdOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.cmdOK.Location = new System.Drawing.Point(130, 190);
			this.cmdOK.Name = "cmdOK";
			this.cmdOK.Size = new System.Drawing.Size(75, 23);
			this.cmdOK.TabIndex = 0;
			this.cmdOK.Text = "OK";
			this.cmdOK.Click += new System.EventHandler(this.cmdOK_Click);
			// 
			// cmdCancel
			// 
			this.cmdCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cmdCancel.Location = new System.Drawing.Point(211, 190);
			this.cmdCancel.Name = "cmdCancel";
			this.cmdCancel.Size = new System.Drawing.Size(75, 23);
			this.cmdCancel.TabIndex = 1;
			this.cmdCancel.Text = "Cancel";
			// 
			// ultraTC
			// 
			this.ultraTC.Controls.Add(this.ultraTabSharedControlsPage1);
			this.ultraTC.Controls.Add(this.ultraTPC1);
			this.ultraTC.Controls.Add(this.ultraTPC2);
			this.ultraTC.Controls.Add(this.ultraTabPageControl1);
			this.ultraTC.Controls.Add(this.ultraTabPageControl2);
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
			ultraTab3.Text = "Record Limit";
			ultraTab4.Key = "PRINT";
			ultraTab4.TabPage = this.ultraTabPageControl2;
			ultraTab4.Text = "Printing";
			this.ultraTC.Tabs.AddRange(new Infragistics.Win.UltraWinTabControl.UltraTab[] {
            ultraTab1,
            ultraTab2,
            ultraTab3,
            ultraTab4});
			// 
			// ultraTabSharedControlsPage1
			// 
			this.ultraTabSharedControlsPage1.Location = new System.Drawing.Point(-10000, -10000);
			this.ultraTabSharedControlsPage1.Name = "ultraTabSharedControlsPage1";
			this.ultraTabSharedControlsPage1.Size = new System.Drawing.Size(281, 157);
			// 
			// frmListSettings
			// 
			this.AcceptButton = this.cmdOK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.cmdCancel;
			this.ClientSize = new System.Drawing.Size(292, 216);
			this.Controls.Add(this.pnlBody);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmListSettings";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "List Settings";
			this.ultraTPC1.ResumeLayout(false);
			this.ultraTPC1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.cmbAutoFit)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chkFixRows)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chkFixHeaders)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chkSummaries)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chkGroupBy)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chkFiltering)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chkSearchBox)).EndInit();
			this.ultraTPC2.ResumeLayout(false);
			this.ultraTPC2.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.cmbFixRows)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cmbFixHeaders)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cmbSummaries)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cmbGroupBy)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cmbFiltering)).EndInit();
			this.ultraTabPageControl1.ResumeLayout(false);
			this.ultraTabPageControl1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.chkForceFilter)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chkMaxRecord)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numMaxRecord)).EndInit();
			this.ultraTabPageControl2.ResumeLayout(false);
			this.ultraTabPageControl2.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.numPrintPages)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chkPrintPortrait)).EndInit();
			this.pnlBody.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.ultraTC)).EndInit();
			this.ultraTC.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		#endregion

		private System.Windows.Forms.Panel pnlBody;
		private Infragistics.Win.UltraWinTabControl.UltraTabControl ultraTC;
		private Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage ultraTabSharedControlsPage1;
		private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTPC1;
		private System.Windows.Forms.Label lblAutoFit;
		private Infragistics.Win.UltraWinEditors.UltraComboEditor cmbAutoFit;
		private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkFixRows;
		private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkFixHeaders;
		private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkSummaries;
		private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkGroupBy;
		private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkFiltering;
		private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkSearchBox;
		private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTPC2;
		private System.Windows.Forms.Label lblFixRows;
		private System.Windows.Forms.Label lblFixHeaders;
		private System.Windows.Forms.Label lblSummaries;
		private System.Windows.Forms.Label lblGroupBy;
		private System.Windows.Forms.Label lblFiltering;
		private Infragistics.Win.UltraWinEditors.UltraComboEditor cmbFixRows;
		private Infragistics.Win.UltraWinEditors.UltraComboEditor cmbFixHeaders;
		private Infragistics.Win.UltraWinEditors.UltraComboEditor cmbSummaries;
		private Infragistics.Win.UltraWinEditors.UltraComboEditor cmbGroupBy;
		private Infragistics.Win.UltraWinEditors.UltraComboEditor cmbFiltering;
		private Infragistics.Win.Misc.UltraButton cmdOK;
		private Infragistics.Win.Misc.UltraButton cmdCancel;
		private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl1;
		private Infragistics.Win.UltraWinEditors.UltraNumericEditor numMaxRecord;
		private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkForceFilter;
		private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkMaxRecord;
		private System.Windows.Forms.Label lblMaxRecord;
		private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl2;
		private System.Windows.Forms.Label lblPrintPages;
		private Infragistics.Win.UltraWinEditors.UltraNumericEditor numPrintPages;
		private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkPrintPortrait;
	}
}
