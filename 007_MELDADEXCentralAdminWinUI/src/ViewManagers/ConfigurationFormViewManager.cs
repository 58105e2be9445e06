/*
 * Builds, lays out and drives the configuration dialog shown by ConfigurationForm, using
 * Infragistics editors, tabs and a ribbon. Initialize creates every control, then sets the form's
 * frame and Load handler, then configures and nests the controls, in that order. When the form
 * loads, the controller loads its AdminConfig, and AddBindings binds the database fields two-way
 * and copies the path, SMTP and culture values into editors. Save and Close checks the user's
 * role, copies those editors back into the config, saves through the controller and closes. The
 * test buttons check the database connection and send a test mail, and static helpers validate
 * email addresses and inline base64 PNG images in a mail body.
 */
using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinTabControl;
using Infragistics.Win.UltraWinToolbars;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.SqlClient;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Mail;
using System.Net.Mime;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows.Forms;
using MELDADEX.APP.Forms;
using MELDADEX.APP.Resources;
using MELDADEX.Central.Admin.UiControllers;
using MELDADEX.Central.Admin.UiControllers.AdminUi;
using MELDADEX.Central.Admin.WinUI.Helpers;
using MELDADEX.Central.Admin.WinUI.Views;
using MELDADEX.Central.Manager.Interfaces;
using MELDADEX.Central.Manager.WinBase;
using MELDADEX.Central.Models;
using MELDADEX.Central.Models.Enums;

namespace MELDADEX.Central.Admin.WinUI.ViewManagers
{
    /// <summary>
    /// Acts as the view half of the configuration screen. It owns every control of the form, hands
    /// data and commands to ConfigurationFormController, and keeps only the UI state that is needed
    /// between events: the form itself, the working AdminConfig and a shared folder dialog. It is
    /// usable only after Initialize has been called with the form, because every control field
    /// stays null until then.
    /// </summary>
    public class ConfigurationFormViewManager : IViewManager<ConfigurationForm>
    {
        /// <summary>
        /// Supplies the configuration object through Config and performs the async work the view
        /// triggers: loading, the role check, the connection test and saving. Every handler that
        /// talks to the database goes through it.
        /// </summary>
        private readonly ConfigurationFormController _controller;
        /// <summary>
        /// Used only by the test mail button, which passes it connection settings built from the
        /// SMTP editors as they are at that moment, not from the saved configuration.
        /// </summary>
        private readonly ISmtpClientHelper _smtpClientHelper;
        /// <summary>
        /// Hosts all eleven tab pages. Only the Database, Path, SMTP and Settings tabs are left
        /// visible by InitializeComponents.
        /// </summary>
        private Infragistics.Win.UltraWinTabControl.UltraTabControl _ultraTab;
        /// <summary>
        /// Each tab page control below is the container that an UltraTab in _ultraTab displays when
        /// that tab is selected. The pairing is made by setting UltraTab.TabPage in
        /// InitializeComponents.
        /// </summary>
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl _tabPageDatabase;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl _tabPageConnection;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl _tabPageOthers;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl _tabPageSettings;
        private Infragistics.Win.UltraWinEditors.UltraComboEditor _cmbExcep;
        private System.Windows.Forms.Label _lblExcep;
        private System.Windows.Forms.Label _lblLang;
        private System.Windows.Forms.Label _lblCnServer;
        private System.Windows.Forms.Label _lblPortNumber;
        private System.Windows.Forms.Label _lblTransport;
        private System.Windows.Forms.Label _lblSPN;
        private System.Windows.Forms.Label _lblIPServer;
        private System.Windows.Forms.Label _lblPortSys;
        private System.Windows.Forms.Label _lblSession;
        private System.Windows.Forms.Label _label3;
        private System.Windows.Forms.Label _label2;
        private System.Windows.Forms.Label _label1;
        private System.Windows.Forms.Label _label6;
        private System.Windows.Forms.Label _label5;
        private System.Windows.Forms.Label _label8;
        private System.Windows.Forms.Label _label7;
        private System.Windows.Forms.Label _label9;
        private System.Windows.Forms.Label _label10;
        private System.Windows.Forms.Label _label11;
        private System.Windows.Forms.Label _label12;
        private System.Windows.Forms.Label _label13;
        private System.Windows.Forms.Label _llblDatabase;
        private System.Windows.Forms.Label _lblPictures;
        private System.Windows.Forms.Label _lblReceipts;
        private System.Windows.Forms.Label _lblLabels;
        private System.Windows.Forms.Label _lblPassword;
        private System.Windows.Forms.Label _lblConnectionTimeout;
        private System.Windows.Forms.Label _lblUser;
        private System.Windows.Forms.Label _lblDbServer;
        /// <summary>
        /// Configured as read-only and invisible on the Others page. The language that is actually
        /// saved comes from _cmbLanguage, not from this combo.
        /// </summary>
        private Infragistics.Win.UltraWinEditors.UltraComboEditor _cmbLang;
        private Infragistics.Win.Misc.UltraButton _cmdTest2;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor _txtCnServer;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor _txtSPN;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor _txtIPServer;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor _txtStoreLogo;
        private Infragistics.Win.UltraWinEditors.UltraNumericEditor _numPortNumber;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl _tabPageServer;
        private Infragistics.Win.UltraWinEditors.UltraComboEditor _cmbTransport;
        /// <summary>
        /// Language picker on the Settings panel. BindLanguageAsync fills it with culture names,
        /// and Save and Close stores its Value as Settings.Culture.
        /// </summary>
        private Infragistics.Win.UltraWinEditors.UltraComboEditor _cmbLanguage;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor _chkTcp;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor _chkLocal;
        private Infragistics.Win.UltraWinEditors.UltraNumericEditor _numPortTcp;
        private Infragistics.Win.UltraWinEditors.UltraNumericEditor _numPortLocal;
        private Infragistics.Win.UltraWinEditors.UltraNumericEditor _numPortSys;
        private Infragistics.Win.UltraWinEditors.UltraNumericEditor _numSession;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl _tabPageTemplate;
        private Infragistics.Win.Misc.UltraGroupBox _ultraGroupBox2;
        private System.Windows.Forms.Label _lblFPReports;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor _txtPOrder;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor _txtPOReceive;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor _txtAccStatment;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor _txtTranReceive;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor _txtInvTrans;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl _tabPagePath;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl _tabPageEdc;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl _tabPageHqClient;
        private Infragistics.Win.Misc.UltraGroupBox _ultraGroupBox3;
        private Infragistics.Win.Misc.UltraGroupBox _ultraGroupBox4;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor _txtPictures;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor _txtReceipts;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor _txtLabel;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor _txtOffServer;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor _txtOffPwd;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor _txtOffUname;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor _txtOffDb;
        private Infragistics.Win.Misc.UltraButton _btnTestDbConnection;
        private Infragistics.Win.Misc.UltraButton _cmdSecurrity;
        private Infragistics.Win.Misc.UltraGroupBox _ultraGroupBox5;
        /// <summary>
        /// _optSqlAuth and _optWinAuth are the primary database radio buttons. They are bound
        /// one-way from the Database flags, and their Click handlers write the flags back.
        /// </summary>
        private System.Windows.Forms.RadioButton _optSqlAuth;
        private System.Windows.Forms.RadioButton _optWinAuth;
        /// <summary>
        /// These two radio buttons belong to the EDC group box. No handler or binding is attached
        /// to them in this class.
        /// </summary>
        private System.Windows.Forms.RadioButton _rdbSqlAuth;
        private System.Windows.Forms.RadioButton _rdbWinAuth;
        /// <summary>
        /// Test button of the primary database group. Its click handler disables it and changes its
        /// caption while the test runs.
        /// </summary>
        private Infragistics.Win.Misc.UltraButton _buttonTestDbConnection;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor _txtDatabase;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor _txtPassword;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor _txtConnectionTimeout;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor _txtUser;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor _txtDbServer;
        /// <summary>
        /// Owns the ribbon, the application menu and the two root tools. It is created with the
        /// container passed to Initialize.
        /// </summary>
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsManager _ultraToolbarsManager1;
        /// <summary>
        /// Fill-docked panel whose client area holds _ultraTab. It takes whatever space the four
        /// toolbar dock areas leave.
        /// </summary>
        private Infragistics.Win.Misc.UltraPanel _frmSetup_Fill_Panel;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _frmSetup_Toolbars_Dock_Area_Left;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _frmSetup_Toolbars_Dock_Area_Right;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _frmSetup_Toolbars_Dock_Area_Bottom;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _frmSetup_Toolbars_Dock_Area_Top;
        private Infragistics.Win.UltraWinEditors.UltraNumericEditor _txtOffTimeout;
        private Infragistics.Win.UltraWinEditors.UltraNumericEditor _txtRegNumber;
        /// <summary>
        /// SMTP port editor. Its MaxValue is capped at 65535, and its Value is read through
        /// Convert.ToInt32, so an empty value becomes 0.
        /// </summary>
        private Infragistics.Win.UltraWinEditors.UltraNumericEditor _txtSmtpPort;
        private System.Windows.Forms.Panel _panel1;
        private System.Windows.Forms.Panel _panel2;
        private System.Windows.Forms.Panel _panel3;
        private System.Windows.Forms.Panel _panel4;
        private System.Windows.Forms.Panel _panel5;
        private System.Windows.Forms.Panel _panel6;
        private System.Windows.Forms.Panel _panel7;
        private System.Windows.Forms.Panel _panel8;
        private System.Windows.Forms.Panel _panel9;
        private System.Windows.Forms.Panel _panel10;
        private System.Windows.Forms.Panel _panel11;
        /// <summary>
        /// Fill-docked content of the Settings tab, holding the language combo and its label.
        /// </summary>
        private System.Windows.Forms.Panel _panelSettings;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl _tabPagePosLayouts;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl _tabPageSmtp;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor _txtMainLayout;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor _txtPanelsFolder;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor _txtLayoutFolder;
        private Infragistics.Win.Misc.UltraLabel _ultraLabel2;
        private Infragistics.Win.Misc.UltraLabel _ultraLabel1;
        private Infragistics.Win.Misc.UltraLabel _lblLayoutFolder;
        private Infragistics.Win.Misc.UltraLabel _lblSmtpEmailFrom;
        private Infragistics.Win.Misc.UltraLabel _lblSmtpPassword;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor _txtSmtpPassword;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor _txtSmtpEmailFrom;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor _txtEmailSub;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor _txtEmailTo;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor _txtSmtpHost;
        private Infragistics.Win.Misc.UltraLabel _lblEmailSub;
        private Infragistics.Win.Misc.UltraLabel _lblEmailTo;
        private Infragistics.Win.Misc.UltraLabel _lblSmtpHost;
        private Infragistics.Win.Misc.UltraLabel _lblSmtpPort;
        private Infragistics.Win.Misc.UltraLabel _ultraLabel3;
        /// <summary>
        /// SMTP authentication combo whose item values are SmtpAuthentication members. AddBindings
        /// fills it, and its Value is cast back to SmtpAuthentication by the SMTP handlers.
        /// </summary>
        private Infragistics.Win.UltraWinEditors.UltraComboEditor _cmbAuth;
        private Infragistics.Win.Misc.UltraGroupBox _ultraGroupBox6;
        private Infragistics.Win.Misc.UltraButton _btnTestMail;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor _txtSmtpUserName;
        private Infragistics.Win.Misc.UltraLabel _lblSmtpUserName;
        private Infragistics.Win.Misc.UltraLabel _lblPic;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor _txtPicture;
        private System.Windows.Forms.Label _lblReports;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor _txtReports;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor _txtActiveReport;
        private Infragistics.Win.Misc.UltraLabel _lblActiveReport;
        /// <summary>
        /// Each Appearance is given to exactly one group box, editor button or toolbar tool, mostly
        /// to carry an image such as the lookup, delete or save icons.
        /// </summary>
        private Infragistics.Win.Appearance _appearance1;
        private Infragistics.Win.Appearance _appearance2;
        private Infragistics.Win.Appearance _appearance3;
        private Infragistics.Win.Appearance _appearance4;
        private Infragistics.Win.Appearance _appearance5;
        private Infragistics.Win.Appearance _appearance6;
        private Infragistics.Win.Appearance _appearance7;
        private Infragistics.Win.Appearance _appearance8;
        private Infragistics.Win.Appearance _appearance9;
        private Infragistics.Win.Appearance _appearance10;
        private Infragistics.Win.Appearance _appearance11;
        private Infragistics.Win.Appearance _appearance12;
        private Infragistics.Win.Appearance _appearance13;
        private Infragistics.Win.Appearance _appearance14;
        private Infragistics.Win.Appearance _appearance15;
        private Infragistics.Win.Appearance _appearance16;
        private Infragistics.Win.Appearance _appearance17;
        private Infragistics.Win.Appearance _appearance18;
        private Infragistics.Win.Appearance _appearance19;
        private Infragistics.Win.Appearance _appearance20;
        private Infragistics.Win.Appearance _appearance21;
        private Infragistics.Win.Appearance _appearance22;
        private Infragistics.Win.Appearance _appearance23;
        private Infragistics.Win.Appearance _appearance24;
        /// <summary>
        /// Editor buttons 1 to 12 are single lookup buttons on path and template editors. Buttons
        /// 13 to 18 come in Delete and Add pairs on the three layout editors.
        /// </summary>
        private Infragistics.Win.UltraWinEditors.EditorButton _editorButton1;
        private Infragistics.Win.UltraWinEditors.EditorButton _editorButton2;
        private Infragistics.Win.UltraWinEditors.EditorButton _editorButton3;
        private Infragistics.Win.UltraWinEditors.EditorButton _editorButton4;
        private Infragistics.Win.UltraWinEditors.EditorButton _editorButton5;
        private Infragistics.Win.UltraWinEditors.EditorButton _editorButton6;
        private Infragistics.Win.UltraWinEditors.EditorButton _editorButton7;
        private Infragistics.Win.UltraWinEditors.EditorButton _editorButton8;
        private Infragistics.Win.UltraWinEditors.EditorButton _editorButton9;
        private Infragistics.Win.UltraWinEditors.EditorButton _editorButton10;
        private Infragistics.Win.UltraWinEditors.EditorButton _editorButton11;
        private Infragistics.Win.UltraWinEditors.EditorButton _editorButton12;
        private Infragistics.Win.UltraWinEditors.EditorButton _editorButton13;
        private Infragistics.Win.UltraWinEditors.EditorButton _editorButton14;
        private Infragistics.Win.UltraWinEditors.EditorButton _editorButton15;
        private Infragistics.Win.UltraWinEditors.EditorButton _editorButton16;
        private Infragistics.Win.UltraWinEditors.EditorButton _editorButton17;
        private Infragistics.Win.UltraWinEditors.EditorButton _editorButton18;
        /// <summary>
        /// Tab descriptors for _ultraTab. Each one has a Key, a caption and the page it shows;
        /// their order in Tabs.AddRange decides the display order.
        /// </summary>
        private Infragistics.Win.UltraWinTabControl.UltraTab _tabDatabase;
        private Infragistics.Win.UltraWinTabControl.UltraTab _tabPath;
        private Infragistics.Win.UltraWinTabControl.UltraTab _tabTemplate;
        private Infragistics.Win.UltraWinTabControl.UltraTab _tabEdc;
        private Infragistics.Win.UltraWinTabControl.UltraTab _tabHqClient;
        private Infragistics.Win.UltraWinTabControl.UltraTab _tabConnection;
        private Infragistics.Win.UltraWinTabControl.UltraTab _tabServer;
        private Infragistics.Win.UltraWinTabControl.UltraTab _tabOthers;
        private Infragistics.Win.UltraWinTabControl.UltraTab _tabPosLayouts;
        private Infragistics.Win.UltraWinTabControl.UltraTab _tabSmtp;
        private Infragistics.Win.UltraWinTabControl.UltraTab _tabSettings;
        /// <summary>
        /// _buttonTool1, 3, 5 and 6 are instance tools placed in the ribbon groups and the
        /// application menu. They share their key with _buttonSaveAndClose or _buttonExit, the root
        /// tools that carry the caption, the images and the ToolClick handlers.
        /// </summary>
        private Infragistics.Win.UltraWinToolbars.ButtonTool _buttonTool1;
        private Infragistics.Win.UltraWinToolbars.ButtonTool _buttonSaveAndClose;
        private Infragistics.Win.UltraWinToolbars.ButtonTool _buttonTool3;
        private Infragistics.Win.UltraWinToolbars.ButtonTool _buttonExit;
        private Infragistics.Win.UltraWinToolbars.ButtonTool _buttonTool5;
        private Infragistics.Win.UltraWinToolbars.ButtonTool _buttonTool6;
        private Infragistics.Win.UltraWinToolbars.RibbonTab _ribbonTab1;
        private Infragistics.Win.UltraWinToolbars.RibbonGroup _ribbonGroup1;
        private Infragistics.Win.UltraWinToolbars.RibbonGroup _ribbonGroup2;
        /// <summary>
        /// Shared controls page of _ultraTab. Controls placed on it would appear on every tab, and
        /// none are added here.
        /// </summary>
        private Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage _tabPageShared;
        /// <summary>
        /// Set by CreateComponents. The save and close handlers use it to close the dialog.
        /// </summary>
        private ConfigurationForm _form;
        /// <summary>
        /// One folder dialog reused by the three path editors. Each handler resets its Description
        /// and SelectedPath before showing it.
        /// </summary>
        private System.Windows.Forms.FolderBrowserDialog folderBrowser;
        /// <summary>
        /// Stays null until AddBindings runs after the form loads. Save and Close writes the edited
        /// path, SMTP and culture values into it before passing it to SaveAsync.
        /// </summary>
        private AdminConfig _config;
        private Infragistics.Win.Misc.UltraLabel lblReqSecureConnection;
        /// <summary>
        /// Mirrors Smtp.RequireSecureConnection. It is read both when saving and when building the
        /// test mail settings.
        /// </summary>
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkReqSecureConnection;

