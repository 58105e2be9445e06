/*
 * Builds the settings dialog and prepares its controls, which are arranged in tabs for the primary
 * and offline databases, registration, POS layout and SMTP mail. The constructor first calls
 * InitializeComponent and then fills the fixed combo boxes. It then wires the browse and
 * authentication handlers, applies localized captions through AssignLabel, and loads every culture
 * into the language combo through BindLanguage. At run time, the editor-button handlers fill path
 * text boxes from folder or file dialogs. The authentication radio handlers enable or disable the
 * credential fields that belong with the chosen login mode.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Globalization;
using System.Data.SqlClient;
using System.Data.Sql;
using System.Net.Sockets;
using System.Diagnostics;

using MELDADEX.Framework;
using MELDADEX.APP.DB;
using MELDADEX.APP.Common;

using MELDADEX.APP.Forms.Common;

using Microsoft.Win32;
using Infragistics.Win;
using Infragistics.Win.UltraWinToolbars;

using System.Security.Principal;
using System.Security.AccessControl;
using MELDADEX.APP.Resources;

namespace MELDADEX.APP.Admin.Core
{
    internal partial class frmSetup : Form
    {
        /// <summary>
        /// The constructor starts using these controls right after InitializeComponent, so they
        /// must all exist by the time that call returns.
        /// </summary>
        private Infragistics.Win.UltraWinTabControl.UltraTabControl ultraTab;
        private Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage ultraTabSharedControlsPage1;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl1;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl2;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl3;
        private Infragistics.Win.UltraWinEditors.UltraComboEditor cmbExcep;
        private System.Windows.Forms.Label lblExcep;
        private Infragistics.Win.UltraWinEditors.UltraComboEditor cmbLang;
        private System.Windows.Forms.Label lblLang;
        private Infragistics.Win.Misc.UltraButton cmdTest2;
        private System.Windows.Forms.Label lblCnServer;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtCnServer;
        private System.Windows.Forms.Label lblPortNumber;
        private Infragistics.Win.UltraWinEditors.UltraNumericEditor numPortNumber;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl4;
        private Infragistics.Win.UltraWinEditors.UltraComboEditor cmbTransport;
        private System.Windows.Forms.Label lblTransport;
        private System.Windows.Forms.Label lblSPN;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtSPN;
        private System.Windows.Forms.Label lblIPServer;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtIPServer;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkTcp;
        private Infragistics.Win.UltraWinEditors.UltraNumericEditor numPortTcp;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkLocal;
        private Infragistics.Win.UltraWinEditors.UltraNumericEditor numPortLocal;
        private Infragistics.Win.UltraWinEditors.UltraNumericEditor numPortSys;
        private System.Windows.Forms.Label lblPortSys;
        private Infragistics.Win.UltraWinEditors.UltraNumericEditor numSession;
        private System.Windows.Forms.Label lblSession;
        private System.ComponentModel.IContainer components;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl5;
        private System.Windows.Forms.FolderBrowserDialog folderBrowser;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl6;
        private Infragistics.Win.Misc.UltraGroupBox ultraGroupBox1;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private Infragistics.Win.UltraWinEditors.UltraComboEditor cmbLanguage;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtStoreLogo;
        private Infragistics.Win.Misc.UltraGroupBox ultraGroupBox2;
        private System.Windows.Forms.Label lblFPReports;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtPOrder;
        private System.Windows.Forms.Label label5;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtPOReceive;
        private System.Windows.Forms.Label label8;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtAccStatment;
        private System.Windows.Forms.Label label7;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtTranReceive;
        private System.Windows.Forms.Label label6;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtInvTrans;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl7;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl8;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl9;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl10;
        private Infragistics.Win.Misc.UltraGroupBox ultraGroupBox3;
        private System.Windows.Forms.Label lblPictures;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtPictures;
        private System.Windows.Forms.Label lblReceipts;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtReceipts;
        private System.Windows.Forms.Label lblLabels;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtLabel;
        private Infragistics.Win.Misc.UltraGroupBox ultraGroupBox4;
        private System.Windows.Forms.Label label13;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtOffServer;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label label12;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtOffPwd;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtOffUname;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtOffDb;
        private Infragistics.Win.Misc.UltraButton btnTestDbConnection;
        private Infragistics.Win.Misc.UltraGroupBox ultraGroupBox5;
        private Infragistics.Win.Misc.UltraButton cmdSecurrity;
        /// <summary>
        /// optSqlAuth and optWinAuth select the login mode for the primary server; rdbSqlAuth and
        /// rdbWinAuth further down are the matching pair that AssignLabel captions for the offline
        /// server.
        /// </summary>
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
        private Infragistics.Win.UltraWinEditors.UltraNumericEditor txtRegNumber;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.RadioButton rdbSqlAuth;
        private System.Windows.Forms.RadioButton rdbWinAuth;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.Panel panel5;
        private System.Windows.Forms.Panel panel6;
        private System.Windows.Forms.Panel panel7;
        private System.Windows.Forms.Panel panel8;
        private System.Windows.Forms.Panel panel9;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl11;
        private System.Windows.Forms.Panel panel10;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtMainLayout;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtPanelsFolder;
        private Infragistics.Win.Misc.UltraLabel ultraLabel2;
        private Infragistics.Win.Misc.UltraLabel ultraLabel1;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtLayoutFolder;
        private Infragistics.Win.Misc.UltraLabel lblLayoutFolder;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl12;
        private System.Windows.Forms.Panel panel11;
        private Infragistics.Win.Misc.UltraLabel lblSmtpPassword;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtSmtpPassword;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtSmtpEmailFrom;
        private Infragistics.Win.Misc.UltraLabel lblSmtpEmailFrom;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtEmailSub;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtEmailTo;
        private Infragistics.Win.Misc.UltraLabel lblEmailSub;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtSmtpPort;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtSmtpHost;
        private Infragistics.Win.Misc.UltraLabel lblEmailTo;
        private Infragistics.Win.Misc.UltraLabel lblSmtpHost;
        private Infragistics.Win.Misc.UltraLabel lblSmtpPort;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkEReceipt;
        private Infragistics.Win.Misc.UltraLabel lblERecipt;
        private Infragistics.Win.Misc.UltraLabel ultraLabel3;
        private Infragistics.Win.UltraWinEditors.UltraComboEditor cmbAuth;
        private Infragistics.Win.Misc.UltraGroupBox ultraGroupBox6;
        private Infragistics.Win.Misc.UltraButton btnTestMail;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtSmtpUserName;
        private Infragistics.Win.Misc.UltraLabel lblSmtpUserName;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtPicture;
        private Infragistics.Win.Misc.UltraLabel lblPic;
        private rrSmtpConnection smtp;
        private System.Windows.Forms.Label lblReports;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtReports;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtActiveReport;
        private Infragistics.Win.Misc.UltraLabel lblActiveReport;
        private Infragistics.Win.Misc.UltraLabel lblDataBaseConnTimeOut;
        /// <summary>
        /// Connection timeout for the primary server; its enabled state follows optWinAuth together
        /// with the user and password boxes.
        /// </summary>
        private Infragistics.Win.UltraWinEditors.UltraNumericEditor txtTimeOutConn;
        private Infragistics.Win.UltraWinEditors.UltraNumericEditor txtOffTimeout;
        private Infragistics.Win.Misc.UltraLabel lblReqSecureConnection;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkReqSecureConnection;

        /// <summary>
        /// Settings object exposed to callers; it can be read or replaced from outside the form.
        /// </summary>
        public rrConnectConfigureParam TabParam { get; set; }


        /// <summary>
        /// Only this class can assign the name, while callers can read it.
        /// </summary>
        public  string CurrentConfigurationFileName { get; private set; }

        /// <summary>
        /// Subscribers receive a single string argument each time the event is raised.
        /// </summary>
        public event Action<string> ConfigurationFileSavedAs;

        /// <summary>
        /// Starts at the zero value of ExceptionModeEnum, not at a named member chosen here.
        /// </summary>
        ExceptionModeEnum exmOld = 0;
        rrConfigDatabase _db;
        SqlDatabase _database;
        #region Methodes
        public frmSetup()
        {
            // Must run first, because every line after it reads or configures controls that have
            // to exist already.
            this.InitializeComponent();



            // Installs a creation filter on the toolbar manager, which lets it adjust the toolbar
            // UI elements as they are created.
            this.ultraToolbarsManager1.CreationFilter = new HideFileMenuCreationFilter();

            // The only interface language offered is English, stored under the key 0, and index 0
            // then selects it.
            this.cmbLang.Items.Add(0, "English");

            cmbLang.SelectedIndex = 0;

            //Exception
            this.cmbExcep.Items.Add(ExceptionModeEnum.None, "None");
            // Each item's data value is the enum member itself, so the combo's Value yields an
            // ExceptionModeEnum. Index 0 makes None the starting choice.
            this.cmbExcep.Items.Add(ExceptionModeEnum.File, "File");
            this.cmbExcep.Items.Add(ExceptionModeEnum.EventLog, "Event Log");
            cmbExcep.SelectedIndex = 0;

            //Endpoint
            cmbTransport.Items.Add(EndpointTransportEnum.Local, "Local");
            // Items are keyed by EndpointTransportEnum, with Local added first so it becomes the
            // default when SelectedIndex is set to 0.
            cmbTransport.Items.Add(EndpointTransportEnum.Tcp, "Tcp");
            cmbTransport.SelectedIndex = 0;

            // The change-password button and the Windows-auth option are wired here in code rather
            // than in the designer file.
            this.cmdSecurrity.Click += new System.EventHandler(this.cmdSecurrity_Click);
            this.optWinAuth.CheckedChanged += new System.EventHandler(this.optWinAuth_CheckedChanged);

            // Each of the three layout editors shares the same pattern: its "Add" button opens a
            // dialog and its "Delete" button clears the value.
            this.txtMainLayout.EditorButtonClick += TxtMainLayout_EditorButtonClick;
            this.txtPanelsFolder.EditorButtonClick += TxtPanelsFolder_EditorButtonClick;
            this.txtLayoutFolder.EditorButtonClick += txtLayoutFolder_EditorButtonClick;

            // Captions are assigned after InitializeComponent, so the localized resource text
            // replaces any text the designer set.
            this.AssignLabel();

            this.Text = MELDADEX.APP.Resources.AppResource.APP_Configuration;

            // BindLanguage sets MaxMRUItems to 8 a moment later, so the value 8 is what holds once
            // construction finishes.
            cmbLanguage.MaxMRUItems = 6;

            BindLanguage();

            // The combo is cleared and then refilled with one Anonymous item. Setting Value to
            // that same member afterwards makes it the selected entry.
            cmbAuth.Items.Clear();
            cmbAuth.Items.AddRange(new ValueListItem[] {
                new ValueListItem(SmtpAuthenticationMethod.Anonymous, MELDADEX.APP.Resources.AppResource.REPORT_GRP_CUSTOM)
            });

            cmbAuth.Value = SmtpAuthenticationMethod.Anonymous;

            this.txtPicture.EditorButtonClick += new Infragistics.Win.UltraWinEditors.EditorButtonEventHandler(this.txtPicture_EditorButtonClick);

            this.txtActiveReport.EditorButtonClick += new Infragistics.Win.UltraWinEditors.EditorButtonEventHandler(this.TxtActiveReport_EditorButtonClick);

            // This handler reacts when optSqlAuth changes state, in either direction.
            this.optSqlAuth.CheckedChanged += new EventHandler(this.OptSqlAuth_CheckedChanged);
        }

        /// <summary>
        /// Opens the shared folder browser at the path already typed in the box. The text changes
        /// only when the user confirms with OK, so cancelling keeps the previous value.
        /// </summary>
        private void TxtActiveReport_EditorButtonClick(object sender, Infragistics.Win.UltraWinEditors.EditorButtonEventArgs e)
        {
            folderBrowser.Description = MELDADEX.APP.Resources.AppResource.FOLDER_BROWSE_DESC;
            folderBrowser.SelectedPath = this.txtActiveReport.Text;

            //Enter the Folder
            if (folderBrowser.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                this.txtActiveReport.Text = folderBrowser.SelectedPath;
            }

        }
        /// <summary>
        /// Lets the user pick a store picture file, starting either in the Pictures folder under
        /// the application path or in the path already in the box.
        /// </summary>
        private void txtPicture_EditorButtonClick(object sender, Infragistics.Win.UltraWinEditors.EditorButtonEventArgs e)
        {
            try
            {
                // The filter holds five description and pattern pairs: bitmap, GIF, TIFF, JPEG and
                // all files.
                string strExt = "Bitmap Files (*.bmp)|*.bmp|GIF Files (*.gif)|*.gif|TIFF Files (*.tif)|*.tif|JPEG Files(*.jpg)|*.jpg|All files (*.*)|*.*";
                string strInitialDir;

                // For an empty box, the dialog starts in "<application path>\Pictures"; any other
                // text is used as the starting directory as it stands.
                if ((this.txtPicture.Text == ""))
                    strInitialDir = GetApplicationPath() + "\\Pictures";
                else
                    strInitialDir = this.txtPicture.Text;

                string sPath = "";
                // The box is overwritten only when FileDialog returns a non-empty path, so an
                // empty result leaves the old value in place.
                sPath = this.FileDialog(strExt, strInitialDir, "Pictures");
                if (!string.IsNullOrEmpty(sPath))
                    this.txtPicture.Text = sPath;
            }
            catch
            {
            }
        }
        /// <summary>
        /// Dispatches on the key of the editor button that was clicked. Any key other than "Add" or
        /// "Delete" falls through the switch and does nothing.
        /// </summary>
        private void txtLayoutFolder_EditorButtonClick(object sender, Infragistics.Win.UltraWinEditors.EditorButtonEventArgs e)
        {
            string key = e.Button.Key;
            switch (key)
            {
                //Add
                case "Add":
                    // A new dialog is created on each click and starts in the Layout folder under
                    // the application path. It does not start from the current text of the box.
                    System.Windows.Forms.FolderBrowserDialog dlg = new FolderBrowserDialog();
                    dlg.SelectedPath = System.IO.Path.Combine(GetApplicationPath(), "Layout");

                    // Returning on anything other than OK leaves the current folder text
                    // untouched.
                    if (dlg.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                    return;

                    this.txtLayoutFolder.Text = dlg.SelectedPath;

                    break;

                //Delete
                case "Delete":
                    // Delete clears the text and stores the boxed integer 0 in Tag, so code that
                    // reads Tag sees 0 rather than null.
                    this.txtLayoutFolder.Text = "";
                    this.txtLayoutFolder.Tag = 0;

                    break;

            }

        }
        /// <summary>
        /// Works the same way as the layout-folder handler, except that the browse dialog starts in
        /// the Panels folder under the application path.
        /// </summary>
        private void TxtPanelsFolder_EditorButtonClick(object sender, Infragistics.Win.UltraWinEditors.EditorButtonEventArgs e)
        {
            string key = e.Button.Key;
            switch (key)
            {
                //Add
                case "Add":
                    System.Windows.Forms.FolderBrowserDialog dlg = new FolderBrowserDialog();
                    // For example, with an application path of C:\App the dialog opens at
                    // C:\App\Panels.
                    dlg.SelectedPath = System.IO.Path.Combine(GetApplicationPath(), "Panels");

                    if (dlg.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                        return;

                    this.txtPanelsFolder.Text = dlg.SelectedPath;

                    break;

                //Delete
                case "Delete":
                    // Resets the box to empty text and a Tag of 0, the same as the other Delete
                    // handlers.
                    this.txtPanelsFolder.Text = "";
                    this.txtPanelsFolder.Tag = 0;

                    break;

            }
        }

        /// <summary>
        /// Picks the main layout as a single XAML file instead of a folder. Delete empties the box
        /// and sets its Tag to 0.
        /// </summary>
        private void TxtMainLayout_EditorButtonClick(object sender, Infragistics.Win.UltraWinEditors.EditorButtonEventArgs e)
        {
            string key = e.Button.Key;
            switch (key)
            {
                //Add
                case "Add":
                    OpenFileDialog dlg = new OpenFileDialog();
                    // Only *.xaml files are offered, because the filter has no all-files entry.
                    dlg.Filter = "Xaml files (*.xaml)|*.xaml";

                    if (dlg.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                        return;

                    this.txtMainLayout.Text = dlg.FileName;

                    break;

                //Delete
                case "Delete":
                    this.txtMainLayout.Text = "";
                    this.txtMainLayout.Tag = 0;

                    break;

            }
        }
        /// <summary>
        /// Fills cmbLanguage with every culture .NET knows about, storing each culture's name as
        /// the item value. An eight-entry recently-used list is shown above the full list.
        /// </summary>
        public void BindLanguage()
        {

            // AllCultures includes neutral and specific cultures alike, so both "fr" and "fr-FR"
            // appear as separate items.
            var cultures = System.Globalization.CultureInfo.GetCultures(CultureTypes.AllCultures);

            //With MRU List
            this.cmbLanguage.HasMRUList = true;

            // The eight culture names placed in the MRU list match MaxMRUItems of 8, so none of
            // them is dropped.
            string[] arr = { "en-US", "es-ES", "fr-FR", "de-DE", "ar-AE", "ru-RU", "sv-SE", "ko" };
            this.cmbLanguage.MRUList = arr;
            this.cmbLanguage.MaxMRUItems = 8;

            foreach (System.Globalization.CultureInfo culture in cultures)
            {
                // The item value is the culture name and the visible text is the display name
                // followed by that name. For en-US this gives something like "English (United
                // States) - en-US". Items are added without clearing first, so each call adds
                // another full set.
                this.cmbLanguage.Items.Add(culture.Name, culture.DisplayName + " - " + culture.Name);
            }

            //Set Sorted
            this.cmbLanguage.SortStyle = Infragistics.Win.ValueListSortStyle.Ascending;

            // Selects the item whose data value is "en-US", which works only because items are
            // keyed by culture.Name.
            this.cmbLanguage.Value = "en-US";
        }
        /// <summary>
        /// The handler body is empty and never sets e.Cancel, so every tool activates normally.
        /// </summary>
        private void ultraToolbarsManager1_BeforeToolActivate(object sender, CancelableToolEventArgs e)
        {
        }
        /// <summary>
        /// Replaces tab, group, label, button and toolbar captions with strings from AppResource.
        /// Most field labels get ":" appended.
        /// </summary>
        private void AssignLabel()
        {

            // Tabs are looked up by key, so these keys must match the keys given to the tabs in
            // the designer.
            this.ultraTab.Tabs["DB"].Text = MELDADEX.APP.Resources.AppResource.LBL_DATABASE;
            this.ultraTab.Tabs["OFFLN"].Text = MELDADEX.APP.Resources.AppResource.LBL_OFFLINE;
            this.ultraTab.Tabs["REG"].Text = MELDADEX.APP.Resources.AppResource.FORM_CAPTION_REIGISTER;
            this.ultraTab.Tabs["POS_LAYOUT"].Text = MELDADEX.APP.Resources.AppResource.LBL_POS_LAYOUT;
            this.ultraTab.Tabs["SMTP"].Text = MELDADEX.APP.Resources.AppResource.TAB_SMTP;

            //Online Database
            this.ultraGroupBox5.Text = MELDADEX.APP.Resources.AppResource.UG_PRIMARY_DB_SERVER;
            this.ultraGroupBox6.Text = MELDADEX.APP.Resources.AppResource.LBL_SMTP_SERVER;
            this.ultraGroupBox1.Text = AppResource.GRP_REGISTER_SETTINGS;
            // Primary server captions; the server, user and password labels reuse the same
            // resource strings as the offline group below.
            this.lblDbServer.Text = AppResource.LBL_SERVER_NAME + ":";
            this.llblDatabase.Text = AppResource.LBL_DATABASE + ":";
            this.optWinAuth.Text = AppResource.RD_WIN_AUTH;
            this.optSqlAuth.Text = AppResource.RD_SQL_AUTH;
            this.lblUser.Text = AppResource.LBL_USER_NAME + ":";
            this.lblPassword.Text = AppResource.COL_PASSWORD + ":";
            this.lblDataBaseConnTimeOut.Text = AppResource.LBL_CON_TIMEOUT + ":";
            this.cmdSecurrity.Text = AppResource.LBL_CHANGE_PASSWORD;
            this.cmdTest1.Text = AppResource.CMD_TESTDB_CON;

            //Offline Database
            this.ultraGroupBox4.Text = AppResource.UG_OFF_DB_SERVER;
            // The offline labels are generic: label12 is the server, label9 the database, label11
            // the user, label10 the password and label13 the timeout.
            this.label12.Text = AppResource.LBL_SERVER_NAME + ":";
            this.label9.Text = AppResource.LBL_DATABASE + ":";
            this.rdbWinAuth.Text = AppResource.RD_WIN_AUTH;
            this.rdbSqlAuth.Text = AppResource.RD_SQL_AUTH;
            this.label11.Text = AppResource.LBL_USER_NAME + ":";
            this.label10.Text = AppResource.COL_PASSWORD + ":";
            this.label13.Text = AppResource.LBL_CON_TIMEOUT + ":";
            this.btnTestDbConnection.Text = AppResource.CMD_TESTDB_CON;

            //Temp Files
            this.ultraGroupBox2.Text = AppResource.UG_TEMP_FILES;
            // The temporary-file labels follow a non-sequential order: lblFPReports, then label5
            // through label8.
            this.lblFPReports.Text = AppResource.LBL_ADMIN_PURCHASE_ORDER + ":";
            this.label5.Text = AppResource.LBL_PO_RECEIVE + ":";
            this.label6.Text = AppResource.LBL_INV_TRANS + ":";
            this.label7.Text = AppResource.LBL_TRANS_RECEIVE + ":";
            this.label8.Text = AppResource.LBL_ACC_STATE + ":";

            //Folder path
            this.ultraGroupBox3.Text = AppResource.UG_FILE_PATH + ":";
            this.lblLabels.Text = AppResource.LBL_ADMIN_LABELS + ":";
            this.lblReceipts.Text = AppResource.LBL_ADMIN_RECEIPTS + ":";
            this.lblPictures.Text = AppResource.LBL_ADMIN_PIC + ":";
            this.lblReports.Text = AppResource.MENU_REPORTS + ":";

            this.lblActiveReport.Text = AppResource.LBL_ACTIVEREPORTS + ":";

            //General 
            this.label1.Text = AppResource.LBL_NUMBER + ":";
            this.label2.Text = AppResource.LBL_LANG + ":";
            this.label3.Text = AppResource.LBL_STORE_LOGO + ":";
            this.lblPic.Text = AppResource.LBL_STOREPICTURE + ":";

            // SMTP tab captions. The user-name and password labels share resource strings with the
            // database sections.
            this.lblERecipt.Text = AppResource.LBL_USE_E_RECEIPT + ":";
            this.lblSmtpHost.Text = AppResource.LBL_SMTP_HOST + ":";
            this.lblSmtpPort.Text = AppResource.LBL_SMTP_PORT + ":";
            this.lblEmailTo.Text = AppResource.LBL_EMAIL_TO + ":";
            this.lblEmailSub.Text = AppResource.LBL_EMAIL_SUB + ":";
            this.lblSmtpUserName.Text = AppResource.LBL_USER_NAME + ":";
            this.lblSmtpEmailFrom.Text = AppResource.LBL_EMAIL_FROM + ":";
            this.lblSmtpPassword.Text = AppResource.COL_PASSWORD + ":";
            this.ultraLabel3.Text = AppResource.LBL_AUTH + ":";
            this.btnTestMail.Text = MELDADEX.APP.Resources.AppResource.CMD_TEST_MAIL;

            //Pos Layout
            this.ultraLabel1.Text = AppResource.LBL_MAIN_LAYOUT + ":";
            this.ultraLabel2.Text = AppResource.LBL_PANELS_FOLDER + ":";
            this.lblLayoutFolder.Text = AppResource.LBL_LAYOUT_FOLDER + ":";

            //Button
            this.ultraToolbarsManager1.Tools["Save And Close"].SharedProps.Caption = AppResource.TOOL_BTN_SAVE1;
            this.ultraToolbarsManager1.Tools["Exit"].SharedProps.Caption = AppResource.CMD_CANCEL;
        }
        #endregion
       
        /// <summary>
        /// Runs on every change to optSqlAuth's checked state, whether it is being checked or
        /// unchecked, and each time enables the change-password button.
        /// </summary>
        private void OptSqlAuth_CheckedChanged(object sender, EventArgs e)
        {
            this.cmdSecurrity.Enabled = true;
        }
        private void optWinAuth_CheckedChanged(object sender, EventArgs e)
        {
            // The chained assignment gives all three controls the same value, so choosing Windows
            // authentication disables the user, password and timeout boxes together, and choosing
            // SQL authentication enables them again.
            this.txtTimeOutConn.Enabled = this.txtUser.Enabled = this.txtPassword.Enabled = !this.optWinAuth.Checked;
        }
        /// <summary>
        /// Standard form disposal: the components container is disposed only during explicit
        /// disposal, and base.Dispose always runs afterwards.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }

}
