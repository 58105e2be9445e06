/*
 * Builds and runs a WinForms window with Infragistics grid and ribbon controls, where rows of a
 * license list are checked or unchecked against a limited number of seats, and serves as the
 * ILicensingHolderViewModel view for LicensingUsersDetailController. SetContext runs first, then
 * Initialize, which creates the controls and hooks the grid, ribbon and form Load events. On Load
 * this object is handed to the controller, which can set rows through the DataSource setter; that
 * setter also records each row's starting Selected state by Code. Grid edits pass through
 * BeforeCellUpdate, where the controller may veto an uncheck, and CellChange, which enforces the
 * seat limit, records removed lines on the controller and flags whether the list differs from its
 * start. SAVE asks the controller to save and closes on success, while CLOSE lets the controller
 * prepare and closes without saving.
 */
using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinToolbars;
using MELDADEX.APP.Resources;
using MELDADEX.Central.Manager.UiControllers;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Manager.WinBase;
using MELDADEX.Central.WinUI.Shared.Forms;
using MELDADEX.Central.WinUI.Shared.Properties;
using MELDADEX.ProdLicense.Rules;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using ColumnStyle = Infragistics.Win.UltraWinGrid.ColumnStyle;

namespace MELDADEX.Central.WinUI.Shared.ViewManager
{
    public sealed class LicensingUserListFormViewManager : IViewManager<LicensingUserListDetailForm>, ILicensingHolderViewModel
    {
        /// <summary>
        /// Snapshot of each row's Selected value, keyed by its Code and rebuilt on every DataSource
        /// assignment. CellChange compares edits against it to decide whether the set of enabled
        /// rows has changed.
        /// </summary>
        private Dictionary<string, bool> oStatusList = new Dictionary<string, bool>();
        /// <summary>
        /// Set to true when an uncheck of the Selected column is passed to the controller, and set
        /// back only if the controller refuses it. While it is true, SetActiveInactiveInstances
        /// leaves the Name cells alone. Nothing in this class sets it back to false after an
        /// accepted uncheck.
        /// </summary>
        private bool _isUpdating;
        /// <summary>
        /// Chooses between the store and user wording of the label and title. It is set by
        /// SetContext or through the ILicensingHolderViewModel property.
        /// </summary>
        private LicenseProductType _licenseType;

        private RRAppKeyModel _product;
        /// <summary>
        /// Seat limit: the most rows that may be checked at once. It is also the denominator of the
        /// counter shown in txtSeats.
        /// </summary>
        private int _terminalsAvailable;
        /// <summary>
        /// Becomes true the first time a checked state differs from its snapshot in oStatusList and
        /// never goes back, so checking a row and then unchecking it still leaves it true. SAVE
        /// uses it to decide whether to show the restart notice.
        /// </summary>
        private bool ischangeLicenseHolderList = false;
        private bool firstStatus = false;
        private LicensingUserListDetailForm _form;
        private LicensingUsersDetailController _controller;
        private BaseCardViewManagerShared _cardViewManager;

        #region UI.Injection
        //UI
        private UltraGrid grdUserList;
        private UltraLabel lblSeats;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtSeats;
        private Infragistics.Win.Misc.UltraPanel frmTerminalList_Fill_Panel;
        private UltraToolbarsManager ToolBar;
        private UltraToolbarsDockArea _frmTerminalList_Toolbars_Dock_Area_Left;
        private UltraToolbarsDockArea _frmTerminalList_Toolbars_Dock_Area_Right;
        private UltraToolbarsDockArea _frmTerminalList_Toolbars_Dock_Area_Bottom;
        private UltraToolbarsDockArea _frmTerminalList_Toolbars_Dock_Area_Top;
        #endregion

        /// <summary>
        /// Only stores its collaborators; no controls exist until Initialize runs.
        /// </summary>
        public LicensingUserListFormViewManager(BaseCardViewManagerShared cardViewManager, LicensingUsersDetailController controller)
        {
            _cardViewManager = cardViewManager;
            _controller = controller;
        }

        /// <summary>
        /// Gives the controller the product passed to SetContext; it is null until SetContext has
        /// run.
        /// </summary>
        RRAppKeyModel ILicensingHolderViewModel.Product
        {
            get { return _product; }
        }

