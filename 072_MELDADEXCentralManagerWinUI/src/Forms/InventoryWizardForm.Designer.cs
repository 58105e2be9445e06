namespace MELDADEX.Central.Manager.WinUI.Forms
{
    partial class InventoryWizardForm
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
            Infragistics.Win.ValueListItem valueListItem1 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem2 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem3 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem4 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(InventoryWizardForm));
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab1 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance11 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance12 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance13 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance14 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance15 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab2 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab3 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab4 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab5 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            this.ultraTabFilterPageControl1 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this._filterPanel = new Infragistics.Win.Misc.UltraPanel();
            this._setFilterOptionsPage3 = new Infragistics.Win.UltraWinEditors.UltraOptionSet();
            this._buttonNonePage3 = new Infragistics.Win.Misc.UltraButton();
            this._buttonAllPage3 = new Infragistics.Win.Misc.UltraButton();
            this._buttonFilterPage3 = new Infragistics.Win.Misc.UltraButton();
            this._listOfFiltersBoxPage3 = new Infragistics.Win.UltraWinListView.UltraListView();
            this._ugItemFilterBoxPage3 = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.ultraTabPageControl1 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.ultraPictureBox1 = new Infragistics.Win.UltraWinEditors.UltraPictureBox();
            this.ultraLabel3 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel2 = new Infragistics.Win.Misc.UltraLabel();
            this.pnlHeader = new Infragistics.Win.Misc.UltraPanel();
            this.lblHeader2 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel1 = new Infragistics.Win.Misc.UltraLabel();
            this.lblHeader1 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraTabPageControl2 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.ultraLabel4 = new Infragistics.Win.Misc.UltraLabel();
            this.cmbTasks = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
            this.ultraTabPageControl3 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.ultraTabFilterControl1 = new Infragistics.Win.UltraWinTabControl.UltraTabControl();
            this.ultraTabFilterSharedControlsPage1 = new Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage();
            this.ultraTabFilterPageControl2 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this._advFilter = new MELDADEX.APP.Forms.RrAdvFilter();
            this.ultraTabPageControl4 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.txtCriteria = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ultraLabel6 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel7 = new Infragistics.Win.Misc.UltraLabel();
            this.txtEntriesNo = new Infragistics.Win.Misc.UltraLabel();
            this.txtTask = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ultraLabel5 = new Infragistics.Win.Misc.UltraLabel();
            this.gridResult = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.tabInventoryWizard = new Infragistics.Win.UltraWinTabControl.UltraTabControl();
            this.ultraTabSharedControlsPage1 = new Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage();
            this.btnNext = new Infragistics.Win.Misc.UltraButton();
            this.btnBack = new Infragistics.Win.Misc.UltraButton();
            this.btnCancel = new Infragistics.Win.Misc.UltraButton();
            this.ultraPanel1 = new Infragistics.Win.Misc.UltraPanel();
            this.btnCopyToAll = new Infragistics.Win.Misc.UltraButton();
            this.btnDeleteItem = new Infragistics.Win.Misc.UltraButton();
            this.btnAddItem = new Infragistics.Win.Misc.UltraButton();
            this.btnCommit = new Infragistics.Win.Misc.UltraButton();
            this.ultraTabFilterPageControl1.SuspendLayout();
            this._filterPanel.ClientArea.SuspendLayout();
            this._filterPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._setFilterOptionsPage3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._listOfFiltersBoxPage3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._ugItemFilterBoxPage3)).BeginInit();
            this.ultraTabPageControl1.SuspendLayout();
            this.pnlHeader.ClientArea.SuspendLayout();
            this.pnlHeader.SuspendLayout();
            this.ultraTabPageControl2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cmbTasks)).BeginInit();
            this.ultraTabPageControl3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraTabFilterControl1)).BeginInit();
            this.ultraTabFilterControl1.SuspendLayout();
            this.ultraTabFilterPageControl2.SuspendLayout();
            this.ultraTabPageControl4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtCriteria)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtTask)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridResult)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tabInventoryWizard)).BeginInit();
            this.tabInventoryWizard.SuspendLayout();
            this.ultraTabSharedControlsPage1.SuspendLayout();
            this.ultraPanel1.ClientArea.SuspendLayout();
            this.ultraPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // ultraTabFilterPageControl1
            // 
            this.ultraTabFilterPageControl1.Controls.Add(this._filterPanel);
            this.ultraTabFilterPageControl1.Location = new System.Drawing.Point(0, 0);
            this.ultraTabFilterPageControl1.Name = "ultraTabFilterPageControl1";
            this.ultraTabFilterPageControl1.Size = new System.Drawing.Size(380, 340);
            // 
            // _filterPanel
            // 
            this._filterPanel.ClientArea.Controls.Add(this._setFilterOptionsPage3);
            this._filterPanel.ClientArea.Controls.Add(this._buttonNonePage3);
            this._filterPanel.ClientArea.Controls.Add(this._buttonAllPage3);
            this._filterPanel.ClientArea.Controls.Add(this._buttonFilterPage3);
            this._filterPanel.ClientArea.Controls.Add(this._listOfFiltersBoxPage3);
            this._filterPanel.ClientArea.Controls.Add(this._ugItemFilterBoxPage3);
            this._filterPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._filterPanel.Location = new System.Drawing.Point(0, 0);
            this._filterPanel.Margin = new System.Windows.Forms.Padding(0);
            this._filterPanel.Name = "_filterPanel";
            this._filterPanel.Size = new System.Drawing.Size(380, 340);
            this._filterPanel.TabIndex = 4;
            // 
            // _setFilterOptionsPage3
            // 
            this._setFilterOptionsPage3.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
            this._setFilterOptionsPage3.CheckedIndex = 0;
            valueListItem1.CheckState = System.Windows.Forms.CheckState.Checked;
            valueListItem1.DataValue = MELDADEX.Central.Models.Enums.WizardFilterType.ByDepartment;
            valueListItem1.DisplayText = "Use items in these departments";
            valueListItem2.DataValue = MELDADEX.Central.Models.Enums.WizardFilterType.ByCategory;
            valueListItem2.DisplayText = "Use items in these categories";
            valueListItem3.DataValue = MELDADEX.Central.Models.Enums.WizardFilterType.BySupplier;
            valueListItem3.DisplayText = "Use items in these suppliers";
            valueListItem4.DataValue = MELDADEX.Central.Models.Enums.WizardFilterType.ByItem;
            valueListItem4.DisplayText = "Item Filter";
            this._setFilterOptionsPage3.Items.AddRange(new Infragistics.Win.ValueListItem[] {
            valueListItem1,
            valueListItem2,
            valueListItem3,
            valueListItem4});
            this._setFilterOptionsPage3.ItemSpacingVertical = 8;
            this._setFilterOptionsPage3.Location = new System.Drawing.Point(30, 19);
            this._setFilterOptionsPage3.Name = "_setFilterOptionsPage3";
            this._setFilterOptionsPage3.Size = new System.Drawing.Size(200, 110);
            this._setFilterOptionsPage3.TabIndex = 0;
            this._setFilterOptionsPage3.Text = "Use items in these departments";
            // 
            // _buttonNonePage3
            // 
            this._buttonNonePage3.Location = new System.Drawing.Point(106, 270);
            this._buttonNonePage3.Name = "_buttonNonePage3";
            this._buttonNonePage3.Size = new System.Drawing.Size(70, 23);
            this._buttonNonePage3.TabIndex = 2;
            this._buttonNonePage3.Text = "None";
            // 
            // _buttonAllPage3
            // 
            this._buttonAllPage3.Location = new System.Drawing.Point(30, 270);
            this._buttonAllPage3.Name = "_buttonAllPage3";
            this._buttonAllPage3.Size = new System.Drawing.Size(70, 23);
            this._buttonAllPage3.TabIndex = 3;
            this._buttonAllPage3.Text = "All";
            // 
            // _buttonFilterPage3
            // 
            this._buttonFilterPage3.Location = new System.Drawing.Point(260, 270);
            this._buttonFilterPage3.Name = "_buttonFilterPage3";
            this._buttonFilterPage3.Size = new System.Drawing.Size(70, 23);
            this._buttonFilterPage3.TabIndex = 4;
            this._buttonFilterPage3.Text = "Filter";
            this._buttonFilterPage3.Visible = false;
            // 
            // _listOfFiltersBoxPage3
            // 
            this._listOfFiltersBoxPage3.Location = new System.Drawing.Point(30, 153);
            this._listOfFiltersBoxPage3.Name = "_listOfFiltersBoxPage3";
            this._listOfFiltersBoxPage3.Size = new System.Drawing.Size(300, 111);
            this._listOfFiltersBoxPage3.TabIndex = 1;
            this._listOfFiltersBoxPage3.View = Infragistics.Win.UltraWinListView.UltraListViewStyle.List;
            this._listOfFiltersBoxPage3.ViewSettingsList.CheckBoxStyle = Infragistics.Win.UltraWinListView.CheckBoxStyle.CheckBox;
            this._listOfFiltersBoxPage3.ViewSettingsList.ImageSize = new System.Drawing.Size(0, 0);
            // 
            // _ugItemFilterBoxPage3
            // 
            this._ugItemFilterBoxPage3.DisplayLayout.GroupByBox.Hidden = true;
            appearance1.TextHAlignAsString = "Left";
            this._ugItemFilterBoxPage3.DisplayLayout.Override.HeaderAppearance = appearance1;
            this._ugItemFilterBoxPage3.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            this._ugItemFilterBoxPage3.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            appearance2.BackColor = System.Drawing.SystemColors.Window;
            appearance2.BorderColor = System.Drawing.Color.Silver;
            this._ugItemFilterBoxPage3.DisplayLayout.Override.RowAppearance = appearance2;
            this._ugItemFilterBoxPage3.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            appearance3.BackColor = System.Drawing.SystemColors.ControlLight;
            this._ugItemFilterBoxPage3.DisplayLayout.Override.TemplateAddRowAppearance = appearance3;
            this._ugItemFilterBoxPage3.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            this._ugItemFilterBoxPage3.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this._ugItemFilterBoxPage3.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            this._ugItemFilterBoxPage3.Location = new System.Drawing.Point(30, 153);
            this._ugItemFilterBoxPage3.Name = "_ugItemFilterBoxPage3";
            this._ugItemFilterBoxPage3.Size = new System.Drawing.Size(300, 111);
            this._ugItemFilterBoxPage3.TabIndex = 0;
            this._ugItemFilterBoxPage3.Visible = false;
            // 
            // ultraTabPageControl1
            // 
            this.ultraTabPageControl1.Controls.Add(this.ultraPictureBox1);
            this.ultraTabPageControl1.Controls.Add(this.ultraLabel3);
            this.ultraTabPageControl1.Controls.Add(this.ultraLabel2);
            this.ultraTabPageControl1.Controls.Add(this.pnlHeader);
            this.ultraTabPageControl1.Location = new System.Drawing.Point(0, 0);
            this.ultraTabPageControl1.Name = "ultraTabPageControl1";
            this.ultraTabPageControl1.Size = new System.Drawing.Size(780, 367);
            // 
            // ultraPictureBox1
            // 
            this.ultraPictureBox1.AutoSize = true;
            this.ultraPictureBox1.BorderShadowColor = System.Drawing.Color.Empty;
            this.ultraPictureBox1.BorderShadowDepth = ((byte)(0));
            this.ultraPictureBox1.Image = ((object)(resources.GetObject("ultraPictureBox1.Image")));
            this.ultraPictureBox1.Location = new System.Drawing.Point(3, 6);
            this.ultraPictureBox1.Margin = new System.Windows.Forms.Padding(0);
            this.ultraPictureBox1.Name = "ultraPictureBox1";
            this.ultraPictureBox1.Size = new System.Drawing.Size(181, 348);
            this.ultraPictureBox1.TabIndex = 5;
            // 
            // ultraLabel3
            // 
            this.ultraLabel3.Location = new System.Drawing.Point(224, 61);
            this.ultraLabel3.Name = "ultraLabel3";
            this.ultraLabel3.Size = new System.Drawing.Size(564, 235);
            this.ultraLabel3.TabIndex = 4;
            this.ultraLabel3.Text = resources.GetString("ultraLabel3.Text");
            // 
            // ultraLabel2
            // 
            this.ultraLabel2.Font = new System.Drawing.Font("Microsoft Sans Serif", 20F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ultraLabel2.Location = new System.Drawing.Point(224, 1);
            this.ultraLabel2.Name = "ultraLabel2";
            this.ultraLabel2.Size = new System.Drawing.Size(470, 53);
            this.ultraLabel2.TabIndex = 3;
            this.ultraLabel2.Text = "Welcome to Inventory Wizard";
            // 
            // pnlHeader
            // 
            this.pnlHeader.ClientArea.Controls.Add(this.lblHeader2);
            this.pnlHeader.ClientArea.Controls.Add(this.ultraLabel1);
            this.pnlHeader.ClientArea.Controls.Add(this.lblHeader1);
            this.pnlHeader.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlHeader.Location = new System.Drawing.Point(0, 0);
            this.pnlHeader.Name = "pnlHeader";
            this.pnlHeader.Size = new System.Drawing.Size(780, 63);
            this.pnlHeader.TabIndex = 2;
            // 
            // lblHeader2
            // 
            this.lblHeader2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.lblHeader2.Location = new System.Drawing.Point(22, 24);
            this.lblHeader2.Name = "lblHeader2";
            this.lblHeader2.Size = new System.Drawing.Size(747, 29);
            this.lblHeader2.TabIndex = 1;
            this.lblHeader2.Text = "Header2";
            // 
            // ultraLabel1
            // 
            this.ultraLabel1.BorderStyleOuter = Infragistics.Win.UIElementBorderStyle.Solid;
            this.ultraLabel1.Location = new System.Drawing.Point(2, 59);
            this.ultraLabel1.Name = "ultraLabel1";
            this.ultraLabel1.Size = new System.Drawing.Size(776, 1);
            this.ultraLabel1.TabIndex = 0;
            this.ultraLabel1.Text = "ultraLabel1";
            // 
            // lblHeader1
            // 
            this.lblHeader1.AutoSize = true;
            this.lblHeader1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
            this.lblHeader1.Location = new System.Drawing.Point(22, 3);
            this.lblHeader1.Name = "lblHeader1";
            this.lblHeader1.Size = new System.Drawing.Size(49, 14);
            this.lblHeader1.TabIndex = 1;
            this.lblHeader1.Text = "Header1";
            // 
            // ultraTabPageControl2
            // 
            this.ultraTabPageControl2.Controls.Add(this.ultraLabel4);
            this.ultraTabPageControl2.Controls.Add(this.cmbTasks);
            this.ultraTabPageControl2.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabPageControl2.Name = "ultraTabPageControl2";
            this.ultraTabPageControl2.Size = new System.Drawing.Size(780, 367);
            // 
            // ultraLabel4
            // 
            this.ultraLabel4.Location = new System.Drawing.Point(125, 85);
            this.ultraLabel4.Name = "ultraLabel4";
            this.ultraLabel4.Size = new System.Drawing.Size(100, 16);
            this.ultraLabel4.TabIndex = 3;
            this.ultraLabel4.Text = "Tasks";
            // 
            // cmbTasks
            // 
            this.cmbTasks.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
            this.cmbTasks.Location = new System.Drawing.Point(125, 107);
            this.cmbTasks.Name = "cmbTasks";
            this.cmbTasks.Size = new System.Drawing.Size(364, 21);
            this.cmbTasks.TabIndex = 2;
            // 
            // ultraTabPageControl3
            // 
            this.ultraTabPageControl3.Controls.Add(this.ultraTabFilterControl1);
            this.ultraTabPageControl3.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabPageControl3.Name = "ultraTabPageControl3";
            this.ultraTabPageControl3.Size = new System.Drawing.Size(780, 367);
            // 
            // ultraTabFilterControl1
            // 
            this.ultraTabFilterControl1.Controls.Add(this.ultraTabFilterSharedControlsPage1);
            this.ultraTabFilterControl1.Controls.Add(this.ultraTabFilterPageControl1);
            this.ultraTabFilterControl1.Controls.Add(this.ultraTabFilterPageControl2);
            this.ultraTabFilterControl1.Location = new System.Drawing.Point(240, 60);
            this.ultraTabFilterControl1.Name = "ultraTabFilterControl1";
            this.ultraTabFilterControl1.SharedControlsPage = this.ultraTabFilterSharedControlsPage1;
            this.ultraTabFilterControl1.Size = new System.Drawing.Size(380, 340);
            this.ultraTabFilterControl1.Style = Infragistics.Win.UltraWinTabControl.UltraTabControlStyle.Wizard;
            this.ultraTabFilterControl1.TabIndex = 0;
            ultraTab1.Key = "ITEM";
            ultraTab1.TabPage = this.ultraTabFilterPageControl1;
            ultraTab1.Text = "tab1";
            this.ultraTabFilterControl1.Tabs.AddRange(new Infragistics.Win.UltraWinTabControl.UltraTab[] {
            ultraTab1});
            // 
            // ultraTabFilterSharedControlsPage1
            // 
            this.ultraTabFilterSharedControlsPage1.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabFilterSharedControlsPage1.Name = "ultraTabFilterSharedControlsPage1";
            this.ultraTabFilterSharedControlsPage1.Size = new System.Drawing.Size(380, 340);
            // 
            // ultraTabFilterPageControl2
            // 
            this.ultraTabFilterPageControl2.Controls.Add(this._advFilter);
            this.ultraTabFilterPageControl2.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabFilterPageControl2.Name = "ultraTabFilterPageControl2";
            this.ultraTabFilterPageControl2.Size = new System.Drawing.Size(380, 340);
            // 
            // _advFilter
            // 
            this._advFilter.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this._advFilter.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this._advFilter.IsLogicalNotVisible = true;
            this._advFilter.Location = new System.Drawing.Point(176, 68);
            this._advFilter.Name = "_advFilter";
            this._advFilter.Size = new System.Drawing.Size(373, 298);
            this._advFilter.TabIndex = 4;
            // 
            // ultraTabPageControl4
            // 
            this.ultraTabPageControl4.Controls.Add(this.txtCriteria);
            this.ultraTabPageControl4.Controls.Add(this.ultraLabel6);
            this.ultraTabPageControl4.Controls.Add(this.ultraLabel7);
            this.ultraTabPageControl4.Controls.Add(this.txtEntriesNo);
            this.ultraTabPageControl4.Controls.Add(this.txtTask);
            this.ultraTabPageControl4.Controls.Add(this.ultraLabel5);
            this.ultraTabPageControl4.Controls.Add(this.gridResult);
            this.ultraTabPageControl4.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabPageControl4.Name = "ultraTabPageControl4";
            this.ultraTabPageControl4.Size = new System.Drawing.Size(780, 367);
            // 
            // txtCriteria
            // 
            this.txtCriteria.Location = new System.Drawing.Point(47, 35);
            this.txtCriteria.Name = "txtCriteria";
            this.txtCriteria.ReadOnly = true;
            this.txtCriteria.Size = new System.Drawing.Size(728, 21);
            this.txtCriteria.TabIndex = 3;
            // 
            // ultraLabel6
            // 
            this.ultraLabel6.Location = new System.Drawing.Point(3, 65);
            this.ultraLabel6.Name = "ultraLabel6";
            this.ultraLabel6.Size = new System.Drawing.Size(47, 19);
            this.ultraLabel6.TabIndex = 5;
            this.ultraLabel6.Text = "Entries:";
            // 
            // ultraLabel7
            // 
            this.ultraLabel7.Location = new System.Drawing.Point(3, 37);
            this.ultraLabel7.Name = "ultraLabel7";
            this.ultraLabel7.Size = new System.Drawing.Size(45, 23);
            this.ultraLabel7.TabIndex = 2;
            this.ultraLabel7.Text = "Criteria";
            // 
            // txtEntriesNo
            // 
            this.txtEntriesNo.Location = new System.Drawing.Point(49, 65);
            this.txtEntriesNo.Name = "txtEntriesNo";
            this.txtEntriesNo.Size = new System.Drawing.Size(47, 19);
            this.txtEntriesNo.TabIndex = 6;
            // 
            // txtTask
            // 
            this.txtTask.Location = new System.Drawing.Point(47, 8);
            this.txtTask.Name = "txtTask";
            this.txtTask.ReadOnly = true;
            this.txtTask.Size = new System.Drawing.Size(728, 21);
            this.txtTask.TabIndex = 4;
            // 
            // ultraLabel5
            // 
            this.ultraLabel5.Location = new System.Drawing.Point(3, 11);
            this.ultraLabel5.Name = "ultraLabel5";
            this.ultraLabel5.Size = new System.Drawing.Size(38, 23);
            this.ultraLabel5.TabIndex = 3;
            this.ultraLabel5.Text = "Task";
            // 
            // gridResult
            // 
            this.gridResult.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            appearance4.BackColor = System.Drawing.SystemColors.Window;
            appearance4.BorderColor = System.Drawing.SystemColors.InactiveCaption;
            this.gridResult.DisplayLayout.Appearance = appearance4;
            this.gridResult.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ExtendLastColumn;
            this.gridResult.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.gridResult.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            appearance5.BackColor = System.Drawing.SystemColors.ActiveBorder;
            appearance5.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance5.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance5.BorderColor = System.Drawing.SystemColors.Window;
            this.gridResult.DisplayLayout.GroupByBox.Appearance = appearance5;
            appearance6.ForeColor = System.Drawing.SystemColors.GrayText;
            this.gridResult.DisplayLayout.GroupByBox.BandLabelAppearance = appearance6;
            this.gridResult.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            appearance7.BackColor = System.Drawing.SystemColors.ControlLightLight;
            appearance7.BackColor2 = System.Drawing.SystemColors.Control;
            appearance7.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance7.ForeColor = System.Drawing.SystemColors.GrayText;
            this.gridResult.DisplayLayout.GroupByBox.PromptAppearance = appearance7;
            this.gridResult.DisplayLayout.MaxColScrollRegions = 1;
            this.gridResult.DisplayLayout.MaxRowScrollRegions = 1;
            appearance8.BackColor = System.Drawing.SystemColors.Window;
            appearance8.ForeColor = System.Drawing.SystemColors.ControlText;
            this.gridResult.DisplayLayout.Override.ActiveCellAppearance = appearance8;
            appearance9.BackColor = System.Drawing.SystemColors.Highlight;
            appearance9.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.gridResult.DisplayLayout.Override.ActiveRowAppearance = appearance9;
            this.gridResult.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
            this.gridResult.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
            appearance10.BackColor = System.Drawing.SystemColors.Window;
            this.gridResult.DisplayLayout.Override.CardAreaAppearance = appearance10;
            appearance11.BorderColor = System.Drawing.Color.Silver;
            appearance11.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            this.gridResult.DisplayLayout.Override.CellAppearance = appearance11;
            this.gridResult.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.EditAndSelectText;
            this.gridResult.DisplayLayout.Override.CellPadding = 0;
            appearance12.BackColor = System.Drawing.SystemColors.Control;
            appearance12.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance12.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance12.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance12.BorderColor = System.Drawing.SystemColors.Window;
            this.gridResult.DisplayLayout.Override.GroupByRowAppearance = appearance12;
            appearance13.TextHAlignAsString = "Left";
            this.gridResult.DisplayLayout.Override.HeaderAppearance = appearance13;
            this.gridResult.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            this.gridResult.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            appearance14.BackColor = System.Drawing.SystemColors.Window;
            appearance14.BorderColor = System.Drawing.Color.Silver;
            this.gridResult.DisplayLayout.Override.RowAppearance = appearance14;
            this.gridResult.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            appearance15.BackColor = System.Drawing.SystemColors.ControlLight;
            this.gridResult.DisplayLayout.Override.TemplateAddRowAppearance = appearance15;
            this.gridResult.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            this.gridResult.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this.gridResult.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            this.gridResult.Location = new System.Drawing.Point(3, 85);
            this.gridResult.Name = "gridResult";
            this.gridResult.Size = new System.Drawing.Size(774, 275);
            this.gridResult.TabIndex = 1;
            this.gridResult.Text = "ultraGrid1";
            // 
            // tabInventoryWizard
            // 
            this.tabInventoryWizard.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tabInventoryWizard.Controls.Add(this.ultraTabSharedControlsPage1);
            this.tabInventoryWizard.Controls.Add(this.ultraTabPageControl1);
            this.tabInventoryWizard.Controls.Add(this.ultraTabPageControl2);
            this.tabInventoryWizard.Controls.Add(this.ultraTabPageControl3);
            this.tabInventoryWizard.Controls.Add(this.ultraTabPageControl4);
            this.tabInventoryWizard.Location = new System.Drawing.Point(6, 3);
            this.tabInventoryWizard.Name = "tabInventoryWizard";
            this.tabInventoryWizard.SharedControls.AddRange(new System.Windows.Forms.Control[] {
            this.pnlHeader});
            this.tabInventoryWizard.SharedControlsPage = this.ultraTabSharedControlsPage1;
            this.tabInventoryWizard.Size = new System.Drawing.Size(780, 367);
            this.tabInventoryWizard.Style = Infragistics.Win.UltraWinTabControl.UltraTabControlStyle.Wizard;
            this.tabInventoryWizard.TabIndex = 0;
            ultraTab2.Key = "welcome";
            ultraTab2.TabPage = this.ultraTabPageControl1;
            ultraTab2.Text = "welcome";
            ultraTab3.Key = "entityToSync";
            ultraTab3.TabPage = this.ultraTabPageControl2;
            ultraTab3.Text = "entityToSync";
            ultraTab4.Key = "applyFilter";
            ultraTab4.TabPage = this.ultraTabPageControl3;
            ultraTab4.Text = "applyFilter";
            ultraTab5.Key = "assignNewQuantityDiscount";
            ultraTab5.TabPage = this.ultraTabPageControl4;
            ultraTab5.Text = "assignNewQuantityDiscount";
            this.tabInventoryWizard.Tabs.AddRange(new Infragistics.Win.UltraWinTabControl.UltraTab[] {
            ultraTab2,
            ultraTab3,
            ultraTab4,
            ultraTab5});
            // 
            // ultraTabSharedControlsPage1
            // 
            this.ultraTabSharedControlsPage1.Controls.Add(this.pnlHeader);
            this.ultraTabSharedControlsPage1.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabSharedControlsPage1.Name = "ultraTabSharedControlsPage1";
            this.ultraTabSharedControlsPage1.Size = new System.Drawing.Size(780, 367);
            // 
            // btnNext
            // 
            this.btnNext.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnNext.Location = new System.Drawing.Point(587, 376);
            this.btnNext.Name = "btnNext";
            this.btnNext.Size = new System.Drawing.Size(94, 23);
            this.btnNext.TabIndex = 1;
            this.btnNext.Text = "&Next >";
            // 
            // btnBack
            // 
            this.btnBack.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnBack.Location = new System.Drawing.Point(487, 376);
            this.btnBack.Name = "btnBack";
            this.btnBack.Size = new System.Drawing.Size(94, 23);
            this.btnBack.TabIndex = 1;
            this.btnBack.Text = "< &Back";
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.Location = new System.Drawing.Point(687, 376);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(94, 23);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = "Cancel";
            // 
            // ultraPanel1
            // 
            this.ultraPanel1.ClientArea.Controls.Add(this.btnCopyToAll);
            this.ultraPanel1.ClientArea.Controls.Add(this.btnDeleteItem);
            this.ultraPanel1.ClientArea.Controls.Add(this.btnAddItem);
            this.ultraPanel1.ClientArea.Controls.Add(this.btnCommit);
            this.ultraPanel1.ClientArea.Controls.Add(this.btnCancel);
            this.ultraPanel1.ClientArea.Controls.Add(this.tabInventoryWizard);
            this.ultraPanel1.ClientArea.Controls.Add(this.btnBack);
            this.ultraPanel1.ClientArea.Controls.Add(this.btnNext);
            this.ultraPanel1.Location = new System.Drawing.Point(6, 3);
            this.ultraPanel1.Name = "ultraPanel1";
            this.ultraPanel1.Size = new System.Drawing.Size(790, 404);
            this.ultraPanel1.TabIndex = 3;
            // 
            // btnCopyToAll
            // 
            this.btnCopyToAll.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnCopyToAll.Location = new System.Drawing.Point(209, 376);
            this.btnCopyToAll.Name = "btnCopyToAll";
            this.btnCopyToAll.Size = new System.Drawing.Size(94, 23);
            this.btnCopyToAll.TabIndex = 5;
            this.btnCopyToAll.Text = "C&opy to All";
            this.btnCopyToAll.Visible = false;
            // 
            // btnDeleteItem
            // 
            this.btnDeleteItem.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnDeleteItem.Location = new System.Drawing.Point(109, 376);
            this.btnDeleteItem.Name = "btnDeleteItem";
            this.btnDeleteItem.Size = new System.Drawing.Size(94, 23);
            this.btnDeleteItem.TabIndex = 4;
            this.btnDeleteItem.Text = "&Delete";
            this.btnDeleteItem.Visible = false;
            // 
            // btnAddItem
            // 
            this.btnAddItem.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnAddItem.Location = new System.Drawing.Point(9, 376);
            this.btnAddItem.Name = "btnAddItem";
            this.btnAddItem.Size = new System.Drawing.Size(94, 23);
            this.btnAddItem.TabIndex = 3;
            this.btnAddItem.Text = "&Add";
            this.btnAddItem.Visible = false;
            // 
            // btnCommit
            // 
            this.btnCommit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCommit.Location = new System.Drawing.Point(587, 376);
            this.btnCommit.Name = "btnCommit";
            this.btnCommit.Size = new System.Drawing.Size(94, 23);
            this.btnCommit.TabIndex = 2;
            this.btnCommit.Text = "&Commit";
            // 
            // InventoryWizardForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.ClientSize = new System.Drawing.Size(800, 411);
            this.Controls.Add(this.ultraPanel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "InventoryWizardForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "MELDADEX Central Manager - Inventory Wizard";
            this.ClientSizeChanged += new System.EventHandler(this.InventoryWizardForm_ClientSizeChanged);
            this.ultraTabFilterPageControl1.ResumeLayout(false);
            this._filterPanel.ClientArea.ResumeLayout(false);
            this._filterPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._setFilterOptionsPage3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._listOfFiltersBoxPage3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._ugItemFilterBoxPage3)).EndInit();
            this.ultraTabPageControl1.ResumeLayout(false);
            this.ultraTabPageControl1.PerformLayout();
            this.pnlHeader.ClientArea.ResumeLayout(false);
            this.pnlHeader.ClientArea.PerformLayout();
            this.pnlHeader.ResumeLayout(false);
            this.ultraTabPageControl2.ResumeLayout(false);
            this.ultraTabPageControl2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cmbTasks)).EndInit();
            this.ultraTabPageControl3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ultraTabFilterControl1)).EndInit();
            this.ultraTabFilterControl1.ResumeLayout(false);
            this.ultraTabFilterPageControl2.ResumeLayout(false);
            this.ultraTabPageControl4.ResumeLayout(false);
            this.ultraTabPageControl4.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtCriteria)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtTask)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridResult)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tabInventoryWizard)).EndInit();
            this.tabInventoryWizard.ResumeLayout(false);
            this.ultraTabSharedControlsPage1.ResumeLayout(false);
            this.ultraPanel1.ClientArea.ResumeLayout(false);
            this.ultraPanel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage ultraTabSharedControlsPage1;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl1;
        private Infragistics.Win.Misc.UltraButton btnCancel;
        private Infragistics.Win.Misc.UltraButton btnBack;
        private Infragistics.Win.Misc.UltraButton btnNext;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl2;
        private Infragistics.Win.UltraWinEditors.UltraComboEditor cmbTasks;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl3;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl4;
        private Infragistics.Win.UltraWinTabControl.UltraTabControl ultraTabFilterControl1;
        private Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage ultraTabFilterSharedControlsPage1;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabFilterPageControl1;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabFilterPageControl2;
        private Infragistics.Win.UltraWinGrid.UltraGrid gridResult;
        private Infragistics.Win.Misc.UltraPanel ultraPanel1;
        private MELDADEX.APP.Forms.RrAdvFilter _advFilter;
        private Infragistics.Win.Misc.UltraLabel lblHeader1;
        private Infragistics.Win.Misc.UltraLabel ultraLabel1;
        private Infragistics.Win.Misc.UltraPanel pnlHeader;
        private Infragistics.Win.Misc.UltraLabel ultraLabel2;
        private Infragistics.Win.Misc.UltraLabel ultraLabel3;
        private Infragistics.Win.UltraWinEditors.UltraPictureBox ultraPictureBox1;
        private Infragistics.Win.Misc.UltraLabel ultraLabel4;
        private Infragistics.Win.Misc.UltraLabel lblHeader2;
        private Infragistics.Win.UltraWinTabControl.UltraTabControl tabInventoryWizard;
        private Infragistics.Win.Misc.UltraButton btnCommit;
        private Infragistics.Win.Misc.UltraButton _buttonAllPage3;
        private Infragistics.Win.Misc.UltraButton _buttonNonePage3;
        private Infragistics.Win.Misc.UltraButton _buttonFilterPage3;
        private Infragistics.Win.UltraWinEditors.UltraOptionSet _setFilterOptionsPage3;
        private Infragistics.Win.UltraWinListView.UltraListView _listOfFiltersBoxPage3;
        private Infragistics.Win.UltraWinGrid.UltraGrid _ugItemFilterBoxPage3;
        private Infragistics.Win.Misc.UltraPanel _filterPanel;
        private Infragistics.Win.Misc.UltraButton btnCopyToAll;
        private Infragistics.Win.Misc.UltraButton btnDeleteItem;
        private Infragistics.Win.Misc.UltraButton btnAddItem;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtTask;
        private Infragistics.Win.Misc.UltraLabel ultraLabel5;
        private Infragistics.Win.Misc.UltraLabel ultraLabel6;
        private Infragistics.Win.Misc.UltraLabel txtEntriesNo;
        private Infragistics.Win.Misc.UltraLabel ultraLabel7;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtCriteria;
    }
}
