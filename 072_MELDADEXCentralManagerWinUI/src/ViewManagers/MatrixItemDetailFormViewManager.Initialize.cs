/*
 * Builds the whole detail form for a matrix item in code, using the card view manager's ribbon
 * toolbar plus a four-tab control (General, CompItem, QtyView, StoreTax). The card view manager
 * initializes first and supplies the toolbar, whose ToolClick goes to _toolBar_ToolClick. After
 * that the method runs in fixed phases: it creates every control, opens BeginInit and
 * SuspendLayout blocks, sets layout, captions and grid appearance, hooks events to handler methods
 * of this partial class, and closes the blocks in a matching order. The three dimension controls
 * share one set of handlers and are told apart by Tag, and _dimensions stores them in Tag order.
 * Setup of the store-tax grid, its panel and its page is left to the InitializeStoreTab helpers.
 */
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using MELDADEX.Central.Manager;
using System.Windows.Forms;
using Infragistics.Win.UltraWinToolbars;
using MELDADEX.Central.Manager.WinBase;
using MELDADEX.Central.Manager.WinUI.Forms;
using MELDADEX.Central.Manager.ViewModels;
using System.Linq.Expressions;
using System.ComponentModel.Design;
using MELDADEX.Central.Manager.WinUI.UserControls;
using Infragistics.Win.UltraWinTabControl;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win;
using Infragistics.Shared;
using MELDADEX.Entities.ExtendedProperties;
using MELDADEX.Central.Models;
using MELDADEX.Framework.License;
using MELDADEX.Framework.Helpers;
using ColumnStyle = System.Windows.Forms.ColumnStyle;

namespace MELDADEX.Central.Manager.WinUI.ViewManagers
{
    public sealed partial class MatrixItemDetailFormViewManager : IViewManager<MatrixItemDetailForm>, IMatrixItemDetailViewModel
    {
        #region Internals

        /// <summary>
        /// Builds every control on the four tabs (General, CompItem, QtyView, StoreTax), wires
        /// their handlers and attaches the tab control to the form. Call it once per form. Each
        /// call adds every handler again, so a second call would run each handler twice per event.
        /// _Source must already be set, because the three DimensionControl instances below take it
        /// in their constructors.
        /// </summary>
        public void Initialize(MatrixItemDetailForm form,IContainer container)
        {
            // The form is stored before anything else. The card view manager call on the next line
            // receives it, and the later form-level steps (SuspendLayout, Controls.Add of the tab
            // control, the Load subscription and the final ResumeLayout) all go through this
            // field.
            _form = form;

            // The form and container passed to Initialize go on to the card view manager
            // unchanged, so whatever it adds to the form is there before any control of this
            // method is created.
            _cardViewManager.Initialize(_form,container);
            // The toolbar exists only after _cardViewManager.Initialize, so the subscription and
            // the BeginInit on it below have to come after that call.
            _cardViewManager.ToolBar.ToolClick += _toolBar_ToolClick;

            // Construction phase: every control and component is created here with no properties
            // set. The configuration below refers back and forth between them, for example adding
            // _splitContainer1 to this page or passing _pnlStoreTaxGrid to InitializeStoreTabPage,
            // so all of them have to exist first.
            _ultraTabPageControl1 = new UltraTabPageControl();

            // Tab page 1 (General): the split container, and the labels and editors that go into
            // its two panels.
            _splitContainer1 = new SplitContainer();
            _txtNotes = new UltraTextEditor();
            _ultraLabel9 = new UltraLabel();
            _ultraLabel10 = new UltraLabel();
            _lblSubDescription1 = new UltraLabel();
            _lblSubDescription2 = new UltraLabel();
            _ultraLabel15 = new UltraLabel();
            _lblSubDescription3 = new UltraLabel();
            _ultraLabel14 = new UltraLabel();
            // _txtDesc3, _txtSubDesc2 and _txtSubDesc1 are UltraComboEditor instances, so these
            // fields offer a drop-down as well as typed text. The lookup code, description and
            // notes are plain UltraTextEditor instances.
            _txtDesc3 = new UltraComboEditor();
            _txtLookupCode = new UltraTextEditor();
            _txtSubDesc2 = new UltraComboEditor();
            _txtDescription = new UltraTextEditor();
            _txtSubDesc1 = new UltraComboEditor();
            _cmbBarcode = new UltraComboEditor();
            // Cost and price are UltraNumericEditor instances, set to decimal further down.
            // Department, category, supplier, item tax and barcode are UltraComboEditor pickers
            // bound by Id and Name.
            _txtCost = new UltraNumericEditor();
            _ultraLabel16 = new UltraLabel();
            _txtPrice = new UltraNumericEditor();
            _ultraLabel17 = new UltraLabel();
            _cmbItemTax = new UltraComboEditor();
            _ultraLabel18 = new UltraLabel();
            _ultraLabel19 = new UltraLabel();
            _cmbSupplier = new UltraComboEditor();
            // Built with the container, so the image list is disposed together with the container.
            _imageList1 = new ImageList(container);
            _ultraLabel20 = new UltraLabel();
            _cmbCategory = new UltraComboEditor();
            _ultraLabel21 = new UltraLabel();
            _cmbDepartment = new UltraComboEditor();
            _ultraLabel22 = new UltraLabel();
            // Tab page 2 (CompItem): an outer table, two caption panels, five buttons, a nested
            // table for the three dimension controls, and the component grid.
            _ultraTabPageControl2 = new UltraTabPageControl();
            _tableLayoutPanel1 = new TableLayoutPanel();
            _panel2 = new Panel();
            _ultraLabel7 = new UltraLabel();
            _ultraLabel8 = new UltraLabel();
            _panel1 = new Panel();
            _ultraLabel2 = new UltraLabel();
            _ultraLabel6 = new UltraLabel();
            _ultraLabel1 = new UltraLabel();
            _btnAddItems = new UltraButton();
            _btnRemove = new UltraButton();
            _btnChooseColms = new UltraButton();
            _btnFilter = new UltraButton();
            _btnCreateComp = new UltraButton();
            // _tableLayoutPanel2 sits inside _tableLayoutPanel1 and holds the three dimension
            // captions above the three DimensionControl instances.
            _tableLayoutPanel2 = new TableLayoutPanel();
            // The three controls are built with _Source, so that field must be assigned before
            // Initialize runs. This method does not assign it.
            _ctlDimension3 = new DimensionControl(_Source);
            _ctlDimension2 = new DimensionControl(_Source);
            _ctlDimension1 = new DimensionControl(_Source);
            _ultraLabel3 = new UltraLabel();
            _ultraLabel4 = new UltraLabel();
            _ultraLabel5 = new UltraLabel();
            // _grdCompItem is bound further down to a DataSet built in this method.
            _grdCompItem = new UltraGrid();
            _cmItemComponent = new ContextMenuStrip();

            // Pages 3 (QtyView) and 4 (StoreTax). The content of page 4 is placed by the
            // InitializeStoreTab helpers rather than configured inline.
            _ultraTabPageControl3 = new UltraTabPageControl();
            _ultraTabPageControl4 = new UltraTabPageControl();

            _tableLayoutPanel3 = new TableLayoutPanel();
            _pnlStoreTaxGrid = new Panel();

            // QtyView controls: three quantity pickers, a quantity picker and a store picker for
            // what to display, their captions, and _grdQuantity.
            _cmbQty3 = new UltraComboEditor();
            _ultraLabel24 = new UltraLabel();
            lblStore = new UltraLabel();
            _cmbDisplayQty = new UltraComboEditor();
            _cmbDisplayStore = new UltraComboEditor();
            _ultraLabel23 = new UltraLabel();
            _cmbQty2 = new UltraComboEditor();
            _cmbQty1 = new UltraComboEditor();
            _grdQuantity = new UltraGrid();
            // _listStoreTaxGrid is created here, but its columns and settings come from
            // InitializeStoreTabGrid further down.
            _listStoreTaxGrid = new UltraGrid();

            // The tab control that receives the four pages, plus the shared controls page that it
            // is given as SharedControlsPage.
            _tabMatrix = new UltraTabControl();
            _ultraTabSharedControlsPage1 = new UltraTabSharedControlsPage();
            _btnCreatComponent = new UltraButton();

            ((System.ComponentModel.ISupportInitialize)(_cardViewManager.ToolBar)).BeginInit();
            // Every BeginInit and SuspendLayout from here on has a matching EndInit or
            // ResumeLayout at the end of the method. A control added to one list must be added to
            // the other.
            _ultraTabPageControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(_splitContainer1)).BeginInit();
            // Each split panel is a control with its own child collection, so it is suspended
            // separately from the SplitContainer that holds it. Both are resumed separately at the
            // end.
            _splitContainer1.Panel1.SuspendLayout();
            _splitContainer1.Panel2.SuspendLayout();
            _splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(_txtNotes)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(_txtDesc3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(_txtLookupCode)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(_txtSubDesc2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(_txtDescription)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(_txtSubDesc1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(_cmbBarcode)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(_txtCost)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(_txtPrice)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(_cmbItemTax)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(_cmbSupplier)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(_cmbCategory)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(_cmbDepartment)).BeginInit();
            // Page 2's containers are suspended from the outside in: the page, the outer table,
            // the two caption panels, then the dimension table.
            _ultraTabPageControl2.SuspendLayout();
            _tableLayoutPanel1.SuspendLayout();
            _panel2.SuspendLayout();
            _panel1.SuspendLayout();
            _tableLayoutPanel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(_grdCompItem)).BeginInit();
            // Pages 3 and 4 and their containers. The grid inside _pnlStoreTaxGrid is covered by
            // the BeginInit on _listStoreTaxGrid a few lines below.
            _ultraTabPageControl3.SuspendLayout();
            _ultraTabPageControl4.SuspendLayout();
            _tableLayoutPanel3.SuspendLayout();
            _pnlStoreTaxGrid.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(_cmbQty3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(_cmbDisplayQty)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(_cmbDisplayStore)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(_cmbQty2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(_cmbQty1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(_grdQuantity)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(_listStoreTaxGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(_tabMatrix)).BeginInit();
            // The tab control gets both BeginInit and SuspendLayout here. At the end it gets
            // EndInit and then ResumeLayout, in that order.
            _tabMatrix.SuspendLayout();
            // The form is suspended last here and resumed last at the end, so no layout runs on it
            // until every child is fully configured.
            _form.SuspendLayout();

            _cardViewManager.ToolBar.MenuSettings.ForceSerialization = true;
            // The image is given by name rather than as an Image object. The content area and the
            // header of the 2010 application menu each get their own Appearance carrying the same
            // name, so either one can be changed without touching the other.
            var ap = new Infragistics.Win.Appearance();
            ap.Image = "SelneRia_Large 32.ico";
            _cardViewManager.ToolBar.Ribbon.ApplicationMenu2010.ContentArea.Settings.Appearance = ap;
            var ap1 = new Infragistics.Win.Appearance();
            ap1.Image = "SelneRia_Large 32.ico";
            _cardViewManager.ToolBar.Ribbon.ApplicationMenu2010.HeaderAppearance = ap1;
            // The ribbon is made visible here. Its application menu is the one whose content area
            // and header were given images just above.
            _cardViewManager.ToolBar.Ribbon.Visible = true;
            // Customizing, docking at the bottom, left or right, floating and hiding are all
            // turned off, which keeps the ribbon toolbar fixed in place.
            _cardViewManager.ToolBar.ToolbarSettings.AllowCustomize = DefaultableBoolean.False;
            _cardViewManager.ToolBar.ToolbarSettings.AllowDockBottom = DefaultableBoolean.False;
            _cardViewManager.ToolBar.ToolbarSettings.AllowDockLeft = DefaultableBoolean.False;
            _cardViewManager.ToolBar.ToolbarSettings.AllowDockRight = DefaultableBoolean.False;
            _cardViewManager.ToolBar.ToolbarSettings.AllowFloating = DefaultableBoolean.False;
            _cardViewManager.ToolBar.ToolbarSettings.AllowHiding = DefaultableBoolean.False;

            // Page 1 holds only the split container, which fills it. Every General field therefore
            // lives in Panel1 or Panel2.
            _ultraTabPageControl1.Controls.Add(_splitContainer1);
            // Pages that are not selected start off-screen. The tab control moves the selected
            // page into its client area.
            _ultraTabPageControl1.Location = new Point(-10000, -10000);
            // Name is set separately from the field. Lookups such as Controls.Find or
            // Controls[name] match this string, not the C# field name.
            _ultraTabPageControl1.Name = "ultraTabPageControl1";
            // Every page is 1239 x 548. That is the 1243 x 574 tab control less 4 px of width and
            // 26 px of height, and page 2's location (1, 23) shows where a page sits inside it.
            _ultraTabPageControl1.Size = new Size(1239, 548);

            // Fill docking sizes the split container to the page, so the Size set further down is
            // only its starting value.
            _splitContainer1.Dock = DockStyle.Fill;
            _splitContainer1.IsSplitterFixed = true;
            _splitContainer1.Location = new Point(0,0);
            _splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            _splitContainer1.Panel1.Controls.Add(_txtNotes);
            // Focus order in Panel1 follows the TabIndex values set below rather than this Add
            // order: lookup code 1, description 3, sub-descriptions 5, 7 and 9, notes 11. The
            // labels take the even numbers.
            _splitContainer1.Panel1.Controls.Add(_ultraLabel9);
            _splitContainer1.Panel1.Controls.Add(_ultraLabel10);
            _splitContainer1.Panel1.Controls.Add(_lblSubDescription1);
            _splitContainer1.Panel1.Controls.Add(_lblSubDescription2);
            _splitContainer1.Panel1.Controls.Add(_ultraLabel15);
            _splitContainer1.Panel1.Controls.Add(_lblSubDescription3);
            _splitContainer1.Panel1.Controls.Add(_ultraLabel14);
            _splitContainer1.Panel1.Controls.Add(_txtDesc3);
            _splitContainer1.Panel1.Controls.Add(_txtLookupCode);
            _splitContainer1.Panel1.Controls.Add(_txtSubDesc2);
            _splitContainer1.Panel1.Controls.Add(_txtDescription);
            _splitContainer1.Panel1.Controls.Add(_txtSubDesc1);
            // 
            // splitContainer1.Panel2
            // 
            _splitContainer1.Panel2.Controls.Add(_cmbBarcode);
            // Focus order in Panel2 runs department, category, item tax, price, cost, supplier,
            // barcode by TabIndex (15 to 25). Department and category both carry 15, so for those
            // two the order falls back to their z-order.
            _splitContainer1.Panel2.Controls.Add(_txtCost);
            _splitContainer1.Panel2.Controls.Add(_ultraLabel16);
            _splitContainer1.Panel2.Controls.Add(_txtPrice);
            _splitContainer1.Panel2.Controls.Add(_ultraLabel17);
            _splitContainer1.Panel2.Controls.Add(_cmbItemTax);
            _splitContainer1.Panel2.Controls.Add(_ultraLabel18);
            _splitContainer1.Panel2.Controls.Add(_ultraLabel19);
            _splitContainer1.Panel2.Controls.Add(_cmbSupplier);
            _splitContainer1.Panel2.Controls.Add(_ultraLabel20);
            _splitContainer1.Panel2.Controls.Add(_cmbCategory);
            _splitContainer1.Panel2.Controls.Add(_ultraLabel21);
            _splitContainer1.Panel2.Controls.Add(_cmbDepartment);
            _splitContainer1.Panel2.Controls.Add(_ultraLabel22);
            _splitContainer1.Size = new Size(1239, 548);
            // With SplitterWidth 10, Panel2 gets 1239 - 664 - 10 = 565 px. IsSplitterFixed stops
            // the user from dragging it, so this width only changes when the whole container
            // resizes.
            _splitContainer1.SplitterDistance = 664;
            _splitContainer1.SplitterWidth = 10;
            _splitContainer1.TabIndex = 5;

            // Anchored on all four sides, so the notes box grows in both directions with Panel1.
            // The fields above it only stretch sideways.
            _txtNotes.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom)
                                                        | AnchorStyles.Left)
                                                       | AnchorStyles.Right)));
            // The editors in Panel1 start at x = 131. Most end at 131 + 528 = 659, which is 5 px
            // inside the 664 px Panel1. The description box is 524 wide and ends at 655.
            _txtNotes.Location = new Point(131, 157);
            // Multiline together with ScrollBars.Both gives the notes box scroll bars in both
            // directions once its text outgrows the visible area.
            _txtNotes.Multiline = true;
            _txtNotes.Name = "txtNotes";
            _txtNotes.Scrollbars = ScrollBars.Both;
            _txtNotes.Size = new Size(528, 314);
            _txtNotes.TabIndex = 11;

