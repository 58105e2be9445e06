/*
 * Builds and runs a modal price-formula dialog. Initialize creates the Infragistics controls on a
 * supplied FormulaDetailForm and wires their events. The form's Shown event then fills the combos
 * and loads rounding rules through the controller. SetContext must run before the form is shown,
 * so that the price-type amounts and the detail context are in place. Each change to price type,
 * action, value or rounding reruns calculateNewAmt and writes a worked example into lblExample.
 * After an OK close, the caller reads the choices and the last computed amount through the public
 * properties.
 */
namespace MELDADEX.Central.Manager.WinUI.ViewManagers
{
    using System;
    using System.Collections;
    using System.ComponentModel;
    using System.Threading.Tasks;
    using System.Windows.Forms;

    using Infragistics.Win;
    using Infragistics.Win.Misc;
    using Infragistics.Win.UltraWinEditors;
    using Infragistics.Win.UltraWinMaskedEdit;

    using MELDADEX.APP.Forms;
    using MELDADEX.APP.Resources;
    using MELDADEX.Central.Manager.UiControllers;
    using MELDADEX.Central.Manager.ViewModels;
    using MELDADEX.Central.Manager.WinBase;
    using MELDADEX.Central.Manager.WinUI.Forms;
    using MELDADEX.Central.Manager.WinUI.Properties;
    using MELDADEX.Central.Models;

    public class FormulaDetailFormViewManager : IViewManager<FormulaDetailForm>
    {
        private readonly RoundingRulesDetailController _controller;

        /// <summary>
        /// Base amount of the currently selected price type, taken from _htfieldDetails; it is the
        /// left operand of every calculation.
        /// </summary>
        private decimal _Fieldamount;

        /// <summary>
        /// Maps price-type names (the text shown in cmbPriceType) to their amounts; values may be
        /// DBNull, which are read as 0.
        /// </summary>
        private Hashtable _htfieldDetails;

        /// <summary>
        /// Result of the most recent calculateNewAmt run, stored by DisplayCalculationOnLabel.
        /// </summary>
        private decimal _NewAmount;

        private readonly BaseCardViewManager _cardViewManager;

        private FormulaDetailForm _form;

        /// <summary>
        /// Passed to the controller when rounding rules are loaded and to the rounding rules
        /// dialog.
        /// </summary>
        private DetailContext _context;

        private UltraLabel lblTitle;

        private UltraLabel lblSetPriceTo;

        private UltraComboEditor cmbPriceType;

        private UltraComboEditor cmbAction;

        private UltraComboEditor cmbRounding;

        private UltraMaskedEdit txtValue;

        private UltraButton cmbPrice;

        private UltraGroupBox ultraGroupBox1;

        private UltraLabel lblExample;

        private UltraButton btnOK;

        private UltraButton btnCancel;

        private UltraLabel lblRounding;

        private UltraOptionSet optOrderType;

        /// <summary>
        /// CheckedIndex 0 gives false; any other index gives true, because Convert.ToBoolean treats
        /// any nonzero int as true.
        /// </summary>
        public bool ApplyFormulaToAllRow
        {
            get
            {
                // A CheckedIndex of -1 (nothing checked) is nonzero, so it also yields true.
                return Convert.ToBoolean(this.optOrderType.CheckedIndex);
            }
        }

        /// <summary>
        /// Returns the last stored result, not a fresh calculation, so it reflects the most recent
        /// DisplayCalculationOnLabel run.
        /// </summary>
        public decimal AddedValue
        {
            get
            {
                return this._NewAmount;
            }
        }

        public PriceAction Action
        {
            get
            {
                // Casts the list position directly, so the items from FillAction must be in the
                // same order as the PriceAction values.
                return (PriceAction)this.cmbAction.SelectedIndex;
            }
        }

        public string PriceType
        {
            get
            {
                return this.cmbPriceType.Text;
            }
        }

        public decimal PriceValue
        {
            get
            {
                // An empty masked edit holds DBNull, which is mapped to 0 before conversion.
                return Convert.ToDecimal(this.txtValue.Value == DBNull.Value ? 0 : this.txtValue.Value);
            }
        }

        /// <summary>
        /// Rounding rules passed to boPriceFields.Calculate. The five-slot array is replaced by
        /// whatever InitializeAsync returns when the form is shown and after the rules dialog
        /// closes with OK.
        /// </summary>
        public PriceRoundingModel[] _priceRounding = new PriceRoundingModel[5];

