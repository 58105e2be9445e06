/*
 * Wraps an Infragistics UltraGrid in a user control that builds and styles the grid in code,
 * passes data binding through to it and re-raises some grid events to the host form. The host
 * binds data through DataSource and DataMember and switches between editing and read-only browsing
 * with EnableUpdate. It may also call CreateManager, which attaches a GridViewManager and a
 * right-click toolbar menu. When the grid raises InitializeLayout, the host's handler runs first.
 * The manager's stored layout and settings are applied after it, or, when there is no manager, the
 * sort given in SortOrder. Most handlers send exceptions to Dialog.HandleError instead of letting
 * them reach the grid.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinToolbars;
using MELDADEX.APP.Core;
using Appearance = Infragistics.Win.Appearance;

namespace MELDADEX.APP.Forms
{
    /// <summary>
    /// Lets designers offer list binding on this control; both named properties simply forward to
    /// the inner grid.
    /// </summary>
    [ComplexBindingProperties("DataSource", "DataMember")]
    public class RrAdvGrid : UserControl
    {
        /// <summary>
        /// Stays null until CreateManager runs; listGrid_InitializeLayout and Config behave
        /// differently depending on whether it is set.
        /// </summary>
        private GridViewManager _gvm;
        private bool _keyNavigation;
        /// <summary>
        /// Sort specification handed to GridHelper.InitSort. It must be assigned before the grid's
        /// layout is initialized for it to take effect on the first layout.
        /// </summary>
        private string _sortOrder;

        private IContainer components;
        private UltraGrid uGrid;
        public RrAdvGrid()
        {
            InitializeControl();
        }

        /// <summary>
        /// Called from the constructor to create the grid and set its whole appearance and
        /// behaviour in code. BeginInit/EndInit and Suspend/ResumeLayout bracket the setup so the
        /// grid and form do not re-lay out after every single property change.
        /// </summary>
        private void InitializeControl()
        {
            uGrid = new UltraGrid();
            ((ISupportInitialize)(uGrid)).BeginInit();
            this.SuspendLayout();
            {
                // Each area gets its own Appearance object, so changing one later does not
                // recolour the others.
                Appearance appearance = new Appearance();
                appearance.BackColor = SystemColors.Window;
                appearance.BorderColor = SystemColors.InactiveCaption;
                uGrid.DisplayLayout.Appearance = appearance;
                appearance = new Appearance();
                appearance.BackColor = SystemColors.ActiveBorder;
                appearance.BackColor2 = SystemColors.ControlDark;
                appearance.BackGradientStyle = GradientStyle.Vertical;
                appearance.BorderColor = SystemColors.Window;
                uGrid.DisplayLayout.GroupByBox.Appearance = appearance;
                appearance = new Appearance();
                appearance.ForeColor = SystemColors.GrayText;
                uGrid.DisplayLayout.GroupByBox.BandLabelAppearance = appearance;
                appearance = new Appearance();
                appearance.BackColor = SystemColors.ControlLightLight;
                appearance.BackColor2 = SystemColors.Control;
                appearance.BackGradientStyle = GradientStyle.Horizontal;
                appearance.ForeColor = SystemColors.GrayText;
                uGrid.DisplayLayout.GroupByBox.PromptAppearance = appearance;
                appearance = new Appearance();
                appearance.BackColor = SystemColors.Window;
                uGrid.DisplayLayout.Override.CardAreaAppearance = appearance;
                appearance = new Appearance();
                appearance.BorderColor = Color.Silver;
                appearance.TextTrimming = TextTrimming.EllipsisCharacter;
                uGrid.DisplayLayout.Override.CellAppearance = appearance;
                appearance = new Appearance();
                appearance.BackColor = SystemColors.Control;
                appearance.BackColor2 = SystemColors.ControlDark;
                appearance.BackGradientAlignment = GradientAlignment.Element;
                appearance.BackGradientStyle = GradientStyle.Horizontal;
                appearance.BorderColor = SystemColors.Window;
                uGrid.DisplayLayout.Override.GroupByRowAppearance = appearance;
                appearance = new Appearance();
                appearance.BackColor = SystemColors.Window;
                appearance.BorderColor = Color.Silver;
                uGrid.DisplayLayout.Override.RowAppearance = appearance;
                appearance = new Appearance();
                appearance.BackColor = Color.FromArgb(245, 250, 255);
                uGrid.DisplayLayout.Override.AddRowAppearance = appearance;
                appearance = new Appearance();
                appearance.BackColor = Color.FromArgb(245, 250, 255);
                uGrid.DisplayLayout.Override.TemplateAddRowAppearance = appearance;
            }
            uGrid.DisplayLayout.BorderStyle = UIElementBorderStyle.Solid;
            uGrid.DisplayLayout.CaptionVisible = DefaultableBoolean.False;
            uGrid.DisplayLayout.GroupByBox.BorderStyle = UIElementBorderStyle.Solid;
            // The group-by view style is set below but its drag box stays hidden, so users cannot
            // group by dragging headers.
            uGrid.DisplayLayout.GroupByBox.Hidden = true;
            uGrid.DisplayLayout.MaxColScrollRegions = 1;
            uGrid.DisplayLayout.MaxRowScrollRegions = 1;
            uGrid.DisplayLayout.ScrollBounds = ScrollBounds.ScrollToFill;
            uGrid.DisplayLayout.ScrollStyle = ScrollStyle.Immediate;
            uGrid.DisplayLayout.ViewStyle = ViewStyle.SingleBand;
            uGrid.DisplayLayout.ViewStyleBand = ViewStyleBand.OutlookGroupBy;
            uGrid.DisplayLayout.UseFixedHeaders = true;
            uGrid.DisplayLayout.Override.AllowRowFiltering = DefaultableBoolean.False;
            // Copying a multi-cell selection puts the column captions on the clipboard together
            // with the values.
            uGrid.DisplayLayout.Override.AllowMultiCellOperations = AllowMultiCellOperation.CopyWithHeaders;
            uGrid.DisplayLayout.Override.BorderStyleCell = UIElementBorderStyle.Dotted;
            uGrid.DisplayLayout.Override.BorderStyleRow = UIElementBorderStyle.Dotted;
            uGrid.DisplayLayout.Override.CellPadding = 0;
            uGrid.DisplayLayout.Override.HeaderStyle = HeaderStyle.WindowsXPCommand;
            // A header click sorts by that one column and replaces any earlier sort.
            uGrid.DisplayLayout.Override.HeaderClickAction = HeaderClickAction.SortSingle;
            // Filtering is offered through a filter row that uses each column's own editor, while
            // the older per-row filter setting is turned off.
            uGrid.DisplayLayout.Override.FilterUIType = FilterUIType.FilterRow;
            uGrid.DisplayLayout.Override.FilterClearButtonLocation = FilterClearButtonLocation.RowAndCell;
            uGrid.DisplayLayout.Override.FilterOperandStyle = FilterOperandStyle.UseColumnEditor;
            uGrid.DisplayLayout.Override.FixedHeaderIndicator = FixedHeaderIndicator.Button;
            uGrid.DisplayLayout.Override.RowSelectors = DefaultableBoolean.True;
            uGrid.DisplayLayout.Override.RowSizing = RowSizing.Fixed;
            // Several rows can be selected at once, for example with Ctrl or Shift, but single
            // cells and whole columns cannot be selected.
            uGrid.DisplayLayout.Override.SelectTypeRow = SelectType.Extended;
            uGrid.DisplayLayout.Override.SelectTypeCell = SelectType.None;
            uGrid.DisplayLayout.Override.SelectTypeCol = SelectType.None;
            uGrid.DisplayLayout.Override.WrapHeaderText = DefaultableBoolean.True;
            // Edits are written to the data source only when the active row changes or UpdateData
            // is called. After a cancelled update, the edited values and the active row are kept.
            uGrid.UpdateMode = UpdateMode.OnRowChange;
            uGrid.RowUpdateCancelAction = RowUpdateCancelAction.RetainDataAndActivation;
            this.uGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.uGrid.Location = new System.Drawing.Point(0, 0);
            this.uGrid.Name = "uGrid";
            this.uGrid.TabIndex = 0;
            uGrid.DrawFilter = new NoFocusRectDrawFilter(); 
            // These handlers are wired in code, so they are in place before DataSource is first
            // assigned and the grid raises InitializeLayout.
            uGrid.AfterRowUpdate += listGrid_AfterRowUpdate;
            uGrid.BeforeRowFilterDropDownPopulate += listGrid_BeforeRowFilterDropDownPopulate;
            uGrid.Error += listGrid_Error;
            uGrid.InitializeLayout += listGrid_InitializeLayout;
            uGrid.ClickCellButton += listGrid_ClickCellButton;
            uGrid.KeyDown += listGrid_KeyDown;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.uGrid);
            this.Name = "RrAdvGrid";
            this.Size = new System.Drawing.Size(460, 239);
            ((System.ComponentModel.ISupportInitialize)(this.uGrid)).EndInit();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Switches between editing and read-only browsing. With enable true, the active-cell and
        /// active-row appearances are cleared to the grid defaults, a click edits the cell and Tab
        /// moves from cell to cell. With false, the whole active row is highlighted, a click
        /// selects the row, editing is off and Tab leaves the control. Adding and deleting rows are
        /// turned off in both modes.
        /// </summary>
        public void EnableUpdate(bool enable)
        {
            ((ISupportInitialize)(uGrid)).BeginInit();
            if (enable)
            {
                uGrid.DisplayLayout.Override.ActiveCellAppearance = null;
                uGrid.DisplayLayout.Override.ActiveRowAppearance = null;
                uGrid.DisplayLayout.Override.CellClickAction = CellClickAction.EditAndSelectText;
                uGrid.DisplayLayout.Override.AllowUpdate = DefaultableBoolean.True;
                uGrid.DisplayLayout.TabNavigation = TabNavigation.NextCell;
            }
            else
            {
                Appearance appearance = new Appearance();
                appearance.BackColor = SystemColors.Window;
                appearance.ForeColor = SystemColors.ControlText;
                uGrid.DisplayLayout.Override.ActiveCellAppearance = appearance;
                appearance = new Appearance();
                appearance.BackColor = SystemColors.Highlight;
                appearance.ForeColor = SystemColors.HighlightText;
                uGrid.DisplayLayout.Override.ActiveRowAppearance = appearance;
                uGrid.DisplayLayout.Override.CellClickAction = CellClickAction.RowSelect;
                uGrid.DisplayLayout.Override.AllowUpdate = DefaultableBoolean.False;
                uGrid.DisplayLayout.TabNavigation = TabNavigation.NextControl;
            }
            uGrid.DisplayLayout.Override.AllowAddNew = AllowAddNew.No;
            uGrid.DisplayLayout.Override.AllowDelete = DefaultableBoolean.False;
            ((ISupportInitialize)(uGrid)).EndInit();
        }

        public event InitializeLayoutEventHandler InitializeLayout;
        /// <summary>
        /// Raised when the manager reports a layout change, with arguments built over the grid's
        /// current DisplayLayout.
        /// </summary>
        public event InitializeLayoutEventHandler RefreshLayout;
        public event CellEventHandler ClickCellButton;

        [Browsable(false)]
        public UltraGrid Grid
        {
            get { return uGrid; }
        }

        [Browsable(false)]
        public rrListDataExt Config
        {
            // Works only after CreateManager, since that call is what assigns _gvm.
            get { return _gvm.Data; }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool KeyNavigation
        {
            // When true, key presses in the grid are routed to GridHelper.ActiveCellKeyDown.
            set{ _keyNavigation = value; }
            get{ return _keyNavigation; }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string SortOrder
        {
            set { _sortOrder = value; }
            get { return _sortOrder; }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public SupportDataErrorInfo DataErrorInfo
        {
            get { return uGrid.DisplayLayout.Override.SupportDataErrorInfo; }
            // Any mode that shows data errors gets a fixed 32-pixel row selector; None or Default
            // puts the grid's default width back.
            set
            {
                uGrid.DisplayLayout.Override.SupportDataErrorInfo = value;
                if (value == SupportDataErrorInfo.None || value == SupportDataErrorInfo.Default)
                {
                    uGrid.DisplayLayout.Override.ResetRowSelectorWidth();
                }
                else
                {
                    uGrid.DisplayLayout.Override.RowSelectorWidth = 32;
                }
            }
        }

        [Category("Data"),RefreshProperties(RefreshProperties.Repaint), AttributeProvider(typeof(IListSource))]
        public object DataSource
        {
            get { return uGrid.DataSource; }
            set { uGrid.DataSource = value; }
        }

        [Category("Data")]
        public string DataMember
        {
            get { return uGrid.DataMember; }
            set { uGrid.DataMember = value; }
        }

        /// <summary>
        /// Commits the pending edit of the active row to the data source, but only while the grid
        /// can take focus. It returns true whatever happens.
        /// </summary>
        public bool ValidateData()
        {
            if (uGrid.CanFocus)
                uGrid.UpdateData();
            return true;
        }

        #region Event Handler

        /// <summary>
        /// Does nothing unless the host has subscribed to InitializeLayout. The host's handler runs
        /// first, so the manager's saved layout, settings and view reset, which come after it, win
        /// over any column changes the host made. Without a manager, only the default sort from
        /// SortOrder is applied.
        /// </summary>
        private void listGrid_InitializeLayout(object sender, InitializeLayoutEventArgs e)
        {
            try
            {
                if (InitializeLayout != null)
                {
                    InitializeLayout(this, e);

                    if (_gvm != null)
                    {
                        _gvm.ApplyListLayout();
                        _gvm.ApplyListSetting();
                        _gvm.ResetView();
                    }
                    else
                        InitSortOrder();
                }
            }
            catch (Exception ex)
            {
                Dialog.HandleError(this, ex);
            }
        }

        void listGrid_ClickCellButton(object sender, CellEventArgs e)
        {
            try
            {
                if (this.ClickCellButton != null)
                {
                    ClickCellButton(this, e);
                }
            }
            catch (Exception ex)
            {
                Dialog.HandleError(this, ex);
            }
        }

        private void listGrid_AfterRowUpdate(object sender, RowEventArgs e)
        {
            try
            {
                // Moves the committed row to its correct sorted place in case the sort column's
                // value changed. Any failure here is ignored.
                e.Row.RefreshSortPosition(); //refresh position in case Sort field was changed.
            }
            catch { }
        }

        private void listGrid_BeforeRowFilterDropDownPopulate(object sender, BeforeRowFilterDropDownPopulateEventArgs e)
        {
            try
            {
                // For combo-style filter operands, the first entry of the drop-down value list is
                // removed before it is shown. RemoveAt throws on an empty list, and that ends up
                // in Dialog.HandleError.
                if (e.Column.FilterOperandStyle == FilterOperandStyle.Combo)
                {
                    if (e.Column.ValueList == null)
                        e.ValueList.ValueListItems.RemoveAt(0);
                    else
                        e.ValueList.ValueListItems.RemoveAt(0);
                }
            }
            catch (Exception ex)
            {
                Dialog.HandleError(this, ex);
            }
        }

        private void listGrid_Error(object sender, ErrorEventArgs e)
        {
            // Data errors raised by the grid are handed to GridHelper.ErrorHandler without a local
            // try/catch.
            GridHelper.ErrorHandler(this, e);
        }

        private void listGrid_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (_keyNavigation) //special navigation for edit boxes in grid
                GridHelper.ActiveCellKeyDown(uGrid, e);
        }
        #endregion

        #region Manager
        /// <summary>
        /// Builds the list settings object from the module context with every settings feature
        /// enabled. It then creates the view manager over the grid and layout reader, passing
        /// InitSortOrder as a callback. Call it before binding data, so that the first
        /// InitializeLayout finds the manager and applies its layout.
        /// </summary>
        public void CreateManager(IModuleContext ctx, GridLayoutReader reader)
        {
            rrListDataExt data = new rrListDataExt(ctx);

            data.SettingsFeature = rrListSettingsFeature.EnableAll;
            _gvm = new GridViewManager(data, uGrid, reader, delegate() { InitSortOrder(); });
            // Layout changes made through the manager are passed on to the host as RefreshLayout
            // events.
            _gvm.OnLayoutChange = new GridViewHandler(gvm_RefreshLayout);

            UltraToolbarsManager toolBar = new UltraToolbarsManager();
            toolBar.ToolClick += this.ToolBarClick;
            toolBar.BeforeToolDropdown += this.ToolBarBeforeDropdown;

            // The menu is created on the toolbar manager first and then attached to the grid as
            // its right-click menu under the key "GridMenu".
            GridMenuManager.CreateMenu(toolBar);
            toolBar.SetContextMenuUltra(uGrid, "GridMenu");
        }

        private void ToolBarClick(object sender, ToolClickEventArgs e)
        {
            try
            {
                // Menu clicks and drop-down preparation both act on the same _gvm, so they rely on
                // CreateManager having set it, which is also the only place these handlers are
                // attached.
                GridMenuManager.ToolbarClicked(_gvm, e);
            }
            catch (Exception ex)
            {
                Dialog.HandleError(this, ex);
            }
        }

        private void ToolBarBeforeDropdown(object sender, BeforeToolDropdownEventArgs e)
        {
            try
            {
                GridMenuManager.BeforePopup(_gvm, e);
            }
            catch (Exception ex)
            {
                Dialog.HandleError(this, ex);
            }
        }

        private void gvm_RefreshLayout()
        {
            try
            {
                // New event args wrap the live DisplayLayout, so host handlers can share the same
                // code for RefreshLayout and InitializeLayout.
                if (RefreshLayout != null)
                    RefreshLayout(this, new InitializeLayoutEventArgs(uGrid.DisplayLayout));
            }
            catch (Exception ex)
            {
                Dialog.HandleError(this, ex);
            }
        }

        #endregion

        public void InitSortOrder()
        {
            // Reapplies the sort from the current SortOrder to the grid layout. It is also what
            // the manager calls back after creation.
            GridHelper.InitSort(uGrid.DisplayLayout, _sortOrder);
        }

        public void DeleteRows()
        {
            MELDADEX.APP.Forms.GridHelper.Delete(uGrid);
        }

        /// <summary>
        /// Delegates to GridHelper.ActivateRowByKey with the grid, the key and the sort flag, and
        /// returns its result.
        /// </summary>
        public bool ActivateRowByKey(int key, bool sort)
        {
            return GridHelper.ActivateRowByKey(uGrid, key, sort);
        }

        public object ActiveDataRowObject
        {
            get
            {
                // Returns the data object behind the active row, as resolved by GridHelper.
                return GridHelper.GetDataRowObject(uGrid.ActiveRow);
            }
        }

        private void uGrid_InitializeRow(object sender, InitializeRowEventArgs e)
        {
            
        }

        protected override void Dispose(bool disposing)
        {
            // Disposes the component container only when disposing is requested and a container
            // exists, and then lets the base control release the child grid.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            Appearance layoutAppearance = new Appearance();
            Appearance groupByBoxAppearance = new Appearance();
            Appearance bandLabelAppearance = new Appearance();
            Appearance promptAppearance = new Appearance();
            Appearance activeCellAppearance = new Appearance();
            Appearance activeRowAppearance = new Appearance();
            Appearance cardAreaAppearance = new Appearance();
            Appearance cellAppearance = new Appearance();
            Appearance groupByRowAppearance = new Appearance();
            Appearance headerAppearance = new Appearance();
            Appearance rowAppearance = new Appearance();
            Appearance templateAddRowAppearance = new Appearance();
            this.uGrid = new UltraGrid();
            ((ISupportInitialize)(this.uGrid)).BeginInit();
            this.SuspendLayout();
            layoutAppearance.BackColor = SystemColors.Window;
            layoutAppearance.BorderColor = SystemColors.InactiveCaption;
            this.uGrid.DisplayLayout.Appearance = layoutAppearance;
            this.uGrid.DisplayLayout.BorderStyle = UIElementBorderStyle.Solid;
            this.uGrid.DisplayLayout.CaptionVisible = DefaultableBoolean.False;
            groupByBoxAppearance.BackColor = SystemColors.ActiveBorder;
            groupByBoxAppearance.BackColor2 = SystemColors.ControlDark;
            groupByBoxAppearance.BackGradientStyle = GradientStyle.Vertical;
            groupByBoxAppearance.BorderColor = SystemColors.Window;
            this.uGrid.DisplayLayout.GroupByBox.Appearance = groupByBoxAppearance;
            bandLabelAppearance.ForeColor = SystemColors.GrayText;
            this.uGrid.DisplayLayout.GroupByBox.BandLabelAppearance = bandLabelAppearance;
            this.uGrid.DisplayLayout.GroupByBox.BorderStyle = UIElementBorderStyle.Solid;
            promptAppearance.BackColor = SystemColors.ControlLightLight;
            promptAppearance.BackColor2 = SystemColors.Control;
            promptAppearance.BackGradientStyle = GradientStyle.Horizontal;
            promptAppearance.ForeColor = SystemColors.GrayText;
            this.uGrid.DisplayLayout.GroupByBox.PromptAppearance = promptAppearance;
            this.uGrid.DisplayLayout.MaxColScrollRegions = 1;
            this.uGrid.DisplayLayout.MaxRowScrollRegions = 1;
            activeCellAppearance.BackColor = SystemColors.Window;
            activeCellAppearance.ForeColor = SystemColors.ControlText;
            this.uGrid.DisplayLayout.Override.ActiveCellAppearance = activeCellAppearance;
            activeRowAppearance.BackColor = SystemColors.Highlight;
            activeRowAppearance.ForeColor = SystemColors.HighlightText;
            this.uGrid.DisplayLayout.Override.ActiveRowAppearance = activeRowAppearance;
            this.uGrid.DisplayLayout.Override.BorderStyleCell = UIElementBorderStyle.Dotted;
            this.uGrid.DisplayLayout.Override.BorderStyleRow = UIElementBorderStyle.Dotted;
            cardAreaAppearance.BackColor = SystemColors.Window;
            this.uGrid.DisplayLayout.Override.CardAreaAppearance = cardAreaAppearance;
            cellAppearance.BorderColor = Color.Silver;
            cellAppearance.TextTrimming = TextTrimming.EllipsisCharacter;
            this.uGrid.DisplayLayout.Override.CellAppearance = cellAppearance;
            this.uGrid.DisplayLayout.Override.CellClickAction = CellClickAction.EditAndSelectText;
            this.uGrid.DisplayLayout.Override.CellPadding = 0;
            groupByRowAppearance.BackColor = SystemColors.Control;
            groupByRowAppearance.BackColor2 = SystemColors.ControlDark;
            groupByRowAppearance.BackGradientAlignment = GradientAlignment.Element;
            groupByRowAppearance.BackGradientStyle = GradientStyle.Horizontal;
            groupByRowAppearance.BorderColor = SystemColors.Window;
            this.uGrid.DisplayLayout.Override.GroupByRowAppearance = groupByRowAppearance;
            headerAppearance.TextHAlignAsString = "Left";
            this.uGrid.DisplayLayout.Override.HeaderAppearance = headerAppearance;
            this.uGrid.DisplayLayout.Override.HeaderClickAction = HeaderClickAction.SortMulti;
            this.uGrid.DisplayLayout.Override.HeaderStyle = HeaderStyle.WindowsXPCommand;
            rowAppearance.BackColor = SystemColors.Window;
            rowAppearance.BorderColor = Color.Silver;
            this.uGrid.DisplayLayout.Override.RowAppearance = rowAppearance;
            this.uGrid.DisplayLayout.Override.RowSelectors = DefaultableBoolean.False;
            templateAddRowAppearance.BackColor = SystemColors.ControlLight;
            this.uGrid.DisplayLayout.Override.TemplateAddRowAppearance = templateAddRowAppearance;
            this.uGrid.DisplayLayout.ScrollBounds = ScrollBounds.ScrollToLastItem;
            this.uGrid.DisplayLayout.ScrollStyle = ScrollStyle.Immediate;
            this.uGrid.DisplayLayout.ViewStyleBand = ViewStyleBand.OutlookGroupBy;
            this.uGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.uGrid.Location = new System.Drawing.Point(0, 0);
            this.uGrid.Name = "uGrid";
            this.uGrid.Size = new System.Drawing.Size(460, 239);
            this.uGrid.TabIndex = 0;
            this.uGrid.Text = "ultraGrid1";
            this.uGrid.InitializeRow += new InitializeRowEventHandler(this.uGrid_InitializeRow);
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.uGrid);
            this.Name = "RrAdvGrid";
            this.Size = new System.Drawing.Size(460, 239);
            ((ISupportInitialize)(this.uGrid)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
