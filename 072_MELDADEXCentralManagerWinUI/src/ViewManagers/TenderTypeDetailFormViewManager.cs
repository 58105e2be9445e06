/*
 * Builds a tender type detail window entirely in code and acts as that window's data surface for a
 * controller. Initialize creates every control on the given form, lays the controls out, and wires
 * handlers for the ribbon, tender type combo, denomination button, voucher grid and form Load. The
 * ITenderModel properties read and write those controls directly, so when the controller is handed
 * this object it fills and collects the form through them. The expected call order is constructor,
 * SetContext, Initialize, then showing the form. Load then runs the controller's InitializeAsync
 * and store group setup. Changing the tender type re-enables controls through EnableDisableControl
 * and reloads the voucher grid.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MELDADEX.Central.Manager.WinBase;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Manager.WinUI.Forms;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win.UltraWinTabControl;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinGrid;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using MELDADEX.Central.Manager.UiControllers;
using MELDADEX.Central.Models;
using Infragistics.Win;
using MELDADEX.APP.Resources;
using MELDADEX.APP.Forms.Helper;
using MELDADEX.Central.Manager.WinUI.Helper;
using MELDADEX.Central.Models.Enums;
using MELDADEX.Central.Models.Item;
using MELDADEX.Central.Manager.Services.Extensions;
using ViewStyle = Infragistics.Win.UltraWinGrid.ViewStyle;

namespace MELDADEX.Central.Manager.WinUI.ViewManagers
{
    /// <summary>
    /// Implements the ITenderModel members explicitly, alongside its two declared interfaces. Each
    /// of those members is a thin adapter over one control, so it has no state beyond the control
    /// itself. The exceptions are ID, GLAccount and the denomination list, which live in fields.
    /// </summary>
    public class TenderTypeDetailFormViewManager: IViewManager<TenderTypeDetailForm>, ITenderDetailsViewModel
    {
        /// <summary>
        /// The controller initializes, saves and navigates records. It receives this object as its
        /// view in InitializeAsync.
        /// </summary>
        private readonly TenderTypesDetailController _controller;
        /// <summary>
        /// Supplies the ribbon toolbar that Initialize configures and the changeTracking used after
        /// saves. Its own Initialize must run before ToolBar is touched.
        /// </summary>
        private readonly BaseCardViewManager _cardViewManager;
        /// <summary>
        /// Set by SetContext and read in OnFormLoadAsync and the SAVE2 branch. A null context fails
        /// there, so SetContext has to come before the form loads.
        /// </summary>
        private DetailContext _context;
        /// <summary>
        /// Backing value for ID. It keys the denomination dialog's context and the voucher item
        /// query.
        /// </summary>
        private int _tenderID;
        /// <summary>
        /// Shared backing list for both lsttenderDenomination and tenderDenomination. The reference
        /// is stored as given.
        /// </summary>
        private List<TenderDenominationsModel> _lstTenderDenom;
        /// <summary>
        /// Assigned at the top of Initialize. CloseView, the toolbar handler and the load handler
        /// all dereference it.
        /// </summary>
        private TenderTypeDetailForm _form;
        private UltraTabPageControl ultraTabPageControl2;
        private UltraTabControl tbTender;
        private UltraTabSharedControlsPage ultraTabSharedControlsPage1;
        private UltraTabPageControl ultraTabPageControl1;
        private UltraGroupBox grbRegisterSetting;
        private UltraCheckEditor chkAllowEntries;
        private UltraCheckEditor chkRequiredSign;
        private UltraCheckEditor chkPopCashDrawer;
        private UltraCheckEditor chkOverTendering;
        private UltraLabel lblRoundValue;
        private UltraLabel lblScanCode;
        private UltraLabel lblDisplayOrder;
        private UltraGroupBox grbGeneralSetting;
        private UltraCheckEditor chkTenderType;
        private UltraLabel lblCurrency;
        private UltraLabel lblTenderType;
        private UltraLabel lblTenderCode;
        private UltraLabel lblDescription;
        /// <summary>
        /// Page of the hidden second tab that holds the verification, draft capture and cash back
        /// groups.
        /// </summary>
        private UltraTabPageControl ultraTabPageControl3;
        private UltraButton btnDenomination;
        private UltraTextEditor txtTenderCode;
        private UltraTextEditor txtDescription;
        private UltraLabel lblText;
        private UltraNumericEditor txtRoundValue;
        private UltraComboEditor cmbCurrency;
        private UltraComboEditor cmbTenderType;
        private UltraGroupBox grbDraftCapture;
        private UltraGroupBox grbTnderVerification;
        private UltraGroupBox grbCheckVerification;
        private UltraGroupBox grbVerificationText;
        private UltraLabel lblCashBackFee;
        private UltraLabel lblCashBackLimit;
        private UltraCheckEditor chkSupportCashBack;
        private UltraLabel lblSurcharge;
        private UltraLabel lblValidationMask;
        /// <summary>
        /// Verification choice whose item positions 0 to 2 are what VerificationType reads and
        /// writes.
        /// </summary>
        private UltraOptionSet optCheck;
        private UltraTextEditor txtValidationL3;
        private UltraTextEditor txtValidationL2;
        private UltraTextEditor txtValidationL1;
        private UltraLabel lblValidationL3;
        private UltraLabel lblValidationL2;
        private UltraLabel lblValidationL1;
        private UltraCheckEditor chkPrintOnTender;
        private UltraCheckEditor chkPerformViaEDC;
        private UltraNumericEditor txtCashBackFee;
        private UltraNumericEditor txtCashBackLimit;
        private UltraNumericEditor txtSurcharge;
        private UltraTextEditor txtValidationMask;
        private UltraNumericEditor txtDisplayOrder;
        /// <summary>
        /// Page behind tab index 2. DisplayVoucher toggles that tab's Enabled state by tender type.
        /// </summary>
        private UltraTabPageControl ultraTabPageControl4;
        private UltraGroupBox grbVoucherItem;
        private UltraGrid grdVoucherItem;
        private UltraNumericEditor txtMaximumAmt;
        private UltraLabel lblMaximumAmt;
        private UltraNumericEditor txtScanCode;
        private Panel panel1;
        private Panel panel2;

        /// <summary>
        /// Only stores the collaborators. No control exists until Initialize runs, so every
        /// ITenderModel property fails if used before then.
        /// </summary>
        public TenderTypeDetailFormViewManager(TenderTypesDetailController controller, BaseCardViewManager cardViewManager)
        {
            _controller = controller;
            _cardViewManager = cardViewManager;
        }
        /// <summary>
        /// Returns this so the call can be chained before Initialize. The stored context is read
        /// later at Load and on SAVE2.
        /// </summary>
        public TenderTypeDetailFormViewManager SetContext(DetailContext context)
        {
            _context = context;
            return this;
        }
        /// <summary>
        /// EnableDisableControl overwrites this checkbox on every tender type change. It ticks it
        /// only for ISOCardNumber and DebitCard. A value written here before a later type change is
        /// therefore replaced.
        /// </summary>
        bool ITenderModel.PreventOverTendering
        {
            get { return chkOverTendering.Checked; }
            set { chkOverTendering.Checked = value; }
        }
        int ITenderModel.VerificationType
        {
            get
            {
                // Positions 0 and 1 both map to 1, as does any lower index, once the box is
                // ticked. Example: ticked with item 2 selected gives 2, ticked with item 0 gives
                // 1, and unticked gives 0 whatever is selected.
                return chkPrintOnTender.Checked ? Math.Max(1, optCheck.CheckedIndex) : 0;
            }
            set
            {
                chkPrintOnTender.Checked = Convert.ToBoolean(value);
                // The value also indexes optCheck's three items, so only 0, 1 and 2 are accepted
                // and anything else fails on the indexer. Any non-zero value ticks
                // chkPrintOnTender, while the getter returns 0 when that checkbox is clear and
                // otherwise the selected option's position, at least 1.
                optCheck.CheckedItem = optCheck.Items[value];
            }
        }

        /// <summary>
        /// chkPerformViaEDC sits in grbDraftCapture. EnableDisableControl enables that group only
        /// for ISOCardNumber and VoucherOrCert, but the getter returns the box's state in every
        /// case.
        /// </summary>
        bool ITenderModel.VerifyViaEDC
        {
            get
            {
                return chkPerformViaEDC.Checked;
            }
            set
            {
                chkPerformViaEDC.Checked = value;
            }
        }
        /// <summary>
        /// Setting ID changes nothing on screen. The new value is used the next time the voucher
        /// grid loads or the denomination dialog opens.
        /// </summary>
        public int ID
        {
            get { return _tenderID; }
            set { _tenderID = value; }
        }
        /// <summary>
        /// Convert.ToString turns a null editor value into an empty string, so the getter never
        /// returns null. txtDescription limits typed input to 25 characters.
        /// </summary>
        string ITenderModel.Description
        {
            get { return Convert.ToString(txtDescription.Value); }
            set { this.txtDescription.Value = value; }
        }

        /// <summary>
        /// txtScanCode has a MaxValue of 9999, which fits Int16. A null value converts to 0.
        /// </summary>
        short ITenderModel.ScanCode
        {
            get
            {
                return Convert.ToInt16(txtScanCode.Value);
            }
            set
            {
                txtScanCode.Value = value;
            }
        }

        /// <summary>
        /// The getter unboxes cmbTenderType.Value, which holds the selected item's Id because
        /// ValueMember is "Id". A null value throws. EnableDisableControl and DisplayVoucher cast
        /// the same value to TenderType, so the combo's Ids are read through both enums.
        /// </summary>
        AdditionalDetailType ITenderModel.AdditionalDetailType
        {
            get
            {
                return (AdditionalDetailType)cmbTenderType.Value;
            }
            set
            {
                cmbTenderType.Value = (int)value;
            }
        }
        /// <summary>
        /// No control backs this property. Reads return false and writes are discarded.
        /// </summary>
        bool ITenderModel.PrinterValidation
        {
            get
            {
                return false;
            }
            set
            {
            }
        }
        /// <summary>
        /// txtValidationL1 takes up to 20 characters. Its Enabled state follows chkPrintOnTender as
        /// of the last EnableDisableControl run.
        /// </summary>
        string ITenderModel.ValidationLine1
        {
            get { return Convert.ToString(txtValidationL1.Value); }
            set { this.txtValidationL1.Value = value; }

        }
        /// <summary>
        /// Same limits and enabling rule as ValidationLine1, on the second line.
        /// </summary>
        string ITenderModel.ValidationLine2
        {
            get { return Convert.ToString(txtValidationL2.Value); }
            set { this.txtValidationL2.Value = value; }

        }
        /// <summary>
        /// Same limits and enabling rule as ValidationLine1, on the third line.
        /// </summary>
        string ITenderModel.ValidationLine3
        {
            get { return Convert.ToString(txtValidationL3.Value); }
            set { this.txtValidationL3.Value = value; }

        }
        /// <summary>
        /// Plain auto-property with no control. Its value exists only on this object for as long as
        /// it lives.
        /// </summary>
        public string GLAccount
        {
            get;
            set;
        }

        /// <summary>
        /// txtRoundValue uses NumericType.Double with a currency format. The getter converts the
        /// double to decimal, and a null value becomes 0.
        /// </summary>
        decimal ITenderModel.RoundToValue
        {
            get
            {
                return Convert.ToDecimal(txtRoundValue.Value);
            }
            set
            {
                txtRoundValue.Value = value;
            }

        }
        /// <summary>
        /// txtTenderCode caps typed input at 17 characters. The load handler appends the code to
        /// the window title for existing records.
        /// </summary>
        string ITenderModel.Code
        {
            get { return Convert.ToString(txtTenderCode.Value); }
            set { this.txtTenderCode.Value = value; }

        }
        /// <summary>
        /// Same double-to-decimal conversion as RoundToValue. EnableDisableControl always leaves
        /// this editor enabled.
        /// </summary>
        decimal ITenderModel.MaximumAmount
        {
            get
            {
                return Convert.ToDecimal(txtMaximumAmt.Value);
            }
            set
            {
                txtMaximumAmt.Value = value;
            }

        }
        /// <summary>
        /// chkPopCashDrawer is enabled for every tender type listed in EnableDisableControl except
        /// Coupon's absence being irrelevant here. Types not listed there leave it disabled. The
        /// box keeps whatever was written.
        /// </summary>
        bool ITenderModel.DoNotPopCashDrawer
        {
            get
            {
                return Convert.ToBoolean(chkPopCashDrawer.Checked);
            }
            set
            {
                chkPopCashDrawer.Checked = value;
            }
        }
        /// <summary>
        /// The getter converts through Int16 before widening to int. An Id above 32767, for example
        /// 40000, throws OverflowException instead of being returned.
        /// </summary>
        int ITenderModel.CurrencyID
        {
            get { return (Convert.ToInt16(cmbCurrency.Value)); }
            set { this.cmbCurrency.Value = value; }
        }
        /// <summary>
        /// Assigning a new list always re-selects index 0. CurrencyID must therefore be written
        /// after Currency, or the selection is lost.
        /// </summary>
        IdAndName[] ITenderModel.Currency
        {
            get { return (IdAndName[])cmbCurrency.DataSource; }
            set { this.cmbCurrency.DataSource = value; this.cmbCurrency.SelectedIndex = 0; }
        }
        /// <summary>
        /// Re-selecting index 0 can change cmbTenderType.Value and so run
        /// CmbTenderType_ValueChanged. AdditionalDetailType must be written after this list, or
        /// index 0 replaces it.
        /// </summary>
        IdAndName[] ITenderModel.TenderType
        {
            get { return (IdAndName[])this.cmbTenderType.DataSource; }
            set { this.cmbTenderType.DataSource = value; this.cmbTenderType.SelectedIndex = 0; }
        }
        /// <summary>
        /// txtDisplayOrder has a MaxValue of 999999, which fits comfortably in Int32.
        /// </summary>
        int ITenderModel.DisplayOrder
        {
            get { return Convert.ToInt32(txtDisplayOrder.Value); }
            set { this.txtDisplayOrder.Value = value; }
        }
        /// <summary>
        /// txtValidationMask takes up to 25 characters. It is enabled only when the tender type is
        /// ISOCardNumber or VoucherOrCert.
        /// </summary>
        string ITenderModel.ValidationMask
        {
            get { return Convert.ToString(txtValidationMask.Value); }
            set { this.txtValidationMask.Value = value; }
        }
        bool ITenderModel.SignatureRequired
        {
            get
            {
                return Convert.ToBoolean(chkRequiredSign.Checked);
            }
            set
            {
                chkRequiredSign.Checked = value;
            }
        }
        /// <summary>
        /// EnableDisableControl unticks this box whenever the tender type disables it, so those
        /// types read false afterwards.
        /// </summary>
        bool ITenderModel.AllowMultipleEntries
        {
            get
            {
                return Convert.ToBoolean(chkAllowEntries.Checked);
            }
            set
            {
                chkAllowEntries.Checked = value;
            }
        }
        /// <summary>
        /// txtSurcharge and its label are enabled only for DebitCard. The value is still read for
        /// every type.
        /// </summary>
        decimal ITenderModel.DebitSurcharge
        {
            get
            {
                return Convert.ToDecimal(txtSurcharge.Value);
            }
            set
            {
                txtSurcharge.Value = value;
            }
        }
        /// <summary>
        /// chkSupportCashBack is enabled only for DebitCard. Its ticked state then gates the cash
        /// back limit and fee editors on the next EnableDisableControl run.
        /// </summary>
        bool ITenderModel.SupportCashBack
        {
            get
            {
                return Convert.ToBoolean(chkSupportCashBack.Checked);
            }
            set
            {
                chkSupportCashBack.Checked = value;
            }
        }
        /// <summary>
        /// Enabled while chkSupportCashBack was ticked at the last EnableDisableControl run. A null
        /// value reads as 0.
        /// </summary>
        decimal ITenderModel.CashBackLimit
        {
            get
            {
                return Convert.ToDecimal(txtCashBackLimit.Value);
            }
            set
            {
                txtCashBackLimit.Value = value;
            }
        }
        /// <summary>
        /// Same enabling rule and null handling as CashBackLimit, on the fee editor.
        /// </summary>
        decimal ITenderModel.CashBackFee
        {
            get
            {
                return Convert.ToDecimal(txtCashBackFee.Value);
            }
            set
            {
                txtCashBackFee.Value = value;
            }
        }
        /// <summary>
        /// Backed by chkTenderType, which shows the CHK_TENDER_TENDERTYPE caption on the General
        /// tab.
        /// </summary>
        bool ITenderModel.Inactive
        {
            get
            {
                return Convert.ToBoolean(chkTenderType.Checked);
            }
            set
            {
                chkTenderType.Checked = value;
            }
        }
        /// <summary>
        /// Shares _lstTenderDenom with tenderDenomination. Assigning through either property
        /// replaces the list both return.
        /// </summary>
        public List<TenderDenominationsModel> lsttenderDenomination
        {
            get
            {
                return _lstTenderDenom;
            }
            set
            {
                _lstTenderDenom = value;
            }
        }
        /// <summary>
        /// Second name for the same list held in _lstTenderDenom.
        /// </summary>
        public List<TenderDenominationsModel> tenderDenomination
        {
            get
            {
                return _lstTenderDenom;
            }
            set
            {
                _lstTenderDenom = value;
            }
        }
        /// <summary>
        /// Needs Initialize to have assigned _form first.
        /// </summary>
        public void CloseView()
        {
            _form.Close();
        }

        /// <summary>
        /// Empty. Group visibility requests have no effect on this form.
        /// </summary>
        public void SetGroupVisibility(string groupKey, bool isVisible)
        {
        }

        /// <summary>
        /// Empty. Icon visibility requests have no effect on this form.
        /// </summary>
        public void SetIconVisibility(string iconKey, bool isVisible)
        {
        }

        /// <summary>
        /// Empty. Icon enable requests have no effect on this form.
        /// </summary>
        public void SetIconEnable(string iconKey, bool isEnable)
        {
        }

        #region toolbar
        /// <summary>
        /// Wired to the card toolbar's ToolClick in Initialize. SAVE1 saves and closes, SAVE2 saves
        /// and reloads for ID 0, and SAVE3 saves and stays on the record. The four navigation keys
        /// defer to the controller. Any other key is ignored. Every save branch stops before its
        /// follow-up step when the controller returns a message.
        /// </summary>
        private async void OnToolBarToolClick(object sender, ToolClickEventArgs e)
        {
            var error = string.Empty;
            switch (e.Tool.Key)
            {
                case "SAVE1":
                    // A null result means the save succeeded. Any other string, even an empty one,
                    // is treated as an error and shown.
                    if ((error = await _controller.TrySaveOrGetErrorMessageAsync()) != null)
                    {
                        // Updates the save buttons through the card's change tracking before the
                        // modal error box. The form then stays open with the user's edits.
                        this._cardViewManager.changeTracking.RefreshSaveButtons(null, null);
                        MessageBox.Show(error, CentralResource.LBL_CENTRAL_OPR_MANAGER, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }

                    // Reached only after a successful save, so a failed save never closes the
                    // window.
                    _form.Close();
                    break;
                case "SAVE2":
                    if ((error = await _controller.TrySaveOrGetErrorMessageAsync()) != null)
                    {
                        // Unlike the SAVE1 and SAVE3 failure paths, this call passes true as the
                        // second argument.
                        this._cardViewManager.changeTracking.RefreshSaveButtons(null, true);
                        MessageBox.Show(error, CentralResource.LBL_CENTRAL_OPR_MANAGER, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }

                    // reset
                    this._cardViewManager.changeTracking.ResetCache();
                    // Setting the context ID to 0 makes the following InitializeAsync load for ID
                    // 0 instead of the record just saved. It also affects any later use of the
                    // same context.
                    this._context.ID = 0;
                    await this._controller.InitializeAsync(this, this._context);
                    break;
                case "SAVE3":
                    if ((error = await this._controller.TrySaveOrGetErrorMessageAsync()) != null)
                    {
                        this._cardViewManager.changeTracking.RefreshSaveButtons(null, null);
                        MessageBox.Show(error, CentralResource.LBL_CENTRAL_OPR_MANAGER, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }

                    // Clears the tracking cache after a successful save. The record stays loaded
                    // and the window stays open.
                    this._cardViewManager.changeTracking.ResetCache();
                   
                    break;
                // Navigation is delegated entirely to the controller, which refills the controls
                // through this object's properties.
                case "PREV": await this._controller.PrevAsync(); break;
                case "NEXT": await this._controller.NextAsync(); break;
                case "FIRST": await this._controller.FirstAsync(); break;
                case "LAST": await this._controller.LastAsync(); break;
            }
        }
        #endregion

        /// <summary>
        /// The controller fills the controls first. The store groups are then set up for the
        /// context ID, and only then is the title extended. The title reads the description and
        /// code text boxes, so it needs the data already loaded. Example: an existing record
        /// described Cash with code 01 gets the title "Tender Type: Cash - 01".
        /// </summary>
        private async void OnFormLoadAsync(object sender, EventArgs e)
        {
            await _controller.InitializeAsync(this, this._context);
            await this._cardViewManager.InitialiseStoreGroupsAsync(this._controller, this._context.ID, null, "ID", null);
            if (!this._context.IsNew)
            {
                this._form.Text += $": {txtDescription.Value} - {txtTenderCode.Value}";
            }
            else
            {
                // New records get the localized TXT_NEW text appended instead of a description and
                // code.
                this._form.Text += $": {AppResource.TXT_NEW}";
            }
        }
        private void OnDenominationButtonClick(object sender, EventArgs e)
        {
            // Builds the dialog's context from the current _tenderID. It passes both the
            // controller and this object, so the dialog works against the same record and view.
            TenderDenominationDetailForm form = new TenderDenominationDetailForm(_controller.GetDetailContext(_tenderID), _controller, this);
            // Setting Owner ties the dialog to this form. ShowDialog blocks this handler until the
            // dialog closes.
            form.Owner = _form;
            form.ShowDialog();
        }

        /// <summary>
        /// Called without await from the value-changed handler, so the grid may be filled after
        /// that handler returns. The voucher items are fetched for _tenderID whatever the type.
        /// Only tab index 2 is gated by whether the type is Card.
        /// </summary>
        private async void DisplayVoucher()
        {
            TenderType type = (TenderType)cmbTenderType.Value;
            tbTender.Tabs[2].Enabled = type == TenderType.Card;
            // Projects each item to its lookup code and description before building the DataSet.
            // GrdVoucherItem_InitializeLayout then shapes those two columns and hides any other.
            grdVoucherItem.DataSource = (await _controller.GetVoucherItem(_tenderID)).Select(a => new { a.ItemLookupCode, a.Description }).ToDataSet();
        }

        /// <summary>
        /// Runs the enable rules before the voucher refresh. Both read the same newly selected
        /// type.
        /// </summary>
        private void CmbTenderType_ValueChanged(object sender, EventArgs e)
        {
            EnableDisableControl();
            DisplayVoucher();
        }

        /// <summary>
        /// Maps the selected tender type onto the Enabled and, in two places, Checked state of the
        /// controls. It runs only from CmbTenderType_ValueChanged. Example, DebitCard: surcharge
        /// and cash back checkbox enabled, over-tendering disabled but ticked, multiple entries
        /// disabled and unticked, round value enabled, denomination button and currency disabled.
        /// </summary>
        private void EnableDisableControl()
        {
            TenderType type = (TenderType)cmbTenderType.Value;

            // The verification text group opens for Card, Check and VoucherOrCert. The three line
            // editors inside are then governed by chkPrintOnTender below.
            grbVerificationText.Enabled = (type == TenderType.Card || type == TenderType.Check || type == TenderType.VoucherOrCert);
            lblValidationL1.Enabled = chkPrintOnTender.Checked;
            txtValidationL1.Enabled = chkPrintOnTender.Checked;
            lblValidationL2.Enabled = chkPrintOnTender.Checked;
            txtValidationL2.Enabled = chkPrintOnTender.Checked;
            lblValidationL3.Enabled = chkPrintOnTender.Checked;
            txtValidationL3.Enabled = chkPrintOnTender.Checked;
            grbCheckVerification.Enabled = (type == TenderType.Check || type == TenderType.VoucherOrCert);
            // Always turns this group on, overriding the Enabled = false set in Initialize.
            grbTnderVerification.Enabled = true;
            if (type == TenderType.Cash || type == TenderType.Check)
            {
                lblValidationMask.Enabled = (type == TenderType.ISOCardNumber || type == TenderType.VoucherOrCert);
            }
            txtValidationMask.Enabled = (type == TenderType.ISOCardNumber || type == TenderType.VoucherOrCert);
            // The maximum amount editor is always enabled, whatever the type.
            lblMaximumAmt.Enabled = true;
            txtMaximumAmt.Enabled = true;
            lblSurcharge.Enabled = (type == TenderType.DebitCard);
            txtSurcharge.Enabled = (type == TenderType.DebitCard);
            chkSupportCashBack.Enabled = (type == TenderType.DebitCard);
            // The cash back limit and fee follow the checkbox's current tick even when the
            // checkbox itself has just been disabled because the type is not DebitCard.
            lblCashBackLimit.Enabled = chkSupportCashBack.Checked;
            txtCashBackLimit.Enabled = chkSupportCashBack.Checked;
            lblCashBackFee.Enabled = (chkSupportCashBack.Checked);
            txtCashBackFee.Enabled = (chkSupportCashBack.Checked);
            grbDraftCapture.Enabled = (type == TenderType.ISOCardNumber || type == TenderType.VoucherOrCert);
            chkOverTendering.Enabled = (type == TenderType.Cash || type == TenderType.Check || type == TenderType.OnAccount || type == TenderType.Coupon || type == TenderType.FBER || type == TenderType.Card || type == TenderType.VoucherOrCert);
            // Overwrites the loaded or typed value on every type change. This is why
            // PreventOverTendering has to be written after the tender type.
            chkOverTendering.Checked = (type == TenderType.ISOCardNumber || type == TenderType.DebitCard);
            chkPopCashDrawer.Enabled = (type == TenderType.Cash || type == TenderType.Check || type == TenderType.ISOCardNumber || type == TenderType.DebitCard || type == TenderType.OnAccount || type == TenderType.Coupon || type == TenderType.FBER || type == TenderType.Card || type == TenderType.VoucherOrCert);
            chkAllowEntries.Enabled = (type == TenderType.Cash || type == TenderType.Check || type == TenderType.ISOCardNumber || type == TenderType.FBER || type == TenderType.Card || type == TenderType.VoucherOrCert);
            // Unticking here means AllowMultipleEntries reads false for every type that disables
            // the box, until something writes it again.
            if (chkAllowEntries.Enabled == false)
                chkAllowEntries.Checked = false;
            txtRoundValue.Enabled = (type == TenderType.Cash || type == TenderType.Check || type == TenderType.DebitCard || type == TenderType.ISOCardNumber || type == TenderType.OnAccount || type == TenderType.FBER || type == TenderType.Card || type == TenderType.VoucherOrCert);

            // Only Cash, Coupon and VoucherOrCert can open the denomination dialog.
            btnDenomination.Enabled = (type == TenderType.Cash || type == TenderType.Coupon || type == TenderType.VoucherOrCert);
            cmbCurrency.Enabled = (type == TenderType.Cash || type == TenderType.Check || type == TenderType.OnAccount || type == TenderType.Coupon || type == TenderType.FBER || type == TenderType.Card || type == TenderType.VoucherOrCert);
        }
        /// <summary>
        /// Shapes the voucher grid each time a new data source triggers layout. Both kept columns
        /// are read-only. Any column other than ItemLookupCode and Description is hidden.
        /// </summary>
        private void GrdVoucherItem_InitializeLayout(object sender, InitializeLayoutEventArgs e)
        {
            e.Layout.AutoFitStyle = AutoFitStyle.ResizeAllColumns;
            e.Layout.ViewStyle = ViewStyle.SingleBand;
            foreach (var c in e.Layout.Bands[0].Columns)
            {
                switch (c.Key)
                {
                    case "ItemLookupCode":
                        // Equal Width, MinWidth and MaxWidth pin the lookup code column at 175
                        // pixels. ResizeAllColumns then stretches only Description.
                        c.Width = 175;
                        c.MinWidth = c.Width;
                        c.MaxWidth = c.Width;
                        c.Header.Caption = AppResource.LBL_LOOKUP_CODE;
                        c.MaxLength = 40;
                        c.CellActivation = Activation.NoEdit;
                        break;
                    case "Description":
                        c.Header.Caption = AppResource.FLD_ITEM_DESC;
                        c.CellActivation = Activation.NoEdit;
                        break;
                    default:
                        c.Hidden = true;
                        break;
                }
            }
        }
        /// <summary>
        /// Creates, configures and attaches every control, following the usual WinForms pattern.
        /// Each BeginInit and SuspendLayout at the top is paired with an EndInit and ResumeLayout
        /// at the bottom, so properties apply in one batch. _form is assigned and the card view
        /// manager initialized first because the toolbar section below depends on both.
        /// </summary>
        public void Initialize(TenderTypeDetailForm form, IContainer container)
        {
            this._form = form;
            this._cardViewManager.Initialize(form, container);

            // These appearances, option items and tabs are local. They stay reachable only through
            // the controls they are assigned to.
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            ValueListItem valueListItem1 = new ValueListItem();
            ValueListItem valueListItem2 = new ValueListItem();
            ValueListItem valueListItem3 = new ValueListItem();
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            UltraTab ultraTab1 = new UltraTab();
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            UltraTab ultraTab2 = new UltraTab();
            UltraTab ultraTab3 = new UltraTab();
            this.ultraTabPageControl1 = new UltraTabPageControl();
            this.panel1 = new Panel();
            this.grbGeneralSetting = new UltraGroupBox();
            this.txtMaximumAmt = new UltraNumericEditor();
            this.lblMaximumAmt = new UltraLabel();
            this.cmbCurrency = new UltraComboEditor();
            this.cmbTenderType = new UltraComboEditor();
            this.btnDenomination = new UltraButton();
            this.txtTenderCode = new UltraTextEditor();
            this.txtDescription = new UltraTextEditor();
            this.chkTenderType = new UltraCheckEditor();
            this.lblCurrency = new UltraLabel();
            this.lblTenderType = new UltraLabel();
            this.lblTenderCode = new UltraLabel();
            this.lblDescription = new UltraLabel();
            this.grbRegisterSetting = new UltraGroupBox();
            this.txtScanCode = new UltraNumericEditor();
            this.txtDisplayOrder = new UltraNumericEditor();
            this.txtRoundValue = new UltraNumericEditor();
            this.lblText = new UltraLabel();
            this.chkAllowEntries = new UltraCheckEditor();
            this.chkRequiredSign = new UltraCheckEditor();
            this.chkPopCashDrawer = new UltraCheckEditor();
            this.chkOverTendering = new UltraCheckEditor();
            this.lblRoundValue = new UltraLabel();
            this.lblScanCode = new UltraLabel();
            this.lblDisplayOrder = new UltraLabel();
            this.ultraTabPageControl3 = new UltraTabPageControl();
            this.panel2 = new Panel();
            this.grbVerificationText = new UltraGroupBox();
            this.txtValidationL3 = new UltraTextEditor();
            this.txtValidationL2 = new UltraTextEditor();
            this.txtValidationL1 = new UltraTextEditor();
            this.lblValidationL3 = new UltraLabel();
            this.lblValidationL2 = new UltraLabel();
            this.lblValidationL1 = new UltraLabel();
            this.chkPrintOnTender = new UltraCheckEditor();
            this.grbDraftCapture = new UltraGroupBox();
            this.chkPerformViaEDC = new UltraCheckEditor();
            this.grbCheckVerification = new UltraGroupBox();
            this.optCheck = new UltraOptionSet();
            this.grbTnderVerification = new UltraGroupBox();
            this.txtCashBackFee = new UltraNumericEditor();
            this.txtCashBackLimit = new UltraNumericEditor();
            this.txtSurcharge = new UltraNumericEditor();
            this.txtValidationMask = new UltraTextEditor();
            this.lblCashBackFee = new UltraLabel();
            this.lblCashBackLimit = new UltraLabel();
            this.chkSupportCashBack = new UltraCheckEditor();
            this.lblSurcharge = new UltraLabel();
            this.lblValidationMask = new UltraLabel();
            this.ultraTabPageControl4 = new UltraTabPageControl();
            this.grbVoucherItem = new UltraGroupBox();
            this.grdVoucherItem = new UltraGrid();
            this.ultraTabPageControl2 = new UltraTabPageControl();
            this.tbTender = new UltraTabControl();
            this.ultraTabSharedControlsPage1 = new UltraTabSharedControlsPage();
            ((ISupportInitialize)(this._cardViewManager.ToolBar)).BeginInit();
            this.ultraTabPageControl1.SuspendLayout();
            this.panel1.SuspendLayout();
            ((ISupportInitialize)(this.grbGeneralSetting)).BeginInit();
            this.grbGeneralSetting.SuspendLayout();
            ((ISupportInitialize)(this.txtMaximumAmt)).BeginInit();
            ((ISupportInitialize)(this.cmbCurrency)).BeginInit();
            ((ISupportInitialize)(this.cmbTenderType)).BeginInit();
            ((ISupportInitialize)(this.txtTenderCode)).BeginInit();
            ((ISupportInitialize)(this.txtDescription)).BeginInit();
            ((ISupportInitialize)(this.chkTenderType)).BeginInit();
            ((ISupportInitialize)(this.grbRegisterSetting)).BeginInit();
            this.grbRegisterSetting.SuspendLayout();
            ((ISupportInitialize)(this.txtScanCode)).BeginInit();
            ((ISupportInitialize)(this.txtDisplayOrder)).BeginInit();
            ((ISupportInitialize)(this.txtRoundValue)).BeginInit();
            ((ISupportInitialize)(this.chkAllowEntries)).BeginInit();
            ((ISupportInitialize)(this.chkRequiredSign)).BeginInit();
            ((ISupportInitialize)(this.chkPopCashDrawer)).BeginInit();
            ((ISupportInitialize)(this.chkOverTendering)).BeginInit();
            this.ultraTabPageControl3.SuspendLayout();
            this.panel2.SuspendLayout();
            ((ISupportInitialize)(this.grbVerificationText)).BeginInit();
            this.grbVerificationText.SuspendLayout();
            ((ISupportInitialize)(this.txtValidationL3)).BeginInit();
            ((ISupportInitialize)(this.txtValidationL2)).BeginInit();
            ((ISupportInitialize)(this.txtValidationL1)).BeginInit();
            ((ISupportInitialize)(this.chkPrintOnTender)).BeginInit();
            ((ISupportInitialize)(this.grbDraftCapture)).BeginInit();
            this.grbDraftCapture.SuspendLayout();
            ((ISupportInitialize)(this.chkPerformViaEDC)).BeginInit();
            ((ISupportInitialize)(this.grbCheckVerification)).BeginInit();
            this.grbCheckVerification.SuspendLayout();
            ((ISupportInitialize)(this.optCheck)).BeginInit();
            ((ISupportInitialize)(this.grbTnderVerification)).BeginInit();
            this.grbTnderVerification.SuspendLayout();
            ((ISupportInitialize)(this.txtCashBackFee)).BeginInit();
            ((ISupportInitialize)(this.txtCashBackLimit)).BeginInit();
            ((ISupportInitialize)(this.txtSurcharge)).BeginInit();
            ((ISupportInitialize)(this.txtValidationMask)).BeginInit();
            ((ISupportInitialize)(this.chkSupportCashBack)).BeginInit();
            this.ultraTabPageControl4.SuspendLayout();
            ((ISupportInitialize)(this.grbVoucherItem)).BeginInit();
            this.grbVoucherItem.SuspendLayout();
            ((ISupportInitialize)(this.grdVoucherItem)).BeginInit();
            ((ISupportInitialize)(this.tbTender)).BeginInit();
            this.tbTender.SuspendLayout();
            // Suspending the form's layout last means the later ResumeLayout(false) restores it
            // without forcing an immediate layout pass.
            this._form.SuspendLayout();
            //
            // toolbar
            //
            this._cardViewManager.ToolBar.MenuSettings.ForceSerialization = true;
            appearance1.Image = "SelneRia_Large 32.ico";
            this._cardViewManager.ToolBar.Ribbon.ApplicationMenu2010.ContentArea.Settings.Appearance = appearance1;
            appearance2.Image = "SelneRia_Large 32.ico";
            this._cardViewManager.ToolBar.Ribbon.ApplicationMenu2010.HeaderAppearance = appearance2;
            // The toolbar is locked in place: no customizing, docking to the bottom, left or
            // right, floating or hiding.
            this._cardViewManager.ToolBar.Ribbon.Visible = true;
            this._cardViewManager.ToolBar.ToolbarSettings.AllowCustomize = DefaultableBoolean.False;
            this._cardViewManager.ToolBar.ToolbarSettings.AllowDockBottom = DefaultableBoolean.False;
            this._cardViewManager.ToolBar.ToolbarSettings.AllowDockLeft = DefaultableBoolean.False;
            this._cardViewManager.ToolBar.ToolbarSettings.AllowDockRight = DefaultableBoolean.False;
            this._cardViewManager.ToolBar.ToolbarSettings.AllowFloating = DefaultableBoolean.False;
            this._cardViewManager.ToolBar.ToolbarSettings.AllowHiding = DefaultableBoolean.False;
            // This is the only link from the ribbon to save and navigation in this class.
            this._cardViewManager.ToolBar.ToolClick += new ToolClickEventHandler(this.OnToolBarToolClick);
            //
            // ultraTabPageControl1
            //
            this.ultraTabPageControl1.Controls.Add(this.panel1);
            this.ultraTabPageControl1.Location = new System.Drawing.Point(1, 23);
            this.ultraTabPageControl1.Name = "ultraTabPageControl1";
            this.ultraTabPageControl1.Size = new System.Drawing.Size(659, 312);
            //
            // panel1
            //
            this.panel1.Controls.Add(this.grbGeneralSetting);
            this.panel1.Controls.Add(this.grbRegisterSetting);
            // The panel fills the first tab page so both settings groups sit inside it.
            this.panel1.Dock = DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(659, 312);
            this.panel1.TabIndex = 12;
            //
            // grbGeneralSetting
            //
            this.grbGeneralSetting.Controls.Add(this.txtMaximumAmt);
            this.grbGeneralSetting.Controls.Add(this.lblMaximumAmt);
            this.grbGeneralSetting.Controls.Add(this.cmbCurrency);
            this.grbGeneralSetting.Controls.Add(this.cmbTenderType);
            this.grbGeneralSetting.Controls.Add(this.btnDenomination);
            this.grbGeneralSetting.Controls.Add(this.txtTenderCode);
            this.grbGeneralSetting.Controls.Add(this.txtDescription);
            this.grbGeneralSetting.Controls.Add(this.chkTenderType);
            this.grbGeneralSetting.Controls.Add(this.lblCurrency);
            this.grbGeneralSetting.Controls.Add(this.lblTenderType);
            this.grbGeneralSetting.Controls.Add(this.lblTenderCode);
            this.grbGeneralSetting.Controls.Add(this.lblDescription);
            this.grbGeneralSetting.Location = new System.Drawing.Point(13, 17);
            this.grbGeneralSetting.Name = "grbGeneralSetting";
            this.grbGeneralSetting.Size = new System.Drawing.Size(329, 287);
            this.grbGeneralSetting.TabIndex = 0;
            //
            // txtMaximumAmt
            //
            this.txtMaximumAmt.FormatString = "c";
            this.txtMaximumAmt.Location = new System.Drawing.Point(142, 163);
            this.txtMaximumAmt.Name = "txtMaximumAmt";
            this.txtMaximumAmt.NumericType = NumericType.Double;
            this.txtMaximumAmt.PromptChar = ' ';
            this.txtMaximumAmt.Size = new System.Drawing.Size(100, 21);
            this.txtMaximumAmt.TabIndex = 10;
            //
            // lblMaximumAmt
            //
            this.lblMaximumAmt.Location = new System.Drawing.Point(6, 166);
            this.lblMaximumAmt.Name = "lblMaximumAmt";
            this.lblMaximumAmt.Size = new System.Drawing.Size(130, 18);
            this.lblMaximumAmt.TabIndex = 9;
            this.lblMaximumAmt.Text = AppResource.LBL_TENDER_MAXAMT;
            //
            // cmbCurrency
            //
            this.cmbCurrency.DropDownStyle = DropDownStyle.DropDown;
            this.cmbCurrency.Location = new System.Drawing.Point(142, 107);
            this.cmbCurrency.Name = "cmbCurrency";
            this.cmbCurrency.Size = new System.Drawing.Size(180, 21);
            this.cmbCurrency.TabIndex = 7;
            // "Id" and "Name" match the IdAndName items the Currency setter assigns, so Value
            // yields the Id and the list shows the Name.
            this.cmbCurrency.ValueMember = "Id";
            this.cmbCurrency.DisplayMember = "Name";
            //
            // cmbTenderType
            //
            this.cmbTenderType.DropDownStyle = DropDownStyle.DropDown;
            this.cmbTenderType.Location = new System.Drawing.Point(142, 78);
            this.cmbTenderType.Name = "cmbTenderType";
            this.cmbTenderType.Size = new System.Drawing.Size(181, 21);
            this.cmbTenderType.TabIndex = 5;
            this.cmbTenderType.ValueMember = "Id";
            this.cmbTenderType.DisplayMember = "Name";
            // Programmatic changes that alter Value, such as the TenderType and
            // AdditionalDetailType setters, run this handler as well as user picks.
            this.cmbTenderType.ValueChanged += new EventHandler(this.CmbTenderType_ValueChanged);
            //
            // btnDenomination
            //
            this.btnDenomination.Location = new System.Drawing.Point(138, 205);
            this.btnDenomination.Name = "btnDenomination";
            this.btnDenomination.Size = new System.Drawing.Size(117, 23);
            this.btnDenomination.TabIndex = 11;
            this.btnDenomination.Text = AppResource.BTN_TENDER_DENOMINATION;
            // The only route to the denomination dialog. EnableDisableControl decides when it is
            // enabled.
            this.btnDenomination.Click += new EventHandler(this.OnDenominationButtonClick);
            //
            // txtTenderCode
            //
            this.txtTenderCode.Location = new System.Drawing.Point(142, 48);
            // 17 caps typed codes. Values written through the Code property are not checked here.
            this.txtTenderCode.MaxLength = 17;
            this.txtTenderCode.Name = "txtTenderCode";
            this.txtTenderCode.Size = new System.Drawing.Size(140, 21);
            this.txtTenderCode.TabIndex = 3;
            //
            // txtDescription
            //
            this.txtDescription.Location = new System.Drawing.Point(142, 21);
            this.txtDescription.MaxLength = 25;
            this.txtDescription.Name = "txtDescription";
            this.txtDescription.Size = new System.Drawing.Size(181, 21);
            this.txtDescription.TabIndex = 1;
            //
            // chkTenderType
            //
            this.chkTenderType.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.chkTenderType.Location = new System.Drawing.Point(6, 131);
            this.chkTenderType.Name = "chkTenderType";
            this.chkTenderType.Size = new System.Drawing.Size(150, 30);
            this.chkTenderType.TabIndex = 8;
            this.chkTenderType.Text = AppResource.CHK_TENDER_TENDERTYPE;
            //
            // lblCurrency
            //
            this.lblCurrency.Location = new System.Drawing.Point(6, 106);
            this.lblCurrency.Name = "lblCurrency";
            this.lblCurrency.Size = new System.Drawing.Size(130, 23);
            this.lblCurrency.TabIndex = 6;
            // Some labels append a colon to the resource text and others, such as lblTenderType,
            // use the text as it stands.
            this.lblCurrency.Text = AppResource.LBL_TENDER_CURRENCY + ":";
            //
            // lblTenderType
            //
            this.lblTenderType.Location = new System.Drawing.Point(6, 78);
            this.lblTenderType.Name = "lblTenderType";
            this.lblTenderType.Size = new System.Drawing.Size(130, 23);
            this.lblTenderType.TabIndex = 4;
            this.lblTenderType.Text = AppResource.LBL_TENDER_TENDERTYPE;
            //
            // lblTenderCode
            //
            this.lblTenderCode.Location = new System.Drawing.Point(6, 50);
            this.lblTenderCode.Name = "lblTenderCode";
            this.lblTenderCode.Size = new System.Drawing.Size(126, 23);
            this.lblTenderCode.TabIndex = 2;
            this.lblTenderCode.Text = AppResource.GRID_TENDER_CODE + ":";
            //
            // lblDescription
            //
            this.lblDescription.Location = new System.Drawing.Point(6, 22);
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.Size = new System.Drawing.Size(130, 23);
            this.lblDescription.TabIndex = 0;
            this.lblDescription.Text = AppResource.FLD_ITEM_DESC + ":";
            //
            // grbRegisterSetting
            //
            this.grbRegisterSetting.Controls.Add(this.txtScanCode);
            this.grbRegisterSetting.Controls.Add(this.txtDisplayOrder);
            this.grbRegisterSetting.Controls.Add(this.txtRoundValue);
            this.grbRegisterSetting.Controls.Add(this.lblText);
            this.grbRegisterSetting.Controls.Add(this.chkAllowEntries);
            this.grbRegisterSetting.Controls.Add(this.chkRequiredSign);
            this.grbRegisterSetting.Controls.Add(this.chkPopCashDrawer);
            this.grbRegisterSetting.Controls.Add(this.chkOverTendering);
            this.grbRegisterSetting.Controls.Add(this.lblRoundValue);
            this.grbRegisterSetting.Controls.Add(this.lblScanCode);
            this.grbRegisterSetting.Controls.Add(this.lblDisplayOrder);
            this.grbRegisterSetting.Location = new System.Drawing.Point(348, 16);
            this.grbRegisterSetting.Name = "grbRegisterSetting";
            this.grbRegisterSetting.Size = new System.Drawing.Size(303, 287);
            this.grbRegisterSetting.TabIndex = 0;
            //
            // txtScanCode
            //
            this.txtScanCode.Location = new System.Drawing.Point(186, 52);
            // 9999 keeps user input inside Int16, which the ScanCode getter converts to.
            this.txtScanCode.MaxValue = 9999;
            this.txtScanCode.Name = "txtScanCode";
            this.txtScanCode.PromptChar = ' ';
            this.txtScanCode.Size = new System.Drawing.Size(109, 21);
            this.txtScanCode.TabIndex = 14;
            //
            // txtDisplayOrder
            //
            this.txtDisplayOrder.Location = new System.Drawing.Point(186, 21);
            // 999999 keeps the display order well inside Int32.
            this.txtDisplayOrder.MaxValue = 999999;
            this.txtDisplayOrder.Name = "txtDisplayOrder";
            this.txtDisplayOrder.PromptChar = ' ';
            this.txtDisplayOrder.Size = new System.Drawing.Size(109, 21);
            this.txtDisplayOrder.TabIndex = 12;
            //
            // txtRoundValue
            //
            this.txtRoundValue.FormatString = "c";
            this.txtRoundValue.Location = new System.Drawing.Point(186, 83);
            this.txtRoundValue.Name = "txtRoundValue";
            this.txtRoundValue.NumericType = NumericType.Double;
            this.txtRoundValue.PromptChar = ' ';
            this.txtRoundValue.Size = new System.Drawing.Size(109, 21);
            this.txtRoundValue.TabIndex = 16;
            //
            // lblText
            //
            this.lblText.Location = new System.Drawing.Point(7, 221);
            this.lblText.Name = "lblText";
            this.lblText.Size = new System.Drawing.Size(288, 57);
            this.lblText.TabIndex = 7;
            this.lblText.Text = AppResource.LBL_TENDER_TEXT;
            //
            // chkAllowEntries
            //
            this.chkAllowEntries.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.chkAllowEntries.Location = new System.Drawing.Point(7, 189);
            this.chkAllowEntries.Name = "chkAllowEntries";
            this.chkAllowEntries.Size = new System.Drawing.Size(192, 17);
            this.chkAllowEntries.TabIndex = 20;
            this.chkAllowEntries.Text = AppResource.GRID_COLUMN_ALLOW_MULTIPLE_ENTRIES;
            //
            // chkRequiredSign
            //
            this.chkRequiredSign.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.chkRequiredSign.Location = new System.Drawing.Point(7, 163);
            this.chkRequiredSign.Name = "chkRequiredSign";
            this.chkRequiredSign.Size = new System.Drawing.Size(192, 17);
            this.chkRequiredSign.TabIndex = 19;
            this.chkRequiredSign.Text = AppResource.GRID_COLUMN_REQUIRED_SIGNATURE;
            //
            // chkPopCashDrawer
            //
            this.chkPopCashDrawer.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.chkPopCashDrawer.Location = new System.Drawing.Point(7, 138);
            this.chkPopCashDrawer.Name = "chkPopCashDrawer";
            this.chkPopCashDrawer.Size = new System.Drawing.Size(192, 17);
            this.chkPopCashDrawer.TabIndex = 18;
            this.chkPopCashDrawer.Text = AppResource.LBL_TENDER_POPCASHDR;
            //
            // chkOverTendering
            //
            this.chkOverTendering.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.chkOverTendering.Location = new System.Drawing.Point(7, 108);
            this.chkOverTendering.Name = "chkOverTendering";
            this.chkOverTendering.Size = new System.Drawing.Size(192, 17);
            this.chkOverTendering.TabIndex = 17;
            this.chkOverTendering.Text = AppResource.LBL_TENDER_OVERTENDERING;
            //
            // lblRoundValue
            //
            this.lblRoundValue.Location = new System.Drawing.Point(7, 82);
            this.lblRoundValue.Name = "lblRoundValue";
            this.lblRoundValue.Size = new System.Drawing.Size(161, 20);
            this.lblRoundValue.TabIndex = 15;
            this.lblRoundValue.Text = AppResource.LBL_TENDER_ROUNDVALUE;
            //
            // lblScanCode
            //
            this.lblScanCode.Location = new System.Drawing.Point(6, 51);
            this.lblScanCode.Name = "lblScanCode";
            this.lblScanCode.Size = new System.Drawing.Size(161, 20);
            this.lblScanCode.TabIndex = 13;
            this.lblScanCode.Text = AppResource.LBL_TENDER_SCANCODE;
            //
            // lblDisplayOrder
            //
            this.lblDisplayOrder.Location = new System.Drawing.Point(7, 24);
            this.lblDisplayOrder.Name = "lblDisplayOrder";
            this.lblDisplayOrder.Size = new System.Drawing.Size(161, 20);
            this.lblDisplayOrder.TabIndex = 11;
            this.lblDisplayOrder.Text = AppResource.TENDER_COLUMN_DISPLAYORDER + ":";
            //
            // ultraTabPageControl3
            //
            this.ultraTabPageControl3.Controls.Add(this.panel2);
            // The off-screen location keeps this page hidden until the tab control positions it
            // for display.
            this.ultraTabPageControl3.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabPageControl3.Name = "ultraTabPageControl3";
            this.ultraTabPageControl3.Size = new System.Drawing.Size(659, 312);
            //
            // panel2
            //
            this.panel2.Controls.Add(this.grbVerificationText);
            this.panel2.Controls.Add(this.grbDraftCapture);
            this.panel2.Controls.Add(this.grbCheckVerification);
            this.panel2.Controls.Add(this.grbTnderVerification);
            this.panel2.Dock = DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(659, 312);
            this.panel2.TabIndex = 4;
            //
            // grbVerificationText
            //
            this.grbVerificationText.Controls.Add(this.txtValidationL3);
            this.grbVerificationText.Controls.Add(this.txtValidationL2);
            this.grbVerificationText.Controls.Add(this.txtValidationL1);
            this.grbVerificationText.Controls.Add(this.lblValidationL3);
            this.grbVerificationText.Controls.Add(this.lblValidationL2);
            this.grbVerificationText.Controls.Add(this.lblValidationL1);
            this.grbVerificationText.Controls.Add(this.chkPrintOnTender);
            this.grbVerificationText.Location = new System.Drawing.Point(19, 16);
            this.grbVerificationText.Name = "grbVerificationText";
            this.grbVerificationText.Size = new System.Drawing.Size(308, 135);
            this.grbVerificationText.TabIndex = 0;
            this.grbVerificationText.Text = AppResource.GRB_TENDER_VERIF_TEXT;
            //
            // txtValidationL3
            //
            this.txtValidationL3.Enabled = false;
            this.txtValidationL3.Location = new System.Drawing.Point(122, 103);
            this.txtValidationL3.MaxLength = 20;
            this.txtValidationL3.Name = "txtValidationL3";
            this.txtValidationL3.Size = new System.Drawing.Size(177, 21);
            this.txtValidationL3.TabIndex = 2;
            //
            // txtValidationL2
            //
            this.txtValidationL2.Enabled = false;
            this.txtValidationL2.Location = new System.Drawing.Point(122, 75);
            this.txtValidationL2.MaxLength = 20;
            this.txtValidationL2.Name = "txtValidationL2";
            this.txtValidationL2.Size = new System.Drawing.Size(177, 21);
            this.txtValidationL2.TabIndex = 1;
            //
            // txtValidationL1
            //
            this.txtValidationL1.Enabled = false;
            this.txtValidationL1.Location = new System.Drawing.Point(122, 45);
            this.txtValidationL1.MaxLength = 20;
            this.txtValidationL1.Name = "txtValidationL1";
            this.txtValidationL1.Size = new System.Drawing.Size(177, 21);
            this.txtValidationL1.TabIndex = 0;
            //
            // lblValidationL3
            //
            this.lblValidationL3.Enabled = false;
            this.lblValidationL3.Location = new System.Drawing.Point(6, 107);
            this.lblValidationL3.Name = "lblValidationL3";
            this.lblValidationL3.Size = new System.Drawing.Size(91, 18);
            this.lblValidationL3.TabIndex = 3;
            this.lblValidationL3.Text = AppResource.LBL_TENDER_VALIDATION_L3;
            //
            // lblValidationL2
            //
            this.lblValidationL2.Enabled = false;
            this.lblValidationL2.Location = new System.Drawing.Point(6, 78);
            this.lblValidationL2.Name = "lblValidationL2";
            this.lblValidationL2.Size = new System.Drawing.Size(91, 18);
            this.lblValidationL2.TabIndex = 2;
            this.lblValidationL2.Text = AppResource.LBL_TENDER_VALIDATION_L2;
            //
            // lblValidationL1
            //
            this.lblValidationL1.Enabled = false;
            this.lblValidationL1.Location = new System.Drawing.Point(6, 49);
            this.lblValidationL1.Name = "lblValidationL1";
            this.lblValidationL1.Size = new System.Drawing.Size(91, 18);
            this.lblValidationL1.TabIndex = 1;
            this.lblValidationL1.Text = AppResource.LBL_TENDER_VALIDATION_L1;
            //
            // chkPrintOnTender
            //
            this.chkPrintOnTender.Location = new System.Drawing.Point(12, 19);
            this.chkPrintOnTender.Name = "chkPrintOnTender";
            this.chkPrintOnTender.Size = new System.Drawing.Size(293, 20);
            this.chkPrintOnTender.TabIndex = 0;
            this.chkPrintOnTender.Text = AppResource.CHK_TENDER_PRINTONTENDER;
            //
            // grbDraftCapture
            //
            this.grbDraftCapture.Controls.Add(this.chkPerformViaEDC);
            // Draft capture starts disabled. EnableDisableControl enables it for ISOCardNumber and
            // VoucherOrCert.
            this.grbDraftCapture.Enabled = false;
            this.grbDraftCapture.Location = new System.Drawing.Point(329, 153);
            this.grbDraftCapture.Name = "grbDraftCapture";
            this.grbDraftCapture.Size = new System.Drawing.Size(326, 148);
            this.grbDraftCapture.TabIndex = 3;
            //
            // chkPerformViaEDC
            //
            this.chkPerformViaEDC.Location = new System.Drawing.Point(7, 14);
            this.chkPerformViaEDC.Name = "chkPerformViaEDC";
            this.chkPerformViaEDC.Size = new System.Drawing.Size(277, 20);
            this.chkPerformViaEDC.TabIndex = 0;
            this.chkPerformViaEDC.Text = AppResource.CHK_TENDER_PERFORMVIAEDC;
            //
            // grbCheckVerification
            //
            this.grbCheckVerification.Controls.Add(this.optCheck);
            // Check verification starts disabled. EnableDisableControl enables it for Check and
            // VoucherOrCert.
            this.grbCheckVerification.Enabled = false;
            this.grbCheckVerification.Location = new System.Drawing.Point(327, 16);
            this.grbCheckVerification.Name = "grbCheckVerification";
            this.grbCheckVerification.Size = new System.Drawing.Size(326, 135);
            this.grbCheckVerification.TabIndex = 2;
            //
            // optCheck
            //
            appearance3.TextHAlignAsString = "Center";
            this.optCheck.Appearance = appearance3;
            this.optCheck.BorderStyle = UIElementBorderStyle.None;
            // The three items are added in order at positions 0, 1 and 2, which VerificationType
            // uses. Their data values are never read by this class.
            valueListItem1.DataValue = "Default Item";
            valueListItem1.DisplayText = "";
            valueListItem2.DataValue = "ValueListItem1";
            valueListItem3.DataValue = "ValueListItem2";
            this.optCheck.Items.AddRange(new ValueListItem[] { valueListItem1, valueListItem2, valueListItem3 });
            this.optCheck.Location = new System.Drawing.Point(6, 19);
            this.optCheck.Name = "optCheck";
            this.optCheck.Size = new System.Drawing.Size(305, 105);
            this.optCheck.TabIndex = 0;
            //
            // grbTnderVerification
            //
            this.grbTnderVerification.Controls.Add(this.txtCashBackFee);
            this.grbTnderVerification.Controls.Add(this.txtCashBackLimit);
            this.grbTnderVerification.Controls.Add(this.txtSurcharge);
            this.grbTnderVerification.Controls.Add(this.txtValidationMask);
            this.grbTnderVerification.Controls.Add(this.lblCashBackFee);
            this.grbTnderVerification.Controls.Add(this.lblCashBackLimit);
            this.grbTnderVerification.Controls.Add(this.chkSupportCashBack);
            this.grbTnderVerification.Controls.Add(this.lblSurcharge);
            this.grbTnderVerification.Controls.Add(this.lblValidationMask);
            // Starts disabled, but EnableDisableControl always enables it on the first type
            // change.
            this.grbTnderVerification.Enabled = false;
            this.grbTnderVerification.Location = new System.Drawing.Point(17, 154);
            this.grbTnderVerification.Name = "grbTnderVerification";
            this.grbTnderVerification.Size = new System.Drawing.Size(308, 147);
            this.grbTnderVerification.TabIndex = 1;
            //
            // txtCashBackFee
            //
            this.txtCashBackFee.FormatString = "C";
            this.txtCashBackFee.Location = new System.Drawing.Point(128, 112);
            this.txtCashBackFee.Name = "txtCashBackFee";
            this.txtCashBackFee.PromptChar = ' ';
            this.txtCashBackFee.Size = new System.Drawing.Size(100, 21);
            this.txtCashBackFee.TabIndex = 5;
            //
            // txtCashBackLimit
            //
            this.txtCashBackLimit.FormatString = "C";
            this.txtCashBackLimit.Location = new System.Drawing.Point(128, 88);
            this.txtCashBackLimit.Name = "txtCashBackLimit";
            this.txtCashBackLimit.PromptChar = ' ';
            this.txtCashBackLimit.Size = new System.Drawing.Size(100, 21);
            this.txtCashBackLimit.TabIndex = 4;
            //
            // txtSurcharge
            //
            this.txtSurcharge.FormatString = "C";
            this.txtSurcharge.Location = new System.Drawing.Point(128, 39);
            this.txtSurcharge.Name = "txtSurcharge";
            this.txtSurcharge.PromptChar = ' ';
            this.txtSurcharge.Size = new System.Drawing.Size(100, 21);
            this.txtSurcharge.TabIndex = 2;
            //
            // txtValidationMask
            //
            this.txtValidationMask.Location = new System.Drawing.Point(128, 11);
            this.txtValidationMask.MaxLength = 25;
            this.txtValidationMask.Name = "txtValidationMask";
            this.txtValidationMask.Size = new System.Drawing.Size(177, 21);
            this.txtValidationMask.TabIndex = 0;
            //
            // lblCashBackFee
            //
            this.lblCashBackFee.Location = new System.Drawing.Point(6, 115);
            this.lblCashBackFee.Name = "lblCashBackFee";
            this.lblCashBackFee.Size = new System.Drawing.Size(116, 18);
            this.lblCashBackFee.TabIndex = 5;
            this.lblCashBackFee.Text = AppResource.LBL_TENDER_CASHFEE + ":";
            //
            // lblCashBackLimit
            //
            this.lblCashBackLimit.Location = new System.Drawing.Point(6, 91);
            this.lblCashBackLimit.Name = "lblCashBackLimit";
            this.lblCashBackLimit.Size = new System.Drawing.Size(116, 18);
            this.lblCashBackLimit.TabIndex = 4;
            this.lblCashBackLimit.Text = AppResource.LBL_TENDER_CASHLIMIT + ":";
            //
            // chkSupportCashBack
            //
            this.chkSupportCashBack.Location = new System.Drawing.Point(6, 67);
            this.chkSupportCashBack.Name = "chkSupportCashBack";
            this.chkSupportCashBack.Size = new System.Drawing.Size(222, 18);
            this.chkSupportCashBack.TabIndex = 3;
            this.chkSupportCashBack.Text = AppResource.CHK_TENDER_SUPPORTCASHBACK + ":";
            //
            // lblSurcharge
            //
            this.lblSurcharge.Location = new System.Drawing.Point(6, 37);
            this.lblSurcharge.Name = "lblSurcharge";
            this.lblSurcharge.Size = new System.Drawing.Size(116, 18);
            this.lblSurcharge.TabIndex = 2;
            this.lblSurcharge.Text = AppResource.LBL_TENDER_DEBITSC + ":";
            //
            // lblValidationMask
            //
            this.lblValidationMask.Location = new System.Drawing.Point(6, 11);
            this.lblValidationMask.Name = "lblValidationMask";
            this.lblValidationMask.Size = new System.Drawing.Size(116, 17);
            this.lblValidationMask.TabIndex = 0;
            this.lblValidationMask.Text = AppResource.LBL_TENDER_VALMASK + ":";
            //
            // ultraTabPageControl4
            //
            this.ultraTabPageControl4.Controls.Add(this.grbVoucherItem);
            this.ultraTabPageControl4.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabPageControl4.Name = "ultraTabPageControl4";
            this.ultraTabPageControl4.Size = new System.Drawing.Size(659, 312);
            //
            // grbVoucherItem
            //
            this.grbVoucherItem.Controls.Add(this.grdVoucherItem);
            // The group box fills the voucher page. The grid inside keeps a fixed location and
            // size instead of docking.
            this.grbVoucherItem.Dock = DockStyle.Fill;
            this.grbVoucherItem.Location = new System.Drawing.Point(0, 0);
            this.grbVoucherItem.Name = "grbVoucherItem";
            this.grbVoucherItem.Size = new System.Drawing.Size(659, 312);
            this.grbVoucherItem.TabIndex = 0;
            this.grbVoucherItem.Text = AppResource.GRP_LINKED_VOUCHER_ITEMS;
            //
            // grdVoucherItem
            //
            this.grdVoucherItem.Location = new System.Drawing.Point(21, 19);
            this.grdVoucherItem.Name = "grdVoucherItem";
            this.grdVoucherItem.Size = new System.Drawing.Size(627, 263);
            this.grdVoucherItem.TabIndex = 0;
            // Layout runs when DisplayVoucher assigns the DataSet, which is when the two visible
            // columns get their captions.
            this.grdVoucherItem.InitializeLayout += new InitializeLayoutEventHandler(this.GrdVoucherItem_InitializeLayout);
            //
            // ultraTabPageControl2
            //
            this.ultraTabPageControl2.Location = new System.Drawing.Point(1, 23);
            this.ultraTabPageControl2.Name = "ultraTabPageControl2";
            this.ultraTabPageControl2.Size = new System.Drawing.Size(620, 291);
            //
            // tbTender
            //
            appearance4.BackColor = System.Drawing.SystemColors.Control;
            this.tbTender.Appearance = appearance4;
            this.tbTender.Controls.Add(this.ultraTabSharedControlsPage1);
            this.tbTender.Controls.Add(this.ultraTabPageControl1);
            this.tbTender.Controls.Add(this.ultraTabPageControl3);
            this.tbTender.Controls.Add(this.ultraTabPageControl4);
            // Docked to fill, the tab control takes all client space left over by other docked
            // controls on the form.
            this.tbTender.Dock = DockStyle.Fill;
            this.tbTender.Location = new System.Drawing.Point(8, 151);
            this.tbTender.Name = "tbTender";
            this.tbTender.SharedControlsPage = this.ultraTabSharedControlsPage1;
            this.tbTender.Size = new System.Drawing.Size(663, 338);
            this.tbTender.TabIndex = 9;
            // Only the General tab gets this custom second background colour.
            appearance5.BackColor2 = System.Drawing.Color.FromArgb(255, 192, 192);
            ultraTab1.Appearance = appearance5;
            ultraTab1.TabPage = this.ultraTabPageControl1;
            ultraTab1.Text = AppResource.LBL_GENERAL;
            ultraTab2.TabPage = this.ultraTabPageControl3;
            ultraTab2.Text = AppResource.LBL_TENDER_TAB_1;
            // The verification tab is hidden from the user. Its controls still exist, and their
            // ITenderModel properties still read and write values.
            ultraTab2.Visible = false;
            ultraTab3.TabPage = this.ultraTabPageControl4;
            ultraTab3.Text = AppResource.LBL_TENDER_TAB_2;
            // The AddRange order fixes the indexes: 0 is General, 1 is the hidden verification
            // page, and 2 is voucher items. DisplayVoucher depends on index 2.
            this.tbTender.Tabs.AddRange(new UltraTab[] { ultraTab1, ultraTab2, ultraTab3 });
            // The voucher tab stays disabled until DisplayVoucher sees a Card type.
            this.tbTender.Tabs[2].Enabled = false;
            //
            // ultraTabSharedControlsPage1
            //
            this.ultraTabSharedControlsPage1.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabSharedControlsPage1.Name = "ultraTabSharedControlsPage1";
            this.ultraTabSharedControlsPage1.Size = new System.Drawing.Size(659, 312);
            //
            // form
            //
            this._form.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this._form.AutoScaleMode = AutoScaleMode.Font;
            this._form.ClientSize = new System.Drawing.Size(679, 497);
            this._form.Controls.Add(this.tbTender);
            this._form.FormBorderStyle = FormBorderStyle.FixedSingle;
            this._form.Icon = Properties.Resources.Tender_types_2_161;
            this._form.Name = "frmRMSTenderCard";
            // Base title that OnFormLoadAsync extends once the record is loaded.
            this._form.Text = "Tender Type";
            // Load is wired here, so the controller is only initialized when Initialize ran before
            // the form was shown.
            this._form.Load += new EventHandler(this.OnFormLoadAsync);
            // Index 0 puts the tab control at the front of the z-order. WinForms lays out the
            // front-most docked child last, so Fill takes the space left after the other docked
            // children.
            this._form.Controls.SetChildIndex(this.tbTender, 0);
            ((ISupportInitialize)(this._cardViewManager.ToolBar)).EndInit();
            this.ultraTabPageControl1.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            ((ISupportInitialize)(this.grbGeneralSetting)).EndInit();
            this.grbGeneralSetting.ResumeLayout(false);
            // Lays out the group's children now that the group's own layout is resumed.
            this.grbGeneralSetting.PerformLayout();
            ((ISupportInitialize)(this.txtMaximumAmt)).EndInit();
            ((ISupportInitialize)(this.cmbCurrency)).EndInit();
            ((ISupportInitialize)(this.cmbTenderType)).EndInit();
            ((ISupportInitialize)(this.txtTenderCode)).EndInit();
            ((ISupportInitialize)(this.txtDescription)).EndInit();
            ((ISupportInitialize)(this.chkTenderType)).EndInit();
            ((ISupportInitialize)(this.grbRegisterSetting)).EndInit();
            this.grbRegisterSetting.ResumeLayout(false);
            this.grbRegisterSetting.PerformLayout();
            ((ISupportInitialize)(this.txtScanCode)).EndInit();
            ((ISupportInitialize)(this.txtDisplayOrder)).EndInit();
            ((ISupportInitialize)(this.txtRoundValue)).EndInit();
            ((ISupportInitialize)(this.chkAllowEntries)).EndInit();
            ((ISupportInitialize)(this.chkRequiredSign)).EndInit();
            ((ISupportInitialize)(this.chkPopCashDrawer)).EndInit();
            ((ISupportInitialize)(this.chkOverTendering)).EndInit();
            this.ultraTabPageControl3.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            ((ISupportInitialize)(this.grbVerificationText)).EndInit();
            this.grbVerificationText.ResumeLayout(false);
            this.grbVerificationText.PerformLayout();
            ((ISupportInitialize)(this.txtValidationL3)).EndInit();
            ((ISupportInitialize)(this.txtValidationL2)).EndInit();
            ((ISupportInitialize)(this.txtValidationL1)).EndInit();
            ((ISupportInitialize)(this.chkPrintOnTender)).EndInit();
            ((ISupportInitialize)(this.grbDraftCapture)).EndInit();
            this.grbDraftCapture.ResumeLayout(false);
            ((ISupportInitialize)(this.chkPerformViaEDC)).EndInit();
            ((ISupportInitialize)(this.grbCheckVerification)).EndInit();
            this.grbCheckVerification.ResumeLayout(false);
            ((ISupportInitialize)(this.optCheck)).EndInit();
            ((ISupportInitialize)(this.grbTnderVerification)).EndInit();
            this.grbTnderVerification.ResumeLayout(false);
            this.grbTnderVerification.PerformLayout();
            ((ISupportInitialize)(this.txtCashBackFee)).EndInit();
            ((ISupportInitialize)(this.txtCashBackLimit)).EndInit();
            ((ISupportInitialize)(this.txtSurcharge)).EndInit();
            ((ISupportInitialize)(this.txtValidationMask)).EndInit();
            ((ISupportInitialize)(this.chkSupportCashBack)).EndInit();
            this.ultraTabPageControl4.ResumeLayout(false);
            ((ISupportInitialize)(this.grbVoucherItem)).EndInit();
            this.grbVoucherItem.ResumeLayout(false);
            ((ISupportInitialize)(this.grdVoucherItem)).EndInit();
            ((ISupportInitialize)(this.tbTender)).EndInit();
            this.tbTender.ResumeLayout(false);
            // Resumes the form's layout without an immediate pass. Layout happens when the form is
            // shown.
            this._form.ResumeLayout(false);
        }
    }
}
