/*
 * Drives the supplier-item edit form. It builds the form's controls in code, passes itself to a
 * SupplierItemEditDetailController as the ISupplierItemEditDetailViewModel, and turns grid edits,
 * button clicks and toolbar clicks into controller calls. Callers set the context with SetContext
 * and then call Initialize, which stores the form, initializes the shared card view manager and
 * lays out the tabs. The controller is only started when the form's Load event fires, and the
 * caption then reads the item from that same context. Two grids are bound through the interface
 * methods: one lists the item's suppliers with a Primary flag, the other lists supplier costs.
 * Rows whose model is flagged IsDeleted stay in the bound list but are hidden, and the Refresh
 * interface methods redraw both grids.
 */
using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinMaskedEdit;
using Infragistics.Win.UltraWinTabControl;
using MELDADEX.APP.Core.Shared;
using MELDADEX.APP.Forms;
using MELDADEX.Central.Manager.UiControllers;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Manager.WinBase;
using MELDADEX.Central.Manager.WinUI.Forms;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace MELDADEX.Central.Manager.WinUI.ViewManagers
{
    /// <summary>
    /// Serves both as the form's view manager and as the view-model interface, so the controller
    /// talks back to this same object. Every control field below is null until Initialize has run.
    /// </summary>
    public sealed class SupplierItemEditDetailFormViewManager : IViewManager<frmSupplierItemEdit>, ISupplierItemEditDetailViewModel
    {
        /// <summary>
        /// Shared card behaviour: supplies the ribbon ToolBar configured here and the
        /// changeTracking flag that the delete actions set.
        /// </summary>
        private readonly BaseCardViewManager _cardViewManager;
        /// <summary>
        /// Adds, deletes, primary changes, cost updates, lookups and saving all go through this
        /// controller.
        /// </summary>
        private readonly SupplierItemEditDetailController _controller;
        /// <summary>
        /// Set by Initialize. The layout code and the load and toolbar handlers all read it.
        /// </summary>
        private frmSupplierItemEdit _form;
        /// <summary>
        /// Supplied by SetContext and handed to the controller on form load. The caption also reads
        /// its _ItemModel, so it must be set before the form loads.
        /// </summary>
        private SupplierDiscountDetailContext _context;

        /// <summary>
        /// Created in InitializeComponent. The General tab that holds the pricing group boxes is
        /// added but set invisible.
        /// </summary>
        private UltraTabControl ultraTC;
        private UltraTabSharedControlsPage ultraTabSharedControlsPage1;
        private UltraTabPageControl ultraTabPageControl3;
        private Panel pnlBody;
        private Panel pnlCmd1;
        private UltraTabPageControl ultraTabPageControl4;
        private Panel pnlCmd2;
        private UltraButton cmdCostDel;
        private UltraButton cmdSuplDel;
        private UltraButton cmdSuplAdd;
        private UltraButton cmdCostAdd1;
        private UltraTabPageControl ultraTabPageControl1;
        private SplitContainer splitContainer4;
        private UltraGroupBox grbGeneralPricing;
        private UltraNumericEditor txtPPrice;
        private UltraNumericEditor txtMSRP;
        private UltraNumericEditor txtPriceC;
        private UltraNumericEditor txtPriceB;
        private UltraNumericEditor txtPriceA;
        private UltraNumericEditor txtPProfitMargin;
        private UltraNumericEditor txtPCost;
        private UltraLabel lblMSRP;
        private UltraLabel lblPriceC;
        private UltraLabel lblPriceB;
        private UltraLabel lblPriceA;
        private UltraLabel lblProfitMargin;
        private UltraLabel lblCost;
        private UltraLabel lblPrice;
        private UltraGroupBox grbPriceBound;
        private UltraNumericEditor txtUpperBound;
        private UltraNumericEditor txtLowerBound;
        private UltraLabel lblUpperBound;
        private UltraLabel lblLowerBound;
        private UltraGroupBox grbSalePricing;
        private UltraNumericEditor txtSalePrice;
        private UltraComboEditor cmbSchedule;
        private UltraDateTimeEditor dtpSaleEndDate;
        private UltraDateTimeEditor dtpSaleStartDate;
        private RadioButton optSchedule;
        private RadioButton optPeriod;
        private UltraLabel lblSchedule;
        private UltraLabel lblEndDate;
        private UltraLabel lblStartDate;
        private UltraLabel lblSalePrice;
        private UltraCheckEditor chkItemOnSale;
        private UltraGroupBox grbBuyDownPricing;
        private UltraLabel lblBuyDownQuantity;
        private UltraNumericEditor txtBuydownqty;
        private UltraNumericEditor txtBuydownprice;
        private UltraLabel lblBuyDownPricing;
        private System.Windows.Forms.Label lblPurchaseUOM2;
        private System.Windows.Forms.Label lblPurchaseUOM1;
        private UltraGrid ugSupl;
        private UltraButton cmdSuplPrim;
        private UltraGrid ugCost;

        /// <summary>
        /// Prefix of the window title; OnFormLoadAsync appends the item code and description to it.
        /// </summary>
        private string FORM_CAPTION = MELDADEX.APP.Resources.CentralResource.ITEMPRICE_FORM_CAPTION;

        /// <summary>
        /// Only stores the collaborators; no controls exist until Initialize is called.
        /// </summary>
        public SupplierItemEditDetailFormViewManager(BaseCardViewManager cardViewManager, SupplierItemEditDetailController controller)
        {
            _cardViewManager = cardViewManager;
            _controller = controller;
        }

        /// <summary>
        /// Returns this so the context can be set in the same expression that creates the manager,
        /// before Initialize and before the form loads.
        /// </summary>
        public SupplierItemEditDetailFormViewManager SetContext(SupplierDiscountDetailContext context)
        {
            _context = context;
            return this;
        }

        /// <summary>
        /// Order matters: _form must be set and the card manager initialized before
        /// InitializeComponent, which writes to both the form and the card manager's ToolBar.
        /// </summary>
        public void Initialize(frmSupplierItemEdit form, System.ComponentModel.IContainer container)
        {
            _form = form;
            _cardViewManager.Initialize(form, container);
            InitializeComponent();
        }

        /// <summary>
        /// Builds the whole control tree in code. Every ISupportInitialize component and container
        /// is first put into init or suspended-layout state, then properties and children are set,
        /// and finally all are ended and resumed so layout is deferred to the end. Tab pages start
        /// at -10000,-10000 and are placed by the tab control. The General tab is hidden, leaving
        /// Suppliers (key SP) and Cost (key SC). Both Delete buttons start disabled until a grid
        /// selection enables them, and the form's Load event is wired to OnFormLoadAsync.
        /// </summary>
        private void InitializeComponent()
        {
            var appearance1 = new Infragistics.Win.Appearance();
            var appearance2 = new Infragistics.Win.Appearance();
            var stateEditorButton1 = new StateEditorButton();
            var stateEditorButton2 = new StateEditorButton();
            var appearance3 = new Infragistics.Win.Appearance();
            var appearance4 = new Infragistics.Win.Appearance();
            var appearance5 = new Infragistics.Win.Appearance();
            var appearance6 = new Infragistics.Win.Appearance();
            var appearance7 = new Infragistics.Win.Appearance();
            var appearance8 = new Infragistics.Win.Appearance();
            var appearance9 = new Infragistics.Win.Appearance();
            var appearance10 = new Infragistics.Win.Appearance();
            var appearance11 = new Infragistics.Win.Appearance();
            var appearance12 = new Infragistics.Win.Appearance();
            var ultraTab1 = new UltraTab();
            var ultraTab2 = new UltraTab();
            var ultraTab3 = new UltraTab();
            ultraTabPageControl1 = new UltraTabPageControl();
            splitContainer4 = new SplitContainer();
            grbGeneralPricing = new UltraGroupBox();
            txtPPrice = new UltraNumericEditor();
            txtMSRP = new UltraNumericEditor();
            txtPriceC = new UltraNumericEditor();
            txtPriceB = new UltraNumericEditor();
            txtPriceA = new UltraNumericEditor();
            txtPProfitMargin = new UltraNumericEditor();
            txtPCost = new UltraNumericEditor();
            lblMSRP = new UltraLabel();
            lblPriceC = new UltraLabel();
            lblPriceB = new UltraLabel();
            lblPriceA = new UltraLabel();
            lblProfitMargin = new UltraLabel();
            lblCost = new UltraLabel();
            lblPrice = new UltraLabel();
            grbPriceBound = new UltraGroupBox();
            txtUpperBound = new UltraNumericEditor();
            txtLowerBound = new UltraNumericEditor();
            lblUpperBound = new UltraLabel();
            lblLowerBound = new UltraLabel();
            grbSalePricing = new UltraGroupBox();
            txtSalePrice = new UltraNumericEditor();
            cmbSchedule = new UltraComboEditor();
            dtpSaleEndDate = new UltraDateTimeEditor();
            dtpSaleStartDate = new UltraDateTimeEditor();
            optSchedule = new RadioButton();
            optPeriod = new RadioButton();
            lblSchedule = new UltraLabel();
            lblEndDate = new UltraLabel();
            lblStartDate = new UltraLabel();
            lblSalePrice = new UltraLabel();
            chkItemOnSale = new UltraCheckEditor();
            grbBuyDownPricing = new UltraGroupBox();
            lblBuyDownQuantity = new UltraLabel();
            txtBuydownqty = new UltraNumericEditor();
            txtBuydownprice = new UltraNumericEditor();
            lblBuyDownPricing = new UltraLabel();
            ultraTabPageControl3 = new UltraTabPageControl();
            lblPurchaseUOM1 = new System.Windows.Forms.Label();
            lblPurchaseUOM2 = new System.Windows.Forms.Label();
            pnlCmd1 = new Panel();
            cmdSuplPrim = new UltraButton();
            cmdSuplDel = new UltraButton();
            cmdSuplAdd = new UltraButton();
            ugSupl = new UltraGrid();
            ultraTabPageControl4 = new UltraTabPageControl();
            pnlCmd2 = new Panel();
            cmdCostDel = new UltraButton();
            cmdCostAdd1 = new UltraButton();
            ugCost = new UltraGrid();
            pnlBody = new Panel();
            ultraTC = new UltraTabControl();
            ultraTabSharedControlsPage1 = new UltraTabSharedControlsPage();
            ((System.ComponentModel.ISupportInitialize)_cardViewManager.ToolBar).BeginInit();
            ultraTabPageControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)splitContainer4).BeginInit();
            splitContainer4.Panel1.SuspendLayout();
            splitContainer4.Panel2.SuspendLayout();
            splitContainer4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)grbGeneralPricing).BeginInit();
            grbGeneralPricing.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)txtPPrice).BeginInit();
            ((System.ComponentModel.ISupportInitialize)txtMSRP).BeginInit();
            ((System.ComponentModel.ISupportInitialize)txtPriceC).BeginInit();
            ((System.ComponentModel.ISupportInitialize)txtPriceB).BeginInit();
            ((System.ComponentModel.ISupportInitialize)txtPriceA).BeginInit();
            ((System.ComponentModel.ISupportInitialize)txtPProfitMargin).BeginInit();
            ((System.ComponentModel.ISupportInitialize)txtPCost).BeginInit();
            ((System.ComponentModel.ISupportInitialize)grbPriceBound).BeginInit();
            grbPriceBound.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)txtUpperBound).BeginInit();
            ((System.ComponentModel.ISupportInitialize)txtLowerBound).BeginInit();
            ((System.ComponentModel.ISupportInitialize)grbSalePricing).BeginInit();
            grbSalePricing.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)txtSalePrice).BeginInit();
            ((System.ComponentModel.ISupportInitialize)cmbSchedule).BeginInit();
            ((System.ComponentModel.ISupportInitialize)dtpSaleEndDate).BeginInit();
            ((System.ComponentModel.ISupportInitialize)dtpSaleStartDate).BeginInit();
            ((System.ComponentModel.ISupportInitialize)chkItemOnSale).BeginInit();
            ((System.ComponentModel.ISupportInitialize)grbBuyDownPricing).BeginInit();
            grbBuyDownPricing.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)txtBuydownqty).BeginInit();
            ((System.ComponentModel.ISupportInitialize)txtBuydownprice).BeginInit();
            ultraTabPageControl3.SuspendLayout();
            pnlCmd1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)ugSupl).BeginInit();
            ultraTabPageControl4.SuspendLayout();
            pnlCmd2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)ugCost).BeginInit();
            pnlBody.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)ultraTC).BeginInit();
            ultraTC.SuspendLayout();
            _form.SuspendLayout();
            //
            // toolbar
            //
            _cardViewManager.ToolBar.MenuSettings.ForceSerialization = true;
            appearance1.Image = "SelneRia_Large 32.ico";
            _cardViewManager.ToolBar.Ribbon.ApplicationMenu2010.ContentArea.Settings.Appearance = appearance1;
            appearance2.Image = "SelneRia_Large 32.ico";
            _cardViewManager.ToolBar.Ribbon.ApplicationMenu2010.HeaderAppearance = appearance2;
            _cardViewManager.ToolBar.Ribbon.Visible = true;
            _cardViewManager.ToolBar.ToolbarSettings.AllowCustomize = DefaultableBoolean.False;
            _cardViewManager.ToolBar.ToolbarSettings.AllowDockBottom = DefaultableBoolean.False;
            _cardViewManager.ToolBar.ToolbarSettings.AllowDockLeft = DefaultableBoolean.False;
            _cardViewManager.ToolBar.ToolbarSettings.AllowDockRight = DefaultableBoolean.False;
            _cardViewManager.ToolBar.ToolbarSettings.AllowFloating = DefaultableBoolean.False;
            _cardViewManager.ToolBar.ToolbarSettings.AllowHiding = DefaultableBoolean.False;
            _cardViewManager.ToolBar.ToolClick += OnToolBarToolClick;
            //
            // ultraTabPageControl1
            //
            ultraTabPageControl1.Controls.Add(splitContainer4);
            ultraTabPageControl1.Location = new System.Drawing.Point(-10000, -10000);
            ultraTabPageControl1.Name = "ultraTabPageControl1";
            ultraTabPageControl1.Size = new System.Drawing.Size(574, 187);
            //
            // splitContainer4
            //
            splitContainer4.Dock = DockStyle.Fill;
            splitContainer4.IsSplitterFixed = true;
            splitContainer4.Location = new System.Drawing.Point(0, 0);
            splitContainer4.Name = "splitContainer4";
            splitContainer4.Panel1.Controls.Add(grbGeneralPricing);
            splitContainer4.Panel1.Controls.Add(grbPriceBound);
            splitContainer4.Panel2.Controls.Add(grbSalePricing);
            splitContainer4.Panel2.Controls.Add(grbBuyDownPricing);
            splitContainer4.Size = new System.Drawing.Size(574, 187);
            splitContainer4.SplitterDistance = 282;
            splitContainer4.SplitterWidth = 10;
            splitContainer4.TabIndex = 5;
            //
            // grbGeneralPricing
            //
            grbGeneralPricing.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            grbGeneralPricing.Controls.Add(txtPPrice);
            grbGeneralPricing.Controls.Add(txtMSRP);
            grbGeneralPricing.Controls.Add(txtPriceC);
            grbGeneralPricing.Controls.Add(txtPriceB);
            grbGeneralPricing.Controls.Add(txtPriceA);
            grbGeneralPricing.Controls.Add(txtPProfitMargin);
            grbGeneralPricing.Controls.Add(txtPCost);
            grbGeneralPricing.Controls.Add(lblMSRP);
            grbGeneralPricing.Controls.Add(lblPriceC);
            grbGeneralPricing.Controls.Add(lblPriceB);
            grbGeneralPricing.Controls.Add(lblPriceA);
            grbGeneralPricing.Controls.Add(lblProfitMargin);
            grbGeneralPricing.Controls.Add(lblCost);
            grbGeneralPricing.Controls.Add(lblPrice);
            grbGeneralPricing.Location = new System.Drawing.Point(6, 8);
            grbGeneralPricing.Name = "grbGeneralPricing";
            grbGeneralPricing.Size = new System.Drawing.Size(264, 209);
            grbGeneralPricing.TabIndex = 0;
            grbGeneralPricing.Text = "General pricing";
            //
            // txtPPrice
            //
            txtPPrice.FormatString = "c";
            txtPPrice.Location = new System.Drawing.Point(131, 26);
            txtPPrice.Name = "txtPPrice";
            txtPPrice.Nullable = true;
            txtPPrice.NumericType = NumericType.Double;
            txtPPrice.PromptChar = ' ';
            txtPPrice.Size = new System.Drawing.Size(136, 21);
            txtPPrice.TabIndex = 0;
            txtPPrice.TabNavigation = MaskedEditTabNavigation.NextControl;
            //
            // txtMSRP
            //
            txtMSRP.FormatString = "c";
            txtMSRP.Location = new System.Drawing.Point(131, 175);
            txtMSRP.Name = "txtMSRP";
            txtMSRP.NumericType = NumericType.Double;
            txtMSRP.PromptChar = ' ';
            txtMSRP.Size = new System.Drawing.Size(136, 21);
            txtMSRP.TabIndex = 6;
            //
            // txtPriceC
            //
            txtPriceC.FormatString = "c";
            txtPriceC.Location = new System.Drawing.Point(131, 150);
            txtPriceC.Name = "txtPriceC";
            txtPriceC.NumericType = NumericType.Double;
            txtPriceC.PromptChar = ' ';
            txtPriceC.Size = new System.Drawing.Size(136, 21);
            txtPriceC.TabIndex = 5;
            //
            // txtPriceB
            //
            txtPriceB.FormatString = "c";
            txtPriceB.Location = new System.Drawing.Point(131, 125);
            txtPriceB.Name = "txtPriceB";
            txtPriceB.NumericType = NumericType.Double;
            txtPriceB.PromptChar = ' ';
            txtPriceB.Size = new System.Drawing.Size(136, 21);
            txtPriceB.TabIndex = 4;
            //
            // txtPriceA
            //
            txtPriceA.FormatString = "c";
            txtPriceA.Location = new System.Drawing.Point(131, 100);
            txtPriceA.Name = "txtPriceA";
            txtPriceA.NumericType = NumericType.Double;
            txtPriceA.PromptChar = ' ';
            txtPriceA.Size = new System.Drawing.Size(136, 21);
            txtPriceA.TabIndex = 3;
            //
            // txtPProfitMargin
            //
            txtPProfitMargin.FormatString = "";
            txtPProfitMargin.Location = new System.Drawing.Point(131, 75);
            txtPProfitMargin.MaskInput = "{LOC}-nnnnnnnnnn.nnn%";
            txtPProfitMargin.Name = "txtPProfitMargin";
            txtPProfitMargin.Nullable = true;
            txtPProfitMargin.NullText = "N/A";
            txtPProfitMargin.NumericType = NumericType.Double;
            txtPProfitMargin.PromptChar = ' ';
            txtPProfitMargin.Size = new System.Drawing.Size(136, 21);
            txtPProfitMargin.TabIndex = 2;
            //
            // txtPCost
            //
            txtPCost.FormatString = "c";
            txtPCost.Location = new System.Drawing.Point(131, 50);
            txtPCost.Name = "txtPCost";
            txtPCost.Nullable = true;
            txtPCost.NumericType = NumericType.Double;
            txtPCost.PromptChar = ' ';
            txtPCost.Size = new System.Drawing.Size(136, 21);
            txtPCost.TabIndex = 1;
            //
            // lblMSRP
            //
            lblMSRP.Location = new System.Drawing.Point(11, 179);
            lblMSRP.Name = "lblMSRP";
            lblMSRP.Size = new System.Drawing.Size(87, 19);
            lblMSRP.TabIndex = 0;
            lblMSRP.Text = "MSRP:";
            //
            // lblPriceC
            //
            lblPriceC.Location = new System.Drawing.Point(11, 155);
            lblPriceC.Name = "lblPriceC";
            lblPriceC.Size = new System.Drawing.Size(87, 19);
            lblPriceC.TabIndex = 0;
            lblPriceC.Text = "Price level C:";
            //
            // lblPriceB
            //
            lblPriceB.Location = new System.Drawing.Point(11, 129);
            lblPriceB.Name = "lblPriceB";
            lblPriceB.Size = new System.Drawing.Size(87, 19);
            lblPriceB.TabIndex = 0;
            lblPriceB.Text = "Price level B:";
            //
            // lblPriceA
            //
            lblPriceA.Location = new System.Drawing.Point(11, 104);
            lblPriceA.Name = "lblPriceA";
            lblPriceA.Size = new System.Drawing.Size(87, 19);
            lblPriceA.TabIndex = 0;
            lblPriceA.Text = "Price level A:";
            //
            // lblProfitMargin
            //
            lblProfitMargin.Location = new System.Drawing.Point(11, 77);
            lblProfitMargin.Name = "lblProfitMargin";
            lblProfitMargin.Size = new System.Drawing.Size(87, 19);
            lblProfitMargin.TabIndex = 0;
            lblProfitMargin.Text = "Profit margin:";
            //
            // lblCost
            //
            lblCost.Location = new System.Drawing.Point(11, 51);
            lblCost.Name = "lblCost";
            lblCost.Size = new System.Drawing.Size(87, 19);
            lblCost.TabIndex = 0;
            lblCost.Text = "Cost:";
            //
            // lblPrice
            //
            lblPrice.Location = new System.Drawing.Point(11, 26);
            lblPrice.Name = "lblPrice";
            lblPrice.Size = new System.Drawing.Size(87, 19);
            lblPrice.TabIndex = 0;
            lblPrice.Text = "Price:";
            //
            // grbPriceBound
            //
            grbPriceBound.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            grbPriceBound.Controls.Add(txtUpperBound);
            grbPriceBound.Controls.Add(txtLowerBound);
            grbPriceBound.Controls.Add(lblUpperBound);
            grbPriceBound.Controls.Add(lblLowerBound);
            grbPriceBound.Location = new System.Drawing.Point(6, 231);
            grbPriceBound.Name = "grbPriceBound";
            grbPriceBound.Size = new System.Drawing.Size(264, 124);
            grbPriceBound.TabIndex = 1;
            grbPriceBound.Text = "Price bounds";
            //
            // txtUpperBound
            //
            txtUpperBound.FormatString = "c";
            txtUpperBound.Location = new System.Drawing.Point(131, 55);
            txtUpperBound.Name = "txtUpperBound";
            txtUpperBound.NumericType = NumericType.Double;
            txtUpperBound.PromptChar = ' ';
            txtUpperBound.Size = new System.Drawing.Size(136, 21);
            txtUpperBound.TabIndex = 1;
            //
            // txtLowerBound
            //
            txtLowerBound.FormatString = "c";
            txtLowerBound.Location = new System.Drawing.Point(131, 29);
            txtLowerBound.Name = "txtLowerBound";
            txtLowerBound.NumericType = NumericType.Double;
            txtLowerBound.PromptChar = ' ';
            txtLowerBound.Size = new System.Drawing.Size(136, 21);
            txtLowerBound.TabIndex = 0;
            //
            // lblUpperBound
            //
            lblUpperBound.Location = new System.Drawing.Point(15, 58);
            lblUpperBound.Name = "lblUpperBound";
            lblUpperBound.Size = new System.Drawing.Size(105, 21);
            lblUpperBound.TabIndex = 0;
            lblUpperBound.Text = "Upper bound:";
            //
            // lblLowerBound
            //
            lblLowerBound.Location = new System.Drawing.Point(15, 31);
            lblLowerBound.Name = "lblLowerBound";
            lblLowerBound.Size = new System.Drawing.Size(105, 21);
            lblLowerBound.TabIndex = 0;
            lblLowerBound.Text = "Lower bound:";
            //
            // grbSalePricing
            //
            grbSalePricing.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            grbSalePricing.Controls.Add(txtSalePrice);
            grbSalePricing.Controls.Add(cmbSchedule);
            grbSalePricing.Controls.Add(dtpSaleEndDate);
            grbSalePricing.Controls.Add(dtpSaleStartDate);
            grbSalePricing.Controls.Add(optSchedule);
            grbSalePricing.Controls.Add(optPeriod);
            grbSalePricing.Controls.Add(lblSchedule);
            grbSalePricing.Controls.Add(lblEndDate);
            grbSalePricing.Controls.Add(lblStartDate);
            grbSalePricing.Controls.Add(lblSalePrice);
            grbSalePricing.Controls.Add(chkItemOnSale);
            grbSalePricing.Location = new System.Drawing.Point(3, 8);
            grbSalePricing.Name = "grbSalePricing";
            grbSalePricing.Size = new System.Drawing.Size(260, 211);
            grbSalePricing.TabIndex = 0;
            grbSalePricing.Text = "Sale pricing";
            //
            // txtSalePrice
            //
            txtSalePrice.FormatString = "c";
            txtSalePrice.Location = new System.Drawing.Point(162, 47);
            txtSalePrice.Name = "txtSalePrice";
            txtSalePrice.NumericType = NumericType.Double;
            txtSalePrice.PromptChar = ' ';
            txtSalePrice.Size = new System.Drawing.Size(137, 21);
            txtSalePrice.TabIndex = 1;
            //
            // cmbSchedule
            //
            cmbSchedule.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            cmbSchedule.DropDownStyle = Infragistics.Win.DropDownStyle.DropDown;
            cmbSchedule.Location = new System.Drawing.Point(162, 175);
            cmbSchedule.Name = "cmbSchedule";
            cmbSchedule.Size = new System.Drawing.Size(82, 21);
            cmbSchedule.TabIndex = 6;
            //
            // dtpSaleEndDate
            //
            dtpSaleEndDate.ButtonsLeft.Add(stateEditorButton1);
            dtpSaleEndDate.DisplayStyle = EmbeddableElementDisplayStyle.WindowsVista;
            dtpSaleEndDate.Location = new System.Drawing.Point(163, 125);
            dtpSaleEndDate.Name = "dtpSaleEndDate";
            dtpSaleEndDate.Size = new System.Drawing.Size(136, 21);
            dtpSaleEndDate.TabIndex = 4;
            //
            // dtpSaleStartDate
            //
            dtpSaleStartDate.ButtonsLeft.Add(stateEditorButton2);
            dtpSaleStartDate.DisplayStyle = EmbeddableElementDisplayStyle.WindowsVista;
            dtpSaleStartDate.Location = new System.Drawing.Point(163, 100);
            dtpSaleStartDate.Name = "dtpSaleStartDate";
            dtpSaleStartDate.Size = new System.Drawing.Size(136, 21);
            dtpSaleStartDate.TabIndex = 3;
            //
            // optSchedule
            //
            optSchedule.AutoSize = true;
            optSchedule.Location = new System.Drawing.Point(37, 155);
            optSchedule.Name = "optSchedule";
            optSchedule.Size = new System.Drawing.Size(235, 17);
            optSchedule.TabIndex = 5;
            optSchedule.TabStop = true;
            optSchedule.Text = "This sale is in effect according to a schedule";
            optSchedule.UseVisualStyleBackColor = true;
            //
            // optPeriod
            //
            optPeriod.AutoSize = true;
            optPeriod.Location = new System.Drawing.Point(37, 77);
            optPeriod.Name = "optPeriod";
            optPeriod.Size = new System.Drawing.Size(213, 17);
            optPeriod.TabIndex = 2;
            optPeriod.TabStop = true;
            optPeriod.Text = "This sale is in effect for a specific period";
            optPeriod.UseVisualStyleBackColor = true;
            //
            // lblSchedule
            //
            lblSchedule.Location = new System.Drawing.Point(54, 179);
            lblSchedule.Name = "lblSchedule";
            lblSchedule.Size = new System.Drawing.Size(94, 21);
            lblSchedule.TabIndex = 1;
            lblSchedule.Text = "Schedule:";
            //
            // lblEndDate
            //
            lblEndDate.Location = new System.Drawing.Point(54, 129);
            lblEndDate.Name = "lblEndDate";
            lblEndDate.Size = new System.Drawing.Size(97, 21);
            lblEndDate.TabIndex = 1;
            lblEndDate.Text = "End date:";
            //
            // lblStartDate
            //
            lblStartDate.Location = new System.Drawing.Point(54, 104);
            lblStartDate.Name = "lblStartDate";
            lblStartDate.Size = new System.Drawing.Size(97, 21);
            lblStartDate.TabIndex = 1;
            lblStartDate.Text = "Start date:";
            //
            // lblSalePrice
            //
            lblSalePrice.Location = new System.Drawing.Point(38, 51);
            lblSalePrice.Name = "lblSalePrice";
            lblSalePrice.Size = new System.Drawing.Size(120, 21);
            lblSalePrice.TabIndex = 1;
            lblSalePrice.Text = "Sale price:";
            //
            // chkItemOnSale
            //
            chkItemOnSale.Location = new System.Drawing.Point(18, 23);
            chkItemOnSale.Name = "chkItemOnSale";
            chkItemOnSale.Size = new System.Drawing.Size(291, 24);
            chkItemOnSale.TabIndex = 0;
            chkItemOnSale.Text = "This item is on sale";
            //
            // grbBuyDownPricing
            //
            grbBuyDownPricing.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            grbBuyDownPricing.Controls.Add(lblBuyDownQuantity);
            grbBuyDownPricing.Controls.Add(txtBuydownqty);
            grbBuyDownPricing.Controls.Add(txtBuydownprice);
            grbBuyDownPricing.Controls.Add(lblBuyDownPricing);
            grbBuyDownPricing.Location = new System.Drawing.Point(3, 233);
            grbBuyDownPricing.Name = "grbBuyDownPricing";
            grbBuyDownPricing.Size = new System.Drawing.Size(260, 122);
            grbBuyDownPricing.TabIndex = 3;
            grbBuyDownPricing.Text = "Buydown pricing";
            //
            // lblBuyDownQuantity
            //
            lblBuyDownQuantity.Location = new System.Drawing.Point(18, 58);
            lblBuyDownQuantity.Name = "lblBuyDownQuantity";
            lblBuyDownQuantity.Size = new System.Drawing.Size(105, 21);
            lblBuyDownQuantity.TabIndex = 0;
            lblBuyDownQuantity.Text = "Buydown quantity:";
            //
            // txtBuydownqty
            //
            txtBuydownqty.Location = new System.Drawing.Point(163, 54);
            txtBuydownqty.Name = "txtBuydownqty";
            txtBuydownqty.NumericType = NumericType.Double;
            txtBuydownqty.PromptChar = ' ';
            txtBuydownqty.Size = new System.Drawing.Size(136, 21);
            txtBuydownqty.TabIndex = 1;
            //
            // txtBuydownprice
            //
            txtBuydownprice.FormatString = "c";
            txtBuydownprice.Location = new System.Drawing.Point(163, 28);
            txtBuydownprice.Name = "txtBuydownprice";
            txtBuydownprice.NumericType = NumericType.Double;
            txtBuydownprice.PromptChar = ' ';
            txtBuydownprice.Size = new System.Drawing.Size(136, 21);
            txtBuydownprice.TabIndex = 0;
            //
            // lblBuyDownPricing
            //
            lblBuyDownPricing.Location = new System.Drawing.Point(18, 31);
            lblBuyDownPricing.Name = "lblBuyDownPricing";
            lblBuyDownPricing.Size = new System.Drawing.Size(105, 21);
            lblBuyDownPricing.TabIndex = 0;
            lblBuyDownPricing.Text = "Buydown price:";
            //
            // ultraTabPageControl3
            //
            ultraTabPageControl3.Controls.Add(lblPurchaseUOM1);
            ultraTabPageControl3.Controls.Add(lblPurchaseUOM2);
            ultraTabPageControl3.Controls.Add(pnlCmd1);
            ultraTabPageControl3.Controls.Add(ugSupl);
            ultraTabPageControl3.Location = new System.Drawing.Point(-10000, -10000);
            ultraTabPageControl3.Name = "ultraTabPageControl3";
            ultraTabPageControl3.Size = new System.Drawing.Size(574, 186);
            //
            // lblPurchaseUOM1
            //
            lblPurchaseUOM1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            lblPurchaseUOM1.Location = new System.Drawing.Point(120, 8);
            lblPurchaseUOM1.Name = "lblPurchaseUOM1";
            lblPurchaseUOM1.Size = new System.Drawing.Size(100, 20);
            lblPurchaseUOM1.TabIndex = 0;
            lblPurchaseUOM1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // lblPurchaseUOM2
            //
            lblPurchaseUOM2.Location = new System.Drawing.Point(8, 10);
            lblPurchaseUOM2.Name = "lblPurchaseUOM2";
            lblPurchaseUOM2.Size = new System.Drawing.Size(100, 16);
            lblPurchaseUOM2.TabIndex = 62;
            lblPurchaseUOM2.Text = "Purchase UOM:";
            //
            // pnlCmd1
            //
            pnlCmd1.Controls.Add(cmdSuplPrim);
            pnlCmd1.Controls.Add(cmdSuplDel);
            pnlCmd1.Controls.Add(cmdSuplAdd);
            pnlCmd1.Dock = DockStyle.Bottom;
            pnlCmd1.Location = new System.Drawing.Point(0, 154);
            pnlCmd1.Name = "pnlCmd1";
            pnlCmd1.Size = new System.Drawing.Size(574, 32);
            pnlCmd1.TabIndex = 1;
            //
            // cmdSuplPrim
            //
            cmdSuplPrim.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            cmdSuplPrim.ButtonStyle = UIElementButtonStyle.Office2003ToolbarButton;
            cmdSuplPrim.Location = new System.Drawing.Point(8, 4);
            cmdSuplPrim.Name = "cmdSuplPrim";
            cmdSuplPrim.Size = new System.Drawing.Size(75, 23);
            cmdSuplPrim.TabIndex = 0;
            cmdSuplPrim.Text = "Primary";
            cmdSuplPrim.Click += cmdSuplPrim_Click;
            //
            // cmdSuplDel
            //
            cmdSuplDel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            cmdSuplDel.ButtonStyle = UIElementButtonStyle.Office2003ToolbarButton;
            cmdSuplDel.Location = new System.Drawing.Point(496, 4);
            cmdSuplDel.Name = "cmdSuplDel";
            cmdSuplDel.Size = new System.Drawing.Size(72, 23);
            cmdSuplDel.TabIndex = 3;
            cmdSuplDel.Text = "Delete";
            cmdSuplDel.Click += cmdSuplDel_Click;
            cmdSuplDel.Enabled = false;
            //
            // cmdSuplAdd
            //
            cmdSuplAdd.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            cmdSuplAdd.ButtonStyle = UIElementButtonStyle.Office2003ToolbarButton;
            cmdSuplAdd.Location = new System.Drawing.Point(416, 4);
            cmdSuplAdd.Name = "cmdSuplAdd";
            cmdSuplAdd.Size = new System.Drawing.Size(72, 23);
            cmdSuplAdd.TabIndex = 2;
            cmdSuplAdd.Text = "Add";
            cmdSuplAdd.Click += cmdSuplAdd_Click;
            //
            // ugSupl
            //
            ugSupl.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            ugSupl.Cursor = Cursors.Default;
            appearance3.BackColor = System.Drawing.Color.White;
            ugSupl.DisplayLayout.Appearance = appearance3;
            ugSupl.DisplayLayout.Override.BorderStyleCell = UIElementBorderStyle.None;
            appearance4.BackColor = System.Drawing.Color.Transparent;
            ugSupl.DisplayLayout.Override.CardAreaAppearance = appearance4;
            ugSupl.DisplayLayout.Override.CellPadding = 3;
            appearance5.TextHAlignAsString = "Left";
            ugSupl.DisplayLayout.Override.HeaderAppearance = appearance5;
            appearance6.BorderColor = System.Drawing.Color.LightGray;
            appearance6.TextVAlignAsString = "Middle";
            ugSupl.DisplayLayout.Override.RowAppearance = appearance6;
            appearance7.BackColor = System.Drawing.Color.LightSteelBlue;
            appearance7.BorderColor = System.Drawing.Color.Black;
            appearance7.ForeColor = System.Drawing.Color.Black;
            ugSupl.DisplayLayout.Override.SelectedRowAppearance = appearance7;
            ugSupl.DisplayLayout.RowConnectorStyle = RowConnectorStyle.None;
            ugSupl.Location = new System.Drawing.Point(8, 36);
            ugSupl.Name = "ugSupl";
            ugSupl.Size = new System.Drawing.Size(566, 116);
            ugSupl.TabIndex = 0;
            //
            // ultraTabPageControl4
            //
            ultraTabPageControl4.Controls.Add(pnlCmd2);
            ultraTabPageControl4.Controls.Add(ugCost);
            ultraTabPageControl4.Location = new System.Drawing.Point(1, 20);
            ultraTabPageControl4.Name = "ultraTabPageControl4";
            ultraTabPageControl4.Size = new System.Drawing.Size(574, 187);
            //
            // pnlCmd2
            //
            pnlCmd2.Controls.Add(cmdCostDel);
            pnlCmd2.Controls.Add(cmdCostAdd1);
            pnlCmd2.Dock = DockStyle.Bottom;
            pnlCmd2.Location = new System.Drawing.Point(0, 155);
            pnlCmd2.Name = "pnlCmd2";
            pnlCmd2.Size = new System.Drawing.Size(574, 32);
            pnlCmd2.TabIndex = 1;
            //
            // cmdCostDel
            //
            cmdCostDel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            cmdCostDel.ButtonStyle = UIElementButtonStyle.Office2003ToolbarButton;
            cmdCostDel.Location = new System.Drawing.Point(496, 4);
            cmdCostDel.Name = "cmdCostDel";
            cmdCostDel.Size = new System.Drawing.Size(72, 23);
            cmdCostDel.TabIndex = 1;
            cmdCostDel.Text = "Delete";
            cmdCostDel.Click += cmdCostDel_Click;
            cmdCostDel.Enabled = false;
            //
            // cmdCostAdd1
            //
            cmdCostAdd1.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            cmdCostAdd1.ButtonStyle = UIElementButtonStyle.Office2003ToolbarButton;
            cmdCostAdd1.Location = new System.Drawing.Point(416, 4);
            cmdCostAdd1.Name = "cmdCostAdd1";
            cmdCostAdd1.Size = new System.Drawing.Size(72, 23);
            cmdCostAdd1.TabIndex = 0;
            cmdCostAdd1.Text = "Add";
            cmdCostAdd1.Click += cmdCostAdd_Click;
            //
            // ugCost
            //
            ugCost.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            ugCost.Cursor = Cursors.Default;
            appearance8.BackColor = System.Drawing.Color.White;
            ugCost.DisplayLayout.Appearance = appearance8;
            ugCost.DisplayLayout.GroupByBox.Prompt = " ";
            ugCost.DisplayLayout.Override.BorderStyleCell = UIElementBorderStyle.None;
            appearance9.BackColor = System.Drawing.Color.Transparent;
            ugCost.DisplayLayout.Override.CardAreaAppearance = appearance9;
            ugCost.DisplayLayout.Override.CellPadding = 3;
            appearance10.TextHAlignAsString = "Left";
            ugCost.DisplayLayout.Override.HeaderAppearance = appearance10;
            appearance11.BorderColor = System.Drawing.Color.LightGray;
            appearance11.TextVAlignAsString = "Middle";
            ugCost.DisplayLayout.Override.RowAppearance = appearance11;
            appearance12.BackColor = System.Drawing.Color.LightSteelBlue;
            appearance12.BorderColor = System.Drawing.Color.Black;
            appearance12.ForeColor = System.Drawing.Color.Black;
            ugCost.DisplayLayout.Override.SelectedRowAppearance = appearance12;
            ugCost.DisplayLayout.RowConnectorStyle = RowConnectorStyle.None;
            ugCost.DisplayLayout.ViewStyleBand = ViewStyleBand.OutlookGroupBy;
            ugCost.Location = new System.Drawing.Point(8, 8);
            ugCost.Name = "ugCost";
            ugCost.Size = new System.Drawing.Size(558, 139);
            ugCost.TabIndex = 0;
            //
            // pnlBody
            //
            pnlBody.Controls.Add(ultraTC);
            pnlBody.Dock = DockStyle.Fill;
            pnlBody.Location = new System.Drawing.Point(8, 150);
            pnlBody.Name = "pnlBody";
            pnlBody.Size = new System.Drawing.Size(584, 214);
            pnlBody.TabIndex = 9;
            //
            // ultraTC
            //
            ultraTC.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            ultraTC.Controls.Add(ultraTabSharedControlsPage1);
            ultraTC.Controls.Add(ultraTabPageControl3);
            ultraTC.Controls.Add(ultraTabPageControl4);
            ultraTC.Controls.Add(ultraTabPageControl1);
            ultraTC.Location = new System.Drawing.Point(4, 3);
            ultraTC.Name = "ultraTC";
            ultraTC.SharedControlsPage = ultraTabSharedControlsPage1;
            ultraTC.Size = new System.Drawing.Size(576, 208);
            ultraTC.Style = UltraTabControlStyle.Office2007Ribbon;
            ultraTC.TabIndex = 0;
            ultraTab1.TabPage = ultraTabPageControl1;
            ultraTab1.Text = "General";
            ultraTab1.Visible = false;
            ultraTab2.Key = "SP";
            ultraTab2.TabPage = ultraTabPageControl3;
            ultraTab2.Text = "Suppliers";
            ultraTab3.Key = "SC";
            ultraTab3.TabPage = ultraTabPageControl4;
            ultraTab3.Text = "Cost";
            ultraTC.Tabs.AddRange(new UltraTab[] { ultraTab1, ultraTab2, ultraTab3 });
            ultraTC.TabStop = false;
            //
            // ultraTabSharedControlsPage1
            //
            ultraTabSharedControlsPage1.Location = new System.Drawing.Point(-10000, -10000);
            ultraTabSharedControlsPage1.Name = "ultraTabSharedControlsPage1";
            ultraTabSharedControlsPage1.Size = new System.Drawing.Size(574, 187);
            //
            // form
            //
            _form.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            _form.ClientSize = new System.Drawing.Size(600, 372);
            _form.Controls.Add(pnlBody);
            _form.Icon = MELDADEX.Central.Manager.WinUI.Properties.Resources.SupplierIcon;
            _form.MinimumSize = new System.Drawing.Size(600, 372);
            _form.Name = "frmItemPrice";
            _form.Load += OnFormLoadAsync;
            _form.Controls.SetChildIndex(pnlBody, 0);
            ((System.ComponentModel.ISupportInitialize)_cardViewManager.ToolBar).EndInit();
            ultraTabPageControl1.ResumeLayout(false);
            splitContainer4.Panel1.ResumeLayout(false);
            splitContainer4.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)splitContainer4).EndInit();
            splitContainer4.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)grbGeneralPricing).EndInit();
            grbGeneralPricing.ResumeLayout(false);
            grbGeneralPricing.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)txtPPrice).EndInit();
            ((System.ComponentModel.ISupportInitialize)txtMSRP).EndInit();
            ((System.ComponentModel.ISupportInitialize)txtPriceC).EndInit();
            ((System.ComponentModel.ISupportInitialize)txtPriceB).EndInit();
            ((System.ComponentModel.ISupportInitialize)txtPriceA).EndInit();
            ((System.ComponentModel.ISupportInitialize)txtPProfitMargin).EndInit();
            ((System.ComponentModel.ISupportInitialize)txtPCost).EndInit();
            ((System.ComponentModel.ISupportInitialize)grbPriceBound).EndInit();
            grbPriceBound.ResumeLayout(false);
            grbPriceBound.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)txtUpperBound).EndInit();
            ((System.ComponentModel.ISupportInitialize)txtLowerBound).EndInit();
            ((System.ComponentModel.ISupportInitialize)grbSalePricing).EndInit();
            grbSalePricing.ResumeLayout(false);
            grbSalePricing.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)txtSalePrice).EndInit();
            ((System.ComponentModel.ISupportInitialize)cmbSchedule).EndInit();
            ((System.ComponentModel.ISupportInitialize)dtpSaleEndDate).EndInit();
            ((System.ComponentModel.ISupportInitialize)dtpSaleStartDate).EndInit();
            ((System.ComponentModel.ISupportInitialize)chkItemOnSale).EndInit();
            ((System.ComponentModel.ISupportInitialize)grbBuyDownPricing).EndInit();
            grbBuyDownPricing.ResumeLayout(false);
            grbBuyDownPricing.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)txtBuydownqty).EndInit();
            ((System.ComponentModel.ISupportInitialize)txtBuydownprice).EndInit();
            ultraTabPageControl3.ResumeLayout(false);
            pnlCmd1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)ugSupl).EndInit();
            ultraTabPageControl4.ResumeLayout(false);
            pnlCmd2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)ugCost).EndInit();
            pnlBody.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)ultraTC).EndInit();
            ultraTC.ResumeLayout(false);
            _form.ResumeLayout(false);
        }

        /// <summary>
        /// async void because it is an event handler; exceptions from InitializeAsync are not
        /// caught here. Hiding the tools and setting the caption happen only after the controller
        /// has finished initializing.
        /// </summary>
        private async void OnFormLoadAsync(object sender, EventArgs e)
        {
            await _controller.InitializeAsync(this, _context);

            // Hides SAVE2 and REFRESH on the shared ribbon; SAVE1 and SAVE3 are the save keys
            // OnToolBarToolClick handles.
            _cardViewManager.ToolBar.Tools["SAVE2"].SharedProps.Visible = false;
            _cardViewManager.ToolBar.Tools["REFRESH"].SharedProps.Visible = false;

            // For a caption of Prices, code A100 and description Bolt, the title reads "Prices:
            // A100 - Bolt".
            _form.Text = string.Format("{0}: {1} - {2}", FORM_CAPTION, _context._ItemModel.ItemLookupCode, _context._ItemModel.Description);
        }

        #region Suppliers Cost

        /// <summary>
        /// Wires the cost grid's handlers and then binds it. Each call adds another full set of
        /// handlers to ugCost.
        /// </summary>
        void ISupplierItemEditDetailViewModel.LoadSupplierCostList(IEnumerable<SupplierCostViewModel> supplierCosts)
        {
            // Once a cost cell is committed, the row's model is passed to the controller: UnitCost
            // edits call SetSupplierCostLocalCost and LocalCost edits call
            // SetCostFromSupplierCostLocalCost. Other columns, and rows not backed by a
            // SupplierCostViewModel, are ignored.
            ugCost.AfterCellUpdate += delegate (object s, CellEventArgs e)
            {
                var rowModel = e.Cell.Row.ListObject as SupplierCostViewModel;
                if (rowModel == null) return;

                switch (e.Cell.Column.Key)
                {
                    case "UnitCost":
                        _controller.SetSupplierCostLocalCost(rowModel);
                        break;
                    case "LocalCost":
                        _controller.SetCostFromSupplierCostLocalCost(rowModel);
                        break;
                    default:
                        return;
                }
            };

            // Initialize Row Event
            ugCost.InitializeRow += delegate (object s, InitializeRowEventArgs e)
            {
                // Hidden the row that marked as deleted
                e.Row.Hidden = (e.Row.ListObject as MELDADEX.Central.Models.SynchronizableModel)?.IsDeleted ?? false;
            };

            // async delegate: the override settings apply while the grid raises InitializeLayout,
            // but the column setup after the first awaited lookup can run after the event has
            // returned, once the currencies and units arrive.
            ugCost.InitializeLayout += async delegate (object s, InitializeLayoutEventArgs e)
            {
                // Grid-level delete is off, so rows leave only through the Delete button and the
                // controller; the add-new row stays allowed.
                e.Layout.Override.AllowDelete = DefaultableBoolean.False;
                e.Layout.Override.AllowAddNew = AllowAddNew.Yes;
                e.Layout.Override.SelectTypeCol = SelectType.None;
                e.Layout.Override.SelectTypeRow = SelectType.Default;
                e.Layout.Override.HeaderClickAction = HeaderClickAction.Default;

                // The value lists map stored IDs to display text, so Currency cells show the code
                // and UOM cells show the name while the row still holds the ID.
                var vlCurrency = new ValueList();
                var currencyList = await _controller.GetIdAndNameOfCurrency();
                foreach (var currency in currencyList)
                {
                    vlCurrency.ValueListItems.Add(new ValueListItem(currency.ID, currency.Code));
                }

                var vlUOM = new ValueList();
                var uomList = await _controller.GetIdAndNameOfUOM();
                foreach (var uom in uomList)
                {
                    vlUOM.ValueListItems.Add(new ValueListItem(uom.Id, uom.Name));
                }

                var backcolor = System.Drawing.Color.Gainsboro;
                // Width shared by the proportional columns: the client width minus 20 and minus
                // the fixed 60 of Currency. Their fractions (0.25, 0.15, 0.10, 0.15, 0.15, 0.10,
                // 0.10) add up to 1. With a client width of 558, totalWidth is 478, and Supplier
                // gets Convert.ToInt32(119.5) = 120, because Convert rounds halves to even.
                var totalWidth = ugCost.ClientSize.Width - 20 - 60 /* currency width */;

                /*DataAssociation*/
                foreach (UltraGridColumn c in e.Layout.Bands[0].Columns)
                {
                    // Only the listed columns are shown; any other property of the row model falls
                    // to default and is hidden. VisiblePosition 6 and 7 are unused, so Cost and
                    // Local Cost end the row.
                    switch (c.Key)
                    {
                        case "SupplierCode":
                            {
                                c.Header.Caption = "Supplier";
                                // Supplier, Currency and UOM cells are disabled and shaded grey.
                                // Quantity, dates and the two cost columns keep their default
                                // activation.
                                c.CellActivation = Activation.Disabled;
                                c.CellAppearance.BackColor = backcolor;
                                c.Width = System.Convert.ToInt32((totalWidth * 0.25));
                                c.CellButtonAppearance.BorderAlpha = Alpha.Transparent;
                                c.Style = Infragistics.Win.UltraWinGrid.ColumnStyle.Button;
                                c.Header.VisiblePosition = 0;
                            }; break;
                        case "CurrencyID":
                            {
                                c.Header.Caption = "Currency";
                                c.CellActivation = Activation.Disabled;
                                c.CellAppearance.BackColor = backcolor;
                                // The chained assignment pins Currency to exactly 60 pixels, which
                                // AutoFit cannot stretch, and stores 60 in Tag as a boxed int.
                                c.Tag = c.MinWidth = c.MaxWidth = c.Width = 60;
                                c.ValueList = vlCurrency;
                                c.Header.VisiblePosition = 1;
                            }; break;
                        case "UOMID":
                            {
                                c.Header.Caption = "UOM";
                                c.CellActivation = Activation.Disabled;
                                c.CellAppearance.BackColor = backcolor;
                                c.Width = System.Convert.ToInt32((totalWidth * 0.15));
                                c.ValueList = vlUOM;
                                c.Header.VisiblePosition = 2;
                            }; break;
                        case "MinQuantity":
                            {
                                c.Header.Caption = "Min. Quantity";
                                c.CellAppearance.TextHAlign = Infragistics.Win.HAlign.Center;
                                c.Width = System.Convert.ToInt32((totalWidth * 0.10));
                                c.Header.VisiblePosition = 3;
                            }; break;
                        case "StartingDate":
                            {
                                c.Header.Caption = "Starting Date";
                                c.Width = System.Convert.ToInt32((totalWidth * 0.15));
                                c.Header.VisiblePosition = 4;
                            }; break;
                        case "EndingDate":
                            {
                                c.Header.Caption = "Ending Date";
                                c.Width = System.Convert.ToInt32((totalWidth * 0.15));
                                c.Header.VisiblePosition = 5;
                            }; break;
                        case "UnitCost":
                            {
                                c.Header.Caption = "Cost";
                                c.CellAppearance.TextHAlign = Infragistics.Win.HAlign.Center;
                                c.Format = FormHelper.GetCurrrencyFormatForCost();
                                c.MaskDisplayMode = MaskMode.IncludeLiterals;
                                c.PromptChar = ' ';
                                c.Width = System.Convert.ToInt32((totalWidth * 0.10));
                                c.Header.VisiblePosition = 8;
                            }; break;
                        case "LocalCost":
                            {
                                c.Header.Caption = "Local Cost";
                                c.CellAppearance.TextHAlign = Infragistics.Win.HAlign.Center;
                                c.Format = FormHelper.GetCurrrencyFormatForCost();
                                c.PromptChar = ' ';
                                c.Width = System.Convert.ToInt32((totalWidth * 0.10));
                                c.Header.VisiblePosition = 9;
                            }; break;

                        default:
                            c.Hidden = true;
                            break;
                    }
                }

                // ResizeAllColumns then scales the columns to fill the grid, so the widths above
                // act as proportions.
                e.Layout.AutoFitStyle = AutoFitStyle.ResizeAllColumns;
            };

            // After Row Activated
            ugCost.AfterSelectChange += delegate (object s, AfterSelectChangeEventArgs e)
            {
                // Delete is usable only while at least one row is selected; cmdCostDel_Click
                // checks the selection again before acting.
                cmdCostDel.Enabled = ugCost.Selected != null && ugCost.Selected.Rows != null && ugCost.Selected.Rows.Count > 0;
            };

            // An empty data member binds the enumerable itself as the root band. The handlers
            // above are attached first, so they fire for this first binding.
            ugCost.SetDataBinding(supplierCosts, "");
        }

        private void cmdCostAdd_Click(object sender, EventArgs e)
        {
            // Costs are added through a modal price dialog rather than through the grid's add-new
            // row.
            AddSuppCost();
        }

        private void cmdCostDel_Click(object sender, EventArgs e)
        {
            // Nothing selected means nothing to delete, and change tracking is left untouched.
            if (ugCost.Selected == null || ugCost.Selected.Rows == null || ugCost.Selected.Rows.Count == 0) return;

            // The query is lazy: the selected rows and their cost models are read when the
            // controller enumerates it.
            IEnumerable<SupplierCostViewModel> costRows = ugCost.Selected.Rows.All.OfType<UltraGridRow>().Select(o => (SupplierCostViewModel)o.ListObject);
            _controller.DeleteSupplierCost(costRows);
            // The card is marked changed whatever the controller did with the rows.
            this._cardViewManager.changeTracking.HasChanges = true;
        }

        private void ugSupl_InitializeLayout(object sender, InitializeLayoutEventArgs e)
        { 
        }

        #endregion

        #region Suppliers

        /// <summary>
        /// Supplier counterpart of LoadSupplierCostList; each call likewise adds another set of
        /// handlers to ugSupl before binding.
        /// </summary>
        void ISupplierItemEditDetailViewModel.LoadSuppliers(IEnumerable<Central.Manager.ViewModels.SupplierListViewModel> suppliers)
        {
            // behaviors
            ugSupl.AfterCellUpdate += delegate (object s, CellEventArgs e)
            {
                // Same pattern as the cost grid, applied to the Cost and LocalCost cells of a
                // SupplierListViewModel row.
                var rowModel = e.Cell.Row.ListObject as SupplierListViewModel;
                if (rowModel == null) return;

                switch (e.Cell.Column.Key)
                {
                    case "Cost":
                        _controller.SetSupplierLocalCost(rowModel);
                        break;
                    case "LocalCost":
                        _controller.SetCostFromSupplierLocalCost(rowModel);
                        break;
                    default:
                        return;
                }
            };

            // This named handler hides deleted rows and recomputes the Primary flag for each row
            // as the grid initializes it.
            ugSupl.InitializeRow += OnSupplierRowInitialize;

            ugSupl.InitializeLayout += async delegate (object s, InitializeLayoutEventArgs e)
            {
                var borderColor = System.Drawing.Color.Gainsboro;
                e.Layout.Override.AllowDelete = DefaultableBoolean.False;
                e.Layout.Override.AllowAddNew = AllowAddNew.Yes;
                e.Layout.Override.SelectTypeCol = SelectType.None;
                e.Layout.Override.SelectTypeRow = SelectType.Default;
                // Unlike the cost grid, a header click here sorts by that single column.
                e.Layout.Override.HeaderClickAction = HeaderClickAction.SortSingle;

                var vlCurrency = new ValueList();
                var currencyList = await _controller.GetIdAndNameOfCurrency();
                foreach (var currency in currencyList)
                {
                    vlCurrency.ValueListItems.Add(new ValueListItem(currency.ID, currency.Code));
                }

                // No reserve is taken here: the fractions (three of 0.26, two of 0.11, two of
                // 0.13) add up to 1.26 of the client width. Primary and Currency keep their
                // default widths, and the AutoFit at the end scales all columns to fit.
                var totalWidth = this.ugSupl.ClientSize.Width;
                /*DataAssociation*/
                foreach (UltraGridColumn c in e.Layout.Bands[0].Columns)
                {
                    switch (c.Key)
                    {
                        case "Primary":
                            {
                                c.Header.Caption = "Primary";
                                // Primary is a disabled checkbox filled by OnSupplierRowInitialize
                                // and changed through SetAsPrimary, not by clicking the cell. The
                                // descending indicator puts rows with value 1 first.
                                c.Style = Infragistics.Win.UltraWinGrid.ColumnStyle.CheckBox;
                                c.SortIndicator = SortIndicator.Descending;
                                c.CellActivation = Activation.Disabled;
                                c.CellAppearance.BackColor = borderColor;
                                c.Header.VisiblePosition = 0;
                            }; break;

                        case "SupplierCode":
                            {
                                c.Header.Caption = "Code";
                                c.CellActivation = Activation.Disabled;
                                c.CellAppearance.BackColor = borderColor;
                                c.Width = System.Convert.ToInt32(totalWidth * 0.26);

                                c.CellButtonAppearance.BorderAlpha = Alpha.Transparent;
                                c.Style = Infragistics.Win.UltraWinGrid.ColumnStyle.Button;
                                c.Header.VisiblePosition = 1;
                            }; break;

                        case "SupplierName":
                            {
                                c.Header.Caption = "Name";
                                c.CellActivation = Activation.Disabled;
                                c.CellAppearance.BackColor = borderColor;
                                c.Width = System.Convert.ToInt32(totalWidth * 0.26);

                                c.CellButtonAppearance.BorderAlpha = Alpha.Transparent;
                                c.Header.VisiblePosition = 2;
                            }; break;

                        case "CurrencyID":
                            {
                                c.Header.Caption = "Currency";
                                c.CellActivation = Activation.Disabled;
                                c.CellAppearance.BackColor = borderColor;
                                // Same ID-to-code value list as the cost grid's Currency column.
                                c.ValueList = vlCurrency;
                                c.Header.VisiblePosition = 3;
                            }; break;

                        case "ReorderNumber":
                            {
                                c.Header.Caption = "Reorder No.";
                                c.Width = System.Convert.ToInt32(totalWidth * 0.26);
                                c.Header.VisiblePosition = 5;
                            }; break;

                        case "MinimumOrder":
                            {
                                c.Header.Caption = "Min. Order";
                                c.CellAppearance.TextHAlign = Infragistics.Win.HAlign.Center;
                                c.Width = System.Convert.ToInt32(totalWidth * 0.11);
                                c.Header.VisiblePosition = 6;
                            }; break;

                        case "MasterPackQuantity":
                            {
                                c.Header.Caption = "MPQ";
                                c.CellAppearance.TextHAlign = Infragistics.Win.HAlign.Center;
                                c.Width = System.Convert.ToInt32(totalWidth * 0.11);
                                c.Header.VisiblePosition = 7;
                            }; break;

                        case "Cost":
                            {
                                c.Header.Caption = "Cost";
                                c.CellAppearance.TextHAlign = Infragistics.Win.HAlign.Center;
                                c.MaskInput = FormHelper.GetCurrencyMaskForCost(true);
                                c.MaskDisplayMode = MaskMode.IncludeLiterals;
                                c.Width = System.Convert.ToInt32(totalWidth * 0.13);
                                c.Header.VisiblePosition = 8;
                            }; break;

                        case "LocalCost":
                            {
                                c.Header.Caption = "Local Cost";
                                c.CellAppearance.TextHAlign = Infragistics.Win.HAlign.Center;
                                c.MaskInput = FormHelper.GetCurrencyMaskForCost(true);
                                c.Width = System.Convert.ToInt32(totalWidth * 0.13);
                                c.Header.VisiblePosition = 9;
                            }; break;

                        default:
                            c.Hidden = true;
                            break;
                    }
                }

                e.Layout.AutoFitStyle = AutoFitStyle.ResizeAllColumns;
            };

            ugSupl.AfterSelectChange += delegate (object s, AfterSelectChangeEventArgs e)
            {
                // Same selection rule as the cost grid: Delete is enabled only while rows are
                // selected.
                cmdSuplDel.Enabled = ugSupl.Selected != null && ugSupl.Selected.Rows != null && ugSupl.Selected.Rows.Count > 0;
            };

            // Binds the supplier enumerable as the root band, after all handlers are attached.
            ugSupl.SetDataBinding(suppliers, "");
        }

        private void cmdSuplAdd_Click(object sender, EventArgs e)
        {
            // Opens the supplier lookup dialog; a null result ends the add with no change.
            var lookupManager = new Central.Manager.WinUI.LookupManager();
            var supplier = lookupManager.ViewLookupDialog<Central.Models.Item.SupplierModel>(DataSourceKind.Suppliers, null);

            if (supplier == null) return;

            // The controller returns an error text instead of throwing. A non-empty text is shown
            // as a warning, but the primary check below still runs.
            var errorMsg = _controller.AddSupplier(supplier);
            
            if (!string.IsNullOrEmpty(errorMsg))
            {
                MessageBox.Show(errorMsg, "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }

            // auto select primary for this supplier
            if (ugSupl.Rows.Count == 1)
            {
                // With exactly one row in the grid, that row becomes active so SetAsPrimary, which
                // works on ActiveRow, marks it primary. Rows.Count also counts rows hidden as
                // deleted.
                ugSupl.ActiveRow = ugSupl.Rows[0];
                SetAsPrimary();
            }
        }

        private void cmdSuplDel_Click(object sender, EventArgs e)
        {
            if (ugSupl.Selected == null || ugSupl.Selected.Rows == null || ugSupl.Selected.Rows.Count == 0) return;

            // Supplier rows are deleted by id rather than by model; the cast requires each
            // selected row to hold an int in its SupplierId cell.
            IEnumerable<int> supplierIds = ugSupl.Selected.Rows.All.OfType<UltraGridRow>().Select(o => (int)o.GetCellValue("SupplierId"));
            _controller.DeleteSupplier(supplierIds);
            // Marks the card as changed after any supplier delete request, whatever the controller
            // did with it.
            this._cardViewManager.changeTracking.HasChanges = true;
        }

        private void cmdSuplPrim_Click(object sender, EventArgs e)
        {
            // Acts on the grid's active row, not on the whole selection.
            SetAsPrimary();
        }

        void ISupplierItemEditDetailViewModel.RefreshSupplierList()
        {
            // Rebinds so that rows added to or removed from the bound list appear, then reloads
            // each row's values from its list object.
            ugSupl.DataBind();
            ugSupl.Rows.Refresh(RefreshRow.ReloadData);
        }

        void ISupplierItemEditDetailViewModel.RefreshSupplierCostList()
        {
            // Same rebind and reload, for the cost grid.
            ugCost.DataBind();
            ugCost.Rows.Refresh(RefreshRow.ReloadData);
        }
        private void SetAsPrimary()
        {
            // Needs an active row backed by a SupplierListViewModel; otherwise nothing changes.
            if (ugSupl.ActiveRow == null) return;

            var rowModel = ugSupl.ActiveRow.ListObject as SupplierListViewModel;
            if (rowModel == null) return;

            // Activating the Primary cell moves the active cell off whichever cell was active
            // before the controller changes the primary supplier. The earlier active cell, if
            // there was one, is reactivated afterwards.
            var previousCellActive = ugSupl.ActiveCell;
            ugSupl.ActiveRow.Cells["Primary"].Activate();
            _controller.SetPrimarySupplier(rowModel);

            if (previousCellActive == null) return;

            previousCellActive.Activate();
        }
        private void OnSupplierRowInitialize(object s, InitializeRowEventArgs e)
        {
            // Hidden is set first, so the row stays hidden even if the Primary lookup below
            // throws. Any exception is swallowed and leaves the Primary cell as it was.
            try
            {
                // Hidden the row that marked as deleted
                e.Row.Hidden = (e.Row.ListObject as MELDADEX.Central.Models.SynchronizableModel)?.IsDeleted ?? false;

                // Primary is 1 when this row's SupplierID equals the controller's current item
                // SupplierID, and 0 otherwise, since Convert.ToInt16(true) is 1. Example: an item
                // with supplier 7 marks only the row whose SupplierID is 7.
                var val = _controller._CurrentItem.SupplierID == Convert.ToInt32(e.Row.Cells["SupplierID"].Value);
                e.Row.Cells["Primary"].Value = Convert.ToInt16(val);
            }
            catch { }
        }
        #endregion

        #region Toolbar Behaviors
        /// <summary>
        /// async void toolbar handler; this switch acts only on the SAVE1, SAVE3 and Refresh keys.
        /// </summary>
        private async void OnToolBarToolClick(object sender, Infragistics.Win.UltraWinToolbars.ToolClickEventArgs e)
        {
            switch (e.Tool.Key)
            {
                case "SAVE1":
                    // The controller reports the outcome through the message. Null means saved. A
                    // blank string returns without a message and keeps the form open. Any other
                    // text is shown as a validation error. On success, SAVE1 closes the form with
                    // DialogResult.OK.
                    var errorMessage = await _controller.TrySaveOrGetErrorMessageAsync();

                    if (errorMessage == null)
                    {
                        _form.DialogResult = DialogResult.OK;
                        _form.Close();
                        break;
                    }

                    if (string.IsNullOrWhiteSpace(errorMessage)) return;
                    
                    MessageBox.Show(errorMessage, MELDADEX.APP.Resources.AppResource.VAL_ERROR, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    break;
                case "SAVE3":
                    // SAVE3 follows the same message rules but keeps the form open after a
                    // successful save.
                    var errorMessage1 = await _controller.TrySaveOrGetErrorMessageAsync();
                    if (errorMessage1 == null) break;

                    if (string.IsNullOrWhiteSpace(errorMessage1)) return;
                    
                    MessageBox.Show(errorMessage1, MELDADEX.APP.Resources.AppResource.VAL_ERROR, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    break;
                case "Refresh":
                    // Reloads data through the controller; the form stays open.
                    await _controller.RefreshDataAsync();
                    break;
            }
        }
        #endregion


        #region Add Edit
        private async void AddSuppCost()
        {
            // Adding a cost needs at least one row in the supplier grid; otherwise the click does
            // nothing.
            if (ugSupl.Rows.Count== 0) return; 

            // The dialog gets the controller's supplier, cost and UOM lists. FormName joins the
            // trimmed code and description, so " A100 " and "Bolt " give "A100 - Bolt"; both must
            // be non-null for Trim.
            var itemPriceDetailContext = new ItemPriceDetailContext()
            {
                ID = 0, 
                lstSuppliers = _controller.selectedSupplierList,
                FormName = _controller._CurrentItem.ItemLookupCode.Trim() + " - " + _controller._CurrentItem.Description.Trim(),
                lstSupplierCost = _controller.selectedSupplierCostList,
                lstUOM = _controller.selectedUOM()
            };
            var formEdit = new frmItemPrice(itemPriceDetailContext);

            // Any dialog result other than Cancel is accepted, and only a non-null NewSupplierCost
            // is passed on to the controller.
            if (formEdit.ShowDialog() != DialogResult.Cancel)
            {
                var newModel = formEdit.NewSupplierCost;
                if (newModel != null)
                {
                    _controller.AddSupplierCost(newModel);
                }
            }
        }
        #endregion
    }
}
