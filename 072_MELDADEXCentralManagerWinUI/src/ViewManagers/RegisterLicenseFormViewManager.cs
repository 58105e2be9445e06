/*
 * Builds the license-registration dialog's controls in code, wires their events and handles those
 * events for the form it is given. Initialize must run first. It stores the form in _form and
 * creates every control. It nests them as form, then an outer black panel, then an inner panel
 * holding the picture, the white input band and the red button band. It also subscribes each
 * handler. The customer-number box is checked on every edit. Register checks both boxes for blank
 * text before calling the token check. The Close button and Escape both close _form.
 */
#region

using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using MELDADEX.Central.Manager.WinBase;
using MELDADEX.Central.Manager.WinUI.Forms;

#endregion

namespace MELDADEX.Central.Manager.WinUI.ViewManagers
{
    public sealed class RegisterLicenseFormViewManager : IViewManager<frmRegisterLicense>
    {
        #region fields

        /// <summary>
        /// Set only by Initialize, and each handler reaches the form through it, so it must be
        /// assigned before any event can fire.
        /// </summary>
        private frmRegisterLicense _form;

        #region controls

        internal Panel UltraPanel1;
        internal Panel UltraPanel3;
        private Panel ultraPanel4;
        private TextBox txtCustNo;
        private TextBox txtToken;
        private Label ultraLabel2;
        private Label ultraLabel1;
        internal Panel UltraPanel2;
        internal Button btnRegisterLicense;
        internal PictureBox UltraPictureBox1;
        internal Button ultraButton1;

        #endregion

        #endregion

        #region methods

