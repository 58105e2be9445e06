namespace MELDADEX.Central.Manager.WinUI.Forms
{
    using System.Windows.Forms;
    using Infragistics.Win.Misc;
    using Infragistics.Win.UltraWinEditors;
    using Infragistics.Win.UltraWinGrid;
    using Infragistics.Win.UltraWinTabControl;
    using MELDADEX.APP.Resources;
    using MELDADEX.APP.Forms;
    using MELDADEX.Central.Manager.WinUI.UserControls;
    using ViewManagers;

    public class StoreGroupAssignWizardForm : Form
    {
        #region + Declarations +

        private UltraTabControl tabSGWizard;
        private UltraTabSharedControlsPage ultraTabSharedControlsPage1;
        private UltraTabPageControl ultraTabPageControl1;
        private UltraButton btnCancel;
        private UltraButton btnBack;
        private UltraButton btnNext;
        private EntityStoreGroupsUserControl _storeGroupControl;
        private UltraTabPageControl ultraTabPageControl2;
        private UltraComboEditor cmbEntityName;
        private UltraTabPageControl ultraTabPageControl3;
        private RrAdvFilter _advFilter;
        private UltraTabPageControl ultraTabPageControl4;
        private UltraGrid grdResult;
        private UltraLabel lblHeader2;
        private UltraLabel lblHeader1;
        private UltraPanel ultraPanel1;
        private System.ComponentModel.IContainer components;
        private UltraCheckEditor chkIncludeDependancies;
        private UltraLabel ultraLabel1;
        private UltraPanel pnlHeader;
        private StoreGroupAssignWizardViewManager ViewManager { get; } = IoC.ServiceFactory.Default.Resolve<StoreGroupAssignWizardViewManager>();

        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="StoreGroupAssignWizardForm"/> class.
        /// </summary>
        public StoreGroupAssignWizardForm()
        {
            ViewManager.InitializeComponent(this);
        }

        /// <summary>
        /// Initializes the component.
        /// </summary>
        private void InitializeComponent()
        {
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance14 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance15 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance16 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance17 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance18 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinTabControl.UltraTab destinationStoreGroup = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab entityToSync = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab applyFilter = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab assignSG = new Infragistics.Win.UltraWinTabControl.UltraTab();
            ultraTabPageControl1 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            _storeGroupControl = new EntityStoreGroupsUserControl();
            ultraTabPageControl2 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            cmbEntityName = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
            chkIncludeDependancies = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            ultraTabPageControl3 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            _advFilter = new RrAdvFilter();
            lblHeader2 = new Infragistics.Win.Misc.UltraLabel();
            lblHeader1 = new Infragistics.Win.Misc.UltraLabel();
            ultraLabel1 = new Infragistics.Win.Misc.UltraLabel();
            ultraTabPageControl4 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            grdResult = new Infragistics.Win.UltraWinGrid.UltraGrid();
            tabSGWizard = new Infragistics.Win.UltraWinTabControl.UltraTabControl();
            ultraTabSharedControlsPage1 = new Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage();
            btnNext = new Infragistics.Win.Misc.UltraButton();
            btnBack = new Infragistics.Win.Misc.UltraButton();
            btnCancel = new Infragistics.Win.Misc.UltraButton();
            ultraPanel1 = new Infragistics.Win.Misc.UltraPanel();
            pnlHeader = new Infragistics.Win.Misc.UltraPanel();

            ultraTabPageControl1.SuspendLayout();
            ultraTabPageControl2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(cmbEntityName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(chkIncludeDependancies)).BeginInit();
            ultraTabPageControl3.SuspendLayout();
            ultraTabPageControl4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(grdResult)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(tabSGWizard)).BeginInit();
            tabSGWizard.SuspendLayout();
            ultraTabSharedControlsPage1.SuspendLayout();
            ultraPanel1.ClientArea.SuspendLayout();
            ultraPanel1.SuspendLayout();
            pnlHeader.ClientArea.SuspendLayout();
            pnlHeader.SuspendLayout();
            SuspendLayout();
            // 
            // ultraTabPageControl1
            // 
            ultraTabPageControl1.Controls.Add(_storeGroupControl);
            ultraTabPageControl1.Location = new System.Drawing.Point(-10000, -10000);
            ultraTabPageControl1.Name = "ultraTabPageControl1";
            ultraTabPageControl1.Size = new System.Drawing.Size(780, 367);
            // 
            // _storeGroupControl
            // 
            _storeGroupControl.Location = new System.Drawing.Point(181, 72);
            _storeGroupControl.Name = "_storeGroupControl";
            _storeGroupControl.Size = new System.Drawing.Size(480, 271);
            _storeGroupControl.TabIndex = 0;
            // 
            // ultraTabPageControl2
            // 
            ultraTabPageControl2.Controls.Add(cmbEntityName);
            ultraTabPageControl2.Controls.Add(chkIncludeDependancies);
            ultraTabPageControl2.Location = new System.Drawing.Point(-10000, -10000);
            ultraTabPageControl2.Name = "ultraTabPageControl2";
            ultraTabPageControl2.Size = new System.Drawing.Size(780, 367);
            // 
            // cmbEntityName
            // 
            cmbEntityName.Location = new System.Drawing.Point(125, 92);
            cmbEntityName.Name = "cmbEntityName";
            cmbEntityName.Size = new System.Drawing.Size(364, 21);
            cmbEntityName.TabIndex = 2;

            // 
            // chkIncludeDependancies
            // 
            chkIncludeDependancies.AutoSize = true;
            chkIncludeDependancies.Checked = true;
            chkIncludeDependancies.CheckState = System.Windows.Forms.CheckState.Checked;
            chkIncludeDependancies.Location = new System.Drawing.Point(125, 132);
            chkIncludeDependancies.Name = "chkIncludeDependancies";
            chkIncludeDependancies.Size = new System.Drawing.Size(131, 17);
            chkIncludeDependancies.TabIndex = 3;
            chkIncludeDependancies.Text = "Include dependancies";
            // 
            // ultraTabPageControl3
            // 
            ultraTabPageControl3.Controls.Add(_advFilter);
            ultraTabPageControl3.Location = new System.Drawing.Point(-10000, -10000);
            ultraTabPageControl3.Name = "ultraTabPageControl3";
            ultraTabPageControl3.Size = new System.Drawing.Size(780, 367);
            // 
            // _advFilter
            // 
            _advFilter.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left)));
            _advFilter.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            _advFilter.Location = new System.Drawing.Point(176, 68);
            _advFilter.Name = "_advFilter";
            _advFilter.Size = new System.Drawing.Size(373, 298);
            _advFilter.TabIndex = 4;
            // 
            // lblHeader2
            // 
            lblHeader2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            lblHeader2.Location = new System.Drawing.Point(22, 24);
            lblHeader2.Name = "lblHeader2";
            lblHeader2.Size = new System.Drawing.Size(747, 29);
            lblHeader2.TabIndex = 1;
            lblHeader2.Text = "Header2";
            // 
            // lblHeader1
            // 
            lblHeader1.AutoSize = true;
            lblHeader1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
            lblHeader1.Location = new System.Drawing.Point(22, 3);
            lblHeader1.Name = "lblHeader1";
            lblHeader1.Size = new System.Drawing.Size(49, 14);
            lblHeader1.TabIndex = 1;
            lblHeader1.Text = "Header1";
            // 
            // ultraLabel1
            // 
            ultraLabel1.BorderStyleOuter = Infragistics.Win.UIElementBorderStyle.Solid;
            ultraLabel1.Location = new System.Drawing.Point(2, 59);
            ultraLabel1.Name = "ultraLabel1";
            ultraLabel1.Size = new System.Drawing.Size(776, 1);
            ultraLabel1.TabIndex = 0;
            ultraLabel1.Text = "ultraLabel1";
            // 
            // ultraTabPageControl4
            // 
            ultraTabPageControl4.Controls.Add(grdResult);
            ultraTabPageControl4.Controls.Add(pnlHeader);
            ultraTabPageControl4.Location = new System.Drawing.Point(0, 0);
            ultraTabPageControl4.Name = "ultraTabPageControl4";
            ultraTabPageControl4.Size = new System.Drawing.Size(780, 367);
            // 
            // grdResult
            // 
            grdResult.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
            appearance1.BackColor = System.Drawing.SystemColors.Window;
            appearance1.BorderColor = System.Drawing.SystemColors.InactiveCaption;
            grdResult.DisplayLayout.Appearance = appearance1;
            grdResult.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            grdResult.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            appearance2.BackColor = System.Drawing.SystemColors.ActiveBorder;
            appearance2.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance2.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance2.BorderColor = System.Drawing.SystemColors.Window;
            grdResult.DisplayLayout.GroupByBox.Appearance = appearance2;
            appearance3.ForeColor = System.Drawing.SystemColors.GrayText;
            grdResult.DisplayLayout.GroupByBox.BandLabelAppearance = appearance3;
            grdResult.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            appearance4.BackColor = System.Drawing.SystemColors.ControlLightLight;
            appearance4.BackColor2 = System.Drawing.SystemColors.Control;
            appearance4.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance4.ForeColor = System.Drawing.SystemColors.GrayText;
            grdResult.DisplayLayout.GroupByBox.PromptAppearance = appearance4;
            grdResult.DisplayLayout.MaxColScrollRegions = 1;
            grdResult.DisplayLayout.MaxRowScrollRegions = 1;
            appearance5.BackColor = System.Drawing.SystemColors.Window;
            appearance5.ForeColor = System.Drawing.SystemColors.ControlText;
            grdResult.DisplayLayout.Override.ActiveCellAppearance = appearance5;
            appearance6.BackColor = System.Drawing.SystemColors.Highlight;
            appearance6.ForeColor = System.Drawing.SystemColors.HighlightText;
            grdResult.DisplayLayout.Override.ActiveRowAppearance = appearance6;
            grdResult.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
            grdResult.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
            appearance7.BackColor = System.Drawing.SystemColors.Window;
            grdResult.DisplayLayout.Override.CardAreaAppearance = appearance7;
            appearance14.BorderColor = System.Drawing.Color.Silver;
            appearance14.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            grdResult.DisplayLayout.Override.CellAppearance = appearance14;
            grdResult.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.EditAndSelectText;
            grdResult.DisplayLayout.Override.CellPadding = 0;
            appearance15.BackColor = System.Drawing.SystemColors.Control;
            appearance15.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance15.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance15.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance15.BorderColor = System.Drawing.SystemColors.Window;
            grdResult.DisplayLayout.Override.GroupByRowAppearance = appearance15;
            appearance16.TextHAlignAsString = "Left";
            grdResult.DisplayLayout.Override.HeaderAppearance = appearance16;
            grdResult.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            grdResult.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            appearance17.BackColor = System.Drawing.SystemColors.Window;
            appearance17.BorderColor = System.Drawing.Color.Silver;
            grdResult.DisplayLayout.Override.RowAppearance = appearance17;
            grdResult.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            appearance18.BackColor = System.Drawing.SystemColors.ControlLight;
            grdResult.DisplayLayout.Override.TemplateAddRowAppearance = appearance18;
            grdResult.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            grdResult.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            grdResult.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;


            grdResult.Location = new System.Drawing.Point(3, 20);
            grdResult.Name = "grdResult";
            grdResult.Size = new System.Drawing.Size(774, 334);
            grdResult.TabIndex = 1;
            grdResult.Text = "ultraGrid1";

            // 
            // tabSGWizard
            // 
            tabSGWizard.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
            tabSGWizard.Controls.Add(ultraTabSharedControlsPage1);
            tabSGWizard.Controls.Add(ultraTabPageControl1);
            tabSGWizard.Controls.Add(ultraTabPageControl2);
            tabSGWizard.Controls.Add(ultraTabPageControl3);
            tabSGWizard.Controls.Add(ultraTabPageControl4);
            tabSGWizard.Location = new System.Drawing.Point(6, 3);
            tabSGWizard.Name = "tabSGWizard";
            tabSGWizard.SharedControls.AddRange(new System.Windows.Forms.Control[] {
            pnlHeader});
            tabSGWizard.SharedControlsPage = ultraTabSharedControlsPage1;
            tabSGWizard.Size = new System.Drawing.Size(780, 367);
            tabSGWizard.Style = Infragistics.Win.UltraWinTabControl.UltraTabControlStyle.Wizard;
            tabSGWizard.TabIndex = 0;
            destinationStoreGroup.Key = "destinationStoreGroup";
            destinationStoreGroup.TabPage = ultraTabPageControl1;
            destinationStoreGroup.Text = "destinationStoreGroup";
            entityToSync.Key = "entityToSync";
            entityToSync.TabPage = ultraTabPageControl2;
            entityToSync.Text = "entityToSync";
            applyFilter.Key = "applyFilter";
            applyFilter.TabPage = ultraTabPageControl3;
            applyFilter.Text = "applyFilter";
            assignSG.Key = "assignSG";
            assignSG.TabPage = ultraTabPageControl4;
            assignSG.Text = "assignSG";
            this.tabSGWizard.Tabs.AddRange(new Infragistics.Win.UltraWinTabControl.UltraTab[] {
            destinationStoreGroup,
            entityToSync,
            applyFilter,
            assignSG});
            // 
            // ultraTabSharedControlsPage1
            // 
            ultraTabSharedControlsPage1.Controls.Add(pnlHeader);
            ultraTabSharedControlsPage1.Location = new System.Drawing.Point(-10000, -10000);
            ultraTabSharedControlsPage1.Name = "ultraTabSharedControlsPage1";
            ultraTabSharedControlsPage1.Size = new System.Drawing.Size(780, 367);
            // 
            // btnNext
            // 
            btnNext.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            btnNext.Location = new System.Drawing.Point(587, 376);
            btnNext.Name = "btnNext";
            btnNext.Size = new System.Drawing.Size(94, 23);
            btnNext.TabIndex = 1;
            btnNext.Text = AppResource.CMD_NEXT;
            // 
            // btnBack
            // 
            btnBack.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            btnBack.Location = new System.Drawing.Point(487, 376);
            btnBack.Name = "btnBack";
            btnBack.Size = new System.Drawing.Size(94, 23);
            btnBack.TabIndex = 1;
            btnBack.Text = AppResource.CMD_BACK;
            // 
            // btnCancel
            // 
            btnCancel.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            btnCancel.Location = new System.Drawing.Point(687, 376);
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new System.Drawing.Size(94, 23);
            btnCancel.TabIndex = 1;
            btnCancel.Text = AppResource.CMD_CANCEL;
            // 
            // ultraPanel1
            // 
            // 
            // ultraPanel1.ClientArea
            // 
            ultraPanel1.ClientArea.Controls.Add(btnCancel);
            ultraPanel1.ClientArea.Controls.Add(tabSGWizard);
            ultraPanel1.ClientArea.Controls.Add(btnBack);
            ultraPanel1.ClientArea.Controls.Add(btnNext);
            ultraPanel1.Location = new System.Drawing.Point(6, 3);
            ultraPanel1.Name = "ultraPanel1";
            ultraPanel1.Size = new System.Drawing.Size(790, 404);
            ultraPanel1.TabIndex = 3;
            // 
            // pnlHeader
            // 
            // 
            // pnlHeader.ClientArea
            // 
            pnlHeader.ClientArea.Controls.Add(lblHeader2);
            pnlHeader.ClientArea.Controls.Add(ultraLabel1);
            pnlHeader.ClientArea.Controls.Add(lblHeader1);
            pnlHeader.Dock = System.Windows.Forms.DockStyle.Top;
            pnlHeader.Location = new System.Drawing.Point(0, 0);
            pnlHeader.Name = "pnlHeader";
            pnlHeader.Size = new System.Drawing.Size(780, 63);
            pnlHeader.TabIndex = 2;
            // 
            // StoreGroupAssignWizardForm
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(800, 411);
            Controls.Add(ultraPanel1);
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "StoreGroupAssignWizardForm";
            Text = CentralResource.MNU_STOREGROUPWIZARD;
            ultraTabPageControl1.ResumeLayout(false);
            ultraTabPageControl2.ResumeLayout(false);
            ultraTabPageControl2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(cmbEntityName)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(chkIncludeDependancies)).EndInit();
            ultraTabPageControl3.ResumeLayout(false);
            ultraTabPageControl4.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(grdResult)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(tabSGWizard)).EndInit();
            tabSGWizard.ResumeLayout(false);
            ultraTabSharedControlsPage1.ResumeLayout(false);
            ultraPanel1.ClientArea.ResumeLayout(false);
            ultraPanel1.ResumeLayout(false);
            pnlHeader.ClientArea.ResumeLayout(false);
            pnlHeader.ClientArea.PerformLayout();
            pnlHeader.ResumeLayout(false);
            ResumeLayout(false);
        }
        /// <summary>
        /// Releases the resources used by the <see cref="T:System.Windows.Forms.Control" />.
        /// </summary>
        /// <param name="disposing">True if disposing; false if otherwise.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
