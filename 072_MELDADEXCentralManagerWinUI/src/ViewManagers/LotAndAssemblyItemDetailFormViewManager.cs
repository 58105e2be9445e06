/*
 * Builds in code the whole detail window for a lot-matrix or assembly item, then connects it to a
 * controller that loads, saves and navigates records. A caller constructs the manager with a
 * shared card view manager and a controller, calls SetContext to fix the item kind and context,
 * and then calls Initialize. Initialize creates the tab page, the lookup code and description
 * editors, the use-price check box and the component grid, and adds three tools to the shared
 * ribbon. When the form loads, the manager passes itself, as ILotAndAssemblyItemDetailViewModel,
 * to the controller. Its properties let the controller read and write the form's fields, and the
 * grid's data source is the component collection exposed as CompItems. Every ribbon click goes
 * through one handler that delegates saving, navigation and component bookkeeping to the
 * controller.
 */
namespace MELDADEX.Central.Manager.WinUI.ViewManagers
{
    #region using directives

    using MELDADEX.APP.Forms.Helper;
    using MELDADEX.APP.Resources;
    using MELDADEX.Central.Manager.UiControllers;
    using MELDADEX.Central.Manager.ViewModels;
    using MELDADEX.Central.Manager.WinBase;
    using MELDADEX.Central.Manager.WinUI.Forms;
    using MELDADEX.Central.Manager.WinUI.Properties;
    using MELDADEX.Central.Models.Enums;
    using MELDADEX.Central.Models.Item;
    using System;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Drawing;
    using System.Linq;
    using System.Windows.Forms;
    using Infragistics.Win;
    using Infragistics.Win.Misc;
    using Infragistics.Win.UltraWinEditors;
    using Infragistics.Win.UltraWinGrid;
    using Infragistics.Win.UltraWinTabControl;
    using Infragistics.Win.UltraWinToolbars;

    #endregion using directives

