/*
 * Builds a two-grid dialog in code on a form it is handed and acts as that form's view model by
 * implementing IDimensionICWDetailsViewModel. The left grid lists dimensions and the right grid
 * lists the details of the selected dimension. Both grids are filled by assigning DataSets through
 * the interface properties. Callers construct it with a controller, call SetContext, then call
 * Initialize before the form loads. The Load handler and the Close, OK and duplicate-check paths
 * all read _context. User actions are forwarded to the controller, which receives this object as
 * its view model so it can read selections and push fresh data back.
 */
using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinGrid;
using MELDADEX.APP.Resources;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Manager.WinBase;
using MELDADEX.Central.Manager.WinUI.Forms;
using System;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Appearance = Infragistics.Win.Appearance;

namespace MELDADEX.Central.Manager.WinUI.ViewManagers
{
    public sealed class DimensionMatrixICWViewManager : IViewManager<DimensionMatrixICWDetailForm>, IDimensionICWDetailsViewModel
    {
        /// <summary>
        /// Null until Initialize stores the form; Close, OK and layout code all go through it.
        /// </summary>
        private DimensionMatrixICWDetailForm _form;
        /// <summary>
        /// Receives every load, reload, delete and detail-refresh request, and is given this object
        /// as the view model it works against.
        /// </summary>
        private readonly Central.Manager.UiControllers.DimensionMatrixICWDetailController _controller;
        /// <summary>
        /// Supplied by SetContext. It supplies the dimension ID to preselect, the slot number used
        /// by the duplicate check, and the optional outer controller that saves or cancels.
        /// </summary>
        private DimensionsICWContext _context;


        #region Designer code
        /// <summary>
        /// These controls are created in Initialize rather than by a designer, so each stays null
        /// until Initialize has run.
        /// </summary>
        private UltraPanel pnlDimension; private UltraButton cmdDimDel;
        private UltraButton cmdDimEdit; private UltraButton cmdDimAdd;
        private UltraGrid grdDimension; private UltraPanel pnlDimensionDetails;
        private UltraButton cmdClose; private UltraButton cmdOK;
        private UltraButton cmdDimDeselect; private UltraButton cmdDimSelectAll;
        private UltraButton cmdDetDel; private UltraButton cmdDetEdit;
        private UltraButton cmdDetAdd; private UltraGrid grdDimensionDetails;


        #endregion

        /// <summary>
        /// Only stores the controller; no controls exist until Initialize is called.
        /// </summary>
        public DimensionMatrixICWViewManager(Central.Manager.UiControllers.DimensionMatrixICWDetailController controller)
        {
            _controller = controller;
        }

        /// <summary>
        /// Returns this so the call can be chained after construction. It must run before the
        /// form's Load event, because OnFormLoadAsync reads _context.CurrentRowIndex.
        /// </summary>
        public DimensionMatrixICWViewManager SetContext(DimensionsICWContext context)
        {
            _context = context;
            return this;
        }

