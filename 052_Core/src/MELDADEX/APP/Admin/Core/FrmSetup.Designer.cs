namespace MELDADEX.APP.Admin.Core
{
    internal partial class frmSetup : System.Windows.Forms.Form
    {
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            Infragistics.Win.Appearance appearance49 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance54 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinEditors.EditorButton editorButton27 = new Infragistics.Win.UltraWinEditors.EditorButton();
            Infragistics.Win.Appearance appearance55 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinEditors.EditorButton editorButton11 = new Infragistics.Win.UltraWinEditors.EditorButton();
            Infragistics.Win.Appearance appearance46 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinEditors.EditorButton editorButton13 = new Infragistics.Win.UltraWinEditors.EditorButton();
            Infragistics.Win.Appearance appearance48 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinEditors.EditorButton editorButton12 = new Infragistics.Win.UltraWinEditors.EditorButton();
            Infragistics.Win.Appearance appearance47 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinEditors.EditorButton editorButton42 = new Infragistics.Win.UltraWinEditors.EditorButton();
            Infragistics.Win.Appearance appearance89 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinEditors.EditorButton editorButton43 = new Infragistics.Win.UltraWinEditors.EditorButton();
            Infragistics.Win.Appearance appearance51 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinEditors.EditorButton editorButton44 = new Infragistics.Win.UltraWinEditors.EditorButton();
            Infragistics.Win.Appearance appearance52 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinEditors.EditorButton editorButton45 = new Infragistics.Win.UltraWinEditors.EditorButton();
            Infragistics.Win.Appearance appearance50 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinEditors.EditorButton editorButton46 = new Infragistics.Win.UltraWinEditors.EditorButton();
            Infragistics.Win.Appearance appearance56 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinEditors.EditorButton editorButton47 = new Infragistics.Win.UltraWinEditors.EditorButton();
            Infragistics.Win.Appearance appearance57 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinEditors.EditorButton editorButton28 = new Infragistics.Win.UltraWinEditors.EditorButton();
            Infragistics.Win.Appearance appearance60 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinEditors.EditorButton editorButton29 = new Infragistics.Win.UltraWinEditors.EditorButton();
            Infragistics.Win.Appearance appearance61 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinEditors.EditorButton editorButton48 = new Infragistics.Win.UltraWinEditors.EditorButton("Delete");
            Infragistics.Win.Appearance appearance62 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinEditors.EditorButton editorButton49 = new Infragistics.Win.UltraWinEditors.EditorButton("Add");
            Infragistics.Win.Appearance appearance63 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinEditors.EditorButton editorButton50 = new Infragistics.Win.UltraWinEditors.EditorButton("Delete");
            Infragistics.Win.Appearance appearance64 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinEditors.EditorButton editorButton51 = new Infragistics.Win.UltraWinEditors.EditorButton("Add");
            Infragistics.Win.Appearance appearance65 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinEditors.EditorButton editorButton52 = new Infragistics.Win.UltraWinEditors.EditorButton("Delete");
            Infragistics.Win.Appearance appearance66 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinEditors.EditorButton editorButton53 = new Infragistics.Win.UltraWinEditors.EditorButton("Add");
            Infragistics.Win.Appearance appearance67 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab1 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab2 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab3 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab4 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab5 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab6 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab7 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab8 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab9 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab10 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab11 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab12 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Save And Close");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Exit");
            Infragistics.Win.UltraWinToolbars.RibbonTab ribbonTab1 = new Infragistics.Win.UltraWinToolbars.RibbonTab("ribbon1");
            Infragistics.Win.UltraWinToolbars.RibbonGroup ribbonGroup1 = new Infragistics.Win.UltraWinToolbars.RibbonGroup("ribbonGroup1");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool6 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Save And Close");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool7 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SAVEAS");
            Infragistics.Win.UltraWinToolbars.RibbonGroup ribbonGroup3 = new Infragistics.Win.UltraWinToolbars.RibbonGroup("ribbonGroup2");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool8 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Exit");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool9 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Exit");
            Infragistics.Win.Appearance appearance20 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance19 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ComboBoxTool comboBoxTool1 = new Infragistics.Win.UltraWinToolbars.ComboBoxTool("CUSTOMFILE");
            Infragistics.Win.ValueList valueList5 = new Infragistics.Win.ValueList(0);
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool10 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Save And Close");
            Infragistics.Win.Appearance appearance23 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance22 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool11 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SAVEAS");
            Infragistics.Win.Appearance appearance25 = new Infragistics.Win.Appearance();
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
            this.ultraTabPageControl6 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.panel4 = new System.Windows.Forms.Panel();
            this.ultraGroupBox1 = new Infragistics.Win.Misc.UltraGroupBox();
            this.txtPicture = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.lblPic = new Infragistics.Win.Misc.UltraLabel();
            this.txtRegNumber = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            this.txtStoreLogo = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.cmbLanguage = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.ultraTabPageControl7 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.panel5 = new System.Windows.Forms.Panel();
            this.ultraGroupBox3 = new Infragistics.Win.Misc.UltraGroupBox();
            this.txtActiveReport = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.lblActiveReport = new Infragistics.Win.Misc.UltraLabel();
            this.lblReports = new System.Windows.Forms.Label();
            this.txtReports = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.lblPictures = new System.Windows.Forms.Label();
            this.txtPictures = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.lblReceipts = new System.Windows.Forms.Label();
            this.txtReceipts = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.lblLabels = new System.Windows.Forms.Label();
            this.txtLabel = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ultraTabPageControl5 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.panel6 = new System.Windows.Forms.Panel();
            this.ultraGroupBox2 = new Infragistics.Win.Misc.UltraGroupBox();
            this.label8 = new System.Windows.Forms.Label();
            this.txtAccStatment = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.label7 = new System.Windows.Forms.Label();
            this.txtTranReceive = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.label6 = new System.Windows.Forms.Label();
            this.txtInvTrans = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.label5 = new System.Windows.Forms.Label();
            this.txtPOReceive = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.lblFPReports = new System.Windows.Forms.Label();
            this.txtPOrder = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ultraTabPageControl8 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.panel9 = new System.Windows.Forms.Panel();
            this.ultraTabPageControl9 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.panel7 = new System.Windows.Forms.Panel();
            this.ultraGroupBox4 = new Infragistics.Win.Misc.UltraGroupBox();
            this.rdbSqlAuth = new System.Windows.Forms.RadioButton();
            this.rdbWinAuth = new System.Windows.Forms.RadioButton();
            this.txtOffTimeout = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            this.btnTestDbConnection = new Infragistics.Win.Misc.UltraButton();
            this.txtOffDb = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.txtOffPwd = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.txtOffUname = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.label13 = new System.Windows.Forms.Label();
            this.txtOffServer = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.label9 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.ultraTabPageControl10 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.ultraTabPageControl2 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.panel1 = new System.Windows.Forms.Panel();
            this.lblCnServer = new System.Windows.Forms.Label();
            this.lblSPN = new System.Windows.Forms.Label();
            this.cmdTest2 = new Infragistics.Win.Misc.UltraButton();
            this.txtSPN = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.lblPortNumber = new System.Windows.Forms.Label();
            this.cmbTransport = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
            this.txtCnServer = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.lblTransport = new System.Windows.Forms.Label();
            this.numPortNumber = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            this.ultraTabPageControl4 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.panel8 = new System.Windows.Forms.Panel();
            this.lblIPServer = new System.Windows.Forms.Label();
            this.numSession = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            this.txtIPServer = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.lblSession = new System.Windows.Forms.Label();
            this.numPortLocal = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            this.numPortSys = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            this.chkLocal = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.lblPortSys = new System.Windows.Forms.Label();
            this.numPortTcp = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            this.chkTcp = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.ultraTabPageControl3 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.panel2 = new System.Windows.Forms.Panel();
            this.cmbExcep = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
            this.cmbLang = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
            this.lblExcep = new System.Windows.Forms.Label();
            this.lblLang = new System.Windows.Forms.Label();
            this.ultraTabPageControl11 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.panel10 = new System.Windows.Forms.Panel();
            this.txtLayoutFolder = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.lblLayoutFolder = new Infragistics.Win.Misc.UltraLabel();
            this.txtMainLayout = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.txtPanelsFolder = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ultraLabel2 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel1 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraTabPageControl12 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.panel11 = new System.Windows.Forms.Panel();
            this.ultraGroupBox6 = new Infragistics.Win.Misc.UltraGroupBox();
            this.lblReqSecureConnection = new Infragistics.Win.Misc.UltraLabel();
            this.chkReqSecureConnection = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.txtSmtpUserName = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.lblSmtpUserName = new Infragistics.Win.Misc.UltraLabel();
            this.lblEmailTo = new Infragistics.Win.Misc.UltraLabel();
            this.txtEmailTo = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.btnTestMail = new Infragistics.Win.Misc.UltraButton();
            this.ultraLabel3 = new Infragistics.Win.Misc.UltraLabel();
            this.lblSmtpPort = new Infragistics.Win.Misc.UltraLabel();
            this.cmbAuth = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
            this.lblSmtpHost = new Infragistics.Win.Misc.UltraLabel();
            this.lblSmtpPassword = new Infragistics.Win.Misc.UltraLabel();
            this.txtSmtpPassword = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.txtSmtpHost = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.txtSmtpEmailFrom = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.txtSmtpPort = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.lblSmtpEmailFrom = new Infragistics.Win.Misc.UltraLabel();
            this.lblEmailSub = new Infragistics.Win.Misc.UltraLabel();
            this.txtEmailSub = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.lblERecipt = new Infragistics.Win.Misc.UltraLabel();
            this.chkEReceipt = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.ultraTab = new Infragistics.Win.UltraWinTabControl.UltraTabControl();
            this.ultraTabSharedControlsPage1 = new Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage();
            this.folderBrowser = new System.Windows.Forms.FolderBrowserDialog();
            this.frmSetup_Fill_Panel = new Infragistics.Win.Misc.UltraPanel();
            this._frmSetup_Toolbars_Dock_Area_Left = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._frmSetup_Toolbars_Dock_Area_Right = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._frmSetup_Toolbars_Dock_Area_Top = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._frmSetup_Toolbars_Dock_Area_Bottom = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this.ultraToolbarsManager1 = new Infragistics.Win.UltraWinToolbars.UltraToolbarsManager(this.components);
            this.ultraTabPageControl1.SuspendLayout();
            this.panel3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox5)).BeginInit();
            this.ultraGroupBox5.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtTimeOutConn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtDatabase)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtPassword)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtUser)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtDbServer)).BeginInit();
            this.ultraTabPageControl6.SuspendLayout();
            this.panel4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox1)).BeginInit();
            this.ultraGroupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtPicture)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtRegNumber)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtStoreLogo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbLanguage)).BeginInit();
            this.ultraTabPageControl7.SuspendLayout();
            this.panel5.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox3)).BeginInit();
            this.ultraGroupBox3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtActiveReport)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtReports)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtPictures)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtReceipts)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtLabel)).BeginInit();
            this.ultraTabPageControl5.SuspendLayout();
            this.panel6.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox2)).BeginInit();
            this.ultraGroupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtAccStatment)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtTranReceive)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtInvTrans)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtPOReceive)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtPOrder)).BeginInit();
            this.ultraTabPageControl8.SuspendLayout();
            this.ultraTabPageControl9.SuspendLayout();
            this.panel7.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox4)).BeginInit();
            this.ultraGroupBox4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtOffTimeout)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtOffDb)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtOffPwd)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtOffUname)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtOffServer)).BeginInit();
            this.ultraTabPageControl2.SuspendLayout();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtSPN)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbTransport)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtCnServer)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numPortNumber)).BeginInit();
            this.ultraTabPageControl4.SuspendLayout();
            this.panel8.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numSession)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtIPServer)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numPortLocal)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numPortSys)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkLocal)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numPortTcp)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkTcp)).BeginInit();
            this.ultraTabPageControl3.SuspendLayout();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cmbExcep)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbLang)).BeginInit();
            this.ultraTabPageControl11.SuspendLayout();
            this.panel10.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtLayoutFolder)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtMainLayout)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtPanelsFolder)).BeginInit();
            this.ultraTabPageControl12.SuspendLayout();
            this.panel11.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox6)).BeginInit();
            this.ultraGroupBox6.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkReqSecureConnection)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtSmtpUserName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtEmailTo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbAuth)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtSmtpPassword)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtSmtpHost)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtSmtpEmailFrom)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtSmtpPort)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtEmailSub)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkEReceipt)).BeginInit();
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
            this.ultraTabPageControl1.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabPageControl1.Name = "ultraTabPageControl1";
            this.ultraTabPageControl1.Size = new System.Drawing.Size(372, 311);
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.ultraGroupBox5);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel3.Location = new System.Drawing.Point(0, 0);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(372, 311);
            this.panel3.TabIndex = 24;
            // 
            // ultraGroupBox5
            // 
            this.ultraGroupBox5.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            appearance49.BackColor = System.Drawing.SystemColors.Control;
            this.ultraGroupBox5.Appearance = appearance49;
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
            this.ultraGroupBox5.Size = new System.Drawing.Size(364, 303);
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
            this.cmdSecurrity.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Office2010BackstageButton;
            this.cmdSecurrity.Location = new System.Drawing.Point(6, 219);
            this.cmdSecurrity.Name = "cmdSecurrity";
            this.cmdSecurrity.Size = new System.Drawing.Size(114, 23);
            this.cmdSecurrity.TabIndex = 22;
            this.cmdSecurrity.Text = "Change Password";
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
            this.cmdTest1.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Office2010BackstageButton;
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
            // ultraTabPageControl6
            // 
            this.ultraTabPageControl6.Controls.Add(this.panel4);
            this.ultraTabPageControl6.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabPageControl6.Name = "ultraTabPageControl6";
            this.ultraTabPageControl6.Size = new System.Drawing.Size(372, 311);
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.ultraGroupBox1);
            this.panel4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel4.Location = new System.Drawing.Point(0, 0);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(372, 311);
            this.panel4.TabIndex = 9;
            // 
            // ultraGroupBox1
            // 
            this.ultraGroupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            appearance54.BackColor = System.Drawing.SystemColors.Control;
            this.ultraGroupBox1.Appearance = appearance54;
            this.ultraGroupBox1.Controls.Add(this.txtPicture);
            this.ultraGroupBox1.Controls.Add(this.lblPic);
            this.ultraGroupBox1.Controls.Add(this.txtRegNumber);
            this.ultraGroupBox1.Controls.Add(this.txtStoreLogo);
            this.ultraGroupBox1.Controls.Add(this.cmbLanguage);
            this.ultraGroupBox1.Controls.Add(this.label3);
            this.ultraGroupBox1.Controls.Add(this.label2);
            this.ultraGroupBox1.Controls.Add(this.label1);
            this.ultraGroupBox1.Location = new System.Drawing.Point(5, 5);
            this.ultraGroupBox1.Name = "ultraGroupBox1";
            this.ultraGroupBox1.Size = new System.Drawing.Size(364, 303);
            this.ultraGroupBox1.TabIndex = 0;
            this.ultraGroupBox1.Text = "Register Settings";
            // 
            // txtPicture
            // 
            appearance55.Image = global::Admin.properties.ImgAppAdmin.Lookup;
            editorButton27.Appearance = appearance55;
            this.txtPicture.ButtonsRight.Add(editorButton27);
            this.txtPicture.Location = new System.Drawing.Point(127, 101);
            this.txtPicture.Name = "txtPicture";
            this.txtPicture.Size = new System.Drawing.Size(232, 21);
            this.txtPicture.TabIndex = 10;
            // 
            // lblPic
            // 
            this.lblPic.Location = new System.Drawing.Point(6, 101);
            this.lblPic.Name = "lblPic";
            this.lblPic.Size = new System.Drawing.Size(113, 23);
            this.lblPic.TabIndex = 9;
            this.lblPic.Text = "Store Picture";
            // 
            // txtRegNumber
            // 
            this.txtRegNumber.Location = new System.Drawing.Point(127, 23);
            this.txtRegNumber.MinValue = 0;
            this.txtRegNumber.Name = "txtRegNumber";
            this.txtRegNumber.Nullable = true;
            this.txtRegNumber.NullText = "0";
            this.txtRegNumber.PromptChar = ' ';
            this.txtRegNumber.Size = new System.Drawing.Size(136, 21);
            this.txtRegNumber.TabIndex = 8;
            // 
            // txtStoreLogo
            // 
            appearance46.Image = global::Admin.properties.ImgAppAdmin.Lookup;
            editorButton11.Appearance = appearance46;
            this.txtStoreLogo.ButtonsRight.Add(editorButton11);
            this.txtStoreLogo.Location = new System.Drawing.Point(127, 75);
            this.txtStoreLogo.Name = "txtStoreLogo";
            this.txtStoreLogo.Size = new System.Drawing.Size(232, 21);
            this.txtStoreLogo.TabIndex = 6;
            this.txtStoreLogo.EditorButtonClick += new Infragistics.Win.UltraWinEditors.EditorButtonEventHandler(this.txtStoreLogo_EditorButtonClick);
            // 
            // cmbLanguage
            // 
            this.cmbLanguage.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
            this.cmbLanguage.Location = new System.Drawing.Point(127, 49);
            this.cmbLanguage.Name = "cmbLanguage";
            this.cmbLanguage.Size = new System.Drawing.Size(232, 21);
            this.cmbLanguage.TabIndex = 5;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(6, 75);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(58, 13);
            this.label3.TabIndex = 2;
            this.label3.Text = "Store &logo:";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(6, 49);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(58, 13);
            this.label2.TabIndex = 1;
            this.label2.Text = "Lan&guage:";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(8, 23);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(47, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "&Number:";
            // 
            // ultraTabPageControl7
            // 
            this.ultraTabPageControl7.Controls.Add(this.panel5);
            this.ultraTabPageControl7.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabPageControl7.Name = "ultraTabPageControl7";
            this.ultraTabPageControl7.Size = new System.Drawing.Size(372, 311);
            // 
            // panel5
            // 
            this.panel5.Controls.Add(this.ultraGroupBox3);
            this.panel5.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel5.Location = new System.Drawing.Point(0, 0);
            this.panel5.Name = "panel5";
            this.panel5.Size = new System.Drawing.Size(372, 311);
            this.panel5.TabIndex = 28;
            // 
            // ultraGroupBox3
            // 
            this.ultraGroupBox3.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.ultraGroupBox3.Controls.Add(this.txtActiveReport);
            this.ultraGroupBox3.Controls.Add(this.lblActiveReport);
            this.ultraGroupBox3.Controls.Add(this.lblReports);
            this.ultraGroupBox3.Controls.Add(this.txtReports);
            this.ultraGroupBox3.Controls.Add(this.lblPictures);
            this.ultraGroupBox3.Controls.Add(this.txtPictures);
            this.ultraGroupBox3.Controls.Add(this.lblReceipts);
            this.ultraGroupBox3.Controls.Add(this.txtReceipts);
            this.ultraGroupBox3.Controls.Add(this.lblLabels);
            this.ultraGroupBox3.Controls.Add(this.txtLabel);
            this.ultraGroupBox3.Location = new System.Drawing.Point(5, 5);
            this.ultraGroupBox3.Name = "ultraGroupBox3";
            this.ultraGroupBox3.Size = new System.Drawing.Size(364, 303);
            this.ultraGroupBox3.TabIndex = 1;
            this.ultraGroupBox3.Text = "File Paths";
            // 
            // txtActiveReport
            // 
            appearance48.Image = global::Admin.properties.ImgAppAdmin.Lookup;
            editorButton13.Appearance = appearance48;
            this.txtActiveReport.ButtonsRight.Add(editorButton13);
            this.txtActiveReport.Location = new System.Drawing.Point(104, 128);
            this.txtActiveReport.Name = "txtActiveReport";
            this.txtActiveReport.Size = new System.Drawing.Size(254, 21);
            this.txtActiveReport.TabIndex = 27;
            // 
            // lblActiveReport
            // 
            this.lblActiveReport.Location = new System.Drawing.Point(8, 130);
            this.lblActiveReport.Name = "lblActiveReport";
            this.lblActiveReport.Size = new System.Drawing.Size(82, 20);
            this.lblActiveReport.TabIndex = 26;
            this.lblActiveReport.Text = "Active Reports:";
            // 
            // lblReports
            // 
            this.lblReports.BackColor = System.Drawing.Color.Transparent;
            this.lblReports.Location = new System.Drawing.Point(6, 102);
            this.lblReports.Name = "lblReports";
            this.lblReports.Size = new System.Drawing.Size(82, 20);
            this.lblReports.TabIndex = 24;
            this.lblReports.Text = "&Reports:";
            this.lblReports.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtReports
            // 
            appearance47.Image = global::Admin.properties.ImgAppAdmin.Lookup;
            editorButton12.Appearance = appearance47;
            this.txtReports.ButtonsRight.Add(editorButton12);
            this.txtReports.Location = new System.Drawing.Point(104, 101);
            this.txtReports.Name = "txtReports";
            this.txtReports.Size = new System.Drawing.Size(255, 21);
            this.txtReports.TabIndex = 25;
            this.txtReports.EditorButtonClick += new Infragistics.Win.UltraWinEditors.EditorButtonEventHandler(this.txtReports_EditorButtonClick);
            // 
            // lblPictures
            // 
            this.lblPictures.BackColor = System.Drawing.Color.Transparent;
            this.lblPictures.Location = new System.Drawing.Point(6, 75);
            this.lblPictures.Name = "lblPictures";
            this.lblPictures.Size = new System.Drawing.Size(82, 20);
            this.lblPictures.TabIndex = 22;
            this.lblPictures.Text = "Pict&ures:";
            this.lblPictures.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtPictures
            // 
            appearance89.Image = global::Admin.properties.ImgAppAdmin.Lookup;
            editorButton42.Appearance = appearance89;
            this.txtPictures.ButtonsRight.Add(editorButton42);
            this.txtPictures.Location = new System.Drawing.Point(104, 74);
            this.txtPictures.Name = "txtPictures";
            this.txtPictures.Size = new System.Drawing.Size(255, 21);
            this.txtPictures.TabIndex = 23;
            this.txtPictures.EditorButtonClick += new Infragistics.Win.UltraWinEditors.EditorButtonEventHandler(this.txtPictures_EditorButtonClick);
            // 
            // lblReceipts
            // 
            this.lblReceipts.BackColor = System.Drawing.Color.Transparent;
            this.lblReceipts.Location = new System.Drawing.Point(6, 48);
            this.lblReceipts.Name = "lblReceipts";
            this.lblReceipts.Size = new System.Drawing.Size(82, 20);
            this.lblReceipts.TabIndex = 20;
            this.lblReceipts.Text = "Rece&ipts:";
            this.lblReceipts.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtReceipts
            // 
            appearance51.Image = global::Admin.properties.ImgAppAdmin.Lookup;
            editorButton43.Appearance = appearance51;
            this.txtReceipts.ButtonsRight.Add(editorButton43);
            this.txtReceipts.Location = new System.Drawing.Point(104, 47);
            this.txtReceipts.Name = "txtReceipts";
            this.txtReceipts.Size = new System.Drawing.Size(255, 21);
            this.txtReceipts.TabIndex = 21;
            this.txtReceipts.EditorButtonClick += new Infragistics.Win.UltraWinEditors.EditorButtonEventHandler(this.txtReceipts_EditorButtonClick);
            // 
            // lblLabels
            // 
            this.lblLabels.BackColor = System.Drawing.Color.Transparent;
            this.lblLabels.Location = new System.Drawing.Point(6, 20);
            this.lblLabels.Name = "lblLabels";
            this.lblLabels.Size = new System.Drawing.Size(82, 20);
            this.lblLabels.TabIndex = 18;
            this.lblLabels.Text = "&Labels:";
            this.lblLabels.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtLabel
            // 
            appearance52.Image = global::Admin.properties.ImgAppAdmin.Lookup;
            editorButton44.Appearance = appearance52;
            this.txtLabel.ButtonsRight.Add(editorButton44);
            this.txtLabel.Location = new System.Drawing.Point(104, 20);
            this.txtLabel.Name = "txtLabel";
            this.txtLabel.Size = new System.Drawing.Size(255, 21);
            this.txtLabel.TabIndex = 19;
            this.txtLabel.EditorButtonClick += new Infragistics.Win.UltraWinEditors.EditorButtonEventHandler(this.txtLabel_EditorButtonClick);
            // 
            // ultraTabPageControl5
            // 
            this.ultraTabPageControl5.Controls.Add(this.panel6);
            this.ultraTabPageControl5.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabPageControl5.Name = "ultraTabPageControl5";
            this.ultraTabPageControl5.Size = new System.Drawing.Size(372, 311);
            // 
            // panel6
            // 
            this.panel6.Controls.Add(this.ultraGroupBox2);
            this.panel6.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel6.Location = new System.Drawing.Point(0, 0);
            this.panel6.Name = "panel6";
            this.panel6.Size = new System.Drawing.Size(372, 311);
            this.panel6.TabIndex = 12;
            // 
            // ultraGroupBox2
            // 
            this.ultraGroupBox2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.ultraGroupBox2.Controls.Add(this.label8);
            this.ultraGroupBox2.Controls.Add(this.txtAccStatment);
            this.ultraGroupBox2.Controls.Add(this.label7);
            this.ultraGroupBox2.Controls.Add(this.txtTranReceive);
            this.ultraGroupBox2.Controls.Add(this.label6);
            this.ultraGroupBox2.Controls.Add(this.txtInvTrans);
            this.ultraGroupBox2.Controls.Add(this.label5);
            this.ultraGroupBox2.Controls.Add(this.txtPOReceive);
            this.ultraGroupBox2.Controls.Add(this.lblFPReports);
            this.ultraGroupBox2.Controls.Add(this.txtPOrder);
            this.ultraGroupBox2.Location = new System.Drawing.Point(5, 10);
            this.ultraGroupBox2.Name = "ultraGroupBox2";
            this.ultraGroupBox2.Size = new System.Drawing.Size(364, 298);
            this.ultraGroupBox2.TabIndex = 0;
            this.ultraGroupBox2.Text = "Template Files";
            // 
            // label8
            // 
            this.label8.BackColor = System.Drawing.Color.Transparent;
            this.label8.Location = new System.Drawing.Point(6, 127);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(101, 20);
            this.label8.TabIndex = 10;
            this.label8.Text = "&Account Statement:";
            this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtAccStatment
            // 
            appearance50.Image = global::Admin.properties.ImgAppAdmin.Lookup;
            editorButton45.Appearance = appearance50;
            this.txtAccStatment.ButtonsRight.Add(editorButton45);
            this.txtAccStatment.Location = new System.Drawing.Point(110, 126);
            this.txtAccStatment.Name = "txtAccStatment";
            this.txtAccStatment.Size = new System.Drawing.Size(248, 21);
            this.txtAccStatment.TabIndex = 11;
            this.txtAccStatment.EditorButtonClick += new Infragistics.Win.UltraWinEditors.EditorButtonEventHandler(this.txtAccStatment_EditorButtonClick);
            // 
            // label7
            // 
            this.label7.BackColor = System.Drawing.Color.Transparent;
            this.label7.Location = new System.Drawing.Point(5, 101);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(101, 20);
            this.label7.TabIndex = 8;
            this.label7.Text = "Transfer Recei&ve:";
            this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtTranReceive
            // 
            appearance56.Image = global::Admin.properties.ImgAppAdmin.Lookup;
            editorButton46.Appearance = appearance56;
            this.txtTranReceive.ButtonsRight.Add(editorButton46);
            this.txtTranReceive.Location = new System.Drawing.Point(110, 100);
            this.txtTranReceive.Name = "txtTranReceive";
            this.txtTranReceive.Size = new System.Drawing.Size(248, 21);
            this.txtTranReceive.TabIndex = 9;
            this.txtTranReceive.EditorButtonClick += new Infragistics.Win.UltraWinEditors.EditorButtonEventHandler(this.txtTranReceive_EditorButtonClick);
            // 
            // label6
            // 
            this.label6.BackColor = System.Drawing.Color.Transparent;
            this.label6.Location = new System.Drawing.Point(6, 74);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(101, 20);
            this.label6.TabIndex = 6;
            this.label6.Text = "&Inventory Transfer:";
            this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtInvTrans
            // 
            appearance57.Image = global::Admin.properties.ImgAppAdmin.Lookup;
            editorButton47.Appearance = appearance57;
            this.txtInvTrans.ButtonsRight.Add(editorButton47);
            this.txtInvTrans.Location = new System.Drawing.Point(110, 73);
            this.txtInvTrans.Name = "txtInvTrans";
            this.txtInvTrans.Size = new System.Drawing.Size(248, 21);
            this.txtInvTrans.TabIndex = 7;
            this.txtInvTrans.EditorButtonClick += new Infragistics.Win.UltraWinEditors.EditorButtonEventHandler(this.txtInvTrans_EditorButtonClick);
            // 
            // label5
            // 
            this.label5.BackColor = System.Drawing.Color.Transparent;
            this.label5.Location = new System.Drawing.Point(6, 47);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(82, 20);
            this.label5.TabIndex = 4;
            this.label5.Text = "P&O Receive:";
            this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtPOReceive
            // 
            appearance60.Image = global::Admin.properties.ImgAppAdmin.Lookup;
            editorButton28.Appearance = appearance60;
            this.txtPOReceive.ButtonsRight.Add(editorButton28);
            this.txtPOReceive.Location = new System.Drawing.Point(110, 46);
            this.txtPOReceive.Name = "txtPOReceive";
            this.txtPOReceive.Size = new System.Drawing.Size(248, 21);
            this.txtPOReceive.TabIndex = 5;
            this.txtPOReceive.EditorButtonClick += new Infragistics.Win.UltraWinEditors.EditorButtonEventHandler(this.txtPOReceive_EditorButtonClick);
            // 
            // lblFPReports
            // 
            this.lblFPReports.BackColor = System.Drawing.Color.Transparent;
            this.lblFPReports.Location = new System.Drawing.Point(5, 20);
            this.lblFPReports.Name = "lblFPReports";
            this.lblFPReports.Size = new System.Drawing.Size(101, 20);
            this.lblFPReports.TabIndex = 2;
            this.lblFPReports.Text = "&Purchase Order:";
            this.lblFPReports.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtPOrder
            // 
            appearance61.Image = global::Admin.properties.ImgAppAdmin.Lookup;
            editorButton29.Appearance = appearance61;
            this.txtPOrder.ButtonsRight.Add(editorButton29);
            this.txtPOrder.Location = new System.Drawing.Point(110, 20);
            this.txtPOrder.Name = "txtPOrder";
            this.txtPOrder.Size = new System.Drawing.Size(248, 21);
            this.txtPOrder.TabIndex = 3;
            this.txtPOrder.EditorButtonClick += new Infragistics.Win.UltraWinEditors.EditorButtonEventHandler(this.txtPOrder_EditorButtonClick);
            // 
            // ultraTabPageControl8
            // 
            this.ultraTabPageControl8.Controls.Add(this.panel9);
            this.ultraTabPageControl8.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabPageControl8.Name = "ultraTabPageControl8";
            this.ultraTabPageControl8.Size = new System.Drawing.Size(372, 311);
            // 
            // panel9
            // 
            this.panel9.Location = new System.Drawing.Point(-5, 0);
            this.panel9.Name = "panel9";
            this.panel9.Size = new System.Drawing.Size(417, 323);
            this.panel9.TabIndex = 0;
            // 
            // ultraTabPageControl9
            // 
            this.ultraTabPageControl9.Controls.Add(this.panel7);
            this.ultraTabPageControl9.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabPageControl9.Name = "ultraTabPageControl9";
            this.ultraTabPageControl9.Size = new System.Drawing.Size(372, 311);
            // 
            // panel7
            // 
            this.panel7.Controls.Add(this.ultraGroupBox4);
            this.panel7.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel7.Location = new System.Drawing.Point(0, 0);
            this.panel7.Name = "panel7";
            this.panel7.Size = new System.Drawing.Size(372, 311);
            this.panel7.TabIndex = 20;
            // 
            // ultraGroupBox4
            // 
            this.ultraGroupBox4.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.ultraGroupBox4.Controls.Add(this.rdbSqlAuth);
            this.ultraGroupBox4.Controls.Add(this.rdbWinAuth);
            this.ultraGroupBox4.Controls.Add(this.txtOffTimeout);
            this.ultraGroupBox4.Controls.Add(this.btnTestDbConnection);
            this.ultraGroupBox4.Controls.Add(this.txtOffDb);
            this.ultraGroupBox4.Controls.Add(this.txtOffPwd);
            this.ultraGroupBox4.Controls.Add(this.txtOffUname);
            this.ultraGroupBox4.Controls.Add(this.label13);
            this.ultraGroupBox4.Controls.Add(this.txtOffServer);
            this.ultraGroupBox4.Controls.Add(this.label9);
            this.ultraGroupBox4.Controls.Add(this.label10);
            this.ultraGroupBox4.Controls.Add(this.label11);
            this.ultraGroupBox4.Controls.Add(this.label12);
            this.ultraGroupBox4.Location = new System.Drawing.Point(5, 5);
            this.ultraGroupBox4.Name = "ultraGroupBox4";
            this.ultraGroupBox4.Size = new System.Drawing.Size(364, 303);
            this.ultraGroupBox4.TabIndex = 1;
            this.ultraGroupBox4.Text = "Offline Database Server";
            // 
            // rdbSqlAuth
            // 
            this.rdbSqlAuth.AutoSize = true;
            this.rdbSqlAuth.BackColor = System.Drawing.Color.Transparent;
            this.rdbSqlAuth.Location = new System.Drawing.Point(8, 98);
            this.rdbSqlAuth.Name = "rdbSqlAuth";
            this.rdbSqlAuth.Size = new System.Drawing.Size(173, 17);
            this.rdbSqlAuth.TabIndex = 19;
            this.rdbSqlAuth.TabStop = true;
            this.rdbSqlAuth.Text = "Use SQL Server Authentication";
            this.rdbSqlAuth.UseVisualStyleBackColor = false;
            this.rdbSqlAuth.CheckedChanged += new System.EventHandler(this.rdbSqlAuth_CheckedChanged);
            // 
            // rdbWinAuth
            // 
            this.rdbWinAuth.AutoSize = true;
            this.rdbWinAuth.BackColor = System.Drawing.Color.Transparent;
            this.rdbWinAuth.Location = new System.Drawing.Point(8, 71);
            this.rdbWinAuth.Name = "rdbWinAuth";
            this.rdbWinAuth.Size = new System.Drawing.Size(162, 17);
            this.rdbWinAuth.TabIndex = 18;
            this.rdbWinAuth.TabStop = true;
            this.rdbWinAuth.Text = "Use Windows Authentication";
            this.rdbWinAuth.UseVisualStyleBackColor = false;
            this.rdbWinAuth.CheckedChanged += new System.EventHandler(this.rdbWinAuth_CheckedChanged);
            // 
            // txtOffTimeout
            // 
            this.txtOffTimeout.Location = new System.Drawing.Point(148, 175);
            this.txtOffTimeout.MinValue = 0;
            this.txtOffTimeout.Name = "txtOffTimeout";
            this.txtOffTimeout.Nullable = true;
            this.txtOffTimeout.NullText = "-2147483648";
            this.txtOffTimeout.PromptChar = ' ';
            this.txtOffTimeout.Size = new System.Drawing.Size(210, 21);
            this.txtOffTimeout.TabIndex = 14;
            // 
            // btnTestDbConnection
            // 
            this.btnTestDbConnection.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnTestDbConnection.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Office2010BackstageButton;
            this.btnTestDbConnection.Location = new System.Drawing.Point(195, 217);
            this.btnTestDbConnection.Name = "btnTestDbConnection";
            this.btnTestDbConnection.Size = new System.Drawing.Size(162, 23);
            this.btnTestDbConnection.TabIndex = 13;
            this.btnTestDbConnection.Text = "&Test Database Connection";
            this.btnTestDbConnection.Click += new System.EventHandler(this.btnTestDbConnection_Click);
            // 
            // txtOffDb
            // 
            this.txtOffDb.Location = new System.Drawing.Point(148, 44);
            this.txtOffDb.Name = "txtOffDb";
            this.txtOffDb.Size = new System.Drawing.Size(210, 21);
            this.txtOffDb.TabIndex = 11;
            // 
            // txtOffPwd
            // 
            this.txtOffPwd.Location = new System.Drawing.Point(148, 148);
            this.txtOffPwd.Name = "txtOffPwd";
            this.txtOffPwd.PasswordChar = '*';
            this.txtOffPwd.Size = new System.Drawing.Size(210, 21);
            this.txtOffPwd.TabIndex = 10;
            // 
            // txtOffUname
            // 
            this.txtOffUname.Location = new System.Drawing.Point(148, 121);
            this.txtOffUname.Name = "txtOffUname";
            this.txtOffUname.Size = new System.Drawing.Size(210, 21);
            this.txtOffUname.TabIndex = 9;
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(8, 179);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(101, 13);
            this.label13.TabIndex = 8;
            this.label13.Text = "Connection time&out:";
            // 
            // txtOffServer
            // 
            this.txtOffServer.Location = new System.Drawing.Point(148, 17);
            this.txtOffServer.Name = "txtOffServer";
            this.txtOffServer.Size = new System.Drawing.Size(210, 21);
            this.txtOffServer.TabIndex = 4;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(8, 44);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(56, 13);
            this.label9.TabIndex = 3;
            this.label9.Text = "&Database:";
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(8, 152);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(56, 13);
            this.label10.TabIndex = 2;
            this.label10.Text = "&Password:";
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(8, 125);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(61, 13);
            this.label11.TabIndex = 1;
            this.label11.Text = "User &name:";
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(8, 21);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(70, 13);
            this.label12.TabIndex = 0;
            this.label12.Text = "&Server name:";
            // 
            // ultraTabPageControl10
            // 
            this.ultraTabPageControl10.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabPageControl10.Name = "ultraTabPageControl10";
            this.ultraTabPageControl10.Size = new System.Drawing.Size(372, 311);
            // 
            // ultraTabPageControl2
            // 
            this.ultraTabPageControl2.Controls.Add(this.panel1);
            this.ultraTabPageControl2.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabPageControl2.Name = "ultraTabPageControl2";
            this.ultraTabPageControl2.Size = new System.Drawing.Size(372, 311);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.lblCnServer);
            this.panel1.Controls.Add(this.lblSPN);
            this.panel1.Controls.Add(this.cmdTest2);
            this.panel1.Controls.Add(this.txtSPN);
            this.panel1.Controls.Add(this.lblPortNumber);
            this.panel1.Controls.Add(this.cmbTransport);
            this.panel1.Controls.Add(this.txtCnServer);
            this.panel1.Controls.Add(this.lblTransport);
            this.panel1.Controls.Add(this.numPortNumber);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(372, 311);
            this.panel1.TabIndex = 12;
            // 
            // lblCnServer
            // 
            this.lblCnServer.BackColor = System.Drawing.Color.Transparent;
            this.lblCnServer.Location = new System.Drawing.Point(5, 9);
            this.lblCnServer.Name = "lblCnServer";
            this.lblCnServer.Size = new System.Drawing.Size(96, 20);
            this.lblCnServer.TabIndex = 0;
            this.lblCnServer.Text = "Server Address:";
            this.lblCnServer.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblSPN
            // 
            this.lblSPN.BackColor = System.Drawing.Color.Transparent;
            this.lblSPN.Location = new System.Drawing.Point(5, 91);
            this.lblSPN.Name = "lblSPN";
            this.lblSPN.Size = new System.Drawing.Size(96, 20);
            this.lblSPN.TabIndex = 6;
            this.lblSPN.Text = "SPN:";
            this.lblSPN.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cmdTest2
            // 
            this.cmdTest2.AcceptsFocus = false;
            this.cmdTest2.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Office2010BackstageButton;
            this.cmdTest2.Location = new System.Drawing.Point(264, 117);
            this.cmdTest2.Name = "cmdTest2";
            this.cmdTest2.Size = new System.Drawing.Size(97, 23);
            this.cmdTest2.TabIndex = 11;
            this.cmdTest2.Text = "&Test";
            this.cmdTest2.Click += new System.EventHandler(this.cmdTest2_Click);
            // 
            // txtSPN
            // 
            this.txtSPN.Location = new System.Drawing.Point(109, 90);
            this.txtSPN.Name = "txtSPN";
            this.txtSPN.Size = new System.Drawing.Size(252, 21);
            this.txtSPN.TabIndex = 7;
            // 
            // lblPortNumber
            // 
            this.lblPortNumber.BackColor = System.Drawing.Color.Transparent;
            this.lblPortNumber.Location = new System.Drawing.Point(5, 37);
            this.lblPortNumber.Name = "lblPortNumber";
            this.lblPortNumber.Size = new System.Drawing.Size(96, 20);
            this.lblPortNumber.TabIndex = 2;
            this.lblPortNumber.Text = "Port Number:";
            this.lblPortNumber.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cmbTransport
            // 
            this.cmbTransport.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
            this.cmbTransport.Location = new System.Drawing.Point(109, 63);
            this.cmbTransport.Name = "cmbTransport";
            this.cmbTransport.Size = new System.Drawing.Size(135, 21);
            this.cmbTransport.TabIndex = 5;
            // 
            // txtCnServer
            // 
            this.txtCnServer.Location = new System.Drawing.Point(109, 9);
            this.txtCnServer.Name = "txtCnServer";
            this.txtCnServer.Size = new System.Drawing.Size(252, 21);
            this.txtCnServer.TabIndex = 1;
            // 
            // lblTransport
            // 
            this.lblTransport.BackColor = System.Drawing.Color.Transparent;
            this.lblTransport.Location = new System.Drawing.Point(5, 66);
            this.lblTransport.Name = "lblTransport";
            this.lblTransport.Size = new System.Drawing.Size(98, 21);
            this.lblTransport.TabIndex = 4;
            this.lblTransport.Text = "Transport:";
            this.lblTransport.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // numPortNumber
            // 
            this.numPortNumber.Location = new System.Drawing.Point(109, 36);
            this.numPortNumber.MinValue = 0;
            this.numPortNumber.Name = "numPortNumber";
            this.numPortNumber.PromptChar = ' ';
            this.numPortNumber.Size = new System.Drawing.Size(135, 21);
            this.numPortNumber.SpinButtonDisplayStyle = Infragistics.Win.ButtonDisplayStyle.Always;
            this.numPortNumber.TabIndex = 3;
            // 
            // ultraTabPageControl4
            // 
            this.ultraTabPageControl4.Controls.Add(this.panel8);
            this.ultraTabPageControl4.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabPageControl4.Name = "ultraTabPageControl4";
            this.ultraTabPageControl4.Size = new System.Drawing.Size(372, 311);
            // 
            // panel8
            // 
            this.panel8.Controls.Add(this.lblIPServer);
            this.panel8.Controls.Add(this.numSession);
            this.panel8.Controls.Add(this.txtIPServer);
            this.panel8.Controls.Add(this.lblSession);
            this.panel8.Controls.Add(this.numPortLocal);
            this.panel8.Controls.Add(this.numPortSys);
            this.panel8.Controls.Add(this.chkLocal);
            this.panel8.Controls.Add(this.lblPortSys);
            this.panel8.Controls.Add(this.numPortTcp);
            this.panel8.Controls.Add(this.chkTcp);
            this.panel8.Location = new System.Drawing.Point(-1, 0);
            this.panel8.Name = "panel8";
            this.panel8.Size = new System.Drawing.Size(374, 312);
            this.panel8.TabIndex = 10;
            // 
            // lblIPServer
            // 
            this.lblIPServer.BackColor = System.Drawing.Color.Transparent;
            this.lblIPServer.Location = new System.Drawing.Point(5, 6);
            this.lblIPServer.Name = "lblIPServer";
            this.lblIPServer.Size = new System.Drawing.Size(133, 20);
            this.lblIPServer.TabIndex = 0;
            this.lblIPServer.Text = "Server Address:";
            this.lblIPServer.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // numSession
            // 
            this.numSession.Location = new System.Drawing.Point(156, 33);
            this.numSession.MinValue = 0;
            this.numSession.Name = "numSession";
            this.numSession.PromptChar = ' ';
            this.numSession.Size = new System.Drawing.Size(153, 21);
            this.numSession.SpinButtonDisplayStyle = Infragistics.Win.ButtonDisplayStyle.Always;
            this.numSession.TabIndex = 3;
            // 
            // txtIPServer
            // 
            this.txtIPServer.Location = new System.Drawing.Point(156, 6);
            this.txtIPServer.Name = "txtIPServer";
            this.txtIPServer.Size = new System.Drawing.Size(209, 21);
            this.txtIPServer.TabIndex = 1;
            // 
            // lblSession
            // 
            this.lblSession.BackColor = System.Drawing.Color.Transparent;
            this.lblSession.Location = new System.Drawing.Point(5, 33);
            this.lblSession.Name = "lblSession";
            this.lblSession.Size = new System.Drawing.Size(133, 20);
            this.lblSession.TabIndex = 2;
            this.lblSession.Text = "Max Sessions:";
            this.lblSession.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // numPortLocal
            // 
            this.numPortLocal.Location = new System.Drawing.Point(156, 60);
            this.numPortLocal.MinValue = 0;
            this.numPortLocal.Name = "numPortLocal";
            this.numPortLocal.PromptChar = ' ';
            this.numPortLocal.Size = new System.Drawing.Size(155, 21);
            this.numPortLocal.SpinButtonDisplayStyle = Infragistics.Win.ButtonDisplayStyle.Always;
            this.numPortLocal.TabIndex = 5;
            // 
            // numPortSys
            // 
            this.numPortSys.Location = new System.Drawing.Point(156, 113);
            this.numPortSys.MinValue = 0;
            this.numPortSys.Name = "numPortSys";
            this.numPortSys.PromptChar = ' ';
            this.numPortSys.Size = new System.Drawing.Size(155, 21);
            this.numPortSys.SpinButtonDisplayStyle = Infragistics.Win.ButtonDisplayStyle.Always;
            this.numPortSys.TabIndex = 9;
            // 
            // chkLocal
            // 
            this.chkLocal.BackColor = System.Drawing.Color.Transparent;
            this.chkLocal.BackColorInternal = System.Drawing.Color.Transparent;
            this.chkLocal.Location = new System.Drawing.Point(5, 59);
            this.chkLocal.Name = "chkLocal";
            this.chkLocal.Size = new System.Drawing.Size(133, 20);
            this.chkLocal.TabIndex = 4;
            this.chkLocal.Text = "Local Port Number:";
            // 
            // lblPortSys
            // 
            this.lblPortSys.BackColor = System.Drawing.Color.Transparent;
            this.lblPortSys.Location = new System.Drawing.Point(5, 109);
            this.lblPortSys.Name = "lblPortSys";
            this.lblPortSys.Size = new System.Drawing.Size(133, 20);
            this.lblPortSys.TabIndex = 8;
            this.lblPortSys.Text = "System Port Number:";
            this.lblPortSys.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // numPortTcp
            // 
            this.numPortTcp.Location = new System.Drawing.Point(156, 86);
            this.numPortTcp.MinValue = 0;
            this.numPortTcp.Name = "numPortTcp";
            this.numPortTcp.PromptChar = ' ';
            this.numPortTcp.Size = new System.Drawing.Size(153, 21);
            this.numPortTcp.SpinButtonDisplayStyle = Infragistics.Win.ButtonDisplayStyle.Always;
            this.numPortTcp.TabIndex = 7;
            // 
            // chkTcp
            // 
            this.chkTcp.BackColor = System.Drawing.Color.Transparent;
            this.chkTcp.BackColorInternal = System.Drawing.Color.Transparent;
            this.chkTcp.Location = new System.Drawing.Point(5, 86);
            this.chkTcp.Name = "chkTcp";
            this.chkTcp.Size = new System.Drawing.Size(133, 20);
            this.chkTcp.TabIndex = 6;
            this.chkTcp.Text = "TCP Port Number:";
            // 
            // ultraTabPageControl3
            // 
            this.ultraTabPageControl3.Controls.Add(this.panel2);
            this.ultraTabPageControl3.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabPageControl3.Name = "ultraTabPageControl3";
            this.ultraTabPageControl3.Size = new System.Drawing.Size(372, 311);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.cmbExcep);
            this.panel2.Controls.Add(this.cmbLang);
            this.panel2.Controls.Add(this.lblExcep);
            this.panel2.Controls.Add(this.lblLang);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(372, 311);
            this.panel2.TabIndex = 4;
            // 
            // cmbExcep
            // 
            this.cmbExcep.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
            this.cmbExcep.Location = new System.Drawing.Point(148, 15);
            this.cmbExcep.Name = "cmbExcep";
            this.cmbExcep.Size = new System.Drawing.Size(218, 21);
            this.cmbExcep.TabIndex = 1;
            // 
            // cmbLang
            // 
            this.cmbLang.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
            this.cmbLang.Location = new System.Drawing.Point(148, 39);
            this.cmbLang.Name = "cmbLang";
            this.cmbLang.ReadOnly = true;
            this.cmbLang.Size = new System.Drawing.Size(218, 21);
            this.cmbLang.TabIndex = 3;
            this.cmbLang.Visible = false;
            // 
            // lblExcep
            // 
            this.lblExcep.BackColor = System.Drawing.Color.Transparent;
            this.lblExcep.Location = new System.Drawing.Point(5, 15);
            this.lblExcep.Name = "lblExcep";
            this.lblExcep.Size = new System.Drawing.Size(137, 21);
            this.lblExcep.TabIndex = 0;
            this.lblExcep.Text = "Log Exception to:";
            this.lblExcep.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblLang
            // 
            this.lblLang.BackColor = System.Drawing.Color.Transparent;
            this.lblLang.Location = new System.Drawing.Point(5, 39);
            this.lblLang.Name = "lblLang";
            this.lblLang.Size = new System.Drawing.Size(137, 20);
            this.lblLang.TabIndex = 2;
            this.lblLang.Text = "Language:";
            this.lblLang.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblLang.Visible = false;
            // 
            // ultraTabPageControl11
            // 
            this.ultraTabPageControl11.Controls.Add(this.panel10);
            this.ultraTabPageControl11.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabPageControl11.Name = "ultraTabPageControl11";
            this.ultraTabPageControl11.Size = new System.Drawing.Size(372, 311);
            // 
            // panel10
            // 
            this.panel10.Controls.Add(this.txtLayoutFolder);
            this.panel10.Controls.Add(this.lblLayoutFolder);
            this.panel10.Controls.Add(this.txtMainLayout);
            this.panel10.Controls.Add(this.txtPanelsFolder);
            this.panel10.Controls.Add(this.ultraLabel2);
            this.panel10.Controls.Add(this.ultraLabel1);
            this.panel10.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel10.Location = new System.Drawing.Point(0, 0);
            this.panel10.Name = "panel10";
            this.panel10.Size = new System.Drawing.Size(372, 311);
            this.panel10.TabIndex = 0;
            // 
            // txtLayoutFolder
            // 
            appearance62.Image = global::Admin.properties.ImgAppAdmin.Delete;
            editorButton48.Appearance = appearance62;
            editorButton48.Key = "Delete";
            appearance63.Image = global::Admin.properties.ImgAppAdmin.Lookup;
            editorButton49.Appearance = appearance63;
            editorButton49.Key = "Add";
            this.txtLayoutFolder.ButtonsRight.Add(editorButton48);
            this.txtLayoutFolder.ButtonsRight.Add(editorButton49);
            this.txtLayoutFolder.Location = new System.Drawing.Point(5, 80);
            this.txtLayoutFolder.Name = "txtLayoutFolder";
            this.txtLayoutFolder.Size = new System.Drawing.Size(360, 21);
            this.txtLayoutFolder.TabIndex = 19;
            // 
            // lblLayoutFolder
            // 
            this.lblLayoutFolder.Location = new System.Drawing.Point(5, 62);
            this.lblLayoutFolder.Name = "lblLayoutFolder";
            this.lblLayoutFolder.Size = new System.Drawing.Size(73, 12);
            this.lblLayoutFolder.TabIndex = 18;
            this.lblLayoutFolder.Text = "Layout folder:";
            // 
            // txtMainLayout
            // 
            appearance64.Image = global::Admin.properties.ImgAppAdmin.Delete;
            editorButton50.Appearance = appearance64;
            editorButton50.Key = "Delete";
            appearance65.Image = global::Admin.properties.ImgAppAdmin.Lookup;
            editorButton51.Appearance = appearance65;
            editorButton51.Key = "Add";
            this.txtMainLayout.ButtonsRight.Add(editorButton50);
            this.txtMainLayout.ButtonsRight.Add(editorButton51);
            this.txtMainLayout.Location = new System.Drawing.Point(5, 33);
            this.txtMainLayout.Name = "txtMainLayout";
            this.txtMainLayout.Size = new System.Drawing.Size(360, 21);
            this.txtMainLayout.TabIndex = 17;
            // 
            // txtPanelsFolder
            // 
            appearance66.Image = global::Admin.properties.ImgAppAdmin.Delete;
            editorButton52.Appearance = appearance66;
            editorButton52.Key = "Delete";
            appearance67.Image = global::Admin.properties.ImgAppAdmin.Lookup;
            editorButton53.Appearance = appearance67;
            editorButton53.Key = "Add";
            this.txtPanelsFolder.ButtonsRight.Add(editorButton52);
            this.txtPanelsFolder.ButtonsRight.Add(editorButton53);
            this.txtPanelsFolder.Location = new System.Drawing.Point(5, 126);
            this.txtPanelsFolder.Name = "txtPanelsFolder";
            this.txtPanelsFolder.Size = new System.Drawing.Size(360, 21);
            this.txtPanelsFolder.TabIndex = 16;
            // 
            // ultraLabel2
            // 
            this.ultraLabel2.AutoSize = true;
            this.ultraLabel2.Location = new System.Drawing.Point(5, 108);
            this.ultraLabel2.Name = "ultraLabel2";
            this.ultraLabel2.Size = new System.Drawing.Size(73, 14);
            this.ultraLabel2.TabIndex = 1;
            this.ultraLabel2.Text = "Panels folder:";
            // 
            // ultraLabel1
            // 
            this.ultraLabel1.AutoSize = true;
            this.ultraLabel1.Location = new System.Drawing.Point(5, 13);
            this.ultraLabel1.Name = "ultraLabel1";
            this.ultraLabel1.Size = new System.Drawing.Size(65, 14);
            this.ultraLabel1.TabIndex = 0;
            this.ultraLabel1.Text = "Main layout:";
            // 
            // ultraTabPageControl12
            // 
            this.ultraTabPageControl12.Controls.Add(this.panel11);
            this.ultraTabPageControl12.Location = new System.Drawing.Point(1, 63);
            this.ultraTabPageControl12.Name = "ultraTabPageControl12";
            this.ultraTabPageControl12.Size = new System.Drawing.Size(372, 311);
            // 
            // panel11
            // 
            this.panel11.Controls.Add(this.ultraGroupBox6);
            this.panel11.Controls.Add(this.lblERecipt);
            this.panel11.Controls.Add(this.chkEReceipt);
            this.panel11.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel11.Location = new System.Drawing.Point(0, 0);
            this.panel11.Name = "panel11";
            this.panel11.Size = new System.Drawing.Size(372, 311);
            this.panel11.TabIndex = 0;
            // 
            // ultraGroupBox6
            // 
            this.ultraGroupBox6.Controls.Add(this.lblReqSecureConnection);
            this.ultraGroupBox6.Controls.Add(this.chkReqSecureConnection);
            this.ultraGroupBox6.Controls.Add(this.txtSmtpUserName);
            this.ultraGroupBox6.Controls.Add(this.lblSmtpUserName);
            this.ultraGroupBox6.Controls.Add(this.lblEmailTo);
            this.ultraGroupBox6.Controls.Add(this.txtEmailTo);
            this.ultraGroupBox6.Controls.Add(this.btnTestMail);
            this.ultraGroupBox6.Controls.Add(this.ultraLabel3);
            this.ultraGroupBox6.Controls.Add(this.lblSmtpPort);
            this.ultraGroupBox6.Controls.Add(this.cmbAuth);
            this.ultraGroupBox6.Controls.Add(this.lblSmtpHost);
            this.ultraGroupBox6.Controls.Add(this.lblSmtpPassword);
            this.ultraGroupBox6.Controls.Add(this.txtSmtpPassword);
            this.ultraGroupBox6.Controls.Add(this.txtSmtpHost);
            this.ultraGroupBox6.Controls.Add(this.txtSmtpEmailFrom);
            this.ultraGroupBox6.Controls.Add(this.txtSmtpPort);
            this.ultraGroupBox6.Controls.Add(this.lblSmtpEmailFrom);
            this.ultraGroupBox6.Controls.Add(this.lblEmailSub);
            this.ultraGroupBox6.Controls.Add(this.txtEmailSub);
            this.ultraGroupBox6.Location = new System.Drawing.Point(5, 25);
            this.ultraGroupBox6.Name = "ultraGroupBox6";
            this.ultraGroupBox6.Size = new System.Drawing.Size(363, 282);
            this.ultraGroupBox6.TabIndex = 1;
            this.ultraGroupBox6.Text = "SMTP Server";
            // 
            // lblReqSecureConnection
            // 
            this.lblReqSecureConnection.AutoSize = true;
            this.lblReqSecureConnection.Location = new System.Drawing.Point(6, 72);
            this.lblReqSecureConnection.Name = "lblReqSecureConnection";
            this.lblReqSecureConnection.Size = new System.Drawing.Size(144, 14);
            this.lblReqSecureConnection.TabIndex = 37;
            this.lblReqSecureConnection.Text = "Require Secure connection:";
            // 
            // chkReqSecureConnection
            // 
            this.chkReqSecureConnection.AutoSize = true;
            this.chkReqSecureConnection.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.chkReqSecureConnection.Location = new System.Drawing.Point(179, 73);
            this.chkReqSecureConnection.Name = "chkReqSecureConnection";
            this.chkReqSecureConnection.Size = new System.Drawing.Size(14, 13);
            this.chkReqSecureConnection.TabIndex = 36;
            // 
            // txtSmtpUserName
            // 
            this.txtSmtpUserName.Location = new System.Drawing.Point(106, 172);
            this.txtSmtpUserName.Name = "txtSmtpUserName";
            this.txtSmtpUserName.Size = new System.Drawing.Size(247, 21);
            this.txtSmtpUserName.TabIndex = 7;
            // 
            // lblSmtpUserName
            // 
            this.lblSmtpUserName.Location = new System.Drawing.Point(6, 174);
            this.lblSmtpUserName.Name = "lblSmtpUserName";
            this.lblSmtpUserName.Size = new System.Drawing.Size(94, 23);
            this.lblSmtpUserName.TabIndex = 35;
            this.lblSmtpUserName.Text = "User Name";
            // 
            // lblEmailTo
            // 
            this.lblEmailTo.Location = new System.Drawing.Point(6, 226);
            this.lblEmailTo.Name = "lblEmailTo";
            this.lblEmailTo.Size = new System.Drawing.Size(94, 23);
            this.lblEmailTo.TabIndex = 23;
            this.lblEmailTo.Text = "Test Email ";
            // 
            // txtEmailTo
            // 
            this.txtEmailTo.Location = new System.Drawing.Point(106, 226);
            this.txtEmailTo.Name = "txtEmailTo";
            this.txtEmailTo.Size = new System.Drawing.Size(247, 21);
            this.txtEmailTo.TabIndex = 9;
            // 
            // btnTestMail
            // 
            this.btnTestMail.Location = new System.Drawing.Point(255, 253);
            this.btnTestMail.Name = "btnTestMail";
            this.btnTestMail.Size = new System.Drawing.Size(98, 23);
            this.btnTestMail.TabIndex = 10;
            this.btnTestMail.Text = "Test Mail";
            this.btnTestMail.Click += new System.EventHandler(this.btnTestMail_Click);
            // 
            // ultraLabel3
            // 
            this.ultraLabel3.Location = new System.Drawing.Point(6, 95);
            this.ultraLabel3.Name = "ultraLabel3";
            this.ultraLabel3.Size = new System.Drawing.Size(94, 23);
            this.ultraLabel3.TabIndex = 33;
            this.ultraLabel3.Text = "Authentication";
            // 
            // lblSmtpPort
            // 
            this.lblSmtpPort.Location = new System.Drawing.Point(6, 48);
            this.lblSmtpPort.Name = "lblSmtpPort";
            this.lblSmtpPort.Size = new System.Drawing.Size(94, 23);
            this.lblSmtpPort.TabIndex = 21;
            this.lblSmtpPort.Text = "SMTP Port:";
            // 
            // cmbAuth
            // 
            this.cmbAuth.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
            this.cmbAuth.Location = new System.Drawing.Point(106, 91);
            this.cmbAuth.Name = "cmbAuth";
            this.cmbAuth.Size = new System.Drawing.Size(141, 21);
            this.cmbAuth.TabIndex = 4;
            this.cmbAuth.SelectionChanged += new System.EventHandler(this.cmbAuth_SelectionChanged);
            // 
            // lblSmtpHost
            // 
            this.lblSmtpHost.Location = new System.Drawing.Point(6, 19);
            this.lblSmtpHost.Name = "lblSmtpHost";
            this.lblSmtpHost.Size = new System.Drawing.Size(94, 23);
            this.lblSmtpHost.TabIndex = 22;
            this.lblSmtpHost.Text = "SMTP Host:";
            // 
            // lblSmtpPassword
            // 
            this.lblSmtpPassword.Location = new System.Drawing.Point(6, 199);
            this.lblSmtpPassword.Name = "lblSmtpPassword";
            this.lblSmtpPassword.Size = new System.Drawing.Size(94, 23);
            this.lblSmtpPassword.TabIndex = 32;
            this.lblSmtpPassword.Text = "Password:";
            // 
            // txtSmtpPassword
            // 
            this.txtSmtpPassword.Location = new System.Drawing.Point(106, 199);
            this.txtSmtpPassword.MaxLength = 256;
            this.txtSmtpPassword.Name = "txtSmtpPassword";
            this.txtSmtpPassword.PasswordChar = '*';
            this.txtSmtpPassword.Size = new System.Drawing.Size(247, 21);
            this.txtSmtpPassword.TabIndex = 8;
            // 
            // txtSmtpHost
            // 
            this.txtSmtpHost.Location = new System.Drawing.Point(106, 19);
            this.txtSmtpHost.Name = "txtSmtpHost";
            this.txtSmtpHost.Size = new System.Drawing.Size(247, 21);
            this.txtSmtpHost.TabIndex = 2;
            // 
            // txtSmtpEmailFrom
            // 
            this.txtSmtpEmailFrom.Location = new System.Drawing.Point(106, 145);
            this.txtSmtpEmailFrom.Name = "txtSmtpEmailFrom";
            this.txtSmtpEmailFrom.Size = new System.Drawing.Size(247, 21);
            this.txtSmtpEmailFrom.TabIndex = 6;
            // 
            // txtSmtpPort
            // 
            this.txtSmtpPort.Location = new System.Drawing.Point(106, 46);
            this.txtSmtpPort.Name = "txtSmtpPort";
            this.txtSmtpPort.Size = new System.Drawing.Size(141, 21);
            this.txtSmtpPort.TabIndex = 3;
            // 
            // lblSmtpEmailFrom
            // 
            this.lblSmtpEmailFrom.Location = new System.Drawing.Point(6, 147);
            this.lblSmtpEmailFrom.Name = "lblSmtpEmailFrom";
            this.lblSmtpEmailFrom.Size = new System.Drawing.Size(94, 23);
            this.lblSmtpEmailFrom.TabIndex = 29;
            this.lblSmtpEmailFrom.Text = "Email From:";
            // 
            // lblEmailSub
            // 
            this.lblEmailSub.Location = new System.Drawing.Point(6, 121);
            this.lblEmailSub.Name = "lblEmailSub";
            this.lblEmailSub.Size = new System.Drawing.Size(94, 23);
            this.lblEmailSub.TabIndex = 26;
            this.lblEmailSub.Text = "Email Subject:";
            // 
            // txtEmailSub
            // 
            this.txtEmailSub.Location = new System.Drawing.Point(106, 118);
            this.txtEmailSub.Name = "txtEmailSub";
            this.txtEmailSub.NullText = "Test Email";
            this.txtEmailSub.Size = new System.Drawing.Size(247, 21);
            this.txtEmailSub.TabIndex = 5;
            // 
            // lblERecipt
            // 
            this.lblERecipt.AutoSize = true;
            this.lblERecipt.Location = new System.Drawing.Point(5, 8);
            this.lblERecipt.Name = "lblERecipt";
            this.lblERecipt.Size = new System.Drawing.Size(80, 14);
            this.lblERecipt.TabIndex = 19;
            this.lblERecipt.Text = "Use E Receipt:";
            // 
            // chkEReceipt
            // 
            this.chkEReceipt.AutoSize = true;
            this.chkEReceipt.Location = new System.Drawing.Point(184, 8);
            this.chkEReceipt.Name = "chkEReceipt";
            this.chkEReceipt.Size = new System.Drawing.Size(14, 13);
            this.chkEReceipt.TabIndex = 0;
            // 
            // ultraTab
            // 
            this.ultraTab.Controls.Add(this.ultraTabSharedControlsPage1);
            this.ultraTab.Controls.Add(this.ultraTabPageControl1);
            this.ultraTab.Controls.Add(this.ultraTabPageControl2);
            this.ultraTab.Controls.Add(this.ultraTabPageControl3);
            this.ultraTab.Controls.Add(this.ultraTabPageControl4);
            this.ultraTab.Controls.Add(this.ultraTabPageControl5);
            this.ultraTab.Controls.Add(this.ultraTabPageControl6);
            this.ultraTab.Controls.Add(this.ultraTabPageControl7);
            this.ultraTab.Controls.Add(this.ultraTabPageControl8);
            this.ultraTab.Controls.Add(this.ultraTabPageControl9);
            this.ultraTab.Controls.Add(this.ultraTabPageControl10);
            this.ultraTab.Controls.Add(this.ultraTabPageControl11);
            this.ultraTab.Controls.Add(this.ultraTabPageControl12);
            this.ultraTab.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ultraTab.Location = new System.Drawing.Point(0, 0);
            this.ultraTab.Name = "ultraTab";
            this.ultraTab.SharedControlsPage = this.ultraTabSharedControlsPage1;
            this.ultraTab.Size = new System.Drawing.Size(376, 377);
            this.ultraTab.TabIndex = 4;
            this.ultraTab.TabLayoutStyle = Infragistics.Win.UltraWinTabs.TabLayoutStyle.MultiRowIndented;
            ultraTab1.Key = "DB";
            ultraTab1.TabPage = this.ultraTabPageControl1;
            ultraTab1.Text = "Database";
            ultraTab2.Key = "REG";
            ultraTab2.TabPage = this.ultraTabPageControl6;
            ultraTab2.Text = "Register";
            ultraTab3.Key = "FP";
            ultraTab3.TabPage = this.ultraTabPageControl7;
            ultraTab3.Text = "Path";
            ultraTab4.Key = "TEMPL";
            ultraTab4.TabPage = this.ultraTabPageControl5;
            ultraTab4.Text = "Template";
            ultraTab4.Visible = false;
            ultraTab5.Key = "EDC";
            ultraTab5.TabPage = this.ultraTabPageControl8;
            ultraTab5.Text = "EDC";
            ultraTab5.Visible = false;
            ultraTab6.Key = "OFFLN";
            ultraTab6.TabPage = this.ultraTabPageControl9;
            ultraTab6.Text = "Offline";
            ultraTab7.Key = "HQCNT";
            ultraTab7.TabPage = this.ultraTabPageControl10;
            ultraTab7.Text = "HQ Client";
            ultraTab7.Visible = false;
            ultraTab8.Key = "CN";
            ultraTab8.TabPage = this.ultraTabPageControl2;
            ultraTab8.Text = "Connection";
            ultraTab9.Key = "SV";
            ultraTab9.TabPage = this.ultraTabPageControl4;
            ultraTab9.Text = "Server";
            ultraTab10.Key = "EX";
            ultraTab10.TabPage = this.ultraTabPageControl3;
            ultraTab10.Text = "Others";
            ultraTab11.Key = "POS_LAYOUT";
            ultraTab11.TabPage = this.ultraTabPageControl11;
            ultraTab11.Text = "POS Layouts";
            ultraTab11.Visible = false;
            ultraTab12.Key = "SMTP";
            ultraTab12.TabPage = this.ultraTabPageControl12;
            ultraTab12.Text = "SMTP";
            this.ultraTab.Tabs.AddRange(new Infragistics.Win.UltraWinTabControl.UltraTab[] {
            ultraTab1,
            ultraTab2,
            ultraTab3,
            ultraTab4,
            ultraTab5,
            ultraTab6,
            ultraTab7,
            ultraTab8,
            ultraTab9,
            ultraTab10,
            ultraTab11,
            ultraTab12});
            this.ultraTab.TabsPerRow = 4;
            // 
            // ultraTabSharedControlsPage1
            // 
            this.ultraTabSharedControlsPage1.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabSharedControlsPage1.Name = "ultraTabSharedControlsPage1";
            this.ultraTabSharedControlsPage1.Size = new System.Drawing.Size(372, 311);
            // 
            // frmSetup_Fill_Panel.ClientArea
            // 
            this.frmSetup_Fill_Panel.ClientArea.Controls.Add(this.ultraTab);
            // 
            // frmSetup_Fill_Panel
            // 
            this.frmSetup_Fill_Panel.Cursor = System.Windows.Forms.Cursors.Default;
            this.frmSetup_Fill_Panel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.frmSetup_Fill_Panel.Location = new System.Drawing.Point(8, 176);
            this.frmSetup_Fill_Panel.Name = "frmSetup_Fill_Panel";
            this.frmSetup_Fill_Panel.Size = new System.Drawing.Size(376, 377);
            this.frmSetup_Fill_Panel.TabIndex = 0;
            // 
            // _frmSetup_Toolbars_Dock_Area_Left
            // 
            this._frmSetup_Toolbars_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._frmSetup_Toolbars_Dock_Area_Left.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._frmSetup_Toolbars_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Left;
            this._frmSetup_Toolbars_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
            this._frmSetup_Toolbars_Dock_Area_Left.InitialResizeAreaExtent = 8;
            this._frmSetup_Toolbars_Dock_Area_Left.Location = new System.Drawing.Point(0, 176);
            this._frmSetup_Toolbars_Dock_Area_Left.Name = "_frmSetup_Toolbars_Dock_Area_Left";
            this._frmSetup_Toolbars_Dock_Area_Left.Size = new System.Drawing.Size(8, 377);
            this._frmSetup_Toolbars_Dock_Area_Left.ToolbarsManager = this.ultraToolbarsManager1;
            // 
            // _frmSetup_Toolbars_Dock_Area_Right
            // 
            this._frmSetup_Toolbars_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._frmSetup_Toolbars_Dock_Area_Right.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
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
            this._frmSetup_Toolbars_Dock_Area_Top.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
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
            this._frmSetup_Toolbars_Dock_Area_Bottom.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._frmSetup_Toolbars_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Bottom;
            this._frmSetup_Toolbars_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
            this._frmSetup_Toolbars_Dock_Area_Bottom.InitialResizeAreaExtent = 8;
            this._frmSetup_Toolbars_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 528);
            this._frmSetup_Toolbars_Dock_Area_Bottom.Name = "_frmSetup_Toolbars_Dock_Area_Bottom";
            this._frmSetup_Toolbars_Dock_Area_Bottom.Size = new System.Drawing.Size(392, 8);
            this._frmSetup_Toolbars_Dock_Area_Bottom.ToolbarsManager = this.ultraToolbarsManager1;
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
            buttonTool6.InstanceProps.PreferredSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
            buttonTool7.InstanceProps.IsFirstInGroup = true;
            buttonTool7.InstanceProps.PreferredSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
            ribbonGroup1.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool6,
            buttonTool7});
            ribbonGroup3.Caption = "";
            buttonTool8.InstanceProps.PreferredSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
            ribbonGroup3.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool8});
            ribbonTab1.Groups.AddRange(new Infragistics.Win.UltraWinToolbars.RibbonGroup[] {
            ribbonGroup1,
            ribbonGroup3});
            this.ultraToolbarsManager1.Ribbon.NonInheritedRibbonTabs.AddRange(new Infragistics.Win.UltraWinToolbars.RibbonTab[] {
            ribbonTab1});
            this.ultraToolbarsManager1.Ribbon.Visible = true;
            this.ultraToolbarsManager1.Style = Infragistics.Win.UltraWinToolbars.ToolbarStyle.Office2010;
            appearance20.Image = global::MELDADEX.APP.Resources.ResAdmin.exit_10_48;
            buttonTool9.SharedPropsInternal.AppearancesLarge.Appearance = appearance20;
            appearance19.Image = global::MELDADEX.APP.Resources.ResAdmin.exit_10_24;
            buttonTool9.SharedPropsInternal.AppearancesSmall.Appearance = appearance19;
            buttonTool9.SharedPropsInternal.Caption = "Close";
            comboBoxTool1.SharedPropsInternal.Caption = "File Name:";
            comboBoxTool1.ValueList = valueList5;
            appearance23.Image = global::MELDADEX.APP.Resources.ResAdmin.Save_8_48;
            buttonTool10.SharedPropsInternal.AppearancesLarge.Appearance = appearance23;
            appearance22.Image = global::MELDADEX.APP.Resources.ResAdmin.Save_8_24;
            buttonTool10.SharedPropsInternal.AppearancesSmall.Appearance = appearance22;
            buttonTool10.SharedPropsInternal.Caption = "Save And Close";
            appearance25.Image = ((object)(resources.GetObject("appearance25.Image")));
            buttonTool11.SharedPropsInternal.AppearancesLarge.Appearance = appearance25;
            buttonTool11.SharedPropsInternal.Caption = "Save As and Close";
            this.ultraToolbarsManager1.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool9,
            comboBoxTool1,
            buttonTool10,
            buttonTool11});
            this.ultraToolbarsManager1.ToolClick += new Infragistics.Win.UltraWinToolbars.ToolClickEventHandler(this.ultraToolbarsManager1_ToolClick);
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
            this.ultraTabPageControl6.ResumeLayout(false);
            this.panel4.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox1)).EndInit();
            this.ultraGroupBox1.ResumeLayout(false);
            this.ultraGroupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtPicture)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtRegNumber)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtStoreLogo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbLanguage)).EndInit();
            this.ultraTabPageControl7.ResumeLayout(false);
            this.panel5.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox3)).EndInit();
            this.ultraGroupBox3.ResumeLayout(false);
            this.ultraGroupBox3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtActiveReport)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtReports)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtPictures)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtReceipts)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtLabel)).EndInit();
            this.ultraTabPageControl5.ResumeLayout(false);
            this.panel6.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox2)).EndInit();
            this.ultraGroupBox2.ResumeLayout(false);
            this.ultraGroupBox2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtAccStatment)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtTranReceive)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtInvTrans)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtPOReceive)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtPOrder)).EndInit();
            this.ultraTabPageControl8.ResumeLayout(false);
            this.ultraTabPageControl9.ResumeLayout(false);
            this.panel7.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox4)).EndInit();
            this.ultraGroupBox4.ResumeLayout(false);
            this.ultraGroupBox4.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtOffTimeout)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtOffDb)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtOffPwd)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtOffUname)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtOffServer)).EndInit();
            this.ultraTabPageControl2.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtSPN)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbTransport)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtCnServer)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numPortNumber)).EndInit();
            this.ultraTabPageControl4.ResumeLayout(false);
            this.panel8.ResumeLayout(false);
            this.panel8.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numSession)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtIPServer)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numPortLocal)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numPortSys)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkLocal)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numPortTcp)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkTcp)).EndInit();
            this.ultraTabPageControl3.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cmbExcep)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbLang)).EndInit();
            this.ultraTabPageControl11.ResumeLayout(false);
            this.panel10.ResumeLayout(false);
            this.panel10.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtLayoutFolder)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtMainLayout)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtPanelsFolder)).EndInit();
            this.ultraTabPageControl12.ResumeLayout(false);
            this.panel11.ResumeLayout(false);
            this.panel11.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox6)).EndInit();
            this.ultraGroupBox6.ResumeLayout(false);
            this.ultraGroupBox6.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkReqSecureConnection)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtSmtpUserName)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtEmailTo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbAuth)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtSmtpPassword)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtSmtpHost)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtSmtpEmailFrom)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtSmtpPort)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtEmailSub)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkEReceipt)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraTab)).EndInit();
            this.ultraTab.ResumeLayout(false);
            this.frmSetup_Fill_Panel.ClientArea.ResumeLayout(false);
            this.frmSetup_Fill_Panel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ultraToolbarsManager1)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
