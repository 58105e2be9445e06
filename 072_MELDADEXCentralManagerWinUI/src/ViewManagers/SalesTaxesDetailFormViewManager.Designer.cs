using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinTabControl;
using Infragistics.Win.UltraWinToolbars;

using MELDADEX.APP.Forms;
using MELDADEX.APP.Resources;
using MELDADEX.Central.Manager.Interfaces.Data.Configuration;
using MELDADEX.Central.Manager.WinBase;
using MELDADEX.Central.Manager.WinUI.Forms;
using MELDADEX.Central.Manager.WinUI.Helper;
using MELDADEX.Central.Manager.WinUI.Properties;
using MELDADEX.Central.Manager.UiControllers;

namespace MELDADEX.Central.Manager.WinUI.ViewManagers
{
    partial class SalesTaxesDetailFormViewManager
    {
        private Infragistics.Win.UltraWinTabControl.UltraTabControl ultraTabControl1;
        private Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage ultraTabSharedControlsPage1;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl1;
        private System.Windows.Forms.Panel panel1;
        private Infragistics.Win.UltraWinGrid.UltraGrid grdPartial;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkPartialDollar;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkPrevious;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkMinAmt;
        private Infragistics.Win.UltraWinEditors.UltraCurrencyEditor txtFixAmt;
        private Infragistics.Win.UltraWinEditors.UltraNumericEditor txtRate;
        private Infragistics.Win.UltraWinEditors.UltraCurrencyEditor txtMaxAmt;
        private Infragistics.Win.UltraWinEditors.UltraCurrencyEditor txtMinAmt;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtCode;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtDescription;
        private Infragistics.Win.Misc.UltraLabel lblFixedAmount;
        private Infragistics.Win.Misc.UltraLabel lblSalesTaxRate;
        private Infragistics.Win.Misc.UltraLabel lblMaxTaxAmount;
        private Infragistics.Win.Misc.UltraLabel lblMinTaxAmount;
        private Infragistics.Win.Misc.UltraLabel lblCode;
        private Infragistics.Win.Misc.UltraLabel lblPartialDollarTable;
        private Infragistics.Win.Misc.UltraLabel lblPlus;
        private Infragistics.Win.Misc.UltraLabel lblDescription;

