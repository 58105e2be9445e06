/*
 * Coordinates a standard item detail form. One object serves as the form's IViewManager and as the
 * view model for the general, pricing, commission, inventory, discount, alias, substitute,
 * special, option, per-store, voucher, serial, kit and purchase tabs, plus the toolbar, base and
 * entity-picker roles. The constructor takes the card view manager, the item detail controller,
 * the central configuration holder and an extended-property helper. SetContext then attaches an
 * ItemDetailContext and returns the same instance, so construction and context can be chained.
 * ValidateProfitMargin checks a margin against the bounds of the general-tab profit-margin editor
 * and keeps the checked text and resulting message in fields. ClearStoreDynamicData detaches data
 * from four per-store grids, and the remaining fields hold flags, cached values and control
 * references.
 */
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinTabControl;
using MELDADEX.APP.Resources;
using MELDADEX.Central.Manager.Interfaces.Data.Configuration;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Manager.ViewModels.Enums;
using MELDADEX.Central.Manager.WinBase;
using MELDADEX.Central.Manager.WinUI.Forms;
using MELDADEX.Central.Manager.UiControllers;
using MELDADEX.Central.Manager.UiControllers.Helper;
using System;
using System.Windows.Forms;

namespace MELDADEX.Central.Manager.WinUI.ViewManagers
{

