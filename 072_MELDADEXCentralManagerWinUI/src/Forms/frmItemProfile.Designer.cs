namespace MELDADEX.Central.Manager.WinUI.Forms
{
    partial class frmItemProfile
    {
        private System.ComponentModel.IContainer components;

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinEditors.EditorButton editorButton1 = new Infragistics.Win.UltraWinEditors.EditorButton("AddTitle");
            Infragistics.Win.UltraWinEditors.EditorButton editorButton2 = new Infragistics.Win.UltraWinEditors.EditorButton("AddTitle");
            Infragistics.Win.UltraWinEditors.EditorButton editorButton3 = new Infragistics.Win.UltraWinEditors.EditorButton("AddTitle");
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance11 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab1 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab2 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab3 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab4 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmItemProfile));
            this.ultraTabPageControl1 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.ultraPanel1 = new Infragistics.Win.Misc.UltraPanel();
            this.txtMatrixTitle3 = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.txtMatrixTitle2 = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.txtMatrixTitle1 = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.lblTitle3 = new Infragistics.Win.Misc.UltraLabel();
            this.lblTitle2 = new Infragistics.Win.Misc.UltraLabel();
            this.lblTitle1 = new Infragistics.Win.Misc.UltraLabel();
            this.numChieldQty = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            this.cmbCreateMode = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
            this.chkUserFields = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.chkSeqMatrix = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.chkMatrixAttr = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.txtDesc = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.txtCode = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.lblChieldQty = new Infragistics.Win.Misc.UltraLabel();
            this.lblCreateMode = new Infragistics.Win.Misc.UltraLabel();
            this.lblPrivateUserF = new Infragistics.Win.Misc.UltraLabel();
            this.lblMatrixAttr = new Infragistics.Win.Misc.UltraLabel();
            this.lblSeq = new Infragistics.Win.Misc.UltraLabel();
            this.lblDesc = new Infragistics.Win.Misc.UltraLabel();
            this.lblCode = new Infragistics.Win.Misc.UltraLabel();
            this.ultraTabPageControl3 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.ultraPanel2 = new Infragistics.Win.Misc.UltraPanel();
            this.txtCalc = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.txtPrC = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.txtPrB = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.txtPrA = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.txtPr = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.txtReplacmentCost = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.txtC = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ultraLabel8 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel7 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel6 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel5 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel4 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel3 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel1 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraTabPageControl4 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.ultraPanel3 = new Infragistics.Win.Misc.UltraPanel();
            this.txtChieldDescMask = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.txtChieldLookupCodeMask = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.txtSubDesc3 = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.txtSubDesc2 = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.txtSubDesc1 = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.txtBinLocationMask = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.txtExtDescMask = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.txtDescMask = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.txtLookupCodeMask = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.btnChieldQty = new Infragistics.Win.Misc.UltraButton();
            this.btnChieldLookupcode = new Infragistics.Win.Misc.UltraButton();
            this.btnSubDesc3 = new Infragistics.Win.Misc.UltraButton();
            this.btnSubDesc2 = new Infragistics.Win.Misc.UltraButton();
            this.btnSubDesc1 = new Infragistics.Win.Misc.UltraButton();
            this.btnBin = new Infragistics.Win.Misc.UltraButton();
            this.btnExtDesc = new Infragistics.Win.Misc.UltraButton();
            this.btnDesc = new Infragistics.Win.Misc.UltraButton();
            this.btnItemLookupCode = new Infragistics.Win.Misc.UltraButton();
            this.ultraTabPageControl2 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.ultraPanel4 = new Infragistics.Win.Misc.UltraPanel();
            this.txtSuppTaxRateDefaults = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            this.cmbBarCodeDeafults = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
            this.cmbDefaultItemTax = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
            this.lblDefaultsTaxRate = new Infragistics.Win.Misc.UltraLabel();
            this.lblDefaultBarCode = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel9 = new Infragistics.Win.Misc.UltraLabel();
            this.utbItemCreate = new Infragistics.Win.UltraWinTabControl.UltraTabControl();
            this.ultraTabSharedControlsPage3 = new Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage();
            this.ultraTabPageControl12 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.chkSupplierCurr = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.chkItemAlise = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.chkMatrixAtt = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.txtLookupCodeLength = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            this.cmbLookupCodeCheck = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
            this.chkMatrixSeq = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.ultraLabel2 = new Infragistics.Win.Misc.UltraLabel();
            this.lblLookUpLength = new Infragistics.Win.Misc.UltraLabel();
            this.ultraTabPageControl13 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.chkBinLocation = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.chkWeight = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.chksubDesc3 = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.chksubDesc2 = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.chksubDesc1 = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.chkCategory = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.chkDepartment = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.chkExtDescription = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.chkDescription = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.ultraTabPageControl14 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.txtCalcOrder = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.txtPriceC = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.txtPriceB = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.txtPriceA = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.txtPrice = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.txtRCost = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.txtCost = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.lblCalcOrder = new Infragistics.Win.Misc.UltraLabel();
            this.lblPriceC = new Infragistics.Win.Misc.UltraLabel();
            this.lblPriceB = new Infragistics.Win.Misc.UltraLabel();
            this.lblPriceA = new Infragistics.Win.Misc.UltraLabel();
            this.lblPrice = new Infragistics.Win.Misc.UltraLabel();
            this.lblRCost = new Infragistics.Win.Misc.UltraLabel();
            this.lblCost = new Infragistics.Win.Misc.UltraLabel();
            this.ultraTabPageControl15 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.btnChildDiscription = new Infragistics.Win.Misc.UltraButton();
            this.btnChildLCode = new Infragistics.Win.Misc.UltraButton();
            this.btnSDesc3 = new Infragistics.Win.Misc.UltraButton();
            this.btnSDesc2 = new Infragistics.Win.Misc.UltraButton();
            this.btnSDesc1 = new Infragistics.Win.Misc.UltraButton();
            this.btnBinLocation = new Infragistics.Win.Misc.UltraButton();
            this.btnExtDiscription = new Infragistics.Win.Misc.UltraButton();
            this.btnDiscription = new Infragistics.Win.Misc.UltraButton();
            this.btnILCode = new Infragistics.Win.Misc.UltraButton();
            this.txtChildDiscription = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.txtChildLCode = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.txtSDesc3 = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.txtSDesc2 = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.txtSDesc1 = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.txtBinLocation = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.txtExtDiscription = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.txtDiscription = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.txtILCode = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ultraTabPageControl16 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.lblLookupCodeAtt = new Infragistics.Win.Misc.UltraLabel();
            this.btnAttLookupCode = new Infragistics.Win.Misc.UltraButton();
            this.txtLCAttr = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.txtMatrixDesc = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.txtMatrixLookupCode = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.txtSDescMatrix3 = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.txtSDescMatrix2 = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.txtSDescMatrix1 = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.txtBinLocationMatrix = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.txtExtDescriptionMatrix = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.txtDescriptionMatrix = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.txtILCodeMatrix = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.btnMatrixDesc = new Infragistics.Win.Misc.UltraButton();
            this.btnMatrixLookupCode = new Infragistics.Win.Misc.UltraButton();
            this.btnSDescMatrix3 = new Infragistics.Win.Misc.UltraButton();
            this.btnSDescMatrix2 = new Infragistics.Win.Misc.UltraButton();
            this.btnSDescMatrix1 = new Infragistics.Win.Misc.UltraButton();
            this.btnBinLocationMatrix = new Infragistics.Win.Misc.UltraButton();
            this.btnExtDescriptionMatrix = new Infragistics.Win.Misc.UltraButton();
            this.btnDescriptionMatrix = new Infragistics.Win.Misc.UltraButton();
            this.btnILCodeMatrix = new Infragistics.Win.Misc.UltraButton();
            this.ultraTabPageControl17 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.txtSuppTaxRate = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            this.cmbBarCode = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
            this.cmbTax = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
            this.lblSuppTaxRate = new Infragistics.Win.Misc.UltraLabel();
            this.lblBarcode = new Infragistics.Win.Misc.UltraLabel();
            this.lblTax = new Infragistics.Win.Misc.UltraLabel();
            this.ultraTabPageControl20 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.ctlUserFields1 = new MELDADEX.Central.Manager.WinUI.UserControls.UserFields();
            this.ultraTabPageControl11 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.ultraTabControl1 = new Infragistics.Win.UltraWinTabControl.UltraTabControl();
            this.ultraTabSharedControlsPage1 = new Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage();
            ((System.ComponentModel.ISupportInitialize)(this.ultraTB)).BeginInit();
            this.ultraTabPageControl1.SuspendLayout();
            this.ultraPanel1.ClientArea.SuspendLayout();
            this.ultraPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtMatrixTitle3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtMatrixTitle2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtMatrixTitle1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numChieldQty)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbCreateMode)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkUserFields)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkSeqMatrix)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkMatrixAttr)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtDesc)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtCode)).BeginInit();
            this.ultraTabPageControl3.SuspendLayout();
            this.ultraPanel2.ClientArea.SuspendLayout();
            this.ultraPanel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtCalc)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtPrC)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtPrB)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtPrA)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtPr)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtReplacmentCost)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtC)).BeginInit();
            this.ultraTabPageControl4.SuspendLayout();
            this.ultraPanel3.ClientArea.SuspendLayout();
            this.ultraPanel3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtChieldDescMask)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtChieldLookupCodeMask)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtSubDesc3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtSubDesc2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtSubDesc1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtBinLocationMask)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtExtDescMask)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtDescMask)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtLookupCodeMask)).BeginInit();
            this.ultraTabPageControl2.SuspendLayout();
            this.ultraPanel4.ClientArea.SuspendLayout();
            this.ultraPanel4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtSuppTaxRateDefaults)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbBarCodeDeafults)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbDefaultItemTax)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.utbItemCreate)).BeginInit();
            this.utbItemCreate.SuspendLayout();
            this.ultraTabPageControl12.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkSupplierCurr)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkItemAlise)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkMatrixAtt)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtLookupCodeLength)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbLookupCodeCheck)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkMatrixSeq)).BeginInit();
            this.ultraTabPageControl13.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkBinLocation)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkWeight)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chksubDesc3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chksubDesc2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chksubDesc1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkCategory)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkDepartment)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkExtDescription)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkDescription)).BeginInit();
            this.ultraTabPageControl14.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtCalcOrder)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtPriceC)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtPriceB)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtPriceA)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtPrice)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtRCost)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtCost)).BeginInit();
            this.ultraTabPageControl15.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtChildDiscription)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtChildLCode)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtSDesc3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtSDesc2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtSDesc1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtBinLocation)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtExtDiscription)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtDiscription)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtILCode)).BeginInit();
            this.ultraTabPageControl16.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtLCAttr)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtMatrixDesc)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtMatrixLookupCode)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtSDescMatrix3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtSDescMatrix2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtSDescMatrix1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtBinLocationMatrix)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtExtDescriptionMatrix)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtDescriptionMatrix)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtILCodeMatrix)).BeginInit();
            this.ultraTabPageControl17.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtSuppTaxRate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbBarCode)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbTax)).BeginInit();
            this.ultraTabPageControl20.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraTabControl1)).BeginInit();
            this.ultraTabControl1.SuspendLayout();
            this.SuspendLayout();
            // 
            // ultraTB
            // 
            this.ultraTB.MenuSettings.ForceSerialization = true;
            appearance1.Image = "SelneRia_Large 32.ico";
            this.ultraTB.Ribbon.ApplicationMenu2010.ContentArea.Settings.Appearance = appearance1;
            appearance2.Image = "SelneRia_Large 32.ico";
            this.ultraTB.Ribbon.ApplicationMenu2010.HeaderAppearance = appearance2;
            this.ultraTB.Ribbon.Visible = true;
            this.ultraTB.ToolbarSettings.ForceSerialization = true;
            this.ultraTB.ToolClick += new Infragistics.Win.UltraWinToolbars.ToolClickEventHandler(this.ultraTB_ToolClick);
            // 
            // ultraTabPageControl1
            // 
            this.ultraTabPageControl1.Controls.Add(this.ultraPanel1);
            this.ultraTabPageControl1.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabPageControl1.Name = "ultraTabPageControl1";
            this.ultraTabPageControl1.Size = new System.Drawing.Size(553, 292);
            // 
            // ultraPanel1
            // 
            this.ultraPanel1.ClientArea.Controls.Add(this.txtMatrixTitle3);
            this.ultraPanel1.ClientArea.Controls.Add(this.txtMatrixTitle2);
            this.ultraPanel1.ClientArea.Controls.Add(this.txtMatrixTitle1);
            this.ultraPanel1.ClientArea.Controls.Add(this.lblTitle3);
            this.ultraPanel1.ClientArea.Controls.Add(this.lblTitle2);
            this.ultraPanel1.ClientArea.Controls.Add(this.lblTitle1);
            this.ultraPanel1.ClientArea.Controls.Add(this.numChieldQty);
            this.ultraPanel1.ClientArea.Controls.Add(this.cmbCreateMode);
            this.ultraPanel1.ClientArea.Controls.Add(this.chkUserFields);
            this.ultraPanel1.ClientArea.Controls.Add(this.chkSeqMatrix);
            this.ultraPanel1.ClientArea.Controls.Add(this.chkMatrixAttr);
            this.ultraPanel1.ClientArea.Controls.Add(this.txtDesc);
            this.ultraPanel1.ClientArea.Controls.Add(this.txtCode);
            this.ultraPanel1.ClientArea.Controls.Add(this.lblChieldQty);
            this.ultraPanel1.ClientArea.Controls.Add(this.lblCreateMode);
            this.ultraPanel1.ClientArea.Controls.Add(this.lblPrivateUserF);
            this.ultraPanel1.ClientArea.Controls.Add(this.lblMatrixAttr);
            this.ultraPanel1.ClientArea.Controls.Add(this.lblSeq);
            this.ultraPanel1.ClientArea.Controls.Add(this.lblDesc);
            this.ultraPanel1.ClientArea.Controls.Add(this.lblCode);
            this.ultraPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ultraPanel1.Location = new System.Drawing.Point(0, 0);
            this.ultraPanel1.Name = "ultraPanel1";
            this.ultraPanel1.Size = new System.Drawing.Size(553, 292);
            this.ultraPanel1.TabIndex = 0;
            // 
            // txtMatrixTitle3
            // 
            editorButton1.Key = "AddTitle";
            this.txtMatrixTitle3.ButtonsRight.Add(editorButton1);
            this.txtMatrixTitle3.Location = new System.Drawing.Point(187, 248);
            this.txtMatrixTitle3.Name = "txtMatrixTitle3";
            this.txtMatrixTitle3.Size = new System.Drawing.Size(144, 21);
            this.txtMatrixTitle3.TabIndex = 19;
            this.txtMatrixTitle3.Visible = false;
            this.txtMatrixTitle3.EditorButtonClick += new Infragistics.Win.UltraWinEditors.EditorButtonEventHandler(this.txtMatrixTitle3_EditorButtonClick);
            // 
            // txtMatrixTitle2
            // 
            editorButton2.Key = "AddTitle";
            this.txtMatrixTitle2.ButtonsRight.Add(editorButton2);
            this.txtMatrixTitle2.Location = new System.Drawing.Point(187, 223);
            this.txtMatrixTitle2.Name = "txtMatrixTitle2";
            this.txtMatrixTitle2.Size = new System.Drawing.Size(144, 21);
            this.txtMatrixTitle2.TabIndex = 18;
            this.txtMatrixTitle2.Visible = false;
            this.txtMatrixTitle2.EditorButtonClick += new Infragistics.Win.UltraWinEditors.EditorButtonEventHandler(this.txtMatrixTitle2_EditorButtonClick);
            // 
            // txtMatrixTitle1
            // 
            editorButton3.Key = "AddTitle";
            this.txtMatrixTitle1.ButtonsRight.Add(editorButton3);
            this.txtMatrixTitle1.Location = new System.Drawing.Point(187, 195);
            this.txtMatrixTitle1.Name = "txtMatrixTitle1";
            this.txtMatrixTitle1.Size = new System.Drawing.Size(144, 21);
            this.txtMatrixTitle1.TabIndex = 17;
            this.txtMatrixTitle1.Visible = false;
            this.txtMatrixTitle1.EditorButtonClick += new Infragistics.Win.UltraWinEditors.EditorButtonEventHandler(this.txtMatrixTitle1_EditorButtonClick);
            // 
            // lblTitle3
            // 
            this.lblTitle3.Location = new System.Drawing.Point(5, 248);
            this.lblTitle3.Name = "lblTitle3";
            this.lblTitle3.Size = new System.Drawing.Size(139, 23);
            this.lblTitle3.TabIndex = 16;
            this.lblTitle3.Text = "Title 3:";
            this.lblTitle3.Visible = false;
            // 
            // lblTitle2
            // 
            this.lblTitle2.Location = new System.Drawing.Point(5, 219);
            this.lblTitle2.Name = "lblTitle2";
            this.lblTitle2.Size = new System.Drawing.Size(139, 23);
            this.lblTitle2.TabIndex = 15;
            this.lblTitle2.Text = "Title 2:";
            this.lblTitle2.Visible = false;
            // 
            // lblTitle1
            // 
            this.lblTitle1.Location = new System.Drawing.Point(5, 195);
            this.lblTitle1.Name = "lblTitle1";
            this.lblTitle1.Size = new System.Drawing.Size(139, 23);
            this.lblTitle1.TabIndex = 14;
            this.lblTitle1.Text = "Title 1:";
            this.lblTitle1.Visible = false;
            // 
            // numChieldQty
            // 
            this.numChieldQty.Location = new System.Drawing.Point(187, 169);
            this.numChieldQty.Name = "numChieldQty";
            this.numChieldQty.PromptChar = ' ';
            this.numChieldQty.Size = new System.Drawing.Size(65, 21);
            this.numChieldQty.SpinButtonDisplayStyle = Infragistics.Win.ButtonDisplayStyle.Always;
            this.numChieldQty.TabIndex = 13;
            this.numChieldQty.ValueChanged += new System.EventHandler(this.numChieldQty_ValueChanged);
            // 
            // cmbCreateMode
            // 
            this.cmbCreateMode.DropDownStyle = Infragistics.Win.DropDownStyle.DropDown;
            this.cmbCreateMode.Location = new System.Drawing.Point(187, 141);
            this.cmbCreateMode.Name = "cmbCreateMode";
            this.cmbCreateMode.Size = new System.Drawing.Size(144, 21);
            this.cmbCreateMode.TabIndex = 12;
            this.cmbCreateMode.ValueChanged += new System.EventHandler(this.cmbCreateMode_ValueChanged);
            // 
            // chkUserFields
            // 
            this.chkUserFields.Location = new System.Drawing.Point(187, 114);
            this.chkUserFields.Name = "chkUserFields";
            this.chkUserFields.Size = new System.Drawing.Size(120, 20);
            this.chkUserFields.TabIndex = 11;
            // 
            // chkSeqMatrix
            // 
            this.chkSeqMatrix.Location = new System.Drawing.Point(187, 70);
            this.chkSeqMatrix.Name = "chkSeqMatrix";
            this.chkSeqMatrix.Size = new System.Drawing.Size(120, 20);
            this.chkSeqMatrix.TabIndex = 10;
            this.chkSeqMatrix.CheckedChanged += new System.EventHandler(this.chkSeqMatrix_CheckedChanged);
            // 
            // chkMatrixAttr
            // 
            this.chkMatrixAttr.Location = new System.Drawing.Point(187, 91);
            this.chkMatrixAttr.Name = "chkMatrixAttr";
            this.chkMatrixAttr.Size = new System.Drawing.Size(120, 20);
            this.chkMatrixAttr.TabIndex = 9;
            // 
            // txtDesc
            // 
            this.txtDesc.Location = new System.Drawing.Point(187, 44);
            this.txtDesc.MaxLength = 30;
            this.txtDesc.Name = "txtDesc";
            this.txtDesc.Size = new System.Drawing.Size(237, 21);
            this.txtDesc.TabIndex = 8;
            // 
            // txtCode
            // 
            this.txtCode.Location = new System.Drawing.Point(187, 18);
            this.txtCode.MaxLength = 20;
            this.txtCode.Name = "txtCode";
            this.txtCode.Size = new System.Drawing.Size(144, 21);
            this.txtCode.TabIndex = 7;
            // 
            // lblChieldQty
            // 
            this.lblChieldQty.Location = new System.Drawing.Point(5, 167);
            this.lblChieldQty.Name = "lblChieldQty";
            this.lblChieldQty.Size = new System.Drawing.Size(139, 23);
            this.lblChieldQty.TabIndex = 6;
            this.lblChieldQty.Text = "Dimentions";
            // 
            // lblCreateMode
            // 
            this.lblCreateMode.Location = new System.Drawing.Point(5, 141);
            this.lblCreateMode.Name = "lblCreateMode";
            this.lblCreateMode.Size = new System.Drawing.Size(139, 23);
            this.lblCreateMode.TabIndex = 5;
            this.lblCreateMode.Text = "Create Mode:";
            // 
            // lblPrivateUserF
            // 
            this.lblPrivateUserF.Location = new System.Drawing.Point(5, 114);
            this.lblPrivateUserF.Name = "lblPrivateUserF";
            this.lblPrivateUserF.Size = new System.Drawing.Size(139, 23);
            this.lblPrivateUserF.TabIndex = 4;
            this.lblPrivateUserF.Text = "Private User Fields:";
            // 
            // lblMatrixAttr
            // 
            this.lblMatrixAttr.Location = new System.Drawing.Point(5, 91);
            this.lblMatrixAttr.Name = "lblMatrixAttr";
            this.lblMatrixAttr.Size = new System.Drawing.Size(139, 23);
            this.lblMatrixAttr.TabIndex = 3;
            this.lblMatrixAttr.Text = "User Matrix Attribute:";
            // 
            // lblSeq
            // 
            this.lblSeq.Location = new System.Drawing.Point(5, 68);
            this.lblSeq.Name = "lblSeq";
            this.lblSeq.Size = new System.Drawing.Size(178, 23);
            this.lblSeq.TabIndex = 2;
            this.lblSeq.Text = "Use Sequential Number in Matrix:";
            // 
            // lblDesc
            // 
            this.lblDesc.Location = new System.Drawing.Point(5, 41);
            this.lblDesc.Name = "lblDesc";
            this.lblDesc.Size = new System.Drawing.Size(100, 23);
            this.lblDesc.TabIndex = 1;
            this.lblDesc.Text = "Description:";
            // 
            // lblCode
            // 
            this.lblCode.Location = new System.Drawing.Point(5, 20);
            this.lblCode.Name = "lblCode";
            this.lblCode.Size = new System.Drawing.Size(100, 23);
            this.lblCode.TabIndex = 0;
            this.lblCode.Text = "Code";
            // 
            // ultraTabPageControl3
            // 
            this.ultraTabPageControl3.Controls.Add(this.ultraPanel2);
            this.ultraTabPageControl3.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabPageControl3.Name = "ultraTabPageControl3";
            this.ultraTabPageControl3.Size = new System.Drawing.Size(553, 292);
            // 
            // ultraPanel2
            // 
            this.ultraPanel2.ClientArea.Controls.Add(this.txtCalc);
            this.ultraPanel2.ClientArea.Controls.Add(this.txtPrC);
            this.ultraPanel2.ClientArea.Controls.Add(this.txtPrB);
            this.ultraPanel2.ClientArea.Controls.Add(this.txtPrA);
            this.ultraPanel2.ClientArea.Controls.Add(this.txtPr);
            this.ultraPanel2.ClientArea.Controls.Add(this.txtReplacmentCost);
            this.ultraPanel2.ClientArea.Controls.Add(this.txtC);
            this.ultraPanel2.ClientArea.Controls.Add(this.ultraLabel8);
            this.ultraPanel2.ClientArea.Controls.Add(this.ultraLabel7);
            this.ultraPanel2.ClientArea.Controls.Add(this.ultraLabel6);
            this.ultraPanel2.ClientArea.Controls.Add(this.ultraLabel5);
            this.ultraPanel2.ClientArea.Controls.Add(this.ultraLabel4);
            this.ultraPanel2.ClientArea.Controls.Add(this.ultraLabel3);
            this.ultraPanel2.ClientArea.Controls.Add(this.ultraLabel1);
            this.ultraPanel2.Location = new System.Drawing.Point(0, 0);
            this.ultraPanel2.Name = "ultraPanel2";
            this.ultraPanel2.Size = new System.Drawing.Size(564, 295);
            this.ultraPanel2.TabIndex = 0;
            // 
            // txtCalc
            // 
            this.txtCalc.Location = new System.Drawing.Point(138, 189);
            this.txtCalc.MaxLength = 50;
            this.txtCalc.Name = "txtCalc";
            this.txtCalc.Size = new System.Drawing.Size(274, 21);
            this.txtCalc.TabIndex = 20;
            // 
            // txtPrC
            // 
            this.txtPrC.Location = new System.Drawing.Point(138, 161);
            this.txtPrC.MaxLength = 50;
            this.txtPrC.Name = "txtPrC";
            this.txtPrC.Size = new System.Drawing.Size(274, 21);
            this.txtPrC.TabIndex = 19;
            // 
            // txtPrB
            // 
            this.txtPrB.Location = new System.Drawing.Point(138, 132);
            this.txtPrB.MaxLength = 50;
            this.txtPrB.Name = "txtPrB";
            this.txtPrB.Size = new System.Drawing.Size(274, 21);
            this.txtPrB.TabIndex = 18;
            // 
            // txtPrA
            // 
            this.txtPrA.Location = new System.Drawing.Point(138, 103);
            this.txtPrA.MaxLength = 50;
            this.txtPrA.Name = "txtPrA";
            this.txtPrA.Size = new System.Drawing.Size(274, 21);
            this.txtPrA.TabIndex = 17;
            // 
            // txtPr
            // 
            this.txtPr.Location = new System.Drawing.Point(138, 75);
            this.txtPr.MaxLength = 50;
            this.txtPr.Name = "txtPr";
            this.txtPr.Size = new System.Drawing.Size(274, 21);
            this.txtPr.TabIndex = 16;
            // 
            // txtReplacmentCost
            // 
            this.txtReplacmentCost.Location = new System.Drawing.Point(138, 46);
            this.txtReplacmentCost.MaxLength = 50;
            this.txtReplacmentCost.Name = "txtReplacmentCost";
            this.txtReplacmentCost.Size = new System.Drawing.Size(274, 21);
            this.txtReplacmentCost.TabIndex = 15;
            // 
            // txtC
            // 
            this.txtC.Location = new System.Drawing.Point(138, 18);
            this.txtC.MaxLength = 50;
            this.txtC.Name = "txtC";
            this.txtC.Size = new System.Drawing.Size(274, 21);
            this.txtC.TabIndex = 14;
            // 
            // ultraLabel8
            // 
            this.ultraLabel8.Location = new System.Drawing.Point(5, 191);
            this.ultraLabel8.Name = "ultraLabel8";
            this.ultraLabel8.Size = new System.Drawing.Size(100, 23);
            this.ultraLabel8.TabIndex = 13;
            this.ultraLabel8.Text = "Calc. Order:";
            // 
            // ultraLabel7
            // 
            this.ultraLabel7.Location = new System.Drawing.Point(5, 163);
            this.ultraLabel7.Name = "ultraLabel7";
            this.ultraLabel7.Size = new System.Drawing.Size(100, 23);
            this.ultraLabel7.TabIndex = 12;
            this.ultraLabel7.Text = "Price C (PC):";
            // 
            // ultraLabel6
            // 
            this.ultraLabel6.Location = new System.Drawing.Point(5, 133);
            this.ultraLabel6.Name = "ultraLabel6";
            this.ultraLabel6.Size = new System.Drawing.Size(100, 23);
            this.ultraLabel6.TabIndex = 11;
            this.ultraLabel6.Text = "Price B (PB):";
            // 
            // ultraLabel5
            // 
            this.ultraLabel5.Location = new System.Drawing.Point(5, 104);
            this.ultraLabel5.Name = "ultraLabel5";
            this.ultraLabel5.Size = new System.Drawing.Size(100, 23);
            this.ultraLabel5.TabIndex = 10;
            this.ultraLabel5.Text = "Price A (PA):";
            // 
            // ultraLabel4
            // 
            this.ultraLabel4.Location = new System.Drawing.Point(5, 75);
            this.ultraLabel4.Name = "ultraLabel4";
            this.ultraLabel4.Size = new System.Drawing.Size(100, 23);
            this.ultraLabel4.TabIndex = 9;
            this.ultraLabel4.Text = "Price (P):";
            // 
            // ultraLabel3
            // 
            this.ultraLabel3.Location = new System.Drawing.Point(5, 48);
            this.ultraLabel3.Name = "ultraLabel3";
            this.ultraLabel3.Size = new System.Drawing.Size(138, 23);
            this.ultraLabel3.TabIndex = 8;
            this.ultraLabel3.Text = "Replacement Cost (RC):";
            // 
            // ultraLabel1
            // 
            this.ultraLabel1.Location = new System.Drawing.Point(5, 20);
            this.ultraLabel1.Name = "ultraLabel1";
            this.ultraLabel1.Size = new System.Drawing.Size(100, 23);
            this.ultraLabel1.TabIndex = 7;
            this.ultraLabel1.Text = "Cost (C):";
            // 
            // ultraTabPageControl4
            // 
            this.ultraTabPageControl4.Controls.Add(this.ultraPanel3);
            this.ultraTabPageControl4.Location = new System.Drawing.Point(1, 23);
            this.ultraTabPageControl4.Name = "ultraTabPageControl4";
            this.ultraTabPageControl4.Size = new System.Drawing.Size(553, 292);
            // 
            // ultraPanel3
            // 
            this.ultraPanel3.ClientArea.Controls.Add(this.txtChieldDescMask);
            this.ultraPanel3.ClientArea.Controls.Add(this.txtChieldLookupCodeMask);
            this.ultraPanel3.ClientArea.Controls.Add(this.txtSubDesc3);
            this.ultraPanel3.ClientArea.Controls.Add(this.txtSubDesc2);
            this.ultraPanel3.ClientArea.Controls.Add(this.txtSubDesc1);
            this.ultraPanel3.ClientArea.Controls.Add(this.txtBinLocationMask);
            this.ultraPanel3.ClientArea.Controls.Add(this.txtExtDescMask);
            this.ultraPanel3.ClientArea.Controls.Add(this.txtDescMask);
            this.ultraPanel3.ClientArea.Controls.Add(this.txtLookupCodeMask);
            this.ultraPanel3.ClientArea.Controls.Add(this.btnChieldQty);
            this.ultraPanel3.ClientArea.Controls.Add(this.btnChieldLookupcode);
            this.ultraPanel3.ClientArea.Controls.Add(this.btnSubDesc3);
            this.ultraPanel3.ClientArea.Controls.Add(this.btnSubDesc2);
            this.ultraPanel3.ClientArea.Controls.Add(this.btnSubDesc1);
            this.ultraPanel3.ClientArea.Controls.Add(this.btnBin);
            this.ultraPanel3.ClientArea.Controls.Add(this.btnExtDesc);
            this.ultraPanel3.ClientArea.Controls.Add(this.btnDesc);
            this.ultraPanel3.ClientArea.Controls.Add(this.btnItemLookupCode);
            this.ultraPanel3.Location = new System.Drawing.Point(-1, 0);
            this.ultraPanel3.Name = "ultraPanel3";
            this.ultraPanel3.Size = new System.Drawing.Size(560, 292);
            this.ultraPanel3.TabIndex = 0;
            // 
            // txtChieldDescMask
            // 
            this.txtChieldDescMask.Location = new System.Drawing.Point(180, 226);
            this.txtChieldDescMask.MaxLength = 50;
            this.txtChieldDescMask.Name = "txtChieldDescMask";
            this.txtChieldDescMask.Size = new System.Drawing.Size(292, 21);
            this.txtChieldDescMask.TabIndex = 17;
            // 
            // txtChieldLookupCodeMask
            // 
            this.txtChieldLookupCodeMask.Location = new System.Drawing.Point(180, 198);
            this.txtChieldLookupCodeMask.MaxLength = 50;
            this.txtChieldLookupCodeMask.Name = "txtChieldLookupCodeMask";
            this.txtChieldLookupCodeMask.Size = new System.Drawing.Size(292, 21);
            this.txtChieldLookupCodeMask.TabIndex = 16;
            // 
            // txtSubDesc3
            // 
            this.txtSubDesc3.Location = new System.Drawing.Point(180, 172);
            this.txtSubDesc3.MaxLength = 50;
            this.txtSubDesc3.Name = "txtSubDesc3";
            this.txtSubDesc3.Size = new System.Drawing.Size(292, 21);
            this.txtSubDesc3.TabIndex = 15;
            // 
            // txtSubDesc2
            // 
            this.txtSubDesc2.Location = new System.Drawing.Point(180, 144);
            this.txtSubDesc2.MaxLength = 50;
            this.txtSubDesc2.Name = "txtSubDesc2";
            this.txtSubDesc2.Size = new System.Drawing.Size(292, 21);
            this.txtSubDesc2.TabIndex = 14;
            // 
            // txtSubDesc1
            // 
            this.txtSubDesc1.Location = new System.Drawing.Point(180, 117);
            this.txtSubDesc1.MaxLength = 50;
            this.txtSubDesc1.Name = "txtSubDesc1";
            this.txtSubDesc1.Size = new System.Drawing.Size(292, 21);
            this.txtSubDesc1.TabIndex = 13;
            // 
            // txtBinLocationMask
            // 
            this.txtBinLocationMask.Location = new System.Drawing.Point(180, 90);
            this.txtBinLocationMask.MaxLength = 50;
            this.txtBinLocationMask.Name = "txtBinLocationMask";
            this.txtBinLocationMask.Size = new System.Drawing.Size(292, 21);
            this.txtBinLocationMask.TabIndex = 12;
            // 
            // txtExtDescMask
            // 
            this.txtExtDescMask.Location = new System.Drawing.Point(180, 63);
            this.txtExtDescMask.MaxLength = 50;
            this.txtExtDescMask.Name = "txtExtDescMask";
            this.txtExtDescMask.Size = new System.Drawing.Size(292, 21);
            this.txtExtDescMask.TabIndex = 11;
            // 
            // txtDescMask
            // 
            this.txtDescMask.Location = new System.Drawing.Point(180, 36);
            this.txtDescMask.MaxLength = 50;
            this.txtDescMask.Name = "txtDescMask";
            this.txtDescMask.Size = new System.Drawing.Size(292, 21);
            this.txtDescMask.TabIndex = 10;
            // 
            // txtLookupCodeMask
            // 
            this.txtLookupCodeMask.Location = new System.Drawing.Point(180, 10);
            this.txtLookupCodeMask.MaxLength = 50;
            this.txtLookupCodeMask.Name = "txtLookupCodeMask";
            this.txtLookupCodeMask.Size = new System.Drawing.Size(292, 21);
            this.txtLookupCodeMask.TabIndex = 9;
            // 
            // btnChieldQty
            // 
            appearance3.TextHAlignAsString = "Left";
            this.btnChieldQty.Appearance = appearance3;
            this.btnChieldQty.Location = new System.Drawing.Point(5, 227);
            this.btnChieldQty.Name = "btnChieldQty";
            this.btnChieldQty.Size = new System.Drawing.Size(151, 23);
            this.btnChieldQty.TabIndex = 8;
            this.btnChieldQty.Text = "Child Description:";
            // 
            // btnChieldLookupcode
            // 
            appearance4.TextHAlignAsString = "Left";
            this.btnChieldLookupcode.Appearance = appearance4;
            this.btnChieldLookupcode.Location = new System.Drawing.Point(5, 200);
            this.btnChieldLookupcode.Name = "btnChieldLookupcode";
            this.btnChieldLookupcode.Size = new System.Drawing.Size(151, 23);
            this.btnChieldLookupcode.TabIndex = 7;
            this.btnChieldLookupcode.Text = "Child Lookup Code:";
            // 
            // btnSubDesc3
            // 
            appearance5.TextHAlignAsString = "Left";
            this.btnSubDesc3.Appearance = appearance5;
            this.btnSubDesc3.Location = new System.Drawing.Point(5, 172);
            this.btnSubDesc3.Name = "btnSubDesc3";
            this.btnSubDesc3.Size = new System.Drawing.Size(151, 23);
            this.btnSubDesc3.TabIndex = 6;
            this.btnSubDesc3.Text = "Sub Description 3:";
            // 
            // btnSubDesc2
            // 
            appearance6.TextHAlignAsString = "Left";
            this.btnSubDesc2.Appearance = appearance6;
            this.btnSubDesc2.Location = new System.Drawing.Point(5, 145);
            this.btnSubDesc2.Name = "btnSubDesc2";
            this.btnSubDesc2.Size = new System.Drawing.Size(151, 23);
            this.btnSubDesc2.TabIndex = 5;
            this.btnSubDesc2.Text = "Sub Description 2:";
            // 
            // btnSubDesc1
            // 
            appearance7.TextHAlignAsString = "Left";
            this.btnSubDesc1.Appearance = appearance7;
            this.btnSubDesc1.Location = new System.Drawing.Point(5, 118);
            this.btnSubDesc1.Name = "btnSubDesc1";
            this.btnSubDesc1.Size = new System.Drawing.Size(151, 23);
            this.btnSubDesc1.TabIndex = 4;
            this.btnSubDesc1.Text = "Sub Description 1:";
            // 
            // btnBin
            // 
            appearance8.TextHAlignAsString = "Left";
            this.btnBin.Appearance = appearance8;
            this.btnBin.Location = new System.Drawing.Point(5, 90);
            this.btnBin.Name = "btnBin";
            this.btnBin.Size = new System.Drawing.Size(151, 23);
            this.btnBin.TabIndex = 3;
            this.btnBin.Text = "BinLocation:";
            // 
            // btnExtDesc
            // 
            appearance9.TextHAlignAsString = "Left";
            this.btnExtDesc.Appearance = appearance9;
            this.btnExtDesc.Location = new System.Drawing.Point(5, 63);
            this.btnExtDesc.Name = "btnExtDesc";
            this.btnExtDesc.Size = new System.Drawing.Size(151, 23);
            this.btnExtDesc.TabIndex = 2;
            this.btnExtDesc.Text = "Ext. Description:";
            // 
            // btnDesc
            // 
            appearance10.TextHAlignAsString = "Left";
            this.btnDesc.Appearance = appearance10;
            this.btnDesc.Location = new System.Drawing.Point(5, 35);
            this.btnDesc.Name = "btnDesc";
            this.btnDesc.Size = new System.Drawing.Size(151, 23);
            this.btnDesc.TabIndex = 1;
            this.btnDesc.Text = "Description:";
            // 
            // btnItemLookupCode
            // 
            appearance11.TextHAlignAsString = "Left";
            this.btnItemLookupCode.Appearance = appearance11;
            this.btnItemLookupCode.Location = new System.Drawing.Point(5, 9);
            this.btnItemLookupCode.Name = "btnItemLookupCode";
            this.btnItemLookupCode.Size = new System.Drawing.Size(151, 23);
            this.btnItemLookupCode.TabIndex = 0;
            this.btnItemLookupCode.Text = "Item Lookup Code:";
            // 
            // ultraTabPageControl2
            // 
            this.ultraTabPageControl2.Controls.Add(this.ultraPanel4);
            this.ultraTabPageControl2.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabPageControl2.Name = "ultraTabPageControl2";
            this.ultraTabPageControl2.Size = new System.Drawing.Size(553, 292);
            // 
            // ultraPanel4
            // 
            this.ultraPanel4.ClientArea.Controls.Add(this.txtSuppTaxRateDefaults);
            this.ultraPanel4.ClientArea.Controls.Add(this.cmbBarCodeDeafults);
            this.ultraPanel4.ClientArea.Controls.Add(this.cmbDefaultItemTax);
            this.ultraPanel4.ClientArea.Controls.Add(this.lblDefaultsTaxRate);
            this.ultraPanel4.ClientArea.Controls.Add(this.lblDefaultBarCode);
            this.ultraPanel4.ClientArea.Controls.Add(this.ultraLabel9);
            this.ultraPanel4.Location = new System.Drawing.Point(0, 0);
            this.ultraPanel4.Name = "ultraPanel4";
            this.ultraPanel4.Size = new System.Drawing.Size(559, 295);
            this.ultraPanel4.TabIndex = 0;
            // 
            // txtSuppTaxRateDefaults
            // 
            this.txtSuppTaxRateDefaults.Location = new System.Drawing.Point(109, 74);
            this.txtSuppTaxRateDefaults.Name = "txtSuppTaxRateDefaults";
            this.txtSuppTaxRateDefaults.PromptChar = ' ';
            this.txtSuppTaxRateDefaults.Size = new System.Drawing.Size(100, 21);
            this.txtSuppTaxRateDefaults.TabIndex = 8;
            // 
            // cmbBarCodeDeafults
            // 
            this.cmbBarCodeDeafults.DropDownStyle = Infragistics.Win.DropDownStyle.DropDown;
            this.cmbBarCodeDeafults.Location = new System.Drawing.Point(109, 45);
            this.cmbBarCodeDeafults.Name = "cmbBarCodeDeafults";
            this.cmbBarCodeDeafults.Size = new System.Drawing.Size(240, 21);
            this.cmbBarCodeDeafults.TabIndex = 7;
            // 
            // cmbDefaultItemTax
            // 
            this.cmbDefaultItemTax.DropDownStyle = Infragistics.Win.DropDownStyle.DropDown;
            this.cmbDefaultItemTax.Location = new System.Drawing.Point(109, 16);
            this.cmbDefaultItemTax.Name = "cmbDefaultItemTax";
            this.cmbDefaultItemTax.Size = new System.Drawing.Size(240, 21);
            this.cmbDefaultItemTax.TabIndex = 6;
            // 
            // lblDefaultsTaxRate
            // 
            this.lblDefaultsTaxRate.Location = new System.Drawing.Point(5, 75);
            this.lblDefaultsTaxRate.Name = "lblDefaultsTaxRate";
            this.lblDefaultsTaxRate.Size = new System.Drawing.Size(100, 23);
            this.lblDefaultsTaxRate.TabIndex = 2;
            this.lblDefaultsTaxRate.Text = "Supplier Tax Rate:";
            // 
            // lblDefaultBarCode
            // 
            this.lblDefaultBarCode.Location = new System.Drawing.Point(5, 46);
            this.lblDefaultBarCode.Name = "lblDefaultBarCode";
            this.lblDefaultBarCode.Size = new System.Drawing.Size(100, 23);
            this.lblDefaultBarCode.TabIndex = 1;
            this.lblDefaultBarCode.Text = "BarCode:";
            // 
            // ultraLabel9
            // 
            this.ultraLabel9.Location = new System.Drawing.Point(5, 20);
            this.ultraLabel9.Name = "ultraLabel9";
            this.ultraLabel9.Size = new System.Drawing.Size(100, 23);
            this.ultraLabel9.TabIndex = 0;
            this.ultraLabel9.Text = "Tax:";
            // 
            // utbItemCreate
            // 
            this.utbItemCreate.Controls.Add(this.ultraTabSharedControlsPage3);
            this.utbItemCreate.Controls.Add(this.ultraTabPageControl12);
            this.utbItemCreate.Controls.Add(this.ultraTabPageControl13);
            this.utbItemCreate.Controls.Add(this.ultraTabPageControl14);
            this.utbItemCreate.Controls.Add(this.ultraTabPageControl15);
            this.utbItemCreate.Controls.Add(this.ultraTabPageControl16);
            this.utbItemCreate.Controls.Add(this.ultraTabPageControl17);
            this.utbItemCreate.Controls.Add(this.ultraTabPageControl20);
            this.utbItemCreate.Location = new System.Drawing.Point(0, 0);
            this.utbItemCreate.Name = "utbItemCreate";
            this.utbItemCreate.SharedControlsPage = this.ultraTabSharedControlsPage3;
            this.utbItemCreate.Size = new System.Drawing.Size(200, 100);
            this.utbItemCreate.TabIndex = 0;
            // 
            // ultraTabSharedControlsPage3
            // 
            this.ultraTabSharedControlsPage3.Location = new System.Drawing.Point(1, 20);
            this.ultraTabSharedControlsPage3.Name = "ultraTabSharedControlsPage3";
            this.ultraTabSharedControlsPage3.Size = new System.Drawing.Size(196, 77);
            // 
            // ultraTabPageControl12
            // 
            this.ultraTabPageControl12.Controls.Add(this.chkSupplierCurr);
            this.ultraTabPageControl12.Controls.Add(this.chkItemAlise);
            this.ultraTabPageControl12.Controls.Add(this.chkMatrixAtt);
            this.ultraTabPageControl12.Controls.Add(this.txtLookupCodeLength);
            this.ultraTabPageControl12.Controls.Add(this.cmbLookupCodeCheck);
            this.ultraTabPageControl12.Controls.Add(this.chkMatrixSeq);
            this.ultraTabPageControl12.Controls.Add(this.ultraLabel2);
            this.ultraTabPageControl12.Controls.Add(this.lblLookUpLength);
            this.ultraTabPageControl12.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabPageControl12.Name = "ultraTabPageControl12";
            this.ultraTabPageControl12.Size = new System.Drawing.Size(657, 254);
            // 
            // chkSupplierCurr
            // 
            this.chkSupplierCurr.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.chkSupplierCurr.Location = new System.Drawing.Point(19, 154);
            this.chkSupplierCurr.Name = "chkSupplierCurr";
            this.chkSupplierCurr.Size = new System.Drawing.Size(357, 20);
            this.chkSupplierCurr.TabIndex = 40;
            this.chkSupplierCurr.Text = "Show Cost In Supplier Currency";
            // 
            // chkItemAlise
            // 
            this.chkItemAlise.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.chkItemAlise.Location = new System.Drawing.Point(19, 127);
            this.chkItemAlise.Name = "chkItemAlise";
            this.chkItemAlise.Size = new System.Drawing.Size(357, 20);
            this.chkItemAlise.TabIndex = 39;
            this.chkItemAlise.Text = "Create Item Aliases";
            // 
            // chkMatrixAtt
            // 
            this.chkMatrixAtt.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.chkMatrixAtt.Location = new System.Drawing.Point(19, 100);
            this.chkMatrixAtt.Name = "chkMatrixAtt";
            this.chkMatrixAtt.Size = new System.Drawing.Size(357, 20);
            this.chkMatrixAtt.TabIndex = 38;
            this.chkMatrixAtt.Text = "Use Matrix Attributes";
            this.chkMatrixAtt.CheckedChanged += new System.EventHandler(this.chkMatrixAtt_CheckedChanged);
            // 
            // txtLookupCodeLength
            // 
            this.txtLookupCodeLength.Location = new System.Drawing.Point(183, 14);
            this.txtLookupCodeLength.MaxValue = 25;
            this.txtLookupCodeLength.MinValue = 0;
            this.txtLookupCodeLength.Name = "txtLookupCodeLength";
            this.txtLookupCodeLength.PromptChar = ' ';
            this.txtLookupCodeLength.Size = new System.Drawing.Size(193, 21);
            this.txtLookupCodeLength.SpinButtonDisplayStyle = Infragistics.Win.ButtonDisplayStyle.Always;
            this.txtLookupCodeLength.SpinIncrement = 1;
            this.txtLookupCodeLength.TabIndex = 37;
            // 
            // cmbLookupCodeCheck
            // 
            this.cmbLookupCodeCheck.DropDownStyle = Infragistics.Win.DropDownStyle.DropDown;
            this.cmbLookupCodeCheck.Location = new System.Drawing.Point(183, 44);
            this.cmbLookupCodeCheck.Name = "cmbLookupCodeCheck";
            this.cmbLookupCodeCheck.Size = new System.Drawing.Size(193, 21);
            this.cmbLookupCodeCheck.TabIndex = 36;
            // 
            // chkMatrixSeq
            // 
            this.chkMatrixSeq.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.chkMatrixSeq.Location = new System.Drawing.Point(19, 74);
            this.chkMatrixSeq.Name = "chkMatrixSeq";
            this.chkMatrixSeq.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.chkMatrixSeq.Size = new System.Drawing.Size(357, 20);
            this.chkMatrixSeq.TabIndex = 34;
            this.chkMatrixSeq.Text = "Use Sequential Number In Matrix";
            this.chkMatrixSeq.CheckedChanged += new System.EventHandler(this.chkMatrixSeq_CheckedChanged);
            // 
            // ultraLabel2
            // 
            this.ultraLabel2.Location = new System.Drawing.Point(19, 44);
            this.ultraLabel2.Name = "ultraLabel2";
            this.ultraLabel2.Size = new System.Drawing.Size(147, 23);
            this.ultraLabel2.TabIndex = 33;
            this.ultraLabel2.Text = "Lookup Code Length Check";
            // 
            // lblLookUpLength
            // 
            this.lblLookUpLength.Location = new System.Drawing.Point(19, 14);
            this.lblLookUpLength.Name = "lblLookUpLength";
            this.lblLookUpLength.Size = new System.Drawing.Size(147, 23);
            this.lblLookUpLength.TabIndex = 32;
            this.lblLookUpLength.Text = "Lookup Code Length";
            // 
            // ultraTabPageControl13
            // 
            this.ultraTabPageControl13.Controls.Add(this.chkBinLocation);
            this.ultraTabPageControl13.Controls.Add(this.chkWeight);
            this.ultraTabPageControl13.Controls.Add(this.chksubDesc3);
            this.ultraTabPageControl13.Controls.Add(this.chksubDesc2);
            this.ultraTabPageControl13.Controls.Add(this.chksubDesc1);
            this.ultraTabPageControl13.Controls.Add(this.chkCategory);
            this.ultraTabPageControl13.Controls.Add(this.chkDepartment);
            this.ultraTabPageControl13.Controls.Add(this.chkExtDescription);
            this.ultraTabPageControl13.Controls.Add(this.chkDescription);
            this.ultraTabPageControl13.Location = new System.Drawing.Point(1, 23);
            this.ultraTabPageControl13.Name = "ultraTabPageControl13";
            this.ultraTabPageControl13.Size = new System.Drawing.Size(657, 254);
            // 
            // chkBinLocation
            // 
            this.chkBinLocation.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.chkBinLocation.Location = new System.Drawing.Point(19, 211);
            this.chkBinLocation.Name = "chkBinLocation";
            this.chkBinLocation.Size = new System.Drawing.Size(256, 20);
            this.chkBinLocation.TabIndex = 8;
            this.chkBinLocation.Text = "BinLocation";
            // 
            // chkWeight
            // 
            this.chkWeight.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.chkWeight.Location = new System.Drawing.Point(19, 185);
            this.chkWeight.Name = "chkWeight";
            this.chkWeight.Size = new System.Drawing.Size(256, 20);
            this.chkWeight.TabIndex = 7;
            this.chkWeight.Text = "Weight";
            // 
            // chksubDesc3
            // 
            this.chksubDesc3.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.chksubDesc3.Location = new System.Drawing.Point(19, 159);
            this.chksubDesc3.Name = "chksubDesc3";
            this.chksubDesc3.Size = new System.Drawing.Size(256, 20);
            this.chksubDesc3.TabIndex = 6;
            this.chksubDesc3.Text = "Sub Description 3";
            // 
            // chksubDesc2
            // 
            this.chksubDesc2.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.chksubDesc2.Location = new System.Drawing.Point(19, 133);
            this.chksubDesc2.Name = "chksubDesc2";
            this.chksubDesc2.Size = new System.Drawing.Size(256, 20);
            this.chksubDesc2.TabIndex = 5;
            this.chksubDesc2.Text = "Sub Description 2";
            // 
            // chksubDesc1
            // 
            this.chksubDesc1.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.chksubDesc1.Location = new System.Drawing.Point(19, 107);
            this.chksubDesc1.Name = "chksubDesc1";
            this.chksubDesc1.Size = new System.Drawing.Size(256, 20);
            this.chksubDesc1.TabIndex = 4;
            this.chksubDesc1.Text = "Sub Description 1";
            // 
            // chkCategory
            // 
            this.chkCategory.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.chkCategory.Location = new System.Drawing.Point(19, 81);
            this.chkCategory.Name = "chkCategory";
            this.chkCategory.Size = new System.Drawing.Size(256, 20);
            this.chkCategory.TabIndex = 3;
            this.chkCategory.Text = "Category";
            // 
            // chkDepartment
            // 
            this.chkDepartment.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.chkDepartment.Location = new System.Drawing.Point(19, 55);
            this.chkDepartment.Name = "chkDepartment";
            this.chkDepartment.Size = new System.Drawing.Size(256, 20);
            this.chkDepartment.TabIndex = 2;
            this.chkDepartment.Text = "Deaprtment";
            // 
            // chkExtDescription
            // 
            this.chkExtDescription.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.chkExtDescription.Location = new System.Drawing.Point(19, 29);
            this.chkExtDescription.Name = "chkExtDescription";
            this.chkExtDescription.Size = new System.Drawing.Size(256, 20);
            this.chkExtDescription.TabIndex = 1;
            this.chkExtDescription.Text = "Ext. Description";
            // 
            // chkDescription
            // 
            this.chkDescription.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.chkDescription.Location = new System.Drawing.Point(19, 3);
            this.chkDescription.Name = "chkDescription";
            this.chkDescription.Size = new System.Drawing.Size(256, 20);
            this.chkDescription.TabIndex = 0;
            this.chkDescription.Text = "Description";
            // 
            // ultraTabPageControl14
            // 
            this.ultraTabPageControl14.Controls.Add(this.txtCalcOrder);
            this.ultraTabPageControl14.Controls.Add(this.txtPriceC);
            this.ultraTabPageControl14.Controls.Add(this.txtPriceB);
            this.ultraTabPageControl14.Controls.Add(this.txtPriceA);
            this.ultraTabPageControl14.Controls.Add(this.txtPrice);
            this.ultraTabPageControl14.Controls.Add(this.txtRCost);
            this.ultraTabPageControl14.Controls.Add(this.txtCost);
            this.ultraTabPageControl14.Controls.Add(this.lblCalcOrder);
            this.ultraTabPageControl14.Controls.Add(this.lblPriceC);
            this.ultraTabPageControl14.Controls.Add(this.lblPriceB);
            this.ultraTabPageControl14.Controls.Add(this.lblPriceA);
            this.ultraTabPageControl14.Controls.Add(this.lblPrice);
            this.ultraTabPageControl14.Controls.Add(this.lblRCost);
            this.ultraTabPageControl14.Controls.Add(this.lblCost);
            this.ultraTabPageControl14.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabPageControl14.Name = "ultraTabPageControl14";
            this.ultraTabPageControl14.Size = new System.Drawing.Size(657, 254);
            // 
            // txtCalcOrder
            // 
            this.txtCalcOrder.Location = new System.Drawing.Point(206, 171);
            this.txtCalcOrder.Name = "txtCalcOrder";
            this.txtCalcOrder.Size = new System.Drawing.Size(304, 21);
            this.txtCalcOrder.TabIndex = 13;
            this.txtCalcOrder.Text = "C;RC;P;PA;PB;PC";
            // 
            // txtPriceC
            // 
            this.txtPriceC.Location = new System.Drawing.Point(206, 143);
            this.txtPriceC.Name = "txtPriceC";
            this.txtPriceC.Size = new System.Drawing.Size(304, 21);
            this.txtPriceC.TabIndex = 12;
            // 
            // txtPriceB
            // 
            this.txtPriceB.Location = new System.Drawing.Point(206, 115);
            this.txtPriceB.Name = "txtPriceB";
            this.txtPriceB.Size = new System.Drawing.Size(304, 21);
            this.txtPriceB.TabIndex = 11;
            // 
            // txtPriceA
            // 
            this.txtPriceA.Location = new System.Drawing.Point(206, 87);
            this.txtPriceA.Name = "txtPriceA";
            this.txtPriceA.Size = new System.Drawing.Size(304, 21);
            this.txtPriceA.TabIndex = 10;
            // 
            // txtPrice
            // 
            this.txtPrice.Location = new System.Drawing.Point(206, 59);
            this.txtPrice.Name = "txtPrice";
            this.txtPrice.Size = new System.Drawing.Size(304, 21);
            this.txtPrice.TabIndex = 9;
            // 
            // txtRCost
            // 
            this.txtRCost.Location = new System.Drawing.Point(206, 31);
            this.txtRCost.Name = "txtRCost";
            this.txtRCost.Size = new System.Drawing.Size(304, 21);
            this.txtRCost.TabIndex = 8;
            // 
            // txtCost
            // 
            this.txtCost.Location = new System.Drawing.Point(206, 3);
            this.txtCost.Name = "txtCost";
            this.txtCost.Size = new System.Drawing.Size(304, 21);
            this.txtCost.TabIndex = 7;
            // 
            // lblCalcOrder
            // 
            this.lblCalcOrder.Location = new System.Drawing.Point(19, 171);
            this.lblCalcOrder.Name = "lblCalcOrder";
            this.lblCalcOrder.Size = new System.Drawing.Size(173, 23);
            this.lblCalcOrder.TabIndex = 6;
            this.lblCalcOrder.Text = "Calc. Order";
            // 
            // lblPriceC
            // 
            this.lblPriceC.Location = new System.Drawing.Point(19, 143);
            this.lblPriceC.Name = "lblPriceC";
            this.lblPriceC.Size = new System.Drawing.Size(173, 23);
            this.lblPriceC.TabIndex = 5;
            this.lblPriceC.Text = "Price C";
            // 
            // lblPriceB
            // 
            this.lblPriceB.Location = new System.Drawing.Point(19, 115);
            this.lblPriceB.Name = "lblPriceB";
            this.lblPriceB.Size = new System.Drawing.Size(173, 23);
            this.lblPriceB.TabIndex = 4;
            this.lblPriceB.Text = "Price B";
            // 
            // lblPriceA
            // 
            this.lblPriceA.Location = new System.Drawing.Point(19, 87);
            this.lblPriceA.Name = "lblPriceA";
            this.lblPriceA.Size = new System.Drawing.Size(173, 23);
            this.lblPriceA.TabIndex = 3;
            this.lblPriceA.Text = "Price A";
            // 
            // lblPrice
            // 
            this.lblPrice.Location = new System.Drawing.Point(19, 59);
            this.lblPrice.Name = "lblPrice";
            this.lblPrice.Size = new System.Drawing.Size(173, 23);
            this.lblPrice.TabIndex = 2;
            this.lblPrice.Text = "Price";
            // 
            // lblRCost
            // 
            this.lblRCost.Location = new System.Drawing.Point(19, 31);
            this.lblRCost.Name = "lblRCost";
            this.lblRCost.Size = new System.Drawing.Size(173, 23);
            this.lblRCost.TabIndex = 1;
            this.lblRCost.Text = "Replacement Cost";
            // 
            // lblCost
            // 
            this.lblCost.Location = new System.Drawing.Point(19, 3);
            this.lblCost.Name = "lblCost";
            this.lblCost.Size = new System.Drawing.Size(173, 23);
            this.lblCost.TabIndex = 0;
            this.lblCost.Text = "Cost";
            // 
            // ultraTabPageControl15
            // 
            this.ultraTabPageControl15.Controls.Add(this.btnChildDiscription);
            this.ultraTabPageControl15.Controls.Add(this.btnChildLCode);
            this.ultraTabPageControl15.Controls.Add(this.btnSDesc3);
            this.ultraTabPageControl15.Controls.Add(this.btnSDesc2);
            this.ultraTabPageControl15.Controls.Add(this.btnSDesc1);
            this.ultraTabPageControl15.Controls.Add(this.btnBinLocation);
            this.ultraTabPageControl15.Controls.Add(this.btnExtDiscription);
            this.ultraTabPageControl15.Controls.Add(this.btnDiscription);
            this.ultraTabPageControl15.Controls.Add(this.btnILCode);
            this.ultraTabPageControl15.Controls.Add(this.txtChildDiscription);
            this.ultraTabPageControl15.Controls.Add(this.txtChildLCode);
            this.ultraTabPageControl15.Controls.Add(this.txtSDesc3);
            this.ultraTabPageControl15.Controls.Add(this.txtSDesc2);
            this.ultraTabPageControl15.Controls.Add(this.txtSDesc1);
            this.ultraTabPageControl15.Controls.Add(this.txtBinLocation);
            this.ultraTabPageControl15.Controls.Add(this.txtExtDiscription);
            this.ultraTabPageControl15.Controls.Add(this.txtDiscription);
            this.ultraTabPageControl15.Controls.Add(this.txtILCode);
            this.ultraTabPageControl15.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabPageControl15.Name = "ultraTabPageControl15";
            this.ultraTabPageControl15.Size = new System.Drawing.Size(657, 254);
            // 
            // btnChildDiscription
            // 
            this.btnChildDiscription.Location = new System.Drawing.Point(19, 211);
            this.btnChildDiscription.Name = "btnChildDiscription";
            this.btnChildDiscription.Size = new System.Drawing.Size(160, 23);
            this.btnChildDiscription.TabIndex = 17;
            this.btnChildDiscription.Text = "Child Discription";
            // 
            // btnChildLCode
            // 
            this.btnChildLCode.Location = new System.Drawing.Point(19, 185);
            this.btnChildLCode.Name = "btnChildLCode";
            this.btnChildLCode.Size = new System.Drawing.Size(160, 23);
            this.btnChildLCode.TabIndex = 16;
            this.btnChildLCode.Text = "Child LookUp Code";
            // 
            // btnSDesc3
            // 
            this.btnSDesc3.Location = new System.Drawing.Point(19, 159);
            this.btnSDesc3.Name = "btnSDesc3";
            this.btnSDesc3.Size = new System.Drawing.Size(160, 23);
            this.btnSDesc3.TabIndex = 15;
            this.btnSDesc3.Text = "Sub Description 3";
            // 
            // btnSDesc2
            // 
            this.btnSDesc2.Location = new System.Drawing.Point(19, 133);
            this.btnSDesc2.Name = "btnSDesc2";
            this.btnSDesc2.Size = new System.Drawing.Size(160, 23);
            this.btnSDesc2.TabIndex = 14;
            this.btnSDesc2.Text = "Sub Description 2";
            // 
            // btnSDesc1
            // 
            this.btnSDesc1.Location = new System.Drawing.Point(19, 107);
            this.btnSDesc1.Name = "btnSDesc1";
            this.btnSDesc1.Size = new System.Drawing.Size(160, 23);
            this.btnSDesc1.TabIndex = 13;
            this.btnSDesc1.Text = "Sub Description 1";
            // 
            // btnBinLocation
            // 
            this.btnBinLocation.Location = new System.Drawing.Point(19, 81);
            this.btnBinLocation.Name = "btnBinLocation";
            this.btnBinLocation.Size = new System.Drawing.Size(160, 23);
            this.btnBinLocation.TabIndex = 12;
            this.btnBinLocation.Text = "BinLocation";
            // 
            // btnExtDiscription
            // 
            this.btnExtDiscription.Location = new System.Drawing.Point(19, 55);
            this.btnExtDiscription.Name = "btnExtDiscription";
            this.btnExtDiscription.Size = new System.Drawing.Size(160, 23);
            this.btnExtDiscription.TabIndex = 11;
            this.btnExtDiscription.Text = "Ext. Description";
            // 
            // btnDiscription
            // 
            this.btnDiscription.Location = new System.Drawing.Point(19, 29);
            this.btnDiscription.Name = "btnDiscription";
            this.btnDiscription.Size = new System.Drawing.Size(160, 23);
            this.btnDiscription.TabIndex = 10;
            this.btnDiscription.Text = "Description";
            // 
            // btnILCode
            // 
            this.btnILCode.Location = new System.Drawing.Point(19, 3);
            this.btnILCode.Name = "btnILCode";
            this.btnILCode.Size = new System.Drawing.Size(160, 23);
            this.btnILCode.TabIndex = 9;
            this.btnILCode.Text = "Item LookUp Code";
            this.btnILCode.Click += new System.EventHandler(this.btnILCode_Click);
            // 
            // txtChildDiscription
            // 
            this.txtChildDiscription.Location = new System.Drawing.Point(206, 211);
            this.txtChildDiscription.Name = "txtChildDiscription";
            this.txtChildDiscription.Size = new System.Drawing.Size(272, 21);
            this.txtChildDiscription.TabIndex = 8;
            // 
            // txtChildLCode
            // 
            this.txtChildLCode.Location = new System.Drawing.Point(206, 185);
            this.txtChildLCode.Name = "txtChildLCode";
            this.txtChildLCode.Size = new System.Drawing.Size(272, 21);
            this.txtChildLCode.TabIndex = 7;
            // 
            // txtSDesc3
            // 
            this.txtSDesc3.Location = new System.Drawing.Point(206, 159);
            this.txtSDesc3.Name = "txtSDesc3";
            this.txtSDesc3.Size = new System.Drawing.Size(272, 21);
            this.txtSDesc3.TabIndex = 6;
            // 
            // txtSDesc2
            // 
            this.txtSDesc2.Location = new System.Drawing.Point(206, 133);
            this.txtSDesc2.Name = "txtSDesc2";
            this.txtSDesc2.Size = new System.Drawing.Size(272, 21);
            this.txtSDesc2.TabIndex = 5;
            // 
            // txtSDesc1
            // 
            this.txtSDesc1.Location = new System.Drawing.Point(206, 107);
            this.txtSDesc1.Name = "txtSDesc1";
            this.txtSDesc1.Size = new System.Drawing.Size(272, 21);
            this.txtSDesc1.TabIndex = 4;
            // 
            // txtBinLocation
            // 
            this.txtBinLocation.Location = new System.Drawing.Point(206, 81);
            this.txtBinLocation.Name = "txtBinLocation";
            this.txtBinLocation.Size = new System.Drawing.Size(272, 21);
            this.txtBinLocation.TabIndex = 3;
            // 
            // txtExtDiscription
            // 
            this.txtExtDiscription.Location = new System.Drawing.Point(206, 55);
            this.txtExtDiscription.Name = "txtExtDiscription";
            this.txtExtDiscription.Size = new System.Drawing.Size(272, 21);
            this.txtExtDiscription.TabIndex = 2;
            // 
            // txtDiscription
            // 
            this.txtDiscription.Location = new System.Drawing.Point(206, 29);
            this.txtDiscription.Name = "txtDiscription";
            this.txtDiscription.Size = new System.Drawing.Size(272, 21);
            this.txtDiscription.TabIndex = 1;
            // 
            // txtILCode
            // 
            this.txtILCode.Location = new System.Drawing.Point(206, 3);
            this.txtILCode.Name = "txtILCode";
            this.txtILCode.Size = new System.Drawing.Size(272, 21);
            this.txtILCode.TabIndex = 0;
            this.txtILCode.Text = "%N{5}";
            // 
            // ultraTabPageControl16
            // 
            this.ultraTabPageControl16.Controls.Add(this.lblLookupCodeAtt);
            this.ultraTabPageControl16.Controls.Add(this.btnAttLookupCode);
            this.ultraTabPageControl16.Controls.Add(this.txtLCAttr);
            this.ultraTabPageControl16.Controls.Add(this.txtMatrixDesc);
            this.ultraTabPageControl16.Controls.Add(this.txtMatrixLookupCode);
            this.ultraTabPageControl16.Controls.Add(this.txtSDescMatrix3);
            this.ultraTabPageControl16.Controls.Add(this.txtSDescMatrix2);
            this.ultraTabPageControl16.Controls.Add(this.txtSDescMatrix1);
            this.ultraTabPageControl16.Controls.Add(this.txtBinLocationMatrix);
            this.ultraTabPageControl16.Controls.Add(this.txtExtDescriptionMatrix);
            this.ultraTabPageControl16.Controls.Add(this.txtDescriptionMatrix);
            this.ultraTabPageControl16.Controls.Add(this.txtILCodeMatrix);
            this.ultraTabPageControl16.Controls.Add(this.btnMatrixDesc);
            this.ultraTabPageControl16.Controls.Add(this.btnMatrixLookupCode);
            this.ultraTabPageControl16.Controls.Add(this.btnSDescMatrix3);
            this.ultraTabPageControl16.Controls.Add(this.btnSDescMatrix2);
            this.ultraTabPageControl16.Controls.Add(this.btnSDescMatrix1);
            this.ultraTabPageControl16.Controls.Add(this.btnBinLocationMatrix);
            this.ultraTabPageControl16.Controls.Add(this.btnExtDescriptionMatrix);
            this.ultraTabPageControl16.Controls.Add(this.btnDescriptionMatrix);
            this.ultraTabPageControl16.Controls.Add(this.btnILCodeMatrix);
            this.ultraTabPageControl16.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabPageControl16.Name = "ultraTabPageControl16";
            this.ultraTabPageControl16.Size = new System.Drawing.Size(657, 254);
            // 
            // lblLookupCodeAtt
            // 
            this.lblLookupCodeAtt.Location = new System.Drawing.Point(366, 227);
            this.lblLookupCodeAtt.Name = "lblLookupCodeAtt";
            this.lblLookupCodeAtt.Size = new System.Drawing.Size(117, 23);
            this.lblLookupCodeAtt.TabIndex = 20;
            this.lblLookupCodeAtt.Text = "(%P/A%T)";
            // 
            // btnAttLookupCode
            // 
            this.btnAttLookupCode.Location = new System.Drawing.Point(19, 227);
            this.btnAttLookupCode.Name = "btnAttLookupCode";
            this.btnAttLookupCode.Size = new System.Drawing.Size(160, 23);
            this.btnAttLookupCode.TabIndex = 19;
            this.btnAttLookupCode.Text = "Attribute Lookup Code";
            // 
            // txtLCAttr
            // 
            this.txtLCAttr.Location = new System.Drawing.Point(211, 227);
            this.txtLCAttr.Name = "txtLCAttr";
            this.txtLCAttr.Size = new System.Drawing.Size(148, 21);
            this.txtLCAttr.TabIndex = 18;
            // 
            // txtMatrixDesc
            // 
            this.txtMatrixDesc.Location = new System.Drawing.Point(211, 203);
            this.txtMatrixDesc.Name = "txtMatrixDesc";
            this.txtMatrixDesc.Size = new System.Drawing.Size(272, 21);
            this.txtMatrixDesc.TabIndex = 17;
            // 
            // txtMatrixLookupCode
            // 
            this.txtMatrixLookupCode.Location = new System.Drawing.Point(211, 178);
            this.txtMatrixLookupCode.Name = "txtMatrixLookupCode";
            this.txtMatrixLookupCode.Size = new System.Drawing.Size(272, 21);
            this.txtMatrixLookupCode.TabIndex = 16;
            // 
            // txtSDescMatrix3
            // 
            this.txtSDescMatrix3.Location = new System.Drawing.Point(211, 153);
            this.txtSDescMatrix3.Name = "txtSDescMatrix3";
            this.txtSDescMatrix3.Size = new System.Drawing.Size(272, 21);
            this.txtSDescMatrix3.TabIndex = 15;
            // 
            // txtSDescMatrix2
            // 
            this.txtSDescMatrix2.Location = new System.Drawing.Point(211, 128);
            this.txtSDescMatrix2.Name = "txtSDescMatrix2";
            this.txtSDescMatrix2.Size = new System.Drawing.Size(272, 21);
            this.txtSDescMatrix2.TabIndex = 14;
            // 
            // txtSDescMatrix1
            // 
            this.txtSDescMatrix1.Location = new System.Drawing.Point(211, 103);
            this.txtSDescMatrix1.Name = "txtSDescMatrix1";
            this.txtSDescMatrix1.Size = new System.Drawing.Size(272, 21);
            this.txtSDescMatrix1.TabIndex = 13;
            // 
            // txtBinLocationMatrix
            // 
            this.txtBinLocationMatrix.Location = new System.Drawing.Point(211, 78);
            this.txtBinLocationMatrix.Name = "txtBinLocationMatrix";
            this.txtBinLocationMatrix.Size = new System.Drawing.Size(272, 21);
            this.txtBinLocationMatrix.TabIndex = 12;
            // 
            // txtExtDescriptionMatrix
            // 
            this.txtExtDescriptionMatrix.Location = new System.Drawing.Point(211, 53);
            this.txtExtDescriptionMatrix.Name = "txtExtDescriptionMatrix";
            this.txtExtDescriptionMatrix.Size = new System.Drawing.Size(272, 21);
            this.txtExtDescriptionMatrix.TabIndex = 11;
            // 
            // txtDescriptionMatrix
            // 
            this.txtDescriptionMatrix.Location = new System.Drawing.Point(211, 28);
            this.txtDescriptionMatrix.Name = "txtDescriptionMatrix";
            this.txtDescriptionMatrix.Size = new System.Drawing.Size(272, 21);
            this.txtDescriptionMatrix.TabIndex = 10;
            // 
            // txtILCodeMatrix
            // 
            this.txtILCodeMatrix.Location = new System.Drawing.Point(211, 3);
            this.txtILCodeMatrix.Name = "txtILCodeMatrix";
            this.txtILCodeMatrix.Size = new System.Drawing.Size(272, 21);
            this.txtILCodeMatrix.TabIndex = 9;
            this.txtILCodeMatrix.Text = "%P%K{2}";
            // 
            // btnMatrixDesc
            // 
            this.btnMatrixDesc.Location = new System.Drawing.Point(19, 203);
            this.btnMatrixDesc.Name = "btnMatrixDesc";
            this.btnMatrixDesc.Size = new System.Drawing.Size(160, 23);
            this.btnMatrixDesc.TabIndex = 8;
            this.btnMatrixDesc.Text = "Matrix Description";
            // 
            // btnMatrixLookupCode
            // 
            this.btnMatrixLookupCode.Location = new System.Drawing.Point(19, 178);
            this.btnMatrixLookupCode.Name = "btnMatrixLookupCode";
            this.btnMatrixLookupCode.Size = new System.Drawing.Size(160, 23);
            this.btnMatrixLookupCode.TabIndex = 7;
            this.btnMatrixLookupCode.Text = "Matrix Lookup Code";
            // 
            // btnSDescMatrix3
            // 
            this.btnSDescMatrix3.Location = new System.Drawing.Point(19, 153);
            this.btnSDescMatrix3.Name = "btnSDescMatrix3";
            this.btnSDescMatrix3.Size = new System.Drawing.Size(160, 23);
            this.btnSDescMatrix3.TabIndex = 6;
            this.btnSDescMatrix3.Text = "Sub Description 3";
            // 
            // btnSDescMatrix2
            // 
            this.btnSDescMatrix2.Location = new System.Drawing.Point(19, 128);
            this.btnSDescMatrix2.Name = "btnSDescMatrix2";
            this.btnSDescMatrix2.Size = new System.Drawing.Size(160, 23);
            this.btnSDescMatrix2.TabIndex = 5;
            this.btnSDescMatrix2.Text = "Sub Description 2";
            // 
            // btnSDescMatrix1
            // 
            this.btnSDescMatrix1.Location = new System.Drawing.Point(19, 103);
            this.btnSDescMatrix1.Name = "btnSDescMatrix1";
            this.btnSDescMatrix1.Size = new System.Drawing.Size(160, 23);
            this.btnSDescMatrix1.TabIndex = 4;
            this.btnSDescMatrix1.Text = "Sub Description 1";
            // 
            // btnBinLocationMatrix
            // 
            this.btnBinLocationMatrix.Location = new System.Drawing.Point(19, 78);
            this.btnBinLocationMatrix.Name = "btnBinLocationMatrix";
            this.btnBinLocationMatrix.Size = new System.Drawing.Size(160, 23);
            this.btnBinLocationMatrix.TabIndex = 3;
            this.btnBinLocationMatrix.Text = "BinLocation";
            // 
            // btnExtDescriptionMatrix
            // 
            this.btnExtDescriptionMatrix.Location = new System.Drawing.Point(19, 53);
            this.btnExtDescriptionMatrix.Name = "btnExtDescriptionMatrix";
            this.btnExtDescriptionMatrix.Size = new System.Drawing.Size(160, 23);
            this.btnExtDescriptionMatrix.TabIndex = 2;
            this.btnExtDescriptionMatrix.Text = "Ext. Description";
            // 
            // btnDescriptionMatrix
            // 
            this.btnDescriptionMatrix.Location = new System.Drawing.Point(19, 28);
            this.btnDescriptionMatrix.Name = "btnDescriptionMatrix";
            this.btnDescriptionMatrix.Size = new System.Drawing.Size(160, 23);
            this.btnDescriptionMatrix.TabIndex = 1;
            this.btnDescriptionMatrix.Text = "Description";
            // 
            // btnILCodeMatrix
            // 
            this.btnILCodeMatrix.Location = new System.Drawing.Point(19, 3);
            this.btnILCodeMatrix.Name = "btnILCodeMatrix";
            this.btnILCodeMatrix.Size = new System.Drawing.Size(160, 23);
            this.btnILCodeMatrix.TabIndex = 0;
            this.btnILCodeMatrix.Text = "Item LookUp Code";
            // 
            // ultraTabPageControl17
            // 
            this.ultraTabPageControl17.Controls.Add(this.txtSuppTaxRate);
            this.ultraTabPageControl17.Controls.Add(this.cmbBarCode);
            this.ultraTabPageControl17.Controls.Add(this.cmbTax);
            this.ultraTabPageControl17.Controls.Add(this.lblSuppTaxRate);
            this.ultraTabPageControl17.Controls.Add(this.lblBarcode);
            this.ultraTabPageControl17.Controls.Add(this.lblTax);
            this.ultraTabPageControl17.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabPageControl17.Name = "ultraTabPageControl17";
            this.ultraTabPageControl17.Size = new System.Drawing.Size(657, 254);
            // 
            // txtSuppTaxRate
            // 
            this.txtSuppTaxRate.FormatString = "";
            this.txtSuppTaxRate.Location = new System.Drawing.Point(182, 61);
            this.txtSuppTaxRate.Name = "txtSuppTaxRate";
            this.txtSuppTaxRate.PromptChar = ' ';
            this.txtSuppTaxRate.Size = new System.Drawing.Size(202, 21);
            this.txtSuppTaxRate.TabIndex = 5;
            // 
            // cmbBarCode
            // 
            this.cmbBarCode.DropDownStyle = Infragistics.Win.DropDownStyle.DropDown;
            this.cmbBarCode.Location = new System.Drawing.Point(182, 33);
            this.cmbBarCode.Name = "cmbBarCode";
            this.cmbBarCode.Size = new System.Drawing.Size(202, 21);
            this.cmbBarCode.TabIndex = 4;
            // 
            // cmbTax
            // 
            this.cmbTax.DropDownStyle = Infragistics.Win.DropDownStyle.DropDown;
            this.cmbTax.Location = new System.Drawing.Point(182, 5);
            this.cmbTax.Name = "cmbTax";
            this.cmbTax.Size = new System.Drawing.Size(202, 21);
            this.cmbTax.TabIndex = 3;
            // 
            // lblSuppTaxRate
            // 
            this.lblSuppTaxRate.Location = new System.Drawing.Point(21, 63);
            this.lblSuppTaxRate.Name = "lblSuppTaxRate";
            this.lblSuppTaxRate.Size = new System.Drawing.Size(131, 23);
            this.lblSuppTaxRate.TabIndex = 2;
            this.lblSuppTaxRate.Text = "Supplier Tax Rate";
            // 
            // lblBarcode
            // 
            this.lblBarcode.Location = new System.Drawing.Point(21, 33);
            this.lblBarcode.Name = "lblBarcode";
            this.lblBarcode.Size = new System.Drawing.Size(131, 23);
            this.lblBarcode.TabIndex = 1;
            this.lblBarcode.Text = "Barcode";
            // 
            // lblTax
            // 
            this.lblTax.Location = new System.Drawing.Point(21, 3);
            this.lblTax.Name = "lblTax";
            this.lblTax.Size = new System.Drawing.Size(131, 23);
            this.lblTax.TabIndex = 0;
            this.lblTax.Text = "Tax";
            // 
            // ultraTabPageControl20
            // 
            this.ultraTabPageControl20.Controls.Add(this.ctlUserFields1);
            this.ultraTabPageControl20.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabPageControl20.Name = "ultraTabPageControl20";
            this.ultraTabPageControl20.Size = new System.Drawing.Size(657, 254);
            // 
            // ctlUserFields1
            // 
            this.ctlUserFields1.Location = new System.Drawing.Point(2, 3);
            this.ctlUserFields1.Name = "ctlUserFields1";
            this.ctlUserFields1.Size = new System.Drawing.Size(652, 251);
            this.ctlUserFields1.TabIndex = 0;
            // 
            // ultraTabPageControl11
            // 
            this.ultraTabPageControl11.Location = new System.Drawing.Point(0, 0);
            this.ultraTabPageControl11.Name = "ultraTabPageControl11";
            this.ultraTabPageControl11.Size = new System.Drawing.Size(200, 100);
            // 
            // ultraTabControl1
            // 
            this.ultraTabControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ultraTabControl1.Controls.Add(this.ultraTabPageControl2);
            this.ultraTabControl1.Controls.Add(this.ultraTabSharedControlsPage1);
            this.ultraTabControl1.Controls.Add(this.ultraTabPageControl1);
            this.ultraTabControl1.Controls.Add(this.ultraTabPageControl3);
            this.ultraTabControl1.Controls.Add(this.ultraTabPageControl4);
            this.ultraTabControl1.Location = new System.Drawing.Point(12, 156);
            this.ultraTabControl1.Name = "ultraTabControl1";
            this.ultraTabControl1.SharedControlsPage = this.ultraTabSharedControlsPage1;
            this.ultraTabControl1.Size = new System.Drawing.Size(557, 318);
            this.ultraTabControl1.TabIndex = 0;
            ultraTab1.TabPage = this.ultraTabPageControl1;
            ultraTab1.Text = "General";
            ultraTab2.TabPage = this.ultraTabPageControl3;
            ultraTab2.Text = "Calculation";
            ultraTab3.TabPage = this.ultraTabPageControl4;
            ultraTab3.Text = "Mask";
            ultraTab4.TabPage = this.ultraTabPageControl2;
            ultraTab4.Text = "Defaults";
            this.ultraTabControl1.Tabs.AddRange(new Infragistics.Win.UltraWinTabControl.UltraTab[] {
            ultraTab1,
            ultraTab2,
            ultraTab3,
            ultraTab4});
            // 
            // ultraTabSharedControlsPage1
            // 
            this.ultraTabSharedControlsPage1.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabSharedControlsPage1.Name = "ultraTabSharedControlsPage1";
            this.ultraTabSharedControlsPage1.Size = new System.Drawing.Size(553, 292);
            // 
            // frmItemProfile
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.ClientSize = new System.Drawing.Size(608, 488);
            this.Controls.Add(this.ultraTabControl1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "frmItemProfile";
            this.Controls.SetChildIndex(this.ultraTabControl1, 0);
            ((System.ComponentModel.ISupportInitialize)(this.ultraTB)).EndInit();
            this.ultraTabPageControl1.ResumeLayout(false);
            this.ultraPanel1.ClientArea.ResumeLayout(false);
            this.ultraPanel1.ClientArea.PerformLayout();
            this.ultraPanel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.txtMatrixTitle3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtMatrixTitle2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtMatrixTitle1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numChieldQty)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbCreateMode)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkUserFields)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkSeqMatrix)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkMatrixAttr)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtDesc)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtCode)).EndInit();
            this.ultraTabPageControl3.ResumeLayout(false);
            this.ultraPanel2.ClientArea.ResumeLayout(false);
            this.ultraPanel2.ClientArea.PerformLayout();
            this.ultraPanel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.txtCalc)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtPrC)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtPrB)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtPrA)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtPr)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtReplacmentCost)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtC)).EndInit();
            this.ultraTabPageControl4.ResumeLayout(false);
            this.ultraPanel3.ClientArea.ResumeLayout(false);
            this.ultraPanel3.ClientArea.PerformLayout();
            this.ultraPanel3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.txtChieldDescMask)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtChieldLookupCodeMask)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtSubDesc3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtSubDesc2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtSubDesc1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtBinLocationMask)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtExtDescMask)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtDescMask)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtLookupCodeMask)).EndInit();
            this.ultraTabPageControl2.ResumeLayout(false);
            this.ultraPanel4.ClientArea.ResumeLayout(false);
            this.ultraPanel4.ClientArea.PerformLayout();
            this.ultraPanel4.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.txtSuppTaxRateDefaults)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbBarCodeDeafults)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbDefaultItemTax)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.utbItemCreate)).EndInit();
            this.utbItemCreate.ResumeLayout(false);
            this.ultraTabPageControl12.ResumeLayout(false);
            this.ultraTabPageControl12.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkSupplierCurr)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkItemAlise)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkMatrixAtt)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtLookupCodeLength)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbLookupCodeCheck)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkMatrixSeq)).EndInit();
            this.ultraTabPageControl13.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.chkBinLocation)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkWeight)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chksubDesc3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chksubDesc2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chksubDesc1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkCategory)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkDepartment)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkExtDescription)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkDescription)).EndInit();
            this.ultraTabPageControl14.ResumeLayout(false);
            this.ultraTabPageControl14.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtCalcOrder)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtPriceC)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtPriceB)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtPriceA)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtPrice)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtRCost)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtCost)).EndInit();
            this.ultraTabPageControl15.ResumeLayout(false);
            this.ultraTabPageControl15.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtChildDiscription)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtChildLCode)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtSDesc3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtSDesc2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtSDesc1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtBinLocation)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtExtDiscription)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtDiscription)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtILCode)).EndInit();
            this.ultraTabPageControl16.ResumeLayout(false);
            this.ultraTabPageControl16.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtLCAttr)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtMatrixDesc)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtMatrixLookupCode)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtSDescMatrix3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtSDescMatrix2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtSDescMatrix1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtBinLocationMatrix)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtExtDescriptionMatrix)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtDescriptionMatrix)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtILCodeMatrix)).EndInit();
            this.ultraTabPageControl17.ResumeLayout(false);
            this.ultraTabPageControl17.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtSuppTaxRate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbBarCode)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbTax)).EndInit();
            this.ultraTabPageControl20.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ultraTabControl1)).EndInit();
            this.ultraTabControl1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private Infragistics.Win.UltraWinTabControl.UltraTabControl utbItemCreate;
        private Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage ultraTabSharedControlsPage3;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl12;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkSupplierCurr;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkItemAlise;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkMatrixAtt;
        private Infragistics.Win.UltraWinEditors.UltraNumericEditor txtLookupCodeLength;
        private Infragistics.Win.UltraWinEditors.UltraComboEditor cmbLookupCodeCheck;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkMatrixSeq;
        private Infragistics.Win.Misc.UltraLabel ultraLabel2;
        private Infragistics.Win.Misc.UltraLabel lblLookUpLength;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl13;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkBinLocation;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkWeight;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chksubDesc3;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chksubDesc2;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chksubDesc1;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkCategory;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkDepartment;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkExtDescription;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkDescription;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl14;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtCalcOrder;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtPriceC;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtPriceB;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtPriceA;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtPrice;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtRCost;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtCost;
        private Infragistics.Win.Misc.UltraLabel lblCalcOrder;
        private Infragistics.Win.Misc.UltraLabel lblPriceC;
        private Infragistics.Win.Misc.UltraLabel lblPriceB;
        private Infragistics.Win.Misc.UltraLabel lblPriceA;
        private Infragistics.Win.Misc.UltraLabel lblPrice;
        private Infragistics.Win.Misc.UltraLabel lblRCost;
        private Infragistics.Win.Misc.UltraLabel lblCost;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl15;
        private Infragistics.Win.Misc.UltraButton btnChildDiscription;
        private Infragistics.Win.Misc.UltraButton btnChildLCode;
        private Infragistics.Win.Misc.UltraButton btnSDesc3;
        private Infragistics.Win.Misc.UltraButton btnSDesc2;
        private Infragistics.Win.Misc.UltraButton btnSDesc1;
        private Infragistics.Win.Misc.UltraButton btnBinLocation;
        private Infragistics.Win.Misc.UltraButton btnExtDiscription;
        private Infragistics.Win.Misc.UltraButton btnDiscription;
        private Infragistics.Win.Misc.UltraButton btnILCode;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtChildDiscription;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtChildLCode;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtSDesc3;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtSDesc2;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtSDesc1;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtBinLocation;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtExtDiscription;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtDiscription;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtILCode;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl16;
        private Infragistics.Win.Misc.UltraLabel lblLookupCodeAtt;
        private Infragistics.Win.Misc.UltraButton btnAttLookupCode;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtLCAttr;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtMatrixDesc;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtMatrixLookupCode;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtSDescMatrix3;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtSDescMatrix2;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtSDescMatrix1;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtBinLocationMatrix;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtExtDescriptionMatrix;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtDescriptionMatrix;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtILCodeMatrix;
        private Infragistics.Win.Misc.UltraButton btnMatrixDesc;
        private Infragistics.Win.Misc.UltraButton btnMatrixLookupCode;
        private Infragistics.Win.Misc.UltraButton btnSDescMatrix3;
        private Infragistics.Win.Misc.UltraButton btnSDescMatrix2;
        private Infragistics.Win.Misc.UltraButton btnSDescMatrix1;
        private Infragistics.Win.Misc.UltraButton btnBinLocationMatrix;
        private Infragistics.Win.Misc.UltraButton btnExtDescriptionMatrix;
        private Infragistics.Win.Misc.UltraButton btnDescriptionMatrix;
        private Infragistics.Win.Misc.UltraButton btnILCodeMatrix;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl17;
        private Infragistics.Win.UltraWinEditors.UltraNumericEditor txtSuppTaxRate;
        private Infragistics.Win.UltraWinEditors.UltraComboEditor cmbBarCode;
        private Infragistics.Win.UltraWinEditors.UltraComboEditor cmbTax;
        private Infragistics.Win.Misc.UltraLabel lblSuppTaxRate;
        private Infragistics.Win.Misc.UltraLabel lblBarcode;
        private Infragistics.Win.Misc.UltraLabel lblTax;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl20;
        private MELDADEX.Central.Manager.WinUI.UserControls.UserFields ctlUserFields1;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl11;
        private Infragistics.Win.UltraWinTabControl.UltraTabControl ultraTabControl1;
        private Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage ultraTabSharedControlsPage1;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl1;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl3;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl4;
        private Infragistics.Win.Misc.UltraPanel ultraPanel1;
        private Infragistics.Win.UltraWinEditors.UltraComboEditor cmbCreateMode;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkUserFields;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkSeqMatrix;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkMatrixAttr;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtDesc;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtCode;
        private Infragistics.Win.Misc.UltraLabel lblChieldQty;
        private Infragistics.Win.Misc.UltraLabel lblCreateMode;
        private Infragistics.Win.Misc.UltraLabel lblPrivateUserF;
        private Infragistics.Win.Misc.UltraLabel lblMatrixAttr;
        private Infragistics.Win.Misc.UltraLabel lblSeq;
        private Infragistics.Win.Misc.UltraLabel lblDesc;
        private Infragistics.Win.Misc.UltraLabel lblCode;
        private Infragistics.Win.UltraWinEditors.UltraNumericEditor numChieldQty;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl2;
        private Infragistics.Win.Misc.UltraPanel ultraPanel2;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtCalc;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtPrC;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtPrB;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtPrA;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtPr;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtReplacmentCost;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtC;
        private Infragistics.Win.Misc.UltraLabel ultraLabel8;
        private Infragistics.Win.Misc.UltraLabel ultraLabel7;
        private Infragistics.Win.Misc.UltraLabel ultraLabel6;
        private Infragistics.Win.Misc.UltraLabel ultraLabel5;
        private Infragistics.Win.Misc.UltraLabel ultraLabel4;
        private Infragistics.Win.Misc.UltraLabel ultraLabel3;
        private Infragistics.Win.Misc.UltraLabel ultraLabel1;
        private Infragistics.Win.Misc.UltraPanel ultraPanel3;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtChieldDescMask;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtChieldLookupCodeMask;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtSubDesc3;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtSubDesc2;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtSubDesc1;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtBinLocationMask;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtExtDescMask;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtDescMask;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtLookupCodeMask;
        private Infragistics.Win.Misc.UltraButton btnChieldQty;
        private Infragistics.Win.Misc.UltraButton btnChieldLookupcode;
        private Infragistics.Win.Misc.UltraButton btnSubDesc3;
        private Infragistics.Win.Misc.UltraButton btnSubDesc2;
        private Infragistics.Win.Misc.UltraButton btnSubDesc1;
        private Infragistics.Win.Misc.UltraButton btnBin;
        private Infragistics.Win.Misc.UltraButton btnExtDesc;
        private Infragistics.Win.Misc.UltraButton btnDesc;
        private Infragistics.Win.Misc.UltraButton btnItemLookupCode;
        private Infragistics.Win.Misc.UltraPanel ultraPanel4;
        private Infragistics.Win.Misc.UltraLabel lblDefaultsTaxRate;
        private Infragistics.Win.Misc.UltraLabel lblDefaultBarCode;
        private Infragistics.Win.Misc.UltraLabel ultraLabel9;
        private Infragistics.Win.Misc.UltraLabel lblTitle3;
        private Infragistics.Win.Misc.UltraLabel lblTitle2;
        private Infragistics.Win.Misc.UltraLabel lblTitle1;
        private Infragistics.Win.UltraWinEditors.UltraComboEditor cmbBarCodeDeafults;
        private Infragistics.Win.UltraWinEditors.UltraComboEditor cmbDefaultItemTax;
        private Infragistics.Win.UltraWinEditors.UltraNumericEditor txtSuppTaxRateDefaults;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtMatrixTitle3;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtMatrixTitle2;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtMatrixTitle1;
    }
}
