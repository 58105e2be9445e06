/*
 * Builds the whole customer detail window in code for a form the caller passes in. It first lets
 * _cardViewManager set the form up and expose its ribbon toolbar, then adds an account group and
 * button to the ribbon's HOME tab and hides the ShippingAdd and CustomerAlias groups. Next it
 * creates every field, grid and tab page, attaching the class's own event handlers as it goes. All
 * sizing and placement happens between BeginInit and SuspendLayout calls that are closed, in the
 * same order, by EndInit and ResumeLayout at the end. The result is a six-tab control on the form,
 * with OnFormShownAsync hooked to the form's Shown event.
 */
using System;
using System.Collections.Generic;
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
using MELDADEX.APP.Resources;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Manager.WinBase;
using MELDADEX.Central.Manager.WinUI.Forms;
using MELDADEX.Central.Manager.WinUI.Properties;
using MELDADEX.APP.Core.Shared;
using MELDADEX.APP.BO;

namespace MELDADEX.Central.Manager.WinUI.ViewManagers
{
    /// <summary>
    /// Customer detail form view manager define.
    /// </summary>
    public sealed partial class CustomerDetailFormViewManager : IViewManager<CustomerDetailForm>, ICustomerDetailViewModel
    {
       
        #region Initialize

        /// <summary>
        /// Initialize customer detail form.
        /// </summary>
        /// <param name="form">customer detail form.</param>
        /// <param name="container">the container variable sent in by InitializeComponent.</param>
        public void Initialize(CustomerDetailForm form, IContainer container)
        {
            // The form is kept in a field so it outlives this call. Initialize should run once per
            // form: each run creates a fresh set of controls and adds every event handler again
            // with +=.
            _form = form;

            // Every later step reads _cardViewManager.ToolBar, including the HOME tab and the
            // ShippingAdd and CustomerAlias groups looked up by key, so this call has to come
            // before all of them. It also receives the same container that the image list below is
            // registered with.
            _cardViewManager.Initialize(form, container);

            //add customer account buttons
            var arAccountGroup = new RibbonGroup("ARACC");
            // Index 1 places the new group second in the HOME tab, right after whatever group
            // already sits at index 0. The keyed lookup of "HOME" needs that tab to exist on the
            // ribbon at this point. The caption is set after insertion, which works because the
            // tab now holds this same group object.
            _cardViewManager.ToolBar.Ribbon.Tabs["HOME"].Groups.Insert(1, arAccountGroup);
            arAccountGroup.Caption = AppResource.GRP_ACC_INFO;

            // The button is a root tool owned by the toolbar manager. A ribbon group can only show
            // it by key once it is in ToolBar.Tools, which is why AddRange runs before
            // AddToolRange below. The key "ARACCOUNT" links the two collections, and it is the key
            // a ToolClick handler receives for this button.
            ToolBase tlShippingAccount = new ButtonTool("ARACCOUNT");
            // Large is the preferred size in this group, so AppearancesLarge supplies the picture.
            // The same image also goes into AppearancesSmall, so the button still shows it if the
            // ribbon shrinks the group to small tools when space runs short.
            arAccountGroup.PreferredToolSize = RibbonToolSize.Large;
            tlShippingAccount.SharedProps.AppearancesLarge.Appearance.Image = Resources.Accounts_3_24;
            tlShippingAccount.SharedProps.AppearancesSmall.Appearance.Image = Resources.Accounts_3_24;
            tlShippingAccount.SharedProps.Caption = AppResource.FRM_NAME_ACCOUNT;
            _cardViewManager.ToolBar.Tools.AddRange(new[] { tlShippingAccount });
            // Adding by key places an instance of the root tool registered one line above. If that
            // key were not in ToolBar.Tools, this lookup would have nothing to place in the group.
            arAccountGroup.Tools.AddToolRange(new[] { "ARACCOUNT" });

            // One handler serves clicks on every tool of this toolbar, including the new ARACCOUNT
            // button. Telling the buttons apart therefore has to go by the clicked tool's key, not
            // by which object raised the event.
            _cardViewManager.ToolBar.ToolClick += OnToolBarToolClick;

            // These two calls come before the lines that hide the ShippingAdd and CustomerAlias
            // groups. Those lines look the groups up by key in the HOME tab, so the groups must be
            // there by the time these calls return. Swapping the order would leave the keyed
            // lookups with nothing to find.
            SetToolBarButton_ShippingAdd();
            SetToolBarButton_CustomerAlias();
            //Hide the Customer Alias and Shipping Add button group from card view
            _cardViewManager.ToolBar.Ribbon.Tabs["HOME"].Groups["ShippingAdd"].Visible = false;
            // Both groups stay in the ribbon but are hidden, so code that looks them up by key
            // still finds them.
            _cardViewManager.ToolBar.Ribbon.Tabs["HOME"].Groups["CustomerAlias"].Visible = false;

            // Every control for the tab pages is created before any property is set. That way the
            // BeginInit and SuspendLayout calls further down can cover all of them at once, and
            // the layout section only configures objects that already exist.
            _tabCustomer = new UltraTabControl();
            _tabPagePurchaseHistory = new UltraTabPageControl();
            _tabPageBilling = new UltraTabPageControl();
            _grbAddressInf = new UltraGroupBox();
            _txtEmailAdd = new UltraTextEditor();
            // Passing container registers the image list with the form's component container, so
            // it is disposed together with the form's other components.
            _imageList1 = new ImageList(container);
            _txtFaxNumber = new UltraTextEditor();
            _txtTelephone = new UltraTextEditor();
            _txtCountry = new UltraTextEditor();
            _txtZipCode = new UltraTextEditor();
            _txtState = new UltraTextEditor();
            _txtCity = new UltraTextEditor();
            _txtAddress2 = new UltraTextEditor();
            _txtAddress1 = new UltraTextEditor();
            _txtCompany = new UltraTextEditor();
            _lblEmailAdd = new UltraLabel();
            _lblFaxNumber = new UltraLabel();
            _lblTelephone = new UltraLabel();
            _lblCountry = new UltraLabel();
            _lblZipCode = new UltraLabel();
            _lblState = new UltraLabel();
            _lblCity = new UltraLabel();
            _lblAddress = new UltraLabel();
            _lblCompany = new UltraLabel();
            _grbCustomerInf = new UltraGroupBox();
            _txtCustomerTax = new UltraTextEditor();
            _lblCustomerTax = new UltraLabel();
            _chkCreateARAccount = new UltraCheckEditor();
            _btnChangeAccNo = new Infragistics.Win.Misc.UltraButton();
            _txtLastName = new UltraTextEditor();
            _txtFirstName = new UltraTextEditor();
            _txtTitle = new UltraTextEditor();
            _txtAccountNum = new UltraTextEditor();
            _lblLastName = new UltraLabel();
            _lblFirstName = new UltraLabel();
            _lblTitle = new UltraLabel();
            _lblAccountNum = new UltraLabel();
            // The tab control's Click handler is attached right after creation, before any tab or
            // page is added to it.
            _tabCustomer.Click += tabCustomer_Click;
            _grdPurchaseHis = new UltraGrid();
            // InitializeLayout is attached before any data source is set on the grid. The handler
            // is therefore already in place when the grid first builds its columns from bound
            // data.
            _grdPurchaseHis.InitializeLayout += _grdPurchaseHis_InitializeLayout;
            _grbPurchaseInf = new UltraGroupBox();
            _txtVouchers = new UltraTextEditor();
            _txtSavings = new UltraTextEditor();
            _txtTotalSales = new UltraTextEditor();
            _txtTotalVisit = new UltraTextEditor();
            _lblTotalVisit = new UltraLabel();
            _txtLastVisit = new UltraTextEditor();
            _lblVouchers = new UltraLabel();
            _lblSavings = new UltraLabel();
            _lblTotalSales = new UltraLabel();
            _lblLastVisit = new UltraLabel();
            _tabPageShippingAddress = new UltraTabPageControl();
            _grdShippingAdd = new UltraGrid();
            // The shipping grid gets four handlers. InitializeLayout handles column setup on
            // binding. BeforeRowsDeleted runs before rows are removed and can cancel the removal.
            // CellChange fires while a cell is being edited, not after the edit is committed.
            // DoubleClickRow handles a double-click on a row.
            _grdShippingAdd.InitializeLayout += _grdShippingAdd_InitializeLayout;
            _grdShippingAdd.BeforeRowsDeleted += _grdShippingAdd_BeforeRowsDeleted;
            _grdShippingAdd.CellChange += _grdShippingAdd_CellChange;
            _grdShippingAdd.DoubleClickRow += _grdShippingAdd_DoubleClickRow;
            _tabPageAdditional = new UltraTabPageControl();
            _frmAddInf = new UltraGroupBox();
            _lblCustomText5 = new UltraLabel();
            _lblCustomNumber5 = new UltraLabel();
            _lblCustomNumber4 = new UltraLabel();
            _lblCustomNumber3 = new UltraLabel();
            _lblCustomNumber2 = new UltraLabel();
            _lblCustomDate5 = new UltraLabel();
            _lblCustomDate4 = new UltraLabel();
            _lblCustomDate3 = new UltraLabel();
            _lblCustomDate2 = new UltraLabel();
            _lblCustomDate1 = new UltraLabel();
            // The five numeric editors, five date editors and five child text editors are created
            // as matching sets. The additional-information page lays them out in rows numbered 1
            // to 5.
            _txtNumKid5 = new UltraNumericEditor();
            _txtNumKid4 = new UltraNumericEditor();
            _txtNumKid3 = new UltraNumericEditor();
            _txtNumKid2 = new UltraNumericEditor();
            _txtNumKid1 = new UltraNumericEditor();
            _txtNotes = new UltraTextEditor();
            _dteDate5 = new UltraDateTimeEditor();
            _dteDate4 = new UltraDateTimeEditor();
            _dteDate3 = new UltraDateTimeEditor();
            _dteDate2 = new UltraDateTimeEditor();
            _dteDate1 = new UltraDateTimeEditor();
            _txtChild5 = new UltraTextEditor();
            _txtChild4 = new UltraTextEditor();
            _txtChild3 = new UltraTextEditor();
            _txtChild2 = new UltraTextEditor();
            _txtChild1 = new UltraTextEditor();
            _lblNotes = new UltraLabel();
            _lblCustomNumber1 = new UltraLabel();
            _lblCustomText4 = new UltraLabel();
            _lblCustomText3 = new UltraLabel();
            _lblCustomText2 = new UltraLabel();
            _lblCustomText1 = new UltraLabel();
            _tabPageCustomerOptions = new UltraTabPageControl();
            _ultraGroupBox1 = new UltraGroupBox();
            // This is a standard WinForms PictureBox, not an Ultra control. It still joins the
            // BeginInit/EndInit bracket below because PictureBox implements ISupportInitialize.
            _picPicture = new PictureBox();
            _txtDiscount = new UltraNumericEditor();
            _txtShippingSer = new UltraTextEditor();
            _txtShippingCar = new UltraTextEditor();
            _txtPriCashier = new UltraTextEditor();
            _txtPriSalesRep = new UltraTextEditor();
            _txtTaxIDNum = new UltraTextEditor();
            _cmbPriceLevel = new UltraComboEditor();
            _txtPicture = new UltraTextEditor();
            _lblPicture = new UltraLabel();
            _lblShippingSer = new UltraLabel();
            _lblShippingCar = new UltraLabel();
            _lblPriCashier = new UltraLabel();
            _lblPriSalesRep = new UltraLabel();
            _lblTaxIDNum = new UltraLabel();
            _lblDiscount = new UltraLabel();
            _lblPriceLevel = new UltraLabel();
            _chkGlobalEntCust = new UltraCheckEditor();
            _chkEnforcePurchaseLimit = new UltraCheckEditor();
            _chkEmployee = new UltraCheckEditor();
            _chkExempt = new UltraCheckEditor();
            _tabPageCustomerAliases = new UltraTabPageControl();
            _grdCustomerAliase = new UltraGrid();
            // Only InitializeLayout is handled for the alias grid. Its look is set through
            // DisplayLayout further down, and column setup is left to the handler when data is
            // bound.
            _grdCustomerAliase.InitializeLayout += GrdCustomerAliase_InitializeLayout; 
            // The shared-controls page holds controls meant to appear on every tab. Nothing is
            // added to it here, so it stays empty.
            _ultraTabSharedControlsPage1 = new UltraTabSharedControlsPage();

            ((System.ComponentModel.ISupportInitialize)(this._cardViewManager.ToolBar)).BeginInit();
            // From here to the end, each control is bracketed. BeginInit on ISupportInitialize
            // makes a control hold back property processing until EndInit, and SuspendLayout on
            // each container stops its children from being rearranged after every single change.
            // The matching EndInit and ResumeLayout calls at the bottom release them, so a control
            // that lost either half would be left in that state.
            this._tabPageBilling.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._grbAddressInf)).BeginInit();
            this._grbAddressInf.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._txtEmailAdd)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._txtFaxNumber)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._txtTelephone)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._txtCountry)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._txtZipCode)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._txtState)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._txtCity)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._txtAddress2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._txtAddress1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._txtCompany)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._grbCustomerInf)).BeginInit();
            this._grbCustomerInf.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._txtCustomerTax)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._txtLastName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._txtFirstName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._txtTitle)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._txtAccountNum)).BeginInit();
            this._tabPagePurchaseHistory.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._grdPurchaseHis)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._grbPurchaseInf)).BeginInit();
            this._grbPurchaseInf.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._txtVouchers)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._txtSavings)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._txtTotalSales)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._txtTotalVisit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._txtLastVisit)).BeginInit();
            this._tabPageShippingAddress.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._grdShippingAdd)).BeginInit();
            this._tabPageAdditional.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._frmAddInf)).BeginInit();
            this._frmAddInf.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._txtNumKid5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._txtNumKid4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._txtNumKid3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._txtNumKid2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._txtNumKid1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._txtNotes)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._dteDate5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._dteDate4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._dteDate3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._dteDate2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._dteDate1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._txtChild5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._txtChild4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._txtChild3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._txtChild2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._txtChild1)).BeginInit();
            this._tabPageCustomerOptions.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._ultraGroupBox1)).BeginInit();
            this._ultraGroupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._picPicture)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._txtDiscount)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._txtShippingSer)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._txtShippingCar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._txtPriCashier)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._txtPriSalesRep)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._txtTaxIDNum)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._cmbPriceLevel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._txtPicture)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._chkGlobalEntCust)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._chkEnforcePurchaseLimit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._chkEmployee)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._chkExempt)).BeginInit();
            this._tabPageCustomerAliases.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._grdCustomerAliase)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._tabCustomer)).BeginInit();
            this._tabCustomer.SuspendLayout();
            // The form is suspended last and resumed last, so its own layout waits until every
            // child and tab page has its size and position.
            form.SuspendLayout();
            // 
            // _cardViewManager.ToolBar
            // 
            this._cardViewManager.ToolBar.MenuSettings.ForceSerialization = true;
            // The application menu header and its content area are given the same image value, as
            // a string rather than an Image object. The ribbon is then made visible.
            this._cardViewManager.ToolBar.Ribbon.ApplicationMenu2010.ContentArea.Settings.Appearance.Image = "SelneRia_Large 32.ico";
            this._cardViewManager.ToolBar.Ribbon.ApplicationMenu2010.HeaderAppearance.Image = "SelneRia_Large 32.ico";
            this._cardViewManager.ToolBar.Ribbon.Visible = true;
            this._cardViewManager.ToolBar.ToolbarSettings.ForceSerialization = true;
            // 
            // _tabPageBilling
            // 
            this._tabPageBilling.Controls.Add(this._grbAddressInf);
            this._tabPageBilling.Controls.Add(this._grbCustomerInf);
            // Pages other than the selected one start far outside the visible area at
            // -10000,-10000. The tab control positions the page of the selected tab itself, so
            // these coordinates only hold until a page is shown.
            this._tabPageBilling.Location = new System.Drawing.Point(-10000, -10000);
            // Name is the string used to find a control by name, for example through
            // Controls.Find. It need not match the field name, and here it does not: billing is
            // ultraTabPageControl2 while purchase history is ultraTabPageControl1.
            this._tabPageBilling.Name = "ultraTabPageControl2";
            // Each page is 707 by 394: four pixels narrower and 46 pixels shorter than the 711 by
            // 440 tab control. That leaves room for the tab headers and border.
            this._tabPageBilling.Size = new System.Drawing.Size(707, 394);
            // 
            // _grbAddressInf
            // 
            this._grbAddressInf.Controls.Add(this._txtEmailAdd);
            // The address box holds ten editors and nine labels. The order of Controls.Add sets
            // the z-order, with the first control added in front. Focus order comes from the
            // TabIndex values set below, not from this order.
            this._grbAddressInf.Controls.Add(this._txtFaxNumber);
            this._grbAddressInf.Controls.Add(this._txtTelephone);
            this._grbAddressInf.Controls.Add(this._txtCountry);
            this._grbAddressInf.Controls.Add(this._txtZipCode);
            this._grbAddressInf.Controls.Add(this._txtState);
            this._grbAddressInf.Controls.Add(this._txtCity);
            this._grbAddressInf.Controls.Add(this._txtAddress2);
            this._grbAddressInf.Controls.Add(this._txtAddress1);
            this._grbAddressInf.Controls.Add(this._txtCompany);
            this._grbAddressInf.Controls.Add(this._lblEmailAdd);
            this._grbAddressInf.Controls.Add(this._lblFaxNumber);
            this._grbAddressInf.Controls.Add(this._lblTelephone);
            this._grbAddressInf.Controls.Add(this._lblCountry);
            this._grbAddressInf.Controls.Add(this._lblZipCode);
            this._grbAddressInf.Controls.Add(this._lblState);
            this._grbAddressInf.Controls.Add(this._lblCity);
            this._grbAddressInf.Controls.Add(this._lblAddress);
            this._grbAddressInf.Controls.Add(this._lblCompany);
            // The box starts at y 107, directly below the customer information box that begins at
            // y 1 and is 106 high (1 + 106 = 107), so the two stack with no gap.
            this._grbAddressInf.Location = new System.Drawing.Point(2, 107);
            this._grbAddressInf.Name = "grbAddressInf";
            this._grbAddressInf.Size = new System.Drawing.Size(705, 298);
            this._grbAddressInf.TabIndex = 1;
            this._grbAddressInf.Text = AppResource.CUST_LBL_ADDINF;
            // 
            // _txtEmailAdd
            // 
            var emailButton = new EditorButton();
            // Anchoring to Top, Left and Right keeps the editor's distance to both side edges of
            // its group box, so it widens or narrows as the box is resized. Every field on the
            // billing page uses this anchor except the change account number button.
            this._txtEmailAdd.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            // The right-hand editor button created above is the only button on this field. Its
            // Click handler is attached a few lines below, which works in either order because the
            // event belongs to the button object, not to the editor.
            this._txtEmailAdd.ButtonsRight.Add(emailButton);
            this._txtEmailAdd.Location = new System.Drawing.Point(459, 77);
            // MaxLength caps typed input at 255 characters, while the phone and fax fields next to
            // it allow 30.
            this._txtEmailAdd.MaxLength = 255;
            this._txtEmailAdd.Name = "txtEmailAdd";
            this._txtEmailAdd.Size = new System.Drawing.Size(180, 21);
            // Focus order in this box runs from company (0) down the left column to country (6),
            // then to telephone (7), fax (8) and email (9) in the right column.
            this._txtEmailAdd.TabIndex = 9;
            emailButton.Click += EmailButton_Click;


            // 
            // _txtFaxNumber
            // 
            this._txtFaxNumber.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._txtFaxNumber.Location = new System.Drawing.Point(459, 51);
            this._txtFaxNumber.MaxLength = 30;
            this._txtFaxNumber.Name = "txtFaxNumber";
            this._txtFaxNumber.Size = new System.Drawing.Size(180, 21);
            this._txtFaxNumber.TabIndex = 8;
            // 
            // _txtTelephone
            // 
            this._txtTelephone.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            // The right column is spaced 26 pixels per row: telephone at y 25, fax at 51 and email
            // at 77. Each editor is 21 high, which leaves a five-pixel gap between them (25 + 21 =
            // 46, next starts at 51).
            this._txtTelephone.Location = new System.Drawing.Point(459, 25);
            this._txtTelephone.MaxLength = 30;
            this._txtTelephone.Name = "txtTelephone";
            this._txtTelephone.Size = new System.Drawing.Size(180, 21);
            this._txtTelephone.TabIndex = 7;
            // Key presses in the telephone field go to txtTelephone_KeyPress before the character
            // reaches the editor. At that point a handler can reject the character by setting
            // Handled. Fax and email have no such handler attached.
            this._txtTelephone.KeyPress += new KeyPressEventHandler(txtTelephone_KeyPress);
            // 
            // _txtCountry
            // 
            this._txtCountry.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._txtCountry.Location = new System.Drawing.Point(126, 201);
            this._txtCountry.MaxLength = 20;
            this._txtCountry.Name = "txtCountry";
            this._txtCountry.Size = new System.Drawing.Size(180, 21);
            this._txtCountry.TabIndex = 6;
            // 
            // _txtZipCode
            // 
            this._txtZipCode.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._txtZipCode.Location = new System.Drawing.Point(126, 176);
            // Zip code is the shortest field in the box at 15 characters. State and country allow
            // 20, and city and both address lines allow 50.
            this._txtZipCode.MaxLength = 15;
            this._txtZipCode.Name = "txtZipCode";
            this._txtZipCode.Size = new System.Drawing.Size(180, 21);
            this._txtZipCode.TabIndex = 5;
            // 
            // _txtState
            // 
            this._txtState.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._txtState.Location = new System.Drawing.Point(126, 151);
            this._txtState.MaxLength = 20;
            this._txtState.Name = "txtState";
            this._txtState.Size = new System.Drawing.Size(180, 21);
            this._txtState.TabIndex = 4;
            // 
            // _txtCity
            // 
            this._txtCity.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._txtCity.Location = new System.Drawing.Point(126, 126);
            this._txtCity.MaxLength = 50;
            this._txtCity.Name = "txtCity";
            this._txtCity.Size = new System.Drawing.Size(180, 21);
            this._txtCity.TabIndex = 3;
            // 
            // _txtAddress2
            // 
            this._txtAddress2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._txtAddress2.Location = new System.Drawing.Point(126, 101);
            this._txtAddress2.MaxLength = 50;
            this._txtAddress2.Name = "txtAddress2";
            this._txtAddress2.Size = new System.Drawing.Size(180, 21);
            this._txtAddress2.TabIndex = 2;
            // 
            // _txtAddress1
            // 
            this._txtAddress1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._txtAddress1.Location = new System.Drawing.Point(126, 76);
            this._txtAddress1.MaxLength = 50;
            this._txtAddress1.Name = "txtAddress1";
            this._txtAddress1.Size = new System.Drawing.Size(180, 21);
            this._txtAddress1.TabIndex = 1;
            // 
            // _txtCompany
            // 
            this._txtCompany.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._txtCompany.Location = new System.Drawing.Point(126, 25);
            this._txtCompany.MaxLength = 50;
            this._txtCompany.Multiline = true;
            this._txtCompany.Name = "txtCompany";
            this._txtCompany.Size = new System.Drawing.Size(180, 49);
            this._txtCompany.TabIndex = 0;
            // 
            // _lblEmailAdd
            // 
            this._lblEmailAdd.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._lblEmailAdd.Location = new System.Drawing.Point(337, 77);
            this._lblEmailAdd.Name = "lblEmailAdd";
            // The email label is 36 high where its neighbours are 23, which gives a caption that
            // wraps room for a second line.
            this._lblEmailAdd.Size = new System.Drawing.Size(118, 36);
            this._lblEmailAdd.TabIndex = 8;
            // Each caption here is the resource text with a colon appended in code. The address
            // label further down uses its resource text as it is.
            this._lblEmailAdd.Text = AppResource.COL_EMAIL_ADDRESS + ":";
            // 
            // _lblFaxNumber
            // 
            this._lblFaxNumber.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._lblFaxNumber.Location = new System.Drawing.Point(337, 51);
            this._lblFaxNumber.Name = "lblFaxNumber";
            this._lblFaxNumber.Size = new System.Drawing.Size(118, 23);
            this._lblFaxNumber.TabIndex = 7;
            this._lblFaxNumber.Text = AppResource.CUST_FAXNUMBER + ":";
            // 
            // _lblTelephone
            // 
            this._lblTelephone.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._lblTelephone.Location = new System.Drawing.Point(337, 25);
            this._lblTelephone.Name = "lblTelephone";
            this._lblTelephone.Size = new System.Drawing.Size(118, 23);
            this._lblTelephone.TabIndex = 6;
            this._lblTelephone.Text = AppResource.SALESREP_COLUMN_TELEPHONE + ":";
            // 
            // _lblCountry
            // 
            this._lblCountry.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._lblCountry.Location = new System.Drawing.Point(14, 206);
            this._lblCountry.Name = "lblCountry";
            this._lblCountry.Size = new System.Drawing.Size(118, 23);
            this._lblCountry.TabIndex = 5;
            this._lblCountry.Text = AppResource.COL_COUNTRY + ":";
            // 
            // _lblZipCode
            // 
            this._lblZipCode.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._lblZipCode.Location = new System.Drawing.Point(14, 181);
            this._lblZipCode.Name = "lblZipCode";
            this._lblZipCode.Size = new System.Drawing.Size(118, 23);
            this._lblZipCode.TabIndex = 4;
            this._lblZipCode.Text = AppResource.CUST_LBL_ZIPCODE + ":";
            // 
            // _lblState
            // 
            this._lblState.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._lblState.Location = new System.Drawing.Point(14, 154);
            this._lblState.Name = "lblState";
            this._lblState.Size = new System.Drawing.Size(118, 23);
            this._lblState.TabIndex = 3;
            this._lblState.Text = AppResource.COL_STATE + ":";
            // 
            // _lblCity
            // 
            this._lblCity.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._lblCity.Location = new System.Drawing.Point(14, 128);
            this._lblCity.Name = "lblCity";
            this._lblCity.Size = new System.Drawing.Size(118, 23);
            this._lblCity.TabIndex = 2;
            this._lblCity.Text = AppResource.COL_CITY + ":";
            // 
            // _lblAddress
            // 
            this._lblAddress.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._lblAddress.Location = new System.Drawing.Point(14, 75);
            this._lblAddress.Name = "lblAddress";
            this._lblAddress.Size = new System.Drawing.Size(118, 23);
            this._lblAddress.TabIndex = 1;
            this._lblAddress.Text = AppResource.COL_ADDR;
            // 
            // _lblCompany
            // 
            this._lblCompany.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._lblCompany.Location = new System.Drawing.Point(14, 25);
            this._lblCompany.Name = "lblCompany";
            this._lblCompany.Size = new System.Drawing.Size(118, 23);
            this._lblCompany.TabIndex = 0;
            this._lblCompany.Text = AppResource.COL_COMPANY + ":";
            // 
            // _grbCustomerInf
            // 
            this._grbCustomerInf.Controls.Add(this._txtCustomerTax);
            // The customer information box holds twelve controls: five text editors, one check
            // box, one button and five labels.
            this._grbCustomerInf.Controls.Add(this._lblCustomerTax);
            this._grbCustomerInf.Controls.Add(this._chkCreateARAccount);
            this._grbCustomerInf.Controls.Add(this._btnChangeAccNo);
            this._grbCustomerInf.Controls.Add(this._txtLastName);
            this._grbCustomerInf.Controls.Add(this._txtFirstName);
            this._grbCustomerInf.Controls.Add(this._txtTitle);
            this._grbCustomerInf.Controls.Add(this._txtAccountNum);
            this._grbCustomerInf.Controls.Add(this._lblLastName);
            this._grbCustomerInf.Controls.Add(this._lblFirstName);
            this._grbCustomerInf.Controls.Add(this._lblTitle);
            this._grbCustomerInf.Controls.Add(this._lblAccountNum);
            this._grbCustomerInf.Location = new System.Drawing.Point(1, 1);
            this._grbCustomerInf.Name = "grbCustomerInf";
            // At 706 wide from x 1 the box ends at x 707, the full page width, and at 106 high it
            // ends at y 107, where the address box begins.
            this._grbCustomerInf.Size = new System.Drawing.Size(706, 106);
            this._grbCustomerInf.TabIndex = 0;
            this._grbCustomerInf.Text = AppResource.CUST_GRB_INF;
            // 
            // _txtCustomerTax
            // 
            this._txtCustomerTax.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            // The customer tax editor is disabled, so it takes no focus or typed input and only
            // displays whatever value code puts into it, even though it has a TabIndex.
            this._txtCustomerTax.Enabled = false;
            this._txtCustomerTax.Location = new System.Drawing.Point(128, 47);
            this._txtCustomerTax.Name = "txtCustomerTax";
            this._txtCustomerTax.Size = new System.Drawing.Size(180, 21);
            this._txtCustomerTax.TabIndex = 6;
            // 
            // _lblCustomerTax
            // 
            this._lblCustomerTax.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._lblCustomerTax.Location = new System.Drawing.Point(14, 47);
            this._lblCustomerTax.Name = "lblCustomerTax";
            this._lblCustomerTax.Size = new System.Drawing.Size(98, 23);
            this._lblCustomerTax.TabIndex = 5;
            this._lblCustomerTax.Text = CentralResource.LBL_CUSTOMERTAX;
            // 
            // _chkCreateARAccount
            // 
            this._chkCreateARAccount.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            // AutoSize lets the check box fit itself to its caption, so the 118 by 17 size set
            // below is only a starting value until the text is measured.
            this._chkCreateARAccount.AutoSize = true;
            this._chkCreateARAccount.Location = new System.Drawing.Point(14, 71);
            this._chkCreateARAccount.Name = "chkCreateARAccount";
            this._chkCreateARAccount.Size = new System.Drawing.Size(118, 17);
            this._chkCreateARAccount.TabIndex = 1;
            this._chkCreateARAccount.Text = AppResource.CHK_CREATE_AR_ACC + ":";
            // 
            // _btnChangeAccNo
            // 
            this._btnChangeAccNo.Location = new System.Drawing.Point(148, 71);
            // The button is the only control in this box with no anchor set, so it keeps the
            // default Top and Left anchor and stays at x 148 while the anchored editors around it
            // stretch.
            this._btnChangeAccNo.Name = "btnChangeAccNo";
            this._btnChangeAccNo.Size = new System.Drawing.Size(160, 29);
            this._btnChangeAccNo.TabIndex = 7;
            this._btnChangeAccNo.Text = AppResource.LBL_CHANGE_ACC_NO;
            // The button sits at y 71, level with the create account check box. At 29 high it ends
            // at y 100, six pixels above the bottom of the 106-high box.
            this._btnChangeAccNo.Click += new System.EventHandler(_btnChangeAccNo_Click);
            // 
            // _txtLastName
            // 
            this._txtLastName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._txtLastName.Location = new System.Drawing.Point(462, 67);
            this._txtLastName.MaxLength = 50;
            this._txtLastName.Name = "txtLastName";
            this._txtLastName.Size = new System.Drawing.Size(180, 21);
            this._txtLastName.TabIndex = 4;
            // 
            // _txtFirstName
            // 
            this._txtFirstName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._txtFirstName.Location = new System.Drawing.Point(462, 43);
            this._txtFirstName.MaxLength = 30;
            this._txtFirstName.Name = "txtFirstName";
            this._txtFirstName.Size = new System.Drawing.Size(180, 21);
            this._txtFirstName.TabIndex = 3;
            // 
            // _txtTitle
            // 
            this._txtTitle.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._txtTitle.Location = new System.Drawing.Point(462, 19);
            this._txtTitle.MaxLength = 20;
            this._txtTitle.Name = "txtTitle";
            this._txtTitle.Size = new System.Drawing.Size(180, 21);
            this._txtTitle.TabIndex = 2;
            // 
            // _txtAccountNum
            // 
            this._txtAccountNum.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._txtAccountNum.Location = new System.Drawing.Point(128, 23);
            this._txtAccountNum.MaxLength = 20;
            this._txtAccountNum.Name = "txtAccountNum";
            this._txtAccountNum.Size = new System.Drawing.Size(180, 21);
            // Focus moves from account number (0) to the check box (1), title (2), first name (3),
            // last name (4), customer tax (6, but disabled) and the change button (7). Index 5
            // belongs to a label, and labels never take focus.
            this._txtAccountNum.TabIndex = 0;
            // 
            // _lblLastName
            // 
            this._lblLastName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._lblLastName.Location = new System.Drawing.Point(337, 71);
            this._lblLastName.Name = "lblLastName";
            this._lblLastName.Size = new System.Drawing.Size(98, 23);
            this._lblLastName.TabIndex = 3;
            this._lblLastName.Text = AppResource.CUST_LBL_LNAME + ":";
            // 
            // _lblFirstName
            // 
            this._lblFirstName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._lblFirstName.Location = new System.Drawing.Point(337, 47);
            this._lblFirstName.Name = "lblFirstName";
            this._lblFirstName.Size = new System.Drawing.Size(98, 23);
            this._lblFirstName.TabIndex = 2;
            this._lblFirstName.Text = AppResource.COL_FIRST_NAME + ":";
            // 
            // _lblTitle
            // 
            this._lblTitle.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._lblTitle.Location = new System.Drawing.Point(337, 23);
            this._lblTitle.Name = "lblTitle";
            this._lblTitle.Size = new System.Drawing.Size(98, 23);
            this._lblTitle.TabIndex = 1;
            this._lblTitle.Text = AppResource.RECEIPTFORMAT_LBL_TITLE + ":";
            // 
            // _lblAccountNum
            // 
            this._lblAccountNum.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._lblAccountNum.Location = new System.Drawing.Point(14, 23);
            this._lblAccountNum.Name = "lblAccountNum";
            this._lblAccountNum.Size = new System.Drawing.Size(98, 23);
            this._lblAccountNum.TabIndex = 0;
            this._lblAccountNum.Text = AppResource.COL_ACC_NUM + ":";
            // 
            // _tabPagePurchaseHistory
            // 
            this._tabPagePurchaseHistory.Controls.Add(this._grdPurchaseHis);
            // The grid is added before the group box, so it sits in front in the z-order. This
            // matters because the group box is docked to fill the whole page behind it.
            this._tabPagePurchaseHistory.Controls.Add(this._grbPurchaseInf);
            // The purchase history page starts at 1,43 inside the tab control rather than
            // off-screen like the other pages.
            this._tabPagePurchaseHistory.Location = new System.Drawing.Point(1, 43);
            this._tabPagePurchaseHistory.Name = "ultraTabPageControl1";
            this._tabPagePurchaseHistory.Size = new System.Drawing.Size(707, 394);
            // 
            // _grdPurchaseHis
            // 
            this._grdPurchaseHis.Location = new System.Drawing.Point(3, 100);
            // The grid covers the lower part of the page, from y 100 to y 394 (100 + 294), the
            // page height, and from x 3 to x 701 (3 + 698).
            this._grdPurchaseHis.Name = "grdPurchaseHis";
            this._grdPurchaseHis.Size = new System.Drawing.Size(698, 294);
            this._grdPurchaseHis.TabIndex = 1;
            // 
            // _grbPurchaseInf
            // 
            this._grbPurchaseInf.Controls.Add(this._txtVouchers);
            this._grbPurchaseInf.Controls.Add(this._txtSavings);
            this._grbPurchaseInf.Controls.Add(this._txtTotalSales);
            this._grbPurchaseInf.Controls.Add(this._txtTotalVisit);
            this._grbPurchaseInf.Controls.Add(this._txtLastVisit);
            this._grbPurchaseInf.Controls.Add(this._lblVouchers);
            this._grbPurchaseInf.Controls.Add(this._lblSavings);
            this._grbPurchaseInf.Controls.Add(this._lblTotalSales);
            this._grbPurchaseInf.Controls.Add(this._lblTotalVisit);
            this._grbPurchaseInf.Controls.Add(this._lblLastVisit);
            // Dock Fill stretches the box over the whole page, so the location and size after it
            // are only initial values. The purchase fields inside end at y 96 (vouchers at 73 plus
            // 23), and the grid in front begins at y 100, so they do not overlap.
            this._grbPurchaseInf.Dock = System.Windows.Forms.DockStyle.Fill;
            this._grbPurchaseInf.Location = new System.Drawing.Point(0, 0);
            this._grbPurchaseInf.Name = "grbPurchaseInf";
            this._grbPurchaseInf.Size = new System.Drawing.Size(707, 394);
            this._grbPurchaseInf.TabIndex = 0;
            this._grbPurchaseInf.Text = AppResource.CUST_LBL_PURCINF;
            // 
            // _txtVouchers
            // 
            this._txtVouchers.Location = new System.Drawing.Point(430, 73);
            // The five purchase figures are plain text editors. The left column holds last visit
            // and total visits, the right column total sales, savings and vouchers, and focus
            // moves through them in that order with TabIndex 0 to 4.
            this._txtVouchers.Name = "txtVouchers";
            this._txtVouchers.Size = new System.Drawing.Size(180, 21);
            this._txtVouchers.TabIndex = 4;
            // 
            // _txtSavings
            // 
            this._txtSavings.Location = new System.Drawing.Point(430, 48);
            this._txtSavings.Name = "txtSavings";
            this._txtSavings.Size = new System.Drawing.Size(180, 21);
            this._txtSavings.TabIndex = 3;
            // 
            // _txtTotalSales
            // 
            this._txtTotalSales.Location = new System.Drawing.Point(430, 23);
            this._txtTotalSales.Name = "txtTotalSales";
            this._txtTotalSales.Size = new System.Drawing.Size(180, 21);
            this._txtTotalSales.TabIndex = 2;
            // 
            // _txtTotalVisit
            // 
            this._txtTotalVisit.Location = new System.Drawing.Point(126, 49);
            this._txtTotalVisit.Name = "txtTotalVisit";
            this._txtTotalVisit.Size = new System.Drawing.Size(180, 21);
            this._txtTotalVisit.TabIndex = 1;
            // 
            // _txtLastVisit
            // 
            this._txtLastVisit.Location = new System.Drawing.Point(126, 23);
            this._txtLastVisit.Name = "txtLastVisit";
            this._txtLastVisit.Size = new System.Drawing.Size(180, 21);
            this._txtLastVisit.TabIndex = 0;
            // 
            // _lblVouchers
            // 
            this._lblVouchers.Location = new System.Drawing.Point(337, 73);
            this._lblVouchers.Name = "lblVouchers";
            this._lblVouchers.Size = new System.Drawing.Size(100, 23);
            this._lblVouchers.TabIndex = 4;
            this._lblVouchers.Text = AppResource.CUST_LBL_VOUCHER + ":";
            // 
            // _lblSavings
            // 
            this._lblSavings.Location = new System.Drawing.Point(337, 48);
            this._lblSavings.Name = "lblSavings";
            this._lblSavings.Size = new System.Drawing.Size(100, 23);
            this._lblSavings.TabIndex = 3;
            this._lblSavings.Text = AppResource.CUST_LBL_SAVING + ":";
            // 
            // _lblTotalSales
            // 
            this._lblTotalSales.Location = new System.Drawing.Point(337, 23);
            this._lblTotalSales.Name = "lblTotalSales";
            this._lblTotalSales.Size = new System.Drawing.Size(100, 23);
            this._lblTotalSales.TabIndex = 2;
            this._lblTotalSales.Text = AppResource.CUST_LBL_TOTALSALE + ":";
            // 
            // _lblTotalVisit
            // 
            this._lblTotalVisit.Location = new System.Drawing.Point(10, 49);
            this._lblTotalVisit.Name = "lblTotalVisit";
            this._lblTotalVisit.Size = new System.Drawing.Size(100, 23);
            this._lblTotalVisit.TabIndex = 1;
            this._lblTotalVisit.Text = AppResource.CUST_LBL_TOTALVISIT + ":";
            // 
            // _lblLastVisit
            // 
            this._lblLastVisit.Location = new System.Drawing.Point(10, 23);
            this._lblLastVisit.Name = "lblLastVisit";
            this._lblLastVisit.Size = new System.Drawing.Size(100, 23);
            this._lblLastVisit.TabIndex = 0;
            this._lblLastVisit.Text = AppResource.CUST_LBL_LASTVISIT + ":";
            // 
            // _tabPageShippingAddress
            // 
            this._tabPageShippingAddress.Controls.Add(this._grdShippingAdd);
            this._tabPageShippingAddress.Location = new System.Drawing.Point(-10000, -10000);
            this._tabPageShippingAddress.Name = "ultraTabPageControl3";
            this._tabPageShippingAddress.Size = new System.Drawing.Size(707, 394);
            // 
            // _grdShippingAdd
            // 
            this._grdShippingAdd.Dock = System.Windows.Forms.DockStyle.Fill;
            // Dock Fill makes the shipping address grid cover the whole page, so its size follows
            // the page whenever the page is resized.
            this._grdShippingAdd.Location = new System.Drawing.Point(0, 0);
            this._grdShippingAdd.Name = "grdShippingAdd";
            this._grdShippingAdd.Size = new System.Drawing.Size(707, 394);
            this._grdShippingAdd.TabIndex = 0;
            // 
            // _tabPageAdditional
            // 
            this._tabPageAdditional.Controls.Add(this._frmAddInf);
            this._tabPageAdditional.Location = new System.Drawing.Point(-10000, -10000);
            this._tabPageAdditional.Name = "ultraTabPageControl4";
            this._tabPageAdditional.Size = new System.Drawing.Size(707, 394);
            // 
            // _frmAddInf
            // 
            this._frmAddInf.Controls.Add(this._lblCustomText5);
            // The additional-information box holds 32 controls: sixteen editors (five text, five
            // date, five numeric, one notes) and sixteen labels. Controls.Add order only sets
            // z-order; TabIndex decides focus order.
            this._frmAddInf.Controls.Add(this._lblCustomNumber5);
            this._frmAddInf.Controls.Add(this._lblCustomNumber4);
            this._frmAddInf.Controls.Add(this._lblCustomNumber3);
            this._frmAddInf.Controls.Add(this._lblCustomNumber2);
            this._frmAddInf.Controls.Add(this._lblCustomDate5);
            this._frmAddInf.Controls.Add(this._lblCustomDate4);
            this._frmAddInf.Controls.Add(this._lblCustomDate3);
            this._frmAddInf.Controls.Add(this._lblCustomDate2);
            this._frmAddInf.Controls.Add(this._lblCustomDate1);
            this._frmAddInf.Controls.Add(this._txtNumKid5);
            this._frmAddInf.Controls.Add(this._txtNumKid4);
            this._frmAddInf.Controls.Add(this._txtNumKid3);
            this._frmAddInf.Controls.Add(this._txtNumKid2);
            this._frmAddInf.Controls.Add(this._txtNumKid1);
            this._frmAddInf.Controls.Add(this._txtNotes);
            this._frmAddInf.Controls.Add(this._dteDate5);
            this._frmAddInf.Controls.Add(this._dteDate4);
            this._frmAddInf.Controls.Add(this._dteDate3);
            this._frmAddInf.Controls.Add(this._dteDate2);
            this._frmAddInf.Controls.Add(this._dteDate1);
            this._frmAddInf.Controls.Add(this._txtChild5);
            this._frmAddInf.Controls.Add(this._txtChild4);
            this._frmAddInf.Controls.Add(this._txtChild3);
            this._frmAddInf.Controls.Add(this._txtChild2);
            this._frmAddInf.Controls.Add(this._txtChild1);
            this._frmAddInf.Controls.Add(this._lblNotes);
            this._frmAddInf.Controls.Add(this._lblCustomNumber1);
            this._frmAddInf.Controls.Add(this._lblCustomText4);
            this._frmAddInf.Controls.Add(this._lblCustomText3);
            this._frmAddInf.Controls.Add(this._lblCustomText2);
            this._frmAddInf.Controls.Add(this._lblCustomText1);
            this._frmAddInf.Location = new System.Drawing.Point(1, 1);
            this._frmAddInf.Name = "frmAddInf";
            this._frmAddInf.Size = new System.Drawing.Size(705, 394);
            this._frmAddInf.TabIndex = 0;
            this._frmAddInf.Text = AppResource.GRP_ADDITIONAL_INFOR;
            // 
            // _lblCustomText5
            // 
            this._lblCustomText5.Location = new System.Drawing.Point(15, 127);
            // None of the custom text, number or date labels get a Text here, so they stay blank
            // unless other code assigns one. Only the notes label receives a resource caption.
            this._lblCustomText5.Name = "lblCustomText5";
            this._lblCustomText5.Size = new System.Drawing.Size(100, 23);
            this._lblCustomText5.TabIndex = 36;
            // 
            // _lblCustomNumber5
            // 
            this._lblCustomNumber5.Location = new System.Drawing.Point(334, 127);
            this._lblCustomNumber5.Name = "lblCustomNumber5";
            this._lblCustomNumber5.Size = new System.Drawing.Size(100, 23);
            this._lblCustomNumber5.TabIndex = 35;
            // 
            // _lblCustomNumber4
            // 
            this._lblCustomNumber4.Location = new System.Drawing.Point(334, 103);
            this._lblCustomNumber4.Name = "lblCustomNumber4";
            this._lblCustomNumber4.Size = new System.Drawing.Size(100, 23);
            this._lblCustomNumber4.TabIndex = 34;
            // 
            // _lblCustomNumber3
            // 
            this._lblCustomNumber3.Location = new System.Drawing.Point(334, 75);
            this._lblCustomNumber3.Name = "lblCustomNumber3";
            this._lblCustomNumber3.Size = new System.Drawing.Size(100, 23);
            this._lblCustomNumber3.TabIndex = 33;
            // 
            // _lblCustomNumber2
            // 
            this._lblCustomNumber2.Location = new System.Drawing.Point(334, 50);
            this._lblCustomNumber2.Name = "lblCustomNumber2";
            this._lblCustomNumber2.Size = new System.Drawing.Size(100, 23);
            this._lblCustomNumber2.TabIndex = 32;
            // 
            // _lblCustomDate5
            // 
            this._lblCustomDate5.Location = new System.Drawing.Point(15, 302);
            this._lblCustomDate5.Name = "lblCustomDate5";
            this._lblCustomDate5.Size = new System.Drawing.Size(100, 23);
            this._lblCustomDate5.TabIndex = 31;
            // 
            // _lblCustomDate4
            // 
            this._lblCustomDate4.Location = new System.Drawing.Point(15, 274);
            this._lblCustomDate4.Name = "lblCustomDate4";
            this._lblCustomDate4.Size = new System.Drawing.Size(100, 23);
            this._lblCustomDate4.TabIndex = 30;
            // 
            // _lblCustomDate3
            // 
            this._lblCustomDate3.Location = new System.Drawing.Point(15, 246);
            this._lblCustomDate3.Name = "lblCustomDate3";
            this._lblCustomDate3.Size = new System.Drawing.Size(100, 23);
            this._lblCustomDate3.TabIndex = 29;
            // 
            // _lblCustomDate2
            // 
            this._lblCustomDate2.Location = new System.Drawing.Point(15, 218);
            this._lblCustomDate2.Name = "lblCustomDate2";
            this._lblCustomDate2.Size = new System.Drawing.Size(100, 23);
            this._lblCustomDate2.TabIndex = 28;
            // 
            // _lblCustomDate1
            // 
            this._lblCustomDate1.Location = new System.Drawing.Point(15, 190);
            this._lblCustomDate1.Name = "lblCustomDate1";
            this._lblCustomDate1.Size = new System.Drawing.Size(100, 23);
            this._lblCustomDate1.TabIndex = 27;
            // 
            // _txtNumKid5
            // 
            this._txtNumKid5.Location = new System.Drawing.Point(458, 127);
            // With NumericType Double and MinValue and MaxValue set to the full double range, the
            // mask is the real limit. Its twenty n placeholders allow up to twenty digits, and
            // with no decimal point in the mask no fractional part can be typed;
            // 12345678901234567890 is the widest entry.
            this._txtNumKid5.Name = "txtNumKid5";
            this._txtNumKid5.NumericType = Infragistics.Win.UltraWinEditors.NumericType.Double;
            // A space prompt character shows unfilled mask positions as blanks instead of the
            // editor's default prompt character.
            this._txtNumKid5.PromptChar = ' ';
            this._txtNumKid5.Size = new System.Drawing.Size(180, 21);
            this._txtNumKid5.TabIndex = 14;
            this._txtNumKid5.MaskInput = "nnnnnnnnnnnnnnnnnnnn";
            this._txtNumKid5.MaxValue = double.MaxValue;
            this._txtNumKid5.MinValue = double.MinValue;
            // 
            // _txtNumKid4
            // 
            this._txtNumKid4.Location = new System.Drawing.Point(458, 103);
            this._txtNumKid4.Name = "txtNumKid4";
            this._txtNumKid4.NumericType = Infragistics.Win.UltraWinEditors.NumericType.Double;
            this._txtNumKid4.PromptChar = ' ';
            this._txtNumKid4.Size = new System.Drawing.Size(180, 21);
            this._txtNumKid4.TabIndex = 13;
            this._txtNumKid4.MaskInput = "nnnnnnnnnnnnnnnnnnnn";
            this._txtNumKid4.MaxValue = double.MaxValue;
            this._txtNumKid4.MinValue = double.MinValue;
            // 
            // _txtNumKid3
            // 
            this._txtNumKid3.Location = new System.Drawing.Point(458, 75);
            this._txtNumKid3.Name = "txtNumKid3";
            this._txtNumKid3.NumericType = Infragistics.Win.UltraWinEditors.NumericType.Double;
            this._txtNumKid3.PromptChar = ' ';
            this._txtNumKid3.Size = new System.Drawing.Size(180, 21);
            this._txtNumKid3.TabIndex = 12;
            this._txtNumKid3.MaskInput = "nnnnnnnnnnnnnnnnnnnn";
            this._txtNumKid3.MaxValue = double.MaxValue;
            this._txtNumKid3.MinValue = double.MinValue;
            // 
            // _txtNumKid2
            // 
            this._txtNumKid2.Location = new System.Drawing.Point(458, 50);
            this._txtNumKid2.Name = "txtNumKid2";
            this._txtNumKid2.NumericType = Infragistics.Win.UltraWinEditors.NumericType.Double;
            this._txtNumKid2.PromptChar = ' ';
            this._txtNumKid2.Size = new System.Drawing.Size(180, 21);
            this._txtNumKid2.TabIndex = 11;
            this._txtNumKid2.MaskInput = "nnnnnnnnnnnnnnnnnnnn";
            this._txtNumKid2.MaxValue = double.MaxValue;
            this._txtNumKid2.MinValue = double.MinValue;
            // 
            // _txtNumKid1
            // 
            this._txtNumKid1.Location = new System.Drawing.Point(458, 23);
            this._txtNumKid1.Name = "txtNumKid1";
            this._txtNumKid1.NumericType = Infragistics.Win.UltraWinEditors.NumericType.Double;
            this._txtNumKid1.PromptChar = ' ';
            this._txtNumKid1.Size = new System.Drawing.Size(180, 21);
            // Numeric editors take TabIndex 10 to 14 from top to bottom (row 1 at y 23 has 10, row
            // 5 at y 127 has 14). They come after the child editors (0 to 4) and date editors (5
            // to 9), and the notes editor is last at 15.
            this._txtNumKid1.TabIndex = 10;
            this._txtNumKid1.MaskInput = "nnnnnnnnnnnnnnnnnnnn";
            this._txtNumKid1.MaxValue = double.MaxValue;
            this._txtNumKid1.MinValue = double.MinValue;
            // 
            // _txtNotes
            // 
            this._txtNotes.Location = new System.Drawing.Point(334, 190);
            // The notes editor is 304 by 133 from 334,190. Its right edge at 638 lines up with the
            // numeric editors (458 + 180 = 638), and its bottom at 323 with the last date editor
            // (302 + 21 = 323).
            this._txtNotes.Multiline = true;
            this._txtNotes.Name = "txtNotes";
            this._txtNotes.Size = new System.Drawing.Size(304, 133);
            this._txtNotes.TabIndex = 15;
            // 
            // _dteDate5
            // 
            this._dteDate5.ButtonsLeft.Add(new StateEditorButton());
            // The StateEditorButton added just above gives this date a check box. The subscription
            // below reaches it as ButtonsLeft[0] through an as-cast, so it must stay the first
            // left button and stay a StateEditorButton; otherwise the cast yields null and the +=
            // throws.
            this._dteDate5.Location = new System.Drawing.Point(116, 302);
            this._dteDate5.Name = "dteDate5";
            this._dteDate5.Size = new System.Drawing.Size(180, 21);
            this._dteDate5.TabIndex = 9;
            (this._dteDate5.ButtonsLeft[0] as StateEditorButton).AfterCheckStateChanged += OnDate5AfterCheckStateChanged;
            // 
            // _dteDate4
            // 
            this._dteDate4.ButtonsLeft.Add(new StateEditorButton());
            // Date 4 repeats the pattern with its own handler, so each of the five date fields
            // reports a check box change to a separate method.
            this._dteDate4.Location = new System.Drawing.Point(116, 274);
            this._dteDate4.Name = "dteDate4";
            this._dteDate4.Size = new System.Drawing.Size(180, 21);
            this._dteDate4.TabIndex = 8;
            (this._dteDate4.ButtonsLeft[0] as StateEditorButton).AfterCheckStateChanged += OnDate4AfterCheckStateChanged;
            // 
            // _dteDate3
            // 
            this._dteDate3.ButtonsLeft.Add(new StateEditorButton());
            this._dteDate3.Location = new System.Drawing.Point(116, 246);
            this._dteDate3.Name = "dteDate3";
            this._dteDate3.Size = new System.Drawing.Size(180, 21);
            this._dteDate3.TabIndex = 7;
            (this._dteDate3.ButtonsLeft[0] as StateEditorButton).AfterCheckStateChanged += OnDate3AfterCheckStateChanged;
            // 
            // _dteDate2
            // 
            this._dteDate2.ButtonsLeft.Add(new StateEditorButton());
            this._dteDate2.Location = new System.Drawing.Point(116, 218);
            this._dteDate2.Name = "dteDate2";
            this._dteDate2.Size = new System.Drawing.Size(180, 21);
            this._dteDate2.TabIndex = 6;
            (this._dteDate2.ButtonsLeft[0] as StateEditorButton).AfterCheckStateChanged += OnDate2AfterCheckStateChanged;
            // 
            // _dteDate1
            // 
            this._dteDate1.ButtonsLeft.Add(new StateEditorButton());
            this._dteDate1.Location = new System.Drawing.Point(116, 190);
            this._dteDate1.Name = "dteDate1";
            this._dteDate1.Size = new System.Drawing.Size(180, 21);
            // Date rows are 28 pixels apart (190, 218, 246, 274, 302). TabIndex runs from 5 for
            // date 1 at the top to 9 for date 5 at the bottom.
            this._dteDate1.TabIndex = 5;
            (this._dteDate1.ButtonsLeft[0] as StateEditorButton).AfterCheckStateChanged += OnDate1AfterCheckStateChanged;
            // 
            // _txtChild5
            // 
            this._txtChild5.Location = new System.Drawing.Point(116, 127);
            // Each child text field allows 30 characters. The child rows sit at y 23, 50, 75, 103
            // and 127, so the spacing varies between 24 and 28 pixels, and the custom text labels
            // at x 15 follow the same rows.
            this._txtChild5.MaxLength = 30;
            this._txtChild5.Name = "txtChild5";
            this._txtChild5.Size = new System.Drawing.Size(180, 21);
            this._txtChild5.TabIndex = 4;
            // 
            // _txtChild4
            // 
            this._txtChild4.Location = new System.Drawing.Point(116, 103);
            this._txtChild4.MaxLength = 30;
            this._txtChild4.Name = "txtChild4";
            this._txtChild4.Size = new System.Drawing.Size(180, 21);
            this._txtChild4.TabIndex = 3;
            // 
            // _txtChild3
            // 
            this._txtChild3.Location = new System.Drawing.Point(116, 75);
            this._txtChild3.MaxLength = 30;
            this._txtChild3.Name = "txtChild3";
            this._txtChild3.Size = new System.Drawing.Size(180, 21);
            this._txtChild3.TabIndex = 2;
            // 
            // _txtChild2
            // 
            this._txtChild2.Location = new System.Drawing.Point(116, 50);
            this._txtChild2.MaxLength = 30;
            this._txtChild2.Name = "txtChild2";
            this._txtChild2.Size = new System.Drawing.Size(180, 21);
            this._txtChild2.TabIndex = 1;
            // 
            // _txtChild1
            // 
            this._txtChild1.Location = new System.Drawing.Point(116, 23);
            this._txtChild1.MaxLength = 30;
            this._txtChild1.Name = "txtChild1";
            this._txtChild1.Size = new System.Drawing.Size(180, 21);
            this._txtChild1.TabIndex = 0;
            // 
            // _lblNotes
            // 
            this._lblNotes.Location = new System.Drawing.Point(334, 169);
            // The notes label is 17 high and sits at y 169, so it ends at 186, four pixels above
            // the notes editor at 190.
            this._lblNotes.Name = "lblNotes";
            this._lblNotes.Size = new System.Drawing.Size(100, 17);
            this._lblNotes.TabIndex = 5;
            this._lblNotes.Text = AppResource.CUST_LBL_NOTES + ":";
            // 
            // _lblCustomNumber1
            // 
            this._lblCustomNumber1.Location = new System.Drawing.Point(334, 23);
            this._lblCustomNumber1.Name = "lblCustomNumber1";
            this._lblCustomNumber1.Size = new System.Drawing.Size(100, 23);
            this._lblCustomNumber1.TabIndex = 4;
            // 
            // _lblCustomText4
            // 
            this._lblCustomText4.Location = new System.Drawing.Point(15, 103);
            this._lblCustomText4.Name = "lblCustomText4";
            this._lblCustomText4.Size = new System.Drawing.Size(95, 23);
            this._lblCustomText4.TabIndex = 3;
            // 
            // _lblCustomText3
            // 
            this._lblCustomText3.Location = new System.Drawing.Point(15, 75);
            this._lblCustomText3.Name = "lblCustomText3";
            this._lblCustomText3.Size = new System.Drawing.Size(95, 23);
            this._lblCustomText3.TabIndex = 2;
            // 
            // _lblCustomText2
            // 
            this._lblCustomText2.Location = new System.Drawing.Point(15, 50);
            this._lblCustomText2.Name = "lblCustomText2";
            this._lblCustomText2.Size = new System.Drawing.Size(95, 23);
            this._lblCustomText2.TabIndex = 1;
            // 
            // _lblCustomText1
            // 
            this._lblCustomText1.Location = new System.Drawing.Point(15, 23);
            this._lblCustomText1.Name = "lblCustomText1";
            this._lblCustomText1.Size = new System.Drawing.Size(95, 23);
            this._lblCustomText1.TabIndex = 0;
            // 
            // _tabPageCustomerOptions
            // 
            this._tabPageCustomerOptions.Controls.Add(this._ultraGroupBox1);
            this._tabPageCustomerOptions.Location = new System.Drawing.Point(-10000, -10000);
            this._tabPageCustomerOptions.Name = "ultraTabPageControl5";
            this._tabPageCustomerOptions.Size = new System.Drawing.Size(707, 394);
            // 
            // _ultraGroupBox1
            // 
            this._ultraGroupBox1.Controls.Add(this._picPicture);
            // The options box holds the picture box and its path editor, the discount, tax ID and
            // price level fields with their labels, and three check boxes.
            this._ultraGroupBox1.Controls.Add(this._txtDiscount);
            this._ultraGroupBox1.Controls.Add(this._txtTaxIDNum);
            this._ultraGroupBox1.Controls.Add(this._cmbPriceLevel);
            this._ultraGroupBox1.Controls.Add(this._txtPicture);
            this._ultraGroupBox1.Controls.Add(this._lblPicture);
            this._ultraGroupBox1.Controls.Add(this._lblTaxIDNum);
            this._ultraGroupBox1.Controls.Add(this._lblDiscount);
            this._ultraGroupBox1.Controls.Add(this._lblPriceLevel);
            this._ultraGroupBox1.Controls.Add(this._chkEnforcePurchaseLimit);
            this._ultraGroupBox1.Controls.Add(this._chkEmployee);
            this._ultraGroupBox1.Controls.Add(this._chkExempt);
            // Dock Fill stretches the box over the whole options page, so the size after it is
            // only an initial value.
            this._ultraGroupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this._ultraGroupBox1.Location = new System.Drawing.Point(0, 0);
            this._ultraGroupBox1.Name = "ultraGroupBox1";
            this._ultraGroupBox1.Size = new System.Drawing.Size(707, 394);
            this._ultraGroupBox1.TabIndex = 0;
            this._ultraGroupBox1.Text = AppResource.CUST_TAB_CUSTOPTIONAL + ":";
            // 
            // _picPicture
            // 
            this._picPicture.BackgroundImageLayout = ImageLayout.Zoom;
            // Zoom scales the box's BackgroundImage to fit 273 by 244 while keeping its aspect
            // ratio; it has no effect on an image assigned to the Image property. TabStop false
            // keeps the picture out of the focus order.
            this._picPicture.BorderStyle = BorderStyle.Fixed3D;
            // The picture sits under its path editor. The editor at y 56 is 21 high and ends at
            // 77, and the picture starts at 83. Both are 273 wide from x 389, so they share a
            // right edge at 662, and the picture ends at y 327 (83 + 244).
            this._picPicture.Location = new System.Drawing.Point(389, 83);
            this._picPicture.Name = "picPicture";
            this._picPicture.Size = new System.Drawing.Size(273, 244);
            this._picPicture.TabIndex = 12;
            this._picPicture.TabStop = false;
            // 
            // _txtDiscount
            // 
            this._txtDiscount.FormatString = "";
            // An empty FormatString leaves display formatting to the editor's defaults. The mask
            // allows eight digits before the decimal point and four after, followed by a percent
            // sign, so up to 99999999.9999 can be typed.
            this._txtDiscount.Location = new System.Drawing.Point(159, 171);
            this._txtDiscount.MaskInput = "nnnnnnnn.nnnn%";
            this._txtDiscount.Name = "txtDiscount";
            this._txtDiscount.NumericType = Infragistics.Win.UltraWinEditors.NumericType.Double;
            this._txtDiscount.PromptChar = ' ';
            this._txtDiscount.Size = new System.Drawing.Size(216, 21);
            this._txtDiscount.TabIndex = 5;
            // MaxValue 100 is the real upper bound, far below what the eight-digit mask allows. No
            // MinValue is set here, so the editor's own default lower bound applies.
            this._txtDiscount.MaxValue = 100;
            // 
            // _txtShippingSer
            // 
            this._txtShippingSer.Location = new System.Drawing.Point(160, 306);
            this._txtShippingSer.Name = "txtShippingSer";
            this._txtShippingSer.Size = new System.Drawing.Size(215, 21);
            this._txtShippingSer.TabIndex = 10;
            // Both shipping editors start with the TXT_LIST_NONE resource text as their content.
            this._txtShippingSer.Text = AppResource.TXT_LIST_NONE;
            // 
            // _txtShippingCar
            // 
            this._txtShippingCar.Location = new System.Drawing.Point(160, 279);
            this._txtShippingCar.Name = "txtShippingCar";
            this._txtShippingCar.Size = new System.Drawing.Size(215, 21);
            this._txtShippingCar.TabIndex = 9;
            this._txtShippingCar.Text = AppResource.TXT_LIST_NONE;
            // 
            // _txtPriCashier
            // 
            var cashierDeleteButton = new EditorButton("delete");
            // Editor buttons name their pictures by string. Because the editor's ImageList is set
            // to _imageList1, these strings act as keys in that list, which is given the names
            // lookup.ico and Delete.BMP a few lines below; the strings here must match those
            // names.
            cashierDeleteButton.Appearance.Image = "Delete.BMP";
            // The Key set on each button is how the editor's button events identify which button
            // was pressed.
            cashierDeleteButton.Key = "delete";
            var cashierLookupButton = new EditorButton("lookup");
            cashierLookupButton.Appearance.Image = "lookup.ico";
            cashierLookupButton.Key = "lookup";
            this._txtPriCashier.ButtonsRight.Add(cashierDeleteButton);
            this._txtPriCashier.ButtonsRight.Add(cashierLookupButton);
            this._txtPriCashier.ImageList = _imageList1;
            this._txtPriCashier.Location = new System.Drawing.Point(160, 252);
            this._txtPriCashier.Name = "txtPriCashier";
            // ReadOnly blocks typing, so the cashier text changes only when code sets it, while
            // the delete and lookup buttons are still shown.
            this._txtPriCashier.ReadOnly = true;
            this._txtPriCashier.Size = new System.Drawing.Size(215, 21);
            this._txtPriCashier.TabIndex = 8;
            // 
            // _imageList1
            // 
            this._imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(Resources.imageList1_ImageStream));
            // The image list is filled from a serialized ImageListStreamer resource. SetKeyName
            // then names index 0 lookup.ico and index 1 Delete.BMP, the keys all editor buttons on
            // this page use, so reordering the stream's images would swap the two icons.
            this._imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this._imageList1.Images.SetKeyName(0, "lookup.ico");
            this._imageList1.Images.SetKeyName(1, "Delete.BMP");
            // 
            // _txtPriSalesRep
            // 
            var salesRepDeleteButton = new EditorButton("delete");
            salesRepDeleteButton.Appearance.Image = "Delete.BMP";
            salesRepDeleteButton.Key = "delete";
            // The sales rep delete button also has its Text cleared, so only the image shows on
            // it.
            salesRepDeleteButton.Text = "";
            var salesRepLookupButton = new EditorButton("lookup");
            salesRepLookupButton.Appearance.Image = "lookup.ico";
            salesRepLookupButton.Key = "lookup";
            this._txtPriSalesRep.ButtonsRight.Add(salesRepDeleteButton);
            this._txtPriSalesRep.ButtonsRight.Add(salesRepLookupButton);
            this._txtPriSalesRep.ImageList = _imageList1;
            this._txtPriSalesRep.Location = new System.Drawing.Point(159, 225);
            this._txtPriSalesRep.Name = "txtPriSalesRep";
            // Like the cashier field, the sales rep field is read-only, so only code changes its
            // text while its two buttons remain available.
            this._txtPriSalesRep.ReadOnly = true;
            this._txtPriSalesRep.Size = new System.Drawing.Size(216, 21);
            this._txtPriSalesRep.TabIndex = 7;
            // 
            // _txtTaxIDNum
            // 
            this._txtTaxIDNum.Location = new System.Drawing.Point(159, 198);
            this._txtTaxIDNum.MaxLength = 20;
            this._txtTaxIDNum.Name = "txtTaxIDNum";
            this._txtTaxIDNum.Size = new System.Drawing.Size(216, 21);
            this._txtTaxIDNum.TabIndex = 6;
            // 
            // _cmbPriceLevel
            // 
            this._cmbPriceLevel.Location = new System.Drawing.Point(159, 145);
            this._cmbPriceLevel.Name = "cmbPriceLevel";
            this._cmbPriceLevel.Size = new System.Drawing.Size(216, 21);
            this._cmbPriceLevel.TabIndex = 4;
            // Items bound to the price level list must expose Id and Name. The list shows each
            // item's Name, and the editor's Value returns the matching Id.
            this._cmbPriceLevel.ValueMember = "Id";
            this._cmbPriceLevel.DisplayMember = "Name";
            // 
            // _txtPicture
            // 
            var pictureDeleteButton = new EditorButton("delete");
            pictureDeleteButton.Appearance.Image = "Delete.BMP";
            pictureDeleteButton.Key = "delete";
            var pictureBrowseButton = new EditorButton("pic");
            pictureBrowseButton.Appearance.Image = "lookup.ico";
            pictureBrowseButton.Key = "pic";
            this._txtPicture.ButtonsRight.Add(pictureDeleteButton);
            this._txtPicture.ButtonsRight.Add(pictureBrowseButton);
            this._txtPicture.ImageList = _imageList1;
            this._txtPicture.Location = new System.Drawing.Point(389, 56);
            this._txtPicture.Name = "txtPicture";
            this._txtPicture.ReadOnly = true;
            this._txtPicture.Size = new System.Drawing.Size(273, 21);
            this._txtPicture.TabIndex = 11;
            // The browse button is keyed "pic" rather than "lookup" but uses the same lookup
            // image. OnPictureEditorButtonClick is attached once for the whole editor, so the keys
            // "delete" and "pic" are what tell the two buttons apart in that event.
            this._txtPicture.EditorButtonClick += OnPictureEditorButtonClick;
            // 
            // _lblPicture
            // 
            this._lblPicture.Location = new System.Drawing.Point(389, 30);
            this._lblPicture.Name = "lblPicture";
            this._lblPicture.Size = new System.Drawing.Size(54, 23);
            this._lblPicture.TabIndex = 11;
            this._lblPicture.Text = AppResource.CUST_LBL_PICTURE + ":";
            // 
            // _lblShippingSer
            // 
            this._lblShippingSer.Location = new System.Drawing.Point(21, 306);
            this._lblShippingSer.Name = "lblShippingSer";
            this._lblShippingSer.Size = new System.Drawing.Size(132, 23);
            this._lblShippingSer.TabIndex = 10;
            this._lblShippingSer.Text = AppResource.SHIPPING__CAPTION + ":";
            // 
            // _lblShippingCar
            // 
            this._lblShippingCar.Location = new System.Drawing.Point(21, 279);
            this._lblShippingCar.Name = "lblShippingCar";
            this._lblShippingCar.Size = new System.Drawing.Size(132, 23);
            this._lblShippingCar.TabIndex = 9;
            this._lblShippingCar.Text = AppResource.SHIPPING_CARRIER_NEW + ":";
            // 
            // _lblPriCashier
            // 
            this._lblPriCashier.Location = new System.Drawing.Point(21, 255);
            this._lblPriCashier.Name = "lblPriCashier";
            this._lblPriCashier.Size = new System.Drawing.Size(132, 23);
            this._lblPriCashier.TabIndex = 8;
            this._lblPriCashier.Text = AppResource.CUST_LBL_PRI_CASHIER + ":";
            // 
            // _lblPriSalesRep
            // 
            this._lblPriSalesRep.Location = new System.Drawing.Point(21, 225);
            this._lblPriSalesRep.Name = "lblPriSalesRep";
            this._lblPriSalesRep.Size = new System.Drawing.Size(132, 30);
            this._lblPriSalesRep.TabIndex = 7;
            this._lblPriSalesRep.Text = AppResource.CUST_LBL_PRI_SALEREP + ":";
            // 
            // _lblTaxIDNum
            // 
            this._lblTaxIDNum.Location = new System.Drawing.Point(21, 195);
            this._lblTaxIDNum.Name = "lblTaxIDNum";
            this._lblTaxIDNum.Size = new System.Drawing.Size(132, 32);
            this._lblTaxIDNum.TabIndex = 6;
            this._lblTaxIDNum.Text = AppResource.CUST_LBL_TAXIDNUM + ":";
            // 
            // _lblDiscount
            // 
            this._lblDiscount.Location = new System.Drawing.Point(21, 171);
            this._lblDiscount.Name = "lblDiscount";
            this._lblDiscount.Size = new System.Drawing.Size(132, 23);
            this._lblDiscount.TabIndex = 5;
            this._lblDiscount.Text = AppResource.LBL_DISCOUNT + ":";
            // 
            // _lblPriceLevel
            // 
            this._lblPriceLevel.Location = new System.Drawing.Point(21, 145);
            this._lblPriceLevel.Name = "lblPriceLevel";
            this._lblPriceLevel.Size = new System.Drawing.Size(132, 23);
            this._lblPriceLevel.TabIndex = 4;
            this._lblPriceLevel.Text = AppResource.CUST_LBL_PRICELEVEL + ":";
            // 
            // _chkGlobalEntCust
            // 
            this._chkGlobalEntCust.Checked = true;
            // Checked and CheckState are both set to the checked state, so this box starts ticked.
            this._chkGlobalEntCust.CheckState = System.Windows.Forms.CheckState.Checked;
            this._chkGlobalEntCust.Location = new System.Drawing.Point(21, 82);
            this._chkGlobalEntCust.Name = "chkGlobalEntCust";
            this._chkGlobalEntCust.Size = new System.Drawing.Size(265, 20);
            this._chkGlobalEntCust.TabIndex = 3;
            this._chkGlobalEntCust.Text = AppResource.CUST_CHK_GLOBALCUST;
            // 
            // _chkEnforcePurchaseLimit
            // 
            this._chkEnforcePurchaseLimit.Location = new System.Drawing.Point(21, 108);
            this._chkEnforcePurchaseLimit.Name = "chkEnforcePurchaseLimit";
            this._chkEnforcePurchaseLimit.Size = new System.Drawing.Size(265, 20);
            this._chkEnforcePurchaseLimit.TabIndex = 2;
            this._chkEnforcePurchaseLimit.Text = AppResource.CUST_CHK_ENFORCEPURLIMIT;
            // The enforce purchase limit box sits in the options box but is hidden, so it takes no
            // focus and is not drawn until code sets Visible to true.
            this._chkEnforcePurchaseLimit.Visible = false;
            // 
            // _chkEmployee
            // 
            this._chkEmployee.Location = new System.Drawing.Point(21, 56);
            this._chkEmployee.Name = "chkEmployee";
            this._chkEmployee.Size = new System.Drawing.Size(265, 20);
            this._chkEmployee.TabIndex = 1;
            this._chkEmployee.Text = AppResource.CUST_CHK_EMPLOYEE;
            // 
            // _chkExempt
            // 
            this._chkExempt.Location = new System.Drawing.Point(21, 30);
            this._chkExempt.Name = "chkExempt";
            this._chkExempt.Size = new System.Drawing.Size(265, 20);
            this._chkExempt.TabIndex = 0;
            // Focus order among the visible check boxes follows their vertical position: exempt
            // (0) at y 30, then employee (1) at y 56.
            this._chkExempt.Text = AppResource.CUST_CHK_EXEMPT;
            // 
            // _tabPageCustomerAliases
            // 
            this._tabPageCustomerAliases.Controls.Add(this._grdCustomerAliase);
            this._tabPageCustomerAliases.Location = new System.Drawing.Point(-10000, -10000);
            this._tabPageCustomerAliases.Name = "ultraTabPageControl6";
            this._tabPageCustomerAliases.Size = new System.Drawing.Size(707, 394);
            // 
            // _grdCustomerAliase
            // 
            this._grdCustomerAliase.DisplayLayout.Appearance.BackColor = System.Drawing.SystemColors.Window;
        // The alias grid's look is set directly through DisplayLayout: window-coloured rows with
        // silver borders, a highlighted active row, dotted cell and row borders, and a group-by
        // box shaded with gradients.
        this._grdCustomerAliase.DisplayLayout.Appearance.BorderColor = System.Drawing.SystemColors.InactiveCaption;
            this._grdCustomerAliase.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this._grdCustomerAliase.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            this._grdCustomerAliase.DisplayLayout.GroupByBox.Appearance.BackColor = System.Drawing.SystemColors.ActiveBorder;
        this._grdCustomerAliase.DisplayLayout.GroupByBox.Appearance.BackColor2 = System.Drawing.SystemColors.ControlDark;
            this._grdCustomerAliase.DisplayLayout.GroupByBox.Appearance.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            this._grdCustomerAliase.DisplayLayout.GroupByBox.Appearance.BorderColor = System.Drawing.SystemColors.Window;
            this._grdCustomerAliase.DisplayLayout.GroupByBox.BandLabelAppearance.ForeColor = System.Drawing.SystemColors.GrayText;
            this._grdCustomerAliase.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this._grdCustomerAliase.DisplayLayout.GroupByBox.PromptAppearance.BackColor = System.Drawing.SystemColors.ControlLightLight;
        this._grdCustomerAliase.DisplayLayout.GroupByBox.PromptAppearance.BackColor2 = System.Drawing.SystemColors.Control;
            this._grdCustomerAliase.DisplayLayout.GroupByBox.PromptAppearance.BackGradientStyle = Infragistics.Win.GradientStyle.Elliptical;
            this._grdCustomerAliase.DisplayLayout.GroupByBox.PromptAppearance.ForeColor = System.Drawing.SystemColors.GrayText;
            // Capping both scroll-region counts at 1 stops users from splitting the grid into
            // several independently scrolling panes.
            this._grdCustomerAliase.DisplayLayout.MaxColScrollRegions = 1;
            this._grdCustomerAliase.DisplayLayout.MaxRowScrollRegions = 1;
            this._grdCustomerAliase.DisplayLayout.Override.ActiveCellAppearance.BackColor = System.Drawing.SystemColors.Window;
            this._grdCustomerAliase.DisplayLayout.Override.ActiveCellAppearance.ForeColor = System.Drawing.SystemColors.ControlText;
            this._grdCustomerAliase.DisplayLayout.Override.ActiveRowAppearance.BackColor = System.Drawing.SystemColors.Highlight;
            this._grdCustomerAliase.DisplayLayout.Override.ActiveRowAppearance.ForeColor = System.Drawing.SystemColors.HighlightText;
            this._grdCustomerAliase.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
            this._grdCustomerAliase.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
            this._grdCustomerAliase.DisplayLayout.Override.CardAreaAppearance.BackColor = System.Drawing.SystemColors.Window;
            this._grdCustomerAliase.DisplayLayout.Override.CellAppearance.BorderColor = System.Drawing.Color.Silver;
            this._grdCustomerAliase.DisplayLayout.Override.CellAppearance.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            // Clicking a cell enters edit mode and selects its text, so typing replaces the cell
            // value at once.
            this._grdCustomerAliase.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.EditAndSelectText;
            this._grdCustomerAliase.DisplayLayout.Override.CellPadding = 0;
            this._grdCustomerAliase.DisplayLayout.Override.GroupByRowAppearance.BackColor = System.Drawing.SystemColors.Control;
            this._grdCustomerAliase.DisplayLayout.Override.GroupByRowAppearance.BackColor2 = System.Drawing.SystemColors.ControlDark;
            this._grdCustomerAliase.DisplayLayout.Override.GroupByRowAppearance.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            this._grdCustomerAliase.DisplayLayout.Override.GroupByRowAppearance.BackGradientStyle = Infragistics.Win.GradientStyle.Elliptical;
            this._grdCustomerAliase.DisplayLayout.Override.GroupByRowAppearance.BorderColor = System.Drawing.SystemColors.Window;
            this._grdCustomerAliase.DisplayLayout.Override.HeaderAppearance.TextHAlignAsString = "Left";
            // Clicking a header sorts by that column, and SortMulti lets a user add further sort
            // columns by holding Ctrl while clicking.
            this._grdCustomerAliase.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            this._grdCustomerAliase.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            this._grdCustomerAliase.DisplayLayout.Override.RowAppearance.BackColor = System.Drawing.SystemColors.Window;
            this._grdCustomerAliase.DisplayLayout.Override.RowAppearance.BorderColor = System.Drawing.Color.Silver;
            // Row selectors are hidden, so rows are picked by clicking their cells. The add-row
            // appearance below only shows if an add-row template is enabled on the grid.
            this._grdCustomerAliase.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            this._grdCustomerAliase.DisplayLayout.Override.TemplateAddRowAppearance.BackColor = System.Drawing.SystemColors.ControlLight;
            // ScrollToFill stops vertical scrolling once the last row reaches the bottom, so no
            // empty space opens below it. Immediate scrolling moves the rows while the thumb is
            // being dragged.
            this._grdCustomerAliase.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            this._grdCustomerAliase.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            // OutlookGroupBy shows the group-by box above the rows, where a column header can be
            // dragged to group the alias rows by that column's values.
            this._grdCustomerAliase.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            this._grdCustomerAliase.Location = new System.Drawing.Point(0, 1);
            this._grdCustomerAliase.Name = "grdCustomerAliase";
            // The grid is not docked, so its fixed 707 by 393 size starting at y 1 ends at y 394,
            // the page height.
            this._grdCustomerAliase.Size = new System.Drawing.Size(707, 393);
            this._grdCustomerAliase.TabIndex = 1;
            // 
            // tabCustomer
            // 
            this._tabCustomer.Appearance.BackColor = System.Drawing.SystemColors.Control;
            // The six pages and the shared page become children of the tab control. The order in
            // which tabs appear comes from Tabs.AddRange below, not from this Controls order,
            // which puts purchase history ahead of billing.
            this._tabCustomer.Controls.Add(this._ultraTabSharedControlsPage1);
            this._tabCustomer.Controls.Add(this._tabPagePurchaseHistory);
            this._tabCustomer.Controls.Add(this._tabPageBilling);
            this._tabCustomer.Controls.Add(this._tabPageShippingAddress);
            this._tabCustomer.Controls.Add(this._tabPageAdditional);
            this._tabCustomer.Controls.Add(this._tabPageCustomerOptions);
            this._tabCustomer.Controls.Add(this._tabPageCustomerAliases);         
            this._tabCustomer.Location = new System.Drawing.Point(14, 157);
            this._tabCustomer.Name = "tabCustomer";
            // Setting SharedControlsPage tells the tab control which child is the shared page, so
            // it is not treated as a page of its own tab.
            this._tabCustomer.SharedControlsPage = this._ultraTabSharedControlsPage1;
            this._tabCustomer.Size = new System.Drawing.Size(711, 440);
            this._tabCustomer.TabIndex = 0;
            // With MultiRowTabs, tab headers that don't fit the control's width wrap onto further
            // rows instead of scrolling.
            this._tabCustomer.TabLayoutStyle = Infragistics.Win.UltraWinTabs.TabLayoutStyle.MultiRowTabs;
            // Tabs appear in this order, with billing first. Each tab's Key is the string used to
            // find it through Tabs[key], and TabPage ties each tab to its page, so swapping a
            // TabPage would put the wrong content under a caption. Only the ADD tab sets its own
            // background colour.
            this._tabCustomer.Tabs.AddRange(new Infragistics.Win.UltraWinTabControl.UltraTab[] {
            new UltraTab { Key = "BILL_INF", TabPage = _tabPageBilling, Text = AppResource.CUST_TAB_BILLINF },
            new UltraTab { Key = "PURC_HIS", TabPage = _tabPagePurchaseHistory, Text = AppResource.CUST_TAB_PURCHIS },
            new UltraTab { Key = "SHIPP_ADD", TabPage = _tabPageShippingAddress, Text = AppResource.CUST_TAB_SHIPPINGADD },
            new UltraTab { Appearance = { BackColor = SystemColors.Control }, Key = "ADD", TabPage = _tabPageAdditional, Text = AppResource.CUST_TAB_ADDITIONAL },
            new UltraTab { Key = "CUST_OPT", TabPage = _tabPageCustomerOptions, Text = AppResource.CUST_TAB_CUSTOPTIONAL },
            new UltraTab { Key = "CUST_ALIASES", TabPage = _tabPageCustomerAliases, Text = CentralResource.LBL_ALIASES }
        });
            this._tabCustomer.ViewStyle = Infragistics.Win.UltraWinTabControl.ViewStyle.Office2007;
            // 
            // ultraTabSharedControlsPage1
            // 
            this._ultraTabSharedControlsPage1.Location = new System.Drawing.Point(-10000, -10000);
            this._ultraTabSharedControlsPage1.Name = "ultraTabSharedControlsPage1";
            this._ultraTabSharedControlsPage1.Size = new System.Drawing.Size(707, 394);
            // 
            // frmCustomerCard
            // 
            form.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            // Font scaling is measured against a 6 by 13 base. With a font whose average character
            // is 7 by 15, for example, widths scale by 7/6 and heights by 15/13, so every pixel
            // value in this method is a size at that base font.
            form.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            // The 740 by 610 client area holds the tab control at 14,157 with size 711 by 440. It
            // ends at x 725 and y 597, which leaves 15 pixels on the right and 13 at the bottom.
            form.ClientSize = new System.Drawing.Size(740, 610);
            form.Controls.Add(this._tabCustomer);
            // FixedToolWindow gives the window a border that cannot be dragged to resize it and a
            // small caption bar. ShowInTaskbar false keeps it off the taskbar.
            form.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            form.Icon = Resources.Customer_Form_Icon;
            form.MaximizeBox = true;
            form.Name = "frmCustomerCard";
            form.ShowInTaskbar = false;
            form.Text = CentralResource.LBL_CUSTOMER_PROPERTIES;
            // Moving the tab control to child index 0 brings it to the front of the form's
            // z-order, above any control already on the form.
            form.Controls.SetChildIndex(this._tabCustomer, 0);
            // OnFormShownAsync runs when the form is first displayed. That happens after this
            // method has returned and layout has resumed, so the handler sees fully built
            // controls.
            form.Shown += OnFormShownAsync;
            // CenterScreen places the window in the middle of the screen. It is set here, before
            // the form is shown, which is when the setting takes effect.
            form.StartPosition = FormStartPosition.CenterScreen;
            ((System.ComponentModel.ISupportInitialize)(this._cardViewManager.ToolBar)).EndInit();
            // EndInit and ResumeLayout run in the same order as their BeginInit and SuspendLayout
            // partners above. ResumeLayout(false) lifts the suspension without an immediate layout
            // pass, leaving the layout pending.
            this._tabPageBilling.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._grbAddressInf)).EndInit();
            this._grbAddressInf.ResumeLayout(false);
            // Each group box gets PerformLayout right after its resume, so its anchored children
            // are arranged now instead of waiting for the form's pass.
            this._grbAddressInf.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._txtEmailAdd)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._txtFaxNumber)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._txtTelephone)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._txtCountry)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._txtZipCode)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._txtState)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._txtCity)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._txtAddress2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._txtAddress1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._txtCompany)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._grbCustomerInf)).EndInit();
            this._grbCustomerInf.ResumeLayout(false);
            this._grbCustomerInf.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._txtCustomerTax)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._txtLastName)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._txtFirstName)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._txtTitle)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._txtAccountNum)).EndInit();
            // Tab pages are resumed without a PerformLayout call, so their arrangement waits for
            // the next layout pass.
            this._tabPagePurchaseHistory.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._grdPurchaseHis)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._grbPurchaseInf)).EndInit();
            this._grbPurchaseInf.ResumeLayout(false);
            this._grbPurchaseInf.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._txtVouchers)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._txtSavings)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._txtTotalSales)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._txtTotalVisit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._txtLastVisit)).EndInit();
            this._tabPageShippingAddress.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._grdShippingAdd)).EndInit();
            this._tabPageAdditional.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._frmAddInf)).EndInit();
            this._frmAddInf.ResumeLayout(false);
            this._frmAddInf.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._txtNumKid5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._txtNumKid4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._txtNumKid3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._txtNumKid2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._txtNumKid1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._txtNotes)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._dteDate5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._dteDate4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._dteDate3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._dteDate2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._dteDate1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._txtChild5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._txtChild4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._txtChild3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._txtChild2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._txtChild1)).EndInit();
            this._tabPageCustomerOptions.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._ultraGroupBox1)).EndInit();
            this._ultraGroupBox1.ResumeLayout(false);
            this._ultraGroupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._picPicture)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._txtDiscount)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._txtShippingSer)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._txtShippingCar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._txtPriCashier)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._txtPriSalesRep)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._txtTaxIDNum)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._cmbPriceLevel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._txtPicture)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._chkGlobalEntCust)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._chkEnforcePurchaseLimit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._chkEmployee)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._chkExempt)).EndInit();
            this._tabPageCustomerAliases.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._grdCustomerAliase)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._tabCustomer)).EndInit();
            // The tab control is resumed just before the form, mirroring its late suspension
            // above.
            this._tabCustomer.ResumeLayout(false);
            // The form is resumed last with false, so its layout runs on the next layout pass, at
            // the latest when the form is shown, not inside this method.
            form.ResumeLayout(false);
        }

        #endregion  Initialize
    }
}
