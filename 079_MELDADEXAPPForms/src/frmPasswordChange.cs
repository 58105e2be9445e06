/*
 * Modal dialog that changes the password of the user held by a ContextAccessManager. The
 * constructor that takes a manager fills the read-only user code and name fields, and enables OK
 * only when the manager reports IsDirect. OK requires the new and confirmation entries to match,
 * then passes the old and new passwords to the manager. On success it shows a confirmation message
 * and closes with DialogResult.OK. Any failure is shown through Dialog.HandleError and the dialog
 * stays open, while Cancel closes it through its DialogResult.Cancel.
 */
using System;
using System.Windows.Forms;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using MELDADEX.APP.BO;
using MELDADEX.APP.Core;
using MELDADEX.APP.Resources;

namespace MELDADEX.APP.Forms
{
    /// <summary>
    /// Summary description for frmPasswordChange.
    /// </summary>
    public class frmPasswordChange : System.Windows.Forms.Form
    {
        #region - Fields -

        private ContextAccessManager _manager;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #endregion

        #region - Form Controls -

        private UltraButton cmdOK;
        private UltraButton cmdCancel;

        private System.Windows.Forms.Label lblUserNumber;
        private UltraTextEditor txtUserNumber;

        private System.Windows.Forms.Label lblUserName;
        private UltraTextEditor txtUserName;

        private System.Windows.Forms.Label lblOldPassword;
        private UltraTextEditor txtOldPassword;

        private System.Windows.Forms.Label lblNewPassword;
        private UltraTextEditor txtNewPassword;

        private System.Windows.Forms.Label lblTestPassword;
        private UltraTextEditor txtTestPassword;

        #endregion

        #region - Properities -

        public static string FORM_NAME
        {
            get { return "Change Password"; }
        }

        #endregion

        #region - Constructors -

        public frmPasswordChange()
        {
            InitializeComponent();
        }

        public frmPasswordChange(ContextAccessManager manager)
        {
            if (manager == null)
            {
                throw new ArgumentNullException("manager");
            }

            InitializeComponent();

            _manager = manager;
            txtUserNumber.Text = manager.UserCode;
            txtUserName.Text = manager.UserName;
            // When IsDirect is false, the password cannot be submitted from this form and only
            // Cancel remains.
            cmdOK.Enabled = manager.IsDirect;
        }
        #endregion


        #region Event Handlers