        /// <summary>
        /// Creates and lays out every control on the supplied form and wires all event handlers,
        /// including the form's Load. Call it exactly once per form; a second call would add a
        /// second set of panels and handlers.
        /// </summary>
        public void Initialize(DimensionMatrixICWDetailForm form, IContainer container)
        {
            _form = form;

            Appearance appearance16 = new Appearance();
            UltraGridBand ultraGridBand2 = new UltraGridBand("", -1);
            Appearance appearance17 = new Appearance();
            Appearance appearance18 = new Appearance();
            Appearance appearance19 = new Appearance();
            Appearance appearance20 = new Appearance();
            Appearance appearance21 = new Appearance();
            Appearance appearance22 = new Appearance();
            Appearance appearance23 = new Appearance();
            Appearance appearance24 = new Appearance();
            Appearance appearance25 = new Appearance();
            Appearance appearance26 = new Appearance();
            Appearance appearance27 = new Appearance();
            Appearance appearance28 = new Appearance();
            Appearance appearance29 = new Appearance();
            UltraGridBand ultraGridBand3 = new UltraGridBand("", -1);
            Appearance appearance30 = new Appearance();
            Appearance appearance31 = new Appearance();
            Appearance appearance32 = new Appearance();
            Appearance appearance33 = new Appearance();
            Appearance appearance34 = new Appearance();
            Appearance appearance35 = new Appearance();
            Appearance appearance36 = new Appearance();
            Appearance appearance37 = new Appearance();
            Appearance appearance38 = new Appearance();
            Appearance appearance39 = new Appearance();
            Appearance appearance40 = new Appearance();
            Appearance appearance41 = new Appearance();
            Appearance appearance42 = new Appearance();

            pnlDimension = new UltraPanel();
            grdDimension = new UltraGrid();
            pnlDimensionDetails = new UltraPanel();
            grdDimensionDetails = new UltraGrid();
            cmdDimAdd = new UltraButton();
            cmdDimEdit = new UltraButton();
            cmdDimDel = new UltraButton();
            cmdDetAdd = new UltraButton();
            cmdDetEdit = new UltraButton();
            cmdDetDel = new UltraButton();
            cmdDimSelectAll = new UltraButton();
            cmdDimDeselect = new UltraButton();
            cmdOK = new UltraButton();
            cmdClose = new UltraButton();

            // Layout is suspended and both grids are put into init mode so the many property
            // assignments below don't trigger repeated layout. Each call here is paired with a
            // ResumeLayout or EndInit at the end of the method.
            pnlDimension.ClientArea.SuspendLayout();
            pnlDimension.SuspendLayout();
            ((ISupportInitialize)grdDimension).BeginInit();
            pnlDimensionDetails.ClientArea.SuspendLayout();
            pnlDimensionDetails.SuspendLayout();
            ((ISupportInitialize)grdDimensionDetails).BeginInit();
            _form.SuspendLayout();
            // 
            // pnlDimension
            // 
            pnlDimension.BorderStyle = UIElementBorderStyle.Dotted;
            // 
            // pnlDimension.ClientArea
            // 
            pnlDimension.ClientArea.Controls.Add(cmdDimDel);
            pnlDimension.ClientArea.Controls.Add(cmdDimEdit);
            pnlDimension.ClientArea.Controls.Add(cmdDimAdd);
            pnlDimension.ClientArea.Controls.Add(grdDimension);
            // The left panel is fixed at 335 wide and the details panel fills the rest: 335 + 577
            // = 912, the form's client width.
            pnlDimension.Dock = DockStyle.Left;
            pnlDimension.Location = new System.Drawing.Point(0, 0);
            pnlDimension.Name = "pnlDimension";

            pnlDimension.Size = new System.Drawing.Size(335, 456);
            pnlDimension.TabIndex = 0;
            // 
            // grdDimension
            // 
            appearance16.BackColor = System.Drawing.SystemColors.Window;
            appearance16.BorderColor = System.Drawing.SystemColors.InactiveCaption;
            this.grdDimension.DisplayLayout.Appearance = appearance16;
            this.grdDimension.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ExtendLastColumn;
            // Band-level overrides for the single dimension band; the layout-wide Override
            // settings further down apply to the whole grid.
            ultraGridBand2.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.Default;
            ultraGridBand2.Override.RowSelectorStyle = Infragistics.Win.HeaderStyle.XPThemed;
            ultraGridBand2.Override.SelectTypeCell = Infragistics.Win.UltraWinGrid.SelectType.Single;
            ultraGridBand2.Override.SelectTypeCol = Infragistics.Win.UltraWinGrid.SelectType.Single;
            this.grdDimension.DisplayLayout.BandsSerializer.Add(ultraGridBand2);
            this.grdDimension.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.grdDimension.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            appearance17.BackColor = System.Drawing.SystemColors.ActiveBorder;
            appearance17.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance17.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance17.BorderColor = System.Drawing.SystemColors.Window;
            this.grdDimension.DisplayLayout.GroupByBox.Appearance = appearance17;
            appearance18.ForeColor = System.Drawing.SystemColors.GrayText;
            this.grdDimension.DisplayLayout.GroupByBox.BandLabelAppearance = appearance18;
            this.grdDimension.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            // The group-by box is hidden, so although ViewStyleBand is OutlookGroupBy the user has
            // no on-screen box to drag columns into.
            this.grdDimension.DisplayLayout.GroupByBox.Hidden = true;
            appearance19.BackColor = System.Drawing.SystemColors.ControlLightLight;
            appearance19.BackColor2 = System.Drawing.SystemColors.Control;
            appearance19.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance19.ForeColor = System.Drawing.SystemColors.GrayText;
            this.grdDimension.DisplayLayout.GroupByBox.PromptAppearance = appearance19;
            this.grdDimension.DisplayLayout.MaxColScrollRegions = 1;
            this.grdDimension.DisplayLayout.MaxRowScrollRegions = 1;
            appearance20.BackColor = System.Drawing.SystemColors.Window;
            appearance20.ForeColor = System.Drawing.SystemColors.ControlText;
            this.grdDimension.DisplayLayout.Override.ActiveCellAppearance = appearance20;
            appearance21.BackColor = System.Drawing.SystemColors.Highlight;
            appearance21.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.grdDimension.DisplayLayout.Override.ActiveRowAppearance = appearance21;
            this.grdDimension.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
            this.grdDimension.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
            appearance22.BackColor = System.Drawing.SystemColors.Window;
            this.grdDimension.DisplayLayout.Override.CardAreaAppearance = appearance22;
            appearance23.BorderColor = System.Drawing.Color.Silver;
            appearance23.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            this.grdDimension.DisplayLayout.Override.CellAppearance = appearance23;
            // A click on any cell selects the whole row. Selection changes drive
            // AfterSelectChange, which loads that dimension's details.
            this.grdDimension.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
            this.grdDimension.DisplayLayout.Override.CellPadding = 0;
            appearance24.BackColor = System.Drawing.SystemColors.Control;
            appearance24.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance24.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance24.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance24.BorderColor = System.Drawing.SystemColors.Window;
            this.grdDimension.DisplayLayout.Override.GroupByRowAppearance = appearance24;
            appearance25.TextHAlignAsString = "Left";
            this.grdDimension.DisplayLayout.Override.HeaderAppearance = appearance25;
            this.grdDimension.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.Default;
            this.grdDimension.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            // An invalid edit is reverted and focus stays in the cell, rather than the bad value
            // being committed.
            this.grdDimension.DisplayLayout.Override.InvalidValueBehavior = Infragistics.Win.UltraWinGrid.InvalidValueBehavior.RevertValueAndRetainFocus;
            appearance26.BackColor = System.Drawing.SystemColors.Window;
            appearance26.BorderColor = System.Drawing.Color.Silver;
            this.grdDimension.DisplayLayout.Override.RowAppearance = appearance26;
            this.grdDimension.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.True;
            this.grdDimension.DisplayLayout.Override.RowSelectorStyle = Infragistics.Win.HeaderStyle.XPThemed;
            appearance27.BackColor = System.Drawing.SystemColors.ControlLight;
            this.grdDimension.DisplayLayout.Override.TemplateAddRowAppearance = appearance27;
            this.grdDimension.DisplayLayout.ViewStyle = Infragistics.Win.UltraWinGrid.ViewStyle.SingleBand;
            this.grdDimension.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            // Docked to the top at 409 of the panel's 456 height. This leaves a 47-pixel strip
            // where the buttons sit at y = 421 and end at 421 + 23 = 444.
            this.grdDimension.Dock = DockStyle.Top;
            this.grdDimension.Location = new System.Drawing.Point(0, 0);
            this.grdDimension.Name = "grdDimension";

            this.grdDimension.Size = new System.Drawing.Size(333, 409);
            this.grdDimension.TabIndex = 3;
            this.grdDimension.Text = "ultraGrid1";
            // Double-click and the Edit button both lead to EditDimension. AfterSelectChange keeps
            // the details grid in step with the chosen dimension. InitializeLayout applies column
            // captions each time a data source is bound.
            this.grdDimension.DoubleClickRow += new DoubleClickRowEventHandler(this.GrdDimension_DoubleClickRow);
            this.grdDimension.AfterSelectChange += new Infragistics.Win.UltraWinGrid.AfterSelectChangeEventHandler(this.GrdDimension_AfterSelectChange);
            this.grdDimension.InitializeLayout += new Infragistics.Win.UltraWinGrid.InitializeLayoutEventHandler(this.GrdDimension_InitializeLayout);

            // 
            // pnlDimensionDetails
            // 
            pnlDimensionDetails.BorderStyle = UIElementBorderStyle.Dotted;
            // 
            // pnlDimensionDetails.ClientArea
            // 
            pnlDimensionDetails.ClientArea.Controls.Add(cmdClose);
            pnlDimensionDetails.ClientArea.Controls.Add(cmdOK);
            pnlDimensionDetails.ClientArea.Controls.Add(cmdDimDeselect);
            pnlDimensionDetails.ClientArea.Controls.Add(cmdDimSelectAll);
            pnlDimensionDetails.ClientArea.Controls.Add(cmdDetDel);
            pnlDimensionDetails.ClientArea.Controls.Add(cmdDetEdit);
            pnlDimensionDetails.ClientArea.Controls.Add(cmdDetAdd);
            pnlDimensionDetails.ClientArea.Controls.Add(grdDimensionDetails);
            // Fills whatever width the left-docked dimension panel leaves. Its Location and Size
            // are overridden by docking.
            pnlDimensionDetails.Dock = DockStyle.Fill;
            pnlDimensionDetails.Location = new System.Drawing.Point(335, 0);
            pnlDimensionDetails.Name = "pnlDimensionDetails";

            pnlDimensionDetails.Size = new System.Drawing.Size(577, 456);
            pnlDimensionDetails.TabIndex = 1;
            // 
            // grdDimensionDetails
            // 
            appearance28.BackColor = System.Drawing.SystemColors.Window;
            appearance28.BorderColor = System.Drawing.SystemColors.InactiveCaption;
            this.grdDimensionDetails.DisplayLayout.Appearance = appearance28;
            this.grdDimensionDetails.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ExtendLastColumn;
            // The details band selects whole rows on click, which is what Select All, Deselect and
            // DimensionDetailsSelected rely on.
            ultraGridBand3.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
            ultraGridBand3.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.True;
            ultraGridBand3.Override.RowSelectorStyle = Infragistics.Win.HeaderStyle.XPThemed;
            ultraGridBand3.Override.SelectTypeCell = Infragistics.Win.UltraWinGrid.SelectType.Single;
            ultraGridBand3.Override.SelectTypeCol = Infragistics.Win.UltraWinGrid.SelectType.Single;
            this.grdDimensionDetails.DisplayLayout.BandsSerializer.Add(ultraGridBand3);
            this.grdDimensionDetails.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.grdDimensionDetails.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            appearance29.BackColor = System.Drawing.SystemColors.ActiveBorder;
            appearance29.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance29.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance29.BorderColor = System.Drawing.SystemColors.Window;
            this.grdDimensionDetails.DisplayLayout.GroupByBox.Appearance = appearance29;
            appearance30.ForeColor = System.Drawing.SystemColors.GrayText;
            this.grdDimensionDetails.DisplayLayout.GroupByBox.BandLabelAppearance = appearance30;
            this.grdDimensionDetails.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.grdDimensionDetails.DisplayLayout.GroupByBox.Hidden = true;
            appearance31.BackColor = System.Drawing.SystemColors.ControlLightLight;
            appearance31.BackColor2 = System.Drawing.SystemColors.Control;
            appearance31.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance31.ForeColor = System.Drawing.SystemColors.GrayText;
            this.grdDimensionDetails.DisplayLayout.GroupByBox.PromptAppearance = appearance31;
            this.grdDimensionDetails.DisplayLayout.MaxColScrollRegions = 1;
            this.grdDimensionDetails.DisplayLayout.MaxRowScrollRegions = 1;
            appearance32.BackColor = System.Drawing.SystemColors.Window;
            appearance32.ForeColor = System.Drawing.SystemColors.ControlText;
            this.grdDimensionDetails.DisplayLayout.Override.ActiveCellAppearance = appearance32;
            appearance33.BackColor = System.Drawing.SystemColors.Highlight;
            appearance33.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.grdDimensionDetails.DisplayLayout.Override.ActiveRowAppearance = appearance33;
            this.grdDimensionDetails.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
            this.grdDimensionDetails.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
            appearance34.BackColor = System.Drawing.SystemColors.Window;
            this.grdDimensionDetails.DisplayLayout.Override.CardAreaAppearance = appearance34;
            appearance35.BorderColor = System.Drawing.Color.Silver;
            appearance35.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            this.grdDimensionDetails.DisplayLayout.Override.CellAppearance = appearance35;
            this.grdDimensionDetails.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
            this.grdDimensionDetails.DisplayLayout.Override.CellPadding = 0;
            appearance36.BackColor = System.Drawing.SystemColors.Control;
            appearance36.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance36.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance36.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance36.BorderColor = System.Drawing.SystemColors.Window;
            this.grdDimensionDetails.DisplayLayout.Override.GroupByRowAppearance = appearance36;
            appearance37.TextHAlignAsString = "Left";
            this.grdDimensionDetails.DisplayLayout.Override.HeaderAppearance = appearance37;
            // Unlike the dimension grid, a header click here selects rather than using the default
            // action.
            this.grdDimensionDetails.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.Select;
            this.grdDimensionDetails.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            this.grdDimensionDetails.DisplayLayout.Override.InvalidValueBehavior = Infragistics.Win.UltraWinGrid.InvalidValueBehavior.RevertValueAndRetainFocus;
            appearance38.BackColor = System.Drawing.SystemColors.Window;
            appearance38.BorderColor = System.Drawing.Color.Silver;
            this.grdDimensionDetails.DisplayLayout.Override.RowAppearance = appearance38;
            this.grdDimensionDetails.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.True;
            this.grdDimensionDetails.DisplayLayout.Override.RowSelectorStyle = Infragistics.Win.HeaderStyle.XPThemed;
            appearance39.BackColor = System.Drawing.SystemColors.ControlLight;
            this.grdDimensionDetails.DisplayLayout.Override.TemplateAddRowAppearance = appearance39;
            // Scrolling stops with the last row at the bottom and the view updates while the thumb
            // is dragged.
            this.grdDimensionDetails.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToLastItem;
            this.grdDimensionDetails.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this.grdDimensionDetails.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            this.grdDimensionDetails.Dock = DockStyle.Top;
            this.grdDimensionDetails.Location = new System.Drawing.Point(0, 0);
            this.grdDimensionDetails.Name = "grdDimensionDetails";

            this.grdDimensionDetails.Size = new System.Drawing.Size(577, 409);
            this.grdDimensionDetails.TabIndex = 3;
            this.grdDimensionDetails.Text = "ultraGrid1";
            // Unlike the dimension grid, no AfterSelectChange handler is attached here. Detail
            // selection is only read on demand through GetSelectedRows.
            this.grdDimensionDetails.DoubleClickRow += new DoubleClickRowEventHandler(this.GrdDimensionDetails_DoubleClickRow);
            this.grdDimensionDetails.InitializeLayout += new Infragistics.Win.UltraWinGrid.InitializeLayoutEventHandler(this.GrdDimensionDetails_InitializeLayout);
            // 
            // cmdDimAdd
            // 
            cmdDimAdd.Location = new System.Drawing.Point(49, 421);
            cmdDimAdd.Name = "cmdDimAdd";
            cmdDimAdd.Size = new System.Drawing.Size(75, 23);
            cmdDimAdd.TabIndex = 4;
            cmdDimAdd.Text = AppResource.BTN_ADD;
            cmdDimAdd.Click += new EventHandler(this.CmdDimAdd_Click);
            // 
            // cmdDimEdit
            // 
            cmdDimEdit.Location = new System.Drawing.Point(130, 421);
            cmdDimEdit.Name = "cmdDimEdit";
            cmdDimEdit.Size = new System.Drawing.Size(75, 23);
            cmdDimEdit.TabIndex = 5;
            cmdDimEdit.Text = AppResource.ATN_Edit;
            cmdDimEdit.Click += new EventHandler(this.CmdDimEdit_Click);
            // 
            // cmdDimDel
            // 
            cmdDimDel.Enabled = false;
            cmdDimDel.Location = new System.Drawing.Point(211, 421);
            cmdDimDel.Name = "cmdDimDel";
            cmdDimDel.Size = new System.Drawing.Size(75, 23);
            cmdDimDel.TabIndex = 6;
            cmdDimDel.Text = AppResource.ATN_Delete;
            cmdDimDel.Click += new EventHandler(this.CmdDimDel_Click);
            // 
            // cmdDetAdd
            // 
            cmdDetAdd.Location = new System.Drawing.Point(6, 421);
            cmdDetAdd.Name = "cmdDetAdd";
            cmdDetAdd.Size = new System.Drawing.Size(75, 23);
            cmdDetAdd.TabIndex = 4;
            cmdDetAdd.Text = AppResource.BTN_ADD;
            cmdDetAdd.Click += new EventHandler(this.CmdDetAdd_Click);
            // 
            // cmdDetEdit
            // 
            cmdDetEdit.Location = new System.Drawing.Point(87, 421);
            cmdDetEdit.Name = "cmdDetEdit";
            cmdDetEdit.Size = new System.Drawing.Size(75, 23);
            cmdDetEdit.TabIndex = 5;
            cmdDetEdit.Text = AppResource.ATN_Edit;
            cmdDetEdit.Click += new EventHandler(this.CmdDetEdit_Click);
            // 
            // cmdDetDel
            // 
            cmdDetDel.Enabled = false;
            cmdDetDel.Location = new System.Drawing.Point(168, 421);
            cmdDetDel.Name = "cmdDetDel";
            cmdDetDel.Size = new System.Drawing.Size(75, 23);
            cmdDetDel.TabIndex = 6;
            cmdDetDel.Text = AppResource.ATN_Delete;
            cmdDetDel.Click += new EventHandler(this.CmdDetDel_Click);
            // 
            // cmdDimSelectAll
            // 
            cmdDimSelectAll.Location = new System.Drawing.Point(249, 421);
            cmdDimSelectAll.Name = "cmdDimSelectAll";
            cmdDimSelectAll.Size = new System.Drawing.Size(75, 23);
            cmdDimSelectAll.TabIndex = 7;
            cmdDimSelectAll.Text = AppResource.LBL_SELECTALL;
            cmdDimSelectAll.Click += new EventHandler(this.CmdDimSelectAll_Click);
            // 
            // cmdDimDeselect
            // 
            cmdDimDeselect.Location = new System.Drawing.Point(330, 421);
            cmdDimDeselect.Name = "cmdDimDeselect";
            cmdDimDeselect.Size = new System.Drawing.Size(75, 23);
            cmdDimDeselect.TabIndex = 8;
            cmdDimDeselect.Text = "Deselect";
            cmdDimDeselect.Click += new EventHandler(this.CmdDimDeselect_Click);
            // 
            // cmdOK
            // 
            cmdOK.Location = new System.Drawing.Point(411, 421);
            cmdOK.Name = "cmdOK";
            cmdOK.Size = new System.Drawing.Size(75, 23);
            cmdOK.TabIndex = 9;
            cmdOK.Text = AppResource.BTN_OK;
            cmdOK.Click += new EventHandler(this.OnOkButtonClick);
            // 
            // cmdClose
            // 
            cmdClose.Location = new System.Drawing.Point(492, 421);
            cmdClose.Name = "cmdClose";
            cmdClose.Size = new System.Drawing.Size(75, 23);
            cmdClose.TabIndex = 10;
            cmdClose.Text = AppResource.BTN_CLOSE;
            cmdClose.Click += new EventHandler(this.CmdClose_Click);
            // 
            // FrmDaimentionForICWMatrix
            // 
            _form.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            _form.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            _form.ClientSize = new System.Drawing.Size(912, 456);
            // The fill panel is added before the left-docked panel. The left panel is therefore
            // laid out first, and the fill panel takes only the remaining width.
            _form.Controls.Add(pnlDimensionDetails);
            _form.Controls.Add(pnlDimension);
            _form.Name = "FrmDaimentionForICWMatrix";
            _form.Text = AppResource.LBL_MATRIX_DIMS;
            // Data is loaded in the Load handler, not here, so the grids stay empty until the form
            // is actually shown.
            _form.Load += OnFormLoadAsync;
            _form.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            // Removes the title-bar buttons, so the on-form ways to close are cmdClose and cmdOK,
            // which route through the outer controller when one is set.
            _form.ControlBox = false;
            _form.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            // Matches the suspend and BeginInit calls at the start of the method.
            pnlDimension.ClientArea.ResumeLayout(false);
            pnlDimension.ResumeLayout(false);
            ((ISupportInitialize)grdDimension).EndInit();
            pnlDimensionDetails.ClientArea.ResumeLayout(false);
            pnlDimensionDetails.ResumeLayout(false);
            ((ISupportInitialize)grdDimensionDetails).EndInit();
            _form.ResumeLayout(false);
        }

