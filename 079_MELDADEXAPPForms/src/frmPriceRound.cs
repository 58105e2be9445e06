/*
 * A modal dialog that edits a price rounding rule set of up to five rows, each with a price range,
 * an optional "multiple of" value and an optional "end price with" value, plus one rounding method
 * for the whole set. The caller passes an rrPriceRounding to Init, which copies it into the
 * editors, shows the form, and on OK passes the same object to Read, which copies the edited
 * values back. While the dialog is open, value-change handlers keep the read-only "from" boxes
 * following the previous row's "to" value, and the check boxes switch their paired editors between
 * editable and read-only. Index accessor methods map a 0-based row number to the designer's
 * numbered controls so that every loop can work row by row.
 */
#region Using Directives

using System;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinTabControl;
using Infragistics.Win.UltraWinTree;
using Infragistics.Win.Misc;
using MELDADEX.APP.BO;
using MELDADEX.APP.Common;
using MELDADEX.APP.Core;
using MELDADEX.APP.DB;
using MELDADEX.SR.Rules;
using MELDADEX.Entities.ExtendedProperties;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win;

#endregion

namespace MELDADEX.APP.Forms
{
    /// <summary>
    /// Only the first "from" editor is user-editable; the designer marks rows 2 to 5 ReadOnly, and
    /// their values come from RangeToChanged.
    /// </summary>
    public class frmPriceRound : System.Windows.Forms.Form
    {
        #region Private Constants

        /// <summary>
        /// Number of editor rows, so the Init, Read and Reset loops run for indexes 0 to 4, which
        /// is exactly the range the accessor methods accept without throwing.
        /// </summary>
        private const int MAX_RULES = 5;

        #endregion

        #region Design Generated Code

        private System.ComponentModel.IContainer components;
        private UltraButton cmdOK;
        private UltraButton cmdCancel;
        private GroupBox groupBox1;
        private UltraNumericEditor numRangeFr1;
        private Label lblRange;
        private Label lblRange1;
        private UltraNumericEditor numRangeFr3;
        private UltraNumericEditor numRangeFr2;
        private UltraNumericEditor numRangeFr5;
        private UltraNumericEditor numRangeFr4;
        private UltraNumericEditor numRangeTo1;
        private Label lblRange2;
        private UltraNumericEditor numRangeTo5;
        private UltraNumericEditor numRangeTo4;
        private UltraNumericEditor numRangeTo3;
        private UltraNumericEditor numRangeTo2;
        private Label lblRule1;
        private Label lblRule;
        private UltraNumericEditor numMultiple1;
        private UltraCheckEditor chkMultiple1;
        private UltraNumericEditor numMultiple5;
        private UltraNumericEditor numMultiple4;
        private UltraNumericEditor numMultiple3;
        private UltraNumericEditor numMultiple2;
        private UltraCheckEditor chkMultiple5;
        private UltraCheckEditor chkMultiple4;
        private UltraCheckEditor chkMultiple3;
        private UltraCheckEditor chkMultiple2;
        private UltraNumericEditor numEndPrice1;
        private UltraCheckEditor chkEndPrice1;
        private Label lblRule2;
        private UltraNumericEditor numEndPrice5;
        private UltraCheckEditor chkEndPrice5;
        private UltraNumericEditor numEndPrice4;
        private UltraCheckEditor chkEndPrice4;
        private UltraNumericEditor numEndPrice3;
        private UltraCheckEditor chkEndPrice3;
        private UltraNumericEditor numEndPrice2;
        private UltraCheckEditor chkEndPrice2;
        private UltraOptionSet optRoundTo;
        private UltraButton cmdReset;

        #endregion

        #region Constructor & Initialization

