using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinTabControl;
using MELDADEX.APP.Resources;
using MELDADEX.Central.Manager.WinUI.Forms;
using MELDADEX.Central.Models;

namespace MELDADEX.Central.Manager.WinUI.ViewManagers
{
    public sealed partial class StandardItemDetailFormViewManager
    {
        /// <summary>
        /// Builds the item card in code: the controls the other parts of this class use, each named
        /// after its field (the store grids as the store tab handlers look them up), on the tabs
        /// whose keys the controller and the captions name, with their handlers. Call it once per
        /// form; the controller fills the card when the form loads.
        /// </summary>
        public void Initialize(StandardItemDetailForm form, IContainer container)
        {
            _form = form;
            _cardViewManager.Initialize(_form, container);
            _cardViewManager.ToolBar.ToolClick += (sender, e) => OnToolsClicked(e);
            _ultraTabSharedControlsPage1 = new UltraTabSharedControlsPage();
            _ultraTabPageControl2 = new UltraTabPageControl();
            _ultraTabPageControl3 = new UltraTabPageControl();
            _ultraTabPageControl4 = new UltraTabPageControl();
            _ultraTabPageControl5 = new UltraTabPageControl();
            _ultraTabPageControl6 = new UltraTabPageControl();
            _ultraTabPageControl7 = new UltraTabPageControl();
            _ultraTabPageControl8 = new UltraTabPageControl();
            _ultraTabPageControl9 = new UltraTabPageControl();
            _ultraTabPageControl10 = new UltraTabPageControl();
            _ultraTabPageControl11 = new UltraTabPageControl();
            _ultraTabPageControl12 = new UltraTabPageControl();
            _imageList1 = new ImageList(container);
            _ultraLabel2 = new UltraLabel();
            _ultraLabel1 = new UltraLabel();
            _lblSubDescription1 = new UltraLabel();
            _ultraLabel3 = new UltraLabel();
            _lblSubDescription3 = new UltraLabel();
            _lblSubDescription2 = new UltraLabel();
            _ultraLabel7 = new UltraLabel();
            _ultraLabel8 = new UltraLabel();
            _ultraLabel10 = new UltraLabel();
            _ultraLabel12 = new UltraLabel();
            _ultraLabel11 = new UltraLabel();
            _ultraLabel15 = new UltraLabel();
            _ultraLabel14 = new UltraLabel();
            _ultraLabel13 = new UltraLabel();
            _txtSubDescription3 = new UltraComboEditor();
            _txtSubDescription2 = new UltraComboEditor();
            _txtSubDescription1 = new UltraComboEditor();
            _txtExtDescription = new UltraTextEditor();
            _txtDescription = new UltraTextEditor();
            _txtItemlookupcode = new UltraTextEditor();
            _cmbBarcode = new UltraComboEditor();
            _cmbItemType = new UltraComboEditor();
            _cmbDepartment = new UltraComboEditor();
            _cmbCategory = new UltraComboEditor();
            _cmbItemTax = new UltraComboEditor();
            _ultraGroupBox1 = new UltraGroupBox();
            _ultraGroupBox2 = new UltraGroupBox();
            _ultraLabel21 = new UltraLabel();
            _ultraLabel16 = new UltraLabel();
            _ultraLabel25 = new UltraLabel();
            _ultraLabel24 = new UltraLabel();
            _ultraLabel23 = new UltraLabel();
            _ultraLabel28 = new UltraLabel();
            _ultraLabel26 = new UltraLabel();
            _ultraGroupBox7 = new UltraGroupBox();
            _ultraGroupBox6 = new UltraGroupBox();
            _ultraGroupBox5 = new UltraGroupBox();
            _ultraGroupBox4 = new UltraGroupBox();
            _ultraLabel33 = new UltraLabel();
            _ultraLabel32 = new UltraLabel();
            _ultraLabel31 = new UltraLabel();
            _ultraLabel37 = new UltraLabel();
            _ultraLabel36 = new UltraLabel();
            _ultraLabel35 = new UltraLabel();
            _ultraLabel34 = new UltraLabel();
            _ultraLabel39 = new UltraLabel();
            _ultraLabel38 = new UltraLabel();
            _chkItemOnSale = new UltraCheckEditor();
            _ultraLabel40 = new UltraLabel();
            _optPeriod = new RadioButton();
            _ultraLabel42 = new UltraLabel();
            _ultraLabel41 = new UltraLabel();
            _optSchedule = new RadioButton();
            _dtpSaleEndDate = new UltraDateTimeEditor();
            _dtpSaleStartDate = new UltraDateTimeEditor();
            _cmbSchedule = new UltraComboEditor();
            _ultraLabel43 = new UltraLabel();
            _ultraLabel45 = new UltraLabel();
            _ultraLabel44 = new UltraLabel();
            _optMixDiscount = new RadioButton();
            _optNoDiscount = new RadioButton();
            _cmbMixDiscount = new UltraComboEditor();
            _ultraLabel46 = new UltraLabel();
            _optBuyXDiscount = new RadioButton();
            _cmbBuyDiscount = new UltraComboEditor();
            _ultraLabel47 = new UltraLabel();
            _optQtyDiscount = new RadioButton();
            _chkOddItems = new UltraCheckEditor();
            _ultraLabel48 = new UltraLabel();
            _grdPriceTable = new UltraGrid();
            _ultraGroupBox8 = new UltraGroupBox();
            _ultraGroupBox9 = new UltraGroupBox();
            _optCommissionBasis = new UltraOptionSet();
            _ultraLabel52 = new UltraLabel();
            _ultraLabel51 = new UltraLabel();
            _ultraLabel50 = new UltraLabel();
            _ultraLabel49 = new UltraLabel();
            _txtMaxCommission = new UltraNumericEditor();
            _txtPercentProfit = new UltraNumericEditor();
            _txtPercentSale = new UltraNumericEditor();
            _txtFixedAmt = new UltraNumericEditor();
            _txtGProfitMargin = new UltraNumericEditor();
            _txtGCost = new UltraNumericEditor();
            _txtGPrice = new UltraNumericEditor();
            _txtOnHand = new UltraNumericEditor();
            _txtCommitted = new UltraNumericEditor();
            _txtReplacementcost = new UltraNumericEditor();
            _txtPPrice = new UltraNumericEditor();
            _txtPriceB = new UltraNumericEditor();
            _txtPriceA = new UltraNumericEditor();
            _txtPProfitMargin = new UltraNumericEditor();
            _txtPCost = new UltraNumericEditor();
            _txtLowerBound = new UltraNumericEditor();
            _txtPriceC = new UltraNumericEditor();
            _txtBuydownqty = new UltraNumericEditor();
            _txtBuydownprice = new UltraNumericEditor();
            _txtSalePrice = new UltraNumericEditor();
            _txtUpperBound = new UltraNumericEditor();
            _ultraLabel53 = new UltraLabel();
            _txtTagAlongItem = new UltraTextEditor();
            _ultraLabel61 = new UltraLabel();
            _ultraLabel59 = new UltraLabel();
            _ultraLabel58 = new UltraLabel();
            _ultraLabel57 = new UltraLabel();
            _ultraLabel56 = new UltraLabel();
            _ultraLabel55 = new UltraLabel();
            _ultraLabel54 = new UltraLabel();
            _txtNotes = new UltraTextEditor();
            _txtBinLocation = new UltraTextEditor();
            _txtWeight = new UltraNumericEditor();
            _txtChildQty = new UltraNumericEditor();
            _txtTagQuantity = new UltraNumericEditor();
            _txtItemMessage = new UltraTextEditor();
            _txtParentItem = new UltraTextEditor();
            _txtPicture = new UltraTextEditor();
            _ultraLabel63 = new UltraLabel();
            _picItem = new PictureBox();
            _btnDelSupplier = new UltraButton();
            _btnPrimary = new UltraButton();
            _btnAddSupplier = new UltraButton();
            _grdSupplier = new UltraGrid();
            _grdAlias = new UltraGrid();
            _grdSubstitute = new UltraGrid();
            _optSerialCount = new UltraOptionSet();
            _ultraLabel68 = new UltraLabel();
            _grdSerialNumber = new UltraGrid();
            _ultraTabControl1 = new UltraTabControl();
            _ultraTabSharedControlsPage2 = new UltraTabSharedControlsPage();
            _grdKit = new UltraGrid();
            _txtMSRP = new UltraNumericEditor();
            _ultraLabel70 = new UltraLabel();
            _txtUOM = new UltraTextEditor();
            _txtLastSold = new UltraTextEditor();
            _txtLastOrdered = new UltraTextEditor();
            _txtLastReceived = new UltraTextEditor();
            _txtDateCreated = new UltraTextEditor();
            _tabItem = new UltraTabControl();
            _ultraTabPageControl1 = new UltraTabPageControl();
            _splitContainer1 = new SplitContainer();
            _splitContainer2 = new SplitContainer();
            _splitContainer3 = new SplitContainer();
            _splitContainer4 = new SplitContainer();
            _splitContainer5 = new SplitContainer();
            _grpOrderingGuidance = new UltraGroupBox();
            _grdOrdGuidance = new UltraGrid();
            _grpOrderHistory = new UltraGroupBox();
            _grdOrderHistory = new UltraGrid();
            _splitContainer6 = new SplitContainer();
            _grpSaleHistory = new UltraGroupBox();
            _grdSaleHistory = new UltraGrid();
            _grpKPIData = new UltraGroupBox();
            _grdKPIData = new UltraGrid();
            _spcInv = new SplitContainer();
            _ultraGroupBox3 = new UltraGroupBox();
            _ultraLabel30 = new UltraLabel();
            _ultraLabel29 = new UltraLabel();
            _txtReorderPoint = new UltraNumericEditor();
            _txtRestockLevel = new UltraNumericEditor();
            _ultraGroupBox12 = new UltraGroupBox();
            _txtLastSold2 = new UltraTextEditor();
            _txtLastOrdered2 = new UltraTextEditor();
            _txtLastReceived2 = new UltraTextEditor();
            _txtDateCreated2 = new UltraTextEditor();
            _ultraLabelReplacementCost = new UltraLabel();
            _txtLastCost = new UltraNumericEditor();
            _txtReplacementCost2 = new UltraNumericEditor();
            _ultraLabelLastCost = new UltraLabel();
            _ultraLabelLastSold = new UltraLabel();
            _ultraLabelLastOrdered = new UltraLabel();
            _ultraLabelLastReceived = new UltraLabel();
            _ultraLabelDateCreated = new UltraLabel();
            _splitContainer7 = new SplitContainer();
            _ultraGroupBox13 = new UltraGroupBox();
            _ultraTextEditor5 = new UltraTextEditor();
            _ultraLabel71 = new UltraLabel();
            _ultraNumericEditor2 = new UltraNumericEditor();
            _txtCommited = new UltraNumericEditor();
            _ultraNumericEditor3 = new UltraNumericEditor();
            _ultraLabel72 = new UltraLabel();
            _ultraLabel73 = new UltraLabel();
            _ultraLabel77 = new UltraLabel();
            _ultraLabel78 = new UltraLabel();
            _panel2 = new Panel();
            _panel1 = new Panel();
            _splitContainer9 = new SplitContainer();
            _splitContainer10 = new SplitContainer();
            _splitContainer11 = new SplitContainer();
            _ultraGroupBox10 = new UltraGroupBox();
            _chkNOPO = new UltraCheckEditor();
            _chkInactive = new UltraCheckEditor();
            _chkWebsite = new UltraCheckEditor();
            _chkItemDiscountatPOS = new UltraCheckEditor();
            _chkQtyAtPOS = new UltraCheckEditor();
            _chkFoodStamp = new UltraCheckEditor();
            _chkEnterPrice = new UltraCheckEditor();
            _ultraGroupBox11 = new UltraGroupBox();
            _cmbBlockSchedule = new UltraComboEditor();
            _dtpBlockAfter = new UltraDateTimeEditor();
            _dtpBlockBefore = new UltraDateTimeEditor();
            _optBlockSchedule = new RadioButton();
            _optBlockPeriod = new RadioButton();
            _txtReason = new UltraTextEditor();
            _ultraLabel67 = new UltraLabel();
            _ultraLabel66 = new UltraLabel();
            _ultraLabel65 = new UltraLabel();
            _ultraLabel64 = new UltraLabel();
            _chkBlockSale = new UltraCheckEditor();
            _tableLayoutPanel1 = new TableLayoutPanel();
            _tableLayoutPanel2 = new TableLayoutPanel();
            _ultraLabel9 = new UltraLabel();
            _grdMemberof = new UltraGrid();
            _ultraPanel1 = new UltraPanel();
            _grpSupp = new UltraGroupBox();
            _grpSuppCost = new UltraGroupBox();
            _ultraTabPageControl14 = new UltraTabPageControl();
            _ultraPanel2 = new UltraPanel();
            _grbOptions = new UltraGroupBox();
            _cmbVoucherTender = new UltraComboEditor();
            _lblLinkedTender = new UltraLabel();
            _chkItem_canntreturn = new UltraCheckEditor();
            _chkGlobal = new UltraCheckEditor();
            _chkVoucher_canreuse = new UltraCheckEditor();
            _chkItem_cnntsold = new UltraCheckEditor();
            _grbNunbering = new UltraGroupBox();
            _lblSampleText = new UltraLabel();
            _lblSample = new UltraLabel();
            _rbAutoGenerated = new RadioButton();
            _rbCashierEntered = new RadioButton();
            _lblnumberFormatExample = new UltraLabel();
            _txtNumberFormat = new UltraTextEditor();
            _lblNumberFormat = new UltraLabel();
            _lblText = new UltraLabel();
            _splitContainer12 = new SplitContainer();
            _chkTaxable = new UltraCheckEditor();
            _ultraTabPageControl15 = new UltraTabPageControl();
            _pnlStoreQuantityGrid = new Panel();
            _listStoreQuantityGrid = new UltraGrid();
            _ultraTabPageControl16StoreQuantity = new UltraTabPageControl();
            _pnlStoreTaxGrid = new Panel();
            _listStoreTaxGrid = new UltraGrid();
            _ultraTabPageControl17StoreTax = new UltraTabPageControl();
            _pnlStorePricesGrid = new Panel();
            _listStorePricesGrid = new UltraGrid();
            _ultraTabPageControl18StorePrices = new UltraTabPageControl();
            _pnlStoreSalePricesGrid = new Panel();
            _listStoreSalePricesGrid = new UltraGrid();
            _ultraTabPageControl19StoreSalePrices = new UltraTabPageControl();
            _pnlStoreCostGrid = new Panel();
            _listStoreCostGrid = new UltraGrid();
            _ultraTabPageControl20StoreCost = new UltraTabPageControl();
            _chkAllowOpenTare = new UltraCheckEditor();
            _numOpenTareRouding = new UltraNumericEditor();
            _lblOpenTareRounding = new UltraLabel();
            _grdWAM = new UltraGrid();
            _ultraLabel80 = new UltraLabel();
            _lblTaxAmt = new UltraLabel();
            _panel3 = new Panel();
            _txtTarePercent = new UltraNumericEditor();
            _txtTareWeight = new UltraNumericEditor();
            _chkFixedTareWt = new UltraCheckEditor();
            _rbTarePercent = new RadioButton();
            _rbTareWeight = new RadioButton();
            _txtAvailable = new UltraNumericEditor();
            _ultraLabel76 = new UltraLabel();
            _txtOnOrder = new UltraTextEditor();
            _ultraLabel22 = new UltraLabel();
            _ultraLabel75 = new UltraLabel();
            _ultraLabel74 = new UltraLabel();
            _txtTransferOut = new UltraNumericEditor();

            _form.SuspendLayout();
            _ultraTabSharedControlsPage1.Name = "ultraTabSharedControlsPage1";
            _ultraTabPageControl2.Name = "ultraTabPageControl2";
            _ultraTabPageControl3.Name = "ultraTabPageControl3";
            _ultraTabPageControl4.Name = "ultraTabPageControl4";
            _ultraTabPageControl5.Name = "ultraTabPageControl5";
            _ultraTabPageControl6.Name = "ultraTabPageControl6";
            _ultraTabPageControl7.Name = "ultraTabPageControl7";
            _ultraTabPageControl8.Name = "ultraTabPageControl8";
            _ultraTabPageControl9.Name = "ultraTabPageControl9";
            _ultraTabPageControl10.Name = "ultraTabPageControl10";
            _ultraTabPageControl11.Name = "ultraTabPageControl11";
            _ultraTabPageControl12.Name = "ultraTabPageControl12";
            _ultraLabel2.Name = "ultraLabel2";
            _ultraLabel1.Name = "ultraLabel1";
            _lblSubDescription1.Name = "lblSubDescription1";
            _ultraLabel3.Name = "ultraLabel3";
            _lblSubDescription3.Name = "lblSubDescription3";
            _lblSubDescription2.Name = "lblSubDescription2";
            _ultraLabel7.Name = "ultraLabel7";
            _ultraLabel8.Name = "ultraLabel8";
            _ultraLabel10.Name = "ultraLabel10";
            _ultraLabel12.Name = "ultraLabel12";
            _ultraLabel11.Name = "ultraLabel11";
            _ultraLabel15.Name = "ultraLabel15";
            _ultraLabel14.Name = "ultraLabel14";
            _ultraLabel13.Name = "ultraLabel13";
            _txtSubDescription3.Name = "txtSubDescription3";
            _txtSubDescription2.Name = "txtSubDescription2";
            _txtSubDescription1.Name = "txtSubDescription1";
            _txtExtDescription.Name = "txtExtDescription";
            _txtDescription.Name = "txtDescription";
            _txtItemlookupcode.Name = "txtItemlookupcode";
            _cmbBarcode.Name = "cmbBarcode";
            _cmbItemType.Name = "cmbItemType";
            _cmbDepartment.Name = "cmbDepartment";
            _cmbCategory.Name = "cmbCategory";
            _cmbItemTax.Name = "cmbItemTax";
            _ultraGroupBox1.Name = "ultraGroupBox1";
            _ultraGroupBox2.Name = "ultraGroupBox2";
            _ultraLabel21.Name = "ultraLabel21";
            _ultraLabel16.Name = "ultraLabel16";
            _ultraLabel25.Name = "ultraLabel25";
            _ultraLabel24.Name = "ultraLabel24";
            _ultraLabel23.Name = "ultraLabel23";
            _ultraLabel28.Name = "ultraLabel28";
            _ultraLabel26.Name = "ultraLabel26";
            _ultraGroupBox7.Name = "ultraGroupBox7";
            _ultraGroupBox6.Name = "ultraGroupBox6";
            _ultraGroupBox5.Name = "ultraGroupBox5";
            _ultraGroupBox4.Name = "ultraGroupBox4";
            _ultraLabel33.Name = "ultraLabel33";
            _ultraLabel32.Name = "ultraLabel32";
            _ultraLabel31.Name = "ultraLabel31";
            _ultraLabel37.Name = "ultraLabel37";
            _ultraLabel36.Name = "ultraLabel36";
            _ultraLabel35.Name = "ultraLabel35";
            _ultraLabel34.Name = "ultraLabel34";
            _ultraLabel39.Name = "ultraLabel39";
            _ultraLabel38.Name = "ultraLabel38";
            _chkItemOnSale.Name = "chkItemOnSale";
            _ultraLabel40.Name = "ultraLabel40";
            _optPeriod.Name = "optPeriod";
            _ultraLabel42.Name = "ultraLabel42";
            _ultraLabel41.Name = "ultraLabel41";
            _optSchedule.Name = "optSchedule";
            _dtpSaleEndDate.Name = "dtpSaleEndDate";
            _dtpSaleStartDate.Name = "dtpSaleStartDate";
            _cmbSchedule.Name = "cmbSchedule";
            _ultraLabel43.Name = "ultraLabel43";
            _ultraLabel45.Name = "ultraLabel45";
            _ultraLabel44.Name = "ultraLabel44";
            _optMixDiscount.Name = "optMixDiscount";
            _optNoDiscount.Name = "optNoDiscount";
            _cmbMixDiscount.Name = "cmbMixDiscount";
            _ultraLabel46.Name = "ultraLabel46";
            _optBuyXDiscount.Name = "optBuyXDiscount";
            _cmbBuyDiscount.Name = "cmbBuyDiscount";
            _ultraLabel47.Name = "ultraLabel47";
            _optQtyDiscount.Name = "optQtyDiscount";
            _chkOddItems.Name = "chkOddItems";
            _ultraLabel48.Name = "ultraLabel48";
            _grdPriceTable.Name = "grdPriceTable";
            _ultraGroupBox8.Name = "ultraGroupBox8";
            _ultraGroupBox9.Name = "ultraGroupBox9";
            _optCommissionBasis.Name = "optCommissionBasis";
            _ultraLabel52.Name = "ultraLabel52";
            _ultraLabel51.Name = "ultraLabel51";
            _ultraLabel50.Name = "ultraLabel50";
            _ultraLabel49.Name = "ultraLabel49";
            _txtMaxCommission.Name = "txtMaxCommission";
            _txtPercentProfit.Name = "txtPercentProfit";
            _txtPercentSale.Name = "txtPercentSale";
            _txtFixedAmt.Name = "txtFixedAmt";
            _txtGProfitMargin.Name = "txtGProfitMargin";
            _txtGCost.Name = "txtGCost";
            _txtGPrice.Name = "txtGPrice";
            _txtOnHand.Name = "txtOnHand";
            _txtCommitted.Name = "txtCommitted";
            _txtReplacementcost.Name = "txtReplacementcost";
            _txtPPrice.Name = "txtPPrice";
            _txtPriceB.Name = "txtPriceB";
            _txtPriceA.Name = "txtPriceA";
            _txtPProfitMargin.Name = "txtPProfitMargin";
            _txtPCost.Name = "txtPCost";
            _txtLowerBound.Name = "txtLowerBound";
            _txtPriceC.Name = "txtPriceC";
            _txtBuydownqty.Name = "txtBuydownqty";
            _txtBuydownprice.Name = "txtBuydownprice";
            _txtSalePrice.Name = "txtSalePrice";
            _txtUpperBound.Name = "txtUpperBound";
            // The amounts the card reads as decimal keep their cents (a numeric editor is whole by default).
            foreach (var amount in new[] { _txtGPrice, _txtGCost, _txtReplacementcost, _txtLastCost, _txtPriceA, _txtPriceB, _txtPriceC, _txtMSRP,
                _txtLowerBound, _txtUpperBound, _txtSalePrice, _txtBuydownprice, _txtFixedAmt, _txtMaxCommission })
                amount.NumericType = NumericType.Decimal;
            _ultraLabel53.Name = "ultraLabel53";
            _txtTagAlongItem.Name = "txtTagAlongItem";
            _ultraLabel61.Name = "ultraLabel61";
            _ultraLabel59.Name = "ultraLabel59";
            _ultraLabel58.Name = "ultraLabel58";
            _ultraLabel57.Name = "ultraLabel57";
            _ultraLabel56.Name = "ultraLabel56";
            _ultraLabel55.Name = "ultraLabel55";
            _ultraLabel54.Name = "ultraLabel54";
            _txtNotes.Name = "txtNotes";
            _txtBinLocation.Name = "txtBinLocation";
            _txtWeight.Name = "txtWeight";
            _txtChildQty.Name = "txtChildQty";
            _txtTagQuantity.Name = "txtTagQuantity";
            _txtItemMessage.Name = "txtItemMessage";
            _txtParentItem.Name = "txtParentItem";
            _txtPicture.Name = "txtPicture";
            _ultraLabel63.Name = "ultraLabel63";
            _picItem.Name = "picItem";
            _btnDelSupplier.Name = "btnDelSupplier";
            _btnPrimary.Name = "btnPrimary";
            _btnAddSupplier.Name = "btnAddSupplier";
            _grdSupplier.Name = "grdSupplier";
            _grdAlias.Name = "grdAlias";
            _grdSubstitute.Name = "grdSubstitute";
            _optSerialCount.Name = "optSerialCount";
            _ultraLabel68.Name = "ultraLabel68";
            _grdSerialNumber.Name = "grdSerialNumber";
            _ultraTabControl1.Name = "ultraTabControl1";
            _ultraTabSharedControlsPage2.Name = "ultraTabSharedControlsPage2";
            _grdKit.Name = "grdKit";
            _txtMSRP.Name = "txtMSRP";
            _ultraLabel70.Name = "ultraLabel70";
            _txtUOM.Name = "txtUOM";
            _txtLastSold.Name = "txtLastSold";
            _txtLastOrdered.Name = "txtLastOrdered";
            _txtLastReceived.Name = "txtLastReceived";
            _txtDateCreated.Name = "txtDateCreated";
            _tabItem.Name = "tabItem";
            _ultraTabPageControl1.Name = "ultraTabPageControl1";
            _splitContainer1.Name = "splitContainer1";
            _splitContainer2.Name = "splitContainer2";
            _splitContainer3.Name = "splitContainer3";
            _splitContainer4.Name = "splitContainer4";
            _splitContainer5.Name = "splitContainer5";
            _grpOrderingGuidance.Name = "grpOrderingGuidance";
            _grdOrdGuidance.Name = "grdOrdGuidance";
            _grpOrderHistory.Name = "grpOrderHistory";
            _grdOrderHistory.Name = "grdOrderHistory";
            _splitContainer6.Name = "splitContainer6";
            _grpSaleHistory.Name = "grpSaleHistory";
            _grdSaleHistory.Name = "grdSaleHistory";
            _grpKPIData.Name = "grpKPIData";
            _grdKPIData.Name = "grdKPIData";
            _spcInv.Name = "spcInv";
            _ultraGroupBox3.Name = "ultraGroupBox3";
            _ultraLabel30.Name = "ultraLabel30";
            _ultraLabel29.Name = "ultraLabel29";
            _txtReorderPoint.Name = "txtReorderPoint";
            _txtRestockLevel.Name = "txtRestockLevel";
            _ultraGroupBox12.Name = "ultraGroupBox12";
            _txtLastSold2.Name = "txtLastSold2";
            _txtLastOrdered2.Name = "txtLastOrdered2";
            _txtLastReceived2.Name = "txtLastReceived2";
            _txtDateCreated2.Name = "txtDateCreated2";
            _ultraLabelReplacementCost.Name = "ultraLabelReplacementCost";
            _txtLastCost.Name = "txtLastCost";
            _txtReplacementCost2.Name = "txtReplacementCost2";
            _ultraLabelLastCost.Name = "ultraLabelLastCost";
            _ultraLabelLastSold.Name = "ultraLabelLastSold";
            _ultraLabelLastOrdered.Name = "ultraLabelLastOrdered";
            _ultraLabelLastReceived.Name = "ultraLabelLastReceived";
            _ultraLabelDateCreated.Name = "ultraLabelDateCreated";
            _splitContainer7.Name = "splitContainer7";
            _ultraGroupBox13.Name = "ultraGroupBox13";
            _ultraTextEditor5.Name = "ultraTextEditor5";
            _ultraLabel71.Name = "ultraLabel71";
            _ultraNumericEditor2.Name = "ultraNumericEditor2";
            _txtCommited.Name = "txtCommited";
            _ultraNumericEditor3.Name = "ultraNumericEditor3";
            _ultraLabel72.Name = "ultraLabel72";
            _ultraLabel73.Name = "ultraLabel73";
            _ultraLabel77.Name = "ultraLabel77";
            _ultraLabel78.Name = "ultraLabel78";
            _panel2.Name = "panel2";
            _panel1.Name = "panel1";
            _splitContainer9.Name = "splitContainer9";
            _splitContainer10.Name = "splitContainer10";
            _splitContainer11.Name = "splitContainer11";
            _ultraGroupBox10.Name = "ultraGroupBox10";
            _chkNOPO.Name = "chkNOPO";
            _chkInactive.Name = "chkInactive";
            _chkWebsite.Name = "chkWebsite";
            _chkItemDiscountatPOS.Name = "chkItemDiscountatPOS";
            _chkQtyAtPOS.Name = "chkQtyAtPOS";
            _chkFoodStamp.Name = "chkFoodStamp";
            _chkEnterPrice.Name = "chkEnterPrice";
            _ultraGroupBox11.Name = "ultraGroupBox11";
            _cmbBlockSchedule.Name = "cmbBlockSchedule";
            _dtpBlockAfter.Name = "dtpBlockAfter";
            _dtpBlockBefore.Name = "dtpBlockBefore";
            _optBlockSchedule.Name = "optBlockSchedule";
            _optBlockPeriod.Name = "optBlockPeriod";
            _txtReason.Name = "txtReason";
            _ultraLabel67.Name = "ultraLabel67";
            _ultraLabel66.Name = "ultraLabel66";
            _ultraLabel65.Name = "ultraLabel65";
            _ultraLabel64.Name = "ultraLabel64";
            _chkBlockSale.Name = "chkBlockSale";
            _tableLayoutPanel1.Name = "tableLayoutPanel1";
            _tableLayoutPanel2.Name = "tableLayoutPanel2";
            _ultraLabel9.Name = "ultraLabel9";
            _grdMemberof.Name = "grdMemberof";
            _ultraPanel1.Name = "ultraPanel1";
            _grpSupp.Name = "grpSupp";
            _grpSuppCost.Name = "grpSuppCost";
            _ultraTabPageControl14.Name = "ultraTabPageControl14";
            _ultraPanel2.Name = "ultraPanel2";
            _grbOptions.Name = "grbOptions";
            _cmbVoucherTender.Name = "cmbVoucherTender";
            _lblLinkedTender.Name = "lblLinkedTender";
            _chkItem_canntreturn.Name = "chkItem_canntreturn";
            _chkGlobal.Name = "chkGlobal";
            _chkVoucher_canreuse.Name = "chkVoucher_canreuse";
            _chkItem_cnntsold.Name = "chkItem_cnntsold";
            _grbNunbering.Name = "grbNunbering";
            _lblSampleText.Name = "lblSampleText";
            _lblSample.Name = "lblSample";
            _rbAutoGenerated.Name = "rbAutoGenerated";
            _rbCashierEntered.Name = "rbCashierEntered";
            _lblnumberFormatExample.Name = "lblnumberFormatExample";
            _txtNumberFormat.Name = "txtNumberFormat";
            _lblNumberFormat.Name = "lblNumberFormat";
            _lblText.Name = "lblText";
            _splitContainer12.Name = "splitContainer12";
            _chkTaxable.Name = "chkTaxable";
            _ultraTabPageControl15.Name = "ultraTabPageControl15";
            _pnlStoreQuantityGrid.Name = "pnlStoreQuantityGrid";
            _listStoreQuantityGrid.Name = "grdStoreQuantity";
            _ultraTabPageControl16StoreQuantity.Name = "ultraTabPageControl16StoreQuantity";
            _pnlStoreTaxGrid.Name = "pnlStoreTaxGrid";
            _listStoreTaxGrid.Name = "grdStoreTax";
            _ultraTabPageControl17StoreTax.Name = "ultraTabPageControl17StoreTax";
            _pnlStorePricesGrid.Name = "pnlStorePricesGrid";
            _listStorePricesGrid.Name = "grdStorePrices";
            _ultraTabPageControl18StorePrices.Name = "ultraTabPageControl18StorePrices";
            _pnlStoreSalePricesGrid.Name = "pnlStoreSalePricesGrid";
            _listStoreSalePricesGrid.Name = "grdStoreSalePrices";
            _ultraTabPageControl19StoreSalePrices.Name = "ultraTabPageControl19StoreSalePrices";
            _pnlStoreCostGrid.Name = "pnlStoreCostGrid";
            _listStoreCostGrid.Name = "grdStoreCost";
            _ultraTabPageControl20StoreCost.Name = "ultraTabPageControl20StoreCost";
            _chkAllowOpenTare.Name = "chkAllowOpenTare";
            _numOpenTareRouding.Name = "numOpenTareRouding";
            _lblOpenTareRounding.Name = "lblOpenTareRounding";
            _grdWAM.Name = "grdWAM";
            _ultraLabel80.Name = "ultraLabel80";
            _lblTaxAmt.Name = "lblTaxAmt";
            _panel3.Name = "panel3";
            _txtTarePercent.Name = "txtTarePercent";
            _txtTareWeight.Name = "txtTareWeight";
            _chkFixedTareWt.Name = "chkFixedTareWt";
            _rbTarePercent.Name = "rbTarePercent";
            _rbTareWeight.Name = "rbTareWeight";
            _txtAvailable.Name = "txtAvailable";
            _ultraLabel76.Name = "ultraLabel76";
            _txtOnOrder.Name = "txtOnOrder";
            _ultraLabel22.Name = "ultraLabel22";
            _ultraLabel75.Name = "ultraLabel75";
            _ultraLabel74.Name = "ultraLabel74";
            _txtTransferOut.Name = "txtTransferOut";

            foreach (var dtp in new[] { _dtpSaleStartDate, _dtpSaleEndDate, _dtpBlockBefore, _dtpBlockAfter })
            {
                // The check box that SetDateWithCheck and GetDateWithCheck read.
                dtp.ButtonsLeft.Add(new StateEditorButton());
            }
            foreach (var editor in new[] { _txtPicture, _txtParentItem, _txtItemMessage, _txtTagAlongItem })
            {
                editor.ButtonsRight.Add(new EditorButton());
            }
            foreach (var combo in new[] { _cmbItemType, _cmbDepartment, _cmbCategory, _cmbBarcode, _cmbSchedule, _cmbBlockSchedule, _cmbVoucherTender, _cmbMixDiscount, _cmbBuyDiscount })
            {
                // The lists the controller hands over are IdAndName arrays.
                combo.ValueMember = "Id";
                combo.DisplayMember = "Name";
            }
            _optCommissionBasis.Items.Add(0, "0");
            _optCommissionBasis.Items.Add(1, "1");
            _optCommissionBasis.Items.Add(2, "2");
            _optCommissionBasis.Items.Add(3, "3");

            PlaceOnPage(_ultraTabPageControl1, _txtItemlookupcode, _txtDescription, _txtExtDescription, _lblSubDescription1, _txtSubDescription1, _lblSubDescription2, _txtSubDescription2, _lblSubDescription3, _txtSubDescription3, _cmbItemType, _cmbDepartment, _cmbCategory, _cmbBarcode, _cmbItemTax, _chkTaxable, _txtGPrice, _txtGCost, _txtGProfitMargin, _txtPicture, _picItem, _grdMemberof);
            PlaceOnPage(_ultraTabPageControl2, _txtOnHand, _txtCommitted, _txtAvailable, _txtOnOrder, _txtTransferOut, _txtReorderPoint, _txtRestockLevel, _txtUOM, _txtBinLocation, _txtLastCost, _txtReplacementcost, _txtLastSold, _txtLastOrdered, _txtLastReceived, _txtDateCreated, _grdOrdGuidance, _grdOrderHistory, _grdSaleHistory, _grdKPIData);
            PlaceOnPage(_ultraTabPageControl3, _btnAddSupplier, _btnDelSupplier, _btnPrimary, _grdSupplier);
            PlaceOnPage(_ultraTabPageControl4, _txtPPrice, _txtPriceA, _txtPriceB, _txtPriceC, _txtPCost, _txtPProfitMargin, _txtMSRP, _txtLowerBound, _txtUpperBound, _txtBuydownprice, _txtBuydownqty, _chkItemOnSale, _optPeriod, _optSchedule, _txtSalePrice, _dtpSaleStartDate, _dtpSaleEndDate, _cmbSchedule);
            PlaceOnPage(_ultraTabPageControl5, _optNoDiscount, _optMixDiscount, _cmbMixDiscount, _optBuyXDiscount, _cmbBuyDiscount, _optQtyDiscount, _chkOddItems, _grdPriceTable);
            PlaceOnPage(_ultraTabPageControl6, _optCommissionBasis, _txtFixedAmt, _txtPercentSale, _txtPercentProfit, _txtMaxCommission);
            PlaceOnPage(_ultraTabPageControl7, _grdAlias);
            PlaceOnPage(_ultraTabPageControl8, _grdSubstitute);
            PlaceOnPage(_ultraTabPageControl9, _txtTagAlongItem, _txtTagQuantity, _txtParentItem, _txtChildQty, _txtItemMessage, _txtWeight, _rbTareWeight, _txtTareWeight, _rbTarePercent, _txtTarePercent, _chkFixedTareWt, _chkAllowOpenTare, _numOpenTareRouding, _txtNotes, _grdWAM);
            PlaceOnPage(_ultraTabPageControl10, _optSerialCount, _grdSerialNumber);
            PlaceOnPage(_ultraTabPageControl11, _grdKit);
            PlaceOnPage(_ultraTabPageControl12, _chkInactive, _chkNOPO, _chkWebsite, _chkItemDiscountatPOS, _chkQtyAtPOS, _chkFoodStamp, _chkEnterPrice, _chkBlockSale, _optBlockPeriod, _dtpBlockBefore, _dtpBlockAfter, _optBlockSchedule, _cmbBlockSchedule, _txtReason);
            PlaceOnPage(_ultraTabPageControl14, _chkGlobal, _lblLinkedTender, _cmbVoucherTender, _chkItem_canntreturn, _chkItem_cnntsold, _chkVoucher_canreuse, _rbAutoGenerated, _rbCashierEntered, _lblNumberFormat, _txtNumberFormat, _lblnumberFormatExample, _lblSample, _lblSampleText, _lblText);

            InitializeStoreTabGrid(_listStoreQuantityGrid, onBeforeStoreTabCellUpdate, OnAfterStoreTabCellUpdate);
            InitializeStoreTabPanel(_pnlStoreQuantityGrid, _listStoreQuantityGrid);
            InitializeStoreTabPage(_ultraTabPageControl16StoreQuantity, _pnlStoreQuantityGrid);
            InitializeStoreTabGrid(_listStoreTaxGrid, onBeforeStoreTabCellUpdate, OnAfterStoreTaxTabCellUpdate);
            InitializeStoreTabPanel(_pnlStoreTaxGrid, _listStoreTaxGrid);
            InitializeStoreTabPage(_ultraTabPageControl17StoreTax, _pnlStoreTaxGrid);
            InitializeStoreTabGrid(_listStorePricesGrid, onBeforeStoreTabCellUpdate, OnAfterStoreTabCellUpdate);
            InitializeStoreTabPanel(_pnlStorePricesGrid, _listStorePricesGrid);
            InitializeStoreTabPage(_ultraTabPageControl18StorePrices, _pnlStorePricesGrid);
            InitializeStoreTabGrid(_listStoreSalePricesGrid, onBeforeStoreTabCellUpdate, OnAfterStoreTabCellUpdate);
            InitializeStoreTabPanel(_pnlStoreSalePricesGrid, _listStoreSalePricesGrid);
            InitializeStoreTabPage(_ultraTabPageControl19StoreSalePrices, _pnlStoreSalePricesGrid);
            InitializeStoreTabGrid(_listStoreCostGrid, onBeforeStoreTabCellUpdate, OnAfterStoreCostTabCellUpdate);
            InitializeStoreTabPanel(_pnlStoreCostGrid, _listStoreCostGrid);
            InitializeStoreTabPage(_ultraTabPageControl20StoreCost, _pnlStoreCostGrid);

            _tabItem.Dock = DockStyle.Fill;
            _tabItem.SharedControlsPage = _ultraTabSharedControlsPage1;
            _tabItem.Controls.Add(_ultraTabSharedControlsPage1);
            _ultraTabPageControlPurchase = new UltraTabPageControl();
            _tabItem.Controls.Add(_ultraTabPageControl1);
            _tabItem.Controls.Add(_ultraTabPageControl2);
            _tabItem.Controls.Add(_ultraTabPageControl3);
            _tabItem.Controls.Add(_ultraTabPageControl4);
            _tabItem.Controls.Add(_ultraTabPageControl5);
            _tabItem.Controls.Add(_ultraTabPageControl6);
            _tabItem.Controls.Add(_ultraTabPageControl7);
            _tabItem.Controls.Add(_ultraTabPageControl8);
            _tabItem.Controls.Add(_ultraTabPageControl9);
            _tabItem.Controls.Add(_ultraTabPageControl10);
            _tabItem.Controls.Add(_ultraTabPageControl11);
            _tabItem.Controls.Add(_ultraTabPageControl12);
            _tabItem.Controls.Add(_ultraTabPageControl14);
            _tabItem.Controls.Add(_ultraTabPageControl16StoreQuantity);
            _tabItem.Controls.Add(_ultraTabPageControl17StoreTax);
            _tabItem.Controls.Add(_ultraTabPageControl18StorePrices);
            _tabItem.Controls.Add(_ultraTabPageControl19StoreSalePrices);
            _tabItem.Controls.Add(_ultraTabPageControl20StoreCost);
            _tabItem.Tabs.AddRange(new[]
            {
                new UltraTab(@"General") { TabPage = _ultraTabPageControl1, Text = @"General" },
                new UltraTab(@"Inventory") { TabPage = _ultraTabPageControl2, Text = @"Inventory" },
                new UltraTab(@"Suppliers") { TabPage = _ultraTabPageControl3, Text = @"Suppliers" },
                new UltraTab(@"Pricing") { TabPage = _ultraTabPageControl4, Text = @"Pricing" },
                new UltraTab(@"Discounts") { TabPage = _ultraTabPageControl5, Text = @"Discounts" },
                new UltraTab(@"Commission") { TabPage = _ultraTabPageControl6, Text = @"Commission" },
                new UltraTab(@"Aliases") { TabPage = _ultraTabPageControl7, Text = @"Aliases" },
                new UltraTab(@"Substitutes") { TabPage = _ultraTabPageControl8, Text = @"Substitutes" },
                new UltraTab(@"Special") { TabPage = _ultraTabPageControl9, Text = @"Special" },
                new UltraTab(@"Serial") { TabPage = _ultraTabPageControl10, Text = @"Serial" },
                new UltraTab(@"Kit") { TabPage = _ultraTabPageControl11, Text = @"Kit" },
                new UltraTab(@"Options") { TabPage = _ultraTabPageControl12, Text = @"Options" },
                new UltraTab(@"Purchase") { TabPage = _ultraTabPageControlPurchase, Text = @"Purchase" },
                new UltraTab(@"Voucher") { TabPage = _ultraTabPageControl14, Text = @"Voucher" },
                new UltraTab(@"StoreQuantity") { TabPage = _ultraTabPageControl16StoreQuantity, Text = @"StoreQuantity" },
                new UltraTab(@"StoreTax") { TabPage = _ultraTabPageControl17StoreTax, Text = @"StoreTax" },
                new UltraTab(@"StorePrices") { TabPage = _ultraTabPageControl18StorePrices, Text = @"StorePrices" },
                new UltraTab(@"StoreSalePrices") { TabPage = _ultraTabPageControl19StoreSalePrices, Text = @"StoreSalePrices" },
                new UltraTab(@"StoreCost") { TabPage = _ultraTabPageControl20StoreCost, Text = @"StoreCost" },
            });
            _form.Controls.Add(_tabItem);
            InitialisePurchaseTab();
            AssignLable();

            _tabItem.SelectedTabChanged += OnSelectedTabChanged;
            _cmbItemType.SelectionChanged += OnItemTypeSelectionChanged;
            _txtGPrice.BeforeExitEditMode += OnPriceBeforeExitEditMode;
            _txtGPrice.AfterExitEditMode += OnPriceAfterExitEditMode;
            _txtGCost.AfterExitEditMode += OnCostAfterExitEditMode;
            _txtGProfitMargin.AfterExitEditMode += onProfitMarginEdited;
            _txtPicture.EditorButtonClick += OnPictureEditorButtonClick;
            _txtPicture.AfterExitEditMode += OnPictureEditorAfterExitEditMode;
            _txtParentItem.EditorButtonClick += OnParentItemEditorButtonClick;
            _txtItemMessage.EditorButtonClick += OnItemMessageEditorButtonClick;
            _txtTagAlongItem.EditorButtonClick += OnTagAlongItemEditorButtonClick;
            _txtChildQty.AfterExitEditMode += _txtChildQty_AfterExitEditMode;
            _txtTagQuantity.AfterExitEditMode += _txtTagQuantity_AfterExitEditMode;
            _chkItemOnSale.CheckedChanged += OnIsItemOnSaleCheckedChanged;
            _optPeriod.CheckedChanged += OnIsItemOnPeriodSaleCheckedChanged;
            _optSchedule.CheckedChanged += OnIsItemOnScheduleSaleCheckedChanged;
            _dtpSaleStartDate.AfterEditorButtonCheckStateChanged += OnSaleStartDateAfterCheckStateChanged;
            _dtpSaleEndDate.AfterEditorButtonCheckStateChanged += OnSaleEndDateAfterCheckStateChanged;
            _optNoDiscount.CheckedChanged += OnDiscountTypeCheckedChanged;
            _optMixDiscount.CheckedChanged += OnDiscountTypeCheckedChanged;
            _optBuyXDiscount.CheckedChanged += OnDiscountTypeCheckedChanged;
            _optQtyDiscount.CheckedChanged += OnDiscountTypeCheckedChanged;
            _grdPriceTable.InitializeLayout += _grdPriceTable_InitializeLayout;
            _optCommissionBasis.ValueChanged += OnCommissionBasisValueChanged;
            _btnDelSupplier.Click += btnDelSupplier_Click;
            _btnPrimary.Click += btnPrimary_Click;
            _grdAlias.CellChange += _grdAlias_CellChange;
            _grdAlias.BeforeExitEditMode += _grdAlias_BeforeExitEditMode;
            _grdAlias.BeforeCellUpdate += _grdAlias_BeforeCellUpdate;
            _grdAlias.InitializeRow += _grdAlias_InitializeRow;
            _grdSubstitute.InitializeLayout += _grdSubstitute_InitializeLayout;
            _chkBlockSale.CheckedChanged += OnBlockSaleCheckedChanged;
            _optBlockPeriod.CheckedChanged += OnBlockPeriodCheckedChanged;
            _optBlockSchedule.CheckedChanged += OnBlockScheduleCheckedChanged;
            _dtpBlockBefore.AfterEditorButtonCheckStateChanged += OnBlockBeforeDateAfterCheckStateChanged;
            _dtpBlockAfter.AfterEditorButtonCheckStateChanged += OnBlockAfterDateAfterCheckStateChanged;
            _chkGlobal.CheckedValueChanged += _chkGlobal_CheckedValueChanged;
            _rbAutoGenerated.Click += _rbAutoGenerated_Click;
            _rbCashierEntered.Click += _rbCashierEntered_Click;
            _txtNumberFormat.ValueChanged += _txtNumberFormat_ValueChanged;
            _listStorePricesGrid.InitializeLayout += ListStorePricesGrid_InitializeLayout;
            _listStoreCostGrid.InitializeLayout += ListStoreCostGrid_InitializeLayout;
            _form.Load += OnFormLoadAsync;
            _form.ResumeLayout(false);
        }