        public RoundingType RoundingType
        {
            get
            {
                // As with Action, the combo position must line up with the RoundingType values.
                return (RoundingType)this.cmbRounding.SelectedIndex;
            }
        }

        public FormulaDetailFormViewManager(BaseCardViewManager cardViewManager, RoundingRulesDetailController controller)
        {
            this._cardViewManager = cardViewManager;
            this._controller = controller;
            // Starts with an empty table, so lookups do not fail if SetContext is never called.
            this._htfieldDetails = new Hashtable();
        }

        /// <summary>
        /// Returns this so the call can be chained. The table must not be null, because ContainsKey
        /// is called on it whenever the price type changes.
        /// </summary>
        public FormulaDetailFormViewManager SetContext(DetailContext context, Hashtable htfieldDetails)
        {
            this._context = context;
            this._htfieldDetails = htfieldDetails;
            return this;
        }

        private void OKClick(object sender, EventArgs e)
        {
            // The result is set before Close so a caller using ShowDialog sees OK and can then
            // read the public properties.
            this._form.DialogResult = System.Windows.Forms.DialogResult.OK;
            this._form.Close();
        }

        private void CancelClick(object sender, EventArgs e)
        {
            // A modal form closed without setting DialogResult reports Cancel to the caller.
            this._form.Close();
        }

        private async void PriceTypeValueChanged(object sender, EventArgs e)
        {
            // An unknown price type leaves the previous _Fieldamount in place, so typed text that
            // is not a key reuses the last amount.
            if (this._htfieldDetails.ContainsKey(this.cmbPriceType.Text))
            {
                // A DBNull amount becomes the string "0.00", which Convert.ToDecimal turns into 0.
                this._Fieldamount = Convert.ToDecimal(this._htfieldDetails[this.cmbPriceType.Text] == DBNull.Value ? "0.00" : this._htfieldDetails[this.cmbPriceType.Text]);
            }
            this.DisplayCalculationOnLabel();
        }

        /// <summary>
        /// Builds "00", so the format strings in DisplayCalculationOnLabel become "{0:0.00}" and
        /// always show two decimals, for example 12.5 as "12.50".
        /// </summary>
        private string CurrencyDecimalFormat()
        {
            string decPricing = string.Empty;
            for (int j = 1; j <= 2; j++)
            {
                decPricing += "0";
            }

            return decPricing;
        }

        /// <summary>
        /// First applies the chosen action to _Fieldamount and the entered value, then optionally
        /// rounds the result with _priceRounding. For example, an amount of 10 with Multiply and
        /// 2.5 gives 25, which is returned unchanged when no rounding is chosen.
        /// </summary>
        public async Task<decimal> calculateNewAmt()
        {
            boPriceFields pf = new boPriceFields();
            decimal decnewamt; decnewamt = default(decimal);
            // Writes 0 back into the control so the conversions below never see null or DBNull.
            if (this.txtValue.Value == null || this.txtValue.Value == DBNull.Value)
            {
                this.txtValue.Value = 0d;
            }

            // If the index matches no case, for example -1, decnewamt stays 0.
            switch ((PriceAction)this.cmbAction.SelectedIndex)
            {
                case PriceAction.Add:
                    decnewamt = this._Fieldamount + Convert.ToDecimal(this.txtValue.Value);
                    break;
                case PriceAction.Subtract:
                    decnewamt = this._Fieldamount - Convert.ToDecimal(this.txtValue.Value);
                    break;
                case PriceAction.Multiply:
                    decnewamt = this._Fieldamount * Convert.ToDecimal(this.txtValue.Value);
                    break;
                case PriceAction.Divide:
                    // A zero divisor returns the base amount unchanged, so 10 / 0 gives 10, while
                    // 10 / 4 gives 2.5.
                    decnewamt = (this.txtValue.Value == null || Convert.ToDouble(this.txtValue.Value) == 0) ? this._Fieldamount : this._Fieldamount / Convert.ToDecimal(this.txtValue.Value);
                    break;
            }

            decimal decAmt; decAmt = default(decimal);
            // The three rounding cases differ only in the second argument passed to Calculate (0,
            // 1 or 2). With NoRounding or an unmatched index, decAmt stays 0.
            switch ((RoundingType)this.cmbRounding.SelectedIndex)
            {
                case RoundingType.NoRounding:
                    decnewamt = decnewamt;
                    break;
                case RoundingType.SalesPriceRounding:
                    decAmt = await pf.Calculate(decnewamt, 0, this._priceRounding);
                    break;
                case RoundingType.PurchasePrice:
                    decAmt = await pf.Calculate(decnewamt, 1, this._priceRounding);
                    break;
                case RoundingType.CostPriceRounding:
                    decAmt = await pf.Calculate(decnewamt, 2, this._priceRounding);
                    break;
            }

            // A zero decAmt means "no rounded value", so the unrounded amount is returned. A
            // rounding that truly yields 0 is shown as the unrounded amount too.
            decnewamt = decAmt == 0 ? decnewamt : decAmt;
            return decnewamt;
        }

