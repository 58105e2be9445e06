/*
 * Builds and runs a dialog for editing custom field captions. The dialog has three grids on tabs,
 * one each for customers, suppliers and items. Initialize builds the controls in code on the
 * supplied form and reuses the toolbar owned by the shared card view manager. The form's Load
 * handler styles the grids and hooks their layout handler, then asks the controller to load data.
 * The controller reads and replaces each grid's data through the view-model interface's DataSet
 * properties. Toolbar clicks push pending grid edits into the data, then ask the controller to
 * save; the result decides whether the dialog closes, reloads or shows an error. The required call
 * order is constructor, Initialize and SetContext, all before the form loads.
 */
using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinTabControl;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win.UltraWinToolTip;
using MELDADEX.APP.Resources;
using MELDADEX.Central.Manager.UiControllers;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Manager.WinBase;
using MELDADEX.Central.Manager.WinUI.Forms;
using MELDADEX.Central.Manager.WinUI.Properties;
using MELDADEX.Central.Models.Item;
using MELDADEX.Framework.Logger;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace MELDADEX.Central.Manager.WinUI.ViewManagers
{
    /// <summary>
    /// Serves as both the form's view manager and the view model the controller talks to, so the
    /// controller never touches the Infragistics controls directly.
    /// </summary>
    public class CustomFieldsViewManager : IViewManager<frmCustomFields>, ICustomFieldsDetailViewModel
    {
        /// <summary>
        /// Assigned in Initialize; every other member assumes Initialize has already run.
        /// </summary>
        private frmCustomFields _form;
        /// <summary>
        /// Stays null until SetContext is called; whatever it holds when the form loads is handed
        /// to the controller.
        /// </summary>
        private PopUpDetailContext _context;
        private readonly CustomFieldsDetailController _controller;
        private readonly BaseCardViewManager _cardViewManager;
        private UltraGrid gridText;
        private UltraToolTipManager ultraToolTipManager1;
        private UltraLabel ultraLabel1;
        private UltraTabControl ultraTabControl1;
        private UltraTabSharedControlsPage ultraTabSharedControlsPage1;
        private UltraTabPageControl ultraTabPageControl1;
        private UltraTabPageControl ultraTabPageControl2;
        private UltraGrid gridSupplier;
        private BindingSource recSourceSupplier;
        private UltraTabPageControl ultraTabPageControl3;
        private UltraGrid grdItem;
        private BindingSource recSourceItem;
        private UltraPanel pnlCard;
        /// <summary>
        /// Initial data source of gridText, until the controller assigns a DataSet through the
        /// _Customer setter.
        /// </summary>
        private BindingSource recSource;

        /// <summary>
        /// Both accessors of Style and Caption throw NotSupportedException, so this view holds
        /// neither value; any caller reaching them through the interface gets that exception.
        /// </summary>
        int ICustomFieldsDetailViewModel.Style {
            get { throw new NotSupportedException(); }
            set { throw new NotSupportedException(); }
        }

        string ICustomFieldsDetailViewModel.Caption {
            get { throw new NotSupportedException(); }
            set { throw new NotSupportedException(); }
        }

        /// <summary>
        /// Backs the item data with grdItem's DataSource; the getter's explicit cast only succeeds
        /// after a DataSet has been assigned here, because Initialize first binds the grid to
        /// recSourceItem.
        /// </summary>
        DataSet ICustomFieldsDetailViewModel._Item {
            get {
                return (DataSet)grdItem.DataSource;
            }

            set {
                grdItem.DataSource = value;
            }
        }

        /// <summary>
        /// Same pattern for suppliers on gridSupplier; reading before the setter has run fails the
        /// cast against recSourceSupplier.
        /// </summary>
        DataSet ICustomFieldsDetailViewModel._Supplier {
            get {
                return (DataSet)gridSupplier.DataSource;
            }

            set {
                gridSupplier.DataSource = value;
            }
        }

        /// <summary>
        /// Customer data lives in gridText, the grid on the TABCUST tab; before the setter runs,
        /// its DataSource is recSource and the cast fails.
        /// </summary>
        DataSet ICustomFieldsDetailViewModel._Customer {
            get {
                return (DataSet)gridText.DataSource;
            }

            set {
                gridText.DataSource = value;
            }
        }

        /// <summary>
        /// Only stores collaborators; no control exists until Initialize runs.
        /// </summary>
        public CustomFieldsViewManager(BaseCardViewManager cardViewManager, CustomFieldsDetailController controller)
        {
            _cardViewManager = cardViewManager;
            _controller = controller;
        }

        /// <summary>
        /// Creates and lays out all controls in code on the given form. The card view manager is
        /// initialized first because its toolbar is configured and extended below. Components
        /// created with the container are added to it, so they are disposed along with it.
        /// </summary>
        public void Initialize(frmCustomFields form, IContainer container)
        {
            _form = form;

            _cardViewManager.Initialize(form, container);
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(frmCustomFields));
            var appearance1 = new Infragistics.Win.Appearance();
            var appearance3 = new Infragistics.Win.Appearance();
            var tab1 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            var tab2 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            var tab3 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            ultraTabPageControl1 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            gridText = new Infragistics.Win.UltraWinGrid.UltraGrid();
            ultraTabPageControl2 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            gridSupplier = new Infragistics.Win.UltraWinGrid.UltraGrid();
            recSourceSupplier = new BindingSource(container);
            ultraTabPageControl3 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            grdItem = new Infragistics.Win.UltraWinGrid.UltraGrid();
            recSourceItem = new BindingSource(container);
            ultraToolTipManager1 = new Infragistics.Win.UltraWinToolTip.UltraToolTipManager(container);
            ultraLabel1 = new Infragistics.Win.Misc.UltraLabel();
            ultraTabControl1 = new Infragistics.Win.UltraWinTabControl.UltraTabControl();
            ultraTabSharedControlsPage1 = new Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage();
            pnlCard = new Infragistics.Win.Misc.UltraPanel();
            recSource = new BindingSource();
            // Layout is suspended and ISupportInitialize.BeginInit called before any property is
            // set, so each control applies its settings once at the matching EndInit and
            // ResumeLayout at the end of the method, not after each assignment.
            pnlCard.ClientArea.SuspendLayout();
            pnlCard.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(_cardViewManager.ToolBar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(recSource)).BeginInit();
            ultraTabPageControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridText)).BeginInit();
            this.ultraTabPageControl2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridSupplier)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.recSourceSupplier)).BeginInit();
            this.ultraTabPageControl3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.recSourceItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraTabControl1)).BeginInit();
            this.ultraTabControl1.SuspendLayout();
            this.ultraTabSharedControlsPage1.SuspendLayout();
            _form.SuspendLayout();
            //
            // toolBar
            //
            this._cardViewManager.ToolBar.MenuSettings.ForceSerialization = true;
            appearance1.Image = "SelneRia_Large 32.ico";
            this._cardViewManager.ToolBar.Ribbon.ApplicationMenu2010.ContentArea.Settings.Appearance = appearance1;
            appearance3.Image = "SelneRia_Large 32.ico";
            this._cardViewManager.ToolBar.Ribbon.ApplicationMenu2010.HeaderAppearance = appearance3;
            this._cardViewManager.ToolBar.Ribbon.Visible = true;
            this._cardViewManager.ToolBar.ToolbarSettings.ForceSerialization = true;
            // All toolbar tool clicks, including the save variants, are routed to
            // OnToolBarToolClick.
            this._cardViewManager.ToolBar.ToolClick += new Infragistics.Win.UltraWinToolbars.ToolClickEventHandler(OnToolBarToolClick);
            //
            // pnlCard
            //
            pnlCard.ClientArea.Controls.Add(ultraTabControl1);
            pnlCard.Size = new System.Drawing.Size(541, 341);
            // Fill docking overrides the fixed size and location set around it; the panel takes
            // whatever space the form leaves.
            pnlCard.Dock = System.Windows.Forms.DockStyle.Fill;
            pnlCard.Location = new System.Drawing.Point(0, 0);
            //
            // ultraTabPageControl1
            //
            ultraTabPageControl1.Controls.Add(gridText);
            ultraTabPageControl1.Location = new System.Drawing.Point(1, 23);
            ultraTabPageControl1.Name = "ultraTabPageControl1";
            ultraTabPageControl1.Size = new System.Drawing.Size(541, 317);
            // gridText is bound to recSource here and later rebound when the controller assigns a
            // DataSet through _Customer.
            gridText.DataSource = this.recSource;
            gridText.Dock = System.Windows.Forms.DockStyle.Fill;
            gridText.Location = new System.Drawing.Point(0, 0);
            gridText.Name = "gridText";
            gridText.Size = new System.Drawing.Size(541, 317);
            gridText.TabIndex = 0;
            // With OnUpdate, cell edits stay in the grid until UpdateData is called. That is why
            // CommitGridEdits runs before every save, or the last edits would not reach the
            // DataSet.
            gridText.UpdateMode = Infragistics.Win.UltraWinGrid.UpdateMode.OnUpdate;
            gridText.AfterCellUpdate += new Infragistics.Win.UltraWinGrid.CellEventHandler(this.gridText_AfterCellUpdate);
            //
            // ultraTabPageControl2
            //
            this.ultraTabPageControl2.Controls.Add(this.gridSupplier);
            // Pages for tabs not currently shown are placed far off-screen; the tab control moves
            // the selected page into view.
            this.ultraTabPageControl2.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabPageControl2.Name = "ultraTabPageControl2";
            this.ultraTabPageControl2.Size = new System.Drawing.Size(541, 317);
            this.gridSupplier.DataSource = this.recSourceSupplier;
            this.gridSupplier.Dock = DockStyle.Fill;
            this.gridSupplier.Location = new System.Drawing.Point(0, 0);
            this.gridSupplier.Name = "gridSupplier";
            this.gridSupplier.Size = new System.Drawing.Size(541, 317);
            this.gridSupplier.TabIndex = 2;
            // Same deferred-commit mode as gridText, so supplier edits also rely on
            // CommitGridEdits.
            this.gridSupplier.UpdateMode = Infragistics.Win.UltraWinGrid.UpdateMode.OnUpdate;
            this.gridSupplier.AfterCellUpdate += new Infragistics.Win.UltraWinGrid.CellEventHandler(this.gridSupplier_AfterCellUpdate);
            //
            // ultraTabPageControl3
            //
            this.ultraTabPageControl3.Controls.Add(this.grdItem);
            this.ultraTabPageControl3.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabPageControl3.Name = "ultraTabPageControl3";
            this.ultraTabPageControl3.Size = new System.Drawing.Size(541, 317);
            this.grdItem.DataSource = this.recSourceItem;
            this.grdItem.Dock = DockStyle.Fill;
            this.grdItem.Location = new System.Drawing.Point(0, 0);
            this.grdItem.Name = "grdItem";
            this.grdItem.Size = new System.Drawing.Size(541, 317);
            this.grdItem.TabIndex = 2;
            // Item edits likewise wait for UpdateData.
            this.grdItem.UpdateMode = Infragistics.Win.UltraWinGrid.UpdateMode.OnUpdate;
            this.grdItem.AfterCellUpdate += new Infragistics.Win.UltraWinGrid.CellEventHandler(this.grdItem_AfterCellUpdate);
            //
            // ultraToolTipManager1
            //
            this.ultraToolTipManager1.ContainingControl = _form;
            //
            // ultraLabel1
            //
            this.ultraLabel1.AutoSize = true;
            this.ultraLabel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.ultraLabel1.Location = new System.Drawing.Point(0, 317);
            this.ultraLabel1.Name = "ultraLabel1";
            // The height starts at zero; with AutoSize the label grows once the tab-change handler
            // gives it text.
            this.ultraLabel1.Size = new System.Drawing.Size(541, 0);
            this.ultraLabel1.TabIndex = 1;
            //
            // ultraTabControl1
            //
            this.ultraTabControl1.Controls.Add(this.ultraTabSharedControlsPage1);
            this.ultraTabControl1.Controls.Add(this.ultraTabPageControl1);
            this.ultraTabControl1.Controls.Add(this.ultraTabPageControl2);
            this.ultraTabControl1.Controls.Add(this.ultraTabPageControl3);
            this.ultraTabControl1.Location = new System.Drawing.Point(3, 3);
            this.ultraTabControl1.Name = "ultraTabControl1";
            // Registering the label as a shared control keeps the single caption label visible
            // under whichever tab is selected.
            this.ultraTabControl1.SharedControls.AddRange(new System.Windows.Forms.Control[] {
                          this.ultraLabel1});
            this.ultraTabControl1.SharedControlsPage = this.ultraTabSharedControlsPage1;
            this.ultraTabControl1.Size = new System.Drawing.Size(545, 343);
            this.ultraTabControl1.TabIndex = 1;
            //
            // tab1
            //
            tab1.Key = "TABCUST";
            tab1.TabPage = this.ultraTabPageControl1;
            tab1.Text = AppResource.LBL_CUSTOMER;
            //
            // tab2
            //
            tab2.Key = "TABSUP";
            tab2.TabPage = this.ultraTabPageControl2;
            tab2.Text = AppResource.LBL_SUPPLIER;
            //
            // tab3
            //
            tab3.Key = "TABITEM";
            tab3.TabPage = this.ultraTabPageControl3;
            tab3.Text = AppResource.LBL_ITEM;
            this.ultraTabControl1.Tabs.AddRange(new Infragistics.Win.UltraWinTabControl.UltraTab[]
            {
                tab1,
                tab2,
                tab3
            });
            // Keeps the shared label's text in step with the selected tab.
            this.ultraTabControl1.SelectedTabChanged += new Infragistics.Win.UltraWinTabControl.SelectedTabChangedEventHandler(this.ultraTabControl1_SelectedTabChanged);
            //
            // ultraTabSharedControlsPage1
            //
            this.ultraTabSharedControlsPage1.Controls.Add(this.ultraLabel1);
            this.ultraTabSharedControlsPage1.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabSharedControlsPage1.Name = "ultraTabSharedControlsPage1";
            this.ultraTabSharedControlsPage1.Size = new System.Drawing.Size(541, 317);
            //
            // _form
            //
            _form.AutoScaleDimensions = new SizeF(6F, 13F);
            _form.ClientSize = new Size(565, 510);
            _form.FormBorderStyle = FormBorderStyle.FixedSingle;
            _form.Controls.Add(this.pnlCard);
            _form.Icon = Resources.CustomFieldsICO;
            _form.Name = "frmCustomFields";
            _form.ShowInTaskbar = false;
            // Child index 0 puts the panel at the front of the z-order, which WinForms docks last,
            // so its Fill occupies only the space left by other docked controls on the form.
            _form.Controls.SetChildIndex(this.pnlCard, 0);
            _form.StartPosition = FormStartPosition.CenterParent;
            // Data loading is deferred to the Load event, after Initialize and SetContext have
            // both had a chance to run.
            _form.Load += new EventHandler(OnFormLoadAsync);

            // Layout is resumed without an immediate pass and then forced once with PerformLayout,
            // after all child properties are final.
            pnlCard.ResumeLayout(false);
            pnlCard.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(_cardViewManager.ToolBar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.recSource)).EndInit();
            ultraTabPageControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridText)).EndInit();
            this.ultraTabPageControl2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridSupplier)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.recSourceSupplier)).EndInit();
            this.ultraTabPageControl3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grdItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.recSourceItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraTabControl1)).EndInit();
            this.ultraTabControl1.ResumeLayout(false);
            this.ultraTabSharedControlsPage1.ResumeLayout(false);
            this.ultraTabSharedControlsPage1.PerformLayout();

            _form.ResumeLayout(false);
        }

        /// <summary>
        /// Returns the same instance so the call can be chained; the context is read only when the
        /// form loads or a save reloads data.
        /// </summary>
        public CustomFieldsViewManager SetContext(PopUpDetailContext context)
        {
            _context = context;
            return this;
        }

        /// <summary>
        /// Grid styling and the InitializeLayout subscription must come before the controller loads
        /// data. Assigning a DataSet through the interface setters is what raises InitializeLayout,
        /// and a handler added afterwards would miss that first layout. All three grids share one
        /// layout handler, so they show the same two columns.
        /// </summary>
        private async void OnFormLoadAsync(object sender, EventArgs e)
        {
            InitGrid(gridText, true);
            gridText.InitializeLayout += new Infragistics.Win.UltraWinGrid.InitializeLayoutEventHandler(gridText_InitializeLayout);

            InitGrid(gridSupplier, true);
            gridSupplier.InitializeLayout += new Infragistics.Win.UltraWinGrid.InitializeLayoutEventHandler(gridText_InitializeLayout);

            InitGrid(grdItem, true);
            grdItem.InitializeLayout += new Infragistics.Win.UltraWinGrid.InitializeLayoutEventHandler(gridText_InitializeLayout);

            // The controller receives this instance as its view model and the stored context, and
            // fills the grids through the DataSet setters.
            await _controller.InitializeAsync(this, _context);

            _form.Text = AppResource.FRM_CUSTOMFIELD;
            // SAVE2 is hidden after every load; its branch in OnToolBarToolClick runs only if
            // something makes the tool visible again.
            _cardViewManager.ToolBar.Tools["SAVE2"].SharedProps.Visible = false;
        }

        /// <summary>
        /// Applies a fixed visual style to any UltraGrid. The edit flag decides only the active
        /// cell and row look: when false, the active cell stays window-coloured and the active row
        /// uses the highlight colours; when true, those appearances are left at the grid's
        /// defaults. A null grid raises ArgumentException before any change is made.
        /// </summary>
        public static void InitGrid(Infragistics.Win.UltraWinGrid.UltraGrid g, bool edit)
        {
            if (g == null)
            {
                throw new System.ArgumentException("grid");
            }
            // BeginInit and EndInit bracket all settings so the grid applies them in one batch.
            g.BeginInit();

            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            appearance1.BackColor = System.Drawing.SystemColors.Window;
            appearance1.BorderColor = System.Drawing.SystemColors.InactiveCaption;
            g.DisplayLayout.Appearance = appearance1;

            // Each layout element gets a new Appearance object; reusing one instance would make
            // later colour changes show up in every element already assigned it.
            appearance1 = new Infragistics.Win.Appearance();
            appearance1.BackColor = System.Drawing.SystemColors.ActiveBorder;
            appearance1.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance1.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance1.BorderColor = System.Drawing.SystemColors.Window;
            g.DisplayLayout.GroupByBox.Appearance = appearance1;

            appearance1 = new Infragistics.Win.Appearance();
            appearance1.ForeColor = System.Drawing.SystemColors.GrayText;
            g.DisplayLayout.GroupByBox.BandLabelAppearance = appearance1;

            appearance1 = new Infragistics.Win.Appearance();
            appearance1.BackColor = System.Drawing.SystemColors.ControlLightLight;
            appearance1.BackColor2 = System.Drawing.SystemColors.Control;
            appearance1.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance1.ForeColor = System.Drawing.SystemColors.GrayText;
            g.DisplayLayout.GroupByBox.PromptAppearance = appearance1;
            if (!edit)
            {
                appearance1 = new Infragistics.Win.Appearance();
                appearance1.BackColor = System.Drawing.SystemColors.Window;
                appearance1.ForeColor = System.Drawing.SystemColors.ControlText;
                g.DisplayLayout.Override.ActiveCellAppearance = appearance1;

                appearance1 = new Infragistics.Win.Appearance();
                appearance1.BackColor = System.Drawing.SystemColors.Highlight;
                appearance1.ForeColor = System.Drawing.SystemColors.HighlightText;
                g.DisplayLayout.Override.ActiveRowAppearance = appearance1;
            }
            appearance1 = new Infragistics.Win.Appearance();
            appearance1.BackColor = System.Drawing.SystemColors.Window;
            g.DisplayLayout.Override.CardAreaAppearance = appearance1;

            appearance1 = new Infragistics.Win.Appearance();
            appearance1.BorderColor = System.Drawing.Color.Silver;
            appearance1.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            g.DisplayLayout.Override.CellAppearance = appearance1;

            appearance1 = new Infragistics.Win.Appearance();
            appearance1.BackColor = System.Drawing.SystemColors.Control;
            appearance1.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance1.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance1.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance1.BorderColor = System.Drawing.SystemColors.Window;
            g.DisplayLayout.Override.GroupByRowAppearance = appearance1;

            appearance1 = new Infragistics.Win.Appearance();
            appearance1.BackColor = System.Drawing.SystemColors.Window;
            appearance1.BorderColor = System.Drawing.Color.Silver;
            g.DisplayLayout.Override.RowAppearance = appearance1;

            appearance1 = new Infragistics.Win.Appearance();
            appearance1.BackColor = System.Drawing.SystemColors.ControlLight;
            g.DisplayLayout.Override.TemplateAddRowAppearance = appearance1;

            g.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            g.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            g.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            // One column and one row scroll region means the grid cannot be split into panes.
            g.DisplayLayout.MaxColScrollRegions = 1;
            g.DisplayLayout.MaxRowScrollRegions = 1;
            g.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
            g.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
            g.DisplayLayout.Override.CellPadding = 0;
            g.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            // Clicking a header sorts by that column alone, replacing any earlier sort.
            g.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortSingle;
            g.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            g.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            // The group-by view style is enabled here, but gridText_InitializeLayout hides the
            // group-by box for these three grids.
            g.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;

            // Multi-cell selection can be copied together with column headers.
            g.DisplayLayout.Override.AllowMultiCellOperations = Infragistics.Win.UltraWinGrid.AllowMultiCellOperation.CopyWithHeaders;
            g.DisplayLayout.Override.WrapHeaderText = Infragistics.Win.DefaultableBoolean.True;
            g.EndInit();
        }

        /// <summary>
        /// Handles InitializeLayout for all three grids. It forbids adding and deleting rows, hides
        /// every column of the first band, then shows only Name and Caption. Band 0 must contain
        /// both columns. Any exception raised during this setup is handed to Dialog.HandleError
        /// instead of escaping the grid event.
        /// </summary>
        private void gridText_InitializeLayout(object sender, Infragistics.Win.UltraWinGrid.InitializeLayoutEventArgs e)
        {
            try
            {
                e.Layout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
                e.Layout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.True;
                e.Layout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
                e.Layout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.No;
                e.Layout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ResizeAllColumns;
                e.Layout.GroupByBox.Hidden = true;

                // Every column starts hidden, so any column not re-shown below stays invisible,
                // whatever the DataSet contains.
                foreach (var item in e.Layout.Bands[0].Columns)
                {
                    item.Hidden = true;
                }

                var band = e.Layout.Bands[0];
                var c = band.Columns["Name"];
                c.Header.Caption = AppResource.FRM_SELECT_NAME;
                c.Header.VisiblePosition = 0;
                c.Hidden = false;
                c.Width = 200;
                // Name is display-only and tinted lavender, marking it as a fixed key beside the
                // editable caption.
                c.CellActivation = Activation.NoEdit;
                c.CellAppearance.BackColor = System.Drawing.Color.Lavender;

                c = band.Columns["Caption"];
                c.Header.Caption = AppResource.LBL_CAPTION;
                c.Header.VisiblePosition = 1;
                c.Hidden = false;
                c.Width = 200;
                // A cleared caption cell is stored as an empty string instead of a null value, and
                // input is capped at 50 characters.
                c.Nullable = Infragistics.Win.UltraWinGrid.Nullable.EmptyString;
                c.MaxLength = 50;
            }
            catch (Exception ex)
            {
                Dialog.HandleError(this, ex);
            }
        }

        /// <summary>
        /// Dispatches toolbar tools by key. Each save variant first commits grid edits, then asks
        /// the controller to save. A non-null result is an error message: the save buttons are
        /// refreshed, the message is shown and the dialog stays as it is. A null result means
        /// success, and the three variants differ only in what happens next.
        /// </summary>
        private async void OnToolBarToolClick(object sender, ToolClickEventArgs e)
        {
            string msg;
            switch (e.Tool.Key)
            {
                case "SAVE1":
                    CommitGridEdits();
                    // SAVE1 success closes the dialog; failure leaves it open with the user's
                    // edits still in the grids.
                    if ((msg = await _controller.TrySaveOrGetErrorMessageAsync()) != null)
                    {
                        _cardViewManager.changeTracking.RefreshSaveButtons();
                        MessageBox.Show(msg, CentralResource.LBL_CENTRAL_OPR_MANAGER, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        break;
                    }
                    _form.Close();
                    break;
                case "SAVE2":
                    CommitGridEdits();
                    if ((msg = await _controller.TrySaveOrGetErrorMessageAsync()) != null)
                    {
                        // This failure path passes explicit arguments to RefreshSaveButtons,
                        // unlike the SAVE1 and SAVE3 failure paths.
                        _cardViewManager.changeTracking.RefreshSaveButtons(null, true);
                        MessageBox.Show(msg, CentralResource.LBL_CENTRAL_OPR_MANAGER, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        break;
                    }
                    // After a successful save, the change-tracking cache is reset before
                    // reloading, so the freshly loaded data starts as unchanged.
                    _cardViewManager.changeTracking.ResetCache();

                    // Writing 0 into the shared context object affects this reload and every later
                    // reload or save-and-reload that uses it.
                    _context.ID = 0;

                    await _controller.InitializeAsync(this, _context);

                    break;
                case "SAVE3":
                    CommitGridEdits();
                    if ((msg = await _controller.TrySaveOrGetErrorMessageAsync()) != null)
                    {
                        _cardViewManager.changeTracking.RefreshSaveButtons();
                        MessageBox.Show(msg, CentralResource.LBL_CENTRAL_OPR_MANAGER, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        break;
                    }
                    // SAVE3 reloads with the context unchanged, so the same record is shown again
                    // after the save.
                    _cardViewManager.changeTracking.ResetCache();

                    await _controller.InitializeAsync(this, _context);

                    break;
                case "Refresh":
                    {
                        // Refresh reloads through the controller without committing grid edits
                        // first, so values still in edit mode are not saved.
                        await _controller.RefreshDataAsync();
                        break;
                    }
                // The navigation keys are recognized but do nothing in this dialog.
                case "PREV":
                    break;
                case "NEXT":
                    break;
                case "FIRST":
                    break;
                case "LAST":
                    break;
            }
        }

        /// <summary>
        /// Sets the shared label to a caption prefix and a description for the selected tab.
        /// Supplier and item tabs are matched by key, and every other tab, including TABCUST, falls
        /// to the last branch. With a prefix "A" and a description "B", the format gives "A:B".
        /// </summary>
        private void ultraTabControl1_SelectedTabChanged(object sender, Infragistics.Win.UltraWinTabControl.SelectedTabChangedEventArgs e)
        {
            if(ultraTabControl1.Tabs["TABSUP"].Selected)
                ultraLabel1.Text = string.Format("{0}:{1}", AppResource.LBL_CUSTOM_CAPTION, CentralResource.LBL_CUSTOM_FIELD_CAPTION_SUPP);
            else if (ultraTabControl1.Tabs["TABITEM"].Selected)
                ultraLabel1.Text = string.Format("{0}:{1}", AppResource.LBL_CUSTOM_CAPTION, CentralResource.LBL_CUSTOM_FIELD_CAPTION_ITEM);
            else
                ultraLabel1.Text = string.Format("{0}:{1}", AppResource.LBL_CUSTOM_CAPTION, AppResource.LBL_CUSTOM_FIELD_CAPTION); 
        }

        /// <summary>
        /// Called before every save. UpdateData pushes each grid's pending edits, held back by the
        /// OnUpdate mode, into its bound DataSet so the controller sees them.
        /// </summary>
        private void CommitGridEdits()
        {
            gridText.UpdateData();
            gridSupplier.UpdateData();
            grdItem.UpdateData();
        }

        private void grdItem_AfterCellUpdate(object sender, CellEventArgs e)
        {

        }

        private void gridText_AfterCellUpdate(object sender, CellEventArgs e)
        {

        }

        private void gridSupplier_AfterCellUpdate(object sender, CellEventArgs e)
        {

        }
    }
}
