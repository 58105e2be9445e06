/*
 * Builds a licensing form's ribbon and product grid in code, then drives the form from grid row
 * activation and ribbon tool clicks. Initialize must run first: it stores the form, copies the
 * product number, customer number, token and seat count from it, creates the toolbar manager, dock
 * areas and grid, and wires the Load, KeyDown, grid and ToolClick handlers. On load the controller
 * runs PrepareLicenseAsync and then InitializeAsync(this), reaching the grid data source and
 * toolbar state through the ILicensingDetailViewModel members. Row activation decides which tools
 * are enabled, and tool clicks activate, open terminals, deactivate by seats, re-license or toggle
 * expired rows. State shared outside the form goes through Global flags and the application
 * session's product number and seats.
 */
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinToolbars;
using CYVANO.MultiLicensingManager.Common;
using CYVANO.MultiLicensingManager.Helper;
using CYVANO.MultiLicensingManager.Models;
using CYVANO.MultiLicensingManager.Models.License;
using CYVANO.MultiLicensingManager.Properties;
using CYVANO.MultiLicensingManager.Shared;
using CYVANO.MultiLicensingManager.ViewModels;
using CYVANO.MultiLicensingManager.WinBase;
using MELDADEX.ProdLicense.Rules;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.SqlClient;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Forms;
using MELDADEX.Central.WinUI.Shared.Forms;

namespace CYVANO.MultiLicensingManager.ViewManagers
{
    #region PRODUCT SWITCH
    public sealed partial class LicensingFormViewManager : IViewManager<LicenseForm>, ILicensingDetailViewModel
    {
        #region Variables

        /// <summary>
        /// Controller that does the license work; the handlers here re-run its
        /// InitializeAsync(this) after activation, registration, re-licensing and deactivation so
        /// the grid is reloaded.
        /// </summary>
        private readonly CYVANO.MultiLicensingManager.UiControllers.LicensingDetailController _controller;
        private readonly BaseCardViewManagerShared _cardViewManager;
        private DetailContext _context;
        /// <summary>
        /// Form this manager lays out; assigned in Initialize, so the row-activation and tool-click
        /// handlers that set its title or close it rely on Initialize having run.
        /// </summary>
        private LicenseForm _form;
        /// <summary>
        /// Backing field for ProductNumber; it is public, so callers can also set it without going
        /// through the property.
        /// </summary>
        public int _productNumber;
        /// <summary>
        /// Passed directly, rather than through CustomerNumber, to OpenRegisterLicenseAsync by the
        /// Activate tool and the Terminals tool for user products.
        /// </summary>
        public int _CustomerNumber;
        public string _Token;
        /// <summary>
        /// Backing field for DiagnosticNFR; row activation reads Global.DiagnosticsNFR, not this
        /// value, when deciding whether Activate and Deactivate stay enabled.
        /// </summary>
        public bool _DiagnosticNFR;
        /// <summary>
        /// Seat count read by the Activate tool: zero or a negative value stops activation with an
        /// information message before any registration call.
        /// </summary>
        public int _availableseats;
        #endregion

        #region Constants
        /// <summary>
        /// Product IDs compared with RRAppKeyModel.ID. All ten form the store-product set.
        /// MELDADEXStoreManagerProduct and RMHPOSProduct also set Global.IsMELDADEXProduct before
        /// activation and deactivation.
        /// </summary>
        private const int MELDEZOPerStoreProduct = 30431;
        private const int MELDEZOPerPaymentRegisterStoreProduct = 30430;
        private const int MELDEZOPeriPOSRegisterStoreProduct = 30427;
        private const int MELDADEXStoreManagerProduct = 30425;
        private const int RMHPOSProduct = 30426;
        private const int MELDEZOPerPaymentRegisterStoreProductWallet = 30434;
        private const int MELDEZOPerPaymentRegisterStoreProductGiftCard = 30433;
        private const int MELDEZOPerPaymentRegisterStoreProductACH = 30435;
        private const int MELDEZOPerPaymentRegisterStoreProductFinancing = 30436;
        private const int MELDEZOPerPaymentRegisterStoreProductCrypto = 30437;
        #endregion
        #region Declarations

        /// <summary>
        /// Only stores the two collaborators; no controls exist until Initialize is called with the
        /// form.
        /// </summary>
        public LicensingFormViewManager(BaseCardViewManagerShared cardViewManager, CYVANO.MultiLicensingManager.UiControllers.LicensingDetailController controller)
        {
            this._cardViewManager = cardViewManager;
            this._controller = controller;
        }

        #endregion
        #region Properties
        /// <summary>
        /// Product Number.
        /// </summary>
        public int ProductNumber
        {  get { return _productNumber; }
            // Assigned from form.productnumber in three places: Initialize, _form_Load and
            // OnFormLoadAsync, the last one just before the controller prepares the license.
            set { _productNumber = value; }
        }
        /// Customer Number.
        public int CustomerNumber
        {
            // Written from form.CustomerNumber in Initialize and again in _form_Load.
            get { return _CustomerNumber; }
            set { _CustomerNumber = value; }
        }
        /// Token.
        public string Token
        {
            // The token is handed to OpenRegisterLicenseAsync together with the customer number
            // when a product is activated or registered.
            get { return _Token; }
            set { _Token = value; }
        }
        /// <summary>
        /// Copied from form.availableSeats in Initialize and again on form load; the Activate tool
        /// checks it before registering.
        /// </summary>
        public int Availableseats
        {
            get { return _availableseats; }
            set { _availableseats = value; }
        }
        /// <summary>
        /// Diagnostic NFR.
        /// </summary>
        public bool DiagnosticNFR
        {
            get { return _DiagnosticNFR; }
            set { _DiagnosticNFR = value; }
        }
        /// Gets or sets the list control data source.
        List<RRAppKeyModel> ILicensingDetailViewModel.ProductDetailsList
        {
            // Casts the grid's DataSource back to the list type; a null source yields null, while
            // a source of any other type throws InvalidCastException.
            get { return (List<RRAppKeyModel>)this.listGrid.DataSource; }
            // Assigning the list here rebinds the grid, which is what brings the layout and row
            // initialization handlers below into play for the new rows.
            set { this.listGrid.DataSource = value; }
        }

        /// Gets or sets terminal button is enabled or not.
        bool ILicensingDetailViewModel.TerminalsButtonEnabled
        {
            // Write-only switch for the Terminals tool; OnFormLoadAsync turns Terminals off after
            // InitializeAsync returns, so a value set during that first load does not survive it.
            set { this.ultraToolbarsManager1.Tools["Terminals"].SharedProps.Enabled = value; }
        }

        /// Gets or sets renew Caption.
        string ILicensingDetailViewModel.RenewActiveCaptionChange
        {
            // Reads or replaces the Activate tool's caption; row activation resets it to
            // LBL_ACTIVATE whenever the row's Action is 0, 1 or 9.
            get { return this.ultraToolbarsManager1.Tools["Activate"].SharedProps.Caption; }
            set { this.ultraToolbarsManager1.Tools["Activate"].SharedProps.Caption = value; }
        }
        #endregion
        #region Event Handlers
        /// <summary>
        /// Initialize the GroupByRow.
        /// </summary>
        private void ListGrid_InitializeGroupByRow(object sender, InitializeGroupByRowEventArgs e)
        {
            // Grouping comes from the Name sort set in InitializeLayout, and each group-by row is
            // expanded as soon as it is created so products show without a click.
            e.Row.ExpandAll();
        }

