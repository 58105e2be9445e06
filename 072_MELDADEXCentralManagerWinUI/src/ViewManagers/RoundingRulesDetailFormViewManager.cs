/*
 * Builds and runs a dialog that edits five price rounding rows. Each row has a from/to price
 * range, an optional "multiple of" value and an optional "ends in" value. Initialize creates the
 * controls on the given RoundingRulesForm and wires their events. SetContext must supply the
 * DetailContext and the controller before the form's Load event fires, because the load handler
 * calls the controller. On load, the row controls are gathered into six parallel lists, the stored
 * rules are fetched and copied in, and each row's derived From value and editor states are
 * refreshed. OK fetches the rules again to keep their IDs, rebuilds all five models from the
 * controls and saves them, keeping the dialog open if the controller returns an error message.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using MELDADEX.APP.Forms;
using MELDADEX.APP.Resources;
using MELDADEX.Central.Manager.IoC;
using MELDADEX.Central.Manager.UiControllers;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Manager.WinBase;
using MELDADEX.Central.Manager.WinUI.Forms;
using MELDADEX.Central.Manager.WinUI.Properties;
using MELDADEX.Central.Models;
using Resources = MELDADEX.Central.Manager.WinUI.Properties.Resources;

namespace MELDADEX.Central.Manager.WinUI.ViewManagers
{
    /// <summary>
    /// Creates the form's controls in Initialize, holds them as fields and handles every event
    /// wired there; the row logic works on zero-based indexes 0 to 4 for rows 1 to 5.
    /// </summary>
    public class RoundingRulesDetailFormViewManager : IViewManager<RoundingRulesForm>
    {
        #region Private Members

        /// <summary>
        /// Set by SetContext and used on load to fetch the rules, and on OK to fetch them again and
        /// save. It is null until SetContext runs, so SetContext has to come before the form loads.
        /// </summary>
        private RoundingRulesDetailController _controller;
        /// <summary>
        /// Card view manager received at construction; readonly, so it stays the same for the life
        /// of this instance.
        /// </summary>
        private readonly BaseCardViewManager _cardViewManager;
        /// <summary>
        /// Parallel lists: index i in each of the six lists refers to the controls of row i+1, so
        /// index 0 is the first row and 4 the last. They are filled in OnFormLoadAsync and are null
        /// until the form has loaded, so no row method can run before then.
        /// </summary>
        private List<UltraNumericEditor> txtRangeFr;
        private List<UltraNumericEditor> txtRangeTo;
        /// <summary>
        /// These checkboxes switch the txtMultiple and txtEndPrice editors at the same index
        /// between editable and read-only.
        /// </summary>
        private List<UltraCheckEditor> chkMultiple;
        private List<UltraNumericEditor> txtMultiple;
        private List<UltraCheckEditor> chkEndPrice;
        private List<UltraNumericEditor> txtEndPrice;

        private RoundingRulesForm _form;
        private DetailContext _context;
        /// <summary>
        /// Holds one rule model per row. It starts as five nulls, is replaced by the controller's
        /// result on load and again on OK, and is rebuilt from the controls by SetValueToSave,
        /// which carries each slot's ID into the model that is saved.
        /// </summary>
        private PriceRoundingModel[] _priceRounding = new PriceRoundingModel[5];

        #endregion

        #region Ctor

        public RoundingRulesDetailFormViewManager(BaseCardViewManager cardViewManager)
        {
            // Only stores the card view manager; the context and controller arrive later through
            // SetContext.
            _cardViewManager = cardViewManager;
        }

        #endregion
        #region Public Methods
        /// <summary>
        /// Stores the context and controller that the load and OK handlers need, and returns this
        /// so the call can be chained after construction. It must run before the form loads.
        /// </summary>
        public RoundingRulesDetailFormViewManager SetContext(DetailContext context, RoundingRulesDetailController controller)
        {
            _context = context;
            _controller = controller;
            return this;

        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Each checkbox handler maps its control's one-based number to a zero-based list index, so
        /// the fifth row's checkbox uses index 4.
        /// </summary>
        private void ChkEndPrice5CheckedChanged(object sender, EventArgs e)
        {
            EndPriceChanged(4);
        }

        private void ChkEndPrice4CheckedChanged(object sender, EventArgs e)
        {
            EndPriceChanged(3);
        }

        private void ChkEndPrice3CheckedChanged(object sender, EventArgs e)
        {
            EndPriceChanged(2);
        }

        private void ChkEndPrice2CheckedChanged(object sender, EventArgs e)
        {
            EndPriceChanged(1);
        }

        private void ChkEndPrice1CheckedChanged(object sender, EventArgs e)
        {
            EndPriceChanged(0);
        }

        /// <summary>
        /// Same one-based to zero-based mapping as the end-price handlers, here driving the
        /// "multiple of" editors.
        /// </summary>
        private void ChkMultiple5CheckedChanged(object sender, EventArgs e)
        {
            MultipleChanged(4);
        }

        private void ChkMultiple4CheckedChanged(object sender, EventArgs e)
        {
            MultipleChanged(3);
        }

        private void ChkMultiple3CheckedChanged(object sender, EventArgs e)
        {
            MultipleChanged(2);
        }

        private void ChkMultiple2CheckedChanged(object sender, EventArgs e)
        {
            MultipleChanged(1);
        }

        private void ChkMultiple1CheckedChanged(object sender, EventArgs e)
        {
            MultipleChanged(0);
        }

        /// <summary>
        /// Runs on the form's Load event. The lists are built here rather than in Initialize, but
        /// the controls they hold are created in Initialize, so Initialize must have run first. As
        /// an async void handler, any exception from the controller call surfaces on the UI
        /// thread's context and is not returned to a caller.
        /// </summary>
        private async void OnFormLoadAsync(object sender, EventArgs e)
        {
            // Insertion order matters: LoadPriceRounding, RangeToChanged and SetValueToSave all
            // treat the list position as the row number.
            txtRangeFr = new List<UltraNumericEditor>();
            txtRangeFr.Add(txtRangeFrom1);
            txtRangeFr.Add(txtRangeFrom2);
            txtRangeFr.Add(txtRangeFrom3);
            txtRangeFr.Add(txtRangeFrom4);
            txtRangeFr.Add(txtRangeFrom5);

            txtRangeTo = new List<UltraNumericEditor>();
            txtRangeTo.Add(txtRangeTo1);
            txtRangeTo.Add(txtRangeTo2);
            txtRangeTo.Add(txtRangeTo3);
            txtRangeTo.Add(txtRangeTo4);
            txtRangeTo.Add(txtRangeTo5);

            chkMultiple = new List<UltraCheckEditor>();
            chkMultiple.Add(chkMultiple1);
            chkMultiple.Add(chkMultiple2);
            chkMultiple.Add(chkMultiple3);
            chkMultiple.Add(chkMultiple4);
            chkMultiple.Add(chkMultiple5);

            txtMultiple = new List<UltraNumericEditor>();
            txtMultiple.Add(txtMultiple1);
            txtMultiple.Add(txtMultiple2);
            txtMultiple.Add(txtMultiple3);
            txtMultiple.Add(txtMultiple4);
            txtMultiple.Add(txtMultiple5);

            chkEndPrice = new List<UltraCheckEditor>();
            chkEndPrice.Add(chkEndPrice1);
            chkEndPrice.Add(chkEndPrice2);
            chkEndPrice.Add(chkEndPrice3);
            chkEndPrice.Add(chkEndPrice4);
            chkEndPrice.Add(chkEndPrice5);

            txtEndPrice = new List<UltraNumericEditor>();
            txtEndPrice.Add(txtEndPrice1);
            txtEndPrice.Add(txtEndPrice2);
            txtEndPrice.Add(txtEndPrice3);
            txtEndPrice.Add(txtEndPrice4);
            txtEndPrice.Add(txtEndPrice5);

            // The loaded array replaces the five initial nulls. The await resumes on the form's
            // synchronization context, so LoadPriceRounding touches the controls on the UI thread.
            _priceRounding = await _controller.InitializeAsync(_context);
            LoadPriceRounding(_priceRounding);
        }

        /// <summary>
        /// Copies the models into the row controls, then refreshes the derived state of every row.
        /// The parameter has the same name as the field and hides it, so this method reads only the
        /// array it is given.
        /// </summary>
        private void LoadPriceRounding(PriceRoundingModel[] _priceRounding)
        {
            for (int i = 0; i < 5; i++)
            {
                // An empty array skips copying, but the refresh calls below still run for all five
                // rows. A non-empty array is indexed from 0 to 4, so it needs five entries.
                if (_priceRounding.Count() != 0)
                {
                    // Only the first row takes PriceFrom from the model. Every later From is
                    // derived from the previous row's To by RangeToChanged below.
                    if (i == 0)
                    {
                        txtRangeFr[i].Value = _priceRounding[i].PriceFrom;
                    }
                    // Setting Checked raises CheckedChanged only when the value actually changes.
                    // That is why the explicit MultipleChanged and EndPriceChanged calls below are
                    // still needed for rows whose boxes stay unchecked.
                    txtRangeTo[i].Value = _priceRounding[i].PriceTo;
                    chkMultiple[i].Checked = _priceRounding[i].UseMultipleOfRule;
                    txtMultiple[i].Value = _priceRounding[i].MultipleOf;
                    chkEndPrice[i].Checked = _priceRounding[i].UseEndsInRule;
                    txtEndPrice[i].Value = _priceRounding[i].EndsIn;
                }

                // These calls run in row order, so when row i is refreshed, row i-1's To is
                // already in its editor. Example: To values 9.99 and 19.99 in rows 1 and 2 give
                // row 2 a From of 10.00 at i = 1. The forward step at i = 0 sees row 2's To not
                // yet copied and leaves it alone.
                RangeToChanged(i);
                MultipleChanged(i);
                EndPriceChanged(i);
            }
        }

        /// <summary>
        /// If the row's checkbox is checked, the "ends in" editor becomes editable with a white
        /// background; otherwise it becomes read-only with a light grey background. Only the
        /// editor's state changes: its value is kept and SetValueToSave still saves it.
        /// </summary>
        private void EndPriceChanged(int Index)
        {
            if (chkEndPrice[Index].Checked)
            {
                txtEndPrice[Index].ReadOnly = false;
                txtEndPrice[Index].Appearance.BackColor = System.Drawing.Color.White;
            }
            else
            {
                txtEndPrice[Index].ReadOnly = true;
                txtEndPrice[Index].Appearance.BackColor = System.Drawing.Color.LightGray;
            }
        }

        /// <summary>
        /// Same toggle as EndPriceChanged, for the "multiple of" editor of the row: white and
        /// editable when checked, light grey and read-only when not. The value itself is left
        /// untouched.
        /// </summary>
        private void MultipleChanged(int Index)
        {
            if (chkMultiple[Index].Checked)
            {
                txtMultiple[Index].ReadOnly = false;
                txtMultiple[Index].Appearance.BackColor = System.Drawing.Color.White;
            }
            else
            {
                txtMultiple[Index].ReadOnly = true;
                txtMultiple[Index].Appearance.BackColor = System.Drawing.Color.LightGray;
            }

        }

        /// <summary>
        /// Keeps each row's From 0.01 above the previous row's To. A To counts as set when
        /// Convert.ToInt32 of its value is nonzero, so an editor holding 0 counts as unset and
        /// takes the clearing branch below.
        /// </summary>
        private void RangeToChanged(int Index)
        {
            if (Convert.ToInt32(txtRangeTo[Index].Value) != 0)
            {
                // Backward step: pull this row's From up from the previous row's To, but only when
                // that To is set. The first row is skipped, so its From stays as typed or as
                // loaded.
                if (Index > 0)
                {
                    if (Convert.ToInt32(txtRangeTo[Index - 1].Value) != 0)
                    {
                        txtRangeFr[Index].Value = (Convert.ToDouble(txtRangeTo[Index - 1].Value) + 0.01);
                    }

                }
                // Forward step: push this row's To plus 0.01 into the next row's From, but only
                // when the next row already has a To. Example: setting row 2's To to 49.99 while
                // row 3 has a To sets row 3's From to 50.00.
                if (Index < 4)
                {
                    if (Convert.ToInt32(txtRangeTo[Index + 1].Value) != 0)
                    {
                        txtRangeFr[Index + 1].Value = (Convert.ToDouble(txtRangeTo[Index].Value) + 0.01);
                    }
                }
            }
            else
            {
                // A zero To clears this row's From (except in the first row) and the next row's
                // From. This way no lower bound is left over from a range that now has no upper
                // end.
                if (Index > 0)
                {
                    txtRangeFr[Index].Value = 0;
                }
                if (Index < 4)
                {
                    txtRangeFr[Index + 1].Value = 0;
                }
            }
        }

        /// <summary>
        /// Returns true when the row should fail validation. It first refreshes the derived From
        /// values, so the check compares To against the From it implies. Example: a previous To of
        /// 20 gives this row a From of 20.01, so a To of 15 shows the warning and fails. A To of 0
        /// clears From for later rows and passes. In the first row, a To of 0 fails whenever that
        /// row's From is above zero.
        /// </summary>
        private bool txtRangeToValidate(int Index)
        {
            RangeToChanged(Index);
            if (Convert.ToDouble(txtRangeTo[Index].Value) < Convert.ToDouble(txtRangeFr[Index].Value))
            {
                MessageBox.Show(AppResource.TOVALCANNOTBELESSTHENFORMVAL, CentralResource.LBL_CENTRAL_OPR_MANAGER, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return true;
            }
            return false;
        }

        private void TxtRangeTo1Validating(object sender, CancelEventArgs e)
        {
            // Setting e.Cancel to true keeps focus in the To editor, as the WinForms Validating
            // event does, until the value passes.
            e.Cancel = txtRangeToValidate(0);
        }

        private void TxtRangeTo2Validating(object sender, CancelEventArgs e)
        {
            // Rows 2 to 5 follow the same pattern, passing their zero-based index.
            e.Cancel = txtRangeToValidate(1);
        }

        private void TxtRangeTo3Validating(object sender, CancelEventArgs e)
        {
            e.Cancel = txtRangeToValidate(2);
        }

        private void TxtRangeTo4Validating(object sender, CancelEventArgs e)
        {
            e.Cancel = txtRangeToValidate(3);
        }

        private void TxtRangeTo5Validating(object sender, CancelEventArgs e)
        {
            e.Cancel = txtRangeToValidate(4);
        }

        /// <summary>
        /// Rebuilds _priceRounding as five new models read from the controls. Each model keeps the
        /// existing slot's ID, or gets 0 where the slot is null. The method contains no await, so
        /// although it is async void it finishes before its caller continues, and OKClick relies on
        /// that.
        /// </summary>
        private async void SetValueToSave()
        {
            // An empty array is replaced by five null slots, so every row is saved with ID 0.
            if (_priceRounding.Count() == 0)
            {
                _priceRounding = new PriceRoundingModel[5];
            }
            for (int i = 0; i < 5; i++)
            {
                PriceRoundingModel model = new PriceRoundingModel();
                // ID is the only field taken from the fetched data. Every other field comes from
                // the controls, so what is on screen is what gets saved.
                model.ID = _priceRounding[i] == null ? 0 : _priceRounding[i].ID;
                // Convert.ToDecimal turns the editors' double values into the model's decimal
                // fields. From values in rows 2 to 5 are saved as RangeToChanged derived them.
                model.PriceFrom = Convert.ToDecimal(txtRangeFr[i].Value);
                model.PriceTo = Convert.ToDecimal(txtRangeTo[i].Value);
                model.UseMultipleOfRule = chkMultiple[i].Checked;
                // The rule values are saved even when their checkbox is unchecked; only the Use
                // flags record whether each rule applies.
                model.MultipleOf = Convert.ToDecimal(txtMultiple[i].Value);
                model.UseEndsInRule = chkEndPrice[i].Checked;
                model.EndsIn = Convert.ToDecimal(txtEndPrice[i].Value);
                _priceRounding[i] = model;
            }
        }

        /// <summary>
        /// Saves the dialog. The rules are fetched again first, so the models built from the
        /// controls carry the IDs held by the controller at save time rather than those read on
        /// load.
        /// </summary>
        private async void OKClick(object sender, EventArgs e)
        {
            // Replacing the field discards the array fetched on load. If this call throws, the
            // exception leaves the async void handler before anything is saved.
            _priceRounding = await _controller.InitializeAsync(_context);
            SetValueToSave();
            // The controller returns null on success and a message otherwise. On a message the
            // dialog stays open with the user's edits, so they can correct them and press OK
            // again.
            var result = await _controller.TrySaveOrGetErrorMessageAsync(_priceRounding);
            if (result != null) { MessageBox.Show(result, CentralResource.LBL_CENTRAL_OPR_MANAGER, MessageBoxButtons.OK, MessageBoxIcon.Error); return; }
            // DialogResult is set before Close so the code that showed the form can tell a saved
            // close from any other.
            _form.DialogResult = DialogResult.OK;
            _form.Close();
        }

        private void CancelClick(object sender, EventArgs e)
        {
            // Closes without saving and without setting DialogResult to OK, so nothing in the rows
            // is written back.
            _form.Close();
        }

        #endregion

        #region Designer

        /// <summary>
        /// Builds every control of the dialog on the given form and wires the Load, Validating,
        /// CheckedChanged and Click handlers of this class. It must run before the form loads,
        /// because OnFormLoadAsync collects the controls created here.
        /// </summary>
        public void Initialize(RoundingRulesForm form, IContainer container)
        {
            // _form is set first because the layout steps below and the OK and Cancel handlers all
            // act on it.
            _form = form;

            // All controls are created before any property is set, so the group boxes and the form
            // can add them as children below.
            ultraGroupBox1 = new UltraGroupBox();
            ultraGroupBox2 = new UltraGroupBox();
            lblFrom = new UltraLabel();
            lblTo = new UltraLabel();
            lblMultipleof = new UltraLabel();
            lblEndsIn = new UltraLabel();
            txtRangeFrom1 = new UltraNumericEditor();
            txtRangeTo1 = new UltraNumericEditor();
            txtRangeTo2 = new UltraNumericEditor();
            txtRangeFrom3 = new UltraNumericEditor();
            txtRangeTo3 = new UltraNumericEditor();
            txtRangeFrom4 = new UltraNumericEditor();
            txtRangeTo4 = new UltraNumericEditor();
            txtRangeFrom5 = new UltraNumericEditor();
            txtRangeTo5 = new UltraNumericEditor();
            txtMultiple1 = new UltraNumericEditor();
            txtEndPrice1 = new UltraNumericEditor();
            txtMultiple2 = new UltraNumericEditor();
            txtEndPrice2 = new UltraNumericEditor();
            txtMultiple3 = new UltraNumericEditor();
            txtEndPrice3 = new UltraNumericEditor();
            txtMultiple4 = new UltraNumericEditor();
            txtEndPrice4 = new UltraNumericEditor();
            txtMultiple5 = new UltraNumericEditor();
            txtEndPrice5 = new UltraNumericEditor();
            chkMultiple1 = new UltraCheckEditor();
            chkMultiple2 = new UltraCheckEditor();
            chkMultiple3 = new UltraCheckEditor();
            chkMultiple4 = new UltraCheckEditor();
            chkMultiple5 = new UltraCheckEditor();
            chkEndPrice1 = new UltraCheckEditor();
            chkEndPrice2 = new UltraCheckEditor();
            chkEndPrice3 = new UltraCheckEditor();
            chkEndPrice4 = new UltraCheckEditor();
            chkEndPrice5 = new UltraCheckEditor();
            btnOK = new UltraButton();
            btnCancel = new UltraButton();
            txtRangeFrom2 = new UltraNumericEditor();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox1)).BeginInit();
            // BeginInit on each ISupportInitialize control and SuspendLayout on the containers
            // batch the property changes below; the matching EndInit and ResumeLayout calls at the
            // end apply them together.
            this.ultraGroupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox2)).BeginInit();
            this.ultraGroupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtRangeFrom1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtRangeTo1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtRangeTo2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtRangeFrom3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtRangeTo3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtRangeFrom4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtRangeTo4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtRangeFrom5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtRangeTo5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtMultiple1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtEndPrice1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtMultiple2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtEndPrice2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtMultiple3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtEndPrice3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtMultiple4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtEndPrice4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtMultiple5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtEndPrice5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtRangeFrom2)).BeginInit();
            // Suspending the form's layout as well keeps it from re-laying out while its children
            // are added.
            this._form.SuspendLayout();
            // 
            // ultraGroupBox1
            // 
            this.ultraGroupBox1.Controls.Add(this.txtRangeTo5);
            // Group box 1 holds the From and To editors of all five rows together with their two
            // column labels.
            this.ultraGroupBox1.Controls.Add(this.txtRangeFrom5);
            this.ultraGroupBox1.Controls.Add(this.txtRangeTo4);
            this.ultraGroupBox1.Controls.Add(this.txtRangeFrom4);
            this.ultraGroupBox1.Controls.Add(this.txtRangeTo3);
            this.ultraGroupBox1.Controls.Add(this.txtRangeFrom3);
            this.ultraGroupBox1.Controls.Add(this.txtRangeTo2);
            this.ultraGroupBox1.Controls.Add(this.txtRangeFrom2);
            this.ultraGroupBox1.Controls.Add(this.txtRangeTo1);
            this.ultraGroupBox1.Controls.Add(this.txtRangeFrom1);
            this.ultraGroupBox1.Controls.Add(this.lblTo);
            this.ultraGroupBox1.Controls.Add(this.lblFrom);
            this.ultraGroupBox1.Location = new System.Drawing.Point(11, 5);
            this.ultraGroupBox1.Name = "ultraGroupBox1";
            this.ultraGroupBox1.Size = new System.Drawing.Size(245, 206);
            this.ultraGroupBox1.TabIndex = 0;
            // Captions here and below come from resource classes, so the layout does not depend on
            // the display language.
            this.ultraGroupBox1.Text = AppResource.FRM_PRICERND_TXT_001;
            // 
            // ultraGroupBox2
            // 
            this.ultraGroupBox2.Controls.Add(this.chkEndPrice5);
            // Group box 2 holds the rule checkboxes and value editors. It starts at x = 262, just
            // right of group box 1, which spans 11 + 245 = 256.
            this.ultraGroupBox2.Controls.Add(this.chkEndPrice4);
            this.ultraGroupBox2.Controls.Add(this.chkEndPrice3);
            this.ultraGroupBox2.Controls.Add(this.chkEndPrice2);
            this.ultraGroupBox2.Controls.Add(this.chkEndPrice1);
            this.ultraGroupBox2.Controls.Add(this.chkMultiple5);
            this.ultraGroupBox2.Controls.Add(this.chkMultiple4);
            this.ultraGroupBox2.Controls.Add(this.chkMultiple3);
            this.ultraGroupBox2.Controls.Add(this.chkMultiple2);
            this.ultraGroupBox2.Controls.Add(this.chkMultiple1);
            this.ultraGroupBox2.Controls.Add(this.txtEndPrice5);
            this.ultraGroupBox2.Controls.Add(this.txtMultiple5);
            this.ultraGroupBox2.Controls.Add(this.txtEndPrice4);
            this.ultraGroupBox2.Controls.Add(this.txtMultiple4);
            this.ultraGroupBox2.Controls.Add(this.txtEndPrice3);
            this.ultraGroupBox2.Controls.Add(this.txtMultiple3);
            this.ultraGroupBox2.Controls.Add(this.txtEndPrice2);
            this.ultraGroupBox2.Controls.Add(this.txtMultiple2);
            this.ultraGroupBox2.Controls.Add(this.txtEndPrice1);
            this.ultraGroupBox2.Controls.Add(this.txtMultiple1);
            this.ultraGroupBox2.Controls.Add(this.lblEndsIn);
            this.ultraGroupBox2.Controls.Add(this.lblMultipleof);
            this.ultraGroupBox2.Location = new System.Drawing.Point(262, 5);
            this.ultraGroupBox2.Name = "ultraGroupBox2";
            this.ultraGroupBox2.Size = new System.Drawing.Size(314, 206);
            this.ultraGroupBox2.TabIndex = 1;
            this.ultraGroupBox2.Text = CentralResource.LBL_ROUNDEDPRICEWILLBE;
            // 
            // lblFrom
            // 
            this.lblFrom.Location = new System.Drawing.Point(16, 24);
            // Column labels sit above the first row, which starts at y = 54.
            this.lblFrom.Name = "lblFrom";
            this.lblFrom.Size = new System.Drawing.Size(100, 23);
            this.lblFrom.TabIndex = 0;
            this.lblFrom.Text = AppResource.FRM_PRICERND_TXT_002;
            // 
            // lblTo
            // 
            this.lblTo.Location = new System.Drawing.Point(123, 25);
            this.lblTo.Name = "lblTo";
            this.lblTo.Size = new System.Drawing.Size(100, 23);
            this.lblTo.TabIndex = 1;
            this.lblTo.Text = AppResource.FRM_PRICERND_TXT_003;
            // 
            // lblMultipleof
            // 
            this.lblMultipleof.Location = new System.Drawing.Point(51, 25);
            // The "multiple of" and "ends in" labels are placed inside group box 2, so their x
            // positions are relative to that box.
            this.lblMultipleof.Name = "lblMultipleof";
            this.lblMultipleof.Size = new System.Drawing.Size(100, 25);
            this.lblMultipleof.TabIndex = 0;
            this.lblMultipleof.Text = AppResource.LBL_MAKE_PRICE_MULTIPLE;
            // 
            // lblEndsIn
            // 
            this.lblEndsIn.Location = new System.Drawing.Point(208, 24);
            this.lblEndsIn.Name = "lblEndsIn";
            this.lblEndsIn.Size = new System.Drawing.Size(100, 25);
            this.lblEndsIn.TabIndex = 1;
            this.lblEndsIn.Text = AppResource.LBL_THEN_END_PRICE_WITH;
            // 
            // txtRangeFrom1
            // 
            this.txtRangeFrom1.Location = new System.Drawing.Point(16, 54);
            // The first row's From editor is the only From editor not marked ReadOnly, because
            // RangeToChanged never derives it.
            this.txtRangeFrom1.Name = "txtRangeFrom1";
            this.txtRangeFrom1.PromptChar = ' ';
            this.txtRangeFrom1.Size = new System.Drawing.Size(100, 21);
            this.txtRangeFrom1.TabIndex = 0;
            this.txtRangeFrom1.NumericType = Infragistics.Win.UltraWinEditors.NumericType.Double;
            // 
            // txtRangeTo1
            // 
            this.txtRangeTo1.Location = new System.Drawing.Point(123, 54);
            this.txtRangeTo1.Name = "txtRangeTo1";
            this.txtRangeTo1.PromptChar = ' ';
            this.txtRangeTo1.Size = new System.Drawing.Size(100, 21);
            this.txtRangeTo1.TabIndex = 1;
            this.txtRangeTo1.NumericType = Infragistics.Win.UltraWinEditors.NumericType.Double;
            // Only the To editors get a Validating handler; From values are either typed in the
            // first row or derived.
            this.txtRangeTo1.Validating += new System.ComponentModel.CancelEventHandler(this.TxtRangeTo1Validating);
            // 
            // txtRangeTo2
            // 
            this.txtRangeTo2.Location = new System.Drawing.Point(123, 82);
            // Rows are spaced 28 pixels apart, at y = 54, 82, 110, 138 and 166, in both group
            // boxes.
            this.txtRangeTo2.Name = "txtRangeTo2";
            this.txtRangeTo2.PromptChar = ' ';
            this.txtRangeTo2.Size = new System.Drawing.Size(100, 21);
            this.txtRangeTo2.TabIndex = 7;
            this.txtRangeTo2.NumericType = Infragistics.Win.UltraWinEditors.NumericType.Double;
            this.txtRangeTo2.Validating += new System.ComponentModel.CancelEventHandler(this.TxtRangeTo2Validating);
            // 
            // txtRangeFrom3
            // 
            this.txtRangeFrom3.Location = new System.Drawing.Point(16, 110);
            this.txtRangeFrom3.Name = "txtRangeFrom3";
            this.txtRangeFrom3.PromptChar = ' ';
            // The From editors of rows 2 to 5 are read-only because RangeToChanged writes them
            // from the previous row's To.
            this.txtRangeFrom3.ReadOnly = true;
            this.txtRangeFrom3.Size = new System.Drawing.Size(100, 21);
            this.txtRangeFrom3.TabIndex = 12;
            this.txtRangeFrom3.NumericType = Infragistics.Win.UltraWinEditors.NumericType.Double;
            // 
            // txtRangeTo3
            // 
            this.txtRangeTo3.Location = new System.Drawing.Point(123, 110);
            this.txtRangeTo3.Name = "txtRangeTo3";
            this.txtRangeTo3.PromptChar = ' ';
            this.txtRangeTo3.Size = new System.Drawing.Size(100, 21);
            this.txtRangeTo3.TabIndex = 13;
            this.txtRangeTo3.NumericType = Infragistics.Win.UltraWinEditors.NumericType.Double;
            this.txtRangeTo3.Validating += new System.ComponentModel.CancelEventHandler(this.TxtRangeTo3Validating);
            // 
            // txtRangeFrom4
            // 
            this.txtRangeFrom4.Location = new System.Drawing.Point(16, 138);
            this.txtRangeFrom4.Name = "txtRangeFrom4";
            this.txtRangeFrom4.PromptChar = ' ';
            this.txtRangeFrom4.ReadOnly = true;
            this.txtRangeFrom4.Size = new System.Drawing.Size(100, 21);
            this.txtRangeFrom4.TabIndex = 18;
            this.txtRangeFrom4.NumericType = Infragistics.Win.UltraWinEditors.NumericType.Double;
            // 
            // txtRangeTo4
            // 
            this.txtRangeTo4.Location = new System.Drawing.Point(123, 138);
            this.txtRangeTo4.Name = "txtRangeTo4";
            this.txtRangeTo4.PromptChar = ' ';
            this.txtRangeTo4.Size = new System.Drawing.Size(100, 21);
            this.txtRangeTo4.TabIndex = 19;
            this.txtRangeTo4.NumericType = Infragistics.Win.UltraWinEditors.NumericType.Double;
            this.txtRangeTo4.Validating += new System.ComponentModel.CancelEventHandler(this.TxtRangeTo4Validating);
            // 
            // txtRangeFrom5
            // 
            this.txtRangeFrom5.Location = new System.Drawing.Point(16, 166);
            this.txtRangeFrom5.Name = "txtRangeFrom5";
            this.txtRangeFrom5.PromptChar = ' ';
            this.txtRangeFrom5.ReadOnly = true;
            this.txtRangeFrom5.Size = new System.Drawing.Size(100, 21);
            this.txtRangeFrom5.TabIndex = 24;
            this.txtRangeFrom5.NumericType = Infragistics.Win.UltraWinEditors.NumericType.Double;
            // 
            // txtRangeTo5
            // 
            this.txtRangeTo5.Location = new System.Drawing.Point(123, 166);
            this.txtRangeTo5.Name = "txtRangeTo5";
            this.txtRangeTo5.PromptChar = ' ';
            this.txtRangeTo5.Size = new System.Drawing.Size(100, 21);
            this.txtRangeTo5.TabIndex = 25;
            this.txtRangeTo5.NumericType = Infragistics.Win.UltraWinEditors.NumericType.Double;
            this.txtRangeTo5.Validating += new System.ComponentModel.CancelEventHandler(this.TxtRangeTo5Validating);
            // 
            // txtMultiple1
            // 
            this.txtMultiple1.Location = new System.Drawing.Point(51, 54);
            // The value editors sit at x = 51 and x = 208, just right of their checkboxes at x =
            // 21 and x = 172; a 100-pixel editor at 51 ends at 151, before the end-price checkbox.
            this.txtMultiple1.Name = "txtMultiple1";
            this.txtMultiple1.PromptChar = ' ';
            this.txtMultiple1.Size = new System.Drawing.Size(100, 21);
            this.txtMultiple1.TabIndex = 3;
            this.txtMultiple1.NumericType = Infragistics.Win.UltraWinEditors.NumericType.Double;
            // 
            // txtEndPrice1
            // 
            this.txtEndPrice1.Location = new System.Drawing.Point(208, 54);
            this.txtEndPrice1.Name = "txtEndPrice1";
            this.txtEndPrice1.PromptChar = ' ';
            this.txtEndPrice1.Size = new System.Drawing.Size(100, 21);
            this.txtEndPrice1.TabIndex = 5;
            this.txtEndPrice1.NumericType = Infragistics.Win.UltraWinEditors.NumericType.Double;
            // 
            // txtMultiple2
            // 
            this.txtMultiple2.Location = new System.Drawing.Point(51, 82);
            this.txtMultiple2.Name = "txtMultiple2";
            this.txtMultiple2.PromptChar = ' ';
            this.txtMultiple2.Size = new System.Drawing.Size(100, 21);
            this.txtMultiple2.TabIndex = 9;
            this.txtMultiple2.NumericType = Infragistics.Win.UltraWinEditors.NumericType.Double;
            // 
            // txtEndPrice2
            // 
            this.txtEndPrice2.Location = new System.Drawing.Point(208, 82);
            this.txtEndPrice2.Name = "txtEndPrice2";
            this.txtEndPrice2.PromptChar = ' ';
            this.txtEndPrice2.Size = new System.Drawing.Size(100, 21);
            this.txtEndPrice2.TabIndex = 11;
            this.txtEndPrice2.NumericType = Infragistics.Win.UltraWinEditors.NumericType.Double;
            // 
            // txtMultiple3
            // 
            this.txtMultiple3.Location = new System.Drawing.Point(51, 110);
            this.txtMultiple3.Name = "txtMultiple3";
            this.txtMultiple3.PromptChar = ' ';
            this.txtMultiple3.Size = new System.Drawing.Size(100, 21);
            this.txtMultiple3.TabIndex = 15;
            this.txtMultiple3.NumericType = Infragistics.Win.UltraWinEditors.NumericType.Double;
            // 
            // txtEndPrice3
            // 
            this.txtEndPrice3.Location = new System.Drawing.Point(208, 110);
            this.txtEndPrice3.Name = "txtEndPrice3";
            this.txtEndPrice3.PromptChar = ' ';
            this.txtEndPrice3.Size = new System.Drawing.Size(100, 21);
            this.txtEndPrice3.TabIndex = 17;
            this.txtEndPrice3.NumericType = Infragistics.Win.UltraWinEditors.NumericType.Double;
            // 
            // txtMultiple4
            // 
            this.txtMultiple4.Location = new System.Drawing.Point(51, 138);
            this.txtMultiple4.Name = "txtMultiple4";
            this.txtMultiple4.PromptChar = ' ';
            this.txtMultiple4.Size = new System.Drawing.Size(100, 21);
            this.txtMultiple4.TabIndex = 21;
            this.txtMultiple4.NumericType = Infragistics.Win.UltraWinEditors.NumericType.Double;
            // 
            // txtEndPrice4
            // 
            this.txtEndPrice4.Location = new System.Drawing.Point(208, 138);
            this.txtEndPrice4.Name = "txtEndPrice4";
            this.txtEndPrice4.PromptChar = ' ';
            this.txtEndPrice4.Size = new System.Drawing.Size(100, 21);
            this.txtEndPrice4.TabIndex = 23;
            this.txtEndPrice4.NumericType = Infragistics.Win.UltraWinEditors.NumericType.Double;
            // 
            // txtMultiple5
            // 
            this.txtMultiple5.Location = new System.Drawing.Point(51, 166);
            this.txtMultiple5.Name = "txtMultiple5";
            this.txtMultiple5.PromptChar = ' ';
            this.txtMultiple5.Size = new System.Drawing.Size(100, 21);
            this.txtMultiple5.TabIndex = 27;
            this.txtMultiple5.NumericType = Infragistics.Win.UltraWinEditors.NumericType.Double;
            // 
            // txtEndPrice5
            // 
            this.txtEndPrice5.Location = new System.Drawing.Point(208, 166);
            this.txtEndPrice5.Name = "txtEndPrice5";
            this.txtEndPrice5.PromptChar = ' ';
            this.txtEndPrice5.Size = new System.Drawing.Size(100, 21);
            this.txtEndPrice5.TabIndex = 29;
            this.txtEndPrice5.NumericType = Infragistics.Win.UltraWinEditors.NumericType.Double;
            // 
            // chkMultiple1
            // 
            this.chkMultiple1.AutoSize = true;
            // CheckedChanged toggles the editor in the same row. LoadPriceRounding also calls the
            // toggle methods directly, which covers rows whose checkbox never changes and so
            // raises no event.
            this.chkMultiple1.Location = new System.Drawing.Point(21, 54);
            this.chkMultiple1.Name = "chkMultiple1";
            this.chkMultiple1.Size = new System.Drawing.Size(15, 14);
            // Tab indexes step by 6 per row, as with these checkboxes at 2, 8, 14, 20 and 26,
            // following From, To, multiple checkbox, multiple value, ends-in checkbox, ends-in
            // value.
            this.chkMultiple1.TabIndex = 2;
            this.chkMultiple1.CheckedChanged += new System.EventHandler(this.ChkMultiple1CheckedChanged);
            // 
            // chkMultiple2
            // 
            this.chkMultiple2.AutoSize = true;
            this.chkMultiple2.Location = new System.Drawing.Point(21, 82);
            this.chkMultiple2.Name = "chkMultiple2";
            this.chkMultiple2.Size = new System.Drawing.Size(15, 14);
            this.chkMultiple2.TabIndex = 8;
            this.chkMultiple2.CheckedChanged += new System.EventHandler(this.ChkMultiple2CheckedChanged);
            // 
            // chkMultiple3
            // 
            this.chkMultiple3.AutoSize = true;
            this.chkMultiple3.Location = new System.Drawing.Point(21, 110);
            this.chkMultiple3.Name = "chkMultiple3";
            this.chkMultiple3.Size = new System.Drawing.Size(15, 14);
            this.chkMultiple3.TabIndex = 14;
            this.chkMultiple3.CheckedChanged += new System.EventHandler(this.ChkMultiple3CheckedChanged);
            // 
            // chkMultiple4
            // 
            this.chkMultiple4.AutoSize = true;
            this.chkMultiple4.Location = new System.Drawing.Point(21, 138);
            this.chkMultiple4.Name = "chkMultiple4";
            this.chkMultiple4.Size = new System.Drawing.Size(15, 14);
            this.chkMultiple4.TabIndex = 20;
            this.chkMultiple4.CheckedChanged += new System.EventHandler(this.ChkMultiple4CheckedChanged);
            // 
            // chkMultiple5
            // 
            this.chkMultiple5.AutoSize = true;
            this.chkMultiple5.Location = new System.Drawing.Point(21, 166);
            this.chkMultiple5.Name = "chkMultiple5";
            this.chkMultiple5.Size = new System.Drawing.Size(15, 14);
            this.chkMultiple5.TabIndex = 26;
            this.chkMultiple5.CheckedChanged += new System.EventHandler(this.ChkMultiple5CheckedChanged);
            // 
            // chkEndPrice1
            // 
            this.chkEndPrice1.AutoSize = true;
            // End-price checkboxes line up with the rows at the same y positions as their editors.
            this.chkEndPrice1.Location = new System.Drawing.Point(172, 54);
            this.chkEndPrice1.Name = "chkEndPrice1";
            this.chkEndPrice1.Size = new System.Drawing.Size(15, 14);
            this.chkEndPrice1.TabIndex = 3;
            this.chkEndPrice1.CheckedChanged += new System.EventHandler(this.ChkEndPrice1CheckedChanged);
            // 
            // chkEndPrice2
            // 
            this.chkEndPrice2.AutoSize = true;
            this.chkEndPrice2.Location = new System.Drawing.Point(172, 82);
            this.chkEndPrice2.Name = "chkEndPrice2";
            this.chkEndPrice2.Size = new System.Drawing.Size(15, 14);
            this.chkEndPrice2.TabIndex = 10;
            this.chkEndPrice2.CheckedChanged += new System.EventHandler(this.ChkEndPrice2CheckedChanged);
            // 
            // chkEndPrice3
            // 
            this.chkEndPrice3.AutoSize = true;
            this.chkEndPrice3.Location = new System.Drawing.Point(172, 110);
            this.chkEndPrice3.Name = "chkEndPrice3";
            this.chkEndPrice3.Size = new System.Drawing.Size(15, 14);
            this.chkEndPrice3.TabIndex = 16;
            this.chkEndPrice3.CheckedChanged += new System.EventHandler(this.ChkEndPrice3CheckedChanged);
            // 
            // chkEndPrice4
            // 
            this.chkEndPrice4.AutoSize = true;
            this.chkEndPrice4.Location = new System.Drawing.Point(172, 138);
            this.chkEndPrice4.Name = "chkEndPrice4";
            this.chkEndPrice4.Size = new System.Drawing.Size(15, 14);
            this.chkEndPrice4.TabIndex = 22;
            this.chkEndPrice4.CheckedChanged += new System.EventHandler(this.ChkEndPrice4CheckedChanged);
            // 
            // chkEndPrice5
            // 
            this.chkEndPrice5.AutoSize = true;
            this.chkEndPrice5.Location = new System.Drawing.Point(172, 166);
            this.chkEndPrice5.Name = "chkEndPrice5";
            this.chkEndPrice5.Size = new System.Drawing.Size(15, 14);
            this.chkEndPrice5.TabIndex = 28;
            this.chkEndPrice5.CheckedChanged += new System.EventHandler(this.ChkEndPrice5CheckedChanged);
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(413, 217);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 30;
            this.btnOK.Text = AppResource.BTN_OK;
            // OKClick is the only handler that saves; Cancel only closes.
            this.btnOK.Click += new System.EventHandler(this.OKClick);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(501, 217);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 31;
            this.btnCancel.Text = AppResource.BTN_CANCEL;
            this.btnCancel.Click += new System.EventHandler(this.CancelClick);
            // 
            // txtRangeFrom2
            // 
            this.txtRangeFrom2.Location = new System.Drawing.Point(16, 82);
            // This editor is created last in Initialize, but it is row 2's From, index 1 in
            // txtRangeFr, and it is read-only like the From editors below it.
            this.txtRangeFrom2.Name = "txtRangeFrom2";
            this.txtRangeFrom2.PromptChar = ' ';
            this.txtRangeFrom2.ReadOnly = true;
            this.txtRangeFrom2.Size = new System.Drawing.Size(100, 21);
            this.txtRangeFrom2.TabIndex = 6;
            this.txtRangeFrom2.NumericType = Infragistics.Win.UltraWinEditors.NumericType.Double;
            // 
            // _form
            // 
            this._form.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            // Font-based autoscaling with 6 by 13 base dimensions rescales the fixed pixel layout
            // when the system font differs.
            this._form.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this._form.ClientSize = new System.Drawing.Size(583, 248);
            this._form.Controls.Add(this.btnCancel);
            this._form.Controls.Add(this.btnOK);
            this._form.Controls.Add(this.ultraGroupBox2);
            this._form.Controls.Add(this.ultraGroupBox1);
            // With no maximize or minimize box and a fixed single border, the dialog stays at the
            // 583 by 248 client size the layout is drawn for.
            this._form.MaximizeBox = false;
            this._form.MinimizeBox = false;
            this._form.Name = "frmPriceRoundingRules";
            // Load fires when the form is first shown. That is when OnFormLoadAsync builds the
            // lists and first calls the controller set through SetContext.
            this._form.Load += new System.EventHandler(this.OnFormLoadAsync);
            this._form.StartPosition = FormStartPosition.CenterScreen;
            this._form.Text = CentralResource.LBL_PRICEROUNDINGRULES;
            // The window icon comes from the project's own Resources class, aliased at the top to
            // avoid a clash with other resource namespaces.
            this._form.Icon = Resources.Rounding_1_16;
            this._form.FormBorderStyle = FormBorderStyle.FixedSingle;
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox1)).EndInit();
            // EndInit, then ResumeLayout(false) and PerformLayout, apply the batched settings to
            // each group box once all children are in place.
            this.ultraGroupBox1.ResumeLayout(false);
            this.ultraGroupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox2)).EndInit();
            this.ultraGroupBox2.ResumeLayout(false);
            this.ultraGroupBox2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtRangeFrom1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtRangeTo1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtRangeTo2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtRangeFrom3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtRangeTo3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtRangeFrom4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtRangeTo4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtRangeFrom5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtRangeTo5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtMultiple1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtEndPrice1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtMultiple2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtEndPrice2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtMultiple3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtEndPrice3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtMultiple4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtEndPrice4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtMultiple5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtEndPrice5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtRangeFrom2)).EndInit();
            // ResumeLayout(false) on the form ends the batch begun by SuspendLayout, without
            // forcing an extra layout pass here.
            this._form.ResumeLayout(false);

        }


        #endregion

        #region Private Members

        /// <summary>
        /// Control fields created in Initialize. The numbered editors and checkboxes are also
        /// reached by row index through the lists declared near the top of the class.
        /// </summary>
        private UltraGroupBox ultraGroupBox1;
        private UltraGroupBox ultraGroupBox2;
        private UltraLabel lblTo;
        private UltraLabel lblFrom;
        private UltraLabel lblEndsIn;
        private UltraLabel lblMultipleof;
        private UltraNumericEditor txtRangeTo5;
        private UltraNumericEditor txtRangeFrom5;
        private UltraNumericEditor txtRangeTo4;
        private UltraNumericEditor txtRangeFrom4;
        private UltraNumericEditor txtRangeTo3;
        private UltraNumericEditor txtRangeFrom3;
        private UltraNumericEditor txtRangeTo2;
        private UltraNumericEditor txtRangeTo1;
        private UltraNumericEditor txtRangeFrom1;
        private UltraCheckEditor chkEndPrice5;
        private UltraCheckEditor chkEndPrice4;
        private UltraCheckEditor chkEndPrice3;
        private UltraCheckEditor chkEndPrice2;
        private UltraCheckEditor chkEndPrice1;
        private UltraCheckEditor chkMultiple5;
        private UltraCheckEditor chkMultiple4;
        private UltraCheckEditor chkMultiple3;
        private UltraCheckEditor chkMultiple2;
        private UltraCheckEditor chkMultiple1;
        private UltraNumericEditor txtEndPrice5;
        private UltraNumericEditor txtMultiple5;
        private UltraNumericEditor txtEndPrice4;
        private UltraNumericEditor txtMultiple4;
        private UltraNumericEditor txtEndPrice3;
        private UltraNumericEditor txtMultiple3;
        private UltraNumericEditor txtEndPrice2;
        private UltraNumericEditor txtMultiple2;
        private UltraNumericEditor txtEndPrice1;
        private UltraNumericEditor txtMultiple1;
        private UltraButton btnOK;
        private UltraButton btnCancel;
        private UltraNumericEditor txtRangeFrom2;

        #endregion




    }
}
