/*
 * Lays out a weekly schedule editor and moves schedule segments between the controller and an
 * on-screen grid of time slots by weekday. Initialize builds the ribbon tools, the tab page, the
 * grid and the increment combo, and wires their events. When the form loads, the controller fills
 * the view through the IScheduleDetailViewModel members. Choosing an increment rebuilds the grid
 * from the current segments, and Set and Clear tick or untick the selected cells or columns.
 * Before each save the ticked cells are turned back into one segment per cell, which the Segments
 * property then returns.
 */
namespace MELDADEX.Central.Manager.WinUI.ViewManagers
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;
    using System.Globalization;
    using System.Linq;
    using System.Windows.Forms;

    using Infragistics.Win;
    using Infragistics.Win.Misc;
    using Infragistics.Win.UltraWinEditors;
    using Infragistics.Win.UltraWinGrid;
    using Infragistics.Win.UltraWinTabControl;
    using Infragistics.Win.UltraWinToolbars;

    using MELDADEX.Central.Manager.ViewModels;
    using MELDADEX.Central.Manager.WinBase;
    using MELDADEX.Central.Manager.WinUI.Forms;
    using MELDADEX.Central.Manager.WinUI.Properties;
    using MELDADEX.Central.Manager.UiControllers;
    using MELDADEX.Central.Models.Item;
    using MELDADEX.APP.Resources;
    using MELDADEX.APP.Forms.Helper;

    /// <summary>
    /// View manager and view model in one object: the controller reads and writes Description,
    /// Increment and Segments on this instance. Those members go straight to the controls, so they
    /// only work after Initialize has created them.
    /// </summary>
    public sealed class ScheduleDetailFormViewManager : IViewManager<ScheduleDetailForm>, IScheduleDetailViewModel
    {
        /// <summary>
        /// Shared card behaviour, used here for the ribbon toolbar, change tracking and store
        /// groups; it is initialised before any of this class's own controls.
        /// </summary>
        private readonly BaseCardViewManager _cardViewManager;
        private readonly ScheduleDetailController _controller;
        /// <summary>
        /// Set by Initialize; every handler below reads controls that hang off this form.
        /// </summary>
        private ScheduleDetailForm _form;
        /// <summary>
        /// Must be set through SetContext before the form loads, because OnFormLoadAsync reads its
        /// ID.
        /// </summary>
        private DetailContext _context;
        /// <summary>
        /// Gets its six columns the first time Clear runs, and after that gains one row per cleared
        /// cell. Rows are only added; nothing in this class removes them.
        /// </summary>
        private DataTable dtResult = new DataTable();
        /// <summary>
        /// Slot length in minutes: 15, 30 or 60 once a combo item is picked, and 0 until then. The
        /// grid is only drawn from the Segments setter while it is above zero.
        /// </summary>
        private int intInterval;
        private Label lblIncrement;
        private Label lblDescription;
        private UltraTextEditor txtDescription;
        private UltraButton cmdClear;
        private UltraButton cmdSet;
        private UltraGrid grdSchedule;
        private UltraComboEditor cmbIncrement;
        private UltraTabControl ultraTC;
        private UltraTabSharedControlsPage ultraTabSharedControlsPage1;
        private UltraTabPageControl ultraTabPageControl2;

        /// <summary>
        /// Only stores the collaborators. No control exists until Initialize runs.
        /// </summary>
        public ScheduleDetailFormViewManager(BaseCardViewManager cardViewManager, ScheduleDetailController controller)
        {
            _cardViewManager = cardViewManager;
            _controller = controller;
        }

        /// <summary>
        /// Reads and writes the description text box directly, so the value is capped at the
        /// editor's 50 characters.
        /// </summary>
        string IScheduleDetailViewModel.Description
        {
            get
            {
                return txtDescription.Text;
            }

            set
            {
                txtDescription.Text = value;
            }
        }

        ScheduleIncrement IScheduleDetailViewModel.Increment
        {
            get
            {
                // The combo index is cast straight to the enum, so the order of items in the value
                // list must match the enum's numeric values. With nothing selected the index is
                // -1, and then the increment the grid was built with is returned.
                return cmbIncrement.SelectedIndex >= 0 ? (ScheduleIncrement)cmbIncrement.SelectedIndex : this.intInterval == 60 ? ScheduleIncrement.Hours1 : this.intInterval == 30 ? ScheduleIncrement.Minutes30 : ScheduleIncrement.Minutes15;
            }

            set
            {
                // Uses the same rule as the getter: the enum's numeric value is the combo index,
                // so the value list order must match the enum order.
                cmbIncrement.SelectedIndex = (int)value;
            }
        }

        IEnumerable<ScheduleSegmentModel> segments;
        IEnumerable<ScheduleSegmentModel> IScheduleDetailViewModel.Segments
        {
            get
            {
                // Returns whatever was last assigned: either the controller's list or the list
                // CreateSegments rebuilt from the grid.
                return this.segments;
            }

            // Assigning here redraws the grid once an increment has been chosen.
            set
            {
                this.segments = value;
                if (this.segments != null && this.intInterval > 0)
                {
                    this.InitialiseGrid();
                }
            }
        }

        /// <summary>
        /// Returns this so the call can be chained with Initialize when the form is set up.
        /// </summary>
        public ScheduleDetailFormViewManager SetContext(DetailContext context)
        {
            this._context = context;

            return this;
        }

        /// <summary>
        /// Builds all controls in code on the supplied form. Each control is wrapped in
        /// BeginInit/EndInit and layout is suspended, so property changes are applied together at
        /// the end. The form's Load handler is attached here, which puts loading the data after the
        /// controls exist.
        /// </summary>
        public void Initialize(ScheduleDetailForm form, IContainer container)
        {
            this._form = form;
            // The card view manager sets up its own controls and the ribbon first. The code below
            // reaches into its ToolBar and its HOME tab, which have to exist by this point.
            this._cardViewManager.Initialize(form, container);
            this._form.SuspendLayout();

            var appearance6 = new Infragistics.Win.Appearance();
            var appearance3 = new Infragistics.Win.Appearance();
            var appearance4 = new Infragistics.Win.Appearance();
            var appearance5 = new Infragistics.Win.Appearance();
            var appearance7 = new Infragistics.Win.Appearance();
            var appearance8 = new Infragistics.Win.Appearance();
            var appearance9 = new Infragistics.Win.Appearance();
            var appearance10 = new Infragistics.Win.Appearance();
            var appearance11 = new Infragistics.Win.Appearance();
            var appearance12 = new Infragistics.Win.Appearance();
            var appearance13 = new Infragistics.Win.Appearance();
            var appearance14 = new Infragistics.Win.Appearance();
            var appearance15 = new Infragistics.Win.Appearance();
            var appearance16 = new Infragistics.Win.Appearance();

            this.ultraTC = new UltraTabControl();
            this.ultraTabSharedControlsPage1 = new UltraTabSharedControlsPage();
            this.ultraTabPageControl2 = new UltraTabPageControl();

            this.lblIncrement = new Label();
            this.lblDescription = new Label();
            this.txtDescription = new UltraTextEditor();
            this.cmdSet = new UltraButton();
            this.cmdClear = new UltraButton();
            this.grdSchedule = new UltraGrid();
            this.cmbIncrement = new UltraComboEditor();
            ((ISupportInitialize)(this.txtDescription)).BeginInit();
            ((ISupportInitialize)(this.grdSchedule)).BeginInit();
            ((ISupportInitialize)(this.cmbIncrement)).BeginInit();

            ((ISupportInitialize)(this.ultraTC)).BeginInit();
            this._form.SuspendLayout();
            this.ultraTabPageControl2.SuspendLayout();
            ultraTC.SuspendLayout();

            #region New Ribbon

            this._cardViewManager.ToolBar.MenuSettings.ForceSerialization = true;

            appearance4.Image = "SelneRia_Large 32.ico";
            this._cardViewManager.ToolBar.Ribbon.ApplicationMenu2010.ContentArea.Settings.Appearance = appearance4;
            appearance5.Image = "SelneRia_Large 32.ico";
            this._cardViewManager.ToolBar.Ribbon.ApplicationMenu2010.HeaderAppearance = appearance5;
            this._cardViewManager.ToolBar.Ribbon.Visible = true;


            this._cardViewManager.ToolBar.ToolbarSettings.AllowCustomize = DefaultableBoolean.False;
            this._cardViewManager.ToolBar.ToolbarSettings.AllowDockBottom = DefaultableBoolean.False;
            this._cardViewManager.ToolBar.ToolbarSettings.AllowDockLeft = DefaultableBoolean.False;
            this._cardViewManager.ToolBar.ToolbarSettings.AllowDockRight = DefaultableBoolean.False;
            this._cardViewManager.ToolBar.ToolbarSettings.AllowFloating = DefaultableBoolean.False;
            this._cardViewManager.ToolBar.ToolbarSettings.AllowHiding = DefaultableBoolean.False;
            this._cardViewManager.ToolBar.ToolClick += this.OnToolBarToolClick;

            // The new group goes at index 1 of the HOME tab, so it sits just after the group
            // already in position 0.
            RibbonGroup ribbonGroup1 = new RibbonGroup("FUNC");
            this._cardViewManager.ToolBar.Ribbon.Tabs["HOME"].Groups.Insert(1, ribbonGroup1);

            ButtonTool set = new ButtonTool("SET");
            set.SharedProps.Caption = AppResource.LBL_SET;

            ButtonTool clear = new ButtonTool("CLR");
            clear.SharedProps.Caption = AppResource.LBL_CLEAR;

            // The tools are registered in the toolbar's Tools collection first. The group below
            // then adds them by key, and that lookup needs keys that are already registered.
            this._cardViewManager.ToolBar.Tools.AddRange(new ToolBase[] { set, clear });

            // The keys "SET" and "CLR" added here are the same ones OnToolBarToolClick switches
            // on.
            this._cardViewManager.ToolBar.Ribbon.Tabs["HOME"].Groups["FUNC"].Tools.AddToolRange(new string[] { "SET", "CLR" });

            this._cardViewManager.ToolBar.Ribbon.Tabs["HOME"].Groups["FUNC"].Caption = AppResource.TOOL_MANAGE_SCHEDULES;
            this._cardViewManager.ToolBar.Ribbon.Tabs["HOME"].Groups["FUNC"].PreferredToolSize = RibbonToolSize.Large;

            set.SharedProps.AppearancesSmall.Appearance.Image = Resources.check_02_24;
            set.SharedProps.AppearancesLarge.Appearance.Image = Resources.check_02_256;
            clear.SharedProps.AppearancesSmall.Appearance.Image = Resources.uncheck_03_24;
            clear.SharedProps.AppearancesLarge.Appearance.Image = Resources.uncheck_03_48;
            #endregion

            this._form.ResumeLayout(false);

            this.ultraTC.Controls.Add(this.ultraTabSharedControlsPage1);
            this.ultraTC.SharedControlsPage = this.ultraTabSharedControlsPage1;
            this.ultraTC.Controls.Add(this.ultraTabPageControl2);
            this.ultraTC.Dock = DockStyle.Fill;
            this.ultraTC.Location = new System.Drawing.Point(8, 151);
            this.ultraTC.TabStop = false;
            this.ultraTC.Style = UltraTabControlStyle.VisualStudio2005;
            this.ultraTC.Size = new System.Drawing.Size(736, 240);

            // The shared controls page is parked far off-screen; only the schedule tab page is
            // meant to be seen.
            this.ultraTabSharedControlsPage1.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabSharedControlsPage1.Name = "ultraTabSharedControlsPage1";
            this.ultraTabSharedControlsPage1.Size = new System.Drawing.Size(736, 240);

            this.ultraTabPageControl2.Location = new System.Drawing.Point(1, 23);
            this.ultraTabPageControl2.Name = "ultraTabPageControl2";
            this.ultraTabPageControl2.Size = new System.Drawing.Size(736, 240);

            this.ultraTabPageControl2.Controls.Add(this.cmbIncrement);
            this.ultraTabPageControl2.Controls.Add(this.grdSchedule);
            this.ultraTabPageControl2.Controls.Add(this.cmdClear);
            this.ultraTabPageControl2.Controls.Add(this.cmdSet);
            this.ultraTabPageControl2.Controls.Add(this.lblIncrement);
            this.ultraTabPageControl2.Controls.Add(this.lblDescription);
            this.ultraTabPageControl2.Controls.Add(this.txtDescription);

            // A single tab with key "SC" hosts every schedule editing control added above.
            this.ultraTC.Tabs.Add(new UltraTab() { Text = AppResource.FRM_NAME_SCHEDULE, Key = "SC", TabPage = this.ultraTabPageControl2 });

            this._form.Controls.Add(this.ultraTC);

            //
            // lblIncrement
            // 
            this.lblIncrement.AutoSize = true;
            this.lblIncrement.BackColor = System.Drawing.Color.Transparent;
            this.lblIncrement.Location = new System.Drawing.Point(285, 24);
            this.lblIncrement.MaximumSize = new System.Drawing.Size(100, 0);
            this.lblIncrement.MinimumSize = new System.Drawing.Size(100, 0);
            this.lblIncrement.Name = "lblIncrement";
            this.lblIncrement.Size = new System.Drawing.Size(100, 13);
            this.lblIncrement.TabIndex = 54;
            this.lblIncrement.Text = AppResource.LBL_TIME_INCREMENT + ":";
            //
            // lblDescription
            // 
            this.lblDescription.AutoSize = true;
            this.lblDescription.BackColor = System.Drawing.Color.Transparent;
            this.lblDescription.Location = new System.Drawing.Point(15, 23);
            this.lblDescription.MaximumSize = new System.Drawing.Size(100, 0);
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.Size = new System.Drawing.Size(60, 13);
            this.lblDescription.TabIndex = 52;
            this.lblDescription.Text = AppResource.LBL_GENERAL_DESCRIPTION + ":";
            // 
            //  txtDescription
            // 
            this.txtDescription.Location = new System.Drawing.Point(85, 20);
            // Caps the text at 50 characters, which is also the most the Description property can
            // hand back.
            this.txtDescription.MaxLength = 50;
            this.txtDescription.Name = "txtDescription";
            this.txtDescription.Size = new System.Drawing.Size(160, 21);
            this.txtDescription.TabIndex = 53;

            // 
            // cmdSet
            // 
            this.cmdSet.AcceptsFocus = false;
            appearance6.TextHAlignAsString = "Left";
            this.cmdSet.Appearance = appearance6;
            this.cmdSet.Location = new System.Drawing.Point(12, 360);
            this.cmdSet.Name = "cmdSet";
            this.cmdSet.Size = new System.Drawing.Size(97, 23);
            this.cmdSet.TabIndex = 57;
            this.cmdSet.Text = "          Set";
            // The Set and Clear buttons and the matching ribbon tools run the same handlers.
            this.cmdSet.Click += new System.EventHandler(this.cmdSet_Click);
            // 
            // cmdClear
            // 
            this.cmdClear.AcceptsFocus = false;
            appearance3.TextHAlignAsString = "Left";
            this.cmdClear.Appearance = appearance3;
            this.cmdClear.Location = new System.Drawing.Point(115, 360);
            this.cmdClear.Name = "cmdClear";
            this.cmdClear.Size = new System.Drawing.Size(97, 23);
            this.cmdClear.TabIndex = 58;
            this.cmdClear.Text = "          Clear";
            this.cmdClear.Click += new System.EventHandler(this.cmdClear_Click);
            // 
            // grdSchedule
            // 
            this.grdSchedule.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right));
            appearance4.BackColor = System.Drawing.SystemColors.Window;
            appearance4.BorderColor = System.Drawing.SystemColors.InactiveCaption;
            this.grdSchedule.DisplayLayout.Appearance = appearance4;
            this.grdSchedule.DisplayLayout.BorderStyle = UIElementBorderStyle.Dotted;
            this.grdSchedule.DisplayLayout.CaptionVisible = DefaultableBoolean.False;
            this.grdSchedule.DisplayLayout.ColumnChooserEnabled = DefaultableBoolean.True;
            appearance5.BackColor = System.Drawing.SystemColors.ActiveBorder;
            appearance5.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance5.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance5.BorderColor = System.Drawing.SystemColors.Window;
            this.grdSchedule.DisplayLayout.GroupByBox.Appearance = appearance5;
            appearance7.ForeColor = System.Drawing.SystemColors.GrayText;
            this.grdSchedule.DisplayLayout.GroupByBox.BandLabelAppearance = appearance7;
            this.grdSchedule.DisplayLayout.GroupByBox.BorderStyle = UIElementBorderStyle.Dotted;
            this.grdSchedule.DisplayLayout.GroupByBox.Hidden = true;
            appearance8.BackColor = System.Drawing.SystemColors.ControlLightLight;
            appearance8.BackColor2 = System.Drawing.SystemColors.Control;
            appearance8.BackGradientStyle = Infragistics.Win.GradientStyle.VerticalBump;
            appearance8.ForeColor = System.Drawing.SystemColors.GrayText;
            this.grdSchedule.DisplayLayout.GroupByBox.PromptAppearance = appearance8;
            this.grdSchedule.DisplayLayout.MaxColScrollRegions = 1;
            this.grdSchedule.DisplayLayout.MaxRowScrollRegions = 1;
            this.grdSchedule.DisplayLayout.Override.ActiveAppearancesEnabled = DefaultableBoolean.False;
            appearance9.BackColor = System.Drawing.SystemColors.Window;
            appearance9.ForeColor = System.Drawing.SystemColors.ControlText;
            this.grdSchedule.DisplayLayout.Override.ActiveCellAppearance = appearance9;
            appearance10.BackColor = System.Drawing.SystemColors.Highlight;
            appearance10.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.grdSchedule.DisplayLayout.Override.ActiveRowAppearance = appearance10;
            this.grdSchedule.DisplayLayout.Override.AllowColMoving = Infragistics.Win.UltraWinGrid.AllowColMoving.NotAllowed;
            this.grdSchedule.DisplayLayout.Override.AllowColSwapping = Infragistics.Win.UltraWinGrid.AllowColSwapping.NotAllowed;
            this.grdSchedule.DisplayLayout.Override.AllowDelete = DefaultableBoolean.False;
            // Users cannot type into cells. Values change only through Set and Clear, which act on
            // whatever is selected.
            this.grdSchedule.DisplayLayout.Override.AllowUpdate = DefaultableBoolean.False;
            this.grdSchedule.DisplayLayout.Override.BorderStyleCell = UIElementBorderStyle.Solid;
            this.grdSchedule.DisplayLayout.Override.BorderStyleRow = UIElementBorderStyle.Solid;
            appearance11.BackColor = System.Drawing.SystemColors.Window;
            this.grdSchedule.DisplayLayout.Override.CardAreaAppearance = appearance11;
            appearance12.BorderColor = System.Drawing.Color.Silver;
            appearance12.TextTrimming = Infragistics.Win.TextTrimming.EllipsisWord;
            this.grdSchedule.DisplayLayout.Override.CellAppearance = appearance12;
            // Clicking a cell selects it, which fills Selected.Cells for Set and Clear.
            this.grdSchedule.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.CellSelect;
            this.grdSchedule.DisplayLayout.Override.CellPadding = 0;
            appearance13.BackColor = System.Drawing.SystemColors.Control;
            appearance13.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance13.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance13.BackGradientStyle = Infragistics.Win.GradientStyle.VerticalBump;
            appearance13.BorderColor = System.Drawing.SystemColors.Window;
            this.grdSchedule.DisplayLayout.Override.GroupByRowAppearance = appearance13;
            appearance14.TextHAlignAsString = "Left";
            this.grdSchedule.DisplayLayout.Override.HeaderAppearance = appearance14;
            // Clicking a header selects the whole column, which fills Selected.Columns. Set and
            // Clear then apply to every row of that column.
            this.grdSchedule.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.Select;
            this.grdSchedule.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            appearance15.BackColor = System.Drawing.SystemColors.Window;
            appearance15.BorderColor = System.Drawing.Color.Silver;
            this.grdSchedule.DisplayLayout.Override.RowAppearance = appearance15;
            this.grdSchedule.DisplayLayout.Override.RowSelectors = DefaultableBoolean.False;
            // Whole-row selection is off, so a selection is made of cells or columns only.
            this.grdSchedule.DisplayLayout.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.None;
            appearance16.BackColor = System.Drawing.SystemColors.ControlLight;
            this.grdSchedule.DisplayLayout.Override.TemplateAddRowAppearance = appearance16;
            this.grdSchedule.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            this.grdSchedule.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this.grdSchedule.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            this.grdSchedule.Location = new System.Drawing.Point(3, 52);
            this.grdSchedule.Name = "grdSchedule";
            this.grdSchedule.Size = new System.Drawing.Size(734, 176);
            this.grdSchedule.TabIndex = 59;
            // Runs each time DataSource is replaced in InitialiseGrid, so captions and widths are
            // applied again after every rebuild.
            this.grdSchedule.InitializeLayout += new Infragistics.Win.UltraWinGrid.InitializeLayoutEventHandler(this.grdSchedule_InitializeLayout);
            // 
            // cmbIncrement
            // 
            ValueList valueListTemp = new ValueList();
            // The items go in the order 15 minutes, 30 minutes, 1 hour. Index 0, 1 and 2 are what
            // cmbIncrement_SelectionChanged turns into 15, 30 and 60, and what the Increment
            // property casts to and from the enum.
            valueListTemp.ValueListItems.AddRange(new ValueListItem[]{
                                                                        new ValueListItem(ScheduleIncrement.Minutes15,AppResource.CMB_15_MIN), 
                                                                        new ValueListItem(ScheduleIncrement.Minutes30,AppResource.CMB_30_MIN), 
                                                                        new ValueListItem(ScheduleIncrement.Hours1,AppResource.CMB_1_HOUR)});
            this.cmbIncrement.DropDownStyle = Infragistics.Win.DropDownStyle.DropDown;
            this.cmbIncrement.Location = new System.Drawing.Point(382, 20);
            this.cmbIncrement.Name = "cmbIncrement";
            this.cmbIncrement.Size = new System.Drawing.Size(160, 21);
            this.cmbIncrement.TabIndex = 60;
            this.cmbIncrement.ValueList = valueListTemp;
            // Every selection change rebuilds the grid. Any ticks not yet saved into Segments are
            // dropped, and the grid is redrawn from the current segments.
            this.cmbIncrement.SelectionChanged += new System.EventHandler(this.cmbIncrement_SelectionChanged);
            // 
            // ScheduleDetailForm
            // 
            this._form.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this._form.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this._form.ClientSize = new System.Drawing.Size(756, 421);
            this._form.Icon = MELDADEX.Central.Manager.WinUI.Properties.Resources.ScheduleIcon;
            this._form.Name = "frmEventSchedule";
            this._form.RightToLeftLayout = true;
            this._form.Text = AppResource.FRM_NAME_SCHEDULE;
            // The data load is deferred to Load because it is async and needs the controls built
            // above.
            this._form.Load += this.OnFormLoadAsync;
            this._form.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;

            ((ISupportInitialize)(this.txtDescription)).EndInit();
            ((ISupportInitialize)(this.grdSchedule)).EndInit();
            ((ISupportInitialize)(this.cmbIncrement)).EndInit();

            ((ISupportInitialize)(this.ultraTC)).EndInit();
            this.ultraTabPageControl2.ResumeLayout(false);
            this.ultraTabPageControl2.PerformLayout();
            ultraTC.ResumeLayout(false);
            ultraTC.PerformLayout();
            this._form.ResumeLayout(false);
        }

        /// <summary>
        /// The controller is initialised first and fills this view model, which in turn may draw
        /// the grid through the Segments setter. Store groups are loaded only after that, for the
        /// record whose ID is in the context.
        /// </summary>
        private async void OnFormLoadAsync(object sender, EventArgs e)
        {
            await this._controller.InitializeAsync(this, this._context);

            // This call relies on _context having been set, so SetContext must come before the
            // form is shown.
            await this._cardViewManager.InitialiseStoreGroupsAsync(this._controller, this._context.ID, null, "ID", null);
        }

        /// <summary>
        /// Routes ribbon clicks by tool key; any key not listed falls through to default and is
        /// ignored. The three save keys share one pattern: rebuild Segments from the grid, attempt
        /// the save, and on an error message refresh the save buttons, show the message and stop.
        /// They differ only in what they do after a successful save.
        /// </summary>
        private async void OnToolBarToolClick(object sender, ToolClickEventArgs e)
        {
            var key = e.Tool.Key;

            switch (key)
            {
                case "SET":
                    // The click handlers ignore their arguments, so passing nulls is enough to
                    // reuse them from the ribbon.
                    this.cmdSet_Click(null, null);
                    break;

                case "CLR":
                    this.cmdClear_Click(null, null);
                    break;
                // Save and close: on success the form closes.
                case "SAVE1":
                    {
                        // Rebuilds Segments from the grid's ticked cells before the save is
                        // awaited. Without it, the controller would still see the segments it
                        // loaded or last assigned.
                        this.CreateSegments();

                        var saveError = await this._controller.TrySaveOrGetErrorMessageAsync();

                        if (saveError != null)
                        {
                            // On failure the save buttons are refreshed; the second argument is
                            // null here and true in SAVE2.
                            _cardViewManager.changeTracking.RefreshSaveButtons(null, null);
                            MessageBox.Show(saveError, CentralResource.LBL_CENTRAL_OPR_MANAGER, MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return;
                        }
                        _form.Close();
                    }
                    break;

                // Save and new: on success the change cache is cleared, the context ID is set to
                // 0, and the controller is initialised again, so the form moves on to a new
                // record.
                case "SAVE2":
                    {
                        this.CreateSegments();

                        var saveError = await this._controller.TrySaveOrGetErrorMessageAsync();

                        if (saveError != null)
                        {
                            _cardViewManager.changeTracking.RefreshSaveButtons(null, true);
                            MessageBox.Show(saveError, CentralResource.LBL_CENTRAL_OPR_MANAGER, MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return;
                        }

                        // The cache is cleared before reinitialising, so the values that were just
                        // saved do not count as pending changes.
                        this._cardViewManager.changeTracking.ResetCache();
                        this._context.ID = 0;
                        await this._controller.InitializeAsync(this, this._context);
                    }
                    break;

                // Save and stay: on success the cache is cleared and the controller reloads the
                // same context ID, so the form shows the record as stored.
                case "SAVE3":
                    {
                        this.CreateSegments();

                        var saveError = await this._controller.TrySaveOrGetErrorMessageAsync();

                        if (saveError != null)
                        {
                            _cardViewManager.changeTracking.RefreshSaveButtons(null, null);
                            MessageBox.Show(saveError, CentralResource.LBL_CENTRAL_OPR_MANAGER, MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return;
                        }

                        this._cardViewManager.changeTracking.ResetCache();
                        await this._controller.InitializeAsync(this, this._context);
                    }
                    break;

                // Refresh and the four navigation keys are handed straight to the controller,
                // which loads the data and fills the view through this view model.
                case "Refresh":
                    await this._controller.RefreshDataAsync();
                    break;

                case "PREV":
                    await this._controller.PrevAsync();
                    break;

                case "NEXT":
                    await this._controller.NextAsync();
                    break;

                case "FIRST":
                    await this._controller.FirstAsync();
                    break;

                case "LAST":
                    await this._controller.LastAsync();
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Ticks every selected cell and every cell of each selected column. The "Time" column is
        /// skipped in both passes so the slot labels stay untouched. Nothing else is recorded here;
        /// the ticks only reach Segments when CreateSegments runs before a save.
        /// </summary>
        private void cmdSet_Click(object sender, EventArgs e)
        {
            foreach (UltraGridCell cell in grdSchedule.Selected.Cells)
            {
                if (cell.Column.Key != "Time")
                {
                    cell.Value = true;
                }
            }

            // Columns chosen by clicking a header appear in Selected.Columns rather than
            // Selected.Cells, so they need their own pass over all rows.
            foreach (Infragistics.Win.UltraWinGrid.ColumnHeader column in grdSchedule.Selected.Columns)
            {
                if (column.Column.Key != "Time")
                {
                    foreach (UltraGridRow row in grdSchedule.Rows)
                    {
                        // Each row is made active in turn before its cells are set; the loop ends
                        // with the last row active.
                        grdSchedule.ActiveRow = row;
                        foreach (UltraGridCell cell in row.Cells)
                        {
                            if (cell.Column.Key == column.Column.Key)
                            {
                                cell.Value = true;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Maps the selected index to minutes: 0 → 15, 1 → 30, 2 → 60. Any other index, such as -1
        /// when the selection is cleared, leaves intInterval as it was.
        /// </summary>
        private void cmbIncrement_SelectionChanged(object sender, EventArgs e)
        {
            switch (cmbIncrement.SelectedIndex)
            {
                case 0:
                    this.intInterval = 15;
                    break;
                case 1:
                    this.intInterval = 30;
                    break;
                case 2:
                    this.intInterval = 60;
                    break;
            }

            // The grid is rebuilt even when intInterval did not change.
            this.InitialiseGrid();
        }

        /// <summary>
        /// Mirrors cmdSet_Click but sets false. For each cleared cell it also appends a row to
        /// dtResult holding the weekday column index and the slot's start and end times.
        /// </summary>
        private void cmdClear_Click(object sender, EventArgs e)
        {
            // The columns are added only once, so repeated clears keep adding rows to the same
            // table.
            if (dtResult.Columns.Count == 0)
            {
                dtResult.Columns.Add("ID");
                dtResult.Columns.Add("HQID");
                dtResult.Columns.Add("StartDay");
                dtResult.Columns.Add("EndDay");
                dtResult.Columns.Add("StartTime");
                dtResult.Columns.Add("EndTime");
            }

            foreach (UltraGridCell cell in grdSchedule.Selected.Cells)
            {
                if (cell.Column.Key != "Time")
                {
                    cell.Value = false;
                }

                if (cell.Column.Key != "Time")
                {
                    int StartDay = Convert.ToInt32(cell.Column.Index);
                    int EndDay = Convert.ToInt32(cell.Column.Index);

                    // Cell 0 holds the slot label. For "08:00 AM-08:15 AM" the split gives "08:00
                    // AM" and "08:15 AM", and the end time becomes 08:14:59, one second before the
                    // next slot starts. Parsing a time-only string gives a DateTime on the current
                    // date.
                    string[] arrStrSTime = cell.Row.Cells[0].Value.ToString().Split('-');
                    DateTime StartTime = Convert.ToDateTime(arrStrSTime[0]);
                    DateTime ToTime = Convert.ToDateTime(arrStrSTime[1]);
                    DateTime EndTime = ToTime.AddSeconds(-1);

                    // ID and HQID are written as 0. StartDay and EndDay are the same column index,
                    // 1 for Sunday through 7 for Saturday.
                    dtResult.Rows.Add(0, 0, StartDay, EndDay, StartTime, EndTime);
                }
            }

            // As in Set, a selected column header clears that column in every row and records a
            // row for each of its cells.
            foreach (Infragistics.Win.UltraWinGrid.ColumnHeader column in grdSchedule.Selected.Columns)
            {
                if (column.Column.Key != "Time")
                {
                    foreach (UltraGridRow row in grdSchedule.Rows)
                    {
                        foreach (UltraGridCell cell in row.Cells)
                        {
                            if (cell.Column.Key == column.Column.Key)
                            {
                                cell.Value = false;

                                int StartDay = Convert.ToInt32(cell.Column.Index);
                                int EndDay = Convert.ToInt32(cell.Column.Index);

                                string[] arrStrSTime = cell.Row.Cells[0].Value.ToString().Split('-');
                                DateTime StartTime = Convert.ToDateTime(arrStrSTime[0]);
                                DateTime ToTime = Convert.ToDateTime(arrStrSTime[1]);
                                DateTime EndTime = ToTime.AddSeconds(-1);

                                dtResult.Rows.Add(0, 0, StartDay, EndDay, StartTime, EndTime);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Rebuilds the grid from scratch using intInterval and the current segments. Column 0 is
        /// the slot label and columns 1 to 7 are one bool per weekday. The table replaces the
        /// grid's DataSource, so any ticks not yet turned into Segments are lost.
        /// </summary>
        private void InitialiseGrid()
        {
            var startTimeString = "00:00 AM";
            var endTimeString = "23:59 PM";

            // The parsed times carry the current date. Only their time of day matters below, and
            // the loop's end bound is 23:59.
            DateTime startTime = DateTime.ParseExact(startTimeString, "HH:mm tt", CultureInfo.InvariantCulture);
            DateTime endTime = DateTime.ParseExact(endTimeString, "HH:mm tt", CultureInfo.InvariantCulture);

            DataTable dtable = new DataTable();
            dtable.Columns.Add("Time");

            // DayOfWeek enumerates Sunday through Saturday, so Sunday is column 1 and Saturday
            // column 7. Those indices are the day numbers used in segments.
            foreach (DayOfWeek day in Enum.GetValues(typeof(DayOfWeek)))
            {
                dtable.Columns.Add(day.ToString(), typeof(bool));
            }

            // Slots start at 00:00 and run while the start is before 23:59. That gives 96 rows for
            // 15 minutes (the last starting at 23:45), 48 rows for 30 minutes and 24 rows for 60
            // minutes.
            for (DateTime time = startTime; time < endTime; time = time.AddMinutes(this.intInterval))
            {
                // Builds a label like "09:30 AM-10:00 AM" plus seven false day flags. The last
                // 15-minute row reads "11:45 PM-12:00 AM", and CreateSegments later parses this
                // label back.
                var newRow = new object[] { time.ToString("hh:mm tt") + "-" + time.AddMinutes(this.intInterval).ToString("hh:mm tt"), false, false, false, false, false, false, false };

                // Only segments that start exactly on this slot and end no later than its end mark
                // the row. The comparison is on the time of day only, date part ignored. A 30-minute
                // segment in a 15-minute grid ends after the first slot, so it shows in no row. A
                // segment starting at 00:15 shows in no row of a 30-minute grid.
                foreach (var seg in this.segments.Where(o => o.StartTime.TimeOfDay == time.TimeOfDay && o.EndTime.TimeOfDay - o.StartTime.TimeOfDay <= TimeSpan.FromMinutes(this.intInterval)))
                {
                    // Day numbers are clamped to 1 through 7, so a range reaching outside the day
                    // columns only ticks the columns that exist. For StartDay 2 and EndDay 4,
                    // Monday through Wednesday of this slot are ticked.
                    for (int i = Math.Max(seg.StartDay, 1); i <= Math.Min(seg.EndDay, 7); i++)
                    {
                        newRow[i] = true;
                    }
                }
                dtable.Rows.Add(newRow);
            }

            // Setting DataSource triggers grdSchedule_InitializeLayout, which sets captions and
            // widths for the new columns.
            grdSchedule.DataSource = dtable;
        }

        /// <summary>
        /// Gives each known column a localized caption and a width based on a percentage of the
        /// grid width. Integer division rounds down: at width 734, Time gets 20 * 734 / 100 = 146
        /// and each day gets 102. AutoFitStyle ResizeAllColumns then resizes them to fit the grid.
        /// </summary>
        private void grdSchedule_InitializeLayout(object sender, InitializeLayoutEventArgs e)
        {
            e.Layout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ResizeAllColumns;
            foreach (var column in e.Layout.Bands[0].Columns)
            {
                switch (column.Key)
                {
                    case "Time":
                        column.Width = 20 * grdSchedule.Width / 100;
                        column.Header.Caption = AppResource.COL_TIME;
                        break;
                    case "Sunday":
                        column.Width = 14 * this.grdSchedule.Width / 100;
                        column.Header.Caption = AppResource.COL_SUNDAY;
                        break;
                    case "Monday":
                        column.Width = 14 * this.grdSchedule.Width / 100;
                        column.Header.Caption = AppResource.COL_MONDAY;
                        break;
                    case "Tuesday":
                        column.Width = 14 * this.grdSchedule.Width / 100;
                        column.Header.Caption = AppResource.COL_TUESDAY;
                        break;
                    case "Wednesday":
                        column.Width = 14 * this.grdSchedule.Width / 100;
                        column.Header.Caption = AppResource.COL_WEDNESDAY;
                        break;
                    case "Thursday":
                        column.Width = 14 * this.grdSchedule.Width / 100;
                        column.Header.Caption = AppResource.COL_THURSDAY;
                        break;
                    case "Friday":
                        column.Width = 14 * this.grdSchedule.Width / 100;
                        column.Header.Caption = AppResource.COL_FRIDAY;
                        break;
                    case "Saturday":
                        column.Width = 14 * this.grdSchedule.Width / 100;
                        column.Header.Caption = AppResource.COL_SAT;
                        break;
                    // Any column whose key is not Time or a weekday name is hidden.
                    default:
                        column.Hidden = true;
                        break;
                }
            }
        }

        /// <summary>
        /// Turns the grid back into segments: one segment per ticked cell, each covering a single
        /// day and a single slot, with no merging of neighbouring cells or days. The result
        /// replaces the segments field directly, bypassing the Segments setter, so the grid is not
        /// redrawn. The save handlers call this just before saving.
        /// </summary>
        private void CreateSegments()
        {
            List<ScheduleSegmentModel> segments = new List<ScheduleSegmentModel>();

            foreach (UltraGridRow row in grdSchedule.Rows)
            {
                foreach (UltraGridCell cell in row.Cells)
                {
                    // Column index 0 is the Time label and is skipped. The index of any other
                    // column becomes the day number, 1 for Sunday through 7 for Saturday.
                    if (cell.Column.Index != 0 && Convert.ToBoolean(cell.Value))
                    {

                        // Recovers the slot times from the row label. Both halves parse onto the
                        // current date, so the last slot "11:45 PM-12:00 AM" would end before it
                        // starts.
                        string[] timeRange = cell.Row.Cells[0].Value.ToString().Split('-');
                        DateTime endTime = Convert.ToDateTime(timeRange[1]);
                        DateTime startTime = Convert.ToDateTime(timeRange[0]);
                        // In that case the end is moved to the next day. The end minus one second
                        // is then 23:59:59 on the start's date instead of the day before, so
                        // EndTime stays after StartTime.
                        if (endTime <= startTime)
                        {
                            endTime = endTime.AddDays(1);
                        }

                        // The end is one second before the next slot, so the duration is the
                        // interval minus one second. That fits the duration test in
                        // InitialiseGrid, so a saved segment ticks the same cell again when the
                        // grid is redrawn.
                        var segment = new ScheduleSegmentModel
                        {
                            StartDay = Convert.ToInt32(cell.Column.Index),
                            EndDay = Convert.ToInt32(cell.Column.Index),
                            StartTime = startTime,
                            EndTime = endTime.AddSeconds(-1)
                        };

                        segments.Add(segment);
                    }
                }
            }
            // An empty grid yields an empty list, not null.
            this.segments = segments;
        }
    }
}
