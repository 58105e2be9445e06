namespace CYVANO.MultiLicensingManager.Forms
{
    internal partial class frmSetup
    {
        private System.ComponentModel.IContainer components;
        private Infragistics.Win.UltraWinTabControl.UltraTabControl ultraTab;
        private Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage ultraTabSharedControlsPage1;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl1;
        private System.Windows.Forms.FolderBrowserDialog folderBrowser;
        private Infragistics.Win.Misc.UltraGroupBox ultraGroupBox5;
        private Infragistics.Win.Misc.UltraButton cmdSecurrity;
        private System.Windows.Forms.RadioButton optSqlAuth;
        private System.Windows.Forms.RadioButton optWinAuth;
        private Infragistics.Win.Misc.UltraButton cmdTest1;
        private System.Windows.Forms.Label llblDatabase;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtDatabase;
        private System.Windows.Forms.Label lblPassword;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtPassword;
        private System.Windows.Forms.Label lblUser;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtUser;
        private System.Windows.Forms.Label lblDbServer;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtDbServer;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsManager ultraToolbarsManager1;
        private Infragistics.Win.Misc.UltraPanel frmSetup_Fill_Panel;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _frmSetup_Toolbars_Dock_Area_Left;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _frmSetup_Toolbars_Dock_Area_Right;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _frmSetup_Toolbars_Dock_Area_Bottom;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _frmSetup_Toolbars_Dock_Area_Top;
        private System.Windows.Forms.Panel panel3;
        private Infragistics.Win.Misc.UltraLabel lblDataBaseConnTimeOut;
        private Infragistics.Win.UltraWinEditors.UltraNumericEditor txtTimeOutConn;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab1 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Save And Close");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Exit");
            Infragistics.Win.UltraWinToolbars.RibbonTab ribbonTab1 = new Infragistics.Win.UltraWinToolbars.RibbonTab("ribbon1");
            Infragistics.Win.UltraWinToolbars.RibbonGroup ribbonGroup1 = new Infragistics.Win.UltraWinToolbars.RibbonGroup("ribbonGroup1");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool3 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Save And Close");
            Infragistics.Win.UltraWinToolbars.RibbonGroup ribbonGroup2 = new Infragistics.Win.UltraWinToolbars.RibbonGroup("ribbonGroup2");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool4 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Exit");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool5 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Exit");
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ComboBoxTool comboBoxTool1 = new Infragistics.Win.UltraWinToolbars.ComboBoxTool("CUSTOMFILE");
            Infragistics.Win.ValueList valueList1 = new Infragistics.Win.ValueList(0);
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool6 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Save And Close");
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool7 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SAVEAS");
            Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmSetup));
            this.ultraTabPageControl1 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.panel3 = new System.Windows.Forms.Panel();
            this.ultraGroupBox5 = new Infragistics.Win.Misc.UltraGroupBox();
            this.txtTimeOutConn = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            this.lblDataBaseConnTimeOut = new Infragistics.Win.Misc.UltraLabel();
            this.cmdSecurrity = new Infragistics.Win.Misc.UltraButton();
            this.optSqlAuth = new System.Windows.Forms.RadioButton();
            this.optWinAuth = new System.Windows.Forms.RadioButton();
            this.cmdTest1 = new Infragistics.Win.Misc.UltraButton();
            this.llblDatabase = new System.Windows.Forms.Label();
            this.txtDatabase = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.lblPassword = new System.Windows.Forms.Label();
            this.txtPassword = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.lblUser = new System.Windows.Forms.Label();
            this.txtUser = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.lblDbServer = new System.Windows.Forms.Label();
            this.txtDbServer = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ultraTab = new Infragistics.Win.UltraWinTabControl.UltraTabControl();
            this.ultraTabSharedControlsPage1 = new Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage();
            this.folderBrowser = new System.Windows.Forms.FolderBrowserDialog();
            this.frmSetup_Fill_Panel = new Infragistics.Win.Misc.UltraPanel();
            this._frmSetup_Toolbars_Dock_Area_Left = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this.ultraToolbarsManager1 = new Infragistics.Win.UltraWinToolbars.UltraToolbarsManager(this.components);
            this._frmSetup_Toolbars_Dock_Area_Right = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._frmSetup_Toolbars_Dock_Area_Top = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._frmSetup_Toolbars_Dock_Area_Bottom = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this.ultraTabPageControl1.SuspendLayout();
            this.panel3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox5)).BeginInit();
            this.ultraGroupBox5.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtTimeOutConn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtDatabase)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtPassword)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtUser)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtDbServer)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraTab)).BeginInit();
            this.ultraTab.SuspendLayout();
            this.frmSetup_Fill_Panel.ClientArea.SuspendLayout();
            this.frmSetup_Fill_Panel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraToolbarsManager1)).BeginInit();
            this.SuspendLayout();
            // 
            // ultraTabPageControl1
            // 
            this.ultraTabPageControl1.Controls.Add(this.panel3);
            this.ultraTabPageControl1.Location = new System.Drawing.Point(1, 23);
            this.ultraTabPageControl1.Name = "ultraTabPageControl1";
            this.ultraTabPageControl1.Size = new System.Drawing.Size(372, 351);
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.ultraGroupBox5);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel3.Location = new System.Drawing.Point(0, 0);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(372, 351);
            this.panel3.TabIndex = 24;
            // 
            // ultraGroupBox5
            // 
            this.ultraGroupBox5.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            appearance1.BackColor = System.Drawing.SystemColors.Control;
            this.ultraGroupBox5.Appearance = appearance1;
            this.ultraGroupBox5.Controls.Add(this.txtTimeOutConn);
            this.ultraGroupBox5.Controls.Add(this.lblDataBaseConnTimeOut);
            this.ultraGroupBox5.Controls.Add(this.cmdSecurrity);
            this.ultraGroupBox5.Controls.Add(this.optSqlAuth);
            this.ultraGroupBox5.Controls.Add(this.optWinAuth);
            this.ultraGroupBox5.Controls.Add(this.cmdTest1);
            this.ultraGroupBox5.Controls.Add(this.llblDatabase);
            this.ultraGroupBox5.Controls.Add(this.txtDatabase);
            this.ultraGroupBox5.Controls.Add(this.lblPassword);
            this.ultraGroupBox5.Controls.Add(this.txtPassword);
            this.ultraGroupBox5.Controls.Add(this.lblUser);
            this.ultraGroupBox5.Controls.Add(this.txtUser);
            this.ultraGroupBox5.Controls.Add(this.lblDbServer);
            this.ultraGroupBox5.Controls.Add(this.txtDbServer);
            this.ultraGroupBox5.Location = new System.Drawing.Point(5, 5);
            this.ultraGroupBox5.Name = "ultraGroupBox5";
            this.ultraGroupBox5.Size = new System.Drawing.Size(364, 343);
            this.ultraGroupBox5.TabIndex = 0;
            this.ultraGroupBox5.Text = "Primary Database Server";
            // 
            // txtTimeOutConn
            // 
            this.txtTimeOutConn.Location = new System.Drawing.Point(148, 176);
            this.txtTimeOutConn.Name = "txtTimeOutConn";
            this.txtTimeOutConn.PromptChar = ' ';
            this.txtTimeOutConn.Size = new System.Drawing.Size(210, 21);
            this.txtTimeOutConn.TabIndex = 25;
            // 
            // lblDataBaseConnTimeOut
            // 
            this.lblDataBaseConnTimeOut.Location = new System.Drawing.Point(6, 180);
            this.lblDataBaseConnTimeOut.Name = "lblDataBaseConnTimeOut";
            this.lblDataBaseConnTimeOut.Size = new System.Drawing.Size(114, 17);
            this.lblDataBaseConnTimeOut.TabIndex = 24;
            this.lblDataBaseConnTimeOut.Text = "Connection timeout";
            // 
            // cmdSecurrity
            // 
            this.cmdSecurrity.AcceptsFocus = false;
            this.cmdSecurrity.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Office2007RibbonButton;
            this.cmdSecurrity.Location = new System.Drawing.Point(6, 219);
            this.cmdSecurrity.Name = "cmdSecurrity";
            this.cmdSecurrity.Size = new System.Drawing.Size(114, 23);
            this.cmdSecurrity.TabIndex = 22;
            this.cmdSecurrity.Text = "Change Password";
            this.cmdSecurrity.Visible = false;
            // 
            // optSqlAuth
            // 
            this.optSqlAuth.AutoSize = true;
            this.optSqlAuth.BackColor = System.Drawing.Color.Transparent;
            this.optSqlAuth.Location = new System.Drawing.Point(6, 98);
            this.optSqlAuth.Name = "optSqlAuth";
            this.optSqlAuth.Size = new System.Drawing.Size(173, 17);
            this.optSqlAuth.TabIndex = 17;
            this.optSqlAuth.TabStop = true;
            this.optSqlAuth.Text = "Use SQL Server Authentication";
            this.optSqlAuth.UseVisualStyleBackColor = false;
            // 
            // optWinAuth
            // 
            this.optWinAuth.AutoSize = true;
            this.optWinAuth.BackColor = System.Drawing.Color.Transparent;
            this.optWinAuth.Location = new System.Drawing.Point(6, 71);
            this.optWinAuth.Name = "optWinAuth";
            this.optWinAuth.Size = new System.Drawing.Size(162, 17);
            this.optWinAuth.TabIndex = 16;
            this.optWinAuth.TabStop = true;
            this.optWinAuth.Text = "Use Windows Authentication";
            this.optWinAuth.UseVisualStyleBackColor = false;
            // 
            // cmdTest1
            // 
            this.cmdTest1.AcceptsFocus = false;
            this.cmdTest1.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Office2007RibbonButton;
            this.cmdTest1.Location = new System.Drawing.Point(205, 219);
            this.cmdTest1.Name = "cmdTest1";
            this.cmdTest1.Size = new System.Drawing.Size(153, 23);
            this.cmdTest1.TabIndex = 23;
            this.cmdTest1.Text = "&Test Database Connection";
            this.cmdTest1.Click += new System.EventHandler(this.cmdTest1_Click);
            // 
            // llblDatabase
            // 
            this.llblDatabase.BackColor = System.Drawing.Color.Transparent;
            this.llblDatabase.Location = new System.Drawing.Point(6, 44);
            this.llblDatabase.Name = "llblDatabase";
            this.llblDatabase.Size = new System.Drawing.Size(134, 20);
            this.llblDatabase.TabIndex = 14;
            this.llblDatabase.Text = "Database:";
            this.llblDatabase.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtDatabase
            // 
            this.txtDatabase.Location = new System.Drawing.Point(148, 44);
            this.txtDatabase.Name = "txtDatabase";
            this.txtDatabase.Size = new System.Drawing.Size(210, 21);
            this.txtDatabase.TabIndex = 15;
            // 
            // lblPassword
            // 
            this.lblPassword.BackColor = System.Drawing.Color.Transparent;
            this.lblPassword.Location = new System.Drawing.Point(6, 150);
            this.lblPassword.Name = "lblPassword";
            this.lblPassword.Size = new System.Drawing.Size(114, 20);
            this.lblPassword.TabIndex = 20;
            this.lblPassword.Text = "Password:";
            this.lblPassword.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtPassword
            // 
            this.txtPassword.Location = new System.Drawing.Point(148, 149);
            this.txtPassword.Name = "txtPassword";
            this.txtPassword.PasswordChar = '*';
            this.txtPassword.Size = new System.Drawing.Size(210, 21);
            this.txtPassword.TabIndex = 21;
            // 
            // lblUser
            // 
            this.lblUser.BackColor = System.Drawing.Color.Transparent;
            this.lblUser.Location = new System.Drawing.Point(6, 125);
            this.lblUser.Name = "lblUser";
            this.lblUser.Size = new System.Drawing.Size(114, 20);
            this.lblUser.TabIndex = 18;
            this.lblUser.Text = "User name:";
            this.lblUser.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtUser
            // 
            this.txtUser.Location = new System.Drawing.Point(148, 122);
            this.txtUser.Name = "txtUser";
            this.txtUser.Size = new System.Drawing.Size(210, 21);
            this.txtUser.TabIndex = 19;
            // 
            // lblDbServer
            // 
            this.lblDbServer.BackColor = System.Drawing.Color.Transparent;
            this.lblDbServer.Location = new System.Drawing.Point(6, 19);
            this.lblDbServer.Name = "lblDbServer";
            this.lblDbServer.Size = new System.Drawing.Size(134, 20);
            this.lblDbServer.TabIndex = 12;
            this.lblDbServer.Text = "Server Name:";
            this.lblDbServer.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtDbServer
            // 
            this.txtDbServer.Location = new System.Drawing.Point(148, 17);
            this.txtDbServer.Name = "txtDbServer";
            this.txtDbServer.Size = new System.Drawing.Size(210, 21);
            this.txtDbServer.TabIndex = 13;
            // 
            // ultraTab
            // 
            this.ultraTab.Controls.Add(this.ultraTabSharedControlsPage1);
            this.ultraTab.Controls.Add(this.ultraTabPageControl1);
            this.ultraTab.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ultraTab.Location = new System.Drawing.Point(0, 0);
            this.ultraTab.Name = "ultraTab";
            this.ultraTab.SharedControlsPage = this.ultraTabSharedControlsPage1;
            this.ultraTab.Size = new System.Drawing.Size(376, 377);
            this.ultraTab.TabIndex = 4;
            this.ultraTab.TabLayoutStyle = Infragistics.Win.UltraWinTabs.TabLayoutStyle.MultiRowSizeToFit;
            ultraTab1.Key = "DB";
            ultraTab1.TabPage = this.ultraTabPageControl1;
            ultraTab1.Text = "Database";
            this.ultraTab.Tabs.AddRange(new Infragistics.Win.UltraWinTabControl.UltraTab[] {
            ultraTab1});
            this.ultraTab.TabsPerRow = 4;
            // 
            // ultraTabSharedControlsPage1
            // 
            this.ultraTabSharedControlsPage1.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabSharedControlsPage1.Name = "ultraTabSharedControlsPage1";
            this.ultraTabSharedControlsPage1.Size = new System.Drawing.Size(372, 351);
            // 
            // frmSetup_Fill_Panel
            // 
            this.frmSetup_Fill_Panel.ClientArea.Controls.Add(this.ultraTab);
            this.frmSetup_Fill_Panel.Cursor = System.Windows.Forms.Cursors.Default;
            this.frmSetup_Fill_Panel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.frmSetup_Fill_Panel.Location = new System.Drawing.Point(8, 151);
            this.frmSetup_Fill_Panel.Name = "frmSetup_Fill_Panel";
            this.frmSetup_Fill_Panel.Size = new System.Drawing.Size(376, 377);
            this.frmSetup_Fill_Panel.TabIndex = 0;
            // 
            // _frmSetup_Toolbars_Dock_Area_Left
            // 
            this._frmSetup_Toolbars_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._frmSetup_Toolbars_Dock_Area_Left.BackColor = System.Drawing.Color.FromArgb(191, 219, 255);
            this._frmSetup_Toolbars_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Left;
            this._frmSetup_Toolbars_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
            this._frmSetup_Toolbars_Dock_Area_Left.InitialResizeAreaExtent = 8;
            this._frmSetup_Toolbars_Dock_Area_Left.Location = new System.Drawing.Point(0, 151);
            this._frmSetup_Toolbars_Dock_Area_Left.Name = "_frmSetup_Toolbars_Dock_Area_Left";
            this._frmSetup_Toolbars_Dock_Area_Left.Size = new System.Drawing.Size(8, 377);
            this._frmSetup_Toolbars_Dock_Area_Left.ToolbarsManager = this.ultraToolbarsManager1;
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
            ribbonTab1.Caption = "Home";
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
            this.ultraToolbarsManager1.Style = Infragistics.Win.UltraWinToolbars.ToolbarStyle.Office2007;
            appearance2.Image = resources.GetObject("appearance2.Image");
            buttonTool5.SharedPropsInternal.AppearancesLarge.Appearance = appearance2;
            appearance3.Image = resources.GetObject("appearance3.Image");
            buttonTool5.SharedPropsInternal.AppearancesSmall.Appearance = appearance3;
            buttonTool5.SharedPropsInternal.Caption = "Close";
            comboBoxTool1.SharedPropsInternal.Caption = "File Name:";
            comboBoxTool1.ValueList = valueList1;
            appearance4.Image = resources.GetObject("appearance4.Image");
            buttonTool6.SharedPropsInternal.AppearancesLarge.Appearance = appearance4;
            appearance5.Image = resources.GetObject("appearance5.Image");
            buttonTool6.SharedPropsInternal.AppearancesSmall.Appearance = appearance5;
            buttonTool6.SharedPropsInternal.Caption = "Save And Close";
            appearance6.Image = resources.GetObject("appearance6.Image");
            buttonTool7.SharedPropsInternal.AppearancesLarge.Appearance = appearance6;
            buttonTool7.SharedPropsInternal.Caption = "Save As and Close";
            buttonTool7.SharedPropsInternal.Visible = false;
            this.ultraToolbarsManager1.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool5,
            comboBoxTool1,
            buttonTool6,
            buttonTool7});
            this.ultraToolbarsManager1.ToolClick += new Infragistics.Win.UltraWinToolbars.ToolClickEventHandler(this.ultraToolbarsManager1_ToolClick);
            // 
            // _frmSetup_Toolbars_Dock_Area_Right
            // 
            this._frmSetup_Toolbars_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._frmSetup_Toolbars_Dock_Area_Right.BackColor = System.Drawing.Color.FromArgb(191, 219, 255);
            this._frmSetup_Toolbars_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Right;
            this._frmSetup_Toolbars_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
            this._frmSetup_Toolbars_Dock_Area_Right.InitialResizeAreaExtent = 8;
            this._frmSetup_Toolbars_Dock_Area_Right.Location = new System.Drawing.Point(384, 151);
            this._frmSetup_Toolbars_Dock_Area_Right.Name = "_frmSetup_Toolbars_Dock_Area_Right";
            this._frmSetup_Toolbars_Dock_Area_Right.Size = new System.Drawing.Size(8, 377);
            this._frmSetup_Toolbars_Dock_Area_Right.ToolbarsManager = this.ultraToolbarsManager1;
            // 
            // _frmSetup_Toolbars_Dock_Area_Top
            // 
            this._frmSetup_Toolbars_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._frmSetup_Toolbars_Dock_Area_Top.BackColor = System.Drawing.Color.FromArgb(191, 219, 255);
            this._frmSetup_Toolbars_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Top;
            this._frmSetup_Toolbars_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
            this._frmSetup_Toolbars_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
            this._frmSetup_Toolbars_Dock_Area_Top.Name = "_frmSetup_Toolbars_Dock_Area_Top";
            this._frmSetup_Toolbars_Dock_Area_Top.Size = new System.Drawing.Size(392, 151);
            this._frmSetup_Toolbars_Dock_Area_Top.ToolbarsManager = this.ultraToolbarsManager1;
            // 
            // _frmSetup_Toolbars_Dock_Area_Bottom
            // 
            this._frmSetup_Toolbars_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._frmSetup_Toolbars_Dock_Area_Bottom.BackColor = System.Drawing.Color.FromArgb(191, 219, 255);
            this._frmSetup_Toolbars_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Bottom;
            this._frmSetup_Toolbars_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
            this._frmSetup_Toolbars_Dock_Area_Bottom.InitialResizeAreaExtent = 8;
            this._frmSetup_Toolbars_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 528);
            this._frmSetup_Toolbars_Dock_Area_Bottom.Name = "_frmSetup_Toolbars_Dock_Area_Bottom";
            this._frmSetup_Toolbars_Dock_Area_Bottom.Size = new System.Drawing.Size(392, 8);
            this._frmSetup_Toolbars_Dock_Area_Bottom.ToolbarsManager = this.ultraToolbarsManager1;
            // 
            // frmSetup
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(392, 536);
            this.Controls.Add(this.frmSetup_Fill_Panel);
            this.Controls.Add(this._frmSetup_Toolbars_Dock_Area_Left);
            this.Controls.Add(this._frmSetup_Toolbars_Dock_Area_Right);
            this.Controls.Add(this._frmSetup_Toolbars_Dock_Area_Bottom);
            this.Controls.Add(this._frmSetup_Toolbars_Dock_Area_Top);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmSetup";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Configuration";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmSetup_FormClosing);
            this.ultraTabPageControl1.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox5)).EndInit();
            this.ultraGroupBox5.ResumeLayout(false);
            this.ultraGroupBox5.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtTimeOutConn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtDatabase)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtPassword)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtUser)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtDbServer)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraTab)).EndInit();
            this.ultraTab.ResumeLayout(false);
            this.frmSetup_Fill_Panel.ClientArea.ResumeLayout(false);
            this.frmSetup_Fill_Panel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ultraToolbarsManager1)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
