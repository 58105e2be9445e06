/*
 * A dialog that shows the current SQL Server connection, lets the user change and test it, then
 * pick a module entry and an administration action and run it, or run a chosen .sql file. LoadForm
 * must be called before the form is shown: it builds the planner, fills the Connection tab from
 * the existing connection string and fills the entry combo, and selecting its first item loads the
 * action list through cmbApp_SelectionChanged. cmdNav switches between the Connection and Database
 * tabs, and connecting replaces SQLDatabase with one built from the fields. cmdRun dispatches on
 * the selected action, and every successful run sets Executed and reloads the action list.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Data.SqlClient;
using System.IO;

using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinTabControl;

using MELDADEX.APP.Core;
using MELDADEX.APP.DB;
using MELDADEX.APP.Resources;

namespace MELDADEX.APP.Admin.Core
{
	public class frmAdmin : Form
    {
		private UltraTabControl ultraTab;
		private UltraTabSharedControlsPage ultraTabSharedControlsPage1;
		private Button cmdCancel;
		private UltraComboEditor cmbApp;
		private Label lblApp;
		private UltraComboEditor cmbAction;
		private Label lblAction;
		private Label lblAppVesion;
		private UltraTextEditor txtAppVesion;
		private Label lblDbVesion;
		private UltraTextEditor txtDbVesion;
		private Button cmdRun;
		private Button cmdNav;
		private UltraButton cmdTest;
		private Label llblDatabase;
		private UltraTextEditor txtDatabase;
		private Label lblPassword;
		private UltraTextEditor txtPassword;
		private Label lblUser;
		private UltraTextEditor txtUser;
		private Label lblDbServer;
		private UltraTextEditor txtDbServer;
		private UltraTextEditor txtScript;
		private Label lblScript;
		private UltraTabPageControl ultraTabCn;
		private UltraTabPageControl ultraTabDb;
		private RadioButton optSqlAuth;
		private RadioButton optWinAuth;
		private System.ComponentModel.Container frmComponents;
		/// <summary>
		/// Built in LoadForm; indexed by the combo's entry value, or asked for combined actions and
		/// scripts when that value is negative.
		/// </summary>
		private DatabaseAdminPlanner objAccessList;
		/// <summary>
		/// Starts as the caller's database and is replaced on each successful connect, so all later
		/// scopes and script runs use the new connection.
		/// </summary>
		private SqlDatabase SQLDatabase;
		/// <summary>
		/// Mirrors which tab is active: true means the Database tab is enabled and the Connection
		/// tab is locked.
		/// </summary>
		private bool blnConnected;
		private OpenFileDialog openFileDialog;
		private UltraPanel frmAdmin_Fill_Panel;
		/// <summary>
		/// Set only after a script or action finishes without an exception; it is never reset.
		/// </summary>
		private bool blnExecuted;

		/// <summary>
		/// InitializeComponent must run first, because the caption and InitCaptions overwrite the
		/// designer's default texts.
		/// </summary>
		public frmAdmin()
        {
			InitializeComponent();

			this.Text = AppAdminText.GetText("FRM_ADMIN");
			InitCaptions();
        }

		private void InitCaptions()
		{
			lblDbServer.Text = AppResource.LBL_SERVER_NAME;
			llblDatabase.Text = AppResource.TXT_FAULT_DATABASE;
			optWinAuth.Text = AppResource.RD_WIN_AUTH;
			optSqlAuth.Text = AppResource.RD_SQL_AUTH;
			lblUser.Text = AppResource.LBL_USER_NAME;
			lblPassword.Text = AppResource.COL_PASSWORD;
			cmdTest.Text = AppResource.CMD_TEST;
			cmdNav.Text = AppResource.CMD_CONNECT;
			cmdRun.Text = AppResource.CMD_RUN;
			cmdCancel.Text = AppResource.CMD_CANCEL;
		}
		
		protected override void Dispose( bool disposing )
		{
			if( disposing && (frmComponents != null) )	frmComponents.Dispose();
			
			base.Dispose( disposing );
		}

		/// <summary>
		/// Layout for both tabs. EnableConnection looks the tabs up by the keys "CN" and "DB", both
		/// radio buttons share one CheckedChanged handler, and cmdCancel closes the dialog with
		/// DialogResult.Cancel.
		/// </summary>
		private void InitializeComponent()
		{
			EditorButton editorButton1 = new EditorButton();
			UltraTab ultraTab1 = new UltraTab(true);
			UltraTab ultraTab2 = new UltraTab();
			ComponentResourceManager resources = new ComponentResourceManager(typeof(frmAdmin));
			this.ultraTabCn = new UltraTabPageControl();
			this.optSqlAuth = new RadioButton();
			this.optWinAuth = new RadioButton();
			this.cmdTest = new UltraButton();
			this.llblDatabase = new Label();
			this.txtDatabase = new UltraTextEditor();
			this.lblPassword = new Label();
			this.txtPassword = new UltraTextEditor();
			this.lblUser = new Label();
			this.txtUser = new UltraTextEditor();
			this.lblDbServer = new Label();
			this.txtDbServer = new UltraTextEditor();
			this.ultraTabDb = new UltraTabPageControl();
			this.lblScript = new Label();
			this.txtScript = new UltraTextEditor();
			this.lblAppVesion = new Label();
			this.txtAppVesion = new UltraTextEditor();
			this.lblDbVesion = new Label();
			this.txtDbVesion = new UltraTextEditor();
			this.cmbAction = new UltraComboEditor();
			this.lblAction = new Label();
			this.cmbApp = new UltraComboEditor();
			this.lblApp = new Label();
			this.ultraTab = new UltraTabControl();
			this.ultraTabSharedControlsPage1 = new UltraTabSharedControlsPage();
			this.cmdRun = new Button();
			this.cmdCancel = new Button();
			this.cmdNav = new Button();
			this.openFileDialog = new OpenFileDialog();
			this.frmAdmin_Fill_Panel = new UltraPanel();
			this.ultraTabCn.SuspendLayout();
			((ISupportInitialize)(this.txtDatabase)).BeginInit();
			((ISupportInitialize)(this.txtPassword)).BeginInit();
			((ISupportInitialize)(this.txtUser)).BeginInit();
			((ISupportInitialize)(this.txtDbServer)).BeginInit();
			this.ultraTabDb.SuspendLayout();
			((ISupportInitialize)(this.txtScript)).BeginInit();
			((ISupportInitialize)(this.txtAppVesion)).BeginInit();
			((ISupportInitialize)(this.txtDbVesion)).BeginInit();
			((ISupportInitialize)(this.cmbAction)).BeginInit();
			((ISupportInitialize)(this.cmbApp)).BeginInit();
			((ISupportInitialize)(this.ultraTab)).BeginInit();
			this.ultraTab.SuspendLayout();
			this.frmAdmin_Fill_Panel.ClientArea.SuspendLayout();
			this.frmAdmin_Fill_Panel.SuspendLayout();
			this.SuspendLayout();
			// 
			// ultraTabCn
			// 
			this.ultraTabCn.Controls.Add(this.optSqlAuth);
			this.ultraTabCn.Controls.Add(this.optWinAuth);
			this.ultraTabCn.Controls.Add(this.cmdTest);
			this.ultraTabCn.Controls.Add(this.llblDatabase);
			this.ultraTabCn.Controls.Add(this.txtDatabase);
			this.ultraTabCn.Controls.Add(this.lblPassword);
			this.ultraTabCn.Controls.Add(this.txtPassword);
			this.ultraTabCn.Controls.Add(this.lblUser);
			this.ultraTabCn.Controls.Add(this.txtUser);
			this.ultraTabCn.Controls.Add(this.lblDbServer);
			this.ultraTabCn.Controls.Add(this.txtDbServer);
			this.ultraTabCn.Location = new Point(1, 23);
			this.ultraTabCn.Name = "ultraTabCn";
			this.ultraTabCn.Size = new Size(276, 210);
			// 
			// optSqlAuth
			// 
			this.optSqlAuth.AutoSize = true;
			this.optSqlAuth.BackColor = Color.Transparent;
			this.optSqlAuth.Location = new Point(11, 92);
			this.optSqlAuth.Margin = new Padding(3, 3, 3, 6);
			this.optSqlAuth.Name = "optSqlAuth";
			this.optSqlAuth.Size = new Size(173, 17);
			this.optSqlAuth.TabIndex = 8;
			this.optSqlAuth.TabStop = true;
			this.optSqlAuth.Text = "Use SQL Server Authentication";
			this.optSqlAuth.UseVisualStyleBackColor = false;
			this.optSqlAuth.CheckedChanged += new EventHandler(this.optWinAuth_CheckedChanged);
			// 
			// optWinAuth
			// 
			this.optWinAuth.AutoSize = true;
			this.optWinAuth.BackColor = Color.Transparent;
			this.optWinAuth.Location = new Point(11, 69);
			this.optWinAuth.Name = "optWinAuth";
			this.optWinAuth.Size = new Size(162, 17);
			this.optWinAuth.TabIndex = 7;
			this.optWinAuth.TabStop = true;
			this.optWinAuth.Text = "Use Windows Authentication";
			this.optWinAuth.UseVisualStyleBackColor = false;
			this.optWinAuth.CheckedChanged += new EventHandler(this.optWinAuth_CheckedChanged);
			// 
			// cmdTest
			// 
			this.cmdTest.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.cmdTest.ButtonStyle = UIElementButtonStyle.Office2003ToolbarButton;
			this.cmdTest.Location = new Point(194, 182);
			this.cmdTest.Name = "cmdTest";
			this.cmdTest.Size = new Size(75, 23);
			this.cmdTest.TabIndex = 5;
			this.cmdTest.Text = "&Test";
			this.cmdTest.Click += new EventHandler(this.cmdTest_Click);
			// 
			// llblDatabase
			// 
			this.llblDatabase.BackColor = Color.Transparent;
			this.llblDatabase.Location = new Point(8, 35);
			this.llblDatabase.Name = "llblDatabase";
			this.llblDatabase.Size = new Size(96, 20);
			this.llblDatabase.TabIndex = 5;
			this.llblDatabase.Text = "Database:";
			this.llblDatabase.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// txtDatabase
			// 
			this.txtDatabase.Location = new Point(112, 35);
			this.txtDatabase.Name = "txtDatabase";
			this.txtDatabase.ReadOnly = true;
			this.txtDatabase.Size = new Size(156, 21);
			this.txtDatabase.TabIndex = 6;
			// 
			// lblPassword
			// 
			this.lblPassword.BackColor = Color.Transparent;
			this.lblPassword.Location = new Point(26, 146);
			this.lblPassword.Name = "lblPassword";
			this.lblPassword.Size = new Size(80, 20);
			this.lblPassword.TabIndex = 12;
			this.lblPassword.Text = "Password:";
			this.lblPassword.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// txtPassword
			// 
			this.txtPassword.Location = new Point(112, 145);
			this.txtPassword.Name = "txtPassword";
			this.txtPassword.PasswordChar = '*';
			this.txtPassword.Size = new Size(156, 21);
			this.txtPassword.TabIndex = 13;
			// 
			// lblUser
			// 
			this.lblUser.BackColor = Color.Transparent;
			this.lblUser.Location = new Point(26, 118);
			this.lblUser.Name = "lblUser";
			this.lblUser.Size = new Size(75, 20);
			this.lblUser.TabIndex = 10;
			this.lblUser.Text = "User name:";
			this.lblUser.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// txtUser
			// 
			this.txtUser.Location = new Point(112, 118);
			this.txtUser.Name = "txtUser";
			this.txtUser.Size = new Size(156, 21);
			this.txtUser.TabIndex = 11;
			// 
			// lblDbServer
			// 
			this.lblDbServer.BackColor = Color.Transparent;
			this.lblDbServer.Location = new Point(8, 8);
			this.lblDbServer.Name = "lblDbServer";
			this.lblDbServer.Size = new Size(96, 20);
			this.lblDbServer.TabIndex = 3;
			this.lblDbServer.Text = "Server name:";
			this.lblDbServer.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// txtDbServer
			// 
			this.txtDbServer.Location = new Point(112, 8);
			this.txtDbServer.Name = "txtDbServer";
			this.txtDbServer.ReadOnly = true;
			this.txtDbServer.Size = new Size(156, 21);
			this.txtDbServer.TabIndex = 4;
			// 
			// ultraTabDb
			// 
			this.ultraTabDb.Controls.Add(this.lblScript);
			this.ultraTabDb.Controls.Add(this.txtScript);
			this.ultraTabDb.Controls.Add(this.lblAppVesion);
			this.ultraTabDb.Controls.Add(this.txtAppVesion);
			this.ultraTabDb.Controls.Add(this.lblDbVesion);
			this.ultraTabDb.Controls.Add(this.txtDbVesion);
			this.ultraTabDb.Controls.Add(this.cmbAction);
			this.ultraTabDb.Controls.Add(this.lblAction);
			this.ultraTabDb.Controls.Add(this.cmbApp);
			this.ultraTabDb.Controls.Add(this.lblApp);
			this.ultraTabDb.Location = new Point(-10000, -10000);
			this.ultraTabDb.Name = "ultraTabDb";
			this.ultraTabDb.Size = new Size(276, 210);
			// 
			// lblScript
			// 
			this.lblScript.BackColor = Color.Transparent;
			this.lblScript.Location = new Point(8, 76);
			this.lblScript.Margin = new Padding(3, 8, 3, 0);
			this.lblScript.Name = "lblScript";
			this.lblScript.Size = new Size(124, 16);
			this.lblScript.TabIndex = 4;
			this.lblScript.Text = "Script:";
			// 
			// txtScript
			// 
			this.txtScript.AcceptsReturn = true;
			this.txtScript.ButtonsRight.Add(editorButton1);
			this.txtScript.Location = new Point(11, 102);
			this.txtScript.Name = "txtScript";
			this.txtScript.Size = new Size(257, 21);
			this.txtScript.TabIndex = 5;
			this.txtScript.EditorButtonClick += new EditorButtonEventHandler(this.txtScript_EditorButtonClick);
			// 
			// lblAppVesion
			// 
			this.lblAppVesion.BackColor = Color.Transparent;
			this.lblAppVesion.Location = new Point(8, 185);
			this.lblAppVesion.Name = "lblAppVesion";
			this.lblAppVesion.Size = new Size(124, 16);
			this.lblAppVesion.TabIndex = 8;
			this.lblAppVesion.Text = "Required Version:";
			// 
			// txtAppVesion
			// 
			this.txtAppVesion.Location = new Point(140, 181);
			this.txtAppVesion.Name = "txtAppVesion";
			this.txtAppVesion.ReadOnly = true;
			this.txtAppVesion.Size = new Size(128, 21);
			this.txtAppVesion.TabIndex = 9;
			// 
			// lblDbVesion
			// 
			this.lblDbVesion.BackColor = Color.Transparent;
			this.lblDbVesion.Location = new Point(8, 158);
			this.lblDbVesion.Name = "lblDbVesion";
			this.lblDbVesion.Size = new Size(124, 16);
			this.lblDbVesion.TabIndex = 6;
			this.lblDbVesion.Text = "Current Version:";
			// 
			// txtDbVesion
			// 
			this.txtDbVesion.Location = new Point(140, 154);
			this.txtDbVesion.Name = "txtDbVesion";
			this.txtDbVesion.ReadOnly = true;
			this.txtDbVesion.Size = new Size(128, 21);
			this.txtDbVesion.TabIndex = 7;
			// 
			// cmbAction
			// 
			this.cmbAction.DropDownStyle = DropDownStyle.DropDown;
			this.cmbAction.Location = new Point(140, 31);
			this.cmbAction.Margin = new Padding(3, 8, 3, 3);
			this.cmbAction.Name = "cmbAction";
			this.cmbAction.Size = new Size(128, 21);
			this.cmbAction.TabIndex = 3;
			this.cmbAction.SelectionChanged += new EventHandler(this.UpateScreen);
			// 
			// lblAction
			// 
			this.lblAction.BackColor = Color.Transparent;
			this.lblAction.Location = new Point(8, 35);
			this.lblAction.Name = "lblAction";
			this.lblAction.Size = new Size(124, 16);
			this.lblAction.TabIndex = 2;
			this.lblAction.Text = "Action:";
			// 
			// cmbApp
			// 
			this.cmbApp.DropDownStyle = DropDownStyle.DropDown;
			this.cmbApp.Location = new Point(11, 31);
			this.cmbApp.Name = "cmbApp";
			this.cmbApp.Size = new Size(257, 21);
			this.cmbApp.TabIndex = 1;
			this.cmbApp.Visible = false;
			this.cmbApp.SelectionChanged += new EventHandler(this.cmbApp_SelectionChanged);
			// 
			// lblApp
			// 
			this.lblApp.BackColor = Color.Transparent;
			this.lblApp.Location = new Point(8, 12);
			this.lblApp.Name = "lblApp";
			this.lblApp.Size = new Size(124, 16);
			this.lblApp.TabIndex = 0;
			this.lblApp.Text = "Application:";
			this.lblApp.Visible = false;
			// 
			// ultraTab
			// 
			this.ultraTab.Controls.Add(this.ultraTabSharedControlsPage1);
			this.ultraTab.Controls.Add(this.ultraTabCn);
			this.ultraTab.Controls.Add(this.ultraTabDb);
			this.ultraTab.Location = new Point(8, 8);
			this.ultraTab.Name = "ultraTab";
			this.ultraTab.SharedControlsPage = this.ultraTabSharedControlsPage1;
			this.ultraTab.Size = new Size(280, 236);
			this.ultraTab.TabIndex = 3;
			ultraTab1.Key = "CN";
			ultraTab1.TabPage = this.ultraTabCn;
			ultraTab1.Text = "Connection";
			ultraTab2.Key = "DB";
			ultraTab2.TabPage = this.ultraTabDb;
			ultraTab2.Text = "Database";
			this.ultraTab.Tabs.AddRange(new UltraTab[] { ultraTab1, ultraTab2 });
			// 
			// ultraTabSharedControlsPage1
			// 
			this.ultraTabSharedControlsPage1.Location = new Point(-10000, -10000);
			this.ultraTabSharedControlsPage1.Name = "ultraTabSharedControlsPage1";
			this.ultraTabSharedControlsPage1.Size = new Size(276, 210);
			// 
			// cmdRun
			// 
			this.cmdRun.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.cmdRun.Location = new Point(129, 250);
			this.cmdRun.Name = "cmdRun";
			this.cmdRun.Size = new Size(75, 23);
			this.cmdRun.TabIndex = 1;
			this.cmdRun.Text = "Run";
			this.cmdRun.Click += new EventHandler(this.cmdRun_Click);
			// 
			// cmdCancel
			// 
			this.cmdCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.cmdCancel.DialogResult = DialogResult.Cancel;
			this.cmdCancel.Location = new Point(210, 250);
			this.cmdCancel.Name = "cmdCancel";
			this.cmdCancel.Size = new Size(75, 23);
			this.cmdCancel.TabIndex = 0;
			this.cmdCancel.Text = "Close";
			// 
			// cmdNav
			// 
			this.cmdNav.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.cmdNav.Location = new Point(48, 250);
			this.cmdNav.Name = "cmdNav";
			this.cmdNav.Size = new Size(75, 23);
			this.cmdNav.TabIndex = 2;
			this.cmdNav.Text = "Connect";
			this.cmdNav.Click += new EventHandler(this.cmdNav_Click);
			// 
			// frmAdmin_Fill_Panel
			// 
			this.frmAdmin_Fill_Panel.ClientArea.Controls.Add(this.cmdNav);
			this.frmAdmin_Fill_Panel.ClientArea.Controls.Add(this.ultraTab);
			this.frmAdmin_Fill_Panel.ClientArea.Controls.Add(this.cmdRun);
			this.frmAdmin_Fill_Panel.ClientArea.Controls.Add(this.cmdCancel);
			this.frmAdmin_Fill_Panel.Cursor = Cursors.Default;
			this.frmAdmin_Fill_Panel.Dock = DockStyle.Fill;
			this.frmAdmin_Fill_Panel.Location = new Point(0, 0);
			this.frmAdmin_Fill_Panel.Name = "frmAdmin_Fill_Panel";
			this.frmAdmin_Fill_Panel.Size = new Size(293, 281);
			this.frmAdmin_Fill_Panel.TabIndex = 0;
			// 
			// frmAdmin
			// 
			this.AutoScaleBaseSize = new Size(5, 13);
			this.CancelButton = this.cmdCancel;
			this.ClientSize = new Size(293, 281);
			this.Controls.Add(this.frmAdmin_Fill_Panel);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmAdmin";
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Database Administrator";
			this.ultraTabCn.ResumeLayout(false);
			this.ultraTabCn.PerformLayout();
			((ISupportInitialize)(this.txtDatabase)).EndInit();
			((ISupportInitialize)(this.txtPassword)).EndInit();
			((ISupportInitialize)(this.txtUser)).EndInit();
			((ISupportInitialize)(this.txtDbServer)).EndInit();
			this.ultraTabDb.ResumeLayout(false);
			this.ultraTabDb.PerformLayout();
			((ISupportInitialize)(this.txtScript)).EndInit();
			((ISupportInitialize)(this.txtAppVesion)).EndInit();
			((ISupportInitialize)(this.txtDbVesion)).EndInit();
			((ISupportInitialize)(this.cmbAction)).EndInit();
			((ISupportInitialize)(this.cmbApp)).EndInit();
			((ISupportInitialize)(this.ultraTab)).EndInit();
			this.ultraTab.ResumeLayout(false);
			this.frmAdmin_Fill_Panel.ClientArea.ResumeLayout(false);
			this.frmAdmin_Fill_Panel.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		/// <summary>
		/// Lets the caller learn after the dialog closes whether anything ran against the database.
		/// </summary>
		public bool Executed	{	get { return (blnExecuted);}	}

		/// <summary>
		/// Returns false without touching the controls when the list is null or empty; any other
		/// failure is shown to the user and also returns false.
		/// </summary>
		public bool LoadForm(IDatabaseContext context, DatabaseAdminBase[] list, int core)
		{
			SqlConnectionStringBuilder SQLServerConnection;
			int Entry;
			bool blnResult = false;

			if (list == null || list.Length == 0)	return false;

			try
			{
				objAccessList = new DatabaseAdminPlanner(list, core);
				SQLDatabase = context.Database;

				// The existing connection string is split into its parts so the Connection tab
				// shows the server, the database and the authentication mode.
				SQLServerConnection = new SqlConnectionStringBuilder(SQLDatabase.ConnectionString);

				txtDbServer.Text = SQLServerConnection.DataSource;
				txtDatabase.Text = SQLServerConnection.InitialCatalog;
				if (SQLServerConnection.IntegratedSecurity)
				{
					optWinAuth.Checked = true;
				}
				else
				{
					optSqlAuth.Checked = true;
					txtUser.Text = SQLServerConnection.UserID;
					txtPassword.Text = SQLServerConnection.Password;
				}
				// Opens directly on the Database tab with the existing connection; the user
				// presses the navigation button to go back and edit it.
				EnableConnection(true);

				cmbApp.Items.Clear();
				cmbApp.Clear();
				// With several entries a blank item with value -1 comes first, meaning all entries
				// together. For example, 3 entries give values -1, 0, 1 and 2; 1 entry gives only
				// 0, and the combo is disabled.
				if (list.Length > 1)	cmbApp.Items.Add(-1, " ");
				for (Entry = 0; Entry < list.Length; Entry++)
					cmbApp.Items.Add(Entry,  list[Entry].Module.Title);
				cmbApp.Enabled = cmbApp.Items.Count > 1;

				cmbApp.SelectedIndex = 0;

				blnResult = true;
			}
			catch(Exception e)
			{
				DialogHelper.ShowError(e.Message);
			}

			return blnResult;
		}

		/// <summary>
		/// A non-negative value asks one entry for its actions; a negative value asks the planner
		/// for a combined list.
		/// </summary>
		private void LoadAction(int intCore)
		{
			// Read from the current SQLDatabase, so the list reflects the connection that was made
			// last.
			SqlDatabaseScope Scope = SQLDatabase.DefaultScope;
			DatabaseAdminBase objAdminBase = null;
			List<DatabaseAdminAction> Access = null;
			
			try
			{  
				if (intCore >= 0)
				{
					objAdminBase = objAccessList[intCore];
					Access = objAdminBase.GetActionList(Scope);
				}
				else
				{
					Access = objAccessList.BuildActions(Scope);
				}
			}
			catch(Exception e)
			{
				DialogHelper.ShowError(e.Message);
			}
			finally
			{
				// The combo is refilled even after an error. A zero action is added when nothing
				// came back, so index 0 always exists, and the combo is enabled only when there is
				// a real choice.
				cmbAction.Items.Clear();
				cmbAction.Clear();
				if (Access != null)
				{
					foreach (DatabaseAdminAction Action in Access)
						cmbAction.Items.Add(Action);
				}
				if (cmbAction.Items.Count == 0)	cmbAction.Items.Add(DatabaseAdminAction.GetZeroAction());
				cmbAction.Enabled = cmbAction.Items.Count > 1;
				cmbAction.SelectedIndex = 0;
				this.SelectDefinition(objAdminBase);
			}
		}

		private void SelectDefinition(DatabaseAdminBase Definition)
		{
			if (Definition == null)
			{
				txtDbVesion.Text = string.Empty;
				txtAppVesion.Text = string.Empty;
			}
			else
			{
				txtDbVesion.Text = Definition.CurrentVersion == null ? string.Empty :
					Definition.CurrentVersion.ToString(2);
				txtAppVesion.Text = Definition.RequiredVersion == null ? string.Empty :
					Definition.RequiredVersion.ToString(2);
			}
		}

		/// <summary>
		/// Runs on every action change, after EnableConnection has set cmdRun, so the selected
		/// action has the last word on whether Run is enabled.
		/// </summary>
		private void UpateScreen(object sender, System.EventArgs e)
		{
			DatabaseAdminAction Action = cmbAction.Value as DatabaseAdminAction;

			cmdRun.Enabled = Action != null && Action.Action != DatabaseAdminActionEnum.Nothing;
			txtScript.Enabled = Action != null && Action.Action == DatabaseAdminActionEnum.Run;
			txtScript.Text = string.Empty;
		}
		
		private void EnableConnection(bool Connected)
		{
			blnConnected = Connected;
			if (blnConnected)
			{
				ultraTab.Tabs["DB"].Enabled = true;
				ultraTab.SelectedTab = ultraTab.Tabs["DB"];
				ultraTab.Tabs["CN"].Enabled = false;
				cmdRun.Enabled = true;
				cmdNav.Text = "Back";
			}
			else
			{
				ultraTab.Tabs["CN"].Enabled = true;
				ultraTab.SelectedTab =  ultraTab.Tabs["CN"];
				ultraTab.Tabs["DB"].Enabled = false;
				cmdRun.Enabled = false;
				cmdNav.Text = "Connect";
			}
		}

		/// <summary>
		/// Returns null when the server or database is empty, or when SQL authentication is chosen
		/// with no user name. An empty password is accepted, so server "S", database "D", user "u"
		/// and no password still yield a string.
		/// </summary>
		private string SQLServerString()
		{
			SqlConnectionStringBuilder Connection = new SqlConnectionStringBuilder();
			bool Filled;

			Connection.DataSource = txtDbServer.Text;
			Connection.InitialCatalog = txtDatabase.Text;
			Filled = !string.IsNullOrEmpty(Connection.DataSource) && !string.IsNullOrEmpty(Connection.InitialCatalog);
			Connection.IntegratedSecurity = optWinAuth.Checked;
			if (!Connection.IntegratedSecurity)
			{
				Connection.UserID = txtUser.Text;
				if (string.IsNullOrEmpty(Connection.UserID)) Filled = false; 
				Connection.Password = txtPassword.Text;
			}
			return(Filled ? Connection.ConnectionString : null);
		}
		
		private void optWinAuth_CheckedChanged(object sender, System.EventArgs e)
		{
			if (optWinAuth.Checked)
			{
				txtUser.Enabled = false;
				txtPassword.Enabled = false;
			}
			else
			{
				txtUser.Enabled = true;
				txtPassword.Enabled = true;
			}
		}
		
		private void cmdTest_Click(object sender, System.EventArgs e)
		{
			try
			{
				Helper.TestConnection(this.SQLServerString());
				MessageBox.Show(AppResource.MSG_DATA_ACCESS, AppResource.STORE_OPR_ADMIN,
					MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
			catch (Exception exception)
			{
				DialogHelper.ShowError(exception.Message);
			}
		}

		/// <summary>
		/// Going back changes nothing. Connecting checks the new string first; on failure a
		/// MessageException is shown and the Connection tab stays active. On success the new
		/// database keeps the old Name and Features.
		/// </summary>
		private void cmdNav_Click(object sender, System.EventArgs e)
		{
			try
			{
				if (blnConnected)
				{
					EnableConnection(!blnConnected);
				}
				else
				{
					string NewConnection = this.SQLServerString();
					if (!Helper.CheckConnection(NewConnection))		
					{
						throw new MessageException(AppResource.ERR_DATA_ACCESS);
					}
					this.SQLDatabase = new SqlDatabase(NewConnection,
						this.SQLDatabase.Name, this.SQLDatabase.Features);
					EnableConnection(!blnConnected);
					this.LoadAction(Convert.ToInt32(cmbApp.Value));
				}
			}
			catch (Exception exception)
			{
				DialogHelper.ShowError(exception.Message);
			}
		}

		/// <summary>
		/// Nothing does nothing, Run executes the file named in the script box, and every other
		/// kind builds scripts from the planner.
		/// </summary>
		private void cmdRun_Click(object sender, System.EventArgs e)
		{
			DatabaseAdminAction Action = cmbAction.Value as DatabaseAdminAction;
			if (Action == null) return;

			if (Action.Action == DatabaseAdminActionEnum.Nothing)	return;
			else if (Action.Action == DatabaseAdminActionEnum.Run)	this.ExecuteScript();
			else this.ExecuteAction(Action);
		}

		/// <summary>
		/// An empty path returns silently. On success the path is cleared and the actions are
		/// reloaded, since the script may change the versions.
		/// </summary>
		private void ExecuteScript()
		{
			if (string.IsNullOrEmpty(txtScript.Text)) return;

			try
			{
				if (!File.Exists(txtScript.Text))
				{
					throw new Exception(ResAppText.ErrorFileNotFound(txtScript.Text));
				}
				SqlScriptRunner.ExecuteFile(txtScript.Text, this.SQLDatabase);

				this.blnExecuted = true;
				this.cmdCancel.Focus();
				txtScript.Text = string.Empty;

				MessageBox.Show(AppResource.MSG_OPERATION_OK, AppResource.STORE_OPR_ADMIN, MessageBoxButtons.OK, MessageBoxIcon.Information);

				// After a script, the action list is reloaded for the selected entry.
				this.LoadAction(Convert.ToInt32(cmbApp.Value));
			}
			catch(Exception e)
			{
				DialogHelper.ShowError(e.Message);
			}
		}

		/// <summary>
		/// A negative entry value collects scripts from every entry for this kind of action.
		/// Otherwise the one entry gives at most one script by action number, and null means
		/// nothing runs. Check actions run without asking; all others need a Yes.
		/// </summary>
		private void ExecuteAction(DatabaseAdminAction Action)
		{
			List<DatabaseAdminScriptBase> Scripts;
			DatabaseAdminScriptBase Script;
			SqlDatabaseScope Scope = this.SQLDatabase.DefaultScope;
			int Core;
			bool Confirmed;

			Scripts = new List<DatabaseAdminScriptBase>();
			try
			{
				Core = Convert.ToInt32(cmbApp.Value);
				if (Core < 0)
				{
					objAccessList.CollectScripts(Scripts, Scope, Action.Action);
				}
				else
				{
					Script = objAccessList[Core].GetActionScript(Scope, Action.Number);
					if (Script != null)
					{
						Scripts.Add(Script);
					}
				}
				if (Scripts.Count > 0)
				{
					Confirmed = true;
					if (Action.Action != DatabaseAdminActionEnum.Check)
					{
						Confirmed = MessageBox.Show(AppResource.MSG_ASK_SURE,
							AppResource.STORE_OPR_ADMIN, MessageBoxButtons.YesNo,
							MessageBoxIcon.Question) == DialogResult.Yes;
					}
					if (Confirmed)
					{
						SqlScriptRunner.ExecuteScripts(Scripts, this.SQLDatabase);

						this.blnExecuted = true;
						this.cmdCancel.Focus();

						MessageBox.Show(AppResource.MSG_OPERATION_OK, AppResource.STORE_OPR_ADMIN, MessageBoxButtons.OK, MessageBoxIcon.Information);
					}
				}

				// Reloads even when nothing ran or the user declined, so the version boxes and the
				// action list stay current.
				this.LoadAction(Core);
			}
			catch(Exception e)
			{
				DialogHelper.ShowError(e.Message);
			}
		}
		
		private void cmbApp_SelectionChanged(object sender, System.EventArgs e)
		{
			this.LoadAction(Convert.ToInt32(cmbApp.Value));
		}

		/// <summary>
		/// The browse dialog starts in the application's base folder, with .sql files as the first
		/// filter.
		/// </summary>
		private void txtScript_EditorButtonClick(object sender, EditorButtonEventArgs e)
		{
			try
			{
				openFileDialog.InitialDirectory = AppDomain.CurrentDomain.SetupInformation.ApplicationBase;
				openFileDialog.Filter = "SQL Server files (*.sql)|*.sql|All files (*.*)|*.*";
				openFileDialog.FilterIndex = 1;
				openFileDialog.RestoreDirectory = true;

				if(openFileDialog.ShowDialog() == DialogResult.OK)	txtScript.Text = openFileDialog.FileName;
			}
			catch(Exception exception)
			{
				DialogHelper.ShowError(exception.Message);
			}
		}
	}
}