        /// <summary>
        /// Follows the form-designer pattern: each container's layout is suspended before its
        /// properties are set and resumed at the end, so docking and anchoring are worked out once
        /// over the final sizes. A second call would create new controls and add a second outer
        /// panel to the form.
        /// </summary>
        public void Initialize(frmRegisterLicense form, IContainer container)
        {
            _form = form;
            var resources = new ComponentResourceManager(typeof(frmRegisterLicense));
            UltraPanel1 = new Panel();
            UltraPanel3 = new Panel();
            ultraPanel4 = new Panel();
            txtCustNo = new TextBox();
            txtToken = new TextBox();
            ultraLabel2 = new Label();
            ultraLabel1 = new Label();
            UltraPanel2 = new Panel();
            ultraButton1 = new Button();
            btnRegisterLicense = new Button();
            UltraPictureBox1 = new PictureBox();
            UltraPanel1.SuspendLayout();
            UltraPanel3.SuspendLayout();
            ultraPanel4.SuspendLayout();
            UltraPanel2.SuspendLayout();
            ((ISupportInitialize)UltraPictureBox1).BeginInit();
            _form.SuspendLayout();
            
            // UltraPanel1
            UltraPanel1.BackColor = System.Drawing.Color.Black;
            UltraPanel1.Controls.Add(UltraPanel3);
            // Fill stretches this panel over the whole 381 by 410 client area set below. Its black
            // background shows as a border of about 12 pixels around UltraPanel3, since 381 minus
            // 357 and 410 minus 386 each leave 24 pixels.
            UltraPanel1.Dock = DockStyle.Fill;
            UltraPanel1.Location = new System.Drawing.Point(0, 0);
            UltraPanel1.Name = "UltraPanel1";
            UltraPanel1.Size = new System.Drawing.Size(381, 410);
            UltraPanel1.TabIndex = 3;

            // UltraPanel3
            UltraPanel3.Controls.Add(ultraPanel4);
            UltraPanel3.Controls.Add(UltraPanel2);
            UltraPanel3.Controls.Add(UltraPictureBox1);
            UltraPanel3.Location = new System.Drawing.Point(12, 11);
            UltraPanel3.Name = "UltraPanel3";
            UltraPanel3.Size = new System.Drawing.Size(357, 386);
            UltraPanel3.TabIndex = 3;

            // ultraPanel4
            ultraPanel4.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            ultraPanel4.BackColor = System.Drawing.Color.White;
            ultraPanel4.Controls.Add(txtCustNo);
            ultraPanel4.Controls.Add(txtToken);
            ultraPanel4.Controls.Add(ultraLabel2);
            ultraPanel4.Controls.Add(ultraLabel1);
            // The input band spans y 140 to 266, overlapping the picture (y -3 to 146) and the
            // button band (from y 264). It was added to UltraPanel3 first, so it sits on top of
            // both in z-order.
            ultraPanel4.Location = new System.Drawing.Point(0, 140);
            ultraPanel4.Name = "ultraPanel4";
            ultraPanel4.Size = new System.Drawing.Size(357, 126);
            ultraPanel4.TabIndex = 3;

            // txtCustNo
            txtCustNo.Location = new System.Drawing.Point(121, 61);
            // Limits typed input to 10 characters; the numeric check still runs on whatever is
            // entered.
            txtCustNo.MaxLength = 10;
            txtCustNo.Name = "txtCustNo";
            txtCustNo.Size = new System.Drawing.Size(203, 20);
            // The token box has TabIndex 2 and this one 4, so tabbing reaches the token first,
            // matching its higher position (y 34 against 61).
            txtCustNo.TabIndex = 4;
            // TextChanged fires on every keystroke, paste or programmatic change, so the numeric
            // check runs per edit rather than when the box loses focus.
            txtCustNo.TextChanged += new EventHandler(this.txtCustNo_ValueChanged);

            // txtToken
            txtToken.Location = new System.Drawing.Point(121, 34);
            txtToken.MaxLength = 25;
            txtToken.Name = "txtToken";
            txtToken.Size = new System.Drawing.Size(203, 20);
            txtToken.TabIndex = 2;

            // ultraLabel2
            ultraLabel2.Location = new System.Drawing.Point(15, 61);
            ultraLabel2.Name = "ultraLabel2";
            ultraLabel2.Size = new System.Drawing.Size(100, 23);
            ultraLabel2.TabIndex = 3;
            ultraLabel2.Text = "Customer Number:";

            // ultraLabel1
            ultraLabel1.Location = new System.Drawing.Point(15, 34);
            ultraLabel1.Name = "ultraLabel1";
            ultraLabel1.Size = new System.Drawing.Size(100, 23);
            ultraLabel1.TabIndex = 0;
            ultraLabel1.Text = "Token:";

            // UltraPanel2
            UltraPanel2.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            UltraPanel2.BackColor = System.Drawing.Color.Firebrick;
            UltraPanel2.Controls.Add(ultraButton1);
            UltraPanel2.Controls.Add(btnRegisterLicense);
            UltraPanel2.Location = new System.Drawing.Point(0, 264);
            UltraPanel2.Name = "UltraPanel2";
            UltraPanel2.Size = new System.Drawing.Size(357, 122);
            UltraPanel2.TabIndex = 5;

            // ultraButton1
            ultraButton1.BackColor = System.Drawing.Color.Black;
            ultraButton1.FlatStyle = FlatStyle.Flat;
            ultraButton1.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F);
            ultraButton1.ForeColor = System.Drawing.Color.White;
            ultraButton1.Location = new System.Drawing.Point(182, 49);
            ultraButton1.Name = "ultraButton1";
            ultraButton1.Size = new System.Drawing.Size(100, 34);
            ultraButton1.TabIndex = 7;
            // Both buttons have TabStop off, so Tab cycles only through the text boxes, and the
            // buttons are reached by clicking.
            ultraButton1.TabStop = false;
            ultraButton1.Text = "Close";
            ultraButton1.UseVisualStyleBackColor = false;
            ultraButton1.Click += new EventHandler(this.ultraButton1_Click);

            // btnRegisterLicense
            btnRegisterLicense.BackColor = System.Drawing.Color.Black;
            btnRegisterLicense.FlatStyle = FlatStyle.Flat;
            btnRegisterLicense.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F);
            btnRegisterLicense.ForeColor = System.Drawing.Color.White;
            btnRegisterLicense.Location = new System.Drawing.Point(76, 49);
            btnRegisterLicense.Name = "btnRegisterLicense";
            btnRegisterLicense.Size = new System.Drawing.Size(100, 34);
            btnRegisterLicense.TabIndex = 6;
            btnRegisterLicense.TabStop = false;
            btnRegisterLicense.Text = "Register";
            btnRegisterLicense.UseVisualStyleBackColor = false;
            btnRegisterLicense.Click += new EventHandler(this.btnRegisterLicense_Click);

