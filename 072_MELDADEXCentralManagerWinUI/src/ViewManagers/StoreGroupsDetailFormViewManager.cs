/*
 * Runs the store-group detail form: it builds the form's controls, shows the group's code and
 * description, and lists the stores in a grid where they can be ticked into the group. Initialize
 * must run first, because it creates the form's controls and wires the toolbar, grid and
 * option-set events. SetContext supplies the DetailContext that the form's Load handler passes to
 * the controller. The controller then drives the view through the IStoreGroupsDetailViewModel
 * members: it binds the store list, asks for rebinds, and reads or writes Code and Description.
 * Toolbar clicks go back to the controller for saving and navigation, and each click ends by
 * resetting the store filter to "all stores".
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinToolbars;
using MELDADEX.APP.Forms;
using MELDADEX.APP.Forms.Helper;
using MELDADEX.APP.Resources;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Manager.WinBase;
using MELDADEX.Central.Manager.WinUI.Forms;
using MELDADEX.Central.Manager.WinUI.Properties;
using MELDADEX.Central.Manager.UiControllers;
using MELDADEX.Central.Models;
using Appearance = Infragistics.Win.Appearance;

namespace MELDADEX.Central.Manager.WinUI.ViewManagers
{
    public sealed class StoreGroupsDetailFormViewManager : IViewManager<StoreGroupsDetailForm>, IStoreGroupsDetailViewModel
    {
        /// <summary>
        /// Supplies the ribbon toolbar and the change-tracking object used to refresh save buttons
        /// and clear the cache after a save.
        /// </summary>
        private readonly BaseCardViewManager _cardViewManager;
        private readonly StoreGroupsDetailController _controller;

        /// <summary>
        /// Assigned in Initialize. It stays null until then, so CloseView and the save-and-close
        /// path depend on Initialize having run.
        /// </summary>
        private StoreGroupsDetailForm _form;

        /// <summary>
        /// Assigned in SetContext. Its ID is the group being edited: the row filter compares stores
        /// against it, and SAVE2 clears it to 0.
        /// </summary>
        private DetailContext _context;

        /// <summary>
        /// Only stores its collaborators. Controls are created later in Initialize, and the context
        /// is supplied through SetContext.
        /// </summary>
        public StoreGroupsDetailFormViewManager(BaseCardViewManager cardViewManager, StoreGroupsDetailController controller)
        {
            _cardViewManager = cardViewManager;
            _controller = controller;
        }

        /// <summary>
        /// Binds the store list to the grid after attaching two handlers: one that shapes the
        /// columns when the layout initializes, and one that hides rows according to the option
        /// set. grdStore must already exist, so Initialize must have run first.
        /// </summary>
        void IStoreGroupsDetailViewModel.InitializeStoreList(IEnumerable<StoreAndStoreGroupListModel> stores)
        {
            // Runs when the grid builds its layout for the bound data. It overrides the
            // OutlookGroupBy view style set in Initialize with Vertical, and hooks the cell-update
            // guard.
            grdStore.InitializeLayout += (s, e) =>
                                         {
                                             grdStore.DisplayLayout.AutoFitStyle = AutoFitStyle.ExtendLastColumn;
                                             grdStore.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.Vertical;
                                             // The header check box lets the user tick or untick
                                             // every Status cell at once, because the column is
                                             // shown with a check-box editor.
                                             grdStore.DisplayLayout.Bands[0].Columns["Status"].Header.CheckBoxVisibility = Infragistics.Win.UltraWinGrid.HeaderCheckBoxVisibility.WhenUsingCheckEditor;
                                             grdStore.BeforeCellUpdate += GrdStore_BeforeCellUpdate;

                                             // Only the columns named below are shown. Status is
                                             // the only editable one; the others are greyed and
                                             // disabled. Any other property of the model,
                                             // including StoreGroupID, falls to the default case
                                             // and is hidden, but its cell value can still be read
                                             // by GrdStore_InitializeRow.
                                             foreach (UltraGridColumn column in grdStore.DisplayLayout.Bands[0].Columns)
                                             {
                                                 switch (column.Key)
                                                 {
                                                     case "Status":
                                                         column.Header.Caption = AppResource.LBL_STATUS;
                                                         column.Style = Infragistics.Win.UltraWinGrid.ColumnStyle.CheckBox;
                                                         column.Width = 30;
                                                         break;

                                                     case "StoreID":
                                                         column.Header.Caption = AppResource.MASK_STORE_ID;
                                                         column.CellAppearance.BackColor = System.Drawing.Color.Gainsboro;
                                                         column.CellActivation = Activation.Disabled;
                                                         column.Width = 60;
                                                         break;

                                                     case "StoreCode":
                                                         column.Header.Caption = CentralResource.LBL_STORE_CODE;
                                                         column.CellAppearance.BackColor = System.Drawing.Color.Gainsboro;
                                                         column.CellActivation = Activation.Disabled;
                                                         column.Width = 80;
                                                         break;

                                                     case "Name":
                                                         column.Header.Caption = AppResource.CAP_STORE_NAME;
                                                         column.CellAppearance.BackColor = System.Drawing.Color.Gainsboro;
                                                         column.CellActivation = Activation.Disabled;
                                                         break;

                                                     case "StoreGroupDescription":
                                                         column.Header.Caption = CentralResource.LBL_STORE_DESCRIPTION;
                                                         column.CellAppearance.BackColor = System.Drawing.Color.Gainsboro;
                                                         column.CellActivation = Activation.Disabled;
                                                         break;

                                                     case "Country":
                                                         column.Header.Caption = AppResource.COL_COUNTRY;
                                                         column.CellAppearance.BackColor = System.Drawing.Color.Gainsboro;
                                                         column.CellActivation = Activation.Disabled;
                                                         column.Width = 70;
                                                         break;

                                                     case "State":
                                                         column.Header.Caption = AppResource.COL_STATE;
                                                         column.CellAppearance.BackColor = System.Drawing.Color.Gainsboro;
                                                         column.CellActivation = Activation.Disabled;
                                                         column.Width = 70;
                                                         break;

                                                     case "City":
                                                         column.Header.Caption = AppResource.COL_CITY;
                                                         column.CellAppearance.BackColor = System.Drawing.Color.Gainsboro;
                                                         column.CellActivation = Activation.Disabled;
                                                         column.Width = 70;
                                                         break;

                                                     case "Zip":
                                                         column.Header.Caption = AppResource.COL_ZIP;
                                                         column.CellAppearance.BackColor = System.Drawing.Color.Gainsboro;
                                                         column.CellActivation = Activation.Disabled;
                                                         column.Width = 50;
                                                         break;
													 
													 // Hidden columns stay in the band, so code can still
													 // look up their cells by key.
													 default:
                                                         column.Hidden = true;
                                                         break;
                                                 }
                                             }
                                         };

            // Decides whether a row is visible every time the grid initializes the row. Rebinding
            // through RefreshList or a change of option re-runs this check for every row.
            grdStore.InitializeRow += (s, e) =>
            {
                var model = e.Row.ListObject as StoreAndStoreGroupListModel;

                if (model == null)
                {
                    return;
                }

                // Index 0 is the "all stores" item added in Initialize, so this check depends on
                // that item staying first.
                var anyStore = optStores.CheckedIndex == 0;

				var noGroup = model.StoreGroupID == 0;

				// A store counts as part of this group only when it is ticked and its group ID
				// matches the context. For example, with context ID 5 and "available stores"
				// selected: a store in group 0 is shown, a ticked store in group 5 is shown, an
				// unticked store in group 5 is hidden, and a store in group 7 is hidden.
				var sameGroup = model.Status && model.StoreGroupID == this._context.ID;

                e.Row.Hidden = !(anyStore || noGroup || sameGroup);
            };

			// The empty data member binds the enumerable itself as the root band. This triggers
			// InitializeLayout and then InitializeRow for each row.
			grdStore.SetDataBinding(stores, string.Empty);
        }

        /// <summary>
        /// A full rebind re-runs both InitializeRow handlers, so both the row filter and the edit
        /// locks are applied again.
        /// </summary>
        void IStoreGroupsDetailViewModel.RefreshList()
        {
            grdStore.DataBind();
        }

        /// <summary>
        /// Blocks changes to any cell in a row that GrdStore_InitializeRow locked with NoEdit.
        /// Every other row, where only Status is enabled, accepts the update.
        /// </summary>
        private void GrdStore_BeforeCellUpdate(object sender, BeforeCellUpdateEventArgs e)
        {
            if (e.Cell.Row.Activation == Activation.NoEdit)
            {
                e.Cancel = true;
            }
            else
            {
                e.Cancel = false;
            }
        }

        public string Description
        {
            // The value is trimmed on read but the setter stores it unchanged, so the text box can
            // show spaces that the controller never receives.
            get { return txtDescription.Text.Trim(); }
            set { txtDescription.Text = value; }
        }

        public string Code
        {
            get { return txtCode.Text.Trim(); }
            set { txtCode.Text = value; }
        }

        /// <summary>
        /// Locks each store row that the controller says belongs to a different group. It greys the
        /// row and sets NoEdit, which GrdStore_BeforeCellUpdate then enforces. Rows with a null
        /// StoreGroupID return early and keep their current activation and colour.
        /// </summary>
        private void GrdStore_InitializeRow(object sender, Infragistics.Win.UltraWinGrid.InitializeRowEventArgs e)
        {
            if (e.Row.Cells["StoreGroupID"].Value == null)
            {
                return;
            }

            // StoreGroupID is converted with Convert.ToInt32 because the cell value comes back as
            // an object.
            if (_controller.CheckStoreIsOfSameGroup(Convert.ToInt32(e.Row.Cells["StoreGroupID"].Value)))
            {
                e.Row.Activation = Activation.AllowEdit;
            }
            else
            {
                e.Row.Appearance.BackColor = System.Drawing.Color.Gainsboro;
                e.Row.Activation = Activation.NoEdit;
            }
        }

        /// <summary>
        /// Routes every ribbon tool to the controller. Save failures show the controller's message
        /// and return early; every other path falls through to the option reset at the end.
        /// </summary>
        private async void ToolBarToolClick(object sender, ToolClickEventArgs e)
        {
            // Commits a pending cell edit, such as a Status tick still in edit mode, to the bound
            // model before the controller saves or reloads.
            grdStore.PerformAction(UltraGridAction.ExitEditMode);

            switch (e.Tool.Key)
            {
                case "SAVE1":
                    // This variable is declared in the first case but is in scope for the whole
                    // switch block. SAVE2 and SAVE3 assign it without declaring it, so this
                    // declaration must stay in the first section that uses it.
                    string errorMessageOrNull = await this._controller.TrySaveOrGetErrorMessageAsync();
                    if (errorMessageOrNull != null)
                    {
                        // On failure the save buttons are refreshed and the form stays open with
                        // the user's input intact.
                        _cardViewManager.changeTracking.RefreshSaveButtons(null, null);
                        MessageBox.Show(errorMessageOrNull,
                                        CentralResource.LBL_CENTRAL_OPR_MANAGER,
                                        MessageBoxButtons.OK,
                                        MessageBoxIcon.Error);
                        return;
                    }

                    // This is the save-and-close path. After the form closes, execution still
                    // reaches the option reset below.
                    _form.Close();
                    break;

                case "SAVE2":
                    errorMessageOrNull = await this._controller.TrySaveOrGetErrorMessageAsync();
                    if (errorMessageOrNull != null)
                    {
                        // Unlike SAVE1 and SAVE3, this failure path passes true as the second
                        // argument to RefreshSaveButtons.
                        _cardViewManager.changeTracking.RefreshSaveButtons(null, true);
                        MessageBox.Show(errorMessageOrNull,
                                        CentralResource.LBL_CENTRAL_OPR_MANAGER,
                                        MessageBoxButtons.OK,
                                        MessageBoxIcon.Error);
                        return;
                    }
                    
                    // Save-and-new: the change-tracking cache is cleared and the context ID is set
                    // to 0 before reloading. The next InitializeAsync therefore receives ID 0, and
                    // the row filter's same-group test then matches only stores with group 0.
                    _cardViewManager.changeTracking.ResetCache();
                    _context.ID = 0;
                    await _controller.InitializeAsync(this, _context);
                    break;

                case "SAVE3":
                    errorMessageOrNull = await this._controller.TrySaveOrGetErrorMessageAsync();
                    if (errorMessageOrNull != null)
                    {
                        _cardViewManager.changeTracking.RefreshSaveButtons(null, null);
                        MessageBox.Show(errorMessageOrNull,
                                        CentralResource.LBL_CENTRAL_OPR_MANAGER,
                                        MessageBoxButtons.OK,
                                        MessageBoxIcon.Error);
                        return;
                    }

                    // Save-and-stay: the cache is cleared and the same context is reloaded, so the
                    // form shows the saved group again.
                    _cardViewManager.changeTracking.ResetCache();
                    await _controller.InitializeAsync(this, _context);
                    break;
                // Refresh and the record-navigation keys go straight to the controller and show no
                // error handling of their own. Keys not listed here do nothing except the option
                // reset.
                case "Refresh":
                    await _controller.RefreshDataAsync();
                    break;
                case "PREV":
                    await _controller.PrevAsync();
                    break;

                case "NEXT":
                    await _controller.NextAsync();
                    break;

                case "FIRST":
                    await _controller.FirstAsync();
                    break;

                case "LAST":
                    await _controller.LastAsync();
                    break;
            }

            // Resets the filter to "all stores". When the selection actually changes, this raises
            // ValueChanged and rebinds the grid. A failed save returns before reaching this line.
            this.optStores.CheckedIndex = 0;
        }

        /// <summary>
        /// Returns the instance so the call can be chained while creating the view. It must be
        /// called before the form loads, because the Load handler and the row filter both read
        /// _context.
        /// </summary>
        public StoreGroupsDetailFormViewManager SetContext(DetailContext context)
        {
            _context = context;
            return this;
        }

        /// <summary>
        /// Closes the form built in Initialize and does nothing else.
        /// </summary>
        public void CloseView()
        {
            _form.Close();
        }

        public void SetGroupVisibility(string groupKey, bool isVisible)
        {
        }

        public void SetIconVisibility(string iconKey, bool isVisible)
        {
        }

        public void SetIconEnable(string iconKey, bool isEnable)
        {
        }

        /// <summary>
        /// Loads the form's data only once the form starts loading, by which time Initialize has
        /// built every control that the controller's callbacks touch.
        /// </summary>
        private async void OnFormLoadAsync(object sender, System.EventArgs e)
        {
            await _controller.InitializeAsync(this, _context);
        }

        /// <summary>
        /// Switching between "all" and "available" stores changes nothing in the data. The rebind
        /// makes the InitializeRow filter re-evaluate every row.
        /// </summary>
        private void OptStoresValueChanged(object sender, EventArgs e)
        {
            grdStore.DataBind();
        }

        #region Infragistics Code

        private UltraPanel ultraPanel1;
        private UltraTextEditor txtDescription;
        private UltraTextEditor txtCode;
        private UltraLabel lblDescription;
        private UltraLabel lblCode;
        private UltraGrid grdStore;
        private UltraOptionSet optStores;

        /// <summary>
        /// Builds and lays out every control on the given form. It also lets the card view manager
        /// initialize the same form and container first, because its ToolBar is configured here.
        /// Layout and ISupportInitialize are suspended around the setup and resumed at the end in
        /// matching pairs.
        /// </summary>
        public void Initialize(StoreGroupsDetailForm form, IContainer container)
        {
            this._form = form;
            // Called before any ToolBar property is used below, so the card view manager must
            // prepare its toolbar during this call.
            _cardViewManager.Initialize(form, container);
            Appearance appearance1 = new Appearance();
            Appearance appearance2 = new Appearance();
            Appearance appearance3 = new Appearance();
            Appearance appearance4 = new Appearance();
            Appearance appearance5 = new Appearance();
            Appearance appearance6 = new Appearance();
            Appearance appearance7 = new Appearance();
            Appearance appearance8 = new Appearance();
            Appearance appearance10 = new Appearance();
            Appearance appearance12 = new Appearance();
            Appearance appearance13 = new Appearance();
            Appearance appearance14 = new Appearance();
            Appearance appearance15 = new Appearance();
            Appearance appearance18 = new Appearance();
            ValueListItem valueListItem3 = new ValueListItem();
            ValueListItem valueListItem4 = new ValueListItem();
            this.ultraPanel1 = new UltraPanel();
            this.grdStore = new UltraGrid();
            this.txtDescription = new UltraTextEditor();
            this.txtCode = new UltraTextEditor();
            this.lblDescription = new UltraLabel();
            this.lblCode = new UltraLabel();
            this.optStores = new UltraOptionSet();
            this.ultraPanel1.ClientArea.SuspendLayout();
            this.ultraPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._cardViewManager.ToolBar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdStore)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtDescription)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtCode)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.optStores)).BeginInit();
            this._form.SuspendLayout();
            // 
            // _toolBar
            // 
            this._cardViewManager.ToolBar.MenuSettings.ForceSerialization = true;
            appearance1.Image = "SelneRia_Large 32.ico";
            this._cardViewManager.ToolBar.Ribbon.ApplicationMenu2010.ContentArea.Settings.Appearance = appearance1;
            appearance2.Image = "SelneRia_Large 32.ico";
            this._cardViewManager.ToolBar.Ribbon.ApplicationMenu2010.HeaderAppearance = appearance2;
            this._cardViewManager.ToolBar.Ribbon.Visible = true;
            this._cardViewManager.ToolBar.ToolbarSettings.AllowCustomize = DefaultableBoolean.False;
            this._cardViewManager.ToolBar.ToolbarSettings.AllowDockBottom = DefaultableBoolean.False;
            this._cardViewManager.ToolBar.ToolbarSettings.AllowDockLeft = DefaultableBoolean.False;
            this._cardViewManager.ToolBar.ToolbarSettings.AllowDockRight = DefaultableBoolean.False;
            this._cardViewManager.ToolBar.ToolbarSettings.AllowFloating = DefaultableBoolean.False;
            this._cardViewManager.ToolBar.ToolbarSettings.AllowHiding = DefaultableBoolean.False;

            // Save, navigation and refresh clicks all come through this single handler.
            this._cardViewManager.ToolBar.ToolClick += ToolBarToolClick;
            // 
            // ultraPanel1
            // 
            this.ultraPanel1.ClientArea.Controls.Add(this.optStores);
            this.ultraPanel1.ClientArea.Controls.Add(this.txtDescription);
            this.ultraPanel1.ClientArea.Controls.Add(this.txtCode);
            this.ultraPanel1.ClientArea.Controls.Add(this.lblDescription);
            this.ultraPanel1.ClientArea.Controls.Add(this.lblCode);
            this.ultraPanel1.ClientArea.Controls.Add(this.grdStore);
            this.ultraPanel1.Dock = DockStyle.Fill;
            this.ultraPanel1.Location = new System.Drawing.Point(8, 151);
            this.ultraPanel1.Name = "ultraPanel1";
            this.ultraPanel1.Size = new System.Drawing.Size(517, 274);
            this.ultraPanel1.TabIndex = 0;
            // 
            // grdStore
            // 
            appearance10.BackColor = System.Drawing.SystemColors.Window;
            appearance10.BorderColor = System.Drawing.SystemColors.InactiveCaption;
            this.grdStore.DisplayLayout.Appearance = appearance10;
            this.grdStore.DisplayLayout.BorderStyle = UIElementBorderStyle.Solid;
            this.grdStore.DisplayLayout.CaptionVisible = DefaultableBoolean.False;
            appearance14.BackColor = System.Drawing.SystemColors.ActiveBorder;
            appearance14.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance14.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance14.BorderColor = System.Drawing.SystemColors.Window;
            this.grdStore.DisplayLayout.GroupByBox.Appearance = appearance14;
            appearance15.ForeColor = System.Drawing.SystemColors.GrayText;
            this.grdStore.DisplayLayout.GroupByBox.BandLabelAppearance = appearance15;
            this.grdStore.DisplayLayout.GroupByBox.BorderStyle = UIElementBorderStyle.Solid;
            appearance3.BackColor = System.Drawing.SystemColors.ControlLightLight;
            appearance3.BackColor2 = System.Drawing.SystemColors.Control;
            appearance3.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance3.ForeColor = System.Drawing.SystemColors.GrayText;
            this.grdStore.DisplayLayout.GroupByBox.PromptAppearance = appearance3;
            this.grdStore.DisplayLayout.MaxColScrollRegions = 1;
            this.grdStore.DisplayLayout.MaxRowScrollRegions = 1;
            appearance4.BackColor = System.Drawing.SystemColors.Window;
            appearance4.ForeColor = System.Drawing.SystemColors.ControlText;
            this.grdStore.DisplayLayout.Override.ActiveCellAppearance = appearance4;
            appearance5.BackColor = System.Drawing.SystemColors.Highlight;
            appearance5.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.grdStore.DisplayLayout.Override.ActiveRowAppearance = appearance5;
            this.grdStore.DisplayLayout.Override.BorderStyleCell = UIElementBorderStyle.Dotted;
            this.grdStore.DisplayLayout.Override.BorderStyleRow = UIElementBorderStyle.Dotted;
            appearance6.BackColor = System.Drawing.SystemColors.Window;
            this.grdStore.DisplayLayout.Override.CardAreaAppearance = appearance6;
            appearance7.BorderColor = System.Drawing.Color.Silver;
            appearance7.TextTrimming = TextTrimming.EllipsisCharacter;
            this.grdStore.DisplayLayout.Override.CellAppearance = appearance7;
            this.grdStore.DisplayLayout.Override.CellClickAction = CellClickAction.EditAndSelectText;
            this.grdStore.DisplayLayout.Override.CellPadding = 0;
            appearance8.BackColor = System.Drawing.SystemColors.Control;
            appearance8.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance8.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance8.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance8.BorderColor = System.Drawing.SystemColors.Window;
            this.grdStore.DisplayLayout.Override.GroupByRowAppearance = appearance8;
            appearance18.TextHAlignAsString = "Left";
            this.grdStore.DisplayLayout.Override.HeaderAppearance = appearance18;
            this.grdStore.DisplayLayout.Override.HeaderClickAction = HeaderClickAction.SortMulti;
            this.grdStore.DisplayLayout.Override.HeaderStyle = HeaderStyle.WindowsXPCommand;
            appearance12.BackColor = System.Drawing.SystemColors.Window;
            appearance12.BorderColor = System.Drawing.Color.Silver;
            this.grdStore.DisplayLayout.Override.RowAppearance = appearance12;
            this.grdStore.DisplayLayout.Override.RowSelectors = DefaultableBoolean.False;
            appearance13.BackColor = System.Drawing.SystemColors.ControlLight;
            this.grdStore.DisplayLayout.Override.TemplateAddRowAppearance = appearance13;
            this.grdStore.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            this.grdStore.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this.grdStore.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            this.grdStore.Location = new System.Drawing.Point(9, 94);
            this.grdStore.Name = "grdStore";
            this.grdStore.Size = new System.Drawing.Size(700, 250);
            this.grdStore.TabIndex = 3;
            // This handler sets row edit locks. The lambda added in InitializeStoreList handles
            // row visibility, and both run for each row.
            this.grdStore.InitializeRow += new Infragistics.Win.UltraWinGrid.InitializeRowEventHandler(this.GrdStore_InitializeRow);
            // 
            // txtDescription
            // 
            this.txtDescription.Location = new System.Drawing.Point(106, 38);
            // The text boxes cap input at 50 characters for the description and 25 for the code.
            this.txtDescription.MaxLength = 50;
            this.txtDescription.Name = "txtDescription";
            this.txtDescription.Size = new System.Drawing.Size(400, 21);
            this.txtDescription.TabIndex = 1;
            // 
            // txtCode
            // 
            this.txtCode.Location = new System.Drawing.Point(106, 8);
            this.txtCode.MaxLength = 25;
            this.txtCode.Name = "txtCode";
            this.txtCode.Size = new System.Drawing.Size(200, 21);
            this.txtCode.TabIndex = 0;
            // 
            // lblDescription
            // 
            this.lblDescription.Location = new System.Drawing.Point(9, 37);
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.Size = new System.Drawing.Size(78, 23);
            this.lblDescription.TabIndex = 10;
            this.lblDescription.Text = $"{AppResource.FLD_ITEM_DESC}:";
            // 
            // lblCode
            // 
            this.lblCode.Location = new System.Drawing.Point(9, 7);
            this.lblCode.Name = "lblCode";
            this.lblCode.Size = new System.Drawing.Size(78, 23);
            this.lblCode.TabIndex = 9;
            this.lblCode.Text = $"{AppResource.COL_CAP_CODE}:";
            // 
            // optStores
            // 
            this.optStores.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
            // The option data values are 0 and 1, but the row filter reads CheckedIndex rather
            // than the value, so item order matters.
            valueListItem3.DataValue = ((short)(0));
            valueListItem3.DisplayText = CentralResource.LBL_ALLSTORES;
            valueListItem4.DataValue = ((short)(1));
            valueListItem4.DisplayText = CentralResource.LBL_AVAILABLESTORES;
            this.optStores.Items.AddRange(new Infragistics.Win.ValueListItem[] {
            valueListItem3,
            valueListItem4});
            this.optStores.Location = new System.Drawing.Point(9, 70);
            this.optStores.Name = "optStores";
            this.optStores.Size = new System.Drawing.Size(180, 20);
            this.optStores.TabIndex = 2;
            // Starts with "all stores" selected, which is the same state the toolbar handler
            // restores after each click.
            this.optStores.Items[0].CheckState = System.Windows.Forms.CheckState.Checked;
            this.optStores.ValueChanged += OptStoresValueChanged;
            

            // 
            // _form
            // 
            this._form.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this._form.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this._form.ClientSize = new System.Drawing.Size(533, 433);
            this._form.Controls.Add(this.ultraPanel1);
            this._form.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this._form.Name = "Form1";
            this._form.Text = CentralResource.LBL_STORE_GROUP;
            // The outer size set here comes after ClientSize, so it decides the form's final
            // dimensions.
            this._form.Size = new System.Drawing.Size(750, 550);
            // Moving the panel to the front of the z-order makes WinForms dock it last, so its
            // Fill docking takes only the space the toolbar leaves.
            this._form.Controls.SetChildIndex(this.ultraPanel1, 0);
            this._form.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this._form.Icon = Resources.multiStore_2_4A;

            // 
            // _this
            // 
            this._form.Load += OnFormLoadAsync;

            this.ultraPanel1.ClientArea.ResumeLayout(false);
            this.ultraPanel1.ClientArea.PerformLayout();
            this.ultraPanel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._cardViewManager.ToolBar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdStore)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtDescription)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtCode)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.optStores)).EndInit();
            // Resumes the form's layout last, after its child controls, so docking and sizes are
            // computed once with every control in place.
            this._form.ResumeLayout(false);
            this._form.PerformLayout();
        }

        #endregion
    }
}