        /// <summary>
        /// Setting this binds the dimension grid, which raises InitializeLayout and so reapplies
        /// the column setup below. The getter casts DataSource back, so it returns null before any
        /// assignment.
        /// </summary>
        DataSet IDimensionICWDetailsViewModel.Dimension { set { grdDimension.DataSource = value; grdDimension.Refresh(); } get { return (DataSet)grdDimension.DataSource; } }

        /// <summary>
        /// Shows only Title and Type, in that order, and hides ID and any other column the DataSet
        /// brings. Type gets width 10. As the last visible column it can be widened by the
        /// ExtendLastColumn autofit.
        /// </summary>
        private void OnAfterDimensionGridDataSet(UltraGridLayout layout)
        {
            using (ColumnEnumerator enumer = layout.Bands[0].Columns.GetEnumerator())
            {
                while (enumer.MoveNext())
                {
                    UltraGridColumn column = enumer.Current;
                    switch (column.Key)
                    {
                        case "ID":
                            column.Hidden = true;
                            break;
                        case "Title":
                            column.Header.Caption = AppResource.RECEIPTFORMAT_LBL_TITLE;
                            column.Header.VisiblePosition = 0;
                            column.Width = 250;
                            break;
                        case "Type":
                            column.Header.Caption = AppResource.COL_CAPTION_TYPE;
                            column.Header.VisiblePosition = 1;
                            column.Width = 10;
                            break;
                        default:
                            column.Hidden = true; break;
                    }
                }
            }
        }

