/*
 * Builds and runs a dialog for resetting a store's licences. Initialize fills the given form with
 * an Infragistics grid, a hidden seat label and text box, and a ribbon holding Reset Store, a
 * hidden Add button and Close. It also hooks the form's Load event, where the controller receives
 * this manager as its view model and fills DataSource. The Selected checkbox column allows only
 * one ticked store. The SAVE tool confirms the choice, gets a one-time code from the user,
 * verifies it, asks the licence rules to reset the chosen store, and exits the application on
 * success. Initialize must run before DataSource is read or set, because the grid only exists
 * after it.
 */
using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinToolbars;
using Unity;
using CYVANO.MultiLicensingManager.Models;
using CYVANO.MultiLicensingManager.Models.License;
using CYVANO.MultiLicensingManager.Properties;
using CYVANO.MultiLicensingManager.Shared;
using CYVANO.MultiLicensingManager.UiControllers;
using CYVANO.MultiLicensingManager.ViewModels;
using CYVANO.MultiLicensingManager.WinBase;
using MELDADEX.ProdLicense.Rules;
using System;
using System.Collections.Generic;
using Infragistics.Win.UltraWinGrid.ExcelExport;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Stores = CYVANO.MultiLicensingManager.ViewModels.Stores;
using ColumnStyle = Infragistics.Win.UltraWinGrid.ColumnStyle;
namespace CYVANO.MultiLicensingManager.ViewManagers
{
    public sealed class LicensingStoreListFormViewManager : IViewManager<LicensingStoreListDetailForm>, ILicensingStoreResetHolderViewModel
    {
        #region Private Fields

        /// <summary>
        /// Store key to Selected flag, rebuilt from scratch on every DataSource assignment.
        /// Dictionary.Add throws ArgumentException on a repeated key, so two rows with the same key
        /// make the setter throw after the grid is already bound.
        /// </summary>
        Dictionary<string, int> oStatusList = new Dictionary<string, int>();
        /// <summary>
        /// Set by GrdUserList_BeforeCellUpdate whenever a Selected cell is being ticked.
        /// </summary>
        bool _isUpdating = false;
        /// <summary>
        /// Picks the wording of the seat label, the form title built in Initialize, and the caption
        /// of the Add button.
        /// </summary>
        LicenseProductType _licenseType;
        RRAppKeyModel _product;
        int _terminalsAvailable;
        /// <summary>
        /// Host form handed to Initialize. Every control is added to it, and the CLOSE tool closes
        /// it.
        /// </summary>
        LicensingStoreListDetailForm _form;
        /// <summary>
        /// Its InitializeAsync is awaited when the form loads, with this manager passed as the view
        /// model.
        /// </summary>
        LicensingStoreDetailController _controller;
        BaseCardViewManagerShared _cardViewManager;
        /// <summary>
        /// Backing value for productID.
        /// </summary>
        int _ProdID = 0;
        /// <summary>
        /// Backing value for RegisterID.
        /// </summary>
        int RegID = 0;
        bool ischangeLicenseHolderList = false;
        bool firstStatus = false;

        /// <summary>
        /// Created in Initialize. Both DataSource accessors read and write its DataSource, so using
        /// them before Initialize dereferences a null field.
        /// </summary>
        private Infragistics.Win.UltraWinGrid.UltraGrid grdUserList;
        private Infragistics.Win.Misc.UltraLabel lblSeats;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtSeats;
        private Infragistics.Win.Misc.UltraPanel frmTerminalList_Fill_Panel;
        /// <summary>
        /// Ribbon host. Its ToolClick event routes the SAVE and CLOSE keys to ToolBar_ToolClick.
        /// </summary>
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsManager ToolBar;
        /// <summary>
        /// Together with the other three dock areas, gives the toolbar manager the edges of the
        /// form to dock into.
        /// </summary>
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _frmTerminalList_Toolbars_Dock_Area_Left;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _frmTerminalList_Toolbars_Dock_Area_Right;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _frmTerminalList_Toolbars_Dock_Area_Bottom;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _frmTerminalList_Toolbars_Dock_Area_Top;
        #endregion

