/*
 * Drives an item-settings dialog for automatic item lookup codes, building its controls in code on
 * the form passed to Initialize and on the card view manager's toolbar. Initialize lays out the
 * controls, applies localized text and editor limits, blanks the values, sets loadedForm, and then
 * starts an async load of the stored settings from the controller. Each edit to the format, next
 * number or increment calls UpdateStringSample, which shows two preview codes. The SAVE1 tool runs
 * ValidateDataSaved, builds a CentralConfigurationModel from the controls and saves it, closing
 * the form only when the controller returns no error message.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Numerics;
using System.Windows.Forms;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinTabControl;
using MELDADEX.APP.Resources;
using MELDADEX.Central.Manager.UiControllers;
using MELDADEX.Central.Manager.WinBase;
using MELDADEX.Central.Manager.WinUI.Forms;
using MELDADEX.Central.Models.Configuration;
using MELDADEX.RMSPOP.Common;

namespace MELDADEX.Central.Manager.WinUI.ViewManagers
{
    public class ItemSettingsDetailViewManager : IViewManager<ItemSettingsForm>
    {
        /// <summary>
        /// Serves as both the format box's MaxLength and the upper limit on preview code length in
        /// ValidateDataSaved.
        /// </summary>
        private int maxLengthLookupCode = 25;
        private int maxLengthNextNumber = 25;
        /// <summary>
        /// Passed to CommonHelper.GetNumberSubStringFromRight for the previews, and compared with
        /// the format's last character during validation.
        /// </summary>
        private string symbolHashtag = "#";
        /// <summary>
        /// Fills the numeric part of a preview on the left up to the width given by the helper's
        /// count.
        /// </summary>
        private char charPadLeft = '0';
        
        #region Implementation of IViewManager

        private ItemSettingsForm _form;

        readonly BaseCardViewManager _cardViewManager;
        private readonly CentralConfigurationController _controller;
        
        #endregion

        /// <summary>
        /// Stays false until ResetData has run, so UpdateStringSample ignores the value changes
        /// made while the dialog is being built and reset.
        /// </summary>
        private bool loadedForm;
        private UltraTabControl ultraTabControlConfiguration;
        private UltraTabSharedControlsPage ultraTabSharedControlsPage1;
        private UltraTabPageControl ultraTabPageControl1;
        private UltraLabel lblDescriptionItemSettings;
        private UltraCheckEditor chkEnableUseAutoItemLookupCode;
        private UltraLabel lblLookupCodeFormat;
        private UltraLabel lblIncrementNextNumberBy;
        private UltraLabel lblSamplePreview2;
        private UltraLabel lblSample2;
        private UltraLabel lblSamplePreview1;
        private UltraLabel lblSample1;
        private UltraLabel lblNextNumber;
        private UltraNumericEditor nubIncrementNextNumberBy;
        private UltraTextEditor txtLookupCodeFormat;
        private Panel pnlStoreAddress;
        private UltraTextEditor txtNextNumber;

        public ItemSettingsDetailViewManager(BaseCardViewManager cardViewManager
            , CentralConfigurationController centralConfigurationController)
        {
            _cardViewManager = cardViewManager;
            _controller = centralConfigurationController;
        }

        /// <summary>
        /// The order matters: the card view manager must be set up first because
        /// InitializeComponent uses its ToolBar, and ResetData must run before loadedForm is set.
        /// LoadConfig is async void and is not awaited, so Initialize returns before the stored
        /// settings appear.
        /// </summary>
        public void Initialize(ItemSettingsForm form, IContainer container)
        {
            _form = form;

            _cardViewManager.Initialize(form, container);

            InitializeComponent();
            AssignLabel();
            SetPropertyControl();
            RegisterEvent();
            ResetData();
            loadedForm = true;
            LoadConfig();
        }

        private void RegisterEvent()
        {
            _form.KeyDown += frmItemSettings_KeyDown;
        }

        /// <summary>
        /// Runs after loadedForm is true, so each value it assigns fires a ValueChanged handler and
        /// refreshes the previews. Failures from the controller are caught here and reported
        /// through Dialog.HandleError.
        /// </summary>
        private async void LoadConfig()
        {
            try
            {
                CentralConfigurationModel item = await _controller.GetCentralConfigItemSettingsAsync();

                this.chkEnableUseAutoItemLookupCode.Checked = item.useAutonumberConfig;
                this.txtLookupCodeFormat.Text = item.NumberFormat;
                this.txtNextNumber.Text = item.NextNumber;
                // An increment below the editor's MinValue, which SetPropertyControl sets to 1, is
                // replaced with that minimum. For example, a stored 0 is shown as 1.
                this.nubIncrementNextNumberBy.Value = item.IncrementNextNumberBy < Convert.ToInt32(this.nubIncrementNextNumberBy.MinValue) ? this.nubIncrementNextNumberBy.MinValue : item.IncrementNextNumberBy;
            }
            catch (Exception ex)
            {
                Dialog.HandleError(this, ex);
            }
        }
        
        private void AssignLabel()
        {
            _form.Text = AppResource.LBL_ITEM_SETTINGS;
            this.ultraTabControlConfiguration.Tabs[0].Text = AppResource.LBL_ITEM;
            this.lblDescriptionItemSettings.Text = AppResource.LBL_DESCRIPTION_ITEM_SETTINGS;
            this.chkEnableUseAutoItemLookupCode.Text = AppResource.LBL_ENABLE_USE_AUTO_ITEM_LOOKUP_CODE;
            this.lblLookupCodeFormat.Text = AppResource.LBL_LOOKUP_CODE_FORMAT;
            this.lblNextNumber.Text = AppResource.LBL_NEXT_NUMBER;
            this.lblIncrementNextNumberBy.Text = AppResource.LBL_INCREMENT_NEXT_NUMBER_BY;
            this.lblSample1.Text = AppResource.LBL_SAMPLE1;
            this.lblSample2.Text = AppResource.LBL_SAMPLE2;
        }

        /// <summary>
        /// Re-applies the limits that ValidateDataSaved checks: at most 25 characters for the
        /// format and the next number, and an increment from 1 to 10.
        /// </summary>
        private void SetPropertyControl()
        {
            this.txtLookupCodeFormat.MaxLength = maxLengthLookupCode;
            this.txtNextNumber.MaxLength = maxLengthNextNumber;
            this.nubIncrementNextNumberBy.MinValue = 1;
            this.nubIncrementNextNumberBy.MaxValue = 10;
        }

        /// <summary>
        /// Changes made here produce no previews because loadedForm is still false, so both preview
        /// labels are cleared directly.
        /// </summary>
        private void ResetData()
        {
            this.chkEnableUseAutoItemLookupCode.Checked = false;
            this.txtLookupCodeFormat.Text = string.Empty;
            this.txtNextNumber.Text = "0";
            this.nubIncrementNextNumberBy.Value = this.nubIncrementNextNumberBy.MinValue;
            this.lblSamplePreview1.Text = string.Empty;
            this.lblSamplePreview2.Text = string.Empty;
        }

        /// <summary>
        /// Designer-style layout built against _form and the shared toolbar. It hides the SAVE2,
        /// SAVE3 and Refresh tools, hooks ToolClick, attaches the ValueChanged handlers that
        /// refresh the previews, and adds the KeyPress filter on the next-number box.
        /// </summary>
        private void InitializeComponent()
        {
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab1 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            this.ultraTabPageControl1 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.pnlStoreAddress = new System.Windows.Forms.Panel();
            this.txtNextNumber = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.lblDescriptionItemSettings = new Infragistics.Win.Misc.UltraLabel();
            this.chkEnableUseAutoItemLookupCode = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.txtLookupCodeFormat = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.lblLookupCodeFormat = new Infragistics.Win.Misc.UltraLabel();
            this.nubIncrementNextNumberBy = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            this.lblNextNumber = new Infragistics.Win.Misc.UltraLabel();
            this.lblIncrementNextNumberBy = new Infragistics.Win.Misc.UltraLabel();
            this.lblSample1 = new Infragistics.Win.Misc.UltraLabel();
            this.lblSamplePreview2 = new Infragistics.Win.Misc.UltraLabel();
            this.lblSamplePreview1 = new Infragistics.Win.Misc.UltraLabel();
            this.lblSample2 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraTabControlConfiguration = new Infragistics.Win.UltraWinTabControl.UltraTabControl();
            this.ultraTabSharedControlsPage1 = new Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage();
            ((System.ComponentModel.ISupportInitialize)(this._cardViewManager.ToolBar)).BeginInit();
            this.ultraTabPageControl1.SuspendLayout();
            this.pnlStoreAddress.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtNextNumber)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkEnableUseAutoItemLookupCode)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtLookupCodeFormat)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nubIncrementNextNumberBy)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraTabControlConfiguration)).BeginInit();
            this.ultraTabControlConfiguration.SuspendLayout();
            this._form.SuspendLayout();
            // 
            // _cardViewManager.ToolBar.MenuSettings
            // 
            this._cardViewManager.ToolBar.MenuSettings.ForceSerialization = true;
            // 
            // _cardViewManager.ToolBar.Ribbon.ApplicationMenu2010.ContentArea.Settings
            // 
            appearance1.Image = "SelneRia_Large 32.ico";
            this._cardViewManager.ToolBar.Ribbon.ApplicationMenu2010.ContentArea.Settings.Appearance = appearance1;
            // 
            // _cardViewManager.ToolBar.Ribbon.ApplicationMenu2010.HeaderAppearance
            // 
            appearance3.Image = "SelneRia_Large 32.ico";
            this._cardViewManager.ToolBar.Ribbon.ApplicationMenu2010.HeaderAppearance = appearance3;
            this._cardViewManager.ToolBar.Ribbon.Visible = true;
            // 
            // _cardViewManager.ToolBar.ToolbarSettings
            // 
            this._cardViewManager.ToolBar.ToolbarSettings.ForceSerialization = true;
            // ULT_3_CARD_VIEW_4_SAVE_AND_NEW_FUNCTIONALITY_BUTTON_SAVE_BUTTON_VISIBLE_SINGLE_DETAIL_DIALOG_ONLY
            _cardViewManager.ToolBar.Tools["SAVE2"].SharedProps.Visible = false;
            _cardViewManager.ToolBar.Tools["SAVE3"].SharedProps.Visible = false;
            _cardViewManager.ToolBar.Tools["Refresh"].SharedProps.Visible = false;
            
            _cardViewManager.ToolBar.ToolClick += OnToolBarToolClick;
            // 
            // ultraTabPageControl1
            // 
            this.ultraTabPageControl1.Controls.Add(this.pnlStoreAddress);
            this.ultraTabPageControl1.Location = new System.Drawing.Point(1, 23);
            this.ultraTabPageControl1.Margin = new System.Windows.Forms.Padding(2);
            this.ultraTabPageControl1.Name = "ultraTabPageControl1";
            this.ultraTabPageControl1.Size = new System.Drawing.Size(560, 192);
            // 
            // pnlStoreAddress
            // 
            this.pnlStoreAddress.Controls.Add(this.txtNextNumber);
            this.pnlStoreAddress.Controls.Add(this.lblDescriptionItemSettings);
            this.pnlStoreAddress.Controls.Add(this.chkEnableUseAutoItemLookupCode);
            this.pnlStoreAddress.Controls.Add(this.txtLookupCodeFormat);
            this.pnlStoreAddress.Controls.Add(this.lblLookupCodeFormat);
            this.pnlStoreAddress.Controls.Add(this.nubIncrementNextNumberBy);
            this.pnlStoreAddress.Controls.Add(this.lblNextNumber);
            this.pnlStoreAddress.Controls.Add(this.lblIncrementNextNumberBy);
            this.pnlStoreAddress.Controls.Add(this.lblSample1);
            this.pnlStoreAddress.Controls.Add(this.lblSamplePreview2);
            this.pnlStoreAddress.Controls.Add(this.lblSamplePreview1);
            this.pnlStoreAddress.Controls.Add(this.lblSample2);
            this.pnlStoreAddress.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlStoreAddress.Location = new System.Drawing.Point(0, 0);
            this.pnlStoreAddress.Name = "pnlStoreAddress";
            this.pnlStoreAddress.Size = new System.Drawing.Size(560, 192);
            this.pnlStoreAddress.TabIndex = 40;
            // 
            // txtNextNumber
            // 
            this.txtNextNumber.Location = new System.Drawing.Point(129, 128);
            this.txtNextNumber.MaxLength = 25;
            this.txtNextNumber.Name = "txtNextNumber";
            this.txtNextNumber.Size = new System.Drawing.Size(168, 21);
            this.txtNextNumber.TabIndex = 40;
            this.txtNextNumber.Text = "100";
            this.txtNextNumber.ValueChanged += new System.EventHandler(this.txtNextNumber_ValueChanged);
            this.txtNextNumber.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtNextNumber_KeyPress);
            // 
            // lblDescriptionItemSettings
            // 
            this.lblDescriptionItemSettings.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblDescriptionItemSettings.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.lblDescriptionItemSettings.Location = new System.Drawing.Point(19, 7);
            this.lblDescriptionItemSettings.Name = "lblDescriptionItemSettings";
            this.lblDescriptionItemSettings.Size = new System.Drawing.Size(522, 62);
            this.lblDescriptionItemSettings.TabIndex = 1;
            this.lblDescriptionItemSettings.Text = "";
            // 
            // chkEnableUseAutoItemLookupCode
            // 
            this.chkEnableUseAutoItemLookupCode.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.chkEnableUseAutoItemLookupCode.Location = new System.Drawing.Point(11, 75);
            this.chkEnableUseAutoItemLookupCode.Name = "chkEnableUseAutoItemLookupCode";
            this.chkEnableUseAutoItemLookupCode.Size = new System.Drawing.Size(530, 20);
            this.chkEnableUseAutoItemLookupCode.TabIndex = 3;
            this.chkEnableUseAutoItemLookupCode.Text = "Use automatic Item Lookup Codes";
            // 
            // txtLookupCodeFormat
            // 
            this.txtLookupCodeFormat.Location = new System.Drawing.Point(129, 101);
            this.txtLookupCodeFormat.MaxLength = 25;
            this.txtLookupCodeFormat.Name = "txtLookupCodeFormat";
            this.txtLookupCodeFormat.Size = new System.Drawing.Size(168, 21);
            this.txtLookupCodeFormat.TabIndex = 39;
            this.txtLookupCodeFormat.Text = "Auto#####################";
            this.txtLookupCodeFormat.ValueChanged += new System.EventHandler(this.txtLookupCodeFormat_ValueChanged);
            // 
            // lblLookupCodeFormat
            // 
            this.lblLookupCodeFormat.AutoSize = true;
            this.lblLookupCodeFormat.Location = new System.Drawing.Point(10, 104);
            this.lblLookupCodeFormat.Name = "lblLookupCodeFormat";
            this.lblLookupCodeFormat.Size = new System.Drawing.Size(113, 14);
            this.lblLookupCodeFormat.TabIndex = 20;
            this.lblLookupCodeFormat.Text = "Lookup Code Format:";
            // 
            // nubIncrementNextNumberBy
            // 
            this.nubIncrementNextNumberBy.Location = new System.Drawing.Point(475, 128);
            this.nubIncrementNextNumberBy.MaxValue = 10;
            this.nubIncrementNextNumberBy.MinValue = 1;
            this.nubIncrementNextNumberBy.Name = "nubIncrementNextNumberBy";
            this.nubIncrementNextNumberBy.NullText = "1";
            this.nubIncrementNextNumberBy.PromptChar = ' ';
            this.nubIncrementNextNumberBy.Size = new System.Drawing.Size(69, 21);
            this.nubIncrementNextNumberBy.SpinButtonDisplayStyle = Infragistics.Win.ButtonDisplayStyle.OnMouseEnter;
            this.nubIncrementNextNumberBy.SpinIncrement = 1;
            this.nubIncrementNextNumberBy.TabIndex = 38;
            this.nubIncrementNextNumberBy.ValueChanged += new System.EventHandler(this.nubIncrementNextNumberBy_ValueChanged);
            // 
            // lblNextNumber
            // 
            this.lblNextNumber.AutoSize = true;
            this.lblNextNumber.Location = new System.Drawing.Point(10, 131);
            this.lblNextNumber.Name = "lblNextNumber";
            this.lblNextNumber.Size = new System.Drawing.Size(74, 14);
            this.lblNextNumber.TabIndex = 20;
            this.lblNextNumber.Text = "Next Number:";
            // 
            // lblIncrementNextNumberBy
            // 
            this.lblIncrementNextNumberBy.AutoSize = true;
            this.lblIncrementNextNumberBy.Location = new System.Drawing.Point(316, 131);
            this.lblIncrementNextNumberBy.Name = "lblIncrementNextNumberBy";
            this.lblIncrementNextNumberBy.Size = new System.Drawing.Size(142, 14);
            this.lblIncrementNextNumberBy.TabIndex = 20;
            this.lblIncrementNextNumberBy.Text = "Increment Next Number by:";
            // 
            // lblSample1
            // 
            this.lblSample1.AutoSize = true;
            this.lblSample1.Location = new System.Drawing.Point(10, 155);
            this.lblSample1.Name = "lblSample1";
            this.lblSample1.Size = new System.Drawing.Size(46, 14);
            this.lblSample1.TabIndex = 20;
            this.lblSample1.Text = "Sample:";
            // 
            // lblSamplePreview2
            // 
            this.lblSamplePreview2.AutoSize = false;
            this.lblSamplePreview2.Location = new System.Drawing.Point(370, 155);
            this.lblSamplePreview2.Name = "lblSamplePreview2";
            this.lblSamplePreview2.Size = new System.Drawing.Size(168, 34);
            this.lblSamplePreview2.TabIndex = 20;
            this.lblSamplePreview2.Text = "Sample2";
            // 
            // lblSamplePreview1
            // 
            this.lblSamplePreview1.AutoSize = false;
            this.lblSamplePreview1.Location = new System.Drawing.Point(129, 155);
            this.lblSamplePreview1.Name = "lblSamplePreview1";
            this.lblSamplePreview1.Size = new System.Drawing.Size(168, 34);
            this.lblSamplePreview1.TabIndex = 20;
            this.lblSamplePreview1.Text = "Sample1";
            // 
            // lblSample2
            // 
            this.lblSample2.AutoSize = true;
            this.lblSample2.Location = new System.Drawing.Point(316, 155);
            this.lblSample2.Name = "lblSample2";
            this.lblSample2.Size = new System.Drawing.Size(46, 14);
            this.lblSample2.TabIndex = 20;
            this.lblSample2.Text = "Sample:";
            // 
            // ultraTabControlConfiguration
            // 
            this.ultraTabControlConfiguration.Controls.Add(this.ultraTabSharedControlsPage1);
            this.ultraTabControlConfiguration.Controls.Add(this.ultraTabPageControl1);
            this.ultraTabControlConfiguration.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ultraTabControlConfiguration.Location = new System.Drawing.Point(8, 151);
            this.ultraTabControlConfiguration.Margin = new System.Windows.Forms.Padding(2);
            this.ultraTabControlConfiguration.Name = "ultraTabControlConfiguration";
            this.ultraTabControlConfiguration.SharedControlsPage = this.ultraTabSharedControlsPage1;
            this.ultraTabControlConfiguration.Size = new System.Drawing.Size(564, 218);
            this.ultraTabControlConfiguration.Style = Infragistics.Win.UltraWinTabControl.UltraTabControlStyle.Office2007Ribbon;
            this.ultraTabControlConfiguration.TabIndex = 9;
            this.ultraTabControlConfiguration.TabLayoutStyle = Infragistics.Win.UltraWinTabs.TabLayoutStyle.MultiRowSizeToFit;
            ultraTab1.TabPage = this.ultraTabPageControl1;
            ultraTab1.Text = "Item";
            this.ultraTabControlConfiguration.Tabs.AddRange(new Infragistics.Win.UltraWinTabControl.UltraTab[] {
            ultraTab1});
            // 
            // ultraTabSharedControlsPage1
            // 
            this.ultraTabSharedControlsPage1.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabSharedControlsPage1.Margin = new System.Windows.Forms.Padding(2);
            this.ultraTabSharedControlsPage1.Name = "ultraTabSharedControlsPage1";
            this.ultraTabSharedControlsPage1.Size = new System.Drawing.Size(560, 192);
            // 
            // _form
            // 
            this._form.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this._form.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this._form.ClientSize = new System.Drawing.Size(580, 377);
            this._form.Controls.Add(this.ultraTabControlConfiguration);
            this._form.Margin = new System.Windows.Forms.Padding(2);
            this._form.Name = "frmItemSettings";
            this._form.Text = "frmItemSettings";
            this._form.Controls.SetChildIndex(this.ultraTabControlConfiguration, 0);
            ((System.ComponentModel.ISupportInitialize)(this._cardViewManager.ToolBar)).EndInit();
            this.ultraTabPageControl1.ResumeLayout(false);
            this.pnlStoreAddress.ResumeLayout(false);
            this.pnlStoreAddress.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtNextNumber)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkEnableUseAutoItemLookupCode)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtLookupCodeFormat)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nubIncrementNextNumberBy)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraTabControlConfiguration)).EndInit();
            this.ultraTabControlConfiguration.ResumeLayout(false);
            this._form.ResumeLayout(false);

        }

        /// <summary>
        /// Escape disposes and then closes the form without saving.
        /// </summary>
        void frmItemSettings_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == System.Windows.Forms.Keys.Escape)
            {
                _form.Dispose();
                _form.Close();
            }
        }

        private void txtNextNumber_ValueChanged(object sender, EventArgs e)
        {
            try
            {
                UpdateStringSample();
            }
            catch (Exception exception)
            {
                Dialog.HandleError(this, exception);
            }
        }

        /// <summary>
        /// Builds the two previews by keeping the part of the format before the counted characters
        /// and appending a zero-padded number. For example, with format "ITM###", next number 7 and
        /// increment 2, if the helper returns 3 the previews are "ITM007" and "ITM009".
        /// </summary>
        private void UpdateStringSample()
        {
            try
            {
                if (!loadedForm)
                {
                    return;
                }

                // A blank format or blank next number leaves both previews empty.
                if (string.IsNullOrWhiteSpace(this.txtLookupCodeFormat.Text) || string.IsNullOrWhiteSpace(this.txtNextNumber.Text))
                {
                    this.lblSamplePreview1.Text = string.Empty;
                    this.lblSamplePreview2.Text = string.Empty;
                    return;
                }
                
                this.txtNextNumber.Text = this.txtNextNumber.Text.Trim();
                var nextNumber = new BigInteger();
                // Text that the key filter lets through but that is not an integer, such as
                // "12.5", fails to parse and blanks both previews.
                if (!BigInteger.TryParse(this.txtNextNumber.Text, out nextNumber))
                {
                    this.lblSamplePreview1.Text = string.Empty;
                    this.lblSamplePreview2.Text = string.Empty;
                    return;
                }

                string numberFormat = this.txtLookupCodeFormat.Text.Trim();
                int incrementNextNumberBy = Convert.ToInt32(this.nubIncrementNextNumberBy.Value);
                int countHashtagCharacters = CommonHelper.GetNumberSubStringFromRight(symbolHashtag, numberFormat);
                
                // A zero count leaves both previews blank, since there is no numeric part to fill.
                if (countHashtagCharacters == 0)
                {
                    this.lblSamplePreview1.Text = string.Empty;
                    this.lblSamplePreview2.Text = string.Empty;
                    return;
                }

                var lookupCodeFirst = numberFormat.Substring(0, numberFormat.Length - countHashtagCharacters);
                // PadLeft only widens a number and never cuts it, so a number longer than the
                // count makes the preview longer than the format.
                this.lblSamplePreview1.Text = lookupCodeFirst + nextNumber.ToString().PadLeft(countHashtagCharacters, this.charPadLeft);
                this.lblSamplePreview2.Text = lookupCodeFirst + (nextNumber + incrementNextNumberBy).ToString().PadLeft(countHashtagCharacters, this.charPadLeft);
            }
            catch (Exception exception)
            {
                // Clears the previews and rethrows, so the calling ValueChanged handler reports
                // the error.
                this.lblSamplePreview1.Text = string.Empty;
                this.lblSamplePreview2.Text = string.Empty;
                throw exception;
            }
        }

        private void nubIncrementNextNumberBy_ValueChanged(object sender, EventArgs e)
        {
            try
            {
                UpdateStringSample();
            }
            catch (Exception exception)
            {
                Dialog.HandleError(this, exception);
            }
        }

        private void txtLookupCodeFormat_ValueChanged(object sender, EventArgs e)
        {
            try
            {
                UpdateStringSample();
            }
            catch (Exception exception)
            {
                Dialog.HandleError(this, exception);
            }
        }

        /// <summary>
        /// Only digits, backspace and '.' are let through to the next-number box. Other typed
        /// characters are marked handled and dropped.
        /// </summary>
        private void txtNextNumber_KeyPress(object sender, KeyPressEventArgs e)
        {
            try
            {
                e.Handled = !(Char.IsDigit(e.KeyChar) || e.KeyChar.Equals((char)Keys.Back) || e.KeyChar.Equals('.'));
            }
            catch (Exception exception)
            {
                Dialog.HandleError(this, exception);
            }
        }
        
        /// <summary>
        /// SAVE1 continues to the save only when validation passes. CLOSE closes the form without
        /// saving, and any other tool key is ignored.
        /// </summary>
        private async void OnToolBarToolClick(object sender, Infragistics.Win.UltraWinToolbars.ToolClickEventArgs e)
        {
            string errorMessage = null;

            switch (e.Tool.Key)
            {
                case "SAVE1":
                    if (!ValidateDataSaved())
                        return;
                    break;
                case "CLOSE":
                    _form.Close();
                    return;
                default:
                    return;
            }

            CentralConfigurationModel centralConfig = GetDataSaved();
            // A null message means the save succeeded and the form closes. Otherwise the message
            // is shown and the form stays open for correction.
            errorMessage = await _controller.SaveItemSettingsAsync(centralConfig);
            if (errorMessage == null)
            {
                _form.Close();
            }
            else
            {
                Dialog.HandleError(errorMessage);
            }


        }

        
        #region Validate Data

        /// <summary>
        /// All checks apply only while automatic lookup codes are enabled. With the box unchecked
        /// the method returns true, and the values are saved as typed.
        /// </summary>
        private bool ValidateDataSaved()
        {
            try
            {
                if (chkEnableUseAutoItemLookupCode.Checked)
                {
                    if (string.IsNullOrWhiteSpace(this.txtLookupCodeFormat.Text))
                    {
                        MessageBox.Show(AppResource.VAL_LOOKUP_CODE_FORMAT_BLANK, AppResource.STORE_OPR_MANAGER, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        this.txtLookupCodeFormat.Focus();
                        return false;
                    }

                    string lookupCodeFormat = this.txtLookupCodeFormat.Text.Trim();
                    // The trimmed format must end with '#'. For example, "ABC#1" is rejected.
                    if (!lookupCodeFormat.Substring(lookupCodeFormat.Length - 1, 1).Equals(symbolHashtag))
                    {
                        MessageBox.Show(AppResource.LOOKUP_CODE_FORMAT_IS_NOT_A_VALID_STRING, AppResource.STORE_OPR_MANAGER, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        this.txtLookupCodeFormat.Focus();
                        return false;
                    }
                    
                    // A blank next number is saved as "0".
                    if (string.IsNullOrWhiteSpace(this.txtNextNumber.Text))
                    {
                        this.txtNextNumber.Text = "0";
                    }
                    else
                    {
                        BigInteger intNextNumber = new BigInteger();
                        if (!BigInteger.TryParse(this.txtNextNumber.Text.Trim(), out intNextNumber))
                        {
                            MessageBox.Show(AppResource.NEXT_NUMBER_IS_NOT_A_VALID_NUMBER, AppResource.STORE_OPR_MANAGER, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                            this.txtNextNumber.Focus();
                            return false;
                        }
                        else if (intNextNumber < 0)
                        {
                            MessageBox.Show(AppResource.NEXT_NUMBER_IS_NOT_A_VALID_NUMBER, AppResource.STORE_OPR_MANAGER, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                            this.txtNextNumber.Focus();
                            return false;
                        }
                        else
                        {
                            // Writes the parsed value back to the box, so "007" is saved as "7".
                            this.txtNextNumber.Text = intNextNumber.ToString();
                        }
                    }

                    if (Convert.ToInt32(this.nubIncrementNextNumberBy.Value) < 1 || Convert.ToInt32(this.nubIncrementNextNumberBy.Value) > 10)
                    {
                        MessageBox.Show(AppResource.INCREMENT_NEXT_NUMBER_BY_IS_NOT_A_VALID_NUMBER, AppResource.STORE_OPR_MANAGER, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        this.txtNextNumber.Focus();
                        return false;
                    }

                    // This check reads the preview labels built by UpdateStringSample rather than
                    // computing the codes again. For example, a 25-character format ending in
                    // "###" with next number 9999, if the helper returns 3, gives a 26-character
                    // preview and is rejected.
                    if (this.lblSamplePreview1.Text.Length > maxLengthLookupCode || this.lblSamplePreview2.Text.Length > maxLengthLookupCode)
                    {
                        MessageBox.Show(AppResource.ITEM_LOOKUP_CODES_CANNOT_EXCEED_25_CHARACTERS, AppResource.STORE_OPR_MANAGER, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        this.txtNextNumber.Focus();
                        return false;
                    }
                    
                }

                return true;
            }
            catch (Exception exception)
            {
                throw exception;
            }
        }
        
        #endregion
        
        #region Get Data

        /// <summary>
        /// Reads the trimmed control values into a new model, keeping the next number as text. It
        /// is called only after ValidateDataSaved returns true.
        /// </summary>
        private CentralConfigurationModel GetDataSaved()
        {
            return new CentralConfigurationModel
            {
                useAutonumberConfig = chkEnableUseAutoItemLookupCode.Checked,
                NumberFormat = this.txtLookupCodeFormat.Text.Trim(),
                NextNumber = this.txtNextNumber.Text.Trim(),
                IncrementNextNumberBy = Convert.ToInt32(this.nubIncrementNextNumberBy.Value)
            };
        }

        #endregion
    }
}
