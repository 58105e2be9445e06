/*
 * Builds the main window of the central admin tool and drives what happens on it. It creates the
 * explorer bar, ribbon toolbar, tabbed MDI manager and status bar in code, puts them on the form,
 * and sends clicks on explorer items and toolbar tools to database tasks. The current connection
 * lives in _dbConnected, where null means disconnected. EnableDisableTools is the one place that
 * copies that state into the status bar, the enabled state of the DB and QRY groups and their
 * items, and the static global connection settings. Initialize has to run before the form loads,
 * because it hooks Load. After that, the connect tool sets the current database and the explorer
 * items act on it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using MELDADEX.APP.Forms;
using MELDADEX.APP.Resources;
using MELDADEX.Central.Admin.UiControllers;
using MELDADEX.Central.Admin.UiControllers.AdminUi;
using MELDADEX.Central.Admin.WinUI.Helpers;
using MELDADEX.Central.Admin.WinUI.Views;
using MELDADEX.Central.Manager.Interfaces.Data;
using MELDADEX.Central.Manager.Services.Legacy;
using MELDADEX.Central.Manager.WinBase;
using MELDADEX.Central.Models.Enums;
using MELDADEX.Central.WinUI.Shared.Forms;
using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinExplorerBar;
using Infragistics.Win.UltraWinStatusBar;
using Infragistics.Win.UltraWinTabbedMdi;
using Infragistics.Win.UltraWinToolbars;
using Appearance = Infragistics.Win.Appearance;

namespace MELDADEX.Central.Admin.WinUI.ViewManagers
{
	/// <summary>
	/// Owns every control it places on MainForm and the handlers wired to them, so every change to
	/// the window's connection state passes through this class.
	/// </summary>
	public class AdminMainFormViewManager : IViewManager<MainForm>
	{
		/// <summary>
		/// Current connection, or null when disconnected. The select and delete actions change its
		/// DatabaseName and ConnectionString in place rather than replacing the object.
		/// </summary>
		private AdminConfigDatabase _dbConnected;
		/// <summary>
		/// The setter only stores the value. It does not call EnableDisableTools, so the status bar
		/// and enabled states keep their old look until a handler refreshes them.
		/// </summary>
		public AdminConfigDatabase DBConnected
		{
			get =>  _dbConnected;
			set => _dbConnected = value; 
		}
		
		/// <summary>
		/// Filled from the controller once the form has loaded. The connect tool reads its
		/// ConnectionString to rebuild the default connection before showing the dialog.
		/// </summary>
		private IRHSettings _rhSettings;

		private readonly ImportStoreDatabaseController _importStoreDatabaseController;

		/// <summary>
		/// Its OnFormLoadedAsync runs on form load, and it supplies RHSettings afterwards.
		/// </summary>
		private readonly AdminMainFormController _controller;

		/// <summary>
		/// The controls and appearance objects below are created in CreateComponents, configured in
		/// InitializeComponents and added to the form in DefineFormParameters. Code elsewhere finds
		/// them mostly through Key strings rather than through these fields.
		/// </summary>
		private UltraPanel _clientArea_Fill_Panel;
		private UltraExplorerBar _ultrEBAdmin;
		private UltraStatusBar _ultraSB;
		private UltraTabbedMdiManager _ultraTabbedMdiManager1;
		private UltraToolbarsManager _ultraTBAdmin;
		private UltraToolbarsDockArea _frmBase_Toolbars_Dock_Area_Left;
		private UltraToolbarsDockArea _frmBase_Toolbars_Dock_Area_Right;
		private UltraToolbarsDockArea _frmBase_Toolbars_Dock_Area_Top;
		private UltraToolbarsDockArea _frmBase_Toolbars_Dock_Area_Bottom;
		private UltraExplorerBarGroup _ultraExplorerBarGroup1;
		private UltraExplorerBarGroup _ultraExplorerBarGroup2;
		private UltraExplorerBarGroup _ultraExplorerBarGroup3;
		private UltraExplorerBarItem _ultraExplorerBarItem1;
		private UltraExplorerBarItem _ultraExplorerBarItem2;
		private UltraExplorerBarItem _ultraExplorerBarItem3;
		private UltraExplorerBarItem _ultraExplorerBarItem4;
		private UltraExplorerBarItem _ultraExplorerBarItem8;
		private UltraExplorerBarItem _ultraExplorerBarItem9;
		private UltraExplorerBarItem _ultraExplorerBarItem10;
		private UltraExplorerBarItem _ultraExplorerBarItem11;
		private UltraExplorerBarItem _ultraExplorerBarItem12;
		private UltraExplorerBarItem _ultraExplorerBarItem13;
		private UltraExplorerBarItem _ultraExplorerBarItem14;
		private UltraExplorerBarItem _ultraExplorerBarItem15;
		private UltraExplorerBarItem _ultraExplorerBarItemSep;
		private UltraExplorerBarItem _ultraExplorerBarItemExpStoreDB;
		private UltraExplorerBarItem _ultraExplorerBarImportStoreDB;
		private Appearance _appearance1;
		private Appearance _appearance2;
		private Appearance _appearance3;
		private Appearance _appearance4;
		private Appearance _appearance8;
		private Appearance _appearance9;
		private Appearance _appearance10;
		private Appearance _appearance11;
		private Appearance _appearance12;
		private Appearance _appearance13;
		private Appearance _appearance14;
		private Appearance _appearance15;
		private Appearance _appearance16;
		private Appearance _appearance17;
		private Appearance _appearance18;
		private Appearance _appearance19;
		private Appearance _appearance20;
		private Appearance _appearance21;
		private Appearance _appearance22;
		private Appearance _appearance23;
		private UltraStatusPanel _ultraStatusPanel1;
		private UltraStatusPanel _ultraStatusPanel2;
		private UltraStatusPanel _ultraStatusPanel3;
		private UltraStatusPanel _ultraStatusPanel4;
		/// <summary>
		/// Several ButtonTool fields share one key, such as DB_CONNECT or EXIT. The tools added to
		/// the manager's Tools collection carry the shared properties, and the ribbon and
		/// application-menu instances refer to them by key.
		/// </summary>
		private ButtonTool _buttonTool3;
		private ButtonTool _buttonTool4;
		private ButtonTool _buttonTool14;
		private ButtonTool _buttonTool15;
		private ButtonTool _buttonTool16;
		private ButtonTool _buttonTool17;
		private ButtonTool _buttonTool18;
		private ButtonTool _buttonTool19;
		private ButtonTool _buttonTool20;
		private ButtonTool _buttonTool21;
		private ButtonTool _buttonTool22;
		private ButtonTool _buttonConnect;
		private ButtonTool _buttonDisconnect;
		private ButtonTool _buttonExit;
		private ButtonTool _buttonConfiguration;
		private ButtonTool _buttonTool28;
		private RibbonTab _ribbonTab1;
		private RibbonGroup _ribbonGroup1;
		private RibbonGroup _ribbonGroup2;
		/// <summary>
		/// Set in Initialize. Later handlers use it as dialog owner, MDI parent and wait-cursor
		/// target.
		/// </summary>
		private MainForm _form;
		/// <summary>
		/// Performs the table force-install for ExecuteForceInstall.
		/// </summary>
		private IDatabaseManagerCommands _databaseManagerCommands;

		/// <summary>
		/// Only stores its dependencies. No control exists until Initialize runs.
		/// </summary>
		public AdminMainFormViewManager(AdminMainFormController controller, IDatabaseManagerCommands databaseManagerCommands, ImportStoreDatabaseController importStoreDatabaseController)
		{
			_controller = controller;
			_databaseManagerCommands = databaseManagerCommands;
			_importStoreDatabaseController = importStoreDatabaseController;
		}

		#region IViewManager Interface

		/// <summary>
		/// The order matters. CreateComponents allocates every control, DefineFormParameters adds
		/// them to the form and hooks Load, and InitializeComponents configures them. PopulateList,
		/// called inside InitializeComponents, enables every explorer item, so the last three lines
		/// then force the disconnected state: the DB and QRY groups off and the disconnect tool
		/// off.
		/// </summary>
		public void Initialize(MainForm form, System.ComponentModel.IContainer container)
		{
			this.CreateComponents(form, container);
			this.DefineFormParameters(form);
			this.InitializeComponents(form);
			// Stored here because the handlers that use it run later, from events.
			_form = form;
			_ultrEBAdmin.Groups["DB"].Enabled = false;
			_ultrEBAdmin.Groups["QRY"].Enabled = false;
			_ultraTBAdmin.Tools["DB_DIS_CONN"].SharedProps.Enabled = false;
		}

		#endregion

		#region GUI related methods
		/// <summary>
		/// Single place that mirrors _dbConnected into the status bar, the tool and group enabled
		/// states, and GlobalMELDADEXCentral. It first resets to the disconnected state, then
		/// overrides it when connected.
		/// </summary>
		private void EnableDisableTools()
		{
			// Reset the labels to their bare text first. The VER panel is written only while
			// connected, so it keeps its last text after a disconnect.
			_ultraSB.Panels["SERVER"].Text = CentralResource.Server + ":";
			_ultraSB.Panels["DATABASE"].Text = CentralResource.Database + ":";
			// Disconnect is enabled exactly when a connection exists. Because this goes through
			// SharedProps, every instance of the tool follows.
			_ultraTBAdmin.Tools["DB_DIS_CONN"].SharedProps.Enabled = _dbConnected != null;
			_ultrEBAdmin.Groups["DB"].Enabled = false;
			_ultrEBAdmin.Groups["QRY"].Enabled = false;

			// Connected case: show the server and database names, then choose one of two item sets
			// depending on whether the database is a system one.
			if (_dbConnected != null)
			{
				// For example, server SQL01 and database Store give panel texts of the form
				// "<label>: SQL01" and "<label>: Store", where the label words come from
				// resources.
				_ultraSB.Panels["SERVER"].Text = string.Format(CentralResource.Server + ": {0}", _dbConnected.ServerName);
				_ultraSB.Panels["DATABASE"].Text = string.Format(CentralResource.Database + ": {0}", _dbConnected.DatabaseName);
				// Version of the assembly that is running this code.
				_ultraSB.Panels["VER"].Text = "V : " + Assembly.GetExecutingAssembly().GetName().Version.ToString();
				//if db is one of system db...
				if (string.IsNullOrEmpty(_dbConnected.DatabaseName) ||
					_dbConnected.DatabaseName == "master" ||
					_dbConnected.DatabaseName == "model" ||
					_dbConnected.DatabaseName == "msdb" ||
					_dbConnected.DatabaseName == "tempdb")
				{
					// An empty name or one of the four SQL Server system databases leaves only
					// DB_CREATE and DB_Select usable, so the user can create or pick a real
					// database. QRY stays disabled from the reset above.
					_ultrEBAdmin.Groups["DB"].Enabled = true;
					_ultrEBAdmin.Groups["DB"].Items["DB_BACKUP"].Settings.Enabled = DefaultableBoolean.False;
					_ultrEBAdmin.Groups["DB"].Items["REIDX"].Settings.Enabled = DefaultableBoolean.False;
					_ultrEBAdmin.Groups["DB"].Items["DB_CREATE"].Settings.Enabled = DefaultableBoolean.True;
					_ultrEBAdmin.Groups["DB"].Items["DB_Select"].Settings.Enabled = DefaultableBoolean.True; 
					_ultrEBAdmin.Groups["DB"].Items["CHANGE_COLL"].Settings.Enabled = DefaultableBoolean.False;
					_ultrEBAdmin.Groups["DB"].Items["DELETE"].Settings.Enabled = DefaultableBoolean.False;
					_ultrEBAdmin.Groups["DB"].Items["EXPORT_STORE_DB"].Settings.Enabled = DefaultableBoolean.False;
					_ultrEBAdmin.Groups["DB"].Items["FORCEINSTALL"].Settings.Enabled = DefaultableBoolean.False;
					_ultrEBAdmin.Groups["DB"].Items["IMPORT_STORE_DB"].Settings.Enabled = DefaultableBoolean.False;
				}
				else
				{
					// A user database enables both groups and every DB item named here.
					_ultrEBAdmin.Groups["DB"].Enabled = true;
					_ultrEBAdmin.Groups["QRY"].Enabled = true;
					_ultrEBAdmin.Groups["DB"].Items["EXPORT_STORE_DB"].Settings.Enabled = DefaultableBoolean.True;
					_ultrEBAdmin.Groups["DB"].Items["DB_BACKUP"].Settings.Enabled = DefaultableBoolean.True;
					_ultrEBAdmin.Groups["DB"].Items["REIDX"].Settings.Enabled = DefaultableBoolean.True;
					_ultrEBAdmin.Groups["DB"].Items["DB_CREATE"].Settings.Enabled = DefaultableBoolean.True;
					_ultrEBAdmin.Groups["DB"].Items["DB_Select"].Settings.Enabled = DefaultableBoolean.True;
					_ultrEBAdmin.Groups["DB"].Items["CHANGE_COLL"].Settings.Enabled = DefaultableBoolean.True;
					_ultrEBAdmin.Groups["DB"].Items["DELETE"].Settings.Enabled = DefaultableBoolean.True;
					_ultrEBAdmin.Groups["DB"].Items["FORCEINSTALL"].Settings.Enabled = DefaultableBoolean.True;
					_ultrEBAdmin.Groups["DB"].Items["IMPORT_STORE_DB"].Settings.Enabled = DefaultableBoolean.True;
				}
				// Publishes the connection string to the static global so code outside this class
				// can read it. Disconnecting clears it to an empty string.
				GlobalMELDADEXCentral.ConnectionString =  _dbConnected.ConnectionString;
			}
			else
			{
				GlobalMELDADEXCentral.ConnectionString = string.Empty;
			}
			// Assigned in both branches, so the global holds null after a disconnect.
			GlobalMELDADEXCentral.AdminConfigDatabase = _dbConnected;
		}
		#endregion
		/// <summary>
		/// Sets the window's title, size and icon, adds the controls made by CreateComponents, and
		/// hooks Load.
		/// </summary>
		private void DefineFormParameters(MainForm form)
		{
			form.Text = CentralResource.Title;
			form.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			form.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			form.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			// The client size of 896x576 matches the layout in InitializeComponents: a top dock
			// area 151 high and a status bar at y 553 that is 23 high.
			form.ClientSize = new System.Drawing.Size(896, 576);
			form.Controls.Add(this._clientArea_Fill_Panel);
			form.Controls.Add(this._frmBase_Toolbars_Dock_Area_Left);
			form.Controls.Add(this._frmBase_Toolbars_Dock_Area_Right);
			form.Controls.Add(this._frmBase_Toolbars_Dock_Area_Bottom);
			form.Controls.Add(this._ultraSB);
			form.Controls.Add(this._frmBase_Toolbars_Dock_Area_Top);
			form.Icon = CentralResource.MELDADEX_Administrator_64;
			form.Name = "frmStoreAdmin";
			form.WindowState = System.Windows.Forms.FormWindowState.Maximized;
			// Each SetChildIndex(..., 0) moves its control to the front, so after the six calls
			// the order is fill panel, left, right, bottom, status bar, top. WinForms docks from
			// the back of that order, so the top dock area takes its space first and the
			// left-docked panel fits into whatever remains.
			form.Controls.SetChildIndex(this._frmBase_Toolbars_Dock_Area_Top, 0);
			form.Controls.SetChildIndex(this._ultraSB, 0);
			form.Controls.SetChildIndex(this._frmBase_Toolbars_Dock_Area_Bottom, 0);
			form.Controls.SetChildIndex(this._frmBase_Toolbars_Dock_Area_Right, 0);
			form.Controls.SetChildIndex(this._frmBase_Toolbars_Dock_Area_Left, 0);
			form.Controls.SetChildIndex(this._clientArea_Fill_Panel, 0);
			// Load runs OnFormLoad, which pulls settings from the controller.
			form.Load += OnFormLoad;
		}

		/// <summary>
		/// Declared async void because it is an event handler. The two assignments run only after
		/// OnFormLoadedAsync completes. DBConnected is set but EnableDisableTools is not called, so
		/// the window keeps the disconnected look set in Initialize.
		/// </summary>
		private async void OnFormLoad(object sender, EventArgs e)
		{
			await _controller.OnFormLoadedAsync();
			_rhSettings = _controller.RHSettings;
			DBConnected =  AdminConfigDatabase.GetAdminConfigDatabase(_rhSettings.ConnectionString); 
		}

		/// <summary>
		/// Only allocates objects; all settings come later in InitializeComponents. The tabbed MDI
		/// manager and the toolbars manager get the container so they are disposed along with it.
		/// </summary>
		private void CreateComponents(Form form, IContainer container)
		{
			this._ultraExplorerBarGroup1 = new UltraExplorerBarGroup();
			this._ultraExplorerBarItem1 = new UltraExplorerBarItem();
			this._appearance1 = new Appearance();
			this._ultraExplorerBarItem2 = new UltraExplorerBarItem();
			this._appearance2 = new Appearance();
			this._ultraExplorerBarItem3 = new UltraExplorerBarItem();
			this._appearance3 = new Appearance();
			this._ultraExplorerBarItem4 = new UltraExplorerBarItem();
			this._ultraExplorerBarItemSep = new UltraExplorerBarItem();
			this._ultraExplorerBarItemExpStoreDB = new UltraExplorerBarItem();
			this._ultraExplorerBarImportStoreDB = new UltraExplorerBarItem();
			this._appearance4 = new Appearance();
			this._ultraExplorerBarItem8 = new UltraExplorerBarItem();
			this._appearance8 = new Appearance();
			this._ultraExplorerBarItem9 = new UltraExplorerBarItem();
			this._appearance9 = new Appearance();
			this._ultraExplorerBarItem10 = new UltraExplorerBarItem();
			this._ultraExplorerBarItem11 = new UltraExplorerBarItem();
			this._ultraExplorerBarItem15 = new UltraExplorerBarItem();
			this._appearance10 = new Appearance();
			this._ultraExplorerBarGroup2 = new UltraExplorerBarGroup();
			this._ultraExplorerBarItem12 = new UltraExplorerBarItem();
			this._ultraExplorerBarGroup3 = new UltraExplorerBarGroup();
			this._ultraExplorerBarItem14 = new UltraExplorerBarItem();
			this._appearance11 = new Appearance();
			this._appearance12 = new Appearance();
			this._appearance13 = new Appearance();
			this._ultraExplorerBarItem13 = new UltraExplorerBarItem();
			this._appearance14 = new Appearance();
			this._ultraStatusPanel1 = new UltraStatusPanel();
			this._ultraStatusPanel2 = new UltraStatusPanel();
			this._ultraStatusPanel3 = new UltraStatusPanel();
			this._ultraStatusPanel4 = new UltraStatusPanel();
			// The keys passed to these constructors are what _ultraTBAdmin_ToolClick switches on
			// and what the Tools[...] lookups use.
			this._buttonTool14 = new ButtonTool("HelpAbout");
			this._buttonTool3 = new ButtonTool("License");
			this._buttonTool15 = new ButtonTool("EXIT");
			this._buttonTool16 = new ButtonTool("DB_CONFIG");
			this._buttonTool17 = new ButtonTool("DB_CONNECT");
			this._buttonTool18 = new ButtonTool("DB_DIS_CONN");
			this._ribbonTab1 = new RibbonTab("DB");
			this._ribbonGroup1 = new RibbonGroup("Configuration");
			this._buttonTool19 = new ButtonTool("DB_CONFIG");
			this._buttonTool20 = new ButtonTool("DB_CONNECT");
			this._buttonTool21 = new ButtonTool("DB_DIS_CONN");
			this._ribbonGroup2 = new RibbonGroup("ribbonGroup2");
			this._buttonTool22 = new ButtonTool("EXIT");
			this._buttonConnect = new ButtonTool("DB_CONNECT");
			this._appearance15 = new Appearance();
			this._appearance16 = new Appearance();
			this._buttonDisconnect = new ButtonTool("DB_DIS_CONN");
			this._appearance17 = new Appearance();
			this._buttonExit = new ButtonTool("EXIT");
			this._appearance18 = new Appearance();
			this._appearance19 = new Appearance();
			this._buttonConfiguration = new ButtonTool("DB_CONFIG");
			this._appearance20 = new Appearance();
			this._appearance21 = new Appearance();
			this._buttonTool28 = new ButtonTool("HelpAbout");
			this._buttonTool4 = new ButtonTool("License");
			this._appearance22 = new Appearance();
			this._appearance23 = new Appearance();
			this._clientArea_Fill_Panel = new UltraPanel();
			this._ultrEBAdmin = new UltraExplorerBar();
			this._ultraSB = new UltraStatusBar();
			this._ultraTabbedMdiManager1 = new UltraTabbedMdiManager(container);
			this._ultraTBAdmin = new UltraToolbarsManager(container);
			this._frmBase_Toolbars_Dock_Area_Left = new UltraToolbarsDockArea();
			this._frmBase_Toolbars_Dock_Area_Right = new UltraToolbarsDockArea();
			this._frmBase_Toolbars_Dock_Area_Top = new UltraToolbarsDockArea();
			this._frmBase_Toolbars_Dock_Area_Bottom = new UltraToolbarsDockArea();
		}

		private void InitializeComponents(MainForm form)
		{
			// Layout is suspended and BeginInit is called on each control so the many property
			// changes below are applied together at the matching EndInit and ResumeLayout calls at
			// the end.
			this._clientArea_Fill_Panel.ClientArea.SuspendLayout();
			this._clientArea_Fill_Panel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this._ultrEBAdmin)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._ultraSB)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._ultraTabbedMdiManager1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._ultraTBAdmin)).BeginInit();
			form.SuspendLayout();

			// The explorer bar fills a panel docked on the left that is 223 pixels wide.
			this._clientArea_Fill_Panel.ClientArea.Controls.Add(this._ultrEBAdmin);
			this._clientArea_Fill_Panel.Cursor = System.Windows.Forms.Cursors.Default;
			this._clientArea_Fill_Panel.Dock = System.Windows.Forms.DockStyle.Left;
			this._clientArea_Fill_Panel.Location = new System.Drawing.Point(8, 151);
			this._clientArea_Fill_Panel.Name = "_clientArea_Fill_Panel";
			this._clientArea_Fill_Panel.Size = new System.Drawing.Size(223, 402);
			this._clientArea_Fill_Panel.TabIndex = 0;
			this._ultrEBAdmin.Dock = System.Windows.Forms.DockStyle.Fill;
			// Item keys set here are the strings matched by OnUltrEB_ItemClick and
			// EnableDisableTools. Renaming a key means changing it in all three places.
			this._ultraExplorerBarItem1.Key = "DB_CREATE";
			this._appearance1.Image = global::MELDADEX.APP.Resources.CentralResource.appearance1_Image;
			this._ultraExplorerBarItem1.Settings.AppearancesSmall.Appearance = this._appearance1;
			this._ultraExplorerBarItem1.Text = global::MELDADEX.APP.Resources.CentralResource.Create;
			this._ultraExplorerBarItem2.Key = "DB_Select";
			this._appearance2.Image = global::MELDADEX.APP.Resources.CentralResource.Select_All_2_24;
			this._ultraExplorerBarItem2.Settings.AppearancesSmall.Appearance = this._appearance2;
			this._ultraExplorerBarItem2.Text = global::MELDADEX.APP.Resources.CentralResource.Select;
			this._ultraExplorerBarItem3.Key = "DB_BACKUP";
			this._appearance3.Image = global::MELDADEX.APP.Resources.CentralResource.import_file_1_24;
			this._ultraExplorerBarItem3.Settings.AppearancesSmall.Appearance = this._appearance3;
			this._ultraExplorerBarItem3.Text = global::MELDADEX.APP.Resources.CentralResource.Backup;
			this._ultraExplorerBarItem4.Key = "REIDX";
			this._appearance4.Image = global::MELDADEX.APP.Resources.CentralResource.Number_Series_6_24;
			this._ultraExplorerBarItem4.Settings.AppearancesSmall.Appearance = this._appearance4;
			this._ultraExplorerBarItem4.Text = global::MELDADEX.APP.Resources.CentralResource.Reindex;
			this._ultraExplorerBarItem8.Key = "CHANGE_COLL";
			this._appearance8.Image = global::MELDADEX.APP.Resources.CentralResource.Add_new_record_3_16;
			this._ultraExplorerBarItem8.Settings.AppearancesSmall.Appearance = this._appearance8;
			this._ultraExplorerBarItem8.Text = global::MELDADEX.APP.Resources.CentralResource.ChangeCollation;
			this._ultraExplorerBarItem9.Key = "DELETE";
			this._appearance9.Image = global::MELDADEX.APP.Resources.CentralResource.delete__record_6_24;
			this._ultraExplorerBarItem9.Settings.AppearancesSmall.Appearance = this._appearance9;
			this._ultraExplorerBarItem9.Text = AppResource.ATN_Delete;
			// A hidden header with no Key. Nothing in the handlers refers to it.
			this._ultraExplorerBarItem10.Settings.Style = ItemStyle.Header;
			this._ultraExplorerBarItem10.Text = global::MELDADEX.APP.Resources.CentralResource.NewItem;
			this._ultraExplorerBarItem10.Visible = false;
			this._ultraExplorerBarItem11.Key = "FORCEINSTALL";
			this._appearance10.Image = global::MELDADEX.APP.Resources.CentralResource.commit_1_24;
			this._ultraExplorerBarItem11.Settings.AppearancesSmall.Appearance = this._appearance10;
			this._ultraExplorerBarItem11.Text = global::MELDADEX.APP.Resources.CentralResource.ForceInstallTables;
			this._ultraExplorerBarItem15.Key = "FIXGCTABLE";
			this._ultraExplorerBarItem15.Visible = false;
			this._appearance10.Image = global::MELDADEX.APP.Resources.CentralResource.commit_1_24;
			this._ultraExplorerBarItem15.Settings.AppearancesSmall.Appearance = this._appearance10;
			this._ultraExplorerBarItem15.Text = global::MELDADEX.APP.Resources.CentralResource.FixGCTable;
			// A header-style item with key sep1 separates the store export and import items from
			// the maintenance items above it.
			this._ultraExplorerBarItemSep.Key = "sep1";
			this._ultraExplorerBarItemSep.Settings.Style = ItemStyle.Header;
			this._ultraExplorerBarItemExpStoreDB.Key = "EXPORT_STORE_DB";
			this._appearance10.Image = global::MELDADEX.APP.Resources.CentralResource.commit_1_24;
			this._ultraExplorerBarItemExpStoreDB.Settings.AppearancesSmall.Appearance = this._appearance10;
			this._ultraExplorerBarItemExpStoreDB.Text = global::MELDADEX.APP.Resources.CentralResource.ExportStoreDatabase;
			this._ultraExplorerBarImportStoreDB.Key = "IMPORT_STORE_DB";
			this._appearance10.Image = global::MELDADEX.APP.Resources.CentralResource.commit_1_24;
			this._ultraExplorerBarImportStoreDB.Settings.AppearancesSmall.Appearance = this._appearance10;
			this._ultraExplorerBarImportStoreDB.Text = global::MELDADEX.APP.Resources.CentralResource.IMPORT_STORE_DB;
			// The DB group receives its items in this order, which is the order the user sees.
			this._ultraExplorerBarGroup1.Items.AddRange(new UltraExplorerBarItem[] {
			this._ultraExplorerBarItem1,
			this._ultraExplorerBarItem2,
			this._ultraExplorerBarItem3,
			this._ultraExplorerBarItem4,
			this._ultraExplorerBarItem8,
			this._ultraExplorerBarItem9,
			this._ultraExplorerBarItem10,
			this._ultraExplorerBarItem11,
			this._ultraExplorerBarItem15,
			this._ultraExplorerBarItemSep,
			this._ultraExplorerBarItemExpStoreDB,
			this._ultraExplorerBarImportStoreDB});
			// DB and QRY are the only group keys that Initialize and EnableDisableTools switch.
			// The Tool group is never disabled, so the resource manager stays available while
			// disconnected.
			this._ultraExplorerBarGroup1.Key = "DB";
			this._ultraExplorerBarGroup1.Text = global::MELDADEX.APP.Resources.CentralResource.Database;
			this._ultraExplorerBarGroup1.Settings.Style = GroupStyle.ListView;
			this._ultraExplorerBarItem12.Key = "DB_NEW_QUERY";
			this._appearance11.Image = global::MELDADEX.APP.Resources.CentralResource.SETTING_2_241;
			this._ultraExplorerBarItem12.Settings.AppearancesSmall.Appearance = this._appearance11;
			this._ultraExplorerBarItem12.Text = global::MELDADEX.APP.Resources.CentralResource.NewQuery;
			this._ultraExplorerBarGroup2.Items.AddRange(new UltraExplorerBarItem[] {
			this._ultraExplorerBarItem12});
			this._ultraExplorerBarGroup2.Key = "QRY";
			this._appearance12.ForeColor = System.Drawing.Color.Red;
			this._ultraExplorerBarGroup2.Settings.AppearancesLarge.Appearance = this._appearance12;
			this._appearance13.ForeColor = System.Drawing.Color.Red;
			this._ultraExplorerBarGroup2.Settings.AppearancesSmall.Appearance = this._appearance13;
			this._ultraExplorerBarGroup2.Text = global::MELDADEX.APP.Resources.CentralResource.Query;
			this._ultraExplorerBarItem13.Key = "Resource";
			this._appearance14.Image = global::MELDADEX.APP.Resources.CentralResource.appearance14_Image;
			this._ultraExplorerBarItem13.Settings.AppearancesSmall.Appearance = this._appearance14;
			this._ultraExplorerBarItem13.Text = AppResource.LBL_RESOURCE_FILE;
			// ResMgr is the only item in the Tool group. Clicking it opens or reactivates the
			// resource editor.
			this._ultraExplorerBarItem14.Key = "ResMgr";
			this._ultraExplorerBarItem14.Settings.AppearancesSmall.Appearance = new Infragistics.Win.Appearance()
			{
				Image = global::MELDADEX.APP.Resources.CentralResource.appearance14_Image
			};
			this._ultraExplorerBarItem14.Text = CentralResource.ResourceMgr;
			this._ultraExplorerBarGroup3.Items.Add(this._ultraExplorerBarItem14);
			this._ultraExplorerBarGroup3.Key = "Tool";
			this._ultraExplorerBarGroup3.Settings.AppearancesLarge.Appearance = new Infragistics.Win.Appearance()
			{
				ForeColor = Color.Red
			};
			this._ultraExplorerBarGroup3.Settings.AppearancesSmall.Appearance = new Infragistics.Win.Appearance()
			{
				ForeColor = Color.Red
			};
			this._ultraExplorerBarGroup3.Text = AppResource.MENU_TOOLS;
			this._ultrEBAdmin.Groups.AddRange(new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup[] {
			this._ultraExplorerBarGroup1,
			this._ultraExplorerBarGroup2,
			this._ultraExplorerBarGroup3});
			// Runs after the groups are added, so it reaches every group and item.
			PopulateList(_ultrEBAdmin);
			this._ultrEBAdmin.Location = new System.Drawing.Point(0, 0);
			this._ultrEBAdmin.Name = "ultrEBAdmin";
			this._ultrEBAdmin.NavigationPaneExpansionMode = NavigationPaneExpansionMode.OnButtonClick;
			this._ultrEBAdmin.NavigationPaneFlyoutSize = new System.Drawing.Size(175, 0);
			this._ultrEBAdmin.Size = new System.Drawing.Size(223, 402);
			// Outlook navigation-pane style. Group contents expand only when the user clicks a
			// group button.
			this._ultrEBAdmin.Style = UltraExplorerBarStyle.OutlookNavigationPane;
			this._ultrEBAdmin.TabIndex = 0;
			this._ultrEBAdmin.ViewStyle = UltraExplorerBarViewStyle.ExplorerBar;
			// Every explorer item click goes through OnUltrEB_ItemClick, which switches on the
			// item's Key.
			this._ultrEBAdmin.ItemClick += new Infragistics.Win.UltraWinExplorerBar.ItemClickEventHandler(this.OnUltrEB_ItemClick);

			this._ultraSB.Location = new System.Drawing.Point(0, 553);
			this._ultraSB.Name = "ultraSB";
			// EnableDisableTools writes the SERVER, DATABASE and VER panels by key. DT uses the
			// Time style, so it shows the clock without any code here.
			this._ultraStatusPanel1.Key = "SERVER";
			this._ultraStatusPanel1.Width = 200;
			this._ultraStatusPanel2.Key = "DATABASE";
			this._ultraStatusPanel2.Width = 150;
			this._ultraStatusPanel3.Key = "VER";
			// VER stretches to take whatever width the fixed panels of 200, 150 and 80 leave.
			this._ultraStatusPanel3.SizingMode = PanelSizingMode.Spring;
			this._ultraStatusPanel4.Key = "DT";
			this._ultraStatusPanel4.Style = PanelStyle.Time;
			this._ultraStatusPanel4.Width = 80;
			this._ultraSB.Panels.AddRange(new Infragistics.Win.UltraWinStatusBar.UltraStatusPanel[] {
			this._ultraStatusPanel1,
			this._ultraStatusPanel2,
			this._ultraStatusPanel3,
			this._ultraStatusPanel4});
			this._ultraSB.Size = new System.Drawing.Size(896, 23);
			this._ultraSB.TabIndex = 2;

			// Makes the form's MDI children appear as tabs. ShowQueryForm and ShowResourceEditor
			// open their forms as such children.
			this._ultraTabbedMdiManager1.MdiParent = form;

			this._ultraTBAdmin.DesignerFlags = 1;
			this._ultraTBAdmin.DockWithinContainer = form;
			this._ultraTBAdmin.Office2007UICompatibility = false;
			
			// IsFirstInGroup draws a separator before a tool. In the application menu footer this
			// puts separators before License and before EXIT.
			this._buttonTool3.InstanceProps.IsFirstInGroup = true;
			this._buttonTool15.InstanceProps.IsFirstInGroup = true;
			this._ultraTBAdmin.Ribbon.ApplicationMenu.FooterToolbar.NonInheritedTools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
			this._buttonTool14,
			this._buttonTool3,
			this._buttonTool15});
			
			// The left area of the application menu lists configuration, connect and disconnect,
			// with separators before the first two.
			this._buttonTool16.InstanceProps.IsFirstInGroup = true;
			this._buttonTool17.InstanceProps.IsFirstInGroup = true;
			this._ultraTBAdmin.Ribbon.ApplicationMenu.ToolAreaLeft.NonInheritedTools.AddRange(new ToolBase[] {
			this._buttonTool16,
			this._buttonTool17,
			this._buttonTool18});
			this._ribbonTab1.Caption = CentralResource.Database;
			this._ribbonGroup1.Caption = "";
			// The ribbon copies of configuration, connect, disconnect and exit show only their
			// images.
			this._buttonTool19.InstanceProps.PreferredSizeOnRibbon = RibbonToolSize.ImageOnly;
			this._buttonTool20.InstanceProps.IsFirstInGroup = true;
			this._buttonTool20.InstanceProps.PreferredSizeOnRibbon = RibbonToolSize.ImageOnly;
			this._buttonTool21.InstanceProps.PreferredSizeOnRibbon = RibbonToolSize.ImageOnly;
			this._ribbonGroup1.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
			this._buttonTool19,
			this._buttonTool20,
			this._buttonTool21});
			this._ribbonGroup2.Caption = "";
			this._ribbonGroup2.MergeOrder = 1;
			this._buttonTool22.InstanceProps.PreferredSizeOnRibbon = RibbonToolSize.ImageOnly;
			this._ribbonGroup2.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
			this._buttonTool22});
			this._ribbonTab1.Groups.AddRange(new RibbonGroup[] {
			this._ribbonGroup1,
			this._ribbonGroup2});
			// DB is the single ribbon tab, and it holds both groups.
			this._ultraTBAdmin.Ribbon.NonInheritedRibbonTabs.AddRange(new RibbonTab[] {
			this._ribbonTab1});
			this._ultraTBAdmin.Ribbon.Visible = true;
			this._ultraTBAdmin.ShowFullMenusDelay = 500;
			this._ultraTBAdmin.Style = ToolbarStyle.RibbonAndMenus;
			this._ultraTBAdmin.ToolbarSettings.ToolOrientation = ToolOrientation.Vertical;
			this._appearance15.Image = global::MELDADEX.APP.Resources.CentralResource.appearance15_Image;
			// The tools added to Tools further down carry the images, captions and click handlers.
			// The ribbon and menu instances with the same keys pick these up.
			this._buttonConnect.SharedPropsInternal.AppearancesLarge.Appearance = this._appearance15;
			this._appearance16.Image = global::MELDADEX.APP.Resources.CentralResource.appearance16_Image;
			this._buttonConnect.SharedPropsInternal.AppearancesSmall.Appearance = this._appearance16;
			this._buttonConnect.SharedPropsInternal.Caption = AppResource.TOOL_CONNECT;
			this._appearance17.Image = global::MELDADEX.APP.Resources.CentralResource.appearance17_Image;
			this._buttonDisconnect.SharedPropsInternal.AppearancesSmall.Appearance = this._appearance17;
			this._buttonDisconnect.SharedPropsInternal.Caption = AppResource.TOOL_DISCONNECT;
			this._appearance18.Image = global::MELDADEX.APP.Resources.CentralResource.appearance18_Image;
			this._buttonExit.SharedPropsInternal.AppearancesLarge.Appearance = this._appearance18;
			this._appearance19.Image = global::MELDADEX.APP.Resources.CentralResource.appearance19_Image;
			this._buttonExit.SharedPropsInternal.AppearancesSmall.Appearance = this._appearance19;
			this._buttonExit.SharedPropsInternal.Caption = AppResource.TOOL_EXIT;
			this._buttonExit.SharedPropsInternal.DisplayStyle = ToolDisplayStyle.TextOnlyAlways;
			// EXIT has its own ToolClick handler. _ultraTBAdmin_ToolClick has no EXIT case.
			this._buttonExit.ToolClick += new Infragistics.Win.UltraWinToolbars.ToolClickEventHandler(this.OnExitButtonClick);
			this._appearance20.Image = global::MELDADEX.APP.Resources.CentralResource.appearance20_Image;
			this._buttonConfiguration.SharedPropsInternal.AppearancesLarge.Appearance = this._appearance20;
			this._appearance21.Image = global::MELDADEX.APP.Resources.CentralResource.appearance21_Image;
			this._buttonConfiguration.SharedPropsInternal.AppearancesSmall.Appearance = this._appearance21;
			this._buttonConfiguration.SharedPropsInternal.Caption = CentralResource.Configuration;
			this._buttonConfiguration.SharedPropsInternal.CustomizerCaption = CentralResource.Configuration;
			// HelpAbout reuses _appearance21, the configuration tool's small image, as its large
			// image.
			this._buttonTool28.SharedPropsInternal.AppearancesLarge.Appearance = this._appearance21;
			this._buttonTool28.SharedPropsInternal.Caption = AppResource.APP_ABOUT;
			this._buttonTool28.SharedPropsInternal.DisplayStyle = ToolDisplayStyle.TextOnlyAlways;
			this._appearance22.Image = global::MELDADEX.APP.Resources.CentralResource.licensing_4_16;
			this._buttonTool4.SharedPropsInternal.AppearancesLarge.Appearance = this._appearance22;
			this._appearance23.Image = global::MELDADEX.APP.Resources.CentralResource.licensing_4_16;
			this._buttonTool4.SharedPropsInternal.AppearancesSmall.Appearance = this._appearance23;
			this._buttonTool4.SharedPropsInternal.Caption = CentralResource.License;
			// The License tool is hidden, so its footer instance does not show.
			this._buttonTool4.SharedPropsInternal.Visible = false;
			this._buttonTool4.SharedPropsInternal.DisplayStyle = ToolDisplayStyle.TextOnlyAlways;
			this._ultraTBAdmin.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
			this._buttonConnect,
			this._buttonDisconnect,
			this._buttonExit,
			this._buttonConfiguration,
			this._buttonTool28,
			this._buttonTool4
			});
			// Manager-wide handler that covers DB_CONNECT, DB_CONFIG, HelpAbout and DB_DIS_CONN.
			this._ultraTBAdmin.ToolClick += new Infragistics.Win.UltraWinToolbars.ToolClickEventHandler(this._ultraTBAdmin_ToolClick);

			// Four dock areas bound to the toolbars manager frame the form. Only the top one has
			// real height (151 for the ribbon). The side areas are 8 wide and the bottom one is 0
			// high.
			this._frmBase_Toolbars_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._frmBase_Toolbars_Dock_Area_Left.BackColor = System.Drawing.Color.FromArgb(191, 219, 255);
			this._frmBase_Toolbars_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Left;
			this._frmBase_Toolbars_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
			this._frmBase_Toolbars_Dock_Area_Left.InitialResizeAreaExtent = 8;
			this._frmBase_Toolbars_Dock_Area_Left.Location = new System.Drawing.Point(0, 151);
			this._frmBase_Toolbars_Dock_Area_Left.Name = "_frmBase_Toolbars_Dock_Area_Left";
			this._frmBase_Toolbars_Dock_Area_Left.Size = new System.Drawing.Size(8, 402);
			this._frmBase_Toolbars_Dock_Area_Left.ToolbarsManager = this._ultraTBAdmin;

			this._frmBase_Toolbars_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._frmBase_Toolbars_Dock_Area_Right.BackColor = System.Drawing.Color.FromArgb(191, 219, 255);
			this._frmBase_Toolbars_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Right;
			this._frmBase_Toolbars_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
			this._frmBase_Toolbars_Dock_Area_Right.InitialResizeAreaExtent = 8;
			this._frmBase_Toolbars_Dock_Area_Right.Location = new System.Drawing.Point(888, 151);
			this._frmBase_Toolbars_Dock_Area_Right.Name = "_frmBase_Toolbars_Dock_Area_Right";
			this._frmBase_Toolbars_Dock_Area_Right.Size = new System.Drawing.Size(8, 402);
			this._frmBase_Toolbars_Dock_Area_Right.ToolbarsManager = this._ultraTBAdmin;

			this._frmBase_Toolbars_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._frmBase_Toolbars_Dock_Area_Top.BackColor = System.Drawing.Color.FromArgb(191, 219, 255);
			this._frmBase_Toolbars_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Top;
			this._frmBase_Toolbars_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
			this._frmBase_Toolbars_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
			this._frmBase_Toolbars_Dock_Area_Top.Name = "_frmBase_Toolbars_Dock_Area_Top";
			this._frmBase_Toolbars_Dock_Area_Top.Size = new System.Drawing.Size(896, 151);
			this._frmBase_Toolbars_Dock_Area_Top.ToolbarsManager = this._ultraTBAdmin;

			this._frmBase_Toolbars_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._frmBase_Toolbars_Dock_Area_Bottom.BackColor = System.Drawing.Color.FromArgb(191, 219, 255);
			this._frmBase_Toolbars_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Bottom;
			this._frmBase_Toolbars_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
			this._frmBase_Toolbars_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 553);
			this._frmBase_Toolbars_Dock_Area_Bottom.Name = "_frmBase_Toolbars_Dock_Area_Bottom";
			this._frmBase_Toolbars_Dock_Area_Bottom.Size = new System.Drawing.Size(896, 0);
			this._frmBase_Toolbars_Dock_Area_Bottom.ToolbarsManager = this._ultraTBAdmin;
		
			// The matching ResumeLayout and EndInit calls apply the batched settings.
			// ResumeLayout(false) skips an immediate layout pass.
			this._clientArea_Fill_Panel.ClientArea.ResumeLayout(false);
			this._clientArea_Fill_Panel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this._ultrEBAdmin)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._ultraSB)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._ultraTabbedMdiManager1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._ultraTBAdmin)).EndInit();
			form.ResumeLayout(false);

		}

		/// <summary>
		/// Sets list-view style, colorful hot tracking and Enabled on every group and item
		/// currently in the bar, overriding any earlier Enabled value. Code that wants items
		/// disabled has to set that afterwards, as Initialize and EnableDisableTools do.
		/// </summary>
		private void PopulateList(UltraExplorerBar parent)
		{
            foreach (var group in parent.Groups)
			{
				group.Settings.Style = GroupStyle.ListView;
				if (group.Items != null)
				{
					foreach (var item in group.Items)
					{
						item.Settings.HotTrackStyle = ItemHotTrackStyle.Colorful;
                        item.Settings.Enabled = DefaultableBoolean.True;
					}
				}
			}
		}

		#region OnUltrEB_ItemClick

		/// <summary>
		/// Central dispatcher for explorer items, keyed on Item.Key. The DB and QRY cases act on
		/// _dbConnected, and EnableDisableTools keeps those groups disabled while it is null.
		/// InvalidDatabaseException and SqlException become error dialogs. Other exceptions are not
		/// caught in this method.
		/// </summary>
		private void OnUltrEB_ItemClick(object sender, ItemEventArgs e)
		{
			try
			{
				string connectionString = "ST_ADMIN!";

				if (e.Item.Key != "Resource" && _dbConnected != null)
				{
					connectionString = connectionString + "/CN:" + _dbConnected.ConnectionString;
				}

				#region Events

				#region IMPORT_STORE_DB
				switch (e.Item.Key)
				{
					// Import works only against a central database and asks twice before
					// overwriting, with No as the default answer both times. The user picks the
					// source store through frmConnect in SelectImportDB mode, then
					// ImportDB_Progress runs. A failure inside this block is swallowed by the
					// inner catch and ends the action without a message.
					case "IMPORT_STORE_DB":
					{
						if (!GlobalMELDADEXCentral.IsCentralDatabase(_dbConnected.ConnectionString))
						{
							MessageBox.Show(CentralResource.MSG_INVALID_DATATBASE_IMPORT,
								CentralResource.RMHCENTRALADMINISTRATOR, MessageBoxButtons.OK,
								MessageBoxIcon.Asterisk);
							break;
						}

						if (MessageBox.Show(string.Format(CentralResource.MSG_IMPORTDB_OVERDATA, DBConnected.DatabaseName),
							CentralResource.RMHCENTRALADMINISTRATOR, MessageBoxButtons.YesNo,
							MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) != DialogResult.Yes)
							break;

						AdminConfigDatabase storeDbConfig = null;
						try
						{
							using (frmConnect frmConnect = new frmConnect(CustomActionConnectDB.SelectImportDB))
							{
								frmConnect.LoadForm(_dbConnected);
								if (frmConnect.ShowDialog() == DialogResult.OK)
								{
									frmConnect.ReadForm(out storeDbConfig);
									if (storeDbConfig != null)
									{
										if (MessageBox.Show(
												string.Format(CentralResource.MSG_OVERWRITE_DATABASE, DBConnected.DatabaseName, storeDbConfig.DatabaseName),
												CentralResource.RMHCENTRALADMINISTRATOR, MessageBoxButtons.YesNo,
												MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
										{
											ImportDB_Progress(storeDbConfig);
										}
									}
								}
							}
						}
						catch (System.Exception)
						{

						}
						break;
					}

					#endregion

					#region EXPORT_STORE_DB
					// Shows frmExportDb repeatedly. After each OK the user is asked whether to
					// export another database; answering No or cancelling the export dialog ends
					// the loop.
					case "EXPORT_STORE_DB":
					{
							// Validation
							if (!GlobalMELDADEXCentral.IsCentralDatabase(_dbConnected.ConnectionString))
							{
								MessageBox.Show(
									CentralResource.MSG_INVALID_DATATBASE_EXPORT,
									CentralResource.RMHCENTRALADMINISTRATOR, MessageBoxButtons.OK,
									MessageBoxIcon.Asterisk);
								break;
							}

							bool keepExporting = true;

							while (keepExporting)
							{
								using (frmExportDb frmEx = new frmExportDb(_dbConnected.ConnectionString))
								{
									if (frmEx.ShowDialog() == DialogResult.OK)
									{
										if (MessageBox.Show(CentralResource.MSG_WANT_ANOTHERDB, @"Confirm", MessageBoxButtons.YesNo) == DialogResult.No)
										{
											keepExporting = false;
										}
									}
									else
									{
										keepExporting = false;
									}
								}
							}
							break;
					}
					#endregion

					#region DB_CREATE ->DB_DELETE
					// Uses the current connection string, with the confirmation prompt and the
					// result messages.
					case "FORCEINSTALL":
							ExecuteForceInstall(_dbConnected.ConnectionString);
							break;
					// Runs the wizard, then silently force-installs tables into the new database.
					// The connection string is built from the current connection and the wizard's
					// DBName. The current connection itself is not switched to the new database.
					case "DB_CREATE":
						{
							var frmWizard = new frmCreateDBWizard();
							frmWizard.Init();
							if (frmWizard.ShowDialog() == DialogResult.OK)
							{
								ExecuteForceInstall(
									AdminConfigDatabase.GetCustomDBConnectionString(_dbConnected, frmWizard.DBName), true);
							}
						}
						break;
					// Only the chosen DatabaseName is copied into the existing connection, and
					// ConnectionString is rebuilt from the updated object. Cancelling leaves
					// connectedDb null, so nothing changes, though EnableDisableTools still
					// refreshes the view.
					case "DB_Select":
						{
							AdminConfigDatabase connectedDb = null;
							SelectDB(out connectedDb, _dbConnected);
							if (connectedDb != null)
							{
								_dbConnected.DatabaseName = connectedDb.DatabaseName;
								_dbConnected.ConnectionString = AdminConfigDatabase.GetConnectionString(_dbConnected );
							}
							EnableDisableTools();
						}
						break;
					case "DB_BACKUP":
						ExecuteDBBackup();
						break;
					// Opens frmReindex for the current database. Its dialog result has no effect.
					case "REIDX":
						frmReindex fr = new frmReindex(_dbConnected);
						if (fr.ShowDialog() == DialogResult.OK)
						{
						}
						break;

					case "DB_NEW_QUERY":
						ShowQueryForm();
						break;

					case "ResMgr":
						ShowResourceEditor();
						break;
					case "CHANGE_COLL":
						// The collation form is loaded with the current connection string and
						// disposed once its modal dialog closes.
						using (var frmReindex = new frmCollationCard())
						{
							frmReindex.LoadForm(_dbConnected.ConnectionString);
							frmReindex.ShowDialog();
						}
						break;
				
					// Delete needs two Yes answers, then refuses if another process is using the
					// database. The in-use branch returns from the whole handler.
					case "DELETE":
						if (
							MessageBox.Show(string.Format(AppResource.MSG_DELETE_DATABASE, _dbConnected.DatabaseName, _dbConnected.ServerName), string.Format(AppResource.MSG_DELETE_DB_HEADER, _dbConnected.DatabaseName),
								MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes &&
							MessageBox.Show(AppResource.MSG_DELETE_CONFIRMATION, string.Format(AppResource.MSG_DELETE_DB_HEADER, _dbConnected.DatabaseName),
								MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
						{
							//Before deleting check if current database is in use, if it is, display error and exit.
							if (IsDatabaseInUse(_dbConnected.DatabaseName))
							{
								MessageBox.Show(
									string.Format(CentralResource.MSG_USEDDB_CANNOTDROP, _dbConnected.DatabaseName),
									CentralResource.RMHCENTRALADMINISTRATOR, MessageBoxButtons.OK,
									MessageBoxIcon.Warning);
								return;
							}
							
							DatabaseHelper.DeleteDatabase(_dbConnected.ConnectionString);

							MessageBox.Show(string.Format(AppResource.MSG_DB_REMOVE, _dbConnected.DatabaseName, _dbConnected.ServerName),
								string.Format(AppResource.MSG_DELETE_DB_HEADER, _dbConnected.DatabaseName),
								MessageBoxButtons.OK, MessageBoxIcon.Question);
							// After the drop, the name is set to master so EnableDisableTools
							// takes the system-database branch. That call copies ConnectionString,
							// which has not been rebuilt yet, into the global, so the next line
							// replaces it with the master connection string.
							_dbConnected.DatabaseName = "master";
							EnableDisableTools();
							GlobalMELDADEXCentral.ConnectionString = AdminConfigDatabase.GetMasterConnectionString(_dbConnected); 
						}
						break;
					#endregion
				}
				#endregion
			}
			catch (InvalidDatabaseException)
			{
				// Builds the message from two resource parts around the current database name in
				// quotes.
				Dialog.HandleError(AppResource.VAL_INVALID_DB1 + " '" + _dbConnected.DatabaseName + "' " + AppResource.VAL_INVALID_DB2);

				if (e.Item.Key == "DB_SETNTN")
					MessageBox.Show(AppResource.MSG_OPRT_CANCELLED, CentralResource.RMHCENTRALADMINISTRATOR, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
			}
			catch (SqlException Exc)
			{
				// SQL errors from any case show their message. The connection state stays as it
				// was.
				Dialog.HandleError(Exc.Message);
			}
		}

		/// <summary>
		/// Starts in C:\ with a .bck filter. The dialog's return value is not read; an empty
		/// FileName, as after a cancel, skips the backup. The completion message appears only when
		/// BackupDatabase returns -1, and any other return shows nothing.
		/// </summary>
		private void ExecuteDBBackup()
		{
			SaveFileDialog sfd = new SaveFileDialog();
			sfd.InitialDirectory = "C:\\";
			sfd.Filter = "Backup files (*.bck)|*.bck|All files (*.*)|*.*";
			sfd.ShowDialog();

			if (sfd.FileName != "")
			{
                var result = DatabaseHelper.BackupDatabase(DBConnected.ConnectionString, sfd.FileName);
				if (result == -1)
				{
					MessageBox.Show(AppResource.MSG_BACKUP_COMPLETE + "\n" + AppResource.VAL_BACKUP_OF_DATABASE_1 + " " + DBConnected.DatabaseName + " " + AppResource.VAL_BACKUP_OF_DATABASE_2 + " " + sfd.FileName + "'.", CentralResource.RMHCENTRALADMINISTRATOR, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				}
			}
		}

		private void ImportDB_Progress(AdminConfigDatabase storeDbConfig)
		{
			// Gets the current connection string first and the chosen store's second. The form is
			// disposed after its modal dialog closes.
			using (frmImportDb frmIm = new frmImportDb(DBConnected.ConnectionString, storeDbConfig.ConnectionString))
			{
				frmIm.ShowDialog();
			}
		}

		/// <summary>
		/// Declared async void, so the caller carries on once the first await starts; the DB_CREATE
		/// case returns while the install may still be running. Silent mode skips the confirmation
		/// and both result messages. CheckDatabase gates the install: it runs only where
		/// dbo.ItemDynamic exists as a user table. Otherwise a non-silent call shows the
		/// empty-database message.
		/// </summary>
		private async void ExecuteForceInstall(string strConn, bool isSilentInstall = false)
		{
			try
			{
				// The wait cursor lasts until the using block ends, which includes the awaited
				// install.
				using (new WaitCursor(_form))
				{
					if (!isSilentInstall && MessageBox.Show(AppResource.MSG_EXECUTE_SCRIPTS_TO_RECREATE_CUSTOM_TABLES, CentralResource.RMHCENTRALADMINISTRATOR,
							MessageBoxButtons.YesNo) == DialogResult.No)
					{
						return;
					}

					if (CheckDatabase(strConn))
					{
						await _databaseManagerCommands.ExecuteForceInstallTables(strConn, isSilentInstall);

						if (!isSilentInstall)
						{
							MessageBox.Show(AppResource.MSG_TABLES_UPDATED_SUCCESSFULLY, CentralResource.RMHCENTRALADMINISTRATOR);
						}
					}
					else
					{
						if (!isSilentInstall) 
						{
							MessageBox.Show(CentralResource.ConnectionErrorDbEmpty,
								CentralResource.RMHCENTRALADMINISTRATOR);
						}
					}
				}
			}
			catch (System.Exception Exc)
			{
				// Any failure, including one from the awaited install, is shown here and does not
				// reach the caller.
				Dialog.HandleError(Exc.Message);
			}
		}

		/// <summary>
		/// Opens its own connection and asks whether dbo.ItemDynamic exists as a user table. The
		/// result is true only when the query returns 'Exist'. A failed connection, a failed query
		/// or no row at all each give false.
		/// </summary>
		public bool CheckDatabase(string connectionString)
		{
			bool flRet = false;
			string result = "";

			try
			{
				using (SqlConnection objConn = new SqlConnection())
				{
					objConn.ConnectionString = connectionString;
					objConn.Open();

					using (SqlCommand objCmd = new SqlCommand())
					{
						objCmd.Connection = objConn;
						objCmd.CommandType = System.Data.CommandType.Text;

						objCmd.CommandText =
							@"IF NOT EXISTS(select * from dbo.sysobjects where id = object_id(N'[dbo].[ItemDynamic]') and OBJECTPROPERTY(id, N'IsUserTable') = 1)
                                                   SELECT 'NotExist' AS Result
                                                ELSE
                                                   SELECT 'Exist' AS Result";
						using (SqlDataReader objRd = objCmd.ExecuteReader())
						{
							if (objRd.Read())
							{
								result = string.Format("{0}", objRd["Result"]);
							}
						}

						if (result == "Exist")
						{
							flRet = true;
						}
					}
				}

				return flRet;
			}
			catch
			{
				return flRet;
			}
		}

		/// <summary>
		/// Static helper that shows frmSelectDB seeded with the given connection. It passes the
		/// choice back through connectedDb, which is null on cancel or error. Inside this method
		/// the parameter _dbConnected hides the field of the same name. The bool result is false on
		/// every path, so callers learn the outcome from connectedDb.
		/// </summary>
		public static bool SelectDB(out AdminConfigDatabase connectedDb, AdminConfigDatabase _dbConnected)
		{
			bool flRet = false;
			AdminConfigDatabase result = null;

			try
			{
				frmSelectDB frmSelDB = new frmSelectDB(_dbConnected);
				if (frmSelDB.ShowDialog() == DialogResult.OK)
				{
					frmSelDB.ReadForm(out result);
				}
			}
			catch (System.Exception Exc)
			{
				Dialog.HandleError(Exc.Message);
			}

			connectedDb = result;

			return flRet;
		}

		/// <summary>
		/// Counts rows in master..sysprocesses for the named database whose hostprocess differs
		/// from this program's process id. Connections opened by this program, including the one
		/// this method opens, therefore don't count. Example: one session from another client gives
		/// a count of 1, so the result is true.
		/// </summary>
		private bool IsDatabaseInUse(string dbname)
		{
			using (SqlConnection conn = new SqlConnection(_dbConnected.ConnectionString))
			{
				conn.Open();

				// The process id is formatted into the SQL text, while the database name goes in
				// as the @dbName parameter.
				var sql = string.Format(@"select COUNT(hostprocess) from
                        master..sysprocesses where dbid=db_id(@dbName) and hostprocess<>{0}", Process.GetCurrentProcess().Id);

				SqlCommand cmd = new SqlCommand(sql, conn);
				cmd.Parameters.AddWithValue("@dbName", dbname ?? string.Empty);

				// ExecuteScalar returns the COUNT as an object. Any count above zero means the
				// database is in use.
				bool isDbInUse = Convert.ToInt32(cmd.ExecuteScalar()) > 0;
				
				conn.Close();
				return isDbInUse;
			}
		}

		#endregion

		#region _ultraTBAdmin_ToolClick
		/// <summary>
		/// Handles the toolbar tools other than EXIT. Any exception thrown in a case becomes an
		/// error dialog.
		/// </summary>
		private void _ultraTBAdmin_ToolClick(object sender, Infragistics.Win.UltraWinToolbars.ToolClickEventArgs e)
		{
			try
			{
				switch (e.Tool.Key)
				{
					// Connect resets the status text and rebuilds DBConnected from the configured
					// settings so the dialog opens with those defaults. It then replaces the
					// connection with whatever the dialog returns. Cancelling or a failure in the
					// dialog yields null, which leaves the window disconnected.
					case "DB_CONNECT":
						if (_dbConnected != null)
						{
							// These literal texts last only until EnableDisableTools rewrites the
							// panels at the end of this case.
							_ultraSB.Panels["SERVER"].Text = string.Format("Server:{0}", "Not Connected");
							_ultraSB.Panels["DATABASE"].Text = string.Format("Database:{0}", "");
						}

						DBConnected = AdminConfigDatabase.GetAdminConfigDatabase(_rhSettings.ConnectionString); 

						AdminConfigDatabase connectedDb = null;
						try
						{
							using (frmConnect frmCon = new frmConnect())
							{
								frmCon.LoadForm(_dbConnected);
								if (frmCon.ShowDialog() == DialogResult.OK)
								{
									frmCon.ReadForm(out connectedDb);
								}
							}
						}
						catch (System.Exception)
						{
						}
						_dbConnected = connectedDb;
						EnableDisableTools();
						break;
					case "DB_CONFIG":
						// Modal configuration dialog, disposed when it closes. Connection state is
						// not refreshed afterwards.
						using (ConfigurationForm frmConfig = new ConfigurationForm())
						{
							frmConfig.ShowDialog();
						}
						break;
					case "HelpAbout":
						// The About box is owned by the main form and shown modally.
						var frmAbout = new About(CentralEntityType.Admin);
						frmAbout.Owner = _form;
						frmAbout.ShowDialog();
						break;
					case "DB_DIS_CONN":
						// Clearing the field and refreshing disables DB, QRY and the disconnect
						// tool, and clears the global connection string.
						_dbConnected = null;
						EnableDisableTools();
						break;
				}
			}
			catch (System.Exception Exc)
			{
				Dialog.HandleError(Exc.Message);
			}
		}
		#endregion

		#region OnExitButtonClick
		/// <summary>
		/// Bound to the EXIT tool added to the manager's Tools collection.
		/// </summary>
		void OnExitButtonClick(object sender, ToolClickEventArgs e)
		{
			// Close the form
			_form.Close();
		}
		#endregion

		/// <summary>
		/// Keeps a single resource editor: an MDI child already tagged ResEditor is activated
		/// instead of opening another.
		/// </summary>
		private void ShowResourceEditor()
		{
			foreach (Form mdiChild in _form.MdiChildren)
			{
				if (mdiChild.Tag != null && (mdiChild.Tag.ToString() == "ResEditor"))
				{
					mdiChild.Activate();
					return;
				}

			}
			var frmViewer = new ResMgr.frmResEditor();
			frmViewer.MdiParent = _form;
			frmViewer.Text = CentralResource.ResourceMgr;
			frmViewer.Tag = "ResEditor";
			frmViewer.Show();
		}

		private void ShowQueryForm()
		{
			// Each new query window gets a number one above the count of open children whose Name
			// contains frmNewQuery. With two such windows open, the new one is titled "New Query
			// 3". The NewQuery tag plays no part in the count.
			var count = 1;

			foreach (var mdiChild in _form.MdiChildren)
			{
				if (mdiChild.Name.Contains("frmNewQuery")) count++;
			}

			// Uses the current connection string, so it needs a live connection. The QRY group is
			// enabled only for a user database.
			var frmQuery = new frmNewQuery(count, _dbConnected.ConnectionString);
			frmQuery.MdiParent = _form;
			frmQuery.Text = "New Query " + count;
			frmQuery.Tag = "NewQuery";
			frmQuery.Show();
		}

		#region OnConfigurationButtonClick

		/// <summary>
		/// Shows ConfigurationForm modally and disposes it on close, like the DB_CONFIG case.
		/// </summary>
		void OnConfigurationButtonClick(object sender, ToolClickEventArgs e)
		{
			using (var frmConfig = new ConfigurationForm())
			{
				frmConfig.ShowDialog();
			}
		}
		#endregion

		/// <summary>
		/// Exception type without a message. OnUltrEB_ItemClick catches it by type and builds its
		/// own message from the current database name.
		/// </summary>
		public class InvalidDatabaseException : Exception
		{
			public InvalidDatabaseException()
			{
			}
		}
	}
}