        #region Constructor
        /// <summary>
        /// Only stores its collaborators. No controls exist until Initialize is called with the
        /// form.
        /// </summary>
        public LicensingStoreListFormViewManager(BaseCardViewManagerShared cardViewManager, LicensingStoreDetailController controller)
        {
            _cardViewManager = cardViewManager;
            _controller = controller;
        }
        #endregion
        /// <summary>
        /// Initialize the Ultragrid layout.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        #region Private Method
        private void GrdUserList_InitializeLayout(object sender, InitializeLayoutEventArgs e)
        {
            // Runs when the grid lays out bound data and overrides some choices made in
            // Initialize. Row selectors are turned off, a click selects the whole row instead of
            // EditAndSelectText, and the band view becomes Vertical instead of OutlookGroupBy.
            e.Layout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            e.Layout.AutoFitStyle = AutoFitStyle.ResizeAllColumns;
            e.Layout.Override.DefaultRowHeight = 30;
            e.Layout.Override.CellClickAction = CellClickAction.RowSelect;
            grdUserList.DisplayLayout.ViewStyleBand = ViewStyleBand.Vertical;
            grdUserList.BeforeCellUpdate += GrdUserList_BeforeCellUpdate;
            e.Layout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.True;

            // Every band-0 column first becomes ActivateOnly, so it can be focused but not edited.
            // Only the Selected column is made editable below, and any key not named in the switch
            // is hidden. For example, a store_key or store_email column falls into the default
            // case and never shows.
            foreach (UltraGridColumn column in e.Layout.Bands[0].Columns)
            {
                column.CellActivation = Activation.ActivateOnly;

                switch (column.Key)
                {
                    case "Selected":
                        column.Header.Caption = "Select";
                        column.Style = ColumnStyle.CheckBox;
                        // The checkbox is the only editable cell, so ticking rows is the only
                        // change a user can make in the grid.
                        column.CellActivation = Activation.AllowEdit;
                        // Setting Edit on this column lets a single click toggle the checkbox,
                        // even though the layout-wide click action is RowSelect.
                        column.CellClickAction = CellClickAction.Edit;
                        column.Width = 100;
                        break;
                    case "store_name":
                        column.Header.Caption = "Store Name";
                        column.Width = 200;
                        break;
                    case "store_address":
                        column.Header.Caption = "Address";
                        column.Width = 250;
                        break;
                    case "store_city":
                        column.Header.Caption = "City";
                        column.Width = 150;
                        break;
                    case "store_state":
                        column.Header.Caption = "State";
                        column.Width = 150;
                        break;
                    case "store_country":
                        column.Header.Caption = "Country";
                        column.Width = 150;
                        break;
                    // The activation date comes from the created_at property that the Stores rows
                    // carry.
                    case "created_at":
                        column.Header.Caption = "Date Of Activation";
                        column.Width = 200;
                        break;
                    // Hides anything not listed above, including columns added to Stores later,
                    // unless a case is added here.
                    default:
                        column.Hidden = true;
                        break;
                }
                
            }
        }

