/*
 * Runs a login dialog that signs a user in or changes their password, and builds that dialog's
 * controls in code onto a supplied UserLoginForm. Initialize must run first: it stores the form,
 * creates and places every control and wires the Load and button handlers, and the CentralUser
 * setter writes through to that form. On Load the dialog starts in sign-in mode and asks the
 * controller to prepare the user. The OK handler then works in one of two modes chosen by
 * checkNewPasswordFlag, sign in or change password, and sends each check and update to the
 * controller. The code reads CentralUser and CentralConfiguration right after passing this object
 * to the controller's InitializeAsync, so it depends on them being filled by then.
 */
using MELDADEX.APP.Core;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Manager.WinBase;
using MELDADEX.Central.Manager.WinUI.Forms;
using MELDADEX.Central.Models.Configuration;
using MELDADEX.Central.Models.Security;
using System;
using System.ComponentModel;
using System.Net;
using System.Windows.Forms;
using Resources = MELDADEX.APP.Resources;
using MELDADEX.Central.Manager.UiControllers;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.Misc;

namespace MELDADEX.Central.Manager.WinUI.ViewManagers
{
    /// <summary>
    /// Acts as the view manager for UserLoginForm and as the ICentralUserModel that the controller
    /// receives, so the user and configuration it loads are held here and read by the click
    /// handlers.
    /// </summary>
    public class UserLoginDetailFormViewManager : IViewManager<UserLoginForm>, ICentralUserModel
    {
        #region Private Fields
        /// <summary>
        /// Declaring variables
        /// </summary>
        bool checkNewPasswordFlag = false;
        /// <summary>
        /// Lockout settings and the last-updated time are copied here from configDetails when the
        /// form loads; the OK handler's lockout tests read CentralConfiguration instead.
        /// </summary>
        int LockOutAttempts;
        bool CheckAccountLocked;
        int LockOutPeriod;
        DateTime lastUpdate;
        /// <summary>
        /// User record for the name being signed in; the CentralUser setter also copies it onto the
        /// form.
        /// </summary>
        private HQUserModel _CentralUser;
        /// <summary>
        /// Configuration read once in the Load handler; when it is null the lockout fields keep
        /// their defaults of 0 and false.
        /// </summary>
        private ConfigurationModel _configurationDetails;
        private UltraButton cmdChangePassword;
        private UltraPictureBox ultraPictureBox1;
        private UltraLabel lblNewPassword;
        private UltraLabel lblConfirmPassword;
        private UltraTextEditor txtNewPassword;
        private UltraTextEditor txtConfirmPassword;
        private Label lblPassword;
        private UltraTextEditor txtPassword;
        private Label lblUser;
        private UltraTextEditor txtUser;
        private UltraButton cmdOK;
        private UltraButton cmdCancel;
        private Label lblVersion;
        private Label lblTitle;
        private readonly BaseCardViewManager _cardViewManager;
        /// <summary>
        /// Controller that does every credential, lockout, licence and password-policy check and
        /// each password or failed-attempt update for this dialog.
        /// </summary>
        private readonly UserLoginDetailController _controller;
        private UserLoginForm _form;

        #endregion Private Fields

        #region Public Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="UserLoginDetailFormViewManager"/> class.
        /// </summary>
        /// <param name="cardViewManager">The card view manager.</param>
        /// <param name="controller">The login controller.</param>
        public UserLoginDetailFormViewManager(BaseCardViewManager cardViewManager, UserLoginDetailController controller)
        {
            _cardViewManager = cardViewManager;
            _controller = controller;
        }

        #endregion Public Constructors

        #region Public Properties

        /// <summary>
        /// Gets or sets the central user.
        /// </summary>
        /// <value>The central user.</value>
        public HQUserModel CentralUser
        {
            get
            {
                return _CentralUser;
            }

            set
            {
                _CentralUser = value;
                // Needs Initialize to have run first, because _form is only set there and a null
                // form would throw on this assignment.
                _form.LoggedUser = value;
            }
        }

        /// <summary>
        /// Gets or sets the configuration details.
        /// </summary>
        /// <value>The configuration details.</value>
        public ConfigurationModel configDetails
        {
            get
            {
                return _configurationDetails;
            }

            set
            {
                _configurationDetails = value;
            }
        }