    /// <summary>
    /// view manager representing the lot and assembly forms.
    /// </summary>
    public sealed class LotAndAssemblyItemDetailFormViewManager : IViewManager<LotAndAssemblyItemDetailForm>,
        ILotAndAssemblyItemDetailViewModel
    {
        #region private fields

        /// <summary>
        /// Shared card view manager that supplies the toolbar, change tracking and store group
        /// setup. Initialize calls its own Initialize first, so its toolbar exists before this
        /// class configures it.
        /// </summary>
        private readonly BaseCardViewManager _cardViewManager;
        /// <summary>
        /// Controller that does the loading, saving, navigation and component bookkeeping. It
        /// receives this object as its view model in OnFormLoad and after successful SAVE2 and
        /// SAVE3.
        /// </summary>
        private LotMAndAssemblyDetailController _controller;
        /// <summary>
        /// Context assigned by SetContext. OnFormLoad dereferences it, so SetContext must run
        /// before the form is shown. SAVE2 resets its ID to 0 in place.
        /// </summary>
        private ItemDetailContext _context;
        /// <summary>
        /// Class type taken from the ItemType given to SetContext. It drives the captions, the
        /// check box visibility and the argument of every save.
        /// </summary>
        private ClassType _itemType;
        /// <summary>
        /// Tab containers created and laid out in Initialize. They hold the single tab that carries
        /// all the editors and the grid.
        /// </summary>
        private UltraTab ultraTab1;
        private UltraTabControl ultraTabControl1;
        private UltraTabSharedControlsPage ultraTabSharedControlsPage1;
        private UltraTabPageControl ultraTabPageControl1;
        private UltraPanel ultraPanel2;


        #region controls

        /// <summary>
        /// Form passed to Initialize. It and every control field below stay null until Initialize
        /// runs, so the properties are only usable after that call.
        /// </summary>
        private LotAndAssemblyItemDetailForm _form;
        /// <summary>
        /// Component grid whose DataSource is the collection exposed through CompItems.
        /// </summary>
        private UltraGrid _ultraGrid1;
        private UltraLabel _lblMatrixLookupCode;
        private UltraTextEditor _txtLookupCode;
        private UltraLabel _lblDesc;
        private UltraTextEditor _txtDescription;
        private UltraLabel _lblComp;
        /// <summary>
        /// Check box that is shown only for assembly items. Its Checked state decides whether the
        /// grid's Price column is visible.
        /// </summary>
        private UltraCheckEditor _chkUsePrice;

        #endregion controls

        #endregion private fields

        #region properties

        /// <summary>
        /// Gets or sets the description.
        /// </summary>
        /// <value>
        /// The description.
        /// </value>
        public string Description
        {
            // Convert.ToString turns a null editor value into an empty string, so the getter never
            // returns null.
            get
            {
                return Convert.ToString(_txtDescription.Value);
            }
            set
            {
                _txtDescription.Value = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [use component price].
        /// </summary>
        /// <value>
        /// <c>true</c> if [use component price]; otherwise, <c>false</c>.
        /// </value>
        public bool UseComponentPrice
        {
            // Reads the check box state directly. This state is meaningful for lot-matrix items
            // too, although the box is hidden for them.
            get
            {
                return this._chkUsePrice.Checked;
            }
            set
            {
                // Only a visible box accepts the value. For lot-matrix items the box stays hidden,
                // the value is dropped and the getter keeps returning the box's current state.
                // OnFormLoad sets visibility before the controller is initialized, so an
                // assignment made during initialization reaches the box for assemblies.
                if (this._chkUsePrice.Visible)
                {
                    this._chkUsePrice.Checked = value;
                    // Shows or hides the Price column to match the new state. This assumes the
                    // grid is already bound to data that has a Price column.
                    this._ultraGrid1.DisplayLayout.Bands[0].Columns["Price"].Hidden = !this._chkUsePrice.Checked;
                }
            }
        }

        /// <summary>
        /// Gets or sets the item lookup code.
        /// </summary>
        /// <value>
        /// The item lookup code.
        /// </value>
        public string ItemLookupCode
        {
            // Like Description, an empty editor yields an empty string rather than null.
            get
            {
                return Convert.ToString(this._txtLookupCode.Value);
            }
            set
            {
                this._txtLookupCode.Value = value;
            }
        }

        /// <summary>
        /// Explicit interface member, reachable only through the view model. It rebinds the grid so
        /// it redraws from its current DataSource.
        /// </summary>
        void ILotAndAssemblyItemDetailViewModel.RefreshData()
        {
            this._ultraGrid1.DataBind();
        }

        /// <summary>
        /// Gets or sets the comp items.
        /// </summary>
        /// <value>
        /// The comp items.
        /// </value>
        public ObservableCollection<ItemClassComponentModel> CompItems
        {
            get
            {
                // Returns the collection the setter bound, or null before the setter has run.
                return (ObservableCollection<ItemClassComponentModel>)this._ultraGrid1.DataSource;
            }
            set
            {
                // Binding, then the whole column layout, are reapplied on every assignment.
                // Assigning a new collection therefore restores the captions, widths, order and
                // hiding below.
                this._ultraGrid1.DataSource = value;
                this._ultraGrid1.DataBind();
                this._ultraGrid1.DisplayLayout.AutoFitStyle = AutoFitStyle.ResizeAllColumns;
                this._ultraGrid1.DisplayLayout.Override.RowSelectors = DefaultableBoolean.True;
                // Single-band view means only band 0 is displayed, which is why only Bands[0]
                // columns are configured here and elsewhere.
                this._ultraGrid1.DisplayLayout.ViewStyle = Infragistics.Win.UltraWinGrid.ViewStyle.SingleBand;

                // Column keys are compared in lower case, so "ItemLookupCode" and "itemlookupcode"
                // both match. Only the five listed columns get a caption and a visible position
                // from 0 to 4. Every other property of the component model falls to default and is
                // hidden.
                foreach (UltraGridColumn column in this._ultraGrid1.DisplayLayout.Bands[0].Columns)
                {
                    switch (column.Key.ToLower())
                    {
                        // Lookup code and description can be focused but not edited, and their
                        // grey background marks them as read-only.
                        case "itemlookupcode":
                            column.Header.Caption = AppResource.LBL_LOOKUP_CODE;
                            column.Width = 130;
                            column.Header.VisiblePosition = 0;
                            column.CellActivation = Activation.ActivateOnly;
                            column.CellAppearance.BackColor = Color.Gainsboro;
                            break;
                        case "description":
                            column.Header.Caption = AppResource.DESCRIPTION_CAPTION;
                            column.Width = 290;
                            column.Header.VisiblePosition = 1;
                            column.CellActivation = Activation.ActivateOnly;
                            column.CellAppearance.BackColor = Color.Gainsboro;
                            break;
                        // Only Detail1, Quantity and Price accept input. Detail1 is capped at 30
                        // characters.
                        case "detail1":
                            column.Header.Caption = AppResource.FRM_PSW_TXT_NAME;
                            column.Width = 130;
                            column.CellActivation = Activation.AllowEdit;
                            column.Header.VisiblePosition = 2;
                            column.MaxLength = 30;
                            break;
                        // The input mask limits quantity entry to digits with at most two decimal
                        // places. A space prompt character leaves unfilled positions blank.
                        case "quantity":
                            column.Header.Caption = AppResource.FLD_ITEM_QTY;
                            column.Width = 130;
                            column.CellActivation = Activation.AllowEdit;
                            column.Header.VisiblePosition = 3;
                            column.MaskInput = "nnnnnnnnnnn.nn";
                            column.PromptChar = ' ';
                            break;
                        // Price is displayed in currency format and hidden by default here. The
                        // line after the loop then shows or hides it to match the check box.
                        case "price":
                            column.Header.Caption = AppResource.Val_ITEM_PRICE;
                            column.Width = 130;
                            column.Format = "C";
                            column.MaskInput = "nnnnnnnnnnn.nn";
                            column.Header.VisiblePosition = 4;
                            column.PromptChar = ' ';
                            column.Hidden = true;
                            break;
                        default:
                            column.Hidden = true;
                            break;
                    }
                }
                // The check box decides last. For example, when the box is checked Hidden becomes
                // false, so Price appears even though its case just hid it.
                this._ultraGrid1.DisplayLayout.Bands[0].Columns["Price"].Hidden = !this._chkUsePrice.Checked;
            }
        }
        #endregion properties

        #region toolbar elements

        /// <summary>
        /// Ribbon tools added by Initialize. Their keys are the strings that OnToolBarToolClick
        /// switches on.
        /// </summary>
        private RibbonGroup ribbonGroupLotAss = new RibbonGroup("LotAssembly");
        private ButtonTool addLotAss = new ButtonTool("AddLoMtAssembly");
        private ButtonTool attributeLotAss = new ButtonTool("AttributeLotAss");
        private ButtonTool deleteLotAss = new ButtonTool("DeleteLotAss");

        #endregion toolbar elements

        #region ctor

        /// <summary>
        /// Initializes a new instance of the <see cref="LotAndAssemblyItemDetailFormViewManager"/> class.
        /// </summary>
        /// <param name="cardViewManager">The card view manager.</param>
        /// <param name="controller">The controller.</param>
        public LotAndAssemblyItemDetailFormViewManager(BaseCardViewManager cardViewManager, LotMAndAssemblyDetailController controller)
        {
            // Only stores the collaborators. No control exists until Initialize is called.
            _cardViewManager = cardViewManager;
            _controller = controller;
        }

        #endregion ctor

        #region public methods

        /// <summary>
        /// Sets the context.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="itemType">Type of the item.</param>
        /// <returns>the view manager</returns>
        public LotAndAssemblyItemDetailFormViewManager SetContext(ItemDetailContext context, ItemType itemType)
        {
            // Maps the component item type to the class type used for captions and saving. Any
            // other ItemType leaves _itemType at its previous or default value.
            if (itemType == ItemType.LotMatrixComponent)
            {
                _itemType = ClassType.LotMatrix;
            }
            if (itemType == ItemType.AssemblyComponent)
            {
                _itemType = ClassType.Assembly;
            }
            // Returns this so SetContext can be chained before Initialize.
            _context = context;
            return this;
        }

        /// <summary>
        /// Load handler hooked in Initialize. The check box is made visible before InitializeAsync
        /// so that the UseComponentPrice setter is not ignored for assemblies during
        /// initialization.
        /// </summary>
        private async void OnFormLoad(object sender, EventArgs e)
        {
            this._chkUsePrice.Visible = _itemType == ClassType.Assembly;
            await _controller.InitializeAsync(this, _context);

            // For a new or copied item, the description box and the window caption both get the
            // same "new item" text.
            if (_context.IsNew || _context.IsCopy)
            {
                _lblMatrixLookupCode.Text = _itemType == ClassType.Assembly ? AppResource.ASSEMBLY_ITEMLC : AppResource.LOTMATRIX_ITEMLC;
                _txtDescription.Value = _form.Text = _itemType == ClassType.Assembly
                                            ? AppResource.NEWASSEMBLY_ITEM
                                            : AppResource.NEWLOTMATRIX_ITEM;
                ultraTab1.Text = _itemType == ClassType.Assembly ? AppResource.LST_ASSEBLY_ITEM : AppResource.LST_LOT_MAT_ITEM;
            }
            else
            {
                // For an existing item, the caption is formatted from the description and lookup
                // code. These are read after InitializeAsync, so they hold the values present once
                // initialization has finished.
                _lblMatrixLookupCode.Text = _itemType == ClassType.Assembly ? AppResource.ASSEMBLY_ITEMLC : AppResource.LOTMATRIX_ITEMLC;

                _form.Text = _itemType == ClassType.Assembly ? string.Format(AppResource.LBL_ASSEMBLY_HEADER_EDIT, _txtDescription.Value, _txtLookupCode.Value) : string.Format(AppResource.LBL_LOTMATRIX_HEADER_EDIT, _txtDescription.Value, _txtLookupCode.Value);
                ultraTab1.Text = _itemType == ClassType.Assembly ? AppResource.LST_ASSEBLY_ITEM : AppResource.LST_LOT_MAT_ITEM;
            }
            // Sets up store groups for this record through the card view manager, keyed by the
            // context ID and the "ItemClass" table with its "ID" column.
            await _cardViewManager.InitialiseStoreGroupsAsync(_controller, _context.ID, "ItemClass", "ID", null);

            // The attribute tool is enabled only when the grid has at least one component row. The
            // same check is repeated after adding and after deleting.
            attributeLotAss.SharedProps.Enabled = this._ultraGrid1.Rows.Count > 0;
        }

        /// <summary>
        /// Keeps the Price column's visibility in step with the check box whenever the user toggles
        /// it.
        /// </summary>
        private void _chkUsePrice_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                this._ultraGrid1.DisplayLayout.Bands[0].Columns["Price"].Hidden = !this._chkUsePrice.Checked;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Routes every ribbon click by tool key. For the save keys the controller returns null on
        /// success. Any non-null string means the save failed, and a blank string fails without a
        /// message box. For example, "" refreshes the save buttons and returns silently.
        /// </summary>
        private async void OnToolBarToolClick(object sender, ToolClickEventArgs e)
        {
            string msg;
            switch (e.Tool.Key)
            {
                // SAVE1 closes the form after a successful save.
                case "SAVE1":
                    msg = await _controller.TrySaveOrGetErrorMessageAsync(_itemType);
                    if (msg != null)
                    {
                        bool? hasWarning = null;
                        // On failure the save buttons are refreshed with both arguments null and
                        // the form stays open.
                        _cardViewManager.changeTracking.RefreshSaveButtons(hasWarning, null);
                        if (!string.IsNullOrWhiteSpace(msg))
                        {
                            MessageBox.Show(msg, CentralResource.LBL_CENTRAL_OPR_MANAGER, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                        return;
                    }
                    this._form.Close();
                    break;
                // SAVE2, on success, clears the change cache, sets the context ID to 0 and
                // reinitializes the same view with that context. On failure it refreshes the save
                // buttons with a second argument of true, unlike SAVE1 and SAVE3.
                case "SAVE2":
                    msg = await _controller.TrySaveOrGetErrorMessageAsync(_itemType);
                    if (msg != null)
                    {
                        _cardViewManager.changeTracking.RefreshSaveButtons(null, true);
                        if (!string.IsNullOrWhiteSpace(msg))
                        {
                            MessageBox.Show(msg, CentralResource.LBL_CENTRAL_OPR_MANAGER, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                        return;
                    }
                    _cardViewManager.changeTracking.ResetCache();
                    _context.ID = 0;
                    await _controller.InitializeAsync(this, _context);
                    break;
                // SAVE3, on success, clears the change cache and reloads the same context, keeping
                // the form open on the saved record.
                case "SAVE3":
                    msg = await _controller.TrySaveOrGetErrorMessageAsync(_itemType);
                    if (msg != null)
                    {
                        bool? hasWarning = null;
                        _cardViewManager.changeTracking.RefreshSaveButtons(hasWarning, null);
                        if (!string.IsNullOrWhiteSpace(msg))
                        {
                            MessageBox.Show(msg, CentralResource.LBL_CENTRAL_OPR_MANAGER, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                        return;
                    }
                    _cardViewManager.changeTracking.ResetCache();
                    await _controller.InitializeAsync(this, _context);
                    break;
                // Opens the component picker modally, owned by this form. Each picked item is
                // offered to the controller in turn.
                case "AddLoMtAssembly":
                    var assCompItemSelectionForm = new LMAssCompItemSelectionForm(this._context) { Owner = _form };

                    if (assCompItemSelectionForm.ShowDialog() == DialogResult.OK)
                    {
                        if (assCompItemSelectionForm.ComponentItems != null)
                            foreach (ItemModel item in assCompItemSelectionForm.ComponentItems)
                            {
                                // A false result means the controller refused the item. One
                                // information box is shown per refused item, with its text chosen
                                // by that item's type. For example, picking three items of which
                                // two are refused shows two boxes.
                                if (!_controller.AddComponent(item))
                                {
                                    if (item.ItemType == ItemType.LotMatrixComponent)
                                        MessageBox.Show(AppResource.VAL_CHECK_EXISTING_ITEM, CentralResource.LBL_CENTRAL_OPR_MANAGER, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                    else
                                        MessageBox.Show(CentralResource.MSG_CHECK_EXISTING_ASSEMBLYITEM, CentralResource.LBL_CENTRAL_OPR_MANAGER, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                }
                            }
                        // Re-evaluated only when the picker returned OK, because a cancelled
                        // picker adds nothing.
                        attributeLotAss.SharedProps.Enabled = this._ultraGrid1.Rows.Count > 0;
                    }
                    break;
                case "AttributeLotAss":

                    // The record must be saved before attributes can be edited when it is new or a
                    // copy and the controller finds no record for the typed lookup code. An
                    // existing record skips straight to the attribute form.
                    bool IsNewOrCopy = (_context.IsNew || _context.IsCopy) && !(await _controller.checkForRecord(this._txtLookupCode.Text));

                    if (IsNewOrCopy)
                    {
                        // The user may cancel here, in which case nothing is saved and the
                        // attribute form is not opened.
                        if (MessageBox.Show(AppResource.MSG_LOTM_ATTRIBUTE, CentralResource.LBL_CENTRAL_OPR_MANAGER, MessageBoxButtons.OKCancel, MessageBoxIcon.Information) == DialogResult.Cancel)
                        {
                            return;
                        }

                        // A failed save aborts before the attribute form opens. Any non-blank
                        // message is shown first.
                        msg = await this._controller.TrySaveOrGetErrorMessageAsync(this._itemType);
                        if (msg != null)
                        {
                            if (!string.IsNullOrWhiteSpace(msg))
                            {
                                MessageBox.Show(msg, CentralResource.LBL_CENTRAL_OPR_MANAGER, MessageBoxButtons.OK, MessageBoxIcon.Error);
                            }
                            return;
                        }
                    }

                    // The attribute editor gets the context, this view model and the controller,
                    // and runs modally owned by this form.
                    var attributeForm = new LMAndAssemblyItemPropertiesEditForm(_context, this, _controller) { Owner = this._form };

                    attributeForm.ShowDialog();

                    break;
                case "DeleteLotAss":

                    // The confirmation text is chosen by item kind. Anything but OK aborts before
                    // any row is touched.
                    var message = "";

                    if (_itemType == ClassType.LotMatrix)
                    {
                        message = AppResource.MSG_LOTM_REMOVE;
                    }
                    else if (_itemType == ClassType.Assembly)
                    {
                        message = AppResource.MSG_ASSEMBLY_REMOVE;
                    }

                    if (MessageBox.Show(message, CentralResource.LBL_CENTRAL_OPR_MANAGER, MessageBoxButtons.OKCancel, MessageBoxIcon.Question) != DialogResult.OK)
                    {
                        return;
                    }

                    // Only the active row is removed, and nothing happens when no row is active.
                    // The row's id is logged to the controller first, while the row still exists.
                    // A cell that does not hold an int is logged as null.
                    if (_ultraGrid1.ActiveRow != null)
                    {
                        _controller.LogDeletedComponent(_ultraGrid1.ActiveRow.GetCellValue("id") as int?);
                        // The grid's own confirmation prompt is suppressed in
                        // _ultraGrid1_BeforeRowsDeleted, so the message box above is the only
                        // confirmation the user sees.
                        _ultraGrid1.ActiveRow.Delete(true);
                    }

                    attributeLotAss.SharedProps.Enabled = this._ultraGrid1.Rows.Count > 0;

                    break;
                // Refresh is hidden on the ribbon by Initialize, but the key is still handled if
                // the tool is raised.
                case "Refresh":
                    await _controller.RefreshDataAsync();
                    break;
                // Record navigation is delegated entirely to the controller.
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
        }

        /// <summary>
        /// Initializes the specified view manager.
        /// </summary>
        public void Initialize(LotAndAssemblyItemDetailForm form, IContainer container)
        {
            // Must run once, before the form is shown. It builds every control, configures the
            // shared toolbar and hooks the Load, ToolClick, CheckedChanged and BeforeRowsDeleted
            // handlers. The BeginInit and SuspendLayout calls below are matched by EndInit and
            // ResumeLayout at the end of the method.
            _form = form;
            _cardViewManager.Initialize(form, container);
            this.ultraTab1 = new UltraTab();
            this.ultraTabControl1 = new UltraTabControl();
            this.ultraTabPageControl1 = new UltraTabPageControl();
            this.ultraPanel2 = new UltraPanel();
            this.ultraTabSharedControlsPage1 = new UltraTabSharedControlsPage();

            this._ultraGrid1 = new UltraGrid();
            this._lblMatrixLookupCode = new UltraLabel();
            this._txtLookupCode = new UltraTextEditor();
            this._lblDesc = new UltraLabel();
            this._txtDescription = new UltraTextEditor();
            this._lblComp = new UltraLabel();
            this._chkUsePrice = new UltraCheckEditor();

            ((ISupportInitialize)(_cardViewManager.ToolBar)).BeginInit();
            ((ISupportInitialize)(_ultraGrid1)).BeginInit();
            ((ISupportInitialize)(_txtLookupCode)).BeginInit();
            ((ISupportInitialize)(_txtDescription)).BeginInit();
            ((ISupportInitialize)(_chkUsePrice)).BeginInit();
            ((ISupportInitialize)(this.ultraTabControl1)).BeginInit();
            this.ultraTabControl1.SuspendLayout();
            this.ultraTabPageControl1.SuspendLayout();
            this.ultraPanel2.ClientArea.SuspendLayout();
            form.SuspendLayout();
            // _toolBarManager
            _cardViewManager.ToolBar.MenuSettings.ForceSerialization = true;
            // Ribbon setup that forbids customizing, docking, floating or hiding the toolbar, so
            // it stays fixed at the top of the form.
            Infragistics.Win.Appearance appearance123 = new Infragistics.Win.Appearance();
            appearance123.Image = "SelneRia_Large 32.ico";
            this._cardViewManager.ToolBar.Ribbon.ApplicationMenu2010.ContentArea.Settings.Appearance = appearance123;
            Infragistics.Win.Appearance appearance133 = new Infragistics.Win.Appearance();
            appearance133.Image = "SelneRia_Large 32.ico";
            this._cardViewManager.ToolBar.Ribbon.ApplicationMenu2010.HeaderAppearance = appearance133;
            this._cardViewManager.ToolBar.Ribbon.Visible = true;
            this._cardViewManager.ToolBar.ToolbarSettings.AllowCustomize = Infragistics.Win.DefaultableBoolean.False;
            this._cardViewManager.ToolBar.ToolbarSettings.AllowDockBottom = Infragistics.Win.DefaultableBoolean.False;
            this._cardViewManager.ToolBar.ToolbarSettings.AllowDockLeft = Infragistics.Win.DefaultableBoolean.False;
            this._cardViewManager.ToolBar.ToolbarSettings.AllowDockRight = Infragistics.Win.DefaultableBoolean.False;
            this._cardViewManager.ToolBar.ToolbarSettings.AllowFloating = Infragistics.Win.DefaultableBoolean.False;
            this._cardViewManager.ToolBar.ToolbarSettings.AllowHiding = Infragistics.Win.DefaultableBoolean.False;
            // Hides the card's Refresh tool on this form.
            this._cardViewManager.ToolBar.Tools["Refresh"].SharedProps.Visible = false;
            // A single ToolClick subscription carries both the card's own tools, such as SAVE1 and
            // the navigation keys, and the three tools added below.
            this._cardViewManager.ToolBar.ToolClick += OnToolBarToolClick;
            // The tools are added to the manager's collection first, because the ribbon group adds
            // tools by key and needs them to exist.
            this._cardViewManager.ToolBar.Tools.AddRange(new ToolBase[] { this.addLotAss, this.attributeLotAss, this.deleteLotAss });
            
            
            // Places the new tools in the second group of the Home tab, which must already exist
            // on the shared toolbar.
            this._cardViewManager.ToolBar.Ribbon.Tabs["Home"].Groups[1].Tools.AddTool("AddLoMtAssembly");
            addLotAss.SharedProps.AppearancesSmall.Appearance.Image = Resources.Save___New_2_24;
            addLotAss.SharedProps.Caption = AppResource.BTN_ADD;
            this._cardViewManager.ToolBar.Ribbon.Tabs["Home"].Groups[1].Tools.AddTool("attributeLotAss");
            attributeLotAss.SharedProps.AppearancesSmall.Appearance.Image = Resources.Edit_record_6_24;
            attributeLotAss.SharedProps.Caption = AppResource.LBL_ATTR1;
            // The attribute tool starts disabled. OnFormLoad enables it if the loaded record has
            // components.
            attributeLotAss.SharedProps.Enabled = false;
            this._cardViewManager.ToolBar.Ribbon.Tabs["Home"].Groups[1].Tools.AddTool("deleteLotAss");
            deleteLotAss.SharedProps.AppearancesSmall.Appearance.Image = Resources.delete__record_6_24;
            deleteLotAss.SharedProps.Caption = AppResource.ATN_Delete;
            deleteLotAss.SharedProps.Enabled = true;

            this._cardViewManager.ToolBar.Ribbon.Tabs["Home"].Groups[1].Visible = true;
            // ultraTabControl1
            this.ultraTabControl1.Dock = DockStyle.Fill;
            this.ultraTabControl1.Controls.Add(this.ultraTabSharedControlsPage1);
            this.ultraTabControl1.Controls.Add(this.ultraTabPageControl1);
            this.ultraTabControl1.Location = new Point(12, 152);
            this.ultraTabControl1.Name = "ultraTabControl1";
            this.ultraTabControl1.SharedControlsPage = this.ultraTabSharedControlsPage1;
            this.ultraTabControl1.Size = new Size(503, 352);
            this.ultraTabControl1.TabIndex = 11;
            this.ultraTab1.TabPage = this.ultraTabPageControl1;
            this.ultraTabControl1.Tabs.AddRange(new UltraTab[] {
            this.ultraTab1});


            //
            // ultraTabSharedControlsPage1
            //
            this.ultraTabSharedControlsPage1.Location = new Point(-10000, -10000);
            this.ultraTabSharedControlsPage1.Name = "ultraTabSharedControlsPage1";
            this.ultraTabSharedControlsPage1.Size = new Size(503, 326);
            //
            // ultraTabPageControl1
            //
            this.ultraTabPageControl1.Controls.Add(this.ultraPanel2);
            this.ultraTabPageControl1.Location = new Point(1, 23);
            this.ultraTabPageControl1.Name = "ultraTabPageControl1";
            this.ultraTabPageControl1.Size = new Size(499, 326);


            //
            // ultraPanel2
            //
            this.ultraPanel2.ClientArea.Controls.Add(this._ultraGrid1);
            this.ultraPanel2.ClientArea.Controls.Add(this._lblMatrixLookupCode);
            this.ultraPanel2.ClientArea.Controls.Add(this._txtLookupCode);
            this.ultraPanel2.ClientArea.Controls.Add(this._lblDesc);
            this.ultraPanel2.ClientArea.Controls.Add(this._txtDescription);
            this.ultraPanel2.ClientArea.Controls.Add(this._lblComp);
            this.ultraPanel2.ClientArea.Controls.Add(this._chkUsePrice);
            this.ultraPanel2.Location = new Point(0, 0);
            this.ultraPanel2.Name = "ultraPanel2";
            this.ultraPanel2.Size = new Size(800, 370);
            this.ultraPanel2.TabIndex = 1;
            // this._ultraGrid1   

            this._ultraGrid1.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom)
                        | AnchorStyles.Left)
                        | AnchorStyles.Right)));

            // The remaining grid appearance settings style borders, headers, the group-by box, the
            // active row and cells.
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            appearance1.BackColor = SystemColors.Window;
            appearance1.BorderColor = SystemColors.InactiveCaption;
            this._ultraGrid1.DisplayLayout.Appearance = appearance1;
            this._ultraGrid1.DisplayLayout.BorderStyle = UIElementBorderStyle.Solid;
            this._ultraGrid1.DisplayLayout.CaptionVisible = DefaultableBoolean.False;
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            appearance2.BackColor = SystemColors.ActiveBorder;
            appearance2.BackColor2 = SystemColors.ControlDark;
            appearance2.BackGradientStyle = GradientStyle.Vertical;
            appearance2.BorderColor = SystemColors.Window;
            this._ultraGrid1.DisplayLayout.GroupByBox.Appearance = appearance2;
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            appearance3.ForeColor = SystemColors.GrayText;
            this._ultraGrid1.DisplayLayout.GroupByBox.BandLabelAppearance = appearance3;
            this._ultraGrid1.DisplayLayout.GroupByBox.BorderStyle = UIElementBorderStyle.Solid;
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            appearance4.BackColor = SystemColors.ControlLightLight;
            appearance4.BackColor2 = SystemColors.Control;
            appearance4.BackGradientStyle = GradientStyle.ForwardDiagonal;
            appearance4.ForeColor = SystemColors.GrayText;
            this._ultraGrid1.DisplayLayout.GroupByBox.PromptAppearance = appearance4;
            this._ultraGrid1.DisplayLayout.MaxColScrollRegions = 1;
            this._ultraGrid1.DisplayLayout.MaxRowScrollRegions = 1;
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            appearance5.BackColor = SystemColors.Window;
            appearance5.ForeColor = SystemColors.ControlText;
            this._ultraGrid1.DisplayLayout.Override.ActiveCellAppearance = appearance5;
            Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
            appearance6.BackColor = SystemColors.Highlight;
            appearance6.ForeColor = SystemColors.HighlightText;
            this._ultraGrid1.DisplayLayout.Override.ActiveRowAppearance = appearance6;
            this._ultraGrid1.DisplayLayout.Override.BorderStyleCell = UIElementBorderStyle.Dotted;
            this._ultraGrid1.DisplayLayout.Override.BorderStyleRow = UIElementBorderStyle.Dotted;
            Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
            appearance7.BackColor = SystemColors.Window;
            this._ultraGrid1.DisplayLayout.Override.CardAreaAppearance = appearance7;
            Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
            appearance8.BorderColor = Color.Silver;
            appearance8.TextTrimming = TextTrimming.EllipsisCharacter;
            this._ultraGrid1.DisplayLayout.Override.CellAppearance = appearance8;
            this._ultraGrid1.DisplayLayout.Override.CellClickAction = CellClickAction.EditAndSelectText;
            this._ultraGrid1.DisplayLayout.Override.CellPadding = 0;
            Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
            appearance9.BackColor = SystemColors.Control;
            appearance9.BackColor2 = SystemColors.ControlDark;
            appearance9.BackGradientAlignment = GradientAlignment.Element;
            appearance9.BackGradientStyle = GradientStyle.Vertical;
            appearance9.BorderColor = SystemColors.Window;
            this._ultraGrid1.DisplayLayout.Override.GroupByRowAppearance = appearance9;
            Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
            appearance10.TextHAlignAsString = "Left";
            this._ultraGrid1.DisplayLayout.Override.HeaderAppearance = appearance10;
            this._ultraGrid1.DisplayLayout.Override.HeaderClickAction = HeaderClickAction.SortMulti;
            this._ultraGrid1.DisplayLayout.Override.HeaderStyle = HeaderStyle.WindowsXPCommand;
            Infragistics.Win.Appearance appearance11 = new Infragistics.Win.Appearance();
            appearance11.BackColor = SystemColors.Window;
            appearance11.BorderColor = Color.Silver;
            this._ultraGrid1.DisplayLayout.Override.RowAppearance = appearance11;
            // Row selectors start off here. The CompItems setter turns them on once data is bound.
            this._ultraGrid1.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            Infragistics.Win.Appearance appearance12 = new Infragistics.Win.Appearance();
            appearance12.BackColor = SystemColors.ControlLight;
            this._ultraGrid1.DisplayLayout.Override.TemplateAddRowAppearance = appearance12;
            this._ultraGrid1.DisplayLayout.ScrollBounds = ScrollBounds.ScrollToFill;
            this._ultraGrid1.DisplayLayout.ScrollStyle = ScrollStyle.Immediate;
            // Group-by band view is set here, but the CompItems setter switches to a single band
            // when data arrives.
            this._ultraGrid1.DisplayLayout.ViewStyleBand = ViewStyleBand.OutlookGroupBy;
            this._ultraGrid1.Location = new Point(10, 80);
            this._ultraGrid1.Name = "ultraGrid1";
            this._ultraGrid1.Size = new Size(700, 275);
            this._ultraGrid1.TabIndex = 2;
            this._ultraGrid1.Text = "ultraGrid1";
            // Hooked so that deletions do not show the grid's built-in prompt.
            this._ultraGrid1.BeforeRowsDeleted += new BeforeRowsDeletedEventHandler(_ultraGrid1_BeforeRowsDeleted);
            //
            //_lblMatrixLookupCode
            //
            this._lblMatrixLookupCode.AutoSize = true;
            this._lblMatrixLookupCode.Location = new Point(10, 10);
            this._lblMatrixLookupCode.Name = "lblMatrixLookupCode";
            this._lblMatrixLookupCode.Size = new Size(124, 14);
            this._lblMatrixLookupCode.TabIndex = 9;
            // Default caption. OnFormLoad replaces it with the assembly or lot-matrix text.
            this._lblMatrixLookupCode.Text = AppResource.LOTMATRIX_ITEMLC;
            //
            // _txtLookupCode
            //
            this._txtLookupCode.Location = new Point(10, 30);
            this._txtLookupCode.Name = "txtLookupCode";
            this._txtLookupCode.Size = new Size(280, 21);
            this._txtLookupCode.TabIndex = 0;
            //
            // _lblDesc
            //
            this._lblDesc.AutoSize = true;
            this._lblDesc.Location = new Point(300, 10);
            this._lblDesc.Name = "lblDesc";
            this._lblDesc.Size = new Size(64, 14);
            this._lblDesc.TabIndex = 9;
            this._lblDesc.Text = AppResource.FLD_ITEM_DESC;
            //
            // _txtDescription
            //
            this._txtDescription.Location = new Point(300, 30);
            this._txtDescription.Name = "txtDescription";
            this._txtDescription.Size = new Size(402, 21);
            this._txtDescription.TabIndex = 1;

            //
            // _lblComp
            //
            this._lblComp.Location = new Point(10, 60);
            this._lblComp.Name = "lblComp";
            this._lblComp.Size = new Size(100, 14);
            this._lblComp.TabIndex = 12;
            // Caption above the component grid, built from the resource text with a trailing
            // colon.
            this._lblComp.Text = AppResource.LOTMATRIX_COMP + ":";
            //
            //_chkUsePrice
            //
            this._chkUsePrice.Location = new Point(545, 60);
            this._chkUsePrice.Name = "chkUsePrice";
            this._chkUsePrice.Size = new Size(140, 20);
            this._chkUsePrice.TabIndex = 13;
            this._chkUsePrice.Text = AppResource.LOTMATRIX_COMP_PRICE;
            // Hidden by default. OnFormLoad shows it only for assembly items.
            this._chkUsePrice.Visible = false;
            this._chkUsePrice.CheckedChanged += new EventHandler(_chkUsePrice_CheckedChanged);
            //
            // frmLotNAssembly
            //
            _form.AutoScaleDimensions = new SizeF(6F, 13F);
            _form.AutoScaleMode = AutoScaleMode.Font;
            this._form.ClientSize = new Size(740, 550);
            this._form.Controls.Add(this.ultraTabControl1);
            this._form.FormBorderStyle = FormBorderStyle.FixedSingle;
            _form.Icon = Resources.ItemsIcon;
            _form.Name = "frmLotNAssembly";
            this._form.Text = "";
            // OnFormLoad runs when the form is first loaded, by which time SetContext must have
            // supplied the context.
            _form.Load += new EventHandler(OnFormLoad);
            // Child index 0 puts the fill-docked tab control at the front of the z-order. It is
            // then docked last and fills only the space left by the other docked controls, such as
            // the ribbon.
            _form.Controls.SetChildIndex(this.ultraTabControl1, 0);
            ((ISupportInitialize)(_cardViewManager.ToolBar)).EndInit();
            ((ISupportInitialize)(this.ultraTabControl1)).EndInit();
            // Ends the batched initialization begun above, so that the controls apply their
            // settings together.
            this.ultraTabControl1.ResumeLayout(false);
            ((ISupportInitialize)(this._ultraGrid1)).EndInit();
            ((ISupportInitialize)(this._txtLookupCode)).EndInit();
            ((ISupportInitialize)(this._txtDescription)).EndInit();
            ((ISupportInitialize)(this._chkUsePrice)).EndInit();
            // Layout is resumed without an immediate pass, then performed once explicitly for the
            // whole form.
            _form.ResumeLayout(false);
            _form.PerformLayout();
        }

        #endregion public methods
        /// <summary>
        /// Turns off the grid's own delete confirmation, because DeleteLotAss has already asked the
        /// user before calling Delete.
        /// </summary>
        private void _ultraGrid1_BeforeRowsDeleted(object sender, BeforeRowsDeletedEventArgs e)
        {
            e.DisplayPromptMsg = false;
        }
    }
}