        /// <summary>
        /// Runs when the grid builds its layout for bound data, so it overrides several settings
        /// made in Initialize: RowSelect replaces EditAndSelectText, and a vertical band view
        /// replaces OutlookGroupBy. Every column becomes read-only except Selected, which is shown
        /// as an editable Enabled check box. Name, Code, StoreID and StoreName stay visible, and
        /// every other column, RecID included, is hidden.
        /// </summary>
        private void GrdUserList_InitializeLayout(object sender, InitializeLayoutEventArgs e)
        {
            e.Layout.Override.RowSelectors = DefaultableBoolean.False;
            e.Layout.AutoFitStyle = AutoFitStyle.ResizeAllColumns;
            e.Layout.Override.DefaultRowHeight = 30;
            e.Layout.Override.CellClickAction = CellClickAction.RowSelect;
            this.grdUserList.DisplayLayout.ViewStyleBand = ViewStyleBand.Vertical;
            // The veto handler for unchecking is attached when the layout is built, not in
            // Initialize.
            this.grdUserList.BeforeCellUpdate += new BeforeCellUpdateEventHandler(this.GrdUserList_BeforeCellUpdate);

            foreach (UltraGridColumn column in e.Layout.Bands[0].Columns)
            {
                // Default for all columns: cells can be activated but not edited. The switch
                // relaxes this for Selected only.
                column.CellActivation = Activation.ActivateOnly;

                switch (column.Key)
                {
                    // Selected is the only editable column. The Edit click action lets a single
                    // click toggle the box.
                    case "Selected":
                        column.Header.Caption = "Enabled";
                        column.Style = ColumnStyle.CheckBox;
                        column.CellActivation = Activation.AllowEdit;
                        column.CellClickAction = CellClickAction.Edit;
                        break;

                    case "Name":
                        column.CellMultiLine = DefaultableBoolean.True;
                        break;

                    case "StoreID":
                        column.Header.Caption = "Store ID";
                        break;

                    case "StoreName":
                        column.Header.Caption = "Store Name";
                        break;

                    // Code keeps its default header and stays visible; it is also the key that
                    // oStatusList uses.
                    case "Code": break;

                    // Any column key not listed above is hidden, so a new property on the bound
                    // type stays invisible until it gets a case here.
                    default: column.Hidden = true; break;
                }
            }
        }

        /// <summary>
        /// Lets the controller veto unchecking a row before the grid commits the value. Only a
        /// Selected cell whose new value converts to 0 (false) is checked; checking a row is not
        /// vetted here and is limited later in CellChange. A null or empty result from
        /// TryDeactivatingOrGetErrorMessage accepts the change, and any other text is shown as a
        /// warning.
        /// </summary>
        private void GrdUserList_BeforeCellUpdate(object sender, BeforeCellUpdateEventArgs e)
        {
            if (e.Cell.Column.Key != "Selected")
            {
                return;
            }

            if (Convert.ToInt16(e.NewValue) == 0)
            {
                // Raised before the controller call and lowered below only when the controller
                // refuses. After an accepted uncheck, SetActiveInactiveInstances therefore stops
                // rewriting names.
                this._isUpdating = true;

                // RecID comes from the hidden RecID column and is narrowed to short by
                // Convert.ToInt16, which throws OverflowException for values outside the short
                // range.
                var recID = Convert.ToInt16(e.Cell.Row.Cells["RecID"].Value);

                string result = _controller.TryDeactivatingOrGetErrorMessage(recID);

                if (!string.IsNullOrEmpty(result))
                {
                    MessageBox.Show(result, "Warning");
                    // Cancelling keeps the cell at its old value, so the row stays checked.
                    e.Cancel = true;
                    this._isUpdating = false; 
                }

                return;
            }
        }

        /// <summary>
        /// Handles each user change of a grid cell: it keeps the controller's list of removed
        /// lines, enforces the seat limit, and refreshes the counter and the change flag. Example
        /// with 3 seats and 3 rows already checked: checking a fourth makes Count 4, so the message
        /// is shown, that row's first cell is set back to 0, Count drops to 3 and txtSeats reads
        /// 3/3.
        /// </summary>
        private async void ultraGrid1_CellChange(object sender, CellEventArgs e)
        {
            // Leaving edit mode commits the pending check box value, so the Selected count below
            // sees the click that raised this event.
            this.grdUserList.PerformAction(UltraGridAction.ExitEditMode);
            var Count = 0;
            var selectedRow = e.Cell.Row;

            // An uncheck counts as a removal only for rows whose RecID is in
            // OriginalSelectedLines. FirstOrDefault returns the matching id, or 0 when none
            // matches, so the > 0 test also means a RecID of 0 or below is never recorded.
            if (e.Cell.Column.Key == "Selected" && Convert.ToInt32(e.Cell.Value) == 0 && this._controller.OriginalSelectedLines.FirstOrDefault(l => l == Convert.ToInt32(e.Cell.Row.Cells["RecID"].Value)) > 0)
            {
                this._controller.RemovedLines.Add(Convert.ToInt32(e.Cell.Row.Cells["RecID"].Value));
            }

            // Counts checked rows from the bound data rather than from grid cells. The cast
            // assumes the grid is bound to an IEnumerable<LicenseHolderViewModel>, as the
            // DataSource setter does.
            Count = ((IEnumerable<LicenseHolderViewModel>)this.grdUserList.DataSource).Where(x => x.Selected).Count();
            if (Count > this._terminalsAvailable)
            {
                MessageBox.Show("This store is not enabled! Go to MLM Central to enable this store to proceed.", CentralResource.LBL_CENTRAL_OPR_MANAGER);
                // Cells[0] is the row's first column, so this undoes the new check only while
                // Selected is the first column.
                selectedRow.Cells[0].Value = 0;
                Count--;
            }

            // Written in checked/available form, for example 2/5.
            this.txtSeats.Text = Count.ToString() + "/" + this._terminalsAvailable.ToString();

            // Only rows present in the snapshot are compared, and only until the flag is first
            // set. Example: Code A loaded as true and now unchecked gives false != true, so the
            // flag becomes true and stays true even if A is checked again.
            if (oStatusList.ContainsKey(Convert.ToString(e.Cell.Row.Cells["Code"].Value)) && !ischangeLicenseHolderList)
            {
                ischangeLicenseHolderList = (Convert.ToBoolean(e.Cell.Row.Cells["Selected"].Value) != oStatusList[Convert.ToString(e.Cell.Row.Cells["Code"].Value)]);
            }
        }

