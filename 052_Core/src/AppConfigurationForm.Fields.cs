/*
 * Declares the configuration form's controls and state, and its constructor fills the choice lists
 * before the form is shown. The constructor runs InitializeComponent first, because everything
 * after it depends on that call. It then attaches the toolbar creation filter and sets the title
 * from resources. Last, it loads the exception mode, transport, mail authentication and culture
 * combos with their values and display texts. _rrInvoke is reached through TabParam.
 * fileNameChanged reports a save under a new name, and the primary test button routes to the
 * shared connection test handler.
 */
using MELDADEX.APP.Admin.Core;

/// <summary>
/// The controls of the configuration form that its designer code creates and lays out, the mail
/// connection the test mail is sent through, and the form's constructor.
/// </summary>
internal partial class AppConfigurationForm
{
    /// <summary>
    /// Every control field stays null until InitializeComponent assigns it in the constructor, so
    /// no code may touch them earlier. The list mixes standard WinForms labels, panels and radio
    /// buttons with Ultra editors, labels and group boxes.
    /// </summary>
    private System.Windows.Forms.Label accStateLabel;
    private Infragistics.Win.UltraWinEditors.UltraTextEditor accStateText;
    private Infragistics.Win.UltraWinEditors.UltraTextEditor accountStatementTemplatePath;
    private Infragistics.Win.Misc.UltraLabel activeReportsLabel;
    private Infragistics.Win.Misc.UltraLabel authLabel;
    /// <summary>
    /// The constructor fills this with every SmtpAuthenticationMethod value, each shown by its
    /// name.
    /// </summary>
    private Infragistics.Win.UltraWinEditors.UltraComboEditor authMethodCombo;
    /// <summary>
    /// With leftDockArea, rightDockArea and topDockArea, this forms the four edges where
    /// toolbarsManager can dock its toolbars.
    /// </summary>
    private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea bottomDockArea;
    private Infragistics.Win.Misc.UltraButton browseButton;
    private Infragistics.Win.Misc.UltraButton changePasswordButton;
    /// <summary>
    /// This field and numberEditor, numericValueEditor, pageCountEditor, primaryTimeoutEditor,
    /// receiptCountEditor, reprintEditor and timeoutEditor are UltraNumericEditor controls, whose
    /// Value is a number rather than text.
    /// </summary>
    private Infragistics.Win.UltraWinEditors.UltraNumericEditor copyCountEditor;
    private System.Windows.Forms.Label copyCountLabel;
    /// <summary>
    /// Its one item has the culture name "en-US" as its value and shows as English; the value is
    /// text, not a culture object.
    /// </summary>
    private Infragistics.Win.UltraWinEditors.UltraComboEditor cultureCombo;
    private Infragistics.Win.UltraWinTabControl.UltraTabPageControl databasePage;
    private Infragistics.Win.UltraWinEditors.UltraTextEditor emailFromEditor;
    private Infragistics.Win.Misc.UltraLabel emailFromLabel;
    private Infragistics.Win.UltraWinEditors.UltraTextEditor emailFromText;
    private Infragistics.Win.UltraWinTabControl.UltraTabPageControl emailPage;
    private System.Windows.Forms.Panel emailPanel;
    private Infragistics.Win.Misc.UltraLabel emailSubjectLabel;
    private Infragistics.Win.UltraWinEditors.UltraTextEditor emailToEditor;
    private Infragistics.Win.Misc.UltraLabel emailToLabel;
    private System.Windows.Forms.Label endpointLabel;
    private Infragistics.Win.UltraWinEditors.UltraTextEditor endpointText;
    /// <summary>
    /// Each item's value is an ExceptionModeEnum member, and each display text matches the member's
    /// name, except that EventLog shows as "Event Log".
    /// </summary>
    private Infragistics.Win.UltraWinEditors.UltraComboEditor exceptionModeCombo;
    private System.Windows.Forms.Label exceptionModeLabel;
    private Infragistics.Win.Misc.UltraGroupBox filePathGroup;
    private Infragistics.Win.UltraWinTabControl.UltraTabPageControl filePathPage;
    /// <summary>
    /// A standard folder picker dialog, which returns the chosen path in SelectedPath.
    /// </summary>
    private System.Windows.Forms.FolderBrowserDialog folderBrowser;
    private Infragistics.Win.UltraWinEditors.UltraTextEditor folderPathEditor;
    private Infragistics.Win.UltraWinEditors.UltraTextEditor folderPathText;
    private Infragistics.Win.UltraWinTabControl.UltraTabPageControl generalPage;
    private System.Windows.Forms.Label infoLabel;
    private System.Windows.Forms.Label invTransLabel;
    private Infragistics.Win.UltraWinEditors.UltraTextEditor invTransText;
    private Infragistics.Win.UltraWinEditors.UltraTextEditor inventoryTransferTemplatePath;
    private Infragistics.Win.UltraWinEditors.UltraTextEditor labelsFolderText;
    private System.Windows.Forms.Label labelsLabel;
    private Infragistics.Win.UltraWinEditors.UltraComboEditor languageCombo;
    private System.Windows.Forms.Label languageLabel;
    private System.Windows.Forms.Label languageSettingLabel;
    private Infragistics.Win.Misc.UltraLabel layoutFolderLabel;
    private Infragistics.Win.UltraWinTabControl.UltraTabPageControl layoutPage;
    private System.Windows.Forms.Panel layoutPanel;
    private Infragistics.Win.UltraWinEditors.UltraTextEditor layoutPathText;
    private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea leftDockArea;
    private Infragistics.Win.Misc.UltraLabel mainLayoutLabel;
    private Infragistics.Win.UltraWinTabControl.UltraTabControl mainTabControl;
    private Infragistics.Win.UltraWinEditors.UltraNumericEditor numberEditor;
    private System.Windows.Forms.Label numberLabel;
    private Infragistics.Win.UltraWinEditors.UltraNumericEditor numericValueEditor;
    private System.Windows.Forms.Label offlineDatabaseLabel;
    private Infragistics.Win.Misc.UltraGroupBox offlineDbGroup;
    private Infragistics.Win.UltraWinTabControl.UltraTabPageControl offlinePage;
    private System.Windows.Forms.Panel offlinePanel;
    private System.Windows.Forms.Label offlinePasswordLabel;
    private Infragistics.Win.UltraWinEditors.UltraTextEditor offlinePasswordText;
    private System.Windows.Forms.Label offlineServerLabel;
    private Infragistics.Win.UltraWinEditors.UltraTextEditor offlineServerText;
    /// <summary>
    /// This button, offlineWinRadio, sqlAuthRadio and winAuthRadio are standard radio buttons; when
    /// one is checked, it clears the others that share its parent control.
    /// </summary>
    private System.Windows.Forms.RadioButton offlineSqlRadio;
    private System.Windows.Forms.Label offlineTimeoutLabel;
    private Infragistics.Win.UltraWinEditors.UltraTextEditor offlineTimeoutText;
    private System.Windows.Forms.Label offlineUserLabel;
    private Infragistics.Win.UltraWinEditors.UltraTextEditor offlineUserText;
    private System.Windows.Forms.RadioButton offlineWinRadio;
    private Infragistics.Win.UltraWinEditors.UltraNumericEditor pageCountEditor;
    private Infragistics.Win.Misc.UltraLabel panelsFolderLabel;
    private Infragistics.Win.UltraWinEditors.UltraTextEditor panelsPathText;
    private System.Windows.Forms.Panel pathPanel;
    private Infragistics.Win.UltraWinTabControl.UltraTabPageControl pathsPage;
    private System.Windows.Forms.Panel pathsPanel;
    private System.Windows.Forms.Label picLabel;
    private Infragistics.Win.UltraWinEditors.UltraTextEditor picText;
    private System.Windows.Forms.Panel picturesPanel;
    private Infragistics.Win.UltraWinEditors.UltraTextEditor picturesPathText;
    private System.Windows.Forms.Label primaryDatabaseLabel;
    private Infragistics.Win.UltraWinEditors.UltraTextEditor primaryDatabaseText;
    private Infragistics.Win.Misc.UltraGroupBox primaryDbGroup;
    private System.Windows.Forms.Panel primaryPanel;
    private Infragistics.Win.UltraWinEditors.UltraTextEditor primaryPasswordText;
    private System.Windows.Forms.Label primaryServerLabel;
    private Infragistics.Win.UltraWinEditors.UltraTextEditor primaryServerText;
    private Infragistics.Win.UltraWinEditors.UltraNumericEditor primaryTimeoutEditor;
    private Infragistics.Win.Misc.UltraLabel primaryTimeoutLabel;
    private System.Windows.Forms.Label primaryUserLabel;
    private Infragistics.Win.UltraWinEditors.UltraTextEditor primaryUserText;
    private Infragistics.Win.UltraWinTabControl.UltraTabPageControl printPage;
    private System.Windows.Forms.Label purchaseOrderLabel;
    private Infragistics.Win.UltraWinEditors.UltraTextEditor purchaseOrderTemplatePath;
    private Infragistics.Win.UltraWinEditors.UltraNumericEditor receiptCountEditor;
    private Infragistics.Win.UltraWinEditors.UltraTextEditor receiptText;
    private System.Windows.Forms.Label receiptsLabel;
    private Infragistics.Win.UltraWinEditors.UltraTextEditor receiptsText;
    private System.Windows.Forms.Label receiveLabel;
    private Infragistics.Win.UltraWinTabControl.UltraTabPageControl registerPage;
    private Infragistics.Win.Misc.UltraGroupBox registerSettingsGroup;
    private System.Windows.Forms.Label reportsLabel;
    private Infragistics.Win.UltraWinTabControl.UltraTabPageControl reportsPage;
    private Infragistics.Win.UltraWinEditors.UltraNumericEditor reprintEditor;
    private System.Windows.Forms.Label reprintLabel;
    private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea rightDockArea;
    private Infragistics.Win.UltraWinEditors.UltraCheckEditor secureConnectionCheck;
    /// <summary>
    /// Controls placed on an UltraTabSharedControlsPage appear on every tab of its tab control
    /// rather than on a single page.
    /// </summary>
    private Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage sharedControlsPage;
    private System.Windows.Forms.Panel smtpDetailPanel;
    private Infragistics.Win.UltraWinEditors.UltraTextEditor smtpHostEditor;
    private Infragistics.Win.Misc.UltraLabel smtpHostLabel;
    private Infragistics.Win.UltraWinEditors.UltraTextEditor smtpHostText;
    private Infragistics.Win.UltraWinTabControl.UltraTabPageControl smtpPage;
    private System.Windows.Forms.Panel smtpPanel;
    private Infragistics.Win.UltraWinEditors.UltraTextEditor smtpPasswordEditor;
    private Infragistics.Win.Misc.UltraLabel smtpPasswordLabel;
    private Infragistics.Win.Misc.UltraLabel smtpPortLabel;
    private Infragistics.Win.Misc.UltraGroupBox smtpServerGroup;
    private Infragistics.Win.UltraWinEditors.UltraTextEditor smtpUserNameEditor;
    private Infragistics.Win.Misc.UltraLabel smtpUserNameLabel;
    private System.Windows.Forms.Panel sqlAuthPanel;
    private System.Windows.Forms.RadioButton sqlAuthRadio;
    private Infragistics.Win.Misc.UltraLabel storeLabel;
    private System.Windows.Forms.Label storeLogoLabel;
    private System.Windows.Forms.Label storeLogoPathLabel;
    private System.Windows.Forms.Label storeNameLabel;
    private Infragistics.Win.UltraWinEditors.UltraTextEditor storeNameText;
    private Infragistics.Win.Misc.UltraLabel storePictureLabel;
    private Infragistics.Win.Misc.UltraGroupBox tempFilesGroup;
    private Infragistics.Win.UltraWinTabControl.UltraTabPageControl tempFilesPage;
    private Infragistics.Win.Misc.UltraButton testMailButton;
    private Infragistics.Win.Misc.UltraButton testOfflineButton;
    private Infragistics.Win.Misc.UltraButton testPrimaryButton;
    private Infragistics.Win.UltraWinEditors.UltraNumericEditor timeoutEditor;
    private System.Windows.Forms.Label timeoutLabel;
    private Infragistics.Win.UltraWinEditors.UltraTextEditor timeoutText;
    /// <summary>
    /// The constructor gives it a HideFileMenuCreationFilter, which hooks into how its interface
    /// elements are created.
    /// </summary>
    private Infragistics.Win.UltraWinToolbars.UltraToolbarsManager toolbarsManager;
    private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea topDockArea;
    private System.Windows.Forms.Label transReceiveLabel;
    /// <summary>
    /// Its values are EndpointTransportEnum members: Local first, which is selected at start, then
    /// Tcp.
    /// </summary>
    private Infragistics.Win.UltraWinEditors.UltraComboEditor transportCombo;
    private System.Windows.Forms.Label transportLabel;
    private Infragistics.Win.Misc.UltraPanel ultraPanel;
    private Infragistics.Win.UltraWinEditors.UltraCheckEditor useEReceiptCheck;
    private Infragistics.Win.Misc.UltraLabel useEReceiptLabel;
    private Infragistics.Win.UltraWinEditors.UltraCheckEditor useReceiptCheck;
    private Infragistics.Win.UltraWinEditors.UltraCheckEditor useStoreLogoCheck;
    private System.Windows.Forms.Panel winAuthPanel;
    private System.Windows.Forms.RadioButton winAuthRadio;
    private Infragistics.Win.UltraWinEditors.UltraTextEditor xamlPathText;
    private rrSmtpConnection smtpConnection;
    private System.ComponentModel.IContainer components;