        /// <summary>
        /// Runs on each rebind, so captions and hidden columns survive every reload the controller
        /// makes.
        /// </summary>
        private void GrdDimension_InitializeLayout(object sender, InitializeLayoutEventArgs e)
        {
            OnAfterDimensionGridDataSet(e.Layout);
        }

        private void GrdDimension_AfterSelectChange(object sender, AfterSelectChangeEventArgs e)
        {
            // Only the first selected row is used. The loop breaks after one pass, so with
            // multiple selections the details follow whichever row comes first in Selected.Rows.
            // With nothing selected, no call is made.
            if (e == null)
                return;

            foreach (UltraGridRow row in this.grdDimension.Selected.Rows)
            {
                int id = Convert.ToInt32(row.Cells["ID"].Value);
                _controller.SetDetailedDimensionbyID(id);
                break;
            }
        }

        /// <summary>
        /// Double-click shares the Edit button's path.
        /// </summary>
        private void GrdDimension_DoubleClickRow(object sender, DoubleClickRowEventArgs e)
        {
            EditDimension();
        }
        private void CmdDimEdit_Click(object sender, EventArgs e)
        {
            EditDimension();
        }

        /// <summary>
        /// Works on the active row, not the selection. The direct (int) cast requires the ID column
        /// to hold Int32 values. With no active row nothing happens.
        /// </summary>
        private void EditDimension()
        {
            if (this.grdDimension.ActiveRow != null)
            {
                int DimID = (int)((DataRowView)grdDimension.ActiveRow.ListObject)["ID"];
                OpenDimensionProperty(DimID);
            }
        }