        /// <summary>
        /// Source of the lockout threshold and the AccountLockedCheck switch used by both branches
        /// of the OK handler.
        /// </summary>
        public CentralConfigurationModel CentralConfiguration { get; set; }

        #endregion Public Properties

        #region Private Methods

        /// <summary>
        /// Changecontrols the status.
        /// </summary>
        private void ChangecontrolStatus(bool status)
        {
            // True shows the new and confirm password fields for change-password mode and disables
            // the user name and Cancel; false reverses this for sign-in mode. Callers that pass
            // true enable Cancel again themselves so the user can back out.
            lblNewPassword.Visible = status;
            txtNewPassword.Visible = status;
            lblConfirmPassword.Visible = status;
            txtConfirmPassword.Visible = status;
            txtUser.Enabled = !status;
            cmdCancel.Enabled = !status;
        }    

        /// <summary>
        /// Handles the Load event of the _form control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private async void _formLoad(object sender, EventArgs e)
        {
            // Copies lockout settings only when configuration was supplied, so a missing
            // configuration leaves the fields unset instead of throwing.
            if (_configurationDetails != null)
            {
                LockOutAttempts = _configurationDetails.LockOutAttempts;
                CheckAccountLocked = _configurationDetails.AccountLockedCheck;
                LockOutPeriod = _configurationDetails.LockOutPeriod;
                lastUpdate = _configurationDetails.LastUpdated;
            }
            // Every load starts in sign-in mode with the new-password fields hidden, whatever
            // state a previous showing left.
            ChangecontrolStatus(false);
            checkNewPasswordFlag = false;
            // The version label is filled only after the controller's preparation finishes,
            // because the handler waits here.
            await _controller.PrepareCentralUserAsync();

            // Shows the running assembly's four-part version number.
            lblVersion.Text = "Version : " + System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString();
        }

