/*
 * Builds and runs the header dialog for a purchase-order or inventory-transfer worksheet. It acts
 * both as the form's view manager and as the header view model that the worksheet controller reads
 * and fills. SetContext must run before Initialize, because control setup reads the controller's
 * current worksheet to decide which buttons are enabled. When the form is shown, the controller
 * loads the header through the interface properties, which write straight into the editors; edits
 * are recorded per control so Cancel can write earlier values back. Supplier and currency choices
 * stay pending here until OK pushes them to the controller and saves the header.
 */
using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using MELDADEX.APP.Forms;
using MELDADEX.APP.Resources;
using MELDADEX.Central.Manager.Services.Extensions;
using MELDADEX.Central.Manager.UiControllers;
using MELDADEX.Central.Manager.UiControllers.Helper;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Manager.WinBase;
using MELDADEX.Central.Manager.WinUI.Extensions;
using MELDADEX.Central.Manager.WinUI.Forms;
using MELDADEX.Central.Manager.WinUI.Properties;
using MELDADEX.Central.Models;
using MELDADEX.Central.Models.Enums;
using MELDADEX.Central.Models.Item;
using MELDADEX.Reports.Core;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace MELDADEX.Central.Manager.WinUI.ViewManagers
{
    /// <summary>
    /// Each explicit interface property reads or writes one editor, so the controller exchanges
    /// header values with the screen without a separate model object. The editors exist only after
    /// Initialize has run, so none of these properties may be used before then.
    /// </summary>
    public class WorksheetPODetailFormViewManager : IViewManager<WorksheetPODetailForm>, IWorksheetHeaderPurchaseOrderViewModel
    {
        /// <summary>
        /// Assigned by SetContext. Initialize, the properties and almost every handler dereference
        /// it, so it must be set before the form is built.
        /// </summary>
        private WorksheetDetailController _controller;
        /// <summary>
        /// A value above zero marks the header as linked to a master PO and labels the box "Master
        /// Ref."; zero or less relabels it "Origin PO Number". Example: setting 42 shows "42" under
        /// "Master Ref.", while 0 shows "0" under "Origin PO Number".
        /// </summary>
        int IWorksheetHeaderPurchaseOrderViewModel.MasterPOId
        {
            get => masterpoId;
            set
            {
                // Stored before the UI is touched, so the getter returns the number itself rather
                // than reparsing the text box.
                masterpoId = value;
                txtMasterRef.Text = Convert.ToString(value);
                lblMasterRef.Text = masterpoId > 0 ? "Master Ref." : "Origin PO Number";
            }
        }
        /// <summary>
        /// Backing store for MasterPOId; only that property's setter assigns it.
        /// </summary>
        private int masterpoId;
        /// <summary>
        /// Supplier chosen in this dialog but not yet committed. It starts as the controller's
        /// current supplier, is replaced by Lookup and cleared when the To box is emptied on a
        /// purchase order. It reaches the controller only in BtnOK_Click.
        /// </summary>
        private SupplierModel _supplier;

        /// <summary>
        /// Keyed by control Name: Item1 is the value Cancel restores and Item2 the latest value
        /// seen. BtnCancel_Click finds each control by reflecting on a field with the key's name,
        /// so a cached control's Name must equal its field name.
        /// </summary>
        private readonly Dictionary<string, Tuple<object, object>> _editCache = new Dictionary<string, Tuple<object, object>>();
        /// <summary>
        /// Set only when Lookup picks a supplier whose currency ID differs from the controller's
        /// current currency and the user answers Yes. It gates the currency switch and supplier
        /// refresh on OK.
        /// </summary>
        private bool _updatePrices;
        /// <summary>
        /// Currency of the pending supplier. Null means local currency, which RefreshData shows as
        /// "Local" at rate 1 and OK replaces with a rate-1 model.
        /// </summary>
        private CurrencyModel _currencyModel;

        /// <summary>
        /// The worksheet ID round-trips through the read-only reference box, so the getter needs
        /// that box to hold an integer string.
        /// </summary>
        int IWorksheetHeaderPurchaseOrderViewModel.WorksheetID { get => System.Convert.ToInt32(txtWkshrRef.Text); set { txtWkshrRef.Text = Convert.ToString(value); } }

        /// <summary>
        /// Builds the print preview and the e-mailed order from the controller's worksheet data;
        /// supplied once through the constructor.
        /// </summary>
        private readonly PurchaseAndInvTransferReportViewManager _reportViewManager;

        public WorksheetPODetailFormViewManager(PurchaseAndInvTransferReportViewManager reportViewManager)
        {
            _reportViewManager = reportViewManager;
        }
        /// <summary>
        /// Must be called before Initialize. It returns this so the call can be chained where the
        /// view manager is obtained. A null controller leaves _supplier null, but Initialize and
        /// the handlers would still need _controller.
        /// </summary>
        internal WorksheetPODetailFormViewManager SetContext(WorksheetDetailController controller)
        {
            _controller = controller;
            // Seeds the pending supplier from the controller so OK writes back the same supplier
            // when the user changes nothing.
            _supplier = _controller?.CurrentSupplier;
            return this;
        }

        string IWorksheetHeaderPurchaseOrderViewModel.Title { get => txtTitle.Text; set { txtTitle.Text = value; } }
        string IWorksheetHeaderPurchaseOrderViewModel.PONumber { get => txtPONo.Text; set { txtPONo.Text = value; } }
        /// <summary>
        /// The setter formats with the current culture and the getter parses with it, so the date
        /// round-trips only while that culture stays the same.
        /// </summary>
        DateTime IWorksheetHeaderPurchaseOrderViewModel.DateCreated { get => DateTime.Parse(txtPODate.Text); set { txtPODate.Text = Convert.ToString(value); } }
        string IWorksheetHeaderPurchaseOrderViewModel.To { get => txtTo.Text; set { txtTo.Text = value; } }
        string IWorksheetHeaderPurchaseOrderViewModel.ShipTo { get => txtShipTo.Text; set { txtShipTo.Text = value; } }
        string IWorksheetHeaderPurchaseOrderViewModel.Requisitioner { get => txtRequisitioner.Text; set { txtRequisitioner.Text = value; } }
        /// <summary>
        /// ShipVia maps to the shipping-method code box, not to the hidden txtShipVia editor.
        /// </summary>
        string IWorksheetHeaderPurchaseOrderViewModel.ShipVia { get => txtShipingMethodsCode.Text; set { txtShipingMethodsCode.Text = value; } }
        string IWorksheetHeaderPurchaseOrderViewModel.FOBPoint { get => txtFOBPoint.Text; set { txtFOBPoint.Text = value; } }
        /// <summary>
        /// Terms maps to the payment-term code box, not to the hidden txtTerms editor.
        /// </summary>
        string IWorksheetHeaderPurchaseOrderViewModel.Terms { get => txtPaymentTermsCode.Text; set { txtPaymentTermsCode.Text = value; } }
        /// <summary>
        /// Reads the hidden tax-rate editor, whose value is produced only by the SalesTax setter.
        /// </summary>
        float IWorksheetHeaderPurchaseOrderViewModel.TaxRate { get => Convert.ToSingle(txtTaxRate.Value); set { txtTaxRate.Value = value; } }
        /// <summary>
        /// Setting Charges also refreshes the total. Whichever of SubTotal, SalesTax or Charges is
        /// set last therefore leaves Total consistent with the other two.
        /// </summary>
        decimal IWorksheetHeaderPurchaseOrderViewModel.Charges { get => Convert.ToDecimal(txtCharges.Value); set { txtCharges.Value = value; CalculateTotal(); } }
        string IWorksheetHeaderPurchaseOrderViewModel.Freight { get => txtFreight.Text; set { txtFreight.Text = value; } }
        DateTime IWorksheetHeaderPurchaseOrderViewModel.RequiredDate { get => Convert.ToDateTime(dtRequiredDate.Value); set { dtRequiredDate.Value = value; } }
        /// <summary>
        /// Trimmed on read so spaces around a purchaser code are not saved.
        /// </summary>
        string IWorksheetHeaderPurchaseOrderViewModel.ConfirmingTo { get => txtPurchaserCode.Text.Trim(); set { txtPurchaserCode.Text = value; } }
        string IWorksheetHeaderPurchaseOrderViewModel.Remarks { get => TxtRemarks.Text; set { TxtRemarks.Text = value; } }
        string IWorksheetHeaderPurchaseOrderViewModel.Currency { get => txtCurrency.Text; set { txtCurrency.Text = value; } }
        double IWorksheetHeaderPurchaseOrderViewModel.ExchangeRate { get => Convert.ToDouble(txtExchangeRate.Value); set { txtExchangeRate.Value = value; } }
        decimal IWorksheetHeaderPurchaseOrderViewModel.SubTotal
        {
            // Parsed with the worksheet culture from the controller, matching the currency format
            // shown in the box.
            get => Convert.ToDecimal(txtSubTotal.Value, _controller.CurrentWorksheetCultureInfo);
            set { txtSubTotal.Value = value; CalculateTotal(); }
        }
        /// <summary>
        /// Setting sales tax also derives the hidden tax-rate percentage from the subtotal
        /// currently on screen, so SubTotal has to be set first for the rate to be right.
        /// </summary>
        decimal IWorksheetHeaderPurchaseOrderViewModel.SalesTax
        {
            get => System.Convert.ToDecimal(txtSalesTax.Value, _controller.CurrentWorksheetCultureInfo);
            set
            {
                txtSalesTax.Value = value;
                // A zero tax leaves whatever rate was there before instead of forcing it to zero.
                if (value != decimal.Zero)
                {
                    // Rate = tax / subtotal × 100. Example: tax 8 on subtotal 100 gives 8. With
                    // subtotal 0 the divisor becomes 1, so tax 8 gives 800.
                    txtTaxRate.Value = (value / Convert.ToDecimal(Convert.ToDecimal(txtSubTotal.Value) == decimal.Zero ? 1 : txtSubTotal.Value, _controller.CurrentWorksheetCultureInfo)) * 100;
                }
                CalculateTotal();
            }
        }

        /// <summary>
        /// Computes Total = SubTotal + SalesTax + Charges, read back through the interface getters.
        /// Example: 100 + 8 + 5 = 113. The getters use the controller's culture, so this must not
        /// run before SetContext.
        /// </summary>
        void CalculateTotal()
        {
            // The cast is needed because the money properties are explicit interface members and
            // cannot be reached through this directly.
            var iwhpovm = (IWorksheetHeaderPurchaseOrderViewModel)this;
            txtTotal.Value = (iwhpovm.SubTotal + iwhpovm.SalesTax + iwhpovm.Charges);
        }

        #region UI

        /// <summary>
        /// The form passed to Initialize; it parents message boxes and the wait cursor, and Shown
        /// triggers the header load.
        /// </summary>
        private WorksheetPODetailForm _form;
        private Infragistics.Win.Misc.UltraButton btnCancel;
        private Infragistics.Win.Misc.UltraButton btnOK;
        private Infragistics.Win.Misc.UltraButton btnPrint;
        private Infragistics.Win.Misc.UltraButton btnEmail;
        private UltraButton btnLookup;
        private UltraLabel lblPONumber;
        private UltraLabel lblMasterRef;
        private Infragistics.Win.Misc.UltraLabel lblWroksheetRef;
        private UltraLabel lblStatus;
        private UltraLabel lblInvLoc;
        private UltraLabel lblTitle;
        private UltraLabel lblShipTo;
        private UltraLabel lblTo;
        private UltraLabel lblRequisitioner;
        private UltraLabel lblFOBpoint;
        private UltraLabel lblFreight;
        private UltraLabel lblDaterequired;
        private UltraLabel lblPODate;
        private UltraLabel lblTotal;
        private UltraLabel lblSalesTax;
        private UltraLabel lblSubTotal;
        private UltraLabel lblCurrency;
        private UltraLabel lblExRate;
        private UltraLabel lblTaxRate;
        private UltraLabel lblRemarks;
        private UltraLabel lblPurchaser;
        private UltraLabel lblShipingMethods;
        private UltraLabel lblPaymentTerms;
        private UltraTextEditor txtShipTo;
        private UltraTextEditor txtTo;
        private UltraTextEditor txtPODate;
        private UltraTextEditor txtPurchaserCode;
        private UltraTextEditor txtPurchaserName;
        private UltraTextEditor txtShipingMethodsCode;
        private UltraTextEditor txtShipingMethodsName;
        private UltraTextEditor txtPaymentTermsCode;
        private UltraTextEditor txtPaymentTermsName;
        private ImageList _imageList1;
        private UltraNumericEditor txtTaxRate;
        private UltraNumericEditor txtExchangeRate;
        private UltraTextEditor txtCurrency;
        private UltraTextEditor txtRequisitioner;
        private UltraTextEditor txtFreight;
        private UltraTextEditor txtFOBPoint;
        private UltraTextEditor txtShipVia;
        private UltraTextEditor txtTerms;
        private UltraTextEditor TxtRemarks;
        private UltraNumericEditor txtSubTotal;
        private UltraNumericEditor txtSalesTax;
        private UltraNumericEditor txtCharges;
        private UltraNumericEditor txtTotal;
        private UltraTextEditor txtPONo;
        private UltraTextEditor txtMasterRef;
        private UltraTextEditor txtWkshrRef;
        private UltraTextEditor txtStatus;
        private UltraTextEditor txtInvLocation;
        private UltraTextEditor txtTitle;
        private UltraLabel lblCharges;
        private UltraDateTimeEditor dtRequiredDate;

        /// <summary>
        /// Creates every control, places it on the supplied form and wires its events, in the style
        /// of designer-generated code. Button states read _controller.CurrentWorksheet, so
        /// SetContext must have run. The container takes ownership of the image list so it is
        /// disposed with the form.
        /// </summary>
        public void Initialize(WorksheetPODetailForm form, System.ComponentModel.IContainer container)
        {
            _form = form;
            btnCancel = new Infragistics.Win.Misc.UltraButton();
            btnOK = new Infragistics.Win.Misc.UltraButton();
            btnPrint = new Infragistics.Win.Misc.UltraButton();
            btnEmail = new UltraButton();
            btnLookup = new UltraButton();
            lblPONumber = new UltraLabel();
            lblMasterRef = new UltraLabel();
            lblWroksheetRef = new Infragistics.Win.Misc.UltraLabel();
            lblStatus = new UltraLabel();
            lblInvLoc = new UltraLabel();
            lblTitle = new UltraLabel();
            lblShipTo = new UltraLabel();
            lblTo = new UltraLabel();
            lblRequisitioner = new UltraLabel();
            lblFOBpoint = new UltraLabel();
            lblFreight = new UltraLabel();
            lblDaterequired = new UltraLabel();
            lblPODate = new UltraLabel();
            lblTotal = new UltraLabel();
            lblSalesTax = new UltraLabel();
            lblSubTotal = new UltraLabel();
            lblCurrency = new UltraLabel();
            lblExRate = new UltraLabel();
            lblTaxRate = new UltraLabel();
            lblRemarks = new UltraLabel();
            lblPurchaser = new UltraLabel();
            lblShipingMethods = new UltraLabel();
            lblPaymentTerms = new UltraLabel();
            txtShipTo = new UltraTextEditor();
            txtTo = new UltraTextEditor();
            txtPODate = new UltraTextEditor();
            _imageList1 = new ImageList(container);
            txtPurchaserCode = new UltraTextEditor();
            txtPurchaserName = new UltraTextEditor();
            txtShipingMethodsCode = new UltraTextEditor();
            txtShipingMethodsName = new UltraTextEditor();
            txtPaymentTermsCode = new UltraTextEditor();
            txtPaymentTermsName = new UltraTextEditor();
            txtTaxRate = new UltraNumericEditor();
            txtExchangeRate = new UltraNumericEditor();
            txtCurrency = new UltraTextEditor();
            txtRequisitioner = new UltraTextEditor();
            txtFreight = new UltraTextEditor();
            txtFOBPoint = new UltraTextEditor();
            txtShipVia = new UltraTextEditor();
            txtTerms = new UltraTextEditor();
            TxtRemarks = new UltraTextEditor();
            txtSubTotal = new UltraNumericEditor();
            txtSalesTax = new UltraNumericEditor();
            txtCharges = new UltraNumericEditor();
            txtTotal = new UltraNumericEditor();
            txtPONo = new UltraTextEditor();
            txtMasterRef = new UltraTextEditor();
            txtWkshrRef = new UltraTextEditor();
            txtStatus = new UltraTextEditor();
            txtInvLocation = new UltraTextEditor();
            txtTitle = new UltraTextEditor();
            lblCharges = new UltraLabel();
            dtRequiredDate = new UltraDateTimeEditor();
            ((System.ComponentModel.ISupportInitialize)(txtShipTo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(txtTo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(txtPODate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(txtPurchaserCode)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(txtPurchaserName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(txtShipingMethodsCode)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(txtShipingMethodsName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(txtPaymentTermsCode)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(txtPaymentTermsName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(txtTaxRate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(txtExchangeRate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(txtCurrency)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(txtRequisitioner)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(txtFreight)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(txtFOBPoint)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(txtShipVia)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(txtTerms)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(TxtRemarks)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(txtSubTotal)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(txtSalesTax)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(txtCharges)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(txtTotal)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(txtPONo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(txtMasterRef)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(txtWkshrRef)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(txtStatus)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(txtInvLocation)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(txtTitle)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dtRequiredDate)).BeginInit();
            // Layout is suspended while the controls are configured and added, then resumed at the
            // end so it is performed once.
            _form.SuspendLayout();
            // 
            // btnCancel
            // 
            btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            // Cancel closes the dialog through its DialogResult; its click handler also writes
            // cached values back into the edited controls.
            btnCancel.Location = new System.Drawing.Point(674, 365);
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new System.Drawing.Size(75, 23);
            btnCancel.TabIndex = 0;
            btnCancel.Text = AppResource.CMD_CANCEL;
            btnCancel.Click += new System.EventHandler(BtnCancel_Click);
            // 
            // btnOK
            // 
            btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            btnOK.Location = new System.Drawing.Point(593, 365);
            btnOK.Name = "btnOK";
            btnOK.Size = new System.Drawing.Size(75, 23);
            btnOK.TabIndex = 0;
            btnOK.Text = AppResource.BTN_OK;
            // OK closes the dialog through its DialogResult; its click handler commits the
            // supplier and currency and saves the header.
            btnOK.Click += new System.EventHandler(BtnOK_Click);
            // OK is enabled only while the worksheet status is Open, so a closed worksheet's
            // header cannot be saved from this dialog.
            btnOK.Enabled = _controller.CurrentWorksheet.Status == (int)WorksheetStatus.Open;
            // 
            // btnLookup
            // 
            btnLookup.Location = new System.Drawing.Point(300, 185);
            btnLookup.Name = "btnLookup";
            btnLookup.Size = new System.Drawing.Size(75, 23);
            btnLookup.TabIndex = 0;
            btnLookup.Text = "Lookup";
            btnLookup.Click += new System.EventHandler(BtnLookup_Click);
            // Supplier lookup needs both a purchase-order worksheet and an Open status.
            btnLookup.Enabled = (_controller.CurrentWorksheet.Style == (short)WorksheetStyle.PurchaseOrder) && (_controller.CurrentWorksheet.Status == (int)WorksheetStatus.Open);


            // 
            // btnPrint
            // 
            btnPrint.Location = new System.Drawing.Point(10, 365);
            btnPrint.Name = "btnPrint";
            btnPrint.Size = new System.Drawing.Size(75, 23);
            btnPrint.TabIndex = 0;
            btnPrint.Text = AppResource.ATN_Print;
            // Print works regardless of worksheet status, since it only previews the controller's
            // current data.
            btnPrint.Click += new System.EventHandler(BtnPrint_Click);
            // 
            // btnEmail
            // 
            btnEmail.Location = new System.Drawing.Point(90, 365);
            btnEmail.Name = "btnEmail";
            btnEmail.Size = new System.Drawing.Size(75, 23);
            btnEmail.TabIndex = 0;
            btnEmail.Text = AppResource.LBL_EMAIL;
            // Email is likewise available in every status.
            btnEmail.Click += new System.EventHandler(BtnEmail_Click);
            // 
            // lblPONumber
            // 
            lblPONumber.AutoSize = true;
            lblPONumber.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            lblPONumber.Location = new System.Drawing.Point(12, 14);
            lblPONumber.Name = "lblPONumber";
            lblPONumber.Size = new System.Drawing.Size(67, 14);
            lblPONumber.TabIndex = 1;
            lblPONumber.Text = "PO Number:";
            // 
            // lblMasterRef
            // 
            lblMasterRef.AutoSize = true;
            lblMasterRef.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            lblMasterRef.Location = new System.Drawing.Point(104, 14);
            lblMasterRef.Name = "lblMasterRef";
            lblMasterRef.Size = new System.Drawing.Size(52, 14);
            lblMasterRef.TabIndex = 1;
            // This caption is replaced by the MasterPOId setter once the header loads.
            lblMasterRef.Text = "Mater ref:";
            // 
            // lblWroksheetRef
            // 
            lblWroksheetRef.AutoSize = true;
            lblWroksheetRef.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            lblWroksheetRef.Location = new System.Drawing.Point(205, 14);
            lblWroksheetRef.Name = "lblWroksheetRef";
            lblWroksheetRef.Size = new System.Drawing.Size(78, 14);
            lblWroksheetRef.TabIndex = 1;
            lblWroksheetRef.Text = "Worksheet ref:";
            // 
            // lblStatus
            // 
            lblStatus.AutoSize = true;
            lblStatus.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            lblStatus.Location = new System.Drawing.Point(299, 14);
            lblStatus.Name = "lblStatus";
            lblStatus.Size = new System.Drawing.Size(39, 14);
            lblStatus.TabIndex = 1;
            lblStatus.Text = "Status:";
            // 
            // lblInvLoc
            // 
            lblInvLoc.AutoSize = true;
            lblInvLoc.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            lblInvLoc.Location = new System.Drawing.Point(384, 14);
            lblInvLoc.Name = "lblInvLoc";
            lblInvLoc.Size = new System.Drawing.Size(100, 14);
            lblInvLoc.TabIndex = 1;
            lblInvLoc.Text = "Inventory Location:";
            // 
            // lblTitle
            // 
            lblTitle.AutoSize = true;
            lblTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            lblTitle.Location = new System.Drawing.Point(500, 14);
            lblTitle.Name = "lblTitle";
            lblTitle.Size = new System.Drawing.Size(29, 14);
            lblTitle.TabIndex = 1;
            lblTitle.Text = "Title:";
            // 
            // lblShipTo
            // 
            lblShipTo.AutoSize = true;
            lblShipTo.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            lblShipTo.Location = new System.Drawing.Point(381, 62);
            lblShipTo.Name = "lblShipTo";
            lblShipTo.Size = new System.Drawing.Size(43, 14);
            lblShipTo.TabIndex = 1;
            lblShipTo.Text = "Ship to:";
            // 
            // lblTo
            // 
            lblTo.AutoSize = true;
            lblTo.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            lblTo.Location = new System.Drawing.Point(11, 61);
            lblTo.Name = "lblTo";
            lblTo.Size = new System.Drawing.Size(21, 14);
            lblTo.TabIndex = 1;
            lblTo.Text = "To:";
            // 
            // lblRequisitioner
            // 
            lblRequisitioner.AutoSize = true;
            lblRequisitioner.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            lblRequisitioner.Location = new System.Drawing.Point(10, 221);
            lblRequisitioner.Name = "lblRequisitioner";
            lblRequisitioner.Size = new System.Drawing.Size(74, 14);
            lblRequisitioner.TabIndex = 1;
            lblRequisitioner.Text = "Requisitioner:";
            // 
            // lblFOBpoint
            // 
            lblFOBpoint.AutoSize = true;
            lblFOBpoint.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            lblFOBpoint.Location = new System.Drawing.Point(384, 220);
            lblFOBpoint.Name = "lblFOBpoint";
            lblFOBpoint.Size = new System.Drawing.Size(58, 14);
            lblFOBpoint.TabIndex = 1;
            lblFOBpoint.Text = "FOB point:";
            // 
            // lblFreight
            // 
            lblFreight.AutoSize = true;
            lblFreight.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            lblFreight.Location = new System.Drawing.Point(194, 220);
            lblFreight.Name = "lblFreight";
            lblFreight.Size = new System.Drawing.Size(43, 14);
            lblFreight.TabIndex = 2;
            lblFreight.Text = "Freight:";
            // 
            // lblDaterequired
            // 
            lblDaterequired.AutoSize = true;
            lblDaterequired.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            lblDaterequired.Location = new System.Drawing.Point(566, 222);
            lblDaterequired.Name = "lblDaterequired";
            lblDaterequired.Size = new System.Drawing.Size(76, 14);
            lblDaterequired.TabIndex = 1;
            lblDaterequired.Text = "Date required:";
            // 
            // lblPODate
            // 
            lblPODate.AutoSize = true;
            lblPODate.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            lblPODate.Location = new System.Drawing.Point(658, 221);
            lblPODate.Name = "lblPODate";
            lblPODate.Size = new System.Drawing.Size(51, 14);
            lblPODate.TabIndex = 1;
            lblPODate.Text = "PO Date:";
            // 
            // lblTotal
            // 
            lblTotal.AutoSize = true;
            lblTotal.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            lblTotal.Location = new System.Drawing.Point(663, 317);
            lblTotal.Name = "lblTotal";
            lblTotal.Size = new System.Drawing.Size(33, 14);
            lblTotal.TabIndex = 1;
            lblTotal.Text = "Total:";
            // 
            // lblSalesTax
            // 
            lblSalesTax.AutoSize = true;
            lblSalesTax.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            lblSalesTax.Location = new System.Drawing.Point(376, 317);
            lblSalesTax.Name = "lblSalesTax";
            lblSalesTax.Size = new System.Drawing.Size(54, 14);
            lblSalesTax.TabIndex = 1;
            lblSalesTax.Text = "Sales tax:";
            // 
            // lblSubTotal
            // 
            lblSubTotal.AutoSize = true;
            lblSubTotal.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            lblSubTotal.Location = new System.Drawing.Point(289, 317);
            lblSubTotal.Name = "lblSubTotal";
            lblSubTotal.Size = new System.Drawing.Size(49, 14);
            lblSubTotal.TabIndex = 1;
            lblSubTotal.Text = "Subtotal:";
            // 
            // lblCurrency
            // 
            lblCurrency.AutoSize = true;
            lblCurrency.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            lblCurrency.Location = new System.Drawing.Point(9, 317);
            lblCurrency.Name = "lblCurrency";
            lblCurrency.Size = new System.Drawing.Size(53, 14);
            lblCurrency.TabIndex = 1;
            lblCurrency.Text = "Currency:";
            // 
            // lblExRate
            // 
            lblExRate.AutoSize = true;
            lblExRate.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            lblExRate.Location = new System.Drawing.Point(194, 317);
            lblExRate.Name = "lblExRate";
            lblExRate.Size = new System.Drawing.Size(85, 14);
            lblExRate.TabIndex = 1;
            lblExRate.Text = "Exchange Rate:";
            // 
            // lblTaxRate
            // 
            lblTaxRate.AutoSize = true;
            lblTaxRate.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            lblTaxRate.Location = new System.Drawing.Point(194, 317);
            lblTaxRate.Name = "lblTaxRate";
            lblTaxRate.Size = new System.Drawing.Size(62, 14);
            lblTaxRate.TabIndex = 1;
            lblTaxRate.Text = "Tax rate %:";
            // Shares the exchange-rate label's position and stays hidden, like the tax-rate editor
            // it labels.
            lblTaxRate.Visible = false;
            // 
            // lblRemarks
            // 
            lblRemarks.AutoSize = true;
            lblRemarks.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            lblRemarks.Location = new System.Drawing.Point(10, 269);
            lblRemarks.Name = "lblRemarks";
            lblRemarks.Size = new System.Drawing.Size(53, 14);
            lblRemarks.TabIndex = 1;
            lblRemarks.Text = "Remarks:";
            // 
            // lblPurchaser
            // 
            lblPurchaser.AutoSize = true;
            lblPurchaser.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            lblPurchaser.Location = new System.Drawing.Point(102, 221);
            lblPurchaser.Name = "lblPurchaser";
            lblPurchaser.Size = new System.Drawing.Size(53, 14);
            lblPurchaser.TabIndex = 1;
            lblPurchaser.Text = "Purchaser:";
            // 
            // lblShipingMethods
            // 
            lblShipingMethods.AutoSize = true;
            lblShipingMethods.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            lblShipingMethods.Location = new System.Drawing.Point(286, 221);
            lblShipingMethods.Name = "lblShipingMethods";
            lblShipingMethods.Size = new System.Drawing.Size(53, 14);
            lblShipingMethods.TabIndex = 1;
            lblShipingMethods.Text = "Shipping Methods";
            // 
            // lblPaymentTerms
            // 
            lblPaymentTerms.AutoSize = true;
            lblPaymentTerms.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            lblPaymentTerms.Location = new System.Drawing.Point(476, 221);
            lblPaymentTerms.Name = "lblPaymentTerms";
            lblPaymentTerms.Size = new System.Drawing.Size(53, 14);
            lblPaymentTerms.TabIndex = 1;
            lblPaymentTerms.Text = "Payment Terms:";
            // 
            // txtShipTo
            // 
            txtShipTo.Location = new System.Drawing.Point(383, 78);
            // Multiline, so the supplier address built by Lookup keeps its line breaks.
            txtShipTo.Multiline = true;
            txtShipTo.Name = "txtShipTo";
            txtShipTo.Size = new System.Drawing.Size(363, 101);
            txtShipTo.TabIndex = 7;
            txtShipTo.MaxLength = 255;
            // 
            // txtTo
            // 
            txtTo.Location = new System.Drawing.Point(12, 78);
            txtTo.Multiline = true;
            txtTo.Name = "txtTo";
            txtTo.Size = new System.Drawing.Size(362, 101);
            txtTo.TabIndex = 6;
            txtTo.MaxLength = 255;
            // Validated fires after the To box loses focus with accepted input. Emptying it on a
            // purchase order drops the pending supplier (see TxtTo_Validated).
            txtTo.Validated += new System.EventHandler(TxtTo_Validated);
            // 
            // txtPODate
            // 
            txtPODate.Location = new System.Drawing.Point(660, 238);
            txtPODate.Name = "txtPODate";
            // Read-only; the PO date comes only from the controller through DateCreated.
            txtPODate.ReadOnly = true;
            txtPODate.Size = new System.Drawing.Size(88, 21);
            txtPODate.TabIndex = 15;
            // 
            // _imageList1
            // 
            _imageList1.ImageStream = ((ImageListStreamer)(Resources.imageList1_ImageStream));
            _imageList1.TransparentColor = System.Drawing.Color.Transparent;
            _imageList1.Images.SetKeyName(0, "lookup.ico");
            _imageList1.Images.SetKeyName(1, "Delete.BMP");
            //
            //Purchaser
            //
            var appearance = new Infragistics.Win.Appearance();
            var editorButton1 = new EditorButton();
            appearance.Image = "lookup.ico";
            editorButton1.Appearance = appearance;
            // The button Key is what EditorButtonClick switches on, so it must match a case label
            // there.
            editorButton1.Key = "Purchaser";
            txtPurchaserCode.ButtonsRight.Add(editorButton1);
            txtPurchaserCode.ImageList = _imageList1;
            txtPurchaserCode.Location = new System.Drawing.Point(104, 238);
            txtPurchaserCode.MaxLength = 20;
            txtPurchaserCode.Name = "txtPurchaserCode";
            txtPurchaserCode.Size = new System.Drawing.Size(87, 21);
            txtPurchaserCode.TabIndex = 0;
            // All three code boxes share EditorButtonClick, which tells them apart by button key.
            txtPurchaserCode.EditorButtonClick += EditorButtonClick;
            // Once focus leaves the box, a typed code is checked against the controller.
            txtPurchaserCode.Validating += new CancelEventHandler(txtPurchaserCode_Validating);
            // 
            // txtPurchaserName
            // 
            txtPurchaserName.Location = new System.Drawing.Point(120, 286);
            txtPurchaserName.Name = "txtPurchaserName";
            txtPurchaserName.Size = new System.Drawing.Size(253, 21);
            txtPurchaserName.TabIndex = 19;
            txtPurchaserName.MaxLength = 30;
            // Hidden; it only receives the purchaser name from the lookup dialog and is never read
            // by the view model.
            txtPurchaserName.Visible = false;
            // 
            // txtShippingMethodsCode
            // 
            //
            //Shipping Method
            //
            var appearance2 = new Infragistics.Win.Appearance();
            var editorButton2 = new EditorButton();
            appearance2.Image = "lookup.ico";
            editorButton2.Appearance = appearance2;
            // Matches the "ShippingMethods" case in EditorButtonClick.
            editorButton2.Key = "ShippingMethods";
            txtShipingMethodsCode.ButtonsRight.Add(editorButton2);
            txtShipingMethodsCode.ImageList = _imageList1;
            txtShipingMethodsCode.Location = new System.Drawing.Point(286, 238);
            txtShipingMethodsCode.MaxLength = 20;
            txtShipingMethodsCode.Name = "txtShippingMethodsCode";
            txtShipingMethodsCode.Size = new System.Drawing.Size(95, 21);
            txtShipingMethodsCode.TabIndex = 0;
            txtShipingMethodsCode.EditorButtonClick += EditorButtonClick;
            // Checks typed shipping-method codes once the box loses focus.
            txtShipingMethodsCode.Validating += new CancelEventHandler(txtShippingMethodsCode_Validating);
            // 
            // txtShippingMethodsName
            // 
            txtShipingMethodsName.Location = new System.Drawing.Point(498, 286);
            txtShipingMethodsName.Name = "txtShippingMethodsName";
            txtShipingMethodsName.Size = new System.Drawing.Size(250, 21);
            txtShipingMethodsName.TabIndex = 19;
            txtShipingMethodsName.MaxLength = 30;
            // Hidden; receives the shipping-method name from the lookups only.
            txtShipingMethodsName.Visible = false;
            // 
            // txtPaymentTermsCode
           //
           //Payment
            //
            var appearance3 = new Infragistics.Win.Appearance();
            var editorButton3 = new EditorButton();
            appearance3.Image = "lookup.ico";
            editorButton3.Appearance = appearance3;
            // Matches the "PaymentTerms" case in EditorButtonClick.
            editorButton3.Key = "PaymentTerms";
            txtPaymentTermsCode.ButtonsRight.Add(editorButton3);
            txtPaymentTermsCode.ImageList = _imageList1;
            txtPaymentTermsCode.Location = new System.Drawing.Point(476, 238);
            txtPaymentTermsCode.MaxLength = 20;
            txtPaymentTermsCode.Name = "txtPaymentTermsCode";
            txtPaymentTermsCode.Size = new System.Drawing.Size(88, 21);
            txtPaymentTermsCode.TabIndex = 0;
            txtPaymentTermsCode.EditorButtonClick += EditorButtonClick;
            // Checks typed payment-term codes, but only under the supplier condition in
            // txtPaymentTermsCode_Validating.
            txtPaymentTermsCode.Validating += new CancelEventHandler(txtPaymentTermsCode_Validating);
            // 
            // txtPaymentTermsName
            // 
            txtPaymentTermsName.Location = new System.Drawing.Point(120, 335);
            txtPaymentTermsName.Name = "txtPaymentTermsName";
            txtPaymentTermsName.Size = new System.Drawing.Size(253, 21);
            txtPaymentTermsName.TabIndex = 19;
            txtPaymentTermsName.MaxLength = 30;
            txtPaymentTermsName.Visible = false;
            // 
            // txtTaxRate
            // 
            txtTaxRate.Location = new System.Drawing.Point(288, 431);
            txtTaxRate.Name = "txtTaxRate";
            txtTaxRate.ReadOnly = true;
            txtTaxRate.Size = new System.Drawing.Size(85, 21);
            txtTaxRate.TabIndex = 18;
            txtTaxRate.NumericType = NumericType.Double;
            // Read-only and hidden, with a double numeric type so the float TaxRate property can
            // convert it.
            txtTaxRate.Visible = false;
            // 
            // txtExchangeRate
            // 
            txtExchangeRate.Location = new System.Drawing.Point(196, 335);
            txtExchangeRate.Name = "txtExchangeRate";
            txtExchangeRate.ReadOnly = true;
            txtExchangeRate.Size = new System.Drawing.Size(87, 21);
            txtExchangeRate.TabIndex = 17;
            // Read-only; RefreshData sets both its value and its format provider from the pending
            // currency.
            txtExchangeRate.NumericType = NumericType.Decimal;
            // 
            // txtCurrency
            // 
            txtCurrency.Location = new System.Drawing.Point(11, 335);
            txtCurrency.Name = "txtCurrency";
            // Shows "Local" or the currency description chosen in RefreshData.
            txtCurrency.ReadOnly = true;
            txtCurrency.Size = new System.Drawing.Size(179, 21);
            txtCurrency.TabIndex = 16;
            // 
            // txtRequisitioner
            // 
            txtRequisitioner.Location = new System.Drawing.Point(12, 238);
            txtRequisitioner.Name = "txtRequisitioner";
            txtRequisitioner.Size = new System.Drawing.Size(88, 21);
            txtRequisitioner.TabIndex = 8;
            txtRequisitioner.MaxLength = 20;
            // Edits to this box are recorded in _editCache so Cancel can restore them.
            txtRequisitioner.ValueChanged += new EventHandler(fieldValueChanged);
            // 
            // txtFreight
            // 
            txtFreight.Location = new System.Drawing.Point(195, 238);
            txtFreight.Name = "txtFreight";
            txtFreight.Size = new System.Drawing.Size(87, 21);
            txtFreight.TabIndex = 10;
            txtFreight.MaxLength = 20;
            txtFreight.ValueChanged += new EventHandler(fieldValueChanged);
            // 
            // txtFOBPoint
            // 
            txtFOBPoint.Location = new System.Drawing.Point(384, 238);
            txtFOBPoint.Name = "txtFOBPoint";
            txtFOBPoint.Size = new System.Drawing.Size(88, 21);
            txtFOBPoint.TabIndex = 12;
            txtFOBPoint.MaxLength = 20;
            txtFOBPoint.ValueChanged += new EventHandler(fieldValueChanged);
            // 
            // txtShipVia
            // 
            txtShipVia.Location = new System.Drawing.Point(288, 238);
            txtShipVia.Name = "txtShipVia";
            txtShipVia.Size = new System.Drawing.Size(85, 21);
            txtShipVia.TabIndex = 11;
            txtShipVia.MaxLength = 20;
            txtShipVia.ValueChanged += new EventHandler(fieldValueChanged);
            // Hidden; the ShipVia property uses the shipping-method code box instead, though edits
            // here would still be cached.
            txtShipVia.Visible = false;
            // 
            // txtTerms
            // 
            txtTerms.Location = new System.Drawing.Point(476, 238);
            txtTerms.Name = "txtTerms";
            txtTerms.Size = new System.Drawing.Size(85, 21);
            txtTerms.TabIndex = 13;
            txtTerms.MaxLength = 20;
            txtTerms.ValueChanged += new EventHandler(fieldValueChanged);
            // Hidden; the Terms property uses the payment-term code box instead.
            txtTerms.Visible = false;
            // 
            // TxtRemarks
            // 
            TxtRemarks.Location = new System.Drawing.Point(10, 287);
            TxtRemarks.Name = "TxtRemarks";
            TxtRemarks.Size = new System.Drawing.Size(738, 21);
            TxtRemarks.TabIndex = 19;
            // Remarks are limited to 30 characters even though the box spans the form's width.
            TxtRemarks.MaxLength = 30;
            TxtRemarks.ValueChanged += new EventHandler(fieldValueChanged);
            // 
            // txtSubTotal
            // 
            txtSubTotal.Location = new System.Drawing.Point(289, 335);
            txtSubTotal.Name = "txtSubTotal";
            txtSubTotal.ReadOnly = true;
            txtSubTotal.Size = new System.Drawing.Size(84, 21);
            txtSubTotal.TabIndex = 20;
            // Format "c" shows the amount as currency; the getter parses it with the worksheet
            // culture.
            txtSubTotal.FormatString = "c";
            txtSubTotal.NumericType = NumericType.Decimal;
            // 
            // txtSalesTax
            // 
            txtSalesTax.Location = new System.Drawing.Point(377, 335);
            txtSalesTax.Name = "txtSalesTax";
            txtSalesTax.ReadOnly = true;
            txtSalesTax.Size = new System.Drawing.Size(83, 21);
            txtSalesTax.TabIndex = 21;
            txtSalesTax.FormatString = "c";
            txtSalesTax.NumericType = NumericType.Decimal;
            // 
            // txtCharges
            // 
            txtCharges.Location = new System.Drawing.Point(465, 335);
            txtCharges.Name = "txtCharges";
            txtCharges.NumericType = NumericType.Decimal;
            txtCharges.ReadOnly = true;
            txtCharges.Size = new System.Drawing.Size(86, 21);
            txtCharges.TabIndex = 22;
            txtCharges.FormatString = "c";
            // Charges is read-only, so this handler runs on programmatic sets; its numeric branch
            // in fieldValueChanged also recomputes the total.
            txtCharges.ValueChanged += new EventHandler(fieldValueChanged);
            // 
            // txtTotal
            // 
            txtTotal.Location = new System.Drawing.Point(664, 335);
            txtTotal.Name = "txtTotal";
            txtTotal.ReadOnly = true;
            txtTotal.Size = new System.Drawing.Size(83, 21);
            txtTotal.TabIndex = 4;
            txtTotal.FormatString = "c";
            // Total is read-only and is written only by CalculateTotal.
            txtTotal.NumericType = NumericType.Decimal;
            // 
            // txtPONo
            // 
            txtPONo.Location = new System.Drawing.Point(12, 30);
            txtPONo.Name = "txtPONo";
            txtPONo.ReadOnly = true;
            txtPONo.Size = new System.Drawing.Size(88, 21);
            txtPONo.TabIndex = 0;
            // 
            // txtMasterRef
            // 
            txtMasterRef.Location = new System.Drawing.Point(104, 30);
            txtMasterRef.Name = "txtMasterRef";
            txtMasterRef.Size = new System.Drawing.Size(97, 21);
            txtMasterRef.TabIndex = 1;

            // Filled only through the MasterPOId setter.
            txtMasterRef.ReadOnly = true;
            // 
            // txtWkshrRef
            // 
            txtWkshrRef.Location = new System.Drawing.Point(205, 30);
            txtWkshrRef.Name = "txtWkshrRef";
            // Filled only through the WorksheetID setter and parsed back by its getter.
            txtWkshrRef.ReadOnly = true;
            txtWkshrRef.Size = new System.Drawing.Size(90, 21);
            txtWkshrRef.TabIndex = 2;
            // 
            // txtStatus
            // 
            txtStatus.Location = new System.Drawing.Point(300, 30);
            txtStatus.Name = "txtStatus";
            txtStatus.ReadOnly = true;
            txtStatus.Size = new System.Drawing.Size(73, 21);
            txtStatus.TabIndex = 3;
            // 
            // txtInvLocation
            // 
            txtInvLocation.Location = new System.Drawing.Point(383, 30);
            txtInvLocation.Name = "txtInvLocation";
            txtInvLocation.ReadOnly = true;
            txtInvLocation.Size = new System.Drawing.Size(108, 21);
            txtInvLocation.TabIndex = 4;
            // 
            // txtTitle
            // 
            txtTitle.Location = new System.Drawing.Point(500, 30);
            txtTitle.Name = "txtTitle";
            txtTitle.ReadOnly = true;
            txtTitle.Size = new System.Drawing.Size(249, 21);
            txtTitle.TabIndex = 5;
            // 
            // lblCharges
            // 
            lblCharges.AutoSize = true;
            lblCharges.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            lblCharges.Location = new System.Drawing.Point(465, 317);
            lblCharges.Name = "lblCharges";
            lblCharges.Size = new System.Drawing.Size(72, 14);
            lblCharges.TabIndex = 1;
            lblCharges.Text = "Charges:";
            // 
            // dtRequiredDate
            // 
            dtRequiredDate.Location = new System.Drawing.Point(567, 238);
            dtRequiredDate.Name = "dtRequiredDate";
            dtRequiredDate.Size = new System.Drawing.Size(87, 21);
            dtRequiredDate.TabIndex = 14;
            // Date changes are recorded in _editCache for Cancel.
            dtRequiredDate.ValueChanged += new EventHandler(fieldValueChanged);
            // 
            // frmPODetails
            // 
            _form.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            _form.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            _form.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            _form.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            // Fixed dialog size; the controls use absolute positions within it.
            _form.ClientSize = new System.Drawing.Size(755, 400);
            _form.Controls.Add(dtRequiredDate);
            _form.Controls.Add(txtTotal);
            _form.Controls.Add(txtCharges);
            _form.Controls.Add(txtSalesTax);
            _form.Controls.Add(txtSubTotal);
            _form.Controls.Add(TxtRemarks);
            _form.Controls.Add(txtTerms);
            _form.Controls.Add(txtShipVia);
            _form.Controls.Add(txtFOBPoint);
            _form.Controls.Add(txtFreight);
            _form.Controls.Add(txtTitle);
            _form.Controls.Add(txtInvLocation);
            _form.Controls.Add(txtStatus);
            _form.Controls.Add(txtWkshrRef);
            _form.Controls.Add(txtMasterRef);
            _form.Controls.Add(txtPONo);
            _form.Controls.Add(txtRequisitioner);
            _form.Controls.Add(txtCurrency);
            _form.Controls.Add(txtExchangeRate);
            _form.Controls.Add(txtTaxRate);
            _form.Controls.Add(txtPODate);
            _form.Controls.Add(txtPurchaserCode);
            _form.Controls.Add(txtPurchaserName);
            _form.Controls.Add(txtShipingMethodsCode);
            _form.Controls.Add(txtShipingMethodsName);
            _form.Controls.Add(txtPaymentTermsCode);
            _form.Controls.Add(txtPaymentTermsName);
            _form.Controls.Add(txtTo);
            _form.Controls.Add(txtShipTo);
            _form.Controls.Add(lblFreight);
            _form.Controls.Add(lblRemarks);
            _form.Controls.Add(lblPurchaser);
            _form.Controls.Add(lblShipingMethods);
            _form.Controls.Add(lblPaymentTerms);
            _form.Controls.Add(lblTaxRate);
            _form.Controls.Add(lblExRate);
            _form.Controls.Add(lblCurrency);
            _form.Controls.Add(lblSubTotal);
            _form.Controls.Add(lblSalesTax);
            _form.Controls.Add(lblCharges);
            _form.Controls.Add(lblTotal);
            _form.Controls.Add(lblPODate);
            _form.Controls.Add(lblDaterequired);
            _form.Controls.Add(lblFOBpoint);
            _form.Controls.Add(lblRequisitioner);
            _form.Controls.Add(lblTo);
            _form.Controls.Add(lblShipTo);
            _form.Controls.Add(lblTitle);
            _form.Controls.Add(lblInvLoc);
            _form.Controls.Add(lblStatus);
            _form.Controls.Add(lblWroksheetRef);
            _form.Controls.Add(lblMasterRef);
            _form.Controls.Add(lblPONumber);
            _form.Controls.Add(btnOK);
            _form.Controls.Add(btnPrint);
            _form.Controls.Add(btnEmail);
            _form.Controls.Add(btnLookup);
            _form.Controls.Add(btnCancel);
            _form.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            _form.MaximizeBox = false;
            _form.MinimizeBox = false;
            _form.Name = "frmPODetails";
            _form.ShowIcon = false;
            _form.Text = "Purchase order details";
            // The header load waits for Shown, so the dialog is already on screen when the
            // controller fills it.
            _form.Shown += _form_ShownAsync;
            ((System.ComponentModel.ISupportInitialize)(txtShipTo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(txtTo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(txtPODate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(txtPurchaserCode)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(txtPurchaserName)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(txtShipingMethodsCode)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(txtShipingMethodsName)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(txtPaymentTermsCode)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(txtPaymentTermsName)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(txtTaxRate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(txtExchangeRate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(txtCurrency)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(txtRequisitioner)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(txtFreight)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(txtFOBPoint)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(txtShipVia)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(txtTerms)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(TxtRemarks)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(txtSubTotal)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(txtSalesTax)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(txtCharges)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(txtTotal)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(txtPONo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(txtMasterRef)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(txtWkshrRef)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(txtStatus)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(txtInvLocation)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(txtTitle)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dtRequiredDate)).EndInit();
            _form.ResumeLayout(false);
            // ResumeLayout(false) skips an immediate layout, and PerformLayout then lays out the
            // form once with every control in place.
            _form.PerformLayout();

        }
        #endregion UI

        /// <summary>
        /// On a purchase-order worksheet an empty To box means no supplier. The pending supplier
        /// and currency are cleared, and RefreshData then shows "Local" at rate 1. For other
        /// worksheet styles the box is free text and nothing changes.
        /// </summary>
        private void TxtTo_Validated(object sender, EventArgs e)
        {
            if (_controller.CurrentWorksheet.Style == Convert.ToInt16(WorksheetStyle.PurchaseOrder) && string.IsNullOrEmpty(txtTo.Text))
            {
                _supplier = null;
                _currencyModel = null;
                RefreshData();
            }
        }
        /// <summary>
        /// Lets the user pick a supplier and rewrites the To address from it. When the supplier's
        /// currency differs from the worksheet's current currency, it asks whether the PO should
        /// switch to it. Nothing reaches the controller here; BtnOK_Click commits _supplier and
        /// _currencyModel.
        /// </summary>
        private async void BtnLookup_Click(object sender, EventArgs e)
        {
            LookupManager manager = new LookupManager();
            var supplier = manager.ViewLookupDialog<SupplierModel>(DataSourceKind.Suppliers);
            // A null result means the dialog was dismissed, and the pending state stays as it was.
            if (supplier == null) return; //user canceled

            // Stored before the currency fetch, so an exception there still leaves the new
            // supplier pending.
            _supplier = supplier;

            // The name shown in the prompt. A CurrencyID of 0 or less keeps "Local" and leaves
            // _currencyModel as it was.
            string lblText = "Local";
            if (supplier.CurrencyID > 0)
            { _currencyModel = await _controller.GetSupplierCurrencyAsync(supplier); lblText = _currencyModel.Description; }
            //Re-Populate PO header
            txtTo.Text = supplier.SupplierName.ToTextWithNewLineBreak()
                 + supplier.Address1.ToTextWithNewLineBreak()
                 + supplier.Address2.ToTextWithNewLineBreak()
                 + (!string.IsNullOrEmpty(supplier.City) ? supplier.City + ", " : string.Empty) + supplier.State + " "
                 + supplier.Country + " " + supplier.Zip + Environment.NewLine + Environment.NewLine
                 + "Phone: " + supplier.PhoneNumber.ToTextWithNewLineBreak()
                 + "Fax:  " + supplier.FaxNumber.ToTextWithNewLineBreak()
                 + "Contact: " + supplier.ContactName;

            // When the IDs match, there is no prompt and _updatePrices keeps its earlier value.
            // Example: current currency 1 and supplier currency 3 prompts the user, and answering
            // No leaves currency 1 in place on OK.
            if (_controller.CurrentCurrency.ID != supplier.CurrencyID)
                _updatePrices = MessageBox.Show(
               _form,
               CentralResource.WKSH_SUPP_CURRENCY_IS_DIFF_CONFIRM_CHANGE_PO_TO_USE_NEW_CURR_EXCHANGE_RATE.Args(lblText),
               CentralResource.LBL_CENTRAL_OPR_MANAGER,
               MessageBoxButtons.YesNo) == DialogResult.Yes;

            // Only an accepted switch refreshes the currency and rate boxes. RefreshData fetches
            // the currency again from _supplier.
            if (_updatePrices)
                RefreshData();

        }
        /// <summary>
        /// Sends the order through the report view manager under a wait cursor, using the
        /// controller's style, stores, header, first contents table and optional charges table.
        /// Success is confirmed in a message box, and any failure is shown through
        /// Dialog.HandleError.
        /// </summary>
        private async void BtnEmail_Click(object sender, EventArgs e)
        {
            try
            {
                using (new WaitCursor(_form))
                {
                    // The contents table is passed as stored, while Print passes a copy in the
                    // saved sort order.
                    var result = await _reportViewManager.EmailOrder((WorksheetStyle)_controller.CurrentWorksheet.Style,
                        _controller.wkshStores, _controller.POHeaderModel, _controller.WorksheetContents.Tables[0],
                         _controller.Charges?.Tables[0]);
                    // A false result shows nothing; only a true result confirms that the mail was
                    // sent.
                    if (result)
                        MessageBox.Show(AppResource.MSG_EMAIL_SENT, CentralResource.LBL_CENTRAL_OPR_MANAGER,
                           MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
            }
            catch (Exception ex)
            {
                // Only the inner exception is inspected, so the SMTP hint appears only when a
                // WebException with ConnectFailure is wrapped one level deep.
                var webex = ex.InnerException as WebException;
                if (webex != null && webex.Status == WebExceptionStatus.ConnectFailure)
                {
                    Dialog.HandleError(ex.Message + Environment.NewLine + CentralResource.MSG_VALID_SMPT_SETTINGS);
                }
                else
                    Dialog.HandleError(ex.Message);
            }
        }
        /// <summary>
        /// Opens a print preview of the order with rows in the worksheet's saved sort order.
        /// </summary>
        private async void BtnPrint_Click(object sender, EventArgs e)
        {
            using (new WaitCursor())
            {
                //Print rows in the current sorted order
                if (!string.IsNullOrWhiteSpace(_controller.WorksheetContentsSort))
                {
                    // The sort is set on the table's shared DefaultView and stays on it after
                    // printing; an empty sort string leaves the view's current order.
                    _controller.WorksheetContents.Tables[0].DefaultView.Sort = _controller.WorksheetContentsSort;
                }
                // ToTable copies the view's rows in its sorted order, which is how the sort
                // reaches the report.
                await _reportViewManager.PrintPreviewOrder((WorksheetStyle)_controller.CurrentWorksheet.Style,
                    _controller.wkshStores, _controller.POHeaderModel, _controller.WorksheetContents.Tables[0].DefaultView.ToTable(),
                    _controller.Charges?.Tables[0]);
            }
        }

        /// <summary>
        /// Commits the dialog. For purchase orders the pending supplier goes to the controller. The
        /// currency is replaced and the supplier refreshed when there is no supplier, or when a new
        /// supplier was accepted with a currency switch. The header is then saved from this view
        /// model for every worksheet style.
        /// </summary>
        private async void BtnOK_Click(object sender, EventArgs e)
        {

            if (_controller.CurrentWorksheet.Style == Convert.ToInt16(WorksheetStyle.PurchaseOrder))
            {
                // Assigned even when null, so clearing the To box removes the supplier on save.
                _controller.CurrentSupplier = _supplier;
                if (_supplier != null)
                {
                    if (_updatePrices)
                    {
                        // if the new supplier has a different currency then use that
                        _controller.CurrentCurrency = _currencyModel ?? new CurrencyModel { ExchangeRate = 1 };
                        await _controller.RefreshSupplierAsync(this);
                    }
                }
                else
                {
                    // no supplier means no currency
                    _controller.CurrentCurrency = _currencyModel ?? new CurrencyModel { ExchangeRate = 1 };
                    // Reached after the To box was cleared, which nulls _currencyModel, so this
                    // normally sets the rate-1 model.
                    await _controller.RefreshSupplierAsync(this);

                }
            }
            // Saving reads the header back through this object's interface properties, so the
            // editors must still hold the user's values.
            await _controller.SavePurchaseHeaderDetailsAsync(this);
        }

        /// <summary>
        /// Records the latest value of an edited control under its Name in _editCache. Item1 is
        /// carried over from any existing entry, so a control without an entry gets Item1 null.
        /// Numeric changes also recompute the total.
        /// </summary>
        private void fieldValueChanged(object sender, EventArgs e)
        {
            // Fallback key; each branch below replaces it with the control's Name.
            string key = sender.ToString();
            Tuple<object, object> tempRef = null;
            if (sender is UltraTextEditor)
            {
                key = ((UltraTextEditor)sender).Name;
                if (_editCache.ContainsKey(key))
                    tempRef = _editCache[key];
                // Keeps the original Item1 and replaces only Item2. Example: an entry ("A", "A")
                // becomes ("A", "AB") after typing B.
                tempRef = new Tuple<object, object>(tempRef?.Item1, ((UltraTextEditor)sender).Text);
                _editCache[key] = tempRef;

            }
            else if (sender is UltraNumericEditor || sender is UltraDateTimeEditor)
            {
                if (sender is UltraNumericEditor)
                {
                    key = ((UltraNumericEditor)sender).Name;
                    if (_editCache.ContainsKey(key))
                        tempRef = _editCache[key];
                    tempRef = new Tuple<object, object>(tempRef?.Item1, ((UltraNumericEditor)sender).Value);
                    _editCache[key] = tempRef;
                    // Keeps Total in step when Charges or another numeric editor changes.
                    CalculateTotal();
                }
                else if (sender is UltraDateTimeEditor)
                {
                    key = ((UltraDateTimeEditor)sender).Name;
                    if (_editCache.ContainsKey(key))
                        tempRef = _editCache[key];
                    // Date edits build the tuple here and store it with the shared assignment
                    // below.
                    tempRef = new Tuple<object, object>(tempRef?.Item1, ((UltraDateTimeEditor)sender).Value);
                }
                // Stores the tuple for both numeric and date editors.
                _editCache[key] = tempRef;
            }
        }

        /// <summary>
        /// Writes Item1 back into each cached control, found by reflecting on the private field
        /// named by the cache key. The ValueChanged handler is detached first, so setting the value
        /// does not modify _editCache while its keys are being enumerated. The handler stays
        /// detached afterwards.
        /// </summary>
        private void BtnCancel_Click(object sender, EventArgs e)
        {
            if (_editCache.Count > 0)
            {
                foreach (var key in _editCache.Keys)
                {
                    // NonPublic | Instance matches the private editor fields declared in the UI
                    // region.
                    var fieldInfo = GetType().GetField(key, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.GetField);
                    var editr = fieldInfo.GetValue(this);
                    if (editr is UltraTextEditor)
                    {
                        ((UltraTextEditor)editr).ValueChanged -= fieldValueChanged;
                        // Text is set by reflection to Item1, which is the pre-edit text only when
                        // the entry was seeded before editing began.
                        editr.GetType().InvokeMember("Text", System.Reflection.BindingFlags.SetProperty, null, editr, new object[] { _editCache[key].Item1 });
                    }
                    else if (editr is UltraNumericEditor || editr is UltraDateTimeEditor)
                    {
                        // Numeric and date editors expose separate ValueChanged events, so each
                        // type is detached through its own cast.
                        if (editr is UltraNumericEditor)
                            ((UltraNumericEditor)editr).ValueChanged -= fieldValueChanged;
                        else
                            ((UltraDateTimeEditor)editr).ValueChanged -= fieldValueChanged;
                        // Value is restored the same way, which also triggers any numeric or date
                        // handlers other than fieldValueChanged.
                        editr.GetType().InvokeMember("Value", System.Reflection.BindingFlags.SetProperty, null, editr, new object[] { _editCache[key].Item1 });
                    }
                }
            }
        }


        /// <summary>
        /// cache field value before edit
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BeforeEnterEditModeHandler(object sender, CancelEventArgs e)
        {
            string key = string.Empty;
            if (sender is UltraTextEditor)
            {
                key = ((UltraTextEditor)sender).Name;
                // Seeds both items with the current text, so a later fieldValueChanged keeps this
                // pre-edit text as Item1 for Cancel to restore.
                _editCache[key] = new Tuple<object, object>(((UltraTextEditor)sender).Text, ((UltraTextEditor)sender).Text);
            }
            else if (sender is UltraNumericEditor || sender is UltraDateTimeEditor)
            {
                _editCache[key] = new Tuple<object, object>(((UltraNumericEditor)sender).Value, ((UltraNumericEditor)sender).Value);
            }
        }

        /// <summary>
        /// Asks the controller to load the header into this view model, then sets fixed status and
        /// location texts. It adapts the title and purchaser field to the worksheet style and
        /// refreshes the currency display.
        /// </summary>
        private async void _form_ShownAsync(object sender, EventArgs e)
        {
            await Task.WhenAll(new Task[]
            {
                _controller.LoadWorksheetHeaderPORecordAsync(this)
            });

            // The status and location texts are set after loading, so they override anything the
            // load wrote into those boxes.
            txtStatus.Text = "Open";
            txtInvLocation.Text = "Main";
            // Inventory worksheets show transfer-out details and hide the purchaser. Every other
            // style is treated as a purchase order.
            if (_controller.CurrentWorksheet.Style == Convert.ToInt16(WorksheetStyle.Inventory))
            {
                txtPurchaserCode.Visible = false;
                lblPurchaser.Visible = false;
                _form.Text = AppResource.LBL_TRANSFER_OUT_DETAILS;
            }
            else
            {
                txtPurchaserCode.Visible = true;
                lblPurchaser.Visible = true;
                _form.Text = CentralResource.LBL_PURCHASE_ORDER_DETAILS;
            }
            // Runs after the load, so the currency boxes reflect the supplier that was in place
            // when the dialog opened.
            RefreshData();
        }
        /// <summary>
        /// Shows the pending supplier's currency name and exchange rate, and formats the rate with
        /// that currency's culture. As an async void method it returns to its caller at the first
        /// await, so callers do not wait for the boxes to update.
        /// </summary>
        private async void RefreshData()
        {
            //currency->exchangerate
            if (_supplier != null && _supplier.CurrencyID >= 0)
                _currencyModel = await Task.Run(() =>
           {
               // Task.Run unwraps the returned task, so the await yields the CurrencyModel itself.
               return _controller.GetSupplierCurrencyAsync(_supplier);
           });

            // Locale 0 covers both a missing currency model and a local currency; either case is
            // shown as "Local".
            var localeID = _currencyModel?.LocaleID ?? 0;
            var ci = GlobalUtils.GetCultureInfo(localeID);

            txtCurrency.Text = localeID == 0
                ? "Local"
                : _currencyModel.Description;
            // The rate defaults to 1 when there is no currency model.
            txtExchangeRate.Value = _currencyModel?.ExchangeRate ?? 1d;
            txtExchangeRate.FormatProvider = ci;
        }

        /// <summary>
        /// Handles the lookup buttons on the purchaser, shipping-method and payment-term boxes by
        /// button key. Each shows only active entries through the "Inactive=0" filter and fills the
        /// code box and its hidden name box. A dismissed dialog returns without changes, and an
        /// unknown key does nothing.
        /// </summary>
        private void EditorButtonClick(Object sender, EditorButtonEventArgs e)
        {
            LookupManager manager = new LookupManager();
            switch (e.Button.Key)
            {
                case "Purchaser":
                    PurchaserModel purchaserType = manager.ViewLookupDialog<PurchaserModel>(DataSourceKind.Purchasers, "Inactive=0");
                    if (purchaserType == null) return; //user canceled
                    // The code set here is checked again by the Validating handler once the box
                    // loses focus.
                    txtPurchaserCode.Text = purchaserType.Code;
                    txtPurchaserName.Text = purchaserType.Name;
                    break;
                case "ShippingMethods":
                    ShippingMethodsModel shippingMethods = manager.ViewLookupDialog<ShippingMethodsModel>(DataSourceKind.ShippingMethods, "Inactive=0");
                    if (shippingMethods == null) return; //user canceled
                    txtShipingMethodsCode.Text = shippingMethods.Code;
                    txtShipingMethodsName.Text = shippingMethods.Name;
                    break;
                case "PaymentTerms":
                    PayTermModel payTermType = manager.ViewLookupDialog<PayTermModel>(DataSourceKind.PayTerm, "Inactive=0");
                    if (payTermType == null) return; //user canceled
                    txtPaymentTermsCode.Text = payTermType.Code;
                    txtPaymentTermsName.Text = payTermType.Name;
                    break;
            }
        }

        /// <summary>
        /// Alternative shipping-method picker through ChooseShippingMethodsForm. On OK it copies
        /// the selected code and name into the two boxes, and any other result leaves them as they
        /// were.
        /// </summary>
        private void txtShipingMethodsCode_EditorButtonClick(object sender, EditorButtonEventArgs e)
        {
            using (ChooseShippingMethodsForm form = new ChooseShippingMethodsForm())
            {
                form.ShowDialog();
                if (form.DialogResult == DialogResult.OK)
                {
                    var shippingMethods = form.ShippingMethodsSelected;
                    txtShipingMethodsCode.Text = shippingMethods.Code;
                    txtShipingMethodsName.Text = shippingMethods.Name;
                }
            }
        }
        /// <summary>
        /// Checks a non-blank purchaser code against the controller; blank codes pass. Because the
        /// handler awaits, it cannot cancel the focus change through e. Instead an unknown code is
        /// reported as "Invalid Purchaser Code: X.", cleared, and focus is returned to the box.
        /// </summary>
        private async void txtPurchaserCode_Validating(object sender, CancelEventArgs e)
        {
            var code = txtPurchaserCode.Text.Trim();
            if (!string.IsNullOrWhiteSpace(code))
            {
                var isExists = await _controller.ValidatingPurchaserCode(code);
                if (!isExists)
                {
                    Dialog.HandleError(string.Format("Invalid {0} {1}: {2}.", "Purchaser", "Code", code));
                    txtPurchaserCode.Text = string.Empty;
                    //Focus it again if validation fails
                    txtPurchaserCode.Focus();
                }
            }
        }
        /// <summary>
        /// The same check as for purchaser codes, applied to shipping-method codes through the
        /// controller's shipping-method lookup.
        /// </summary>
        private async void txtShippingMethodsCode_Validating(object sender, CancelEventArgs e)
        {
            var code = txtShipingMethodsCode.Text.Trim();
            if (!string.IsNullOrWhiteSpace(code))
            {
                var isExists = await _controller.ValidatingShippingMethodsCode(code);
                if (!isExists)
                {
                    Dialog.HandleError(string.Format("Invalid {0} {1}: {2}.", "Shipping Methods", "Code", code));
                    txtShipingMethodsCode.Text = string.Empty;
                    //Focus it again if validation fails
                    txtShipingMethodsCode.Focus();
                }
            }
        }
        /// <summary>
        /// Validates a payment-term code only when a supplier is set and the code differs from that
        /// supplier's own Terms. The supplier's default code, and any code typed while no supplier
        /// is pending, pass without a controller check.
        /// </summary>
        private async void txtPaymentTermsCode_Validating(object sender, CancelEventArgs e)
        {
            var code = txtPaymentTermsCode.Text.Trim();
            if (!string.IsNullOrWhiteSpace(code))
            {
                // Example: the supplier's Terms is "N30"; typing "N30" skips the check, while
                // "N45" is looked up and cleared if unknown.
                if (_supplier != null && _supplier.Terms != code)
                {
                    var isExists = await _controller.ValidatingPayTermCode(code);
                    if (!isExists)
                    {
                        Dialog.HandleError(string.Format("Invalid {0} {1}: {2}.", "Payment Terms", "Code", code));
                        txtPaymentTermsCode.Text = string.Empty;
                        //Focus it again if validation fails
                        txtPaymentTermsCode.Focus();
                    }
                }


            }

        }

    }
}
