namespace MELDADEX.Central.Admin.WinUI.Views
{
    partial class frmCollationCard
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
            this.components = new System.ComponentModel.Container();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Save And Close");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Exit");
            Infragistics.Win.UltraWinToolbars.RibbonTab ribbonTab1 = new Infragistics.Win.UltraWinToolbars.RibbonTab("HOME");
            Infragistics.Win.UltraWinToolbars.RibbonGroup ribbonGroup1 = new Infragistics.Win.UltraWinToolbars.RibbonGroup("ribbonGroup1");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool3 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Save And Close");
            Infragistics.Win.UltraWinToolbars.RibbonGroup ribbonGroup2 = new Infragistics.Win.UltraWinToolbars.RibbonGroup("ribbonGroup2");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool4 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Exit");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool5 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Save And Close");
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool6 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Exit");
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmCollationCard));
            this.lblServer = new Infragistics.Win.Misc.UltraLabel();
            this.lblDatabase = new Infragistics.Win.Misc.UltraLabel();
            this.lblServerCollation = new Infragistics.Win.Misc.UltraLabel();
            this.lblDatabaseCollation = new Infragistics.Win.Misc.UltraLabel();
            this.lblNewCollation = new Infragistics.Win.Misc.UltraLabel();
            this.txtServer = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.txtDatabase = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.txtServerCollation = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.txtDatabaseCollation = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this._frmSetup_Toolbars_Dock_Area_Top = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this.ultraToolbarsManager1 = new Infragistics.Win.UltraWinToolbars.UltraToolbarsManager(this.components);
            this._frmSetup_Toolbars_Dock_Area_Bottom = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._frmSetup_Toolbars_Dock_Area_Left = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._frmSetup_Toolbars_Dock_Area_Right = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this.frmCollationCard_Fill_Panel = new Infragistics.Win.Misc.UltraPanel();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.cmbNewCollation = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
            ((System.ComponentModel.ISupportInitialize)(this.txtServer)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtDatabase)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtServerCollation)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtDatabaseCollation)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraToolbarsManager1)).BeginInit();
            this.frmCollationCard_Fill_Panel.ClientArea.SuspendLayout();
            this.frmCollationCard_Fill_Panel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cmbNewCollation)).BeginInit();
            this.SuspendLayout();
            // 
            // lblServer
            // 
            this.lblServer.Location = new System.Drawing.Point(15, 15);
            this.lblServer.Name = "lblServer";
            this.lblServer.Size = new System.Drawing.Size(107, 23);
            this.lblServer.TabIndex = 0;
            this.lblServer.Text = "Server:";
            // 
            // lblDatabase
            // 
            this.lblDatabase.Location = new System.Drawing.Point(15, 45);
            this.lblDatabase.Name = "lblDatabase";
            this.lblDatabase.Size = new System.Drawing.Size(107, 23);
            this.lblDatabase.TabIndex = 1;
            this.lblDatabase.Text = "Database:";
            // 
            // lblServerCollation
            // 
            this.lblServerCollation.Location = new System.Drawing.Point(15, 75);
            this.lblServerCollation.Name = "lblServerCollation";
            this.lblServerCollation.Size = new System.Drawing.Size(107, 23);
            this.lblServerCollation.TabIndex = 2;
            this.lblServerCollation.Text = "Server Collation:";
            // 
            // lblDatabaseCollation
            // 
            this.lblDatabaseCollation.Location = new System.Drawing.Point(15, 105);
            this.lblDatabaseCollation.Name = "lblDatabaseCollation";
            this.lblDatabaseCollation.Size = new System.Drawing.Size(107, 23);
            this.lblDatabaseCollation.TabIndex = 3;
            this.lblDatabaseCollation.Text = "Database Collation:";
            // 
            // lblNewCollation
            // 
            this.lblNewCollation.Location = new System.Drawing.Point(15, 135);
            this.lblNewCollation.Name = "lblNewCollation";
            this.lblNewCollation.Size = new System.Drawing.Size(107, 23);
            this.lblNewCollation.TabIndex = 4;
            this.lblNewCollation.Text = "New Collation:";
            // 
            // txtServer
            // 
            this.txtServer.Location = new System.Drawing.Point(147, 15);
            this.txtServer.Name = "txtServer";
            this.txtServer.ReadOnly = true;
            this.txtServer.Size = new System.Drawing.Size(281, 21);
            this.txtServer.TabIndex = 5;
            // 
            // txtDatabase
            // 
            this.txtDatabase.Location = new System.Drawing.Point(147, 43);
            this.txtDatabase.Name = "txtDatabase";
            this.txtDatabase.ReadOnly = true;
            this.txtDatabase.Size = new System.Drawing.Size(281, 21);
            this.txtDatabase.TabIndex = 6;
            // 
            // txtServerCollation
            // 
            this.txtServerCollation.Location = new System.Drawing.Point(147, 75);
            this.txtServerCollation.Name = "txtServerCollation";
            this.txtServerCollation.ReadOnly = true;
            this.txtServerCollation.Size = new System.Drawing.Size(281, 21);
            this.txtServerCollation.TabIndex = 7;
            // 
            // txtDatabaseCollation
            // 
            this.txtDatabaseCollation.Location = new System.Drawing.Point(147, 103);
            this.txtDatabaseCollation.Name = "txtDatabaseCollation";
            this.txtDatabaseCollation.ReadOnly = true;
            this.txtDatabaseCollation.Size = new System.Drawing.Size(281, 21);
            this.txtDatabaseCollation.TabIndex = 8;
            // 
            // _frmSetup_Toolbars_Dock_Area_Top
            // 
            this._frmSetup_Toolbars_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._frmSetup_Toolbars_Dock_Area_Top.BackColor = System.Drawing.Color.FromArgb(191, 219, 255);
            this._frmSetup_Toolbars_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Top;
            this._frmSetup_Toolbars_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
            this._frmSetup_Toolbars_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
            this._frmSetup_Toolbars_Dock_Area_Top.Name = "_frmSetup_Toolbars_Dock_Area_Top";
            this._frmSetup_Toolbars_Dock_Area_Top.Size = new System.Drawing.Size(455, 176);
            this._frmSetup_Toolbars_Dock_Area_Top.ToolbarsManager = this.ultraToolbarsManager1;
            // 
            // ultraToolbarsManager1
            // 
            this.ultraToolbarsManager1.DesignerFlags = 1;
            this.ultraToolbarsManager1.DockWithinContainer = this;
            this.ultraToolbarsManager1.DockWithinContainerBaseType = typeof(System.Windows.Forms.Form);
            buttonTool2.InstanceProps.IsFirstInGroup = true;
            this.ultraToolbarsManager1.Ribbon.ApplicationMenu.ToolAreaLeft.NonInheritedTools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool1,
            buttonTool2});
            ribbonTab1.Caption = "HOME";
            ribbonGroup1.Caption = "";
            buttonTool3.InstanceProps.PreferredSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
            ribbonGroup1.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool3});
            ribbonGroup2.Caption = "";
            buttonTool4.InstanceProps.PreferredSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
            ribbonGroup2.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool4});
            ribbonTab1.Groups.AddRange(new Infragistics.Win.UltraWinToolbars.RibbonGroup[] {
            ribbonGroup1,
            ribbonGroup2});
            this.ultraToolbarsManager1.Ribbon.NonInheritedRibbonTabs.AddRange(new Infragistics.Win.UltraWinToolbars.RibbonTab[] {
            ribbonTab1});
            this.ultraToolbarsManager1.Ribbon.Visible = true;
            this.ultraToolbarsManager1.Style = Infragistics.Win.UltraWinToolbars.ToolbarStyle.ScenicRibbon;
            appearance1.Image = MELDADEX.APP.Resources.CentralResource.Save_8_24;
            buttonTool5.SharedPropsInternal.AppearancesLarge.Appearance = appearance1;
            appearance2.Image = MELDADEX.APP.Resources.CentralResource.Save_8_24;
            buttonTool5.SharedPropsInternal.AppearancesSmall.Appearance = appearance2;
            buttonTool5.SharedPropsInternal.Caption = "Change";
            appearance3.Image = MELDADEX.APP.Resources.CentralResource.exit_10_48;
            buttonTool6.SharedPropsInternal.AppearancesLarge.Appearance = appearance3;
            appearance4.Image = MELDADEX.APP.Resources.CentralResource.exit_10_48;
            buttonTool6.SharedPropsInternal.AppearancesSmall.Appearance = appearance4;
            buttonTool6.SharedPropsInternal.Caption = "Close";
            this.ultraToolbarsManager1.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool5,
            buttonTool6});
            this.ultraToolbarsManager1.ToolClick += new Infragistics.Win.UltraWinToolbars.ToolClickEventHandler(this.ultraToolbarsManager1_ToolClick);
            // 
            // _frmSetup_Toolbars_Dock_Area_Bottom
            // 
            this._frmSetup_Toolbars_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._frmSetup_Toolbars_Dock_Area_Bottom.BackColor = System.Drawing.Color.FromArgb(191, 219, 255);
            this._frmSetup_Toolbars_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Bottom;
            this._frmSetup_Toolbars_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
            this._frmSetup_Toolbars_Dock_Area_Bottom.InitialResizeAreaExtent = 8;
            this._frmSetup_Toolbars_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 382);
            this._frmSetup_Toolbars_Dock_Area_Bottom.Name = "_frmSetup_Toolbars_Dock_Area_Bottom";
            this._frmSetup_Toolbars_Dock_Area_Bottom.Size = new System.Drawing.Size(455, 8);
            this._frmSetup_Toolbars_Dock_Area_Bottom.ToolbarsManager = this.ultraToolbarsManager1;
            // 
            // _frmSetup_Toolbars_Dock_Area_Left
            // 
            this._frmSetup_Toolbars_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._frmSetup_Toolbars_Dock_Area_Left.BackColor = System.Drawing.Color.FromArgb(191, 219, 255);
            this._frmSetup_Toolbars_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Left;
            this._frmSetup_Toolbars_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
            this._frmSetup_Toolbars_Dock_Area_Left.InitialResizeAreaExtent = 8;
            this._frmSetup_Toolbars_Dock_Area_Left.Location = new System.Drawing.Point(0, 176);
            this._frmSetup_Toolbars_Dock_Area_Left.Name = "_frmSetup_Toolbars_Dock_Area_Left";
            this._frmSetup_Toolbars_Dock_Area_Left.Size = new System.Drawing.Size(8, 206);
            this._frmSetup_Toolbars_Dock_Area_Left.ToolbarsManager = this.ultraToolbarsManager1;
            // 
            // _frmSetup_Toolbars_Dock_Area_Right
            // 
            this._frmSetup_Toolbars_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._frmSetup_Toolbars_Dock_Area_Right.BackColor = System.Drawing.Color.FromArgb(191, 219, 255);
            this._frmSetup_Toolbars_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Right;
            this._frmSetup_Toolbars_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
            this._frmSetup_Toolbars_Dock_Area_Right.InitialResizeAreaExtent = 8;
            this._frmSetup_Toolbars_Dock_Area_Right.Location = new System.Drawing.Point(447, 176);
            this._frmSetup_Toolbars_Dock_Area_Right.Name = "_frmSetup_Toolbars_Dock_Area_Right";
            this._frmSetup_Toolbars_Dock_Area_Right.Size = new System.Drawing.Size(8, 206);
            this._frmSetup_Toolbars_Dock_Area_Right.ToolbarsManager = this.ultraToolbarsManager1;
            // 
            // frmCollationCard_Fill_Panel
            // 
            // 
            // frmCollationCard_Fill_Panel.ClientArea
            // 
            this.frmCollationCard_Fill_Panel.ClientArea.Controls.Add(this.progressBar1);
            this.frmCollationCard_Fill_Panel.ClientArea.Controls.Add(this.cmbNewCollation);
            this.frmCollationCard_Fill_Panel.ClientArea.Controls.Add(this.txtDatabaseCollation);
            this.frmCollationCard_Fill_Panel.ClientArea.Controls.Add(this.txtServerCollation);
            this.frmCollationCard_Fill_Panel.ClientArea.Controls.Add(this.txtDatabase);
            this.frmCollationCard_Fill_Panel.ClientArea.Controls.Add(this.txtServer);
            this.frmCollationCard_Fill_Panel.ClientArea.Controls.Add(this.lblNewCollation);
            this.frmCollationCard_Fill_Panel.ClientArea.Controls.Add(this.lblDatabaseCollation);
            this.frmCollationCard_Fill_Panel.ClientArea.Controls.Add(this.lblServerCollation);
            this.frmCollationCard_Fill_Panel.ClientArea.Controls.Add(this.lblDatabase);
            this.frmCollationCard_Fill_Panel.ClientArea.Controls.Add(this.lblServer);
            this.frmCollationCard_Fill_Panel.Cursor = System.Windows.Forms.Cursors.Default;
            this.frmCollationCard_Fill_Panel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.frmCollationCard_Fill_Panel.Location = new System.Drawing.Point(8, 176);
            this.frmCollationCard_Fill_Panel.Name = "frmCollationCard_Fill_Panel";
            this.frmCollationCard_Fill_Panel.Size = new System.Drawing.Size(439, 206);
            this.frmCollationCard_Fill_Panel.TabIndex = 18;
            // 
            // progressBar1
            // 
            this.progressBar1.Location = new System.Drawing.Point(15, 195);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(413, 23);
            this.progressBar1.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
            this.progressBar1.TabIndex = 10;
            // 
            // cmbNewCollation
            // 
            this.cmbNewCollation.AutoCompleteMode = Infragistics.Win.AutoCompleteMode.Append;
            this.cmbNewCollation.DropDownStyle = Infragistics.Win.DropDownStyle.DropDown;
            this.cmbNewCollation.Location = new System.Drawing.Point(147, 131);
            this.cmbNewCollation.Name = "cmbNewCollation";
            this.cmbNewCollation.Nullable = false;
            this.cmbNewCollation.Size = new System.Drawing.Size(281, 21);
            this.cmbNewCollation.TabIndex = 9;
            // 
            // frmCollationCard
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(455, 390);
            this.Controls.Add(this.frmCollationCard_Fill_Panel);
            this.Controls.Add(this._frmSetup_Toolbars_Dock_Area_Left);
            this.Controls.Add(this._frmSetup_Toolbars_Dock_Area_Right);
            this.Controls.Add(this._frmSetup_Toolbars_Dock_Area_Bottom);
            this.Controls.Add(this._frmSetup_Toolbars_Dock_Area_Top);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "frmCollationCard";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Change Collation";
            this.Load += new System.EventHandler(this.frmCollationCard_Load);
            ((System.ComponentModel.ISupportInitialize)(this.txtServer)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtDatabase)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtServerCollation)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtDatabaseCollation)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraToolbarsManager1)).EndInit();
            this.frmCollationCard_Fill_Panel.ClientArea.ResumeLayout(false);
            this.frmCollationCard_Fill_Panel.ClientArea.PerformLayout();
            this.frmCollationCard_Fill_Panel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.cmbNewCollation)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private Infragistics.Win.Misc.UltraLabel lblServer;
        private Infragistics.Win.Misc.UltraLabel lblDatabase;
        private Infragistics.Win.Misc.UltraLabel lblServerCollation;
        private Infragistics.Win.Misc.UltraLabel lblDatabaseCollation;
        private Infragistics.Win.Misc.UltraLabel lblNewCollation;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtServer;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtDatabase;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtServerCollation;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtDatabaseCollation;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsManager ultraToolbarsManager1;
        private Infragistics.Win.Misc.UltraPanel frmCollationCard_Fill_Panel;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _frmSetup_Toolbars_Dock_Area_Left;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _frmSetup_Toolbars_Dock_Area_Right;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _frmSetup_Toolbars_Dock_Area_Bottom;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _frmSetup_Toolbars_Dock_Area_Top;
        private Infragistics.Win.UltraWinEditors.UltraComboEditor cmbNewCollation;
        private System.Windows.Forms.ProgressBar progressBar1;
    }
}