        /// <summary>
        /// Runs when the form is first shown: it hands this view to the controller with the current
        /// license type and waits for it to initialize. The title is set afterwards, so it replaces
        /// the Store List or User List title from Initialize. It also reads _licenseType after the
        /// controller has had the chance to change it through
        /// ILicensingHolderViewModel.LicenseProductType.
        /// </summary>
        private async void _form_Load(object sender, EventArgs e)
        {
            await _controller.InitializeAsync(this, _licenseType);
          
            _form.Text = (_licenseType == LicenseProductType.Store ? "Stores " : "Users");
        }

        /// <summary>
        /// Must be called before Initialize, which reads _licenseType for the label and title. A
        /// terminalsAvailable of 0 means the limit comes from product.ExtData: for example, (Store,
        /// p, 0) with p.ExtData 4 gives 4 seats. Any other value, negative included, is used as it
        /// is. product must be non-null when terminalsAvailable is 0. Returns this so the call can
        /// be chained.
        /// </summary>
        public LicensingUserListFormViewManager SetContext(LicenseProductType licenseType, RRAppKeyModel product, int terminalsAvailable)
        {
            _licenseType = licenseType;
            _product = product;
            _terminalsAvailable = (terminalsAvailable == 0 ? product.ExtData : terminalsAvailable);

            return this;
        }