        /// <summary>
        /// Stores the two dependencies only. No control exists until Initialize is called.
        /// </summary>
        public ConfigurationFormViewManager(ConfigurationFormController controller, ISmtpClientHelper smtpClientHelper)
        {
            _controller = controller;
            _smtpClientHelper = smtpClientHelper;
        }

        /// <summary>
        /// Must be called once before the form is shown, since the form's Load event is subscribed
        /// here.
        /// </summary>
        public void Initialize(ConfigurationForm form, IContainer container)
        {
            // Runs first because the two later steps set properties on the control fields this
            // call creates.
            CreateComponents(form, container);
            // Adds the fill panel and the dock areas to the form and hooks Load. OnFormLoad
            // therefore runs only when the form is actually shown.
            DefineFormParameters(form);
            // Configures, nests and positions every control inside layout suspension, so the whole
            // tree is laid out once at the end.
            InitializeComponents(form);
        }

        /// <summary>
        /// Runs on the form's Load event. The await keeps AddBindings from running until the
        /// controller has finished loading, so the bindings read the loaded Config rather than an
        /// empty one.
        /// </summary>
        private async void OnFormLoad(object sender, EventArgs e)
        {
            await _controller.OnFormLoadedAsync();
            // Binds and fills the editors from the Config that OnFormLoadedAsync prepared.
            AddBindings();
        }

        /// <summary>
        /// Writes both database flags by hand because the radio buttons are bound with
        /// DataSourceUpdateMode.Never, so a user click is not pushed to the config automatically.
        /// Setting the opposite flag to false keeps exactly one authentication mode set in the
        /// config.
        /// </summary>
        private void OnWinAuthClick(object sender, EventArgs e)
        {
            _controller.Config.Database.IsWinAuth = true;
            _controller.Config.Database.IsSqlAuth = false;
            // By the time Click fires, the radio button's Checked state has already changed, so
            // the refresh sees the new choice.
            UpdateUsernamePasswordVisibility();
        }

        /// <summary>
        /// Mirror of OnWinAuthClick for SQL Server authentication. It sets IsSqlAuth and clears
        /// IsWinAuth for the same binding reason.
        /// </summary>
        private void OnSqlAuthClick(object sender, EventArgs e)
        {
            _controller.Config.Database.IsWinAuth = false;
            _controller.Config.Database.IsSqlAuth = true;
            UpdateUsernamePasswordVisibility();
        }

        /// <summary>
        /// Enables the user name, password and timeout editors only when Windows authentication is
        /// not checked. It toggles Enabled, not Visible, and reads the radio button rather than the
        /// config, so it reflects exactly what the user sees.
        /// </summary>
        private void UpdateUsernamePasswordVisibility()
        {
            _txtUser.Enabled = !_optWinAuth.Checked;
            _txtPassword.Enabled = !_optWinAuth.Checked;
            _txtConnectionTimeout.Enabled = !_optWinAuth.Checked;
        }

        /// <summary>
        /// Asks the controller whether the current user may change the configuration. A first tuple
        /// item of 0 means no permission: the user is told, and false is returned. Any other value
        /// lets the caller continue, so both the connection test and Save and Close stop early on
        /// false.
        /// </summary>
        private async Task<bool> ValidateRoleMember()
        {
            var role = await _controller.ValidateRoleMember();

            if (role.Item1 == 0)
            {
                // The second tuple item is formatted into the insufficient-privileges text. For a
                // result of (0, x) the message shows x where the resource text places {0}.
                MessageBox.Show(string.Format(CentralResource.MSG_INSUFFICIENT_PRIVILEGES, role.Item2));
                return false;
            }
            return true;
        }

        /// <summary>
        /// Tests the primary database settings as they are currently bound into the config. It
        /// first passes the role check, then disables the button during the await, then maps the
        /// returned MeldadexConnectionStatus to a message and icon. Exceptions are turned into
        /// error dialogs, and the finally block restores the button in every case.
        /// </summary>
        private async void OnTestDbConnectionClick(object sender, EventArgs e)
        {
            try
            {
                // Returning here still runs the finally block, which only resets the button text
                // and state to the values it already had.
                if (!await ValidateRoleMember())
                    return;

                // Disabling the button during the await prevents a second test from starting while
                // the first one is still running.
                _buttonTestDbConnection.Enabled = false;
                _buttonTestDbConnection.Text = CentralResource.TestDatabaseConnectionPleaseWait;

                // The controller performs the actual connection attempt, using the values the
                // two-way bindings have already written into Config.
                var result = await _controller.TestDbConnectionAsync();

                // Restored here so the button is usable while the result dialog is open. The
                // finally block repeats this for the paths that throw.
                _buttonTestDbConnection.Enabled = true;
                _buttonTestDbConnection.Text = CentralResource.TestDatabaseConnection;

                // Defaults used when the status matches none of the three cases below: the box
                // shows the literal text ERROR with the error icon.
                string strMsg = "ERROR";
                var icon = MessageBoxIcon.Error;

                // Success gives an information icon, EmptyDb a warning, and Errors the
                // invalid-connection text. Any other status keeps the defaults above.
                switch (result)
                {
                    case MeldadexConnectionStatus.Success:
                        icon = MessageBoxIcon.Information;
                        strMsg = CentralResource.ConnectionSuccess;
                        break;
                    case MeldadexConnectionStatus.EmptyDb:
                        icon = MessageBoxIcon.Warning;
                        strMsg = CentralResource.ConnectionErrorDbEmpty;
                        break;
                    case MeldadexConnectionStatus.Errors:
                        icon = MessageBoxIcon.Error;
                        strMsg = CentralResource.ConnectionErrorInvalid;
                        break;
                }
                // Shown only after the button has been restored, with the administrator caption as
                // the title.
                MessageBox.Show(strMsg, CentralResource.RMHCENTRALADMINISTRATOR, MessageBoxButtons.OK, icon,(MessageBoxDefaultButton.Button1));
            }
            catch (SqlException ex)
            {
                // SQL Server errors are reported with the generic service message rather than the
                // exception text.
                Dialog.HandleError(AppResource.MSG_SQLSERVICE_CLOSE);
            }
            catch (InvalidOperationException ex)
            {
                // An InvalidOperationException is reported with the same invalid-connection text
                // that the Errors status uses.
                Dialog.HandleError(CentralResource.ConnectionErrorInvalid);
            }
            catch (Exception ex)
            {
                // Any other exception shows its own message. This clause must stay after the two
                // specific ones, since it would catch them too.
                Dialog.HandleError(ex.Message);
            }
            finally
            {
                // Runs on success, on an early return and after any handled exception, so the
                // button never stays disabled or shows the wait caption.
                _buttonTestDbConnection.Enabled = true;
                _buttonTestDbConnection.Text = CentralResource.TestDatabaseConnection;
            }
        }

        /// <summary>
        /// Saves and closes in four steps: the role check, copying the unbound editors into
        /// _config, SaveAsync, and closing the form. Database fields are not copied here because
        /// their bindings already push each edit into the config, and the radio flags are set by
        /// the click handlers. Any exception leaves the form open with its edits intact.
        /// </summary>
        private async void OnButtonSaveAndCloseClick(object sender, ToolClickEventArgs toolClickEventArgs)
        {
            try
            {
                // A failed role check leaves the form open and saves nothing.
                if (!await ValidateRoleMember())
                    return;

                // Path values are stored exactly as typed, without trimming, unlike the SMTP
                // values below.
                _config.Path.Pictures = _txtPictures.Text;
                _config.Path.Reports = _txtReports.Text;
                _config.Path.ActiveReports = _txtActiveReport.Text;
                // SMTP strings are trimmed before storing. A host typed as " mail.example.com " is
                // saved as "mail.example.com".
                _config.Smtp.SmtpHost = _txtSmtpHost.Text.Trim();
                // Convert.ToInt32 of a null editor value returns 0, so an empty port field is
                // saved as port 0.
                _config.Smtp.SmtpPort = Convert.ToInt32(_txtSmtpPort.Value);
                _config.Smtp.UserName = _txtSmtpUserName.Text.Trim();
                _config.Smtp.EmailSubject = _txtEmailSub.Text.Trim();
                _config.Smtp.EmailFrom = _txtSmtpEmailFrom.Text.Trim();
                _config.Smtp.Password = _txtSmtpPassword.Text.Trim();
                // The combo value is a boxed SmtpAuthentication, and Convert.ToInt32 stores its
                // underlying integer.
                _config.Smtp.SmtpAuth = Convert.ToInt32(_cmbAuth.Value);
                _config.Smtp.RequireSecureConnection = chkReqSecureConnection.Checked;
                // Convert.ToString of a null value returns an empty string, so the culture is
                // never stored as null.
                _config.Settings.Culture = Convert.ToString(_cmbLanguage.Value);

                // Awaited before closing, so a failed save throws into the catch clauses below and
                // the form stays open.
                await _controller.SaveAsync(_config);
                // Reached only after SaveAsync has completed without throwing.
                _form.Close();
            }
            catch (SqlException ex)
            {
                // SQL Server errors during the save are shown with the generic service message.
                Dialog.HandleError(AppResource.MSG_SQLSERVICE_CLOSE);
            }
            catch(InvalidOperationException ex)
            {
                // An InvalidOperationException during the save is shown with the
                // invalid-connection text.
                Dialog.HandleError(CentralResource.ConnectionErrorInvalid);
            }
            catch (Exception ex)
            {
                // Any other failure shows its own message, for example a NullReferenceException if
                // Save and Close runs before AddBindings has set _config.
                Dialog.HandleError(ex.Message);
            }
        }

        /// <summary>
        /// Closes without calling SaveAsync. Edits already pushed into the controller's Config by
        /// the two-way database bindings and the radio click handlers are not reverted here.
        /// </summary>
        private void OnCloseButtonClick(object sender, ToolClickEventArgs e)
        {
            _form.Close();
        }

        /// <summary>
        /// Prepares the loaded configuration for editing. It fills the authentication combo,
        /// replaces missing Path, Smtp and Settings sections with new defaults, and binds the
        /// database editors to the config. It then copies path and SMTP values into their editors,
        /// filling in default folders, and fills the language list before selecting the saved
        /// culture.
        /// </summary>
        private void AddBindings()
        {
            _cmbAuth.Items.Clear();
            // The combo is given a single Custom item, so Custom is the only authentication mode
            // the user can pick.
            _cmbAuth.Items.AddRange(new ValueListItem[]
            {
                new ValueListItem(SmtpAuthentication.Custom, AppResource.REPORT_GRP_CUSTOM),
            });

            _cmbAuth.Value = SmtpAuthentication.Custom;

            // From here on, the view edits the configuration object held by the controller, and
            // Save and Close passes it back to SaveAsync.
            _config = _controller.Config;

            // Missing sections get new default objects, so the property reads below and the copies
            // in Save and Close never dereference null. Database gets no such default, and the
            // binding paths below reach into it.
            if (_config.Path == null)
                _config.Path = new AdminConfigFilePath();

            if (_config.Smtp == null)
                _config.Smtp = new AdminConfigSmtp();

            if (_config.Settings == null)
                _config.Settings = new AdminSettings();

            // The nested path "Database.ServerName" is resolved on _config. With
            // OnPropertyChanged, each keystroke is written to the config immediately, which is why
            // Save and Close does not copy these fields.
            _txtDbServer.DataBindings.Add("Text", _config, "Database.ServerName", true, DataSourceUpdateMode.OnPropertyChanged);
            _txtDatabase.DataBindings.Add("Text", _config, "Database.DatabaseName", true, DataSourceUpdateMode.OnPropertyChanged);
            // Never means the radio button shows the config flag but never writes it back.
            // OnWinAuthClick and OnSqlAuthClick do that instead.
            _optWinAuth.DataBindings.Add("Checked", _config, "Database.IsWinAuth", true, DataSourceUpdateMode.Never);
            _optSqlAuth.DataBindings.Add("Checked", _config, "Database.IsSqlAuth", true, DataSourceUpdateMode.Never);
            _txtUser.DataBindings.Add("Text", _config, "Database.Username", true, DataSourceUpdateMode.OnPropertyChanged);
            _txtPassword.DataBindings.Add("Text", _config, "Database.Password", true, DataSourceUpdateMode.OnPropertyChanged);
            // The timeout is bound as the editor's Text with formatting enabled, so the binding
            // converts between the text and the type of Timeout.
            _txtConnectionTimeout.DataBindings.Add("Text", _config, "Database.Timeout", true, DataSourceUpdateMode.OnPropertyChanged);
            // Called after the bindings have set the radio buttons, so the enabled state of the
            // credential editors matches the loaded authentication mode.
            UpdateUsernamePasswordVisibility();

            // An empty or null saved folder falls back to a folder under the application base
            // directory. For a base directory of C:\App\ the editor shows C:\App\Pictures, and
            // Save and Close then stores that default.
            if (!string.IsNullOrEmpty(_config.Path.Pictures))
                _txtPictures.Text = _config.Path.Pictures;
            else
                _txtPictures.Text = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Pictures");

            // Same fallback for reports. With a base directory of C:\App\ the editor shows
            // C:\App\Reports.
            if (!string.IsNullOrEmpty(_config.Path.Reports))
                _txtReports.Text = _config.Path.Reports;
            else
                _txtReports.Text = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Reports");

            // Same fallback for ActiveReports. With a base directory of C:\App\ the editor shows
            // C:\App\ActiveReports.
            if (!string.IsNullOrEmpty(_config.Path.ActiveReports))
                _txtActiveReport.Text = _config.Path.ActiveReports;
            else
                _txtActiveReport.Text = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ActiveReports");

            // SMTP text fields are set only when a value was saved. Otherwise they keep their
            // initial empty text, and the subject editor shows its NullText placeholder.
            if (!string.IsNullOrEmpty(_config.Smtp.SmtpHost))
                _txtSmtpHost.Text = _config.Smtp.SmtpHost;

            // Assigned unconditionally, so an unset port shows 0. The test mail handler then
            // reports 0 as a missing port.
            _txtSmtpPort.Value = _config.Smtp.SmtpPort;

            if (!string.IsNullOrEmpty(_config.Smtp.UserName))
                _txtSmtpUserName.Text = _config.Smtp.UserName;

            if (!string.IsNullOrEmpty(_config.Smtp.EmailSubject))
                _txtEmailSub.Text = _config.Smtp.EmailSubject;

            if (!string.IsNullOrEmpty(_config.Smtp.EmailFrom))
                _txtSmtpEmailFrom.Text = _config.Smtp.EmailFrom;

            if (!string.IsNullOrEmpty(_config.Smtp.Password))
                _txtSmtpPassword.Text = _config.Smtp.Password;

            // Always shows Custom, whatever integer Smtp.SmtpAuth holds, because Custom is the
            // only item in the list.
            _cmbAuth.Value = SmtpAuthentication.Custom;

            // Copies the saved flag so the check box and the config agree before any edit.
            if (_config.Smtp.RequireSecureConnection)
                chkReqSecureConnection.Checked = true;
            else
                chkReqSecureConnection.Checked = false;

            // Fills the language list and selects en-US. This has to happen first, so that the
            // saved culture set next can match an item that already exists.
            BindLanguageAsync();
            // An empty or null saved culture leaves the en-US default selected.
            if (!string.IsNullOrEmpty(_config.Settings.Culture))
                _cmbLanguage.Value = _config.Settings.Culture;
        }

        /// <summary>
        /// Runs synchronously on the calling thread. It adds one item per culture returned by
        /// GetCultures(AllCultures), with the culture name as the value and "DisplayName - Name" as
        /// the text, for example "... - fr-FR". It also fills a most-recently-used list with the
        /// six names in strLangArray, sorts the items, and selects en-US.
        /// </summary>
        private void BindLanguageAsync()
        {
            CultureInfo[] cultures = CultureInfo.GetCultures(CultureTypes.AllCultures);
            this._cmbLanguage.HasMRUList = true;
            // Seven slots are made for the MRU list. Because culture names are unique and only the
            // six names in strLangArray are written, at most six slots are filled, in the order
            // GetCultures returns them rather than the array's order.
            object[] mRUList = new object[7];
            var strLangArray = new string[] { "en-US", "es-ES", "fr-FR", "de-DE", "ar-AE", "ru-RU" };
            this._cmbLanguage.MRUList = mRUList;
            int i = 0;
            foreach (CultureInfo cultureInfo in cultures)
            {
                // A listed culture is put in the MRU list and also added as a normal item below,
                // so it appears in both places.
                if (strLangArray.Contains(cultureInfo.Name))
                {
                    mRUList[i] = cultureInfo.Name;
                    i++;
                }
                this._cmbLanguage.Items.Add(cultureInfo.Name, cultureInfo.DisplayName + " - " + cultureInfo.Name);
            }
            // Sorting is applied after all items have been added, so the order does not depend on
            // the order GetCultures returns them.
            this._cmbLanguage.SortStyle = ValueListSortStyle.Ascending;
            // en-US is the default selection. AddBindings replaces it only when a culture was
            // saved.
            this._cmbLanguage.Value = "en-US";
        }