        private void cmdOK_Click(object sender, EventArgs e)
        {
            try
            {
                // The match is checked before the manager is called, so a mismatch never reaches
                // ChangePassword. The old password is only passed on to ChangePassword.
                if (txtNewPassword.Text != txtTestPassword.Text)
                {
                    throw new ValidationException(AppResource.ERR_INVALID_PASSWORD);
                }

                _manager.ChangePassword(txtOldPassword.Text, txtNewPassword.Text);
                MessageBox.Show(AppResource.MSG_PASSWORD_CHANGE, AppResource.STORE_OPR_MANAGER, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                // Setting DialogResult on a modal form closes it and returns OK to the ShowDialog
                // caller.
                this.DialogResult = DialogResult.OK;
            }
            catch (Exception ex)
            {
                Dialog.HandleError(this, ex);
            }
        }

        #endregion

        #region Dispose

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // InitializeComponent never creates components, so here only base.Dispose, which
            // disposes the child controls, does any work.
            if (disposing && components != null)
                components.Dispose();

            base.Dispose(disposing);
        }
        #endregion


        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.cmdOK = new Infragistics.Win.Misc.UltraButton();
            this.cmdCancel = new Infragistics.Win.Misc.UltraButton();
            this.lblUserNumber = new System.Windows.Forms.Label();
            this.txtUserNumber = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.lblUserName = new System.Windows.Forms.Label();
            this.txtUserName = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.lblOldPassword = new System.Windows.Forms.Label();
            this.txtOldPassword = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.lblNewPassword = new System.Windows.Forms.Label();
            this.txtNewPassword = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.lblTestPassword = new System.Windows.Forms.Label();
            this.txtTestPassword = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            ((System.ComponentModel.ISupportInitialize)(this.txtUserNumber)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtUserName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtOldPassword)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtNewPassword)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtTestPassword)).BeginInit();
            this.SuspendLayout();
            // 
            // cmdOK
            // 
            this.cmdOK.ButtonStyle = Infragistics.Win.UIElementButtonStyle.VisualStudio2005Button;
            this.cmdOK.Location = new System.Drawing.Point(159, 157);
            this.cmdOK.Name = "cmdOK";
            this.cmdOK.Size = new System.Drawing.Size(75, 23);
            this.cmdOK.TabIndex = 1;
            this.cmdOK.Text = "OK";
            this.cmdOK.Click += new System.EventHandler(this.cmdOK_Click);
            // 
            // cmdCancel
            // 
            this.cmdCancel.ButtonStyle = Infragistics.Win.UIElementButtonStyle.VisualStudio2005Button;
            this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cmdCancel.Location = new System.Drawing.Point(240, 157);
            this.cmdCancel.Name = "cmdCancel";
            this.cmdCancel.Size = new System.Drawing.Size(72, 23);
            this.cmdCancel.TabIndex = 0;
            this.cmdCancel.Text = "Cancel";
            // 
            // lblUserNumber
            // 
            this.lblUserNumber.BackColor = System.Drawing.Color.Transparent;
            this.lblUserNumber.Location = new System.Drawing.Point(8, 8);
            this.lblUserNumber.Name = "lblUserNumber";
            this.lblUserNumber.Size = new System.Drawing.Size(98, 20);
            this.lblUserNumber.TabIndex = 10;
            this.lblUserNumber.Text = "User ID:";
            this.lblUserNumber.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtUserNumber
            // 
            this.txtUserNumber.Location = new System.Drawing.Point(112, 8);
            this.txtUserNumber.Name = "txtUserNumber";
            this.txtUserNumber.ReadOnly = true;
            this.txtUserNumber.Size = new System.Drawing.Size(156, 21);
            this.txtUserNumber.TabIndex = 11;
            // 
            // lblUserName
            // 
            this.lblUserName.BackColor = System.Drawing.Color.Transparent;
            this.lblUserName.Location = new System.Drawing.Point(8, 35);
            this.lblUserName.Name = "lblUserName";
            this.lblUserName.Size = new System.Drawing.Size(98, 20);
            this.lblUserName.TabIndex = 12;
            this.lblUserName.Text = "User Name:";
            this.lblUserName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtUserName
            // 
            this.txtUserName.Location = new System.Drawing.Point(112, 35);
            this.txtUserName.Name = "txtUserName";
            this.txtUserName.ReadOnly = true;
            this.txtUserName.Size = new System.Drawing.Size(200, 21);
            this.txtUserName.TabIndex = 13;
            // 
            // lblOldPassword
            // 
            this.lblOldPassword.BackColor = System.Drawing.Color.Transparent;
            this.lblOldPassword.Location = new System.Drawing.Point(8, 67);
            this.lblOldPassword.Name = "lblOldPassword";
            this.lblOldPassword.Size = new System.Drawing.Size(98, 20);
            this.lblOldPassword.TabIndex = 20;
            this.lblOldPassword.Text = "Old Password:";
            this.lblOldPassword.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtOldPassword
            // 
            this.txtOldPassword.Location = new System.Drawing.Point(112, 67);
            this.txtOldPassword.Margin = new System.Windows.Forms.Padding(3, 8, 3, 3);
            this.txtOldPassword.Name = "txtOldPassword";
            this.txtOldPassword.PasswordChar = '*';
            this.txtOldPassword.Size = new System.Drawing.Size(156, 21);
            this.txtOldPassword.TabIndex = 21;
            // 
            // lblNewPassword
            // 
            this.lblNewPassword.BackColor = System.Drawing.Color.Transparent;
            this.lblNewPassword.Location = new System.Drawing.Point(8, 94);
            this.lblNewPassword.Name = "lblNewPassword";
            this.lblNewPassword.Size = new System.Drawing.Size(98, 20);
            this.lblNewPassword.TabIndex = 22;
            this.lblNewPassword.Text = "New Password:";
            this.lblNewPassword.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtNewPassword
            // 
            this.txtNewPassword.Location = new System.Drawing.Point(112, 94);
            this.txtNewPassword.Name = "txtNewPassword";
            this.txtNewPassword.PasswordChar = '*';
            this.txtNewPassword.Size = new System.Drawing.Size(156, 21);
            this.txtNewPassword.TabIndex = 23;
            // 
            // lblTestPassword
            // 
            this.lblTestPassword.BackColor = System.Drawing.Color.Transparent;
            this.lblTestPassword.Location = new System.Drawing.Point(8, 121);
            this.lblTestPassword.Name = "lblTestPassword";
            this.lblTestPassword.Size = new System.Drawing.Size(98, 20);
            this.lblTestPassword.TabIndex = 24;
            this.lblTestPassword.Text = "Confirm Password:";
            this.lblTestPassword.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtTestPassword
            // 
            this.txtTestPassword.Location = new System.Drawing.Point(112, 121);
            this.txtTestPassword.Name = "txtTestPassword";
            this.txtTestPassword.PasswordChar = '*';
            this.txtTestPassword.Size = new System.Drawing.Size(156, 21);
            this.txtTestPassword.TabIndex = 25;
            // 
            // frmPasswordChange
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.ClientSize = new System.Drawing.Size(320, 186);
            this.Controls.Add(this.lblTestPassword);
            this.Controls.Add(this.txtTestPassword);
            this.Controls.Add(this.lblNewPassword);
            this.Controls.Add(this.txtNewPassword);
            this.Controls.Add(this.lblOldPassword);
            this.Controls.Add(this.txtOldPassword);
            this.Controls.Add(this.lblUserName);
            this.Controls.Add(this.txtUserName);
            this.Controls.Add(this.lblUserNumber);
            this.Controls.Add(this.txtUserNumber);
            this.Controls.Add(this.cmdOK);
            this.Controls.Add(this.cmdCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmPasswordChange";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Change Password";
            ((System.ComponentModel.ISupportInitialize)(this.txtUserNumber)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtUserName)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtOldPassword)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtNewPassword)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtTestPassword)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