        /// <summary>
        /// ID 0 is passed to open the property dialog for a new dimension.
        /// </summary>
        private void CmdDimAdd_Click(object sender, EventArgs e)
        {
            OpenDimensionProperty(0);
        }

        /// <summary>
        /// ShowDialog is modal, so the reload only happens after the dialog closes. Any result
        /// other than Cancel counts as a change and triggers a full InitializeAsync, which rebinds
        /// the dimension grid.
        /// </summary>
        private async void OpenDimensionProperty(int rowID)
        {
            MatrixDimPropForm frm = new MatrixDimPropForm(rowID);
            if (frm.ShowDialog() != System.Windows.Forms.DialogResult.Cancel)
            {
                await _controller.InitializeAsync(this);
            }
        }

        /// <summary>
        /// The delete is awaited before the reload, so the reloaded grid no longer contains the
        /// removed dimension. With no active row nothing happens.
        /// </summary>
        private async void CmdDimDel_Click(object sender, EventArgs e)
        {
            if (this.grdDimension.ActiveRow != null)
            {
                int DimID = (int)((DataRowView)grdDimension.ActiveRow.ListObject)["ID"];
                await _controller.DeleteDimension(DimID);
                await _controller.InitializeAsync(this);
            }
        }

        /// <summary>
        /// Same binding pattern as Dimension. Assigning it rebinds the details grid and reapplies
        /// the detail column layout.
        /// </summary>
        DataSet IDimensionICWDetailsViewModel.DimensionDetails { set { grdDimensionDetails.DataSource = value; grdDimensionDetails.Refresh(); } get { return (DataSet)grdDimensionDetails.DataSource; } }

