/*
 * Runs a cashier sign-in dialog. It looks up the cashier by the typed user ID through the
 * registered ISecurity service, refuses locked-out accounts, checks the password, warns about
 * password expiry and forces a change when the reset flag is set. On success it either signs the
 * cashier into the transaction or, in override mode, swaps the transaction's cashier. The dialog
 * switches between three views through the ChangeTo* methods; each one sets `_loginMode`, clears
 * the error text and all password fields, and moves keyboard focus to a control of the
 * `ILoginDialogView` taken from ServiceProvider. OnInit disables transaction code input, and the
 * close paths turn it back on.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Input;
using SelneRia.POS.Core.BaseDialogs;
using SelneRia.POS.Core.Helpers;
using SelneRia.POS.Core.Shared;
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Commands;
using SelneRia.POS.Core.Shared.Contracts.Arguments;
using SelneRia.POS.Core.Shared.Contracts.Extensions;
using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Core.Shared.Contracts.Views;
using SelneRia.POS.Core.Shared.Resources;

namespace SelneRia.POS.Views.Dialogs.ViewModels
{
    public class LoginDialogViewModel : RHDialogViewModelBase
    {
        #region Enum

        /// <summary>
        /// Result of GetUserLoginMode, which OnLogin and OnChangePasswordCommand switch on.
        /// </summary>
        private enum UserLoginMode
        {
            NewUserLogin,
            NormalLogin,
            ChangePassword,
            WrongUserId,
        }

        /// <summary>
        /// Which view is shown; it decides what CanExecuteLogin requires and what cancel does.
        /// </summary>
        private enum LoginWindowMode
        {
            Login,
            PasswordChange,
            NewPassword,
        }

        #endregion


        #region Private Member Variable

        /// <summary>
        /// Set only by the ChangeTo* methods, so it always matches the IsNormalLogin,
        /// IsNewUserLogin and IsChangePassword flags they set.
        /// </summary>
        private LoginWindowMode _loginMode;

        /// <summary>
        /// May stay null when no view is registered, so every focus call checks it first.
        /// </summary>
        private ILoginDialogView _loginDialogView;

        private string _userName;

        /// <summary>
        /// Starts as "" so the first login check sends an empty string rather than null when no
        /// password was typed.
        /// </summary>
        private string _password = "";

        private string _newPassword;

        private bool _isNewUserLogin;

        private bool _isChangePassword;

        private string _loginErrorMessage;

        private bool _hasLoginErrorMessage;

        private string _confirmPassword;

        /// <summary>
        /// Set by both successful-close paths; once true, OnChangeToChangePassword shows the
        /// user-not-found message instead of checking the password.
        /// </summary>
        private bool _isLoggedIn;

        private bool _isNormalLogin;

        private bool _isCashierOverride;

        #endregion


        #region Constructor

        /// <summary>
        /// The ISecurity service is used without a null check right after lookup, so it must be
        /// registered before this dialog is built.
        /// </summary>
        public LoginDialogViewModel()
        {
            // default view--new user login
            IsNewUserLogin = true;

            // get the security service
            if (ServiceProvider.IsRegistered(typeof (ISecurity)))
            {
                SecurityModel = ServiceProvider.GetService(typeof (ISecurity)) as ISecurity;
            }

            // Set back to false by both successful-close methods.
            SecurityModel.IsShowing = true;

            // if the login dialog registered
            if (ServiceProvider.IsRegistered(typeof (ILoginDialogView)))
            {
                _loginDialogView = ServiceProvider.GetService(typeof (ILoginDialogView)) as ILoginDialogView;
            }

            // Default login flow
            ChangeToNormalLoginView();
        }

        #endregion


        #region Properties

        #region UserName

        public string UserName
        {
            get { return _userName; }
            // A null assignment is ignored and keeps the previous user name, so every
            // IsNullOrEmpty check on UserName effectively tests only for the empty string.
            set
            {
                if ((value != null) && value != _userName)
                {
                    _userName = value;
                    NotifyPropertyChanged("UserName");
                }
            }
        }

        #endregion

        #region Password

        public string Password
        {
            get { return _password; }
            set
            {
                _password = value;
                NotifyPropertyChanged("Password");
            }
        }

        #endregion

        #region Confirm Password

        public string ConfirmPassword
        {
            get { return _confirmPassword; }
            set
            {
                if (value != _confirmPassword)
                {
                    _confirmPassword = value;
                }
                NotifyPropertyChanged("ConfirmPassword");
            }
        }

        #endregion

        #region New Password

        public string NewPassword
        {
            get { return _newPassword; }
            // Raises the change notification even when the value is unchanged. The same holds for
            // ConfirmPassword, which is compared against this value in ValidateConfirmPassword.
            set
            {
                if (value != _newPassword)
                {
                    _newPassword = value;
                }
                NotifyPropertyChanged("NewPassword");
            }
        }

        #endregion

        #region Dialog Events

        private bool _canCancel;

        /// <summary>
        /// Taken from InitLoginDialogArgs in OnInit and combined with "no current cashier" in
        /// OnCanExecuteCancelCommand.
        /// </summary>
        public bool CanCancel
        {
            get { return _canCancel; }
            set
            {
                _canCancel = value;
                NotifyPropertyChanged("CanCancel");
            }
        }

        #endregion


        #region Is Normal Login

        public bool IsNormalLogin
        {
            get { return _isNormalLogin; }
            set
            {
                _isNormalLogin = value;
                NotifyPropertyChanged("IsNormalLogin");
            }
        }

        #endregion

        #region Is New User Login

        public bool IsNewUserLogin
        {
            get { return _isNewUserLogin; }
            set
            {
                _isNewUserLogin = value;
                NotifyPropertyChanged("IsNewUserLogin");
            }
        }

        #endregion

        #region Is Change Password

        public bool IsChangePassword
        {
            get { return _isChangePassword; }
            set
            {
                _isChangePassword = value;
                NotifyPropertyChanged("IsChangePassword");
            }
        }

        #endregion

        #region Login Error Message

        public string LoginErrorMessage
        {
            get { return _loginErrorMessage; }
            set
            {
                _loginErrorMessage = value;
                NotifyPropertyChanged("LoginErrorMessage");
            }
        }

        #endregion

        #region Has Login Error Message

        public bool HasLoginErrorMessage
        {
            get { return _hasLoginErrorMessage; }
            set
            {
                _hasLoginErrorMessage = value;
                NotifyPropertyChanged("HasLoginErrorMessage");
            }
        }

        #endregion

        #region SecurityModel

        public ISecurity SecurityModel { get; set; }

        #endregion

        #region IsCashierOverride

        /// <summary>
        /// When true, a successful login replaces the transaction's cashier rather than signing in
        /// through SecurityModel, and cancel leaves security running.
        /// </summary>
        public bool IsCashierOverride
        {
            get { return _isCashierOverride; }
            set
            {
                _isCashierOverride = value;
                NotifyPropertyChanged("IsCashierOverride");
            }
        }

        #endregion

        #endregion

        #region Command

        /// <summary>
        /// OK Command
        /// </summary>
        private RelayCommand loginCommand;

        /// <summary>
        /// Created lazily on first access, so the view always binds to the same RelayCommand
        /// instance.
        /// </summary>
        public ICommand LoginCommand
        {
            get
            {
                if (loginCommand == null)
                {
                    loginCommand = new RelayCommand(OnLogin, CanExecuteLogin);
                }

                return loginCommand;
            }
        }

        /// <summary>
        /// Every shown path out of GetUserLoginMode is either WrongUserId or NormalLogin. Each call
        /// also looks up the cashier and may create the cashier's external record.
        /// </summary>
        public void OnLogin(object parameter)
        {
            switch (GetUserLoginMode())
            {
                case UserLoginMode.NewUserLogin:
                    ChangeToNewUserLoginView();
                    break;

                case UserLoginMode.NormalLogin:

                    if (IsLockoutAttempts()) // this is tested before validating the password, otherwise an attacker could keep on trying
                    {
                        // The lockout message is formatted with the lockout period in minutes, the
                        // same unit IsLockoutAttempts multiplies by 60.
                        SelvaRel.Show(string.Format(SharedConstants.SECURITY_ACTION_FAILEDLOGONATTEMPTS_MESSAGE, Configuration.LockOutPeriod), SharedConstants.GLOBAL_RMHPOS_TITLE,
                            MessageBoxButton.OK, MessageBoxImage.Exclamation, false);

                        // SelvaRel interferes with the keyboard focus: after closing the failed login attempts dialog,
                        // pressing enter would not trigger the login button, so the focus is restored here
                        if (_loginDialogView != null)
                        {
                            Keyboard.Focus(_loginDialogView.LoginUserID);
                        }
                    }
                    else
                    {
                        // On failure ValidatePasswordOnOK has already shown the error and updated
                        // the cashier's failed-login record, so only focus is restored below.
                        if (ValidatePasswordOnOK(true))
                        {
                            // The cashier is looked up again here, after GetUserLoginMode and
                            // IsLockoutAttempts, because those calls do not return the record.
                            ICashier cashier = SecurityModel.Security_GetCashierByCashierNumber(UserName);

                            if (cashier.PasswordChangedDate != null)
                            {
                                if (SecurityModel.Security_CheckIfPasswordRequiresChange(UserName))
                                {
                                    string reminderMsg = "";
                                    // Expiry decision, for example: 0 or fewer days left shows the
                                    // expired text; 3.5 days left with ReminderPeriod 5 gives Days
                                    // 3, which is at most 5, so the reminder shows 3.5 days; 10
                                    // days left leaves reminderMsg empty.
                                    TimeSpan expiredDays = SecurityModel.Security_GetExpriedDays(cashier);
                                    if (expiredDays.TotalDays <= 0)
                                    {
                                        // Password is expired.
                                        reminderMsg = SharedConstants.SECURITY_ACTION_PASSWORDHASFEXPIRED_MESSAGE;
                                    }
                                    else if (expiredDays.Days <= Configuration.ReminderPeriod)
                                    {
                                        // Password will expire, show reminder.
                                        reminderMsg = string.Format(SharedConstants.SECURITY_ACTION_PASSWORDWILLFEXPIRE_MESSAGE, expiredDays.TotalDays);
                                    }

                                    if (SelvaRel.Show(reminderMsg, SharedConstants.GLOBAL_RMHPOS_TITLE,
                                        MessageBoxButton.YesNo, MessageBoxImage.Asterisk, false) == MessageBoxResult.Yes)
                                    {
                                        // This break leaves the switch, so the login is not
                                        // completed and the dialog stays open on the
                                        // change-password view.
                                        ChangeToChangePasswordView();
                                        break;
                                    }
                                }
                            }

                            if (cashier != null && cashier.PasswordResetFlag)
                            {
                                SelvaRel.Show(SharedConstants.SECURITY_ACTION_PASSWORDRESETFLAG_MESSAGE, SharedConstants.SECURITY_ACTION_CHANGEPASSWORD_MESSAGE,
                                    MessageBoxButton.OK, MessageBoxImage.Exclamation, false);
                                // Passing false disables CancelChangePasswordCommand, so the
                                // cashier cannot go back to the login view without changing the
                                // password.
                                ChangeToChangePasswordView(false);
                            }
                            else
                            {
                                if (IsCashierOverride)
                                {
                                    if (cashier != null && TransactionViewModel.Cashier != null)
                                    {
                                        // Overriding with the cashier already on the transaction
                                        // is refused. The return skips closing and unregistering,
                                        // so the dialog stays open.
                                        if (cashier.CashierId == TransactionViewModel.Cashier.CashierId)
                                        {
                                            SelvaRel.Show(SharedConstants.SECURITY_ACTION_SAMECASHIEROVERRIDE_MESSAGE, SharedConstants.GLOBAL_RMHPOS_TITLE,
                                                MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.OK, false);

                                            return;
                                        }
                                    }

                                    // The dialog is closed first, then the override event is
                                    // raised with the new cashier, and only then is the
                                    // transaction switched to that cashier.
                                    CloseOnCashierOverrideLoginSuccessfully();
                                    Transaction.OnSecurityEvent_CashierOverride_LoginSuccess(cashier);
                                    Transaction.IsCashierOverride = true;
                                    TransactionViewModel.Cashier = cashier;
                                }
                                else
                                {
                                    // In a normal login the dialog closes before the cashier is
                                    // attached to the transaction and before any customer or sales
                                    // rep prompt appears.
                                    CloseOnLoginSuccessfully();

                                    SecurityModel.Security_SetCashierForTransaction(cashier);

                                    if (Transaction.Security.CurrentCashier != null)
                                    {
                                        // The customer or sales rep prompt appears only when a
                                        // cashier is now current and no customer is set yet. The
                                        // flag below then records that the prompt was already
                                        // shown.
                                        if (Transaction.Customer == null)
                                        {
                                            Transaction.Transaction_PromptSelectCustomerOrSalesRep();
                                            SecurityModel.IsPromptedForSelectCustomerAlready = true;
                                        }
                                    }
                                }

                                // unregister the login dialog
                                if (ServiceProvider.IsRegistered(typeof (ILoginDialogView)))
                                {
                                    // Reached after either successful close; in the reset-flag
                                    // path the view stays registered because the dialog stays
                                    // open.
                                    ServiceProvider.UnRegisterService(typeof (ILoginDialogView));
                                }
                            }
                        }
                        else
                        {
                            if (_loginDialogView != null)
                            {
                                Keyboard.Focus(_loginDialogView.LoginUserID);
                            }
                        }
                    }
                    break;

                case UserLoginMode.ChangePassword:
                     ChangeToChangePasswordView();
                    break;

                case UserLoginMode.WrongUserId:
                    // The invalid-login event is raised with the typed ID. The error is shown
                    // after the view change, because ChangeToNormalLoginView clears any message
                    // first.
                    Transaction.OnSecurityEvent_InvalidLogin(UserName);
                    ChangeToNormalLoginView();
                    ShowErrorMessage(SharedConstants.SECURITY_ACTION_PASSWORDINCORRECT_MESSAGE);
                    break;
            }
        }

        /// <summary>
        /// The NewPassword and PasswordChange modes both require the two new-password fields to
        /// match. Right after a view change both are "", so they match and the command is enabled
        /// as soon as a user name exists.
        /// </summary>
        private bool CanExecuteLogin(object parameter)
        {
            switch (_loginMode)
            {
                case LoginWindowMode.Login:
                    return !string.IsNullOrEmpty(UserName);

                case LoginWindowMode.NewPassword:
                    return !string.IsNullOrEmpty(UserName) && ValidateConfirmPassword(ConfirmPassword);

                case LoginWindowMode.PasswordChange:
                    return !string.IsNullOrEmpty(UserName) && ValidateConfirmPassword(ConfirmPassword);
            }

            return false;
        }

        /// <summary>
        /// OnExecuteCancelCommand
        /// </summary>
        /// <param name="parameter"></param>
        // Hide login window if cashier signs off.
        // ReSharper disable MemberCanBePrivate.Global
        protected override void OnExecuteCancelCommand(object parameter)
        // ReSharper restore MemberCanBePrivate.Global
        {
            // Updating the login mode when the cancel button gets pressed to cause a transition
            // between the change and new password modes
            // This fixes such things as not being able to clear the change password view by
            // pressing cancel. Pressing cancel would cause a change to a password view
            // (as this fix is coded) but without this fix, the login mode wasn't set and so if the
            // cancel button was hit in the new password mode, the login mode was never changed
            // and the pressing cancel did nothing.
            if (_loginMode != LoginWindowMode.Login)
            {
                // Any view other than login returns to login first, so one cancel press on a
                // password view only goes back to the login view and does not shut anything down.
                ChangeToNormalLoginView();
            }
            else
            {
                if (_loginMode == LoginWindowMode.Login)
                {
                    // With no cashier on the transaction: if security already has a current
                    // cashier, shutdown is called with false and that cashier; otherwise the
                    // dialog closes, code input is turned back on and shutdown runs with true and
                    // null.
                    if (Transaction.Cashier == null)
                    {
                        if (SecurityModel.CurrentCashier != null)
                        {
                            SecurityModel.Security_ShutDown(false, SecurityModel.CurrentCashier);
                        }
                        else
                        {
                            Close(true);

                            TransactionViewModel.IsCodeInputEnable = true;

                            SecurityModel.Security_ShutDown(true, null);
                        }
                    }
                    else
                    {
                        // With a cashier on the transaction, the dialog always closes and code
                        // input is restored. Security is shut down only outside override mode; in
                        // override mode only the transaction's override flag is cleared.
                        Close(true);

                        TransactionViewModel.IsCodeInputEnable = true;

                        if (IsCashierOverride == false)
                        {
                            SecurityModel.Security_ShutDown(true, null);
                        }
                        else
                        {
                            // Sets IsCashierOverride mode back to false when cashier overrides are canceled
                            Transaction.IsCashierOverride = false;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Cancel is allowed only when OnInit allowed it and no cashier is currently signed in
        /// through SecurityModel.
        /// </summary>
        protected override bool OnCanExecuteCancelCommand(object parameter)
        {
            return CanCancel && (SecurityModel.CurrentCashier == null);
        }

        #endregion


        #region 2-Factor Authentication

        /// <summary>
        /// OK Command
        /// </summary>
        private RelayCommand setNewPasswordCommand;

        public ICommand SetNewPasswordCommand
        {
            get
            {
                if (setNewPasswordCommand == null)
                {
                    setNewPasswordCommand = new RelayCommand(OnSetNewPassword, CanExecuteSetNewPassword);
                }

                return setNewPasswordCommand;
            }
        }

        /// <summary>
        /// The new password must pass both the policy check and the confirmation check before it is
        /// stored. If the store fails, its error message is shown and the current view stays.
        /// </summary>
        public void OnSetNewPassword(object parameter)
        {
            if (ValidateNewPassword(true))
            {
                if (SetNewPasswordLogin())
                {
                    ChangeToNormalLoginView();
                }
            }
        }

        private bool CanExecuteSetNewPassword(object parameter)
        {
            return !string.IsNullOrEmpty(UserName) && ValidateConfirmPassword(ConfirmPassword);
        }

        #endregion


        #region 2-Factor Authentication


        private RelayCommand changeToChangePasswordViewCommand;

        public ICommand ChangeToChangePasswordViewCommand
        {
            get
            {
                if (changeToChangePasswordViewCommand == null)
                {
                    changeToChangePasswordViewCommand = new RelayCommand(OnChangeToChangePassword, CanExecuteChangeToChangePassword);
                }

                return changeToChangePasswordViewCommand;
            }
        }

        /// <summary>
        /// Acts only from the login view. It checks the typed password without touching the
        /// failed-login record, unlike OnLogin.
        /// </summary>
        public void OnChangeToChangePassword(object parameter)
        {
            switch (_loginMode)
            {
                case LoginWindowMode.Login:
                    if (!string.IsNullOrEmpty(UserName) && !_isLoggedIn)
                    {
                        // A null result from the service counts as a failed check, because only
                        // true is accepted.
                        if (SecurityModel.Security_ValidatePassword(UserName, Password, false) == true)
                        {
                            ChangeToChangePasswordView();
                        }
                        else
                        {
                            ShowErrorMessage(SharedConstants.SECURITY_ACTION_PASSWORDINCORRECT_MESSAGE);
                        }
                    }
                    else
                    {
                        ShowErrorMessage(SharedConstants.SECURITY_ACTION_USERNOTFOUND_MESSAGE);
                    }
                    // Still in login mode means the switch did not happen. The message is saved
                    // first because ChangeToNormalLoginView clears it; the view is then reset,
                    // which empties the password fields, and the message is shown again.
                    if (_loginMode == LoginWindowMode.Login)
                    {
                        string errorMessage = LoginErrorMessage;
                        ChangeToNormalLoginView();
                        ShowErrorMessage(errorMessage);
                    }
                    break;
            }
        }

        private bool CanExecuteChangeToChangePassword(object parameter)
        {
            return !string.IsNullOrEmpty(UserName);
        }

        #endregion


        #region KeyBoard

        private RelayCommand keyboardCommand;

        public ICommand KeyBoardCommand
        {
            get
            {
                if (keyboardCommand == null)
                {
                    keyboardCommand = new RelayCommand(OnKeyBoardCommand, CanExecuteKeyBoardCommand);
                }

                return keyboardCommand;
            }
        }

        /// <summary>
        /// Toggles the on-screen keyboard. When it is shown, the argument is true only outside
        /// full-screen mode.
        /// </summary>
        public void OnKeyBoardCommand(object parameter)
        {
            if (ServiceProvider.IsRegistered(typeof (IKeyboardController)))
            {
                IKeyboardController controller = ServiceProvider.GetService(typeof (IKeyboardController)) as IKeyboardController;

                if (controller != null)
                {
                    if (controller.IsVisible)
                    {
                        controller.HideKeyboard();
                    }
                    else
                    {
                        // RHSettings.IsFullScreenMode false yields true, true yields false.
                        controller.ShowKeyboard((RHSettings.IsFullScreenMode == false));
                    }
                }
            }
        }

        private bool CanExecuteKeyBoardCommand(object parameter)
        {
            return true;
        }

        #endregion


        #region ChangePassword

        private RelayCommand changePasswordCommand;

        public ICommand ChangePasswordCommand
        {
            get
            {
                if (changePasswordCommand == null)
                {
                    changePasswordCommand = new RelayCommand(OnChangePasswordCommand, CanExecuteChangePasswordCommand);
                }

                return changePasswordCommand;
            }
        }

        /// <summary>
        /// The old password is checked only when GetUserLoginMode finds a cashier. On a mismatch,
        /// focus returns to the old-password box and nothing is changed.
        /// </summary>
        public void OnChangePasswordCommand(object parameter)
        {
            if (GetUserLoginMode() == UserLoginMode.NormalLogin)
            {
                if (!ValidatePassword())
                {
                    if (_loginDialogView != null)
                    {
                        Keyboard.Focus(_loginDialogView.ChangePasswordOldPassword);
                    }

                    return;
                }
            }

            if (ValidateNewPassword(true))
            {
                // The view is reset before the cashier is updated. The update is called with true,
                // which the lockout code uses to reset failed attempts, and then the
                // password-reset flag is cleared so the next login does not force another change.
                if (SetNewPasswordLogin())
                {
                    ChangeToNormalLoginView();

                    // new flow
                    ICashier cashier = SecurityModel.Security_GetCashierByCashierNumber(UserName);

                    if (cashier != null)
                    {
                        SecurityModel.Security_UpdateCashier(true, cashier);
                        SecurityModel.Security_UpdateCashier_SetPasswordResetFlag(cashier, false);
                    }
                }
            }
        }

        private bool CanExecuteChangePasswordCommand(object parameter)
        {
            return !string.IsNullOrEmpty(UserName) && ValidateConfirmPassword(ConfirmPassword);
        }

        #endregion


        #region Cancel Change Password

        private RelayCommand cancelChangePasswordCommand;

        public ICommand CancelChangePasswordCommand
        {
            get
            {
                if (cancelChangePasswordCommand == null)
                {
                    cancelChangePasswordCommand = new RelayCommand(OnCancelChangePasswordCommand, CanExecuteCancelChangePasswordCommand);
                }

                return cancelChangePasswordCommand;
            }
        }

        /// <summary>
        /// Reads the value that ChangeToChangePasswordView stores; it is false only when the
        /// password-reset flag forced the change.
        /// </summary>
        private bool CanExecuteCancelChangePasswordCommand(object obj)
        {
            return _canCancelChangePasswordCommand;
        }

        private bool _canCancelChangePasswordCommand;

        private void OnCancelChangePasswordCommand(object parameter)
        {
            ChangeToNormalLoginView();
        }

        #endregion


        #region Cashier Login

        /// <summary>
        /// If the argument is not InitLoginDialogArgs, the method returns early. CanCancel and
        /// IsCashierOverride then keep their current values, and code input is not disabled.
        /// </summary>
        protected override void OnInit(InitRHDialogArgument argument)
        {
            base.OnInit(argument);

            InitLoginDialogArgs args = argument as InitLoginDialogArgs;

            if (args == null)
            {
                return;
            }

            CanCancel = args.CanCancel;

            IsCashierOverride = args.IsCashierOverride;

            // Turned back on by the successful-close methods and by the cancel paths that close
            // the dialog.
            TransactionViewModel.IsCodeInputEnable = false;
        }

        /// <summary>
        /// An empty user name or unknown cashier gives WrongUserId; any found cashier gives
        /// NormalLogin. As a side effect, the cashier's external record is created when it is
        /// missing.
        /// </summary>
        private UserLoginMode GetUserLoginMode()
        {
            if (string.IsNullOrEmpty(UserName))
            {
                return UserLoginMode.WrongUserId;
            }

            ICashier cashier = SecurityModel.Security_GetCashierByCashierNumber(UserName);

            if (cashier == null)
            {
                return UserLoginMode.WrongUserId;
            }

            if (SecurityModel.Security_CheckIfExistsCashierExternalByCashierID(cashier.ID) == false)
            {
                string errorMessage = "";

                // The error text returned by this call is not used, so a failed creation does not
                // stop the login.
                SecurityModel.Cashier_CreateNewCashierExt(UserName, cashier.Password, out errorMessage);
            }

            return UserLoginMode.NormalLogin;
        }

        #endregion


        #region Change View

        /// <summary>
        /// Clears errors and passwords before switching, so nothing typed into a previous view
        /// carries over to the new-password view.
        /// </summary>
        private void ChangeToNewUserLoginView()
        {
            ClearPasswordError();
            ClearPassword();

            IsNewUserLogin = true;
            IsChangePassword = false;
            IsNormalLogin = false;
            _loginMode = LoginWindowMode.NewPassword;

            if (_loginDialogView != null)
            {
                Keyboard.Focus(_loginDialogView.NewUserPassword);
            }
        }

        private void ChangeToNormalLoginView()
        {
            ClearPasswordError();
            ClearPassword();

            IsNewUserLogin = false;
            IsChangePassword = false;
            IsNormalLogin = true;
            _loginMode = LoginWindowMode.Login;

            if (_loginDialogView != null)
            {
                Keyboard.Focus(_loginDialogView.LoginUserID);
            }
        }

        /// <summary>
        /// The default true lets the user cancel back to the login view; the password-reset path
        /// passes false.
        /// </summary>
        private void ChangeToChangePasswordView(bool cancelChangePasswordCommand = true)
        {
            _canCancelChangePasswordCommand = cancelChangePasswordCommand;

            ClearPasswordError();
            ClearPassword();

            IsNewUserLogin = false;
            IsChangePassword = true;
            IsNormalLogin = false;
            _loginMode = LoginWindowMode.PasswordChange;

            if (_loginDialogView != null)
            {
                Keyboard.Focus(_loginDialogView.ChangePasswordOldPassword);
            }
        }

        #endregion


        #region Change Password Validation

        private bool ValidatePassword()
        {
            // This only checks the password; the failed-login record is updated by
            // ValidatePasswordOnOK, not here.
            bool? match = SecurityModel.Security_ValidatePassword(UserName, Password, false);

            if (match != true)
            {
                ShowErrorMessage(SharedConstants.SECURITY_ACTION_PASSWORDINCORRECT_MESSAGE);
                return false;
            }

            ClearPasswordError();

            return true;
        }

        /// <summary>
        /// The policy check runs first, so a weak password reports the policy reason even when the
        /// confirmation also differs. The error is cleared only when every enabled check passes.
        /// </summary>
        private bool ValidateNewPassword(bool confirm)
        {
            string reason;

            if (SecurityModel.Security_ValidateNewPassword(UserName, NewPassword, out reason) == false)
            {
                BadNewPasswordPolicyMessage(reason);

                return false;
            }

            if (confirm)
            {
                if (ValidateConfirmPassword(ConfirmPassword) == false)
                {
                    BadNewPasswordMatchMessage();
                    return false;
                }
            }

            ClearPasswordError();

            return true;
        }

        /// <summary>
        /// Plain string equality, so null and "" count as different, while two empty strings match.
        /// </summary>
        public bool ValidateConfirmPassword(string confirm)
        {
            return NewPassword == confirm;
        }

        /// <summary>
        /// Each setter raises its own change notification, so the bound fields clear in the view.
        /// </summary>
        public void ClearPassword()
        {
            Password = string.Empty;
            NewPassword = string.Empty;
            ConfirmPassword = string.Empty;
        }

        #endregion


        #region Login Error Handle

        private void ShowErrorMessage(string msg)
        {
            LoginErrorMessage = msg;
            HasLoginErrorMessage = true;
        }

        private void ClearPasswordError()
        {
            LoginErrorMessage = "";
            HasLoginErrorMessage = false;
        }

        /// <summary>
        /// On a wrong password, the cashier record is updated before its FailedLoginCounter is
        /// read. For example, with LockOutAttempts 3 and the counter reaching 3, the locked-account
        /// event is raised and the lockout message shown.
        /// </summary>
        private bool ValidatePasswordOnOK(bool close)
        {
            if (ValidatePassword())
            {
                return true;
            }
            else
            {
                ShowErrorMessage(SharedConstants.SECURITY_ACTION_PASSWORDINCORRECT_MESSAGE);

                ICashier cashier = SecurityModel.Security_GetCashierByCashierNumber(UserName);

                if (cashier != null)
                {
                    SecurityModel.Security_UpdateCashier(false, cashier);

                    if (Configuration.AccountLockedCheck && cashier.FailedLoginCounter >= Configuration.LockOutAttempts)
                    {
                        Transaction.OnSecurityEvent_LockedAccount(cashier);

                        SelvaRel.Show(string.Format(SharedConstants.SECURITY_ACTION_FAILEDLOGONATTEMPTS_MESSAGE, Configuration.LockOutPeriod), SharedConstants.GLOBAL_RMHPOS_TITLE, MessageBoxButton.OK, MessageBoxImage.Exclamation, false);
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Example with LockOutPeriod 15: the limit is 900 seconds. A last attempt 600 seconds ago
        /// is still locked and returns true; one 1200 seconds ago passes, and the cashier is
        /// updated with true to reset the count.
        /// </summary>
        private bool IsLockoutAttempts()
        {
            if (Configuration != null)
            {
                ICashier cashier = SecurityModel.Security_GetCashierByCashierNumber(UserName);

                if (cashier != null)
                {
                    // Uses local time, so cashier.LastAttempt is compared as a local DateTime.
                    TimeSpan timeSinceLastAttempt = DateTime.Now - cashier.LastAttempt;

                    if (Configuration.AccountLockedCheck && cashier.FailedLoginCounter >= Configuration.LockOutAttempts)
                    {
                        if (timeSinceLastAttempt.TotalSeconds < (Configuration.LockOutPeriod*60))
                        {
                            Transaction.OnSecurityEvent_LockedAccount(cashier);

                            return true;
                        }

                        // reset the failed login attempts
                        SecurityModel.Security_UpdateCashier(true, cashier);
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Marks the session as logged in before closing, restarts the idle timer, and clears the
        /// IsShowing flag that the constructor set.
        /// </summary>
        private void CloseOnLoginSuccessfully()
        {
            _isLoggedIn = true;

            Close(true);

            IdleTimeHelper.ResetTimer();

            SecurityModel.IsShowing = false;

            TransactionViewModel.IsCodeInputEnable = true;
        }

        private void CloseOnCashierOverrideLoginSuccessfully()
        {
            _isLoggedIn = true;
            Close(true);
            IdleTimeHelper.ResetTimer();
            SecurityModel.IsShowing = false;

            TransactionViewModel.IsCodeInputEnable = true;
        }

        /// <summary>
        /// Closes the dialog with a false result, unlike both success paths, which pass true.
        /// </summary>
        private void CloseOnLoginFailed()
        {
            Close(false);
        }

        /// <summary>
        /// An empty or null reason from the policy check falls back to the generic policy-failure
        /// text.
        /// </summary>
        private void BadNewPasswordPolicyMessage(string reason)
        {
            if (string.IsNullOrEmpty(reason))
            {
                string passwordPolicyMessage = SharedConstants.SECURITY_ACTION_PASSWORDPOLICYFAIL_MESSAGE;

                NewPasswordErrorMessage(passwordPolicyMessage);
            }
            else
            {
                NewPasswordErrorMessage(reason);
            }
        }

        private void NewPasswordErrorMessage(string msg)
        {
            LoginErrorMessage = msg;
            HasLoginErrorMessage = true;
        }

        private void BadNewPasswordMatchMessage()
        {
            // The mismatch text is read from the resource provider by its key rather than from
            // SharedConstants.
            NewPasswordErrorMessage(
                ResProvider.GetString("NEW_PWD_NOMATCH"));
        }

        #endregion


        #region Security

        /// <summary>
        /// Returns true only when the service stores the new password. Otherwise the service's
        /// error text is shown and false is returned, so the callers stay on the current view.
        /// </summary>
        private bool SetNewPasswordLogin()
        {
            string errorMessage = string.Empty;

            if (SecurityModel.Cashier_CreateNewPassword(UserName, NewPassword, out errorMessage))
            {
                return true;
            }
            else
            {
                ShowErrorMessage(errorMessage);
            }

            return false;
        }

        #endregion
    }
}