        public frmPriceRound()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Replaces the designer's default captions with resource text and gives all twenty numeric
        /// editors the same Enter handler from FormHelper.
        /// </summary>
        public frmPriceRound(IModuleContext context)
        {
            InitializeComponent();

            // set user text
            Text = ResAppText.Text("FRM_PRICERND");
            lblRange.Text = ResAppText.Text("FRM_PRICERND_TXT_001");
            lblRange1.Text = ResAppText.Text("FRM_PRICERND_TXT_002");
            lblRange2.Text = ResAppText.Text("FRM_PRICERND_TXT_003");
            lblRule.Text = ResAppText.Text("FRM_PRICERND_TXT_004");
            lblRule1.Text = ResAppText.Text("FRM_PRICERND_TXT_005");
            lblRule2.Text = ResAppText.Text("FRM_PRICERND_TXT_006");
            // The three option items are indexed in the order the designer added them, with
            // DataValues 0, 1 and 2.
            optRoundTo.Items[0].DisplayText = ResAppText.Text("FRM_PRICERND_OPT_001");
            optRoundTo.Items[1].DisplayText = ResAppText.Text("FRM_PRICERND_OPT_002");
            optRoundTo.Items[2].DisplayText = ResAppText.Text("FRM_PRICERND_OPT_003");

            cmdReset.Text = ResAppText.Text("CMD_RESET");
            cmdOK.Text = ResAppText.Text("CMD_OK");
            cmdCancel.Text = ResAppText.Text("CMD_CANCEL");

            // wire up "Enter" events on editors
            EventHandler del = new EventHandler(FormHelper.EnterNumberEditor);

            numRangeFr1.Enter += del;
            numRangeFr2.Enter += del;
            numRangeFr3.Enter += del;
            numRangeFr4.Enter += del;
            numRangeFr5.Enter += del;
            numRangeTo1.Enter += del;
            numRangeTo2.Enter += del;
            numRangeTo3.Enter += del;
            numRangeTo4.Enter += del;
            numRangeTo5.Enter += del;
            numMultiple1.Enter += del;
            numMultiple2.Enter += del;
            numMultiple3.Enter += del;
            numMultiple4.Enter += del;
            numMultiple5.Enter += del;
            numEndPrice1.Enter += del;
            numEndPrice2.Enter += del;
            numEndPrice3.Enter += del;
            numEndPrice4.Enter += del;
            numEndPrice5.Enter += del;
            
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Returns false for a null rule set without touching any control. Otherwise it returns
        /// true after loading every row, or reports the exception through Dialog.HandleError and
        /// returns false, possibly leaving some rows loaded and others not.
        /// </summary>
        public bool Init(rrPriceRounding rules)
        {
            if (rules == null)
            {
                return false;
            }

            // place focus on the cancel button to avoid first entry selecting everything
            ActiveControl = cmdCancel;

            bool return_value = false;

            try
            {
                // get a mask suitable for the editors
                string mask = FormHelper.GetDoubleMask(rules.DecimalPlaces, false);

                // display for greater than
                numRangeFr(0).Value = rules.RangeFrom;

                // display values
                for (int i = 0; i < MAX_RULES; i++)
                {
                    // set editor mask
                    numRangeFr(i).MaskInput = mask;
                    // All four numeric editors of every row get the same mask, built from the rule
                    // set's DecimalPlaces.
                    numRangeTo(i).MaskInput = mask;
                    numMultiple(i).MaskInput = mask;
                    numEndPrice(i).MaskInput = mask;

                    // get rule
                    rrPriceRoundingRule rule;
                    // Rows past rules.Count are loaded from a newly constructed rule, so values
                    // left in those editors from earlier use are overwritten; with Count 2, rows 2
                    // to 4 show the default rule.
                    if (i < rules.Count)
                    {
                        rule = rules[i];
                    }
                    else
                    {
                        // won't get populated
                        rule = new rrPriceRoundingRule();
                    }

                    // value
                    numRangeTo(i).Value = rule.RangeTo;
                    // The "from" editors after the first are not loaded here; they get their
                    // values only from RangeToChanged, which the numRangeTo ValueChanged handlers
                    // call.
                    numMultiple(i).Value = rule.MultipleOf;
                    numEndPrice(i).Value = rule.EndPriceWith;
                    // The check states also drive DoMultipleChanged and DoEndPriceChanged through
                    // the CheckedValueChanged handlers, which set each paired editor's ReadOnly.
                    chkMultiple(i).Checked = rule.DoMultiple;
                    chkEndPrice(i).Checked = rule.DoEndPrice;
                }

                // rounding method
                optRoundTo.Value = (int)rules.Method;

                return_value = true;
            }
            catch (Exception ex)
            {
                Dialog.HandleError(this, ex);
            }

            return return_value;
        }

        /// <summary>
        /// Writes back only the first min(MAX_RULES, rules.Count) rows and never adds rules, so
        /// with Count 3 the edits in rows 3 and 4 are dropped. On an exception it reports the error
        /// and returns false, and rules may then be partly updated.
        /// </summary>
        public bool Read(rrPriceRounding rules)
        {
            if (rules == null)
            {
                return false;
            }

            bool return_value = false;

            try
            {
                // Only the first "from" box is saved; the others are derived from the "to" values
                // and have no place in the rules.
                rules.RangeFrom = Convert.ToDecimal(numRangeFr(0).Value);

                for (int i = 0; i < MAX_RULES && i < rules.Count; i++)
                {
                    rrPriceRoundingRule rule = rules[i];

                    // The editors hold Double values, and Convert.ToDecimal turns them into the
                    // rule's decimal fields.
                    rule.RangeTo = Convert.ToDecimal(numRangeTo(i).Value);
                    rule.MultipleOf = Convert.ToDecimal(numMultiple(i).Value);
                    rule.EndPriceWith = Convert.ToDecimal(numEndPrice(i).Value);
                    // Values from unchecked rows are still saved; the check box only records
                    // whether the value applies.
                    rule.DoMultiple = chkMultiple(i).Checked;
                    rule.DoEndPrice = chkEndPrice(i).Checked;
                }

                // Init casts the enum to int for the option set, and this casts back, so the
                // enum's numeric values must match the item DataValues 0, 1 and 2.
                rules.Method = (rrPriceRoundingMethod)Convert.ToInt32(optRoundTo.Value);

                return_value = true;
            }
            catch (Exception ex)
            {
                Dialog.HandleError(this, ex);
            }

            return return_value;
        }
        #endregion

        #region Event Handlers
        /// <summary>
        /// Clears the editors only; the rule set is not changed until Read runs on OK.
        /// </summary>
        private void cmdReset_Click(object sender, System.EventArgs e)
        {
            try
            {
                // Row 0's "from" must be cleared here, because RangeToChanged never writes index
                // 0's "from" box.
                numRangeFr(0).Value = 0;
                for (int i = 0; i < MAX_RULES; i++)
                {

                    // value
                    numRangeTo(i).Value = 0;
                    numMultiple(i).Value = 0;
                    numEndPrice(i).Value = 0;
                    chkMultiple(i).Checked = false;
                    chkEndPrice(i).Checked = false;
                }

                optRoundTo.Value = 0;


            }
            catch (Exception ex)
            {
                Dialog.HandleError(this, ex);
            }
        }
        /// <summary>
        /// Each accessor turns a 0-based row index into the control numbered one higher, so index 0
        /// gives numRangeFr1, and throws IndexOutOfRangeException for any index outside 0 to 4.
        /// </summary>
        private UltraNumericEditor numRangeFr(int index)
        {
            switch (index)
            {
                case 0: return numRangeFr1;
                case 1: return numRangeFr2;
                case 2: return numRangeFr3;
                case 3: return numRangeFr4;
                case 4: return numRangeFr5;
                default: throw (new IndexOutOfRangeException());
            }
        }

        private UltraNumericEditor numRangeTo(int index)
        {
            switch (index)
            {
                case 0: return numRangeTo1;
                case 1: return numRangeTo2;
                case 2: return numRangeTo3;
                case 3: return numRangeTo4;
                case 4: return numRangeTo5;
                default: throw (new IndexOutOfRangeException());
            }
        }

        private UltraNumericEditor numMultiple(int index)
        {
            switch (index)
            {
                case 0: return numMultiple1;
                case 1: return numMultiple2;
                case 2: return numMultiple3;
                case 3: return numMultiple4;
                case 4: return numMultiple5;
                default: throw (new IndexOutOfRangeException());
            }
        }

        private UltraNumericEditor numEndPrice(int index)
        {
            switch (index)
            {
                case 0: return numEndPrice1;
                case 1: return numEndPrice2;
                case 2: return numEndPrice3;
                case 3: return numEndPrice4;
                case 4: return numEndPrice5;
                default: throw (new IndexOutOfRangeException());
            }
        }

        /// <summary>
        /// Same mapping for the check editors that enable the "multiple of" editors.
        /// </summary>
        private UltraCheckEditor chkMultiple(int index)
        {
            switch (index)
            {
                case 0: return chkMultiple1;
                case 1: return chkMultiple2;
                case 2: return chkMultiple3;
                case 3: return chkMultiple4;
                case 4: return chkMultiple5;
                default: throw (new IndexOutOfRangeException());
            }
        }

        private UltraCheckEditor chkEndPrice(int index)
        {
            switch (index)
            {
                case 0: return chkEndPrice1;
                case 1: return chkEndPrice2;
                case 2: return chkEndPrice3;
                case 3: return chkEndPrice4;
                case 4: return chkEndPrice5;
                default: throw (new IndexOutOfRangeException());
            }
        }

        #endregion

        #region Disposer

        /// <summary>
        /// The designer container is disposed only on an explicit Dispose call, not from a
        /// finalizer.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if (disposing && components != null) 
            {
                components.Dispose();
            }

          
            base.Dispose(disposing);
        }

        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            Infragistics.Win.ValueListItem valueListItem1 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem2 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem3 = new Infragistics.Win.ValueListItem();
            this.cmdOK = new Infragistics.Win.Misc.UltraButton();
            this.cmdCancel = new Infragistics.Win.Misc.UltraButton();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.optRoundTo = new Infragistics.Win.UltraWinEditors.UltraOptionSet();
            this.numEndPrice5 = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            this.chkEndPrice5 = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.numEndPrice4 = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            this.chkEndPrice4 = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.numEndPrice3 = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            this.chkEndPrice3 = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.numEndPrice2 = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            this.chkEndPrice2 = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.numEndPrice1 = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            this.chkEndPrice1 = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.lblRule2 = new System.Windows.Forms.Label();
            this.numMultiple5 = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            this.numMultiple4 = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            this.numMultiple3 = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            this.numMultiple2 = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            this.chkMultiple5 = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.chkMultiple4 = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.chkMultiple3 = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.chkMultiple2 = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.numMultiple1 = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            this.chkMultiple1 = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.lblRule1 = new System.Windows.Forms.Label();
            this.lblRule = new System.Windows.Forms.Label();
            this.numRangeTo5 = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            this.numRangeTo4 = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            this.numRangeTo3 = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            this.numRangeTo2 = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            this.numRangeTo1 = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            this.lblRange2 = new System.Windows.Forms.Label();
            this.numRangeFr5 = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            this.numRangeFr4 = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            this.numRangeFr3 = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            this.numRangeFr2 = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            this.lblRange1 = new System.Windows.Forms.Label();
            this.lblRange = new System.Windows.Forms.Label();
            this.numRangeFr1 = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            this.cmdReset = new Infragistics.Win.Misc.UltraButton();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.optRoundTo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numEndPrice5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numEndPrice4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numEndPrice3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numEndPrice2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numEndPrice1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numMultiple5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numMultiple4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numMultiple3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numMultiple2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numMultiple1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numRangeTo5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numRangeTo4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numRangeTo3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numRangeTo2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numRangeTo1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numRangeFr5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numRangeFr4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numRangeFr3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numRangeFr2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numRangeFr1)).BeginInit();
            this.SuspendLayout();
            // 
            // cmdOK
            // 
            this.cmdOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.cmdOK.Location = new System.Drawing.Point(362, 225);
            this.cmdOK.Name = "cmdOK";
            this.cmdOK.Size = new System.Drawing.Size(75, 23);
            this.cmdOK.TabIndex = 1;
            this.cmdOK.Text = "OK";
            // 
            // cmdCancel
            // 
            this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cmdCancel.Location = new System.Drawing.Point(443, 225);
            this.cmdCancel.Name = "cmdCancel";
            this.cmdCancel.Size = new System.Drawing.Size(75, 23);
            this.cmdCancel.TabIndex = 0;
            this.cmdCancel.Text = "Cancel";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.optRoundTo);
            this.groupBox1.Controls.Add(this.numEndPrice5);
            this.groupBox1.Controls.Add(this.chkEndPrice5);
            this.groupBox1.Controls.Add(this.numEndPrice4);
            this.groupBox1.Controls.Add(this.chkEndPrice4);
            this.groupBox1.Controls.Add(this.numEndPrice3);
            this.groupBox1.Controls.Add(this.chkEndPrice3);
            this.groupBox1.Controls.Add(this.numEndPrice2);
            this.groupBox1.Controls.Add(this.chkEndPrice2);
            this.groupBox1.Controls.Add(this.numEndPrice1);
            this.groupBox1.Controls.Add(this.chkEndPrice1);
            this.groupBox1.Controls.Add(this.lblRule2);
            this.groupBox1.Controls.Add(this.numMultiple5);
            this.groupBox1.Controls.Add(this.numMultiple4);
            this.groupBox1.Controls.Add(this.numMultiple3);
            this.groupBox1.Controls.Add(this.numMultiple2);
            this.groupBox1.Controls.Add(this.chkMultiple5);
            this.groupBox1.Controls.Add(this.chkMultiple4);
            this.groupBox1.Controls.Add(this.chkMultiple3);
            this.groupBox1.Controls.Add(this.chkMultiple2);
            this.groupBox1.Controls.Add(this.numMultiple1);
            this.groupBox1.Controls.Add(this.chkMultiple1);
            this.groupBox1.Controls.Add(this.lblRule1);
            this.groupBox1.Controls.Add(this.lblRule);
            this.groupBox1.Controls.Add(this.numRangeTo5);
            this.groupBox1.Controls.Add(this.numRangeTo4);
            this.groupBox1.Controls.Add(this.numRangeTo3);
            this.groupBox1.Controls.Add(this.numRangeTo2);
            this.groupBox1.Controls.Add(this.numRangeTo1);
            this.groupBox1.Controls.Add(this.lblRange2);
            this.groupBox1.Controls.Add(this.numRangeFr5);
            this.groupBox1.Controls.Add(this.numRangeFr4);
            this.groupBox1.Controls.Add(this.numRangeFr3);
            this.groupBox1.Controls.Add(this.numRangeFr2);
            this.groupBox1.Controls.Add(this.lblRange1);
            this.groupBox1.Controls.Add(this.lblRange);
            this.groupBox1.Controls.Add(this.numRangeFr1);
            this.groupBox1.Location = new System.Drawing.Point(6, 2);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(512, 217);
            this.groupBox1.TabIndex = 3;
            this.groupBox1.TabStop = false;
            // 
            // optRoundTo
            // 
            this.optRoundTo.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
            this.optRoundTo.CheckedIndex = 0;
            this.optRoundTo.ItemOrigin = new System.Drawing.Point(25, 0);
            valueListItem1.DataValue = 0;
            valueListItem1.DisplayText = "Round to nearest";
            valueListItem2.DataValue = 1;
            valueListItem2.DisplayText = "Round Up";
            valueListItem3.DataValue = 2;
            valueListItem3.DisplayText = "Round Down";
            this.optRoundTo.Items.Add(valueListItem1);
            this.optRoundTo.Items.Add(valueListItem2);
            this.optRoundTo.Items.Add(valueListItem3);
            this.optRoundTo.Location = new System.Drawing.Point(9, 194);
            this.optRoundTo.MinColumnWidth = 150;
            this.optRoundTo.Name = "optRoundTo";
            this.optRoundTo.Size = new System.Drawing.Size(493, 16);
            this.optRoundTo.TabIndex = 36;
            this.optRoundTo.Text = "Round to nearest";
            // 
            // numEndPrice5
            // 
            this.numEndPrice5.Location = new System.Drawing.Point(405, 163);
            this.numEndPrice5.MaskDisplayMode = Infragistics.Win.UltraWinMaskedEdit.MaskMode.IncludeLiterals;
            this.numEndPrice5.MinValue = 0;
            this.numEndPrice5.Name = "numEndPrice5";
            this.numEndPrice5.NumericType = Infragistics.Win.UltraWinEditors.NumericType.Double;
            this.numEndPrice5.Size = new System.Drawing.Size(97, 21);
            this.numEndPrice5.TabIndex = 35;
            // 
            // chkEndPrice5
            // 
            this.chkEndPrice5.Location = new System.Drawing.Point(383, 164);
            this.chkEndPrice5.Name = "chkEndPrice5";
            this.chkEndPrice5.Size = new System.Drawing.Size(16, 20);
            this.chkEndPrice5.TabIndex = 34;
            this.chkEndPrice5.CheckedValueChanged += new System.EventHandler(this.chkEndPrice5_CheckedValueChanged);
            // 
            // numEndPrice4
            // 
            this.numEndPrice4.Location = new System.Drawing.Point(405, 136);
            this.numEndPrice4.MaskDisplayMode = Infragistics.Win.UltraWinMaskedEdit.MaskMode.IncludeLiterals;
            this.numEndPrice4.MinValue = 0;
            this.numEndPrice4.Name = "numEndPrice4";
            this.numEndPrice4.NumericType = Infragistics.Win.UltraWinEditors.NumericType.Double;
            this.numEndPrice4.Size = new System.Drawing.Size(97, 21);
            this.numEndPrice4.TabIndex = 29;
            // 
            // chkEndPrice4
            // 
            this.chkEndPrice4.Location = new System.Drawing.Point(383, 137);
            this.chkEndPrice4.Name = "chkEndPrice4";
            this.chkEndPrice4.Size = new System.Drawing.Size(16, 20);
            this.chkEndPrice4.TabIndex = 28;
            this.chkEndPrice4.CheckedValueChanged += new System.EventHandler(this.chkEndPrice4_CheckedValueChanged);
            // 
            // numEndPrice3
            // 
            this.numEndPrice3.Location = new System.Drawing.Point(405, 108);
            this.numEndPrice3.MaskDisplayMode = Infragistics.Win.UltraWinMaskedEdit.MaskMode.IncludeLiterals;
            this.numEndPrice3.MinValue = 0;
            this.numEndPrice3.Name = "numEndPrice3";
            this.numEndPrice3.NumericType = Infragistics.Win.UltraWinEditors.NumericType.Double;
            this.numEndPrice3.Size = new System.Drawing.Size(97, 21);
            this.numEndPrice3.TabIndex = 23;
            // 
            // chkEndPrice3
            // 
            this.chkEndPrice3.Location = new System.Drawing.Point(383, 109);
            this.chkEndPrice3.Name = "chkEndPrice3";
            this.chkEndPrice3.Size = new System.Drawing.Size(16, 20);
            this.chkEndPrice3.TabIndex = 22;
            this.chkEndPrice3.CheckedValueChanged += new System.EventHandler(this.chkEndPrice3_CheckedValueChanged);
            // 
            // numEndPrice2
            // 
            this.numEndPrice2.Location = new System.Drawing.Point(405, 82);
            this.numEndPrice2.MaskDisplayMode = Infragistics.Win.UltraWinMaskedEdit.MaskMode.IncludeLiterals;
            this.numEndPrice2.MinValue = 0;
            this.numEndPrice2.Name = "numEndPrice2";
            this.numEndPrice2.NumericType = Infragistics.Win.UltraWinEditors.NumericType.Double;
            this.numEndPrice2.Size = new System.Drawing.Size(97, 21);
            this.numEndPrice2.TabIndex = 17;
            // 
            // chkEndPrice2
            // 
            this.chkEndPrice2.Location = new System.Drawing.Point(383, 83);
            this.chkEndPrice2.Name = "chkEndPrice2";
            this.chkEndPrice2.Size = new System.Drawing.Size(16, 20);
            this.chkEndPrice2.TabIndex = 16;
            this.chkEndPrice2.CheckedValueChanged += new System.EventHandler(this.chkEndPrice2_CheckedValueChanged);
            // 
            // numEndPrice1
            // 
            this.numEndPrice1.Location = new System.Drawing.Point(405, 53);
            this.numEndPrice1.MaskDisplayMode = Infragistics.Win.UltraWinMaskedEdit.MaskMode.IncludeLiterals;
            this.numEndPrice1.MinValue = 0;
            this.numEndPrice1.Name = "numEndPrice1";
            this.numEndPrice1.NumericType = Infragistics.Win.UltraWinEditors.NumericType.Double;
            this.numEndPrice1.Size = new System.Drawing.Size(97, 21);
            this.numEndPrice1.TabIndex = 11;
            // 
            // chkEndPrice1
            // 
            this.chkEndPrice1.Location = new System.Drawing.Point(383, 54);
            this.chkEndPrice1.Name = "chkEndPrice1";
            this.chkEndPrice1.Size = new System.Drawing.Size(16, 20);
            this.chkEndPrice1.TabIndex = 10;
            this.chkEndPrice1.CheckedValueChanged += new System.EventHandler(this.chkEndPrice1_CheckedValueChanged);
            // 
            // lblRule2
            // 
            this.lblRule2.AutoSize = true;
            this.lblRule2.BackColor = System.Drawing.Color.Transparent;
            this.lblRule2.Location = new System.Drawing.Point(380, 38);
            this.lblRule2.MaximumSize = new System.Drawing.Size(150, 0);
            this.lblRule2.MinimumSize = new System.Drawing.Size(100, 0);
            this.lblRule2.Name = "lblRule2";
            this.lblRule2.Size = new System.Drawing.Size(104, 13);
            this.lblRule2.TabIndex = 5;
            this.lblRule2.Text = "Then end price with:";
            // 
            // numMultiple5
            // 
            this.numMultiple5.Location = new System.Drawing.Point(258, 162);
            this.numMultiple5.MaskDisplayMode = Infragistics.Win.UltraWinMaskedEdit.MaskMode.IncludeLiterals;
            this.numMultiple5.MinValue = 0;
            this.numMultiple5.Name = "numMultiple5";
            this.numMultiple5.NumericType = Infragistics.Win.UltraWinEditors.NumericType.Double;
            this.numMultiple5.Size = new System.Drawing.Size(97, 21);
            this.numMultiple5.TabIndex = 33;
            // 
            // numMultiple4
            // 
            this.numMultiple4.Location = new System.Drawing.Point(258, 135);
            this.numMultiple4.MaskDisplayMode = Infragistics.Win.UltraWinMaskedEdit.MaskMode.IncludeLiterals;
            this.numMultiple4.MinValue = 0;
            this.numMultiple4.Name = "numMultiple4";
            this.numMultiple4.NumericType = Infragistics.Win.UltraWinEditors.NumericType.Double;
            this.numMultiple4.Size = new System.Drawing.Size(97, 21);
            this.numMultiple4.TabIndex = 27;
            // 
            // numMultiple3
            // 
            this.numMultiple3.Location = new System.Drawing.Point(258, 108);
            this.numMultiple3.MaskDisplayMode = Infragistics.Win.UltraWinMaskedEdit.MaskMode.IncludeLiterals;
            this.numMultiple3.MinValue = 0;
            this.numMultiple3.Name = "numMultiple3";
            this.numMultiple3.NumericType = Infragistics.Win.UltraWinEditors.NumericType.Double;
            this.numMultiple3.Size = new System.Drawing.Size(97, 21);
            this.numMultiple3.TabIndex = 21;
            // 
            // numMultiple2
            // 
            this.numMultiple2.Location = new System.Drawing.Point(258, 81);
            this.numMultiple2.MaskDisplayMode = Infragistics.Win.UltraWinMaskedEdit.MaskMode.IncludeLiterals;
            this.numMultiple2.MinValue = 0;
            this.numMultiple2.Name = "numMultiple2";
            this.numMultiple2.NumericType = Infragistics.Win.UltraWinEditors.NumericType.Double;
            this.numMultiple2.Size = new System.Drawing.Size(97, 21);
            this.numMultiple2.TabIndex = 15;
            // 
            // chkMultiple5
            // 
            this.chkMultiple5.Location = new System.Drawing.Point(236, 163);
            this.chkMultiple5.Name = "chkMultiple5";
            this.chkMultiple5.Size = new System.Drawing.Size(16, 20);
            this.chkMultiple5.TabIndex = 32;
            this.chkMultiple5.CheckedValueChanged += new System.EventHandler(this.chkMultiple5_CheckedChanged);
            // 
            // chkMultiple4
            // 
            this.chkMultiple4.Location = new System.Drawing.Point(236, 136);
            this.chkMultiple4.Name = "chkMultiple4";
            this.chkMultiple4.Size = new System.Drawing.Size(16, 20);
            this.chkMultiple4.TabIndex = 26;
            this.chkMultiple4.CheckedValueChanged += new System.EventHandler(this.chkMultiple4_CheckedChanged);
            // 
            // chkMultiple3
            // 
            this.chkMultiple3.Location = new System.Drawing.Point(236, 109);
            this.chkMultiple3.Name = "chkMultiple3";
            this.chkMultiple3.Size = new System.Drawing.Size(16, 20);
            this.chkMultiple3.TabIndex = 20;
            this.chkMultiple3.CheckedValueChanged += new System.EventHandler(this.chkMultiple3_CheckedChanged);
            // 
            // chkMultiple2
            // 
            this.chkMultiple2.Location = new System.Drawing.Point(236, 82);
            this.chkMultiple2.Name = "chkMultiple2";
            this.chkMultiple2.Size = new System.Drawing.Size(16, 20);
            this.chkMultiple2.TabIndex = 14;
            this.chkMultiple2.CheckedValueChanged += new System.EventHandler(this.chkMultiple2_CheckedChanged);
            // 
            // numMultiple1
            // 
            this.numMultiple1.Location = new System.Drawing.Point(258, 53);
            this.numMultiple1.MaskDisplayMode = Infragistics.Win.UltraWinMaskedEdit.MaskMode.IncludeLiterals;
            this.numMultiple1.MinValue = 0;
            this.numMultiple1.Name = "numMultiple1";
            this.numMultiple1.NumericType = Infragistics.Win.UltraWinEditors.NumericType.Double;
            this.numMultiple1.Size = new System.Drawing.Size(97, 21);
            this.numMultiple1.TabIndex = 9;
            // 
            // chkMultiple1
            // 
            this.chkMultiple1.Location = new System.Drawing.Point(236, 54);
            this.chkMultiple1.Name = "chkMultiple1";
            this.chkMultiple1.Size = new System.Drawing.Size(16, 20);
            this.chkMultiple1.TabIndex = 8;
            this.chkMultiple1.CheckedValueChanged += new System.EventHandler(this.chkMultiple1_CheckedChanged);
            // 
            // lblRule1
            // 
            this.lblRule1.AutoSize = true;
            this.lblRule1.BackColor = System.Drawing.Color.Transparent;
            this.lblRule1.Location = new System.Drawing.Point(233, 38);
            this.lblRule1.MaximumSize = new System.Drawing.Size(150, 0);
            this.lblRule1.MinimumSize = new System.Drawing.Size(100, 0);
            this.lblRule1.Name = "lblRule1";
            this.lblRule1.Size = new System.Drawing.Size(122, 13);
            this.lblRule1.TabIndex = 4;
            this.lblRule1.Text = "Make price a multiple of:";
            // 
            // lblRule
            // 
            this.lblRule.AutoSize = true;
            this.lblRule.BackColor = System.Drawing.Color.Transparent;
            this.lblRule.Location = new System.Drawing.Point(233, 16);
            this.lblRule.MaximumSize = new System.Drawing.Size(100, 0);
            this.lblRule.MinimumSize = new System.Drawing.Size(100, 0);
            this.lblRule.Name = "lblRule";
            this.lblRule.Size = new System.Drawing.Size(100, 13);
            this.lblRule.TabIndex = 1;
            this.lblRule.Text = "Rounding Rules";
            // 
            // numRangeTo5
            // 
            this.numRangeTo5.Location = new System.Drawing.Point(112, 162);
            this.numRangeTo5.MaskDisplayMode = Infragistics.Win.UltraWinMaskedEdit.MaskMode.IncludeLiterals;
            this.numRangeTo5.MinValue = 0;
            this.numRangeTo5.Name = "numRangeTo5";
            this.numRangeTo5.NumericType = Infragistics.Win.UltraWinEditors.NumericType.Double;
            this.numRangeTo5.Size = new System.Drawing.Size(97, 21);
            this.numRangeTo5.TabIndex = 31;
            this.numRangeTo5.ValueChanged += new System.EventHandler(this.numRangeTo5_ValueChanged);
            // 
            // numRangeTo4
            // 
            this.numRangeTo4.Location = new System.Drawing.Point(112, 135);
            this.numRangeTo4.MaskDisplayMode = Infragistics.Win.UltraWinMaskedEdit.MaskMode.IncludeLiterals;
            this.numRangeTo4.MinValue = 0;
            this.numRangeTo4.Name = "numRangeTo4";
            this.numRangeTo4.NumericType = Infragistics.Win.UltraWinEditors.NumericType.Double;
            this.numRangeTo4.Size = new System.Drawing.Size(97, 21);
            this.numRangeTo4.TabIndex = 25;
            this.numRangeTo4.ValueChanged += new System.EventHandler(this.numRangeTo4_ValueChanged);
            // 
            // numRangeTo3
            // 
            this.numRangeTo3.Location = new System.Drawing.Point(112, 108);
            this.numRangeTo3.MaskDisplayMode = Infragistics.Win.UltraWinMaskedEdit.MaskMode.IncludeLiterals;
            this.numRangeTo3.MinValue = 0;
            this.numRangeTo3.Name = "numRangeTo3";
            this.numRangeTo3.NumericType = Infragistics.Win.UltraWinEditors.NumericType.Double;
            this.numRangeTo3.Size = new System.Drawing.Size(97, 21);
            this.numRangeTo3.TabIndex = 19;
            this.numRangeTo3.ValueChanged += new System.EventHandler(this.numRangeTo3_ValueChanged);
            // 
            // numRangeTo2
            // 
            this.numRangeTo2.Location = new System.Drawing.Point(112, 81);
            this.numRangeTo2.MaskDisplayMode = Infragistics.Win.UltraWinMaskedEdit.MaskMode.IncludeLiterals;
            this.numRangeTo2.MinValue = 0;
            this.numRangeTo2.Name = "numRangeTo2";
            this.numRangeTo2.NumericType = Infragistics.Win.UltraWinEditors.NumericType.Double;
            this.numRangeTo2.Size = new System.Drawing.Size(97, 21);
            this.numRangeTo2.TabIndex = 13;
            this.numRangeTo2.ValueChanged += new System.EventHandler(this.numRangeTo2_ValueChanged);
            // 
            // numRangeTo1
            // 
            this.numRangeTo1.Location = new System.Drawing.Point(112, 53);
            this.numRangeTo1.MaskDisplayMode = Infragistics.Win.UltraWinMaskedEdit.MaskMode.IncludeLiterals;
            this.numRangeTo1.MinValue = 0;
            this.numRangeTo1.Name = "numRangeTo1";
            this.numRangeTo1.NumericType = Infragistics.Win.UltraWinEditors.NumericType.Double;
            this.numRangeTo1.Size = new System.Drawing.Size(97, 21);
            this.numRangeTo1.TabIndex = 7;
            this.numRangeTo1.ValueChanged += new System.EventHandler(this.numRangeTo1_ValueChanged);
            // 
            // lblRange2
            // 
            this.lblRange2.AutoSize = true;
            this.lblRange2.BackColor = System.Drawing.Color.Transparent;
            this.lblRange2.Location = new System.Drawing.Point(109, 38);
            this.lblRange2.MaximumSize = new System.Drawing.Size(100, 0);
            this.lblRange2.MinimumSize = new System.Drawing.Size(100, 0);
            this.lblRange2.Name = "lblRange2";
            this.lblRange2.Size = new System.Drawing.Size(100, 13);
            this.lblRange2.TabIndex = 3;
            this.lblRange2.Text = "To:";
            // 
            // numRangeFr5
            // 
            this.numRangeFr5.Location = new System.Drawing.Point(9, 162);
            this.numRangeFr5.MaskDisplayMode = Infragistics.Win.UltraWinMaskedEdit.MaskMode.IncludeLiterals;
            this.numRangeFr5.MinValue = 0;
            this.numRangeFr5.Name = "numRangeFr5";
            this.numRangeFr5.NumericType = Infragistics.Win.UltraWinEditors.NumericType.Double;
            this.numRangeFr5.ReadOnly = true;
            this.numRangeFr5.Size = new System.Drawing.Size(97, 21);
            this.numRangeFr5.TabIndex = 30;
            // 
            // numRangeFr4
            // 
            this.numRangeFr4.Location = new System.Drawing.Point(9, 135);
            this.numRangeFr4.MaskDisplayMode = Infragistics.Win.UltraWinMaskedEdit.MaskMode.IncludeLiterals;
            this.numRangeFr4.MinValue = 0;
            this.numRangeFr4.Name = "numRangeFr4";
            this.numRangeFr4.NumericType = Infragistics.Win.UltraWinEditors.NumericType.Double;
            this.numRangeFr4.ReadOnly = true;
            this.numRangeFr4.Size = new System.Drawing.Size(97, 21);
            this.numRangeFr4.TabIndex = 24;
            // 
            // numRangeFr3
            // 
            this.numRangeFr3.Location = new System.Drawing.Point(9, 108);
            this.numRangeFr3.MaskDisplayMode = Infragistics.Win.UltraWinMaskedEdit.MaskMode.IncludeLiterals;
            this.numRangeFr3.MinValue = 0;
            this.numRangeFr3.Name = "numRangeFr3";
            this.numRangeFr3.NumericType = Infragistics.Win.UltraWinEditors.NumericType.Double;
            this.numRangeFr3.ReadOnly = true;
            this.numRangeFr3.Size = new System.Drawing.Size(97, 21);
            this.numRangeFr3.TabIndex = 18;
            // 
            // numRangeFr2
            // 
            this.numRangeFr2.Location = new System.Drawing.Point(9, 81);
            this.numRangeFr2.MaskDisplayMode = Infragistics.Win.UltraWinMaskedEdit.MaskMode.IncludeLiterals;
            this.numRangeFr2.MinValue = 0;
            this.numRangeFr2.Name = "numRangeFr2";
            this.numRangeFr2.NumericType = Infragistics.Win.UltraWinEditors.NumericType.Double;
            this.numRangeFr2.ReadOnly = true;
            this.numRangeFr2.Size = new System.Drawing.Size(97, 21);
            this.numRangeFr2.TabIndex = 12;
            // 
            // lblRange1
            // 
            this.lblRange1.AutoSize = true;
            this.lblRange1.BackColor = System.Drawing.Color.Transparent;
            this.lblRange1.Location = new System.Drawing.Point(6, 37);
            this.lblRange1.MaximumSize = new System.Drawing.Size(100, 0);
            this.lblRange1.MinimumSize = new System.Drawing.Size(100, 0);
            this.lblRange1.Name = "lblRange1";
            this.lblRange1.Size = new System.Drawing.Size(100, 13);
            this.lblRange1.TabIndex = 2;
            this.lblRange1.Text = "From:";
            // 
            // lblRange
            // 
            this.lblRange.AutoSize = true;
            this.lblRange.BackColor = System.Drawing.Color.Transparent;
            this.lblRange.Location = new System.Drawing.Point(6, 16);
            this.lblRange.MaximumSize = new System.Drawing.Size(100, 0);
            this.lblRange.MinimumSize = new System.Drawing.Size(100, 0);
            this.lblRange.Name = "lblRange";
            this.lblRange.Size = new System.Drawing.Size(100, 13);
            this.lblRange.TabIndex = 0;
            this.lblRange.Text = "Price Range";
            // 
            // numRangeFr1
            // 
            this.numRangeFr1.Location = new System.Drawing.Point(9, 53);
            this.numRangeFr1.MaskDisplayMode = Infragistics.Win.UltraWinMaskedEdit.MaskMode.IncludeLiterals;
            this.numRangeFr1.MinValue = 0;
            this.numRangeFr1.Name = "numRangeFr1";
            this.numRangeFr1.NumericType = Infragistics.Win.UltraWinEditors.NumericType.Double;
            this.numRangeFr1.Size = new System.Drawing.Size(97, 21);
            this.numRangeFr1.TabIndex = 6;
            // 
            // cmdReset
            // 
            this.cmdReset.Location = new System.Drawing.Point(281, 225);
            this.cmdReset.Name = "cmdReset";
            this.cmdReset.Size = new System.Drawing.Size(75, 23);
            this.cmdReset.TabIndex = 2;
            this.cmdReset.Text = "Reset";
            this.cmdReset.Click += new System.EventHandler(this.cmdReset_Click);
            // 
            // frmPriceRound
            // 
            this.AcceptButton = this.cmdOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(526, 253);
            this.Controls.Add(this.cmdReset);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.cmdOK);
            this.Controls.Add(this.cmdCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmPriceRound";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Price Rounding";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.optRoundTo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numEndPrice5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numEndPrice4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numEndPrice3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numEndPrice2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numEndPrice1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numMultiple5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numMultiple4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numMultiple3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numMultiple2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numMultiple1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numRangeTo5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numRangeTo4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numRangeTo3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numRangeTo2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numRangeTo1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numRangeFr5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numRangeFr4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numRangeFr3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numRangeFr2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numRangeFr1)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Each handler passes its row's 0-based index to the shared RangeToChanged logic.
        /// </summary>
        private void numRangeTo1_ValueChanged(object sender, System.EventArgs e)
        {
            RangeToChanged(0);
        }

        private void numRangeTo2_ValueChanged(object sender, System.EventArgs e)
        {
            RangeToChanged(1);
        }

        private void numRangeTo3_ValueChanged(object sender, System.EventArgs e)
        {
            RangeToChanged(2);
        }

        private void numRangeTo4_ValueChanged(object sender, System.EventArgs e)
        {
            RangeToChanged(3);
        }

        private void numRangeTo5_ValueChanged(object sender, System.EventArgs e)
        {
            RangeToChanged(4);
        }

        /// <summary>
        /// Keeps each read-only "from" box one cent above the previous row's "to". Example: row 0
        /// "to" is 5.00, and row 1 "to" is changed to 10.00. Row 1 "from" becomes 5.01, and if row
        /// 2 already has a nonzero "to", row 2 "from" becomes 10.01. The step is always 0.01,
        /// whatever DecimalPlaces the mask uses.
        /// </summary>
        private void RangeToChanged(int index)
        {
            decimal rangeTo = Convert.ToDecimal(numRangeTo(index).Value);

            // If this range to is non-zero...
            if (rangeTo != 0)
            {
                decimal prevRangeTo;

                // Row 0 has no previous row, and its "from" is typed by the user, so it is left
                // alone.
                if (index > 0)
                {
                    // See if this range isn't the first range
                    // set the "range from" value of this range to the previous "range to" value

                    prevRangeTo = Convert.ToDecimal(numRangeTo(index - 1).Value);

                    // If the previous row has no "to" yet, this row's "from" is left unchanged.
                    if (prevRangeTo != 0)
                    {
                        numRangeFr(index).Value = prevRangeTo + .01m;
                    }
                }

                if (index < (MAX_RULES - 1))
                {
                    // See if this range isn't the last range
                    // set the "range from" value of the next range to this "range to" value

                    prevRangeTo = Convert.ToDecimal(numRangeTo(index + 1).Value);

                    // The next row's "from" is filled only if that row already has a "to";
                    // otherwise, entering that "to" later fills it through the index > 0 branch,
                    // which reads this row's "to".
                    if (prevRangeTo != 0)
                    {
                        numRangeFr(index + 1).Value = rangeTo + .01m;
                    }
                }
            }
            // otherwise, reset the adjacent "range from" fields
            else
            {
                // Clearing a "to" clears this row's "from" (except row 0's editable one) and the
                // next row's "from", without checking whether that row still has a "to" of its
                // own.
                if (index > 0)
                {
                    numRangeFr(index).Value = 0;
                }

                if (index < (MAX_RULES - 1))
                {
                    numRangeFr(index + 1).Value = 0;
                }
            }
        }

        private void chkMultiple1_CheckedChanged(object sender, System.EventArgs e)
        {
            DoMultipleChanged(0);
        }

        private void chkMultiple2_CheckedChanged(object sender, System.EventArgs e)
        {
            DoMultipleChanged(1);
        }

        private void chkMultiple3_CheckedChanged(object sender, System.EventArgs e)
        {
            DoMultipleChanged(2);
        }

        private void chkMultiple4_CheckedChanged(object sender, System.EventArgs e)
        {
            DoMultipleChanged(3);
        }

        private void chkMultiple5_CheckedChanged(object sender, System.EventArgs e)
        {
            DoMultipleChanged(4);
        }

        /// <summary>
        /// Locks the "multiple of" editor while its box is unchecked; the value stays in the
        /// editor.
        /// </summary>
        private void DoMultipleChanged(int index)
        {
            numMultiple(index).ReadOnly = !chkMultiple(index).Checked;
        }

        private void chkEndPrice1_CheckedValueChanged(object sender, System.EventArgs e)
        {
            DoEndPriceChanged(0);
        }

        private void chkEndPrice2_CheckedValueChanged(object sender, System.EventArgs e)
        {
            DoEndPriceChanged(1);
        }

        private void chkEndPrice3_CheckedValueChanged(object sender, System.EventArgs e)
        {
            DoEndPriceChanged(2);
        }

        private void chkEndPrice4_CheckedValueChanged(object sender, System.EventArgs e)
        {
            DoEndPriceChanged(3);
        }

        private void chkEndPrice5_CheckedValueChanged(object sender, System.EventArgs e)
        {
            DoEndPriceChanged(4);
        }

        /// <summary>
        /// Same locking rule for the "end price with" editor and its check box.
        /// </summary>
        private void DoEndPriceChanged(int index)
        {
            numEndPrice(index).ReadOnly = !chkEndPrice(index).Checked;
        }
    }
}
