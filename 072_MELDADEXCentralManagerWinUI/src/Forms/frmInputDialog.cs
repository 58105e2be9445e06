/*
 * Small dialog that asks for one line of text. OK stays disabled until the text is non-empty and
 * differs, ignoring case, from the value supplied at construction. Clicking OK calls the supplied
 * validator, and only a true result sets DialogResult.OK and closes the dialog; Cancel closes
 * through its own DialogResult.
 */
using Infragistics.Win.UltraWinEditors;
using System;
using System.Windows.Forms;

namespace MELDADEX.Central.Manager.WinUI.Forms
{
    public class frmInputDialog : Form
    {
        /// <summary>
        /// Holds the starting value that both the OK enablement and HasAccountNumberChannged
        /// compare against.
        /// </summary>
        private string _defaultAccNo;
        Func<string, bool> _validateInputTextHandler;
        public frmInputDialog()
        {
            this.InitializeComponent();
            this.Shown += FrmInputDialog_Shown;
            this.btnOK.Click += BtnOK_Click;
            // Only the four-argument constructor subscribes to ValueChanged, so with the
            // parameterless one OK stays disabled.
            this.btnOK.Enabled = false; // by default we will Not validate string of text box == default Acc No.
        }

        private void TxtInputText_ValueChanged(object sender, EventArgs e)
        {
            // With default "A100", typing "a100" keeps OK disabled while "A101" enables it;
            // clearing the box disables it again.
            this.btnOK.Enabled = !string.IsNullOrEmpty(this.txtInputText.Text) && !this.txtInputText.Text.Equals(_defaultAccNo, StringComparison.OrdinalIgnoreCase);
        }

        private void BtnOK_Click(object sender, EventArgs e)
        {
            // A null validator counts as false, so the dialog never returns OK without one; a
            // false result leaves it open.
            if (!(_validateInputTextHandler?.Invoke(this.InputText) ?? false))
            {
                return;
            }

            this.DialogResult = DialogResult.OK;
        }

        private void FrmInputDialog_Shown(object sender, EventArgs e)
        {
            // Selecting all the text means typing replaces the default rather than adding to it.
            txtInputText.Focus();
            txtInputText.SelectAll();
        }

        public frmInputDialog(string dialogTitle, string inputCaption, string defaultInputValue, Func<string, bool> validateInputTextHandler) : this()
        {
            this.Text = dialogTitle;
            this.InputCaption = inputCaption;
            this.InputText = defaultInputValue;
            _defaultAccNo = defaultInputValue;
            _validateInputTextHandler = validateInputTextHandler;
            // The handler is attached after the default is written, so setting InputText above
            // does not run it and OK starts disabled.
            this.txtInputText.ValueChanged += TxtInputText_ValueChanged; ;
        }

        /// <summary>
        /// Used to indicate whether user has actually change the AccNo or not.
        /// </summary>
        public bool HasAccountNumberChannged
        {
            get
            {
                // Uses the same test as the OK button, so it reports false for empty text or text
                // that equals the default apart from case.
                return !string.IsNullOrEmpty(InputText) && !InputText.Equals(_defaultAccNo, StringComparison.OrdinalIgnoreCase);
            }
        }

        public string InputText
        {
            get { return this.txtInputText.Text; }
            set { this.txtInputText.Text = value; }
        }

        public string InputCaption
        {
            get { return this.lblInput.Text; }
            set { this.lblInput.Text = value; }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblInput = new Infragistics.Win.Misc.UltraLabel();
            this.txtInputText = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.btnCancel = new Infragistics.Win.Misc.UltraButton();
            this.btnOK = new Infragistics.Win.Misc.UltraButton();
            ((System.ComponentModel.ISupportInitialize)(this.txtInputText)).BeginInit();
            this.SuspendLayout();
            // 
            // lblInput
            // 
            this.lblInput.AutoSize = true;
            this.lblInput.Location = new System.Drawing.Point(13, 13);
            this.lblInput.Name = "lblInput";
            this.lblInput.Size = new System.Drawing.Size(51, 14);
            this.lblInput.TabIndex = 0;
            this.lblInput.Text = "InputText";
            // 
            // txtInputText
            // 
            this.txtInputText.Location = new System.Drawing.Point(13, 34);
            this.txtInputText.Name = "ultraTextEditor1";
            this.txtInputText.Size = new System.Drawing.Size(428, 21);
            this.txtInputText.TabIndex = 1;
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(366, 111);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "Cancel";
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.Location = new System.Drawing.Point(285, 111);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 2;
            this.btnOK.Text = "OK";
            // 
            // frmInputDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(453, 142);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.txtInputText);
            this.Controls.Add(this.lblInput);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmInputDialog";
            this.ShowIcon = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            ((System.ComponentModel.ISupportInitialize)(this.txtInputText)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.ComponentModel.IContainer components;
        private Infragistics.Win.Misc.UltraLabel lblInput;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtInputText;
        private Infragistics.Win.Misc.UltraButton btnCancel;
        private Infragistics.Win.Misc.UltraButton btnOK;
    }
}