        public void Initialize(SalesTaxesDetailForm form, IContainer container)
        {
            _form = form;
            _cardViewManager.Initialize(form, container);
            _useValueTax = _centralConfiguration.Options.UseValueAddedTax;
            _currencyFormat = string.Format("c{0}", Global.NumberOfDigitsAfterDecimal(false));
            _percentageFormat = FormHelper.GetWindowSetting_PercentMask();
            UltraTab ultraTab3 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.Appearance appearance28 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance30 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance31 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance33 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance34 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance35 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance36 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance37 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance38 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance39 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance40 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance29 = new Infragistics.Win.Appearance();
            this.ultraTabControl1 = new Infragistics.Win.UltraWinTabControl.UltraTabControl();
            this.ultraTabSharedControlsPage1 = new Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage();
            this.ultraTabPageControl1 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.panel1 = new System.Windows.Forms.Panel();
            this.lblDescription = new Infragistics.Win.Misc.UltraLabel();
            this.lblCode = new Infragistics.Win.Misc.UltraLabel();
            this.lblPartialDollarTable = new Infragistics.Win.Misc.UltraLabel();
            this.lblPlus = new Infragistics.Win.Misc.UltraLabel();
            this.lblMinTaxAmount = new Infragistics.Win.Misc.UltraLabel();
            this.lblMaxTaxAmount = new Infragistics.Win.Misc.UltraLabel();
            this.lblSalesTaxRate = new Infragistics.Win.Misc.UltraLabel();
            this.lblFixedAmount = new Infragistics.Win.Misc.UltraLabel();
            this.txtDescription = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.txtCode = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.txtMinAmt = new Infragistics.Win.UltraWinEditors.UltraCurrencyEditor();
            this.txtMaxAmt = new Infragistics.Win.UltraWinEditors.UltraCurrencyEditor();
            this.txtRate = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            this.txtFixAmt = new Infragistics.Win.UltraWinEditors.UltraCurrencyEditor();
            this.chkMinAmt = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.chkPrevious = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.chkPartialDollar = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.grdPartial = new Infragistics.Win.UltraWinGrid.UltraGrid();
            ((System.ComponentModel.ISupportInitialize)(this.ultraTabControl1)).BeginInit();
            this.ultraTabControl1.SuspendLayout();
            this.ultraTabPageControl1.SuspendLayout();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._cardViewManager.ToolBar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtDescription)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtCode)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtMinAmt)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtMaxAmt)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtRate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtFixAmt)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkMinAmt)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkPrevious)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkPartialDollar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdPartial)).BeginInit();
            this._form.SuspendLayout();
            // 
            // _toolBar
            // 
            this._cardViewManager.ToolBar.MenuSettings.ForceSerialization = true;
            appearance28.Image = "SelneRia_Large 32.ico";
            this._cardViewManager.ToolBar.Ribbon.ApplicationMenu2010.ContentArea.Settings.Appearance = appearance28;
            appearance30.Image = "SelneRia_Large 32.ico";
            this._cardViewManager.ToolBar.Ribbon.ApplicationMenu2010.HeaderAppearance = appearance30;
            this._cardViewManager.ToolBar.Ribbon.Visible = true;
            this._cardViewManager.ToolBar.ToolbarSettings.AllowCustomize = Infragistics.Win.DefaultableBoolean.False;
            this._cardViewManager.ToolBar.ToolbarSettings.AllowDockBottom = Infragistics.Win.DefaultableBoolean.False;
            this._cardViewManager.ToolBar.ToolbarSettings.AllowDockLeft = Infragistics.Win.DefaultableBoolean.False;
            this._cardViewManager.ToolBar.ToolbarSettings.AllowDockRight = Infragistics.Win.DefaultableBoolean.False;
            this._cardViewManager.ToolBar.ToolbarSettings.AllowFloating = Infragistics.Win.DefaultableBoolean.False;
            this._cardViewManager.ToolBar.ToolbarSettings.AllowHiding = Infragistics.Win.DefaultableBoolean.False;
            this._cardViewManager.ToolBar.ToolClick += new Infragistics.Win.UltraWinToolbars.ToolClickEventHandler(OnToolBarToolClick);
            // 
            // ultraTabControl1
            // 
            this.ultraTabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ultraTabControl1.Controls.Add(this.ultraTabSharedControlsPage1);
            this.ultraTabControl1.Controls.Add(this.ultraTabPageControl1);
            this.ultraTabControl1.Location = new System.Drawing.Point(1, 0);
            this.ultraTabControl1.Name = "ultraTabControl1";
            this.ultraTabControl1.SharedControlsPage = this.ultraTabSharedControlsPage1;
            this.ultraTabControl1.Size = new System.Drawing.Size(417, 578);
            this.ultraTabControl1.TabIndex = 0;
            ultraTab3.TabPage = this.ultraTabPageControl1;
            ultraTab3.Text = AppResource.MERCH_SALES_TAXES;
            this.ultraTabControl1.Tabs.AddRange(new Infragistics.Win.UltraWinTabControl.UltraTab[] {
            ultraTab3});
            // 
            // ultraTabSharedControlsPage1
            // 
            this.ultraTabSharedControlsPage1.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabSharedControlsPage1.Name = "ultraTabSharedControlsPage1";
            this.ultraTabSharedControlsPage1.Size = new System.Drawing.Size(411, 552);
            this.ultraTabSharedControlsPage1.Dock = System.Windows.Forms.DockStyle.Fill;
            // 
            // ultraTabPageControl1
            // 
            this.ultraTabPageControl1.Controls.Add(this.panel1);
            this.ultraTabPageControl1.Location = new System.Drawing.Point(1, 23);
            this.ultraTabPageControl1.Name = "ultraTabPageControl1";
            this.ultraTabPageControl1.Size = new System.Drawing.Size(411, 552);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.grdPartial);
            this.panel1.Controls.Add(this.chkPartialDollar);
            this.panel1.Controls.Add(this.chkPrevious);
            this.panel1.Controls.Add(this.chkMinAmt);
            this.panel1.Controls.Add(this.txtFixAmt);
            this.panel1.Controls.Add(this.txtRate);
            this.panel1.Controls.Add(this.txtMaxAmt);
            this.panel1.Controls.Add(this.txtMinAmt);
            this.panel1.Controls.Add(this.txtCode);
            this.panel1.Controls.Add(this.txtDescription);
            this.panel1.Controls.Add(this.lblFixedAmount);
            this.panel1.Controls.Add(this.lblSalesTaxRate);
            this.panel1.Controls.Add(this.lblMaxTaxAmount);
            this.panel1.Controls.Add(this.lblMinTaxAmount);
            this.panel1.Controls.Add(this.lblCode);
            this.panel1.Controls.Add(this.lblPartialDollarTable);
            this.panel1.Controls.Add(this.lblPlus);
            this.panel1.Controls.Add(this.lblDescription);
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(416, 552);
            this.panel1.TabIndex = 20;
            // 
            // lblDescription
            // 
            this.lblDescription.Location = new System.Drawing.Point(6, 4);
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.Size = new System.Drawing.Size(100, 23);
            this.lblDescription.TabIndex = 0;
            this.lblDescription.Text = AppResource.FLD_ITEM_DESC + ":";
            // 
            // lblCode
            // 
            this.lblCode.Location = new System.Drawing.Point(6, 30);
            this.lblCode.Name = "lblCode";
            this.lblCode.Size = new System.Drawing.Size(100, 23);
            this.lblCode.TabIndex = 1;
            this.lblCode.Text = AppResource.FRM_SELECT_CODE + ":";
            // 
            // txtDescription
            // 
            this.txtDescription.Location = new System.Drawing.Point(103, 4);
            this.txtDescription.Name = "txtDescription";
            this.txtDescription.Size = new System.Drawing.Size(304, 21);
            this.txtDescription.TabIndex = 0;
            this.txtDescription.MaxLength = 25;
            // 
            // txtCode
            // 
            this.txtCode.Location = new System.Drawing.Point(103, 30);
            this.txtCode.Name = "txtCode";
            this.txtCode.Size = new System.Drawing.Size(305, 21);
            this.txtCode.TabIndex = 1;
            this.txtCode.MaxLength = 17;
            // 
            // lblMinTaxAmount
            // 
            this.lblMinTaxAmount.Location = new System.Drawing.Point(6, 68);
            this.lblMinTaxAmount.Name = "lblMinTaxAmount";
            this.lblMinTaxAmount.Size = new System.Drawing.Size(157, 23);
            this.lblMinTaxAmount.TabIndex = 2;
            this.lblMinTaxAmount.Text = AppResource.LBL_MIN_TAXABLE_AMT + ":";
            // 
            // lblMaxTaxAmount
            // 
            this.lblMaxTaxAmount.Location = new System.Drawing.Point(6, 95);
            this.lblMaxTaxAmount.Name = "lblMaxTaxAmount";
            this.lblMaxTaxAmount.Size = new System.Drawing.Size(157, 23);
            this.lblMaxTaxAmount.TabIndex = 3;
            this.lblMaxTaxAmount.Text = AppResource.LBL_MAX_TAXABLE_AMT + ":";
            // 
            // txtMinAmt
            // 
            this.txtMinAmt.Location = new System.Drawing.Point(259, 68);
            this.txtMinAmt.Name = "txtMinAmt";
            this.txtMinAmt.PromptChar = ' ';
            this.txtMinAmt.Size = new System.Drawing.Size(149, 21);
            this.txtMinAmt.TabIndex = 2;
            this.txtMinAmt.MinValue = System.Convert.ToDecimal(-1E+15);
            this.txtMinAmt.MaxValue = System.Convert.ToDecimal(1E+15);
            this.txtMinAmt.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.txtMinAmt.FormatString = _currencyFormat;
            this.txtMinAmt.ReadOnly = _useValueTax;
            this.txtMinAmt.Enabled = !_useValueTax;
            // 
            // txtMaxAmt
            // 
            this.txtMaxAmt.Location = new System.Drawing.Point(259, 95);
            this.txtMaxAmt.Name = "txtMaxAmt";
            this.txtMaxAmt.PromptChar = ' ';
            this.txtMaxAmt.Size = new System.Drawing.Size(149, 21);
            this.txtMaxAmt.TabIndex = 3;
            this.txtMaxAmt.MinValue = System.Convert.ToDecimal(-1E+15);
            this.txtMaxAmt.MaxValue = System.Convert.ToDecimal(1E+15);
            this.txtMaxAmt.FormatString = _currencyFormat;
            this.txtMaxAmt.ReadOnly = _useValueTax;
            this.txtMaxAmt.Enabled = !_useValueTax;
            // 
            // lblSalesTaxRate
            // 
            this.lblSalesTaxRate.Location = new System.Drawing.Point(6, 135);
            this.lblSalesTaxRate.Name = "lblSalesTaxRate";
            this.lblSalesTaxRate.Size = new System.Drawing.Size(128, 20);
            this.lblSalesTaxRate.TabIndex = 4;
            this.lblSalesTaxRate.Text = AppResource.LBL_SALES_TAXRATE + ":";
            // 
            // lblFixedAmount
            // 
            this.lblFixedAmount.Location = new System.Drawing.Point(259, 135);
            this.lblFixedAmount.Name = "lblFixedAmount";
            this.lblFixedAmount.Size = new System.Drawing.Size(100, 20);
            this.lblFixedAmount.TabIndex = 5;
            this.lblFixedAmount.Text = AppResource.LBL_SALESREPR_FIXAMT + ":";
            // 
            // txtRate
            // 
            this.txtRate.Location = new System.Drawing.Point(6, 152);
            this.txtRate.Name = "txtRate";
            this.txtRate.PromptChar = ' ';
            this.txtRate.Size = new System.Drawing.Size(148, 21);
            this.txtRate.TabIndex = 4;
            this.txtRate.NumericType = NumericType.Double;
            this.txtRate.MinValue = -1E+15;
            this.txtRate.MaxValue = 1E+15;
            this.txtRate.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.txtRate.MaskInput = _percentageFormat;
            // 
            // lblPlus
            // 
            this.lblPlus.Location = new System.Drawing.Point(200, 154);
            this.lblPlus.Name = "lblPlus";
            this.lblPlus.Size = new System.Drawing.Size(15, 20);
            this.lblPlus.TabIndex = 1;
            this.lblPlus.Text = " + ";
            this.lblPlus.BringToFront();
            // 
            // txtFixAmt
            // 
            this.txtFixAmt.Location = new System.Drawing.Point(259, 152);
            this.txtFixAmt.Name = "txtFixAmt";
            this.txtFixAmt.PromptChar = ' ';
            this.txtFixAmt.Size = new System.Drawing.Size(148, 21);
            this.txtFixAmt.TabIndex = 5;
            this.txtFixAmt.MinValue = System.Convert.ToDecimal(-1E+15);
            this.txtFixAmt.MaxValue = System.Convert.ToDecimal(1E+15);
            this.txtFixAmt.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.txtFixAmt.FormatString = _currencyFormat;
            // 
            // chkMinAmt
            // 
            this.chkMinAmt.Location = new System.Drawing.Point(8, 180);
            this.chkMinAmt.Name = "chkMinAmt";
            this.chkMinAmt.Size = new System.Drawing.Size(394, 20);
            this.chkMinAmt.TabIndex = 6;
            this.chkMinAmt.Text = AppResource.CHK_MIN_AMOUNT;
            this.chkMinAmt.Enabled = !_useValueTax;
            // 
            // chkPrevious
            // 
            this.chkPrevious.Location = new System.Drawing.Point(8, 200);
            this.chkPrevious.Name = "chkPrevious";
            this.chkPrevious.Size = new System.Drawing.Size(394, 20);
            this.chkPrevious.TabIndex = 7;
            this.chkPrevious.Text = AppResource.CHK_PREVIOUS;
            this.chkPrevious.Text = AppResource.CHK_PREVIOUS;
            // 
            // chkPartialDollar
            // 
            this.chkPartialDollar.Location = new System.Drawing.Point(8, 220);
            this.chkPartialDollar.Name = "chkPartialDollar";
            this.chkPartialDollar.Size = new System.Drawing.Size(394, 20);
            this.chkPartialDollar.TabIndex = 8;
            this.chkPartialDollar.Text = AppResource.CHK_PARTIAL_DOLLER;
            this.chkPartialDollar.CheckedChanged += new System.EventHandler(ChkPartialDollar_CheckedChanged);
            this.chkPartialDollar.Enabled = !_useValueTax;
            // 
            // lblPartialDollarTable
            // 
            this.lblPartialDollarTable.Location = new System.Drawing.Point(6, 250);
            this.lblPartialDollarTable.Name = "lblPartialDollarTable";
            this.lblPartialDollarTable.Size = new System.Drawing.Size(150, 18);
            this.lblPartialDollarTable.TabIndex = 1;
            this.lblPartialDollarTable.Text = CentralResource.LBL_PARTIAL_DOLLAR_TABLE;
            this.lblPartialDollarTable.BringToFront();
            // 
            // grdPartial
            // 
            appearance29.BackColor = System.Drawing.SystemColors.Window;
            appearance29.BorderColor = System.Drawing.SystemColors.InactiveCaption;
            this.grdPartial.DisplayLayout.Appearance = appearance29;
            this.grdPartial.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.grdPartial.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            appearance28.BackColor = System.Drawing.SystemColors.ActiveBorder;
            appearance28.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance28.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance28.BorderColor = System.Drawing.SystemColors.Window;
            this.grdPartial.DisplayLayout.GroupByBox.Appearance = appearance28;
            appearance30.ForeColor = System.Drawing.SystemColors.GrayText;
            this.grdPartial.DisplayLayout.GroupByBox.BandLabelAppearance = appearance30;
            this.grdPartial.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            appearance33.BackColor = System.Drawing.SystemColors.ControlLightLight;
            appearance33.BackColor2 = System.Drawing.SystemColors.Control;
            appearance33.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance33.ForeColor = System.Drawing.SystemColors.GrayText;
            this.grdPartial.DisplayLayout.GroupByBox.PromptAppearance = appearance33;
            this.grdPartial.DisplayLayout.MaxColScrollRegions = 1;
            this.grdPartial.DisplayLayout.MaxRowScrollRegions = 1;
            appearance34.BackColor = System.Drawing.SystemColors.Window;
            appearance34.ForeColor = System.Drawing.SystemColors.ControlText;
            this.grdPartial.DisplayLayout.Override.ActiveCellAppearance = appearance34;
            appearance35.BackColor = System.Drawing.SystemColors.Highlight;
            appearance35.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.grdPartial.DisplayLayout.Override.ActiveRowAppearance = appearance35;
            this.grdPartial.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
            this.grdPartial.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
            appearance36.BackColor = System.Drawing.SystemColors.Window;
            this.grdPartial.DisplayLayout.Override.CardAreaAppearance = appearance36;
            appearance37.BorderColor = System.Drawing.Color.Silver;
            appearance37.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            this.grdPartial.DisplayLayout.Override.CellAppearance = appearance37;
            this.grdPartial.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.EditAndSelectText;
            this.grdPartial.DisplayLayout.Override.CellPadding = 0;
            appearance38.BackColor = System.Drawing.SystemColors.Control;
            appearance38.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance38.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance38.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance38.BorderColor = System.Drawing.SystemColors.Window;
            this.grdPartial.DisplayLayout.Override.GroupByRowAppearance = appearance38;
            appearance39.TextHAlignAsString = "Left";
            this.grdPartial.DisplayLayout.Override.HeaderAppearance = appearance39;
            this.grdPartial.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            this.grdPartial.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            appearance40.BackColor = System.Drawing.SystemColors.Window;
            appearance40.BorderColor = System.Drawing.Color.Silver;
            this.grdPartial.DisplayLayout.Override.RowAppearance = appearance40;
            this.grdPartial.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            appearance31.BackColor = System.Drawing.SystemColors.ControlLight;
            this.grdPartial.DisplayLayout.Override.TemplateAddRowAppearance = appearance31;
            this.grdPartial.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            this.grdPartial.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this.grdPartial.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            this.grdPartial.Location = new System.Drawing.Point(5, 270);
            this.grdPartial.Name = "grdPartial";
            this.grdPartial.Size = new System.Drawing.Size(404, 220);
            this.grdPartial.TabIndex = 9;
            this.grdPartial.Text = "ultraGrid1";
            this.grdPartial.Enabled = !_useValueTax;
            // 
            // SalesTaxesDetailFormViewManager
            // 
            this._form.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this._form.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this._form.ClientSize = new System.Drawing.Size(432, 680);
            this._form.Controls.Add(this.ultraTabControl1);
            this._form.Name = "frmSalesTax";
            this._form.Text = AppResource.MERCH_SALES_TAXES;
            this._form.Load += new System.EventHandler(OnFormLoadAsync);
            this._form.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this._form.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this._form.Icon = Resources.Sales_Taxes_4_161;
            ((System.ComponentModel.ISupportInitialize)(this.ultraTabControl1)).EndInit();
            this.ultraTabControl1.ResumeLayout(false);
            this.ultraTabPageControl1.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._cardViewManager.ToolBar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtDescription)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtCode)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtMinAmt)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtMaxAmt)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtRate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtFixAmt)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkMinAmt)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkPrevious)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkPartialDollar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdPartial)).EndInit();
            this._form.ResumeLayout(false);
        }
    }
}