        /// <summary>
        /// Instantiates every control, appearance, editor button, tab and tool and stores the form.
        /// No properties are set here, so the later steps can refer to any control regardless of
        /// nesting order.
        /// </summary>
        private void CreateComponents(ConfigurationForm form, IContainer container)
        {
            _form = form;
            this._appearance1 = new Infragistics.Win.Appearance();
            this._appearance2 = new Infragistics.Win.Appearance();
            this._editorButton1 = new Infragistics.Win.UltraWinEditors.EditorButton();
            this._appearance3 = new Infragistics.Win.Appearance();
            this._editorButton2 = new Infragistics.Win.UltraWinEditors.EditorButton();
            this._appearance4 = new Infragistics.Win.Appearance();
            this._editorButton3 = new Infragistics.Win.UltraWinEditors.EditorButton();
            this._appearance5 = new Infragistics.Win.Appearance();
            this._editorButton4 = new Infragistics.Win.UltraWinEditors.EditorButton();
            this._appearance6 = new Infragistics.Win.Appearance();
            this._editorButton5 = new Infragistics.Win.UltraWinEditors.EditorButton();
            this._appearance7 = new Infragistics.Win.Appearance();
            this._editorButton6 = new Infragistics.Win.UltraWinEditors.EditorButton();
            this._appearance8 = new Infragistics.Win.Appearance();
            this._editorButton7 = new Infragistics.Win.UltraWinEditors.EditorButton();
            this._appearance9 = new Infragistics.Win.Appearance();
            this._editorButton8 = new Infragistics.Win.UltraWinEditors.EditorButton();
            this._appearance10 = new Infragistics.Win.Appearance();
            this._editorButton9 = new Infragistics.Win.UltraWinEditors.EditorButton();
            this._appearance11 = new Infragistics.Win.Appearance();
            this._editorButton10 = new Infragistics.Win.UltraWinEditors.EditorButton();
            this._appearance12 = new Infragistics.Win.Appearance();
            this._editorButton11 = new Infragistics.Win.UltraWinEditors.EditorButton();
            this._appearance13 = new Infragistics.Win.Appearance();
            this._editorButton12 = new Infragistics.Win.UltraWinEditors.EditorButton();
            this._appearance14 = new Infragistics.Win.Appearance();
            // Editor buttons 13 to 18 are constructed with the keys Delete and Add.
            // InitializeComponents sets the same keys again and pairs them on the three layout
            // editors.
            this._editorButton13 = new Infragistics.Win.UltraWinEditors.EditorButton("Delete");
            this._appearance15 = new Infragistics.Win.Appearance();
            this._editorButton14 = new Infragistics.Win.UltraWinEditors.EditorButton("Add");
            this._appearance16 = new Infragistics.Win.Appearance();
            this._editorButton15 = new Infragistics.Win.UltraWinEditors.EditorButton("Delete");
            this._appearance17 = new Infragistics.Win.Appearance();
            this._editorButton16 = new Infragistics.Win.UltraWinEditors.EditorButton("Add");
            this._appearance18 = new Infragistics.Win.Appearance();
            this._editorButton17 = new Infragistics.Win.UltraWinEditors.EditorButton("Delete");
            this._appearance19 = new Infragistics.Win.Appearance();
            this._editorButton18 = new Infragistics.Win.UltraWinEditors.EditorButton("Add");
            this._appearance20 = new Infragistics.Win.Appearance();
            this._tabDatabase = new Infragistics.Win.UltraWinTabControl.UltraTab();
            this._tabPath = new Infragistics.Win.UltraWinTabControl.UltraTab();
            this._tabTemplate = new Infragistics.Win.UltraWinTabControl.UltraTab();
            this._tabEdc = new Infragistics.Win.UltraWinTabControl.UltraTab();
            this._tabHqClient = new Infragistics.Win.UltraWinTabControl.UltraTab();
            this._tabConnection = new Infragistics.Win.UltraWinTabControl.UltraTab();
            this._tabServer = new Infragistics.Win.UltraWinTabControl.UltraTab();
            this._tabOthers = new Infragistics.Win.UltraWinTabControl.UltraTab();
            this._tabPosLayouts = new Infragistics.Win.UltraWinTabControl.UltraTab();
            this._tabSmtp = new Infragistics.Win.UltraWinTabControl.UltraTab();
            this._tabSettings = new Infragistics.Win.UltraWinTabControl.UltraTab();
            // Tools made with the key "Save And Close" or "Exit" are instances of the root tools
            // _buttonSaveAndClose and _buttonExit. They take their caption, images and click
            // handler from those roots through the shared key.
            this._buttonTool5 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Save And Close");
            this._buttonTool6 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Exit");
            this._ribbonTab1 = new Infragistics.Win.UltraWinToolbars.RibbonTab("ribbon1");
            this._ribbonGroup1 = new Infragistics.Win.UltraWinToolbars.RibbonGroup("ribbonGroup1");
            this._buttonTool1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Save And Close");
            this._ribbonGroup2 = new Infragistics.Win.UltraWinToolbars.RibbonGroup("ribbonGroup2");
            this._buttonTool3 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Exit");
            this._buttonSaveAndClose = new Infragistics.Win.UltraWinToolbars.ButtonTool("Save And Close");
            this._appearance21 = new Infragistics.Win.Appearance();
            this._appearance22 = new Infragistics.Win.Appearance();
            this._buttonExit = new Infragistics.Win.UltraWinToolbars.ButtonTool("Exit");
            this._appearance23 = new Infragistics.Win.Appearance();
            this._appearance24 = new Infragistics.Win.Appearance();
            this._tabPageDatabase = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this._panel3 = new System.Windows.Forms.Panel();
            this._ultraGroupBox5 = new Infragistics.Win.Misc.UltraGroupBox();
            this._cmdSecurrity = new Infragistics.Win.Misc.UltraButton();
            this._optSqlAuth = new System.Windows.Forms.RadioButton();
            this._optWinAuth = new System.Windows.Forms.RadioButton();
            this._buttonTestDbConnection = new Infragistics.Win.Misc.UltraButton();
            this._llblDatabase = new System.Windows.Forms.Label();
            this._txtDatabase = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this._lblPassword = new System.Windows.Forms.Label();
            this._txtPassword = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this._lblConnectionTimeout = new System.Windows.Forms.Label();
            this._txtConnectionTimeout = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this._lblUser = new System.Windows.Forms.Label();
            this._txtUser = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this._lblDbServer = new System.Windows.Forms.Label();
            this._txtDbServer = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this._panel4 = new System.Windows.Forms.Panel();
            this._txtPicture = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this._lblPic = new Infragistics.Win.Misc.UltraLabel();
            this._txtRegNumber = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            this._txtStoreLogo = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this._cmbLanguage = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
            this._label3 = new System.Windows.Forms.Label();
            this._label2 = new System.Windows.Forms.Label();
            this._label1 = new System.Windows.Forms.Label();
            this._tabPagePath = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this._panel5 = new System.Windows.Forms.Panel();
            this._ultraGroupBox3 = new Infragistics.Win.Misc.UltraGroupBox();
            this._txtActiveReport = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this._lblActiveReport = new Infragistics.Win.Misc.UltraLabel();
            this._lblReports = new System.Windows.Forms.Label();
            this._txtReports = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this._lblPictures = new System.Windows.Forms.Label();
            this._txtPictures = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this._lblReceipts = new System.Windows.Forms.Label();
            this._txtReceipts = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this._lblLabels = new System.Windows.Forms.Label();
            this._txtLabel = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this._tabPageTemplate = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this._panel6 = new System.Windows.Forms.Panel();
            this._ultraGroupBox2 = new Infragistics.Win.Misc.UltraGroupBox();
            this._label8 = new System.Windows.Forms.Label();
            this._txtAccStatment = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this._label7 = new System.Windows.Forms.Label();
            this._txtTranReceive = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this._label6 = new System.Windows.Forms.Label();
            this._txtInvTrans = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this._label5 = new System.Windows.Forms.Label();
            this._txtPOReceive = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this._lblFPReports = new System.Windows.Forms.Label();
            this._txtPOrder = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this._tabPageEdc = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this._panel9 = new System.Windows.Forms.Panel();
            this._panel7 = new System.Windows.Forms.Panel();
            this._ultraGroupBox4 = new Infragistics.Win.Misc.UltraGroupBox();
            this._rdbSqlAuth = new System.Windows.Forms.RadioButton();
            this._rdbWinAuth = new System.Windows.Forms.RadioButton();
            this._txtOffTimeout = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            this._btnTestDbConnection = new Infragistics.Win.Misc.UltraButton();
            this._txtOffDb = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this._txtOffPwd = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this._txtOffUname = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this._label13 = new System.Windows.Forms.Label();
            this._txtOffServer = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this._label9 = new System.Windows.Forms.Label();
            this._label10 = new System.Windows.Forms.Label();
            this._label11 = new System.Windows.Forms.Label();
            this._label12 = new System.Windows.Forms.Label();
            this._tabPageHqClient = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this._tabPageConnection = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this._panel1 = new System.Windows.Forms.Panel();
            this._lblCnServer = new System.Windows.Forms.Label();
            this._lblSPN = new System.Windows.Forms.Label();
            this._cmdTest2 = new Infragistics.Win.Misc.UltraButton();
            this._txtSPN = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this._lblPortNumber = new System.Windows.Forms.Label();
            this._cmbTransport = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
            this._txtCnServer = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this._lblTransport = new System.Windows.Forms.Label();
            this._numPortNumber = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            this._tabPageServer = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this._panel8 = new System.Windows.Forms.Panel();
            this._lblIPServer = new System.Windows.Forms.Label();
            this._numSession = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            this._txtIPServer = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this._lblSession = new System.Windows.Forms.Label();
            this._numPortLocal = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            this._numPortSys = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            this._chkLocal = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this._lblPortSys = new System.Windows.Forms.Label();
            this._numPortTcp = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            this._chkTcp = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this._tabPageOthers = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this._panel2 = new System.Windows.Forms.Panel();
            this._cmbExcep = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
            this._cmbLang = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
            this._lblExcep = new System.Windows.Forms.Label();
            this._lblLang = new System.Windows.Forms.Label();
            this._tabPagePosLayouts = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this._panel10 = new System.Windows.Forms.Panel();
            this._txtLayoutFolder = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this._lblLayoutFolder = new Infragistics.Win.Misc.UltraLabel();
            this._txtMainLayout = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this._txtPanelsFolder = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this._ultraLabel2 = new Infragistics.Win.Misc.UltraLabel();
            this._ultraLabel1 = new Infragistics.Win.Misc.UltraLabel();
            this._tabPageSmtp = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this._panel11 = new System.Windows.Forms.Panel();
            this._panelSettings = new System.Windows.Forms.Panel();
            this._tabPageSettings = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this._ultraGroupBox6 = new Infragistics.Win.Misc.UltraGroupBox();
            this._txtSmtpUserName = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this._lblSmtpUserName = new Infragistics.Win.Misc.UltraLabel();
            this._lblEmailTo = new Infragistics.Win.Misc.UltraLabel();
            this._txtEmailTo = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this._btnTestMail = new Infragistics.Win.Misc.UltraButton();
            this._ultraLabel3 = new Infragistics.Win.Misc.UltraLabel();
            this._lblSmtpPort = new Infragistics.Win.Misc.UltraLabel();
            this.lblReqSecureConnection = new Infragistics.Win.Misc.UltraLabel();
            this.chkReqSecureConnection = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this._cmbAuth = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
            this._lblSmtpHost = new Infragistics.Win.Misc.UltraLabel();
            this._lblSmtpPassword = new Infragistics.Win.Misc.UltraLabel();
            this._txtSmtpPassword = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this._txtSmtpHost = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this._txtSmtpEmailFrom = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this._txtSmtpPort = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            this._lblSmtpEmailFrom = new Infragistics.Win.Misc.UltraLabel();
            this._lblEmailSub = new Infragistics.Win.Misc.UltraLabel();
            this._txtEmailSub = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this._ultraTab = new Infragistics.Win.UltraWinTabControl.UltraTabControl();
            this._tabPageShared = new Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage();
            this._frmSetup_Fill_Panel = new Infragistics.Win.Misc.UltraPanel();
            this._frmSetup_Toolbars_Dock_Area_Left = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            // Only the toolbars manager is created with the container passed to Initialize, so it
            // is disposed together with that container.
            this._ultraToolbarsManager1 = new Infragistics.Win.UltraWinToolbars.UltraToolbarsManager(container);
            this._frmSetup_Toolbars_Dock_Area_Right = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._frmSetup_Toolbars_Dock_Area_Top = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._frmSetup_Toolbars_Dock_Area_Bottom = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this.folderBrowser = new System.Windows.Forms.FolderBrowserDialog();
        }

        /// <summary>
        /// Sets the dialog frame: fixed border, no maximize or minimize box, hidden from the
        /// taskbar, centered on the parent, with a 392 by 521 client area. It adds the fill panel
        /// and the four dock areas and hooks the Load handler that triggers loading and binding.
        /// </summary>
        private void DefineFormParameters(ConfigurationForm form)
        {
            form.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            form.ClientSize = new System.Drawing.Size(392, 521);
            // The fill panel is added first, so in WinForms dock order it is laid out last and
            // gets the space the four dock areas leave.
            form.Controls.Add(this._frmSetup_Fill_Panel);
            form.Controls.Add(this._frmSetup_Toolbars_Dock_Area_Left);
            form.Controls.Add(this._frmSetup_Toolbars_Dock_Area_Right);
            form.Controls.Add(this._frmSetup_Toolbars_Dock_Area_Bottom);
            form.Controls.Add(this._frmSetup_Toolbars_Dock_Area_Top);
            form.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            form.Icon = CentralResource.Configuration_Icon;
            form.MaximizeBox = false;
            form.MinimizeBox = false;
            form.Name = "frmSetup";
            form.ShowInTaskbar = false;
            form.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            form.Text = CentralResource.Configuration;
            // This subscription is the only way OnFormLoad, and through it AddBindings, gets
            // called.
            form.Load += new System.EventHandler(this.OnFormLoad);
        }