            // Each label on this form gets its own new Appearance with a transparent back color,
            // so the container's background shows behind the text. The one exception is a23, which
            // two labels share.
            var a1 = new Infragistics.Win.Appearance();
            a1.BackColor = Color.Transparent;
            _ultraLabel9.Appearance = a1;
            _ultraLabel9.Location = new Point(17, 24);
            _ultraLabel9.Name = "ultraLabel9";
            _ultraLabel9.Size = new Size(110, 21);
            _ultraLabel9.TabIndex = 0;
            // Captions are read from the resource classes once, when this line runs, so a later
            // culture change does not update them. The trailing colon is added in code and is not
            // part of the resource string.
            _ultraLabel9.Text = global::MELDADEX.APP.Resources.AppResource.LBL_MATR_LOOKUP_CODE + ":";

            var a2 = new Infragistics.Win.Appearance();
            a2.BackColor = Color.Transparent;
            _ultraLabel10.Appearance = a2;
            _ultraLabel10.Location = new Point(17, 51);
            _ultraLabel10.Name = "ultraLabel10";
            _ultraLabel10.Size = new Size(108, 21);
            _ultraLabel10.TabIndex = 2;
            _ultraLabel10.Text = MELDADEX.APP.Resources.AppResource.FLD_ITEM_DESC + ":";

            var a3 = new Infragistics.Win.Appearance();
            a3.BackColor = Color.Transparent;
            _lblSubDescription1.Appearance = a3;
            // Rows in Panel1 step down by about 27 px. Labels sit at y = 24, 51, 80, 107, 131 and
            // 157, and their editors sit at 22, 49, 76, 103, 130 and 157.
            _lblSubDescription1.Location = new Point(17, 80);
            // The Name strings do not always follow the field name. _lblSubDescription1,
            // _lblSubDescription2 and _lblSubDescription3 are named ultraLabel11, ultraLabel12 and
            // ultraLabel13, so a lookup by Name must use those strings.
            _lblSubDescription1.Name = "ultraLabel11";
            _lblSubDescription1.Size = new Size(108, 21);
            _lblSubDescription1.TabIndex = 4;
            _lblSubDescription1.Text = MELDADEX.APP.Resources.AppResource.LBL_SUB_DESC_1 + ":";

