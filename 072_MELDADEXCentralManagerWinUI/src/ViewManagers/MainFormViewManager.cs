/*
 * Builds and runs the main MDI window. Initialize creates the ribbon, the left navigation bar, the
 * tabbed MDI manager and the status bar, and hooks the form's Shown event to PopulateUi.
 * PopulateUi then checks role membership, upgrades the database, loads configuration, shows the
 * login dialog and builds one left-menu group per configured option, as a list, a tree or the
 * report area, filtering items by the logged user's access rights. Clicks on list items, tree
 * leaves and ribbon tools open grids, report forms or other views as MDI children. A file watcher
 * adds newly saved report files to the report tree.
 */
#region Using Directives

using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinExplorerBar;
using Infragistics.Win.UltraWinMaskedEdit;
using Infragistics.Win.UltraWinStatusBar;
using Infragistics.Win.UltraWinTabbedMdi;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win.UltraWinTree;
using MELDADEX.APP.Core.Shared;
using MELDADEX.APP.Forms;
using MELDADEX.APP.Resources;
using MELDADEX.Central.Communication;
using MELDADEX.Central.FlashBridge;
using MELDADEX.Central.Manager.Interfaces.Data;
using MELDADEX.Central.Manager.Interfaces.Data.Sercurity;
using MELDADEX.Central.Manager.IoC;
using MELDADEX.Central.Manager.Services.Legacy;
using MELDADEX.Central.Manager.UiControllers;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Manager.ViewModels.Config;
using MELDADEX.Central.Manager.WinBase;
using MELDADEX.Central.Manager.WinUI.Forms;
using MELDADEX.Central.Manager.WinUI.Properties;
using MELDADEX.Central.WinUI.Shared.Forms;
using MELDADEX.SR.Rules;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.SqlClient;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using MdiTabsMgr = Infragistics.Win.UltraWinTabbedMdi.UltraTabbedMdiManager;


#endregion

namespace MELDADEX.Central.Manager.WinUI.ViewManagers
{
    /// <summary>
    /// Class MainFormViewManager.
    /// </summary>
    public partial class MainFormViewManager : IViewManager<MainForm>
    {
        #region fields

        /// <summary>
        /// Watches the Memorized report folder for new .qrp files. It is set only by
        /// PopulateActiveReports when the report folder exists, and stays null otherwise.
        /// </summary>
        private FileSystemWatcher fsWatcher;

        /// <summary>
        /// Resolved in Initialize. It supplies the role check, the database upgrade, the
        /// configuration load, the login handling and the menu configuration that PopulateUi turns
        /// into controls.
        /// </summary>
        MainFormUiController _controller;
        // LeftMenu
        UltraExplorerBarGroup ultraExplorerBarGroup6 = new UltraExplorerBarGroup();
        /// <summary>
        /// Left navigation pane. PopulateUi adds one group per configured option to it, and its
        /// ItemClick event sends list items to OpenView.
        /// </summary>
        UltraExplorerBar _leftMenuExplorerBar;
        // TopToolbar
        UltraToolbarsManager _toolbarsManager;
        /// <summary>
        /// Dock areas that host the ribbon of _toolbarsManager on each edge of the form. Each one
        /// is bound to the manager in InitializeTopToolbar.
        /// </summary>
        public UltraToolbarsDockArea _toolbarsDockLeft, _toolbarsDockRight, _toolbarsDockTop, _toolbarsDockBottom;
        UltraSplitter _verticalSplitter;
        /// <summary>
        /// Status bar whose panels are looked up by key (RW, PG, FL, NAME, REG, VER, DB, DT).
        /// InitializeComponents creates the panels, and PopulateUi and UpdateLicenseStatus write to
        /// them, so renaming a key breaks those lookups.
        /// </summary>
        UltraStatusBar ultraSB;
        UltraExplorerBarContainerControl ultraExplorerBarContainerControl5;
        UltraExplorerBarContainerControl ultraExplorerBarContainerControl6;
        SplitContainer splitContainer1;
        Infragistics.Win.Misc.UltraButton btnCustomReports;
        UltraExplorerBar ultraExplorerBar1;
        UltraExplorerBarContainerControl ultraExplorerBarContainerControl1;
        UltraExplorerBar exBarReports;
        UltraExplorerBarGroup ultraExplorerBarGroup1 = new UltraExplorerBarGroup();
        UltraExplorerBarGroup ultraExplorerBarGroup2 = new UltraExplorerBarGroup();
        UltraExplorerBarGroup ultraExplorerBarGroup3 = new UltraExplorerBarGroup();
        UltraExplorerBarItem ultraExplorerBarItem1 = new UltraExplorerBarItem();
        UltraExplorerBarContainerControl ultraExplorerBarContainerControl2;
        UltraExplorerBarContainerControl ultraExplorerBarContainerControl3;
        UltraExplorerBarContainerControl ultraExplorerBarContainerControl4;
        UltraExplorerBarGroup ultraExplorerBarGroup4 = new UltraExplorerBarGroup();
        UltraExplorerBarGroup ultraExplorerBarGroup5 = new UltraExplorerBarGroup();
        /// <summary>
        /// Tree of fixed receivable reports inside the Sharp Shooter group. LoadARReports fills it,
        /// and trArReports_AfterSelect maps each node key to a report.
        /// </summary>
        UltraTree trArReports;
        /// <summary>
        /// Tree of .qrp report files inside the Active Reports group. PopulateTreeReport fills it
        /// from the report folder, and the file watcher adds nodes to it later.
        /// </summary>
        UltraTree trQRPFiles;
        /// <summary>
        /// Set at the end of DefineFormParameters. It serves as the owner or MDI parent of every
        /// dialog and child form opened here.
        /// </summary>
        MainForm _form;
        /// <summary>
        /// Shows MDI children as tabs. PopulateUi subscribes to its TabClosed and TabActivated
        /// events only after the menu is built.
        /// </summary>
        MdiTabsMgr _ultraTMdM;
        /// <summary>
        /// Null until the login dialog succeeds in PopulateUi. PopulateList and PopulateTreeNodes
        /// query it for every item, so they must run after login.
        /// </summary>
        ISecurityManager _securityMgr;
        /// <summary>
        /// Supplies the connection string used for the DB status panel and for the receivable
        /// report sessions.
        /// </summary>
        IConnectionStringFactory _csf;
        /// <summary>
        /// Holds the configured ActiveReports folder. When that value is empty, a folder named
        /// ActiveReports under the application's base directory is used instead.
        /// </summary>
        IRHSettings _settings;
        #endregion

        #region diagnosticprint
        /// <param name="form"></param>        
        public void Initialize(MainForm form, IContainer container)
        {
            // Stores this instance in _current before anything else runs.
            _current = this;
            // Services are resolved first because PopulateUi and the report handlers read these
            // fields later.
            _controller = ServiceFactory.Default.Resolve<MainFormUiController>();
            _csf= ServiceFactory.Default.Resolve<IConnectionStringFactory>();
            _settings = ServiceFactory.Default.Resolve<IRHSettings>();

            // The order matters. CreateComponents makes the controls that DefineFormParameters
            // adds to the form, and InitializeComponents then configures them.
            // DefineFormParameters also sets _form and hooks Shown, so PopulateUi runs only after
            // the window first appears.
            CreateComponents(form, container);
            DefineFormParameters(form);
            InitializeComponents(form);
        }
        #endregion

        #region PopulateUi
        /// <summary>
        /// Runs once, from the form's Shown event. As async void it cannot be awaited: each await
        /// resumes on the UI thread, and an uncaught exception is raised on that thread. The steps
        /// run in a fixed order: role check, database upgrade, configuration load, login, menu
        /// build, tab events, then status bar text.
        /// </summary>
        async void PopulateUi()
        {
            UiConfig uiConfig;
            SqlConnectionStringBuilder conStrInfo;
            // The wait cursor covers only the role check and the database upgrade. It is restored
            // before the configuration load and the login dialog.
            using (new WaitCursor(_form))
            {
                try
                {
                    var validateSecResult = await _controller.ValidateRoleMember();
                    // A first tuple item of 0 means the current account failed the role check. The
                    // second item is placed into the message, and the application exits before any
                    // upgrade is tried.
                    if (validateSecResult.Item1 == 0)
                    {
                        MessageBox.Show(MELDADEX.APP.Common.ResAppText.Text(CentralResource.MSG_INSUFFICIENT_PRIVILEGES_FOR_USER, validateSecResult.Item2));
                        Application.Exit();
                        return;
                    }
                    // The ribbon is hidden while the upgrade runs and shown again only when it
                    // completes. If the upgrade throws, the handlers below return before Visible
                    // is restored, so the ribbon stays hidden.
                    _toolbarsManager.Visible = false;
                    await _controller.ExecuteUpgradeDatabaseAsync();                
                    _toolbarsManager.Visible = true;
                }
                catch (AggregateException aggrEx)
                {
                    // An awaited task rethrows its first inner exception, so this handler runs
                    // only when an AggregateException is itself thrown. Every inner message is
                    // shown on its own line, and the method returns without building the menu.
                    StringBuilder sb = new StringBuilder();
                    foreach (var ex in aggrEx.InnerExceptions)
                    {
                        sb.AppendLine(ex.Message);
                    }
                    MessageBox.Show(sb.ToString(), "MELDADEX Central Manager");
                    return;
                }
                catch (SqlException sqlEx)
                {
                    // A connection failure (class 20 and over: the server cannot be reached; 18456:
                    // the login failed; 4060: the database cannot be opened) shows the
                    // invalid-connection message and ends the application. Any other SQL error shows
                    // its own message and returns, leaving the window open with no menu built.
                    if(sqlEx.Class >= 20 || sqlEx.Number == 18456 || sqlEx.Number == 4060)
                    {
                        MessageBox.Show(CentralResource.ConnectionErrorInvalid,CentralResource.LBL_CENTRAL_OPR_MANAGER); 
                        Application.Exit();
                        return;
                    }
                    MessageBox.Show(sqlEx.Message, CentralResource.LBL_CENTRAL_OPR_MANAGER);
                    return;
                }
                catch (Exception ex)
                {
                    // Any other failure shows its message and returns, so nothing below runs,
                    // login included.
                    MessageBox.Show(ex.Message, CentralResource.LBL_CENTRAL_OPR_MANAGER);
                    return;
                }
            }

            // Runs outside the try blocks, so a failure here is not turned into a message box by
            // the handlers above.
            await _controller.LoadCentralConfigurationAsync();

            // The login dialog is owned by the main form, so it stays in front of it.
            var loginForm = new UserLoginForm() { Owner = _form };
            // Cancelling the login quits without the exit confirmation. Any other dialog result
            // continues with the user found in LoggedUser.
            if (loginForm.ShowDialog() == DialogResult.Cancel)
            {
                Quit(false);
                return;
            }

            // The security manager is stored before the menu is built, because every access check
            // below and in the Populate methods goes through it.
            _securityMgr=await _controller.SetLoggedUserAsync(loginForm .LoggedUser);

            uiConfig = _controller.GetUiConfig();

            // One left-menu group is created per option, in configuration order. The first group
            // is selected after the loop.
            foreach (var opt in uiConfig.OptionsMenu.Items)
            {
                // hasAccessRights is true when HasAccessRightsAsync returns false. With &=,
                // opt.Disabled stays true only if it was already true and the right is missing. So
                // Disabled true without the right stays true, Disabled true with the right becomes
                // false, and Disabled false stays false.
                var hasAccessRights =!(await _securityMgr.HasAccessRightsAsync(opt.Token));

                opt.Disabled &= hasAccessRights;

                UltraExplorerBarGroup parent = new UltraExplorerBarGroup();
                // Report options reuse the prebuilt group keyed "Reports" instead of making a new
                // group. Every other option adds a new group keyed by its name.
                if (opt.UiType==UiType.Reports)
                {
                    _leftMenuExplorerBar.Groups.Add(ultraExplorerBarGroup6);
                    parent = _leftMenuExplorerBar.Groups["Reports"];
                }
                else {
                    parent = _leftMenuExplorerBar.Groups.Add(opt.Name);
                }
                parent.Text = opt.Name;
                // The caption comes from the resource named MNU_GRP_ plus the option name, with
                // every character outside A–Z, a–z and 0–9 removed, upper-cased. For example,
                // "Work Orders" looks up MNU_GRP_WORKORDERS. A missing or empty resource keeps the
                // plain name.
                var value = CentralResource.ResourceManager.GetString("MNU_GRP_" + Regex.Replace(opt.Name, "[^A-Za-z0-9]", "").ToUpper());
                if (!string.IsNullOrEmpty(value))
                    parent.Text = value;
                //for collapsed state
                parent.Settings.NavigationPaneCollapsedGroupAreaText = parent.Text;

                // UiType decides how the group is filled. PopulateList and PopulateTree are async
                // void and return at their first awaited access check, so this loop can move on
                // before all their items are added.
                if (opt.UiType==UiType.List)
                {
                    PopulateList(opt, parent);
                }
                else if (opt.UiType == UiType.Tree)
                {
                    PopulateTree(opt, parent);
                }
                else if (opt.UiType == UiType.Reports)
                {
                    // A report option fills the .qrp file tree, then adds the fixed receivable
                    // reports, then sets collapsed arrows on the receivable tree's parent nodes.
                    PopulateActiveReports(opt, parent);
                    LoadARReports();
                    loadTreeIcons(trArReports);
                }
            }
            // The Reports group is created hidden in InitializeComponents and becomes visible only
            // here, after every option has been processed.
            if (_leftMenuExplorerBar.Groups.Exists("Reports"))
                _leftMenuExplorerBar.Groups["Reports"].Visible = true;
            // Index 0 must exist, so the configuration has to produce at least one group.
            _leftMenuExplorerBar.Groups[0].Selected = true;
            // Disables every tool in every group of the HOME ribbon tab while no MDI child is
            // open. It runs once now and again each time a tab closes.
            Action resetRibbonToolbar = () =>
            {
                if (_form.MdiChildren == null || _form.MdiChildren.Length == 0)
                {
                    _toolbarsManager.Ribbon.Tabs["HOME"].Groups.Cast<object>().ToList().ForEach(g =>
                    {
                        ((RibbonGroup)g).Tools.Cast<ToolBase>().ToList().ForEach(t => t.SharedProps.Enabled = false);
                    });
                }
            };
           resetRibbonToolbar();
            _ultraTMdM.TabClosed += (sender, e) =>
            {              
                 resetRibbonToolbar();
            };

            // Each activated tab shows or hides the DATAOPT ribbon group according to the child's
            // form type.
            _ultraTMdM.TabActivated += new MdiTabEventHandler(_ultraTMdM_TabActivated);
            
            // The connection string is parsed only to show the server and database in the DB
            // panel. A data source "srv01" with catalog "Central" gives "DB: (srv01)Central".
            conStrInfo = new SqlConnectionStringBuilder(_csf.GetConnectionString());
            // RW, PG, FL, REG and DT are cleared, and NAME gets the logged-in user's name.
            ultraSB.Panels["RW"].Text = "";
            ultraSB.Panels["PG"].Text = "";
            ultraSB.Panels["FL"].Text = "";
            ultraSB.Panels["NAME"].Text = loginForm.LoggedUser.UserName;
            ultraSB.Panels["REG"].Text = "";
            // Version
            ultraSB.Panels["VER"].Text = "V : " + Assembly.GetExecutingAssembly().GetName().Version.ToString();
            ultraSB.Panels["VER"].Width = 150;
            // Database Name
            ultraSB.Panels["DB"].Text = String.Format("DB: ({0}){1}", conStrInfo.DataSource, conStrInfo.InitialCatalog);
            ultraSB.Panels["DB"].Width = 200;
            // Date
            ultraSB.Panels["DT"].Text = "";
        }
        #endregion