    /// <summary>
    /// ViewManager for Standard Item Detail Form.
    /// </summary>
    public sealed partial class StandardItemDetailFormViewManager : IViewManager<StandardItemDetailForm>,
        IStandardItemDetailViewModel, IGeneralTabStandardItemDetailViewModel, IBaseToolbarViewModel, IBaseViewModel,
        IPricingTabStandardItemDetailViewModel, ICommissionTabStandardItemDetailViewModel, IInventoryTabStandardItemDetailViewModel,
        IDiscountTabStandardItemDetailViewModel, IAliasesTabStandardItemDetailViewModel, ISubstitutesTabStandardItemDetailViewModel,
        ISpecialTabStandardItemDetailViewModel, IOptionsTabStandardItemDetailViewModel, IStoreQuantityTabStandardItemDetailViewModel,
        IStoreTaxTabStandardItemDetailViewModel, IStorePricesTabStandardItemDetailViewModel, IStoreSalePricesTabStandardItemDetailViewModel,
        IStoreCostTabStandardItemDetailViewModel, IVoucherTabStandardItemDetailViewModel, ISerialTabStandardItemDetailViewModel, IKitTabStandardItemDetailViewModel,
        IPurchaseTabStandardItemDetailViewModel, IEntityPickerViewModel
    {
        #region Constructors

        /// <summary>
        /// Stores the four collaborators for later use and does nothing else. None of the arguments
        /// is checked, so a null is stored as given and only fails when a member is first used
        /// through it.
        /// </summary>
        public StandardItemDetailFormViewManager(BaseCardViewManager cardViewManager, StandardItemDetailController controller, ICentralConfigurationHolder centralConfigurationHolder, ExtendedModelUIHelper extPropertiesHelper)
        {
            _cardViewManager = cardViewManager;
            _controller = controller;
            _centralConfig = centralConfigurationHolder;
            // The field and the parameter share the name extPropertiesHelper, so "this." is needed
            // to assign the field rather than assign the parameter to itself. Unlike the other
            // three collaborators, this field is not readonly.
            this.extPropertiesHelper = extPropertiesHelper;
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Replaces any previously set context and returns this, so a caller can write
        /// manager.SetContext(ctx) right where the manager is obtained. A null context is accepted
        /// and simply stored.
        /// </summary>
        public StandardItemDetailFormViewManager SetContext(ItemDetailContext context)
        {
            _context = context;
            return this;
        }

        #endregion



        /// <summary>
        /// Chooses which editor's text to quote by the field name, then tests the margin against
        /// the profit-margin editor's MinValue and MaxValue. It returns a formatted error message
        /// when the margin falls outside, or null when it is within. Both the quoted text and the
        /// result are also kept in fields. For example, with a hypothetical MaxValue of 999, a call
        /// ("Cost", 1200) reads _txtGCost.Text and returns the currency message built from that
        /// text.
        /// </summary>
        public string ValidateProfitMargin(string validatedField, double profitMargin)
        {
            // string.Equals here is an ordinal, case-sensitive comparison, so "cost" or "COST"
            // matches neither branch. A null validatedField throws NullReferenceException before
            // any check runs. For any unmatched name, validatePriceCostString keeps the text
            // stored by the previous call.
            if (validatedField.Equals("Cost"))
            {
                // "Cost" quotes the general-tab cost editor.
                this.validatePriceCostString = this._txtGCost.Text;
            }

            else if (validatedField.Equals("Price"))
            {
                // "Price" quotes _txtPPrice, the pricing-tab price editor, not the general-tab
                // _txtGPrice.
                this.validatePriceCostString = this._txtPPrice.Text;
            }

            // MaxValue and MinValue are object-typed editor properties, so each is converted to
            // double before comparing. Both bounds are inclusive: a margin exactly equal to
            // MaxValue or MinValue passes and yields null.
            if (profitMargin > Convert.ToDouble(this._txtGProfitMargin.MaxValue) || profitMargin < Convert.ToDouble(this._txtGProfitMargin.MinValue))
            {
                // The assignment expression stores the formatted message in
                // validatePriceCostMessage and also returns it. The captured editor text is
                // substituted into the VAL_INVALID_CURRENCY resource format.
                return this.validatePriceCostMessage = string.Format(AppResource.VAL_INVALID_CURRENCY, this.validatePriceCostString);
            }
            else
            {
                // Resetting the stored message to null on success keeps an earlier failure from
                // lingering in validatePriceCostMessage after the value becomes valid.
                return this.validatePriceCostMessage = null;
            }
        }
        #region IStandardItemDetailViewModel

        /// <summary>
        /// Explicit interface implementation, so it is callable only through an
        /// IStandardItemDetailViewModel reference, not on the concrete type. Setting DataSource to
        /// null unbinds the tax, quantity, prices and sale-prices store grids, leaving them empty.
        /// </summary>
        void IStandardItemDetailViewModel.ClearStoreDynamicData()
        {
            _listStoreTaxGrid.DataSource = null;
            _listStoreQuantityGrid.DataSource = null;
            _listStorePricesGrid.DataSource = null;
            _listStoreSalePricesGrid.DataSource = null;
        }

        #endregion

        #region Fields
        /// <summary>
        /// Central configuration supplied to the constructor; readonly, so it cannot be swapped
        /// after construction.
        /// </summary>
        private readonly ICentralConfigurationHolder _centralConfig;
        /// <summary>
        /// Holds a value of the models' serial number count enum; its default is the enum's zero
        /// member until assigned.
        /// </summary>
        private MELDADEX.Central.Models.Enums.enumSerialNumberCount _serialNumberCount;
        /// <summary>
        /// Each of these flags starts false; the shown code never changes them.
        /// </summary>
        private bool IsFormLoad = false;
        private bool canClose = false;
        private bool isShowErrorAlias = false;
        /// <summary>
        /// Extended-property helper from the constructor; not readonly, so it may be reassigned
        /// after construction.
        /// </summary>
        private ExtendedModelUIHelper extPropertiesHelper;
        /// <summary>
        /// Nullable, so "no value" (null, the initial state) stays distinct from a price of zero.
        /// </summary>
        private decimal? _lastGasolinePriceInput = null;
        private bool _isGasolineItem = false;
        private bool _editing = false;
        private string _editingAlias;
        /// <summary>
        /// Typed as object, so it can hold a value of any type, including boxed value types.
        /// </summary>
        private object _oldValue;

        /// <summary>
        /// Assigned only in the constructor and readonly afterward.
        /// </summary>
        private readonly BaseCardViewManager _cardViewManager;
        /// <summary>
        /// Item detail controller from the constructor; readonly like the card view manager.
        /// </summary>
        private readonly StandardItemDetailController _controller;

        /// <summary>
        /// Null until SetContext runs; each SetContext call overwrites it.
        /// </summary>
        private ItemDetailContext _context;
        /// <summary>
        /// Typed to StandardItemDetailForm, the same form type this class names in its IViewManager
        /// interface.
        /// </summary>
        private StandardItemDetailForm _form;
        private bool _allowToClose = false;
        /// <summary>
        /// Nullable enum, so null is separate from every ViewQuantityDiscountType member.
        /// </summary>
        private ViewQuantityDiscountType? _viewQuantityDiscountType;
        private bool _isUpdatingOptions;
        /// <summary>
        /// Text of the cost or price editor quoted by the most recent ValidateProfitMargin call. It
        /// starts as an empty string.
        /// </summary>
        private string validatePriceCostString = "";
        /// <summary>
        /// Result of the last ValidateProfitMargin call: the error message, or null after a passing
        /// check. It starts as an empty string, so before the first validation it is empty rather
        /// than null.
        /// </summary>
        private string validatePriceCostMessage = "";
        #endregion

        #region Auto-Generated

        /// <summary>
        /// References to the form's tab pages, labels, editors, grids and layout containers,
        /// declared here so this class can read and bind them directly.
        /// </summary>
        private UltraTabSharedControlsPage _ultraTabSharedControlsPage1;
        private UltraTabPageControl _ultraTabPageControl2;
        private UltraTabPageControl _ultraTabPageControl3;
        private UltraTabPageControl _ultraTabPageControl4;
        private UltraTabPageControl _ultraTabPageControl5;
        private UltraTabPageControl _ultraTabPageControl6;
        private UltraTabPageControl _ultraTabPageControl7;
        private UltraTabPageControl _ultraTabPageControl8;
        private UltraTabPageControl _ultraTabPageControl9;
        private UltraTabPageControl _ultraTabPageControl10;
        private UltraTabPageControl _ultraTabPageControl11;
        private UltraTabPageControl _ultraTabPageControl12;
        private ImageList _imageList1;
        private UltraLabel _ultraLabel2;
        private UltraLabel _ultraLabel1;
        private UltraLabel _lblSubDescription1;
        private UltraLabel _ultraLabel3;
        private UltraLabel _lblSubDescription3;
        private UltraLabel _lblSubDescription2;
        private UltraLabel _ultraLabel7;
        private UltraLabel _ultraLabel8;
        private UltraLabel _ultraLabel10;
        private UltraLabel _ultraLabel12;
        private UltraLabel _ultraLabel11;
        private UltraLabel _ultraLabel15;
        private UltraLabel _ultraLabel14;
        private UltraLabel _ultraLabel13;
        private UltraComboEditor _txtSubDescription3;
        private UltraComboEditor _txtSubDescription2;
        private UltraComboEditor _txtSubDescription1;
        private UltraTextEditor _txtExtDescription;
        private UltraTextEditor _txtDescription;
        private UltraTextEditor _txtItemlookupcode;
        private UltraComboEditor _cmbBarcode;
        private UltraComboEditor _cmbItemType;
        private UltraComboEditor _cmbDepartment;
        private UltraComboEditor _cmbCategory;
        private UltraComboEditor _cmbItemTax;
        private UltraGroupBox _ultraGroupBox1;
        private UltraGroupBox _ultraGroupBox2;
        private UltraLabel _ultraLabel21;
        private UltraLabel _ultraLabel16;
        private UltraLabel _ultraLabel25;
        private UltraLabel _ultraLabel24;
        private UltraLabel _ultraLabel23;
        private UltraLabel _ultraLabel28;
        private UltraLabel _ultraLabel26;
        private UltraGroupBox _ultraGroupBox7;
        private UltraGroupBox _ultraGroupBox6;
        private UltraGroupBox _ultraGroupBox5;
        private UltraGroupBox _ultraGroupBox4;
        private UltraLabel _ultraLabel33;
        private UltraLabel _ultraLabel32;
        private UltraLabel _ultraLabel31;
        private UltraLabel _ultraLabel37;
        private UltraLabel _ultraLabel36;
        private UltraLabel _ultraLabel35;
        private UltraLabel _ultraLabel34;
        private UltraLabel _ultraLabel39;
        private UltraLabel _ultraLabel38;
        private UltraCheckEditor _chkItemOnSale;
        private UltraLabel _ultraLabel40;
        private RadioButton _optPeriod;
        private UltraLabel _ultraLabel42;
        private UltraLabel _ultraLabel41;
        private RadioButton _optSchedule;
        private UltraDateTimeEditor _dtpSaleEndDate;
        private UltraDateTimeEditor _dtpSaleStartDate;
        private UltraComboEditor _cmbSchedule;
        private UltraLabel _ultraLabel43;
        private UltraLabel _ultraLabel45;
        private UltraLabel _ultraLabel44;
        private RadioButton _optMixDiscount;
        private RadioButton _optNoDiscount;
        private UltraComboEditor _cmbMixDiscount;
        private UltraLabel _ultraLabel46;
        private RadioButton _optBuyXDiscount;
        private UltraComboEditor _cmbBuyDiscount;
        private UltraLabel _ultraLabel47;
        private RadioButton _optQtyDiscount;
        private UltraCheckEditor _chkOddItems;
        private UltraLabel _ultraLabel48;
        /// <summary>
        /// Price table grid of the pricing tab's quantity discount area, next to the discount
        /// option buttons and combos above it.
        /// </summary>
        private UltraGrid _grdPriceTable;
        private UltraGroupBox _ultraGroupBox8;
        private UltraGroupBox _ultraGroupBox9;
        private UltraOptionSet _optCommissionBasis;
        private UltraLabel _ultraLabel52;
        private UltraLabel _ultraLabel51;
        private UltraLabel _ultraLabel50;
        private UltraLabel _ultraLabel49;
        private UltraNumericEditor _txtMaxCommission;
        private UltraNumericEditor _txtPercentProfit;
        private UltraNumericEditor _txtPercentSale;
        private UltraNumericEditor _txtFixedAmt;
        /// <summary>
        /// Its MinValue and MaxValue are the bounds ValidateProfitMargin enforces, so changing this
        /// editor's range changes which margins are accepted.
        /// </summary>
        private UltraNumericEditor _txtGProfitMargin;
        /// <summary>
        /// Text quoted by ValidateProfitMargin when validatedField is "Cost".
        /// </summary>
        private UltraNumericEditor _txtGCost;
        private UltraNumericEditor _txtGPrice;
        private UltraNumericEditor _txtOnHand;
        private UltraNumericEditor _txtCommitted;
        private UltraNumericEditor _txtReplacementcost;
        /// <summary>
        /// Text quoted by ValidateProfitMargin when validatedField is "Price".
        /// </summary>
        private UltraNumericEditor _txtPPrice;
        private UltraNumericEditor _txtPriceB;
        private UltraNumericEditor _txtPriceA;
        private UltraNumericEditor _txtPProfitMargin;
        private UltraNumericEditor _txtPCost;
        private UltraNumericEditor _txtLowerBound;
        private UltraNumericEditor _txtPriceC;
        private UltraNumericEditor _txtBuydownqty;
        private UltraNumericEditor _txtBuydownprice;
        private UltraNumericEditor _txtSalePrice;
        private UltraNumericEditor _txtUpperBound;
        private UltraLabel _ultraLabel53;
        private UltraTextEditor _txtTagAlongItem;
        private UltraLabel _ultraLabel61;
        private UltraLabel _ultraLabel59;
        private UltraLabel _ultraLabel58;
        private UltraLabel _ultraLabel57;
        private UltraLabel _ultraLabel56;
        private UltraLabel _ultraLabel55;
        private UltraLabel _ultraLabel54;
        private UltraTextEditor _txtNotes;
        private UltraTextEditor _txtBinLocation;
        private UltraNumericEditor _txtWeight;
        private UltraNumericEditor _txtChildQty;
        private UltraNumericEditor _txtTagQuantity;
        private UltraTextEditor _txtItemMessage;
        private UltraTextEditor _txtParentItem;
        private UltraTextEditor _txtPicture;
        private UltraLabel _ultraLabel63;
        private PictureBox _picItem;
        private UltraButton _btnDelSupplier;
        private UltraButton _btnPrimary;
        private UltraButton _btnAddSupplier;
        private UltraGrid _grdSupplier;
        private UltraGrid _grdAlias;
        private UltraGrid _grdSubstitute;
        private UltraOptionSet _optSerialCount;
        private UltraLabel _ultraLabel68;
        private UltraGrid _grdSerialNumber;
        private UltraTabControl _ultraTabControl1;
        private UltraTabSharedControlsPage _ultraTabSharedControlsPage2;
        private UltraGrid _grdKit;
        private UltraNumericEditor _txtMSRP;
        private UltraLabel _ultraLabel70;
        private UltraTextEditor _txtUOM;
        private UltraTextEditor _txtLastSold;
        private UltraTextEditor _txtLastOrdered;
        private UltraTextEditor _txtLastReceived;
        private UltraTextEditor _txtDateCreated;
        /// <summary>
        /// Declared protected, but because the class is sealed no subclass can exist, so it is
        /// reachable only from this class.
        /// </summary>
        protected UltraTabControl _tabItem;
        protected UltraTabPageControl _ultraTabPageControl1;
        private SplitContainer _splitContainer1;
        private SplitContainer _splitContainer2;
        private SplitContainer _splitContainer3;
        private SplitContainer _splitContainer4;
        private SplitContainer _splitContainer5;
        private UltraGroupBox _grpOrderingGuidance;
        private UltraGrid _grdOrdGuidance;
        private UltraGroupBox _grpOrderHistory;
        private UltraGrid _grdOrderHistory;
        private SplitContainer _splitContainer6;
        private UltraGroupBox _grpSaleHistory;
        private UltraGrid _grdSaleHistory;
        private UltraGroupBox _grpKPIData;
        private UltraGrid _grdKPIData;
        private SplitContainer _spcInv;
        private UltraGroupBox _ultraGroupBox3;
        private UltraLabel _ultraLabel30;
        private UltraLabel _ultraLabel29;
        private UltraNumericEditor _txtReorderPoint;
        private UltraNumericEditor _txtRestockLevel;
        private UltraGroupBox _ultraGroupBox12;
        private UltraTextEditor _txtLastSold2;
        private UltraTextEditor _txtLastOrdered2;
        private UltraTextEditor _txtLastReceived2;
        private UltraTextEditor _txtDateCreated2;
        private UltraLabel _ultraLabelReplacementCost;
        private UltraNumericEditor _txtLastCost;
        private UltraNumericEditor _txtReplacementCost2;
        private UltraLabel _ultraLabelLastCost;
        private UltraLabel _ultraLabelLastSold;
        private UltraLabel _ultraLabelLastOrdered;
        private UltraLabel _ultraLabelLastReceived;
        private UltraLabel _ultraLabelDateCreated;
        private SplitContainer _splitContainer7;
        private UltraGroupBox _ultraGroupBox13;
        private UltraTextEditor _ultraTextEditor5;
        private UltraLabel _ultraLabel71;
        private UltraNumericEditor _ultraNumericEditor2;
        /// <summary>
        /// Spelled _txtCommited, separate from _txtCommitted declared earlier; both names exist as
        /// distinct fields.
        /// </summary>
        private UltraNumericEditor _txtCommited;
        private UltraNumericEditor _ultraNumericEditor3;
        private UltraLabel _ultraLabel72;
        private UltraLabel _ultraLabel73;
        private UltraLabel _ultraLabel77;
        private UltraLabel _ultraLabel78;
        private System.Windows.Forms.Panel _panel2;
        private System.Windows.Forms.Panel _panel1;
        private SplitContainer _splitContainer9;
        private SplitContainer _splitContainer10;
        private SplitContainer _splitContainer11;
        private UltraGroupBox _ultraGroupBox10;
        private UltraCheckEditor _chkNOPO;
        private UltraCheckEditor _chkInactive;
        private UltraCheckEditor _chkWebsite;
        private UltraCheckEditor _chkItemDiscountatPOS;
        private UltraCheckEditor _chkQtyAtPOS;
        private UltraCheckEditor _chkFoodStamp;
        private UltraCheckEditor _chkEnterPrice;
        private UltraGroupBox _ultraGroupBox11;
        private UltraComboEditor _cmbBlockSchedule;
        private UltraDateTimeEditor _dtpBlockAfter;
        private UltraDateTimeEditor _dtpBlockBefore;
        private RadioButton _optBlockSchedule;
        private RadioButton _optBlockPeriod;
        private UltraTextEditor _txtReason;
        private UltraLabel _ultraLabel67;
        private UltraLabel _ultraLabel66;
        private UltraLabel _ultraLabel65;
        private UltraLabel _ultraLabel64;
        private UltraCheckEditor _chkBlockSale;
        private TableLayoutPanel _tableLayoutPanel1;
        private TableLayoutPanel _tableLayoutPanel2;
        private UltraLabel _ultraLabel9;
        private UltraGrid _grdMemberof;
        private UltraPanel _ultraPanel1;
        private UltraGroupBox _grpSupp;
        private UltraGroupBox _grpSuppCost;
        private UltraTabPageControl _ultraTabPageControl14;
        private UltraPanel _ultraPanel2;
        private UltraGroupBox _grbOptions;
        private UltraComboEditor _cmbVoucherTender;
        private UltraLabel _lblLinkedTender;
        private UltraCheckEditor _chkItem_canntreturn;
        private UltraCheckEditor _chkGlobal;
        private UltraCheckEditor _chkVoucher_canreuse;
        private UltraCheckEditor _chkItem_cnntsold;
        private UltraGroupBox _grbNunbering;
        private UltraLabel _lblSampleText;
        private UltraLabel _lblSample;
        private RadioButton _rbAutoGenerated;
        private RadioButton _rbCashierEntered;
        private UltraLabel _lblnumberFormatExample;
        private UltraTextEditor _txtNumberFormat;
        private UltraLabel _lblNumberFormat;
        private UltraLabel _lblText;
        private SplitContainer _splitContainer12;
        private UltraCheckEditor _chkTaxable;
        private UltraTabPageControl _ultraTabPageControl15;
        private Panel _pnlStoreQuantityGrid;
        /// <summary>
        /// Quantity grid unbound by ClearStoreDynamicData.
        /// </summary>
        private UltraGrid _listStoreQuantityGrid;
        private UltraTabPageControl _ultraTabPageControl16StoreQuantity;
        private Panel _pnlStoreTaxGrid;
        /// <summary>
        /// Tax grid unbound by ClearStoreDynamicData.
        /// </summary>
        private UltraGrid _listStoreTaxGrid;
        private UltraTabPageControl _ultraTabPageControl17StoreTax;
        private Panel _pnlStorePricesGrid;
        /// <summary>
        /// Prices grid unbound by ClearStoreDynamicData.
        /// </summary>
        private UltraGrid _listStorePricesGrid;
        private UltraTabPageControl _ultraTabPageControl18StorePrices;
        private Panel _pnlStoreSalePricesGrid;
        /// <summary>
        /// Sale-prices grid unbound by ClearStoreDynamicData.
        /// </summary>
        private UltraGrid _listStoreSalePricesGrid;
        private UltraTabPageControl _ultraTabPageControl19StoreSalePrices;
        private Panel _pnlStoreCostGrid;
        /// <summary>
        /// Store cost grid; ClearStoreDynamicData does not reset its DataSource.
        /// </summary>
        private UltraGrid _listStoreCostGrid;
        private UltraTabPageControl _ultraTabPageControl20StoreCost;
        private UltraCheckEditor _chkAllowOpenTare;
        private UltraNumericEditor _numOpenTareRouding;
        private UltraLabel _lblOpenTareRounding;
        /// <summary>
        /// Protected in a sealed class, so like _tabItem it is effectively private.
        /// </summary>
        protected UltraGrid _grdWAM;
        private UltraLabel _ultraLabel80;
        private UltraLabel _lblTaxAmt;
        private Panel _panel3;
        private UltraNumericEditor _txtTarePercent;
        private UltraNumericEditor _txtTareWeight;
        private UltraCheckEditor _chkFixedTareWt;
        private RadioButton _rbTarePercent;
        private RadioButton _rbTareWeight;
        private UltraNumericEditor _txtAvailable;
        private UltraLabel _ultraLabel76;
        private UltraTextEditor _txtOnOrder;
        private UltraLabel _ultraLabel22;
        private UltraLabel _ultraLabel75;
        private UltraLabel _ultraLabel74;
        private UltraNumericEditor _txtTransferOut;
        /// <summary>
        /// Purchase-tab controls, named without the leading underscore used by the fields above.
        /// Several types are written fully qualified even though the usings already cover them.
        /// </summary>
        private System.Windows.Forms.SplitContainer spcItemPurchase;
        private System.Windows.Forms.Label lblItemTax;
        private UltraComboEditor cmbItemPurchaseTax;
        private System.Windows.Forms.Label lblUnitOfMeasure;
        private UltraTextEditor txtItemTax;
        private System.Windows.Forms.Label lblPurchaseUOM;
        private Infragistics.Win.UltraWinEditors.UltraComboEditor cmbPurchaseUOM;
        private UltraTextEditor txtPurchUOM3;
        private System.Windows.Forms.Label lblPurchUOM1;
        private UltraTextEditor txtPurchUOM2;
        private System.Windows.Forms.Label lblPurchUOM2;
        private UltraTextEditor txtPurchUOM1;
        private System.Windows.Forms.Label lblPurchUOM3;
        private UltraTextEditor txtPurchaseUOM;
        private UltraNumericEditor numPurchUOM1;
        private UltraTextEditor txtUnitOfMeasure;
        private UltraNumericEditor numPurchUOM2;
        private Infragistics.Win.UltraWinEditors.UltraComboEditor cmbUnitOfMeasure;
        private UltraNumericEditor numPurchUOM3;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkDoNotOrder;
        private Infragistics.Win.UltraWinEditors.UltraComboEditor cmbPurchUOM1;
        private UltraComboEditor cmbChildReorder;
        private Infragistics.Win.UltraWinEditors.UltraComboEditor cmbPurchUOM2;
        private System.Windows.Forms.Label lblIPChildReorder;
        private Infragistics.Win.UltraWinEditors.UltraComboEditor cmbPurchUOM3;
        /// <summary>
        /// Supplier split container and its groups and grids. These are distinct fields from
        /// _grpSupp and _grpSuppCost declared earlier, despite the similar names.
        /// </summary>
        private System.Windows.Forms.SplitContainer spcSupp;
        private Infragistics.Win.Misc.UltraGroupBox grpSupp;
        private UltraGrid ugSupl;
        private Infragistics.Win.Misc.UltraGroupBox grpSuppCost;
        private UltraGrid ugCost;
        /// <summary>
        /// Purchase tab page hosting the purchase tax, unit-of-measure and supplier controls
        /// declared just above.
        /// </summary>
        private UltraTabPageControl _ultraTabPageControlPurchase;

        #endregion
    }
}