            var a4 = new Infragistics.Win.Appearance();
            a4.BackColor = Color.Transparent;
            _lblSubDescription2.Appearance = a4;
            _lblSubDescription2.Location = new Point(17, 107);
            _lblSubDescription2.Name = "ultraLabel12";
            _lblSubDescription2.Size = new Size(108, 21);
            _lblSubDescription2.TabIndex = 6;
            _lblSubDescription2.Text = MELDADEX.APP.Resources.AppResource.LBL_SUB_DESC_2 + ":";

            // Anchored Bottom, Left and Right but not Top, so the note keeps its 44 px height,
            // moves down as Panel1 grows taller and stretches across Panel1's width.
            _ultraLabel15.Anchor = ((AnchorStyles)(((AnchorStyles.Bottom | AnchorStyles.Left)
                                                    | AnchorStyles.Right)));
            var a5 = new Infragistics.Win.Appearance();
            a5.BackColor = Color.Transparent;
            _ultraLabel15.Appearance = a5;
            // _txtNotes ends at y = 157 + 314 = 471, and this label starts 6 px lower at 477. Both
            // are anchored to the bottom, so the gap stays the same when the panel grows.
            _ultraLabel15.Location = new Point(7, 477);
            _ultraLabel15.Name = "ultraLabel15";
            // Starting at x = 7 with a width of 656, the note ends at 663, 1 px inside the 664 px
            // Panel1.
            _ultraLabel15.Size = new Size(656, 44);
            _ultraLabel15.TabIndex = 2;
            // This caption is a note and not a field label, so no colon is appended to it.
            _ultraLabel15.Text = MELDADEX.APP.Resources.AppResource.LBL_NOTE_FOR_MATRIX;

            var a6 = new Infragistics.Win.Appearance();
            a6.BackColor = Color.Transparent;
            _lblSubDescription3.Appearance = a6;
            _lblSubDescription3.Location = new Point(17, 131);
            _lblSubDescription3.Name = "ultraLabel13";
            _lblSubDescription3.Size = new Size(108, 21);
            _lblSubDescription3.TabIndex = 8;
            _lblSubDescription3.Text = MELDADEX.APP.Resources.AppResource.LBL_SUB_DESC_3 + ":";

            var a7 = new Infragistics.Win.Appearance();
            a7.BackColor = Color.Transparent;
            _ultraLabel14.Appearance = a7;
            _ultraLabel14.Location = new Point(17, 157);
            _ultraLabel14.Name = "ultraLabel14";
            _ultraLabel14.Size = new Size(108, 21);
            _ultraLabel14.TabIndex = 10;
            _ultraLabel14.Text = MELDADEX.APP.Resources.AppResource.CUST_LBL_NOTES + ":";

            _txtDesc3.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
            _txtDesc3.Location = new Point(131, 130);
            _txtDesc3.MaxLength = 30;
            _txtDesc3.Name = "txtDesc3";
            _txtDesc3.Size = new Size(528, 21);
            _txtDesc3.TabIndex = 9;

            _txtLookupCode.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
            _txtLookupCode.Location = new Point(131, 22);
            // The lookup code is capped at 25 characters. The description and the three
            // sub-description fields are capped at 30.
            _txtLookupCode.MaxLength = 25;
            _txtLookupCode.Name = "txtLookupCode";
            _txtLookupCode.Size = new Size(528, 21);
            _txtLookupCode.TabIndex = 1;

            _txtSubDesc2.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
            _txtSubDesc2.Location = new Point(131, 103);
            _txtSubDesc2.MaxLength = 30;
            _txtSubDesc2.Name = "txtSubDesc2";
            _txtSubDesc2.Size = new Size(528, 21);
            _txtSubDesc2.TabIndex = 7;

            _txtDescription.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
            _txtDescription.Location = new Point(131, 49);
            _txtDescription.MaxLength = 30;
            _txtDescription.Name = "txtDescription";
            _txtDescription.Size = new Size(524, 21);
            _txtDescription.TabIndex = 3;

            _txtSubDesc1.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
            _txtSubDesc1.Location = new Point(131, 76);
            _txtSubDesc1.MaxLength = 30;
            _txtSubDesc1.Name = "txtSubDesc1";
            _txtSubDesc1.Size = new Size(528, 21);
            _txtSubDesc1.TabIndex = 5;

            _cmbBarcode.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
            // DropDown style lets the user type a value as well as pick one from the list.
            // ValueMember Id and DisplayMember Name expect the bound items to expose members with
            // those exact names. The supplier, category, department and item tax pickers use the
            // same pair.
            _cmbBarcode.DropDownStyle = Infragistics.Win.DropDownStyle.DropDown;
            _cmbBarcode.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.WindowsVista;
            // In Panel2 the labels sit at x = 6 or 9 and the editors at x = 79 to 81. The combos
            // end near x = 389 and, being anchored left and right, widen with Panel2, which starts
            // at 565 px.
            _cmbBarcode.Location = new Point(79, 187);
            _cmbBarcode.Name = "cmbBarcode";
            _cmbBarcode.Size = new Size(310, 21);
            _cmbBarcode.TabIndex = 25;
            _cmbBarcode.ValueMember = "Id";
            _cmbBarcode.DisplayMember = "Name";

            // Panel2 rows: department y = 24, category 51, item tax 80, price 107, cost 134,
            // supplier 161 and barcode 187. Each editor shares its row's y with its label, give or
            // take 1 px.
            _txtCost.Location = new Point(81, 134);
            _txtCost.Name = "txtCost";
            // Decimal numeric type keeps cost and price as decimal values, so amounts such as
            // 12.50 are held without binary rounding. Unlike the combos, these two editors are not
            // anchored and stay 132 px wide.
            _txtCost.NumericType = NumericType.Decimal;
            // A space as the prompt character makes unfilled positions show blank rather than the
            // editor's default prompt.
            _txtCost.PromptChar = ' ';
            _txtCost.Size = new Size(132, 21);
            _txtCost.TabIndex = 21;

            var a8 = new Infragistics.Win.Appearance();
            a8.BackColor = Color.Transparent;
            _ultraLabel16.Appearance = a8;
            _ultraLabel16.Location = new Point(6, 26);
            _ultraLabel16.Name = "ultraLabel16";
            _ultraLabel16.Size = new Size(74, 21);
            _ultraLabel16.TabIndex = 12;
            // This caption pairs with _cmbDepartment at (80, 24), the first row of Panel2.
            _ultraLabel16.Text = MELDADEX.APP.Resources.AppResource.COL_CAP_DEPT + ":";

            _txtPrice.Location = new Point(81, 107);
            _txtPrice.Name = "txtPrice";
            _txtPrice.NumericType = NumericType.Decimal;
            _txtPrice.PromptChar = ' ';
            _txtPrice.Size = new Size(132, 21);
            _txtPrice.TabIndex = 19;

            var a9 = new Infragistics.Win.Appearance();
            a9.BackColor = Color.Transparent;
            _ultraLabel17.Appearance = a9;
            _ultraLabel17.Location = new Point(9, 53);
            _ultraLabel17.Name = "ultraLabel17";
            _ultraLabel17.Size = new Size(69, 21);
            _ultraLabel17.TabIndex = 14;
            _ultraLabel17.Text = MELDADEX.APP.Resources.AppResource.FLD_ITEM_CAT + ":";

            _cmbItemTax.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
            _cmbItemTax.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.WindowsVista;
            _cmbItemTax.DropDownStyle = Infragistics.Win.DropDownStyle.DropDown;
            _cmbItemTax.ValueMember = "Id";
            _cmbItemTax.DisplayMember = "Name";
            _cmbItemTax.Location = new Point(80, 80);
            _cmbItemTax.Name = "cmbItemTax";
            _cmbItemTax.Size = new Size(309, 21);
            _cmbItemTax.TabIndex = 17;
            // Item tax starts disabled. Nothing in this method enables it.
            _cmbItemTax.Enabled = false;

            var a10 = new Infragistics.Win.Appearance();
            a10.BackColor = Color.Transparent;
            _ultraLabel18.Appearance = a10;
            _ultraLabel18.Location = new Point(9, 80);
            _ultraLabel18.Name = "ultraLabel18";
            _ultraLabel18.Size = new Size(72, 21);
            _ultraLabel18.TabIndex = 16;
            // The item tax and cost captions (here and on _ultraLabel20) are used as stored, with
            // no colon appended, unlike the other field labels on this tab.
            _ultraLabel18.Text = MELDADEX.APP.Resources.AppResource.LBL_ITEM_TAX;

            var a11 = new Infragistics.Win.Appearance();
            a11.BackColor = Color.Transparent;
            _ultraLabel19.Appearance = a11;
            _ultraLabel19.Location = new Point(9, 107);
            _ultraLabel19.Name = "ultraLabel19";
            _ultraLabel19.Size = new Size(72, 21);
            _ultraLabel19.TabIndex = 18;
            _ultraLabel19.Text = MELDADEX.APP.Resources.AppResource.LBL_PRICE+":";

            _cmbSupplier.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
            _cmbSupplier.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.WindowsVista;
            _cmbSupplier.DropDownStyle = Infragistics.Win.DropDownStyle.DropDown;
            _cmbSupplier.Location = new Point(79, 161);
            _cmbSupplier.Name = "_cmbSupplier";
            _cmbSupplier.Size = new Size(310, 21);
            _cmbSupplier.TabIndex = 23;
            _cmbSupplier.ValueMember = "Id";
            _cmbSupplier.DisplayMember = "Name";