        /// <summary>
        /// Combos are filled before the rules are loaded, so any recalculation raised while filling
        /// uses the rounding rules held at that moment, and the newly loaded rules apply from the
        /// next change on.
        /// </summary>
        private async Task OnFormShownAsync()
        {
            this.FillCombo();
            this._priceRounding = await this._controller.InitializeAsync(this._context);
        }

        private void FillCombo()
        {
            // Defaults to the "Price" entry. If the table has no such key and the list has items,
            // the first item is used instead. With an empty list the text stays "Price".
            this.cmbPriceType.ValueList = this._controller.FillPriceType(this._htfieldDetails);
            this.cmbPriceType.Text = "Price";
            if (!this._htfieldDetails.ContainsKey(this.cmbPriceType.Text))
            {
                if (this.cmbPriceType.ValueList?.ValueListItems?.Count > 0)
                {
                    this.cmbPriceType.Text = this.cmbPriceType.ValueList.ValueListItems[0].DisplayText;
                }
            }

            this.cmbAction.ValueList = this._controller.FillAction();
            // Action, rounding and row scope all start at their first item; setting these may
            // raise the ValueChanged handlers and recalculate.
            this.cmbAction.SelectedIndex = 0;

            this.cmbRounding.ValueList = this._controller.FillRoundingItem();
            this.cmbRounding.SelectedIndex = 0;

            // Assigns the controller's list, taking over from the two items added in Initialize.
            this.optOrderType.ValueList = this._controller.FillOrderType();
            this.optOrderType.CheckedIndex = 0;
        }

        /// <summary>
        /// Async void, so callers do not wait for it. The label updates only after calculateNewAmt
        /// finishes, and overlapping changes can finish in any order.
        /// </summary>
        public async void DisplayCalculationOnLabel()
        {
            this._NewAmount = await this.calculateNewAmt();
            // Produces text such as "10.00 <action text> 2.50 =  25.00", with two spaces after
            // "=". A null value prints as "0.00", and the action part is the combo's display text.
            this.lblExample.Text = string.Format("{0:0." + this.CurrencyDecimalFormat() + "}", this._Fieldamount) + " " + this.cmbAction.Text + " " + (this.txtValue.Value == null ? "0.00" : string.Format("{0:0." + this.CurrencyDecimalFormat() + "}", this.txtValue.Value)) + " =  " + string.Format("{0:0." + this.CurrencyDecimalFormat() + "}", this._NewAmount);
        }

        private async void RoundingValueChanged(object sender, EventArgs e)
        {
            this.DisplayCalculationOnLabel();

            // The rules button is enabled only when a rounding option other than the first is
            // selected.
            if (this.cmbRounding.SelectedIndex == 0)
            {
                this.cmbPrice.Enabled = false;
            }
            else
            {
                this.cmbPrice.Enabled = true;
            }
        }

        private async void Price_ValueChanged(object sender, EventArgs e)
        {
            this.DisplayCalculationOnLabel();
        }

        private async void ActionValueChanged(object sender, EventArgs e)
        {
            this.DisplayCalculationOnLabel();
        }

        private async void CmbPrice_Click(object sender, EventArgs e)
        {
            // The local variable holds the rounding rules dialog, not rule data; it shares its
            // name with the field.
            var _priceRounding = new RoundingRulesForm(this._context, this._controller);
            if (_priceRounding.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                // Rules are reloaded only after an OK close, so edits made in the dialog take
                // effect in the example straight away.
                this._priceRounding = await this._controller.InitializeAsync(this._context);
                this.DisplayCalculationOnLabel();
            }
        }

