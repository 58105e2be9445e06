using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Infragistics.Win;
using Infragistics.Win.UltraWinTabs;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win.Misc;

internal partial class AppConfigurationForm : System.Windows.Forms.Form
{
    private void InitializeComponent()
    {
        this.components = new Container();
        Infragistics.Win.Appearance appearance17 = new Infragistics.Win.Appearance();
        Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
        Infragistics.Win.UltraWinEditors.EditorButton editorButton4 = new Infragistics.Win.UltraWinEditors.EditorButton();
        Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
        Infragistics.Win.UltraWinEditors.EditorButton editorButton1 = new Infragistics.Win.UltraWinEditors.EditorButton();
        Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
        Infragistics.Win.UltraWinEditors.EditorButton editorButton2 = new Infragistics.Win.UltraWinEditors.EditorButton();
        Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
        Infragistics.Win.UltraWinEditors.EditorButton editorButton5 = new Infragistics.Win.UltraWinEditors.EditorButton();
        Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
        Infragistics.Win.UltraWinEditors.EditorButton editorButton6 = new Infragistics.Win.UltraWinEditors.EditorButton();
        Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
        Infragistics.Win.UltraWinEditors.EditorButton editorButton8 = new Infragistics.Win.UltraWinEditors.EditorButton();
        Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
        Infragistics.Win.UltraWinEditors.EditorButton editorButton9 = new Infragistics.Win.UltraWinEditors.EditorButton();
        Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
        Infragistics.Win.UltraWinEditors.EditorButton editorButton10 = new Infragistics.Win.UltraWinEditors.EditorButton();
        Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
        Infragistics.Win.UltraWinEditors.EditorButton editorButton11 = new Infragistics.Win.UltraWinEditors.EditorButton();
        Infragistics.Win.Appearance appearance11 = new Infragistics.Win.Appearance();
        Infragistics.Win.UltraWinEditors.EditorButton editorButton12 = new Infragistics.Win.UltraWinEditors.EditorButton();
        Infragistics.Win.Appearance appearance12 = new Infragistics.Win.Appearance();
        Infragistics.Win.UltraWinEditors.EditorButton editorButton13 = new Infragistics.Win.UltraWinEditors.EditorButton();
        Infragistics.Win.Appearance appearance13 = new Infragistics.Win.Appearance();
        Infragistics.Win.UltraWinEditors.EditorButton editorButton14 = new Infragistics.Win.UltraWinEditors.EditorButton();
        Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
        Infragistics.Win.UltraWinEditors.EditorButton editorButton15 = new Infragistics.Win.UltraWinEditors.EditorButton("Delete");
        Infragistics.Win.Appearance appearance14 = new Infragistics.Win.Appearance();
        Infragistics.Win.UltraWinEditors.EditorButton editorButton16 = new Infragistics.Win.UltraWinEditors.EditorButton("Add");
        Infragistics.Win.Appearance appearance15 = new Infragistics.Win.Appearance();
        Infragistics.Win.UltraWinEditors.EditorButton editorButton17 = new Infragistics.Win.UltraWinEditors.EditorButton("Delete");
        Infragistics.Win.Appearance appearance16 = new Infragistics.Win.Appearance();
        Infragistics.Win.UltraWinEditors.EditorButton editorButton18 = new Infragistics.Win.UltraWinEditors.EditorButton("Add");
        Infragistics.Win.Appearance appearance18 = new Infragistics.Win.Appearance();
        Infragistics.Win.UltraWinEditors.EditorButton editorButton19 = new Infragistics.Win.UltraWinEditors.EditorButton("Delete");
        Infragistics.Win.Appearance appearance19 = new Infragistics.Win.Appearance();
        Infragistics.Win.UltraWinEditors.EditorButton editorButton20 = new Infragistics.Win.UltraWinEditors.EditorButton("Add");
        Infragistics.Win.Appearance appearance20 = new Infragistics.Win.Appearance();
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
        Infragistics.Win.UltraWinToolbars.RibbonTab ribbon2 = new Infragistics.Win.UltraWinToolbars.RibbonTab("ribbon1");
        Infragistics.Win.UltraWinToolbars.RibbonGroup ribbonGroup2 = new Infragistics.Win.UltraWinToolbars.RibbonGroup("ribbonGroup1");
        Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool3 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Save And Close");
        Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool4 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SAVEAS");
        Infragistics.Win.UltraWinToolbars.RibbonGroup ribbonGroup3 = new Infragistics.Win.UltraWinToolbars.RibbonGroup("ribbonGroup2");
        Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool5 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Exit");
        Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool6 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Exit");
        Infragistics.Win.Appearance appearance21 = new Infragistics.Win.Appearance();
        Infragistics.Win.Appearance appearance22 = new Infragistics.Win.Appearance();
        Infragistics.Win.UltraWinToolbars.ComboBoxTool cmbCustomFile = new Infragistics.Win.UltraWinToolbars.ComboBoxTool("CUSTOMFILE");
        Infragistics.Win.ValueList valueList1 = new Infragistics.Win.ValueList(0);
        Infragistics.Win.UltraWinToolbars.ButtonTool btnCmdSaveAndClose = new Infragistics.Win.UltraWinToolbars.ButtonTool("Save And Close");
        Infragistics.Win.Appearance appearance23 = new Infragistics.Win.Appearance();
        Infragistics.Win.Appearance appearance24 = new Infragistics.Win.Appearance();
        Infragistics.Win.UltraWinToolbars.ButtonTool btnCmdSaveAs = new Infragistics.Win.UltraWinToolbars.ButtonTool("SAVEAS");
        Infragistics.Win.Appearance saveAndCloseSmallLarge = new Infragistics.Win.Appearance();
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AppConfigurationForm));
        this.databasePage = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
        this.winAuthPanel = new System.Windows.Forms.Panel();
        this.primaryDbGroup = new Infragistics.Win.Misc.UltraGroupBox();
        this.primaryTimeoutEditor = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
        this.primaryTimeoutLabel = new Infragistics.Win.Misc.UltraLabel();
        this.changePasswordButton = new Infragistics.Win.Misc.UltraButton();
        this.sqlAuthRadio = new System.Windows.Forms.RadioButton();
        this.winAuthRadio = new System.Windows.Forms.RadioButton();
        this.testPrimaryButton = new Infragistics.Win.Misc.UltraButton();
        this.primaryDatabaseLabel = new System.Windows.Forms.Label();
        this.primaryDatabaseText = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
        this.infoLabel = new System.Windows.Forms.Label();
        this.primaryUserText = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
        this.primaryUserLabel = new System.Windows.Forms.Label();
        this.primaryPasswordText = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
        this.primaryServerLabel = new System.Windows.Forms.Label();
        this.primaryServerText = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
        this.pathsPage = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
        this.sqlAuthPanel = new System.Windows.Forms.Panel();
        this.registerSettingsGroup = new Infragistics.Win.Misc.UltraGroupBox();
        this.picturesPathText = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
        this.storePictureLabel = new Infragistics.Win.Misc.UltraLabel();
        this.timeoutEditor = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
        this.receiptText = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
        this.cultureCombo = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
        this.storeLogoPathLabel = new System.Windows.Forms.Label();
        this.languageSettingLabel = new System.Windows.Forms.Label();
        this.numberLabel = new System.Windows.Forms.Label();
        this.tempFilesPage = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
        this.smtpPanel = new System.Windows.Forms.Panel();
        this.filePathGroup = new Infragistics.Win.Misc.UltraGroupBox();
        this.folderPathText = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
        this.activeReportsLabel = new Infragistics.Win.Misc.UltraLabel();
        this.reportsLabel = new System.Windows.Forms.Label();
        this.folderPathEditor = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
        this.picLabel = new System.Windows.Forms.Label();
        this.picText = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
        this.receiptsLabel = new System.Windows.Forms.Label();
        this.receiptsText = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
        this.labelsLabel = new System.Windows.Forms.Label();
        this.labelsFolderText = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
        this.layoutPage = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
        this.layoutPanel = new System.Windows.Forms.Panel();
        this.tempFilesGroup = new Infragistics.Win.Misc.UltraGroupBox();
        this.accStateLabel = new System.Windows.Forms.Label();
        this.accountStatementTemplatePath = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
        this.transReceiveLabel = new System.Windows.Forms.Label();
        this.accStateText = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
        this.invTransLabel = new System.Windows.Forms.Label();
        this.inventoryTransferTemplatePath = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
        this.receiveLabel = new System.Windows.Forms.Label();
        this.invTransText = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
        this.purchaseOrderLabel = new System.Windows.Forms.Label();
        this.purchaseOrderTemplatePath = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
        this.printPage = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
        this.pathPanel = new System.Windows.Forms.Panel();
        this.reportsPage = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
        this.pathsPanel = new System.Windows.Forms.Panel();
        this.offlineDbGroup = new Infragistics.Win.Misc.UltraGroupBox();
        this.offlineSqlRadio = new System.Windows.Forms.RadioButton();
        this.offlineWinRadio = new System.Windows.Forms.RadioButton();
        this.numericValueEditor = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
        this.testOfflineButton = new Infragistics.Win.Misc.UltraButton();
        this.offlinePasswordText = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
        this.offlineServerText = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
        this.offlineUserText = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
        this.offlineTimeoutLabel = new System.Windows.Forms.Label();
        this.offlineTimeoutText = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
        this.offlineDatabaseLabel = new System.Windows.Forms.Label();
        this.offlinePasswordLabel = new System.Windows.Forms.Label();
        this.offlineUserLabel = new System.Windows.Forms.Label();
        this.offlineServerLabel = new System.Windows.Forms.Label();
        this.filePathPage = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
        this.offlinePage = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
        this.primaryPanel = new System.Windows.Forms.Panel();
        this.storeLogoLabel = new System.Windows.Forms.Label();
        this.endpointLabel = new System.Windows.Forms.Label();
        this.browseButton = new Infragistics.Win.Misc.UltraButton();
        this.endpointText = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
        this.storeNameLabel = new System.Windows.Forms.Label();
        this.transportCombo = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
        this.storeNameText = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
        this.transportLabel = new System.Windows.Forms.Label();
        this.numberEditor = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
        this.generalPage = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
        this.picturesPanel = new System.Windows.Forms.Panel();
        this.timeoutLabel = new System.Windows.Forms.Label();
        this.reprintEditor = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
        this.timeoutText = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
        this.reprintLabel = new System.Windows.Forms.Label();
        this.pageCountEditor = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
        this.copyCountEditor = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
        this.useStoreLogoCheck = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
        this.copyCountLabel = new System.Windows.Forms.Label();
        this.receiptCountEditor = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
        this.useReceiptCheck = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
        this.registerPage = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
        this.offlinePanel = new System.Windows.Forms.Panel();
        this.exceptionModeCombo = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
        this.languageCombo = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
        this.exceptionModeLabel = new System.Windows.Forms.Label();
        this.languageLabel = new System.Windows.Forms.Label();
        this.smtpPage = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
        this.smtpDetailPanel = new System.Windows.Forms.Panel();
        this.layoutPathText = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
        this.layoutFolderLabel = new Infragistics.Win.Misc.UltraLabel();
        this.xamlPathText = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
        this.panelsPathText = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
        this.panelsFolderLabel = new Infragistics.Win.Misc.UltraLabel();
        this.mainLayoutLabel = new Infragistics.Win.Misc.UltraLabel();
        this.emailPage = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
        this.emailPanel = new System.Windows.Forms.Panel();
        this.smtpServerGroup = new Infragistics.Win.Misc.UltraGroupBox();
        this.smtpUserNameEditor = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
        this.smtpUserNameLabel = new Infragistics.Win.Misc.UltraLabel();
        this.emailToLabel = new Infragistics.Win.Misc.UltraLabel();
        this.emailToEditor = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
        this.testMailButton = new Infragistics.Win.Misc.UltraButton();
        this.authLabel = new Infragistics.Win.Misc.UltraLabel();
        this.smtpPortLabel = new Infragistics.Win.Misc.UltraLabel();
        this.authMethodCombo = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
        this.smtpHostLabel = new Infragistics.Win.Misc.UltraLabel();
        this.smtpPasswordLabel = new Infragistics.Win.Misc.UltraLabel();
        this.smtpPasswordEditor = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
        this.smtpHostEditor = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
        this.emailFromEditor = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
        this.smtpHostText = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
        this.emailFromLabel = new Infragistics.Win.Misc.UltraLabel();
        this.emailSubjectLabel = new Infragistics.Win.Misc.UltraLabel();
        this.emailFromText = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
        this.useEReceiptLabel = new Infragistics.Win.Misc.UltraLabel();
        this.useEReceiptCheck = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
        this.mainTabControl = new Infragistics.Win.UltraWinTabControl.UltraTabControl();
        this.sharedControlsPage = new Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage();
        this.folderBrowser = new System.Windows.Forms.FolderBrowserDialog();
        this.ultraPanel = new Infragistics.Win.Misc.UltraPanel();
        this.topDockArea = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
        this.bottomDockArea = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
        this.rightDockArea = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
        this.leftDockArea = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
        this.toolbarsManager = new Infragistics.Win.UltraWinToolbars.UltraToolbarsManager(this.components);
        this.storeLabel = new Infragistics.Win.Misc.UltraLabel();
        this.secureConnectionCheck = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
        this.databasePage.SuspendLayout();
        this.winAuthPanel.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.primaryDbGroup)).BeginInit();
        this.primaryDbGroup.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.primaryTimeoutEditor)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.primaryDatabaseText)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.primaryUserText)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.primaryPasswordText)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.primaryServerText)).BeginInit();
        this.pathsPage.SuspendLayout();
        this.sqlAuthPanel.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.registerSettingsGroup)).BeginInit();
        this.registerSettingsGroup.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.picturesPathText)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.timeoutEditor)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.receiptText)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.cultureCombo)).BeginInit();
        this.tempFilesPage.SuspendLayout();
        this.smtpPanel.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.filePathGroup)).BeginInit();
        this.filePathGroup.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.folderPathText)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.folderPathEditor)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.picText)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.receiptsText)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.labelsFolderText)).BeginInit();
        this.layoutPage.SuspendLayout();
        this.layoutPanel.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.tempFilesGroup)).BeginInit();
        this.tempFilesGroup.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.accountStatementTemplatePath)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.accStateText)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.inventoryTransferTemplatePath)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.invTransText)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.purchaseOrderTemplatePath)).BeginInit();
        this.printPage.SuspendLayout();
        this.reportsPage.SuspendLayout();
        this.pathsPanel.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.offlineDbGroup)).BeginInit();
        this.offlineDbGroup.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.numericValueEditor)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.offlinePasswordText)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.offlineServerText)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.offlineUserText)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.offlineTimeoutText)).BeginInit();
        this.offlinePage.SuspendLayout();
        this.primaryPanel.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.endpointText)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.transportCombo)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.storeNameText)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.numberEditor)).BeginInit();
        this.generalPage.SuspendLayout();
        this.picturesPanel.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.reprintEditor)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.timeoutText)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.pageCountEditor)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.copyCountEditor)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.useStoreLogoCheck)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.receiptCountEditor)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.useReceiptCheck)).BeginInit();
        this.registerPage.SuspendLayout();
        this.offlinePanel.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.exceptionModeCombo)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.languageCombo)).BeginInit();
        this.smtpPage.SuspendLayout();
        this.smtpDetailPanel.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.layoutPathText)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.xamlPathText)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.panelsPathText)).BeginInit();
        this.emailPage.SuspendLayout();
        this.emailPanel.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.smtpServerGroup)).BeginInit();
        this.smtpServerGroup.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.smtpUserNameEditor)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.emailToEditor)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.authMethodCombo)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.smtpPasswordEditor)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.smtpHostEditor)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.emailFromEditor)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.smtpHostText)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.emailFromText)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.useEReceiptCheck)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.mainTabControl)).BeginInit();
        this.mainTabControl.SuspendLayout();
        this.ultraPanel.ClientArea.SuspendLayout();
        this.ultraPanel.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.toolbarsManager)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.secureConnectionCheck)).BeginInit();
        this.SuspendLayout();
        // 
        // databasePage
        // 
        this.databasePage.Controls.Add(this.winAuthPanel);
        this.databasePage.Location = new System.Drawing.Point(-10000, -10000);
        this.databasePage.Name = "ultraTabPageControl1";
        this.databasePage.Size = new System.Drawing.Size(372, 311);
        // 
        // winAuthPanel
        // 
        this.winAuthPanel.Controls.Add(this.primaryDbGroup);
        this.winAuthPanel.Dock = System.Windows.Forms.DockStyle.Fill;
        this.winAuthPanel.Location = new System.Drawing.Point(0, 0);
        this.winAuthPanel.Name = "panel3";
        this.winAuthPanel.Size = new System.Drawing.Size(372, 311);
        this.winAuthPanel.TabIndex = 24;
        // 
        // primaryDbGroup
        // 
        this.primaryDbGroup.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
        | System.Windows.Forms.AnchorStyles.Left) 
        | System.Windows.Forms.AnchorStyles.Right)));
        appearance17.BackColor = System.Drawing.SystemColors.Control;
        this.primaryDbGroup.Appearance = appearance17;
        this.primaryDbGroup.Controls.Add(this.primaryTimeoutEditor);
        this.primaryDbGroup.Controls.Add(this.primaryTimeoutLabel);
        this.primaryDbGroup.Controls.Add(this.changePasswordButton);
        this.primaryDbGroup.Controls.Add(this.sqlAuthRadio);
        this.primaryDbGroup.Controls.Add(this.winAuthRadio);
        this.primaryDbGroup.Controls.Add(this.testPrimaryButton);
        this.primaryDbGroup.Controls.Add(this.primaryDatabaseLabel);
        this.primaryDbGroup.Controls.Add(this.primaryDatabaseText);
        this.primaryDbGroup.Controls.Add(this.infoLabel);
        this.primaryDbGroup.Controls.Add(this.primaryUserText);
        this.primaryDbGroup.Controls.Add(this.primaryUserLabel);
        this.primaryDbGroup.Controls.Add(this.primaryPasswordText);
        this.primaryDbGroup.Controls.Add(this.primaryServerLabel);
        this.primaryDbGroup.Controls.Add(this.primaryServerText);
        this.primaryDbGroup.Location = new System.Drawing.Point(5, 5);
        this.primaryDbGroup.Name = "ultraGroupBox5";
        this.primaryDbGroup.Size = new System.Drawing.Size(364, 303);
        this.primaryDbGroup.TabIndex = 0;
        this.primaryDbGroup.Text = "Primary Database Server";
        // 
        // primaryTimeoutEditor
        // 
        this.primaryTimeoutEditor.Location = new System.Drawing.Point(148, 176);
        this.primaryTimeoutEditor.Name = "txtTimeOutConn";
        this.primaryTimeoutEditor.PromptChar = ' ';
        this.primaryTimeoutEditor.Size = new System.Drawing.Size(210, 21);
        this.primaryTimeoutEditor.TabIndex = 25;
        // 
        // primaryTimeoutLabel
        // 
        this.primaryTimeoutLabel.Location = new System.Drawing.Point(6, 180);
        this.primaryTimeoutLabel.Name = "lblDataBaseConnTimeOut";
        this.primaryTimeoutLabel.Size = new System.Drawing.Size(114, 17);
        this.primaryTimeoutLabel.TabIndex = 24;
        this.primaryTimeoutLabel.Text = "Connection timeout";
        // 
        // changePasswordButton
        // 
        this.changePasswordButton.AcceptsFocus = false;
        this.changePasswordButton.ButtonStyle = Infragistics.Win.UIElementButtonStyle.WindowsVista;
        this.changePasswordButton.Location = new System.Drawing.Point(6, 219);
        this.changePasswordButton.Name = "cmdSecurrity";
        this.changePasswordButton.Size = new System.Drawing.Size(114, 23);
        this.changePasswordButton.TabIndex = 22;
        this.changePasswordButton.Text = "Change Password";
        // 
        // sqlAuthRadio
        // 
        this.sqlAuthRadio.AutoSize = true;
        this.sqlAuthRadio.BackColor = System.Drawing.Color.Transparent;
        this.sqlAuthRadio.Location = new System.Drawing.Point(6, 98);
        this.sqlAuthRadio.Name = "optSqlAuth";
        this.sqlAuthRadio.Size = new System.Drawing.Size(173, 17);
        this.sqlAuthRadio.TabIndex = 17;
        this.sqlAuthRadio.TabStop = true;
        this.sqlAuthRadio.Text = "Use SQL Server Authentication";
        this.sqlAuthRadio.UseVisualStyleBackColor = false;
        // 
        // winAuthRadio
        // 
        this.winAuthRadio.AutoSize = true;
        this.winAuthRadio.BackColor = System.Drawing.Color.Transparent;
        this.winAuthRadio.Location = new System.Drawing.Point(6, 71);
        this.winAuthRadio.Name = "optWinAuth";
        this.winAuthRadio.Size = new System.Drawing.Size(162, 17);
        this.winAuthRadio.TabIndex = 16;
        this.winAuthRadio.TabStop = true;
        this.winAuthRadio.Text = "Use Windows Authentication";
        this.winAuthRadio.UseVisualStyleBackColor = false;
        // 
        // testPrimaryButton
        // 
        this.testPrimaryButton.AcceptsFocus = false;
        this.testPrimaryButton.ButtonStyle = Infragistics.Win.UIElementButtonStyle.WindowsVista;
        this.testPrimaryButton.Location = new System.Drawing.Point(205, 219);
        this.testPrimaryButton.Name = "cmdTest1";
        this.testPrimaryButton.Size = new System.Drawing.Size(153, 23);
        this.testPrimaryButton.TabIndex = 23;
        this.testPrimaryButton.Text = "&Test Database Connection";
        this.testPrimaryButton.Click += new System.EventHandler(this.OnValidateRoleClick);
        // 
        // primaryDatabaseLabel
        // 
        this.primaryDatabaseLabel.BackColor = System.Drawing.Color.Transparent;
        this.primaryDatabaseLabel.Location = new System.Drawing.Point(6, 44);
        this.primaryDatabaseLabel.Name = "llblDatabase";
        this.primaryDatabaseLabel.Size = new System.Drawing.Size(134, 20);
        this.primaryDatabaseLabel.TabIndex = 14;
        this.primaryDatabaseLabel.Text = "Database:";
        this.primaryDatabaseLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        // 
        // primaryDatabaseText
        // 
        this.primaryDatabaseText.Location = new System.Drawing.Point(148, 44);
        this.primaryDatabaseText.Name = "txtDatabase";
        this.primaryDatabaseText.Size = new System.Drawing.Size(210, 21);
        this.primaryDatabaseText.TabIndex = 15;
        // 
        // infoLabel
        // 
        this.infoLabel.BackColor = System.Drawing.Color.Transparent;
        this.infoLabel.Location = new System.Drawing.Point(6, 150);
        this.infoLabel.Name = "lblPassword";
        this.infoLabel.Size = new System.Drawing.Size(114, 20);
        this.infoLabel.TabIndex = 20;
        this.infoLabel.Text = "Password:";
        this.infoLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        // 
        // primaryUserText
        // 
        this.primaryUserText.Location = new System.Drawing.Point(148, 149);
        this.primaryUserText.Name = "txtPassword";
        this.primaryUserText.PasswordChar = '*';
        this.primaryUserText.Size = new System.Drawing.Size(210, 21);
        this.primaryUserText.TabIndex = 21;
        // 
        // primaryUserLabel
        // 
        this.primaryUserLabel.BackColor = System.Drawing.Color.Transparent;
        this.primaryUserLabel.Location = new System.Drawing.Point(6, 125);
        this.primaryUserLabel.Name = "lblUser";
        this.primaryUserLabel.Size = new System.Drawing.Size(114, 20);
        this.primaryUserLabel.TabIndex = 18;
        this.primaryUserLabel.Text = "User name:";
        this.primaryUserLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        // 
        // primaryPasswordText
        // 
        this.primaryPasswordText.Location = new System.Drawing.Point(148, 122);
        this.primaryPasswordText.Name = "txtUser";
        this.primaryPasswordText.Size = new System.Drawing.Size(210, 21);
        this.primaryPasswordText.TabIndex = 19;
        // 
        // primaryServerLabel
        // 
        this.primaryServerLabel.BackColor = System.Drawing.Color.Transparent;
        this.primaryServerLabel.Location = new System.Drawing.Point(6, 19);
        this.primaryServerLabel.Name = "lblDbServer";
        this.primaryServerLabel.Size = new System.Drawing.Size(134, 20);
        this.primaryServerLabel.TabIndex = 12;
        this.primaryServerLabel.Text = "Server Name:";
        this.primaryServerLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        // 
        // primaryServerText
        // 
        this.primaryServerText.Location = new System.Drawing.Point(148, 17);
        this.primaryServerText.Name = "txtDbServer";
        this.primaryServerText.Size = new System.Drawing.Size(210, 21);
        this.primaryServerText.TabIndex = 13;
        // 
        // pathsPage
        // 
        this.pathsPage.Controls.Add(this.sqlAuthPanel);
        this.pathsPage.Location = new System.Drawing.Point(-10000, -10000);
        this.pathsPage.Name = "ultraTabPageControl6";
        this.pathsPage.Size = new System.Drawing.Size(372, 311);
        // 
        // sqlAuthPanel
        // 
        this.sqlAuthPanel.Controls.Add(this.registerSettingsGroup);
        this.sqlAuthPanel.Dock = System.Windows.Forms.DockStyle.Fill;
        this.sqlAuthPanel.Location = new System.Drawing.Point(0, 0);
        this.sqlAuthPanel.Name = "panel4";
        this.sqlAuthPanel.Size = new System.Drawing.Size(372, 311);
        this.sqlAuthPanel.TabIndex = 9;
        // 
        // registerSettingsGroup
        // 
        this.registerSettingsGroup.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
        | System.Windows.Forms.AnchorStyles.Left) 
        | System.Windows.Forms.AnchorStyles.Right)));
        appearance2.BackColor = System.Drawing.SystemColors.Control;
        this.registerSettingsGroup.Appearance = appearance2;
        this.registerSettingsGroup.Controls.Add(this.picturesPathText);
        this.registerSettingsGroup.Controls.Add(this.storePictureLabel);
        this.registerSettingsGroup.Controls.Add(this.timeoutEditor);
        this.registerSettingsGroup.Controls.Add(this.receiptText);
        this.registerSettingsGroup.Controls.Add(this.cultureCombo);
        this.registerSettingsGroup.Controls.Add(this.storeLogoPathLabel);
        this.registerSettingsGroup.Controls.Add(this.languageSettingLabel);
        this.registerSettingsGroup.Controls.Add(this.numberLabel);
        this.registerSettingsGroup.Location = new System.Drawing.Point(5, 5);
        this.registerSettingsGroup.Name = "ultraGroupBox1";
        this.registerSettingsGroup.Size = new System.Drawing.Size(364, 303);
        this.registerSettingsGroup.TabIndex = 0;
        this.registerSettingsGroup.Text = "Register Settings";
        // 
        // picturesPathText
        // 
        appearance3.Image = global::ImgAppAdminResources.LookupIcon;
        editorButton4.Appearance = appearance3;
        this.picturesPathText.ButtonsRight.Add(editorButton4);
        this.picturesPathText.Location = new System.Drawing.Point(127, 101);
        this.picturesPathText.Name = "txtPicture";
        this.picturesPathText.Size = new System.Drawing.Size(232, 21);
        this.picturesPathText.TabIndex = 10;
        // 
        // storePictureLabel
        // 
        this.storePictureLabel.Location = new System.Drawing.Point(6, 101);
        this.storePictureLabel.Name = "lblPic";
        this.storePictureLabel.Size = new System.Drawing.Size(113, 23);
        this.storePictureLabel.TabIndex = 9;
        this.storePictureLabel.Text = "Store Picture";
        // 
        // timeoutEditor
        // 
        this.timeoutEditor.Location = new System.Drawing.Point(127, 23);
        this.timeoutEditor.MinValue = ((object)(0));
        this.timeoutEditor.Name = "txtRegNumber";
        this.timeoutEditor.Nullable = true;
        this.timeoutEditor.NullText = "0";
        this.timeoutEditor.PromptChar = ' ';
        this.timeoutEditor.Size = new System.Drawing.Size(136, 21);
        this.timeoutEditor.TabIndex = 8;
        // 
        // receiptText
        // 
        appearance4.Image = global::ImgAppAdminResources.LookupIcon;
        editorButton1.Appearance = appearance4;
        this.receiptText.ButtonsRight.Add(editorButton1);
        this.receiptText.Location = new System.Drawing.Point(127, 75);
        this.receiptText.Name = "txtStoreLogo";
        this.receiptText.Size = new System.Drawing.Size(232, 21);
        this.receiptText.TabIndex = 6;
        this.receiptText.EditorButtonClick += new Infragistics.Win.UltraWinEditors.EditorButtonEventHandler(this.OnPictureBrowseClick);
        // 
        // cultureCombo
        // 
        this.cultureCombo.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
        this.cultureCombo.Location = new System.Drawing.Point(127, 49);
        this.cultureCombo.Name = "cmbLanguage";
        this.cultureCombo.Size = new System.Drawing.Size(232, 21);
        this.cultureCombo.TabIndex = 5;
        // 
        // storeLogoPathLabel
        // 
        this.storeLogoPathLabel.AutoSize = true;
        this.storeLogoPathLabel.Location = new System.Drawing.Point(6, 75);
        this.storeLogoPathLabel.Name = "label3";
        this.storeLogoPathLabel.Size = new System.Drawing.Size(58, 13);
        this.storeLogoPathLabel.TabIndex = 2;
        this.storeLogoPathLabel.Text = "Store &logo:";
        // 
        // languageSettingLabel
        // 
        this.languageSettingLabel.AutoSize = true;
        this.languageSettingLabel.Location = new System.Drawing.Point(6, 49);
        this.languageSettingLabel.Name = "label2";
        this.languageSettingLabel.Size = new System.Drawing.Size(58, 13);
        this.languageSettingLabel.TabIndex = 1;
        this.languageSettingLabel.Text = "Lan&guage:";
        // 
        // numberLabel
        // 
        this.numberLabel.AutoSize = true;
        this.numberLabel.Location = new System.Drawing.Point(8, 23);
        this.numberLabel.Name = "label1";
        this.numberLabel.Size = new System.Drawing.Size(47, 13);
        this.numberLabel.TabIndex = 0;
        this.numberLabel.Text = "&Number:";
        // 
        // tempFilesPage
        // 
        this.tempFilesPage.Controls.Add(this.smtpPanel);
        this.tempFilesPage.Location = new System.Drawing.Point(-10000, -10000);
        this.tempFilesPage.Name = "ultraTabPageControl7";
        this.tempFilesPage.Size = new System.Drawing.Size(372, 311);
        // 
        // smtpPanel
        // 
        this.smtpPanel.Controls.Add(this.filePathGroup);
        this.smtpPanel.Dock = System.Windows.Forms.DockStyle.Fill;
        this.smtpPanel.Location = new System.Drawing.Point(0, 0);
        this.smtpPanel.Name = "panel5";
        this.smtpPanel.Size = new System.Drawing.Size(372, 311);
        this.smtpPanel.TabIndex = 28;
        // 
        // filePathGroup
        // 
        this.filePathGroup.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
        | System.Windows.Forms.AnchorStyles.Left) 
        | System.Windows.Forms.AnchorStyles.Right)));
        this.filePathGroup.Controls.Add(this.folderPathText);
        this.filePathGroup.Controls.Add(this.activeReportsLabel);
        this.filePathGroup.Controls.Add(this.reportsLabel);
        this.filePathGroup.Controls.Add(this.folderPathEditor);
        this.filePathGroup.Controls.Add(this.picLabel);
        this.filePathGroup.Controls.Add(this.picText);
        this.filePathGroup.Controls.Add(this.receiptsLabel);
        this.filePathGroup.Controls.Add(this.receiptsText);
        this.filePathGroup.Controls.Add(this.labelsLabel);
        this.filePathGroup.Controls.Add(this.labelsFolderText);
        this.filePathGroup.Location = new System.Drawing.Point(5, 5);
        this.filePathGroup.Name = "ultraGroupBox3";
        this.filePathGroup.Size = new System.Drawing.Size(364, 303);
        this.filePathGroup.TabIndex = 1;
        this.filePathGroup.Text = "File Paths";
        // 
        // folderPathText
        // 
        appearance5.Image = global::ImgAppAdminResources.LookupIcon;
        editorButton2.Appearance = appearance5;
        this.folderPathText.ButtonsRight.Add(editorButton2);
        this.folderPathText.Location = new System.Drawing.Point(104, 128);
        this.folderPathText.Name = "txtActiveReport";
        this.folderPathText.Size = new System.Drawing.Size(254, 21);
        this.folderPathText.TabIndex = 27;
        // 
        // activeReportsLabel
        // 
        this.activeReportsLabel.Location = new System.Drawing.Point(8, 130);
        this.activeReportsLabel.Name = "lblActiveReport";
        this.activeReportsLabel.Size = new System.Drawing.Size(82, 20);
        this.activeReportsLabel.TabIndex = 26;
        this.activeReportsLabel.Text = "Active Reports:";
        // 
        // reportsLabel
        // 
        this.reportsLabel.BackColor = System.Drawing.Color.Transparent;
        this.reportsLabel.Location = new System.Drawing.Point(6, 102);
        this.reportsLabel.Name = "lblReports";
        this.reportsLabel.Size = new System.Drawing.Size(82, 20);
        this.reportsLabel.TabIndex = 24;
        this.reportsLabel.Text = "&Reports:";
        this.reportsLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        // 
        // folderPathEditor
        // 
        appearance6.Image = global::ImgAppAdminResources.LookupIcon;
        editorButton5.Appearance = appearance6;
        this.folderPathEditor.ButtonsRight.Add(editorButton5);
        this.folderPathEditor.Location = new System.Drawing.Point(104, 101);
        this.folderPathEditor.Name = "txtReports";
        this.folderPathEditor.Size = new System.Drawing.Size(255, 21);
        this.folderPathEditor.TabIndex = 25;
        this.folderPathEditor.EditorButtonClick += new Infragistics.Win.UltraWinEditors.EditorButtonEventHandler(this.BrowseFolder2);
        // 
        // picLabel
        // 
        this.picLabel.BackColor = System.Drawing.Color.Transparent;
        this.picLabel.Location = new System.Drawing.Point(6, 75);
        this.picLabel.Name = "lblPictures";
        this.picLabel.Size = new System.Drawing.Size(82, 20);
        this.picLabel.TabIndex = 22;
        this.picLabel.Text = "Pict&ures:";
        this.picLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        // 
        // picText
        // 
        appearance7.Image = global::ImgAppAdminResources.LookupIcon;
        editorButton6.Appearance = appearance7;
        this.picText.ButtonsRight.Add(editorButton6);
        this.picText.Location = new System.Drawing.Point(104, 74);
        this.picText.Name = "txtPictures";
        this.picText.Size = new System.Drawing.Size(255, 21);
        this.picText.TabIndex = 23;
        this.picText.EditorButtonClick += new Infragistics.Win.UltraWinEditors.EditorButtonEventHandler(this.OnPicturesFolderBrowseClick);
        // 
        // receiptsLabel
        // 
        this.receiptsLabel.BackColor = System.Drawing.Color.Transparent;
        this.receiptsLabel.Location = new System.Drawing.Point(6, 48);
        this.receiptsLabel.Name = "lblReceipts";
        this.receiptsLabel.Size = new System.Drawing.Size(82, 20);
        this.receiptsLabel.TabIndex = 20;
        this.receiptsLabel.Text = "Rece&ipts:";
        this.receiptsLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        // 
        // receiptsText
        // 
        appearance8.Image = global::ImgAppAdminResources.LookupIcon;
        editorButton8.Appearance = appearance8;
        this.receiptsText.ButtonsRight.Add(editorButton8);
        this.receiptsText.Location = new System.Drawing.Point(104, 47);
        this.receiptsText.Name = "txtReceipts";
        this.receiptsText.Size = new System.Drawing.Size(255, 21);
        this.receiptsText.TabIndex = 21;
        this.receiptsText.EditorButtonClick += new Infragistics.Win.UltraWinEditors.EditorButtonEventHandler(this.OnReceiptsBrowseClick);
        // 
        // labelsLabel
        // 
        this.labelsLabel.BackColor = System.Drawing.Color.Transparent;
        this.labelsLabel.Location = new System.Drawing.Point(6, 20);
        this.labelsLabel.Name = "lblLabels";
        this.labelsLabel.Size = new System.Drawing.Size(82, 20);
        this.labelsLabel.TabIndex = 18;
        this.labelsLabel.Text = "&Labels:";
        this.labelsLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        // 
        // labelsFolderText
        // 
        appearance9.Image = global::ImgAppAdminResources.LookupIcon;
        editorButton9.Appearance = appearance9;
        this.labelsFolderText.ButtonsRight.Add(editorButton9);
        this.labelsFolderText.Location = new System.Drawing.Point(104, 20);
        this.labelsFolderText.Name = "txtLabel";
        this.labelsFolderText.Size = new System.Drawing.Size(255, 21);
        this.labelsFolderText.TabIndex = 19;
        this.labelsFolderText.EditorButtonClick += new Infragistics.Win.UltraWinEditors.EditorButtonEventHandler(this.OnLabelsBrowseClick);
        // 
        // layoutPage
        // 
        this.layoutPage.Controls.Add(this.layoutPanel);
        this.layoutPage.Location = new System.Drawing.Point(-10000, -10000);
        this.layoutPage.Name = "ultraTabPageControl5";
        this.layoutPage.Size = new System.Drawing.Size(372, 311);
        // 
        // layoutPanel
        // 
        this.layoutPanel.Controls.Add(this.tempFilesGroup);
        this.layoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
        this.layoutPanel.Location = new System.Drawing.Point(0, 0);
        this.layoutPanel.Name = "panel6";
        this.layoutPanel.Size = new System.Drawing.Size(372, 311);
        this.layoutPanel.TabIndex = 12;
        // 
        // tempFilesGroup
        // 
        this.tempFilesGroup.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
        | System.Windows.Forms.AnchorStyles.Left) 
        | System.Windows.Forms.AnchorStyles.Right)));
        this.tempFilesGroup.Controls.Add(this.accStateLabel);
        this.tempFilesGroup.Controls.Add(this.accountStatementTemplatePath);
        this.tempFilesGroup.Controls.Add(this.transReceiveLabel);
        this.tempFilesGroup.Controls.Add(this.accStateText);
        this.tempFilesGroup.Controls.Add(this.invTransLabel);
        this.tempFilesGroup.Controls.Add(this.inventoryTransferTemplatePath);
        this.tempFilesGroup.Controls.Add(this.receiveLabel);
        this.tempFilesGroup.Controls.Add(this.invTransText);
        this.tempFilesGroup.Controls.Add(this.purchaseOrderLabel);
        this.tempFilesGroup.Controls.Add(this.purchaseOrderTemplatePath);
        this.tempFilesGroup.Location = new System.Drawing.Point(5, 10);
        this.tempFilesGroup.Name = "ultraGroupBox2";
        this.tempFilesGroup.Size = new System.Drawing.Size(364, 298);
        this.tempFilesGroup.TabIndex = 0;
        this.tempFilesGroup.Text = "Template Files";
        // 
        // accStateLabel
        // 
        this.accStateLabel.BackColor = System.Drawing.Color.Transparent;
        this.accStateLabel.Location = new System.Drawing.Point(6, 127);
        this.accStateLabel.Name = "label8";
        this.accStateLabel.Size = new System.Drawing.Size(101, 20);
        this.accStateLabel.TabIndex = 10;
        this.accStateLabel.Text = "&Account Statement:";
        this.accStateLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        // 
        // accountStatementTemplatePath
        // 
        appearance10.Image = global::ImgAppAdminResources.LookupIcon;
        editorButton10.Appearance = appearance10;
        this.accountStatementTemplatePath.ButtonsRight.Add(editorButton10);
        this.accountStatementTemplatePath.Location = new System.Drawing.Point(110, 126);
        this.accountStatementTemplatePath.Name = "txtAccStatment";
        this.accountStatementTemplatePath.Size = new System.Drawing.Size(248, 21);
        this.accountStatementTemplatePath.TabIndex = 11;
        this.accountStatementTemplatePath.EditorButtonClick += new Infragistics.Win.UltraWinEditors.EditorButtonEventHandler(this.BrowseAccountStatementTemplate);
        // 
        // transReceiveLabel
        // 
        this.transReceiveLabel.BackColor = System.Drawing.Color.Transparent;
        this.transReceiveLabel.Location = new System.Drawing.Point(5, 101);
        this.transReceiveLabel.Name = "label7";
        this.transReceiveLabel.Size = new System.Drawing.Size(101, 20);
        this.transReceiveLabel.TabIndex = 8;
        this.transReceiveLabel.Text = "Transfer Recei&ve:";
        this.transReceiveLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        // 
        // accStateText
        // 
        appearance11.Image = global::ImgAppAdminResources.LookupIcon;
        editorButton11.Appearance = appearance11;
        this.accStateText.ButtonsRight.Add(editorButton11);
        this.accStateText.Location = new System.Drawing.Point(110, 100);
        this.accStateText.Name = "txtTranReceive";
        this.accStateText.Size = new System.Drawing.Size(248, 21);
        this.accStateText.TabIndex = 9;
        this.accStateText.EditorButtonClick += new Infragistics.Win.UltraWinEditors.EditorButtonEventHandler(this.BrowseTransferReceiveTemplate);
        // 
        // invTransLabel
        // 
        this.invTransLabel.BackColor = System.Drawing.Color.Transparent;
        this.invTransLabel.Location = new System.Drawing.Point(6, 74);
        this.invTransLabel.Name = "label6";
        this.invTransLabel.Size = new System.Drawing.Size(101, 20);
        this.invTransLabel.TabIndex = 6;
        this.invTransLabel.Text = "&Inventory Transfer:";
        this.invTransLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        // 
        // inventoryTransferTemplatePath
        // 
        appearance12.Image = global::ImgAppAdminResources.LookupIcon;
        editorButton12.Appearance = appearance12;
        this.inventoryTransferTemplatePath.ButtonsRight.Add(editorButton12);
        this.inventoryTransferTemplatePath.Location = new System.Drawing.Point(110, 73);
        this.inventoryTransferTemplatePath.Name = "txtInvTrans";
        this.inventoryTransferTemplatePath.Size = new System.Drawing.Size(248, 21);
        this.inventoryTransferTemplatePath.TabIndex = 7;
        this.inventoryTransferTemplatePath.EditorButtonClick += new Infragistics.Win.UltraWinEditors.EditorButtonEventHandler(this.BrowseInventoryTransferTemplate);
        // 
        // receiveLabel
        // 
        this.receiveLabel.BackColor = System.Drawing.Color.Transparent;
        this.receiveLabel.Location = new System.Drawing.Point(6, 47);
        this.receiveLabel.Name = "label5";
        this.receiveLabel.Size = new System.Drawing.Size(82, 20);
        this.receiveLabel.TabIndex = 4;
        this.receiveLabel.Text = "P&O Receive:";
        this.receiveLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        // 
        // invTransText
        // 
        appearance13.Image = global::ImgAppAdminResources.LookupIcon;
        editorButton13.Appearance = appearance13;
        this.invTransText.ButtonsRight.Add(editorButton13);
        this.invTransText.Location = new System.Drawing.Point(110, 46);
        this.invTransText.Name = "txtPOReceive";
        this.invTransText.Size = new System.Drawing.Size(248, 21);
        this.invTransText.TabIndex = 5;
        this.invTransText.EditorButtonClick += new Infragistics.Win.UltraWinEditors.EditorButtonEventHandler(this.BrowsePoReceiveTemplate);
        // 
        // purchaseOrderLabel
        // 
        this.purchaseOrderLabel.BackColor = System.Drawing.Color.Transparent;
        this.purchaseOrderLabel.Location = new System.Drawing.Point(5, 20);
        this.purchaseOrderLabel.Name = "lblFPReports";
        this.purchaseOrderLabel.Size = new System.Drawing.Size(101, 20);
        this.purchaseOrderLabel.TabIndex = 2;
        this.purchaseOrderLabel.Text = "&Purchase Order:";
        this.purchaseOrderLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        // 
        // purchaseOrderTemplatePath
        // 
        appearance1.Image = global::ImgAppAdminResources.LookupIcon;
        editorButton14.Appearance = appearance1;
        this.purchaseOrderTemplatePath.ButtonsRight.Add(editorButton14);
        this.purchaseOrderTemplatePath.Location = new System.Drawing.Point(110, 20);
        this.purchaseOrderTemplatePath.Name = "txtPOrder";
        this.purchaseOrderTemplatePath.Size = new System.Drawing.Size(248, 21);
        this.purchaseOrderTemplatePath.TabIndex = 3;
        this.purchaseOrderTemplatePath.EditorButtonClick += new Infragistics.Win.UltraWinEditors.EditorButtonEventHandler(this.BrowsePurchaseOrderTemplate);
        // 
        // printPage
        // 
        this.printPage.Controls.Add(this.pathPanel);
        this.printPage.Location = new System.Drawing.Point(-10000, -10000);
        this.printPage.Name = "ultraTabPageControl8";
        this.printPage.Size = new System.Drawing.Size(372, 311);
        // 
        // pathPanel
        // 
        this.pathPanel.Location = new System.Drawing.Point(-5, 0);
        this.pathPanel.Name = "panel9";
        this.pathPanel.Size = new System.Drawing.Size(417, 323);
        this.pathPanel.TabIndex = 0;
        // 
        // reportsPage
        // 
        this.reportsPage.Controls.Add(this.pathsPanel);
        this.reportsPage.Location = new System.Drawing.Point(-10000, -10000);
        this.reportsPage.Name = "ultraTabPageControl9";
        this.reportsPage.Size = new System.Drawing.Size(372, 311);
        // 
        // pathsPanel
        // 
        this.pathsPanel.Controls.Add(this.offlineDbGroup);
        this.pathsPanel.Dock = System.Windows.Forms.DockStyle.Fill;
        this.pathsPanel.Location = new System.Drawing.Point(0, 0);
        this.pathsPanel.Name = "panel7";
        this.pathsPanel.Size = new System.Drawing.Size(372, 311);
        this.pathsPanel.TabIndex = 20;
        // 
        // offlineDbGroup
        // 
        this.offlineDbGroup.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
        | System.Windows.Forms.AnchorStyles.Left) 
        | System.Windows.Forms.AnchorStyles.Right)));
        this.offlineDbGroup.Controls.Add(this.offlineSqlRadio);
        this.offlineDbGroup.Controls.Add(this.offlineWinRadio);
        this.offlineDbGroup.Controls.Add(this.numericValueEditor);
        this.offlineDbGroup.Controls.Add(this.testOfflineButton);
        this.offlineDbGroup.Controls.Add(this.offlinePasswordText);
        this.offlineDbGroup.Controls.Add(this.offlineServerText);
        this.offlineDbGroup.Controls.Add(this.offlineUserText);
        this.offlineDbGroup.Controls.Add(this.offlineTimeoutLabel);
        this.offlineDbGroup.Controls.Add(this.offlineTimeoutText);
        this.offlineDbGroup.Controls.Add(this.offlineDatabaseLabel);
        this.offlineDbGroup.Controls.Add(this.offlinePasswordLabel);
        this.offlineDbGroup.Controls.Add(this.offlineUserLabel);
        this.offlineDbGroup.Controls.Add(this.offlineServerLabel);
        this.offlineDbGroup.Location = new System.Drawing.Point(5, 5);
        this.offlineDbGroup.Name = "ultraGroupBox4";
        this.offlineDbGroup.Size = new System.Drawing.Size(364, 303);
        this.offlineDbGroup.TabIndex = 1;
        this.offlineDbGroup.Text = "Offline Database Server";
        // 
        // offlineSqlRadio
        // 
        this.offlineSqlRadio.AutoSize = true;
        this.offlineSqlRadio.BackColor = System.Drawing.Color.Transparent;
        this.offlineSqlRadio.Location = new System.Drawing.Point(8, 98);
        this.offlineSqlRadio.Name = "rdbSqlAuth";
        this.offlineSqlRadio.Size = new System.Drawing.Size(173, 17);
        this.offlineSqlRadio.TabIndex = 19;
        this.offlineSqlRadio.TabStop = true;
        this.offlineSqlRadio.Text = "Use SQL Server Authentication";
        this.offlineSqlRadio.UseVisualStyleBackColor = false;
        this.offlineSqlRadio.CheckedChanged += new System.EventHandler(this.OnSqlLoginChanged);
        // 
        // offlineWinRadio
        // 
        this.offlineWinRadio.AutoSize = true;
        this.offlineWinRadio.BackColor = System.Drawing.Color.Transparent;
        this.offlineWinRadio.Location = new System.Drawing.Point(8, 71);
        this.offlineWinRadio.Name = "rdbWinAuth";
        this.offlineWinRadio.Size = new System.Drawing.Size(162, 17);
        this.offlineWinRadio.TabIndex = 18;
        this.offlineWinRadio.TabStop = true;
        this.offlineWinRadio.Text = "Use Windows Authentication";
        this.offlineWinRadio.UseVisualStyleBackColor = false;
        this.offlineWinRadio.CheckedChanged += new System.EventHandler(this.OnIntegratedLoginChanged);
        // 
        // numericValueEditor
        // 
        this.numericValueEditor.Location = new System.Drawing.Point(148, 175);
        this.numericValueEditor.MinValue = ((object)(0));
        this.numericValueEditor.Name = "txtOffTimeout";
        this.numericValueEditor.Nullable = true;
        this.numericValueEditor.NullText = "-2147483648";
        this.numericValueEditor.PromptChar = ' ';
        this.numericValueEditor.Size = new System.Drawing.Size(210, 21);
        this.numericValueEditor.TabIndex = 14;
        // 
        // testOfflineButton
        // 
        this.testOfflineButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
        this.testOfflineButton.ButtonStyle = Infragistics.Win.UIElementButtonStyle.WindowsVista;
        this.testOfflineButton.Location = new System.Drawing.Point(195, 217);
        this.testOfflineButton.Name = "btnTestDbConnection";
        this.testOfflineButton.Size = new System.Drawing.Size(162, 23);
        this.testOfflineButton.TabIndex = 13;
        this.testOfflineButton.Text = "&Test Database Connection";
        this.testOfflineButton.Click += new System.EventHandler(this.OnVerifyDatabaseClick);
        // 
        // offlinePasswordText
        // 
        this.offlinePasswordText.Location = new System.Drawing.Point(148, 44);
        this.offlinePasswordText.Name = "txtOffDb";
        this.offlinePasswordText.Size = new System.Drawing.Size(210, 21);
        this.offlinePasswordText.TabIndex = 11;
        // 
        // offlineServerText
        // 
        this.offlineServerText.Location = new System.Drawing.Point(148, 148);
        this.offlineServerText.Name = "txtOffPwd";
        this.offlineServerText.PasswordChar = '*';
        this.offlineServerText.Size = new System.Drawing.Size(210, 21);
        this.offlineServerText.TabIndex = 10;
        // 
        // offlineUserText
        // 
        this.offlineUserText.Location = new System.Drawing.Point(148, 121);
        this.offlineUserText.Name = "txtOffUname";
        this.offlineUserText.Size = new System.Drawing.Size(210, 21);
        this.offlineUserText.TabIndex = 9;
        // 
        // offlineTimeoutLabel
        // 
        this.offlineTimeoutLabel.AutoSize = true;
        this.offlineTimeoutLabel.Location = new System.Drawing.Point(8, 179);
        this.offlineTimeoutLabel.Name = "label13";
        this.offlineTimeoutLabel.Size = new System.Drawing.Size(101, 13);
        this.offlineTimeoutLabel.TabIndex = 8;
        this.offlineTimeoutLabel.Text = "Connection time&out:";
        // 
        // offlineTimeoutText
        // 
        this.offlineTimeoutText.Location = new System.Drawing.Point(148, 17);
        this.offlineTimeoutText.Name = "txtOffServer";
        this.offlineTimeoutText.Size = new System.Drawing.Size(210, 21);
        this.offlineTimeoutText.TabIndex = 4;
        // 
        // offlineDatabaseLabel
        // 
        this.offlineDatabaseLabel.AutoSize = true;
        this.offlineDatabaseLabel.Location = new System.Drawing.Point(8, 44);
        this.offlineDatabaseLabel.Name = "label9";
        this.offlineDatabaseLabel.Size = new System.Drawing.Size(56, 13);
        this.offlineDatabaseLabel.TabIndex = 3;
        this.offlineDatabaseLabel.Text = "&Database:";
        // 
        // offlinePasswordLabel
        // 
        this.offlinePasswordLabel.AutoSize = true;
        this.offlinePasswordLabel.Location = new System.Drawing.Point(8, 152);
        this.offlinePasswordLabel.Name = "label10";
        this.offlinePasswordLabel.Size = new System.Drawing.Size(56, 13);
        this.offlinePasswordLabel.TabIndex = 2;
        this.offlinePasswordLabel.Text = "&Password:";
        // 
        // offlineUserLabel
        // 
        this.offlineUserLabel.AutoSize = true;
        this.offlineUserLabel.Location = new System.Drawing.Point(8, 125);
        this.offlineUserLabel.Name = "label11";
        this.offlineUserLabel.Size = new System.Drawing.Size(61, 13);
        this.offlineUserLabel.TabIndex = 1;
        this.offlineUserLabel.Text = "User &name:";
        // 
        // offlineServerLabel
        // 
        this.offlineServerLabel.AutoSize = true;
        this.offlineServerLabel.Location = new System.Drawing.Point(8, 21);
        this.offlineServerLabel.Name = "label12";
        this.offlineServerLabel.Size = new System.Drawing.Size(70, 13);
        this.offlineServerLabel.TabIndex = 0;
        this.offlineServerLabel.Text = "&Server name:";
        // 
        // filePathPage
        // 
        this.filePathPage.Location = new System.Drawing.Point(-10000, -10000);
        this.filePathPage.Name = "ultraTabPageControl10";
        this.filePathPage.Size = new System.Drawing.Size(372, 311);
        // 
        // offlinePage
        // 
        this.offlinePage.Controls.Add(this.primaryPanel);
        this.offlinePage.Location = new System.Drawing.Point(-10000, -10000);
        this.offlinePage.Name = "ultraTabPageControl2";
        this.offlinePage.Size = new System.Drawing.Size(372, 311);
        // 
        // primaryPanel
        // 
        this.primaryPanel.Controls.Add(this.storeLogoLabel);
        this.primaryPanel.Controls.Add(this.endpointLabel);
        this.primaryPanel.Controls.Add(this.browseButton);
        this.primaryPanel.Controls.Add(this.endpointText);
        this.primaryPanel.Controls.Add(this.storeNameLabel);
        this.primaryPanel.Controls.Add(this.transportCombo);
        this.primaryPanel.Controls.Add(this.storeNameText);
        this.primaryPanel.Controls.Add(this.transportLabel);
        this.primaryPanel.Controls.Add(this.numberEditor);
        this.primaryPanel.Dock = System.Windows.Forms.DockStyle.Fill;
        this.primaryPanel.Location = new System.Drawing.Point(0, 0);
        this.primaryPanel.Name = "panel1";
        this.primaryPanel.Size = new System.Drawing.Size(372, 311);
        this.primaryPanel.TabIndex = 12;
        // 
        // storeLogoLabel
        // 
        this.storeLogoLabel.BackColor = System.Drawing.Color.Transparent;
        this.storeLogoLabel.Location = new System.Drawing.Point(5, 9);
        this.storeLogoLabel.Name = "lblCnServer";
        this.storeLogoLabel.Size = new System.Drawing.Size(96, 20);
        this.storeLogoLabel.TabIndex = 0;
        this.storeLogoLabel.Text = "Server Address:";
        this.storeLogoLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        // 
        // endpointLabel
        // 
        this.endpointLabel.BackColor = System.Drawing.Color.Transparent;
        this.endpointLabel.Location = new System.Drawing.Point(5, 91);
        this.endpointLabel.Name = "lblSPN";
        this.endpointLabel.Size = new System.Drawing.Size(96, 20);
        this.endpointLabel.TabIndex = 6;
        this.endpointLabel.Text = "SPN:";
        this.endpointLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        // 
        // browseButton
        // 
        this.browseButton.AcceptsFocus = false;
        this.browseButton.ButtonStyle = Infragistics.Win.UIElementButtonStyle.WindowsVista;
        this.browseButton.Location = new System.Drawing.Point(264, 117);
        this.browseButton.Name = "cmdTest2";
        this.browseButton.Size = new System.Drawing.Size(97, 23);
        this.browseButton.TabIndex = 11;
        this.browseButton.Text = "&Test";
        this.browseButton.Click += new System.EventHandler(this.OnTestServerClick);
        // 
        // endpointText
        // 
        this.endpointText.Location = new System.Drawing.Point(109, 90);
        this.endpointText.Name = "txtSPN";
        this.endpointText.Size = new System.Drawing.Size(252, 21);
        this.endpointText.TabIndex = 7;
        // 
        // storeNameLabel
        // 
        this.storeNameLabel.BackColor = System.Drawing.Color.Transparent;
        this.storeNameLabel.Location = new System.Drawing.Point(5, 37);
        this.storeNameLabel.Name = "lblPortNumber";
        this.storeNameLabel.Size = new System.Drawing.Size(96, 20);
        this.storeNameLabel.TabIndex = 2;
        this.storeNameLabel.Text = "Port Number:";
        this.storeNameLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        // 
        // transportCombo
        // 
        this.transportCombo.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
        this.transportCombo.Location = new System.Drawing.Point(109, 63);
        this.transportCombo.Name = "cmbTransport";
        this.transportCombo.Size = new System.Drawing.Size(135, 21);
        this.transportCombo.TabIndex = 5;
        // 
        // storeNameText
        // 
        this.storeNameText.Location = new System.Drawing.Point(109, 9);
        this.storeNameText.Name = "txtCnServer";
        this.storeNameText.Size = new System.Drawing.Size(252, 21);
        this.storeNameText.TabIndex = 1;
        // 
        // transportLabel
        // 
        this.transportLabel.BackColor = System.Drawing.Color.Transparent;
        this.transportLabel.Location = new System.Drawing.Point(5, 66);
        this.transportLabel.Name = "lblTransport";
        this.transportLabel.Size = new System.Drawing.Size(98, 21);
        this.transportLabel.TabIndex = 4;
        this.transportLabel.Text = "Transport:";
        this.transportLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        // 
        // numberEditor
        // 
        this.numberEditor.Location = new System.Drawing.Point(109, 36);
        this.numberEditor.MinValue = ((object)(0));
        this.numberEditor.Name = "numPortNumber";
        this.numberEditor.PromptChar = ' ';
        this.numberEditor.Size = new System.Drawing.Size(135, 21);
        this.numberEditor.SpinButtonDisplayStyle = Infragistics.Win.ButtonDisplayStyle.Always;
        this.numberEditor.TabIndex = 3;
        // 
        // generalPage
        // 
        this.generalPage.Controls.Add(this.picturesPanel);
        this.generalPage.Location = new System.Drawing.Point(-10000, -10000);
        this.generalPage.Name = "ultraTabPageControl4";
        this.generalPage.Size = new System.Drawing.Size(372, 311);
        // 
        // picturesPanel
        // 
        this.picturesPanel.Controls.Add(this.timeoutLabel);
        this.picturesPanel.Controls.Add(this.reprintEditor);
        this.picturesPanel.Controls.Add(this.timeoutText);
        this.picturesPanel.Controls.Add(this.reprintLabel);
        this.picturesPanel.Controls.Add(this.pageCountEditor);
        this.picturesPanel.Controls.Add(this.copyCountEditor);
        this.picturesPanel.Controls.Add(this.useStoreLogoCheck);
        this.picturesPanel.Controls.Add(this.copyCountLabel);
        this.picturesPanel.Controls.Add(this.receiptCountEditor);
        this.picturesPanel.Controls.Add(this.useReceiptCheck);
        this.picturesPanel.Location = new System.Drawing.Point(-1, 0);
        this.picturesPanel.Name = "panel8";
        this.picturesPanel.Size = new System.Drawing.Size(374, 312);
        this.picturesPanel.TabIndex = 10;
        // 
        // timeoutLabel
        // 
        this.timeoutLabel.BackColor = System.Drawing.Color.Transparent;
        this.timeoutLabel.Location = new System.Drawing.Point(5, 6);
        this.timeoutLabel.Name = "lblIPServer";
        this.timeoutLabel.Size = new System.Drawing.Size(133, 20);
        this.timeoutLabel.TabIndex = 0;
        this.timeoutLabel.Text = "Server Address:";
        this.timeoutLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        // 
        // reprintEditor
        // 
        this.reprintEditor.Location = new System.Drawing.Point(156, 33);
        this.reprintEditor.MinValue = ((object)(0));
        this.reprintEditor.Name = "numSession";
        this.reprintEditor.PromptChar = ' ';
        this.reprintEditor.Size = new System.Drawing.Size(153, 21);
        this.reprintEditor.SpinButtonDisplayStyle = Infragistics.Win.ButtonDisplayStyle.Always;
        this.reprintEditor.TabIndex = 3;
        // 
        // timeoutText
        // 
        this.timeoutText.Location = new System.Drawing.Point(156, 6);
        this.timeoutText.Name = "txtIPServer";
        this.timeoutText.Size = new System.Drawing.Size(209, 21);
        this.timeoutText.TabIndex = 1;
        // 
        // reprintLabel
        // 
        this.reprintLabel.BackColor = System.Drawing.Color.Transparent;
        this.reprintLabel.Location = new System.Drawing.Point(5, 33);
        this.reprintLabel.Name = "lblSession";
        this.reprintLabel.Size = new System.Drawing.Size(133, 20);
        this.reprintLabel.TabIndex = 2;
        this.reprintLabel.Text = "Max Sessions:";
        this.reprintLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        // 
        // pageCountEditor
        // 
        this.pageCountEditor.Location = new System.Drawing.Point(156, 60);
        this.pageCountEditor.MinValue = ((object)(0));
        this.pageCountEditor.Name = "numPortLocal";
        this.pageCountEditor.PromptChar = ' ';
        this.pageCountEditor.Size = new System.Drawing.Size(155, 21);
        this.pageCountEditor.SpinButtonDisplayStyle = Infragistics.Win.ButtonDisplayStyle.Always;
        this.pageCountEditor.TabIndex = 5;
        // 
        // copyCountEditor
        // 
        this.copyCountEditor.Location = new System.Drawing.Point(156, 113);
        this.copyCountEditor.MinValue = ((object)(0));
        this.copyCountEditor.Name = "numPortSys";
        this.copyCountEditor.PromptChar = ' ';
        this.copyCountEditor.Size = new System.Drawing.Size(155, 21);
        this.copyCountEditor.SpinButtonDisplayStyle = Infragistics.Win.ButtonDisplayStyle.Always;
        this.copyCountEditor.TabIndex = 9;
        // 
        // useStoreLogoCheck
        // 
        this.useStoreLogoCheck.BackColor = System.Drawing.Color.Transparent;
        this.useStoreLogoCheck.BackColorInternal = System.Drawing.Color.Transparent;
        this.useStoreLogoCheck.Location = new System.Drawing.Point(5, 59);
        this.useStoreLogoCheck.Name = "chkLocal";
        this.useStoreLogoCheck.Size = new System.Drawing.Size(133, 20);
        this.useStoreLogoCheck.TabIndex = 4;
        this.useStoreLogoCheck.Text = "Local Port Number:";
        // 
        // copyCountLabel
        // 
        this.copyCountLabel.BackColor = System.Drawing.Color.Transparent;
        this.copyCountLabel.Location = new System.Drawing.Point(5, 109);
        this.copyCountLabel.Name = "lblPortSys";
        this.copyCountLabel.Size = new System.Drawing.Size(133, 20);
        this.copyCountLabel.TabIndex = 8;
        this.copyCountLabel.Text = "System Port Number:";
        this.copyCountLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        // 
        // receiptCountEditor
        // 
        this.receiptCountEditor.Location = new System.Drawing.Point(156, 86);
        this.receiptCountEditor.MinValue = ((object)(0));
        this.receiptCountEditor.Name = "numPortTcp";
        this.receiptCountEditor.PromptChar = ' ';
        this.receiptCountEditor.Size = new System.Drawing.Size(153, 21);
        this.receiptCountEditor.SpinButtonDisplayStyle = Infragistics.Win.ButtonDisplayStyle.Always;
        this.receiptCountEditor.TabIndex = 7;
        // 
        // useReceiptCheck
        // 
        this.useReceiptCheck.BackColor = System.Drawing.Color.Transparent;
        this.useReceiptCheck.BackColorInternal = System.Drawing.Color.Transparent;
        this.useReceiptCheck.Location = new System.Drawing.Point(5, 86);
        this.useReceiptCheck.Name = "chkTcp";
        this.useReceiptCheck.Size = new System.Drawing.Size(133, 20);
        this.useReceiptCheck.TabIndex = 6;
        this.useReceiptCheck.Text = "TCP Port Number:";
        // 
        // registerPage
        // 
        this.registerPage.Controls.Add(this.offlinePanel);
        this.registerPage.Location = new System.Drawing.Point(-10000, -10000);
        this.registerPage.Name = "ultraTabPageControl3";
        this.registerPage.Size = new System.Drawing.Size(372, 311);
        // 
        // offlinePanel
        // 
        this.offlinePanel.Controls.Add(this.exceptionModeCombo);
        this.offlinePanel.Controls.Add(this.languageCombo);
        this.offlinePanel.Controls.Add(this.exceptionModeLabel);
        this.offlinePanel.Controls.Add(this.languageLabel);
        this.offlinePanel.Dock = System.Windows.Forms.DockStyle.Fill;
        this.offlinePanel.Location = new System.Drawing.Point(0, 0);
        this.offlinePanel.Name = "panel2";
        this.offlinePanel.Size = new System.Drawing.Size(372, 311);
        this.offlinePanel.TabIndex = 4;
        // 
        // exceptionModeCombo
        // 
        this.exceptionModeCombo.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
        this.exceptionModeCombo.Location = new System.Drawing.Point(148, 15);
        this.exceptionModeCombo.Name = "cmbExcep";
        this.exceptionModeCombo.Size = new System.Drawing.Size(218, 21);
        this.exceptionModeCombo.TabIndex = 1;
        // 
        // languageCombo
        // 
        this.languageCombo.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
        this.languageCombo.Location = new System.Drawing.Point(148, 39);
        this.languageCombo.Name = "cmbLang";
        this.languageCombo.ReadOnly = true;
        this.languageCombo.Size = new System.Drawing.Size(218, 21);
        this.languageCombo.TabIndex = 3;
        this.languageCombo.Visible = false;
        // 
        // exceptionModeLabel
        // 
        this.exceptionModeLabel.BackColor = System.Drawing.Color.Transparent;
        this.exceptionModeLabel.Location = new System.Drawing.Point(5, 15);
        this.exceptionModeLabel.Name = "lblExcep";
        this.exceptionModeLabel.Size = new System.Drawing.Size(137, 21);
        this.exceptionModeLabel.TabIndex = 0;
        this.exceptionModeLabel.Text = "Log Exception to:";
        this.exceptionModeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        // 
        // languageLabel
        // 
        this.languageLabel.BackColor = System.Drawing.Color.Transparent;
        this.languageLabel.Location = new System.Drawing.Point(5, 39);
        this.languageLabel.Name = "lblLang";
        this.languageLabel.Size = new System.Drawing.Size(137, 20);
        this.languageLabel.TabIndex = 2;
        this.languageLabel.Text = "Language:";
        this.languageLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        this.languageLabel.Visible = false;
        // 
        // smtpPage
        // 
        this.smtpPage.Controls.Add(this.smtpDetailPanel);
        this.smtpPage.Location = new System.Drawing.Point(-10000, -10000);
        this.smtpPage.Name = "ultraTabPageControl11";
        this.smtpPage.Size = new System.Drawing.Size(372, 311);
        // 
        // smtpDetailPanel
        // 
        this.smtpDetailPanel.Controls.Add(this.layoutPathText);
        this.smtpDetailPanel.Controls.Add(this.layoutFolderLabel);
        this.smtpDetailPanel.Controls.Add(this.xamlPathText);
        this.smtpDetailPanel.Controls.Add(this.panelsPathText);
        this.smtpDetailPanel.Controls.Add(this.panelsFolderLabel);
        this.smtpDetailPanel.Controls.Add(this.mainLayoutLabel);
        this.smtpDetailPanel.Dock = System.Windows.Forms.DockStyle.Fill;
        this.smtpDetailPanel.Location = new System.Drawing.Point(0, 0);
        this.smtpDetailPanel.Name = "panel10";
        this.smtpDetailPanel.Size = new System.Drawing.Size(372, 311);
        this.smtpDetailPanel.TabIndex = 0;
        // 
        // layoutPathText
        // 
        appearance14.Image = global::ImgAppAdminResources.DeleteIcon;
        editorButton15.Appearance = appearance14;
        editorButton15.Key = "Delete";
        appearance15.Image = global::ImgAppAdminResources.LookupIcon;
        editorButton16.Appearance = appearance15;
        editorButton16.Key = "Add";
        this.layoutPathText.ButtonsRight.Add(editorButton15);
        this.layoutPathText.ButtonsRight.Add(editorButton16);
        this.layoutPathText.Location = new System.Drawing.Point(5, 80);
        this.layoutPathText.Name = "txtLayoutFolder";
        this.layoutPathText.Size = new System.Drawing.Size(360, 21);
        this.layoutPathText.TabIndex = 19;
        // 
        // layoutFolderLabel
        // 
        this.layoutFolderLabel.Location = new System.Drawing.Point(5, 62);
        this.layoutFolderLabel.Name = "lblLayoutFolder";
        this.layoutFolderLabel.Size = new System.Drawing.Size(73, 12);
        this.layoutFolderLabel.TabIndex = 18;
        this.layoutFolderLabel.Text = "Layout folder:";
        // 
        // xamlPathText
        // 
        appearance16.Image = global::ImgAppAdminResources.DeleteIcon;
        editorButton17.Appearance = appearance16;
        editorButton17.Key = "Delete";
        appearance18.Image = global::ImgAppAdminResources.LookupIcon;
        editorButton18.Appearance = appearance18;
        editorButton18.Key = "Add";
        this.xamlPathText.ButtonsRight.Add(editorButton17);
        this.xamlPathText.ButtonsRight.Add(editorButton18);
        this.xamlPathText.Location = new System.Drawing.Point(5, 33);
        this.xamlPathText.Name = "txtMainLayout";
        this.xamlPathText.Size = new System.Drawing.Size(360, 21);
        this.xamlPathText.TabIndex = 17;
        // 
        // panelsPathText
        // 
        appearance19.Image = global::ImgAppAdminResources.DeleteIcon;
        editorButton19.Appearance = appearance19;
        editorButton19.Key = "Delete";
        appearance20.Image = global::ImgAppAdminResources.LookupIcon;
        editorButton20.Appearance = appearance20;
        editorButton20.Key = "Add";
        this.panelsPathText.ButtonsRight.Add(editorButton19);
        this.panelsPathText.ButtonsRight.Add(editorButton20);
        this.panelsPathText.Location = new System.Drawing.Point(5, 126);
        this.panelsPathText.Name = "txtPanelsFolder";
        this.panelsPathText.Size = new System.Drawing.Size(360, 21);
        this.panelsPathText.TabIndex = 16;
        // 
        // panelsFolderLabel
        // 
        this.panelsFolderLabel.AutoSize = true;
        this.panelsFolderLabel.Location = new System.Drawing.Point(5, 108);
        this.panelsFolderLabel.Name = "ultraLabel2";
        this.panelsFolderLabel.Size = new System.Drawing.Size(73, 14);
        this.panelsFolderLabel.TabIndex = 1;
        this.panelsFolderLabel.Text = "Panels folder:";
        // 
        // mainLayoutLabel
        // 
        this.mainLayoutLabel.AutoSize = true;
        this.mainLayoutLabel.Location = new System.Drawing.Point(5, 13);
        this.mainLayoutLabel.Name = "ultraLabel1";
        this.mainLayoutLabel.Size = new System.Drawing.Size(65, 14);
        this.mainLayoutLabel.TabIndex = 0;
        this.mainLayoutLabel.Text = "Main layout:";
        // 
        // emailPage
        // 
        this.emailPage.Controls.Add(this.emailPanel);
        this.emailPage.Location = new System.Drawing.Point(1, 63);
        this.emailPage.Name = "ultraTabPageControl12";
        this.emailPage.Size = new System.Drawing.Size(372, 311);
        // 
        // emailPanel
        // 
        this.emailPanel.Controls.Add(this.smtpServerGroup);
        this.emailPanel.Controls.Add(this.useEReceiptLabel);
        this.emailPanel.Controls.Add(this.useEReceiptCheck);
        this.emailPanel.Dock = System.Windows.Forms.DockStyle.Fill;
        this.emailPanel.Location = new System.Drawing.Point(0, 0);
        this.emailPanel.Name = "panel11";
        this.emailPanel.Size = new System.Drawing.Size(372, 311);
        this.emailPanel.TabIndex = 0;
        // 
        // smtpServerGroup
        // 
        this.smtpServerGroup.Controls.Add(this.storeLabel);
        this.smtpServerGroup.Controls.Add(this.secureConnectionCheck);
        this.smtpServerGroup.Controls.Add(this.smtpUserNameEditor);
        this.smtpServerGroup.Controls.Add(this.smtpUserNameLabel);
        this.smtpServerGroup.Controls.Add(this.emailToLabel);
        this.smtpServerGroup.Controls.Add(this.emailToEditor);
        this.smtpServerGroup.Controls.Add(this.testMailButton);
        this.smtpServerGroup.Controls.Add(this.authLabel);
        this.smtpServerGroup.Controls.Add(this.smtpPortLabel);
        this.smtpServerGroup.Controls.Add(this.authMethodCombo);
        this.smtpServerGroup.Controls.Add(this.smtpHostLabel);
        this.smtpServerGroup.Controls.Add(this.smtpPasswordLabel);
        this.smtpServerGroup.Controls.Add(this.smtpPasswordEditor);
        this.smtpServerGroup.Controls.Add(this.smtpHostEditor);
        this.smtpServerGroup.Controls.Add(this.emailFromEditor);
        this.smtpServerGroup.Controls.Add(this.smtpHostText);
        this.smtpServerGroup.Controls.Add(this.emailFromLabel);
        this.smtpServerGroup.Controls.Add(this.emailSubjectLabel);
        this.smtpServerGroup.Controls.Add(this.emailFromText);
        this.smtpServerGroup.Location = new System.Drawing.Point(5, 25);
        this.smtpServerGroup.Name = "ultraGroupBox6";
        this.smtpServerGroup.Size = new System.Drawing.Size(363, 282);
        this.smtpServerGroup.TabIndex = 1;
        this.smtpServerGroup.Text = "SMTP Server";
        // 
        // smtpUserNameEditor
        // 
        this.smtpUserNameEditor.Location = new System.Drawing.Point(106, 172);
        this.smtpUserNameEditor.Name = "txtSmtpUserName";
        this.smtpUserNameEditor.Size = new System.Drawing.Size(247, 21);
        this.smtpUserNameEditor.TabIndex = 7;
        // 
        // smtpUserNameLabel
        // 
        this.smtpUserNameLabel.Location = new System.Drawing.Point(6, 174);
        this.smtpUserNameLabel.Name = "lblSmtpUserName";
        this.smtpUserNameLabel.Size = new System.Drawing.Size(94, 23);
        this.smtpUserNameLabel.TabIndex = 35;
        this.smtpUserNameLabel.Text = "User Name";
        // 
        // emailToLabel
        // 
        this.emailToLabel.Location = new System.Drawing.Point(6, 226);
        this.emailToLabel.Name = "lblEmailTo";
        this.emailToLabel.Size = new System.Drawing.Size(94, 23);
        this.emailToLabel.TabIndex = 23;
        this.emailToLabel.Text = "Test Email ";
        // 
        // emailToEditor
        // 
        this.emailToEditor.Location = new System.Drawing.Point(106, 226);
        this.emailToEditor.Name = "txtEmailTo";
        this.emailToEditor.Size = new System.Drawing.Size(247, 21);
        this.emailToEditor.TabIndex = 9;
        // 
        // testMailButton
        // 
        this.testMailButton.Location = new System.Drawing.Point(255, 253);
        this.testMailButton.Name = "btnTestMail";
        this.testMailButton.Size = new System.Drawing.Size(98, 23);
        this.testMailButton.TabIndex = 10;
        this.testMailButton.Text = "Test Mail";
        this.testMailButton.Click += new System.EventHandler(this.SendTestEmail);
        // 
        // authLabel
        // 
        this.authLabel.Location = new System.Drawing.Point(6, 95);
        this.authLabel.Name = "ultraLabel3";
        this.authLabel.Size = new System.Drawing.Size(94, 23);
        this.authLabel.TabIndex = 33;
        this.authLabel.Text = "Authentication";
        // 
        // smtpPortLabel
        // 
        this.smtpPortLabel.Location = new System.Drawing.Point(6, 48);
        this.smtpPortLabel.Name = "lblSmtpPort";
        this.smtpPortLabel.Size = new System.Drawing.Size(94, 23);
        this.smtpPortLabel.TabIndex = 21;
        this.smtpPortLabel.Text = "SMTP Port:";
        // 
        // authMethodCombo
        // 
        this.authMethodCombo.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
        this.authMethodCombo.Location = new System.Drawing.Point(106, 91);
        this.authMethodCombo.Name = "cmbAuth";
        this.authMethodCombo.Size = new System.Drawing.Size(141, 21);
        this.authMethodCombo.TabIndex = 4;
        this.authMethodCombo.SelectionChanged += new System.EventHandler(this.OnSmtpAuthChanged);
        // 
        // smtpHostLabel
        // 
        this.smtpHostLabel.Location = new System.Drawing.Point(6, 19);
        this.smtpHostLabel.Name = "lblSmtpHost";
        this.smtpHostLabel.Size = new System.Drawing.Size(94, 23);
        this.smtpHostLabel.TabIndex = 22;
        this.smtpHostLabel.Text = "SMTP Host:";
        // 
        // smtpPasswordLabel
        // 
        this.smtpPasswordLabel.Location = new System.Drawing.Point(6, 199);
        this.smtpPasswordLabel.Name = "lblSmtpPassword";
        this.smtpPasswordLabel.Size = new System.Drawing.Size(94, 23);
        this.smtpPasswordLabel.TabIndex = 32;
        this.smtpPasswordLabel.Text = "Password:";
        // 
        // smtpPasswordEditor
        // 
        this.smtpPasswordEditor.Location = new System.Drawing.Point(106, 199);
        this.smtpPasswordEditor.MaxLength = 256;
        this.smtpPasswordEditor.Name = "txtSmtpPassword";
        this.smtpPasswordEditor.PasswordChar = '*';
        this.smtpPasswordEditor.Size = new System.Drawing.Size(247, 21);
        this.smtpPasswordEditor.TabIndex = 8;
        // 
        // smtpHostEditor
        // 
        this.smtpHostEditor.Location = new System.Drawing.Point(106, 19);
        this.smtpHostEditor.Name = "txtSmtpHost";
        this.smtpHostEditor.Size = new System.Drawing.Size(247, 21);
        this.smtpHostEditor.TabIndex = 2;
        // 
        // emailFromEditor
        // 
        this.emailFromEditor.Location = new System.Drawing.Point(106, 145);
        this.emailFromEditor.Name = "txtSmtpEmailFrom";
        this.emailFromEditor.Size = new System.Drawing.Size(247, 21);
        this.emailFromEditor.TabIndex = 6;
        // 
        // smtpHostText
        // 
        this.smtpHostText.Location = new System.Drawing.Point(106, 46);
        this.smtpHostText.Name = "txtSmtpPort";
        this.smtpHostText.Size = new System.Drawing.Size(141, 21);
        this.smtpHostText.TabIndex = 3;
        // 
        // emailFromLabel
        // 
        this.emailFromLabel.Location = new System.Drawing.Point(6, 147);
        this.emailFromLabel.Name = "lblSmtpEmailFrom";
        this.emailFromLabel.Size = new System.Drawing.Size(94, 23);
        this.emailFromLabel.TabIndex = 29;
        this.emailFromLabel.Text = "Email From:";
        // 
        // emailSubjectLabel
        // 
        this.emailSubjectLabel.Location = new System.Drawing.Point(6, 121);
        this.emailSubjectLabel.Name = "lblEmailSub";
        this.emailSubjectLabel.Size = new System.Drawing.Size(94, 23);
        this.emailSubjectLabel.TabIndex = 26;
        this.emailSubjectLabel.Text = "Email Subject:";
        // 
        // emailFromText
        // 
        this.emailFromText.Location = new System.Drawing.Point(106, 118);
        this.emailFromText.Name = "txtEmailSub";
        this.emailFromText.NullText = "Test Email";
        this.emailFromText.Size = new System.Drawing.Size(247, 21);
        this.emailFromText.TabIndex = 5;
        // 
        // useEReceiptLabel
        // 
        this.useEReceiptLabel.AutoSize = true;
        this.useEReceiptLabel.Location = new System.Drawing.Point(5, 8);
        this.useEReceiptLabel.Name = "lblERecipt";
        this.useEReceiptLabel.Size = new System.Drawing.Size(80, 14);
        this.useEReceiptLabel.TabIndex = 19;
        this.useEReceiptLabel.Text = "Use E Receipt:";
        // 
        // useEReceiptCheck
        // 
        this.useEReceiptCheck.AutoSize = true;
        this.useEReceiptCheck.Location = new System.Drawing.Point(184, 8);
        this.useEReceiptCheck.Name = "chkEReceipt";
        this.useEReceiptCheck.Size = new System.Drawing.Size(14, 13);
        this.useEReceiptCheck.TabIndex = 0;
        // 
        // mainTabControl
        // 
        this.mainTabControl.Controls.Add(this.sharedControlsPage);
        this.mainTabControl.Controls.Add(this.databasePage);
        this.mainTabControl.Controls.Add(this.offlinePage);
        this.mainTabControl.Controls.Add(this.registerPage);
        this.mainTabControl.Controls.Add(this.generalPage);
        this.mainTabControl.Controls.Add(this.layoutPage);
        this.mainTabControl.Controls.Add(this.pathsPage);
        this.mainTabControl.Controls.Add(this.tempFilesPage);
        this.mainTabControl.Controls.Add(this.printPage);
        this.mainTabControl.Controls.Add(this.reportsPage);
        this.mainTabControl.Controls.Add(this.filePathPage);
        this.mainTabControl.Controls.Add(this.smtpPage);
        this.mainTabControl.Controls.Add(this.emailPage);
        this.mainTabControl.Dock = System.Windows.Forms.DockStyle.Fill;
        this.mainTabControl.Location = new System.Drawing.Point(0, 0);
        this.mainTabControl.Name = "ultraTab";
        this.mainTabControl.SharedControlsPage = this.sharedControlsPage;
        this.mainTabControl.Size = new System.Drawing.Size(376, 377);
        this.mainTabControl.TabIndex = 4;
        this.mainTabControl.TabLayoutStyle = Infragistics.Win.UltraWinTabs.TabLayoutStyle.SingleRowFixedSize;
        ultraTab1.Key = "DB";
        ultraTab1.TabPage = this.databasePage;
        ultraTab1.Text = "Database";
        ultraTab2.Key = "REG";
        ultraTab2.TabPage = this.pathsPage;
        ultraTab2.Text = "Register";
        ultraTab3.Key = "FP";
        ultraTab3.TabPage = this.tempFilesPage;
        ultraTab3.Text = "Path";
        ultraTab4.Key = "TEMPL";
        ultraTab4.TabPage = this.layoutPage;
        ultraTab4.Text = "Template";
        ultraTab4.Visible = false;
        ultraTab5.Key = "EDC";
        ultraTab5.TabPage = this.printPage;
        ultraTab5.Text = "EDC";
        ultraTab5.Visible = false;
        ultraTab6.Key = "OFFLN";
        ultraTab6.TabPage = this.reportsPage;
        ultraTab6.Text = "Offline";
        ultraTab7.Key = "HQCNT";
        ultraTab7.TabPage = this.filePathPage;
        ultraTab7.Text = "HQ Client";
        ultraTab7.Visible = false;
        ultraTab8.Key = "CN";
        ultraTab8.TabPage = this.offlinePage;
        ultraTab8.Text = "Connection";
        ultraTab9.Key = "SV";
        ultraTab9.TabPage = this.generalPage;
        ultraTab9.Text = "Server";
        ultraTab10.Key = "EX";
        ultraTab10.TabPage = this.registerPage;
        ultraTab10.Text = "Others";
        ultraTab11.Key = "POS_LAYOUT";
        ultraTab11.TabPage = this.smtpPage;
        ultraTab11.Text = "POS Layouts";
        ultraTab11.Visible = false;
        ultraTab12.Key = "SMTP";
        ultraTab12.TabPage = this.emailPage;
        ultraTab12.Text = "SMTP";
        this.mainTabControl.Tabs.AddRange(new Infragistics.Win.UltraWinTabControl.UltraTab[] {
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
        this.mainTabControl.TabsPerRow = 4;
        // 
        // sharedControlsPage
        // 
        this.sharedControlsPage.Location = new System.Drawing.Point(-10000, -10000);
        this.sharedControlsPage.Name = "ultraTabSharedControlsPage1";
        this.sharedControlsPage.Size = new System.Drawing.Size(372, 311);
        // 
        // ultraPanel.ClientArea
        // 
        this.ultraPanel.ClientArea.Controls.Add(this.mainTabControl);
        this.ultraPanel.Cursor = System.Windows.Forms.Cursors.Default;
        this.ultraPanel.Dock = System.Windows.Forms.DockStyle.Fill;
        this.ultraPanel.Location = new System.Drawing.Point(8, 176);
        this.ultraPanel.Name = "frmSetup_Fill_Panel";
        this.ultraPanel.Size = new System.Drawing.Size(376, 377);
        this.ultraPanel.TabIndex = 0;
        // 
        // topDockArea
        // 
        this.topDockArea.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
        this.topDockArea.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
        this.topDockArea.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Left;
        this.topDockArea.ForeColor = System.Drawing.SystemColors.ControlText;
        this.topDockArea.InitialResizeAreaExtent = 8;
        this.topDockArea.Location = new System.Drawing.Point(0, 176);
        this.topDockArea.Name = "_frmSetup_Toolbars_Dock_Area_Left";
        this.topDockArea.Size = new System.Drawing.Size(8, 377);
        this.topDockArea.ToolbarsManager = this.toolbarsManager;
        // 
        // bottomDockArea
        // 
        this.bottomDockArea.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
        this.bottomDockArea.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
        this.bottomDockArea.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Right;
        this.bottomDockArea.ForeColor = System.Drawing.SystemColors.ControlText;
        this.bottomDockArea.InitialResizeAreaExtent = 8;
        this.bottomDockArea.Location = new System.Drawing.Point(384, 151);
        this.bottomDockArea.Name = "_frmSetup_Toolbars_Dock_Area_Right";
        this.bottomDockArea.Size = new System.Drawing.Size(8, 377);
        this.bottomDockArea.ToolbarsManager = this.toolbarsManager;
        // 
        // rightDockArea
        // 
        this.rightDockArea.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
        this.rightDockArea.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
        this.rightDockArea.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Top;
        this.rightDockArea.ForeColor = System.Drawing.SystemColors.ControlText;
        this.rightDockArea.Location = new System.Drawing.Point(0, 0);
        this.rightDockArea.Name = "_frmSetup_Toolbars_Dock_Area_Top";
        this.rightDockArea.Size = new System.Drawing.Size(392, 151);
        this.rightDockArea.ToolbarsManager = this.toolbarsManager;
        // 
        // leftDockArea
        // 
        this.leftDockArea.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
        this.leftDockArea.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
        this.leftDockArea.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Bottom;
        this.leftDockArea.ForeColor = System.Drawing.SystemColors.ControlText;
        this.leftDockArea.InitialResizeAreaExtent = 8;
        this.leftDockArea.Location = new System.Drawing.Point(0, 528);
        this.leftDockArea.Name = "_frmSetup_Toolbars_Dock_Area_Bottom";
        this.leftDockArea.Size = new System.Drawing.Size(392, 8);
        this.leftDockArea.ToolbarsManager = this.toolbarsManager;
        // 
        // toolbarsManager
        // 
        this.toolbarsManager.DesignerFlags = 1;
        this.toolbarsManager.DockWithinContainer = this;
        this.toolbarsManager.DockWithinContainerBaseType = typeof(System.Windows.Forms.Form);
        buttonTool2.InstanceProps.IsFirstInGroup = true;
        this.toolbarsManager.Ribbon.ApplicationMenu.ToolAreaLeft.NonInheritedTools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
        buttonTool1,
        buttonTool2});
        ribbon2.Caption = "Home";
        ribbonGroup2.Caption = "";
        buttonTool3.InstanceProps.PreferredSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
        buttonTool4.InstanceProps.IsFirstInGroup = true;
        buttonTool4.InstanceProps.PreferredSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
        ribbonGroup2.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
        buttonTool3,
        buttonTool4});
        ribbonGroup3.Caption = "";
        buttonTool5.InstanceProps.PreferredSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
        ribbonGroup3.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
        buttonTool5});
        ribbon2.Groups.AddRange(new Infragistics.Win.UltraWinToolbars.RibbonGroup[] {
        ribbonGroup2,
        ribbonGroup3});
        this.toolbarsManager.Ribbon.NonInheritedRibbonTabs.AddRange(new Infragistics.Win.UltraWinToolbars.RibbonTab[] {
        ribbon2});
        this.toolbarsManager.Ribbon.Visible = true;
        this.toolbarsManager.Style = Infragistics.Win.UltraWinToolbars.ToolbarStyle.Office2007;
        appearance21.Image = global::AdminResources.Exit10Icon48;
        buttonTool6.SharedPropsInternal.AppearancesLarge.Appearance = appearance21;
        appearance22.Image = global::AdminResources.Exit10Icon24;
        buttonTool6.SharedPropsInternal.AppearancesSmall.Appearance = appearance22;
        buttonTool6.SharedPropsInternal.Caption = "Close";
        cmbCustomFile.SharedPropsInternal.Caption = "File Name:";
        cmbCustomFile.ValueList = valueList1;
        appearance23.Image = global::AdminResources.SaveIcon48;
        btnCmdSaveAndClose.SharedPropsInternal.AppearancesLarge.Appearance = appearance23;
        appearance24.Image = global::AdminResources.SaveIcon24;
        btnCmdSaveAndClose.SharedPropsInternal.AppearancesSmall.Appearance = appearance24;
        btnCmdSaveAndClose.SharedPropsInternal.Caption = "Save And Close";
        saveAndCloseSmallLarge.Image = ((object)(resources.GetObject("appearance25.Image")));
        btnCmdSaveAs.SharedPropsInternal.AppearancesLarge.Appearance = saveAndCloseSmallLarge;
        btnCmdSaveAs.SharedPropsInternal.Caption = "Save As and Close";
        this.toolbarsManager.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
        buttonTool6,
        cmbCustomFile,
        btnCmdSaveAndClose,
        btnCmdSaveAs});
        this.toolbarsManager.ToolClick += new Infragistics.Win.UltraWinToolbars.ToolClickEventHandler(this.HandleToolClick);
        // 
        // storeLabel
        // 
        this.storeLabel.AutoSize = true;
        this.storeLabel.Location = new System.Drawing.Point(6, 72);
        this.storeLabel.Name = "lblReqSecureConnection";
        this.storeLabel.Size = new System.Drawing.Size(144, 14);
        this.storeLabel.TabIndex = 37;
        this.storeLabel.Text = "Require Secure connection:";
        // 
        // secureConnectionCheck
        // 
        this.secureConnectionCheck.AutoSize = true;
        this.secureConnectionCheck.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
        this.secureConnectionCheck.Location = new System.Drawing.Point(179, 73);
        this.secureConnectionCheck.Name = "chkReqSecureConnection";
        this.secureConnectionCheck.Size = new System.Drawing.Size(14, 13);
        this.secureConnectionCheck.TabIndex = 36;
        // 
        // AppConfigurationForm
        // 
        this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
        this.ClientSize = new System.Drawing.Size(392, 536);
        this.Controls.Add(this.ultraPanel);
        this.Controls.Add(this.topDockArea);
        this.Controls.Add(this.bottomDockArea);
        this.Controls.Add(this.leftDockArea);
        this.Controls.Add(this.rightDockArea);
        this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
        this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.Name = "frmSetup";
        this.ShowInTaskbar = false;
        this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
        this.Text = "Configuration";
        this.databasePage.ResumeLayout(false);
        this.winAuthPanel.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)(this.primaryDbGroup)).EndInit();
        this.primaryDbGroup.ResumeLayout(false);
        this.primaryDbGroup.PerformLayout();
        ((System.ComponentModel.ISupportInitialize)(this.primaryTimeoutEditor)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.primaryDatabaseText)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.primaryUserText)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.primaryPasswordText)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.primaryServerText)).EndInit();
        this.pathsPage.ResumeLayout(false);
        this.sqlAuthPanel.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)(this.registerSettingsGroup)).EndInit();
        this.registerSettingsGroup.ResumeLayout(false);
        this.registerSettingsGroup.PerformLayout();
        ((System.ComponentModel.ISupportInitialize)(this.picturesPathText)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.timeoutEditor)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.receiptText)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.cultureCombo)).EndInit();
        this.tempFilesPage.ResumeLayout(false);
        this.smtpPanel.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)(this.filePathGroup)).EndInit();
        this.filePathGroup.ResumeLayout(false);
        this.filePathGroup.PerformLayout();
        ((System.ComponentModel.ISupportInitialize)(this.folderPathText)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.folderPathEditor)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.picText)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.receiptsText)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.labelsFolderText)).EndInit();
        this.layoutPage.ResumeLayout(false);
        this.layoutPanel.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)(this.tempFilesGroup)).EndInit();
        this.tempFilesGroup.ResumeLayout(false);
        this.tempFilesGroup.PerformLayout();
        ((System.ComponentModel.ISupportInitialize)(this.accountStatementTemplatePath)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.accStateText)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.inventoryTransferTemplatePath)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.invTransText)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.purchaseOrderTemplatePath)).EndInit();
        this.printPage.ResumeLayout(false);
        this.reportsPage.ResumeLayout(false);
        this.pathsPanel.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)(this.offlineDbGroup)).EndInit();
        this.offlineDbGroup.ResumeLayout(false);
        this.offlineDbGroup.PerformLayout();
        ((System.ComponentModel.ISupportInitialize)(this.numericValueEditor)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.offlinePasswordText)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.offlineServerText)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.offlineUserText)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.offlineTimeoutText)).EndInit();
        this.offlinePage.ResumeLayout(false);
        this.primaryPanel.ResumeLayout(false);
        this.primaryPanel.PerformLayout();
        ((System.ComponentModel.ISupportInitialize)(this.endpointText)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.transportCombo)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.storeNameText)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.numberEditor)).EndInit();
        this.generalPage.ResumeLayout(false);
        this.picturesPanel.ResumeLayout(false);
        this.picturesPanel.PerformLayout();
        ((System.ComponentModel.ISupportInitialize)(this.reprintEditor)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.timeoutText)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.pageCountEditor)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.copyCountEditor)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.useStoreLogoCheck)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.receiptCountEditor)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.useReceiptCheck)).EndInit();
        this.registerPage.ResumeLayout(false);
        this.offlinePanel.ResumeLayout(false);
        this.offlinePanel.PerformLayout();
        ((System.ComponentModel.ISupportInitialize)(this.exceptionModeCombo)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.languageCombo)).EndInit();
        this.smtpPage.ResumeLayout(false);
        this.smtpDetailPanel.ResumeLayout(false);
        this.smtpDetailPanel.PerformLayout();
        ((System.ComponentModel.ISupportInitialize)(this.layoutPathText)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.xamlPathText)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.panelsPathText)).EndInit();
        this.emailPage.ResumeLayout(false);
        this.emailPanel.ResumeLayout(false);
        this.emailPanel.PerformLayout();
        ((System.ComponentModel.ISupportInitialize)(this.smtpServerGroup)).EndInit();
        this.smtpServerGroup.ResumeLayout(false);
        this.smtpServerGroup.PerformLayout();
        ((System.ComponentModel.ISupportInitialize)(this.smtpUserNameEditor)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.emailToEditor)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.authMethodCombo)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.smtpPasswordEditor)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.smtpHostEditor)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.emailFromEditor)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.smtpHostText)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.emailFromText)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.useEReceiptCheck)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.mainTabControl)).EndInit();
        this.mainTabControl.ResumeLayout(false);
        this.ultraPanel.ClientArea.ResumeLayout(false);
        this.ultraPanel.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)(this.toolbarsManager)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.secureConnectionCheck)).EndInit();
        this.ResumeLayout(false);
    }
}