        /// <summary>
        /// Initialize the row.
        /// </summary>
        private void ListGrid_InitializeRow(object sender, InitializeRowEventArgs e)
        {
            // The Status cell is read through band 0's column and unboxed to EnumLicenseCaption; a
            // null cell or a value of another type throws here.
            if ((EnumLicenseCaption)e.Row.Cells[this.listGrid.DisplayLayout.Bands[0].Columns["Status"]].Value == EnumLicenseCaption.Expired ||
                (EnumLicenseCaption)e.Row.Cells[this.listGrid.DisplayLayout.Bands[0].Columns["Status"]].Value == EnumLicenseCaption.Unregistered)
            {
                // Expired and Unregistered rows both get the light red background; the two checks
                // below then treat them differently.
                e.Row.Appearance.BackColor = Color.FromArgb(255, 230, 230);
                if ((EnumLicenseCaption)e.Row.Cells[this.listGrid.DisplayLayout.Bands[0].Columns["Status"]].Value == EnumLicenseCaption.Expired)
                {
                    // Only Expired rows get a red expiry date; Unregistered rows keep the default
                    // text color in that cell.
                    e.Row.Cells["ExpDate"].Appearance.ForeColor = Color.Red;
                }
                // Convert.ToInt32 maps a null cell to 0, so both an empty and a zero terminal
                // count are hidden by painting the text in the row's back color; for example
                // ExtData 0 on an expired row shows a blank pink cell.
                if (Convert.ToInt32(e.Row.Cells[this.listGrid.DisplayLayout.Bands[0].Columns["ExtData"]].Value) == 0)
                {
                    e.Row.Cells[this.listGrid.DisplayLayout.Bands[0].Columns["ExtData"]].Appearance.ForeColor = e.Row.Appearance.BackColor;
                }
            }

            // Invalid rows get only a tooltip and no color change, since they match neither of the
            // statuses above.
            if ((EnumLicenseCaption)e.Row.Cells[this.listGrid.DisplayLayout.Bands[0].Columns["Status"]].Value == EnumLicenseCaption.Invalid)
            {
                e.Row.ToolTipText = Resource1.MSG_LIC_INVALID;
            }
        }

        /// <summary>
        /// Afters the row activate.
        /// </summary>
        private void listGrid_AfterRowActivate(object sender, System.EventArgs e)
        {
            // The empty catch swallows any failure while updating the toolbar, leaving tools in
            // whatever state the steps before the failure set.
            try
            {
                // With no active row, or an active group-by row whose ListObject is not an
                // RRAppKeyModel, productModel is null and the else branch at the end disables the
                // tools.
                RRAppKeyModel productModel = this.listGrid.ActiveRow?.ListObject as RRAppKeyModel;
                if (productModel != null)
                {
                    // Action is read as a quantity and only 9, 1 and 0 are handled; for any other
                    // value the defaults just below apply and Terminals keeps whatever enabled
                    // state the previous row left.
                    int quantity = productModel.Action;
                    // Defaults are applied first so each Action branch only changes what differs:
                    // Terminals caption, Deactivate and Activate enabled.
                    this.ultraToolbarsManager1.Tools["Terminals"].SharedProps.Caption = "Terminals";
                    this.ultraToolbarsManager1.Tools["DeactivateLic"].SharedProps.Enabled = true;
                    this.ultraToolbarsManager1.Tools["Activate"].SharedProps.Enabled = true;
                    // Action 9 enables Terminals only for the ten store product IDs and leaves
                    // Deactivate enabled; for example ID 30425 with Action 9 gets Terminals and
                    // Deactivate both on.
                    if (quantity == 9)
                    {
                        this.ultraToolbarsManager1.Tools["Activate"].SharedProps.Caption = Resource1.LBL_ACTIVATE;
                        this.ultraToolbarsManager1.Tools["Terminals"].SharedProps.Enabled = productModel.ID == MELDEZOPerStoreProduct ||
                                                                                            productModel.ID == MELDEZOPerPaymentRegisterStoreProduct ||
                                                                                            productModel.ID == MELDEZOPeriPOSRegisterStoreProduct ||
                                                                                        productModel.ID == MELDADEXStoreManagerProduct ||
                                                                                        productModel.ID == RMHPOSProduct ||
                                                                                        productModel.ID == MELDEZOPerPaymentRegisterStoreProductGiftCard ||
                                                                                        productModel.ID == MELDEZOPerPaymentRegisterStoreProductWallet ||
                                                                                        productModel.ID == MELDEZOPerPaymentRegisterStoreProductACH ||
                                                                                        productModel.ID == MELDEZOPerPaymentRegisterStoreProductFinancing ||
                                                                                        productModel.ID == MELDEZOPerPaymentRegisterStoreProductCrypto;
                    }

                    // Action 1 uses the same store-ID test for Terminals but disables Deactivate;
                    // for example ID 30425 with Action 1 has Terminals on and Deactivate off.
                    if (quantity == 1)
                    {
                        this.ultraToolbarsManager1.Tools["Activate"].SharedProps.Caption = Resource1.LBL_ACTIVATE;
                        this.ultraToolbarsManager1.Tools["Terminals"].SharedProps.Enabled = productModel.ID == MELDEZOPerStoreProduct ||
                                                                                            productModel.ID == MELDEZOPerPaymentRegisterStoreProduct ||
                                                                                            productModel.ID == MELDEZOPeriPOSRegisterStoreProduct ||
                                                                                        productModel.ID == MELDADEXStoreManagerProduct ||
                                                                                        productModel.ID == RMHPOSProduct ||
                                                                                        productModel.ID == MELDEZOPerPaymentRegisterStoreProductGiftCard ||
                                                                                        productModel.ID == MELDEZOPerPaymentRegisterStoreProductWallet ||
                                                                                        productModel.ID == MELDEZOPerPaymentRegisterStoreProductACH ||
                                                                                        productModel.ID == MELDEZOPerPaymentRegisterStoreProductFinancing ||
                                                                                        productModel.ID == MELDEZOPerPaymentRegisterStoreProductCrypto;
                        this.ultraToolbarsManager1.Tools["DeactivateLic"].SharedProps.Enabled = false;
                    }

                    // Action 0 ignores the store-ID set; Terminals and Deactivate are both enabled
                    // unless the row's LicenseMode is POSConnector.
                    if (quantity == 0)
                    {
                        this.ultraToolbarsManager1.Tools["Activate"].SharedProps.Caption = Resource1.LBL_ACTIVATE;
                        this.ultraToolbarsManager1.Tools["Terminals"].SharedProps.Enabled = productModel.LicenseMode != EnumLicenseMode.POSConnector;
                        this.ultraToolbarsManager1.Tools["DeactivateLic"].SharedProps.Enabled = productModel.LicenseMode != EnumLicenseMode.POSConnector;
                    }

                    // These checks run after the Action branches, so they can still switch
                    // Activate and Deactivate off or change Deactivate's visibility and the form
                    // title.
                    if (productModel.LicProductType == EnumLicenseType.Diagnostics)
                    {
                        if (Global.IsDiagnosticsPerform)
                        {
                            // When diagnostics has been performed, distributor and reseller logins
                            // lose both Activate and Deactivate on diagnostics rows; other logins
                            // get Deactivate shown.
                            if (Global.IsDistributorLogin || Global.IsResellerLogin)
                            {
                                this.ultraToolbarsManager1.Tools["Activate"].SharedProps.Enabled = false;
                                this.ultraToolbarsManager1.Tools["DeactivateLic"].SharedProps.Enabled = false;
                            }
                            else
                            {
                                this.ultraToolbarsManager1.Tools["DeactivateLic"].SharedProps.Visible = true;
                            }
                        }

                        else
                        {
                            this.ultraToolbarsManager1.Tools["DeactivateLic"].SharedProps.Visible = true;
                        }
                        // Title becomes "Licensing-Diagnostics", built from the enum name.
                        _form.Text = "Licensing-" + EnumLicenseType.Diagnostics.ToString();

                    }

                    else if (Global.DiagnosticsNFR)
                    {
                        // For non-diagnostics rows the DiagnosticsNFR flag disables both tools and
                        // leaves the form title as it was.
                        this.ultraToolbarsManager1.Tools["Activate"].SharedProps.Enabled = false;
                        this.ultraToolbarsManager1.Tools["DeactivateLic"].SharedProps.Enabled = false;
                    }
                    else
                    {
                        // Makes Deactivate visible again in case an earlier pass hid it, and
                        // titles the form from the Production enum name.
                        this.ultraToolbarsManager1.Tools["DeactivateLic"].SharedProps.Visible = true;
                        _form.Text = "Licensing-" + EnumLicenseType.Production.ToString();
                    }
                }
                else
                {
                    // Without a product every license action is disabled, because the tool-click
                    // code needs a selected RRAppKeyModel.
                    ultraToolbarsManager1.Tools["Activate"].SharedProps.Enabled = false;
                    ultraToolbarsManager1.Tools["Terminals"].SharedProps.Enabled = false;
                    ultraToolbarsManager1.Tools["DeactivateLic"].SharedProps.Enabled = false;

                    // Under a Diagnostics global license type the Deactivate tool is hidden
                    // entirely, not just disabled.
                    if (Global.LicType == EnumLicenseType.Diagnostics)
                    { ultraToolbarsManager1.Tools["DeactivateLic"].SharedProps.Visible = false; }
                }
            }
            catch
            { }
        }