        /// <summary>
        /// Both tools first leave grid edit mode, so a pending check box edit is committed before
        /// saving or closing. The keys match the ButtonTool keys created in Initialize.
        /// </summary>
        private async void ToolBar_ToolClick(object sender, ToolClickEventArgs e)
        {
            this.grdUserList.PerformAction(UltraGridAction.ExitEditMode);

            switch (e.Tool.Key)
            {
                case "SAVE":
                    {
                        // Any non-null result, an empty string included, counts as failure: the
                        // error is shown and the form stays open with the user's edits.
                        var saveMessage = await _controller.TrySaveOrGetErrorMessageAsync();

                        if (saveMessage != null)
                        {
                            MessageBox.Show(saveMessage, CentralResource.LBL_CENTRAL_OPR_MANAGER, MessageBoxButtons.OK, MessageBoxIcon.Error);

                            return;
                        }

                        // Shown only when some row's checked state has at some point differed from
                        // its loaded state.
                        if (ischangeLicenseHolderList)
                        {
                            MessageBox.Show("Restart Server and Client service to enable data synchronization", CentralResource.LBL_CENTRAL_OPR_MANAGER, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }

                        _form.Close();
                        break;
                    }
                

                case "CLOSE":
                    // The controller gets to prepare before the form closes; nothing is saved on
                    // this path.
                    _controller.PrepareClose();

                    _form.Close();

                    break;
            }
        }

        /// <summary>
        /// Lets the controller read and replace the rows. The getter returns the grid's current
        /// data source cast back to the sequence type.
        /// </summary>
        IEnumerable<LicenseHolderViewModel> ILicensingHolderViewModel.DataSource
        {
            get
            {
                return (IEnumerable<LicenseHolderViewModel>)this.grdUserList.DataSource;
            }
            set
            {
                // A null value binds an empty array, so the grid shows no rows, the snapshot is
                // empty and the counter reads 0 over the seat limit.
                var data = (value) ?? new LicenseHolderViewModel[0];
                this.grdUserList.DataSource = data;

                // Rebuilding the snapshot makes the newly assigned rows the baseline for change
                // detection in CellChange. ischangeLicenseHolderList is not reset here.
                oStatusList = new Dictionary<string, bool>();
                foreach (var item in data)
                {
                    // A null Code makes the dictionary indexer throw ArgumentNullException, and a
                    // repeated Code keeps the last row's value.
                    oStatusList[item.Code] = item.Selected;
                }

                // The counter starts at the number of rows already selected, for example 2/5.
                txtSeats.Text = string.Format("{0}/{1}", data.Count(s => s.Selected), _terminalsAvailable);
            }
        }

        /// <summary>
        /// Lets the controller read or change the type. A change made after Initialize reaches only
        /// the title set in _form_Load, not lblSeats.
        /// </summary>
        LicenseProductType ILicensingHolderViewModel.LicenseProductType
        {
            get
            {
                return _licenseType;
            }
            set
            {
                _licenseType = value;
            }
        }

        /// <summary>
        /// Builds every control and event hook on the given form, and must run before the form is
        /// shown, since _form_Load and the handlers use the fields set here. Initialization and
        /// layout are suspended around the property assignments and resumed at the end. The ribbon
        /// group and buttons are added only after EndInit.
        /// </summary>
        public void Initialize(LicensingUserListDetailForm form, IContainer container)
        {
            _form = form;

            Infragistics.Win.Appearance grdUserList_DisplayLayout_Appearance = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance grdUserList_DisplayLayout_GroupByBox_Appearance = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance grdUserList_DisplayLayout_GroupByBox_BandLabelAppearance = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance grdUserList_DisplayLayout_GroupByBox_PromptAppearance = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance grdUserList_DisplayLayout_Override_ActiveCellAppearance = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance grdUserList_DisplayLayout_Override_ActiveRowAppearance = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance grdUserList_DisplayLayout_Override_CardAreaAppearance = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance grdUserList_DisplayLayout_Override_CellAppearance = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance grdUserList_DisplayLayout_Override_GroupByRowAppearance = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance grdUserList_DisplayLayout_Override_HeaderAppearance = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance grdUserList_DisplayLayout_Override_RowAppearance = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance grdUserList_DisplayLayout_Override_TemplateAddRowAppearance = new Infragistics.Win.Appearance();

            #region Injections
            // HOME, SAVE and CLOSE are used again below to find the tab and place the tools, and
            // SAVE and CLOSE are the keys that ToolBar_ToolClick switches on.
            RibbonTab tabHome = new RibbonTab("HOME");
            ButtonTool btnSave = new ButtonTool("SAVE");
            ButtonTool btnClose = new ButtonTool("CLOSE");
           

            #endregion

            #region formComponents
            ComponentResourceManager componentResourceManager = new ComponentResourceManager(typeof(LicensingUserListDetailForm));

            grdUserList = new UltraGrid();
            lblSeats = new UltraLabel();
            this.txtSeats = new UltraTextEditor();
            this.frmTerminalList_Fill_Panel = new UltraPanel();

            _frmTerminalList_Toolbars_Dock_Area_Left = new UltraToolbarsDockArea();
            // The toolbar manager is created with the form's component container, while the other
            // controls are owned by being added to a Controls collection.
            ToolBar = new UltraToolbarsManager(container);
            _frmTerminalList_Toolbars_Dock_Area_Right = new UltraToolbarsDockArea();
            _frmTerminalList_Toolbars_Dock_Area_Top = new UltraToolbarsDockArea();
            _frmTerminalList_Toolbars_Dock_Area_Bottom = new UltraToolbarsDockArea();

            ((System.ComponentModel.ISupportInitialize)(this.grdUserList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtSeats)).BeginInit();
            // Layout stays suspended until the matching ResumeLayout calls, so the property
            // changes below do not each trigger a layout pass.
            this.frmTerminalList_Fill_Panel.ClientArea.SuspendLayout();
            this.frmTerminalList_Fill_Panel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ToolBar)).BeginInit();
            _form.SuspendLayout();

            #endregion