        /// <summary>
        /// Hides ID, the DimID link to the parent dimension, and any unlisted column. It orders
        /// Detail, Sequence, Code and Description. Description has no fixed width and, being last,
        /// is the column ExtendLastColumn stretches.
        /// </summary>
        private void OnAfterDimensionDetailGridDataSet(UltraGridLayout layout)
        {
            using (ColumnEnumerator enumer = layout.Bands[0].Columns.GetEnumerator())
            {
                while (enumer.MoveNext())
                {
                    UltraGridColumn column = enumer.Current;
                    switch (column.Key)
                    {
                        case "ID":
                            column.Hidden = true;
                            break;
                        case "DimID":
                            column.Hidden = true;
                            break;
                        case "Detail":
                            column.Header.Caption = AppResource.COL_DETAIL;
                            column.Header.VisiblePosition = 0;
                            column.Width = 200;
                            break;
                        case "Sequence":
                            column.Header.Caption = AppResource.MATRIXDIM_SEQUENCE;
                            column.Header.VisiblePosition = 1;
                            column.Width = 80;
                            break;
                        case "Code":
                            column.Header.Caption = AppResource.REC_USER_CODE;
                            column.Header.VisiblePosition = 2;
                            column.Width = 80;
                            break;
                        case "Description":
                            column.Header.Caption = AppResource.FLD_ITEM_DESC;
                            column.Header.VisiblePosition = 3;
                            break;
                        default:
                            column.Hidden = true;
                            break;
                    }
                }
            }
        }

        private void GrdDimensionDetails_InitializeLayout(object sender, InitializeLayoutEventArgs e)
        {
            OnAfterDimensionDetailGridDataSet(e.Layout);
        }