        #region PopulateUi-InterNet
        private void Application_ApplicationExit(object sender, EventArgs e)
        {
            // Releases the license held by the license singleton when the application exits. When
            // GetLicense returns null, there is nothing to release.
            var license = MELDADEX.Central.Models.License.MELDEZOLicense.Instance.GetLicense();
            if (license != null)
                license.Release(false);
        }
        #endregion

        #region TabActivated
        /// <summary>
        /// Tab Activated Event Handler
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void _ultraTMdM_TabActivated(object sender, MdiTabEventArgs e)
        {
            // The child's class is compared by its simple name. Any child whose class is named
            // ActiveReportForm hides the DATAOPT group, and every other child shows it. The tab
            // and group keys come from InitializeTopToolbar.
            if (e.Tab.Form.GetType().Name == "ActiveReportForm")
            {
                _toolbarsManager.Ribbon.Tabs["HOME"].Groups["DATAOPT"].Visible = false;
            }
            else
            {
                _toolbarsManager.Ribbon.Tabs["HOME"].Groups["DATAOPT"].Visible = true;
            }
        }
        #endregion

        #region Events

        /// <summary>
        /// Only a close started by the user, such as the window's close button, is cancelled and
        /// turned into a confirmation through Quit(true). Closes caused by Application.Exit, system
        /// shutdown or other reasons pass through unchanged.
        /// </summary>
        private void FormClosing(Object sender, FormClosingEventArgs e)
        {
            try
            {
                if (e.CloseReason == CloseReason.UserClosing)
                {
                    // do not close form automatically
                    e.Cancel = true;
                    Quit(true);
                }
            }
            catch (Exception ex)
            {
                // An error raised while asking is reported. Because e.Cancel was set before Quit
                // ran, the close stays cancelled.
                Dialog.HandleError(ex);
            }
        }

