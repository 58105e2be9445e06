/*
 * Builds a composite control: a caption button next to either a free-text mask editor or a combo
 * editor, with the constructor argument deciding which editor shows. Caption and ButtonRight are
 * kept in fields and copied onto the child controls in the Load handler, so they must be set
 * before the control loads. A button click raises btnMaskClickEvent, then packs the code flag,
 * type and current text into one string for the callback registered through SetMaskEditor, and
 * writes the answer back into the text box. The combo is greyed rather than disabled; its key
 * handler reads that colour, and its drop-down request is passed to subscribers instead of
 * opening.
 */
using System;
using Infragistics.Win;
using Infragistics.Win.UltraWinEditors;
using MELDADEX.APP.Resources;
using MELDADEX.Central.Models;
using MELDADEX.RMSPOP.Forms;
using System.ComponentModel;
using System.Windows.Forms;

namespace MELDADEX.Central.Manager.WinUI.UserControls
{
    public class MaskButton1 : UserControl
    {
        /// <summary>
        /// Copied to the button text only in the Load handler, so changing it afterwards does not
        /// relabel the button.
        /// </summary>
        private string _caption;
        private string _mask;
        /// <summary>
        /// Becomes the first character, 0 or 1, of the code string built on button click.
        /// </summary>
        private bool _code;
        /// <summary>
        /// Appended in decimal after the code flag, so a type of two or more digits widens the
        /// prefix of the code string.
        /// </summary>
        private short _type;
        /// <summary>
        /// Shows or hides the right-hand editor button of both editors, applied in the Load
        /// handler.
        /// </summary>
        private bool _buttonRight;

        private Infragistics.Win.Misc.UltraButton btnMask;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtMask;
        private Infragistics.Win.UltraWinEditors.UltraComboEditor txtMaskcmb;

        /// <summary>
        /// Optional callback set through SetMaskEditor; while it is null, a button click only
        /// raises btnMaskClickEvent and leaves the text unchanged.
        /// </summary>
        Func<string, string> _maskEditor;

        public event EventHandler<EventArgs> btnMaskClickEvent;
        public event EventHandler<EventArgs> txtMaskcmbClickEvent;
        public event EventHandler<KeyPressEventArgs> txtMaskcmbKeypressEvent;

        /// <summary>
        /// isCombo decides which editor is visible; both share the same location and anchoring, so
        /// exactly one of them shows.
        /// </summary>
        public MaskButton1(bool isCombo = false)
        {
            var editorButton = new Infragistics.Win.UltraWinEditors.EditorButton();
            this.btnMask = new Infragistics.Win.Misc.UltraButton();
            this.txtMask = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.txtMaskcmb = new Infragistics.Win.UltraWinEditors.UltraComboEditor();

            ((System.ComponentModel.ISupportInitialize)(this.txtMask)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtMaskcmb)).BeginInit();
            this.SuspendLayout();

            // btnMask
            this.btnMask.Location = new System.Drawing.Point(3, 3);
            this.btnMask.Name = "btnMask";
            this.btnMask.Size = new System.Drawing.Size(135, 24);
            this.btnMask.TabIndex = 9;
            // Placeholder label; the Load handler replaces it with Caption.
            this.btnMask.Text = AppResource.LBL_MASK + ":";
            this.btnMask.Click += new System.EventHandler(this.btnMask_Click);

            // txtMask
            this.txtMask.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            // The same EditorButton instance goes into both editors, and the Load handler
            // addresses it as index 0 of each.
            this.txtMask.ButtonsRight.Add(editorButton);
            this.txtMask.Location = new System.Drawing.Point(144, 5);
            this.txtMask.Multiline = true;
            this.txtMask.Name = "txtMask";
            this.txtMask.Size = new System.Drawing.Size(249, 21);
            this.txtMask.TabIndex = 0;
            this.txtMask.Visible = !isCombo;

            // txtMaskcmb
            this.txtMaskcmb.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtMaskcmb.ButtonsRight.Add(editorButton);
            this.txtMaskcmb.Location = new System.Drawing.Point(144, 5);
            this.txtMaskcmb.Name = "txtMask";
            this.txtMaskcmb.Size = new System.Drawing.Size(249, 21);
            this.txtMaskcmb.TabIndex = 0;
            this.txtMaskcmb.Visible = isCombo;
            this.txtMaskcmb.ValueMember = "ID";
            this.txtMaskcmb.DisplayMember = "Name";
            this.txtMaskcmb.BeforeDropDown += new CancelEventHandler(this.TxtMaskcmb_BeforeDropDown);
            this.txtMaskcmb.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.TxtMaskcmb_KeyPress);