        /// <summary>
        /// Configures every control and builds the containment tree: the form holds the fill panel,
        /// the panel holds _ultraTab, and the tabs hold pages, panels, group boxes and editors. It
        /// also sets up the ribbon. All of this runs between SuspendLayout and BeginInit calls at
        /// the top and matching ResumeLayout and EndInit calls at the bottom, so property changes
        /// do not trigger repeated layout passes.
        /// </summary>
        private void InitializeComponents(ConfigurationForm form)
        {
            // Layout is suspended from the innermost pages outward, ending with the form. The
            // resume block at the end follows the same order, with the form last.
            this._tabPageDatabase.SuspendLayout();
            this._panel3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._ultraGroupBox5)).BeginInit();
            this._ultraGroupBox5.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._txtDatabase)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._txtPassword)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._txtUser)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._txtDbServer)).BeginInit();
            this._panel4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._txtPicture)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._txtRegNumber)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._txtStoreLogo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._cmbLanguage)).BeginInit();
            this._tabPagePath.SuspendLayout();
            this._panel5.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._ultraGroupBox3)).BeginInit();
            this._ultraGroupBox3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._txtActiveReport)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._txtReports)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._txtPictures)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._txtReceipts)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._txtLabel)).BeginInit();
            this._tabPageTemplate.SuspendLayout();
            this._panel6.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._ultraGroupBox2)).BeginInit();
            this._ultraGroupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._txtAccStatment)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._txtTranReceive)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._txtInvTrans)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._txtPOReceive)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._txtPOrder)).BeginInit();
            this._tabPageEdc.SuspendLayout();
            this._panel7.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._ultraGroupBox4)).BeginInit();
            this._ultraGroupBox4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._txtOffTimeout)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._txtOffDb)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._txtOffPwd)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._txtOffUname)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._txtOffServer)).BeginInit();
            this._tabPageConnection.SuspendLayout();
            this._panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._txtSPN)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._cmbTransport)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._txtCnServer)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._numPortNumber)).BeginInit();
            this._tabPageServer.SuspendLayout();
            this._panel8.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._numSession)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._txtIPServer)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._numPortLocal)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._numPortSys)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._chkLocal)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._numPortTcp)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._chkTcp)).BeginInit();
            this._tabPageOthers.SuspendLayout();
            this._panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._cmbExcep)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._cmbLang)).BeginInit();
            this._tabPagePosLayouts.SuspendLayout();
            this._panel10.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._txtLayoutFolder)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._txtMainLayout)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._txtPanelsFolder)).BeginInit();
            this._tabPageSmtp.SuspendLayout();
            this._panel11.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._ultraGroupBox6)).BeginInit();
            this._ultraGroupBox6.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._txtSmtpUserName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._txtEmailTo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._cmbAuth)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._txtSmtpPassword)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._txtSmtpHost)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._txtSmtpEmailFrom)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._txtSmtpPort)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._txtEmailSub)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._ultraTab)).BeginInit();
            this._ultraTab.SuspendLayout();
            this._frmSetup_Fill_Panel.ClientArea.SuspendLayout();
            this._frmSetup_Fill_Panel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._ultraToolbarsManager1)).BeginInit();
            this._tabPageSettings.SuspendLayout();
            this._panelSettings.SuspendLayout();
            form.SuspendLayout();
            // 
            // _tabPageDatabase
            // 
            this._tabPageDatabase.Controls.Add(this._panel3);
            // The page starts far outside the visible area. The tab control positions and shows
            // whichever page belongs to the selected tab.
            this._tabPageDatabase.Location = new System.Drawing.Point(-10000, -10000);
            this._tabPageDatabase.Name = "ultraTabPageControl1";
            this._tabPageDatabase.Size = new System.Drawing.Size(372, 296);
            // 
            // _panel3
            // 
            this._panel3.Controls.Add(this._ultraGroupBox5);
            // Fill docking makes the panel track the page size, and the group box inside is
            // anchored on all four sides to it.
            this._panel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this._panel3.Location = new System.Drawing.Point(0, 0);
            this._panel3.Name = "panel3";
            this._panel3.Size = new System.Drawing.Size(372, 296);
            this._panel3.TabIndex = 24;
            // 
            // _ultraGroupBox5
            // 
            this._ultraGroupBox5.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            _appearance1.BackColor = System.Drawing.SystemColors.Control;
            this._ultraGroupBox5.Appearance = _appearance1;
            this._ultraGroupBox5.Controls.Add(this._cmdSecurrity);
            this._ultraGroupBox5.Controls.Add(this._optSqlAuth);
            this._ultraGroupBox5.Controls.Add(this._optWinAuth);
            this._ultraGroupBox5.Controls.Add(this._buttonTestDbConnection);
            this._ultraGroupBox5.Controls.Add(this._llblDatabase);
            this._ultraGroupBox5.Controls.Add(this._txtDatabase);
            this._ultraGroupBox5.Controls.Add(this._lblPassword);
            this._ultraGroupBox5.Controls.Add(this._txtPassword);
            this._ultraGroupBox5.Controls.Add(this._lblConnectionTimeout);
            this._ultraGroupBox5.Controls.Add(this._txtConnectionTimeout);
            this._ultraGroupBox5.Controls.Add(this._lblUser);
            this._ultraGroupBox5.Controls.Add(this._txtUser);
            this._ultraGroupBox5.Controls.Add(this._lblDbServer);
            this._ultraGroupBox5.Controls.Add(this._txtDbServer);
            this._ultraGroupBox5.Location = new System.Drawing.Point(5, 5);
            this._ultraGroupBox5.Name = "ultraGroupBox5";
            this._ultraGroupBox5.Size = new System.Drawing.Size(364, 288);
            this._ultraGroupBox5.TabIndex = 0;
            this._ultraGroupBox5.Text = AppResource.UG_PRIMARY_DB_SERVER;
            // 
            // _cmdSecurrity
            // 
            this._cmdSecurrity.AcceptsFocus = false;
            this._cmdSecurrity.ButtonStyle = Infragistics.Win.UIElementButtonStyle.VisualStudio2005Button;
            this._cmdSecurrity.Location = new System.Drawing.Point(6, 206);
            this._cmdSecurrity.Name = "cmdSecurrity";
            this._cmdSecurrity.Size = new System.Drawing.Size(75, 30);
            this._cmdSecurrity.TabIndex = 22;
            this._cmdSecurrity.Text = AppResource.APP_Security;
            // The security button is created disabled and has no click handler attached in this
            // class.
            this._cmdSecurrity.Enabled = false;
            // 
            // _optSqlAuth
            // 
            this._optSqlAuth.Click += this.OnSqlAuthClick;
            this._optSqlAuth.AutoSize = true;
            this._optSqlAuth.BackColor = System.Drawing.Color.Transparent;
            this._optSqlAuth.Location = new System.Drawing.Point(6, 98);
            this._optSqlAuth.Name = "optSqlAuth";
            this._optSqlAuth.Size = new System.Drawing.Size(173, 17);
            this._optSqlAuth.TabIndex = 17;
            this._optSqlAuth.TabStop = true;
            // Both database radio buttons sit in _ultraGroupBox5, so choosing one clears the
            // other.
            this._optSqlAuth.Text = AppResource.RD_SQL_AUTH;
            this._optSqlAuth.UseVisualStyleBackColor = false;
            // 
            // _optWinAuth
            // 
            this._optWinAuth.Click += this.OnWinAuthClick;
            this._optWinAuth.AutoSize = true;
            this._optWinAuth.BackColor = System.Drawing.Color.Transparent;
            this._optWinAuth.Location = new System.Drawing.Point(6, 71);
            this._optWinAuth.Name = "optWinAuth";
            this._optWinAuth.Size = new System.Drawing.Size(162, 17);
            this._optWinAuth.TabIndex = 16;
            this._optWinAuth.TabStop = true;
            this._optWinAuth.Text = AppResource.RD_WIN_AUTH;
            this._optWinAuth.UseVisualStyleBackColor = false;
            // 
            // _buttonTestDbConnection
            // 
            this._buttonTestDbConnection.AcceptsFocus = false;
            this._buttonTestDbConnection.ButtonStyle = Infragistics.Win.UIElementButtonStyle.VisualStudio2005Button;
            this._buttonTestDbConnection.Location = new System.Drawing.Point(180, 206);
            this._buttonTestDbConnection.Name = "cmdTest1";
            this._buttonTestDbConnection.Size = new System.Drawing.Size(180, 30);
            this._buttonTestDbConnection.TabIndex = 23;
            this._buttonTestDbConnection.Text = CentralResource.TestDatabaseConnection;
            // This is the only database test button of the dialog that has a handler attached.
            this._buttonTestDbConnection.Click += this.OnTestDbConnectionClick;
            // 
            // _llblDatabase
            // 
            this._llblDatabase.BackColor = System.Drawing.Color.Transparent;
            this._llblDatabase.Location = new System.Drawing.Point(6, 44);
            this._llblDatabase.Name = "llblDatabase";
            this._llblDatabase.Size = new System.Drawing.Size(134, 20);
            this._llblDatabase.TabIndex = 14;
            this._llblDatabase.Text = AppResource.TAB_DATABASE + ":";
            this._llblDatabase.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _txtDatabase
            // 
            this._txtDatabase.Location = new System.Drawing.Point(148, 44);
            this._txtDatabase.Name = "txtDatabase";
            this._txtDatabase.Size = new System.Drawing.Size(211, 21);
            this._txtDatabase.TabIndex = 15;
            // 
            // _lblPassword
            // 
            this._lblPassword.BackColor = System.Drawing.Color.Transparent;
            this._lblPassword.Location = new System.Drawing.Point(6, 152);
            this._lblPassword.Name = "lblPassword";
            this._lblPassword.Size = new System.Drawing.Size(114, 20);
            this._lblPassword.TabIndex = 20;
            this._lblPassword.Text = AppResource.LBL_PASSWORD + ":";
            this._lblPassword.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _txtPassword
            // 
            this._txtPassword.Location = new System.Drawing.Point(148, 149);
            this._txtPassword.Name = "txtPassword";
            // Masks the SQL Server password as it is typed. The bound value itself stays plain
            // text in Database.Password.
            this._txtPassword.PasswordChar = '*';
            this._txtPassword.Size = new System.Drawing.Size(211, 21);
            this._txtPassword.TabIndex = 21;
            // 
            // _lblConnectionTimeout
            // 
            this._lblConnectionTimeout.BackColor = System.Drawing.Color.Transparent;
            this._lblConnectionTimeout.Location = new System.Drawing.Point(6, 179);
            this._lblConnectionTimeout.Name = "lblConnectionTimeout";
            this._lblConnectionTimeout.Size = new System.Drawing.Size(114, 20);
            this._lblConnectionTimeout.TabIndex = 20;
            this._lblConnectionTimeout.Text = AppResource.FRM_SETUP_CN5 + ":";
            this._lblConnectionTimeout.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _txtConnectionTimeout
            // 
            this._txtConnectionTimeout.Location = new System.Drawing.Point(148, 176);
            this._txtConnectionTimeout.Name = "txtConnectionTimeout";
            this._txtConnectionTimeout.Size = new System.Drawing.Size(211, 21);
            this._txtConnectionTimeout.TabIndex = 21;
            // 
            // _lblUser
            // 
            this._lblUser.BackColor = System.Drawing.Color.Transparent;
            this._lblUser.Location = new System.Drawing.Point(6, 125);
            this._lblUser.Name = "lblUser";
            this._lblUser.Size = new System.Drawing.Size(114, 20);
            this._lblUser.TabIndex = 18;
            this._lblUser.Text = AppResource.LBL_SMTP_USERNAME + ":";
            this._lblUser.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _txtUser
            // 
            this._txtUser.Location = new System.Drawing.Point(148, 122);
            this._txtUser.Name = "txtUser";
            this._txtUser.Size = new System.Drawing.Size(211, 21);
            this._txtUser.TabIndex = 19;
            // 
            // _lblDbServer
            // 
            this._lblDbServer.BackColor = System.Drawing.Color.Transparent;
            this._lblDbServer.Location = new System.Drawing.Point(6, 19);
            this._lblDbServer.Name = "lblDbServer";
            this._lblDbServer.Size = new System.Drawing.Size(134, 20);
            this._lblDbServer.TabIndex = 12;
            this._lblDbServer.Text = AppResource.LBL_SERVER_NAME + ":";
            this._lblDbServer.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _txtDbServer
            // 
            this._txtDbServer.Location = new System.Drawing.Point(148, 17);
            this._txtDbServer.Name = "txtDbServer";
            this._txtDbServer.Size = new System.Drawing.Size(211, 21);
            this._txtDbServer.TabIndex = 13;
            // 
            // _panel4
            // 
            this._panel4.Dock = System.Windows.Forms.DockStyle.Fill;
            this._panel4.Location = new System.Drawing.Point(0, 0);
            this._panel4.Name = "panel4";
            this._panel4.Size = new System.Drawing.Size(372, 296);
            this._panel4.TabIndex = 9;
            // 
            // _txtPicture
            // 
            _appearance3.Image = CentralResource.Lookup;
            this._editorButton1.Appearance = _appearance3;
            this._txtPicture.ButtonsRight.Add(this._editorButton1);
            this._txtPicture.Location = new System.Drawing.Point(127, 101);
            this._txtPicture.Name = "txtPicture";
            this._txtPicture.Size = new System.Drawing.Size(232, 21);
            this._txtPicture.TabIndex = 10;
            // 
            // _lblPic
            // 
            this._lblPic.Location = new System.Drawing.Point(6, 101);
            this._lblPic.Name = "lblPic";
            this._lblPic.Size = new System.Drawing.Size(113, 23);
            this._lblPic.TabIndex = 9;
            this._lblPic.Text = AppResource.LBL_STOREPICTURE;
            // 
            // _txtRegNumber
            // 
            this._txtRegNumber.Location = new System.Drawing.Point(127, 23);
            this._txtRegNumber.MinValue = 0;
            this._txtRegNumber.Name = "txtRegNumber";
            this._txtRegNumber.Nullable = true;
            this._txtRegNumber.NullText = "0";
            this._txtRegNumber.PromptChar = ' ';
            this._txtRegNumber.Size = new System.Drawing.Size(136, 21);
            this._txtRegNumber.TabIndex = 8;
            // 
            // _txtStoreLogo
            // 
            _appearance4.Image = CentralResource.Lookup;
            this._editorButton2.Appearance = _appearance4;
            this._txtStoreLogo.ButtonsRight.Add(this._editorButton2);
            this._txtStoreLogo.Location = new System.Drawing.Point(127, 75);
            this._txtStoreLogo.Name = "txtStoreLogo";
            this._txtStoreLogo.Size = new System.Drawing.Size(232, 21);
            this._txtStoreLogo.TabIndex = 6;
            // 
            // _cmbLanguage
            // 
            this._cmbLanguage.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
            this._cmbLanguage.Location = new System.Drawing.Point(127, 49);
            this._cmbLanguage.Name = "cmbLanguage";
            this._cmbLanguage.Size = new System.Drawing.Size(232, 21);
            this._cmbLanguage.TabIndex = 5;
            // 
            // _label3
            // 
            this._label3.AutoSize = true;
            this._label3.Location = new System.Drawing.Point(6, 75);
            this._label3.Name = "label3";
            this._label3.Size = new System.Drawing.Size(58, 13);
            this._label3.TabIndex = 2;
            this._label3.Text = AppResource.LBL_STORE_LOGO + ":";
            // 
            // _label2
            // 
            this._label2.AutoSize = true;
            this._label2.Location = new System.Drawing.Point(6, 49);
            this._label2.Name = "label2";
            this._label2.Size = new System.Drawing.Size(58, 13);
            this._label2.TabIndex = 1;
            this._label2.Text = AppResource.FRM_LNG_LNG + ":";
            // 
            // _label1
            // 
            this._label1.AutoSize = true;
            this._label1.Location = new System.Drawing.Point(8, 23);
            this._label1.Name = "label1";
            this._label1.Size = new System.Drawing.Size(47, 13);
            this._label1.TabIndex = 0;
            this._label1.Text = AppResource.SALESREP_COLUMN_NUMBER + ":";
            // 
            // _tabPagePath
            // 
            this._tabPagePath.Controls.Add(this._panel5);
            this._tabPagePath.Location = new System.Drawing.Point(1, 63);
            this._tabPagePath.Name = "ultraTabPageControl7";
            this._tabPagePath.Size = new System.Drawing.Size(372, 296);
            // 
            // _panel5
            // 
            this._panel5.Controls.Add(this._ultraGroupBox3);
            this._panel5.Dock = System.Windows.Forms.DockStyle.Fill;
            this._panel5.Location = new System.Drawing.Point(0, 0);
            this._panel5.Name = "panel5";
            this._panel5.Size = new System.Drawing.Size(372, 296);
            this._panel5.TabIndex = 28;
            // 
            // _ultraGroupBox3
            // 
            this._ultraGroupBox3.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this._ultraGroupBox3.Controls.Add(this._txtActiveReport);
            this._ultraGroupBox3.Controls.Add(this._lblActiveReport);
            this._ultraGroupBox3.Controls.Add(this._lblReports);
            this._ultraGroupBox3.Controls.Add(this._txtReports);
            this._ultraGroupBox3.Controls.Add(this._lblPictures);
            this._ultraGroupBox3.Controls.Add(this._txtPictures);
            this._ultraGroupBox3.Location = new System.Drawing.Point(5, 5);
            this._ultraGroupBox3.Name = "ultraGroupBox3";
            this._ultraGroupBox3.Size = new System.Drawing.Size(364, 288);
            this._ultraGroupBox3.TabIndex = 1;
            this._ultraGroupBox3.Text = AppResource.UG_FILE_PATH + ":";
            // 
            // _txtActiveReport
            // 
            _appearance5.Image = CentralResource.Lookup;
            this._editorButton3.Appearance = _appearance5;
            this._txtActiveReport.ButtonsRight.Add(this._editorButton3);
            this._txtActiveReport.Location = new System.Drawing.Point(104, 76);
            this._txtActiveReport.Name = "txtActiveReport";
            this._txtActiveReport.Size = new System.Drawing.Size(254, 21);
            this._txtActiveReport.TabIndex = 27;
            // Opens the shared folder dialog for the ActiveReports path when the lookup button is
            // clicked.
            this._txtActiveReport.EditorButtonClick += new Infragistics.Win.UltraWinEditors.EditorButtonEventHandler(this.TxtActiveReport_EditorButtonClick);
            // 
            // _lblActiveReport
            // 
            this._lblActiveReport.Location = new System.Drawing.Point(6, 76);
            this._lblActiveReport.Name = "lblActiveReport";
            this._lblActiveReport.Size = new System.Drawing.Size(82, 20);
            this._lblActiveReport.TabIndex = 26;
            this._lblActiveReport.Text = AppResource.LBL_ACTIVEREPORTS + ":";
            // 
            // _lblReports
            // 
            this._lblReports.BackColor = System.Drawing.Color.Transparent;
            this._lblReports.Location = new System.Drawing.Point(6, 48);
            this._lblReports.Name = "lblReports";
            this._lblReports.Size = new System.Drawing.Size(82, 20);
            this._lblReports.TabIndex = 24;
            this._lblReports.Text = AppResource.MENU_REPORTS + ":";
            this._lblReports.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _txtReports
            // 
            _appearance6.Image = CentralResource.Lookup;
            this._editorButton4.Appearance = _appearance6;
            this._txtReports.ButtonsRight.Add(this._editorButton4);
            this._txtReports.Location = new System.Drawing.Point(104, 48);
            this._txtReports.Name = "txtReports";
            this._txtReports.Size = new System.Drawing.Size(255, 21);
            this._txtReports.TabIndex = 25;
            // Opens the shared folder dialog for the reports path.
            this._txtReports.EditorButtonClick += new Infragistics.Win.UltraWinEditors.EditorButtonEventHandler(this.txtReports_EditorButtonClick);
            // 
            // _lblPictures
            // 
            this._lblPictures.BackColor = System.Drawing.Color.Transparent;
            this._lblPictures.Location = new System.Drawing.Point(6, 20);
            this._lblPictures.Name = "lblPictures";
            this._lblPictures.Size = new System.Drawing.Size(82, 20);
            this._lblPictures.TabIndex = 22;
            this._lblPictures.Text = AppResource.LBL_ADMIN_PIC + ":";
            this._lblPictures.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _txtPictures
            // 
            _appearance7.Image = CentralResource.Lookup;
            this._editorButton5.Appearance = _appearance7;
            this._txtPictures.ButtonsRight.Add(this._editorButton5);
            this._txtPictures.Location = new System.Drawing.Point(104, 20);
            this._txtPictures.Name = "txtPictures";
            this._txtPictures.Size = new System.Drawing.Size(255, 21);
            this._txtPictures.TabIndex = 23;
            // Opens the shared folder dialog for the pictures path. The handler's name refers to
            // Picture, but it is attached to _txtPictures.
            this._txtPictures.EditorButtonClick += new Infragistics.Win.UltraWinEditors.EditorButtonEventHandler(this.txtPicture_EditorButtonClick);
            // 
            // _lblReceipts
            // 
            this._lblReceipts.BackColor = System.Drawing.Color.Transparent;
            this._lblReceipts.Location = new System.Drawing.Point(6, 48);
            this._lblReceipts.Name = "lblReceipts";
            this._lblReceipts.Size = new System.Drawing.Size(82, 20);
            this._lblReceipts.TabIndex = 20;
            this._lblReceipts.Text = AppResource.LBL_ADMIN_RECEIPTS + ":";
            this._lblReceipts.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _txtReceipts
            // 
            _appearance8.Image = CentralResource.Lookup;
            this._editorButton6.Appearance = _appearance8;
            this._txtReceipts.ButtonsRight.Add(this._editorButton6);
            this._txtReceipts.Location = new System.Drawing.Point(104, 47);
            this._txtReceipts.Name = "txtReceipts";
            this._txtReceipts.Size = new System.Drawing.Size(255, 21);
            this._txtReceipts.TabIndex = 21;
            // 
            // _lblLabels
            // 
            this._lblLabels.BackColor = System.Drawing.Color.Transparent;
            this._lblLabels.Location = new System.Drawing.Point(6, 20);
            this._lblLabels.Name = "lblLabels";
            this._lblLabels.Size = new System.Drawing.Size(82, 20);
            this._lblLabels.TabIndex = 18;
            this._lblLabels.Text = AppResource.LBL_LABELS + ":";
            this._lblLabels.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _txtLabel
            // 
            _appearance9.Image = CentralResource.Lookup;
            this._editorButton7.Appearance = _appearance9;
            this._txtLabel.ButtonsRight.Add(this._editorButton7);
            this._txtLabel.Location = new System.Drawing.Point(104, 20);
            this._txtLabel.Name = "txtLabel";
            this._txtLabel.Size = new System.Drawing.Size(255, 21);
            this._txtLabel.TabIndex = 19;
            // 
            // _tabPageTemplate
            // 
            this._tabPageTemplate.Controls.Add(this._panel6);
            this._tabPageTemplate.Location = new System.Drawing.Point(-10000, -10000);
            this._tabPageTemplate.Name = "ultraTabPageControl5";
            this._tabPageTemplate.Size = new System.Drawing.Size(372, 296);
            // 
            // _panel6
            // 
            this._panel6.Controls.Add(this._ultraGroupBox2);
            this._panel6.Dock = System.Windows.Forms.DockStyle.Fill;
            this._panel6.Location = new System.Drawing.Point(0, 0);
            this._panel6.Name = "panel6";
            this._panel6.Size = new System.Drawing.Size(372, 296);
            this._panel6.TabIndex = 12;
            // 
            // _ultraGroupBox2
            // 
            this._ultraGroupBox2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this._ultraGroupBox2.Controls.Add(this._label8);
            this._ultraGroupBox2.Controls.Add(this._txtAccStatment);
            this._ultraGroupBox2.Controls.Add(this._label7);
            this._ultraGroupBox2.Controls.Add(this._txtTranReceive);
            this._ultraGroupBox2.Controls.Add(this._label6);
            this._ultraGroupBox2.Controls.Add(this._txtInvTrans);
            this._ultraGroupBox2.Controls.Add(this._label5);
            this._ultraGroupBox2.Controls.Add(this._txtPOReceive);
            this._ultraGroupBox2.Controls.Add(this._lblFPReports);
            this._ultraGroupBox2.Controls.Add(this._txtPOrder);
            this._ultraGroupBox2.Location = new System.Drawing.Point(5, 10);
            this._ultraGroupBox2.Name = "ultraGroupBox2";
            this._ultraGroupBox2.Size = new System.Drawing.Size(364, 283);
            this._ultraGroupBox2.TabIndex = 0;
            this._ultraGroupBox2.Text = AppResource.UG_TEMP_FILES;
            // 
            // _label8
            // 
            this._label8.BackColor = System.Drawing.Color.Transparent;
            this._label8.Location = new System.Drawing.Point(6, 127);
            this._label8.Name = "label8";
            this._label8.Size = new System.Drawing.Size(101, 20);
            this._label8.TabIndex = 10;
            this._label8.Text = AppResource.AR_ACC_STATEMENT + ":";
            this._label8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _txtAccStatment
            // 
            _appearance10.Image = CentralResource.Lookup;
            this._editorButton8.Appearance = _appearance10;
            this._txtAccStatment.ButtonsRight.Add(this._editorButton8);
            this._txtAccStatment.Location = new System.Drawing.Point(110, 126);
            this._txtAccStatment.Name = "txtAccStatment";
            this._txtAccStatment.Size = new System.Drawing.Size(248, 21);
            // 
            // _label7
            // 
            this._label7.BackColor = System.Drawing.Color.Transparent;
            this._label7.Location = new System.Drawing.Point(5, 101);
            this._label7.Name = "label7";
            this._label7.Size = new System.Drawing.Size(101, 20);
            this._label7.TabIndex = 8;
            this._label7.Text = AppResource.LBL_TRANS_RECEIVE + ":";
            this._label7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _txtTranReceive
            // 
            _appearance11.Image = CentralResource.Lookup;
            this._editorButton9.Appearance = _appearance11;
            this._txtTranReceive.ButtonsRight.Add(this._editorButton9);
            this._txtTranReceive.Location = new System.Drawing.Point(110, 100);
            this._txtTranReceive.Name = "txtTranReceive";
            this._txtTranReceive.Size = new System.Drawing.Size(248, 21);
            this._txtTranReceive.TabIndex = 9;
            // 
            // _label6
            // 
            this._label6.BackColor = System.Drawing.Color.Transparent;
            this._label6.Location = new System.Drawing.Point(6, 74);
            this._label6.Name = "label6";
            this._label6.Size = new System.Drawing.Size(101, 20);
            this._label6.TabIndex = 6;
            this._label6.Text = AppResource.LBL_INV_TRANS + ":";
            this._label6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _txtInvTrans
            // 
            _appearance12.Image = CentralResource.Lookup;
            this._editorButton10.Appearance = _appearance12;
            this._txtInvTrans.ButtonsRight.Add(this._editorButton10);
            this._txtInvTrans.Location = new System.Drawing.Point(110, 73);
            this._txtInvTrans.Name = "txtInvTrans";
            this._txtInvTrans.Size = new System.Drawing.Size(248, 21);
            this._txtInvTrans.TabIndex = 7;
            // 
            // _label5
            // 
            this._label5.BackColor = System.Drawing.Color.Transparent;
            this._label5.Location = new System.Drawing.Point(6, 47);
            this._label5.Name = "label5";
            this._label5.Size = new System.Drawing.Size(82, 20);
            this._label5.TabIndex = 4;
            this._label5.Text = AppResource.LBL_PO_RECEIVE + ":";
            this._label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _txtPOReceive
            // 
            _appearance13.Image = CentralResource.Lookup;
            this._editorButton11.Appearance = _appearance13;
            this._txtPOReceive.ButtonsRight.Add(this._editorButton11);
            this._txtPOReceive.Location = new System.Drawing.Point(110, 46);
            this._txtPOReceive.Name = "txtPOReceive";
            this._txtPOReceive.Size = new System.Drawing.Size(248, 21);
            this._txtPOReceive.TabIndex = 5;
            // 
            // _lblFPReports
            // 
            this._lblFPReports.BackColor = System.Drawing.Color.Transparent;
            this._lblFPReports.Location = new System.Drawing.Point(5, 20);
            this._lblFPReports.Name = "lblFPReports";
            this._lblFPReports.Size = new System.Drawing.Size(101, 20);
            this._lblFPReports.TabIndex = 2;
            this._lblFPReports.Text = AppResource.LBL_PURCHASE_ORDER + ":";
            this._lblFPReports.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _txtPOrder
            // 
            _appearance14.Image = CentralResource.Lookup;
            this._editorButton12.Appearance = _appearance14;
            this._txtPOrder.ButtonsRight.Add(this._editorButton12);
            this._txtPOrder.Location = new System.Drawing.Point(110, 20);
            this._txtPOrder.Name = "txtPOrder";
            this._txtPOrder.Size = new System.Drawing.Size(248, 21);
            this._txtPOrder.TabIndex = 3;
            // 
            // _tabPageEdc
            // 
            this._tabPageEdc.Controls.Add(this._panel9);
            this._tabPageEdc.Location = new System.Drawing.Point(-10000, -10000);
            this._tabPageEdc.Name = "ultraTabPageControl8";
            this._tabPageEdc.Size = new System.Drawing.Size(372, 296);
            // 
            // _panel9
            // 
            this._panel9.Location = new System.Drawing.Point(-5, 0);
            this._panel9.Name = "panel9";
            this._panel9.Size = new System.Drawing.Size(417, 323);
            this._panel9.TabIndex = 0;
            // 
            // _panel7
            // 
            this._panel7.Controls.Add(this._ultraGroupBox4);
            this._panel7.Dock = System.Windows.Forms.DockStyle.Fill;
            this._panel7.Location = new System.Drawing.Point(0, 0);
            this._panel7.Name = "panel7";
            this._panel7.Size = new System.Drawing.Size(372, 296);
            this._panel7.TabIndex = 20;
            // 
            // _ultraGroupBox4
            // 
            this._ultraGroupBox4.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this._ultraGroupBox4.Controls.Add(this._rdbSqlAuth);
            this._ultraGroupBox4.Controls.Add(this._rdbWinAuth);
            this._ultraGroupBox4.Controls.Add(this._txtOffTimeout);
            this._ultraGroupBox4.Controls.Add(this._btnTestDbConnection);
            this._ultraGroupBox4.Controls.Add(this._txtOffDb);
            this._ultraGroupBox4.Controls.Add(this._txtOffPwd);
            this._ultraGroupBox4.Controls.Add(this._txtOffUname);
            this._ultraGroupBox4.Controls.Add(this._label13);
            this._ultraGroupBox4.Controls.Add(this._txtOffServer);
            this._ultraGroupBox4.Controls.Add(this._label9);
            this._ultraGroupBox4.Controls.Add(this._label10);
            this._ultraGroupBox4.Controls.Add(this._label11);
            this._ultraGroupBox4.Controls.Add(this._label12);
            this._ultraGroupBox4.Location = new System.Drawing.Point(5, 5);
            this._ultraGroupBox4.Name = "ultraGroupBox4";
            this._ultraGroupBox4.Size = new System.Drawing.Size(364, 288);
            this._ultraGroupBox4.TabIndex = 1;
            this._ultraGroupBox4.Text = AppResource.UG_OFF_DB_SERVER;
            // 
            // _rdbSqlAuth
            // 
            this._rdbSqlAuth.AutoSize = true;
            this._rdbSqlAuth.BackColor = System.Drawing.Color.Transparent;
            this._rdbSqlAuth.Location = new System.Drawing.Point(8, 98);
            this._rdbSqlAuth.Name = "rdbSqlAuth";
            this._rdbSqlAuth.Size = new System.Drawing.Size(173, 17);
            this._rdbSqlAuth.TabIndex = 19;
            this._rdbSqlAuth.TabStop = true;
            this._rdbSqlAuth.Text = AppResource.RD_SQL_AUTH;
            this._rdbSqlAuth.UseVisualStyleBackColor = false;
            // 
            // _rdbWinAuth
            // 
            this._rdbWinAuth.AutoSize = true;
            this._rdbWinAuth.BackColor = System.Drawing.Color.Transparent;
            this._rdbWinAuth.Location = new System.Drawing.Point(8, 71);
            this._rdbWinAuth.Name = "rdbWinAuth";
            this._rdbWinAuth.Size = new System.Drawing.Size(162, 17);
            this._rdbWinAuth.TabIndex = 18;
            this._rdbWinAuth.TabStop = true;
            this._rdbWinAuth.Text = AppResource.RD_WIN_AUTH;
            this._rdbWinAuth.UseVisualStyleBackColor = false;
            // 
            // _txtOffTimeout
            // 
            this._txtOffTimeout.Location = new System.Drawing.Point(148, 175);
            this._txtOffTimeout.MinValue = 0;
            this._txtOffTimeout.Name = "txtOffTimeout";
            this._txtOffTimeout.Nullable = true;
            // With Nullable set, an empty value shows this NullText while the editor's Value is
            // null.
            this._txtOffTimeout.NullText = "-2147483648";
            this._txtOffTimeout.PromptChar = ' ';
            this._txtOffTimeout.Size = new System.Drawing.Size(210, 21);
            this._txtOffTimeout.TabIndex = 14;
            // 
            // _btnTestDbConnection
            // 
            this._btnTestDbConnection.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._btnTestDbConnection.ButtonStyle = Infragistics.Win.UIElementButtonStyle.VisualStudio2005Button;
            this._btnTestDbConnection.Location = new System.Drawing.Point(150, 200);
            this._btnTestDbConnection.Name = "btnTestDbConnection";
            this._btnTestDbConnection.Size = new System.Drawing.Size(162, 23);
            this._btnTestDbConnection.TabIndex = 13;
            this._btnTestDbConnection.Text = AppResource.CMD_TESTDB_CON;
            // 
            // _txtOffDb
            // 
            this._txtOffDb.Location = new System.Drawing.Point(148, 44);
            this._txtOffDb.Name = "txtOffDb";
            this._txtOffDb.Size = new System.Drawing.Size(210, 21);
            this._txtOffDb.TabIndex = 11;
            // 
            // _txtOffPwd
            // 
            this._txtOffPwd.Location = new System.Drawing.Point(148, 148);
            this._txtOffPwd.Name = "txtOffPwd";
            this._txtOffPwd.PasswordChar = '*';
            this._txtOffPwd.Size = new System.Drawing.Size(210, 21);
            this._txtOffPwd.TabIndex = 10;
            // 
            // _txtOffUname
            // 
            this._txtOffUname.Location = new System.Drawing.Point(148, 121);
            this._txtOffUname.Name = "txtOffUname";
            this._txtOffUname.Size = new System.Drawing.Size(210, 21);
            this._txtOffUname.TabIndex = 9;
            // 
            // _label13
            // 
            this._label13.AutoSize = true;
            this._label13.Location = new System.Drawing.Point(8, 179);
            this._label13.Name = "label13";
            this._label13.Size = new System.Drawing.Size(101, 13);
            this._label13.TabIndex = 8;
            this._label13.Text = AppResource.LBL_CON_TIMEOUT + ":";
            // 
            // _txtOffServer
            // 
            this._txtOffServer.Location = new System.Drawing.Point(148, 17);
            this._txtOffServer.Name = "txtOffServer";
            this._txtOffServer.Size = new System.Drawing.Size(210, 21);
            this._txtOffServer.TabIndex = 4;
            // 
            // _label9
            // 
            this._label9.AutoSize = true;
            this._label9.Location = new System.Drawing.Point(8, 44);
            this._label9.Name = "label9";
            this._label9.Size = new System.Drawing.Size(56, 13);
            this._label9.TabIndex = 3;
            this._label9.Text = AppResource.LBL_DATABASE + ":";
            // 
            // _label10
            // 
            this._label10.AutoSize = true;
            this._label10.Location = new System.Drawing.Point(8, 152);
            this._label10.Name = "label10";
            this._label10.Size = new System.Drawing.Size(56, 13);
            this._label10.TabIndex = 2;
            this._label10.Text = AppResource.LBL_PASSWORD + ":";
            // 
            // _label11
            // 
            this._label11.AutoSize = true;
            this._label11.Location = new System.Drawing.Point(8, 125);
            this._label11.Name = "label11";
            this._label11.Size = new System.Drawing.Size(61, 13);
            this._label11.TabIndex = 1;
            this._label11.Text = AppResource.LBL_SMTP_USERNAME + ":";
            // 
            // _label12
            // 
            this._label12.AutoSize = true;
            this._label12.Location = new System.Drawing.Point(8, 21);
            this._label12.Name = "label12";
            this._label12.Size = new System.Drawing.Size(70, 13);
            this._label12.TabIndex = 0;
            this._label12.Text = AppResource.TENDER_COLUMN_SERVICENAME + ":";
            // 
            // _tabPageHqClient
            // 
            this._tabPageHqClient.Location = new System.Drawing.Point(-10000, -10000);
            this._tabPageHqClient.Name = "ultraTabPageControl10";
            this._tabPageHqClient.Size = new System.Drawing.Size(372, 296);
            // 
            // _tabPageConnection
            // 
            this._tabPageConnection.Controls.Add(this._panel1);
            this._tabPageConnection.Location = new System.Drawing.Point(-10000, -10000);
            this._tabPageConnection.Name = "ultraTabPageControl2";
            this._tabPageConnection.Size = new System.Drawing.Size(372, 296);
            // 
            // _tabPageSettings
            // 
            this._tabPageSettings.Controls.Add(this._panelSettings);
            this._tabPageSettings.Location = new System.Drawing.Point(-10000, -10000);
            this._tabPageSettings.Name = "ultraTabPageControlSettings";
            this._tabPageSettings.Size = new System.Drawing.Size(372, 296);
            // 
            // _panel1
            // 
            this._panel1.Controls.Add(this._lblCnServer);
            this._panel1.Controls.Add(this._lblSPN);
            this._panel1.Controls.Add(this._cmdTest2);
            this._panel1.Controls.Add(this._txtSPN);
            this._panel1.Controls.Add(this._lblPortNumber);
            this._panel1.Controls.Add(this._cmbTransport);
            this._panel1.Controls.Add(this._txtCnServer);
            this._panel1.Controls.Add(this._lblTransport);
            this._panel1.Controls.Add(this._numPortNumber);
            this._panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this._panel1.Location = new System.Drawing.Point(0, 0);
            this._panel1.Name = "panel1";
            this._panel1.Size = new System.Drawing.Size(372, 296);
            this._panel1.TabIndex = 12;
            // 
            // _panelSettings
            // 
            this._panelSettings.Controls.Add(this._cmbLanguage);
            this._panelSettings.Controls.Add(this._lblLang);
            this._panelSettings.Name = "pnlSettings";
            this._panelSettings.Dock = DockStyle.Fill;
            // 
            // _lblCnServer
            // 
            this._lblCnServer.BackColor = System.Drawing.Color.Transparent;
            this._lblCnServer.Location = new System.Drawing.Point(5, 9);
            this._lblCnServer.Name = "lblCnServer";
            this._lblCnServer.Size = new System.Drawing.Size(96, 20);
            this._lblCnServer.TabIndex = 0;
            this._lblCnServer.Text = AppResource.LBL_SERVER_ADDRESS + ":";
            this._lblCnServer.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _lblSPN
            // 
            this._lblSPN.BackColor = System.Drawing.Color.Transparent;
            this._lblSPN.Location = new System.Drawing.Point(5, 91);
            this._lblSPN.Name = "lblSPN";
            this._lblSPN.Size = new System.Drawing.Size(96, 20);
            this._lblSPN.TabIndex = 6;
            this._lblSPN.Text = CentralResource.LBL_SPN + ":";
            this._lblSPN.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _cmdTest2
            // 
            this._cmdTest2.AcceptsFocus = false;
            this._cmdTest2.ButtonStyle = Infragistics.Win.UIElementButtonStyle.VisualStudio2005Button;
            this._cmdTest2.Location = new System.Drawing.Point(264, 117);
            this._cmdTest2.Name = "cmdTest2";
            this._cmdTest2.Size = new System.Drawing.Size(97, 23);
            this._cmdTest2.TabIndex = 11;
            this._cmdTest2.Text = AppResource.LBL_TEST;
            // 
            // _txtSPN
            // 
            this._txtSPN.Location = new System.Drawing.Point(109, 90);
            this._txtSPN.Name = "txtSPN";
            this._txtSPN.Size = new System.Drawing.Size(252, 21);
            this._txtSPN.TabIndex = 7;
            // 
            // _lblPortNumber
            // 
            this._lblPortNumber.BackColor = System.Drawing.Color.Transparent;
            this._lblPortNumber.Location = new System.Drawing.Point(5, 37);
            this._lblPortNumber.Name = "lblPortNumber";
            this._lblPortNumber.Size = new System.Drawing.Size(96, 20);
            this._lblPortNumber.TabIndex = 2;
            this._lblPortNumber.Text = AppResource.LBL_PORT_NO + ":";
            this._lblPortNumber.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _cmbTransport
            // 
            this._cmbTransport.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
            this._cmbTransport.Location = new System.Drawing.Point(109, 63);
            this._cmbTransport.Name = "cmbTransport";
            this._cmbTransport.Size = new System.Drawing.Size(135, 21);
            this._cmbTransport.TabIndex = 5;
            // 
            // _txtCnServer
            // 
            this._txtCnServer.Location = new System.Drawing.Point(109, 9);
            this._txtCnServer.Name = "txtCnServer";
            this._txtCnServer.Size = new System.Drawing.Size(252, 21);
            this._txtCnServer.TabIndex = 1;
            // 
            // _lblTransport
            // 
            this._lblTransport.BackColor = System.Drawing.Color.Transparent;
            this._lblTransport.Location = new System.Drawing.Point(5, 66);
            this._lblTransport.Name = "lblTransport";
            this._lblTransport.Size = new System.Drawing.Size(98, 21);
            this._lblTransport.TabIndex = 4;
            this._lblTransport.Text = CentralResource.LBL_TRANSPORT + ":";
            this._lblTransport.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _numPortNumber
            // 
            this._numPortNumber.Location = new System.Drawing.Point(109, 36);
            this._numPortNumber.MinValue = 0;
            this._numPortNumber.Name = "numPortNumber";
            this._numPortNumber.PromptChar = ' ';
            this._numPortNumber.Size = new System.Drawing.Size(135, 21);
            this._numPortNumber.SpinButtonDisplayStyle = Infragistics.Win.ButtonDisplayStyle.Always;
            this._numPortNumber.TabIndex = 3;
            // 
            // _tabPageServer
            // 
            this._tabPageServer.Controls.Add(this._panel8);
            this._tabPageServer.Location = new System.Drawing.Point(-10000, -10000);
            this._tabPageServer.Name = "ultraTabPageControl4";
            this._tabPageServer.Size = new System.Drawing.Size(372, 296);
            // 
            // _panel8
            // 
            this._panel8.Controls.Add(this._lblIPServer);
            this._panel8.Controls.Add(this._numSession);
            this._panel8.Controls.Add(this._txtIPServer);
            this._panel8.Controls.Add(this._lblSession);
            this._panel8.Controls.Add(this._numPortLocal);
            this._panel8.Controls.Add(this._numPortSys);
            this._panel8.Controls.Add(this._chkLocal);
            this._panel8.Controls.Add(this._lblPortSys);
            this._panel8.Controls.Add(this._numPortTcp);
            this._panel8.Controls.Add(this._chkTcp);
            this._panel8.Location = new System.Drawing.Point(-1, 0);
            this._panel8.Name = "panel8";
            this._panel8.Size = new System.Drawing.Size(374, 297);
            this._panel8.TabIndex = 10;
            // 
            // _lblIPServer
            // 
            this._lblIPServer.BackColor = System.Drawing.Color.Transparent;
            this._lblIPServer.Location = new System.Drawing.Point(5, 6);
            this._lblIPServer.Name = "lblIPServer";
            this._lblIPServer.Size = new System.Drawing.Size(133, 20);
            this._lblIPServer.TabIndex = 0;
            this._lblIPServer.Text = AppResource.LBL_SERVER_ADDRESS + ":";
            this._lblIPServer.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _numSession
            // 
            this._numSession.Location = new System.Drawing.Point(156, 33);
            this._numSession.MinValue = 0;
            this._numSession.Name = "numSession";
            this._numSession.PromptChar = ' ';
            this._numSession.Size = new System.Drawing.Size(153, 21);
            this._numSession.SpinButtonDisplayStyle = Infragistics.Win.ButtonDisplayStyle.Always;
            this._numSession.TabIndex = 3;
            // 
            // _txtIPServer
            // 
            this._txtIPServer.Location = new System.Drawing.Point(156, 6);
            this._txtIPServer.Name = "txtIPServer";
            this._txtIPServer.Size = new System.Drawing.Size(209, 21);
            this._txtIPServer.TabIndex = 1;
            // 
            // _lblSession
            // 
            this._lblSession.BackColor = System.Drawing.Color.Transparent;
            this._lblSession.Location = new System.Drawing.Point(5, 33);
            this._lblSession.Name = "lblSession";
            this._lblSession.Size = new System.Drawing.Size(133, 20);
            this._lblSession.TabIndex = 2;
            this._lblSession.Text = CentralResource.LBL_MAXSESSIONS + ":";
            this._lblSession.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _numPortLocal
            // 
            this._numPortLocal.Location = new System.Drawing.Point(156, 60);
            this._numPortLocal.MinValue = 0;
            this._numPortLocal.Name = "numPortLocal";
            this._numPortLocal.PromptChar = ' ';
            this._numPortLocal.Size = new System.Drawing.Size(155, 21);
            this._numPortLocal.SpinButtonDisplayStyle = Infragistics.Win.ButtonDisplayStyle.Always;
            this._numPortLocal.TabIndex = 5;
            // 
            // _numPortSys
            // 
            this._numPortSys.Location = new System.Drawing.Point(156, 113);
            this._numPortSys.MinValue = 0;
            this._numPortSys.Name = "numPortSys";
            this._numPortSys.PromptChar = ' ';
            this._numPortSys.Size = new System.Drawing.Size(155, 21);
            this._numPortSys.SpinButtonDisplayStyle = Infragistics.Win.ButtonDisplayStyle.Always;
            this._numPortSys.TabIndex = 9;
            // 
            // _chkLocal
            // 
            this._chkLocal.BackColor = System.Drawing.Color.Transparent;
            this._chkLocal.BackColorInternal = System.Drawing.Color.Transparent;
            this._chkLocal.Location = new System.Drawing.Point(5, 59);
            this._chkLocal.Name = "chkLocal";
            this._chkLocal.Size = new System.Drawing.Size(133, 20);
            this._chkLocal.TabIndex = 4;
            this._chkLocal.Text = CentralResource.LBL_LOCALPORT_NUMBER + ":";
            // 
            // _lblPortSys
            // 
            this._lblPortSys.BackColor = System.Drawing.Color.Transparent;
            this._lblPortSys.Location = new System.Drawing.Point(5, 109);
            this._lblPortSys.Name = "lblPortSys";
            this._lblPortSys.Size = new System.Drawing.Size(133, 20);
            this._lblPortSys.TabIndex = 8;
            this._lblPortSys.Text = CentralResource.LBL_SYSTEMPORT_NUMBER + ":";
            this._lblPortSys.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _numPortTcp
            // 
            this._numPortTcp.Location = new System.Drawing.Point(156, 86);
            this._numPortTcp.MinValue = 0;
            this._numPortTcp.Name = "numPortTcp";
            this._numPortTcp.PromptChar = ' ';
            this._numPortTcp.Size = new System.Drawing.Size(153, 21);
            this._numPortTcp.SpinButtonDisplayStyle = Infragistics.Win.ButtonDisplayStyle.Always;
            this._numPortTcp.TabIndex = 7;
            // 
            // _chkTcp
            // 
            this._chkTcp.BackColor = System.Drawing.Color.Transparent;
            this._chkTcp.BackColorInternal = System.Drawing.Color.Transparent;
            this._chkTcp.Location = new System.Drawing.Point(5, 86);
            this._chkTcp.Name = "chkTcp";
            this._chkTcp.Size = new System.Drawing.Size(133, 20);
            this._chkTcp.TabIndex = 6;
            this._chkTcp.Text = CentralResource.LBL_TCPPORT_NUMBER + ":";
            // 
            // _tabPageOthers
            // 
            this._tabPageOthers.Controls.Add(this._panel2);
            this._tabPageOthers.Location = new System.Drawing.Point(-10000, -10000);
            this._tabPageOthers.Name = "ultraTabPageControl3";
            this._tabPageOthers.Size = new System.Drawing.Size(372, 296);
            // 
            // _panel2
            // 
            this._panel2.Controls.Add(this._cmbExcep);
            this._panel2.Controls.Add(this._cmbLang);
            this._panel2.Controls.Add(this._lblExcep);
            this._panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this._panel2.Location = new System.Drawing.Point(0, 0);
            this._panel2.Name = "panel2";
            this._panel2.Size = new System.Drawing.Size(372, 296);
            this._panel2.TabIndex = 4;
            // 
            // _cmbExcep
            // 
            this._cmbExcep.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
            this._cmbExcep.Location = new System.Drawing.Point(148, 15);
            this._cmbExcep.Name = "cmbExcep";
            this._cmbExcep.Size = new System.Drawing.Size(218, 21);
            this._cmbExcep.TabIndex = 1;
            // 
            // _cmbLang
            // 
            this._cmbLang.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
            this._cmbLang.Location = new System.Drawing.Point(148, 39);
            this._cmbLang.Name = "cmbLang";
            // Read-only and invisible, so this combo on the Others page never takes user input.
            this._cmbLang.ReadOnly = true;
            this._cmbLang.Size = new System.Drawing.Size(218, 21);
            this._cmbLang.TabIndex = 3;
            this._cmbLang.Visible = false;
            // 
            // _lblExcep
            // 
            this._lblExcep.BackColor = System.Drawing.Color.Transparent;
            this._lblExcep.Location = new System.Drawing.Point(5, 15);
            this._lblExcep.Name = "lblExcep";
            this._lblExcep.Size = new System.Drawing.Size(137, 21);
            this._lblExcep.TabIndex = 0;
            this._lblExcep.Text = CentralResource.LBL_LOGEXCEPTIONTO + ":";
            this._lblExcep.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _lblLang
            // 
            this._lblLang.BackColor = System.Drawing.Color.Transparent;
            this._lblLang.Location = new System.Drawing.Point(5, 39);
            this._lblLang.Name = "lblLang";
            this._lblLang.Size = new System.Drawing.Size(137, 49);
            this._lblLang.TabIndex = 2;
            this._lblLang.Text = AppResource.FRM_LNG_LNG + ":";
            this._lblLang.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this._lblLang.Visible = true;
            // 
            // _tabPagePosLayouts
            // 
            this._tabPagePosLayouts.Controls.Add(this._panel10);
            this._tabPagePosLayouts.Location = new System.Drawing.Point(-10000, -10000);
            this._tabPagePosLayouts.Name = "ultraTabPageControl11";
            this._tabPagePosLayouts.Size = new System.Drawing.Size(372, 296);
            // 
            // _panel10
            // 
            this._panel10.Controls.Add(this._txtLayoutFolder);
            this._panel10.Controls.Add(this._lblLayoutFolder);
            this._panel10.Controls.Add(this._txtMainLayout);
            this._panel10.Controls.Add(this._txtPanelsFolder);
            this._panel10.Controls.Add(this._ultraLabel2);
            this._panel10.Controls.Add(this._ultraLabel1);
            this._panel10.Dock = System.Windows.Forms.DockStyle.Fill;
            this._panel10.Location = new System.Drawing.Point(0, 0);
            this._panel10.Name = "panel10";
            this._panel10.Size = new System.Drawing.Size(372, 296);
            this._panel10.TabIndex = 0;
            // 
            // _txtLayoutFolder
            // 
            _appearance15.Image = CentralResource.Delete;
            this._editorButton13.Appearance = _appearance15;
            // Keys let an EditorButtonClick handler tell the Delete and Add buttons apart through
            // e.Button.Key. No such handler is attached to the three layout editors in this class.
            this._editorButton13.Key = "Delete";
            _appearance16.Image = CentralResource.Lookup;
            this._editorButton14.Appearance = _appearance16;
            this._editorButton14.Key = "Add";
            this._txtLayoutFolder.ButtonsRight.Add(this._editorButton13);
            this._txtLayoutFolder.ButtonsRight.Add(this._editorButton14);
            this._txtLayoutFolder.Location = new System.Drawing.Point(5, 80);
            this._txtLayoutFolder.Name = "txtLayoutFolder";
            this._txtLayoutFolder.Size = new System.Drawing.Size(360, 21);
            this._txtLayoutFolder.TabIndex = 19;
            // 
            // _lblLayoutFolder
            // 
            this._lblLayoutFolder.Location = new System.Drawing.Point(5, 62);
            this._lblLayoutFolder.Name = "lblLayoutFolder";
            this._lblLayoutFolder.Size = new System.Drawing.Size(73, 12);
            this._lblLayoutFolder.TabIndex = 18;
            this._lblLayoutFolder.Text = AppResource.LBL_LAYOUT_FOLDER + ":";
            // 
            // _txtMainLayout
            // 
            _appearance17.Image = CentralResource.Delete;
            this._editorButton15.Appearance = _appearance17;
            this._editorButton15.Key = "Delete";
            _appearance18.Image = CentralResource.Lookup;
            this._editorButton16.Appearance = _appearance18;
            this._editorButton16.Key = "Add";
            this._txtMainLayout.ButtonsRight.Add(this._editorButton15);
            this._txtMainLayout.ButtonsRight.Add(this._editorButton16);
            this._txtMainLayout.Location = new System.Drawing.Point(5, 33);
            this._txtMainLayout.Name = "txtMainLayout";
            this._txtMainLayout.Size = new System.Drawing.Size(360, 21);
            this._txtMainLayout.TabIndex = 17;
            // 
            // _txtPanelsFolder
            // 
            _appearance19.Image = CentralResource.Delete;
            this._editorButton17.Appearance = _appearance19;
            this._editorButton17.Key = "Delete";
            _appearance20.Image = CentralResource.Lookup;
            this._editorButton18.Appearance = _appearance20;
            this._editorButton18.Key = "Add";
            this._txtPanelsFolder.ButtonsRight.Add(this._editorButton17);
            this._txtPanelsFolder.ButtonsRight.Add(this._editorButton18);
            this._txtPanelsFolder.Location = new System.Drawing.Point(5, 126);
            this._txtPanelsFolder.Name = "txtPanelsFolder";
            this._txtPanelsFolder.Size = new System.Drawing.Size(360, 21);
            this._txtPanelsFolder.TabIndex = 16;
            // 
            // _ultraLabel2
            // 
            this._ultraLabel2.AutoSize = true;
            this._ultraLabel2.Location = new System.Drawing.Point(5, 108);
            this._ultraLabel2.Name = "ultraLabel2";
            this._ultraLabel2.Size = new System.Drawing.Size(73, 14);
            this._ultraLabel2.TabIndex = 1;
            this._ultraLabel2.Text = AppResource.LBL_PANELS_FOLDER + ":";
            // 
            // _ultraLabel1
            // 
            this._ultraLabel1.AutoSize = true;
            this._ultraLabel1.Location = new System.Drawing.Point(5, 13);
            this._ultraLabel1.Name = "ultraLabel1";
            this._ultraLabel1.Size = new System.Drawing.Size(65, 14);
            this._ultraLabel1.TabIndex = 0;
            this._ultraLabel1.Text = AppResource.LBL_MAIN_LAYOUT + ":";
            // 
            // _tabPageSmtp
            // 
            this._tabPageSmtp.Controls.Add(this._panel11);
            this._tabPageSmtp.Location = new System.Drawing.Point(-10000, -10000);
            this._tabPageSmtp.Name = "ultraTabPageControl12";
            this._tabPageSmtp.Size = new System.Drawing.Size(372, 296);
            // 
            // _panel11
            // 
            this._panel11.Controls.Add(this._ultraGroupBox6);
            this._panel11.Dock = System.Windows.Forms.DockStyle.Fill;
            this._panel11.Location = new System.Drawing.Point(0, 0);
            this._panel11.Name = "panel11";
            this._panel11.Size = new System.Drawing.Size(372, 296);
            this._panel11.TabIndex = 0;
            // 
            // _ultraGroupBox6
            // 
            this._ultraGroupBox6.Controls.Add(this._txtSmtpUserName);
            this._ultraGroupBox6.Controls.Add(this._lblSmtpUserName);
            this._ultraGroupBox6.Controls.Add(this._lblEmailTo);
            this._ultraGroupBox6.Controls.Add(this._txtEmailTo);
            this._ultraGroupBox6.Controls.Add(this._btnTestMail);
            this._ultraGroupBox6.Controls.Add(this._ultraLabel3);
            this._ultraGroupBox6.Controls.Add(this._lblSmtpPort);
            this._ultraGroupBox6.Controls.Add(this.lblReqSecureConnection);
            this._ultraGroupBox6.Controls.Add(this.chkReqSecureConnection);
            this._ultraGroupBox6.Controls.Add(this._cmbAuth);
            this._ultraGroupBox6.Controls.Add(this._lblSmtpHost);
            this._ultraGroupBox6.Controls.Add(this._lblSmtpPassword);
            this._ultraGroupBox6.Controls.Add(this._txtSmtpPassword);
            this._ultraGroupBox6.Controls.Add(this._txtSmtpHost);
            this._ultraGroupBox6.Controls.Add(this._txtSmtpEmailFrom);
            this._ultraGroupBox6.Controls.Add(this._txtSmtpPort);
            this._ultraGroupBox6.Controls.Add(this._lblSmtpEmailFrom);
            this._ultraGroupBox6.Controls.Add(this._lblEmailSub);
            this._ultraGroupBox6.Controls.Add(this._txtEmailSub);
            this._ultraGroupBox6.Location = new System.Drawing.Point(5, 25);
            this._ultraGroupBox6.Name = "ultraGroupBox6";
            this._ultraGroupBox6.Size = new System.Drawing.Size(363, 282);
            this._ultraGroupBox6.TabIndex = 1;
            this._ultraGroupBox6.Text = AppResource.LBL_SMTP_SERVER;
            // 
            // _txtSmtpUserName
            // 
            this._txtSmtpUserName.Location = new System.Drawing.Point(106, 172);
            this._txtSmtpUserName.Name = "txtSmtpUserName";
            this._txtSmtpUserName.Size = new System.Drawing.Size(247, 21);
            this._txtSmtpUserName.TabIndex = 7;
            // 
            // _lblSmtpUserName
            // 
            this._lblSmtpUserName.Location = new System.Drawing.Point(6, 174);
            this._lblSmtpUserName.Name = "lblSmtpUserName";
            this._lblSmtpUserName.Size = new System.Drawing.Size(94, 23);
            this._lblSmtpUserName.TabIndex = 35;
            this._lblSmtpUserName.Text = AppResource.LBL_SMTP_USERNAME + ":";
            // 
            // _lblEmailTo
            // 
            this._lblEmailTo.Location = new System.Drawing.Point(6, 226);
            this._lblEmailTo.Name = "lblEmailTo";
            this._lblEmailTo.Size = new System.Drawing.Size(94, 23);
            this._lblEmailTo.TabIndex = 23;
            this._lblEmailTo.Text = AppResource.LBL_EMAIL_TO + ":";
            // 
            // _txtEmailTo
            // 
            this._txtEmailTo.Location = new System.Drawing.Point(106, 226);
            this._txtEmailTo.Name = "txtEmailTo";
            this._txtEmailTo.Size = new System.Drawing.Size(247, 21);
            this._txtEmailTo.TabIndex = 9;
            // 
            // _btnTestMail
            // 
            this._btnTestMail.Location = new System.Drawing.Point(255, 253);
            this._btnTestMail.Name = "btnTestMail";
            this._btnTestMail.Size = new System.Drawing.Size(98, 23);
            this._btnTestMail.TabIndex = 10;
            this._btnTestMail.Text = AppResource.CMD_TEST_MAIL;
            // Sends a test mail using the SMTP editors' current values.
            this._btnTestMail.Click += new System.EventHandler(this.btnTestMail_Click);
            // 
            // _ultraLabel3
            // 
            this._ultraLabel3.Location = new System.Drawing.Point(6, 95);
            this._ultraLabel3.Name = "ultraLabel3";
            this._ultraLabel3.Size = new System.Drawing.Size(94, 23);
            this._ultraLabel3.TabIndex = 33;
            this._ultraLabel3.Text = AppResource.LBL_AUTH + ":";
            // 
            // _lblSmtpPort
            // 
            this._lblSmtpPort.Location = new System.Drawing.Point(6, 48);
            this._lblSmtpPort.Name = "lblSmtpPort";
            this._lblSmtpPort.Size = new System.Drawing.Size(94, 23);
            this._lblSmtpPort.TabIndex = 21;
            this._lblSmtpPort.Text = AppResource.LBL_SMTP_PORT + ":";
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
            // With CheckAlign set to MiddleRight and a size of 14 by 13, only the box is drawn.
            // The text comes from lblReqSecureConnection beside it.
            this.chkReqSecureConnection.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.chkReqSecureConnection.Location = new System.Drawing.Point(179, 73);
            this.chkReqSecureConnection.Name = "chkReqSecureConnection";
            this.chkReqSecureConnection.Size = new System.Drawing.Size(14, 13);
            this.chkReqSecureConnection.TabIndex = 36;
            // 
            // _cmbAuth
            // 
            this._cmbAuth.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
            this._cmbAuth.Location = new System.Drawing.Point(106, 91);
            this._cmbAuth.Name = "cmbAuth";
            this._cmbAuth.Size = new System.Drawing.Size(141, 21);
            this._cmbAuth.TabIndex = 4;
            // Enables or disables the credential editors when the authentication mode changes.
            this._cmbAuth.SelectionChanged += new System.EventHandler(this.cmbAuth_SelectionChanged);
            // 
            // _lblSmtpHost
            // 
            this._lblSmtpHost.Location = new System.Drawing.Point(6, 19);
            this._lblSmtpHost.Name = "lblSmtpHost";
            this._lblSmtpHost.Size = new System.Drawing.Size(94, 23);
            this._lblSmtpHost.TabIndex = 22;
            this._lblSmtpHost.Text = AppResource.LBL_SMTP_HOST + ":";
            // 
            // _lblSmtpPassword
            // 
            this._lblSmtpPassword.Location = new System.Drawing.Point(6, 199);
            this._lblSmtpPassword.Name = "lblSmtpPassword";
            this._lblSmtpPassword.Size = new System.Drawing.Size(94, 23);
            this._lblSmtpPassword.TabIndex = 32;
            this._lblSmtpPassword.Text = AppResource.LBL_PASSWORD + ":";
            // 
            // _txtSmtpPassword
            // 
            this._txtSmtpPassword.Location = new System.Drawing.Point(106, 199);
            // Limits the typed SMTP password to 256 characters.
            this._txtSmtpPassword.MaxLength = 256;
            this._txtSmtpPassword.Name = "txtSmtpPassword";
            this._txtSmtpPassword.PasswordChar = '*';
            this._txtSmtpPassword.Size = new System.Drawing.Size(247, 21);
            this._txtSmtpPassword.TabIndex = 8;
            // 
            // _txtSmtpHost
            // 
            this._txtSmtpHost.Location = new System.Drawing.Point(106, 19);
            this._txtSmtpHost.Name = "txtSmtpHost";
            this._txtSmtpHost.Size = new System.Drawing.Size(247, 21);
            this._txtSmtpHost.TabIndex = 2;
            // 
            // _txtSmtpEmailFrom
            // 
            this._txtSmtpEmailFrom.Location = new System.Drawing.Point(106, 145);
            this._txtSmtpEmailFrom.Name = "txtSmtpEmailFrom";
            this._txtSmtpEmailFrom.Size = new System.Drawing.Size(247, 21);
            this._txtSmtpEmailFrom.TabIndex = 6;
            // 
            // _txtSmtpPort
            // 
            this._txtSmtpPort.Location = new System.Drawing.Point(106, 46);
            this._txtSmtpPort.Name = "txtSmtpPort";
            this._txtSmtpPort.Size = new System.Drawing.Size(141, 21);
            this._txtSmtpPort.TabIndex = 3;
            this._txtSmtpPort.MaxValue =  65535;
            // 
            // _lblSmtpEmailFrom
            // 
            this._lblSmtpEmailFrom.Location = new System.Drawing.Point(6, 147);
            this._lblSmtpEmailFrom.Name = "lblSmtpEmailFrom";
            this._lblSmtpEmailFrom.Size = new System.Drawing.Size(94, 23);
            this._lblSmtpEmailFrom.TabIndex = 29;
            this._lblSmtpEmailFrom.Text = AppResource.LBL_EMAIL_FROM + ":";
            // 
            // _lblEmailSub
            // 
            this._lblEmailSub.Location = new System.Drawing.Point(6, 121);
            this._lblEmailSub.Name = "lblEmailSub";
            this._lblEmailSub.Size = new System.Drawing.Size(94, 23);
            this._lblEmailSub.TabIndex = 26;
            this._lblEmailSub.Text = CentralResource.EmailSubject;
            // 
            // _txtEmailSub
            // 
            this._txtEmailSub.Location = new System.Drawing.Point(106, 118);
            this._txtEmailSub.Name = "txtEmailSub";
            // NullText is only displayed. Text stays empty, so Save and Close stores an empty
            // subject and the test mail is sent with an empty subject.
            this._txtEmailSub.NullText = CentralResource.TestEmail;
            this._txtEmailSub.Size = new System.Drawing.Size(247, 21);
            this._txtEmailSub.TabIndex = 5;
            // 
            // _ultraTab
            // 
            this._ultraTab.Controls.Add(this._tabPageShared);
            this._ultraTab.Controls.Add(this._tabPageDatabase);
            this._ultraTab.Controls.Add(this._tabPageConnection);
            this._ultraTab.Controls.Add(this._tabPageOthers);
            this._ultraTab.Controls.Add(this._tabPageServer);
            this._ultraTab.Controls.Add(this._tabPageTemplate);
            this._ultraTab.Controls.Add(this._tabPagePath);
            this._ultraTab.Controls.Add(this._tabPageEdc);
            this._ultraTab.Controls.Add(this._tabPageHqClient);
            this._ultraTab.Controls.Add(this._tabPagePosLayouts);
            this._ultraTab.Controls.Add(this._tabPageSmtp);
            this._ultraTab.Controls.Add(this._tabPageSettings);
            this._tabPagePath.Enabled = true;
            this._tabPageSmtp.Enabled = true;
            this._ultraTab.Dock = System.Windows.Forms.DockStyle.Fill;
            this._ultraTab.Location = new System.Drawing.Point(0, 0);
            this._ultraTab.Name = "ultraTab";
            // Controls placed on this page would be drawn on every tab. The page is empty here.
            this._ultraTab.SharedControlsPage = this._tabPageShared;
            this._ultraTab.Size = new System.Drawing.Size(376, 362);
            this._ultraTab.TabIndex = 4;
            this._ultraTab.TabLayoutStyle = Infragistics.Win.UltraWinTabs.TabLayoutStyle.Balanced;
            // The keys DB, FP, TEMPL, EDC, HQCNT, CN, SV, EX, POS_LAYOUT, SMTP and SETTINGS
            // identify the tabs in the Tabs collection.
            this._tabDatabase.Key = "DB";
            this._tabDatabase.TabPage = this._tabPageDatabase;
            this._tabDatabase.Text = CentralResource.Database;
            this._tabPath.Key = "FP";
            this._tabPath.TabPage = this._tabPagePath;
            this._tabPath.Text = CentralResource.Path;
            this._tabTemplate.Key = "TEMPL";
            this._tabTemplate.TabPage = this._tabPageTemplate;
            this._tabTemplate.Text = CentralResource.Template;
            // Template, EDC, HQ client, Connection, Server, Others and POS layouts are hidden.
            // That leaves Database, Path, SMTP and Settings as the only tabs the user can open.
            this._tabTemplate.Visible = false;
            this._tabEdc.Key = "EDC";
            this._tabEdc.TabPage = this._tabPageEdc;
            this._tabEdc.Text = CentralResource.EDC;
            this._tabEdc.Visible = false;
            this._tabHqClient.Key = "HQCNT";
            this._tabHqClient.TabPage = this._tabPageHqClient;
            this._tabHqClient.Text = CentralResource.HqClient;
            this._tabHqClient.Visible = false;
            this._tabConnection.Key = "CN";
            this._tabConnection.TabPage = this._tabPageConnection;
            this._tabConnection.Text = CentralResource.Connection;
            this._tabConnection.Visible = false;
            this._tabServer.Key = "SV";
            this._tabServer.TabPage = this._tabPageServer;
            this._tabServer.Text = CentralResource.Server;
            this._tabServer.Visible = false;
            this._tabOthers.Key = "EX";
            this._tabOthers.TabPage = this._tabPageOthers;
            this._tabOthers.Text = CentralResource.Others;
            this._tabOthers.Visible = false;
            this._tabPosLayouts.Key = "POS_LAYOUT";
            this._tabPosLayouts.TabPage = this._tabPagePosLayouts;
            this._tabPosLayouts.Text = CentralResource.PosLayouts;
            this._tabPosLayouts.Visible = false;
            this._tabSmtp.Key = "SMTP";
            this._tabSmtp.TabPage = this._tabPageSmtp;
            this._tabSmtp.Text = CentralResource.SMTP;
            this._tabSettings.TabPage = this._tabPageSettings;
            this._tabSettings.Text = AppResource.FRM_LISTSET;
            this._tabSettings.Key = "SETTINGS";
            // Display order follows this array. Among the visible tabs, it gives Database, Path,
            // SMTP, Settings.
            this._ultraTab.Tabs.AddRange(new Infragistics.Win.UltraWinTabControl.UltraTab[] {
            this._tabDatabase,
            this._tabPath,
            this._tabTemplate,
            this._tabEdc,
            this._tabHqClient,
            this._tabConnection,
            this._tabServer,
            this._tabOthers,
            this._tabPosLayouts,
            this._tabSmtp,
            this._tabSettings});
            // With four visible tabs and TabsPerRow set to 4, the balanced layout fits all visible
            // tabs in a single row.
            this._ultraTab.TabsPerRow = 4;
            // 
            // _tabPageShared
            // 
            this._tabPageShared.Location = new System.Drawing.Point(-10000, -10000);
            this._tabPageShared.Name = "ultraTabSharedControlsPage1";
            this._tabPageShared.Size = new System.Drawing.Size(372, 296);
            // 
            // _frmSetup_Fill_Panel
            // 
            // 
            // _frmSetup_Fill_Panel.ClientArea
            // 
            this._frmSetup_Fill_Panel.ClientArea.Controls.Add(this._ultraTab);
            this._frmSetup_Fill_Panel.Cursor = System.Windows.Forms.Cursors.Default;
            this._frmSetup_Fill_Panel.Dock = System.Windows.Forms.DockStyle.Fill;
            // The offset matches the dock areas: the left area is 8 wide and the top area is 151
            // high. The 376 by 362 size fills the rest of the 392 by 521 client area, since 8 +
            // 376 + 8 = 392 and 151 + 362 + 8 = 521.
            this._frmSetup_Fill_Panel.Location = new System.Drawing.Point(8, 151);
            this._frmSetup_Fill_Panel.Name = "frmSetup_Fill_Panel";
            this._frmSetup_Fill_Panel.Size = new System.Drawing.Size(376, 362);
            this._frmSetup_Fill_Panel.TabIndex = 0;
            // 
            // _frmSetup_Toolbars_Dock_Area_Left
            // 
            this._frmSetup_Toolbars_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._frmSetup_Toolbars_Dock_Area_Left.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._frmSetup_Toolbars_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Left;
            this._frmSetup_Toolbars_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
            this._frmSetup_Toolbars_Dock_Area_Left.InitialResizeAreaExtent = 8;
            this._frmSetup_Toolbars_Dock_Area_Left.Location = new System.Drawing.Point(0, 151);
            this._frmSetup_Toolbars_Dock_Area_Left.Name = "_frmSetup_Toolbars_Dock_Area_Left";
            this._frmSetup_Toolbars_Dock_Area_Left.Size = new System.Drawing.Size(8, 362);
            this._frmSetup_Toolbars_Dock_Area_Left.ToolbarsManager = this._ultraToolbarsManager1;
            // 
            // _ultraToolbarsManager1
            // 
            this._ultraToolbarsManager1.DesignerFlags = 1;
            // The manager places its dock areas and ribbon on the form itself.
            this._ultraToolbarsManager1.DockWithinContainer = form;
            this._ultraToolbarsManager1.DockWithinContainerBaseType = typeof(System.Windows.Forms.Form);
            // Starts a new group at Exit, so the application menu draws a separator between Save
            // And Close and Exit.
            this._buttonTool6.InstanceProps.IsFirstInGroup = true;
            // The application menu's left area lists the Save And Close and Exit instances.
            this._ultraToolbarsManager1.Ribbon.ApplicationMenu.ToolAreaLeft.NonInheritedTools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            this._buttonTool5,
            this._buttonTool6});
            // The ribbon has one Home tab with two caption-less groups, each holding one large
            // button: Save And Close and Exit.
            this._ribbonTab1.Caption = "Home";
            this._ribbonGroup1.Caption = "";
            this._buttonTool1.InstanceProps.PreferredSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
            this._ribbonGroup1.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            this._buttonTool1});
            this._ribbonGroup2.Caption = "";
            this._buttonTool3.InstanceProps.PreferredSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
            this._ribbonGroup2.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            this._buttonTool3});
            this._ribbonTab1.Groups.AddRange(new Infragistics.Win.UltraWinToolbars.RibbonGroup[] {
            this._ribbonGroup1,
            this._ribbonGroup2});
            this._ultraToolbarsManager1.Ribbon.NonInheritedRibbonTabs.AddRange(new Infragistics.Win.UltraWinToolbars.RibbonTab[] {
            this._ribbonTab1});
            this._ultraToolbarsManager1.Ribbon.Visible = true;
            this._ultraToolbarsManager1.Style = Infragistics.Win.UltraWinToolbars.ToolbarStyle.Office2010;
            // The large images are used where the ribbon draws the tool large, and the small
            // images where it draws it small, such as in the application menu.
            _appearance21.Image = global::MELDADEX.APP.Resources.CentralResource.Save_8_48;
            this._buttonSaveAndClose.SharedPropsInternal.AppearancesLarge.Appearance = _appearance21;
            _appearance22.Image = global::MELDADEX.APP.Resources.CentralResource.Save_8_24;
            this._buttonSaveAndClose.SharedPropsInternal.AppearancesSmall.Appearance = _appearance22;
            this._buttonSaveAndClose.SharedPropsInternal.Caption = CentralResource.SaveAndClose;
            // Attached to the root tool, so clicking any Save And Close instance in the ribbon or
            // menu runs OnButtonSaveAndCloseClick.
            this._buttonSaveAndClose.ToolClick += new Infragistics.Win.UltraWinToolbars.ToolClickEventHandler(this.OnButtonSaveAndCloseClick);
            _appearance23.Image = global::MELDADEX.APP.Resources.CentralResource.exit_10_48;
            this._buttonExit.SharedPropsInternal.AppearancesLarge.Appearance = _appearance23;
            _appearance24.Image = global::MELDADEX.APP.Resources.CentralResource.exit_10_24;
            this._buttonExit.SharedPropsInternal.AppearancesSmall.Appearance = _appearance24;
            this._buttonExit.SharedPropsInternal.Caption = CentralResource.Close;
            // Attached to the root Exit tool, so every Exit instance closes the form without
            // saving.
            this._buttonExit.ToolClick += new Infragistics.Win.UltraWinToolbars.ToolClickEventHandler(this.OnCloseButtonClick);
            // Registers the root tools, from which the keyed instances in the ribbon and menu
            // resolve their shared properties.
            this._ultraToolbarsManager1.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            this._buttonSaveAndClose,
            this._buttonExit});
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
            this._frmSetup_Toolbars_Dock_Area_Right.Size = new System.Drawing.Size(8, 362);
            this._frmSetup_Toolbars_Dock_Area_Right.ToolbarsManager = this._ultraToolbarsManager1;
            // 
            // _frmSetup_Toolbars_Dock_Area_Top
            // 
            this._frmSetup_Toolbars_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._frmSetup_Toolbars_Dock_Area_Top.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._frmSetup_Toolbars_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Top;
            this._frmSetup_Toolbars_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
            this._frmSetup_Toolbars_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
            this._frmSetup_Toolbars_Dock_Area_Top.Name = "_frmSetup_Toolbars_Dock_Area_Top";
            // The top dock area is 151 pixels high and holds the ribbon. The fill panel starts
            // directly below it.
            this._frmSetup_Toolbars_Dock_Area_Top.Size = new System.Drawing.Size(392, 151);
            this._frmSetup_Toolbars_Dock_Area_Top.ToolbarsManager = this._ultraToolbarsManager1;
            // 
            // _frmSetup_Toolbars_Dock_Area_Bottom
            // 
            this._frmSetup_Toolbars_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._frmSetup_Toolbars_Dock_Area_Bottom.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._frmSetup_Toolbars_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Bottom;
            this._frmSetup_Toolbars_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
            this._frmSetup_Toolbars_Dock_Area_Bottom.InitialResizeAreaExtent = 8;
            this._frmSetup_Toolbars_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 513);
            this._frmSetup_Toolbars_Dock_Area_Bottom.Name = "_frmSetup_Toolbars_Dock_Area_Bottom";
            this._frmSetup_Toolbars_Dock_Area_Bottom.Size = new System.Drawing.Size(392, 8);
            this._frmSetup_Toolbars_Dock_Area_Bottom.ToolbarsManager = this._ultraToolbarsManager1;
            // Resumes without an immediate layout pass. Group boxes and panels then call
            // PerformLayout, so their children are arranged once with all properties already set.
            this._tabPageDatabase.ResumeLayout(false);
            this._panel3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._ultraGroupBox5)).EndInit();
            this._ultraGroupBox5.ResumeLayout(false);
            this._ultraGroupBox5.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._txtDatabase)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._txtPassword)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._txtConnectionTimeout)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._txtUser)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._txtDbServer)).EndInit();
            this._panel4.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._txtPicture)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._txtRegNumber)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._txtStoreLogo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._cmbLanguage)).EndInit();
            this._tabPagePath.ResumeLayout(false);
            this._panel5.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._ultraGroupBox3)).EndInit();
            this._ultraGroupBox3.ResumeLayout(false);
            this._ultraGroupBox3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._txtActiveReport)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._txtReports)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._txtPictures)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._txtReceipts)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._txtLabel)).EndInit();
            this._tabPageTemplate.ResumeLayout(false);
            this._panel6.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._ultraGroupBox2)).EndInit();
            this._ultraGroupBox2.ResumeLayout(false);
            this._ultraGroupBox2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._txtAccStatment)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._txtTranReceive)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._txtInvTrans)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._txtPOReceive)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._txtPOrder)).EndInit();
            this._tabPageEdc.ResumeLayout(false);
            this._panel7.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._ultraGroupBox4)).EndInit();
            this._ultraGroupBox4.ResumeLayout(false);
            this._ultraGroupBox4.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._txtOffTimeout)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._txtOffDb)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._txtOffPwd)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._txtOffUname)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._txtOffServer)).EndInit();
            this._tabPageConnection.ResumeLayout(false);
            this._panel1.ResumeLayout(false);
            this._panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._txtSPN)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._cmbTransport)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._txtCnServer)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._numPortNumber)).EndInit();
            this._tabPageServer.ResumeLayout(false);
            this._panel8.ResumeLayout(false);
            this._panel8.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._numSession)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._txtIPServer)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._numPortLocal)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._numPortSys)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._chkLocal)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._numPortTcp)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._chkTcp)).EndInit();
            this._tabPageOthers.ResumeLayout(false);
            this._panel2.ResumeLayout(false);
            this._panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._cmbExcep)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._cmbLang)).EndInit();
            this._tabPagePosLayouts.ResumeLayout(false);
            this._panel10.ResumeLayout(false);
            this._panel10.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._txtLayoutFolder)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._txtMainLayout)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._txtPanelsFolder)).EndInit();
            this._tabPageSmtp.ResumeLayout(false);
            this._panel11.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._ultraGroupBox6)).EndInit();
            this._ultraGroupBox6.ResumeLayout(false);
            this._ultraGroupBox6.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._txtSmtpUserName)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._txtEmailTo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._cmbAuth)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._txtSmtpPassword)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._txtSmtpHost)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._txtSmtpEmailFrom)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._txtSmtpPort)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._txtEmailSub)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._ultraTab)).EndInit();
            this._tabPageSettings.ResumeLayout(false);
            this._panelSettings.ResumeLayout(false);
            this._ultraTab.ResumeLayout(false);
            this._frmSetup_Fill_Panel.ClientArea.ResumeLayout(false);
            this._frmSetup_Fill_Panel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._ultraToolbarsManager1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkReqSecureConnection)).EndInit();
            // The form is resumed last, after every child container, so the whole tree is laid out
            // together.
            form.ResumeLayout(false);
        }

        /// <summary>
        /// Makes Enable/Disable of Email Auth textbox
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void cmbAuth_SelectionChanged(object sender, EventArgs e)
        {
            // None disables the credential editors and clears their text, so Save and Close stores
            // empty credentials and the test mail does not require them. Any other mode re-enables
            // both editors without restoring the cleared text.
            if ((SmtpAuthentication)_cmbAuth.Value == SmtpAuthentication.None)
            {
                _txtSmtpPassword.Enabled = false;
                _txtSmtpUserName.Enabled = false;
                _txtSmtpPassword.Text = "";
                _txtSmtpUserName.Text = "";
            }
            else
            {
                _txtSmtpPassword.Enabled = true;
                _txtSmtpUserName.Enabled = true;
            }
        }

        /// <summary>
        /// Opens the shared folder dialog at the current reports path. Only an OK result replaces
        /// the editor text, so cancelling keeps the previous value.
        /// </summary>
        private void txtReports_EditorButtonClick(object sender, EditorButtonEventArgs e)
        {
            folderBrowser.Description = AppResource.FOLDER_BROWSE_DESC;
            folderBrowser.SelectedPath = this._txtReports.Text;

            if (folderBrowser.ShowDialog() == DialogResult.OK)
            {
                this._txtReports.Text = folderBrowser.SelectedPath;
            }
        }

        /// <summary>
        /// Same flow for the ActiveReports path. The dialog starts at the editor's current text,
        /// and the text changes only on OK.
        /// </summary>
        private void TxtActiveReport_EditorButtonClick(object sender, EditorButtonEventArgs e)
        {
            folderBrowser.Description = AppResource.FOLDER_BROWSE_DESC;
            folderBrowser.SelectedPath = this._txtActiveReport.Text;

            if (folderBrowser.ShowDialog() == DialogResult.OK)
            {
                this._txtActiveReport.Text = folderBrowser.SelectedPath;
            }
        }

        /// <summary>
        /// Same flow for the pictures path. The dialog starts at _txtPictures.Text, and a chosen
        /// folder is written back there.
        /// </summary>
        private void txtPicture_EditorButtonClick(object sender, EditorButtonEventArgs e)
        {
            folderBrowser.Description = AppResource.FOLDER_BROWSE_DESC;
            folderBrowser.SelectedPath = this._txtPictures.Text;

            if (folderBrowser.ShowDialog() == DialogResult.OK)
            {
                this._txtPictures.Text = folderBrowser.SelectedPath;
            }
        }

        /// <summary>
        /// Appends Pictures to the full path of the entry executable, then removes the
        /// "&lt;assembly name&gt;.exe\" segment. For C:\App\Admin.exe with assembly name Admin, the
        /// combined path C:\App\Admin.exe\Pictures becomes C:\App\Pictures. The Replace call is
        /// case-sensitive and removes every occurrence of that segment.
        /// </summary>
        public static string GetApplicationPath()
        {
            string executableLocation = Path.Combine(System.Reflection.Assembly.GetEntryAssembly().Location, "Pictures");
            string appName = System.Reflection.Assembly.GetEntryAssembly().GetName().Name + ".exe" + "\\";
            return executableLocation.Replace(appName, "");
        }

        /// <summary>
        /// Shows an open-file dialog and returns the chosen full path. It returns an empty string
        /// when the user cancels or when setting up or showing the dialog throws, in which case the
        /// error is also shown.
        /// </summary>
        public string FileDialog(string filterString, string path, string Title)
        {
            try
            {
                OpenFileDialog openFileDialog1 = new OpenFileDialog();

                if (!string.IsNullOrEmpty(Title))
                    openFileDialog1.Title = Title;
                else
                    openFileDialog1.Title = "Open";

                openFileDialog1.Filter = filterString;
                // FilterIndex is 1-based, so the second filter entry is preselected. For
                // "Images|*.png|All|*.*", the entry All (*.*) is chosen.
                openFileDialog1.FilterIndex = 2;
                // The dialog opens in the folder of path and prefills its file name without the
                // extension. For C:\Docs\logo.png it starts in C:\Docs with logo entered.
                openFileDialog1.InitialDirectory = System.IO.Path.GetDirectoryName(path);
                openFileDialog1.FileName = System.IO.Path.GetFileNameWithoutExtension(path);

                if (openFileDialog1.ShowDialog() == DialogResult.OK)
                {
                    return openFileDialog1.FileName;
                }
                return "";
            }
            catch (Exception ex)
            {
                Dialog.HandleError(ex.Message);
                return "";
            }
        }


        /// <summary>
        /// Validates the SMTP editors in two passes. First, non-empty To and From addresses are
        /// checked for format; isValidEmail shows its own warning, and focus moves to the bad
        /// field. Second, every required field that is still empty is listed in one warning. Only
        /// if both passes succeed is the mail sent with settings built from the current editors. An
        /// SmtpException shows its raw message; any other exception goes to Dialog.HandleError.
        /// </summary>
        private void btnTestMail_Click(object sender, System.EventArgs e)
        {
            try
            {
                // Empty addresses skip the format check and are reported by the required-field
                // pass instead.
                if (!string.IsNullOrEmpty(_txtEmailTo.Text))
                {
                    if (!isValidEmail(_txtEmailTo.Text))
                    {
                        _txtEmailTo.Focus();
                        return;
                    }
                }

                if (!string.IsNullOrEmpty(_txtSmtpEmailFrom.Text))
                {
                    if (!isValidEmail(_txtSmtpEmailFrom.Text))
                    {
                        _txtSmtpEmailFrom.Focus();
                        return;
                    }
                }

                StringBuilder msg = new StringBuilder();

                if (string.IsNullOrEmpty(this._txtSmtpHost.Text))
                {
                    // The interpolation yields the line 'SMTP Host', quotes included. With both
                    // the host empty and the port at 0, the warning lists 'SMTP Host' and 'SMTP
                    // Port' on separate lines above the required-fields text.
                    msg.AppendLine(($"'{"SMTP Host"}'"));
                }

                // Convert.ToInt32 of a null editor value is 0, so an empty port counts as missing.
                if (Convert.ToInt32(_txtSmtpPort.Value) == 0)
                {
                    msg.AppendLine(($"'{"SMTP Port"}'"));
                }

                if (string.IsNullOrEmpty(this._txtSmtpEmailFrom.Text))
                {
                    msg.AppendLine(($"'{"Email From"}'"));
                }

                // User name and password are required only in Custom mode. After None,
                // cmbAuth_SelectionChanged has already cleared them.
                if ((SmtpAuthentication)_cmbAuth.Value == SmtpAuthentication.Custom)
                {
                    if (string.IsNullOrEmpty(this._txtSmtpUserName.Text))
                    {
                        msg.AppendLine("'User Name'");
                    }

                    if (string.IsNullOrEmpty(this._txtSmtpPassword.Text))
                    {
                        msg.AppendLine("'Password'");
                    }
                }
                if (string.IsNullOrEmpty(this._txtEmailTo.Text))
                {
                    msg.AppendLine("'Email To'");
                }

                // Any missing field stops the send, so no mail is attempted with incomplete
                // settings.
                if (msg.Length > 0)
                {
                    MessageBox.Show(string.Format
                        (
                        "{0}\r\n{1}",
                            msg.ToString(),
                             AppResource.VAL_SMTP_REQUIRED_FIELDS
                        ),
                        CentralResource.RMHCENTRALADMINISTRATOR,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Warning
                    );
                    return;
                }

                // Uses the values in the editors, including unsaved edits, not the stored
                // configuration.
                var emailsettings = this.GetEmailsettings();

                // The WaitCursor object is disposed as soon as SendEmail returns or throws.
                using (new WaitCursor(this._btnTestMail))
                {
                    _smtpClientHelper.SendEmail(emailsettings, _txtEmailTo.Text, _txtEmailSub.Text.Trim(), AppResource.LBL_TEST_EMAIL_MESSAGE);
                }

                // Reached only when SendEmail returned without throwing.
                MessageBox.Show(AppResource.MSG_SMTP_EMAIL_SEND, CentralResource.RMHCENTRALADMINISTRATOR, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (SmtpException ex)
            {
                // SMTP failures show the exception's own message with the administrator caption.
                MessageBox.Show(ex.Message, CentralResource.RMHCENTRALADMINISTRATOR);
            }
            catch (Exception ex)
            {
                Dialog.HandleError(ex.Message);
                return;
            }
        }


        /// <summary>
        /// Maps the SMTP editors to a connection model, trimming every text value. The editor user
        /// name and password go into Credential, while the model's UserName receives the From
        /// address.
        /// </summary>
        private SmptConnectionSettingsModel GetEmailsettings()
        {
            SmptConnectionSettingsModel emailsettings = new SmptConnectionSettingsModel();

            emailsettings.Credential = new NetworkCredential();
            // The combo value is unboxed straight to SmtpAuthentication, the enum type its items
            // were created with.
            emailsettings.Authentication = (SmtpAuthentication)_cmbAuth.Value;
            emailsettings.Credential.UserName = this._txtSmtpUserName.Text.Trim();
            emailsettings.Credential.Password = this._txtSmtpPassword.Text.Trim();
            emailsettings.UserName = this._txtSmtpEmailFrom.Text.Trim();
            emailsettings.Credential.Domain = "";
            emailsettings.Host = this._txtSmtpHost.Text.Trim();
            emailsettings.Port = Convert.ToInt32(_txtSmtpPort.Value);
            emailsettings.RequireSecureConnection = chkReqSecureConnection.Checked;
            return emailsettings;
        }

        //based on email id implement valid email id validation
        public static bool isValidEmail(string inputEmail)
        {
            Regex regex = new Regex(@"^([a-zA-Z0-9_\-\.\+\']+)@((\[[0-9]{1,3}\.[0-9]{1,3}\.[0-9]{1,3}\.)|(([a-zA-Z0-9\-]+\.)+))([a-zA-Z]{2,4}|[0-9]{1,3})(\]?)$");
            if (regex.IsMatch(inputEmail))
            {
                return true;
            }
            else
            {
                MessageBox.Show(AppResource.MSG_VALIDEMAIL, CentralResource.RMHCENTRALADMINISTRATOR, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
        }
        /// <summary>
        /// Moves inline base64 PNG images of an HTML mail body into inline attachments. For each
        /// "&lt;img" that has a later "&lt;/img&gt;", it takes the first src="..." inside the tag.
        /// If that value starts with data:image/png;base64, the payload is decoded into an
        /// attachment with a new GUID content id, and every occurrence of that src in the body is
        /// replaced with src="cid:&lt;guid&gt;". Tags without a closing "&lt;/img&gt;" are left
        /// unchanged, and a payload that is not valid base64 throws out of this method.
        /// </summary>
        public static void ProcessBase64Image(System.Net.Mail.MailMessage message)
        {
            String body = message.Body;
            Regex reg = new Regex("src=\"(.*?)\"");
            int imagePosEnd = 0;
            int imagePosStart = -1;
            // The loop ends when no further "<img" is found, or when the search position reaches
            // the end of the body.
            while (imagePosEnd >= 0 && imagePosEnd < body.Length)
            {
                imagePosEnd = body.IndexOf("<img", imagePosEnd);
                if (imagePosEnd < 0 || imagePosEnd > body.Length)
                    break;
                // Moving one past the "<" makes the next search start after this tag. The captured
                // text then begins at "img", for example img
                // src="data:image/png;base64,<payload>">.
                imagePosEnd++;
                imagePosStart = body.IndexOf("</img>", imagePosEnd);
                if (imagePosStart >= 0 && imagePosStart <= body.Length)
                {
                    // Everything between the opening tag and its "</img>" is captured, so the src
                    // match is limited to this one tag.
                    String imgTag = body.Substring(imagePosEnd, imagePosStart - imagePosEnd);

                    Match m = reg.Match(imgTag);
                    if (m != null && m.Value.Length != 0)
                    {
                        String _srcImg = m.Value;
                        // Removes the closing quote, so that after the prefix is stripped only the
                        // base64 payload remains.
                        _srcImg = _srcImg.Remove(_srcImg.Length - 1);
                        if (_srcImg.StartsWith("src=\"data:image/png;base64,"))
                        {
                            _srcImg = _srcImg.Remove(0, "src=\"data:image/png;base64,".Length);

                            if (!string.IsNullOrWhiteSpace(_srcImg))
                            {
                                // A new GUID serves as both the attachment name and its content
                                // id, so the cid reference written into the body matches this
                                // attachment.
                                Guid contentID = Guid.NewGuid();
                                Attachment embeded = new Attachment(new MemoryStream(Convert.FromBase64String(_srcImg)), contentID.ToString(), "image/png");
                                embeded.TransferEncoding = TransferEncoding.Base64;
                                // Marking the attachment inline with a content id lets mail
                                // clients show it where the cid reference appears instead of
                                // listing it as a separate file.
                                embeded.ContentDisposition.Inline = true;
                                embeded.ContentId = contentID.ToString();
                                message.Attachments.Add(embeded);
                                // Replace works on the whole body, so an identical data URI
                                // appearing in several tags is pointed at this single attachment.
                                body = body.Replace(m.Value, string.Format("src=\"cid:{0}\"", contentID.ToString()));
                            }
                        }
                    }
                }
            }
            // The body is written back once, after every tag has been processed.
            message.Body = body;
        }
    }
}