        /// <summary>
        /// Lays the tab's controls out one under the other, in a scrolling panel that fills the page.
        /// </summary>
        private static void PlaceOnPage(UltraTabPageControl page, params Control[] controls)
        {
            var panel = new FlowLayoutPanel { Dock = DockStyle.Fill, AutoScroll = true, FlowDirection = FlowDirection.TopDown, WrapContents = true };
            foreach (var control in controls)
            {
                control.Size = control is UltraGrid ? new Size(900, 250) : new Size(250, 22);
                panel.Controls.Add(control);
            }
            page.Controls.Add(panel);
        }

        public DataSet languageList { get; set; }

        /// <summary>
        /// The key of the tab shown, as the controller's tab handling names it.
        /// </summary>
        public string SelectedTab
        {
            get => _tabItem.SelectedTab?.Key;
            set => _tabItem.SelectedTab = _tabItem.Tabs[value];
        }

        /// <summary>
        /// The card shows no captions per language; the list stays in languageList.
        /// </summary>
        public void SetLanguageCaptions(DataSet languages)
        {
        }

        public int VoucherValidityDisplayFormat { get; set; }
        public int CurrItemID { get; set; }
        public int LanguageID { get; set; }
        public IdAndName[] Languages { get; set; }
        public string MultiLanguage { get; set; }
        public int StyleID { get; set; }
    }
}