        /// <summary>
        /// Initialize the Layout.
        /// </summary>
        private void listGrid_InitializeLayout(object sender, InitializeLayoutEventArgs e)
        {
            // No row selectors, columns resized to fill the width, and a click selects the whole
            // row; this replaces the EditAndSelectText click action set in Initialize.
            e.Layout.Override.RowSelectors = DefaultableBoolean.False;
            e.Layout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ResizeAllColumns;
            e.Layout.Override.DefaultRowHeight = 25;
            e.Layout.Override.CellClickAction = CellClickAction.RowSelect;
            // The group-by box is hidden, so users cannot change the grouping; it comes only from
            // the Name sort added below.
            this.listGrid.DisplayLayout.ViewStyleBand = ViewStyleBand.OutlookGroupBy;

            this.listGrid.DisplayLayout.GroupByBox.Hidden = true;
            // Sorts ascending by Name with the group-by flag set, which is what produces one
            // expanded group per product name.
            e.Layout.Bands[0].SortedColumns.Add("Name", true, true);
            e.Layout.Bands[0].Override.GroupByRowAppearance.BackColor = Color.FromArgb(222, 233, 245);
            e.Layout.Bands[0].Override.GroupByRowAppearance.BackColor2 = Color.FromArgb(222, 233, 245);
            e.Layout.Bands[0].Override.GroupByRowAppearance.FontData.Bold = DefaultableBoolean.True;

            // Every column is made read-only first; the switch then sets captions, widths and
            // positions, and any key not listed falls to the default branch and is hidden.
            foreach (UltraGridColumn column in e.Layout.Bands[0].Columns)
            {
                column.CellActivation = Activation.NoEdit;
                switch (column.Key)
                {
                    case "Name":
                        column.Header.Caption = Resource1.LBL_PRODUCTS;
                        column.Width = 200;
                        break;

                    case "Status":
                        // The value list maps each EnumLicenseCaption value to its display text;
                        // ListGrid_InitializeRow compares the underlying enum values, so changing
                        // these texts does not affect coloring.
                        ValueList LicenseStatus = new ValueList();
                        LicenseStatus.ValueListItems.Add(EnumLicenseCaption.Active, "Active");
                        LicenseStatus.ValueListItems.Add(EnumLicenseCaption.Expired, "Expired");
                        LicenseStatus.ValueListItems.Add(EnumLicenseCaption.Unregistered, "Unregistered");
                        LicenseStatus.ValueListItems.Add(EnumLicenseCaption.Invalid, "Invalid");
                        column.ValueList = LicenseStatus;

                        column.Width = 150;
                        column.Header.Caption = Resource1.LBL_STATUS;

                        // Visible positions order the shown columns as Status 1, ExtData 2 and
                        // expiry date 3; LicType and LicenseMode get 6 but stay hidden.
                        column.Header.VisiblePosition = 1;
                        break;

                    case "Version":
                        column.Header.Caption = Resource1.COL_VERSION;
                        column.Width = 50;
                        column.Hidden = true;
                        break;

                    // Both keys share one branch so the expiry caption applies whichever of the
                    // two property names the bound model exposes.
                    case "ExpDate":
                    case "ExpireDate":
                        column.Header.Caption = Resource1.COL_EXP_DATE;
                        column.Header.VisiblePosition = 3;
                        break;

                    // License type columns get a caption and position but remain hidden.
                    case "LicType":
                    case "LicenseMode":
                        column.Header.Caption = "License Type";
                        column.Header.VisiblePosition = 6;
                        column.Hidden = true;
                        break;
                    // ExtData is the terminal count; ListGrid_InitializeRow hides a zero here on
                    // expired or unregistered rows, and deactivation by seats copies this value
                    // into the session.
                    case "ExtData":
                        column.Header.Caption = "Number Of Terminals";
                        column.Header.VisiblePosition = 2;
                        break;

                    default:
                        // Any column not named above, such as ID or Action, is hidden but still
                        // readable from the row's ListObject.
                        column.Hidden = true;
                        break;
                }
            }
        }

        /// <summary>
        /// Call While form is Loading.
        /// </summary>
        private async void OnFormLoadAsync(object sender, EventArgs e)
        {
            // Replaces the "Modules" title set in Initialize and sets the ribbon tab, Terminals
            // and Close captions before any data is loaded.
            _form.Text = Resource1.LBL_LICENSING;
            ultraToolbarsManager1.Ribbon.Tabs["ribbon1"].Caption = Resource1.LBL_HOME;
            ultraToolbarsManager1.Tools["Terminals"].SharedProps.Caption = "Terminals";
            ultraToolbarsManager1.Tools["Close"].SharedProps.Caption = Resource1.BTN_CLOSE;
            // ProductNumber is refreshed from the form before the controller runs, so
            // PrepareLicenseAsync sees the form's current value.
            ProductNumber = _form.productnumber;
            // PrepareLicenseAsync is awaited before InitializeAsync, so initialization starts only
            // after preparation finishes.
            await _controller.PrepareLicenseAsync();
            await _controller.InitializeAsync(this);
            // Terminals stays disabled after the first load until a row activation enables it for
            // a qualifying product.
            ultraToolbarsManager1.Tools["Terminals"].SharedProps.Enabled = false;
        }

        /// <summary>
        /// Gets the model.
        /// </summary>
        private RRAppKeyModel getModel(UltraGridRow dr)
        {
            // A null row gives a null model instead of an exception.
            if (dr == null)
            {
                return null;
            }

            // Builds a model from cells keyed "Product", "Number", "Expiry Date", "Version" and
            // "ProdCode"; Convert.ToInt16 throws OverflowException for a Number above 32767, and
            // an empty expiry date is parsed from "01/01/0001", which gives DateTime.MinValue.
            return new RRAppKeyModel
            {
                Name = Convert.ToString(dr.Cells["Product"].Value),
                ID = Convert.ToInt16(dr.Cells["Number"].Value),
                ExpDate = Convert.ToString(dr.Cells["Expiry Date"].Value) == "" ? Convert.ToDateTime("01/01/0001") : Convert.ToDateTime(dr.Cells["Expiry Date"].Value),

                Version = Convert.ToString(dr.Cells["Version"].Value),
                ProdCode = Convert.ToString(dr.Cells["ProdCode"].Value)
            };
        }