        /// <summary>
        /// Must run before the form is shown. It stores the form, creates every control, wires all
        /// event handlers and hooks Shown, which performs the data filling.
        /// </summary>
        public void Initialize(FormulaDetailForm form, IContainer container)
        {
            this._form = form;

            var appearance1 = new Infragistics.Win.Appearance();
            var valueListItem1 = new Infragistics.Win.ValueListItem();
            var valueListItem2 = new Infragistics.Win.ValueListItem();

            this.lblTitle = new Infragistics.Win.Misc.UltraLabel();
            this.lblSetPriceTo = new Infragistics.Win.Misc.UltraLabel();
            this.cmbPriceType = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
            this.cmbAction = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
            this.cmbRounding = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
            this.txtValue = new Infragistics.Win.UltraWinMaskedEdit.UltraMaskedEdit();
            this.cmbPrice = new Infragistics.Win.Misc.UltraButton();
            this.ultraGroupBox1 = new Infragistics.Win.Misc.UltraGroupBox();
            this.btnOK = new Infragistics.Win.Misc.UltraButton();
            this.btnCancel = new Infragistics.Win.Misc.UltraButton();
            this.lblExample = new Infragistics.Win.Misc.UltraLabel();
            this.lblRounding = new Infragistics.Win.Misc.UltraLabel();
            this.optOrderType = new UltraOptionSet();
            ((System.ComponentModel.ISupportInitialize)(this.cmbPriceType)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbAction)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbRounding)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox1)).BeginInit();
            this.ultraGroupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.optOrderType)).BeginInit();
            // BeginInit and SuspendLayout batch the property changes below; the matching EndInit
            // and ResumeLayout calls at the end must stay paired with them.
            this._form.SuspendLayout();
            // 
            // lblTitle
            // 
            this.lblTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTitle.Location = new System.Drawing.Point(58, 11);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(323, 33);
            this.lblTitle.TabIndex = 0;
            this.lblTitle.Text = CentralResource.LBL_FORMULATEXT;
            // 
            // lblSetPriceTo
            // 
            this.lblSetPriceTo.Location = new System.Drawing.Point(9, 58);
            this.lblSetPriceTo.Name = "lblSetPriceTo";
            this.lblSetPriceTo.Size = new System.Drawing.Size(100, 16);
            this.lblSetPriceTo.TabIndex = 1;
            this.lblSetPriceTo.Text = CentralResource.LBL_SETPRICETO;
            // 
            // cmbPriceType
            // 
            this.cmbPriceType.Location = new System.Drawing.Point(8, 78);
            this.cmbPriceType.Name = "cmbPriceType";
            this.cmbPriceType.Size = new System.Drawing.Size(141, 21);
            this.cmbPriceType.TabIndex = 3;
            this.cmbPriceType.DropDownStyle = Infragistics.Win.DropDownStyle.DropDown;
            // Each editor's ValueChanged handler ends in DisplayCalculationOnLabel, so any edit
            // refreshes the example.
            cmbPriceType.ValueChanged += new EventHandler(this.PriceTypeValueChanged);
            // 
            // cmbAction
            // 
            this.cmbAction.Location = new System.Drawing.Point(155, 78);
            this.cmbAction.Name = "cmbAction";
            this.cmbAction.Size = new System.Drawing.Size(62, 21);
            this.cmbAction.TabIndex = 4;
            this.cmbAction.DropDownStyle = Infragistics.Win.DropDownStyle.DropDown;
            cmbAction.ValueChanged += new EventHandler(ActionValueChanged);
            // 
            // cmbRounding
            // 
            this.cmbRounding.Location = new System.Drawing.Point(8, 135);
            this.cmbRounding.Name = "cmbRounding";
            this.cmbRounding.Size = new System.Drawing.Size(209, 21);
            this.cmbRounding.TabIndex = 5;
            this.cmbRounding.DropDownStyle = Infragistics.Win.DropDownStyle.DropDown;
            cmbRounding.ValueChanged += new EventHandler(RoundingValueChanged);
            // 
            // txtValue
            // 
            this.txtValue.Location = new System.Drawing.Point(223, 78);
            this.txtValue.Name = "txtValue";
            this.txtValue.Size = new System.Drawing.Size(147, 21);
            this.txtValue.TabIndex = 6;
            this.txtValue.InputMask = FormHelper.GetDoubleMask(2, false);
            txtValue.ValueChanged += new EventHandler(this.Price_ValueChanged);
            // 
            // cmbPrice
            // 
            this.cmbPrice.Location = new System.Drawing.Point(283, 135);
            this.cmbPrice.Name = "cmbPrce";
            this.cmbPrice.Size = new System.Drawing.Size(87, 23);
            this.cmbPrice.TabIndex = 7;
            this.cmbPrice.Text = CentralResource.LBL_PRICERULES;
            // Opens the rounding rules dialog. RoundingValueChanged toggles whether this button is
            // enabled.
            cmbPrice.Click += new EventHandler(this.CmbPrice_Click);
            // 
            // ultraGroupBox1
            // 
            this.ultraGroupBox1.Controls.Add(this.lblExample);
            this.ultraGroupBox1.Location = new System.Drawing.Point(8, 162);
            this.ultraGroupBox1.Name = "ultraGroupBox1";
            this.ultraGroupBox1.Size = new System.Drawing.Size(366, 58);
            this.ultraGroupBox1.TabIndex = 8;
            this.ultraGroupBox1.Text = AppResource.LBL_EXAMPLES;
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(217, 286);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 10;
            this.btnOK.Text = AppResource.BTN_OK;
            this.btnOK.Click += new EventHandler(this.OKClick);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(295, 286);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 11;
            this.btnCancel.Text = AppResource.BTN_CANCEL;
            this.btnCancel.Click += new EventHandler(this.CancelClick);
            // 
            // lblExample
            // 
            appearance1.TextVAlignAsString = "Middle";
            this.lblExample.Appearance = appearance1;
            this.lblExample.Location = new System.Drawing.Point(8, 19);
            this.lblExample.Name = "lblExample";
            this.lblExample.Size = new System.Drawing.Size(351, 33);
            this.lblExample.TabIndex = 0;
            // Placeholder text, replaced by the first recalculation.
            this.lblExample.Text = "$12.990 + $0.000 = $12.990";
            // 
            // lblRounding
            // 
            this.lblRounding.Location = new System.Drawing.Point(11, 116);
            this.lblRounding.Name = "lblRounding";
            this.lblRounding.Size = new System.Drawing.Size(100, 17);
            this.lblRounding.TabIndex = 12;
            this.lblRounding.Text = AppResource.ITEMFORMULA_LBL_ROUNDING;
            // 
            // optOrderType
            // 
            this.optOrderType.BorderStyle = UIElementBorderStyle.None;
            this.optOrderType.ItemOrigin = new System.Drawing.Point(0, 2);
            // Item order matters: position 0 reads as false and position 1 as true in
            // ApplyFormulaToAllRow.
            valueListItem1.DataValue = ((byte)(0));
            valueListItem1.DisplayText = CentralResource.LBL_APPLYFORMULATOROW;
            valueListItem2.DataValue = ((byte)(1));
            valueListItem2.DisplayText = CentralResource.LBL_APPLYFORMULATOALLROWSCOL;
            this.optOrderType.Items.AddRange(new Infragistics.Win.ValueListItem[] { valueListItem1, valueListItem2 });
            this.optOrderType.ItemSpacingHorizontal = 20;
            this.optOrderType.ItemSpacingVertical = 10;
            this.optOrderType.Location = new System.Drawing.Point(8, 224);
            this.optOrderType.Name = "optOrderType";
            this.optOrderType.Size = new System.Drawing.Size(366, 55);
            this.optOrderType.TabIndex = 13;
            this.optOrderType.TextIndentation = 3;

            // 
            // FormulaDetailForm
            // 
            this._form.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this._form.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this._form.ClientSize = new System.Drawing.Size(377, 318);
            this._form.Controls.Add(this.optOrderType);
            this._form.Controls.Add(this.lblRounding);
            this._form.Controls.Add(this.btnCancel);
            this._form.Controls.Add(this.btnOK);
            this._form.Controls.Add(this.ultraGroupBox1);
            this._form.Controls.Add(this.cmbPrice);
            this._form.Controls.Add(this.txtValue);
            this._form.Controls.Add(this.cmbRounding);
            this._form.Controls.Add(this.cmbAction);
            this._form.Controls.Add(this.cmbPriceType);
            this._form.Controls.Add(this.lblSetPriceTo);
            this._form.Controls.Add(this.lblTitle);
            this._form.MaximizeBox = false;
            this._form.MinimizeBox = false;
            this._form.Name = "frmFormula";
            // Data filling is deferred to Shown so the controls exist and the context has been set
            // when the controller is called.
            this._form.Shown += async (sender, args) => await this.OnFormShownAsync();
            this._form.Icon = Resources.Rounding_1_16;
            this._form.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this._form.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this._form.Text = AppResource.ITEMFORMULA_FORM_CAPTION;

            ((System.ComponentModel.ISupportInitialize)(this.cmbPriceType)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbAction)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbRounding)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox1)).EndInit();
            this.ultraGroupBox1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.optOrderType)).EndInit();

            // Resumes layout on the form after the group box, matching the suspend order above,
            // then performs one layout pass.
            this._form.ResumeLayout(false);
            this._form.PerformLayout();
        }
    }

}
