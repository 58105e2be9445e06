/*
 * Runs a login dialog that checks a user's credentials through an IContextLogon, applies lockout
 * rules from a password configuration table, and can switch the same form into a new-password
 * mode. The OK handler branches on PasswordResetFlag. In login mode it reads the configuration and
 * cashier details, may raise lockout errors, calls Logon and then checks for expiry. In reset mode
 * it validates and saves the new password. Logon outcomes arrive as exceptions, and each catch
 * adjusts the attempt counters or moves the form into reset mode; ResetView and PasswordResetFlag
 * are always changed together.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Net;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using MELDADEX.APP.Common;
using MELDADEX.Central.Models.Cryptographer;
using MELDADEX.APP.Core;
using MELDADEX.APP.Resources;
using ResAppText = MELDADEX.APP.Resources.ResAppText;
using MELDADEX.Framework;
using MELDADEX.Framework.Factories;
using MELDADEX.Framework.Structural.Models;
using MELDADEX.Store.Core.EntityFramework;

namespace MELDADEX.APP.Admin.Core
{
    /// <summary>
    /// Summary description for frmLogin.
    /// </summary>
    public class frmLogin : Form
    {
        private Label lblPassword;
        private UltraTextEditor txtPassword;
        private Label lblUser;
        private UltraTextEditor txtUser;
        private UltraButton cmdOK;
        private UltraButton cmdCancel;
        private Label lblVersion;
        private Label lblTitle;
        /// <summary>
        /// Service used for every check and update; set once in the constructor, which throws
        /// before assigning a null value.
        /// </summary>
        private IContextLogon logon;
        /// <summary>
        /// Counts OK presses in login mode while the form is open; the inactive and lockout checks
        /// run only once it reaches 2, and the catches below decrement or zero it.
        /// </summary>
        private int intCount;
        /// <summary>
        /// Taken from LockOutAttempts; stays 0 when the configuration table is empty, in which case
        /// the MessageException handler substitutes 5.
        /// </summary>
        private int intLockoutAttempts;
        private const string APP_TITLE = "Login";

        private UltraPictureBox ultraPictureBox1;
        private UltraLabel lblNewPassword;
        private UltraLabel lblConfirmPassword;
        private UltraTextEditor txtNewPassword;
        private UltraTextEditor txtConfirmPassword;

        private System.ComponentModel.Container components;

        /// <summary>
        /// Chooses the branch of the OK handler: false signs in, true saves a new password.
        /// </summary>
        private bool PasswordResetFlag;
        private UltraButton cmdChangePassword;

        /// <summary>
        /// Copied from position 1 of the cashier details list on each press of OK or Change
        /// Password.
        /// </summary>
        private int intFailedLogonAttempts;
        private bool blnAccountLockedStatus;
        private System.DateTime dtLastUpdated;
        private int intLockOutPeriod;
        /// <summary>
        /// Loaded on the first OK press and reused afterwards; CheckPasswordPolicy and
        /// cmdChangePassword_Click fetch a fresh table into a local of the same name instead.
        /// </summary>
        private DataTable dtPwdConfig;

        public frmLogin(IContextLogon logmgt, string name, string version)
        {
            // The null check runs before InitializeComponent, so no controls are built for a
            // missing service.
            if (logmgt != null)
            {
                //
                // Required for Windows Form Designer support
                //
                InitializeComponent();
                logon = logmgt;
                lblTitle.Text = name;
                lblVersion.Text = MELDADEX.APP.Resources.AppResource.COL_VERSION + ": " + version;
                // When logon is disabled the text boxes become read-only, and frmLogin_Shown then
                // moves focus to OK.
                bool enabled = logmgt.LogonEnabled;
                txtUser.ReadOnly = !enabled;
                txtPassword.ReadOnly = !enabled;

                PasswordResetFlag = false;
                // Starts in login mode, with the new-password fields hidden.
                ResetView(false);
                // Runs after the title is set, so lblTitle ends up showing the product name
                // resource rather than the name argument.
                InitLanguage();
            }
            else
            {
                throw (new ArgumentNullException("logmgt"));
            }
        }

        private void InitLanguage()
        {
            Text = AppResource.LBL_LOGIN;
            lblUser.Text = AppResource.LBL_USER_ID;
            lblPassword.Text = AppResource.BTN_PASSWORD;
            lblNewPassword.Text = AppResource.TXT_NEW1 + " " + AppResource.BTN_PASSWORD;
            lblConfirmPassword.Text = AppResource.FRM_LOGIN_CNFP;
            cmdChangePassword.Text = AppResource.LBL_CHANGE_PASSWORD;
            cmdOK.Text = AppResource.CMD_OK;
            cmdCancel.Text = AppResource.CMD_CANCEL;
            lblTitle.Text = AppResource.APP_PRODCT_NAME;
        }

        #region " Windows Form Designer generated code "

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Frees designer components only on an explicit Dispose call, not during finalization.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmLogin));
            this.lblPassword = new System.Windows.Forms.Label();
            this.txtPassword = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.lblUser = new System.Windows.Forms.Label();
            this.txtUser = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.cmdOK = new Infragistics.Win.Misc.UltraButton();
            this.cmdCancel = new Infragistics.Win.Misc.UltraButton();
            this.lblVersion = new System.Windows.Forms.Label();
            this.lblTitle = new System.Windows.Forms.Label();
            this.ultraPictureBox1 = new Infragistics.Win.UltraWinEditors.UltraPictureBox();
            this.lblNewPassword = new Infragistics.Win.Misc.UltraLabel();
            this.lblConfirmPassword = new Infragistics.Win.Misc.UltraLabel();
            this.txtNewPassword = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.txtConfirmPassword = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.cmdChangePassword = new Infragistics.Win.Misc.UltraButton();
            ((System.ComponentModel.ISupportInitialize)(this.txtPassword)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtUser)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtNewPassword)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtConfirmPassword)).BeginInit();
            this.SuspendLayout();
            // 
            // lblPassword
            // 
            this.lblPassword.BackColor = System.Drawing.Color.Transparent;
            this.lblPassword.Location = new System.Drawing.Point(183, 94);
            this.lblPassword.Name = "lblPassword";
            this.lblPassword.Size = new System.Drawing.Size(99, 16);
            this.lblPassword.TabIndex = 8;
            this.lblPassword.Text = "Password:";
            // 
            // txtPassword
            // 
            this.txtPassword.Location = new System.Drawing.Point(288, 94);
            this.txtPassword.Name = "txtPassword";
            this.txtPassword.PasswordChar = '*';
            this.txtPassword.Size = new System.Drawing.Size(156, 21);
            this.txtPassword.TabIndex = 1;
            // 
            // lblUser
            // 
            this.lblUser.BackColor = System.Drawing.Color.Transparent;
            this.lblUser.Location = new System.Drawing.Point(183, 68);
            this.lblUser.Name = "lblUser";
            this.lblUser.Size = new System.Drawing.Size(99, 16);
            this.lblUser.TabIndex = 6;
            this.lblUser.Text = "User ID:";
            // 
            // txtUser
            // 
            this.txtUser.Location = new System.Drawing.Point(288, 68);
            this.txtUser.Name = "txtUser";
            this.txtUser.Size = new System.Drawing.Size(156, 21);
            this.txtUser.TabIndex = 0;
            // 
            // cmdOK
            // 
            this.cmdOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdOK.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Office2010Button;
            this.cmdOK.Location = new System.Drawing.Point(286, 184);
            this.cmdOK.Name = "cmdOK";
            this.cmdOK.Size = new System.Drawing.Size(76, 23);
            this.cmdOK.TabIndex = 2;
            this.cmdOK.Text = "OK";
            this.cmdOK.Click += new System.EventHandler(this.Button1_Click);
            // 
            // cmdCancel
            // 
            this.cmdCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdCancel.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Office2010Button;
            this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cmdCancel.Location = new System.Drawing.Point(368, 184);
            this.cmdCancel.Name = "cmdCancel";
            this.cmdCancel.Size = new System.Drawing.Size(76, 23);
            this.cmdCancel.TabIndex = 3;
            this.cmdCancel.Text = "&Cancel";
            this.cmdCancel.Click += new System.EventHandler(this.cmdCancel_Click);
            // 
            // lblVersion
            // 
            this.lblVersion.BackColor = System.Drawing.Color.Transparent;
            this.lblVersion.Location = new System.Drawing.Point(188, 44);
            this.lblVersion.Name = "lblVersion";
            this.lblVersion.Size = new System.Drawing.Size(256, 16);
            this.lblVersion.TabIndex = 10;
            // 
            // lblTitle
            // 
            this.lblTitle.BackColor = System.Drawing.Color.Transparent;
            this.lblTitle.Location = new System.Drawing.Point(188, 28);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(256, 16);
            this.lblTitle.TabIndex = 9;
            // 
            // ultraPictureBox1
            // 
            this.ultraPictureBox1.BorderShadowColor = System.Drawing.Color.Empty;
            this.ultraPictureBox1.Image = ((object)(resources.GetObject("ultraPictureBox1.Image")));
            this.ultraPictureBox1.Location = new System.Drawing.Point(-2, -6);
            this.ultraPictureBox1.Name = "ultraPictureBox1";
            this.ultraPictureBox1.Size = new System.Drawing.Size(198, 230);
            this.ultraPictureBox1.TabIndex = 11;
            // 
            // lblNewPassword
            // 
            this.lblNewPassword.Location = new System.Drawing.Point(183, 120);
            this.lblNewPassword.Name = "lblNewPassword";
            this.lblNewPassword.Size = new System.Drawing.Size(99, 16);
            this.lblNewPassword.TabIndex = 12;
            this.lblNewPassword.Text = "New Password";
            // 
            // lblConfirmPassword
            // 
            this.lblConfirmPassword.Location = new System.Drawing.Point(183, 146);
            this.lblConfirmPassword.Name = "lblConfirmPassword";
            this.lblConfirmPassword.Size = new System.Drawing.Size(99, 16);
            this.lblConfirmPassword.TabIndex = 13;
            this.lblConfirmPassword.Text = "Confirm Password";
            // 
            // txtNewPassword
            // 
            this.txtNewPassword.Location = new System.Drawing.Point(288, 120);
            this.txtNewPassword.Name = "txtNewPassword";
            this.txtNewPassword.PasswordChar = '*';
            this.txtNewPassword.Size = new System.Drawing.Size(155, 21);
            this.txtNewPassword.TabIndex = 14;
            // 
            // txtConfirmPassword
            // 
            this.txtConfirmPassword.Location = new System.Drawing.Point(289, 146);
            this.txtConfirmPassword.Name = "txtConfirmPassword";
            this.txtConfirmPassword.PasswordChar = '*';
            this.txtConfirmPassword.Size = new System.Drawing.Size(155, 21);
            this.txtConfirmPassword.TabIndex = 15;
            // 
            // cmdChangePassword
            // 
            this.cmdChangePassword.Location = new System.Drawing.Point(170, 184);
            this.cmdChangePassword.Name = "cmdChangePassword";
            this.cmdChangePassword.Size = new System.Drawing.Size(110, 23);
            this.cmdChangePassword.TabIndex = 16;
            this.cmdChangePassword.Text = "Change Password";
            this.cmdChangePassword.Click += new System.EventHandler(this.cmdChangePassword_Click);
            // 
            // frmLogin
            // 
            this.AcceptButton = this.cmdOK;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.CancelButton = this.cmdCancel;
            this.ClientSize = new System.Drawing.Size(454, 219);
            this.ControlBox = false;
            this.Controls.Add(this.cmdChangePassword);
            this.Controls.Add(this.txtConfirmPassword);
            this.Controls.Add(this.txtNewPassword);
            this.Controls.Add(this.lblConfirmPassword);
            this.Controls.Add(this.lblNewPassword);
            this.Controls.Add(this.lblVersion);
            this.Controls.Add(this.lblTitle);
            this.Controls.Add(this.cmdCancel);
            this.Controls.Add(this.cmdOK);
            this.Controls.Add(this.lblPassword);
            this.Controls.Add(this.txtPassword);
            this.Controls.Add(this.lblUser);
            this.Controls.Add(this.txtUser);
            this.Controls.Add(this.ultraPictureBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.Name = "frmLogin";
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Login";
            this.Shown += new System.EventHandler(this.frmLogin_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.txtPassword)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtUser)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtNewPassword)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtConfirmPassword)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        /// <summary>
        /// Open the Login screen and respond to the user action.
        /// </summary>
        public void Open()
        {
        }

        /// <summary>
        /// Wired to cmdOK, which is also the AcceptButton, so pressing Enter runs the same logic.
        /// </summary>
        private void Button1_Click(Object sender, System.EventArgs e)
        {
            try
            {
                if (!PasswordResetFlag)
                {
                    if (dtPwdConfig == null)
                        dtPwdConfig = logon.PasswordconfigDetails();
                    // Only the first row is read; with an empty table intCount is reset to 0 here
                    // and raised to 1 below, so the count-gated checks never run.
                    if (dtPwdConfig.Rows.Count > 0)
                    {
                        intLockoutAttempts = Convert.ToInt16(dtPwdConfig.Rows[0]["LockOutAttempts"]);
                        blnAccountLockedStatus = Convert.ToBoolean(dtPwdConfig.Rows[0]["AccountLockedCheck"]);
                        intLockOutPeriod = Convert.ToInt16(dtPwdConfig.Rows[0]["LockOutPeriod"]);
                        dtLastUpdated = Convert.ToDateTime(dtPwdConfig.Rows[0]["lastUpdated"]);

                    }
                    else
                    { intCount = 0; }


                    // CashierDetails returns positional strings: here index 1 is the failed
                    // attempt count and index 4 becomes boolIsActive; other methods read index 0
                    // as the last change date and index 5 as an ID.
                    List<string> cashierDetail = logon.CashierDetails(new NetworkCredential(txtUser.Text, txtPassword.Text));
                    intFailedLogonAttempts = Convert.ToInt16(cashierDetail[1]);
                    var boolIsActive = Convert.ToBoolean(cashierDetail[4]);

                    // When the failed count has reached the limit and locking is on, the service
                    // is asked to update the attempts after the lockout period before any further
                    // checks.
                    if (intFailedLogonAttempts >= intLockoutAttempts && blnAccountLockedStatus)
                    {
                        logon.updateFailedLogonAttemptsAfterLockOutPeriod();
                    }
                    // Example: the first press raises intCount from 0 to 1 and skips the block
                    // below; the second press reaches 2 and enters it.
                    intCount++;
                    if (intCount >= 2)
                    {
                        // When index 4 converts to true, the inactive-user message is shown and
                        // Logon is not attempted.
                        if (boolIsActive)
                        {
                            MessageBox.Show(AppResource.MSG_INACTIVEUSER, APP_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                            return;
                        }
                        // The MessageException thrown here goes to the matching catch below, which
                        // records one more failed attempt.
                        if (intFailedLogonAttempts > 0 && intFailedLogonAttempts >= intLockoutAttempts && blnAccountLockedStatus)
                        {
                            throw new MessageException(ResAppText.Text("ERR_LOGIN_USER"));
                        }
                    }

                    // Logon reports rejection by throwing; reaching the next line means the
                    // credentials were accepted.
                    logon.Logon(new NetworkCredential(txtUser.Text, txtPassword.Text));
                    // If the password must be changed, the dialog stays open in reset mode;
                    // otherwise setting DialogResult closes the modal form.
                    if (CheckPasswordExpiry(dtPwdConfig))
                    {
                        txtNewPassword.Focus();
                    }
                    else
                        this.DialogResult = DialogResult.OK;
                }

                else
                {
                    // Reset-mode checks run in order (empty, mismatch, policy), and each returns
                    // with focus on the field to correct.
                    if (String.IsNullOrEmpty(txtNewPassword.Text))
                    {
                        MessageBox.Show(AppResource.MSG_BLANK_NEWPASSWORD, APP_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                        txtNewPassword.Focus();
                        return;
                    }
                    if (!txtNewPassword.Text.Equals(txtConfirmPassword.Text))
                    {
                        MessageBox.Show(AppResource.MSG_CONFIRMPASS_MATCH, APP_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                        txtConfirmPassword.Focus();
                        return;
                    }
                    if (!this.CheckPasswordPolicy(txtNewPassword.Text))
                    {
                        txtNewPassword.Focus();
                        return;
                    }
                    // The lockout path below calls the same method with true and the failed count
                    // plus one.
                    logon.updateCashier(txtUser.Text, txtNewPassword.Text, false, 0);
                    MessageBox.Show(AppResource.MSG_CASHIERUPDATE, APP_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                    txtUser.Focus();
                    // Returns to login mode and clears all four fields, so the user must sign in
                    // again with the new password.
                    ResetView(false);
                    txtUser.Text = "";
                    txtPassword.Text = "";
                    txtNewPassword.Text = "";
                    txtConfirmPassword.Text = "";
                    txtUser.Focus();
                    PasswordResetFlag = false;
                }
            }
            catch (LoginFailedException ex)
            {
                MessageBox.Show(ex.Message, APP_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                // Undoes this press's increment, so a rejected login does not move intCount toward
                // the gated checks.
                intCount = intCount - 1;
            }
            catch (PermissionException ex)
            {
                // Both counters are zeroed, so the next press starts again below the intCount
                // threshold of 2.
                intCount = 0;
                intFailedLogonAttempts = 0;
                MessageBox.Show(ex.Message, APP_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
            }
            catch (ValidationException ex)
            {
                MessageBox.Show(ex.Message, APP_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                // The service's own flag, set during the failed Logon, decides whether the form
                // moves into reset mode.
                if ((logon.PasswordResetFlag))
                {
                    PasswordResetFlag = true;
                    ResetView(true);
                    txtNewPassword.Focus();
                }

            }
            catch (MessageException ex)
            {
                if (intLockoutAttempts == 0)
                {
                    intLockoutAttempts = 5;
                }
                // && binds tighter than ||. Example: with a limit of 5, an intCount of 6 matches
                // even when no failures are recorded, but the lock message below still requires
                // blnAccountLockedStatus.
                if (intCount > intLockoutAttempts || intFailedLogonAttempts >= intLockoutAttempts && blnAccountLockedStatus)
                {
                    if (blnAccountLockedStatus)
                    {
                        MessageBox.Show(AppResource.MSG_LOGON_ATTEMPTS_FAIL, APP_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                        // Records the failure with the count plus one and returns, so the generic
                        // message below is skipped.
                        logon.updateCashier(txtUser.Text, txtPassword.Text, true, intFailedLogonAttempts + 1);
                        txtUser.Focus();
                        return;
                    }
                }
                MessageBox.Show(ex.Message, APP_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                // Every other MessageException also records a failed attempt with the count plus
                // one.
                logon.updateCashier(txtUser.Text, txtPassword.Text, true, intFailedLogonAttempts + 1);
                txtUser.Focus();
            }
        }

        /// <summary>
        /// True shows the new-password fields and disables the user, password and Cancel controls;
        /// cmdChangePassword_Click re-enables Cancel afterwards.
        /// </summary>
        private void ResetView(bool reset)
        {
            lblNewPassword.Visible = reset;
            txtNewPassword.Visible = reset;
            lblConfirmPassword.Visible = reset;
            txtConfirmPassword.Visible = reset;
            txtUser.Enabled = !reset;
            txtPassword.Enabled = !reset;
            cmdCancel.Enabled = !reset;
        }

        #region Event Handlers
        private void frmLogin_Shown(object sender, System.EventArgs e)
        {
            // Read-only fields mean nothing can be typed, so focus goes to OK and Enter submits at
            // once.
            if (txtUser.ReadOnly)
            {
                cmdOK.Focus();
            }
        }
        #endregion

        /// <summary>
        /// This function is used Check Password Policy.
        /// </summary>
        private bool CheckPasswordPolicy(string inputPassword)
        {
            // Reads the configuration afresh on each call; an empty table means no policy, and the
            // method returns true at the end.
            DataTable dtPwdConfig = logon.PasswordconfigDetails();
            if (dtPwdConfig.Rows.Count > 0)
            {
                var dr = dtPwdConfig.Rows[0];
                bool blnComplexityRequired = Convert.ToBoolean(dr["ComplexityRequired"]);
                int intPasswordLength = Convert.ToInt32(dr["PasswordLength"]);
                int intNoOfUpperCase = Convert.ToInt32(dr["NoOfUpperCase"]);
                int intNoOfNumeric = Convert.ToInt32(dr["NoOfNumeric"]);
                int intNoOfSpecialChar = Convert.ToInt32(dr["NoOfSpecialChar"]);
                int KeepPasswordHistory = Convert.ToInt32(dr["KeepPasswordHistory"]);

                var configPolicy = new Configuration_PasswordPolicy
                {
                    NoOfUpperCase = intNoOfUpperCase,
                    NoOfNumeric = intNoOfNumeric,
                    NoOfSpecialChar = intNoOfSpecialChar,
                    PasswordLength = intPasswordLength,
                    KeepPasswordHistory = KeepPasswordHistory,
                    ComplexityRequired = blnComplexityRequired
                };

                // int.Parse throws if position 5 of the cashier details is not numeric, and that
                // exception reaches the OK handler's catches.
                int cashierID = int.Parse(logon.CashierDetails(new NetworkCredential(txtUser.Text, txtPassword.Text))[5]);

                string message = string.Empty;
                // Validate receives the policy, fills message by reference, and calls back for the
                // history check; the callback returns false without a lookup when
                // KeepPasswordHistory is 0 or less.
                var passwordPolicy = PasswordPolicesFactory.Validate(inputPassword, configPolicy,
                    ref message,
                    () =>
                    {
                        return KeepPasswordHistory <= 0
                            ? false
                            : MELDADEXStoreEntityFramework.Instance.PasswordHistoryService.CheckPasswordHistoryByCashierIDAndPassword(cashierID, inputPassword, KeepPasswordHistory);
                    });

                if (!passwordPolicy)
                {
                    // Shows the text that Validate placed in message.
                    MessageBox.Show(message, AppResource.PASSWORD_POLICY_TITLE,
                                MessageBoxButtons.OK, MessageBoxIcon.Error);

                    txtNewPassword.Focus();
                    return false;
                }
                return true;
            }
            return true;
        }

        /// <summary>
        /// This function is used to check if Password is going to be Expire.
        /// </summary>
        private bool CheckPasswordExpiry(DataTable dtPwdConfig)
        {
            var result = false;
            // Returns true only when a row exists, PasswordExpireCheck is set and
            // CheckIfPasswordRequiresChange agrees, using index 0 of the cashier details as the
            // last change date.
            if (dtPwdConfig.Rows.Count > 0)
            {
                var dr = dtPwdConfig.Rows[0];

                bool blnPWDExpireCheck = Convert.ToBoolean(dr["PasswordExpireCheck"]);
                int intReminderPeriod = Convert.ToInt32(dr["ReminderPeriod"]);
                int intPasswordWillExpire = Convert.ToInt32(dr["PasswordWillExpire"]);
                if (blnPWDExpireCheck)
                {
                    System.DateTime DtPasswordLastChanged = Convert.ToDateTime
                                          (logon.CashierDetails(new NetworkCredential(txtUser.Text, txtPassword.Text))[0]);
                    if (PasswordPolicesFactory.CheckIfPasswordRequiresChange(new Configuration_PasswordPolicy
                    {
                        PasswordExpireCheck = blnPWDExpireCheck,
                        PasswordWillExpire = intPasswordWillExpire,
                        ReminderPeriod = intReminderPeriod
                    }, DtPasswordLastChanged))
                    {
                        // The message is formatted with ReminderPeriod; the form then enters reset
                        // mode, and the Change Password button is disabled.
                        MessageBox.Show(string.Format(AppResource.MSG_FORCETOCHANGEPASSWORD, intReminderPeriod),
                                        AppResource.MSG_PASSWORDEXPIRY_TITLE,
                                        MessageBoxButtons.OK, MessageBoxIcon.Question);

                        this.PasswordResetFlag = true;
                        this.ResetView(true);
                        this.cmdChangePassword.Enabled = false;
                        result = true;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// cmdCancel has DialogResult Cancel, which would close the form; in reset mode this
        /// handler sets None so the form stays open and returns to login mode.
        /// </summary>
        private void cmdCancel_Click(object sender, System.EventArgs e)
        {
            if (PasswordResetFlag)
            {
                this.ResetView(false);

                this.DialogResult = System.Windows.Forms.DialogResult.None;
                this.PasswordResetFlag = false;
            }
            else
                this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        }

        /// <summary>
        /// Signs the user in and then opens reset mode on request, without closing the dialog.
        /// </summary>
        private void cmdChangePassword_Click(object sender, System.EventArgs e)
        {
            try
            {
                DataTable dtPwdConfig = logon.PasswordconfigDetails();
                if (dtPwdConfig.Rows.Count > 0)
                {
                    intLockoutAttempts = Convert.ToInt16(dtPwdConfig.Rows[0]["LockOutAttempts"]);
                    blnAccountLockedStatus = Convert.ToBoolean(dtPwdConfig.Rows[0]["AccountLockedCheck"]);
                }

                List<string> cashierDetail = logon.CashierDetails(new NetworkCredential(txtUser.Text, txtPassword.Text));
                intFailedLogonAttempts = Convert.ToInt16(cashierDetail[1]);

                // Locked accounts are refused with a PermissionException before Logon is
                // attempted.
                if (intFailedLogonAttempts >= intLockoutAttempts && blnAccountLockedStatus)
                {
                    throw new PermissionException(AppResource.MSG_ACCOUNTLOCKED);
                }

                // Logon must succeed before the form switches modes; a rejection throws and leaves
                // the view unchanged.
                logon.Logon(new NetworkCredential(txtUser.Text, txtPassword.Text));
                PasswordResetFlag = true;
                ResetView(true);
                // Re-enables the Cancel button that ResetView(true) disabled, so the user can
                // leave reset mode.
                cmdCancel.Enabled = true;

                int PasswordHistory = 0;

                // When index 5 parses as an integer, the current password is encrypted and stored
                // in password history under that ID with the current time.
                if (int.TryParse(cashierDetail[5], out PasswordHistory))
                {
                    var encryptedpassword = Cryptographer.Encrypt(txtPassword.Text);
                    MELDADEXStoreEntityFramework.Instance.PasswordHistoryService.Create(new MELDADEX.Store.Core.EntityFramework.Models.PasswordHistoryModel { ID = PasswordHistory, Password = encryptedpassword, LastUpdated = DateTime.Now });
                };
            }
            catch (MessageException ex)
            {
                MessageBox.Show(ex.Message, APP_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
            }
        }
    }
}