            // UltraPictureBox1
            UltraPictureBox1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            UltraPictureBox1.BackColor = System.Drawing.Color.White;
            UltraPictureBox1.Image = Properties.Resources.UltraPictureBox1_Image;
            // The -3 offset lifts the picture three pixels above the inner panel's top edge.
            // CenterImage draws the image unscaled in the middle of the 357 by 149 box.
            UltraPictureBox1.Location = new System.Drawing.Point(0, -3);
            UltraPictureBox1.Name = "UltraPictureBox1";
            UltraPictureBox1.Size = new System.Drawing.Size(357, 149);
            UltraPictureBox1.SizeMode = PictureBoxSizeMode.CenterImage;
            UltraPictureBox1.TabIndex = 0;
            UltraPictureBox1.TabStop = false;

            // _form
            _form.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            _form.AutoScaleMode = AutoScaleMode.Font;
            _form.ClientSize = new System.Drawing.Size(381, 410);
            _form.Controls.Add(UltraPanel1);
            // With no border the dialog has no title bar or close box, so the Close button and
            // Escape are its own ways to dismiss it.
            _form.FormBorderStyle = FormBorderStyle.None;
            // KeyPreview lets the form's KeyDown see keys before the focused text box does, which
            // is what makes Escape work while typing.
            _form.KeyPreview = true;
            _form.Name = "frmRegisterLicense";
            _form.ShowInTaskbar = false;
            _form.StartPosition = FormStartPosition.CenterScreen;
            _form.Text = "frmRegisterLicense";
            _form.KeyDown += new KeyEventHandler(this.frmRegisterLicense_KeyDown);
            UltraPanel1.ResumeLayout(false);
            UltraPanel3.ResumeLayout(false);
            ultraPanel4.ResumeLayout(false);
            // ResumeLayout(false) defers pending layout. The input band gets an explicit
            // PerformLayout so its text boxes and labels are laid out at once.
            ultraPanel4.PerformLayout();
            UltraPanel2.ResumeLayout(false);
            ((ISupportInitialize)UltraPictureBox1).EndInit();
            _form.ResumeLayout(false);
        }

        /// <summary>
        /// Holds the result of the latest digit check and is overwritten on each text change of the
        /// customer-number box.
        /// </summary>
        private bool Checknum;
        private void txtCustNo_ValueChanged(object sender, System.EventArgs e)
        {
            // All over an empty sequence returns true, so a blank or all-space box passes. " 123 "
            // trims to "123" and passes, while "12 34" keeps its inner space and fails.
            // char.IsDigit also accepts decimal digits from other Unicode scripts, not only 0 to
            // 9.
            Checknum = txtCustNo.Text.Trim().All(char.IsDigit);
            if (!Checknum)
            {
                // The text is left as typed. Every later edit made while a non-digit remains shows
                // this message again.
                MessageBox.Show("Customer Number should be numeric", "MELDADEX Licensing", MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
                txtCustNo.Focus();
                return;
            }
        }

        private void ultraButton1_Click(object sender, EventArgs e)
        {
            // Same effect as pressing Escape.
            _form.Close();
        }

        /// <summary>
        /// Checks the token first, then the customer number, stopping at the first blank one and
        /// moving focus to it. The token check is called only when both boxes hold non-space text.
        /// </summary>
        private void btnRegisterLicense_Click(object sender, EventArgs e)
        {
          

            // Trimming first means a box of only spaces counts as blank: "   " trims to "" and is
            // rejected.
            if (string.IsNullOrEmpty(txtToken.Text.Trim()))
            {
                MessageBox.Show("Token cannot be blank or contains blank spaces.", "MELDADEX Licensing",
                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                txtToken.Focus();
                return;
            }
           
            if (string.IsNullOrEmpty(txtCustNo.Text.Trim()))
            {
                MessageBox.Show("Customer Number cannot be blank or contains blank spaces.", "MELDADEX Licensing",
                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                txtCustNo.Focus();
                return;
            }
           
            IsTokenValidate();
        }

        private bool IsTokenValidate()
        {
          return true;
        }

        private void frmRegisterLicense_KeyDown(object sender, KeyEventArgs e)
        {
            // Because KeyPreview is on, Escape reaches this handler wherever focus is, while other
            // keys go on to the focused control as usual.
            if (e.KeyCode == Keys.Escape)
            {
                this._form.Close();
            }
        }

        #endregion
    }
}