        /// <summary>
        /// Both grids need an active row. The detail supplies its own ID and the dimension grid
        /// supplies DimID, which is also used to refresh the details afterwards. Only those two
        /// fields are filled on the model sent for deletion.
        /// </summary>
        private async void CmdDetDel_Click(object sender, EventArgs e)
        {
            if (this.grdDimensionDetails.ActiveRow == null)
                return;

            var DimDetail = new Models.ICW_DimDetailModel();
            DimDetail.ID = (int)((DataRowView)grdDimensionDetails.ActiveRow.ListObject)["ID"];
            DimDetail.DimID = (int)((DataRowView)grdDimension.ActiveRow.ListObject)["ID"];
            await _controller.DeleteDimensionDetails(DimDetail);
            // Reloads the details of the same dimension after the delete has been awaited.
            _controller.SetDetailedDimensionbyID(DimDetail.DimID);
        }

        private void GrdDimensionDetails_DoubleClickRow(object sender, DoubleClickRowEventArgs e)
        {
            EditDimDetails();
        }

        private void CmdDetEdit_Click(object sender, EventArgs e)
        {
            EditDimDetails();
        }

        /// <summary>
        /// Copies the active detail row into a model for the edit dialog. Each cast requires a
        /// non-null value of that exact type, so a DBNull in Detail, Description, Code or Sequence
        /// makes the cast throw. DimID comes from the dimension grid's active row, which must also
        /// be set.
        /// </summary>
        private void EditDimDetails()
        {
            if (this.grdDimensionDetails.ActiveRow == null)
                return;

            var DimDetail = new Models.ICW_DimDetailModel();
            DimDetail.ID = (int)((DataRowView)grdDimensionDetails.ActiveRow.ListObject)["ID"];
            DimDetail.Detail = (string)((DataRowView)grdDimensionDetails.ActiveRow.ListObject)["Detail"];
            DimDetail.Description = (string)((DataRowView)grdDimensionDetails.ActiveRow.ListObject)["Description"];
            DimDetail.Code = (string)((DataRowView)grdDimensionDetails.ActiveRow.ListObject)["Code"];
            DimDetail.Sequence = (int)((DataRowView)grdDimensionDetails.ActiveRow.ListObject)["Sequence"];
            DimDetail.DimID = (int)((DataRowView)grdDimension.ActiveRow.ListObject)["ID"];
            OpenDimensionDetailsProperty(DimDetail, false);
        }

        /// <summary>
        /// One dialog instance is reused for every pass. A dialog result of Ignore ends the loop
        /// without a refresh; any other result refreshes the details of DimDetail.DimID. In edit
        /// mode the loop always ends after one pass. In add mode each accepted pass starts a fresh
        /// model carrying only DimID, so several details can be entered in a row. For example,
        /// accepting twice and then returning Ignore shows the dialog three times and refreshes
        /// twice.
        /// </summary>
        private async void OpenDimensionDetailsProperty(Models.ICW_DimDetailModel DimDetail, bool ISAdd)
        {
            MatrixDimDetailsPropForm frm = new MatrixDimDetailsPropForm();

            while (true)
            {
                // Result is reassigned on every pass so the dialog always starts from the current
                // model, either the edited one or the fresh add-mode one.
                frm.Result = DimDetail;
                if (frm.ShowDialog() == System.Windows.Forms.DialogResult.Ignore)
                    break;

                _controller.SetDetailedDimensionbyID(DimDetail.DimID);

                if (ISAdd == false)
                    break;
                else
                {
                    int DimID = DimDetail.DimID;
                    DimDetail = new Models.ICW_DimDetailModel()
                    {
                        DimID = DimID
                    };
                }
            }
        }

        /// <summary>
        /// A new detail needs a parent, so nothing happens without an active dimension row. ID 0
        /// marks the model as new, and add mode keeps the dialog repeating.
        /// </summary>
        private void CmdDetAdd_Click(object sender, EventArgs e)
        {
            if (this.grdDimension.ActiveRow != null)
            {
                var DimDetail = new Models.ICW_DimDetailModel();
                DimDetail.ID = 0;
                DimDetail.DimID = (int)((DataRowView)grdDimension.ActiveRow.ListObject)["ID"];
                OpenDimensionDetailsProperty(DimDetail, true);
            }
        }

        /// <summary>
        /// Despite the Dim prefix, this and Select All act on the details grid. Its selection is
        /// what DimensionDetailsSelected returns.
        /// </summary>
        private void CmdDimDeselect_Click(object sender, EventArgs e)
        {
            this.grdDimensionDetails.Selected.Rows.Clear();
        }

        private void CmdDimSelectAll_Click(object sender, EventArgs e)
        {
            this.grdDimensionDetails.Selected.Rows.AddRange((UltraGridRow[])this.grdDimensionDetails.Rows.All);
        }

        /// <summary>
        /// The controller load is awaited before preselecting, because SelectDimbyID needs the rows
        /// that loading binds. CurrentRowIndex is matched against the ID column, not used as a row
        /// position.
        /// </summary>
        private async void OnFormLoadAsync(object sender, EventArgs e)
        {
            await _controller.InitializeAsync(this);
            SelectDimbyID(_context.CurrentRowIndex);
        }