        /// <summary>
        /// Handles the Click event of the cmdOK control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private async void CmdOKClick(object sender, EventArgs e)
        {
            try
            {
                string errorMessage;
                // The flag picks the mode: false signs in with user and password, true changes the
                // password using the new and confirm fields.
                if (!checkNewPasswordFlag)
                {
                    // Checks the entered user and password first; on an error the message is shown
                    // and focus returns to the user box, and no failed attempt is counted because
                    // the handler returns before the catch blocks.
                    if ((errorMessage = await _controller.ValidateOrGetErrorMessageAsync(new NetworkCredential(txtUser.Text,txtPassword.Text))) != null)
                    {
                        MessageBox.Show(errorMessage, Resources.CentralResource.LBL_CENTRAL_OPR_MANAGER, MessageBoxButtons.OK, MessageBoxIcon.Hand);

                        txtUser.Focus();
                        return;
                    }
                    // Passes this object to the controller with the user name; the lockout tests
                    // below read CentralUser and CentralConfiguration as they are after this call.
                    await _controller.InitializeAsync(this,txtUser.Text);
                    // If the account is at or over the limit, the controller is asked to update
                    // the failed-attempt count for an ended lockout period and the user is
                    // reloaded. For example, with LockOutAttempts 3 and FailedLogonAttempts 3 the
                    // test passes, the update runs, and the reload shows whether the count
                    // changed.
                    if (CentralUser.FailedLogonAttempts >= CentralConfiguration.LockOutAttempts && CentralConfiguration.AccountLockedCheck)
                    {
                        await _controller.UpdateFailedLogonAttemptsAfterLockOutPeriod();
                        await _controller.InitializeCentralUser(txtUser.Text);
                    }

                    // Repeats the test on the reloaded user; if the count is still at the limit,
                    // sign-in stops with the lockout message and the password is never checked.
                    if (CentralUser.FailedLogonAttempts >= CentralConfiguration.LockOutAttempts && CentralConfiguration.AccountLockedCheck)
                    {
                        throw new MessageException(Resources.AppResource.MSG_LOGON_ATTEMPTS_FAIL);
                    }
                    // Password errors are thrown as MessageException so the catch block can raise
                    // the failed-attempt count when the message matches the invalid-login text.
                    if ((errorMessage = await _controller.ValidateLoginPassOrGetErrorMessageAsync(txtPassword.Text,this)) != null)
                    {
                        throw new MessageException(errorMessage);
                    }
                    else if (CentralUser.PasswordResetFlag)
                    {
                        // Uses the translated reset text when one exists, and the built-in English
                        // text otherwise.
                        errorMessage = Resources.ResAppText.Text("MSG_CASHIER_PASSRESETFLAG") != null ? Resources.ResAppText.Text("MSG_CASHIER_PASSRESETFLAG") : "Due to system changes or because this is the first time you have logged on, you must change your password. Speak to your manager or the system administrator for more information about the current password policy.";

                        // A ValidationException does not end the attempt: its catch block switches
                        // the dialog into change-password mode.
                        throw new ValidationException(errorMessage);
                    }
                    else if ((errorMessage = await _controller.ValidateCurrentPassword()) != null)
                    {
                        throw new ValidationException(errorMessage);
                    }
                    // Its return value is not read, so this call only stops sign-in if it throws,
                    // and then the general catch block shows the message.
                    _controller.ValidateUserLicense(_CentralUser.ID);
                    // Publishes the signed-in user before the dialog result is set; on a modal
                    // form, setting DialogResult to OK closes the dialog.
                    Manager.WinUI.Helper.Global.LoggedUser = _CentralUser;
                    _form.DialogResult = DialogResult.OK;
                }
                else if ((errorMessage = await _controller.ValidateNewPassOrGetErrorMessageAsync(txtNewPassword.Text, txtConfirmPassword.Text, this)) != null)
                {
                    MessageBox.Show(errorMessage, Resources.CentralResource.LBL_CENTRAL_OPR_MANAGER, MessageBoxButtons.OK, MessageBoxIcon.Hand);

                    txtUser.Focus();
                    return;
                }
                else
                {
                    // Change-password mode loads the user again for the name now typed.
                    await _controller.InitializeAsync(this, txtUser.Text);
                    // The same lockout rule as sign-in applies before the current password is checked.
                    if (CentralUser.FailedLogonAttempts >= CentralConfiguration.LockOutAttempts && CentralConfiguration.AccountLockedCheck)
                    {
                        await _controller.UpdateFailedLogonAttemptsAfterLockOutPeriod();
                        await _controller.InitializeCentralUser(txtUser.Text);
                    }
                    if (CentralUser.FailedLogonAttempts >= CentralConfiguration.LockOutAttempts && CentralConfiguration.AccountLockedCheck)
                    {
                        throw new MessageException(Resources.AppResource.MSG_LOGON_ATTEMPTS_FAIL);
                    }
                    // The old password must still be correct, and a wrong one goes through the
                    // same failed-attempt counting as a sign-in.
                    if ((errorMessage = await _controller.ValidateLoginPassOrGetErrorMessageAsync(txtPassword.Text, this)) != null)
                    {
                        throw new MessageException(errorMessage);
                    }
                    else if ((errorMessage = await _controller.ValidateDifferrentPassOrGetErrorMessageAsync(txtNewPassword.Text, this)) != null)
                    {
                        MessageBox.Show(errorMessage, Resources.CentralResource.LBL_CENTRAL_OPR_MANAGER, MessageBoxButtons.OK, MessageBoxIcon.Hand);

                        txtUser.Focus();
                        return;
                    }
                    else
                    {
                        string newPassword = txtNewPassword.Text;
                        // Checks the new password against the password policy for this user's ID;
                        // a rejection leaves the dialog in change-password mode.
                        if ((errorMessage = await _controller.ValidateForCentralUserByPasswordPolicy(_CentralUser.ID, newPassword)) != null)
                        {
                            MessageBox.Show(errorMessage, Resources.CentralResource.LBL_CENTRAL_OPR_MANAGER,
                                    MessageBoxButtons.OK, MessageBoxIcon.Hand);

                            txtUser.Focus();
                            return;
                        }
                        else
                        {
                            // After the password is saved, the dialog returns to sign-in mode with
                            // all four text boxes cleared, so the user signs in again with the new
                            // password.
                            await _controller.UpdateNewPassword(_CentralUser, txtNewPassword.Text);
                            MessageBox.Show(Resources.CentralResource.MSG_HQUSER_PASSWORD_UPDATE, Resources.CentralResource.LBL_CENTRAL_OPR_MANAGER,
                                    MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

                            ChangecontrolStatus(false);
                            txtNewPassword.Text = txtConfirmPassword.Text = txtPassword.Text = txtUser.Text = string.Empty;
                            checkNewPasswordFlag = false;
                        }
                    }
                }
            }
            catch (ValidationException exvalidation)
            {
                // The reset flag chooses the title and icon: the operation-manager title for a
                // required reset, and the password-expiry title with a question icon otherwise.
                if (CentralUser.PasswordResetFlag)
                {
                    MessageBox.Show(exvalidation.Message, Resources.CentralResource.LBL_CENTRAL_OPR_MANAGER,
                                MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
                }
                else
                {
                    MessageBox.Show(exvalidation.Message, Resources.AppResource.MSG_PASSWORDEXPIRY_TITLE,
                                    MessageBoxButtons.OK, MessageBoxIcon.Question);
                }
                // Both kinds of ValidationException put the dialog into change-password mode and
                // enable Cancel again, which ChangecontrolStatus(true) had disabled.
                ChangecontrolStatus(true);
                checkNewPasswordFlag = true;
                cmdCancel.Enabled = true;
                txtNewPassword.Focus();
                return;
            }
            catch (MessageException exData)
            {
                // The message is shown under the login title for lockout, wrong-password and other
                // controller errors alike.
                MessageBox.Show(exData.Message, Resources.AppResource.LBL_LOGIN,
                                    MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
                // The failed count rises only when the message matches the invalid-login text,
                // ignoring case. It is written as the current count plus one, so 2 becomes 3; with
                // a limit of 3 the next attempt then meets the lockout test.
                if (exData.Message.Equals(Resources.AppResource.ERR_LOGIN_USER, StringComparison.OrdinalIgnoreCase))
                {
                    await _controller.UpdateFailedLogonAttempts(_CentralUser, _CentralUser.FailedLogonAttempts + 1);
                }
                txtUser.Focus();
                return;
            }
            catch (Exception ex)
            {
                // Any other error, such as one thrown from the licence check, is shown as plain
                // text and leaves the user on the dialog.
                MessageBox.Show(ex.Message, Resources.AppResource.LBL_LOGIN);
                txtUser.Focus();
                return;
            }
        }

        /// <summary>
        /// Handles the Click event of the CmdChangePassword control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private async void CmdChangePassword_Click(object sender, EventArgs e)
        {
            string errorMessage;
            // Uses the same user and password check as sign-in before allowing a change; the
            // password itself is verified only when OK is pressed in change-password mode.
            if ((errorMessage = await _controller.ValidateOrGetErrorMessageAsync(new NetworkCredential(txtUser.Text, txtPassword.Text))) != null)
            {
                MessageBox.Show(errorMessage, Resources.CentralResource.LBL_CENTRAL_OPR_MANAGER, MessageBoxButtons.OK, MessageBoxIcon.Hand);

                txtUser.Focus();
                return;
            }
            // Enters change-password mode, and the next OK click runs the change branch.
            ChangecontrolStatus(true);
            cmdCancel.Enabled = true;
            checkNewPasswordFlag = true;
        }

        /// <summary>
        /// Handles the Click event of the cmdCancel control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void CmdCancel_Click(object sender, EventArgs e)
        {
            // In change-password mode, Cancel returns to sign-in mode instead of closing the
            // dialog.
            if (checkNewPasswordFlag)
            {
                ChangecontrolStatus(false);
                // Needed because cmdCancel carries DialogResult.Cancel and is the form's
                // CancelButton, so without this reset the click would also close the dialog.
                _form.DialogResult = DialogResult.None;
                checkNewPasswordFlag = false;
                txtNewPassword.Text = txtConfirmPassword.Text = txtPassword.Text = txtUser.Text = string.Empty;
            }
            else
            {
                // In sign-in mode, Cancel closes the dialog with a Cancel result, which is the
                // only way out because the form has no control box.
                _form.DialogResult = DialogResult.Cancel;
                _form.Close();
            }
        }
        #endregion Private Methods

        #region Form Designer

        /// <summary>
        /// Initializes the specified form.
        /// </summary>
        /// <param name="form">The form.</param>
        /// <param name="container">The container.</param>
        public void Initialize(UserLoginForm form, IContainer container)
        {
            // Keeps the form so the handlers and the CentralUser setter can reach it; this must
            // happen before anything else touches _form.
            _form = form;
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
            // Layout is suspended while controls are placed and resumed at the end, so the form
            // lays out once.
            this._form.SuspendLayout();
            // 
            // lblPassword
            // 
            this.lblPassword.BackColor = System.Drawing.Color.Transparent;
            this.lblPassword.Location = new System.Drawing.Point(183, 94);
            this.lblPassword.Name = "lblPassword";
            this.lblPassword.Size = new System.Drawing.Size(99, 16);
            this.lblPassword.TabIndex = 8;
            this.lblPassword.Text = MELDADEX.APP.Resources.AppResource.LBL_PASSWORD + ":";
            // 
            // txtPassword
            // 
            this.txtPassword.Location = new System.Drawing.Point(288, 94);
            this.txtPassword.Name = "txtPassword";
            // Masks the password entry; the new and confirm entries below are masked the same way.
            this.txtPassword.PasswordChar = '*';
            this.txtPassword.Size = new System.Drawing.Size(156, 21);
            this.txtPassword.TabIndex = 1;
            // Entry limits are 20 characters for each password box and 30 for the user name.
            this.txtPassword.MaxLength = 20;
            // 
            // lblUser
            // 
            this.lblUser.BackColor = System.Drawing.Color.Transparent;
            this.lblUser.Location = new System.Drawing.Point(183, 68);
            this.lblUser.Name = "lblUser";
            this.lblUser.Size = new System.Drawing.Size(99, 16);
            this.lblUser.TabIndex = 6;
            this.lblUser.Text = MELDADEX.APP.Resources.AppResource.LBL_USER_ID;
            // 
            // txtUser
            // 
            this.txtUser.Location = new System.Drawing.Point(288, 68);
            this.txtUser.Name = "txtUser";
            this.txtUser.Size = new System.Drawing.Size(156, 21);
            this.txtUser.TabIndex = 0;
            this.txtUser.MaxLength = 30;
            // 
            // cmdOK
            // 
            this.cmdOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdOK.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Automatic;
            this.cmdOK.Location = new System.Drawing.Point(286, 184);
            this.cmdOK.Name = "cmdOK";
            this.cmdOK.Size = new System.Drawing.Size(76, 23);
            this.cmdOK.TabIndex = 2;
            this.cmdOK.Text = MELDADEX.APP.Resources.AppResource.BTN_OK;
            // OK is the only path into the sign-in and change-password logic, and it is also
            // reached with Enter through AcceptButton.
            this.cmdOK.Click += new System.EventHandler(this.CmdOKClick);
            // 
            // cmdCancel
            // 
            this.cmdCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdCancel.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Automatic;
            // Because of this setting, a click or Escape would close the dialog unless the Cancel
            // handler resets DialogResult.
            this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cmdCancel.Location = new System.Drawing.Point(368, 184);
            this.cmdCancel.Name = "cmdCancel";
            this.cmdCancel.Size = new System.Drawing.Size(76, 23);
            this.cmdCancel.TabIndex = 3;
            this.cmdCancel.Text = MELDADEX.APP.Resources.AppResource.CMD_CANCEL;
            this.cmdCancel.Click += new System.EventHandler(this.CmdCancel_Click);
            // 
            // lblVersion
            // 
            this.lblVersion.BackColor = System.Drawing.Color.Transparent;
            this.lblVersion.Location = new System.Drawing.Point(183, 44);
            this.lblVersion.Name = "lblVersion";
            this.lblVersion.Size = new System.Drawing.Size(256, 16);
            this.lblVersion.TabIndex = 10;
            // 
            // lblTitle
            // 
            this.lblTitle.BackColor = System.Drawing.Color.Transparent;
            this.lblTitle.Location = new System.Drawing.Point(183, 23);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(256, 16);
            this.lblTitle.TabIndex = 9;
            this.lblTitle.Text = MELDADEX.APP.Resources.CentralResource.LBL_CENTRAL_TITLE;
            // 
            // ultraPictureBox1
            // 
            this.ultraPictureBox1.BorderShadowColor = System.Drawing.Color.Empty;
            // The picture box starts slightly off the top-left edge and covers the left part of
            // the dialog.
            this.ultraPictureBox1.Image = global::MELDADEX.Central.Manager.WinUI.Properties.Resources.UltraPictureBox1_Image;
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
            this.lblNewPassword.Text = MELDADEX.APP.Resources.AppResource.LBL_NEWPASSWORD;
            // 
            // lblConfirmPassword
            // 
            this.lblConfirmPassword.Location = new System.Drawing.Point(183, 146);
            this.lblConfirmPassword.Name = "lblConfirmPassword";
            this.lblConfirmPassword.Size = new System.Drawing.Size(99, 16);
            this.lblConfirmPassword.TabIndex = 13;
            this.lblConfirmPassword.Text = MELDADEX.APP.Resources.AppResource.FRM_LOGIN_CNFP;
            this.txtConfirmPassword.PasswordChar = '*';
            // 
            // txtNewPassword
            // 
            this.txtNewPassword.Location = new System.Drawing.Point(288, 120);
            this.txtNewPassword.Name = "txtNewPassword";
            this.txtNewPassword.Size = new System.Drawing.Size(155, 21);
            this.txtNewPassword.PasswordChar = '*';
            this.txtNewPassword.TabIndex = 14;
            this.txtNewPassword.MaxLength = 20;
            // 
            // txtConfirmPassword
            // 
            this.txtConfirmPassword.Location = new System.Drawing.Point(289, 146);
            this.txtConfirmPassword.Name = "txtConfirmPassword";
            this.txtConfirmPassword.PasswordChar = '*';
            this.txtConfirmPassword.Size = new System.Drawing.Size(155, 21);
            this.txtConfirmPassword.TabIndex = 15;
            this.txtConfirmPassword.MaxLength = 20;
            // 
            // cmdChangePassword
            // 
            this.cmdChangePassword.Location = new System.Drawing.Point(170, 184);
            this.cmdChangePassword.Name = "cmdChangePassword";
            this.cmdChangePassword.Size = new System.Drawing.Size(110, 23);
            this.cmdChangePassword.TabIndex = 16;
            this.cmdChangePassword.Text = MELDADEX.APP.Resources.AppResource.LBL_CHANGE_PASSWORD;
            this.cmdChangePassword.Click += new System.EventHandler(this.CmdChangePassword_Click);
            // 
            // frmLogin
            // 
            this._form.AcceptButton = this.cmdOK;
            this._form.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this._form.CancelButton = this.cmdCancel;
            this._form.ClientSize = new System.Drawing.Size(454, 219);
            // Removing the control box leaves Cancel or a successful sign-in as the only ways to
            // close the dialog.
            this._form.ControlBox = false;
            // Controls added later sit further back in WinForms, so the picture box, added last,
            // lies behind the transparent labels.
            this._form.Controls.Add(this.cmdChangePassword);
            this._form.Controls.Add(this.txtConfirmPassword);
            this._form.Controls.Add(this.txtNewPassword);
            this._form.Controls.Add(this.lblConfirmPassword);
            this._form.Controls.Add(this.lblNewPassword);
            this._form.Controls.Add(this.lblVersion);
            this._form.Controls.Add(this.lblTitle);
            this._form.Controls.Add(this.cmdCancel);
            this._form.Controls.Add(this.cmdOK);
            this._form.Controls.Add(this.lblPassword);
            this._form.Controls.Add(this.txtPassword);
            this._form.Controls.Add(this.lblUser);
            this._form.Controls.Add(this.txtUser);
            this._form.Controls.Add(this.ultraPictureBox1);
            this._form.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this._form.Name = "frmLogin";
            this._form.ShowInTaskbar = false;
            this._form.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this._form.Text = MELDADEX.APP.Resources.AppResource.LBL_LOGIN;
            // Wires Load so lockout settings, mode and version label are set each time the form is
            // shown.
            this._form.Load += new System.EventHandler(this._formLoad);
            ((System.ComponentModel.ISupportInitialize)(this.txtPassword)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtUser)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtNewPassword)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtConfirmPassword)).EndInit();
            // Ends the layout suspension begun above and applies the pending layout.
            this._form.ResumeLayout(false);
            this._form.PerformLayout();
        }

        #endregion Form Designer
    }
}