            // ctlMaskButton
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.txtMask);
            this.Controls.Add(this.txtMaskcmb);
            this.Controls.Add(this.btnMask);
            this.MinimumSize = new System.Drawing.Size(194, 33);
            this.Name = "MaskButton";
            this.Size = new System.Drawing.Size(397, 33);
            this.Load += new System.EventHandler(this.ctlMaskButton_Load);
            ((System.ComponentModel.ISupportInitialize)(this.txtMask)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtMaskcmb)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Swallows every keystroke while the combo has the LightGray back colour that
        /// SetEnabletxtMaskcmb(false) sets, so the colour acts as the read-only flag; any other
        /// colour lets keys through.
        /// </summary>
        public void TxtMaskcmb_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            if (txtMaskcmb.Appearance.BackColor == System.Drawing.Color.LightGray)
            {
                e.Handled = true;
            }
            else
            {
                e.Handled = false;
            }
        }

        /// <summary>
        /// Hands the drop-down request to txtMaskcmbClickEvent subscribers, then cancels it even if
        /// a subscriber cleared Cancel, so the built-in list never opens and choosing a value is
        /// left to the subscriber.
        /// </summary>
        private void TxtMaskcmb_BeforeDropDown(object sender, CancelEventArgs e)
        {
            txtMaskcmbClickEvent?.Invoke(sender, e);
            e.Cancel = true;
        }

        #region Attribut
        public string Caption
        {
            get { return this._caption; }
            set { this._caption = value; }
        }
        public bool ButtonRight
        {
            get { return this._buttonRight; }
            set { this._buttonRight = value; }
        }
        public string Mask
        {
            get { return this._mask; }
            set { this._mask = value; }
        }
        public bool Code
        {
            get { return this._code; }
            set { this._code = value; }
        }
        public short type
        {
            get { return this._type; }
            set { this._type = value; }
        }
        /// <summary>
        /// Returns the mask text trimmed at both ends, while SetText stores a value as given.
        /// </summary>
        public string GetText
        {
            get { return this.txtMask.Text.Trim(); }
        }
        public string SetText
        {
            set { this.txtMask.Text = value; }
        }
        public string GetTextcmbText
        {
            get { return this.txtMaskcmb.Text.Trim(); }
        }
        public string SetTextcmbText
        {
            set { this.txtMaskcmb.Text = value; }
        }
        /// <summary>
        /// Casts the bound source back to an array: null when nothing is bound, and an exception
        /// when a source of another type was bound.
        /// </summary>
        public IdAndName[] GetTextcmbList
        {
            get { return (IdAndName[])this.txtMaskcmb.DataSource; }
        }
        public IdAndName[] SetTextcmbList
        {
            set { this.txtMaskcmb.DataSource = value; }
        }
        #endregion

        /// <summary>
        /// Uses the real Enabled property, unlike the combo variant, which only changes colour.
        /// </summary>
        public void SetEnabletxtMask(bool val = true)
        {
            this.txtMask.Enabled = val;
        }

        /// <summary>
        /// Leaves Enabled alone. False paints the combo LightGray, which TxtMaskcmb_KeyPress treats
        /// as read-only, and moves focus to the button so the combo is not left focused. True
        /// restores White.
        /// </summary>
        public void SetEnabletxtMaskcmb(bool val = true)
        {
            if (!val)
            {
                this.txtMaskcmb.Appearance.BackColor = System.Drawing.Color.LightGray;
                this.btnMask.Focus();
            }
            else
            {
                this.txtMaskcmb.Appearance.BackColor = System.Drawing.Color.White;
            }
        }

        /// <summary>
        /// Runs when the control loads and copies the stored ButtonRight and Caption onto the child
        /// controls.
        /// </summary>
        private void ctlMaskButton_Load(object sender, System.EventArgs e)
        {
            this.txtMask.ButtonsRight[0].Visible = this._buttonRight;
            this.txtMaskcmb.ButtonsRight[0].Visible = this._buttonRight;
            this.btnMask.Text = this._caption;
        }

        private void btnMask_Click(object sender, System.EventArgs e)
        {
            // Subscribers run before Code and type are read, so changes they make to those
            // properties are reflected in this click's string.
            btnMaskClickEvent?.Invoke(sender, e);
            // Both configuration values are set to zero before they are read back into the string.
            MaskEditorConfiguration.Matrix = 0;
            MaskEditorConfiguration.Dimension = 0;
            // Example: Code true, type 12 and text " AB " give "1" + "12" + "0" + "0" + "AB" =
            // "11200AB", with the two configuration values reading back as 0.
            string strCode = (Convert.ToInt16(this._code)).ToString() + this._type.ToString() + MaskEditorConfiguration.Matrix.ToString() + MaskEditorConfiguration.Dimension.ToString();

            strCode = strCode + this.txtMask.Text.Trim().ToString();

            string filter = null;
            if (_maskEditor != null)
                filter = _maskEditor(strCode);

            // The first character of the callback's answer is dropped before it becomes the new
            // text, so a non-null answer needs at least one character; null leaves the text
            // unchanged.
            if (filter != null)
                this.txtMask.Text = filter.Substring(1);
        }

        /// <summary>
        /// Passing null removes the callback.
        /// </summary>
        public void SetMaskEditor(Func<string, string> editor)
        {
            this._maskEditor = editor;
        }
    }
}