        /// While clicked on the any button .
        private async void UltraToolbarsManager1_ToolClick(object sender, ToolClickEventArgs e)
        {
            // The wait cursor wraps the whole handler, including the awaited controller calls and
            // dialogs, and is disposed when the handler finishes or returns early.
            using (new CYVANO.MultiLicensingManager.Helper.WaitCursor(_form))
            {
                // Close, Re-License and ShowHideExpireLic are handled before the product lookup,
                // so they work with no row selected.
                if (e.Tool.Key == "Close")
                {
                    _form.Close();
                    return;
                }

                if (e.Tool.Key == "Re-License")
                {
                    await ReLicense();
                    return;
                }
                if (e.Tool.Key == "ShowHideExpireLic")
                {
                    // Checked true means expired rows are shown and the button offers to hide
                    // them: the caption becomes the hide text and ShowHideExpiredLiceRow(false)
                    // unhides every expired row; unchecking does the reverse.
                    var state = ((StateButtonTool)e.Tool).Checked;

                    if (state)
                    {
                        this.ultraToolbarsManager1.Tools["ShowHideExpireLic"].SharedProps.Caption = Resource1.BTN_CAP_HIDE_EXPIRE_LIC;
                        ultraToolbarsManager1.Tools["ShowHideExpireLic"].SharedProps.AppearancesLarge.Appearance.Image = Resource1.Hide_license_2_48;
                        ultraToolbarsManager1.Tools["ShowHideExpireLic"].SharedProps.AppearancesSmall.Appearance.Image = Resource1.Hide_license_2_24;
                    }
                    else
                    {
                        this.ultraToolbarsManager1.Tools["ShowHideExpireLic"].SharedProps.Caption = Resource1.BTN_CAP_SHOW_EXPIRE_LIC;
                        ultraToolbarsManager1.Tools["ShowHideExpireLic"].SharedProps.AppearancesLarge.Appearance.Image = Resource1.SHOW_license2_48;
                        ultraToolbarsManager1.Tools["ShowHideExpireLic"].SharedProps.AppearancesSmall.Appearance.Image = Resource1.SHOW_license2_24;
                    }

                    ShowHideExpiredLiceRow(!state);
                    return;
                }

                // Every remaining tool acts on the selected product; with no product row selected
                // the click does nothing.
                var prod = this.listGrid.ActiveRow?.ListObject as RRAppKeyModel;
                if (prod == null)
                {
                    return;
                }
                // A product is treated as a store product when its ID is one of the ten store
                // constants and as a user product otherwise; for example ID 30437 gives store, any
                // ID outside the set gives user.
                var type = prod.ID != MELDEZOPerStoreProduct && prod.ID != MELDEZOPerPaymentRegisterStoreProduct && prod.ID != MELDEZOPeriPOSRegisterStoreProduct && prod.ID != RMHPOSProduct && prod.ID != MELDADEXStoreManagerProduct && prod.ID != MELDEZOPerPaymentRegisterStoreProductGiftCard && prod.ID != MELDEZOPerPaymentRegisterStoreProductWallet && prod.ID != MELDEZOPerPaymentRegisterStoreProductACH && prod.ID != MELDEZOPerPaymentRegisterStoreProductFinancing && prod.ID != MELDEZOPerPaymentRegisterStoreProductCrypto ? LicenseProductType.user : LicenseProductType.store;

                switch (e.Tool.Key)
                {
                    case "Activate":
                        // IsActivityPerform is cleared before activation so the flag only reflects
                        // this operation.
                        Global.IsActivityPerform = false;
                        // The seat check comes before any Global change or controller call, so a
                        // refused activation changes no state.
                        if (this.Availableseats <= 0)
                        {
                            MessageBox.Show("There are no seats remaining to activate, please try other available seats token.", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                            return;
                        }
                        // IsMELDADEXProduct is assigned on every activation. A value left by a
                        // previous product is therefore never carried into this registration.
                        if (prod.ID == MELDADEXStoreManagerProduct || prod.ID == RMHPOSProduct)
                        {
                            Global.IsMELDADEXProduct = true;
                        }
                        else
                        {
                            Global.IsMELDADEXProduct = false;
                        }
                        // The grid is reloaded only when registration reports success; a failed or
                        // cancelled registration leaves the list as it was.
                        var isRegisterSuccess = await _controller.OpenRegisterLicenseAsync(prod, _CustomerNumber, Token, 0);
                        if (isRegisterSuccess)
                        {
                            await _controller.InitializeAsync(this);
                        }
                        break;

                    case "Terminals":
                        switch (type)
                        {
                            case LicenseProductType.user:
                                // User products go through the same registration call as Activate,
                                // but without the seat check and without updating
                                // IsMELDADEXProduct.
                                var isRegisterSuccess1 = await _controller.OpenRegisterLicenseAsync(prod, _CustomerNumber, Token, 0);
                                if (isRegisterSuccess1)
                                {
                                    await _controller.InitializeAsync(this);
                                }

                                break;

                            case LicenseProductType.store:
                                // Store products open the terminal list dialog with the product's
                                // total seats as computed by the controller when the dialog opens.
                                var total = _controller.GetAllSeatsOfProduct(prod);
                                var dialog = new LicensingTerminalListDetailForm(type, prod, total) { Owner = _form };
                                // When the dialog asks for a refresh, the grid is reloaded first
                                // and only then is TotalSeats recomputed, so the dialog gets the
                                // count from the reloaded data.
                                dialog.RefreshLicense += async (args) =>
                                {

                                    await _controller.InitializeAsync(this);
                                    args.TotalSeats = _controller.GetAllSeatsOfProduct(prod);
                                };
                                // The dialog is modal and owned by the form, so the handler waits
                                // here until it closes.
                                dialog.ShowDialog();
                                break;
                        }

                        break;

                    case "Register":
                        break;

                    case "Close":
                        _form.Close();
                        break;

                    case "DeactivateLic":
                        Global.IsActivityPerform = false;
                        // Deactivation by seats asks for confirmation itself; the code below runs
                        // whether or not the user confirmed.
                        await DeactivateLicenseAsyncByseats();

                        // For distributor and reseller logins the database is checked for a
                        // remaining product key; an empty or null key means all licenses are gone,
                        // so the user is told and the application exits.
                        if (Global.IsDistributorLogin || Global.IsResellerLogin)
                        {
                            // The connection is opened only for the key lookup and disposed when
                            // the using block ends, including when the application exit path is
                            // taken.
                            using (SqlConnection con = new SqlConnection(Global.ApplicationSession.Database.ConnectionString))
                            {
                                con.Open();
                                var key = Global.GetProductKey(con);
                                if (string.IsNullOrEmpty(key))
                                {
                                    MessageBox.Show("The all product licenses has been deactivated. Please re login in order to continue.", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                    Application.Exit();
                                    Application.ExitThread();

                                }
                            }
                        }
                        // IsActivityPerform was cleared before deactivation, so the grid is
                        // reloaded only when the deactivation path set it to true.
                        if (Global.IsActivityPerform)
                        {
                            await _controller.InitializeAsync(this);
                        }
                        // Cleared again so the next operation starts with the flag off.
                        Global.IsActivityPerform = false;

                        break;
                }
            }
        }

        #endregion

        #region Controller
        /// <summary>
        /// Only rows whose Status is Expired are touched; Unregistered and Invalid rows are never
        /// hidden by this toggle. Passing true hides them and false shows them.
        /// </summary>
        private void ShowHideExpiredLiceRow(bool hide)
        {
            foreach (UltraGridRow rows in this.listGrid.DisplayLayout.Bands[0].GetRowEnumerator(GridRowType.DataRow))
            {
                if ((EnumLicenseCaption)rows.Cells["Status"].Value == EnumLicenseCaption.Expired)
                {

                    rows.Hidden = hide;
                }
            }
            // Repaints the grid so hidden and unhidden rows update at once.
            listGrid.Refresh();
        }
        /// <summary>
        /// Hides Deactivate when any data row's LicenseType cell is Diagnostics; it only ever sets
        /// Visible to false and never shows the button again.
        /// </summary>
        private void ShowHideDeactivateLicenseButton(bool hide)
        {
            foreach (UltraGridRow rows in this.listGrid.DisplayLayout.Bands[0].GetRowEnumerator(GridRowType.DataRow))
            {
                if ((EnumLicenseType)rows.Cells["LicenseType"].Value == EnumLicenseType.Diagnostics)
                {

                    this.ultraToolbarsManager1.Tools["DeactivateLic"].SharedProps.Visible = false;
                }
            }
            listGrid.Refresh();
        }
        /// <summary>
        /// To perform Re-license.
        /// </summary>
        private async Task ReLicense()
        {
            try
            {
                // Anything other than Yes cancels re-licensing with no controller call.
                if (MessageBox.Show(Resource1.MSG_CONFIRM_RELICENSE, Application.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Warning) != DialogResult.Yes)
                {
                    return;
                }

                // Only a non-null result with status True changes anything; any other result
                // leaves the toolbar and grid untouched and shows no message.
                DeactivateReturn licenseReturn = await _controller.PerformReLicense();
                if (licenseReturn != null && licenseReturn.status == StatusCode.True)
                {
                    // When the entry assembly's full name contains "Manager" the application is
                    // told to shut down after the message; otherwise the form stays open and
                    // resets its toolbar.
                    if (Assembly.GetEntryAssembly().FullName.Contains("Manager"))
                    {
                        MessageBox.Show(Resource1.LBL_APP_SHUT_DOWN, Application.ProductName);
                        Application.Exit();
                    }
                    else
                    {

                        // Re-License stays disabled until RefreshToolBarButtons enables it again
                        // from the key-data check.
                        this.ultraToolbarsManager1.Tools["Re-License"].SharedProps.Enabled = false;
                        this.ultraToolbarsManager1.Tools["Activate"].SharedProps.Caption = "Activate";
                        this.ultraToolbarsManager1.Tools["Activate"].SharedProps.Enabled = true;
                        this.ultraToolbarsManager1.Tools["Terminals"].SharedProps.Enabled = false;
                        // The grid is reloaded last, after the toolbar reset, so the reloaded rows
                        // are shown with Activate available.
                        await _controller.InitializeAsync(this);
                    }


                }
            }
            catch (Exception exp)
            {
                // Any exception from the confirmation or the controller call is shown with the
                // licensing server caption instead of propagating.
                MessageBox.Show(exp.Message, Resource1.LBL_MELDADEX_LICENSING_SERVER);
            }
        }

        /// <summary>
        /// To perform DeactivateLicense.
        /// </summary>
        private async Task DeactivateLicenseAsync()
        {
            try
            {
                // ActiveRow is dereferenced without a null check, so with no active row a
                // NullReferenceException is raised and reported by the catch below as an error
                // dialog.
                var prod = this.listGrid.ActiveRow.ListObject as RRAppKeyModel;
                if (prod == null)
                {
                    return;
                }
                // The session product number and IsMELDADEXProduct are set before the
                // confirmation. They keep these values even when the user answers No.
                Global.ApplicationSession.ProductNumber = prod.ID;
                if (prod.ID == MELDADEXStoreManagerProduct || prod.ID == RMHPOSProduct)
                {
                    Global.IsMELDADEXProduct = true;
                }
                else
                {
                    Global.IsMELDADEXProduct = false;
                }
                if (MessageBox.Show(Resource1.MSG_CONFIRM_DEACTIVATE, Application.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Warning) != DialogResult.Yes)
                {
                    return;
                }

                // The product's Code is sent as a one-element array; the grid is reloaded only
                // when the result carries a non-empty message.
                var DeActiveRet = await _controller.PerformDeactivateLicenseAsync(true, new string[] { prod.Code });

                if (DeActiveRet != null && !string.IsNullOrEmpty(DeActiveRet.message))
                {
                    // Reload order is InitializeAsync, then RefreshTerminalsAsync for the product,
                    // then a grid repaint, so the list already reflects the change when the
                    // message box appears.
                    await _controller.InitializeAsync(this);
                    await _controller.RefreshTerminalsAsync(prod);
                    this.listGrid.Refresh();
                    MessageBox.Show(DeActiveRet.message, Resource1.LBL_MELDADEX_LICENSING_SERVER, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            catch (Exception exp)
            {
                MessageBox.Show(exp.Message, Resource1.DLG_ERROR);
            }
        }
        /// <summary>
        /// Same flow as DeactivateLicenseAsync, except that the session also receives the product's
        /// terminal count and the controller's by-seats method is called; this is the version the
        /// Deactivate tool uses.
        /// </summary>
        private async Task DeactivateLicenseAsyncByseats()
        {
            try
            {
                var prod = this.listGrid.ActiveRow.ListObject as RRAppKeyModel;
                if (prod == null)
                {
                    return;
                }
                Global.ApplicationSession.ProductNumber = prod.ID;
                // The session seat count is taken from ExtData, the column shown as "Number Of
                // Terminals", and is set before the confirmation, so it keeps this value even when
                // the user answers No.
                Global.ApplicationSession.seats = prod.ExtData;
                if (prod.ID == MELDADEXStoreManagerProduct || prod.ID == RMHPOSProduct)
                {
                    Global.IsMELDADEXProduct = true;
                }
                else
                {
                    Global.IsMELDADEXProduct = false;
                }
                if (MessageBox.Show(Resource1.MSG_CONFIRM_DEACTIVATE, Application.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Warning) != DialogResult.Yes)
                {
                    return;
                }

                // Deactivation by seats receives the product Code as a one-element array, like the
                // plain deactivation method.
                var DeActiveRet = await _controller.PerformDeactivateLicenseAsyncbySeats(true, new string[] { prod.Code });

                if (DeActiveRet != null && !string.IsNullOrEmpty(DeActiveRet.message))
                {
                    await _controller.InitializeAsync(this);
                    await _controller.RefreshTerminalsAsync(prod);
                    this.listGrid.Refresh();
                    MessageBox.Show(DeActiveRet.message, Resource1.LBL_MELDADEX_LICENSING_SERVER, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            catch (Exception exp)
            {
                MessageBox.Show(exp.Message, Resource1.DLG_ERROR);
            }
        }
        /// <summary>
        /// Unlike the other two deactivation methods, this one leaves the session product number,
        /// seats and IsMELDADEXProduct untouched.
        /// </summary>
        private async Task DeactivateMLMLicenseAsync()
        {
            try
            {
                // ActiveRow is dereferenced directly here too; a missing active row ends in the
                // error dialog from the catch block.
                var prod = this.listGrid.ActiveRow.ListObject as RRAppKeyModel;
                if (prod == null)
                {
                    return;
                }

                if (MessageBox.Show(Resource1.MSG_CONFIRM_DEACTIVATE, Application.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Warning) != DialogResult.Yes)
                {
                    return;
                }


                // Uses the same controller call and reload sequence as DeactivateLicenseAsync, but
                // depends only on the Global values already present.
                var DeActiveRet = await _controller.PerformDeactivateLicenseAsync(true, new string[] { prod.Code });
                if (DeActiveRet != null && !string.IsNullOrEmpty(DeActiveRet.message))
                {
                    await _controller.InitializeAsync(this);
                    await _controller.RefreshTerminalsAsync(prod);
                    this.listGrid.Refresh();
                    MessageBox.Show(DeActiveRet.message, Resource1.LBL_MELDADEX_LICENSING_SERVER, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            catch (Exception exp)
            {
                MessageBox.Show(exp.Message, Resource1.DLG_ERROR);
            }
        }

        /// <summary>
        /// Refresh tool bar buttons.
        /// </summary>
        void ILicensingDetailViewModel.RefreshToolBarButtons()
        {
            // If the grid's source is not a List<RRAppKeyModel>, licenseLst is null and the Where
            // call below throws ArgumentNullException.
            List<RRAppKeyModel> licenseLst = this.listGrid.DataSource as List<RRAppKeyModel>;
            // Re-License is enabled only when key data exists for the controller's connection
            // string.
            var hasKey = Global.ApplicationSession.Command.KeyDataExists(_controller._csf.GetConnectionString());
            this.ultraToolbarsManager1.Tools["Re-License"].SharedProps.Enabled = hasKey;
            // Resets the expired-rows toggle to its checked state: hide caption, hide images and
            // Checked true, which matches the state ToolClick sets when expired rows are visible;
            // the tool is also hidden.
            this.ultraToolbarsManager1.Tools["ShowHideExpireLic"].SharedProps.Caption = Resource1.BTN_CAP_HIDE_EXPIRE_LIC;
            this.ultraToolbarsManager1.Tools["ShowHideExpireLic"].SharedProps.Visible = false;
            this.ultraToolbarsManager1.Tools["ShowHideExpireLic"].SharedProps.AppearancesLarge.Appearance.Image = Resource1.Hide_license_2_48;
            this.ultraToolbarsManager1.Tools["ShowHideExpireLic"].SharedProps.AppearancesSmall.Appearance.Image = Resource1.Hide_license_2_24;
            // Setting Checked here does not call ShowHideExpiredLiceRow, so row visibility comes
            // only from the newly bound data.
            btnToggleExpired.Checked = true;


            if (licenseLst.Where(l => l.Status == EnumLicenseCaption.Expired && l.LicProductType == EnumLicenseType.Diagnostics).ToList().Any())
            {
                this.ultraToolbarsManager1.Tools["ShowHideExpireLic"].SharedProps.Visible = false;
            }

        }
        #endregion

        private void _form_KeyDown(object sender, KeyEventArgs e)
        {
            // Escape closes the form from any state, without confirmation.
            if (e.KeyCode == Keys.Escape)
            {
                _form.Close();
            }
        }
    }
    #endregion

    public sealed partial class LicensingFormViewManager
    {
        /// <summary>
        /// Builds the whole form in code and must run before the form is shown, because the Load,
        /// KeyDown, grid and ToolClick handlers are attached here; the container argument is
        /// replaced with a new Container, so the BindingSource and toolbar manager are owned by
        /// that new container.
        /// </summary>
        public void Initialize(LicenseForm form, IContainer container)
        {
            this._form = form;
            // The form's product number, customer number, token and seat count are copied now and
            // again when the form loads.
            this.ProductNumber = form.productnumber;
            this.CustomerNumber = form.CustomerNumber;
            this.Token = form.Token;
            this.Availableseats = form.availableSeats;
            container = new Container();
            // Two sets of tools are created: instance tools placed in the ribbon and application
            // menu, and root tools added to the manager's Tools collection, with matching keys
            // such as "Activate" and "Terminals".
            var exitTool = new ButtonTool("Exit");
            var reLicenseTool = new ButtonTool("Reset License");
            var ribbon1 = new RibbonTab("ribbon1");
            var ribbonGroup1 = new RibbonGroup("ribbonGroup1");
            var activateLicButton = new ButtonTool("Activate");
            var terminalButton = new ButtonTool("Terminals");
            var ribbonGroup2 = new RibbonGroup("ribbonGroup2");
            var closeTool = new ButtonTool("Close");
            Infragistics.Win.UltraWinToolbars.ButtonTool activateButton = new Infragistics.Win.UltraWinToolbars.ButtonTool("Activate");
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool terminalButton1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Terminals");
            Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance11 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool closeButton = new Infragistics.Win.UltraWinToolbars.ButtonTool("Close");
            Infragistics.Win.Appearance appearance13 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance25 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance26 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool reLicenseButton = new Infragistics.Win.UltraWinToolbars.ButtonTool("Re-License");
            Infragistics.Win.UltraWinToolbars.ButtonTool exitButton = new Infragistics.Win.UltraWinToolbars.ButtonTool("Exit");
            Infragistics.Win.UltraWinToolbars.ButtonTool button1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("DeactivateLic");
            // Kept in a field because RefreshToolBarButtons sets its Checked state.
            this.btnToggleExpired = new Infragistics.Win.UltraWinToolbars.StateButtonTool("ShowHideExpireLic");

            Infragistics.Win.Appearance appearance11DeActive2 = new Infragistics.Win.Appearance();

            Infragistics.Win.Appearance appearance15 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance16 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance17 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance19 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance20 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance21 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance22 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance23 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance24 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance14 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance18 = new Infragistics.Win.Appearance();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(LicenseForm));
            // The BindingSource is created inside the new container; the grid's data is set
            // directly through ProductDetailsList.
            this.listSource = new BindingSource(container);
            this._frmModuleView_Toolbars_Dock_Area_Right = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this.ultraToolbarsManager1 = new Infragistics.Win.UltraWinToolbars.UltraToolbarsManager(container);
            this._frmModuleView_Toolbars_Dock_Area_Left = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._frmModuleView_Toolbars_Dock_Area_Bottom = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._frmModuleView_Toolbars_Dock_Area_Top = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this.frmModuleViewFill_Panel = new Infragistics.Win.Misc.UltraPanel();
            this.listGrid = new Infragistics.Win.UltraWinGrid.UltraGrid();



            ((System.ComponentModel.ISupportInitialize)(this.listSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraToolbarsManager1)).BeginInit();
            // Layout is suspended and initialization begun on the toolbar manager, panel and grid
            // so all properties apply as one batch; the matching EndInit and ResumeLayout calls
            // close the method.
            this.frmModuleViewFill_Panel.ClientArea.SuspendLayout();
            this.frmModuleViewFill_Panel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.listGrid)).BeginInit();
            // Form layout is suspended until every control has been added at the end of
            // Initialize.
            this._form.SuspendLayout();
            // 
            // _frmModuleView_Toolbars_Dock_Area_Right
            // 
            this._frmModuleView_Toolbars_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._frmModuleView_Toolbars_Dock_Area_Right.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            // Four dock areas surround the form, each bound to the same toolbar manager; this one
            // holds toolbars docked on the right edge.
            this._frmModuleView_Toolbars_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Right;
            this._frmModuleView_Toolbars_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
            this._frmModuleView_Toolbars_Dock_Area_Right.InitialResizeAreaExtent = 8;
            this._frmModuleView_Toolbars_Dock_Area_Right.Location = new System.Drawing.Point(622, 0);
            this._frmModuleView_Toolbars_Dock_Area_Right.Name = "_frmModuleView_Toolbars_Dock_Area_Right";
            this._frmModuleView_Toolbars_Dock_Area_Right.Size = new System.Drawing.Size(8, 387);
            this._frmModuleView_Toolbars_Dock_Area_Right.ToolbarsManager = this.ultraToolbarsManager1;
            // 
            // ultraToolbarsManager1
            // 
            this.ultraToolbarsManager1.DesignerFlags = 1;
            // Toolbars dock within the form itself, with Form as the base type for docking.
            this.ultraToolbarsManager1.DockWithinContainer = this._form;
            this.ultraToolbarsManager1.DockWithinContainerBaseType = typeof(System.Windows.Forms.Form);
            this.ultraToolbarsManager1.Office2007UICompatibility = false;
            // The application menu gets Exit in its footer and Reset License in its left tool
            // area.
            this.ultraToolbarsManager1.Ribbon.ApplicationMenu.FooterToolbar.NonInheritedTools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            exitTool});
            this.ultraToolbarsManager1.Ribbon.ApplicationMenu.ToolAreaLeft.NonInheritedTools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            reLicenseTool});
            ribbon1.Caption = Resource1.LBL_HOME;
            ribbonGroup1.Caption = "";
            // IsFirstInGroup starts a new separated section in the ribbon group for Activate,
            // Re-License, Deactivate and the expired-rows toggle.
            activateLicButton.InstanceProps.IsFirstInGroup = true;
            activateLicButton.InstanceProps.MinimumSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
            activateLicButton.InstanceProps.PreferredSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
            terminalButton.InstanceProps.MinimumSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
            terminalButton.InstanceProps.PreferredSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
            button1.InstanceProps.IsFirstInGroup = true;
            this.btnToggleExpired.InstanceProps.IsFirstInGroup = true;
            reLicenseButton.InstanceProps.IsFirstInGroup = true;
            // The first ribbon group holds, in order, Activate, Terminals, Re-License, Deactivate
            // and the expired-rows toggle.
            ribbonGroup1.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            activateLicButton,
            terminalButton,
            reLicenseButton,
            button1,
            this.btnToggleExpired});
            ribbonGroup1.PreferredToolSize = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;

            ribbonGroup2.Caption = "";
            closeTool.InstanceProps.IsFirstInGroup = true;
            closeTool.InstanceProps.PreferredSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
            // The second ribbon group holds only Close, separated from the license actions.
            ribbonGroup2.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            closeTool});

            ribbon1.Groups.AddRange(new Infragistics.Win.UltraWinToolbars.RibbonGroup[] {
            ribbonGroup1, ribbonGroup2});
            // The single tab holds both groups and is added to the ribbon, which is then made
            // visible.
            this.ultraToolbarsManager1.Ribbon.NonInheritedRibbonTabs.AddRange(new Infragistics.Win.UltraWinToolbars.RibbonTab[] {
            ribbon1
            });
            this.ultraToolbarsManager1.Ribbon.Visible = true;

            this.ultraToolbarsManager1.ShowFullMenusDelay = 500;
            this.ultraToolbarsManager1.Style = Infragistics.Win.UltraWinToolbars.ToolbarStyle.Office2013;
            // 
            // activateButton
            // 
            appearance5.Image = global::CYVANO.MultiLicensingManager.Properties.Resource1.register_license_2_48a;
            // Large and small images and the caption of root tools live in SharedPropsInternal,
            // which instance tools with the same key read.
            activateButton.SharedPropsInternal.AppearancesLarge.Appearance = appearance5;
            appearance8.Image = global::CYVANO.MultiLicensingManager.Properties.Resource1.register_license_2__24a;
            activateButton.SharedPropsInternal.AppearancesSmall.Appearance = appearance8;
            activateButton.SharedPropsInternal.Caption = "Activate";
            // 
            // terminalButton
            // 
            appearance9.Image = global::CYVANO.MultiLicensingManager.Properties.Resource1.Terminal_3_48;
            terminalButton1.SharedPropsInternal.AppearancesLarge.Appearance = appearance9;
            appearance11.Image = global::CYVANO.MultiLicensingManager.Properties.Resource1.Terminal_3_24;
            terminalButton1.SharedPropsInternal.AppearancesSmall.Appearance = appearance11;
            terminalButton1.SharedPropsInternal.Caption = "Terminals";
            // 
            // closeButton
            // 
            appearance13.Image = global::CYVANO.MultiLicensingManager.Properties.Resource1.exit_10_4811;
            // Close gets only a large image and a caption.
            closeButton.SharedPropsInternal.AppearancesLarge.Appearance = appearance13;
            closeButton.SharedPropsInternal.Caption = "Close";
            // 
            // reLicenseButton
            // 
            appearance25.Image = global::CYVANO.MultiLicensingManager.Properties.Resource1.register_license_2_48a;
            appearance26.Image = global::CYVANO.MultiLicensingManager.Properties.Resource1.register_license_2__24a;
            reLicenseButton.SharedPropsInternal.Caption = "Re-License";
            // Re-License starts hidden and with only a large image set through SharedProps.
            reLicenseButton.SharedProps.AppearancesLarge.Appearance.Image = global::CYVANO.MultiLicensingManager.Properties.Resource1.register_license_2_48a;
            reLicenseButton.SharedProps.Visible = false;
            // 
            // exitButton
            // 
            exitButton.SharedPropsInternal.Caption = "Exit";
            // Exit is shown as text only in the application menu footer.
            exitButton.SharedPropsInternal.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.TextOnlyAlways;
            // 
            // button1
            // 

            appearance11DeActive2.Image = global::CYVANO.MultiLicensingManager.Properties.Resource1.DEACTIVE3_48;
            button1.SharedPropsInternal.AppearancesLarge.Appearance = appearance11DeActive2;

            // The Deactivate tool is keyed "DeactivateLic", the key used by the row-activation and
            // tool-click handlers.
            button1.SharedPropsInternal.Caption = "Deactivate License";

            // Initial caption only; RefreshToolBarButtons replaces it with the resource text.
            this.btnToggleExpired.SharedProps.Caption = "Hide Expired";
            // 
            // ultraToolbarsManager1
            // 

            this.ultraToolbarsManager1.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            activateButton,
            terminalButton1,
            closeButton,
            exitButton});
            // One handler serves every tool; it dispatches on e.Tool.Key.
            this.ultraToolbarsManager1.ToolClick += new Infragistics.Win.UltraWinToolbars.ToolClickEventHandler(this.UltraToolbarsManager1_ToolClick);
            // 
            // _frmModuleView_Toolbars_Dock_Area_Left
            // 
            this._frmModuleView_Toolbars_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._frmModuleView_Toolbars_Dock_Area_Left.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._frmModuleView_Toolbars_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Left;
            this._frmModuleView_Toolbars_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
            this._frmModuleView_Toolbars_Dock_Area_Left.InitialResizeAreaExtent = 8;
            this._frmModuleView_Toolbars_Dock_Area_Left.Location = new System.Drawing.Point(0, 0);
            this._frmModuleView_Toolbars_Dock_Area_Left.Name = "_frmModuleView_Toolbars_Dock_Area_Left";
            this._frmModuleView_Toolbars_Dock_Area_Left.Size = new System.Drawing.Size(8, 387);
            this._frmModuleView_Toolbars_Dock_Area_Left.ToolbarsManager = this.ultraToolbarsManager1;
            // 
            // _frmModuleView_Toolbars_Dock_Area_Bottom
            // 
            this._frmModuleView_Toolbars_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._frmModuleView_Toolbars_Dock_Area_Bottom.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._frmModuleView_Toolbars_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Bottom;
            this._frmModuleView_Toolbars_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
            this._frmModuleView_Toolbars_Dock_Area_Bottom.InitialResizeAreaExtent = 8;
            this._frmModuleView_Toolbars_Dock_Area_Bottom.Location = new System.Drawing.Point(8, 379);
            this._frmModuleView_Toolbars_Dock_Area_Bottom.Name = "_frmModuleView_Toolbars_Dock_Area_Bottom";
            this._frmModuleView_Toolbars_Dock_Area_Bottom.Size = new System.Drawing.Size(614, 8);
            this._frmModuleView_Toolbars_Dock_Area_Bottom.ToolbarsManager = this.ultraToolbarsManager1;
            // 
            // _frmModuleView_Toolbars_Dock_Area_Top
            // 
            this._frmModuleView_Toolbars_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._frmModuleView_Toolbars_Dock_Area_Top.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._frmModuleView_Toolbars_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Top;
            this._frmModuleView_Toolbars_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
            this._frmModuleView_Toolbars_Dock_Area_Top.Location = new System.Drawing.Point(8, 0);
            this._frmModuleView_Toolbars_Dock_Area_Top.Name = "_frmModuleView_Toolbars_Dock_Area_Top";
            this._frmModuleView_Toolbars_Dock_Area_Top.Size = new System.Drawing.Size(614, 176);
            this._frmModuleView_Toolbars_Dock_Area_Top.ToolbarsManager = this.ultraToolbarsManager1;
            // 
            // frmModuleViewFill_Panel
            // 
            // 
            // frmModuleViewFill_Panel.ClientArea
            // 
            this.frmModuleViewFill_Panel.ClientArea.Controls.Add(this.listGrid);
            this.frmModuleViewFill_Panel.Cursor = System.Windows.Forms.Cursors.Default;
            this.frmModuleViewFill_Panel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.frmModuleViewFill_Panel.Location = new System.Drawing.Point(1, 0);
            this.frmModuleViewFill_Panel.Name = "frmModuleViewFill_Panel";
            this.frmModuleViewFill_Panel.Size = new System.Drawing.Size(630, 387);
            this.frmModuleViewFill_Panel.TabIndex = 0;
            // 
            // listGrid
            // 
            appearance15.BackColor = System.Drawing.SystemColors.Window;
            appearance15.BorderColor = System.Drawing.SystemColors.InactiveCaption;
            this.listGrid.DisplayLayout.Appearance = appearance15;
            this.listGrid.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.listGrid.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            appearance16.BackColor = System.Drawing.SystemColors.ActiveBorder;
            appearance16.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance16.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance16.BorderColor = System.Drawing.SystemColors.Window;
            this.listGrid.DisplayLayout.GroupByBox.Appearance = appearance16;
            appearance17.ForeColor = System.Drawing.SystemColors.GrayText;
            this.listGrid.DisplayLayout.GroupByBox.BandLabelAppearance = appearance17;
            this.listGrid.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            appearance19.BackColor = System.Drawing.SystemColors.ControlLightLight;
            appearance19.BackColor2 = System.Drawing.SystemColors.Control;
            appearance19.BackGradientStyle = Infragistics.Win.GradientStyle.Elliptical;
            appearance19.ForeColor = System.Drawing.SystemColors.GrayText;
            this.listGrid.DisplayLayout.GroupByBox.PromptAppearance = appearance19;
            this.listGrid.DisplayLayout.MaxColScrollRegions = 1;
            this.listGrid.DisplayLayout.MaxRowScrollRegions = 1;
            appearance20.BackColor = System.Drawing.SystemColors.Window;
            appearance20.ForeColor = System.Drawing.SystemColors.ControlText;
            this.listGrid.DisplayLayout.Override.ActiveCellAppearance = appearance20;
            appearance21.BackColor = System.Drawing.SystemColors.Highlight;
            appearance21.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.listGrid.DisplayLayout.Override.ActiveRowAppearance = appearance21;
            this.listGrid.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
            this.listGrid.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
            appearance22.BackColor = System.Drawing.SystemColors.Window;
            this.listGrid.DisplayLayout.Override.CardAreaAppearance = appearance22;
            appearance23.BorderColor = System.Drawing.Color.Silver;
            appearance23.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            this.listGrid.DisplayLayout.Override.CellAppearance = appearance23;
            // EditAndSelectText set here is overridden by the InitializeLayout handler, which sets
            // RowSelect and makes every column NoEdit.
            this.listGrid.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.EditAndSelectText;
            this.listGrid.DisplayLayout.Override.CellPadding = 0;
            appearance6.BackColor = System.Drawing.SystemColors.Control;
            appearance6.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance6.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance6.BackGradientStyle = Infragistics.Win.GradientStyle.Elliptical;
            appearance6.BorderColor = System.Drawing.SystemColors.Window;
            this.listGrid.DisplayLayout.Override.GroupByRowAppearance = appearance6;
            appearance24.TextHAlignAsString = "Left";
            this.listGrid.DisplayLayout.Override.HeaderAppearance = appearance24;
            // Clicking headers can sort by several columns, in addition to the fixed Name sort
            // that drives grouping.
            this.listGrid.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            this.listGrid.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            appearance14.BackColor = System.Drawing.SystemColors.Window;
            appearance14.BorderColor = System.Drawing.Color.Silver;
            this.listGrid.DisplayLayout.Override.RowAppearance = appearance14;
            this.listGrid.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            appearance18.BackColor = System.Drawing.SystemColors.ControlLight;
            this.listGrid.DisplayLayout.Override.TemplateAddRowAppearance = appearance18;
            this.listGrid.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            this.listGrid.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            // OutlookGroupBy is set again in InitializeLayout, where the group-by box is hidden.
            this.listGrid.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            this.listGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            // Grid handlers: layout setup, toolbar state on row activation, group expansion and
            // per-row coloring.
            this.listGrid.InitializeLayout += new Infragistics.Win.UltraWinGrid.InitializeLayoutEventHandler(this.listGrid_InitializeLayout);
            this.listGrid.AfterRowActivate += new System.EventHandler(this.listGrid_AfterRowActivate);
            this.listGrid.InitializeGroupByRow += new Infragistics.Win.UltraWinGrid.InitializeGroupByRowEventHandler(this.ListGrid_InitializeGroupByRow);
            this.listGrid.InitializeRow += new Infragistics.Win.UltraWinGrid.InitializeRowEventHandler(this.ListGrid_InitializeRow);
            this.listGrid.Location = new System.Drawing.Point(15, 157);
            this.listGrid.Name = "listGrid";
            this.listGrid.Size = new System.Drawing.Size(602, 216);
            this.listGrid.TabIndex = 4;
            this.listGrid.Text = "ultraGrid1";
            // 
            // frmModuleView
            // 
            this._form.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this._form.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this._form.ClientSize = new System.Drawing.Size(630, 389);
            // The fill panel and the four toolbar dock areas are the only controls added to the
            // form.
            this._form.Controls.Add(this.frmModuleViewFill_Panel);
            this._form.Controls.Add(this._frmModuleView_Toolbars_Dock_Area_Left);
            this._form.Controls.Add(this._frmModuleView_Toolbars_Dock_Area_Right);
            this._form.Controls.Add(this._frmModuleView_Toolbars_Dock_Area_Bottom);
            this._form.Controls.Add(this._frmModuleView_Toolbars_Dock_Area_Top);
            this._form.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this._form.Icon = global::CYVANO.MultiLicensingManager.Properties.Resource1.LicICO;
            this._form.MaximizeBox = true;
            this._form.MinimizeBox = false;
            this._form.Name = "frmModuleView";
            this._form.ShowInTaskbar = false;
            this._form.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this._form.Text = "Modules";
            // Two Load handlers run in subscription order: OnFormLoadAsync first, and once it
            // reaches an await that does not finish at once, _form_Load runs while loading
            // continues.
            this._form.Load += new System.EventHandler(this.OnFormLoadAsync);
            // Escape handling is attached to the form's KeyDown event.
            this._form.KeyDown += new KeyEventHandler(this._form_KeyDown);
            this._form.Load += new System.EventHandler(this._form_Load);
            ((System.ComponentModel.ISupportInitialize)(this.listSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraToolbarsManager1)).EndInit();
            this.frmModuleViewFill_Panel.ClientArea.ResumeLayout(false);
            this.frmModuleViewFill_Panel.ClientArea.PerformLayout();
            this.frmModuleViewFill_Panel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.listGrid)).EndInit();
            // Layout resumes without forcing an immediate pass; the form lays out when it is
            // shown.
            this._form.ResumeLayout(false);
        }

        /// <summary>
        /// Copies the form's values again at load time, so values changed on the form between
        /// Initialize and showing are picked up.
        /// </summary>
        private void _form_Load(object sender, EventArgs e)
        {
            this.ProductNumber = _form.productnumber;
            this.CustomerNumber = _form.CustomerNumber;
            this.Token = _form.Token;
            this.Availableseats = _form.availableSeats;
        }

        #region Variables
        /// <summary>
        /// Created in Initialize within the new container; the grid receives its list directly
        /// through ProductDetailsList.
        /// </summary>
        private BindingSource listSource;

        /// <summary>
        /// Every Tools["key"] and Ribbon lookup in the handlers goes through this manager, so the
        /// keys given when tools are built must match those lookups.
        /// </summary>
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsManager ultraToolbarsManager1;
        private Infragistics.Win.Misc.UltraPanel frmModuleViewFill_Panel;

        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _frmModuleView_Toolbars_Dock_Area_Top;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _frmModuleView_Toolbars_Dock_Area_Bottom;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _frmModuleView_Toolbars_Dock_Area_Left;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _frmModuleView_Toolbars_Dock_Area_Right;
        /// <summary>
        /// Product grid; its DataSource is the List&lt;RRAppKeyModel&gt; exposed as
        /// ProductDetailsList.
        /// </summary>
        private Infragistics.Win.UltraWinGrid.UltraGrid listGrid;
        /// <summary>
        /// Expired-rows toggle keyed "ShowHideExpireLic"; its Checked state decides whether expired
        /// rows are hidden.
        /// </summary>
        private Infragistics.Win.UltraWinToolbars.StateButtonTool btnToggleExpired;
        #endregion
    }
}