            // The images come from one serialized ImageListStreamer in the project resources
            // rather than being added one at a time. TransparentColor applies to every image in
            // the list.
            _imageList1.ImageStream = ((ImageListStreamer)(global::MELDADEX.Central.Manager.WinUI.Properties.Resources.imageList2_ImageStream));
            _imageList1.TransparentColor = Color.Transparent;
            // SetKeyName names the image at that position in the stream. The indexes must follow
            // the order in which the images are stored in imageList2_ImageStream.
            _imageList1.Images.SetKeyName(0, "lookup.ico");
            _imageList1.Images.SetKeyName(1, "Delete.BMP");
            _imageList1.Images.SetKeyName(2, "save.ico");

            var a12 = new Infragistics.Win.Appearance();
            a12.BackColor = Color.Transparent;
            _ultraLabel20.Appearance = a12;
            _ultraLabel20.Location = new Point(9, 134);
            _ultraLabel20.Name = "ultraLabel20";
            _ultraLabel20.Size = new Size(72, 21);
            _ultraLabel20.TabIndex = 20;
            _ultraLabel20.Text = MELDADEX.APP.Resources.AppResource.ITEMPRICE_LBL_COST;

            _cmbCategory.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
            _cmbCategory.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.WindowsVista;
            _cmbCategory.DropDownStyle = Infragistics.Win.DropDownStyle.DropDown;
            _cmbCategory.Location = new Point(81, 51);
            _cmbCategory.Name = "_cmbCategory";
            _cmbCategory.Size = new Size(308, 21);
            _cmbCategory.TabIndex = 15;
            _cmbCategory.ValueMember = "Id";
            _cmbCategory.DisplayMember = "Name";

            var a13 = new Infragistics.Win.Appearance();
            a13.BackColor = Color.Transparent;
            _ultraLabel21.Appearance = a13;
            _ultraLabel21.Location = new Point(9, 160);
            _ultraLabel21.Name = "ultraLabel21";
            _ultraLabel21.Size = new Size(69, 21);
            _ultraLabel21.TabIndex = 22;
            _ultraLabel21.Text = MELDADEX.APP.Resources.AppResource.LBL_SUPPLIER+":";

            _cmbDepartment.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
            _cmbDepartment.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.WindowsVista;
            _cmbDepartment.DropDownStyle = Infragistics.Win.DropDownStyle.DropDown;
            _cmbDepartment.Location = new Point(80, 24);
            _cmbDepartment.Name = "_cmbDepartment";
            _cmbDepartment.Size = new Size(309, 21);
            _cmbDepartment.TabIndex = 15;
            _cmbDepartment.ValueMember = "Id";
            _cmbDepartment.DisplayMember = "Name";
            // The only change handler among the General tab's combo boxes.
            _cmbDepartment.SelectionChanged += new System.EventHandler(this.OnDepartmentsSelectionChanged);

            var a14 = new Infragistics.Win.Appearance();
            a14.BackColor = Color.Transparent;
            _ultraLabel22.Appearance = a14;
            _ultraLabel22.Location = new Point(9, 187);
            _ultraLabel22.Name = "ultraLabel22";
            _ultraLabel22.Size = new Size(72, 21);
            _ultraLabel22.TabIndex = 24;
            _ultraLabel22.Text = MELDADEX.APP.Resources.AppResource.ITEM_BARCODE_CAPTION+":";

            // Page 2 holds only _tableLayoutPanel1, which fills it. Every CompItem control is
            // placed by row and column in that table.
            _ultraTabPageControl2.Controls.Add(_tableLayoutPanel1);
            _ultraTabPageControl2.Location = new Point(1, 23);
            _ultraTabPageControl2.Name = "ultraTabPageControl2";
            _ultraTabPageControl2.Size = new Size(1239, 548);

