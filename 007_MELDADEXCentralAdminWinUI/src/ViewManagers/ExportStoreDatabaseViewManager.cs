/*
 * Drives a seven-page WinForms wizard that exports store data into a newly created store database,
 * built from a chosen template database. The class builds the wizard's controls on a supplied
 * form, then hands control to ExportStoreDatabaseController through the
 * IExportStoreDatabaseViewModel members. The controller reads the user's choices from those
 * members and pushes page changes, headers, progress and summaries back through them. Callers
 * construct it with the controller, call Initialize before the form is shown, and the form's Load
 * event then starts the controller. Three SqlConnectionStringBuilder fields carry the central,
 * template and newly created database connections between the buttons and the controller.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinProgressBar;
using Infragistics.Win.UltraWinTabControl;
using MELDADEX.Central.Admin.UiControllers;
using MELDADEX.Central.Admin.WinUI.Views;
using MELDADEX.Central.Manager.IoC;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.APP.Forms;
using MELDADEX.APP.Resources;
using MELDADEX.Central.Admin.UiControllers.Models;
using MELDADEX.Central.Models;
using WaitCursor = MELDADEX.APP.Forms.WaitCursor;
using AdminUi = MELDADEX.Central.Admin.UiControllers.AdminUi;

namespace MELDADEX.Central.Admin.WinUI.ViewManagers
{
    /// <summary>
    /// Implements the view side of the wizard. Nearly every interface member either reads a control
    /// or a connection builder for the controller, or writes controller output into a control.
    /// </summary>
    public class ExportStoreDatabaseViewManager : IExportStoreDatabaseViewModel
    {
        /// <summary>
        /// The dialog that Initialize populates with the wizard layout. Its Load event is what
        /// triggers the controller.
        /// </summary>
        private frmExportDb _form;
        /// <summary>
        /// Backing field for DBConnectionDialog. It stays null until the first connect or create
        /// click and is then reused.
        /// </summary>
        private frmConnect _frmconnectDialog;
        private readonly ExportStoreDatabaseController _controller;
        /// <summary>
        /// Set only when the user connects to a template database in btnConnectToTemplateDB_Click.
        /// TemplateStoreDatabaseConnectionString dereferences it, so that property works only after
        /// a successful connect.
        /// </summary>
        private SqlConnectionStringBuilder _templateStoreDBConnStringBuilder;
        /// <summary>
        /// Set when frmCreateDBWizard returns a new connection string. The backup handler and
        /// ExportedDatabaseConnectionString both read it.
        /// </summary>
        private SqlConnectionStringBuilder _ExportedStoreDbConnectionStringBuilder;
        /// <summary>
        /// Built in Initialize from the supplied connection string. Its DataSource seeds the server
        /// field of both connection dialogs.
        /// </summary>
        private SqlConnectionStringBuilder _centralDBConnectionStringBuilder;
        /// <summary>
        /// Holds the tab index of the current page. It starts at -1 before the controller sets the
        /// first page. SetPageHeader reads it, so the controller has to set PageIndex before
        /// calling SetPageHeader for the same page.
        /// </summary>
        int _currentPageIndex = -1;
        /// <summary>
        /// Becomes true only after a backup succeeds with the delete box checked. It is exposed as
        /// DeletedExportedDatabaseAfterBackup.
        /// </summary>
        private bool _deletedStoreDb;
        private string _backupLocation;
        /// <summary>
        /// Maps a table name to the last progress line shown for it.
        /// UpdateMessageToExportStatusText uses it to rewrite that line in place instead of
        /// appending a new one.
        /// </summary>
        private Dictionary<string, string> _tableProgressReport;

        private UltraPanel pnlCompleteWizard;
        private UltraTextEditor txtSummary;
        private UltraLabel lblSummary;
        private UltraLabel lbl1;
        private UltraLabel lblCompleteWIzard;
        private UltraTabControl tab;
        private UltraTabSharedControlsPage ultraTabSharedControlsPage1;
        private UltraTabPageControl ultraTabPageControl1;
        private UltraTabPageControl ultraTabPageControl2;
        private ListBox lstStores;
        private UltraTabPageControl ultraTabPageControl3;
        private UltraButton btnConnectToTemplateDB;
        private UltraTextEditor txtTemplateDbName;
        private UltraTextEditor txtTemplateServer;
        private UltraLabel lblTemplateDbName;
        private UltraLabel lblTemplateServer;
        private UltraTabPageControl ultraTabPageControl4;
        private UltraTabPageControl ultraTabPageControl5;
        private UltraTabPageControl ultraTabPageControl6;
        private UltraTabPageControl ultraTabPageControl7;
        private UltraButton btnCreateNew;
        private UltraTextEditor txtCrNewDBName;
        private UltraTextEditor txtCrNewDbServerName;
        private UltraLabel lblCrNewDBNmae;
        private UltraLabel lblCrNewDbServer;
        private UltraLabel lblWelcomepageContinue;
        private UltraLabel lblWelcomePageDescription;
        private UltraLabel ultraLabel1;
        private UltraButton btnNext;
        private UltraButton btnCancel;
        private PictureBox picLogo;
        private UltraLabel lblReadyToExport2;
        private UltraLabel lblReadyToExport1;
        private UltraTextEditor txtExportStatus;
        private UltraCheckEditor chkDeleteStoreDb;
        private UltraLabel lblBackup;
        private UltraButton btnBackupDB;
        private UltraTextEditor txtBkpPageStoreDBName;
        private UltraLabel lblbkpDbName;
        private UltraLabel ultraLabel4;
        private UltraPanel pnlHeader;
        private UltraLabel lblPageDescription;
        private UltraLabel lblPageHeader;
        private UltraLabel lblSeparator;
        private UltraProgressBar ultraProgressBar1;

        /// <summary>
        /// Only stores the controller. No controls exist until Initialize runs.
        /// </summary>
        public ExportStoreDatabaseViewManager(ExportStoreDatabaseController controller)
        {
            this._controller = controller;
        }

        /// <summary>
        /// Builds the whole wizard UI on the given form and wires its event handlers. It must run
        /// before the form loads: the Load handler added here is what calls the controller, and the
        /// central connection builder it creates is read by both connect buttons. Note that setting
        /// Enlist on the builder changes its connection string, so the string the controller later
        /// reads back can differ from the one passed in.
        /// </summary>
        public void Initialize(frmExportDb form, string centralDatabaseConnectionString)
        {
            this._form = form;
            this._centralDBConnectionStringBuilder = new SqlConnectionStringBuilder(centralDatabaseConnectionString);
            _centralDBConnectionStringBuilder.Enlist = true;
            // Starts with no tracked tables. UpdateMessageToExportStatusText fills it as progress
            // reports arrive.
            _tableProgressReport = new Dictionary<string, string>();

            var appearance1 = new Infragistics.Win.Appearance();
            var appearance2 = new Infragistics.Win.Appearance();
            var appearance3 = new Infragistics.Win.Appearance();
            var appearance4 = new Infragistics.Win.Appearance();
            var appearance5 = new Infragistics.Win.Appearance();
            var ultraTab1 = new UltraTab();
            var ultraTab2 = new UltraTab();
            var ultraTab3 = new UltraTab();
            var ultraTab4 = new UltraTab();
            var ultraTab5 = new UltraTab();
            var ultraTab6 = new UltraTab();
            var ultraTab7 = new UltraTab();
            var appearance6 = new Infragistics.Win.Appearance();
            var appearance7 = new Infragistics.Win.Appearance();
            var appearance8 = new Infragistics.Win.Appearance();
            var appearance9 = new Infragistics.Win.Appearance();
            var appearance10 = new Infragistics.Win.Appearance();
            var appearance11 = new Infragistics.Win.Appearance();
            this.ultraTabPageControl1 = new UltraTabPageControl();
            this.lblWelcomepageContinue = new UltraLabel();
            this.lblWelcomePageDescription = new UltraLabel();
            this.ultraTabPageControl2 = new UltraTabPageControl();
            this.lstStores = new ListBox();
            this.ultraTabPageControl3 = new UltraTabPageControl();
            this.ultraLabel1 = new UltraLabel();
            this.btnConnectToTemplateDB = new UltraButton();
            this.txtTemplateDbName = new UltraTextEditor();
            this.txtTemplateServer = new UltraTextEditor();
            this.lblTemplateDbName = new UltraLabel();
            this.lblTemplateServer = new UltraLabel();
            this.ultraTabPageControl4 = new UltraTabPageControl();
            this.btnCreateNew = new UltraButton();
            this.txtCrNewDBName = new UltraTextEditor();
            this.txtCrNewDbServerName = new UltraTextEditor();
            this.lblCrNewDBNmae = new UltraLabel();
            this.lblCrNewDbServer = new UltraLabel();
            this.ultraTabPageControl5 = new UltraTabPageControl();
            this.ultraTabPageControl6 = new UltraTabPageControl();
            this.ultraTabPageControl7 = new UltraTabPageControl();
            this.tab = new UltraTabControl();
            this.ultraTabSharedControlsPage1 = new UltraTabSharedControlsPage();
            this.btnNext = new UltraButton();
            this.btnCancel = new UltraButton();
            this.picLogo = new PictureBox();
            this.lblReadyToExport1 = new UltraLabel();
            this.lblReadyToExport2 = new UltraLabel();
            this.txtExportStatus = new UltraTextEditor();
            this.lblBackup = new UltraLabel();
            this.btnBackupDB = new UltraButton();
            this.txtBkpPageStoreDBName = new UltraTextEditor();
            this.lblbkpDbName = new UltraLabel();
            this.chkDeleteStoreDb = new UltraCheckEditor();
            this.ultraLabel4 = new UltraLabel();
            this.pnlHeader = new UltraPanel();
            this.lblPageDescription = new UltraLabel();
            this.lblPageHeader = new UltraLabel();
            this.lblSeparator = new UltraLabel();
            this.ultraProgressBar1 = new UltraProgressBar();
            this.pnlCompleteWizard = new UltraPanel();
            this.lblCompleteWIzard = new UltraLabel();
            this.lbl1 = new UltraLabel();
            this.lblSummary = new UltraLabel();
            this.txtSummary = new UltraTextEditor();
            // Layout is suspended and the ISupportInitialize editors are put into BeginInit while
            // properties are set. This avoids a relayout for every property change. Each is
            // resumed or ended near the bottom of this method.
            this.pnlCompleteWizard.ClientArea.SuspendLayout();
            this.pnlCompleteWizard.SuspendLayout();
            this.ultraTabPageControl1.SuspendLayout();
            this.ultraTabPageControl2.SuspendLayout();
            this.ultraTabPageControl3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtSummary)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtTemplateDbName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtTemplateServer)).BeginInit();
            this.ultraTabPageControl4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtCrNewDBName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtCrNewDbServerName)).BeginInit();
            this.ultraTabPageControl5.SuspendLayout();
            this.ultraTabPageControl6.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tab)).BeginInit();
            this.tab.SuspendLayout();
            this.ultraTabSharedControlsPage1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picLogo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtExportStatus)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtBkpPageStoreDBName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkDeleteStoreDb)).BeginInit();
            this.pnlHeader.ClientArea.SuspendLayout();
            this.pnlHeader.SuspendLayout();
            this._form.SuspendLayout();
            // 
            // ultraTabPageControl1
            // 
            this.ultraTabPageControl1.Controls.Add(this.lblWelcomepageContinue);
            this.ultraTabPageControl1.Controls.Add(this.lblWelcomePageDescription);
            this.ultraTabPageControl1.Controls.Add(this.pnlHeader);
            this.ultraTabPageControl1.Location = new Point(0, 0);
            this.ultraTabPageControl1.Name = "ultraTabPageControl1";
            this.ultraTabPageControl1.Size = new Size(493, 339);
            // 
            // lblWelcomepageContinue
            // 
            this.lblWelcomepageContinue.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            appearance1.BackColor = Color.Transparent;
            this.lblWelcomepageContinue.Appearance = appearance1;
            this.lblWelcomepageContinue.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.lblWelcomepageContinue.Location = new Point(3, 150);
            this.lblWelcomepageContinue.Name = "lblWelcomepageContinue";
            this.lblWelcomepageContinue.Size = new Size(487, 41);
            this.lblWelcomepageContinue.TabIndex = 4;
            this.lblWelcomepageContinue.Text = CentralResource.LBL_TOCONT_CLICKNEXT;
            // 
            // lblWelcomePageDescription
            // 
            this.lblWelcomePageDescription.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            appearance2.BackColor = Color.Transparent;
            this.lblWelcomePageDescription.Appearance = appearance2;
            this.lblWelcomePageDescription.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.lblWelcomePageDescription.Location = new Point(4, 103);
            this.lblWelcomePageDescription.Name = "lblWelcomePageDescription";
            this.lblWelcomePageDescription.Size = new Size(487, 32);
            this.lblWelcomePageDescription.TabIndex = 3;
            this.lblWelcomePageDescription.Text = CentralResource.MSG_CREATENEWDB_EXPORTTOCENTRALDB;
            // 
            // ultraTabPageControl2
            // 
            this.ultraTabPageControl2.Controls.Add(this.lstStores);
            // Every page except the first starts at -10000,-10000, outside the visible area. The
            // tab control brings a page into place when it is selected.
            this.ultraTabPageControl2.Location = new Point(-10000, -10000);
            this.ultraTabPageControl2.Name = "ultraTabPageControl2";
            this.ultraTabPageControl2.Size = new Size(493, 339);
            // 
            // lstStores
            // 
            this.lstStores.FormattingEnabled = true;
            this.lstStores.Location = new Point(0, 105);
            this.lstStores.Name = "lstStores";
            this.lstStores.Size = new Size(412, 173);
            this.lstStores.TabIndex = 0;
            // 
            // ultraTabPageControl3
            // 
            this.ultraTabPageControl3.Controls.Add(this.ultraLabel1);
            this.ultraTabPageControl3.Controls.Add(this.btnConnectToTemplateDB);
            this.ultraTabPageControl3.Controls.Add(this.txtTemplateDbName);
            this.ultraTabPageControl3.Controls.Add(this.txtTemplateServer);
            this.ultraTabPageControl3.Controls.Add(this.lblTemplateDbName);
            this.ultraTabPageControl3.Controls.Add(this.lblTemplateServer);
            this.ultraTabPageControl3.Location = new Point(-10000, -10000);
            this.ultraTabPageControl3.Name = "ultraTabPageControl3";
            this.ultraTabPageControl3.Size = new Size(493, 339);
            // 
            // ultraLabel1
            // 
            this.ultraLabel1.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            appearance3.BackColor = Color.Transparent;
            this.ultraLabel1.Appearance = appearance3;
            this.ultraLabel1.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.ultraLabel1.Location = new Point(5, 104);
            this.ultraLabel1.Name = "ultraLabel1";
            this.ultraLabel1.Size = new Size(460, 22);
            this.ultraLabel1.TabIndex = 4;
            this.ultraLabel1.Text = CentralResource.MSG_SELECTDB_USEASTEMPLATE;
            // 
            // btnConnectToTemplateDB
            // 
            this.btnConnectToTemplateDB.Location = new Point(269, 206);
            this.btnConnectToTemplateDB.Name = "btnConnectToTemplateDB";
            this.btnConnectToTemplateDB.Size = new Size(75, 23);
            this.btnConnectToTemplateDB.TabIndex = 2;
            this.btnConnectToTemplateDB.Text = AppResource.TOOL_CONNECT + "...";
            // This button opens the connection dialog for the template database. A successful
            // connect is what re-enables Next on this page.
            this.btnConnectToTemplateDB.Click += new EventHandler(this.btnConnectToTemplateDB_Click);
            // 
            // txtTemplateDbName
            // 
            this.txtTemplateDbName.Location = new Point(107, 163);
            this.txtTemplateDbName.Name = "txtTemplateDbName";
            // The server and database boxes are read-only, so the only way to fill them is through
            // the connection dialog. TemplateStoreDBName is built from their text.
            this.txtTemplateDbName.ReadOnly = true;
            this.txtTemplateDbName.Size = new Size(237, 21);
            this.txtTemplateDbName.TabIndex = 1;
            // 
            // txtTemplateServer
            // 
            this.txtTemplateServer.Location = new Point(107, 132);
            this.txtTemplateServer.Name = "txtTemplateServer";
            this.txtTemplateServer.ReadOnly = true;
            this.txtTemplateServer.Size = new Size(237, 21);
            this.txtTemplateServer.TabIndex = 1;
            // 
            // lblTemplateDbName
            // 
            appearance4.BackColor = Color.Transparent;
            this.lblTemplateDbName.Appearance = appearance4;
            this.lblTemplateDbName.AutoSize = true;
            this.lblTemplateDbName.Font = new Font("Microsoft Sans Serif", 8.25F);
            this.lblTemplateDbName.Location = new Point(5, 167);
            this.lblTemplateDbName.Name = "lblTemplateDbName";
            this.lblTemplateDbName.Size = new Size(56, 14);
            this.lblTemplateDbName.TabIndex = 0;
            this.lblTemplateDbName.Text = AppResource.LBL_DATABASE + ":";
            // 
            // lblTemplateServer
            // 
            appearance5.BackColor = Color.Transparent;
            this.lblTemplateServer.Appearance = appearance5;
            this.lblTemplateServer.AutoSize = true;
            this.lblTemplateServer.Location = new Point(5, 138);
            this.lblTemplateServer.Name = "lblTemplateServer";
            this.lblTemplateServer.Size = new Size(41, 14);
            this.lblTemplateServer.TabIndex = 0;
            this.lblTemplateServer.Text = AppResource.TAB_SERVER + ":";
            // 
            // ultraTabPageControl4
            // 
            this.ultraTabPageControl4.Controls.Add(this.lblReadyToExport2);
            this.ultraTabPageControl4.Controls.Add(this.lblReadyToExport1);
            this.ultraTabPageControl4.Controls.Add(this.btnCreateNew);
            this.ultraTabPageControl4.Controls.Add(this.txtCrNewDBName);
            this.ultraTabPageControl4.Controls.Add(this.txtCrNewDbServerName);
            this.ultraTabPageControl4.Controls.Add(this.lblCrNewDBNmae);
            this.ultraTabPageControl4.Controls.Add(this.lblCrNewDbServer);
            // The page where the new store database is created. Its ready-to-export labels are
            // shown only after creation succeeds.
            this.ultraTabPageControl4.Location = new Point(-10000, -10000);
            this.ultraTabPageControl4.Name = "ultraTabPageControl4";
            this.ultraTabPageControl4.Size = new Size(493, 339);
            // 
            // btnCreateNew
            // 
            this.btnCreateNew.Location = new Point(252, 182);
            this.btnCreateNew.Name = "btnCreateNew";
            this.btnCreateNew.Size = new Size(75, 23);
            this.btnCreateNew.TabIndex = 7;
            this.btnCreateNew.Text = AppResource.MNU_CREATE + "...";
            // Opens the server connection dialog, then the create-database wizard, then
            // initializes the new database from the template.
            this.btnCreateNew.Click += new EventHandler(this.btnCreateNew_Click);
            // 
            // txtCrNewDBName
            // 
            this.txtCrNewDBName.Location = new Point(91, 139);
            this.txtCrNewDBName.Name = "txtCrNewDBName";
            this.txtCrNewDBName.ReadOnly = true;
            this.txtCrNewDBName.Size = new Size(237, 21);
            this.txtCrNewDBName.TabIndex = 5;
            // 
            // txtCrNewDbServerName
            // 
            this.txtCrNewDbServerName.Location = new Point(91, 108);
            this.txtCrNewDbServerName.Name = "txtCrNewDbServerName";
            this.txtCrNewDbServerName.ReadOnly = true;
            this.txtCrNewDbServerName.Size = new Size(237, 21);
            this.txtCrNewDbServerName.TabIndex = 6;
            // 
            // lblCrNewDBNmae
            // 
            this.lblCrNewDBNmae.AutoSize = true;
            this.lblCrNewDBNmae.Location = new Point(5, 141);
            this.lblCrNewDBNmae.Name = "lblCrNewDBNmae";
            this.lblCrNewDBNmae.Size = new Size(56, 14);
            this.lblCrNewDBNmae.TabIndex = 3;
            this.lblCrNewDBNmae.Text = AppResource.LBL_DATABASE + ":";
            // 
            // lblCrNewDbServer
            // 
            this.lblCrNewDbServer.AutoSize = true;
            this.lblCrNewDbServer.Location = new Point(5, 112);
            this.lblCrNewDbServer.Name = "lblCrNewDbServer";
            this.lblCrNewDbServer.Size = new Size(41, 14);
            this.lblCrNewDbServer.TabIndex = 4;
            this.lblCrNewDbServer.Text = AppResource.TAB_SERVER + ":";
            // 
            // ultraTabPageControl5
            // 
            this.ultraTabPageControl5.Controls.Add(this.txtExportStatus);
            this.ultraTabPageControl5.Controls.Add(this.ultraProgressBar1);
            this.ultraTabPageControl5.Location = new Point(-10000, -10000);
            this.ultraTabPageControl5.Name = "ultraTabPageControl5";
            this.ultraTabPageControl5.Size = new Size(493, 339);
            // 
            // ultraTabPageControl6
            // 
            this.ultraTabPageControl6.Controls.Add(this.chkDeleteStoreDb);
            this.ultraTabPageControl6.Controls.Add(this.lblBackup);
            this.ultraTabPageControl6.Controls.Add(this.btnBackupDB);
            this.ultraTabPageControl6.Controls.Add(this.txtBkpPageStoreDBName);
            this.ultraTabPageControl6.Controls.Add(this.lblbkpDbName);
            this.ultraTabPageControl6.Location = new Point(-10000, -10000);
            this.ultraTabPageControl6.Name = "ultraTabPageControl6";
            this.ultraTabPageControl6.Size = new Size(493, 339);
            // 
            // ultraTabPageControl7
            // 
            this.ultraTabPageControl7.Controls.Add(this.pnlCompleteWizard);
            this.ultraTabPageControl7.Location = new Point(-10000, -10000);
            this.ultraTabPageControl7.Name = "ultraTabPageControl7";
            this.ultraTabPageControl7.Size = new Size(493, 339);
            // 
            // tab
            // 
            this.tab.Controls.Add(this.ultraTabSharedControlsPage1);
            this.tab.Controls.Add(this.ultraTabPageControl1);
            this.tab.Controls.Add(this.ultraTabPageControl2);
            this.tab.Controls.Add(this.ultraTabPageControl3);
            this.tab.Controls.Add(this.ultraTabPageControl4);
            this.tab.Controls.Add(this.ultraTabPageControl5);
            this.tab.Controls.Add(this.ultraTabPageControl6);
            this.tab.Controls.Add(this.ultraTabPageControl7);
            this.tab.Location = new Point(158, 12);
            this.tab.Name = "tab";
            // The header panel is registered as a shared control, so one header shows on every
            // page. SetPageHeader retitles it and hides it on some pages.
            this.tab.SharedControls.AddRange(new Control[] {
            this.pnlHeader});
            this.tab.SharedControlsPage = this.ultraTabSharedControlsPage1;
            this.tab.Size = new Size(493, 339);
            // The Wizard style shows no tab headers. Pages change only through the PageIndex
            // setter, so the tab texts below are never displayed.
            this.tab.Style = UltraTabControlStyle.Wizard;
            this.tab.TabIndex = 0;
            ultraTab1.TabPage = this.ultraTabPageControl1;
            ultraTab1.Text = CentralResource.LBL_WELCOME;
            ultraTab2.TabPage = this.ultraTabPageControl2;
            ultraTab2.Text = "storeSelection";
            ultraTab3.TabPage = this.ultraTabPageControl3;
            ultraTab3.Text = "selTemplateDb";
            ultraTab4.TabPage = this.ultraTabPageControl4;
            ultraTab4.Text = "crNewStoreDb";
            ultraTab5.TabPage = this.ultraTabPageControl5;
            ultraTab5.Text = "copy template data";
            ultraTab6.TabPage = this.ultraTabPageControl6;
            ultraTab6.Text = "tab1";
            ultraTab7.TabPage = this.ultraTabPageControl7;
            ultraTab7.Text = "tab2";
            this.tab.Tabs.AddRange(new UltraTab[] {
            ultraTab1,
            ultraTab2,
            ultraTab3,
            ultraTab4,
            ultraTab5,
            ultraTab6,
            ultraTab7});
            // 
            // ultraTabSharedControlsPage1
            // 
            this.ultraTabSharedControlsPage1.Controls.Add(this.pnlHeader);
            this.ultraTabSharedControlsPage1.Location = new Point(-10000, -10000);
            this.ultraTabSharedControlsPage1.Name = "ultraTabSharedControlsPage1";
            this.ultraTabSharedControlsPage1.Size = new Size(493, 339);
            // 
            // btnNext
            // 
            this.btnNext.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnNext.Location = new Point(493, 371);
            this.btnNext.Name = "btnNext";
            this.btnNext.Size = new Size(75, 23);
            this.btnNext.TabIndex = 8;
            this.btnNext.Text = AppResource.BTN_NEXT;
            // Next does not move pages itself. It asks the controller, which either advances
            // through PageIndex or returns an error message to show.
            this.btnNext.Click += new EventHandler(this.onNextPageClickAsync);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnCancel.Location = new Point(574, 371);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(75, 23);
            this.btnCancel.TabIndex = 8;
            this.btnCancel.Text = AppResource.CMD_CANCEL;
            // Cancel asks for confirmation while an export is running, and closes the form
            // otherwise.
            this.btnCancel.Click += new EventHandler(this.onCancelClickAsync);
            // 
            // picLogo
            // 
            this.picLogo.BorderStyle = BorderStyle.Fixed3D;
            this.picLogo.Image = CentralResource._1_Create_DB_wizard_a;
            this.picLogo.Location = new Point(3, 12);
            this.picLogo.Name = "picLogo";
            this.picLogo.Size = new Size(149, 339);
            this.picLogo.SizeMode = PictureBoxSizeMode.StretchImage;
            this.picLogo.TabIndex = 9;
            this.picLogo.TabStop = false;
            // 
            // lblReadyToExport1
            // 
            this.lblReadyToExport1.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            appearance6.BackColor = Color.Transparent;
            this.lblReadyToExport1.Appearance = appearance6;
            this.lblReadyToExport1.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.lblReadyToExport1.Location = new Point(5, 226);
            this.lblReadyToExport1.Name = "lblReadyToExport1";
            this.lblReadyToExport1.Size = new Size(485, 23);
            this.lblReadyToExport1.TabIndex = 8;
            this.lblReadyToExport1.Text = CentralResource.LBL_EXPORTDATA_TODATABASE;
            // Both ready-to-export labels start hidden. btnCreateNew_Click shows them, and the
            // first label also serves as the live "Creating table" line while the new database is
            // prepared.
            this.lblReadyToExport1.Visible = false;
            // 
            // lblReadyToExport2
            // 
            this.lblReadyToExport2.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            appearance7.BackColor = Color.Transparent;
            this.lblReadyToExport2.Appearance = appearance7;
            this.lblReadyToExport2.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.lblReadyToExport2.Location = new Point(3, 255);
            this.lblReadyToExport2.Name = "lblReadyToExport2";
            this.lblReadyToExport2.Size = new Size(485, 40);
            this.lblReadyToExport2.TabIndex = 9;
            this.lblReadyToExport2.Text = CentralResource.MSG_TOEXPORTDATA_CLICKNEXT;
            this.lblReadyToExport2.Visible = false;
            // 
            // txtExportStatus
            // 
            this.txtExportStatus.Location = new Point(9, 17);
            // The status log is multiline and read-only with a vertical scrollbar. Progress
            // methods append lines to it and then scroll to the end.
            this.txtExportStatus.Multiline = true;
            this.txtExportStatus.Name = "txtExportStatus";
            this.txtExportStatus.ReadOnly = true;
            this.txtExportStatus.Size = new Size(471, 290);
            this.txtExportStatus.TabIndex = 4;
            this.txtExportStatus.Text = CentralResource.LBL_EXPORTSTATUS + "...";
            this.txtExportStatus.Scrollbars = ScrollBars.Vertical;
            // Keeps the editor in edit mode while the progress handlers move SelectionStart and
            // call ScrollToCaret to follow the newest line.
            this.txtExportStatus.AlwaysInEditMode = true;
            // 
            // ultraProgressBar1
            // 
            this.ultraProgressBar1.Location = new Point(9, 310);
            this.ultraProgressBar1.Name = "ultraProgressBar1";
            this.ultraProgressBar1.Size = new Size(471, 23);
            this.ultraProgressBar1.TabIndex = 0;
            // The maximum of 100 matches the value ExportFinished sets when the export ends.
            // Progress values reported through the UpdateExport* members are therefore
            // percentages.
            this.ultraProgressBar1.Maximum = 100;
            this.ultraProgressBar1.Text = "[Formatted]";
            // 
            // lblBackup
            // 
            this.lblBackup.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            appearance8.BackColor = Color.Transparent;
            this.lblBackup.Appearance = appearance8;
            this.lblBackup.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.lblBackup.Location = new Point(16, 94);
            this.lblBackup.Name = "lblBackup";
            this.lblBackup.Size = new Size(460, 22);
            this.lblBackup.TabIndex = 8;
            this.lblBackup.Text = CentralResource.MSG_BACKUPDATABASE;
            // 
            // btnBackupDB
            // 
            this.btnBackupDB.Location = new Point(280, 196);
            this.btnBackupDB.Name = "btnBackupDB";
            this.btnBackupDB.Size = new Size(75, 23);
            this.btnBackupDB.TabIndex = 7;
            this.btnBackupDB.Text = "Backup...";
            // Despite the handler's name, this runs synchronously on the UI thread, so the backup
            // blocks the window until it finishes.
            this.btnBackupDB.Click += new EventHandler(this.onBackupDatabaseClickedAsync);
            // 
            // txtBkpPageStoreDBName
            // 
            this.txtBkpPageStoreDBName.Location = new Point(118, 122);
            this.txtBkpPageStoreDBName.Name = "txtBkpPageStoreDBName";
            this.txtBkpPageStoreDBName.ReadOnly = true;
            this.txtBkpPageStoreDBName.Size = new Size(237, 21);
            this.txtBkpPageStoreDBName.TabIndex = 6;
            // 
            // lblbkpDbName
            // 
            appearance9.BackColor = Color.Transparent;
            this.lblbkpDbName.Appearance = appearance9;
            this.lblbkpDbName.AutoSize = true;
            this.lblbkpDbName.Location = new Point(16, 128);
            this.lblbkpDbName.Name = "lblbkpDbName";
            this.lblbkpDbName.Size = new Size(56, 14);
            this.lblbkpDbName.TabIndex = 5;
            this.lblbkpDbName.Text = AppResource.LBL_DATABASE + ":";
            // 
            // chkDeleteStoreDb
            // 
            this.chkDeleteStoreDb.Location = new Point(16, 160);
            this.chkDeleteStoreDb.Name = "chkDeleteStoreDb";
            this.chkDeleteStoreDb.Size = new Size(363, 20);
            this.chkDeleteStoreDb.TabIndex = 9;
            // The backup handler reads this check box only after a backup file has been chosen.
            this.chkDeleteStoreDb.Text = CentralResource.MSG_DELETEDB_AFTERBACKUP;
            // 
            // ultraLabel4
            // 
            this.ultraLabel4.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            // A one-pixel raised label that draws the divider line above the Next and Cancel
            // buttons.
            this.ultraLabel4.BorderStyleOuter = Infragistics.Win.UIElementBorderStyle.Raised;
            this.ultraLabel4.Location = new Point(1, 364);
            this.ultraLabel4.Name = "ultraLabel4";
            this.ultraLabel4.Size = new Size(657, 1);
            this.ultraLabel4.TabIndex = 10;
            // 
            // pnlHeader
            // 
            this.pnlHeader.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.pnlHeader.ClientArea.Controls.Add(this.lblPageDescription);
            this.pnlHeader.ClientArea.Controls.Add(this.lblPageHeader);
            this.pnlHeader.ClientArea.Controls.Add(this.lblSeparator);
            this.pnlHeader.Location = new Point(0, 1);
            this.pnlHeader.Name = "pnlHeader";
            this.pnlHeader.Size = new Size(493, 88);
            this.pnlHeader.TabIndex = 0;
            // 
            // lblPageDescription
            // 
            this.lblPageDescription.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            appearance10.BackColor = Color.Transparent;
            this.lblPageDescription.Appearance = appearance10;
            this.lblPageDescription.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.lblPageDescription.Location = new Point(2, 39);
            this.lblPageDescription.Name = "lblPageDescription";
            this.lblPageDescription.Size = new Size(485, 40);
            this.lblPageDescription.TabIndex = 6;
            this.lblPageDescription.Text = AppResource.DESCRIPTION_CAPTION;
            // 
            // lblPageHeader
            // 
            this.lblPageHeader.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            appearance11.BackColor = Color.Transparent;
            this.lblPageHeader.Appearance = appearance11;
            this.lblPageHeader.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.lblPageHeader.Location = new Point(3, 14);
            this.lblPageHeader.Name = "lblPageHeader";
            this.lblPageHeader.Size = new Size(487, 23);
            this.lblPageHeader.TabIndex = 5;
            this.lblPageHeader.Text = CentralResource.LBL_HEADER1;
            // 
            // lblSeparator
            // 
            this.lblSeparator.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.lblSeparator.BorderStyleOuter = Infragistics.Win.UIElementBorderStyle.Raised;
            this.lblSeparator.Location = new Point(-1, 84);
            this.lblSeparator.Name = "lblSeparator";
            this.lblSeparator.Size = new Size(494, 1);
            this.lblSeparator.TabIndex = 4;
            // 
            // pnlCompleteWizard
            // 
            this.pnlCompleteWizard.ClientArea.Controls.Add(this.txtSummary);
            this.pnlCompleteWizard.ClientArea.Controls.Add(this.lblSummary);
            this.pnlCompleteWizard.ClientArea.Controls.Add(this.lbl1);
            this.pnlCompleteWizard.ClientArea.Controls.Add(this.lblCompleteWIzard);
            this.pnlCompleteWizard.Location = new Point(171, 56);
            this.pnlCompleteWizard.Name = "pnlCompleteWizard";
            this.pnlCompleteWizard.TabIndex = 0;
            // Docking fill makes the completion panel cover the whole last page. That makes the
            // Location set above irrelevant.
            this.pnlCompleteWizard.Dock = DockStyle.Fill;
            // 
            // lblCompleteWIzard
            // 
            this.lblCompleteWIzard.Dock = DockStyle.Top;
            this.lblCompleteWIzard.Font = new Font("Microsoft Sans Serif", 14.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.lblCompleteWIzard.Location = new Point(0, 0);
            this.lblCompleteWIzard.Name = "lblCompleteWIzard";
            this.lblCompleteWIzard.Size = new Size(461, 55);
            this.lblCompleteWIzard.TabIndex = 0;
            this.lblCompleteWIzard.Text = CentralResource.MSG_COMPLETEEXPORTDB;
            // 
            // lbl1
            // 
            this.lbl1.Dock = DockStyle.Top;
            this.lbl1.Location = new Point(0, 55);
            this.lbl1.Name = "lbl1";
            this.lbl1.Size = new Size(461, 47);
            this.lbl1.TabIndex = 1;
            this.lbl1.Text = CentralResource.MSG_CREATEDB_EXPORTDB_TONEW;
            // 
            // lblSummary
            // 
            this.lblSummary.AutoSize = true;
            this.lblSummary.Location = new Point(4, 109);
            this.lblSummary.Name = "lblSummary";
            this.lblSummary.Size = new Size(56, 14);
            this.lblSummary.TabIndex = 2;
            this.lblSummary.Text = AppResource.ULTRA_GRP_BOX_SUMMARY + ":";
            // 
            // txtSummary
            // 
            this.txtSummary.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.txtSummary.Location = new Point(4, 130);
            this.txtSummary.Multiline = true;
            this.txtSummary.Name = "txtSummary";
            this.txtSummary.ReadOnly = true;
            this.txtSummary.Scrollbars = ScrollBars.Vertical;
            this.txtSummary.Size = new Size(454, 187);
            this.txtSummary.TabIndex = 3;
            // 
            // frmExportDb
            // 
            this._form.AutoScaleDimensions = new SizeF(6F, 13F);
            this._form.AutoScaleMode = AutoScaleMode.Font;
            this._form.ClientSize = new Size(661, 405);
            this._form.Controls.Add(this.ultraLabel4);
            this._form.Controls.Add(this.picLogo);
            this._form.Controls.Add(this.btnCancel);
            this._form.Controls.Add(this.btnNext);
            this._form.Controls.Add(this.tab);
            // The form is a fixed-size dialog with no minimize or maximize. It is centred on
            // screen.
            this._form.FormBorderStyle = FormBorderStyle.FixedDialog;
            this._form.StartPosition = FormStartPosition.CenterScreen;
            this._form.MaximizeBox = false;
            this._form.MinimizeBox = false;
            this._form.Name = "frmExportDb";
            this._form.Text = CentralResource.LBL_EXPORT_DBWIZARD;
            // This hooks the controller start to the form's Load event. The controller therefore
            // initializes only once the form is being shown.
            this._form.Load += new EventHandler(this._form_Load);
            // ResumeLayout(false) restores layout without forcing an immediate pass. PerformLayout
            // is called on pages that contain AutoSize labels so they lay out now.
            this.ultraTabPageControl1.ResumeLayout(false);
            this.ultraTabPageControl2.ResumeLayout(false);
            this.ultraTabPageControl3.ResumeLayout(false);
            this.ultraTabPageControl3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtTemplateDbName)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtTemplateServer)).EndInit();
            this.ultraTabPageControl4.ResumeLayout(false);
            this.ultraTabPageControl4.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtCrNewDBName)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtCrNewDbServerName)).EndInit();
            this.ultraTabPageControl5.ResumeLayout(false);
            this.ultraTabPageControl5.PerformLayout();
            this.ultraTabPageControl6.ResumeLayout(false);
            this.ultraTabPageControl6.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tab)).EndInit();
            this.tab.ResumeLayout(false);
            this.ultraTabSharedControlsPage1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.picLogo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtExportStatus)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtBkpPageStoreDBName)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkDeleteStoreDb)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtSummary)).EndInit();
            this.pnlHeader.ClientArea.ResumeLayout(false);
            this.pnlHeader.ResumeLayout(false);
            this._form.ResumeLayout(false);
        }

        /// <summary>
        /// Asks for a backup file path and backs up the newly created store database to it. If the
        /// box is checked, it then deletes that database. A cancelled dialog leaves FileName empty,
        /// so nothing happens. The wait cursor is always restored in finally, even when the backup
        /// or delete throws, but the exception itself is not caught here.
        /// </summary>
        private void onBackupDatabaseClickedAsync(object sender, EventArgs e)
        {
            try
            {
                _form.Cursor = Cursors.WaitCursor;
                var saveFileDialog = new SaveFileDialog();
                saveFileDialog.InitialDirectory = @"C:\";
                saveFileDialog.Filter = @"Backup files (*.bck)|*.bck|All files (*.*)|*.*";
                saveFileDialog.ShowDialog();
                // An empty FileName is how a cancelled SaveFileDialog shows up, because no path
                // was chosen.
                if (saveFileDialog.FileName != string.Empty)
                {
                    // Uses the exported database builder set by btnCreateNew_Click. This page is
                    // reached only after a new database was created.
                    DatabaseHelper.BackupDatabase(
                        this._ExportedStoreDbConnectionStringBuilder.ConnectionString,
                        saveFileDialog.FileName);

                    // The delete runs only after BackupDatabase returns, so a failed backup throws
                    // before the database can be deleted.
                    if (chkDeleteStoreDb.Checked)
                    {
                        DatabaseHelper.DeleteDatabase(_ExportedStoreDbConnectionStringBuilder.ConnectionString);
                        // The flag is raised only after DeleteDatabase returns. The controller can
                        // then tell through DeletedExportedDatabaseAfterBackup whether the
                        // database is gone.
                        _deletedStoreDb = true;
                    }
                }
            }
            finally
            {
                _form.Cursor = Cursors.Default;
            }

        }

        /// <summary>
        /// An async void event handler. The controller gets this view and takes over page setup
        /// from here. Exceptions from InitializeAsync are not caught in this handler.
        /// </summary>
        private async void _form_Load(object sender, EventArgs e)
        {
            await this._controller.InitializeAsync(this);
        }

        /// <summary>
        /// Creates the shared frmConnect on first use and returns the same instance afterwards.
        /// Each caller reloads it with its own custom action before showing it.
        /// </summary>
        private frmConnect DBConnectionDialog
        {
            get { return _frmconnectDialog ?? (_frmconnectDialog = new frmConnect()); }
        }

        /// <summary>
        /// Lets the user choose the template database. The dialog opens against the central
        /// server's DataSource. On OK, the chosen server and database are shown, the template
        /// builder is stored for the controller, and Next is enabled. Any other dialog result
        /// leaves the previous choice unchanged.
        /// </summary>
        private void btnConnectToTemplateDB_Click(object sender, EventArgs e)
        {

            this.DBConnectionDialog.LoadWithCustomAction(CustomActionConnectDB.ConnectStoreTemplateDatabase,
                this._centralDBConnectionStringBuilder.DataSource);

            if (this.DBConnectionDialog.ShowDialog() == DialogResult.OK)
            {
                AdminUi.AdminConfigDatabase adminConfigDatabase;
                // ReadForm returns the server, database and connection string the user confirmed
                // in the dialog.
                this.DBConnectionDialog.ReadForm(out adminConfigDatabase);

                this.txtTemplateServer.Text = adminConfigDatabase.ServerName;
                this.txtTemplateDbName.Text = adminConfigDatabase.DatabaseName;

                this._templateStoreDBConnStringBuilder = new SqlConnectionStringBuilder(adminConfigDatabase.ConnectionString);
                // Enlist is set so that connections opened from this string join an ambient
                // transaction, as the central and exported builders do.
                this._templateStoreDBConnStringBuilder.Enlist = true;

                // Next was disabled when this page opened, because of the PageIndex rule. This
                // re-enables it once a template is known.
                this.btnNext.Enabled = true;
            }
        }

        /// <summary>
        /// Creates and prepares the destination database. It asks for a server connection, lets the
        /// controller prepare the template export, then opens frmCreateDBWizard on that server. If
        /// the wizard returns a new connection string, it initializes the new database from the
        /// template. Returning early at either dialog leaves Next as it was. Once the create wizard
        /// returns OK, Next stays disabled unless initialization fully succeeds.
        /// </summary>
        private async void btnCreateNew_Click(object sender, EventArgs e)
        {
            this.DBConnectionDialog.LoadWithCustomAction(CustomActionConnectDB.CreateNewDatabaseForServerAuthOnly,
               this._centralDBConnectionStringBuilder.DataSource);
            if (this.DBConnectionDialog.ShowDialog() != DialogResult.OK)
            {
                return;
            }
            try
            {
                this._form.Cursor = Cursors.WaitCursor;
                // The controller's preparation runs before the create wizard opens, under a wait
                // cursor that is restored even if the preparation throws.
                await this._controller.PrepareExportFromTemplateDatabase();
            }
            finally
            {
                this._form.Cursor = Cursors.Default;
            }
            AdminUi.AdminConfigDatabase adminConfigDatabase;
            this.DBConnectionDialog.ReadForm(out adminConfigDatabase);

            // Only the server name is shown at this point. The database name is filled in after
            // the create wizard returns a connection string.
            this.txtCrNewDbServerName.Text = adminConfigDatabase.ServerName;

            // The create wizard is disposed by the using block, whichever way this method leaves
            // it.
            using (var createDB = new frmCreateDBWizard(true, adminConfigDatabase.ConnectionString))
            {
                createDB.Init();
                if (createDB.ShowDialog() != DialogResult.OK)
                {
                    return;
                }
                // Clears the previous result before checking the new one. A wizard that returns OK
                // with a null connection string therefore leaves the page blank, with Next
                // disabled and Create disabled.
                this.lblReadyToExport2.Visible = false;
                this.lblReadyToExport1.Visible = false;
                this.txtCrNewDBName.Text = string.Empty;
                this.txtCrNewDbServerName.Text = string.Empty;
                btnCreateNew.Enabled = false;
                btnNext.Enabled = false;
                if (createDB.NewlyCreatedDatabaseConnetionString != null)
                {
                    try
                    {
                        this._form.Cursor = Cursors.WaitCursor;
                        btnCreateNew.Enabled = false;
                        // The first label is made visible and blank here. While the new database
                        // is initialized, UpdatePrepareDatabaseProgressStatus writes each
                        // "Creating table" line into it.
                        this.lblReadyToExport1.Visible = true;
                        this.lblReadyToExport1.Text = "";
                        this._ExportedStoreDbConnectionStringBuilder = new SqlConnectionStringBuilder(createDB.NewlyCreatedDatabaseConnetionString);
                        // The exported builder also gets Enlist. Its InitialCatalog and DataSource
                        // fill the name boxes, so the displayed names come from the connection
                        // string itself.
                        this._ExportedStoreDbConnectionStringBuilder.Enlist = true;
                        this.txtCrNewDBName.Text = this._ExportedStoreDbConnectionStringBuilder.InitialCatalog;
                        this.txtCrNewDbServerName.Text = this._ExportedStoreDbConnectionStringBuilder.DataSource;
                        // Reads the template connection string through the interface property, so
                        // a template must already have been chosen on the previous page.
                        await this._controller.InitializeNewDatabaseAsync(((IExportStoreDatabaseViewModel)this).TemplateStoreDatabaseConnectionString,
                            createDB.NewlyCreatedDatabaseConnetionString);
                        // The backup page shows the database as "server.database". For example,
                        // server "SQL01" and database "StoreA" give "SQL01.StoreA".
                        this.txtBkpPageStoreDBName.Text = string.Format("{0}.{1}",
                            this.txtCrNewDbServerName.Text,
                            this.txtCrNewDBName.Text);
                        this.lblReadyToExport2.Visible = true;
                        this.lblReadyToExport1.Text = CentralResource.LBL_EXPORTDATA_TODATABASE;
                        // Next is re-enabled only here, after initialization succeeded. If any
                        // step throws, the message box shows the error and Next stays disabled.
                        this.btnNext.Enabled = true;
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ex.Message, CentralResource.LBL_EXPORT_DBWIZARD);
                    }
                    finally
                    {
                        this._form.Cursor = Cursors.Default;
                        // The Create button is re-enabled in every outcome of the initialization,
                        // so the user can try again after a failure.
                        btnCreateNew.Enabled = true;
                    }
                }
            }
        }

        /// <summary>
        /// Delegates page advance to the controller under a wait cursor on the tab control. A
        /// non-empty returned string is treated as a validation or error message and shown. An
        /// empty or null string means the controller has already moved on.
        /// </summary>
        private async void onNextPageClickAsync(object sender, EventArgs e)
        {
            using (new WaitCursor(this.tab))
            {
                string nextPageMessage = await this._controller.NextPageOrGetErrorMessageAsync();
                if (!string.IsNullOrEmpty(nextPageMessage))
                {
                    MessageBox.Show(nextPageMessage, CentralResource.LBL_EXPORT_DBWIZARD);
                }
            }
        }
        /// <summary>
        /// While an export is running, closing needs a Yes confirmation that also cancels the
        /// export. No keeps the wizard open. When nothing is exporting, the form closes at once.
        /// </summary>
        private async void onCancelClickAsync(object sender, EventArgs e)
        {
            if (this._controller.IsBusyExporting())
            {
                if (MessageBox.Show(CentralResource.LBL_CANCELEXPORTING, AppResource.LBL_CONFIRM, MessageBoxButtons.YesNo)
                    == DialogResult.Yes)
                {
                    this._controller.CancelExporting();
                }
                else
                {
                    return;
                }

            }
            this._form.Close();

            // Awaits an already completed task, so the handler finishes synchronously after Close.
            await Task.FromResult(0);
        }

        /// <summary>
        /// Called when the export ends. It fills the progress bar, re-enables Next, appends any
        /// non-empty failure text on a new line, and scrolls the log to its last line.
        /// </summary>
        void IExportStoreDatabaseViewModel.ExportFinished(string exportFailResult)
        {
            this.ultraProgressBar1.Value = 100;
            btnNext.Enabled = true;
            if (exportFailResult.Length > 0)
            {
                this.txtExportStatus.Text += string.Format("\r\n{0}", exportFailResult);
            }
            // LastIndexOf finds the last line break, and +1 puts the caret just after the carriage
            // return. For example, in "abc\r\ndef" the break is at 3, so the caret goes to 4. With
            // no line break, -1 + 1 gives 0.
            this.txtExportStatus.SelectionStart = this.txtExportStatus.Text.LastIndexOf("\r\n") + 1;
            this.txtExportStatus.ScrollToCaret();

        }

        /// <summary>
        /// Shows one export progress step. The bar takes the progress value as given. An
        /// ExportStoreProgressReport becomes a per-table line, and any other status object is
        /// appended as text. Because lines are tracked by table name alone, a table's "Exporting"
        /// lines overwrite its earlier "Copying" line rather than adding a new one.
        /// </summary>
        void IExportStoreDatabaseViewModel.UpdateExportProgressStatus(int progress, object status)
        {
            this.ultraProgressBar1.Value = progress;

            var exportStoreProgressReport = status as ExportStoreProgressReport;
            if (exportStoreProgressReport != null)
            {
                var msg = string.Empty;
                // Each message starts with Environment.NewLine, so appending it starts a new line,
                // and replacing an earlier message keeps the same line break.
                switch (exportStoreProgressReport.Code)
                {
                    case (int) ExportStoreProgressStatus.CopyTableFromTemplateStarted:
                        msg = Environment.NewLine + "Copying " + exportStoreProgressReport.Table + " from template database...";
                        break;
                    case (int)ExportStoreProgressStatus.CopyTableFromTemplateFinished:
                        msg = Environment.NewLine + "Copying " + exportStoreProgressReport.Table + " from template database finished.";
                        break;
                    case (int)ExportStoreProgressStatus.CopyTableFromTemplateFail:
                        msg = Environment.NewLine + "Copying " + exportStoreProgressReport.Table + " from template database failed.";
                        break;
                    case (int)ExportStoreProgressStatus.CopyTableFromTemplateDone:
                        // The Done codes put the report's own Message after the table name, for
                        // example "Copying Items from template database <Message>."
                        msg = Environment.NewLine + "Copying " + exportStoreProgressReport.Table + " from template database " + exportStoreProgressReport.Message + ".";
                        break;
                    case (int)ExportStoreProgressStatus.ExportTableStarted:
                        msg = Environment.NewLine + "Exporting " + exportStoreProgressReport.Table + "...";
                        break;
                    case (int)ExportStoreProgressStatus.ExportTableFinished:
                        msg = Environment.NewLine + "Exporting " + exportStoreProgressReport.Table + " finished.";
                        break;
                    case (int)ExportStoreProgressStatus.ExportTableFail:
                        msg = Environment.NewLine + "Exporting " + exportStoreProgressReport.Table + " failed.";
                        break;
                    case (int)ExportStoreProgressStatus.ExportTableDone:
                        msg = Environment.NewLine + "Exporting " + exportStoreProgressReport.Table + " " + exportStoreProgressReport.Message + ".";
                        break;
                    default:
                        // Unknown codes fall back to the report's ToString. The line is still
                        // tracked under the report's table name.
                        msg = string.Format("{0}{1}", Environment.NewLine, status);
                        break;
                }

                UpdateMessageToExportStatusText(exportStoreProgressReport.Table, msg);

            }
            else
            {
                // Plain status objects are appended without being tracked, so later reports never
                // rewrite them.
                this.txtExportStatus.Text = this.txtExportStatus.Text + Environment.NewLine + Convert.ToString(status);
            }
            // Places the caret a few characters past the start of the last line break before
            // scrolling. For example, a break at index 100 puts SelectionStart at 105.
            this.txtExportStatus.SelectionStart = this.txtExportStatus.Text.LastIndexOf(Environment.NewLine) + 5;
            this.txtExportStatus.ScrollToCaret();
        }

        /// <summary>
        /// Handles progress while the new database is prepared from the template. Reports with the
        /// PrepareTableStarted code replace the text of lblReadyToExport1 with "Creating table:
        /// name", so only the current table is shown. Everything else, including other report
        /// codes, is appended to the status log as a new line.
        /// </summary>
        void IExportStoreDatabaseViewModel.UpdatePrepareDatabaseProgressStatus(int progress, object status)
        {
            this.ultraProgressBar1.Value = progress;

            var exportStoreProgressReport = status as ExportStoreProgressReport;
            if (exportStoreProgressReport != null &&  exportStoreProgressReport.Code == (int)PrepareDatabaseProgressStatus.PrepareTableStarted)
            {
                // Only the label changes for table starts, so the log does not grow by one line
                // per table during preparation.
                this.lblReadyToExport1.Text = "Creating table: " + exportStoreProgressReport.Table;
            }
            else
            {
                // Convert.ToString turns any status object into text; a null status gives an empty
                // string.
                this.txtExportStatus.Text = this.txtExportStatus.Text + String.Format("\r\n{0}", Convert.ToString(status));
            }
            this.txtExportStatus.SelectionStart = txtExportStatus.Text.LastIndexOf("\r\n") + 1;
            this.txtExportStatus.ScrollToCaret();
        }

        /// <summary>
        /// Keeps one log line per table. The first message for a table is appended and remembered.
        /// A later message finds the remembered text and swaps it for the new one with
        /// string.Replace, then remembers the new text. For example, "\r\nCopying Items from
        /// template database..." becomes "\r\nCopying Items from template database finished." in
        /// place. The table name is a dictionary key, so it must not be null.
        /// </summary>
        private void UpdateMessageToExportStatusText(string table, string msg)
        {
            if (!this._tableProgressReport.ContainsKey(table))
            {
                this._tableProgressReport.Add(table, msg);
                this.txtExportStatus.Text = this.txtExportStatus.Text + msg;
            }
            else
            {
                var value = this._tableProgressReport[table];
                // Replace changes every occurrence of the old message in the log, not just the
                // latest one.
                this.txtExportStatus.Text = this.txtExportStatus.Text.Replace(value, msg);
                this._tableProgressReport[table] = msg;
            }
        }
        /// <summary>
        /// Setting DialogResult on a form shown with ShowDialog closes it and reports OK to the
        /// caller.
        /// </summary>
        void IExportStoreDatabaseViewModel.CloseWizard()
        {
            this._form.DialogResult = DialogResult.OK;
        }

        void IExportStoreDatabaseViewModel.SetExportSummary(string summaryText)
        {
            this.txtSummary.Text = summaryText;
        }

        /// <summary>
        /// Binds the store list directly to the given sequence and displays each item's Name.
        /// ExportedStoreName and DestinationStoreID read the selection back as IdAndName.
        /// </summary>
        void IExportStoreDatabaseViewModel.LoadStoresList(IEnumerable<IdAndName> stores)
        {
            this.lstStores.DataSource = stores;
            this.lstStores.DisplayMember = "Name";
        }

        string IExportStoreDatabaseViewModel.BackupLocation { get { return _backupLocation; } }
        bool IExportStoreDatabaseViewModel.DeletedExportedDatabaseAfterBackup { get { return _deletedStoreDb; } }

        /// <summary>
        /// Sets the header and description text. The header panel is hidden when the current page
        /// index is 4 or Confirmation. Because the check uses _currentPageIndex, PageIndex must
        /// already hold the new page when this is called.
        /// </summary>
        void IExportStoreDatabaseViewModel.SetPageHeader(string header1, string header2)
        {
            this.lblPageHeader.Text = header1;
            this.lblPageDescription.Text = header2;
            pnlHeader.Visible = !(new int[] {4,(int)WizardPageType.Confirmation}.Contains(_currentPageIndex));
        }

        /// <summary>
        /// The last valid page index is the Confirmation value. The controller can use it to know
        /// when Next should finish instead of advancing.
        /// </summary>
        int IExportStoreDatabaseViewModel.MaxPageIndex { get { return (int)WizardPageType.Confirmation; } }
        
        /// <summary>
        /// Setting the page index also updates the buttons. Next is enabled below DBSelection and
        /// from 5 onward. Pages from DBSelection up to 4 open with Next disabled until a connect,
        /// create or export handler enables it. Next reads Finish from Confirmation onward, where
        /// Cancel is disabled. The value indexes the seven tabs directly, so it must be between 0
        /// and 6.
        /// </summary>
        int IExportStoreDatabaseViewModel.PageIndex
        {
            get { return this._currentPageIndex; }
            set
            {
                this._currentPageIndex = value;
                this.btnNext.Enabled = (value < (int)WizardPageType.DBSelection) || (value >= 5);
                btnNext.Text = value < (int)WizardPageType.Confirmation ? AppResource.BTN_NEXT : AppResource.BTN_FINISH;
                btnCancel.Enabled = value < (int)WizardPageType.Confirmation;

                this.tab.SelectedTab = this.tab.Tabs[value];
            }
        }
        /// <summary>
        /// Returns the selected store's name, or null when nothing is selected or the item is not
        /// an IdAndName.
        /// </summary>
        string IExportStoreDatabaseViewModel.ExportedStoreName
        {
            get
            {
                var selectedStore = this.lstStores.SelectedItem as IdAndName;
                return selectedStore == null ? null : selectedStore.Name;
            }
        }
        /// <summary>
        /// Both names use "server.database" from the read-only boxes. Before a database is chosen,
        /// the boxes are empty and the result is just ".".
        /// </summary>
        string IExportStoreDatabaseViewModel.TemplateStoreDBName { get { return string.Format("{0}.{1}", txtTemplateServer.Text, this.txtTemplateDbName.Text); } }
        string IExportStoreDatabaseViewModel.ExportedStoreDBName { get { return string.Format("{0}.{1}", txtCrNewDbServerName.Text, this.txtCrNewDBName.Text); } }
        /// <summary>
        /// Returns the selected store's Id, and 0 when no store is selected.
        /// </summary>
        int IExportStoreDatabaseViewModel.DestinationStoreID
        {
            get
            {
                var selectedStore = this.lstStores.SelectedItem as IdAndName;
                return selectedStore == null ? 0 : selectedStore.Id;
            }
        }
        /// <summary>
        /// Each connection string property reads its builder directly. The template builder is set
        /// by a successful connect, the exported builder by a successful create, and the central
        /// builder by Initialize. Each property can be read only after its builder has been set.
        /// </summary>
        string IExportStoreDatabaseViewModel.TemplateStoreDatabaseConnectionString { get { return this._templateStoreDBConnStringBuilder.ToString(); } }
        string IExportStoreDatabaseViewModel.ExportedDatabaseConnectionString { get { return this._ExportedStoreDbConnectionStringBuilder.ToString(); } }
        string IExportStoreDatabaseViewModel.CentralDatabaseConnectionString { get { return this._centralDBConnectionStringBuilder.ToString(); } }
    }
}