            #region UI
            // grdUserList
            this.grdUserList.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Bottom)
            | AnchorStyles.Left)
            | AnchorStyles.Right));
            grdUserList_DisplayLayout_Appearance.BackColor = System.Drawing.SystemColors.Window;
            grdUserList_DisplayLayout_Appearance.BorderColor = System.Drawing.SystemColors.InactiveCaption;
            this.grdUserList.DisplayLayout.Appearance = grdUserList_DisplayLayout_Appearance;
            this.grdUserList.DisplayLayout.BorderStyle = UIElementBorderStyle.Solid;
            this.grdUserList.DisplayLayout.CaptionVisible = DefaultableBoolean.False;
            grdUserList_DisplayLayout_GroupByBox_Appearance.BackColor = System.Drawing.SystemColors.ActiveBorder;
            grdUserList_DisplayLayout_GroupByBox_Appearance.BackColor2 = System.Drawing.SystemColors.ControlDark;
            grdUserList_DisplayLayout_GroupByBox_Appearance.BackGradientStyle = GradientStyle.Vertical;
            grdUserList_DisplayLayout_GroupByBox_Appearance.BorderColor = System.Drawing.SystemColors.Window;
            this.grdUserList.DisplayLayout.GroupByBox.Appearance = grdUserList_DisplayLayout_GroupByBox_Appearance;
            grdUserList_DisplayLayout_GroupByBox_BandLabelAppearance.ForeColor = System.Drawing.SystemColors.GrayText;
            this.grdUserList.DisplayLayout.GroupByBox.BandLabelAppearance = grdUserList_DisplayLayout_GroupByBox_BandLabelAppearance;
            this.grdUserList.DisplayLayout.GroupByBox.BorderStyle = UIElementBorderStyle.Solid;
            grdUserList_DisplayLayout_GroupByBox_PromptAppearance.BackColor = System.Drawing.SystemColors.ControlLightLight;
            grdUserList_DisplayLayout_GroupByBox_PromptAppearance.BackColor2 = System.Drawing.SystemColors.Control;
            grdUserList_DisplayLayout_GroupByBox_PromptAppearance.BackGradientStyle = GradientStyle.Horizontal;
            grdUserList_DisplayLayout_GroupByBox_PromptAppearance.ForeColor = System.Drawing.SystemColors.GrayText;
            this.grdUserList.DisplayLayout.GroupByBox.PromptAppearance = grdUserList_DisplayLayout_GroupByBox_PromptAppearance;
            this.grdUserList.DisplayLayout.MaxColScrollRegions = 1;
            this.grdUserList.DisplayLayout.MaxRowScrollRegions = 1;
            grdUserList_DisplayLayout_Override_ActiveCellAppearance.BackColor = System.Drawing.SystemColors.Window;
            grdUserList_DisplayLayout_Override_ActiveCellAppearance.ForeColor = System.Drawing.SystemColors.ControlText;
            this.grdUserList.DisplayLayout.Override.ActiveCellAppearance = grdUserList_DisplayLayout_Override_ActiveCellAppearance;
            grdUserList_DisplayLayout_Override_ActiveRowAppearance.BackColor = System.Drawing.SystemColors.Highlight;
            grdUserList_DisplayLayout_Override_ActiveRowAppearance.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.grdUserList.DisplayLayout.Override.ActiveRowAppearance = grdUserList_DisplayLayout_Override_ActiveRowAppearance;
            this.grdUserList.DisplayLayout.Override.BorderStyleCell = UIElementBorderStyle.Dotted;
            this.grdUserList.DisplayLayout.Override.BorderStyleRow = UIElementBorderStyle.Dotted;
            grdUserList_DisplayLayout_Override_CardAreaAppearance.BackColor = System.Drawing.SystemColors.Window;
            this.grdUserList.DisplayLayout.Override.CardAreaAppearance = grdUserList_DisplayLayout_Override_CardAreaAppearance;
            grdUserList_DisplayLayout_Override_CellAppearance.BorderColor = System.Drawing.Color.Silver;
            grdUserList_DisplayLayout_Override_CellAppearance.TextTrimming = TextTrimming.EllipsisCharacter;
            this.grdUserList.DisplayLayout.Override.CellAppearance = grdUserList_DisplayLayout_Override_CellAppearance;
            // EditAndSelectText and, below, OutlookGroupBy are replaced in
            // GrdUserList_InitializeLayout when data is bound.
            this.grdUserList.DisplayLayout.Override.CellClickAction = CellClickAction.EditAndSelectText;
            this.grdUserList.DisplayLayout.Override.CellPadding = 0;
            grdUserList_DisplayLayout_Override_GroupByRowAppearance.BackColor = System.Drawing.SystemColors.Control;
            grdUserList_DisplayLayout_Override_GroupByRowAppearance.BackColor2 = System.Drawing.SystemColors.ControlDark;
            grdUserList_DisplayLayout_Override_GroupByRowAppearance.BackGradientAlignment = GradientAlignment.Element;
            grdUserList_DisplayLayout_Override_GroupByRowAppearance.BackGradientStyle = GradientStyle.Horizontal;
            grdUserList_DisplayLayout_Override_GroupByRowAppearance.BorderColor = System.Drawing.SystemColors.Window;
            this.grdUserList.DisplayLayout.Override.GroupByRowAppearance = grdUserList_DisplayLayout_Override_GroupByRowAppearance;
            grdUserList_DisplayLayout_Override_HeaderAppearance.TextHAlignAsString = "Left";
            this.grdUserList.DisplayLayout.Override.HeaderAppearance = grdUserList_DisplayLayout_Override_HeaderAppearance;
            this.grdUserList.DisplayLayout.Override.HeaderClickAction = HeaderClickAction.SortMulti;
            this.grdUserList.DisplayLayout.Override.HeaderStyle = HeaderStyle.WindowsXPCommand;
            grdUserList_DisplayLayout_Override_RowAppearance.BackColor = System.Drawing.SystemColors.Window;
            grdUserList_DisplayLayout_Override_RowAppearance.BorderColor = System.Drawing.Color.Silver;
            this.grdUserList.DisplayLayout.Override.RowAppearance = grdUserList_DisplayLayout_Override_RowAppearance;
            this.grdUserList.DisplayLayout.Override.RowSelectors = DefaultableBoolean.False;
            grdUserList_DisplayLayout_Override_TemplateAddRowAppearance.BackColor = System.Drawing.SystemColors.ControlLight;
            this.grdUserList.DisplayLayout.Override.TemplateAddRowAppearance = grdUserList_DisplayLayout_Override_TemplateAddRowAppearance;
            this.grdUserList.DisplayLayout.ScrollBounds = ScrollBounds.ScrollToFill;
            this.grdUserList.DisplayLayout.ScrollStyle = ScrollStyle.Immediate;
            this.grdUserList.DisplayLayout.ViewStyleBand = ViewStyleBand.OutlookGroupBy;
            this.grdUserList.Location = new System.Drawing.Point(6, 32);
            // Internal control name only; the handlers use the grdUserList field.
            this.grdUserList.Name = "ultraGrid1";
            this.grdUserList.Size = new System.Drawing.Size(528, 221);
            this.grdUserList.TabIndex = 0;
            this.grdUserList.Text = "ultraGrid1";
            // Hooks the layout setup and the per-cell change handler; BeforeCellUpdate is attached
            // later, inside GrdUserList_InitializeLayout.
            this.grdUserList.InitializeLayout += new InitializeLayoutEventHandler(this.GrdUserList_InitializeLayout);
            this.grdUserList.CellChange += new CellEventHandler(ultraGrid1_CellChange);
            // lblUsers
            this.lblSeats.Location = new System.Drawing.Point(6, 6);
            this.lblSeats.Name = "lblUsers";
            this.lblSeats.Size = new System.Drawing.Size(73, 23);
            this.lblSeats.TabIndex = 1;
            // Reads _licenseType once; later changes to the type do not update this label.
            this.lblSeats.Text = (_licenseType == LicenseProductType.User ? "Users:" : "Stores");
            // 
            // txtSeats
            // 
            this.txtSeats.Location = new System.Drawing.Point(98, 6);
            this.txtSeats.Name = "txtSeats";
            // Read-only for the user; only the DataSource setter and CellChange write the
            // checked/available counter.
            this.txtSeats.ReadOnly = true;
            this.txtSeats.RightToLeft = RightToLeft.Yes;
            this.txtSeats.Size = new System.Drawing.Size(81, 21);
            this.txtSeats.TabIndex = 2;

            // frmTerminalList_Fill_Panel
            // 
            this.frmTerminalList_Fill_Panel.ClientArea.Controls.Add(this.txtSeats);
            this.frmTerminalList_Fill_Panel.ClientArea.Controls.Add(this.lblSeats);
            this.frmTerminalList_Fill_Panel.ClientArea.Controls.Add(this.grdUserList);
            this.frmTerminalList_Fill_Panel.Cursor = Cursors.Default;
            this.frmTerminalList_Fill_Panel.Dock = DockStyle.Fill;
            this.frmTerminalList_Fill_Panel.Location = new System.Drawing.Point(8, 151);
            this.frmTerminalList_Fill_Panel.Name = "frmTerminalList_Fill_Panel";
            this.frmTerminalList_Fill_Panel.Size = new System.Drawing.Size(540, 259);
            this.frmTerminalList_Fill_Panel.TabIndex = 0;

            // _frmTerminalList_Toolbars_Dock_Area_Left
            // 
            this._frmTerminalList_Toolbars_Dock_Area_Left.AccessibleRole = AccessibleRole.Grouping;
            this._frmTerminalList_Toolbars_Dock_Area_Left.BackColor = System.Drawing.Color.FromArgb(191, 219, 255);
            this._frmTerminalList_Toolbars_Dock_Area_Left.DockedPosition = DockedPosition.Left;
            this._frmTerminalList_Toolbars_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
            this._frmTerminalList_Toolbars_Dock_Area_Left.InitialResizeAreaExtent = 8;
            this._frmTerminalList_Toolbars_Dock_Area_Left.Location = new System.Drawing.Point(0, 151);
            this._frmTerminalList_Toolbars_Dock_Area_Left.Name = "_frmTerminalList_Toolbars_Dock_Area_Left";
            this._frmTerminalList_Toolbars_Dock_Area_Left.Size = new System.Drawing.Size(8, 259);
            this._frmTerminalList_Toolbars_Dock_Area_Left.ToolbarsManager = ToolBar;
            // 
            // ToolBar
            // 
            this.ToolBar.DesignerFlags = 1;
            // The ribbon docks within the form itself, and the four dock areas added to the form's
            // Controls below are where it is laid out.
            this.ToolBar.DockWithinContainer = _form;
            this.ToolBar.DockWithinContainerBaseType = typeof(Form);
            this.ToolBar.Office2007UICompatibility = false;
            tabHome.Caption = "Home";
            this.ToolBar.Ribbon.NonInheritedRibbonTabs.AddRange(new RibbonTab[] { tabHome });
            this.ToolBar.Ribbon.Visible = true;
            this.ToolBar.Style = ToolbarStyle.Office2013;
            // ToolClick is the only toolbar event handled; it receives both the SAVE and CLOSE
            // buttons.
            this.ToolBar.ToolClick += new ToolClickEventHandler(this.ToolBar_ToolClick);
            // 
            // _frmTerminalList_Toolbars_Dock_Area_Right
            // 
            this._frmTerminalList_Toolbars_Dock_Area_Right.AccessibleRole = AccessibleRole.Grouping;
            this._frmTerminalList_Toolbars_Dock_Area_Right.BackColor = System.Drawing.Color.FromArgb(191, 219, 255);
            this._frmTerminalList_Toolbars_Dock_Area_Right.DockedPosition = DockedPosition.Right;
            this._frmTerminalList_Toolbars_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
            this._frmTerminalList_Toolbars_Dock_Area_Right.InitialResizeAreaExtent = 8;
            this._frmTerminalList_Toolbars_Dock_Area_Right.Location = new System.Drawing.Point(548, 151);
            this._frmTerminalList_Toolbars_Dock_Area_Right.Name = "_frmTerminalList_Toolbars_Dock_Area_Right";
            this._frmTerminalList_Toolbars_Dock_Area_Right.Size = new System.Drawing.Size(8, 259);
            this._frmTerminalList_Toolbars_Dock_Area_Right.ToolbarsManager = ToolBar;
            // 
            // _frmTerminalList_Toolbars_Dock_Area_Top
            // 
            this._frmTerminalList_Toolbars_Dock_Area_Top.AccessibleRole = AccessibleRole.Grouping;
            this._frmTerminalList_Toolbars_Dock_Area_Top.BackColor = System.Drawing.Color.FromArgb(191, 219, 255);
            this._frmTerminalList_Toolbars_Dock_Area_Top.DockedPosition = DockedPosition.Top;
            this._frmTerminalList_Toolbars_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
            this._frmTerminalList_Toolbars_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
            this._frmTerminalList_Toolbars_Dock_Area_Top.Name = "_frmTerminalList_Toolbars_Dock_Area_Top";
            this._frmTerminalList_Toolbars_Dock_Area_Top.Size = new System.Drawing.Size(556, 151);
            this._frmTerminalList_Toolbars_Dock_Area_Top.ToolbarsManager = ToolBar;
            // 
            // _frmTerminalList_Toolbars_Dock_Area_Bottom
            // 
            this._frmTerminalList_Toolbars_Dock_Area_Bottom.AccessibleRole = AccessibleRole.Grouping;
            this._frmTerminalList_Toolbars_Dock_Area_Bottom.BackColor = System.Drawing.Color.FromArgb(191, 219, 255);
            this._frmTerminalList_Toolbars_Dock_Area_Bottom.DockedPosition = DockedPosition.Bottom;
            this._frmTerminalList_Toolbars_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
            this._frmTerminalList_Toolbars_Dock_Area_Bottom.InitialResizeAreaExtent = 8;
            this._frmTerminalList_Toolbars_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 410);
            this._frmTerminalList_Toolbars_Dock_Area_Bottom.Name = "_frmTerminalList_Toolbars_Dock_Area_Bottom";
            this._frmTerminalList_Toolbars_Dock_Area_Bottom.Size = new System.Drawing.Size(556, 8);
            this._frmTerminalList_Toolbars_Dock_Area_Bottom.ToolbarsManager = ToolBar;
            // 
            // frmUsersList
            // 
            _form.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            _form.AutoScaleMode = AutoScaleMode.Font;
            _form.ClientSize = new System.Drawing.Size(556, 418);
            // The fill panel holds the label, counter and grid, and the dock areas around it
            // belong to the toolbar manager.
            _form.Controls.Add(frmTerminalList_Fill_Panel);
            _form.Controls.Add(_frmTerminalList_Toolbars_Dock_Area_Left);
            _form.Controls.Add(_frmTerminalList_Toolbars_Dock_Area_Right);
            _form.Controls.Add(_frmTerminalList_Toolbars_Dock_Area_Bottom);
            _form.Controls.Add(_frmTerminalList_Toolbars_Dock_Area_Top);
            _form.FormBorderStyle = FormBorderStyle.FixedSingle;
            _form.Icon = global::MELDADEX.Central.WinUI.Shared.Properties.Resources.TerminalList;
            _form.Location = new System.Drawing.Point(8, 151);
            _form.MaximizeBox = false;
            _form.MinimizeBox = false;
            _form.Name = "frmUsersList";
            _form.StartPosition = FormStartPosition.CenterScreen;
            // Initial title, replaced in _form_Load once the controller has initialized.
            _form.Text = ((_licenseType == LicenseProductType.Store ? "Store" : "User") + " List");
            // Load is what starts controller initialization, so rows can appear only after the
            // form is shown.
            _form.Load += new EventHandler(_form_Load);

            ((System.ComponentModel.ISupportInitialize)(this.grdUserList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtSeats)).EndInit();
            this.frmTerminalList_Fill_Panel.ClientArea.ResumeLayout(false);
            this.frmTerminalList_Fill_Panel.ClientArea.PerformLayout();
            this.frmTerminalList_Fill_Panel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ToolBar)).EndInit();
            _form.ResumeLayout(false);

            #endregion

            #region Injecting

            RibbonGroup FUNC = new RibbonGroup("FUNC");
            // The tab is found by the HOME key given to tabHome above, which works only because
            // that tab was already added to NonInheritedRibbonTabs.
            this.ToolBar.Ribbon.Tabs["HOME"].Groups.Add(FUNC);
            FUNC.Caption = "Save";
            btnSave.SharedProps.AppearancesLarge.Appearance.Image = global::MELDADEX.Central.WinUI.Shared.Properties.Resources.Save_8_48;
            btnSave.SharedProps.AppearancesSmall.Appearance.Image = global::MELDADEX.Central.WinUI.Shared.Properties.Resources.Save_8_24;
            btnSave.SharedProps.Caption = "Save";
            // The button is registered with the manager before the group refers to it by its SAVE
            // key.
            this.ToolBar.Tools.AddRange(new ToolBase[] { btnSave });
            FUNC.Tools.AddToolRange(new string[] { "SAVE" });
            FUNC.PreferredToolSize = RibbonToolSize.Large;

            RibbonGroup GRPCLOSE = new RibbonGroup("GRPCLOSE");
            this.ToolBar.Ribbon.Tabs["HOME"].Groups.Add(GRPCLOSE);
            GRPCLOSE.Caption = "";
            btnClose.SharedProps.AppearancesLarge.Appearance.Image = global::MELDADEX.Central.WinUI.Shared.Properties.Resources.exit_10_481;
            btnClose.SharedProps.Caption = "Close";
            this.ToolBar.Tools.AddRange(new ToolBase[] { btnClose});
            // Same order for CLOSE: register the tool, then place it by key. The empty caption
            // leaves the group unlabeled.
            GRPCLOSE.Tools.AddToolRange(new string[] { "CLOSE" });
            GRPCLOSE.PreferredToolSize = RibbonToolSize.Large;
          
            #endregion
        }

        /// <summary>
        /// Marks each row's Name with its runtime state, using the RecIDs in runningInstances. The
        /// text before the first line break is kept as the base name, so repeated calls replace the
        /// suffix instead of stacking it, and the multiline Name column shows the suffix on a
        /// second line. Example: Store A with a running RecID becomes Store A plus (Running); if it
        /// later stops running but is still checked, it becomes Store A plus (Turned off).
        /// </summary>
        void ILicensingHolderViewModel.SetActiveInactiveInstances(IEnumerable<short> runningInstances)
        {
            // Returns without work when the grid has no row collection.
            if(this.grdUserList.Rows == null)
                return;

            foreach (var row in this.grdUserList.Rows)
            {
                // While _isUpdating is true, no row is touched.
                if (!this._isUpdating)
                {
                    // Convert.ToString turns a null Name into an empty string, so the Contains
                    // call below does not throw.
                    var def = Convert.ToString(row.Cells["Name"].Value);

                    if (def.Contains("\r\n"))
                        def = def.Substring(0, def.IndexOf("\r\n"));

                    // RecIDs are compared as short, the same narrowing used in BeforeCellUpdate.
                    if (runningInstances.Contains(Convert.ToInt16(row.Cells["RecID"].Value)))
                    {
                        row.Cells["Name"].Value = String.Format("{0}\r\n\t\t(Running)", def);
                    }
                    else if (Convert.ToInt16(row.Cells["Selected"].Value) == 1)
                    {
                        // Selected is compared through Convert.ToInt16, so true counts as 1. Rows
                        // that are neither running nor checked are not written and keep the Name
                        // text they already had, suffix included.
                        row.Cells["Name"].Value = String.Format("{0}\r\n\t\t(Turned off)", def);
                    }
                }
            }
        }
    }
}