            // Column 0 is 109 px, column 2 is 124 px and column 1 takes the rest. At a width of
            // 1239 that leaves 1239 - 109 - 124 = 1006 px for column 1. Column 2 holds the 118 px
            // buttons plus 3 px margins on each side.
            _tableLayoutPanel1.ColumnCount = 3;
            _tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 109F));
            _tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            _tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 124F));
            // Controls.Add on a TableLayoutPanel takes the column before the row. _panel2 goes to
            // column 0, row 3, and _panel1 goes to column 0, row 0.
            _tableLayoutPanel1.Controls.Add(_panel2, 0, 3);
            _tableLayoutPanel1.Controls.Add(_panel1, 0, 0);
            // Each button goes in column 2 of the row next to the part of _grdCompItem it acts on.
            // Moving the grid's rows means moving these buttons with it.
            _tableLayoutPanel1.Controls.Add(_btnAddItems, 2, 4);
            _tableLayoutPanel1.Controls.Add(_btnRemove, 2, 5);
            _tableLayoutPanel1.Controls.Add(_btnChooseColms, 2, 6);
            // The filter button sits alone in the last 32 px row, under the grid on the left. Rows
            // 0 to 6 add up to 60 + 40 + 158 + 35 + 32 + 33 + 158 = 516, so with a 3 px margin it
            // lands at y = 519.
            _tableLayoutPanel1.Controls.Add(_btnFilter, 0, 7);
            // Row 1 starts at y = 60 and column 2 at x = 109 + 1006 = 1115, so with 3 px margins
            // the create-components button sits at (1118, 63).
            _tableLayoutPanel1.Controls.Add(_btnCreateComp, 2, 1);
            _tableLayoutPanel1.Controls.Add(_tableLayoutPanel2, 0, 1);
            // Rows 0 to 3 take 60 + 40 + 158 + 35 = 293 px, so the grid's top-left cell starts at
            // y = 293 and the grid sits at (3, 296).
            _tableLayoutPanel1.Controls.Add(_grdCompItem, 0, 4);
            _tableLayoutPanel1.Dock = DockStyle.Fill;
            _tableLayoutPanel1.Location = new Point(0, 0);
            _tableLayoutPanel1.Name = "tableLayoutPanel1";
            // There are eight rows. The fixed rows sum to 60 + 40 + 35 + 32 + 33 + 32 = 232 px. At
            // a height of 548 the two 50% rows (2 and 6) share the remaining 316 px, 158 px each.
            // That puts row 3 at y = 258, and _panel2 sits 3 px lower at 261.
            _tableLayoutPanel1.RowCount = 8;
            _tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 60F));
            _tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 40F)); 
            _tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
            _tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 35F));
            _tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 32F));
            _tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 33F));
            _tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
            _tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 32F));
            _tableLayoutPanel1.Size = new Size(1239, 548); 
            _tableLayoutPanel1.TabIndex = 15;

            // Spans all three columns so the caption and its rule run the full width above the
            // component grid.
            _tableLayoutPanel1.SetColumnSpan(_panel2, 3);
            // _panel2 holds the component-items caption with a 1 px rule to its right, drawn as a
            // divider above the grid.
            _panel2.Controls.Add(_ultraLabel7);
            _panel2.Controls.Add(_ultraLabel8);
            _panel2.Dock = DockStyle.Fill;
            _panel2.Location = new Point(3, 261);
            _panel2.Name = "panel2";
            // 1233 x 29 is the 1239 px table width and the 35 px row 3 each less 6 px of margin.
            _panel2.Size = new Size(1233, 29);
            _panel2.TabIndex = 15;

            var a15 = new Infragistics.Win.Appearance();
            a15.BackColor = Color.Transparent;
            _ultraLabel7.Appearance = a15;
            _ultraLabel7.Location = new Point(-1, 3);
            _ultraLabel7.Name = "ultraLabel7";
            _ultraLabel7.Size = new Size(172, 26);
            _ultraLabel7.TabIndex = 4;
            _ultraLabel7.Text = MELDADEX.APP.Resources.AppResource.LBL_COMPO_ITEMS;

            _ultraLabel8.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left)
                                                    | AnchorStyles.Right)));
            _ultraLabel8.BorderStyleInner = Infragistics.Win.UIElementBorderStyle.Solid;
            _ultraLabel8.BorderStyleOuter = Infragistics.Win.UIElementBorderStyle.Solid;
            // The caption runs from x = -1 to 171, so the rule starts 6 px after it. It ends at
            // 177 + 1046 = 1223, 10 px short of the panel edge, and the right anchor keeps that
            // gap as the panel widens.
            _ultraLabel8.Location = new Point(177, 11);
            _ultraLabel8.Name = "ultraLabel8";
            // At a height of 1 px with solid borders, the label draws as a horizontal rule next to
            // the caption. Its Text does not show at this height.
            _ultraLabel8.Size = new Size(1046, 1);
            _ultraLabel8.TabIndex = 10;
            _ultraLabel8.Text = "ultraLabel8";

            // _panel1 fills the 60 px row 0 across all three columns. Less margins, that gives
            // 1233 x 54.
            _tableLayoutPanel1.SetColumnSpan(_panel1, 3);
            _panel1.Controls.Add(_ultraLabel2);
            _panel1.Controls.Add(_ultraLabel6);
            _panel1.Controls.Add(_ultraLabel1);
            _panel1.Dock = DockStyle.Fill;
            _panel1.Location = new Point(3, 3);
            _panel1.Name = "panel1";
            _panel1.Size = new Size(1233, 54);
            _panel1.TabIndex = 14;

            var a16 = new Infragistics.Win.Appearance();
            a16.BackColor = Color.Transparent;
            _ultraLabel2.Appearance = a16;
            // _ultraLabel2 sits below the top-docked _ultraLabel1. Its 168 px width ends at x =
            // 171, where the rule _ultraLabel6 begins.
            _ultraLabel2.Location = new Point(3, 34);
            _ultraLabel2.Name = "ultraLabel2";
            _ultraLabel2.Size = new Size(168, 21);
            _ultraLabel2.TabIndex = 1;
            _ultraLabel2.Text = MELDADEX.APP.Resources.AppResource.LBL_DIM_COMP_ITEM;

            _ultraLabel6.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left)
                                                    | AnchorStyles.Right)));
            _ultraLabel6.BorderStyleInner = Infragistics.Win.UIElementBorderStyle.Solid;
            _ultraLabel6.BorderStyleOuter = Infragistics.Win.UIElementBorderStyle.Solid;
            // The rule runs from x = 171 to 171 + 1055 = 1226, 7 px short of _panel1's 1233 px
            // width. Being right-anchored, it keeps that gap as the panel widens.
            _ultraLabel6.Location = new Point(171, 44);
            _ultraLabel6.Name = "ultraLabel6";
            // A 1 px rule drawn the same way as _ultraLabel8, under the dimension caption.
            _ultraLabel6.Size = new Size(1055, 1);
            _ultraLabel6.TabIndex = 9;
            _ultraLabel6.Text = "ultraLabel6";

            var a17 = new Infragistics.Win.Appearance();
            a17.BackColor = Color.Transparent;
            _ultraLabel1.Appearance = a17;
            // AutoSize with Dock Top lets the label's height follow its text. The 14 px height set
            // below only holds until the first layout.
            _ultraLabel1.AutoSize = true;
            // Dock Top pins the label to the top of _panel1 at full width, whatever its Location
            // says.
            _ultraLabel1.Dock = DockStyle.Top;
            _ultraLabel1.Location = new Point(0, 0);
            _ultraLabel1.Name = "ultraLabel1";
            _ultraLabel1.Size = new Size(1233, 14);
            _ultraLabel1.TabIndex   = 0;
            _ultraLabel1.Text = MELDADEX.APP.Resources.AppResource.LBL_SELECT_DIM_AND_ATTR;

            // Row 4 starts at y = 293, so the Add button sits at y = 296, level with the top of
            // the grid.
            _btnAddItems.Location = new Point(1118, 296);
            _btnAddItems.Name = "btnAddItems";
            _btnAddItems.Size = new Size(118, 25);
            // Add, Remove, Choose Columns and Create Components all carry TabIndex 7 inside
            // _tableLayoutPanel1, so among them focus order falls back to z-order.
            _btnAddItems.TabIndex = 7;
            _btnAddItems.Text = MELDADEX.APP.Resources.CentralResource.LBL_ADD_ITEMS;
            // Click handlers are subscribed once here. A second Initialize call would subscribe
            // them again.
            _btnAddItems.Click += new System.EventHandler(this.btnAddItems_Click);

            // Row 5 starts at 293 + 32 = 325, giving y = 328.
            _btnRemove.Location = new Point(1118, 328);
            _btnRemove.Name = "btnRemove";
            _btnRemove.Size = new Size(118, 25);
            _btnRemove.TabIndex = 7;
            _btnRemove.Text = MELDADEX.APP.Resources.AppResource.BTN_REMOVE;
            _btnRemove.Click += new System.EventHandler(this.btnRemove_Click);

            // Row 6 starts at 325 + 33 = 358, giving y = 361.
            _btnChooseColms.Location = new Point(1118, 361);
            _btnChooseColms.Name = "btnChooseColms";
            _btnChooseColms.Size = new Size(118, 25);
            _btnChooseColms.TabIndex = 7;
            _btnChooseColms.Text = MELDADEX.APP.Resources.AppResource.BTN_CHOOSE_COLS;
            _btnChooseColms.Click += new System.EventHandler(this.btnChooseColms_Click);

            // At 98 px wide, the filter button fits inside the 109 px column 0 with margin to
            // spare.
            _btnFilter.Location = new Point(3, 519);
            _btnFilter.Name = "btnFilter";
            _btnFilter.Size = new Size(98, 25);
            _btnFilter.TabIndex = 8;
            _btnFilter.Text = MELDADEX.APP.Resources.AppResource.LBL_FILTER; 
            _btnFilter.Click += new System.EventHandler(this.btnFilter_Click);

            _btnCreateComp.Location = new Point(1118, 63);
            _btnCreateComp.Name = "btnCreateComp";
            _btnCreateComp.Size = new Size(118, 25);
            _btnCreateComp.TabIndex = 7;
            _btnCreateComp.Text = MELDADEX.APP.Resources.AppResource.CMD_CREATE_COMPO;
            _btnCreateComp.Click += new System.EventHandler(this.OnButtonCreateComponentsClick);

            _tableLayoutPanel2.ColumnCount = 3;
            // Spans columns 0 and 1, which leaves column 2 of row 1 free for _btnCreateComp. 109 +
            // 1006 - 6 px of margin gives the 1109 px width set below.
            _tableLayoutPanel1.SetColumnSpan(_tableLayoutPanel2, 2);
            // Three equal columns share the 1109 px width. That gives cells of 369 or 370 px, and
            // with 3 px margins the dimension controls land at x = 3, 372 and 741 with widths 363,
            // 363 and 365.
            _tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 33.33333F));
            _tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 33.33333F));
            _tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 33.33333F));
            // Dimension 1, 2 and 3 run left to right across row 1, under captions in the same
            // columns of row 0.
            _tableLayoutPanel2.Controls.Add(_ctlDimension3, 2, 1);
            _tableLayoutPanel2.Controls.Add(_ctlDimension2, 1, 1);
            _tableLayoutPanel2.Controls.Add(_ctlDimension1, 0, 1);
            _tableLayoutPanel2.Controls.Add(_ultraLabel3, 0, 0);
            _tableLayoutPanel2.Controls.Add(_ultraLabel4, 1, 0);
            _tableLayoutPanel2.Controls.Add(_ultraLabel5, 2, 0);
            _tableLayoutPanel2.Dock = DockStyle.Fill;
            _tableLayoutPanel2.Location = new Point(3, 63);
            _tableLayoutPanel2.Name = "tableLayoutPanel2";
            _tableLayoutPanel2.RowCount = 2;
            // Covers row 1 (40 px) and the first 50% row (158 px). 198 px minus 6 px of margin
            // gives the 192 px height set below.
            _tableLayoutPanel1.SetRowSpan(_tableLayoutPanel2, 2);
            // Row 0 is 22 px for the captions, so the controls in row 1 start at y = 22 + 3 = 25.
            // Their 164 px height is 192 - 22 - 6.
            _tableLayoutPanel2.RowStyles.Add(new RowStyle(SizeType.Absolute, 22F));
            _tableLayoutPanel2.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            _tableLayoutPanel2.Size = new Size(1109, 192);
            _tableLayoutPanel2.TabIndex = 16;

            // All three dimension controls are given the same fixed background color.
            _ctlDimension3.BackColor = Color.FromArgb(((int)(((byte)(251)))), ((int)(((byte)(250)))), ((int)(((byte)(247)))));
            // Each dimension control starts with DimensionChanged false, so it begins as
            // unchanged.
            _ctlDimension3.DimensionChanged = false;
            _ctlDimension3.Dock = DockStyle.Fill;
            _ctlDimension3.Location = new Point(741, 25);
            _ctlDimension3.Name = "_ctlDimension3";
            _ctlDimension3.Size = new Size(365, 164);
            _ctlDimension3.TabIndex = 5;
            // Called after the layout properties and before Tag, handlers and button keys are set.
            // The same call is made for each of the three controls.
            SetDefaultDimCoulmns(_ctlDimension3);
            // All three dimension controls share OnDimensionSave, OnDimensionSearch and
            // OnDimensionDelete. Tag and the button keys below are the only per-control values set
            // here that set them apart.
            _ctlDimension3.Tag = 3;
            _ctlDimension3.Save += OnDimensionSave;
            _ctlDimension3.Search += OnDimensionSearch;
            _ctlDimension3.Delete += OnDimensionDelete;
            // The keys end in the same digit as the Tag, for example lookup3, delete3 and save3
            // for Tag 3. Keep them unique across the three controls.
            _ctlDimension3.btnlookup.Key = "lookup3";
            _ctlDimension3.btndelete.Key = "delete3";
            _ctlDimension3.btnsave.Key = "save3";

            // Same setup as _ctlDimension3, with Tag 2, TabIndex 3 and keys ending in 2.
            _ctlDimension2.BackColor = Color.FromArgb(((int)(((byte)(251)))), ((int)(((byte)(250)))), ((int)(((byte)(247)))));
            _ctlDimension2.DimensionChanged = false;
            _ctlDimension2.Dock = DockStyle.Fill;
            _ctlDimension2.Location = new Point(372, 25);
            _ctlDimension2.Name = "_ctlDimension2";
            _ctlDimension2.Size = new Size(363, 164);
            _ctlDimension2.TabIndex = 3;
            SetDefaultDimCoulmns(_ctlDimension2);
            _ctlDimension2.Tag = 2;
            _ctlDimension2.Save += OnDimensionSave;
            _ctlDimension2.Search += OnDimensionSearch;
            _ctlDimension2.Delete += OnDimensionDelete;
            _ctlDimension2.btnlookup.Key = "lookup2";
            _ctlDimension2.btndelete.Key = "delete2";
            _ctlDimension2.btnsave.Key = "save2";

            // Same setup again, with Tag 1, TabIndex 1 and keys ending in 1. Across the table,
            // TabIndex runs caption 0, control 1, caption 2, control 3, caption 4, control 5, so
            // focus moves left to right.
            _ctlDimension1.BackColor = Color.FromArgb(((int)(((byte)(251)))), ((int)(((byte)(250)))), ((int)(((byte)(247)))));
            _ctlDimension1.DimensionChanged = false;
            _ctlDimension1.Dock = DockStyle.Fill;
            _ctlDimension1.Location = new Point(3, 25);
            _ctlDimension1.Name = "_ctlDimension1";
            _ctlDimension1.Size = new Size(363, 164);
            _ctlDimension1.TabIndex = 1;
            SetDefaultDimCoulmns(_ctlDimension1);
            _ctlDimension1.Tag = 1;
            _ctlDimension1.Save += OnDimensionSave;
            _ctlDimension1.Search += OnDimensionSearch;
            _ctlDimension1.Delete += OnDimensionDelete;
            _ctlDimension1.btnlookup.Key = "lookup1";
            _ctlDimension1.btndelete.Key = "delete1";
            _ctlDimension1.btnsave.Key = "save1";

			// This DataSet's single table is the data source of _grdCompItem, and its column names
			// become the grid's column keys. Columns.Add(name) creates string columns, so Price
			// holds text here as well.
			DataSet ds = new DataSet();
			DataTable dt = new DataTable();
			ds.Tables.Add(dt);
            // Column keys include their spaces ("Dimension 1" to "Dimension 3"). Any code that
            // reads _grdCompItem cells by key has to use these exact strings.
            dt.Columns.Add("Dimension 1");
			dt.Columns.Add("Dimension 2");
			dt.Columns.Add("Dimension 3");
			dt.Columns.Add("ItemLookupCode");
			dt.Columns.Add("Description");
			dt.Columns.Add("Price");
			dt.Columns.Add("Department");
			dt.Columns.Add("Category");
			
			// Index i of _dimensions holds the control whose Tag is i + 1. Index 0 is
			// _ctlDimension1, Tag 1. Keep this order in step with the Tag values if the array is
			// rebuilt.
			this._dimensions = new IDimensionData[3] { _ctlDimension1, _ctlDimension2, _ctlDimension3 };

            var a18 = new Infragistics.Win.Appearance();
            a18.BackColor = Color.Transparent;
            _ultraLabel3.Appearance = a18;
            // Docked Top in its cell, each caption takes the cell's width (363, 363 and 365 px,
            // matching the controls below) at a height of 16 px within the 22 px row.
            _ultraLabel3.Dock = DockStyle.Top;
            _ultraLabel3.Location = new Point(3, 3);
            _ultraLabel3.Name = "ultraLabel3"; 
            _ultraLabel3.Size = new Size(363, 16);
            _ultraLabel3.TabIndex = 0;
            _ultraLabel3.Text = MELDADEX.APP.Resources.CentralResource.LBL_DIMENSION_1;

            var a19 = new Infragistics.Win.Appearance();
            a19.BackColor = Color.Transparent;
            _ultraLabel4.Appearance = a19;
            _ultraLabel4.Dock = DockStyle.Top;
            _ultraLabel4.Location = new Point(372, 3);
            _ultraLabel4.Name = "ultraLabel4";
            _ultraLabel4.Size = new Size(363, 16);
            _ultraLabel4.TabIndex = 2;
            _ultraLabel4.Text = MELDADEX.APP.Resources.CentralResource.LBL_DIMENSION_2;

            var a20 = new Infragistics.Win.Appearance();
            a20.BackColor = Color.Transparent;
            _ultraLabel5.Appearance = a20;
            _ultraLabel5.Dock = DockStyle.Top;
            _ultraLabel5.Location = new Point(741, 3);
            _ultraLabel5.Name = "ultraLabel5";
            _ultraLabel5.Size = new Size(365, 16);
            _ultraLabel5.TabIndex = 4;
            _ultraLabel5.Text = MELDADEX.APP.Resources.CentralResource.LBL_DIMENSION_3;

            // Spanning columns 0 and 1 gives the grid 109 + 1006 - 6 = 1109 px and leaves column 2
            // free for its buttons.
            _tableLayoutPanel1.SetColumnSpan(_grdCompItem, 2);
            var a21 = new Infragistics.Win.Appearance();
            a21.BackColor = SystemColors.Window;
            a21.BorderColor = SystemColors.InactiveCaption;
            _grdCompItem.DisplayLayout.Appearance = a21;
            // ExtendLastColumn widens the last column to fill any space the others leave, so the
            // grid shows no blank area to the right of its columns.
            _grdCompItem.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ExtendLastColumn;
            _grdCompItem.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            _grdCompItem.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            _grdCompItem.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            _grdCompItem.DisplayLayout.GroupByBox.Hidden = true;
            _grdCompItem.DisplayLayout.MaxColScrollRegions = 1;
            _grdCompItem.DisplayLayout.MaxRowScrollRegions = 1;
            // A single click on a cell enters edit mode with the cell's text selected, so typing
            // replaces the whole value.
            _grdCompItem.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.EditAndSelectText;
            _grdCompItem.DisplayLayout.Override.CellPadding = 0;
            var a22 = new Infragistics.Win.Appearance();
            a22.TextHAlignAsString = "Left";
            _grdCompItem.DisplayLayout.Override.HeaderAppearance = a22;
            // Clicking a header sorts by that column alone. _grdQuantity below uses SortMulti
            // instead.
            _grdCompItem.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortSingle;
            _grdCompItem.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            // No row selector column is shown, so rows are picked by clicking their cells.
            _grdCompItem.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            // ScrollToFill stops scrolling once the last row reaches the bottom of the grid rather
            // than scrolling it up to the top.
            _grdCompItem.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            _grdCompItem.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            _grdCompItem.DisplayLayout.ViewStyle = Infragistics.Win.UltraWinGrid.ViewStyle.SingleBand;
            // Group-by view is turned on, but GroupByBox.Hidden is true, so there is no box to
            // drag column headers into.
            _grdCompItem.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy; 
            _grdCompItem.Dock = DockStyle.Fill;
            _grdCompItem.Location = new Point(3, 296);
            _grdCompItem.Name = "grdCompItem";
            // Rows 4, 5 and 6 give 32 + 33 + 158 = 223 px, minus 6 px of margin, which matches the
            // 217 px height. The Add, Remove and Choose Columns buttons sit in column 2 of these
            // same three rows, beside the grid.
            _tableLayoutPanel1.SetRowSpan(_grdCompItem, 3);
            _grdCompItem.Size = new Size(1109, 217);
            _grdCompItem.TabIndex = 6;
            _grdCompItem.Text = "ultraGrid4";
			// The grid is bound to the DataSet, which has one table, so it shows a single band.
			// That matches ViewStyle.SingleBand above.
			_grdCompItem.DataSource = ds;
			// CellListSelect fires when a value is picked from a cell's drop-down list.
			// BeforeRowsDeleted runs before the rows are removed.
			_grdCompItem.CellListSelect += new Infragistics.Win.UltraWinGrid.CellEventHandler(this.grdCompItem_CellListSelect);
			_grdCompItem.BeforeRowsDeleted += new Infragistics.Win.UltraWinGrid.BeforeRowsDeletedEventHandler(this._grdCompItem_BeforeRowsDeleted);

            // Page 3 holds _tableLayoutPanel3 and starts off-screen like page 1.
            _ultraTabPageControl3.Controls.Add(this._tableLayoutPanel3);
            _ultraTabPageControl3.Location = new System.Drawing.Point(-10000, -10000);
            _ultraTabPageControl3.Name = "ultraTabPageControl3";
            _ultraTabPageControl3.Size = new Size(1239, 548);

            _tableLayoutPanel3.ColumnCount = 3;
            // The three percentages add up to 100.00001 rather than exactly 100. Column 1 is left
            // empty in rows 1 and 2, so the quantity and store pickers sit under the outer
            // columns.
            _tableLayoutPanel3.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 33.33333F));
            _tableLayoutPanel3.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 33.33334F));
            _tableLayoutPanel3.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 33.33334F));
            // Layout of page 3: row 0 holds the instructions across all columns, row 1 the
            // captions, row 2 the two display pickers, row 3 the three quantity pickers and row 4
            // the grid.
            _tableLayoutPanel3.Controls.Add(_ultraLabel23, 0, 0);
            _tableLayoutPanel3.Controls.Add(_ultraLabel24, 0, 1);
            _tableLayoutPanel3.Controls.Add(lblStore, 2, 1);
            _tableLayoutPanel3.Controls.Add(_cmbDisplayQty, 0, 2);
            _tableLayoutPanel3.Controls.Add(_cmbDisplayStore, 2, 2);
            // At 1239 px the three columns come to 412, 413 and 414 px. With 3 px margins that
            // puts the quantity pickers at x = 3, 415 and 828 with widths 406, 407 and 408.
            _tableLayoutPanel3.Controls.Add(_cmbQty1, 0, 3);
            _tableLayoutPanel3.Controls.Add(_cmbQty2, 1, 3);
            _tableLayoutPanel3.Controls.Add(_cmbQty3, 2, 3);
            _tableLayoutPanel3.Controls.Add(_grdQuantity, 0, 4);
            _tableLayoutPanel3.Dock = DockStyle.Fill;
            _tableLayoutPanel3.Location = new Point(0, 0);
            _tableLayoutPanel3.Name = "tableLayoutPanel3";
            _tableLayoutPanel3.RowCount = 5;
            // The four fixed rows take 45 + 20 + 32 + 32 = 129 px. At a height of 548, the 100%
            // row left for _grdQuantity is 419 px, which is the 413 px height minus margins. That
            // is why its location starts at y = 132.
            _tableLayoutPanel3.RowStyles.Add(new RowStyle(SizeType.Absolute, 45F)); 
            _tableLayoutPanel3.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            _tableLayoutPanel3.RowStyles.Add(new RowStyle(SizeType.Absolute, 32F));
            _tableLayoutPanel3.RowStyles.Add(new RowStyle(SizeType.Absolute, 32F));
            _tableLayoutPanel3.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            _tableLayoutPanel3.Size = new Size(1239, 548);
            _tableLayoutPanel3.TabIndex = 4;

            // This runs while _listStoreTaxGrid is inside its BeginInit block and before the two
            // handlers below are attached. Any events the setup raises therefore reach neither
            // handler.
            InitializeStoreTabGrid(_listStoreTaxGrid, null, null);

            _listStoreTaxGrid.AfterCellListCloseUp += new Infragistics.Win.UltraWinGrid.CellEventHandler(this.OnAfterStoreTaxTabCellUpdate);
            _listStoreTaxGrid.BeforeCellActivate += _listStoreTaxGrid_BeforeCellActivate;

            // Order matters: the grid goes into the panel, then the panel goes into tab page 4.
            // Both containers were created earlier, so neither argument is null here.
            InitializeStoreTabPanel(_pnlStoreTaxGrid,_listStoreTaxGrid);

            InitializeStoreTabPage(_ultraTabPageControl4,_pnlStoreTaxGrid);

            // Docked Top in their cells, the quantity pickers take the cell's width and keep their
            // own 21 px height.
            _cmbQty3.Dock = DockStyle.Top;
            _cmbQty3.DropDownStyle = Infragistics.Win.DropDownStyle.DropDown;
            _cmbQty3.Location = new Point(828, 100);
            _cmbQty3.Name = "cmbQty3";
            _cmbQty3.Size = new Size(408, 21);
            _cmbQty3.TabIndex = 1;

            var a23 = new Infragistics.Win.Appearance();
            a23.BackColor = Color.Transparent;
            _ultraLabel24.Appearance = a23;
            // Row 1 starts at y = 45, so with a 3 px margin both captions in that row sit at y =
            // 48.
            _ultraLabel24.Location = new Point(3, 48);
            _ultraLabel24.Name = "ultraLabel24";
            _ultraLabel24.Size = new Size(141, 14);
            _ultraLabel24.TabIndex = 0;
            _ultraLabel24.Text = MELDADEX.APP.Resources.AppResource.LBL_DISPLAY_THESE_QTYS + ":";

            a23.BackColor = Color.Transparent;
            // lblStore gets the same Appearance object as _ultraLabel24, not a copy. A change made
            // through either label's Appearance shows on both.
            lblStore.Appearance = a23;
            // Inside a TableLayoutPanel the cell decides the position. That is why lblStore and
            // _ultraLabel24 can both list (3, 48) yet sit in different columns, 2 and 0.
            lblStore.Location = new Point(3, 48);
            lblStore.Name = "lblStore";
            lblStore.Size = new Size(141, 14);
            lblStore.TabIndex = 0;
            lblStore.Text = MELDADEX.APP.Resources.AppResource.COL_STOREID;

            _cmbDisplayQty.Dock = DockStyle.Top;
            _cmbDisplayQty.DropDownStyle = Infragistics.Win.DropDownStyle.DropDown;
            // Row 2 starts at 45 + 20 = 65, giving y = 68.
            _cmbDisplayQty.Location = new Point(3, 68);
            _cmbDisplayQty.Name = "cmbDisplayQty";
            _cmbDisplayQty.Size = new Size(406, 21);
            _cmbDisplayQty.TabIndex = 1;
            _cmbDisplayQty.SelectionChanged += new System.EventHandler(this.cmbDisplayQty_SelectionChanged);

            _cmbDisplayStore.Dock = DockStyle.Top;
            _cmbDisplayStore.DropDownStyle = Infragistics.Win.DropDownStyle.DropDown;
            _cmbDisplayStore.Location = new Point(60, 68);
            _cmbDisplayStore.Name = "cmbDisplayStore";
            _cmbDisplayStore.Size = new Size(406, 21);
            // The store picker is bound by Id and Name. The quantity pickers set no ValueMember or
            // DisplayMember here.
            _cmbDisplayStore.ValueMember = "Id";
            _cmbDisplayStore.DisplayMember = "Name";
            _cmbDisplayStore.TabIndex = 1;
            _cmbDisplayStore.SelectionChanged += new System.EventHandler(this.OnStoresSelectionChanged);

            var a25 = new Infragistics.Win.Appearance();
            a25.BackColor = Color.Transparent;
            _ultraLabel23.Appearance = a25;
            // The instruction label spans all three columns of row 0.
            _tableLayoutPanel3.SetColumnSpan(_ultraLabel23, 3);
            _ultraLabel23.Location = new Point(3, 3);
            _ultraLabel23.Name = "ultraLabel23";
            _ultraLabel23.Size = new Size(618, 21);
            _ultraLabel23.TabIndex = 0;
            _ultraLabel23.Text = MELDADEX.APP.Resources.AppResource.LBL_SELECT_QTY_VALUES;

            _cmbQty2.Dock = DockStyle.Top;
            _cmbQty2.DropDownStyle = Infragistics.Win.DropDownStyle.DropDown;
            _cmbQty2.Location = new Point(415, 100);
            _cmbQty2.Name = "cmbQty2";
            _cmbQty2.Size = new Size(407, 21);
            _cmbQty2.TabIndex = 1;

            _cmbQty1.Dock = DockStyle.Top;
            _cmbQty1.DropDownStyle = Infragistics.Win.DropDownStyle.DropDown;
            // Row 3 starts at 45 + 20 + 32 = 97, giving y = 100 for all three quantity pickers.
            _cmbQty1.Location = new Point(3, 100);
            _cmbQty1.Name = "cmbQty1";
            _cmbQty1.Size = new Size(406, 21);
            _cmbQty1.TabIndex = 1;

            // Spanning three columns gives the grid the full 1239 - 6 = 1233 px width.
            _tableLayoutPanel3.SetColumnSpan(_grdQuantity, 3);
            var a26 = new Infragistics.Win.Appearance();
            a26.BackColor = SystemColors.Window;
            a26.BorderColor = SystemColors.InactiveCaption;
            _grdQuantity.DisplayLayout.Appearance = a26;
            _grdQuantity.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ExtendLastColumn;
            _grdQuantity.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            _grdQuantity.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            var a27 = new Infragistics.Win.Appearance();
            a27.BackColor = SystemColors.ActiveBorder;
            a27.BackColor2 = SystemColors.ControlDark;
            a27.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            a27.BorderColor = SystemColors.Window;
            _grdQuantity.DisplayLayout.GroupByBox.Appearance = a27;
            var a28 = new Infragistics.Win.Appearance();
            a28.ForeColor = SystemColors.GrayText;
            _grdQuantity.DisplayLayout.GroupByBox.BandLabelAppearance = a28;
            _grdQuantity.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            _grdQuantity.DisplayLayout.GroupByBox.Hidden = true;
            var a29 = new Infragistics.Win.Appearance();
            a29.BackColor = SystemColors.ControlLightLight;
            a29.BackColor2 = SystemColors.Control;
            a29.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            a29.ForeColor = SystemColors.GrayText;
            _grdQuantity.DisplayLayout.GroupByBox.PromptAppearance = a29;
            _grdQuantity.DisplayLayout.MaxColScrollRegions = 1;
            _grdQuantity.DisplayLayout.MaxRowScrollRegions = 1;
            var a30 = new Infragistics.Win.Appearance();
            a30.BackColor = SystemColors.Window;
            a30.ForeColor = SystemColors.ControlText;
            // The active row takes the system highlight colors, but the active cell keeps the
            // window colors, so the cell being edited stands out inside a highlighted row.
            _grdQuantity.DisplayLayout.Override.ActiveCellAppearance = a30;
            var a31 = new Infragistics.Win.Appearance();
            a31.BackColor = SystemColors.Highlight;
            a31.ForeColor = SystemColors.HighlightText;
            _grdQuantity.DisplayLayout.Override.ActiveRowAppearance = a31;
            // Dotted borders between cells and rows, drawn in the silver border color from the
            // cell and row appearances.
            _grdQuantity.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
            _grdQuantity.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
            var a32 = new Infragistics.Win.Appearance();
            a32.BackColor = SystemColors.Window;
            _grdQuantity.DisplayLayout.Override.CardAreaAppearance = a32;
            var a33 = new Infragistics.Win.Appearance();
            a33.BorderColor = Color.Silver;
            // Text that does not fit a cell is cut off with an ellipsis character.
            a33.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            _grdQuantity.DisplayLayout.Override.CellAppearance = a33;
            _grdQuantity.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.EditAndSelectText;
            _grdQuantity.DisplayLayout.Override.CellPadding = 0;
            var a34 = new Infragistics.Win.Appearance();
            a34.BackColor = SystemColors.Control;
            a34.BackColor2 = SystemColors.ControlDark;
            a34.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            a34.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            a34.BorderColor = SystemColors.Window;
            _grdQuantity.DisplayLayout.Override.GroupByRowAppearance = a34;
            var a35 = new Infragistics.Win.Appearance();
            a35.TextHAlignAsString = "Left";
            _grdQuantity.DisplayLayout.Override.HeaderAppearance = a35;
            // Multi-column sort, unlike the single-column sort on _grdCompItem.
            _grdQuantity.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            _grdQuantity.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            var a36 = new Infragistics.Win.Appearance();
            a36.BackColor = SystemColors.Window;
            a36.BorderColor = Color.Silver;
            _grdQuantity.DisplayLayout.Override.RowAppearance = a36;
            _grdQuantity.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            var a37 = new Infragistics.Win.Appearance();
            a37.BackColor = SystemColors.ControlLight;
            _grdQuantity.DisplayLayout.Override.TemplateAddRowAppearance = a37;
            _grdQuantity.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            _grdQuantity.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            _grdQuantity.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            _grdQuantity.Dock = DockStyle.Fill;
            _grdQuantity.Location = new Point(3, 132);
            _grdQuantity.Name = "grdQuantity";
            _grdQuantity.Size = new Size(1233, 413);
            _grdQuantity.TabIndex = 2;
            _grdQuantity.Text = "ultraGrid5";
            // InitializeRow fires for each row as the grid creates or refreshes it.
            // AfterCellUpdate fires once an edited value has been written to the row.
            _grdQuantity.AfterCellUpdate += new Infragistics.Win.UltraWinGrid.CellEventHandler(this.grdQuantity_AfterCellUpdate);
            // _grdQuantity gets no DataSource in this method, so the rows that InitializeRow sees
            // come from code elsewhere.
            _grdQuantity.InitializeRow += new Infragistics.Win.UltraWinGrid.InitializeRowEventHandler(this.GrdQuantity_InitializeRow);

            // The shared controls page has to be in the tab control's Controls before
            // SharedControlsPage is pointed at it below.
            _tabMatrix.Controls.Add(_ultraTabSharedControlsPage1);
            // The four pages are added after the shared controls page. Their index in Controls
            // does not decide the tab order, which comes from the Tabs.AddRange order below.
            _tabMatrix.Controls.Add(_ultraTabPageControl1);
            _tabMatrix.Controls.Add(_ultraTabPageControl2);
            _tabMatrix.Controls.Add(_ultraTabPageControl3);
            _tabMatrix.Controls.Add(_ultraTabPageControl4);
            _tabMatrix.Dock = DockStyle.Fill;
            // With Dock Fill the tab control's Location and Size are replaced by layout, so these
            // values only hold until the form lays out.
            _tabMatrix.Location = new Point(8, 151);
            _tabMatrix.Name = "tabMatrix";
            _tabMatrix.SharedControlsPage = _ultraTabSharedControlsPage1;
            _tabMatrix.Size = new Size(1243, 574);
            // The Office 2007 ribbon style draws the tab strip to match the ribbon toolbar above
            // it.
            _tabMatrix.Style = UltraTabControlStyle.Office2007Ribbon;
            _tabMatrix.TabIndex = 14;

            // Tab keys are the strings that Tabs[key] looks tabs up by. TabPage ties each tab to
            // the page control built above it.
            var generalTab = new Infragistics.Win.UltraWinTabControl.UltraTab();
            generalTab.Key = "General";
            generalTab.TabPage = this._ultraTabPageControl1;
            generalTab.Text = MELDADEX.APP.Resources.AppResource.LBL_GENERAL;
            var compItemTab = new Infragistics.Win.UltraWinTabControl.UltraTab();
            compItemTab.Key = "CompItem";
            compItemTab.TabPage = this._ultraTabPageControl2;
            compItemTab.Text = MELDADEX.APP.Resources.AppResource.TAB_COMPO_ITEM;
            var qtyViewTab = new Infragistics.Win.UltraWinTabControl.UltraTab();
            qtyViewTab.Key = "QtyView";
            qtyViewTab.TabPage = this._ultraTabPageControl3;
            qtyViewTab.Text = MELDADEX.APP.Resources.CentralResource.LBL_QUANTITY_VIEW;
            var storeTaxTab = new Infragistics.Win.UltraWinTabControl.UltraTab();
            storeTaxTab.Key = "StoreTax";
            storeTaxTab.TabPage = this._ultraTabPageControl4;
            storeTaxTab.Text = MELDADEX.APP.Resources.CentralResource.LBL_STORE_TAX;
			// The tabs are indexed in this order: 0 General, 1 CompItem, 2 QtyView, 3 StoreTax.
			_tabMatrix.Tabs.AddRange(new Infragistics.Win.UltraWinTabControl.UltraTab[] {
            generalTab,
            compItemTab,
            qtyViewTab,
            storeTaxTab,
            });

            // Attached after the tabs are added, so a selection made while adding them does not
            // reach the handler.
            _tabMatrix.SelectedTabChanged += new Infragistics.Win.UltraWinTabControl.SelectedTabChangedEventHandler(_tabMatrix_SelectedTabChanged);
			
            // The shared controls page starts off-screen like the other unselected pages.
            _ultraTabSharedControlsPage1.Location = new Point(-10000, -10000);
            _ultraTabSharedControlsPage1.Name = "ultraTabSharedControlsPage1";
            _ultraTabSharedControlsPage1.Size = new Size(1239, 548);


            _btnCreatComponent.Location = new Point(619, 70);
            _btnCreatComponent.Name = "ultraButton1";
            _btnCreatComponent.Size = new Size(117, 25);
            _btnCreatComponent.TabIndex = 7;
            _btnCreatComponent.Text = "Create Components";
            _btnCreatComponent.Click += new System.EventHandler(this._btnCreatComponent_Click); 

            // Sizes above were laid out for a 6 x 13 px font. On a system whose font measures 7 x
            // 15, widths scale by 7/6 and heights by 15/13. For example, the 1259 px client width
            // becomes about 1469.
            _form.AutoScaleMode = AutoScaleMode.Font;
            _form.AutoScaleDimensions = new SizeF(6F, 13F);
            // The 1259 x 733 client area holds the toolbar areas added by the card view manager,
            // with the tab control filling what remains.
            _form.ClientSize = new System.Drawing.Size(1259, 733);
            _form.Controls.Add(_tabMatrix);
            // Window icon from the project resources. The minimize box, maximize box and size grip
            // leave the form freely resizable.
            _form.Icon = Properties.Resources.ItemsIcon;
            _form.MinimizeBox = true;
            _form.MaximizeBox = true;
            _form.Name = "frmCreateMatrixItem";
            _form.SizeGripStyle = SizeGripStyle.Show;
            _form.Text = MELDADEX.APP.Resources.AppResource.LBL_ITEM_MATRIX;
            // Load fires once, before the form is first shown and after Initialize has returned,
            // so OnformLoad sees every control built here.
            _form.Load += OnformLoad;
            // With Dock set, WinForms lays out docked controls in reverse z-order. Putting the
            // Fill-docked tab control at index 0 makes it the last one laid out, so it takes only
            // the space left over by the toolbar areas the card view manager added to the form.
            _form.Controls.SetChildIndex(this._tabMatrix, 0);

            ((System.ComponentModel.ISupportInitialize)(_cardViewManager.ToolBar)).EndInit();
            // ResumeLayout(false) ends the suspension without laying out again right away. The
            // PerformLayout calls that follow do it only for the containers that need an immediate
            // pass.
            _ultraTabPageControl1.ResumeLayout(false);
            // Each split panel is resumed without a layout and then gets one explicit pass, so its
            // anchored editors are placed before the container itself resumes.
            _splitContainer1.Panel1.ResumeLayout(false);
            _splitContainer1.Panel1.PerformLayout();
            _splitContainer1.Panel2.ResumeLayout(false);
            _splitContainer1.Panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._splitContainer1)).EndInit();
            // The split container resumes only after both of its panels and its own EndInit.
            this._splitContainer1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(_txtNotes)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(_txtDesc3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(_txtLookupCode)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(_txtSubDesc2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(_txtDescription)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(_txtSubDesc1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(_cmbBarcode)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(_txtCost)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(_txtPrice)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(_cmbItemTax)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(_cmbSupplier)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(_cmbCategory)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(_cmbDepartment)).EndInit();
            // Page 2 and its containers resume from the outside in, the same order in which they
            // were suspended.
            _ultraTabPageControl2.ResumeLayout(false);
            _tableLayoutPanel1.ResumeLayout(false);
            _panel2.ResumeLayout(false);
            _panel1.ResumeLayout(false);
            // _panel1 contains the AutoSize, top-docked _ultraLabel1, so it gets its own layout
            // pass once layout resumes.
            _panel1.PerformLayout();
            _tableLayoutPanel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(_grdCompItem)).EndInit();
            // Pages 3 and 4 resume after page 2. The InitializeStoreTab helpers were called while
            // these blocks were still suspended.
            _ultraTabPageControl3.ResumeLayout(false);
            _ultraTabPageControl4.ResumeLayout(false);
            _pnlStoreTaxGrid.ResumeLayout(false);
            _tableLayoutPanel3.ResumeLayout(false);
            // _tableLayoutPanel3 gets an immediate layout pass, which places the quantity controls
            // and _grdQuantity in their cells before the editors and grids finish EndInit.
            _tableLayoutPanel3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(_cmbQty3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(_cmbDisplayQty)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(_cmbDisplayStore)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(_cmbQty2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(_cmbQty1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(_grdQuantity)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(_listStoreTaxGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(_tabMatrix)).EndInit();
            // The tab control ends its initialization before its layout resumes, matching the
            // BeginInit then SuspendLayout order used at the start.
            _tabMatrix.ResumeLayout(false);
            // The form is resumed last, after every child container and component has finished its
            // own EndInit or ResumeLayout.
            _form.ResumeLayout(false);
        }

        #endregion
    }
}