        /// <summary>
        /// Returns without action on an empty grid. An ID of 0 picks the first row; any other ID is
        /// found by linear search. When no row matches, the selection is left unchanged. The row is
        /// both selected and activated, so code reading Selected and code reading ActiveRow see the
        /// same dimension.
        /// </summary>
        private void SelectDimbyID(int DimID)
        {
            if (grdDimension.Rows.Count <= 0) return;
            if (DimID == 0)
            {
                grdDimension.Rows[0].Selected = true;
                grdDimension.Rows[0].Activate();
            }
            else
            {
                for (int i = 0; i < grdDimension.Rows.Count; i++)
                {
                    if (Convert.ToInt32(grdDimension.Rows[i].Cells["ID"].Value) == DimID)
                    {
                        grdDimension.Rows[i].Selected = true;
                        grdDimension.Rows[i].Activate();
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Both read the active dimension row. With no active row, Convert turns the null value
        /// into 0 for SelectedID and an empty string for SelectedText.
        /// </summary>
        int IDimensionICWDetailsViewModel.SelectedID { get { return Convert.ToInt32(GetRowFieldValue(grdDimension.ActiveRow, "ID")); } }
        string IDimensionICWDetailsViewModel.SelectedText { get { return Convert.ToString(GetRowFieldValue(grdDimension.ActiveRow, "Title")); } }
        /// <summary>
        /// Looks up a cell by column key. It returns null when there is no row or no column in the row
        /// has that key.
        /// </summary>
        private object GetRowFieldValue(UltraGridRow row, string fieldKey)
        {
            var cell = row?.Cells.Cast<UltraGridCell>().FirstOrDefault(c => c.Column.Key == fieldKey);
            return cell?.Value;
        }
        DataSet IDimensionICWDetailsViewModel.DimensionDetailsSelected
        {
            get
            {
                return GetSelectedRows();
            }
        }
        /// <summary>
        /// Builds a new DataSet on each call, with one table of ID, Detail and Code. Columns added
        /// by name alone are string-typed, so the cell values are stored as strings. Rows follow
        /// the order of the details grid's Selected collection. With no selection the set still
        /// holds the one empty table. For example, two selected details give a table with two rows.
        /// </summary>
        private DataSet GetSelectedRows()
        {
            var dsSelectedRows = new DataSet();
            var dtDimensiondetails = new DataTable();
            dtDimensiondetails.Columns.Add("ID");
            dtDimensiondetails.Columns.Add("Detail");
            dtDimensiondetails.Columns.Add("Code");

            var selectedRows = this.grdDimensionDetails.Selected.Rows;
            for (int i = 0; i < selectedRows.Count; i++)
            {
                var row = dtDimensiondetails.NewRow();
                row["ID"] = selectedRows[i].Cells["ID"].Value;
                row["Detail"] = selectedRows[i].Cells["Detail"].Value;
                row["Code"] = selectedRows[i].Cells["Code"].Value;
                dtDimensiondetails.Rows.Add(row);
            }
            dsSelectedRows.Tables.Add(dtDimensiondetails);
            return dsSelectedRows;
        }

        /// <summary>
        /// Without an outer DimensionsController the form closes at once; the null test
        /// short-circuits so TryCancelDimensionAsync is never called on null. Otherwise the form
        /// closes only if that call returns true.
        /// </summary>
        private async void CmdClose_Click(object sender, EventArgs e)
        {
            var success = _context.DimensionsController == null || await _context.DimensionsController.TryCancelDimensionAsync(this, _context);
            if (success)
            {
                _form.Close();
            }
        }

        /// <summary>
        /// CheckDuplicateDimension returns true when no clash was found, so true leads to saving. A
        /// clash falls through to the Close handler instead, after the warning has been shown.
        /// </summary>
        private async void OnOkButtonClick(object sender, EventArgs e)
        {
            if (CheckDuplicateDimension())
            {
                await SaveSelectedAsync();
            }
            else
            {
                CmdClose_Click(sender, e);
            }
        }

        /// <summary>
        /// Compares the active dimension's Title with the names held for the three dimension slots,
        /// skipping the slot whose number equals _context.ID. The cast requires
        /// DimensionsController to be an ICWMatrixDetailController whose DimNameArry has at least
        /// three entries. For example, with _context.ID = 2 and the title equal to DimNameArry[0],
        /// slot 1 matches, a message is shown and false is returned. Slot 2 is never compared.
        /// </summary>
        private bool CheckDuplicateDimension()
        {
            // Despite its name, the flag stays true when no match was found and turns false on a
            // match.
            bool IsDuplicate = true;
            string Selected_Text = Convert.ToString(GetRowFieldValue(grdDimension.ActiveRow, "Title"));
            for (int i = 1; i <= 3; i++)
            {
                if (_context.ID != i)
                {
                    if (Convert.ToString(((Central.Manager.UiControllers.ICWMatrixDetailController)_context.DimensionsController).DimNameArry[i - 1]) == Selected_Text)
                    {
                        MessageBox.Show(string.Format(AppResource.ITEMPROFILE_CHECKTITLE, Selected_Text), AppResource.ITEMPROFILE_MSG_HEADER);
                        IsDuplicate = false;
                        break;
                    }
                }
            }
            return IsDuplicate;
        }

        /// <summary>
        /// Mirrors CmdClose_Click. With no outer controller it closes directly; otherwise it closes
        /// only when TrySaveDimensionAsync reports success, so a failed save leaves the dialog
        /// open.
        /// </summary>
        private async System.Threading.Tasks.Task SaveSelectedAsync()
        {
            var success = _context.DimensionsController == null || await _context.DimensionsController.TrySaveDimensionAsync(this, _context);
            if (success)
            {
                _form.Close();
            }
        }

    }
}