    // The configuration as loaded: its database section, the exception mode (the log folder is
    // checked only when the mode changes) and the database the save checks.
    private rrConfigDatabase configDatabase;
    /// <summary>
    /// This field has the same enum type as the exception mode combo's item values, so a loaded
    /// mode can be compared directly with the combo's selection.
    /// </summary>
    private MELDADEX.APP.Common.ExceptionModeEnum exceptionMode;
    private MELDADEX.APP.DB.SqlDatabase database;

    // Which tabs the form shows: all of them (Configure), or the database tab alone (Connect).
    private rrConnectConfigureParam _rrInvoke;

    /// <summary>
    /// Reads and writes _rrInvoke and does nothing else, so a new value affects only code that
    /// reads it afterwards.
    /// </summary>
    public rrConnectConfigureParam TabParam
    {
        get { return _rrInvoke; }
        set { _rrInvoke = value; }
    }

    /// <summary>
    /// Raised with the new file's name when the configuration is saved under another name; the
    /// save-as tool calls it as configSavedCallback.
    /// </summary>
    public event System.Action<string> fileNameChanged;

    /// <summary>
    /// Returns the event's current delegate. It is null when nobody has subscribed, so a caller
    /// must check before invoking it. Otherwise it is a multicast delegate that calls every
    /// subscriber in order.
    /// </summary>
    private System.Action<string> configSavedCallback
    {
        get { return fileNameChanged; }
    }