        /// <summary>
        /// With askMsg true, the user must confirm; the question defaults to No, the second button,
        /// and only Yes exits. With false, as after a cancelled login, it exits at once.
        /// </summary>
        void Quit(bool askMsg)
        {
            if (askMsg)
            {
                if (MessageBox.Show(MELDADEX.APP.Common.ResAppText.Text("MSG_ASK_EXIT"), Application.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                {
                    // ExitThread ends the message loop of the calling thread, which here is the UI
                    // thread.
                    Application.ExitThread();
                }
            }
            else
            {
                Application.ExitThread();
            }
        }
        #endregion

        #region UltraTree

        /// <summary>
        /// When called from a worker thread, Control.Invoke runs the action on the thread that owns
        /// ctrl and blocks until it finishes. On the owning thread, the action runs directly.
        /// </summary>
        void RunInMainThread(Control ctrl, Action method)
        {
            if (ctrl.InvokeRequired)
            {
                ctrl.Invoke(method);
                return;
            }

            method();
        }

        /// <summary>
        /// Same as the overload above, but passes msg as the single argument, such as a status text
        /// for UpdateLicenseStatus.
        /// </summary>
        void RunInMainThread(Control ctrl, Action<string> method, string msg)
        {
            if (ctrl.InvokeRequired)
            {
                ctrl.Invoke(method, msg);
                return;
            }

            method(msg);
        }

        /// <summary>
        /// Writes the message into the FL panel and its tooltip. The panel has a fixed size and no
        /// wrapping, so the tooltip holds any text the panel cuts off. It touches controls, so it
        /// must run on the UI thread, which RunInMainThread can ensure.
        /// </summary>
        public  void UpdateLicenseStatus(string internetCheckingMessage)
        {
            ultraSB.Panels["FL"].Text = internetCheckingMessage;
            ultraSB.Panels["FL"].ToolTipText = internetCheckingMessage;
        }
        /// <summary>
        /// Opens a grid for the given data source kind as an MDI child of the main form, passing
        /// the optional subtype through. A form that disposed itself during construction is not
        /// shown.
        /// </summary>
        void OpenGrid(DataSourceKind dsk, string dataSourceKindSubType = null)
        {
            GridForm grdFrm;
            grdFrm = new GridForm(dsk, dataSourceKindSubType)
            {
                MdiParent = _form
            };
            if (!grdFrm.IsDisposed)
                grdFrm.Show();
        }
        /// <summary>
        /// Fills a ListView-style group with one entry per child item, in configuration order. It
        /// is async void, so the caller does not wait while the access checks run; each entry is
        /// added after its own check completes.
        /// </summary>
        async void PopulateList(ConfigOption opt, UltraExplorerBarGroup parent)
        {
            // Only List options are filled here; other types return at once.
            if (opt.UiType!=UiType.List)
                return;
            parent.Settings.Style = GroupStyle.ListView;
            if (opt.Items != null)
                foreach (var item in opt.Items)
                {
                    // An item is disabled when configured so, or when the user lacks the right
                    // named by the option token, a dot and the item token. For example, option "4"
                    // with item "2" checks "4.2".
                    item.Disabled = item.Disabled || !(await _securityMgr.HasAccessRightsAsync(opt.Token + "." + item.Token));

                    // The entry's key is the group caption, a colon and the item name, for example
                    // "Stock:Items".
                    var pnlItem = new UltraExplorerBarItem(parent.Text + ":" + item.Name);                    

                    // A name such as "Stock::Item List" splits on "::", and only the first part is
                    // used for the caption lookup: "Stock" looks up MNU_STOCK. A name without "::"
                    // is used whole.
                    var itmarray = item.Name.Split(new string[] { "::" }, StringSplitOptions.RemoveEmptyEntries);
                    var name = item.Name;
                    if (itmarray.Length > 1) { name = itmarray[0]; }

                    string value = CentralResource.ResourceManager.GetString("MNU_" + Regex.Replace(name, "[^A-Za-z0-9]", "").ToUpper());

                    if (!string.IsNullOrEmpty(value))
                    {
                        pnlItem.Text = value;
                    }

                    // The tag that OnLeftMenuExplorerBarItemClick later passes to OpenView is
                    // chosen in priority order: Entity, then Key, then Name.
                    if (!string.IsNullOrEmpty(item.Entity))
                    {
                        pnlItem.Tag = item.Entity;
                    }
                    else if (!string.IsNullOrEmpty(item.Key))
                    {
                        pnlItem.Tag = item.Key;
                    }
                    else {
                        pnlItem.Tag = item.Name;
                    }

                    pnlItem.Settings.HotTrackStyle = ItemHotTrackStyle.Highlight;
                    pnlItem.Settings.Enabled = item.Disabled ? DefaultableBoolean.False : DefaultableBoolean.True;

                    // The icon name is looked up in the application's resources with the current
                    // resource culture. A name with no matching resource gives null and therefore
                    // no image.
                    if (item.Icon != null)
                    {
                        var image = Central.Manager.WinUI.Properties.Resources.ResourceManager.GetObject(item.Icon, Central.Manager.WinUI.Properties.Resources.Culture);
                        pnlItem.Settings.AppearancesSmall.Appearance.Image = image;
                    }

                    // A separator flag adds a bar-style entry before this one. Otherwise, a
                    // non-blank prefix label adds a separator-style entry carrying that text. At
                    // most one of the two is added.
                    if (item.PrefixSeparator)
                    {
                        var graybar = new UltraExplorerBarItem();
                        graybar.Settings.Style = ItemStyle.Bar;
                        parent.Items.Add(graybar);
                    }
                    else if (!string.IsNullOrWhiteSpace(item.PrefixLabel))
                    {
                        var label = new UltraExplorerBarItem();
                        label.Settings.Style = ItemStyle.Separator;
                        label.Text = item.PrefixLabel;
                        parent.Items.Add(label);
                    }

                    parent.Items.Add(pnlItem);
                }
        }

        /// <summary>
        /// Builds a new tree for a Tree option, fills it through PopulateTreeNodes and places it in
        /// a new container of the left menu. Both handlers are attached: a press on a row toggles
        /// expansion, and a click on a leaf opens its view.
        /// </summary>
        async void PopulateTree(ConfigOption opt, UltraExplorerBarGroup parent)
        {
            parent.Settings.Style = GroupStyle.LightTreeViewCompatible;

            // Tag holds the option's UiType. OnTreeClick reads it to choose between opening a view
            // and opening a report file.
            var tree = new UltraTree()
            {
                Tag = opt.UiType,
                ShowRootLines = false,
                ShowLines = false,
                FullRowSelect = true,
                Override = { NodeSpacingBefore = 4 },
                BorderStyle = UIElementBorderStyle.None,
                Dock = DockStyle.Fill,
                Cursor = Cursors.Hand
            };

            var treeOverrides = tree.Override;
            treeOverrides.HotTracking = DefaultableBoolean.True;
            treeOverrides.BorderStyleNode = UIElementBorderStyle.InsetSoft;
            treeOverrides.NodeAppearance.BorderColor = Color.Transparent;
            treeOverrides.HotTrackingNodeAppearance.BorderColor = Color.Black;
            treeOverrides.HotTrackingNodeAppearance.BackColor = Color.PeachPuff;
            treeOverrides.HotTrackingNodeAppearance.ForeColor = Color.Black;

            tree.MouseDown += OnUltraTreeMouseDown;
            tree.Click += OnTreeClick;
            PopulateTreeNodes(tree.Nodes, opt, opt.Token);

            // add tree node icons
            foreach (UltraTreeNode node in tree.Nodes)
            {
                // Top-level nodes with children get a 10×10 collapsed arrow, which
                // OnUltraTreeMouseDown swaps on expand. Childless top-level nodes get a blank
                // image of the same size so their text lines up.
                if (node.Nodes != null && node.Nodes.Count > 0)
                {
                    node.Override.ImageSize = new Size(10, 10);
                    node.Override.NodeAppearance.Image = Resources.treeCollapsed;
                }
                else
                {
                    node.Override.ImageSize = new Size(10, 10);
                    node.Override.NodeAppearance.Image = Resources.treeSpace;
                }
            }

            // An option without items gets no container, and its group is hidden.
            if (opt.Items != null && opt.Items.Length > 0)
            {
                var treeContainer = new UltraExplorerBarContainerControl();
                treeContainer.Controls.Add(tree);
                _leftMenuExplorerBar.Controls.Add(treeContainer);
                parent.Container = treeContainer;
            }
            else
            {
                parent.Visible = false;
            }
        }
        /// <summary>
        /// Applies the same look and handlers as PopulateTree, but to the existing trQRPFiles tree.
        /// That tree already sits in the Active Reports container, so no container is created here.
        /// </summary>
        async void PopulateTreeReport(ConfigOption opt, UltraExplorerBarGroup parent)
        {
            parent.Settings.Style = GroupStyle.LightTreeViewCompatible;

                // Tag is the option's UiType, Reports here, which makes OnTreeClick open .qrp
                // files from this tree.
                trQRPFiles.Tag = opt.UiType;
                trQRPFiles.ShowRootLines = false;
                trQRPFiles.ShowLines = false;
                trQRPFiles.FullRowSelect = true;
                trQRPFiles.Override.NodeSpacingBefore = 4;
                trQRPFiles.BorderStyle = UIElementBorderStyle.None;
                trQRPFiles.Dock = DockStyle.Fill;
                trQRPFiles.Cursor = Cursors.Hand;

            var treeOverrides = trQRPFiles.Override;
            treeOverrides.HotTracking = DefaultableBoolean.True;
            treeOverrides.BorderStyleNode = UIElementBorderStyle.InsetSoft;
            treeOverrides.NodeAppearance.BorderColor = Color.Transparent;
            treeOverrides.HotTrackingNodeAppearance.BorderColor = Color.Black;
            treeOverrides.HotTrackingNodeAppearance.BackColor = Color.PeachPuff;
            treeOverrides.HotTrackingNodeAppearance.ForeColor = Color.Black;

            trQRPFiles.MouseDown += OnUltraTreeMouseDown;
            trQRPFiles.Click += OnTreeClick;
            // The items built from the folder scan by LoadReportSubFolder become nodes, and their
            // keys later feed GetReportPath.
            PopulateTreeNodes(trQRPFiles.Nodes, opt, opt.Token);

            // add tree node icons
            foreach (UltraTreeNode node in trQRPFiles.Nodes)
            {
                if (node.Nodes != null && node.Nodes.Count > 0)
                {
                    node.Override.ImageSize = new Size(10, 10);
                    node.Override.NodeAppearance.Image = Resources.treeCollapsed;
                }
                else
                {
                    // Leaf nodes here get no image, unlike the blank spacer used by PopulateTree.
                    node.Override.NodeAppearance.Image = null;
                }
            }

            if (opt.Items == null || opt.Items.Length == 0)
            {
                parent.Visible = false;
            }
        }
        /// <summary>
        /// Opens the .qrp file behind a leaf of the report tree as an MDI child. If a form for the
        /// same node is already open, that form is reused.
        /// </summary>
        void OpenActiveReports(UltraTreeNode node)
        {
            if (node.Nodes != null && node.Nodes.Count > 0)
            {
                // Don't open the root node (menu)
                return;
            }

            var reportPath = string.Empty;

            // A child matches when it is an ActiveReportForm tagged with this node's key. That
            // form is activated instead of opening the file a second time.
            var reportForm = _form.MdiChildren.FirstOrDefault(ch => ch is ActiveReportForm && ((ActiveReportForm)ch).Tag == (object)node.Key);
            if (reportForm != null)
            {
                reportForm.Select();
                return;
            }


            // generate the correct path to the report
            reportPath = GetReportPath(node, "");

            // GetReportPath returns a colon-joined path from the root, for example
            // "Reports:Sales:Monthly". The leading "Reports:" is dropped and colons become
            // backslashes, giving "Sales\Monthly". Paths that do not start with "Reports" only
            // have their colons replaced.
            if (reportPath.StartsWith("Reports"))
                reportPath = reportPath.Substring("Reports:".Length).Replace(':', '\\');
            else
                reportPath = reportPath.Replace(':', '\\');

            // The file is that path with a .qrp extension, under the configured report folder or,
            // when none is set, under ActiveReports beside the application. For example,
            // "Sales\Monthly" becomes Sales\Monthly.qrp inside that folder.
            var qrpFile = Path.Combine(string.IsNullOrEmpty(_settings.ActiveReports) ? Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ActiveReports") : _settings.ActiveReports, Path.ChangeExtension(reportPath, ".qrp"));

            // A missing file ends the call silently. A folder node with no .qrp file of its own
            // name is one such case.
            if (!File.Exists(qrpFile))
                return;

            reportForm = new ActiveReportForm(qrpFile) { MdiParent = _form };
            // The node key stored in Tag is what the lookup above matches later.
            reportForm.Tag = node.Key;
            // A form whose loading was cancelled is not shown.
            if (!((ActiveReportForm)reportForm).LoadingCancelled) reportForm.Show();
        }

        /// <summary>
        /// Loads the report folder into the option's items, builds the .qrp tree from them and
        /// starts watching the Memorized subfolder. If the folder does not exist, only the group's
        /// Tag is set and the tree stays empty.
        /// </summary>
        void PopulateActiveReports(ConfigOption opt, UltraExplorerBarGroup parent)
        {
            var activeReportsPath = string.IsNullOrEmpty(_settings.ActiveReports) ? Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ActiveReports") : _settings.ActiveReports;
            // This Tag marks the group itself. OnTreeClick reads the tree's Tag instead.
            parent.Tag = UiType.ActiveReports;

            if (!Directory.Exists(activeReportsPath))
                return;

            // Applies directory permissions through the shared config helper before any subfolder
            // is created or read.
            MELDADEX.APP.Common.ConfigFile.AddDirectoryPermissions(activeReportsPath);

            // Memorized is created before the folder scan, so it always appears as a node that new
            // files can be added under.
            var memorizedQuerryPath = Path.Combine(activeReportsPath, "Memorized");
            if (!Directory.Exists(memorizedQuerryPath))
                Directory.CreateDirectory(memorizedQuerryPath);

            LoadReportSubFolder(activeReportsPath, opt);

            PopulateTreeReport(opt, parent);

            fsWatcher = new FileSystemWatcher(memorizedQuerryPath);

            fsWatcher.NotifyFilter = NotifyFilters.FileName
                                        | NotifyFilters.DirectoryName
                                        | NotifyFilters.Attributes
                                        | NotifyFilters.Size
                                        | NotifyFilters.LastWrite
                                        | NotifyFilters.LastAccess
                                        | NotifyFilters.CreationTime
                                        | NotifyFilters.Security;
            fsWatcher.Filter = "*.qrp";
            // SynchronizingObject makes the watcher raise its events on the tree's UI thread, so
            // the handler below can change tree nodes directly.
            fsWatcher.SynchronizingObject = trQRPFiles;

            fsWatcher.EnableRaisingEvents = true;
            // With subdirectories included, a .qrp file created anywhere below Memorized raises
            // Created.
            fsWatcher.IncludeSubdirectories = true;

            // Only creation is handled, so renamed or deleted files keep their nodes. The new node
            // goes directly under the "Reports:Memorized" node, keyed "Memorized:" plus the file
            // name with its extension, for example "Memorized:Q1.qrp". A key that already exists
            // is skipped, and nothing happens if the Memorized node is absent.
            fsWatcher.Created += (s, e) =>
            {
                if (trQRPFiles.Nodes.Exists("Reports:Memorized"))
                {
                    var memorizedNode = trQRPFiles.Nodes["Reports:Memorized"];
                    var newFile = e.FullPath.Substring(e.FullPath.LastIndexOf('\\') + 1);

                    if (!memorizedNode.Nodes.Exists("Memorized:" + newFile))
                    {
                        var memorizedFileNode = new UltraTreeNode("Memorized:" + newFile, newFile);

                        memorizedFileNode.Tag = newFile;
                        memorizedNode.Nodes.Add(memorizedFileNode);
                    }
                }
            };
        }

        /// <summary>
        /// Walks from a node up to the root, building a colon-joined path. The first call takes the
        /// node's whole key, and each ancestor adds only the part of its key before the first
        /// colon. Trace: leaf "Sales:Monthly" gives "Sales:Monthly"; parent "Reports:Sales"
        /// prepends "Reports", giving "Reports:Sales:Monthly"; the root has no parent, so that
        /// value is returned.
        /// </summary>
        string GetReportPath(UltraTreeNode node, string value)
        {
            if (value.Length > 0)
            {
                // Every ancestor key needs a colon. The option-name:item-name keys made by
                // PopulateTreeNodes provide one.
                value = node.Key.Substring(0, node.Key.IndexOf(':')) + ":" + value;
            }
            else
            {
                value = node.Key;
            }

            if (node.Parent != null)
                value = GetReportPath(node.Parent, value);
            else
                return value;
            return value;
        }

        /// <summary>
        /// Recursively turns a folder into ConfigOption items. The option's existing items come
        /// first, then one item per .qrp file, named by the file name without extension, then one
        /// item per subfolder, each filled by the recursive call.
        /// </summary>
        void LoadReportSubFolder(string path, ConfigOption parentNode)
        {
            var files = Directory.GetFiles(path, "*.qrp");
            var folder = path.Substring(path.LastIndexOf('\\') + 1);

            var menuItems = new List<ConfigOption>();

            if (parentNode.Items != null)
                menuItems.AddRange(parentNode.Items);

            foreach (var file in files)
            {
                var configOption = new ConfigOption()
                {
                    Name = Path.GetFileNameWithoutExtension(file),
                    Icon = "reportFile"
                };

                menuItems.Add(configOption);
            }

            // Items is rewritten as a new array after the files and again after each subfolder, so
            // the option always holds the list built so far.
            parentNode.Items = menuItems.ToArray();

            var folders = Directory.GetDirectories(path);

            foreach (var folderPath in folders)
            {
                // The folder name goes through GetFileNameWithoutExtension, so a folder
                // "Sales.old" is named "Sales".
                var folder1 = new ConfigOption()
                {
                    Name = Path.GetFileNameWithoutExtension(folderPath),
                    Icon = "folder"
                };

                // A subfolder whose name equals an item already in the list, such as a file
                // Sales.qrp beside a folder Sales, is not added again. The recursion still runs on
                // the new option.
                if (!menuItems.Exists(x => x.Name == folder1.Name))
                    menuItems.Add(folder1);

                parentNode.Items = menuItems.ToArray();
                LoadReportSubFolder(folderPath, folder1);
            }
        }
        /// <summary>
        /// A mouse press anywhere on a node's row toggles its expansion. The UI element under the
        /// pointer is walked up through its parents. If it lies inside the expansion indicator, the
        /// tree toggles the node itself and the toggle here is skipped, so the node is not toggled
        /// twice.
        /// </summary>
        void OnUltraTreeMouseDown(object sender, MouseEventArgs e)
        {
            var origin = (sender as UltraTree).UIElement;
            var element = origin?.ElementFromPoint(e.Location);
            var isIndicatorClicked = false;

            var node = element != null ? element.GetContext(typeof(UltraTreeNode)) as UltraTreeNode : null;

            if (node != null)
            {
                while (element != null)
                {
                    if (element is ExpansionIndicatorUIElement)
                    {
                        isIndicatorClicked = true;
                        break;
                    }

                    element = element.Parent;
                }

                if (!isIndicatorClicked)
                {
                    node.Expanded = !node.Expanded;
                }

                // Icon change, for root parent nodes only
                if (node.Parent == null && node.Nodes != null && node.Nodes.Count > 0)
                {
                    // Only top-level nodes with children swap between the expanded and collapsed
                    // arrows, matching the images set when the tree was built.
                    node.Override.NodeAppearance.Image = node.Expanded ? Resources.treeExpanded : Resources.treeCollapsed;
                }
            }
        }

        /// <summary>
        /// Recursively adds one node per item. Keys take the form option name, colon, item name,
        /// and access tokens are chained with dots. It is async void and awaited neither by its
        /// callers nor by its own recursion, so each call returns at its first awaited check and
        /// finishes later on the UI thread.
        /// </summary>
        async void PopulateTreeNodes(TreeNodesCollection treeNodes, ConfigOption opt, string parentToken = null)
        {
            if (opt.Items == null || opt.Items.Length == 0)
                return;
            var itemToken = string.Empty;
            foreach (var item in opt.Items)
            {

                // create the token for the item
                itemToken = string.IsNullOrEmpty(parentToken) ? item.Token : string.Format("{0}.{1}", parentToken, item.Token);

                if (itemToken=="113.12.10")
                {
                    // This one token is enabled for administrators and for users who hold that
                    // right.
                    item.Disabled = !( _securityMgr.LoggedUser.AdminPrivileges || await _securityMgr.HasAccessRightsAsync(itemToken));
                }
                else if (opt.Name == "Worksheets" || opt.Name == "Worksheets Status") //We have only 2 menus for Worksheets with Worksheet access
                { item.Disabled = !((MELDADEX.Central.Models.Security.IUserPrivileges)_securityMgr.LoggedUser).CreateAndEditWorksheet; }
                else
                {
                    // Items under the Worksheets and Worksheets Status options follow the
                    // create-and-edit worksheet privilege. Other items are matched by name: the
                    // approve and acknowledge entries follow their own privileges. The first two
                    // rules replace a configured Disabled flag; the default keeps it and also
                    // disables the item when the right is missing.
                    switch (item.Name)
                    {
                        case "Approve Worksheets": item.Disabled = !_securityMgr.LoggedUser.ApproveWorksheet; break;
                        case "Acknowledge Worksheets": item.Disabled = !((MELDADEX.Central.Models.Security.IUserPrivileges)_securityMgr.LoggedUser).AcknowledgeWorksheet; break;
                        default:
                            // skip items with no access for user
                            item.Disabled = item.Disabled || !(await _securityMgr.HasAccessRightsAsync(itemToken));break;
                    }
                }
                UltraTreeNode itemNode = null;

                // removing space from icon names, as space is not allowed chars in .ico file names
                var imageName = item?.Icon?.Replace(" ", "_")?.Replace("-", "_");

                // Creating Parent and Child Menus
                var tagKey = item?.Name; // generated name from ConfigOption
                // Getting the tag for Dynamic Entity List Window
                if (!string.IsNullOrEmpty(item.Entity))
                {
                    tagKey = item.Entity;
                }
                // Uses the same caption rule as the menu groups, with an MNU_ prefix: "Item List"
                // looks up MNU_ITEMLIST, and the plain name is kept when the resource is missing.
                var itemvalue = CentralResource.ResourceManager.GetString("MNU_" + Regex.Replace(item.Name, "[^A-Za-z0-9]", "").ToUpper());
                if (string.IsNullOrEmpty(itemvalue))
                    itemvalue = item.Name;
                // Items with children become parent nodes. Only leaf nodes get hot tracking and an
                // Enabled state taken from Disabled, so parent nodes always stay enabled.
                if (item?.Items != null && item.Items.Length > 0)
                {
                    // The key format, such as "Reports:Sales" for a folder Sales under an option
                    // named Reports, is what GetReportPath and the watcher's "Reports:Memorized"
                    // lookup depend on.
                    itemNode = new UltraTreeNode(opt.Name + ":" + item.Name, itemvalue) { Tag = tagKey };
                    // Icon for Parent menus
                    if (!string.IsNullOrWhiteSpace(imageName))
                    {
                        var image = Central.Manager.WinUI.Properties.Resources.ResourceManager.GetObject(imageName, Central.Manager.WinUI.Properties.Resources.Culture);
                        itemNode.LeftImages.Add(image);
                    }
                    treeNodes.Add(itemNode);
                }
                else
                {
                    itemNode = treeNodes.Add(opt.Name + ":" + item.Name, itemvalue);
                    itemNode.Tag = tagKey;
                    // Icon for child menus
                    if (!string.IsNullOrWhiteSpace(imageName))
                    {
                        var image = Central.Manager.WinUI.Properties.Resources.ResourceManager.GetObject(imageName, Central.Manager.WinUI.Properties.Resources.Culture);
                        itemNode.LeftImages.Add(image);
                    }
                    itemNode.Override.HotTracking = DefaultableBoolean.True;
                    itemNode.Enabled = !item.Disabled;

                }
                // The recursion passes the chained token down. For a leaf it returns at once,
                // because the item has no children.
                PopulateTreeNodes(itemNode.Nodes, item, itemToken);
            }
        }
        #endregion

        #region Helpers

        /// <summary>
        /// Creates the controls that the later setup steps configure. The tabbed MDI and toolbar
        /// managers are created with the container, so they are disposed along with it.
        /// </summary>
        void CreateComponents(MainForm form, IContainer container)
        {
            _verticalSplitter = new UltraSplitter();
            _leftMenuExplorerBar = new UltraExplorerBar();
            _ultraTMdM = new MdiTabsMgr(container);
            _toolbarsManager = new UltraToolbarsManager(container);
            _toolbarsDockLeft = new UltraToolbarsDockArea(DockedPosition.Left);
            _toolbarsDockRight = new UltraToolbarsDockArea(DockedPosition.Right);
            _toolbarsDockTop = new UltraToolbarsDockArea(DockedPosition.Top);
            _toolbarsDockBottom = new UltraToolbarsDockArea(DockedPosition.Bottom);
        }      
        void DefineFormParameters(MainForm form)
        {
            // Making the form an MDI container lets grids and report forms open as child windows,
            // which the tabbed MDI manager shows as tabs.
            form.IsMdiContainer = true;
            form.MinimumSize = new Size(640, 400);
            form.StartPosition = FormStartPosition.CenterScreen;
            form.ClientSize = new Size(788, 640);
            form.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            form.AutoScaleMode = AutoScaleMode.Font;
            form.BackgroundImageLayout = ImageLayout.Stretch;
            form.WindowState = FormWindowState.Maximized;

            form.Text = CentralResource.LBL_CENTRALMANAGER_TITLE;
            form.Icon = MELDADEX.Central.Manager.WinUI.Properties.Resources.MELDADEX_Manager_64;

            // PopulateUi runs on Shown rather than here, so the window is on screen before the
            // checks, message boxes and login dialog appear.
            form.Shown += (o, e) =>
            {
                this.PopulateUi();
            };

            form.FormClosing += FormClosing;

            form.Controls.Add(_verticalSplitter);
            form.Controls.Add(_leftMenuExplorerBar);


            form.Controls.Add(_toolbarsDockLeft);
            form.Controls.Add(_toolbarsDockRight);
            form.Controls.Add(_toolbarsDockTop);
            form.Controls.Add(_toolbarsDockBottom);

            // _form is assigned only after the controls are added. Everything that reads it runs
            // later, from Shown or from user events.
            _form = form;
        }

        /// <summary>
        /// Builds the status bar and the report area and runs the left-menu and ribbon setup. All
        /// of this happens between BeginInit and SuspendLayout calls and their matching EndInit and
        /// ResumeLayout calls at the end.
        /// </summary>
        void InitializeComponents(MainForm form)
        {
            ultraSB = new UltraStatusBar();
            ((ISupportInitialize)(_leftMenuExplorerBar)).BeginInit();
            ((ISupportInitialize)(ultraSB)).BeginInit();
            _leftMenuExplorerBar.SuspendLayout();
            ((ISupportInitialize)(_ultraTMdM)).BeginInit();
            ((ISupportInitialize)(_toolbarsManager)).BeginInit();
            form.SuspendLayout();
            UltraStatusPanel UltraStatusPanel1 = new UltraStatusPanel();
            UltraStatusPanel UltraStatusPanel2 = new UltraStatusPanel();
            UltraStatusPanel UltraStatusPanel3 = new UltraStatusPanel();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            UltraStatusPanel UltraStatusPanel4 = new UltraStatusPanel();
            UltraStatusPanel UltraStatusPanel5 = new UltraStatusPanel();
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            UltraStatusPanel UltraStatusPanel6 = new UltraStatusPanel();
            UltraStatusPanel UltraStatusPanel7 = new UltraStatusPanel();
            UltraStatusPanel UltraStatusPanel8 = new UltraStatusPanel();
            ultraExplorerBarContainerControl1 = new UltraExplorerBarContainerControl();
            ultraExplorerBarContainerControl2 = new UltraExplorerBarContainerControl();
            ultraExplorerBarContainerControl3 = new UltraExplorerBarContainerControl();
            ultraExplorerBarContainerControl4 = new UltraExplorerBarContainerControl();
            ultraExplorerBarContainerControl5 = new UltraExplorerBarContainerControl();
            ultraExplorerBarContainerControl6 = new UltraExplorerBarContainerControl();
            trQRPFiles = new UltraTree();
            trArReports = new UltraTree();
            Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
            btnCustomReports = new UltraButton();
            ultraExplorerBar1 = new UltraExplorerBar();
            exBarReports = new UltraExplorerBar();

            // The left menu and the ribbon are configured before the tabbed MDI manager is
            // attached to the form.
            InitializeLeftMenu(form);
            InitializeTopToolbar(form);

            _ultraTMdM.AllowHorizontalTabGroups = false;
            _ultraTMdM.AllowVerticalTabGroups = false;
            _ultraTMdM.MdiParent = form;
            // 
            // ultraSB
            // 
            this.ultraSB.Location = new System.Drawing.Point(0, 617);
            this.ultraSB.Name = "ultraSB";

            // These panel keys are the names PopulateUi and UpdateLicenseStatus use to find
            // panels. FL is dark red, fixed-size and unwrapped, for the license message.
            UltraStatusPanel1.Key = "RW";
            UltraStatusPanel2.Key = "PG";
            appearance3.ForeColor = Color.DarkRed;
            UltraStatusPanel3.Appearance = appearance3;
            UltraStatusPanel3.Key = "FL";
            UltraStatusPanel3.SizingMode = PanelSizingMode.Fixed;
            UltraStatusPanel3.WrapText = DefaultableBoolean.False;

            UltraStatusPanel4.Key = "NAME";
            UltraStatusPanel4.Width = 150;
            UltraStatusPanel5.Appearance = appearance4;
            UltraStatusPanel5.Key = "REG";

            UltraStatusPanel6.Key = "VER";

            UltraStatusPanel7.Key = "DB";
            UltraStatusPanel7.Width = 200;
            // DB starts at a width of 200 but sizes automatically.
            UltraStatusPanel7.SizingMode = PanelSizingMode.Automatic;

            UltraStatusPanel8.Key = "DT";
            UltraStatusPanel8.Style = PanelStyle.Date;

            // Panels appear in this array's order, left to right.
            ultraSB.Panels.AddRange(new UltraStatusPanel[] {
            UltraStatusPanel1,
            UltraStatusPanel2,
            UltraStatusPanel3,
            UltraStatusPanel4,
            UltraStatusPanel5,
            UltraStatusPanel6,
            UltraStatusPanel7,
            UltraStatusPanel8});
            ultraSB.Size = new Size(788, 23);

            this.ultraExplorerBarContainerControl1.SuspendLayout();
            this.ultraExplorerBarContainerControl5.SuspendLayout();
            this.ultraExplorerBarContainerControl6.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraExplorerBar1)).BeginInit();
            this.ultraExplorerBar1.SuspendLayout();
            this.ultraExplorerBarContainerControl2.SuspendLayout();

            splitContainer1 = new System.Windows.Forms.SplitContainer();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            splitContainer1.Panel1.SuspendLayout();
            splitContainer1.Panel2.SuspendLayout();
            splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.exBarReports)).BeginInit();
            this.exBarReports.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trArReports)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.trQRPFiles)).BeginInit();
            // 
            // ultraExplorerBarContainerControl2
            // 
            this.ultraExplorerBarContainerControl2.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraExplorerBarContainerControl2.Name = "ultraExplorerBarContainerControl2";
            this.ultraExplorerBarContainerControl2.Size = new System.Drawing.Size(183, 150);
            this.ultraExplorerBarContainerControl2.TabIndex = 0;
            this.ultraExplorerBarContainerControl2.Visible = false;
            // 
            // ultraExplorerBarContainerControl3
            // 
            this.ultraExplorerBarContainerControl3.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraExplorerBarContainerControl3.Name = "ultraExplorerBarContainerControl3";
            this.ultraExplorerBarContainerControl3.Size = new System.Drawing.Size(183, 150);
            this.ultraExplorerBarContainerControl3.TabIndex = 1;
            this.ultraExplorerBarContainerControl3.Visible = false;
            // 
            // ultraExplorerBarContainerControl4
            // 
            this.ultraExplorerBarContainerControl4.Controls.Add(this.trArReports);
            // Container 4 holds trArReports and starts hidden at an off-screen location. It is the
            // content of the Account Receivables group of exBarReports.
            this.ultraExplorerBarContainerControl4.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraExplorerBarContainerControl4.Name = "ultraExplorerBarContainerControl4";
            this.ultraExplorerBarContainerControl4.Size = new System.Drawing.Size(200, 400);
            this.ultraExplorerBarContainerControl4.TabIndex = 2;
            this.ultraExplorerBarContainerControl4.Visible = false;
            // 
            // trArReports
            // 
            this.trArReports.Dock = System.Windows.Forms.DockStyle.Fill;
            this.trArReports.FullRowSelect = true;
            this.trArReports.Location = new System.Drawing.Point(0, 0);
            this.trArReports.Name = "trArReports";
            this.trArReports.ShowLines = false;
            this.trArReports.ShowRootLines = false;
            this.trArReports.Size = new System.Drawing.Size(200, 150);
            this.trArReports.TabIndex = 0;
            this.trArReports.Dock = DockStyle.Fill;
            // Selecting a receivable report node opens that report through
            // trArReports_AfterSelect.
            this.trArReports.AfterSelect += trArReports_AfterSelect;
            trArReports.Cursor = Cursors.Hand;
            // 
            // ultraExplorerBarContainerControl5
            // 
            this.ultraExplorerBarContainerControl5.Controls.Add(this.exBarReports);
            this.ultraExplorerBarContainerControl5.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraExplorerBarContainerControl5.Name = "ultraExplorerBarContainerControl5";
            this.ultraExplorerBarContainerControl5.Size = new System.Drawing.Size(208, 281);
            this.ultraExplorerBarContainerControl5.TabIndex = 0;
            this.ultraExplorerBarContainerControl5.Visible = false;
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
            this.splitContainer1.IsSplitterFixed = true;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.splitContainer1.Size = new System.Drawing.Size(208, 281);
            this.splitContainer1.SplitterDistance = 252;
            this.splitContainer1.TabIndex = 1;
            // 
            // exBarReports
            // 
            this.exBarReports.Controls.Add(this.ultraExplorerBarContainerControl4);
            this.exBarReports.Dock = DockStyle.Fill;
            ultraExplorerBarGroup1.Container = this.ultraExplorerBarContainerControl2;
            ultraExplorerBarGroup1.Expanded = false;
            ultraExplorerBarGroup1.Key = "GRP_STD";
            ultraExplorerBarGroup1.Settings.Style = Infragistics.Win.UltraWinExplorerBar.GroupStyle.LightTreeViewCompatible;
            ultraExplorerBarGroup1.Text = "Standard";
            ultraExplorerBarGroup2.Container = this.ultraExplorerBarContainerControl3;
            ultraExplorerBarGroup2.Expanded = false;
            ultraExplorerBarGroup2.Key = "GRP_POP";
            ultraExplorerBarGroup2.Settings.Style = Infragistics.Win.UltraWinExplorerBar.GroupStyle.LightTreeViewCompatible;
            ultraExplorerBarGroup2.Text = "Purchase";
            ultraExplorerBarGroup3.Container = this.ultraExplorerBarContainerControl4;
            ultraExplorerBarGroup3.Expanded = true;
            ultraExplorerBarItem1.Text = "New Item";
            ultraExplorerBarGroup3.Items.AddRange(new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem[] {
            ultraExplorerBarItem1});
            ultraExplorerBarGroup3.Key = "GRP_AR";
            ultraExplorerBarGroup3.Settings.Style = Infragistics.Win.UltraWinExplorerBar.GroupStyle.LightTreeViewCompatible;
            ultraExplorerBarGroup3.Text = "Account Receivables";
            exBarReports.Groups.AddRange(new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup[] {
            ultraExplorerBarGroup3});
            this.exBarReports.Location = new System.Drawing.Point(0, 0);
            this.exBarReports.Name = "exBarReports";
            this.exBarReports.Size = new System.Drawing.Size(208, 252);
            this.exBarReports.Style = Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarStyle.Toolbox;
            this.exBarReports.TabIndex = 0;
            this.exBarReports.ViewStyle = Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarViewStyle.Office2007;
            // 
            // btnCustomReports
            // 
            this.btnCustomReports.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            appearance8.BorderColor = System.Drawing.Color.Gray;
            this.btnCustomReports.Appearance = appearance8;
            this.btnCustomReports.ButtonStyle = Infragistics.Win.UIElementButtonStyle.VisualStudio2005Button;
            this.btnCustomReports.Location = new System.Drawing.Point(8, 7);
            this.btnCustomReports.Name = "btnCustomReports";
            this.btnCustomReports.Size = new System.Drawing.Size(194, 21);
            this.btnCustomReports.TabIndex = 0;
            this.btnCustomReports.Text = "Custom";
            this.btnCustomReports.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            this.btnCustomReports.Click += new System.EventHandler(this.btnCustomReports_Click);
            // 
            // ultraExplorerBarContainerControl6
            // 
            ultraExplorerBarContainerControl6.Controls.Add(trQRPFiles);
            // Container 6 holds trQRPFiles and is the content of the Active Reports group.
            ultraExplorerBarContainerControl6.Location = new Point(4, 22);
            ultraExplorerBarContainerControl6.Name = "ultraExplorerBarContainerControl6";
            ultraExplorerBarContainerControl6.Size = new Size(208, 281);
            ultraExplorerBarContainerControl6.TabIndex = 1;
            // 
            // trQRPFiles
            // 
            trQRPFiles.Dock = DockStyle.Fill;
            trQRPFiles.FullRowSelect = true;
            trQRPFiles.Location = new Point(0, 0);
            trQRPFiles.Name = "trQRPFiles";
            trQRPFiles.ShowLines = false;
            trQRPFiles.ShowRootLines = false;
            trQRPFiles.Size = new System.Drawing.Size(208, 281);
            trQRPFiles.TabIndex = 0;

            // Container 1 holds ultraExplorerBar1, which has the Sharp Shooter and Active Reports
            // groups. Container 1 is the content of the left menu's Reports group, so the report
            // area is a second navigation pane nested inside the first.
            ultraExplorerBarContainerControl1.Controls.Add(ultraExplorerBar1);
            ultraExplorerBarContainerControl1.Location = new Point(1, 26);
            ultraExplorerBarContainerControl1.Name = "ultraExplorerBarContainerControl1";
            ultraExplorerBarContainerControl1.Size = new Size(216, 348);
            ultraExplorerBarContainerControl1.TabIndex = 0;
            ultraExplorerBarContainerControl1.Visible = false;

            ultraExplorerBar1.Controls.Add(ultraExplorerBarContainerControl5);
            ultraExplorerBar1.Controls.Add(ultraExplorerBarContainerControl6);
            ultraExplorerBarGroup4.Container = ultraExplorerBarContainerControl5;

            ultraExplorerBarGroup4.Settings.Style = GroupStyle.LightTreeViewCompatible;
            ultraExplorerBarGroup4.Text = "Sharp Shooter";


            ultraExplorerBarGroup5.Container = ultraExplorerBarContainerControl6;
            ultraExplorerBarGroup5.Key = "ACTIVE_REPORTS";

            ultraExplorerBarGroup5.Settings.Style = GroupStyle.LightTreeViewCompatible;
            ultraExplorerBarGroup5.Text = "Active Reports";

            ultraExplorerBar1.Groups.AddRange(new UltraExplorerBarGroup[] {
            ultraExplorerBarGroup4, ultraExplorerBarGroup5});

            ultraExplorerBar1.Location = new Point(0, 0);
            ultraExplorerBar1.Name = "ultraExplorerBar1";
            ultraExplorerBar1.NavigationOverflowButtonAreaVisible = false;
            ultraExplorerBar1.Size = new Size(216, 348);
            ultraExplorerBar1.Dock = DockStyle.Fill;
            ultraExplorerBar1.Style = UltraExplorerBarStyle.OutlookNavigationPane;

            ultraExplorerBar1.TabIndex = 2;
            ultraExplorerBar1.ViewStyle = UltraExplorerBarViewStyle.Office2007;

            form.Controls.Add(ultraSB);
            // Index 0 puts the status bar at the front of the form's z-order.
            form.Controls.SetChildIndex(ultraSB, 0);

            _leftMenuExplorerBar.Controls.Add(ultraExplorerBarContainerControl1);
            _leftMenuExplorerBar.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));

            // The Reports group is prepared here but hidden. PopulateUi adds it to the left menu
            // and shows it only when a Reports option exists.
            ultraExplorerBarGroup6.Container = ultraExplorerBarContainerControl1;
            ultraExplorerBarGroup6.Key = "Reports";
            ultraExplorerBarGroup6.Settings.Style = GroupStyle.LightTreeViewCompatible;
            ultraExplorerBarGroup6.Text = "Reports";
            ultraExplorerBarGroup6.Visible = false;

            // These calls pair with the BeginInit and SuspendLayout calls above.
            // ResumeLayout(false) skips an immediate layout pass, and the form's own ResumeLayout
            // comes last.
            ultraExplorerBarContainerControl6.ResumeLayout(false);
            ((ISupportInitialize)(trQRPFiles)).EndInit();
            ultraExplorerBarContainerControl4.ResumeLayout(false);
            ((ISupportInitialize)(trArReports)).EndInit();
            ultraExplorerBarContainerControl5.ResumeLayout(false);
            splitContainer1.Panel1.ResumeLayout(false);
            splitContainer1.Panel2.ResumeLayout(false);
            ultraExplorerBarContainerControl1.ResumeLayout(false);
            ultraExplorerBarContainerControl2.ResumeLayout(false);
            ((ISupportInitialize)(splitContainer1)).EndInit();
            splitContainer1.ResumeLayout(false);
            ((ISupportInitialize)(exBarReports)).EndInit();
            exBarReports.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ultraExplorerBar1)).EndInit();
            this.ultraExplorerBar1.ResumeLayout(false);
            ((ISupportInitialize)(_leftMenuExplorerBar)).EndInit();
            ((ISupportInitialize)(ultraSB)).EndInit();
            _leftMenuExplorerBar.ResumeLayout(false);
            ((ISupportInitialize)(_toolbarsManager)).EndInit();
            ((ISupportInitialize)(_ultraTMdM)).EndInit();
            form.ResumeLayout(false);
        }

        // Event Handlers
        void OnLeftMenuExplorerBarItemClick(object sender, ItemEventArgs e)
        {
            // Passes the entry's Tag (the Entity, Key or Name chosen in PopulateList) to OpenView
            // as text. A null Tag becomes an empty string through Convert.ToString.
            OpenView(Convert.ToString(e.Item.Tag));
        }

        void OnTreeClick(object sender, EventArgs e)
        {
            // Finds the clicked node from the UI element the pointer last entered. A click on
            // empty space finds no node and does nothing.
            var tree = sender as UltraTree;
            var el = tree?.UIElement.LastElementEntered;
            if (el == null)
                return;
            var node = el.GetContext(typeof(UltraTreeNode)) as UltraTreeNode;
            if (node == null)
                return;
            // Disabled nodes are ignored, and so are nodes with children, whose expansion is
            // handled on MouseDown.
            if (!node.Enabled)
                return;
            if (node.Nodes != null && node.Nodes.Count > 0)
            {
                // Don't open the root node (menu)
                return;
            }
            using (new WaitCursor())
            {
                // Trees tagged Reports open .qrp files. Any other tree passes the node's Tag, the
                // item's Entity or Name, to OpenView.
                if (tree.Tag != null && (UiType)tree.Tag == UiType.Reports)
                {
                    OpenActiveReports(node);
                }
                else
                {
                    OpenView(Convert.ToString(node.Tag));
                }
            }
        }

        /// <summary>
        /// Turns a menu name into an identifier-like string and returns any prefix before "::"
        /// separately. "Stock::Item List" returns "ItemList" with specificDataKind "Stock". "3D
        /// View" returns "N3DView", because a leading digit gets an N prefix. Null or empty input
        /// returns "" with an empty out value.
        /// </summary>
        static string PrepareDataSourceKindForParsing(string str, out string specificDataKind)
        {
            specificDataKind = string.Empty;
            if (string.IsNullOrEmpty(str ?? ""))
                return "";
            var itmarray = str.Split(new string[] { "::" }, StringSplitOptions.RemoveEmptyEntries);
            // With three or more parts, only the first two are used: the first becomes the kind,
            // the second the result.
            if (itmarray.Length > 1)
            {
                specificDataKind = Regex.Replace(itmarray[0], "[^A-Za-z0-9]", "");
                str = itmarray[1];
            }
            str = Regex.Replace(str, "[^A-Za-z0-9]", "");
            // A name made only of symbols strips to "" and is returned without the N prefix.
            if (str.Length == 0)
                return str;
            if (Char.IsDigit(str[0]))
                str = "N" + str;

            return str;
        }
        #endregion

        #region Form

        /// <summary>
        /// Docks the navigation pane on the left in Outlook navigation-pane style and sends item
        /// clicks to OnLeftMenuExplorerBarItemClick.
        /// </summary>
        void InitializeLeftMenu(MainForm form)
        {
            // 
            // ExplorerBar
            // 
            _leftMenuExplorerBar.Dock = DockStyle.Left;
            _leftMenuExplorerBar.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            _leftMenuExplorerBar.Location = new Point(0, 0);
            _leftMenuExplorerBar.Name = "ExplorerBar";
            _leftMenuExplorerBar.NavigationPaneFlyoutSize = new Size(186, 0);
            _leftMenuExplorerBar.Size = new Size(218, 439);
            _leftMenuExplorerBar.Style = UltraExplorerBarStyle.OutlookNavigationPane;
            _leftMenuExplorerBar.TabIndex = 0;
            _leftMenuExplorerBar.ViewStyle = UltraExplorerBarViewStyle.OutlookXP;
            _leftMenuExplorerBar.ItemClick += OnLeftMenuExplorerBarItemClick;
            // 
            // verticalSplitter
            // 
            _verticalSplitter.Location = new Point(229, 151);
            _verticalSplitter.Name = "_verticalSplitter";
            _verticalSplitter.RestoreExtent = 218;
            _verticalSplitter.Size = new Size(6, 466);
            _verticalSplitter.TabIndex = 39;
        }
        /// <summary>
        /// Builds the ribbon in two halves. The tools placed in ribbon groups and in the
        /// application menu are instances. A second tool with the same key, registered in the
        /// manager's Tools collection, carries the caption, images, visibility and enabled state
        /// shared by every instance with that key.
        /// </summary>
        void InitializeTopToolbar(MainForm form)
        {
            Infragistics.Win.Appearance appearance11 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance12 = new Infragistics.Win.Appearance();
            // PopulateUi and _ultraTMdM_TabActivated look up the HOME tab and DATAOPT group by
            // these keys, so renaming them breaks those lookups.
            RibbonTab ribbonTab1 = new RibbonTab("HOME");
            RibbonGroup ribbonGroup1 = new RibbonGroup("DATAOPT");
            ButtonTool buttonTool1 = new ButtonTool("RecAdd");
            ButtonTool buttonTool2 = new ButtonTool("RecEdit");
            ButtonTool buttonTool3 = new ButtonTool("RecCopy");
            ButtonTool buttonTool4 = new ButtonTool("RecDel");
            RibbonGroup ribbonGroup2 = new RibbonGroup("REFRESH");
            ButtonTool buttonTool5 = new ButtonTool("Refresh");
            RibbonGroup ribbonGroup3 = new RibbonGroup("Filter");
            ButtonTool buttonTool6 = new ButtonTool("FltAdd");
            ButtonTool buttonTool7 = new ButtonTool("FltDel");
            ComboBoxTool cmbFilter = new ComboBoxTool("cmbFilter");
            cmbFilter.SharedProps.Caption = "Status";
            PopupMenuTool popFltSystem = new PopupMenuTool("FltSys");
            RibbonGroup ribbonGroup4 = new RibbonGroup("listOptions");
            ButtonTool btnPrint = new ButtonTool("GridPrint");
            ButtonTool buttonTool8 = new ButtonTool("GridExport1");
            ButtonTool buttonTool9 = new ButtonTool("GridExport2");
            ButtonTool buttonTool10 = new ButtonTool("GridOpt");
            ButtonTool buttonTool11 = new ButtonTool("GridView");
            ButtonTool buttonTool12 = new ButtonTool("GridSave");
            ButtonTool buttonTool13 = new ButtonTool("GridFilt");
            ButtonTool btnResetView = new ButtonTool("GridSort");
            ButtonTool buttonTool14 = new ButtonTool("ListFind");
            RibbonGroup ribbonGroup5 = new RibbonGroup("EXIT");
            ButtonTool buttonTool18 = new ButtonTool("FileExit");
            Infragistics.Win.Appearance appearance42 = new Infragistics.Win.Appearance();

            ButtonTool buttonTool28 = new ButtonTool("FileExit");
            Infragistics.Win.Appearance appearance43 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance44 = new Infragistics.Win.Appearance();
            ButtonTool buttonTool29 = new ButtonTool("Options");
            ButtonTool buttonTool32 = new ButtonTool("FltAdd");
            Infragistics.Win.Appearance appearance45 = new Infragistics.Win.Appearance();
            ButtonTool buttonTool33 = new ButtonTool("FltDel");
            Infragistics.Win.Appearance appearance46 = new Infragistics.Win.Appearance();
            ButtonTool buttonTool34 = new ButtonTool("Refresh");
            Infragistics.Win.Appearance appearance47 = new Infragistics.Win.Appearance();
            ButtonTool buttonTool35 = new ButtonTool("RecAdd");
            Infragistics.Win.Appearance appearance48 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance49 = new Infragistics.Win.Appearance();
            ButtonTool buttonTool36 = new ButtonTool("RecEdit");
            Infragistics.Win.Appearance appearance50 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance51 = new Infragistics.Win.Appearance();
            ButtonTool buttonTool37 = new ButtonTool("RecDel");
            Infragistics.Win.Appearance appearance52 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance53 = new Infragistics.Win.Appearance();
            ButtonTool buttonTool42 = new ButtonTool("RecCopy");
            Infragistics.Win.Appearance appearance62 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance63 = new Infragistics.Win.Appearance();
            
            ButtonTool buttonTool43 = new ButtonTool("GridOpt");
            Infragistics.Win.Appearance appearance65 = new Infragistics.Win.Appearance();
            ButtonTool buttonTool44 = new ButtonTool("GridView");
            Infragistics.Win.Appearance appearance66 = new Infragistics.Win.Appearance();
            ButtonTool buttonTool45 = new ButtonTool("GridSave");
            Infragistics.Win.Appearance appearance67 = new Infragistics.Win.Appearance();
            ButtonTool buttonTool46 = new ButtonTool("GridExport1");
            Infragistics.Win.Appearance appearance68 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance69 = new Infragistics.Win.Appearance();
            ButtonTool buttonTool47 = new ButtonTool("GridExport2");
            Infragistics.Win.Appearance appearance70 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance71 = new Infragistics.Win.Appearance();
            ButtonTool buttonTool48 = new ButtonTool("GridPrint");
            Infragistics.Win.Appearance appearance72 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance73 = new Infragistics.Win.Appearance();
            ButtonTool buttonTool49 = new ButtonTool("GridSort");
            Infragistics.Win.Appearance appearance74 = new Infragistics.Win.Appearance();
            ButtonTool buttonTool50 = new ButtonTool("GridFilt");
            Infragistics.Win.Appearance appearance75 = new Infragistics.Win.Appearance();

            ButtonTool buttonTool53 = new ButtonTool("File");
            ButtonTool buttonTool54 = new ButtonTool("PO_PRINT");
            Infragistics.Win.Appearance appearance79 = new Infragistics.Win.Appearance();
           
            ButtonTool buttonTool59 = new ButtonTool("ListFind");
            Infragistics.Win.Appearance appearance86 = new Infragistics.Win.Appearance();
            ComboBoxTool cmbFilter1 = new ComboBoxTool("cmbFilter");
            cmbFilter1.SharedProps.Caption = "Status";
            ValueList equComboDataSource = new ValueList(0);

            PopupMenuTool popFltSystem1 = new PopupMenuTool("FltSys");

            // Application menu tools
            ButtonTool btnHelpAbout = new ButtonTool("HelpAbout");
            btnHelpAbout.Tag = "HeplAbout";
            ButtonTool btnRegister = new ButtonTool("Register");
            ButtonTool btnExit = new ButtonTool("EXIT");
            ButtonTool btnStoreConfig = new ButtonTool("STORE_CONFIG");
            ButtonTool btnLicense = new ButtonTool("License");
            ButtonTool buttonTool60 = new ButtonTool("HelpAbout");
            ButtonTool buttonTool30 = new ButtonTool("Register");
            ButtonTool buttonTool31 = new ButtonTool("EXIT");
            ButtonTool buttonTool61 = new ButtonTool("STORE_CONFIG");
            ButtonTool buttonTool62 = new ButtonTool("License");
            Infragistics.Win.Appearance appearance95 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance93 = new Infragistics.Win.Appearance();

            // 
            // _toolbarsDockLeft
            // 
            _toolbarsDockLeft.AccessibleRole = AccessibleRole.Grouping;
            _toolbarsDockLeft.BackColor = Color.Pink;
            _toolbarsDockLeft.DockedPosition = DockedPosition.Left;
            _toolbarsDockLeft.ForeColor = SystemColors.ControlText;
            _toolbarsDockLeft.InitialResizeAreaExtent = 8;
            _toolbarsDockLeft.Location = new Point(0, 151);
            _toolbarsDockLeft.Name = "ToolbarsDockLeft";
            _toolbarsDockLeft.Size = new Size(8, 466);
            _toolbarsDockLeft.ToolbarsManager = _toolbarsManager;
            // 
            // _toolbarsManager
            // 
            _toolbarsManager.DesignerFlags = 1;
            // The manager docks its toolbars within the main form, through the four dock areas set
            // up in this method.
            _toolbarsManager.DockWithinContainer = form;
            _toolbarsManager.Office2007UICompatibility = false;
            // Only the ribbon is shown; classic toolbars are hidden.
            _toolbarsManager.HideToolbars = true;

            btnRegister.SharedProps.Visible = false;
            btnRegister.InstanceProps.IsFirstInGroup = true;
            btnHelpAbout.InstanceProps.IsFirstInGroup = true;
            btnExit.InstanceProps.IsFirstInGroup = true;
            // The application menu shows About and Exit in its footer and Configuration and
            // License on its left. Their keys are the cases handled in OnToolBarToolClick.
            _toolbarsManager.Ribbon.ApplicationMenu.FooterToolbar.NonInheritedTools.AddRange(new ToolBase[] { btnHelpAbout, btnExit });
            _toolbarsManager.Ribbon.ApplicationMenu.ToolAreaLeft.NonInheritedTools.AddRange(new ToolBase[] { btnStoreConfig, btnLicense });
            // Every tool click, from the ribbon or the application menu, goes through
            // OnToolBarToolClick.
            _toolbarsManager.ToolClick += OnToolBarToolClick;

            appearance11.Image = "SelneRia_Large 32.ico";
            appearance12.Image = "SelneRia_Large 32.ico";

            ribbonTab1.Caption = AppResource.LBL_HOME; //"Home"

            //
            // ribbonGroup1 (DataOpt)
            //
            ribbonGroup1.Caption = AppResource.LBL_DATA_OPT; //"Data Options"
            buttonTool1.InstanceProps.PreferredSizeOnRibbon = RibbonToolSize.Large;
            buttonTool2.InstanceProps.PreferredSizeOnRibbon = RibbonToolSize.Large;
            buttonTool3.InstanceProps.PreferredSizeOnRibbon = RibbonToolSize.Large;
            buttonTool4.InstanceProps.PreferredSizeOnRibbon = RibbonToolSize.Large;
            ribbonGroup1.Tools.AddRange(new ToolBase[] {
            buttonTool1,
            buttonTool2,
            buttonTool3,
            buttonTool4});

            ribbonGroup2.Caption = "";
            ribbonGroup2.MergeOrder = 1;
            buttonTool5.InstanceProps.PreferredSizeOnRibbon = RibbonToolSize.Large;
            ribbonGroup2.Tools.AddRange(new ToolBase[] {
            buttonTool5});

            //
            // Filter RibbonGroup
            //

            ribbonGroup3.Caption = AppResource.LBL_FILTER;
            ribbonGroup3.MergeOrder = 2;
            buttonTool6.InstanceProps.PreferredSizeOnRibbon = RibbonToolSize.Large;
            buttonTool7.InstanceProps.PreferredSizeOnRibbon = RibbonToolSize.Large;
            ribbonGroup3.Tools.AddRange(new ToolBase[] {
            buttonTool6,buttonTool7, cmbFilter,popFltSystem});

            //
            // List Option RibbonGroup
            //

            ribbonGroup4.Caption = AppResource.LBL_LIST_OPTIONS;
            ribbonGroup4.MergeOrder = 3;
            btnPrint.InstanceProps.PreferredSizeOnRibbon = RibbonToolSize.Large;
            // IsFirstInGroup starts a new subgroup at the first export button and again at the
            // grid options button.
            buttonTool8.InstanceProps.IsFirstInGroup = true;
            buttonTool8.InstanceProps.PreferredSizeOnRibbon = RibbonToolSize.Large;
            buttonTool9.InstanceProps.PreferredSizeOnRibbon = RibbonToolSize.Large;
            buttonTool10.InstanceProps.IsFirstInGroup = true;
            buttonTool10.InstanceProps.PreferredSizeOnRibbon = RibbonToolSize.Normal;
            ribbonGroup4.Tools.AddRange(new ToolBase[] {
            btnPrint,
            buttonTool8,
            buttonTool9,
            buttonTool10,
            buttonTool11,
            buttonTool12,
            buttonTool13,
            btnResetView,
            buttonTool14});

            //
            // ribbonGroup5
            //

            ribbonGroup5.Caption = "";
            ribbonGroup5.MergeOrder = 4;
            buttonTool18.InstanceProps.PreferredSizeOnRibbon = RibbonToolSize.Large;
            ribbonGroup5.Tools.AddRange(new ToolBase[] { buttonTool18 });


            ribbonTab1.Groups.AddRange(new RibbonGroup[] { ribbonGroup1,  ribbonGroup2, ribbonGroup3,  ribbonGroup4,ribbonGroup5 });
            ribbonTab1.GroupSettings.CaptionAppearance = appearance42;

            _toolbarsManager.Ribbon.NonInheritedRibbonTabs.AddRange(new Infragistics.Win.UltraWinToolbars.RibbonTab[] {
            ribbonTab1});
            _toolbarsManager.Ribbon.Visible = true;
            _toolbarsManager.ShowFullMenusDelay = 500;

            _toolbarsManager.Style = ToolbarStyle.Office2013;

            #region Ribbon Toolbar Instance Props

            //
            // Exit
            //
            appearance43.Image = global::MELDADEX.Central.Manager.WinUI.Properties.Resources.exit_10_48;
            // The shared properties from here on belong to the root tools registered at the end of
            // this method, and they reach every instance with the same key.
            buttonTool28.SharedPropsInternal.AppearancesLarge.Appearance = appearance43;
            appearance44.Image = global::MELDADEX.Central.Manager.WinUI.Properties.Resources.exit_10_24;
            buttonTool28.SharedPropsInternal.AppearancesSmall.Appearance = appearance44;
            buttonTool28.SharedPropsInternal.Caption = AppResource.BTN_CLOSE;
            buttonTool28.SharedPropsInternal.DisplayStyle = ToolDisplayStyle.ImageOnlyOnRibbon;

            buttonTool29.SharedPropsInternal.Caption = AppResource.FRM_CONF_TAB_OP;
            buttonTool29.SharedPropsInternal.DisplayStyle = ToolDisplayStyle.ImageOnlyOnRibbon;

            appearance45.Image = Central.Manager.WinUI.Properties.Resources.appearance18_Image;
            buttonTool32.SharedPropsInternal.AppearancesLarge.Appearance = appearance45;
            buttonTool32.SharedPropsInternal.Caption = AppResource.MNU_REC_ADD;
            buttonTool32.SharedPropsInternal.Category = AppResource.CAP_BATCH_FILTER;
            appearance46.Image = Central.Manager.WinUI.Properties.Resources.appearance19_Image;
            buttonTool33.SharedPropsInternal.AppearancesLarge.Appearance = appearance46;        
            buttonTool33.SharedPropsInternal.Caption = AppResource.TXT_ACTION_REMOVE;

            appearance47.Image = Central.Manager.WinUI.Properties.Resources.appearance20_Image;
            buttonTool34.SharedPropsInternal.AppearancesLarge.Appearance = appearance47;
            buttonTool34.SharedPropsInternal.Caption = AppResource.LBL_REFRESH;

            appearance48.Image = Central.Manager.WinUI.Properties.Resources.appearance21_Image;
            buttonTool35.SharedPropsInternal.AppearancesLarge.Appearance = appearance48;
            appearance49.Image = Central.Manager.WinUI.Properties.Resources.Add_new_record_1_24;
            buttonTool35.SharedPropsInternal.AppearancesSmall.Appearance = appearance49;
            buttonTool35.SharedPropsInternal.Caption = AppResource.TXT_NEW1; //"New"
            buttonTool35.SharedPropsInternal.Enabled = true;

            appearance50.Image = Central.Manager.WinUI.Properties.Resources.appearance23_Image;
            buttonTool36.SharedPropsInternal.AppearancesLarge.Appearance = appearance50;
            appearance51.Image = Central.Manager.WinUI.Properties.Resources.Edit_record_6_24;
            buttonTool36.SharedPropsInternal.AppearancesSmall.Appearance = appearance51;
            buttonTool36.SharedPropsInternal.Caption = AppResource.ATN_Edit; //"Edit"
            // Edit, Delete and Copy start disabled while New starts enabled. resetRibbonToolbar in
            // PopulateUi still disables every HOME tool while no child form is open.
            buttonTool36.SharedPropsInternal.Enabled = false;

            appearance52.Image = Central.Manager.WinUI.Properties.Resources.appearance25_Image;
            buttonTool37.SharedPropsInternal.AppearancesLarge.Appearance = appearance52;
            appearance53.Image = Central.Manager.WinUI.Properties.Resources.delete__record_6_24;
            buttonTool37.SharedPropsInternal.AppearancesSmall.Appearance = appearance53;
            buttonTool37.SharedPropsInternal.Caption = AppResource.MSG_ASK_DELETE;
            buttonTool37.SharedPropsInternal.Enabled = false;

            appearance62.Image = Central.Manager.WinUI.Properties.Resources.appearance27_Image;
            buttonTool42.SharedPropsInternal.AppearancesLarge.Appearance = appearance62;
            appearance63.Image = Central.Manager.WinUI.Properties.Resources.copy_record_2_24;
            buttonTool42.SharedPropsInternal.AppearancesSmall.Appearance = appearance63;
            buttonTool42.SharedPropsInternal.Caption = AppResource.BTN_COPY; //"Copy"
            buttonTool42.SharedPropsInternal.Enabled = false;
      
            appearance65.Image = Central.Manager.WinUI.Properties.Resources.appearance29_Image;
            buttonTool43.SharedPropsInternal.AppearancesSmall.Appearance = appearance65;
            buttonTool43.SharedPropsInternal.Caption = AppResource.FRM_LISTSET;
            appearance66.Image = Central.Manager.WinUI.Properties.Resources.appearance30_Image;
            buttonTool44.SharedPropsInternal.AppearancesSmall.Appearance = appearance66;
            buttonTool44.SharedPropsInternal.Caption = AppResource.FRM_LISTVIEW;
            appearance67.Image = Central.Manager.WinUI.Properties.Resources.appearance31_Image;
            buttonTool45.SharedPropsInternal.AppearancesSmall.Appearance = appearance67;
            buttonTool45.SharedPropsInternal.Caption = AppResource.LBL_MEMORISE;

            appearance68.Image = Central.Manager.WinUI.Properties.Resources.appearance32_Image;
            buttonTool46.SharedPropsInternal.AppearancesLarge.Appearance = appearance68;
            appearance69.Image = Central.Manager.WinUI.Properties.Resources.export_to_Excel_1_24;
            buttonTool46.SharedPropsInternal.AppearancesSmall.Appearance = appearance69;
            buttonTool46.SharedPropsInternal.Caption = AppResource.LBL_EXPORT_TO_EXCEL;

            appearance70.Image = Central.Manager.WinUI.Properties.Resources.appearance34_Image;
            buttonTool47.SharedPropsInternal.AppearancesLarge.Appearance = appearance70;
            appearance71.Image = Central.Manager.WinUI.Properties.Resources.Export_To_PDF_1_24;
            buttonTool47.SharedPropsInternal.AppearancesSmall.Appearance = appearance71;
            buttonTool47.SharedPropsInternal.Caption = AppResource.LBL_EXPORT_TO_PDF;

            appearance72.Image = Central.Manager.WinUI.Properties.Resources.appearance36_Image;
            buttonTool48.SharedPropsInternal.AppearancesLarge.Appearance = appearance72;
            appearance73.Image = Central.Manager.WinUI.Properties.Resources.print_grid_1_24;
            buttonTool48.SharedPropsInternal.AppearancesSmall.Appearance = appearance73;
            buttonTool48.SharedPropsInternal.Caption = AppResource.ATN_Print;

            appearance74.Image = Central.Manager.WinUI.Properties.Resources.appearance38_Image;
            buttonTool49.SharedPropsInternal.AppearancesSmall.Appearance = appearance74;
            buttonTool49.SharedPropsInternal.Caption = AppResource.LBL_RESET_VIEW;

            appearance75.Image = Central.Manager.WinUI.Properties.Resources.appearance39_Image;
            buttonTool50.SharedPropsInternal.AppearancesSmall.Appearance = appearance75;
            buttonTool50.SharedPropsInternal.Caption = CentralResource.LBL_REFRESHFILTERS;

            buttonTool53.SharedPropsInternal.Caption = AppResource.LBL_FILE;
            buttonTool53.SharedPropsInternal.DisplayStyle = ToolDisplayStyle.ImageOnlyOnRibbon;
            // The File tool is registered but hidden.
            buttonTool53.SharedPropsInternal.Visible = false;

            appearance79.Image = Central.Manager.WinUI.Properties.Resources.appearance40_Image;
            buttonTool54.SharedPropsInternal.AppearancesLarge.Appearance = appearance79;
            buttonTool54.SharedPropsInternal.Caption = AppResource.ATN_Print;

            appearance86.Image = Central.Manager.WinUI.Properties.Resources.Find_2_24;
            buttonTool59.SharedPropsInternal.AppearancesSmall.Appearance = appearance86;
            buttonTool59.SharedPropsInternal.Caption = AppResource.FRM_LIST_SEARCH2;

            cmbFilter1.SharedPropsInternal.Visible = true;

            appearance93.Image = global::MELDADEX.Central.Manager.WinUI.Properties.Resources.appearanceForHelp;
            buttonTool60.SharedPropsInternal.AppearancesSmall.Appearance = appearance93;
            buttonTool60.SharedPropsInternal.DisplayStyle = ToolDisplayStyle.ImageOnlyOnRibbon;
            buttonTool60.SharedPropsInternal.Caption = AppResource.FRM_ABOUT_TITLE; // "Help",
            buttonTool60.SharedPropsInternal.Tag = "HelpAbout";
            buttonTool60.SharedPropsInternal.Visible = true;

            appearance95.Image = global::MELDADEX.Central.Manager.WinUI.Properties.Resources.appearanceForReg;
            buttonTool30.SharedPropsInternal.AppearancesSmall.Appearance = appearance95;
            buttonTool30.SharedPropsInternal.DisplayStyle = ToolDisplayStyle.ImageOnlyOnRibbon;
            buttonTool30.SharedPropsInternal.Caption = AppResource.LBL_LICENSING;
            buttonTool30.SharedPropsInternal.Visible = false;
            buttonTool30.SharedPropsInternal.AppearancesSmall.Appearance = appearance95;

            buttonTool31.SharedPropsInternal.DisplayStyle = ToolDisplayStyle.ImageAndText;
            buttonTool31.SharedPropsInternal.Caption = AppResource.MNU_FILE_EXIT2;
            buttonTool31.SharedPropsInternal.Visible = true;

            buttonTool61.SharedPropsInternal.DisplayStyle = ToolDisplayStyle.ImageAndText;
            buttonTool61.SharedPropsInternal.Caption = AppResource.TOOL_CONFIGURATION;
            buttonTool61.SharedPropsInternal.Visible = true;

            buttonTool62.SharedPropsInternal.DisplayStyle = ToolDisplayStyle.ImageAndText;
            buttonTool62.SharedPropsInternal.Caption = "License";
            buttonTool62.SharedPropsInternal.Visible = true;

            //
            // cmbFilter
            //
            equComboDataSource.ValueListItems.Add("ALL", "ALL");
            // The status filter combo starts with a single ALL entry.
            cmbFilter1.ValueList = equComboDataSource;
            cmbFilter1.SharedProps.Caption = "Status";

            //
            // popFltSystem
            //
            popFltSystem1.SharedPropsInternal.Caption = CentralResource.LBL_FLTSYS;
            popFltSystem1.SharedPropsInternal.Visible = false;

            // Registering these root tools binds the shared properties set above to the ribbon and
            // menu instances with matching keys.
            _toolbarsManager.Tools.AddRange(new ToolBase[] {
             buttonTool28,
             buttonTool29,
             buttonTool32,
             buttonTool33,
             buttonTool34,
             buttonTool35,
             buttonTool36,
             buttonTool37,
             buttonTool42,
             buttonTool43,
             buttonTool44,
             buttonTool45,
             buttonTool46,
             buttonTool47,
             buttonTool48,
             buttonTool49,
             buttonTool50,
             buttonTool53,
             buttonTool54,
             buttonTool59,
             cmbFilter1,
             buttonTool60,
             buttonTool31,
             buttonTool61,
             buttonTool62,
             popFltSystem1});

            #endregion

            // 
            // _toolbarsDockRight
            // 
            _toolbarsDockRight.AccessibleRole = AccessibleRole.Grouping;
            _toolbarsDockRight.BackColor = Color.FromArgb(191, 219, 255);
            _toolbarsDockRight.DockedPosition = DockedPosition.Right;
            _toolbarsDockRight.ForeColor = SystemColors.ControlText;
            _toolbarsDockRight.InitialResizeAreaExtent = 8;
            _toolbarsDockRight.Location = new Point(780, 151);
            _toolbarsDockRight.Name = "_toolbarsDockRight";
            _toolbarsDockRight.Size = new Size(8, 466);
            _toolbarsDockRight.ToolbarsManager = _toolbarsManager;
            // 
            // _toolbarsDockTop
            // 
            _toolbarsDockTop.AccessibleRole = AccessibleRole.Grouping;
            _toolbarsDockTop.BackColor = Color.FromArgb(191, 219, 255);
            _toolbarsDockTop.DockedPosition = DockedPosition.Top;
            _toolbarsDockTop.ForeColor = SystemColors.ControlText;
            _toolbarsDockTop.Location = new Point(0, 0);
            _toolbarsDockTop.Name = "_toolbarsDockTop";
            _toolbarsDockTop.Size = new Size(788, 151);
            _toolbarsDockTop.ToolbarsManager = _toolbarsManager;
            // 
            // _toolbarsDockBottom
            // 
            _toolbarsDockBottom.AccessibleRole = AccessibleRole.Grouping;
            _toolbarsDockBottom.BackColor = Color.FromArgb(191, 219, 255);
            _toolbarsDockBottom.DockedPosition = DockedPosition.Bottom;
            _toolbarsDockBottom.ForeColor = SystemColors.ControlText;
            _toolbarsDockBottom.Location = new Point(0, 617);
            _toolbarsDockBottom.Name = "_toolbarsDockBottom";
            _toolbarsDockBottom.Size = new Size(788, 0);
            _toolbarsDockBottom.ToolbarsManager = _toolbarsManager;
        }


        /// <summary>
        /// Handles the application-menu tools by key, under a wait cursor. Keys not listed,
        /// including the ribbon's data and grid tools, return without any action here. Errors show
        /// their message through Dialog.HandleError.
        /// </summary>
        async void OnToolBarToolClick(object sender, ToolClickEventArgs e)
        {
            using (new WaitCursor(_form))
            {
                try
                {
                    switch (e.Tool.Key)
                    {
                        case "STORE_CONFIG":
                            // The configuration dialog is modal and owned by the main form.
                            new CentralConfigurationForm() { Owner = _form }.ShowDialog();
                            break;
                        case "HelpAbout":
                        case "Register":
                            // About and Register are opened by their tool key through OpenView.
                            OpenView(e.Tool.Key);
                            break;
                        case "EXIT":
                            // Application.Exit closes the forms with a non-user close reason, so
                            // FormClosing does not ask for confirmation.
                            Application.Exit();
                                break;
                    case "License":
                         // The license dialog is modal and owned by the main form.
                         var frm =(Form) new LicenseSpringForm();
                        frm.Owner = _form;
                        frm.ShowDialog();
                        break;
                    default:
                            return;
                    }
                }
                catch (Exception ex)
                {
                    Dialog.HandleError(ex.Message);
                }
            }
        }

        void btnCustomReports_Click(object sender, EventArgs e)
        {
            var viewKey = string.Format("{0}:R_POP_{1}", 100, "CUSTOM");
        }

        /// <summary>
        /// Appends seven fixed, enabled report nodes to trArReports, each with the report-file
        /// image and without clearing existing nodes. Their keys are the cases
        /// trArReports_AfterSelect recognizes, and the order added is the order shown.
        /// </summary>
        void LoadARReports()
        {

            UltraTreeNode node = null;

            // Accounts List
            node = new UltraTreeNode() { Text = AppResource.AR_REPORT_ACC_LIST };
            node.Key = "ACC_LIST";
            node.Enabled = true;
            node.LeftImages.Add(global::MELDADEX.Central.Manager.WinUI.Properties.Resources.reportFile);
            trArReports.Nodes.Add(node);

            // Accounts Receivable Summary
            node = new UltraTreeNode() { Text = AppResource.AR_REPORT_ACC_RECEV_SUMMARY };
            node.Key = "ACC_RECV_SMRY";

            node.Enabled = true;
            node.LeftImages.Add(global::MELDADEX.Central.Manager.WinUI.Properties.Resources.reportFile);

            trArReports.Nodes.Add(node);

            // Account Receivable Detail
            node = new UltraTreeNode() { Text = AppResource.AR_REPORT_ACC_RECEV_DETAILED };
            node.Key = "ACC_RECV_DTD";
            node.Enabled = true;
            node.LeftImages.Add(global::MELDADEX.Central.Manager.WinUI.Properties.Resources.reportFile);

            trArReports.Nodes.Add(node);

            // Account Balance            
            node = new UltraTreeNode() { Text = AppResource.COL_ACC_BAL };
            node.Key = "ACC_BAL";
            node.Enabled = true;
            node.LeftImages.Add(global::MELDADEX.Central.Manager.WinUI.Properties.Resources.reportFile);

            trArReports.Nodes.Add(node);

            // Account Aging            
            node = new UltraTreeNode() { Text = AppResource.AR_ACC_AGING };
            node.Key = "ACC_AGNG";
            node.Enabled = true;
            node.LeftImages.Add(global::MELDADEX.Central.Manager.WinUI.Properties.Resources.reportFile);

            trArReports.Nodes.Add(node);

            // Account Statement            
            node = new UltraTreeNode() { Text = AppResource.AR_ACC_STATEMENT };
            node.Key = "ACC_STMT";
            node.Enabled = true;
            node.LeftImages.Add(global::MELDADEX.Central.Manager.WinUI.Properties.Resources.reportFile);

            trArReports.Nodes.Add(node);

            // Account Payment 
            node = new UltraTreeNode() { Text = AppResource.AR_PAYMENT_ON_ACC };
            node.Key = "ACC_PAYMENT";

            node.Enabled = true;
            node.LeftImages.Add(global::MELDADEX.Central.Manager.WinUI.Properties.Resources.reportFile);

            trArReports.Nodes.Add(node);

        }

        /// <summary>
        /// Gives each top-level node that has children the 10×10 collapsed arrow; childless nodes
        /// are left unchanged.
        /// </summary>
        void loadTreeIcons(UltraTree tree)
        {

            foreach (UltraTreeNode node in tree.Nodes)
            {

                if (node.Nodes != null && node.Nodes.Count > 0)
                {
                    node.Override.ImageSize = new Size(10, 10);
                    node.Override.NodeAppearance.Image = Resources.treeCollapsed;
                }
            }
        }

        /// <summary>
        /// Maps the selected node's key to a report code and opens it. Four keys go through
        /// showARReport and three through showRMSARReport.
        /// </summary>
        private void trArReports_AfterSelect(object sender, SelectEventArgs e)
        {
            UltraTreeNode node = (UltraTreeNode)e.NewSelections.GetItem(0);
            if (node == null)
            {
                return;
            }

            // A disabled node opens nothing and keeps its selection.
            if (!node.Enabled)
            {
                return;
            }

            string reportKey = "";
            switch (node.Key)
            {

                case "ACC_LIST":
                    reportKey = "AL";
                    showARReport(reportKey);                    
                    break;
                case "ACC_PAYMENT":
                    reportKey = "AP";
                    showARReport(reportKey);
                    break;
                case "ACC_RECV_SMRY":
                    reportKey = "CARS";
                    showARReport(reportKey);                  
                    break;
                case "ACC_RECV_DTD":
                    reportKey = "CARD";
                    showARReport(reportKey);
                    break;                
                case "ACC_BAL":
                    reportKey = "R101104020";
                    showRMSARReport(reportKey);
                    break;                
                case "ACC_AGNG":
                    reportKey = "R101104021";
                    showRMSARReport(reportKey);
                    break;                
                case "ACC_STMT":
                    reportKey = "R101104010";
                    showRMSARReport(reportKey);
                    break;                
            }
            // Clearing the selection lets a second choice of the same report raise AfterSelect
            // again. A key not in the switch opens nothing but is still deselected.
            node.ResetSelected();
        }

        /// <summary>
        /// Creates a report session on the configured connection string, with the main form as
        /// parent. The connection is opened before the commands are prepared, and the report type
        /// is set before the report is triggered with the same key.
        /// </summary>
        void showARReport(string reportKey)
        {
            Session session = Session.Create();
            session.Database.OpenConnection(_csf.GetConnectionString());
            session.ParentForm = _form;
            session.Command.PrepareCommands();
            session.ReportTrigger.SetReportType(reportKey);
            session.ReportTrigger.TriggerReport(reportKey);
        }

        void showRMSARReport(string reportKey)
        {
            // Resolves the receivable detail controller, takes the module context its module
            // manager returns for 111, and runs the report by key with an empty second argument.
            var uiController = ServiceFactory.Default.Resolve<AccountReceivableDetailFormController>();
            var arModuleContext = (IModuleContext)(MELDADEX.RMS.AR.Forms.ModuleContext)uiController.ARModuleContext.Manager[111];
            arModuleContext.Execute(reportKey, "");
        }
        #endregion
    }
}