        private void GrdUserList_BeforeCellUpdate(object sender, BeforeCellUpdateEventArgs e)
        {
            // Only the checkbox column is checked. Other columns are ActivateOnly and are not
            // expected to reach here.
            if (e.Cell.Column.Key != "Selected")
            {
                return;
            }

            // Only a tick is checked, meaning a new value that converts to 1 (1 or true).
            // Unticking passes without a check.
            if (Convert.ToInt16(e.NewValue) == 1)
            {
                // The edited row still holds its old value during BeforeCellUpdate, so it never
                // counts against itself. Example: row A is ticked and the user ticks row B.
                // A.Selected is 1, so the message is shown, the edit is cancelled, and B stays 0.
                foreach (Stores store in DataSource.ToList())
                {
                    if (store.Selected == 1)
                    {
                        MessageBox.Show("Please select single store for reset.", "Licensing", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        e.Cancel = true;
                    }
                }

                // Set whenever a tick is attempted, whether or not the edit was cancelled above.
                _isUpdating = true;
            }
        }

        private async void ultraGrid1_CellChange(object sender, CellEventArgs e)
        {
            // Leaving edit mode on every change commits the checkbox value at once.
            // BeforeCellUpdate then runs, and the bound Stores.Selected is updated before the user
            // clicks anywhere else, such as the Reset Store button.
            this.grdUserList.PerformAction(UltraGridAction.ExitEditMode);
            var selectedRow = e.Cell.Row;
        }


        private async void _form_Load(object sender, EventArgs e)
        {
            // Passes this manager as the ILicensingStoreResetHolderViewModel, so the controller
            // fills the grid through the interface's DataSource. Because of the await, the title
            // below is set only after the controller finishes.
            await _controller.InitializeAsync(this);
            // Replaces the title chosen in Initialize.
            _form.Text = "Reset Store";
        }

        #endregion
        /// <summary>
        /// Returns the same instance with no change, so calls can be chained.
        /// </summary>
        public LicensingStoreListFormViewManager SetContext()
        {
            return this;
        }

        /// <summary>
        /// Initialize all properties of controls of the form.
        /// </summary>
        /// <param name="form"></param>
        /// <param name="container"></param>
        public void Initialize(LicensingStoreListDetailForm form, System.ComponentModel.IContainer container)
        {
            // Assigned first because every later step adds controls to this form or docks toolbars
            // into it. The block that follows creates each control, suspends layout and
            // initialisation, sets properties, then ends initialisation and resumes layout so
            // everything applies in one pass.
            _form = form;
            {
                Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
                Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
                Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
                Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
                Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
                Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
                Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
                Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
                Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
                Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
                Infragistics.Win.Appearance appearance11 = new Infragistics.Win.Appearance();
                Infragistics.Win.Appearance appearance12 = new Infragistics.Win.Appearance();
                // Passing the container registers the toolbar manager with the form's components,
                // so it is disposed with them.
                this.ToolBar = new Infragistics.Win.UltraWinToolbars.UltraToolbarsManager(container);
                this.grdUserList = new Infragistics.Win.UltraWinGrid.UltraGrid();
                this.lblSeats = new Infragistics.Win.Misc.UltraLabel();
                this.txtSeats = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
                this.frmTerminalList_Fill_Panel = new Infragistics.Win.Misc.UltraPanel();
                this._frmTerminalList_Toolbars_Dock_Area_Left = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
                this._frmTerminalList_Toolbars_Dock_Area_Right = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
                this._frmTerminalList_Toolbars_Dock_Area_Top = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
                this._frmTerminalList_Toolbars_Dock_Area_Bottom = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
                ((System.ComponentModel.ISupportInitialize)(this.grdUserList)).BeginInit();
                ((System.ComponentModel.ISupportInitialize)(this.txtSeats)).BeginInit();
                // Suspended here and resumed near the end of the block, so the many property sets
                // below do not trigger repeated layouts.
                this.frmTerminalList_Fill_Panel.ClientArea.SuspendLayout();
                this.frmTerminalList_Fill_Panel.SuspendLayout();
                ((System.ComponentModel.ISupportInitialize)(this.ToolBar)).BeginInit();
                _form.SuspendLayout();
                // 
                // grdUserList
                // 
                this.grdUserList.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                            | System.Windows.Forms.AnchorStyles.Left)
                            | System.Windows.Forms.AnchorStyles.Right)));
                appearance1.BackColor = System.Drawing.SystemColors.Window;
                appearance1.BorderColor = System.Drawing.SystemColors.InactiveCaption;
                this.grdUserList.DisplayLayout.Appearance = appearance1;
                this.grdUserList.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
                this.grdUserList.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
                appearance2.BackColor = System.Drawing.SystemColors.ActiveBorder;
                appearance2.BackColor2 = System.Drawing.SystemColors.ControlDark;
                appearance2.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
                appearance2.BorderColor = System.Drawing.SystemColors.Window;
                this.grdUserList.DisplayLayout.GroupByBox.Appearance = appearance2;
                appearance3.ForeColor = System.Drawing.SystemColors.GrayText;
                this.grdUserList.DisplayLayout.GroupByBox.BandLabelAppearance = appearance3;
                this.grdUserList.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
                appearance4.BackColor = System.Drawing.SystemColors.ControlLightLight;
                appearance4.BackColor2 = System.Drawing.SystemColors.Control;
                appearance4.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
                appearance4.ForeColor = System.Drawing.SystemColors.GrayText;
                this.grdUserList.DisplayLayout.GroupByBox.PromptAppearance = appearance4;
                this.grdUserList.DisplayLayout.MaxColScrollRegions = 1;
                this.grdUserList.DisplayLayout.MaxRowScrollRegions = 1;
                appearance5.BackColor = System.Drawing.SystemColors.Window;
                appearance5.ForeColor = System.Drawing.SystemColors.ControlText;
                this.grdUserList.DisplayLayout.Override.ActiveCellAppearance = appearance5;
                appearance6.BackColor = System.Drawing.SystemColors.Highlight;
                appearance6.ForeColor = System.Drawing.SystemColors.HighlightText;
                this.grdUserList.DisplayLayout.Override.ActiveRowAppearance = appearance6;
                this.grdUserList.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
                this.grdUserList.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
                appearance7.BackColor = System.Drawing.SystemColors.Window;
                this.grdUserList.DisplayLayout.Override.CardAreaAppearance = appearance7;
                appearance8.BorderColor = System.Drawing.Color.Silver;
                appearance8.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
                this.grdUserList.DisplayLayout.Override.CellAppearance = appearance8;
                // Replaced by RowSelect in GrdUserList_InitializeLayout once data is bound. The
                // Selected column keeps its own Edit action.
                this.grdUserList.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.EditAndSelectText;
                this.grdUserList.DisplayLayout.Override.CellPadding = 0;
                appearance9.BackColor = System.Drawing.SystemColors.Control;
                appearance9.BackColor2 = System.Drawing.SystemColors.ControlDark;
                appearance9.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
                appearance9.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
                appearance9.BorderColor = System.Drawing.SystemColors.Window;
                this.grdUserList.DisplayLayout.Override.GroupByRowAppearance = appearance9;
                appearance10.TextHAlignAsString = "Left";
                this.grdUserList.DisplayLayout.Override.HeaderAppearance = appearance10;
                // Clicking headers allows sorting by several columns at once.
                this.grdUserList.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
                this.grdUserList.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
                appearance11.BackColor = System.Drawing.SystemColors.Window;
                appearance11.BorderColor = System.Drawing.Color.Silver;
                this.grdUserList.DisplayLayout.Override.RowAppearance = appearance11;
                this.grdUserList.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
                appearance12.BackColor = System.Drawing.SystemColors.ControlLight;
                this.grdUserList.DisplayLayout.Override.TemplateAddRowAppearance = appearance12;
                this.grdUserList.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
                this.grdUserList.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
                // Replaced by Vertical in GrdUserList_InitializeLayout.
                this.grdUserList.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
                this.grdUserList.Location = new System.Drawing.Point(6, 32);
                this.grdUserList.Name = "ultraGrid1";
                this.grdUserList.Size = new System.Drawing.Size(528, 221);
                this.grdUserList.TabIndex = 0;
                this.grdUserList.Text = "ultraGrid1";
                // InitializeLayout fires when the grid is first bound, which happens when
                // DataSource is set during the controller's initialisation.
                this.grdUserList.InitializeLayout += new Infragistics.Win.UltraWinGrid.InitializeLayoutEventHandler(this.GrdUserList_InitializeLayout);
                // Fires on each edit inside a cell. The handler uses it to commit checkbox ticks
                // immediately.
                this.grdUserList.CellChange += new Infragistics.Win.UltraWinGrid.CellEventHandler(this.ultraGrid1_CellChange);
                // 
                // lblSeats
                // 
                this.lblSeats.Location = new System.Drawing.Point(6, 6);
                this.lblSeats.Name = "lblUsers";
                this.lblSeats.Size = new System.Drawing.Size(73, 23);
                this.lblSeats.TabIndex = 1;
                // The label and the text box below are both hidden, so this text only matters if
                // Visible is turned on.
                this.lblSeats.Text = (_licenseType == LicenseProductType.terminal ? "Users:" : "Stores");
                this.lblSeats.Visible = false;
                // 
                // txtSeats
                // 
                this.txtSeats.Location = new System.Drawing.Point(98, 6);
                this.txtSeats.Name = "txtSeats";
                // Display only. It is read-only and right-to-left.
                this.txtSeats.ReadOnly = true;
                this.txtSeats.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
                this.txtSeats.Size = new System.Drawing.Size(81, 21);
                this.txtSeats.TabIndex = 2;
                this.txtSeats.Visible = false;
                // 
                // frmTerminalList_Fill_Panel.ClientArea
                // 
                this.frmTerminalList_Fill_Panel.ClientArea.Controls.Add(this.txtSeats);
                this.frmTerminalList_Fill_Panel.ClientArea.Controls.Add(this.lblSeats);
                this.frmTerminalList_Fill_Panel.ClientArea.Controls.Add(this.grdUserList);
                this.frmTerminalList_Fill_Panel.Cursor = System.Windows.Forms.Cursors.Default;
                // Fills whatever space the four toolbar dock areas leave inside the form.
                this.frmTerminalList_Fill_Panel.Dock = System.Windows.Forms.DockStyle.Fill;
                this.frmTerminalList_Fill_Panel.Location = new System.Drawing.Point(8, 151);
                this.frmTerminalList_Fill_Panel.Name = "frmTerminalList_Fill_Panel";
                this.frmTerminalList_Fill_Panel.Size = new System.Drawing.Size(540, 259);
                this.frmTerminalList_Fill_Panel.TabIndex = 0;
                // 
                // _frmTerminalList_Toolbars_Dock_Area_Left
                // 
                this._frmTerminalList_Toolbars_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
                this._frmTerminalList_Toolbars_Dock_Area_Left.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
                this._frmTerminalList_Toolbars_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Left;
                this._frmTerminalList_Toolbars_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
                this._frmTerminalList_Toolbars_Dock_Area_Left.InitialResizeAreaExtent = 8;
                this._frmTerminalList_Toolbars_Dock_Area_Left.Location = new System.Drawing.Point(0, 151);
                this._frmTerminalList_Toolbars_Dock_Area_Left.Name = "_frmTerminalList_Toolbars_Dock_Area_Left";
                this._frmTerminalList_Toolbars_Dock_Area_Left.Size = new System.Drawing.Size(8, 259);
                this._frmTerminalList_Toolbars_Dock_Area_Left.ToolbarsManager = this.ToolBar;
                // 
                // ToolBar
                // 
                this.ToolBar.DesignerFlags = 1;
                // Docks the toolbars inside the host form, which the four dock areas then frame.
                this.ToolBar.DockWithinContainer = _form;
                this.ToolBar.DockWithinContainerBaseType = typeof(System.Windows.Forms.Form);
                this.ToolBar.Office2007UICompatibility = false;
                this.ToolBar.Style = Infragistics.Win.UltraWinToolbars.ToolbarStyle.Office2010;
                {
                    // The key "HOME" must match the Tabs["HOME"] lookups in the second block,
                    // which throw if the tab is missing.
                    Infragistics.Win.UltraWinToolbars.RibbonTab tab = new Infragistics.Win.UltraWinToolbars.RibbonTab("HOME");
                    tab.Caption = "Home";
                    this.ToolBar.Ribbon.NonInheritedRibbonTabs.AddRange(new Infragistics.Win.UltraWinToolbars.RibbonTab[] { tab });
                }
                this.ToolBar.Ribbon.Visible = true;
                // Every button click on the ribbon lands in one handler that switches on the tool
                // key.
                this.ToolBar.ToolClick += new Infragistics.Win.UltraWinToolbars.ToolClickEventHandler(this.ToolBar_ToolClick);
                // 
                // _frmTerminalList_Toolbars_Dock_Area_Right
                // 
                this._frmTerminalList_Toolbars_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
                this._frmTerminalList_Toolbars_Dock_Area_Right.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
                this._frmTerminalList_Toolbars_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Right;
                this._frmTerminalList_Toolbars_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
                this._frmTerminalList_Toolbars_Dock_Area_Right.InitialResizeAreaExtent = 8;
                this._frmTerminalList_Toolbars_Dock_Area_Right.Location = new System.Drawing.Point(548, 151);
                this._frmTerminalList_Toolbars_Dock_Area_Right.Name = "_frmTerminalList_Toolbars_Dock_Area_Right";
                this._frmTerminalList_Toolbars_Dock_Area_Right.Size = new System.Drawing.Size(8, 259);
                this._frmTerminalList_Toolbars_Dock_Area_Right.ToolbarsManager = this.ToolBar;
                // 
                // _frmTerminalList_Toolbars_Dock_Area_Top
                // 
                this._frmTerminalList_Toolbars_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
                this._frmTerminalList_Toolbars_Dock_Area_Top.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
                this._frmTerminalList_Toolbars_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Top;
                this._frmTerminalList_Toolbars_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
                this._frmTerminalList_Toolbars_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
                this._frmTerminalList_Toolbars_Dock_Area_Top.Name = "_frmTerminalList_Toolbars_Dock_Area_Top";
                this._frmTerminalList_Toolbars_Dock_Area_Top.Size = new System.Drawing.Size(556, 151);
                this._frmTerminalList_Toolbars_Dock_Area_Top.ToolbarsManager = this.ToolBar;
                // 
                // _frmTerminalList_Toolbars_Dock_Area_Bottom
                // 
                this._frmTerminalList_Toolbars_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
                this._frmTerminalList_Toolbars_Dock_Area_Bottom.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
                this._frmTerminalList_Toolbars_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Bottom;
                this._frmTerminalList_Toolbars_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
                this._frmTerminalList_Toolbars_Dock_Area_Bottom.InitialResizeAreaExtent = 8;
                this._frmTerminalList_Toolbars_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 410);
                this._frmTerminalList_Toolbars_Dock_Area_Bottom.Name = "_frmTerminalList_Toolbars_Dock_Area_Bottom";
                this._frmTerminalList_Toolbars_Dock_Area_Bottom.Size = new System.Drawing.Size(556, 8);
                this._frmTerminalList_Toolbars_Dock_Area_Bottom.ToolbarsManager = this.ToolBar;
                // 
                // _form
                // 
                _form.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
                _form.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
                // Larger than the sizes given to the panel and dock areas above. Docking and
                // anchoring stretch them to this client size.
                _form.ClientSize = new System.Drawing.Size(900, 500);
                _form.Controls.Add(this.frmTerminalList_Fill_Panel);
                _form.Controls.Add(this._frmTerminalList_Toolbars_Dock_Area_Left);
                _form.Controls.Add(this._frmTerminalList_Toolbars_Dock_Area_Right);
                _form.Controls.Add(this._frmTerminalList_Toolbars_Dock_Area_Bottom);
                _form.Controls.Add(this._frmTerminalList_Toolbars_Dock_Area_Top);
                // A fixed-size dialog with no maximise or minimise, centred on screen.
                _form.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
                _form.Icon = Resource1.TerminalList;
                _form.Location = new System.Drawing.Point(8, 151);
                _form.MaximizeBox = false;
                _form.MinimizeBox = false;
                _form.Name = "frmUsersList";
                _form.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
                // Provisional title. _form_Load replaces it with "Reset Store" after the
                // controller has initialised.
                _form.Text = (_licenseType == LicenseProductType.store ? "Store" : "User") + " List";
                // Load starts the controller initialisation, so the form must be shown after
                // Initialize for data to appear.
                _form.Load += new System.EventHandler(this._form_Load);
                ((System.ComponentModel.ISupportInitialize)(this.grdUserList)).EndInit();
                ((System.ComponentModel.ISupportInitialize)(this.txtSeats)).EndInit();
                // Ends initialisation and resumes layout in roughly the reverse order of the
                // suspend calls, so the grid and toolbar settings are applied before the form lays
                // out.
                this.frmTerminalList_Fill_Panel.ClientArea.ResumeLayout(false);
                this.frmTerminalList_Fill_Panel.ClientArea.PerformLayout();
                this.frmTerminalList_Fill_Panel.ResumeLayout(false);
                ((System.ComponentModel.ISupportInitialize)(this.ToolBar)).EndInit();
                _form.ResumeLayout(false);

            }

            {
                // Runs after EndInit and relies on the HOME tab created above. Each tool is added
                // to ToolBar.Tools before a group refers to it by key, because AddToolRange looks
                // up keys that must already be registered.
                Infragistics.Win.UltraWinToolbars.RibbonGroup ribbonGroup = new Infragistics.Win.UltraWinToolbars.RibbonGroup("FUNC");
                ToolBar.Ribbon.Tabs["HOME"].Groups.Add(ribbonGroup);

                // The key "SAVE" must match the case in ToolBar_ToolClick, or a click does
                // nothing. Its caption reads Reset Store.
                Infragistics.Win.UltraWinToolbars.ButtonTool save = new Infragistics.Win.UltraWinToolbars.ButtonTool("SAVE");
                save.SharedProps.AppearancesLarge.Appearance.Image = Resource1.Reset_Store2_241;
                save.SharedProps.AppearancesSmall.Appearance.Image = Resource1.Reset_Store2_241;
                save.SharedProps.Caption = "Reset Store";
                // Groups have empty captions, so only the button captions show.
                ribbonGroup.Caption = "";
                this.ToolBar.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] { save });
                ribbonGroup.Tools.AddToolRange(new string[] { "SAVE" });
                ribbonGroup.PreferredToolSize = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;

                // Add New User
                ribbonGroup = new Infragistics.Win.UltraWinToolbars.RibbonGroup("GRPRENEW");
                ToolBar.Ribbon.Tabs["HOME"].Groups.Add(ribbonGroup);
                ribbonGroup.Caption = "";
                // The key "RENEWUSERS" has no case in ToolBar_ToolClick. Its group is hidden
                // below.
                Infragistics.Win.UltraWinToolbars.ButtonTool registerUser = new Infragistics.Win.UltraWinToolbars.ButtonTool("RENEWUSERS");
                registerUser.SharedProps.AppearancesLarge.Appearance.Image = Resource1.register_license_2_48a;
                registerUser.SharedProps.AppearancesSmall.Appearance.Image = Resource1.register_license_2__24a;
                registerUser.SharedProps.Caption = "Add " + (_licenseType == LicenseProductType.store ? "Store" : "User");


                this.ToolBar.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] { registerUser });
                ribbonGroup.Tools.AddToolRange(new string[] { "RENEWUSERS" });
                ribbonGroup.PreferredToolSize = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
                // Hides the whole Add group, so only Reset Store and Close are visible.
                ribbonGroup.Visible = false;


                // Close
                ribbonGroup = new Infragistics.Win.UltraWinToolbars.RibbonGroup("GRPCLOSE");
                ribbonGroup.Caption = "";
                ToolBar.Ribbon.Tabs["HOME"].Groups.Add(ribbonGroup);

                // The key "CLOSE" matches the case in ToolBar_ToolClick, which closes the form.
                Infragistics.Win.UltraWinToolbars.ButtonTool CloseWindow = new Infragistics.Win.UltraWinToolbars.ButtonTool("CLOSE");
                CloseWindow.SharedProps.AppearancesLarge.Appearance.Image = Resource1.exit_10_4811;
                CloseWindow.SharedProps.Caption = "Close";
                this.ToolBar.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] { CloseWindow });
                ribbonGroup.Tools.AddToolRange(new string[] { "CLOSE" });
                ribbonGroup.PreferredToolSize = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;

            }
        }

        /// <summary>
        /// Reset the licenses of the selected store when user click toolBar.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private async void ToolBar_ToolClick(object sender, Infragistics.Win.UltraWinToolbars.ToolClickEventArgs e)
        {
            // Commits a checkbox still in edit mode, so a tick the user just made is counted when
            // DataSource is read below.
            this.grdUserList.PerformAction(UltraGridAction.ExitEditMode);
            switch (e.Tool.Key)
            {
                case "SAVE":
                    try
                    {
                        SelectedStore Stores = new SelectedStore();
                        Stores.Stores = new List<MELDADEX.ProdLicense.Rules.Stores>();
                        MELDADEX.ProdLicense.Rules.Stores SelectedStores = new MELDADEX.ProdLicense.Rules.Stores();

                        // With no ticked row, shows a prompt and stops before any confirmation or
                        // code step.
                        if (DataSource.Where(x => x.Selected == 1).Count() == 0)
                        {
                            MessageBox.Show("Please select store to reset", "Multi License Module", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            return;
                        }
                        // Answering No ends the click with no further prompts.
                        if ((MessageBox.Show("Once reset, the previous license will no longer be valid." +
                        "" + "Do you want to reset store?"
                          , Resource1.LBL_StockTake, MessageBoxButtons.YesNo, MessageBoxIcon.Question)) == DialogResult.No)
                            return;

                        // The returned text is shown to the user as-is. A null result ends the
                        // flow without a message.
                        string Email = MELDADEX.ProdLicense.Rules.Global.GetOTPResetStoreEmails();
                        if (Email == null)
                            return;

                        MessageBox.Show(Email, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

                        // Modal entry of the one-time code. If the dialog returns an empty or null
                        // OTP, for example because it was closed, the flow stops.
                        FrmEnterStoreResetOTP otp = new FrmEnterStoreResetOTP();
                        otp.ShowDialog();
                        if (string.IsNullOrEmpty(otp.OTP))
                            return;
                        // The verification result is a string. A null result stops the flow, and
                        // any other text is compared with the success phrase below.
                        var success = MELDADEX.ProdLicense.Rules.Global.VerifyOTP(otp.OTP);
                        
                        if (success == null)
                            return;
                        try
                        {
                            // Quotes are stripped before comparing, so a result of "\"Code
                            // validated successfully\"" still matches. Any other text falls to the
                            // invalid-code message.
                            if (success.Replace("\"", "") == "Code validated successfully")
                            {
                                MELDADEX.ProdLicense.Rules.Stores Store = SelectedStores;
                                // Checks the selection again after the dialogs, since the grid is
                                // still bound to the same rows.
                                if (DataSource.Where(x => x.Selected == 1).Count() > 0)
                                {
                                    var SelectedStoreKey = string.Empty;
                                    // Copies each ticked row into a new rule-layer Stores object.
                                    // Because BeforeCellUpdate allows one tick, this is normally a
                                    // single row. Store holds the last ticked row, and
                                    // SelectedStoreKey joins the keys of all ticked rows; one
                                    // ticked row with key K1 gives "K1".
                                    foreach (Stores store in DataSource.ToList())
                                    {
                                        if (store.Selected == 1)
                                        {
                                            
                                            Store = new MELDADEX.ProdLicense.Rules.Stores();
                                            Store.store_id = store.store_id;
                                            Store.store_name = store.store_name;
                                            Store.store_phone = store.store_phone;
                                            Store.store_postal_code = store.store_postal_code;
                                            Store.store_state = store.store_state;
                                            Store.store_key = store.store_key;
                                            Store.store_email = store.store_email;
                                            Store.store_country = store.store_country;
                                            Store.store_city = store.store_city;
                                            Store.store_address = store.store_address;
                                            Store.account_key = store.account_key;
                                            Store.created_at = store.created_at;
                                            Store.updated_at = store.updated_at;
                                            SelectedStoreKey = SelectedStoreKey + store.store_key;
                                        }
                                    }


                                    // The reset result is also a string. Only an exact match with
                                    // the success text counts as success. Any other text is shown
                                    // unchanged in the else branch.
                                    var unblockedStore = MELDADEX.ProdLicense.Rules.Global.RequestResetStore(Store);

                                    if (unblockedStore == "Store licenses reset successfully.")
                                    {
                                        // On success, the activity is reported with a description
                                        // naming the logged-in party's number and the reset store
                                        // key.
                                        if (Global.IsResellerLogin)
                                        {
                                            Global.ReportMLMActivityToOP(EnumMLMActions.Reset, Storetype.Ordinary, "", "Store licenses reset." + "Reseller Number:" + Global.ResellerNo + "StoreKey" + SelectedStoreKey, false);
                                        }
                                        else if (Global.IsResellerLogin)
                                        {
                                            Global.ReportMLMActivityToOP(EnumMLMActions.Reset, Storetype.Ordinary, "", "Store licenses reset." + "Distributor Number :" + Global.DistributorNo + "StoreKey" + SelectedStoreKey, false);

                                        }
                                        else
                                        {
                                            // Customer path: the description carries the customer
                                            // number and the concatenated store keys.
                                            Global.ReportMLMActivityToOP(EnumMLMActions.Reset, Storetype.Ordinary, "", "Store licenses reset." + "Customer Number :" + Global.CustomerNo + "StoreKey" + SelectedStoreKey, false);

                                        }
                                        // The message asks for a restart, and the application then
                                        // shuts down through Application.Exit and ExitThread right
                                        // after it is dismissed.
                                        MessageBox.Show(unblockedStore + " Please restart the application to take effect.", "Multi License Module", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                        Application.Exit();
                                        Application.ExitThread();
                                    }
                                    else
                                    {
                                        MessageBox.Show(unblockedStore, "Multi License Module", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                    }
                                }
                                else
                                {

                                    // Reached only if no row is ticked after code verification.
                                    MessageBox.Show("Please select store to reset", "Multi License Module", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                }

                            }
                            else
                            {
                                // Shown for any verification text other than the success phrase.
                                MessageBox.Show("Entered invalid code,Please contact your partner or place of purchase for further assistance.", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

                            }

                        }
                        catch (ValidationException ex)
                        {
                            // Validation failures inside the verified-code block are shown with
                            // their own message and end the click.
                            MessageBox.Show(ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        }
                    }
                    catch (Exception ex)
                    {
                        // Any other exception anywhere in the SAVE path is shown as a message box
                        // instead of escaping the async void handler.
                        MessageBox.Show(ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                    break;

                case "CLOSE":
                    // Closing the form ends the dialog. Tool keys without a case, such as
                    // RENEWUSERS, fall through the switch with no action.
                    _form.Close();
                    break;
            }
        }
        #region ILicensingStoreResetHolderViewModel

        /// <summary>
        /// Explicit implementation, used when the manager is reached through
        /// ILicensingStoreResetHolderViewModel, as the controller receives it. It matches the
        /// public DataSource except that oStatusList is keyed by store_id instead of store_key.
        /// </summary>
        IList<Stores> ILicensingStoreResetHolderViewModel.DataSource
        {
            get { return (IList<Stores>)this.grdUserList.DataSource; }
            set
            {
                // Null becomes an empty array, so the grid binds to zero rows and the getter
                // returns an empty list instead of null.
                var lic = value ?? new Stores[0];
                this.grdUserList.DataSource = lic;
                oStatusList = new Dictionary<string, int>();
                foreach (Stores oLicenseStore in lic)
                {
                    // Dictionary.Add throws ArgumentException if two rows share a store_id.
                    oStatusList.Add(oLicenseStore.store_id, oLicenseStore.Selected);
                }
            }
        }

        /// <summary>
        /// Plain accessor over _ProdID.
        /// </summary>
        public int productID
        {
            get { return _ProdID; }
            set { _ProdID = value; }
        }

        /// <summary>
        /// Plain accessor over RegID.
        /// </summary>
        public int RegisterID
        {
            get
            {
                return RegID;
            }
            set
            {
                RegID = value;
            }
        }

        /// <summary>
        /// The getter casts the grid's DataSource back to IList&lt;Stores&gt;. SAVE and
        /// BeforeCellUpdate read the Selected flags through it.
        /// </summary>
        public IList<Stores> DataSource
        {
            get { return (IList<Stores>)this.grdUserList.DataSource; }
            set
            {
                // Null becomes an empty array, so later Where and ToList calls on DataSource work
                // on zero rows.
                var lic = value ?? new Stores[0];
                this.grdUserList.DataSource = lic;
                oStatusList = new Dictionary<string, int>();
                foreach (Stores oLicenseStore in lic)
                {
                    // Dictionary.Add throws ArgumentException if two rows share a store_key, after
                    // the grid has already been rebound.
                    oStatusList.Add(oLicenseStore.store_key, oLicenseStore.Selected);
                }
            }
        }

        /// <summary>
        /// Part of the interface, but always throws NotSupportedException, so callers must not
        /// invoke it on this view.
        /// </summary>
        public void SetActiveInactiveInstances(IEnumerable<short> runningInstances)
        {
            throw new NotSupportedException();
        }
        #endregion


    }
}