    /// <summary>
    /// Lays the form out and fills its choices, as the older setup form (frmSetup) did: the
    /// exception modes (all five), the client's transports, the mail authentication methods and the one
    /// language; the first of each is selected.
    /// </summary>
    public AppConfigurationForm()
    {
        // Must run first, because every line after it uses controls this call creates.
        InitializeComponent();
        // Set before the form is shown, so the toolbar's elements are built through the filter
        // from the start.
        this.toolbarsManager.CreationFilter = new MELDADEX.APP.Forms.Common.HideFileMenuCreationFilter();
        this.Text = MELDADEX.APP.Resources.AppResource.APP_Configuration;

        // Every mode, since the configuration's default (Hide) is none of the older form's three.
        this.exceptionModeCombo.Items.Add(MELDADEX.APP.Common.ExceptionModeEnum.None, "None");
        this.exceptionModeCombo.Items.Add(MELDADEX.APP.Common.ExceptionModeEnum.Simple, "Simple");
        this.exceptionModeCombo.Items.Add(MELDADEX.APP.Common.ExceptionModeEnum.Hide, "Hide");
        this.exceptionModeCombo.Items.Add(MELDADEX.APP.Common.ExceptionModeEnum.File, "File");
        this.exceptionModeCombo.Items.Add(MELDADEX.APP.Common.ExceptionModeEnum.EventLog, "Event Log");
        // Index 0 selects None, the first item added.
        this.exceptionModeCombo.SelectedIndex = 0;

        // Local is added first, so the index 0 set below selects it.
        this.transportCombo.Items.Add(EndpointTransportEnum.Local, "Local");
        this.transportCombo.Items.Add(EndpointTransportEnum.Tcp, "Tcp");
        this.transportCombo.SelectedIndex = 0;

        // Enum.GetValues returns the members sorted by numeric value, so the items appear in that
        // order with each member's name as its text. Members that share one value each get their
        // own entry.
        foreach (SmtpAuthenticationMethod method in System.Enum.GetValues(typeof(SmtpAuthenticationMethod)))
        {
            this.authMethodCombo.Items.Add(method, method.ToString());
        }
        // Selected by value rather than by index, so Anonymous is chosen wherever its member falls
        // in that order.
        this.authMethodCombo.Value = SmtpAuthenticationMethod.Anonymous;

        this.cultureCombo.Items.Add("en-US", "English");
        this.cultureCombo.SelectedIndex = 0;
    }

    // The primary database panel's test button.
    private void OnTestServerClick(object sender, System.EventArgs e)
    {
        // Passes this button on as the sender, so the shared handler sees the primary test button
        // as the source.
        OnTestConnectionClick(sender, e);
    }
}
